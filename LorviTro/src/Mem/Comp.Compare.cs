/*
 * Scans raw memory through unsafe pointers. Wide routines read in unrolled blocks of long, int or
 * short words. They finish the leftover tail by testing the bits of the remaining count from
 * largest to smallest, so each element is read exactly once and no read runs past the count. Typed
 * overloads reinterpret their pointer as a type of the same width and forward to one core routine,
 * scaling element counts to bytes where the core works in bytes. The element-size StrLen overloads
 * route sizes 1, 2, 4 and 8 to typed scans and test any other size element by element through
 * NoZero.
 */
using LorviTro.Lit;
using System;

namespace LorviTro.Mem {
    public static unsafe partial class Comp {
        /// <summary>
        /// Returns the index of the first non-zero element among l longs, or -1 when all are zero
        /// or l is not positive. rl keeps the original count, so rl - l is always the index of the
        /// element p currently points at.
        /// </summary>
        public static int IndexOfNoZero(long* p, int l) {
            // Counts of 1, 0 or below are settled here, so the code below can assume at least two
            // elements.
            if (l < 2) return l == 1 && *p != 0 ? 0 : -1;
            int rl = l;
            // Sixteen elements per pass; after the loop l is below 16, so its 8, 4, 2 and 1 bits
            // cover the tail exactly.
            if (l > 15) do {
                if (*p != 0) return rl - l;
                if (p[1] != 0) return rl - l + 1;
                if (p[2] != 0) return rl - l + 2;
                if (p[3] != 0) return rl - l + 3;
                if (p[4] != 0) return rl - l + 4;
                if (p[5] != 0) return rl - l + 5;
                if (p[6] != 0) return rl - l + 6;
                if (p[7] != 0) return rl - l + 7;
                if (p[8] != 0) return rl - l + 8;
                if (p[9] != 0) return rl - l + 9;
                if (p[10] != 0) return rl - l + 10;
                if (p[11] != 0) return rl - l + 11;
                if (p[12] != 0) return rl - l + 12;
                if (p[13] != 0) return rl - l + 13;
                if (p[14] != 0) return rl - l + 14;
                if (p[15] != 0) return rl - l + 15;
                p += 16;
                l -= 16;
            } while (l > 15);
            if (l == 0) return -1;
            // Example: a tail of l=13 (binary 1101) reads a block of 8, then a block of 4, skips
            // the 2-block and ends with the single-element check.
            if ((l & 8) != 0) {
                if (*p != 0) return rl - l;
                if (p[1] != 0) return rl - l + 1;
                if (p[2] != 0) return rl - l + 2;
                if (p[3] != 0) return rl - l + 3;
                if (p[4] != 0) return rl - l + 4;
                if (p[5] != 0) return rl - l + 5;
                if (p[6] != 0) return rl - l + 6;
                if (p[7] != 0) return rl - l + 7;
                p += 8;
                l -= 8;
            }
            if ((l & 4) != 0) {
                if (*p != 0) return rl - l;
                if (p[1] != 0) return rl - l + 1;
                if (p[2] != 0) return rl - l + 2;
                if (p[3] != 0) return rl - l + 3;
                p += 4;
                l -= 4;
            }
            if ((l & 2) != 0) {
                if (*p != 0) return rl - l;
                if (p[1] != 0) return rl - l + 1;
                p += 2;
                l -= 2;
            }
            // At most one element can remain here, and it is the last one, at index rl - 1.
            return l == 1 && *p != 0 ? rl - 1 : -1;
        }

        /// <summary>
        /// Scans backwards and returns the index of the last non-zero element, or -1. The l &amp; 7
        /// leftover elements at the top end are tested first; the loop then walks down in blocks of
        /// eight, with l always being the index just past p.
        /// </summary>
        public static int LastIndexOfNoZero(long* p, int l) {
            if (l < 2) return l == 1 && *p != 0 ? 0 : -1;
            // Example: l=11 gives case 3, which sets l to 8, points p at element 8 and tests
            // elements 10, 9 and 8. The loop then tests elements 7 down to 0 and returns -1 once l
            // reaches 0.
            switch (l & 7) {
            // A multiple of eight has no leftover, so p moves just past the end and l stays as the
            // count.
            case 0: p += l; break;
            case 1: if (p[l -= 1] != 0) return l; else p += l; break;
            // When the leftover was the whole block there is nothing below it, so the result is
            // -1.
            case 2: p += l -= 2; if (p[1] != 0) return l + 1; if (*p != 0) return l; if (l == 0) return -1; break;
            case 3: p += l -= 3; if (p[2] != 0) return l + 2; if (p[1] != 0) return l + 1; if (*p != 0) return l; if (l == 0) return -1; break;
            case 4: p += l -= 4; if (p[3] != 0) return l + 3; if (p[2] != 0) return l + 2; if (p[1] != 0) return l + 1; if (*p != 0) return l; if (l == 0) return -1; break;
            case 5: p += l -= 5; if (p[4] != 0) return l + 4; if (p[3] != 0) return l + 3; if (p[2] != 0) return l + 2; if (p[1] != 0) return l + 1; if (*p != 0) return l; if (l == 0) return -1; break;
            case 6: p += l -= 6; if (p[5] != 0) return l + 5; if (p[4] != 0) return l + 4; if (p[3] != 0) return l + 3; if (p[2] != 0) return l + 2; if (p[1] != 0) return l + 1; if (*p != 0) return l; if (l == 0) return -1; break;
            case 7: p += l -= 7; if (p[6] != 0) return l + 6; if (p[5] != 0) return l + 5; if (p[4] != 0) return l + 4; if (p[3] != 0) return l + 3; if (p[2] != 0) return l + 2; if (p[1] != 0) return l + 1; if (*p != 0) return l; if (l == 0) return -1; break;
            }
            for ( ; ; ) {
                if (p[-1] != 0) return l - 1;
                if (p[-2] != 0) return l - 2;
                if (p[-3] != 0) return l - 3;
                if (p[-4] != 0) return l - 4;
                if (p[-5] != 0) return l - 5;
                if (p[-6] != 0) return l - 6;
                if (p[-7] != 0) return l - 7;
                // The eighth read also moves p down a block, keeping p and l in step.
                if (*(p -= 8) != 0) return l-8;
                if ((l -= 8) == 0) return -1;
            }
        }

        /// <summary>
        /// Only zero versus non-zero matters, so reading signed bytes as unsigned gives the same
        /// result.
        /// </summary>
        public static int IndexOfNoZero(sbyte* p, int l) { return IndexOfNoZero((byte*)p, l); }
        public static int LastIndexOfNoZero(sbyte* p, int l) { return LastIndexOfNoZero((byte*)p, l); }

        /// <summary>
        /// char and ushort share the 16-bit width of short, and uint and ulong match int and long,
        /// so each forwards to the signed overload of its width.
        /// </summary>
        public static int IndexOfNoZero(char* p, int l) { return IndexOfNoZero((short*)p, l); }
        public static int LastIndexOfNoZero(char* p, int l) { return LastIndexOfNoZero((short*)p, l); }

        public static int IndexOfNoZero(ushort* p, int l) { return IndexOfNoZero((short*)p, l); }
        public static int LastIndexOfNoZero(ushort* p, int l) { return LastIndexOfNoZero((short*)p, l); }

        public static int IndexOfNoZero(uint* p, int l) { return IndexOfNoZero((int*)p, l); }
        public static int LastIndexOfNoZero(uint* p, int l) { return LastIndexOfNoZero((int*)p, l); }

        public static int IndexOfNoZero(ulong* p, int l) { return IndexOfNoZero((long*)p, l); }
        public static int LastIndexOfNoZero(ulong* p, int l) { return LastIndexOfNoZero((long*)p, l); }

        /// <summary>
        /// Compares l bytes 64 at a time with eight long reads, then the tail through the 32, 16,
        /// 8, 4, 2 and 1 bits of the remaining count. Zero or negative l returns true.
        /// </summary>
        public static bool Equal(byte* p1, byte* p2, int l) {
            // When both pointers are the same the big loop is skipped. The tail steps still run
            // but compare the block with itself, so the result is true.
            if (p1 != p2)
                if (l > 63) {
                    do {
                        if (*(long*)p1 != *(long*)p2) return false;
                        if (((long*)p1)[1] != ((long*)p2)[1]) return false;
                        if (((long*)p1)[2] != ((long*)p2)[2]) return false;
                        if (((long*)p1)[3] != ((long*)p2)[3]) return false;
                        if (((long*)p1)[4] != ((long*)p2)[4]) return false;
                        if (((long*)p1)[5] != ((long*)p2)[5]) return false;
                        if (((long*)p1)[6] != ((long*)p2)[6]) return false;
                        if (((long*)p1)[7] != ((long*)p2)[7]) return false;
                        p1 += 64;
                        p2 += 64;
                        l -= 64;
                    } while (l > 63);
                }
            if (l > 0) {
                // Example: l=45 (binary 101101) with no big loop compares 32, then 8, then 4, then
                // 1 byte.
                if ((l & 32) != 0) {
                    if (*(long*)p1 != *(long*)p2) return false;
                    if (((long*)p1)[1] != ((long*)p2)[1]) return false;
                    if (((long*)p1)[2] != ((long*)p2)[2]) return false;
                    if (((long*)p1)[3] != ((long*)p2)[3]) return false;
                    p1 += 32;
                    p2 += 32;
                }
                if ((l & 16) != 0) {
                    if (*(long*)p1 != *(long*)p2) return false;
                    if (((long*)p1)[1] != ((long*)p2)[1]) return false;
                    p1 += 16;
                    p2 += 16;
                }
                if ((l & 8) != 0) {
                    if (*(long*)p1 != *(long*)p2) return false;
                    p1 += 8;
                    p2 += 8;
                }
                if ((l & 4) != 0) {
                    if (*(int*)p1 != *(int*)p2) return false;
                    p1 += 4;
                    p2 += 4;
                }
                if ((l & 2) != 0) {
                    if (*(short*)p1 != *(short*)p2) return false;
                    p1 += 2;
                    p2 += 2;
                }
                if ((l & 1) != 0) if (*p1 != *p2) return false;
            }
            return true;
        }


        public static bool Equal(sbyte* p1, sbyte* p2, int l) { return Equal((byte*)p1, (byte*)p2, l); }

        /// <summary>
        /// Wider overloads turn the element count into bytes by shifting: 1 for two-byte types, 2
        /// for four-byte types, 3 for eight-byte types.
        /// </summary>
        public static bool Equal(ushort* p1, ushort* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 1); }

        public static bool Equal(short* p1, short* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 1); }

        public static bool Equal(char* p1, char* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 1); }


        public static bool Equal(uint* p1, uint* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 2); }

        public static bool Equal(int* p1, int* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 2); }


        public static bool Equal(ulong* p1, ulong* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 3); }

        /// <summary>
        /// For PByte and PChar, the element count is multiplied by General.MultPByte to get the
        /// byte length.
        /// </summary>
        public static bool Equal(PByte* p1, PByte* p2, int l) { return Equal((byte*)p1, (byte*)p2, l * General.MultPByte); }

        public static bool Equal(PChar* p1, PChar* p2, int l) { return Equal((byte*)p1, (byte*)p2, l * General.MultPByte); }

        public static bool Equal(long* p1, long* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 3); }

        /// <summary>
        /// For pointer-sized elements, the count is shifted by General.DespVoid to get the byte
        /// length.
        /// </summary>
        public static bool Equal(void** p1, void** p2, int l) { return Equal((byte*)p1, (byte*)p2, l << General.DespVoid); }

        /// <summary>
        /// Counts the leading equal bytes. Callers reach it only after a wider read at these
        /// addresses has differed, so the scan stops inside that word, and the result is the offset
        /// of the differing byte within it.
        /// </summary>
        static int compDif(byte* p1, byte* p2, int l) {
            int rl = 0;
            while (p1[rl] == p2[rl]) rl += 1;
            return rl;
        }

        /// <summary>
        /// The same scan for chars, used after a long or int read holding several chars has
        /// differed.
        /// </summary>
        static int compDif(char* p1, char* p2, int l) {
            int rl = 0;
            while (p1[rl] == p2[rl]) rl += 1;
            return rl;
        }

        /// <summary>
        /// Returns the index of the first byte where the blocks differ, or -1 when all l bytes are
        /// equal. rl counts the bytes still left, so l - rl is the offset p1 has reached; on a
        /// mismatching word, compDif adds the offset inside it.
        /// </summary>
        public static int Compare(byte* p1, byte* p2, int l) {
            // For l=1 the single byte decides the result: if it differs, the answer is 0.
            if (l < 2) return l == 1 && *p1 != *p2 ? 0 : -1;
            int rl = l;
            if (rl > 31) {
                // The same pointers cannot differ; this shortcut is taken only on the 32-byte
                // path.
                if (p1 == p2) return -1;
                do {
                    // Example: l=40 with the first difference at byte 35. The first pass matches
                    // and rl becomes 8. The 8-bit step finds its long differing and returns 40 - 8
                    // + 3 = 35.
                    if (*(long*)p1 != *(long*)p2) return l - rl + compDif(p1, p2, 8);
                    if (((long*)p1)[1] != ((long*)p2)[1]) return l - rl + 8 + compDif((byte*)(((long*)p1) + 1), (byte*)(((long*)p2) + 1), 8);
                    if (((long*)p1)[2] != ((long*)p2)[2]) return l - rl + 16 + compDif((byte*)(((long*)p1) + 2), (byte*)(((long*)p2) + 2), 8);
                    if (((long*)p1)[3] != ((long*)p2)[3]) return l - rl + 24 + compDif((byte*)(((long*)p1) + 3), (byte*)(((long*)p2) + 3), 8);
                    p1 += 32;
                    p2 += 32;
                    rl -= 32;
                } while (rl > 31);
            }
            if (rl == 0) return -1;
            if ((rl & 16) != 0) {
                if (*(long*)p1 != *(long*)p2) return l - rl + compDif(p1, p2, 8);
                if (((long*)p1)[1] != ((long*)p2)[1]) return l - rl + 8 + compDif((byte*)(((long*)p1) + 1), (byte*)(((long*)p2) + 1), 8);
                p1 += 16;
                p2 += 16;
                rl -= 16;
            }
            if ((rl & 8) != 0) {
                if (*(long*)p1 != *(long*)p2) return l - rl + compDif(p1, p2, 8);
                p1 += 8;
                p2 += 8;
                rl -= 8;
            }
            if ((rl & 4) != 0) {
                if (*(int*)p1 != *(int*)p2) return l - rl + compDif(p1, p2, 4);
                p1 += 4;
                p2 += 4;
                rl -= 4;
            }
            if ((rl & 2) != 0) {
                if (*(short*)p1 != *(short*)p2) return l - rl + compDif(p1, p2, 2);
                p1 += 2;
                p2 += 2;
                rl -= 2;
            }
            // At most one byte is left, and it is the last one, at index l - 1.
            return rl == 1 && *p1 != *p2 ? l - 1 : -1;
        }
        /// <summary>
        /// The same scheme for chars, with indexes counted in chars. Each long holds four chars, so
        /// a pass covers 16 chars, and the tail uses long reads for 8 and 4 chars and an int read
        /// for 2.
        /// </summary>
        public static int Compare(char* p1, char* p2, int l) {
            if (l < 2) return l == 1 && *p1 != *p2 ? 0 : -1;
            int rl = l;
            if (rl > 15) {
                if (p1 == p2) return -1;
                do {
                    if (*(long*)p1 != *(long*)p2) return l - rl + compDif(p1, p2, 4);
                    if (((long*)p1)[1] != ((long*)p2)[1]) return l - rl + 4 + compDif((char*)(((long*)p1) + 1), (char*)(((long*)p2) + 1), 4);
                    if (((long*)p1)[2] != ((long*)p2)[2]) return l - rl + 8 + compDif((char*)(((long*)p1) + 2), (char*)(((long*)p2) + 2), 4);
                    if (((long*)p1)[3] != ((long*)p2)[3]) return l - rl + 12 + compDif((char*)(((long*)p1) + 3), (char*)(((long*)p2) + 3), 4);
                    p1 += 16;
                    p2 += 16;
                    rl -= 16;
                } while (rl > 15);
            }
            if (rl == 0) return -1;
            if ((rl & 8) != 0) {
                if (*(long*)p1 != *(long*)p2) return l - rl + compDif(p1, p2, 4);
                if (((long*)p1)[1] != ((long*)p2)[1]) return l - rl + 4 + compDif((char*)(((long*)p1) + 1), (char*)(((long*)p2) + 1), 4);
                p1 += 8;
                p2 += 8;
                rl -= 8;
            }
            if ((rl & 4) != 0) {
                if (*(long*)p1 != *(long*)p2) return l - rl + compDif(p1, p2, 4);
                p1 += 4;
                p2 += 4;
                rl -= 4;
            }
            if ((rl & 2) != 0) {
                if (*(int*)p1 != *(int*)p2) return l - rl + compDif(p1, p2, 2);
                p1 += 2;
                p2 += 2;
                rl -= 2;
            }
            return rl == 1 && *p1 != *p2 ? l - 1 : -1;
        }

        /// <summary>
        /// Plain element loop that returns the first differing index, or -1; it also returns -1
        /// when l is not positive.
        /// </summary>
        public static int Compare(int* p1, int* p2, int l) {
            for (int n = 0; n < l; n += 1)
                if (p1[n] != p2[n]) return n;
            return -1;
        }

        public static int Compare(long* p1, long* p2, int l) {
            for (int n = 0; n < l; n += 1)
                if (p1[n] != p2[n]) return n;
            return -1;
        }


        /// <summary>
        /// PByte elements are compared one at a time with their own != operator.
        /// </summary>
        public static int Compare(PByte* p1, PByte* p2, int l) {
            for (int n = 0; n < l; n += 1)
                if (p1[n] != p2[n]) return n;
            return -1;
        }

        /// <summary>
        /// Signed and unsigned types of the same width forward to one routine, because only bit
        /// equality is compared.
        /// </summary>
        public static int Compare(sbyte* p1, sbyte* p2, int l) { return Compare((byte*)p1, (byte*)p2, l); }

        public static int Compare(short* p1, short* p2, int l) { return Compare((char*)p1, (char*)p2, l); }

        public static int Compare(ushort* p1, ushort* p2, int l) { return Compare((char*)p1, (char*)p2, l); }

        public static int Compare(uint* p1, uint* p2, int l) { return Compare((int*)p1, (int*)p2, l); }

        public static int Compare(ulong* p1, ulong* p2, int l) { return Compare((long*)p1, (long*)p2, l); }

        /// <summary>
        /// PChar pointers are reinterpreted as PByte pointers and compared with the PByte loop.
        /// </summary>
        public static int Compare(PChar* p1, PChar* p2, int l) { return Compare((PByte*)p1, (PByte*)p2, l); }

        /// <summary>
        /// Returns true as soon as any of the l bytes is non-zero; returns false when all are zero
        /// or l is not positive. Blocks of 32 bytes are read as four longs when General.FrameWork64
        /// is set, otherwise as eight ints; the tail uses the 16, 8, 4 and 2 bits of l and then a
        /// final single byte.
        /// </summary>
        public static bool NoZero(byte* p, int l) {
            if (l > 1) {
                if (l > 31) {
                    if (General.FrameWork64) {
                        do {
                            if (((long*)p)[0] != 0) return true;
                            if (((long*)p)[1] != 0) return true;
                            if (((long*)p)[2] != 0) return true;
                            if (((long*)p)[3] != 0) return true;
                            p += 8 * 4;
                            l -= 32;
                        } while (l > 31);
                    }
                    else do {
                            if (((int*)p)[0] != 0) return true;
                            if (((int*)p)[1] != 0) return true;
                            if (((int*)p)[2] != 0) return true;
                            if (((int*)p)[3] != 0) return true;
                            if (((int*)p)[4] != 0) return true;
                            if (((int*)p)[5] != 0) return true;
                            if (((int*)p)[6] != 0) return true;
                            if (((int*)p)[7] != 0) return true;
                            p += 4 * 8;
                            l -= 32;
                        } while (l > 31);
                    // An exact multiple of 32 has been fully scanned, so nothing is left to test.
                    if (l == 0) return false;
                }
                if ((l & 16) != 0) {
                    if (((int*)p)[0] != 0) return true;
                    if (((int*)p)[1] != 0) return true;
                    if (((int*)p)[2] != 0) return true;
                    if (((int*)p)[3] != 0) return true;
                    p += 4 * 4;
                    l -= 16;
                }
                if ((l & 8) != 0) {
                    if (((int*)p)[0] != 0) return true;
                    if (((int*)p)[1] != 0) return true;
                    p += 4 * 2;
                    l -= 8;
                }
                if ((l & 4) != 0) {
                    if (((int*)p)[0] != 0) return true;
                    p += 4;
                    l -= 4;
                }
                if ((l & 2) != 0) {
                    if (((short*)p)[0] != 0) return true;
                    p += 2;
                    l -= 2;
                }
            }
            // l is 0 or 1 here (or was never above 1); only a single remaining byte is tested, and
            // any other value gives false.
            return l == 1 && p[0] != 0;
        }


        /// <summary>
        /// Counts the bytes before the first zero. There is no bound, so the buffer must contain a
        /// zero byte.
        /// </summary>
        public static int StrLen(byte* p) {
            int n = 0;
            while (p[n] != 0) n += 1;
            return n;
        }

        public static int StrLen(sbyte* p) { return StrLen((byte*)p); }
        public static int StrLen(char* p) {
            int n = 0;
            while (p[n] != 0) n += 1;
            return n;
        }
        public static int StrLen(short* p) { return StrLen((char*)p); }
        public static int StrLen(ushort* p) { return StrLen((char*)p); }

        /// <summary>
        /// The same unbounded count over 4-byte elements; the long overload below does it over
        /// 8-byte elements.
        /// </summary>
        public static int StrLen(int* p) {
            int n = 0;
            while (p[n] != 0) n += 1;
            return n;
        }
        public static int StrLen(uint* p) { return StrLen((int*)p); }

        public static int StrLen(long* p) {
            int n = 0;
            while (p[n] != 0) n += 1;
            return n;
        }
        public static int StrLen(ulong* p) { return StrLen((long*)p); }

        /// <summary>
        /// Returns the index of the first zero, or max when none of the first max elements is zero;
        /// max below 1 gives 0. Example: max=3 over the bytes 5, 6, 7 increments n to 3, which
        /// equals max, and the loop stops.
        /// </summary>
        public static int StrLen(byte* p, int max) {
            if (max < 1) return 0;
            int n = 0;
            do {
                if (p[n] == 0) break;
            } while ((n += 1) != max);
            return n;
        }
        public static int StrLen(sbyte* p, int max) { return StrLen((byte*)p, max); }

        public static int StrLen(char* p, int max) {
            if (max < 1) return 0;
            int n = 0;
            do {
                if (p[n] == 0) break;
            } while ((n += 1) != max);
            return n;
        }
        public static int StrLen(short* p, int max) { return StrLen((char*)p, max); }
        public static int StrLen(ushort* p, int max) { return StrLen((char*)p, max); }

        public static int StrLen(int* p, int max) {
            if (max < 1) return 0;
            int n = 0;
            do {
                if (p[n] == 0) break;
            } while ((n += 1) != max);
            return n;
        }
        public static int StrLen(uint* p, int max) { return StrLen((int*)p, max); }

        public static int StrLen(long* p, int max) {
            if (max < 1) return 0;
            int n = 0;
            do {
                if (p[n] == 0) break;
            } while ((n += 1) != max);
            return n;
        }
        public static int StrLen(ulong* p, int max) { return StrLen((long*)p, max); }

        /// <summary>
        /// sof is the element size in bytes. Sizes 1, 2, 4 and 8 use the typed scans. Any other
        /// positive size tests each sof-byte element with NoZero, advances n in bytes and divides
        /// by sof at the end to return a count of elements.
        /// </summary>
        public static int StrLen(int sof, void* p) {
            switch (sof) {
                // With a size of zero the default loop would never advance, so this size is
                // rejected.
                case 0: throw new ArgumentOutOfRangeException("sof", sof, Errors.MINOR_ONE);
                case 1: return StrLen((byte*)p);
                case 2: return StrLen((char*)p);
                case 4: return StrLen((int*)p);
                default:
                    if (sof < 0) throw new ArgumentOutOfRangeException("sof", sof, Errors.NEGATIVE);
                    int n = 0;
                    while (Comp.NoZero((byte*)p + n, sof)) n += sof;
                    return n / sof;
                // In C# a case label after default is still matched, so the order of the labels
                // does not change which branch runs.
                case 8: return StrLen((long*)p);
            }
        }

        /// <summary>
        /// The bounded form, where maxItems limits elements, not bytes; maxItems below 1 gives 0
        /// for every size.
        /// </summary>
        public static int StrLen(int sof, void* p, int maxItems) {
            switch (sof) {
                case 0: throw new ArgumentOutOfRangeException("sof", sof, Errors.MINOR_ONE);
                case 1: return StrLen((byte*)p, maxItems);
                case 2: return StrLen((char*)p, maxItems);
                case 4: return StrLen((int*)p, maxItems);
                default:
                    if (sof < 0) throw new ArgumentOutOfRangeException("sof", sof, Errors.NEGATIVE);
                    if (maxItems < 1) return 0;
                    // Turns the item limit into a byte limit so that n and maxItems are compared
                    // in the same unit. Example: sof=3, maxItems=2 and no zero element: n goes 0,
                    // 3, 6, stops at 6 and the method returns 2.
                    maxItems *= sof;
                    int n = 0;
                    do {
                        if (!Comp.NoZero((byte*)p + n, sof)) break;
                    } while ((n += sof) < maxItems);
                    return n / sof;
                case 8: return StrLen((long*)p, maxItems);
            }
        }
    }
}
