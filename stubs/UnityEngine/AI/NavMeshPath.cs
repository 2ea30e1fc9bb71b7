// Stand-in for Unity's NavMeshPath (UnityEngine.AI): the corners NavMeshAgent.CalculatePath found (a straight line here).
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }

    public sealed class NavMeshPath
    {
        private Vector3[] _corners = new Vector3[0];
        private NavMeshPathStatus _status = NavMeshPathStatus.PathInvalid;

        public Vector3[] corners
        {
            get { return (Vector3[])_corners.Clone(); }
        }

        public NavMeshPathStatus status
        {
            get { return _status; }
        }

        internal void Set(Vector3[] points, NavMeshPathStatus status)
        {
            _corners = points;
            _status = status;
        }
    }
}
