// Stand-in for the Chartboost ads SDK: interstitials that load and close on a later frame.
using UnityEngine;

public class ChartboostAd
{
    private static ChartboostAd instance;

    public static ChartboostAd Instance()
    {
        return instance ?? (instance = new ChartboostAd());
    }

    public void LoadInterstitialAd(bool hide)
    {
        Engine.Later(AdMgr.OnInterstitial_LoadOK);
    }

    public void ShowInterstitialAd()
    {
        Debug.Log("Chartboost: interstitial shown");
        Engine.Later(AdMgr.OnInterstitial_Close);
    }

    public void LoadMoreAppsAd()
    {
        Debug.Log("Chartboost: more apps loaded");
    }
}
