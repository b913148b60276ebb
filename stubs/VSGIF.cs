// Stands in for AppAdvisory VSGIF (the GIF recorder): Record toggles recording and pause, resets, saves
// (the GIFElement's image gets the GIF as a Sprite) and shares ("[share] gif <type> <file>: <text> <url>").
// The recorder works on the GIFElement that woke last.
using UnityEngine;
using UnityEngine.UI;

namespace AppAdvisory.VSGIF
{
	/// <summary>
	/// Every Record call does nothing when no GIFElement has woken since the last engine reset.
	/// DOShare reports "nothing saved" until DOSave has run, and again after DOReset. Its link is
	/// always a Play Store address built from the Android bundle id.
	/// </summary>
	public enum RecorderState { Paused, Recording }

	public enum ShareType { Native, Facebook, Twitter }

	public class CommonAppSettings
	{
		public string	iOS_ID, android_Bundle_ID, shareTextBeforeUrl, shareTextAfterUrl;
		public bool		android_Amazon;
	}

	public class GifSettings
	{
		public System.Threading.ThreadPriority	WorkerPriority;
		public int								width, framePerSecond, bufferSize, repeat, quality;
	}

	public class GIFElement : MonoBehaviour
	{
		public CommonAppSettings	commonAppSettings	= new CommonAppSettings();
		public GifSettings			gifSettings			= new GifSettings();
		public Image				imageGIF;
		public RecorderState		State				{ get; internal set; }
		internal string				savedFile;

		internal static GIFElement	current;

		static GIFElement()
		{
			Stubs.Engine.Resetting += () => { current = null; };
		}

		void Awake()
		{
			current = this;
		}
	}

	public static class Record
	{
		public static void DORec()
		{
			if (GIFElement.current == null) return;
			GIFElement.current.State = GIFElement.current.State == RecorderState.Recording ? RecorderState.Paused : RecorderState.Recording;
		}

		public static void DOReset()
		{
			if (GIFElement.current == null) return;
			GIFElement.current.State = RecorderState.Paused;
			GIFElement.current.savedFile = null;
		}

		public static void DOSave(string name)
		{
			GIFElement gif = GIFElement.current;
			if (gif == null) return;
			gif.savedFile = name + ".gif";
			if (gif.imageGIF != null)
			{
				gif.imageGIF.sprite = new Sprite { texture = new Texture2D(), name = name };
			}
		}

		public static void DOShare(ShareType type)
		{
			GIFElement gif = GIFElement.current;
			if (gif == null || gif.savedFile == null)
			{
				Stubs.Report.Line("share", "gif " + type + ": nothing saved");
				return;
			}
			CommonAppSettings app = gif.commonAppSettings;
			string url = "https://play.google.com/store/apps/details?id=" + app.android_Bundle_ID;
			Stubs.Report.Line("share", "gif " + type + " " + gif.savedFile + ": " + app.shareTextBeforeUrl + url + app.shareTextAfterUrl);
		}
	}
}
