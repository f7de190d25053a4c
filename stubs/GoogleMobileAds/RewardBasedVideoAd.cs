// Stand-in for Google Mobile Ads' rewarded video (GoogleMobileAds.Api), an ad service: no network
// and no video. LoadAd answers OnAdLoaded on the next frame; Show of a loaded ad raises
// OnAdRewarded, then OnAdClosed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdRewarded, OnAdClosed;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Engine.NextFrame(() =>
			{
				loaded = true;
				if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			if (OnAdRewarded != null) OnAdRewarded(this, EventArgs.Empty);
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}
