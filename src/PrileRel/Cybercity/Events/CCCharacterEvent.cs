/*
 * Pairs a character event type with an optional CorgiEngine Character, which stays null when the
 * constructor gets no character.
 */
using UnityEngine;

namespace PrileRel.Cybercity.Events {
  public struct CCCharacterEvent {

    public CCCharacterEvent(CCCharacterEventType eventType, MoreMountains.CorgiEngine.Character character = null) {
      EventType = eventType;
      Character = character;
    }

    public CCCharacterEventType EventType { get; private set; }

    public MoreMountains.CorgiEngine.Character Character { get; private set; }

  }
}
