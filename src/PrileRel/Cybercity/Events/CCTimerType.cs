/*
 * Requests a CCTimerVO carries: Start, Pause, Resume, Stop, numbered from zero.
 */
namespace PrileRel.Cybercity.Events {
  public enum CCTimerType {
    Start,
    Pause,
    Resume,
    Stop,
  }
}
