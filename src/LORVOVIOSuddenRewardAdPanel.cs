/*
 * A panel that offers 40 coins for watching a reward video. The video button hands off to
 * DMADRewardVideoManager, which calls DidCompleteRewardVideoAD when the video finishes. That
 * method counts the watch, adds and saves the coins, updates the coin display, and closes the
 * panel the same way the close button does, showing the home panel again.
 */
using UnityEngine.UI;

public class LORVOVIOSuddenRewardAdPanel : LORVOVIOScenePanel
{
	protected static LORVOVIOSuddenRewardAdPanel instance = null;

	public static LORVOVIOSuddenRewardAdPanel Instance { get { return instance; } }

	private const int RewardCoin = 40;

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

	public override void Create()
	{
		base.Create();

		transform.Find("Reward Text").GetComponent<Text>().text = "+ " + RewardCoin;
	}

	// "Video Btn"
	public void OnClickVideo()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();

		DMADRewardVideoManager.Instance.ShowRewardVideo(true, DMAdRewardType.SuddenReward);
	}

	// "Close Btn"
	public void OnClickClose()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();

		Close();
	}

	public void DidCompleteRewardVideoAD()
	{
		DMDataManager.Instance.suddenRewardADWatchCount++;

		DMSoundManager.Instance.PlaySoundBuyCoin();
		DMDataManager.Instance.AddCoin(RewardCoin);
		// SetCoinCount receives the new total together with the 40 coins just added.
		LORVOVIONaviCoinContainer.Instance.SetCoinCount(DMDataManager.Instance.GetCurrCoin(), RewardCoin);

		Close();
	}

	private void Close()
	{
		Hide(true);

		LORVOVIOHomePanel.Instance.Show();
	}
}
