/*
 * Shop, settings and leaderboard tests, each starting the game through Play.Start with optional
 * prefs lines, then clicking through the Shop and Settings panels. They check coins, saved prefs,
 * audio volume, run state and Report lines. Billing.AnswerPaid switches the store from failing
 * purchases to paying them.
 */
using System.IO;
using Stubs;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class ShopSettingsTests
{
	const string Shop = "Canvas/Shop Panel/";
	const string Coins = "Canvas/Navi Container/Coin Container/Curr Coin Count";

	/// <summary>
	/// Opens the shop from the navigation bar and waits a second for the panel.
	/// </summary>
	static void OpenShop()
	{
		Play.Click("Canvas/Navi Container/Coin Container/Shop Btn");
		Game.Wait(1f);
	}

	// A run from home to the result and back home: no jump, the cube dies ~7.3 s after Play.
	static void RunAndGoHome()
	{
		Play.Click(Play.PlayBtn);
		// 11 s is past the death; after Close Btn on the result, 3 s is left to reach Home.
		Game.Wait(11f);
		Play.Click(Play.CloseBtn);
		Game.Wait(3f);
	}

	[Fact]
	public void CoinPackGivesCoinsOnlyWhenTheStorePays()
	{
		Play.Start("coin\tint\t120");
		OpenShop();
		Assert.Equal("$0.99", Play.Text(Shop + "Coin01 Btn/Price"));
		Assert.Equal("$1.99", Play.Text(Shop + "No Ads Btn/Price"));

		// With the store not paying, the purchase raises a failure alert and the 120 coins stay.
		Play.Click(Shop + "Coin01 Btn");
		Assert.True(Play.Reported("[alert] Purchase Failed"));
		Game.Wait(1f);
		Assert.Equal("120", Play.Text(Coins));

		Billing.AnswerPaid = true;
		Play.Click(Shop + "Coin03 Btn");
		Game.Wait(2f);
		// Coin03 adds 4000 coins: 120 + 4000 = 4120, shown with a thousands separator.
		Assert.Equal(4120, DMDataManager.Instance.GetCurrCoin());
		Assert.Equal("4,120", Play.Text(Coins));
		Assert.True(Play.Reported("[audio] Coin 2"));
		Assert.True(Play.Reported("ecommerce_purchase Scene=Home-Shop Panel Product=jumpjumpcube.coin03 Price=2.99"));
		Assert.True(Play.Reported("earn_virtual_currency ResultAmount=4120"));
	}

	[Fact]
	public void NoAdsIsKeptWhenPaidAndStopsTheAds()
	{
		string prefs = Play.Start();
		OpenShop();
		// An unpaid No Ads click leaves nothing to restore and the flag unset.
		Play.Click(Shop + "No Ads Btn");
		Play.Click(Shop + "Restore Purchases Btn");
		Assert.True(Play.Reported("[alert] Received restore purchases response. / You have not purchased any"));
		Assert.False(DMDataManager.Instance.HasBuyIAPNOADS());

		Billing.AnswerPaid = true;
		Play.Click(Shop + "No Ads Btn");
		// A paid No Ads sets the flag at once and hides the banner; restore then finds the one
		// purchase.
		Assert.True(DMDataManager.Instance.HasBuyIAPNOADS());
		Assert.False(AdNetwork.Ads.BannerShown);
		Play.Click(Shop + "Restore Purchases Btn");
		Assert.True(Play.Reported("[store] restore: 1 purchase(s)"));

		Play.Click("Canvas/Navi Container/Back Btn");
		Game.Wait(1f);
		// Clearing Report first means the "[ads]" check sees only the run that follows.
		Report.Lines.Clear();
		RunAndGoHome();
		Assert.DoesNotContain("Sudden Reward", Game.Show());
		Assert.False(Play.Reported("[ads]"));
		Game.Quit();
		Assert.Contains("iapNoADs\tint\t1", File.ReadAllText(prefs));
	}

	[Fact]
	public void SoundOffIsKeptAcrossStarts()
	{
		string prefs = Play.Start();
		Play.Click("Canvas/Navi Container/Settings Btn");
		Game.Wait(1f);
		Play.Click("Canvas/Settings Panel/Sound Btn");
		Assert.Equal("Sound : Off", Play.Text("Canvas/Settings Panel/Sound Btn/Text"));
		Game.Quit();

		// Restarts on the same prefs file, so the Off setting and the volume of 0 must come from
		// what was saved there.
		Game.Start(prefs, 0);
		Game.Wait(3f);
		Assert.Equal(0f, Game.Find("Game Manager").GetComponent<AudioSource>().volume);
		Play.Click("Canvas/Navi Container/Settings Btn");
		Game.Wait(1f);
		Assert.Equal("Sound : Off", Play.Text("Canvas/Settings Panel/Sound Btn/Text"));
	}

	[Fact]
	public void SettingsOpenedInARunPausesIt()
	{
		Play.Start();
		Play.Click(Play.PlayBtn);
		Game.Wait(3f);
		Play.Click("Canvas/Navi Container/Settings Btn");
		// 3 s into the run plus 10 s with Settings open would pass the death, so still being in
		// Play shows the run is stopped.
		Game.Wait(10f);
		Assert.Equal(DMGameState.Play, DMGameManager.Instance.currGameState);

		Play.Click("Canvas/Navi Container/Back Btn");
		Game.Wait(1f);
		// Leaving Settings keeps the pause UI up; Resume Btn restarts the run, and it ends within
		// 10 s.
		Play.Click("Canvas/Play Panel/Pause Container/Resume Btn");
		Game.Wait(10f);
		Assert.Equal(DMGameState.Result, DMGameManager.Instance.currGameState);
	}

	[Fact]
	public void RunEndReportsTheBestScoreToTheLeaderboard()
	{
		// With a saved best of 12 and 9 plays, the zero-score run reports the saved 12, and as the
		// tenth play it completes the 10times achievement.
		Play.Start("bestScore\tint\t12", "playCountAllTime\tint\t9");
		Assert.True(Play.Reported("[gameservices] signed in"));

		RunAndGoHome();
		Assert.True(Play.Reported("[gameservices] score 12 reported to jumpjumpcube.score"));
		Assert.True(Play.Reported("[gameservices] achievement completed jumpjumpcube.10points"));
		Assert.True(Play.Reported("[gameservices] achievement completed jumpjumpcube.10times"));

		// The Sudden Reward panel is closed first, then the leaderboard shows the reported 12.
		Play.Click("Canvas/Sudden Reward Ad Panel/Close Btn");
		Game.Wait(1f);
		Play.Click("Canvas/Home Panel/Bottom Container/Leaderboard Btn");
		Assert.True(Play.Reported("[gameservices] leaderboard jumpjumpcube.score: rank 1 score 12"));
	}
}
