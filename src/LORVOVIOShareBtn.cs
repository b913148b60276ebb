/*
 * Opens the platform share sheet with a download message, a link and a screenshot anchored at the
 * last touch, and logs a native share when it closes.
 */
using VoxelBusters.NativePlugins;

public class LORVOVIOShareBtn : UnityEngine.MonoBehaviour 
{
	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();
		
		ShareSheet shareSheet = new ShareSheet ();
		shareSheet.Text = "Download #JumpJumpCube ";

		shareSheet.URL = "http://zalnovex.com/";
		shareSheet.AttachScreenShot ();
		
		NPBinding.UI.SetPopoverPointAtLastTouchPosition ();
		NPBinding.Sharing.ShowView (shareSheet, FinishedSharing);
	}
	
	/// <summary>
	/// Logs a native share whatever the result.
	/// </summary>
	private void FinishedSharing(eShareResult result)
	{
		DMAnalyticsManager.Instance.Share ("Native");
	}
}
