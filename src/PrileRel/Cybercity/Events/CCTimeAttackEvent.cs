/*
 * Carries a time-attack event type with a seconds count and an optional maximum, which is zero
 * when omitted.
 */
using UnityEngine;

namespace PrileRel.Cybercity.Events {
  public struct CCTimeAttackEvent {

    public CCTimeAttackEvent(CCTimeAttackEventType eventType, int seconds, int maxSeconds = 0) {
      EventType = eventType;
      Seconds = seconds;
      MaxSeconds = maxSeconds;
    }

    public CCTimeAttackEventType EventType { get; private set; }

    public int Seconds { get; private set; }

    public int MaxSeconds { get; private set; }

  }
}
