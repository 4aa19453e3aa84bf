// AppsFlyer attribution SDK: prints what it is told.
using System;
using System.Collections.Generic;
using System.Linq;

public class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Console.WriteLine("AppsFlyer: key " + key);
    }

    public static void setAppID(string appId)
    {
        Console.WriteLine("AppsFlyer: app " + appId);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        // Only prints the event; nothing reaches AppsFlyer's servers.
        Console.WriteLine("AppsFlyer: " + eventName + " " + string.Join(", ", eventValues.Select(v => v.Key + "=" + v.Value)));
    }
}
