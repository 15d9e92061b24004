/*
 * Shows a dialogue zone's state with two icons: the idle icon until the matching dialogue starts,
 * and the enabled icon while it runs. Afterwards the idle icon comes back only if the zone allows
 * repeat activations.
 */
using UnityEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity.Events;
using Sirenix.OdinInspector;

namespace PrileRel.Cybercity
{
    [ExecuteInEditMode]
    public class CCDialogueActivatorZoneIcon : MonoBehaviour, MMEventListener<CCDialogEvent>
    {
        public GameObject _dialogIcon;
        public GameObject _dialogEnabledIcon;

        public CCDialogueActivatorZone _dialogActivatorZone;

        /// <summary>
        /// The identifier of the dialog to be activated
        /// </summary>
        [SerializeField]
        [ValueDropdown("GetIdList")]
        protected string _dialogId;

        private void Start()
        {
            _dialogIcon.SetActive(true);
            _dialogEnabledIcon.SetActive(false);
        }
        /// <summary>
        /// Subscribes only while enabled, so a disabled icon misses start and end events and keeps
        /// its last state.
        /// </summary>
        private void OnEnable()
        {
            this.MMEventStartListening<CCDialogEvent>();
        }

        private void OnDisable()
        {
            this.MMEventStopListening<CCDialogEvent>();
        }

        /// <summary>
        /// An explicit id wins; a null or empty one falls back to the zone's id, so the zone
        /// reference is needed in that case.
        /// </summary>
        string getDialogId()
        {
            if (_dialogId == null || _dialogId.Length == 0)
                return _dialogActivatorZone.GetDialogId();
            else
                return _dialogId;
        }

        public void OnMMEvent(CCDialogEvent ccEvent)
        {
            switch (ccEvent.EventType)
            {
                case CCDialogEventType.DialogStoryStart:
                    if (ccEvent.DialogId == getDialogId())
                    {
                        _dialogIcon.SetActive(false);
                        _dialogEnabledIcon.SetActive(true);
                    }
                    break;
                case CCDialogEventType.DialogStoryEnd:
                    if (ccEvent.DialogId == getDialogId())
                    {
                        // Unity's bool test on the component also fails for a destroyed zone;
                        // without a zone, or with single activation, both icons end hidden.
                        if (_dialogActivatorZone && _dialogActivatorZone.isMultipleActivations())
                            _dialogIcon.SetActive(true);
                        else
                            _dialogIcon.SetActive(false);

                        _dialogEnabledIcon.SetActive(false);
                    }
                    break;
            }
        }
    }
}
