// Stand-in for Unity's UnityEvent and UnityAction (UnityEngine.Events): listeners called by Invoke; persistent ones are those the host adds.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        private readonly List<Object> persistentTargets = new List<Object>();
        private readonly List<string> persistentMethods = new List<string>();
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        // Not in Unity's runtime API: what the editor stores in a scene, here added by the host
        // (a public parameterless method of target, called by name).
        public void AddPersistentListener(Object target, string methodName)
        {
            persistentTargets.Add(target);
            persistentMethods.Add(methodName);
        }

        public int GetPersistentEventCount()
        {
            return persistentTargets.Count;
        }

        public Object GetPersistentTarget(int index)
        {
            return persistentTargets[index];
        }

        public string GetPersistentMethodName(int index)
        {
            return persistentMethods[index];
        }

        // Persistent listeners first, then the ones added by code, as in Unity.
        public void Invoke()
        {
            for (int i = 0; i < persistentTargets.Count; i++)
            {
                Object target = persistentTargets[i];
                if (target == null)
                {
                    continue;
                }
                MethodInfo method = target.GetType().GetMethod(persistentMethods[i],
                    BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
                if (method == null)
                {
                    throw new MissingMethodException(target.GetType().Name, persistentMethods[i]);
                }
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    // A UnityEvent with the new value; its persistent listeners are parameterless handlers, as the
    // inspector may wire them (the value is then not passed).
    [Serializable]
    public class UnityEvent<T0> : UnityEvent
    {
        public void Invoke(T0 arg0)
        {
            Invoke();
        }
    }
}
