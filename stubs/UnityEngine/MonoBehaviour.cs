// Stand-in for the Unity engine (UnityEngine): a script component. Its messages (Awake,
// OnEnable, Update and SendMessage's) are found by name, private ones included, as Unity does.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        private bool awoken;

        /// <summary>
        /// Runs the coroutine, and each one it yields, to its end before returning.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested)
                {
                    StartCoroutine(nested);
                }
            }
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Receive("Awake");
            }
            Receive("OnEnable");
        }

        internal void Receive(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            }
        }
    }
}
