// Stand-in for Unity's Texture and Texture2D (UnityEngine): blank images; nothing reads their size here.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Size is dropped, unlike Unity.
        /// </summary>
        public Texture2D(int width, int height)
        {
        }
    }
}
