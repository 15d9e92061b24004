/*
 * Character lineup popup with two canvases. Tapping a character hides the lineup and opens a
 * detail view with that character's animated figure, picture and localized texts, and the back
 * button swaps the canvases again.
 */
namespace PrileRel.Cybercity.UI
{
    using PrileRel.Cybercity.Tools;
    using MoreMountains.Tools;
    using TMPro;
    using UnityEngine;

    public class GUI_Popup_Character_Lineup : GUI_PopupController
    {
        public GameObject canvasSelect;
        public GameObject canvasLineup;
        [SerializeField] private GameObject[] spineCharacters;
        [SerializeField] private GameObject[] characterImageDescription;
        public TextMeshProUGUI characterDescription;
        public TextMeshProUGUI characterDescriptionTitle;

        public void ButtonBackToCharacterLineupPressed()
        {
            CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_BACK, false);
            this.canvasSelect.SetActive(false);
            this.canvasLineup.SetActive(true);
        }

        /// <summary>
        /// characterIndex must be a valid index into spineCharacters. Everything is hidden first,
        /// so only the chosen figure and its picture remain active.
        /// </summary>
        public void CharacterSelectedFromLineup(int characterIndex)
        {
            CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT, false);

            foreach (GameObject obj in spineCharacters)
            {
                obj.SetActive(false);
            }

            foreach (GameObject obj in this.characterImageDescription)
            {
                obj.SetActive(false);
            }

            this.canvasSelect.SetActive(true);
            this.canvasLineup.SetActive(false);

            this.spineCharacters[characterIndex].SetActive(true);

            // The figure's GameObject name is the key. It picks the picture with the same name and
            // builds the localization keys, so a figure named X reads popup_character_X_title and
            // popup_character_X_info.
            string characterName = this.spineCharacters[characterIndex].name;

            foreach (var image in this.characterImageDescription)
            {
                if (image.name == characterName)
                {
                    image.SetActive(true);
                    break;
                }
            }

            // Concatenating with an empty string turns a null lookup result into empty text.
            this.characterDescriptionTitle.text = string.Empty + CCLocalizationToolbox.Instance.GetGeneric("popup_character_" + characterName + "_title");
            this.characterDescription.text = string.Empty + CCLocalizationToolbox.Instance.GetGeneric("popup_character_" + characterName + "_info");
        }
    }
}
