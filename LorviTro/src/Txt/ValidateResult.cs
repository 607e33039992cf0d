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
    NoExtra = 4, NoExtraNormalized = 5, Validated = 8, ValidatedNormalized = 9,
    /// <summary>
    /// Results of setting a value: stored as new, equal to the one already stored, or refused for
    /// its form, for not being an accepted item, or for a failed check digit.
    /// </summary>
    Changed = 16, NoChanged = 32, FormatError = 64, ItemNotFound = 128, ChecksumError = 256
  }
}
