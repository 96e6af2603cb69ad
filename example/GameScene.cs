/*
 * Build makes every object of the arena in one pass and wires each into the scripts that read it,
 * so most references are set here by field rather than looked up while playing. Order matters
 * where one part is handed to another: the camera's ZalroTor, the shared spear and the epic bar
 * exist before any fighter, and the fighters exist before the enemy director gets them. Objects
 * that chapters or bosses bring in later are built inactive. Other layers are plain numbers: 8 for
 * the hero, 31 for computer fighters, 10 for bosses, 12 and 13 for the spear's states.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
	/// <summary>
	/// The arena scene ("Game", and "Game 2" for the last level): camera, hero, computer fighters,
	/// chapter objects and bosses, pools, input groups and the screens.
	/// </summary>
	public static class GameScene
	{
		/// <summary>
		/// Fighter builds each floorLayerMask from FloorLayer and PlatformLayer, and the arena
		/// walls use LimitLayer and WallLayer.
		/// </summary>
		public const int FloorLayer = 9, PlatformLayer = 27, LimitLayer = 28, WallLayer = 29;

		public static void Build()
		{
			// Every label, button, control group and screen below hangs under this root.
			Transform canvas = UI("GameCanvas", null).transform;
			// One material instance shared by ZalroTor and the enemy director, so a change made by
			// either shows for both.
			Material camMat = new Material(new Shader("Cinema"));

			// The 2-high box is centred at y -1, so its top is at y 0, where the fighters are
			// placed; at 400 wide it reaches past both limits.
			GameObject floor = Obj("Floor", null, 0, -1);
			floor.layer = FloorLayer;
			Add<BoxCollider2D>(floor).size = new Vector2(400, 2);
			Limit("LeftLimit", -150, true);
			Limit("RightLimit", 150, false);
			// Fog and Sky share one material instance, so whatever Mitarix_Fog does to skyMat
			// shows on the sky mesh.
			Material sky = new Material(new Shader("Sky"));
			Add<Mitarix_Fog>("Fog").skyMat = sky;
			Add<MeshRenderer>("Sky", null, 0, 60).sharedMaterial = sky;
			Add<ParallaxPiece>("Mountains", null, 0, 40).layerVelocity = 0.5f;
			Add<ParallaxPiece>("Clouds", null, 0, 80).xOnly = true;

			GameObject cam = Obj("Main Camera", null, 0, 20);
			cam.tag = "MainCamera";
			Camera camera = Add<Camera>(cam);
			// A 22000 Hz cutoff is about the top of hearing, so the filter starts out letting the
			// sound through unchanged.
			AudioLowPassFilter muffle = Add<AudioLowPassFilter>(cam);
			muffle.cutoffFrequency = 22000;
			ZalroTor zalro = Add<ZalroTor>(cam);
			zalro.cinemaCam = camera;
			zalro.camMat = camMat;
			zalro.abafo = muffle;
			// Chop is a child of the camera, so it moves with the view.
			zalro.chop = Obj("Chop", cam.transform);
			zalro.chopT = zalro.chop.transform;

			// The shadow pool, the shared sound pool (MenuScenes.SoundGod with no parent) and the
			// pickup pool.
			ShadowGod();
			MenuScenes.SoundGod(null);
			PickableGod();

			// One spear object serves the hero and every fighter; it starts inactive as the "w"
			// pickup on layer 12, the same state Mitarix_Spear.Ricochet leaves it in.
			Mitarix_Spear spear = Spear();
			GameObject epic = Obj("EpicBar");
			Mitarix_EpicBar epicBar = Add<Mitarix_EpicBar>(epic);
			// The bar's slider sits on the canvas while the rest is a world object; every fighter
			// built below gets this same bar.
			epicBar.barSlider = Add<Slider>(UI("EpicSlider", canvas));
			epicBar.bloodRain = Add<ParticleSystem>("BloodRain", epic.transform);
			Add<AudioSource>(epicBar.bloodRain.gameObject);
			epicBar.title = Obj("EpicTitle", epic.transform);

			// Named "Hero" because SwipeControl finds it with GameObject.Find("Hero") when no
			// swipe method is set, and tagged "Player1", the tag Mitarix_Spear gives a spear
			// thrown by owner 1.
			Mitarix_Hero hero = Fighter("Hero", true, new Vector3(0, 0, 0), spear, epicBar);
			hero.gameObject.tag = "Player1";
			zalro.player1 = hero.transform;
			zalro.player1script = hero;
			// The hero's chain: a DistanceJoint2D anchored at the pillar's spot (-40, 0) that only
			// keeps the hero from going farther than 39; it starts off, and Chapters moves the
			// pillar under Chainus.
			GameObject pillar = Obj("Pillar", null, -40, 0);
			hero.myJoint = Add<DistanceJoint2D>(hero.gameObject);
			hero.myJoint.connectedAnchor = pillar.transform.position;
			hero.myJoint.distance = 39;
			hero.myJoint.maxDistanceOnly = true;
			hero.myJoint.enabled = false;
			hero.chainedTo = pillar.transform;

			// Four computer fighters 40 apart at x -60, -20, 20 and 60, built dead, with art
			// hidden and collider off, so Mitarix_Player.Start marks them as already reported and
			// they wait for a wave.
			Mitarix_Player[] enemies = new Mitarix_Player[4];
			Transform[] targets = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				Mitarix_Hero e = Fighter("e", false, new Vector3(-60 + 40 * i, 0, 0), spear, epicBar);
				e.dead = true;
				e.myArt.gameObject.SetActive(false);
				e.GetComponent<Collider2D>().enabled = false;
				// Mitarix_Player goes on the fighter's own object; its Reset copies this
				// component's myLevel, runSpeed and dashLength onto the hero.
				enemies[i] = Add<Mitarix_Player>(e.gameObject);
				enemies[i].myHero = e;
				targets[i] = e.transform;
			}
			// The hero's myTargets and versusTargets are the same array, holding the pool
			// fighters' transforms.
			hero.myTargets = targets;
			hero.versusTargets = targets;
			GameObject tutorialStuff = Obj("TutorialStuff");
			// Three tutorial dummies at x -30, 0 and 30, not marked dead, unlike the pool
			// fighters; they hang under TutorialStuff so the director can switch them as one
			// object.
			hero.tutorialTargets = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				Mitarix_Hero dummy = Fighter("e", false, new Vector3(-30 + 30 * i, 0, 0), spear, epicBar);
				dummy.transform.SetParent(tutorialStuff.transform);
				Add<Mitarix_Player>(dummy.gameObject).myHero = dummy;
				hero.tutorialTargets[i] = dummy.transform;
			}

			Mitarix_EnemyGod god = Add<Mitarix_EnemyGod>("EnemyGod");
			god.enemies = enemies;
			god.p1 = hero;
			// attackDelay, runSpeed and dashLength are each handed over as a Vector2 pair.
			god.attackDelay = new Vector2(2f, 0.8f);
			god.runSpeed = new Vector2(30, 60);
			god.dashLength = new Vector2(0.8f, 1.2f);
			// Two sprite choices per gear piece; Mitarix_Player.Gear picks one at random for each
			// piece a fighter wears.
			god.helmets = Sprites("h1", "h2");
			god.shields = Sprites("s1", "s2");
			god.armors = Sprites("a1", "a2");
			god.epicBar = epicBar;
			god.camMat = camMat;
			god.ziusColor = new Color(0.6f, 0.6f, 1f);
			god.confetti1 = Add<ParticleSystem>("Confetti1");
			god.confetti2 = Add<ParticleSystem>("Confetti2");
			// The kill counter and the boss timer each get their own parent on the canvas, which
			// the director holds along with the label.
			god.killCounterParent = UI("KillCounterParent", canvas);
			god.killCounter = Label("KillCounter", god.killCounterParent.transform, "0");
			god.bossTimerCounterParent = UI("BossTimerParent", canvas);
			BossTimeCounter timer = Add<BossTimeCounter>(god.bossTimerCounterParent);
			timer.timeText = Label("BossTime", god.bossTimerCounterParent.transform);
			// The wave title is a world TextMesh at y 60, not a canvas label, and its only clip is
			// titlePop, for Mitarix_Text.Animate to play.
			god.waveTitle = TextMeshLabel("WaveTitle", null, "", 0, 60);
			Anim(god.waveTitle.gameObject, Clip("titlePop", 1.5f, false));
			god.gateAnnouncementTitleUI = Label("GateTitle", canvas);
			god.gateKillsTextUI = Label("GateKills", canvas);
			god.tutorialStuff = tutorialStuff;
			// The first tutorial prompt starts shown; the two later ones start hidden.
			god.tutorialUI = Label("TutorialUI", canvas, "SLICE THE DUMMIES!").gameObject;
			god.tutorial2UI = Label("Tutorial2UI", canvas, "WELL DONE! PRESS ANY KEY", false).gameObject;
			god.tutorial3UI = Label("Tutorial3UI", canvas, "COLLECT THE ARMOUR! PRESS ANY KEY", false).gameObject;
			// Runs after the hero exists, because the chapter chain joins the pillar to the hero.
			Chapters(god, hero, pillar);

			GameObject gate = Obj("Gate", null, 0, 10);
			// A 7 s gate clip with events LoadIt at 4.2, GoDef at 4.3, StartIt at 4.5, GlowUp at
			// 5, LoadIt2 at 5.5 and NoDef at 6; Mitarix_Gate on the same object receives them and
			// reaches the director through eg.
			Anim(gate, Clip("gate", 7f, false, "LoadIt", 4.2f, "GoDef", 4.3f, "StartIt", 4.5f, "GlowUp", 5f, "LoadIt2", 5.5f, "NoDef", 6f));
			Add<Mitarix_Gate>(gate).eg = god;

			// The three screens start inactive and are handed to ZalroTor.
			Controls(canvas);
			zalro.pauseMenu = PauseMenu(canvas);
			zalro.gameOver = GameOver(canvas);
			zalro.levelComplete = LevelComplete(canvas);
			// The game music follows the hero's transform.
			Mitarix_Music music = MenuScenes.Music("GameMusic", false);
			music.follow = true;
			music.myHero = hero.transform;
		}

		static void Limit(string name, float x, bool left)
		{
			// A wall 4 wide and 60 tall centred at y 20, so it spans y -10 to 50; Limits is told
			// which side it guards and gets its own transform.
			GameObject g = Obj(name, null, x, 20);
			g.layer = LimitLayer;
			Add<BoxCollider2D>(g).size = new Vector2(4, 60);
			Limits l = Add<Limits>(g);
			l.leftLimit = left;
			l.thisT = g.transform;
		}

		static void ShadowGod()
		{
			// 24 shadows, each an inactive child at y -0.5 under a pool at the origin;
			// Mitarix_Shadow copies only x, so a following shadow stays at that height, and once
			// all 24 are out Request returns null.
			GameObject g = Obj("ShadowGod");
			Mitarix_ShadowGod god = Add<Mitarix_ShadowGod>(g);
			god.allShadows = new Mitarix_Shadow[24];
			for (int i = 0; i < god.allShadows.Length; i++)
			{
				GameObject s = Obj("Shadow", g.transform, 0, -0.5f, false);
				Add<SpriteRenderer>(s).sprite = new Sprite("shadow");
				god.allShadows[i] = Add<Mitarix_Shadow>(s);
			}
		}

		static void PickableGod()
		{
			// Six pickables, each with a body, a box collider and a sprite renderer with no sprite
			// yet.
			GameObject g = Obj("PickableGod");
			Mitarix_PickableGod god = Add<Mitarix_PickableGod>(g);
			god.allItems = new Mitarix_Pickable[6];
			for (int i = 0; i < 6; i++)
			{
				GameObject p = Obj("Pickable", g.transform);
				Body(p);
				Add<SpriteRenderer>(p);
				god.allItems[i] = Add<Mitarix_Pickable>(p);
			}
		}

		static Mitarix_Spear Spear()
		{
			// The spear starts with gravity off; Ricochet turns gravity on for the knocked-away
			// pickup and EnableIt turns it off again for a throw.
			GameObject g = Obj("w", null, 0, 0, false);
			g.layer = 12;
			Mitarix_Spear spear = Add<Mitarix_Spear>(g);
			// These fields are set here directly as well as in Mitarix_Spear.Awake.
			spear.myGO = g;
			spear.myT = g.transform;
			spear.myRigidbody = Body(g);
			spear.myRigidbody.gravityScale = 0;
			Add<SpriteRenderer>(g).sprite = new Sprite("spear");
			return spear;
		}

		/// <summary>A fighter with the parts Mitarix_Hero reads: art, gear, sword, flail, gibs, effects and sounds.</summary>
		public static Mitarix_Hero Fighter(string name, bool player, Vector3 position, Mitarix_Spear spear, Mitarix_EpicBar epicBar)
		{
			GameObject g = Obj(name, null, position.x, position.y);
			// targetLayerMask below covers 8, 10 and 31, so every fighter's mask takes in the
			// hero, the bosses and the computer fighters.
			g.layer = player ? 8 : 31;
			// Quarter scale: the 20 by 40 box below is 5 by 10 in world units.
			g.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
			Body(g);
			g.GetComponent<BoxCollider2D>().size = new Vector2(20, 40);
			// fakeDash calls QuickDashOff at both its start and its end, 0 and 0.5 s.
			Anim(g, Clip("idle", 1, true), Clip("run", 0.5f, true), Clip("Attack1", 0.4f, false), Clip("fakeDash", 0.5f, false, "QuickDashOff", 0f, "QuickDashOff", 0.5f));
			Mitarix_Hero h = Add<Mitarix_Hero>(g);
			h.playerControlled = player;
			h.flailOn = player;
			h.myTransform = g.transform;
			h.maxVel = 60;
			h.runSpeed = 5;
			h.spear = spear;
			h.epicBar = epicBar;
			h.floorLayerMask = Mask(FloorLayer, PlatformLayer);
			h.targetLayerMask = Mask(8, 10, 31);
			h.madFace = new Sprite("madFace");
			h.normalFace = new Sprite("normalFace");
			h.fullGib = new Sprite("fullGib");
			h.arrow = Obj("Arrow", g.transform);
			h.moveArrow = Obj("MoveArrow", g.transform).transform;
			GameObject art = Obj("Art", g.transform);
			h.myArt = art.transform;
			// Gear starts hidden; the hero's pieces use its own sprites, and a computer fighter's
			// use the first of each pair, which Mitarix_Player.Gear replaces at random.
			h.helmet = NewSprite("Helmet", art.transform, player ? "1helmet" : "h1", false).gameObject;
			h.armor = NewSprite("Armor", art.transform, player ? "2armor" : "a1", false).gameObject;
			h.shield = NewSprite("Shield", art.transform, player ? "3shield" : "s1", false).gameObject;
			h.face = NewSprite("Face", art.transform, "normalFace");
			h.swordGO = NewSprite("Sword", art.transform, "sword").gameObject;
			h.sword = h.swordGO.transform;
			h.arm = Obj("Arm", art.transform);
			h.spearArm = Obj("SpearArm", art.transform, 0, 0, false);
			h.spearPos = Obj("SpearPos", g.transform, 4, 2).transform;
			h.bladeDash = Obj("BladeDash", g.transform).transform;
			h.dashEffect = Obj("DashEffect", g.transform).transform;
			h.bloodTrail = Add<TrailRenderer>("BloodTrail", g.transform);
			h.sandSmoke = Add<ParticleSystem>("SandSmoke", g.transform);
			// Clash is not parented to the fighter, so it does not move with it.
			h.collisionAnimation = Obj("Clash");
			Anim(h.collisionAnimation, Clip("clash", 0.3f, false));
			h.runSound = Add<AudioSource>("RunSound", g.transform);
			h.runSound.clip = Clip("run", 0.3f);
			h.dash = Clip("dash");
			h.chop = Clip("chop");
			h.armorHit = Clip("armorHit");
			h.cheer = Clip("cheer", 2);
			h.gravel = Clip("gravel");
			h.flailBlow = Clip("flailBlow");
			h.ricosound = Clip("ricochet");
			// A computer fighter's flail is off and stays off: it hangs outside the art that Reset turns on.
			Transform flailParent = player ? art.transform : g.transform;
			h.flailPack = Obj("FlailPack", flailParent, 0, 0, player);
			h.flail = Obj("Flail", flailParent, 0, 0, player);
			// Four flail parts along x at 0, 2, 4 and 6 under Flail; only the last carries a
			// particle system.
			h.flailParts = new Transform[4];
			for (int i = 0; i < 4; i++) h.flailParts[i] = Obj("FlailPart" + i, h.flail.transform, i * 2, 0).transform;
			Add<ParticleSystem>(h.flailParts[3].gameObject);
			// Four gibs, each an inactive child 1 above the fighter that points back at its hero.
			h.gib1w = Gib("Gib1w", g.transform, h);
			h.gib2w = Gib("Gib2w", g.transform, h);
			h.gib1h = Gib("Gib1h", g.transform, h);
			h.gib2h = Gib("Gib2h", g.transform, h);
			// 14 body-part sprites named hero0 to hero13 or enemy0 to enemy13 under Art; the skin
			// is handed this same array, not a copy.
			h.allSprites = new SpriteRenderer[14];
			for (int i = 0; i < 14; i++) h.allSprites[i] = NewSprite("Part" + i, art.transform, (player ? "hero" : "enemy") + i);
			h.mySkin = Add<Mitarix_Skin>(g);
			h.mySkin.allSprites = h.allSprites;
			return h;
		}

		static Transform Gib(string name, Transform parent, Mitarix_Hero h)
		{
			// Gibs start inactive with their blood set to play on awake, so the blood starts when
			// a gib is switched on.
			GameObject g = Obj(name, parent, 0, 1, false);
			Body(g);
			Add<SpriteRenderer>(g).sprite = new Sprite("gib");
			Mitarix_Gib gib = Add<Mitarix_Gib>(g);
			gib.blood = Add<ParticleSystem>("Blood", g.transform);
			gib.blood.playOnAwake = true;
			gib.myHero = h;
			return g.transform;
		}

		static void Chapters(Mitarix_EnemyGod god, Mitarix_Hero hero, GameObject pillar)
		{
			// Each chapter is an inactive root held by a director field; the pillar and the hero's
			// chain sit under Chainus, so they show only while it is on.
			god.chainus = Obj("Chainus", null, 0, 0, false);
			pillar.transform.SetParent(god.chainus.transform);
			GameObject chain = Obj("Chain", god.chainus.transform);
			Mitarix_FlailChain links = Add<Mitarix_FlailChain>(chain);
			links.line = Add<LineRenderer>(chain);
			// The chain's line runs from the pillar to the hero.
			links.points = new Transform[] { pillar.transform, hero.transform };
			Add<Mitarix_Pillar>(pillar).firstChain = hero.transform;
			Add<Mitarix_Chain>(chain);
			god.chainusBug = Obj("ChainusBug", null, 0, 0, false);
			god.chainus2 = Obj("Chainus2", null, 0, 0, false);
			god.platformus = Obj("Platformus", null, 0, 0, false);
			// Platformus is at the origin, so the 30-wide platform at (30, 20) spans x 15 to 45,
			// on the layer the fighters' floor mask includes.
			GameObject platform = Obj("Platform", god.platformus.transform, 30, 20);
			platform.layer = PlatformLayer;
			Add<BoxCollider2D>(platform).size = new Vector2(30, 2);
			god.platformusPos = platform.transform;
			god.butcherius = Obj("Butcherius", null, 0, 0, false);
			god.ruinus = Obj("Ruinus", null, 0, 0, false);
			god.pitus = Obj("Pitus", null, 0, 0, false);
			god.pitusp1 = god.pitus.transform;
			god.lens1 = Obj("Lens1");
			god.lens2 = Obj("Lens2");
			god.lens3 = Obj("Lens3");
			god.lens4 = Obj("Lens4");
			Boss1(god);
			Boss2(god);
			Boss3(god);
		}

		static GameObject BossBody(string name, float x, float y, out GameObject art, params AnimationClip[] clips)
		{
			// The common boss root: layer 10, quarter scale and a boxed body, with an Art child
			// that carries the animation clips.
			GameObject g = Obj(name, null, x, y);
			g.layer = 10;
			g.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
			Body(g);
			art = Obj(name + "Art", g.transform);
			Anim(art, clips);
			return g;
		}

		static void BossParts(GameObject g, out Transform g1w, out Transform g2w, out Transform g1h, out Transform g2h)
		{
			g1w = BossGib("Gib1w", g.transform);
			g2w = BossGib("Gib2w", g.transform);
			g1h = BossGib("Gib1h", g.transform);
			g2h = BossGib("Gib2h", g.transform);
		}

		static Transform BossGib(string name, Transform parent)
		{
			// Boss gibs, unlike fighter gibs, start active and get no sprite and no Mitarix_Gib.
			GameObject g = Obj(name, parent);
			Body(g);
			return g.transform;
		}

		static void Boss1(Mitarix_EnemyGod god)
		{
			GameObject art;
			GameObject g = BossBody("Boss1", 60, 0, out art, Clip("b1run", 0.8f, true), Clip("b1attack", 0.5f, false));
			Mitarix_Boss1 b = Add<Mitarix_Boss1>(g);
			b.myArt = art;
			b.myHead = Obj("Head", art.transform).transform;
			BossParts(g, out b.gib1w, out b.gib2w, out b.gib1h, out b.gib2h);
			b.arm = Add<SpriteRenderer>("Arm", art.transform);
			b.arm1 = Add<SpriteRenderer>("Arm1", art.transform);
			b.arm2 = Add<SpriteRenderer>("Arm2", art.transform);
			b.fakeRock = Obj("FakeRock", art.transform, 2, 10).transform;
			b.mySign = Obj("Boss1Sign", g.transform);
			b.hThrow = Clip("throw");
			b.hayImpact = Clip("hay");
			b.cheer = Clip("cheer", 2);
			// g has no parent, so the rock is an inactive root object at (60, 10) on layer 13.
			GameObject rock = Obj("Rock", g.transform.parent, 60, 10, false);
			rock.layer = 13;
			Mitarix_Rock r = Add<Mitarix_Rock>(rock);
			r.rig = Body(rock);
			// The rock's chain runs from FakeRock in the boss art to the rock and starts off;
			// Mitarix_Rock.Throw turns it on, and GetBack stops once it is off again.
			GameObject chain = Obj("RockChain", g.transform);
			r.flailChain = Add<Mitarix_FlailChain>(chain);
			r.flailChain.line = Add<LineRenderer>(chain);
			r.flailChain.points = new Transform[] { b.fakeRock, rock.transform };
			r.flailChain.enabled = false;
			b.rock = r.rig;
			// The same object fills both boss1 and dislikus.
			god.boss1 = g;
			god.dislikus = g;
			god.bossRock = rock;
			g.SetActive(false);
		}

		static void Boss2(Mitarix_EnemyGod god)
		{
			GameObject art;
			// The minotaur's clip events go to Mitarix_MinoAnim, which sits on the same Art object
			// as the clips.
			GameObject g = BossBody("Boss2", 25, 0, out art,
				Clip("minorun", 0.6f, true),
				Clip("minojump", 1f, true),
				Clip("minojump 1", 1.2f, false, "PlayGravel", 0.2f, "StartRunning", 1.1f),
				Clip("minojump 2", 1.5f, false, "HitFloor", 0.8f, "BackToNormal", 1.4f),
				Clip("minorun 1", 1f, false, "GoDizzy", 0.5f),
				Clip("minorun 2", 1f, false, "BackToNormal", 0.9f));
			// Mass 100 against the default mass of 1 that the other bodies built here keep.
			g.GetComponent<Rigidbody2D>().mass = 100;
			Mitarix_Boss2 b = Add<Mitarix_Boss2>(g);
			b.myArt = art;
			b.myHead = Obj("Head", art.transform).transform;
			// The head is a trigger handled by Mitarix_MinoHead, which points back at the boss.
			Add<BoxCollider2D>(b.myHead.gameObject).isTrigger = true;
			Add<Mitarix_MinoHead>(b.myHead.gameObject).boss = b;
			Mitarix_MinoAnim anim = Add<Mitarix_MinoAnim>(art);
			anim.boss = b;
			anim.gravel = Add<AudioSource>("Gravel", art.transform);
			anim.gravelP = Add<ParticleSystem>("GravelDust", art.transform);
			BossParts(g, out b.gib1w, out b.gib2w, out b.gib1h, out b.gib2h);
			b.arm = Add<SpriteRenderer>("Arm", art.transform);
			b.arm.enabled = false;
			b.arm1 = Add<SpriteRenderer>("Arm1", art.transform);
			b.arm2 = Add<SpriteRenderer>("Arm2", art.transform);
			b.cinema = Obj("Cinema");
			Anim(b.cinema, Clip("shake", 0.5f, false));
			b.runSound = Add<AudioSource>("RunSound", g.transform);
			// The attack collider is a trigger; the dizzy collider starts off.
			b.attackCollider = Add<BoxCollider2D>("AttackCollider", g.transform);
			b.attackCollider.isTrigger = true;
			b.dizzyCollider = Add<BoxCollider2D>("DizzyCollider", g.transform);
			b.dizzyCollider.enabled = false;
			b.arenaCenter = Obj("ArenaCenter").transform;
			b.horn1 = Obj("Horn1", art.transform);
			Add<BoxCollider2D>(b.horn1).isTrigger = true;
			b.horn2 = Obj("Horn2", art.transform);
			Add<BoxCollider2D>(b.horn2).isTrigger = true;
			b.mySign = Obj("Boss2Sign", g.transform);
			b.hayImpact = Clip("hay");
			b.hugeImpact = Clip("huge");
			b.cheer = Clip("cheer", 2);
			// Minotaurus is the chapter root: the boss moves under it with two walls at x -30 and
			// 30 on WallLayer, so switching it shows or hides all three together.
			god.minotaur = Obj("Minotaurus");
			g.transform.SetParent(god.minotaur.transform);
			for (int side = -1; side <= 1; side += 2)
			{
				GameObject wall = Obj("Wall", god.minotaur.transform, 30 * side, 20);
				wall.layer = WallLayer;
				Add<BoxCollider2D>(wall).size = new Vector2(4, 60);
			}
			// Only three remains pieces: gib2h gets none.
			god.minotaurgib1 = MinoGib("MinotaurGib1", b.gib1w);
			god.minotaurgib2 = MinoGib("MinotaurGib2", b.gib2w);
			god.minotaurgib3 = MinoGib("MinotaurGib3", b.gib1h);
			god.minotaur.SetActive(false);
		}

		/// <summary>A piece of the minotaur's remains, under the gib it follows, so that the boss's death turns it on.</summary>
		static GameObject MinoGib(string name, Transform bone)
		{
			GameObject g = Obj(name, bone);
			Add<Mitarix_Minogib>(g).rootBone = bone;
			return g;
		}

		static void Boss3(Mitarix_EnemyGod god)
		{
			// The attack clip's events call Mitarix_Boss3 itself, so its clips play on the boss's own object,
			// which is also its art; the remains lie beside it.
			GameObject g = Obj("Boss3", null, 40, 40);
			g.layer = 10;
			g.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
			// No gravity for this boss; its flight markers below span x -100 to 100 and y 20 to
			// 80.
			Body(g).gravityScale = 0;
			Anim(g, Clip("b1idle 1", 1f, true), Clip("b1attack 1", 0.8f, false, "Throw", 0.4f, "NormalAgain", 0.8f), Clip("b1idle 2", 2f, false, "NormalAgain", 2f));
			Mitarix_Boss3 b = Add<Mitarix_Boss3>(g);
			b.myArt = g;
			GameObject art = g;
			b.myHead = Obj("Head", art.transform).transform;
			b.aura = Obj("Aura", g.transform).transform;
			BossParts(Obj("Boss3Remains", null, 40, 40), out b.gib1w, out b.gib2w, out b.gib1h, out b.gib2h);
			b.arm = Add<SpriteRenderer>("Arm", art.transform);
			b.arm1 = Add<SpriteRenderer>("Arm1", art.transform);
			b.arm2 = Add<SpriteRenderer>("Arm2", art.transform);
			b.fakeRock = Obj("FakeSpear", art.transform, 2, 4).transform;
			b.flightTopLeft = Obj("FlightTopLeft", null, -100, 80).transform;
			b.flightBottomRight = Obj("FlightBottomRight", null, 100, 20).transform;
			b.blood = Add<ParticleSystem>("Blood", g.transform);
			b.cloud = Obj("Cloud", g.transform).transform;
			b.throwSound = Clip("throw");
			b.hayImpact = Clip("hay");
			b.cheer = Clip("cheer", 2);
			b.mySign = Obj("Boss3Sign", g.transform);
			// Three inactive root spears without gravity, so the single force from
			// Mitarix_ZeusSpear.Throw keeps each on a straight line until it hits something.
			b.mySpears = new Mitarix_ZeusSpear[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject s = Obj("ZeusSpear", null, 0, 0, false);
				Mitarix_ZeusSpear z = Add<Mitarix_ZeusSpear>(s);
				z.rig = Body(s);
				z.rig.gravityScale = 0;
				b.mySpears[i] = z;
			}
			god.zeus = g;
			g.SetActive(false);
		}

		static void Controls(Transform canvas)
		{
			// Three control schemes as separate groups under the canvas, held by the input
			// manager: float pad with action button, fixed action button, and swipe.
			EpicFlailInputManager input = Add<EpicFlailInputManager>("InputManager");
			input.floatGroup = UI("FloatControlsGroup", canvas);
			TouchPadActionButtonController pad = Add<TouchPadActionButtonController>(UI("FloatPad", input.floatGroup.transform));
			HeroActionButtonHandler floatAction = Add<HeroActionButtonHandler>(input.floatGroup);
			// Each action button sits inside its group and calls the handler on that group, so
			// showing or hiding a group takes its button with it.
			NewButton("FloatActionButton", input.floatGroup.transform, floatAction.onActionPressed);
			input.fixedGroup = UI("FixedControlsGroup", canvas);
			HeroActionButtonHandler fixedAction = Add<HeroActionButtonHandler>(input.fixedGroup);
			NewButton("FixedActionButton", input.fixedGroup.transform, fixedAction.onActionPressed);
			input.swipeGroup = UI("SwipeControlsGroup", canvas);
			// SetMethodToCall is never called here, so a long swipe dashes the hero that
			// SwipeControl finds by name.
			Add<SwipeControl>(input.swipeGroup);
			Add<PauseButtonController>(UI("PauseButton", canvas));
		}

		static GameObject PauseMenu(Transform canvas)
		{
			// The pause menu starts hidden, with a default group and an options group under it.
			GameObject g = UI("PauseMenu", canvas, 0, 0, false);
			PauseMenuController p = Add<PauseMenuController>(g);
			p.defaultGroup = UI("PauseDefaultGroup", g.transform);
			NewButton("ResumeButton", p.defaultGroup.transform, p.resumeGame);
			NewButton("PauseOptionsButton", p.defaultGroup.transform, p.moveToOptions);
			NewButton("QuitButton", p.defaultGroup.transform, p.quitGame);
			p.optionsGroup = UI("PauseOptionsGroup", g.transform);
			// The sound and music toggles start on and have no group, so each stands alone.
			p.sfxToggle = NewToggle("PauseSfxToggle", p.optionsGroup.transform, p.onSFXToggleChange, null, true);
			p.musicToggle = NewToggle("PauseMusicToggle", p.optionsGroup.transform, p.onMusicToggleChange, null, true);
			NewButton("PauseBackButton", p.optionsGroup.transform, p.moveToDefault);
			p.optionsControlsGroup = UI("PauseControlsGroup", p.optionsGroup.transform);
			IngameControlsOptionsController c = Add<IngameControlsOptionsController>(p.optionsControlsGroup);
			// The fixed, float and swipe toggles share one ToggleGroup, so turning one on turns
			// the others off; each change calls updateControls.
			ToggleGroup choice = Add<ToggleGroup>(p.optionsControlsGroup);
			c.fixedToggle = NewToggle("IngameFixedToggle", p.optionsControlsGroup.transform, c.updateControls, choice);
			c.floatToggle = NewToggle("IngameFloatToggle", p.optionsControlsGroup.transform, c.updateControls, choice);
			c.swipeToggle = NewToggle("IngameSwipeToggle", p.optionsControlsGroup.transform, c.updateControls, choice);
			return g;
		}

		static GameObject GameOver(Transform canvas)
		{
			GameObject g = UI("GameOverScreen", canvas, 0, 0, false);
			Mitarix_GameOver o = Add<Mitarix_GameOver>(g);
			o.bestScore = Label("GameOverBestScore", g.transform);
			o.yourBest = Label("GameOverYourBest", g.transform);
			o.unlock = Label("GameOverUnlock", g.transform);
			// The controller keeps the next level button; the retry and menu buttons are wired
			// only to its methods.
			o.nextLevelButton = NewButton("GameOverNextButton", g.transform, o.onNextLevelButtonPressed);
			NewButton("RetryButton", g.transform, o.onRetryLevelButton);
			NewButton("GameOverMenuButton", g.transform, o.onReturnToMenuButton);
			return g;
		}

		static GameObject LevelComplete(Transform canvas)
		{
			GameObject g = UI("LevelCompleteScreen", canvas, 0, 0, false);
			LevelCompleteScreenController c = Add<LevelCompleteScreenController>(g);
			c.bestScore = Label("CompleteBestScore", g.transform);
			c.yourBest = Label("CompleteYourBest", g.transform);
			c.unlock = Label("CompleteUnlock", g.transform);
			Button next = NewButton("NextLevelButton", g.transform, c.onNextLevelButton);
			// The next button's caption is a child Text that the controller holds as
			// nextLevelButtonText.
			c.nextLevelButtonText = Label("NextLevelButtonText", next.transform);
			NewButton("CompleteRetryButton", g.transform, c.onRetryLevelButton);
			NewButton("CompleteMenuButton", g.transform, c.onReturnToMenuButton);
			return g;
		}
	}
}
