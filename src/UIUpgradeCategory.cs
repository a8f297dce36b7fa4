/*
 * Category tab: a click tells UpgradesMgr to switch to this tab's upgrade list.
 */
using UnityEngine;

public class UIUpgradeCategory : MonoBehaviour {

	public Enums.UpgradeListType upgradeListType;

	void OnClick() {
		UpgradesMgr.Instance.OnChangeCategory(upgradeListType);
	}
}
