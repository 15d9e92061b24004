using System;
using System.Collections.Generic;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// The player's weapon inventory (weapons and their ammo), loaded from the save data; InventoryLoaded tells the
    /// weapon and ammo pickups that it is ready.
    /// </summary>
    public class CCWeaponInventory : CCInventory
    {
        public static event Action InventoryLoaded;

        public bool loadPersistentInventoryOnStartup = true;

        public void SaveCurrentInventory()
        {
            PersistentSingleton<CCSaveManagerToolbox>.Instance.SaveInventoyWeapon(this, true);
        }

        public void LoadCurrentInventory()
        {
            Dictionary<string, InventoryPersistentData> dictonaryData = PersistentSingleton<CCSaveManagerToolbox>.Instance.LoadInventoryWeapon();
            if (dictonaryData.Count == 0)
                return;
            EmptyInventory();
            List<UnityEngine.Object> items = new List<UnityEngine.Object>(PersistentSingleton<CCSaveManagerToolbox>.Instance.GetAllResoucesWeapon());
            items.AddRange(PersistentSingleton<CCSaveManagerToolbox>.Instance.GetAllResoucesAmmo());
            foreach (var key in dictonaryData)
            {
                foreach (var item in items)
                {
                    if (key.Value.id == (item as InventoryItem).ItemID)
                    {
                        AddItem(item as InventoryItem, key.Value.quantity);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The ammo a pickup of this ammo item starts with: the item's own Quantity, cut to the room its MaximumStack
        /// leaves beside what the inventory already holds.
        /// </summary>
        public int FindStartingAmmoFoWeapon(InventoryItem ammo)
        {
            return Math.Max(0, Math.Min(ammo.Quantity, ammo.MaximumStack - GetQuantity(ammo.ItemID)));
        }

        /// <summary>
        /// True when the inventory has no free slot for another weapon.
        /// </summary>
        public bool MaxWeaponReached()
        {
            return NumberOfFreeSlots == 0;
        }

        private void Start()
        {
            if (loadPersistentInventoryOnStartup)
                LoadCurrentInventory();
            InventoryLoaded?.Invoke();
        }
    }
}
