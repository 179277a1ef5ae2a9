// Stand-in for the Unity engine: the device (Application, Screen, SystemInfo, Input, Time), PlayerPrefs, Debug, Android calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
    public enum DeviceType { Handheld = 1, Console = 2 }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }
    public enum KeyCode { Escape = 27 }

    public static class Application
    {
        /// <summary>
        /// These are settable in this stub, unlike in Unity, where platform, isEditor and the
        /// screen size are read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; }
        public static bool isEditor { get; set; }
        public static NetworkReachability internetReachability { get; set; }
        public static string loadedLevelName { get; internal set; }
        public static int targetFrameRate = -1;

        public static string persistentDataPath
        {
            get { return Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "PersistentData"); }
        }

        static Application() { Restore(); }
        internal static void Restore()
        {
            platform = RuntimePlatform.Android;
            isEditor = false;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            loadedLevelName = "";
            targetFrameRate = -1;
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        /// <summary>
        /// Prints, broadcasts OnApplicationQuit and sets StandIn.QuitRequested, then returns to the
        /// caller, whereas Unity stops the player.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.Broadcast("OnApplicationQuit");
            StandIn.QuitRequested = true;
        }

        public static AsyncOperation LoadLevelAsync(string name) { return Engine.Load(name); }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        static Screen() { Restore(); }
        internal static void Restore() { width = 1920; height = 1080; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; set; }
        public static DeviceType deviceType { get; set; }
        public static string operatingSystem { get; set; }
        static SystemInfo() { Restore(); }
        internal static void Restore()
        {
            deviceModel = "Stand-in Phone";
            deviceType = DeviceType.Handheld;
            operatingSystem = "Android OS 9 / API-28";
        }
    }

    public static class Time
    {
        internal const float Step = 1f / 60f;
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed 1/60 s per frame scaled by timeScale (0.5 gives about 0.0083 s), whereas Unity
        /// measures the real frame time.
        /// </summary>
        public static float deltaTime { get { return Step * timeScale; } }
        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        const string FileName = "PlayerPrefs.json";

        static Store Data
        {
            get
            {
                if (store == null)
                {
                    string path = Path.Combine(Application.persistentDataPath, FileName);
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }

        internal static void Clear() { store = new Store(); }

        internal static SortedDictionary<string, object> All()
        {
            var all = new SortedDictionary<string, object>(StringComparer.Ordinal);
            foreach (var e in Data.ints) all[e.Key] = e.Value;
            foreach (var e in Data.strings) all[e.Key] = e.Value;
            return all;
        }

        public static void DeleteKey(string key) { Data.ints.Remove(key); Data.strings.Remove(key); }

        public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { DeleteKey(key); Data.ints[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { DeleteKey(key); Data.strings[key] = value; }
        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }

        /// <summary>
        /// Only this call writes the file; Unity also saves PlayerPrefs when the application quits,
        /// which Application.Quit here does not.
        /// </summary>
        public static void Save()
        {
            string dir = Application.persistentDataPath;
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, FileName), JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }
    }

    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args)
        {
            Console.WriteLine("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ")");
        }
    }
}
