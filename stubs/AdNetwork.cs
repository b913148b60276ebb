// Stands in for the ad network SDK behind DMADBannerManager, DMADInterstitialManager and
// DMADRewardVideoManager: a banner, interstitials and reward videos. An ad is always loaded;
// a shown ad is reported ("[ads] ...") and completes at once (an interstitial is closed,
// a reward video is watched to the end), calling the caller back before the Show call returns.
using System;
using Stubs;

namespace AdNetwork
{
	public static class Ads
	{
		public static bool BannerShown { get; private set; }

		static Ads()
		{
			Engine.Resetting += () => BannerShown = false;
		}

		public static void ShowBanner()
		{
			BannerShown = true;
			Report.Line("ads", "banner shown");
		}

		public static void HideBanner()
		{
			BannerShown = false;
			Report.Line("ads", "banner hidden");
		}

		public static bool IsInterstitialReady()
		{
			return true;
		}

		public static void ShowInterstitial(Action onClosed)
		{
			Report.Line("ads", "interstitial shown and closed");
			onClosed();
		}

		public static bool IsRewardVideoReady()
		{
			return true;
		}

		public static void ShowRewardVideo(Action onWatched)
		{
			Report.Line("ads", "reward video shown and watched");
			onWatched();
		}
	}
}
