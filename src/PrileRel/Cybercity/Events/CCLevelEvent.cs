/*
 * Pairs a level event type with an optional CCLevelEventVO, null when omitted, both fixed by the
 * constructor.
 */
using UnityEngine;

namespace PrileRel.Cybercity.Events {
  public struct CCLevelEvent {

    public CCLevelEvent(CCLevelEventType eventType, CCLevelEventVO eventVO = null) {
      EventType = eventType;
      EventVO = eventVO;
    }

    public CCLevelEventType EventType { get; private set; }

    public CCLevelEventVO EventVO { get; private set; }

  }

}
