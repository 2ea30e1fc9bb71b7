// Stand-in for Unity's Physics (UnityEngine): raycasts and box overlaps against the colliders' world boxes, and trigger enter/stay/exit messages each fixed step.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        // Trigger pairs overlapping at the last step.
        private static HashSet<Pair> touching = new HashSet<Pair>(new PairComparer());

        // Every hit of the ray within maxDistance (unsorted, as in Unity); a collider holding the origin is not hit.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
        {
            float length = direction.magnitude;
            if (length < 1e-6f)
            {
                return new RaycastHit[0];
            }
            Vector3 dir = direction / length;
            var hits = new List<RaycastHit>();
            var set = new ColliderSet(false);
            for (int i = 0; i < set.count; i++)
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                Vector3 a = set.min[i], b = set.max[i];
                if (!Slab(origin.x, dir.x, a.x, b.x, 0, ref near, ref far, ref axis)
                    || !Slab(origin.y, dir.y, a.y, b.y, 1, ref near, ref far, ref axis)
                    || !Slab(origin.z, dir.z, a.z, b.z, 2, ref near, ref far, ref axis))
                {
                    continue;
                }
                if (near < 0f || near > maxDistance || axis < 0)
                {
                    continue;
                }
                Vector3 normal = axis == 0 ? new Vector3(dir.x > 0f ? -1f : 1f, 0f, 0f)
                    : axis == 1 ? new Vector3(0f, dir.y > 0f ? -1f : 1f, 0f)
                    : new Vector3(0f, 0f, dir.z > 0f ? -1f : 1f);
                hits.Add(new RaycastHit(origin + dir * near, normal, near, set.items[i]));
            }
            return hits.ToArray();
        }

        // Narrows [near, far] to where the ray is between the box's two planes on one axis; false if it never is.
        private static bool Slab(float o, float d, float a, float b, int index, ref float near, ref float far, ref int axis)
        {
            if (d > -1e-9f && d < 1e-9f)
            {
                return o >= a && o <= b;
            }
            float t1 = (a - o) / d;
            float t2 = (b - o) / d;
            if (t1 > t2)
            {
                float t = t1;
                t1 = t2;
                t2 = t;
            }
            if (t1 > near)
            {
                near = t1;
                axis = index;
            }
            if (t2 < far)
            {
                far = t2;
            }
            return near <= far;
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents)
        {
            Vector3 a = center - halfExtents, b = center + halfExtents;
            var result = new List<Collider>();
            var set = new ColliderSet(false);
            for (int i = 0; i < set.count; i++)
            {
                if (Touch(a, b, set.min[i], set.max[i]))
                {
                    result.Add(set.items[i]);
                }
            }
            return result.ToArray();
        }

        private static bool Touch(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
        {
            return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y
                && aMin.z <= bMax.z && aMax.z >= bMin.z;
        }

        // Once per fixed step: OnTriggerEnter/Stay/Exit(other) to both objects of every overlapping pair where one
        // collider is a trigger (colliders on the same object are not paired). A pair whose collider was disabled,
        // deactivated or destroyed is dropped without OnTriggerExit, as in Unity.
        internal static void Simulate()
        {
            var set = new ColliderSet(false);
            var found = new HashSet<Pair>(new PairComparer());
            var events = new List<(Pair pair, string message)>();
            for (int i = 0; i < set.count; i++)
            {
                Collider a = set.items[i];
                for (int j = i + 1; j < set.count; j++)
                {
                    Collider b = set.items[j];
                    if ((!a.isTrigger && !b.isTrigger) || !Touch(set.min[i], set.max[i], set.min[j], set.max[j])
                        || ReferenceEquals(a.gameObject, b.gameObject))
                    {
                        continue;
                    }
                    Pair p = new Pair(a, b);
                    found.Add(p);
                    events.Add((p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter"));
                }
            }
            foreach (Pair p in touching)
            {
                if (!found.Contains(p) && Collider.IsLive(p.a) && Collider.IsLive(p.b))
                {
                    events.Add((p, "OnTriggerExit"));
                }
            }
            touching = found;

            // Sent once all pairs are known, so handlers may move, disable or query colliders freely.
            foreach ((Pair p, string message) in events)
            {
                Send(p.a, p.b, message);
                Send(p.b, p.a, message);
            }
        }

        private static void Send(Collider to, Collider other, string message)
        {
            if (to != null && to.gameObject.activeInHierarchy)
            {
                to.gameObject.SendMessageInternal(message, other);
            }
        }

        internal static void Reset()
        {
            touching.Clear();
        }

        private struct Pair
        {
            public readonly Collider a;
            public readonly Collider b;

            public Pair(Collider a, Collider b)
            {
                this.a = a;
                this.b = b;
            }
        }

        // A pair is the same whichever collider comes first.
        private sealed class PairComparer : IEqualityComparer<Pair>
        {
            public bool Equals(Pair x, Pair y)
            {
                return (ReferenceEquals(x.a, y.a) && ReferenceEquals(x.b, y.b))
                    || (ReferenceEquals(x.a, y.b) && ReferenceEquals(x.b, y.a));
            }

            public int GetHashCode(Pair p)
            {
                return RuntimeHelpers.GetHashCode(p.a) ^ RuntimeHelpers.GetHashCode(p.b);
            }
        }
    }
}
