/*
 * Runs Mr Spam's shield as an AI state. OnEnterState enables the shield collider, makes Health
 * invulnerable and fires the shield-on animator trigger. It also schedules the beam-on sound after
 * _beamOnSfxDelay, and that sound schedules the looping beam 0.1 s later. OnExitState undoes each
 * step, using the _loopAudioSource stored by PlayLoopSfx. PerformAction re-sets invulnerability
 * each time the brain performs the action. Health is optional and is null-checked everywhere, but
 * the shield collider and Character are used without checks.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{
    [RequireComponent(typeof(Character))]
    public class AIActionMrSpamActivateShields : AIAction
    {
        public string shieldOnParameter; 
        public string shieldOffParameter; 
        public BoxCollider2D shieldCollider;

        public AudioClip _beamOnSfx;
        public AudioClip _beamLoopSfx;
        public float _beamOnSfxDelay = 0.4f;

        protected AudioSource _loopAudioSource;

        private Character _character;

        private Health _health; 

        private bool _shieldOn;

        protected override void Initialization()
        {
            // The collider stays off until the state is entered, so the shield does not block
            // anything beforehand.
            shieldCollider.enabled = false;
            _health = GetComponent<Health>(); 
            _character = GetComponent<Character>();
        }

        public override void PerformAction()
        {
            if(_health != null)
            {
                _health.Invulnerable = true;
            }
        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            _shieldOn = true;
            shieldCollider.enabled = _shieldOn;
            if (_health != null)
            {
                _health.Invulnerable = true;
            }
            _character.CharacterAnimator.SetTrigger(shieldOnParameter);
            
            // With the default delay of 0.4, the one-shot plays 0.4 s after entering and the loop
            // starts at about 0.5 s.
            Invoke(nameof(PlayBeamOnSfx), _beamOnSfxDelay);
        }

        private void PlayBeamOnSfx()
        {
            if(_beamOnSfx)
            {
                CCSoundManager.Instance.PlaySound(_beamOnSfx, transform.position, false);
            }

            // The loop is scheduled even when no beam-on clip is assigned.
            Invoke(nameof(PlayLoopSfx), 0.1f);
        }
        
        private void PlayLoopSfx()
        {
            _loopAudioSource = CCSoundManager.Instance.PlaySound(_beamLoopSfx, transform.position, true);
        }

        public override void OnExitState()
        {
            base.OnExitState();
            _shieldOn = false;
            shieldCollider.enabled = _shieldOn;
            if (_health != null)
            {
                _health.Invulnerable = false;
            }
            _character.CharacterAnimator.SetTrigger(shieldOffParameter);
            // Cancels the beam sounds still pending and stops the looping source that PlayLoopSfx
            // stored.
            CancelInvoke(nameof(PlayBeamOnSfx));
            CancelInvoke(nameof(PlayLoopSfx));
            CCSoundManager.Instance.StopLoopingSound(_loopAudioSource);
        }
    }
}
