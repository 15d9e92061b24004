namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// Quest ids travel with the type in CCQuestEvent; the last six are the hooks CCAchievementsRules lists.
  /// </summary>
  public enum CCQuestEventType {
    QuestStarts,
    QuestSucceeds,
    QuestFails,
    QuestPause,
    QuestResume,
    Started,
    QuestAdded,
    QuestStarted,
    QuestSucceeded,
    QuestFailed,
    QuestDropped,
    QuestAlreadyCompleted,
  }
}
