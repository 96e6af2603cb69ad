using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Per-level best scores kept in PlayerPrefs under "score_" plus the level name.
/// </summary>
public class OfflineScoreService : MonoBehaviour
{
    [System.NonSerialized]
    public static OfflineScoreService instance;

    public virtual void Awake()
    {
        // The last instance to wake becomes the shared one.
        instance = this;
    }

    /// <summary>
    /// Boss levels keep the lower score, or the first one when nothing is stored; others keep the
    /// higher. Equal scores never overwrite.
    /// </summary>
    public virtual void reportScore(string levelName, int score, bool bossLevel)
    {
        int num = getScore(levelName);
        if (bossLevel)
        {
            if (score < num || !PlayerPrefs.HasKey(RuntimeServices.op_Addition("score_", levelName)))
            {
                PlayerPrefs.SetInt(RuntimeServices.op_Addition("score_", levelName), score);
            }
        }
        else if (score > num)
        {
            PlayerPrefs.SetInt(RuntimeServices.op_Addition("score_", levelName), score);
        }
    }

    public virtual int getScore(string levelName)
    {
        return PlayerPrefs.GetInt(RuntimeServices.op_Addition("score_", levelName), 0);
    }

    public virtual void Main()
    {
    }
}
