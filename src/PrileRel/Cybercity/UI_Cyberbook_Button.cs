using UnityEngine;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// The HUD button that opens the cyberbook; its badge shows while a saved word is not yet seen.
    /// </summary>
    public class UI_Cyberbook_Button : MonoBehaviour
    {
        [SerializeField] private GameObject newItemBadge;

        private void Start()
        {
            UpdateButton();
        }

        public void UpdateButton()
        {
            bool anyNew = false;
            foreach (string id in GDECyberbookTermIds.List)
            {
                if (PersistentSingleton<CCSaveManagerToolbox>.Instance.CyberbookHasWord(id) && !PersistentSingleton<CCSaveManagerToolbox>.Instance.CyberbookWordSeen(id))
                {
                    anyNew = true;
                    break;
                }
            }
            newItemBadge.SetActive(anyNew);
        }
    }
}
