using System.Collections.Generic;
using UnityEngine;

namespace PrileRel.Cybercity {
  public class GDELevelIds {
    /// <summary>
    /// 15 ids in play order, zone by zone; all upper case, as GameUtils expects. The last one ends the game.
    /// </summary>
    public static readonly string[] List = {"Z1Q1", "Z1Q2", "Z1Q3", "Z1Q4", "Z2Q1", "Z2Q2", "Z2Q3", "Z2Q4", "Z2Q5", "Z3Q1", "Z3Q2", "Z3Q3", "Z4Q1", "Z4Q2", "Z4Q3"};
  }
}
