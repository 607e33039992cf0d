/*
 * Four logical operators, numbered zero to three in declared order.
 */
namespace LorviTro.Arr
{
  public enum CombineMode
  {
    AND, OR, XOR, NOT
  }
}
