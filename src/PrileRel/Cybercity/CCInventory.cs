/*
 * Extends the engine's Inventory in two ways: removing an item only nulls its slot, and selecting
 * an item reports the outcome through inventory events.
 */
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity
{
    public class CCInventory : Inventory
    {
        /// <summary>
        /// An index below Content.Length is set to null and counts as removed. A larger index
        /// returns false.
        /// </summary>
        protected override bool RemoveItemFromArray(int i)
        {
            if (i < Content.Length)
            {
                Content[i] = null;
                return true;
            }
            return false;
        }
        
		public virtual bool SelectItem(CCInventoryItem item, int index, InventorySlot slot = null)
		{
			// A null item raises an Error event and fails. A non-selectable item fails with no
			// event.
			if (CCInventoryItem.IsNull(item))
			{
				MMEventManager.TriggerEvent(new MMInventoryEvent(MMInventoryEventType.Error, slot, name, null, 0, index));
				return false;
			}
			if (!item.Selectable)
			{
				return false;
			}
			
			item.Select();

			MMEventManager.TriggerEvent(new MMInventoryEvent(MMInventoryEventType.Select, slot, name, item, 0, index));
			return true;
		}

    }

}
