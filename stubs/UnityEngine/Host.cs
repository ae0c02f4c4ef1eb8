// Stand-in for the Unity engine (not the engine): the frame loop and scene loading that the engine
// runs. Host is for the host program alone, not engine API: it runs frames, sends mouse events and
// holds the scene builders.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The builder of each scene, by name, that Application.LoadLevel runs.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static bool building;
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        /// <summary>The record file that PlayerPrefs reads and writes.</summary>
        public static string PrefsPath
        {
            get { return PlayerPrefs.path; }
            set { PlayerPrefs.path = value; PlayerPrefs.values = null; }
        }

        /// <summary>One frame: Start for what has not started, then Update, with this step.</summary>
        public static void RunFrame(float step)
        {
            Time.deltaTime = step;
            startPending();
            foreach (MonoBehaviour b in live())
            {
                send(b, "Update");
            }
        }

        /// <summary>One mouse event at a screen point, through OnGUI.</summary>
        public static void SendMouse(EventType type, Vector3 point)
        {
            startPending();
            Input.mousePosition = point;
            Event.current = new Event { type = type };
            foreach (MonoBehaviour b in live())
            {
                send(b, "OnGUI");
            }
        }

        internal static void loadLevel(string name)
        {
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.keep) Object.Destroy(go);
            }
            Application.loadedLevelName = name;
            building = true;
            try
            {
                Scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in scene.ToArray())
            {
                if (go.activeSelf) awake(go);
            }
        }

        /// <summary>Awake once, for an active object, once the scene is built.</summary>
        internal static void awake(GameObject go)
        {
            if (building || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.awoken)
                {
                    b.awoken = true;
                    send(b, "Awake");
                }
            }
        }

        static void startPending()
        {
            foreach (MonoBehaviour b in live())
            {
                if (!b.started)
                {
                    b.started = true;
                    send(b, "Start");
                }
            }
        }

        /// <summary>The behaviours of active objects, over a copy of the scene, skipping what a
        /// message before has destroyed or hidden; only started ones, but for Start.</summary>
        static IEnumerable<MonoBehaviour> live()
        {
            foreach (GameObject go in scene.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && !b.destroyed && !go.destroyed && go.activeSelf) yield return b;
                }
            }
        }

        static void send(MonoBehaviour b, string message)
        {
            if (message != "Start" && message != "Awake" && !b.started) return;
            Type type = b.GetType();
            string key = type.FullName + "." + message;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                        | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
