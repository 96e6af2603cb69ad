/*
 * Drives a menu screen built from groups of buttons, with one group shown at a time. It turns
 * keyboard, axis, dash-key and mouse input into selection moves, value slides and button actions,
 * choosing each action by the selected button's GameObject name. OnEnable reads saved volumes and
 * a one-shot mode flag from PlayerPrefs and opens a group through NewGroup. Menu changes go
 * through ChangeMenu, which only plays an animation, and the group swap itself happens in
 * AnimationChange. Update works in either a navigation state or a key-capture state, gated by
 * shouldUpdate and controlUpdate. Short coroutines clear and later restore these flags to throttle
 * repeated input, and choosing a difficulty saves the mode and loads a game scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using System.Collections;

[Serializable]
public class Mitarix_MainMenu : MonoBehaviour
{
	/// <summary>
	/// Indexed by menu number: ButtonAction opens 1 for arena, 2 for options, 3 for the per-player
	/// controls and 4 for versus, and NewGroup forces 1 when newMode is set, so the array order
	/// must match these numbers.
	/// </summary>
	public Mitarix_MenuGroup[] groups;
	/// <summary>
	/// Group currently shown; its buttons array is what navigation indexes with currentButton.
	/// </summary>
	private Mitarix_MenuGroup thisGroup;
	private GameObject myGO;
    /// <summary>
    /// Index into thisGroup.buttons of the selected button; NewGroup resets it to 0 on every group
    /// change.
    /// </summary>
    private int currentButton;
	private Mitarix_Button thisButton;
	/// <summary>
	/// Cached length of thisGroup.buttons, used as the wrap point for up and down moves.
	/// </summary>
	private int nButtons;
    /// <summary>
    /// Selector marker; only its y position is changed, to line up with the selected button or,
    /// during key capture, with that button's refText.
    /// </summary>
    public Transform selectorT;
    /// <summary>
    /// False until the first SelectButton call, which then has no previous button to deselect;
    /// after that every call deselects the old button first.
    /// </summary>
    private bool firstTime;
    /// <summary>
    /// Gates the navigation branch of Update; cleared by the interval coroutines, key capture and
    /// scene loading, and set again by NewGroup, ControlsInterval, WeirdControlsInterval and
    /// WeirdToo.
    /// </summary>
    public bool shouldUpdate;
    /// <summary>
    /// Group opened by the back button. It holds 99 before the first group is shown, which makes
    /// NewGroup skip deactivation; afterwards it is copied from the shown group's previous field.
    /// </summary>
    public int previousMenu;
    /// <summary>
    /// Index of the shown group; back does nothing when it equals previousMenu.
    /// </summary>
    public int currentMenu;
    /// <summary>
    /// Target group stored by ChangeMenu and consumed by AnimationChange.
    /// </summary>
    private int change;

    // GAME MODE
    public Sprite[] gameModeSprites;
    /// <summary>
    /// Parallel to gameModeSprites; the entry at the last index loads the scene named Game 2, and
    /// all others load Game.
    /// </summary>
    public string[] gameModeNames;

    // VERSUS
    public Sprite[] versusModeSprites;
    /// <summary>
    /// Indexed by currentMode on the versus2 button, whose bounds come from nModes, the game mode
    /// sprite count, so these arrays need at least that many entries.
    /// </summary>
    public string[] versusModeNames;

    /// <summary>
    /// Number of game modes, taken from gameModeSprites.Length; it is the upper bound for
    /// currentMode on both the mode and versus2 buttons.
    /// </summary>
    private int nModes;

    /// <summary>
    /// Shared selection index for the mode and versus2 sliders, kept within 0 to nModes - 1; also
    /// saved as currentLevel when a difficulty is chosen.
    /// </summary>
    private int currentMode;
    public SpriteRenderer modeSprite;
    public SpriteRenderer versusSprite;

    /// <summary>
    /// Arrows shown beside a slider; each is hidden when currentMode sits at its end of the range.
    /// </summary>
    public GameObject rightModeArrow;
    public GameObject leftModeArrow;

    // option things;
    public Transform sfxBar;
    public Transform musicBar;
    /// <summary>
    /// Volumes kept in the 0 to 1 range by ButtonSlide and used directly as the x scale of the
    /// matching bar.
    /// </summary>
    private float sfxVolume;
    private float musicVolume;

    // sounds
    public AudioClip buttonSelect;
    public AudioClip buttonClick;

    /// <summary>
    /// Its MyStart is called whenever a mode value changes, or when a button other than mode is
    /// selected outside a game.
    /// </summary>
    public Mitarix_Button insaneButton;
    /// <summary>
    /// Set when this menu runs inside a game scene. It switches throttling to the frame-counted
    /// coroutine, skips arrow, volume bar and camera blend handling, and lets forceGroup pick the
    /// first group.
    /// </summary>
    public bool inGame;
    /// <summary>
    /// Set from the saved newMode value in OnEnable; it makes the next NewGroup open group 1 and
    /// preselect a mode, then clears itself.
    /// </summary>
    public bool newMode;
    /// <summary>
    /// Raw saved newMode value; NewGroup turns it into a starting mode index.
    /// </summary>
    private int modeValue;

    private Event e;

    /// <summary>
    /// True while waiting for a key to bind; Update then reads only that key and skips navigation.
    /// </summary>
    private bool controlUpdate;
    private KeyCode thisKeycode;
    /// <summary>
    /// PlayerPrefs key that a captured key is written to, built from the player number and a
    /// direction, such as p2dash.
    /// </summary>
    private string bindKey;
    /// <summary>
    /// Player number, 1 or 2, set by the p1 and p2 buttons and used to build bindKey.
    /// </summary>
    private int modifier;
    /// <summary>
    /// Key that activates the selected button, parsed from the saved p1dash binding in Awake and
    /// again after each accepted binding.
    /// </summary>
    private KeyCode p1Start;

    public Material camMat;
    /// <summary>
    /// Group opened by OnEnable. When inGame, NewGroup uses a nonzero value once and then resets it
    /// to 0.
    /// </summary>
    public int forceGroup;
    /// <summary>
    /// Camera used to turn the mouse position into world coordinates for the nearest-button search.
    /// </summary>
    public Camera cinemaCamera;
    /// <summary>
    /// Runs before OnEnable, so nModes, myGO and p1Start are ready before the first NewGroup.
    /// Enum.Parse throws if the saved p1dash string is empty or is not a KeyCode name, so that
    /// binding must already be saved.
    /// </summary>
    public virtual void Awake() {
        
		nModes = gameModeSprites.Length;

        myGO = gameObject;

        p1Start = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("p1dash"));

        // Sentinel telling the first NewGroup there is no shown group to deactivate.
        previousMenu = 99;
        thisKeycode = 0;
        if (!inGame)
        {
            camMat.SetFloat("_Blend", 1);
        }
	}


	/// <summary>
	/// Reloads the saved volumes each time the object is enabled, then opens forceGroup. The
	/// newMode value is read and reset to 0 in PlayerPrefs, so a saved request is honoured on one
	/// enable only.
	/// </summary>
	public  virtual void OnEnable() {

		nModes = gameModeSprites.Length;

		nModes = gameModeSprites.Length;
        sfxVolume = PlayerPrefs.GetFloat("sfxvolume");
        musicVolume = PlayerPrefs.GetFloat("musicvolume");
		modeValue = PlayerPrefs.GetInt ("newMode");
		if (modeValue > 0) {
			newMode = true;
			PlayerPrefs.SetInt ("newMode", 0);
		}
		NewGroup (forceGroup);
	}

	/// <summary>
	/// Hides the shown group, picks the group to show, activates it and selects its first button.
	/// Overrides apply in order, newMode first and then a nonzero forceGroup in a game, so the
	/// latter wins when both hold.
	/// </summary>
	public virtual void NewGroup(int i){
		// deactivate previous group

		if (previousMenu != 99) thisGroup.gameObject.SetActiveRecursively(false);



		if (newMode) i = 1;

		if (inGame && forceGroup != 0) {
			i = forceGroup;
			// Cleared so that only the first group change after enabling is forced.
			forceGroup = 0;
		}


		currentMenu = i;

		thisGroup = groups[i];



		thisGroup.gameObject.SetActiveRecursively(true);
	
		previousMenu = thisGroup.previous;
        currentButton = 0;
		nButtons = thisGroup.buttons.Length;

		// SelectButton also moves the selector and sets the mode arrows for this first button.
		SelectButton(thisGroup.buttons[currentButton]);

		if (newMode) {
            // The slide below adds one, so a saved value of 4 gives index 2 here and 3 after the
            // slide. Values of 2 or less give 0 and then 1, each subject to the nModes - 1 limit
            // in ButtonSlide.
            currentMode = Mathf.Max(0, modeValue - 2);
			newMode = false;
			StartCoroutine(ButtonSlide ("mode", 1));
		}


		
		
        // Navigation is re-enabled here even if an interval coroutine had cleared it.
        shouldUpdate = true;
    }

	/// <summary>
	/// Blocks navigation for 0.3 seconds of Time.time. Overlapping runs each set shouldUpdate back
	/// on their own timer, so the first to finish reopens input.
	/// </summary>
	public  virtual IEnumerator ControlsInterval() {
		// pretty simple method
		// just wait a little
		// used to keep from scrolling menu too fast

		float tada = Time.time;
        shouldUpdate = false;
		while (Time.time - tada < .3f) yield return null;

        shouldUpdate = true;
    }

	/// <summary>
	/// Blocks both input states for 0.3 seconds, then asks GameSceneManager to load the named
	/// scene; neither flag is restored here.
	/// </summary>
	public virtual IEnumerator WaitForButtonUpAndLoad (string sceneName){
		float tada = Time.time;
		shouldUpdate = false;
		controlUpdate = false;
		while (Time.time - tada < .3f) yield return null;


		GameSceneManager.instance.switchToScene (sceneName);
	}
	/// <summary>
	/// Returns false when the key's name, as produced by converting the KeyCode to a string,
	/// matches any of the ten saved bindings for the two players, and true otherwise.
	/// </summary>
	public virtual bool Validation(KeyCode k){
		if (k + string.Empty == PlayerPrefs.GetString("p1up")) return false;
		else if (k + string.Empty == PlayerPrefs.GetString("p1down")) return false;
		else if (k + string.Empty == PlayerPrefs.GetString("p1left")) return false;
		else if (k + string.Empty == PlayerPrefs.GetString("p1right")) return false;
		else if (k + string.Empty == PlayerPrefs.GetString("p1dash")) return false;
		else if (k + string.Empty == PlayerPrefs.GetString("p2up")) return false;
		else if (k + string.Empty == PlayerPrefs.GetString("p2down")) return false;
		else if (k + string.Empty == PlayerPrefs.GetString("p2left")) return false;
		else if (k + string.Empty == PlayerPrefs.GetString("p2right")) return false;
		else if (k + string.Empty == PlayerPrefs.GetString("p2dash")) return false;
		else return true;

	}
	/// <summary>
	/// Starts key capture 0.3 seconds after a binding button is chosen. Both flags are cleared
	/// first, so a key pressed at the moment of choosing is not read as the binding. Only
	/// controlUpdate is set again, so navigation stays off until WeirdToo runs after a key is
	/// accepted.
	/// </summary>
	public  virtual IEnumerator ControlsWait(){
		// pretty simple method
		// just wait a little
		// used to keep from scrolling menu too fast

		float tada = Time.time;
		shouldUpdate = false;
		controlUpdate = false;

		while (Time.time - tada < .3f) yield return null;

		controlUpdate = true;
	}

	/// <summary>
	/// Frame-counted variant used when inGame. It keeps navigation off for 17 frames instead of a
	/// span of Time.time, so its length depends on frame rate rather than on game time.
	/// </summary>
	public virtual IEnumerator WeirdControlsInterval() {
        // pretty simple method
        // just wait a little
        // used to keep from scrolling menu too fast

        float tada = Time.time;
        shouldUpdate = false;
        yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;

		shouldUpdate = true;
    }

    /// <summary>
    /// Moves the highlight to b: deselects the previous button unless this is the first call,
    /// selects b and moves the selector to b's y. Outside a game, both arrows show only when b is
    /// named mode, each hidden at its end of the range; any other button hides both and restarts
    /// insaneButton.
    /// </summary>
    public virtual void SelectButton(Mitarix_Button b) {
        if (firstTime) thisButton.Deselect();
        else firstTime = true;

        thisButton = b;

        thisButton.Select();

        var p = thisButton.myT.position.y;

        var v = selectorT.position;

        v.y = p;

        selectorT.position = v;

        if (!inGame) {
            if (thisButton.myGO.name != "mode") {
                rightModeArrow.active = false;
                leftModeArrow.active = false;
                insaneButton.MyStart();
            }
            else {
                rightModeArrow.active = true;
                leftModeArrow.active = true;

                if (currentMode == nModes - 1) rightModeArrow.active = false;
                if (currentMode == 0) leftModeArrow.active = false;
            }
        }
	}



	/// <summary>
	/// Ends a key capture: navigation returns three frames after the binding is written.
	/// </summary>
	public virtual IEnumerator WeirdToo() {
		yield return null;
		yield return null;
		yield return null;
		shouldUpdate = true;
	
	}
	/// <summary>
	/// Runs the action of whichever button is selected 0.4 seconds later, not necessarily the one
	/// selected when the wait began.
	/// </summary>
	public  virtual IEnumerator ButtonActionDelayed() {
		float tada = Time.time;


		while (Time.time - tada < .4f) yield return null;

		ButtonAction (thisButton.myGO.name);
	}


    /// <summary>
    /// Each frame either captures a key, handles navigation, or does neither. Outside a game, the
    /// volume bars are refreshed every frame whichever input state is active.
    /// </summary>
    public virtual void Update() {
        if (controlUpdate) {
			if (Input.anyKeyDown) {
				// Returns 0 for keys outside its list, so such a press leaves capture running and
				// it waits for another key.
				thisKeycode = WorstFunctionEver();

				if (thisKeycode != (KeyCode)0) {
					// Accepts a key bound nowhere, or the key already stored under bindKey, so
					// entering the same binding again works; a key bound to any other action is
					// refused.
					if (Validation(thisKeycode) || PlayerPrefs.GetString(bindKey) == "" + thisKeycode) {

						controlUpdate = false;
						thisGroup.buttons[currentButton].refText.Write (""+thisKeycode);
						PlayerPrefs.SetString (bindKey, "" + thisKeycode);

                        // Refreshed because the binding just saved may be p1dash, the activation
                        // key.
                        p1Start = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("p1dash"));
                        Mitarix_SoundGod.instance.Request(Camera.main.transform, buttonClick, UnityEngine.Random.Range(1, 1.2f), 1);

                        // ButtonAction moved the selector to the refText; this puts it back on the
                        // button.
                        var p = thisButton.myT.position.y;

                        var v = selectorT.position;

                        v.y = p;

                        selectorT.position = v;


						StartCoroutine (WeirdToo ());

                    } else {
						// controlUpdate stays true, so the next key press is tried again.
						thisGroup.buttons[currentButton].refText.Write ("TAKEN");
					}
				}
			}
		

		} else if (shouldUpdate) {
			// GetKey and the axis fire every frame while held. The mode sliders throttle
			// themselves through ControlsInterval, but the volume sliders do not, so holding right
			// raises a volume by 0.01 per frame, from 0 to 1 in 100 frames.
			if (Input.GetKey(KeyCode.RightArrow) || Input.GetAxis("Horizontal") > .8f) { 
				if (thisButton.slider) StartCoroutine( ButtonSlide (thisButton.myGO.name, 1));
			} else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetAxis("Horizontal") < -.8f) {
				if (thisButton.slider) StartCoroutine( ButtonSlide (thisButton.myGO.name, -1));

			} else if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetAxis("Vertical") > .8f) { // DOWN 
				if (currentButton < nButtons - 1)  {
					currentButton++;
                    while (thisGroup.buttons[currentButton].locked && currentButton < nButtons - 1) currentButton ++;
                }
				else currentButton = 0;

				// If the skip ended on a locked button at an end, jump to the other end. With four
				// buttons and index 3 locked, moving down from 2 stops on 3, which is locked and
				// last, so the selection becomes 0.
				if (thisGroup.buttons [currentButton].locked) {
					if (currentButton == nButtons - 1) currentButton = 0;
					else if (currentButton == 0) currentButton = nButtons - 1;
				}


				// Played from the previously selected button's position, since thisButton changes
				// only in SelectButton below.
				Mitarix_SoundGod.instance.Request (thisButton.myT, buttonSelect, UnityEngine.Random.Range(1,1.2f), .6f);
                
				
				
				
				SelectButton(thisGroup.buttons[currentButton]);
                // Both branches clear shouldUpdate, so the next move waits for the interval.
                if (!inGame) StartCoroutine(ControlsInterval());
                else StartCoroutine(WeirdControlsInterval());
            } else if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetAxis("Vertical") < -.8f) { // UP    

                
                // Mirror of the down move: skip locked buttons toward 0 and wrap from 0 to the
                // last index.
                if (currentButton > 0) {
                    currentButton--;
                    while (thisGroup.buttons[currentButton].locked && currentButton > 0) currentButton--;
                }
                else currentButton = nButtons - 1;


                // Same end correction as for down: a locked button at 0 sends the selection to the
                // last index, and a locked last button sends it to 0.
                if (thisGroup.buttons[currentButton].locked) {
                    if (currentButton == nButtons - 1) currentButton = 0;
                    else if (currentButton == 0) currentButton = nButtons - 1;
                }



                Mitarix_SoundGod.instance.Request (thisButton.myT, buttonSelect, UnityEngine.Random.Range(1,1.2f), .6f);
				SelectButton(thisGroup.buttons[currentButton]);
                if (!inGame) StartCoroutine(ControlsInterval());
                else StartCoroutine(WeirdControlsInterval());
            }


            else if (Input.GetKeyDown(p1Start)) { // DASH runs the selected button, as a click does
                // Checked only after the four directions, so the dash key is ignored in a frame
                // that also has a direction input.
                if (!inGame) StartCoroutine(ControlsInterval());
                else StartCoroutine(WeirdControlsInterval());
                StartCoroutine(ButtonActionDelayed());
            }

            else if (Input.GetMouseButtonDown(0)) {  // MOUSE


                // Distance uses x and y only, ignoring z, and locked buttons are never candidates.
                // Ties keep the lower index, because only a strictly smaller distance replaces the
                // best.
                Vector3 mp = cinemaCamera.ScreenToWorldPoint(Input.mousePosition);
                Vector2 mp2D = new Vector2(mp.x, mp.y);
                int index = -1;
                float dist = 0;

                
                for (int i = 0; i < thisGroup.buttons.Length; i ++) {
                    
                    if (thisGroup.buttons [i].locked) {
                        continue;
                    }
                    
                    Vector3 bp = thisGroup.buttons[i].transform.position;
                    float d = Vector2.Distance(mp2D, new Vector2(bp.x, bp.y));

                    if (index == -1 || d < dist) {
                        index = i;
                        dist = d;
                    }

                }

                // index stays -1 only when every button is locked, and then the click does
                // nothing.
                if (index != -1) {
                    currentButton = index;
                    Mitarix_SoundGod.instance.Request (thisButton.myT, buttonSelect, UnityEngine.Random.Range(1,1.2f), .6f);
                    SelectButton(thisGroup.buttons[currentButton]);
                    if (!inGame) StartCoroutine(ControlsInterval());
                    else StartCoroutine(WeirdControlsInterval());

                    // A click both selects the nearest button and, after the delay, runs its
                    // action.
                    if (!controlUpdate) StartCoroutine(ButtonActionDelayed());
                }

            }
        }

        // Volume values run from 0 to 1, so a bar at full volume has an x scale of 1 and shrinks
        // to 0 at zero volume.
        if (!inGame) {

            float sv = sfxVolume;

            Vector3 sx = sfxBar.localScale;
            sx.x = sv;
            sfxBar.localScale = sx;


            float mv = musicVolume;

            Vector3 mx = musicBar.localScale;
            mx.x = mv;
            musicBar.localScale = mx;

        }
	}
	/// <summary>
	/// Dispatches on the selected button's GameObject name; names not listed do nothing. Menu
	/// changes go through ChangeMenu, so the new group appears only once AnimationChange runs.
	/// </summary>
	public virtual void ButtonAction(string s){
		switch (s) {
		case "arena" :
			Mitarix_SoundGod.instance.Request (Camera.main.transform, buttonClick, UnityEngine.Random.Range(1,1.2f), 1);
            // arena saves coop and versus as 0, and versus saves both as 1, before opening their
            // groups.
            PlayerPrefs.SetInt ("coop", 0);
            PlayerPrefs.SetInt("versus", 0);
            ChangeMenu (1);
			break;
		case "options" :
			Mitarix_SoundGod.instance.Request (Camera.main.transform, buttonClick, UnityEngine.Random.Range(1,1.2f), 1);
			ChangeMenu (2);
			break;
        case "versus":
            Mitarix_SoundGod.instance.Request(Camera.main.transform, buttonClick, UnityEngine.Random.Range(1, 1.2f), 1);
            PlayerPrefs.SetInt("coop", 1);

            PlayerPrefs.SetInt("versus", 1);

            ChangeMenu (4);
			break;

		case "mode" :
			// Confirming a slider moves the selection to the button after it in the array.
			currentButton ++;
			Mitarix_SoundGod.instance.Request (Camera.main.transform, buttonClick, UnityEngine.Random.Range(1,1.2f), 1);
			SelectButton(thisGroup.buttons[currentButton]);
			break;

		case "versus2" :
			currentButton ++;
			Mitarix_SoundGod.instance.Request (Camera.main.transform, buttonClick, UnityEngine.Random.Range(1,1.2f), 1);
			SelectButton(thisGroup.buttons[currentButton]);
			break;
		case "normal" :
			// The selected mode is saved both as its name and as its index; the last mode loads
			// Game 2 and every other mode loads Game. Unlike most actions, no click sound is
			// requested here.
			PlayerPrefs.SetString ("currentMode", gameModeNames [currentMode]);
			PlayerPrefs.SetInt ("currentLevel", currentMode);
			PlayerPrefs.SetString ("currentDifficulty", "normal");	
			if (currentMode == gameModeNames.Length - 1) StartCoroutine(WaitForButtonUpAndLoad ("Game 2"));
			else StartCoroutine(WaitForButtonUpAndLoad ("Game"));
			break;
		case "insane" :
			PlayerPrefs.SetString ("currentMode", gameModeNames [currentMode]);
			PlayerPrefs.SetInt ("currentLevel", currentMode);
			PlayerPrefs.SetString ("currentDifficulty", "insane");	
			// Insane turns a coop value of 0 into 1, so after this branch coop is never 0; any
			// other value is kept.
			if (PlayerPrefs.GetInt ("coop") == 0) PlayerPrefs.SetInt ("coop", 1);
			if (currentMode == gameModeNames.Length - 1) StartCoroutine(WaitForButtonUpAndLoad ("Game 2"));
			else StartCoroutine(WaitForButtonUpAndLoad ("Game"));
			break;
		case "back":
			Mitarix_SoundGod.instance.Request (Camera.main.transform, buttonClick, UnityEngine.Random.Range(1,1.2f), 1);
			// Skipped when the group's previous is the group itself, so a top-level group's back
			// button does nothing.
			if (currentMenu != previousMenu) ChangeMenu(previousMenu);
			break;
		case "p1":
			Mitarix_SoundGod.instance.Request (Camera.main.transform, buttonClick, UnityEngine.Random.Range(1,1.2f), 1);
			modifier = 1;
            ChangeMenu(3);
            // groups[3] is told the player number directly, as well as through modifier.
            groups[3].Controls(1);
            break;
		case "p2":
			Mitarix_SoundGod.instance.Request (Camera.main.transform, buttonClick, UnityEngine.Random.Range(1,1.2f), 1);
			modifier = 2;
            ChangeMenu (3);
            groups[3].Controls(2);
            break;
		case "UP" :
            Mitarix_SoundGod.instance.Request (Camera.main.transform, buttonClick, UnityEngine.Random.Range(1,1.2f), 1);

            // With modifier 1 this gives p1up, one of the key names Validation checks; the other
            // direction buttons build p1down, p1left, p1right and p1dash the same way.
            bindKey = "p" + modifier + "up";


            // The selector moves to the text that will show the new key; Update moves it back once
            // a key is accepted.
            var p = thisButton.refText.transform.position.y;

            var v = selectorT.position;

            v.y = p;

            selectorT.position = v;

            thisButton.refText.Write("PRESS KEY");
            // Navigation is blocked at once; ControlsWait switches on capture after its delay.
            shouldUpdate = false;
            StartCoroutine(ControlsWait());
            break;
        case "DOWN":
            Mitarix_SoundGod.instance.Request (Camera.main.transform, buttonClick, UnityEngine.Random.Range(1,1.2f), 1);
            bindKey = "p" + modifier + "down";

            p = thisButton.refText.transform.position.y;

            v = selectorT.position;

            v.y = p;

            selectorT.position = v;

            thisButton.refText.Write("PRESS KEY");
            shouldUpdate = false;
            StartCoroutine(ControlsWait());
            break;
        case "LEFT":
            Mitarix_SoundGod.instance.Request (Camera.main.transform, buttonClick, UnityEngine.Random.Range(1,1.2f), 1);
            bindKey = "p" + modifier + "left";

            p = thisButton.refText.transform.position.y;

            v = selectorT.position;

            v.y = p;

            selectorT.position = v;

            thisButton.refText.Write("PRESS KEY");
            shouldUpdate = false;
            StartCoroutine(ControlsWait());
            break;
        case "RIGHT":
            Mitarix_SoundGod.instance.Request (Camera.main.transform, buttonClick, UnityEngine.Random.Range(1,1.2f), 1);
            bindKey = "p" + modifier + "right";

            p = thisButton.refText.transform.position.y;

            v = selectorT.position;

            v.y = p;

            selectorT.position = v;


            thisButton.refText.Write("PRESS KEY");
            shouldUpdate = false;
            StartCoroutine(ControlsWait());
            break;
        case "DASH":
            Mitarix_SoundGod.instance.Request (Camera.main.transform, buttonClick, UnityEngine.Random.Range(1,1.2f), 1);
            bindKey = "p" + modifier + "dash";

            p = thisButton.refText.transform.position.y;

            v = selectorT.position;

            v.y = p;

            selectorT.position = v;


            thisButton.refText.Write("PRESS KEY");
            shouldUpdate = false;
            StartCoroutine(ControlsWait());
            break;
        
		}
	}

	/// <summary>
	/// Despite returning IEnumerator this has no yield, so its body runs to the end as soon as it
	/// is called. That includes calls made as the argument of StartCoroutine, which then receives
	/// an empty enumerator. A positive i steps right, and anything else steps left.
	/// </summary>
	public  virtual IEnumerator ButtonSlide(string s, int i){
		
		switch (s) {
		// versus2 steps the same currentMode as the mode button but shows versus names and
		// sprites. At an end nothing changes and no sound plays.
		case "versus2" :
			rightModeArrow.active = true;
			leftModeArrow.active = true;

			// Throttles navigation, so a held direction moves one step per 0.3 seconds.
			StartCoroutine (ControlsInterval ());
			if (i > 0) {
				if (currentMode < nModes - 1) {
					currentMode ++;
					thisButton.myText.Write (versusModeNames [currentMode]);
					insaneButton.MyStart();
					versusSprite.sprite = versusModeSprites [currentMode];
					Mitarix_SoundGod.instance.Request (thisButton.myT, buttonSelect, UnityEngine.Random.Range(1,1.2f), .6f);
				}
			} else {
				if (currentMode > 0) {
					currentMode --;
					thisButton.myText.Write (versusModeNames [currentMode]);
					insaneButton.MyStart();
					versusSprite.sprite = versusModeSprites [currentMode];
					Mitarix_SoundGod.instance.Request (thisButton.myT, buttonSelect, UnityEngine.Random.Range(1,1.2f), .6f);
				}
			}

		
			if (currentMode == nModes - 1) rightModeArrow.active = false;
			if (currentMode == 0) leftModeArrow.active = false;

			// Copies the right arrow's clip time onto the left arrow, so both animations run in
			// step.
			leftModeArrow.GetComponent<Animation>()[leftModeArrow.GetComponent<Animation>().clip.name].time = rightModeArrow.GetComponent<Animation>()[rightModeArrow.GetComponent<Animation>().clip.name].time;

			break;
		case "mode" :
			// Both arrows are shown first and hidden again below at an end, since an earlier step
			// may have hidden one.
			rightModeArrow.active = true;
			leftModeArrow.active = true;

			StartCoroutine (ControlsInterval ());
			if (i > 0){
				if (currentMode < nModes - 1) {
					currentMode ++;
                    // Shows a one-based number before the name: index 2 gives 3. followed by the
                    // third name.
                    thisButton.myText.Write(currentMode + 1 + ". " + gameModeNames [currentMode]);
                    insaneButton.MyStart();
                    modeSprite.sprite = gameModeSprites [currentMode];
					Mitarix_SoundGod.instance.Request (thisButton.myT, buttonSelect, UnityEngine.Random.Range(1,1.2f), .6f);
				}
			}
			else {
				if (currentMode > 0) {
					currentMode --;
                    thisButton.myText.Write(currentMode + 1 + ". " + gameModeNames [currentMode]);
                    insaneButton.MyStart();
                    modeSprite.sprite = gameModeSprites [currentMode];
					Mitarix_SoundGod.instance.Request (thisButton.myT, buttonSelect, UnityEngine.Random.Range(1,1.2f), .6f);
				}
			}
			if (currentMode == nModes - 1) rightModeArrow.active = false;
			if (currentMode == 0) leftModeArrow.active = false;

			leftModeArrow.GetComponent<Animation>()[leftModeArrow.GetComponent<Animation>().clip.name].time = rightModeArrow.GetComponent<Animation>()[rightModeArrow.GetComponent<Animation>().clip.name].time;
			break;

        case "sfx":
            // Each call moves 0.01 and clamps to the 0 to 1 range, so 0.995 plus 0.01 becomes 1.
            if (i < 0) sfxVolume = Mathf.Max(0, sfxVolume - .01f);
            else sfxVolume = Mathf.Min(1, sfxVolume + .01f);
            // Saved on every step, so the value persists in PlayerPrefs for later scenes and
            // sessions.
            PlayerPrefs.SetFloat("sfxvolume", sfxVolume);
            break;

        case "music":
            if (i < 0) musicVolume = Mathf.Max(0, musicVolume - .01f);
            else musicVolume = Mathf.Min(1, musicVolume + .01f);
            PlayerPrefs.SetFloat("musicvolume", musicVolume);
            break;
        }

		return Enumerable.Empty<object>().GetEnumerator();
	}



	/// <summary>
	/// Only records the target group and plays this object's animation; the group switch happens
	/// when AnimationChange is called.
	/// </summary>
	public virtual void ChangeMenu (int i){
		change = i;
		myGO.GetComponent<Animation> ().Play ();
	}

	/// <summary>
	/// Opens the group stored by ChangeMenu, then hides the arrow at the current end of the mode
	/// range. Because of the else, only the right arrow is hidden when there is a single mode.
	/// </summary>
	public virtual void AnimationChange(){
		NewGroup (change);

        if (currentMode == nModes - 1) rightModeArrow.active = false;
        else if (currentMode == 0) leftModeArrow.active = false;
	}

	/// <summary>
	/// Scans a fixed list of keys in order and returns the first one pressed this frame, or 0 when
	/// none is. Keys not in the list, such as Shift, Control or mouse buttons, give 0. If two
	/// listed keys go down in the same frame the earlier one in the list wins, so Backspace beats
	/// any letter.
	/// </summary>
	public virtual KeyCode WorstFunctionEver(){
		KeyCode thing;
		if (Input.GetKeyDown (KeyCode.Backspace)) thing = KeyCode.Backspace;
		else if (Input.GetKeyDown (KeyCode.Delete)) thing = KeyCode.Delete;
		else if (Input.GetKeyDown (KeyCode.Return)) thing = KeyCode.Return;
		else if (Input.GetKeyDown (KeyCode.Pause)) thing = KeyCode.Pause;
		else if (Input.GetKeyDown (KeyCode.Space)) thing = KeyCode.Space;
		else if (Input.GetKeyDown (KeyCode.Keypad0)) thing = KeyCode.Keypad0;
		else if (Input.GetKeyDown (KeyCode.Keypad1)) thing = KeyCode.Keypad1;
		else if (Input.GetKeyDown (KeyCode.Keypad2)) thing = KeyCode.Keypad2;
		else if (Input.GetKeyDown (KeyCode.Keypad3)) thing = KeyCode.Keypad3;
		else if (Input.GetKeyDown (KeyCode.Keypad4)) thing = KeyCode.Keypad4;
		else if (Input.GetKeyDown (KeyCode.Keypad5)) thing = KeyCode.Keypad5;
		else if (Input.GetKeyDown (KeyCode.Keypad6)) thing = KeyCode.Keypad6;
		else if (Input.GetKeyDown (KeyCode.Keypad7)) thing = KeyCode.Keypad7;
		else if (Input.GetKeyDown (KeyCode.Keypad8)) thing = KeyCode.Keypad8;
		else if (Input.GetKeyDown (KeyCode.Keypad9)) thing = KeyCode.Keypad9;
		else if (Input.GetKeyDown (KeyCode.KeypadPeriod)) thing = KeyCode.KeypadPeriod;
		else if (Input.GetKeyDown (KeyCode.KeypadDivide)) thing = KeyCode.KeypadDivide;
		else if (Input.GetKeyDown (KeyCode.KeypadMultiply)) thing = KeyCode.KeypadMultiply;
		else if (Input.GetKeyDown (KeyCode.KeypadMinus)) thing = KeyCode.KeypadMinus;
		else if (Input.GetKeyDown (KeyCode.KeypadPlus)) thing = KeyCode.KeypadPlus;
		else if (Input.GetKeyDown (KeyCode.KeypadEnter)) thing = KeyCode.KeypadEnter;
		else if (Input.GetKeyDown (KeyCode.KeypadEquals)) thing = KeyCode.KeypadEquals;
		else if (Input.GetKeyDown (KeyCode.UpArrow)) thing = KeyCode.UpArrow;
		else if (Input.GetKeyDown (KeyCode.DownArrow)) thing = KeyCode.DownArrow;
		else if (Input.GetKeyDown (KeyCode.RightArrow)) thing = KeyCode.RightArrow;
		else if (Input.GetKeyDown (KeyCode.LeftArrow)) thing = KeyCode.LeftArrow;
		else if (Input.GetKeyDown (KeyCode.Insert)) thing = KeyCode.Insert;
		else if (Input.GetKeyDown (KeyCode.Home)) thing = KeyCode.Home;
		else if (Input.GetKeyDown (KeyCode.End)) thing = KeyCode.End;
		else if (Input.GetKeyDown (KeyCode.PageUp)) thing = KeyCode.PageUp;
		else if (Input.GetKeyDown (KeyCode.PageDown)) thing = KeyCode.PageDown;
		else if (Input.GetKeyDown (KeyCode.F1)) thing = KeyCode.F1;
		else if (Input.GetKeyDown (KeyCode.F2)) thing = KeyCode.F2;
		else if (Input.GetKeyDown (KeyCode.F3)) thing = KeyCode.F3;
		else if (Input.GetKeyDown (KeyCode.F4)) thing = KeyCode.F4;
		else if (Input.GetKeyDown (KeyCode.F5)) thing = KeyCode.F5;
		else if (Input.GetKeyDown (KeyCode.F6)) thing = KeyCode.F6;
		else if (Input.GetKeyDown (KeyCode.F7)) thing = KeyCode.F7;
		else if (Input.GetKeyDown (KeyCode.F8)) thing = KeyCode.F8;
		else if (Input.GetKeyDown (KeyCode.F9)) thing = KeyCode.F9;
		else if (Input.GetKeyDown (KeyCode.F10)) thing = KeyCode.F10;
		else if (Input.GetKeyDown (KeyCode.F11)) thing = KeyCode.F11;
		else if (Input.GetKeyDown (KeyCode.F12)) thing = KeyCode.F12;
		else if (Input.GetKeyDown (KeyCode.F13)) thing = KeyCode.F13;
		else if (Input.GetKeyDown (KeyCode.F14)) thing = KeyCode.F14;
		else if (Input.GetKeyDown (KeyCode.F15)) thing = KeyCode.F15;
		else if (Input.GetKeyDown (KeyCode.Alpha0)) thing = KeyCode.Alpha0;
		else if (Input.GetKeyDown (KeyCode.Alpha1)) thing = KeyCode.Alpha1;
		else if (Input.GetKeyDown (KeyCode.Alpha2)) thing = KeyCode.Alpha2;
		else if (Input.GetKeyDown (KeyCode.Alpha3)) thing = KeyCode.Alpha3;
		else if (Input.GetKeyDown (KeyCode.Alpha4)) thing = KeyCode.Alpha4;
		else if (Input.GetKeyDown (KeyCode.Alpha5)) thing = KeyCode.Alpha5;
		else if (Input.GetKeyDown (KeyCode.Alpha6)) thing = KeyCode.Alpha6;
		else if (Input.GetKeyDown (KeyCode.Alpha7)) thing = KeyCode.Alpha7;
		else if (Input.GetKeyDown (KeyCode.Alpha8)) thing = KeyCode.Alpha8;
		else if (Input.GetKeyDown (KeyCode.Alpha9)) thing = KeyCode.Alpha9;
		else if (Input.GetKeyDown (KeyCode.Exclaim)) thing = KeyCode.Exclaim;
		else if (Input.GetKeyDown (KeyCode.DoubleQuote)) thing = KeyCode.DoubleQuote;
		else if (Input.GetKeyDown (KeyCode.Hash)) thing = KeyCode.Hash;
		else if (Input.GetKeyDown (KeyCode.Dollar)) thing = KeyCode.Dollar;
		else if (Input.GetKeyDown (KeyCode.Ampersand)) thing = KeyCode.Ampersand;
		else if (Input.GetKeyDown (KeyCode.Quote)) thing = KeyCode.Quote;
		else if (Input.GetKeyDown (KeyCode.LeftParen)) thing = KeyCode.LeftParen;
		else if (Input.GetKeyDown (KeyCode.RightParen)) thing = KeyCode.RightParen;
		else if (Input.GetKeyDown (KeyCode.Asterisk)) thing = KeyCode.Asterisk;
		else if (Input.GetKeyDown (KeyCode.Plus)) thing = KeyCode.Plus;
		else if (Input.GetKeyDown (KeyCode.Comma)) thing = KeyCode.Comma;
		else if (Input.GetKeyDown (KeyCode.Minus)) thing = KeyCode.Minus;
		else if (Input.GetKeyDown (KeyCode.Period)) thing = KeyCode.Period;
		else if (Input.GetKeyDown (KeyCode.Slash)) thing = KeyCode.Slash;
		else if (Input.GetKeyDown (KeyCode.Colon)) thing = KeyCode.Colon;
		else if (Input.GetKeyDown (KeyCode.Semicolon)) thing = KeyCode.Semicolon;
		else if (Input.GetKeyDown (KeyCode.Less)) thing = KeyCode.Less;
		else if (Input.GetKeyDown (KeyCode.Equals)) thing = KeyCode.Equals;
		else if (Input.GetKeyDown (KeyCode.Greater)) thing = KeyCode.Greater;
		else if (Input.GetKeyDown (KeyCode.Question)) thing = KeyCode.Question;
		else if (Input.GetKeyDown (KeyCode.At)) thing = KeyCode.At;
		else if (Input.GetKeyDown (KeyCode.LeftBracket)) thing = KeyCode.LeftBracket;
		else if (Input.GetKeyDown (KeyCode.Backslash)) thing = KeyCode.Backslash;
		else if (Input.GetKeyDown (KeyCode.RightBracket)) thing = KeyCode.RightBracket;
		else if (Input.GetKeyDown (KeyCode.Caret)) thing = KeyCode.Caret;
		else if (Input.GetKeyDown (KeyCode.Underscore)) thing = KeyCode.Underscore;
		else if (Input.GetKeyDown (KeyCode.BackQuote)) thing = KeyCode.BackQuote;
		else if (Input.GetKeyDown (KeyCode.A)) thing = KeyCode.A;
		else if (Input.GetKeyDown (KeyCode.B)) thing = KeyCode.B;
		else if (Input.GetKeyDown (KeyCode.C)) thing = KeyCode.C;
		else if (Input.GetKeyDown (KeyCode.D)) thing = KeyCode.D;
		else if (Input.GetKeyDown (KeyCode.E)) thing = KeyCode.E;
		else if (Input.GetKeyDown (KeyCode.F)) thing = KeyCode.F;
		else if (Input.GetKeyDown (KeyCode.G)) thing = KeyCode.G;
		else if (Input.GetKeyDown (KeyCode.H)) thing = KeyCode.H;
		else if (Input.GetKeyDown (KeyCode.I)) thing = KeyCode.I;
		else if (Input.GetKeyDown (KeyCode.J)) thing = KeyCode.J;
		else if (Input.GetKeyDown (KeyCode.K)) thing = KeyCode.K;
		else if (Input.GetKeyDown (KeyCode.L)) thing = KeyCode.L;
		else if (Input.GetKeyDown (KeyCode.M)) thing = KeyCode.M;
		else if (Input.GetKeyDown (KeyCode.N)) thing = KeyCode.N;
		else if (Input.GetKeyDown (KeyCode.O)) thing = KeyCode.O;
		else if (Input.GetKeyDown (KeyCode.P)) thing = KeyCode.P;
		else if (Input.GetKeyDown (KeyCode.Q)) thing = KeyCode.Q;
		else if (Input.GetKeyDown (KeyCode.R)) thing = KeyCode.R;
		else if (Input.GetKeyDown (KeyCode.S)) thing = KeyCode.S;
		else if (Input.GetKeyDown (KeyCode.T)) thing = KeyCode.T;
		else if (Input.GetKeyDown (KeyCode.U)) thing = KeyCode.U;
		else if (Input.GetKeyDown (KeyCode.V)) thing = KeyCode.V;
		else if (Input.GetKeyDown (KeyCode.W)) thing = KeyCode.W;
		else if (Input.GetKeyDown (KeyCode.X)) thing = KeyCode.X;
		else if (Input.GetKeyDown (KeyCode.Y)) thing = KeyCode.Y;
		else if (Input.GetKeyDown (KeyCode.Z)) thing = KeyCode.Z;
		else if (Input.GetKeyDown (KeyCode.JoystickButton0)) thing = KeyCode.JoystickButton0;
		else if (Input.GetKeyDown (KeyCode.JoystickButton1)) thing = KeyCode.JoystickButton1;
		else if (Input.GetKeyDown (KeyCode.JoystickButton2)) thing = KeyCode.JoystickButton2;
		else if (Input.GetKeyDown (KeyCode.JoystickButton3)) thing = KeyCode.JoystickButton3;
		else if (Input.GetKeyDown (KeyCode.JoystickButton4)) thing = KeyCode.JoystickButton4;
		else if (Input.GetKeyDown (KeyCode.JoystickButton5)) thing = KeyCode.JoystickButton5;
		else if (Input.GetKeyDown (KeyCode.JoystickButton6)) thing = KeyCode.JoystickButton6;
		else if (Input.GetKeyDown (KeyCode.JoystickButton7)) thing = KeyCode.JoystickButton7;
		else if (Input.GetKeyDown (KeyCode.JoystickButton8)) thing = KeyCode.JoystickButton8;
		else if (Input.GetKeyDown (KeyCode.JoystickButton9)) thing = KeyCode.JoystickButton9;
		else if (Input.GetKeyDown (KeyCode.JoystickButton10)) thing = KeyCode.JoystickButton10;
		else if (Input.GetKeyDown (KeyCode.JoystickButton11)) thing = KeyCode.JoystickButton11;
		else if (Input.GetKeyDown (KeyCode.JoystickButton12)) thing = KeyCode.JoystickButton12;
		else if (Input.GetKeyDown (KeyCode.JoystickButton13)) thing = KeyCode.JoystickButton13;
		else if (Input.GetKeyDown (KeyCode.JoystickButton14)) thing = KeyCode.JoystickButton14;
		else if (Input.GetKeyDown (KeyCode.JoystickButton15)) thing = KeyCode.JoystickButton15;
		else if (Input.GetKeyDown (KeyCode.JoystickButton16)) thing = KeyCode.JoystickButton16;
		else if (Input.GetKeyDown (KeyCode.JoystickButton17)) thing = KeyCode.JoystickButton17;
		else if (Input.GetKeyDown (KeyCode.JoystickButton18)) thing = KeyCode.JoystickButton18;
		else if (Input.GetKeyDown (KeyCode.JoystickButton19)) thing = KeyCode.JoystickButton19;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button0)) thing = KeyCode.Joystick1Button0;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button1)) thing = KeyCode.Joystick1Button1;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button2)) thing = KeyCode.Joystick1Button2;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button3)) thing = KeyCode.Joystick1Button3;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button4)) thing = KeyCode.Joystick1Button4;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button5)) thing = KeyCode.Joystick1Button5;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button6)) thing = KeyCode.Joystick1Button6;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button7)) thing = KeyCode.Joystick1Button7;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button8)) thing = KeyCode.Joystick1Button8;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button9)) thing = KeyCode.Joystick1Button9;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button10)) thing = KeyCode.Joystick1Button10;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button11)) thing = KeyCode.Joystick1Button11;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button12)) thing = KeyCode.Joystick1Button12;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button13)) thing = KeyCode.Joystick1Button13;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button14)) thing = KeyCode.Joystick1Button14;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button15)) thing = KeyCode.Joystick1Button15;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button16)) thing = KeyCode.Joystick1Button16;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button17)) thing = KeyCode.Joystick1Button17;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button18)) thing = KeyCode.Joystick1Button18;
		else if (Input.GetKeyDown (KeyCode.Joystick1Button19)) thing = KeyCode.Joystick1Button19;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button0)) thing = KeyCode.Joystick2Button0;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button1)) thing = KeyCode.Joystick2Button1;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button2)) thing = KeyCode.Joystick2Button2;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button3)) thing = KeyCode.Joystick2Button3;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button4)) thing = KeyCode.Joystick2Button4;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button5)) thing = KeyCode.Joystick2Button5;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button6)) thing = KeyCode.Joystick2Button6;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button7)) thing = KeyCode.Joystick2Button7;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button8)) thing = KeyCode.Joystick2Button8;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button9)) thing = KeyCode.Joystick2Button9;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button10)) thing = KeyCode.Joystick2Button10;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button11)) thing = KeyCode.Joystick2Button11;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button12)) thing = KeyCode.Joystick2Button12;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button13)) thing = KeyCode.Joystick2Button13;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button14)) thing = KeyCode.Joystick2Button14;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button15)) thing = KeyCode.Joystick2Button15;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button16)) thing = KeyCode.Joystick2Button16;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button17)) thing = KeyCode.Joystick2Button17;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button18)) thing = KeyCode.Joystick2Button18;
		else if (Input.GetKeyDown (KeyCode.Joystick2Button19)) thing = KeyCode.Joystick2Button19;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button0)) thing = KeyCode.Joystick3Button0;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button1)) thing = KeyCode.Joystick3Button1;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button2)) thing = KeyCode.Joystick3Button2;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button3)) thing = KeyCode.Joystick3Button3;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button4)) thing = KeyCode.Joystick3Button4;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button5)) thing = KeyCode.Joystick3Button5;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button6)) thing = KeyCode.Joystick3Button6;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button7)) thing = KeyCode.Joystick3Button7;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button8)) thing = KeyCode.Joystick3Button8;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button9)) thing = KeyCode.Joystick3Button9;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button10)) thing = KeyCode.Joystick3Button10;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button11)) thing = KeyCode.Joystick3Button11;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button12)) thing = KeyCode.Joystick3Button12;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button13)) thing = KeyCode.Joystick3Button13;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button14)) thing = KeyCode.Joystick3Button14;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button15)) thing = KeyCode.Joystick3Button15;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button16)) thing = KeyCode.Joystick3Button16;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button17)) thing = KeyCode.Joystick3Button17;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button18)) thing = KeyCode.Joystick3Button18;
		else if (Input.GetKeyDown (KeyCode.Joystick3Button19)) thing = KeyCode.Joystick3Button19;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button0)) thing = KeyCode.Joystick4Button0;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button1)) thing = KeyCode.Joystick4Button1;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button2)) thing = KeyCode.Joystick4Button2;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button3)) thing = KeyCode.Joystick4Button3;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button4)) thing = KeyCode.Joystick4Button4;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button5)) thing = KeyCode.Joystick4Button5;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button6)) thing = KeyCode.Joystick4Button6;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button7)) thing = KeyCode.Joystick4Button7;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button8)) thing = KeyCode.Joystick4Button8;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button9)) thing = KeyCode.Joystick4Button9;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button10)) thing = KeyCode.Joystick4Button10;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button11)) thing = KeyCode.Joystick4Button11;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button12)) thing = KeyCode.Joystick4Button12;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button13)) thing = KeyCode.Joystick4Button13;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button14)) thing = KeyCode.Joystick4Button14;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button15)) thing = KeyCode.Joystick4Button15;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button16)) thing = KeyCode.Joystick4Button16;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button17)) thing = KeyCode.Joystick4Button17;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button18)) thing = KeyCode.Joystick4Button18;
		else if (Input.GetKeyDown (KeyCode.Joystick4Button19)) thing = KeyCode.Joystick4Button19;
		else thing = 0;

		return thing;
	}
}
