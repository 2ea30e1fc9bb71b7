// Stand-in for Unity's Font (UnityEngine): a named font; nothing is drawn with it.
namespace UnityEngine
{
    public class Font : Object
    {
        public Font(string name)
        {
            this.name = name;
        }

        public static Font CreateDynamicFontFromOSFont(string fontname, int size)
        {
            return new Font(fontname);
        }

        // No fonts are read from this machine: Unity's built-in Arial stands for them.
        public static string[] GetOSInstalledFontNames()
        {
            return new string[] { "Arial" };
        }
    }
}
