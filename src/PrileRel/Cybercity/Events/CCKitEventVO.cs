namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// actor is the kit user that sent the Activate or Deactivate.
  /// </summary>
  public class CCKitEventVO {

    public CCCharacterUseKit actor;

  }

}
