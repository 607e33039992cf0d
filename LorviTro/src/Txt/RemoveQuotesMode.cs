namespace LorviTro.Txt
{
  /// <summary>
  /// Values 5 and 6 are the trimming forms; 3 and 4 are unused.
  /// </summary>
  public enum RemoveQuotesMode
  {
    NoRemove, RemoveOneNoTrim, RemoveAllNoTrim, RemoveOne = 5, RemoveAll,
    /// <summary>
    /// The bit of the trimming forms: when it is set, no trim is applied again after finding no
    /// quotes, since those forms trimmed before looking.
    /// </summary>
    AfterNone = 4
  }
}
