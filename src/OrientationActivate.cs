/*
 * Every frame, turns each listed object on or off using its portrait or landscape flag for the
 * orientation that OrientationMgr reports.
 */
using UnityEngine;

public class OrientationActivate : MonoBehaviour {

	[SerializeField]
	private ActivateInfo[]			activateInfos;

	void Update () {
		// An orientation other than these two leaves every object as it is.
		for (int i = 0; i < activateInfos.Length; i++) {
			if (OrientationMgr.Instance.CurrentOrientation == MyOrientation.Portrait) {
				activateInfos[i].go.SetActive(activateInfos[i].activatePortrait);
			}

			if (OrientationMgr.Instance.CurrentOrientation == MyOrientation.Landscape) {
				activateInfos[i].go.SetActive(activateInfos[i].activateLandscape);
			}
		}
	}
}
