using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Add this class to an AIDecisionDistanceToTarget state (Character > AI > States interval decisions) 
    /// to only transition to a new behaviour if the distance to the target is between a given range.
    /// </summary>
    public class AIDecisionDistanceToTargetRange : AIDecision
    {
        public enum RangeTypes
        {
            Closed,
            LeftOpen,
            RightOpen,
            Open
        }

        /// <summary>
        /// Chooses which bounds count as inside. range.x is the lower bound and range.y the upper.
        /// </summary>
        public RangeTypes intervalType;

        public Vector2 range;

        /// <summary>
        /// Inverts the result, so the decision is true when the distance falls outside the
        /// interval.
        /// </summary>
        public bool outside = false;

        public override bool Decide()
        {
            return EvaluateDistance();
        }

        protected virtual bool EvaluateDistance()
        {
            if (_brain.Target == null)
            {
                // With no target the result is false, even when outside is set.
                return false;
            }
   
            // Full 3D distance, so a vertical gap counts as much as a horizontal one. Example: a
            // target 3 right and 4 up is at 5; a range of (5, 8) accepts it as Closed or RightOpen
            // but rejects it as LeftOpen or Open.
            float distance = Vector3.Distance(this.transform.position, _brain.Target.position);

            // for a closed interval
            if (intervalType == RangeTypes.Closed)
            {
                if (distance >= range.x && distance <= range.y)
                {
                    return (!outside);
                }
                else
                {
                    return (outside);
                }
            }

            // for an open interval (both bounds excluded)
            if (intervalType == RangeTypes.Open)
            {
                if (distance > range.x && distance < range.y)
                {
                    return (!outside);
                }
                else
                {
                    return (outside);
                }
            }

            // for a left-open interval (left bound excluded)
            if (intervalType == RangeTypes.LeftOpen)
            {
                if (distance > range.x && distance <= range.y)
                {
                    return (!outside);
                }
                else
                {
                    return (outside);
                }
            }

            // for a right-open interval (right bound excluded)
            if (intervalType == RangeTypes.RightOpen)
            {
                if (distance >= range.x && distance < range.y)
                {
                    return (!outside);
                }
                else
                {
                    return (outside);
                }
            }

            // Reached only for a value outside the four declared range types.
            return false;
        }
    }
}
