/*
 * Listens for Corgi, MoreMountains and game-specific events so that achievement rules can be
 * attached to gameplay. As a ScriptableObject, it subscribes in OnEnable and unsubscribes in
 * OnDisable, and each OnMMEvent overload receives one event type through the MMEventManager.
 * Handlers switch on the event's EventType; in the cases shown, no case changes any state yet.
 * MMGameEvent is handled through the base class override and is not registered in this class.
 */
using MoreMountains.Tools;
using UnityEngine;
using MoreMountains.CorgiEngine;
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// A ScriptableObject used to define Achievements rules. In short, it's a listener that you can populate with any sort of rule your game needs to process, and when that rule
    /// is met, it'll unlock it. For example, jump 10 times, move 10000px to the left, etc. Populate those methods with the rules you need for your game, and they'll be processed automatically.
    /// </summary>
    public class CCAchievementsRules : MMAchievementRules,
                                       MMEventListener<MMGameEvent>,
                                       MMEventListener<MMCharacterEvent>,
                                       MMEventListener<CorgiEngineEvent>,
                                       MMEventListener<MMStateChangeEvent<CharacterStates.MovementStates>>,
                                       MMEventListener<MMStateChangeEvent<CharacterStates.CharacterConditions>>,
                                       MMEventListener<PickableItemEvent>,
                                       MMEventListener<CCEvent>,
                                       MMEventListener<CCCameraEvent>,
                                       MMEventListener<CCQuestEvent>,
                                       MMEventListener<CCLevelEvent>
    {
        /// <summary>
        /// Triggered when you get an event and process it
        /// </summary>
        /// <param name="gameEvent"></param>
        public override void OnMMEvent(MMGameEvent gameEvent)
        {
            // Only forwards to MMAchievementRules. Any rule added here should keep this call so
            // that the base handling still runs.
            base.OnMMEvent(gameEvent);
        }

        /// <summary>
        /// Triggered when a character event happens
        /// </summary>
        /// <param name="characterEvent">Character event.</param>
        public virtual void OnMMEvent(MMCharacterEvent characterEvent)
        {
            // Ignores events from characters that are not the player, so rules written below count
            // only the player's respawns and level starts.
            if (characterEvent.TargetCharacter.CharacterType != Character.CharacterTypes.Player)
            {
                return;
            }
            // Respawn and LevelStart are matched. Any other character event type passes through
            // without effect.
            switch (characterEvent.EventType)
            {
                case MMCharacterEventTypes.Respawn:
                    break;
                case MMCharacterEventTypes.LevelStart:
                    break;
            }
        }

        /// <summary>
        /// Catches CorgiEngine events and tracks unlocks accordingly
        /// </summary>
        /// <param name="corgiEngineEvent">Corgi engine event.</param>
        public virtual void OnMMEvent(CorgiEngineEvent corgiEngineEvent)
        {
            // Only Pause and UnPause are distinguished; every other engine event is ignored.
            switch (corgiEngineEvent.EventType)
            {
                case CorgiEngineEventTypes.Pause:
                    break;
                case CorgiEngineEventTypes.UnPause:
                    break;
            }
        }

        public virtual void OnMMEvent(PickableItemEvent pickableItemEvent)
        {
            // Events without a picked item return early, so any rule added below can dereference
            // PickedItem.
            if (pickableItemEvent.PickedItem == null)
            {
                return;
            }
        }

        /// <summary>
        /// Called on each movement-state change after OnEnable registers this listener; the body is
        /// empty.
        /// </summary>
        public virtual void OnMMEvent(MMStateChangeEvent<CharacterStates.MovementStates> movementEvent)
        {
        }

        public virtual void OnMMEvent(MMStateChangeEvent<CharacterStates.CharacterConditions> conditionEvent)
        {
        }

        /// <summary>
        /// OnEnable, we start listening to events.
        /// </summary>
        protected override void OnEnable()
        {
            // The base is enabled first, then each event type is registered one by one. Each type
            // started here is stopped in OnDisable.
            base.OnEnable();
            // MMGameEvent is absent from this list because this class only overrides the base
            // handler for it.
            this.MMEventStartListening<MMCharacterEvent>();
            this.MMEventStartListening<CorgiEngineEvent>();
            this.MMEventStartListening<MMStateChangeEvent<CharacterStates.MovementStates>>();
            this.MMEventStartListening<MMStateChangeEvent<CharacterStates.CharacterConditions>>();
            this.MMEventStartListening<PickableItemEvent>();
            this.MMEventStartListening<CCEvent>();
            this.MMEventStartListening<CCLevelEvent>();
            this.MMEventStartListening<CCCameraEvent>();
            this.MMEventStartListening<CCQuestEvent>();
        }

        /// <summary>
        /// OnDisable, we stop listening for events.
        /// </summary>
        protected override void OnDisable()
        {
            // This list mirrors OnEnable entry for entry. Adding a new listener interface means
            // adding it to both lists, or the event manager keeps a reference to this asset after
            // it is disabled.
            base.OnDisable();
            // The stop order does not need to match the start order; each type is removed
            // independently.
            this.MMEventStopListening<MMCharacterEvent>();
            this.MMEventStopListening<CorgiEngineEvent>();
            this.MMEventStopListening<MMStateChangeEvent<CharacterStates.MovementStates>>();
            this.MMEventStopListening<MMStateChangeEvent<CharacterStates.CharacterConditions>>();
            this.MMEventStopListening<PickableItemEvent>();
            this.MMEventStopListening<CCEvent>();
            this.MMEventStopListening<CCLevelEvent>();
            this.MMEventStopListening<CCCameraEvent>();
            this.MMEventStopListening<CCQuestEvent>();
        }

        /// <summary>
        /// Game-level events. Five types are matched explicitly; any other type reaches the default
        /// case.
        /// </summary>
        public void OnMMEvent(CCEvent ccEvent)
        {
            switch (ccEvent.EventType)
            {
                case CCEventType.PlayerDeath:
                    break;
                case CCEventType.LevelStart:
                    break;
                case CCEventType.LevelComplete:
                    break;
                case CCEventType.GamePause:
                    break;
                case CCEventType.GameResume:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Level loading and transition events, matched by type with no action taken.
        /// </summary>
        public void OnMMEvent(CCLevelEvent ccLevelEvent)
        {
            switch (ccLevelEvent.EventType)
            {
                case CCLevelEventType.LevelLoadStart:
                    break;
                case CCLevelEventType.LevelLoadEnd:
                    break;
                case CCLevelEventType.LevelTransition:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Camera events. The misspelled case names are used exactly as the CCCameraEventType enum
        /// declares them.
        /// </summary>
        public void OnMMEvent(CCCameraEvent ccCameraEvent)
        {
            switch (ccCameraEvent.EventType)
            {
                case CCCameraEventType.VirtualCameraEnable:
                    break;
                case CCCameraEventType.VirtualCameraDisable:
                    break;
                case CCCameraEventType.CameraBoundingBoxEnable:
                    break;
                case CCCameraEventType.CameraBoundinhgBoxesDisable:
                    break;
                case CCCameraEventType.CameraBoundinhgBoxesLevelClear:
                    break;
                case CCCameraEventType.CameraCutSceneEnable:
                    break;
                case CCCameraEventType.CameraCutSceneDisable:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Quest lifecycle events from added to already completed, each matched separately.
        /// </summary>
        public void OnMMEvent(CCQuestEvent ccQuestEvent)
        {
            switch (ccQuestEvent.EventType)
            {
                case CCQuestEventType.QuestAdded:
                    break;
                case CCQuestEventType.QuestStarted:
                    break;
                case CCQuestEventType.QuestSucceeded:
                    break;
                case CCQuestEventType.QuestFailed:
                    break;
                case CCQuestEventType.QuestDropped:
                    break;
                case CCQuestEventType.QuestAlreadyCompleted:
                    break;
                default:
                    break;
            }
        }
    }
}
