/*
 * Replaces values inside raw pointer buffers of bytes, chars and integers and returns how many
 * replacements were made. Each family has an in-place overload that searches a compare buffer pc,
 * or the target itself when pc is null, and writes into the target. The copying overloads take a
 * source po and a destination pd. They either move the source into pd first and fall back to the
 * in-place overload, or wait until a first match is found, copy, and recurse in place on the
 * remaining tail. Narrow or unsigned element types are cast to a same-width type and forwarded,
 * and ReplaceMinor also reports the shortened length through lFinal.
 */
using System;
using LorviTro;
using LorviTro.Lit;


namespace LorviTro.Mem
{

	public static  unsafe partial class   Comp
	{

		// ReplaceEqual ===========================================

		public static unsafe int ReplaceEqual(char* p, char* pc, int l
				, char* pf, char* pr, int lfr, bool noCopStack)
		{
			// Patterns that are empty or not shorter than the buffer skip the scan; only a pattern
			// of exactly the buffer's length can match, and then only as the whole buffer.
			if (lfr < 1 || lfr >= l)
			{
				if (lfr == l)
				{
					// pc is the buffer that is compared and p the one written; a null pc means p
					// is compared against itself.
					if (pc == null)
						pc = p;
					if (l == 1)
					{
						if (*pc == *pf)
						{
							*p = *pr;
							return 1;
						}
					}
					else if (lfr > 1 && Comp.Equal(pc, pf, l))
					{
						General.Copy(pr, p, l);
						return 1;
					}
				}

				// Reached for l and lfr both zero, a negative lfr, a pattern longer than the
				// buffer, or a whole-buffer mismatch.
				return 0;
			}

			if (pc == null)
				pc = p;
			// Here 1 <= lfr < l, so l is at least 2 and the do-while loops below always have an
			// element to read.
			int n = 0, i = 0;

			// Single-element pattern: a direct scan where every matching position in pc has its
			// counterpart in p set to the replacement.
			if (lfr == 1)
			{
				char cf = *pf, cr = *pr;
				do
				{
					if (pc[i] == cf)
					{
						n++;
						p[i] = cr;
					}
				} while (++i != l);
				return n;
			}

			// The pattern is copied to a stackalloc buffer when pf lies above
			// General.MaximumStack, the buffer is more than 127 elements longer than the pattern,
			// the pattern is under 1024 chars, and the address of the local lfr lies above
			// General.MinimumStack. The replacement is also copied only when more than 1023
			// elements lie beyond one pattern length.
			if (!noCopStack
				  && l - lfr > 127
					&& lfr < 1024
					&& &lfr > General.MinimumStack)
			{
				if (pf > General.MaximumStack)
				{
					char* pfs = stackalloc char[lfr];
					General.Copy(pf, pfs, lfr);
					pf = pfs;
				}

				if (pr > General.MaximumStack && l - lfr > 1023)
				{
					char* prs = stackalloc char[lfr];
					General.Copy(pr, prs, lfr);
					pr = prs;
				}
			}

			// IndexOf returns k relative to i; after the replacement is written, i jumps past the
			// whole match, so matches never overlap: "aa" in "aaaa" is replaced twice, at 0 and 2.
			// The loop stops once fewer than lfr elements remain.
			do
			{
				int k;
				if ((k = Comp.IndexOf(pc + i, l - i, pf, lfr, true)) == -1)
					break;

				n++;
				General.Copy(pr, p + (i += k), lfr);
				i += lfr;
			} while (l - i >= lfr);

			return n;
		}

		public static unsafe int ReplaceEqual(short* p
				, short* pc, int l, short* pf, short* pr, int lfr, bool noCopStack)
		{
			// Same-width reinterpretation: short, ushort and char are all two bytes and only
			// equality is tested, so sign does not matter; l and lfr stay element counts.
			return ReplaceEqual((char*)p, (char*)pc, l, (char*)pf, (char*)pr, lfr, noCopStack);
		}

		public static unsafe int ReplaceEqual(ushort* p
				, ushort* pc, int l, ushort* pf, ushort* pr, int lfr, bool noCopStack)
		{
			return ReplaceEqual((char*)p, (char*)pc, l, (char*)pf, (char*)pr, lfr, noCopStack);
		}

		public static unsafe int ReplaceEqual(bool alwaysCopy
				, byte* po, byte* pc, byte* pd, int l, byte* pf, byte* pr, int lfr, bool noCopStack)
		{
			// po is the source, pd the destination and pc an optional compare buffer; a
			// destination equal to the source is simply the in-place case.
			if (pd == po)
			   return ReplaceEqual(pd, pc, l, pf, pr, lfr, noCopStack);

 			if (lfr < 1 || lfr >= l)
			{
				if (lfr == l)
				{
					if (pc == null)
						pc = po;
					if (l == 1)
					{
						if (*pc == *pf)
						{
							*pd = *pr;
							return 1;
						}
					}
					else if (lfr > 1 && Comp.Equal(pc, pf, l))
					{
						General.Copy(pr, pd, l);
						return 1;
					}
				}

				// Without alwaysCopy a 0 result leaves pd unwritten; with it pd receives an
				// unchanged copy of po. The l > 0 test keeps Move from getting an empty or
				// negative length.
				if (alwaysCopy && l > 0)
					General.Move(po, pd, l);
				return 0;
			}

			// && binds tighter than ||, so this is alwaysCopy or a destination that starts inside
			// the source; either way the source is moved into pd first and the work is done in
			// place there.
			if (alwaysCopy || pd > po && pd - po < l)
			{
				   // A compare buffer that is the source itself is replaced by pd, which now holds
				   // the same values; a pc equal to pd but distinct from po would be overwritten
				   // by the move before being read, so it is rejected.
				   if (pc == null || po == pc)
					   pc = pd;
				   else
					if (pc == pd)
						throw new ArgumentException(Errors.PC_EQUAL_PD, "pc,pd");

				General.Move(po, pd, l);
				return ReplaceEqual(pd, pc, l, pf, pr, lfr, noCopStack);
			}

			// From here pd does not start inside po and alwaysCopy is false, so pd is written only
			// once a first match is found; a miss returns 0 with pd untouched.
			if (pc == null)
				pc = po;
			else
				if (pc == pd)
					throw new ArgumentException(Errors.PC_EQUAL_PD, "pc,pd");

			int i;
			if (lfr == 1)
			{
				// After the first match, po is copied whole into pd and the tail after the match
				// is finished by the in-place overload with noCopStack set. When pc was po, the
				// tail of pd serves as its own compare buffer; otherwise pc is advanced by the
				// same offset.
				if ((i = Comp.IndexOf(pc, l, *pf)) == -1)
					return 0;
				General.Copy(po, pd, l);
				pd[i] = *pr;
				if (++i == l)
					return 1;
				if (pc == po)
				{
					pd += i;
					return ReplaceEqual(pd, pd, l - i, pf, pr, lfr, true) + 1;
				}
				return ReplaceEqual(pd + i, pc + i, l - i, pf, pr, lfr, true) + 1;
			}

			// When the pattern is not copied to the stack, noCopStack is forced on, so the
			// replacement copy further down also requires every condition that held for the
			// pattern, including the stack headroom test.
			if (!noCopStack)
			{
				if (pf > General.MaximumStack
				  && l - lfr > 127
					&& lfr < 2048
					&& &lfr > General.MinimumStack)
				{
					byte* pfs = stackalloc byte[lfr];
					General.Copy(pf, pfs, lfr);
					pf = pfs;
				}
				else
				   noCopStack = true;
			}

			if ((i = Comp.IndexOf(pc, l, pf, lfr, true)) == -1)
				return 0;

			General.Copy(po, pd, l);
			// i becomes the end of the first match: with l = 8, lfr = 3 and a match at 5, i is 8
			// and one replacement finishes the job without recursion.
			if ((i += lfr) == l)
			{
				General.Copy(pr, pd + i - lfr, lfr);
				return 1;
			}

			if (!noCopStack
				  && l - lfr > 1023)
			{
				byte* prs = stackalloc byte[lfr];
				General.Copy(pr, prs, lfr);
				pr = prs;
			}

			General.Copy(pr, pd + i - lfr, lfr);
			if (pc == po)
			{
				pd += i;
				return ReplaceEqual(pd, pd, l - i
					, pf, pr, lfr, true) + 1;
			}
			// The +1 counts the first match, which the recursive call on the tail never sees.
			return ReplaceEqual(pd + i, pc + i, l - i
					, pf, pr, lfr, true) + 1;
		}

		public static unsafe int ReplaceEqual(bool alwaysCopy
				, sbyte* po, sbyte* pc, sbyte* pd, int l, sbyte* pf, sbyte* pr, int lfr, bool noCopStack)
		{
			return ReplaceEqual(alwaysCopy, (byte*)po, (byte*)pc, (byte*)pd, l
					, (byte*)pf, (byte*)pr, lfr, noCopStack);
		}

		public static unsafe int ReplaceEqual(bool alwaysCopy
			, char* po, char* pc, char* pd, int l, char* pf, char* pr, int lfr, bool noCopStack)
		{
			// Same flow as the byte overload, with the pattern stack limit at 1024 chars, which is
			// 2048 bytes.
			if (pd == po)
			   return ReplaceEqual(pd, pc, l, pf, pr, lfr, noCopStack);

			if (lfr < 1 || lfr >= l)
			{
				if (lfr == l)
				{
					if (pc == null)
						pc = po;
					if (l == 1)
					{
						if (*pc == *pf)
						{
							*pd = *pr;
							return 1;
						}
					}
					else if (lfr > 1 && Comp.Equal(pc, pf, l))
					{
						General.Copy(pr, pd, l);
						return 1;
					}
				}

				if (alwaysCopy && l > 0)
					General.Move(po, pd, l);
				return 0;
			}

			if (alwaysCopy || (pd > po && pd - po < l))
			{
				   if (pc == null || po == pc)
					   pc = pd;
				   else
					if (pc == pd)
						throw new ArgumentException(Errors.PC_EQUAL_PD, "pc,pd");

				General.Move(po, pd, l);
				return ReplaceEqual(pd, pc, l, pf, pr, lfr, noCopStack);
			}

			if (pc == null)
				pc = po;
			else
				if (pc == pd)
					throw new ArgumentException(Errors.PC_EQUAL_PD, "pc,pd");

			int i;
			if (lfr == 1)
			{
				if ((i = Comp.IndexOf(pc, l, *pf)) == -1)
					return 0;
				General.Copy(po, pd, l);
				pd[i] = *pr;
				if (++i == l)
					return 1;
				if (pc == po)
				{
					pd += i;
					return ReplaceEqual(pd, pd, l - i, pf, pr, lfr, true) + 1;
				}
				return ReplaceEqual(pd + i, pc + i, l - i, pf, pr, lfr, true) + 1;
			}

			if (!noCopStack)
			{
				if (pf > General.MaximumStack
				  && l - lfr > 127
					&& lfr < 1024
					&& &lfr > General.MinimumStack)
				{
					char* pfs = stackalloc char[lfr];
					General.Copy(pf, pfs, lfr);
					pf = pfs;
				}
				else
				   noCopStack = true;
			}

			if ((i = Comp.IndexOf(pc, l, pf, lfr, true)) == -1)
				return 0;

			General.Copy(po, pd, l);
			if ((i += lfr) == l)
			{
				General.Copy(pr, pd + i - lfr, lfr);
				return 1;
			}

			if (!noCopStack
				   && l - lfr > 1023)
			{
				char* prs = stackalloc char[lfr];
				General.Copy(pr, prs, lfr);
				pr = prs;
			}

			General.Copy(pr, pd + i - lfr, lfr);
			if (pc == po)
			{
				pd += i;
				return ReplaceEqual(pd, pd, l - i
					, pf, pr, lfr, true) + 1;
			}
			return ReplaceEqual(pd + i, pc + i, l - i
					, pf, pr, lfr, true) + 1;
		}

		public static unsafe int ReplaceEqual(bool alwaysCopy
				, short* po, short* pc, short* pd, int l, short* pf, short* pr, int lfr, bool noCopStack)
		{
			return ReplaceEqual(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l
					, (char*)pf, (char*)pr, lfr, noCopStack);
		}

		public static unsafe int ReplaceEqual(bool alwaysCopy
				, ushort* po, ushort* pc, ushort* pd, int l, ushort* pf, ushort* pr, int lfr, bool noCopStack)
		{
			return ReplaceEqual(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l
					, (char*)pf, (char*)pr, lfr, noCopStack);
		}

		// ReplaceAny ===========

		public static unsafe int ReplaceAny(bool alwaysCopy
				, byte* po, byte* pd, int l, byte* pf, int lf, byte r, bool noCopStack)
		{
			// Every element of po equal to any of the lf values in pf becomes r in pd. A single
			// value is handed to Replace, and an empty set or empty buffer yields 0.
			if (pd == po)
			   return ReplaceAny(pd, l, pf, lf, r, noCopStack);

			if (lf < 2 || l < 1)
			{
				if (lf == 1)
					return Replace(alwaysCopy, po, pd, l, *pf, r);

				if (alwaysCopy && l > 0)
					General.Move(po, pd, l);
				return 0;
			}

			if (alwaysCopy || (pd > po && pd - po < l))
			{
				General.Move(po, pd, l);
				return ReplaceAny(pd, l, pf, lf, r, noCopStack);
			}

			// The limit is 2048 bytes here, 1024 for chars, 512 for ints and 256 for longs, so
			// each stack copy stays under 2048 bytes.
			if (!noCopStack
				   && pf > General.MaximumStack
				   && l - lf > 127
					&& lf < 2048
					&& &lf > General.MinimumStack)
			{
				byte* pfs = stackalloc byte[lf];
				General.Copy(pf, pfs, lf);
				pf = pfs;
			}

			// The first hit is searched in po, so a buffer with no hits leaves pd unwritten. After
			// copying, the tail from the element after the hit is finished in place on pd with
			// noCopStack set.
			int i = Comp.IndexOfAny(po, l, pf, lf, true);
			if (i == -1)
				return 0;

			General.Copy(po, pd, l);
			pd[i] = r;
			if (++i == l)
				return 1;
			pd += i;
			return ReplaceAny(pd, l - i, pf, lf, r, true) + 1;
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
			, byte* po, byte* pc, byte* pd, int l, byte* pf, int lf, byte r, bool noCopStack)
		{
			if (lf < 2 || l < 1)
			{
				// A single value becomes a one-element pattern and replacement held in locals, so
				// ReplaceEqual can address them by pointer.
				if (lf == 1)
				{
					byte f = *pf;
					return ReplaceEqual(alwaysCopy, po, pc, pd, l, &f, &r, 1, true);
				}

				if (alwaysCopy && l > 0)
					General.Move(po, pd, l);
				return 0;
			}

			if (alwaysCopy || pd > po && pd - po < l)
            {
				if (pc == null || po == pc)
					pc = pd;
				else
					if (pc == pd)
						throw new ArgumentException(Errors.PC_EQUAL_PD, "pc,pd");

				General.Move(po, pd, l);
				// After the move the source is pd itself, so later reads through po see the moved
				// values.
				po = pd;
			}
			else
			  if (pc == null)
				 pc = po;

			if (!noCopStack
				   && pf > General.MaximumStack
				   && l - lf > 127
					&& lf < 2048
					&& &lf > General.MinimumStack)
			{
				byte* pfs = stackalloc byte[lf];
				General.Copy(pf, pfs, lf);
				pf = pfs;
			}

			// Hits are found in pc while the copied values come from po; each index found is
			// relative to the current window.
			int i = Comp.IndexOfAny(pc, l, pf, lf, true);
			if (i == -1)
				return 0;

			General.Copy(po, pd, l);
			int n = 0;
			// The window slides past each hit. With pc "xaybzz" and pf {'a','b'}, the first search
			// gives 1 and pd[1] is set. The window moves by 2 to "ybzz", the next search gives 1
			// (original index 3), the window moves to "zz", the search fails, and 2 is returned.
			do
			{
				n++;
				pd[i] = r;
				if (++i == l)
					return n;
				pd += i;
			} while ((i = Comp.IndexOfAny(pc = pc + i, l = l - i, pf, lf, true)) != -1);
			return n;
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
				, sbyte* po, sbyte* pc, sbyte* pd, int l, sbyte* pf, int lf, sbyte r, bool noCopStack)
		{
			// sbyte and byte share a width and equality is the same for both, so the byte overload
			// does the work.
			return ReplaceAny(alwaysCopy, (byte*)po, (byte*)pc, (byte*)pd, l, (byte*)pf, lf, (byte)r
					, noCopStack);
		}

		public static unsafe int ReplaceAny(byte* p, int l, byte* pf, int lf, byte r, bool noCopStack)
		{
			if (lf < 2 || l < 1)
			{
				if (lf == 1)
					return Replace(p, l, *pf, r);

				return 0;
			}

			if (!noCopStack
				   && pf > General.MaximumStack
				   && l - lf > 127
					&& lf < 2048
					&& &lf > General.MinimumStack)
			{
				byte* pfs = stackalloc byte[lf];
				General.Copy(pf, pfs, lf);
				pf = pfs;
			}

			// Each element is compared with the pattern values in order and replaced on the first
			// equal one, so it is counted once even if pf holds duplicates; the guard above
			// ensures l >= 1 before the do-while.
			int n = 0, i = 0;
			do
			{
				for (int j = 0; ; )
				{
					byte x;
					if ((x = p[i]) == pf[j])
					{
						n++;
						p[i] = r;
						break;
					}
					if (++j == lf)
						break;
				}
			} while (++i != l);
			return n;
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
			, sbyte* po, sbyte* pd, int l, sbyte* pf, int lf, sbyte r, bool noCopStack)
		{
			return ReplaceAny(alwaysCopy, (byte*)po, (byte*)pd, l, (byte*)pf, lf, (byte)r
					, noCopStack);
		}

		public static unsafe int ReplaceAny(sbyte* p, int l, sbyte* pf, int lf, sbyte r, bool noCopStack)
		{
			return ReplaceAny((byte*)p, l, (byte*)pf, lf, (byte)r, noCopStack);
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
				, char* po, char* pd, int l, char* pf, int lf, char r, bool noCopStack)
		{
			if (pd == po)
			   return ReplaceAny(pd, l, pf, lf, r, noCopStack);

			if (lf < 2 || l < 1)
			{
				if (lf == 1)
					return Replace(alwaysCopy, po, pd, l, *pf, r);

				if (alwaysCopy && l > 0)
					General.Move(po, pd, l);
				return 0;
			}

			if (alwaysCopy || (pd > po && pd - po < l))
			{
				General.Move(po, pd, l);
				return ReplaceAny(pd, l, pf, lf, r, noCopStack);
			}

			// Same flow as the byte overload; 1024 chars is the same 2048-byte stack limit.
			if (!noCopStack
				   && pf > General.MaximumStack
				   && l - lf > 127
					&& lf < 1024
					&& &lf > General.MinimumStack)
			{
				char* pfs = stackalloc char[lf];
				General.Copy(pf, pfs, lf);
				pf = pfs;
			}

			int i = Comp.IndexOfAny(po, l, pf, lf, true);
			if (i == -1)
				return 0;

			General.Copy(po, pd, l);
			pd[i] = r;
			if (++i == l)
				return 1;
			pd += i;
			return ReplaceAny(pd, l - i, pf, lf, r, true) + 1;
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
			, char* po, char* pc, char* pd, int l, char* pf, int lf, char r, bool noCopStack)
		{
			if (lf < 2 || l < 1)
			{
				if (lf == 1)
				{
					char f = *pf;
					return ReplaceEqual(alwaysCopy, po, pc, pd, l, &f, &r, 1, true);
				}

				if (alwaysCopy && l > 0)
					General.Move(po, pd, l);
				return 0;
			}

			if (alwaysCopy || pd > po && pd - po < l)
            {
				if (pc == null || po == pc)
					pc = pd;
				else
					if (pc == pd)
						throw new ArgumentException(Errors.PC_EQUAL_PD, "pc,pd");

				General.Move(po, pd, l);
				po = pd;
			}
			else
			  if (pc == null)
				 pc = po;

			if (!noCopStack
				   && pf > General.MaximumStack
				   && l - lf > 127
					&& lf < 1024
					&& &lf > General.MinimumStack)
			{
				char* pfs = stackalloc char[lf];
				General.Copy(pf, pfs, lf);
				pf = pfs;
			}

			int i = Comp.IndexOfAny(pc, l, pf, lf, true);
			if (i == -1)
				return 0;

			General.Copy(po, pd, l);
			int n = 0;
			do
			{
				n++;
				pd[i] = r;
				if (++i == l)
					return n;
				pd += i;
			} while ((i = Comp.IndexOfAny(pc = pc + i, l = l - i, pf, lf, true)) != -1);
			return n;
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
				, short* po, short* pc, short* pd, int l, short* pf, int lf, short r, bool noCopStack)
		{
			return ReplaceAny(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, (char*)pf, lf, (char)r
					, noCopStack);
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
				, ushort* po, ushort* pc, ushort* pd, int l, ushort* pf, int lf, ushort r
				, bool noCopStack)
		{
			return ReplaceAny(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, (char*)pf, lf, (char)r
					, noCopStack);
		}

		public static unsafe int ReplaceAny(char* p, int l, char* pf, int lf, char r, bool noCopStack)
		{
			if (lf < 2 || l < 1)
			{
				if (lf == 1)
					return Replace(p, l, *pf, r);

				return 0;
			}

			if (!noCopStack
				   && pf > General.MaximumStack
				   && l - lf > 127
					&& lf < 1024
					&& &lf > General.MinimumStack)
			{
				char* pfs = stackalloc char[lf];
				General.Copy(pf, pfs, lf);
				pf = pfs;
			}

			int n = 0, i = 0;
			do
			{
				for (int j = 0; ; )
				{
					char x;
					if ((x = p[i]) == pf[j])
					{
						n++;
						p[i] = r;
						break;
					}
					if (++j == lf)
						break;
				}
			} while (++i != l);
			return n;
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
				, short* po, short* pd, int l, short* pf, int lf, short r, bool noCopStack)
		{
			return ReplaceAny(alwaysCopy, (char*)po, (char*)pd, l, (char*)pf, lf, (char)r
					, noCopStack);
		}

		public static unsafe int ReplaceAny(short* p, int l, short* pf, int lf, short r, bool noCopStack)
		{
			return ReplaceAny((char*)p, l, (char*)pf, lf, (char)r, noCopStack);
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
				, ushort* po, ushort* pd, int l, ushort* pf, int lf, ushort r, bool noCopStack)
		{
			return ReplaceAny(alwaysCopy, (char*)po, (char*)pd, l, (char*)pf, lf, (char)r
					, noCopStack);
		}

		public static unsafe int ReplaceAny(ushort* p, int l, ushort* pf, int lf, ushort r, bool noCopStack)
		{
			return ReplaceAny((char*)p, l, (char*)pf, lf, (char)r, noCopStack);
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
				, int* po, int* pd, int l, int* pf, int lf, int r, bool noCopStack)
		{
			if (pd == po)
			   return ReplaceAny(pd, l, pf, lf, r, noCopStack);

			if (lf < 2 || l < 1)
			{
				if (lf == 1)
					return Replace(alwaysCopy, po, pd, l, *pf, r);

				if (alwaysCopy && l > 0)
					General.Move(po, pd, l);
				return 0;
			}

			if (alwaysCopy || (pd > po && pd - po < l))
			{
				General.Move(po, pd, l);
				return ReplaceAny(pd, l, pf, lf, r, noCopStack);
			}

			// Same flow for 32-bit values; 512 ints keep the stack copy within the 2048-byte
			// limit.
			if (!noCopStack
				   && pf > General.MaximumStack
				   && l - lf > 127
					&& lf < 512
					&& &lf > General.MinimumStack)
			{
				int* pfs = stackalloc int[lf];
				General.Copy(pf, pfs, lf);
				pf = pfs;
			}

			int i = Comp.IndexOfAny(po, l, pf, lf, true);
			if (i == -1)
				return 0;

			General.Copy(po, pd, l);
			pd[i] = r;
			if (++i == l)
				return 1;
			pd += i;
			return ReplaceAny(pd, l - i, pf, lf, r, true) + 1;
		}

		public static unsafe int ReplaceAny(int* p, int l, int* pf, int lf, int r, bool noCopStack)
		{
			if (lf < 2 || l < 1)
			{
				if (lf == 1)
					return Replace(p, l, *pf, r);

				return 0;
			}

			if (!noCopStack
				   && pf > General.MaximumStack
				   && l - lf > 127
					&& lf < 512
					&& &lf > General.MinimumStack)
			{
				int* pfs = stackalloc int[lf];
				General.Copy(pf, pfs, lf);
				pf = pfs;
			}

			int n = 0, i = 0;
			do
			{
				for (int j = 0; ; )
				{
					int x;
					if ((x = p[i]) == pf[j])
					{
						n++;
						p[i] = r;
						break;
					}
					if (++j == lf)
						break;
				}
			} while (++i != l);
			return n;
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
				, uint* po, uint* pd, int l, uint* pf, int lf, uint r, bool noCopStack)
		{
			// uint is forwarded as int of the same width; only equality is tested, so values above
			// int.MaxValue match unchanged.
			return ReplaceAny(alwaysCopy, (int*)po, (int*)pd, l, (int*)pf, lf, (int)r, noCopStack);
		}

		public static unsafe int ReplaceAny(uint* p, int l, uint* pf, int lf, uint r, bool noCopStack)
		{
			return ReplaceAny((int*)p, l, (int*)pf, lf, (int)r, noCopStack);
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
				, long* po, long* pd, int l, long* pf, int lf, long r, bool noCopStack)
		{
			if (pd == po)
			   return ReplaceAny(pd, l, pf, lf, r, noCopStack);

			if (lf < 2 || l < 1)
			{
				if (lf == 1)
					return Replace(alwaysCopy, po, pd, l, *pf, r);

				if (alwaysCopy && l > 0)
					General.Move(po, pd, l);
				return 0;
			}

			if (alwaysCopy || (pd > po && pd - po < l))
			{
				General.Move(po, pd, l);
				return ReplaceAny(pd, l, pf, lf, r, noCopStack);
			}

			// Same flow for 64-bit values; 256 longs keep the stack copy within the 2048-byte
			// limit.
			if (!noCopStack
				   && pf > General.MaximumStack
				   && l - lf > 127
					&& lf < 256
					&& &lf > General.MinimumStack)
			{
				long* pfs = stackalloc long[lf];
				General.Copy(pf, pfs, lf);
				pf = pfs;
			}

			int i = Comp.IndexOfAny(po, l, pf, lf, true);
			if (i == -1)
				return 0;

			General.Copy(po, pd, l);
			pd[i] = r;
			if (++i == l)
				return 1;
			pd += i;
			return ReplaceAny(pd, l - i, pf, lf, r, true) + 1;
		}

		public static unsafe int ReplaceAny(long* p, int l, long* pf, int lf, long r, bool noCopStack)
		{
			if (lf < 2 || l < 1)
			{
				if (lf == 1)
					return Replace(p, l, *pf, r);

				return 0;
			}

			if (!noCopStack
				   && pf > General.MaximumStack
				   && l - lf > 127
					&& lf < 256
					&& &lf > General.MinimumStack)
			{
				long* pfs = stackalloc long[lf];
				General.Copy(pf, pfs, lf);
				pf = pfs;
			}

			int n = 0, i = 0;
			do
			{
				for (int j = 0; ; )
				{
					long x;
					if ((x = p[i]) == pf[j])
					{
						n++;
						p[i] = r;
						break;
					}
					if (++j == lf)
						break;
				}
			} while (++i != l);
			return n;
		}

		public static unsafe int ReplaceAny(bool alwaysCopy
				, ulong* po, ulong* pd, int l, ulong* pf, int lf, ulong r, bool noCopStack)
		{
			return ReplaceAny(alwaysCopy, (long*)po, (long*)pd, l, (long*)pf, lf, (long)r, noCopStack);
		}

		public static unsafe int ReplaceAny(ulong* p, int l, ulong* pf, int lf, ulong r, bool noCopStack)
		{
			return ReplaceAny((long*)p, l, (long*)pf, lf, (long)r, noCopStack);
		}

        // ReplaceMinor ===================

        public static unsafe int ReplaceMinor(bool alwaysCopy,
			byte* po, byte* pc, byte* pd, int l, out int lFinal, byte* pf, int lf, byte* pr, int lr, bool clean, bool noCopStack)
        {
			// Each match of pf (lf elements) is replaced with the shorter pr (lr elements),
			// compacting the rest, and the result length goes out through lFinal. lr >= lf is
			// always an error, even when the buffer is too short to match, and lr < 1 means plain
			// removal via Remove.
			if (lf >= l || lr < 1 || lr >= lf)
			{
				if (lr >= lf)
				   throw new ArgumentException(Errors.LR_NO_MINOR_LF, "lf,lr");

				if (lr < 1)
					return Remove(alwaysCopy, po, pc, pd, l, out lFinal, pf, lf, clean, noCopStack);

				if (pc == null)
					pc = po;

				// A pattern of exactly the buffer's length can only match as a whole: with l = lf
				// = 5 and lr = 2, lFinal is 2 and clean wipes the 3 freed elements.
				if (lf == l && Comp.Equal(pc, pf, l))
				{
					lFinal = lr;
					if (lr != 1)
						General.Copy(pr, pd, lr);
					else
						*pd = *pr;
					if (clean)
						General.Clean(pd + lr, lf - lr);
					return 1;
				}

				// No match: lFinal is l when pd holds the values, because it is the same buffer or
				// alwaysCopy moved them; otherwise 0 signals that pd was not written.
				if (po == pd)
				   lFinal = l;
				else
				if (alwaysCopy)
				{
					General.Move(po, pd, l);
					lFinal = l;
				}
				else
				   lFinal = 0;
				return 0;
			}

			// Unlike the other copying overloads, alwaysCopy does not force a move here; only a pd
			// that starts inside po does.
			if (pd > po && pd - po < l)
			{
				if (pc == null || po == pc)
					pc = pd;
				else
					if (pc == pd)
						throw new ArgumentException(Errors.PC_EQUAL_PD, "pc,pd");

				General.Move(po, pd, l);
				po = pd;
			}
			else
			  if (pc == null)
				 pc = po;

			if (!noCopStack
				   && l - lf > 127
				   && lf < 2048
				   && &lf > General.MinimumStack)
			{
				if (pf > General.MaximumStack)
				{
					byte* pfs = stackalloc byte[lf];
					General.Copy(pf, pfs, lf);
					pf = pfs;
				}

				// The replacement is copied only when it is longer than one element, because a
				// single element is held in c below.
				if (lr != 1
					   && pr > General.MaximumStack
					   && l - lf > 1023)
				{
					byte* prs = stackalloc byte[lr];
					General.Copy(pr, prs, lr);
					pr = prs;
				}
			}

			// Every match shrinks the output, so lFinal never exceeds i and all writes land before
			// the next position read, which keeps the in-place case with po equal to pd
			// consistent.
			int n = 0, i = 0;
			int M = l;
			lFinal = 0;
			byte c = *pr;
			do
			{
				// M is first the remaining length to search and then the offset of the match
				// within it. With pc "abcXXabcYY", pf "abc" and pr "Z", matches at 0 and 5 produce
				// "ZXXZ", the tail "YY" makes lFinal 6, and 2 is returned.
				M = Comp.IndexOf(pc + i, M, pf, lf, true);
				if (M == -1)
					break;
				n++;
				if (M != 0)
				{
					General.Copy(po + i, pd + lFinal, M);
					lFinal += M;
					i += M;
				}
				if (lr == 1)
					pd[lFinal++] = c;
				else
				{
					General.Copy(pr, pd + lFinal, lr);
					lFinal += lr;
				}
				i += lf;
				M = l - i;
			} while (lf <= M);
			// After any match the unmatched tail is appended, and clean wipes the l - lFinal
			// elements left over from the longer input.
			if (n != 0)
			{
				if ((M = l - i) != 0)
				{
					General.Copy(po + i, pd + lFinal, M);
					lFinal += M;
				}
				if (clean)
					General.Clean(pd + lFinal, l - lFinal);
			}
			else
			if (po == pd)
				lFinal = l;
			else
			if (alwaysCopy)
			{
				// With no match and no overlap, pd gets an unchanged copy only under alwaysCopy;
				// otherwise lFinal stays 0 and pd is untouched.
				General.Copy(po, pd, l);
				lFinal = l;
			}
			return n;
		}

		public static unsafe int ReplaceMinor(bool alwaysCopy,
			sbyte* po, sbyte* pc, sbyte* pd, int l, out int lFinal, sbyte* pf, int lf, sbyte* pr, int lr,
			bool clean, bool noCopStack)
		{
			// sbyte is forwarded as byte of the same width; lFinal passes straight through.
			return ReplaceMinor(alwaysCopy, (byte*)po, (byte*)pc, (byte*)pd, l, out lFinal,
					(byte*)pf, lf, (byte*)pr, lr, clean, noCopStack);
		}

		/// <summary>
		/// In-place ReplaceEqual on chars with the stack copy of pf allowed.
		/// </summary>
		public static unsafe int ReplaceEqual(char* p, char* pc, int l, char* pf, char* pr, int lfr)
		{
			return ReplaceEqual(p, pc, l, pf, pr, lfr, false);
		}
	}
}
