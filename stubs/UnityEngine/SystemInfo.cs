// Stand-in of the Unity 4 engine (UnityEngine): SystemInfo. This machine has no gyroscope.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static bool supportsGyroscope
        {
            get { return false; }
        }
    }
}
