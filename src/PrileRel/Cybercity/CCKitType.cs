namespace PrileRel.Cybercity {
  /// <summary>
  /// None is the zero value: an id that names no kit.
  /// </summary>
  public enum CCKitType {
    None,
    Attack,
    Defense,
    Stamina,
    Tech,
  }
}
