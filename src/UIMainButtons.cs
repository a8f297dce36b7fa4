/*
 * Controls the main screen's ready badges and opening tutorials. On enable, it shows the first of
 * three opening tutorials not yet passed. Each frame, it sets the manager, upgrade and investor
 * badges from the profile. It also raises the hire-managers tutorial once a manager is affordable
 * while the main screen is active.
 */
using UnityEngine;

public class UIMainButtons : MonoBehaviour
{
    public UISprite UnlocksReadySprite;
    public UISprite UpgradeReadySprite;
    public UISprite ManagerReadySprite;
    public UISprite InvestorsReadySprite;
    public UISprite StoreReadySprite;


    /// <summary>
    /// Start hides all five badges, but Update re-shows only three, so the unlocks and store badges
    /// stay hidden.
    /// </summary>
    void Start()
    {
        UnlocksReadySprite.gameObject.SetActive(false);
        UpgradeReadySprite.gameObject.SetActive(false);
        ManagerReadySprite.gameObject.SetActive(false);
        InvestorsReadySprite.gameObject.SetActive(false);
        StoreReadySprite.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // The else-if chain shows at most one opening tutorial per enable, always the earliest one
        // not yet passed.
        if (!MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial01_Click))
        {
            UITutorialMgr.Instance.ShowTutorial(TutorialType.Tutorial01_Click);
        }
        else if (!MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial02_LevelUp))
        {
            UITutorialMgr.Instance.ShowTutorial(TutorialType.Tutorial02_LevelUp);
        }
        else if (!MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial03_KeepGoing))
        {
            UITutorialMgr.Instance.ShowTutorial(TutorialType.Tutorial03_KeepGoing);
        }
    }

    void Update()
    {
        // The showing check keeps the tutorial from being hidden and re-shown on every frame once
        // it is up.
        if(MyProfile.Instance.CanBuyManager() && ScreensListener.Instance.mainGO.activeInHierarchy && !MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial05_HireManagers) 
            && !UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial05_HireManagers)) {
            UITutorialMgr.Instance.HideAll();
            UITutorialMgr.Instance.ShowTutorial(TutorialType.Tutorial05_HireManagers);
        }

        ManagerReadySprite.gameObject.SetActive(MyProfile.Instance.CanBuyManager());
        UpgradeReadySprite.gameObject.SetActive(MyProfile.Instance.CanBuyUpgrade());
        // The investors badge appears as soon as any angels are gained this session.
        InvestorsReadySprite.gameObject.SetActive(MyProfile.Instance.GetAngelsInSession() > 0);
    }
}
