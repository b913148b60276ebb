// Stand-in plumbing: every stand-in reports what a player would see (an alert, a URL opened,
// a share, an ad, ...) through Report.Line, one tagged line each, e.g. "[url] https://...".
// The host prints them as they happen; tests read Report.Lines.
using System;
using System.Collections.Generic;

namespace Stubs
{
	public static class Report
	{
		public static Action<string>		Output	= null;
		public static readonly List<string>	Lines	= new List<string>();

		public static void Line(string tag, string text)
		{
			string line = "[" + tag + "] " + text;
			Lines.Add(line);
			if (Output != null)
			{
				Output(line);
			}
		}
	}
}
