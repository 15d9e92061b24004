namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// Game-wide signals carried by CCEvent.
  /// </summary>
  public enum CCEventType {
    PlayerDeath,
    LevelStart,
    LevelComplete,
    GamePause,
    GameResume,
  }
}
