// Stand-in for the Steam API: leaderboards and achievements kept in memory, overlay requests recorded,
// and answers handed on by RunCallbacks on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
	public static class SteamAPI
	{
		static List<KeyValuePair<int, Action>> callbacks = new List<KeyValuePair<int, Action>>();

		public static bool Init() { return true; }

		internal static void Queue(Action a) { callbacks.Add(new KeyValuePair<int, Action>(Time.frameCount, a)); }

		/// <summary>Hands on the answers that came in before this frame.</summary>
		public static void RunCallbacks()
		{
			foreach (KeyValuePair<int, Action> c in callbacks.ToArray())
				if (c.Key < Time.frameCount)
				{
					callbacks.Remove(c);
					c.Value();
				}
		}
	}

	public static class SteamUserStats
	{
		public static Dictionary<string, int> leaderboards = new Dictionary<string, int>();
		public static HashSet<string> achievements = new HashSet<string>();

		/// <summary>The player's entry on the leaderboard, or found false when there is none.</summary>
		public static void DownloadScore(string leaderboard, Action<string, int, bool> onResult)
		{
			int score;
			bool found = leaderboards.TryGetValue(leaderboard, out score);
			SteamAPI.Queue(() => onResult(leaderboard, score, found));
		}

		/// <summary>Keeps the best entry: the higher, or the lower where lowerIsBetter.</summary>
		public static void UploadScore(string leaderboard, int score, bool lowerIsBetter)
		{
			int old;
			if (!leaderboards.TryGetValue(leaderboard, out old) || (lowerIsBetter ? score < old : score > old))
				leaderboards[leaderboard] = score;
		}

		public static void SetAchievement(string name) { achievements.Add(name); }

		public static bool GetAchievement(string name) { return achievements.Contains(name); }
	}

	public static class SteamFriends
	{
		public static List<string> overlaysShown = new List<string>();

		public static void ActivateGameOverlay(string dialog) { overlaysShown.Add(dialog); }
	}
}
