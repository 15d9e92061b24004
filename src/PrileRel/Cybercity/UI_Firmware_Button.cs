using UnityEngine;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// The HUD button that opens the firmware list; its badge shows while a saved firmware is not yet seen.
    /// </summary>
    public class UI_Firmware_Button : MonoBehaviour
    {
        [SerializeField] private GameObject newItemBadge;

        private void Start()
        {
            UpdateButton();
        }

        public void UpdateButton()
        {
            bool anyNew = false;
            foreach (string id in GDEFirmwareIds.List)
            {
                if (PersistentSingleton<CCSaveManagerToolbox>.Instance.FirmwareHasWord(id) && !PersistentSingleton<CCSaveManagerToolbox>.Instance.FirmwareWordSeen(id))
                {
                    anyNew = true;
                    break;
                }
            }
            newItemBadge.SetActive(anyNew);
        }
    }
}
