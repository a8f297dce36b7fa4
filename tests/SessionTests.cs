/*
 * Plays whole sessions through the scene: relaunching with time away, the profile screen and
 * Google Play sign-in states, share cooldowns, the one-time rate popup, and the order of tutorial
 * hints. Expected texts are built from localization terms, so the assertions follow the active
 * language and not fixed English.
 */
using System;
using Enums;
using I2.Loc;
using UnityEngine;
using Xunit;

// Sessions: time away and saving, the profile and Google Play, sharing, rating, tutorials (J12-J16).
public class SessionTests : GameTest
{
    /// <summary>
    /// Looks up the translation of a term, so expected label text matches whatever the scene shows.
    /// </summary>
    static string Term(string term) { return LocalizationManager.GetTermTranslation(term); }

    /// <summary>
    /// Returns null when no Tutorial object is active, which lets Assert.Null check that a hint has
    /// gone.
    /// </summary>
    static string Hint() { return IsActive("Tutorial") ? Text("Tutorial") : null; }

    // J12, with the cash label starting at the saved cash.
    [Fact]
    public void ProfileSurvivesARelaunchAndTimeAwayIsCreditedOnWelcome()
    {
        // Lifetime cash of 4e15 gives the 300 godfathers that the collect later in this test
        // needs.
        Earn(4e15);
        Run("relaunch");
        Assert.False(IsActive("WelcomeBack"));
        Assert.Equal("4.000 quadrillion", Text("Cash"));

        // Two multiplier clicks take the buy multiplier to 100, so one LevelUp raises business 0
        // to level 101. The Sound click mutes the game, and the mute must survive the relaunch.
        Run("click Start0", "click BuyMultiplier", "click BuyMultiplier", "click LevelUp0", "click Sound");
        Profile.OnBuyManager(0);
        Profile.OnBuyUpgrade(0, UpgradeListType.Cash);
        Profile.SkipResetAndGetAngels();
        // The angel upgrade costs 10 of the 300 godfathers, which leaves 290 owned and 10
        // sacrificed.
        Profile.OnBuyUpgrade(0, UpgradeListType.Angel);
        Profile.CreditGold(25);
        Profile.OnBuyGoldMultiplierx3();
        Profile.OnBuyLimo();
        double cash = Profile.GetCurrency(CurrencyType.Cash), profit = Profile.GetProfit(0), duration = Profile.GetDuration(0);
        // Only whole cycles inside the hour are paid, so a partial cycle at the end earns nothing.
        double hour = Math.Floor(3600 / duration) * profit;
        AudioListener.volume = 1;   // as a new process starts
        // The relaunch takes place 3600 seconds later, so the welcome screen reports one hour
        // away.
        Run("relaunch 3600");

        Assert.Equal(Term("Welcome/OfflineTime") + " 01:00:00", Text("TimeAway"));
        Assert.Equal(Term("Welcome/YouEarned") + "\n[00ff00]" + Utils.GetFormattedNumber(hour, CurrencyType.Cash) + "[-]", Text("Earned"));
        // The exact sum shows the hour's earnings are credited once, on top of the cash saved
        // before the relaunch.
        Assert.Equal(cash + hour, Profile.GetCurrency(CurrencyType.Cash));
        Assert.Equal(101, Profile.GetLevel(0));
        Assert.Equal(profit, Profile.GetProfit(0));     // levels, upgrades, godfathers, gold multiplier, limo
        Assert.Equal(duration, Profile.GetDuration(0)); // unlocked speed
        Assert.True(Profile.IsManagerEnabled(0) && Profile.IsUpgradeEnabled(0, UpgradeListType.Cash) && Profile.IsUpgradeEnabled(0, UpgradeListType.Angel));
        Assert.Equal(new[] { 290.0, 10, 25 }, new[] { Profile.GetAngelsOwned(), Profile.GetAngelsSacrificed(), Profile.GetGold() });
        Assert.Equal("100", Profile.GetBuyMultiplier());
        Assert.True(Profile.HasPassedTutorial(TutorialType.Tutorial01_Click));
        Assert.Equal(0, AudioListener.volume);
    }

    // J13, with TryLogin raising OnTryingToConnect and the connection screen logging in.
    [Fact]
    public void ProfileShowsStatisticsAndGooglePlayItemsConnectThenShowCountAndRank()
    {
        Earn(4e15);
        // Restarting collects the 300 godfathers. The angel upgrade then spends 10, and cash
        // starts again from the 1234 earned afterwards.
        Profile.RestartSession(false);
        Profile.OnBuyUpgrade(0, UpgradeListType.Angel);
        Earn(1234);
        // With sign-in recorded as declined, launch does not connect, so the Leaderboard item
        // reads Connect.
        PlayerPrefs.SetInt("playauthorized", 0);   // declined once: no sign-in at start
        Run("relaunch", "click OpenProfile");
        string stats = Run("show Profile");
        foreach (string row in new[] { "Cash/Value: $1,234", "EarningsSession/Value: $1,234", "EarningsLifetime/Value: $4.000 quadrillion",
            "AngelsOwned/Value: 290", "AngelsSacrificed/Value: 10" })
            Assert.Contains(row, stats);

        Assert.Equal(Term("Profile/Connect"), Text("Leaderboard"));
        // TryLogin switches the text to Connecting at once. One frame later the Achievements item
        // reads Retrieving, and a second frame fills in the count and the rank.
        GooglePlayManager.Instance.TryLogin(true);   // before the sign-in answers, a frame later
        Assert.Equal(Term("Profile/Connecting"), Text("Leaderboard"));
        Run("frames 1");
        Assert.Equal(Term("Profile/Retrieving"), Text("Achievements"));
        Run("frames 1");
        Assert.Matches(@"^\d+/\d+$", Text("Achievements"));
        Assert.Matches("^" + Term("Profile/Rank") + @": \d+$", Text("Leaderboard"));
        Run("click AchievementsShow", "click LeaderboardShow");
        Assert.Contains("GPGS: achievements shown", Debug.Lines);
        Assert.Contains("GPGS: leaderboard " + GooglePlayManager.leaderboardStandardID + " shown", Debug.Lines);

        Run("click CloseProfile", "click OpenConnection", "click CloseConnection", "click CloseWelcome");
        GooglePlayManager.Instance.Logout();
        Run("click OpenConnection", "click CloseConnection");
        // Opening the connection screen logs in each time: once at first, and once more after
        // Logout, which gives two log lines.
        Assert.Equal(2, Debug.Lines.FindAll(line => line == "Logged in!").Count);
        Assert.True(IsActive("WelcomeBack"));
    }

    // J13: the sign-in started at launch reads Connecting until it answers, so a second TryLogin starts none.
    [Fact]
    public void LaunchSignInReadsConnectingUntilItAnswers()
    {
        // Reloads the scene without running a frame, so the sign-in started at launch is still
        // waiting for its answer.
        Engine.Reset();
        Scene.Load();
        Assert.Equal(GooglePlayManager.EConnectionState.Connecting, GooglePlayManager.Instance.ConnectionState);
        GooglePlayManager.Instance.TryLogin(true);
        Run("frames 1");
        Assert.Single(Debug.Lines.FindAll(line => line == "GPGS: signing in"));
        Assert.Equal(GooglePlayManager.EConnectionState.Connected, GooglePlayManager.Instance.ConnectionState);
    }

    // J14
    [Fact]
    public void SharingAddsTheNamedGodfathersThenWaitsSixHours()
    {
        // After Facebook takes its 30, the 270 godfathers left in session give Twitter a tenth,
        // which is 27.
        Earn(4e15);   // 300 godfathers in session: a share brings a tenth
        Run("click OpenInvestors", "click ShareFacebook");
        Assert.Equal(Term("Popup/FBPostImage") + " 30!", Text("Popup"));
        Run("click PopupYes");
        Assert.Contains("OpenURL: https://www.facebook.com/sharer/sharer.php?u=" + Const.AppLinkAndroid, Debug.Lines);
        Assert.Equal(30, Profile.GetAngelsOwned());
        Assert.Equal("WAIT\n06:00:00", Text("ShareFacebook"));
        // A click on a disabled button returns this message instead of acting.
        Assert.Equal("ShareFacebook is disabled", Run("click ShareFacebook"));

        Run("click ShareTwitter");
        Assert.Equal(Term("Popup/TWPostImage") + " 27!", Text("Popup"));
        // 21599 seconds leave one second on the six-hour timer. Both shares were made at the same
        // game time, so both buttons read SHARE again after two more seconds.
        Run("click PopupYes", "wait 21599");
        Assert.Equal(57, Profile.GetAngelsOwned());
        Assert.Equal("WAIT\n00:00:01", Text("ShareFacebook"));
        Run("wait 2");
        Assert.Equal("SHARE", Text("ShareFacebook"));
        Assert.Equal("SHARE", Text("ShareTwitter"));
    }

    // J15
    [Fact]
    public void RatePopupOpensOnceWhenBusiness7IsAffordable()
    {
        // Cash one short of business 7's first cost must not open the popup. The popup should open
        // only once cash reaches that cost.
        Earn(EconomyMgr.Instance.InitialCost[7] - 1);
        Run("frames 1");
        Assert.False(IsActive("Popup"));
        Earn(1);
        Run("frames 1");
        Assert.Equal(Term("Popup/Rate"), Text("Popup"));
        Run("click PopupOk");
        Assert.Contains("OpenURL: " + Const.RateLinkAndroid, Debug.Lines);
        Run("frames 2");
        Assert.False(IsActive("Popup"));
        // The popup stays closed after a relaunch, which shows the profile remembers that the rate
        // popup has been answered.
        Run("relaunch", "frames 2");
        Assert.False(IsActive("Popup"));
    }

    // J16
    [Fact]
    public void TutorialsComeInPlayOrderAndHintsGoOnAClickOrTheBackKey()
    {
        Assert.Equal(Term("Tutorial/01_Click"), Hint());
        Run("click Start0");
        Assert.Equal(Term("Tutorial/02_LevelUp"), Hint());
        Earn(5);
        Run("frames 1", "click LevelUp0");
        Assert.Equal(Term("Tutorial/03_KeepGoing"), Hint());
        // After twenty frames and another start, no hint is active until the next step's cash
        // threshold is reached.
        Run("frames 20", "click Start0");
        Assert.Null(Hint());
        // Each step credits the cash that brings its hint up, then runs the commands that should
        // clear it.
        var steps = new (double cost, string hint, string[] pass)[]
        {
            (60, "04_Diversify", new[] { "click Buy1" }),
            (1000, "05_HireManagers", new[] { "click OpenManagers", "click Hire 0", "click CloseManagers" }),
            (8640, "06_GoLegit", new[] { "click Buy3" }),
            (103680, "07_WatchAds", new[] { "click AdButton" }),
        };
        foreach (var step in steps)
        {
            Earn(step.cost);
            Run("frames 1");
            Assert.Equal(Term("Tutorial/" + step.hint), Hint());
            Run(step.pass);
            Assert.Null(Hint());
        }
        // Steps through the tutorial types in declaration order, so every type from 01 to 07 must
        // have been passed.
        for (TutorialType t = TutorialType.Tutorial01_Click; t <= TutorialType.Tutorial07_WatchAds; t++)
            Assert.True(Profile.HasPassedTutorial(t), t + " passed");

        // AdNo closes the ad confirmation left open by the last step's AdButton click.
        Run("click AdNo", "click OpenUnlocks");
        Assert.Equal(Term("Tutorial/XX_Unlocks"), Hint());
        // The back key removes only the hint, and the Unlocks screen behind it stays open.
        Run("key escape");
        Assert.Null(Hint());
        Assert.True(IsActive("Unlocks"));
        Run("click CloseUnlocks", "click OpenInvestors", "click Tutorial");
        Assert.Equal(Term("Tutorial/XX_Investors02"), Hint());
        Run("key escape");
        Assert.Null(Hint());
        Assert.True(IsActive("Investors"));
    }
}
