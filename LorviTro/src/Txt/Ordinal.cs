/*
 * String comparison modes numbered 0 to 2; Binary is the default value.
 */
namespace LorviTro.Txt
{
  public enum Ordinal
  {
    Binary, Current, Invariant
  }
}
