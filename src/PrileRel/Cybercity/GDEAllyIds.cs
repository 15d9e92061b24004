/*
 * Holds 22 ally ids in a static array, each named id followed by ids sharing one z1_ to z4_
 * prefix.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrileRel.Cybercity {
  public class GDEAllyIds {
    public static readonly string[] List = {"ej", "z1_npc1", "z1_npc2", "z1_npc3", "leonardo", "z2_npc1", "z2_npc2", "z2_npc3", "z2_npc4", "mrbrightside", "z3_npc1", "z3_npc2", "z3_npc3", "z3_npc4", "z3_npc5", "lina", "z4_npc1", "z4_npc2", "z4_npc3", "z4_npc4", "z4_npc5", "z4_npc6"};  
  }
}
