/*
 * End-to-end runs that drive the game through the Play and Game helpers with clicks, key presses,
 * game-time waits and app pause and resume. Each test then checks the game manager's state, UI
 * text found by hierarchy path, lines logged in Report, and the tab-separated prefs file whose
 * path Play.Start returns.
 */
using System.IO;
using Stubs;
using UnityEngine;
using Xunit;

public class PlayRunTests
{
	const string Score = "Canvas/Score Canvas/Curr Score";
	const string Best = "Canvas/Navi Container/Best Container/Score";
	const string Coins = "Canvas/Navi Container/Coin Container/Curr Coin Count";
	const string ResultScore = "Canvas/Result Panel/Curr Score Container/Score";
	const string PauseUi = "Canvas/Play Panel/Pause Container";
	const string BestSound = "[audio] MUSIC_EFFECT_Orchestral_Brass_Positive_09_stereo";

	static bool Active(string path) { return Game.Find(path).activeInHierarchy; }

	[Fact]
	public void RunScoresThroughAGapTakesACoinEndsOnAWallAndKeepsTheBest()
	{
		string prefs = Play.Start();
		Play.Click(Play.PlayBtn);
		Game.Wait(6.7f);
		// A 0.26 s hold 6.7 s into the run must return null; half a second later score, best and
		// coins all read 1, the one gap and one coin in the test name.
		Assert.Null(Game.Hold(0.26f));
		Game.Wait(0.5f);
		Assert.Equal("1", Play.Text(Score));
		Assert.Equal("1", Play.Text(Best));
		Assert.Equal("1", Play.Text(Coins));

		Game.Wait(0.5f);
		Assert.Equal(DMGameState.PlayDeadBegin, DMGameManager.Instance.currGameState);
		Assert.True(Game.Find("World/User Container/Dead Effect").GetComponent<ParticleSystem>().isPlaying);
		// Steps single frames, at most 300, until the dead state gives way to ResultBegin, so the
		// assert below fails rather than the loop running on.
		for (int i = 0; i < 300 && DMGameManager.Instance.currGameState != DMGameState.ResultBegin; i++)
		{
			Engine.Frame();
		}
		Assert.Equal(DMGameState.ResultBegin, DMGameManager.Instance.currGameState);
		// The result score counts up from 0 and reads 1 only after the one-second wait.
		Assert.Equal("0", Play.Text(ResultScore));
		Game.Wait(1f);
		Assert.Equal("1", Play.Text(ResultScore));
		Assert.True(DMDataManager.Instance.isLastPlayScoreBest);
		Assert.True(Play.Reported(BestSound));
		Assert.True(Play.Reported("[gameservices] score 1 reported"));

		Play.Click(Play.CloseBtn);
		Game.Wait(2f);
		Assert.Equal(DMGameState.Home, DMGameManager.Instance.currGameState);
		// Each prefs line holds key, type and value separated by tabs.
		Assert.Contains("bestScore\tint\t1", File.ReadAllLines(prefs));
		Assert.Contains("coin\tint\t1", File.ReadAllLines(prefs));

		// A second run without a jump: score 0, the best kept, no best sound, the play count reported
		// (Play while the offer closes is covered by the screen block; once it has closed, the run starts.)
		Play.Click("Canvas/Sudden Reward Ad Panel/Close Btn");
		Assert.Equal(Play.PlayBtn + " is covered by the screen block", Game.Click(Play.PlayBtn));
		Assert.Equal(DMGameState.Home, DMGameManager.Instance.currGameState);
		Game.Wait(0.5f);
		Play.Click(Play.PlayBtn);
		Game.Wait(2f);
		// The trailing newline means Play Panel is the only panel listed.
		Assert.Contains("panels: Play Panel\n", Game.Show());
		// With no jump the cube dies about 7.3 s after Play, so 2 s plus 9 s has reached Result.
		Game.Wait(9f);
		Assert.Equal(DMGameState.Result, DMGameManager.Instance.currGameState);
		Assert.Equal("0", Play.Text(ResultScore));
		Assert.False(DMDataManager.Instance.isLastPlayScoreBest);
		// Single across both runs: the best sound from the first run is not played again for a
		// score of 0.
		Assert.Single(Report.Lines, l => l.Contains(BestSound));
		Game.Key("escape");
		Game.Wait(2f);
		Assert.Equal("1", Play.Text(Best));
		Assert.Contains("bestScore\tint\t1", File.ReadAllLines(prefs));
		Assert.Contains("playCountAllTime\tint\t2", File.ReadAllLines(prefs));
		Play.Click("Canvas/Home Panel/Bottom Container/Achievement Btn");
		// Two plays out of the ten the achievement needs give 20%.
		Assert.True(Play.Reported("jumpjumpcube.10times 20%"));
	}

	[Fact]
	public void PauseStopsTheRunUntilResumed()
	{
		Play.Start();
		// Pausing and resuming the app at home must not show the pause UI.
		Game.Pause();
		Game.Resume();
		Assert.False(Active(PauseUi));

		Play.Click(Play.PlayBtn);
		Game.Wait(5f);
		// An app pause mid-run shows the pause UI and stops time, so the 5 s wait after it does
		// not advance the run.
		Game.Pause();
		Assert.True(Active(PauseUi));
		Assert.Equal(0f, Time.timeScale);
		Game.Wait(5f);
		// Resuming the app keeps the run in Play but leaves the pause UI up; only Resume Btn hides
		// it and sets timeScale back to 1.
		Game.Resume();
		Assert.Equal(DMGameState.Play, DMGameManager.Instance.currGameState);
		Assert.True(Active(PauseUi));

		Play.Click(PauseUi + "/Resume Btn");
		Assert.False(Active(PauseUi));
		Assert.Equal(1f, Time.timeScale);

		// Paused by the back key, then the app leaves and comes back: Resume still restarts the run.
		Game.Key("escape");
		Game.Pause();
		Game.Resume();
		Play.Click(PauseUi + "/Resume Btn");
		Assert.Equal(1f, Time.timeScale);
		Game.Wait(3f);
		// 5 s before the pause plus 3 s now is past the roughly 7.3 s a jumpless run lasts, so the
		// run has ended.
		Assert.NotEqual(DMGameState.Play, DMGameManager.Instance.currGameState);
	}

	[Fact]
	public void BackKeyClosesTheTopPanelPausesPlayAndLeavesTheResult()
	{
		Play.Start();
		Play.Click("Canvas/Home Panel/Bottom Container/Character Btn");
		Game.Wait(1f);
		Play.Click("Canvas/Navi Container/Coin Container/Shop Btn");
		Game.Wait(1f);
		// Back closes Shop to show Character, and a second back returns to Home; neither requests
		// a quit.
		Game.Key("escape");
		Game.Wait(1f);
		Assert.Contains("panels: Character Panel\n", Game.Show());
		Game.Key("escape");
		Game.Wait(1f);
		Assert.Contains("panels: Home Panel\n", Game.Show());
		Assert.False(Game.QuitRequested);

		Play.Click(Play.PlayBtn);
		Game.Wait(5f);
		// In a run the back key toggles pause: the first press stops time, the second resumes.
		Game.Key("escape");
		Assert.True(Active(PauseUi));
		Assert.Equal(0f, Time.timeScale);
		Game.Key("escape");
		Assert.False(Active(PauseUi));
		Assert.Equal(1f, Time.timeScale);

		// 5 s plus 6 s of running passes the death; at Result the back key goes Home instead of
		// quitting.
		Game.Wait(6f);
		Assert.Equal(DMGameState.Result, DMGameManager.Instance.currGameState);
		Game.Key("escape");
		Game.Wait(2f);
		Assert.Equal(DMGameState.Home, DMGameManager.Instance.currGameState);
		Assert.False(Game.QuitRequested);
	}
}
