// Stand-in for Unity's WWW (UnityEngine): there is no network here, so every request is done at once with an error.
using System.Collections;

namespace UnityEngine
{
    public class WWW : IEnumerator
    {
        private readonly string _url;

        public WWW(string url)
        {
            _url = url;
        }

        public string error
        {
            get { return "No network in this stand-in: cannot load " + _url; }
        }

        public Texture2D texture
        {
            get { return null; }
        }

        // Yielded from a coroutine it waits no frame: it is already done.
        object IEnumerator.Current
        {
            get { return null; }
        }

        bool IEnumerator.MoveNext()
        {
            return false;
        }

        void IEnumerator.Reset()
        {
        }
    }
}
