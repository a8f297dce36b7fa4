// Stand-in for the Flurry analytics SDK: events go to the log.
using UnityEngine;

public class FlurryAnalytics
{
    private static FlurryAnalytics instance;

    public static FlurryAnalytics Instance()
    {
        return instance ?? (instance = new FlurryAnalytics());
    }

    public void LogEvent(string name)
    {
        Debug.Log("Analytics: " + name);
    }

    public void LogEvent(string name, string[] keyVals)
    {
        Debug.Log("Analytics: " + name + (keyVals == null || keyVals.Length == 0 ? "" : " " + string.Join(" ", keyVals)));
    }
}
