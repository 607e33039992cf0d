/*
 * Finds the position of the first or last non-zero element in an unmanaged buffer of bytes, 16-bit
 * or 32-bit values, given a start pointer and an element count, and returns a zero-based index or
 * -1. Each forward scan walks blocks of sixteen elements, then settles the leftover count by its
 * 8, 4, 2 and 1 bits. Each backward scan first uses a switch to consume the leftover count from
 * the tail, which leaves a whole number of blocks, and then walks those blocks toward the start.
 * Narrow elements are tested in pairs or quads through wider integer reads, and only a non-zero
 * wide read is split to find the exact element. The methods share no state and can be called in
 * any order.
 */
namespace LorviTro.Mem
{
    /// <summary>
    /// Holds only static scan methods over raw pointers. Every read goes straight through the
    /// pointer, so callers must keep the memory fixed and readable for the whole count they pass
    /// in.
    /// </summary>
    public static partial class Comp
    {
        /// <summary>
        /// Returns the index of the last non-zero byte among the l bytes starting at p, or -1 when
        /// all are zero or l is below one. Bytes are tested four at a time through int reads, then
        /// halved through a short read, then singly, so a hit is located with at most two further
        /// reads.
        /// </summary>
        public static unsafe int LastIndexOfNoZero(byte* p, int l)
        {
            // Counts of zero, one or below zero never reach the block code. p is dereferenced only
            // when l is exactly 1, so an empty or negative count returns -1 without touching
            // memory.
            if (l < 2)
            {
                if (l == 1 && *p != 0)
                    return 0;
                return -1;
            }
            // The low four bits give how many trailing bytes sit outside whole 16-byte blocks.
            // Each case checks those bytes from the end backward, leaves p just past the last
            // unchecked byte and lowers l to a multiple of 16, which the loop below needs. For l =
            // 21, case 5 checks byte 20 and then bytes 16 to 19, leaving l = 16 with p at offset
            // 16.
            switch (l & 15)
            {
                // There is no tail here: l is already a positive multiple of 16, because counts
                // below 2 returned above, so p only moves to the end.
                case 0:
                    p += l;
                    break;
                // In this case l is at least 17, so after dropping the last byte l stays a
                // non-zero multiple of 16 and no empty check is needed.
                case 1:
                    byte* p1 = p + (l = l - 1);
                    p = p1;
                    if (*(p1) != 0)
                        return l;
                    break;
                // The short read covers the final two bytes. The higher-addressed byte is tested
                // first so that the later index wins.
                case 2:
                    byte* p2 = p + (l = l - 2);
                    p = p2;
                    if (*(short*)(p2) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l + 1;
                        return l;
                    }
                    // Only an original count of exactly 2 reaches zero here; larger counts ending
                    // in 2 still hold at least one full block.
                    if (l == 0)
                        return -1;
                    break;
                // Odd tails peel off the single last byte first, then step down through a short
                // and, for longer tails, int reads, with each step moving p down by the width it
                // just tested. The returns are written relative to l after its first decrement, so
                // l - 1 and l - 2 name the two bytes under the short read.
                case 3:
                    byte* p31 = p + (l = l - 1);
                    p = p31;
                    if (*(p31) != 0)
                        return l;
                    byte* p32 = p - 2;
                    p = p32;
                    if (*(short*)(p32) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 1;
                        return l - 2;
                    }
                    // l is reduced only after the reads, which keeps it matching the offsets used
                    // in the returns above. Reaching zero means the whole buffer was the tail and
                    // every byte was zero.
                    if ((l = l - 2) == 0)
                        return -1;
                    break;
                // The four trailing bytes are read as one int. When that int is non-zero, the
                // short at p + 2 decides whether the hit lies in the upper pair, and a single byte
                // test then picks the exact index.
                case 4:
                    byte* p4 = p + (l = l - 4);
                    p = p4;
                    if (*(int*)(p4) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l + 3;
                            return l + 2;
                        }
                        if (*(p + 1) != 0)
                            return l + 1;
                        return l;
                    }
                    if (l == 0)
                        return -1;
                    break;
                // Case 5 pairs the lone last byte with one int read below it. With l = 5, byte 4
                // is tested first, then bytes 0 to 3 at p - 4. Because l is 4 at that point, the
                // returns l - 1 to l - 4 map to indexes 3 down to 0.
                case 5:
                    byte* p51 = p + (l = l - 1);
                    p = p51;
                    if (*(p51) != 0)
                        return l;
                    byte* p52 = p - 4;
                    p = p52;
                    if (*(int*)(p52) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 1;
                            return l - 2;
                        }
                        if (*(p + 1) != 0)
                            return l - 3;
                        return l - 4;
                    }
                    if ((l = l - 4) == 0)
                        return -1;
                    break;
                // Here l first drops by 2 for the short read, so the later int returns use offsets
                // one step lower than in the odd cases, which dropped l by 1.
                case 6:
                    byte* p61 = p + (l = l - 2);
                    p = p61;
                    if (*(short*)(p61) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l + 1;
                        return l;
                    }
                    byte* p62 = p - 4;
                    p = p62;
                    if (*(int*)(p62) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 1;
                            return l - 2;
                        }
                        if (*(p + 1) != 0)
                            return l - 3;
                        return l - 4;
                    }
                    if ((l = l - 4) == 0)
                        return -1;
                    break;
                // Seven trailing bytes are covered by one byte read, one short read and one int
                // read, in falling address order, before l is cut by the remaining 6.
                case 7:
                    byte* p71 = p + (l = l - 1);
                    p = p71;
                    if (*(p71) != 0)
                        return l;
                    byte* p72 = p - 2;
                    p = p72;
                    if (*(short*)(p72) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 1;
                        return l - 2;
                    }
                    byte* p73 = p - 4;
                    p = p73;
                    if (*(int*)(p73) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 3;
                            return l - 4;
                        }
                        if (*(p + 1) != 0)
                            return l - 5;
                        return l - 6;
                    }
                    if ((l = l - 6) == 0)
                        return -1;
                    break;
                // Eight trailing bytes take two int reads. l is reduced by 4 up front, and by 4
                // more only when both reads are zero.
                case 8:
                    byte* p8 = p + (l = l - 4);
                    p = p8;
                    if (*(int*)(p8) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l + 3;
                            return l + 2;
                        }
                        if (*(p + 1) != 0)
                            return l + 1;
                        return l;
                    }
                    byte* p82 = p - 4;
                    p = p82;
                    if (*(int*)(p82) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 1;
                            return l - 2;
                        }
                        if (*(p + 1) != 0)
                            return l - 3;
                        return l - 4;
                    }
                    if ((l = l - 4) == 0)
                        return -1;
                    break;
                // From nine trailing bytes on, one more int read is added for each further four
                // bytes, and the return offsets grow by four each time. Each remainder follows the
                // same pattern as the shorter cases.
                case 9:
                    byte* p91 = p + (l = l - 1);
                    p = p91;
                    if (*(p91) != 0)
                        return l;
                    byte* p92 = p - 4;
                    p = p92;
                    if (*(int*)(p92) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 1;
                            return l - 2;
                        }
                        if (*(p + 1) != 0)
                            return l - 3;
                        return l - 4;
                    }
                    byte* p93 = p - 4;
                    p = p93;
                    if (*(int*)(p93) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 5;
                            return l - 6;
                        }
                        if (*(p + 1) != 0)
                            return l - 7;
                        return l - 8;
                    }
                    if ((l = l - 8) == 0)
                        return -1;
                    break;
                // Ten trailing bytes take one short read, then two int reads, leaving l reduced by
                // 8 more after the first decrement.
                case 10:
                    byte* p101 = p + (l = l - 2);
                    p = p101;
                    if (*(short*)(p101) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l + 1;
                        return l;
                    }
                    byte* p102 = p - 4;
                    p = p102;
                    if (*(int*)(p102) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 1;
                            return l - 2;
                        }
                        if (*(p + 1) != 0)
                            return l - 3;
                        return l - 4;
                    }
                    byte* p103 = p - 4;
                    p = p103;
                    if (*(int*)(p103) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 5;
                            return l - 6;
                        }
                        if (*(p + 1) != 0)
                            return l - 7;
                        return l - 8;
                    }
                    if ((l = l - 8) == 0)
                        return -1;
                    break;
                // Eleven trailing bytes take one byte read, one short read and two int reads,
                // leaving l cut by 10 after the first decrement.
                case 11:
                    byte* p111 = p + (l = l - 1);
                    p = p111;
                    if (*(p111) != 0)
                        return l;
                    byte* p112 = p - 2;
                    p = p112;
                    if (*(short*)(p112) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 1;
                        return l - 2;
                    }
                    byte* p113 = p - 4;
                    p = p113;
                    if (*(int*)(p113) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 3;
                            return l - 4;
                        }
                        if (*(p + 1) != 0)
                            return l - 5;
                        return l - 6;
                    }
                    byte* p114 = p - 4;
                    p = p114;
                    if (*(int*)(p114) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 7;
                            return l - 8;
                        }
                        if (*(p + 1) != 0)
                            return l - 9;
                        return l - 10;
                    }
                    if ((l = l - 10) == 0)
                        return -1;
                    break;
                // Twelve trailing bytes are three int reads, with no single-byte or short step
                // before them.
                case 12:
                    byte* p121 = p + (l = l - 4);
                    p = p121;
                    if (*(int*)(p121) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l + 3;
                            return l + 2;
                        }
                        if (*(p + 1) != 0)
                            return l + 1;
                        return l;
                    }
                    byte* p122 = p - 4;
                    p = p122;
                    if (*(int*)(p122) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 1;
                            return l - 2;
                        }
                        if (*(p + 1) != 0)
                            return l - 3;
                        return l - 4;
                    }
                    byte* p123 = p - 4;
                    p = p123;
                    if (*(int*)(p123) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 5;
                            return l - 6;
                        }
                        if (*(p + 1) != 0)
                            return l - 7;
                        return l - 8;
                    }
                    if ((l = l - 8) == 0)
                        return -1;
                    break;
                // Thirteen trailing bytes take the last byte on its own, then three int reads
                // below it.
                case 13:
                    byte* p131 = p + (l = l - 1);
                    p = p131;
                    if (*(p131) != 0)
                        return l;
                    byte* p132 = p - 4;
                    p = p132;
                    if (*(int*)(p132) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 1;
                            return l - 2;
                        }
                        if (*(p + 1) != 0)
                            return l - 3;
                        return l - 4;
                    }
                    byte* p133 = p - 4;
                    p = p133;
                    if (*(int*)(p133) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 5;
                            return l - 6;
                        }
                        if (*(p + 1) != 0)
                            return l - 7;
                        return l - 8;
                    }
                    byte* p134 = p - 4;
                    p = p134;
                    if (*(int*)(p134) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 9;
                            return l - 10;
                        }
                        if (*(p + 1) != 0)
                            return l - 11;
                        return l - 12;
                    }
                    if ((l = l - 12) == 0)
                        return -1;
                    break;
                // Fourteen trailing bytes take one short read, then three int reads, leaving l cut
                // by 12 after the first decrement.
                case 14:
                    byte* p141 = p + (l = l - 2);
                    p = p141;
                    if (*(short*)(p141) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l + 1;
                        return l;
                    }
                    byte* p142 = p - 4;
                    p = p142;
                    if (*(int*)(p142) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 1;
                            return l - 2;
                        }
                        if (*(p + 1) != 0)
                            return l - 3;
                        return l - 4;
                    }
                    byte* p143 = p - 4;
                    p = p143;
                    if (*(int*)(p143) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 5;
                            return l - 6;
                        }
                        if (*(p + 1) != 0)
                            return l - 7;
                        return l - 8;
                    }
                    byte* p144 = p - 4;
                    p = p144;
                    if (*(int*)(p144) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 9;
                            return l - 10;
                        }
                        if (*(p + 1) != 0)
                            return l - 11;
                        return l - 12;
                    }
                    if ((l = l - 12) == 0)
                        return -1;
                    break;
                // Fifteen is the longest tail: one byte read, one short read and three int reads,
                // after which l drops by the remaining 14 to leave a multiple of 16.
                case 15:
                    byte* p151 = p + (l = l - 1);
                    p = p151;
                    if (*(p151) != 0)
                        return l;
                    byte* p152 = p - 2;
                    p = p152;
                    if (*(short*)(p152) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 1;
                        return l - 2;
                    }
                    byte* p153 = p - 4;
                    p = p153;
                    if (*(int*)(p153) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 3;
                            return l - 4;
                        }
                        if (*(p + 1) != 0)
                            return l - 5;
                        return l - 6;
                    }
                    byte* p154 = p - 4;
                    p = p154;
                    if (*(int*)(p154) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 7;
                            return l - 8;
                        }
                        if (*(p + 1) != 0)
                            return l - 9;
                        return l - 10;
                    }
                    byte* p155 = p - 4;
                    p = p155;
                    if (*(int*)(p155) != 0)
                    {
                        if (*(short*)(p + 2) != 0)
                        {
                            if (*(p + 3) != 0)
                                return l - 11;
                            return l - 12;
                        }
                        if (*(p + 1) != 0)
                            return l - 13;
                        return l - 14;
                    }
                    // A zero count here means the buffer held only 15 bytes and all of them were
                    // zero.
                    if ((l = l - 14) == 0)
                        return -1;
                    break;
            }

            // Each pass checks the 16 bytes just below p, starting from the highest int, so the
            // first hit found is the last non-zero byte. The loop ends only by returning: l is a
            // positive multiple of 16 on entry and is tested for zero before p moves down.
            for (;;)
            {
                // Within a non-zero int, the short at p - 2 decides between the upper and lower
                // pair, and one byte test then settles the index. l - 1 is the byte just below p.
                if (*(int*)(p - 4) != 0)
                {
                    if (*(short*)(p - 2) != 0)
                    {
                        if (*(p - 1) != 0)
                            return l - 1;
                        return l - 2;
                    }
                    // The int was non-zero but its upper short was zero, so the hit is in the
                    // lower two bytes; the higher of them, p - 3, is tested first.
                    if (*(p - 3) != 0)
                        return l - 3;
                    return l - 4;
                }
                if (*(int*)(p - 8) != 0)
                {
                    if (*(short*)(p - 6) != 0)
                    {
                        if (*(p - 5) != 0)
                            return l - 5;
                        return l - 6;
                    }
                    if (*(p - 7) != 0)
                        return l - 7;
                    return l - 8;
                }
                if (*(int*)(p - 12) != 0)
                {
                    if (*(short*)(p - 10) != 0)
                    {
                        if (*(p - 9) != 0)
                            return l - 9;
                        return l - 10;
                    }
                    if (*(p - 11) != 0)
                        return l - 11;
                    return l - 12;
                }
                if (*(int*)(p - 16) != 0)
                {
                    if (*(short*)(p - 14) != 0)
                    {
                        if (*(p - 13) != 0)
                            return l - 13;
                        return l - 14;
                    }
                    if (*(p - 15) != 0)
                        return l - 15;
                    return l - 16;
                }
                // l counts the bytes still unchecked below p, so once it reaches zero every byte
                // was zero. For l = 32, the first pass covers indexes 31 down to 16 and the second
                // covers 15 down to 0.
                if ((l -= 16) == 0)
                    return -1;
                // p moves only after the zero test, so it never steps below the start of the
                // buffer.
                p -= 16;
            }
        }

        /// <summary>
        /// Returns the index of the first non-zero 16-bit value among the l values at p, or -1.
        /// Pairs of values are tested at once through int reads, and a non-zero pair is split by
        /// testing its first value.
        /// </summary>
        public static unsafe int IndexOfNoZero(short* p, int l)
        {
            // Counts below 2 return early, and p is read only when l is 1.
            if (l < 2)
            {
                if (l == 1 && *p != 0)
                    return 0;
                return -1;
            }
            // lt keeps the original count, so as l shrinks, lt - l is always the index of the
            // element p points at.
            int lt = l;
            // Whole blocks of 16 values are scanned while more than 15 remain, which leaves l
            // between 0 and 15 for the tail steps. For l = 40, two passes cover indexes 0 to 31
            // and l falls to 8.
            if (l > 15)
            {
                do
                {
                    // A non-zero int means at least one of its two values is non-zero. If the
                    // first is zero the second must be the hit, so it is returned without another
                    // read.
                    if (*(int*)p != 0)
                    {
                        if (*(p) != 0)
                            return lt - l;
                        return lt- l + 1;
                    }
                    if (*(int*)(p + 2) != 0)
                    {
                        if (*(p + 2) != 0)
                            return lt - l + 2;
                        return lt - l + 3;
                    }
                    if (*(int*)(p + 4) != 0)
                    {
                        if (*(p + 4) != 0)
                            return lt - l + 4;
                        return lt - l + 5;
                    }
                    if (*(int*)(p + 6) != 0)
                    {
                        if (*(p + 6) != 0)
                            return lt - l + 6;
                        return lt - l + 7;
                    }
                    if (*(int*)(p + 8) != 0)
                    {
                        if (*(p + 8) != 0)
                            return lt - l + 8;
                        return lt - l + 9;
                    }
                    if (*(int*)(p + 10) != 0)
                    {
                        if (*(p + 10) != 0)
                            return lt - l + 10;
                        return lt - l + 11;
                    }
                    if (*(int*)(p + 12) != 0)
                    {
                        if (*(p + 12) != 0)
                            return lt - l + 12;
                        return lt - l + 13;
                    }
                    if (*(int*)(p + 14) != 0)
                    {
                        if (*(p + 14) != 0)
                            return lt - l + 14;
                        return lt - l + 15;
                    }
                    // p advances by one block before the count test, which keeps lt - l equal to
                    // p's index for the next pass.
                    p += 16;
                }
                while ((l -= 16) > 15);
            }

            // Zero here means the count was an exact multiple of 16 and every value was zero.
            if (l == 0)
                return -1;

            // The tail is consumed by the binary digits of l, largest first, so steps of 8, 4, 2
            // and 1 cover any count from 1 to 15 in order of rising index. For l = 13, the 8-step
            // covers indexes 0 to 7, the 4-step covers 8 to 11, and the last value is 12.
            if ((l & 8) != 0)
            {
                if (*(int*)p != 0)
                {
                    if (*(p) != 0)
                        return lt - l;
                    return lt - l + 1;
                }
                if (*(int*)(p + 2) != 0)
                {
                    if (*(p + 2) != 0)
                        return lt - l + 2;
                    return lt - l + 3;
                }
                if (*(int*)(p + 4) != 0)
                {
                    if (*(p + 4) != 0)
                        return lt - l + 4;
                    return lt - l + 5;
                }
                if (*(int*)(p + 6) != 0)
                {
                    if (*(p + 6) != 0)
                        return lt - l + 6;
                    return lt - l + 7;
                }
                // p and l move together, so lt - l still gives the current index for the next
                // step.
                p += 8;
                l -= 8;
            }
            if ((l & 4) != 0)
            {
                if (*(int*)p != 0)
                {
                    if (*(p) != 0)
                        return lt - l;
                    return lt - l + 1;
                }
                if (*(int*)(p + 2) != 0)
                {
                    if (*(p + 2) != 0)
                        return lt - l + 2;
                    return lt - l + 3;
                }
                p += 4;
                l -= 4;
            }
            // The final pair is one int read; after it, l is 0 or 1.
            if ((l & 2) != 0)
            {
                if (*(int*)p != 0)
                {
                    if (*(p) != 0)
                        return lt - l;
                    return lt- l + 1;
                }
                p += 2;
                l -= 2;
            }

            // When one value remains it is the last in the buffer, so its index is always lt - 1.
            return (l == 1 && *p != 0) ? lt - 1 : -1;
        }

        /// <summary>
        /// Returns the index of the last non-zero 16-bit value among the l values at p, or -1. A
        /// switch first handles the tail beyond whole blocks of eight, working from the end, then
        /// the blocks are scanned downward two values per int read.
        /// </summary>
        public static unsafe int LastIndexOfNoZero(short* p, int l)
        {
            if (l < 2)
            {
                if (l == 1 && *p != 0)
                    return 0;
                return -1;
            }
            // The low three bits give the tail length. Each case tests the tail from the highest
            // index down, leaves p just past the remaining values and lowers l to a multiple of 8.
            // For l = 13, case 5 tests index 12, then 10 and 11, then 8 and 9, leaving l = 8.
            switch (l & 7)
            {
                // l is already a positive multiple of 8 here, so p just moves to the end.
                case 0:
                    p += l;
                    break;
                // The count is at least 9 in this case, so l stays positive after the single value
                // is dropped.
                case 1:
                    short* p1 = p + (l = l - 1);
                    p = p1;
                    if (*(p1) != 0)
                        return l;
                    break;
                // The second value of the pair has the higher index, so it is tested first. A
                // count of exactly 2 ends here with -1.
                case 2:
                    short* p2 = p + (l = l - 2);
                    p = p2;
                    if (*(int*)(p2) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l + 1;
                        return l;
                    }
                    if (l == 0)
                        return -1;
                    break;
                case 3:
                    short* p31 = p + (l = l - 1);
                    p = p31;
                    if (*(p31) != 0)
                        return l;
                    short* p32 = p - 2;
                    p = p32;
                    if (*(int*)(p32) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 1;
                        return l - 2;
                    }
                    if ((l = l - 2) == 0)
                        return -1;
                    break;
                // Two int reads cover four values. l is lowered by 2 before the first read and by
                // 2 more after the second, and the returns l - 1 and l - 2 refer to the lower
                // pair.
                case 4:
                    short* p4 = p + (l = l - 2);
                    p = p4;
                    if (*(int*)(p4) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l + 1;
                        return l;
                    }
                    short* p42 = p - 2;
                    p = p42;
                    if (*(int*)(p42) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 1;
                        return l - 2;
                    }
                    // Reaching zero means the buffer held only these four values.
                    if ((l = l - 2) == 0)
                        return -1;
                    break;
                case 5:
                    short* p51 = p + (l = l - 1);
                    p = p51;
                    if (*(p51) != 0)
                        return l;
                    short* p52 = p - 2;
                    p = p52;
                    if (*(int*)(p52) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 1;
                        return l - 2;
                    }
                    short* p53 = p - 2;
                    p = p53;
                    if (*(int*)(p53) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 3;
                        return l - 4;
                    }
                    if ((l = l - 4) == 0)
                        return -1;
                    break;
                // Six values take three int reads, each moving p down by two. The return offsets
                // follow l's position after its first decrement.
                case 6:
                    short* p61 = p + (l = l - 2);
                    p = p61;
                    if (*(int*)(p61) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l + 1;
                        return l;
                    }
                    short* p62 = p - 2;
                    p = p62;
                    if (*(int*)(p62) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 1;
                        return l - 2;
                    }
                    short* p63 = p - 2;
                    p = p63;
                    if (*(int*)(p63) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 3;
                        return l - 4;
                    }
                    if ((l = l - 4) == 0)
                        return -1;
                    break;
                // Seven values: the lone last value first, then three pairs, after which l is cut
                // by 6 more.
                case 7:
                    short* p71 = p + (l = l - 1);
                    p = p71;
                    if (*(p71) != 0)
                        return l;
                    short* p72 = p - 2;
                    p = p72;
                    if (*(int*)(p72) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 1;
                        return l - 2;
                    }
                    short* p73 = p - 2;
                    p = p73;
                    if (*(int*)(p73) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 3;
                        return l - 4;
                    }
                    short* p74 = p - 2;
                    p = p74;
                    if (*(int*)(p74) != 0)
                    {
                        if (*(p + 1) != 0)
                            return l - 5;
                        return l - 6;
                    }
                    if ((l = l - 6) == 0)
                        return -1;
                    break;
            }

            // Each pass tests the eight values below p as four pairs from the top down, so the
            // first hit is the last non-zero value. The loop ends only by returning.
            for (;;)
            {
                // Within a pair, the higher value at p - 1 is tested first; if it is zero, the
                // lower one must be the hit.
                if (*(int*)(p - 2) != 0)
                {
                    if (*(p - 1) != 0)
                        return l - 1;
                    return l - 2;
                }
                if (*(int*)(p - 4) != 0)
                {
                    if (*(p - 3) != 0)
                        return l - 3;
                    return l - 4;
                }
                if (*(int*)(p - 6) != 0)
                {
                    if (*(p - 5) != 0)
                        return l - 5;
                    return l - 6;
                }
                if (*(int*)(p - 8) != 0)
                {
                    if (*(p - 7) != 0)
                        return l - 7;
                    return l - 8;
                }
                // l is a positive multiple of 8 on entry, so it reaches zero exactly when the
                // first value has been checked.
                if ((l -= 8) == 0)
                    return -1;
                p -= 8;
            }
        }


        /// <summary>
        /// Returns the index of the first non-zero 32-bit value among the l values at p, or -1.
        /// Each value is tested on its own, using the same 16-block and 8, 4, 2, 1 tail scheme as
        /// the 16-bit forward scan.
        /// </summary>
        public static unsafe int IndexOfNoZero(int* p, int l)
        {
            if (l < 2)
            {
                if (l == 1 && *p != 0)
                    return 0;
                return -1;
            }
            // Because p and l move together, lt - l gives the index of the value at p throughout.
            int lt = l;
            // Blocks of 16 are scanned while more than 15 values remain. For l = 20, one pass
            // covers indexes 0 to 15 and l becomes 4.
            if (l > 15)
            {
                do
                {
                    // Values are tested in rising index order, so the first non-zero one found is
                    // returned at once.
                    if (*(p) != 0)
                        return lt - l;
                    if (*(p + 1) != 0)
                        return lt - l + 1;
                    if (*(p + 2) != 0)
                        return lt - l + 2;
                    if (*(p + 3) != 0)
                        return lt - l + 3;
                    if (*(p + 4) != 0)
                        return lt - l + 4;
                    if (*(p + 5) != 0)
                        return lt - l + 5;
                    if (*(p + 6) != 0)
                        return lt - l + 6;
                    if (*(p + 7) != 0)
                        return lt - l + 7;
                    if (*(p + 8) != 0)
                        return lt - l + 8;
                    if (*(p + 9) != 0)
                        return lt - l + 9;
                    if (*(p + 10) != 0)
                        return lt - l + 10;
                    if (*(p + 11) != 0)
                        return lt - l + 11;
                    if (*(p + 12) != 0)
                        return lt - l + 12;
                    if (*(p + 13) != 0)
                        return lt - l + 13;
                    if (*(p + 14) != 0)
                        return lt - l + 14;
                    if (*(p + 15) != 0)
                        return lt - l + 15;
                    p += 16;
                }
                while ((l -= 16) > 15);
            }

            // All blocks were zero and no tail remains.
            if (l == 0)
                return -1;

            // The tail bits 8, 4, 2 and 1 are taken largest first, so indexes are still checked in
            // rising order.
            if ((l & 8) != 0)
            {
                if (*(p) != 0)
                    return lt - l;
                if (*(p + 1) != 0)
                    return lt - l + 1;
                if (*(p + 2) != 0)
                    return lt - l + 2;
                if (*(p + 3) != 0)
                    return lt - l + 3;
                if (*(p + 4) != 0)
                    return lt - l + 4;
                if (*(p + 5) != 0)
                    return lt - l + 5;
                if (*(p + 6) != 0)
                    return lt - l + 6;
                if (*(p + 7) != 0)
                    return lt - l + 7;
                p += 8;
                l -= 8;
            }
            if ((l & 4) != 0)
            {
                if (*(p) != 0)
                    return lt - l;
                if (*(p + 1) != 0)
                    return lt - l + 1;
                if (*(p + 2) != 0)
                    return lt - l + 2;
                if (*(p + 3) != 0)
                    return lt - l + 3;
                p += 4;
                l -= 4;
            }
            // After this step l is 0 or 1.
            if ((l & 2) != 0)
            {
                if (*(p) != 0)
                    return lt - l;
                if (*(p + 1) != 0)
                    return lt - l + 1;
                p += 2;
                l -= 2;
            }
            // A single leftover value sits at the last index, lt - 1.
            return (l == 1 && *p != 0) ? lt - 1 : -1;
        }

        /// <summary>
        /// Returns the index of the last non-zero 32-bit value among the l values at p, or -1. The
        /// remainder modulo 8 is checked from the end first, then whole blocks of eight are scanned
        /// downward one value at a time.
        /// </summary>
        public static unsafe int LastIndexOfNoZero(int* p, int l)
        {
            if (l < 2)
            {
                if (l == 1 && *p != 0)
                    return 0;
                return -1;
            }
            // Each case moves p to the first value of the tail, lowers l to that index and tests
            // the tail from its top down. This leaves p where the block loop expects it, just past
            // the unchecked values. For l = 11, case 3 tests indexes 10, 9 and 8 and leaves l = 8.
            switch (l & 7)
            {
                // There is no tail here; l is at least 8, because smaller counts fall into other
                // cases or returned above.
                case 0:
                    p += l;
                    break;
                // l is at least 9 here, so a non-zero multiple of 8 remains for the loop.
                case 1:
                    int* p1 = p + (l = l - 1);
                    p = p1;
                    if (*(p1) != 0)
                        return l;
                    break;
                case 2:
                    // The assignment sets l to the tail's start index and advances p by the same
                    // amount, so p + k holds index l + k.
                    p += l = l - 2;
                    if (*(p + 1) != 0)
                        return l + 1;
                    if (*(p) != 0)
                        return l;
                    // Zero means the whole buffer was this tail and no block remains.
                    if (l == 0)
                        return -1;
                    break;
                case 3:
                    p += l = l - 3;
                    if (*(p + 2) != 0)
                        return l + 2;
                    if (*(p + 1) != 0)
                        return l + 1;
                    if (*(p) != 0)
                        return l;
                    if (l == 0)
                        return -1;
                    break;
                case 4:
                    p += l = l - 4;
                    if (*(p + 3) != 0)
                        return l + 3;
                    if (*(p + 2) != 0)
                        return l + 2;
                    if (*(p + 1) != 0)
                        return l + 1;
                    if (*(p) != 0)
                        return l;
                    if (l == 0)
                        return -1;
                    break;
                case 5:
                    p += l = l - 5;
                    if (*(p + 4) != 0)
                        return l + 4;
                    if (*(p + 3) != 0)
                        return l + 3;
                    if (*(p + 2) != 0)
                        return l + 2;
                    if (*(p + 1) != 0)
                        return l + 1;
                    if (*(p) != 0)
                        return l;
                    if (l == 0)
                        return -1;
                    break;
                case 6:
                    p += l = l - 6;
                    if (*(p + 5) != 0)
                        return l + 5;
                    if (*(p + 4) != 0)
                        return l + 4;
                    if (*(p + 3) != 0)
                        return l + 3;
                    if (*(p + 2) != 0)
                        return l + 2;
                    if (*(p + 1) != 0)
                        return l + 1;
                    if (*(p) != 0)
                        return l;
                    if (l == 0)
                        return -1;
                    break;
                case 7:
                    p += l = l - 7;
                    if (*(p + 6) != 0)
                        return l + 6;
                    if (*(p + 5) != 0)
                        return l + 5;
                    if (*(p + 4) != 0)
                        return l + 4;
                    if (*(p + 3) != 0)
                        return l + 3;
                    if (*(p + 2) != 0)
                        return l + 2;
                    if (*(p + 1) != 0)
                        return l + 1;
                    if (*(p) != 0)
                        return l;
                    if (l == 0)
                        return -1;
                    break;
            }

            // A do-while fits here because l is a positive multiple of 8 on entry. Each pass
            // checks indexes l - 1 down to l - 8.
            do
            {
                if (*(p - 1) != 0)
                    return l - 1;
                if (*(p - 2) != 0)
                    return l - 2;
                if (*(p - 3) != 0)
                    return l - 3;
                if (*(p - 4) != 0)
                    return l - 4;
                if (*(p - 5) != 0)
                    return l - 5;
                if (*(p - 6) != 0)
                    return l - 6;
                if (*(p - 7) != 0)
                    return l - 7;
                if (*(p - 8) != 0)
                    return l - 8;
                // p drops by one block before the count test. When l reaches zero, p sits at the
                // buffer start and the loop exits.
                p -= 8;
            }
            while ((l -= 8) != 0);
            // Reached only when every value was zero.
            return -1;
        }

    }
}
