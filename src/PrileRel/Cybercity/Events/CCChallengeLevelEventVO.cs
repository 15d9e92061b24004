namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// Carries nothing yet; no sender fills it.
  /// </summary>
  public class CCChallengeLevelEventVO {
  }

}
