/*
 * Runs a charging boss that cycles through waiting, charging, stunned and defeated modes. It
 * shares its state through the flags zombie, isIdle, intimidation, hittingFloor and dontMove.
 * Start and NormalAgain launch Intimidate, which holds the boss kinematic while the player is far
 * away. Update triggers the "minojump 2" attack once the player comes within 50 units.
 * StartRunning turns on the zombie mode that FixedUpdate pushes along moveVector, and hitting a
 * layer-29 object mid-run stuns the boss. While stunned, collisions first knock off horn1, then
 * horn2, and on the third hit break the boss into gibs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;


[Serializable]
public class Mitarix_Boss2 : MonoBehaviour
{
	public float maxVel;

	public Transform myTransform;

	public Rigidbody2D myRigidbody;

	public GameObject myGO;

	public bool onFloor;

	public Transform player1;

	public Vector2 moveVector;

	public Transform gib1w;

	public Transform gib2w;

	public Transform gib1h;

	public Transform gib2h;

	public GameObject cinema;

	private Transform gib1;

	private Transform gib2;

	public GameObject collisionObject;

	public GameObject myArt;

	private Transform myArtT;

	public Transform myHead;

	public AudioClip hayImpact;

	public AudioClip hugeImpact;

	public bool zombie;

	public bool dontMove;

	public Vector2 aimVector;

	public bool attacking;

	public SpriteRenderer arm;

	public SpriteRenderer arm1;

	public SpriteRenderer arm2;

	public AudioSource runSound;

	private bool intimidation;

	private bool isIdle;

	private bool melee;

	public Collider2D attackCollider;

	public Collider2D dizzyCollider;

	public Transform arenaCenter;

	private float hits;

	public GameObject horn1;

	public GameObject horn2;

	public bool hittingFloor;

	public float scale;

	public GameObject mySign;

	public AudioClip cheer;

	public Mitarix_Boss2()
	{
		melee = false;
	}

	public virtual void Start()
	{
		myRigidbody = GetComponent<Rigidbody2D>();
		myTransform = transform;
		myGO = gameObject;
		myGO.layer = 13;
		// A horizontal speed cap of 70 units per second, raised to 100 after the second horn
		// falls.
		maxVel = 70f;
		Vector2 val = new Vector2(0.15f, 0f);
		moveVector = val;
		myArtT = myArt.transform;
		attacking = true;
		Transform player = ZalroTor.instance.player1;
		player1 = player;
		// Intimidate is a real iterator, so it runs across frames and does not finish inside
		// Start.
		StartCoroutine(Intimidate());
	}

	/// <summary>
	/// Only acts while zombie is set, applying 0.15 × 150000 = 22500 force units toward the player
	/// each physics step. Only the horizontal speed is clamped; vertical motion is left to the
	/// physics engine.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (zombie)
		{
			myRigidbody.AddForce(moveVector * 150000f);
			if (myRigidbody.velocity.x > maxVel)
			{
				Vector2 velocity = myRigidbody.velocity;
				velocity.x = maxVel;
				myRigidbody.velocity = velocity;
			}
			else if (myRigidbody.velocity.x < -maxVel)
			{
				Vector2 velocity = myRigidbody.velocity;
				velocity.x = -maxVel;
				myRigidbody.velocity = velocity;
			}
		}
	}

	public virtual void Update()
	{
		player1 = ZalroTor.instance.player1;
		// aimVector is refreshed every frame because Intimidate's distance wait reads it instead
		// of measuring the distance itself.
		Vector2 val = (aimVector = player1.position - myTransform.position);
		if (zombie)
		{
			if (!dontMove)
			{
				CheckDirection();
			}
		}
		else
		{
			// While waiting, the boss attacks only when the squared distance is under 2500, which
			// means within 50 units. For example, a player 40 units away gives 1600 and triggers
			// the attack.
			if (!isIdle || !(val.sqrMagnitude < 2500f))
			{
				return;
			}
			// Setting hittingFloor keeps Intimidate's final step from replacing this clip with
			// "minojump 1".
			hittingFloor = true;
			myArt.gameObject.GetComponent<Animation>().Play("minojump 2");
			zombie = false;
			isIdle = false;
			dizzyCollider.enabled = false;
			CheckDirection();
			attackCollider.enabled = true;
		}
	}

	public virtual void NormalAgain()
	{
		runSound.Stop();
		isIdle = false;
		myRigidbody.isKinematic = false;
		dontMove = false;
		zombie = false;
		hittingFloor = false;
		dizzyCollider.enabled = false;
		attackCollider.enabled = false;
		myRigidbody.GetComponent<Collider2D>().enabled = true;
		arm.enabled = false;
		myGO.layer = 13;
		// Returns the boss to the waiting cycle after a charge or stun, restoring the layer and
		// colliders that Dizzy or a wall hit changed.
		StartCoroutine(Intimidate());
	}

	public virtual IEnumerator Intimidate()
	{
		runSound.Stop();
		CheckDirection();
		intimidation = true;
		isIdle = true;
		myArt.gameObject.GetComponent<Animation>().Play("minojump");
		attackCollider.enabled = false;
		zombie = false;
		// Kinematic mode keeps forces and collisions from moving the boss while it waits.
		myRigidbody.isKinematic = true;
		float inTime = Time.time;
		// Two-second minimum pause, followed by a wait until the player is within 60 units (3600
		// squared).
		while (Time.time - inTime < 2f)
		{
			yield return null;
		}
		while (aimVector.sqrMagnitude > 3600f)
		{
			yield return null;
		}
		if (myArt.gameObject.GetComponent<Animation>().clip.name != "minojump 2" && intimidation && !hittingFloor)
		{
			CheckDirection();
			myGO.layer = 13;
			myArt.gameObject.GetComponent<Animation>().Play("minojump 1");
		}
	}

	/// <summary>
	/// Switches to the charge. zombie makes FixedUpdate apply force and makes Update track the
	/// player's side unless dontMove is set.
	/// </summary>
	public virtual void StartRunning()
	{
		runSound.Play();
		isIdle = false;
		myGO.layer = 13;
		myRigidbody.isKinematic = false;
		zombie = true;
		attackCollider.enabled = false;
		myRigidbody.GetComponent<Collider2D>().enabled = true;
		myArt.gameObject.GetComponent<Animation>().Play("minorun");
		intimidation = false;
	}

	public virtual void CheckDirection()
	{
		// Comparing against scale makes each branch run only on a change of facing, so the art
		// tilt is nudged 20% once per flip. When the player's x equals the boss's x, nothing
		// changes.
		if (player1.position.x < myTransform.position.x && scale != -0.25f)
		{
			moveVector = new Vector2(-0.15f, 0f);
			myTransform.localScale = new Vector3(-0.25f, 0.25f, -0.25f);
			scale = -0.25f;
			myArtT.rotation = Quaternion.Slerp(myArtT.rotation, Quaternion.FromToRotation(new Vector3(0f, 1f, 0f), new Vector3(moveVector.x * -5f, 3.5f, 0f)), 0.2f);
		}
		else if (player1.position.x > myTransform.position.x && scale != 0.25f)
		{
			scale = 0.25f;
			moveVector = new Vector2(0.15f, 0f);
			myTransform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
			myArtT.rotation = Quaternion.Slerp(myArtT.rotation, Quaternion.FromToRotation(new Vector3(0f, 1f, 0f), new Vector3(moveVector.x * 5f, 3.5f, 0f)), 0.2f);
		}
	}

	/// <summary>
	/// Hides all four gib pieces so they appear only on the killing hit.
	/// </summary>
	public virtual void OnEnable()
	{
		gib1h.gameObject.SetActive(false);
		gib2h.gameObject.SetActive(false);
		gib1w.gameObject.SetActive(false);
		gib2w.gameObject.SetActive(false);
	}

	public virtual void FloorHit()
	{
		runSound.Stop();
		cinema.GetComponent<Animation>().Play();
		myRigidbody.GetComponent<Collider2D>().enabled = true;
		Mitarix_SoundGod.instance.Request(myTransform, hugeImpact, 0.5f, 1f);
	}

	public virtual void Dizzy()
	{
		runSound.Stop();
		intimidation = false;
		// Leaving layer 13 is one of the conditions OnCollisionEnter2D checks before it counts a
		// hit.
		myGO.layer = 8;
		myRigidbody.velocity = Vector2.zero;
		myRigidbody.GetComponent<Collider2D>().enabled = false;
		zombie = false;
		myRigidbody.isKinematic = true;
		dizzyCollider.enabled = true;
	}

	public virtual void OnCollisionEnter2D(Collision2D c)
	{
		collisionObject = c.gameObject;
		// Reaching a layer-29 object while the Animation's clip is "minorun" stuns the boss. It
		// stops in place, switches to layer 8, and enables arm, which the first two hits require.
		if (collisionObject.layer == 29 && myArt.gameObject.GetComponent<Animation>().clip.name == "minorun")
		{
			dontMove = true;
			myArt.GetComponent<Animation>().Play("minorun 1");
			Mitarix_SoundGod.instance.Request(myTransform, hugeImpact, 1f, 1f);
			intimidation = false;
			runSound.Stop();
			myGO.layer = 8;
			cinema.GetComponent<Animation>().Play();
			arm.enabled = true;
			myRigidbody.velocity = Vector2.zero;
			moveVector = Vector2.zero;
		}
		if (collisionObject.layer != 10 && collisionObject.layer != 13)
		{
			return;
		}
		// A hit counts only while the boss is off layer 13, the hitter is not named "e", and the
		// attack collider is off.
		if (myGO.layer != 13 && !(collisionObject.name == "e") && !attackCollider.enabled)
		{
			runSound.Stop();
			// hits moves from 0 to 1 to 2. The first two hits each need arm enabled and each clear
			// arm, so a new stun is needed before the next hit.
			if (hits == 0f && arm.enabled)
			{
				hits++;
				horn1.transform.parent = arenaCenter;
				horn1.GetComponent<Collider2D>().isTrigger = false;
				horn1.AddComponent(typeof(Rigidbody2D));
				// The detached horn is thrown with the hitter's velocity × 1000, so it reads the
				// hitter's Rigidbody2D.
				horn1.GetComponent<Rigidbody2D>().AddForce(collisionObject.GetComponent<Rigidbody2D>().velocity * 1000f);
				myRigidbody.GetComponent<Collider2D>().enabled = false;
				arm.enabled = false;
				myRigidbody.velocity = Vector2.zero;
				myArt.GetComponent<Animation>().Play("minorun 2");
				myRigidbody.isKinematic = true;
				zombie = false;
				Mitarix_SoundGod.instance.Request(myTransform, hayImpact, 1f, 1f);
			}
			else if (hits == 1f && arm.enabled)
			{
				hits++;
				horn2.transform.parent = arenaCenter;
				horn2.GetComponent<Collider2D>().isTrigger = false;
				horn2.AddComponent(typeof(Rigidbody2D));
				horn2.GetComponent<Rigidbody2D>().AddForce(collisionObject.GetComponent<Rigidbody2D>().velocity * 1000f);
				myRigidbody.GetComponent<Collider2D>().enabled = false;
				myRigidbody.velocity = Vector2.zero;
				myRigidbody.isKinematic = true;
				arm.enabled = false;
				// The second hit makes the stagger clip 1.4× faster and raises the speed cap from
				// 70 to 100.
				myArt.GetComponent<Animation>()["minorun 2"].speed = myArt.GetComponent<Animation>()["minorun 2"].speed * 1.4f;
				maxVel = 100f;
				myArt.GetComponent<Animation>().Play("minorun 2");
				zombie = false;
				Mitarix_SoundGod.instance.Request(myTransform, hayImpact, 1f, 1f);
			}
			else if (hits == 2f)
			{
				StartCoroutine(ZalroTor.instance.SlowMo());
				// When the boss faces left (negative x scale), the h gib pair is used and gib1 is
				// mirrored horizontally.
				if (myTransform.localScale.x < 0f)
				{
					gib1 = gib1h;
					gib2 = gib2h;
					Vector3 gibScale = gib1.localScale;
					gibScale.x = gib1.localScale.x * -1f;
					gib1.localScale = gibScale;
				}
				else
				{
					gib1 = gib1w;
					gib2 = gib2w;
				}
				gib1.gameObject.SetActiveRecursively(true);
				gib2.gameObject.SetActive(true);
				gib2.GetComponent<Rigidbody2D>().velocity = collisionObject.GetComponent<Rigidbody2D>().velocity;
				gib2.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-60, -20));
				myRigidbody.GetComponent<Collider2D>().enabled = false;
				dizzyCollider.enabled = false;
				Mitarix_SoundGod.instance.Request(myTransform, hayImpact, 0.7f, 1f);
				myRigidbody.isKinematic = true;
				// OneDeath receives 1 when the hitter is tagged "Player1" and 3 for any other
				// hitter.
				int num2 = 3;
				if (collisionObject.tag == "Player1")
				{
					num2 = 1;
				}
				Mitarix_EnemyGod.instance.OneDeath(num2);
				myArt.active = false;
				// The hitter is sent back along the reversed relative velocity × 1000.
				collisionObject.GetComponent<Rigidbody2D>().velocity = c.relativeVelocity * -1000f;
				Mitarix_SoundGod.instance.RequestFollow(myTransform, cheer, UnityEngine.Random.Range(1f, 1.1f), 1f);
				mySign.active = false;
			}
		}
	}

	/// <summary>
	/// With no yield in the body, these statements run as soon as the method is called. The
	/// returned enumerator is already empty.
	/// </summary>
	public virtual IEnumerator Hurt()
	{
		runSound.Stop();
		myRigidbody.isKinematic = true;
		dizzyCollider.enabled = false;
		myRigidbody.GetComponent<Collider2D>().enabled = true;
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}

	/// <summary>
	/// Waits one frame and then deactivates the whole hierarchy.
	/// </summary>
	public virtual IEnumerator DestroyAfterOneFrame()
	{
		yield return null;
		myGO.SetActiveRecursively(false);
	}

	public virtual void Main()
	{
	}
}
