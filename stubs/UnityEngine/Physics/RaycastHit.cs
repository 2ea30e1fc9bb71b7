// Stand-in for Unity's RaycastHit (UnityEngine): where a ray met a collider's box.
namespace UnityEngine
{
    public struct RaycastHit
    {
        private Vector3 _point;
        private Vector3 _normal;
        private float _distance;
        private Collider _collider;

        internal RaycastHit(Vector3 point, Vector3 normal, float distance, Collider collider)
        {
            _point = point;
            _normal = normal;
            _distance = distance;
            _collider = collider;
        }

        public Vector3 point
        {
            get { return _point; }
        }

        public Vector3 normal
        {
            get { return _normal; }
        }

        public float distance
        {
            get { return _distance; }
        }

        public Collider collider
        {
            get { return _collider; }
        }

        public Transform transform
        {
            get { return _collider != null ? _collider.transform : null; }
        }
    }
}
