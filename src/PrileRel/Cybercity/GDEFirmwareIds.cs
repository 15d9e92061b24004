using System.Collections.Generic;
using UnityEngine;

namespace PrileRel.Cybercity {
  public class GDEFirmwareIds {
    /// <summary>
    /// 5 ids, two-digit and one-based, in order.
    /// </summary>
    public static readonly string[] List = {"Firmware01", "Firmware02", "Firmware03", "Firmware04", "Firmware05"};
  }
}
