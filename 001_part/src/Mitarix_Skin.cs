/*
 * Holds the sprite renderers of a fighter's art in one array.
 */
using UnityEngine;

[System.Serializable]
public class Mitarix_Skin : MonoBehaviour
{
	public SpriteRenderer[] allSprites;
}
