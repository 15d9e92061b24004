namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// Main is the level's main virtual camera; Custom is the camera carried by the event.
  /// </summary>
  public enum CCCameraType {
    Main,
    Custom,
  }
}
