// Stand-in for the Unity engine's application, screen, device, debug log and input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Korean = 23, English = 10, Japanese = 22, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        static string pendingLevel;
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        /// <summary>
        /// Platform, editor and mobile flags are fixed here, as on an Android player, unlike Unity,
        /// which reports the device the game runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string version { get; set; } = "1.0.0";
        public static string bundleIdentifier { get; set; } = "com.game";
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Korean;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
        public static string persistentDataPath { get { string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_PATH") ?? Path.Combine(Path.GetTempPath(), "unity-persistent"); Directory.CreateDirectory(p); return p; } }
        public static string temporaryCachePath { get { return Path.GetTempPath(); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static bool quitRequested { get; private set; }
        public static readonly List<string> openedUrls = new List<string>();

        public static event Action<string, string, LogType> logMessageReceived;
        internal static void Log(string message, string stack, LogType type) { logMessageReceived?.Invoke(message, stack, type); }

        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("Application.OpenURL " + url); }
        public static void LoadLevel(string name) { pendingLevel = name; }
        public static void LoadLevel(int index) { LoadLevel(index.ToString()); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            LoadLevel(name);
            Engine.SceneLoaded += Done;
            void Done(string n) { Engine.SceneLoaded -= Done; op.isDone = true; op.progress = 1f; }
            return op;
        }
        /// <summary>
        /// The level loads just as LoadLevelAsync loads it, unlike Unity, where an additive load
        /// adds its objects to those of the current scene.
        /// </summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return LoadLevelAsync(name); }
        internal static bool LoadPending { get { return pendingLevel != null; } }
        internal static void RunPendingLoad()
        {
            if (pendingLevel == null) return;
            string name = pendingLevel; pendingLevel = null;
            Engine.LoadScene(name);
        }
        /// <summary>
        /// ExternalCall does nothing here; in Unity it calls a function of the web page hosting the
        /// player.
        /// </summary>
        public static void ExternalCall(string functionName, params object[] args) { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        /// <summary>
        /// allowSceneActivation is not read here, so the load finishes either way, unlike Unity,
        /// which holds progress at 0.9 while it is false.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get; set; } = true;
        public static TextWriter Output = Console.Error;
        static void Write(string kind, object message, LogType type)
        {
            string text = message?.ToString() ?? "Null";
            if (Output != null) Output.WriteLine(kind + text);
            Application.Log(text, "", type);
        }
        public static void Log(object message) { Write("", message, LogType.Log); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write("warning: ", message, LogType.Warning); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write("error: ", message, LogType.Error); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Write("exception: ", e, LogType.Exception); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        /// <summary>
        /// A failed assert logs as an error here, unlike Unity, which logs it with LogType.Assert.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void Break() { }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get { return 320f; } }
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") ?? "device-" + Environment.MachineName; } }
        public static string deviceModel { get { return "UnityPlayer stand-in"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string graphicsDeviceName { get { return "none"; } }
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static bool SupportsTextureFormat(TextureFormat format) { return true; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string name)
        {
            // An unknown name is appended as a new layer here, unlike Unity, which returns -1 for
            // a name with no layer.
            int i = layers.IndexOf(name);
            if (i < 0) { layers.Add(name); i = layers.Count - 1; }
            return i;
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < layers.Count ? layers[layer] : ""; }
        public static int GetMask(params string[] names) { int m = 0; foreach (string n in names) m |= 1 << NameToLayer(n); return m; }
    }
}
