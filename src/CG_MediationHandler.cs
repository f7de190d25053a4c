using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Rewarded-video handler that RewardManager calls: loads and shows the ads; kept across scenes.
/// </summary>
public class CG_MediationHandler : MonoBehaviour {

	public static CG_MediationHandler Instance;
	public RewardBasedVideoAd rewardBasedVideo;
	public string rewardedAdUnitId;

	void Awake () {
		Instance = this;
		DontDestroyOnLoad (gameObject);
		rewardBasedVideo = RewardBasedVideoAd.Instance;
	}

	public void RequestRewardBasedVideo () {
		rewardBasedVideo.LoadAd (new AdRequest (), rewardedAdUnitId);
	}

	public void ShowRewardBasedVideo () {
		if (rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
		}
	}
}
