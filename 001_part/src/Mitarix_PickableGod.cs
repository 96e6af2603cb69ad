/*
 * Hands out the first available pooled pickable, activates it and starts its insertion coroutine,
 * and tracks one floor item, which is cleared when that same item drops.
 */
using UnityEngine;

public class Mitarix_PickableGod : MonoBehaviour {

	public Mitarix_Pickable[] allItems;

	public static Mitarix_PickableGod instance;

	public void Awake()
	{
		instance = this;
	}

	public bool floorItem;
	public Transform floorItemT;
	public void NewFloorItem(Transform t)
	{
		floorItem = true;
		floorItemT = t;
	}

	private Mitarix_Pickable returnItem;

	public Mitarix_Pickable Request(Transform t, Vector3 v, Sprite s) {

		for(int x = 0; x < allItems.Length; x++)
		{
			if(allItems[x].available)
			{
				returnItem = allItems[x];

				returnItem.gameObject.SetActive(true);

				StartCoroutine(returnItem.InsertIt(t.position, v, s));

				// Sprites named "1" through "6" leave the floor item unchanged; any other name
				// marks the new item as the floor item.
				if(s.name != "1" && s.name != "2" && s.name != "3" && s.name != "4" && s.name != "5" && s.name != "6" )
				{
					floorItem = true;
					floorItemT = returnItem.myT;
				}

				x = 2000;
			}
		}

		// If no item is available, the item from an earlier call, or null, is returned.
		return returnItem;
	}

	// Whenever we get a drop, if its ours, kill the _extra_ floor spot 
	public void Drop(Mitarix_Pickable s)
	{
		if(floorItemT == s.myT) floorItem = false;
	}
}
