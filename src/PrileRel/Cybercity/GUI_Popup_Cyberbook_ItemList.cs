/*
 * Per-row component of the Cyberbook list. It holds the term id and title label and toggles two
 * child objects, one for the selection highlight and one for the unread badge.
 */
namespace PrileRel.Cybercity
{
    using MoreMountains.Tools;
    using TMPro;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class GUI_Popup_Cyberbook_ItemList : MonoBehaviour
    {
        public string idCyberbookTerm;
        public TextMeshProUGUI word;
        public GameObject selectionObject;
        public GameObject notificationObject;

        public void SelectWord()
        {
            this.selectionObject.SetActive(true);
        }

        public void UnselectWord()
        {
            this.selectionObject.SetActive(false);
        }

        public void ShowNotification()
        {
            this.notificationObject.SetActive(true);
        }

        /// <summary>
        /// This only hides the badge; the seen flag in the save data is written by the popup.
        /// </summary>
        public void MarkAsRead()
        {
            this.notificationObject.SetActive(false);
        }
    }
}
