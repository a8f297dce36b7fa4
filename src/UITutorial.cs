/*
 * A single tutorial bubble, reached through the static Instance. Show sets the step type,
 * activates the bubble and points the label's localize component at the matching term. Only the
 * investor and unlock steps enable the BoxCollider, so a click anywhere dismisses them and records
 * the step as passed in the profile. The first investor step then chains straight into the second.
 * Other steps ignore clicks here.
 */
using UnityEngine;

public class UITutorial : MonoBehaviour {

	public static UITutorial Instance = null;

	public UILabel label;

	public TutorialType type;

	void Awake() {
		Instance = this;
	}

	public void HideAll() {
		gameObject.SetActive(false);
	}

	public void OnEnable() {
		// Show assigns type before SetActive(true), so this sees the new step. If Show is called
		// while the bubble is already active, OnEnable does not run and the collider keeps its
		// previous state.
		GetComponent<BoxCollider>().enabled = CatchClicksOnScreen();
	}

	private bool CatchClicksOnScreen() {
		switch ( type ) {
		case TutorialType.TutorialXX_Investors01:
		case TutorialType.TutorialXX_Investors02:
		case TutorialType.TutorialXX_Unlocks:
			return true;
		default:
			return false;
		}
	}

	public void OnClick() {

		switch ( type ) {

		case TutorialType.TutorialXX_Investors01:
			HideAll();
			MyProfile.Instance.SetPassedTutorial(TutorialType.TutorialXX_Investors01);
			Show(TutorialType.TutorialXX_Investors02);
			break;
		case TutorialType.TutorialXX_Investors02:
			HideAll();
			MyProfile.Instance.SetPassedTutorial(TutorialType.TutorialXX_Investors02);
			break;
		case TutorialType.TutorialXX_Unlocks:
			HideAll();
			MyProfile.Instance.SetPassedTutorial(TutorialType.TutorialXX_Unlocks);
			break;			
		}
	}

	public void Show(TutorialType type) {

		// Unity's overloaded == returns true for a destroyed object that Instance still points at,
		// so a stale Instance simply returns.
		if ( this == null || gameObject == null ) {
			return;
		}

		this.type = type;

		gameObject.SetActive(true);

		switch ( type ) {
		case TutorialType.Tutorial01_Click:
			label.GetComponent<I2.Loc.Localize>().Term = "Tutorial/01_Click";
			break;
		case TutorialType.Tutorial02_LevelUp:
			// The level-up step forces the buy multiplier to x1 and refreshes its label when that
			// listener exists.
			MyProfile.Instance.SetBuyMultiplierInt(Enums.BuyMultiplier.x1);
			if ( UIBuyMultipliersListener.Instance ) {
				UIBuyMultipliersListener.Instance.UpdateMultLabel();
			}
			label.GetComponent<I2.Loc.Localize>().Term = "Tutorial/02_LevelUp";
			break;
		case TutorialType.Tutorial03_KeepGoing:
			label.GetComponent<I2.Loc.Localize>().Term = "Tutorial/03_KeepGoing";
			break;
		case TutorialType.Tutorial04_Diversify:
			label.GetComponent<I2.Loc.Localize>().Term = "Tutorial/04_Diversify";
			break;
		case TutorialType.Tutorial05_HireManagers:
			label.GetComponent<I2.Loc.Localize>().Term = "Tutorial/05_HireManagers";
			break;
		case TutorialType.Tutorial06_GoLegit:
			label.GetComponent<I2.Loc.Localize>().Term = "Tutorial/06_GoLegit";
			break;
		case TutorialType.Tutorial07_WatchAds:
			label.GetComponent<I2.Loc.Localize>().Term = "Tutorial/07_WatchAds";
			break;
		case TutorialType.TutorialXX_Investors01:
			label.GetComponent<I2.Loc.Localize>().Term = "Tutorial/XX_Investors01";
			break;
		case TutorialType.TutorialXX_Investors02:
			label.GetComponent<I2.Loc.Localize>().Term = "Tutorial/XX_Investors02";
			break;
		case TutorialType.TutorialXX_Unlocks:
			label.GetComponent<I2.Loc.Localize>().Term = "Tutorial/XX_Unlocks";
			break;
		default:
			break;
		}
	}

	public bool IsShowing(TutorialType type) {
		// Uses activeInHierarchy, so a hidden parent also counts as not showing.
		if ( this.type == type && gameObject.activeInHierarchy ) {
			return true;
		}
		
		return false;
	}
}
