/*
 * Plays a click sound and asks the game manager to go back, logging the panel stacks when that
 * call returns false.
 */
using UnityEngine;

public class LORVOVIONaviBackBtn : MonoBehaviour
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();
		
		if (!DMGameManager.Instance.BackNavigation()) LORVOVIOContainer.Instance.LogShownScenePanelStacks();
	}
}
