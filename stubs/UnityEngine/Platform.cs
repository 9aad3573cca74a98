// Stand-in for the Unity engine: Application, PlayerPrefs (a JSON file), SystemInfo and Debug (the console).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public class Application
    {
        /// <summary>
        /// This is fixed at true here; Unity reports true only when running inside the Editor.
        /// </summary>
        public static bool isEditor => true;
        /// <summary>
        /// This is fixed at false here; Unity reports true on mobile players.
        /// </summary>
        public static bool isMobilePlatform => false;

        /// <summary>HOTFIX_DATA_PATH, else the "Assets" folder of the first folder up from the working directory
        /// (then from the program's folder) that holds HotFix.sln or an Assets folder. Forward slashes, as Unity.</summary>
        public static string dataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("HOTFIX_DATA_PATH");
                if (!string.IsNullOrEmpty(env)) return env.Replace('\\', '/').TrimEnd('/');
                string found = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory)
                               ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets");
                return found.Replace('\\', '/');
            }
        }

        static string FindAssets(string start)
        {
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "HotFix.sln")) || Directory.Exists(Path.Combine(dir.FullName, "Assets")))
                    return Path.Combine(dir.FullName, "Assets");
            }
            return null;
        }
    }

    /// <summary>Values kept in a JSON file: HOTFIX_PREFS_FILE, default ~/.hotfix/playerprefs.json.
    /// The file is written on every change.</summary>
    public class PlayerPrefs
    {
        static readonly object s_Lock = new object();
        static string s_LoadedPath;
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        static string PathNow
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("HOTFIX_PREFS_FILE");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".hotfix", "playerprefs.json");
                return p;
            }
        }

        static void EnsureLoaded()
        {
            string path = PathNow;
            if (path == s_LoadedPath) return;
            s_LoadedPath = path;
            s_Values.Clear();
            try
            {
                if (!File.Exists(path)) return;
                var root = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
                if (root == null) return;
                Read(root, "ints", n => n.GetValue<int>());
                Read(root, "floats", n => n.GetValue<float>());
                Read(root, "strings", n => n.GetValue<string>());
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + path + ": " + e.Message);
            }
        }

        static void Read(JsonObject root, string section, Func<JsonNode, object> get)
        {
            if (!(root[section] is JsonObject obj)) return;
            foreach (var kv in obj)
                if (kv.Value != null) s_Values[kv.Key] = get(kv.Value);
        }

        static void Write()
        {
            var ints = new JsonObject();
            var floats = new JsonObject();
            var strings = new JsonObject();
            foreach (var kv in s_Values)
            {
                switch (kv.Value)
                {
                    case int i: ints[kv.Key] = i; break;
                    case float f: floats[kv.Key] = f; break;
                    case string s: strings[kv.Key] = s; break;
                }
            }
            var root = new JsonObject { ["ints"] = ints, ["floats"] = floats, ["strings"] = strings };
            try
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(s_LoadedPath));
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                string tmp = s_LoadedPath + ".tmp";
                File.WriteAllText(tmp, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
                File.Move(tmp, s_LoadedPath, true);
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot write " + s_LoadedPath + ": " + e.Message);
            }
        }

        static void Set(string key, object value)
        {
            // Every Set writes the file here. Unity keeps changes in memory and writes them on
            // Save or when the application quits.
            lock (s_Lock) { EnsureLoaded(); s_Values[key] = value; Write(); }
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (s_Lock)
            {
                EnsureLoaded();
                return s_Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
            }
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);

        public static void Save()
        {
            lock (s_Lock) { EnsureLoaded(); Write(); }
        }
    }

    public sealed class SystemInfo
    {
        /// <summary>HOTFIX_DEVICE_ID, else a stable 40-hex-digit id derived from the machine and user name.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = Environment.GetEnvironmentVariable("HOTFIX_DEVICE_ID");
                if (!string.IsNullOrEmpty(id)) return id;
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public static class Debug
    {
        static string Text(object message) => message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);

        public static void Log(object message) => Console.Out.WriteLine("[Log] " + Text(message));

        public static void LogWarning(object message) => Console.Error.WriteLine("[Warning] " + Text(message));

        public static void LogError(object message) => Console.Error.WriteLine("[Error] " + Text(message));

        public static void LogException(Exception exception) => Console.Error.WriteLine("[Exception] " + exception);
        /// <summary>
        /// The context object is ignored here; Unity uses it to link the console entry to that
        /// object.
        /// </summary>
        public static void LogException(Exception exception, Object context) => LogException(exception);
    }
}
