// Stand-in for Unity's Application and Debug: Android platform, the data folder (GAME_DATA_DIR), Quit, OpenURL,
// LoadLevel and the log (standard output plus logMessageReceived).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        static string dataPath;

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(dir);
                    dataPath = dir;
                }
                return dataPath;
            }
        }

        internal static void ResetData()
        {
            dataPath = null;
            PlayerPrefs.Forget();
        }

        public static string loadedLevelName { get; internal set; } = "";

        // Takes effect at the end of the frame, as in Unity.
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }

        public static void Quit() { Engine.QuitRequested = true; }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        static bool logging;

        internal static void Log(string message, string stackTrace, LogType type)
        {
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
            Console.WriteLine(prefix + message);
            if (type == LogType.Exception && stackTrace.Length > 0) Console.WriteLine(stackTrace);
            LogCallback cb = logMessageReceived;
            if (cb == null || logging) return;
            logging = true;
            try { cb(message, stackTrace, type); }
            catch (Exception e) { Console.WriteLine("logMessageReceived handler failed: " + e.Message); }
            finally { logging = false; }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message == null ? "Null" : message.ToString(), "", LogType.Log); }

        public static void LogWarning(object message) { Application.Log(message + "", "", LogType.Warning); }

        public static void LogError(object message) { Application.Log(message + "", "", LogType.Error); }

        public static void LogException(Exception exception)
        {
            Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }
    }
}
