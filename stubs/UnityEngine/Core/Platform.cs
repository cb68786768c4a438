// Stands in for Unity's engine (UnityEngine): Application, Screen, Input, Debug, PlayerPrefs and the script attributes, read from the host's settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
        Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
        Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        /// <summary>STANDIN_DATA_PATH (default ./PersistentData), created on first use.</summary>
        public static string persistentDataPath => Directory.CreateDirectory(Path.GetFullPath(StandIn.Setting("STANDIN_DATA_PATH", "PersistentData"))).FullName;
        /// <summary>STANDIN_STREAMING_PATH (default dataPath/StreamingAssets) and STANDIN_DATA_DIR (default the assemblies' folder), made absolute.</summary>
        public static string streamingAssetsPath => Path.GetFullPath(StandIn.Setting("STANDIN_STREAMING_PATH", Path.Combine(dataPath, "StreamingAssets")));
        public static string dataPath => Path.GetFullPath(StandIn.Setting("STANDIN_DATA_DIR", AppContext.BaseDirectory)).TrimEnd('/', '\\');
        /// <summary>
        /// Always Android here, whatever the host runs on, while Unity reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        /// <summary>
        /// This gives NotReachable only when STANDIN_OFFLINE is "1" and LAN reachability otherwise,
        /// so it never reports carrier data as Unity can.
        /// </summary>
        public static NetworkReachability internetReachability =>
            StandIn.Setting("STANDIN_OFFLINE", "") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>STANDIN_LANGUAGE (a SystemLanguage name), else the current culture's language.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                if (Enum.TryParse(StandIn.Setting("STANDIN_LANGUAGE", ""), out SystemLanguage set)) return set;
                CultureInfo c = CultureInfo.CurrentUICulture;
                if (c.TwoLetterISOLanguageName == "zh")
                    return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                string lang = (c.IsNeutralCulture || c.Parent == CultureInfo.InvariantCulture ? c : c.Parent).EnglishName;
                return Enum.TryParse(lang, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        static int Size(int i) => int.Parse(StandIn.Setting("STANDIN_SCREEN", "2208x1242").Split('x')[i]);
        /// <summary>From STANDIN_SCREEN (WIDTHxHEIGHT, default 2208x1242).</summary>
        public static int width => Size(0);
        public static int height => Size(1);
        public static Resolution currentResolution => new Resolution { width = width, height = height };
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Space = 32 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>What the host gave for this frame (StandIn.SetTouches / PressKey); cleared after the frame.</summary>
    public static class Input
    {
        internal static Touch[] m_Touches = new Touch[0];
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static int touchCount => m_Touches.Length;
        public static Touch GetTouch(int index) => m_Touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        internal static void Clear()
        {
            m_Touches = new Touch[0];
            keysDown.Clear();
        }
    }

    /// <summary>Prints one line each on standard output: [log], [warning], [error], [exception].</summary>
    public static class Debug
    {
        static void Write(string prefix, object message) =>
            Console.WriteLine(prefix + (message?.ToString() ?? "Null").Replace("\r", "").Replace('\n', ' '));

        public static void Log(object message) => Write("[log] ", message);
        public static void LogFormat(string format, params object[] args) => Write("[log] ", string.Format(format, args));
        public static void LogWarning(object message) => Write("[warning] ", message);
        public static void LogError(object message) => Write("[error] ", message);

        public static void LogException(Exception exception)
        {
            string at = exception.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Write("[exception] ", $"{exception.GetType().Name}: {exception.Message}" + (at == null ? "" : " " + at));
        }
    }

    /// <summary>Kept in PlayerPrefs.json under persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Prefs => prefs ??= System.IO.File.Exists(File)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();

        static string Get(string key, char type) => Prefs.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;
        static void Set(string key, char type, string value) { Prefs[key] = type + ":" + value; Save(); }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value);
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped in this stub; Unity's attribute keeps it in its componentMenu
        /// property.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }
}
