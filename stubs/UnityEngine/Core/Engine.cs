// Engine stand-in: the player loop. Engine.RunFrame is the stand-in's own entry (not Unity's): the start
// and the tests call it to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Lifecycle { public bool awoken, started, onEnableCalled; }

        class PendingInvoke { public MonoBehaviour target; public string method; public float at, repeat; }

        static readonly Dictionary<Component, Lifecycle> s_States = new Dictionary<Component, Lifecycle>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Animator> s_Animators = new List<Animator>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        /// <summary>The scene that new root objects belong to (set by the scene manager).</summary>
        internal static int ActiveSceneHandle;

        /// <summary>While a prefab asset is built, its objects stay out of the world.</summary>
        internal static bool BuildingAsset { get { return s_AssetDepth > 0; } }
        static int s_AssetDepth;

        /// <summary>While a scene is built, Awake and OnEnable wait until all its objects are in place.</summary>
        static int s_SuspendDepth;

        internal static T BuildAsset<T>(Func<T> build)
        {
            s_AssetDepth++;
            try { return build(); }
            finally { if (--s_AssetDepth == 0) ScriptableObject.AssetBuilt(); }
        }

        internal static void BuildSuspended(Action build)
        {
            s_SuspendDepth++;
            try { build(); }
            finally { s_SuspendDepth--; }
        }

        /// <summary>Called after each frame (the host prints scene and popup changes from here).</summary>
        public static event Action FrameEnded;

        public static bool QuitRequested { get; internal set; }

        /// <summary>The key counts as pressed during the next frame (Android's back button is Escape).</summary>
        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++) RunFrame();
        }

        /// <summary>Runs frames until the condition holds or the frames run out; tells which.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                RunFrame();
            }
            return condition();
        }

        public static void RunFrame()
        {
            Time.Advance();
            // Destroys asked for between frames are done before a queued scene load, as a tap
            // inside a frame would have them done at its end.
            RunPendingDestroys();
            SceneManagement.SceneManager.LoadPending();
            foreach (var b in Snapshot())
            {
                var state = StateOf(b);
                if (state.started || !state.awoken || !b.isActiveAndEnabled) continue;
                state.started = true;
                var result = Call(b, "Start", null) as IEnumerator;
                if (result != null) StartCoroutine(b, result, null);
            }
            // FixedUpdate runs exactly once per frame here, whatever the frame's time step. Unity
            // runs it zero or more times per frame so that it keeps a fixed timestep.
            foreach (var b in Snapshot()) if (Ready(b)) Call(b, "FixedUpdate", null);
            foreach (var b in Snapshot()) if (Ready(b)) Call(b, "Update", null);
            foreach (var a in s_Animators.ToList()) if (a.isActiveAndEnabled) a.Step(Time.deltaTime);
            ResumeCoroutines(false);
            RunInvokes();
            foreach (var b in Snapshot()) if (Ready(b)) Call(b, "LateUpdate", null);
            ResumeCoroutines(true);
            RunPendingDestroys();
            var ended = FrameEnded;
            if (ended != null) ended();
        }

        /// <summary>Destroys every object and clears the loop, PlayerPrefs aside: a fresh start for tests.</summary>
        public static void Reset()
        {
            // An OnDestroy may make new objects (a singleton asked for again): they go in the next pass.
            for (int pass = 0; pass < 10 && GameObject.AllObjects().Any(); pass++)
                foreach (var go in GameObject.AllObjects().Where(g => g.transform.parent == null).ToList()) go.DestroyNow();
            s_States.Clear();
            s_Behaviours.Clear();
            s_Animators.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            QuitRequested = false;
            SceneManagement.SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            LightmapSettings.Reset();
        }

        static List<MonoBehaviour> Snapshot() { return s_Behaviours.ToList(); }

        static bool Ready(MonoBehaviour b) { return b.isActiveAndEnabled && StateOf(b).started; }

        static Lifecycle StateOf(Component c)
        {
            Lifecycle s;
            if (!s_States.TryGetValue(c, out s)) s_States[c] = s = new Lifecycle();
            return s;
        }

        // ---- lifecycle ----

        internal static void ComponentAdded(Component c)
        {
            AddBehaviour(c);
            if (!c.gameObject.m_IsAsset && c.gameObject.activeInHierarchy && s_SuspendDepth == 0) Activate(c);
        }

        internal static void AddBehaviour(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null && !c.gameObject.m_IsAsset) s_Behaviours.Add(b);
            if (c is Animator && !c.gameObject.m_IsAsset) s_Animators.Add((Animator)c);
        }

        /// <summary>Awake (once), then OnEnable for an enabled behaviour, when its object is active.</summary>
        static void Activate(Component c)
        {
            var state = StateOf(c);
            if (!state.awoken)
            {
                state.awoken = true;
                if (c is MonoBehaviour) Call(c, "Awake", null);
            }
            var b = c as Behaviour;
            if (b != null && b.IsAlive && b.m_Enabled && !state.onEnableCalled && b.gameObject.activeInHierarchy)
            {
                state.onEnableCalled = true;
                if (b is MonoBehaviour) Call(b, "OnEnable", null);
            }
        }

        static void Deactivate(Component c)
        {
            var state = StateOf(c);
            var b = c as Behaviour;
            if (b != null && state.onEnableCalled)
            {
                state.onEnableCalled = false;
                if (b is MonoBehaviour) Call(b, "OnDisable", null);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.IsAlive || !b.gameObject.activeInHierarchy) return;
            if (b.m_Enabled) Activate(b); else Deactivate(b);
        }

        /// <summary>An object's activeInHierarchy changed: its components, and those below it that follow it, hear of it.</summary>
        internal static void HierarchyActivityChanged(GameObject go, bool nowActive, bool thisOnly = false)
        {
            if (go.m_IsAsset || (nowActive && s_SuspendDepth > 0)) return;
            foreach (var c in go.m_Components.ToList())
            {
                if (nowActive) Activate(c);
                else
                {
                    Deactivate(c);
                    var mb = c as MonoBehaviour;
                    if (mb != null) mb.StopAllCoroutines();
                }
            }
            if (thisOnly) return;
            foreach (var child in go.transform.Children())
                if (child.gameObject.m_ActiveSelf) HierarchyActivityChanged(child.gameObject, nowActive);
        }

        internal static void ComponentDestroyed(Component c)
        {
            var state = StateOf(c);
            Deactivate(c);
            var b = c as MonoBehaviour;
            if (b != null)
            {
                b.StopAllCoroutines();
                s_Invokes.RemoveAll(i => i.target == b);
                if (state.awoken) Call(b, "OnDestroy", null);
                s_Behaviours.Remove(b);
            }
            if (c is Animator) s_Animators.Remove((Animator)c);
            s_States.Remove(c);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunPendingDestroys()
        {
            var due = s_PendingDestroy.Where(p => p.Value <= Time.time).ToList();
            s_PendingDestroy.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) if (p.Key) p.Key.DestroyNow();
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition);
            s_Methods[key] = found;
            return found;
        }

        /// <summary>Calls a message method as Unity does; an exception is logged and the loop goes on.</summary>
        internal static object Call(Component target, string name, object arg)
        {
            var m = FindMethod(target.GetType(), name, 0);
            var args = new object[0];
            if (arg != null || m == null)
            {
                var withArg = FindMethod(target.GetType(), name, 1);
                if (withArg != null) { m = withArg; args = new[] { arg }; }
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool SendMessageTo(MonoBehaviour target, string name, object arg)
        {
            if (FindMethod(target.GetType(), name, 0) == null && FindMethod(target.GetType(), name, 1) == null) return false;
            Call(target, name, arg);
            return true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.IsAlive || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, methodName);
            owner.m_Coroutines.Add(c);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void CoroutineStopped(Coroutine c)
        {
            s_Coroutines.Remove(c);
            if (c.m_Owner != null) c.m_Owner.m_Coroutines.Remove(c);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var c in s_Coroutines.ToList())
            {
                if (c.m_Done) continue;
                if (!c.m_Owner.IsAlive) { c.Stop(); continue; }
                if (c.m_WaitEndOfFrame != endOfFrame) continue;
                if (c.IsWaiting()) continue;
                Step(c);
            }
        }

        /// <summary>Runs the coroutine until its next wait.</summary>
        static void Step(Coroutine c)
        {
            c.ClearWait();
            while (!c.m_Done)
            {
                var top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.Stop();
                    return;
                }
                if (!moved)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0) c.Stop();
                    continue;
                }
                var yielded = top.Current;
                var nested = yielded as IEnumerator;
                if (nested != null) { c.m_Stack.Push(nested); continue; }
                c.WaitFor(yielded);
                return;
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            s_Invokes.Add(new PendingInvoke { target = target, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_Invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return s_Invokes.Any(i => i.target == target && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (var i in s_Invokes.ToList())
            {
                if (i.at > Time.time || !s_Invokes.Contains(i)) continue;
                if (i.repeat > 0) i.at += i.repeat; else s_Invokes.Remove(i);
                // A method name with no match on the target does nothing here and logs nothing.
                // Unity logs an error when an Invoke cannot be called.
                if (i.target.IsAlive) Call(i.target, i.method, null);
            }
        }
    }
}
