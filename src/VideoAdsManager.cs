/*
 * Exposes the mediation handler's rewarded video as three UnityEvents that can be wired in the
 * scene. While enabled, it requests a video and listens for the reward, load and load-failure
 * events, which it turns into OnComplete, OnAvailable and OnNotReady. ShowRewardedAd asks the
 * handler to play the loaded video and does nothing if no handler exists.
 */
using UnityEngine;
using UnityEngine.Events;
using GoogleMobileAds.Api;
public class VideoAdsManager : MonoBehaviour {

	public UnityEvent OnComplete,OnNotReady,OnAvailable;

	void Start () {
		
	}

	void Update () {
		
	}


	public void ShowRewardedAd()
    {
        Debug.Log("RewardAd - ShowRewardedAd - Begin");
        if (CG_MediationHandler.Instance == null)
        {
            Debug.Log("RewardAd - ShowRewardedAd - CG_MediationHandler Instance = null");
            return;
        }
        CG_MediationHandler.Instance.ShowRewardBasedVideo();
    }

    void OnEnable()
    {
        // Without a handler instance nothing is requested or added, so none of the events fire.
        if (CG_MediationHandler.Instance != null)
        {
            CG_MediationHandler.Instance.RequestRewardBasedVideo ();
            // Each OnEnable adds these handlers again, so the matching OnDisable must run first or
            // each event is handled twice.
            CG_MediationHandler.Instance.rewardBasedVideo.OnAdRewarded += RewardedVideoAdResultComplete;
            CG_MediationHandler.Instance.rewardBasedVideo.OnAdLoaded += RewardedVideoAdAvailable;
            CG_MediationHandler.Instance.rewardBasedVideo.OnAdFailedToLoad += RewardedVideoAdFetchFailed;
        }
    }

    void OnDisable()
    {
        if (CG_MediationHandler.Instance != null)
        {
            CG_MediationHandler.Instance.rewardBasedVideo.OnAdRewarded -= RewardedVideoAdResultComplete;
            CG_MediationHandler.Instance.rewardBasedVideo.OnAdLoaded -= RewardedVideoAdAvailable;
            CG_MediationHandler.Instance.rewardBasedVideo.OnAdFailedToLoad -= RewardedVideoAdFetchFailed;
        }
    }
   

    void RewardedVideoAdResultComplete(object n, System.EventArgs adTag)
    {
        Debug.Log("RewardAd - RewardedVideoAdResultComplete - adTag " + adTag);
        OnComplete.Invoke();
        // The next video is requested, so another view can follow.
        OnDisable ();
        OnEnable ();
    }

    void RewardedVideoAdResultIncomplete(string adTag)
    {
        Debug.Log("RewardAd - RewardedVideoAdResultIncomplete - adTag " + adTag);
        OnNotReady.Invoke();
    }

    void RewardedVideoAdAvailable(object n, System.EventArgs adTag)
    {
        Debug.Log("RewardAd - RewardedVideoAdAvailable - adTag " + adTag);
        OnAvailable.Invoke();
    }

    void RewardedVideoAdFetchFailed(object n, System.EventArgs adTag)
    {
        Debug.Log("RewardAd - RewardedVideoAdFetchFailed - adTag " + adTag);
        // A failed load is reported to listeners as not ready.
        OnNotReady.Invoke();
    }

    void RewardedVideoAdShowFailed(string adTag)
    {
        Debug.Log("RewardAd - RewardedVideoAdShowFailed - adTag " + adTag);
        OnNotReady.Invoke();
    }
}
