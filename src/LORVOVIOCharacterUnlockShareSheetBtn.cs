/*
 * Opens the platform share sheet with the unlock message, a link and a screenshot, and logs a
 * native share when the view reports back.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class LORVOVIOCharacterUnlockShareSheetBtn : MonoBehaviour 
{
	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal ();
		
		ShareSheet shareSheet = new ShareSheet ();
		shareSheet.Text = "I just unlocked a new character in #JumpJumpCube";
		shareSheet.URL = "http://zalnovex.com/";
		shareSheet.AttachScreenShot ();
		
		// Anchors the share popover at the last touch position before the view is shown.
		NPBinding.UI.SetPopoverPointAtLastTouchPosition ();
		NPBinding.Sharing.ShowView (shareSheet, FinishedSharing);
	}
	
	/// <summary>
	/// Logged for every result, including a cancelled share, since result is not checked.
	/// </summary>
	private void FinishedSharing(eShareResult result)
	{
		DMAnalyticsManager.Instance.Share ("Native");
	}
}
