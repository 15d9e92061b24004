using UnityEngine;


namespace PrileRel.Cybercity
{

    /// <summary>
    /// Add this component to a Character and it'll be able to handle interaction animations.
    /// This usually means that the character will be moving while giving an item to another one.
    /// </summary>
    [AddComponentMenu("Cybercity/Character/Abilities/CCCharacterGiveItem")]
    public class CCCharacterGiveItem : CCCharacterInteractionAbility
    {
        /// <summary>
        /// Adds a help message in the inspector
        /// </summary>
        /// <returns></returns> 
        public override string HelpBoxText() { return "This component handles interacion animations. This usually means that the character will be moving while giving an item to another one."; }

        /// <summary>
        /// On Awake we initialize our stuff
        /// </summary>
        protected override void Awake()
        {
            // Sets the interaction state and the animator bool the base interaction ability uses.
            // The string must match an animator parameter.
            this._interactionConditionType = CCCharacterStates.InteractionConditions.GivingItem;
            this._animatorParameter = C.ANIMATOR_PARAMETER_GIVING_ITEM;
        }
	}
}
