// Stand-in helper (not in Unity): the live colliders with their world boxes, gathered for one physics query or step.
namespace UnityEngine
{
    internal sealed class ColliderSet
    {
        internal Collider[] items = new Collider[64];
        internal Vector3[] min = new Vector3[64];
        internal Vector3[] max = new Vector3[64];
        internal int count;

        // Every enabled collider of an active object (only solid ones if asked).
        internal void Gather(bool solidOnly)
        {
            Clear();
            foreach (Collider c in Object.LiveComponents<Collider>())
            {
                if (!Collider.IsLive(c) || (solidOnly && c.isTrigger))
                {
                    continue;
                }
                if (count == items.Length)
                {
                    System.Array.Resize(ref items, count * 2);
                    System.Array.Resize(ref min, count * 2);
                    System.Array.Resize(ref max, count * 2);
                }
                items[count] = c;
                c.GetBox(out min[count], out max[count]);
                count++;
            }
        }

        internal void Clear()
        {
            System.Array.Clear(items, 0, count);
            count = 0;
        }
    }
}
