/*
 * Keeps one ad manager alive across scenes and routes interstitial, banner, cross-promotion and
 * rewarded-video requests through shared static state. Awake enforces the single Instance. Start
 * only raises needsInit. Update runs Init once MyProfile.Instance exists, then keeps refreshing
 * the per-provider video cache flags. A rewarded request stores its RewardedAdType, then either
 * plays a cached video or shows an interstitial. The reward is granted later by ProcessReward,
 * which runs from the interstitial close, the video finish or the listener's rewarded event. Many
 * static methods read Instance, so they must not run before Awake has set it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AdMgr : MonoBehaviour
{

    [Header("Debug")]
    public bool debug = true;
    public Text debugText;
    /// <summary>
    /// Seconds since the last cache poll: Update adds Time.deltaTime to it and resets it after each
    /// poll, and CheckVideoAdCached compares it with videoPollFrecuency.
    /// </summary>
    private static float videoPollTimer = 0f;
    public float videoPollFrecuency = 3f;


    [Header("Incentivized Video")]
    [SerializeField] private bool useIncentivizedVideo;
    [SerializeField] private VideoProvider videoProvider;
    public bool pollVideos; //pulearlos o esperar al evendo de que se computaron

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt MaxConsecutiveVideos = 1;
    /// <summary>
    /// Starts at 1, so with the default MaxConsecutiveVideos of 1 the first rewarded request goes
    /// to an interstitial whenever one is loaded. OnInterstitial_Close resets it to 0, which allows
    /// a video again.
    /// </summary>
    private static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt consecutiveVideoCount = 1;
    public static bool HasMoreApps = false;

    public static bool HasInterstitial = false;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt MaxConsecutiveInterstitials = 3;

    /// <summary>
    /// Counts interstitials closed while a rewarded request was pending.
    /// MaxConsecutiveInterstitials is its modulo divisor, so that value must not be 0.
    /// </summary>
    private static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt consecutiveInterstitialsCount = 0;

    private static bool _showingCrossPromo = false;
    private static bool canShowCrossPromo = true;

    public static bool ShowingCrossPromo
    {
        set
        {
            _showingCrossPromo = value;

            // Setting true clears canShowCrossPromo for good, because nothing in the class sets it
            // back; Init then no longer loads the more-apps ad, and setting false later does not
            // undo this.
            if(_showingCrossPromo)
            {
                canShowCrossPromo = false;
            }
        }
        get
        {
            return _showingCrossPromo;
        }
    }

    private static bool showAds = true;
    public static bool ShowAds
    {
        set
        {
            showAds = value;
            // Only this setter hides the banner; Init writes the field directly and so never calls
            // HideBannerAd.
            if(!showAds)
            {
                HideBannerAd();
            }
        }
        get
        {
            return showAds;
        }
    }

	[SerializeField]
	[Header ("Banner - AdMob")]
	[Header("MoreApps")]
	private bool useMoreApps;

	[Header ("Interstitial")]
	[SerializeField] private bool useInterstitial;
	[SerializeField] private bool loadAndHideInterstitials;
	[SerializeField] private InterstitialProvider interstitialProvider;

	public static AdMgr Instance = null;

    [Header("Banner")]
    [SerializeField] private bool useBanner;

	/// <summary>
	/// Per-provider "video ready" flags, set by CheckVideoAdCached and cleared by PlayVideoAd for
	/// the provider it plays; if any one is true, a video can be shown.
	/// </summary>
	private static bool isVideoCachedUnity = false;
	private static bool isVideoCachedVungle = false;
	private static bool isVideoCachedSupersonic = false;

    private bool needsInit;

	// Use this for initialization
	public void Awake()
	{
        if(debugText)
        {
            Destroy(debugText.gameObject);
        }

		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// A second copy, for example from reloading the scene that holds one, destroys itself
			// at once so that Instance keeps the first.
			DestroyImmediate(gameObject);
			return;
		}
	}

	// Use this for initialization
	void Start()
	{
        // Init is deferred to Update, which waits until MyProfile.Instance is available and then
        // runs it once.
        needsInit = true;
    }

	private void Init()
	{
        if (MyProfile.Instance.HasRemoveAds())
        {
            showAds = false;
        }
        else
        {
            showAds = true;
        }

        if (canShowCrossPromo)
        {
            if (useMoreApps)
            {
                LoadMoreAppsAd();
            }
        }
        if (showAds)
        {
            if (useInterstitial)
            {
                LoadInterstitials();
            }

            if (useBanner && !MyProfile.Instance.HasRemoveAds())
            {
                LoadBannerAd();
            }
        }

    }
	
	// Update is called once per frame
	void Update()
	{
        if(needsInit)
        {
            if(MyProfile.Instance)
            {
                needsInit = false;
                Init();
            }
        }

		if (useIncentivizedVideo)
		{
			videoPollTimer += Time.deltaTime;
			// With pollVideos false the cache is checked every frame; otherwise it is checked once
			// the timer reaches videoPollFrecuency, which is every 3 s by default.
			if (!pollVideos || videoPollTimer >= videoPollFrecuency)
			{
				CheckVideoAdCached();
				videoPollTimer = 0f;
			}
		}
	}

	private static void LoadMoreAppsAd()
	{
		if (Instance.useMoreApps)
		{
			ChartboostAd.Instance().LoadMoreAppsAd();
		}
	}

	private static void LoadInterstitials()
	{
		// Cleared before a load starts; OnInterstitial_LoadOK sets it once the provider reports a
		// ready ad. OnlyAdmob starts no load from this method.
		HasInterstitial = false;

		switch (Instance.interstitialProvider)
		{
			case InterstitialProvider.OnlyAdmob:
				break;
			case InterstitialProvider.OnlyChartboost:
				ChartboostAd.Instance().LoadInterstitialAd(Instance.loadAndHideInterstitials);
				break;
			default:
				Debug.LogError("undefined interstitial provider case.");
				return;
		}
	}

	public static void OnShowInterstitial()
	{
		if (showAds)
		{
			if (Instance.useInterstitial)
			{
				ShowInterstitial();
			}
		}
	}

	private static void ShowInterstitial()
	{
		// Cleared before showing so the spent ad no longer counts as available until a later
		// OnInterstitial_LoadOK.
		HasInterstitial = false;

		switch (Instance.interstitialProvider)
		{
			case InterstitialProvider.OnlyAdmob:
				break;
			case InterstitialProvider.OnlyChartboost:
				ChartboostAd.Instance().ShowInterstitialAd();
				break;
			default:
				Debug.LogError("undefined interstitial provider case.");
				return;
		}
	}

	private static void LoadBannerAd()
	{	

	}

	public static void ShowBannerAd()
	{
		if (!showAds)
		{
			return;
		}
		if (Instance.useBanner)
		{
			if (!MyProfile.Instance.HasRemoveAds())
			{

			}
		}
	}

	public static void HideBannerAd()
	{
		if (Instance.useBanner)
		{
		}
    }


	// Check if we have at least a video cached
	public static bool NoVideosCached()
	{
		return !isVideoCachedVungle && !isVideoCachedUnity && !isVideoCachedSupersonic;
	}

	// Keep checking the cache.  Call this at least once otherwise we will never
	// know if there is a video available
	private static bool CheckVideoAdCached()
	{
	    // Between polls, with nothing cached, this returns false without asking any provider;
	    // HasRewardedAdUnit goes through this same gate.
	    if (Instance.pollVideos && NoVideosCached() && videoPollTimer < Instance.videoPollFrecuency)
	    {
	        return false;   // no poll all the time
	    }

	    if (!NoVideosCached())
	    {
	        return true;    // no need to poll any provider
	    }

	    // Only SupersonicMgr.IsReady() is queried here. The Random, Prefer and OnlySupersonic
	    // cases can set the Supersonic flag, while OnlyUnityAd and OnlyVungle leave every flag
	    // unchanged.
	    switch (Instance.videoProvider)
	    {
	        case VideoProvider.Random:
	        case VideoProvider.PreferUnityAd:
	        case VideoProvider.PreferVungle:
	        case VideoProvider.PreferSupersonic:
                if (SupersonicMgr.IsReady())
                {
                    isVideoCachedSupersonic = true;
                }
                break;
	        case VideoProvider.OnlyUnityAd:
	        case VideoProvider.OnlyVungle:
	            break;
	        case VideoProvider.OnlySupersonic:
	            if (SupersonicMgr.IsReady())
	            {
	                isVideoCachedSupersonic = true;
	            }
                break;
            default:
                Debug.LogError("not implemented "+Instance.videoProvider);
	            break;
	    }
		if (isVideoCachedVungle || isVideoCachedUnity || isVideoCachedSupersonic)
		{
			return true;
		}
		return false;
	}

	private static void PlayVideoAd(VideoType type)
	{
		// Counted on every play; OnShowRewardedAdUnit compares this with MaxConsecutiveVideos to
		// decide when to fall back to an interstitial.
		consecutiveVideoCount++;

		switch(type)
		{
		case VideoType.Unity:
			isVideoCachedUnity = false;
			break;
		case VideoType.Vungle:
			isVideoCachedVungle = false;
			break;
		case VideoType.Supersonic:
			isVideoCachedSupersonic = false;

            Supersonic.Agent.showRewardedVideo();
            
			GooglePlayManager.Instance.WatchVideoAchievement();
			break;
		default:
			Debug.LogError("need to implement " + type);
			return;
		}
	}

    public static bool HasRewardedAdUnit()
    {
        return CheckVideoAdCached();
    }

    private static RewardedAdType rewardedWatchType = RewardedAdType.None;

    /// <summary>
    /// The type is stored until ProcessReward runs from a finish, close or rewarded event; a request
    /// with no video cached that takes the video path keeps none.
    /// </summary>
    public static void OnShowRewardedAdUnit(RewardedAdType type)
    {
        rewardedWatchType = type;

        // Takes the video path when a video is cached and the consecutive limit is not reached, or
        // when no interstitial is loaded. Example: with a limit of 1, a count of 0 and a video
        // cached, the video plays and the count becomes 1, so the next request goes to a loaded
        // interstitial.
        if ((!NoVideosCached() && consecutiveVideoCount < Instance.MaxConsecutiveVideos) || !HasInterstitial)
        {
            if (NoVideosCached())
            {
                rewardedWatchType = RewardedAdType.None;
            }
            OnShowRewardedVideo();
        }
        else
        {
            // If ads are off or interstitials are disabled, nothing is shown and the stored type
            // remains until a later ProcessReward.
            OnShowRewardedInterstitial();
        }
    }

    private static void OnShowRewardedInterstitial()
    {
        OnShowInterstitial();
    }

    public static void ProcessReward()
    {
        switch (rewardedWatchType)
        {
            case RewardedAdType.None:
                break;
            case RewardedAdType.Boostx2:
                {
                    UIAdPopupsMgr.Instance.OnAdViewed();
                    MyProfile.Instance.SetAdBonusStartTime();
                }
                break;
            default:
                break;
        }

        // Reset after every call, so any further call before the next request grants nothing.
        rewardedWatchType = RewardedAdType.None;
    }

	private static void OnShowRewardedVideo()
	{
	    if (Instance.videoProvider == VideoProvider.Random && !NoVideosCached())
	    {
	        if (isVideoCachedVungle && isVideoCachedUnity && isVideoCachedSupersonic)
	        {
	            // Range(0, 1f) includes both ends. A value of 0.66 or more picks Unity (about
	            // 34%), 0.33 up to 0.66 picks Vungle (33%), and below 0.33 picks Supersonic (33%).
	            float luck = UnityEngine.Random.Range(0, 1f);
	            if (luck >= 0.66f)
	            {
	                PlayVideoAd(VideoType.Unity);
	            }
	            else if (luck >= 0.33f)
	            {
	                PlayVideoAd(VideoType.Vungle);
	            }
	            else
	            {
	                PlayVideoAd(VideoType.Supersonic);
	            }
	        }
	        else if (isVideoCachedUnity)
	        {
	            PlayVideoAd(VideoType.Unity);
	        }
	        else if (isVideoCachedVungle)
	        {
	            PlayVideoAd(VideoType.Vungle);
	        }
	        else
	        {
	            PlayVideoAd(VideoType.Supersonic);
	        }
	    }
	    else if (Instance.videoProvider == VideoProvider.PreferUnityAd)
	    {
	        // Each Prefer mode tries its preferred provider first and then falls back in a fixed
	        // order; with nothing cached, no video plays.
	        if (isVideoCachedUnity)
	        {
	            PlayVideoAd(VideoType.Unity);
	        }
	        else if (isVideoCachedVungle)
	        {
	            PlayVideoAd(VideoType.Vungle);
	        }
	        else if (isVideoCachedSupersonic)
	        {
	            PlayVideoAd(VideoType.Supersonic);
	        }
	    }
	    else if (Instance.videoProvider == VideoProvider.PreferVungle)
	    {
	        if (isVideoCachedVungle)
	        {
	            PlayVideoAd(VideoType.Vungle);
	        }
	        else if (isVideoCachedUnity)
	        {
	            PlayVideoAd(VideoType.Unity);
	        }
	        else if (isVideoCachedSupersonic)
	        {
	            PlayVideoAd(VideoType.Supersonic);
	        }
	    }
	    else if (Instance.videoProvider == VideoProvider.PreferSupersonic)
	    {
	        if (isVideoCachedSupersonic)
	        {
	            PlayVideoAd(VideoType.Supersonic);
	        }
	        else if (isVideoCachedVungle)
	        {
	            PlayVideoAd(VideoType.Vungle);
	        }
	        else if (isVideoCachedUnity)
	        {
	            PlayVideoAd(VideoType.Unity);
	        }
        }
	    else if (Instance.videoProvider == VideoProvider.OnlyUnityAd)
	    {
	        // The Only modes never fall back: if that provider is not cached, nothing plays and
	        // rewardedWatchType stays set.
	        if (isVideoCachedUnity)
	        {
	            PlayVideoAd(VideoType.Unity);
	        }
	    }
	    else if (Instance.videoProvider == VideoProvider.OnlyVungle)
	    {
	        if (isVideoCachedVungle)
	        {
	            PlayVideoAd(VideoType.Vungle);
	        }
	    }
	    else if (Instance.videoProvider == VideoProvider.OnlySupersonic)
	    {
	        if (isVideoCachedSupersonic)
	        {
	            PlayVideoAd(VideoType.Supersonic);
	        }
	    }
	}

	public static void OnInterstitial_LoadOK()
	{
		HasInterstitial = true;
	}

	public static void OnInterstitial_LoadFailed(string err)
	{
		HasInterstitial = false;

		LoadInterstitials();
	}

	public static void OnInterstitial_LoadNext()
	{
		LoadInterstitials();
	}

	public static void OnInterstitial_Close()
	{
		OnInterstitial_LoadNext();
		// This must run before ProcessReward, which resets rewardedWatchType to None. With the
		// default limit of 3, the 3rd, 6th and later such closes reset consecutiveVideoCount to 0.
		if (rewardedWatchType != RewardedAdType.None)
		{
			consecutiveInterstitialsCount++;
			if (consecutiveInterstitialsCount % Instance.MaxConsecutiveInterstitials == 0)
			{
				consecutiveVideoCount = 0;
			}
		}

		ProcessReward();
	}

	public static void OnVideoAdFinished()
	{
        ProcessReward();

        GooglePlayManager.Instance.WatchVideoAchievement();
	}

	private static void OnVideoAdSkipped()
	{
	}

	private static void OnVideoAdFailed()
	{
	}

	private static void OnVideoAdContinue()
	{
	}
}
