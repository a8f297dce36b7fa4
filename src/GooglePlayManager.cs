/*
 * Wraps a Google Play Games service object (GoogleGPGS) in a persistent singleton that tracks
 * sign-in state, throttles leaderboard score submissions and turns game events into achievement
 * unlocks or increments. TryLogin starts a sign-in and leaves the state Connecting until
 * OnUserLogin receives the result. On success, OnUserLogin stores consent, loads achievements,
 * pushes the lifetime cash score and requests the player's rank. A PlayerPrefs flag remembers
 * consent so that silent sign-in attempts are skipped after a refusal. Most event methods first
 * call TryLogin(false) and then do nothing unless the service reports a logged-in user.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

using I2.Loc;
using Enums;
public class GooglePlayManager : MonoBehaviour
{
    /// <summary>
    /// Connecting lasts from TryLogin until OnUserLogin reports a result, and TryLogin only starts
    /// from Disconnected.
    /// </summary>
    public enum EConnectionState
    {
        Disconnected,
        Connecting,
        Connected
    }

    public bool showButtons = false;

    private static GooglePlayManager _instance = null;

    /// <summary>
    /// Raised from OnUserLogin with the sign-in result, including the false that Logout forces.
    /// </summary>
    public event System.Action<bool> OnConnect;

    /// <summary>
    /// Raised just before the service login call, once for each attempt that actually starts.
    /// </summary>
    public event System.Action OnTryingToConnect;

    public event System.Action<bool> OnLoadAchievementsCallback;

    public event System.Action<bool> OnLoadLeaderboardCallback;

    public EConnectionState ConnectionState { get; private set; }

    /// <summary>
    /// A missing key means the player was never asked, 1 means sign-in succeeded before, and any
    /// other value is a stored refusal that makes silent TryLogin calls return early.
    /// </summary>
    public bool Authorized 
	{
		get 
		{ 
			return PlayerPrefs.HasKey("playauthorized") && (PlayerPrefs.GetInt("playauthorized") == 1);
		}
		set 
		{
			PlayerPrefs.SetInt("playauthorized", value ? 1 : 0);
		}
	}

	/// <summary>
	/// Only marks the manager Disconnected and notifies listeners through OnUserLogin. It does not
	/// call the service and leaves the stored Authorized flag unchanged.
	/// </summary>
	public void Logout()
	{
		OnUserLogin(false);
	}
	bool NeedAskAuthorization() 
	{
		return !PlayerPrefs.HasKey("playauthorized");
	}

	/// <summary>
	/// Deleting the key makes NeedAskAuthorization true again, so the next TryLogin(false) attempts
	/// sign-in.
	/// </summary>
	public void ForgetAuthorization()
	{
		//if allready exists, delete it:
		if(PlayerPrefs.HasKey("playauthorized"))
			PlayerPrefs.DeleteKey("playauthorized");
	}

    /// <summary>
    /// Lazily resolves the singleton, first from an existing scene component and otherwise from a
    /// new GameObject. AddComponent runs Awake at once while _instance is still null, so that Awake
    /// registers the new component and starts a silent login before the getter assigns it.
    /// </summary>
    public static GooglePlayManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GooglePlayManager>();
                if (_instance == null)
                {
                    _instance = new GameObject("GooglePlayManager").AddComponent<GooglePlayManager>();
                }
            }
            return _instance;
        }
        private set
        {
            _instance = value;
        }
    }

    /// <summary>
    /// The first instance becomes the singleton and survives scene loads. Any later copy destroys
    /// its own GameObject, so only one manager drives the service.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
            ConnectionState = EConnectionState.Disconnected;

			// This silent attempt goes ahead only if the player has never been asked or has
			// authorized before.
			TryLogin(false);
            lastSaveScoreTime = 0;
            waitingSaveScore = false;

            achievementMsg = "Unset";
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Passing force as true ignores the stored consent, as the methods that show service UI do.
    /// Repeated calls while Connecting or Connected return without starting a second service login.
    /// </summary>
    public void TryLogin(bool force)
    {
        if (ConnectionState != EConnectionState.Disconnected)
            return;

		if (!force && !NeedAskAuthorization() && !Authorized)
			return;

        ConnectionState = EConnectionState.Connecting;
        if (OnTryingToConnect != null)
            OnTryingToConnect();
        GoogleGPGS.Instance().Login();        
    }

    /// <summary>
    /// Result handler for a login attempt. A failure returns the state to Disconnected, so a later
    /// TryLogin can retry.
    /// </summary>
    public void OnUserLogin(bool success)
    {
        ConnectionState = success ? EConnectionState.Connected : EConnectionState.Disconnected;

        if (OnConnect != null)
            OnConnect(success);

        if (success)
        {
			Authorized = true;
            // Cargamos los logros
            GoogleGPGS.Instance().LoadAchievements(true);

            // Obtenemos el ranking
            Instance.SendLeaderboardScore(MyProfile.Instance.GetLifetimeCash());
            GetLeaderboardRank();

        }
    }

    /// <summary>
    /// Stays 0 until OnLoadLeaderboard reports success, and a failure keeps the previous rank.
    /// </summary>
    long leaderboardRank;

    public void OnLoadLeaderboard(bool success, long rank)
    {
        if (success) leaderboardRank = rank;
        if (OnLoadLeaderboardCallback != null) OnLoadLeaderboardCallback(success);
    }

    public void GetLeaderboardRank()
    {
        // The rank is stored only when OnLoadLeaderboard is later called with success.
        GoogleGPGS.Instance().LoadCurrentPlayerLeaderboardScore(leaderboardStandardID, GoogleLeaderboardTimeSpan.AllTime, GoogleLeaderboardCollection.Public);
    }

    /// <summary>
    /// Returns the translated label, ": " and the rank number, so it shows 0 before any rank has
    /// loaded.
    /// </summary>
    public string GetleaderboardProfileMsg()
    {
        return (LocalizationManager.GetTermTranslation("Profile/Rank") + ": " + leaderboardRank);
    }

	// -------------- LEADERBOARDS -------------------------------

	public const string leaderboardStandardID = "CgkInY36kssFEAIQBg";

    /// <summary>
    /// Real-time second of the last submission. It starts at 0, so the first call measures from
    /// startup.
    /// </summary>
    float lastSaveScoreTime;
    /// <summary>
    /// Latest score held while a delayed send is pending. Later calls in the window overwrite it,
    /// so only the newest value is sent.
    /// </summary>
    double lastBufferedScore;
    /// <summary>
    /// True while a SendScore coroutine is pending.
    /// </summary>
    bool waitingSaveScore;

    /// <summary>
    /// Minimum number of real seconds between submissions. If it is left at 0, a score is sent
    /// whenever time has advanced.
    /// </summary>
    public float saveScoreBufferTime;

    /// <summary>
    /// Example with saveScoreBufferTime 5: the last save was at 10s and a call comes at 12s, so 2s
    /// have elapsed. The score is buffered and SendScore waits 3s, submitting at about 15s. A call
    /// at 16s finds 6s elapsed and submits at once.
    /// </summary>
    public void SendLeaderboardScore(double score)
    {
		// Unscaled time, so pausing or changing Time.timeScale does not stretch the throttle
		// window, matching WaitForSecondsRealtime in SendScore.
		var realTime = Time.realtimeSinceStartup;
        var timeSinceLastSave = realTime - lastSaveScoreTime;

		if (timeSinceLastSave > saveScoreBufferTime)
        {
            if (!waitingSaveScore)
                SaveScore(score);
        }
        else
        {
            lastBufferedScore = score;
            if (!waitingSaveScore)
            {
                waitingSaveScore = true;
                StartCoroutine(SendScore(saveScoreBufferTime - timeSinceLastSave));
            }
        }
    }

    IEnumerator SendScore(float time)
    {
        yield return new WaitForSecondsRealtime(time);
        SaveScore(lastBufferedScore);
    }

    /// <summary>
    /// Records the time and clears the pending flag even when nothing is submitted because no user
    /// is logged in, so the throttle window restarts either way.
    /// </summary>
    void SaveScore(double score)
    {
        TryLogin(false);
		if (GoogleGPGS.Instance().IsUserLoggedIn())
		{
			// The score is scaled by 100 and truncated to a long, so 7.5 becomes 750.
			GoogleGPGS.Instance().SubmitScore(leaderboardStandardID, (long)(score*100.0));
		}

        lastSaveScoreTime = Time.realtimeSinceStartup;
        waitingSaveScore = false;
    }

    public void ShowLeaderBoard()
    {
        // Forced login because the player explicitly asked for the UI. The leaderboard opens only
        // if the service already reports a logged-in user.
        TryLogin(true);
		if (GoogleGPGS.Instance().IsUserLoggedIn())
		{
			GoogleGPGS.Instance().ShowLeaderboard(leaderboardStandardID);
		}
    }

    //------------- ACHIEVEMENTS  -------------------
    public bool AchivementsAreLoaded { get; private set; }

    int achievementCount;
    int achievementsUnlocked;
    /// <summary>
    /// Holds unlocked/total text such as "3/10", and "Unset" until achievements load.
    /// </summary>
    string achievementMsg;

    public string GetAchivementProfileMsg()
    {
        return (achievementMsg);
    }

    void SetAchievementProfileMsg()
    {
        achievementMsg = string.Concat(achievementsUnlocked, "/", achievementCount);
    }

    /// <summary>
    /// A failure leaves the previous counts and message in place, but listeners still receive the
    /// false result.
    /// </summary>
    public void OnLoadAchievements(bool success, List<GoogleAchievementInfo> achievements)
    {
        if (success)
        {
            CheckAchievementUnlocked(achievements);
            AchivementsAreLoaded = success;
        }

        if (OnLoadAchievementsCallback != null) OnLoadAchievementsCallback(success);
    }

    /// <summary>
    /// Sets the local flags for each unlocked entry through UnlockAchievement, then overwrites the
    /// counters from this list. For example, 10 entries with 3 unlocked give "3/10".
    /// </summary>
    void CheckAchievementUnlocked(List<GoogleAchievementInfo> achievements)
    {
        int uLocked = 0; // number of unlocked achievement
        foreach (GoogleAchievementInfo ach in achievements)
        {
            if (ach.state == GoogleAchievementState.Unlocked)
            {
                UnlockAchievement(ach.achievementId);
                uLocked++;
            }
        }
        achievementCount = achievements.Count;
        achievementsUnlocked = uLocked;
        SetAchievementProfileMsg();
    }

    /// <summary>
    /// Set only by UnlockAchievement. EarnItemAchievement reads them so it stops incrementing
    /// achievements that are already unlocked.
    /// </summary>
    bool achievement_thief_unlocked;
    bool achievement_bandit_unlocked;
    bool achievement_sensational_unlocked;

    /// <summary>
    /// Three known IDs set their flags, but any ID adds one to the unlocked count and refreshes the
    /// message.
    /// </summary>
    public void UnlockAchievement(string achievementId)
    {

        if(achievementId == "CgkInY36kssFEAIQAQ")
        {
            achievement_thief_unlocked = true;
        }else if(achievementId == "CgkInY36kssFEAIQAg")
        {
            achievement_bandit_unlocked = true;
        }else if(achievementId == "CgkInY36kssFEAIQAw")
        {
            achievement_sensational_unlocked = true;
        }

        achievementsUnlocked++;
        SetAchievementProfileMsg();
    }

    public void ShowAchievements()
    {
        TryLogin(true);
		if (GoogleGPGS.Instance().IsUserLoggedIn())
		{
			GoogleGPGS.Instance().ShowAchievements();
		}
    }

    /// <summary>
    /// Item types other than Watch, Car and Cards pass the checks but match no case, so nothing is
    /// sent.
    /// </summary>
    public void EarnItemAchievement(ItemType item)
    {
        if (item == ItemType.Watch && achievement_thief_unlocked) return;
        if (item == ItemType.Car && achievement_bandit_unlocked) return;
        if (item == ItemType.Cards && achievement_sensational_unlocked) return;

        TryLogin(false);
        if (!GoogleGPGS.Instance().IsUserLoggedIn()) { return;}
        
        switch (item)
        {
            case (ItemType.Watch):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQAQ", 1);
                break;
            case (ItemType.Car):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQAg", 1);
                break;
            case (ItemType.Cards):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQAw", 1);
                break;
        }
    }

    /// <summary>
    /// quantity is passed straight through as the increment, and item types without a case send
    /// nothing.
    /// </summary>
    public void BuyItemAchievement(ItemType item, int quantity)
    {
        TryLogin(false);
        if (!GoogleGPGS.Instance().IsUserLoggedIn()) { return;}

        switch (item)
        {
            case (ItemType.Box):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQBA", quantity);
                break;
            case (ItemType.Rap):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQBQ", quantity);
                break;
            case (ItemType.Nightclub):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQBw", quantity);
                break;
            case (ItemType.Basketball):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQCA", quantity);
                break;
            case (ItemType.Hollywood):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQCQ", quantity);
                break;
            case (ItemType.Casino):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQCg", quantity);
                break;
            case (ItemType.Island):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQCw", quantity);
                break;
        }
    }

    /// <summary>
    /// A single hire advances two achievements by one each.
    /// </summary>
    public void HireManagerAchievements()
    {

        TryLogin(false);
        if (!GoogleGPGS.Instance().IsUserLoggedIn()) { return; }

        GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQDA", 1);
        GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQGg", 1);
    }

    /// <summary>
    /// ammount is used as the size of the increment.
    /// </summary>
    public void GetGodfatherAchievement(int ammount)
    {
        TryLogin(false);
        if (!GoogleGPGS.Instance().IsUserLoggedIn()) { return; }

        GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQDQ", ammount);
    }

    /// <summary>
    /// A single-step achievement, so it is unlocked outright instead of incremented.
    /// </summary>
    public void BuyGoldLimoAchievement()
    {
        TryLogin(false);
        if (!GoogleGPGS.Instance().IsUserLoggedIn()) { return; }

        GoogleGPGS.Instance().UnlockAchievement("CgkInY36kssFEAIQEA");
    }

    public void ClaimGodfatherFavourAchievement()
    {
        TryLogin(false);
        if (!GoogleGPGS.Instance().IsUserLoggedIn()) { return; }

        GoogleGPGS.Instance().UnlockAchievement("CgkInY36kssFEAIQEQ");
    }

    public void BuyX12MultiplierAchievement()
    {
        TryLogin(false);
        if (!GoogleGPGS.Instance().IsUserLoggedIn()) { return; }

        GoogleGPGS.Instance().UnlockAchievement("CgkInY36kssFEAIQEg");
    }

    public void Buy14DaysAheadAchievement()
    {
        TryLogin(false);
        if (!GoogleGPGS.Instance().IsUserLoggedIn()) { return; }

        GoogleGPGS.Instance().UnlockAchievement("CgkInY36kssFEAIQEw");
    }

    /// <summary>
    /// Each upgrade list advances its own pair of achievements, and any other type sends nothing.
    /// </summary>
    public void GetUpgradeAchievements(UpgradeListType type)
    {
        TryLogin(false);
        if (!GoogleGPGS.Instance().IsUserLoggedIn()) { return; }

        switch (type)
        {
            case (UpgradeListType.Cash):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQFA", 1);
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQFw", 1);
                break;
            case (UpgradeListType.Angel):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQFQ", 1);
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQGA", 1);
                break;
            case (UpgradeListType.Gold):
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQFg", 1);
                GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQGQ", 1);
                break;
        }
    }

    public void WatchVideoAchievement()
    {
        TryLogin(false);
        if (!GoogleGPGS.Instance().IsUserLoggedIn()) { return; }

        GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQDg", 1);
    }

    public void BuyGoldAchievment()
    {
        TryLogin(false);
        if (!GoogleGPGS.Instance().IsUserLoggedIn()) { return; }

        GoogleGPGS.Instance().UnlockAchievement("CgkInY36kssFEAIQDw");
    }

    /// <summary>
    /// Advances four achievements by one each.
    /// </summary>
    public void GetUnlockAchievementAchievements()
    {
        TryLogin(false);
        if (!GoogleGPGS.Instance().IsUserLoggedIn()) { return; }

        GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQGw", 1);
        GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQHA", 1);
        GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQHQ", 1);
        GoogleGPGS.Instance().IncrementAchievement("CgkInY36kssFEAIQHg", 1);
    }
}
