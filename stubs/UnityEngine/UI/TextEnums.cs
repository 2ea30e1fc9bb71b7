// Stand-in for Unity's TextAnchor and HorizontalWrapMode (UnityEngine): how a Text would be placed and wrapped.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public enum HorizontalWrapMode
    {
        Overflow
    }
}
