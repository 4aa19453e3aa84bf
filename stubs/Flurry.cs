// Flurry analytics, in both shapes the scripts call: the global FlurryAnalytics and Prime31.FlurryAnalytics.
using System;

public class FlurryAnalytics
{
    static readonly FlurryAnalytics instance = new FlurryAnalytics();

    public static FlurryAnalytics Instance()
    {
        return instance;
    }

    public void LogEvent(string eventName)
    {
        logEvent(eventName);
    }

    public void LogEvent(string eventName, string[] parameters, bool timed)
    {
        logEvent(eventName + " [" + string.Join(", ", parameters) + "]", timed);
    }

    /// <summary>
    /// Both overloads only print; no event is sent to Flurry's servers.
    /// </summary>
    public static void logEvent(string eventName)
    {
        Console.WriteLine("Flurry: " + eventName);
    }

    public static void logEvent(string eventName, bool isTimed)
    {
        Console.WriteLine("Flurry: " + eventName + (isTimed ? " (timed)" : ""));
    }
}

namespace Prime31
{
    public class FlurryAnalytics : global::FlurryAnalytics
    {
    }
}
