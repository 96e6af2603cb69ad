/*
 * Runs a main menu in which one panel group at a time counts as the current one. OnEnable hides
 * every group and picks the platform main group from `PlatformsManagersSwitcher.steamEnabled`. It
 * shows that group and records it as current. Each switch method hides the current group, stores
 * the next one and plays the menu's Animation, but it does not show the new group; only
 * `activateCurrentGroup` does that. Update maps Escape or the Rewired "UICancel" button to backing
 * out of the current group. The leaderboard and achievement calls go to Steam or to the Play Games
 * services manager, by the same flag.
 */
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;

public class MainMenuController : MonoBehaviour
{
    public GameObject mainGroup;

    public GameObject androidMainGroup;

    public GameObject macMainGroup;

    public GameObject windowsMainGroup;

    public GameObject windowsMobileMainGroup;

    public GameObject optionsGroup;

    public GameObject desktopControlsGroup;

    public GameObject appleTVControlsGroup;

    public GameObject mobileControlsGroup;

    public GameObject levelSelectGroup;

    public GameObject steamRankingGroup;

    public GameObject exitConfirmationGroup;

    private GameObject platformMainGroup;

    private GameObject currentActiveGroup;

    private Animation anim;

    private Rewired.Player rewiredPlayer;

    public virtual void OnEnable()
    {
        // Each switch plays this Animation, and Update ignores cancel while it is still playing.
        anim = (Animation)gameObject.GetComponent(typeof(Animation));
        mainGroup.SetActive(false);
        androidMainGroup.SetActive(false);
        macMainGroup.SetActive(false);
        windowsMainGroup.SetActive(false);
        windowsMobileMainGroup.SetActive(false);
        steamRankingGroup.SetActive(false);
        rewiredPlayer = ReInput.players.GetPlayer(0);
        // The group picked here is the one `switchToMainGroup` and Update treat as "main" from
        // then on.
        if (PlatformsManagersSwitcher.steamEnabled)
        {
            platformMainGroup = mainGroup;
        }
        else
        {
            platformMainGroup = androidMainGroup;
        }
        platformMainGroup.SetActive(true);
        optionsGroup.SetActive(false);
        desktopControlsGroup.SetActive(false);
        appleTVControlsGroup.SetActive(false);
        mobileControlsGroup.SetActive(false);
        levelSelectGroup.SetActive(false);
        exitConfirmationGroup.SetActive(false);
        // After enabling, only the platform main group is visible and it is current, so a first
        // cancel opens the exit confirmation.
        currentActiveGroup = platformMainGroup;
    }

    public virtual void switchToLevelSelectGroup()
    {
        // The old group is hidden at once, but the new one stays invisible until
        // `activateCurrentGroup` runs. Each `switchTo` method follows this pattern.
        currentActiveGroup.SetActive(false);
        currentActiveGroup = levelSelectGroup;
        anim.Play();
    }

    /// <summary>
    /// This shows whichever group the most recent switch stored in `currentActiveGroup`.
    /// </summary>
    public virtual void activateCurrentGroup()
    {
        currentActiveGroup.SetActive(true);
    }

    public virtual void switchToMainGroup()
    {
        currentActiveGroup.SetActive(false);
        currentActiveGroup = platformMainGroup;
        anim.Play();
    }

    public virtual void switchToOptionsGroup()
    {
        currentActiveGroup.SetActive(false);
        currentActiveGroup = optionsGroup;
        anim.Play();
    }

    public virtual void switchToSteamRankingGroup()
    {
        currentActiveGroup.SetActive(false);
        currentActiveGroup = steamRankingGroup;
        anim.Play();
    }

    public virtual void switchToExitConfirmationGroup()
    {
        currentActiveGroup.SetActive(false);
        currentActiveGroup = exitConfirmationGroup;
        anim.Play();
    }

    public virtual void switchToControlsGroup()
    {
        currentActiveGroup.SetActive(false);
        // The same flag as in OnEnable picks the desktop or the mobile controls panel.
        // `appleTVControlsGroup` is never chosen.
        if (PlatformsManagersSwitcher.steamEnabled)
        {
            currentActiveGroup = desktopControlsGroup;
        }
        else
        {
            currentActiveGroup = mobileControlsGroup;
        }
        anim.Play();
    }

    public virtual void openLeaderboard()
    {
        // With Steam, the in-menu ranking panel opens through the normal switch path. Otherwise
        // the Play Games services manager shows its leaderboards.
        if (PlatformsManagersSwitcher.steamEnabled)
        {
            switchToSteamRankingGroup();
        }
        else
        {
            EpicFlailPlayGameServicesManager.instance.showLeaderboards();
        }
    }

    public virtual void openAchievements()
    {
        if (PlatformsManagersSwitcher.steamEnabled)
        {
            EpicFlailSteamManager.instance.showUserAchievementsSteamOverlay();
        }
        else
        {
            EpicFlailPlayGameServicesManager.instance.showAchievements();
        }
    }

    public virtual void quitGame()
    {
        Application.Quit();
    }

    public virtual void Update()
    {
        // Cancel does nothing mid-animation, so a transition can't be interrupted. From the main
        // group it opens the exit confirmation. From any other group, including the exit
        // confirmation, it returns to main.
        if (Input.GetKeyDown(KeyCode.Escape) || rewiredPlayer.GetButtonDown("UICancel"))
        {
            if (!anim.isPlaying)
            {
                if (currentActiveGroup == platformMainGroup)
                {
                    switchToExitConfirmationGroup();
                }
                else
                {
                    switchToMainGroup();
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
