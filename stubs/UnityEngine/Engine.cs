// Stand-in for the Unity player loop: lifecycle messages by name, the frame loop (one fixed step of 0.02 s), invokes,
// coroutines, end-of-frame destroys, trigger/collision messages, visibility and OnMouseDown. The host (example/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner; internal IEnumerator Routine; internal string MethodName;
        internal Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Waiting; internal float WaitUntilTime; internal bool Done;
    }
    public partial class YieldInstruction { }
    public sealed partial class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed partial class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
    public sealed partial class WaitForFixedUpdate : YieldInstruction { }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null; public bool MoveNext() => keepWaiting; public void Reset() { }
    }
    public sealed partial class WaitUntil : CustomYieldInstruction { readonly Func<bool> p; public WaitUntil(Func<bool> p) { this.p = p; } public override bool keepWaiting => !p(); }
    public sealed partial class WaitWhile : CustomYieldInstruction { readonly Func<bool> p; public WaitWhile(Func<bool> p) { this.p = p; } public override bool keepWaiting => p(); }

    public static partial class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Outside FixedUpdate, deltaTime is always 0.02 * timeScale in this stub. In Unity it is
        /// the measured length of the last frame, so frame-rate-dependent code gets the same step
        /// every frame here.
        /// </summary>
        public static float deltaTime => Engine.InFixed ? fixedDeltaTime * timeScale : 0.02f * timeScale;
        /// <summary>
        /// Always 0.02 in this stub, where Unity gives the real time the last frame took.
        /// </summary>
        public static float unscaledDeltaTime => 0.02f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static partial class Engine
    {
        public sealed class SceneData { public string Name; public bool Loaded; public int BuildIndex; }
        public static event Action PerFrame;
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<SceneData> loadedScenes = new List<SceneData>();
        internal static SceneData ActiveSceneData;
        internal static readonly SceneData DontDestroyScene = new SceneData { Name = "DontDestroyOnLoad", Loaded = true, BuildIndex = -1 };
        internal static SceneData CreationScene;
        public static bool CreatingAsset;
        internal static bool InFixed;
        internal static float LevelLoadTime;
        static int loading;
        static readonly List<GameObject> loadedDuringLoad = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        sealed class InvokeEntry { public MonoBehaviour Owner; public string Method; public float At, Rate; }
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<Renderer> visible = new HashSet<Renderer>();
        public static Action<string> Log = s => Console.WriteLine(s);

        internal static void Register(GameObject g) { all.Add(g); if (loading > 0) loadedDuringLoad.Add(g); }
        internal static IEnumerable<GameObject> SceneObjects() => all.Where(g => !g.destroyed && !g.IsAsset).ToList();
        public static IEnumerable<GameObject> AllSceneObjects => SceneObjects();

        internal static Component NewComponent(Type t, GameObject g)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = g;
            return c;
        }

        /// <summary>Makes a prefab / asset GameObject: never receives messages and is not found by Find*.</summary>
        public static GameObject NewAsset(string name, params Type[] types) { CreatingAsset = true; try { return new GameObject(name, types); } finally { CreatingAsset = false; } }

        public static void BeginLoad() => loading++;
        public static void EndLoad()
        {
            if (--loading > 0) return;
            var list = loadedDuringLoad.ToList(); loadedDuringLoad.Clear();
            foreach (var g in list) if (!g.destroyed && (g.transform.parent == null || !list.Contains(g.transform.parent.gameObject))) Sync(g);
        }

        static bool Live(GameObject g) => g != null && !g.destroyed && !g.IsAsset;

        internal static void Sync(GameObject g)
        {
            if (loading > 0 || !Live(g)) return;
            foreach (var c in g.components.ToList()) Sync(c);
            foreach (var ch in g.transform.children.ToList()) Sync(ch.gameObject);
        }

        internal static void Sync(Component c)
        {
            var g = c.go;
            if (loading > 0 || c.destroyed || !Live(g)) return;
            bool activeH = g.activeInHierarchy;
            if (activeH && !c.awoken) { c.awoken = true; if (c is MonoBehaviour) CallByName(c, "Awake"); }
            if (c.destroyed) return;
            bool want = c.awoken && activeH && (!(c is Behaviour b) || b.enabled);
            if (want == c.onEnabledCalled) return;
            c.onEnabledCalled = want;
            if (c is MonoBehaviour) CallByName(c, want ? "OnEnable" : "OnDisable");
            if (!want && !g.activeInHierarchy) StopCoroutines(c as MonoBehaviour, x => true);
        }

        internal static MethodInfo FindMethod(Type t, string name, int argc)
        {
            if (methodCache.TryGetValue((t, name + "/" + argc), out var m)) return m;
            for (var k = t; k != null && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc)
                    ?? (argc == 1 ? null : k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length > argc && x.GetParameters().Skip(argc).All(p => p.IsOptional)));
            methodCache[(t, name + "/" + argc)] = m;
            return m;
        }

        public static object CallByName(object target, string name, params object[] args)
        {
            var m = FindMethod(target.GetType(), name, args.Length);
            if (m == null && args.Length == 1) m = FindMethod(target.GetType(), name, 0);
            if (m == null) return null;
            var ps = m.GetParameters();
            var a = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) a[i] = i < args.Length ? args[i] : ps[i].DefaultValue;
            object r;
            try { r = m.Invoke(target, a); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            // An IEnumerator returned by Awake or OnEnable is started as a coroutine here too. In
            // Unity only Start may be a coroutine, and Awake cannot act as one.
            if (r is IEnumerator en && target is MonoBehaviour mb && (name == "Start" || name == "Awake" || name == "OnEnable")) { StartCoroutine(mb, en); return null; }
            return r;
        }

        static void Message(string name, params object[] args)
        {
            foreach (var g in SceneObjects())
                if (g.activeInHierarchy)
                    foreach (var c in g.components.ToList())
                        if (c is MonoBehaviour b && b.started && b.isActiveAndEnabled) CallByName(c, name, args);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList())
                    .OfType<MonoBehaviour>().Where(b => !b.started && b.awoken && b.isActiveAndEnabled).ToList();
                if (pending.Count == 0) return;
                foreach (var b in pending) if (!b.started && b.isActiveAndEnabled) { b.started = true; CallByName(b, "Start"); }
            }
        }

        /// <summary>Runs one frame: physics, FixedUpdate, Update, invokes, coroutines, tweens, LateUpdate, destroys.</summary>
        public static void Step()
        {
            RunPendingSceneLoads();
            Time.frameCount++;
            // Each frame advances the clock by exactly 0.02 scaled seconds, and unscaledTime by
            // exactly 0.02 seconds. Unity advances both by the real elapsed frame time.
            Time.time += 0.02f * Time.timeScale;
            Time.unscaledTime += 0.02f;
            RunStarts();
            // Trigger and collision messages are sent here, before FixedUpdate. Unity runs
            // FixedUpdate first and simulates physics and sends these messages after it.
            if (Time.timeScale > 0) Physics();
            RunStarts();
            InFixed = true;
            // FixedUpdate runs exactly once per frame whatever fixedDeltaTime holds. Unity runs it
            // zero or more times per frame to keep up with the time accumulated in fixedDeltaTime
            // steps.
            if (Time.timeScale > 0) Message("FixedUpdate");
            InFixed = false;
            RunStarts();
            Mouse();
            Message("Update");
            RunInvokes();
            RunCoroutines();
            PerFrame?.Invoke();
            RunStarts();
            Message("LateUpdate");
            Visibility();
            RunDestroys();
            Input.EndFrame();
            RunPendingSceneLoads();
        }

        public static void Run(float seconds) { int n = (int)Math.Round(seconds / 0.02f); for (int i = 0; i < n; i++) Step(); }

        // ---- invokes
        internal static void AddInvoke(MonoBehaviour o, string m, float t, float rate) => invokes.Add(new InvokeEntry { Owner = o, Method = m, At = Time.time + t, Rate = rate });
        internal static void CancelInvoke(MonoBehaviour o, string m) => invokes.RemoveAll(i => i.Owner == (object)o && (m == null || i.Method == m));
        internal static bool IsInvoking(MonoBehaviour o, string m) => invokes.Any(i => i.Owner == (object)o && (m == null || i.Method == m));
        static void RunInvokes()
        {
            foreach (var i in invokes.ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.Owner == null) { invokes.Remove(i); continue; }
                if (Time.time + 1e-4f < i.At || !i.Owner.gameObject.activeInHierarchy) continue;
                if (i.Rate >= 0) i.At += Math.Max(i.Rate, 0.02f); else invokes.Remove(i);
                CallByName(i.Owner, i.Method);
            }
        }

        // ---- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method = null)
        {
            var c = new Coroutine { Owner = owner, Routine = routine, MethodName = method };
            if (routine == null) { c.Done = true; return c; }
            c.Stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            if (owner is null) return;
            foreach (var c in coroutines.Where(c => c.Owner == (object)owner && which(c)).ToList()) { c.Done = true; coroutines.Remove(c); }
        }
        static bool Ready(Coroutine c)
        {
            switch (c.Waiting)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time + 1e-4f >= c.WaitUntilTime;
                case WaitForSecondsRealtime _: return Time.unscaledTime + 1e-4f >= c.WaitUntilTime;
                case Coroutine other: return other.Done;
                case AsyncOperation op: return op.isDone;
                // WaitForFixedUpdate, WaitForEndOfFrame and any other yielded object fall through
                // to here and resume in the next frame's coroutine pass, after Update. In Unity,
                // WaitForEndOfFrame resumes at the end of the same frame and WaitForFixedUpdate
                // after the next physics step.
                default: return true;
            }
        }
        static void Advance(Coroutine c)
        {
            while (!c.Done)
            {
                if (c.Owner == null) { c.Done = true; break; }
                var top = c.Stack.Peek();
                bool more;
                more = top.MoveNext();
                if (c.Done) break;
                if (!more) { c.Stack.Pop(); if (c.Stack.Count == 0) { c.Done = true; break; } continue; }
                var y = top.Current;
                c.Waiting = y;
                if (y is WaitForSeconds w) c.WaitUntilTime = Time.time + w.seconds;
                else if (y is WaitForSecondsRealtime wr) c.WaitUntilTime = Time.unscaledTime + wr.seconds;
                else if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.Stack.Push(nested); c.Waiting = null; continue; }
                else if (y is CustomYieldInstruction cy) { c.Stack.Push(cy); c.Waiting = null; }
                break;
            }
            if (c.Done) coroutines.Remove(c);
        }
        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.Done) continue;
                if (c.Owner == null || !c.Owner.gameObject.activeInHierarchy) { c.Done = true; coroutines.Remove(c); continue; }
                if (Ready(c)) { c.Waiting = null; Advance(c); }
            }
        }

        // ---- destroy
        internal static void Destroy(Object o, float t) { if (!(o is null)) toDestroy.Add((o, Time.time + t)); }
        static void RunDestroys()
        {
            foreach (var d in toDestroy.ToList())
            {
                if (Time.time + 1e-4f < d.at) continue;
                toDestroy.Remove(d);
                DestroyNow(d.obj);
            }
        }
        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var ch in g.transform.children.ToList()) DestroyNow(ch.gameObject);
                foreach (var c in g.components.ToList()) DestroyComponent(c);
                g.destroyed = true;
                g.transform.parentT?.children.Remove(g.transform);
                all.Remove(g);
            }
            else if (o is Transform tr) DestroyNow(tr.gameObject);
            else if (o is Component c) { DestroyComponent(c); c.go?.components.Remove(c); }
            else { if (o is ScriptableObject) { CallByName(o, "OnDisable"); CallByName(o, "OnDestroy"); } o.destroyed = true; }
        }
        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && c.onEnabledCalled) { c.onEnabledCalled = false; CallByName(c, "OnDisable"); }
            if (c is MonoBehaviour && c.awoken) CallByName(c, "OnDestroy");
            c.destroyed = true;
            StopCoroutines(c as MonoBehaviour, x => true);
            invokes.RemoveAll(i => ReferenceEquals(i.Owner, c));
        }

        // ---- physics: trigger and collision messages between enabled colliders of active objects
        static void Physics()
        {
            var cols = SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled && (c.attachedRigidbody == null || c.attachedRigidbody.simulated)).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var a = cols[i]; var b = cols[j];
                    // Overlap is tested only on axis-aligned bounds, so shapes whose boxes touch
                    // count as contacts. Unity tests the colliders' actual shapes.
                    if (a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
                    if (!Physics2D.GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            foreach (var p in contacts.ToList())
                if (!now.Contains(p)) { contacts.Remove(p); PairMessage(p, "Exit"); }
            foreach (var p in now)
            {
                bool isNew = contacts.Add(p);
                PairMessage(p, isNew ? "Enter" : "Stay");
            }
        }
        static void PairMessage((Collider2D a, Collider2D b) p, string kind)
        {
            // A trigger pair gets messages here even when neither collider has a Rigidbody2D. In
            // Unity, trigger messages need a Rigidbody2D on at least one side.
            if (p.a.isTrigger || p.b.isTrigger)
            {
                Send(p.a, "OnTrigger" + kind + "2D", p.b); Send(p.b, "OnTrigger" + kind + "2D", p.a);
            }
            else if (p.a.attachedRigidbody != null || p.b.attachedRigidbody != null)
            {
                Send(p.a, "OnCollision" + kind + "2D", new Collision2D(p.b, p.a)); Send(p.b, "OnCollision" + kind + "2D", new Collision2D(p.a, p.b));
            }
        }
        static void Send(Component target, string msg, object arg)
        {
            if (target == null || target.gameObject == null || !target.gameObject.activeInHierarchy) return;
            // the collider's own object hears it, and the object of its rigidbody when that is another one
            foreach (var receiver in new[] { target.gameObject, target.attachedRigidbodyObject() }.Distinct())
                foreach (var c in receiver.components.ToList()) if (c is MonoBehaviour b && b.isActiveAndEnabled && target) CallByName(c, msg, arg);
        }
        static GameObject attachedRigidbodyObject(this Component c) { var rb = c.GetComponentInParent<Rigidbody2D>(); return rb != null ? rb.gameObject : c.gameObject; }

        // ---- renderers entering or leaving the cameras' view
        static void Visibility()
        {
            var cams = SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
            foreach (var r in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Renderer>()).ToList())
            {
                // Visibility here means the renderer's bounds overlap an enabled camera's view
                // bounds. In Unity, the message follows whether any camera, including the editor's
                // Scene view, actually renders the object.
                bool v = r.enabled && cams.Any(c => c.ViewBounds().Intersects(r.bounds));
                if (v == visible.Contains(r)) continue;
                if (v) visible.Add(r); else visible.Remove(r);
                foreach (var c in r.gameObject.components.ToList()) if (c is MonoBehaviour b && b.isActiveAndEnabled) CallByName(c, v ? "OnBecameVisible" : "OnBecameInvisible");
            }
            visible.RemoveWhere(r => r == null);
        }
        internal static bool IsVisible(Renderer r) => visible.Contains(r);

        // ---- mouse: OnMouseDown on the collider under the pointer
        static void Mouse()
        {
            if (!Input.GetMouseButtonDown(0) || Camera.main == null) return;
            var p = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var hit = Physics2D.OverlapPoint(p);
            if (hit == null) return;
            foreach (var c in hit.gameObject.components.ToList()) if (c is MonoBehaviour b && b.isActiveAndEnabled) CallByName(c, "OnMouseDown");
        }

        // ---- scenes
        public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        static readonly List<Action> pendingLoads = new List<Action>();
        static bool stepping;
        internal static void QueueLoad(Action a) { pendingLoads.Add(a); }
        static void RunPendingSceneLoads() { var l = pendingLoads.ToList(); pendingLoads.Clear(); foreach (var a in l) a(); }
        /// <summary>Loads the queued scenes and starts their objects, as Unity does before the first frame takes input.</summary>
        public static void FlushSceneLoads() { RunPendingSceneLoads(); RunStarts(); }
        internal static SceneData BuildScene(string name, bool single)
        {
            if (!SceneBuilders.TryGetValue(name, out var build)) throw new ArgumentException($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
            if (single)
            {
                foreach (var g in SceneObjects().Where(g => g.transform.parent == null && g.sceneData != DontDestroyScene).ToList()) DestroyNow(g);
                foreach (var s in loadedScenes) s.Loaded = false;
                loadedScenes.Clear();
            }
            var sd = new SceneData { Name = name, Loaded = true, BuildIndex = SceneBuilders.Keys.ToList().IndexOf(name) };
            loadedScenes.Add(sd);
            if (single || ActiveSceneData == null) { ActiveSceneData = sd; LevelLoadTime = Time.time; }
            var prev = CreationScene; CreationScene = sd;
            BeginLoad();
            try { build(); }
            finally { CreationScene = prev; EndLoad(); }
            Log($"[scene] loaded {name}" + (single ? "" : " (additive)"));
            SceneManagement.SceneManager.RaiseLoaded(sd, single);
            return sd;
        }
        internal static void UnloadScene(SceneData sd)
        {
            foreach (var g in SceneObjects().Where(g => g.sceneData == sd && g.transform.parent == null).ToList()) DestroyNow(g);
            sd.Loaded = false; loadedScenes.Remove(sd);
            if (ActiveSceneData == sd) ActiveSceneData = loadedScenes.FirstOrDefault();
            Log($"[scene] unloaded {sd.Name}");
        }
        /// <summary>Clears every object and scene (tests start from nothing).</summary>
        public static void Reset()
        {
            foreach (var g in all.ToList()) DestroyNow(g);
            all.Clear(); loadedScenes.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); contacts.Clear(); visible.Clear(); pendingLoads.Clear();
            // Random is reseeded with 0 on every Reset, so runs repeat the same numbers. Unity
            // seeds it itself at startup.
            ActiveSceneData = null; Time.timeScale = 1; Input.Reset(); Random.InitState(0);
            Time.time = Time.unscaledTime = LevelLoadTime = 0; Time.frameCount = 0; // the clock restarts, as in a new run
        }
    }
}
