/*
 * Release codes grouped by tens: 1x for 95/98/Me, 2x for NT-based releases, 30 for CE;
 * Indeterminate is 0.
 */
namespace LorviTro.Sys
{
  public enum WindowsProduct
  {
    Indeterminate = 0,
    Windows2000 = 22,
    Windows2003Server = 24,
    WindowsVista = 25,
    Windows95 = 10,
    Windows98 = 12,
    Windows98Me = 14,
    Windows98Se = 13,
    WindowsCE = 30,
    WindowsNT3x = 20,
    WindowsNT4 = 21,
    WindowsXP = 23,
  }
}
