namespace PrileRel.Cybercity {
  public class GameConstants {
    /// <summary>
    /// The selected-character name (compared without case) that picks Diana's prefab; any other
    /// name picks Tes's.
    /// </summary>
    public const string TEKESEI_KEY = C.PLAYER_F_NAME;
  }
}
