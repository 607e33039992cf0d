/*
 * Time units from Tick up to Week, in increasing size, numbered 0 to 6.
 */
namespace LorviTro.Uti
{
  public enum PeriodItem
  {
    Tick, Milisecond, Second, Minute, Hour, Day, Week
  }
}
