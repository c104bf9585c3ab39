// Stand-in for UnityEngine.Application, SystemInfo and the platform enums. Paths default under the working directory.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        // Set by the host (Player) before running; Unity reads them from the build.
        public static string version { get; set; } = "1.0.0";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// isPlaying is fixed at true in this stub, while in Unity it is false in the Editor
        /// outside Play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        // <working dir>/Assets is the data folder; persistent data under <working dir>/PersistentData
        // unless NORVABEX_PERSISTENT names another folder.
        static string _dataPath, _persistent;
        public static string dataPath { get { return _dataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets").Replace('\\', '/'); } set { _dataPath = value; } }
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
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
        /// <summary>
        /// In Unity this call shuts the player down; this stub only logs the exit code and sets
        /// EngineLoop.QuitRequested, so code after the call still runs.
        /// </summary>
        public static void Quit(int exitCode)
        {
            Debug.Log("Application.Quit(" + exitCode + ")");
            EngineLoop.QuitRequested = true;
        }
        // no browser here: the URL is logged
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        internal static bool HasListeners => logMessageReceived != null;
        internal static void Raise(string condition, string stackTrace, LogType type)
        {
            if (logMessageReceived == null) return;
            if (EngineLoop.IsMainThread) logMessageReceived(condition, stackTrace, type);
            else EngineLoop.Post(() => logMessageReceived?.Invoke(condition, stackTrace, type));
        }

        internal static void ResetState()
        {
            logMessageReceived = null;
            targetFrameRate = -1;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    public static class SystemInfo
    {
        static string _id;
        public static string deviceName => Environment.MachineName;
        // a stable id for this device, kept in the persistent data folder
        public static string deviceUniqueIdentifier
        {
            get
            {
                // Unity derives this id from the device; here it is a random 32-digit hex GUID
                // written once to device_id, so deleting that file or pointing NORVABEX_PERSISTENT
                // at another folder gives a new id.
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
