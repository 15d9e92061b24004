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
            if (_character == null) _character = GetComponent<Character>();
            // Only a death that happens now is reported: no character, or one already dead, sends nothing.
            bool dies = _character != null && _character.ConditionState.CurrentState != CharacterStates.CharacterConditions.Dead;
            base.Kill();
            if (dies) MMEventManager.TriggerEvent(new CCCharacterEvent(CCCharacterEventType.Death, _character));
        }
    }
}
