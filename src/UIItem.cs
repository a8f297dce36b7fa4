/*
 * Drives one business row each frame from the profile. It updates the progress bar or fast texture
 * animation, achievement progress, level, profit, bulk level-up cost and multiplier, wait timer
 * and button states. It also shows the first-purchase button until the item is bought. When that
 * purchase becomes affordable for certain item ids, it raises tutorials or the rate popup.
 * GetLevelUpCostStr writes maxMult as a side effect, so it must run before GetLevelUpMultStr reads
 * it.
 */
using UnityEngine;
using I2.Loc;

public class UIItem : MonoBehaviour
{
    [Header("Common")]
    public Enums.ItemType itemType;

    [Header("Item Profit Normal button")]
    [SerializeField]
    private UISlider profitSlider;

    [SerializeField]
    private UISlider achievementSlider;

    [SerializeField]
    private UILabel levelLabel;

    [SerializeField]
    private UILabel profitLabel;

    [SerializeField]
    private UILabel levelUpMultLabel;

    [SerializeField]
    private UILabel levelUpCostLabel;

    [SerializeField]
    private GameObject waitTimerGO;

    [SerializeField]
    private UILabel waitTimerLabel;

    [SerializeField]
    private UIButton startWorkingButton;

    [SerializeField]
    private UIButton startWorkingSliderButton;

    [SerializeField]
    private UIButton buyLevelUpButton;

    [SerializeField]
    private UnityEngine.Color buyLevelUpEnabled = Color.white;

    [SerializeField]
    private UnityEngine.Color buyLevelUpDisabled = Color.grey;

    [SerializeField]
    private GameObject itemContainer;


    [Header("Item Profit Fast button")]

    [SerializeField]
    private GameObject fastSliderGO;
    [SerializeField]
    private UITextureOffsetAnim profitTiledFastAnim;
    /// <summary>
    /// Durations below this threshold, while a manager is enabled, switch the row from the slider
    /// to the scrolling texture.
    /// </summary>
    [SerializeField]
    private float profitTiledFastMinDuration = 0.3f;
    /// <summary>
    /// x is the scroll speed at the threshold duration and y the speed at duration zero.
    /// </summary>
    [SerializeField]
    private Vector2 profitTiledFastRange = new Vector2(-0.1f, -0.5f);


    [Header("First buy button")]
    [SerializeField]
    private UIButton buyItemButton;
    [SerializeField]
    private UISprite buyItemSprite;
    [SerializeField]
    private Color topSpriteEnabled;
    [SerializeField]
    private Color topSpriteDisabled;
    [SerializeField]
    private UISprite buyItemTopSprite;
    [SerializeField]
    private Color priceEnabled;
    [SerializeField]
    private Color priceDisabled;
    [SerializeField]
    private UILabel buyItemPriceLabel;
    [SerializeField]
    private UILabel buyItemInitialCostLabel;



    /// <summary>
    /// Filled through the out parameter of GetMultiLevelUpCost in GetLevelUpCostStr.
    /// </summary>
    int maxMult;

    public int itemId {
        get { return (int)itemType; }
    }

    /// <summary>
    /// Cached in Awake so Update can recolor the level-up button's labels without searching its
    /// children every frame.
    /// </summary>
    UILabel[] buyLabels;

    void Awake() {
        buyItemInitialCostLabel.text = GetItemInitialCostStr();

        // This is only the starting choice; Update can later switch the fast mode on but never
        // back off.
        var isGoingfast = IsGoingFast();
        fastSliderGO.SetActive(isGoingfast);
        profitSlider.gameObject.SetActive(!isGoingfast);

        buyLabels = buyLevelUpButton.transform.GetComponentsInChildren<UILabel>();
    }

    bool IsGoingFast() {
        if(MyProfile.Instance.GetDuration(itemId) < profitTiledFastMinDuration && MyProfile.Instance.IsManagerEnabled(itemId)) {
            return true;
        }

        return false;
    }

    void Update() {
        // Once the fast slider is active it is never deactivated here, so a later longer duration
        // keeps the texture animation.
        if(!fastSliderGO.activeInHierarchy && IsGoingFast()) {
            fastSliderGO.SetActive(true);
            profitSlider.gameObject.SetActive(false);
        }

        if(fastSliderGO.activeInHierarchy) {
            // With threshold 0.3 and duration 0.15, val is 0.5 and speed is Lerp(-0.1, -0.5, 0.5)
            // = -0.3. Lerp clamps t, so any duration at or above the threshold gives -0.1.
            var val = ((float)MyProfile.Instance.GetDuration(itemId)) / profitTiledFastMinDuration;

            profitTiledFastAnim.speed = Mathf.Lerp(profitTiledFastRange.x, profitTiledFastRange.y, 1 - val);
        } else {
            profitSlider.value = GetProfitProgress();
        }

        achievementSlider.value = GetAchievementProgress();
        levelLabel.text = GetLevelStr();
        profitLabel.text = GetProfitStr();
        levelUpCostLabel.text = GetLevelUpCostStr();
        levelUpMultLabel.text = GetLevelUpMultStr();
        waitTimerLabel.text = GetWaitTimeStr();

        var isWorking = MyProfile.Instance.IsWorking(itemId);
        startWorkingButton.isEnabled = !isWorking;
        startWorkingSliderButton.isEnabled = !isWorking;

        waitTimerGO.SetActive(isWorking);

        int multi = 0;
        // The multiplier returned through multi is not used here; the button is enabled when cash
        // covers the bulk cost.
        var canBuyLevelUp = MyProfile.Instance.GetCurrency(Enums.CurrencyType.Cash) >= MyProfile.Instance.GetMultiLevelUpCost(itemId, out multi);
        buyLevelUpButton.isEnabled = canBuyLevelUp;
        for (int i = 0; i < buyLabels.Length; i++) {
            buyLabels[i].color = canBuyLevelUp ? buyLevelUpEnabled : buyLevelUpDisabled;
        }

        var isItemEnabled = MyProfile.Instance.IsItemEnabled(itemId);
        buyItemButton.gameObject.SetActive(!isItemEnabled);
        itemContainer.SetActive(isItemEnabled);

        // This is false whenever the item is already owned, so the price styling only matters
        // while the buy button is shown.
        var isEnoughtToBuyFirstTime = !isItemEnabled && MyProfile.Instance.GetCurrency(Enums.CurrencyType.Cash) >= EconomyMgr.Instance.InitialCost[itemId];
        buyItemButton.isEnabled = isEnoughtToBuyFirstTime;
        buyItemSprite.enabled = isEnoughtToBuyFirstTime;
        buyItemTopSprite.color = isEnoughtToBuyFirstTime ? topSpriteEnabled : topSpriteDisabled;
        buyItemPriceLabel.color = isEnoughtToBuyFirstTime ? priceEnabled : priceDisabled;

        /* Tutorials */
        if(isEnoughtToBuyFirstTime) {
            // Each tutorial is raised only if it is not passed and not already showing; the
            // showing check stops HideAll and ShowTutorial from repeating every frame.
            if (itemId == 1 && !MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial04_Diversify) && !UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial04_Diversify)) {
                UITutorialMgr.Instance.HideAll();
                UITutorialMgr.Instance.ShowTutorial(TutorialType.Tutorial04_Diversify);
            }
            // The go-legit tutorial also waits until the hire-managers tutorial is passed.
            if (itemId == 3 && !MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial06_GoLegit) && !UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial06_GoLegit) && MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial05_HireManagers)) {
                UITutorialMgr.Instance.HideAll();
                UITutorialMgr.Instance.ShowTutorial(TutorialType.Tutorial06_GoLegit);
            }
            if (itemId == 4 && !MyProfile.Instance.HasPassedTutorial(TutorialType.Tutorial07_WatchAds) && !UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial07_WatchAds)) {
                UITutorialMgr.Instance.HideAll();
                UITutorialMgr.Instance.ShowTutorial(TutorialType.Tutorial07_WatchAds);
            }
            // The rate popup is raised only while HasShownRatePopup is false.
            if (itemId == 7 && !MyProfile.Instance.HasShownRatePopup()) {
                MyProfile.Instance.ShowRatePopup();
            }
        } else {
            // When the purchase stops being affordable, tutorials 04 and 06 are hidden again;
            // tutorial 07 is not hidden here.
            if (itemId == 1 && UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial04_Diversify)) {
                UITutorialMgr.Instance.HideTutorial(TutorialType.Tutorial04_Diversify);
            }
            if (itemId == 3 && UITutorialMgr.Instance.IsShowingTutorial(TutorialType.Tutorial06_GoLegit)) {
                UITutorialMgr.Instance.HideTutorial(TutorialType.Tutorial06_GoLegit);
            }
        }
    }

    float GetProfitProgress()
    {
        return (float)MyProfile.Instance.GetProgress(itemId);
    }

    float GetAchievementProgress()
    {
        var currLevel = MyProfile.Instance.GetLevel(itemId);
        var startAchLevel = MyProfile.Instance.GetStartAchievementLevel(itemId);
        var endAchLevel = MyProfile.Instance.GetEndAchievementLevel(itemId);
        // Gives the fraction of the way between the two achievement levels: level 35 between 25
        // and 50 gives 10 / 25 = 0.4. The start and end levels must differ for a finite result.
        return ((float)(currLevel - startAchLevel)) / ((float)(endAchLevel - startAchLevel));
    }

    string GetLevelStr()
    {
        return MyProfile.Instance.GetLevel(itemId).ToString();
    }

    string GetProfitStr()
    {
        return Utils.GetFormattedNumber(MyProfile.Instance.GetProfit(itemId), Enums.CurrencyType.Cash, true, false);
    }

    string GetLevelUpCostStr()
    {
        // Passing the field by out updates maxMult every frame when this label is built.
        return Utils.GetFormattedNumber(MyProfile.Instance.GetMultiLevelUpCost(itemId, out maxMult), Enums.CurrencyType.Cash, true, true);
    }

    string GetLevelUpMultStr()
    {
        return "x" + maxMult.ToString();
    }

    string GetItemInitialCostStr()
    {
        return Utils.GetFormattedNumber(EconomyMgr.Instance.InitialCost[itemId], Enums.CurrencyType.Cash, true, false);
    }

    string GetWaitTimeStr()
    {
        return MyProfile.Instance.GetWaitTimeStr(itemId);
    }
}
