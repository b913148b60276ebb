/*
 * Checks the two daily challenges shown in their panel: created on the first start of a day, kept
 * on restarts the same day, replaced when the stored date is older. The tests set up state through
 * the daily_c_* prefs and then read the panel texts, the reward locks, the home badge and the
 * prefs themselves.
 */
using System;
using System.IO;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyChallengeTests
{
	const string Btn = "Canvas/Btm Menu Container/Daily Challenge Btn";
	const string Item = "Canvas/Daily Challenge Panel/Content Container/Challenge Item ";
	const string Cont = "Canvas/Result Panel/Continue Container/";

	/// <summary>
	/// This is the pref line holding today's date as DateTime.ToBinary, which makes the challenge
	/// lines that follow count as today's.
	/// </summary>
	static string Today { get { return "daily_c_d\tstring\t" + DateTime.Today.ToBinary(); } }

	// Prefs of today's challenge of that type: state, goal, ongoing.
	static string[] Challenge(string type, int state, int goal, int ongoing)
	{
		// Each challenge type is stored under three keys: the prefix daily_c_st, gl or og joined
		// to the type name.
		return new[] { "daily_c_st" + type + "\tint\t" + state, "daily_c_gl" + type + "\tint\t" + goal, "daily_c_og" + type + "\tint\t" + ongoing };
	}

	static string Texts(int i)
	{
		string p = Item + i + "/";
		// The ongoing text ends in "/ " and is followed by the target, so a new challenge reads
		// like "0 / 5".
		return Play.Text(p + "Desc") + "|" + Play.Text(p + "Progress/Ongoing Value") + Play.Text(p + "Progress/Target Value");
	}

	static bool Locked(int i) { return Game.Find(Item + i + "/Reward Btn/Fg").activeSelf; }

	[Fact]
	public void TodaysTwoAreCreatedThenKeptOnASecondStart_ANewDayBringsNewOnes()
	{
		// A fresh start logs user level 0 and creates two challenges, each with a description and
		// progress "0 / N" with N at least 1.
		string file = Play.Start();
		Assert.True(Play.Reported("[log] Daily Challenge User Lv. : 0"));
		Play.Click(Btn);
		Game.Wait(1f);
		Assert.Contains("panels: Daily Challenge Panel", Game.Show());
		string first = Texts(0) + Texts(1);
		Assert.Matches(@"^[A-Z][^|]+\|0 / [1-9]\d*[A-Z][^|]+\|0 / [1-9]\d*$", first);
		Assert.Matches(@"^\d\d:\d\d:\d\d$", Play.Text("Canvas/Daily Challenge Panel/Next Challenge/Time Text"));
		Game.Quit();

		// Restarting with seed 7 must not regenerate them: there is no level log and the texts are
		// the same.
		Game.Start(file, 7);
		Game.Wait(3f);
		Assert.False(Play.Reported("Daily Challenge User Lv."));
		Assert.Equal(first, Texts(0) + Texts(1));

		// WriteAllLines replaces the file. The stored date is a day long past, so the start makes
		// new challenges: the level log shows again and both ongoing values read 0.
		File.WriteAllLines(file, Challenge("StepDailyTotal", 0, 500, 300));
		File.AppendAllLines(file, new[] { "daily_c_d\tstring\t" + new DateTime(2020, 1, 1).ToBinary(), "daily_c_to\tstring\t4,5" });
		Game.Start(file, 0);
		Game.Wait(3f);
		Assert.True(Play.Reported("Daily Challenge User Lv."));
		Assert.Equal("0 / 0 / ", Play.Text(Item + "0/Progress/Ongoing Value") + Play.Text(Item + "1/Progress/Ongoing Value"));
		// The old StepDailyTotal progress of 300 has been reset to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("daily_c_ogStepDailyTotal"));
	}

	[Fact]
	public void RunsMoveTodaysOngoingOnes_AContinueReachesItsGoalAndUnlocksTheReward()
	{
		string[] prefs = { Today, "daily_c_to\tstring\t0,3", "daily_c_stScoreDailyBest\tint\t-1" };
		// ScoreDailyTotal is at 10 of 50 and ContinueDailyTotal at 0 of 1. ScoreDailyBest is
		// stored with state -1.
		Play.Start([.. prefs, .. Challenge("ScoreDailyTotal", 0, 50, 10), .. Challenge("ContinueDailyTotal", 0, 1, 0)]);
		Assert.False(Game.Find(Btn + "/Noti Icon").activeSelf);

		Play.Click(Play.PlayBtn);
		Game.Wait(6.7f);
		Game.Hold(0.3f);
		Play.ToResult();
		// The run's score of 1 moves ScoreDailyTotal from 10 to 11.
		Assert.Equal("11 / ", Play.Text(Item + "0/Progress/Ongoing Value"));
		Assert.True(Locked(1));

		// The video continue reaches ContinueDailyTotal's goal of 1. The home badge and the
		// progress analytics line follow once back on Home.
		Play.Click(Cont + "Reward Video Btn");
		Play.ToResult();
		Play.Click(Cont + "Close Btn");
		Game.Wait(2f);
		Play.Click("Canvas/Sudden Reward Ad Panel/Close Btn");
		Game.Wait(1f);
		Assert.True(Game.Find(Btn + "/Noti Icon").activeSelf);
		Assert.True(Play.Reported("[analytics] Progress ChallengeType=ContinueDailyTotal"));

		Play.Click(Btn);
		Assert.Equal("11 / 50", Play.Text(Item + "0/Progress/Ongoing Value") + Play.Text(Item + "0/Progress/Target Value"));
		// 11 / 50 = 0.22, the bar's fill, compared to 3 decimals.
		Assert.Equal(0.22f, Game.Find(Item + "0/Progress/Bar").GetComponent<Image>().fillAmount, 3);
		Assert.Equal("1 / 1", Play.Text(Item + "1/Progress/Ongoing Value") + Play.Text(Item + "1/Progress/Target Value"));
		Assert.True(Locked(0));
		Assert.False(Locked(1));
		// The challenge stored with state -1 was not moved by the run.
		Assert.Equal(0, PlayerPrefs.GetInt("daily_c_ogScoreDailyBest"));
		Assert.Equal(1, PlayerPrefs.GetInt("daily_c_stContinueDailyTotal"));
	}

	[Fact]
	public void ClaimingADoneOneAdds50CoinsAndEndsIt_AnOngoingOneGivesNothing()
	{
		// StepDailyTotal is done (state 1, 500 of 500), so the badge shows at start.
		// PortalDailyTotal is at 0 of 5.
		Play.Start([Today, "daily_c_to\tstring\t4,5", "coin\tint\t10", .. Challenge("StepDailyTotal", 1, 500, 500), .. Challenge("PortalDailyTotal", 0, 5, 0)]);
		Assert.True(Game.Find(Btn + "/Noti Icon").activeSelf);
		Play.Click(Btn);
		Game.Wait(1f);

		// The unfinished one's reward button gives nothing.
		Play.Click(Item + "1/Reward Btn");
		Assert.Equal(10, DMDataManager.Instance.GetCurrCoin());

		// Claiming adds 50 (10 → 60), stores the End state and locks the button, so a second click
		// adds nothing.
		Play.Click(Item + "0/Reward Btn");
		Assert.Equal(60, DMDataManager.Instance.GetCurrCoin());
		Assert.True(Play.Reported("[analytics] earn_virtual_currency ResultAmount=60 Currency=Coin AddAmount=50 AddType=DailyChallenge Product=StepDailyTotal"));
		Assert.Equal((int)DMChallengeState.End, PlayerPrefs.GetInt("daily_c_stStepDailyTotal"));
		Assert.True(Locked(0));

		Play.Click(Item + "0/Reward Btn");
		Assert.Equal(60, DMDataManager.Instance.GetCurrCoin());
	}
}
