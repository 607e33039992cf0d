/*
 * Outcomes of comparing three values A, B and C, covering which are empty and which pairs match,
 * numbered 0 to 14.
 */
namespace LorviTro.Txt
{
  public enum TripleCompare
  {
    EqualsNoEmptys,
    Emptys,
    BCemptys,
    ACemptys,
    ABemptys,
    ABequalsCempty, // C--, // 5
    ABdiffersCempty, // C-, // 6
    ACequalsBempty, // B-- // 7
    ACdiffersBempty, // B- // 8
    BCequalsAempty, // A-- // 9
    BCdiffersAempty, // A- // 10
    ABequalsCdiffer,
    ACequalsBdiffer,
    BCequalsAdiffer, // 13
    DiffersNoEmptys // 14
  }
}
