/*
 * A decision that turns true once the charge fist reports the collision kind chosen in
 * _collisionType. OnEnterState clears the flag and arms the fist. OnExitState fires an optional
 * camera shake and disarms the fist. Fist callbacks are attached only while this component is
 * enabled. A matching hit or stun sets the flag and, 0.5 s later, clears disableWalking on the
 * CCAsterioCharacter. The flag stays true until the next OnEnterState.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity
{
    [RequireComponent(typeof(CCAsterioCharacter))]
    public class AIDecisionAsterioChargeFistCollision : AIDecision
    {
        [SerializeField] protected CCAsterioChargeFist _chargeFist;
        [SerializeField] protected AsterioCollisionType _collisionType;

        [Header("Cybercity Camera Shake Settings")]
        [SerializeField] public CCCameraShakeType _cameraShakeType = CCCameraShakeType.None;
        public float cameraShakeAmplitudeGrain = 0.0f;

        /// <summary>
        /// Latched by OnHit or OnStun and read by Decide.
        /// </summary>
        protected bool _decision;

        public override bool Decide()
        {
            return _decision;
        }

        public override void OnEnterState()
        {
            _decision = false;
            _chargeFist.EnableFist();
        }

        public override void OnExitState()
        {
            // A shake needs both a type other than None and a positive amplitude grain. For
            // example, Shake type with grain 0 sends no event.
            if (_cameraShakeType != CCCameraShakeType.None && cameraShakeAmplitudeGrain > 0f)
            {
                CCCameraShakeVO shakeVO = new CCCameraShakeVO()
                {
                    shakeType = _cameraShakeType,
                    amplitudeGrain = cameraShakeAmplitudeGrain
                };
                MMEventManager.TriggerEvent(new CCCameraEvent(CCCameraEventType.Shake, null, shakeVO));
            }

            _chargeFist.DisableFist();
        }

        private void OnHit()
        {
            // A hit report is ignored when this decision waits for stuns.
            if (_collisionType != AsterioCollisionType.Hit) return;

            // Walking comes back after a fixed 0.5 s delay, independent of when the brain leaves
            // the state.
            Invoke(nameof(EnableWalking), 0.5f);
            _decision = true;
        }

        private void OnStun()
        {
            // A stun report is ignored when this decision waits for hits.
            if (_collisionType != AsterioCollisionType.Stun) return;

            Invoke(nameof(EnableWalking), 0.5f);
            _decision = true;
        }

        private void EnableWalking()
        {
            gameObject.GetComponent<CCAsterioCharacter>().disableWalking = false;
        }

        private void OnEnable()
        {
            _chargeFist.OnHit += OnHit;
            _chargeFist.OnStun += OnStun;
        }

        private void OnDisable()
        {
            _chargeFist.OnHit -= OnHit;
            _chargeFist.OnStun -= OnStun;
        }
    }
}
