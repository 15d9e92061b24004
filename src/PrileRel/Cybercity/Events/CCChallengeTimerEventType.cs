/*
 * Enum of three values numbered from zero: TimerStarted, TimerEnded, TimerAlertZone.
 */
namespace PrileRel.Cybercity.Events {
  public enum CCChallengeTimerEventType {
    TimerStarted,
    TimerEnded,
    TimerAlertZone,
  }
}
