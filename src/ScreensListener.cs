/*
 * Singleton that opens and closes the game's screens and popups by activating and deactivating
 * GameObjects. Awake sets the starting layout. Start then runs the unlocks, upgrades and managers
 * screens for one frame before hiding them, and only after that does RefreshScreens do anything.
 * The Escape key and CloseTopScreen use GetScreensList to close the active panel with the highest
 * depth, and they bring back the main screen once no store, upgrades, managers or investors screen
 * is left. The open methods hide the portrait menu and the main screen and may start first-visit
 * tutorials. OnOpenPopup chooses which popup buttons to show for each PopupType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreensListener : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last ScreensListener to wake is the one other code reaches through
    /// Instance.
    /// </summary>
    public static ScreensListener Instance = null;

    [Header("Debug")]
    public bool testWelcome = false;

    [Header("Screens")]
    public GameObject mainGO;
    [SerializeField]
    private GameObject welcomeBackGO;
    [SerializeField]
    private GameObject connectionGO;
    [SerializeField]
    private GameObject profileGO;
    [SerializeField]
    private GameObject unlocksGO;
    [SerializeField]
    private GameObject upgradesGO;
    [SerializeField]
    private GameObject managersGO;
    [SerializeField]
    private GameObject investorsGO;
    [SerializeField]
    private GameObject storeGO;
    [SerializeField]
    private GameObject goldGO;
    [SerializeField]
    private GameObject popupGO;
    [SerializeField]
    private GameObject achievementPopupGO;

    [SerializeField]
    private GameObject popupYES;
    [SerializeField]
    private GameObject popupNO;
    [SerializeField]
    private GameObject popupOK;
    [SerializeField]
    private GameObject menuPortaitGO;
    [SerializeField]
    private GameObject blackFadeGO;

    [Header("Containers")]
    public GameObject popupsContainerGO;
    public GameObject adPopupContainerGO;
    public GameObject tutorialContainerGO;

    [Header("Buttons")]
    [SerializeField]
    private GameObject watchAdsBtnGO;
    [SerializeField]
    private GameObject offerwallBtnGO;

    /***********************
     * Internal
    /**********************/
    bool initialized = false;
    /// <summary>
    /// Set by OnOpenStoreShortcut and cleared in CloseTopScreen when the main screen returns. While
    /// it is set, closing the store does not reopen the portrait menu.
    /// </summary>
    bool usedStoreShortcut = false;

    /// <summary>
    /// Static, so the last message passed to OnOpenErrorPopup is shared by all instances and kept
    /// until the next error replaces it.
    /// </summary>
    public static string errorStr;



	void Awake () 
    {
        Instance = this;

        mainGO.SetActive(true);

        welcomeBackGO.SetActive(false);
        profileGO.SetActive(false);
        // Unlocks starts active and blackFadeGO is turned on, while every other screen starts
        // hidden.
        unlocksGO.SetActive(true);     
        upgradesGO.SetActive(false);
        managersGO.SetActive(false);
        investorsGO.SetActive(false);
        storeGO.SetActive(false);
        goldGO.SetActive(false);
		popupGO.SetActive (false);
        menuPortaitGO.SetActive(false);
        blackFadeGO.SetActive(true);
        achievementPopupGO.SetActive(false);

        popupsContainerGO.SetActive(true);
        adPopupContainerGO.SetActive(true);
        tutorialContainerGO.SetActive(true);

    }

    /// <summary>
    /// Activating the three screens makes Unity run their Awake and OnEnable code. They are hidden
    /// again after the frame end. initialized is set only after that, so RefreshScreens calls made
    /// earlier are ignored.
    /// </summary>
    IEnumerator Start()
    {
        unlocksGO.SetActive(true);
        upgradesGO.SetActive(true);
        managersGO.SetActive(true);

        yield return new WaitForEndOfFrame();

        unlocksGO.SetActive(false);
        upgradesGO.SetActive(false);
        managersGO.SetActive(false);

        initialized = true;
	}
    public void RefreshScreens()
    {
        if (!initialized) return;
        StartCoroutine("DelayedRefresh");
    }

    /// <summary>
    /// Turns off every listed screen that is currently active and, after the frame end, turns them
    /// back on, so OnEnable handlers on them and their children run again. A screen that becomes
    /// active during that frame is not in the list and is left alone.
    /// </summary>
    IEnumerator DelayedRefresh()
    {

        List<GameObject> reactivateList = new List<GameObject>();

        // activeInHierarchy is used, so a screen under an inactive parent counts as hidden and is
        // not toggled.
        if (mainGO.activeInHierarchy) reactivateList.Add(mainGO);
        if (welcomeBackGO.activeInHierarchy) reactivateList.Add(welcomeBackGO);
        if (profileGO.activeInHierarchy) reactivateList.Add(profileGO);
        if (unlocksGO.activeInHierarchy) reactivateList.Add(unlocksGO);
        if (upgradesGO.activeInHierarchy) reactivateList.Add(upgradesGO);
        if (managersGO.activeInHierarchy) reactivateList.Add(managersGO);
        if (investorsGO.activeInHierarchy) reactivateList.Add(investorsGO);
        if (storeGO.activeInHierarchy) reactivateList.Add(storeGO);
        if (goldGO.activeInHierarchy) reactivateList.Add(goldGO);
        if (popupGO.activeInHierarchy) reactivateList.Add(popupGO);

        if (reactivateList.Count == 0)
        {
            Debug.Log("nothing to refresh?");
            yield break;
        }

        foreach (GameObject go in reactivateList)
        {
            go.SetActive(false);
        }

        yield return new WaitForEndOfFrame();

        foreach (GameObject go in reactivateList)
        {
            go.SetActive(true);
        }
    }

    void Update()
    {
        // Escape, which Unity also reports for the Android back button, first dismisses the
        // investor or unlocks tutorial. Otherwise it closes the top screen, and it quits the
        // application only when no screen from GetScreensList is active.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (UITutorialMgr.Instance.IsShowingTutorial(TutorialType.TutorialXX_Investors01) ||
                UITutorialMgr.Instance.IsShowingTutorial(TutorialType.TutorialXX_Investors02) ||
                UITutorialMgr.Instance.IsShowingTutorial(TutorialType.TutorialXX_Unlocks))
            {
                UITutorial.Instance.OnClick();
            }
            else if (IsShowingScreen())
            {
                CloseTopScreen();
            }
            else
            {
                Application.Quit();
            }
        }

        // Every frame the main screen is hidden, any of the seven numbered main-screen tutorials
        // that are still showing are hidden.
        if(!mainGO.activeInHierarchy)
        {
            //tutorials which are NOT in the closed containers
            if (UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial01_Click)) UITutorialMgr.Instance.HideTutorial(TutorialType.Tutorial01_Click);
            if (UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial02_LevelUp)) UITutorialMgr.Instance.HideTutorial(TutorialType.Tutorial02_LevelUp);
            if (UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial03_KeepGoing)) UITutorialMgr.Instance.HideTutorial(TutorialType.Tutorial03_KeepGoing);
            if (UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial04_Diversify)) UITutorialMgr.Instance.HideTutorial(TutorialType.Tutorial04_Diversify);
            if (UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial05_HireManagers)) UITutorialMgr.Instance.HideTutorial(TutorialType.Tutorial05_HireManagers);
            if (UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial06_GoLegit)) UITutorialMgr.Instance.HideTutorial(TutorialType.Tutorial06_GoLegit);
            if (UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial07_WatchAds)) UITutorialMgr.Instance.HideTutorial(TutorialType.Tutorial07_WatchAds);
        }
    }



    /// <summary>
    /// Builds a new list on each call: ten fixed screens, then every ad popup from UIAdPopupsMgr.
    /// mainGO and connectionGO are not in it, so nothing that goes through this list checks, closes
    /// or hides them. Callers use each entry's gameObject, so every listed object needs a UIPanel
    /// component.
    /// </summary>
    public List<UIPanel> GetScreensList()
    {
        List<UIPanel> screens = new List<UIPanel>();
        screens.Add(welcomeBackGO.GetComponent<UIPanel>());
        screens.Add(profileGO.GetComponent<UIPanel>());
        screens.Add(unlocksGO.GetComponent<UIPanel>());
        screens.Add(upgradesGO.GetComponent<UIPanel>());
        screens.Add(managersGO.GetComponent<UIPanel>());
        screens.Add(investorsGO.GetComponent<UIPanel>());
        screens.Add(storeGO.GetComponent<UIPanel>());
        screens.Add(goldGO.GetComponent<UIPanel>());
        screens.Add(popupGO.GetComponent<UIPanel>());
        screens.Add(menuPortaitGO.GetComponent<UIPanel>());

        for (int i = 0; i < UIAdPopupsMgr.Instance.adPopups.Length; i++)
        {
            screens.Add(UIAdPopupsMgr.Instance.adPopups[i].GetComponent<UIPanel>());
        }

        return screens;
    }

    /// <summary>
    /// Used before the welcome and connection screens so that only those remain visible, together
    /// with anything not in the list.
    /// </summary>
    void HideAllScreens()
    {
        List<UIPanel> screens = GetScreensList();
        for (int i = 0; i < screens.Count; i++)
        {
            if (screens[i].gameObject.activeInHierarchy)
            {
                screens[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The result decides whether Escape closes a screen or quits the application.
    /// </summary>
    public bool IsShowingScreen()
    {
        List<UIPanel> screens = GetScreensList();
        for (int i = 0; i < screens.Count; i++)
        {
            if (screens[i].gameObject.activeInHierarchy)
            {
                return true;
            }
        }

        return false;

    }

    public void CloseTopScreen()
    {
        List<UIPanel> screens = GetScreensList();

        // Chooses the active panel with the greatest depth. Because the comparison is strict, a
        // tie keeps the panel that comes first in the list. For example, if profile is at depth 5
        // and popup at depth 10, the popup is closed. A panel at depth -9999 or lower is never
        // chosen.
        int maxDepth = -9999;
        UIPanel topScreen = null;

        for (int i = 0; i < screens.Count; i++)
        {
            if (screens[i].gameObject.activeInHierarchy && maxDepth < screens[i].depth)
            {
                maxDepth = screens[i].depth;
                topScreen = screens[i];
            }
        }

        if (topScreen != null)
        {
            // Closing gold goes back to the store. Since the store is then active, the main screen
            // is not restored.
            if(topScreen.gameObject == goldGO)
            {
                storeGO.SetActive(true);
            }

            topScreen.gameObject.SetActive(false);

            // Only these four screens keep the main screen hidden after a close. Profile, unlocks
            // or an open popup do not.
            if (!storeGO.activeInHierarchy &&
                !upgradesGO.activeInHierarchy &&
                !managersGO.activeInHierarchy &&
                !investorsGO.activeInHierarchy)
            {
                mainGO.SetActive(true);

                // In portrait, closing one of the menu screens reopens the portrait menu. The
                // store is excluded when it was opened through the shortcut. Because && binds
                // tighter than ||, the shortcut flag applies only to the store.
                if (OrientationMgr.Instance.CurrentOrientation == MyOrientation.Portrait)
                {
                    if (topScreen.gameObject == Instance.unlocksGO ||
                        topScreen.gameObject == Instance.upgradesGO ||
                        topScreen.gameObject == Instance.managersGO ||
                        topScreen.gameObject == Instance.investorsGO ||
                        topScreen.gameObject == Instance.storeGO && !usedStoreShortcut)
                    {
                        Instance.OnOpenMenuPortrait();
                    }
                }

                // Cleared whenever the main screen returns, whichever screen was closed.
                usedStoreShortcut = false;
            }
        }
    }

    public void OnOpenWelcome()
    {
        HideAllScreens();
        mainGO.SetActive(false);

        welcomeBackGO.SetActive(true);
    }

    public void OnOpenProfile()
    {
        // Each open method hides the portrait menu first, so the menu is never left over the
        // screen it opened.
        OnCloseMenuPortrait();

        mainGO.SetActive(false);

        profileGO.SetActive(true);
    }

    public void OnOpenUnlocks()
    {
        OnCloseMenuPortrait();

        // The unlocks tutorial shows, replacing any other tutorial, until MyProfile records it as
        // passed.
        if (!MyProfile.Instance.HasPassedTutorial(TutorialType.TutorialXX_Unlocks))
        {
            UITutorialMgr.Instance.HideAll();
            UITutorialMgr.Instance.ShowTutorial(TutorialType.TutorialXX_Unlocks);
        }

        mainGO.SetActive(false);
        unlocksGO.SetActive(true);
    }

    public void OnOpenUpgrades()
    {
        OnCloseMenuPortrait();

        mainGO.SetActive(false);
        upgradesGO.SetActive(true);
    }

    public void OnOpenManagers()
    {
        OnCloseMenuPortrait();

        mainGO.SetActive(false);
        managersGO.SetActive(true);
    }

    public void OnOpenInvestors()
    {
        OnCloseMenuPortrait();

        // The investor tutorial has two steps, and each opening shows at most one of them. The
        // first step repeats until it is passed, then the second step until it is passed.
        if (!MyProfile.Instance.HasPassedTutorial(TutorialType.TutorialXX_Investors01))
        {
            UITutorialMgr.Instance.HideAll();
            UITutorialMgr.Instance.ShowTutorial(TutorialType.TutorialXX_Investors01);
        } else if(!MyProfile.Instance.HasPassedTutorial(TutorialType.TutorialXX_Investors02))
        {
            UITutorialMgr.Instance.HideAll();
            UITutorialMgr.Instance.ShowTutorial(TutorialType.TutorialXX_Investors02);
        }

        mainGO.SetActive(false);
        investorsGO.SetActive(true);
    }

    public void OnOpenStoreShortcut()
    {
        // Must be set before OnOpenStore, because CloseTopScreen reads it when the store closes.
        usedStoreShortcut = true;
        OnOpenStore();
    }

    public void OnOpenStore()
    {
        OnCloseMenuPortrait();

        mainGO.SetActive(false);
        storeGO.SetActive(true);
    }

    public void OnOpenGold()
    {
        OnCloseMenuPortrait();

        mainGO.SetActive(false);
        // Hiding the store lets CloseTopScreen reopen it when gold is closed.
        storeGO.SetActive(false);
        goldGO.SetActive(true);

    }

    public void OnOpenErrorPopup(string err)
    {
        errorStr = err;
        OnOpenPopup(PopupType.Error);
    }

    public void OnOpenPopup(PopupType type)
    {
        // A restart request becomes the no-godfathers variant, which shows only OK, when MyProfile
        // reports zero angels in the session.
        if(type == PopupType.RestartSession && MyProfile.Instance.GetAngelsInSession() == 0)
        {
            type = PopupType.RestartSession_NoGodfathers;
        }

        UIPopup popup = popupGO.GetComponent<UIPopup>();

        // The type is set before the popup is deactivated and reactivated, so it is enabled again
        // with the new type in place even if it was already open.
        popup.type = type;

        // Force update
        popupGO.SetActive(false);
        popupGO.SetActive(true);

        // Seven informational types show only the OK button. Every other type, including
        // RestartSession, shows YES and NO.
        bool isYesNo = true;
        if (type == PopupType.RestartSession_NoGodfathers ||
            type == PopupType.OfferWallReward ||
            type == PopupType.NoAds ||
            type == PopupType.NoEarn ||
            type == PopupType.Rate ||
            type == PopupType.NoOfferwall ||
            type == PopupType.Error)
        {
            isYesNo = false;
        }

        popupNO.SetActive(isYesNo);
        popupYES.SetActive(isYesNo);
        popupOK.SetActive(!isYesNo);
    }

    public void OnOpenAdPopup(AdPopupType type)
    {
        UIAdPopupsMgr.Instance.Show(type);
    }

    public void OnCloseWelcome()
    {
        welcomeBackGO.SetActive(false);
    }

    /// <summary>
    /// Closing the connection screen always leads on to the welcome screen.
    /// </summary>
    public void OnCLoseConnection()
    {
        connectionGO.SetActive(false);
        OnOpenWelcome();
    }

    public void OnOpenConnection()
    {
        // Hides every listed screen and the main screen before showing connectionGO, which is not
        // part of that list.
        HideAllScreens();
        mainGO.SetActive(false);
        connectionGO.SetActive(true);
    }

    public void OnClosePopup()
    {
        UIPopup popup = popupGO.GetComponent<UIPopup>();

        if (popup.type == PopupType.Rate)
        {
            // Set Rated => Popup won't show up again
            MyProfile.Instance.SetRated();
        }

        popupGO.SetActive(false);

    }

    public void OnCloseAllAdPopups()
    {
        UIAdPopupsMgr.Instance.HideAll();
    }

    public void OnCloseUpgrades()
    {
        upgradesGO.SetActive(false);
    }

    public void OnOpenMenuPortrait()
    {
        // The portrait menu is one of the listed screens, so Escape and CloseTopScreen can close
        // it as well.
        menuPortaitGO.SetActive(true);
    }

    public void OnCloseMenuPortrait()
    {
        menuPortaitGO.SetActive(false);
    }

    public void ShowAchievementsPopup()
    {
        achievementPopupGO.SetActive(true);
    }

    public void HideAchievementsPopup()
    {
        achievementPopupGO.SetActive(false);
    }

    public void OnSellAllSharesAndRestart()
    {
        // Selling all shares only opens the restart confirmation popup. Nothing is sold or
        // restarted here.
        OnOpenPopup(PopupType.RestartSession);
    }

}
