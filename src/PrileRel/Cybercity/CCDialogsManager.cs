using System.Collections.Generic;
using MoreMountains.Tools;
using PrileRel.Cybercity.Events;
using TMPro;
using UnityEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Plays the dialogues. On a DialogueActivation level event (or a generic story asked by a cutscene) it loads the
    /// dialogue text of the current language and shows it in the balloon, one line at a time, as the player advances.
    /// A text line is "Speaker: text" (the speaker "main" is the selected character); the generic asset holds several
    /// stories, each after a "[storyId]" line, and a generic character id speaks all of a story's lines.
    /// </summary>
    public class CCDialogsManager : Singleton<CCDialogsManager>, MMEventListener<CCLevelEvent>
    {
        public const string GENERIC_DIALOG_ID = "Generic";

        [Header("Baloon")]
        [SerializeField]
        protected GameObject _baloon;

        [SerializeField]
        protected TMP_Text _baloonCharacterName;

        [SerializeField]
        protected TMP_Text _baloonText;

        protected TextAsset _genericDialogAsset;

        /// <summary>
        /// The id of the story being played; null when no story plays.
        /// </summary>
        protected string _dialogId;

        protected List<KeyValuePair<string, string>> _baloons = new List<KeyValuePair<string, string>>();

        protected int _baloonIndex;

        public bool IsPlaying { get { return _dialogId != null; } }

        protected void OnEnable()
        {
            this.MMEventStartListening<CCLevelEvent>();
        }

        protected void OnDisable()
        {
            this.MMEventStopListening<CCLevelEvent>();
        }

        public void OnMMEvent(CCLevelEvent levelEvent)
        {
            if (levelEvent.EventType != CCLevelEventType.DialogueActivation || levelEvent.EventVO == null)
                return;
            CCDialogueActivatorVO vo = levelEvent.EventVO.dialogueActivatorVO;
            if (vo == null || vo.type != CCDialogueActivatorType.Start)
                return;

            if (vo.genericDialog)
            {
                LoadGenericDialogAsset();
                StartGenericStory(vo.dialogueId, vo.genericCharacterId);
            }
            else
            {
                StartStory(vo.dialogueId, PersistentSingleton<CCLocalizationToolbox>.Instance.GetDialogue(vo.dialogueId), null, null);
            }
        }

        public void LoadGenericDialogAsset()
        {
            _genericDialogAsset = PersistentSingleton<CCLocalizationToolbox>.Instance.GetDialogue(GENERIC_DIALOG_ID);
        }

        /// <summary>
        /// Plays the story storyID of the generic asset (LoadGenericDialogAsset first), spoken by characterId when set.
        /// </summary>
        public void StartGenericStory(string storyID, string characterId = null)
        {
            StartStory(storyID, _genericDialogAsset, storyID, characterId);
        }

        protected virtual void StartStory(string dialogId, TextAsset asset, string section, string characterId)
        {
            // One story at a time: a start asked while another story plays is dropped.
            if (IsPlaying)
            {
                Debug.LogWarning("Dialogue " + dialogId + " not started: " + _dialogId + " is playing");
                return;
            }
            if (asset == null)
            {
                Debug.LogWarning("Dialogue text not found: " + dialogId);
                return;
            }

            _baloons.Clear();
            bool inSection = section == null;
            foreach (string raw in asset.text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0)
                    continue;
                if (section != null && line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = line.Substring(1, line.Length - 2) == section;
                    continue;
                }
                if (!inSection)
                    continue;

                // "Speaker: text" when the first word ends with a colon; otherwise the whole line is the text.
                string speaker = null;
                int colon = line.IndexOf(": ");
                if (colon > 0 && line.IndexOf(' ') == colon + 1)
                {
                    speaker = line.Substring(0, colon);
                    line = line.Substring(colon + 2);
                }
                if (!string.IsNullOrEmpty(characterId))
                    speaker = characterId;
                if (speaker == C.PLAYER_DIALOGUE_ID)
                    speaker = PersistentSingleton<CCSaveManagerToolbox>.Instance.GetNameOfSelectedCharacter();
                _baloons.Add(new KeyValuePair<string, string>(speaker, line));
            }
            if (_baloons.Count == 0)
            {
                Debug.LogWarning("Dialogue " + dialogId + " has no lines");
                return;
            }

            _dialogId = dialogId;
            _baloonIndex = 0;
            MMEventManager.TriggerEvent(new CCDialogEvent(CCDialogEventType.DialogStoryStart, _dialogId, _baloons[0].Key));
            ShowBaloon();
        }

        protected virtual void ShowBaloon()
        {
            if (_baloon != null)
                _baloon.SetActive(true);
            if (_baloonCharacterName != null)
                _baloonCharacterName.text = _baloons[_baloonIndex].Key;
            if (_baloonText != null)
                _baloonText.text = _baloons[_baloonIndex].Value;
        }

        /// <summary>
        /// The player advances the balloon (the balloon's button): it ends this balloon and shows the next, or ends the
        /// story after the last one.
        /// </summary>
        public void NextBaloon()
        {
            if (!IsPlaying)
                return;

            KeyValuePair<string, string> baloon = _baloons[_baloonIndex];
            MMEventManager.TriggerEvent(new CCDialogEvent(CCDialogEventType.DialogBaloonEnd, _dialogId, baloon.Key, baloon.Value));
            _baloonIndex++;
            if (_baloonIndex < _baloons.Count)
            {
                ShowBaloon();
                return;
            }

            // Cleared before the end event, so a listener may start the next story at once.
            string dialogId = _dialogId;
            _dialogId = null;
            if (_baloon != null)
                _baloon.SetActive(false);
            MMEventManager.TriggerEvent(new CCDialogEvent(CCDialogEventType.DialogStoryEnd, dialogId, baloon.Key));
        }
    }
}
