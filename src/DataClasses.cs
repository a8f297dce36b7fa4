using UnityEngine;
using Enums;

[System.Serializable]
public class UpgradeInfo
{
    public double cost;
    public CurrencyType currencyType;
    public float factor;
    public FactorType factorType;
    public UpgradeType type;
}

/// <summary>
/// Manager i runs business i.
/// </summary>
[System.Serializable]
public class ManagerInfo
{
    public double cost;
    public CurrencyType currencyType;
}

/// <summary>
/// A manager's picture.
/// </summary>
[System.Serializable]
public class ConArtistsSprites
{
    public UIAtlas atlas;
    public string spriteName;
}

[System.Serializable]
public class ActivateInfo
{
    public GameObject go;
    public bool activatePortrait;
    public bool activateLandscape;
}

/// <summary>
/// One unlock: reaching level gives the reward to typeToReward (Everything: to every business).
/// </summary>
[System.Serializable]
public class UnlockInfo
{
    public int level;
    public AchievementType typeToReward;
    public UnlockType unlockType;
    public int boostFactor;
    public string nameStr;
}

[System.Serializable]
public class UnlockList
{
    public UnlockInfo[] unlocks;
}
