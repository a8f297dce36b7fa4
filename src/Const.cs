/*
 * Holds the game's shared tuning values in static fields: store links, share cooldowns and
 * minimums, sprite scales, time-warp lengths, gold prices and multiplier ratios. Many are
 * anti-cheat obscured types, which keep the value encoded in memory and convert implicitly to and
 * from plain numbers. All fields are mutable statics that any code can read, so a change here
 * affects every reader.
 */
using UnityEngine;
using I2.Loc;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public static class Const 
{
    #region ANDROID / IOS
    public static string RateLinkAndroid = @"market://details?id=com.zalvirex.magnate";
    public static string RateLinkiOS = @"itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
    public static string AppLinkAndroid = @"http://links.example/android";
    public static string AppLinkiOS = @"http://links.example/ios";
    #endregion

    #region Social Media Share
    /// <summary>
    /// The float literal 2f converts to ObscuredDouble through its implicit conversion.
    /// </summary>
    public static ObscuredDouble MinGainedWithTW = 2f;
    public static ObscuredDouble MinGainedWithFB = 2f;

    public static ObscuredInt WaitTimeForNextTWPost = 21600;
    public static ObscuredInt WaitTimeForNextFBPost = 21600;
    #endregion

    #region Recipe Cards
    /// <summary>
    /// These are plain ints, unlike the obscured values around them, so memory holds the raw
    /// number.
    /// </summary>
    public static int MAX_UPGRADES_CASH_ITEMS = 12;
    public static int MAX_UPGRADES_ANGEL_ITEMS = 15;
    #endregion Recipe Cards

    #region ManagerCard
    public static float ManagerSpriteScale = 0.7f;
    #endregion

    #region ItemCard
    public static float ItemSpriteScale = 0.5f;
    #endregion

    #region Cash and Angel upgrades

    public static float CashAndAngelScale = 0.25f;

    #endregion

    #region Recipe ExtraUpgrades
    public static float UpgItemSpriteScale = 0.6f;
    public static float UpgAllItemSpriteScale = 0.4f;
    public static float AchItemSpriteScale = 0.6f;
    public static float AchAllSpriteScale = 0.4f;
    #endregion Recipe ExtraUpgrades

    #region StartTime
    /// <summary>
    /// Equals DateTime.MinValue, midnight on 1 January of year 1.
    /// </summary>
    public static DateTime TimeNull = new DateTime();
    #endregion

    public static ObscuredInt BonusPerAngels = 2;
    public static double SecsToShowWelcome = 120;
    /// <summary>
    /// Returns the unbiased clock's current time afresh on every read instead of caching it.
    /// </summary>
    public static DateTime TimeNow {
        get {
            return UnbiasedTime.Instance.Now();
        }
    }

    #region TimeWarp
    /// <summary>
    /// Each value is a day count times 86400 seconds: 1, 7 (604800) and 14 (1209600) days.
    /// </summary>
    public static ObscuredInt TimeWarpx1Secs = 86400;
    public static ObscuredInt TimeWarpx7Secs = 604800;
    public static ObscuredInt TimeWarpx14Secs = 1209600;

    public static ObscuredDouble AdBonusDuration = 7200;
    public static ObscuredDouble MaxAdBonusPerDay = 4;
	#endregion

	/// <summary>
	/// Translated once when the class is first initialized, so a later language switch leaves this
	/// string in the old language.
	/// </summary>
	public static string GoldBarsStr = LocalizationManager.GetTermTranslation ("GOLD BARS");

    #region multiplier
    public static ObscuredInt GoldMultiRatiox3 = 3;
    public static ObscuredInt GoldMultiRatiox12 = 12;
    public static ObscuredInt GoldMultiRatiox32 = 32;
    public static ObscuredInt GoldMultiRatiox75 = 75;
    public static ObscuredInt GoldMultiRatiox230 = 230;
    public static ObscuredInt GoldMultiRatiox450 = 450;
    #endregion

    public static double AngelsToSpend = 9.999999999999e12;

    /// <summary>
    /// Both start as null, so readers must check them before use.
    /// </summary>
    public static UIManagerItem uiManagerItem = null;
    public static UIUpgradeItem uiUpgradeItem = null;

    #region Gold Item Cost
    public static ObscuredInt CostAngelClaim = 20;
    public static ObscuredInt CostPermanentlyAddsx2AdBonus = 30;
    public static ObscuredInt CostTimeWarpx1 = 10;
    public static ObscuredInt CostTimeWarpx7 = 25;
    public static ObscuredInt CostTimeWarpx14 = 40;
    public static ObscuredInt Costx3Multiplier = 20;
    public static ObscuredInt Costx12Multiplier = 50;
    public static ObscuredInt Costx32Multiplier = 110;
    public static ObscuredInt Costx75Multiplier = 230;
    public static ObscuredInt Costx230Multiplier = 620;
    public static ObscuredInt Costx450Multiplier = 1100;
    public static ObscuredInt CostGoldLimo = 50;
    #endregion

    #region Long names for debugging
    /// <summary>
    /// One quadrillion, 10 to the 15th.
    /// </summary>
    public static ObscuredDouble Quadrillion = 1E15;
    #endregion

}
