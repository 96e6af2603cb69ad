/*
 * Builds the objects of three scenes through the shared Build helpers: the managers scene, the UI
 * menu and the classic text-mesh menu. Managers fills the level archive from the static level
 * tables and places the platform managers under two parent objects, which are handed to a switcher
 * together with a flag. Menu and ClassicMenu both start music through Music, then create their
 * panel groups and pass each button a method of its controller, so a click calls that controller
 * directly. Group turns "name:label" strings into text-mesh buttons stacked down the screen. Every
 * hand-out of the static tables is a clone, so a component that changes its copy leaves the tables
 * unchanged for later sessions.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
	/// <summary>The managers scene and the two menus, as the editor would lay them out.</summary>
	public static class MenuScenes
	{
		/// <summary>
		/// LevelNames and KillsRequired are parallel by index, so entry i of one belongs with entry
		/// i of the other; both hold eight entries, and the sprite lists below follow the same
		/// order.
		/// </summary>
		public static readonly string[] LevelNames = { "INITIATUS", "CHAINUS", "DISLIKUS", "PLATFORMUS", "MINOTAURUS", "BUTCHERIUS", "ZIUS", "ETECETERUS" };
		public static readonly int[] KillsRequired = { 10, 15, 1, 20, 1, 25, 1, 30 };

		/// <summary>
		/// Both manager groups are built whatever steam is; the flag stored on the switcher is the
		/// only thing it changes.
		/// </summary>
		public static void Managers(bool steam)
		{
			LevelInfoArchive archive = Add<LevelInfoArchive>("LevelInfoArchive");
			// The clones keep the archive's arrays apart from the static tables, so later writes
			// to the archive cannot reach the next session.
			archive.levelNames = (string[])LevelNames.Clone();
			archive.levelKillsRequired = (int[])KillsRequired.Clone();
			Add<GameSceneManager>("GameSceneManager");
			PlatformsManagersSwitcher switcher = Add<PlatformsManagersSwitcher>("PlatformsManagersSwitcher");
			switcher.isSteam = steam;
			switcher.steamManagers = Obj("SteamManagers");
			Add<EpicFlailSteamManager>(switcher.steamManagers);
			switcher.nonSteamManagers = Obj("NonSteamManagers");
			Add<EpicFlailPlayGameServicesManager>(switcher.nonSteamManagers);
			Add<Prime31.EpicFlailGoogleIABManager>(switcher.nonSteamManagers);
			Add<EpicFlailAmazonBillingManager>(switcher.nonSteamManagers);
			Add<OfflineScoreService>("OfflineScoreService");
			Add<TizenIdsMapping>("TizenIdsMapping");
		}

		/// <summary>
		/// Starts a looping "theme" source at once at volume 0.8 and puts the AudioListener on a
		/// child "Ears" object, which music.ears points to. Both menus call this and ignore the
		/// returned component.
		/// </summary>
		public static Mitarix_Music Music(string name, bool menuVersion)
		{
			GameObject g = Obj(name);
			AudioSource source = Add<AudioSource>(g);
			source.clip = Clip("theme", 120);
			source.loop = true;
			source.volume = 0.8f;
			source.Play();
			Mitarix_Music music = Add<Mitarix_Music>(g);
			music.menuVersion = menuVersion;
			music.ears = Obj("Ears", g.transform);
			Add<AudioListener>(music.ears);
			return music;
		}

		public static void Menu()
		{
			Music("Music", true);
			Add<EventSystem>("EventSystem");
			// Every group below is made a direct child of the canvas, not of MainMenu; the
			// controller reaches each one only through the field it is stored in.
			Transform canvas = UI("Canvas", null).transform;
			GameObject menu = UI("MainMenu", canvas);
			Anim(menu, Clip("panelSwitch", 0.5f, false, "activateCurrentGroup", 0.25f));
			MainMenuController c = Add<MainMenuController>(menu);

			// All five main groups are created, but only mainGroup and androidMainGroup get
			// buttons in the loop below; the mac, windows and windows-mobile groups stay empty.
			c.mainGroup = UI("MainGroup", canvas);
			c.androidMainGroup = UI("AndroidMainGroup", canvas);
			c.macMainGroup = UI("MacMainGroup", canvas);
			c.windowsMainGroup = UI("WindowsMainGroup", canvas);
			c.windowsMobileMainGroup = UI("WindowsMobileMainGroup", canvas);
			// The desktop main group (Steam) and the mobile one hold the same buttons.
			foreach (GameObject group in new[] { c.mainGroup, c.androidMainGroup })
			{
				Transform main = group.transform;
				// The play button is made first so that the panel controller added next can take
				// it as the group's first selected object.
				Button play = NewButton("PlayButton", main, c.switchToLevelSelectGroup);
				Add<MenuPanelControllerBase>(group).firstSelected = play.gameObject;
				NewButton("OptionsButton", main, c.switchToOptionsGroup);
				NewButton("ControlsButton", main, c.switchToControlsGroup);
				NewButton("LeaderboardButton", main, c.openLeaderboard);
				NewButton("AchievementsButton", main, c.openAchievements);
				NewButton("ExitButton", main, c.switchToExitConfirmationGroup);
			}

			// In the confirmation panel, Yes calls quitGame and No goes back to the main group.
			c.exitConfirmationGroup = UI("ExitConfirmationGroup", canvas);
			Label("ExitQuestion", c.exitConfirmationGroup.transform, "EXIT THE GAME?");
			NewButton("YesButton", c.exitConfirmationGroup.transform, c.quitGame);
			NewButton("NoButton", c.exitConfirmationGroup.transform, c.switchToMainGroup);

			c.optionsGroup = UI("OptionsGroup", canvas);
			OptionsMenuController options = Add<OptionsMenuController>(c.optionsGroup);
			Transform o = c.optionsGroup.transform;
			options.twitterURL = "https://twitter.com/valmeria";
			options.facebookURL = "https://www.facebook.com/valmeria";
			// Only the two sound toggles get the trailing true argument; both are created without
			// a toggle group, so each can be on or off by itself.
			options.sfxToggle = NewToggle("SfxToggle", o, options.onSFXToggleChange, null, true);
			options.musicToggle = NewToggle("MusicToggle", o, options.onMusicToggleChange, null, true);
			options.controlsButton = NewButton("OptionsControlsButton", o, c.switchToControlsGroup);
			options.restorePurchaseButton = NewButton("RestorePurchaseButton", o, options.onRestorePurchasesClicked);
			NewButton("TwitterButton", o, options.onTwitterButtonClicked);
			NewButton("FacebookButton", o, options.onFacebookButtonClicked);
			NewButton("OptionsBack", o, c.switchToMainGroup);

			c.desktopControlsGroup = UI("DesktopControlsGroup", canvas);
			Label("DesktopControls", c.desktopControlsGroup.transform, "ARROWS MOVE - SPACE DASHES");
			NewButton("DesktopControlsBack", c.desktopControlsGroup.transform, c.switchToMainGroup);
			// The Apple TV controls group is created with no children and no controller.
			c.appleTVControlsGroup = UI("AppleTVControlsGroup", canvas);
			c.mobileControlsGroup = UI("MobileControlsGroup", canvas);
			MobileControlsMenuController mobile = Add<MobileControlsMenuController>(c.mobileControlsGroup);
			// One ToggleGroup is shared by the three control toggles, so turning one on turns the
			// others off; each change calls updateControls.
			ToggleGroup controlsChoice = Add<ToggleGroup>(c.mobileControlsGroup);
			mobile.fixedToggle = NewToggle("FixedToggle", c.mobileControlsGroup.transform, mobile.updateControls, controlsChoice);
			mobile.floatToggle = NewToggle("FloatToggle", c.mobileControlsGroup.transform, mobile.updateControls, controlsChoice);
			mobile.swipeToggle = NewToggle("SwipeToggle", c.mobileControlsGroup.transform, mobile.updateControls, controlsChoice);
			NewButton("MobileControlsBack", c.mobileControlsGroup.transform, c.switchToMainGroup);

			c.steamRankingGroup = UI("SteamRankingGroup", canvas);
			Label("RankingTitle", c.steamRankingGroup.transform, "RANKING");
			NewButton("RankingBack", c.steamRankingGroup.transform, c.switchToMainGroup);

			// This is the only UI group built with the extra 0, 0, false arguments.
			c.levelSelectGroup = UI("LevelSelectGroup", canvas, 0, 0, false);
			Transform ls = c.levelSelectGroup.transform;
			Add<SwipeControl>(c.levelSelectGroup);
			LevelSelectMenuController select = Add<LevelSelectMenuController>(c.levelSelectGroup);
			select.gameModeNames = (string[])LevelNames.Clone();
			// The sprite names follow the order of LevelNames, so index i in gameModeNames and in
			// gameModeSprites describes the same level.
			select.gameModeSprites = Sprites("initiatus", "chainus", "dislikus", "platformus", "minotaurus", "butcherius", "zius", "eteceterus");
			select.levelImage = Add<Image>(UI("LevelImage", ls));
			select.levelNameText = Label("LevelName", ls);
			select.letsFightButton = NewButton("LetsFightButton", ls, select.startLevel);
			// The fight label is a child of the fight button, not of the level-select group.
			select.letsFightText = Label("LetsFightText", select.letsFightButton.transform);
			select.bestScoreTitleText = Label("BestScoreTitle", ls);
			select.bestScoreText = Label("BestScore", ls);
			select.unlockLevelButton = NewButton("UnlockButton", ls, select.unlockLevelClicked);
			select.backButton = NewButton("LevelSelectBack", ls, c.switchToMainGroup);
			// The arrow buttons are not stored on the controller; they act only through the two
			// handlers they call.
			NewButton("LeftArrow", ls, select.leftArrowClicked);
			NewButton("RightArrow", ls, select.rightArrowClicked);
		}

		public static void ClassicMenu()
		{
			// The camera is orthographic with size 240; m.cinemaCamera picks it up again through
			// GetComponent below.
			GameObject cam = Obj("Main Camera", null, 0, 0);
			cam.tag = "MainCamera";
			Add<Camera>(cam).orthographicSize = 240;
			Music("Music", true);
			SoundGod(null);
			GameObject root = Obj("ClassicMenu");
			Anim(root, Clip("menuChange", 0.4f, false, "AnimationChange", 0.2f));
			Mitarix_MainMenu m = Add<Mitarix_MainMenu>(root);
			m.cinemaCamera = cam.GetComponent<Camera>();
			m.camMat = new Material(new Shader("Cinema"));
			m.selectorT = Obj("Selector", root.transform).transform;
			m.gameModeNames = (string[])LevelNames.Clone();
			m.gameModeSprites = Sprites("initiatus", "chainus", "dislikus", "platformus", "minotaurus", "butcherius", "zius", "eteceterus");
			// Eight versus names match the eight v1–v8 sprites by index, in the same way the level
			// names match their sprites.
			m.versusModeNames = new string[] { "ARENA", "CHAINS", "RUINS", "PLATFORMS", "MAZE", "BUTCHERY", "OLYMPUS", "EVERYWHERE" };
			m.versusModeSprites = Sprites("v1", "v2", "v3", "v4", "v5", "v6", "v7", "v8");
			m.modeSprite = NewSprite("ModeSprite", root.transform, "initiatus");
			m.versusSprite = NewSprite("VersusSprite", root.transform, "v1");
			m.rightModeArrow = Obj("RightModeArrow", root.transform);
			Anim(m.rightModeArrow, Clip("arrowPulse", 1, true));
			m.leftModeArrow = Obj("LeftModeArrow", root.transform);
			Anim(m.leftModeArrow, Clip("arrowPulse", 1, true));
			m.sfxBar = Obj("SfxBar", root.transform).transform;
			m.musicBar = Obj("MusicBar", root.transform).transform;
			m.buttonSelect = Clip("select");
			m.buttonClick = Clip("click");

			// previous is the index of the group that Back leads to: the controls group (3)
			// returns to options (2), and every other group returns to the main group (0).
			m.groups = new Mitarix_MenuGroup[5];
			m.groups[0] = Group(root, "MainMenuGroup", 0, "arena:ARENA", "options:OPTIONS", "versus:VERSUS");
			m.groups[1] = Group(root, "ModeGroup", 0, "mode:1. INITIATUS", "normal:NORMAL", "insane:INSANE", "back:BACK");
			m.groups[2] = Group(root, "OptionsMenuGroup", 0, "sfx:SFX", "music:MUSIC", "p1:PLAYER 1", "p2:PLAYER 2", "back:BACK");
			m.groups[3] = Group(root, "ControlsMenuGroup", 2, "UP:UP", "DOWN:DOWN", "LEFT:LEFT", "RIGHT:RIGHT", "DASH:DASH", "back:BACK");
			m.groups[4] = Group(root, "VersusGroup", 0, "versus2:ARENA", "normal:NORMAL", "back:BACK");
			// These flags mark the slider entries: the mode picker, SFX, MUSIC and the versus
			// arena picker.
			m.groups[1].buttons[0].slider = true;
			m.groups[2].buttons[0].slider = true;
			m.groups[2].buttons[1].slider = true;
			m.groups[4].buttons[0].slider = true;
			m.groups[3].controlsMenu = true;
			// i stops at 5, so UP through DASH each get a "<name>Key" text mesh placed at 100, -10
			// under their button, and the sixth entry, BACK, gets none.
			for (int i = 0; i < 5; i++)
				m.groups[3].buttons[i].refText = TextMeshLabel(m.groups[3].buttons[i].name + "Key", m.groups[3].buttons[i].transform, "", 100, -10);
			// Index 2 of the mode group is the "insane:INSANE" entry; its unlockString replaces
			// the empty one that Group gave it.
			m.insaneButton = m.groups[1].buttons[2];
			m.insaneButton.unlockString = "insane";
		}

		/// <summary>
		/// Each entry is split at ':' into the object name (parts[0]) and the shown label
		/// (parts[1]); an entry without ':' has no parts[1] and throws. Entry i sits at height 100
		/// - 40*i, so entries go down the screen at 100, 60, 20, -20, and so on.
		/// </summary>
		static Mitarix_MenuGroup Group(GameObject root, string name, int previous, params string[] buttons)
		{
			GameObject g = Obj(name, root.transform, 0, 0, false);
			Mitarix_MenuGroup group = Add<Mitarix_MenuGroup>(g);
			group.previous = previous;
			group.buttons = new Mitarix_Button[buttons.Length];
			for (int i = 0; i < buttons.Length; i++)
			{
				string[] parts = buttons[i].Split(':');
				Mitarix_Text text = TextMeshLabel(parts[0], g.transform, parts[1], 0, 100 - 40 * i);
				group.buttons[i] = Add<Mitarix_Button>(text.gameObject);
				group.buttons[i].unlockString = "";
			}
			return group;
		}

		/// <summary>
		/// Creates eight audio sources, each on its own child named Sound0 to Sound7, and collects
		/// them in allSources in that order.
		/// </summary>
		public static Mitarix_SoundGod SoundGod(Transform parent)
		{
			GameObject g = Obj("SoundGod", parent);
			Mitarix_SoundGod god = Add<Mitarix_SoundGod>(g);
			god.allSources = new AudioSource[8];
			for (int i = 0; i < 8; i++) god.allSources[i] = Add<AudioSource>("Sound" + i, g.transform);
			return god;
		}
	}
}
