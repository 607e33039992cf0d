namespace LorviTro.Txt
{
  /// <summary>
  /// When a validated value replaces the source.
  /// </summary>
  public enum ValidateReplace
  {
    None, ReplaceNull, ReplaceValidated, ReplaceAlways
  }
}
