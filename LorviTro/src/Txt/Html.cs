/*
 * Static helpers for HTML text: a table pairing entity characters with their names, a
 * tag-delimited text extractor, decoders, an attribute encoder and a simple tag stripper.
 * ExtractData searches from a position the caller holds and advances it. It then either copies the
 * found span or passes it to the pointer-based HtmlDecode. Both string HtmlDecode overloads pin
 * their input and feed the same pointer decoder into an SB builder. HtmlAttributeEncode builds a
 * new string, while SimpleStripTag writes into a buffer the caller supplies.
 */
using LorviTro.Col;
using LorviTro.Lit;
using LorviTro.Mem;
using System;

namespace LorviTro.Txt
{
    /// <summary>
    /// Helpers for `HTML` strings (HyperText Markup Language) needed for continuous increase in facilities both in a cyclical and global way.
    /// </summary>
    public static partial class Html
    {
        /// <summary>Contains valid HTML5 entities matches, each one as the character, a `-` and the entity name.</summary>
        public static string[] EntitiesList =
        [
            "\"" +"-quot",
            "&"  +"-amp",
            "<"  +"-lt",
            ">"  +"-gt",
            "\u00A0" +"-nbsp",
            "¡"  +"-iexcl",
            "¢"  +"-cent",
            "£"  +"-pound",
            "¤"  +"-curren",
            "¥"  +"-yen",
            "¦"  +"-brvbar",
            "§"  +"-sect",
            "¨"  +"-uml",
            "©"  +"-copy",
            "ª"  +"-ordf",
            "«"  +"-laquo",
            "¬"  +"-not",
            "\u00AD" +"-shy",
            "®"  +"-reg",
            "¯"  +"-macr",
            "°"  +"-deg",
            "±"  +"-plusmn",
            "²"  +"-sup2",
            "³"  +"-sup3",
            "´"  +"-acute",
            "µ"  +"-micro",
            "¶"  +"-para",
            "·"  +"-middot",
            "¸"  +"-cedil",
            "¹"  +"-sup1",
            "º"  +"-ordm",
            "»"  +"-raquo",
            "¼"  +"-frac14",
            "½"  +"-frac12",
            "¾"  +"-frac34",
            "¿"  +"-iquest",
            "À"  +"-Agrave",
            "Á"  +"-Aacute",
            "Â"  +"-Acirc",
            "Ã"  +"-Atilde",
            "Ä"  +"-Auml",
            "Å"  +"-Aring",
            "Æ"  +"-AElig",
            "Ç"  +"-Ccedil",
            "È"  +"-Egrave",
            "É"  +"-Eacute",
            "Ê"  +"-Ecirc",
            "Ë"  +"-Euml",
            "Ì"  +"-Igrave",
            "Í"  +"-Iacute",
            "Î"  +"-Icirc",
            "Ï"  +"-Iuml",
            "Ð"  +"-ETH",
            "Ñ"  +"-Ntilde",
            "Ò"  +"-Ograve",
            "Ó"  +"-Oacute",
            "Ô"  +"-Ocirc",
            "Õ"  +"-Otilde",
            "Ö"  +"-Ouml",
            "×"  +"-times",
            "Ø"  +"-Oslash",
            "Ù"  +"-Ugrave",
            "Ú"  +"-Uacute",
            "Û"  +"-Ucirc",
            "Ü"  +"-Uuml",
            "Ý"  +"-Yacute",
            "Þ"  +"-THORN",
            "ß"  +"-szlig",
            "à"  +"-agrave",
            "á"  +"-aacute",
            "â"  +"-acirc",
            "ã"  +"-atilde",
            "ä"  +"-auml",
            "å"  +"-aring",
            "æ"  +"-aelig",
            "ç"  +"-ccedil",
            "è"  +"-egrave",
            "é"  +"-eacute",
            "ê"  +"-ecirc",
            "ë"  +"-euml",
            "ì"  +"-igrave",
            "í"  +"-iacute",
            "î"  +"-icirc",
            "ï"  +"-iuml",
            "ð"  +"-eth",
            "ñ"  +"-ntilde",
            "ò"  +"-ograve",
            "ó"  +"-oacute",
            "ô"  +"-ocirc",
            "õ"  +"-otilde",
            "ö"  +"-ouml",
            "÷"  +"-divide",
            "ø"  +"-oslash",
            "ù"  +"-ugrave",
            "ú"  +"-uacute",
            "û"  +"-ucirc",
            "ü"  +"-uuml",
            "ý"  +"-yacute",
            "þ"  +"-thorn",
            "ÿ"  +"-yuml",
            "Œ"  +"-OElig",
            "œ"  +"-oelig",
            "Š"  +"-Scaron",
            "š"  +"-scaron",
            "Ÿ"  +"-Yuml",
            "ƒ"  +"-fnof",
            "ˆ"  +"-circ",
            "˜"  +"-tilde",
            "Α"  +"-Alpha",
            "Β"  +"-Beta",
            "Γ"  +"-Gamma",
            "Δ"  +"-Delta",
            "Ε"  +"-Epsilon",
            "Ζ"  +"-Zeta",
            "Η"  +"-Eta",
            "Θ"  +"-Theta",
            "Ι"  +"-Iota",
            "Κ"  +"-Kappa",
            "Λ"  +"-Lambda",
            "Μ"  +"-Mu",
            "Ν"  +"-Nu",
            "Ξ"  +"-Xi",
            "Ο"  +"-Omicron",
            "Π"  +"-Pi",
            "Ρ"  +"-Rho",
            "Σ"  +"-Sigma",
            "Τ"  +"-Tau",
            "Υ"  +"-Upsilon",
            "Φ"  +"-Phi",
            "Χ"  +"-Chi",
            "Ψ"  +"-Psi",
            "Ω"  +"-Omega",
            "α"  +"-alpha",
            "β"  +"-beta",
            "γ"  +"-gamma",
            "δ"  +"-delta",
            "ε"  +"-epsilon",
            "ζ"  +"-zeta",
            "η"  +"-eta",
            "θ"  +"-theta",
            "ι"  +"-iota",
            "κ"  +"-kappa",
            "λ"  +"-lambda",
            "μ"  +"-mu",
            "ν"  +"-nu",
            "ξ"  +"-xi",
            "ο"  +"-omicron",
            "π"  +"-pi",
            "ρ"  +"-rho",
            "ς"  +"-sigmaf",
            "σ"  +"-sigma",
            "τ"  +"-tau",
            "υ"  +"-upsilon",
            "φ"  +"-phi",
            "χ"  +"-chi",
            "ψ"  +"-psi",
            "ω"  +"-omega",
            "ϑ"  +"-thetasym",
            "ϒ"  +"-upsih",
            "ϖ"  +"-piv",
            "\u2002" +"-ensp",
            "\u2003" +"-emsp",
            "\u2009" +"-thinsp",
            "\u200C" +"-zwnj",
            "\u200D" +"-zwj",
            "\u200E" +"-lrm",
            "\u200F" +"-rlm",
            "–"  +"-ndash",
            "—"  +"-mdash",
            "‘"  +"-lsquo",
            "’"  +"-rsquo",
            "‚"  +"-sbquo",
            "“"  +"-ldquo",
            "”"  +"-rdquo",
            "„"  +"-bdquo",
            "†"  +"-dagger",
            "‡"  +"-Dagger",
            "•"  +"-bull",
            "…"  +"-hellip",
            "‰"  +"-permil",
            "′"  +"-prime",
            "″"  +"-Prime",
            "‹"  +"-lsaquo",
            "›"  +"-rsaquo",
            "‾"  +"-oline",
            "⁄"  +"-frasl",
            "€"  +"-euro",
            "ℑ"  +"-image",
            "℘"  +"-weierp",
            "ℜ"  +"-real",
            "™"  +"-trade",
            "ℵ"  +"-alefsym",
            "←"  +"-larr",
            "↑"  +"-uarr",
            "→"  +"-rarr",
            "↓"  +"-darr",
            "↔"  +"-harr",
            "↵"  +"-crarr",
            "⇐"  +"-lArr",
            "⇑"  +"-uArr",
            "⇒"  +"-rArr",
            "⇓"  +"-dArr",
            "⇔"  +"-hArr",
            "∀"  +"-forall",
            "∂"  +"-part",
            "∃"  +"-exist",
            "∅"  +"-empty",
            "∇"  +"-nabla",
            "∈"  +"-isin",
            "∉"  +"-notin",
            "∋"  +"-ni",
            "∏"  +"-prod",
            "∑"  +"-sum",
            "−"  +"-minus",
            "∗"  +"-lowast",
            "√"  +"-radic",
            "∝"  +"-prop",
            "∞"  +"-infin",
            "∠"  +"-ang",
            "∧"  +"-and",
            "∨"  +"-or",
            "∩"  +"-cap",
            "∪"  +"-cup",
            "∫"  +"-int",
            "∴"  +"-there4",
            "∼"  +"-sim",
            "≅"  +"-cong",
            "≈"  +"-asymp",
            "≠"  +"-ne",
            "≡"  +"-equiv",
            "≤"  +"-le",
            "≥"  +"-ge",
            "⊂"  +"-sub",
            "⊃"  +"-sup",
            "⊄"  +"-nsub",
            "⊆"  +"-sube",
            "⊇"  +"-supe",
            "⊕"  +"-oplus",
            "⊗"  +"-otimes",
            "⊥"  +"-perp",
            "⋅"  +"-sdot",
            "⌈"  +"-lceil",
            "⌉"  +"-rceil",
            "⌊"  +"-lfloor",
            "⌋"  +"-rfloor",
            "〈"  +"-lang",
            "〉"  +"-rang",
            "◊"  +"-loz",
            "♠"  +"-spades",
            "♣"  +"-clubs",
            "♥"  +"-hearts",
            "♦"  +"-diams"
        ];

        /// <summary>
        /// Extracts data in middle of `HTML` tag `strTag...startTag...endTag` (`endTag` being <c>'&lt;/span'</c> if the closing tag is <c>'&lt;/span&gt;'</c> for example.
        /// <para>`strTag` may be null if it is only used to cut text finning `endTag`.
        /// <para>`endTag` may be null if it is only used to remove part by starting position (`&lt;startTag`).
        /// </summary>
        /// <param name="str">The `Chars` object where to search.</param>
        /// <param name="next">The index that points in string where beggining the search for `startTag` (`-1` for exit).
        /// <para>Also returns the position after the found `endTag`.</param>
        /// <param name="strTag">The text to find and skip.</param>
        /// <param name="endTag">The final tag where obtain the text.</param>
        /// <param name="comp">Comparison to `strTag` and `endTag`.</param>
        /// <param name="decode">Decode html `&...;` escaped strings into real chars (as "&amp;" => '&amp;').</param>
        /// <param name="normalizeBlanks">Normalize decoded blank spaces. <c>SP HT LF VT FF CR NBSP => ⏎</c><br/>
        /// <c>⏎ ⏎... ⏎ * ⏎ ⏎...</c> depending the end of lines replaced are separated by an space character (' ').<br />
        /// Ex: `A\nB` =>  `A B`.</param>
        public static Chars? ExtractData(Chars str, ref int next, string? strTag, string? endTag, Ordinal comp,//params
                                         bool decode, bool normalizeBlanks)
        {
            // next works as a cursor across repeated calls: -1 marks that the previous call
            // consumed the rest of str, so nothing more can be found.
            if (next is -1) return null;
            int i, i2;
            if (strTag is null)
                i = next;
            else if ((i = str.IndexOf(strTag, next, comp)) is -1) return null;
            else i += strTag.Length;
            // Without endTag the rest of the text is taken and the cursor is closed. i2 then holds
            // a length rather than a position.
            if (endTag is null)
            {
                next = -1;
                i2 = str.Length - i;
            }
            else if ((i2 = str.IndexOf(endTag, i, comp)) == -1)
                return null;
            else
            {
                // The cursor moves just past endTag, and it becomes -1 when that is the end of
                // str. Example: "<b>Hi</b>" with strTag "<b>" and endTag "</b" gives i = 3, endTag
                // at 5, next = 8 (at '>'), and a length of 2, which extracts "Hi".
                next = i2 + endTag.Length;
                if (next == str.Length) next = -1;
                i2 -= i;
            }
            // A match with nothing between the tags returns an empty Chars rather than null, so
            // callers can tell it apart from a missing tag.
            if (i2 is 0) return new Chars();
            if (!decode)
            {
                // The raw span is copied out. With normalizeBlanks, the copy is normalized by
                // reading and writing the same buffer, and the returned count becomes its new
                // Length.
                var ch = new Chars(str.GetCopy(i, i2), true);
                if (normalizeBlanks)
                    unsafe
                    {
                        fixed (char* p = ch.Array)
                            ch.Length = Texts.NormalizeBlanks(p, p, ch.Length, false, true, true, ' ');
                    }
                return ch;
            }
            unsafe
            {
                // When decoding, the span is read directly from str's pinned array at offset i by
                // the pointer overload of HtmlDecode, which fills s.
                var s = new Chars(i2);
                fixed (char* p = str.Array)
                    HtmlDecode(p + i, i2, s, normalizeBlanks);
                return s;
            }
        }

        /// <summary>Transforms a `HTML` `string` into a decoded `string`.</summary><remarks>Optimized for fast converting.</remarks>
        /// <param name="str">The string to convert.</param>
        /// <param name="i">The index to start string.</param>
        /// <param name="l">The length of text to convert.</param>
        /// <param name="normalizeBlanks">Normalize decoded blank spaces. <c>SP HT LF VT FF CR NBSP => ⏎</c><br/>
        /// <c>⏎ ⏎... ⏎ * ⏎ ⏎...</c> depending the end of lines replaced are separated by an space character (' ').<br />
        /// Ex: `A\nB` =>  `A B`.</param>
        public static unsafe string HtmlDecode(string str, int i, int l, bool normalizeBlanks)
        {
            // The range must lie inside str. Example: length 10 allows i = 4, l = 6, but rejects i
            // = 5, l = 6.
            if (i < 0 || l < 0 || i + l > str.Length)
                throw new ArgumentOutOfRangeException("i,l", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (l is 0) return "";
            // The builder starts with the source length as capacity, and the pointer overload
            // appends the decoded text to it.
            var sb = new SB(l);
            fixed (char* p = str)
                HtmlDecode(p + i, l, sb, normalizeBlanks);
            return sb.String;
        }

        /// <summary>Transforms a `HTML` `string` into a decoded `string`. Reference to all `str` (same `str.Length`).</summary><remarks>Optimized for fast converting.</remarks>
        public static unsafe string HtmlDecode(string str, bool normalizeBlanks)
        {
            // A null or empty input returns an empty string instead of throwing.
            var l = str is not null ? str.Length : 0;
            if (l is 0) return "";
            var sb = new SB(l);
            fixed (char* p = str)
                HtmlDecode(p, l, sb, normalizeBlanks);
            return sb.String;
        }

        static System.Collections.Generic.Dictionary<string, string>? entities;

        /// <summary>
        /// Decodes the l chars at p into buf and returns the count written (never more than l):
        /// named entities of <see cref="EntitiesList"/> and numeric ones (`&amp;#65;`, `&amp;#x41;`)
        /// become their chars, anything else is copied as it is. With normalizeBlanks every run
        /// of blanks (NBSP included) becomes one space and the ends are trimmed.
        /// </summary>
        static unsafe int htmlDecode(char* p, int l, char* buf, bool normalizeBlanks)
        {
            if (entities == null)
            {
                var d = new System.Collections.Generic.Dictionary<string, string>(EntitiesList.Length);
                foreach (var e in EntitiesList)
                {
                    int m = e.IndexOf('-', 1);
                    d[e.Substring(m + 1)] = e.Substring(0, m);
                }
                entities = d;
            }
            int n = 0;
            for (int i = 0; i < l; i++)
            {
                char c = p[i];
                if (c == '&')
                {
                    int j = i + 1;
                    while (j < l && j - i <= 32 && p[j] != ';' && p[j] != '&') j++;
                    if (j < l && p[j] == ';' && j > i + 1)
                    {
                        string name = new string(p, i + 1, j - i - 1);
                        string? r = null;
                        if (name[0] == '#')
                        {
                            bool hex = name.Length > 1 && (name[1] == 'x' || name[1] == 'X');
                            int code;
                            if (int.TryParse(name.Substring(hex ? 2 : 1), hex ? System.Globalization.NumberStyles.AllowHexSpecifier : System.Globalization.NumberStyles.None,
                                             System.Globalization.CultureInfo.InvariantCulture, out code) && code >= 0 && code <= 0x10FFFF && (code < 0xD800 || code > 0xDFFF))
                                r = char.ConvertFromUtf32(code);
                        }
                        else entities.TryGetValue(name, out r);
                        if (r != null)
                        {
                            for (int k = 0; k < r.Length; k++) buf[n++] = r[k];
                            i = j;
                            continue;
                        }
                    }
                }
                buf[n++] = c;
            }
            if (normalizeBlanks) n = Texts.NormalizeBlanks(buf, buf, n, false, true, true, ' ');
            return n;
        }

        /// <summary>Decodes the l chars at p (see the string overloads) and appends them to dest.</summary>
        public static unsafe void HtmlDecode(char* p, int l, Chars dest, bool normalizeBlanks)
        {
            if (l <= 0) return;
            var buf = new char[l];
            fixed (char* b = buf) dest.Append(b, htmlDecode(p, l, b, normalizeBlanks));
        }

        /// <summary>Decodes the l chars at p (see the string overloads) and appends them to dest.</summary>
        public static unsafe void HtmlDecode(char* p, int l, SB dest, bool normalizeBlanks)
        {
            if (l <= 0) return;
            var buf = new char[l];
            fixed (char* b = buf) dest.Append(b, htmlDecode(p, l, b, normalizeBlanks));
        }

        /// <summary>Position of the first char at or after start that an attribute value must encode ('"', '&amp;', '&lt;'), or -1.</summary>
        static int IndexOfHtmlAttributeEncodingChars(string s, int start)
        {
            return s.IndexOfAny(attributeEncodingChars, start);
        }

        static readonly char[] attributeEncodingChars = { '"', '&', '<' };

        /// <summary>Transforms a `string` into a `HTML` compatible `string` that can be use as value of a `HTML` attribute.</summary>
        /// <param name="s">The `string` to convert.</param>
        /// <param name="nl2br">Replaces EOL (`\n`) `string` to an HTML line break.</param>
        public static string HtmlAttributeEncode(string s, bool nl2br)
        {
            // A null input comes back as null.
            if (s is null) return null!;
            var i = IndexOfHtmlAttributeEncodingChars(s, 0);
            // With nothing to encode, the input is returned as is. The only change is the nl2br
            // line breaks.
            if (i == -1)
            {
                if (nl2br) TxtComp.Replace(ref s, "\n", "\n<br />", Ordinal.Binary, false);
                return s;
            }
            // The capacity gives 20 characters of slack over the source, for the longer entity
            // forms.
            var bld = new SB(s.Length + 20);
            var l = s.Length;
            var i2 = 0;
            while (true)
            {
                // The unchanged run between the last encoded character and the current one is
                // copied first, then the entity is appended. Example: "a<b&c" becomes
                // "a&lt;b&amp;c".
                if (i > i2) bld.Append(s, i2, i - i2);
                switch (s[i])
                {
                    case '\"':
                        bld.Append("&quot;");
                        break;
                    case '&':
                        bld.Append("&amp;");
                        break;
                    case '<':
                        bld.Append("&lt;");
                        break;
                }
                // i2 marks where the next plain run starts. The loop stops at the end of s or when
                // no more characters need encoding.
                i2 = i + 1;
                if (i2 >= l) break;
                i = IndexOfHtmlAttributeEncodingChars(s, i2);
                if (i == -1) break;
            }
            // Any plain text after the last encoded character is appended.
            if (i2 < l) bld.Append(s, i2, l - i2);
            // Line breaks are added after encoding, so the inserted "<br />" tag is not itself
            // escaped. Each "\n" is kept, with the break tag after it.
            if (nl2br) bld.ReplaceAll("\n", "\n<br />");
            return bld.String;
        }


        /// <summary>
        /// Strips all tags not operating with encodings. (&amp;lt as '&lt;'). Sets a `rep` char to indicate where each tag was.
        /// This method is very simple and don't take care about `script` or `style` tags.</summary>
        /// <param name="po">The `char*` pointer to original buffer of length `l`.</param>
        /// <param name="l">The length of string `po`.</param>
        /// <param name="pd">The `char*` pointer to destination buffer with enough space to hold all data striped off.</param>
        /// <param name="rep">The character that will indicate where each tag was.</param>
        /// <returns>The number of characters written to `pd`.</returns>
        public static unsafe int SimpleStripTag(char* po, int l, char* pd, char rep)
        {
            int i;
            // Inputs shorter than 2 cannot hold a tag: one character is copied, zero writes
            // nothing, and a negative length throws.
            if (l < 2)
            {
                switch (l)
                {
                    case 1:
                        *pd = *po;
                        return 1;
                    case 0:
                        return 0;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(l), Errors.NEGATIVE);
                }
            }
            var tot = 0;
            int i2;
            do
            {
                // Each round finds the first '>' in the remaining text. When there is none, the
                // loop ends and the tail is copied below.
                if ((i = Mem.Comp.IndexOf(po, l, '>')) == -1) break;
                // The nearest '<' before that '>' opens the tag, so in "x<y<b>" only "<b>" is
                // replaced and "x<y" is kept as text.
                if ((i2 = Mem.Comp.LastIndexOf(po, i, '<')) == -1)
                {
                    // A '>' with no '<' before it is ordinary text, so everything up to and
                    // including it is copied.
                    General.Copy(po, pd, ++i);
                    tot += i;
                    pd += i;
                    po += i;
                }
                else
                {
                    // Text before '<' is copied, then one rep character takes the tag's place. The
                    // source skips past '>'. Example: "a<b>c" gives "a", rep, and then "c" from
                    // the tail, for a count of 3.
                    General.Copy(po, pd, i2);
                    pd[i2] = rep;
                    tot += ++i2;
                    pd += i2;
                    po += ++i;
                }
            } while ((l -= i) > 0);
            // Whatever remains after the last tag is copied, which is nothing when the loop
            // consumed everything. The return value counts every character written to pd.
            Mem.General.Copy(po, pd, l);
            return tot + l;
        }
    }
}
