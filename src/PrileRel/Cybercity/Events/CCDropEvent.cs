/*
 * Reports a drop event type, the GameObject drop zone and optionally the dropped ItemInGame, which
 * is null when omitted; all three are set only by the constructor.
 */
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;
using UnityEngine;

namespace PrileRel.Cybercity.Events {
  public struct CCDropEvent {

    public CCDropEvent(CCDropEventType eventType, GameObject dropZone, ItemInGame itemDropped = null) {
      EventType = eventType;
      DropZone = dropZone;
      ItemDropped = itemDropped;
    }

    public CCDropEventType EventType { get; private set; }

    public GameObject DropZone { get; private set; }

    public ItemInGame ItemDropped { get; private set; }

  }

}
