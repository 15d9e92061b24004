namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// No value is sent by the code yet.
  /// </summary>
  public enum CCUIEventType {
  }
}
