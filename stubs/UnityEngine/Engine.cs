// Stand-in for the game engine's player loop: loads a scene and runs it in fixed frames, sending the
// scripts' messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable) by name, resuming coroutines,
// firing Invoke calls and carrying out Destroy. The example and the tests call Load and Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Frame = 0.02f;
        const double Early = 0.0001; // a wait of t ends on the first frame at t or later, float error aside

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(double at, MonoBehaviour owner, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        static readonly List<(double at, GameObject target)> doomed = new List<(double, GameObject)>();
        static bool loading;
        static double now;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public double resume;
        }

        /// <summary>The objects at the root of the scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Roots => roots;

        /// <summary>
        /// Replaces the scene with the one that build makes: its objects get no messages until it is
        /// whole, then every active one gets Awake and OnEnable, as on a scene load.
        /// </summary>
        public static void Load(Action build)
        {
            foreach (var go in roots.ToArray()) Kill(go);
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            now = 0;
            Time.time = 0;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var go in roots.ToArray())
                if (go.activeSelf) Switch(go, true);
        }

        /// <summary>Runs the game for this many seconds, in frames of Frame seconds.</summary>
        public static void Run(float seconds)
        {
            UnityEditor.EditorApplication.isPlaying = true;
            for (int i = (int)Math.Ceiling(seconds / Frame - Early); i > 0; i--) Step();
            UnityEditor.EditorApplication.isPlaying = false;
        }

        static void Step()
        {
            now += Frame;
            Time.time = (float)now;
            Time.deltaTime = Time.unscaledDeltaTime = Frame;
            var live = new List<MonoBehaviour>();
            foreach (var go in roots.ToArray()) Collect(go, live);
            foreach (var b in live)
                if (b.on && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (var b in live)
                if (b.on) Send(b, "Update");
            foreach (var call in invokes.Where(i => i.at <= now + Early).ToList())
            {
                invokes.Remove(call);
                if (call.owner) Send(call.owner, call.method);
            }
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && r.resume <= now + Early) Resume(r);
            foreach (var b in live)
                if (b.on) Send(b, "LateUpdate");
            foreach (var d in doomed.Where(d => d.at <= now + Early).ToList())
            {
                doomed.Remove(d);
                Kill(d.target);
            }
        }

        static void Collect(GameObject go, List<MonoBehaviour> live)
        {
            if (!go.activeSelf) return;
            live.AddRange(go.GetComponents<MonoBehaviour>());
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, live);
        }

        /// <summary>Calls a method by name, public or not; an exception is printed and the game goes on.</summary>
        internal static object Send(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { return m?.Invoke(target, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); return null; }
        }

        // Sends OnEnable (after Awake, the first time) or OnDisable through the subtree that changed.
        internal static void Switch(GameObject go, bool on)
        {
            if (loading) return;
            foreach (var b in go.GetComponents<MonoBehaviour>())
                if (go.activeInHierarchy == on) Turn(b, on);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Switch(child.gameObject, on);
        }

        internal static void Turn(MonoBehaviour b, bool on)
        {
            if (loading || b.on == on) return;
            b.on = on;
            if (on)
            {
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                Send(b, "OnEnable");
            }
            else
            {
                routines.RemoveAll(r => ReferenceEquals(r.owner, b));
                Send(b, "OnDisable");
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((now + time, owner, method));

        internal static void Destroy(GameObject target, float time) => doomed.Add((now + time, target));

        static void Kill(GameObject go)
        {
            if (go.transform.parent is null) roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
            Mark(go);
        }

        static void Mark(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b) b.on = false;
            }
            foreach (var child in go.transform.children) Mark(child.gameObject);
        }

        // Runs the coroutine to its first yield at once, as the engine does.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            Resume(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name) => routines.RemoveAll(r => ReferenceEquals(r.owner, owner) && r.name == name);

        // yield return null waits a frame, a WaitForSeconds its seconds; a coroutine ends with its object.
        static void Resume(Routine r)
        {
            bool more = false;
            if (r.owner && r.owner.on)
            {
                try { more = r.body.MoveNext(); }
                catch (Exception e) { Console.WriteLine(e); }
            }
            if (!more) { routines.Remove(r); return; }
            r.resume = now + (r.body.Current is WaitForSeconds w ? w.seconds : Frame);
        }
    }
}
