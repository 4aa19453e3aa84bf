// Stand-in for the Unity engine (headless): Application, Debug, Resources, PlayerPrefs and SystemInfo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public sealed class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
        /// <summary>
        /// Unlike Unity, where it is read-only, this path can be set in the stub; it defaults to a
        /// data folder under the current directory.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "data");
        public static string streamingAssetsPath { get; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string productName { get; } = "Planktons";

        public static void Quit()
        {
            if (Engine.HasQuit)
                return;
            Engine.ForEachActive("OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.HasQuit = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
            Device.OpenedUrls.Add(url);
        }
    }

    public enum ThreadPriority
    {
        BelowNormal = 1,
        High = 4,
    }

    public sealed class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public sealed class Resources
    {
        static readonly string[] Images = { ".png", ".jpg", ".jpeg", ".psd", ".tga" };
        static readonly string[] Sounds = { ".wav", ".mp3", ".ogg" };

        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// Only image files become Sprites and only sound files become AudioClips; any other file
        /// yields null in this stub, while Unity also loads other asset types.
        /// </summary>
        static object Asset(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
            if (Images.Contains(ext))
                return new Sprite { name = name };
            if (Sounds.Contains(ext))
                return new AudioClip { name = name };
            return null;
        }

        static IEnumerable<string> Files(string path)
        {
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
                return Enumerable.Empty<string>();
            return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f, StringComparer.Ordinal);
        }

        public static T Load<T>(string path) => Files(path).Select(Asset).OfType<T>().FirstOrDefault();

        // A folder gives every asset in it; a file gives itself.
        public static T[] LoadAll<T>(string path)
        {
            var full = Path.Combine(Root, path);
            var files = Directory.Exists(full) ? Directory.GetFiles(full).OrderBy(f => f, StringComparer.Ordinal) : Files(path);
            return files.Select(Asset).OfType<T>().ToArray();
        }
    }

    public sealed class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null)
                    return values;
                values = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (var line in System.IO.File.ReadAllLines(File))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length != 3)
                            continue;
                        string key = Unescape(parts[1]), text = Unescape(parts[2]);
                        values[key] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                    }
                return values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }

        internal static void Forget() => values = null;

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void SetString(string key, string value) => Values[key] = value ?? "";

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var lines = Values.Select(kv => (kv.Value is int ? "i" : "s") + "\t" + Escape(kv.Key) + "\t"
                + Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
            System.IO.File.WriteAllLines(File, lines);
        }
    }

    public sealed class SystemInfo
    {
        /// <summary>
        /// This stub returns one fixed identifier, unlike Unity, where the value depends on the
        /// device.
        /// </summary>
        public static string deviceUniqueIdentifier { get; } = "5f1c2d3e4a5b6c7d8e9f0a1b2c3d4e5f";
    }
}
