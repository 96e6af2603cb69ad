using UnityEngine;

public class Mitarix_ShadowGod : MonoBehaviour {

	public Mitarix_Shadow[] allShadows;

	public static Mitarix_ShadowGod instance;

	public virtual void Awake()
	{
		instance = this;
	}

	public virtual Mitarix_Shadow Request(Transform t)
	{
		for(int x = 0; x < allShadows.Length; x++)
		{
			if(allShadows[x].available)
			{
				allShadows[x].Follow(t);
				return allShadows[x];
			}
		}
		return null;
	}

	// A shadow may come back twice, or not at all, so a null is let through.
	public virtual void Drop(Mitarix_Shadow s)
	{
		if(s != null) s.Free();
	}
}
