// Stand-in for the Unity engine's player loop (not Unity): lifecycle messages, coroutines,
// Instantiate and Destroy, scene loading, and the loop's SynchronizationContext on which UniTask
// resumes. The host (example/ and the tests) drives it frame by frame with Frame(dt).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> doomed = new List<Object>();
        private static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        private static readonly List<Wait> waits = new List<Wait>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly LoopContext context = new LoopContext();
        private static string pendingScene;

        // While true, new GameObjects are prefabs: kept outside the scene, with no lifecycle.
        public static bool prefabMode;

        public static string sceneName { get; private set; }

        // The running scene's root objects, in order (the host's renderer stand-in reads them).
        public static IReadOnlyList<GameObject> Roots => roots;

        public static void AddScene(string name, System.Action build) => scenes[name] = build;

        public static T Prefab<T>(Func<T> build)
        {
            var old = prefabMode;
            prefabMode = true;
            try { return build(); }
            finally { prefabMode = old; }
        }

        // Runs host code on the loop's context, as engine code runs.
        public static void Invoke(System.Action action)
        {
            var old = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                action();
                Drain();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
            }
        }

        public static void LoadScene(string name) => Invoke(() => Build(name));

        public static void Frame(float deltaTime) => Invoke(() =>
        {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            Time.frameCount++;
            Input.NextFrame();
            RunStarts();
            // FixedUpdate runs exactly once per frame here, whatever deltaTime is, unlike Unity,
            // which runs it zero or more times per frame on a fixed timestep.
            Broadcast("FixedUpdate");
            Resume(PlayerLoopTiming.FixedUpdate);
            RunStarts();
            Broadcast("Update");
            RunCoroutines();
            Resume(PlayerLoopTiming.Update);
            EndOfFrame();
        });

        // Host side: a fresh start for the next test, with nothing left running.
        public static void Reset()
        {
            foreach (var root in roots.ToArray()) Kill(root);
            behaviours.Clear();
            doomed.Clear();
            waits.Clear();
            pendingScene = null;
            while (context.Next(out _))
            {
            }
            Input.Release();
            Debug.logged.Clear();
            Debug.exceptions.Clear();
        }

        internal static void RequestScene(string name) => pendingScene = name;

        private static void Build(string name)
        {
            foreach (var root in roots.ToArray()) Kill(root);
            sceneName = name;
            scenes[name]();
        }

        private static void EndOfFrame()
        {
            // Destroyed objects and components get no OnDisable or OnDestroy here, unlike Unity,
            // which sends both; they are only marked destroyed and detached.
            foreach (var o in doomed.ToArray())
                if (o is GameObject go) Kill(go);
                else if (o is Component c && !c.destroyed)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    if (c is MonoBehaviour mb) mb.routines.Clear();
                }
            doomed.Clear();
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                Build(name);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static void Destroy(Object o)
        {
            if (o && !doomed.Contains(o)) doomed.Add(o);
        }

        private static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
            MarkDestroyed(go);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) mb.routines.Clear();
            }
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static IEnumerable<GameObject> LiveObjects() => roots.ToArray().SelectMany(Tree);

        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            go.destroyed
                ? Enumerable.Empty<GameObject>()
                : new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

        // ---- lifecycle ----

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                      BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        internal static void Call(object target, string name)
        {
            var m = Method(target.GetType(), name);
            if (m == null) return;
            try
            {
                m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Added(Component c)
        {
            if (!c.gameObject.live) return;
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) Awaken(c);
        }

        private static void Awaken(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (!(c is Behaviour b) || b.enabled) Call(c, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (!c.awoken) Awaken(c);
                else if (!(c is Behaviour b) || b.enabled) Call(c, "OnEnable");
            foreach (var child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            // Deactivating stops the coroutines of the object and its children but sends no
            // OnDisable, unlike Unity, which calls OnDisable on each enabled behaviour.
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true)) mb.routines.Clear();
        }

        internal static void Enabled(Behaviour b)
        {
            if (b.awoken && b.gameObject.live && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        private static bool Running(MonoBehaviour b) =>
            !b.destroyed && b.awoken && b.isActiveAndEnabled && b.gameObject.live;

        private static void RunStarts()
        {
            bool any;
            do
            {
                any = false;
                foreach (var b in behaviours.ToArray())
                    if (!b.started && Running(b))
                    {
                        any = b.started = true;
                        Call(b, "Start");
                    }
                Drain();
            } while (any);
        }

        private static void Broadcast(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && Running(b)) Call(b, message);
            Drain();
        }

        // ---- objects ----

        internal static object New(Type type)
        {
            var o = Activator.CreateInstance(type, true);
            Serializer.FillNulls(o);
            return o;
        }

        internal static T Clone<T>(T original, Transform parent, (Vector3 position, Quaternion rotation)? pose)
            where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Prefab(() => CopyTree(source, map));
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) Serializer.CopyFields(c, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent);
            else
            {
                copy.inScene = true;
                roots.Add(copy);
            }
            if (pose.HasValue)
            {
                copy.transform.position = pose.Value.position;
                copy.transform.rotation = pose.Value.rotation;
            }
            if (copy.live)
            {
                foreach (var go in Tree(copy))
                    behaviours.AddRange(go.components.OfType<MonoBehaviour>());
                Activate(copy);
            }
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { active = source.active };
            map[source] = go;
            foreach (var c in source.components)
            {
                var copy = (Component)New(c.GetType());
                go.Attach(copy);
                map[c] = copy;
            }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.rotation = source.transform.rotation;
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform);
            return go;
        }

        // ---- coroutines ----

        internal sealed class Routine
        {
            public IEnumerator body;
            public int frame;
            public double until;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { body = body };
            owner.routines.Add(r);
            Step(owner, r);
            return new Coroutine();
        }

        private static void Step(MonoBehaviour owner, Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    owner.routines.Remove(r);
                    return;
                }
            }
            catch (Exception e)
            {
                owner.routines.Remove(r);
                Debug.LogException(e);
                return;
            }
            r.frame = Time.frameCount;
            // Only WaitForSeconds holds a coroutine past the next frame. Any other yielded value,
            // such as a WaitUntil, a nested IEnumerator or a Coroutine, resumes it on the next
            // frame, unlike Unity, which waits for the condition or the nested coroutine.
            r.until = r.body.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }

        private static void RunCoroutines()
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
                foreach (var r in b.routines.ToArray())
                    if (r.frame < Time.frameCount && Time.now >= r.until) Step(b, r);
            }
            Drain();
        }

        // ---- UniTask's player loop ----

        private sealed class Wait
        {
            public PlayerLoopTiming timing;
            public Func<bool> ready;
            public int frame;
            public TaskCompletionSource<bool> done;
        }

        internal static Task Schedule(PlayerLoopTiming timing, Func<bool> ready)
        {
            var w = new Wait
            {
                timing = timing, ready = ready, frame = Time.frameCount,
                done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously)
            };
            waits.Add(w);
            return w.done.Task;
        }

        private static void Resume(PlayerLoopTiming timing)
        {
            foreach (var w in waits.ToArray())
            {
                if (w.timing != timing || w.frame >= Time.frameCount) continue;
                try
                {
                    if (!w.ready()) continue;
                    waits.Remove(w);
                    w.done.SetResult(true);
                }
                catch (Exception e)
                {
                    waits.Remove(w);
                    w.done.SetException(e);
                }
            }
            Drain();
        }

        private static void Drain()
        {
            while (context.Next(out var work))
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
        }

        private sealed class LoopContext : SynchronizationContext
        {
            private readonly Queue<System.Action> queue = new Queue<System.Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (queue) queue.Enqueue(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state) => d(state);

            public override SynchronizationContext CreateCopy() => this;

            public bool Next(out System.Action work)
            {
                lock (queue) return queue.TryDequeue(out work);
            }
        }
    }

    public static class Time
    {
        internal static double now;
        internal static int frameCount;

        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Return,
        Escape,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        A,
        D
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> before = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>
        /// Names are parsed as KeyCode member names, ignoring case, so "a", "return" and "escape"
        /// work here. Unity names such as "left" or "up" throw ArgumentException in this stub,
        /// where Unity reads them as the arrow keys.
        /// </summary>
        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));

        internal static bool GetKeyDown(KeyCode key) => down.Contains(key);

        // Host side: the keys the player holds down.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) held.Add(key);
            else held.Remove(key);
        }

        internal static void Release() => held.Clear();

        internal static void NextFrame()
        {
            down = new HashSet<KeyCode>(held.Except(before));
            before = new HashSet<KeyCode>(held);
        }
    }

    public static class Debug
    {
        // Host side: what was logged, and the exceptions among it.
        public static readonly List<string> logged = new List<string>();
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static bool toConsole = true;

        public static void Log(object message) => Write(message == null ? "Null" : message.ToString());

        public static void LogException(Exception exception)
        {
            exceptions.Add(exception);
            Write(exception.ToString());
        }

        private static void Write(string text)
        {
            logged.Add(text);
            if (toConsole) Console.WriteLine(text);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}
