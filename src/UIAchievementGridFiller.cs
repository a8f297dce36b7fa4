/*
 * Builds a grid of achievement tiles once in Awake and refreshes their locked or unlocked look
 * each time the object is enabled. Awake clears any existing tiles. FillGridItems then creates one
 * tile for each per-item unlock, followed by one for each everything-unlock, and stores them in
 * items in that order. UpdateGridItems walks the same two loops in the same order, so its running
 * counter lands on the matching tile index. If the two loop orders ever differ, visuals would be
 * applied to the wrong tiles.
 */
using I2.Loc;
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class UIAchievementGridFiller : IFillerBase
{
    /// <summary>
    /// The prefab must be a GameObject carrying a UIAchievementItem component, because
    /// FillGridItems casts it with as and calls GetComponent without any check.
    /// </summary>
    public Object prefab;
    private UIGrid grid;


    public override void Awake()
    {
        base.Awake();

        grid = GetComponent<UIGrid>();

        // Any UIAchievementItem children already under this object are destroyed before filling,
        // so the new tiles are not mixed with older ones.
        DestroyAll();
        FillGridItems();
    }

    /// <summary>
    /// In Unity, Awake runs before the first OnEnable, so items is already filled on the first
    /// refresh; each later re-enable re-checks the tiles against the current profile levels.
    /// </summary>
    private void OnEnable()
    {
        UpdateGridItems();
    }

    private void DestroyAll()
    {
        var children = transform.GetComponentsInChildren<UIAchievementItem>();

        foreach (var child in children)
        {
            Destroy(child.gameObject);
        }
    }

    private void FillGridItems()
    {
        // The array size comes from GetTotalCount, which must equal the per-item unlock count plus
        // the everything-unlock count; otherwise items[itemCounter] runs out of range or leaves
        // empty slots.
        items = new UIAchievementItem[AchievementsMgr.Instance.GetTotalCount()];

        var itemCounter = 0;
        for (var i = 0; i < MyProfile.NumItems; i++)
        {
            for (var j = 0; j < AchievementsMgr.Instance.itemUnlocks[i].unlocks.Length; j++)
            {
                // Layout is row-major with rows growing downward, hence the minus: with numCols =
                // 4, tile 9 gets row 2, col 1, giving (cellWidth, -2 * cellHeight).
                var row = itemCounter / numCols;
                var col = itemCounter % numCols;
                var position = new Vector3(col * grid.cellWidth, -row * grid.cellHeight, 0);

                var go = Instantiate(prefab) as GameObject;
                go.transform.parent = this.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = position;

                var level = AchievementsMgr.Instance.itemUnlocks[i].unlocks[j].level;
                var item = go.GetComponent<UIAchievementItem>();
                item.targetLevelLabel.text = level.ToString();
                // The item index i picks the atlas and sprite and is cast to both AchievementType
                // and ItemType, so itemUnlocks, the SpriteMgr arrays and both enums must share one
                // order.
                item.itemSprite.atlas = SpriteMgr.Instance.itemAtlas[i];
                item.itemSprite.spriteName = SpriteMgr.Instance.itemSprite[i];
                item.itemSprite.MakePixelPerfect();
                item.itemSprite.transform.localScale = Vector3.one * Const.AchItemSpriteScale;
                item.type = (Enums.AchievementType)i;
                item.typeToReward = AchievementsMgr.Instance.itemUnlocks[i].unlocks[j].typeToReward;
                item.unlockType = AchievementsMgr.Instance.itemUnlocks[i].unlocks[j].unlockType;
                item.boostFactor = AchievementsMgr.Instance.itemUnlocks[i].unlocks[j].boostFactor;
                // The name term is built from the ItemType name plus a two-digit unlock index, so
                // j = 3 gives the suffix "03" and j = 12 gives "12".
                item.nameStr = LocalizationManager.GetTermTranslation("Unlock/" + ((Enums.ItemType)i).ToString() + j.ToString("00")).ToUpper();
                items[itemCounter] = item;

                itemCounter++;
            }
        }

        for (var k = 0; k < AchievementsMgr.Instance.everythingUnlock.unlocks.Length; k++)
        {
            var row = itemCounter / numCols;
            var col = itemCounter % numCols;
            var position = new Vector3(col * grid.cellWidth, -row * grid.cellHeight, 0);

            var go = Instantiate(prefab) as GameObject;
            go.transform.parent = this.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = position;

            var level = AchievementsMgr.Instance.everythingUnlock.unlocks[k].level;
            var item = go.GetComponent<UIAchievementItem>();
            item.targetLevelLabel.text = level.ToString();
            // itemAtlas and itemSprite need an entry after the businesses' for everything-unlocks.
            item.itemSprite.atlas = SpriteMgr.Instance.itemAtlas[(int)Enums.AchievementType.Everything];
            item.itemSprite.spriteName = SpriteMgr.Instance.itemSprite[(int)Enums.AchievementType.Everything];
            item.itemSprite.MakePixelPerfect();
            item.itemSprite.transform.localScale = Vector3.one * Const.AchAllSpriteScale;
            item.type = Enums.AchievementType.Everything;
            item.typeToReward = AchievementsMgr.Instance.everythingUnlock.unlocks[k].typeToReward;
            item.unlockType = AchievementsMgr.Instance.everythingUnlock.unlocks[k].unlockType;
            item.boostFactor = AchievementsMgr.Instance.everythingUnlock.unlocks[k].boostFactor;
            // Unlike the per-item tiles, the everything-unlock name is taken straight from the
            // unlock data without a localization lookup.
            item.nameStr = AchievementsMgr.Instance.everythingUnlock.unlocks[k].nameStr;
            items[itemCounter] = item;

            itemCounter++;
        }

        // Once every tile has its manual position, UIGrid is asked to lay out its children.
        grid.Reposition();
    }

    /// <summary>
    /// A per-item tile unlocks when that item's profile level reaches the target level.
    /// Everything-tiles compare against GetMinLevel instead: if it returns 12, a tile targeting 25
    /// stays locked.
    /// </summary>
    private void UpdateGridItems()
    {
        var itemCounter = 0;
        
        for (var i = 0; i < MyProfile.NumItems; i++)
        {
            for (var j = 0; j < AchievementsMgr.Instance.itemUnlocks[i].unlocks.Length; j++)
            {
                int level = AchievementsMgr.Instance.itemUnlocks[i].unlocks[j].level;
                var unlocked = MyProfile.Instance.GetLevel(i) >= level;

                UpdateAchVisuals(itemCounter, unlocked);

                itemCounter++;
            }
        }

        var minLevel = MyProfile.Instance.GetMinLevel();
        for (var k = 0; k < AchievementsMgr.Instance.everythingUnlock.unlocks.Length; k++)
        {
            int level = AchievementsMgr.Instance.everythingUnlock.unlocks[k].level;
            var unlocked = minLevel >= level;

            UpdateAchVisuals(itemCounter, unlocked);

            itemCounter++;
        }
    }

    /// <summary>
    /// count is an index into items, not a number of tiles. The lock and tick sprites are always
    /// set to opposite states, and the tint switches between the tile's own two colors.
    /// </summary>
    private void UpdateAchVisuals(int count, bool unlocked)
    {
        var item = (UIAchievementItem)items[count];
        item.lockSprite.gameObject.SetActive(!unlocked);
        item.tickSprite.gameObject.SetActive(unlocked);
        if (unlocked) {
            item.itemSprite.color = item.unlockedColor;
        } else {
            item.itemSprite.color = item.lockedColor;
        }
    }
}
