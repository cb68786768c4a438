// Stands in for Unity's engine (UnityEngine): the player loop (messages, frames, destruction), Time and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's state: scene roots, running coroutines, pending destruction, and the frame.</summary>
    internal static class Runtime
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
        internal static bool buildingAsset;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        /// <summary>Root objects of the active scene, then those kept by DontDestroyOnLoad.</summary>
        internal static GameObject[] RootObjects() =>
            roots.Where(t => !t.gameObject.dontDestroy).Concat(roots.Where(t => t.gameObject.dontDestroy)).Select(t => t.gameObject).ToArray();

        /// <summary>Every scene object and component, depth first in hierarchy order.</summary>
        internal static IEnumerable<Object> Scene(bool activeOnly)
        {
            var list = new List<Object>();
            foreach (GameObject go in RootObjects()) Walk(go, activeOnly, list);
            return list;
        }

        static void Walk(GameObject go, bool activeOnly, List<Object> list)
        {
            if (activeOnly && !go.m_Active) return;
            list.Add(go);
            list.AddRange(go.m_Components);
            foreach (Transform t in go.transform.m_Children) Walk(t.gameObject, activeOnly, list);
        }

        /// <summary>The message method on the most derived type, private or not (with at most one argument when withArg).</summary>
        internal static MethodInfo Method(Type type, string name, bool withArg)
        {
            if (methods.TryGetValue((type, name, withArg), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(Object); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= (withArg ? 1 : 0));
            return methods[(type, name, withArg)] = m;
        }

        /// <summary>Calls a message; an exception is logged and the frame goes on. An IEnumerator result runs as a coroutine.</summary>
        internal static bool Send(Component c, string name, object arg = null, bool withArg = false)
        {
            MethodInfo m = Method(c.GetType(), name, withArg);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                if (m.Invoke(c, args) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            catch (ArgumentException ex) { Debug.LogException(ex); }
            return true;
        }

        /// <summary>Awake on first activation, then OnEnable if enabled.</summary>
        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.m_Enabled && Object.Alive(b) && b.m_GameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        static void Deactivate(Component c)
        {
            if (c is Behaviour b && b.awoken && b.m_Enabled) Send(b, "OnDisable");
            if (c is MonoBehaviour mb) StopCoroutines(mb);
        }

        /// <summary>Sends the activation (or deactivation) messages through an object that just turned on (or off) in the hierarchy.</summary>
        internal static void Propagate(GameObject go, bool on)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (on && !go.activeInHierarchy) return;
                if (Object.Alive(c)) { if (on) Activate(c); else Deactivate(c); }
            }
            foreach (Transform t in go.transform.m_Children.ToArray())
                if (t.gameObject.m_Active) Propagate(t.gameObject, on);
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == mb).ToArray()) c.Stop();
        }

        internal static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is GameObject go)
            {
                if (!go.asset && go.activeInHierarchy) Propagate(go, false);
                Kill(go);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                else roots.Remove(go.transform);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                GameObject owner = c.m_GameObject;
                if (owner != null && !owner.asset && owner.activeInHierarchy) Deactivate(c);
                if (c.awoken) Send(c, "OnDestroy");
                owner?.m_Components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (Transform t in go.transform.m_Children.ToArray()) Kill(t.gameObject);
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb) StopCoroutines(mb);
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        static bool Ticks(Behaviour b) => Object.Alive(b) && b.m_Enabled && b.awoken && b.m_GameObject.activeInHierarchy;

        static void Pass(string message, bool start)
        {
            foreach (Behaviour b in Scene(true).OfType<Behaviour>().ToArray())
            {
                if (!Ticks(b) || b.started != !start) continue;
                b.started = true;
                Send(b, message);
            }
        }

        /// <summary>One frame: Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame (coroutines, destruction, scene loads), then input is cleared.</summary>
        internal static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Scenes.Tick();
            Pass("Start", true);
            // FixedUpdate runs exactly once per frame here, with the frame's deltaTime. Unity
            // instead runs it at its fixed timestep, zero or more times per frame.
            Pass("FixedUpdate", false);
            Pass("Update", false);
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Ready()) c.Step();
            Pass("LateUpdate", false);
            foreach (Coroutine c in coroutines.ToArray())
                if (c.endOfFrame && !c.done) { c.endOfFrame = false; c.Step(); }
            for (var due = DueDestroys(); due.Length > 0; due = DueDestroys())
                foreach (var d in due) { pendingDestroy.Remove(d); DestroyNow(d.obj); }
            Scenes.EndOfFrame();
            Input.Clear();
        }

        static (Object obj, float due)[] DueDestroys() => pendingDestroy.Where(d => d.due <= Time.time).ToArray();

        /// <summary>Destroys every object and clears coroutines, scenes, time, input and loaded assets.</summary>
        internal static void Reset()
        {
            foreach (Transform t in roots.ToArray()) DestroyNow(t.gameObject);
            roots.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            Scenes.Reset();
            Time.Reset();
            Input.Clear();
            Resources.cache.Clear();
            AssetBundle.open.Clear();
            PlayerPrefs.prefs = null;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // deltaTime is the host's step unchanged. Unity scales it by Time.timeScale and caps
            // it at Time.maximumDeltaTime, but this stub has no timeScale, so its scaled and
            // unscaled values always match.
            deltaTime = dt;
            unscaledTime += dt;
            // realtimeSinceStartup advances by the simulated step, unlike Unity, where it follows
            // the wall clock; stepping 0.5 seconds raises it by exactly 0.5 however long the call
            // really took.
            realtimeSinceStartup += dt;
            time += dt;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0;
            frameCount = 0;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Keeps a coroutine waiting while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done, endOfFrame;
        Coroutine waiter, waitFor;
        int readyFrame;
        float until;
        CustomYieldInstruction custom;
        AsyncOperation async;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal bool Ready() => !done && !endOfFrame && waitFor == null && Time.frameCount >= readyFrame && Time.time >= until
            && (custom == null || !custom.keepWaiting) && (async == null || async.isDone);

        /// <summary>Runs the routine to its next yield and sets what it waits for.</summary>
        internal void Step()
        {
            object y;
            try
            {
                if (!routine.MoveNext()) { Finish(); return; }
                y = routine.Current;
            }
            catch (Exception e) { Debug.LogException(e); Finish(); return; }
            readyFrame = Time.frameCount + 1;
            until = 0;
            custom = null;
            async = null;
            switch (y)
            {
                case WaitForSeconds w: until = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: endOfFrame = true; break;
                case Coroutine c: Await(c); break;
                case CustomYieldInstruction ci: custom = ci; break;
                case AsyncOperation a: async = a; break;
                case IEnumerator e: Await(owner.StartCoroutine(e)); break;
            }
        }

        void Await(Coroutine c)
        {
            if (c == null || c.done) return;
            waitFor = c;
            c.waiter = this;
        }

        void Finish()
        {
            Stop();
            if (waiter != null && !waiter.done) { waiter.waitFor = null; waiter.Step(); }
        }

        internal void Stop()
        {
            done = true;
            Runtime.coroutines.Remove(this);
        }
    }

    /// <summary>An operation that finishes over frames; a coroutine yielding it waits until isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        public bool isDone => m_IsDone;
        public float progress => m_Progress;
    }
}
