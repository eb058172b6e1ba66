// Stand-in for the engine's runtime services: time, log, screen, application, player prefs
// (kept in memory) and Resources (registered assets, shipped text files, blank placeholders).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum SystemLanguage
    {
        ChineseSimplified,
        ChineseTraditional,
        English,
        Japanese,
        Korean,
    }

    public static class Application
    {
        public static bool isPlaying { get; set; } = true;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return true; } }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal static void DeleteAll() { values.Clear(); }

        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }

        // Values are kept in memory only, so there is nothing to write out.
        public static void Save() { }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers an asset (a prefab, a clip) under a path, as the project's Resources folder would hold it.</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject go)
                go.isAsset = true;
        }

        internal static void Clear() { assets.Clear(); }

        public static Object Load(string path) { return Load<Object>(path); }

        public static T Load<T>(string path) where T : Object
        {
            // A path with no registered asset and no text file still yields a new AudioClip or
            // GameObject, registered under that path, where the engine's Resources.Load returns
            // null.
            if (assets.TryGetValue(path, out Object found) && found is T asset)
                return asset;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            Object made = null;
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && File.Exists(file))
                made = new TextAsset { name = name, text = File.ReadAllText(file) };
            else if (typeof(T) == typeof(AudioClip))
                made = new AudioClip { name = name };
            else if (typeof(T).IsAssignableFrom(typeof(GameObject)))
                made = new GameObject(name);
            if (made != null)
                Register(path, made);
            return made as T;
        }
    }
}
