/*
 * Starts the boss's Hurt coroutine when a collider on layer 10 or 13 enters, unless it is named e
 * or is the boss itself.
 */
using UnityEngine;

[System.Serializable]
public class Mitarix_MinoHead : MonoBehaviour
{

public Mitarix_Boss2 boss;

public virtual void OnTriggerEnter2D(Collider2D c){
	if(c.gameObject.layer == 10 || c.gameObject.layer == 13) if (c.gameObject.name != "e" && c.transform != boss.myTransform) StartCoroutine(boss.Hurt());
}
	
}
