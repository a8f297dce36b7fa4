/*
 * Switches a UI widget's absolute anchor offsets between the values it had at load, which serve as
 * landscape values, and the portrait values set in the inspector. Only sides whose use flag is on
 * are changed. OrientationMgr's broadcast calls OnOrientationChange when the orientation changes,
 * and OnEnable calls it again so that a widget enabled after a switch still matches.
 */
using UnityEngine;

public class OrientationAnchor : MonoBehaviour {

	private UIWidget 	widget;

	/// <summary>
	/// Captured in Awake and restored whenever the orientation is landscape.
	/// </summary>
	private int 		origLeft;
	private int 		origRight;
	private int 		origBottom;
	private int 		origTop;

	/// <summary>
	/// Each use flag opts one side into switching; a side with its flag off keeps its current
	/// offset in both orientations.
	/// </summary>
	[SerializeField]
	private bool 		useLeft;
	[SerializeField]
	private int 		portraitLeft;
	[SerializeField]
	private bool 		useRight;
	[SerializeField]
	private int 		portraitRight;
	[SerializeField]
	private bool 		useBottom;
	[SerializeField]
	private int 		portraitBottom;
	[SerializeField]
	private bool 		useTop;
	[SerializeField]
	private int 		portraitTop;

	void Awake() {
		widget = GetComponent<UIWidget>();

		origLeft 	= widget.leftAnchor.absolute;
		origRight 	= widget.rightAnchor.absolute;
		origBottom 	= widget.bottomAnchor.absolute;
		origTop 	= widget.topAnchor.absolute;
	}

	void OnEnable() {
		OnOrientationChange();
	}

	public void OnOrientationChange() {

		// Avoids errors in the editor, while script is in link process.
		if (!OrientationMgr.Instance) {
			return;
		}

		// Update anchor dimensions according to current device orientation.
		switch (OrientationMgr.Instance.CurrentOrientation) {
		case MyOrientation.Landscape:
			if (useLeft) {
				widget.leftAnchor.absolute = origLeft;
			}

			if (useRight) {
				widget.rightAnchor.absolute = origRight;
			}

			if (useBottom) {
				widget.bottomAnchor.absolute = origBottom;
			}

			if (useTop) {
				widget.topAnchor.absolute = origTop;
			}
			break;

		case MyOrientation.Portrait:
			if (useLeft) {
				widget.leftAnchor.absolute = portraitLeft;
			}

			if (useRight) {
				widget.rightAnchor.absolute = portraitRight;
			}

			if (useBottom) {
				widget.bottomAnchor.absolute = portraitBottom;
			}

			if (useTop) {
				widget.topAnchor.absolute = portraitTop;
			}
			break;
		}
	}
}
