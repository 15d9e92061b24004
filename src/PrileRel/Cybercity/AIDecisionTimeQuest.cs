/*
 * A decision driven by quest events. A matching event sets _questEnabled, and the next Decide
 * consumes it and returns true once. When skipQuest is set, Decide returns true on every call. The
 * id compared against is QuestId, which is either the custom string or the dropdown id. Events are
 * received only while the component is enabled.
 */
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;
using static PrileRel.Cybercity.QuestManager;

namespace PrileRel.Cybercity
{
    public class AIDecisionTimeQuest : AIDecision, MMEventListener<CCQuestEvent>
    {
        protected Character _character;
        protected bool _init;
        protected bool _questEnabled;

        [Header("Quest Settings")]
        [Tooltip("Choose from GDE data or a custom string.")]
        [SerializeField] protected bool _useCustomQuest;
        [HideIf("_useCustomQuest", true)]
        [ValueDropdown("GetIdList")]
        [SerializeField] protected string _questId;
        [ShowIf("_useCustomQuest", true)]
        [Tooltip("Use this if you want to activate a custom quest.")]
        [SerializeField] protected string _customQuestId;

        [Tooltip("Which event should activate this action?")]
        [SerializeField] protected CCQuestEventType _eventType;

        /// <summary>
        /// Chooses between the two serialized ids. When _useCustomQuest is on, _questId is ignored
        /// even if it is filled in.
        /// </summary>
        public string QuestId
        {
            get
            {
                if (_useCustomQuest)
                {
                    return _customQuestId;
                }
                return _questId;
            }
        }

        [SerializeField] private bool skipQuest;

        public override void Initialization()
        {
            _character = gameObject.GetComponent<Character>();
            _init = true;
        }

        public override bool Decide()
        {
            // Skipping takes priority and does not consume a pending event.
            if (skipQuest)
            {
                return true;
            }
            
            if (_questEnabled)
            {
                // Resetting here makes each event produce a single true, so two events before one
                // Decide still give only one true.
                _questEnabled = false;
                return true;
            }
            return false;
        }

        public void OnMMEvent(CCQuestEvent ccQuestEvent)
        {
            // Both the event type and the id must match.
            if (ccQuestEvent.EventType == _eventType && ccQuestEvent.QuestId == QuestId)
            {
                this._questEnabled = true;
            }
        }

        protected void OnEnable()
        {
            this.MMEventStartListening<CCQuestEvent>();
        }

        protected void OnDisable()
        {
            this.MMEventStopListening<CCQuestEvent>();
        }
    }
}
