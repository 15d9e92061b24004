/*
 * Kills this object's own Health each time the action performs. Without a Health component it does
 * nothing.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    public class AIActionSelfDestruct : AIAction
    {
        protected override void Initialization()
        {
            base.Initialization();
        }

        public override void PerformAction()
        {
            Health health = GetComponent<Health>();
            // GetComponent runs on every call rather than being cached.
            if (health == null) return;

            health.Kill();
        }
    }
}
