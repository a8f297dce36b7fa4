/*
 * Builds the string names under which each profile value is saved. Every name starts with a
 * version tag built from Version and Subversion, 'v.01.016.', so raising either one yields a fresh
 * set of names, and values saved under the old ones are no longer reached. Per-item names come
 * from methods that append a zero-padded id to a prefix.
 */
using UnityEngine;

public static class Keys {
    /// <summary>
    /// Version must stay declared above every field that uses ProfileVersion, because static
    /// initializers run in text order and a null part would turn the tag into 'v...'.
    /// </summary>
    private static string Version = "01";
    private static string Subversion = "016";
    /// <summary>
    /// Rebuilt on every access by concatenating 'v.', the two parts and a trailing dot.
    /// </summary>
    private static string ProfileVersion { get { return "v." + Version + "." + Subversion + "."; } }

    public static string Cash = ProfileVersion + "Cash_";
    public static string Gold = ProfileVersion + "Gold_";
    public static string SessionCash = ProfileVersion + "SCash_";
    public static string LifetimeCash = ProfileVersion + "LCash_";
    public static string LastSessionHeartBeat = ProfileVersion + "LastSessionHB_";
    public static string AdBonusStartTime = ProfileVersion + "AdBT_";
    public static string AdBonusMultiplier = ProfileVersion + "AdBM_";
    public static string BuyMultiplier = ProfileVersion + "BuyMult_";

    public static string AngelsOwned = ProfileVersion + "AngelsOwn_";
    public static string AngelsSacrificed = ProfileVersion + "AngelsSac_";
    public static string AngelsBonusIncrement = ProfileVersion + "AngelsBonus_";
    public static string GoldProfitMultiplier = ProfileVersion + "GProfitMult_";
    public static string GoldLimo = ProfileVersion + "GLimo_";

    public static string HasRated = ProfileVersion + "Rated_";

    public static string TwitterPostTime = ProfileVersion + "TWTime_";
    public static string FacebookPostTime = ProfileVersion + "FBTime_";

    public static string Mute = ProfileVersion + "Mute_";

    private static string HasItemPrefix = ProfileVersion + "HasItem_";
    /// <summary>
    /// Format '00' pads to at least two digits: id 5 gives 05, 123 stays 123, and a negative id
    /// keeps its minus sign.
    /// </summary>
    public static string HasItem(int itemId) { return ProfileVersion + HasItemPrefix + itemId.ToString("00"); }

    private static string HasManagerPrefix = ProfileVersion + "HasManager_";
    public static string HasManager(int itemId) {  return ProfileVersion + HasManagerPrefix + itemId.ToString("00"); }

    private static string HasUpgradeCashPrefix = ProfileVersion + "HasUpgradeC_";
    /// <summary>
    /// Upgrade ids use three digits, so id 7 becomes 007; ids from different families never share a
    /// name because each prefix differs.
    /// </summary>
    public static string HasUpgradeCash(int itemId) { return ProfileVersion + HasUpgradeCashPrefix + itemId.ToString("000"); }
    
    private static string HasUpgradeAngelsPrefix = ProfileVersion + "HasUpgradeA_";
    public static string HasUpgradeAngels(int itemId) { return ProfileVersion + HasUpgradeAngelsPrefix + itemId.ToString("000"); }

	private static string HasUpgradeGoldPrefix = ProfileVersion + "HasUpgradeG_";
	public static string HasUpgradeGold(int itemId) { return ProfileVersion + HasUpgradeGoldPrefix + itemId.ToString("000"); }

    private static string ItemLvlPrefix = ProfileVersion + "ItemLvl_";
    /// <summary>
    /// Item levels pad to four digits, so id 42 gives 0042.
    /// </summary>
    public static string ItemLvl(int itemId) { return ProfileVersion + ItemLvlPrefix + itemId.ToString("0000"); }

    private static string StartTimePrefix = ProfileVersion + "StartTime_";
    public static string StartTime(int itemId) { return ProfileVersion + StartTimePrefix + itemId.ToString("00"); }

    private static string ProfitMultiplierPrefix = ProfileVersion + "PrMlt_";
    public static string ProfitMultiplier(int itemId) { return ProfileVersion + ProfitMultiplierPrefix + itemId.ToString("00"); }
    
    private static string SpeedMultiplierPrefix = ProfileVersion + "SpMlt_";
    public static string SpeedMultiplier(int itemId) { return ProfileVersion + SpeedMultiplierPrefix + itemId.ToString("00"); }

    private static string TutorialPrefix = ProfileVersion + "Tut_";
    /// <summary>
    /// Uses the enum's underlying integer, so renumbering TutorialType members changes which saved
    /// name each tutorial reads.
    /// </summary>
    public static string PassedTutorial(TutorialType type) { return ProfileVersion + TutorialPrefix + ((int)type).ToString("00"); }

    private static string DiscountPercentagePrefix = ProfileVersion + "DiscP_";
    public static string DiscountPercentage(int itemId) { return ProfileVersion + DiscountPercentagePrefix + itemId.ToString("00"); }
}
