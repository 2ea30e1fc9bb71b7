// Stand-in for Unity's CanvasScaler (UnityEngine.UI): keeps the reference resolution the UI would be scaled for.
namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
    }
}
