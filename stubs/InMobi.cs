// InMobi ads plugin (Android): InMobiAndroid interstitial, InMobiAndroidManager events, IMErrorCode.
using System;
using UnityEngine;

public class InMobiAndroid
{
    static string state = "UNKNOWN";

    static InMobiAndroid()
    {
        Engine.OnReset += () => state = "UNKNOWN";
    }

    public static void init(string appId, object options)
    {
        Console.WriteLine("InMobi: init " + appId);
        state = "INIT";
    }

    public static void loadInterstitial(string appId)
    {
        // Becomes ready at once and never fails, so onInterstitialFailedEvent is never raised. The
        // real plugin loads over the network and reports later.
        Console.WriteLine("InMobi: interstitial " + appId + " loaded");
        state = "READY";
    }

    public static string getInterstitialState()
    {
        return state;
    }

    public static void showInterstitial()
    {
        if (state != "READY")
            return;
        state = "ACTIVE";
        AdScreen.Show("InMobi interstitial", watched =>
        {
            state = "INIT";
            InMobiAndroidManager.Dismissed();
        });
        InMobiAndroidManager.Shown();
    }
}

public class InMobiAndroidManager
{
    public static event Action onShowInterstitialScreenEvent;
    public static event Action<IMErrorCode> onInterstitialFailedEvent;
    public static event Action onDismissInterstitialScreenEvent;
    public static event Action onLeaveApplicationEvent;

    static InMobiAndroidManager()
    {
        Engine.OnReset += () =>
        {
            onShowInterstitialScreenEvent = null;
            onInterstitialFailedEvent = null;
            onDismissInterstitialScreenEvent = null;
            onLeaveApplicationEvent = null;
        };
    }

    internal static void Shown()
    {
        if (onShowInterstitialScreenEvent != null) onShowInterstitialScreenEvent();
    }

    internal static void Dismissed()
    {
        if (onDismissInterstitialScreenEvent != null) onDismissInterstitialScreenEvent();
    }
}

public enum IMErrorCode
{
}
