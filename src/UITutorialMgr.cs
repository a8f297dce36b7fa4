/*
 * Shows and hides tutorial steps by TutorialType and pairs each step with an optional arrow stored
 * at the same index. Three types raise the panel depth to 12 while they are shown so they draw
 * above other panels. HideAll restores the depth recorded in Awake, but HideTutorial leaves the
 * depth raised. currentTutorialId keeps the int value of the last type shown.
 */
using UnityEngine;

public class UITutorialMgr : MonoBehaviour {

	public UITutorial 			tutorial;
	/// <summary>
	/// Indexed by TutorialType value. Entries may be left empty, and the arrow methods skip empty
	/// ones.
	/// </summary>
	public GameObject[] 		arrowsGO = new GameObject[System.Enum.GetValues(typeof(TutorialType)).Length];
	public Vector3[] 			characterPortraitPos = new Vector3[System.Enum.GetValues(typeof(TutorialType)).Length];

	private UIPanel 			panel;
	private int 				originalDepth;
	public int 					currentTutorialId;

	public static UITutorialMgr Instance;


	void Awake() {
		Instance = this;
		panel = GetComponent<UIPanel>();
		originalDepth = panel.depth;

		tutorial.gameObject.SetActive(false);
		HideAllArrows();
	}

	public void HideAll() {
		HideAllArrows();
		tutorial.HideAll();
		panel.depth = originalDepth;
	}

	public void ShowTutorial(TutorialType type) {
		// Only these three types change the depth; any other type keeps whatever depth is already
		// set.
		switch(type) {
			case TutorialType.TutorialXX_Investors01:
			case TutorialType.TutorialXX_Investors02:
			case TutorialType.TutorialXX_Unlocks:
				panel.depth = 12;
				break;
		}

		currentTutorialId = (int)type;
		tutorial.Show(type);
		ShowArrow(type);
	}

	public void HideTutorial(TutorialType type) {
		HideArrow(type);
		tutorial.HideAll();
	}

	public bool IsShowingTutorial(TutorialType type) {
		return tutorial.IsShowing(type);
	}

	private void HideAllArrows() {
		for (int i = 0; i < arrowsGO.Length; i++) {
			GameObject go = arrowsGO[i];
			if (go) {
				go.SetActive(false);
			}
		}
	}

	private void ShowArrow(TutorialType type) {
		// A type past the end of the array has no arrow and is ignored.
		if ((int)type >= arrowsGO.Length) {
			return;
		}

		GameObject go = arrowsGO[(int)type];
		if (go) {
			go.SetActive(true);
		}
	}

	private void HideArrow(TutorialType type) {
		if ((int)type >= arrowsGO.Length) {
			return;
		}
		
		GameObject go = arrowsGO[(int)type];
		if (go) {
			go.SetActive(false);
		}
	}
}
