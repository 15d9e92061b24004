namespace PrileRel.Cybercity {
  /// <summary>
  /// States of a drop zone while an item is dragged: Highlight for a compatible drag, Collide over
  /// the zone with the matching item, CollideMismatch over it with another item of the same type.
  /// </summary>
  public enum CCDropZoneState {
    Normal,
    Highlight,
    Collide,
    CollideMismatch,
  }
}
