/*
 * On Awake, activates either the Steam or the non-Steam manager objects according to isSteam, and
 * copies that choice into a static flag.
 */
using UnityEngine;

[System.Serializable]
public class PlatformsManagersSwitcher : MonoBehaviour {
[System.NonSerialized]
public static bool steamEnabled;
public bool isSteam;
public GameObject steamManagers;
public GameObject nonSteamManagers;

public virtual void Awake (){
steamManagers.SetActive(isSteam);
nonSteamManagers.SetActive(!isSteam);
// Being static, this holds the value from whichever instance woke last.
steamEnabled = isSteam;
}

public virtual void Main() {
}

}
