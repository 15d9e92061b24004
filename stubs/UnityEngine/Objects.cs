// Stand-in for UnityEngine's object model: Object (Unity's null rules), GameObject, Component, Transform, Behaviour,
// MonoBehaviour, ScriptableObject, Instantiate (deep copy with remapped references), Destroy, Find*.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52 }

    public partial class Object
    {
        static int nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal int instanceId = ++nextId;
        [NonSerialized] string objName;
        [NonSerialized] public HideFlags hideFlags;
        public virtual string name { get => objName; set => objName = value; }
        public int GetInstanceID() => instanceId;
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && destroyed);
        public override int GetHashCode() => instanceId;
        public override string ToString() => IsNull(this) ? "null" : $"{name} ({GetType().Name})";

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, null, null);
        /// <summary>
        /// worldPositionStays is ignored: the copy keeps the original's local position, rotation
        /// and scale under parent, which Unity does only when the flag is false; with true, Unity
        /// keeps the original's world pose instead.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, position, rotation);
        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, position, rotation);
        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj is Component c ? c.gameObject : obj as GameObject;
            // The whole root hierarchy is moved to the persistent scene even when obj sits below a
            // parent, whereas Unity honours DontDestroyOnLoad only for root objects and warns
            // otherwise.
            if (go != null) go.transform.root.gameObject.SetSceneRecursive(Engine.DontDestroyScene);
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType<T>(includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type t) => FindObjectsOfType(t, false).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type t) => FindObjectsOfType(t, false);
        public static Object[] FindObjectsOfType(Type t, bool includeInactive)
        {
            var r = new List<Object>();
            foreach (var go in Engine.SceneObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (t.IsInstanceOfType(go)) r.Add(go);
                foreach (var c in go.components) if (t.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
            }
            return r.ToArray();
        }
    }

    public sealed partial class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfValue = true;
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal Engine.SceneData sceneData;
        [NonSerialized] string tagValue = "Untagged";
        [NonSerialized] public int layer;
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            sceneData = Engine.CreationScene;
            isAsset = Engine.CreatingAsset;
            components.Add(Engine.NewComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform), this));
            Engine.Register(this);
            foreach (var t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag in this stub; Unity throws when the tag is not defined
        /// in the project's tag list, and its searches by an undefined tag throw as well.
        /// </summary>
        public string tag { get => tagValue; set => tagValue = value; }
        public bool CompareTag(string t) => tagValue == t;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool IsAsset => transform.root.gameObject.isAsset;
        public Scene scene => new Scene(sceneData);
        internal void SetSceneRecursive(Engine.SceneData s) { sceneData = s; foreach (Transform c in transform) c.gameObject.SetSceneRecursive(s); }
        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Engine.Sync(this);
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null && !req.IsAbstract) AddComponent(req);
            var c = Engine.NewComponent(t, this);
            components.Add(c);
            Engine.Sync(c);
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
        public Component GetComponent(string typeName) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == typeName);
        public bool TryGetComponent<T>(out T c) { c = GetComponent<T>(); return c != null && !(c is Object o && o == null); }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            void Walk(GameObject g) { if (!includeInactive && !g.activeInHierarchy) return; r.AddRange(g.GetComponents<T>()); foreach (Transform c in g.transform) Walk(c.gameObject); }
            Walk(this);
            return r.ToArray();
        }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => GetComponentsInChildren<Component>(includeInactive).Where(t.IsInstanceOfType).ToArray();
        public T GetComponentInParent<T>()
        {
            // Inactive parents are searched too, while Unity's parameterless GetComponentInParent
            // returns only components on active GameObjects.
            for (var tr = transform; tr != null; tr = tr.parent) { var c = tr.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
        /// <summary>
        /// This also collects from inactive parents, which Unity's parameterless
        /// GetComponentsInParent skips.
        /// </summary>
        public T[] GetComponentsInParent<T>() { var r = new List<T>(); for (var tr = transform; tr != null; tr = tr.parent) r.AddRange(tr.gameObject.GetComponents<T>()); return r.ToArray(); }
        public void SendMessage(string method, object arg = null) { foreach (var c in components.ToArray()) if (c is MonoBehaviour) Engine.CallByName(c, method, arg == null ? new object[0] : new[] { arg }); }
        public void BroadcastMessage(string method, object arg = null) { foreach (var c in GetComponentsInChildren<MonoBehaviour>(false)) Engine.CallByName(c, method, arg == null ? new object[0] : new[] { arg }); }

        /// <summary>
        /// Only the object's own name is matched, so a path such as A/B finds nothing here, while
        /// Unity's GameObject.Find follows slash-separated paths down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public partial class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, started, onEnabledCalled;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.CompareTag(t);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type t) => go.GetComponent(t);
        public Component GetComponent(string t) => go.GetComponent(t);
        public bool TryGetComponent<T>(out T c) => go.TryGetComponent(out c);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>() => go.GetComponentsInParent<T>();
        public void SendMessage(string method, object arg = null) => go.SendMessage(method, arg);
    }

    public partial class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set { if (m_Enabled == value) return; m_Enabled = value; Engine.Sync(this); } }
        public bool isActiveAndEnabled => m_Enabled && go != null && go.activeInHierarchy && !destroyed;
    }

    public partial class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName, object value = null) => Engine.StartCoroutine(this, (IEnumerator)Engine.CallByName(this, methodName, value == null ? new object[0] : new[] { value }), methodName);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.Routine == routine);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.MethodName == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
        public bool IsInvoking() => Engine.IsInvoking(this, null);
        public static void print(object message) => Debug.Log(message);
        public bool useGUILayout { get; set; }
    }

    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { var s = (T)Activator.CreateInstance(typeof(T), true); Engine.CallByName(s, "Awake"); Engine.CallByName(s, "OnEnable"); return s; }
    }

    public partial class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        /// <summary>
        /// Enumeration walks a copy of the child list, so a foreach still visits children that are
        /// reparented during the loop and misses ones that are added; Unity's enumerator reads the
        /// live list by index.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        public Quaternion rotation { get => parentT == null ? localRotation : parentT.rotation * localRotation; set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        public Vector3 position { get => parentT == null ? localPosition : parentT.TransformPoint(localPosition); set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale; var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        public void Translate(Vector3 d) { position += rotation * d; }
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var wp = position; var wr = rotation; var ws = lossyScale;
            parentT?.children.Remove(this);
            parentT = p;
            if (p != null) { p.children.Add(this); go.SetSceneRecursive(p.go.sceneData); }
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
            }
            Engine.Sync(go);
        }
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }
        public Transform Find(string n)
        {
            var parts = n.Split('/'); var t = this;
            foreach (var part in parts) { t = t.children.FirstOrDefault(c => c.name == part); if (t == null) return null; }
            return t;
        }
        /// <summary>
        /// A root object reports index 0 and ignores SetSiblingIndex in this stub, whereas Unity
        /// gives roots their order among the scene's root objects and lets them be reordered.
        /// </summary>
        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);
        public void SetSiblingIndex(int i) { if (parentT == null) return; parentT.children.Remove(this); parentT.children.Insert(Math.Clamp(i, 0, parentT.children.Count), this); }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void DetachChildren() { foreach (var c in children.ToList()) c.SetParent(null); }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
    }

    public partial class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// anchoredPosition simply mirrors the x and y of localPosition; Unity measures it from the
        /// anchor reference point, so the two match only when that point coincides with the
        /// parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition { get => new Vector2(localPosition.x, localPosition.y); set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        /// <summary>
        /// The rect always has the size sizeDelta, placed around the pivot; in Unity sizeDelta is
        /// added to the span between the anchors, so the size equals sizeDelta only when anchorMin
        /// equals anchorMax.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }

    // Instantiate: copies the GameObject hierarchy and the serialized fields of its components; references that point
    // inside the copied hierarchy are remapped to the copy.
    static class Cloner
    {
        public static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so) { var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true); CopyFields(so, copy, new Dictionary<object, object>()); copy.name = so.name + "(Clone)"; return copy; }
            var srcGo = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.BeginLoad();
            Engine.CreatingAsset = false;
            var prevScene = Engine.CreationScene;
            Engine.CreationScene = parent != null ? parent.gameObject.sceneData : Engine.ActiveSceneData;
            var rootCopy = CopyHierarchy(srcGo, map);
            Engine.CreationScene = prevScene;
            rootCopy.name = srcGo.name + "(Clone)";
            foreach (var kv in map.ToList()) if (kv.Key is Component sc) CopyFields(sc, (Component)kv.Value, map);
            var t = rootCopy.transform;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            if (pos.HasValue) t.position = pos.Value; else if (parent != null) { t.localPosition = srcGo.transform.localPosition; }
            if (rot.HasValue) t.rotation = rot.Value;
            Engine.EndLoad();
            return (Object)map[original];
        }
        static GameObject CopyHierarchy(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.activeSelfValue = src.activeSelfValue;
            map[src] = g;
            var t = g.transform; var st = src.transform;
            if (st is RectTransform && !(t is RectTransform)) { g.components.Clear(); g.components.Add(Engine.NewComponent(typeof(RectTransform), g)); t = g.transform; }
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            foreach (var c in src.components.Skip(1)) { if (c.destroyed) continue; var nc = Engine.NewComponent(c.GetType(), g); g.components.Add(nc); map[c] = nc; }
            foreach (var ch in st.children.ToList()) { var cc = CopyHierarchy(ch.gameObject, map); cc.transform.parentT = t; t.children.Add(cc.transform); }
            return g;
        }
        static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.GetCustomAttributes(true).Any(a => a.GetType().Name == "OdinSerializeAttribute") || f.DeclaringType == typeof(RectTransform));
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) && !(src is Transform && t == typeof(Transform))) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }
        internal static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum || v is string || type.IsValueType && !type.IsGenericType) return v;
            if (v is Array a) { var na = Array.CreateInstance(type.GetElementType(), a.Length); for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i); return na; }
            if (v is IDictionary d) { var nd = (IDictionary)Activator.CreateInstance(type); foreach (DictionaryEntry e in d) nd[CopyValue(e.Key, map)] = CopyValue(e.Value, map); return nd; }
            if (v is IList l && type.IsGenericType) { var nl = (IList)Activator.CreateInstance(type); foreach (var e in l) nl.Add(CopyValue(e, map)); return nl; }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var n = Activator.CreateInstance(type);
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsStatic && !f.IsNotSerialized) f.SetValue(n, CopyValue(f.GetValue(v), map));
                return n;
            }
            return v;
        }
    }
}
