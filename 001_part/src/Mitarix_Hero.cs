/*
 * Drives one fighter in a 2D physics arena. The fighter is either the player's hero or, when
 * playerControlled is false, a computer-controlled opponent. Awake and Start read saved
 * preferences (versus mode, key bindings, epic gear), place the hero, get a shadow and cache the
 * flail geometry. Update turns keyboard, Rewired and EpicFlailInputManager input into arrowVector
 * and moveVector and starts the SuperDash, SpearDash or QuickDash routines. FixedUpdate applies
 * those vectors to the Rigidbody2D, tests for floor and caps horizontal speed, while
 * OnCollisionEnter2D handles pickups, ricochets, gear loss and death by checking layers and names.
 * Shared flags (superDash, superDashTime, ricochet, spearHit) and GameObject layers 8, 10, 13, 30
 * and 31 are how the timed coroutines tell the per-frame methods what state the hero is in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;


[System.Serializable]
public class Mitarix_Hero : MonoBehaviour {
	
	/// <summary>
	/// Hidden when a dash starts or the hero dies, and shown again when a dash coroutine finishes
	/// without the hero being dead.
	/// </summary>
	public GameObject arrow;
	public Transform moveArrow;
	public Transform myArt;
	public Transform myTransform;
	public Rigidbody2D myRigidbody;
	/// <summary>
	/// Update sets this each frame from arrowVector scaled by runSpeed. FixedUpdate uses it as a
	/// force and then overwrites it with the signs of the current velocity.
	/// </summary>
	public Vector2 moveVector = Vector2.zero;
	/// <summary>
	/// Cap on the absolute horizontal speed, applied at the end of FixedUpdate whenever no dash is
	/// running.
	/// </summary>
	public int maxVel;
	/// <summary>
	/// Aim and move input. Each source adds up to ±2 per axis. For the player it is moved into
	/// lastArrowVector and cleared at the start of every Update.
	/// </summary>
	public Vector2 arrowVector = Vector2.zero;
	/// <summary>
	/// Fallback direction used by SuperDash and SpearDash when they are called with a zero vector.
	/// </summary>
	public Vector2 lastArrowVector;
	public bool versus;
	/// <summary>
	/// For non-player heroes, a level above 4 allows quick dashes. It also sets SuperDash's lockout
	/// as max(1, 5/myLevel)*0.5 with integer division: level 1 gives 2.5, level 2 gives 1.0, level
	/// 6 gives 0.5.
	/// </summary>
	public int myLevel;
	public Sprite madFace;
	public Sprite normalFace;
	public Sprite fullGib;
	/// <summary>
	/// True while Blink runs. OnCollisionEnter2D ignores dash and flail hits (layers 10 and 13)
	/// while it is set.
	/// </summary>
	private bool blinking;
	public GameObject collisionAnimation;
	public GameObject bloodAnimation;
	public bool playerControlled;
	public GameObject myGO;
	public Transform sword;
	/// <summary>
	/// True only in the driven part of a dash. While it is set, FixedUpdate overwrites velocity
	/// from dashVector every step.
	/// </summary>
	public bool superDash;
	/// <summary>
	/// True over the longer dash window. While set, it blocks new dashes, lets the chain pull the
	/// hero, and stops a non-player hero from landing.
	/// </summary>
	public bool superDashTime;
	/// <summary>
	/// Grounded state used for movement. Unlike the raw raycast result in floor, it becomes true
	/// only when no dash is running.
	/// </summary>
	public bool onFloor;
	public Transform bladeDash;
	public Transform dashEffect;
	/// <summary>
	/// Local offset of the dash effect, captured in Start and restored each time the effect is
	/// re-parented to the hero.
	/// </summary>
	public Vector3 dashEffectPosition;
	/// <summary>
	/// Dash direction. FixedUpdate multiplies it by 2000 for a super dash and by 80 for a quick
	/// dash, so dash speed grows with its length.
	/// </summary>
	public Vector3 dashVector = Vector3.zero;
	public TrailRenderer bloodTrail;
	private bool floor;
	/// <summary>
	/// Rolled at each SuperDash when ricochetOff is set. While true, a dash-on-dash clash does not
	/// bounce this hero.
	/// </summary>
	private bool beAloser;
	public bool dead;
	/// <summary>
	/// True during Ricochet's first 0.26 s and in the gear-loss branches. FixedUpdate returns right
	/// after floor detection while it is set, so no move or dash forces apply.
	/// </summary>
	public bool ricochet;
	public GameObject shield;
	public bool shieldOn;
	public GameObject helmet;
	public bool helmetOn;
	public GameObject armor;
	public bool armorOn;
	/// <summary>
	/// Start time shared by Ricochet and Landing, so starting either coroutine moves the other's
	/// timing.
	/// </summary>
	private float ricochetime;
	/// <summary>
	/// Start time of the current dash. A blade hit in OnCollisionEnter2D moves it 0.15 s back,
	/// which brings every later SuperDash threshold 0.15 s sooner.
	/// </summary>
	public float t;
	public GameObject collisionObject;
	public float runSpeed;
	public bool superButton;
	public Transform gib1w;
	public Transform gib2w;
	public Transform gib1h;
	public Transform gib2h;
	/// <summary>
	/// Multiplies the first two SuperDash thresholds, 0.15 s and 0.34 s.
	/// </summary>
	public float dashLength = 1;
	public bool ricochetOff;
	/// <summary>
	/// Random.Range(0,100) gives 0 to 99, and the roll succeeds when it is above ricochetRatio. For
	/// example, a ratio of 70 succeeds on 71 to 99, which is 29 chances in 100.
	/// </summary>
	public int ricochetRatio;
	public bool rolling;
	/// <summary>
	/// The active gib pair (height or width variant). The fields below hold the pair's rest pose,
	/// which is restored before the pair is re-used.
	/// </summary>
	private Transform gib1;
	private Transform gib2;
	private Vector3 gib1pos;
	private Vector3 gib2pos;
	private Quaternion gib1rot;
	private Quaternion gib2rot;
	public bool quickDash;
	public bool canQuickDash;
	public bool player2;
	public ParticleSystem sandSmoke;
	/// <summary>
	/// Requested from Mitarix_ShadowGod. hasShadow stops a second request until death drops it.
	/// </summary>
	private Mitarix_Shadow myShadow;
    public Mitarix_Spear spear;
    public Transform spearPos;
    public bool spearOn;
    /// <summary>
    /// Set when a layer-13 object hits the hero. While speed squared stays at 80 or more, Update
    /// skips all input.
    /// </summary>
    private bool spearHit;
    private bool spearDashing;
    private bool notSpear;
	public GameObject spearArm;
	public GameObject arm;
    public GameObject swordGO;
    private bool hasShadow;
    private bool didHappen;
	public Vector3 initialPos;
	private Mitarix_Hero thisEnemy;
	public bool flailOn;
	private bool hasFlail;
	public Transform[] flailParts;
	/// <summary>
	/// Positions of flail parts 1 to 3 in part 0's local space, taken in Start and used to rebuild
	/// the flail in EpicFlail(true).
	/// </summary>
	private Vector3[] flailPartsPos;
	public GameObject flailPack;
	public GameObject flail;
	public bool naked;
	/// <summary>
	/// Multiplies SuperDash's early thresholds. DashReducer sets it back to 1 one second after its
	/// last start.
	/// </summary>
	private float dashReducer = 1f;
	private float dashReducerTimer;
	private SpriteRenderer swordRenderer;
    private RaycastHit2D hit;
    public Mitarix_EpicBar epicBar;
	private ParticleSystem flailBlood;
	/// <summary>
	/// Makes ReportHit forward only the first report of a collision. It is cleared at the start of
	/// each layer 10 or 13 hit.
	/// </summary>
	private bool hitReported;
	public Mitarix_Skin mySkin;
	public SpriteRenderer face;
	/// <summary>
	/// Set to 1 or 2 from the killer's tag on death, and to 3 by Reset.
	/// </summary>
	public int whoShotYa;
	private int lastTap;
	/// <summary>
	/// Dash request buffered while a dash is blocked. Update replays it on the next frame if the
	/// hero is moving.
	/// </summary>
	private bool extraSuper;
	private Vector3 extraSuperV;
	/// <summary>
	/// Opens at 0.15 s (scaled) into SuperDash and closes at the lockout end. Only while it is open
	/// are presses buffered into extraSuper.
	/// </summary>
	private bool shouldCache;
	public SpriteRenderer[] allSprites;
	public string[] allSpriteNames;
	public DistanceJoint2D myJoint;
	public Transform chainedTo;
	/// <summary>
	/// Stored squared (39*39 = 1521) so FixedUpdate can compare it with sqrMagnitude.
	/// </summary>
	private float chainDistance;
	public bool chained;
	private bool endOfChain;
	private Vector3 chainVector;
	public bool epicHelmet;
	public bool epicShield;
	public bool epicArmor;	
	/// <summary>
	/// Loaded from PlayerPrefs in Awake. These keys are polled directly in Update alongside Rewired
	/// input.
	/// </summary>
	private KeyCode upKey;
	private KeyCode downKey;
	private KeyCode leftKey;
	private KeyCode rightKey;
	private KeyCode dashKey;
	private KeyCode defaultPS3;
	private KeyCode defaultXbox;
	/// <summary>
	/// Digits compared with the first character of sprite names in EpicEquip and with pickup names
	/// in OnCollisionEnter2D. A player2 hero uses 4, 5 and 6 instead.
	/// </summary>
	private int helmetInt = 1;
	private int armorInt = 2;
	private int shieldInt = 3;
	private SpriteRenderer spriteR;
	public Transform[] myTargets;
    public Transform[] versusTargets;
    public Transform[] tutorialTargets;
	public Animator ghost;
	public AudioClip dash;
	public AudioClip chop;
	public AudioClip armorHit;
	public AudioClip cheer;
	public AudioClip gravel;
	public AudioClip flailBlow;
	public AudioClip ricosound;
	/// <summary>
	/// Set by touching layer 27 and cleared by layer 9 or by leaving the floor. When set, the hero
	/// can dash out of a quick dash and no sand smoke plays.
	/// </summary>
	private bool platform;
	/// <summary>
	/// Holds the argument of the last Ricochet call: 1 from a dash clash, 2 from gear loss.
	/// </summary>
	public int ricochetType;
	public AudioSource runSound;
	private float runVolume;
	/// <summary>
	/// Incremented by VersusComeBack. It selects the gear case in VersusRound.
	/// </summary>
	public int versusCounter;
	public int numberOfTimesKilled;
	public Quaternion rot;
	/// <summary>
	/// Layers hit by the 2.75-unit downward floor raycasts in FixedUpdate.
	/// </summary>
	public LayerMask floorLayerMask;
	/// <summary>
	/// Layers the SuperDash auto-aim raycast must hit before the dash is redirected.
	/// </summary>
	public LayerMask targetLayerMask;
	/// <summary>
	/// Set at the end of Start. Update's dead check returns only once it is set.
	/// </summary>
	private bool woke;
	/// <summary>
	/// Player number used to build PlayerPrefs keys and input names such as "p1up" and "p1X1".
	/// </summary>
	private int me = 1;
	/// <summary>
	/// Grows with each air dash in versus, up to 1.2. It lengthens the SuperDash lockout and
	/// shortens the gravity-off window, and FixedUpdate resets it to 1 on the floor once
	/// superDashTime ends.
	/// </summary>
	public float airDashN = 1;
	/// <summary>
	/// Set by the UI callbacks. Update treats it as a dash press and clears it.
	/// </summary>
	private bool actionPressed;
	public Camera cinemaCamera;
	private Rewired.Player rewiredPlayer;

	/// <summary>
	/// Reads mode, bindings and equipped gear from PlayerPrefs. It runs before Start, so Start's
	/// position offset and initialPos already see the versus flag.
	/// </summary>
	public virtual void Awake (){

		rewiredPlayer = ReInput.players.GetPlayer(0);

		myRigidbody = GetComponent<Rigidbody2D>();
				
		// Versus swaps the target list used by SuperDash's auto-aim for the versus set.
		if (PlayerPrefs.GetInt("versus") == 1){
			versus = true;
			myTargets = versusTargets;
		}
		else versus = false;
		
		canQuickDash = true;
		dashLength = 1;
		// Base volume captured so Update can scale it by the "sfxvolume" preference each time the
		// run loop starts.
		runVolume = runSound.volume;
		
		// The hero starts with the height gib pair active and records its rest pose for the first
		// death.
		gib1 = gib1h;
		gib2 = gib2h;
		gib1pos = gib1.localPosition;
		gib2pos = gib2.localPosition;
		gib1rot = gib1.localRotation;
		gib2rot = gib2.localRotation;

		me = 1;

		defaultPS3 = KeyCode.JoystickButton14;
		defaultXbox = KeyCode.JoystickButton16;


		// Enum.Parse throws if a stored string is not a KeyCode name, which ends Awake at that
		// point.
		upKey = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("p"+me+"up"));
		downKey = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("p"+me+"down"));
		leftKey = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("p"+me+"left"));
		rightKey = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("p"+me+"right"));
		dashKey = (KeyCode)System.Enum.Parse(typeof(KeyCode),PlayerPrefs.GetString("p"+me+"dash"));

		// The joystick defaults set just above are replaced by the bound dash key.
		defaultPS3 = dashKey;
		defaultXbox = dashKey;

		// Set before any equip logic, so EpicEquip and pickups match player two's digit names from
		// the start.
		if (player2){
			helmetInt = 4;
			armorInt = 5;
			shieldInt = 6;
		}
	
		// In campaign, each saved epic item equips its slot. Otherwise the slot's sprite is set to
		// madFace, the same sprite the gear-loss branches write back.
		if (playerControlled){
			epicBar.myHero = this;
			if (PlayerPrefs.GetInt("epicHelmet") == 1 && !versus){
				helmetOn = true;
				helmet.active = true;
				epicHelmet = true;
			}
			else ((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = madFace;
			if (PlayerPrefs.GetInt("epicShield") == 1 && !versus){
				shieldOn = true;
				epicShield = true;
				shield.active = true;
			}
			else ((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = madFace;
			if (PlayerPrefs.GetInt("epicArmor") == 1 && !versus){
				armorOn = true;
				armor.active = true;	
				epicArmor = true;
			}
			else ((SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer))).sprite = madFace;
		}

		dashReducer = 1f;

	}

	/// <summary>
	/// Stashes the current targets in versusTargets and switches to the tutorial set. Calls must
	/// alternate with NormalTargets, because a second call would stash the tutorial list itself.
	/// </summary>
	public virtual void TutorialTargets(){
		versusTargets = myTargets;
		myTargets = tutorialTargets;
	}

	public virtual void NormalTargets(){
		myTargets = versusTargets;
	}

	/// <summary>
	/// Latches a dash press from outside. The next Update turns it into superButton.
	/// </summary>
	public virtual void onActionButtonPressed(){
		actionPressed = true;
	}

	public virtual void onActionButtonReleased(){
		actionPressed = false;
	}

	/// <summary>
	/// Both ChainOn and ChainOff store the same 39-unit limit, squared to 1521. FixedUpdate
	/// compares it against the squared offset to chainedTo.
	/// </summary>
	public virtual void ChainOn(){
		chained = true;
		myJoint.enabled = true;
		chainDistance = 39;
		chainDistance *= chainDistance;
	}

	public virtual void ChainOff(){
		chained = false;
		myJoint.enabled = false;
		chainDistance = 39;
		chainDistance *= chainDistance;
	}
	
	/// <summary>
	/// Chooses the slot from the first character of the sprite's name. For example, a player2
	/// sprite starting with '5' equips armor, and a name matching no slot digit changes nothing.
	/// </summary>
	public virtual void EpicEquip (Sprite s){

		// This local string hides the int field me inside this method.
		string me;
		me = "" + s.name[0];

		if (me == ""+helmetInt){
				helmetOn = true;
				helmet.active = true;
				epicHelmet = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = s;
		}
		else if (me == ""+shieldInt){
				shieldOn = true;
				epicShield = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = s;
		}
		else if (me == ""+armorInt){
				armorOn = true;
				armor.active = true;
				epicArmor = true;
				((SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer))).sprite = s;
		}
	}
	
	
	// Use this for initialization
	public virtual void Start () {
		// Finishes setup after Awake. Of the per-instance caches made here, only the shadow
		// request is repeated later by Reset.
		if (chained)myJoint.enabled = true;
		airDashN = 1;
		flailPartsPos = new Vector3[4];
		// runSpeed is scaled by 10 here, so the Inspector value is a tenth of the clamp Update
		// uses.
		runSpeed *=10;
		myRigidbody = GetComponent<Rigidbody2D>();
		// Non-player heroes start kinematic; Reset turns that off.
		if (!playerControlled)myRigidbody.isKinematic = true;
		myTransform = this.transform;
		
		// In versus, player two spawns 15 units right of its placed position and player one 25
		// units left.
		if (versus && playerControlled){
			if (player2){
				float nn = myTransform.position.x+15;
				Vector3 v3 = myTransform.position;
				v3.x = nn;
				myTransform.position = v3;
			}else{
				float nn = myTransform.position.x-25;
				Vector3 v3 = myTransform.position;
				v3.x = nn;
				myTransform.position = v3;
				
			}
		}
		
		// Recorded after the versus offset, so Reset teleports the hero back to the offset
		// position.
		initialPos = myTransform.position;
		myGO = this.gameObject;
		if (!playerControlled)myGO.layer = 31;
		dashEffectPosition = dashEffect.localPosition;
		// Simulating 0.005 s with restart primes the sand smoke particle system.
		sandSmoke.Simulate(0.005f, true);
		if (!hasShadow){
			myShadow = Mitarix_ShadowGod.instance.Request(myTransform);
			hasShadow = true;
		}
		if (spearOn)Spear(true);
		
		swordRenderer = (SpriteRenderer)swordGO.GetComponent(typeof(SpriteRenderer));
		if (playerControlled){
			// Offsets are measured in part 0's local space, so EpicFlail can rebuild the chain
			// wherever part 0 has moved.
			flailPartsPos[1] = flailParts[0].InverseTransformPoint(flailParts[1].position);
			flailPartsPos[2] = flailParts[0].InverseTransformPoint(flailParts[2].position);
			flailPartsPos[3] = flailParts[0].InverseTransformPoint(flailParts[3].position);
			flailBlood = (ParticleSystem)flailParts[3].GetComponent(typeof(ParticleSystem));
			EpicFlail(false);
		}
		
		woke = true;

	}
	
	/// <summary>
	/// Reset does nothing unless dead is true, so dead is forced first. playerControlled is also
	/// forced true.
	/// </summary>
	public virtual void ForceReset(){
		dead = true;
		playerControlled = true;
		Reset();
		dead = false;
	}
	
	/// <summary>
	/// Revives a dead hero at initialPos with physics, collider, shadow and input state cleared.
	/// The player keeps its gear and restarts the epic bar, while a non-player hero loses all three
	/// gear slots.
	/// </summary>
	public virtual void Reset () {
		
		if (!dead)return;
		dashReducer = 1f;
		
		// 3 marks no killer recorded.
		whoShotYa = 3;
		myRigidbody.isKinematic = false;
		myRigidbody.velocity = Vector3.zero;
		sandSmoke.gameObject.SetActive(true);
		moveVector = Vector2.zero;
		arrowVector = Vector2.zero;
		superDash = false;
		ricochet = false;
		spearHit = false;
		myTransform.position = initialPos;
		myRigidbody.GetComponent<Collider2D>().enabled = true;
		if (!playerControlled)myArt.gameObject.SetActiveRecursively(true);
		// Drops any held spear and brings back the arm and sword.
		Spear(false);

		if (!hasShadow){
			myShadow = Mitarix_ShadowGod.instance.Request(myTransform);
			hasShadow = true;
		}

		dead = false;
		
		sandSmoke.Simulate(0.005f, true);

		
		if (playerControlled){
			myArt.gameObject.active = true;
			epicBar.percentage = 0;
			EpicFlail(false);
			epicBar.EpicHi();
		}else{
			shieldOn = false;
			shield.active = false;
			helmetOn = false;
			helmet.active = false;
			armorOn = false;
			armor.active = false;
		}
	}
	
	/// <summary>
	/// With t true, only indices 7 to 10 are copied from s; with t false, every other index is
	/// copied. s.allSprites must be at least as long as allSprites.
	/// </summary>
	public virtual void ReSkin (Mitarix_Skin s, bool t) {
		int j;
		mySkin = s;
		for (j=0; j< allSprites.Length; j++)
			if (t){
			if (j >=7 && j<=10){
			allSprites[j].sprite = s.allSprites[j].sprite;
			allSprites[j].enabled = false;
			allSprites[j].enabled = true;
			}
		} else if (j < 7 || j > 10){
			allSprites[j].sprite = s.allSprites[j].sprite;
			allSprites[j].enabled = false;
			allSprites[j].enabled = true;
		}
		
	}
	
	
	/// <summary>
	/// Runs the chain pull and floor test first. After that, a ricochet stops all further
	/// processing, and dashes skip the speed cap.
	/// </summary>
	public virtual void FixedUpdate () {
		
		if (dead)return;
	
	// Beyond the chain length, the pull acts only during superDashTime and with the vertical part
	// scaled by 0.2. For example, an offset of (50, 10) gives a force of (50, 2)*40 = (2000, 80).
	if (chained)if (!((chainedTo.position-myTransform.position).sqrMagnitude <= chainDistance)){
			if (superDashTime){
				chainVector = chainedTo.position-myTransform.position;
				chainVector.y = chainVector.y*.2f;
				myRigidbody.AddForce(chainVector*40);
			}
			endOfChain = true;
		}
		else endOfChain = false;
	
	// A 2.75-unit downward ray detects floor. The second cast keeps the hit, whose normal feeds
	// the slope term in the move force below.
	if (Physics2D.Raycast(myTransform.position,new Vector2(0,-1), 2.75f, floorLayerMask.value)){
			if (!superDashTime)airDashN = 1;
			hit = Physics2D.Raycast(myTransform.position,new Vector3(0,-1,0), 2.75f, floorLayerMask.value);
            // Gravel plays on the step where a super dash first reaches the floor (floor was
            // false). Its volume is min(0.6, |vx|).
            if (superDash && !floor)Mitarix_SoundGod.instance.RequestFollow(myTransform, gravel, UnityEngine.Random.Range(1.3f,1.6f), Mathf.Min(0.6f,(Mathf.Abs(myRigidbody.velocity.x))));
			floor = true;
		}else{
			// Leaving the floor stops the run loop and sand smoke at once.
			floor = false;
			runSound.Stop();
			sandSmoke.Stop();
		}
	
		
		if (ricochet)return;
		// The else belongs to the inner if, so quickDash sets velocity to dashVector*80 and a
		// super dash uses *2000.
		if (superDash || quickDash)if (!quickDash)myRigidbody.velocity = dashVector*2000;
		else myRigidbody.velocity = dashVector*80;
		
		// With no input, a grounded hero stops dead unless it is dashing, ricocheting or knocked
		// back by a spear.
		if (moveVector.x == 0 && moveVector.y == 0){
			if (onFloor && !superDash && !quickDash && !ricochet && !spearHit)myRigidbody.velocity = new Vector2(0,0);
		} else {
			// In the air the normal's x is zeroed, so the slope term vanishes.
			if (!onFloor){
				Vector2 hitNormal = hit.normal;
				hitNormal.x = 0;
				hit.normal = hitNormal;
			}
			
			// Force is (moveVector.x - normal.x*20)*10. For example, moveVector.x 30 on a slope
			// with normal.x 0.5 gives (30 - 10)*10 = 200.
			if (!superDash && !quickDash )myRigidbody.AddForce(new Vector2(moveVector.x-hit.normal.x*20,0)*10);
			// After the force is applied, moveVector is reused to hold the sign of the current
			// velocity.
			moveVector = myRigidbody.velocity;
			// Update rebuilds moveVector each frame, so this sign vector only lives until then.
			moveVector.x = (moveVector.x >= 0)? 1 : -1;
			moveVector.y = (moveVector.y >= 0)? 1 : -1;
		}
		

		// Landing is recorded only outside dashes, and a non-player hero also waits for
		// superDashTime to end. The idle animation starts at that moment.
		if (floor){
			if (!onFloor && !superDash && !quickDash)if (playerControlled || (!playerControlled && !superDashTime)){
				onFloor = true;
				if (!superDash)myGO.GetComponent<Animation>().Play("idle");
			}
		} else{
			onFloor = false;
			platform = false;
		}
		
		if (superDash || quickDash)return;
		
		// For example, with maxVel 30, a horizontal speed of -45 becomes -30 while the vertical
		// speed is kept.
		if (!(Mathf.Abs(myRigidbody.velocity.x) <= maxVel)){
			Vector2 cappedVelocity = myRigidbody.velocity;
			cappedVelocity.x = Mathf.Sign(cappedVelocity.x)*maxVel;
			myRigidbody.velocity = cappedVelocity;
		}

	}
	
	/// <summary>
	/// Reads input, fills arrowVector and moveVector for FixedUpdate, starts dashes, and turns the
	/// art and aim arrow.
	/// </summary>
	public virtual void Update () {
	
	// Re-applied every frame so the hero stays on layer 31 for the whole quick dash.
	if (quickDash)myGO.layer = 31;
		
		if (Input.GetKey(KeyCode.Escape))arrow.active = false;
		// While a spear knockback is fast (speed above about 8.94, the square root of 80), Update
		// ends here; below that, spearHit is cleared.
		if (spearHit){
			if (myRigidbody.velocity.sqrMagnitude >=80)return;
			else spearHit = false;
		}
		if (dead && woke)return;
		runSound.pitch = UnityEngine.Random.Range(1.8f,2f);
		// Read by opponents in OnCollisionEnter2D to decide whether their beAloser roll holds.
		if (!shieldOn && !helmetOn && !armorOn)naked = true;
		else naked = false;
		
		// For the player, the previous frame's input becomes lastArrowVector before arrowVector is
		// rebuilt. For non-player heroes, arrowVector is not cleared here.
		if (playerControlled) {
			superButton = false;
			if (arrowVector != Vector2.zero){
				lastArrowVector = arrowVector;
				arrowVector = Vector2.zero;
			}
		}
		
		moveVector = Vector2.zero;
		
		// While rising in the air outside a ricochet or super dash, vertical speed is halved every
		// frame, so the damping depends on frame rate.
		if (myRigidbody.velocity.y > 0 && !floor && !ricochet && !superDash){
			Vector2 slowedVelocity = myRigidbody.velocity;
			slowedVelocity.y *= .5f;
			myRigidbody.velocity = slowedVelocity;
		}
		
		// Sources add up: Rewired axes times 2 (vertical inverted), keys ±2 (up over down, right
		// over left), and stick past a 0.5 dead zone times 2. For example, right key, Rewired x 1
		// and stick x 0.8 give 2 + 2 + 1.6 = 5.6.
		if (!ZalroTor.instance.paused && playerControlled){
			
			arrowVector.x = rewiredPlayer.GetAxis("MoveHorizontal")*2;
			arrowVector.y = -rewiredPlayer.GetAxis("MoveVertical")*2;
			
			if (Input.GetKey(upKey)) arrowVector += new Vector2(0,2);
			else if (Input.GetKey(downKey)) arrowVector += new Vector2(0,-2);
            if (Input.GetKey(rightKey)) arrowVector += new Vector2(2, 0);
            else if (Input.GetKey(leftKey)) arrowVector += new Vector2(-2, 0);

			float xAxis=0f;
			float yAxis=0f;
			
			// In swipe mode the stick's vertical axis is ignored; only its horizontal axis is
			// added.
			if (EpicFlailInputManager.instance.getActiveInputType() != InputType.Swipe) {

				xAxis = EpicFlailInputManager.instance.getJoystickAxisX();
				yAxis = EpicFlailInputManager.instance.getJoystickAxisY();

                if (Mathf.Abs(xAxis) > 0.5f) arrowVector.x += xAxis * 2;
                if (Mathf.Abs(yAxis) > 0.5f) arrowVector.y += yAxis * 2;
			
			}
			else {
				
				xAxis = EpicFlailInputManager.instance.getJoystickAxisX();
				yAxis = 0;

                if (Mathf.Abs(xAxis) > 0.5f) arrowVector.x += xAxis * 2;
                if (Mathf.Abs(yAxis) > 0.5f) arrowVector.y += yAxis * 2;
			}
		}
		

		// A quick dash needs floor, horizontal input and y below -1.8, which means a key or a full
		// stick held down. Non-player heroes also need myLevel above 4, and RollForget re-arms
		// canQuickDash after one second.
		if (onFloor)if (arrowVector.x != 0){
			if (arrowVector.y < -1.8f){
				if (playerControlled || myLevel > 4){
				if (canQuickDash && !quickDash && !superDash){
					canQuickDash = false;
					if (arrowVector.x > 0) dashVector = Vector3.right;
					else dashVector = Vector3.left;
						QuickDash();
						StartCoroutine(RollForget());
					}
				}
			}
		}
		
		// moveVector.x is arrowVector.x*runSpeed clamped to ±runSpeed. For example, with runSpeed
		// 30, an x of 0.5 gives 15 and an x of 2 gives 60, clamped to 30.
		moveVector = new Vector2 (Mathf.Max (-runSpeed, Mathf.Min (runSpeed, arrowVector.x*runSpeed)), 0);

		if (moveVector.x != 0){
			if (onFloor && !quickDash)
            {
                myGO.GetComponent<Animation>().Play("run");
                if (!runSound.isPlaying)
                {
                    // Volume is re-scaled by the saved sfx level only when the loop starts, not
                    // while it plays.
                    runSound.volume = runVolume * PlayerPrefs.GetFloat("sfxvolume");
                    runSound.Play();
                }
            }
		} else {
			runSound.Stop();
			if (onFloor && !quickDash)myGO.GetComponent<Animation>().Play("idle");
		}

		// A press comes from the bound key, the legacy "pN X1" button, Rewired "Dash" or a latched
		// actionPressed.
		if (playerControlled) if (Input.GetKeyDown(dashKey) || Input.GetButtonDown("p"+me+"X1") || rewiredPlayer.GetButtonDown("Dash") || actionPressed){
			superButton = true;
			actionPressed = false;
		}
	
			// A buffered press fires only if the hero is still moving; otherwise it is dropped.
			// The dash then uses the current arrowVector.
			if (extraSuper && playerControlled){
				if (moveVector == Vector2.zero)extraSuper = false;
				else {
					superButton = true;
					extraSuper = false;
					extraSuperV = arrowVector;
				}
			}
		
		if (ZalroTor.instance.paused) superButton = false;
	
	if (superButton){
			// A new dash needs superDashTime false, and no quick dash unless on a platform. A held
			// spear is thrown instead and used up. A grounded dash aimed down with |x| under 0.2
			// does nothing, for example (0.1, -2) off a platform.
			if (!superDashTime && (!quickDash || platform)){				
				quickDash = false;
				Vector3 arrowAngles = moveArrow.eulerAngles;
				arrowAngles.y = 0;
				moveArrow.eulerAngles = arrowAngles;
				if (spearOn){
					StartCoroutine(SpearDash(arrowVector));
					spearOn = false;
				}
				else if (!onFloor || platform || arrowVector.y >= 0 || Mathf.Abs (arrowVector.x) >= 0.2f) StartCoroutine(SuperDash(arrowVector));
			}else if (shouldCache){
				extraSuper = true;
				extraSuperV = arrowVector;
			}
	}


		
		// Outside a dash the art leans toward (moveVector.x/20, 3.5). For example, moveVector.x 30
		// gives (1.5, 3.5), about a 23° lean.
		if (!superDash)
			myArt.rotation = Quaternion.Slerp (myArt.rotation, Quaternion.FromToRotation (Vector3.up, new Vector3 (moveVector.x / 20, 3.5f, 0)), .2f);
		else if (!chained || !(arrowVector.y < 0)){
			// During a dash the art faces the velocity. The 0.001 keeps the look vector non-zero
			// when the velocity is zero, and the turn is skipped when chained and aiming down.
			rot = Quaternion.LookRotation (new Vector3 (myRigidbody.velocity.x+.001f, myRigidbody.velocity.y, 0), Vector3.up);
			rot.x = rot.y = 0;
			myArt.rotation = Quaternion.Slerp (myArt.rotation, rot, .2f);
		}
		
		// The arrow turns toward arrowVector. The 0.01 keeps the target direction non-zero, and
		// zeroing the y and then x Euler angles keeps the turn in the screen plane.
		moveArrow.rotation = Quaternion.Lerp (moveArrow.rotation, Quaternion.FromToRotation (new Vector3 (0, -1, 0), -new Vector3 (arrowVector.x + 0.01f, arrowVector.y, 0)), .2f);

		Vector3 angles = moveArrow.eulerAngles;
		angles.y = 0;
		moveArrow.eulerAngles = angles;
		angles = moveArrow.eulerAngles;
		angles.x = 0;
		moveArrow.eulerAngles = angles;
	}
	
	/// <summary>
	/// Starts a dash toward a given direction from outside, scaled to length 2. The superDashTime
	/// check is left to the coroutines, which exit early. actionPressed also stays set, so the next
	/// Update sees a press, which SuperDash's already-set superDashTime blocks unless shouldCache
	/// is open.
	/// </summary>
	public virtual void dashAtAngle(Vector2 angle){
		arrowVector = angle.normalized*2f;
		superButton = true;
		actionPressed = true;
		moveArrow.rotation = Quaternion.Lerp (moveArrow.rotation, Quaternion.FromToRotation (new Vector3 (0, -1, 0), -new Vector3 (arrowVector.x + 0.01f, arrowVector.y, 0)), .2f);
		Vector3 angles = moveArrow.eulerAngles;
		angles.y = 0;
		moveArrow.eulerAngles = angles;
		angles = moveArrow.eulerAngles;
		angles.x = 0;
		moveArrow.eulerAngles = angles;
		if (spearOn){
			StartCoroutine(SpearDash(arrowVector));
			spearOn = false;
		}
		else if (!onFloor || platform || arrowVector.y >= 0 || Mathf.Abs (arrowVector.x) >= 0.2f) StartCoroutine(SuperDash(arrowVector));
	}
	
	/// <summary>
	/// Throws the spear after a 0.1 s lunge on layer 30. The lunge's scale flip is undone at 0.43
	/// s; layer 8 returns and superDashTime clears at 0.82 s; gravity and the face return after
	/// that.
	/// </summary>
	public virtual IEnumerator SpearDash(Vector2 v){
		if (dead || spearHit)yield break;
		if (floor){
			if (!platform)sandSmoke.Play();
			if (!(v.y >= 0.1f))Mitarix_SoundGod.instance.RequestFollow(myTransform, gravel, UnityEngine.Random.Range(1.3f,1.6f), Mathf.Min(0.6f,(Mathf.Abs(myRigidbody.velocity.x))));

		}
		// The else belongs to the inner if, so only a zero v with no remembered direction cancels
		// the throw.
		if (v == Vector2.zero)if (lastArrowVector != Vector2.zero)v = lastArrowVector;
		else yield break;
		if (superDashTime)yield break;
		if (playerControlled) face.sprite = madFace;
		spearDashing = true;
		dashVector = v;
		myGO.layer = 30;
		bloodTrail.time = 0;
		
		arrow.active = false;
		myGO.GetComponent<Animation>().Play("Attack1");
		myGO.GetComponent<Animation>().PlayQueued("idle");
		
		t = 0;
		dashEffect.parent = myTransform;
		dashEffect.localPosition = dashEffectPosition;
		
		t = Time.time;
		onFloor = false;
		// The impulse and zero gravity start the lunge. FixedUpdate then holds velocity at
		// dashVector*2000 while superDash is set.
		myRigidbody.AddForce (v*20000);
		myRigidbody.gravityScale = 0;
		superDash = true;
		superDashTime = true;
		
		
		// A leftward player throw mirrors the hero by negating x and z scale. The throw direction
		// itself stays v.
		if (v.x < 0 && playerControlled){
			Vector3 flippedScale = myTransform.localScale;
			flippedScale.x = -0.25f;
			flippedScale.z = -0.25f;
			myTransform.localScale = flippedScale;
	
		}
		
		while (Time.time - t < 0.1f)yield return null;
		
		sandSmoke.Stop();
		
		superDash = false;
		if (!quickDash)dashEffect.parent = null;
		
		spear.myGO.active = true;
		spear.myT.position = spearPos.position;
		
		spear.vel = v;
		
		// Player throws pass an owner id from WhoIsThis: 1 for the "Player1" tag, else 0.
		if (!playerControlled)spear.EnableIt();
		else spear.EnableIt(WhoIsThis(myGO));
		
		Spear(false);
		
		// Speed is zeroed unless a ricochet is already pushing the hero.
		if (!ricochet)myRigidbody.velocity = Vector2.zero;
		while (Time.time - t < 0.43f)yield return null;

		if (playerControlled){
			Vector3 normalScale = myTransform.localScale;
			normalScale.x = 0.25f;
			normalScale.z = 0.25f;
			myTransform.localScale = normalScale;
		}
		
		while (Time.time - t < 0.82f)yield return null;
		
		// Layer 8 returns unless a quick dash has started, which keeps layer 31.
		if (!quickDash)myGO.layer = 8;
		superDashTime = false;
		
		while (Time.time - t < 0.1f)yield return null;
		
		// Gravity returns unless another dash has since set superDash.
		if (!superDash)myRigidbody.gravityScale = 1;
		
		bloodTrail.time = 0;
		spearDashing = false;
		if (playerControlled) face.sprite = normalFace;
		if (dead)yield break;
		arrow.active = true;
		
	}
	
	/// <summary>
	/// Timeline with all multipliers at 1 for the player: driven dash from 0 to 0.34 s, buffering
	/// opens at 0.15 s, layer 8 at 0.43 s, lockout ends at 0.51 s, gravity returns at 0.8 s. A
	/// non-player lockout lasts 0.51*timeToDie*airDashN, for example 0.51*2.5 = 1.275 s at level 1.
	/// </summary>
	public virtual IEnumerator SuperDash(Vector2 v){
		if (dead)yield break;
		
		
		if (floor){
			if (!platform)sandSmoke.Play();
			if (!(v.y >= 0.1f))Mitarix_SoundGod.instance.RequestFollow(myTransform, gravel, UnityEngine.Random.Range(1.3f,1.6f), Mathf.Min(0.6f,(Mathf.Abs(myRigidbody.velocity.x))));

		}else if (versus){
			// In versus, each air dash adds 0.11 to 0.15, capped at 1.2: for example 1 becomes
			// about 1.13 and then 1.2. At 1.2 the lockout lasts 0.612 s and the gravity-off window
			// ends at about 0.667 s.
			airDashN += UnityEngine.Random.Range(0.11f, 0.15f);
			airDashN = Mathf.Min(airDashN, 1.2f);	
		}
		
		// Same fallback as SpearDash: a zero v uses lastArrowVector, or the dash ends if that is
		// zero too.
		if (v == Vector2.zero)if (lastArrowVector != Vector2.zero)v = lastArrowVector;
		else yield break;
		if (playerControlled) face.sprite = madFace;
		if (superDashTime)yield break;
		extraSuper = false;
		shouldCache = false;
		// Clearing velocity first means the 20000 impulse below sets the dash speed regardless of
		// prior motion.
		myRigidbody.velocity = Vector3.zero;
		if (playerControlled)Mitarix_SoundGod.instance.RequestFollow(myTransform, dash, UnityEngine.Random.Range(1f,1.2f), 1);
		else Mitarix_SoundGod.instance.RequestFollow(myTransform, dash, UnityEngine.Random.Range(1.4f,1.8f), 1);
		if (ricochetOff && (UnityEngine.Random.Range (0, 100) > ricochetRatio))
			beAloser = true;
		else beAloser = false;
		
		dashVector = v;
		bloodTrail.time = 0;
		
		arrow.active = false;
		myGO.GetComponent<Animation>().Play("Attack1");
		myGO.GetComponent<Animation>().PlayQueued("idle");
		
		dashEffect.parent = myTransform;
		dashEffect.localPosition = dashEffectPosition;
		
		t = Time.time;
		onFloor = false;
		
		
		
		// Auto superdash: find enemies
		if (playerControlled){
			int j;
			bool targetFound = false;
			for (j=0; j< myTargets.Length; j++){
				Vector3 tv = myTargets[j].position-myTransform.position;
				tv.z = 0;
				if (tv.sqrMagnitude < 40*40)if ((v.y > 0 && tv.y > 0) || (v.y < 0 && tv.y < 0))if ((v.x > 0 && tv.x > 0) || (v.x < 0 && tv.x < 0))targetFound = true;
				if (versus && tv.sqrMagnitude < 40*40)if ((v.y >= 0 && tv.y > 0) || (v.y <= 0 && tv.y < 0))if ((v.x >= 0 && tv.x > 0) || (v.x <= 0 && tv.x < 0))targetFound = true;
				if (targetFound){
					float f;
					if (tv.sqrMagnitude < 10*10)f = 0.75f;
					else if (tv.sqrMagnitude < 20*20)f = 0.65f;
					else if (tv.sqrMagnitude < 30*30)f = 0.5f;
					else f = 0.65f; 
					
					tv = tv.normalized;
					myGO.layer = 10;
					// f ends at 1, so the Lerp returns its target. For example, a target at offset
					// (10, 5) moving right gives (0.894, 0.447) + (0.2, 0) = (1.094, 0.447), a
					// vector about half the length of arrowVector at full input, so the dash is
					// slower.
					f = 1;
					if (versus)f = 1;
					if (Physics2D.Raycast(myTransform.position, tv, 30, targetLayerMask.value)){
						Rigidbody2D thisRb = myTargets[j].GetComponent<Rigidbody2D>();
						v = Vector3.Lerp(v, tv+(Vector3)(thisRb.velocity.normalized*0.2f),f);
						dashVector = v;
						j = 1000;
					}
				}
			}
		}
		
		
		myRigidbody.AddForce (v*20000);
		myRigidbody.gravityScale = 0;
		superDash = true;
		superDashTime = true;

		// For one frame the collider is a trigger, so contacts in the launch frame raise no
		// OnCollisionEnter2D.
		if (playerControlled){
			myRigidbody.GetComponent<Collider2D>().isTrigger = true;
			yield return null;
			myRigidbody.GetComponent<Collider2D>().isTrigger = false;
		}
			
		// The else belongs to if (flailOn). A flail dash uses layer 13 and a plain one layer 10,
		// and neither is set during a quick dash.
		if (!quickDash)if (flailOn)myGO.layer = 13;
		else myGO.layer = 10;
		
		while (Time.time - t < 0.15f*dashLength*dashReducer) yield return null;

		shouldCache = true;
		
		while (Time.time - t < 0.34f*dashLength*dashReducer) yield return null;
		
		// Restarts DashReducer's one-second timer when the driven part ends.
		StartCoroutine(DashReducer());
		
		sandSmoke.Stop();
		
		superDash = false;
		// Speed is zeroed unless a ricochet is under way, so bounce forces are kept.
		if (!ricochet)myRigidbody.velocity = Vector2.zero;
		while (Time.time - t < 0.43f) yield return null;
		
		
		myGO.layer = 8;
		float timeToDie;
		if (!playerControlled){
			if (myLevel > 0) timeToDie = (Mathf.Max (1, 5/myLevel)*.5f);
			else timeToDie = 2.5f;
		}else timeToDie = 1;
		
		while (Time.time - t < 0.51f*timeToDie*airDashN) yield return null;
		
		// The player's lockout ends here; for others it ends at the 0.54 s check below.
		if (playerControlled) superDashTime = false;
		shouldCache = false;
		
		while (Time.time - t < 0.54f) yield return null;
		
		superDashTime = false;
		
		while (Time.time - t < 0.8f/airDashN) yield return null;
		
		if (!superDash)myRigidbody.gravityScale = 1;
		
		while (Time.time - t < 0.8f) yield return null;
		
		bloodTrail.time = 0;
		// If the hero died during the dash, the arrow and face stay as they are.
		if (dead)yield break;
		if (playerControlled)	face.sprite = normalFace;
		arrow.active = true;
		
	}
	
	/// <summary>
	/// Chooses behavior from the other object's layer: 8 for bodies or ground, 9 and 27 for
	/// surfaces, 12 for pickups, 10 for dashes and 13 for flail or spear. Names then pick the item
	/// or attacker.
	/// </summary>
	public virtual void OnCollisionEnter2D (Collision2D c) {
		collisionObject = c.gameObject;

		// A dash into a layer-8 body leaves the blade effect and a blood trail. Moving t back 0.15
		// s brings every later SuperDash window 0.15 s sooner.
		if (collisionObject.layer == 8 && !ricochet){
			if (superDash){
				bladeDash.position = myTransform.position-dashVector*0.15f;
				bladeDash.parent = myTransform;
				bloodTrail.time = 0.3f;
				t = Time.time-0.15f;
			}
		}else if (collisionObject.layer == 9) platform = false;
		else if (collisionObject.layer == 27) platform = true;
		else if (collisionObject.layer == 8){
			canQuickDash = false;
			StartCoroutine(RollForget());
		}
		else if (collisionObject.layer == 12){
			// && binds tighter than ||, so "s", "h" and "a" are taken by anyone, and digit names
			// only by the player. Moving the pickup to layer 31 stops it being taken twice.
			if (collisionObject.name == "s" || collisionObject.name == shieldInt+"" && playerControlled){
				shield.active = true;
				shieldOn = true;
				collisionObject.layer = 31;
				spriteR = (SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer));
				// An epic slot keeps its sprite against common pickups. A digit pickup copies its
				// sprite only if the slot is not already epic, then marks it epic.
				if (!epicShield) ((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = ((SpriteRenderer)collisionObject.GetComponent(typeof(SpriteRenderer))).sprite;
				if (collisionObject.name == shieldInt+"")epicShield = true;
			}
			else if (collisionObject.name == "h" || collisionObject.name == helmetInt+"" && playerControlled){
				helmet.active = true;
				helmetOn = true;
				spriteR = (SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer));
				if (!epicHelmet) ((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = ((SpriteRenderer)collisionObject.GetComponent(typeof(SpriteRenderer))).sprite;

				collisionObject.layer = 31;
				if (collisionObject.name == helmetInt+"")epicHelmet = true;
			}
			else if (collisionObject.name == "a" || collisionObject.name == armorInt+"" && playerControlled){
				armor.active = true;
				armorOn = true;
				spriteR = (SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer));
				if (!epicArmor) ((SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer))).sprite = ((SpriteRenderer)collisionObject.GetComponent(typeof(SpriteRenderer))).sprite;
				collisionObject.layer = 31;
				if (collisionObject.name == armorInt+"")epicArmor=true;			
			}
			else if (collisionObject.name == "w" && !spearDashing){
				Spear(true);
				collisionObject.layer = 31;
			}
		}
		
		else if (collisionObject.layer == 10 || collisionObject.layer == 13){
			
			// Hits are ignored while blinking or quick dashing, and between allies: enemies ignore
			// "e", and the campaign player ignores "Hero". Each hit still locks quick dash for one
			// second.
			if (blinking)return;
			canQuickDash = false;
			StartCoroutine(RollForget());
			if (quickDash)return;
			if (!playerControlled && collisionObject.name == "e")return;
			if (playerControlled && !versus && collisionObject.name == "Hero")return;
			
			
			hitReported = false;
			
			// A successful roll puts this hero on layer 8, so the clash test below fails and the
			// hit goes through.
			if (ricochetOff && (UnityEngine.Random.Range (0, 100) > ricochetRatio)) myGO.layer = 8;

			// Knockback copies this hero's own spear velocity times 200, with the vertical part
			// scaled by 0.001. For example, (3, 1) becomes (600, 0.2).
			if (collisionObject.layer == 13){
				if (collisionObject.name == "Spear") notSpear = false;
				else notSpear = true;
				if (spearDashing)return;
				spearHit = true;
				myRigidbody.velocity = spear.myRigidbody.velocity*200;
				float f1 = myRigidbody.velocity.y*.001f;
				Vector2 v2 = myRigidbody.velocity;
				v2.y = f1;
				myRigidbody.velocity = v2;
				
			}else{
				spearHit = false;
				if (flailOn && flailBlood)flailBlood.Play();
			}
			
			
			// An enemy's beAloser roll is cancelled when the hero it touches still wears any gear.
			if (!playerControlled && beAloser && collisionObject.name == "Hero"){
				thisEnemy = (Mitarix_Hero)collisionObject.GetComponent("Mitarix_Hero");
				if (!thisEnemy.naked)beAloser = false;
			}
			
			// Two dashes meeting bounce this hero away instead of hurting it. The player skips the
			// bounce when the enemy's beAloser roll is set, and a second clash within 0.01 s of a
			// ricochet is ignored.
			if ((myGO.layer == 10 && collisionObject.layer == 10 ) || (myGO.layer == 13 && collisionObject.layer == 10)) if (!beAloser){
				
				if (playerControlled && collisionObject.name == "e"){
					thisEnemy = (Mitarix_Hero)collisionObject.GetComponent("Mitarix_Hero");
					if (thisEnemy != null && thisEnemy.beAloser)return;
				}
				
				if (ricochet)if (!(Time.time - ricochetime >= .01f))return;
				
				
				myRigidbody.velocity = Vector3.zero;
				superDash = false;
				// The push opposes the relative velocity. If the bounce goes up faster than 2,
				// gravity drops to 0.4 until a dash coroutine or Reset restores it.
				myRigidbody.AddForce (-c.relativeVelocity*1000);
				if (playerControlled)ReportHit(0.025f);
				if (!(-c.relativeVelocity.y <= 2))myRigidbody.gravityScale = .4f;
				Mitarix_SoundGod.instance.Request(myTransform, ricosound, UnityEngine.Random.Range(1f,1.2f), .4f);
				StartCoroutine(Ricochet(1));
				Transform t = this.collisionAnimation.transform;
				t.position = c.contacts[0].point;
				t.rotation = moveArrow.rotation;
				this.collisionAnimation.GetComponent<Animation>().Play();
				return;
			}
			
			didHappen = false;
			
			if (spearOn){
				Spear(false);
				spear.Ricochet(myTransform.position);
			}
			
			// Gear is checked in the order shield, helmet, armor, and each hit strips only the
			// first piece worn. A spear hit keeps going and can strip more pieces and kill in one
			// collision.
			if (shieldOn){
				if (collisionObject.layer != 8)myGO.layer = 10;
				shieldOn = false;
				epicShield = false;
				shield.active = false;
				didHappen = true;
				Mitarix_SoundGod.instance.Request(myTransform, armorHit, UnityEngine.Random.Range(1f,1.3f), .8f);
				// The worn sprite is dropped as a pickable before the slot is reset to madFace, so
				// the pickup shows the lost item.
				Mitarix_PickableGod.instance.Request(myTransform, (Vector3)(c.relativeVelocity * .03f), ((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite);
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = madFace;
				myRigidbody.AddForce (-c.relativeVelocity*1000);
				if (!(-c.relativeVelocity.y <= 2))myRigidbody.gravityScale = .4f;
				ricochet = true;
				StartCoroutine(Ricochet(2));
				
				// ReportHit doubles its input, so this sends 0.15, or -0.15 for the campaign
				// player. For helmet and armor, the versus player also sends -0.15.
				if (!playerControlled || versus)ReportHit(0.075f);
				else ReportHit(-0.075f);
				if (!spearHit) return;
			}
			
			if (helmetOn){
				if (collisionObject.layer != 8)myGO.layer = 10;
				helmetOn = false;
				epicHelmet = false;
				helmet.active = false;
				
				didHappen = true;
				Mitarix_SoundGod.instance.Request(myTransform, armorHit, UnityEngine.Random.Range(1f,1.3f), .8f);
				Mitarix_PickableGod.instance.Request(myTransform, (Vector3)(c.relativeVelocity * .03f), ((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite);
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = madFace;
				myRigidbody.AddForce (-c.relativeVelocity*1000);
				if (!(-c.relativeVelocity.y <= 2))myRigidbody.gravityScale = .4f;
				Transform t = this.collisionAnimation.transform;
				t.position = c.contacts[0].point;
				t.rotation = moveArrow.rotation;
				this.collisionAnimation.GetComponent<Animation>().Play();
				ricochet = true;
				StartCoroutine(Ricochet(2));
				
				if (!playerControlled)ReportHit(0.075f);
				else ReportHit(-0.075f);
				if (!spearHit) return;
			}
			
			if (armorOn){
				if (collisionObject.layer != 8)myGO.layer = 10;
				armorOn = false;
				epicArmor = false;
				armor.active = false;
				
				didHappen = true;
				Mitarix_SoundGod.instance.Request(myTransform, armorHit, UnityEngine.Random.Range(1f,1.3f), .8f);
				Mitarix_PickableGod.instance.Request(myTransform, (Vector3)(c.relativeVelocity * .03f), ((SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer))).sprite);
				((SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer))).sprite = madFace;
				myRigidbody.AddForce (-c.relativeVelocity*1000);
				if (!(-c.relativeVelocity.y <= 2))myRigidbody.gravityScale = .4f;
				ricochet = true;
				StartCoroutine(Ricochet(2));
				
				if (!playerControlled)ReportHit(0.075f);
				else ReportHit(-0.075f);
				if (!spearHit) return;
			}
			
			// A hero still ricocheting survives, unless it is a spear hit by an object named
			// "Spear".
			if (ricochet)if (!spearHit || notSpear)return;
			
			// A spear that has already killed only cancels the knockback state. Otherwise the
			// spear shows the gib; enemies use their skin's sprite 13 for it.
			if (spearHit && collisionObject.name == "Spear"){
				if (spear.killed){
					spearHit = false;
					return;
				}
				if (!playerControlled)fullGib = mySkin.allSprites[13].sprite;
				spear.ActivateGib(fullGib);
				Mitarix_SoundGod.instance.RequestFollow(myTransform, chop, UnityEngine.Random.Range(1.4f,1.7f), 1);
			}
			else if (collisionObject.layer == 10){	
				
				Mitarix_SoundGod.instance.RequestFollow(myTransform, chop, UnityEngine.Random.Range(1.4f,1.7f), 1);

				// The previous gib pair is hidden and put back to its rest pose before a pair is
				// chosen for this death.
				gib1.gameObject.SetActive(false);
				gib2.gameObject.SetActive(false);
				
				gib1.parent = myTransform;
				gib2.parent = myTransform;
				
				gib1.localPosition = gib1pos;
				gib2.localPosition = gib2pos;
				gib1.localRotation = gib1rot;
				gib2.localRotation = gib2rot;
				
				if (!playerControlled)ReSkin(mySkin, true);
				
				// A mostly vertical impact uses the height pair; otherwise the width pair is used.
				// The new pair's pose is then recorded so the next death can restore it.
				if (Mathf.Abs(c.relativeVelocity.y) > Mathf.Abs(c.relativeVelocity.x)){
					gib1 = gib1h;
					gib2 = gib2h;
				}else{
					gib1 = gib1w; gib2 = gib2w;
				}
				
				gib1pos = gib1.localPosition;
				gib2pos = gib2.localPosition;
				gib1rot = gib1.localRotation;
				gib2rot = gib2.localRotation;
				
				
				gib1.gameObject.SetActive(true);
				gib2.gameObject.SetActive(true);
				
				// Random.Range with ints gives -10 to 19 here. The pieces fly apart in x and spin
				// in opposite directions.
				gib1.GetComponent<Rigidbody2D>().AddForce (gib1.TransformDirection(new Vector3(7,UnityEngine.Random.Range (-10,20),0)*10));
				gib2.GetComponent<Rigidbody2D>().AddForce (gib2.TransformDirection(new Vector3(-7,UnityEngine.Random.Range (-10,20),0)*10));
				gib1.GetComponent<Rigidbody2D>().AddTorque (UnityEngine.Random.Range (20,30));
				gib2.GetComponent<Rigidbody2D>().AddTorque (UnityEngine.Random.Range (-30,-20));
				
			}
			else if (collisionObject.layer == 13){

				Mitarix_SoundGod.instance.Request(myTransform, flailBlow, UnityEngine.Random.Range(1f,1.3f), .7f);
				
				gib1.gameObject.SetActive(false);
				gib2.gameObject.SetActive(false);
				
				gib1.parent = myTransform;
				gib2.parent = myTransform;
				
				gib1.localPosition = gib1pos;
				gib2.localPosition = gib2pos;
				gib1.localRotation = gib1rot;
				gib2.localRotation = gib2rot;
				
				if (!playerControlled)ReSkin(mySkin, true);
				
				// Flail and spear kills always use the width pair and push the pieces along the
				// blow's direction.
				gib1 = gib1w; gib2 = gib2w;

				
				gib1pos = gib1.localPosition;
				gib2pos = gib2.localPosition;
				gib1rot = gib1.localRotation;
				gib2rot = gib2.localRotation;
				
				gib1.gameObject.SetActive(true);
				gib2.gameObject.SetActive(true);
				
				// The "ZeusSpear" attacker darkens both pieces to 0.2 gray. That color is not
				// reset here when the pieces are re-used.
				if (collisionObject.name == "ZeusSpear"){
					SpriteRenderer gibRenderer = (SpriteRenderer)gib1.GetComponent("SpriteRenderer");
					gibRenderer.color = new Color (0.2f,0.2f,0.2f,1);
					gibRenderer = (SpriteRenderer)gib2.GetComponent("SpriteRenderer");
					gibRenderer.color = new Color (0.2f,0.2f,0.2f,1);
				}
				
				gib1.GetComponent<Rigidbody2D>().AddForce (-c.relativeVelocity*50);
				gib2.GetComponent<Rigidbody2D>().AddForce (-c.relativeVelocity*50);
				gib1.GetComponent<Rigidbody2D>().AddTorque (UnityEngine.Random.Range (20,30));
				gib2.GetComponent<Rigidbody2D>().AddTorque (UnityEngine.Random.Range (-30,-20));
				
			}
			else return;
			
			// Death: collider and art off, layer 31 and shadow released. The 0.15 report is
			// dropped if a gear branch already reported during this collision.
			myRigidbody.GetComponent<Collider2D>().enabled = false;
			myArt.gameObject.active = false;
			
			ReportHit(0.15f);
			Mitarix_SoundGod.instance.RequestFollow(myTransform, cheer, UnityEngine.Random.Range(1f,1.1f), 1);
			
			if (collisionObject.tag == "Player1") whoShotYa = 1;
			else if (collisionObject.tag == "Player2") whoShotYa = 2;
			dead = true;
			runSound.Stop();
			EpicFlail(false);
			onFloor = false;
			collisionAnimation.GetComponent<Animation>().Stop();
			// The collision effect is moved 1000 units up, which takes it out of view.
			float f = collisionAnimation.transform.position.y + 1000;
			Vector3 v3= collisionAnimation.transform.position;
			v3.y = f;
			collisionAnimation.transform.position = v3;
			myGO.layer = 31;
			Mitarix_ShadowGod.instance.Drop(myShadow);
			hasShadow = false;
			
			// On the player's death the campaign epic bar closes. EnemyGod then decides between
			// GameOver and LevelComplete.
			if (playerControlled){
                if (!versus) epicBar.EpicBye();

                arrow.active = false;
				myGO.GetComponent<Animation>().Play("run");
				// On the player's death the killer's transform is handed to
				// ZalroTor.instance.player1 before the game-over or level-complete routine
				// starts.
				ZalroTor.instance.player1 = collisionObject.transform;
				Mitarix_EnemyGod.instance.PlayerDown();
				if (!Mitarix_EnemyGod.instance.hasCompletedLevel()) StartCoroutine(ZalroTor.instance.GameOver());
				else StartCoroutine(ZalroTor.instance.LevelComplete());
			}
			
		}
	}
	
	/// <summary>
	/// Does nothing once ZalroTor reports the game truly over. Otherwise it waits two seconds,
	/// revives the hero, arms it for the next round and blinks it.
	/// </summary>
	public virtual IEnumerator VersusComeBack(){
	
	if (ZalroTor.instance.gameIsReallyOver)yield break;
		versusCounter++;
	float tempo = Time.time;
	
		while (Time.time - tempo < 2)yield return null;
		
		// The hero must still be dead here, because Reset returns early otherwise.
		Reset();
		StartCoroutine(VersusRound());
		Mitarix_EnemyGod.instance.Title("FIGHT!");
		StartCoroutine(Blink());
	}
	
	/// <summary>
	/// Gives gear by round count: rounds 1 and 2 a helmet, round 3 adds a shield, rounds 4 to 10
	/// all three. Rounds 5, 7 and 9 also give a spear, and round 11 onward matches no case and adds
	/// nothing. With no yield before the end, the gear is in place as soon as StartCoroutine
	/// returns.
	/// </summary>
	public virtual IEnumerator VersusRound(){
		int versusCounterSwitch = versusCounter;

		switch (versusCounterSwitch){
			
			case 1:
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
			
				break;
			case 2:
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				
				break;
			case 3:
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				
				break;
			
			case 4:
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				armorOn = true;
				armor.active = true;
				((SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.armors[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.armors.Length)];
			
				break;
			
			case 5:
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				armorOn = true;
				armor.active = true;
				((SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.armors[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.armors.Length)];
				Spear(true);
			
				break;
			
			case 6:
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				armorOn = true;
				armor.active = true;
				((SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.armors[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.armors.Length)];
				break;
			
			case 7:
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				armorOn = true;
				armor.active = true;
				((SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.armors[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.armors.Length)];
				Spear(true);
			
				break;
			
			case 8:

				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				armorOn = true;
				armor.active = true;
				((SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.armors[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.armors.Length)];
			
				break;
			
			case 9:
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				armorOn = true;
				armor.active = true;
				((SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.armors[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.armors.Length)];
				Spear(true);
			
				break;
			
			case 10:
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				helmetOn = true;
				helmet.active = true;
				((SpriteRenderer)helmet.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.helmets[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.helmets.Length)];
				shieldOn = true;
				shield.active = true;
				((SpriteRenderer)shield.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.shields[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.shields.Length)];
				armorOn = true;
				armor.active = true;
				((SpriteRenderer)armor.GetComponent(typeof(SpriteRenderer))).sprite = Mitarix_EnemyGod.instance.armors[UnityEngine.Random.Range (0, Mitarix_EnemyGod.instance.armors.Length)];
		
				break;
		}
		yield break;
	}

    

	/// <summary>
	/// For 2.5 s the art shows for about 0.1 s and then hides for about 0.1 s, because blinkT
	/// resets after 0.2 s. Hits are ignored the whole time, and the hero ends visible on layer 8.
	/// </summary>
	public virtual IEnumerator Blink(){
		float tempo = Time.time;
		float blinkT = 0;
		
		blinking = true;
		
		while (Time.time - tempo < 2.5f){
			blinkT += Time.deltaTime;
			if (blinkT > 0.2f){
				blinkT = 0;
				myArt.gameObject.SetActive(true);
			}
			if (blinkT > 0.1f) myArt.gameObject.SetActive(false);
			yield return null;
		}
		
		myArt.gameObject.SetActive(true);
		blinking = false;
		myGO.layer = 8;
	}
	
	
	/// <summary>
	/// Holds ricochet for 0.26 s, then returns the hero to layer 8. spearHit clears at 0.75 s
	/// (player) or 1 s, unless a newer ricochet is running.
	/// </summary>
	public virtual IEnumerator Ricochet(int ri){
		ricochetType = ri;
		ricochet = true;
		if (floor && !platform)sandSmoke.Play();
		ricochetime = Time.time;
		while (Time.time - ricochetime < .26f) yield return null;
		ricochet = false;
		sandSmoke.Stop();
		
		myGO.layer = 8;
		float timeToDie;
		
		if (playerControlled)timeToDie = .75f;
		else timeToDie = 1;
		
		while (Time.time - ricochetime < timeToDie) yield return null;
		if (ricochet)yield break;
		spearHit = false;
	}
	
	/// <summary>
	/// Stops the smoke 0.1 s later unless a dash or ricochet has started. It moves ricochetime,
	/// which Ricochet also times against.
	/// </summary>
	public virtual IEnumerator Landing(){
		ricochetime = Time.time;
		while (Time.time - ricochetime < .1f) yield return null;
		if (!superDash && !ricochet)sandSmoke.Stop();
	}
	
	/// <summary>
	/// Player only, and a no-op if the flail is already in the requested state. When hasFlail
	/// already matches, as when Spear(false) restores a stowed flail, the EnemyGod event and slow
	/// motion are not started again.
	/// </summary>
	public virtual void EpicFlail ( bool t ) {
		bool allow = true;
		if (!playerControlled)return;
		if (flailOn == t)return;
		if (hasFlail == t)allow = false;
		flailOn = t;
		hasFlail = t;
		
		if (t){
			// Rebuilds the chain from part 0 using the offsets from Start, then shows the flail
			// and hides the sword.
			flailParts[1].position = flailParts[0].TransformPoint(flailPartsPos[1]);
			flailParts[2].position = flailParts[0].TransformPoint(flailPartsPos[2]);
			flailParts[3].position = flailParts[0].TransformPoint(flailPartsPos[3]);
			flailPack.SetActiveRecursively(true);
			flail.SetActiveRecursively(true);

            swordRenderer.enabled = false;

			hasFlail = true;
			if (allow){
				StartCoroutine(Mitarix_EnemyGod.instance.EpicFlail());
				StartCoroutine(ZalroTor.instance.SlowMo());
			}
		}else{
			flailPack.SetActiveRecursively(false);
			flail.SetActiveRecursively(false);
            if (swordRenderer) swordRenderer.enabled = true;
		}

	}
	
	/// <summary>
	/// Ends a quick dash early and returns the hero to layer 8. canQuickDash stays false until a
	/// RollForget run sets it.
	/// </summary>
	public virtual void QuickDashOff(){
	
		quickDash = false;
		canQuickDash = false;
		myGO.GetComponent<Animation>().Stop();
		myGO.layer = 8;
		dashEffect.parent = myTransform;
		dashEffect.localPosition = dashEffectPosition;
		sandSmoke.Stop();
	}
	
	/// <summary>
	/// Left dashes play "fakeDash" backwards from 0.1 s before its end; right dashes play forwards
	/// from 0.1 s. Layer 31 holds while quickDash is set, and FixedUpdate drives the hero at
	/// dashVector*80.
	/// </summary>
	public virtual void QuickDash(){
	quickDash = true;
    runSound.Stop();
	Mitarix_SoundGod.instance.RequestFollow(myTransform, gravel, UnityEngine.Random.Range(1f,1.3f), 0.5f);
	myGO.GetComponent<Animation>().	Play("fakeDash");
		
		if (dashVector.x < 0){
		myGO.GetComponent<Animation>()["fakeDash"].time = myGO.GetComponent<Animation>()["fakeDash"].length-0.1f;
		myGO.GetComponent<Animation>()["fakeDash"].speed = -1f;
	}else{
		myGO.GetComponent<Animation>()["fakeDash"].time = 0.1f;
		myGO.GetComponent<Animation>()["fakeDash"].speed = 1f;
	}
	
		myGO.GetComponent<Animation>().PlayQueued("idle");
		myGO.layer = 31;
		if (!platform)sandSmoke.Play();
	}
	
	/// <summary>
	/// Only the first call per collision passes, with the value doubled: 0.075 becomes 0.15.
	/// </summary>
	public virtual void ReportHit(float f){
		if (hitReported)return;
		f *= 2;
		Mitarix_EnemyGod.instance.ReportHit(f);
		hitReported = true;
	}
	
	/// <summary>
	/// Picking up only works if the spear is not already picked, since picked lives on the spear
	/// object. A held flail is stowed but hasFlail is kept true, so dropping the spear brings it
	/// back while the epic bar is still in flail time.
	/// </summary>
	public virtual void Spear(bool t){
		if (t){
			if (!spear.picked){
			spearArm.active = true;
			spearOn = true;
			if (hasFlail){
				EpicFlail(false);
				hasFlail = true;
			}
			arm.active = false;
			swordGO.active = false;
			spear.gameObject.layer = 31;
			spear.killed = false;
			spear.flying = false;
			spear.picked = true;
			spear.RemovePick();
		}
		}else{
		spearArm.active = false;
		spearOn = false;
			arm.active = true;
			if (hasFlail && epicBar.flailTime)EpicFlail(true);
			swordGO.active = true;
			spear.picked = false;
			
		}
	}
	
	
	public virtual int WhoIsThis ( GameObject g ) {
		return (g.tag == "Player1")? 1 : 0;
	}
	
	/// <summary>
	/// Each call re-arms canQuickDash one second after its own start, so overlapping calls re-arm
	/// at the earliest one's end.
	/// </summary>
	public virtual IEnumerator RollForget(){
		rolling = true;
		float tapTime = Time.time;
		while (Time.time - tapTime < 1) yield return null;
		rolling = false;
		canQuickDash = true;
	}
	
	/// <summary>
	/// Restarting moves the shared timer, so dashReducer returns to 1 one second after the latest
	/// call.
	/// </summary>
	public virtual IEnumerator DashReducer(){
		dashReducerTimer = Time.time;
		while (Time.time - dashReducerTimer < 1) yield return null;
		dashReducer = 1f;
	}
	
	
	public virtual void Main () {
	}

}
