using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// The HUD's owner: the player's life display and the messages shown on the HUD.
    /// </summary>
    public class CCGUIManager : Singleton<CCGUIManager>
    {
        public CCLifeCharacter lifeCharacter;
        [SerializeField] private CCMessageFloatingBox floatingBoxPrefab;
        [SerializeField] private Transform messageAnchor;

        protected virtual void OnEnable() { ItemInGame.UseItem += UseInventoryItem; }
        protected virtual void OnDisable() { ItemInGame.UseItem -= UseInventoryItem; }

        /// <summary>
        /// A HUD item handed on (e.g. dropped on its zone) is used in its own inventory, which raises ItemUsed.
        /// </summary>
        private void UseInventoryItem(InventoryItem item)
        {
            Inventory.FindInventory(item.TargetInventoryName).UseItem(item);
        }

        /// <summary>
        /// Shows a message at the HUD's message place.
        /// </summary>
        public void SetMessage(string message)
        {
            ShowBox(message, messageAnchor.position);
        }

        /// <summary>
        /// Shows a floating message over an object of the level.
        /// </summary>
        public void SetFloatingMessage(string message, GameObject target)
        {
            ShowBox(message, target.transform.position);
        }

        private void ShowBox(string message, Vector3 position)
        {
            CCMessageFloatingBox box = Instantiate(floatingBoxPrefab, position, Quaternion.identity, messageAnchor);
            box.ShowMessage(message);
            Debug.Log("[message] " + message);
        }
    }
}
