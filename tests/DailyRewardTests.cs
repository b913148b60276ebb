/*
 * Checks the daily reward slots through their panel: claiming, the wait that follows, shortening
 * it with a video, the home badge and reminder notifications. Claim times are set as
 * dailyRewardDate_N prefs relative to the current clock.
 */
using System;
using Xunit;

public class DailyRewardTests
{
	const string Panel = "Canvas/Daily Reward Panel/";
	const string Item0 = Panel + "Content Container/Reward Content Item 0/";
	const string Item1 = Panel + "Content Container/Reward Content Item 1/";

	static string Date(double hoursAgo)
	{
		// This is the same local-time ToBinary text that the dailyRewardDate_N prefs hold.
		return DateTime.Now.AddHours(-hoursAgo).ToBinary().ToString();
	}

	static void Open()
	{
		Play.Click("Canvas/Btm Menu Container/Daily Reward Btn");
		Game.Wait(1f);
	}

	[Fact]
	public void ClaimingAddsCoinsAndRestartsTheWaitKeptOverARestart()
	{
		// Claiming with 5 coins adds 20 (→ 25) and starts a 4-hour wait, which reads "3h 59m"
		// after 2 s. The button then offers "- 1h".
		string prefs = Play.Start("coin\tint\t5");
		Open();

		Play.Click(Item0 + "Content Btn");
		Game.Wait(2f);

		Assert.Equal(25, DMDataManager.Instance.GetCurrCoin());
		Assert.Equal("25", Play.Text("Canvas/Navi Container/Coin Container/Curr Coin Count"));
		Assert.True(Play.Reported("AddAmount=20 AddType=DailyReward"));
		Assert.Equal("3h 59m", Play.Text(Item0 + "Time Text"));
		Assert.Equal("- 1h", Play.Text(Item0 + "Content Btn/Text"));

		// After quitting and restarting from the file, both the wait and the coins are kept.
		Game.Quit();
		Game.Start(prefs, 0);
		Game.Wait(3f);
		Open();
		Assert.Equal("3h 59m", Play.Text(Item0 + "Time Text"));
		Assert.Equal(25, DMDataManager.Instance.GetCurrCoin());
	}

	[Fact]
	public void AVideoOnAWaitingRewardShortensItsWaitWithoutCoins()
	{
		// Slot 0 was claimed just now, so its button plays a video instead. The video cuts an hour
		// (3h 59m → 2h 59m) without coins, and the screen blocker is off afterwards.
		Play.Start("coin\tint\t5", "dailyRewardDate_0\tstring\t" + Date(0));
		Open();

		Play.Click(Item0 + "Content Btn");
		Game.Wait(3f);

		Assert.True(Play.Reported("RewardType=DailyRewardDelay_0"));
		Assert.Equal("2h 59m", Play.Text(Item0 + "Time Text"));
		Assert.Equal(5, DMDataManager.Instance.GetCurrCoin());
		Assert.False(LORVOVIOScreenBlockBtn.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void HomeBadgeShowsOnceARewardIsReady()
	{
		// Slot 0's wait has 10 s left and the others are waiting, so the badge is off until 10 s
		// have passed.
		Play.Start("dailyRewardDate_0\tstring\t" + Date(4 - 10 / 3600.0),
			"dailyRewardDate_1\tstring\t" + Date(0), "dailyRewardDate_2\tstring\t" + Date(0));
		UnityEngine.GameObject badge = Game.Find("Canvas/Btm Menu Container/Daily Reward Btn/Noti Icon");

		Assert.False(badge.activeSelf);
		Game.Wait(10f);
		Assert.True(badge.activeSelf);
	}

	[Fact]
	public void AllowedRemindersAreScheduledOnClaimAndCancelledWhenTurnedOff()
	{
		Play.Start();
		Open();
		Assert.False(Game.Find(Item0 + "Noti Btn").activeSelf);

		// Accepting the permission registers notifications. A claim then schedules one 4 hours
		// ahead, matched to the minute.
		Play.Click(Panel + "Noti Permission Container/Yes Btn");
		Assert.True(Play.Reported("[notification] registered"));
		Play.Click(Item0 + "Content Btn");
		string fire = DateTime.Now.AddHours(4).ToString("yyyy-MM-dd HH:mm");
		Assert.True(Play.Reported("[notification] scheduled " + fire + " Your reward is ready"));

		// Turning off slot 0's reminder cancels the scheduled one.
		Play.Click(Item0 + "Noti Btn");
		Assert.True(Play.Reported("[notification] cancelled"));

		Play.Click(Item1 + "Noti Btn");
		// With slot 1's reminder turned off first, clearing the report leaves only what its claim
		// reports, and that contains no scheduling.
		Stubs.Report.Lines.Clear();
		Play.Click(Item1 + "Content Btn");
		Assert.False(Play.Reported("[notification] scheduled"));
	}
}
