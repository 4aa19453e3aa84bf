using UnityEngine;
using System;

public class MoPubInterstitialManager : PromotionProvider {
	public string iOSPlacementId = string.Empty;
	public string androidPlacementId = string.Empty;
	float lastUsedTimeScale = 1.0F;
	bool adIsShowing;
	bool hasInterstitialReady;
	bool toLoadAd;
	public static event Action InterstitialWillShowEvent;
	public static event Action InterstitialDidCloseEvent;

	void Start () {
		#if UNITY_ANDROID
		MoPub.requestInterstitialAd(androidPlacementId, string.Empty);
		#endif
	}
	
	void OnEnable() {
		MoPubManager.onInterstitialClickedEvent += AdClicked;
		MoPubManager.onInterstitialDismissedEvent += AdClosed;
		MoPubManager.onInterstitialLoadedEvent += AdReady;
		MoPubManager.onInterstitialFailedEvent += NoAdsRecieved;
	}
	void OnDisable() {
		MoPubManager.onInterstitialClickedEvent -= AdClicked;
		MoPubManager.onInterstitialDismissedEvent -= AdClosed;
		MoPubManager.onInterstitialLoadedEvent -= AdReady;
		MoPubManager.onInterstitialFailedEvent -= NoAdsRecieved;
	}
	
	private void NoAdsRecieved() {
		hasInterstitialReady = false;
		toLoadAd = true;
	}
	private void AdReady() {
		hasInterstitialReady = true;
	}
	private void AdClosed(){
		#if UNITY_ANDROID
		MoPub.requestInterstitialAd(androidPlacementId, string.Empty);
		#endif
		Time.timeScale = lastUsedTimeScale;
		adIsShowing = false;
		if(InterstitialDidCloseEvent != null){
			InterstitialDidCloseEvent();
		}
	}
	private void AdClicked() {
		SecurePlayerPrefs.SetInt("OutFromAppForActions",1,"YOUR_PREFS_KEY");
	}
	public override void showInterstitial (){
		#if UNITY_ANDROID
		
		MoPub.showInterstitialAd(androidPlacementId);
		lastUsedTimeScale = Time.timeScale;
		Time.timeScale = 0.0f;
		adIsShowing = true;
		hasInterstitialReady = false;	
		if(InterstitialWillShowEvent != null){
			InterstitialWillShowEvent();
		}
		
		#endif
	}
	public override bool hasInterstitial(){
		#if UNITY_ANDROID

		if(hasInterstitialReady){
			return true;
		}
		if(toLoadAd){
			toLoadAd = false;
			MoPub.requestInterstitialAd(androidPlacementId, string.Empty);
		}
		#endif
		return false;
	}
	public override bool AdIsShowing(){
		return adIsShowing;
	}
}
