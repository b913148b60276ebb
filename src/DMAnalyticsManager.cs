/*
 * Gives the game one shared entry point for analytics. Each call goes to a DMAnalytics backend
 * after enum arguments are turned into strings and, for purchases, ads and shares, the current
 * scene label is added. Awake keeps the first instance as Instance and destroys the GameObject of
 * any later duplicate. No backend exists until Create builds a DMAnalyticsFirebase. Before that,
 * every forwarding method returns early, and BuyIAPProduct reports true.
 */
using UnityEngine;
using System;

public class DMAnalyticsManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; it stays null until a DMAnalyticsManager has woken, so callers that
	/// read Instance earlier get null.
	/// </summary>
	protected static DMAnalyticsManager instance = null;
	public static DMAnalyticsManager Instance {
		get{
			return instance;
		}
	}
	
	/// <summary>
	/// Null until Create runs. Each public method checks it first, so calls made before Create are
	/// dropped with no error.
	/// </summary>
	private DMAnalytics analytics = null;
	
	void Awake()
	{
		// A duplicate manager destroys its whole GameObject and returns, leaving the first
		// instance as Instance.
		if (instance != null && instance != this)
		{
			GameObject.Destroy(this.gameObject);
			return;
		}
		instance = this;
	}
	
	/// <summary>
	/// Calling Create again replaces the backend with a new DMAnalyticsFirebase, which runs the
	/// Firebase dependency check again.
	/// </summary>
	public void Create()
	{
		analytics = new DMAnalyticsFirebase();
	}

	/// <summary>
	/// Joins the game state name with the name of the last shown scene panel. For example, state A
	/// with panel P gives "A-P", and state A with no panel gives just "A".
	/// </summary>
	private string GetCurrentSceneName()
	{
		LORVOVIOScenePanel currScene = LORVOVIOContainer.Instance.GetLastShownScenePanel();
		return DMGameManager.Instance.currGameState.ToString() + (currScene == null ? string.Empty : "-" + currScene.name);
	}

	/// <summary>
	/// Returns true without logging when no backend exists; otherwise it returns the backend's
	/// result.
	/// </summary>
	public bool BuyIAPProduct(string productName, float priceValue, string isoCurrencyCode, bool isConsumable, string receiptPurchaseData, string signature)
	{
		if (analytics == null) return true;

		return analytics.BuyIAPProduct(GetCurrentSceneName(), productName, priceValue, isoCurrencyCode, isConsumable, receiptPurchaseData, signature);
	}

	public void AddVirtualCurrency(string currency, float resultAmount, float addAmount, DMAnalyticsAddVirtualCurrencyType addType, string productName)
	{
		if (analytics == null) return;

		// The enum is passed through ToString, so its member names become the logged AddType
		// values; SubtractVirtualCurrency does the same.
		analytics.AddVirtualCurrency(currency, resultAmount, addAmount, addType.ToString(), productName);
	}
	
	public void SubtractVirtualCurrency(string currency, float resultAmount, float subtractAmount, DMAnalyticsSubtractVirtualCurrencyType subtractType, string productName)
	{
		if (analytics == null) return;
		
		analytics.SubtractVirtualCurrency(currency, resultAmount, subtractAmount, subtractType.ToString(), productName);
	}

	public void Progress(DMAnalyticsProgressStatus progressStatus, DMChallengeType challengeType, int bestScoreUserLevel, int playCountUserLevel, int percent)
	{
		if (analytics == null) return;

		// Only Start and Complete reach the backend; any other status is dropped here.
		// DMDailyChallengeManager sends Complete at 100 percent when a challenge succeeds.
		if (progressStatus == DMAnalyticsProgressStatus.Start || progressStatus == DMAnalyticsProgressStatus.Complete)
			analytics.Progress(progressStatus.ToString(), challengeType.ToString(), bestScoreUserLevel, playCountUserLevel, percent);
	}

    public void PlayScore(long score, int continueCount)
    {
        if (analytics == null) return;

        analytics.PlayScore(score, continueCount);
    }

	public void ADRewardVideoShow(string adName, DMAdRewardType rewardType)
    {
		if (analytics == null) return;

		analytics.ADRewardVideoShow(adName, rewardType.ToString(), GetCurrentSceneName());
    }
	
	public void ADRewardVideoClick(string adName, DMAdRewardType rewardType)
	{
		if (analytics == null) return;
		
		analytics.ADRewardVideoClick(adName, rewardType.ToString(), GetCurrentSceneName());
	}
	
	public void ADInterstitialShow(string adName)
	{
		if (analytics == null) return;
		
		analytics.ADInterstitialShow(adName, GetCurrentSceneName());
	}
	
	public void ADInterstitialClick(string adName)
	{
		if (analytics == null) return;
		
		analytics.ADInterstitialClick(adName, GetCurrentSceneName());
	}

    public void ADNativeBadgeShow(string adName)
    {
        if (analytics == null) return;

        analytics.ADNativeBadgeShow(adName, GetCurrentSceneName());
    }

    public void ADNativeBadgeClick(string adName)
    {
        if (analytics == null) return;

        analytics.ADNativeBadgeClick(adName, GetCurrentSceneName());
    }
    
    /// <summary>
    /// The store and site click methods both log through OpenUrl, each with its own fixed site
    /// label.
    /// </summary>
    public void ClickZALNOVEXStore()
    {
        if (analytics == null) return;
        
        analytics.OpenUrl("ZALNOVEX-Store");
    }
    
    public void ClickZALNOVEXSite()
    {
        if (analytics == null) return;
        
        analytics.OpenUrl("ZALNOVEX-Site");
    }

    public void LaunchWithLocalNotification()
	{
		if (analytics == null) return;

        analytics.LaunchWithLocalNotification();
	}

    public void LaunchWithRemoteNotification()
    {
		if (analytics == null) return;

        analytics.LaunchWithRemoteNotification();
    }

    public void Share(string shareType)
	{
		if (analytics == null) return;

		analytics.Share(shareType, GetCurrentSceneName());
	}

    public void ShareGIF(string shareType)
    {
        // Adds the "GIF-" prefix and reuses Share, so the backend check and the scene label come
        // from that method.
        Share("GIF-" + shareType);
    }

    public void UseItem(string productName)
    {
        // Uses the same backend guard as the other methods, written as a positive check.
        if (analytics != null)
        {
            analytics.UseItem(productName);
        }
    }

    public void BuyCharacter(string productName)
    {
        if (analytics == null) return;

        analytics.BuyCharacter(productName);
    }
}
