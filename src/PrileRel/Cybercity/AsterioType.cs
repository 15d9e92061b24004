/*
 * Two Asterio variants: Normal and Big.
 */
namespace PrileRel.Cybercity {
  public enum AsterioType {
    Normal,
    Big,
  }
}
