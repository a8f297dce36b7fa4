/// <summary>
/// Sends game events to Flurry under the enum member's name, optionally with extra string
/// parameters.
/// </summary>
public static class Analytics
{	
	public static void Log(AnalyticEvents eventType)
	{
		FlurryAnalytics.Instance ().LogEvent (eventType.ToString ());
	}
	
	public static void Log(AnalyticEvents eventType, params string[] keyVals)
	{
		FlurryAnalytics.Instance ().LogEvent (eventType.ToString (), keyVals);
	}
}
