/*
 * Holds the 77 cyberbook term ids, Term01 through Term77, as one static readonly array.
 */
using System.Collections.Generic;
using UnityEngine;
namespace PrileRel.Cybercity {
  public class GDECyberbookTermIds {
    /// <summary>
    /// Numbers are zero-padded to two digits, so sorting the strings keeps numeric order, for
    /// example Term09 before Term10; readonly fixes the array reference but not its elements.
    /// </summary>
    public static readonly string[] List = {"Term01", "Term02", "Term03", "Term04", "Term05", "Term06", "Term07", "Term08", "Term09", "Term10", "Term11", "Term12", "Term13", "Term14", "Term15", "Term16", "Term17", "Term18", "Term19", "Term20", "Term21", "Term22", "Term23", "Term24", "Term25", "Term26", "Term27", "Term28", "Term29", "Term30", "Term31", "Term32", "Term33", "Term34", "Term35", "Term36", "Term37", "Term38", "Term39", "Term40", "Term41", "Term42", "Term43", "Term44", "Term45", "Term46", "Term47", "Term48", "Term49", "Term50", "Term51", "Term52", "Term53", "Term54", "Term55", "Term56", "Term57", "Term58", "Term59", "Term60", "Term61", "Term62", "Term63", "Term64", "Term65", "Term66", "Term67", "Term68", "Term69", "Term70", "Term71", "Term72", "Term73", "Term74", "Term75", "Term76", "Term77"};

  }
}
