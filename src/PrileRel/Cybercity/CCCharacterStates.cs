namespace PrileRel.Cybercity {
  /// <summary>
  /// The project's extra character state machines, beside Corgi's CharacterStates.
  /// </summary>
  public class CCCharacterStates {

    public enum AsterioConditions {
      None,
    }

    public enum InteractionConditions {
      None,
      GivingItem,
    }

  }
}
