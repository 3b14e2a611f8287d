// Stand-in of the Unity 4 engine (UnityEngine): Screen, whose size the Host sets.
// Written from the calls in src/, not Unity's code.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static float dpi { get; internal set; }
        public static int sleepTimeout { get; set; }

        static Screen()
        {
            width = 1280;
            height = 720;
            dpi = 160f;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
