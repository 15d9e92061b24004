/*
 * Latches true once a dialogue event arrives whose type and id both match the configured ones. It
 * listens only while enabled.
 */
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;
using static PrileRel.Cybercity.QuestManager;

namespace PrileRel.Cybercity
{
    public class AIDecisionDialogue : AIDecision, MMEventListener<CCDialogEvent>
    {
        [Header("Dialogue Settings")]
        [Tooltip("This id will be used to retrieve dialogue data.")]
        [ValueDropdown("GetIdList")]
        [SerializeField] protected string _dialogueId;

        [Tooltip("The type of event to be considered.")]
        [SerializeField] protected CCDialogEventType _eventType;

        protected bool _active;

        public void OnMMEvent(CCDialogEvent ccDialogueEvent)
        {
            if (ccDialogueEvent.EventType == _eventType && ccDialogueEvent.DialogId == this._dialogueId)
            {
                // Nothing shown here clears _active, so once set, every later Decide returns true.
                this._active = true;
            }
        }

        public override bool Decide()
        {
            return _active;
        }

        protected void OnEnable()
        {
            // Events raised while the component is disabled are missed.
            this.MMEventStartListening<CCDialogEvent>();
        }

        protected void OnDisable()
        {
            this.MMEventStopListening<CCDialogEvent>();
        }
    }
}
