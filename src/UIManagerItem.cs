/*
 * One entry in the list of hireable managers, with itemId used as the index into ManagersMgr's
 * managers. Every frame it enables the buy button and colours its label depending on whether the
 * profile's balance in the manager's currency covers the cost. Hiring may first open an
 * angels-spend warning popup, which keeps this item in Const.uiManagerItem and calls OnBuy on
 * confirmation. Buying destroys the entry and repositions the grid.
 */
using UnityEngine;
using Enums;

public class UIManagerItem : IItemBase
{
	public int itemId;
	
	public UISprite sprite;
	public UILabel costLabel;
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UIButton buyButton;
	
	UILabel buyLabel;
	
	public Color enabledColor = Color.white;
	public Color disabledColor = Color.grey;	
	
	UIGrid grid;
	
	void Start()
	{
		buyLabel = buyButton.GetComponentInChildren<UILabel>();
		// Takes the first UIGrid among the ancestors, inactive ones included.
		grid = GetComponentsInParent<UIGrid>(true)[0];
	}

	public void OnHire()
	{
		// The cost stays 0 unless the manager is priced in angels, so only angel purchases pass a
		// nonzero amount to the warning check.
		double cost = 0;
		ManagerInfo item = ManagersMgr.Instance.managers[itemId];
		if (item.currencyType == CurrencyType.Angels) {
			cost = item.cost;
		}
		
		if(MyProfile.Instance.ShowAngelsSpendWarning(cost))
		{
			// The upgrade slot is cleared so the popup's confirm handler finds only this manager
			// item.
			Const.uiManagerItem = this;
			Const.uiUpgradeItem = null;
			ScreensListener.Instance.OnOpenPopup(PopupType.AngelsSpendWarning);
		}
		else
			OnBuy();
	}
	
	public void OnBuy()
	{
		FxMgr.Instance.SpawnFx(FxType.Sparks);
		
		MyProfile.Instance.OnBuyManager(itemId);
		OnDeactivateGO();
	}
	
	void OnDeactivateGO()
	{
		// DestroyImmediate removes the object at once, so the Reposition call lays the grid out
		// without this entry.
		DestroyImmediate(gameObject);
		grid.Reposition();
	}
	
	void Update()
	{
		ManagerInfo item = ManagersMgr.Instance.managers[itemId];
		
		bool enabled = MyProfile.Instance.GetCurrency(item.currencyType) >= item.cost;
		buyButton.isEnabled = enabled;	
		buyLabel.color = enabled ? enabledColor : disabledColor;
	}
}
