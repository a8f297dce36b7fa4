/*
 * Holds the unlock tables (one list per business, plus one list for all businesses at once) and
 * turns them into counts, the unlocks screen's subtitle and a timed popup. MyProfile calls
 * ShowUnlock when a level gain crosses an unlock. ShowUnlock fills and opens the popup and sets a
 * deadline, and Update checks that deadline each frame to hide the popup after popupTime real
 * seconds.
 */
using UnityEngine;
using I2.Loc;
using Enums;

/// <summary>
/// Unlock tables per business and for every business at once, the unlocks screen's subtitle and the
/// achievement popup.
/// </summary>
public class AchievementsMgr : MonoBehaviour
{
    public static AchievementsMgr Instance;

    /// <summary>
    /// Indexed by business, the same index MyProfile's level arrays use, so AchievementType values
    /// 0 to 9 pick a list here.
    /// </summary>
    public UnlockList[] itemUnlocks = new UnlockList[MyProfile.NumItems];
    public UnlockList everythingUnlock;

    [SerializeField]
    private UIAchievementPopup popup;
    [SerializeField]
    private float popupTime = 3f;

    /// <summary>
    /// Negative while no popup is waiting to be hidden.
    /// </summary>
    private float hidePopupTime = -1f;

    void Awake()
    {
        Instance = this;
    }

    public int GetTotalCount()
    {
        int count = everythingUnlock.unlocks.Length;
        for (int i = 0; i < itemUnlocks.Length; i++)
        {
            count += itemUnlocks[i].unlocks.Length;
        }
        return count;
    }

    /// <summary>
    /// A business unlock counts once that business's level reaches it, and an Everything unlock
    /// once the lowest level over all businesses does. An unowned business reads as level 0, so it
    /// keeps every Everything unlock above 0 from counting.
    /// </summary>
    public int GetUnlockedCount()
    {
        int count = 0;
        for (int i = 0; i < itemUnlocks.Length; i++)
        {
            foreach (UnlockInfo unlock in itemUnlocks[i].unlocks)
            {
                if (MyProfile.Instance.GetLevel(i) >= unlock.level) count++;
            }
        }
        foreach (UnlockInfo unlock in everythingUnlock.unlocks)
        {
            if (MyProfile.Instance.GetMinLevel() >= unlock.level) count++;
        }
        return count;
    }

    public void OnClickAchievement(AchievementType type, string level, AchievementType typeToReward, UnlockType unlockType, int boostFactor, string nameStr)
    {
        UIAchievementSubtitle.Instance.subtitleText01GO.GetComponent<UILabel>().text = nameStr;
        UIAchievementSubtitle.Instance.subtitleText02GO.GetComponent<UILabel>().text = GetTypeName(type) + " " + LocalizationManager.GetTermTranslation("Level")
            + " " + level + ": " + GetRewardStr(typeToReward, unlockType, boostFactor);
    }

    public void ShowUnlock(AchievementType type, UnlockInfo unlock)
    {
        // A business unlock takes its name from a term made of the business name and the unlock's
        // two-digit position in its list, so the third Car unlock reads Unlock/Car02.
        popup.nameLabel.text = type == AchievementType.Everything ? unlock.nameStr
            : LocalizationManager.GetTermTranslation("Unlock/" + (ItemType)type + System.Array.IndexOf(itemUnlocks[(int)type].unlocks, unlock).ToString("00")).ToUpper();
        popup.descLabel.text = GetRewardStr(unlock.typeToReward, unlock.unlockType, unlock.boostFactor);
        popup.itemSprite.atlas = SpriteMgr.Instance.itemAtlas[(int)type];
        popup.itemSprite.spriteName = SpriteMgr.Instance.itemSprite[(int)type];

        ScreensListener.Instance.ShowAchievementsPopup();
        // Real time ignores the game's time scale. A later unlock pushes the deadline out again,
        // so the newest popup stays up for the full time.
        hidePopupTime = Time.realtimeSinceStartup + popupTime;
    }

    void Update()
    {
        if (hidePopupTime >= 0 && Time.realtimeSinceStartup >= hidePopupTime)
        {
            hidePopupTime = -1f;
            ScreensListener.Instance.HideAchievementsPopup();
        }
    }

    string GetTypeName(AchievementType type)
    {
        return type == AchievementType.Everything ? LocalizationManager.GetTermTranslation("Everything") : StringMgr.Instance.itemName[(int)type];
    }

    string GetRewardStr(AchievementType typeToReward, UnlockType unlockType, int boostFactor)
    {
        return GetTypeName(typeToReward) + " " + LocalizationManager.GetTermTranslation(unlockType == UnlockType.Speed ? "Unlock/Speed" : "Unlock/Profit") + " x" + boostFactor;
    }
}
