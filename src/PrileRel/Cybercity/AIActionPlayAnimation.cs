/*
 * Keeps a bool animator parameter true while this do-nothing state is active. It also plays an
 * optional looping sound from state entry until exit.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

namespace PrileRel.Cybercity
{
    public class AIActionPlayAnimation : AIActionDoNothing
    {
        [SerializeField] protected string _animationParameter;

        [SerializeField] protected AudioClip _sfx;

        protected AudioSource _audioSource;

        protected Animator _animator;

        protected override void Initialization()
        {
            base.Initialization();
            // Takes the first Animator found on this object or its children.
            _animator = GetComponentInChildren<Animator>();
        }

        public override void PerformAction()
        {
            _animator.SetBool(_animationParameter, true);
        }

        public override void OnEnterState()
        {
            if(_sfx != null)
            {
                // The looping source is stored so that OnExitState can stop it.
                _audioSource = CCSoundManager.Instance.PlaySound(_sfx, transform.position, true);
            }            
        }

        public override void OnExitState()
        {
            // Clearing the bool on exit is what ends the animation that PerformAction kept on.
            _animator.SetBool(_animationParameter, false);
            if(_audioSource != null)
            {
                CCSoundManager.Instance.StopLoopingSound(_audioSource);
            }
        }
    }
}
