// Stand-in for Unity's Halo (UnityEngine): the glow behaviour found by GetComponent("Halo"); it only keeps enabled.
// Internal as in Unity, so scripts reach it only by name; the host places it in its scenes.
namespace UnityEngine
{
    internal sealed class Halo : Behaviour
    {
    }
}
