/*
 * A pickup that adds time to a countdown. Picking raises a PickableItemEvent and a
 * CCTimeAttackEvent of type Add carrying secondsToAdd and maxSecondsToAdd. It can also spawn a
 * floating "+Nsec" label. Start sets maxSecondsToAdd to zero when incrementMaxTime is off, so the
 * event then carries 0 as the maximum increment.
 */
using DG.Tweening;
using PrileRel.Cybercity.Events;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;

namespace PrileRel.Cybercity
{
    public class CCTimeAttack : PickableItem
    {
        public PickableType pickableType;

        [Tooltip("Valore d'incremento del tempo, in secondi")]
        public int secondsToAdd = 1;
        
        [Tooltip("incrementa anche il max time del timer")]
        [Header("Comportamento del picker")]
        public bool incrementMaxTime = true;
        [ShowIf("incrementMaxTime", true)]
        public int maxSecondsToAdd;

        [Header("Sezione dedicata agli effetti del picker")]
        public bool showTextIndicator = true;
        [SerializeField] [ShowIf("showTextIndicator", true)] [Tooltip("Oggetto di TextMesh che mostrerà i secondi d'incremento")]
        protected TextMeshPro textSeconds;
        
        [Space]
        public InventoryItem Item; // the associated inventory item

        protected override void Start()
        {
            base.Start(); 

            // Any inspector value of maxSecondsToAdd is discarded here when the flag is off.
            if (incrementMaxTime == false) 
            {
                maxSecondsToAdd = 0;
            }
        }
        protected override void Pick()
        {
            MMEventManager.TriggerEvent(new PickableItemEvent(this));
            MMEventManager.TriggerEvent(new CCTimeAttackEvent(CCTimeAttackEventType.Add, secondsToAdd, maxSecondsToAdd));
            // The label is spawned only when this flag is set and a textSeconds template is
            // assigned.
            if (showTextIndicator == true)
            {
                AnimatePick();   
            }
        }
        
        public void AnimatePick()
        {
            if (textSeconds != null)
            {
                // The label is parented to this object's parent rather than to the pickup, and
                // placed at the pickup's position.
                TextMeshPro secondsText = Instantiate<TextMeshPro>(textSeconds, this.transform.parent);
                secondsText.transform.position = this.transform.position;
                // With secondsToAdd = 5, the label reads "+5sec".
                secondsText.text = string.Format("+{0}sec", this.secondsToAdd);
                secondsText.transform.DOMoveY(secondsText.transform.position.y + 1, 1);
                // A two-loop yoyo fades up and back down over two seconds, then destroys the copy.
                // The one-second rise ends halfway through.
                secondsText.DOFade(1, 1).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutQuad).OnComplete(()=> Destroy(secondsText.gameObject));
            }
        }
        
        /// <summary>
        /// Plays the pickup effects, then deactivates the object instead of destroying it.
        /// </summary>
        public void DestroyTimerAttack()
        {
            Effects();
            gameObject.SetActive(false);
        }

    }
}
