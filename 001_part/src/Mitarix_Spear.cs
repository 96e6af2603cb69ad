using System.Collections;
using UnityEngine;

/// <summary>
/// The spear that fighters carry, throw and pick up. Thrown it flies on layer 13 as "Spear";
/// knocked away it lies as the "w" pickup on layer 12.
/// </summary>
[System.Serializable]
public class Mitarix_Spear : MonoBehaviour
{
	public GameObject myGO;
	public Transform myT;
	public Rigidbody2D myRigidbody;
	public Vector2 vel;
	public bool picked;
	public bool flying;
	public bool killed;

	private SpriteRenderer mySprite;
	private Sprite spearSprite;
	private const float speed = 50f;

	public virtual void Awake()
	{
		myGO = gameObject;
		myT = transform;
		myRigidbody = GetComponent<Rigidbody2D>();
		mySprite = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		spearSprite = mySprite.sprite;
	}

	public virtual void EnableIt()
	{
		EnableIt(0);
	}

	public virtual void EnableIt(int owner)
	{
		myGO.name = "Spear";
		myGO.tag = (owner == 1) ? "Player1" : "Untagged";
		myGO.layer = 13;
		mySprite.sprite = spearSprite;
		flying = true;
		killed = false;
		myRigidbody.isKinematic = false;
		myRigidbody.gravityScale = 0;
		myRigidbody.velocity = vel * speed;
		myT.rotation = Quaternion.FromToRotation(Vector3.right, vel);
	}

	public virtual void ActivateGib(Sprite s)
	{
		mySprite.sprite = s;
		flying = false;
		killed = true;
		myRigidbody.velocity = Vector2.zero;
	}

	public virtual void Ricochet(Vector3 from)
	{
		myGO.active = true;
		myGO.name = "w";
		myGO.layer = 12;
		mySprite.sprite = spearSprite;
		flying = false;
		myT.position = from;
		myRigidbody.isKinematic = false;
		myRigidbody.gravityScale = 1;
		myRigidbody.velocity = new Vector2(-vel.x * speed * 0.2f, speed * 0.5f);
	}

	public virtual void RemovePick()
	{
		myGO.active = false;
	}

	// Whatever a flying spear meets and does not kill knocks it away; the fighter's own contact
	// handler runs first, so the spear waits a frame to see whether it killed.
	public virtual void OnCollisionEnter2D(Collision2D c)
	{
		if (flying) StartCoroutine(Bounce());
	}

	public virtual IEnumerator Bounce()
	{
		yield return null;
		if (flying && !killed) Ricochet(myT.position);
	}
}
