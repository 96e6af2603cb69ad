using UnityEngine;

/// <summary>
/// Drives a computer fighter: brings it back for a wave, steers it at the player, makes it dash
/// every attackDelay seconds and reports its death once.
/// </summary>
[System.Serializable]
public class Mitarix_Player : MonoBehaviour
{
	public Mitarix_Hero myHero;
	public int myLevel;
	public float attackDelay;
	public float runSpeed;
	public float dashLength;

	private float attackTimer;
	private bool reported;

	public virtual void Start()
	{
		// A fighter that starts dead waits for a wave; one that starts alive (a dummy) counts now.
		reported = myHero.dead;
	}

	public virtual void Reset(bool shieldOn, bool helmetOn, bool armorOn, bool spearOn)
	{
		// Mitarix_Hero.Reset only brings back a dead fighter.
		myHero.dead = true;
		myHero.Reset();
		myHero.myLevel = myLevel;
		myHero.runSpeed = runSpeed;
		myHero.dashLength = dashLength;
		if (shieldOn) Gear(myHero.shield, Mitarix_EnemyGod.instance.shields);
		if (helmetOn) Gear(myHero.helmet, Mitarix_EnemyGod.instance.helmets);
		if (armorOn) Gear(myHero.armor, Mitarix_EnemyGod.instance.armors);
		myHero.shieldOn = shieldOn;
		myHero.helmetOn = helmetOn;
		myHero.armorOn = armorOn;
		if (spearOn) myHero.Spear(true);
		attackTimer = Time.time;
		reported = false;
	}

	public virtual void Gear(GameObject piece, Sprite[] sprites)
	{
		piece.active = true;
		((SpriteRenderer)piece.GetComponent(typeof(SpriteRenderer))).sprite = sprites[Random.Range(0, sprites.Length)];
	}

	public virtual void Update()
	{
		myHero.superButton = false;
		if (myHero.dead)
		{
			if (!reported)
			{
				reported = true;
				Mitarix_EnemyGod.instance.OneDeath(myHero.whoShotYa);
			}
			return;
		}
		if (!Mitarix_EnemyGod.instance.available) return;
		Vector2 toPlayer = ZalroTor.instance.player1.position - myHero.myTransform.position;
		myHero.arrowVector = toPlayer.normalized * 2f;
		if (Time.time - attackTimer > attackDelay)
		{
			attackTimer = Time.time;
			myHero.superButton = true;
		}
	}
}
