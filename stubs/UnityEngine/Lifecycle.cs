// Stand-in for the Unity engine (UnityEngine): the frame loop driven by the host (EngineHost), Time, lifecycle messages, coroutines, Invoke, Instantiate and the main-thread SynchronizationContext.
using System;
using System.Linq;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: it drives frames and resets the world.</summary>
    public static class EngineHost
    {
        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        private static double _lastFrame = -1;

        /// <summary>One frame; deltaTime is the real time since the previous frame, at most 0.1 s.</summary>
        public static void Frame()
        {
            double now = clock.Elapsed.TotalSeconds;
            Frame(_lastFrame < 0 ? 0.02f : (float)Math.Min(0.1, now - _lastFrame));
        }

        public static void Frame(float deltaTime)
        {
            _lastFrame = clock.Elapsed.TotalSeconds;
            Engine.RunFrame(deltaTime);
        }

        /// <summary>Frames, paced as Unity paces them, until the condition holds or the wall-clock timeout passes.</summary>
        public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.Elapsed.TotalSeconds >= timeoutSeconds) return false;
                PacedFrame();
            }
            return true;
        }

        public static void RunFor(float seconds)
        {
            var sw = Stopwatch.StartNew();
            while (sw.Elapsed.TotalSeconds < seconds)
            {
                PacedFrame();
            }
        }

        /// <summary>One frame, then the rest of its time: 1/Application.targetFrameRate where the game sets one, else a few ms.</summary>
        private static void PacedFrame()
        {
            double start = clock.Elapsed.TotalSeconds;
            Frame();
            double interval = Application.targetFrameRate > 0 ? 1.0 / Application.targetFrameRate : 0.005;
            double left = start + interval - clock.Elapsed.TotalSeconds;
            if (left > 0) Thread.Sleep(TimeSpan.FromSeconds(left));
        }

        /// <summary>Destroys every object and scene, drops pending work, resets Time; scene registrations stay.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Application.targetFrameRate = -1;
            _lastFrame = -1;
        }
    }

    public static class Time
    {
        internal static double now, fixedNow;
        internal static float delta;
        internal static bool inFixed;

        /// <summary>
        /// Inside FixedUpdate this still gives the frame's time; Unity returns Time.fixedTime
        /// there.
        /// </summary>
        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get { return (float)fixedNow; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)EngineHost.clock.Elapsed.TotalSeconds; } }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double resumeAt;
        internal int lastFrame;
        internal bool done;
    }

    public partial class MonoBehaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.routines.FindAll(c => ReferenceEquals(c.owner, this) && c.root == routine).ForEach(Engine.Finish);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.owner, this)) Engine.Finish(routine);
        }


        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, at = Time.now + time, rate = repeatRate });
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this)); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.name == methodName); }
    }

    /// <summary>Posted callbacks run on the thread that calls EngineHost.Frame, during the frame.</summary>
    internal sealed class MainThreadContext : SynchronizationContext
    {
        private readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> _queue = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();
        internal int threadId = -1;

        public override void Post(SendOrPostCallback d, object state) { _queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state)); }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Environment.CurrentManagedThreadId == threadId)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() { return this; }

        internal void Run()
        {
            for (int n = _queue.Count; n > 0 && _queue.TryDequeue(out var item); n--)
            {
                try { item.Key(item.Value); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal void Clear() { _queue.Clear(); }
    }

    internal static class Engine
    {
        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string name;
            internal double at;
            internal float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly MainThreadContext context = new MainThreadContext();
        private static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int frameSerial;

        internal static void RunFrame(float dt)
        {
            if (SynchronizationContext.Current != context) SynchronizationContext.SetSynchronizationContext(context);
            context.threadId = Environment.CurrentManagedThreadId;
            frameSerial++;
            Time.delta = dt * Time.timeScale;
            Time.now += Time.delta;
            Input.BeginFrame();
            SceneManager.Process();
            // Newest first: a scene's children start before the objects that hold them.
            foreach (var mb in Enumerable.Reverse(behaviours.ToArray()))
            {
                if (!mb.started && mb.enableNotified && !mb.destroyed)
                {
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator e) StartRoutine(mb, e, "Start");
                }
            }
            Time.inFixed = true;
            for (int steps = 0; Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6; steps++)
            {
                // After ten steps the fixed clock jumps to Time.now and the remaining time is
                // dropped; Unity instead limits a frame's time by Time.maximumDeltaTime, a third
                // of a second by default.
                if (steps == 10)
                {
                    Time.fixedNow = Time.now;
                    break;
                }
                Time.fixedNow += Time.fixedDeltaTime;
                Pass("FixedUpdate");
            }
            Time.inFixed = false;
            Pass("Update");
            context.Run();
            ResumeRoutines(false);
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at > Time.now || !invokes.Contains(inv)) continue;
                if (inv.rate > 0) inv.at += inv.rate;
                else invokes.Remove(inv);
                if (inv.owner.destroyed) invokes.Remove(inv);
                else if (!CallMessage(inv.owner, inv.name, null)) Debug.LogError("Trying to Invoke method: " + inv.name + " couldn't be called.");
            }
            Pass("LateUpdate");
            ResumeRoutines(true);
            foreach (var item in destroyQueue.ToArray())
            {
                if (item.Value <= Time.now + 1e-6)
                {
                    destroyQueue.Remove(item);
                    Object.DestroyImmediate(item.Key);
                }
            }
            Time.frameCount++;
        }

        private static void Pass(string message)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.started && mb.enableNotified && !mb.destroyed) Send(mb, message);
            }
        }

        internal static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                if (!go.destroyed && ReferenceEquals(go.transform.parentTransform, null)) DestroyGameObject(go);
            }
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            routines.Clear();
            invokes.Clear();
            context.Clear();
            Input.Reset();
            SceneManager.Reset();
            Time.now = Time.fixedNow = 0;
            Time.delta = 0;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            Application.QuitRequested = false;
        }

        /// <summary>A message method by name on the type or its bases (private ones too), as Unity finds them.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (_methods.TryGetValue(key, out var found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc)
                    {
                        found = m;
                        break;
                    }
                }
            }
            _methods[key] = found;
            return found;
        }

        private static object Call(MethodInfo m, MonoBehaviour mb, object[] args)
        {
            try
            {
                return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static object Send(MonoBehaviour mb, string message)
        {
            var m = FindMethod(mb.GetType(), message, 0);
            return m == null ? null : Call(m, mb, null);
        }

        /// <summary>SendMessage/Invoke: a method with one parameter gets the value, one without gets none.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
        {
            Type t = mb.GetType();
            var m = arg != null ? FindMethod(t, name, 1) ?? FindMethod(t, name, 0) : FindMethod(t, name, 0) ?? FindMethod(t, name, 1);
            if (m == null) return false;
            Call(m, mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
            return true;
        }

        internal static void Broadcast(string message, object arg)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) CallMessage(mb, message, arg);
            }
        }

        internal static void Activate(GameObject go, MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.enableNotified && !mb.destroyed && go.activeInHierarchy)
            {
                mb.enableNotified = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled != mb.enableNotified)
            {
                mb.enableNotified = mb.enabled;
                Send(mb, mb.enabled ? "OnEnable" : "OnDisable");
            }
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool active = go.activeInHierarchy;
            if (active && !wasActive) ActivateTree(go);
            else if (!active && wasActive) DeactivateTree(go);
        }

        private static void ActivateTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Activate(go, mb);
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelfFlag && go.activeInHierarchy) ActivateTree(child.gameObject);
            }
        }

        private static void DeactivateTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    StopRoutines(mb);
                    if (mb.enableNotified)
                    {
                        mb.enableNotified = false;
                        Send(mb, "OnDisable");
                    }
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelfFlag) DeactivateTree(child.gameObject);
            }
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) DeactivateTree(go);
            var tree = go.GetComponentsInChildren<Transform>(true);
            foreach (var t in tree)
            {
                foreach (var c in t.gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour mb) Forget(mb);
                }
            }
            foreach (var t in tree)
            {
                foreach (var c in t.gameObject.components) c.destroyed = true;
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            var parent = go.transform.parentTransform;
            if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
                return;
            }
            if (c is MonoBehaviour mb)
            {
                if (mb.enableNotified)
                {
                    mb.enableNotified = false;
                    Send(mb, "OnDisable");
                }
                Forget(mb);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        private static void Forget(MonoBehaviour mb)
        {
            StopRoutines(mb);
            invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            behaviours.Remove(mb);
            if (mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = e, methodName = name };
            co.stack.Push(e);
            routines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            co.lastFrame = frameSerial;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) Finish(co);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                if ((y is Coroutine other && other.done) || (y is AsyncOperation op && op.isDone)) continue;
                co.wait = y;
                co.resumeAt = y is WaitForSeconds w ? Time.now + w.seconds : 0;
                return;
            }
        }

        private static void ResumeRoutines(bool endOfFrame)
        {
            foreach (var co in routines.ToArray())
            {
                if (co.done) continue;
                object w = co.wait;
                bool ready = w is WaitForEndOfFrame ? endOfFrame
                    : !endOfFrame && co.lastFrame != frameSerial && (w is WaitForSeconds ? Time.now + 1e-6 >= co.resumeAt
                        : w is Coroutine c ? c.done : !(w is AsyncOperation op) || op.isDone);
                if (ready) Step(co);
            }
        }

        internal static void Finish(Coroutine co)
        {
            co.done = true;
            routines.Remove(co);
        }

        internal static void StopRoutines(MonoBehaviour mb)
        {
            foreach (var co in routines.ToArray())
            {
                if (ReferenceEquals(co.owner, mb)) Finish(co);
            }
        }
    }

    /// <summary>Instantiate: copies a GameObject tree with its components' fields (references inside the tree remapped).</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(src, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            root.name = src.name + "(Clone)";
            if (pos.HasValue)
            {
                root.transform.position = pos.Value;
                root.transform.rotation = rot.Value;
            }
            if (parent != null) root.transform.SetParent(parent, worldStays || pos.HasValue);
            root.SetActive(src.activeSelf);
            return map[original];
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.activeSelfFlag = false;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyFrom(src.transform);
            ((RectTransform)go.transform).CopyRect((RectTransform)src.transform);
            foreach (var c in src.components)
            {
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponentInternal(c.GetType(), false);
            }
            foreach (var child in src.transform.children)
            {
                var cg = CopyTree(child.gameObject, map);
                cg.transform.SetParent(go.transform, false);
                cg.activeSelfFlag = child.gameObject.activeSelfFlag;
            }
            return go;
        }

        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engineType && !Serializer.IsSerialized(f)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            // A UnityEvent becomes a new empty event, so the clone loses its persistent listeners;
            // Unity's Instantiate copies them.
            if (value is UnityEventBase) return Activator.CreateInstance(value.GetType());
            if (value is Array a && a.Rank == 1)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Anything else, including instances of serializable classes, is shared by reference
            // with the original; Unity's Instantiate gives the clone its own copies.
            return value;
        }
    }
}
