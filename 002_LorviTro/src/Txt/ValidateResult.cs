using System;

namespace LorviTro.Txt
{
  [Flags]
  public enum ValidateResult
  {
    /// <summary>
    /// Bit 1 marks normalised, so each odd value is its even partner plus normalisation.
    /// </summary>
    Empty,
    NormalizedEmpty = 1, NoValidated = 2, NoValidatedNormalized = 3,
    NoExtra = 4, NoExtraNormalized = 5, Validated = 8, ValidatedNormalized = 9
  }
}
