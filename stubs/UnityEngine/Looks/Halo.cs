// Stand-in for Unity's Halo (UnityEngine): the glow behaviour found by GetComponent("Halo"); it only keeps enabled.
namespace UnityEngine
{
    public sealed class Halo : Behaviour
    {
    }
}
