/*
 * Configures a boss enemy from data looked up by its id and fades it in when enabled. On Start,
 * the looked-up data sets walk speed, hit points, armor and target-detection direction on
 * whichever of those components exist. Each enable makes the skeleton fully transparent and
 * returns an already-running AI to idle. After a delay, a DOTween tween raises a color field's
 * alpha to 1, and every tween step copies that color into the skeleton.
 */
using DG.Tweening;
using DG.Tweening.Core;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using Spine.Unity;
using Spine;
using UnityEngine;
using Sirenix.OdinInspector;

namespace PrileRel.Cybercity
{
    [AddComponentMenu("Cybercity/Character/CCBossCharacter")]
    [RequireComponent(typeof(Character))]
    public class CCBossCharacter : CCAbstractEnemyCharacter
    {
        /// <summary>
        /// Key passed to GetBossData and returned by Id.
        /// </summary>
        [ValueDropdown("GetIdList")]
        [SerializeField]
        protected string _bossId;

        protected CharacterHorizontalMovement _horizontalMovement;
        protected Health _health;
        protected CCArmoredHealth _armoredHealth;
        private SkeletonAnimator _animator;
        private Color _color;
        protected AIDecisionDetectTargetLine _aiDecisionDetectTargetLine;

        public GameDataEditor.GDEBossesData Data { get; private set; }

        public override string Id
        {
            get
            {
                return _bossId;
            }
        }
      
        protected virtual void Start()
        {
            Initialization();
        }

        protected virtual void Initialization()
        {
            // The fields below are read without a null check, so the lookup must return data for
            // this id.
            Data = PersistentSingleton<CCLevelToolbox>.Instance.GetBossData(_bossId);

            _horizontalMovement = gameObject.GetComponentNoAlloc<CharacterHorizontalMovement>();
            if (_horizontalMovement != null)
            {
                _horizontalMovement.WalkSpeed = Data.walkSpeed;
            }

            _health = gameObject.GetComponentNoAlloc<Health>();
            // Hit points of zero or less leave the Health component's own values in place.
            // Otherwise current, initial and maximum health are all set so the boss starts full.
            if (_health != null && Data.hitPoints > 0)
            {
                _health.CurrentHealth = Data.hitPoints;
                _health.InitialHealth = Data.hitPoints;
                _health.MaximumHealth = Data.hitPoints;
            }

            _armoredHealth = gameObject.GetComponentNoAlloc<CCArmoredHealth>();
            // Zero armor is applied; only a negative value keeps the component's base armor.
            if (_armoredHealth != null && Data.armor >= 0)
            {
                _armoredHealth.baseArmor = Data.armor;
            }

            _aiDecisionDetectTargetLine = gameObject.GetComponentNoAlloc<AIDecisionDetectTargetLine>();
            if (_aiDecisionDetectTargetLine != null)
            {
                // True gives Both, false gives Front.
                _aiDecisionDetectTargetLine.DetectionDirection = Data.detectBothDirections ? 
                    AIDecisionDetectTargetLine.DetectionDirections.Both : 
                    AIDecisionDetectTargetLine.DetectionDirections.Front;
            }
        }

        /// <summary>
        /// Runs on every enable, and before Start on the first one.
        /// </summary>
        void OnEnable()
        {
            _animator = transform.GetComponentInChildren<SkeletonAnimator>();
            // Without an animator or skeleton, neither the fade nor the AI reset happens.
            if (_animator == null) 
            {
                return;
            }
            if (_animator.skeleton == null)
            {
                return;
            }

            InitAnimator();

            // The brain is forced to idle only when it already has a state, as on a re-enable.
            if (GetComponent<AIBrain>().CurrentState != null)
            {
                GetComponent<AIBrain>().TransitionToState(C.AI_STATE_IDLE);       
            }

            Invoke("StartAnimation", C.TWEEN_ENEMY_FADEIN_DELAY);
        }

        private void InitAnimator()
        {
            // White with zero alpha hides the skeleton without tinting it once the fade completes.
            _color = new Color(1, 1, 1, 0);
            _animator.skeleton.SetColor(_color);
        }

        private void StartAnimation()
        {
            // The tween animates only the _color field, so OnUpdate must push each step into the
            // skeleton.
            DOTween.ToAlpha(() => _color, x => _color = x, 1, C.TWEEN_ENEMY_FADEIN_DURATION).SetEase(Ease.OutExpo)
                .OnUpdate(() => OnColorUpdate())
                .OnComplete(() => OnColorComplete());
        }

        private void OnColorUpdate()
        {
            _animator.skeleton.SetColor(_color);
        }

        /// <summary>
        /// Runs when the fade reaches full alpha.
        /// </summary>
        private void OnColorComplete()
        {
        }
    }
}
