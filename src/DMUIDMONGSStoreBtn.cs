/*
 * Plays the normal UI click sound, logs the click to analytics and opens the developer's page on
 * the Google Play store.
 */
using UnityEngine;

public class DMUIDMONGSStoreBtn : MonoBehaviour 
{

	public void OnClick()
	{
		DMAnalyticsManager.Instance.ClickZALNOVEXStore ();
		DMSoundManager.Instance.PlaySoundUIClickNormal ();
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

}
