/*
 * Pairs a kit event type with an optional value object that defaults to null; both are set only by
 * the constructor.
 */
using UnityEngine;

namespace PrileRel.Cybercity.Events {
  public struct CCKitEvent {

    public CCKitEvent(CCKitEventType eventType, CCKitEventVO eventVO = null) {
      EventType = eventType;
      EventVO = eventVO;
    }

    public CCKitEventType EventType { get; private set; }

    public CCKitEventVO EventVO { get; private set; }

  }

}
