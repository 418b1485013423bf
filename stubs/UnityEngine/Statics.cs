// Stand-in for the Unity engine's Time, Input, Debug, Screen and Application. Keys are injected by
// the player; links opened and quitting are reported to it; the system language comes from the
// system's culture.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        private static Stopwatch m_stopwatch = Stopwatch.StartNew();
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)m_stopwatch.Elapsed.TotalSeconds; } }
    }

    public static class Input
    {
        private static HashSet<KeyCode> m_setKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return m_setKeys.Contains(key); }
        /// <summary>
        /// Unity returns true only in the frame the key went down; here it matches GetKey, true for
        /// any pressed key until EndFrame clears it.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return m_setKeys.Contains(key); }

        // Not a Unity member: the player presses a key for the next frame.
        public static void PressKey(KeyCode key) { m_setKeys.Add(key); }

        internal static void EndFrame() { m_setKeys.Clear(); }
    }

    public static class Debug
    {
        /// <summary>
        /// Unity writes to its console and log; this stub writes to standard error with a level tag
        /// and ignores the context.
        /// </summary>
        public static void Log(object oMessage, Object context = null) { Console.Error.WriteLine("[log] " + oMessage); }
        public static void LogWarning(object oMessage, Object context = null) { Console.Error.WriteLine("[warning] " + oMessage); }
        public static void LogError(object oMessage, Object context = null) { Console.Error.WriteLine("[error] " + oMessage); }
        public static void LogException(Exception exception, Object context = null) { Console.Error.WriteLine("[exception] " + exception); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed settable fields, unlike Unity's read-only values taken from the device.
        /// </summary>
        public static int width = 1024;
        public static int height = 600;
        public static float dpi = 160;
    }

    public static class Application
    {
        private static string m_sPersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "spelling");

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        // The setter is not Unity's: the player chooses where PlayerPrefs keeps its file.
        public static string persistentDataPath
        {
            get { return m_sPersistentDataPath; }
            set { m_sPersistentDataPath = value; PlayerPrefs.Reload(); }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                while (!culture.IsNeutralCulture && !culture.Parent.Equals(CultureInfo.InvariantCulture)) culture = culture.Parent;
                SystemLanguage language;
                return Enum.TryParse(culture.EnglishName, out language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string sURL) { Engine.Report("link opened: " + sURL); }

        public static void Quit()
        {
            Engine.Report("quit");
            Engine.QuitRequested = true;
        }
    }
}
