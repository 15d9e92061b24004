/*
 * Implements a pickable point that reports being reached by raising a pickup event tagged with a
 * type chosen in the Inspector.
 */
#region Using

using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity.Events;
using UnityEngine;

#endregion

namespace PrileRel.Cybercity
{
    [RequireComponent(typeof(Collider2D))]
    [AddComponentMenu("Cybercity/Items/CCReachablePoint")]
    public class CCReachablePoint : PickableItem
    {
        public PickableType pickableType;

        /// <summary>
        /// Does not call base.Pick, so the only effect of picking is this event carrying the
        /// configured pickableType.
        /// </summary>
        protected override void Pick()
        {
            MMEventManager.TriggerEvent(new CCPickableItemEvent(this, pickableType));
        }
    }
}
