using System;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;

public class EpicFlailSteamManager : MonoBehaviour
{
    public static EpicFlailSteamManager instance;

    private Dictionary<string, int> cachedScores;

    private Dictionary<string, int> reportsMade;

    private void Start()
    {
        // As with the Play Game Services manager, the instance is only set here.
        instance = this;
        cachedScores = new Dictionary<string, int>();
        reportsMade = new Dictionary<string, int>();
        SteamAPI.Init();
    }

    private void Update()
    {
        // Steam's answers reach their callbacks only through RunCallbacks.
        SteamAPI.RunCallbacks();
    }

    /// <summary>
    /// Returns the cached score now, 0 if none, and calls onScore with Steam's answer when it comes.
    /// The answer holds the board as it was when asked, so it is cached only if no score was
    /// reported for the level since.
    /// </summary>
    public int getPlayerScoreAsync(string levelName, Action<string, int> onScore)
    {
        int cached, reports;
        cachedScores.TryGetValue(levelName, out cached);
        reportsMade.TryGetValue(levelName, out reports);
        SteamUserStats.DownloadScore(levelName, (board, score, found) =>
        {
            int reportsNow;
            reportsMade.TryGetValue(levelName, out reportsNow);
            if (found && reportsNow == reports)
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
        int reports;
        reportsMade.TryGetValue(levelName, out reports);
        reportsMade[levelName] = reports + 1;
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
