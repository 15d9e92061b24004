/*
 * Wraps one drag-and-drop message type, assigned only by the constructor.
 */
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity.Events {
  public struct CCDragAndDropMessageEvent {

    public CCDragAndDropMessageEvent(CCDragAndDropMessageType eventType) {
      EventType = eventType;
    }

    public CCDragAndDropMessageType EventType { get; private set; }

  }

}
