// Stand-in for Unity's NavMeshPath (UnityEngine.AI): the corners NavMeshAgent.CalculatePath found (a straight line here).
namespace UnityEngine.AI
{
    public sealed class NavMeshPath
    {
        // Null when CalculatePath found no path.
        internal Vector3[] corners;
    }
}
