/*
 * Flushes ExtendedPlayerPrefs on a repeating timer, when the application pauses and when it quits.
 * Awake overwrites the inspector fields with the shared settings asset, so inspector values are
 * replaced before Start reads them to schedule the timer.
 */
using QUADETRA.QUADETRAUtils;
using UnityEngine;

namespace QUADETRA.QUADETRAExtendedPlayerPrefs
{
    public class ExtendedPlayerPrefsBehaviour : MonoBehaviour
    {
        public bool SaveOnPause = true;
        public bool SaveOnQuit = true;
        public bool SaveOnInterval = true;       
        public float Interval = 30;

        private void Awake()
        {
            var Settings = SettingsObject<ExtendedPlayerPrefsSettings>.Instance;

            SaveOnPause = Settings.SaveOnPause;
            SaveOnQuit = Settings.SaveOnQuit;
            SaveOnInterval = Settings.SaveOnInterval;
            Interval = Settings.Interval;
        }

        private void Start()
        {
            // An Interval of zero turns the timer off even when SaveOnInterval is true; with
            // Interval 30 the first flush runs after 30 seconds, then every 30.
            if (SaveOnInterval && Interval != 0)
            {
                // InvokeRepeating looks the method up by its name string, so renaming
                // FlushPlayerPrefs would stop the timer.
                InvokeRepeating("FlushPlayerPrefs", Interval, Interval);
            }
        }

        void OnApplicationPause(bool pause)
        {
            // Only going into pause flushes, not resuming.
            if (pause && SaveOnPause)
            {
                FlushPlayerPrefs();
            }
        }

        void OnApplicationQuit()
        {
            if (SaveOnQuit)
            {
                FlushPlayerPrefs();
            }
        }

        private void FlushPlayerPrefs()
        {
            ExtendedPlayerPrefs.Flush();            
        }
    }
}
