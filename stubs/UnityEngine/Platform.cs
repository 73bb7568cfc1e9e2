// Stand-in for the Unity engine (UnityEngine): devices and platform, values the host sets; PlayerPrefs in a text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Gyroscope
    {
        public bool enabled;
        public Vector3 rotationRateUnbiased;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool backButtonLeavesApp;
        public static Gyroscope gyro { get; } = new Gyroscope();
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public enum DeviceType { Desktop, Handheld }

    public static class SystemInfo
    {
        public static bool supportsGyroscope;
        public static DeviceType deviceType = DeviceType.Desktop;
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static event Action quitting;
        /// <summary>
        /// Opening a link or running script only prints it, unlike Unity, which hands these to the
        /// system or browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open: " + url);
        public static void ExternalEval(string script) => Console.WriteLine("eval: " + script);
        /// <summary>
        /// Only raises quitting and nothing stops, unlike Unity, which ends the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public enum TouchScreenKeyboardType { Default }

    public class TouchScreenKeyboard
    {
        static TouchScreenKeyboard open;
        public string text;
        public bool done, active;
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure)
            => open = new TouchScreenKeyboard { text = text, active = true };
        public static void Finish(string text)
        {
            if (open == null) return;
            open.text = text; open.done = true; open.active = false; open = null;
        }
    }

    public static class PlayerPrefs
    {
        static string Path
        {
            get { string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); return string.IsNullOrEmpty(p) ? "playerprefs.txt" : p; }
        }
        static Dictionary<string, string> Load()
        {
            var d = new Dictionary<string, string>();
            if (File.Exists(Path))
                foreach (string line in File.ReadAllLines(Path))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) d[line.Substring(0, i)] = line.Substring(i + 1);
                }
            return d;
        }
        public static bool HasKey(string key) => Load().ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0)
            => Load().TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetInt(string key, int value)
        {
            var d = Load();
            d[key] = value.ToString(CultureInfo.InvariantCulture);
            // Each SetInt writes the file at once, unlike Unity, which keeps prefs in memory until
            // Save or quit.
            File.WriteAllLines(Path, d.Select(p => p.Key + "=" + p.Value));
        }
    }
}
