using System.Globalization;

public static class Utils
{
    static readonly string[] powerNames = {
        "million", "billion", "trillion", "quadrillion", "quintillion", "sextillion", "septillion", "octillion",
        "nonillion", "decillion", "undecillion", "duodecillion", "tredecillion", "quattuordecillion", "quindecillion",
        "sexdecillion", "septendecillion", "octodecillion", "novemdecillion", "vigintillion"
    };

    /// <summary>
    /// Below a million: thousands separators and at most two decimals. From a million: three decimals and the
    /// name of the power of a thousand, after a line break when twoLines. Cash gets "$" when showSymbol.
    /// </summary>
    public static string GetFormattedNumber(double value, Enums.CurrencyType type, bool showSymbol = true, bool twoLines = false)
    {
        string symbol = showSymbol && type == Enums.CurrencyType.Cash ? "$" : "";
        string sign = value < 0 ? "-" : "";
        value = System.Math.Abs(value);

        if (value < 1e6)
        {
            return sign + symbol + value.ToString("#,0.##", CultureInfo.InvariantCulture);
        }

        int power = 1;
        while (power < powerNames.Length && value >= System.Math.Pow(1000, power + 2))
        {
            power++;
        }
        double mantissa = value / System.Math.Pow(1000, power + 1);
        return sign + symbol + mantissa.ToString("#,0.000", CultureInfo.InvariantCulture) + (twoLines ? "\n" : " ") + powerNames[power - 1];
    }
}
