// Stand-in for Unity's Component and Behaviour (UnityEngine): parts of a GameObject; a Behaviour can be enabled and gets the loop's messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public Component[] GetComponents(Type type) => gameObject.GetComponents(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => gameObject.GetComponentsInChildren(includeInactive, result);
    }

    public class Behaviour : Component
    {
        internal bool enabledState = true;

        // Loop state: Awake done, OnEnable sent (and no OnDisable since), Start done.
        internal bool awoken;
        internal bool on;
        internal bool started;
        internal PlayerLoop.Messages messages;

        public bool enabled
        {
            get { return enabledState; }
            set
            {
                if (enabledState != value)
                {
                    enabledState = value;
                    if (value && gameObject.activeHierarchy)
                    {
                        PlayerLoop.Activate(this);
                    }
                    else if (!value)
                    {
                        PlayerLoop.Disable(this);
                    }
                }
            }
        }
    }
}
