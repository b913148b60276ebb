// Test helper: starts the game as the host does, with a fresh prefs file holding the given lines
// ("key\ttype\tvalue"), and reads what the stand-ins reported.
using System.IO;
using System.Linq;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public const string PlayBtn = "Canvas/Home Panel/Play Btn";
	public const string CloseBtn = "Canvas/Result Panel/Continue Container/Close Btn";

	public static string Start(params string[] prefLines)
	{
		// Each start gets its own prefs file, returned so a test can restart on it.
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, prefLines);
		Game.Start(file, 0);
		Game.Wait(3f);
		return file;
	}

	public static string Text(string path)
	{
		return Game.Find(path).GetComponent<UnityEngine.UI.Text>().text;
	}

	public static bool Reported(string line)
	{
		return Report.Lines.Any(l => l.Contains(line));
	}

	// Frames until the result shows (a run ends ~10 s after Play when the cube does not jump).
	public static void ToResult()
	{
		// The 900-frame bound makes a run that never ends fail the assert instead of hanging.
		for (int f = 0; f < 900 && DMGameManager.Instance.currGameState != DMGameState.Result; f++) Engine.Frame();
		Assert.Equal(DMGameState.Result, DMGameManager.Instance.currGameState);
	}

	public static void Click(string path)
	{
		// Game.Click returns null when the click landed, otherwise the reason it did not.
		Assert.Null(Game.Click(path));
	}
}
