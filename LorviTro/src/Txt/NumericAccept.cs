/*
 * Bit flags, powers of two from 1 to 1024, choosing which extra chars a number's text may carry
 * outside or inside its digits.
 */
using System;

namespace LorviTro.Txt
{
  [Flags]
  public enum NumericAccept
  {
    None,
    ExternalBlanksAndMarks=1,
    ExternalPunctuation=2,
    ExternalSymbols=4,
    ExternalLettersNumbers=8,
    InternalSpaces=16,
    InternalDashs=32,
    InternalDot=64,
    InternalComma=128,
    InternalColons=256,
    InternalSlashs=512,
    InternalBars=1024 
  }
}
