// Stand-in for Unity's Application (UnityEngine): this machine's data folder, platform and version, and Quit (which the host carries out).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        LinuxPlayer = 13
    }

    public static class Application
    {
        // Env SQUIRREL_DATA_PATH if set, else <LocalApplicationData>/SquirrelGame; created; ends with '/'.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("SQUIRREL_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SquirrelGame");
                }
                Directory.CreateDirectory(path);
                return path.EndsWith("/") ? path : path + "/";
            }
        }

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string unityVersion => "stand-in";
        public static string version => "1.0";

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }
    }
}
