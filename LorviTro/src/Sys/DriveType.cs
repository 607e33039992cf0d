/*
 * Drive type codes 0 through 6, in the order of the Win32 drive type return values; Unknown is 0.
 */
namespace LorviTro.Sys
{
  /// <summary>Identifies files systems partition types.</summary>
  /// <remarks>https://docs.microsoft.com/en-us/windows/win32/api/winbase/nf-winbase-getdrivetypew#return-value</remarks>
  public enum DriveType
  {
    Unknown,
    NoRootDir,
    Removable,
    Fixed,
    Remote,
    Cdrom,
    Ramdisk
  }
}
