/*
 * Generic delegates: a one-argument predicate, a pairwise test, and a pairwise int comparison.
 */
namespace LorviTro.Arr
{
  public delegate bool Conditional<T>(T e);
  public delegate bool Evaluator<T>(T x, T y);
  public delegate int Comparetor<T>(T x, T y);
}
