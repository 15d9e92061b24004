/*
 * Base for minigame controllers: Start runs Initialization, which makes sure the game-data toolbox
 * is initialized and looks up the quest data for _questId. Subclasses report outcomes and pauses
 * through the protected methods, each of which raises MMEventManager events tagged with _questId.
 */
using PrileRel.Cybercity;
using PrileRel.Cybercity.Dialogs;
using PrileRel.Cybercity.Events;
using GameDataEditor;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;

namespace PrileRel.Cybercity.Minigame
{
    public abstract class CCAbstractMinigameController : SerializedMonoBehaviour
    {
        /// <summary>
        /// La chiave dell'obbiettivo del gioco di Quest che il Controller sta gestendo. 
        /// Questo serve a lanciare l'Evento relativo allo stato della Quest al termine del Minigioco
        /// </summary>
        [InfoBox("Selected quest is not set as a Minigame objective.", InfoMessageType.Error, "CheckQuestType")]
        [ValueDropdown("GetIdList")]
        [SerializeField]
        protected string _questId;

        protected CCLevelToolbox _levelToolbox;

        public GDEQuestsData Data { get; private set; }

        /// <summary>
        /// Subclasses overriding Start must call base.Start, or Data and _levelToolbox stay unset.
        /// </summary>
        protected virtual void Start()
        {
            Initialization();
        }

        protected virtual void Initialization()
        {
            // Initializes the data toolbox if it has not been initialized yet, before the quest
            // lookup below.
            if (!CCGameDataManagementToolbox.Instance.Initialized)
                CCGameDataManagementToolbox.Instance.Init(null);
            _levelToolbox = CCLevelToolbox.Instance;
            Data = _levelToolbox.GetQuestData(_questId);
        }


        protected virtual void MinigameFails()
        {
            MMEventManager.TriggerEvent(new CCQuestEvent(CCQuestEventType.QuestFails, _questId));
        }

        protected virtual void MinigameSucceeds(int score)
        {
            // The score event is raised before the quest-succeeds event, so listeners receive the
            // score first.
            MMEventManager.TriggerEvent(new CCMinigameEvent(_questId, score));
            MMEventManager.TriggerEvent(new CCQuestEvent(CCQuestEventType.QuestSucceeds, _questId));
        }

        protected virtual void MinigamePause()
        {
            MMEventManager.TriggerEvent(new CCQuestEvent(CCQuestEventType.QuestPause, _questId));
        }

        protected virtual void MinigameResume()
        {
            MMEventManager.TriggerEvent(new CCQuestEvent(CCQuestEventType.QuestResume, _questId));
        }
    }
}
