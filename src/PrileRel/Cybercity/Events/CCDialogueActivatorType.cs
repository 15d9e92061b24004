/*
 * The type CCDialogueActivatorVO carries, with Start its only value, zero.
 */
namespace PrileRel.Cybercity.Events {
  public enum CCDialogueActivatorType {
    Start,
  }
}
