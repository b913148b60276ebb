// Stands in for VoxelBusters Native Plugins' Sharing: the Facebook and Twitter composers and the share
// sheet. Showing one reports what is shared ("[share] <service>: <text> <url>") and answers CLOSED.
using System;

namespace VoxelBusters.NativePlugins
{
	public enum eShareResult { CLOSED }

	public abstract class ShareView
	{
		public string	Text, URL;
		internal bool	screenShot;

		internal abstract string Service { get; }

		public void AttachScreenShot() { screenShot = true; }
	}

	public class FBShareComposer : ShareView		{ internal override string Service { get { return "Facebook"; } } }
	public class TwitterShareComposer : ShareView	{ internal override string Service { get { return "Twitter"; } } }
	public class ShareSheet : ShareView				{ internal override string Service { get { return "share sheet"; } } }

	public class Sharing
	{
		public bool IsFBShareServiceAvailable()			{ return true; }
		public bool IsTwitterShareServiceAvailable()	{ return true; }

		public void ShowView(ShareView view, Action<eShareResult> onCompletion)
		{
			Stubs.Report.Line("share", view.Service + ": " + view.Text + " " + view.URL + (view.screenShot ? " +screenshot" : ""));
			if (onCompletion != null) onCompletion(eShareResult.CLOSED);
		}
	}
}
