/*
 * Trigger sets a flag that the next Decide consumes and turns into one true. Several Trigger calls
 * before a Decide still produce a single true.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    public class AIDecisionUnityEvent : AIDecision
    {
        private bool eventReceived = false;

        public override bool Decide()
        {
            if (this.eventReceived)
            {
                this.eventReceived = false;
                return true;
            }

            return false;
        }

        public void Trigger()
        {
            this.eventReceived = true;
        }
    }
}
