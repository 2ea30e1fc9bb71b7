// Stand-in for Unity's BoxCollider (UnityEngine): a box of `size` around `center` in local space, seen by physics as the world box enclosing it.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Quaternion q = t.rotation;
            Vector3 s = t.lossyScale;
            Vector3 size = this.size, center = this.center;
            float hx = Mathf.Abs(size.x * s.x) * 0.5f;
            float hy = Mathf.Abs(size.y * s.y) * 0.5f;
            float hz = Mathf.Abs(size.z * s.z) * 0.5f;
            float lx = center.x * s.x, ly = center.y * s.y, lz = center.z * s.z;
            // Columns of the rotation matrix: the box's right (r), up (u) and forward (f) axes in the world.
            float r0 = 1f - 2f * (q.y * q.y + q.z * q.z), r1 = 2f * (q.x * q.y + q.w * q.z), r2 = 2f * (q.x * q.z - q.w * q.y);
            float u0 = 2f * (q.x * q.y - q.w * q.z), u1 = 1f - 2f * (q.x * q.x + q.z * q.z), u2 = 2f * (q.y * q.z + q.w * q.x);
            float f0 = 2f * (q.x * q.z + q.w * q.y), f1 = 2f * (q.y * q.z - q.w * q.x), f2 = 1f - 2f * (q.x * q.x + q.y * q.y);
            Vector3 c = t.position + new Vector3(r0 * lx + u0 * ly + f0 * lz, r1 * lx + u1 * ly + f1 * lz, r2 * lx + u2 * ly + f2 * lz);
            // Extents of the rotated box along the world axes.
            Vector3 e = new Vector3(
                Mathf.Abs(r0) * hx + Mathf.Abs(u0) * hy + Mathf.Abs(f0) * hz,
                Mathf.Abs(r1) * hx + Mathf.Abs(u1) * hy + Mathf.Abs(f1) * hz,
                Mathf.Abs(r2) * hx + Mathf.Abs(u2) * hy + Mathf.Abs(f2) * hz);
            min = c - e;
            max = c + e;
        }
    }
}
