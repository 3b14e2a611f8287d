// Stand-in of the Unity 4 engine (UnityEngine): Application, with the level loading of the stand-in's player loop.
// Written from the calls in src/, not Unity's code. OpenURL and Quit are written to the log.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        PS3 = 9,
        XBOX360 = 10,
        Android = 11,
        NaCl = 12,
        LinuxPlayer = 13,
        FlashPlayer = 15,
        MetroPlayerX86 = 18,
        MetroPlayerX64 = 19,
        MetroPlayerARM = 20,
        WP8Player = 21,
        BB10Player = 22,
        TizenPlayer = 23,
        PSP2 = 24,
        PS4 = 25,
        PSMPlayer = 26,
        XboxOne = 27,
        SamsungTVPlayer = 28,
        WiiPlayer = 30
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback logCallback;

        public static RuntimePlatform platform { get; internal set; }
        public static string persistentDataPath { get; internal set; }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; }
        internal static bool quitRequested;

        static Application()
        {
            // Fixed to LinuxPlayer on any machine, whereas Unity reports the platform the player
            // actually runs on.
            platform = RuntimePlatform.LinuxPlayer;
            persistentDataPath = System.IO.Path.GetFullPath("data");
            loadedLevel = -1;
            loadedLevelName = "";
        }

        public static bool isPlaying
        {
            // Always true here; Unity returns false in the editor outside play mode.
            get { return true; }
        }

        public static void LoadLevel(string name)
        {
            Engine.RequestLoad(name, -1);
        }

        public static void LoadLevel(int index)
        {
            Engine.RequestLoad(null, index);
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }
    }
}
