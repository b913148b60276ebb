/*
 * Drives the character shop through the UI, clicking items by their scene paths. Each test starts
 * from prefs lines and opens the Character panel from Home. It then checks the coins, the owned
 * count, the select icons and the name of the cube's texture. Two tests restart from the same
 * prefs file to check what was saved.
 */
using UnityEngine;
using Xunit;

public class CharacterShareTests
{
	const string Items = "Canvas/Character Panel/Scroll View/Viewport/Content/";
	const string Count = "Canvas/Character Panel/Item Count";

	static void OpenCharacters()
	{
		Play.Click("Canvas/Home Panel/Bottom Container/Character Btn");
		Game.Wait(1f);
	}

	static string CubeTexture()
	{
		return Game.Find("World/User Container/Character").GetComponent<Renderer>().sharedMaterial.mainTexture.name;
	}

	static bool Selected(string item)
	{
		return Game.Find(Items + item + "/Select Icon").activeSelf;
	}

	[Fact]
	public void BuyingTakes200CoinsOwnsAndSelectsItThenItsUnlockShareAndBackKeyCloseInOrder()
	{
		// 450 coins minus the 200 that "02 Blue" costs leaves 250, checked in the data and on the
		// coin counter. "1 / 10" means only the starting red one is owned.
		string prefs = Play.Start("coin\tint\t450");
		OpenCharacters();
		Assert.Equal("1 / 10", Play.Text(Count));

		Play.Click(Items + "02 Blue");
		Game.Wait(1f);
		Play.Click("Canvas/Character Buy Confirm Panel/Yes Btn");
		Game.Wait(1f);

		Assert.Equal(250, DMDataManager.Instance.GetCurrCoin());
		Assert.Equal("250", Play.Text("Canvas/Navi Container/Coin Container/Curr Coin Count"));
		Assert.Equal("2 / 10", Play.Text(Count));
		Assert.True(Selected("02 Blue"));
		Assert.False(Selected("00 Red"));
		Assert.Equal("02 Blue", CubeTexture());
		// A purchase opens the unlock share panel. Escape closes only that panel, leaving the
		// Character panel, and Back then returns Home.
		Assert.Contains("panels: Character Unlock Share Panel", Game.Show());

		Play.Click("Canvas/Character Unlock Share Panel/FB Btn");
		Assert.True(Play.Reported("[share] Facebook: I just unlocked a new character in #JumpJumpCube"));
		Assert.True(Play.Reported("[analytics] Share ShareType=Facebook"));

		Game.Key("escape");
		Game.Wait(1f);
		Assert.Contains("panels: Character Panel", Game.Show());
		Play.Click("Canvas/Navi Container/Back Btn");
		Game.Wait(1f);
		Assert.Contains("panels: Home Panel", Game.Show());

		// This reloads the same prefs file with seed 0, so coins, ownership and the selection must
		// all have been stored.
		Game.Start(prefs, 0);
		Game.Wait(3f);
		Assert.Equal(250, DMDataManager.Instance.GetCurrCoin());
		Assert.Equal("2 / 10", Play.Text(Count));
		Assert.Equal("02 Blue", CubeTexture());
	}

	[Fact]
	public void TooFewCoinsWarnsShakesTheCounterAndBuysNothing()
	{
		// 199 coins is one short of the 200 price.
		Play.Start("coin\tint\t199");
		OpenCharacters();

		Play.Click(Items + "01 Green");
		Game.Wait(0.2f);

		Assert.True(Play.Reported("[audio] Buttons_04"));
		// Within 0.2 s the warning sound has played and the coin counter is scaled above 1.05,
		// which is the shake.
		Assert.True(Game.Find("Canvas/Navi Container/Coin Container/Curr Coin Count").transform.localScale.x > 1.05f);
		Assert.Contains("panels: Character Panel", Game.Show());
		Assert.Equal(199, DMDataManager.Instance.GetCurrCoin());
		Assert.False(DMDataManager.Instance.IsItemCharacterPurchased("01 Green"));
	}

	[Fact]
	public void SelectingAnOwnedOneTexturesTheCubeAndIsKeptAcrossStarts()
	{
		// Owning green through its pref alone makes the count "2 / 10". Red stays selected until
		// the click.
		string prefs = Play.Start("itemCharacter_01 Green\tint\t1");
		Assert.Equal("00 Red", CubeTexture());
		OpenCharacters();
		Assert.Equal("2 / 10", Play.Text(Count));

		// Clicking an owned item selects it at once, with no confirm panel and no wait.
		Play.Click(Items + "01 Green");

		Assert.Equal("01 Green", CubeTexture());
		Assert.True(Selected("01 Green"));
		Assert.False(Selected("00 Red"));

		Game.Start(prefs, 0);
		Game.Wait(3f);
		Assert.Equal("01 Green", CubeTexture());
		Assert.True(Selected("01 Green"));
		Assert.False(Selected("00 Red"));
	}
}
