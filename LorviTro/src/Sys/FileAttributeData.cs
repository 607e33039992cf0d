/*
 * Sequential struct, packed to 4, laid out for the standard data Api.GetFileAttributesEx writes:
 * attributes, three timestamps, then the size split into high and low 32-bit halves.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace LorviTro.Sys
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  public unsafe struct FileAttributeData
  {
    public FileAttributes Attributes;
    public FileTime Creation;
    public FileTime LastAccess;
    public FileTime LastWrite;
    uint sizeHigh;
    uint sizeLow;

    public long Size
    {
      get
      {
        return sizeHigh == 0 ? sizeLow : ((long)sizeHigh << 32) + (long)sizeLow;
      }
    }

    public uint SizeUInt
    {
      get => sizeLow;
    }

    /// <summary>
    /// Clamps to int.MaxValue when the size needs more than 31 bits.
    /// </summary>
    public int SizeInt => sizeHigh == 0U && (sizeLow & 2147483648U) == 0U ? (int)sizeLow : int.MaxValue;
  }
}
