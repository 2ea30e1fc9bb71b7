// Stand-in for Unity's NavMeshHit (UnityEngine.AI): the point NavMesh.SamplePosition found.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        internal NavMeshHit(Vector3 position)
        {
            this.position = position;
        }

        public Vector3 position { get; }
    }
}
