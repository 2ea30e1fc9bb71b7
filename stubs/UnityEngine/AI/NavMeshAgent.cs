// Stand-in for Unity's NavMeshAgent (UnityEngine.AI): walks its path's corners at `speed` each frame and stops within stoppingDistance of the end.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        // How far from the ground a target may be (Unity's default agent height).
        private const float TargetSearch = 2f;

        private float _speed = 3.5f;
        private float _stoppingDistance;
        private Vector3 _velocity = Vector3.zero;
        private float _remainingDistance;
        private Vector3[] _path;
        private int _next;

        public float speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        public float stoppingDistance
        {
            get { return _stoppingDistance; }
            set { _stoppingDistance = value; }
        }

        public Vector3 velocity
        {
            get { return _velocity; }
        }

        // Distance left along the path to its end.
        public float remainingDistance
        {
            get { return _remainingDistance; }
        }

        public bool hasPath
        {
            get { return _path != null; }
        }

        // Paths are computed at once here.
        public bool pathPending
        {
            get { return false; }
        }

        // A straight line from the agent to the ground point under (or near) targetPosition; none when the
        // target is off the ground, as Unity finds no path to a point far from its NavMesh.
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            NavMeshHit hit;
            if (!NavMesh.SamplePosition(targetPosition, out hit, TargetSearch, NavMesh.AllAreas))
            {
                path.Set(new Vector3[0], NavMeshPathStatus.PathInvalid);
                return false;
            }
            path.Set(new Vector3[] { transform.position, hit.position }, NavMeshPathStatus.PathComplete);
            return true;
        }

        public bool SetPath(NavMeshPath path)
        {
            Vector3[] corners = path.corners;
            if (path.status == NavMeshPathStatus.PathInvalid || corners.Length == 0)
            {
                ResetPath();
                return false;
            }
            _path = corners;
            _next = 0;
            _remainingDistance = Remaining(transform.position);
            return true;
        }

        public void ResetPath()
        {
            _path = null;
            _remainingDistance = 0f;
            _velocity = Vector3.zero;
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
            float travel = Mathf.Min(_speed * dt, _remainingDistance - _stoppingDistance);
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
            _velocity = dt > 0f ? (pos - start) / dt : Vector3.zero;
            _remainingDistance = Remaining(pos);
            if (_remainingDistance <= _stoppingDistance + 1e-4f)
            {
                _path = null;
                _velocity = Vector3.zero;
            }
        }

        private void OnDisable()
        {
            ResetPath();
        }
    }
}
