// The host: Unity's part and no more. It registers the scenes built in code (Scenes/*.cs), loads one, then reads commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SceneAttribute : Attribute { public string Name; public SceneAttribute(string name) { Name = name; } }

    public static partial class Host
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>Extra lines that `show` prints for a component type (brain state, health...).</summary>
        public static readonly Dictionary<Type, Func<Component, string>> Describers = new Dictionary<Type, Func<Component, string>>();

        public static int Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            if (args.Length == 0) { Console.WriteLine("usage: dotnet run --project example -- SCENE   (scenes: " + string.Join(", ", SceneNames()) + ")"); return 1; }
            Start(args[0]);
            string line;
            while ((line = Console.ReadLine()) != null) Execute(line);
            return 0;
        }

        public static IEnumerable<string> SceneNames() => SceneMethods().Select(m => m.GetCustomAttribute<SceneAttribute>().Name);
        static IEnumerable<MethodInfo> SceneMethods() => typeof(Host).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(m => m.GetCustomAttribute<SceneAttribute>() != null);

        /// <summary>Registers every scene and loads the named one (tests call this too).</summary>
        public static void Start(string scene)
        {
            Engine.Reset();
            Engine.SceneBuilders.Clear();
            Describers.Clear();
            foreach (var m in SceneMethods()) { var mm = m; Engine.SceneBuilders[m.GetCustomAttribute<SceneAttribute>().Name] = () => mm.Invoke(null, null); }
            foreach (var s in EmptyScenes) if (!Engine.SceneBuilders.ContainsKey(s)) Engine.SceneBuilders[s] = () => { };
            HookEvents();
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
            Engine.FlushSceneLoads();
            Engine.Step(); // Unity runs the first frame (Start, Update) before the player can act
        }

        /// <summary>Scenes the game loads by name that stand for engine scenes (not written): registered empty.</summary>
        public static readonly List<string> EmptyScenes = new List<string> { "GUI_District_1", "GUI_District_2", "GUI_District_3", "GUI_District_4", "GUI_Popup_LevelRecap", "Z1Q2" };

        public static void Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            var p = Split(line);
            try
            {
                switch (p[0])
                {
                    case "wait": Engine.Run(F(p[1])); break;
                    case "click": Click(p[1]); break;
                    case "tap": if (p.Length == 3) Tap(new Vector3(F(p[1]), F(p[2]))); else Tap(Find(p[1], true).transform.position); break;
                    case "move": Find(p[1], false).transform.position = new Vector3(F(p[2]), F(p[3]), Find(p[1], false).transform.position.z); Engine.Step(); break;
                    case "drag": Drag(p[1], new Vector3(F(p[2]), F(p[3]))); break;
                    case "call": Call(p[1], p[2], p.Skip(3).ToArray()); break;
                    case "load": UnityEngine.SceneManagement.SceneManager.LoadScene(p[1]); Engine.FlushSceneLoads(); Engine.Step(); break;
                    case "show": Console.Write(Show(p.Length > 1 ? p[1] : null)); break;
                    case "seed": UnityEngine.Random.InitState(int.Parse(p[1], Inv)); break;
                    default: Console.WriteLine($"unknown command: {p[0]}"); break;
                }
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                var inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                Console.WriteLine($"! {inner.GetType().Name}: {inner.Message}");
            }
        }

        static string[] Split(string line)
        {
            var r = new List<string>(); var sb = new StringBuilder(); bool q = false;
            foreach (var ch in line)
            {
                if (ch == '"') { q = !q; continue; }
                if (ch == ' ' && !q) { if (sb.Length > 0) { r.Add(sb.ToString()); sb.Clear(); } continue; }
                sb.Append(ch);
            }
            if (sb.Length > 0) r.Add(sb.ToString());
            return r.ToArray();
        }
        static float F(string s) => float.Parse(s, Inv);

        public static GameObject Find(string name, bool activeOnly)
        {
            var all = Engine.AllSceneObjects.Where(g => g.name == name).ToList();
            var g = all.FirstOrDefault(x => x.activeInHierarchy) ?? (activeOnly ? null : all.FirstOrDefault());
            if (g == null) throw new ArgumentException($"no {(activeOnly ? "active " : "")}object named {name}");
            return g;
        }

        public static void Click(string name)
        {
            var g = Find(name, true);
            var b = g.GetComponent<Button>(); var t = g.GetComponent<Toggle>();
            if (b != null) { if (!b.isActiveAndEnabled || !b.interactable) { Console.WriteLine($"{name} is not interactable"); return; } Console.WriteLine($"> click {name}"); b.onClick.Invoke(); }
            else if (t != null)
            {
                if (!t.isActiveAndEnabled || !t.interactable) { Console.WriteLine($"{name} is not interactable"); return; }
                if (t.isOn && t.group != null && !t.group.allowSwitchOff) { Console.WriteLine($"> click {name} (stays on)"); }
                else { Console.WriteLine($"> click {name}"); t.isOn = !t.isOn; }
            }
            else throw new ArgumentException($"{name} has no Button or Toggle");
            Engine.Step();
        }

        static Vector3 ToScreen(Vector3 world) => Camera.main != null ? Camera.main.WorldToScreenPoint(world) : world;

        public static void Tap(Vector3 world)
        {
            Input.mousePosition = ToScreen(world);
            Input.Press(); Engine.Step();
            Input.Release(); Engine.Step();
        }

        public static void Drag(string name, Vector3 world)
        {
            var g = Find(name, true);
            var ped = new PointerEventData { pointerDrag = g };
            Input.mousePosition = ToScreen(g.transform.position);
            Input.Press();
            foreach (var h in g.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(ped);
            Engine.Step();
            var start = Input.mousePosition; var end = ToScreen(world);
            for (int i = 1; i <= 5; i++)
            {
                Input.mousePosition = Vector3.Lerp(start, end, i / 5f); ped.position = Input.mousePosition;
                foreach (var h in g.GetComponents<IDragHandler>()) h.OnDrag(ped);
                Engine.Step();
            }
            foreach (var h in g.GetComponents<IEndDragHandler>()) h.OnEndDrag(ped);
            Input.Release();
            Engine.Step();
        }

        public static void Call(string name, string method, string[] args)
        {
            var g = Find(name, false);
            if (method == "SetActive") { g.SetActive(bool.Parse(args[0])); Engine.Step(); return; }
            bool called = false;
            foreach (var c in g.GetComponents<Component>())
            {
                var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length && !x.IsGenericMethod);
                if (m == null) continue;
                var ps = m.GetParameters();
                var a = ps.Select((pi, i) => Convert(args[i], pi.ParameterType)).ToArray();
                Console.WriteLine($"> call {name}.{c.GetType().Name}.{method}({string.Join(", ", args)})");
                var r = m.Invoke(m.IsStatic ? null : c, a);
                if (r is System.Collections.IEnumerator en && c is MonoBehaviour mb) mb.StartCoroutine(en);
                else if (m.ReturnType != typeof(void)) Console.WriteLine($"= {Format(r)}");
                called = true;
                break;
            }
            if (!called) throw new ArgumentException($"{name} has no method {method} with {args.Length} argument(s)");
            Engine.Step();
        }

        static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t == typeof(int)) return int.Parse(s, Inv);
            if (t == typeof(float)) return float.Parse(s, Inv);
            if (t == typeof(double)) return double.Parse(s, Inv);
            if (t == typeof(bool)) return bool.Parse(s);
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t == typeof(GameObject)) return Engine.AllSceneObjects.Any(g => g.name == s) ? Find(s, false) : Resources.Load<GameObject>(s) ?? Find(s, false); // a scene object, else a prefab by resource path
            if (typeof(Component).IsAssignableFrom(t)) return Find(s, false).GetComponent(t);
            if (typeof(UnityEngine.Object).IsAssignableFrom(t)) return Resources.Load(s, t);
            throw new ArgumentException($"can't pass {s} as {t.Name}");
        }

        public static string Format(object v)
        {
            switch (v)
            {
                case null: return "null";
                case string s: return s;
                case float f: return f.ToString("0.###", Inv);
                case UnityEngine.Object o: return o ? o.name : "null";
                case System.Collections.IEnumerable e when !(v is string): return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
                default:
                    var t = v.GetType();
                    if (t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Namespace != "UnityEngine")
                        return "{" + string.Join(", ", t.GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + "=" + Format(f.GetValue(v)))) + "}";
                    return System.Convert.ToString(v, Inv);
            }
        }

        /// <summary>Prints each of the project's events (PrileRel.Cybercity.Events) as it is triggered.</summary>
        static bool hooked;
        static void HookEvents()
        {
            if (hooked) return;
            hooked = true;
            MoreMountains.Tools.MMEventManager.EventTriggered += e =>
            {
                var t = e.GetType();
                if (t.Namespace != "PrileRel.Cybercity.Events" && t.Name != "CorgiEngineEvent" && t.Name != "MMInventoryEvent") return;
                Console.WriteLine($"[event] {t.Name} {Members(e)}");
            };
        }
        /// <summary>The public fields and properties of an event or value object, skipping nulls.</summary>
        static string Members(object v)
        {
            var t = v.GetType();
            var values = t.GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => (f.Name, x: f.GetValue(v)))
                .Concat(t.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.GetIndexParameters().Length == 0).Select(p => (p.Name, x: p.GetValue(v))));
            return string.Join(" ", values.Where(x => x.x != null).Select(x => $"{x.Name}={FormatEventValue(x.x)}"));
        }
        static string FormatEventValue(object v)
        {
            var t = v.GetType();
            if (t.IsClass && !(v is string) && !(v is UnityEngine.Object) && !(v is System.Collections.IEnumerable)) return "{" + Members(v) + "}";
            return Format(v);
        }

        public static string Show(string name)
        {
            var sb = new StringBuilder();
            var roots = name != null ? new[] { Find(name, false) } : Engine.AllSceneObjects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToArray();
            foreach (var r in roots) ShowObject(r, 0, sb, name != null);
            return sb.ToString();
        }

        static void ShowObject(GameObject g, int depth, StringBuilder sb, bool force)
        {
            if (!g.activeInHierarchy && !force) return;
            var p = g.transform.position;
            var bits = new List<string>();
            foreach (var c in g.GetComponents<Component>())
            {
                var t = c.GetType();
                if (Describers.TryGetValue(t, out var d) || (d = Describers.FirstOrDefault(kv => kv.Key.IsAssignableFrom(t)).Value) != null) { var s = d(c); if (!string.IsNullOrEmpty(s)) bits.Add(s); }
                var text = t.GetProperty("text", typeof(string));
                if (text != null && (!(c is Behaviour tb) || tb.enabled)) bits.Add($"text=\"{text.GetValue(c)}\"" + (c is Graphic tg && tg.color != Color.white ? $" color={tg.color}" : ""));
                switch (c)
                {
                    case SpriteRenderer sr: bits.Add($"sprite={(sr.sprite ? sr.sprite.name : "none")}{(sr.color != Color.white ? " color=" + sr.color : "")}{(sr.enabled ? "" : " (hidden)")}"); break;
                    case Image im: bits.Add($"image={(im.sprite ? im.sprite.name : "none")}{(im.color != Color.white ? " color=" + im.color : "")}{(im.fillAmount < 1 ? " fill=" + im.fillAmount.ToString("0.00", Inv) : "")}{(im.enabled ? "" : " (hidden)")}"); break;
                    case Collider2D col when col.enabled: bits.Add(col.isTrigger ? "trigger" : "collider"); break;
                    case Toggle tg: bits.Add($"toggle={(tg.isOn ? "on" : "off")}{(tg.interactable ? "" : " (locked)")}"); break;
                    case Button b when !b.interactable: bits.Add("button (locked)"); break;
                    case CanvasGroup cg when cg.alpha < 1: bits.Add($"alpha={cg.alpha.ToString("0.00", Inv)}"); break;
                }
            }
            sb.Append(new string(' ', depth * 2)).Append(g.name).Append(g.activeInHierarchy ? "" : " (inactive)")
              .Append($" ({p.x.ToString("0.##", Inv)}, {p.y.ToString("0.##", Inv)})");
            if (bits.Count > 0) sb.Append(" ").Append(string.Join(" ", bits));
            sb.AppendLine();
            foreach (Transform ch in g.transform) ShowObject(ch.gameObject, depth + 1, sb, false);
        }
    }
}
