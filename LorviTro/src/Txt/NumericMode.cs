/*
 * Real is 0 and Integer is 1, so Real means the Integer bit is absent; the combined members OR
 * Bool and Negative onto either. NumericDecimal chooses the decimal separator.
 */
using System;

namespace LorviTro.Txt
{
  [Flags]
  public enum NumericMode
  {
    Real, Integer, Hex = 2, Bool = 4, Negative = 8, BoolNegative = Bool | Negative,
    IntegerBool = Integer | Bool, IntegerNegative = Integer | Negative,
    IntegerBoolNegative = Integer | BoolNegative
  }

  public enum NumericDecimal
  {
    UseComma, UseDot, UseCurrent,
    IsDecimalOnProbable, IsThousandsOnProbable,
    DotOnProbable, CommaOnProbable, CurrentOnProbable
  }
}
