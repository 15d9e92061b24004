/*
 * Extends CCHealth so incoming damage is scaled by the player's ammo and active kit against robot
 * or human enemies, then reduced by flat armor. Damage calls GetKitComputedDamage, subtracts
 * Armor, and passes only a positive result to base.Damage. Armor combines baseArmor, which
 * CCEnemyCharacter fills from enemy data, with a multiplier set through SetBonusMultiplier. Before
 * the base class plays a hit sound, the clip is swapped for a random one from HitSfxList or for
 * DeathSfx.
 */
using System;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.Events;

namespace PrileRel.Cybercity
{
    [AddComponentMenu("Cybercity/Character/CCArmoredHealth")]
    public class CCArmoredHealth : CCHealth
    {
        [Header("Armor Settings")]

        public int baseArmor;

        /// <summary>
        /// Scales baseArmor in Armor. It starts at 0, so Armor stays 0 until SetBonusMultiplier
        /// sets a positive value.
        /// </summary>
        [SerializeField,ReadOnly]
        protected float _bonusMultiplier;

        [Header("Audio Settings")]

        public AudioClip[] HitSfxList;
        public AudioClip DeathSfx;

        /// <summary>
        /// Negative values are clamped to 0, so armor can be removed but never made negative.
        /// </summary>
        public void SetBonusMultiplier(float value)
        {
            value = value < 0f ? 0f : value;
            this._bonusMultiplier = value;
        }

        /// <summary>
        /// Truncated after scaling: baseArmor 5 with multiplier 1.5 gives 7.5, read as 7.
        /// </summary>
        public int Armor
        {
            get
            {
                var armor = this.baseArmor * this._bonusMultiplier;
                return (int) armor;
            }
        }

        /// <summary>
        /// Example: 10 damage scaled to 15, minus Armor 7, reaches base.Damage as 8. With Armor 20
        /// it clamps to 0 and the method returns without calling base.Damage.
        /// </summary>
        public override void Damage(int damage, GameObject instigator, float flickerDuration, float invincibilityDuration)
        {
            var computedDamage = this.GetKitComputedDamage(damage, instigator);

            computedDamage -= Armor;
            if (computedDamage < 0)
            {
                computedDamage = 0;
            }

            if (computedDamage == 0)
            {
                return;
            }

            base.Damage(computedDamage, instigator, flickerDuration, invincibilityDuration);
        }

        /// <summary>
        /// Returns damage unchanged unless the instigator has a DamageOnTouch with an owner. Both
        /// later steps also need this object to be a CCEnemyCharacter, and the result is truncated
        /// to int after each step. Example on a robot: 10 with robotDmgMultiplier 1.5 gives 15, and
        /// a Tech kit with TechBonus 2 then gives 30.
        /// </summary>
        protected int GetKitComputedDamage(int damage, GameObject instigator)
        {
            var computedDamage = damage;

            var damageOnTouch = instigator.GetComponent<DamageOnTouch>();
            if (damageOnTouch == null)
            {
                return damage;
            }

            var owner = damageOnTouch.Owner;
            if (owner == null)
            {
                return computedDamage;
            }


            var enemy = this.gameObject.GetComponentNoAlloc<CCEnemyCharacter>();

            var playerAmmo = instigator.GetComponent<CCPlayerAmmo>();
            if (playerAmmo != null && enemy != null)
            {
                if (enemy.Data.isRobot)
                {
                    var dmg = (float) computedDamage;
                    // Only a positive multiplier is applied; 0 or below leaves the damage
                    // unchanged.
                    if (playerAmmo.Data.robotDmgMultiplier > 0)
                    {
                        dmg = computedDamage * playerAmmo.Data.robotDmgMultiplier;
                    }

                    computedDamage = (int) dmg;
                }
                else if (enemy.Data.isRobot == false)
                {
                    var dmg = (float)computedDamage;
                    if (playerAmmo.Data.humanDmgMultiplier > 0)
                    {
                        dmg = computedDamage * playerAmmo.Data.humanDmgMultiplier;
                    }

                    computedDamage = (int)dmg;
                }

            }


            var character = owner.gameObject.GetComponentNoAlloc<CCCharacterUseKit>();
            if (character != null && enemy != null)
            {
                // Kit scaling is read from the damage owner, not the projectile. Any other kit
                // leaves the value from the ammo step.
                if (character.ActiveKit == CCKitType.Tech || character.ActiveKit == CCKitType.Attack)
                {
                    if (enemy.Data.isRobot)
                    {
                        var dmg = (float) computedDamage;
                        if (character.ActiveKit == CCKitType.Tech)
                        {
                            dmg = computedDamage * character.TechBonus;
                        }
                        else if (character.ActiveKit == CCKitType.Attack)
                        {
                            dmg = computedDamage * character.AttackMalus;
                        }

                        computedDamage = (int) dmg;
                    }
                    else if (enemy.Data.isRobot == false)
                    {
                        var dmg = (float)computedDamage;
                        if (character.ActiveKit == CCKitType.Attack)
                        {
                            dmg = computedDamage * character.AttackBonus;
                        }
                        else if (character.ActiveKit == CCKitType.Tech)
                        {
                            dmg = computedDamage * character.TechMalus;
                        }

                        computedDamage = (int)dmg;
                    }
                }
            }

            return computedDamage;
        }

        public virtual void UpdateHealth()
        {
            this.UpdateHealthBar(true);
        }


        /// <summary>
        /// While health is above 0 and HitSfxList has clips, one is picked at random. Otherwise
        /// DeathSfx is used when set, and DamageSfx keeps its last value when it isn't.
        /// </summary>
        protected override void PlayHitSfx()
        {


            if (this.CurrentHealth > 0 && this.HitSfxList.Length > 0)
            {
                this.DamageSfx = this.HitSfxList[UnityEngine.Random.Range(0, this.HitSfxList.Length)];
            }
            else if (this.DeathSfx != null)
            {
                this.DamageSfx = this.DeathSfx;
            }

            base.PlayHitSfx();

        }
    }
}
