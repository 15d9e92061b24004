/*
 * Switches a dialogue marker between an idle icon and a tap icon as the player walks in and out of
 * this trigger. It turns the linked tap activator's BoxCollider2D on only while the player is
 * inside, so a tap can start the dialogue only from there. Dialogue start and end events for the
 * activator's id hide both icons, then bring back the tap icon.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity
{
    [ExecuteInEditMode]
    public class CCDialogueActivatorTapIcon : MonoBehaviour, MMEventListener<CCDialogEvent>
    {
        public GameObject _dialogIcon;
        public GameObject _dialogTapIcon;

        public CCDialogueActivatorTap _dialogActivatorTap;

        /// <summary>
        /// Starts in the idle state; with its collider off, the tap linecast in
        /// CCDialogueActivatorTap cannot hit the activator.
        /// </summary>
        private void Start()
        {
            _dialogIcon.SetActive(true);
            _dialogTapIcon.SetActive(false);
            _dialogActivatorTap.GetComponent<BoxCollider2D>().enabled = false;
        }
        private void OnEnable()
        {
            this.MMEventStartListening<CCDialogEvent>();
        }

        private void OnDisable()
        {
            this.MMEventStopListening<CCDialogEvent>();
        }

        /// <summary>
        /// Only a Character of type Player counts; other colliders, with or without a Character,
        /// change nothing.
        /// </summary>
        protected void OnTriggerEnter2D(Collider2D collider)
        {
            var character = collider.gameObject.GetComponentNoAlloc<Character>();

            if (character == null)
            {
                return;
            }

            if (character.CharacterType == Character.CharacterTypes.Player)
            {
                _dialogTapIcon.SetActive(true);
                _dialogIcon.SetActive(false);
                _dialogActivatorTap.GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        /// <summary>
        /// Reapplies the enter state on every physics step while the player stays inside, so it
        /// overrides icon changes that dialogue events make in the meantime.
        /// </summary>
        protected void OnTriggerStay2D(Collider2D collider)
        {
            OnTriggerEnter2D(collider);
        }

        protected void OnTriggerExit2D(Collider2D collider)
        {
            var character = collider.gameObject.GetComponentNoAlloc<Character>();

            if (character == null)
            {
                return;
            }

            if (character.CharacterType == Character.CharacterTypes.Player)
            {
                _dialogTapIcon.SetActive(false);
                _dialogIcon.SetActive(true);
                _dialogActivatorTap.GetComponent<BoxCollider2D>().enabled = false;
            }
        }

        /// <summary>
        /// Matches on GetDialogId, which returns the generic key when the activator uses one. The
        /// collider is left as it is here.
        /// </summary>
        public void OnMMEvent(CCDialogEvent ccEvent)
        {
            switch (ccEvent.EventType)
            {
                case CCDialogEventType.DialogStoryStart:
                    if (ccEvent.DialogId == _dialogActivatorTap.GetDialogId())
                    {
                        _dialogIcon.SetActive(false);
                        _dialogTapIcon.SetActive(false);
                    }
                    break;
                case CCDialogEventType.DialogStoryEnd:
                    if (ccEvent.DialogId == _dialogActivatorTap.GetDialogId())
                    {
                        _dialogIcon.SetActive(false);
                        _dialogTapIcon.SetActive(true);
                    }
                    break;
            }
        }
    }
}
