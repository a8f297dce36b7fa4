/*
 * Connects SupersonicEvents callbacks to the rest of the game: the handlers are subscribed to the
 * static events while the component is enabled and removed when it is disabled. Init results
 * update the initializing and initialized flags on SupersonicMgr.Instance. Offerwall init success
 * and offerwall close both request the offerwall reward from ServerConnectivity.instance. A
 * rewarded-video reward grants the pending AdMgr reward through ProcessReward. The other handlers
 * take no action.
 */
using System.Collections.Generic;
using UnityEngine;


public class SupersonicListener : MonoBehaviour
{
	/// <summary>
	/// Each enable adds one subscription per event, so this must stay paired with OnDisable;
	/// otherwise handlers would run more than once per event after re-enabling.
	/// </summary>
	void OnEnable()
	{
		SupersonicEvents.onOfferwallInitSuccessEvent += OfferwallInitSuccessEvent;
		SupersonicEvents.onOfferwallInitFailEvent += OfferwallInitFailEvent;
		SupersonicEvents.onOfferwallOpenedEvent += OfferwallOpenedEvent;
		SupersonicEvents.onOfferwallAdCreditedEvent += OfferwallAdCreditedEvent;
		SupersonicEvents.onOfferwallClosedEvent += OfferwallClosedEvent;
		SupersonicEvents.onOfferwallShowFailEvent += OfferwallShowFailEvent;
		SupersonicEvents.onGetOfferwallCreditsFailEvent += GetOfferwallCreditsFailEvent;
		SupersonicEvents.onRewardedVideoInitSuccessEvent += RewardedVideoInitSuccessEvent;
		SupersonicEvents.onRewardedVideoInitFailEvent += RewardedVideoInitFailEvent;
		SupersonicEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		SupersonicEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
		SupersonicEvents.onVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
		SupersonicEvents.onVideoStartEvent += VideoStartEvent;
		SupersonicEvents.onVideoEndEvent += VideoEndEvent;
	}

	/// <summary>
	/// Removing the handlers keeps the static events from calling into a disabled or destroyed
	/// listener.
	/// </summary>
	void OnDisable()
	{
		SupersonicEvents.onOfferwallInitSuccessEvent -= OfferwallInitSuccessEvent;
		SupersonicEvents.onOfferwallInitFailEvent -= OfferwallInitFailEvent;
		SupersonicEvents.onOfferwallOpenedEvent -= OfferwallOpenedEvent;
		SupersonicEvents.onOfferwallAdCreditedEvent -= OfferwallAdCreditedEvent;
		SupersonicEvents.onOfferwallClosedEvent -= OfferwallClosedEvent;
		SupersonicEvents.onOfferwallShowFailEvent -= OfferwallShowFailEvent;
		SupersonicEvents.onGetOfferwallCreditsFailEvent -= GetOfferwallCreditsFailEvent;
		SupersonicEvents.onRewardedVideoInitSuccessEvent -= RewardedVideoInitSuccessEvent;
		SupersonicEvents.onRewardedVideoInitFailEvent -= RewardedVideoInitFailEvent;
		SupersonicEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
		SupersonicEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
		SupersonicEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
		SupersonicEvents.onVideoAvailabilityChangedEvent -= VideoAvailabilityChangedEvent;
		SupersonicEvents.onVideoStartEvent -= VideoStartEvent;
		SupersonicEvents.onVideoEndEvent -= VideoEndEvent;
	}

	//////////////////////////////////////////////////////
	////////////////////// OfferWall /////////////////////
	//////////////////////////////////////////////////////
	void OfferwallInitSuccessEvent()
	{
		// Clears the in-progress flag and marks the offerwall ready, then fetches any offerwall
		// reward from the server straight away.
		SupersonicMgr.Instance.isOfferwallInitializing = false;
		SupersonicMgr.Instance.isOfferwallInitialized = true;
        ServerConnectivity.instance.GetOfferWallReward();
	}
	void OfferwallInitFailEvent(SupersonicError sse)
	{
		// A failure also ends initialization, leaving the offerwall marked as not initialized.
		SupersonicMgr.Instance.isOfferwallInitializing = false;
		SupersonicMgr.Instance.isOfferwallInitialized = false;
	}

	void OfferwallOpenedEvent()
	{
	}

	void OfferwallAdCreditedEvent(Dictionary<string, object> dict)
	{
	}

	void OfferwallClosedEvent()
	{
       // Asks the server for the offerwall reward again each time the wall closes, as on init
       // success.
       ServerConnectivity.instance.GetOfferWallReward();
	}

	void OfferwallShowFailEvent(SupersonicError sse)
	{
	}

	void GetOfferwallCreditsFailEvent(SupersonicError sse)
	{
	}

	//////////////////////////////////////////////////////
	////////////// Rewarded Video /////// //////////////////
	//////////////////////////////////////////////////////

	void RewardedVideoInitSuccessEvent()
	{
		SupersonicMgr.Instance.isRewardedVideoInitializing = false;
		SupersonicMgr.Instance.isRewardedVideoInitialized = true;
	}

	void RewardedVideoInitFailEvent(SupersonicError sse)
	{
		// As with the offerwall, a failed init clears both rewarded-video flags.
		SupersonicMgr.Instance.isRewardedVideoInitializing = false;
		SupersonicMgr.Instance.isRewardedVideoInitialized = false;
	}

	void RewardedVideoAdOpenedEvent()
	{
	}

	void RewardedVideoAdRewardedEvent(SupersonicPlacement ssp)
	{
        // Grants whatever RewardedAdType AdMgr stored for the request; ProcessReward then resets
        // it to None, so a later call grants nothing until the next request.
        AdMgr.ProcessReward();
	}

	void RewardedVideoAdClosedEvent()
	{
	}

	void VideoAvailabilityChangedEvent(bool isAvailable)
	{
	}

	void VideoStartEvent()
	{
	}

	void VideoEndEvent()
	{	
	}
}
