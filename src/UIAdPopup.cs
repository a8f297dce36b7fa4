/*
 * Handles one rewarded-ad dialog whose behaviour depends on type. Confirmation moves on to the
 * caching wait, and thank-you closes. The caching wait checks every frame for a cached ad; once
 * one exists, it swaps to the factoring wait and shows the ad.
 */
using UnityEngine;

public class UIAdPopup : MonoBehaviour {
    public AdPopupType type;

    public void OnClickYes() {
        switch (type) {
            case AdPopupType.AdConfirmation:
                UIAdPopupsMgr.Instance.HideAll();
                UIAdPopupsMgr.Instance.Show(AdPopupType.AdWaitCaching);
                break;
            case AdPopupType.AdThankYou:
                UIAdPopupsMgr.Instance.HideAll();
                break;
            case AdPopupType.AdWaitCaching:
            case AdPopupType.AdWaitFactoring:
                // The wait popups have no yes action, so reaching this case is only logged as an
                // error.
                Debug.LogError("this should not be done!");
                break;
            default:
                break;
        }
    }

    public void OnClose() {
        UIAdPopupsMgr.Instance.HideAll();
    }

    void Update() {
        switch (this.type) {
            case AdPopupType.AdWaitCaching:
                // All popups are hidden and the factoring wait is shown before the ad starts, so
                // the ad opens over the new popup.
                if (AdMgr.HasRewardedAdUnit()) {    //ad has been cached
                    UIAdPopupsMgr.Instance.HideAll();
                    UIAdPopupsMgr.Instance.Show(AdPopupType.AdWaitFactoring);

                    AdMgr.OnShowRewardedAdUnit(RewardedAdType.Boostx2);
                }

                break;
            default:
                break;
        }
    }
}
