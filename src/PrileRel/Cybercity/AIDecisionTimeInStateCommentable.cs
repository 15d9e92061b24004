/*
 * Adds only an inspector string; deciding works exactly as in AIDecisionTimeInState.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{
    public class AIDecisionTimeInStateCommentable : AIDecisionTimeInState
    {
        [SerializeField] protected string _comment;
    }
}
