namespace LorviTro.Txt
{
  /// <summary>
  /// Answer read from a yes/no text (StrToNum.StrToBoolSpEn): None when the text is neither an
  /// accepted yes nor an accepted no.
  /// </summary>
  public enum CompType
  {
    None, Yes, No
  }
}
