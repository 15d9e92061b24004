/*
 * Adds randomized landing sounds and periodic footstep sounds to the Corgi horizontal movement
 * ability.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{
    public class CCCharacterHorizontalMovement : CharacterHorizontalMovement
    {
        [Header("Cybercity Settings")]
        public AudioClip[] TouchTheGroundSfxList;

        public float StepSfxInterval = 0.1f;
        protected float _stepSfxIntervalCount = 0.1f;


        protected override void PlayTouchTheGroundSfx()
        {
            base.PlayTouchTheGroundSfx();

            // The clip is chosen after the base class has played, so it is the one used on the
            // next landing. A list with one clip leaves TouchTheGroundSfx as it was set.
            if (this.TouchTheGroundSfxList.Length >= 2)
            {
                this.TouchTheGroundSfx = this.TouchTheGroundSfxList[UnityEngine.Random.Range(0, this.TouchTheGroundSfxList.Length)];
            }
        }

        protected override void HandleHorizontalMovement()
        {
            base.HandleHorizontalMovement();
            // Counts down on every movement update. With StepSfxInterval 0.1, a grounded, moving
            // character tries at most one step sound every 0.1 s.
            this._stepSfxIntervalCount -= Time.deltaTime;

            if (this._controller.State.IsGrounded && this._normalizedHorizontalSpeed != 0f && this._stepSfxIntervalCount <= 0f)
            {
                this._stepSfxIntervalCount = this.StepSfxInterval;

                // A new step only plays once _abilityInProgressSfx is null, and only from a list
                // that is not empty.
                if (this._abilityInProgressSfx == null && this.TouchTheGroundSfxList.Length > 0)
                {
                    this._abilityInProgressSfx = SoundManager.Instance.PlaySound(this.TouchTheGroundSfxList[UnityEngine.Random.Range(0, this.TouchTheGroundSfxList.Length)], this.transform.position, false);
                }
            }
        }

        protected virtual void Awake()
        {
            // Starts the countdown full, so the first step waits one interval.
            this._stepSfxIntervalCount = this.StepSfxInterval;
        }
    }
}
