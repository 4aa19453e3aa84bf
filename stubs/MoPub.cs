// MoPub ads plugin: MoPub (banner, interstitials), MoPubManager events, MoPubAdPosition.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPub
{
    static readonly HashSet<string> loaded = new HashSet<string>();

    static MoPub()
    {
        Engine.OnReset += loaded.Clear;
    }

    public static void createBanner(string adUnitId, MoPubAdPosition position)
    {
        Console.WriteLine("MoPub: banner " + adUnitId + " created at " + position);
        AdScreen.Banner = adUnitId;
        // Reports the banner loaded at once with a fixed height of 50. The real plugin loads it
        // over the network and reports later, or fails.
        MoPubManager.BannerLoaded(50f);
    }

    public static void destroyBanner()
    {
        Console.WriteLine("MoPub: banner destroyed");
        AdScreen.Banner = null;
    }

    public static void requestInterstitialAd(string adUnitId, string keywords)
    {
        // Always loads at once, so onInterstitialFailedEvent is never raised here.
        Console.WriteLine("MoPub: interstitial " + adUnitId + " loaded");
        loaded.Add(adUnitId);
        MoPubManager.InterstitialLoaded();
    }

    public static void showInterstitialAd(string adUnitId)
    {
        if (!loaded.Remove(adUnitId))
            return;
        AdScreen.Show("MoPub interstitial", watched => MoPubManager.InterstitialDismissed());
    }
}

public class MoPubManager
{
    public static event Action<float> onAdLoadedEvent;
    public static event Action onAdFailedEvent;
    public static event Action onAdClickedEvent;
    public static event Action onAdExpandedEvent;
    public static event Action onAdCollapsedEvent;
    public static event Action onInterstitialLoadedEvent;
    public static event Action onInterstitialFailedEvent;
    public static event Action onInterstitialDismissedEvent;
    public static event Action onInterstitialClickedEvent;

    static MoPubManager()
    {
        Engine.OnReset += () =>
        {
            onAdLoadedEvent = null;
            onAdFailedEvent = null;
            onAdClickedEvent = null;
            onAdExpandedEvent = null;
            onAdCollapsedEvent = null;
            onInterstitialLoadedEvent = null;
            onInterstitialFailedEvent = null;
            onInterstitialDismissedEvent = null;
            onInterstitialClickedEvent = null;
        };
    }

    internal static void BannerLoaded(float height)
    {
        if (onAdLoadedEvent != null) onAdLoadedEvent(height);
    }

    internal static void InterstitialLoaded()
    {
        if (onInterstitialLoadedEvent != null) onInterstitialLoadedEvent();
    }

    internal static void InterstitialDismissed()
    {
        if (onInterstitialDismissedEvent != null) onInterstitialDismissedEvent();
    }
}

public enum MoPubAdPosition
{
    BottomCenter,
}
