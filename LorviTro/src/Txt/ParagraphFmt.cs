/*
 * Five paragraph layout choices; Normal is 0, the default value.
 */
namespace LorviTro.Txt
{
  public enum ParagraphFmt
  {
    Normal, NoEmptysSingle, NoEmptysDouble, ParagraphSingle, ParagraphDouble
  }
}
