using UnityEngine;
using GoogleMobileAds.Api;
using System;
using Selmeto;

/// <summary>
/// Keeps a single interstitial loaded, pauses the game while it is shown and restores the previous
/// time scale when it closes.
/// </summary>
public class AdMobManager : PromotionProvider {
	public static event Action InterstitialWillShowEvent;

	public static event Action InterstitialDidCloseEvent;

	private InterstitialAd interstitial;
	private bool toLoadAd = false;

	public string androidAPIKey = string.Empty;
	public string iOSPAPIKey = string.Empty;

	private float lastUsedTimeScale = 1f;

	private bool adIsShowing;

	private void RequestInterstitial()  {
		#if UNITY_IOS
		string adUnitId = iOSPAPIKey;
		#else
		string adUnitId = androidAPIKey;
		#endif
		
		// The interstitial it replaces is destroyed first, so native ads do not pile up.
		if (interstitial != null) interstitial.Destroy();
		//   Create an interstitial.
		interstitial = new InterstitialAd(adUnitId);

		// Register for ad events.
		interstitial.AdLoaded += AdReady;
		interstitial.AdFailedToLoad += NoAdsRecieved;
		interstitial.AdOpened += HandleAdOpened;
		interstitial.AdClosing += HandleAdClosing;
		interstitial.AdClosed += AdClosed;
		interstitial.AdLeftApplication += AdClicked;
		// Load an interstitial ad.

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	void Start() {
		RequestInterstitial();
	}

	private void HandleAdClosing(object sender, EventArgs args) {
	}

	private void HandleAdOpened(object sender, EventArgs args) {
	}

	private void NoAdsRecieved(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args) {
		// No retry starts here; the next hasInterstitial call starts a new request.
		toLoadAd = true;
	}

	private void AdReady(object sender, EventArgs e) {
	}

	void AdClosed(object sender, EventArgs args) {
		// A fresh ad is requested right away so the next one can load while the game continues.
		RequestInterstitial();
		Time.timeScale = lastUsedTimeScale;
		adIsShowing = false;
		
		if (InterstitialDidCloseEvent!=null) InterstitialDidCloseEvent();
	}

	void AdClicked(object sender, EventArgs args) {
		SecurePlayerPrefs.SetInt("OutFromAppForActions", 1, "YOUR_PREFS_KEY");
	}

	/// <summary>
	/// The current time scale is saved before pausing so that AdClosed can restore it; call this
	/// only when hasInterstitial returns true.
	/// </summary>
	public override void showInterstitial (){
		interstitial.Show();
		lastUsedTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		adIsShowing = true;
		
		if (InterstitialWillShowEvent!=null) InterstitialWillShowEvent();
	}

	/// <summary>
	/// Polling this when no ad is loaded retries a failed load once per failure, and it returns
	/// false until the new ad has loaded.
	/// </summary>
	public override bool hasInterstitial() {
		if (interstitial.IsLoaded()) {
			return true;
		}
		
		if (toLoadAd == true) {
			toLoadAd = false;
			RequestInterstitial();
		}
		
		return false;
	}

	public override bool AdIsShowing() {
		return adIsShowing;
	}
}
