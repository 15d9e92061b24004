/*
 * Same shape as the inventory variant, but carries a PickableItem; its PickableType defaults to
 * PickableType.None when omitted.
 */
using PrileRel.Cybercity.Events;
using MoreMountains.CorgiEngine;

namespace PrileRel.Cybercity.Events {
  public struct CCPickableItemEvent {

    public CCPickableItemEvent(PickableItem pickedItem, PickableType pickedItemType = PickableType.None) {
      PickedItem = pickedItem;
      PickedItemType = pickedItemType;
    }

    public PickableItem PickedItem { get; private set; }

    public PickableType PickedItemType { get; private set; }

  }
}
