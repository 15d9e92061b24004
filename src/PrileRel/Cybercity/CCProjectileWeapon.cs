/*
 * Extends the engine's projectile weapon so that the shot, its sound and the use animation can be
 * spread over time. WeaponUse can defer both the real shot and the sound through Invoke. Spawned
 * projectiles are mirrored to match the weapon's facing. Each sound play picks the clip for the
 * next shot. UpdateAnimator can hold the use parameter on after the trigger is released.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;

namespace PrileRel.Cybercity
{
    [AddComponentMenu("Cybercity/Weapons/Projectile Weapon")]
    public class CCProjectileWeapon : ProjectileWeapon
    {
        [Header("Cybercity Settings")]
        public float SpawnDelay;

        [SerializeField]
        [Tooltip("Should the animation keep going even if the player is not clicking?")]
        protected bool _keepAnimationGoing;
        [SerializeField]
        [ShowIf("_keepAnimationGoing", true)]
        [Tooltip("The animation duration, in case it should be persistent after the button has been released")]
        protected float _animationDuration = 1f;
        protected float _animationDurationCount;

        [SerializeField]
        [Header("Cybercity Audio Settings")]
        protected float WeaponUseSfxDelay;
        [SerializeField]
        protected AudioClip[] WeaponUsedSfxList;




        protected override void WeaponUse()
        {
            // A delay of zero still goes through Invoke, so the shot is deferred rather than
            // immediate; only a negative delay fires in the same call.
            if (SpawnDelay >= 0)
            {
                Invoke(nameof(DelayedWeaponUse), SpawnDelay);
            }
            else
            {
                base.WeaponUse();
            }

            // Same rule as the shot: zero defers through Invoke and a negative value plays at
            // once. The sound timing is independent of SpawnDelay.
            if (WeaponUseSfxDelay >= 0)
            {
                Invoke(nameof(SfxPlayWeaponUsedSound), WeaponUseSfxDelay);
            }
            else
            {
                SfxPlayWeaponUsedSound();

            }
        }

        public override GameObject SpawnProjectile(Vector3 spawnPosition, int projectileIndex, int totalProjectiles, bool triggerObjectActivation = true)
        {
            GameObject nextGameObject = base.SpawnProjectile(spawnPosition, projectileIndex, totalProjectiles, triggerObjectActivation);
            // The x scale is rebuilt from the y scale's value and signed by facing. For example, y
            // = 2 while Flipped gives x = -2.
            nextGameObject.transform.localScale = new Vector3(nextGameObject.transform.localScale.y * (Flipped ? -1 : 1), nextGameObject.transform.localScale.y, nextGameObject.transform.localScale.z);
            return nextGameObject;
        }

        public override void Initialization()
        {
            base.Initialization();
        }

        protected virtual void DelayedWeaponUse()
        {
            base.WeaponUse();
        }

        protected override void SfxPlayWeaponUsedSound()
        {
            base.SfxPlayWeaponUsedSound();

            // The base call has already played the current clip, so the random pick only sets the
            // clip for the next shot. A list with fewer than two entries leaves the clip
            // unchanged.
            if (WeaponUsedSfxList.Length >= 2)
            {
                WeaponUsedSfx = WeaponUsedSfxList[Random.Range(0, WeaponUsedSfxList.Length)];
            }
        }

        public override void UpdateAnimator()
        {
            base.UpdateAnimator();
            // While the weapon is in WeaponStart, the countdown is reset to the full duration on
            // each call, so the hold-over timer only starts running after the weapon leaves that
            // state.
            if (WeaponState.CurrentState == WeaponStates.WeaponStart && _keepAnimationGoing)
            {
                _animationDurationCount = _animationDuration;
            }

            // The countdown loses one frame's time per call and keeps the use bool true while it
            // stays positive. With a duration of 1 at 60 fps, that is about 60 calls.
            if (_animationDurationCount > 0f)
            {
                _animationDurationCount -= Time.deltaTime;
                if (_ownerAnimator != null)
                {
                    MMAnimator.UpdateAnimatorBool(_ownerAnimator, UseAnimationParameter, true, _ownerAnimatorParameters);
                }
            }
        }
    }
}
