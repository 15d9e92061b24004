namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// A generic dialogue is spoken by genericCharacterId instead of the dialogue's own speakers.
  /// </summary>
  public class CCDialogueActivatorVO {

    public CCDialogueActivatorType type;

    public string dialogueId;

    public bool genericDialog;

    public string genericCharacterId;

  }

}
