// Stand-in for Unity's UI Selectable, Button and Slider (UnityEngine.UI): no pointer here; they keep interactable, value and the click event.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        // The Image the selectable tints: the one on the same object.
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }
}
