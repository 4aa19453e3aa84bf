/*
 * Drives the MoPub bottom-centre banner with the Android ad unit id: showBanner creates it and
 * hideBanner destroys it, with bannerShown keeping the last requested state. OnEnable and
 * OnDisable add and remove the same MoPubManager handlers. When adsEnabled, Start creates the
 * banner and hides it at once, so nothing shows until showBanner is called.
 */
using UnityEngine;
using System;

public class BannerManager : MonoBehaviour {
	public bool adsEnabled = true;
	public string androidMobupBannerAdUnitId = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public string iPhoneMobupBannerAdUnitId = "YOUR_IPHONE_BANNER_AD_UNIT_ID";
	public string iPadMobupBannerAdUnitId = "YOUR_IPAD_BANNER_AD_UNIT_ID";

	private bool bannerShown;
	
	public static event Action AdViewDidLoadAdEvent;

	void OnEnable()
	{
		MoPubManager.onAdLoadedEvent += adViewDidLoadAd;
		MoPubManager.onAdClickedEvent += BannerWillLeaveApp;
		MoPubManager.onAdExpandedEvent += HandleonAdExpandedEvent;
		MoPubManager.onAdFailedEvent += adViewDidFailToLoadAd;
		MoPubManager.onAdCollapsedEvent += HandleonAdCollapsedEvent;
	}

	void Start()
	{
		if (adsEnabled)
		{
			MoPub.createBanner(androidMobupBannerAdUnitId,  MoPubAdPosition.BottomCenter);
			hideBanner();
		}
	}

	void HandleonAdCollapsedEvent ()
	{

	}

	void HandleonAdExpandedEvent ()
	{

	}

	private void BannerWillLeaveApp()
	{
		// A click sets the flag AdsManager checks, so its next interstitial request is skipped
		// once and the flag cleared.
		SecurePlayerPrefs.SetInt("OutFromAppForActions",1,"YOUR_PREFS_KEY");
	}

	void OnDisable()
	{
		MoPubManager.onAdLoadedEvent -= adViewDidLoadAd;
		MoPubManager.onAdClickedEvent -= BannerWillLeaveApp;
		MoPubManager.onAdExpandedEvent -= HandleonAdExpandedEvent;
		MoPubManager.onAdFailedEvent -= adViewDidFailToLoadAd;
		MoPubManager.onAdCollapsedEvent -= HandleonAdCollapsedEvent;
	}

	private void adViewDidFailToLoadAd()
	{
	}

	private void adViewDidLoadAd(float height)
	{
		// A load finishing after hideBanner would leave a visible banner, so it is destroyed
		// again.
		if(!bannerShown){
			hideBanner();
		}
		if (AdViewDidLoadAdEvent != null) {
			AdViewDidLoadAdEvent ();
		}
	}

	public void showBanner() {
		bannerShown = true;
		MoPub.createBanner(androidMobupBannerAdUnitId,  MoPubAdPosition.BottomCenter);
	}

	public void hideBanner() {
		bannerShown = false;
		MoPub.destroyBanner();
	}
	
}
