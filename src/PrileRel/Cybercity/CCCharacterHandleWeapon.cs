/*
 * Interrupts the current weapon before the swap. Once the base class has equipped the new one, it
 * clears the old weapon's use and single-use animator bools so they don't stay set.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{

    public class CCCharacterHandleWeapon : CharacterHandleWeapon
    {

        public override void ChangeWeapon(Weapon newWeapon, string weaponID, bool combo = false)
        {
            // Kept because base.ChangeWeapon replaces CurrentWeapon.
            var prevWeapon = this.CurrentWeapon;
            if (this.CurrentWeapon != null)
            {

                this.CurrentWeapon.Interrupt();

            }

            base.ChangeWeapon(newWeapon, weaponID, combo);

            if (prevWeapon != null)
            {
                MMAnimator.UpdateAnimatorBool(this._animator, prevWeapon.UseAnimationParameter, false, this._character._animatorParameters);
                MMAnimator.UpdateAnimatorBool(this._animator, prevWeapon.SingleUseAnimationParameter, false, this._character._animatorParameters);
            }
        }
    }
}
