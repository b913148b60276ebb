/*
 * Plays the click sound, covers the screen with the waiting block and starts the purchase that
 * removes ads.
 */
using UnityEngine;

public class LORVOVIONoAdsBtn : MonoBehaviour 
{
	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();
		
		// The block goes up before the purchase call; this button never hides it.
		LORVOVIOScreenBlockBtn.Instance.ShowIAPWaiting ();
		DMIAPManager.Instance.BuyNoADs ();
	}

}
