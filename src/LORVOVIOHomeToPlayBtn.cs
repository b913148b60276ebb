/*
 * Plays a click sound and asks the game manager to end the home state.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOHomeToPlayBtn : MonoBehaviour
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();

		DMGameManager.Instance.StartHomeEndState();
	}
}
