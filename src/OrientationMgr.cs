/*
 * Works out the orientation every frame by comparing screen width with height. When it changes,
 * calls OnOrientationChange on every object under the listed screens and then asks ScreensListener
 * to refresh.
 */
using UnityEngine;

public class OrientationMgr : MonoBehaviour {

	private MyOrientation orientation;

	[SerializeField]
	private GameObject[] screens;

	public static OrientationMgr Instance = null;

	public MyOrientation CurrentOrientation {
		get {
			return orientation;
		}
	}

	void Awake() {
		Instance = this;
	}

	void Update() {
		UpdateOrientation();
	}

	private void UpdateOrientation() {
		// A square screen counts as portrait. In landscape, the request to close the portrait menu
		// is sent every frame, not only when the orientation changes.
		if (Screen.width > Screen.height) {
			OnOrientationChange(MyOrientation.Landscape);
			ScreensListener.Instance.OnCloseMenuPortrait();
		}
		else {
			OnOrientationChange(MyOrientation.Portrait);
		}
	}

	private void OnOrientationChange(MyOrientation newOrientation) {
		// Repeated calls with the same orientation return here, so the broadcast and refresh run
		// once per change.
		if (orientation == newOrientation) {
			return;
		}

		orientation = newOrientation;

		for (int i = 0; i < screens.Length; i++) {
			screens[i].BroadcastMessage("OnOrientationChange", SendMessageOptions.DontRequireReceiver);
		}

		ScreensListener.Instance.RefreshScreens();
	}
}
