/*
 * Extends the Corgi Character with an interaction-condition state machine, created during
 * initialization and set to None, and freezes the character briefly after each respawn.
 */
using MoreMountains.Tools;
using UnityEngine;
using MoreMountains.CorgiEngine;


namespace PrileRel.Cybercity
{
    public class CCCharacter : Character
    {
        public MMStateMachine<CCCharacterStates.InteractionConditions> InteractionConditionState;

        protected override void Initialization()
        {
            base.Initialization();

            InteractionConditionState = new MMStateMachine<CCCharacterStates.InteractionConditions>(this.gameObject, SendStateChangeEvents);
            InteractionConditionState.ChangeState(CCCharacterStates.InteractionConditions.None);
        }

            
        public override void RespawnAt(Transform spawnPoint, FacingDirections facingDirection)
        {
            base.RespawnAt(spawnPoint, facingDirection);

            this.Freeze();
            // The freeze lasts 0.2 s; then UnFreeze runs by name through Invoke.
            Invoke("UnFreeze", 0.2f);
        }
    }
}
