namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// Only the VO matching the event type is filled; the others stay null.
  /// </summary>
  public class CCLevelEventVO {

    public CCSpawnActivatorVO spawnActivatorVO;

    public CCDialogueActivatorVO dialogueActivatorVO;

    public CCTimerVO timerVO;

  }

}
