/*
 * Enum holding only Select; its underlying integer is therefore zero.
 */
namespace PrileRel.Cybercity.Events {
  public enum CCFirmwareEventType {
    Select,
  }
}
