namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// None means no shake.
  /// </summary>
  public enum CCCameraShakeType {
    None,
    Light,
    Medium,
    Heavy,
  }
}
