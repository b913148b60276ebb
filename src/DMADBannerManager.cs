/*
 * Keeps a single banner manager: a second copy destroys its own object in Awake. Show and hide
 * requests are passed straight on to AdNetwork.Ads.
 */
using UnityEngine;

public class DMADBannerManager : MonoBehaviour
{
	protected static DMADBannerManager instance = null;

	public static DMADBannerManager Instance { get { return instance; } }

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

	public void ShowBanner()
	{
		AdNetwork.Ads.ShowBanner();
	}

	public void HideBanner()
	{
		AdNetwork.Ads.HideBanner();
	}
}
