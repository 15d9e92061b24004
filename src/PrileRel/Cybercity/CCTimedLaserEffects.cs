/*
 * Runs a repeating on/off cycle for lasers. A DOTween tween on a dummy counter acts only as a
 * timer, and each time a loop step completes, the listed GameObjects and colliders are toggled,
 * the Spine skeletons swap between activate/ON and deactivate/OFF, and a looping sound is started
 * or stopped. StartEffect builds the tween and audio source. StopEffect pauses the tween, and
 * DisableEffect hides the skeletons and disables the colliders directly.
 */
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using Spine.Unity;
using UnityEngine;
using PrileRel.Cybercity.Tools;

namespace PrileRel.Cybercity
{
    public class CCTimedLaserEffects : MonoBehaviour
    {

        /// <summary>
        /// The length in seconds of one step, meaning the time between two toggles.
        /// </summary>
        [SerializeField, Header("tempo che passa tra un evento ed un altro")]
        protected float timeInterval;


        /// <summary>
        /// Passed straight to DOTween SetLoops, where -1 means infinite. A value of 3 gives three
        /// toggles and then OnComplete.
        /// </summary>
        [SerializeField, Header("loop, se impostato a negativo diventa infinito")]
        protected int loopTime;


        /// <summary>
        /// DOTween applies this delay only once, before the first step, not between loops.
        /// </summary>
        [SerializeField, Header("delay per l'inizio dell'animazione")]
        protected float timeDelay;


        [SerializeField, Header("abilitato all'avvio del gioco")]
        protected bool enableOnStart = true;

        /// <summary>
        /// Each object is flipped from its current active state, so objects that start in opposite
        /// states stay opposite.
        /// </summary>
        [SerializeField, Header("lista dei gameobject che saranno disattivati dal tween")]
        protected List<GameObject> gameobjects;


        [SerializeField, Header("lista dei skeleton animations che saranno gestiti dal tween")]
        protected List<SkeletonAnimation> skeletons;


        [SerializeField, Header("lista dei collider da disattivare")]
        protected List<Collider2D> colliders;


        /// <summary>
        /// Kept so that a restart or OnDestroy can kill the old tween before another one runs.
        /// </summary>
        private Tween currentAnimation;

        [SerializeField, Header("settings audio")]
        protected AudioClip laserSfx;


        /// <summary>
        /// Passed as the volume of the looping laser sound.
        /// </summary>
        [SerializeField]
        protected float sfxVolume = 0.02f;

        /// <summary>
        /// An optional point used for the on-screen check instead of this object's own position.
        /// </summary>
        [SerializeField]
        protected Transform _audioCheckPosition;        
        protected AudioSource laserAudioSource;

        /// <summary>
        /// The tween target. Its value is never read for gameplay; only the step timing matters.
        /// </summary>
        protected float _couter;

        [Button()]
        private void ButtonRestartEffect()
        {
            StartEffect();
        }
        [Button()]
        private void ButtonPauseEffect()
        {
            StopEffect();
        }
        void Start()
        {
            if (enableOnStart)
            {
                StartEffect();
            }
        }


        public void StartEffect()
        {   
            // A restart replaces the previous tween and looping source.
            if (currentAnimation != null)
                currentAnimation.Kill();

            if (laserSfx != null)
            {
                CCSoundManager.Instance.StopLoopingSound(laserAudioSource);
                // The source is created with looping on and then stopped at once, so it sits ready
                // for OnStepComplete to play or stop. The previous source is stopped first, so a
                // restart does not leave a second loop running.
                laserAudioSource = CCSoundManager.Instance.PlaySound(laserSfx, transform.position, sfxVolume, true);
                if (laserAudioSource != null)
                    laserAudioSource.Stop();
            }


            // The counter tweens from its current value to 0. With a counter already at 0, the
            // tween still takes timeInterval per step, which is all the timer needs.
            currentAnimation = DOTween.To(() => _couter, x => _couter = x, 0, timeInterval)
               .SetLoops(loopTime).SetId("laserAnimation").SetDelay(timeDelay).OnComplete(() =>
               {
                   // Resets the counter once all loops finish; infinite loops never get here.
                   _couter = 0;
               })
               .OnStepComplete(() =>
               {

                   //scambio tra attivo e disattivo
                   if (gameobjects.Count > 0)
                   {
                       foreach (GameObject go in gameobjects)
                       {
                           // The toggle is relative. An object that was turned off by hand before
                           // a step is turned back on by that step.
                           go.SetActive(!go.activeSelf);
                       }
                   }
                   if (colliders.Count > 0)
                   {
                       foreach (Collider2D laserCollider in colliders)
                       {
                           // Colliders flip independently of the GameObjects, so their starting
                           // enabled state decides which phase is harmful.
                           laserCollider.enabled = !laserCollider.enabled;
                       }
                   }

                   // This reads the first skeleton before the loop below changes its animation.
                   // "ON" means the laser is about to switch off, so the sound stops. Otherwise,
                   // or without skeletons, the laser is switching on, and the sound plays only
                   // when it is on screen.
                   bool switchingOff = skeletons.Count > 0 && skeletons[0].AnimationName == "ON";

                   // Visibility is tested at the optional audio point when one is set, and at this
                   // object otherwise.
                   Transform myTransform = transform;

                   if (_audioCheckPosition != null)
                       myTransform = _audioCheckPosition;

                   if (laserAudioSource != null && switchingOff)
                   {
                       laserAudioSource.Stop();
                   }
                   else if (laserAudioSource != null && !switchingOff && GameUtils.IsElementVisibleByCamera(myTransform))
                   {
                       // The sound only starts when the chosen point is inside the main camera's
                       // viewport at this step. An off-screen laser stays silent until a later
                       // step finds it visible.
                       laserAudioSource.Play();
                   }

                   if (skeletons.Count > 0)
                   {
                       foreach (SkeletonAnimation skeleton in skeletons)
                       {
                           // Each skeleton decides for itself from its own current animation, so a
                           // skeleton that is out of phase keeps its own cycle.
                           if (skeleton.AnimationName == "ON")
                           {
                               // Track 0 plays the one-shot transition, then queues the looping
                               // idle state with no extra delay.
                               skeleton.AnimationState.SetAnimation(0, "deactivate", false);
                               skeleton.AnimationState.AddAnimation(0, "OFF", true, 0);
                           }
                           else
                           {
                               switchingOff = false;
                               skeleton.AnimationState.SetAnimation(0, "activate", false);
                               skeleton.AnimationState.AddAnimation(0, "ON", true, 0);
                           }
                       }
                   }
               });
        }

        public void StopEffect()
        {
            // Pauses the tween without killing it. Calling StartEffect afterwards kills this tween
            // and starts a new one from the first step.
            currentAnimation.Pause();
        }

        private void OnDestroy()
        {
            if (currentAnimation != null)
                currentAnimation.Kill();
        }

        public void DisableEffect()
        {
            // Hides the skeletons and disables the colliders without stopping the tween, whose
            // next step would flip the colliders back on. The gameobjects list is not touched
            // here.
            foreach (SkeletonAnimation skeleton in skeletons)
            {

                skeleton.gameObject.SetActive(false);
            }
            foreach (Collider2D laserCollider in colliders)
            {
                laserCollider.enabled = false;
            }
        }
    }
}
