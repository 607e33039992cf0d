namespace LorviTro.Txt
{
  /// <summary>
  /// Values 5 and 6 are the trimming forms; 3 and 4 are unused.
  /// </summary>
  public enum RemoveQuotesMode
  {
    NoRemove, RemoveOneNoTrim, RemoveAllNoTrim, RemoveOne = 5, RemoveAll
  }
}
