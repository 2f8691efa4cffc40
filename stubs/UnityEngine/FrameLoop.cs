// Stand-in for the Unity engine: the frame loop a host runs, time, key input, resources and quitting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class FrameLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        // runs one frame: Start on behaviours not yet started, Update on the started ones, then the frame's Destroys
        public static void Run(float deltaTime, IEnumerable<KeyCode> heldKeys)
        {
            Time.deltaTime = deltaTime;
            Input.Hold(heldKeys);

            List<MonoBehaviour> waiting;
            // Behaviours on inactive objects are started and updated here too, unlike Unity, which
            // runs neither for an inactive object.
            while ((waiting = Behaviours().Where(b => !started.Contains(b)).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in waiting)
                {
                    started.Add(behaviour);
                    Call(behaviour, "Start");
                }
            }

            foreach (MonoBehaviour behaviour in Behaviours().Where(started.Contains).ToList())
            {
                Call(behaviour, "Update");
            }

            for (int i = 0; i < destroying.Count; i++)
            {
                DestroyTree(destroying[i].transform);
            }
            destroying.Clear();
        }

        // empties the scene
        public static void Clear()
        {
            objects.Clear();
            destroying.Clear();
            started.Clear();
            // no key held this frame or the one before
            Input.Hold(new KeyCode[0]);
            Input.Hold(new KeyCode[0]);
            Application.hasQuit = false;
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(o => !Root(o.transform).gameObject.isPrefab);
        }

        static Transform Root(Transform transform)
        {
            return transform.parent == null ? transform : Root(transform.parent);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>();
        }

        static void DestroyTree(Transform transform)
        {
            if (!objects.Remove(transform.gameObject)) return;
            foreach (MonoBehaviour behaviour in transform.gameObject.components.OfType<MonoBehaviour>())
            {
                started.Remove(behaviour);
                Call(behaviour, "OnDestroy");
            }
            foreach (Transform child in transform.children.ToList())
            {
                DestroyTree(child);
            }
        }

        // the scripts' own Start, Update and OnDestroy, found by name
        static void Call(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                // A Start returning IEnumerator is only called, not run as a coroutine as Unity
                // would, so its body does not execute.
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        A, D, S, W, LeftShift, RightShift, LeftControl, LeftArrow, RightArrow, UpArrow, DownArrow, Return, Escape
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        internal static void Hold(IEnumerable<KeyCode> keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !heldBefore.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !held.Contains(key) && heldBefore.Contains(key);
        }
    }

    public static class Resources
    {
        // an asset named after the path when a file of that name lies under Resources beside the program
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, name + ".*").Length == 0) return null;
            return new T { name = name };
        }
    }

    public static class Application
    {
        // read by the host, which stops
        public static bool hasQuit { get; internal set; }

        public static void Quit()
        {
            hasQuit = true;
        }
    }
}
