// Stand-in for Unity's Texture and Texture2D (UnityEngine): blank images that only know their size.
namespace UnityEngine
{
    public class Texture : Object
    {
        private int _width;
        private int _height;

        protected Texture(int width, int height)
        {
            _width = width;
            _height = height;
        }

        public int width
        {
            get { return _width; }
        }

        public int height
        {
            get { return _height; }
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height)
        {
        }
    }
}
