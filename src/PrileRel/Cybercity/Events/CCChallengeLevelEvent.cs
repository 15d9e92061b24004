/*
 * Immutable payload pairing a challenge-level event type with an optional value object; private
 * setters leave assignment to the constructor.
 */
using UnityEngine;

namespace PrileRel.Cybercity.Events {
  public struct CCChallengeLevelEvent {

    public CCChallengeLevelEvent(CCChallengeLevelEventType eventType, CCChallengeLevelEventVO eventVO = null) {
      EventType = eventType;
      EventVO = eventVO;
    }

    public CCChallengeLevelEventType EventType { get; private set; }

    public CCChallengeLevelEventVO EventVO { get; private set; }

  }

}
