// Stand-in for the Unity engine (headless): the frame loop and messages (Engine), Time, Screen and Camera.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives a headless frame loop in which every Frame advances exactly 1/60 second of unscaled
    /// time, whatever wall-clock time passes, so Time.time, deltaTime and realtimeSinceStartup all
    /// follow that fixed step. Unity measures real elapsed time instead. Reset reseeds Random with
    /// 0, so after a Reset the same calls give the same random numbers on every run.
    /// </summary>
    public static class Engine
    {
        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading;
        static bool inFrame;
        internal static double time, realtime;
        static double fixedPending;

        public static event Action<float, float> OnFrame;
        public static event Action OnReset;
        public static bool HasQuit { get; internal set; }
        public static int FrameCount { get; private set; }

        public static void Reset()
        {
            foreach (var g in objects)
                g.destroyed = true;
            foreach (var c in components)
                c.destroyed = true;
            objects.Clear();
            components.Clear();
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            doomed.Clear();
            loading = false;
            time = realtime = fixedPending = 0;
            FrameCount = 0;
            Time.timeScale = 1;
            Random.InitState(0);
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            HasQuit = false;
            Input.Clear();
            Device.OpenedUrls.Clear();
            PlayerPrefs.Forget();
            Physics2D.Clear();
            AnimatorEvents.Clear();
            OnReset?.Invoke();
        }

        public static void Frame()
        {
            inFrame = true;
            float unscaled = 1 / 60f, scaled = unscaled * Time.timeScale;
            time += scaled;
            realtime += unscaled;
            Time.deltaTime = scaled;
            Time.unscaledDeltaTime = unscaled;
            RunStarts();
            fixedPending += scaled;
            while (fixedPending >= Time.fixedDeltaTime - 1e-6)
            {
                fixedPending -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                // Time.time is not switched to a fixed-step clock while FixedUpdate runs. In
                // Unity, Time.time read inside FixedUpdate gives Time.fixedTime.
                Call("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                Time.deltaTime = scaled;
            }
            RunStarts();
            Call("Update");
            OnFrame?.Invoke(scaled, unscaled);
            RunCoroutines();
            RunInvokes();
            AnimatorEvents.Run();
            Call("LateUpdate");
            EndOfFrame();
            Input.EndFrame();
            FrameCount++;
            inFrame = false;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
                Frame();
        }

        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            for (int i = (int)Math.Round(maxSeconds * 60); i > 0 && !condition(); i--)
                Frame();
            return condition();
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found))
                return found;
            // Messages may be public or private and declared on the class or any of its bases.
            for (var t = type; found is null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsAbstract && !m.IsGenericMethodDefinition && (found is null || m.GetParameters().Length < found.GetParameters().Length))
                        found = m;
            return methods[(type, name)] = found;
        }

        internal static object Send(Component target, string name, params object[] args)
        {
            var m = Method(target.GetType(), name);
            if (m is null || target.destroyed)
                return null;
            var ps = m.GetParameters();
            var values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                values[i] = i < args.Length ? args[i] : ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
            try
            {
                return m.Invoke(target, values);
            }
            catch (Exception e)
            {
                Report(e is TargetInvocationException t ? t.InnerException : e);
                return null;
            }
        }

        // As in the engine, an exception in a script is logged and the frame goes on.
        internal static void Report(Exception e) => Console.WriteLine("Exception: " + e);

        internal static bool SendMessage(GameObject target, string name, params object[] args)
        {
            bool any = false;
            foreach (var c in target.components.ToArray())
                if (c is MonoBehaviour mb && Method(mb.GetType(), name) is not null)
                {
                    any = true;
                    Send(mb, name, args);
                }
            return any;
        }

        internal static void Refresh(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed || mb.go is null)
                return;
            if (Live(mb) && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            bool want = Live(mb) && mb.on && mb.awoken;
            if (want != mb.enabledSent)
            {
                mb.enabledSent = want;
                Send(mb, want ? "OnEnable" : "OnDisable");
            }
            if (!mb.go.activeInHierarchy)
                StopCoroutines(mb);
        }

        static bool Live(MonoBehaviour mb) => !mb.destroyed && !mb.go.held && mb.go.activeInHierarchy;

        internal static void RefreshTree(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                Refresh(c);
            foreach (var t in g.transform.children.ToArray())
                RefreshTree(t.go);
        }

        static void RunStarts()
        {
            for (int i = 0; i < components.Count; i++)
                if (components[i] is MonoBehaviour mb && mb.enabledSent && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator routine)
                        StartCoroutine(mb, routine, "Start");
                }
        }

        static void Call(string message)
        {
            int n = components.Count;
            for (int i = 0; i < n; i++)
                if (components[i] is MonoBehaviour mb && mb.enabledSent && mb.started && !mb.destroyed)
                    Send(mb, message);
        }

        internal static void ForEachActive(string message, params object[] args)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && mb.enabledSent && !mb.destroyed)
                    Send(mb, message, args);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = time + delay, rate = rate > 0 ? rate : -1 });
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.OrderBy(i => i.due).ToList())
            {
                if (inv.due > time + 1e-5 || !invokes.Contains(inv))
                    continue;
                if (inv.rate < 0 || inv.owner.destroyed)
                    invokes.Remove(inv);
                else
                    inv.due += inv.rate;
                if (inv.owner.destroyed)
                    continue;
                if (Method(inv.owner.GetType(), inv.method) is null)
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else
                    Send(inv.owner, inv.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine is null)
                return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, name = name, frame = inFrame ? FrameCount : -1 };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines)
                if (co.owner == (object)owner)
                    co.done = true;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && co.frame != FrameCount)
                    Step(co);
            coroutines.RemoveAll(co => co.done);
        }

        static void Step(Coroutine co)
        {
            try
            {
                while (!co.done)
                {
                    if (co.wait is Coroutine other && !other.done || co.wait is AsyncOperation op && !op.isDone)
                        return;
                    co.wait = null;
                    var top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        co.done = co.stack.Count == 0;
                        continue;
                    }
                    var yielded = top.Current;
                    // Any other yielded value resumes the routine at the next RunCoroutines, one
                    // frame later, whatever it is. Unity instead waits as its yield instruction
                    // says.
                    if (yielded is IEnumerator nested)
                        co.stack.Push(nested);
                    else if (yielded is Coroutine || yielded is AsyncOperation)
                        co.wait = yielded;
                    else
                        return;
                }
            }
            catch (Exception e)
            {
                Report(e);
                co.done = true;
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!(obj is null) && !obj.destroyed && !doomed.Contains(obj))
                doomed.Add(obj);
        }

        static void EndOfFrame()
        {
            while (doomed.Count > 0)
            {
                var list = doomed.ToArray();
                doomed.Clear();
                foreach (var o in list)
                    DestroyNow(o);
            }
            Compact();
            foreach (var op in loads.ToArray())
                if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    UnityEngine.SceneManagement.SceneRegistry.LoadScene(op.scene);
                    op.progress = 1;
                    op.isDone = true;
                }
        }

        internal static void Compact()
        {
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject g)
            {
                DestroyTree(g);
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (o is Transform)
                Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else
                o.destroyed = true;
        }

        static void DestroyTree(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                DestroyComponent(c);
            foreach (var t in g.transform.children.ToArray())
                DestroyTree(t.go);
            g.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed)
                return;
            if (c is MonoBehaviour mb)
            {
                if (mb.enabledSent)
                {
                    mb.enabledSent = false;
                    Send(mb, "OnDisable");
                }
                if (mb.awoken)
                    Send(mb, "OnDestroy");
                StopCoroutines(mb);
                invokes.RemoveAll(i => i.owner == (object)mb);
            }
            c.destroyed = true;
        }
    }

    public sealed class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// The default fixed step here is 1/60, the same as the frame step. Unity's default Fixed
        /// Timestep is 0.02.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 1 / 60f;
        public static float realtimeSinceStartup => (float)Engine.realtime;
    }

    public sealed class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 until Engine.SetScreen changes them. Unity reports the real display
        /// size and has no setter for these properties.
        /// </summary>
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;

        public static Camera main
        {
            get
            {
                foreach (var g in Engine.objects)
                    if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.on)
                        return c;
                return null;
            }
        }

        /// <summary>
        /// Only an orthographic camera facing along +z is modelled here, so the camera's rotation
        /// is ignored. Unity applies the camera's full transform and projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = 2 * orthographicSize / Screen.height;
            var c = transform.position;
            return Transform.V(c.x + (position.x - Screen.width / 2f) * k, c.y + (position.y - Screen.height / 2f) * k, c.z + position.z);
        }
    }
}
