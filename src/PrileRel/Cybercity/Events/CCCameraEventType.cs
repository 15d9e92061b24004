namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// Camera requests; the last seven are the hooks CCAchievementsRules lists.
  /// </summary>
  public enum CCCameraEventType {
    EnableCamera,
    EnableMainCamera,
    Shake,
    VirtualCameraEnable,
    VirtualCameraDisable,
    CameraBoundingBoxEnable,
    CameraBoundinhgBoxesDisable,
    CameraBoundinhgBoxesLevelClear,
    CameraCutSceneEnable,
    CameraCutSceneDisable,
  }
}
