namespace PrileRel.Cybercity {
  public class Def {
    /// <summary>
    /// Resources paths of the two playable characters' prefabs: DIANA is the female character's
    /// (C.PLAYER_F_NAME), TUORE the male character's (C.PLAYER_M_NAME).
    /// </summary>
    public const string CHARACTER_COMPLETE_PREFAB_PATH_DIANA = C.PLAYER_F_PREFAB_PATH;
    public const string CHARACTER_COMPLETE_PREFAB_PATH_TUORE = C.PLAYER_M_PREFAB_PATH;
  }
}
