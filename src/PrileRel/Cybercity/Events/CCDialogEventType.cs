/*
 * Enum of three values numbered from zero: DialogStoryStart, DialogBaloonEnd, DialogStoryEnd.
 */
namespace PrileRel.Cybercity.Events {
  public enum CCDialogEventType {
    DialogStoryStart,
    DialogBaloonEnd,
    DialogStoryEnd,
  }
}
