/*
 * Volume capability bit flags, so one int holds several at once; test them with a bitwise AND or
 * HasFlag. For example, 0x3 means case-sensitive search plus case-preserved names.
 */
using System;

namespace LorviTro.Sys
{
  /// <summary>fileSystemFlags returned by GetVolumeInformation</summary>
  /// <remarks>https://docs.microsoft.com/en-us/windows/win32/api/winbase/nf-winbase-getvolumeinformationw#parameters</remarks>
  [Flags]
  public enum FileSystemFlags
  {
    CaseSensitiveSearch = 0x00000001,
    CasePreservedNames = 0x00000002,
    UnicodeOnDisk = 0x00000004,
    PersistentAcls = 0x00000008,
    FileCompression = 0x00000010,
    VolumeQuotas = 0x00000020,
    SupportsSparseFiles = 0x00000040,
    SupportsReparsePoints = 0x00000080,
    SupportsRemoteStorage = 0x00000100,
    VolumeIsCompressed = 0x00008000,
    SupportsObjectIds = 0x00010000,
    SupportsEncryption = 0x00020000,
    NamedStreams = 0x00040000,
    ReadOnlyVolume = 0x00080000
  }
}
