// Stand-in for Prime31's Play Game Services plugin: a local player signs in; scores and achievements are
// kept in memory, and the leaderboard and achievement screens asked for are recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum GPGLeaderboardTimeScope { AllTime }

	public class GPGScore
	{
		public string leaderboardId;
		public long value;
	}

	public class GPGManager : AbstractManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<GPGScore> loadCurrentPlayerLeaderboardScoreSucceededEvent;

		internal static void SignedIn(string id) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(id); }
		internal static void ScoreLoaded(GPGScore s) { if (loadCurrentPlayerLeaderboardScoreSucceededEvent != null) loadCurrentPlayerLeaderboardScoreSucceededEvent(s); }
	}

	public static class PlayGameServices
	{
		const string localPlayer = "local player";
		static bool signedIn;
		public static Dictionary<string, long> scores = new Dictionary<string, long>();
		public static HashSet<string> achievements = new HashSet<string>();
		public static List<string> screensShown = new List<string>();

		public static void authenticate()
		{
			// Sign-in always succeeds a frame later under a fixed player name, while the plugin
			// goes through Google sign-in and can raise authenticationFailedEvent.
			GPGManager.Get<GPGManager>().Answer(() => { signedIn = true; GPGManager.SignedIn(localPlayer); });
		}

		public static bool isSignedIn() { return signedIn; }

		public static void submitScore(string leaderboardId, long score, string tag)
		{
			// Each submission overwrites the kept score, whereas Play Game Services keeps the
			// player's best score on the leaderboard.
			scores[leaderboardId] = score;
		}

		public static void loadCurrentPlayerLeaderboardScore(string leaderboardId, GPGLeaderboardTimeScope scope, bool friendsOnly)
		{
			long value;
			bool found = scores.TryGetValue(leaderboardId, out value);
			GPGManager.Get<GPGManager>().Answer(() =>
			{
				if (found) GPGManager.ScoreLoaded(new GPGScore { leaderboardId = leaderboardId, value = value });
			});
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { achievements.Add(achievementId); }

		public static void showLeaderboards() { screensShown.Add("leaderboards"); }

		public static void showAchievements() { screensShown.Add("achievements"); }
	}
}
