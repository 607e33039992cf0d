/*
 * Converts integers, floats and raw byte ranges to text, either as strings of '0'/'1' characters
 * or as hexadecimal with an optional prefix. All bit formatting goes through the pointer overload
 * over a byte range, which calls the eight-character writer once per byte. The hex methods for
 * unsigned types each allocate a string sized for the widest result, write the prefix and the
 * digits through a fixed pointer, and then overwrite the stored length with the count actually
 * written. Signed overloads cast to the unsigned type of the same width and delegate, so negative
 * values print as their two's-complement bits.
 */
namespace LorviTro.Txt;

public static class NumToStr
{
    /// <summary>
    /// Writes exactly eight characters at p and reads only the low eight bits of i. When bigEndian
    /// is false, p[0] holds bit 0, so the least significant bit comes first. For example, i = 6
    /// gives "01100000" with bigEndian false and "00000110" with it true. The caller must supply
    /// room for eight chars.
    /// </summary>
    public unsafe static void BitsToString(char* p, int i, bool bigEndian)
    {
        if (!bigEndian)
        {
            if ((i & 1) != 0) *p = '1'; else *p = '0';
            if ((i & 2) != 0) *(p + 1) = '1'; else *(p + 1) = '0';
            if ((i & 4) != 0) *(p + 2) = '1'; else *(p + 2) = '0';
            if ((i & 8) != 0) *(p + 3) = '1'; else *(p + 3) = '0';
            if ((i & 16) != 0) *(p + 4) = '1'; else *(p + 4) = '0';
            if ((i & 32) != 0) *(p + 5) = '1'; else *(p + 5) = '0';
            if ((i & 64) != 0) *(p + 6) = '1'; else *(p + 6) = '0';
            if ((i & 128) != 0) *(p + 7) = '1'; else *(p + 7) = '0';
        }
        else
        {
            // big endian
            if ((i & 128) != 0) *p = '1'; else *p = '0';
            if ((i & 64) != 0) *(p + 1) = '1'; else *(p + 1) = '0';
            if ((i & 32) != 0) *(p + 2) = '1'; else *(p + 2) = '0';
            if ((i & 16) != 0) *(p + 3) = '1'; else *(p + 3) = '0';
            if ((i & 8) != 0) *(p + 4) = '1'; else *(p + 4) = '0';
            if ((i & 4) != 0) *(p + 5) = '1'; else *(p + 5) = '0';
            if ((i & 2) != 0) *(p + 6) = '1'; else *(p + 6) = '0';
            if ((i & 1) != 0) *(p + 7) = '1'; else *(p + 7) = '0';
        }
    }
    /// <summary>
    /// Allocates an eight-character string and fills it in place through a fixed pointer, so no
    /// intermediate buffer is used.
    /// </summary>
    public static unsafe string BitsToString(byte b, bool bigEndian)
    {
        string s = Mutables.Create(8);
        fixed (char* p = s)
        {
            BitsToString(p, b, bigEndian); return s;
        }
    }
    /// <summary>
    /// The cast keeps the bit pattern, so -1 becomes 255 and prints as "11111111".
    /// </summary>
    public static string BitsToString(sbyte b, bool bigEndian)
    {
        return BitsToString((byte)b, bigEndian);
    }
    /// <summary>
    /// The output length is 8 characters per byte, plus one space between bytes when spaces is set.
    /// For example, l = 3 with spaces gives 24 + 2 = 26 characters. The little-endian branch walks
    /// p[0] up to p[l-1]. The big-endian branch walks from p[l-1] down to p[0], with each byte's
    /// bits most significant first.
    /// </summary>
    public static unsafe string BitsToString(byte* p, int l, bool bigEndian, bool spaces)
    {
        // A zero or negative count returns Lit.Others.Empty without allocating or reading p.
        if (l < 1) return Lit.Others.Empty;
        int len;
        if (spaces)
        {
            // A single byte has no neighbour to separate from, so the space flag is cleared and
            // the length stays at 8.
            if (l == 1)
            {
                spaces = false;
                len = l * 8;
            }
            else len = l * 8 + l - 1;
        }
        else len = l * 8;
        string s = Mutables.Create(len);
        fixed (char* q = s)
        {
            char* r = q;
            if (!bigEndian)
            {
                // The break comes right after the last byte is written, so no separator is added
                // after it. The pointer advances past the 8 bits, and past the space when spaces
                // is set.
                for (int i = 0; ; )
                {
                    BitsToString(r, p[i], false);
                    if (++i == l) break;
                    if (!spaces) r += 8; else { r += 8; *r = ' '; r++; }
                }
            }
            else
            {
                while (true)
                {
                    // l is decremented before indexing, so the first read is p[l-1], and the loop
                    // stops once byte 0 has been written.
                    BitsToString(r, p[--l], true);
                    if (l == 0) break;
                    if (!spaces) r += 8; else { r += 8; *r = ' '; r++; }
                }
            }
        }
        return s;
    }
    /// <summary>
    /// arr.Length is read first, so a null array throws here before any pinning happens.
    /// </summary>
    public static unsafe string BitsToString(byte[] arr, bool bigEndian, bool spaces)
    {
        int l = arr.Length;
        if (l == 0) return Lit.Others.Empty;
        fixed (byte* p = arr)
        {
            return BitsToString(p, l, bigEndian, spaces);
        }
    }
    /// <summary>
    /// Passes the raw in-memory bytes of the local copy of n. On a little-endian machine, bigEndian
    /// true therefore yields the conventional most-significant-first reading; for example, 1 with
    /// spaces gives "00000000 00000001".
    /// </summary>
    public static unsafe string BitsToString(short n, bool bigEndian, bool spaces)
    {
        byte* pn = (byte*)(&n);
        return BitsToString(pn, 2, bigEndian, spaces);
    }
    public static unsafe string BitsToString(ushort n, bool bigEndian, bool spaces)
    {
        byte* pn = (byte*)(&n);
        return BitsToString(pn, 2, bigEndian, spaces);
    }
    public static unsafe string BitsToString(int n, bool bigEndian, bool spaces)
    {
        byte* pn = (byte*)(&n);
        return BitsToString(pn, 4, bigEndian, spaces);
    }
    public static unsafe string BitsToString(uint n, bool bigEndian, bool spaces)
    {
        byte* pn = (byte*)(&n);
        return BitsToString(pn, 4, bigEndian, spaces);
    }
    /// <summary>
    /// Formats the raw IEEE 754 bits of the float rather than its numeric value; for example, 1.0f
    /// is 0x3F800000, which gives "00111111100000000000000000000000" with bigEndian true on a
    /// little-endian machine.
    /// </summary>
    public static unsafe string BitsToString(float n, bool bigEndian, bool spaces)
    {
        byte* pn = (byte*)(&n);
        return BitsToString(pn, 4, bigEndian, spaces);
    }
    /// <summary>
    /// Same approach as the 4-byte overloads, but with all 8 bytes of the value.
    /// </summary>
    public static unsafe string BitsToString(long n, bool bigEndian, bool spaces)
    {
        byte* pn = (byte*)(&n);
        return BitsToString(pn, 8, bigEndian, spaces);
    }
    public static unsafe string BitsToString(ulong n, bool bigEndian, bool spaces)
    {
        byte* pn = (byte*)(&n);
        return BitsToString(pn, 8, bigEndian, spaces);
    }
    public static unsafe string BitsToString(double n, bool bigEndian, bool spaces)
    {
        byte* pn = (byte*)(&n);
        return BitsToString(pn, 8, bigEndian, spaces);
    }
    /// <summary>
    /// Zero is answered from constant strings because, with trim on, the digit loop would skip both
    /// zero nibbles and write no digit at all. With trim on, leading zero nibbles are dropped; for
    /// example, 0x0A with Prefix0x gives "0xA", and with trim off it gives "0x0A". Any prefix value
    /// other than the three named ones writes no prefix.
    /// </summary>
    public static unsafe string HexToString(byte n, HexPrefix prefix, bool trim, bool lower)
    {
        if (n == 0) switch (prefix)
            {
                case HexPrefix.PrefixX: return trim ? "x0" : "x00";
                case HexPrefix.Prefix0x: return trim ? "0x0" : "0x00";
                case HexPrefix.PrefixU: return trim ? "u0" : "u00";
                default: return trim ? "0" : "00";
            }

        // The capacity is the worst case: a two-character prefix plus two digits for Prefix0x,
        // otherwise at most one prefix character plus two digits. An unprefixed result leaves one
        // slot unused until the length is shrunk.
        string s = Mutables.Create((prefix == HexPrefix.Prefix0x) ? 4 : 3);
        fixed (char* p = s)
        {
            int n2;
            switch (prefix)
            {
                case HexPrefix.Prefix0x: *p = '0'; *(p + 1) = 'x'; n2 = 2; break;
                case HexPrefix.PrefixX: *p = 'x'; n2 = 1; break;
                case HexPrefix.PrefixU: *p = 'u'; n2 = 1; break;
                default: n2 = 0; break;
            }
            // This runs exactly twice, first with b true for the high nibble and then with b false
            // for the low nibble. b2 records whether a nonzero digit has been written yet.
            for (bool b = true, b2 = false; ; b = false)
            {
                switch (b ? n >> 4 : n & 0b00001111)
                {
                    case 0:
                        // A zero nibble is written only after a nonzero digit has been seen, or
                        // when trimming is off. This keeps inner zeros such as the one in 0x10,
                        // which prints as "10".
                        if (b2 || !trim) *(p + n2++) = '0';
                        break;
                    case 1:
                        *(p + n2++) = '1'; b2 = true; break;
                    case 2:
                        *(p + n2++) = '2'; b2 = true; break;
                    case 3:
                        *(p + n2++) = '3'; b2 = true; break;
                    case 4:
                        *(p + n2++) = '4'; b2 = true; break;
                    case 5:
                        *(p + n2++) = '5'; b2 = true; break;
                    case 6:
                        *(p + n2++) = '6'; b2 = true; break;
                    case 7:
                        *(p + n2++) = '7'; b2 = true; break;
                    case 8:
                        *(p + n2++) = '8'; b2 = true; break;
                    case 9:
                        *(p + n2++) = '9'; b2 = true; break;
                    case 10:
                        *(p + n2++) = lower ? 'a' : 'A'; b2 = true; break;
                    case 11:
                        *(p + n2++) = lower ? 'b' : 'B'; b2 = true; break;
                    case 12:
                        *(p + n2++) = lower ? 'c' : 'C'; b2 = true; break;
                    case 13:
                        *(p + n2++) = lower ? 'd' : 'D'; b2 = true; break;
                    case 14:
                        *(p + n2++) = lower ? 'e' : 'E'; b2 = true; break;
                    case 15:
                        *(p + n2++) = lower ? 'f' : 'F'; b2 = true; break;
                }
                // The loop exits after the low-nibble pass; it only continues after the first
                // pass.
                if (!b) break;
            }
            // shrink the string to the number of characters written
            *((int*)p - 1) = n2;
            // In the runtime's string layout, the int just before the first character is the
            // length, so after that write the returned string reports only n2 characters.
            return s;
        }
    }

    /// <summary>
    /// Works like the byte version, but covers two bytes, so up to four digits follow the prefix.
    /// </summary>
    public static unsafe string HexToString(ushort n, HexPrefix prefix, bool trim, bool lower)
    {
        if (n == 0) switch (prefix)
            {
                case HexPrefix.PrefixX: return trim ? "x0" : "x0000";
                case HexPrefix.Prefix0x: return trim ? "0x0" : "0x0000";
                case HexPrefix.PrefixU: return trim ? "u0" : "u0000";
                default: return trim ? "0" : "0000";
            }

        // Reads the value's own bytes. Indexing from the highest address down puts the most
        // significant byte first on a little-endian machine.
        byte* pn = (byte*)(&n);
        // The worst case is a prefix plus four digits: 6 characters for Prefix0x, otherwise 5.
        string s = Mutables.Create((prefix == HexPrefix.Prefix0x) ? 6 : 5);
        fixed (char* p = s)
        {
            int n2;
            switch (prefix)
            {
                case HexPrefix.Prefix0x: *p = '0'; *(p + 1) = 'x'; n2 = 2; break;
                case HexPrefix.PrefixX: *p = 'x'; n2 = 1; break;
                case HexPrefix.PrefixU: *p = 'u'; n2 = 1; break;
                default: n2 = 0; break;
            }
            // The outer loop walks byte index i from 1 down to 0. b2 lives outside the nibble
            // loop, so once a nonzero digit appears, zeros in later bytes are kept. For example,
            // 0x0100 with trim gives "100": the high zero nibble is skipped, then "1", then both
            // zeros of the low byte.
            for (int i = 1, b2 = 0; ; i--)
            {
                for (bool b = true; ; b = false)
                {
                    switch (b ? pn[i] >> 4 : pn[i] & 0b00001111)
                    {
                        case 0:
                            if (b2 != 0 || !trim) *(p + n2++) = '0';
                            break;
                        case 1:
                            *(p + n2++) = '1'; b2 = 1; break;
                        case 2:
                            *(p + n2++) = '2'; b2 = 1; break;
                        case 3:
                            *(p + n2++) = '3'; b2 = 1; break;
                        case 4:
                            *(p + n2++) = '4'; b2 = 1; break;
                        case 5:
                            *(p + n2++) = '5'; b2 = 1; break;
                        case 6:
                            *(p + n2++) = '6'; b2 = 1; break;
                        case 7:
                            *(p + n2++) = '7'; b2 = 1; break;
                        case 8:
                            *(p + n2++) = '8'; b2 = 1; break;
                        case 9:
                            *(p + n2++) = '9'; b2 = 1; break;
                        case 10:
                            *(p + n2++) = lower ? 'a' : 'A'; b2 = 1; break;
                        case 11:
                            *(p + n2++) = lower ? 'b' : 'B'; b2 = 1; break;
                        case 12:
                            *(p + n2++) = lower ? 'c' : 'C'; b2 = 1; break;
                        case 13:
                            *(p + n2++) = lower ? 'd' : 'D'; b2 = 1; break;
                        case 14:
                            *(p + n2++) = lower ? 'e' : 'E'; b2 = 1; break;
                        case 15:
                            *(p + n2++) = lower ? 'f' : 'F'; b2 = 1; break;
                    }
                    if (!b) break;
                }
                // Stops after byte 0 has given both of its nibbles.
                if (i == 0) break;
            }
            // shrink the string to the number of characters written
            *((int*)p - 1) = n2;
            return s;
        }
    }

    /// <summary>
    /// Same scheme over four bytes, with up to eight digits; for example, 255 with trim and PrefixX
    /// gives "xff" when lower is set.
    /// </summary>
    public static unsafe string HexToString(uint n, HexPrefix prefix, bool trim, bool lower)
    {
        if (n == 0) switch (prefix)
            {
                case HexPrefix.PrefixX: return trim ? "x0" : "x00000000";
                case HexPrefix.Prefix0x: return trim ? "0x0" : "0x00000000";
                case HexPrefix.PrefixU: return trim ? "u0" : "u00000000";
                default: return trim ? "0" : "00000000";
            }

        byte* pn = (byte*)(&n);
        // A prefix of up to two characters plus eight digits gives 10 for Prefix0x, otherwise 9.
        string s = Mutables.Create((prefix == HexPrefix.Prefix0x) ? 10 : 9);
        fixed (char* p = s)
        {
            int n2;
            switch (prefix)
            {
                case HexPrefix.Prefix0x: *p = '0'; *(p + 1) = 'x'; n2 = 2; break;
                case HexPrefix.PrefixX: *p = 'x'; n2 = 1; break;
                case HexPrefix.PrefixU: *p = 'u'; n2 = 1; break;
                default: n2 = 0; break;
            }
            // Starts at byte 3, which on a little-endian machine holds the most significant byte,
            // and works down to byte 0.
            for (int i = 3, b2 = 0; ; i--)
            {
                for (bool b = true; ; b = false)
                {
                    switch (b ? pn[i] >> 4 : pn[i] & 0b00001111)
                    {
                        case 0:
                            if (b2 != 0 || !trim) *(p + n2++) = '0';
                            break;
                        case 1:
                            *(p + n2++) = '1'; b2 = 1; break;
                        case 2:
                            *(p + n2++) = '2'; b2 = 1; break;
                        case 3:
                            *(p + n2++) = '3'; b2 = 1; break;
                        case 4:
                            *(p + n2++) = '4'; b2 = 1; break;
                        case 5:
                            *(p + n2++) = '5'; b2 = 1; break;
                        case 6:
                            *(p + n2++) = '6'; b2 = 1; break;
                        case 7:
                            *(p + n2++) = '7'; b2 = 1; break;
                        case 8:
                            *(p + n2++) = '8'; b2 = 1; break;
                        case 9:
                            *(p + n2++) = '9'; b2 = 1; break;
                        case 10:
                            *(p + n2++) = lower ? 'a' : 'A'; b2 = 1; break;
                        case 11:
                            *(p + n2++) = lower ? 'b' : 'B'; b2 = 1; break;
                        case 12:
                            *(p + n2++) = lower ? 'c' : 'C'; b2 = 1; break;
                        case 13:
                            *(p + n2++) = lower ? 'd' : 'D'; b2 = 1; break;
                        case 14:
                            *(p + n2++) = lower ? 'e' : 'E'; b2 = 1; break;
                        case 15:
                            *(p + n2++) = lower ? 'f' : 'F'; b2 = 1; break;
                    }
                    if (!b) break;
                }
                if (i == 0) break;
            }
            // shrink the string to the number of characters written
            *((int*)p - 1) = n2;
            return s;
        }
    }
    /// <summary>
    /// Same scheme over eight bytes, with up to sixteen digits after the prefix.
    /// </summary>
    public static unsafe string HexToString(ulong n, HexPrefix prefix, bool trim, bool lower)
    {
        if (n == 0) switch (prefix)
            {
                case HexPrefix.PrefixX: return trim ? "x0" : "x0000000000000000";
                case HexPrefix.Prefix0x: return trim ? "0x0" : "0x0000000000000000";
                case HexPrefix.PrefixU: return trim ? "u0" : "u0000000000000000";
                default: return trim ? "0" : "0000000000000000";
            }

        byte* pn = (byte*)(&n);
        // The worst case is a prefix plus sixteen digits: 18 for Prefix0x, otherwise 17.
        string s = Mutables.Create((prefix == HexPrefix.Prefix0x) ? 18 : 17);
        fixed (char* p = s)
        {
            int n2;
            switch (prefix)
            {
                case HexPrefix.Prefix0x: *p = '0'; *(p + 1) = 'x'; n2 = 2; break;
                case HexPrefix.PrefixX: *p = 'x'; n2 = 1; break;
                case HexPrefix.PrefixU: *p = 'u'; n2 = 1; break;
                default: n2 = 0; break;
            }
            // Walks bytes 7 down to 0, high nibble before low, so digits come out in
            // most-significant-first order.
            for (int i = 7, b2 = 0; ; i--)
            {
                for (bool b = true; ; b = false)
                {
                    switch (b ? pn[i] >> 4 : pn[i] & 0b00001111)
                    {
                        case 0:
                            if (b2 != 0 || !trim) *(p + n2++) = '0';
                            break;
                        case 1:
                            *(p + n2++) = '1'; b2 = 1; break;
                        case 2:
                            *(p + n2++) = '2'; b2 = 1; break;
                        case 3:
                            *(p + n2++) = '3'; b2 = 1; break;
                        case 4:
                            *(p + n2++) = '4'; b2 = 1; break;
                        case 5:
                            *(p + n2++) = '5'; b2 = 1; break;
                        case 6:
                            *(p + n2++) = '6'; b2 = 1; break;
                        case 7:
                            *(p + n2++) = '7'; b2 = 1; break;
                        case 8:
                            *(p + n2++) = '8'; b2 = 1; break;
                        case 9:
                            *(p + n2++) = '9'; b2 = 1; break;
                        case 10:
                            *(p + n2++) = lower ? 'a' : 'A'; b2 = 1; break;
                        case 11:
                            *(p + n2++) = lower ? 'b' : 'B'; b2 = 1; break;
                        case 12:
                            *(p + n2++) = lower ? 'c' : 'C'; b2 = 1; break;
                        case 13:
                            *(p + n2++) = lower ? 'd' : 'D'; b2 = 1; break;
                        case 14:
                            *(p + n2++) = lower ? 'e' : 'E'; b2 = 1; break;
                        case 15:
                            *(p + n2++) = lower ? 'f' : 'F'; b2 = 1; break;
                    }
                    if (!b) break;
                }
                if (i == 0) break;
            }
            // shrink the string to the number of characters written
            *((int*)p - 1) = n2;
            return s;
        }
    }
    /// <summary>
    /// The cast keeps the two's-complement bits, so -1 prints as "FF" with no prefix and upper
    /// case.
    /// </summary>
    public static string HexToString(sbyte n, HexPrefix prefix, bool trim, bool lower)
    {
        return HexToString((byte)n, prefix, trim, lower);
    }
    public static string HexToString(short n, HexPrefix prefix, bool trim, bool lower)
    {
        return HexToString((ushort)n, prefix, trim, lower);
    }
    /// <summary>
    /// Negative values print in full; for example, -1 becomes 0xFFFFFFFF as a uint and prints as
    /// "FFFFFFFF" even with trim on, since no nibble is zero.
    /// </summary>
    public static string HexToString(int n, HexPrefix prefix, bool trim, bool lower)
    {
        return HexToString((uint)n, prefix, trim, lower);
    }
    public static string HexToString(long n, HexPrefix prefix, bool trim, bool lower)
    {
        return HexToString((ulong)n, prefix, trim, lower);
    }
}
