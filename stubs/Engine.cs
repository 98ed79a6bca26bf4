// Stand-in for the Unity engine (not the engine): its frame loop, the lifecycle calls by
// reflection, coroutines and delayed destruction. Engine is the stand-in's own entry, not an
// engine API: the program calls Frame or Run to let game time pass.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time of one frame, before Time.timeScale.</summary>
        public const float step = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frameCount;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        /// <summary>A GameObject that is an asset, outside the scene: it does not live, but Instantiate makes live copies of it.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { asset = true };
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += step)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frameCount++;
            // Every frame lasts exactly step times timeScale, unlike Unity, where deltaTime
            // follows the real time the frame took.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            SceneManagement.SceneManager.LoadPending();
            foreach (Renderer r in Live<Renderer>())
            {
                if (!r.seen && r.enabled)
                {
                    r.seen = true;
                    Array.ForEach(r.GetComponents<MonoBehaviour>(), m => Call(m, "OnBecameVisible"));
                }
            }
            List<Behaviour> behaviours = Live<Behaviour>();
            foreach (Behaviour b in behaviours.Where(b => b && b.isActiveAndEnabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs once per frame here, just before Update and with the same
            // deltaTime, unlike Unity, which runs it on its own fixed timestep, zero or more times
            // a frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (Behaviour b in behaviours.Where(b => b && b.isActiveAndEnabled && b.started))
                {
                    Call(b, message);
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (r.frame < frameCount && Time.time >= r.until)
                {
                    Advance(r);
                }
            }
            foreach ((Object obj, float time) d in doomed.ToArray())
            {
                if (d.time <= Time.time)
                {
                    doomed.Remove(d);
                    DestroyNow(d.obj);
                }
            }
        }

        /// <summary>Destroys every object, with no messages, and clears time, scenes and what was read of PlayerPrefs (not their file).</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            frameCount = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            SceneManagement.SceneManager.Reset();
            PlayerPrefs.Forget();
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(g => g.live && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
        }

        /// <summary>Calls the method of that name, private or inherited too, if it takes no value or this value.</summary>
        internal static bool Call(Component c, string name, object value = null)
        {
            if (!methods.TryGetValue((c.GetType(), name), out MethodInfo method))
            {
                for (Type t = c.GetType(); method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
                }
                methods[(c.GetType(), name)] = method;
            }
            ParameterInfo[] parameters = method?.GetParameters();
            if (method == null || parameters.Length > 1 || parameters.Length == 1 && !parameters[0].ParameterType.IsInstanceOfType(value))
            {
                return false;
            }
            method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, parameters.Length == 0 ? null : new[] { value }, null);
            return true;
        }

        internal static void Activate(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled)
            {
                Call(b, "OnEnable");
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject g && g)
            {
                List<GameObject> parts = g.Tree().ToList();
                parts.SelectMany(part => part.components.ToList()).ToList().ForEach(DestroyNow);
                parts.ForEach(part => part.destroyed = true);
                objects.RemoveAll(parts.Contains);
                g.transform.parent = null;
            }
            else if (obj is Component c && c)
            {
                // Only OnDisable is sent; there is no OnDestroy call, unlike Unity, which sends
                // OnDestroy to a destroyed script whose object had been active.
                if (c is Behaviour b && b.isActiveAndEnabled && c.gameObject.live)
                {
                    Call(b, "OnDisable");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }
    }
}
