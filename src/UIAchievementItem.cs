/*
 * Represents one achievement tile that holds the unlock data written by the grid filler. On click,
 * it hides the previous selection highlight, swaps the subtitle texts and passes its data to
 * AchievementsMgr, so only one tile shows a selector at a time.
 */
using UnityEngine;

public class UIAchievementItem : IItemBase
{
    public UILabel targetLevelLabel;
    public UISprite selectorSprite;

    public UISprite itemSprite;
    public UISprite tickSprite;
    public UISprite lockSprite;
    public UISprite bgFillSprite;
    public UISprite bgBorderSprite;

    public Enums.AchievementType type;
    public Enums.AchievementType typeToReward; 
    public Enums.UnlockType unlockType;
    public int boostFactor;
    public string nameStr;

    public Color unlockedColor = Color.white;
    public Color lockedColor = Color.grey;

    /// <summary>
    /// This field is static, so every tile shares it; a click can therefore hide whichever tile's
    /// selector was shown last.
    /// </summary>
    static GameObject lastSelectedGO = null;

    /// <summary>
    /// Each tile starts unselected when enabled, but lastSelectedGO is left as it was.
    /// </summary>
    private void OnEnable()
    {
        selectorSprite.gameObject.SetActive(false);
    }


    public void OnClick()
    {
        if (lastSelectedGO != null)
        {
            lastSelectedGO.SetActive(false);
        }

        UIAchievementSubtitle.Instance.OnHideInitialText();

        // The target level is passed as the label's text, which is the string the grid filler
        // wrote from the unlock level.
        AchievementsMgr.Instance.OnClickAchievement(type, targetLevelLabel.text, typeToReward, unlockType, boostFactor, nameStr);

        selectorSprite.gameObject.SetActive(true);
        lastSelectedGO = selectorSprite.gameObject;
    }

}
