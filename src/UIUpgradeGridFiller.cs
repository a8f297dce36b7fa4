/*
 * Builds the rows of one upgrade list (cash, angel or gold) from UpgradesMgr, skipping upgrades
 * the profile already has enabled. The cash and angel lists also get a quick-buy row at the top.
 * Rows are rebuilt from scratch on each enable and after every purchase, because
 * UIUpgradeItem.OnBuy calls FillGridItems. Each frame the quick-buy price is recomputed by adding
 * row costs in order until the player's funds would run out.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (UIGrid))]
public class UIUpgradeGridFiller : IFillerBase {

	[SerializeField]
	private Enums.UpgradeListType upgradeListType;

	public Object prefab;

	private UIGrid grid;

	/// <summary>
	/// Static, so every filler shares it; it holds whichever row any filler created last.
	/// </summary>
	public static UIUpgradeItem uiItem;

	/// <summary>
	/// Assigned in FillGridItems only for the cash and angel lists, which are also the only lists
	/// whose Update reads it.
	/// </summary>
	public UIUpgradeItem uiItemQuickBuy;

	/// <summary>
	/// Counts upgrades skipped because they are already enabled, up to the point where the last
	/// fill stopped.
	/// </summary>
	private int unlockedCount;

	public override void Awake() {
		base.Awake();
		
		grid = GetComponentsInChildren<UIGrid>(true)[0];
		
		if ( !grid ) {
			print("could not find grid for " + name);
		}
	}

	void OnEnable() {
		// Built on each show, right after Awake the first time: a restart resets the bought rows
		// while the list is hidden.
		FillGridItems();
		// Runs after the frame ends, by which time the rows removed with Destroy are gone, so only
		// the new rows get laid out.
		StartCoroutine(DelayedReposition());
	}

	void Update() {

		if ( upgradeListType != Enums.UpgradeListType.Gold ) {
			UpdateQuickBuyLabel();
		}
		
	}

	private void UpdateQuickBuyLabel() {
		// items[0] is the same quick-buy row as uiItemQuickBuy, because FillGridItems builds that
		// row first, at countItem 0.
		items[0].cost = GetQuickBuyCost();
		uiItemQuickBuy.cost = GetQuickBuyCost();

		switch ( upgradeListType ) {
		case Enums.UpgradeListType.Cash:
			uiItemQuickBuy.costLabel.text = Utils.GetFormattedNumber(GetQuickBuyCost(), Enums.CurrencyType.Cash, true);			
			break;
		case Enums.UpgradeListType.Angel:
			uiItemQuickBuy.costLabel.text = Utils.GetFormattedNumber(GetQuickBuyCost(), Enums.CurrencyType.Angels, true);			
			break;
		case Enums.UpgradeListType.Gold:
			uiItemQuickBuy.costLabel.text = Utils.GetFormattedNumber(GetQuickBuyCost(), Enums.CurrencyType.Gold, true);
			break;
		default:
			break;
		}
	}

	IEnumerator DelayedReposition() {
		yield return new WaitForEndOfFrame();
		grid.Reposition();
	}

	private void DestroyAll() {
		UIUpgradeItem[] scripts = transform.GetComponentsInChildren<UIUpgradeItem>();

		foreach ( UIUpgradeItem item in scripts ) {
			Destroy(item.gameObject);
		}
	}

	public int GetUnlockedCount() {
		return unlockedCount;
	}

	public int GetTotalCount() {
		// Leaves the quick-buy slot out of the total. For example, 20 cash upgrades give an array
		// of 21 and a total of 20.
		return upgradeListType != Enums.UpgradeListType.Gold ? items.Length - 1 : items.Length;
	}

	public void FillGridItems() {

		// Destroy only queues the old rows for removal, so they still exist during this frame.
		DestroyAll();

		int maxCount = 0;

		switch ( upgradeListType ) {
		case Enums.UpgradeListType.Cash:
			maxCount = UpgradesMgr.Instance.upgradesCash.Length;
			break;
		case Enums.UpgradeListType.Angel:
			maxCount = UpgradesMgr.Instance.upgradesAngels.Length;
			break;
		case Enums.UpgradeListType.Gold:
			maxCount = UpgradesMgr.Instance.upgradesGold.Length;
			break;
		default:
			Debug.LogError("not implemented " + upgradeListType);
			break;
		}

		// The quick-buy row takes a slot of its own in the cash and angel lists.
		items = new UIUpgradeItem[upgradeListType != Enums.UpgradeListType.Gold ? maxCount + 1 : maxCount];

		unlockedCount = 0;

		// The next slot in items, which is also the next grid cell; it only grows for rows that
		// are actually built.
		int countItem = 0;

		UpgradeInfo info = new UpgradeInfo();

		int i = 0;

		// extra item for buying at once
		if ( upgradeListType != Enums.UpgradeListType.Gold ) {
			// Starting at -1 makes the first pass build the quick-buy row; the i >= 0 guard keeps
			// that pass away from the unlock check.
			i = -1;
		}

		for ( ; i < maxCount; i++ ) {

			// check if unlocked
			if ( i >= 0 && MyProfile.Instance.IsUpgradeEnabled(i, upgradeListType) ) {
				// Enabled upgrades get no row and do not advance countItem, so the remaining rows
				// close up the gaps.
				unlockedCount++;			
			}
			else {

				// check for max list
				switch ( upgradeListType ) {
				case Enums.UpgradeListType.Cash:
					// The cap is checked before a row is built, and exceeding it returns from the
					// whole method. Later slots in items stay null, and later upgrades are neither
					// built nor counted. With a limit of 5, slots 0 to 5 are built, six rows
					// including quick buy.
					if ( countItem > Const.MAX_UPGRADES_CASH_ITEMS ) {
						return;
					}
					break;
				case Enums.UpgradeListType.Angel:
					if ( countItem > Const.MAX_UPGRADES_ANGEL_ITEMS ) {
						return;
					}
					break;
				case Enums.UpgradeListType.Gold:
					break;
				default:
					Debug.LogError("not implemented " + upgradeListType);
					break;
				}

				// grid
				int row = countItem / numCols;
				int col = countItem % numCols;

				// Placement is set by hand because this method never calls Reposition itself,
				// which matters on a rebuild after a purchase. A negative y stacks the rows
				// downward.
				Vector3 localPos = new Vector3(col*grid.cellWidth, -row*grid.cellHeight, 0);

				GameObject gObj = Instantiate(prefab) as GameObject;
				gObj.transform.parent = transform;
				gObj.transform.localScale = Vector3.one;
				gObj.transform.localPosition = localPos;

				uiItem = gObj.GetComponent<UIUpgradeItem>();
				uiItem.RegisterFiller(this);

				if ( i < 0 ) {
					uiItemQuickBuy = uiItem;
					// The quick-buy row gets a placeholder info of type AllProfits, used only to
					// pick its icon and sprite scale. Its cost label is filled each frame by
					// UpdateQuickBuyLabel.
					info.cost = 0;
					info.currencyType = Enums.CurrencyType.Cash;
					info.factor = 0f;
					info.factorType = Enums.FactorType.Adds;
					info.type = Enums.UpgradeType.AllProfits;
				}
				else {
					switch ( upgradeListType ) {
					case Enums.UpgradeListType.Cash:
						info = UpgradesMgr.Instance.upgradesCash[i];					
						break;
					case Enums.UpgradeListType.Angel:
						info = UpgradesMgr.Instance.upgradesAngels[i];
						break;
					case Enums.UpgradeListType.Gold:
						info = UpgradesMgr.Instance.upgradesGold[i];
						break;
					default:
						info = UpgradesMgr.Instance.upgradesCash[i];
						break;
					}
				}

				uiItem.itemId = i;
				uiItem.upgradeListType = upgradeListType;

				// The upgrade type's integer value indexes both SpriteMgr arrays, so each array
				// needs an entry for every type used.
				uiItem.sprite.atlas = SpriteMgr.Instance.itemAtlas[(int)info.type];
				uiItem.sprite.spriteName = SpriteMgr.Instance.itemSprite[(int)info.type];							
				uiItem.sprite.MakePixelPerfect();

				
				if ( info.type == Enums.UpgradeType.AngelEffectiveness
				    || info.type == Enums.UpgradeType.AllProfits
				    || info.type == Enums.UpgradeType.TimeWarp
				    || info.type == Enums.UpgradeType.ClaimGodfathers_SkipReset
				    || info.type == Enums.UpgradeType.GlobalMultiplier ) {
					uiItem.sprite.transform.localScale = Vector3.one * Const.UpgAllItemSpriteScale;
				}
				else {
					uiItem.sprite.transform.localScale = Vector3.one * Const.UpgItemSpriteScale;
				}

				// Only real upgrades get a cost here. Gold is formatted with false as the last
				// argument, unlike cash and angels.
				if ( i >= 0 ) {
					uiItem.cost = info.cost;
					switch ( upgradeListType ) {
					case Enums.UpgradeListType.Cash:
						uiItem.costLabel.text = Utils.GetFormattedNumber(info.cost, Enums.CurrencyType.Cash, true);						
						break;
					case Enums.UpgradeListType.Angel:
						uiItem.costLabel.text = Utils.GetFormattedNumber(info.cost, Enums.CurrencyType.Angels, true);
						break;
					case Enums.UpgradeListType.Gold:
						uiItem.costLabel.text = Utils.GetFormattedNumber(info.cost, Enums.CurrencyType.Gold, false);
						break;
					default:
						break;
					}
				}

				if ( i < 0 ) {
					uiItem.nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Quick Buy");

					switch ( upgradeListType ) {
					case Enums.UpgradeListType.Cash:
						uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("BuyAllUpgrades");
						break;
					case Enums.UpgradeListType.Angel:
						uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("BuyAllGodfathers");
						break;
					case Enums.UpgradeListType.Gold:
						uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("BuyAllGold");
						break;
					default:
						break;
					}
				}
				else {

					// Puts the day count before a singular or plural term. Factor 7 gives "7 ",
					// then DAYS, then " - ", then the type's term.
					if ( info.type == Enums.UpgradeType.TimeWarp ) {
						string s;
						if ( info.factor == 1 ) {
							s = I2.Loc.LocalizationManager.GetTermTranslation("DAY");
						}
						else {
							s = I2.Loc.LocalizationManager.GetTermTranslation("DAYS");
						}
						uiItem.nameLabel.text = info.factor + " " + s + " - " + I2.Loc.LocalizationManager.GetTermTranslation(info.type.ToString());
					}
					else if ( info.type == Enums.UpgradeType.GlobalMultiplier ) {
						// Only a factor of exactly 12 gets the x12 title; any other factor is
						// titled x3.
						if ( info.factor == 12 ) {
							uiItem.nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("StoreItem/x12Multiplier");
						}
						else {
							uiItem.nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("StoreItem/x3Multiplier");
						}
					}
					else {
						uiItem.nameLabel.text = I2.Loc.LocalizationManager.GetTermTranslation(info.type.ToString());
					}

					// Adds and Perc use fixed formats; any other factor type builds its text from
					// the upgrade type.
					switch ( info.factorType ) {
					case Enums.FactorType.Adds:
						uiItem.descriptionLabel.text = "+" + info.factor + " " + I2.Loc.LocalizationManager.GetTermTranslation(info.type.ToString());
						break;
					case Enums.FactorType.Perc:
						uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Godfather Effectiveness") + " +" + info.factor + "%";
						break;
					default:
						if ( info.type == Enums.UpgradeType.GlobalMultiplier ) {
							if ( info.factor == 3 ) {
								uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("StoreItem/Applyx3Multiplier");
							}

							if ( info.factor == 12 ) {
								uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("StoreItem/Applyx12Multiplier");
							}
						}
						else if ( info.type == Enums.UpgradeType.ClaimGodfathers_SkipReset ) {
							uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("StoreItem/Desc1");
						}
						else if ( info.type == Enums.UpgradeType.TimeWarp ) {
							if ( info.factor == 14 ) {
								uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("StoreItem/14DaysAhead");
							}
							else if ( info.factor == 7 ) {
								uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("StoreItem/7DaysAhead");
							}
							else {
								uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("StoreItem/1DayAhead");
							}
						}
						else if ( info.type == Enums.UpgradeType.AllProfits || info.type == Enums.UpgradeType.AngelEffectiveness ) {
							uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Increases") + " " 
								+ I2.Loc.LocalizationManager.GetTermTranslation(info.type.ToString()) + " x" + info.factor;
						}
						else {
							// Fallback: factor 2 gives Increases, the type's term and Profits,
							// followed by " x2".
							uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Increases")
								+ " " + I2.Loc.LocalizationManager.GetTermTranslation(info.type.ToString())
								+ " " + I2.Loc.LocalizationManager.GetTermTranslation("Profits") + " x" + info.factor;
						}

						break;
					}
				}

				if ( countItem == items.Length ) {
					print ("oops");
				}
				else {
					items[countItem] = uiItem;
					countItem++;
				}
			}
		}
	}

	/// <summary>
	/// Prices the quick-buy row against this list's currency. Cash and gold read GetCurrency, while
	/// angels read GetAngelsOwned.
	/// </summary>
	public double GetQuickBuyCost() {

		double result = 0;

		switch ( upgradeListType ) {
		case Enums.UpgradeListType.Cash:
			result = GetMaxBuyCost(MyProfile.Instance.GetCurrency(Enums.CurrencyType.Cash));
			break;
		case Enums.UpgradeListType.Angel:
			result = GetMaxBuyCost(MyProfile.Instance.GetAngelsOwned());
			break;
		case Enums.UpgradeListType.Gold:
			result = GetMaxBuyCost (MyProfile.Instance.GetCurrency(Enums.CurrencyType.Gold));
			break;
		default:
			result = double.MaxValue;
			break;
		}
		return result;
	}

	/// <summary>
	/// Adds row costs in list order and stops at the first row that would go over the budget, so a
	/// cheaper later row is not taken. With a budget of 100 and costs 30, 50, 40, 10, the result is
	/// 80. Null slots left by an early return from FillGridItems are skipped.
	/// </summary>
	private double GetMaxBuyCost(double totalCurrency) {
		double total = 0;

		for ( int i = 0; i < items.Length; i++ ) {
			// skip the extra item since it's this item
			if ( i > 0 && items[i] ) {
				if ( total + items[i].cost > totalCurrency ) {
					break;
				}
				else {
					total += items[i].cost;
				}
			}
		}

		return total;
	}

	private string GetQuickBuyCostStr() {
		return GetQuickBuyCost().ToString();
	}
}
