/*
 * Generic event carrying only a CCEventType, assigned once by the constructor.
 */
using PrileRel.Cybercity;
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity.Events {
  public struct CCEvent {

    public CCEvent(CCEventType eventType) {
      EventType = eventType;
    }

    public CCEventType EventType { get; private set; }

  }

}
