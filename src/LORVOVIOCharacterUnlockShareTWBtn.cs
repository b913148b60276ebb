/*
 * Share button for Twitter that shows an "Fg" overlay when the Twitter share service is
 * unavailable, and otherwise opens a Twitter share view with text, a link and a screenshot.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class LORVOVIOCharacterUnlockShareTWBtn : MonoBehaviour 
{
	private GameObject fgGameObj;
	
	/// <summary>
	/// Availability is read only once, at Start.
	/// </summary>
	void Start()
	{
		fgGameObj = transform.Find ("Fg").gameObject;
		fgGameObj.SetActive (!NPBinding.Sharing.IsTwitterShareServiceAvailable());
	}
	
	/// <summary>
	/// An active overlay means the service was unavailable, so only the warning sound plays.
	/// </summary>
	public void OnClick()
	{
		if(fgGameObj.activeSelf)
		{
			DMSoundManager.Instance.PlaySoundUIClickWarning ();
			return ;
		}
		
		
		DMSoundManager.Instance.PlaySoundUIClickNormal ();
		
		TwitterShareComposer shareComposer = new TwitterShareComposer();
		shareComposer.Text = "I just unlocked a new character in #JumpJumpCube";
		shareComposer.URL = "http://zalnovex.com/";
		shareComposer.AttachScreenShot ();
		NPBinding.Sharing.ShowView (shareComposer, FinishedSharing);
		
	}
	
	/// <summary>
	/// Logs a Twitter share whatever the result.
	/// </summary>
	private void FinishedSharing(eShareResult result)
	{
		DMAnalyticsManager.Instance.Share ("Twitter");
	}
}
