/*
 * Returns true when a random value in [0, 1] is at most _chance, so 0.3 passes about 30% of the
 * time.
 */
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using UnityEngine;

namespace PrileRel.Cybercity
{
    public class AIDecisionLadyRansomAttackType : AIDecision
    {
        [SerializeField] protected float _chance;

        public override bool Decide()
        {
            return Random.Range(0F, 1F) <= _chance;
        }
    }
}
