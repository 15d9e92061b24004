/*
 * Enum of three values numbered from zero: BeginDrag, OnDrag, EndDrag.
 */
namespace PrileRel.Cybercity.Events {
  public enum CCDragEventType {
    BeginDrag,
    OnDrag,
    EndDrag,
  }
}
