/*
 * Implements drag-and-drop drop zones and the draggable item views that feed them, wired together
 * through the MoreMountains event bus. ItemDropHandler highlights itself while an item of the same
 * type is being dragged and moves between Collide, CollideMismatch and Normal on drop events. On a
 * drop of its exact item it remembers that item and asks the dragged ItemInGame to use it, then
 * may switch itself off once the inventory reports that item as used. ItemInGame renders an
 * InventoryItem into a CanvasGroup, an Image and a quantity label, and forwards use requests
 * through the static UseItem action shared by all instances. ItemInGameTimed turns the view into a
 * kit button whose click presses a kit input, and whose countdown label follows the character kit
 * named in Activate and Deactivate kit events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using MoreMountains.InventoryEngine;
using UnityEngine.Events;
using MoreMountains.Tools;
using PrileRel.Cybercity.Events;
using PrileRel.Cybercity.Tools;
using GameDataEditor;
using Sirenix.OdinInspector;
using DG.Tweening;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Drop zone driven by drag, drop and inventory events; its Collider2D is switched on and off
    /// to open or close the zone, and its visual state is exposed through DropZoneState and the
    /// per-state UnityEvents.
    /// </summary>
    [ExecuteInEditMode]
    [RequireComponent(typeof(UnityEngine.Collider2D))]
    public class ItemDropHandler : MonoBehaviour,
        MMEventListener<CCDropEvent>,
        MMEventListener<CCDragEvent>,
        MMEventListener<MMInventoryEvent>
    {
        /// <summary>
        /// When true, ConnectedItemId returns _customItemId instead of _gdeItemId, so only one of
        /// the two ids is ever compared against dropped items.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("Choose from GDE data or a custom string (for testing purposes).")]
        [HeaderAttribute("Main Settings")]
        protected bool _useCustomString;
        [HideIf("_useCustomString", true)]
        [ValueDropdown("GetIdList")]
        [SerializeField]
        [TooltipAttribute("Id of object that will unlock the drop action.")]
        protected string _gdeItemId;
        [SerializeField]
        [TooltipAttribute("Id of object that will unlock the drop action.")]
        [ShowIf("_useCustomString", true)]
        protected string _customItemId;
        /// <summary>
        /// The single id every compatibility and drop check compares against, whichever source
        /// _useCustomString selects.
        /// </summary>
        public string ConnectedItemId
        {
            get
            {
                if (_useCustomString)
                    return _customItemId;
                return _gdeItemId;
            }
        }


        /// <summary>
        /// Starting value only; Start pushes it to the collider through ObjectActivation, and later
        /// changes must go through DropEnabled to reach the collider.
        /// </summary>
        [MoreMountains.Tools.Information("This is the initial state of the object, it only works in play mode.", MoreMountains.Tools.InformationAttribute.InformationType.Info, false)]
        [UnityEngine.SerializeField]
        [UnityEngine.SpaceAttribute]
        [UnityEngine.HeaderAttribute("Drag&Drop Settings")]
        private bool _dropEnabled;

        /// <summary>
        /// Read in two places: DisableDropZone also clears _dropEnabled, and the ItemUsed handler
        /// only closes the zone when this is set.
        /// </summary>
        [UnityEngine.HeaderAttribute("Actions")]
        [MoreMountains.Tools.Information("Hide and disable object when action is completed.", MoreMountains.Tools.InformationAttribute.InformationType.Info, false)]
        public bool disableObjectWhenCompleted;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("The method that should be triggered when the drop is complete")]
        protected UnityEngine.Events.UnityEvent _dropCompleteAction;
        [UnityEngine.TooltipAttribute("The method that should be triggered when the state is 'Normal'")]
        [UnityEngine.SerializeField]
        protected UnityEngine.Events.UnityEvent _stateNormalAction;
        [UnityEngine.TooltipAttribute("The method that should be triggered when the state is 'HighLight'")]
        [UnityEngine.SerializeField]
        protected UnityEngine.Events.UnityEvent _stateHighlightAction;
        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("The method that should be triggered when the state is 'Collision'")]
        protected UnityEngine.Events.UnityEvent _stateCollisionAction;
        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("The method that should be triggered when the state is 'CollisionMismatch'")]
        protected UnityEngine.Events.UnityEvent _stateCollisionMismatchAction;

        // PUBLIC EVENTS
        public delegate void OnDropDelegate();
        public delegate void OnDropStateChangeDelegate();

        /// <summary>
        /// Raised by ChangeStateTo after _dropZoneState is stored, so handlers reading
        /// DropZoneState already see the new state.
        /// </summary>
        public OnDropStateChangeDelegate OnDropStateChange;
        /// <summary>
        /// Raised only on an OnDrop event for this zone carrying the connected item, after the use
        /// request has been sent.
        /// </summary>
        public OnDropDelegate OnDrop;

        private Collider2D _collider;

        /// <summary>
        /// Non-null only after a successful drop here; the ItemUsed handler uses it to tell uses
        /// this zone requested from other uses.
        /// </summary>
        protected InventoryItem _itemDropped;

        protected CCDropZoneState _dropZoneState;

        #region Properties

        public bool DropEnabled
        {
            get { return _dropEnabled; }
            // Setting the value immediately opens or closes the collider, so it relies on
            // _collider, which is assigned in Start.
            set { _dropEnabled = value; ObjectActivation(); }
        }

        public CCDropZoneState DropZoneState
        {
            get { return _dropZoneState; }
        }
        #endregion

        private void Start()
        {
            // The collider must be cached before ObjectActivation below, which reads it.
            _collider = GetComponent<UnityEngine.Collider2D>();
            _dropZoneState = CCDropZoneState.Normal;
            // Applies the serialized _dropEnabled without raising any state actions, since
            // _dropZoneState was set directly rather than through ChangeStateTo.
            ObjectActivation();
        }

        /// <summary>
        /// Subscriptions follow the component's enabled state, so a disabled zone reacts to no
        /// events at all.
        /// </summary>
        private void OnEnable()
        {
            this.MMEventStartListening<CCDropEvent>();
            this.MMEventStartListening<CCDragEvent>();
            this.MMEventStartListening<MMInventoryEvent>();
        }
        private void OnDisable()
        {
            this.MMEventStopListening<CCDropEvent>();
            this.MMEventStopListening<CCDragEvent>();
            this.MMEventStopListening<MMInventoryEvent>();
        }

        public void ObjectActivation()
        {
            if (DropEnabled)
                ActiveDropZone();
            else
                DisableDropZone();
        }

        protected void ActiveDropZone()
        {
            _collider.enabled = true;
        }

        /// <summary>
        /// Also clears _dropEnabled when disableObjectWhenCompleted is set, so DropEnabled then
        /// reads false even if it was not set through the property.
        /// </summary>
        protected void DisableDropZone()
        {
            if (_collider.enabled)
                _collider.enabled = false;

            if (disableObjectWhenCompleted)
                _dropEnabled = false;
        }

        protected void ChangeStateTo(CCDropZoneState nextState)
        {
            // Actions and OnDropStateChange fire only on real transitions; repeated OnDrag events
            // while already in Highlight invoke nothing.
            if (_dropZoneState == nextState) return;
            // The matching UnityEvent runs before the new state is stored, so its listeners still
            // see the previous DropZoneState.
            switch (nextState)
            {
                case CCDropZoneState.Normal:
                    StateNormalZone();
                    break;
                case CCDropZoneState.Highlight:
                    StateHighlightZone();
                    break;
                case CCDropZoneState.Collide:
                    StateOnCollisionZone();
                    break;
                case CCDropZoneState.CollideMismatch:
                    StateOnCollisionMismatchZone();
                    break;
            }
            _dropZoneState = nextState;
            if (OnDropStateChange != null)
                OnDropStateChange();
        }

        protected void StateHighlightZone()
        {
            if (_stateHighlightAction != null)
                _stateHighlightAction.Invoke();
        }

        protected void StateNormalZone()
        {
            if (_stateNormalAction != null)
                _stateNormalAction.Invoke();
        }

        protected void StateOnCollisionZone()
        {
            if (_stateCollisionAction != null)
                _stateCollisionAction.Invoke();
        }

        protected void StateOnCollisionMismatchZone()
        {
            if (_stateCollisionMismatchAction != null)
                _stateCollisionMismatchAction.Invoke();
        }

        /// <summary>
        /// Exact match on id, unlike the type checks below.
        /// </summary>
        public bool CheckItemCompatibility(InventoryItem item)
        {
            return item.ItemID == this.ConnectedItemId;
        }

        public bool CheckTypeCompatibility(InventoryItem item)
        {
            return CheckTypeCompatibility(item.ItemID);
        }

        /// <summary>
        /// Looks up both ids in the level toolbox item data and compares their type fields, so two
        /// different items of the same type count as compatible.
        /// </summary>
        public bool CheckTypeCompatibility(string draggedItemId)
        {
            GDEItemsData sItem = CCLevelToolbox.Instance.GetItemData(draggedItemId);
            GDEItemsData sItemConnected = CCLevelToolbox.Instance.GetItemData(ConnectedItemId);
            return sItem.type == sItemConnected.type;
        }

        /// <summary>
        /// A drag of another type, or any drag while the zone is disabled, leaves the current state
        /// untouched.
        /// </summary>
        public void OnMMEvent(CCDragEvent ccDragEvent)
        {
            if (!DropEnabled)
                return;
            if (!CheckTypeCompatibility(ccDragEvent.ItemDragged.item.ItemID))
                return;
            switch (ccDragEvent.EventType)
            {
                case CCDragEventType.BeginDrag:
                    ChangeStateTo(CCDropZoneState.Highlight);
                    break;
                case CCDragEventType.OnDrag:
                    ChangeStateTo(CCDropZoneState.Highlight);
                    break;
                // Ending a drag returns to Normal even if a drop event has just moved the zone to
                // Collide or CollideMismatch.
                case CCDragEventType.EndDrag:
                    ChangeStateTo(CCDropZoneState.Normal);
                    break;
            }
        }

        public void OnMMEvent(CCDropEvent ccDropEvent)
        {
            if (!DropEnabled)
                return;

            // A drop-zone collision with an item of the same type but a different ID moves to
            // CollideMismatch. A matching item moves to Collide in the switch below.
            if (ccDropEvent.DropZone == this.gameObject &&
                    ccDropEvent.EventType == CCDropEventType.OnCollide &&
                    ccDropEvent.ItemDropped.item.ItemID != ConnectedItemId &&
                    CheckTypeCompatibility(ccDropEvent.ItemDropped.item.ItemID)
                )
            {
                ChangeStateTo(CCDropZoneState.CollideMismatch);
            }

            // From here on only events aimed at this zone with exactly the connected item
            // continue; a mismatched item stops here and keeps CollideMismatch.
            if (ccDropEvent.DropZone != this.gameObject)
                return;
            if (ccDropEvent.ItemDropped.item.ItemID != ConnectedItemId)
                return;
            switch (ccDropEvent.EventType)
            {
                case CCDropEventType.OnCollide:
                    ChangeStateTo(CCDropZoneState.Collide);
                    break;
                case CCDropEventType.OnDrop:
                    // Order matters: the state returns to Normal, the item is remembered, and only
                    // then is its use requested, so the ItemUsed reply below finds _itemDropped
                    // set.
                    ChangeStateTo(CCDropZoneState.Normal);
                    _itemDropped = ccDropEvent.ItemDropped.item;
                    // Virtual call on the dragged view: ItemInGame passes the item to the static
                    // UseItem action, while ItemInGameTimed starts its power-up instead.
                    ccDropEvent.ItemDropped.UseItemRequest();
                    if (OnDrop != null)
                    {
                        OnDrop();
                    }
                    if (_dropCompleteAction != null)
                    {
                        _dropCompleteAction.Invoke();
                    }
                    break;
            }
        }

        /// <summary>
        /// Closes the zone only when the used item has the same id as the one dropped here; since
        /// _itemDropped is kept afterwards, a later use of the same id takes this path again.
        /// </summary>
        public virtual void OnMMEvent(MMInventoryEvent inventoryEvent)
        {
            switch (inventoryEvent.InventoryEventType)
            {
                case MMInventoryEventType.ItemUsed:
                    if (_itemDropped == null)
                        return; // It was not used by this zone

                    if ((inventoryEvent.EventItem.ItemID == _itemDropped.ItemID) && disableObjectWhenCompleted)
                    {
                        // Goes through the property, so ObjectActivation runs and DisableDropZone
                        // switches the collider off.
                        DropEnabled = false;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// View for one inventory item: shows icon and stack count, hides its count while being
    /// dragged, and relays use requests.
    /// </summary>
    public class ItemInGame : MonoBehaviour, MMEventListener<CCDragEvent>
    {
        /// <summary>
        /// Static, so every ItemInGame shares one action; it starts as an empty lambda, which makes
        /// UseItemRequest a no-op until something assigns a handler.
        /// </summary>
        public static System.Action<InventoryItem> UseItem = ii => { };

        [SerializeField]
        [ReadOnlyAttribute]
        protected InventoryItem _item;


        protected CanvasGroup _canvas;
        protected UnityEngine.UI.Image _imageIcon;
        protected TMPro.TextMeshProUGUI _quantityText;

        /// <summary>
        /// Listen events
        /// </summary>
        private void OnEnable()
        {
            this.MMEventStartListening<CCDragEvent>();
        }
        private void OnDisable()
        {
            this.MMEventStopListening<CCDragEvent>();
        }
        /// <summary>
        /// Fetched lazily; UpdateItem, EnableItem and DisableItem call this whenever _canvas is
        /// still null, so they also work before any other initialisation.
        /// </summary>
        protected virtual void GetUIReference()
        {
            _canvas = GetComponent<CanvasGroup>();
            _imageIcon = GetComponent<UnityEngine.UI.Image>();
            _quantityText = GetComponentInChildren<TMPro.TextMeshProUGUI>();
        }

        // PROPERTIES:

        public virtual InventoryItem item
        {
            get
            {
                return _item;
            }
            set
            {
                _item = value;
                // Assigning the item refreshes the view at once; assigning null hides it through
                // DisableItem.
                UpdateItem();
            }
        }

        // METHODS:

        protected virtual void UpdateItem()
        {
            if (_item != null)
            {
                // Initial variables check
                if (_canvas == null)
                {
                    GetUIReference();
                }

                // update view with data in model:
                _imageIcon.sprite = _item.Icon;
                EnableItem();

                // If it has stack:
                if (_quantityText != null && _item.Quantity > 1)
                {
                    // For example a stack of 3 shows "x3", while a quantity of 1 clears the label
                    // so single items show no count.
                    _quantityText.text = string.Format("x{0}", _item.Quantity);
                }
                else if (_quantityText != null)
                {
                    _quantityText.text = string.Empty;
                }
                
            }
            else
            {
                DisableItem();
            }
        }

        /// <summary>
        /// Reads _item.Quantity, so it expects an item to be set.
        /// </summary>
        public virtual void EnableItem()
        {

            // Initial variables check
            if (_canvas == null)
            {
                GetUIReference();
            }
            if (_canvas != null)
            {
                _canvas.alpha = 1f;
                _canvas.interactable = true;
                _canvas.blocksRaycasts = true;
            }
            // Repeats the count formatting from UpdateItem so a direct call to EnableItem also
            // restores the label.
            if (_quantityText != null && _item.Quantity > 1)
            {
                _quantityText.text = string.Format("x{0}", _item.Quantity);
            }
        }

        /// <summary>
        /// Alpha 0 plus no interaction and no raycast blocking makes the view invisible and lets
        /// clicks pass through to what lies beneath.
        /// </summary>
        public virtual void DisableItem()
        {
            // Initial variables check
            if (_canvas == null)
            {
                GetUIReference();
            }
            if (_canvas != null)
            {
                _canvas.alpha = 0f;
                _canvas.interactable = false;
                _canvas.blocksRaycasts = false;
            }

            if (_quantityText != null)
            {
                _quantityText.text = string.Empty;
            }
        }

        public virtual void UseItemRequest()
        {
            UseItem(_item);
        }

        /// <summary>
        /// Matches by id, so every view showing the same item id reacts to the drag, not just the
        /// one being dragged.
        /// </summary>
        public void OnMMEvent(CCDragEvent ccDragEvent)
        {
            if (_item == null)
                return;

            if (ccDragEvent.ItemDragged.item.ItemID != _item.ItemID)
                return;

            switch (ccDragEvent.EventType)
            {
                case CCDragEventType.BeginDrag:
                    CCSoundManager.Instance.PlaySoundFx(C.AUDIO_DRAG_STARTS, false);
                    // The count is hidden for the length of the drag and shown again on EndDrag;
                    // OnDrag leaves it as it is.
                    _quantityText.gameObject.SetActive(false);
                    break;
                case CCDragEventType.EndDrag:
                    _quantityText.gameObject.SetActive(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Kit power-up button: a click presses the kit input for the item's kit type, and Activate and
    /// Deactivate kit events run and stop a countdown tied to one character kit.
    /// </summary>
    public class ItemInGameTimed : ItemInGame,
        MMEventListener<CCKitEvent>
    {
        /// <summary>
        /// Static and shared like UseItem; invoked by every instance on each Deactivate event, with
        /// that instance's own item.
        /// </summary>
        public static System.Action<InventoryItem> ItemEndTimer = ii => { };

        [UnityEngine.SpaceAttribute]
        [SerializeField]
        private TMPro.TextMeshProUGUI timerLabel;
        [SerializeField]
        private TMPro.TextMeshProUGUI timerLabelGlowed;
        /// <summary>
        /// Set only in PowerUpActivated and cleared only for the matching actor in
        /// PowerUpDeactivated; it guards UseItemRequest and keeps the timer coroutine looping.
        /// </summary>
        private bool isRunning;
        private int _minutes;
        private int _seconds;

        /// <summary>
        /// The actor whose remaining time the label shows; SetTimer reads it every fixed step while
        /// the coroutine runs.
        /// </summary>
        private CCCharacterUseKit _characterKit;

        void Start()
        {
            GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => { UseItemRequest(); });
        }

        protected virtual void OnEnable()
        {
            this.MMEventStartListening<CCKitEvent>();
        }
        protected virtual void OnDisable()
        {
            this.MMEventStopListening<CCKitEvent>();
        }

        /// <summary>
        /// Leaves _quantityText unassigned, so the base class's null checks skip all stack-count
        /// text for timed items.
        /// </summary>
        protected override void GetUIReference()
        {
            _canvas = GetComponent<CanvasGroup>();
            _imageIcon = GetComponent<UnityEngine.UI.Image>();
        }

        public override void UseItemRequest()
        {
            // A click is ignored while a power-up is running; isRunning turns true only once the
            // Activate event arrives, not in StartPowerUp itself.
            if(!isRunning)
                StartPowerUp();
        }

        public override InventoryItem item
        {
            get
            {
                return _item;
            }
            set
            {
                _item = value;
                UpdateItem();
                // After the view refresh, the label is reset to the full duration of the newly
                // assigned kit.
                InitTimer();
            }
        }

        private void StartPowerUp()
        {
            // The kit type is derived from the item id; an id that maps to none of the four types
            // presses no input but still starts the fades below.
            switch (GameUtils.GetKitTypeByScriptableId(_item.ItemID))
            {
                case CCKitType.Stamina:
                    CCInputManager.Instance.KitStaminaButtonDown();
                    break;
                case CCKitType.Attack:
                    CCInputManager.Instance.KitAttackButtonDown();
                    break;
                case CCKitType.Defense:
                    CCInputManager.Instance.KitDefenseButtonDown();
                    break;
                case CCKitType.Tech:
                    CCInputManager.Instance.KitTechButtonDown();
                    break;
            }
            // The icon's alpha swings between its current value and 0.8 every 0.9 s forever (-1
            // loops, yoyo). It is stopped only by killing its target's tweens in PowerUpDeactivated.
            _imageIcon.DOFade(0.8f, 0.9f)
                .SetEase(Ease.InSine)
                .SetLoops(-1, LoopType.Yoyo)
                .SetId("animationKit");
            // The glow label's CanvasGroup pulses toward 0.5 alpha the same endless way, and both
            // tweens share the "animationKit" id.
            timerLabelGlowed
                .GetComponent<CanvasGroup>()
                .DOFade(0.5f, 0.9f)
                .SetEase(Ease.OutQuad)
                .SetLoops(-1, LoopType.Yoyo)
                .SetId("animationKit");
        }

        private void PowerUpActivated(CCKitEvent cckitEvent)
        {
            isRunning = true;
            // Applies on every instance receiving the event, so all timed buttons become
            // non-interactable while any kit is active.
            GetComponent<CanvasGroup>().interactable = false;
            // The timer starts only when the actor changes; a repeat Activate for the actor
            // already tracked does not start a second coroutine.
            if (_characterKit == null || _characterKit != cckitEvent.EventVO.actor)
            {
                _characterKit = cckitEvent.EventVO.actor;
                // Started by name so StopCoroutine("timer") in PowerUpDeactivated can stop it.
                StartCoroutine("timer");
            }

        }

        private void PowerUpDeactivated(CCKitEvent cckitEvent)
        {
            // Killing by target ends the endless fade. The zero-duration fade then snaps alpha
            // back at once.
            DOTween.Kill(_imageIcon);
            _imageIcon.DOFade(1f, 0f);
            DOTween.Kill(timerLabelGlowed.GetComponent<CanvasGroup>());
            timerLabelGlowed.GetComponent<CanvasGroup>().DOFade(0f, 0f);
            ItemEndTimer.Invoke(_item);
            // Only the item bound to the deactivating actor stops running, stops its timer and
            // hides. Other instances still get the fade reset and ItemEndTimer above.
            if (_characterKit == cckitEvent.EventVO.actor)
            {
                isRunning = false;
                _characterKit = null;
                StopCoroutine("timer");
                DisableItem();
            }
        }

        #region events
        /// <summary>
        /// Every timed item receives every kit event. Only the actor comparisons in
        /// PowerUpActivated and PowerUpDeactivated tell them apart, so isRunning on Activate and the
        /// fade reset change on all instances.
        /// </summary>
        public void OnMMEvent(CCKitEvent ccKitEvent)
        {
            switch (ccKitEvent.EventType)
            {
                case CCKitEventType.Activate:
                    PowerUpActivated(ccKitEvent);
                    break;
                case CCKitEventType.Deactivate:
                    PowerUpDeactivated(ccKitEvent);
                    break;
            }
        }
        #endregion

        #region timer
        /// <summary>
        /// Refreshes the label once per fixed step and ends on its own as soon as isRunning becomes
        /// false.
        /// </summary>
        private IEnumerator timer()
        {
            while (isRunning)
            {
                SetTimer();
                yield return new WaitForFixedUpdate();
            }
            yield return null;
        }

        private void InitTimer()
        {
            if (_item == null) return;
            float time = 0;
            // Duration comes from the kit's saved level looked up in the level toolbox; a type
            // outside the four cases leaves time at 0.
            KitPersistentData kitData = CCSaveManagerToolbox.Instance.GetKitItemInfo(GameUtils.CovertItemIdToGDEid(_item.ItemID));
            switch (kitData.type)
            {
                case CCKitType.Attack:
                    time = CCLevelToolbox.Instance.GetKitAttackData(kitData.level).duration;
                    break;
                case CCKitType.Defense:
                    time = CCLevelToolbox.Instance.GetKitDefenseData(kitData.level).duration;
                    break;
                case CCKitType.Stamina:
                    time = CCLevelToolbox.Instance.GetKitStaminaData(kitData.level).duration;
                    break;
                case CCKitType.Tech:
                    time = CCLevelToolbox.Instance.GetKitTechData(kitData.level).duration;
                    break;
            }
            // For example 95 seconds gives 1 minute and 35 seconds, shown as 01':35".
            _minutes = Mathf.FloorToInt(time / 60F);
            _seconds = Mathf.FloorToInt(time % 60F);
            timerLabel.text = string.Format("{0:00}':{1:00}\"", _minutes, _seconds);
            timerLabelGlowed.text = timerLabel.text;

            timerLabel.gameObject.SetActive(true);
            // A zero or negative duration hides both labels; otherwise only timerLabel is switched
            // on, and the glow label keeps its current active state.
            if (time <= 0)
            {
                timerLabel.gameObject.SetActive(false);
                timerLabelGlowed.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same formatting as InitTimer but from the actor's live remaining time, so 59.7 seconds
        /// shows 00':59" because both parts are floored.
        /// </summary>
        private void SetTimer()
        {
            _minutes = Mathf.FloorToInt(_characterKit.RemainingTime() / 60F);
            _seconds = Mathf.FloorToInt(_characterKit.RemainingTime() % 60F);
            timerLabel.text = string.Format("{0:00}':{1:00}\"", _minutes, _seconds);
            timerLabelGlowed.text = timerLabel.text;
        }
        #endregion
    }
}
