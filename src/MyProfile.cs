/*
 * Keeps the player's state in fields and mirrors each change to PrefsWrapper, loading everything
 * in Awake and creating business 0 at level 1 on a first run. Update runs the production cycles: a
 * business without a manager pays one cycle per StartWorking and goes idle, while a managed one
 * pays every whole cycle that has elapsed and keeps its phase. A heartbeat date is flushed every
 * few seconds and on pause or quit. Start uses the gap since the last heartbeat to credit what
 * managers earned while the game was closed. Purchases go through Spend, and level gains go
 * through AddLevels, which applies the unlocks they cross.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Enums;

/// <summary>
/// The player's whole state: money, businesses, managers, upgrades, godfathers, gold, ad bonus,
/// social posts and tutorials. Loaded in Awake, saved through PrefsWrapper as it changes.
/// </summary>
public class MyProfile : MonoBehaviour {
    public static MyProfile Instance;

    public const int NumItems = 10;

    /// <summary>
    /// Seconds between heartbeat saves; each save also flushes PrefsWrapper, so unflushed Set calls
    /// elsewhere reach storage within this time.
    /// </summary>
    const float HeartBeatSecs = 5;

    /// <summary>
    /// RestartSession zeroes cash and sessionCash but keeps lifetimeCash, which drives the angel
    /// total and the leaderboard score.
    /// </summary>
    double cash, sessionCash, lifetimeCash;
    int gold;
    /// <summary>
    /// Spent angels move from owned to sacrificed, and GetAngelsInSession subtracts both from the
    /// total earned, so no angel is granted twice.
    /// </summary>
    double angelsOwned, angelsSacrificed, angelsBonusIncrement;
    int goldProfitMultiplier, goldLimo;
    double adBonusMultiplier;
    BuyMultiplier buyMultiplier;

    /// <summary>
    /// The arrays below are indexed by business; a startTime of Const.TimeNull marks a business as
    /// idle.
    /// </summary>
    bool[] hasItem = new bool[NumItems];
    bool[] hasManager = new bool[NumItems];
    int[] level = new int[NumItems];
    DateTime[] startTime = new DateTime[NumItems];
    double[] profitMultiplier = new double[NumItems];
    double[] speedMultiplier = new double[NumItems];

    bool[] passedTutorial = new bool[Enum.GetValues(typeof(TutorialType)).Length];
    bool hasRated, shownRatePopup;

    /// <summary>
    /// nextHeartBeat lives only in memory and is set by SaveHeartBeat.
    /// </summary>
    DateTime lastHeartBeat, nextHeartBeat, adBonusStartTime, facebookPostTime, twitterPostTime;
    /// <summary>
    /// welcomeProfitsCache keeps the welcome screen's amount, because a later time warp overwrites
    /// acumulatedProfitsCache.
    /// </summary>
    double secondsAway, acumulatedProfitsCache, welcomeProfitsCache;

    /// <summary>
    /// The setter saves the value but does not flush; the next heartbeat or explicit Save writes it
    /// out.
    /// </summary>
    public int GoldProfitMultiplier {
        get { return goldProfitMultiplier; }
        private set { goldProfitMultiplier = value; PrefsWrapper.SetInt(Keys.GoldProfitMultiplier, value); }
    }

    public int GoldLimo {
        get { return goldLimo; }
        private set { goldLimo = value; PrefsWrapper.SetInt(Keys.GoldLimo, value); }
    }

    #region unity methods

    void Awake() {
        Instance = this;
        Load();
        AudioListener.volume = PrefsWrapper.GetInt(Keys.Mute) == 1 ? 0 : 1;
    }

    // A session after a long absence first credits what the managers earned meanwhile.
    void Start() {
        bool hasHeartBeat = lastHeartBeat != Const.TimeNull;
        double away = hasHeartBeat ? (Const.TimeNow - lastHeartBeat).TotalSeconds : 0;

        // testWelcome forces the welcome screen even without a heartbeat; the gap is then 0, so
        // nothing is credited.
        if ((hasHeartBeat && away > Const.SecsToShowWelcome) || ScreensListener.Instance.testWelcome) {
            secondsAway = Math.Max(0, away);
            // secondsAway must be set first, because the recalculation reads it. Crediting then
            // restarts the managed businesses at now, so Update does not pay the same gap a second
            // time. Shorter absences are paid by Update's catch-up from the saved start times
            // instead.
            RecalculateAcumulatedProfitsCache(false, TimeWarpType.TimeWarpx1);
            welcomeProfitsCache = acumulatedProfitsCache;
            CreditBalanceAndResetTimers(acumulatedProfitsCache);
            ScreensListener.Instance.OnOpenWelcome();
        }

        SaveHeartBeat();
    }

    void Update() {
        DateTime now = Const.TimeNow;
        bool paid = false;

        for (int i = 0; i < NumItems; i++) {
            if (!hasItem[i])
                continue;

            if (startTime[i] == Const.TimeNull) {
                // A manager keeps an owned business running, also after a hire or a relaunch.
                if (hasManager[i])
                    SetStartTime(i, now);
                continue;
            }

            double duration = GetDuration(i);
            double elapsed = (now - startTime[i]).TotalSeconds;
            // After the restart, a negative elapsed is still below the duration, so the next check
            // skips this business for the frame.
            if (elapsed < 0)
                SetStartTime(i, now);   // the clock went back
            if (elapsed < duration)
                continue;

            if (hasManager[i]) {
                // With elapsed 25 s and a duration of 10 s, two cycles are paid and the start
                // moves 20 s forward, so the 5 s already run carry into the next cycle.
                long cycles = (long)Math.Floor(elapsed / duration);
                PayCycles(i, cycles);
                SetStartTime(i, startTime[i].AddSeconds(cycles * duration));
            } else {
                // Without a manager, a business pays a single cycle and stops until StartWorking
                // is called again.
                PayCycles(i, 1);
                SetStartTime(i, Const.TimeNull);
            }
            paid = true;
        }

        // Sent at most once per frame, however many businesses paid.
        if (paid)
            GooglePlayManager.Instance.SendLeaderboardScore(lifetimeCash);

        if (now >= nextHeartBeat)
            SaveHeartBeat();
    }

    void OnApplicationPause(bool paused) {
        if (paused)
            SaveHeartBeat();
    }

    void OnApplicationQuit() {
        SaveHeartBeat();
    }

    #endregion

    #region load and save

    void Load() {
        // The HasItem(0) key is written on the first run by SaveItem(0), so its absence marks a
        // new profile.
        bool isNew = !PrefsWrapper.HasKey(Keys.HasItem(0));

        cash = PrefsWrapper.GetDouble(Keys.Cash);
        sessionCash = PrefsWrapper.GetDouble(Keys.SessionCash);
        lifetimeCash = PrefsWrapper.GetDouble(Keys.LifetimeCash);
        gold = PrefsWrapper.GetInt(Keys.Gold);
        angelsOwned = PrefsWrapper.GetDouble(Keys.AngelsOwned);
        angelsSacrificed = PrefsWrapper.GetDouble(Keys.AngelsSacrificed);
        angelsBonusIncrement = PrefsWrapper.GetDouble(Keys.AngelsBonusIncrement);
        // A missing value defaults to 1, because a multiplier of 0 would zero every profit.
        goldProfitMultiplier = PrefsWrapper.HasKey(Keys.GoldProfitMultiplier) ? PrefsWrapper.GetInt(Keys.GoldProfitMultiplier) : 1;
        goldLimo = PrefsWrapper.GetInt(Keys.GoldLimo);
        adBonusMultiplier = LoadDouble(Keys.AdBonusMultiplier, 2);
        // A missing key reads as 0, which is x1.
        buyMultiplier = (BuyMultiplier)PrefsWrapper.GetInt(Keys.BuyMultiplier);
        hasRated = PrefsWrapper.GetInt(Keys.HasRated) == 1;

        lastHeartBeat = LoadDate(Keys.LastSessionHeartBeat);
        adBonusStartTime = LoadDate(Keys.AdBonusStartTime);
        facebookPostTime = LoadDate(Keys.FacebookPostTime);
        twitterPostTime = LoadDate(Keys.TwitterPostTime);

        for (int i = 0; i < NumItems; i++) {
            hasItem[i] = PrefsWrapper.GetInt(Keys.HasItem(i)) == 1;
            hasManager[i] = PrefsWrapper.GetInt(Keys.HasManager(i)) == 1;
            level[i] = PrefsWrapper.GetInt(Keys.ItemLvl(i));
            startTime[i] = LoadDate(Keys.StartTime(i));
            profitMultiplier[i] = LoadDouble(Keys.ProfitMultiplier(i), 1);
            speedMultiplier[i] = LoadDouble(Keys.SpeedMultiplier(i), 1);
        }

        for (int t = 0; t < passedTutorial.Length; t++)
            passedTutorial[t] = PrefsWrapper.GetInt(Keys.PassedTutorial((TutorialType)t)) == 1;

        if (isNew) {
            hasItem[0] = true;
            level[0] = 1;
            SaveItem(0);
            GoldProfitMultiplier = 1;
            SetAdBonusMultiplier(2);
            SetBuyMultiplierInt(BuyMultiplier.x1);
            SaveMoney();
        }
    }

    static double LoadDouble(string key, double defaultValue) {
        return PrefsWrapper.HasKey(key) ? PrefsWrapper.GetDouble(key) : defaultValue;
    }

    // Dates are saved as their ticks; a missing one reads as Const.TimeNull.
    static DateTime LoadDate(string key) {
        long ticks;
        // An empty or non-numeric string loads as Const.TimeNull.
        return long.TryParse(PrefsWrapper.GetString(key, ""), out ticks) ? new DateTime(ticks) : Const.TimeNull;
    }

    static void SaveDate(string key, DateTime date) { PrefsWrapper.SetString(key, date.Ticks.ToString()); }

    void SaveMoney() {
        PrefsWrapper.SetDouble(Keys.Cash, cash);
        PrefsWrapper.SetDouble(Keys.SessionCash, sessionCash);
        PrefsWrapper.SetDouble(Keys.LifetimeCash, lifetimeCash);
    }

    void SaveAngels() {
        PrefsWrapper.SetDouble(Keys.AngelsOwned, angelsOwned);
        PrefsWrapper.SetDouble(Keys.AngelsSacrificed, angelsSacrificed);
        PrefsWrapper.SetDouble(Keys.AngelsBonusIncrement, angelsBonusIncrement);
    }

    void SaveItem(int i) {
        PrefsWrapper.SetInt(Keys.HasItem(i), hasItem[i] ? 1 : 0);
        PrefsWrapper.SetInt(Keys.HasManager(i), hasManager[i] ? 1 : 0);
        PrefsWrapper.SetInt(Keys.ItemLvl(i), level[i]);
        SaveDate(Keys.StartTime(i), startTime[i]);
        SaveMultipliers(i);
    }

    void SaveMultipliers(int i) {
        PrefsWrapper.SetDouble(Keys.ProfitMultiplier(i), profitMultiplier[i]);
        PrefsWrapper.SetDouble(Keys.SpeedMultiplier(i), speedMultiplier[i]);
    }

    void SaveHeartBeat() {
        SaveDate(Keys.LastSessionHeartBeat, Const.TimeNow);
        // Flushes every pending PrefsWrapper change, not only the heartbeat.
        PrefsWrapper.Save();
        nextHeartBeat = Const.TimeNow.AddSeconds(HeartBeatSecs);
    }

    void SetStartTime(int i, DateTime time) {
        startTime[i] = time;
        SaveDate(Keys.StartTime(i), time);
    }

    #endregion

    #region money

    public double GetCurrency(CurrencyType type) {
        switch (type) {
            case CurrencyType.Angels: return angelsOwned;
            case CurrencyType.Gold: return gold;
            default: return cash;
        }
    }

    public double GetSessionCash() { return sessionCash; }
    public double GetLifetimeCash() { return lifetimeCash; }
    public int GetGold() { return gold; }

    public void CreditGold(int amount) {
        gold += amount;
        PrefsWrapper.SetInt(Keys.Gold, gold);
        PrefsWrapper.Save();
    }

    public void DebitGold(int amount) { CreditGold(-amount); }

    void CreditCash(double amount) {
        cash += amount;
        sessionCash += amount;
        lifetimeCash += amount;
        SaveMoney();
    }

    // Pays in the given currency when it covers the amount; spent angels become sacrificed.
    bool Spend(CurrencyType type, double amount) {
        // A failed check returns false and changes nothing.
        if (GetCurrency(type) < amount)
            return false;

        switch (type) {
            case CurrencyType.Angels:
                angelsOwned -= amount;
                angelsSacrificed += amount;
                SaveAngels();
                break;
            case CurrencyType.Gold:
                DebitGold((int)amount);
                break;
            default:
                // Spending lowers only cash; sessionCash and lifetimeCash count earnings, so they
                // stay.
                cash -= amount;
                PrefsWrapper.SetDouble(Keys.Cash, cash);
                break;
        }
        return true;
    }

    #endregion

    #region businesses

    public bool IsItemEnabled(int i) { return hasItem[i]; }
    public int GetLevel(int i) { return hasItem[i] ? level[i] : 0; }

    // The lowest level over all businesses, an unowned one counting 0.
    public int GetMinLevel() {
        // Any unowned business makes the result 0.
        int min = int.MaxValue;
        for (int i = 0; i < NumItems; i++)
            min = Math.Min(min, GetLevel(i));
        return min;
    }

    public void OnBuyItem(int i) {
        // Checking ownership first means nothing is spent on a business already owned.
        if (hasItem[i] || !Spend(CurrencyType.Cash, EconomyMgr.Instance.InitialCost[i]))
            return;

        hasItem[i] = true;
        // Starting from 0 and adding one level lets an unlock set at level 1 fire through
        // AddLevels.
        level[i] = 0;
        AddLevels(i, 1);
        GooglePlayManager.Instance.BuyItemAchievement((ItemType)i, 1);

        // Buying business 1 passes the Diversify tutorial, and buying business 3 passes the
        // GoLegit tutorial.
        if (i == 1)
            PassTutorial(TutorialType.Tutorial04_Diversify);
        else if (i == 3)
            PassTutorial(TutorialType.Tutorial06_GoLegit);
    }

    // Cost of the next n levels, n by the buy multiplier (Max: the most levels the cash pays for, at least 1).
    public double GetMultiLevelUpCost(int i, out int n) {
        switch (buyMultiplier) {
            case BuyMultiplier.x10: n = 10; break;
            case BuyMultiplier.x100: n = 100; break;
            case BuyMultiplier.Max: n = GetMaxLevels(i); break;
            default: n = 1; break;
        }
        return GetLevelUpCost(i, n);
    }

    double GetLevelUpCost(int i, int n) {
        double coef = EconomyMgr.Instance.costCoefficient[i];
        // The cost of one level is InitialCost times coef to the current level, and n levels form
        // a geometric series; coef must differ from 1. With InitialCost 4, coef 1.07, level 0 and
        // n = 2, the cost is 4 × (1.1449 − 1) / 0.07 = 8.28, which is 4 + 4.28.
        return EconomyMgr.Instance.InitialCost[i] * Math.Pow(coef, GetLevel(i)) * (Math.Pow(coef, n) - 1) / (coef - 1);
    }

    int GetMaxLevels(int i) {
        const int limit = 1000000;
        double coef = EconomyMgr.Instance.costCoefficient[i];
        double nextCost = EconomyMgr.Instance.InitialCost[i] * Math.Pow(coef, GetLevel(i));
        // This inverts the series sum. With cash 10, a next cost of 4 and coef 1.07, it computes
        // ln(1.175) / ln(1.07) ≈ 2.38, floored to 2: two levels cost 8.28, and three would cost
        // about 12.86.
        double guess = Math.Floor(Math.Log(1 + cash * (coef - 1) / nextCost) / Math.Log(coef));

        // The closed form can be off by one through rounding.
        int n = double.IsNaN(guess) || guess < 1 ? 1 : (int)Math.Min(guess, limit);
        while (n > 1 && GetLevelUpCost(i, n) > cash)
            n--;
        while (n < limit && GetLevelUpCost(i, n + 1) <= cash)
            n++;
        return n;
    }

    public void LevelUp(int i) {
        int n;
        double cost = GetMultiLevelUpCost(i, out n);
        // The cost is computed before the ownership check, and an unowned business returns without
        // spending.
        if (!hasItem[i] || !Spend(CurrencyType.Cash, cost))
            return;

        AddLevels(i, n);
        GooglePlayManager.Instance.BuyItemAchievement((ItemType)i, n);

        // The LevelUp tutorial passes only once Click has passed; passing it then shows KeepGoing.
        if (HasPassedTutorial(TutorialType.Tutorial01_Click) && PassTutorial(TutorialType.Tutorial02_LevelUp))
            ShowTutorial(TutorialType.Tutorial03_KeepGoing);
    }

    public string GetBuyMultiplier() {
        switch (buyMultiplier) {
            case BuyMultiplier.x10: return "10";
            case BuyMultiplier.x100: return "100";
            case BuyMultiplier.Max: return "MAX";
            default: return "1";
        }
    }

    public void OnChangeBuyMultiplier() {
        // Cycles x1, x10, x100, Max and back to x1.
        SetBuyMultiplierInt((BuyMultiplier)(((int)buyMultiplier + 1) % 4));
    }

    public void SetBuyMultiplierInt(BuyMultiplier multiplier) {
        buyMultiplier = multiplier;
        PrefsWrapper.SetInt(Keys.BuyMultiplier, (int)multiplier);
    }

    #endregion

    #region work

    public void StartWorking(int i) {
        if (!hasItem[i] || IsWorking(i))
            return;

        SetStartTime(i, Const.TimeNow);

        // The first start passes Click and shows the LevelUp hint. Later starts pass KeepGoing
        // once LevelUp has passed, and PassTutorial ignores tutorials already passed.
        if (PassTutorial(TutorialType.Tutorial01_Click))
            ShowTutorial(TutorialType.Tutorial02_LevelUp);
        else if (HasPassedTutorial(TutorialType.Tutorial02_LevelUp))
            PassTutorial(TutorialType.Tutorial03_KeepGoing);
    }

    public bool IsWorking(int i) { return startTime[i] != Const.TimeNull; }
    /// <summary>
    /// A base time of 6 s with a speed multiplier of 2 gives a 3 s cycle.
    /// </summary>
    public double GetDuration(int i) { return EconomyMgr.Instance.baseTime[i] / speedMultiplier[i]; }

    public double GetProgress(int i) {
        if (!IsWorking(i))
            return 0;
        double progress = (Const.TimeNow - startTime[i]).TotalSeconds / GetDuration(i);
        return Math.Max(0, Math.Min(1, progress));
    }

    // Time left of the running cycle, or a whole cycle when idle.
    public string GetWaitTimeStr(int i) {
        // A 3 s cycle at half progress gives ceil(1.5) = 2, shown as 00:00:02.
        return FormatTime(Math.Ceiling(GetDuration(i) * (1 - GetProgress(i))));
    }

    public double GetProfit(int i) {
        // Each angel adds the per-angel rate plus the bought increment, in percent. If that sum is
        // 2, then 50 angels give a bonus of 1 + 50 × 2 / 100 = 2.
        double angelBonus = 1 + angelsOwned * ((int)Const.BonusPerAngels + angelsBonusIncrement) / 100;
        double adBonus = GetAdBonusRemainingTime().TotalSeconds > 0 ? adBonusMultiplier : 1;
        // Profit is linear in level, and an unowned business reads as level 0, so it earns 0.
        return EconomyMgr.Instance.baseRevenue[i] * GetLevel(i) * profitMultiplier[i] * angelBonus
            * GoldProfitMultiplier * (1 + GoldLimo) * adBonus;
    }

    void PayCycles(int i, long cycles) {
        // All cycles are paid at the current multipliers.
        CreditCash(cycles * GetProfit(i));
        // Bounded so a long catch-up does not flood the achievement service.
        for (long k = 0; k < Math.Min(cycles, 100); k++)
            GooglePlayManager.Instance.EarnItemAchievement((ItemType)i);
    }

    #endregion

    #region managers

    public bool IsManagerEnabled(int i) { return hasManager[i]; }

    public int GetNumManagers() {
        int count = 0;
        for (int i = 0; i < NumItems; i++)
            if (hasManager[i])
                count++;
        return count;
    }

    public bool CanBuyManager() {
        for (int i = 0; i < NumItems; i++) {
            ManagerInfo info = ManagersMgr.Instance.managers[i];
            // Counts only owned businesses that still lack a manager and whose manager's price is
            // covered in its own currency.
            if (hasItem[i] && !hasManager[i] && GetCurrency(info.currencyType) >= info.cost)
                return true;
        }
        return false;
    }

    public void OnBuyManager(int i) {
        ManagerInfo info = ManagersMgr.Instance.managers[i];
        // Nothing here requires the business to be owned.
        if (hasManager[i] || !Spend(info.currencyType, info.cost))
            return;

        hasManager[i] = true;
        PrefsWrapper.SetInt(Keys.HasManager(i), 1);
        // For an unowned business, Update starts the cycle once the business is owned, through its
        // idle-with-manager branch.
        if (hasItem[i] && !IsWorking(i))
            SetStartTime(i, Const.TimeNow);

        GooglePlayManager.Instance.HireManagerAchievements();
        PassTutorial(TutorialType.Tutorial05_HireManagers);
    }

    #endregion

    #region upgrades

    // Bought cash and angel rows are saved; gold rows are never recorded and can be bought again.
    public bool IsUpgradeEnabled(int i, UpgradeListType list) {
        switch (list) {
            // Reads the saved flag on each call; nothing is cached in memory.
            case UpgradeListType.Cash: return PrefsWrapper.GetInt(Keys.HasUpgradeCash(i)) == 1;
            case UpgradeListType.Angel: return PrefsWrapper.GetInt(Keys.HasUpgradeAngels(i)) == 1;
            default: return false;
        }
    }

    public bool CanBuyUpgrade() {
        // Looks only at the cash list's rows as the screen lists them.
        foreach (int i in GetListedUpgrades(UpgradeListType.Cash))
            if (cash >= UpgradesMgr.Instance.upgradesCash[i].cost)
                return true;
        return false;
    }

    public void OnBuyUpgrade(int i, UpgradeListType list) {
        // A non-negative index buys that one row, and a negative index means quick buy.
        if (i >= 0) {
            BuyUpgrade(i, list);
            return;
        }

        // Quick buy: the listed rows in order, up to the first one the currency does not cover.
        foreach (int row in GetListedUpgrades(list))
            if (!BuyUpgrade(row, list))
                break;
    }

    static UpgradeInfo[] GetUpgrades(UpgradeListType list) {
        switch (list) {
            case UpgradeListType.Angel: return UpgradesMgr.Instance.upgradesAngels;
            case UpgradeListType.Gold: return UpgradesMgr.Instance.upgradesGold;
            default: return UpgradesMgr.Instance.upgradesCash;
        }
    }

    // The unbought rows that the upgrades screen lists, in order (the rows quick buy sums).
    List<int> GetListedUpgrades(UpgradeListType list) {
        List<int> rows = new List<int>();
        // The gold list is never listed, so a quick buy on it does nothing.
        if (list == UpgradeListType.Gold)
            return rows;

        // The rows are taken in array order, skipping bought ones, until the screen's maximum is
        // reached.
        int max = list == UpgradeListType.Cash ? Const.MAX_UPGRADES_CASH_ITEMS : Const.MAX_UPGRADES_ANGEL_ITEMS;
        UpgradeInfo[] upgrades = GetUpgrades(list);
        for (int i = 0; i < upgrades.Length && rows.Count < max; i++)
            if (!IsUpgradeEnabled(i, list))
                rows.Add(i);
        return rows;
    }

    bool BuyUpgrade(int i, UpgradeListType list) {
        UpgradeInfo info = GetUpgrades(list)[i];
        // A bought row returns false, which also ends a quick buy.
        if (IsUpgradeEnabled(i, list))
            return false;

        // The list, not info.currencyType, decides which currency pays.
        switch (list) {
            case UpgradeListType.Cash:
                if (!Spend(CurrencyType.Cash, info.cost))
                    return false;
                PrefsWrapper.SetInt(Keys.HasUpgradeCash(i), 1);
                break;
            case UpgradeListType.Angel:
                if (!Spend(CurrencyType.Angels, info.cost))
                    return false;
                PrefsWrapper.SetInt(Keys.HasUpgradeAngels(i), 1);
                break;
            default:
                // Only a gold purchase tells the player it failed.
                if (!Spend(CurrencyType.Gold, info.cost)) {
                    ScreensListener.Instance.OnOpenPopup(PopupType.NotEnoughGold);
                    return false;
                }
                break;
        }

        ApplyUpgrade(info);
        GooglePlayManager.Instance.GetUpgradeAchievements(list);
        return true;
    }

    void ApplyUpgrade(UpgradeInfo info) {
        switch (info.type) {
            case UpgradeType.AllProfits:
                for (int i = 0; i < NumItems; i++)
                    ApplyItemUpgrade(i, info);
                break;
            case UpgradeType.AngelEffectiveness:
                angelsBonusIncrement += info.factor;
                SaveAngels();
                break;
            case UpgradeType.ClaimGodfathers_SkipReset:
                SkipResetAndGetAngels();
                GooglePlayManager.Instance.ClaimGodfatherFavourAchievement();
                break;
            case UpgradeType.GlobalMultiplier:
                // A factor of 12 sets x12, and any other factor sets x3.
                if (info.factor == 12) {
                    OnBuyGoldMultiplierx12();
                    GooglePlayManager.Instance.BuyX12MultiplierAchievement();
                } else {
                    OnBuyGoldMultiplierx3();
                }
                break;
            case UpgradeType.TimeWarp:
                TimeWarpType warp = info.factor >= 14 ? TimeWarpType.TimeWarpx14 : info.factor >= 7 ? TimeWarpType.TimeWarpx7 : TimeWarpType.TimeWarpx1;
                RecalculateAcumulatedProfitsCache(true, warp);
                // The managed businesses restart at now after the credit.
                CreditBalanceAndResetTimers(acumulatedProfitsCache);
                if (warp == TimeWarpType.TimeWarpx14)
                    GooglePlayManager.Instance.Buy14DaysAheadAchievement();
                break;
            default:
                // Business upgrades have the values 0 to 9, the same as the business indexes.
                ApplyItemUpgrade((int)info.type, info);
                break;
        }
    }

    void ApplyItemUpgrade(int i, UpgradeInfo info) {
        switch (info.factorType) {
            case FactorType.Mult:
                profitMultiplier[i] *= info.factor;
                SaveMultipliers(i);
                break;
            case FactorType.Adds:
                // Adding levels goes through AddLevels, so it can cross unlocks.
                if (hasItem[i])
                    AddLevels(i, (int)info.factor);
                break;
            case FactorType.Perc:
                angelsBonusIncrement += info.factor;
                SaveAngels();
                break;
        }
    }

    #endregion

    #region unlocks

    // The unlock level reached last; when all are reached, one below the level, so the bar is full.
    public int GetStartAchievementLevel(int i) {
        // With unlocks at 25, 50 and 100 and level 60, start is 50 and end is 100. At level 120,
        // start is 119 and end is 120.
        int current = GetLevel(i);
        int start = 0;
        bool allReached = true;
        foreach (UnlockInfo unlock in GetUnlocks((AchievementType)i)) {
            if (unlock.level <= current)
                start = Math.Max(start, unlock.level);
            else
                allReached = false;
        }
        return allReached ? current - 1 : start;
    }

    // The next unlock level, or the level itself when all are reached.
    public int GetEndAchievementLevel(int i) {
        int current = GetLevel(i);
        int end = int.MaxValue;
        foreach (UnlockInfo unlock in GetUnlocks((AchievementType)i))
            if (unlock.level > current)
                end = Math.Min(end, unlock.level);
        return end == int.MaxValue ? current : end;
    }

    static UnlockInfo[] GetUnlocks(AchievementType type) {
        AchievementsMgr mgr = AchievementsMgr.Instance;
        return (type == AchievementType.Everything ? mgr.everythingUnlock : mgr.itemUnlocks[(int)type]).unlocks;
    }

    // Raises a business's level and rewards every unlock level crossed, its own and Everything's.
    void AddLevels(int i, int n) {
        int oldLevel = level[i];
        // The old lowest level is taken before the raise, so the Everything unlocks below can tell
        // whether this raise lifted it.
        int oldMin = GetMinLevel();

        level[i] += n;
        PrefsWrapper.SetInt(Keys.ItemLvl(i), level[i]);
        // Also saves HasItem, which makes a freshly bought business persist.
        PrefsWrapper.SetInt(Keys.HasItem(i), hasItem[i] ? 1 : 0);

        // An unlock fires when it lies in the range from the old level (excluded) to the new level
        // (included): from 20 to 30, an unlock at 25 or at 30 fires. A x100 buy can fire several
        // unlocks, and each one opens the popup again.
        foreach (UnlockInfo unlock in GetUnlocks((AchievementType)i))
            if (oldLevel < unlock.level && unlock.level <= level[i])
                ApplyUnlock((AchievementType)i, unlock);

        int newMin = GetMinLevel();
        // Only the raise that brings the last business up to an unlock level fires that Everything
        // unlock.
        foreach (UnlockInfo unlock in GetUnlocks(AchievementType.Everything))
            if (oldMin < unlock.level && unlock.level <= newMin)
                ApplyUnlock(AchievementType.Everything, unlock);
    }

    void ApplyUnlock(AchievementType type, UnlockInfo unlock) {
        for (int i = 0; i < NumItems; i++) {
            // An Everything reward boosts all ten businesses, including unowned ones; any other
            // reward boosts its one index.
            if (unlock.typeToReward != AchievementType.Everything && (int)unlock.typeToReward != i)
                continue;

            if (unlock.unlockType == UnlockType.Speed)
                speedMultiplier[i] *= unlock.boostFactor;
            else
                profitMultiplier[i] *= unlock.boostFactor;
            SaveMultipliers(i);
        }

        AchievementsMgr.Instance.ShowUnlock(type, unlock);
        GooglePlayManager.Instance.GetUnlockAchievementAchievements();
    }

    #endregion

    #region godfathers

    public double GetAngelsOwned() { return angelsOwned; }
    public double GetAngelsSacrificed() { return angelsSacrificed; }
    public double GetAngelsBonusIncrement() { return angelsBonusIncrement; }

    public double GetAngelsInSession() {
        // 4 quadrillion of lifetime cash gives 150 × √4 = 300 angels in total. Owned and
        // sacrificed angels are subtracted, and the result is never below 0.
        double total = Math.Floor(150 * Math.Sqrt(lifetimeCash / (double)Const.Quadrillion));
        return Math.Max(0, total - angelsOwned - angelsSacrificed);
    }

    public bool ShowAngelsSpendWarning(double cost) {
        // As a side effect, stores the cost in Const.AngelsToSpend for later use.
        Const.AngelsToSpend = cost;
        return cost > 0;
    }

    public void SkipResetAndGetAngels() {
        // The next call right after this returns 0, because the new angels now count as owned.
        double gained = GetAngelsInSession();
        angelsOwned += gained;
        SaveAngels();
        GooglePlayManager.Instance.GetGodfatherAchievement((int)gained);
    }

    // The investors' restart: lifetime cash, gold, store items, ad bonus and tutorials stay.
    public void RestartSession(bool skipAngels) {
        double gained = skipAngels ? 0 : GetAngelsInSession();
        angelsOwned += gained;
        // The angel upgrade flags are cleared below, so the increment they added starts again from
        // 0.
        angelsBonusIncrement = 0;
        SaveAngels();

        cash = 0;
        sessionCash = 0;
        SaveMoney();

        for (int i = 0; i < NumItems; i++) {
            // Each business goes back to the state of a new profile: only business 0 is owned, at
            // level 1.
            hasItem[i] = i == 0;
            level[i] = i == 0 ? 1 : 0;
            hasManager[i] = false;
            startTime[i] = Const.TimeNull;
            profitMultiplier[i] = 1;
            speedMultiplier[i] = 1;
            SaveItem(i);
        }

        for (int i = 0; i < UpgradesMgr.Instance.upgradesCash.Length; i++)
            PrefsWrapper.SetInt(Keys.HasUpgradeCash(i), 0);
        for (int i = 0; i < UpgradesMgr.Instance.upgradesAngels.Length; i++)
            PrefsWrapper.SetInt(Keys.HasUpgradeAngels(i), 0);
        // Flushes the whole reset in one save.
        PrefsWrapper.Save();

        GooglePlayManager.Instance.GetGodfatherAchievement((int)gained);
        ScreensListener.Instance.RefreshScreens();
    }

    #endregion

    #region store

    public void OnBuyGoldMultiplierx3() {
        // Never lowers an owned x12.
        GoldProfitMultiplier = Math.Max(GoldProfitMultiplier, (int)Const.GoldMultiRatiox3);
    }

    public void OnBuyGoldMultiplierx3_SUCCESS() {
        OnBuyGoldMultiplierx3();
        PrefsWrapper.Save();
    }

    public void OnBuyGoldMultiplierx12() {
        GoldProfitMultiplier = Math.Max(GoldProfitMultiplier, (int)Const.GoldMultiRatiox12);
    }

    public void OnBuyLimo() {
        GoldLimo++;
        // Each limo adds 1 to the (1 + GoldLimo) factor in GetProfit.
        GooglePlayManager.Instance.BuyGoldLimoAchievement();
    }

    public bool HasRemoveAds() {
        return SmartIAP.Instance().IsOwned(Billing.Instance.RemoveAdsSku);
    }

    #endregion

    #region time warps and time away

    public double GetTimeWarpx1Profits() { return GetManagedProfits(Const.TimeWarpx1Secs); }
    public double GetTimeWarpx7Profits() { return GetManagedProfits(Const.TimeWarpx7Secs); }
    public double GetTimeWarpx14Profits() { return GetManagedProfits(Const.TimeWarpx14Secs); }

    // What the managed businesses earn in whole cycles over the given time.
    double GetManagedProfits(double seconds) {
        double total = 0;
        for (int i = 0; i < NumItems; i++)
            if (hasItem[i] && hasManager[i])
                total += Math.Floor(seconds / GetDuration(i)) * GetProfit(i);
        return total;
    }

    // The cache holds the chosen time warp's profits, or without a warp those of the time away.
    public void RecalculateAcumulatedProfitsCache(bool isTimeWarp, TimeWarpType type) {
        if (!isTimeWarp)
            acumulatedProfitsCache = GetManagedProfits(secondsAway);
        else if (type == TimeWarpType.TimeWarpx14)
            acumulatedProfitsCache = GetTimeWarpx14Profits();
        else if (type == TimeWarpType.TimeWarpx7)
            acumulatedProfitsCache = GetTimeWarpx7Profits();
        else
            acumulatedProfitsCache = GetTimeWarpx1Profits();
    }

    public double GetAcumulatedProfitsCache() { return acumulatedProfitsCache; }
    public double GetAcumulatedProfitsCacheForLabel() { return welcomeProfitsCache; }

    public void CreditBalanceAndResetTimers(double amount) {
        CreditCash(amount);

        DateTime now = Const.TimeNow;
        // Restarting at now drops the progress of any cycle already running.
        for (int i = 0; i < NumItems; i++)
            if (hasItem[i] && hasManager[i])
                SetStartTime(i, now);

        GooglePlayManager.Instance.SendLeaderboardScore(lifetimeCash);
    }

    public string GetTimeFromLastSessionStr() { return FormatTime(secondsAway); }

    static string FormatTime(double seconds) {
        long s = (long)Math.Max(0, seconds);
        // Hours do not wrap: 90061 s is shown as 25:01:01. Negative input shows as 00:00:00.
        return string.Format("{0:00}:{1:00}:{2:00}", s / 3600, s / 60 % 60, s % 60);
    }

    #endregion

    #region ad bonus

    public double GetAdBonusMultiplier() { return adBonusMultiplier; }

    public void SetAdBonusMultiplier(double multiplier) {
        adBonusMultiplier = multiplier;
        PrefsWrapper.SetDouble(Keys.AdBonusMultiplier, multiplier);
    }

    // A watched ad adds one duration to the time left, up to MaxAdBonusPerDay durations.
    // The saved date is the bonus end minus one duration.
    public void SetAdBonusStartTime() {
        double duration = Const.AdBonusDuration;
        DateTime now = Const.TimeNow;
        // An expired bonus counts from now.
        DateTime end = adBonusStartTime == Const.TimeNull ? now : adBonusStartTime.AddSeconds(duration);
        if (end < now)
            end = now;

        DateTime newEnd = end.AddSeconds(duration);
        // If the duration is 4 hours and no bonus runs, one ad ends the bonus in 4 hours. A second
        // ad right after ends it in 8 hours, and no ad can set the end more than MaxAdBonusPerDay
        // durations ahead.
        DateTime maxEnd = now.AddSeconds((double)Const.MaxAdBonusPerDay * duration);
        if (newEnd > maxEnd)
            newEnd = maxEnd;

        adBonusStartTime = newEnd.AddSeconds(-duration);
        SaveDate(Keys.AdBonusStartTime, adBonusStartTime);
    }

    public TimeSpan GetAdBonusRemainingTime() {
        if (adBonusStartTime == Const.TimeNull)
            return TimeSpan.Zero;
        TimeSpan left = adBonusStartTime.AddSeconds(Const.AdBonusDuration) - Const.TimeNow;
        return left > TimeSpan.Zero ? left : TimeSpan.Zero;
    }

    public string GetAdBonusRemainingTimeStr() {
        return FormatTime(Math.Ceiling(GetAdBonusRemainingTime().TotalSeconds));
    }

    #endregion

    #region share and rate

    public bool CanShare(SocialType type) { return GetShareWaitSeconds(type) <= 0; }

    double GetShareWaitSeconds(SocialType type) {
        DateTime last = type == SocialType.FacebookPost ? facebookPostTime : twitterPostTime;
        // Never posted means no wait; otherwise the result turns negative once the wait has
        // passed.
        if (last == Const.TimeNull)
            return 0;
        int wait = type == SocialType.FacebookPost ? Const.WaitTimeForNextFBPost : Const.WaitTimeForNextTWPost;
        return wait - (Const.TimeNow - last).TotalSeconds;
    }

    public string GetWaitTimeFBStr() { return FormatTime(Math.Ceiling(GetShareWaitSeconds(SocialType.FacebookPost))); }
    public string GetWaitTimeTWStr() { return FormatTime(Math.Ceiling(GetShareWaitSeconds(SocialType.TweetPost))); }
    /// <summary>
    /// The reward is a tenth of the angels earned this session, floored, but never less than the
    /// minimum.
    /// </summary>
    public double GetGainedWithFB() { return Math.Max((double)Const.MinGainedWithFB, Math.Floor(GetAngelsInSession() / 10)); }
    public double GetGainedWithTW() { return Math.Max((double)Const.MinGainedWithTW, Math.Floor(GetAngelsInSession() / 10)); }

    public void ShareFacebook() { Share(SocialType.FacebookPost, "https://www.facebook.com/sharer/sharer.php?u="); }
    public void ShareTwitter() { Share(SocialType.TweetPost, "https://twitter.com/intent/tweet?url="); }

    void Share(SocialType type, string shareUrl) {
        if (!CanShare(type))
            return;

        Application.OpenURL(shareUrl + Const.AppLinkAndroid);
        bool facebook = type == SocialType.FacebookPost;
        // The angels and the cooldown are granted as soon as the link is opened.
        angelsOwned += facebook ? GetGainedWithFB() : GetGainedWithTW();
        SaveAngels();
        if (facebook)
            facebookPostTime = Const.TimeNow;
        else
            twitterPostTime = Const.TimeNow;
        SaveDate(facebook ? Keys.FacebookPostTime : Keys.TwitterPostTime, Const.TimeNow);
    }

    /// <summary>
    /// shownRatePopup is not saved, so it holds only for the current run.
    /// </summary>
    public bool HasShownRatePopup() { return hasRated || shownRatePopup; }

    public void ShowRatePopup() {
        shownRatePopup = true;
        ScreensListener.Instance.OnOpenPopup(PopupType.Rate);
    }

    public void RateApp() {
        Application.OpenURL(Const.RateLinkAndroid);
        SetRated();
    }

    public void SetRated() {
        hasRated = true;
        PrefsWrapper.SetInt(Keys.HasRated, 1);
    }

    #endregion

    #region tutorials and sound

    public bool HasPassedTutorial(TutorialType type) { return passedTutorial[(int)type]; }

    public void SetPassedTutorial(TutorialType type) {
        passedTutorial[(int)type] = true;
        PrefsWrapper.SetInt(Keys.PassedTutorial(type), 1);
    }

    // Marks a tutorial passed the first time and hides its hint; false when it was passed before.
    bool PassTutorial(TutorialType type) {
        if (HasPassedTutorial(type))
            return false;

        SetPassedTutorial(type);
        // Hides the hints only when the one on screen is this tutorial's.
        if (UITutorialMgr.Instance.IsShowingTutorial(type))
            UITutorialMgr.Instance.HideAll();
        return true;
    }

    static void ShowTutorial(TutorialType type) {
        // Hides the other hints first, so only one is shown.
        UITutorialMgr.Instance.HideAll();
        UITutorialMgr.Instance.ShowTutorial(type);
    }

    public void SetMuted(bool muted) {
        AudioListener.volume = muted ? 0 : 1;
        PrefsWrapper.SetInt(Keys.Mute, muted ? 1 : 0);
    }

    #endregion
}
