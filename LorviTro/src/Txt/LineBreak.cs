namespace LorviTro.Txt
{
    /// <summary>
    /// The chars that end a line: Windows writes CarriageReturn then LineFeed, Unix LineFeed alone.
    /// </summary>
    public static class LineBreak
    {
        public const char LineFeed = '\n';
        public const char CarriageReturn = '\r';
    }
}
