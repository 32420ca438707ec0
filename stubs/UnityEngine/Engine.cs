// A plain stand-in for the Unity engine: it draws nothing, simulates no physics and plays no sound.
// The engine's loop, input, time and levels. The start registers a builder for each scene in
// Engine.scenes and feeds Engine.Frame with each frame's input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static string nextLevel;
        public static float time;
        public static bool quit;

        public static void Load(string scene)
        {
            foreach (var g in objects.ToList())
            {
                Remove(g);
            }
            invokes.Clear();
            doomed.Clear();
            nextLevel = null;
            Application.loadedLevelName = scene;
            scenes[scene]();
        }

        // One frame: Start, mouse messages to the pointer's object, Update, due Invokes, OnGUI, then
        // Destroy and LoadLevel. What is made during the frame starts in the next.
        public static void Frame(IEnumerable<KeyCode> keys, float scroll, GameObject pointer)
        {
            Input.last = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            Input.scroll = scroll;
            time += Time.deltaTime;
            var behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            var collider = pointer ? pointer.GetComponent<Collider>() : null;
            if (collider && collider.enabled)
            {
                Send(pointer, "OnMouseOver");
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    Send(pointer, "OnMouseDown");
                }
            }
            foreach (var b in behaviours)
            {
                Call(b, "Update");
            }
            foreach (var v in invokes.Where(v => v.at <= time).OrderBy(v => v.at).ToList())
            {
                invokes.Remove(v);
                if (v.behaviour)
                {
                    Call(v.behaviour, v.method);
                }
            }
            foreach (var b in behaviours)
            {
                Call(b, "OnGUI");
            }
            foreach (var o in doomed.ToList())
            {
                Remove(o);
            }
            doomed.Clear();
            if (nextLevel != null)
            {
                Load(nextLevel);
            }
        }

        // The stand-in has no physics: the start reports each collision.
        public static void Collide(GameObject a, GameObject b)
        {
            Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
            Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
        }

        // A message goes by name to every script of the object, private or not.
        static void Send(GameObject g, string method, params object[] args)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                Call(b, method, args);
            }
        }

        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
        }

        static void Remove(Object o)
        {
            if (o is GameObject g)
            {
                objects.Remove(g);
                g.transform.children.ForEach(c => Remove(c.gameObject));
                g.components.ForEach(c => c.destroyed = true);
            }
            else
            {
                ((Component)o).gameObject.components.Remove((Component)o);
            }
            o.destroyed = true;
        }
    }

    // The engine's order: keys, then mouse buttons, all within the count of names that FetchKey scans.
    public enum KeyCode
    {
        None, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, Mouse0, Mouse1
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        internal static float scroll;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
        public static bool GetKeyUp(KeyCode key) => last.Contains(key) && !held.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.step * timeScale;
    }

    public static class Application
    {
        public static string loadedLevelName;

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) => Engine.nextLevel = name;
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
