using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public enum POPs {
	A,
	B,
	C,
	L = A,
	G = C,
}
public class AdsManager : MonoBehaviour {
	public static AdsManager Instance;

	[System.Serializable]
	public struct InterstitialProviders {
		public PromotionProvider managerObject;
		public Providers nameEnum;
	}
	public enum Providers {
		InMobi,
		Leadbolt,
		MoPub,
		CrossPromotion, 
		AdMob,
	}
	public bool rewardedVideoAvailable = true;
	public InterstitialProviders[] interProviders;
	Dictionary<Providers, PromotionProvider> providers;
	public BannerManager banner;
	bool applicationPaused;
	Dictionary<int,Providers> priority; 
	Dictionary<int,Providers> videoPriority; 
	public RewardedVideoManager videoManager;
	public int intervalPopA = 2;
	public int intervalPopB = 4;
	public int intervalPopC = 4;
	Dictionary<POPs,int> intervals;
	
	public static event Action InterstitialWillShowEvent;
	public static event Action InterstitialDidCloseEvent;
	public static event Action<bool> RewardedVideoFinishedEvent;
	public static event Action<bool> RewardedVideoStartedEvent;

	void OnEnable(){
		MyInMobiManager.InterstitialDidCloseEvent += InterstitialDidClose;
		MyInMobiManager.InterstitialWillShowEvent += InterstitialWillShow;
		PosterLoader.InterstitialDidCloseEvent += InterstitialDidClose;
		PosterLoader.InterstitialWillShowEvent += InterstitialWillShow;
		MoPubInterstitialManager.InterstitialWillShowEvent += InterstitialWillShow;
		MoPubInterstitialManager.InterstitialDidCloseEvent += InterstitialDidClose;
		RewardedVideoManager.RewardedVideoFinishedEvent += HandleRewardedVideoFinishedEvent;
		RewardedVideoManager.RewardedVideoStartedEvent += HandleRewardedVideoStartedEvent;
		LeadboltScript.InterstitialWillShowEvent += InterstitialWillShow;
		LeadboltScript.InterstitialDidCloseEvent += InterstitialDidClose;
		AdMobManager.InterstitialWillShowEvent += InterstitialWillShow;
		AdMobManager.InterstitialDidCloseEvent += InterstitialDidClose;
		OpenIABManager.adsRemovedEvent += HideBanner;
		intervals= new Dictionary<POPs, int>{{POPs.A,intervalPopA},{POPs.B,intervalPopB},{POPs.C,intervalPopC}};
		SetPriority();
	}

	void HandleRewardedVideoStartedEvent (bool started)
	{
		if(RewardedVideoStartedEvent != null){
			RewardedVideoStartedEvent(started);
		}
	}

	void HandleRewardedVideoFinishedEvent (bool rewardReceived)
	{
		if(!dontShowBannerOnExit)
		{
			ShowBanner();
		}
		SecurePlayerPrefs.SetInt("OutFromAppForActions",0,"YOUR_PREFS_KEY");
		if(RewardedVideoFinishedEvent != null){
			RewardedVideoFinishedEvent(rewardReceived);
		}
	}
	private bool dontShowBannerOnExit;

	void Start(){
		SecurePlayerPrefs.SetInt(POPs.C.ToString(),0,"YOUR_PREFS_KEY");
		dontShowBannerOnExit = true;
		if(SecurePlayerPrefs.GetInt("AdsNotFirstLaunch",0,"YOUR_PREFS_KEY") == 1)
		{
			ShowCrossPromotion(POPs.A);
		}
		else
		{
			SecurePlayerPrefs.SetInt("AdsNotFirstLaunch",1,"YOUR_PREFS_KEY");
			FlurryAnalytics.Instance().LogEvent ("Point of Promotion A");
		}
	}
	private void CreateProviderDictionary(){
		providers = new Dictionary<Providers, PromotionProvider>();
		foreach(var provider in interProviders){
			providers.Add(provider.nameEnum,provider.managerObject);
		}
	}
	private bool onAppPausedFinished = true;
	void Awake() {
		Instance = this;
		SecurePlayerPrefs.SetInt("OutFromAppForActions",0,"YOUR_PREFS_KEY");
		if(!AdsFree())
		{
			if(SecurePlayerPrefs.GetInt("HideBanner",0,"YOUR_PREFS_KEY") == 0)
			{
				BannerManager newBanner = (BannerManager)Instantiate(banner);
				newBanner.name = banner.name;
				banner = newBanner;
				DontDestroyOnLoad(banner);
			}
			CreateProviderDictionary();
			Dictionary<Providers, PromotionProvider> tempProvider = new Dictionary<Providers, PromotionProvider>();
			foreach(Providers provider in providers.Keys)
			{
				 PromotionProvider simpleProvider;
				if(providers.TryGetValue(provider, out simpleProvider))
				{
					PromotionProvider newProvider = (PromotionProvider)Instantiate(simpleProvider);
					newProvider.name = simpleProvider.name;
					DontDestroyOnLoad(newProvider);
					tempProvider.Add(provider,newProvider);
				}
			}
			providers = tempProvider;
		}
		if(rewardedVideoAvailable)
		{
			RewardedVideoManager newVideo = (RewardedVideoManager)Instantiate(videoManager);
			newVideo.name = videoManager.name;
			videoManager = newVideo;
			DontDestroyOnLoad(videoManager);
		}
	}
	private void ShowInterstitialFromBG()
	{
		ShowInterstitial(POPs.B);
	}
	private void SetPriority() {
		List<string> columns = new List<string>();
		columns.Add("Provider");
		columns.Add("Priority");
		SQLFormater stringFormatter = new SQLFormater("InterstitialPriority");
		stringFormatter._columnHeaders = columns;
		DataTable returnedData = DAL.Select(stringFormatter);
		bool priorityError = false;
		priority = new Dictionary<int, Providers>();
		foreach (DataRow row in returnedData.Rows) {
			int key;
			if(row["Provider"].ToString().Equals("InMobi")){
				if(Int32.TryParse(row["Priority"].ToString(),out key)){
					priority.Add(key,Providers.InMobi);
				}
				else{
					priorityError= true;
					break;
				}
			}
			else if(row["Provider"].ToString().Equals("Leadbolt")){
				if(Int32.TryParse(row["Priority"].ToString(),out key)){
					priority.Add(key,Providers.Leadbolt);
				}
				else{
					priorityError= true;
					break;
				}
			}
			else if(row["Provider"].ToString().Equals("MoPub")){
				if(Int32.TryParse(row["Priority"].ToString(),out key)){
					priority.Add(key,Providers.MoPub);
				}
				else{
					priorityError= true;
					break;
				}
			}
			else if(row["Provider"].ToString().Equals("AdMob")){
				if(Int32.TryParse(row["Priority"].ToString(),out key)){
					priority.Add(key,Providers.AdMob);
				}
				else{
					priorityError= true;
					break;
				}
			}
			else if(row["Provider"].ToString().Equals("CrossPromotion")){
				if(Int32.TryParse(row["Priority"].ToString(),out key)){
					priority.Add(key,Providers.CrossPromotion);
				}
				else{
					priorityError= true;
					break;
				}
			}
			else{
				priorityError= true;
				break;
			}
		}
		if(priorityError){
			priority = new Dictionary<int, Providers>{{2,Providers.Leadbolt},{1,Providers.InMobi},{3,Providers.MoPub},{4,Providers.AdMob},{5,Providers.CrossPromotion}};
		}
	}
	
	void OnDisable(){
		MyInMobiManager.InterstitialDidCloseEvent -= InterstitialDidClose;
		MyInMobiManager.InterstitialWillShowEvent -= InterstitialWillShow;
		PosterLoader.InterstitialDidCloseEvent -= InterstitialDidClose;
		PosterLoader.InterstitialWillShowEvent -= InterstitialWillShow;
		OpenIABManager.adsRemovedEvent -= HideBanner;
		MoPubInterstitialManager.InterstitialWillShowEvent -= InterstitialWillShow;
		MoPubInterstitialManager.InterstitialDidCloseEvent -= InterstitialDidClose;
		RewardedVideoManager.RewardedVideoFinishedEvent -= HandleRewardedVideoFinishedEvent;
		RewardedVideoManager.RewardedVideoStartedEvent -= HandleRewardedVideoStartedEvent;
		LeadboltScript.InterstitialWillShowEvent -= InterstitialWillShow;
		LeadboltScript.InterstitialDidCloseEvent -= InterstitialDidClose;
		AdMobManager.InterstitialWillShowEvent -= InterstitialWillShow;
		AdMobManager.InterstitialDidCloseEvent -= InterstitialDidClose;
	}
	
	void InterstitialDidClose() {
		if(!dontShowBannerOnExit)
		{
			ShowBanner();
		}
		SecurePlayerPrefs.SetInt("OutFromAppForActions",0,"YOUR_PREFS_KEY");
		if(InterstitialDidCloseEvent != null){
			InterstitialDidCloseEvent();
		}
	}
	
	void InterstitialWillShow() {
		if(InterstitialWillShowEvent != null){
			InterstitialWillShowEvent();
		}
	}
	public void ShowInterstitial(POPs pop)
	{
		
		if(SecurePlayerPrefs.GetInt("OutFromAppForActions",0,"YOUR_PREFS_KEY") == 1)
		{
			SecurePlayerPrefs.SetInt("OutFromAppForActions",0,"YOUR_PREFS_KEY");
			if(pop == POPs.B){
				onAppPausedFinished = true;
			}
			return;
		}
		if(AdsFree() || AdIsShowing()){
			return;
		}
		FlurryAnalytics.Instance().LogEvent ("Point of Promotion " + PopToString(pop));
		int showcount = SecurePlayerPrefs.GetInt(pop.ToString(),0,"YOUR_PREFS_KEY");
		showcount ++;
		if(showcount >= intervals[pop]){
			FlurryAnalytics.Instance().LogEvent ("Call for Promotion " + PopToString(pop));
			showcount = 0;

			// Stays true when no provider has an interstitial, so the next resume still asks.
			onAppPausedFinished = true;
			ShowInterstitialWithPOP(pop);
		}
		else{
			onAppPausedFinished = true;
		}
		SecurePlayerPrefs.SetInt(pop.ToString(),showcount,"YOUR_PREFS_KEY");
	}

	private void ShowCrossPromotion(POPs pop){
		if(SecurePlayerPrefs.GetInt("OutFromAppForActions",0,"YOUR_PREFS_KEY") == 1)
		{
			SecurePlayerPrefs.SetInt("OutFromAppForActions",0,"YOUR_PREFS_KEY");
			if(pop == POPs.B){
				onAppPausedFinished = true;
			}
			return;
		}
		if(AdsFree() || AdIsShowing()){
			return;
		}
		FlurryAnalytics.Instance().LogEvent ("Point of Promotion " + PopToString(pop));
		int showcount = SecurePlayerPrefs.GetInt(pop.ToString(),0,"YOUR_PREFS_KEY");
		showcount ++;
		if(showcount >= intervals[pop]){
			FlurryAnalytics.Instance().LogEvent ("Call for Promotion " + PopToString(pop));
			showcount = 0;
			PromotionProvider provider;
			if(providers.TryGetValue(Providers.CrossPromotion,out provider)){
				if(provider != null && provider.hasInterstitial()){
					SecurePlayerPrefs.SetInt("OutFromAppForActions",1,"YOUR_PREFS_KEY");
					HideBannerForAdd();
					provider.showInterstitial();
					FlurryAnalytics.Instance().LogEvent ("Promotion Presented "  + PopToString(pop),new string[]{"Provider:" + ProviderToString(Providers.CrossPromotion)},false); 
				}
				else{
					ShowInterstitialWithPOP(pop);
				}
			}
			else{
				ShowInterstitialWithPOP(pop);
			}
		}
		SecurePlayerPrefs.SetInt(pop.ToString(),showcount,"YOUR_PREFS_KEY");
	}
	private string PopToString(POPs pop){
		switch(pop){
		case POPs.A:
			return "A";
		case POPs.B:
			return "B";
		case POPs.C:
			return "C";
		default:
			return string.Empty;
		}
	}
	private string ProviderToString(Providers provider){
		switch(provider){
		case Providers.AdMob:
			return "AdMob";
		case Providers.CrossPromotion:
			return "CrossPromotion";
		case Providers.InMobi:
			return "InMobi";
		case Providers.Leadbolt:
			return "Leadbolt";
		case Providers.MoPub:
			return "MoPub";
		default:
			return string.Empty;
		}
	}
	private void ShowInterstitialWithPOP(POPs pop){
		foreach(int index in priority.Keys.OrderBy(key => key))
		{
			Providers provider;
			if(priority.TryGetValue(index,out provider))
			{
				PromotionProvider providerManager;
				if(providers.TryGetValue(provider,out providerManager))
				{
					if(providerManager != null && providerManager.hasInterstitial())
					{

						SecurePlayerPrefs.SetInt("OutFromAppForActions",1,"YOUR_PREFS_KEY");
						if(provider == Providers.InMobi || provider == Providers.Leadbolt || provider == Providers.MoPub || provider == Providers.AdMob)
						{
							onAppPausedFinished = false;
						}
						else{
							onAppPausedFinished = true;
						}
						FlurryAnalytics.Instance().LogEvent ("Promotion Presented "  + PopToString(pop),new string[]{"Provider:" + ProviderToString(provider)},false);
						HideBannerForAdd();
						providerManager.showInterstitial();
						break;
					}
				}
			}
		}
	}

	
	public void ShowBanner(){
		dontShowBannerOnExit = false;
		if(AdsFree()){
			return;
		}
		if(SecurePlayerPrefs.GetInt("HideBanner",0,"YOUR_PREFS_KEY") == 1)
		{
			return;
		}
		if(banner!=null){
			banner.showBanner();
		}
	}
	public void HideBanner(){
		dontShowBannerOnExit = true;
		if(banner!=null){
			banner.hideBanner();
		}
	}
	private void HideBannerForAdd(){
		if(banner!=null){
			banner.hideBanner();
		}
	}
	private bool AdsFree(){
		if(SecurePlayerPrefs.GetInt("AdsFree",0,"YOUR_PREFS_KEY") == 0){
			return false;
		}
		return true;
	}



	void OnApplicationPause(bool pauseStatus)
	{
		if(!pauseStatus)
		{
			#if !UNITY_EDITOR
			if (onAppPausedFinished)
			{
				onAppPausedFinished = false;
				StartCoroutine(ShowInterstitialOnBGB());
			}
			else
			{
				onAppPausedFinished = true;
			}
			#endif
		}
	}

	IEnumerator ShowInterstitialOnBGB()
	{
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds(0.5f));
		ShowInterstitial(POPs.B);
	}

	void OnApplicationFocus(bool status)
	{
		
	}

	void OnApplicationQuit()
	{
	}
	bool AdIsShowing(){
		foreach(PromotionProvider manager in providers.Values){
			if(manager.AdIsShowing()){
				return true;
			}
		}
		if(videoManager.AdIsShowing()){
			return true;
		}
		return false;
	}
	public bool HasRewardedVideo()
	{
		return videoManager.IsRewardedVideoAvailable();
	}
	public void ShowRewardedVideo()
	{
		SecurePlayerPrefs.SetInt("OutFromAppForActions",1,"YOUR_PREFS_KEY");
		onAppPausedFinished = false;
		videoManager.ShowRewardedVideo();
	}
	
}
