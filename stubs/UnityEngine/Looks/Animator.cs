// Stand-in for Unity's Animator (UnityEngine): no state machine runs; it keeps the parameters set on it and its speed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private float _speed = 1f;

        public float speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        // Also tells whether a trigger is set, as in Unity.
        public bool GetBool(string name)
        {
            bool b;
            return bools.TryGetValue(name, out b) && b;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float f;
            return floats.TryGetValue(name, out f) ? f : 0f;
        }

        // Nothing consumes a trigger here, so it stays set until ResetTrigger.
        public void SetTrigger(string name)
        {
            bools[name] = true;
        }

        public void ResetTrigger(string name)
        {
            bools[name] = false;
        }
    }
}
