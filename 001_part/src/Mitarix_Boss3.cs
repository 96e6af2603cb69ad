/*
 * Runs a flying boss that keeps inside a rectangle, hovers near the player and throws spears from
 * a pool. After a nine-second delay from WakeUpSoon, Update steers through moveVector and
 * FixedUpdate applies that as force with both axes capped at maxVel. Update also starts a throw
 * pose when the player is between 15 and 50 units away. Throw releases the next spear, and
 * NormalAgain hands control back to flight. A first hit from "Hero" only hurts the boss and makes
 * it faster, and a second hit breaks it into gibs and reports the death.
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
public class Mitarix_Boss3 : MonoBehaviour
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

	private Transform gib1;

	private Transform gib2;

	public GameObject collisionObject;

	public GameObject myArt;

	private Transform myArtT;

	public Transform aura;

	public Transform myHead;

	public AudioClip hayImpact;

	public bool alive;

	public bool dontMove;

	public bool hurt;

	public Vector2 aimVector;

	public Vector2 fakeAimVector;

	public Vector2 fakeAimVector2;

	public Rigidbody2D rock;

	public Transform fakeRock;

	public bool attacking;

	public SpriteRenderer arm;

	public SpriteRenderer arm1;

	public SpriteRenderer arm2;

	public Vector2 proximity;

	public Mitarix_ZeusSpear mySpear;

	public Mitarix_ZeusSpear[] mySpears;

	private int currentSpear;

	public Transform flightTopLeft;

	public Transform flightBottomRight;

	public ParticleSystem blood;

	public Transform cloud;

	public AudioClip throwSound;

	private int hitCount;

	public GameObject mySign;

	public AudioClip cheer;

	public Mitarix_Boss3()
	{
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		// proximity is stored here but not read anywhere else in this class.
		Vector2 val = new Vector2(40f, 60f);
		proximity = val;
		Rigidbody2D component = GetComponent<Rigidbody2D>();
		myRigidbody = component;
		myTransform = transform;
		myGO = gameObject;
		maxVel = 20f;
		Vector2 val2 = new Vector2(0.15f, 0f);
		moveVector = val2;
		myArtT = myArt.transform;
		Transform player = ZalroTor.instance.player1;
		player1 = player;
		StartCoroutine(WakeUpSoon());
	}

	public virtual IEnumerator WakeUpSoon()
	{
		// alive gates both the movement force and the steering in Update, so the boss stays
		// passive for the first 9 seconds.
		alive = false;
		float zi = Time.time;
		while (Time.time - zi < 9f)
		{
			yield return null;
		}
		alive = true;
	}

	public virtual void FixedUpdate()
	{
		if (alive)
		{
			// Force is 0.15 × 10000 = 1500 per step. Each velocity axis is then clamped to ±maxVel
			// (20, or 40 after the first hit).
			myRigidbody.AddForce(moveVector * 10000f);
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
			if (myRigidbody.velocity.y > maxVel)
			{
				Vector2 velocity = myRigidbody.velocity;
				velocity.y = maxVel;
				myRigidbody.velocity = velocity;
			}
			else if (myRigidbody.velocity.y < -maxVel)
			{
				Vector2 velocity = myRigidbody.velocity;
				velocity.y = -maxVel;
				myRigidbody.velocity = velocity;
			}
		}
	}

	public virtual void Update()
	{
		player1 = ZalroTor.instance.player1;
		// Aim is measured from fakeRock, where spears spawn, rather than from the boss's centre.
		Vector2 val = (aimVector = player1.position - fakeRock.position);
		fakeAimVector = aimVector;
		// fakeAimVector keeps y within ±40 and pushes x out to at least 40 in magnitude. An exact
		// x of 0 is left as it is. For example, (10, −70) becomes (40, −40).
		if (fakeAimVector.y > 40f)
		{
			fakeAimVector.y = 40f;
		}
		else if (fakeAimVector.y < -40f)
		{
			fakeAimVector.y = -40f;
		}
		if (fakeAimVector.x < 40f && fakeAimVector.x > 0f)
		{
			fakeAimVector.x = 40f;
		}
		else if (fakeAimVector.x > -40f && fakeAimVector.x < 0f)
		{
			fakeAimVector.x = -40f;
		}
		// Targets a point 30 units above the player. moveVector.y below is 0.1% of that offset, so
		// a target 50 units higher gives 0.05.
		Vector2 val2 = (fakeAimVector2 = player1.position + new Vector3(0f, 30f, 0f) - myTransform.position);
		if (alive && Mitarix_EnemyGod.instance.nPlayers > 0)
		{
			if (player1.position.x < myTransform.position.x)
			{
				// Horizontal steering changes only when the player is more than 30 units away on
				// x. Nearer than that, the previous x drive is kept.
				if (Mathf.Abs(aimVector.x) > 30f)
				{
					moveVector = new Vector2(-0.15f, 0f);
				}
				Vector3 localScale = myTransform.localScale;
				localScale.x = -0.25f;
				localScale.z = -0.25f;
				myTransform.localScale = localScale;
				// Lerping 80% toward (30, 0) limits the tilt. Using (40, −40) gives (32, −8),
				// which is about 14° down.
				myArtT.rotation = Quaternion.Slerp(myArtT.rotation, Quaternion.FromToRotation(Vector3.right, Vector3.Lerp(fakeAimVector, Vector3.right * 30f, 0.8f)), 0.2f);
			}
			else if (player1.position.x > myTransform.position.x)
			{
				if (Mathf.Abs(aimVector.x) > 30f)
				{
					moveVector = new Vector2(0.15f, 0f);
				}
				Vector3 localScale = myTransform.localScale;
				localScale.x = 0.25f;
				localScale.z = 0.25f;
				myTransform.localScale = localScale;
				myArtT.rotation = Quaternion.Slerp(myArtT.rotation, Quaternion.FromToRotation(Vector3.right, Vector3.Lerp(fakeAimVector, Vector3.right * 30f, 0.8f)), 0.2f);
			}
			moveVector.y = fakeAimVector2.y * 0.001f;
			// While attacking, the boss is held still and its art is aimed more steeply at the
			// player, with y scaled by 1.7. Inside 30 units (900 squared), moveVector's sign is
			// flipped.
			if (attacking)
			{
				myRigidbody.velocity = Vector2.zero;
				fakeAimVector.y = fakeAimVector.y * 1.7f;
				if (myTransform.localScale.x < 0f)
				{
					myArtT.rotation = Quaternion.Slerp(myArtT.rotation, Quaternion.FromToRotation(Vector3.left, new Vector3(fakeAimVector.x, 0f - fakeAimVector.y, 0f)), 0.2f);
				}
				else
				{
					myArtT.rotation = Quaternion.Slerp(myArtT.rotation, Quaternion.FromToRotation(Vector3.right, fakeAimVector), 0.2f);
				}
				if (!(aimVector.sqrMagnitude >= 900f))
				{
					moveVector *= -1f;
				}
			}
			else if (!(aimVector.sqrMagnitude >= 2500f) && !(aimVector.sqrMagnitude <= 225f))
			{
				StartCoroutine(ThrowRock());
				moveVector.x = 0f;
			}
		}
		else if (hurt)
		{
			myRigidbody.velocity = Vector2.zero;
		}
		else
		{
			myArtT.rotation = Quaternion.Slerp(myArtT.rotation, Quaternion.FromToRotation(Vector3.right, Vector3.right), 0.2f);
		}
		// These bounds are checked after steering and override it. Each axis outside the rectangle
		// is pushed back in at a fixed 0.075.
		if (myTransform.position.x < flightTopLeft.position.x)
		{
			moveVector.x = 0.075f;
		}
		if (myTransform.position.y > flightTopLeft.position.y)
		{
			moveVector.y = -0.075f;
		}
		if (myTransform.position.x > flightBottomRight.position.x)
		{
			moveVector.x = -0.075f;
		}
		if (myTransform.position.y < flightBottomRight.position.y)
		{
			moveVector.y = 0.075f;
		}
	}

	public virtual void CheckDirection()
	{
	}

	public virtual IEnumerator ThrowRock()
	{
		myGO.layer = 8;
		// Velocity is zeroed only before the first hit. After that the boss can drift while the
		// throw plays.
		if (hitCount == 0)
		{
			myRigidbody.velocity = Vector2.zero;
		}
		attacking = true;
		myArt.gameObject.GetComponent<Animation>().Play("b1attack 1");
		myArt.gameObject.GetComponent<Animation>().PlayQueued("b1idle 1");
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}

	public virtual void Hurt()
	{
		myRigidbody.velocity = Vector2.zero;
		attacking = true;
		alive = false;
		blood.Play();
		hurt = true;
		myArt.gameObject.GetComponent<Animation>().Play("b1idle 2");
	}

	public virtual void NormalAgain()
	{
		// The end of the attack clip, and of the hurt clip, give the boss back its flight and its
		// next hit.
		attacking = false;
		alive = true;
		hurt = false;
	}

	public virtual void Throw()
	{
		// The index advances before use, starting from 0, so a pool of 3 throws spears 1, 2, 0, 1
		// and so on. The array needs at least one entry.
		if (currentSpear < mySpears.Length - 1)
		{
			currentSpear++;
		}
		else
		{
			currentSpear = 0;
		}
		Mitarix_SoundGod.instance.Request(myTransform, throwSound, UnityEngine.Random.Range(1f, 1.3f), 1f);
		mySpear = mySpears[currentSpear];
		rock = mySpear.rig;
		if (aimVector.x < 0f)
		{
			Vector3 angles = rock.transform.eulerAngles;
			angles.y = 180f;
			rock.transform.eulerAngles = angles;
		}
		else
		{
			Vector3 angles = rock.transform.eulerAngles;
			angles.y = 0f;
			rock.transform.eulerAngles = angles;
		}
		if (aimVector.x < 0f)
		{
			Vector3 angles = rock.transform.eulerAngles;
			angles.y = 180f;
			rock.transform.eulerAngles = angles;
		}
		else
		{
			Vector3 angles = rock.transform.eulerAngles;
			angles.y = 0f;
			rock.transform.eulerAngles = angles;
		}
		attacking = false;
		rock.isKinematic = false;
		rock.gameObject.active = true;
		// The spear is handed its launch force before being moved to fakeRock and given zero
		// gravity and velocity, and then a further force is added directly to its body.
		mySpear.Throw(aimVector * 6000f);
		arm2.enabled = false;
		rock.transform.position = fakeRock.position;
		rock.gameObject.layer = 13;
		rock.gravityScale = 0f;
		rock.velocity = Vector2.zero;
		rock.AddForce(aimVector + new Vector2(0f, -10f) * 60000f);
	}

	public virtual void OnEnable()
	{
		gib1h.gameObject.SetActive(false);
		gib2h.gameObject.SetActive(false);
		gib1w.gameObject.SetActive(false);
		gib2w.gameObject.SetActive(false);
	}

	public virtual void OnCollisionEnter2D(Collision2D c)
	{
		collisionObject = c.gameObject;
		if (collisionObject.layer != 10 && collisionObject.layer != 13)
		{
			return;
		}
		// Hits from objects named "e" or "ZeusSpear", and hits while hurt, are ignored. Of the
		// rest, only an object named "Hero" counts.
		if (!(collisionObject.name == "e") && !(collisionObject.name == "ZeusSpear") && !hurt)
		{
			if (!(collisionObject.name == "Hero"))
			{
				return;
			}
			StartCoroutine(ZalroTor.instance.SlowMo());
			// The first hit only hurts the boss. It raises the speed cap to 40 and moves the boss
			// to layer 31, and Hurt stops flight until NormalAgain runs.
			if (hitCount == 0)
			{
				hitCount++;
				maxVel = 40f;
				Mitarix_SoundGod.instance.Request(myTransform, hayImpact, 1f, 1f);
				Hurt();
				myGO.layer = 31;
				return;
			}
			float num = Mathf.Abs(c.relativeVelocity.y);
			float num2 = Mathf.Abs(c.relativeVelocity.x);
			// When the vertical relative speed is greater than the horizontal, the h gib pair is
			// used; otherwise the w pair is used.
			if (num > num2)
			{
				gib1 = gib1h;
				gib2 = gib2h;
			}
			else
			{
				gib1 = gib1w;
				gib2 = gib2w;
			}
			blood.Play();
			gib1.gameObject.SetActive(true);
			gib2.gameObject.SetActive(true);
			gib1.GetComponent<Rigidbody2D>().AddForce(gib1.TransformDirection(new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(3, 10), 0f) * 10f));
			gib2.GetComponent<Rigidbody2D>().AddForce(gib2.TransformDirection(new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(3, 10), 0f) * 10f));
			gib1.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(20, 60));
			gib2.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-60, -20));
			myRigidbody.GetComponent<Collider2D>().enabled = false;
			Mitarix_SoundGod.instance.Request(myTransform, hayImpact, 1f, 1f);
			myRigidbody.isKinematic = true;
			int num3 = 3;
			// OneDeath receives 1 for a hitter tagged "Player1" and 3 otherwise. The boss flag on
			// Mitarix_EnemyGod is then cleared.
			if (collisionObject.tag == "Player1")
			{
				num3 = 1;
			}
			Mitarix_EnemyGod.instance.OneDeath(num3);
			myArt.active = false;
			collisionObject.GetComponent<Rigidbody2D>().velocity = c.relativeVelocity * -1000f;
			Mitarix_EnemyGod.instance.boss = false;
			Mitarix_SoundGod.instance.RequestFollow(myTransform, cheer, UnityEngine.Random.Range(1f, 1.1f), 1f);
			mySign.active = false;
		}
	}

	/// <summary>
	/// Waits two seconds, destroys the music object, and loads scene index 3.
	/// </summary>
	public virtual IEnumerator Ending()
	{
		float t = Time.time;
		while (Time.time - t < 2f)
		{
			yield return null;
		}
		UnityEngine.Object.Destroy(Mitarix_Music.instance.gameObject);
		Application.LoadLevel(3);
	}

	/// <summary>
	/// Deactivates the whole hierarchy one frame after being started.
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
