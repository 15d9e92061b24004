using System.Collections.Generic;
using UnityEngine;

namespace PrileRel.Cybercity {
  public class GDEQuestIds {
    /// <summary>
    /// 12 ids, the quests of gde_data; "QueZ&lt;zone&gt;Q&lt;district&gt;_&lt;n&gt;" names the level a quest belongs to.
    /// </summary>
    public static readonly string[] List = {"QueZ1Q1_01", "QueZ1Q1_02", "QueZ1Q2_01", "QueZ1Q2_02", "QueZ1Q3_01", "QueZ1Q3_02", "QueZ1Q4_01", "QueZ2Q1_01", "QueZ2Q2_01", "QueZ3Q1_01", "QueZ3Q3_01", "QueZ4Q1_01"};
  }
}
