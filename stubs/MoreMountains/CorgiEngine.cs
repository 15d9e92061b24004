// Stand-in for MoreMountains Corgi Engine: characters, abilities, health, damage, weapons, pickups, AI actions/decisions, level flow.
using System;
using System.Collections;
using System.Collections.Generic;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// Characters, weapons, damage and level flow run as a chain of frame updates and
    /// MMEventManager events. Each Character runs its enabled abilities every frame while its
    /// condition is Normal; a held weapon advances its own state machine one step per frame and
    /// takes projectiles from its pooler. A projectile's DamageOnTouch damages the Health it
    /// touches, and a Health at zero calls Kill, which sets the Character to Dead and, for a
    /// player, raises PlayerDeath. LevelManager answers PlayerDeath by respawning that player at
    /// the current checkpoint after RespawnDelay and raising Respawn, which AutoRespawn objects use
    /// to bring themselves back.
    /// </summary>
    public enum CorgiEngineEventTypes { LevelStart, LevelComplete, LevelEnd, Pause, UnPause, PlayerDeath, Respawn }
    public struct CorgiEngineEvent
    {
        public CorgiEngineEventTypes EventType;
        public Character OriginCharacter;
        public CorgiEngineEvent(CorgiEngineEventTypes eventType, Character originCharacter = null) { EventType = eventType; OriginCharacter = originCharacter; }
    }

    public enum MMCharacterEventTypes { LevelStart, Respawn }
    public struct MMCharacterEvent
    {
        public Character TargetCharacter;
        public MMCharacterEventTypes EventType;
        public MMCharacterEvent(Character character, MMCharacterEventTypes eventType) { TargetCharacter = character; EventType = eventType; }
    }

    public struct PickableItemEvent
    {
        public PickableItem PickedItem;
        public PickableItemEvent(PickableItem pickedItem) { PickedItem = pickedItem; }
    }

    public class CharacterStates
    {
        public enum CharacterConditions { Normal, Frozen, Paused, Dead }
        public enum MovementStates { Null, Idle, Walking }
    }

    public enum PauseMethods { PauseMenu, NoPauseMenu }

    // Runs its abilities each frame while its condition is Normal; dies through its Health, respawns at a point.
    public class Character : MonoBehaviour
    {
        public enum CharacterTypes { Player, AI }
        public enum FacingDirections { Left, Right }
        public CharacterTypes CharacterType = CharacterTypes.AI;
        public FacingDirections InitialFacingDirection = FacingDirections.Right;
        public Animator CharacterAnimator;
        public bool SendStateChangeEvents = true;
        public MMStateMachine<CharacterStates.MovementStates> MovementState;
        public MMStateMachine<CharacterStates.CharacterConditions> ConditionState;
        public bool IsFacingRight { get; set; } = true;
        public List<string> _animatorParameters = new List<string>();
        protected Animator _animator;
        protected CharacterAbility[] _characterAbilities = new CharacterAbility[0];
        protected Health _health;
        protected CorgiController _controller;

        protected virtual void Awake() { Initialization(); }

        protected virtual void Initialization()
        {
            MovementState = new MMStateMachine<CharacterStates.MovementStates>(gameObject, SendStateChangeEvents);
            ConditionState = new MMStateMachine<CharacterStates.CharacterConditions>(gameObject, SendStateChangeEvents);
            MovementState.ChangeState(CharacterStates.MovementStates.Idle);
            if (CharacterAnimator == null) CharacterAnimator = GetComponentInChildren<Animator>();
            _animator = CharacterAnimator;
            IsFacingRight = true;
            if (InitialFacingDirection == FacingDirections.Left) Flip();
            CacheComponents();
        }

        protected void CacheComponents()
        {
            _characterAbilities = GetComponents<CharacterAbility>();
            _controller = GetComponent<CorgiController>();
            var health = GetComponent<Health>();
            if (health != _health && _health != null) _health.OnDeath -= OnDeath;
            _health = health;
            if (_health != null) { _health.OnDeath -= OnDeath; _health.OnDeath += OnDeath; }
        }

        void Start() { CacheComponents(); }

        protected virtual void Update()
        {
            if (ConditionState == null) return;
            if (ConditionState.CurrentState != CharacterStates.CharacterConditions.Normal)
            {
                if (_controller != null) _controller.SetHorizontalForce(0f);
                return;
            }
            foreach (var ability in _characterAbilities) if (ability != null && ability.enabled) ability.ProcessAbility();
            foreach (var ability in _characterAbilities) if (ability != null && ability.enabled) ability.UpdateAnimator();
        }

        public virtual void Flip()
        {
            IsFacingRight = !IsFacingRight;
            var s = transform.localScale;
            transform.localScale = new Vector3(-s.x, s.y, s.z);
        }

        public virtual void Face(FacingDirections direction)
        {
            if ((direction == FacingDirections.Right) != IsFacingRight) Flip();
        }

        public virtual void Freeze()
        {
            ConditionState.ChangeState(CharacterStates.CharacterConditions.Frozen);
            if (_controller != null) _controller.SetHorizontalForce(0f);
        }

        public virtual void UnFreeze()
        {
            if (ConditionState.CurrentState == CharacterStates.CharacterConditions.Frozen) ConditionState.ChangeState(CharacterStates.CharacterConditions.Normal);
        }

        public virtual void RespawnAt(Transform spawnPoint, FacingDirections facingDirection)
        {
            if (!gameObject.activeSelf) gameObject.SetActive(true);
            CacheComponents();
            transform.position = spawnPoint.position;
            Face(facingDirection);
            if (_health != null) _health.Revive();
            ConditionState.ChangeState(CharacterStates.CharacterConditions.Normal);
            MMEventManager.TriggerEvent(new MMCharacterEvent(this, MMCharacterEventTypes.Respawn));
        }

        // Called by its Health when it dies.
        protected virtual void OnDeath()
        {
            if (_controller != null) _controller.SetHorizontalForce(0f);
            MovementState.ChangeState(CharacterStates.MovementStates.Idle);
        }
    }

    public class CharacterAbility : MonoBehaviour
    {
        public bool AbilityPermitted = true;
        protected Character _character;
        protected Health _health;
        protected CorgiController _controller;
        protected Animator _animator;
        protected AudioSource _abilityInProgressSfx;
        protected bool _abilityInitialized;

        public virtual string HelpBoxText() { return ""; }
        protected virtual void Start() { Initialization(); }

        protected virtual void Initialization()
        {
            _character = GetComponent<Character>();
            _health = GetComponent<Health>();
            _controller = GetComponent<CorgiController>();
            _animator = _character != null ? _character.CharacterAnimator : GetComponentInChildren<Animator>();
            _abilityInitialized = true;
        }

        public virtual void ProcessAbility() { }
        public virtual void UpdateAnimator() { }
    }

    // Moves the character horizontally at WalkSpeed in the direction SetHorizontalMove gives (-1..1).
    public class CharacterHorizontalMovement : CharacterAbility
    {
        public float WalkSpeed = 6f;
        public AudioClip TouchTheGroundSfx;
        protected float _horizontalMovement;
        protected float _normalizedHorizontalSpeed;

        public virtual void SetHorizontalMove(float value) { _horizontalMovement = value; }

        public override void ProcessAbility()
        {
            if (!_abilityInitialized) return;
            HandleHorizontalMovement();
            if (_controller != null && _controller.State.JustGotGrounded) PlayTouchTheGroundSfx();
        }

        protected virtual void HandleHorizontalMovement()
        {
            _normalizedHorizontalSpeed = AbilityPermitted ? Mathf.Clamp(_horizontalMovement, -1f, 1f) : 0f;
            if (_character != null)
            {
                if (_normalizedHorizontalSpeed > 0f && !_character.IsFacingRight) _character.Flip();
                if (_normalizedHorizontalSpeed < 0f && _character.IsFacingRight) _character.Flip();
                _character.MovementState.ChangeState(_normalizedHorizontalSpeed != 0f ? CharacterStates.MovementStates.Walking : CharacterStates.MovementStates.Idle);
            }
            float speed = _normalizedHorizontalSpeed * WalkSpeed;
            if (_controller != null) _controller.SetHorizontalForce(speed);
            else transform.position += new Vector3(speed * Time.deltaTime, 0f, 0f);
        }

        protected virtual void PlayTouchTheGroundSfx()
        {
            if (TouchTheGroundSfx != null) SoundManager.Instance.PlaySound(TouchTheGroundSfx, transform.position);
        }
    }

    // Holds the current weapon (a copy of the prefab given) and forwards the shoot input to it.
    public class CharacterHandleWeapon : CharacterAbility
    {
        public Weapon InitialWeapon;
        public Transform WeaponAttachment;
        public Weapon CurrentWeapon { get; set; }

        protected override void Initialization()
        {
            base.Initialization();
            if (WeaponAttachment == null) WeaponAttachment = transform;
            if (InitialWeapon != null && CurrentWeapon == null) ChangeWeapon(InitialWeapon, InitialWeapon.WeaponID);
        }

        public virtual void ShootStart()
        {
            if (!AbilityPermitted || CurrentWeapon == null) return;
            if (_character != null && _character.ConditionState.CurrentState != CharacterStates.CharacterConditions.Normal) return;
            CurrentWeapon.WeaponInputStart();
        }

        public virtual void ShootStop() { if (CurrentWeapon != null) CurrentWeapon.WeaponInputStop(); }

        public virtual void ChangeWeapon(Weapon newWeapon, string weaponID, bool combo = false)
        {
            if (CurrentWeapon != null) { CurrentWeapon.WeaponInputStop(); Destroy(CurrentWeapon.gameObject); }
            if (newWeapon == null) { CurrentWeapon = null; return; }
            CurrentWeapon = Instantiate(newWeapon, WeaponAttachment.position, WeaponAttachment.rotation);
            CurrentWeapon.transform.SetParent(WeaponAttachment);
            CurrentWeapon.WeaponID = weaponID;
            CurrentWeapon.SetOwner(_character, this);
            CurrentWeapon.Initialization();
        }
    }

    // A weapon's cycle, one step a frame: input start -> use (again every TimeBetweenUses while held in Auto) -> stop -> idle.
    public class Weapon : MonoBehaviour
    {
        public enum WeaponStates { WeaponIdle, WeaponStart, WeaponUse, WeaponDelayBetweenUses, WeaponStop, WeaponInterrupted }
        public enum TriggerModes { SemiAuto, Auto }
        public string WeaponID;
        public TriggerModes TriggerMode = TriggerModes.SemiAuto;
        public float TimeBetweenUses = 0.5f;
        public string UseAnimationParameter;
        public string SingleUseAnimationParameter;
        public AudioClip WeaponUsedSfx;
        public bool Flipped;
        public Character Owner;
        public CharacterHandleWeapon CharacterHandleWeapon;
        public MMStateMachine<WeaponStates> WeaponState;
        protected Animator _ownerAnimator;
        protected List<string> _ownerAnimatorParameters;
        protected float _delayBetweenUsesCounter;
        protected bool _triggerHeld;

        public virtual void Initialization()
        {
            WeaponState = new MMStateMachine<WeaponStates>(gameObject, true);
            WeaponState.ChangeState(WeaponStates.WeaponIdle);
            if (_ownerAnimatorParameters != null)
                foreach (var p in new[] { UseAnimationParameter, SingleUseAnimationParameter })
                    if (!string.IsNullOrEmpty(p) && !_ownerAnimatorParameters.Contains(p)) _ownerAnimatorParameters.Add(p);
        }

        public virtual void SetOwner(Character newOwner, CharacterHandleWeapon handleWeapon)
        {
            Owner = newOwner;
            CharacterHandleWeapon = handleWeapon;
            if (Owner != null) { _ownerAnimator = Owner.CharacterAnimator; _ownerAnimatorParameters = Owner._animatorParameters; }
        }

        public virtual void WeaponInputStart()
        {
            if (WeaponState == null) Initialization();
            _triggerHeld = true;
            if (WeaponState.CurrentState == WeaponStates.WeaponIdle) WeaponState.ChangeState(WeaponStates.WeaponStart);
        }

        public virtual void WeaponInputStop() { _triggerHeld = false; }

        public virtual void Interrupt()
        {
            _triggerHeld = false;
            if (WeaponState != null) WeaponState.ChangeState(WeaponStates.WeaponInterrupted);
        }

        // The animator is updated first, so it also sees the one-frame WeaponStart state.
        protected virtual void Update()
        {
            if (WeaponState == null) return;
            if (Owner != null) Flipped = !Owner.IsFacingRight;
            UpdateAnimator();
            switch (WeaponState.CurrentState)
            {
                case WeaponStates.WeaponStart: WeaponState.ChangeState(WeaponStates.WeaponUse); break;
                case WeaponStates.WeaponUse:
                    WeaponUse();
                    _delayBetweenUsesCounter = TimeBetweenUses;
                    WeaponState.ChangeState(WeaponStates.WeaponDelayBetweenUses);
                    break;
                case WeaponStates.WeaponDelayBetweenUses:
                    _delayBetweenUsesCounter -= Time.deltaTime;
                    if (_delayBetweenUsesCounter <= 0f) WeaponState.ChangeState(_triggerHeld && TriggerMode == TriggerModes.Auto ? WeaponStates.WeaponUse : WeaponStates.WeaponStop);
                    break;
                case WeaponStates.WeaponStop:
                case WeaponStates.WeaponInterrupted: WeaponState.ChangeState(WeaponStates.WeaponIdle); break;
            }
        }

        // The used sound is played by the weapon's own SfxPlayWeaponUsedSound call (the project's weapon delays it), not here.
        protected virtual void WeaponUse() { }

        protected virtual void SfxPlayWeaponUsedSound()
        {
            if (WeaponUsedSfx != null) SoundManager.Instance.PlaySound(WeaponUsedSfx, transform.position);
        }

        public virtual void UpdateAnimator()
        {
            if (_ownerAnimator == null) return;
            var s = WeaponState.CurrentState;
            MMAnimator.UpdateAnimatorBool(_ownerAnimator, UseAnimationParameter, s == WeaponStates.WeaponUse || s == WeaponStates.WeaponDelayBetweenUses, _ownerAnimatorParameters);
            MMAnimator.UpdateAnimatorBool(_ownerAnimator, SingleUseAnimationParameter, s == WeaponStates.WeaponUse, _ownerAnimatorParameters);
        }
    }

    // Fires projectiles taken from the MMObjectPooler on the weapon, toward its facing side.
    public class ProjectileWeapon : Weapon
    {
        public Vector3 ProjectileSpawnOffset;
        public int ProjectilesPerShot = 1;
        public MMObjectPooler ObjectPooler;

        public override void Initialization()
        {
            base.Initialization();
            if (ObjectPooler == null) ObjectPooler = GetComponent<MMObjectPooler>();
        }

        protected override void WeaponUse()
        {
            base.WeaponUse();
            var offset = new Vector3(Flipped ? -ProjectileSpawnOffset.x : ProjectileSpawnOffset.x, ProjectileSpawnOffset.y, ProjectileSpawnOffset.z);
            for (int i = 0; i < ProjectilesPerShot; i++) SpawnProjectile(transform.position + offset, i, ProjectilesPerShot, true);
        }

        public virtual GameObject SpawnProjectile(Vector3 spawnPosition, int projectileIndex, int totalProjectiles, bool triggerObjectActivation = true)
        {
            if (ObjectPooler == null) ObjectPooler = GetComponent<MMObjectPooler>();
            var next = ObjectPooler != null ? ObjectPooler.GetPooledGameObject() : null;
            if (next == null) return null;
            next.transform.position = spawnPosition;
            var projectile = next.GetComponent<Projectile>();
            if (projectile != null)
            {
                projectile.SetDirection(Flipped ? Vector3.left : Vector3.right);
                projectile.SetOwner(Owner != null ? Owner.gameObject : gameObject);
            }
            if (triggerObjectActivation)
            {
                next.SetActive(true);
                var poolable = next.GetComponent<MMPoolableObject>();
                if (poolable != null) poolable.TriggerOnSpawnComplete();
            }
            return next;
        }
    }

    // Moves straight at Speed; its DamageOnTouch ignores the owner, and it vanishes when it hits a Health.
    public class Projectile : MMPoolableObject
    {
        public float Speed = 10f;
        public Vector3 Direction = Vector3.right;
        public virtual void SetDirection(Vector3 direction) { Direction = direction; }
        public virtual void SetOwner(GameObject owner)
        {
            var damage = GetComponent<DamageOnTouch>();
            if (damage != null) damage.Owner = owner;
        }
        protected virtual void Update() { transform.position += Direction * (Speed * Time.deltaTime); }
    }

    // Damages the Health of what its trigger touches (not its Owner), as instigator.
    public class DamageOnTouch : MonoBehaviour
    {
        public LayerMask TargetLayerMask = -1;
        public int DamageCaused = 10;
        public float InvincibilityDuration = 0.5f;
        public GameObject Owner;

        protected virtual void OnTriggerEnter2D(Collider2D collider) { Colliding(collider); }
        protected virtual void OnTriggerStay2D(Collider2D collider) { Colliding(collider); }

        protected virtual void Colliding(Collider2D collider)
        {
            if (!isActiveAndEnabled || collider == null) return;
            var other = collider.gameObject;
            if (other == gameObject || (Owner != null && (other == Owner || other.transform.IsChildOf(Owner.transform)))) return;
            if ((TargetLayerMask.value & (1 << other.layer)) == 0) return;
            var health = other.GetComponent<Health>() ?? other.GetComponentInParent<Health>();
            if (health == null || !health.enabled || health.CurrentHealth <= 0) return;
            health.Damage(DamageCaused, gameObject, InvincibilityDuration, InvincibilityDuration);
            var projectile = GetComponent<Projectile>();
            if (projectile != null) projectile.Destroy();
        }
    }

    // Hit points: Damage (skipped while Invulnerable or briefly after a hit), Kill at zero, Revive.
    public class Health : MonoBehaviour
    {
        public int CurrentHealth;
        public int InitialHealth = 10;
        public int MaximumHealth = 10;
        public bool Invulnerable;
        public AudioClip DamageSfx;
        public GameObject DeathEffect;
        public bool DestroyOnDeath = true;
        public float DelayBeforeDestruction = 0f;
        public delegate void OnHitDelegate();
        public delegate void OnDeathDelegate();
        public delegate void OnReviveDelegate();
        public OnHitDelegate OnHit;
        public OnDeathDelegate OnDeath;
        public OnReviveDelegate OnRevive;
        protected Character _character;
        protected float _invulnerableUntil = -1f;

        protected virtual void Awake() { Initialization(); }

        protected virtual void Initialization()
        {
            _character = GetComponent<Character>();
            CurrentHealth = InitialHealth;
        }

        public virtual void Damage(int damage, GameObject instigator, float flickerDuration, float invincibilityDuration)
        {
            if (Invulnerable || Time.time < _invulnerableUntil || CurrentHealth <= 0) return;
            CurrentHealth = Math.Max(0, CurrentHealth - damage);
            OnHit?.Invoke();
            if (invincibilityDuration > 0f) _invulnerableUntil = Time.time + invincibilityDuration;
            PlayHitSfx();
            UpdateHealthBar(true);
            if (CurrentHealth <= 0) Kill();
        }

        protected virtual void PlayHitSfx()
        {
            if (DamageSfx != null) SoundManager.Instance.PlaySound(DamageSfx, transform.position);
        }

        public virtual void GetHealth(int health, GameObject instigator)
        {
            CurrentHealth = Math.Min(CurrentHealth + health, MaximumHealth);
            UpdateHealthBar(true);
        }

        // No health bar is drawn here; the project's HUD reads CurrentHealth.
        public virtual void UpdateHealthBar(bool show) { }

        public virtual void Kill()
        {
            if (_character == null) _character = GetComponent<Character>();
            if (_character != null && _character.ConditionState != null && _character.ConditionState.CurrentState == CharacterStates.CharacterConditions.Dead) return;
            CurrentHealth = 0;
            if (DeathEffect != null) Instantiate(DeathEffect, transform.position, transform.rotation).transform.SetParent(transform);
            var damage = GetComponent<DamageOnTouch>();
            if (damage != null) damage.enabled = false;
            if (_character != null) _character.ConditionState.ChangeState(CharacterStates.CharacterConditions.Dead);
            OnDeath?.Invoke();
            UpdateHealthBar(false);
            if (_character != null && _character.CharacterType == Character.CharacterTypes.Player)
                MMEventManager.TriggerEvent(new CorgiEngineEvent(CorgiEngineEventTypes.PlayerDeath, _character));
            else if (DestroyOnDeath)
            {
                if (DelayBeforeDestruction > 0f) Invoke(nameof(DestroyObject), DelayBeforeDestruction); else DestroyObject();
            }
        }

        // Dead objects are deactivated (pooled enemies can be revived); an AutoRespawn takes over if present.
        protected virtual void DestroyObject()
        {
            var autoRespawn = GetComponent<AutoRespawn>();
            if (autoRespawn != null) autoRespawn.Kill(); else gameObject.SetActive(false);
        }

        public virtual void Revive()
        {
            if (_character == null) _character = GetComponent<Character>();
            CancelInvoke(nameof(DestroyObject));
            CurrentHealth = InitialHealth;
            _invulnerableUntil = -1f;
            var damage = GetComponent<DamageOnTouch>();
            if (damage != null) damage.enabled = true;
            if (_character != null && _character.ConditionState != null) _character.ConditionState.ChangeState(CharacterStates.CharacterConditions.Normal);
            OnRevive?.Invoke();
            UpdateHealthBar(false);
        }
    }

    public class CorgiControllerState
    {
        public bool IsCollidingBelow;
        public bool WasGroundedLastFrame;
        public bool IsGrounded => IsCollidingBelow;
        public bool JustGotGrounded => IsCollidingBelow && !WasGroundedLastFrame;
    }

    // No gravity: moves by the horizontal force each frame; grounded when a platform (masks) lies just under its collider,
    // or always when no platform mask is set.
    public class CorgiController : MonoBehaviour
    {
        public LayerMask PlatformMask;
        public LayerMask MovingPlatformMask;
        public LayerMask OneWayPlatformMask;
        public LayerMask MovingOneWayPlatformMask;
        public float GroundCheckDistance = 0.1f;
        public CorgiControllerState State { get; protected set; } = new CorgiControllerState();
        public Vector2 Speed => _speed;
        protected Vector2 _speed;

        public virtual void SetHorizontalForce(float x) { _speed.x = x; }

        protected virtual void LateUpdate()
        {
            transform.position += new Vector3(_speed.x * Time.deltaTime, 0f, 0f);
            State.WasGroundedLastFrame = State.IsCollidingBelow;
            int mask = PlatformMask | MovingPlatformMask | OneWayPlatformMask | MovingOneWayPlatformMask;
            if (mask == 0) { State.IsCollidingBelow = true; return; }
            var box = GetComponent<Collider2D>();
            Vector2 origin = box != null ? new Vector2(box.bounds.center.x, box.bounds.min.y) : (Vector2)transform.position;
            bool grounded = false;
            foreach (var hit in Physics2D.RaycastAll(origin, Vector2.down, GroundCheckDistance, mask))
                if (hit.collider.gameObject != gameObject) { grounded = true; break; }
            State.IsCollidingBelow = grounded;
        }
    }

    public class SoundManager : PersistentSingleton<SoundManager>
    {
        public bool SfxOn = true;
        public float SfxVolume = 1f;

        // Plays the clip from a temporary object at the location; loops are kept until StopLoopingSound.
        public virtual AudioSource PlaySound(AudioClip sfx, Vector3 location, bool loop = false)
        {
            if (!SfxOn || sfx == null) return null;
            var host = new GameObject("TempAudio");
            host.transform.SetParent(transform);
            host.transform.position = location;
            var source = host.AddComponent<AudioSource>();
            source.clip = sfx; source.volume = SfxVolume; source.loop = loop;
            source.Play();
            Debug.Log("[sound] " + sfx.name + (loop ? " (loop)" : ""));
            if (!loop) Destroy(host, sfx.length);
            return source;
        }

        public virtual void StopLoopingSound(AudioSource source)
        {
            if (source == null) return;
            source.Stop();
            Destroy(source.gameObject);
        }
    }

    // Pause toggles (a second Pause unpauses), stopping time; UnPause restores it.
    public class GameManager : PersistentSingleton<GameManager>
    {
        public bool Paused { get; protected set; }
        protected float _savedTimeScale = 1f;

        public virtual void Pause(PauseMethods pauseMethod = PauseMethods.PauseMenu)
        {
            if (Paused) { UnPause(pauseMethod); return; }
            _savedTimeScale = Time.timeScale > 0f ? Time.timeScale : 1f;
            Time.timeScale = 0f;
            Paused = true;
            MMEventManager.TriggerEvent(new CorgiEngineEvent(CorgiEngineEventTypes.Pause));
        }

        public virtual void UnPause(PauseMethods pauseMethod = PauseMethods.PauseMenu)
        {
            if (!Paused) return;
            Time.timeScale = _savedTimeScale;
            Paused = false;
            MMEventManager.TriggerEvent(new CorgiEngineEvent(CorgiEngineEventTypes.UnPause));
        }
    }

    // The level's players, its current checkpoint, and the respawn of a dead player there after RespawnDelay.
    public class LevelManager : Singleton<LevelManager>, MMEventListener<CorgiEngineEvent>
    {
        // The scene's player Characters, gathered on first use (and again when none was found).
        public List<Character> Players
        {
            get
            {
                _players.RemoveAll(p => p == null);
                if (_players.Count == 0) foreach (var c in FindObjectsOfType<Character>()) if (c.CharacterType == Character.CharacterTypes.Player) _players.Add(c);
                return _players;
            }
            protected set { _players = value ?? new List<Character>(); }
        }
        protected List<Character> _players = new List<Character>();
        public CheckPoint CurrentCheckPoint;
        public Bounds LevelBounds = new Bounds(Vector3.zero, new Vector3(20f, 10f, 0f));
        public float RespawnDelay = 2f;

        protected virtual void Start()
        {
            if (CurrentCheckPoint == null)
            {
                var points = new List<CheckPoint>(FindObjectsOfType<CheckPoint>());
                points.Sort((a, b) => a.transform.position.x.CompareTo(b.transform.position.x));
                if (points.Count > 0) CurrentCheckPoint = points[0];
            }
            MMEventManager.TriggerEvent(new CorgiEngineEvent(CorgiEngineEventTypes.LevelStart));
        }

        protected virtual void OnEnable() { this.MMEventStartListening<CorgiEngineEvent>(); }
        protected virtual void OnDisable() { this.MMEventStopListening<CorgiEngineEvent>(); }

        public virtual void OnMMEvent(CorgiEngineEvent engineEvent)
        {
            if (engineEvent.EventType == CorgiEngineEventTypes.PlayerDeath && engineEvent.OriginCharacter != null) PlayerDead(engineEvent.OriginCharacter);
        }

        public virtual void SetCurrentCheckpoint(CheckPoint newCheckPoint) { CurrentCheckPoint = newCheckPoint; }

        public virtual void FreezeCharacters() { foreach (var p in Players) if (p != null) p.Freeze(); }
        public virtual void UnFreezeCharacters() { foreach (var p in Players) if (p != null) p.UnFreeze(); }

        public virtual void GotoLevel(string levelName)
        {
            MMEventManager.TriggerEvent(new CorgiEngineEvent(CorgiEngineEventTypes.LevelEnd));
            LoadingSceneManager.LoadScene(levelName);
        }

        protected virtual void PlayerDead(Character player) { StartCoroutine(RespawnPlayer(player)); }

        protected virtual IEnumerator RespawnPlayer(Character player)
        {
            yield return new WaitForSeconds(RespawnDelay);
            if (player == null) yield break;
            if (CurrentCheckPoint != null) CurrentCheckPoint.SpawnPlayer(player);
            else player.RespawnAt(transform, Character.FacingDirections.Right);
            MMEventManager.TriggerEvent(new CorgiEngineEvent(CorgiEngineEventTypes.Respawn, player));
        }
    }

    // A player entering it becomes the level's current checkpoint.
    public class CheckPoint : MonoBehaviour
    {
        public Character.FacingDirections FacingDirection = Character.FacingDirections.Right;

        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            var character = collider.gameObject.GetComponentNoAlloc<Character>();
            if (character == null || character.CharacterType != Character.CharacterTypes.Player) return;
            LevelManager.Instance.SetCurrentCheckpoint(this);
        }

        public virtual void SpawnPlayer(Character player) { player.RespawnAt(transform, FacingDirection); }
    }

    // A player entering it goes to LevelName.
    public class FinishLevel : MonoBehaviour
    {
        public string LevelName;

        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            var character = collider.gameObject.GetComponentNoAlloc<Character>();
            if (character == null || character.CharacterType != Character.CharacterTypes.Player) return;
            GoToNextLevel();
        }

        public virtual void GoToNextLevel()
        {
            if (LevelManager.Instance != null) LevelManager.Instance.GotoLevel(LevelName); else LoadingSceneManager.LoadScene(LevelName);
        }
    }

    // A player touching it picks it: CheckIfPickable -> Effects -> Pick -> disabled (or handed to its AutoRespawn).
    public class PickableItem : MonoBehaviour
    {
        public GameObject Effect;
        public AudioClip PickSfx;
        public bool DisableObjectOnPick = true;
        protected GameObject _collidingObject;
        protected Character _character;

        protected virtual void Start() { }

        protected virtual void OnTriggerEnter2D(Collider2D collider) { PickItem(collider.gameObject); }

        public virtual void PickItem(GameObject picker)
        {
            _collidingObject = picker;
            if (!CheckIfPickable()) return;
            Effects();
            Pick();
            if (!DisableObjectOnPick) return;
            var autoRespawn = GetComponent<AutoRespawn>();
            if (autoRespawn != null) autoRespawn.Kill(); else gameObject.SetActive(false);
        }

        protected virtual bool CheckIfPickable()
        {
            _character = _collidingObject != null ? _collidingObject.GetComponent<Character>() : null;
            if (_character == null || _character.CharacterType != Character.CharacterTypes.Player) return false;
            return _character.ConditionState == null || _character.ConditionState.CurrentState != CharacterStates.CharacterConditions.Dead;
        }

        protected virtual void Effects()
        {
            if (PickSfx != null) SoundManager.Instance.PlaySound(PickSfx, transform.position);
            if (Effect != null) { var fx = Instantiate(Effect); fx.transform.position = transform.position; fx.SetActive(true); }
        }

        protected virtual void Pick() { }
    }

    // Gives HealthToGive to the picker's Health.
    public class Stimpack : PickableItem
    {
        public int HealthToGive = 10;
        protected override void Pick()
        {
            var health = _collidingObject.GetComponent<Health>();
            if (health != null) health.GetHealth(HealthToGive, gameObject);
        }
    }

    // Brings a killed or picked object back after AutoRespawnDuration, or when the player respawns.
    public class AutoRespawn : MonoBehaviour, MMEventListener<CorgiEngineEvent>
    {
        public bool RespawnOnPlayerRespawn = true;
        public float AutoRespawnDuration = 0f;
        public delegate void OnReviveDelegate();
        public OnReviveDelegate OnRevive;
        protected float _reviveAt = -1f;

        protected virtual void Awake() { this.MMEventStartListening<CorgiEngineEvent>(); }
        protected virtual void OnDestroy() { this.MMEventStopListening<CorgiEngineEvent>(); Engine.PerFrame -= Tick; }

        public virtual void Kill()
        {
            gameObject.SetActive(false);
            if (AutoRespawnDuration > 0f) { _reviveAt = Time.time + AutoRespawnDuration; Engine.PerFrame -= Tick; Engine.PerFrame += Tick; }
        }

        void Tick()
        {
            if (this == null) { Engine.PerFrame -= Tick; return; }
            if (Time.time >= _reviveAt) { Engine.PerFrame -= Tick; Revive(); }
        }

        public virtual void OnMMEvent(CorgiEngineEvent engineEvent)
        {
            if (engineEvent.EventType == CorgiEngineEventTypes.Respawn && RespawnOnPlayerRespawn && !gameObject.activeSelf) Revive();
        }

        public virtual void Revive()
        {
            gameObject.SetActive(true);
            var health = GetComponent<Health>();
            if (health != null) health.Revive();
            OnRevive?.Invoke();
        }
    }

    // Spawns a pooled object every MinFrequency..MaxFrequency seconds.
    public class TimedSpawner : MonoBehaviour
    {
        public MMObjectPooler ObjectPooler;
        public bool CanSpawn = true;
        public float MinFrequency = 1f;
        public float MaxFrequency = 1f;
        protected float _lastSpawnTimestamp;
        protected float _nextFrequency;

        protected virtual void Start()
        {
            if (ObjectPooler == null) ObjectPooler = GetComponent<MMObjectPooler>();
            _lastSpawnTimestamp = Time.time;
            DetermineNextFrequency();
        }

        protected virtual void Update()
        {
            if (CanSpawn && ObjectPooler != null && Time.time - _lastSpawnTimestamp >= _nextFrequency) Spawn();
        }

        protected virtual void Spawn()
        {
            var next = ObjectPooler.GetPooledGameObject();
            if (next == null) return;
            next.transform.position = transform.position;
            next.SetActive(true);
            var poolable = next.GetComponent<MMPoolableObject>();
            if (poolable != null) poolable.TriggerOnSpawnComplete();
            var health = next.GetComponent<Health>();
            if (health != null) health.Revive();
            _lastSpawnTimestamp = Time.time;
            DetermineNextFrequency();
        }

        protected virtual void DetermineNextFrequency() { _nextFrequency = UnityEngine.Random.Range(MinFrequency, MaxFrequency); }
    }

    // An ItemPicker with the Corgi pick sound.
    public class InventoryPickableItem : ItemPicker
    {
        public AudioClip PickSfx;
        protected override void PickSuccess()
        {
            base.PickSuccess();
            if (PickSfx != null) SoundManager.Instance.PlaySound(PickSfx, transform.position);
        }
    }

    public class InventoryEngineWeapon : InventoryItem { }

    public class AIActionDoNothing : AIAction
    {
        public override void PerformAction() { }
    }

    // Walks toward the brain's Target until within MinimumDistance (horizontally).
    public class AIActionMoveTowardsTarget : AIAction
    {
        public float MinimumDistance = 1f;
        protected CharacterHorizontalMovement _characterHorizontalMovement;

        protected override void Initialization()
        {
            _characterHorizontalMovement = GetComponent<CharacterHorizontalMovement>();
        }

        public override void PerformAction() { Move(); }

        protected virtual void Move()
        {
            if (_brain == null || _brain.Target == null || _characterHorizontalMovement == null) return;
            float dx = _brain.Target.position.x - transform.position.x;
            _characterHorizontalMovement.SetHorizontalMove(Mathf.Abs(dx) <= MinimumDistance ? 0f : Mathf.Sign(dx));
        }

        public override void OnExitState()
        {
            base.OnExitState();
            if (_characterHorizontalMovement != null) _characterHorizontalMovement.SetHorizontalMove(0f);
        }
    }

    // True when the brain's Target is within Distance (per ComparisonMode).
    public class AIDecisionDistanceToTarget : AIDecision
    {
        public enum ComparisonModes { StrictlyLowerThan, LowerThan, Equals, GreaterThan, StrictlyGreaterThan }
        public ComparisonModes ComparisonMode = ComparisonModes.LowerThan;
        public float Distance;

        public override bool Decide()
        {
            if (_brain == null || _brain.Target == null) return false;
            float d = Vector3.Distance(transform.position, _brain.Target.position);
            switch (ComparisonMode)
            {
                case ComparisonModes.StrictlyLowerThan: return d < Distance;
                case ComparisonModes.LowerThan: return d <= Distance;
                case ComparisonModes.Equals: return Mathf.Approximately(d, Distance);
                case ComparisonModes.GreaterThan: return d >= Distance;
                default: return d > Distance;
            }
        }
    }

    // True once the brain has been AfterTimeMin..AfterTimeMax seconds in its current state.
    public class AIDecisionTimeInState : AIDecision
    {
        public float AfterTimeMin = 2f;
        public float AfterTimeMax = 2f;
        protected float _randomTime;

        public override bool Decide() { return _brain != null && _brain.TimeInThisState >= _randomTime; }
        public override void Initialization() { base.Initialization(); RandomizeTime(); }
        public override void OnEnterState() { base.OnEnterState(); RandomizeTime(); }
        protected virtual void RandomizeTime() { _randomTime = UnityEngine.Random.Range(AfterTimeMin, AfterTimeMax); }
    }

    // Casts a line of DetectionDistance; a player Character hit on TargetLayer becomes the brain's Target.
    // Front: the facing side; Both: left and right.
    public class AIDecisionDetectTargetLine : AIDecision
    {
        public enum DetectionDirections { Front, Both }
        public DetectionDirections DetectionDirection = DetectionDirections.Front;
        public float DetectionDistance = 10f;
        public LayerMask TargetLayer = -1;
        public Vector2 DetectionOriginOffset;
        protected Character _character;

        public override void Initialization()
        {
            base.Initialization();
            _character = GetComponentInParent<Character>();
        }

        public override bool Decide()
        {
            if (_character == null) _character = GetComponentInParent<Character>();
            bool right = _character == null || _character.IsFacingRight;
            switch (DetectionDirection)
            {
                case DetectionDirections.Front: return Detect(right ? Vector2.right : Vector2.left);
                default: return Detect(Vector2.right) || Detect(Vector2.left);
            }
        }

        protected virtual bool Detect(Vector2 direction)
        {
            Vector2 origin = (Vector2)transform.position + DetectionOriginOffset;
            foreach (var hit in Physics2D.RaycastAll(origin, direction, DetectionDistance, TargetLayer))
            {
                if (hit.collider.transform.IsChildOf(transform.root)) continue;
                var target = hit.collider.GetComponentInParent<Character>();
                if (target == null || target.CharacterType != Character.CharacterTypes.Player) continue;
                if (_brain != null) _brain.Target = target.transform;
                return true;
            }
            return false;
        }
    }
}
