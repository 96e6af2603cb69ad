using System;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;

public class EpicFlailSteamManager : MonoBehaviour
{
    public static EpicFlailSteamManager instance;

    private Dictionary<string, int> cachedScores;

    private void Start()
    {
        // As with the Play Game Services manager, the instance is only set here.
        instance = this;
        cachedScores = new Dictionary<string, int>();
        SteamAPI.Init();
    }

    private void Update()
    {
        // Steam's answers reach their callbacks only through RunCallbacks.
        SteamAPI.RunCallbacks();
    }

    /// <summary>
    /// Returns the cached score now, 0 if none, and calls onScore with Steam's answer when it comes.
    /// </summary>
    public int getPlayerScoreAsync(string levelName, Action<string, int> onScore)
    {
        int cached;
        cachedScores.TryGetValue(levelName, out cached);
        SteamUserStats.DownloadScore(levelName, (board, score, found) =>
        {
            if (found)
            {
                cachedScores[levelName] = score;
            }
            onScore(levelName, found ? score : cached);
        });
        return cached;
    }

    /// <summary>
    /// Higher is better on normal levels and lower on boss levels; the leaderboard keeps the best.
    /// </summary>
    public void reportScore(string levelName, int score, bool isBoss)
    {
        int cached;
        if (!cachedScores.TryGetValue(levelName, out cached) || (isBoss ? score < cached : score > cached))
        {
            cachedScores[levelName] = score;
        }
        SteamUserStats.UploadScore(levelName, score, isBoss);
    }

    public void unlockAchievement(string name)
    {
        SteamUserStats.SetAchievement(name);
    }

    public void showUserAchievementsSteamOverlay()
    {
        SteamFriends.ActivateGameOverlay("Achievements");
    }
}
