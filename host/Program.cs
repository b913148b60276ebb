// The start: `dotnet run --project host [--prefs FILE] [--seed N]`, then typed commands, one a line, on standard input.
// --prefs: where PlayerPrefs are kept between runs (default playerprefs.txt in the working folder);
// --seed: the seed of UnityEngine.Random (default 0, so that a session replays the same walls).
using System;
using System.Globalization;
using Stubs;

public static class Program
{
	const string Help = "commands: wait S | click PATH | hold S | key escape | pause | resume | show | quit";

	public static int Main(string[] args)
	{
		string prefs = "playerprefs.txt";
		int seed = 0;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--prefs": prefs = args[i + 1]; break;
				case "--seed": seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
				default: Console.WriteLine("usage: host [--prefs FILE] [--seed N]"); return 2;
			}
		}

		Report.Output = Console.WriteLine;
		Game.Start(prefs, seed);

		string line;
		while (!Game.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
			{
				continue;
			}
			Console.WriteLine("> " + line);
			string[] cmd = line.Split(' ', 2);
			string arg = cmd.Length > 1 ? cmd[1].Trim() : "";
			if (cmd[0] == "quit")
			{
				break;
			}
			string said = Run(cmd[0], arg);
			if (said != null)
			{
				Console.WriteLine(said);
			}
		}
		// The app closes: OnApplicationQuit, and PlayerPrefs saved.
		Game.Quit();
		return 0;
	}

	static string Run(string cmd, string arg)
	{
		float seconds;
		bool timed = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f;
		switch (cmd)
		{
			case "wait" when timed: Game.Wait(seconds); return null;
			case "hold" when timed: return Game.Hold(seconds);
			case "click" when arg.Length > 0: return Game.Click(arg);
			case "key" when arg.Length > 0: return Game.Key(arg);
			case "pause": Game.Pause(); return null;
			case "resume": Game.Resume(); return null;
			case "show": return Game.Show();
			default: return Help;
		}
	}
}
