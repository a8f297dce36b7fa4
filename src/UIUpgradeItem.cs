/*
 * One upgrade row. Update disables and greys its buy button when the player can't afford it. A
 * click buys through MyProfile and then rebuilds the whole list through the registered filler. For
 * angel purchases, the row first asks the profile whether to warn; if it should, the row stores
 * itself in Const.uiUpgradeItem and opens the warning popup instead of buying.
 */
using UnityEngine;

public class UIUpgradeItem : IItemBase {

	public Enums.UpgradeListType upgradeListType;

	public int itemId;
	
	public UISprite sprite;
	public UILabel costLabel;
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UIButton buyButton;

	private UIGrid grid;
	private UILabel buyLabel;

	private UIUpgradeGridFiller filler;

	public Color enabledColor = Color.white;
	public Color disabledColor = Color.grey;

	public void RegisterFiller(UIUpgradeGridFiller filler) {
		this.filler = filler;
	}

	void Start() {

		buyLabel = buyButton.GetComponentInChildren<UILabel>();

		// Cached here for OnDeactivateGO: the first UIGrid among this row's parents, inactive ones
		// included.
		grid = GetComponentsInParent<UIGrid>(true)[0];

	}

	public void OnButtonClick() {

		double cost = 0;

		if ( upgradeListType == Enums.UpgradeListType.Angel ) {

			if ( itemId < 0 ) {
				// The quick-buy row costs whatever the filler's running total is at this moment.
				cost = filler.GetQuickBuyCost();
			}
			else {
				cost = UpgradesMgr.Instance.upgradesAngels[itemId].cost;
			}
		}
		
		if ( upgradeListType == Enums.UpgradeListType.Angel && MyProfile.Instance.ShowAngelsSpendWarning(cost) ) {
			// Leaves only this row, and no manager item, in the shared Const slots before the
			// popup opens.
			Const.uiManagerItem = null;
			Const.uiUpgradeItem = this;

			ScreensListener.Instance.OnOpenPopup(PopupType.AngelsSpendWarning);
		}
		else {
			OnBuy();
		}
	}

	public void OnBuy() {
		FxMgr.Instance.SpawnFx(FxType.Sparks);

		MyProfile.Instance.OnBuyUpgrade(itemId, upgradeListType);
		
		// The rebuild queues this row for destruction along with all the others.
		filler.FillGridItems();
	}

	void OnDeactivateGO() {
		DestroyImmediate(gameObject);
		grid.Reposition();
	}

	void Update() {

		switch ( upgradeListType ) {
		case Enums.UpgradeListType.Cash:
			bool enabled = false;

			if ( itemId == -1 ) {
				// Quick buy stays disabled while the total is 0, which GetMaxBuyCost returns when
				// even the first row is unaffordable.
				enabled = filler.GetQuickBuyCost() > 0 && MyProfile.Instance.GetCurrency(Enums.CurrencyType.Cash) >= filler.GetQuickBuyCost();
			}
			else {
				enabled = MyProfile.Instance.GetCurrency(Enums.CurrencyType.Cash) >= UpgradesMgr.Instance.upgradesCash[itemId].cost;
			}
			
			buyButton.isEnabled = enabled;
			buyLabel.color = enabled ? enabledColor : disabledColor;
			break;
		case Enums.UpgradeListType.Angel:
			bool enabledA = false;

			if ( itemId == -1 ) {
				enabledA = filler.GetQuickBuyCost() > 0 && MyProfile.Instance.GetAngelsOwned() >= filler.GetQuickBuyCost();
			}
			else {
				enabledA = MyProfile.Instance.GetAngelsOwned() >= UpgradesMgr.Instance.upgradesAngels[itemId].cost;
			}

			buyButton.isEnabled = enabledA;
			buyLabel.color = enabledA ? enabledColor : disabledColor;
			break;
		case Enums.UpgradeListType.Gold:
			bool enabledG = false;
			
			if ( itemId == -1 ) {
				enabledG = true;
			}
			else {
				enabledG = true;
			}

			// Gold items 1 and 2 are treated as the x3 and x12 multipliers by their index, and
			// they show Equipped while that multiplier is active.
			if ( itemId == 1 && MyProfile.Instance.GoldProfitMultiplier == (int)Const.GoldMultiRatiox3 ) {
				enabledG = false;
				buyLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Equipped");
			}
			else if ( itemId == 2 && MyProfile.Instance.GoldProfitMultiplier == (int)Const.GoldMultiRatiox12 ) {				
				enabledG = false;
				buyLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Equipped");
			}

			buyButton.isEnabled = enabledG;
			buyLabel.color = enabledG ? enabledColor : disabledColor;
			
			break;
		default:
			Debug.LogError("not implemented " + upgradeListType);
			break;
		}


	}

}
