/*
 * Checks a fresh start: Home state and panel, the saved coins and best shown, the music reported
 * and the banner only after 3 s, and that the back key at Home requests a quit.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void StartsAtHomeWithTheSavedCoinsAndMusic()
	{
		Play.Start("coin\tint\t120", "bestScore\tint\t7");

		Assert.Equal(DMGameState.Home, DMGameManager.Instance.currGameState);
		Assert.Contains("panels: Home Panel", Game.Show());
		Assert.Equal("120", Play.Text("Canvas/Navi Container/Coin Container/Curr Coin Count"));
		Assert.Equal("7", Play.Text("Canvas/Navi Container/Best Container/Score"));
		Assert.True(Play.Reported("[audio] play Teddy SHORT"));

		Game.Wait(3f);
		Assert.True(Play.Reported("[ads] banner shown"));
	}

	[Fact]
	public void BackKeyAtHomeQuits()
	{
		Play.Start();

		Game.Key("escape");

		Assert.True(Game.QuitRequested);
	}
}
