// Stand-in for MoreMountains Inventory Engine: items (ScriptableObjects), inventories holding copies of them, pickers, inventory events.
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.InventoryEngine
{
    /// <summary>
    /// Keeps item assets in fixed-size inventories and reports changes on the MMEventManager bus.
    /// Inventory.AddItem first tops up partial stacks with the same ItemID, then fills empty slots
    /// with copies made by InventoryItem.Copy, so each held entry is its own object with its own
    /// Quantity. RemoveItem lowers that Quantity and clears the slot once it reaches zero or below,
    /// and UseItem goes through RemoveItem for Consumable items. An entry counts as empty when it
    /// is null or its ItemID is empty. ItemPicker finds its target inventory by GameObject name,
    /// checks CanAdd, adds the whole Quantity and deactivates itself when a player enters its
    /// trigger.
    /// </summary>
    public enum ItemClasses { Neutral, Armor, Weapon, Ammo, HealthBonus }

    public enum MMInventoryEventType { Pick, Select, ItemUsed, Drop, Error, ContentChanged }

    public struct MMInventoryEvent
    {
        public MMInventoryEventType InventoryEventType;
        public InventorySlot Slot;
        public string TargetInventoryName;
        public InventoryItem EventItem;
        public int Quantity;
        public int Index;
        public MMInventoryEvent(MMInventoryEventType eventType, InventorySlot slot, string targetInventoryName, InventoryItem eventItem, int quantity, int index)
        {
            InventoryEventType = eventType; Slot = slot; TargetInventoryName = targetInventoryName; EventItem = eventItem; Quantity = quantity; Index = index;
        }
    }

    /// <summary>
    /// In this stub InventorySlot has no members and derives from MonoBehaviour. In the library it
    /// is a UI Button that shows and selects one slot of an inventory display.
    /// </summary>
    public class InventorySlot : MonoBehaviour { }

    // An item asset; inventories hold copies carrying their own Quantity.
    public class InventoryItem : ScriptableObject
    {
        public string ItemID;
        public string TargetInventoryName = "MainInventory";
        public Sprite Icon;
        public int Quantity = 1;
        public int MaximumStack = 1;
        public ItemClasses ItemClass;
        public bool Consumable = true;
        public int ConsumeQuantity = 1;

        public static bool IsNull(InventoryItem item) => item == null || string.IsNullOrEmpty(item.ItemID);

        public virtual InventoryItem Copy()
        {
            var copy = Instantiate(this);
            copy.name = name;
            return copy;
        }

        // Returns whether the item could be used; plain items always can.
        public virtual bool Use() { return true; }
    }

    public class BaseItem : InventoryItem { }

    // A fixed number of slots (Content's length); AddItem fills stacks up to MaximumStack, then free slots.
    public class Inventory : MonoBehaviour
    {
        public InventoryItem[] Content = new InventoryItem[0];

        public int NumberOfFreeSlots { get { int n = 0; foreach (var i in Content) if (InventoryItem.IsNull(i)) n++; return n; } }
        public int NumberOfFilledSlots => Content.Length - NumberOfFreeSlots;

        public static Inventory FindInventory(string inventoryName)
        {
            foreach (var inv in FindObjectsOfType<Inventory>()) if (inv.name == inventoryName) return inv;
            return null;
        }

        protected int Room(InventoryItem item)
        {
            int max = Mathf.Max(1, item.MaximumStack), room = 0;
            foreach (var i in Content)
                if (InventoryItem.IsNull(i)) room += max;
                else if (i.ItemID == item.ItemID) room += Mathf.Max(0, max - i.Quantity);
            return room;
        }

        public virtual bool CanAdd(InventoryItem item, int quantity) => !InventoryItem.IsNull(item) && Room(item) >= quantity;

        // All or nothing: false (and no change) when the quantity does not fit.
        public virtual bool AddItem(InventoryItem itemToAdd, int quantity)
        {
            if (quantity <= 0 || !CanAdd(itemToAdd, quantity)) return false;
            int max = Mathf.Max(1, itemToAdd.MaximumStack), remaining = quantity;
            for (int i = 0; i < Content.Length && remaining > 0; i++)
            {
                if (InventoryItem.IsNull(Content[i]) || Content[i].ItemID != itemToAdd.ItemID || Content[i].Quantity >= max) continue;
                int add = Mathf.Min(remaining, max - Content[i].Quantity);
                Content[i].Quantity += add; remaining -= add;
            }
            for (int i = 0; i < Content.Length && remaining > 0; i++)
            {
                if (!InventoryItem.IsNull(Content[i])) continue;
                var copy = itemToAdd.Copy();
                copy.Quantity = Mathf.Min(remaining, max);
                Content[i] = copy; remaining -= copy.Quantity;
            }
            MMEventManager.TriggerEvent(new MMInventoryEvent(MMInventoryEventType.ContentChanged, null, name, itemToAdd, quantity, 0));
            return true;
        }

        public virtual bool RemoveItem(int i, int quantity)
        {
            if (i < 0 || i >= Content.Length || InventoryItem.IsNull(Content[i])) return false;
            var item = Content[i];
            item.Quantity -= quantity;
            if (item.Quantity <= 0) RemoveItemFromArray(i);
            MMEventManager.TriggerEvent(new MMInventoryEvent(MMInventoryEventType.ContentChanged, null, name, item, quantity, i));
            return true;
        }

        protected virtual bool RemoveItemFromArray(int i)
        {
            if (i < 0 || i >= Content.Length) return false;
            Content[i] = null;
            return true;
        }

        protected int IndexOf(InventoryItem item, int index)
        {
            if (index >= 0 && index < Content.Length && !InventoryItem.IsNull(Content[index]) && Content[index].ItemID == item.ItemID) return index;
            for (int i = 0; i < Content.Length; i++) if (ReferenceEquals(Content[i], item)) return i;
            for (int i = 0; i < Content.Length; i++) if (!InventoryItem.IsNull(Content[i]) && Content[i].ItemID == item.ItemID) return i;
            return -1;
        }

        // Uses the item held here (found by index, reference or ItemID): raises ItemUsed, then consumes it if Consumable.
        public virtual bool UseItem(InventoryItem item, int index = -1, InventorySlot slot = null)
        {
            int i = InventoryItem.IsNull(item) ? -1 : IndexOf(item, index);
            if (i < 0)
            {
                MMEventManager.TriggerEvent(new MMInventoryEvent(MMInventoryEventType.Error, slot, name, item, 0, index));
                return false;
            }
            var held = Content[i];
            if (!held.Use()) return false;
            MMEventManager.TriggerEvent(new MMInventoryEvent(MMInventoryEventType.ItemUsed, slot, name, held, 0, i));
            if (held.Consumable) RemoveItem(i, held.ConsumeQuantity);
            return true;
        }

        public virtual void EmptyInventory()
        {
            Content = new InventoryItem[Content.Length];
            MMEventManager.TriggerEvent(new MMInventoryEvent(MMInventoryEventType.ContentChanged, null, name, null, 0, 0));
        }

        public virtual int GetQuantity(string searchedItemID)
        {
            int total = 0;
            foreach (var i in Content) if (!InventoryItem.IsNull(i) && i.ItemID == searchedItemID) total += i.Quantity;
            return total;
        }

        public virtual List<int> InventoryContains(string searchedItemID)
        {
            var list = new List<int>();
            for (int i = 0; i < Content.Length; i++) if (!InventoryItem.IsNull(Content[i]) && Content[i].ItemID == searchedItemID) list.Add(i);
            return list;
        }
    }

    // A pickup carrying Quantity of Item: a player touching it adds it to the inventory named by Item.TargetInventoryName.
    public class ItemPicker : MonoBehaviour
    {
        public InventoryItem Item;
        public int Quantity = 1;
        protected Inventory _targetInventory;

        protected virtual void Start() { Initialization(); }

        protected virtual void Initialization()
        {
            if (Item != null) _targetInventory = Inventory.FindInventory(Item.TargetInventoryName);
        }

        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            var character = collider.gameObject.GetComponent<Character>();
            if (!collider.CompareTag("Player") && (character == null || character.CharacterType != Character.CharacterTypes.Player)) return;
            Pick();
        }

        public virtual void Pick()
        {
            if (Item == null) return;
            if (_targetInventory == null) _targetInventory = Inventory.FindInventory(Item.TargetInventoryName);
            if (_targetInventory == null || !Pickable()) { PickFail(); return; }
            if (!_targetInventory.AddItem(Item, Quantity)) { PickFail(); return; }
            PickSuccess();
            gameObject.SetActive(false);
        }

        public virtual bool Pickable() => _targetInventory != null && _targetInventory.CanAdd(Item, Quantity);

        protected virtual void PickSuccess()
        {
            MMEventManager.TriggerEvent(new MMInventoryEvent(MMInventoryEventType.Pick, null, _targetInventory.name, Item, Quantity, 0));
        }

        protected virtual void PickFail() { }
    }
}
