/*
 * Enum with one value, Add, whose underlying integer is zero.
 */
namespace PrileRel.Cybercity.Events {
  public enum CCChallengeCoinsEventType {
    Add,
  }
}
