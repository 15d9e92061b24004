namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// Bytecoins gained (Add) or taken from the player (Steal).
  /// </summary>
  public enum CCBytecoinsEventType {
    Add,
    Steal,
  }
}
