// Leadbolt (AppTracker) ads plugin: AppTrackerUnitySDK.AppTrackerAndroid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AppTrackerUnitySDK
{
    public class AppTrackerAndroid
    {
        static readonly HashSet<string> cached = new HashSet<string>();

        public static event Action<string> onModuleCachedEvent;
        public static event Action<string> onModuleClickedEvent;
        public static event Action<string> onModuleClosedEvent;
        public static event Action<string, string, bool> onModuleFailedEvent;

        static AppTrackerAndroid()
        {
            Engine.OnReset += () =>
            {
                cached.Clear();
                onModuleCachedEvent = null;
                onModuleClickedEvent = null;
                onModuleClosedEvent = null;
                onModuleFailedEvent = null;
            };
        }

        public static void startSession(string apiKey)
        {
            Console.WriteLine("Leadbolt: session " + apiKey);
        }

        public static void loadModuleToCache(string placement)
        {
            // Caches at once and always succeeds, raising onModuleCachedEvent inside this call.
            // onModuleFailedEvent is never raised, unlike with the real plugin's network load.
            Console.WriteLine("Leadbolt: " + placement + " cached");
            cached.Add(placement);
            if (onModuleCachedEvent != null) onModuleCachedEvent(placement);
        }

        public static bool isAdReady(string placement)
        {
            return cached.Contains(placement);
        }

        public static void loadModule(string placement)
        {
            cached.Remove(placement);
            AdScreen.Show("Leadbolt " + placement, watched =>
            {
                if (onModuleClosedEvent != null) onModuleClosedEvent(placement);
            });
        }
    }
}
