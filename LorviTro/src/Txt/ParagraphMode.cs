/*
 * Four paragraph modes; Nothing is 0, the enum's default value.
 */
namespace LorviTro.Txt
{
  public enum ParagraphMode
  {
    Nothing, Sentence, SingleLine, DoubleLine
  }
}
