using UnityEngine;
using System;

public class LeadboltScript : PromotionProvider {
	public GameObject iOSPrefab;
	public GameObject AndroidPrefab;
	public string androidAPIKey = string.Empty;
	public string iOSPAPIKey = string.Empty;
	public static event Action InterstitialWillShowEvent;
	public static event Action InterstitialDidCloseEvent;
	bool toLoadAd;
	bool adIsShowing;
	float lastUsedTimeScale = 1.0F;

	void Awake(){
		GameObject leadAppManager = GameObject.Find(AndroidPrefab.name);
		if(leadAppManager == null)
		{
			GameObject newLeadAppManager = Instantiate(AndroidPrefab) as GameObject;
			newLeadAppManager.name = AndroidPrefab.name;
			DontDestroyOnLoad(newLeadAppManager);

		}
	}
	void Start () {
		AppTrackerUnitySDK.AppTrackerAndroid.startSession(androidAPIKey);
		AppTrackerUnitySDK.AppTrackerAndroid.loadModuleToCache("inapp");
	}

	void OnEnable() {
		AppTrackerUnitySDK.AppTrackerAndroid.onModuleClosedEvent += AdClosed;
		AppTrackerUnitySDK.AppTrackerAndroid.onModuleFailedEvent += NoAdsRecieved;
		AppTrackerUnitySDK.AppTrackerAndroid.onModuleCachedEvent += AdReady;
		AppTrackerUnitySDK.AppTrackerAndroid.onModuleClickedEvent += AdClicked;
	}
	void OnDisable() {
		AppTrackerUnitySDK.AppTrackerAndroid.onModuleClosedEvent -= AdClosed;
		AppTrackerUnitySDK.AppTrackerAndroid.onModuleFailedEvent -= NoAdsRecieved;
		AppTrackerUnitySDK.AppTrackerAndroid.onModuleCachedEvent -= AdReady;
		AppTrackerUnitySDK.AppTrackerAndroid.onModuleClickedEvent -= AdClicked;
	}

	private void NoAdsRecieved(string placement, string error, bool cached){
		toLoadAd = true;
		// A module that fails to display closes as a shown one would, so the game is not left paused.
		if(adIsShowing){
			AdClosed(placement);
		}
	}
	private void AdReady(string placement){
	}
	private void AdClosed(string placement){
		AppTrackerUnitySDK.AppTrackerAndroid.loadModuleToCache("inapp");
		Time.timeScale = lastUsedTimeScale;
		adIsShowing = false;
		if(InterstitialDidCloseEvent != null){
			InterstitialDidCloseEvent();
		}
	}
	private void AdClicked(string placement){
		SecurePlayerPrefs.SetInt("OutFromAppForActions",1,"YOUR_PREFS_KEY");
	}
	public override void showInterstitial ()
	{
		#if UNITY_ANDROID
		
		AppTrackerUnitySDK.AppTrackerAndroid.loadModule("inapp");
		lastUsedTimeScale = Time.timeScale;
		Time.timeScale = 0.0f;
		adIsShowing = true;	
		if(InterstitialWillShowEvent != null){
			InterstitialWillShowEvent();
		}
		
		#endif
	}

	public override bool hasInterstitial(){
		#if UNITY_ANDROID
		if(AppTrackerUnitySDK.AppTrackerAndroid.isAdReady("inapp")){
			return true;
		}
		if(toLoadAd){
			toLoadAd = false;
			AppTrackerUnitySDK.AppTrackerAndroid.loadModuleToCache("inapp");
		}
		#endif
		return false;
	}
	public override bool AdIsShowing(){
		return adIsShowing;
	}
}
