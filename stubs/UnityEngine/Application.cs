// Stand-in for UnityEngine.Application, SystemInfo and the platform enums. Paths default under the working directory.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        public static event Action<bool> focusChanged;

        // Set by the host (Player) before running; Unity reads them from the build.
        public static string version { get; set; } = "1.0.0";
        public static string productName { get; set; } = "NorvaBex";
        public static string companyName { get; set; } = "NorvaBex";
        public static string identifier { get; set; } = "com.norvabex.game";
        public static string unityVersion => "2019.4.0f1";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor => platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static bool isPlaying => true;
        public static bool isFocused => true;
        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static string absoluteURL => "";

        // <working dir>/Assets is the data folder; persistent data under <working dir>/PersistentData
        // unless NORVABEX_PERSISTENT names another folder.
        static string _dataPath, _persistent;
        public static string dataPath { get { return _dataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets").Replace('\\', '/'); } set { _dataPath = value; } }
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        public static string temporaryCachePath => Path.Combine(Path.GetTempPath(), productName).Replace('\\', '/');
        public static string persistentDataPath
        {
            get
            {
                string p = _persistent ?? Environment.GetEnvironmentVariable("NORVABEX_PERSISTENT") ?? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                Directory.CreateDirectory(p);
                return p.Replace('\\', '/').TrimEnd('/');
            }
            set { _persistent = value; }
        }

        public static void Quit() { Quit(0); }
        public static void Quit(int exitCode)
        {
            Debug.Log("Application.Quit(" + exitCode + ")");
            if (!EngineLoop.QuitRequested) quitting?.Invoke();
            EngineLoop.QuitRequested = true;
        }
        // no browser here: the URL is logged
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        public static bool CanStreamedLevelBeLoaded(string levelName) => true;

        internal static void Raise(string condition, string stackTrace, LogType type)
        {
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
            if (logMessageReceived == null) return;
            if (EngineLoop.IsMainThread) logMessageReceived(condition, stackTrace, type);
            else EngineLoop.Post(() => logMessageReceived?.Invoke(condition, stackTrace, type));
        }

        internal static void ResetState()
        {
            logMessageReceived = null;
            logMessageReceivedThreaded = null;
            quitting = null;
            focusChanged = null;
            targetFrameRate = -1;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    public static class SystemInfo
    {
        static string _id;
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "PC";
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static int systemMemorySize => 4096;
        public static int graphicsMemorySize => 1024;
        public static int processorCount => Environment.ProcessorCount;
        public static string processorType => "CPU";
        public static string graphicsDeviceName => "Null Device";
        public static int maxTextureSize => 8192;
        public static bool supportsGyroscope => false;
        // a stable id for this device, kept in the persistent data folder
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (_id != null) return _id;
                string f = Path.Combine(Application.persistentDataPath, "device_id");
                if (File.Exists(f)) _id = File.ReadAllText(f).Trim();
                if (string.IsNullOrEmpty(_id))
                {
                    _id = Guid.NewGuid().ToString("N");
                    File.WriteAllText(f, _id);
                }
                return _id;
            }
        }
    }
}
