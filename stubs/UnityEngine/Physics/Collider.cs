// Stand-in for Unity's Collider (UnityEngine): base of the box and character colliders; each gives the physics stand-in an axis-aligned box.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The world-space axis-aligned box this collider occupies now.
        internal abstract void GetBox(out Vector3 min, out Vector3 max);

        // Enabled, on an active object, and not destroyed: the only colliders physics sees.
        internal static bool IsLive(Collider c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }
    }
}
