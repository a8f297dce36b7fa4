/*
 * Checks the cost and level-up rules on business 0, the payouts of managed and unmanaged
 * businesses, godfathers earned from lifetime cash, and number formatting. Each test begins on a
 * fresh profile with no cash.
 */
using Enums;
using Xunit;

// The rules every job rests on, through MyProfile and Utils as the scene joins them.
public class RulesTests : GameTest
{
    [Fact]
    public void LevelUpCostFollowsTheBuyMultiplier()
    {
        int n;
        // Business 0 starts at level 1, so one level costs 4 × 1.07 = 4.28.
        Assert.Equal(4.28, Profile.GetMultiLevelUpCost(0, out n), 6);
        Assert.Equal(1, n);

        Profile.SetBuyMultiplierInt(BuyMultiplier.x10);
        // At x10 the cost is a geometric sum of ten prices that each grow by 7%.
        Assert.Equal(4 * 1.07 * (System.Math.Pow(1.07, 10) - 1) / 0.07, Profile.GetMultiLevelUpCost(0, out n), 6);
        Assert.Equal(10, n);

        Earn(100);
        Profile.SetBuyMultiplierInt(BuyMultiplier.Max);
        double cost = Profile.GetMultiLevelUpCost(0, out n);
        // With $100, fourteen levels cost about 96.5 and fifteen cost about 107.5, so Max stops at
        // 14.
        Assert.True(cost <= 100 && 4 * 1.07 * (System.Math.Pow(1.07, n + 1) - 1) / 0.07 > 100, "Max buys the most levels the cash pays for");
        Assert.Equal(14, n);

        Profile.LevelUp(0);
        // Fourteen bought levels on top of the starting level give level 15, and about $3.5 is
        // left.
        Assert.Equal(1 + n, Profile.GetLevel(0));
        Assert.Equal(100 - cost, Profile.GetCurrency(CurrencyType.Cash), 6);
    }

    [Fact]
    public void MaxBuysOneLevelWhenCashIsShort()
    {
        Profile.SetBuyMultiplierInt(BuyMultiplier.Max);
        int n;
        // With no cash, Max still reports one level, but LevelUp buys nothing and the level stays
        // at 1.
        Profile.GetMultiLevelUpCost(0, out n);
        Assert.Equal(1, n);
        Profile.LevelUp(0);
        Assert.Equal(1, Profile.GetLevel(0));
    }

    [Fact]
    public void ManagedBusinessPaysEveryWholeCycleOfALongFrame()
    {
        Earn(1000);
        Profile.OnBuyManager(0);
        Run("frames 1", "wait 6.1");
        // 0.6 s cycles: ten whole cycles of $1, and the business goes on working.
        Assert.Equal(10, Profile.GetCurrency(CurrencyType.Cash), 6);
        // Lifetime cash counts the credited 1000 plus the 10 earned, so spending does not lower
        // it.
        Assert.Equal(1010, Profile.GetLifetimeCash(), 6);
        Assert.True(Profile.IsWorking(0));
    }

    [Fact]
    public void UnmanagedBusinessPaysOneCycleAndStops()
    {
        Profile.StartWorking(0);
        Run("wait 6.1");
        Assert.Equal(1, Profile.GetCurrency(CurrencyType.Cash), 6);
        Assert.False(Profile.IsWorking(0));
    }

    [Fact]
    public void GodfathersInSessionComeFromLifetimeCash()
    {
        Assert.Equal(0, Profile.GetAngelsInSession());
        Earn(4e15);
        // floor(150 x sqrt(4)) = 300
        Assert.Equal(300, Profile.GetAngelsInSession());
        // Collecting moves the 300 into owned godfathers and sets the session count back to 0, so
        // the same lifetime cash is not counted twice.
        Profile.SkipResetAndGetAngels();
        Assert.Equal(300, Profile.GetAngelsOwned());
        Assert.Equal(0, Profile.GetAngelsInSession());
    }

    [Fact]
    public void NumbersAreFormattedBelowAndAboveAMillion()
    {
        // Below a million, Cash shows a $ sign, thousands separators and two decimals. Passing
        // false drops the sign, and a whole Angels count shows no decimals.
        Assert.Equal("$1,234.57", Utils.GetFormattedNumber(1234.567, CurrencyType.Cash));
        Assert.Equal("1,234.57", Utils.GetFormattedNumber(1234.567, CurrencyType.Cash, false));
        Assert.Equal("4", Utils.GetFormattedNumber(4, CurrencyType.Angels));
        // From a million up, amounts are rounded to three decimals and given a scale word. Passing
        // true as the fourth argument puts that word on its own line.
        Assert.Equal("$1.235 million", Utils.GetFormattedNumber(1234567, CurrencyType.Cash));
        Assert.Equal("2.500\nbillion", Utils.GetFormattedNumber(2.5e9, CurrencyType.Gold, true, true));
        Assert.Equal("$25.799 billion", Utils.GetFormattedNumber(25798901760, CurrencyType.Cash));
        Assert.Equal("$1.000 quadrillion", Utils.GetFormattedNumber(1e15, CurrencyType.Cash));
    }
}
