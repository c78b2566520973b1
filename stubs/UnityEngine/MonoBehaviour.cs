// Stand-in for UnityEngine.MonoBehaviour and the engine's frame loop: Awake, Start, Update, Invoke and
// coroutines, called by name as Unity calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public IEnumerator routine;
        }

        static readonly List<Pending> pending = new List<Pending>();
        internal bool awake, started;

        /// <summary>
        /// Calls the method after that many seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            pending.Add(new Pending { owner = this, method = methodName, time = time });
        }

        /// <summary>
        /// Runs the first step at once, then one a frame; a yielded AsyncOperation holds it until done.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)Call(methodName);
            if (routine != null && Step(routine)) pending.Add(new Pending { owner = this, routine = routine });
        }

        static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }

        /// <summary>
        /// An exception from the script is printed, as Unity logs it, and the caller goes on.
        /// </summary>
        internal object Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static void Frame()
        {
            List<MonoBehaviour> scripts = GameObject.sceneObjects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts)
                if (!script.started && script.isActiveAndEnabled)
                {
                    script.started = true;
                    script.Call("Start");
                }
            foreach (MonoBehaviour script in scripts)
                if (script.started && script.isActiveAndEnabled) script.Call("Update");
            foreach (Pending p in pending.ToList())
            {
                if (!p.owner.gameObject.inScene) pending.Remove(p);
                else if (p.routine != null)
                {
                    if (!(p.routine.Current is AsyncOperation { isDone: false }) && !Step(p.routine)) pending.Remove(p);
                }
                else if ((p.time -= Time.deltaTime) <= 0)
                {
                    pending.Remove(p);
                    p.owner.Call(p.method);
                }
            }
        }
    }
}
