using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Base of the interaction abilities: while the character's InteractionConditionState is this ability's condition,
    /// its animator bool is on.
    /// </summary>
    public class CCCharacterInteractionAbility : CCCharacterAbility
    {
        protected CCCharacterStates.InteractionConditions _interactionConditionType;
        protected string _animatorParameter;

        protected override void Initialization()
        {
            base.Initialization();
            if (_character != null && !_character._animatorParameters.Contains(_animatorParameter)) _character._animatorParameters.Add(_animatorParameter);
        }

        public override void UpdateAnimator()
        {
            if (_ccCharacter == null || _ccCharacter.InteractionConditionState == null) return;
            MMAnimator.UpdateAnimatorBool(_animator, _animatorParameter, _ccCharacter.InteractionConditionState.CurrentState == _interactionConditionType, _character._animatorParameters);
        }
    }
}
