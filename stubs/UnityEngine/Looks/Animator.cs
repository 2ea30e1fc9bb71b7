// Stand-in for Unity's Animator (UnityEngine): no state machine runs; it keeps the parameters set on it and its speed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        // Also tells whether a trigger is set, as in Unity.
        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool b) && b;
        }

        // Nothing reads a float parameter back here.
        public void SetFloat(string name, float value)
        {
        }

        // Nothing consumes a trigger here, so it stays set.
        public void SetTrigger(string name)
        {
            bools[name] = true;
        }
    }
}
