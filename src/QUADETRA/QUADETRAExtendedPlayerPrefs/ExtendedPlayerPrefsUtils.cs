/*
 * Reads the app's internal files directory, external files directory and package name through
 * Unity's Java interop with Android. Each property opens new Java handles on every access and
 * disposes them through using blocks, so no result is cached. ExternalPath builds its value from
 * AndroidPackageName, so one read of it makes two rounds of Java calls. These calls need Android's
 * Java classes and so work only when running on Android.
 */
using UnityEngine;

namespace QUADETRA.QUADETRAExtendedPlayerPrefs
{
    public class ExtendedPlayerPrefsUtils
    {
        public static string InternalPath
        {
            get
            {
                using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                using (var filesDir = currentActivity.Call<AndroidJavaObject>("getFilesDir"))
                {
                    // The canonical path has symbolic links resolved, unlike the absolute path
                    // used for external storage.
                    return filesDir.Call<string>("getCanonicalPath");
                }
            }
        }

        public static string ExternalPath
        {
            get
            {
                using (var environment = new AndroidJavaClass("android.os.Environment"))
                using (var externalStorageDirectory = environment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
                {
                    // For root /storage/emulated/0 and package com.example.app this gives
                    // /storage/emulated/0/Android/data/com.example.app/files.
                    return externalStorageDirectory.Call<string>("getAbsolutePath") + "/Android/data/" + AndroidPackageName + "/files";
                }
            }
        }

        public static string AndroidPackageName
        {
            get
            {
                using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                using (var applicationContext = currentActivity.Call<AndroidJavaObject>("getApplicationContext"))
                {
                    return applicationContext.Call<string>("getPackageName");
                }
            }
        }
    }
}
