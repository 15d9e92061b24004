/*
 * Enum with a single value, Death, whose underlying integer is zero.
 */
namespace PrileRel.Cybercity.Events {
  public enum CCCharacterEventType {
    Death,
  }
}
