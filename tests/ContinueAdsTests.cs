/*
 * Plays runs that end on the first wall to check the Result panel's continue buttons, the sudden
 * reward offer, the interstitials and the no-ads purchase. The Play helpers do the frame stepping.
 * Counts are taken from the report lines, so each assertion depends on every run made before it in
 * the same test.
 */
using System.Linq;
using Stubs;
using Xunit;

public class ContinueAdsTests
{
	const string Cont = "Canvas/Result Panel/Continue Container/";
	const string Coins = "Canvas/Navi Container/Coin Container/Curr Coin Count";
	const string Sudden = "Canvas/Sudden Reward Ad Panel";

	// With seed 0 and no jump the cube hits the first wall; runs until the result shows and has counted the score.
	static void ToResult()
	{
		// A further second lets the result finish counting the score before anything is read.
		Play.ToResult();
		Game.Wait(1f);
	}

	static void Run()
	{
		// Run makes one whole run: Play, wait for the result, close it, then give the follow-up
		// panels 2 s to appear.
		Play.Click(Play.PlayBtn);
		ToResult();
		Play.Click(Play.CloseBtn);
		Game.Wait(2f);
	}

	/// <summary>
	/// An active "Fg" overlay is how a greyed-out button shows.
	/// </summary>
	static bool Grey(string btn) { return Game.Find(Cont + btn + "/Fg").activeSelf; }

	/// <summary>
	/// This counts report lines containing the text, so "[ads] reward video shown" also matches the
	/// longer "shown and watched" lines.
	/// </summary>
	static int Count(string line) { return Report.Lines.Count(l => l.Contains(line)); }

	[Fact]
	public void CoinsContinueFromTheScore_TooFewWarnAndTakeNothing()
	{
		// With 70 coins, holding for 0.3 s after 6.7 s of play gives a score of 1 before the wall.
		Play.Start("coin\tint\t70");
		Play.Click(Play.PlayBtn);
		Game.Wait(6.7f);
		Game.Hold(0.3f);
		ToResult();
		Assert.Equal("1", Play.Text("Canvas/Result Panel/Curr Score Container/Score"));

		// The coin continue takes 50 coins (70 → 20) and resumes play. The score of 1 carries into
		// the next result, which shows continue 1.
		Play.Click(Cont + "Coin Btn");
		Game.Wait(1f);
		Assert.Equal(DMGameState.Play, DMGameManager.Instance.currGameState);
		Assert.Equal("20", Play.Text(Coins));
		ToResult();
		Assert.Equal("1", Play.Text("Canvas/Result Panel/Curr Score Container/Score"));
		Assert.Equal("1", Play.Text(Cont + "Title Bar/Continue Count/Curr"));

		// With 20 coins a second coin continue only warns. The coins stay at 20 and the state
		// stays Result.
		int warnings = Count("[audio] Buttons_04");
		Play.Click(Cont + "Coin Btn");
		Game.Wait(0.2f);
		Assert.Equal(warnings + 1, Count("[audio] Buttons_04"));
		Assert.True(Game.Find(Coins).transform.localScale.x > 1f);
		Assert.Equal(20, DMDataManager.Instance.GetCurrCoin());
		Assert.Equal(DMGameState.Result, DMGameManager.Instance.currGameState);
	}

	[Fact]
	public void VideoContinuesAtMostTwice_ContinuesAtMostThree()
	{
		Play.Start("coin\tint\t100");
		Play.Click(Play.PlayBtn);
		ToResult();
		// Each pass asserts the running total of watched videos, 1 and then 2.
		for (int i = 1; i <= 2; i++)
		{
			Assert.False(Grey("Reward Video Btn"));
			Play.Click(Cont + "Reward Video Btn");
			Assert.Equal(i, Count("[ads] reward video shown and watched"));
			ToResult();
		}
		Assert.Equal(2, Count("RewardType=Continue"));

		Assert.True(Grey("Reward Video Btn"));
		Assert.False(Grey("Coin Btn"));
		// After two video continues the video button is grey. Clicking it shows no third video and
		// leaves the run in Result.
		Play.Click(Cont + "Reward Video Btn");
		Game.Wait(1f);
		Assert.Equal(2, Count("[ads] reward video shown"));
		Assert.Equal(DMGameState.Result, DMGameManager.Instance.currGameState);

		// The coin continue is still allowed and makes the third, last continue (100 → 50). After
		// it both buttons are grey and a coin click only warns.
		Play.Click(Cont + "Coin Btn");
		ToResult();
		Assert.Equal("3", Play.Text(Cont + "Title Bar/Continue Count/Curr"));
		Assert.True(Grey("Coin Btn"));
		Assert.True(Grey("Reward Video Btn"));
		int warnings = Count("[audio] Buttons_04");
		Play.Click(Cont + "Coin Btn");
		Assert.Equal(warnings + 1, Count("[audio] Buttons_04"));
		Assert.Equal(50, DMDataManager.Instance.GetCurrCoin());
	}

	[Fact]
	public void SuddenRewardOfferedAfterRunsOneAndFour_InterstitialBetween()
	{
		// In order: run 1 brings the sudden reward offer and no interstitial. Watching its video
		// raises the coins from 10 to 50.
		Play.Start("coin\tint\t10");
		Run();
		Assert.Contains("panels: Sudden Reward Ad Panel", Game.Show());
		Assert.False(Play.Reported("[ads] interstitial"));

		Play.Click(Sudden + "/Video Btn");
		Game.Wait(1.5f);
		Assert.Equal("50", Play.Text(Coins));
		Assert.Equal(1, DMDataManager.Instance.suddenRewardADWatchCount);
		Assert.Contains("panels: Home Panel", Game.Show());

		Run();
		Assert.Equal(1, Count("[ads] interstitial shown"));
		// The newline after "Home Panel" checks that no other panel is listed with it.
		Assert.Contains("panels: Home Panel\n", Game.Show());
		Run();
		Run();
		// By the end of run 4 there have been two interstitials, and the sudden reward is offered
		// again.
		Assert.Equal(2, Count("[ads] interstitial shown"));
		Assert.Contains("panels: Sudden Reward Ad Panel", Game.Show());

		// Escape closes the offer without quitting and without counting a watch.
		Game.Key("escape");
		Game.Wait(1f);
		Assert.Contains("panels: Home Panel", Game.Show());
		Assert.False(Game.QuitRequested);
		Assert.Equal(1, DMDataManager.Instance.suddenRewardADWatchCount);
	}

	[Fact]
	public void NoAdsShowsNoBannerNoSuddenRewardNoInterstitial()
	{
		// With the no-ads pref set to 1, no "[ads]" line at all is reported over two runs and 4
		// more seconds.
		Play.Start("iapNoADs\tint\t1");
		Run();
		Run();
		Game.Wait(4f);

		Assert.Contains("panels: Home Panel", Game.Show());
		Assert.False(Play.Reported("[ads]"));
	}
}
