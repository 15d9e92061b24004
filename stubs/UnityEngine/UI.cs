// Stand-in for UnityEngine.Events (UnityEvent with editor-wired and runtime listeners), UnityEngine.UI (Graphic, Image,
// Selectable, Button, Toggle, ToggleGroup, Text), UnityEngine.EventSystems (drag handlers), UnityEngine.SceneManagement
// (scenes the host registers) and UnityEngine.Timeline. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // A listener wired in the editor: a method called by name on a target object, with fixed arguments or the event's own.
    [Serializable]
    public class PersistentCall { public Object target; public string method; public object[] args; public bool dynamic; }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        /// <summary>Wires a listener as the editor would: target's method by name, with fixed arguments.</summary>
        public void AddPersistentListener(Object target, string method, params object[] args) => persistentCalls.Add(new PersistentCall { target = target, method = method, args = args });
        /// <summary>Wires a listener that receives the event's own argument (a dynamic call in the editor).</summary>
        public void AddDynamicListener(Object target, string method) => persistentCalls.Add(new PersistentCall { target = target, method = method, dynamic = true });
        public int GetPersistentEventCount() => persistentCalls.Count;
        protected void InvokePersistent(object[] eventArgs)
        {
            foreach (var c in persistentCalls.ToList())
            {
                if (c.target == null) continue;
                var args = c.dynamic ? eventArgs : c.args ?? new object[0];
                if (c.target is GameObject g && c.method == "SetActive") { g.SetActive((bool)args[0]); continue; }
                if (c.target is Behaviour b && c.method == "set_enabled") { b.enabled = (bool)args[0]; continue; }
                Engine.CallByName(c.target, c.method, args);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) => (calls ??= new List<UnityAction>()).Add(a);
        public void RemoveListener(UnityAction a) => calls?.Remove(a);
        public void RemoveAllListeners() => calls?.Clear();
        public void Invoke() { InvokePersistent(new object[0]); foreach (var a in (calls ?? new List<UnityAction>()).ToList()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => (calls ??= new List<UnityAction<T0>>()).Add(a);
        public void RemoveListener(UnityAction<T0> a) => calls?.Remove(a);
        public void RemoveAllListeners() => calls?.Clear();
        public void Invoke(T0 arg) { InvokePersistent(new object[] { arg }); foreach (var a in (calls ?? new List<UnityAction<T0>>()).ToList()) a(arg); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0, T1>> calls = new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> a) => (calls ??= new List<UnityAction<T0, T1>>()).Add(a);
        public void RemoveListener(UnityAction<T0, T1> a) => calls?.Remove(a);
        public void Invoke(T0 a0, T1 a1) { InvokePersistent(new object[] { a0, a1 }); foreach (var a in (calls ?? new List<UnityAction<T0, T1>>()).ToList()) a(a0, a1); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public partial class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void SetNativeSize() { }
        /// <summary>
        /// Sets the alpha at once and ignores duration and ignoreTimeScale, unlike Unity, which
        /// fades the canvas renderer's alpha over the duration and leaves color unchanged.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
    }
    public partial class MaskableGraphic : Graphic { public bool maskable = true; }
    public partial class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }
        public Sprite sprite; public Type type; public FillMethod fillMethod; public bool preserveAspect;
        public float fillAmount = 1; public int fillOrigin; public bool fillClockwise = true;
        public float alphaHitTestMinimumThreshold;
        public override void SetNativeSize() { if (sprite != null && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size; }
    }
    public partial class RawImage : MaskableGraphic { public Texture texture; }
    public partial class Text : MaskableGraphic { public string text = ""; }

    public partial class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        /// <summary>
        /// Reads only interactable in this stub, while Unity also returns false when an enclosing
        /// CanvasGroup blocks interaction.
        /// </summary>
        public bool IsInteractable() => interactable;
        /// <summary>
        /// Does nothing here, unlike Unity, where Select makes this object the event system's
        /// current selection.
        /// </summary>
        public virtual void Select() { }
    }
    public partial class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public partial class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;
        [SerializeField] ToggleGroup m_Group;
        [SerializeField] bool m_IsOn;
        /// <summary>
        /// Only stores the group in this stub, while Unity's setter also registers the toggle with
        /// the new group, so a toggle that is on can switch the group's other members off.
        /// </summary>
        public ToggleGroup group { get => m_Group; set { m_Group = value; } }
        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool v) => Set(v, false);
        void Set(bool v, bool notify)
        {
            // Unlike Unity, switching off the last toggle of a group always succeeds here, because
            // allowSwitchOff is never read. The check graphic is also shown or hidden through
            // enabled, not faded with CrossFadeAlpha.
            if (m_IsOn == v) return;
            m_IsOn = v;
            if (graphic != null) graphic.enabled = v;
            if (v && m_Group != null) m_Group.NotifyToggleOn(this, notify);
            if (notify) onValueChanged.Invoke(v);
        }
    }
    public partial class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
        IEnumerable<Toggle> Members => Object.FindObjectsOfType<Toggle>(true).Where(t => t.group == this);
        public void NotifyToggleOn(Toggle on, bool sendCallback = true)
        {
            foreach (var t in Members.Where(t => t != on && t.isOn).ToList()) { if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false); }
        }
        public bool AnyTogglesOn() => Members.Any(t => t.isOn);
        public IEnumerable<Toggle> ActiveToggles() => Members.Where(t => t.isOn).ToList();
        public void SetAllTogglesOff(bool sendCallback = true)
        {
            foreach (var t in Members.Where(t => t.isOn).ToList()) { if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false); }
        }
    }
    public partial class LayoutGroup : Behaviour { }
    public partial class HorizontalLayoutGroup : LayoutGroup { }
    public partial class VerticalLayoutGroup : LayoutGroup { }
    public partial class ScrollRect : Behaviour { public float verticalNormalizedPosition = 1, horizontalNormalizedPosition; }
}

namespace UnityEngine.EventSystems
{
    public partial class BaseEventData { }
    public partial class PointerEventData : BaseEventData
    {
        public Vector2 position, pressPosition, delta;
        public GameObject pointerDrag, pointerEnter, pointerPress;
        public int button;
    }
    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public partial class EventSystem : Behaviour { public static EventSystem current => Object.FindObjectOfType<EventSystem>(); public GameObject currentSelectedGameObject; public void SetSelectedGameObject(GameObject g) { currentSelectedGameObject = g; } }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public partial struct Scene
    {
        internal Engine.SceneData data;
        internal Scene(Engine.SceneData d) { data = d; }
        public string name => data?.Name;
        public bool isLoaded => data != null && data.Loaded;
        public int buildIndex => data?.BuildIndex ?? -1;
        public bool IsValid() => data != null;
        public GameObject[] GetRootGameObjects() { var d = data; return Engine.AllSceneObjects.Where(g => g.sceneData == d && g.transform.parent == null).ToArray(); }
        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => data?.GetHashCode() ?? 0;
    }

    public static partial class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        internal static void RaiseLoaded(Engine.SceneData d, bool single) => sceneLoaded?.Invoke(new Scene(d), single ? LoadSceneMode.Single : LoadSceneMode.Additive);
        public static int sceneCount => Engine.loadedScenes.Count;
        public static Scene GetSceneAt(int i) => new Scene(Engine.loadedScenes[i]);
        public static Scene GetSceneByName(string n) => new Scene(Engine.loadedScenes.FirstOrDefault(s => s.Name == n));
        public static Scene GetActiveScene() => new Scene(Engine.ActiveSceneData);
        public static bool SetActiveScene(Scene s) { if (s.data == null || !s.data.Loaded) throw new ArgumentException("SceneManager.SetActiveScene failed; invalid scene"); Engine.ActiveSceneData = s.data; return true; }
        public static void LoadScene(string name) => LoadScene(name, LoadSceneMode.Single);
        public static void LoadScene(string name, LoadSceneMode mode)
        {
            Engine.Log($"[scene] load {name} ({mode})");
            Engine.QueueLoad(() => Engine.BuildScene(name, mode == LoadSceneMode.Single));
        }
        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(name, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            Engine.Log($"[scene] load async {name} ({mode})");
            var op = new AsyncOperation();
            op.complete = () => Engine.BuildScene(name, mode == LoadSceneMode.Single);
            op.Schedule();
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string name)
        {
            var op = new AsyncOperation();
            op.complete = () => { var d = Engine.loadedScenes.FirstOrDefault(s => s.Name == name); if (d != null) { Engine.UnloadScene(d); sceneUnloaded?.Invoke(new Scene(d)); } };
            op.Schedule();
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(Scene s) => UnloadSceneAsync(s.name);
    }
}

namespace UnityEngine
{
    public partial class AsyncOperation : YieldInstruction
    {
        internal Action complete;
        bool done, activation = true, queued;
        public bool isDone => done;
        /// <summary>
        /// Reports 0.9 from the moment the operation is created until its work runs, while Unity's
        /// progress rises from 0 during loading.
        /// </summary>
        public float progress => done ? 1f : 0.9f;
        public int priority;
        public event Action<AsyncOperation> completed;
        public bool allowSceneActivation { get => activation; set { activation = value; if (value) Schedule(); } }
        internal void Schedule()
        {
            if (!activation || done || queued) return;
            queued = true;
            Engine.QueueLoad(() => { queued = false; if (!activation || done) return; complete?.Invoke(); done = true; completed?.Invoke(this); });
        }
    }
}

namespace UnityEngine.Timeline
{
    public partial class TimelineAsset : Object { }
}
namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }
    public partial class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; }
        /// <summary>
        /// Only the state changes in this stub, and Stop acts the same as Pause. In Unity, Play
        /// advances the timeline, and Stop also ends playback and releases its graph.
        /// </summary>
        public void Play() { state = PlayState.Playing; }
        public void Stop() { state = PlayState.Paused; }
        public void Pause() { state = PlayState.Paused; }
    }
}
