// Stand-in for Unity's NavMeshHit (UnityEngine.AI): the point NavMesh.SamplePosition found.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        private Vector3 _position;

        internal NavMeshHit(Vector3 position)
        {
            _position = position;
        }

        public Vector3 position
        {
            get { return _position; }
        }
    }
}
