/*
 * Outcomes of comparing two strings, separating equal, differing and empty cases.
 */
namespace LorviTro.Txt
{
  public enum CompareStrings
  {
    EqualsNoEmptys, Emptys, Aempty, Bempty, DiffersNoEmptys
  }
}
