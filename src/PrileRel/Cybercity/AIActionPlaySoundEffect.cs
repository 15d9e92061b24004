/*
 * Plays a clip through the sound manager on entering the state, looping if loop is set, and stops
 * it on exit. PerformAction does nothing, so all the work happens on state transitions.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    public class AIActionPlaySoundEffect : AIAction
    {
        [SerializeField]
        private AudioClip clip;
        
        [SerializeField]
        private bool loop;
        
        private AudioSource audioSource;

        public override void PerformAction()
        {
            //NOOP
        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            audioSource = CCSoundManager.Instance.PlaySoundFx(clip, loop);
        }

        public override void OnExitState()
        {
            base.OnExitState();
            if(audioSource != null)
            {
                // Stop is also called for non-looping clips whenever the returned source is
                // non-null.
                CCSoundManager.Instance.StopLoopingSound(audioSource);
            }
        }
    }
}
