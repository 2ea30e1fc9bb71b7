// Stand-in for Unity's Sprite (UnityEngine): a blank image known by its name.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        // Not in Unity (which uses Sprite.Create): a blank sprite for the host's placeholders.
        public Sprite()
        {
        }
    }
}
