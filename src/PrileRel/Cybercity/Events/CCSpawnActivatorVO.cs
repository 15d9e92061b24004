namespace PrileRel.Cybercity.Events {
  /// <summary>
  /// spawnerName names the spawner that SpawnActivation enables.
  /// </summary>
  public class CCSpawnActivatorVO {

    public string spawnerName;

  }

}
