/// <summary>
/// An abstract sink for analytics events, whose methods a concrete subclass must fill in. The
/// events are purchases and virtual currency gains and spends, play progress and final scores, ad
/// shows and clicks by ad name and scene, and app events such as opened links, notification
/// launches, shares, item use and character purchases. BuyIAPProduct alone returns a value, a bool.
/// Every other method returns nothing.
/// </summary>
public abstract class DMAnalytics
{
	public abstract bool BuyIAPProduct(string sceneName, string productName, float priceValue, string isoCurrencyCode, bool isConsumable, string receiptPurchaseData, string signature);
	public abstract void AddVirtualCurrency(string currency, float resultAmount, float addAmount, string addType, string productName);
	public abstract void SubtractVirtualCurrency(string currency, float resultAmount, float subtractAmount, string subtractType, string productName);
	public abstract void Progress(string progressStatus, string challengeType, int bestScoreUserLevel, int playCountUserLevel, int percent);
	public abstract void PlayScore(long score, int continueCount);

	public abstract void ADRewardVideoShow(string adName, string rewardType, string sceneName);
	public abstract void ADRewardVideoClick(string adName, string rewardType, string sceneName);
	public abstract void ADInterstitialShow(string adName, string sceneName);
	public abstract void ADInterstitialClick(string adName, string sceneName);
	public abstract void ADNativeBadgeShow(string adName, string sceneName);
	public abstract void ADNativeBadgeClick(string adName, string sceneName);

	public abstract void OpenUrl(string siteName);
	public abstract void LaunchWithLocalNotification();
	public abstract void LaunchWithRemoteNotification();
	public abstract void Share(string shareType, string sceneName);
	public abstract void UseItem(string productName);
	public abstract void BuyCharacter(string productName);
}
