/*
 * Heals the player to full when a life pickup is taken. The first player's Health is fetched from
 * the LevelManager on each use rather than kept in a field.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity.Events;
using UnityEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// The HUD's life of the player: a picked life kit restores the player's life; CheckMaxLifeReached tells when it is
    /// full.
    /// </summary>
    public class CCLifeCharacter : MonoBehaviour, MMEventListener<CCPickableItemEvent>
    {
        private Health PlayerHealth
        {
            get
            {
                if (LevelManager.Instance.Players.Count == 0) return null;
                return LevelManager.Instance.Players[0].GetComponent<Health>();
            }
        }

        public bool CheckMaxLifeReached()
        {
            Health health = PlayerHealth;
            // With no player this reports full, so callers treat a missing player as not needing
            // life.
            return health == null || health.CurrentHealth >= health.MaximumHealth;
        }

        public void OnMMEvent(CCPickableItemEvent pickableEvent)
        {
            Health health = PlayerHealth;
            if (pickableEvent.PickedItemType != PickableType.Life || health == null) return;
            // Heals by the missing amount, so 30 of 100 gets 70 and reaches the maximum; the
            // pickup's object is passed as the instigator.
            health.GetHealth(health.MaximumHealth - health.CurrentHealth, pickableEvent.PickedItem.gameObject);
        }

        private void OnEnable()
        {
            this.MMEventStartListening<CCPickableItemEvent>();
        }

        private void OnDisable()
        {
            this.MMEventStopListening<CCPickableItemEvent>();
        }
    }
}
