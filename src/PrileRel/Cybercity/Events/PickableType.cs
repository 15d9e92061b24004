namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// None is the default of the pickup events.
  /// </summary>
  public enum PickableType {
    None,
    Null,
    Kit,
    Backpack,
    Life,
    Army,
  }
}
