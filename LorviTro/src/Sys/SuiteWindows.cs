/*
 * Short-based suite bit flags declared out of numeric order; Undefined (0) means no suite bit is
 * set, and other values combine by OR.
 */
using System;

namespace LorviTro.Sys
{
  [Flags]
  public enum SuiteWindows : short
  {
    Undefined = 0,
    BackOffice = 4,
    Blade = 0x400,
    Communications = 8,
    DataCenter = 0x80,
    EmbeddedNT = 0x40,
    EmbeddedRestricted = 0x800,
    Enterprise = 2,
    Personal = 0x200,
    SecurityAppliance = 0x1000,
    SingleUserTS = 0x100,
    SmallBusiness = 1,
    SmallBusinessRestricted = 0x20,
    Terminal = 0x10
  }
}
