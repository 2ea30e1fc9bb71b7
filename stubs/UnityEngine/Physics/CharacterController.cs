// Stand-in for Unity's CharacterController (UnityEngine): an upright capsule (seen as its box) that Move slides along solid colliders and stands on their tops.
namespace UnityEngine
{
    public class CharacterController : Collider
    {
        private const float Skin = 0.0001f;
        private const float StepOffset = 0.3f;

        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 center { get; set; }

        // True when the last Move ended standing on (or landing on) a solid collider.
        public bool isGrounded { get; private set; }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
            float h = Mathf.Max(height * Mathf.Abs(s.y) * 0.5f, r);
            Vector3 c = t.position + Vector3.Scale(center, s);
            Vector3 e = new Vector3(r, h, r);
            min = c - e;
            max = c + e;
        }

        // Moves by `motion`: sideways one axis at a time (blocked by walls, stepping up low ledges), then up or down
        // until a ceiling or a solid top stops it. Colliders already overlapped at the start never block.
        public void Move(Vector3 motion)
        {
            var solids = new ColliderSet(true);

            Vector3 min, max;
            GetBox(out min, out max);
            Vector3 d = Vector3.zero;
            MoveSideways(solids, min, max, ref d, new Vector3(motion.x, 0f, 0f));
            MoveSideways(solids, min, max, ref d, new Vector3(0f, 0f, motion.z));

            float bottom = min.y + d.y;
            float top = max.y + d.y;
            float dy = motion.y;
            bool grounded = false;
            for (int i = 0; i < solids.count; i++)
            {
                Vector3 bMin = solids.min[i], bMax = solids.max[i];
                if (IsOwn(solids.items[i]) || !OverlapFlat(min + d, max + d, bMin, bMax) || Overlap(min + d, max + d, bMin, bMax))
                {
                    continue;
                }
                if (dy <= 0f && bMax.y <= bottom + Skin && bMax.y >= bottom + dy - Skin)
                {
                    dy = bMax.y - bottom;   // lands on (or stays on) this top
                    grounded = true;
                }
                else if (dy > 0f && bMin.y >= top - Skin && bMin.y < top + dy)
                {
                    dy = bMin.y - top;      // head hits this bottom
                }
            }
            d.y += dy;
            isGrounded = grounded;
            if (d != Vector3.zero)
            {
                transform.position = transform.position + d;
            }
        }

        private void MoveSideways(ColliderSet solids, Vector3 min, Vector3 max, ref Vector3 d, Vector3 step)
        {
            if (step == Vector3.zero)
            {
                return;
            }
            float rise = 0f;
            for (int i = 0; i < solids.count; i++)
            {
                Vector3 bMin = solids.min[i], bMax = solids.max[i];
                if (IsOwn(solids.items[i]) || Overlap(min + d, max + d, bMin, bMax) || !Overlap(min + d + step, max + d + step, bMin, bMax))
                {
                    continue;
                }
                float ledge = bMax.y - (min.y + d.y);
                if (ledge > StepOffset)
                {
                    return;     // a wall: no move along this axis
                }
                rise = Mathf.Max(rise, ledge);
            }
            d += step + new Vector3(0f, rise, 0f);
        }

        // The controller's own object or one of its children.
        private bool IsOwn(Collider c)
        {
            Transform mine = transform;
            for (Transform t = c.transform; !ReferenceEquals(t, null); t = t.parent)
            {
                if (ReferenceEquals(t, mine))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
        {
            return OverlapFlat(aMin, aMax, bMin, bMax) && aMin.y < bMax.y - Skin && aMax.y > bMin.y + Skin;
        }

        private static bool OverlapFlat(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
        {
            return aMin.x < bMax.x - Skin && aMax.x > bMin.x + Skin && aMin.z < bMax.z - Skin && aMax.z > bMin.z + Skin;
        }
    }
}
