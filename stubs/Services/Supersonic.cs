// Stand-in for the Supersonic ads SDK: rewarded video and offerwall that answer on a later frame, always with an ad ready.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Supersonic
{
    public static SupersonicAgent Agent { get; } = new SupersonicAgent();
}

public class SupersonicAgent
{
    private bool videoReady;

    public void start()
    {
        videoReady = false;
    }

    public void initRewardedVideo(string appKey, string userId)
    {
        Engine.Later(() =>
        {
            videoReady = true;
            SupersonicEvents.RaiseRewardedVideoInitSuccess();
        });
    }

    public void initOfferwall(string appKey, string userId)
    {
        // Offerwall init always succeeds; the app key and user id are ignored.
        Engine.Later(SupersonicEvents.RaiseOfferwallInitSuccess);
    }

    public bool isRewardedVideoAvailable()
    {
        return videoReady;
    }

    public void showRewardedVideo()
    {
        if (!videoReady)
        {
            Debug.Log("Supersonic: no rewarded video to show");
            return;
        }
        Debug.Log("Supersonic: rewarded video shown");
        // Opened, rewarded and closed all fire together on one later frame, with no playback time
        // between them.
        Engine.Later(() => SupersonicEvents.RaiseRewardedVideoShown(new SupersonicPlacement("DefaultRewardedVideo", "Virtual Item", 1)));
    }

    /// <summary>
    /// Empty: pausing and resuming have no effect in this stub.
    /// </summary>
    public void onPause() { }

    public void onResume() { }
}

// Events nobody raises here (fails, offerwall credits, video start and end) stay silent.
#pragma warning disable CS0067
public static class SupersonicEvents
{
    public static event Action onOfferwallInitSuccessEvent;
    public static event Action<SupersonicError> onOfferwallInitFailEvent;
    public static event Action onOfferwallOpenedEvent;
    public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
    public static event Action onOfferwallClosedEvent;
    public static event Action<SupersonicError> onOfferwallShowFailEvent;
    public static event Action<SupersonicError> onGetOfferwallCreditsFailEvent;
    public static event Action onRewardedVideoInitSuccessEvent;
    public static event Action<SupersonicError> onRewardedVideoInitFailEvent;
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onVideoAvailabilityChangedEvent;
    public static event Action onVideoStartEvent;
    public static event Action onVideoEndEvent;
#pragma warning restore CS0067

    internal static void RaiseRewardedVideoInitSuccess()
    {
        onRewardedVideoInitSuccessEvent?.Invoke();
        onVideoAvailabilityChangedEvent?.Invoke(true);
    }

    internal static void RaiseRewardedVideoShown(SupersonicPlacement placement)
    {
        onRewardedVideoAdOpenedEvent?.Invoke();
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
        onRewardedVideoAdClosedEvent?.Invoke();
    }

    internal static void RaiseOfferwallInitSuccess() { onOfferwallInitSuccessEvent?.Invoke(); }

    internal static void RaiseOfferwallClosed() { onOfferwallClosedEvent?.Invoke(); }
}

public class SupersonicError
{
}

public class SupersonicPlacement
{
    public string placementName;
    public string rewardName;
    public int rewardAmount;

    public SupersonicPlacement(string placementName, string rewardName, int rewardAmount)
    {
        this.placementName = placementName;
        this.rewardName = rewardName;
        this.rewardAmount = rewardAmount;
    }
}

public class SupersonicConfig
{
    public static SupersonicConfig Instance { get; } = new SupersonicConfig();

    public bool ClientSideCallbacks { get; private set; } = true;

    public void setClientSideCallbacks(bool status)
    {
        ClientSideCallbacks = status;
    }
}
