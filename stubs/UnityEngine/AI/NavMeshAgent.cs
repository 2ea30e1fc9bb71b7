// Stand-in for Unity's NavMeshAgent (UnityEngine.AI): walks its path's corners at `speed` each frame and stops within stoppingDistance of the end.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        // How far from the ground a target may be (Unity's default agent height).
        private const float TargetSearch = 2f;

        private Vector3[] _path;
        private int _next;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public Vector3 velocity { get; private set; }

        // Distance left along the path to its end.
        public float remainingDistance { get; private set; }

        public bool hasPath => _path != null;

        // Paths are computed at once here.
        public bool pathPending => false;

        // A straight line from the agent to the ground point under (or near) targetPosition; none when the
        // target is off the ground, as Unity finds no path to a point far from its NavMesh.
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (!NavMesh.SamplePosition(targetPosition, out NavMeshHit hit, TargetSearch, NavMesh.AllAreas))
            {
                path.corners = null;
                return false;
            }
            path.corners = new Vector3[] { transform.position, hit.position };
            return true;
        }

        public bool SetPath(NavMeshPath path)
        {
            if (path.corners == null)
            {
                ResetPath();
                return false;
            }
            _path = path.corners;
            _next = 0;
            remainingDistance = Remaining(transform.position);
            return true;
        }

        public void ResetPath()
        {
            _path = null;
            remainingDistance = 0f;
            velocity = Vector3.zero;
        }

        private float Remaining(Vector3 from)
        {
            float sum = 0f;
            for (int i = _next; i < _path.Length; i++)
            {
                sum += (_path[i] - from).magnitude;
                from = _path[i];
            }
            return sum;
        }

        private void Update()
        {
            if (_path == null)
            {
                return;
            }
            float dt = Time.deltaTime;
            Vector3 start = transform.position;
            Vector3 pos = start;
            float travel = Mathf.Min(speed * dt, remainingDistance - stoppingDistance);
            while (travel > 0f && _next < _path.Length)
            {
                Vector3 to = _path[_next] - pos;
                float d = to.magnitude;
                if (d <= travel)
                {
                    pos = _path[_next];
                    travel -= d;
                    _next++;
                }
                else
                {
                    pos += to * (travel / d);
                    travel = 0f;
                }
            }
            if (pos != start)
            {
                transform.position = pos;
                Vector3 flat = new Vector3(pos.x - start.x, 0f, pos.z - start.z);
                if (flat.magnitude > 1e-5f)
                {
                    transform.forward = flat;
                }
            }
            velocity = dt > 0f ? (pos - start) / dt : Vector3.zero;
            remainingDistance = Remaining(pos);
            if (remainingDistance <= stoppingDistance + 1e-4f)
            {
                _path = null;
                velocity = Vector3.zero;
            }
        }

        private void OnDisable()
        {
            ResetPath();
        }
    }
}
