/*
 * reportAchievement takes an achievement id, but its body, like Main's, is empty.
 */
using UnityEngine;

[System.Serializable]
public class AchievementsDispatcher : MonoBehaviour {

public static void reportAchievement (string achId){
}

public virtual void Main() {
}

}
