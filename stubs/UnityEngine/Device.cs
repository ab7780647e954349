// Stand-in for the Unity engine (UnityEngine) on the phone: what the device tells the game.
// These are plain values that whoever plays the device sets; by default an Android phone.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxEditor,
        Android,
        IPhonePlayer,
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string persistentDataPath = Path.GetTempPath();

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "";
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 2340;
        public static Rect safeArea = new Rect(0, 0, 1080, 2340);
    }

    /// <summary>
    /// The device's saved preferences, kept for this run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }
}
