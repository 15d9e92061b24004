using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// A Health that reports its character's death through CCCharacterEvent Death (the kill counters count those).
    /// </summary>
    public class CCHealth : Health
    {
        public override void Kill()
        {
            base.Kill();
            MMEventManager.TriggerEvent(new CCCharacterEvent(CCCharacterEventType.Death, _character));
        }
    }
}
