using System.Globalization;

namespace LorviTro.Txt
{
    /// <summary>
    /// Char tests by <see cref="CharGroup"/> and by Unicode category.
    /// </summary>
    public static class CharExtensions
    {
        /// <summary>Unicode category of the char.</summary>
        public static UnicodeCategory GetUnicodeCategory(this char c)
        {
            return char.GetUnicodeCategory(c);
        }

        /// <summary>True for letters (any case) and numbers (digits, letter numbers, others).</summary>
        public static bool IsLetterNumber(this UnicodeCategory uc)
        {
            return uc <= UnicodeCategory.OtherLetter
                || (uc >= UnicodeCategory.DecimalDigitNumber && uc <= UnicodeCategory.OtherNumber);
        }

        /// <summary>True when the char is a letter or a number.</summary>
        public static bool IsLetterNumber(this char c)
        {
            return char.GetUnicodeCategory(c).IsLetterNumber();
        }

        /// <summary>
        /// True when the char belongs to any group set in group. For <see cref="CharGroup.Custom"/>
        /// the lch chars at pch are the group; <see cref="CharGroup.Others"/> holds every char of
        /// none of the other groups.
        /// </summary>
        public static unsafe bool InGroup(this char c, CharGroup group, char* pch, int lch)
        {
            CharGroup g;
            switch (c)
            {
                case ' ': g = CharGroup.Space; break;
                case '\t': g = CharGroup.Tab; break;
                case '\r': case '\n': g = CharGroup.CrLf; break;
                case '.': g = CharGroup.Dot; break;
                case ',': g = CharGroup.Comma; break;
                case '"': case '\'': case '«': case '»': case '‘': case '’': case '“': case '”': g = CharGroup.Quotes; break;
                default:
                    if (c >= '0' && c <= '9') g = CharGroup.Digits09;
                    else if (char.IsWhiteSpace(c)) g = char.GetUnicodeCategory(c) == UnicodeCategory.SpaceSeparator ? CharGroup.SpaceUpper : CharGroup.OtherBlanks;
                    else if (char.IsControl(c)) g = CharGroup.OtherControls;
                    else if (char.IsLower(c)) g = CharGroup.LettersLower;
                    else if (char.IsUpper(c)) g = CharGroup.LettersUpper;
                    else if (c.IsLetterNumber()) g = CharGroup.OthersLettersNumbers;
                    else g = CharGroup.Others;
                    break;
            }
            if ((group & g) != 0) return true;
            if ((group & CharGroup.Custom) != 0)
                for (int i = 0; i < lch; i++) if (pch[i] == c) return true;
            return false;
        }
    }
}
