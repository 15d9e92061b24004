// Scene `combat`: a player whose projectile weapon fires EMP ammo, a robot and a human enemy from the game data, a kill
// counter that opens the door when both are dead, a prop enemy behind the robot and a sentry past the door.
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Props;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        static class Combat
        {
            public static AudioClip[] Clips(params string[] names) => System.Array.ConvertAll(names, n => new AudioClip(n) { length = 0.3f });

            /// <summary>A Spine skeleton child (one slot, a skin per name), as the enemy and player art.</summary>
            public static void Skeleton(GameObject owner, params string[] skins)
            {
                var data = new SkeletonData { Name = owner.name };
                data.Slots.Add(new SlotData(0, "body", "body"));
                data.DefaultSkin.SetAttachment(0, "body", new Attachment("body"));
                foreach (var s in skins) { var skin = new Skin(s); skin.SetAttachment(0, "body", new Attachment(s + "/body")); data.Skins.Add(skin); }
                var asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
                asset.name = owner.name; asset.skeletonData = data;
                Go("Skeleton", owner.transform).Add<SkeletonAnimator>(a => a.skeletonDataAsset = asset);
            }

            /// <summary>An enemy prefab laid in the level: its stats come from the game data item `id` at Start.</summary>
            public static CCEnemyCharacter Enemy(string name, string id, float x, bool faceLeft, GameObject deathEffect, params string[] skins)
            {
                var g = Go(name, null, x, 0);
                g.layer = LayerMask.NameToLayer(C.LAYER_ENEMIES);
                g.Box(1, 2);
                g.Add<Character>(c => c.InitialFacingDirection = faceLeft ? Character.FacingDirections.Left : Character.FacingDirections.Right);
                g.Add<CorgiController>();
                g.Add<CCCharacterHorizontalMovement>(m => m.TouchTheGroundSfxList = Clips("step1", "step2"));
                // The prefab keeps its armor multiplier serialized at 1 (nothing in the code sets it; at 0 armor would not count).
                g.Add<CCArmoredHealth>(h => { h.HitSfxList = Clips("hit1", "hit2"); h.DeathSfx = new AudioClip("enemy_death"); h.DeathEffect = deathEffect; h.DelayBeforeDestruction = 2f; h.Set("_bonusMultiplier", 1f); });
                g.Add<DamageOnTouch>(d => d.TargetLayerMask = LayerMask.GetMask(C.LAYER_PLAYER));
                var wait = g.Add<AIActionDoNothing>();
                var chase = g.Add<AIActionMoveTowardsTarget>(a => a.MinimumDistance = 0.5f);
                var lunge = g.AddComponent<AIActionMoveTowardsTarget>();
                lunge.MinimumDistance = 0f;
                var detect = g.Add<AIDecisionDetectTargetLine>(d => d.TargetLayer = LayerMask.GetMask(C.LAYER_PLAYER));
                var near = g.Add<AIDecisionDistanceToTarget>();
                g.Add<AIBrain>(b => b.States = new List<AIState>
                {
                    new AIState { StateName = "Idle", Actions = { wait }, Transitions = { new AITransition { Decision = detect, TrueState = "Chase" } } },
                    new AIState { StateName = "Chase", Actions = { chase }, Transitions = { new AITransition { Decision = near, TrueState = "Attack" } } },
                    new AIState { StateName = "Attack", Actions = { lunge }, Transitions = { new AITransition { Decision = near, FalseState = "Chase" } } },
                });
                Skeleton(g, skins);
                return g.Add<CCEnemyCharacter>(e => e.Set("_enemyId", id).Set("_useSkins", skins.Length > 0).Set("_skins", skins));
            }
        }

        [Scene("combat")]
        static void CombatLevel()
        {
            // The game loads its data at startup; the tech kit was bought (level 1) before this level. Kept in memory only.
            if (!CCGameDataManagementToolbox.Instance.Initialized) CCGameDataManagementToolbox.Instance.Init();
            CCSaveManagerToolbox.Instance.LockAutomaticSave();
            CCSaveManagerToolbox.Instance.SetKitItem(C.KIT_TECH_PREFIX, CCKitType.Tech, 1);
            // `show` lines: health, the active kit, and each enemy's stats from its data, brain state and skeleton.
            Host.Describers[typeof(Health)] = c => $"health={((Health)c).CurrentHealth}/{((Health)c).MaximumHealth}";
            Host.Describers[typeof(CCCharacterUseKit)] = c => { var k = (CCCharacterUseKit)c; return $"kit={k.ActiveKit} remaining={Host.Format(k.RemainingTime())}"; };
            Host.Describers[typeof(CCEnemyCharacter)] = c =>
            {
                var e = (CCEnemyCharacter)c;
                var armor = e.GetComponent<CCArmoredHealth>(); var walk = e.GetComponent<CharacterHorizontalMovement>(); var melee = e.GetComponent<DamageOnTouch>();
                var skeleton = e.GetComponentInChildren<SkeletonAnimator>(true)?.skeleton;
                if (e.Data == null || armor == null || walk == null || melee == null || skeleton == null) return null;
                return $"{e.Id} {(e.Data.isRobot ? "robot" : "human")} armor={armor.Armor} walk={Host.Format(walk.WalkSpeed)} melee={melee.DamageCaused}"
                    + $" state={e.GetComponent<AIBrain>().CurrentState?.StateName} skin={skeleton.Skin?.Name ?? "default"} alpha={skeleton.A:0.00}";
            };
            MainCamera(0, 0, 8);

            // The player: a CCCharacter with health, a kit user and a weapon handler holding the EMP gun.
            var projectile = Prefab("EmpShot");
            projectile.Box(0.4f, 0.2f);
            projectile.Add<Projectile>(p => { p.Speed = 10f; p.LifeTime = 2f; });
            projectile.Add<DamageOnTouch>(d => { d.DamageCaused = 7; d.InvincibilityDuration = 0f; });
            projectile.Add<CCPlayerAmmo>(a => a.Set("weaponId", "weapon_emp"));
            var gun = Prefab("EmpGun");
            gun.Add<MMMultipleObjectPooler>(p => p.Pool.Add(new MMMultipleObjectPoolerObject { GameObjectToPool = projectile, PoolSize = 3 }));
            gun.Add<CCProjectileWeapon>(w =>
            {
                w.SpawnDelay = 0.1f; w.TimeBetweenUses = 0.3f; w.ProjectileSpawnOffset = new Vector3(0.8f, 0.2f, 0);
                w.WeaponUsedSfx = new AudioClip("emp_shot") { length = 0.3f };
                w.Set("WeaponUsedSfxList", new AudioClip[0]);
            });
            var playerDeath = Prefab("PlayerDeathEffect");
            playerDeath.Add<CCPlayerDeathEffect>();

            var player = Go("Player", null, -6, 0);
            player.tag = "Player";
            player.layer = LayerMask.NameToLayer(C.LAYER_PLAYER);
            player.Box(1, 2, false);
            player.Add<Rigidbody2D>();
            player.Add<CCCharacter>(c => c.CharacterType = Character.CharacterTypes.Player);
            player.Add<CCHealth>(h => { h.InitialHealth = 100; h.MaximumHealth = 100; h.DeathEffect = playerDeath; });
            player.Add<CCCharacterHandleWeapon>(w => w.InitialWeapon = gun.GetComponent<CCProjectileWeapon>());
            player.Add<CCCharacterUseKit>();
            Combat.Skeleton(player);
            Go("FireButton").Add<Button>().onClick.Wire(player.GetComponent<CCCharacterHandleWeapon>(), "ShootStart");

            // The enemies: they blink out through the death effect before they go.
            var enemyDeath = Prefab("EnemyDeathEffect");
            enemyDeath.Add<CCEnemyDeathEffect>();
            var robot = Combat.Enemy("Robot", "robot_guard", 2, true, enemyDeath, "guard_red", "guard_blue");
            var thug = Combat.Enemy("Thug", "thug", -14, false, enemyDeath);
            // Past the door, a sentry whose data leaves the walk speed to its prefab.
            Combat.Enemy("Sentry", "robot_sentry", 22, true, enemyDeath).GetComponent<CharacterHorizontalMovement>().WalkSpeed = 1.5f;

            var prop = Go("SpamTurret", null, 6, 0);
            prop.Box(1, 1);
            prop.Add<SpriteRenderer>(r => r.sprite = Sprite("spam_turret"));
            prop.Add<CCArmoredHealth>(h => { h.InitialHealth = 10; h.MaximumHealth = 10; h.baseArmor = 3; h.Set("_bonusMultiplier", 1f); h.HitSfxList = new AudioClip[0]; });
            prop.Add<DamageOnTouch>(d => { d.DamageCaused = 5; d.TargetLayerMask = LayerMask.GetMask(C.LAYER_PLAYER); });
            prop.Add<CCPropEnemyCharacter>();

            // The area's door opens once both enemies are dead.
            var door = Go("Door", null, 10, 0);
            var doorCollider = door.Box(1, 3, false);
            door.Add<CCQuestDoor>(d => d.Set("_doorCollider", doorCollider));
            var open = new UnityEngine.Events.UnityEvent();
            open.Wire(door.GetComponent<CCQuestDoor>(), "Open");
            Go("KillCounter").Add<CCKillCounter>(k => k.Set("_enemyList", new[] { robot, thug }).Set("_killNumber", 2).Set("_action", open));
        }
    }
}
