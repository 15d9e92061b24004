/*
 * Per-row component of the Firmware list, holding the entry id, its title label and an unread
 * badge that the popup shows or hides.
 */
namespace PrileRel.Cybercity
{
    using MoreMountains.Tools;
    using TMPro;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class GUI_Popup_Firmware_ItemList : MonoBehaviour
    {
        public string idFirmwareTerm;
        public TextMeshProUGUI word;
        public GameObject notificationObject;

        public void Awake()
        {
        }

        public void ShowNotification()
        {
            this.notificationObject.SetActive(true);
        }

        public void MarkAsRead()
        {
            this.notificationObject.SetActive(false);
        }
    }
}
