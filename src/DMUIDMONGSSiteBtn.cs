/*
 * Plays the normal UI click sound, logs the click to analytics and opens the developer's website
 * in the system browser.
 */
using UnityEngine;

public class DMUIDMONGSSiteBtn : MonoBehaviour 
{

	public void OnClick()
	{
		DMAnalyticsManager.Instance.ClickZALNOVEXSite ();
		DMSoundManager.Instance.PlaySoundUIClickNormal ();
		Application.OpenURL ("http://zalnovex.com/");
	}
	
}
