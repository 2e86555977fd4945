// Stand-in for the Unity engine, not Unity itself: the host's frame loop and scene loading, with
// the static services (Application, Time, Input, Debug, Random, Mathf) that src/ calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    /// <summary>The host's side: the loaded scene's objects, the scenes by name, and the frame loop.</summary>
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string requested_level;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Every object of the loaded scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Destroys the scene's objects, builds the named scene and starts its scripts.</summary>
        public static void Load(string name) {
            foreach (GameObject o in objects.ToArray()) {
                if (!o.destroyed) { o.Remove(); }
            }
            touching.Clear();
            scenes[name]();
            StartNewScripts();
        }

        /// <summary>One frame: new scripts start, every script updates, triggers fire, a requested level loads.</summary>
        public static void Frame() {
            StartNewScripts();
            foreach (MonoBehaviour script in Active<MonoBehaviour>()) {
                if (script.started && !script.destroyed && script.gameObject.activeInHierarchy) { Call(script, "Update"); }
            }
            Triggers();
            if (requested_level != null) {
                string name = requested_level;
                requested_level = null;
                Load(name);
            }
        }

        /// <summary>Awake of every new script, then Start of each, until a Start makes no more.</summary>
        static void StartNewScripts() {
            List<MonoBehaviour> fresh;
            while ((fresh = Active<MonoBehaviour>().FindAll(s => !s.started)).Count > 0) {
                foreach (MonoBehaviour script in fresh) {
                    if (!script.awoken) { script.awoken = true; Call(script, "Awake"); }
                }
                foreach (MonoBehaviour script in fresh) {
                    if (script.destroyed || !script.gameObject.activeInHierarchy) { continue; }
                    script.started = true;
                    Call(script, "Start");
                }
            }
        }

        static List<T> Active<T>() where T : Component {
            List<T> found = new List<T>();
            foreach (GameObject o in objects) {
                if (!o.activeInHierarchy) { continue; }
                foreach (Component component in o.components) {
                    if (component is T) { found.Add((T)component); }
                }
            }
            return found;
        }

        /// <summary>Pairs of 2D colliders that begin or stop overlapping tell every script on both objects.</summary>
        static void Triggers() {
            List<Collider2D> colliders = Active<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    if (colliders[i].Overlaps(colliders[j])) { now.Add((colliders[i], colliders[j])); }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now) {
                if (!touching.Contains((a, b))) { Tell(a, b, "OnTriggerEnter2D"); }
            }
            foreach ((Collider2D a, Collider2D b) in touching) {
                if (!now.Contains((a, b))) { Tell(a, b, "OnTriggerExit2D"); }
            }
            touching = now;
        }

        static void Tell(Collider2D a, Collider2D b, string method) {
            foreach (Component component in a.gameObject.components.ToArray()) {
                if (component is MonoBehaviour && !component.destroyed) { Call((MonoBehaviour)component, method, b); }
            }
            foreach (Component component in b.gameObject.components.ToArray()) {
                if (component is MonoBehaviour && !component.destroyed) { Call((MonoBehaviour)component, method, a); }
            }
        }

        /// <summary>Calls a script's method by name, private ones too; like Unity, an exception is logged and the frame goes on.</summary>
        static void Call(MonoBehaviour script, string method, params object[] args) {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try {
                if (info != null) { info.Invoke(script, args); }
            }
            catch (TargetInvocationException e) {
                Debug.Log(e.InnerException);
            }
        }
    }

    public static class Application {
        /// <summary>The level loads at the end of the current frame.</summary>
        public static void LoadLevel(string name) { Engine.requested_level = name; }
    }

    public static class Time {
        public static float deltaTime { get { return 0.1f; } }
    }

    public enum KeyCode { Return, R, Alpha0 }

    /// <summary>The host sets the axes and the key down for the current frame.</summary>
    public static class Input {
        public static float horizontal, vertical;
        public static KeyCode? key_down;

        public static float GetAxis(string axisName) {
            if (axisName == "Horizontal") { return horizontal; }
            if (axisName == "Vertical") { return vertical; }
            throw new ArgumentException("Input Axis " + axisName + " is not set up.");
        }

        public static bool GetKeyDown(KeyCode key) { return key_down == key; }
    }

    public static class Debug {
        /// <summary>To standard error, so that standard output stays the screen.</summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Random {
        static readonly System.Random source = new System.Random();

        /// <summary>From min up to max, max excluded.</summary>
        public static int Range(int min, int max) { return source.Next(min, max); }
    }

    public static class Mathf {
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
    }
}
