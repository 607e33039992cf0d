/*
 * Bit flags for character categories, with combined members for common sets. For example,
 * AllBlanks is 1|2|4|8|0x100 = 0x10F. Custom and Others take high bits.
 */
using System;

namespace LorviTro.Txt
{
  /// <summary>Set of chars by category.</summary>
  [Flags]
  public enum CharGroup
  {
    Nothing = 0,
    Space = 0x1,
    SpaceUpper = 0x2,
    AllSpaces = Space | SpaceUpper,
    Tab = 0x4,
    CrLf = 0x8,
    Dot = 0x10,
    Comma = 0x20,
    Quotes = 0x40,
    Digits09 = 0x80,
    OtherBlanks = 0x100,
    AllBlanks = AllSpaces | Tab | CrLf | OtherBlanks,
    OtherControls = 0x200,
    AllControls = OtherControls | Tab | CrLf,
    LettersLower = 0x400,
    LettersUpper = 0x800,
    OthersLettersNumbers = 0x1000,
    AllLettersNumbers = LettersLower | LettersUpper | OthersLettersNumbers | Digits09,
    Custom = 0x20000000,
    Others = 0x40000000
  }
}
