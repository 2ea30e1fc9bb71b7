// Stand-in helper (not in Unity): resets the static state of the physics, looks, audio, quality/render settings and service stand-ins between runs.
namespace UnityEngine
{
    internal static class StandInState
    {
        internal static void ResetAll()
        {
            Physics.Reset();
            Camera.Reset();
            AudioListener.Reset();
            QualitySettings.Reset();
            RenderSettings.Reset();
            Social.ResetForTest();
            UnityEngine.Analytics.Analytics.ResetForTest();
            UnityEngine.Purchasing.UnityPurchasing.ResetForTest();
            CallAndroidHelper.ResetForTest();
        }
    }
}
