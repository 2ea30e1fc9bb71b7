// Stand-in helper (not in Unity): the live colliders with their world boxes, gathered for one physics query or step.
using System.Collections.Generic;

namespace UnityEngine
{
    internal sealed class ColliderSet
    {
        internal readonly List<Collider> items = new List<Collider>();
        internal readonly List<Vector3> min = new List<Vector3>();
        internal readonly List<Vector3> max = new List<Vector3>();
        internal int count => items.Count;

        // Every enabled collider of an active object (only solid ones if asked).
        internal ColliderSet(bool solidOnly)
        {
            foreach (Collider c in Object.LiveComponents<Collider>())
            {
                if (Collider.IsLive(c) && !(solidOnly && c.isTrigger))
                {
                    c.GetBox(out Vector3 a, out Vector3 b);
                    items.Add(c);
                    min.Add(a);
                    max.Add(b);
                }
            }
        }
    }
}
