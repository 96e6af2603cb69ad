/*
 * Connects the game to Google Play Game Services through the Prime31 plugin. On Start it stores
 * itself as the static instance, builds lowercase-keyed maps from level and achievement names to
 * service IDs, subscribes to the authentication events and starts sign-in. A successful sign-in
 * requests the player's all-time score for each mapped leaderboard. Each score that arrives is
 * cached by leaderboard ID and marks its level unlocked in PlayerPrefs. Game code calls the public
 * methods to open the service screens, unlock achievements, submit scores and read cached bests.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;

public class EpicFlailPlayGameServicesManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static EpicFlailPlayGameServicesManager instance;

    private Dictionary<string, string> achievementNameToIds;
    private Dictionary<string, string> levelNameToLeaderboardIds;
    /// <summary>
    /// Keyed by leaderboard ID rather than level name, and filled both by scores loaded from the
    /// service and by reportScore.
    /// </summary>
    private Dictionary<string, long> userScoresFromLeaderboardID;

    private bool authenticated;

    private void Start()
    {
        instance = this;

        userScoresFromLeaderboardID = new Dictionary<string, long>();

        achievementNameToIds = new Dictionary<string, string>();
        achievementNameToIds["initiatus"] = "YOUR_ACHIEVEMENT_ID_INITIATUS";
        achievementNameToIds["chainus"] = "YOUR_ACHIEVEMENT_ID_CHAINUS";
        achievementNameToIds["dislikus"] = "YOUR_ACHIEVEMENT_ID_DISLIKUS";
        achievementNameToIds["platformus"] = "YOUR_ACHIEVEMENT_ID_PLATFORMUS";
        achievementNameToIds["minotaurus"] = "YOUR_ACHIEVEMENT_ID_MINOTAURUS";
        achievementNameToIds["butcherius"] = "YOUR_ACHIEVEMENT_ID_BUTCHERIUS";
        achievementNameToIds["zius"] = "YOUR_ACHIEVEMENT_ID_ZIUS";
        achievementNameToIds["eteceterus"] = "YOUR_ACHIEVEMENT_ID_ETECETERUS";
        achievementNameToIds["helmet"] = "YOUR_ACHIEVEMENT_ID_HELMET";
        achievementNameToIds["shield"] = "YOUR_ACHIEVEMENT_ID_SHIELD";
        achievementNameToIds["armor"] = "YOUR_ACHIEVEMENT_ID_ARMOR";

        // Only eight levels have leaderboards, so passing "helmet", "shield" or "armor" to
        // reportScore or getScore makes the dictionary indexer throw KeyNotFoundException.
        levelNameToLeaderboardIds = new Dictionary<string, string>();
        levelNameToLeaderboardIds["initiatus"] = "YOUR_LEADERBOARD_ID_INITIATUS";
        levelNameToLeaderboardIds["chainus"] = "YOUR_LEADERBOARD_ID_CHAINUS";
        levelNameToLeaderboardIds["dislikus"] = "YOUR_LEADERBOARD_ID_DISLIKUS";
        levelNameToLeaderboardIds["platformus"] = "YOUR_LEADERBOARD_ID_PLATFORMUS";
        levelNameToLeaderboardIds["minotaurus"] = "YOUR_LEADERBOARD_ID_MINOTAURUS";
        levelNameToLeaderboardIds["butcherius"] = "YOUR_LEADERBOARD_ID_BUTCHERIUS";
        levelNameToLeaderboardIds["zius"] = "YOUR_LEADERBOARD_ID_ZIUS";
        levelNameToLeaderboardIds["eteceterus"] = "YOUR_LEADERBOARD_ID_ETECETERUS";

        // The handlers are attached before authenticate is called so that its outcome reaches
        // them.
        GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += authenticationFailedEvent;

        PlayGameServices.authenticate();
    }

    #region event subscribing and handling

    private void authenticationSucceededEvent(string param)
    {
        authenticated = true;
        print("Play game services - authentication succeeded - " + param);
        loadScores();
    }

    private void authenticationFailedEvent(string error)
    {
        authenticated = false;
        print("Play game services - authentication failed - " + error);
    }

    #endregion


    private void loadScores()
    {
        // The score handler is attached only here, so loaded scores are handled only once a
        // sign-in has succeeded.
        GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent += loadCurrentPlayerLeaderboardScoreSucceededEvent;
        foreach (var leaderBoardId in levelNameToLeaderboardIds.Values)
        {
            // Sends one request per leaderboard, and the results arrive later through the
            // succeeded event.
            PlayGameServices.loadCurrentPlayerLeaderboardScore(leaderBoardId, GPGLeaderboardTimeScope.AllTime, true);
        }
    }

    /* Game services functions used by game */
    public void showLeaderboards()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showLeaderboards();
        }
    }

    public void showAchievements()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showAchievements();
        }
    }

    public void reportAchievement(string achName)
    {
        // The name is lowercased before lookup, and an unknown name throws before anything is sent
        // to the service.
        var pushName = convertAchNameToId(achName);
        PlayGameServices.unlockAchievement(pushName, true);
    }

    public void reportScore(string levelName, int best, bool isBossLevel)
    {
        var leaderboardName = convertLevelNameToLeaderboard(levelName);
        // The score is submitted before the cache comparison, whatever the cached value is.
        PlayGameServices.submitScore(leaderboardName, best, string.Empty);

        long currentBest;
        // Boss levels keep the lower value and other levels keep the higher one. For example, with
        // 120 cached, a boss best of 95 replaces it, while a normal best of 95 leaves 120. A
        // leaderboard with no cached entry stores the score as it is.
        if (userScoresFromLeaderboardID.TryGetValue(leaderboardName, out currentBest))
        {
            if (!isBossLevel)
            {
                if (currentBest < best)
                {
                    userScoresFromLeaderboardID[leaderboardName] = best;
                }
            }
            else
            {
                if (currentBest > best)
                {
                    userScoresFromLeaderboardID[leaderboardName] = best;
                }
            }
        }
        else
        {
            userScoresFromLeaderboardID[leaderboardName] = best;
        }
    }


    /* utility functions for level Id and achievement Id parsings */
    private string convertAchNameToId(string achName)
    {
        var newAchName = achName.ToLower();
        return achievementNameToIds[newAchName];
    }

    private string convertLevelNameToLeaderboard(string levelName)
    {
        var newLevelName = levelName.ToLower();
        return levelNameToLeaderboardIds[newLevelName];
    }
    
    private void loadCurrentPlayerLeaderboardScoreSucceededEvent(GPGScore score)
    {
        // The loaded value overwrites the cache without any comparison, even if reportScore has
        // already stored a better one.
        userScoresFromLeaderboardID[score.leaderboardId] = score.value;
        Utils.logObject(score);

        updateLevelLockForCategory(score.leaderboardId);
    }

    public long getScore(string levelName)
    {
        // Uses the same lowercase lookup as convertLevelNameToLeaderboard, so an unknown level
        // name throws. A known level with no score loaded or reported returns 0.
        var leaderboardId = levelNameToLeaderboardIds[levelName.ToLower()];

        long score;
        if (userScoresFromLeaderboardID.TryGetValue(leaderboardId, out score))
        {
            return score;
        }
        return 0L;
    }
    

    /* level unlock function */
    private void updateLevelLockForCategory(string leaderboardId)
    {
        // This reverse lookup scans the values. When nothing matches, FirstOrDefault returns a
        // default pair whose Key is null, and the check below handles that case.
        var levelKey = levelNameToLeaderboardIds
            .FirstOrDefault(x => x.Value == leaderboardId)
            .Key;

        print("Checking level unlock " + levelKey + " because of leaderboard score " + leaderboardId);

        if (!string.IsNullOrEmpty(levelKey))
        {
            // The PlayerPrefs key is the uppercased level name, so "chainus" sets "CHAINUS" to 1.
            // Any loaded score unlocks its level, whatever its value.
            var upperLevelName = levelKey.ToUpper();
            PlayerPrefs.SetInt(upperLevelName, 1);

            print("Unlocked " + upperLevelName + " because of leaderboard score");
        }
        else
        {
            print("Cannot find level for leaderboard ID " + leaderboardId);
        }
    }
}
