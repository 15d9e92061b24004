/*
 * Wraps one UI event type, exposed as UIEventType and set by the constructor.
 */
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity.Events {
  public struct CCUIEvent {

    public CCUIEvent(CCUIEventType eventType) {
      UIEventType = eventType;
    }

    public CCUIEventType UIEventType { get; private set; }

  }

}
