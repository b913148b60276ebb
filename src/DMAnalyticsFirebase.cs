/*
 * Turns the game's analytics calls into Firebase Analytics events, overriding the DMAnalytics
 * members one per game event. The constructor checks Firebase dependencies and enables collection
 * either at once or, if the check fails, after an asynchronous fix attempt succeeds. The logging
 * methods read no dependency state. Each logging method first handles null strings: most replace
 * them with "None", while the site and product methods return without logging. It then sends one
 * LogEvent with a fixed event name and named parameters. Ad events share the name "Ad" and are
 * told apart by their AdType and EventType parameters.
 */
using UnityEngine;
using System;

using Firebase;
using Firebase.Analytics;

public class DMAnalyticsFirebase : DMAnalytics
{
	/// <summary>
	/// Starts as UnavailableOther until the constructor's check overwrites it. It is written again
	/// inside the fix continuation.
	/// </summary>
	private Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
	
	public DMAnalyticsFirebase()
	{
		// CheckDependencies runs synchronously. When it reports Available, the else branch enables
		// collection before the constructor returns.
		dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
		if (dependencyStatus != Firebase.DependencyStatus.Available)
		{
			// On any other status, the fix runs asynchronously, so the constructor returns before
			// collection is enabled. The continuation checks again and only then calls
			// InitializeFirebase; otherwise it logs the status that still fails.
			Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
			{
				dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
				if (dependencyStatus == Firebase.DependencyStatus.Available)
				{
					InitializeFirebase();
				}
				else
				{
					Debug.LogError("Could not resolve all Firebase dependencies: " + dependencyStatus);
				}
			});
		}
		else
		{
			InitializeFirebase();
		}
	}

	/// <summary>
	/// Turns analytics collection on. It is reached only after a dependency check has reported
	/// Available.
	/// </summary>
	void InitializeFirebase()
	{
		FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
	}

	/// <summary>
	/// Logs the standard ecommerce purchase event with scene, product, price and currency, so every
	/// sent string parameter has a value. It returns true in every case, and
	/// DMAnalyticsManager.BuyIAPProduct hands that value back to its caller.
	/// </summary>
	public override bool BuyIAPProduct(string sceneName, string productName, float priceValue, string isoCurrencyCode, bool isConsumable, string receiptPurchaseData, string signature)
	{
        if (sceneName == null) sceneName = "None";
        if (productName == null) productName = "None";
		if (isoCurrencyCode == null) isoCurrencyCode = "None";
        if (receiptPurchaseData == null) receiptPurchaseData = "None";
        if (signature == null) signature = "None";

		Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventEcommercePurchase,
            new Firebase.Analytics.Parameter("Scene", sceneName),
            new Firebase.Analytics.Parameter("Product", productName),
            new Firebase.Analytics.Parameter("Price", priceValue),
            new Firebase.Analytics.Parameter("Currency", isoCurrencyCode));

		return true;
	}

	/// <summary>
	/// Logs the earn-virtual-currency standard event with both amounts as float parameters. A null
	/// currency, add type or product becomes "None".
	/// </summary>
	public override void AddVirtualCurrency(string currency, float resultAmount, float addAmount, string addType, string productName)
	{
		if (currency == null) currency = "None";
		if (addType == null) addType = "None";
        if (productName == null) productName = "None";

		Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventEarnVirtualCurrency,
		    new Firebase.Analytics.Parameter("ResultAmount", resultAmount),
		    new Firebase.Analytics.Parameter("Currency", currency),
		    new Firebase.Analytics.Parameter("AddAmount", addAmount),
            new Firebase.Analytics.Parameter("AddType", addType),
            new Firebase.Analytics.Parameter("Product", productName));
	}

	/// <summary>
	/// Uses the same shape as AddVirtualCurrency, but with the spend-virtual-currency event and the
	/// SubtractAmount and SubtractType parameter names.
	/// </summary>
	public override void SubtractVirtualCurrency(string currency, float resultAmount, float subtractAmount, string subtractType, string productName)
	{
		if (currency == null) currency = "None";
		if (subtractType == null) subtractType = "None";
        if (productName == null) productName = "None";

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventSpendVirtualCurrency,
            new Firebase.Analytics.Parameter("ResultAmount", resultAmount),
            new Firebase.Analytics.Parameter("Currency", currency),
            new Firebase.Analytics.Parameter("SubtractAmount", subtractAmount),
            new Firebase.Analytics.Parameter("SubtractType", subtractType),
            new Firebase.Analytics.Parameter("Product", productName));
	}

	/// <summary>
	/// Logs a custom "Progress" event with the challenge type, both user-level parts and a percent.
	/// DMAnalyticsManager forwards only the Start and Complete statuses to this method.
	/// </summary>
	public override void Progress(string progressStatus, string challengeType, int bestScoreUserLevel, int playCountUserLevel, int percent)
	{
		if (progressStatus == null) progressStatus = "None";
        if (challengeType == null) challengeType = "None";

		Firebase.Analytics.FirebaseAnalytics.LogEvent("Progress",
		    new Firebase.Analytics.Parameter("ChallengeType", challengeType),
		    new Firebase.Analytics.Parameter("UserLevel-BestScore", bestScoreUserLevel),
		    new Firebase.Analytics.Parameter("UserLevel-PlayCount", playCountUserLevel),
		    new Firebase.Analytics.Parameter("Percent", percent));
	}

    /// <summary>
    /// Has no string arguments, so there is no null substitution. The score goes out as a long
    /// parameter.
    /// </summary>
    public override void PlayScore(long score, int continueCount)
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("PlayScore", new Firebase.Analytics.Parameter("Score", score), new Firebase.Analytics.Parameter("Continue", continueCount));
    }

	/// <summary>
	/// Logs under the shared "Ad" event name; AdType "RewardVideo" plus EventType "Show" set this
	/// call apart from clicks and from other ad kinds.
	/// </summary>
	public override void ADRewardVideoShow(string adName, string rewardType, string sceneName)
	{
        if (adName == null) adName = "None";
		if (rewardType == null) rewardType = "None";
        if (sceneName == null) sceneName = "None";

		Firebase.Analytics.FirebaseAnalytics.LogEvent("Ad",
		    new Firebase.Analytics.Parameter("AdType", "RewardVideo"),
		    new Firebase.Analytics.Parameter("EventType", "Show"),
            new Firebase.Analytics.Parameter("RewardType", rewardType),
            new Firebase.Analytics.Parameter("Scene", sceneName));

	}

	/// <summary>
	/// Differs from ADRewardVideoShow only in its EventType value, "Click".
	/// </summary>
	public override void ADRewardVideoClick(string adName, string rewardType, string sceneName)
	{
		if (adName == null) adName = "None";
		if (rewardType == null) rewardType = "None";
        if (sceneName == null) sceneName = "None";

		Firebase.Analytics.FirebaseAnalytics.LogEvent("Ad",
            new Firebase.Analytics.Parameter("AdType", "RewardVideo"),
		    new Firebase.Analytics.Parameter("EventType", "Click"),
            new Firebase.Analytics.Parameter("RewardType", rewardType),
            new Firebase.Analytics.Parameter("Scene", sceneName));
	}

	/// <summary>
	/// Interstitial events send no reward type; they carry only AdType, EventType and the scene.
	/// </summary>
	public override void ADInterstitialShow(string adName, string sceneName)
	{
		if (adName == null) adName = "None";
		if (sceneName == null) sceneName = "None";

		Firebase.Analytics.FirebaseAnalytics.LogEvent("Ad",
		    new Firebase.Analytics.Parameter("AdType", "Interstitial"),
		    new Firebase.Analytics.Parameter("EventType", "Show"),
		    new Firebase.Analytics.Parameter("Scene", sceneName));
	}

	public override void ADInterstitialClick(string adName, string sceneName)
	{
		if (adName == null) adName = "None";
		if (sceneName == null) sceneName = "None";

		Firebase.Analytics.FirebaseAnalytics.LogEvent("Ad",
		    new Firebase.Analytics.Parameter("AdType", "Interstitial"),
		    new Firebase.Analytics.Parameter("EventType", "Click"),
		    new Firebase.Analytics.Parameter("Scene", sceneName));
	}

    /// <summary>
    /// Badge events send adName as the "AdNetwork" parameter alongside the type, event and scene.
    /// </summary>
    public override void ADNativeBadgeShow(string adName, string sceneName)
    {
        if (adName == null) adName = "None";
        if (sceneName == null) sceneName = "None";

        Firebase.Analytics.FirebaseAnalytics.LogEvent("Ad",
            new Firebase.Analytics.Parameter("AdType", "Badge"),
            new Firebase.Analytics.Parameter("EventType", "Show"),
            new Firebase.Analytics.Parameter("AdNetwork", adName),
            new Firebase.Analytics.Parameter("Scene", sceneName));
    }
    
    /// <summary>
    /// Click counterpart of ADNativeBadgeShow; only EventType differs.
    /// </summary>
    public override void ADNativeBadgeClick(string adName, string sceneName)
    {
        if (adName == null) adName = "None";
        if (sceneName == null) sceneName = "None";

        Firebase.Analytics.FirebaseAnalytics.LogEvent("Ad",
            new Firebase.Analytics.Parameter("AdType", "Badge"),
            new Firebase.Analytics.Parameter("EventType", "Click"),
            new Firebase.Analytics.Parameter("AdNetwork", adName),
            new Firebase.Analytics.Parameter("Scene", sceneName));
    }

	public override void OpenUrl(string siteName)
	{
		// A null siteName drops the event entirely instead of being logged as "None".
		if (siteName == null) return;
		
		Firebase.Analytics.FirebaseAnalytics.LogEvent("OpenUrl", new Firebase.Analytics.Parameter("Site", siteName));
	}

    public override void LaunchWithLocalNotification()
    {
        // Both launch methods log "LaunchWith" and differ only in the NotiType value, Local or
        // Remote.
        Firebase.Analytics.FirebaseAnalytics.LogEvent("LaunchWith", new Firebase.Analytics.Parameter("NotiType", "Local"));
    }

	public override void LaunchWithRemoteNotification()
	{
		Firebase.Analytics.FirebaseAnalytics.LogEvent("LaunchWith", new Firebase.Analytics.Parameter("NotiType", "Remote"));
	}

	/// <summary>
	/// The share type arrives already prefixed with "GIF-" when the call comes through
	/// DMAnalyticsManager.ShareGIF.
	/// </summary>
	public override void Share(string shareType, string sceneName)
	{
        if (shareType == null) shareType = "None";
        if (sceneName == null) sceneName = "None";

		Firebase.Analytics.FirebaseAnalytics.LogEvent("Share", new Firebase.Analytics.Parameter("ShareType", shareType), new Firebase.Analytics.Parameter("Scene", sceneName));
	}

	public override void UseItem(string productName)
	{
        // Like OpenUrl, a null product name skips logging rather than sending "None".
        if (productName == null) return;

		Firebase.Analytics.FirebaseAnalytics.LogEvent("Item", new Firebase.Analytics.Parameter("Use", productName));
	}

	/// <summary>
	/// Logs a "Buy" event whose only parameter is the product. A null product name logs nothing.
	/// </summary>
	public override void BuyCharacter(string productName)
	{
        if (productName == null) return;

		Firebase.Analytics.FirebaseAnalytics.LogEvent("Buy", new Firebase.Analytics.Parameter("Product", productName));
	}
}
