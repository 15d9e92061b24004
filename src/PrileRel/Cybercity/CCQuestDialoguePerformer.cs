/*
 * Starts a dialogue when a quest event of the chosen type arrives for the chosen quest. The quest
 * id compared is either the custom string or the dropdown-picked id, depending on _useCustomQuest.
 * Events are heard only while the component is enabled.
 */
using UnityEngine;
using PrileRel.Cybercity.Events;
using Sirenix.OdinInspector;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    [AddComponentMenu("Cybercity/Level/CCQuestDialoguePerformer")]
    public class CCQuestDialoguePerformer : MonoBehaviour, MMEventListener<CCQuestEvent>
    {
        [SerializeField, Tooltip("Choose from GDE data or a custom string."), Header("Quest Settings")]
        protected bool _useCustomQuest = false;

        [SerializeField, HideIf("_useCustomQuest", true), ValueDropdown("GetIdQuestsList")]
        protected string _questId = "";

        [SerializeField, Tooltip("Use this if you want to activate a custom quest."), ShowIf("_useCustomQuest", true)]
        protected string _customQuestId = "";

        [SerializeField, Tooltip("Which event should activate this action?")]
        protected CCQuestEventType _questeventType;

        [SerializeField, Tooltip("This id will be used to retrieve dialogue data."), Header("Dialogue Settings"), Space]
        [ValueDropdown("GetIdDialogueList")]
        protected string _dialogueId;

        protected void OnEnable()
		{
            this.MMEventStartListening<CCQuestEvent>();
        }

        protected void OnDisable()
        {
            this.MMEventStopListening<CCQuestEvent>();
        }

        /// <summary>
        /// Virtual, so a subclass can replace the dialogue start with another action run on the
        /// same matching event.
        /// </summary>
        protected virtual void PerformDialogueAction()
		{
            CCLevelToolbox.Instance.StartDialogue(_dialogueId, false, null);
        }

        public void OnMMEvent(CCQuestEvent ccQuestEvent)
        {
            // Both branches need an exact match of event type and id, so any other quest or event
            // type does nothing. The id not selected by the flag is never read.
            if (_useCustomQuest)
            {
                if (ccQuestEvent.EventType == _questeventType && ccQuestEvent.QuestId == _customQuestId)
                    PerformDialogueAction();
            }
            else
            {
                if (ccQuestEvent.EventType == _questeventType && ccQuestEvent.QuestId == _questId)
                    PerformDialogueAction();
            }
        }
    }
}
