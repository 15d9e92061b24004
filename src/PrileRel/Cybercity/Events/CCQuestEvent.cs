/*
 * Carries a quest event type and the id of the quest it applies to, set by the constructor.
 */
using UnityEngine;

namespace PrileRel.Cybercity.Events {
  public struct CCQuestEvent {

    public CCQuestEvent(CCQuestEventType eventType, string questId) {
      EventType = eventType;
      QuestId = questId;
    }

    public CCQuestEventType EventType { get; private set; }

    public string QuestId { get; private set; }

  }

}
