using UnityEngine;
using System;

public class MyInMobiManager : PromotionProvider {
	public GameObject InMobiManagerObject;
	public string androidAppId = "YOUR_INMOBI_APP_ID";
	public string iOSAppId = "YOUR_INMOBI_APP_ID";
	public long iOSPlacementID = 0;
	bool adIsShowing;
	public static event Action InterstitialWillShowEvent;
	public static event Action InterstitialDidCloseEvent;

	void OnEnable() {
			#if UNITY_ANDROID
			InMobiAndroid.init(androidAppId,null);
			InMobiAndroid.loadInterstitial(androidAppId);
			InMobiAndroidManager.onShowInterstitialScreenEvent += HandledidDisplayInterstitial;
			InMobiAndroidManager.onInterstitialFailedEvent += HandledidFailToLoadInterstitial;
			InMobiAndroidManager.onDismissInterstitialScreenEvent += HandledidCloseInterstitial;
			InMobiAndroidManager.onLeaveApplicationEvent += HandledidClickInterstitial;
			#endif
			#if UNITY_IOS
			IMInterstitial intersitial = IMInterstitial.CreateInterstitial(iOSAppId);
			intersitial.SetListener();
			IMInterstitial.LoadInterstitial ();
			#endif
	}

	void OnDisable() {
		#if UNITY_ANDROID
		InMobiAndroidManager.onShowInterstitialScreenEvent -= HandledidDisplayInterstitial;
		InMobiAndroidManager.onDismissInterstitialScreenEvent -= HandledidCloseInterstitial;
		InMobiAndroidManager.onInterstitialFailedEvent -= HandledidFailToLoadInterstitial;
		InMobiAndroidManager.onLeaveApplicationEvent -= HandledidClickInterstitial;
		#endif
	}
	private void HandledidClickInterstitial() {
		SecurePlayerPrefs.SetInt("OutFromAppForActions",1,"YOUR_PREFS_KEY");
	}
	private void HandledidDisplayInterstitial()
	{
		adIsShowing = true;
		if(InterstitialWillShowEvent != null){
			InterstitialWillShowEvent();
		}
	}
	private void HandledidFailToLoadInterstitial(IMErrorCode error)
	{
	}
	private void HandledidCloseInterstitial()
	{
		adIsShowing = false;
		if(InterstitialDidCloseEvent != null){
			InterstitialDidCloseEvent();
		}
		#if UNITY_ANDROID
		InMobiAndroid.loadInterstitial(androidAppId);
		#endif
	}
	public override void showInterstitial (){
		#if UNITY_ANDROID
		if(InMobiAndroid.getInterstitialState().Equals("READY")){
			InMobiAndroid.showInterstitial();
		}
		#endif
		#if UNITY_IOS

		if (IMInterstitial.IsReady ()) {
			IMInterstitial.ShowInterstitial();
		}
		#endif
	}
	public override bool hasInterstitial(){
		#if UNITY_ANDROID
		if(InMobiAndroid.getInterstitialState().Equals("READY")){
			return true;
		}
		if(InMobiAndroid.getInterstitialState().Equals("INIT") || InMobiAndroid.getInterstitialState().Equals("UNKNOWN")){
			InMobiAndroid.loadInterstitial(androidAppId);
		}
		#endif
		#if UNITY_IOS
		if (IMInterstitial.IsReady ()) {
			return true;
		}
		#endif
		return false;

	}
	public override bool AdIsShowing(){
		return adIsShowing;
	}
}
