// Stand-in helper (not in Unity): resets the static state of the physics, looks and audio stand-ins between runs.
namespace UnityEngine
{
    internal static class StandInState
    {
        internal static void ResetAll()
        {
            Physics.Reset();
            Camera.Reset();
            AudioListener.Reset();
        }
    }
}
