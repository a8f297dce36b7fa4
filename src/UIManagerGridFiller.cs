/*
 * Each time the object is enabled it destroys every UIManagerItem child, then makes a card from
 * the prefab for each manager index the profile has not enabled, filling cost, labels and sprite
 * from that index. Cards are placed by hand, then grid.Reposition runs.
 */
using UnityEngine;

/// <summary>
/// One card per unhired manager, laid in the grid as the upgrade lists are; rebuilt each time the list is
/// shown, so hired managers drop out.
/// </summary>
[RequireComponent (typeof (UIGrid))]
public class UIManagerGridFiller : IFillerBase {

	public Object prefab;

	private UIGrid grid;

	public override void Awake() {
		base.Awake();

		grid = GetComponent<UIGrid>();
	}

	void OnEnable() {
		FillGridItems();
	}

	private void DestroyAll() {
		foreach ( UIManagerItem item in transform.GetComponentsInChildren<UIManagerItem>(true) ) {
			// Immediate, unlike Destroy, so old cards (inactive ones too) leave the hierarchy
			// before Reposition walks the children.
			DestroyImmediate(item.gameObject);
		}
	}

	public void FillGridItems() {

		DestroyAll();

		ManagerInfo[] managers = ManagersMgr.Instance.managers;
		// Sized for every manager, so slots past the last unhired one stay null.
		items = new UIManagerItem[managers.Length];

		int countItem = 0;

		for ( int i = 0; i < managers.Length; i++ ) {
			if ( MyProfile.Instance.IsManagerEnabled(i) ) {
				continue;
			}

			// Placed by card count, not manager index: with numCols 3, the fifth card (countItem
			// 4) lands at row 1, col 1.
			int row = countItem / numCols;
			int col = countItem % numCols;

			GameObject gObj = Instantiate(prefab) as GameObject;
			gObj.transform.parent = transform;
			gObj.transform.localScale = Vector3.one;
			gObj.transform.localPosition = new Vector3(col*grid.cellWidth, -row*grid.cellHeight, 0);

			UIManagerItem uiItem = gObj.GetComponent<UIManagerItem>();
			uiItem.itemId = i;
			uiItem.cost = managers[i].cost;
			uiItem.costLabel.text = Utils.GetFormattedNumber(managers[i].cost, managers[i].currencyType, true);
			uiItem.nameLabel.text = StringMgr.Instance.itemName[i];
			uiItem.descriptionLabel.text = I2.Loc.LocalizationManager.GetTermTranslation("Manager/Runs") + " " + StringMgr.Instance.itemName[i];

			uiItem.sprite.atlas = SpriteMgr.Instance.conArtists[i].atlas;
			uiItem.sprite.spriteName = SpriteMgr.Instance.conArtists[i].spriteName;
			uiItem.sprite.MakePixelPerfect();
			uiItem.sprite.transform.localScale = Vector3.one * Const.ManagerSpriteScale;

			items[countItem] = uiItem;
			countItem++;
		}

		grid.Reposition();
	}
}
