using PrileRel.Cybercity.Errors;
using MoreMountains.CorgiEngine;
using UnityEngine;

//Abstract class for all Cybercity character abilities.


namespace PrileRel.Cybercity
{
    /// <summary>
    /// Base class for Cybercity abilities. Subclasses must override Awake, because the base version
    /// throws.
    /// </summary>
    [RequireComponent(typeof(CCCharacter))]
    public class CCCharacterAbility : CharacterAbility
    {
        /// a reference to the Character class, to be specialized by child classes if needed
        protected CCCharacter _ccCharacter;

        /// <summary>
        /// Child classes must override Awake(); the base version throws
        /// </summary>
        protected virtual void Awake()
        {
            throw new CCException("Abstract method.");
        }
        
        /// <summary>
        /// On Start(), we grab our CCCharacter component.
        /// </summary>
        protected override void Initialization()
        {
            base.Initialization();
            this._ccCharacter = this.GetComponent<CCCharacter>();
        }
    }
}
