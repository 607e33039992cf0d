using System;

namespace LorviTro.Txt
{
  /// <summary>Flags de reemplazos para el metodo string.EsInicialString</summary>
  /// <remarks>
  /// Masks = TrimLeft|TrimRight=3; RemoveQuotes|TrimLeft|TrimRight=7;
  /// RemoveQuotes|RemoveBlanks|NormalizeBlanks=28; FilterNoDigits=32; FilterNoDigitsHex=64;
  /// </remarks>
  [Flags]
  public enum NormalizeFilter
  {
    /// <summary>
    /// Flags may combine; see the masks listed above.
    /// </summary>
    None,
    /// <summary>Aplicar string.TrimStart</summary>
    TrimLeft = 1,
    TrimRight = 2,
    TrimFull = TrimLeft | TrimRight,
    /// <summary>Remueve las comillas del inicio y final</summary>
    RemoveQuotes = 4,
    RemoveQuotesTrimFull = RemoveQuotes | TrimFull,
    /// <summary>Remueve todas los espacios</summary>
    RemoveBlanks = 8,
    RemoveQuotesBlanks = RemoveQuotes | RemoveBlanks,
    /// <summary>
    /// Value 16 collapses blanks instead of removing them.
    /// </summary>
    NormalizeBlanks = 16,
    FilterNoDigits = 32,
    FilterNoDigitsHex = 64,
    /// <summary>Same as None: the string is taken as it is, without normalizing.</summary>
    StringNoChanges = None
  }

  /// <summary>
  /// Case change to apply; Proper capitalises words.
  /// </summary>
  public enum NormalizeCase
  {
    None, ToUpperCurrent, ToUpperInvariant, ToLowerCurrent, ToLowerInvariant, ToProperCurrent, ToProperInvariant
  }
}
