// Stands in for the Android device as Unity's AndroidJavaObject/AndroidJavaClass and the Social sign-in reach it (UnityEngine); plain answers.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's AndroidJavaObject, which calls into Java, this stub answers only the method
    /// and field names it lists, returns fixed values, and throws NotSupportedException for any
    /// other name.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        public const string AndroidId = "5f2b9c0e7a41d3b8";
        public const string PackageName = "com.example.game";

        readonly string className;
        readonly string path;
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        string action, type;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (args.Length > 0)
                path = args[0] as string;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            object result;
            switch (methodName)
            {
                case "getContentResolver": result = new AndroidJavaObject("android.content.ContentResolver"); break;
                case "getApplicationContext": result = new AndroidJavaObject("android.content.Context"); break;
                case "getPackageName": result = PackageName; break;
                case "getFilesDir": result = Folder("files"); break;
                case "getCanonicalPath": result = Path.GetFullPath(path); break;
                case "getAbsolutePath": result = path; break;
                case "setAction": action = (string)args[0]; result = this; break;
                case "setType": type = (string)args[0]; result = this; break;
                case "putExtra": extras[(string)args[0]] = args[1]; result = this; break;
                // This stub only prints the intent's action, type and text extra; Unity would
                // start an Android activity here.
                case "startActivity":
                    AndroidJavaObject intent = (AndroidJavaObject)args[0];
                    object text;
                    intent.extras.TryGetValue("android.intent.extra.TEXT", out text);
                    Console.WriteLine("Share " + intent.action + " " + intent.type + ": " + text);
                    result = null;
                    break;
                default: throw new NotSupportedException(className + "." + methodName);
            }
            return (ReturnType)result;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            object result;
            switch (fieldName)
            {
                case "currentActivity": result = new AndroidJavaObject("android.app.Activity"); break;
                case "ACTION_SEND": result = "android.intent.action.SEND"; break;
                case "EXTRA_TEXT": result = "android.intent.extra.TEXT"; break;
                default: throw new NotSupportedException(className + "." + fieldName);
            }
            return (FieldType)result;
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            object result;
            if (methodName == "getString" && (string)args[1] == "android_id")
                result = AndroidId;
            else if (methodName == "getExternalStorageDirectory")
                result = Folder("sdcard");
            else
                throw new NotSupportedException(className + "." + methodName);
            return (ReturnType)result;
        }

        // The device's folders live under persistentDataPath.
        static AndroidJavaObject Folder(string name)
        {
            string dir = Path.Combine(Application.persistentDataPath, name);
            Directory.CreateDirectory(dir);
            return new AndroidJavaObject("java.io.File", dir);
        }

        /// <summary>
        /// Unity's Dispose frees the Java object reference, but here the body is empty.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            /// <summary>
            /// Authentication in this stub always succeeds, unlike Unity, where the result depends
            /// on the platform's social service.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        public static ILocalUser localUser { get; } = new LocalUser();

        /// <summary>
        /// The score is only printed, and the callback always receives true.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("ReportScore " + score + " " + board);
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("ShowLeaderboardUI");
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public enum TimeScope
    {
        AllTime,
    }
}
