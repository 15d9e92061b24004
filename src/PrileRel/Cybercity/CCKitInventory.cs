/*
 * Stores and restores the kit inventory through the shared save manager. It mirrors the backpack
 * but uses the kit save slot and the kit resource list. When loadPersistentInventoryOnStartup is
 * true, Start loads the saved contents.
 */
using System.Collections.Generic;
using MoreMountains.Tools;
using Sirenix.OdinInspector;

namespace PrileRel.Cybercity
{
    public class CCKitInventory : CCInventory
    {
        [InfoBox("Carica dall'inventario salvato sul disco allo startup dell'oggetto",InfoMessageType.Info)]
        public bool loadPersistentInventoryOnStartup = true; //are we loading the saved inventory ? 
        public void SaveCurrentInventory()
        {
            PersistentSingleton<CCSaveManagerToolbox>.Instance.SaveInventoyKit(this);
        }

        public void LoadCurrentInventory()
        {
            
            Dictionary<string, InventoryPersistentData> dictonaryData = PersistentSingleton<CCSaveManagerToolbox>.Instance.LoadInventoryKit();
            // When nothing is saved, the method returns before emptying, so the kit keeps what it
            // already holds.
            if (dictonaryData.Count == 0)
                return;
            EmptyInventory();
            var items = PersistentSingleton<CCSaveManagerToolbox>.Instance.GetAllResoucesKit();
            // For each saved entry, the first kit resource with the same ItemID is added with the
            // saved quantity. Ids with no match add nothing.
            foreach (var key in dictonaryData)
            {
                foreach (var item in items)
                {
                    if (key.Value.id == (item as CCInventoryItem).ItemID)
                    {
                        AddItem((item as CCInventoryItem), key.Value.quantity);
                        break;
                    }
                }
                
            } 
        }

        public void DeleteCurrentInventory()
        {
            PersistentSingleton<CCSaveManagerToolbox>.Instance.DeleteInventoryKit();
        }
        
        void Start()
        {
            if (loadPersistentInventoryOnStartup)
                LoadCurrentInventory();
        }

    }

}
