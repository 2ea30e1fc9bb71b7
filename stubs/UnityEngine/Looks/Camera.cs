// Stand-in for Unity's Camera (UnityEngine): renders nothing; finds the main camera and projects world points onto the screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Fixed at 60 degrees here; Unity uses the camera's fieldOfView, which scripts can change.
        /// </summary>
        private const float FieldOfView = 60f;

        private static Camera cachedMain;

        // The first active, enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                if (IsMain(cachedMain))
                {
                    return cachedMain;
                }
                cachedMain = null;
                foreach (Camera c in Object.LiveComponents<Camera>())
                {
                    if (IsMain(c))
                    {
                        cachedMain = c;
                        break;
                    }
                }
                return cachedMain;
            }
        }

        private static bool IsMain(Camera c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera";
        }

        // Pixels from the bottom-left of the screen, and z the depth in front of the camera (a plain perspective).
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float depth = Mathf.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            float focal = Screen.height * 0.5f / (float)System.Math.Tan(FieldOfView * 0.5f * System.Math.PI / 180.0);
            return new Vector3(Screen.width * 0.5f + local.x / depth * focal,
                Screen.height * 0.5f + local.y / depth * focal, local.z);
        }

        internal static void Reset()
        {
            cachedMain = null;
        }
    }
}
