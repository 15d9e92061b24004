/*
 * Counts calls to ActionPerformed and fires a configured UnityEvent once the configured number of
 * calls has been reached. Other components call ActionPerformed, usually through their own events,
 * so that several separate actions add up to one result.
 */
#region Using

using UnityEngine;
using UnityEngine.Events;

#endregion

namespace PrileRel.Cybercity
{
    public class CCActionCounterPerformer : MonoBehaviour
    {
        [SerializeField, Tooltip("The number of actions to be performed before the quest succeeds."), Header("Count Settings")]
        protected int _numActions;

        [SerializeField]
        [Tooltip("The method that should be triggered when the countdown has finished.")]
        protected UnityEvent _action;

        [SerializeField, ReadOnly]
        protected int _remainingActions;

        /// <summary>
        /// Awake copies the target count into the countdown only when it is positive. With a zero
        /// or negative count, the serialized value of _remainingActions is kept.
        /// </summary>
        private void Awake()
        {
            if (_numActions > 0)
            {
                _remainingActions = _numActions;
            }
        }

        /// <summary>
        /// The event fires only on the call that brings the count to exactly zero. With _numActions
        /// set to 3, the third call invokes it. A fourth call takes the count to -1 and does not
        /// fire it again.
        /// </summary>
        public void ActionPerformed()
        {
            _remainingActions--;

            if (_remainingActions == 0 && _action != null)
            {
                _action.Invoke();
            }
        }
    }
}
