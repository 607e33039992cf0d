/*
 * Number formatting flags: a decimal dot or comma, plus uppercase hex.
 */
using System;

namespace LorviTro.Txt
{
  [Flags]
  public enum ToStringMode
  {
    DecimalDot = 1,
    DecimalComma = 2,
    UpperHex = 4
  }
}
