// Stand-in for Unity's MonoBehaviour (UnityEngine): the game's scripts; runs coroutines on the stand-in's player loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.StartCoroutine(this, routine);
        }

        // Starts the coroutine method of that name (private or public).
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, (IEnumerator)m.Invoke(this, null));
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            PlayerLoop.StopCoroutines(null, this, c => c.routine == routine);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(null, this, null);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
