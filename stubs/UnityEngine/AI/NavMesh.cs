// Stand-in for Unity's NavMesh (UnityEngine.AI): the walkable surface is the tops of the solid box colliders on the ground layer (8).
namespace UnityEngine.AI
{
    public static class NavMesh
    {
        public const int AllAreas = -1;

        private const int GroundLayer = 8;

        // The nearest point of a ground top to sourcePosition, if one lies within maxDistance.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            var set = new ColliderSet(true);
            float best = maxDistance;
            bool found = false;
            for (int i = 0; i < set.count; i++)
            {
                if (!(set.items[i] is BoxCollider) || set.items[i].gameObject.layer != GroundLayer)
                {
                    continue;
                }
                Vector3 a = set.min[i], b = set.max[i];
                Vector3 q = new Vector3(Mathf.Clamp(sourcePosition.x, a.x, b.x), b.y, Mathf.Clamp(sourcePosition.z, a.z, b.z));
                float distance = (q - sourcePosition).magnitude;
                if (distance <= best)
                {
                    best = distance;
                    hit = new NavMeshHit(q);
                    found = true;
                }
            }
            return found;
        }
    }
}
