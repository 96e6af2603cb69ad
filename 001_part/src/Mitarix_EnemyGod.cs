/*
 * Runs a wave-based fight scene. Awake turns the saved level index into an internal level and
 * calls CheckModes to switch on that chapter's scenery and gate text, or else sets up the
 * tutorial. KickIt starts StartGame once, and StartGame runs FirstWave and NextWave. NextWave
 * splits a difficulty budget across pooled enemies. OneDeath counts each death down and then
 * starts the next wave or ends the boss level. The coroutines share round, waveLevel, level,
 * numberOfEnemies and nPlayers, and p1 must be set before any of them run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class Mitarix_EnemyGod : MonoBehaviour {

	public Mitarix_Player[] enemies;
	[System.NonSerialized]
	public static Mitarix_EnemyGod instance;
	public Mitarix_Player thisEnemy;
	
	/// <summary>
	/// Difficulty budget that NextWave splits among enemies; it also scales epic bar gains in
	/// ReportHit.
	/// </summary>
	public int waveLevel;
	int level;
	int maxLevel;
	public Vector2 attackDelay;
	public Vector2 runSpeed;
	public Vector2 dashLength;
	bool shieldOn;
	bool armorOn;
	bool helmetOn;
	bool spearOn;
	/// <summary>
	/// Count of live enemies, which OneDeath decrements; at zero the wave or boss fight is over.
	/// </summary>
	int numberOfEnemies;
	public GameObject bossTimerCounterParent;

	public GameObject killCounterParent;

	public Text killCounter;
	public Mitarix_Text waveTitle;
	
	public int numberOfKills;
	int integer;
	float timer;
	bool epicFlail;
	/// <summary>
	/// Wave cycle counter: NextWave raises it 0 to 1 to 2, and a value of 2 (or -1) makes the next
	/// call a transition that raises waveLevel and resets it to 0.
	/// </summary>
	int round;
	int maxEnemies;
	bool tutorial;
	public GameObject tutorialStuff;
	public GameObject tutorialUI;
	public GameObject tutorial2UI;
	public GameObject tutorial3UI;
	public GameObject chainus;
	public GameObject platformus;
	public GameObject dislikus;
	public GameObject minotaur;
	public GameObject zeus;
	public GameObject chainusBug;
	public GameObject chainus2;
	public GameObject butcherius;
	public GameObject boss1;
	public Color ziusColor;
	public Material camMat;
	public GameObject minotaurgib1;
	public GameObject minotaurgib2;
	public GameObject minotaurgib3;
	public GameObject lens1;
	public GameObject lens2;
	public GameObject lens3;
	public GameObject lens4;
	public GameObject ruinus;
	public GameObject pitus;
	public Transform pitusp1;
	public bool available;
	
	public Sprite[] helmets;
	public Sprite[] shields;
	public Sprite[] armors;
	public Mitarix_EpicBar epicBar;
	bool insane;
	public ParticleSystem confetti1;
	public ParticleSystem confetti2;
	
	public int player1Kills;
	public bool chapterDefined;
	public int nPlayers;
	string title;
	bool woke;

	public Text gateAnnouncementTitleUI;
	public Text gateKillsTextUI;
	public Transform platformusPos;
	public int currentChapter;
	public bool boss;

	public Mitarix_Hero p1;
	public GameObject bossRock;
	/// <summary>
	/// Holds a boxed int, so every use casts it back with (int).
	/// </summary>
	public object levelIndex;

	bool completedLevel;

	public virtual void Awake()
	{
		Mitarix_EnemyGod.instance = this;
		title = "FIGHT!";

		// Get the level
		levelIndex = PlayerPrefs.GetInt("currentLevel");
		gateAnnouncementTitleUI.gameObject.SetActive(true);
		gateKillsTextUI.gameObject.SetActive(true);
		killCounterParent.gameObject.SetActive (false);
		bossTimerCounterParent.gameObject.SetActive (false);
		StartCoroutine (HideGateAnnouncementTitle(4.0f));

		// For example, saved index 2 maps to level 9, which CheckModes treats as the chapter 2
		// boss.
		level = ConvertToLevel((int)levelIndex);

		// A recognised chapter start bumps level by one once its setup has run, so index 1 leaves
		// level at 5.
		if (CheckModes(0))
		{
			level ++;
		}

		// Do this for tutorial stuff.
		int tutorialDone = PlayerPrefs.GetInt("tutorialDone");
		// The tutorial runs only on level 0 while tutorialDone is unset; its three dummies are
		// counted down in OneDeath until TutorialClose takes over.
		if (tutorialDone == 0 && level == 0)
		{
			tutorial=true;
			p1.TutorialTargets();
			tutorialStuff.active=true;
			tutorialUI.SetActive(true);
			numberOfEnemies=3;
		}

		else
		{
// Otherwise get rid of the tutorial
			tutorialStuff.active=false;
			tutorialUI.SetActive(false);
		}
	}

	public virtual void hideCounters(){
		killCounterParent.gameObject.SetActive (false);
		bossTimerCounterParent.gameObject.SetActive (false);
	}

	public virtual IEnumerator HideGateAnnouncementTitle(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		gateAnnouncementTitleUI.gameObject.SetActive(false);
		gateKillsTextUI.gameObject.SetActive(false);
	}

	/// <summary>
	/// Index 0 and any unlisted index both give level 0; indices 1 to 7 give the level values that
	/// CheckModes checks.
	/// </summary>
	public virtual int ConvertToLevel(int e){
		switch (e) {
		case 0:
			return 0;
		case 1:
			return 4;
		case 2:
			return 9;
		case 3:
			return 10;
		case 4:
			return 15;
		case 5:
			return 16;
		case 6:
			return 21;
		case 7:
			return 22;
		default:
			return 0;
		}
	}
	/// <summary>
	/// Final-boss look: recolours the camera material and hides the four lens objects.
	/// </summary>
	public virtual void ZiusStage(){
		camMat.SetColor("_Color", ziusColor);
		lens1.active=false;
		lens2.active=false;
		lens3.active=false;
		lens4.active=false;
	}

	public virtual void Start () {
		// DisableControls returns at once while nPlayers is 0; CheckModes sets nPlayers to 1
		// during Awake when a chapter was found.
		p1 = ZalroTor.instance.player1script;
		DisableControls(true);
	}
	/// <summary>
	/// The woke guard lets this run at most once. maxLevel is set here because SetLevel divides by
	/// it. During the level 0 tutorial, TutorialClose calls StartGame instead.
	/// </summary>
	public virtual void KickIt(){
		if (!woke)
		{
			if (!p1.dead){
				woke=true;
				maxLevel = 10;
				round = 0;
				if (PlayerPrefs.GetInt("tutorialDone") == 1 || level != 0) {
					StartCoroutine (StartGame());
				}
			}
		}
	}
	public virtual void DisableControls(bool reposition){
		if (nPlayers == 0)
			return;

		p1.ForceReset();
		p1.playerControlled=false;
		if (reposition) {
			Reposition ();
		}
	}
	public virtual void Reposition(){
		// Chapter 5 starts the player 10 units further left.
		if (currentChapter == 5) {
			p1.myTransform.position = p1.myTransform.position - new Vector3 (10, 0);
		}
	}
	public virtual void EnableControls(){
		p1.playerControlled= true;
	}

	/// <summary>
	/// With i == 0 it applies chapter setup; other values only refresh the texts and can clear
	/// chapterDefined. It returns false at once during a boss, or on a repeat i == 0 call after a
	/// chapter was defined.
	/// </summary>
	public virtual bool CheckModes(int i)
	{

		// THIS IS WHERE WE CHECK WHICH CHAPTER THE PLAYER IS ON.
		if (boss || (chapterDefined && (i==0)))
		return false;

		// THIS IS WHERE STUFF IS INITIALIZED

		string levelText = LevelInfoArchive.instance.getLevelName((int)levelIndex);
		int tutorialDone = PlayerPrefs.GetInt("tutorialDone");
		// Ends true only when tutorialDone is 0 and level is 0; any other case shows the level
		// name.
		bool shouldShowGateTitle = tutorialDone == 0;
		if (tutorialDone == 0)
		{
			shouldShowGateTitle = level == 0;
		}

		// SHOW THE CURRENT LEVEL IN THE GATE ANNOUNCEMENT
		if (!shouldShowGateTitle){
			gateAnnouncementTitleUI.text = levelText;
		}
		else {
			gateAnnouncementTitleUI.text = "TUTORIAL";
		}

		// Marks this level name as reached in PlayerPrefs.
		PlayerPrefs.SetInt(levelText, 1);

		bool found = false;
		if (level == 4) {		
			if (i == 0) {
				
				currentChapter = 1;
				waveLevel = 2;
				chainus.SetActiveRecursively(true);
				ZalroTor.instance.player1script.ChainOn();
				chainusBug.active=false;
			}
			boss = false;
			title = "FIGHT!";
			found = true;
		}
// END OF LEVEL 4

		if (level == 9) {		
			if (i == 0) {
				currentChapter = 2;
				ZalroTor.instance.player1script.ChainOff();
				ZalroTor.instance.player1script.ChainOff();
				chainus.SetActiveRecursively(false);
				chainus2.SetActiveRecursively(false);
				round=2;
				dislikus.active=true;
				boss = true;
				title="BOSS STAGE";
				
			}
			found = true;
		}
// END OF LEVEL 9

if (level == 10) {		
			if (i == 0) {
				currentChapter = 3;
				waveLevel = 4;
				dislikus.active=false;
				bossRock.active=false;
				boss = false;
				platformus.SetActiveRecursively(true);
				title="FIGHT!";
			}
			found = true;
		}
// END OF LEVEL 10

// This is the where the minotaur comes in.		
		if (level == 15) {
			if (i == 0) {
				currentChapter = 4;
				platformus.SetActiveRecursively(false);
				minotaur.active=true;
				title="BOSS STAGE";
				round=2;
				boss=true;
				
			}
			found = true;
		}
		if (level == 16) {
			if (i == 0) {
				currentChapter = 5;
				waveLevel = 7;
				minotaur.active=false;
				minotaurgib1.active=false;
				minotaurgib2.active=false;
				minotaurgib3.active=false;
				boss = false;
				title="FIGHT!";
				butcherius.SetActiveRecursively(true);
			}
			found = true;
		}
		
		if (level == 21) {
			if (i == 0) {
				currentChapter = 6;
				butcherius.SetActiveRecursively(false);
				zeus.active=true;
				ZiusStage();
				title="FINAL BOSS";
				round=2;
				boss=true;
				
			}
			found = true;

		}

		if (level == 22) {
			if (i == 0) {

				currentChapter = 7;
				waveLevel = 7;
				boss = false;
				
			}
			found = true;
		}
// END OF LEVEL 22
		
		
		if (found && i == 0)
		{
			chapterDefined = true;
			if (woke){
				DisableControls(true);
			}
			else{
				nPlayers=1;
			}
		}

		else if (found && i== 1)
		{
			chapterDefined = false;
		}

		// Boss stages hide the kill goal, normal levels show the required count, and the tutorial
		// shows its own prompt.
		if (boss) {
			gateKillsTextUI.gameObject.SetActive (false);
		} else if (!shouldShowGateTitle) {
			int killsReq = LevelInfoArchive.instance.getRequiredKills((int)levelIndex);
			gateKillsTextUI.text = killsReq + " KILLS REQUIRED TO WIN";
		} else {
			gateKillsTextUI.text = "SLICE ALL THE DUMMIES!";
		}
		return found;
	}
	/// <summary>
	/// A normal level needs the required kill count; a boss level needs at least one kill with no
	/// enemy left.
	/// </summary>
	public virtual bool hasCompletedLevel(){
		if (!boss) {
			int killsReq = (int)LevelInfoArchive.instance.getRequiredKills ((int)levelIndex);
			return (numberOfKills >= killsReq);
		} else {
			return (numberOfKills > 0 && (numberOfEnemies < 1));
		}
	}
	/// <summary>
	/// Shows the boss timer or the kill counter, then waits one frame and runs FirstWave and
	/// NextWave side by side.
	/// </summary>
	public virtual IEnumerator StartGame(){
		if (boss) {
			bossTimerCounterParent.SetActive(true);
			killCounterParent.SetActive(false);
			((BossTimeCounter)bossTimerCounterParent.GetComponent(typeof(BossTimeCounter))).startCounting();
		} else {
			killCounterParent.SetActive(true);
			bossTimerCounterParent.SetActive(false);
		}

		gateAnnouncementTitleUI.gameObject.SetActive(false);
		gateKillsTextUI.gameObject.SetActive(false);

		nPlayers=1;
		round=0;
		if (level==0)
			waveLevel=1;
		if (insane)
			waveLevel += 7;
		yield return null;
		StartCoroutine(FirstWave());
		StartCoroutine(NextWave());
	}
	/// <summary>
	/// After one second, if the player lives, shows the title and hands back control.
	/// </summary>
	public virtual IEnumerator FirstWave(){
		float timeron;
		timeron = Time.time;
		while (Time.time - timeron < 1)
			yield return null;
		if (!p1.dead){
			waveTitle.Write(title);
			waveTitle.Animate();
			EnableControls();
		}
	}
	/// <summary>
	/// Stops if the game hasn't started, no player remains or the player is dead.
	/// </summary>
	public virtual IEnumerator NextWave(){
		if (!woke || nPlayers == 0 || p1.dead)
			yield break;

		// The transition branch waits 2 s, shows the title, raises waveLevel and level, and arms
		// the wave at 3 s. Starting from round 0, two normal waves come before each transition, so
		// the difficulty rises every third wave.
		if (round == 2 || round == -1)
		{
			if (round == 2 && !boss)
				StartCoroutine(ZalroTor.instance.SlowMo());
			available=false;		//Just in case
			timer = Time.time;

			while (Time.time - timer < 2)
				yield return null;

			if (nPlayers == 0)
				yield break;

			EnableControls();
			waveTitle.Write(title);
			waveTitle.Animate();
			waveLevel ++;
			level ++;
			while (Time.time - timer < 3)
				yield return null;
			available = true;
			round = 0;
		}
		else
		{
			timer = Time.time;
			while (Time.time - timer < 2)
				yield return null;
			available = true;
			round ++;

		}

		// Caps enemies per wave: waveLevel 1–2 gives 2, 3–5 gives 3, 6 or more gives 4.
		if (waveLevel > 5)
			maxEnemies = 4;
		else if (waveLevel > 2)
			maxEnemies = 3;
		else
			maxEnemies = 2;
		numberOfEnemies = 0;
		int dif = waveLevel;
		int thisLevel = 0;
		int i = 0;
		
		// A boss counts as a single enemy, and the pooled enemies are left untouched.
		if (boss){
			numberOfEnemies=1;
			round = 2;
			yield break;
		}
		
		// Splits the budget. With waveLevel 4 and maxEnemies 3: the first roll of 1–4 gives 2,
		// leaving 2; the second roll of 1–2 gives 1; the third, at index maxEnemies-1, takes the
		// last 1. If an early roll uses up the whole budget, the wave has fewer enemies.
		while (dif > 0 && i < enemies.Length)
		{
			
			shieldOn = false;
			armorOn = false;
			helmetOn = false;
			spearOn = false;
			
			if (i == maxEnemies - 1)
				thisLevel = dif;
			else				
				thisLevel = Random.Range(1, dif+1);
			
			SetLevel(enemies[i],(float)thisLevel);
			integer = Random.Range(0,100);
			
			// The threshold uses integer division, 30/(round+1): 30 at round 0, 15 at round 1, 10
			// at round 2. So a roll of 0–99 gives gear about 69%, 84% or 89% of the time.
			if (thisLevel > 1 && integer > 30 / (round+1))
				helmetOn = true;
			integer = Random.Range(0,100);
			
			if (thisLevel > 2 && integer > 30 / (round+1))
				shieldOn = true;
			integer = Random.Range(0,100);
			
			if (thisLevel > 3){
				if (integer > 30 / (round+1))
					armorOn = true;
				// The spear reuses the armor roll against 60/(round+1), and only when that hero's
				// spear is neither held nor flying.
				if (integer > 60 / (round+1) && !enemies[i].myHero.spear.picked && !enemies[i].myHero.spear.flying)
					spearOn = true;
			}

			enemies[i].Reset(shieldOn, helmetOn, armorOn, spearOn);
			
			numberOfEnemies ++;
			dif -= thisLevel;
			i++;
		}
		
		// Swaps the first two pooled enemies between waves, so this needs enemies to have at least
		// two entries.
		thisEnemy = enemies[0];
		enemies[0] = enemies[1];
		enemies[1] = thisEnemy;
	}
	/// <summary>
	/// Each stat moves linearly from its x toward its y by i/maxLevel. Level 4 with maxLevel 10
	/// sits 40% of the way.
	/// </summary>
	public virtual void SetLevel(Mitarix_Player enemy, float i){
		enemy.myLevel=(int)i;
		enemy.attackDelay = attackDelay.x + (attackDelay.y-attackDelay.x)*(i/maxLevel);
		enemy.runSpeed = runSpeed.x + (runSpeed.y-runSpeed.x)*(i/maxLevel);
		enemy.dashLength = dashLength.x + (dashLength.y-dashLength.x)*(i/maxLevel);
	}
	public virtual float getBossTime(){
		return ((BossTimeCounter)bossTimerCounterParent.GetComponent(typeof(BossTimeCounter))).getTime();
	}
	/// <summary>
	/// During the tutorial only the dummy count changes. Otherwise it counts a kill, flags
	/// completion once, updates the counter unless the flail text is showing, and ends the wave at
	/// zero. It always returns 0.
	/// </summary>
	public virtual int OneDeath(int i){
		
		numberOfEnemies --;

		if (tutorial){
			if (numberOfEnemies == 0)
				StartCoroutine(TutorialClose());
		}

		else
		{
			numberOfKills ++;

			// CHECK IF THE PLAYER HAS COMPLETED THE LEVEL
			if (!completedLevel && hasCompletedLevel()) {
				waveTitle.Write("STAGE CLEARED!");
				waveTitle.Animate();
				completedLevel = true;
				ZalroTor.instance.levelIsComplete = true;
			}

			if (!epicFlail)
				killCounter.text = string.Empty + numberOfKills;
			if (numberOfEnemies == 0){
				if (!boss)
					StartCoroutine(NextWave());
				else
					BossLevelComplete();
			}
		}
		return 0;
	}

	/// <summary>
	/// The kill counter is hidden even when the player is dead, but the timer stop and the
	/// LevelComplete call happen only while the player is alive.
	/// </summary>
	public virtual void BossLevelComplete(){
		if (!p1.dead){
			((BossTimeCounter)bossTimerCounterParent.GetComponent(typeof(BossTimeCounter))).stopCounting();
			DisableControls(false);
			StartCoroutine(ZalroTor.instance.LevelComplete());
		}
		killCounterParent.SetActive(false);
	}
	/// <summary>
	/// Refreshes the kill count unless the EPIC FLAIL text is showing.
	/// </summary>
	public virtual void OneLess(int i){
		if (!epicFlail)
			killCounter.text = string.Empty + numberOfKills;
	}
	/// <summary>
	/// Shows EPIC FLAIL for 1.5 s; the flag stops OneDeath and OneLess from overwriting it in the
	/// meantime.
	/// </summary>
	public virtual IEnumerator EpicFlail(){
		epicFlail = true;
		killCounter.text = "EPIC FLAIL!";
		float timer;
		timer = Time.time;
		while (Time.time - timer < 1.5f)
			yield return null;
		epicFlail = false;
		killCounter.text = string.Empty + numberOfKills;
	}
	/// <summary>
	/// Closes the tutorial and waits for a key press, then stores tutorialDone. It shows tutorial3
	/// the first time only, plays the gate animation, shows the level name and kill goal for 4.5 s,
	/// and then calls StartGame.
	/// </summary>
	public virtual IEnumerator TutorialClose(){
		yield return null;
		tutorialStuff.SetActiveRecursively(false);
		tutorialUI.SetActive(false);
		tutorial = false;
		StartCoroutine(ZalroTor.instance.SlowMo());
		p1.NormalTargets();
		timer = Time.time;
		while (Time.time - timer < 1)
			yield return null;
		DisableControls(true);
		tutorial2UI.SetActive(true);
		
		while (!Input.anyKeyDown)
			yield return null;
		
		tutorial2UI.SetActive(false);
		PlayerPrefs.SetInt("tutorialDone", 1);

		timer = Time.time;
		while (Time.time - timer < 1.5f)
			yield return null;
		
		if (level==0 && PlayerPrefs.GetInt("tutorial3Done")==0){		
			PlayerPrefs.SetInt("tutorial3Done", 1);
			DisableControls(true);
			timer = Time.time;
			tutorial3UI.SetActive(true);
			
			while (!Input.anyKeyDown)
				yield return null;
			
			tutorial3UI.SetActive(false);
		}
		Mitarix_Gate.instance.PlayFullAnimation();
		timer = Time.time;
		while (Time.time - timer < 4)
			yield return null;

		gateAnnouncementTitleUI.gameObject.SetActive(true);
		gateKillsTextUI.gameObject.SetActive(true);
		int killsReq = LevelInfoArchive.instance.getRequiredKills((int)levelIndex);
		gateKillsTextUI.text = killsReq + " KILLS REQUIRED TO WIN";

		string levelName = LevelInfoArchive.instance.getLevelName((int)levelIndex);
		gateAnnouncementTitleUI.text = levelName;
		timer = Time.time;
		while (Time.time - timer < 4.5f)
			yield return null;
		StartCoroutine(StartGame());
	}

	/// <summary>
	/// Adds 2% per waveLevel, so f = 10 at waveLevel 5 gives 11.
	/// </summary>
	public virtual void ReportHit(float f){
		epicBar.AddValue(f + f * (waveLevel * 0.02f));
	}
	/// <summary>
	/// The boss timer is stopped on every call; slow motion plays only while players remain, and
	/// the remaining count is returned.
	/// </summary>
	public virtual int PlayerDown(){

		// STOP THE BOSS TIMER!
		((BossTimeCounter)bossTimerCounterParent.GetComponent(typeof(BossTimeCounter))).stopCounting();

		nPlayers --;
		if (nPlayers != 0)
			StartCoroutine(ZalroTor.instance.SlowMo());
		return nPlayers;		
	}

	public virtual void Title (string s){
		waveTitle.Write(s);
		waveTitle.Animate();
	}
}
