namespace LorviTro.Txt
{
  /// <summary>
  /// Prefix written before hex digits.
  /// </summary>
  public enum HexPrefix
  {
    Nothing, PrefixX, Prefix0x, PrefixU,
    /// <summary>Same as Nothing: no prefix.</summary>
    None = Nothing
  }
}
