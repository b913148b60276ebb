// Stands in for I2 Localization (I2.Loc): the ScriptLocalization terms the scripts use, in English.
using System.Collections.Generic;

namespace I2.Loc
{
	public static class ScriptLocalization
	{
		/// <summary>
		/// This stub always gives fixed English text, whereas I2 Localization gives the text for
		/// the current language.
		/// </summary>
		static readonly Dictionary<string, string> terms = new Dictionary<string, string> {
			{ "Daily Challenge ScoreDailyTotal",	"Score points in total today" },
			{ "Daily Challenge ScoreDailyBest",		"Reach this score in one run today" },
			{ "Daily Challenge CoinPlayTotal",		"Collect coins" },
			{ "Daily Challenge ContinueDailyTotal",	"Continue runs today" },
			{ "Daily Challenge StepDailyTotal",		"Take steps in total today" },
			{ "Daily Challenge PortalDailyTotal",	"Pass through portals today" },
		};

		// The term's text, or the term itself when it has none.
		public static string Get(string term)
		{
			string text;
			return terms.TryGetValue(term, out text) ? text : term;
		}

		public static string Daily_Reward_Noti_Title	{ get { return "Daily Reward"; } }
		public static string Daily_Reward_Noti_Body		{ get { return "Your reward is ready. Come and claim it!"; } }

		public static class Rate
		{
			public static string Title				{ get { return "Rate Jump Jump Cube"; } }
			public static string Message			{ get { return "If you enjoy playing, would you mind taking a moment to rate it?"; } }
			public static string Rait_It_Now		{ get { return "Rate It Now"; } }
			public static string Remind_Me_Later	{ get { return "Remind Me Later"; } }
			public static string Dont_Ask			{ get { return "Don't Ask Again"; } }
		}
	}
}
