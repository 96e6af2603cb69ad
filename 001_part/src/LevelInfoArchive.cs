/*
 * Holds per-level names and kill counts from the inspector and tracks unlocks in PlayerPrefs,
 * keyed by level name, with 1 meaning unlocked. instance is set in Awake.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LevelInfoArchive : MonoBehaviour
{
	[System.NonSerialized]
	public static LevelInfoArchive instance;
	
	public string[] levelNames;
	public int[] levelKillsRequired;
	
	public void Awake(){
		instance = this;
	}
	
	public int getRequiredKills( int levelIndex )
	{		
		return levelKillsRequired[levelIndex];
	}
	
	public String getLevelName( int levelIndex )
	{
		return  levelNames[levelIndex];
	}
	
	
	/// <summary>
	/// Returns the index before the first locked level, for example 1 when levels 0 and 1 are open
	/// and 2 is locked. It returns -1 when level 0 is locked and the last index when none is
	/// locked.
	/// </summary>
	public int getLastUnlockedLevelIndex(){
		int s = 0;
		int ret;
		for(s = 0; s < levelNames.Length; s++)
		{
			string levelName = getLevelName(s);
			if(PlayerPrefs.GetInt(levelName) == 0)
			{
				ret = s - 1;
				return ret;
			}
		}
		ret = levelNames.Length - 1;
		return ret;
	}
	
	
	public bool isLastLevel( int levelIndex)
	{
		return levelIndex == (levelNames.Length - 1);
	}
	
	public void unlockNextLevel( int currentLevelIndex )
	{
		if(!isLastLevel( currentLevelIndex ))
		{
			string levelName = getLevelName( currentLevelIndex+1 );
			PlayerPrefs.SetInt( levelName, 1);
		}
	}
	
	
	public bool isNextLevelUnlocked( int currentLevelIndex )
	{
		if(!isLastLevel( currentLevelIndex ))
		{
			string levelName = getLevelName( currentLevelIndex+1 );
			return PlayerPrefs.GetInt(levelName) == 1 ? true:false;
		}
		else
		{
			return false;
		}
	}
	
	public bool isBossLevel( int currentLevelIndex )
	{
		// The zero-based indices 2, 4 and 6 are boss levels.
		return currentLevelIndex == 2 || currentLevelIndex == 4 || currentLevelIndex == 6;
	}
	
	public void unlockLevelByIAP( String productId)
	{
		foreach(string ua in levelNames)
		{
			// Matches when the product id contains the lowercased level name, and the first match
			// in array order wins.
			if(productId.Contains(ua.ToLower()))
			{
				PlayerPrefs.SetInt( ua, 1);
				break;
			}
		}
	}
	
	
}
