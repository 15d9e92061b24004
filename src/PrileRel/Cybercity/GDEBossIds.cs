/*
 * Holds the five boss id strings in a fixed static array.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrileRel.Cybercity {
  public class GDEBossIds {
    public static readonly string[] List = {"rockyzoom", "mrspam", "ladyransom", "asterio", "asterio_big"};
  }
}
