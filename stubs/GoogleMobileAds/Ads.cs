// Stand-in for the rest of the mobile ads plug-in that the game calls (the part of it that is not
// in src/GoogleMobileAds). No network and no real ads: a load makes the ad loaded, a shown
// interstitial is used up, and showing or hiding writes a line through Debug.Log.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) { }
	}

	public class AdSize
	{
		public static AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		string adUnitId;
		AdPosition position;
		bool loaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; this.position = position; }
		public void LoadAd(AdRequest request) { loaded = true; }
		public void Show()
		{
			if (loaded) Debug.Log("Banner shown: " + adUnitId + " at " + position);
		}
		public void Hide() { Debug.Log("Banner hidden: " + adUnitId); }
	}

	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() => loaded;
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Debug.Log("Interstitial shown: " + adUnitId);
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class CustomNativeEventArgs : EventArgs { }
}
