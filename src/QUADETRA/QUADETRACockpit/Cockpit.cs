/*
 * Reading Instance the first time creates a persistent host object and starts the progress
 * coroutine on it. Subscribe to OnProgress before that first read. Static helpers store the
 * ads-free and leaving-the-app flags and show a no-connectivity dialog through DialogManager.
 */
using System;
using System.Collections;
using QUADETRA.QUADETRANative;
using UnityEngine;

namespace QUADETRA.QUADETRACockpit
{
    /// <summary>
    /// Instance reports its initialisation on the frame loop, OnProgress up to 100, then raises
    /// OnInitialized; it contacts no server. Its flags are kept in SecurePlayerPrefs with AdsManager's key.
    /// </summary>
    public class Cockpit
    {
        private const string PrefsPassword = "YOUR_PREFS_KEY";
        /// <summary>
        /// Progress runs 0, 10, …, 100, which is eleven reports over eleven frames. Only the last
        /// one is labelled Done.
        /// </summary>
        private const int ProgressStep = 10;

        private static Cockpit instance;
        private CockpitRunner runner;

        public static event Action OnInitialized;
        public static event Action<int, string> OnProgress;

        public static Cockpit Instance
        {
            get
            {
                // A new world (its runner destroyed) initialises again.
                if (instance == null || !instance.runner)
                    instance = new Cockpit();
                return instance;
            }
        }

        private Cockpit()
        {
            var go = new GameObject("Cockpit");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<CockpitRunner>();
            // StartCoroutine runs Initialize up to its first yield at once. As a result,
            // OnProgress(0) fires inside this constructor, before Instance returns.
            runner.StartCoroutine(Initialize());
        }

        private IEnumerator Initialize()
        {
            for (int progress = 0; progress <= 100; progress += ProgressStep)
            {
                if (OnProgress != null)
                    OnProgress(progress, progress < 100 ? "Loading..." : "Done");
                yield return null;
            }
            // Raised on the frame after the Done report, once the loop has passed 100.
            if (OnInitialized != null)
                OnInitialized();
        }

        public static bool AdsFree
        {
            // Only a stored 1 counts as ads-free. A missing key or any other value reads as false.
            get { return SecurePlayerPrefs.GetInt("AdsFree", 0, PrefsPassword) == 1; }
        }

        public static void AdsFreeAcquired()
        {
            SecurePlayerPrefs.SetInt("AdsFree", 1, PrefsPassword);
            // The banner is hidden at once when an AdsManager exists. Otherwise only the flag is
            // stored.
            if (AdsManager.Instance != null)
                AdsManager.Instance.HideBanner();
        }

        // The app leaves for a user action: no resume interstitial on return.
        public static void WillLeaveForActions()
        {
            SecurePlayerPrefs.SetInt("OutFromAppForActions", 1, PrefsPassword);
        }

        /// <summary>
        /// Stores the same flag, with the same value, as WillLeaveForActions.
        /// </summary>
        public static void WentOutForActions()
        {
            SecurePlayerPrefs.SetInt("OutFromAppForActions", 1, PrefsPassword);
        }

        public static void ShowNoConnectivityDialog(Action onClosed = null)
        {
            // The pressed button's index is ignored, so onClosed runs whichever button closes the
            // dialog.
            DialogManager.Instance.Dialog("No Internet Connection", "Please check your internet connection and try again.", "OK", null, buttonIndex =>
            {
                if (onClosed != null)
                    onClosed();
            });
        }
    }

    /// <summary>
    /// An empty component that only gives Cockpit somewhere to run coroutines. When it is
    /// destroyed, Instance builds a new Cockpit.
    /// </summary>
    public class CockpitRunner : MonoBehaviour
    {
    }
}
