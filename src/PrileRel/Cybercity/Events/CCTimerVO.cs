namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// The request a Timer level event makes of the challenge timer.
  /// </summary>
  public class CCTimerVO {

    public CCTimerType type;

  }

}
