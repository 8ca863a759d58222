// Stand-in for the small part of Unity's player that runs the scripts (not the engine): the loaded
// scene's objects, one frame of 0.02 s a call, coroutines, released keys, scene loads and the
// trigger contacts that the host starts and ends. The host builds each scene in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public const float step = 0.02f;
        /// <summary>
        /// The host's builder, called with a scene's name when it is loaded.
        /// </summary>
        public static Action<string> Build;
        public static string scene;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static string pending;
        internal static KeyCode? released;
        static double clock;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly List<(Collider a, Collider b)> contacts = new List<(Collider, Collider)>();

        public static void Release(KeyCode key)
        {
            released = key;
        }

        public static void Touch(Collider a, Collider b)
        {
            contacts.Add((a, b));
            a.gameObject.SendMessageUpwards("OnTriggerEnter", b);
            b.gameObject.SendMessageUpwards("OnTriggerEnter", a);
        }

        /// <summary>
        /// Ends every contact of the collider.
        /// </summary>
        public static void Untouch(Collider collider)
        {
            foreach ((Collider a, Collider b) in contacts.FindAll(c => c.a == collider || c.b == collider))
            {
                contacts.Remove((a, b));
                a.gameObject.SendMessageUpwards("OnTriggerExit", b);
                b.gameObject.SendMessageUpwards("OnTriggerExit", a);
            }
        }

        /// <summary>
        /// Runs one frame; true when a scene was loaded at its end.
        /// </summary>
        public static bool Frame()
        {
            clock += Time.deltaTime;
            Each(null);
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                foreach ((Collider a, Collider b) in contacts.ToArray())
                {
                    if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    {
                        a.gameObject.SendMessageUpwards("OnTriggerStay", b);
                        b.gameObject.SendMessageUpwards("OnTriggerStay", a);
                    }
                }
            }
            Each("Update");
            // The steps are floats, so a wait may end a hair short of its time.
            foreach (var due in routines.FindAll(r => r.at <= clock + 0.0001))
            {
                routines.Remove(due);
                Resume(due.owner, due.routine);
            }
            released = null;
            if (pending == null)
            {
                return false;
            }
            scene = pending;
            pending = null;
            objects.RemoveAll(o => !Kept(o));
            routines.RemoveAll(r => !Kept(r.owner.gameObject));
            contacts.Clear();
            Build(scene);
            return true;
        }

        /// <summary>
        /// Calls the method on the behaviour, logging what it throws as Unity does.
        /// </summary>
        public static void Call(object target, string method, params object[] args)
        {
            try
            {
                target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        /// <summary>
        /// Starts each enabled behaviour of an active object before anything else is called on it.
        /// </summary>
        static void Each(string method)
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (Component component in o.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && behaviour.enabled && o.activeInHierarchy)
                    {
                        if (!behaviour.started)
                        {
                            behaviour.started = true;
                            Call(behaviour, "Start");
                        }
                        if (method != null)
                        {
                            Call(behaviour, method);
                        }
                    }
                }
            }
        }

        static bool Kept(GameObject o)
        {
            for (Transform t = o.transform; t != null; t = t.parent)
            {
                if (t.gameObject.kept)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
