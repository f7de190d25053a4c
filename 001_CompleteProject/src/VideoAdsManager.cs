using UnityEngine;
using UnityEngine.Events;
using GoogleMobileAds.Api;
public class VideoAdsManager : MonoBehaviour {

	/// <summary>
	/// Incomplete views and both failure callbacks all raise OnNotReady. Only a completed view
	/// raises OnComplete, and only an available ad raises OnAvailable.
	/// </summary>
	public UnityEvent OnComplete,OnNotReady,OnAvailable;

	void Start () {
		
	}

	void Update () {
		
	}


	public void ShowRewardedAd()
    {
        Debug.Log("RewardAd - ShowRewardedAd - Begin");
    }
   

    /// <summary>
    /// Each handler logs the tag and forwards to its UnityEvent.
    /// </summary>
    void RewardedVideoAdResultComplete(string adTag)
    {
        Debug.Log("RewardAd - RewardedVideoAdResultComplete - adTag " + adTag);
        OnComplete.Invoke();
    }

    void RewardedVideoAdResultIncomplete(string adTag)
    {
        Debug.Log("RewardAd - RewardedVideoAdResultIncomplete - adTag " + adTag);
        OnNotReady.Invoke();
    }

    void RewardedVideoAdAvailable(string adTag)
    {
        Debug.Log("RewardAd - RewardedVideoAdAvailable - adTag " + adTag);
        OnAvailable.Invoke();
    }

    void RewardedVideoAdFetchFailed(string adTag)
    {
        Debug.Log("RewardAd - RewardedVideoAdFetchFailed - adTag " + adTag);
        OnNotReady.Invoke();
    }

    void RewardedVideoAdShowFailed(string adTag)
    {
        Debug.Log("RewardAd - RewardedVideoAdShowFailed - adTag " + adTag);
        OnNotReady.Invoke();
    }
}
