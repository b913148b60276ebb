/*
 * Plays reward videos through AdNetwork.Ads and grants the reward that the type names when one
 * finishes. ShowRewardVideo marks the video shown, can stop the music, and logs the show. The
 * completion callback undoes both and calls GiveReward. GiveReward either continues the run, moves
 * a daily reward's start date earlier, or credits the sudden reward panel.
 */
using UnityEngine;

public class DMADRewardVideoManager : MonoBehaviour
{
	protected static DMADRewardVideoManager instance = null;

	public static DMADRewardVideoManager Instance { get { return instance; } }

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

	public bool HasRewardVideo()
	{
		return AdNetwork.Ads.IsRewardVideoReady();
	}

	// stopBGM: the music pauses while the video plays.
	public void ShowRewardVideo(bool stopBGM, DMAdRewardType rewardType)
	{
		isShown = true;
		if (stopBGM) DMSoundManager.Instance.StopBGM();

		DMAnalyticsManager.Instance.ADRewardVideoShow("AdNetwork", rewardType);

		AdNetwork.Ads.ShowRewardVideo(() =>
		{
			isShown = false;
			if (stopBGM) DMSoundManager.Instance.PlayBGM();

			GiveReward(rewardType);
		});
	}

	private void GiveReward(DMAdRewardType rewardType)
	{
		LORVOVIODailyRewardContentContainer contentContainer = LORVOVIODailyRewardContentContainer.Instance;

		switch (rewardType)
		{
			case DMAdRewardType.Continue: DMGameManager.Instance.ContinuePlayState(true); break;
			case DMAdRewardType.DailyRewardDelay_0: DelayDailyReward(contentContainer.contentItem_0, "dailyRewardDate_0", 1); break;
			case DMAdRewardType.DailyRewardDelay_1: DelayDailyReward(contentContainer.contentItem_1, "dailyRewardDate_1", 4); break;
			case DMAdRewardType.DailyRewardDelay_2: DelayDailyReward(contentContainer.contentItem_2, "dailyRewardDate_2", 12); break;
			case DMAdRewardType.SuddenReward: LORVOVIOSuddenRewardAdPanel.Instance.DidCompleteRewardVideoAD(); break;
		}
	}

	private void DelayDailyReward(LORVOVIODailyRewardContentItem contentItem, string saveDateKey, int hours)
	{
		// Moves the saved start date back by the given hours. For example, a start saved at 10:00
		// with hours 4 becomes 06:00, so any wait measured from that date ends 4 hours sooner.
		DMDataManager.Instance.SetDailyRewardStartDate(saveDateKey, DMDataManager.Instance.GetDailyRewardStartDate(saveDateKey).AddHours(-hours));

		contentItem.DidCompleteRewardVideoAD();

		LORVOVIOScreenBlockBtn.Instance.Hide();
	}
}
