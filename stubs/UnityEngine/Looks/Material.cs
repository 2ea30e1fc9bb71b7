// Stand-in for Unity's Material (UnityEngine): keeps the floats set on it; textures and their scale are taken, but nothing reads them here.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        // Not in Unity (which takes a Shader): a blank material for the host's placeholders, so internal.
        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
        }

        public Texture mainTexture { get; set; }
        public Vector2 mainTextureScale { get; set; }

        /// <summary>
        /// Stores nothing, unlike Unity, which sets the named texture.
        /// </summary>
        public void SetTexture(string name, Texture value)
        {
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float f) ? f : 0f;
        }
    }
}
