// Stand-in for Unity's UI Selectable, Button and Slider (UnityEngine.UI): no pointer here; they keep interactable, value and the click event.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        private bool _interactable = true;
        private Image _image;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        // The Image the selectable tints: the one set, or else the Image on the same object.
        public Image image
        {
            get { return _image != null ? _image : GetComponent<Image>(); }
            set { _image = value; }
        }
    }

    public class Button : Selectable
    {
        private UnityEvent _onClick = new UnityEvent();

        public UnityEvent onClick
        {
            get { return _onClick; }
            set { _onClick = value; }
        }
    }

    public class Slider : Selectable
    {
        private float _value;

        public float value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
