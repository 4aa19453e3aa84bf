// The device's screen for the ad SDK stand-ins: the ad on screen, the banner, and the person closing an ad.
using System;
using UnityEngine;

public static class AdScreen
{
    static Action<bool> onClosed;

    public static string Showing { get; private set; }

    public static string Banner { get; internal set; }

    static AdScreen()
    {
        Engine.OnReset += () => { Showing = null; Banner = null; onClosed = null; };
    }

    internal static void Show(string name, Action<bool> closed)
    {
        Console.WriteLine("Ad on screen: " + name);
        Showing = name;
        onClosed = closed;
    }

    public static void Close(bool watched = true)
    {
        if (Showing == null)
            return;
        Console.WriteLine("Ad closed: " + Showing + (watched ? "" : " (early)"));
        Action<bool> closed = onClosed;
        Showing = null;
        onClosed = null;
        closed(watched);
    }
}
