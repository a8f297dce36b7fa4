// Stand-in for UnbiasedTime (cheat-proof device clock): the engine stand-in's clock as a date.
using System;

public class UnbiasedTime
{
    private static UnbiasedTime instance;

    public static UnbiasedTime Instance
    {
        get { return instance ?? (instance = new UnbiasedTime()); }
    }

    public DateTime Now()
    {
        return UnityEngine.Engine.Now;
    }
}
