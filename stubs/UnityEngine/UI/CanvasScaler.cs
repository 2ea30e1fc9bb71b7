// Stand-in for Unity's CanvasScaler (UnityEngine.UI): keeps the reference resolution the UI would be scaled for.
namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
        private Vector2 _referenceResolution = new Vector2(800f, 600f);

        public Vector2 referenceResolution
        {
            get { return _referenceResolution; }
            set { _referenceResolution = value; }
        }
    }
}
