// Stands in for Unity's UnityEngine.Application: scene loading, quitting and the data folder.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        internal static string levelName = "";

        public static string loadedLevelName { get { return levelName; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        // UNITY_DATA_PATH when set, else ~/.local/share/runner-game; created on use.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "runner-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // Loaded at the end of the current frame (at once outside a frame).
        public static void LoadLevel(string name) { Engine.QueueLoad(name, new AsyncOperation()); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            op.done = false;
            Engine.QueueLoad(name, op);
            return op;
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static void Quit()
        {
            Engine.QuitRequested = true;
            Engine.SendAll("OnApplicationQuit");
        }
    }
}
