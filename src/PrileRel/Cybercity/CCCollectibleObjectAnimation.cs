/*
 * Turns item pickups into a UI flight: when a pickup event reports a kit, backpack, life or army
 * item, a copy of its icon appears over the item's screen spot and flies to the matching inventory
 * slot on the canvas. The two OnMMEvent handlers pick the icon and the target slot.
 * CalculatePosition maps the item's world position into the canvas. SetPickableCollected then
 * spawns, moves, blinks and destroys the clone. The handlers are registered in OnEnable and
 * dropped in OnDisable. Each clone's CCCollectibleObjectAnimationTrail is started with the move
 * time and stopped when the blink ends.
 */
using System.Collections.Generic;
using DG.Tweening;
using PrileRel.Cybercity.Events;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace PrileRel.Cybercity
{
    public class CCCollectibleObjectAnimation : MonoBehaviour, MMEventListener<CCPickableItemEvent>,
        MMEventListener<CCPickableInventoryItemEvent>
    {
        /// <summary>
        /// Template cloned once per pickup; SetPickableCollected reads an Image and a
        /// CCCollectibleObjectAnimationTrail from every clone, so the template must carry both.
        /// </summary>
        [Tooltip("Riferimento all'oggetto clonabile")] [SerializeField] [Header("Oggetti clonabili")] [Space]
        protected GameObject collectibleCloneObject;

        [Header("Riferimenti alle posizioni della GUI")] [Space]
        [SerializeField]
        [Tooltip("Riferimento alla posizione del backpack")]
        protected RectTransform backPackPosition;

        [SerializeField] [Tooltip("Riferimento alla posizione del kit")]
        protected RectTransform kitPosition;

        [SerializeField] [Tooltip("Riferimento alla posizione delle armi")]
        protected RectTransform armyPosition;

        [SerializeField] [Tooltip("Riferimento alla posizione delle vite")]
        protected RectTransform lifePosition;

        /// <summary>
        /// Both are set in Start from the parent Canvas and Camera, and CalculatePosition relies on
        /// them.
        /// </summary>
        protected RectTransform _canvasRectTrasform;
        protected Camera _camera;
        [Header("Parametri animazione")]
        [Tooltip("Tempo dell'animazione di spostamento dell'oggetto nell'inventario")]
        public float animationMoveTime = 0.5f;
        [Tooltip("Tempo dell'animazione di fade una volta raggiunto l'inventario")]
        public float animationFadeTime = 0.2f;
        [Tooltip("Tempo di delay prima che cominci a lampeggiare una volta raggiunto l'inventario")]
        public float animationFadeDelay = 0.2f;
        /// <summary>
        /// Yoyo loops alternate fade out and fade in, so with 3 the alpha goes 1→0→1→0. An odd
        /// count leaves the icon invisible when it is destroyed; an even count leaves it fully
        /// visible.
        /// </summary>
        [Tooltip("Numero di volte che deve lampeggiare, assicuratevi di usare numeri dispari")]
        public int animationFadeLoop = 3;
        
        /// <summary>
        /// Holds each clone from its spawn until its blink ends and it is destroyed.
        /// </summary>
        protected List<GameObject> listOfAnimatedObjects = new List<GameObject>();

        private void Start()
        {
            _camera = GetComponentInParent<Camera>();
            _canvasRectTrasform = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
            listOfAnimatedObjects = new List<GameObject>();
        }

        protected virtual void OnEnable()
        {
            this.MMEventStartListening<CCPickableItemEvent>();
            this.MMEventStartListening<CCPickableInventoryItemEvent>();
        }
        protected virtual void OnDisable()
        {
            this.MMEventStopListening<CCPickableItemEvent>();
            this.MMEventStopListening<CCPickableInventoryItemEvent>();
        }

        /// <summary>
        /// Takes position as a local canvas point from CalculatePosition and moveToPosition as a
        /// world position. The clone starts at scale 0.6, pops to 1 in 0.1s and shrinks back over
        /// 0.2s. After the 0.1s delay it moves linearly to the slot, then blinks, then is
        /// destroyed.
        /// </summary>
        protected void SetPickableCollected(Sprite pickableIcon, Vector3 position, Vector3 moveToPosition)
        {
            GameObject go = Instantiate(collectibleCloneObject, transform.gameObject.transform);
            go.SetActive(true);
            Image img = go.GetComponent<Image>();
            img.sprite = pickableIcon;
            img.GetComponent<Image>().SetNativeSize();
            img.transform.localPosition = position;
            img.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
            
            listOfAnimatedObjects.Add(go);

            // The trail starts before the move, so its first ghosts fall while the clone is still
            // waiting out the 0.1s delay.
            go.GetComponent<CCCollectibleObjectAnimationTrail>().Init(go, img.sprite, animationMoveTime);
            go.transform.DOScale(1f, 0.1f).OnComplete(() => { go.transform.DOScale(0.6f, 0.2f); }); 
            go.transform.DOMove(moveToPosition, animationMoveTime).SetEase(Ease.Linear).SetDelay(0.1f)
                .OnComplete(() =>
                {
                    // With the defaults the blink waits 0.2s and then runs three 0.2s legs, so a
                    // clone lives about 0.1 + 0.5 + 0.8 = 1.4s.
                    img.DOFade(0f, animationFadeTime).SetDelay(animationFadeDelay).SetEase(Ease.OutQuad)
                        .SetLoops(animationFadeLoop, LoopType.Yoyo).OnComplete(
                            () =>
                            {
                                // Cancels any trail step still scheduled before the clone and its
                                // trail component are destroyed.
                                go.GetComponent<CCCollectibleObjectAnimationTrail>().Finish();
                                listOfAnimatedObjects.Remove(go);
                                Destroy(go);
                            });
                        
                });
        }

        /// <summary>
        /// Projects the world position to a screen point through Camera.main. It then turns that
        /// point into a local point of the canvas rect, using the camera found in Start.
        /// </summary>
        protected Vector3 CalculatePosition(GameObject objects)
        {
            Vector2 ViewportPosition = Camera.main.WorldToScreenPoint(objects.transform.position);
            Vector2 WorldObject_ScreenPosition = Vector2.zero;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                _canvasRectTrasform,
                ViewportPosition,
                _camera,
                out WorldObject_ScreenPosition);
            return WorldObject_ScreenPosition;
        }
        /// <summary>
        /// Handles kit, backpack and life pickups; any other type is ignored. Kit and Backpack take
        /// the icon from InventoryPickableItem, and Life takes it from CCLifeKit. If the picked
        /// item lacks that component, nothing is animated.
        /// </summary>
        public virtual void OnMMEvent(CCPickableItemEvent ccPickableItemEvent)
        {
            if (ccPickableItemEvent.PickedItemType == PickableType.Null) return;

            switch (ccPickableItemEvent.PickedItemType)
            {
                case PickableType.Kit:
                    InventoryPickableItem inventoryKit = ccPickableItemEvent.PickedItem.GetComponent<InventoryPickableItem>();
                    if (inventoryKit != null)
                    {
                        SetPickableCollected(inventoryKit.Item.Icon, CalculatePosition(inventoryKit.gameObject), kitPosition.position);
                    }
                    break;
                case PickableType.Backpack:
                    InventoryPickableItem ammoBox = ccPickableItemEvent.PickedItem.GetComponent<InventoryPickableItem>();
                    if (ammoBox != null)
                    {
                        SetPickableCollected(ammoBox.Item.Icon, CalculatePosition(ammoBox.gameObject), backPackPosition.position);
                    }
                    break;
                
                case PickableType.Life:
                    CCLifeKit lifeKit = ccPickableItemEvent.PickedItem.GetComponent<CCLifeKit>();
                    if (lifeKit != null)
                    {
                        SetPickableCollected(lifeKit.Item.Icon, CalculatePosition(lifeKit.gameObject), lifePosition.position);
                    }
                    break;
            }
        }

        /// <summary>
        /// Only Army pickups arrive through this event type, and they fly to armyPosition.
        /// </summary>
        public virtual void OnMMEvent(CCPickableInventoryItemEvent ccPickableInventoryEvent)
        {
            if (ccPickableInventoryEvent.PickedItemType == PickableType.Null) return;

            switch (ccPickableInventoryEvent.PickedItemType)
            {
                case PickableType.Army:
                    InventoryPickableItem armyKit = ccPickableInventoryEvent.PickedItem.GetComponent<InventoryPickableItem>();
                    if (armyKit != null)
                    {
                        SetPickableCollected(armyKit.Item.Icon, CalculatePosition(armyKit.gameObject), armyPosition.position);
                    }
                    break;
            }
        }
}
}
