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

	public static void Click(string path)
	{
		Assert.Null(Game.Click(path));
	}
}
