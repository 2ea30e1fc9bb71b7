// Stand-in for Unity's Coroutine and yield instructions (UnityEngine): what a coroutine waits for between its steps.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Resumes after this many seconds of scaled game time (Time.timeScale = 0 holds it).
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A wait the coroutine checks once a frame until keepWaiting is false.
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => !predicate();
    }

    // A running coroutine: its routine, its owner and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal double resumeAt;           // for WaitForSeconds, in Time.time
        internal CustomYieldInstruction waitFor;
        internal Coroutine waitChild;       // a nested coroutine this one waits for
        internal Coroutine parent;          // the coroutine waiting for this one
        internal int steppedFrame = -1;

        internal void Stop()
        {
            done = true;
            routine = null;
        }

        // Runs the routine up to its next yield and records what it waits for.
        internal void Step()
        {
            steppedFrame = Time.frameCount;
            waitFor = null;
            waitChild = null;
            resumeAt = 0;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (done)
            {
                return;
            }
            if (!more)
            {
                Stop();
                if (parent != null && !parent.done && parent.waitChild == this)
                {
                    parent.Step();
                }
                return;
            }
            object current = routine.Current;
            if (current is WaitForSeconds w)
            {
                resumeAt = Time.exactTime + w.seconds;
            }
            else if (current is CustomYieldInstruction custom)
            {
                waitFor = custom;
            }
            else if (current is Coroutine child)
            {
                Follow(child);
            }
            else if (current is IEnumerator nested)
            {
                Follow(PlayerLoop.StartCoroutine(owner, nested));
            }
        }

        void Follow(Coroutine child)
        {
            if (child != null && !child.done)
            {
                waitChild = child;
                child.parent = this;
            }
        }

        // True when the wait is over this frame.
        internal bool Ready()
        {
            if (waitChild != null)
            {
                return waitChild.done;
            }
            if (waitFor != null)
            {
                return !waitFor.keepWaiting;
            }
            return Time.exactTime + 1e-6 >= resumeAt;
        }
    }
}
