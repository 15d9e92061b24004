// Stand-in for UnityEngine's built-in components and services: renderers, sprites, animator, audio (records only),
// camera (orthographic maths), 2D colliders and physics queries, layers, input, resources, application, debug, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int a, int b) { } }
    public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int l) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
        public RequireComponent(Type t, Type t1, Type t2) { m_Type0 = t; m_Type1 = t1; m_Type2 = t2; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } public AddComponentMenu(string menu, int order) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string item) { } }

    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum StackTraceLogType { None, ScriptOnly, Full }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static partial class Debug
    {
        /// <summary>
        /// Text goes to Engine.Log; the context overloads drop the object, and warnings and errors
        /// differ only by a text prefix, unlike Unity, whose console keeps a log type and links the
        /// entry to its context.
        /// </summary>
        public static void Log(object m) => Engine.Log(m?.ToString());
        public static void Log(object m, Object context) => Log(m);
        public static void LogFormat(string f, params object[] a) => Log(string.Format(f, a));
        public static void LogWarning(object m) => Engine.Log("Warning: " + m);
        public static void LogWarning(object m, Object context) => LogWarning(m);
        public static void LogWarningFormat(string f, params object[] a) => LogWarning(string.Format(f, a));
        public static void LogError(object m) => Engine.Log("Error: " + m);
        public static void LogError(object m, Object context) => LogError(m);
        public static void LogErrorFormat(string f, params object[] a) => LogError(string.Format(f, a));
        public static void LogException(Exception e) => LogError(e);
        public static void DrawLine(Vector3 a, Vector3 b, Color c = default, float d = 0) { }
        public static void DrawRay(Vector3 a, Vector3 dir, Color c = default, float d = 0) { }
    }

    public static partial class Application
    {
        public static string persistentDataPath
        {
            // Taken from the PERSISTENT_DATA_PATH environment variable when set, else from a fixed
            // folder under the user profile, and the folder is created on every read; Unity picks
            // the path per platform.
            get
            {
                var p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "PrileRel", "Game");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
        static readonly Dictionary<LogType, StackTraceLogType> stack = new Dictionary<LogType, StackTraceLogType>();
        public static void SetStackTraceLogType(LogType t, StackTraceLogType s) => stack[t] = s;
    }

    public static partial class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, unlike Unity, which reports the current screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static partial class Input
    {
        public static Vector3 mousePosition { get; set; }
        static bool held, down, up;
        /// <summary>
        /// Press, Release and EndFrame are stub-only and drive one button, so only button 0 ever
        /// reports, while Unity reads every mouse button from the device.
        /// </summary>
        public static void Press() { if (!held) down = true; held = true; }
        public static void Release() { if (held) up = true; held = false; }
        internal static void EndFrame() { down = false; up = false; }
        internal static void Reset() { held = down = up = false; }
        public static bool GetMouseButtonDown(int b) => b == 0 && down;
        public static bool GetMouseButtonUp(int b) => b == 0 && up;
        public static bool GetMouseButton(int b) => b == 0 && held;
    }

    public partial class TextAsset : Object
    {
        public string text { get; }
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text ?? "");
        public TextAsset() { text = ""; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public static partial class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        public static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>The host registers prefabs and assets under a resources path.</summary>
        public static void Register(string path, Object obj) { registered[path] = obj; }
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        /// <summary>
        /// Looks among registered objects, then for a text file under Root with any extension;
        /// missing audio clips, sprites, textures and materials give a blank cached placeholder
        /// instead of null as in Unity.
        /// </summary>
        public static Object Load(string path, Type t)
        {
            if (registered.TryGetValue(path, out var o))
            {
                if (t.IsInstanceOfType(o)) return o;
                if (o is GameObject g && typeof(Component).IsAssignableFrom(t)) return g.GetComponent(t);
            }
            if (t.IsAssignableFrom(typeof(TextAsset)))
            {
                var dir = Path.GetDirectoryName(Path.Combine(Root, path)); var file = Path.GetFileName(path);
                if (Directory.Exists(dir))
                {
                    var f = Directory.GetFiles(dir, file + ".*").FirstOrDefault();
                    if (f != null) return new TextAsset(File.ReadAllText(f)) { name = file };
                }
            }
            // missing art and audio: a blank placeholder named after the path
            if (t == typeof(AudioClip) || t == typeof(Sprite) || t == typeof(Texture2D) || t == typeof(Material))
            {
                if (!placeholders.TryGetValue(path, out var p)) { p = (Object)Activator.CreateInstance(t, true); p.name = Path.GetFileName(path); placeholders[path] = p; }
                return p;
            }
            return null;
        }
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type t)
        {
            var prefix = path.TrimEnd('/') + "/";
            var r = registered.Where(kv => path == "" || kv.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || kv.Key.Equals(path, StringComparison.OrdinalIgnoreCase))
                .OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Value is GameObject g && typeof(Component).IsAssignableFrom(t) ? g.GetComponent(t) : kv.Value)
                .Where(o => o != null && t.IsInstanceOfType(o)).ToList();
            return r.ToArray();
        }
        public static void UnloadUnusedAssets() { }
    }

    public partial class Texture : Object { public int width = 1, height = 1; }
    public partial class Texture2D : Texture { public Texture2D() { } public Texture2D(int w, int h) { width = w; height = h; } }
    public partial class Shader : Object { public static Shader Find(string n) => new Shader { name = n }; }
    public partial class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture; public Shader shader;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Material(Material m) { color = m.color; mainTexture = m.mainTexture; shader = m.shader; foreach (var kv in m.props) props[kv.Key] = kv.Value; }
        public Material(Shader s) { shader = s; }
        public void SetFloat(string n, float v) => props[n] = v;
        public float GetFloat(string n) => props.TryGetValue(n, out var v) ? (float)v : 0;
        public void SetColor(string n, Color v) => props[n] = v;
        public Color GetColor(string n) => props.TryGetValue(n, out var v) ? (Color)v : default;
        public void SetVector(string n, Vector4 v) => props[n] = v;
        public Vector4 GetVector(string n) => props.TryGetValue(n, out var v) ? (Vector4)v : default;
        public void SetTexture(string n, Texture v) => props[n] = v;
        public void SetInt(string n, int v) => props[n] = v;
        /// <summary>
        /// True only for names set on this material, keywords included under a kw: prefix; Unity
        /// answers from the shader.
        /// </summary>
        public bool HasProperty(string n) => props.ContainsKey(n);
        public void EnableKeyword(string k) => props["kw:" + k] = true;
        public void DisableKeyword(string k) => props.Remove("kw:" + k);
    }
    public partial class Sprite : Object
    {
        public Rect rect = new Rect(0, 0, 100, 100);
        public float pixelsPerUnit = 100;
        public Texture2D texture;
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
        /// <summary>
        /// Centred on the origin whatever the pivot, unlike Unity, whose sprite bounds follow it;
        /// 100 by 100 pixels at 100 per unit give a 1 by 1 box.
        /// </summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
    }
    public partial class AudioClip : Object { public float length = 1f; public AudioClip() { } public AudioClip(string name) { this.name = name; } }

    public partial class Renderer : Component
    {
        [SerializeField] bool on = true;
        public bool enabled { get => on; set => on = value; }
        /// <summary>
        /// These are two independent fields with a single material slot; in Unity, reading material
        /// makes a per-renderer copy of the shared one.
        /// </summary>
        public Material material, sharedMaterial;
        public Material[] materials { get => material == null ? new Material[0] : new[] { material }; set => material = value?.FirstOrDefault(); }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public int sortingOrder; public string sortingLayerName = "Default"; public int sortingLayerID;
        public bool isVisible => Engine.IsVisible(this);
        public virtual Bounds bounds => new Bounds(transform.position, lossy(Vector3.one));
        protected Vector3 lossy(Vector3 size) { var s = transform.lossyScale; return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0); }
    }
    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite; public Color color = Color.white; public bool flipX, flipY;
        public Vector2 size = Vector2.one;
        public override Bounds bounds => new Bounds(transform.position, lossy(sprite != null ? sprite.bounds.size : (Vector3)size));
    }
    public partial class MeshRenderer : Renderer { }
    public partial class TrailRenderer : Renderer { public float time = 1; public bool emitting = true; public void Clear() { } }
    public partial class LineRenderer : Renderer { public int positionCount; public void SetPosition(int i, Vector3 p) { } }
    public partial class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; } public void Play(bool c) => Play();
        public void Stop() { isPlaying = false; } public void Stop(bool c) => Stop();
        public void Clear() { }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public partial class AnimatorControllerParameter { public string name; public AnimatorControllerParameterType type; public int nameHash => Animator.StringToHash(name); }
    public partial class RuntimeAnimatorController : Object { }
    public partial class Animator : Behaviour
    {
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public readonly List<string> triggers = new List<string>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        public string CurrentState;
        /// <summary>The parameters the (absent) controller declares; the scene may list them, else every name set so far.</summary>
        public List<AnimatorControllerParameter> declared;
        public AnimatorControllerParameter[] parameters => (declared ?? values.Keys.Select(k => new AnimatorControllerParameter { name = k, type = values[k] is bool ? AnimatorControllerParameterType.Bool : values[k] is int ? AnimatorControllerParameterType.Int : AnimatorControllerParameterType.Float })).ToArray();
        public int parameterCount => parameters.Length;
        /// <summary>
        /// A plain polynomial hash ("ab": 17*31+97 = 624, then 624*31+98 = 19442), so its values
        /// differ from Unity's.
        /// </summary>
        public static int StringToHash(string n) { unchecked { int h = 17; foreach (var ch in n ?? "") h = h * 31 + ch; return h; } }
        public void SetBool(string n, bool v) => values[n] = v;
        public bool GetBool(string n) => values.TryGetValue(n, out var v) && v is bool b && b;
        public void SetFloat(string n, float v) => values[n] = v;
        public float GetFloat(string n) => values.TryGetValue(n, out var v) && v is float f ? f : 0;
        public void SetInteger(string n, int v) => values[n] = v;
        public int GetInteger(string n) => values.TryGetValue(n, out var v) && v is int i ? i : 0;
        /// <summary>
        /// Only recorded; no controller consumes a trigger, so it stays true until ResetTrigger,
        /// which leaves the triggers list untouched.
        /// </summary>
        public void SetTrigger(string n) { triggers.Add(n); values[n] = true; }
        public void ResetTrigger(string n) { values[n] = false; }
        public void Play(string state) { CurrentState = state; }
        public void Play(string state, int layer) => Play(state);
        public void Play(string state, int layer, float t) => Play(state);
        public void Rebind() { }
        public void Update(float dt) { }
    }

    public partial class AudioSource : Behaviour
    {
        public AudioClip clip; public bool loop, playOnAwake = true, mute; public float volume = 1, pitch = 1, spatialBlend, time;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only flips isPlaying, which stays true until Stop or Pause because no clip ever ends;
        /// PlayOneShot does nothing, unlike Unity, which plays sound.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Play(ulong delay) => Play();
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float v) { }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = true; }
    }
    public partial class AudioListener : Behaviour { }

    public partial class Camera : Behaviour
    {
        /// <summary>
        /// aspect is a plain field, not taken from the screen, and the maths below is orthographic
        /// only and ignores rotation; with orthographicSize 5 at the origin, screen (1920, 1080)
        /// maps to world (8.89, 5).
        /// </summary>
        public bool orthographic = true; public float orthographicSize = 5; public float aspect = 16f / 9f;
        public Color backgroundColor; public int cullingMask = -1; public float depth;
        public static Camera main => Engine.AllSceneObjects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public static Camera current => main;
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
        public int pixelWidth => Screen.width; public int pixelHeight => Screen.height;
        public static event Action<Camera> onPreCull;
        public static void RaisePreCull(Camera c) => onPreCull?.Invoke(c);
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var p = transform.position;
            return new Vector3(p.x + (s.x / pixelWidth - 0.5f) * 2 * orthographicSize * aspect, p.y + (s.y / pixelHeight - 0.5f) * 2 * orthographicSize, p.z + s.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var v = WorldToViewportPoint(w);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var p = transform.position;
            return new Vector3((w.x - p.x) / (2 * orthographicSize * aspect) + 0.5f, (w.y - p.y) / (2 * orthographicSize) + 0.5f, w.z - p.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z));
        internal Bounds ViewBounds() => new Bounds(new Vector3(transform.position.x, transform.position.y, 0), new Vector3(2 * orthographicSize * aspect, 2 * orthographicSize, 0));
    }

    public static partial class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            var world = cam != null ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint;
            localPoint = rect.InverseTransformPoint(world);
            // Always true, unlike Unity, which returns false when the point cannot reach the
            // rectangle's plane.
            return true;
        }
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 world) => cam != null ? (Vector2)cam.WorldToScreenPoint(world) : (Vector2)world;
    }

    public partial class Canvas : Behaviour { public Camera worldCamera; public int sortingOrder; public bool overrideSorting; public string sortingLayerName; }
    public partial class CanvasGroup : Behaviour { public float alpha = 1; public bool interactable = true, blocksRaycasts = true, ignoreParentGroups; }

    // ---- 2D physics
    public partial struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        // Unity's built-in layers, then the project's (C.LAYER_*) from 8; other names are -1
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Platforms", "Player", "Volumes", "OneWayPlatforms", "Projectiles", "Enemies", "Ladders", "PlayerProjectiles", "MovingObjects",
            "MovingPlatforms", "Foreground", "MovingOneWayPlatforms", "NoCollision", "Background", "Friendlies", "Invulnerable", "PlatformsPlayerOnly" };
        public static int NameToLayer(string n) => string.IsNullOrEmpty(n) ? -1 : names.IndexOf(n);
        public static string LayerToName(int l) => l >= 0 && l < names.Count ? names[l] : "";
        public static int GetMask(params string[] ns) => ns.Aggregate(0, (m, n) => NameToLayer(n) < 0 ? m : m | (1 << NameToLayer(n)));
    }

    public partial class Collider2D : Behaviour
    {
        public bool isTrigger; public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        /// <summary>
        /// Polygon and edge colliders keep this unit size, circles use a square of side 2*radius,
        /// and bounds ignore rotation, so every query treats shapes as axis-aligned boxes.
        /// </summary>
        protected virtual Vector2 LocalSize => Vector2.one;
        public Bounds bounds
        {
            get { var s = transform.lossyScale; var sz = LocalSize; return new Bounds(transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0), new Vector3(Math.Abs(sz.x * s.x), Math.Abs(sz.y * s.y), 0)); }
        }
        public bool OverlapPoint(Vector2 p) => bounds.Contains(new Vector3(p.x, p.y, bounds.center.z));
        public bool IsTouching(Collider2D o) => bounds.Intersects(o.bounds);
    }
    public partial class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; protected override Vector2 LocalSize => size; }
    public partial class CircleCollider2D : Collider2D { public float radius = 0.5f; protected override Vector2 LocalSize => new Vector2(radius * 2, radius * 2); }
    public partial class PolygonCollider2D : Collider2D { }
    public partial class EdgeCollider2D : Collider2D { }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public partial class Rigidbody2D : Component
    {
        public Vector2 velocity; public float gravityScale = 1, mass = 1, angularVelocity; public bool isKinematic, simulated = true, freezeRotation;
        public RigidbodyType2D bodyType;
        public Vector2 position { get => transform.position; set => transform.position = value; }
        /// <summary>
        /// Adds f/mass to velocity at once, and nothing integrates velocity or gravity; Unity
        /// applies a force over the physics step and moves the body itself.
        /// </summary>
        public void AddForce(Vector2 f) { velocity += f / mass; }
        public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }
    }
    public partial class Collision2D
    {
        public Collision2D(Collider2D collider, Collider2D otherCollider) { this.collider = collider; this.otherCollider = otherCollider; }
        public Collider2D collider { get; }
        public Collider2D otherCollider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
    }
    public partial struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public float distance { get; set; }
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static partial class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); } else { ignored.Remove((a, b)); ignored.Remove((b, a)); } }
        public static bool GetIgnoreLayerCollision(int a, int b) => ignored.Contains((a, b));
        static IEnumerable<Collider2D> Colliders(int mask) => Engine.AllSceneObjects.Where(g => g.activeInHierarchy && (mask & (1 << g.layer)) != 0)
            .SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled);
        // slab test of a segment against a collider's box; returns the distance along the segment, or -1
        static float Hit(Bounds b, Vector2 o, Vector2 dir, float len)
        {
            float tmin = 0, tmax = len;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? dir.x : dir.y, lo = i == 0 ? b.min.x : b.min.y, hi = i == 0 ? b.max.x : b.max.y;
                if (Math.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) return -1; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1;
            }
            return tmin;
        }
        /// <summary>
        /// Hits carry no normal, and distances above 1e6 are cut to 1e6.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5)
        {
            var d = direction.normalized; if (d == Vector2.zero) return LinecastAll(origin, origin, layerMask);   // a zero direction finds what lies at the origin
            var r = new List<RaycastHit2D>();
            foreach (var c in Colliders(layerMask))
            {
                float t = Hit(c.bounds, origin, d, distance > 1e6f ? 1e6f : distance);
                if (t >= 0) r.Add(new RaycastHit2D { collider = c, distance = t, point = origin + d * t });
            }
            return r.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => RaycastAll(origin, direction).FirstOrDefault();
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => RaycastAll(origin, direction, distance).FirstOrDefault();
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = -5)
        {
            var v = end - start;
            if (v.magnitude < 1e-6f) return Colliders(layerMask).Where(c => c.OverlapPoint(start)).Select(c => new RaycastHit2D { collider = c, point = start }).ToArray();
            return RaycastAll(start, v, v.magnitude, layerMask);
        }
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -5) => LinecastAll(start, end, layerMask).FirstOrDefault();
        public static Collider2D OverlapPoint(Vector2 p, int layerMask = -5) => Colliders(layerMask).Where(c => c.OverlapPoint(p)).OrderBy(c => c.transform.position.z).FirstOrDefault();
        public static Collider2D[] OverlapPointAll(Vector2 p, int layerMask = -5) => Colliders(layerMask).Where(c => c.OverlapPoint(p)).ToArray();
        /// <summary>
        /// angle is ignored, so a rotated box is tested unrotated, unlike Unity.
        /// </summary>
        public static Collider2D OverlapBox(Vector2 p, Vector2 size, float angle, int layerMask = -5) { var b = new Bounds(p, size); return Colliders(layerMask).FirstOrDefault(c => c.bounds.Intersects(b)); }
        /// <summary>
        /// Tested as the circle's bounding square, so colliders near its corners count, unlike
        /// Unity.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 p, float r, int layerMask = -5) => OverlapBox(p, new Vector2(2 * r, 2 * r), 0, layerMask);
    }
}
