/*
 * Welcome-back panel: each time it is enabled, it waits until the end of the frame and then fills
 * in the offline time and the accumulated profits from MyProfile.
 */
using UnityEngine;
using System.Collections;

public class UIWelcomeBack : MonoBehaviour {

	public UILabel timeFromLastSessionLabel;
	public UILabel acumProfitsLabel;

	void OnEnable() {
		StartCoroutine("DelayedUpdateLabels");
	}

	IEnumerator DelayedUpdateLabels() {
		yield return new WaitForEndOfFrame();
		
		timeFromLastSessionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Welcome/OfflineTime") + " " + MyProfile.Instance.GetTimeFromLastSessionStr();

		var acumProfitsCache = MyProfile.Instance.GetAcumulatedProfitsCacheForLabel();

		// The bracket codes are label color markup that shows the amount in green.
		acumProfitsLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Welcome/YouEarned") + "\n[00ff00]"
			+ Utils.GetFormattedNumber(acumProfitsCache, Enums.CurrencyType.Cash, true) + "[-]";
	}

}
