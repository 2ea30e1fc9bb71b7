// Stand-in for Unity's Screen, QualitySettings and RenderSettings (UnityEngine): a fixed 1920x1080 screen and settings kept as values.
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        LandscapeLeft = 3
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, whatever the window, unlike Unity, which reports the
        /// real screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    public static class QualitySettings
    {
        public static float lodBias = 1f;
        public static int masterTextureLimit;

        internal static void Reset()
        {
            lodBias = 1f;
            masterTextureLimit = 0;
        }
    }

    public static class RenderSettings
    {
        public static float fogStartDistance;
        public static float fogEndDistance = 300f;

        internal static void Reset()
        {
            fogStartDistance = 0f;
            fogEndDistance = 300f;
        }
    }
}
