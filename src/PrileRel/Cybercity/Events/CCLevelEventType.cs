namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// The VO field read depends on the type: spawnActivatorVO, dialogueActivatorVO or timerVO.
  /// </summary>
  public enum CCLevelEventType {
    SpawnActivation,
    DialogueActivation,
    Timer,
    LevelLoadStart,
    LevelLoadEnd,
    LevelTransition,
  }
}
