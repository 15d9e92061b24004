/*
 * Carries a cyberbook event type and the id of the term it concerns, both set only at
 * construction.
 */
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity.Events {
  public struct CCCyberbookEvent {

    public CCCyberbookEvent(CCCyberbookEventType eventType, string termId) {
      EventType = eventType;
      TermId = termId;
    }

    public CCCyberbookEventType EventType { get; private set; }

    public string TermId { get; private set; }

  }

}
