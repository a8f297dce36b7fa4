/*
 * Plays the game's business screens through text commands and checks Profile and the shown labels
 * against worked amounts. Earn credits cash, Run sends commands such as click, frames, wait and
 * relaunch, and a click on a disabled button returns a message instead of acting. The figures
 * follow a first business that starts at level 1, pays 1 per level per cycle and costs 4 × 1.07^L
 * to raise from level L, and a second business that costs 60.
 */
using Enums;
using UnityEngine;
using Xunit;

// Jobs J1 to J6 and J22: businesses, unlocks, managers, upgrades and the main screen, played by clicks.
public class BusinessTests : GameTest
{
    /// <summary>
    /// Reads the label under the index-th object of that name, for buttons whose caption sits on a
    /// child.
    /// </summary>
    static string ButtonText(string name, int index)
    {
        return Host.Find(name, index).GetComponentInChildren<UILabel>().text;
    }

    [Fact]
    public void J1_BusinessIsBoughtOnceCashCoversIt()
    {
        // Business 1 costs 60: 59 is one short, and after 11 more the 70 leaves 10.
        Earn(59);
        Assert.Equal("Buy1 is disabled", Run("click Buy1"));
        Assert.False(Profile.IsItemEnabled(1));

        Earn(11);
        // A frame runs between earning and clicking, here and in the other tests, so the button
        // can show the new cash before it is clicked.
        Run("frames 1", "click Buy1");
        Assert.True(Profile.IsItemEnabled(1));
        Assert.Equal(10, Profile.GetCurrency(CurrencyType.Cash), 6);
        Assert.False(IsActive("Buy1"));
        Assert.Equal("1", Host.Find("Level", 1).GetComponent<UILabel>().text);
    }

    [Fact]
    public void J2_OneCyclePaysIntoCashAndTheLabelCountsUp()
    {
        UISlider bar = Host.Find("ProfitSlider").GetComponent<UISlider>();
        Run("click Start0", "frames 8");
        Assert.True(Profile.IsWorking(0));
        // Eight frames put the bar near half a cycle; nine more finish it and pay 1 at level 1.
        Assert.InRange(bar.value, 0.4f, 0.6f);
        Assert.Equal("00:00:01", Text("WaitTimer"));
        Assert.Equal("Start0 is disabled", Run("click Start0"));

        Run("frames 9");
        Assert.False(Profile.IsWorking(0));
        Assert.False(IsActive("WaitTimer"));
        Assert.Equal(1, Profile.GetCurrency(CurrencyType.Cash), 6);
        Assert.Equal(1, Profile.GetSessionCash(), 6);
        Assert.Equal(1, Profile.GetLifetimeCash(), 6);
        Assert.Equal("1", Text("Cash"));

        Earn(299);
        Run("frames 1");
        // After one frame the label has gone a third of the way from 1 to 300: 1 + 299 / 3 =
        // 100.67; 60 frames later it shows 300.
        Assert.Equal("100.67", Text("Cash"));
        Run("frames 60");
        Assert.Equal("300", Text("Cash"));
    }

    [Fact]
    public void J3_BuyMultiplierStepsAndLevelUpPaysTheShownCost()
    {
        Assert.Equal("LevelUp0 is disabled", Run("click LevelUp0"));
        Earn(100);
        Run("frames 1");
        Assert.Equal("1", Text("BuyMultiplier"));
        Assert.Equal("x1", Text("Mult"));
        // From level 1 the next level costs 4 × 1.07 = 4.28.
        Assert.Equal("$4.28", Text("Cost"));

        // The button cycles 1, 10, 100, MAX and back to 1. Ten levels cost 4.28 × (1.07^10 − 1) /
        // 0.07 = 59.13, and with 100 cash MAX gives 14, as 14 levels cost 96.52 and 15 would cost
        // 107.55.
        string[] labels = { "10", "100", "MAX", "1" }, mults = { "x10", "x100", "x14", "x1" }, costs = { "$59.13", "$52,993.51", "", "$4.28" };
        for (int i = 0; i < 4; i++)
        {
            Run("click BuyMultiplier");
            Assert.Equal(labels[i], Text("BuyMultiplier"));
            Assert.Equal(mults[i], Text("Mult"));
            if (costs[i].Length > 0) Assert.Equal(costs[i], Text("Cost"));
        }

        Run("click LevelUp0");
        Assert.Equal(2, Profile.GetLevel(0));
        // Back at x1 the click pays the shown 4.28: 100 − 4.28 = 95.72.
        Assert.Equal(95.72, Profile.GetCurrency(CurrencyType.Cash), 6);

        // Three clicks from 1 reach MAX, whose count is read from the label before buying.
        Run("click BuyMultiplier", "click BuyMultiplier", "click BuyMultiplier", "frames 1");
        int n = int.Parse(Text("Mult").Substring(1));
        Run("click LevelUp0");
        Assert.Equal(2 + n, Profile.GetLevel(0));
        Assert.Equal(n + 2 + "", Text("Level"));
        // Whatever cash remains must be short of the next level, which costs 4 × 1.07^(2 + n).
        Assert.True(Profile.GetCurrency(CurrencyType.Cash) < 4 * System.Math.Pow(1.07, 2 + n));
    }

    [Fact]
    public void J4_Level25HalvesTheCycleShowsThePopupAndTicksTheUnlock()
    {
        Earn(300);
        // x10 twice takes the business from level 1 to 21.
        Run("click BuyMultiplier", "frames 1", "click LevelUp0", "click LevelUp0");
        // Three clicks step the multiplier from 10 to 100, MAX and 1, so three single levels reach
        // 24.
        Run("click BuyMultiplier", "click BuyMultiplier", "click BuyMultiplier", "frames 1", "click LevelUp0", "click LevelUp0", "click LevelUp0");
        Assert.Equal(24, Profile.GetLevel(0));
        Assert.Equal(0.6, Profile.GetDuration(0), 6);
        Assert.False(IsActive("AchievementPopup"));

        Run("click LevelUp0");
        // Level 25 halves the 0.6-second cycle to 0.3 and shows the unlock popup.
        Assert.Equal(0.3, Profile.GetDuration(0), 6);
        UIAchievementPopup popup = Object.FindObjectOfType<UIAchievementPopup>();
        Assert.True(IsActive("AchievementPopup"));
        Assert.Equal("FAKE WATCHES I", popup.nameLabel.text);
        Assert.Equal("Fake Watches speed x2", popup.descLabel.text);
        // The popup is gone after 3.1 seconds.
        Run("wait 3.1");
        Assert.False(IsActive("AchievementPopup"));

        Run("click OpenUnlocks");
        // One of 63 unlocks is done, and only the first cell carries a tick.
        Assert.Equal("1/63", Text("Completion"));
        Assert.True(Host.Find("AchCell", 0).GetComponent<UIAchievementItem>().tickSprite.gameObject.activeSelf);
        Assert.False(Host.Find("AchCell", 1).GetComponent<UIAchievementItem>().tickSprite.gameObject.activeSelf);
        Run("click AchCell 0");
        Assert.Equal("FAKE WATCHES I", Text("Subtitle01"));
        Assert.Equal("Fake Watches Level 25: Fake Watches speed x2", Text("Subtitle02"));
    }

    [Fact]
    public void J5_HiredManagerRunsTheBusinessAlsoAfterARelaunch()
    {
        Earn(999);
        Run("click OpenManagers");
        // The first manager costs 1000, so 999 is refused and 1000 leaves 0.
        Assert.Equal("Hire is disabled", Run("click Hire 0"));
        Earn(1);
        Run("frames 1", "click Hire 0");
        Assert.True(Profile.IsManagerEnabled(0));
        Assert.Equal(0, Profile.GetCurrency(CurrencyType.Cash), 6);
        Assert.Equal("Car Theft", Text("ManagersGrid"));

        Run("click CloseManagers", "frames 40");
        // With no Start click the manager keeps the business running: 40 frames pay two cycles of
        // 1.
        Assert.Equal(2, Profile.GetCurrency(CurrencyType.Cash), 6);
        Assert.True(Profile.IsWorking(0));
        Assert.False(IsActive("FastSlider"));

        Earn(2000);
        // MAX levels bought with 2000 push the cycle under 0.3 seconds, where FastSlider replaces
        // ProfitSlider.
        Run("click BuyMultiplier", "click BuyMultiplier", "click BuyMultiplier", "frames 1", "click LevelUp0", "frames 1");
        Assert.True(Profile.GetDuration(0) < 0.3);
        Assert.True(IsActive("FastSlider"));
        Assert.False(IsActive("ProfitSlider"));

        // The manager and the fast slider survive a relaunch, and cash keeps rising without
        // clicks.
        Run("relaunch 1", "click OpenManagers");
        Assert.Equal("Car Theft", Text("ManagersGrid"));
        double cash = Profile.GetCurrency(CurrencyType.Cash);
        Run("click CloseManagers", "frames 30");
        Assert.True(Profile.GetCurrency(CurrencyType.Cash) > cash);
        Assert.True(IsActive("FastSlider"));
    }

    [Fact]
    public void J6_CashRowsTripleProfitAndQuickBuyBuysInOrder()
    {
        Earn(40000);
        Run("click OpenUpgrades", "frames 1");
        Assert.Equal("Loot Upgrades", Text("Title"));
        Assert.Equal("0/17", Text("Completion"));
        // Row 1 costs $10,000 and triples business 0's profit from 1 to 3.
        Assert.Equal("$10,000", Host.Find("Cost", 1).GetComponent<UILabel>().text);

        Run("click BuyUpgrade 1", "frames 1");
        Assert.Equal(3, Profile.GetProfit(0), 6);
        Assert.Equal("1/17", Text("Completion"));
        Assert.Equal("Car Theft", Host.Find("Name", 1).GetComponent<UILabel>().text);
        Assert.Equal("$25,000", Host.Find("Cost", 0).GetComponent<UILabel>().text);

        Run("click BuyUpgrade 0", "frames 1");
        // 40,000 − 10,000 − 25,000 = 5,000 left.
        Assert.Equal(5000, Profile.GetCurrency(CurrencyType.Cash), 6);
        Assert.Equal("2/17", Text("Completion"));
        Assert.Equal("Card Games", Host.Find("Name", 1).GetComponent<UILabel>().text);

        // A rebuild that reaches the end of the list stops at the last upgrade.
        Earn(8.667e9);
        // One click on row 0 buys twelve upgrades at once, taking completion from 2 to 14 of 17.
        Run("frames 1", "click BuyUpgrade 0", "frames 1");
        Assert.Equal("14/17", Text("Completion"));
        Assert.Equal("Quick Buy", Host.Find("Name", 0).GetComponent<UILabel>().text);
        Assert.NotNull(Host.Find("Name", 3));
        // Four rows remain: Quick Buy and the three unbought upgrades.
        Assert.Null(Host.Find("Name", 4));

        Run("click TabAngel");
        Assert.Equal("Godfather Upgrades", Text("Title"));
        Assert.True(IsActive("AngelGrid") && !IsActive("CashGrid"));
        Run("click TabGold");
        Assert.Equal("GOLD Upgrades", Text("Title"));
        Assert.True(IsActive("GoldGrid") && IsActive("TotalGold") && !IsActive("Completion"));
    }

    [Fact]
    public void J6_AngelRowWarnsBeforeSpendingAndGoldMultipliersShowEquipped()
    {
        Earn(1e15);
        // This leaves 150 godfathers, and the 100 gold credited next is for the Gold tab.
        Profile.SkipResetAndGetAngels();
        Profile.CreditGold(100);
        Run("click OpenUpgrades", "click TabAngel", "frames 1", "click BuyUpgrade 1");
        Assert.Equal("This will spend godfathers. Spend 10?", Text("Popup"));
        Run("click PopupNo");
        Assert.Equal(150, Profile.GetAngelsOwned());
        // No spends nothing; Yes spends the 10, leaving 140 with 10 sacrificed.
        Run("click BuyUpgrade 1", "click PopupYes", "frames 1");
        Assert.Equal(140, Profile.GetAngelsOwned());
        Assert.Equal(10, Profile.GetAngelsSacrificed());
        Assert.True(Profile.IsUpgradeEnabled(0, UpgradeListType.Angel));
        Assert.Equal("1/17", Text("Completion"));

        Run("click TabGold", "click BuyUpgrade 1", "frames 1");
        Assert.Equal(3, Profile.GoldProfitMultiplier);
        // An equipped row is disabled, so a second click is refused.
        Assert.Equal("Equipped", ButtonText("BuyUpgrade", 1));
        Assert.Equal("BuyUpgrade is disabled", Run("click BuyUpgrade 1"));
        Run("click BuyUpgrade 2", "frames 1");
        Assert.Equal(12, Profile.GoldProfitMultiplier);
        Assert.Equal("Equipped", ButtonText("BuyUpgrade", 2));
        // The two gold rows took 70 of the 100 gold.
        Assert.Equal(30, Profile.GetGold());
    }

    [Fact]
    public void J22_BadgesLightAndMenusOpenAndClose()
    {
        // Each menu hides Main while it is open and shows it again when closed.
        foreach (string screen in new[] { "Unlocks", "Upgrades", "Managers", "Investors", "Store", "Profile" })
        {
            Run("click Open" + screen);
            Assert.True(IsActive(screen) && !IsActive("Main"), screen);
            Run("click Close" + screen);
            Assert.True(!IsActive(screen) && IsActive("Main"), screen);
        }

        UIMainButtons buttons = Object.FindObjectOfType<UIMainButtons>();
        Run("frames 1");
        Assert.False(buttons.ManagerReadySprite.gameObject.activeSelf || buttons.UpgradeReadySprite.gameObject.activeSelf || buttons.InvestorsReadySprite.gameObject.activeSelf);
        // Earned cash adds up: 1000 lights the manager badge, 1000 + 9000 = 10,000 the upgrade
        // badge, and 1e13 the investors badge.
        Earn(1000);
        Run("frames 1");
        Assert.True(buttons.ManagerReadySprite.gameObject.activeSelf);
        Assert.False(buttons.UpgradeReadySprite.gameObject.activeSelf);
        Earn(9000);
        Run("frames 1");
        Assert.True(buttons.UpgradeReadySprite.gameObject.activeSelf);
        Assert.False(buttons.InvestorsReadySprite.gameObject.activeSelf);
        Earn(1e13);
        Run("frames 1");
        Assert.True(buttons.InvestorsReadySprite.gameObject.activeSelf);
    }

    [Fact]
    public void EverythingUnlockWaitsForTheLowestBusiness()
    {
        Earn(1e14);
        for (int i = 1; i < MyProfile.NumItems; i++)
            Profile.OnBuyItem(i);
        for (int i = 0; i < MyProfile.NumItems; i++)
        {
            Profile.SetBuyMultiplierInt(BuyMultiplier.x10);
            Profile.LevelUp(i);
            Profile.LevelUp(i);
            Profile.SetBuyMultiplierInt(BuyMultiplier.x1);
            // Every business starts at level 1; x10 twice plus four singles gives 1 + 20 + 4 = 25,
            // but business 9 gets three and stops at 24, so the lowest level is 24.
            for (int k = 0; k < (i < 9 ? 4 : 3); k++)
                Profile.LevelUp(i);
        }
        Assert.Equal(24, Profile.GetMinLevel());
        // Profit is 1 per level, so 25 at level 25.
        Assert.Equal(25, Profile.GetProfit(0), 6);

        // Raising business 9 to 25 fires EVERYTHING I, which triples business 0's profit to 75;
        // business 0's cycle is 0.3 from its own level-25 unlock.
        Run("frames 1", "click LevelUp9");
        Assert.Equal(25 * 3, Profile.GetProfit(0), 6);
        Assert.Equal(0.3, Profile.GetDuration(0), 6);
        Assert.Equal("EVERYTHING I", Object.FindObjectOfType<UIAchievementPopup>().nameLabel.text);
        Run("click OpenUnlocks");
        Assert.Equal("11/63", Text("Completion"));
    }

    [Fact]
    public void GoldRowShortOfGoldLeadsToTheGoldScreen()
    {
        // 49 gold is too little for row 2, so nothing is bought and the popup offers the gold
        // screen instead.
        Profile.CreditGold(49);
        Run("click OpenUpgrades", "click TabGold", "click BuyUpgrade 2");
        Assert.Equal(1, Profile.GoldProfitMultiplier);
        Assert.Equal(49, Profile.GetGold());
        Assert.Equal("Not enough gold. Get more gold?", Text("Popup"));
        Run("click PopupYes");
        Assert.True(IsActive("GoldPacks") && !IsActive("Upgrades") && !IsActive("Popup"));
    }

    [Fact]
    public void ManagerBadgeIsOnlyForOwnedBusinessesWithoutAManager()
    {
        UIMainButtons buttons = Object.FindObjectOfType<UIMainButtons>();
        Earn(1000);
        // Business 0 gets a manager, so while it is the only owned business the badge stays off;
        // buying business 1 for 60 adds an owned business without a manager, which lights the
        // badge.
        Profile.OnBuyManager(0);
        Earn(15060);
        Run("frames 1");
        Assert.False(buttons.ManagerReadySprite.gameObject.activeSelf);
        Run("click Buy1");
        Assert.True(buttons.ManagerReadySprite.gameObject.activeSelf);
    }
}
