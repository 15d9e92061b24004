/*
 * Enum of two values: OnCollide is zero and OnDrop is one.
 */
namespace PrileRel.Cybercity.Events {
  public enum CCDropEventType {
    OnCollide,
    OnDrop,
  }
}
