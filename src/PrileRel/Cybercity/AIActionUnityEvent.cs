/*
 * Invokes ActivateEvent when its state is entered and DeactivateEvent when it is exited.
 * PerformAction is empty, so the listeners set up in the inspector run once per transition.
 */
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.Events;

namespace PrileRel.Cybercity
{
    public class AIActionUnityEvent : AIAction
    {
        [SerializeField] public UnityEvent ActivateEvent;
        [SerializeField] public UnityEvent DeactivateEvent;

        public override void PerformAction()
        {
            
        }

        private void InvokeActivateEvent()
        {
            // The null check covers an event field that was never assigned.
            if(ActivateEvent != null)
            {
                ActivateEvent.Invoke();
            }
        }

        private void InvokeDeactivateEvent()
        {
            if (DeactivateEvent != null)
            {
                DeactivateEvent.Invoke();
            }
        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            InvokeActivateEvent();
        }

        public override void OnExitState()
        {
            base.OnExitState();
            InvokeDeactivateEvent();
        }
    }
}
