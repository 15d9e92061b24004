/*
 * Implements a pickable strongbox that builds up bytecoins from Steal events while it is enabled
 * and pays the whole total out when picked. The total starts from a value set in the Inspector at
 * Start. It grows with each Steal event heard between OnEnable and OnDisable and is sent as a
 * single Add event on pickup.
 */
#region Using

using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using PrileRel.Cybercity.Events;

#endregion

namespace PrileRel.Cybercity
{
    [RequireComponent(typeof(Collider2D))]
    [AddComponentMenu("Cybercity/Items/BytecoinStrongbox")]
    public class CCBytecoinStrongbox : PickableItem, MMEventListener<CCBytecoinsEvent>
    {
        [SerializeField]
        protected int _startingBytecoins = 0;
        
        protected int _collectedBytecoins;

        protected override void Start()
        {
            base.Start();
            // Start sets the running total to the configured starting amount. A strongbox with
            // _startingBytecoins of 0 pays out only what was stolen into it.
            _collectedBytecoins = _startingBytecoins;
        }

        /// <summary>
        /// Only Steal events change the total, and Add events are ignored. Stealing 10 and then 50
        /// makes a box that started at 0 pay out 60.
        /// </summary>
        public virtual void OnMMEvent(CCBytecoinsEvent ccBytecoinsEvent)
        {
            if (ccBytecoinsEvent.EventType == CCBytecoinsEventType.Steal)
            {
                _collectedBytecoins += ccBytecoinsEvent.Bytecoins;
                Debug.Log("Stolen Bytecoins; " + ccBytecoinsEvent.Bytecoins);
            }
        }

        /// <summary>
        /// Sends the whole accumulated amount as one Add event. The total is not cleared here.
        /// </summary>
        protected override void Pick()
        {
            base.Pick();

            MMEventManager.TriggerEvent(new CCPickableItemEvent(
                this, PickableType.None));

            MMEventManager.TriggerEvent(new CCBytecoinsEvent(
                CCBytecoinsEventType.Add, _collectedBytecoins));
        }

        /// <summary>
        /// Subscribes only while the component is enabled. Steal events raised while it is disabled
        /// are not counted.
        /// </summary>
        protected virtual void OnEnable()
        {
            this.MMEventStartListening<CCBytecoinsEvent>();
        }

        protected virtual void OnDisable()
        {
            this.MMEventStopListening<CCBytecoinsEvent>();
        }
    }
}
