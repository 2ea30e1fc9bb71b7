// Stand-in for Unity's player loop (internal, not Unity API): live objects, messages found by name, frames, coroutines and end-of-frame destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Behaviour> fixedUpdates = new List<Behaviour>();
        static readonly List<Behaviour> updates = new List<Behaviour>();
        static readonly List<Behaviour> startQueue = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static double fixedAccumulator;
        static bool anyDestroyed;

        // A message method: found once per type, called with its argument when it takes one.
        internal sealed class Handler
        {
            internal MethodInfo method;
            internal bool hasArg;
        }

        // The loop's messages a Behaviour type declares (null when it does not).
        internal sealed class Messages
        {
            /// <summary>
            /// LateUpdate is not among these messages, so the loop never calls a LateUpdate method;
            /// Unity calls LateUpdate on every enabled behaviour each frame after Update.
            /// </summary>
            internal Handler Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy;
        }

        static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string), Handler> handlerCache = new Dictionary<(Type, string), Handler>();

        // The method of that name (private or public, taking one parameter or none) declared below Behaviour.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            return FindHandler(type, name)?.method;
        }

        static Handler FindHandler(Type type, string name)
        {
            if (handlerCache.TryGetValue((type, name), out Handler h))
            {
                return h;
            }
            for (Type t = type; h == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == name && count <= 1 && (h == null || count == 1))
                    {
                        h = new Handler { method = m, hasArg = count == 1 };
                    }
                }
            }
            handlerCache[(type, name)] = h;
            return h;
        }

        static Messages MessagesOf(Type type)
        {
            if (!messageCache.TryGetValue(type, out Messages m))
            {
                m = new Messages
                {
                    Awake = FindHandler(type, "Awake"),
                    OnEnable = FindHandler(type, "OnEnable"),
                    Start = FindHandler(type, "Start"),
                    FixedUpdate = FindHandler(type, "FixedUpdate"),
                    Update = FindHandler(type, "Update"),
                    OnDisable = FindHandler(type, "OnDisable"),
                    OnDestroy = FindHandler(type, "OnDestroy"),
                };
                messageCache[type] = m;
            }
            return m;
        }

        // Calls a message, logging an exception as Unity does instead of stopping the loop.
        static void Call(Behaviour b, Handler h, object arg = null)
        {
            if (h == null)
            {
                return;
            }
            try
            {
                object[] args = h.hasArg ? new[] { arg } : null;
                h.method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Send(Behaviour b, string method, object arg)
        {
            Call(b, FindHandler(b.GetType(), method), arg);
        }

        // Keeps the behaviour in the lists of the per-frame messages it declares.
        internal static void Register(Behaviour b)
        {
            b.messages = MessagesOf(b.GetType());
            behaviours.Add(b);
            if (b.messages.FixedUpdate != null)
            {
                fixedUpdates.Add(b);
            }
            if (b.messages.Update != null)
            {
                updates.Add(b);
            }
        }

        // Its object is active (or it was enabled): Awake once, then OnEnable if enabled; Start waits for the next frame.
        internal static void Activate(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, b.messages.Awake);
            }
            if (b.enabledState && !b.on && !b.destroyed && b.gameObject.activeHierarchy)
            {
                b.on = true;
                if (!b.started && !startQueue.Contains(b))
                {
                    startQueue.Add(b);
                }
                Call(b, b.messages.OnEnable);
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (b.on)
            {
                b.on = false;
                Call(b, b.messages.OnDisable);
            }
        }

        // One frame: fixed steps with physics, Start, Update, coroutines, then end of frame.
        internal static void Frame()
        {
            Time.frameCount++;
            float scaled = Time.frameSeconds * Time.timeScale;
            Time.exactTime += scaled;
            RunStarts();
            fixedAccumulator += scaled;
            // No upper bound is put on the number of fixed steps in one frame, so a long frame
            // runs them all; Unity caps the time a frame may feed into fixed steps
            // (Time.maximumDeltaTime).
            while (fixedAccumulator + 1e-9 >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                CallAll(fixedUpdates, true);
                Physics.Simulate();
                Time.inFixedStep = false;
            }
            RunStarts();
            CallAll(updates, false);
            for (int i = 0; i < coroutines.Count; i++)
            {
                Coroutine c = coroutines[i];
                if (!c.done && c.steppedFrame != Time.frameCount && c.Ready())
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            Input.EndFrame();
            EndOfFrame();
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                Behaviour[] pending = startQueue.ToArray();
                startQueue.Clear();
                foreach (Behaviour b in pending)
                {
                    if (b.on && !b.started && !b.destroyed)
                    {
                        b.started = true;
                        Call(b, b.messages.Start);
                    }
                }
            }
        }

        static void CallAll(List<Behaviour> list, bool fixedStep)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Behaviour b = list[i];
                if (b.on && b.started && !b.destroyed)
                {
                    Call(b, fixedStep ? b.messages.FixedUpdate : b.messages.Update);
                }
            }
        }

        // Sends a message to every live Behaviour on an active object (OnApplicationQuit).
        internal static void Broadcast(string method)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.gameObject.activeHierarchy)
                {
                    Send(b, method, null);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (owner.destroyed || !owner.gameObject.activeHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        // Stops the coroutines of an object, or of one owner, that match.
        internal static void StopCoroutines(GameObject go, MonoBehaviour owner, Predicate<Coroutine> match = null)
        {
            foreach (Coroutine c in coroutines)
            {
                if (!c.done && (go is null || ReferenceEquals(c.owner.gameObject, go))
                    && (owner is null || ReferenceEquals(c.owner, owner)) && (match == null || match(c)))
                {
                    c.Stop();
                }
            }
        }

        // Pending destroys (whose OnDestroy may destroy more), then a pending scene load.
        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] pending = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in pending)
                {
                    DestroyNow(o);
                }
            }
            SceneManager.LoadPending();
            Compact();
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            anyDestroyed = true;
            if (o is GameObject go)
            {
                var tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                {
                    StopCoroutines(g, null);
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is Behaviour b)
                        {
                            Disable(b);
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is Behaviour b && b.awoken)
                        {
                            Call(b, b.messages.OnDestroy);
                        }
                        c.destroyed = true;
                    }
                    g.destroyed = true;
                    g.activeHierarchy = false;
                }
                go.transform.Attach(null);
            }
            else if (o is Component c && !(o is Transform))
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                    if (b is MonoBehaviour mb)
                    {
                        StopCoroutines(null, mb);
                    }
                    if (b.awoken)
                    {
                        Call(b, b.messages.OnDestroy);
                    }
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, tree);
            }
        }

        // Drops destroyed objects from the live lists.
        internal static void Compact()
        {
            if (anyDestroyed)
            {
                anyDestroyed = false;
                objects.RemoveAll(o => o.destroyed);
                components.RemoveAll(o => o.destroyed);
                behaviours.RemoveAll(o => o.destroyed);
                fixedUpdates.RemoveAll(o => o.destroyed);
                updates.RemoveAll(o => o.destroyed);
                startQueue.RemoveAll(o => o.destroyed);
            }
        }

        // Destroys every object (OnDestroy, so listeners unsubscribe), then forgets them and the loop's time.
        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.activeHierarchy = false;
            }
            objects.Clear();
            components.Clear();
            destroyQueue.Clear();
            behaviours.Clear();
            fixedUpdates.Clear();
            updates.Clear();
            startQueue.Clear();
            coroutines.Clear();
            fixedAccumulator = 0;
            anyDestroyed = false;
        }
    }
}
