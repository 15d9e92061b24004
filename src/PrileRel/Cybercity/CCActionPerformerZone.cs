/*
 * Implements a trigger zone that invokes a UnityEvent when an eligible Character enters it. Entry
 * first passes the base class's checks for a Character, previous activation and player type, then
 * records the activation and calls the overridable PerformAction.
 */
#region Using

using UnityEngine;
using UnityEngine.Events;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

#endregion

namespace PrileRel.Cybercity
{
    public class CCActionPerformerZone : CCAbstractActivatorZone
    {
        [SerializeField]
        [Tooltip("The method that should be triggered when entering the trigger.")]
        protected UnityEvent _action;

        protected override void OnTriggerEnter2D(Collider2D collider)
        {
            // Looks up the Character on the entering collider's own GameObject only. A collider on
            // a child object without a Character component yields null, and CheckConditions then
            // rejects it.
            var character = collider.gameObject.GetComponentNoAlloc<Character>();
            if (!CheckConditions(character))
            {
                return;
            }

            // Marked before the event runs, so a one-shot zone is already locked if the invoked
            // action causes another entry.
            _activated = true;

            PerformAction();
        }

        /// <summary>
        /// Subclasses can override this to do something other than, or in addition to, invoking the
        /// configured event.
        /// </summary>
        protected virtual void PerformAction()
        {
            if (_action != null)
            {
                _action.Invoke();
            }
        }
    }
}
