/*
 * Stores and restores the backpack's contents through the shared save manager. Saving hands over
 * the whole inventory, deleting clears the stored copy, and loading rebuilds the slots from the
 * saved entries. On Start, loading runs only when loadPersistentInventoryOnStartup is set.
 */
using System.Collections.Generic;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using Sirenix.OdinInspector;

namespace PrileRel.Cybercity
{
    public class CCBackpackInventory : CCInventory
    {
        [InfoBox("Carica dall'inventario salvato sul disco allo startup dell'oggetto",InfoMessageType.Info)]
        public bool loadPersistentInventoryOnStartup = true; //are we loading the saved inventory ? 
        public void SaveCurrentInventory()
        {
            PersistentSingleton<CCSaveManagerToolbox>.Instance.SaveInventoyBackpack(this);
        }

        public void LoadCurrentInventory()
        {
            Dictionary<string, InventoryPersistentData> dictonaryData = PersistentSingleton<CCSaveManagerToolbox>.Instance.LoadInventoryBackpack();
            // An empty saved dictionary returns before EmptyInventory runs, so the current
            // contents are kept when nothing was stored.
            if (dictonaryData.Count == 0)
                return;
            EmptyInventory();
            var items = CCSaveManagerToolbox.Instance.GetAllResoucesBackpack();
            // Each saved entry is matched by id against the backpack resources. The first match is
            // added with the saved quantity, and an entry with no matching resource is skipped.
            foreach (var key in dictonaryData)
            {
                foreach (var item in items)
                {
                    if (key.Value.id == (item as BaseItem).ItemID)
                    {
                        AddItem((item as BaseItem), key.Value.quantity);
                        break;
                    }
                }
                
            } 
        }

        public void DeleteCurrentInventory()
        {
            PersistentSingleton<CCSaveManagerToolbox>.Instance.DeleteInventoryBackpack();
        }
        
        void Start()
        {
            if (loadPersistentInventoryOnStartup)
                LoadCurrentInventory();
        }

    }

}
