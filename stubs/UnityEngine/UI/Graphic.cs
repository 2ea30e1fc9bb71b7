// Stand-in for Unity's UI Graphic, Text, Image and RawImage (UnityEngine.UI): nothing is drawn; they keep what they would show.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        // Adding a Graphic made the object's Transform a RectTransform (GameObject.AddComponent).
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; }
        public Font font { get; set; }
        public TextAnchor alignment { get; set; }
        public HorizontalWrapMode horizontalOverflow { get; set; }
    }

    public class Image : Graphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }

        // Would size the rectangle to the texture's pixels: nothing reads a size here.
        public void SetNativeSize()
        {
        }
    }
}
