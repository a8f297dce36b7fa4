/*
 * Shared enums. Several are tied by position or by name to code elsewhere, so reordering or
 * renaming their values changes behavior.
 */
namespace Enums
{
    /// <summary>
    /// This order gives each business its index in MyProfile's arrays, and the first ten values of
    /// UpgradeType and AchievementType follow the same order.
    /// </summary>
    public enum ItemType { Watch, Car, Cards, Box, Rap, Nightclub, Basketball, Hollywood, Casino, Island }

    public enum CurrencyType { Cash, Angels, Gold }

    public enum UpgradeListType { Cash, Angel, Gold }

    /// <summary>
    /// The ten businesses in ItemType order, then the global upgrades; the value indexes SpriteMgr.
    /// </summary>
    public enum UpgradeType { Watch, Car, Cards, Box, Rap, Nightclub, Basketball, Hollywood, Casino, Island,
        AllProfits, AngelEffectiveness, TimeWarp, ClaimGodfathers_SkipReset, GlobalMultiplier }

    /// <summary>
    /// MyProfile multiplies the profit multiplier by a Mult factor, adds an Adds factor as levels
    /// to an owned business, and adds a Perc factor to the per-angel bonus.
    /// </summary>
    public enum FactorType { Adds, Perc, Mult }

    public enum AchievementType { Watch, Car, Cards, Box, Rap, Nightclub, Basketball, Hollywood, Casino, Island, Everything = 10 }

    public enum UnlockType { Speed, Profit }

    /// <summary>
    /// OnChangeBuyMultiplier steps to the next value modulo 4, and the value is saved as its int,
    /// so both the order and the count of four matter.
    /// </summary>
    public enum BuyMultiplier { x1, x10, x100, Max }
}

/// <summary>
/// Each value, by its int, indexes MyProfile's passed-tutorial array, which is sized from this
/// enum's count.
/// </summary>
public enum TutorialType { Tutorial01_Click, Tutorial02_LevelUp, Tutorial03_KeepGoing, Tutorial04_Diversify, Tutorial05_HireManagers,
    Tutorial06_GoLegit, Tutorial07_WatchAds, TutorialXX_Investors01, TutorialXX_Investors02, TutorialXX_Unlocks }

public enum PopupType { None, RestartSession, RestartSession_NoGodfathers, AngelClaim, PermanentlyAddsx2AdBonus, TimeWarpx1, TimeWarpx7,
    TimeWarpx14, x3Multiplier, x12Multiplier, GoldLimo, NotEnoughGold, NoEarn, AngelsSpendWarning, Rate, FBPostImage, TWPostImage,
    OfferWallReward, NoAds, NoOfferwall, QuitConfirmation, Error }

public enum AdPopupType { AdConfirmation, AdWaitCaching, AdWaitFactoring, AdThankYou }

public enum RewardedAdType { None, Boostx2 }

public enum VideoProvider { Random, PreferUnityAd, PreferVungle, PreferSupersonic, OnlyUnityAd, OnlyVungle, OnlySupersonic }

public enum InterstitialProvider { OnlyAdmob, OnlyChartboost }

public enum VideoType { Unity, Vungle, Supersonic }

public enum StoreItemType { None, MoreGold, AngelClaim, PermanentlyAddsx2AdBonus, TimeWarpx1, TimeWarpx7, TimeWarpx14, x3Multiplier, x12Multiplier, GoldLimo }

public enum SocialType { FacebookPost, TweetPost }

public enum InvestorItemType { TotalAngels, BonusPerAngels, GainedWinRestart }

public enum ProfileItemType { Cash, EarningsSession, EarningsLifetime, AngelsOwned, AngelsSacrificed }

public enum ConnectedProfileItem { Achievements, Leaderboard }

public enum SpecialOfferReward { Gold_55, Multiplier_x3 }

public enum MyOrientation { Landscape, Portrait }

/// <summary>
/// FxMgr turns each value into the SfxType of the same name, so every FxType needs a matching
/// SfxType.
/// </summary>
public enum FxType { Sparks, Bills }

/// <summary>
/// One sound per FxType, under the same name.
/// </summary>
public enum SfxType { Sparks, Bills }

public enum NotificationId { DeadUserH8, DeadUserH48, DeadUserD7, DeadUserD15, DeadUserD30 }

public enum AnalyticEvents { OnBuyGold, OnBuyGoldSuccess, OnBuyWithGold }

/// <summary>
/// ApplyUpgrade picks one of these from an upgrade's factor: 14 or more gives x14, 7 or more gives
/// x7, and anything lower gives x1.
/// </summary>
public enum TimeWarpType { TimeWarpx1, TimeWarpx7, TimeWarpx14 }
