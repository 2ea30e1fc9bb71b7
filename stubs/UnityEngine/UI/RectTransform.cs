// Stand-in for Unity's RectTransform (UnityEngine): a Transform that also keeps anchors and pivot; anchoredPosition is read as the local x, y.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 pivot { get; set; }

        // With no parent rectangle to measure, the anchors' reference point is taken as the parent's origin.
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
