// Stand-in for Unity's Resources (UnityEngine): finds every live object of a type, active or not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        // The array's element type is the type asked for, so `as GameObject[]` works as in Unity.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
            }
            foreach (Component c in PlayerLoop.components)
            {
                if (type.IsInstanceOfType(c))
                {
                    found.Add(c);
                }
            }
            var result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }
    }
}
