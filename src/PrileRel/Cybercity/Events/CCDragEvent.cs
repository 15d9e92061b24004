/*
 * Reports a drag event type and, optionally, the ItemInGame being dragged; without an item
 * argument ItemDragged stays null.
 */
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using UnityEngine;

namespace PrileRel.Cybercity.Events {
  public struct CCDragEvent {

    public CCDragEvent(CCDragEventType eventType, ItemInGame itemDragged = null) {
      EventType = eventType;
      ItemDragged = itemDragged;
    }

    public CCDragEventType EventType { get; private set; }

    public ItemInGame ItemDragged { get; private set; }

  }

}
