/*
 * Kinds of kit event: Activate is zero and Deactivate is one.
 */
namespace PrileRel.Cybercity.Events {
  public enum CCKitEventType {
    Activate,
    Deactivate,
  }
}
