/*
 * Tries to open the Facebook app profile through a deep link, and falls back to the Facebook web
 * page if the app has not paused the game within 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class LORVOVIOFbLikeBtn : MonoBehaviour 
{
	/// <summary>
	/// Reset on each click and set by OnApplicationPause; a pause is taken as proof that the deep
	/// link opened another app.
	/// </summary>
	private bool launchedApp;

	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal ();
		launchedApp = false;
		Application.OpenURL ("fb://profile/000000000000000");
		
		// Restarting the coroutine means repeated taps run only one pending fallback check.
		StopCoroutine ("EnuAppOpen");
		StartCoroutine ("EnuAppOpen");
	}
	
	private void OnApplicationPause () 
	{
		launchedApp = true;
	}
	
	/// <summary>
	/// If no pause arrived during the 0.3 second wait, the web page is opened instead.
	/// </summary>
	private IEnumerator EnuAppOpen()
	{
		yield return new WaitForSeconds (0.3f);
		
		if(!launchedApp)
		{
			Application.OpenURL ("https://www.facebook.com/zalnovex/");
		}
	}
	
}
