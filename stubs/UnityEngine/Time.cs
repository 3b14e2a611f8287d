// Stand-in of the Unity 4 engine (UnityEngine): Time, kept by the stand-in's frame loop.
// Written from the calls in src/, not Unity's code.
namespace UnityEngine
{
    public static class Time
    {
        private const float MaximumDeltaTime = 1f / 3f;
        private static float frameDeltaTime;
        private static float timeScaleValue = 1f;
        private static float frameTime;

        internal static float fixedTime;
        internal static float fixedDeltaTime = 0.02f;
        internal static float levelLoadTime;

        // Inside FixedUpdate, time and deltaTime are those of the fixed step, as in Unity.
        public static float time
        {
            get { return Engine.inFixedUpdate ? fixedTime : frameTime; }
        }

        public static float deltaTime
        {
            get { return Engine.inFixedUpdate ? fixedDeltaTime : frameDeltaTime; }
        }

        public static float unscaledDeltaTime { get; private set; }

        public static float timeScale
        {
            get { return timeScaleValue; }
            set { timeScaleValue = value; }
        }

        public static float timeSinceLevelLoad
        {
            get { return time - levelLoadTime; }
        }

        internal static void BeginFrame(float realDelta)
        {
            unscaledDeltaTime = realDelta;
            frameDeltaTime = System.Math.Min(realDelta, MaximumDeltaTime) * timeScaleValue;
            frameTime += frameDeltaTime;
        }
    }
}
