// Stand-in for Unity's UI Selectable, Button and Slider (UnityEngine.UI): no pointer here; they keep interactable, value and the click and value events.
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
        private float current;

        // Raised when value changes (not when it is set to what it holds), as in Unity.
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        // Kept in the slider's default range, 0 to 1.
        public float value
        {
            get { return current; }
            set
            {
                // Always 0 to 1; Unity clamps to its minValue and maxValue.
                value = Mathf.Clamp01(value);
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
