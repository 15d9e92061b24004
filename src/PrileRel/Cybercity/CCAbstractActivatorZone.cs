/*
 * Provides a base for trigger zones that react when a Character enters a 2D trigger collider.
 * Subclasses override OnTriggerEnter2D, pass the entering Character to CheckConditions, and set
 * _activated themselves when they fire, which lets one-shot zones refuse later entries.
 */
#region Using

using System;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

#endregion

namespace PrileRel.Cybercity
{
    [RequireComponent(typeof(Collider2D))]
    public class CCAbstractActivatorZone : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("Lets the activator active after the first activation")]
        protected bool _multipleActivations;

        /// <summary>
        /// Subclasses set this after a successful activation; CheckConditions reads it to block a
        /// second activation.
        /// </summary>
        protected bool _activated;

        [SerializeField]
        [Tooltip("If this is true, this can only be activated by player Characters")]
        protected bool _requiresPlayerCharacter = true;

        /// <summary>
        /// Unity calls this when another collider enters the trigger, and the base version throws.
        /// Every concrete zone must therefore override it without calling base.
        /// </summary>
        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            throw new Exception("Abstract method.");
        }

        /// <summary>
        /// Checks in order: the collider had no Character, the zone already fired with repeats off,
        /// or a non-player entered while a player is required. Any of these returns false. For
        /// example, an enemy Character entering with _requiresPlayerCharacter set to true is
        /// rejected.
        /// </summary>
        protected virtual bool CheckConditions(Character character)
        {
            if (character == null)
            {
                return false;
            }
            
            if (_activated && !_multipleActivations)
            {
                return false;
            }

            if (_requiresPlayerCharacter && character.CharacterType != Character.CharacterTypes.Player)
            {
                return false;
            }

            return true;
        }
    }
}
