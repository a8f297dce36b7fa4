/*
 * Keeps one popup per AdPopupType, indexed by the enum value. Show turns one on without hiding the
 * others. After an ad has been watched, whatever popup is showing is replaced by the thank-you
 * popup.
 */
using UnityEngine;

public class UIAdPopupsMgr : MonoBehaviour {

	public static int				NumAdPopups = System.Enum.GetValues(typeof(AdPopupType)).Length;

	public static UIAdPopupsMgr 	Instance;
	
	public UIAdPopup[] 				adPopups = new UIAdPopup[NumAdPopups];


	void Awake() {
		Instance = this;

		// Starting with all popups hidden means GetActiveAdPopup returns null until Show is
		// called.
		HideAll();
	}

	public void Show(AdPopupType type) {
		adPopups[(int)type].gameObject.SetActive(true);
	}

	public void HideAll() {
		for (int i = 0; i < NumAdPopups; i++) {
			adPopups[i].gameObject.SetActive(false);
		}
	}

	public UIAdPopup GetActiveAdPopup() {
		// Returns the first active popup in enum order, or null when none is active.
		for (int i = 0; i < NumAdPopups; i++) {
			if (adPopups[i].gameObject.activeInHierarchy) {
				return adPopups[i];
			}
		}

		return null;
	}

	public void OnAdViewed() {

		UIAdPopup activeAdPopup = GetActiveAdPopup();
		// Does nothing when no popup is open or the thank-you popup is already showing.
		if (activeAdPopup != null && activeAdPopup.type != AdPopupType.AdThankYou) {
			HideAll();
			Show(AdPopupType.AdThankYou);
		}
	}
}
