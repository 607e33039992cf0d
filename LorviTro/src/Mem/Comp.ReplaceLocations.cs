/*
 * Rewrites raw buffers of bytes, 16-bit characters and integers, either in place or into a
 * destination buffer. ReplaceMinor scans a source for every occurrence of a pattern and writes a
 * strictly shorter replacement, so the output never outgrows the input and can share memory with
 * it. The ReplaceLocations family writes one value or a sequence at caller-supplied element
 * offsets. Its sbyte, short, ushort, uint and ulong overloads reinterpret their pointers as a
 * same-sized type and forward to the byte, char, int or long versions. The reserving variants
 * first call ReserveLocations and write only when it reports a positive count, while IndexOfNoZero
 * finds the first non-zero byte by testing wide words before single bytes.
 */
using System;
using System.Runtime.CompilerServices;

using LorviTro.Lit;

namespace LorviTro.Mem
{
    public static partial class Comp
    {
        /// <summary>
        /// Returns how many non-overlapping occurrences of pf (lf chars) were replaced by pr (lr
        /// chars) in the l chars at po, with the output written to pd and its length to lFinal.
        /// Matches are searched in pc (po when null), while text between matches is copied from po.
        /// Since lr &lt; lf, the output length is l - count * (lf - lr).
        /// </summary>
        public static unsafe int ReplaceMinor(
            bool alwaysCopy,
            char* po, char* pc, char* pd, int l, out int lFinal,
            char* pf, int lf,
            char* pr, int lr,
            bool clean,
            bool noCopStack
        ) {
            // Handles the cases the main loop cannot run: a replacement not shorter than the
            // pattern, an empty replacement, or a pattern at least as long as the input.
            if (lf >= l || lr < 1 || lr >= lf) {
                // An lr of lf or more is rejected before any other check, even when the input is
                // shorter than the pattern.
                if (lr >= lf) {
                    throw new ArgumentException(Errors.LR_NO_MINOR_LF, "lf,lr");
                }
                if (lr < 1) {
                    // A zero or negative lr means deleting every match, which Remove handles with
                    // the same buffers and flags.
                    return Remove(
                        alwaysCopy,
                        po, pc, pd, l, out lFinal,
                        pf, lf, clean, noCopStack
                    );
                }
                // With the pattern exactly as long as the input, the only possible match is the
                // whole buffer; pc is not resolved yet, so a null pc falls back to po for the
                // comparison.
                if (lf == l 
                    && Equal(pc == null
                        ? po
                        : pc,
                        pf, l)
                   )
                {
                    // The whole input collapses to the replacement: l = lf = 5 with lr = 2 gives
                    // lFinal = 2, and with clean the 3 trailing chars after it are cleared.
                    lFinal = lr;
                    if (lr != 1) {
                        General.Copy(pr, pd, lr);
                    } else {
                        *pd = *pr;
                    }
                    if (clean) {
                        General.Clean(pd + lr, lf - lr);
                    }
                    return 1;
                }
                // No match is possible, so a distinct destination gets a copy of the input only
                // when alwaysCopy is set; otherwise lFinal is 0 and pd is left untouched. When po
                // is pd the data is already in place and lFinal is l.
                if (po != pd) {
                    if (alwaysCopy) {
                        General.Move(po, pd, l);
                        lFinal = l;
                    } else {
                        lFinal = 0;
                    }
                } else {
                    lFinal = l;
                }
                return 0;
            }
            // If pd starts inside the source after po, writing forward into pd would overwrite
            // chars not yet read, so the whole input is first moved to pd and the work continues
            // in place there with po = pd.
            if (pd > po && unchecked(pd - po) < l) {
                // Searches must then read the moved copy; a separate pc that equals pd is rejected
                // because the in-place writes would overwrite the text being searched.
                if (pc == null || po == pc) {
                    pc = pd;
                } else if (pc == pd) {
                    throw new ArgumentException(Errors.PC_EQUAL_PD, "pc,pd");
                }
                General.Move(po, pd, l);
                po = pd;
            } else if (pc == null) {
                // Without a separate comparison buffer, matches are searched directly in the
                // source.
                pc = po;
            }
            // The stack copy is made only when more than 127 positions remain to scan, the pattern
            // is under 1024 chars (under 2 KiB), copying is not disabled, and the address of the
            // local lf lies above General.MinimumStack.
            if (!noCopStack && l - lf > 127
                && lf < 1024
                && (char*)General.MinimumStack < (char*)(&lf)
               )
            {
                // The pattern is copied only when pf lies above General.MaximumStack; a stackalloc
                // buffer lives until the method returns, so the new pf stays valid through the
                // loop.
                if ((char*)General.MaximumStack < pf) {
                    char* pStack = stackalloc char[lf];
                    General.Copy(pf, pStack, lf);
                    pf = pStack;
                }
                // A one-char replacement is never copied because it is read once into sustit. A
                // longer one is copied only when more than 1023 positions remain to scan.
                if (lr != 1 && (char*)General.MaximumStack < pr
                    && (l - lf) > 1023
                   )
                {
                    char* pStack = stackalloc char[lr];
                    General.Copy(pr, pStack, lr);
                    pr = pStack;
                }
            }
            // cRet counts matches, p is the read offset into po and pc, lFinal the write offset
            // into pd, and pS the length still to search.
            var cRet = 0;
            var p = 0;
            var pS = l;
            lFinal = 0;
            // lr is at least 1 here, so reading the first char is valid; it serves as the whole
            // replacement when lr is 1.
            var sustit = *pr;
            // After each match lFinal + lr stays below the new p because lr < lf, so in-place
            // writes never overtake unread input.
            for (; ; ) {
                // IndexOf returns the match offset relative to pc + p, or -1 when no match
                // remains.
                pS = IndexOf(
                    pc + p, pS,
                    pf, lf, true
                );
                if (pS == -1) {
                    break;
                }
                ++cRet;
                // The text before the match is copied from po, not pc, so pc only decides where
                // the matches are.
                if (pS != 0) {
                    General.Copy((po + p), (pd + lFinal), pS);
                    lFinal += pS;
                    p += pS;
                }
                if (lr == 1) {
                    pd[lFinal++] = sustit;
                } else {
                    General.Copy(pr, (pd + lFinal), lr);
                    lFinal += lr;
                }
                // Skipping the whole pattern keeps the matches non-overlapping.
                p += lf;
                pS = l - p;
                // The loop stops once fewer than lf chars remain. For example, with l = 10
                // "aXXbXXcXXd", pattern "XX" and replacement "Y", matches at 1, 4 and 7 leave p =
                // 9 and pS = 1 < 2, so it ends with lFinal = 6.
                if (lf > pS) {
                    break;
                }
            }
            // The unmatched tail is appended; in the example the final 'd' gives lFinal = 7, and
            // clean then clears the 3 freed chars of pd.
            if (cRet != 0) {
                pS = l - p;
                if (pS != 0) {
                    General.Copy(po + p, pd + lFinal, pS);
                    lFinal += pS;
                }
                if (clean) {
                    General.Clean(pd + lFinal, unchecked(l - lFinal));
                }
            } else if (po != pd) {
                if (alwaysCopy) {
                    General.Copy(po, pd, l);
                    lFinal = l;
                } else {
                    lFinal = 0;
                }
            } else {
                lFinal = l;
            }
            return cRet;
        }

        /// <summary>
        /// Reinterprets the 16-bit buffers as char, which has the same size, and forwards
        /// unchanged.
        /// </summary>
        public static unsafe int ReplaceMinor(
            bool alwaysCopy,
            short* po, short* pc, short* pd, int l, out int lFinal,
            short* pf, int lf,
            short* pr, int lr,
            bool clean,
            bool noCopStack
        ) {
            return ReplaceMinor(
                alwaysCopy,
                (char*)po, (char*)pc, (char*)pd, l, out lFinal,
                (char*)pf, lf,
                (char*)pr, lr,
                clean,
                noCopStack
            );
        }
        public static unsafe int ReplaceMinor(
            bool alwaysCopy,
            ushort* po, ushort* pc, ushort* pd, int l, out int lFinal,
            ushort* pf, int lf,
            ushort* pr, int lr,
            bool clean,
            bool noCopStack
        ) {
            return ReplaceMinor(
                alwaysCopy,
                (char*)po, (char*)pc, (char*)pd, l, out lFinal,
                (char*)pf, lf,
                (char*)pr, lr,
                clean,
                noCopStack
            );
        }

        /// <summary>
        /// Writes r at each element offset pCont[0] to pCont[tot - 1] from p, and writes nothing
        /// for a non-positive tot. A duplicate offset simply receives r again.
        /// </summary>
        public static unsafe void ReplaceLocations(int* pCont, int tot, byte* p, byte r) {
            if (tot < 1) {
                return;
            }
            var p1 = 0;
            do {
                p[pCont[p1]] = r;
            } while (++p1 != tot);
        }
        /// <summary>
        /// Copies the lfr-byte sequence pr to each offset in pCont relative to p. A one-byte
        /// sequence goes to the single-value overload, and a zero or negative length writes
        /// nothing.
        /// </summary>
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, byte* p,
            byte* pr, int lfr,
            bool noCopStack) {
            if (lfr < 2) {
                if (lfr == 1) {
                    ReplaceLocations(pCont, tot, p, *pr);
                }
                return;
            }
            if (tot >= 1) {
                // With more than 15 targets the sequence is copied to the stack first, if it is
                // under 2048 bytes, pr lies above General.MaximumStack and the address of the
                // local lfr lies above General.MinimumStack.
                if (!noCopStack && tot > 15 &&
                    (byte*)General.MaximumStack < pr
                    && lfr < 2048
                    && (char*)General.MinimumStack < (char*)(&lfr)
                    )
                {
                    byte* pStack = stackalloc byte[lfr];
                    General.Copy(pr, pStack, lfr);
                    pr = pStack;
                }
                var p1 = 0;
                do {
                    // Copies land in offset order, so where the lfr-long regions of two offsets
                    // overlap, the later offset's copy wins.
                    General.Copy(pr, p + pCont[p1], lfr);
                } while (++p1 != tot);
            }
        }
        /// <summary>
        /// ReserveLocations prepares pd from the l elements at po, given the pattern length lf and
        /// replacement length lr, and returns a count. Only a positive count triggers writing pr at
        /// the offsets in pCont, which are read after that call has run.
        /// </summary>
        public static unsafe int ReplaceLocations(
            int* pCont, int tot,
            byte* po, int l,
            byte* pd, int lf,
            byte* pr, int lr,
            bool clean,
            bool noCopStack)
        {
            int cRet = ReserveLocations(
                pCont, tot,
                po, l,
                pd, lf, lr, clean
            );
            if (cRet > 0) {
                ReplaceLocations(
                    pCont, tot, pd, pr, lr, noCopStack
                );
            }
            return cRet;
        }

        /// <summary>
        /// sbyte and byte have the same size, so the bits are reinterpreted and passed to the byte
        /// version.
        /// </summary>
        public static unsafe void ReplaceLocations(int* pCont, int tot, sbyte* p, sbyte r) {
            ReplaceLocations(pCont, tot, (byte*)p, (byte)r);
        }
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, sbyte* p,
            sbyte* pr, int lfr,
            bool noCopStack) {
            ReplaceLocations(pCont, tot, (byte*)p, (byte*)pr, lfr, noCopStack);
        }
        public static unsafe int ReplaceLocations(
            int* pCont, int tot,
            sbyte* po, int l,
            sbyte* pd, int lf,
            sbyte* pr, int lr,
            bool clean,
            bool noCopStack)
        {
            return ReplaceLocations(
                pCont, tot,
                (byte*)po, l,
                (byte*)pd, lf,
                (byte*)pr, lr,
                clean,
                noCopStack
            );
        }

        /// <summary>
        /// Same as the byte version, for 16-bit elements; offsets count chars, not bytes.
        /// </summary>
        public static unsafe void ReplaceLocations(int* pCont, int tot, char* p, char r) {
            if (tot <= 0) {
                return;
            }
            var p1 = 0;
            do {
                p[pCont[p1]] = r;
            } while (++p1 != tot);
        }
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, char* p,
            char* pr, int lfr,
            bool noCopStack)
        {
            if (lfr < 2) {
                if (lfr == 1) {
                    ReplaceLocations(
                        pCont, tot, p, *pr
                    );
                }
                return;
            }
            if (tot >= 1) {
                // The stack-copy limit of 1024 chars is the same 2 KiB bound as the byte version's
                // 2048.
                if (!noCopStack && tot > 15 &&
                    (char*)General.MaximumStack < pr
                    && lfr < 1024
                    && (char*)General.MinimumStack < (char*)(&lfr)
                    )
                {
                    char* pStack = stackalloc char[lfr];
                    General.Copy(pr, pStack, lfr);
                    pr = pStack;
                }
                var p1 = 0;
                do {
                    General.Copy(pr, p + pCont[p1], lfr);
                } while (++p1 != tot);
            }
        }
        /// <summary>
        /// Same reserve-then-write sequence as the byte version, for chars.
        /// </summary>
        public static unsafe int ReplaceLocations(
            int* pCont, int tot,
            char* po, int l,
            char* pd, int lf,
            char* pr, int lr,
            bool clean,
            bool noCopStack)
        {
            int cRet = ReserveLocations(
                pCont, tot,
                po, l,
                pd, lf, lr, clean
            );
            if (cRet > 0) {
                ReplaceLocations(
                    pCont, tot, pd, pr, lr, noCopStack
                );
            }
            return cRet;
        }

        /// <summary>
        /// short shares char's size, so this and the next two overloads forward to the char
        /// versions.
        /// </summary>
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, short* p,
            short r)
        {
            ReplaceLocations(
                pCont, tot, (char*)p, (char)r
            );
        }
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, short* p,
            short* pr, int lfr,
            bool noCopStack)
        {
            ReplaceLocations(
                pCont, tot, (char*)p, (char*)pr, lfr,
                noCopStack
            );
        }
        public static unsafe int ReplaceLocations(
            int* pCont, int tot,
            short* po, int l,
            short* pd, int lf,
            short* pr, int lr,
            bool clean,
            bool noCopStack)
        {
            return ReplaceLocations(
                pCont, tot,
                (char*)po, l,
                (char*)pd, lf,
                (char*)pr, lr,
                clean,
                noCopStack
            );
        }

        /// <summary>
        /// ushort is reinterpreted as char, just as short is.
        /// </summary>
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, ushort* p,
            ushort r)
        {
            ReplaceLocations(
                pCont, tot, (char*)p, (char)r
            );
        }
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, ushort* p,
            ushort* pr, int lfr,
            bool noCopStack)
        {
            ReplaceLocations(
                pCont, tot, (char*)p, (char*)pr, lfr,
                noCopStack
            );
        }
        public static unsafe int ReplaceLocations(
            int* pCont, int tot,
            ushort* po, int l,
            ushort* pd, int lf,
            ushort* pr, int lr,
            bool clean,
            bool noCopStack)
        {
            return ReplaceLocations(
                pCont, tot,
                (char*)po, l,
                (char*)pd, lf,
                (char*)pr, lr,
                clean,
                noCopStack
            );
        }

        /// <summary>
        /// Writes the int r at each element offset in pCont; offsets count ints.
        /// </summary>
        public static unsafe void ReplaceLocations(int* pCont, int tot, int* p, int r) {
            if (tot <= 0) {
                return;
            }
            var p1 = 0;
            do {
                p[pCont[p1]] = r;
            } while (++p1 != tot);
        }
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, int* p,
            int* pr, int lfr,
            bool noCopStack)
        {
            if (lfr < 2) {
                if (lfr == 1) {
                    ReplaceLocations(
                        pCont, tot, p, *pr
                    );
                }
                return;
            }
            if (tot >= 1) {
                // The limit of 512 ints again keeps the stack copy under 2 KiB.
                if (!noCopStack && tot > 15 &&
                    (int*)General.MaximumStack < pr
                    && lfr < 512
                    && (char*)General.MinimumStack < (char*)(&lfr)
                    )
                {
                    int* pStack = stackalloc int[lfr];
                    General.Copy(pr, pStack, lfr);
                    pr = pStack;
                }
                var p1 = 0;
                do {
                    General.Copy(pr, p + pCont[p1], lfr);
                } while (++p1 != tot);
            }
        }
        /// <summary>
        /// Same reserve-then-write sequence for int buffers.
        /// </summary>
        public static unsafe int ReplaceLocations(
            int* pCont, int tot,
            int* po, int l,
            int* pd, int lf,
            int* pr, int lr,
            bool clean,
            bool noCopStack)
        {
            int cRet = ReserveLocations(
                pCont, tot,
                po, l,
                pd, lf, lr, clean
            );
            if (cRet > 0) {
                ReplaceLocations(
                    pCont, tot, pd, pr, lr, noCopStack
                );
            }
            return cRet;
        }

        /// <summary>
        /// uint reinterprets to int, which has the same size.
        /// </summary>
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, uint* p,
            uint r)
        {
            ReplaceLocations(
                pCont, tot, (int*)p, (int)r
            );
        }
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, uint* p,
            uint* pr, int lfr,
            bool noCopStack)
        {
            ReplaceLocations(
                pCont, tot, (int*)p, (int*)pr, lfr,
                noCopStack
            );
        }
        public static unsafe int ReplaceLocations(
            int* pCont, int tot,
            uint* po, int l,
            uint* pd, int lf,
            uint* pr, int lr,
            bool clean,
            bool noCopStack)
        {
            return ReplaceLocations(
                pCont, tot,
                (int*)po, l,
                (int*)pd, lf,
                (int*)pr, lr,
                clean,
                noCopStack
            );
        }

        /// <summary>
        /// Writes the long r at each element offset in pCont; offsets count longs.
        /// </summary>
        public static unsafe void ReplaceLocations(int* pCont, int tot, long* p, long r) {
            if (tot <= 0) {
                return;
            }
            var p1 = 0;
            do {
                p[pCont[p1]] = r;
            } while (++p1 != tot);
        }
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, long* p,
            long* pr, int lfr,
            bool noCopStack)
        {
            if (lfr < 2) {
                if (lfr == 1) {
                    ReplaceLocations(
                        pCont, tot, p, *pr
                    );
                }
                return;
            }
            if (tot >= 1) {
                // The limit of 256 longs keeps the stack copy under 2 KiB, like the other element
                // sizes.
                if (!noCopStack && tot > 15 &&
                    (long*)General.MaximumStack < pr
                    && lfr < 256
                    && (char*)General.MinimumStack < (char*)(&lfr)
                    )
                {
                    long* pStack = stackalloc long[lfr];
                    General.Copy(pr, pStack, lfr);
                    pr = pStack;
                }
                var p1 = 0;
                do {
                    General.Copy(pr, p + pCont[p1], lfr);
                } while (++p1 != tot);
            }
        }
        /// <summary>
        /// Same reserve-then-write sequence for long buffers.
        /// </summary>
        public static unsafe int ReplaceLocations(
            int* pCont, int tot,
            long* po, int l,
            long* pd, int lf,
            long* pr, int lr,
            bool clean,
            bool noCopStack)
        {
            int cRet = ReserveLocations(
                pCont, tot,
                po, l,
                pd, lf, lr, clean
            );
            if (cRet > 0) {
                ReplaceLocations(
                    pCont, tot, pd, pr, lr, noCopStack
                );
            }
            return cRet;
        }

        /// <summary>
        /// ulong reinterprets to long, which has the same size.
        /// </summary>
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, ulong* p, ulong r)
        {
            ReplaceLocations(
                pCont, tot, (long*)p, (long)r
            );
        }
        public static unsafe void ReplaceLocations(
            int* pCont, int tot, ulong* p,
            ulong* pr, int lfr,
            bool noCopStack)
        {
            ReplaceLocations(
                pCont, tot, (long*)p, (long*)pr, lfr,
                noCopStack
            );
        }
        public static unsafe int ReplaceLocations(
            int* pCont, int tot,
            ulong* po, int l,
            ulong* pd, int lf,
            ulong* pr, int lr,
            bool clean,
            bool noCopStack)
        {
            return ReplaceLocations(
                pCont, tot,
                (long*)po, l,
                (long*)pd, lf,
                (long*)pr, lr,
                clean,
                noCopStack
            );
        }

        /// <summary>
        /// Returns the offset of the first non-zero byte among the l bytes at p, or -1 if all are
        /// zero or l &lt; 1. A non-zero int picks its half by a short read, then the short's first
        /// byte decides between two offsets. This holds on either byte order, since a non-zero
        /// short with a zero first byte must have a non-zero second byte.
        /// </summary>
        public static unsafe int IndexOfNoZero(byte* p, int l) {
            if (l < 2) {
                return l == 1 && *p != 0 ? 0 : -1;
            }
            // lReale keeps the original length, so lReale - l is always the offset of the current
            // p.
            int lReale = l;
            // Each pass tests 16 bytes as four ints; for example, a non-zero second int whose
            // first short is zero puts the hit at offset +6 or +7 of the block.
            for (; l > 15; p += 16) {
                if (l <= 15) {
                    break;
                }
                if (*(int*)p != 0) {
                    if (*(short*)p != 0) {
                        return *p != 0 ? lReale - l
                            : lReale - l + 1;
                    }
                    return *(p + 2) != 0 ? lReale - l + 2
                        : lReale - l + 3;
                }
                if (*((int*)p + 1) != 0) {
                    if (*((short*)p + 2) != 0) {
                        return *(p + 4) != 0 ? lReale - l + 4
                            : lReale - l + 5;
                    }
                    return *(p + 6) != 0 ? lReale - l + 6
                        : lReale - l + 7;
                }
                if (*((int*)p + 2) != 0) {
                    if (*((short*)p + 4) != 0) {
                        return *(p + 8) != 0 ? lReale - l + 8
                            : lReale - l + 9;
                    }
                    return *(p + 10) != 0 ? lReale - l + 10
                        : lReale - l + 11;
                }
                if (*((int*)p + 3) != 0) {
                    if (*((short*)p + 6) != 0) {
                        return *(p + 12) != 0 ? lReale - l + 12
                            : lReale - l + 13;
                    }
                    return *(p + 14) != 0 ? lReale - l + 14
                        : lReale - l + 15;
                }
                l -= 16;
            }
            // After the loop 0 to 15 bytes remain, tested in blocks of 8, 4, 2 and 1 according to
            // the bits of l.
            if (l == 0) {
                return -1;
            }
            if ((l & 8) != 0) {
                if (*(int*)p != 0) {
                    if (*(short*)p != 0) {
                        return *p != 0 ? lReale - l
                            : lReale - l + 1;
                    }
                    return *(p + 2) != 0 ? lReale - l + 2
                        : lReale - l + 3;
                }
                if (*((int*)p + 1) != 0) {
                    if (*((short*)p + 2) != 0) {
                        return *(p + 4) != 0 ? lReale - l + 4
                            : lReale - l + 5;
                    }
                    return *(p + 6) != 0 ? lReale - l + 6
                        : lReale - l + 7;
                }
                p += 8;
                l -= 8;                
            }
            // For example, with l = 21 and only byte 18 non-zero, the loop clears bytes 0 to 15
            // and leaves l = 5. The 8 test is skipped, the int at 16 is non-zero, its first short
            // is zero and byte 18 is non-zero, so the result is 21 - 5 + 2 = 18.
            if ((l & 4) != 0) {
                if (*(int*)p != 0) {
                    if (*(short*)p != 0) {
                        return *p != 0 ? lReale - l
                            : lReale - l + 1;
                    }
                    return *(p + 2) != 0 ? lReale - l + 2
                        : lReale - l + 3;
                }
                p += 4;
                l -= 4;
            }
            if ((l & 2) != 0) {
                if (*(short*)p != 0) {
                    return *p != 0 ? lReale - l
                        : lReale - l + 1;
                }
                p += 2;
                l -= 2;
            }
            // A single remaining byte is the last of the buffer, at lReale - 1.
            if (l == 1 && *p != 0) {
                return lReale - 1;
            }
            return -1;
        }

        /// <summary>
        /// ReplaceMinor on chars without zeroing the freed end and with the stack copy of pf
        /// allowed.
        /// </summary>
        public static unsafe int ReplaceMinor(
            bool alwaysCopy,
            char* po, char* pc, char* pd, int l, out int lFinal,
            char* pf, int lf,
            char* pr, int lr
        ) {
            return ReplaceMinor(alwaysCopy, po, pc, pd, l, out lFinal, pf, lf, pr, lr, false, false);
        }

        /// <summary>
        /// ReplaceLocations on chars without zeroing and with the stack copy of pr allowed.
        /// </summary>
        public static unsafe int ReplaceLocations(
            int* pCont, int tot,
            char* po, int l,
            char* pd, int lf,
            char* pr, int lr)
        {
            return ReplaceLocations(pCont, tot, po, l, pd, lf, pr, lr, false, false);
        }
    }
}
