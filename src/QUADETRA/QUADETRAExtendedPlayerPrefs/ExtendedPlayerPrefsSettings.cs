/*
 * Settings asset, reached through SettingsObject's Instance, whose four values
 * ExtendedPlayerPrefsBehaviour.Awake copies over its own fields.
 */
using QUADETRA.QUADETRAUtils;

namespace QUADETRA.QUADETRAExtendedPlayerPrefs
{
    public class ExtendedPlayerPrefsSettings : SettingsObject<ExtendedPlayerPrefsSettings>
    {
        public bool SaveOnPause = true;
        public bool SaveOnQuit = true;
        public bool SaveOnInterval = true;        
        /// <summary>
        /// The 10-second default replaces the component's 30.
        /// </summary>
        public float Interval = 10;
    }
}
