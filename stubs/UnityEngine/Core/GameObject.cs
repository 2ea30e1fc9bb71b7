// Stand-in for Unity's GameObject (UnityEngine): name, tag, layer, active state in the hierarchy, components, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool activeSelfState;

        // Cached activeInHierarchy, kept up to date by SetActive and SetParent.
        internal bool activeHierarchy;

        public int layer;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
            activeHierarchy = true;
        }

        // An object that is not yet active in the hierarchy (Instantiate activates it when its copy is complete).
        internal GameObject(string name, bool activeSelf)
        {
            this.name = name;
            activeSelfState = activeSelf;
            AttachComponent(new Transform());
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfState;
        public bool activeInHierarchy => activeHierarchy;

        public void SetActive(bool value)
        {
            if (activeSelfState != value)
            {
                activeSelfState = value;
                RefreshActive();
            }
        }

        // Recomputes activeInHierarchy for this object and its children, then sends Awake/OnEnable or OnDisable.
        internal void RefreshActive()
        {
            var changed = new List<GameObject>();
            UpdateActiveFlags(changed);
            foreach (GameObject go in changed)
            {
                if (go.activeHierarchy)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is Behaviour b && go.activeHierarchy)
                        {
                            PlayerLoop.Activate(b);
                        }
                    }
                }
                else
                {
                    PlayerLoop.StopCoroutines(go, null);
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is Behaviour b)
                        {
                            PlayerLoop.Disable(b);
                        }
                    }
                }
            }
        }

        void UpdateActiveFlags(List<GameObject> changed)
        {
            Transform parent = transform.parent;
            bool now = activeSelfState && !destroyed && (parent == null || parent.gameObject.activeHierarchy);
            if (now != activeHierarchy)
            {
                activeHierarchy = now;
                changed.Add(this);
                foreach (Transform child in transform.children)
                {
                    child.gameObject.UpdateActiveFlags(changed);
                }
            }
        }

        // Finds an active GameObject by name.
        public static GameObject Find(string name)
        {
            // Only an exact name match is tried here; Unity's GameObject.Find also takes a path
            // with '/' characters and walks the hierarchy along it, which this stub does not do.
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (go.activeHierarchy && go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Adds a component; on an active object a Behaviour gets Awake and OnEnable at once.
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            // Only the RectTransform that UI graphics need is added here; Unity's AddComponent
            // also adds whatever components a [RequireComponent] attribute on the new type names,
            // which this stub does not.
            AttachComponent(c);
            // As Unity's [RequireComponent(typeof(RectTransform))] on UI graphics: the Transform becomes a RectTransform at once.
            if (c is UI.Graphic && !(transform is RectTransform))
            {
                AttachComponent(new RectTransform());
            }
            if (c is Behaviour b && activeHierarchy)
            {
                PlayerLoop.Activate(b);
            }
            return c;
        }

        void AttachComponent(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform != null)
                {
                    // A Transform subclass (RectTransform) takes the place of the Transform, keeping its place and TRS.
                    t.CopyPlace(transform);
                    transform.destroyed = true;
                    components[components.IndexOf(transform)] = t;
                    PlayerLoop.components.Remove(transform);
                    transform = t;
                    PlayerLoop.components.Add(t);
                    return;
                }
                transform = t;
            }
            components.Add(c);
            PlayerLoop.components.Add(c);
            if (c is Behaviour b)
            {
                PlayerLoop.Register(b);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        // By class name, as GetComponent("Halo").
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if (c.GetType().Name == type)
                {
                    return c;
                }
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (includeInactive || activeHierarchy)
            {
                T found = GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        // Depth first: this object's components, then each child's.
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            if (includeInactive || activeHierarchy)
            {
                foreach (Component c in components)
                {
                    if (c is T t)
                    {
                        result.Add(t);
                    }
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.GetComponentsInChildren(includeInactive, result);
            }
        }

        // Calls the method (private or public, with arg or without) on every enabled Behaviour of this object.
        internal void SendMessageInternal(string method, object arg)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b && b.enabledState && !b.destroyed)
                {
                    PlayerLoop.Send(b, method, arg);
                }
            }
        }
    }
}
