// Engine stand-in: Application. The platform is Android; paths are folders under the working directory,
// or under $ROBOCON_DATA when it is set.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum SystemLanguage { English = 10, Japanese = 22, Unknown = 42 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            var handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }

        static string DataRoot
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("ROBOCON_DATA");
                return string.IsNullOrEmpty(root) ? Path.Combine(Directory.GetCurrentDirectory(), "robocon-data") : root;
            }
        }

        static string Folder(string name)
        {
            var path = Path.Combine(DataRoot, name);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// These values are fixed. Unity reports the real platform and editor state, and its
        /// isPlaying is false outside play mode.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static string persistentDataPath { get { return Folder("persistent"); } }
        public static string temporaryCachePath { get { return Folder("cache"); } }
        public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }
        public static string dataPath { get { return Folder("data"); } }
        /// <summary>
        /// Settable here, while Unity's Application.version is read-only.
        /// </summary>
        public static string version { get; set; } = "1.0.0";
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static string productName { get { return "Robocon"; } }
        public static string identifier { get { return "com.bridafen.robocon"; } }
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Also fixed; Unity reports the device's actual reachability and language.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        /// <summary>The host ends its loop when the game quits.</summary>
        public static void Quit() { Engine.QuitRequested = true; }

        /// <summary>
        /// Only logs the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }
}
