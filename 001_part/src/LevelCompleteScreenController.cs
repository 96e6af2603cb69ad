/*
 * Fills the level-complete screen when it is enabled. It hides gameplay controls and sets
 * gameIsOver on ZalroTor.instance. It takes the run's result, which is the boss time on boss
 * levels and the kill count otherwise, reports it to Steam or Play Game Services, and compares it
 * with the stored leaderboard score. For non-boss levels it then checks three gear thresholds in
 * order. The buttons pick the next scene from the PlayerPrefs "currentLevel" index.
 */
using UnityEngine;
using System;
using System.Collections;


[System.Serializable]
public class LevelCompleteScreenController : MonoBehaviour
{
	
	
	public UnityEngine.UI.Text bestScore;
	public UnityEngine.UI.Text yourBest;
	public UnityEngine.UI.Text unlock;
	public UnityEngine.UI.Text nextLevelButtonText;
	
	private int best;
	private string thisString;
	private string thisUnlock;
	private string thisUnlocked;
	private float thisValue;
	private bool on;
	private string animText;
	private bool yellowed;
	private bool unlocked;
	
	
	public  void  onRetryLevelButton (){
		GameSceneManager.instance.switchToScene( GameSceneManager.instance.otherActiveScene.name );
	}
	
	public  void  onNextLevelButton (){
		int currentLevelInd = PlayerPrefs.GetInt( "currentLevel" );
		// Indices 0 to 6 advance and are saved, and the new index 7 loads "Game 2", so 6 goes to 7
		// and "Game 2". At 7 the player goes to the menu, which matches the button text set in
		// OnEnable.
		if (currentLevelInd < 7)
		{
			currentLevelInd = currentLevelInd + 1;
			PlayerPrefs.SetInt( "currentLevel", currentLevelInd );		
			if(currentLevelInd == 7)
			{
				GameSceneManager.instance.switchToScene( "Game 2" );
			}
			else
			{
				GameSceneManager.instance.switchToScene( "Game" );
			}
		}
		else
		{
			GameSceneManager.instance.switchToScene( "Menu" );
		}
	}
	public  void  onReturnToMenuButton (){
		GameSceneManager.instance.switchToScene( "Menu" );
	}
	
	
	public void  OnEnable (){
		
		EpicFlailInputManager.instance.disableAllControls();
		
		
		int getSceneIndex = PlayerPrefs.GetInt("currentLevel");
		string levelName = LevelInfoArchive.instance.getLevelName(getSceneIndex);
		bool isBoss = LevelInfoArchive.instance.isBossLevel(getSceneIndex);
		
		
		
		ZalroTor.instance.gameIsOver = true;
		
		if (getSceneIndex <7) {nextLevelButtonText.text = "NEXT LEVEL";} 
		else{ nextLevelButtonText.text = "MAIN MENU";}
		
		
		if(isBoss)
		{
			best = (int)Mitarix_EnemyGod.instance.getBossTime();
		}
		else
		{
			best = Mitarix_EnemyGod.instance.numberOfKills;
		}
		
		int leaderboardScore = 0;
		if(PlatformsManagersSwitcher.steamEnabled) {
			// Steam gives back an immediate value and also calls updateBestScoreField later, so
			// the field may be drawn twice.
			leaderboardScore = EpicFlailSteamManager.instance.getPlayerScoreAsync( levelName, updateBestScoreField );
			EpicFlailSteamManager.instance.unlockAchievement( levelName );
			EpicFlailSteamManager.instance.reportScore( levelName, best, isBoss  ); 
		}else{
			leaderboardScore = (int)EpicFlailPlayGameServicesManager.instance.getScore( levelName );
			EpicFlailPlayGameServicesManager.instance.reportAchievement( levelName );
	        EpicFlailPlayGameServicesManager.instance.reportScore( levelName, best, isBoss  ); 
		}
		
		updateBestScoreField(levelName,leaderboardScore);
		
		if(!isBoss) {
			unlock.gameObject.SetActive(true);
			
			thisString = "epicHelmet";
			thisValue = 25;
			thisUnlock = "SCORE 25 TO UNLOCK EPIC HELMET";
			thisUnlocked = "EPIC HELMET UNLOCKED!";
			// A tier that is still locked and not reached ends OnEnable, so later tiers and their
			// achievements are skipped. For example, with best 60 and nothing saved, the helmet
			// and shield unlock and report, and the armor shows its "SCORE 75" hint.
			if (CheckUnlock(thisString, (int)thisValue, thisUnlock, thisUnlocked)) return;
			if(PlatformsManagersSwitcher.steamEnabled) {
				EpicFlailSteamManager.instance.unlockAchievement( "helmet" );
			}else{
				EpicFlailPlayGameServicesManager.instance.reportAchievement( "helmet" );
			}
			
			thisString = "epicShield";
			thisValue = 50;
			thisUnlock = "SCORE 50 TO UNLOCK EPIC SHIELD";
			thisUnlocked = "EPIC SHIELD UNLOCKED!";
			if (CheckUnlock(thisString, (int)thisValue, thisUnlock, thisUnlocked)) return;
			if(PlatformsManagersSwitcher.steamEnabled) {
				EpicFlailSteamManager.instance.unlockAchievement( "shield" );
			}else{
				EpicFlailPlayGameServicesManager.instance.reportAchievement( "shield" );
			}
			
			thisString = "epicArmor";
			thisValue = 75;
			thisUnlock = "SCORE 75 TO UNLOCK EPIC ARMOR";
			thisUnlocked = "EPIC ARMOR UNLOCKED!";
			if (CheckUnlock(thisString, (int)thisValue, thisUnlock, thisUnlocked)) return;
			if(PlatformsManagersSwitcher.steamEnabled) {
				EpicFlailSteamManager.instance.unlockAchievement( "armor" );
			}else{
				EpicFlailPlayGameServicesManager.instance.reportAchievement( "armor" );
			}
			
		}
		else
		{
			unlock.gameObject.SetActive(false);
		}
		
		
	}
	
	/// <summary>
	/// Returns true only when item s is not owned and best is below killsRequired, which tells the
	/// caller to stop. A new unlock saves the key, swaps the labels for the flashing "NEW UNLOCK!"
	/// text and returns false, so the next tier is still checked.
	/// </summary>
	public bool CheckUnlock(string s, int killsRequired, string u, string t)
	{
		if (PlayerPrefs.GetInt(s) != 1)
		{			
			if (best >= killsRequired )
			{ 
				PlayerPrefs.SetInt(s, 1);
				yourBest.gameObject.SetActiveRecursively(false);
				bestScore.text = "NEW UNLOCK";
				StartCoroutine(Animate1("NEW UNLOCK!"));
				unlocked = true;
				unlock.text = t;
				return false;
			}
		    
			// only change the unlock text if 
			// 		you are currently not unlcoking a better item
			//  or 
			// 		the level doesn't have any new reward
			if(bestScore.text != "NEW UNLOCK")
				unlock.text = u;

			return true;
			
		}
		return false;
	}
	
	/// <summary>
	/// Every 0.6 seconds it toggles yourBest between animText and empty. Nothing in this class sets
	/// on to false, and a later call replaces animText for any loop still running.
	/// </summary>
	public  IEnumerator  Animate1 ( string s  ){
		float startTime;
		animText = s;
		on = true;
		startTime = Time.time;
		while(on)
		{
			if(Time.time - startTime > 0.6)
			{
				if(yellowed == true)
				{
					yellowed = false;
					yourBest.text = animText;
				}
				else
				{
					yellowed = true;
					yourBest.text = String.Empty; 
				}
				startTime = Time.time;
			}
			yield return null;
		}
	}
	
	
	/// <summary>
	/// Formats seconds as minutes and seconds joined by a dot, for example 125 gives "02.05".
	/// </summary>
	public  String  convertCounterToString ( float counter  ){
		float min = Mathf.Floor(counter/60);
		String s1 = min.ToString( "00" );
		String s2 = (counter - (60 * min)).ToString( "00" ); 
		return s1 + "." + s2;
	}
	
	/// <summary>
	/// Re-reads the level because it runs both directly and as the Steam callback. For boss times
	/// lower is better, and a stored 0 counts as no time yet. For kills only a strictly higher best
	/// is new.
	/// </summary>
	public void updateBestScoreField(string levelName,int score)
		{
			int getSceneIndex = PlayerPrefs.GetInt("currentLevel");
			bool isBoss = LevelInfoArchive.instance.isBossLevel(getSceneIndex);
			
			if(isBoss)
			{
				if(best < score || score == 0)
				{
					bestScore.text = convertCounterToString(best);
					yourBest.text = "NEW BEST TIME!";
					StartCoroutine(Animate1("NEW BEST TIME!"));	
				}
				else
				{
					bestScore.text = convertCounterToString(score);
					yourBest.text = "YOUR BEST";	
				}
			}
			else
			{
			
				if(best > score)
				{
					bestScore.text = best + string.Empty;
					yourBest.text = "NEW HIGH SCORE!";
					StartCoroutine(Animate1("NEW HIGH SCORE!"));
				}
				else
				{
					bestScore.text = score + string.Empty;
					yourBest.text = "YOUR BEST";	
				}
			}
		}
	
}
