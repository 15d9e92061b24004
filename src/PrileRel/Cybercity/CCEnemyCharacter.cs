/*
 * Sets up an enemy from the data record looked up by its id. On Start, Initialization pushes walk
 * speed, hit points, armor, melee damage, detection and attack range into the character's
 * components, adding a random spread where the data gives one. On each enable, the Spine skeleton
 * can get a random skin and is made transparent. The AI brain is then sent back to idle, and a
 * delayed DOTween fade brings the skeleton to full alpha.
 */
using DG.Tweening;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using Spine.Unity;
using UnityEngine;

namespace PrileRel.Cybercity
{
    [AddComponentMenu("Cybercity/Character/CCEnemyCharacter")]
    [RequireComponent(typeof(Character))]
    [RequireComponent(typeof(AIBrain))]
    public class CCEnemyCharacter : CCAbstractEnemyCharacter
    {
        public override string Id => this._enemyId;

        [SerializeField, ValueDropdown("GetIdList")]
        protected string _enemyId;

        [Tooltip("Should this enemy randomize skins from a list of available elements?"), SerializeField]
        protected bool _useSkins = false;

        [ShowIf("_useSkins", true), SerializeField]
        protected string[] _skins;

        [SerializeField]
        protected bool _countAsKill = true;
        public override bool CountAsKill => this._countAsKill;

        /// <summary>
        /// Null until Initialization runs on Start. CCArmoredHealth reads isRobot from it when
        /// scaling damage.
        /// </summary>
        public GameDataEditor.GDEEnemiesData Data { get; private set; }

        protected CharacterHorizontalMovement _horizontalMovement;
        protected Health _health;
        protected CCArmoredHealth _armoredHealth;
        protected DamageOnTouch _damageOnTouch;
        protected AIDecisionDetectTargetLine _aiDecisionDetectTargetLine;
        protected AIDecisionDistanceToTarget _aiDecisionDistanceToTarget;

        private SkeletonAnimator _animator;

        private Color _color = new Color();

        protected virtual void Start()
        {
            this.Initialization();
        }


        private void OnEnable()
        {
            // Returns early when there is no SkeletonAnimator or its skeleton is not built yet; in
            // that case no fade-in is scheduled.
            this._animator = transform.GetComponentInChildren<SkeletonAnimator>();
            if (this._animator == null)
            {
                return;
            }
            if (this._animator.skeleton == null)
            {
                return;
            }

            this.InitAnimator();

            // A brain with no current state is left as it is.
            if (GetComponent<AIBrain>().CurrentState != null)
                GetComponent<AIBrain>().TransitionToState(C.AI_STATE_IDLE);

                // Runs whenever the skeleton was found, whichever way the brain check went.
                Invoke("StartAnimation", C.TWEEN_ENEMY_FADEIN_DELAY);

        }

        /// <summary>
        /// Sets white at zero alpha, replacing any tint, so StartAnimation fades in from invisible.
        /// </summary>
        private void InitAnimator()
        {
            if (this._useSkins && this._skins.Length > 0)
            {
                var skinName = this._skins[Random.Range(0, this._skins.Length)];
                this._animator.skeleton.SetSkin(skinName);
                // Resets the slots so the new skin's attachments show.
                this._animator.skeleton.SetSlotsToSetupPose();
            }

            this._color = new Color(1f, 1f, 1f, 0f);
            this._animator.skeleton.SetColor(this._color);
        }

        private void StartAnimation()
        {
            // _color only holds the tweened value; OnColorUpdate copies it to the skeleton on each
            // tween step.
            DOTween.ToAlpha(() => this._color, x => _color = x, 1f, C.TWEEN_ENEMY_FADEIN_DURATION).SetEase(Ease.OutExpo).OnUpdate(() =>
            {
                this.OnColorUpdate();
            }).OnComplete(() =>
            {
                this.OnColorComplete();
            });
        }

        private void OnColorUpdate()
        {
            this._animator.skeleton.SetColor(this._color);
        }

        private void OnColorComplete()
        {
            
        }

        /// <summary>
        /// Each value is written only when its component exists and, for most, when the data value
        /// is positive, so a 0 keeps the prefab's setting. Example: walkSpeed 4 with
        /// walkSpeedApprox 0.5 gives a speed drawn from 3.5 to 4.5.
        /// </summary>
        protected virtual void Initialization()
        {
            this.Data = CCLevelToolbox.Instance.GetEnemyData(this._enemyId);

            this._horizontalMovement = this.gameObject.GetComponentNoAlloc<CharacterHorizontalMovement>();
            if (this._horizontalMovement != null && this.Data.walkSpeed > 0f)
            {
                this._horizontalMovement.WalkSpeed = this.Data.walkSpeed;

                if (this.Data.walkSpeedApprox > 0f)
                {
                    var offset = Random.Range(-1 * this.Data.walkSpeedApprox, this.Data.walkSpeedApprox);
                    this._horizontalMovement.WalkSpeed += offset;
                }
            }

            this._health = this.gameObject.GetComponentNoAlloc<Health>();
            if (this._health != null && this.Data.hitPoints > 0)
            {
                this._health.CurrentHealth = this.Data.hitPoints;
                this._health.InitialHealth = this.Data.hitPoints;
                this._health.MaximumHealth = this.Data.hitPoints;
            }

            this._armoredHealth = this.gameObject.GetComponentNoAlloc<CCArmoredHealth>();
            // Zero armor is copied too. The effective armor is still scaled by the bonus
            // multiplier in CCArmoredHealth.
            if (this._armoredHealth != null && this.Data.armor >= 0)
            {
                this._armoredHealth.baseArmor = this.Data.armor;
            }

            this._damageOnTouch = this.gameObject.GetComponent<DamageOnTouch>();
            if (this._damageOnTouch != null)
            {
                // Copied with no check, so a meleeDmg of 0 is applied as 0.
                this._damageOnTouch.DamageCaused = this.Data.meleeDmg;
            }

            this._aiDecisionDetectTargetLine = this.gameObject.GetComponentNoAlloc<AIDecisionDetectTargetLine>();
            if (this._aiDecisionDetectTargetLine != null)
            {
                if (this.Data.detectDistance > 0f)
                {
                    this._aiDecisionDetectTargetLine.DetectionDistance = this.Data.detectDistance;
                    if (this.Data.detectDistanceApprox > 0f)
                    {
                        var offset = Random.Range(-1 * this.Data.detectDistanceApprox, this.Data.detectDistanceApprox);
                        this._aiDecisionDetectTargetLine.DetectionDistance += offset;
                    }
                }

                // Without detectBothDirections the enemy only looks the way it faces.
                this._aiDecisionDetectTargetLine.DetectionDirection = this.Data.detectBothDirections ? AIDecisionDetectTargetLine.DetectionDirections.Both : AIDecisionDetectTargetLine.DetectionDirections.Front;
            }

            this._aiDecisionDistanceToTarget = this.gameObject.GetComponentNoAlloc<AIDecisionDistanceToTarget>();
            // Same pattern: attackRng 3 with attackRngApprox 0.5 gives a distance between 2.5 and
            // 3.5.
            if (this._aiDecisionDistanceToTarget != null && this.Data.attackRng > 0f)
            {
                this._aiDecisionDistanceToTarget.Distance = this.Data.attackRng;
                if (this.Data.attackRngApprox > 0f)
                {
                    var offset = Random.Range(-1 * this.Data.attackRngApprox, this.Data.attackRngApprox);
                    this._aiDecisionDistanceToTarget.Distance += offset;
                }
            }
        }
    }
}
