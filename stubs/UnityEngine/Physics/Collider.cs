// Stand-in for Unity's Collider (UnityEngine): base of the box and character colliders; each gives the physics stand-in an axis-aligned box.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        private bool _enabled = true;
        private bool _isTrigger;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool isTrigger
        {
            get { return _isTrigger; }
            set { _isTrigger = value; }
        }

        // The world-space axis-aligned box this collider occupies now.
        internal abstract void GetBox(out Vector3 min, out Vector3 max);

        // Enabled, on an active object, and not destroyed: the only colliders physics sees.
        internal static bool IsLive(Collider c)
        {
            return c != null && c._enabled && c.gameObject.activeInHierarchy;
        }
    }
}
