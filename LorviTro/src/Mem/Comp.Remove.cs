/*
 * Finds every non-overlapping occurrence of an element sequence in a raw buffer. It also compacts
 * buffers by dropping a single value, a whole sequence, any member of a set of values, or sections
 * at given start positions. All removers follow one scheme: scan left to right, copy each kept run
 * [ofi, i) to pd+lFinal, move ofi past the removed part, then copy the tail and optionally zero
 * the freed end with General.Clean. When pd starts inside the source range, the whole source is
 * first moved to pd, so the compaction runs in place with the write index never ahead of the read
 * index. Signed and unsigned element types are reinterpreted as same-width byte, char, int or long
 * pointers and forwarded, so all matching is bitwise equality.
 */
using System;
using LorviTro.Col;
using LorviTro.Lit;
namespace LorviTro.Mem
{
	/// <summary>
	/// Functions to compare and remove character sequences.
	/// </summary>
	public static unsafe partial class Comp
	{
		/// <summary>
		/// If <b>pf</b> is found in <b>p</b> <i>(<b>l</b> length)</i>, adds <b>sum</b> to the occurrences and returns the list.
		/// </summary>
		/// <param name="ret">List to use to store the occurrences. If <var>null</var>, it will be created.</param>
		/// <param name="sum">Number to add to the occurrences.</param>
		/// <param name="p">Memory pointer to <i>char</i>, start pointer in the memory.</param>
		/// <param name="l">Memory length.</param>
		/// <param name="pf">Memory pointer to the <i>char</i> sequence to locate within <b>p</b>.</param>
		/// <param name="lf">Sequence length of <b>pf</b>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Ints Locations(Ints ret, int sum, char* p, int l, char* pf, int lf, Boolean noCopStack) {
			// Short cases come first. A one-element pattern goes to the single-char overload. A
			// pattern at least as long as the buffer can only match when both lengths are equal,
			// at offset 0. Otherwise, with l above 0, the caller gets back an empty list, or ret
			// as passed. When l is 0 or negative, ret is returned untouched, so it may still be
			// null.
			if(lf < 2 || lf >= l) {
				if(lf == 1)
					return Locations(ret, sum, p, l, *pf);
				if(l>0) {
					// Equal compares all l elements, so the only possible hit is the whole buffer,
					// and it is recorded as sum itself: a 3-char buffer equal to a 3-char pattern
					// with sum 7 yields [7].
					if(lf == l && Equal(p, pf, l)) {
						if(ret == null)
							ret = new Ints(1);
						ret.Append(sum);
					} else if(ret == null)
						ret = new Ints();
				}
				return ret;
			} else if(ret == null)
				ret = new Ints();
			// o is declared before the stack check because its address is what the check compares
			// with General.MinimumStack. It is then reused as the remaining length and as each
			// match offset.
			Int32 o;
			// The pattern is copied into a stackalloc buffer only when all of these hold: the
			// caller allows it, pf lies above General.MaximumStack, more than 127 positions remain
			// beyond one pattern length, the pattern has fewer than 2048 elements, and the local o
			// lies above General.MinimumStack. The copy lives until this method returns, which
			// covers every read of pf below.
			if(!noCopStack && (void*)pf>General.MaximumStack && l-lf>127 && lf<2048 && (void*)(&o)>General.MinimumStack) {
				Char* cp = stackalloc Char[lf];
				General.Copy(pf, cp, lf);
				// From here on only the stack copy is read; the caller's pattern memory is not
				// touched again.
				pf = cp;
			}
			// The first search covers the whole buffer.
			o = l;
			// With a non-zero offset, p is moved back and l forward by sum, so p+sum is still the
			// real buffer start and l-sum is still the count left to search. sum then doubles as
			// the absolute position that gets reported. For sum 10 and l 6, l becomes 16 and p+10
			// equals the original p.
			if(sum!=0) {
				l += sum;
				p -= sum;
			}
			do {
				// Searches the o elements that start at the current position; the index returned
				// is relative to that position, and -1 means no further match.
				o = IndexOf(p+sum, o, pf, lf, true);
				if(o==-1)
					break;
				// Adds the relative hit to the running position, which already includes the
				// caller's offset, and records the result.
				ret.Append(sum += o);
				// Skipping the whole pattern keeps matches from overlapping: in aaaa the pattern
				// aa is reported at 0 and 2, never at 1.
				sum += lf;
				// Elements still left after the match, measured in the shifted coordinates set up
				// above.
				o = l-sum;
			} while(lf <= o);
			return ret;
		}
		/// <summary>
		/// If <b>pf</b> is found in <b>p</b> <i>(<b>l</b> length)</i>, adds <b>sum</b> to the occurrences and returns the list.
		/// </summary>
		/// <param name="ret">List to use to store the occurrences. If <var>null</var>, it will be created.</param>
		/// <param name="sum">Number to add to the occurrences.</param>
		/// <param name="p">Memory pointer to <i>sbyte</i>, start pointer in the memory.</param>
		/// <param name="l">Memory length.</param>
		/// <param name="pf">Memory pointer to the <i>sbyte</i> sequence to locate within <b>p</b>.</param>
		/// <param name="lf">Sequence length of <b>pf</b>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Ints Locations(Ints ret, int sum, sbyte* p, int l, sbyte* pf, int lf, Boolean noCopStack)
		{
			// sbyte equality is equality of the same bits, so searching the same memory read as
			// byte gives the same positions.
			return Locations(ret, sum, (byte*)p, l, (byte*)pf, lf, noCopStack);
		}
		/// <summary>
		/// If <b>pf</b> is found in <b>p</b> <i>(<b>l</b> length)</i>, adds <b>sum</b> to the occurrences and returns the list.
		/// </summary>
		/// <param name="ret">List to use to store the occurrences. If <var>null</var>, it will be created.</param>
		/// <param name="sum">Number to add to the occurrences.</param>
		/// <param name="p">Memory pointer to <i>short</i>, start pointer in the memory.</param>
		/// <param name="l">Memory length.</param>
		/// <param name="pf">Memory pointer to the <i>short</i> sequence to locate within <b>p</b>.</param>
		/// <param name="lf">Sequence length of <b>pf</b>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Ints Locations(Ints ret, int sum, short* p, int l, short* pf, int lf, Boolean noCopStack)
		{
			// short and char are both 16 bits wide. Reading the same memory as char finds the same
			// positions, since equal bit patterns count as equal.
			return Locations(ret, sum, (char*)p, l, (char*)pf, lf, noCopStack);
		}
		/// <summary>
		/// If <b>pf</b> is found in <b>p</b> <i>(<b>l</b> length)</i>, adds <b>sum</b> to the occurrences and returns the list.
		/// </summary>
		/// <param name="ret">List to use to store the occurrences. If <var>null</var>, it will be created.</param>
		/// <param name="sum">Number to add to the occurrences.</param>
		/// <param name="p">Memory pointer to <i>ushort</i>, start pointer in the memory.</param>
		/// <param name="l">Memory length.</param>
		/// <param name="pf">Memory pointer to the <i>ushort</i> sequence to locate within <b>p</b>.</param>
		/// <param name="lf">Sequence length of <b>pf</b>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Ints Locations(Ints ret, int sum, ushort* p, int l, ushort* pf, int lf, Boolean noCopStack)
		{
			// ushort and char share width and bit layout, so the char search finds the same
			// positions.
			return Locations(ret, sum, (char*)p, l, (char*)pf, lf, noCopStack);
		}
		/// <summary>
		/// Removes all the sequences of bytes that matches <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of bytes of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pc">Check pointer of the original memory. Can be <b>po</b> or <var>null</var> (is the same as <b>po</b>). To check does not support overlap.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the sequense of bytes to match and remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 Remove(Boolean alwaysCopy, byte* po, byte* pc, byte* pd, Int32 l, out Int32 lFinal, byte* pf, Int32 lf, Boolean clean, Boolean noCopStack) {
			// Handles a pattern that is empty, negative in length, or not shorter than the buffer.
			// Only lf equal to l can remove anything, and then it removes the whole buffer. Every
			// other case returns 0 and only passes data through to pd.
			if(lf >= l || lf < 1) {
				if(lf == l) {
					// pc defaults to po for this whole-buffer comparison, just as in the main path
					// below.
					if(pc==null)
						pc = po;
					// A one-element buffer is compared directly, and longer ones with Equal over
					// all l elements. When lf and l are both 0, neither test applies and the call
					// falls through as a no-op.
					if((lf == 1 && *pc==*pf) || (lf > 1 && Equal(pc, pf, l))) {
						// The whole buffer was the pattern, so nothing is kept.
						lFinal = 0;
						// Zeroing happens only together with alwaysCopy, so an in-place call with
						// clean set but alwaysCopy unset leaves the matched bytes in place.
						if(clean)
							if(alwaysCopy)
								General.Clean(pd, l);
						return 1;
					}
				}
				// Nothing was removed. In place, the length stays l. A separate pd receives the
				// data only with alwaysCopy; otherwise lFinal 0 tells the caller that pd was not
				// written.
				if(po==pd)
					lFinal = l;
				else if(alwaysCopy && l>0) {
					// Move rather than Copy is used because po and pd may overlap here, and the
					// overlap step below is not reached on this path.
					General.Move(po, pd, l);
					lFinal = l;
				} else
					lFinal = 0;
				return 0;
			}
			// When pd starts inside the source, compacting forward from po would overwrite source
			// elements before they are read. The whole source is moved to pd first and po then
			// points there, so the loops below work in place. For po at 0, pd at 3 and l 10, pd-po
			// is 3 and the move happens. A pd at or before po, or 10 or more past it, is left as
			// is.
			if(pd>po && (Int32)(pd-po)<l) {
				// A check pointer that is absent or equal to po is redirected to the moved data. A
				// distinct check buffer equal to pd would be overwritten by the move, so that
				// combination throws instead.
				if(pc==null || po==pc)
					pc = pd;
				else if(pc==pd)
					throw new ArgumentException(Errors.PC_EQUAL_PD, "pc,pd");
				General.Move(po, pd, l);
				po = pd;
			} else if(pc==null)
				pc = po;
			// r counts removed occurrences, ofi is the source index where the next kept run
			// starts, and lFinal is the write index in pd.
			Int32 r = 0, ofi = 0, o;
			lFinal = 0;
			// A one-element pattern is matched by a direct scan. The do-while needs at least one
			// element, which holds because lf < l here gives l of at least 2.
			if(lf==1) {
				Int32 i = 0;
				Byte s = *pf;
				do {
					// Matching reads pc while the kept data comes from po, so pc must line up
					// index for index with po over all l elements.
					if(pc[i]==s) {
						r ++;
						o = i - ofi;
						// Adjacent matches leave an empty run, and the copy is skipped.
						if(o!=0) {
							// Trace for aXbXc removing X: at i 1, a is copied and ofi becomes 2;
							// at i 3, b is copied and ofi becomes 4. The tail step then adds c,
							// giving lFinal 3 and r 2.
							General.Copy(po+ofi, pd+lFinal, o);
							lFinal += o;
						}
						// Exactly one element is dropped per hit, so the next kept run starts
						// right after it.
						ofi = i + 1; //lf = 1
					}
				} while(++i!=l);
			} else {
				Int32 o2;
				// Same stack-copy rule as in Locations. For bytes the 2048-element cap is also
				// 2048 bytes.
				if(!noCopStack && (void*)pf>General.MaximumStack && l-lf>127 && lf<2048 && (void*)(&o2)>General.MinimumStack) {
					Byte* cp = stackalloc Byte[lf];
					General.Copy(pf, cp, lf);
					pf = cp;
				}
				// o is the length still to search, and it starts as the whole buffer.
				o = l;
				do {
					// The search starts at ofi in pc and returns an offset relative to ofi.
					o = IndexOf(pc+ofi, o, pf, lf, true);
					if(o==-1)
						break;
					r ++;
					// Elements before the match are kept. ofi is advanced to the match start so
					// the next step can jump over the pattern.
					if(o!=0) {
						General.Copy(po+ofi, pd+lFinal, o);
						lFinal += o;
						ofi += o;
					}
					// ofi jumps past the match, so matches never overlap, and o becomes what is
					// left. Trace for abXYcdXY removing XY: the hit at 2 copies ab and gives ofi
					// 4, o 4; the hit at 2 copies cd and gives ofi 8, o 0. The loop ends with
					// lFinal 4 and r 2.
					o = l-(ofi+=lf);
				} while(lf <= o);
			}
			// After any removal, the tail following the last match is copied, so lFinal ends at l
			// - r*lf.
			if(r!=0) {
				o = l-ofi;
				if(o!=0) {
					General.Copy(po+ofi, pd+lFinal, o);
					lFinal += o;
				}
				// Zeroes the l-lFinal freed elements at the end of pd. When nothing was kept and
				// alwaysCopy is unset, no zeroing is done.
				if(clean && (lFinal!=0 || alwaysCopy))
					General.Clean(pd+lFinal, l-lFinal);
			} else if(po==pd)
				lFinal = l;
			else if(alwaysCopy) {
				General.Copy(po, pd, l);
				lFinal = l;
			}
			return r;
		}
		/// <summary>
		/// Removes all the sequences of sbytes that matches <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of bytes of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pc">Check pointer of the original memory. Can be <b>po</b> or <var>null</var> (is the same as <b>po</b>). To check does not support overlap.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the sequense of sbytes to match and remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 Remove(Boolean alwaysCopy, sbyte* po, sbyte* pc, sbyte* pd, Int32 l, out Int32 lFinal, sbyte* pf, Int32 lf, Boolean clean, Boolean noCopStack)
		{
			// Byte equality over the same memory matches sbyte equality, so every pointer,
			// including the check pointer, is reinterpreted and forwarded.
			return Comp.Remove(alwaysCopy, (byte*)po, (byte*)pc, (byte*)pd, l, out lFinal, (byte*)pf, lf, clean, noCopStack);
		}
		/// <summary>
		/// Removes all the sequences of bytes that matches at least one of the bytes of the sequence pointed by <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of bytes of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pc">Check pointer of the original memory. Can be <b>po</b> or <var>null</var> (is the same as <b>po</b>). To check does not support overlap.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the sequense of bytes to match and remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 RemoveAny(Boolean alwaysCopy, byte* po, byte* pc, byte* pd, Int32 l, out Int32 lFinal, byte* pf, Int32 lf, Boolean clean, Boolean noCopStack) {
			// A one-element set is the same as removing a sequence of length 1, so it goes to
			// Remove. An empty or negative-length set, or an empty buffer, removes nothing and
			// only passes the data through.
			if(lf<2 || l<1) {
				if(lf==1)
					return Remove(alwaysCopy, po, pc, pd, l, out lFinal, pf, lf, clean, noCopStack);
				if(po==pd)
					lFinal = l;
				else if(alwaysCopy && l>0) {
					// Move is used because po and pd may overlap, and the overlap step below is
					// not reached on this path.
					General.Move(po, pd, l);
					lFinal = l;
				} else
					lFinal = 0;
				return 0;
			}
			// Same overlap handling as Remove: the source is moved into pd, po points at it, and
			// pc is redirected, or the call throws when pc is a separate pointer equal to pd.
			if(pd>po && (Int32)(pd-po)<l) {
				if(pc==null || po==pc)
					pc = pd;
				else if(pc==pd)
					throw new ArgumentException(Errors.PC_EQUAL_PD, "pc,pd");
				General.Move(po, pd, l);
				po = pd;
			} else if(pc==null)
				pc = po;
			// r counts removed elements, ofi marks the start of the next kept run, and lFinal is
			// the write index in pd.
			Int32 r = 0, ofi = 0, o;
			lFinal = 0;
			Int32 i = 0, fI;
			Byte b;
			Int32 o2;
			// The stack copy is made before the scan because the set is read once for every source
			// element.
			if(!noCopStack && (void*)pf>General.MaximumStack && l-lf>127 && lf<2048 && (void*)(&o2)>General.MinimumStack) {
				Byte* cp = stackalloc Byte[lf];
				General.Copy(pf, cp, lf);
				pf = cp;
			}
			// Each source element is compared with the set entries in order, and the first equal
			// entry removes it. Duplicate values in the set therefore never remove an element
			// twice.
			do {
				fI = 0;
				// Matching reads pc while kept data is copied from po, so the two must line up
				// index for index.
				b = pc[i];
				do {
					if(b==pf[fI]) {
						r ++;
						o = i - ofi;
						if(o!=0) {
							General.Copy(po+ofi, pd+lFinal, o);
							lFinal += o;
						}
						// One element is dropped per hit. Trace for a,b;c with the set ,; : the
						// hits at 1 and 3 keep a and b, the tail adds c, so lFinal is 3 and r is
						// 2.
						ofi	= i + 1; //lf = 1
						break;
					}
				} while(++fI!=lf);
			} while(++i!=l);
			if(r!=0) {
				o = l-ofi;
				if(o!=0) {
					General.Copy(po+ofi, pd+lFinal, o);
					lFinal += o;
				}
				// Each removal drops exactly one element and all others are copied, so r equals
				// l-lFinal, and zeroing r elements clears exactly the freed end of pd.
				if(clean && (lFinal!=0 || alwaysCopy))
					General.Clean(pd+lFinal, r);
			} else if(po==pd)
				lFinal = l;
			else if(alwaysCopy) {
				General.Copy(po, pd, l);
				lFinal = l;
			}
			return r;
		}
		/// <summary>
		/// Removes all the sequences of sbytes that matches at least one of the sbytes of the sequence pointed by <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of bytes of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pc">Check pointer of the original memory. Can be <b>po</b> or <var>null</var> (is the same as <b>po</b>). To check does not support overlap.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the sequense of sbytes to match and remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 RemoveAny(Boolean alwaysCopy, sbyte* po, sbyte* pc, sbyte* pd, Int32 l, out Int32 lFinal, sbyte* pf, Int32 lf, Boolean clean, Boolean noCopStack)
		{
			// Bitwise equality is the same for sbyte and byte, so the byte scan removes the same
			// elements.
			return RemoveAny(alwaysCopy, (byte*)po, (byte*)pc, (byte*)pd, l, out lFinal, (byte*)pf, lf, clean, noCopStack);
		}
		/// <summary>
		/// Removes sections of a memory pointed bybte <b>po</b> <i>(<b>l</b> length)</i> <b>in place</b>
		/// </summary>
		/// <param name="pCont">Pointer of location array of each occurrence.</param>
		/// <param name="tot">Number of locations in <b>pCont</b>. If <b>tot</b> is 0 or <b>lf</b> less than 1, return <b>l</b>.</param>
		/// <param name="po">Start pointer for the original memory <i>(there is full support for overlap)</i></param>
		/// <param name="l">Original memory length.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="lf">Length of sequence deleted</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <returns>The final memory length, 0 if the memory completly filled with <i>0x0</i>.</returns>
		public static Int32 RemoveLocations(Int32* pCont, Int32 tot, byte* po, Int32 l, byte* pd, Int32 lf, Boolean clean) {
			// On this early return nothing is written to pd, even when pd differs from po.
			if(lf<1 || tot<1)
				return l;
			// An empty buffer with sections still to remove is rejected.
			if(l<1)
				throw new ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			Int32 rf, oFin, c, d, e;
			// When tot*lf equals l, every element is removed. pCont is not read, the result is 0,
			// and pd is zeroed when clean is set. rf is reset below and reused as the write index.
			if((l-(rf = tot*lf))==0) {
				if(clean)
					General.Clean(pd, l);
				return 0;
			}
			// A destination starting inside the source receives the whole source first, so the
			// compaction then runs in place with writes never ahead of reads.
			if(pd!=po && pd>po && (Int32)(pd-po)<l) {
				General.Move(po, pd, l);
				po = pd;
			}
			// c indexes pCont, d is the source index just past the previous removed section, and
			// rf is the write index in pd.
			oFin = c = d = 0;
			rf = 0;
			do {
				// pCont must hold ascending, non-overlapping starts relative to po, each with e+lf
				// no greater than l, such as Locations gives with sum 0. A start equal to d means
				// the sections touch, and no run is copied.
				if((e = pCont[c])!=d) {
					oFin = e-d;
					General.Copy(po+d, pd+rf, oFin);
					rf += oFin;
				}
				// Jumps over the removed section.
				d = e+lf;
			} while(++c!=tot);
			// Copies what follows the last section. Trace for l 10, lf 2 and positions 1 and 5:
			// runs [0,1), [3,5) and [7,10) are copied, so rf is 6, which is 10 - 2*2, and 4
			// elements get zeroed.
			oFin = l-(d);
			if(oFin!=0) {
				General.Copy(po+d, pd+rf, oFin);
				rf += oFin;
			}
			// Zeroes the l-rf freed elements at the end of pd.
			if(clean)
				General.Clean(pd+rf, l-rf);
			return rf;
		}
		/// <summary>
		/// Removes sections of a memory pointed bysbyte <b>po</b> <i>(<b>l</b> length)</i> <b>in place</b>
		/// </summary>
		/// <param name="pCont">Pointer of location array of each occurrence.</param>
		/// <param name="tot">Number of locations in <b>pCont</b></param>
		/// <param name="po">Start pointer for the original memory <i>(there is full support for overlap)</i></param>
		/// <param name="l">Original memory length.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="lf">Length of sequence deleted</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <returns>The final memory length, 0 if the memory completly filled with <i>0x0</i>.</returns>
		public static Int32 RemoveLocations(Int32* pCont, Int32 tot, sbyte* po, Int32 l, sbyte* pd, Int32 lf, Boolean clean)
		{
			// sbyte and byte share width, so the same sections are cut from the same memory.
			return Comp.RemoveLocations(pCont, tot, (byte*)po, l, (byte*)pd, lf, clean);
		}
		/// <summary>
		/// Removes all the sequences of chars that matches <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of chars of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pc">Check pointer of the original memory. Can be <b>po</b> or <var>null</var> (is the same as <b>po</b>). To check does not support overlap.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the sequense of bytes to match and remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 Remove(Boolean alwaysCopy, char* po, char* pc, char* pd, Int32 l, out Int32 lFinal, char* pf, Int32 lf, Boolean clean, Boolean noCopStack) {
			// Same whole-buffer test as the byte version, on char elements: only lf equal to l can
			// remove anything, and then it removes all of the buffer.
			if(lf >= l || lf < 1) {
				if(lf == l) {
					if(pc==null)
						pc = po;
					// With lf and l both 0, neither test applies and the call passes through as a
					// no-op.
					if((lf == 1 && *pc==*pf) || (lf>1 && Equal(pc, pf, l))) {
						lFinal = 0;
						// Zeroing needs alwaysCopy as well, so an in-place call leaves the matched
						// chars untouched.
						if(clean)
							if(alwaysCopy)
								General.Clean(pd, l);
						return 1;
					}
				}
				// No removal. pd gets a copy only with alwaysCopy, and lFinal 0 signals that a
				// separate pd was not written.
				if(po==pd)
					lFinal = l;
				else if(alwaysCopy && l>0) {
					General.Move(po, pd, l);
					lFinal = l;
				} else
					lFinal = 0;
				return 0;
			}
			// Moves the source to pd when pd starts inside it, so the compaction below runs in
			// place. A separate check pointer equal to pd would be overwritten, so that case
			// throws.
			if(pd>po && (Int32)(pd-po)<l) {
				if(pc==null || po==pc)
					pc = pd;
				else if(pc==pd)
					throw new ArgumentException(Errors.PC_EQUAL_PD, "pc,pd");
				General.Move(po, pd, l);
				po = pd;
			} else if(pc==null)
				pc = po;
			// r counts removed occurrences, ofi is the start of the next kept source run, and
			// lFinal is the write position in pd.
			Int32 r = 0, ofi = 0, o;
			lFinal = 0;
			if(lf==1) {
				Int32 i = 0;
				Char s = *pf;
				do {
					// The test reads pc and the copy reads po. After an overlap move, a defaulted
					// pc points at the same moved data.
					if(pc[i]==s) {
						r ++;
						o = i - ofi;
						if(o!=0) {
							General.Copy(po+ofi, pd+lFinal, o);
							lFinal += o;
						}
						// One char is dropped per hit, so the next kept run starts right after it.
						ofi = i + 1;
					}
				} while(++i!=l);
			} else {
				Int32 o2;
				// For char the cap is 1024 elements, which is 2048 bytes. The other conditions
				// match the byte version.
				if(!noCopStack && (void*)pf>General.MaximumStack && l-lf>127 && lf<1024 && (void*)(&o2)>General.MinimumStack) {
					Char* cp = stackalloc Char[lf];
					General.Copy(pf, cp, lf);
					pf = cp;
				}
				o = l;
				do {
					// The search runs over the o chars of pc that start at ofi and returns an
					// offset relative to ofi, or -1 when absent.
					o = IndexOf(pc+ofi, o, pf, lf, true);
					if(o==-1)
						break;
					r++;
					// The chars before the match are kept, and ofi is moved to the match start.
					if(o!=0) {
						General.Copy(po+ofi, pd+lFinal, o);
						lFinal += o;
						ofi += o;
					}
					// Skipping lf chars keeps matches from overlapping: in aaaa, removing aa drops
					// both pairs and leaves nothing.
					o = l-(ofi+=lf);
				} while(lf <= o);
			}
			// The tail after the last match is copied, so lFinal ends at l - r*lf.
			if(r!=0) {
				o = l-ofi;
				if(o!=0) {
					General.Copy(po+ofi, pd+lFinal, o);
					lFinal += o;
				}
				// Zeroes the freed l-lFinal chars at the end of pd, except when nothing was kept
				// and alwaysCopy is unset.
				if(clean && (lFinal!=0 || alwaysCopy))
					General.Clean(pd+lFinal, l-lFinal);
			} else if(po==pd)
				lFinal = l;
			else if(alwaysCopy) {
				General.Copy(po, pd, l);
				lFinal = l;
			}
			return r;
		}
		/// <summary>
		/// Removes all the sequences of shorts that matches <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of shorts of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pc">Check pointer of the original memory. Can be <b>po</b> or <var>null</var> (is the same as <b>po</b>). To check does not support overlap.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the sequense of shorts to match and remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 Remove(Boolean alwaysCopy, short* po, short* pc, short* pd, Int32 l, out Int32 lFinal, short* pf, Int32 lf, Boolean clean, Boolean noCopStack)
		{
			// short and char share 16 bits, so the char version matches the same bit patterns.
			return Comp.Remove(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, out lFinal, (char*)pf, lf, clean, noCopStack);
		}
		/// <summary>
		/// Removes all the sequences of ushorts that matches <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of ushorts of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pc">Check pointer of the original memory. Can be <b>po</b> or <var>null</var> (is the same as <b>po</b>). To check does not support overlap.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the sequense of ushorts to match and remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 Remove(Boolean alwaysCopy, ushort* po, ushort* pc, ushort* pd, Int32 l, out Int32 lFinal, ushort* pf, Int32 lf, Boolean clean, Boolean noCopStack)
		{
			// ushort and char share 16 bits, so the char version matches the same bit patterns.
			return Comp.Remove(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, out lFinal, (char*)pf, lf, clean, noCopStack);
		}
		/// <summary>
		/// Removes all the sequences of chars that matches at least one of the chars of the sequence pointed by <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of chars of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pc">Check pointer of the original memory. Can be <b>po</b> or <var>null</var> (is the same as <b>po</b>). To check does not support overlap.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the sequense of chars to match and remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 RemoveAny(Boolean alwaysCopy, char* po, char* pc, char* pd, Int32 l, out Int32 lFinal, char* pf, Int32 lf, Boolean clean, Boolean noCopStack) {
			// A single-char set goes to the sequence Remove. An empty set or empty buffer removes
			// nothing and only passes the data through.
			if(lf<2 || l<1) {
				if(lf==1)
					return Remove(alwaysCopy, po, pc, pd, l, out lFinal, pf, lf, clean, noCopStack);
				if(po==pd)
					lFinal = l;
				else if(alwaysCopy && l>0) {
					// Move is used because source and destination may overlap on this path.
					General.Move(po, pd, l);
					lFinal = l;
				} else
					lFinal = 0;
				return 0;
			}
			// Same overlap rule as Remove, including the redirect of pc and the throw when a
			// separate pc equals pd.
			if(pd>po && (Int32)(pd-po)<l) {
				if(pc==null || po==pc)
					pc = pd;
				else if(pc==pd)
					throw new ArgumentException(Errors.PC_EQUAL_PD, "pc,pd");
				General.Move(po, pd, l);
				po = pd;
			} else if(pc==null)
				pc = po;
			Int32 r = 0, ofi = 0, o;
			lFinal = 0;
			Int32 i = 0, fI;
			Char b;
			Int32 o2;
			// Stack copy of the set under the char cap of 1024 elements, made before the scan that
			// reads the set for every source char.
			if(!noCopStack && (void*)pf>General.MaximumStack && l-lf>127 && lf<1024 && (void*)(&o2)>General.MinimumStack) {
				Char* cp = stackalloc Char[lf];
				General.Copy(pf, cp, lf);
				pf = cp;
			}
			// Each source char is compared with the set entries in order, and the first equal
			// entry removes it.
			do {
				fI = 0;
				b = pc[i];
				do {
					if(b==pf[fI]) {
						r ++;
						o = i - ofi;
						if(o!=0) {
							General.Copy(po+ofi, pd+lFinal, o);
							lFinal += o;
						}
						// Exactly one char is dropped per hit.
						ofi	= i + 1;
						break;
					}
				} while(++fI!=lf);
			} while(++i!=l);
			if(r!=0) {
				o = l-ofi;
				if(o!=0) {
					General.Copy(po+ofi, pd+lFinal, o);
					lFinal += o;
				}
				// Because each removal drops one char and all others are copied, r equals
				// l-lFinal, so zeroing r chars clears the freed end.
				if(clean && (lFinal!=0 || alwaysCopy))
					General.Clean(pd+lFinal, r);
			} else if(po==pd)
				lFinal = l;
			else if(alwaysCopy) {
				General.Copy(po, pd, l);
				lFinal = l;
			}
			return r;
		}
		/// <summary>
		/// Removes all the sequences of shorts that matches at least one of the shorts of the sequence pointed by <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of shorts of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pc">Check pointer of the original memory. Can be <b>po</b> or <var>null</var> (is the same as <b>po</b>). To check does not support overlap.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the sequense of shorts to match and remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 RemoveAny(Boolean alwaysCopy, short* po, short* pc, short* pd, Int32 l, out Int32 lFinal, short* pf, Int32 lf, Boolean clean, Boolean noCopStack)
		{
			// Signed 16-bit values are compared as char bit patterns over the same memory.
			return RemoveAny(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, out lFinal, (char*)pf, lf, clean, noCopStack);
		}
		/// <summary>
		/// Removes all the sequences of ushorts that matches at least one of the ushorts of the sequence pointed by <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of ushorts of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pc">Check pointer of the original memory. Can be <b>po</b> or <var>null</var> (is the same as <b>po</b>). To check does not support overlap.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the sequense of ushorts to match and remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 RemoveAny(Boolean alwaysCopy, ushort* po, ushort* pc, ushort* pd, Int32 l, out Int32 lFinal, ushort* pf, Int32 lf, Boolean clean, Boolean noCopStack)
		{
			// Unsigned 16-bit values are compared as char bit patterns over the same memory.
			return RemoveAny(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, out lFinal, (char*)pf, lf, clean, noCopStack);
		}
		/// <summary>
		/// Removes sections of a memory pointed bychar <b>po</b> <i>(<b>l</b> length)</i> <b>in place</b>
		/// </summary>
		/// <param name="pCont">Pointer of location array of each occurrence.</param>
		/// <param name="tot">Number of locations in <b>pCont</b>. If <b>tot</b> is 0 or <b>lf</b> less than 1, return <b>l</b>.</param>
		/// <param name="po">Start pointer for the original memory <i>(there is full support for overlap)</i></param>
		/// <param name="l">Original memory length.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="lf">Length of sequence deleted</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <returns>The final memory length, 0 if the memory completly filled with <i>0x0</i>.</returns>
		public static Int32 RemoveLocations(Int32* pCont, Int32 tot, char* po, Int32 l, char* pd, Int32 lf, Boolean clean) {
			// Early returns leave pd untouched even when it is a separate buffer.
			if(lf<1 || tot<1)
				return l;
			// An empty buffer with sections still to remove is rejected.
			if(l<1)
				throw new ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			Int32 rf;
			Int32 oFin;
			Int32 c;
			Int32 d;
			Int32 e;
			// When the sections cover every element, pCont is not read and the result is 0, with
			// pd zeroed when clean is set.
			if((l-(rf = tot*lf))==0) {
				if(clean)
					General.Clean(pd, l);
				return 0;
			}
			// A destination starting inside the source first receives the whole source, so the
			// loop below compacts in place.
			if(pd!=po && pd>po && (Int32)(pd-po)<l) {
				General.Move(po, pd, l);
				po = pd;
			}
			// c walks pCont, d is the source index after the previous section, and rf counts chars
			// written to pd.
			oFin = c = d = 0;
			rf = 0;
			do {
				// Positions must be ascending, non-overlapping and within l, relative to po. A
				// position equal to d means touching sections, so nothing is copied between them.
				if((e = pCont[c])!=d) {
					oFin = e-d;
					General.Copy(po+d, pd+rf, oFin);
					rf += oFin;
				}
				// Steps over the removed section of lf chars.
				d = e+lf;
			} while(++c!=tot);
			// The remaining chars after the last section are kept. For l 8, lf 3 and positions 0
			// and 5, only [3,5) is copied and rf is 2.
			oFin = l-(d);
			if(oFin!=0) {
				General.Copy(po+d, pd+rf, oFin);
				rf += oFin;
			}
			// Zeroes the l-rf freed chars at the end of pd.
			if(clean)
				General.Clean(pd+rf, l-rf);
			return rf;
		}
		/// <summary>
		/// Removes sections of a memory pointed byshort <b>po</b> <i>(<b>l</b> length)</i> <b>in place</b>
		/// </summary>
		/// <param name="pCont">Pointer of location array of each occurrence.</param>
		/// <param name="tot">Number of locations in <b>pCont</b>. If <b>tot</b> is 0 or <b>lf</b> less than 1, return <b>l</b>.</param>
		/// <param name="po">Start pointer for the original memory <i>(there is full support for overlap)</i></param>
		/// <param name="l">Original memory length.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="lf">Length of sequence deleted</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <returns>The final memory length, 0 if the memory completly filled with <i>0x0</i>.</returns>
		public static Int32 RemoveLocations(Int32* pCont, Int32 tot, short* po, Int32 l, short* pd, Int32 lf, Boolean clean)
		{
			// short pointers are reinterpreted as char, since both are 16 bits and the positions
			// index elements, not bytes.
			return Comp.RemoveLocations(pCont, tot, (char*)po, l, (char*)pd, lf, clean);
		}
		/// <summary>
		/// Removes sections of a memory pointed byushort <b>po</b> <i>(<b>l</b> length)</i> <b>in place</b>
		/// </summary>
		/// <param name="pCont">Pointer of location array of each occurrence.</param>
		/// <param name="tot">Number of locations in <b>pCont</b>. If <b>tot</b> is 0 or <b>lf</b> less than 1, return <b>l</b>.</param>
		/// <param name="po">Start pointer for the original memory <i>(there is full support for overlap)</i></param>
		/// <param name="l">Original memory length.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="lf">Length of sequence deleted</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <returns>The final memory length, 0 if the memory completly filled with <i>0x0</i>.</returns>
		public static Int32 RemoveLocations(Int32* pCont, Int32 tot, ushort* po, Int32 l, ushort* pd, Int32 lf, Boolean clean)
		{
			// ushort pointers are reinterpreted as char, with positions still counted in 16-bit
			// elements.
			return Comp.RemoveLocations(pCont, tot, (char*)po, l, (char*)pd, lf, clean);
		}
		/// <summary>
		/// Removes in place all the appereances of a <b>byte f</b> of a memory <b>po</b> with a length of <b>l</b> and returns in <b>lFinal</b> <b>the new length</b> of the resulting memory. It's possible to use the same pointer for <b>po</b> and <b>pd</b>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="f">The <i>byte</i> value to remove.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		public static Int32 Remove(Boolean alwaysCopy, byte* po, byte* pd, Int32 l, out Int32 lFinal, byte f, Boolean clean) {
			// Buffers shorter than two are handled apart, so the scan below always has at least
			// two elements. An empty buffer gives lFinal 0 even in place. A single matching byte
			// is removed, and only pd is zeroed when clean is set. A single other byte reports
			// lFinal 1, but is written to pd only with alwaysCopy.
			if(l<2) {
				if(l<1) {
					lFinal = 0;
					return 0;
				}
				if(*po==f) {
					lFinal = 0;
					if(clean)
						*pd = 0;
					return 1;
				}
				if(alwaysCopy)
					*pd = *po;
				lFinal = 1;
				return 0;
			}
			// With no check pointer there is nothing to redirect. A destination inside the source
			// first gets the whole source, so compaction runs in place.
			if(pd!=po && pd>po && (Int32)(pd-po)<l) {
				General.Move(po, pd, l);
				po = pd;
			}
			Int32 r = 0, ofi = 0, o, i;
			lFinal = 0;
			i = 0;
			do {
				// Every byte equal to f ends the current kept run; the run before it is copied to
				// pd+lFinal.
				if(po[i]==f) {
					r++;
					o = i - ofi;
					if(o!=0) {
						General.Copy(po+ofi, pd+lFinal, o);
						lFinal += o;
					}
					// The next kept run starts after the removed byte. For a0b0 removing 0, a and
					// b are kept, giving lFinal 2 and r 2.
					ofi = i + 1;
				}
			} while(++i!=l);
			if(r!=0) {
				o = l-ofi;
				if(o!=0) {
					General.Copy(po+ofi, pd+lFinal, o);
					lFinal += o;
				}
				// All bytes other than the r removed ones were copied, so the r bytes after lFinal
				// are exactly the freed end of pd.
				if(clean && (lFinal!=0 || alwaysCopy))
					General.Clean(pd+lFinal, r);
			} else if(po==pd)
				lFinal = l;
			else if(alwaysCopy) {
				General.Copy(po, pd, l);
				lFinal = l;
			}
			return r;
		}
		/// <summary>
		/// Removes in place all the appereances of a <b>sbyte f</b> of a memory <b>po</b> with a length of <b>l</b> and returns in <b>lFinal</b> <b>the new length</b> of the resulting memory. It's possible to use the same pointer for <b>po</b> and <b>pd</b>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="f">The <i>sbyte</i> value to remove.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		public static Int32 Remove(Boolean alwaysCopy, sbyte* po, sbyte* pd, Int32 l, out Int32 lFinal, sbyte f, Boolean clean)
		{
			// (byte)f keeps the sbyte's bit pattern in the default unchecked context, so -1 is
			// searched as 255 over the same memory.
			return Comp.Remove(alwaysCopy, (byte*)po, (byte*)pd, l, out lFinal, (byte)f, clean);
		}
		/// <summary>
		/// Removes in place all the appereances of a <b>char f</b> of a memory <b>po</b> with a length of <b>l</b> and returns in <b>lFinal</b> <b>the new length</b> of the resulting memory. It's possible to use the same pointer for <b>po</b> and <b>pd</b>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="f">The <i>char</i> value to remove.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		public static Int32 Remove(Boolean alwaysCopy, char* po, char* pd, Int32 l, out Int32 lFinal, char f, Boolean clean) {
			// Short buffers are handled apart, as in the byte version. A lone char equal to f is
			// dropped, and a lone other char reports lFinal 1 whether or not it was copied.
			if(l<2) {
				if(l<1) {
					lFinal = 0;
					return 0;
				}
				if(*po==f) {
					lFinal = 0;
					if(clean)
						*pd = '\0';
					return 1;
				}
				if(alwaysCopy)
					*pd = *po;
				lFinal = 1;
				return 0;
			}
			// Moves the source to pd when pd starts inside it, so the forward compaction never
			// reads a char it has already overwritten.
			if(pd!=po && pd>po && (Int32)(pd-po)<l) {
				General.Move(po, pd, l);
				po = pd;
			}
			Int32 r = 0, ofi = 0, o, i;
			lFinal = 0;
			i = 0;
			do {
				// Each char equal to f closes the kept run before it, which is copied to
				// pd+lFinal.
				if(po[i]==f) {
					r++;
					o = i - ofi;
					if(o!=0) {
						General.Copy(po+ofi, pd+lFinal, o);
						lFinal += o;
					}
					// The next run starts after the dropped char. For xaax removing a, x and x are
					// kept, giving lFinal 2 and r 2.
					ofi = i + 1;
				}
			} while(++i!=l);
			if(r!=0) {
				o = l-ofi;
				if(o!=0) {
					General.Copy(po+ofi, pd+lFinal, o);
					lFinal += o;
				}
				// r chars were dropped and every other char copied, so zeroing r chars after
				// lFinal clears exactly the freed end.
				if(clean && (lFinal!=0 || alwaysCopy))
					General.Clean(pd+lFinal, r);
			} else if(po==pd)
				lFinal = l;
			else if(alwaysCopy) {
				General.Copy(po, pd, l);
				lFinal = l;
			}
			return r;
		}
		/// <summary>
		/// Removes in place all the appereances of a <b>short f</b> of a memory <b>po</b> with a length of <b>l</b> and returns in <b>lFinal</b> <b>the new length</b> of the resulting memory. It's possible to use the same pointer for <b>po</b> and <b>pd</b>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="f">The <i>short</i> value to remove.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		public static Int32 Remove(Boolean alwaysCopy, short* po, short* pd, Int32 l, out Int32 lFinal, short f, Boolean clean)
		{
			// (char)f keeps the 16 bits of the short, so -1 becomes 0xFFFF and matches the same
			// stored values.
			return Comp.Remove(alwaysCopy, (char*)po, (char*)pd, l, out lFinal, (char)f, clean);
		}
		/// <summary>
		/// Removes in place all the appereances of a <b>ushort f</b> of a memory <b>po</b> with a length of <b>l</b> and returns in <b>lFinal</b> <b>the new length</b> of the resulting memory. It's possible to use the same pointer for <b>po</b> and <b>pd</b>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="f">The <i>ushort</i> value to remove.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		public static Int32 Remove(Boolean alwaysCopy, ushort* po, ushort* pd, Int32 l, out Int32 lFinal, ushort f, Boolean clean) {
			// (char)f keeps the 16 bits of the ushort, so the char scan removes the same elements.
			return Comp.Remove(alwaysCopy, (char*)po, (char*)pd, l, out lFinal, (char)f, clean);
		}
		/// <summary>
		/// Removes in place all the appereances of a <b>int f</b> of a memory <b>po</b> with a length of <b>l</b> and returns in <b>lFinal</b> <b>the new length</b> of the resulting memory. It's possible to use the same pointer for <b>po</b> and <b>pd</b>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="f">The <i>int</i> value to remove.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		public static Int32 Remove(Boolean alwaysCopy, int* po, int* pd, Int32 l, out Int32 lFinal, Int32 f, Boolean clean) {
			// Short buffers are handled apart: an empty buffer gives lFinal 0, and a lone element
			// is either removed or reported as lFinal 1.
			if(l<2) {
				if(l<1) {
					lFinal = 0;
					return 0;
				}
				if(*po==f) {
					lFinal = 0;
					if(clean)
						*pd = 0;
					return 1;
				}
				if(alwaysCopy)
					*pd = *po;
				lFinal = 1;
				return 0;
			}
			// A destination starting inside the source first receives the whole source, so the
			// compaction below runs in place.
			if(pd!=po && pd>po && (Int32)(pd-po)<l) {
				General.Move(po, pd, l);
				po = pd;
			}
			Int32 r = 0, ofi = 0, o, i;
			lFinal = 0;
			i = 0;
			do {
				// Each int equal to f ends the kept run before it; that run is copied to
				// pd+lFinal.
				if(po[i]==f) {
					r++;
					o = i - ofi;
					if(o!=0) {
						General.Copy(po+ofi, pd+lFinal, o);
						lFinal += o;
					}
					// One int is dropped per hit. For 1 2 1 3 removing 1, the kept 2 and 3 give
					// lFinal 2 and r 2.
					ofi = i + 1;
				}
			} while(++i!=l);
			if(r!=0) {
				o = l-ofi;
				if(o!=0) {
					General.Copy(po+ofi, pd+lFinal, o);
					lFinal += o;
				}
				// The r removed ints leave r free slots after lFinal, which are zeroed when clean
				// is set.
				if(clean && (lFinal!=0 || alwaysCopy))
					General.Clean(pd+lFinal, r);
			} else if(po==pd)
				lFinal = l;
			else if(alwaysCopy) {
				General.Copy(po, pd, l);
				lFinal = l;
			}
			return r;
		}
		/// <summary>
		/// Removes in place all the appereances of a <b>uint f</b> of a memory <b>po</b> with a length of <b>l</b> and returns in <b>lFinal</b> <b>the new length</b> of the resulting memory. It's possible to use the same pointer for <b>po</b> and <b>pd</b>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="f">The <i>uint</i> value to remove.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		public static Int32 Remove(Boolean alwaysCopy, uint* po, uint* pd, Int32 l, out Int32 lFinal, uint f, Boolean clean) {
			// (Int32)f keeps all 32 bits, so a uint of 4294967295 is searched as -1 over the same
			// memory.
			return Comp.Remove(alwaysCopy, (Int32*)po, (Int32*)pd, l, out lFinal, (Int32)f, clean);
		}
		/// <summary>
		/// Removes in place all the appereances of a <b>long f</b> of a memory <b>po</b> with a length of <b>l</b> and returns in <b>lFinal</b> <b>the new length</b> of the resulting memory. It's possible to use the same pointer for <b>po</b> and <b>pd</b>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="f">The <i>long</i> value to remove.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		public static Int32 Remove(Boolean alwaysCopy, long* po, long* pd, Int32 l, out Int32 lFinal, long f, Boolean clean) {
			// Short buffers are handled apart: an empty buffer gives lFinal 0, and a lone element
			// is either removed or reported as lFinal 1.
			if(l<2) {
				if(l<1) {
					lFinal = 0;
					return 0;
				}
				if(*po==f) {
					lFinal = 0;
					if(clean)
						*pd = 0;
					return 1;
				}
				if(alwaysCopy)
					*pd = *po;
				lFinal = 1;
				return 0;
			}
			// A destination starting inside the source first receives the whole source, so the
			// compaction below runs in place.
			if(pd!=po && pd>po && (Int32)(pd-po)<l) {
				General.Move(po, pd, l);
				po = pd;
			}
			Int32 r = 0, ofi = 0, o, i;
			lFinal = 0;
			i = 0;
			do {
				// Each long equal to f ends the kept run before it, which is then copied to
				// pd+lFinal.
				if(po[i]==f) {
					r++;
					o = i - ofi;
					if(o!=0) {
						General.Copy(po+ofi, pd+lFinal, o);
						lFinal += o;
					}
					// One long is dropped per hit, so the next kept run starts at the following
					// index.
					ofi = i + 1;
				}
			} while(++i!=l);
			if(r!=0) {
				o = l-ofi;
				if(o!=0) {
					General.Copy(po+ofi, pd+lFinal, o);
					lFinal += o;
				}
				// Zeroes the r freed longs after lFinal when clean is set, unless nothing was kept
				// and alwaysCopy is unset.
				if(clean && (lFinal!=0 || alwaysCopy))
					General.Clean(pd+lFinal, r);
			} else if(po==pd)
				lFinal = l;
			else if(alwaysCopy) {
				General.Copy(po, pd, l);
				lFinal = l;
			}
			return r;
		}
		/// <summary>
		/// Removes in place all the appereances of a <b>ulong f</b> of a memory <b>po</b> with a length of <b>l</b> and returns in <b>lFinal</b> <b>the new length</b> of the resulting memory. It's possible to use the same pointer for <b>po</b> and <b>pd</b>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="f">The <i>ulong</i> value to remove.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		public static Int32 Remove(Boolean alwaysCopy, ulong* po, ulong* pd, Int32 l, out Int32 lFinal, ulong f, Boolean clean)
		{
			// (long)f keeps all 64 bits, so the long scan removes the same stored values.
			return Comp.Remove(alwaysCopy, (long*)po, (long*)pd, l, out lFinal, (long)f, clean);
		}
		/// <summary>
		/// Removes all the sequences of bytes that matches at least one of the bytes of the sequence pointed by <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of bytes of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the <i>byte</i> values to remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 RemoveAny(Boolean alwaysCopy, byte* po, byte* pd, Int32 l, out Int32 lFinal, byte* pf, Int32 lf, Boolean clean, Boolean noCopStack) {
			// A one-element set goes to the single-value Remove with *pf. An empty set or empty
			// buffer removes nothing and only passes the data through.
			if(lf<2 || l<1) {
				if(lf==1)
					return Remove(alwaysCopy, po, pd, l, out lFinal, *pf, clean);
				if(po==pd)
					lFinal = l;
				else if(alwaysCopy && l>0) {
					// Move is used because po and pd may overlap on this path.
					General.Move(po, pd, l);
					lFinal = l;
				} else
					lFinal = 0;
				return 0;
			}
			// With no check pointer, an overlapping destination simply receives the whole source
			// first, and the scan then runs in place.
			if(pd!=po && pd>po && (Int32)(pd-po)<l) {
				General.Move(po, pd, l);
				po = pd;
			}
			Int32 r = 0, ofi = 0, o;
			lFinal = 0;
			Int32 i = 0, fI;
			Byte b;
			Int32 o2;
			// Same stack-copy rule as the other byte routines, with a 2048-byte cap, made before
			// the scan because the set is read once per source byte.
			if(!noCopStack && (void*)pf>General.MaximumStack && l-lf>127 && lf<2048 && (void*)(&o2)>General.MinimumStack) {
				Byte* cp = stackalloc Byte[lf];
				General.Copy(pf, cp, lf);
				pf = cp;
			}
			do {
				fI = 0;
				// Both the test and the copy read po, so after an overlap move they see the same
				// moved data.
				b = po[i];
				do {
					// The first set entry equal to the byte removes it. Trace for a,b;c with the
					// set ,; : a and b are copied at the hits, c by the tail, so lFinal is 3 and r
					// is 2.
					if(b==pf[fI]) {
						r ++;
						o = i - ofi;
						if(o!=0) {
							General.Copy(po+ofi, pd+lFinal, o);
							lFinal += o;
						}
						ofi = i + 1;
						break;
					}
				} while(++fI!=lf);
			} while(++i!=l);
			if(r!=0) {
				o = l-ofi;
				if(o!=0) {
					General.Copy(po+ofi, pd+lFinal, o);
					lFinal += o;
				}
				// One byte is dropped per removal, so r equals l-lFinal, and zeroing r bytes
				// clears the freed end of pd.
				if(clean && (lFinal!=0 || alwaysCopy))
					General.Clean(pd+lFinal, r);
			} else if(po==pd)
				lFinal = l;
			else if(alwaysCopy) {
				General.Copy(po, pd, l);
				lFinal = l;
			}
			return r;
		}
		/// <summary>
		/// Removes all the sequences of sbytes that matches at least one of the sbytes of the sequence pointed by <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of bytes of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the <i>sbyte</i> values to remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 RemoveAny(Boolean alwaysCopy, sbyte* po, sbyte* pd, Int32 l, out Int32 lFinal, sbyte* pf, Int32 lf, Boolean clean, Boolean noCopStack)
		{
			// Reinterpreting sbyte as byte keeps the bit patterns, so the same elements are
			// removed.
			return Comp.RemoveAny(alwaysCopy, (byte*)po, (byte*)pd, l, out lFinal, (byte*)pf, lf, clean, noCopStack);
		}
		/// <summary>
		/// Removes all the sequences of chars that matches at least one of the chars of the sequence pointed by <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of bytes of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the <i>char</i> values to remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 RemoveAny(Boolean alwaysCopy, char* po, char* pd, Int32 l, out Int32 lFinal, char* pf, Int32 lf, Boolean clean, Boolean noCopStack) {
			// A one-char set goes to the single-value Remove with *pf. An empty set or empty
			// buffer is passed through without removal.
			if(lf<2 || l<1) {
				if(lf==1)
					return Remove(alwaysCopy, po, pd, l, out lFinal, *pf, clean);
				if(po==pd)
					lFinal = l;
				else if(alwaysCopy && l>0) {
					General.Move(po, pd, l);
					lFinal = l;
				} else
					lFinal = 0;
				return 0;
			}
			// An overlapping destination receives the whole source first, so the compaction below
			// runs in place.
			if(pd!=po && pd>po && (Int32)(pd-po)<l) {
				General.Move(po, pd, l);
				po = pd;
			}
			Int32 r = 0, ofi = 0, o;
			lFinal = 0;
			Int32 i = 0, fI;
			Char b;
			Int32 o2;
			// Stack copy of the set under the char cap of 1024 elements, that is 2048 bytes.
			if(!noCopStack && (void*)pf>General.MaximumStack && l-lf>127 && lf<1024 && (void*)(&o2)>General.MinimumStack) {
				Char* cp = stackalloc Char[lf];
				General.Copy(pf, cp, lf);
				pf = cp;
			}
			do {
				fI = 0;
				// Reading both test and data from po means the scan always sees the moved data
				// after an overlap move.
				b = po[i];
				do {
					// The first equal set entry removes the char and ends the inner loop, so
					// duplicate set values have no extra effect.
					if(b==pf[fI]) {
						r ++;
						o = i - ofi;
						if(o!=0) {
							General.Copy(po+ofi, pd+lFinal, o);
							lFinal += o;
						}
						ofi = i + 1;
						break;
					}
				} while(++fI!=lf);
			} while(++i!=l);
			if(r!=0) {
				o = l-ofi;
				if(o!=0) {
					General.Copy(po+ofi, pd+lFinal, o);
					lFinal += o;
				}
				// r chars were removed and all others copied, so zeroing r chars after lFinal
				// clears exactly the freed end.
				if(clean && (lFinal!=0 || alwaysCopy))
					General.Clean(pd+lFinal, r);
			} else if(po==pd)
				lFinal = l;
			else if(alwaysCopy) {
				General.Copy(po, pd, l);
				lFinal = l;
			}
			return r;
		}
		/// <summary>
		/// Removes all the sequences of shorts that matches at least one of the shorts of the sequence pointed by <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of bytes of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the <i>short</i> values to remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 RemoveAny(Boolean alwaysCopy, short* po, short* pd, Int32 l, out Int32 lFinal, short* pf, Int32 lf, Boolean clean, Boolean noCopStack)
		{
			// short and char are both 16 bits, so the char scan removes the same bit patterns.
			return Comp.RemoveAny(alwaysCopy, (char*)po, (char*)pd, l, out lFinal, (char*)pf, lf, clean, noCopStack);
		}
		/// <summary>
		/// Removes all the sequences of ushorts that matches at least one of the ushorts of the sequence pointed by <b>pf</b> <i>(<b>pf</b> has <b>lf</b> lengh)</i>, of the memory pointetd by <b>po</b> <i>(<b>l</b> length)</i>, to memory pointed by <b>pd</b> <b>full copying</b>. It's possible to use the same pointer for <b>po</b> and <b>pd</b>. <b>lFinal</b> returns the number of bytes of the final memory <i>(the length of the resulting memory)</i>.
		/// </summary>
		/// <param name="alwaysCopy">Copy everything to <b>pd</b></param>
		/// <param name="po">Start pointer for the original memory.</param>
		/// <param name="pd">Write pointer for the final memory.</param>
		/// <param name="l">Original memory length.</param>
		/// <param name="lFinal">Returns the final memory size (removed the occurrences).</param>
		/// <param name="pf">Pointer to the <i>ushort</i> values to remove.</param>
		/// <param name="lf">Length of <b>pf</b>.</param>
		/// <param name="clean">Fill removed space with <i>0x0</i>.</param>
		/// <param name="noCopStack">Do not copy to stack <b>pf</b> if it is needed because its located in the current stack.</param>
		public static Int32 RemoveAny(Boolean alwaysCopy, ushort* po, ushort* pd, Int32 l, out Int32 lFinal, ushort* pf, Int32 lf, Boolean clean, Boolean noCopStack)
		{
			// ushort and char are both 16 bits, so the char scan removes the same bit patterns.
			return Comp.RemoveAny(alwaysCopy, (char*)po, (char*)pd, l, out lFinal, (char*)pf, lf, clean, noCopStack);
		}
		/// <summary>
		/// Removes every sequence of chars that matches <b>pf</b> <i>(<b>lf</b> length)</i>, as the ten-argument form does,
		/// without zeroing the freed space and with the stack copy of <b>pf</b> allowed.
		/// </summary>
		public static Int32 Remove(Boolean alwaysCopy, char* po, char* pc, char* pd, Int32 l, out Int32 lFinal, char* pf, Int32 lf)
		{
			return Comp.Remove(alwaysCopy, po, pc, pd, l, out lFinal, pf, lf, false, false);
		}
		/// <summary>
		/// Occurrences of <b>pf</b> in <b>p</b> plus <b>sum</b>, as the seven-argument form, with the stack copy of <b>pf</b> allowed.
		/// </summary>
		public static Ints Locations(Ints ret, int sum, char* p, int l, char* pf, int lf)
		{
			return Locations(ret, sum, p, l, pf, lf, false);
		}
	}
}
