// Supersonic (ironSource) rewarded video: Supersonic.Agent, SupersonicEvents, SupersonicError, SupersonicPlacement.
using System;
using UnityEngine;

public class Supersonic
{
    static readonly SupersonicAgent agent = new SupersonicAgent();

    public static SupersonicIAgent Agent
    {
        get { return agent; }
    }
}

public interface SupersonicIAgent
{
    void start();
    void onPause();
    void onResume();
    void initRewardedVideo(string appKey, string userId);
    bool isRewardedVideoAvailable();
    void showRewardedVideo();
}

class SupersonicAgent : SupersonicIAgent
{
    bool available;

    public SupersonicAgent()
    {
        Engine.OnReset += () => available = false;
    }

    public void start()
    {
        Console.WriteLine("Supersonic: start");
    }

    /// <summary>
    /// This is empty, unlike the Supersonic SDK, which passes pause and resume on to the native
    /// SDK.
    /// </summary>
    public void onPause()
    {
    }

    public void onResume()
    {
    }

    /// <summary>
    /// In this stub, initialization always succeeds at once, whatever the app key and user id are.
    /// </summary>
    public void initRewardedVideo(string appKey, string userId)
    {
        Console.WriteLine("Supersonic: rewarded video ready for " + appKey);
        available = true;
        SupersonicEvents.InitSucceeded();
    }

    public bool isRewardedVideoAvailable()
    {
        return available;
    }

    /// <summary>
    /// When no video is available, this returns without raising any event.
    /// </summary>
    public void showRewardedVideo()
    {
        if (!available)
            return;
        AdScreen.Show("Supersonic rewarded video", SupersonicEvents.Closed);
        SupersonicEvents.Opened();
    }
}

public class SupersonicEvents
{
    public static event Action onRewardedVideoInitSuccessEvent;
    public static event Action<SupersonicError> onRewardedVideoInitFailEvent;
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onVideoAvailabilityChangedEvent;
    public static event Action onVideoStartEvent;
    public static event Action onVideoEndEvent;

    static SupersonicEvents()
    {
        Engine.OnReset += () =>
        {
            onRewardedVideoInitSuccessEvent = null;
            onRewardedVideoInitFailEvent = null;
            onRewardedVideoAdOpenedEvent = null;
            onRewardedVideoAdRewardedEvent = null;
            onRewardedVideoAdClosedEvent = null;
            onVideoAvailabilityChangedEvent = null;
            onVideoStartEvent = null;
            onVideoEndEvent = null;
        };
    }

    internal static void InitSucceeded()
    {
        if (onRewardedVideoInitSuccessEvent != null) onRewardedVideoInitSuccessEvent();
        if (onVideoAvailabilityChangedEvent != null) onVideoAvailabilityChangedEvent(true);
    }

    internal static void Opened()
    {
        if (onRewardedVideoAdOpenedEvent != null) onRewardedVideoAdOpenedEvent();
        if (onVideoStartEvent != null) onVideoStartEvent();
    }

    internal static void Closed(bool watched)
    {
        if (watched)
        {
            if (onVideoEndEvent != null) onVideoEndEvent();
            if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(new SupersonicPlacement());
        }
        if (onRewardedVideoAdClosedEvent != null) onRewardedVideoAdClosedEvent();
    }
}

public class SupersonicError
{
}

public class SupersonicPlacement
{
}
