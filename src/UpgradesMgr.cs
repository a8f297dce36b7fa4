/*
 * Runs the upgrades screen, which has three tabs: cash, angel and gold. OnChangeCategory shows the
 * chosen tab's scroll view and background, tints its icon and banner with the selected color and
 * the other two with the unselected color, sets the localized title, and switches between the
 * completion display and the total-gold display. The chosen tab is kept in a static field, so
 * GetUnlockedCount and GetTotalCount answer for the last tab chosen by calling that tab's grid
 * filler. Awake opens the cash tab when all three scroll views are assigned.
 */
using UnityEngine;

public class UpgradesMgr : MonoBehaviour {
	/// <summary>
	/// One scroll view per tab; after OnChangeCategory runs with a known type, exactly one of them
	/// is active.
	/// </summary>
	public UIScrollView cashUpgradesSV;
	public UIScrollView angelUpgradesSV;
	public UIScrollView goldUpgradesSV;

	[SerializeField]
	private UISprite cashUpgradeIcon, angelUpgradeIcon, goldUpgradeIcon;
	[SerializeField]
	private UISprite cashUpgradeBanner, angelUpgradeBanner, goldUpgradeBanner;
	[SerializeField]
	private UISprite cashBgSprite, angelBgSprite, goldBgSprite;

	[SerializeField]
	private UILabel titleLabel;

	[SerializeField]
	private UIUpgradeGridFiller fillerCash, fillerAngel, fillerGold;

	public UpgradeInfo[] upgradesCash;
	public UpgradeInfo[] upgradesAngels;
	public UpgradeInfo[] upgradesGold;

	/// <summary>
	/// Tint for the active tab's icon and banner; the other two tabs get unselectedColor.
	/// </summary>
	[SerializeField]
	Color selectedColor = Color.white;
	[SerializeField]
	Color unselectedColor = Color.grey;
	/// <summary>
	/// Shown on the cash and angel tabs and hidden on the gold tab, where totalGoldGO is shown
	/// instead.
	/// </summary>
	[SerializeField]
	GameObject completionGO;
	[SerializeField]
	GameObject totalGoldGO;

	/// <summary>
	/// Static, so its value is shared by every instance and kept when a new instance appears. It
	/// holds the enum's default value until OnChangeCategory first runs.
	/// </summary>
	static Enums.UpgradeListType selectedType;
	public static UpgradesMgr Instance;
	static string str;

	
	#region unity methods

	void Awake() {
		UpgradesMgr.Instance = this;

		// When any scroll view is missing, setup is skipped and selectedType keeps its current
		// value.
		if (cashUpgradesSV && angelUpgradesSV && goldUpgradesSV) {
			cashUpgradesSV.gameObject.SetActive(true);
			angelUpgradesSV.gameObject.SetActive(false);
			goldUpgradesSV.gameObject.SetActive(false);
			OnChangeCategory(Enums.UpgradeListType.Cash);
		}
	}

	#endregion

	#region external instance methods

	/// <summary>
	/// A value outside the three cases still updates selectedType but changes nothing on screen,
	/// and both count methods then return 0.
	/// </summary>
	public void OnChangeCategory(Enums.UpgradeListType upgradeListType) {
		selectedType = upgradeListType;

		switch (upgradeListType) {
		case Enums.UpgradeListType.Cash:
			cashUpgradesSV.gameObject.SetActive(true);
			angelUpgradesSV.gameObject.SetActive(false);
			goldUpgradesSV.gameObject.SetActive(false);
			cashUpgradeIcon.color = selectedColor;
			cashUpgradeBanner.color = selectedColor;
			angelUpgradeIcon.color = unselectedColor;
			angelUpgradeBanner.color = unselectedColor;
			goldUpgradeIcon.color = unselectedColor;
			goldUpgradeBanner.color = unselectedColor;
			cashBgSprite.gameObject.SetActive(true);
			angelBgSprite.gameObject.SetActive(false);
			goldBgSprite.gameObject.SetActive(false);
			// The title is looked up by localization term on every tab change, so it follows the
			// current language.
			titleLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Loot Upgrades");
			completionGO.SetActive(true);
			totalGoldGO.SetActive(false);
			break;
		case Enums.UpgradeListType.Angel:
			cashUpgradesSV.gameObject.SetActive(false);
			angelUpgradesSV.gameObject.SetActive(true);
			goldUpgradesSV.gameObject.SetActive(false);
			cashUpgradeIcon.color = unselectedColor;
			cashUpgradeBanner.color = unselectedColor;
			angelUpgradeIcon.color = selectedColor;
			angelUpgradeBanner.color = selectedColor;
			goldUpgradeIcon.color = unselectedColor;
			goldUpgradeBanner.color = unselectedColor;
			cashBgSprite.gameObject.SetActive(false);
			angelBgSprite.gameObject.SetActive(true);
			goldBgSprite.gameObject.SetActive(false);
			titleLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Godfather Upgrades");
			completionGO.SetActive(true);
			totalGoldGO.SetActive(false);
			break;
		case Enums.UpgradeListType.Gold:
			cashUpgradesSV.gameObject.SetActive(false);
			angelUpgradesSV.gameObject.SetActive(false);
			goldUpgradesSV.gameObject.SetActive(true);
			cashUpgradeIcon.color = unselectedColor;
			cashUpgradeBanner.color = unselectedColor;
			angelUpgradeIcon.color = unselectedColor;
			angelUpgradeIcon.color = unselectedColor;
			angelUpgradeBanner.color = unselectedColor;
			goldUpgradeIcon.color = selectedColor;
			goldUpgradeBanner.color = selectedColor;
			cashBgSprite.gameObject.SetActive(false);
			angelBgSprite.gameObject.SetActive(false);
			goldBgSprite.gameObject.SetActive(true);
			titleLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("GOLD Upgrades");
			completionGO.SetActive(false);
			totalGoldGO.SetActive(true);
			break;
		default:
			//nothing
			break;
		}
	}

	/// <summary>
	/// Returns the unlocked count from the filler of the last selected tab; for example, after
	/// OnChangeCategory(Gold) it asks fillerGold.
	/// </summary>
	public int GetUnlockedCount() {
		switch (selectedType) {
		case Enums.UpgradeListType.Cash:
			return fillerCash.GetUnlockedCount();
		case Enums.UpgradeListType.Angel:
			return fillerAngel.GetUnlockedCount();
		case Enums.UpgradeListType.Gold:
			return fillerGold.GetUnlockedCount();
		default:
			return 0;
		}
	}

	/// <summary>
	/// Uses the same dispatch as GetUnlockedCount, but returns the selected tab's total.
	/// </summary>
	public int GetTotalCount() {
		switch (selectedType) {
		case Enums.UpgradeListType.Cash:
			return fillerCash.GetTotalCount();
		case Enums.UpgradeListType.Angel:
			return fillerAngel.GetTotalCount();
		case Enums.UpgradeListType.Gold:
			return fillerGold.GetTotalCount();
		default:
			return 0;
		}
	}
	#endregion
}
