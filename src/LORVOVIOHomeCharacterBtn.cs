/*
 * Plays a click sound, hides the last shown scene panel and shows the character panel.
 */
using UnityEngine;

public class LORVOVIOHomeCharacterBtn : MonoBehaviour
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();
		LORVOVIOContainer.Instance.HideLastShownScenePanel(false);
		LORVOVIOCharacterPanel.Instance.Show();
	}
}
