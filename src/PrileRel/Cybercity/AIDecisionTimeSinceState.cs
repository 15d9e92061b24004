/*
 * Measures time since the brain was last in the state named by state. Update resets the timer
 * every frame while that state is current and adds deltaTime otherwise. Decide is true once the
 * elapsed time reaches a threshold drawn from [AfterTimeMin, AfterTimeMax] at initialization and
 * again on every entry into this decision's state. For example, with a 2–4 range and a draw of
 * 3.1, it turns true 3.1 s after the brain leaves the named state.
 */
using UnityEngine;
using MoreMountains.Tools;
using System;

namespace PrileRel.Cybercity
{
    public class AIDecisionTimeSinceState : AIDecision
    {
        public string state;
        protected float _randomTime;
        protected float _timeSinceState;

        public float AfterTimeMin = 2f;
        public float AfterTimeMax = 2f;

        public override bool Decide()
        {
            return EvaluateTime();
        }

        protected virtual bool EvaluateTime()
        {
            if (_brain == null)
            {
                return false;
            }

            return (_timeSinceState >= _randomTime);
        }

        private void Update()
        {
            if(_brain == null || _brain.CurrentState == null)
            {
                return;
            }

            // The static Equals uses string value equality, so the name must match exactly.
            if (Equals(_brain.CurrentState.StateName, state))
            {
                _timeSinceState = 0f;
            }
            else
            {
                _timeSinceState += Time.deltaTime;
            }
        }

        public override void Initialization()
        {
            base.Initialization();
            RandomizeTime();
        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            RandomizeTime();
        }

        protected virtual void RandomizeTime()
        {
            // The float Range includes both ends; equal bounds, as in the 2/2 default, give a
            // fixed threshold.
            _randomTime = UnityEngine.Random.Range(AfterTimeMin, AfterTimeMax);
        }
    }
}
