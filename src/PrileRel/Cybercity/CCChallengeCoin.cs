/*
 * Implements a pickable challenge coin that, when collected, raises a generic pickup event and
 * then adds its value to the challenge coin count through an event. DestroyCoin removes the coin
 * with its effects but raises neither event.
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
    public class CCChallengeCoin : PickableItem
    {
        [SerializeField]
        protected int _challengeCoinToAdd = 1;

        /// <summary>
        /// The generic pickup event goes out first and the challenge coin Add event second, both
        /// after the base pickup logic.
        /// </summary>
        protected override void Pick()
        {
            base.Pick();

            MMEventManager.TriggerEvent(new CCPickableItemEvent(
                this, PickableType.None));
            
            MMEventManager.TriggerEvent(new CCChallengeCoinEvents(
                CCChallengeCoinsEventType.Add, _challengeCoinToAdd));
        }

        /// <summary>
        /// Plays the pickup effects and deactivates the coin without sending the Add event, so the
        /// player's coin count does not change.
        /// </summary>
        public void DestroyCoin()
        {
            Effects();
            gameObject.SetActive(false);
        }
    }
}
