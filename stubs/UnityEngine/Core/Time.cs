// Stand-in for Unity's Time (UnityEngine): frame and fixed-step times of the stand-in's loop (each frame is 0.02 s of real time).
namespace UnityEngine
{
    public static class Time
    {
        internal const float frameSeconds = 0.02f;
        internal static double exactTime;
        internal static bool inFixedStep;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        // Inside FixedUpdate this is the fixed step, as in Unity.
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameSeconds * timeScale;
        public static float unscaledDeltaTime => frameSeconds;
        public static float time => (float)exactTime;
        internal static int frameCount;

        internal static void Reset()
        {
            exactTime = 0;
            inFixedStep = false;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
