/*
 * Drives one store entry, chosen by its type. Every frame it rewrites the button text and, for
 * items the player already owns, the description. On click it opens the matching purchase popup.
 * Ownership is read from MyProfile on each call rather than stored, so the labels follow a
 * purchase on the next frame. GetButtonStr also turns the UIButton on the label's parent on or off
 * for the ad bonus and multiplier items, so the button label has to sit directly under that
 * button.
 */
using UnityEngine;

public class UIStoreBox : MonoBehaviour {

	public StoreItemType type;

	public UISprite iconSprite;

	public UILabel titleLabel;
	public UILabel descLabel;
	public UILabel buttonLabel;

	/// <summary>
	/// Reused by GetButtonStr; every branch assigns it before it is returned.
	/// </summary>
	private string str;

	void Update() {
		UpdateFields();
	}

	void UpdateFields() {

		buttonLabel.text = GetButtonStr();

		switch ( type ) {
		case StoreItemType.PermanentlyAddsx2AdBonus:
			// An ad bonus multiplier of 4 counts as owning the permanent ad bonus. The description
			// is only overwritten once the item is owned; until then the label keeps whatever text
			// it already has.
			if ( (int)MyProfile.Instance.GetAdBonusMultiplier() == 4 ) {
				descLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("You Own") + " " + I2.Loc.LocalizationManager.GetTermTranslation("StoreItem/AdWatchBonus");
			}
			break;
		case StoreItemType.x3Multiplier:
			if ( MyProfile.Instance.GoldProfitMultiplier == (int)Const.GoldMultiRatiox3 ) {
				descLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("You Own") + " " + I2.Loc.LocalizationManager.GetTermTranslation("StoreItem/x3Multiplier");
			}
			break;
		case StoreItemType.x12Multiplier:
			if ( MyProfile.Instance.GoldProfitMultiplier == (int)Const.GoldMultiRatiox12 ) {
				descLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("You Own") + " " + I2.Loc.LocalizationManager.GetTermTranslation("StoreItem/x12Multiplier");
			}
			break;
		case StoreItemType.GoldLimo:
			if ( MyProfile.Instance.GoldLimo > 0 ) {
				// Puts the owned count between the two translated terms, so owning 2 gives "You
				// Own 2 " followed by the title.
				descLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("You Own") + " " + MyProfile.Instance.GoldLimo + " " + I2.Loc.LocalizationManager.GetTermTranslation("StoreItem/Title5");
			}
			break;
		default:
			break;
		}

	}

	public string GetButtonStr() {

		switch ( type ) {
		case StoreItemType.None:
			str = string.Empty;
			break;
		case StoreItemType.MoreGold:
			str = I2.Loc.LocalizationManager.GetTermTranslation("Buy Gold");
			break;
		case StoreItemType.AngelClaim:
			// Shows the price from Const; the purchase itself goes through the popup that OnClick
			// opens.
			str = Const.CostAngelClaim.ToString();
			break;
		case StoreItemType.PermanentlyAddsx2AdBonus:
			if ( (int)MyProfile.Instance.GetAdBonusMultiplier() == 4 ) {
				str = I2.Loc.LocalizationManager.GetTermTranslation("Equipped");

				buttonLabel.transform.parent.GetComponent<UIButton>().isEnabled = false;
			}
			else {
				str = Const.CostPermanentlyAddsx2AdBonus.ToString();

				buttonLabel.transform.parent.GetComponent<UIButton>().isEnabled = true;
			}
			break;
		case StoreItemType.TimeWarpx1:
			str = Const.CostTimeWarpx1.ToString();
			break;
		case StoreItemType.TimeWarpx7:
			str = Const.CostTimeWarpx7.ToString();
			break;
		case StoreItemType.TimeWarpx14:
			str = Const.CostTimeWarpx14.ToString();
			break;
		case StoreItemType.x3Multiplier:
			// Owning x12 also counts as owning x3 here, so the x3 button is disabled once either
			// multiplier is active.
			if ( MyProfile.Instance.GoldProfitMultiplier == (int)Const.GoldMultiRatiox3 ||
			     MyProfile.Instance.GoldProfitMultiplier == (int)Const.GoldMultiRatiox12 ) {
				str = I2.Loc.LocalizationManager.GetTermTranslation("Equipped");

				buttonLabel.transform.parent.GetComponent<UIButton>().isEnabled = false;
			}
			else {
				str = Const.Costx3Multiplier.ToString();

				buttonLabel.transform.parent.GetComponent<UIButton>().isEnabled = true;
			}
			break;
		case StoreItemType.x12Multiplier:
			if ( MyProfile.Instance.GoldProfitMultiplier == (int)Const.GoldMultiRatiox12 ) {
				str = I2.Loc.LocalizationManager.GetTermTranslation("Equipped");

				buttonLabel.transform.parent.GetComponent<UIButton>().isEnabled = false;
			}
			else {
				str = Const.Costx12Multiplier.ToString();

				buttonLabel.transform.parent.GetComponent<UIButton>().isEnabled = true;
			}
			break;
		case StoreItemType.GoldLimo:
			str = Const.CostGoldLimo.ToString();
			break;
		default:
			str = "unkown";
			break;
		}

		return str;
	}

	/// <summary>
	/// Items with a prerequisite fall back to the NoEarn popup. The angel claim needs angels earned
	/// this session, and each time warp needs at least one manager.
	/// </summary>
	public void OnClick() {
		switch ( type ) {
		case StoreItemType.MoreGold:
			ScreensListener.Instance.OnOpenGold();
			break;
		case StoreItemType.AngelClaim:
			if ( MyProfile.Instance.GetAngelsInSession() > 0 ) {
				ScreensListener.Instance.OnOpenPopup(PopupType.AngelClaim);
			}
			else {
				ScreensListener.Instance.OnOpenPopup(PopupType.NoEarn);
			}
			break;
		case StoreItemType.PermanentlyAddsx2AdBonus:
			// An owned item does nothing on click, and GetButtonStr has already disabled its
			// button.
			if ( (int)MyProfile.Instance.GetAdBonusMultiplier() == 4 ) {
				// do nothing
			}
			else {
				ScreensListener.Instance.OnOpenPopup(PopupType.PermanentlyAddsx2AdBonus);
			}			
			break;
		case StoreItemType.TimeWarpx1:
			if ( MyProfile.Instance.GetNumManagers() > 0 ) {
				ScreensListener.Instance.OnOpenPopup(PopupType.TimeWarpx1);
			}
			else {
				ScreensListener.Instance.OnOpenPopup(PopupType.NoEarn);
			}
			break;
		case StoreItemType.TimeWarpx7:
			if ( MyProfile.Instance.GetNumManagers() > 0 ) {
				ScreensListener.Instance.OnOpenPopup(PopupType.TimeWarpx7);
			}
			else {
				ScreensListener.Instance.OnOpenPopup(PopupType.NoEarn);
			}
			break;
		case StoreItemType.TimeWarpx14:
			if ( MyProfile.Instance.GetNumManagers() > 0 ) {
				ScreensListener.Instance.OnOpenPopup(PopupType.TimeWarpx14);
			}
			else {
				ScreensListener.Instance.OnOpenPopup(PopupType.NoEarn);
			}
			break;
		case StoreItemType.x3Multiplier:
			if ( MyProfile.Instance.GoldProfitMultiplier == (int)Const.GoldMultiRatiox3 ) {
				// do nothing
			}
			else {
				ScreensListener.Instance.OnOpenPopup(PopupType.x3Multiplier);
			}
			break;
		case StoreItemType.x12Multiplier:
			if ( MyProfile.Instance.GoldProfitMultiplier == (int)Const.GoldMultiRatiox12 ) {
				// do nothing
			}
			else {
				ScreensListener.Instance.OnOpenPopup(PopupType.x12Multiplier);
			}
			break;
		case StoreItemType.GoldLimo:
			ScreensListener.Instance.OnOpenPopup(PopupType.GoldLimo);
			break;
		default:
			break;
		}
	}
	
}
