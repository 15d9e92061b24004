/*
 * Carries an InventoryEngine ItemPicker together with a PickableType, which falls back to
 * PickableType.None when the caller does not supply one.
 */
using MoreMountains.InventoryEngine;

namespace PrileRel.Cybercity.Events {
  public struct CCPickableInventoryItemEvent {

    public CCPickableInventoryItemEvent(ItemPicker pickedItem, PickableType pickedItemType = PickableType.None) {
      PickedItem = pickedItem;
      PickedItemType = pickedItemType;
    }

    public ItemPicker PickedItem { get; private set; }

    public PickableType PickedItemType { get; private set; }

  }

}
