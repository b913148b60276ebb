// Stands in for VoxelBusters Native Plugins' GameServices (Game Center / Play Games): sign-in succeeds;
// reported scores (the best per leaderboard) and achievement progress are kept; the local player's score
// and rank (the only player: rank 1) and the achievements answer from them; the UIs report what they show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VoxelBusters.NativePlugins
{
	public enum eLeaderboardUserScope { GLOBAL }

	public enum eLeaderboardTimeScope { ALL_TIME }

	public class Score
	{
		public long	Value;
		public int	Rank;
	}

	public class Achievement
	{
		public string	GlobalIdentifier;
		public double	PercentageCompleted;
		public bool		Completed	{ get { return PercentageCompleted >= 100d; } }
	}

	public class LocalUser
	{
		public bool IsAuthenticated { get; internal set; }

		public void Authenticate(Action<bool, string> onCompletion)
		{
			if (!IsAuthenticated) Stubs.Report.Line("gameservices", "signed in");
			IsAuthenticated = true;
			// The callback runs before Authenticate returns, and no sign-in screen is shown.
			onCompletion(true, null);
		}

		public void SignOut(Action<bool, string> onCompletion)
		{
			IsAuthenticated = false;
			Stubs.Report.Line("gameservices", "signed out");
			onCompletion(true, null);
		}
	}

	public class Leaderboard
	{
		public readonly string			GlobalIdentifier;
		public int						MaxResults;
		public eLeaderboardUserScope	UserScope;
		public eLeaderboardTimeScope	TimeScope;

		public Leaderboard(string id) { GlobalIdentifier = id; }

		/// <summary>
		/// MaxResults, UserScope and TimeScope are ignored in this stub, which answers only with
		/// the local player's best score, while the plugin applies them to the leaderboard query.
		/// </summary>
		public void LoadPlayerCenteredScores(Action<Score[], Score, string> onCompletion)
		{
			Score local = NPBinding.GameServices.LocalScore(GlobalIdentifier);
			onCompletion(local == null ? new Score[0] : new[] { local }, local, local == null ? "no score" : null);
		}
	}

	public class GameServices
	{
		public readonly LocalUser						LocalUser		= new LocalUser();
		readonly Dictionary<string, long>				bestScores		= new Dictionary<string, long>();
		readonly Dictionary<string, Achievement>		achievements	= new Dictionary<string, Achievement>();

		static GameServices()
		{
			Stubs.Engine.Resetting += () => {
				NPBinding.GameServices.LocalUser.IsAuthenticated = false;
				NPBinding.GameServices.bestScores.Clear();
				NPBinding.GameServices.achievements.Clear();
			};
		}

		/// <summary>
		/// Always true here, while the plugin reports whether the platform's game service can be
		/// used.
		/// </summary>
		public bool IsAvailable() { return true; }

		public Leaderboard CreateLeaderboardWithGlobalID(string id) { return new Leaderboard(id); }

		internal Score LocalScore(string id)
		{
			long best;
			return bestScores.TryGetValue(id, out best) ? new Score { Value = best, Rank = 1 } : null;
		}

		public void ReportScoreWithGlobalID(string id, long score, Action<bool, string> onCompletion)
		{
			long best;
			if (!bestScores.TryGetValue(id, out best) || score > best) bestScores[id] = score;
			Stubs.Report.Line("gameservices", "score " + score + " reported to " + id);
			onCompletion(true, null);
		}

		public void ShowLeaderboardUIWithGlobalID(string id, eLeaderboardTimeScope timeScope, Action<string> onCompletion)
		{
			Score local = LocalScore(id);
			Stubs.Report.Line("gameservices", "leaderboard " + id + ": " + (local == null ? "no score" : "rank " + local.Rank + " score " + local.Value));
			onCompletion(null);
		}

		public void ReportProgressWithGlobalID(string id, double percentage, Action<bool, string> onCompletion)
		{
			Achievement achievement;
			if (!achievements.TryGetValue(id, out achievement)) achievements[id] = achievement = new Achievement { GlobalIdentifier = id };
			bool wasCompleted = achievement.Completed;
			achievement.PercentageCompleted = Math.Max(achievement.PercentageCompleted, percentage);
			if (achievement.Completed && !wasCompleted) Stubs.Report.Line("gameservices", "achievement completed " + id);
			onCompletion(true, null);
		}

		public void LoadAchievements(Action<Achievement[], string> onCompletion)
		{
			onCompletion(achievements.Values.ToArray(), null);
		}

		public void ShowAchievementsUI(Action<string> onCompletion)
		{
			string shown = string.Join(", ", achievements.Values.Select(a => a.GlobalIdentifier + " " + Math.Floor(a.PercentageCompleted) + "%"));
			Stubs.Report.Line("gameservices", "achievements: " + (shown.Length == 0 ? "none" : shown));
			onCompletion(null);
		}
	}
}
