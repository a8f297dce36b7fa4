/*
 * Drives a menu button on the main portrait screen and a "something ready" indicator sprite. When
 * the button is enabled, it shows the first of the first three tutorials that the profile has not
 * passed. Every frame it may bring up the hire-managers tutorial, and it decides whether the
 * button is usable. It also shows the indicator whenever the profile can buy a manager, can buy an
 * upgrade or has angels pending in the session.
 */
using UnityEngine;

public class UIMainPortraitMenuButton : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// The indicator starts hidden; from the first Update on, it is set from the profile every
		// frame.
		SomethingReadySprite.gameObject.SetActive(false); }
	void OnEnable() {
		// The tutorials are checked in order, so only the earliest unpassed one appears; e.g. with
		// Tutorial01 passed and Tutorial02 not, Tutorial02 shows and Tutorial03 waits.
		if(!MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial01_Click))
			UITutorialMgr.Instance.ShowTutorial(TutorialType.Tutorial01_Click);
		else if(!MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial02_LevelUp))
			UITutorialMgr.Instance.ShowTutorial(TutorialType.Tutorial02_LevelUp);
		else if(!MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial03_KeepGoing))
			UITutorialMgr.Instance.ShowTutorial(TutorialType.Tutorial03_KeepGoing);
	}
	void Update()
	{	
		// The IsShowingTutorial test stops this from hiding and reshowing every frame once the
		// tutorial is up, and HideAll first clears any other tutorial so the hire tutorial
		// replaces it.
		if(MyProfile.Instance.CanBuyManager() && ScreensListener.Instance.mainGO.activeInHierarchy && !MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial05_HireManagers) && !UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial05_HireManagers))
			{
				UITutorialMgr.Instance.HideAll();
				UITutorialMgr.Instance.ShowTutorial(TutorialType.Tutorial05_HireManagers);
			}
		// Tutorial05 is not in the list below, so the button stays usable while the hire-managers
		// tutorial is showing.
		bool menuEnabled = true;
		// The button is disabled while any listed tutorial is showing.
		if(UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial01_Click) || 
		   UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial02_LevelUp) || 
		   UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial03_KeepGoing) || 
		   UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial04_Diversify) ||
		   UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial06_GoLegit) || 
		   UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial07_WatchAds))
			menuEnabled = false;

		if(menuEnabled)
		{
			portraitMenuButton.isEnabled = true;
			portraitMenuLabel.effectStyle = UILabel.Effect.Outline;
		}
		else
		{
			portraitMenuButton.isEnabled = false;
			portraitMenuLabel.effectStyle = UILabel.Effect.None;
		}

		bool somethingReady = false;
		
		bool canBuyManager = MyProfile.Instance.CanBuyManager();
		bool canBuyUpgrade = MyProfile.Instance.CanBuyUpgrade();
		bool hasAngelsInSession = MyProfile.Instance.GetAngelsInSession() > 0;
			
		// Any one of the three conditions is enough to light the indicator.
		somethingReady = canBuyManager || canBuyUpgrade || hasAngelsInSession;
		
		SomethingReadySprite.gameObject.SetActive(somethingReady);
    }
	
	public UISprite SomethingReadySprite;
	
	public UIButton portraitMenuButton;
	public UILabel portraitMenuLabel;
}
