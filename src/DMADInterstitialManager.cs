/*
 * A singleton that shows an AdNetwork interstitial only when one is ready, and logs the show to
 * analytics. isShown stays true from the show until the ad's close callback clears it.
 */
using UnityEngine;

public class DMADInterstitialManager : MonoBehaviour
{
	protected static DMADInterstitialManager instance = null;

	public static DMADInterstitialManager Instance { get { return instance; } }

	public bool isShown { get; private set; }

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
	}

	void OnApplicationQuit()
	{
		instance = null;
	}

	public void ShowIfAvailable()
	{
		if (!AdNetwork.Ads.IsInterstitialReady())
		{
			return;
		}

		isShown = true;
		DMAnalyticsManager.Instance.ADInterstitialShow("AdNetwork");

		AdNetwork.Ads.ShowInterstitial(() => { isShown = false; });
	}
}
