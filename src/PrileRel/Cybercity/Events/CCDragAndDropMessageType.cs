/*
 * Enum of three values numbered from zero: DropOk, DropError, NoDrop.
 */
namespace PrileRel.Cybercity.Events {
  public enum CCDragAndDropMessageType {
    DropOk,
    DropError,
    NoDrop,
  }
}
