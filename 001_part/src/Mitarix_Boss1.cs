/*
 * Runs a boss enemy that stays idle for nine seconds after Start, then chases the player
 * horizontally and throws a rock when in range. Update and FixedUpdate do nothing until
 * `WakeUpSoon` sets `zombie`. Update turns the boss toward the player and starts `ThrowRock` only
 * while `attacking` is true. The throw clears that flag, and only catching the returning rock in
 * OnCollisionEnter2D sets it again, so one throw is out at a time. A hit by an object on layer 10
 * or 13 instead kills the boss: it spawns gibs, frees the rock to fall and reports the death to
 * `Mitarix_EnemyGod`.
 */
using System.Collections;
using UnityEngine;

public class Mitarix_Boss1 : MonoBehaviour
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

    public AudioClip hThrow;

    private Transform gib1;

    private Transform gib2;

    public GameObject collisionObject;

    public GameObject myArt;

    private Transform myArtT;

    public Transform myHead;

    public AudioClip hayImpact;

    public bool zombie;

    public bool dontMove;

    public Vector2 aimVector;

    public Rigidbody2D rock;

    public Transform fakeRock;

    public bool attacking;

    public SpriteRenderer arm;

    public SpriteRenderer arm1;

    public SpriteRenderer arm2;

    public Mitarix_Rock myRock;

    public GameObject mySign;

    public AudioClip cheer;

    public virtual void Start()
    {
        zombie = false;
        // Until this timer finishes, `zombie` stays false and the boss neither moves nor attacks.
        StartCoroutine_Auto(WakeUpSoon());
        myRigidbody = GetComponent<Rigidbody2D>();
        myTransform = transform;
        myGO = gameObject;
        maxVel = 70;
        moveVector = new Vector2(0.15f, 0f);
        myArtT = myArt.transform;
        // `attacking` starts true so the first throw can happen as soon as the player is in range.
        attacking = true;
        player1 = ZalroTor.instance.player1;
        myRock = (Mitarix_Rock)rock.GetComponent("Mitarix_Rock");
    }

    public virtual IEnumerator WakeUpSoon()
    {
        float startTime;
        startTime = default(float);
        startTime = Time.time;
        // This polls `Time.time` every frame instead of using a wait object; the boss wakes after
        // 9 seconds of game time.
        while (Time.time - startTime < 9f)
        {
            yield return null;
        }
        zombie = true;
    }

    public virtual void FixedUpdate()
    {
        if (zombie)
        {
            // The push is `moveVector` times 4000, so ±0.15 gives 600 along x on each physics
            // step.
            myRigidbody.AddForce(moveVector * 4000f);
            // Only x is clamped. For example, a velocity x of 85 becomes 70, and −90 becomes −70;
            // y is left free.
            if (myRigidbody.velocity.x > maxVel)
            {
                Vector2 velocity = myRigidbody.velocity;
                velocity.x = maxVel;
                myRigidbody.velocity = velocity;
            }
            else if (myRigidbody.velocity.x < (0f - maxVel))
            {
                Vector2 velocity2 = myRigidbody.velocity;
                velocity2.x = 0f - maxVel;
                myRigidbody.velocity = velocity2;
            }
        }
    }

    public virtual void Update()
    {
        // `player1` is fetched again every frame, so the rock target set in `ThrowRock` holds only
        // until the next Update.
        player1 = ZalroTor.instance.player1;
        if (zombie)
        {
            // While a throw runs, `moveVector` is forced left and facing and aiming are skipped,
            // so FixedUpdate keeps pushing left.
            if (dontMove)
            {
                moveVector = new Vector2(-0.15f, 0f);
                return;
            }
            // With the player to the left, x scale becomes −0.25 and z −1; otherwise both are
            // 0.25. The body leans along ±0.75 (0.15×5) against 3.5 up, the head along ±0.15, each
            // eased 20% per frame.
            if (player1.position.x < myTransform.position.x)
            {
                moveVector = new Vector2(-0.15f, 0f);
                Vector3 localScale = myTransform.localScale;
                localScale.x = -0.25f;
                myTransform.localScale = localScale;
                Vector3 localScale2 = myTransform.localScale;
                localScale2.z = -1f;
                myTransform.localScale = localScale2;
                myArtT.rotation = Quaternion.Slerp(myArtT.rotation, Quaternion.FromToRotation(Vector3.up, new Vector3(moveVector.x * -5f, 3.5f, 0f)), 0.2f);
                myHead.rotation = Quaternion.Slerp(myHead.rotation, Quaternion.FromToRotation(Vector3.up, new Vector3(moveVector.x, 3.5f, 0f)), 0.2f);
            }
            else
            {
                moveVector = new Vector2(0.15f, 0f);
                Vector3 localScale3 = myTransform.localScale;
                localScale3.x = 0.25f;
                myTransform.localScale = localScale3;
                Vector3 localScale4 = myTransform.localScale;
                localScale4.z = 0.25f;
                myTransform.localScale = localScale4;
                myArtT.rotation = Quaternion.Slerp(myArtT.rotation, Quaternion.FromToRotation(Vector3.up, new Vector3(moveVector.x * 5f, 3.5f, 0f)), 0.2f);
                myHead.rotation = Quaternion.Slerp(myHead.rotation, Quaternion.FromToRotation(Vector3.up, new Vector3(moveVector.x, 3.5f, 0f)), 0.2f);
            }
            // The target is raised 10 units. With the player at (30, 0) and the boss at (0, 0),
            // the aim is (30, −10) and sqrMagnitude is 1000, below 2500 (50 units), so a throw
            // starts.
            aimVector = (Vector2)(player1.position - myTransform.position - new Vector3(0f, 10f, 0f));
            // `ThrowRock` clears `attacking` before its first yield, so this cannot start a second
            // throw in a later frame.
            if (!(aimVector.sqrMagnitude >= 2500f) && Mitarix_EnemyGod.instance.nPlayers > 0 && attacking)
            {
                StartCoroutine_Auto(ThrowRock());
                if (moveVector.x < 0f)
                {
                    // When facing left, the local left axis is turned toward the aim with y
                    // negated, to match the flipped scale set above.
                    myArtT.rotation = Quaternion.FromToRotation(Vector3.left, new Vector3(aimVector.x, 0f - aimVector.y, 0f));
                }
                else
                {
                    myArtT.rotation = Quaternion.FromToRotation(Vector3.right, aimVector);
                }
            }
        }
    }

    public virtual void CheckDirection()
    {
    }

    public virtual IEnumerator ThrowRock()
    {
        float throwTime;
        throwTime = default(float);
        throwTime = Time.time;
        // The boss stops dead, and `dontMove` tells Update to skip steering for the throw.
        myRigidbody.velocity = Vector2.zero;
        dontMove = true;
        attacking = false;
        // The attack clip plays, and the run clip is queued to follow it.
        myArt.gameObject.GetComponent<Animation>().Play("b1attack");
        myArt.gameObject.GetComponent<Animation>().PlayQueued("b1run");
        while (Time.time - throwTime < 0.25f)
        {
            yield return null;
        }
        attacking = false;
        // Layer 30 marks that the rock is out. OnCollisionEnter2D catches the rock only while the
        // boss is on this layer.
        myGO.layer = 30;
        Throw();
        myRock.Throw();
        player1 = rock.transform;
        while (Time.time - throwTime < 0.7f)
        {
            // Between 0.25 and 0.7 seconds, the body eases back upright.
            myArtT.rotation = Quaternion.Slerp(myArtT.rotation, Quaternion.FromToRotation(Vector3.up, Vector3.up), 0.2f);
            yield return null;
        }
        // The rock's return coroutine runs on this component, so disabling the boss stops it too.
        StartCoroutine_Auto(myRock.GetBack(myTransform));
        Mitarix_SoundGod.instance.Request(myTransform, hThrow, 0.9f, 0.7f);
        myArt.gameObject.GetComponent<Animation>().Play("b1run");
        dontMove = false;
        // Nothing follows this wait; it only keeps the coroutine alive until 3 seconds after the
        // throw began.
        while (Time.time - throwTime < 3f)
        {
            yield return null;
        }
    }

    public virtual void Throw()
    {
        Mitarix_SoundGod.instance.Request(myTransform, hThrow, 1f, 1f);
        // The real rock appears at the pose of `fakeRock`, and `arm2` is hidden, presumably
        // because it shows the held rock.
        rock.gameObject.active = true;
        arm2.enabled = false;
        rock.transform.position = fakeRock.position;
        rock.transform.rotation = fakeRock.rotation;
        // The rock is yawed 180 degrees when aiming left and 0 otherwise, to mirror it.
        if (aimVector.x < 0f)
        {
            Vector3 eulerAngles = rock.transform.eulerAngles;
            eulerAngles.y = 180f;
            rock.transform.eulerAngles = eulerAngles;
        }
        else
        {
            Vector3 eulerAngles2 = rock.transform.eulerAngles;
            eulerAngles2.y = 0f;
            rock.transform.eulerAngles = eulerAngles2;
        }
        // The flying rock goes on layer 13 with gravity off, so only the force below moves it.
        rock.gameObject.layer = 13;
        rock.gravityScale = 0f;
        // Downward aim is flattened. For example, (30, −10) becomes (30, 0), and the force is
        // (1,800,000, 0).
        if (!(aimVector.y >= 0f))
        {
            aimVector.y = 0f;
        }
        rock.AddForce(aimVector * 60000f);
    }

    public virtual void OnEnable()
    {
        // All four gibs start hidden, and only the death branch shows a pair.
        gib1h.gameObject.SetActive(false);
        gib2h.gameObject.SetActive(false);
        gib1w.gameObject.SetActive(false);
        gib2w.gameObject.SetActive(false);
    }

    public virtual void OnCollisionEnter2D(Collision2D c)
    {
        collisionObject = c.gameObject;
        // This is the catch: the rock comes back after a throw (layer 30, `attacking` false). The
        // boss re-arms, swaps the arm sprites and hides the rock.
        if (collisionObject.GetComponent<Rigidbody2D>() == rock && !attacking && myGO.layer == 30)
        {
            attacking = true;
            myGO.layer = 10;
            player1 = ZalroTor.instance.player1;
            arm.enabled = false;
            arm1.enabled = true;
            arm2.enabled = true;
            rock = collisionObject.GetComponent<Rigidbody2D>();
            myRock = (Mitarix_Rock)rock.GetComponent("Mitarix_Rock");
            rock.gameObject.active = false;
            return;
        }
        // This is the death branch. It is ignored while the boss is on layer 10 or when the other
        // object is named "e".
        if (collisionObject.layer == 10 || collisionObject.layer == 13)
        {
            if (myGO.layer == 10 || collisionObject.name == "e")
            {
                return;
            }
            // A mostly vertical impact uses the gib pair ending in "h"; otherwise the pair ending
            // in "w" is used.
            if (Mathf.Abs(c.relativeVelocity.y) > Mathf.Abs(c.relativeVelocity.x))
            {
                gib1 = gib1h;
                gib2 = gib2h;
            }
            else
            {
                gib1 = gib1w;
                gib2 = gib2w;
            }
            gib1.gameObject.SetActive(true);
            gib2.gameObject.SetActive(true);
            // The rock's chain is disabled, and gravity and rotation are restored so it falls
            // loose.
            myRock.flailChain.enabled = false;
            myRock.rig.gravityScale = 1f;
            myRock.rig.fixedAngle = false;
            // Integer `Random.Range` excludes its upper bound: x is −10..9, y 3..9, scaled by 10.
            // The torques are 20..59 and −60..−21.
            gib1.GetComponent<Rigidbody2D>().AddForce(gib1.TransformDirection(new Vector3(Random.Range(-10, 10), Random.Range(3, 10), 0f) * 10f));
            gib2.GetComponent<Rigidbody2D>().AddForce(gib2.TransformDirection(new Vector3(Random.Range(-10, 10), Random.Range(3, 10), 0f) * 10f));
            gib1.GetComponent<Rigidbody2D>().AddTorque(Random.Range(20, 60));
            gib2.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-60, -20));
            // The collider is turned off and the body made kinematic, so the dead boss no longer
            // collides or moves.
            myRigidbody.GetComponent<Collider2D>().enabled = false;
            Mitarix_SoundGod.instance.Request(myTransform, hayImpact, Random.Range(1f, 1.3f), 1f);
            myRigidbody.isKinematic = true;
            // 3 is reported by default, and 1 when the killer is tagged "Player1".
            int num = 3;
            if (collisionObject.tag == "Player1")
            {
                num = 1;
            }
            Mitarix_EnemyGod.instance.OneDeath(num);
            StartCoroutine_Auto(ZalroTor.instance.SlowMo());
            myArt.active = false;
            // The killing object is flung back along the relative velocity scaled by −1000.
            collisionObject.GetComponent<Rigidbody2D>().velocity = c.relativeVelocity * -1000f;
            Mitarix_SoundGod.instance.RequestFollow(myTransform, cheer, Random.Range(1f, 1.1f), 1f);
            mySign.active = false;
        }
    }

    public virtual IEnumerator DestroyAfterOneFrame()
    {
        // After one frame, the boss and all its children are deactivated.
        yield return null;
        myGO.SetActiveRecursively(false);
    }

    public virtual void Main()
    {
    }
}
