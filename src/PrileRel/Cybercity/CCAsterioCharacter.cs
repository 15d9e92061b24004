/*
 * Drives a sized enemy character. Each frame it pushes its size and walk-disable flags into the
 * animator. On death it stops its AI brain and schedules Respawn after a delay. Respawn only acts
 * for the Normal type that has a spawn-zone prefab: it places the zone where the character stands,
 * then schedules its own destruction. A Big asterio instead has its floor-damage object turned off
 * at death.
 */
using DG.Tweening;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using TMPro;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace PrileRel.Cybercity
{
    public class CCAsterioCharacter : Character
    {
        [SerializeField]
        protected AsterioType _asterioType;
        [SerializeField]
        protected float _respawnDelay = 2f;
        [SerializeField]
        protected float _destroyDelay = 0.5f;
        [SerializeField]
        protected GameObject _spawnZonePrefab;

        /// <summary>
        /// Created in Initialization and started in the None condition.
        /// </summary>
        public MMStateMachine<CCCharacterStates.AsterioConditions> AsterioConditionState;

        [SerializeField]
        protected string _forceWalkingDisabledParameter;
        [SerializeField]
        protected string _normalSizeParameter;
        [SerializeField]
        protected string _bigSizeParameter;

        [SerializeField]
        protected GameObject _floorDamage;
        public bool disableWalking;

        protected override void Initialization()
        {
            base.Initialization();
            AsterioConditionState = new MMStateMachine<CCCharacterStates.AsterioConditions>(gameObject, SendStateChangeEvents);
            AsterioConditionState.ChangeState(CCCharacterStates.AsterioConditions.None);
        }

        protected override void Update()
        {
            // Both size bools are written before base.Update runs, so the animator sees the
            // current type within the same frame.
            _animator.SetBool(_normalSizeParameter, _asterioType == AsterioType.Normal);
            _animator.SetBool(_bigSizeParameter, _asterioType == AsterioType.Big);
            base.Update();
            // An empty parameter name skips the write, leaving the walk-disable flag unused.
            if (!string.IsNullOrEmpty(_forceWalkingDisabledParameter))
            {
                _animator.SetBool(_forceWalkingDisabledParameter, disableWalking);
            }
        }

        protected override void OnDeath()
        {
            GetComponent<AIBrain>().BrainActive = false;
            // Invoke looks Respawn up by its string name, so renaming the method silently stops
            // the timer.
            Invoke("Respawn", _respawnDelay);
            if (_asterioType == AsterioType.Big && _floorDamage != null)
            {
                _floorDamage.SetActive(false);
            }
        }

        protected virtual void Respawn()
        {
            // Big asterios, and characters without a prefab, are neither respawned nor destroyed
            // here.
            if (_asterioType == AsterioType.Normal && _spawnZonePrefab != null)
            {
                GameObject tmpObject = Instantiate(_spawnZonePrefab);
                tmpObject.transform.position = transform.position;
                // With the default delays, the character is removed 2 + 0.5 = 2.5 seconds after
                // death.
                Invoke("DestroyCharacter", _destroyDelay);
            }
        }

        protected virtual void DestroyCharacter()
        {
            Destroy(gameObject);
        }
    }
}
