/*
 * Returns true on every (countTo + 1)-th call and then starts over. For example, countTo = 2 gives
 * false, false, true, false, false, true; countTo = 0 is true on every call.
 */
using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{
    public class AIDecisionCount : AIDecision
    {
        [SerializeField] int countTo;

        int count;

        public override bool Decide()
        {
            if(count >= countTo)
            {
                count = 0;
                return true;
            }
            else
            {
                ++count;
                return false;
            }
        }
    }
}
