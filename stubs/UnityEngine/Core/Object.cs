// Stand-in for Unity's Object (UnityEngine): names, Unity's null semantics for destroyed objects, Destroy, Instantiate, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";

        // Set when the object is destroyed (at end of frame); it then compares equal to null.
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsAlive(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (a is null || b is null)
            {
                return !IsAlive(a) && !IsAlive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return IsAlive(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : (other == null && !IsAlive(this));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Destroys a GameObject (with its children) or a Component at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (IsAlive(obj))
            {
                PlayerLoop.destroyQueue.Add(obj);
            }
        }

        // Keeps the object's root GameObject when another scene is loaded.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        // Copies the GameObject (or the GameObject of a Component) with all its children and components.
        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null, true);
        }

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            return Clone(original, parent, instantiateInWorldSpace);
        }

        // Every component of type T (class or interface) on every live GameObject, active or not.
        internal static IEnumerable<T> LiveComponents<T>()
        {
            List<Component> all = PlayerLoop.components;
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i] is T t && !all[i].destroyed)
                {
                    yield return t;
                }
            }
        }

        static T Clone<T>(T original, Transform parent, bool worldStays) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (!IsAlive(source))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<Component>();
            GameObject copy = CloneTree(source, map, pairs);
            copy.name = source.name + "(Clone)";
            for (int i = 0; i < pairs.Count; i += 2)
            {
                CopyFields(pairs[i], pairs[i + 1], map);
            }
            Transform t = copy.transform;
            if (parent != null && !worldStays)
            {
                t.Attach(parent);
            }
            else
            {
                Transform st = source.transform;
                Vector3 position = st.position;
                Quaternion rotation = st.rotation;
                t.Attach(parent);
                t.position = position;
                t.rotation = rotation;
            }
            copy.RefreshActive();
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        // Creates the copy's objects and components (inactive for now) and records source/copy pairs.
        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<Component> pairs)
        {
            var copy = new GameObject(source.name, source.activeSelf);
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component cc = c is Transform ? copy.transform : null;
                if (cc == null || cc.GetType() != c.GetType())
                {
                    cc = copy.AddComponent(c.GetType());
                }
                map[c] = cc;
                pairs.Add(c);
                pairs.Add(cc);
            }
            Transform st = source.transform;
            Transform ct = copy.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            foreach (Transform child in st.children)
            {
                CloneTree(child.gameObject, map, pairs).transform.Attach(ct);
            }
            return copy;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // All instance fields of a type, up to (not into) the stand-in's own base classes.
        static FieldInfo[] FieldsOf(Type type)
        {
            if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                    && t != typeof(Transform) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                {
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                }
                fields = list.ToArray();
                fieldCache[type] = fields;
            }
            return fields;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabledState = b.enabledState;
            }
            // Every instance field is copied here, private and non-serialized ones included;
            // Unity's Instantiate carries over only serialized fields and leaves the others at the
            // values the new component's own construction gives them.
            foreach (FieldInfo f in FieldsOf(from.GetType()))
            {
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        // References into the copied tree point at the copies; arrays and lists are new, holding the same (remapped) items;
        // [Serializable] classes of the game and the stand-ins are copied as Unity's serializer does.
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate)
            {
                return value;
            }
            if (map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                if (!type.GetElementType().IsValueType)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(Remap(array.GetValue(i), map), i);
                    }
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(Remap(item, map));
                }
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.FullName.StartsWith("System."))
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
