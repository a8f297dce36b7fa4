// Stand-in for the Google Play Games plugin: sign-in, achievements and leaderboard kept in memory, answering on a later frame.
using System.Collections.Generic;
using UnityEngine;

public enum GoogleAchievementState { Revealed = 1, Unlocked }

public enum GoogleLeaderboardTimeSpan { AllTime = 2 }

public enum GoogleLeaderboardCollection { Public }

public class GoogleAchievementInfo
{
    public string achievementId;
    public GoogleAchievementState state;
}

public class GoogleGPGS
{
    private static GoogleGPGS instance;
    // Signed in for the game that asked; the sign-in ends when that game is gone (a relaunch).
    private GooglePlayManager signedInFor;
    private readonly Dictionary<string, int> increments = new Dictionary<string, int>();
    private readonly Dictionary<string, int> unlocks = new Dictionary<string, int>();
    private readonly Dictionary<string, long> scores = new Dictionary<string, long>();

    public static GoogleGPGS Instance()
    {
        return instance ?? (instance = new GoogleGPGS());
    }

    // Steps per incremented achievement, unlock calls per unlocked one, last score per leaderboard.
    public IReadOnlyDictionary<string, int> Increments { get { return increments; } }
    public IReadOnlyDictionary<string, long> Scores { get { return scores; } }

    public void Login()
    {
        Debug.Log("GPGS: signing in");
        // Sign-in always succeeds here, one frame later.
        Engine.Later(() =>
        {
            signedInFor = GooglePlayManager.Instance;
            signedInFor.OnUserLogin(true);
        });
    }

    public bool IsUserLoggedIn()
    {
        return signedInFor != null;
    }

    public void LoadAchievements(bool forceReload)
    {
        // forceReload is ignored; the list holds only what this session incremented or unlocked.
        Engine.Later(() =>
        {
            List<GoogleAchievementInfo> list = new List<GoogleAchievementInfo>();
            foreach (string id in increments.Keys)
                if (!unlocks.ContainsKey(id))
                    list.Add(new GoogleAchievementInfo { achievementId = id, state = GoogleAchievementState.Revealed });
            foreach (string id in unlocks.Keys)
                list.Add(new GoogleAchievementInfo { achievementId = id, state = GoogleAchievementState.Unlocked });
            GooglePlayManager.Instance.OnLoadAchievements(true, list);
        });
    }

    public void IncrementAchievement(string id, int steps)
    {
        int total;
        increments.TryGetValue(id, out total);
        increments[id] = total + steps;
        Debug.Log("GPGS: achievement " + id + " +" + steps);
    }

    public void UnlockAchievement(string id)
    {
        int count;
        unlocks.TryGetValue(id, out count);
        unlocks[id] = count + 1;
        Debug.Log("GPGS: achievement " + id + " unlocked");
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        scores[leaderboardId] = score;
        Debug.Log("GPGS: score " + score + " on " + leaderboardId);
    }

    public void LoadCurrentPlayerLeaderboardScore(string leaderboardId, GoogleLeaderboardTimeSpan span, GoogleLeaderboardCollection collection)
    {
        // The span and collection are ignored; the callback gets 1 if a score was submitted to
        // that leaderboard, else 0.
        Engine.Later(() => GooglePlayManager.Instance.OnLoadLeaderboard(true, scores.ContainsKey(leaderboardId) ? 1 : 0));
    }

    public void ShowAchievements()
    {
        // Only logs, here and in ShowLeaderboard; no native screen opens.
        Debug.Log("GPGS: achievements shown");
    }

    public void ShowLeaderboard(string leaderboardId)
    {
        Debug.Log("GPGS: leaderboard " + leaderboardId + " shown");
    }
}
