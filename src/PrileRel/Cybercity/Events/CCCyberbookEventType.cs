/*
 * Enum holding only Select, so its sole underlying integer is zero.
 */
namespace PrileRel.Cybercity.Events {
  public enum CCCyberbookEventType {
    Select,
  }
}
