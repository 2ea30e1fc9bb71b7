// Stand-in for Unity's UI Graphic, Text, Image and RawImage (UnityEngine.UI): nothing is drawn; they keep what they would show.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        private Color _color = Color.white;

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        // As in Unity, where a Graphic requires one, the object's Transform becomes a RectTransform.
        public RectTransform rectTransform
        {
            get
            {
                RectTransform rt = transform as RectTransform;
                return rt != null ? rt : gameObject.AddComponent<RectTransform>();
            }
        }
    }

    public class Text : Graphic
    {
        private string _text = "";
        private int _fontSize = 14;
        private Font _font;
        private TextAnchor _alignment = TextAnchor.UpperLeft;
        private HorizontalWrapMode _horizontalOverflow = HorizontalWrapMode.Wrap;

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public int fontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        public Font font
        {
            get { return _font; }
            set { _font = value; }
        }

        public TextAnchor alignment
        {
            get { return _alignment; }
            set { _alignment = value; }
        }

        public HorizontalWrapMode horizontalOverflow
        {
            get { return _horizontalOverflow; }
            set { _horizontalOverflow = value; }
        }
    }

    public class Image : Graphic
    {
        private Sprite _sprite;
        private float _fillAmount = 1f;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : Graphic
    {
        private Texture _texture;

        public Texture texture
        {
            get { return _texture; }
            set { _texture = value; }
        }

        // Sizes the rectangle to the texture's pixels.
        public void SetNativeSize()
        {
            if (_texture != null)
            {
                rectTransform.sizeDelta = new Vector2(_texture.width, _texture.height);
            }
        }
    }
}
