/*
 * Returns true with probability _chance on each call. Random.Range includes both 0 and 1, so a
 * chance of 1 always passes, and 0.5 passes about half the time.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    public class AIDecisionAsterioRandomDecision : AIDecision
    {
        [SerializeField] protected string _comment;

        [SerializeField] protected float _chance = 0.5f;

        public override bool Decide()
        {
            float f = Random.Range(0f, 1f);
            return f <= _chance;
        }
    }
}
