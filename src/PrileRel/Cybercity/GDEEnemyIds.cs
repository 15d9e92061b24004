using System.Collections.Generic;
using UnityEngine;

namespace PrileRel.Cybercity {
  public class GDEEnemyIds {
    /// <summary>
    /// 6 ids, the enemies of gde_data; bosses are listed in GDEBossIds.
    /// </summary>
    public static readonly string[] List = {"robot_guard", "robot_drone", "spambot", "thug", "cracker", "robot_sentry"};
  }
}
