namespace PrileRel.Cybercity {
  /// <summary>
  /// Hit: the charge struck the player. Stun: it struck a wall.
  /// </summary>
  public enum AsterioCollisionType {
    Hit,
    Stun,
  }
}
