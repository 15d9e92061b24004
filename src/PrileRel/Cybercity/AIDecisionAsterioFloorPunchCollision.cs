/*
 * Same pattern as the charge-fist decision, but for the floor punch and without a collision kind
 * or camera shake. Entering arms the punch and clears the flag. Any hit latches true and
 * re-enables walking 0.5 s later. Exiting disarms the punch.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{
    [RequireComponent(typeof(CCAsterioCharacter))]
    public class AIDecisionAsterioFloorPunchCollision : AIDecision
    {
        [SerializeField] protected CCAsterioFloorPunch _floorPunch;

        protected bool _decision;

        public override bool Decide()
        {
            return _decision;
        }

        public override void OnEnterState()
        {
            _decision = false;
            _floorPunch.EnablePunch();
        }

        public override void OnExitState()
        {
            _floorPunch.DisablePunch();
        }

        private void OnHit()
        {
            // Every hit counts here, because there is no filter on collision kind.
            Invoke(nameof(EnableWalking), 0.5f);
            _decision = true;
        }

        private void EnableWalking()
        {
            gameObject.GetComponent<CCAsterioCharacter>().disableWalking = false;
        }

        private void OnEnable()
        {
            _floorPunch.OnHit += OnHit;
        }

        private void OnDisable()
        {
            _floorPunch.OnHit -= OnHit;
        }
    }
}
