/*
 * Carries a firmware event type and a firmware index; the index is held as a string, not a number.
 */
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity.Events {
  public struct CCFirmwareEvent {

    public CCFirmwareEvent(CCFirmwareEventType eventType, string firmwareIndex) {
      EventType = eventType;
      FirmwareIndex = firmwareIndex;
    }

    public CCFirmwareEventType EventType { get; private set; }

    public string FirmwareIndex { get; private set; }

  }

}
