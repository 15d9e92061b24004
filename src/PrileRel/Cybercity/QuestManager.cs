namespace PrileRel.Cybercity {
  /// <summary>
  /// Only named by `using static`; it has no members.
  /// </summary>
  public class QuestManager {
  }
}
