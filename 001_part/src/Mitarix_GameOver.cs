/*
 * When the panel is enabled it freezes input and reads the current level. It scores the run as a
 * kill count, or as a boss time on boss levels. It fetches the stored score from Steam or Play
 * Games and shows it, then reports non-boss scores. On non-boss levels it walks the helmet, shield
 * and armor unlocks at 25, 50 and 75 in that order. Each step continues only while CheckUnlock
 * returns false, and Animate1 blinks the headline text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Mitarix_GameOver : MonoBehaviour
{
	private string currentMode;

	private string currentDifficulty;

	private int best;

	public Text bestScore;

	public Text yourBest;

	public Text unlock;

	public Button nextLevelButton;

	private string thisString;

	private string thisUnlock;

	private string thisUnlocked;

	private float thisValue;

	private bool on;

	private string animText;

	private bool yellowed;

	private bool unlocked;

	private bool isAnimating;

	public virtual void OnEnable()
	{
		EpicFlailInputManager.instance.disableAllControls();
		int currentLevel = PlayerPrefs.GetInt("currentLevel");
		string levelName = LevelInfoArchive.instance.getLevelName(currentLevel);
		bool nextUnlocked = LevelInfoArchive.instance.isNextLevelUnlocked(currentLevel);
		bool isBoss = LevelInfoArchive.instance.isBossLevel(currentLevel);
		((Component)nextLevelButton).gameObject.SetActive(nextUnlocked);
		ZalroTor.instance.gameIsOver = true;
		// The boss time is truncated to whole seconds.
		best = ((!isBoss) ? Mitarix_EnemyGod.instance.numberOfKills : ((int)Mitarix_EnemyGod.instance.getBossTime()));
		int storedScore;
		if (global::PlatformsManagersSwitcher.steamEnabled)
		{
			// updateBestScoreField is also handed to the lookup as a callback, so the fields can
			// be written again later.
			storedScore = global::EpicFlailSteamManager.instance.getPlayerScoreAsync(levelName, updateBestScoreField);
			// Boss times are never reported here, on either path.
			if (!isBoss)
			{
				global::EpicFlailSteamManager.instance.reportScore(levelName, best, isBoss);
			}
		}
		else
		{
			storedScore = (int)global::EpicFlailPlayGameServicesManager.instance.getScore(levelName);
			if (!isBoss)
			{
				global::EpicFlailPlayGameServicesManager.instance.reportScore(levelName, best, isBoss);
			}
		}
		updateBestScoreField(levelName, storedScore);
		if (!isBoss)
		{
			((Component)unlock).gameObject.SetActive(true);
			thisString = "epicHelmet";
			thisValue = 25f;
			thisUnlock = "SCORE 25 TO UNLOCK EPIC HELMET";
			thisUnlocked = "EPIC HELMET UNLOCKED!";
			if (!CheckUnlock(thisString, (int)thisValue, thisUnlock, thisUnlocked))
			{
				// This is reached whenever the helmet is already owned or was just unlocked, so
				// the achievement is reported again on every such game over.
				if (global::PlatformsManagersSwitcher.steamEnabled)
				{
					global::EpicFlailSteamManager.instance.unlockAchievement("helmet");
				}
				else
				{
					global::EpicFlailPlayGameServicesManager.instance.reportAchievement("helmet");
				}
				thisString = "epicShield";
				thisValue = 50f;
				thisUnlock = "SCORE 50 TO UNLOCK EPIC SHIELD";
				thisUnlocked = "EPIC SHIELD UNLOCKED!";
				if (!CheckUnlock(thisString, (int)thisValue, thisUnlock, thisUnlocked))
				{
					if (global::PlatformsManagersSwitcher.steamEnabled)
					{
						global::EpicFlailSteamManager.instance.unlockAchievement("shield");
					}
					else
					{
						global::EpicFlailPlayGameServicesManager.instance.reportAchievement("shield");
					}
					thisString = "epicArmor";
					thisValue = 75f;
					thisUnlock = "SCORE 75 TO UNLOCK EPIC ARMOR";
					thisUnlocked = "EPIC ARMOR UNLOCKED!";
					if (!CheckUnlock(thisString, (int)thisValue, thisUnlock, thisUnlocked))
					{
						if (global::PlatformsManagersSwitcher.steamEnabled)
						{
							global::EpicFlailSteamManager.instance.unlockAchievement("armor");
						}
						else
						{
							global::EpicFlailPlayGameServicesManager.instance.reportAchievement("armor");
						}
					}
					return;
				}
				return;
			}
			return;
		}
		((Component)unlock).gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns false when the item is already owned or is unlocked now, and true to stop the chain.
	/// For example, a score of 60 with nothing owned unlocks the helmet and the shield, then stops
	/// at armor. The armor hint is not shown because bestScore reads "NEW UNLOCK", so the shield
	/// message stays.
	/// </summary>
	public virtual bool CheckUnlock(string s, int killsRequired, string u, string t)
	{
		if (PlayerPrefs.GetInt(s) != 1)
		{
			if (best >= killsRequired)
			{
				PlayerPrefs.SetInt(s, 1);
				((Component)yourBest).gameObject.SetActiveRecursively(false);
				bestScore.text = "NEW UNLOCK";
				StartCoroutine(Animate1("NEW UNLOCK!"));
				unlocked = true;
				unlock.text = t;
				return false;
			}
			if (RuntimeServices.EqualityOperator(bestScore.text, "NEW UNLOCK"))
			{
				return true;
			}
			unlock.text = u;
			return true;
		}
		return false;
	}

	public virtual IEnumerator Animate1(string s)
	{
		float time = default(float);
		animText = s;
		yourBest.text = animText;
		on = true;
		time = Time.time;
		// A second call only swaps the text that the running loop shows.
		if (!isAnimating)
		{
			isAnimating = true;
			while (on)
			{
				// Every 0.6 seconds the text toggles between the message and empty.
				if (!(Time.time - time <= 0.6f))
				{
					if (yellowed)
					{
						yourBest.text = animText;
						yellowed = false;
					}
					else
					{
						yellowed = true;
						yourBest.text = string.Empty;
					}
					time = Time.time;
				}
				yield return null;
			}
		}
	}

	/// <summary>
	/// For example, 125 gives 2 minutes and 5 seconds, shown as "02.05".
	/// </summary>
	public virtual string convertCounterToString(float counter)
	{
		float minutes = Mathf.Floor(counter / 60f);
		string minutesText = minutes.ToString("00");
		string secondsText = (counter - 60f * minutes).ToString("00");
		return minutesText + "." + secondsText;
	}

	public virtual void onRetryLevelButton()
	{
		global::GameSceneManager.instance.switchToScene(global::GameSceneManager.instance.otherActiveScene.name);
	}

	public virtual void onReturnToMenuButton()
	{
		global::GameSceneManager.instance.switchToScene("Menu");
	}

	public virtual void onNextLevelButtonPressed()
	{
		int level = PlayerPrefs.GetInt("currentLevel");
		// Level 7 and above do nothing here, and level 7 loads its own scene.
		if (level < 7)
		{
			level++;
			PlayerPrefs.SetInt("currentLevel", level);
			if (level == 7)
			{
				global::GameSceneManager.instance.switchToScene("Game 2");
			}
			else
			{
				global::GameSceneManager.instance.switchToScene("Game");
			}
		}
	}

	public virtual void updateBestScoreField(string levelName, int score)
	{
		int currentLevel = PlayerPrefs.GetInt("currentLevel");
		if (LevelInfoArchive.instance.isBossLevel(currentLevel))
		{
			// A stored time of 0 counts as no record, so both fields are cleared.
			if (score != 0)
			{
				bestScore.text = convertCounterToString(score);
				yourBest.text = "YOUR BEST";
			}
			else
			{
				bestScore.text = string.Empty;
				yourBest.text = string.Empty;
			}
		}
		else if (best > score)
		{
			yourBest.text = "NEW HIGH SCORE!";
			bestScore.text = best + string.Empty;
			StartCoroutine(Animate1("NEW HIGH SCORE!"));
		}
		else
		{
			bestScore.text = score + string.Empty;
			yourBest.text = "YOUR BEST";
		}
	}

	public virtual void Main()
	{
	}
}
