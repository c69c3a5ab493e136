// Stand-in for Unity's platform services: PlayerPrefs (kept in a file in the working directory),
// Input from the host, Application, Screen, Debug (to the console), Resources (the project ships no
// assets), JsonUtility and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.json";

        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;

        private static Store Prefs => store ??= File.Exists(FileName) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FileName)) : new Store();

        public static bool HasKey(string key) => Prefs.ints.ContainsKey(key) || Prefs.strings.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) => Prefs.ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Prefs.strings.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Prefs.strings.Remove(key);
            Prefs.ints[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Prefs.ints.Remove(key);
            Prefs.strings[key] = value;
        }

        public static void Save()
        {
            File.WriteAllText(FileName, JsonSerializer.Serialize(Prefs));
        }

        /// <summary>Forgets every key and deletes the file: a new device.</summary>
        public static void DeleteAll()
        {
            store = null;
            File.Delete(FileName);
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly Dictionary<string, float> setAxes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;

        /// <summary>The host presses a key: it is down for the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>The host moves an axis: it holds that value now and for the next frame.</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
            setAxes[axisName] = value;
        }

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            foreach (var axisName in axes.Keys.ToList())
            {
                if (!setAxes.Remove(axisName))
                {
                    axes.Remove(axisName);
                }
            }
        }

        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
            axes.Clear();
            setAxes.Clear();
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    /// <summary>The device languages, numbered as the scripts' SelectLanguage expects.</summary>
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    public static class Application
    {
        /// <summary>Online unless the host or a test sets it otherwise.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// This stub fixes it at IPhonePlayer, unlike Unity, which reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.IPhonePlayer;

        /// <summary>This machine's UI language, by the English name of its language culture ("zh-CN" gives Chinese).</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                while (!culture.Parent.Equals(CultureInfo.InvariantCulture))
                {
                    culture = culture.Parent;
                }
                return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // This stub only prints the address, unlike Unity, which opens it in the device's
            // browser.
            Console.WriteLine("[open] " + url);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Resources
    {
        /// <summary>
        /// This stub always gives null, whatever the path, unlike Unity, which returns the asset
        /// stored at that path under a Resources folder.
        /// </summary>
        public static T Load<T>(string path) where T : Object => null;

        /// <summary>Every live object of that type, inactive ones too, as an array of that type.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            // This stub searches only the components of the engine's objects, unlike Unity, which
            // also returns loaded assets.
            var found = Engine.objects.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// This stub writes public properties as well as fields, unlike Unity's JsonUtility, which
        /// serializes fields only.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads a scene that the host registered, after the current frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
