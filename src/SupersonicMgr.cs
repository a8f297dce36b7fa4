/*
 * Starts the Supersonic ad SDK, initializes rewarded video and the offerwall, and credits
 * offerwall rewards to the player's gold. Awake stores the instance and starts the agent before
 * either init. Every TRY_AGAIN_INTERVAL seconds, Update retries any init that is enabled, not yet
 * done and not in progress. The initializing and initialized flags together keep each init from
 * being issued twice while one is pending.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class SupersonicMgr : MonoBehaviour {

	public bool debug = false;
	
	/// <summary>
	/// Holds the last positive offerwall reward, set before the reward popup opens.
	/// </summary>
	public static int OfferWallReward = 0;

	[Header("Supersonic Credentials")]
    [SerializeField]
	private ObscuredString appKeyAndroid;
    [SerializeField]
	private ObscuredString appKeyIOS;

    [HideInInspector]
    public bool isOfferwallInitialized;
    [HideInInspector]
    public bool isOfferwallInitializing;

    [HideInInspector]
    public bool isRewardedVideoInitialized;
    [HideInInspector]
    public bool isRewardedVideoInitializing;

    public bool useRewardedVideo = true;
    public bool useOfferwall = true;

    private static bool validateIntegration = true;

    private static readonly float TRY_AGAIN_INTERVAL = 1.50f;
    private float tryAgainInitRVTimer;
    private float tryAgainInitOWTimer;

	/// <summary>
	/// Set in Awake; when there are several instances, the last one to wake wins.
	/// </summary>
	public static  SupersonicMgr Instance;

    private void Awake() 
	{
		Instance = this;

		Supersonic.Agent.start();

        if(useRewardedVideo)
        {
            InitRewardedVideo ();
        }

        if(useOfferwall)
        {
            InitOfferwall();
        }
    }

    void OnApplicationPause(bool isPaused)
    {
        if(isPaused) Supersonic.Agent.onPause();
        else Supersonic.Agent.onResume();
    }

    void Update()
    {
        // Each timer matters only until its retry fires; once the service is initialized or
        // initializing, the timer keeps growing without effect.
        tryAgainInitRVTimer += Time.deltaTime;
        if(tryAgainInitRVTimer >= TRY_AGAIN_INTERVAL && useRewardedVideo && !isRewardedVideoInitialized && !isRewardedVideoInitializing)
        {
            Debug.Log("trying to Init RewardedVideo again...");
            InitRewardedVideo();
            tryAgainInitRVTimer = 0F;
        }
        
        tryAgainInitOWTimer += Time.deltaTime;
        if(tryAgainInitOWTimer >= TRY_AGAIN_INTERVAL && useOfferwall && !isOfferwallInitialized && !isOfferwallInitializing)
        {
            Debug.Log("trying to Init Offerwall again...");
            InitOfferwall();
            tryAgainInitOWTimer = 0F;
        }

        if( debug && isRewardedVideoInitialized && validateIntegration )
        {
            validateIntegration = false;
        }
    }

    /// <summary>
    /// Uses the device identifier as the user id for both services.
    /// </summary>
    private string GetSupersonicUniqueId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    
    /************* Offerwall API *************/
    public void InitOfferwall()
    {
        if(isOfferwallInitializing) return;
        if(isOfferwallInitialized) return;
        // If either key is empty, neither service starts, and Update keeps calling this every 1.5
        // seconds with the same result.
        if(appKeyAndroid == string.Empty || appKeyIOS == string.Empty) return; 
        
        Supersonic.Agent.initOfferwall(appKeyAndroid, GetSupersonicUniqueId());
        SetClientSideCallbacks();

        // The flag is set after the calls, so the guards above turn any later call into a no-op
        // while it stays true.
        isOfferwallInitializing = true;
        
    }
    
    /************* RewardedVideo API *************/
    public void InitRewardedVideo()
    {
        if(isRewardedVideoInitializing) return;
        if(isRewardedVideoInitialized) return;

        if(appKeyAndroid == string.Empty || appKeyIOS == string.Empty) return;
        
        Supersonic.Agent.initRewardedVideo(appKeyAndroid, GetSupersonicUniqueId());

        isRewardedVideoInitializing = true;
    }

    /// <summary>
    /// Static, so callers can check availability without the instance.
    /// </summary>
    public static bool IsReady()
    {
        return Supersonic.Agent.isRewardedVideoAvailable();
    }

    public void SetClientSideCallbacks() {
        SupersonicConfig.Instance.setClientSideCallbacks(false);
    }

    /* ========== OFFERWALL LISTENER ========== */
    #region Offerwall listener methods
    /*
     * Invoked when the user completed offerwall offers
     * reward = the gold credited to the user
     */
    public void OfferwallAdCreditedEvent(ObscuredInt reward) {

        // Zero or negative rewards are ignored; the popup is opened before the gold is credited.
        if((int)reward > 0)
        {
			OfferWallReward = reward;
			
			ScreensListener.Instance.OnOpenPopup(PopupType.OfferWallReward);
			
			
            MyProfile.Instance.CreditGold(reward);
            
        }
    }
    
    /**
     *Invoked when the operation fails
     */
    public void GetOfferwallCreditsFailEvent() {
		
	}
    #endregion Offerwall listener methods
}
