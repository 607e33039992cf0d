namespace LorviTro.Txt
{
  /// <summary>
  /// When a validated value replaces the source.
  /// </summary>
  public enum ValidateReplace
  {
    None, ReplaceNull, ReplaceValidated, ReplaceAlways,
    /// <summary>Same as None: the source is never replaced.</summary>
    NoReplace = None,
    /// <summary>Same as ReplaceNull: only text that normalizes to nothing is replaced (by the empty string).</summary>
    ReplaceEmpty = ReplaceNull
  }
}
