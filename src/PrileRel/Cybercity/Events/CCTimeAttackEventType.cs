namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// What a time-attack pickup does to the challenge timer.
  /// </summary>
  public enum CCTimeAttackEventType {
    Add,
  }
}
