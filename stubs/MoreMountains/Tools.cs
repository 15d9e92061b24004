// Stand-in for MoreMountains Tools: event bus, singletons, state machine, AI brain, pooling, path movement, scene loading, helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MoreMountains.Tools
{
    /// <summary>
    /// Routes typed events through MMEventManager, a static dictionary keyed by event type that the
    /// state machine, the inventories and the achievement rules all post to or listen on. Alongside
    /// it sit scene singletons, a generic state machine that can raise a change event, a path
    /// follower, a round-robin pool over several prefabs, a two-step scene loader and an AI brain.
    /// The brain runs its current state's actions and then its transitions each frame.
    /// AIBrain.ResetBrain initializes child decisions and actions only once and enters the first
    /// listed state. AIState.EvaluateTransitions switches state by name through the brain.
    /// Listeners that are destroyed Unity objects are dropped the next time an event of their type
    /// is dispatched.
    /// </summary>
    public interface MMEventListenerBase { }
    public interface MMEventListener<T> : MMEventListenerBase { void OnMMEvent(T eventType); }

    public static class MMEventManager
    {
        static readonly Dictionary<Type, List<MMEventListenerBase>> _subscribers = new Dictionary<Type, List<MMEventListenerBase>>();
        // Raised with every event before it is dispatched (the host prints the project's events from here).
        public static event Action<object> EventTriggered;

        public static void AddListener<T>(MMEventListener<T> listener)
        {
            if (!_subscribers.TryGetValue(typeof(T), out var list)) _subscribers[typeof(T)] = list = new List<MMEventListenerBase>();
            if (!list.Contains(listener)) list.Add(listener);
        }

        public static void RemoveListener<T>(MMEventListener<T> listener)
        {
            if (_subscribers.TryGetValue(typeof(T), out var list)) list.Remove(listener);
        }

        public static bool HasListener<T>(MMEventListener<T> listener) => _subscribers.TryGetValue(typeof(T), out var list) && list.Contains(listener);

        public static void TriggerEvent<T>(T newEvent)
        {
            EventTriggered?.Invoke(newEvent);
            if (!_subscribers.TryGetValue(typeof(T), out var list)) return;
            foreach (var l in list.ToArray())
            {
                if (!list.Contains(l)) continue;
                if (l is UnityEngine.Object o && o == null) { list.Remove(l); continue; }
                ((MMEventListener<T>)l).OnMMEvent(newEvent);
            }
        }
    }

    public static class EventRegister
    {
        public static void MMEventStartListening<T>(this MMEventListener<T> caller) => MMEventManager.AddListener(caller);
        public static void MMEventStopListening<T>(this MMEventListener<T> caller) => MMEventManager.RemoveListener(caller);
    }

    public struct MMGameEvent
    {
        public string EventName;
        public MMGameEvent(string newName) { EventName = newName; }
    }

    public struct MMStateChangeEvent<T> where T : struct
    {
        public GameObject Target;
        public MMStateMachine<T> TargetStateMachine;
        public T NewState;
        public T PreviousState;
        public MMStateChangeEvent(MMStateMachine<T> stateMachine)
        {
            Target = stateMachine.Target; TargetStateMachine = stateMachine;
            NewState = stateMachine.CurrentState; PreviousState = stateMachine.PreviousState;
        }
    }

    public class MMStateMachine<T> where T : struct
    {
        public bool TriggerEvents;
        public GameObject Target;
        public T CurrentState { get; protected set; }
        public T PreviousState { get; protected set; }
        public MMStateMachine(GameObject target, bool triggerEvents) { Target = target; TriggerEvents = triggerEvents; }

        public virtual void ChangeState(T newState)
        {
            if (EqualityComparer<T>.Default.Equals(newState, CurrentState)) return;
            PreviousState = CurrentState;
            CurrentState = newState;
            if (TriggerEvents) MMEventManager.TriggerEvent(new MMStateChangeEvent<T>(this));
        }

        public virtual void RestorePreviousState() => ChangeState(PreviousState);
    }

    // Instance finds the scene's component or makes a GameObject carrying one.
    public class Singleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }
        protected virtual void Awake() { _instance = this as T; }
    }

    // Like Singleton, but survives scene loads; a second copy destroys itself.
    public class PersistentSingleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;
        protected bool _enabled;
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }
        protected virtual void Awake()
        {
            if (_instance != null && _instance != this) { Destroy(gameObject); return; }
            _instance = this as T;
            DontDestroyOnLoad(transform.root.gameObject);
            _enabled = true;
        }
    }

    public static class GameObjectExtensions
    {
        public static T GetComponentNoAlloc<T>(this GameObject gameObject) => gameObject.GetComponent<T>();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class InformationAttribute : PropertyAttribute
    {
        public enum InformationType { Error, Info, None, Warning }
        public string Message; public InformationType Type; public bool MessageAfterProperty;
        public InformationAttribute(string message, InformationType type, bool messageAfterProperty) { Message = message; Type = type; MessageAfterProperty = messageAfterProperty; }
    }

    public static class MMAnimator
    {
        // Sets the bool when the animator exists and the parameter is registered in the list (or no list is given).
        public static void UpdateAnimatorBool(Animator animator, string parameterName, bool value, List<string> parameterList = null)
        {
            if (animator == null || string.IsNullOrEmpty(parameterName)) return;
            if (parameterList == null || parameterList.Contains(parameterName)) animator.SetBool(parameterName, value);
        }
    }

    public static class MMDebug
    {
        /// <summary>
        /// This stub ignores color and drawGizmo, so it never draws anything. The library's
        /// MMDebug.RayCast also draws the ray with Debug.DrawRay in that color when drawGizmo is
        /// true, then returns the same Physics2D.Raycast result.
        /// </summary>
        public static RaycastHit2D RayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, Color color, bool drawGizmo = false)
            => Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }

    [Serializable]
    public class MMPathMovementElement { public Vector3 PathElementPosition; public float Delay; }

    // Moves the object along PathElements (positions relative to its start), waiting each point's Delay.
    public class MMPathMovement : MonoBehaviour
    {
        public enum CycleOptions { BackAndForth, Loop, OnlyOnce }
        public CycleOptions CycleOption = CycleOptions.BackAndForth;
        public List<MMPathMovementElement> PathElements = new List<MMPathMovementElement>();
        public float MovementSpeed = 1f;
        public float MinDistanceToGoal = 0.1f;
        public bool CanMove = true;
        protected Vector3 _originalTransformPosition;
        protected bool _originalTransformPositionStatus;
        protected IEnumerator<Vector3> _currentPoint;
        protected int _currentIndex;
        protected float _waiting;

        protected virtual void Start() { Initialization(); }

        protected virtual void Initialization()
        {
            if (!_originalTransformPositionStatus) { _originalTransformPosition = transform.position; _originalTransformPositionStatus = true; }
            _waiting = 0f;
            _currentPoint = GetPathEnumerator();
            _currentPoint.MoveNext();
            if (PathElements.Count > 0) transform.position = _originalTransformPosition + _currentPoint.Current;
            if (PathElements.Count > 1) _currentPoint.MoveNext();
        }

        protected virtual IEnumerator<Vector3> GetPathEnumerator()
        {
            if (PathElements == null || PathElements.Count < 1) yield break;
            int index = 0, direction = 1;
            while (true)
            {
                _currentIndex = index;
                yield return PathElements[index].PathElementPosition;
                if (PathElements.Count <= 1) continue;
                if (index + direction < 0 || index + direction >= PathElements.Count)
                {
                    if (CycleOption == CycleOptions.OnlyOnce) yield break;
                    if (CycleOption == CycleOptions.Loop) { index = 0; continue; }
                    direction = -direction;
                }
                index += direction;
            }
        }

        protected virtual void Update()
        {
            if (!CanMove || _currentPoint == null || PathElements.Count < 2) return;
            if (_waiting > 0f) { _waiting -= Time.deltaTime; return; }
            Vector3 goal = _originalTransformPosition + _currentPoint.Current;
            transform.position = Vector3.MoveTowards(transform.position, goal, MovementSpeed * Time.deltaTime);
            if (Vector3.Distance(transform.position, goal) <= MinDistanceToGoal)
            {
                transform.position = goal;
                _waiting = PathElements[_currentIndex].Delay;
                if (!_currentPoint.MoveNext()) CanMove = false;
            }
        }
    }

    public abstract class MMObjectPooler : MonoBehaviour
    {
        public abstract GameObject GetPooledGameObject();
    }

    [Serializable]
    public class MMMultipleObjectPoolerObject
    {
        public GameObject GameObjectToPool;
        public int PoolSize = 10;
        public bool PoolCanExpand = true;
        public bool Enabled = true;
    }

    // Keeps inactive copies of several prefabs and hands them out in turn, growing when allowed.
    public class MMMultipleObjectPooler : MMObjectPooler
    {
        public List<MMMultipleObjectPoolerObject> Pool = new List<MMMultipleObjectPoolerObject>();
        protected readonly Dictionary<MMMultipleObjectPoolerObject, List<GameObject>> _objects = new Dictionary<MMMultipleObjectPoolerObject, List<GameObject>>();
        protected int _next;

        protected virtual void Awake() { FillObjectPool(); }

        public virtual void FillObjectPool()
        {
            foreach (var entry in Pool)
            {
                if (entry.GameObjectToPool == null || _objects.ContainsKey(entry)) continue;
                _objects[entry] = new List<GameObject>();
                for (int i = 0; i < entry.PoolSize; i++) AddOne(entry);
            }
        }

        protected virtual GameObject AddOne(MMMultipleObjectPoolerObject entry)
        {
            var go = Instantiate(entry.GameObjectToPool);
            go.name = entry.GameObjectToPool.name;
            go.SetActive(false);
            _objects[entry].Add(go);
            return go;
        }

        public override GameObject GetPooledGameObject()
        {
            FillObjectPool();
            for (int n = 0; n < Pool.Count; n++)
            {
                var entry = Pool[(_next + n) % Pool.Count];
                if (!entry.Enabled || !_objects.ContainsKey(entry)) continue;
                _next = (_next + n + 1) % Pool.Count;
                foreach (var go in _objects[entry]) if (go != null && !go.activeSelf) return go;
                if (entry.PoolCanExpand) return AddOne(entry);
            }
            return null;
        }
    }

    public class MMPoolableObject : MonoBehaviour
    {
        public delegate void Events();
        public event Events OnSpawnComplete;
        public float LifeTime = 0f;
        public virtual void TriggerOnSpawnComplete()
        {
            OnSpawnComplete?.Invoke();
            CancelInvoke(nameof(Destroy));
            if (LifeTime > 0f) Invoke(nameof(Destroy), LifeTime);
        }
        public virtual void Destroy() { CancelInvoke(nameof(Destroy)); gameObject.SetActive(false); }
    }

    // A ScriptableObject listening to game events; subclasses add their rules.
    public class MMAchievementRules : ScriptableObject, MMEventListener<MMGameEvent>
    {
        public virtual void OnMMEvent(MMGameEvent gameEvent) { }
        protected virtual void OnEnable() { this.MMEventStartListening<MMGameEvent>(); }
        protected virtual void OnDisable() { this.MMEventStopListening<MMGameEvent>(); }
    }

    // Loads _sceneToLoad through the loading screen scene: LoadScene opens the loading screen, whose manager loads the target.
    public class LoadingSceneManager : MonoBehaviour
    {
        public static string LoadingScreenSceneName = "LoadingScreen";
        protected static string _sceneToLoad = "";
        protected AsyncOperation _asyncOperation;
        protected float _progress;

        public static void LoadScene(string sceneToLoad)
        {
            _sceneToLoad = sceneToLoad;
            Application.backgroundLoadingPriority = ThreadPriority.High;
            if (LoadingScreenSceneName != null) SceneManager.LoadScene(LoadingScreenSceneName);
        }

        protected virtual void Start()
        {
            if (!string.IsNullOrEmpty(_sceneToLoad)) StartCoroutine(LoadAsynchronously());
        }

        protected virtual void Update()
        {
            if (_asyncOperation != null) _progress = _asyncOperation.progress;
        }

        protected virtual IEnumerator LoadAsynchronously()
        {
            _asyncOperation = SceneManager.LoadSceneAsync(_sceneToLoad, LoadSceneMode.Single);
            _asyncOperation.allowSceneActivation = false;
            while (_asyncOperation.progress < 0.9f) yield return null;
            _asyncOperation.allowSceneActivation = true;
        }
    }

    [Serializable]
    public class AITransition
    {
        public AIDecision Decision;
        public string TrueState;
        public string FalseState;
    }

    [Serializable]
    public class AIState
    {
        public string StateName;
        public List<AIAction> Actions = new List<AIAction>();
        public List<AITransition> Transitions = new List<AITransition>();
        protected AIBrain _brain;

        public virtual void SetBrain(AIBrain brain) { _brain = brain; }

        public virtual void EnterState()
        {
            foreach (var action in Actions) if (action != null) action.OnEnterState();
            foreach (var transition in Transitions) if (transition.Decision != null) transition.Decision.OnEnterState();
        }

        public virtual void ExitState()
        {
            foreach (var action in Actions) if (action != null) action.OnExitState();
            foreach (var transition in Transitions) if (transition.Decision != null) transition.Decision.OnExitState();
        }

        public virtual void PerformActions()
        {
            foreach (var action in Actions) if (action != null && action.enabled) action.PerformAction();
        }

        // Each transition's decision picks TrueState or FalseState; the first one that changes the state ends the pass.
        public virtual void EvaluateTransitions()
        {
            foreach (var transition in Transitions)
            {
                if (transition.Decision == null) continue;
                string next = transition.Decision.Decide() ? transition.TrueState : transition.FalseState;
                if (string.IsNullOrEmpty(next)) continue;
                var before = _brain.CurrentState;
                _brain.TransitionToState(next);
                if (_brain.CurrentState != before) return;
            }
        }
    }

    // Runs the current state's actions each frame, then its transitions; states are named, the first one is entered at start.
    public class AIBrain : MonoBehaviour
    {
        public List<AIState> States = new List<AIState>();
        public bool BrainActive = true;
        public Transform Target;
        public GameObject Owner;
        public AIState CurrentState { get; protected set; }
        public float TimeInThisState;
        protected bool _initialized;

        protected virtual void Awake()
        {
            if (Owner == null) Owner = gameObject;
            foreach (var state in States) state.SetBrain(this);
        }

        protected virtual void Start() { ResetBrain(); }

        protected virtual void Update()
        {
            if (!BrainActive || CurrentState == null) return;
            TimeInThisState += Time.deltaTime;
            CurrentState.PerformActions();
            if (CurrentState != null) CurrentState.EvaluateTransitions();
        }

        public virtual void TransitionToState(string newStateName)
        {
            var next = States.Find(s => s.StateName == newStateName);
            if (next == null) { Debug.LogWarning(name + " brain has no state " + newStateName); return; }
            if (next == CurrentState) return;
            if (CurrentState != null) CurrentState.ExitState();
            TimeInThisState = 0f;
            CurrentState = next;
            CurrentState.EnterState();
        }

        public virtual void ResetBrain()
        {
            foreach (var state in States) state.SetBrain(this);
            if (!_initialized)
            {
                _initialized = true;
                foreach (var d in GetComponentsInChildren<AIDecision>(true)) d.Initialization();
                foreach (var a in GetComponentsInChildren<AIAction>(true)) a.Init();
            }
            if (CurrentState != null) CurrentState.ExitState();
            CurrentState = null;
            TimeInThisState = 0f;
            if (States.Count > 0) { CurrentState = States[0]; CurrentState.EnterState(); }
        }
    }

    public abstract class AIAction : MonoBehaviour
    {
        public string Label;
        protected AIBrain _brain;
        bool _initialized;

        protected virtual void Awake() { _brain = GetComponentInParent<AIBrain>(); }
        protected virtual void Start() { Init(); }
        internal void Init()
        {
            if (_initialized) return;
            _initialized = true;
            if (_brain == null) _brain = GetComponentInParent<AIBrain>();
            Initialization();
        }
        protected virtual void Initialization() { }
        public abstract void PerformAction();
        public virtual void OnEnterState() { }
        public virtual void OnExitState() { }
    }

    public abstract class AIDecision : MonoBehaviour
    {
        public string Label;
        protected AIBrain _brain;

        protected virtual void Awake() { _brain = GetComponentInParent<AIBrain>(); }
        public virtual void Initialization() { if (_brain == null) _brain = GetComponentInParent<AIBrain>(); }
        public abstract bool Decide();
        public virtual void OnEnterState() { }
        public virtual void OnExitState() { }
    }
}

namespace MoreMountains.Feedbacks
{
    // src only imports this namespace (no member of it is used).
    public class MMFeedbacks : UnityEngine.MonoBehaviour { }
}
