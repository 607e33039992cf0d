/*
 * Hash algorithm choices from CRC32 to SHA512; CRC32 is the default, zero.
 */
namespace LorviTro.Uti
{
  public enum HashAlgorithm
  {
    CRC32, MIX64, FNV32, FNV64, MD5, SHA1, SHA256, SHA384, SHA512
  }
}
