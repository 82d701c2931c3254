// Engine stand-in: application state, scene loading through the host's builders, screen and preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English = 10, Russian = 30 }
    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

    public static class Application
    {
        public static bool isPlaying => true;
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        public static string loadedLevelName { get; internal set; } = "";
        internal static bool quitRequested;
        internal static readonly List<string> openedUrls = new List<string>();

        /// <summary>
        /// Here Quit only sets a flag, while a built player of the engine closes the application.
        /// </summary>
        public static void Quit() => quitRequested = true;
        /// <summary>
        /// The address is only recorded here, while the engine opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) => openedUrls.Add(url);

        /// <summary>The scene loads at the end of the current frame, as in the engine.</summary>
        public static void LoadLevel(string name)
        {
            Runtime.pendingScene = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Runtime.pendingScene = name;
            return Runtime.pendingOperation = new AsyncOperation();
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        /// <summary>Kept as set; a desktop window does not turn, so the size stays.</summary>
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    /// <summary>Values live for the process; Save writes them to PlayerPrefs.xml beside the program, read back at the next start.</summary>
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.xml");
        private static Dictionary<string, object> values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(file))
                {
                    foreach (var e in XDocument.Load(file).Root.Elements())
                    {
                        string v = e.Attribute("value").Value;
                        values[e.Attribute("key").Value] = e.Name.LocalName == "int" ? int.Parse(v, CultureInfo.InvariantCulture)
                            : e.Name.LocalName == "float" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;

        /// <summary>
        /// Only this call writes the file here, while the engine also writes its preferences itself
        /// when the application quits.
        /// </summary>
        public static void Save()
        {
            new XElement("prefs", Values.Select(p => new XElement(p.Value is int ? "int" : p.Value is float ? "float" : "string",
                new XAttribute("key", p.Key), new XAttribute("value", Convert.ToString(p.Value, CultureInfo.InvariantCulture))))).Save(file);
        }
    }
}
