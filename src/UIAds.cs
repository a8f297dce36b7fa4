/*
 * Shows, every frame, either the remaining ad bonus time or a tap prompt, plus the size of the
 * bonus. A click opens the no-ads popup when an ad cannot be shown, or else the ad confirmation.
 */
using UnityEngine;

public class UIAds : MonoBehaviour {
    [SerializeField]
    private UILabel timerLabel;

    [SerializeField]
    private UILabel bonusLabel;



    void Update() {
        UpdateTimer();
        UpdateBonus();
    }

    void UpdateTimer() {
        if (MyProfile.Instance.GetAdBonusRemainingTime().TotalSeconds > 0) {
            timerLabel.text = MyProfile.Instance.GetAdBonusRemainingTimeStr();
        } else {
            timerLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Tap Here");
        }
    }

    void UpdateBonus() {
        // The multiplier is truncated to int, and only an exact 4 picks the x4 text; any other
        // value, such as 3.9 becoming 3, shows x2.
        if ((int)MyProfile.Instance.GetAdBonusMultiplier() == 4) {
            bonusLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Ad/Bonusx4");
        } else {
            bonusLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Ad/Bonusx2");
        }
    }















    public void OnClick() {
        // Failing any one of the three readiness checks opens the no-ads popup instead of the
        // confirmation.
        if (!SupersonicMgr.Instance.isRewardedVideoInitialized || !Supersonic.Agent.isRewardedVideoAvailable() || !AdMgr.HasRewardedAdUnit()) {
            ScreensListener.Instance.OnOpenPopup(PopupType.NoAds);
        } else {
            ScreensListener.Instance.OnOpenAdPopup(AdPopupType.AdConfirmation);

            // Reaching the confirmation marks the watch-ads tutorial as passed and hides
            // tutorials; this happens only the first time.
            if (!MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial07_WatchAds)) {
                MyProfile.Instance.SetPassedTutorial(TutorialType.Tutorial07_WatchAds);
                UITutorialMgr.Instance.HideAll();
            }
        }
    }
}
