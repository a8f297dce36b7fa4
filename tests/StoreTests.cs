using Enums;
using UnityEngine;
using Xunit;

// Investors and restart, the store, gold packs, the ad boost and the offerwall (J7 to J11), played through the example's scene.
public class StoreTests : GameTest
{
    // Gold for a try comes from the offerwall, as a player gets it.
    static void OfferGold(int gold)
    {
        Run("offer " + gold, "frames 2", "click PopupOk");
    }

    // The text of the label named child under the first active object named parent.
    static string Text(string parent, string child)
    {
        foreach (string line in Host.Exec("show " + parent).Split('\n'))
            if (line.Contains("/" + child + ": "))
                return line.Substring(line.IndexOf("/" + child + ": ") + child.Length + 3).Replace("\\n", "\n");
        return null;
    }

    static void WatchAd()
    {
        Run("click AdButton", "click AdYes", "frames 3", "click AdThanksOk");
    }

    // J7: the investors' restart button opens the restart popup.
    [Fact]
    public void RestartCollectsTheGodfathersOfLifetimeCash()
    {
        Run("click OpenInvestors", "click Restart");
        Assert.Equal("Earn more cash first: a restart now would give you no godfathers.", Text("Popup"));
        Assert.False(IsActive("PopupYes"));
        Run("click PopupOk");

        Earn(1e4);
        Run("click CloseInvestors", "click OpenUpgrades", "click BuyUpgrade 1", "click CloseUpgrades", "click OpenInvestors");
        Earn(4e15);
        Profile.OnBuyManager(0);
        Run("frames 1");
        Assert.Equal("0", Text("TotalAngels", "Value"));
        Assert.Equal("2%", Text("BonusPerAngels", "Value"));
        Assert.Equal("300", Text("GainedWinRestart", "Value"));

        Run("click Restart");
        Assert.Equal("Sell all shares and restart to collect 300?", Text("Popup"));
        Run("click PopupYes", "frames 2");
        Assert.False(IsActive("Popup"));
        Assert.Equal("300", Text("TotalAngels", "Value"));
        Assert.Equal("0", Text("GainedWinRestart", "Value"));
        Assert.Equal(0, Profile.GetCurrency(CurrencyType.Cash));
        Assert.False(Profile.IsManagerEnabled(0));
        Assert.Equal(4e15 + 1e4, Profile.GetLifetimeCash());
        // 1 + 300 godfathers x 2%
        Assert.Equal(7, Profile.GetProfit(0), 6);
        // The bought cash row is back on the list.
        Run("click CloseInvestors", "click OpenUpgrades");
        Assert.Equal("0/17", Text("Completion"));
    }

    // J8: claim without restart, the x4 ad bonus and the three time warps.
    [Fact]
    public void StoreClaimAdBonusAndTimeWarpsGoThroughTheirPopups()
    {
        OfferGold(200);
        Earn(4e15);
        Profile.OnBuyManager(0);
        Run("click OpenStore", "click StoreClaim", "click PopupYes");
        Assert.Equal(300, Profile.GetAngelsOwned());
        Assert.Equal(4e15 - 1000, Profile.GetCurrency(CurrencyType.Cash));

        Run("click StoreAdBonus", "click PopupYes");
        Assert.Equal(4, Profile.GetAdBonusMultiplier());
        Assert.Equal("Equipped", Text("StoreAdBonus"));
        Assert.Equal("StoreAdBonus is disabled", Run("click StoreAdBonus"));

        // $7 a cycle (300 godfathers) of 0.6 s, for 1, 7 and 14 days.
        foreach (int days in new[] { 1, 7, 14 })
        {
            double profits = 7 * 144000 * days;
            Run("click StoreWarp" + days);
            Assert.EndsWith(Utils.GetFormattedNumber(profits, CurrencyType.Cash) + "?", Text("Popup"));
            double cash = Profile.GetCurrency(CurrencyType.Cash);
            Run("click PopupYes");
            Assert.Equal(cash + profits, Profile.GetCurrency(CurrencyType.Cash));
        }
        Assert.Equal(200 - 20 - 30 - 10 - 25 - 40, Profile.GetGold());
    }

    // J8: x3, x12 and limos raise every profit; each is equipped or counted.
    [Fact]
    public void StoreMultipliersAndLimoRaiseEveryProfit()
    {
        OfferGold(170);
        Run("click OpenStore", "click StoreX3", "click PopupYes");
        Assert.Equal(3, Profile.GetProfit(0), 6);
        Assert.Equal("Equipped", Text("StoreX3"));
        Run("click StoreX12", "click PopupYes");
        Assert.Equal(12, Profile.GetProfit(0), 6);
        Assert.Equal("Equipped", Text("StoreX12"));
        Assert.Equal("Equipped", Text("StoreX3"));
        Run("click StoreLimo", "click PopupYes", "click StoreLimo", "click PopupYes");
        Assert.Equal("You Own 2 Gold Limo", Text("BoxGoldLimo", "Desc"));
        Assert.Equal(36, Profile.GetProfit(0), 6);
        Assert.Equal(0, Profile.GetGold());
    }

    // J8: nothing to gain gives the no-earn popup; short of gold, Yes leads to the gold screen and back.
    [Fact]
    public void StoreWithoutEarningsOrGold()
    {
        Run("click OpenStore");
        foreach (string item in new[] { "StoreClaim", "StoreWarp1", "StoreWarp7", "StoreWarp14" })
        {
            Run("click " + item);
            Assert.Equal("Hire a manager or earn some cash first.", Text("Popup"));
            Run("click PopupOk");
        }

        OfferGold(45);
        Earn(1000);
        Profile.OnBuyManager(0);
        Run("click StoreX12", "click PopupYes");
        Assert.Equal("Not enough gold. Get more gold?", Text("Popup"));
        Run("click PopupYes");
        Assert.True(IsActive("GoldPacks"));
        Assert.False(IsActive("Store"));
        Assert.False(IsActive("Popup"));
        Run("click CloseGold");
        Assert.True(IsActive("Store"));
        Assert.Equal(45, Profile.GetGold());
        Assert.Equal(1, Profile.GoldProfitMultiplier);
    }

    // J9: billing answers unpaid and credits nothing; the special offer likewise.
    [Fact]
    public void GoldPacksShowTheirPricesAndAreAnsweredUnpaid()
    {
        Assert.Equal("55\nGOLD", Text("OfferGold"));
        Run("click SpecialOfferBuy", "frames 2");
        Assert.True(IsActive("SpecialOffer"));
        Run("click OpenStore", "click StoreMoreGold");
        Assert.Equal("30 GOLD BARS", Text("GoldBox1", "Amount"));
        Assert.Equal("$1.99", Text("GoldBox1", "Price"));
        Assert.Equal("2000 GOLD BARS", Text("GoldBox6", "Amount"));
        Assert.Equal("$99.99", Text("GoldBox6", "Price"));
        Run("click Gold1", "click Gold6", "frames 2");
        Assert.Equal(0, Profile.GetGold());
        Assert.Equal(1, Profile.GoldProfitMultiplier);
        Assert.True(IsActive("GoldPacks"));
    }

    // J9: only a test's own call makes billing pay.
    [Fact]
    public void PaidPurchasesCreditGoldAndTheOfferAlsoX3()
    {
        Run("click OpenStore", "click StoreMoreGold");
        SmartIAP.Instance().TestPayNextPurchase("gold.pack02");
        Run("click Gold2", "frames 2");
        Assert.Equal(80, Profile.GetGold());
        Assert.True(IsActive("Store"));

        Run("click CloseStore");
        SmartIAP.Instance().TestPayNextPurchase("gold.specialoffer");
        Run("click SpecialOfferBuy", "frames 2");
        Assert.Equal(135, Profile.GetGold());
        Assert.Equal(3, Profile.GoldProfitMultiplier);
        Assert.False(IsActive("SpecialOffer"));
    }

    // J10: confirm, the ad, thank you; x2 for two hours, each ad adds two up to the cap; x4 once bought.
    [Fact]
    public void AdBoostMultipliesProfitsWhileItsTimerCountsDown()
    {
        Assert.Equal("Tap Here", Text("AdTimer"));
        Run("click AdButton");
        Assert.True(IsActive("AdConfirmation"));
        Run("click AdYes");
        Assert.True(IsActive("AdWaitFactoring"));
        Run("frames 3");
        Assert.True(IsActive("AdThankYou"));
        Run("click AdThanksOk");
        Assert.Equal("02:00:00", Text("AdTimer"));
        Assert.Equal("Profits x2", Text("AdBonus"));
        Assert.Equal(2, Profile.GetProfit(0), 6);

        Run("wait 60");
        Assert.Equal("01:59:00", Text("AdTimer"));
        WatchAd();
        Assert.Equal("03:59:00", Text("AdTimer"));
        WatchAd(); WatchAd(); WatchAd();
        Assert.Equal("08:00:00", Text("AdTimer"));

        OfferGold(30);
        Run("click OpenStore", "click StoreAdBonus", "click PopupYes", "click CloseStore");
        Assert.Equal("Profits x4", Text("AdBonus"));
        Assert.Equal(4, Profile.GetProfit(0), 6);
        Run("wait 28800");
        Assert.Equal("Tap Here", Text("AdTimer"));
        Assert.Equal(1, Profile.GetProfit(0), 6);

        // Rewarded requests that show nothing leave no reward for the plain interstitial that closes next.
        Run("frames 3");
        Supersonic.Agent.start();   // the network has no video left
        AdMgr.OnShowInterstitial();
        AdMgr.OnShowRewardedAdUnit(RewardedAdType.Boostx2);   // the cached video fails to show
        AdMgr.OnShowRewardedAdUnit(RewardedAdType.Boostx2);   // no video, no interstitial
        Run("frames 2");
        Assert.Contains("Chartboost: interstitial shown", Debug.Lines);
        Assert.Equal("Tap Here", Text("AdTimer"));
    }

    // J10: before the ad service has answered its init, the no-ads popup.
    [Fact]
    public void NoAdsPopupBeforeTheAdServiceIsReady()
    {
        Engine.Reset();
        Scene.Load();
        Run("click AdButton");
        Assert.Equal("No ad is ready. Check your connection and try again.", Text("Popup"));
        Assert.False(IsActive("AdConfirmation"));
        Run("click PopupOk");
        Assert.Equal("Tap Here", Text("AdTimer"));
    }

    // J11: offerwall gold arrives with its popup when the offerwall closes, and when it opens at launch.
    [Fact]
    public void OfferwallGoldArrivesWithItsPopup()
    {
        Run("offer 25", "frames 2");
        Assert.Equal("You got 25 FREE Gold Bars", Text("Popup"));
        Assert.Equal(25, Profile.GetGold());
        Run("click PopupOk");

        ServerConnectivity.instance.Credit(40);
        Run("relaunch", "frames 2");
        Assert.Equal("You got 40 FREE Gold Bars", Text("Popup"));
        Assert.Equal(65, Profile.GetGold());
        Assert.Equal(0, ServerConnectivity.PendingGold);
    }
}
