/*
 * Plays the click sound, shows the waiting block and asks the IAP manager to restore purchases;
 * this button never hides the block.
 */
using UnityEngine;

public class LORVOVIORestorePurchasesBtn : MonoBehaviour 
{
	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();
		
		LORVOVIOScreenBlockBtn.Instance.ShowIAPWaiting ();
		DMIAPManager.Instance.RestorePurchases ();
	}

}
