/*
 * Runs one timed kit on the player. UseKit looks up the kit's saved level, reads that level's
 * duration from the level toolbox, stores the end time and raises a CCKitEvent Activate. Update
 * then clears ActiveKit once that time passes and raises Deactivate, so at most one kit is active
 * at a time.
 */
using MoreMountains.Tools;
using PrileRel.Cybercity.Events;
using PrileRel.Cybercity.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Lets the player use a kit for its duration (the kit's game data at its saved level). The active kit changes the
    /// damage the player's shots do (see CCArmoredHealth).
    /// </summary>
    [AddComponentMenu("Cybercity/Character/Abilities/CCCharacterUseKit")]
    public class CCCharacterUseKit : CCCharacterAbility
    {
        public float TechBonus = 1.5f;
        public float TechMalus = 0.5f;
        public float AttackBonus = 1.5f;
        public float AttackMalus = 0.5f;

        public CCKitType ActiveKit { get; private set; } = CCKitType.None;

        private float _kitEndTime;

        protected override void Awake()
        {
        }

        public void UseKit(CCKitType type)
        {
            // A press while a kit runs is dropped rather than extending or replacing it, and None
            // never starts.
            if (ActiveKit != CCKitType.None || type == CCKitType.None) return;
            KitPersistentData kitData = PersistentSingleton<CCSaveManagerToolbox>.Instance.GetKitInfo(GameUtils.GetKitIdFromType(type));
            float duration = 0;
            switch (type)
            {
                case CCKitType.Attack: duration = CCLevelToolbox.Instance.GetKitAttackData(kitData.level).duration; break;
                case CCKitType.Defense: duration = CCLevelToolbox.Instance.GetKitDefenseData(kitData.level).duration; break;
                case CCKitType.Stamina: duration = CCLevelToolbox.Instance.GetKitStaminaData(kitData.level).duration; break;
                case CCKitType.Tech: duration = CCLevelToolbox.Instance.GetKitTechData(kitData.level).duration; break;
            }
            ActiveKit = type;
            // For example, at Time.time 10 with a duration of 5 the kit ends at 15, and
            // RemainingTime at 12 gives 3. A duration of 0 ends the kit on the next Update.
            _kitEndTime = Time.time + duration;
            MMEventManager.TriggerEvent(new CCKitEvent(CCKitEventType.Activate, new CCKitEventVO { actor = this }));
        }

        public float RemainingTime()
        {
            return ActiveKit == CCKitType.None ? 0f : Mathf.Max(0f, _kitEndTime - Time.time);
        }

        private void Update()
        {
            if (ActiveKit == CCKitType.None || Time.time < _kitEndTime) return;
            ActiveKit = CCKitType.None;
            MMEventManager.TriggerEvent(new CCKitEvent(CCKitEventType.Deactivate, new CCKitEventVO { actor = this }));
        }
    }
}
