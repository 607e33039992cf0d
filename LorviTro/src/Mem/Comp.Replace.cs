/*
 * Edits buffers of bytes, characters and whole numbers addressed by raw pointers and element
 * counts. Each element width has its own body, and the unsigned or same-width types are
 * reinterpreted onto it, because elements are only compared for equality or copied. The copying
 * forms take a source po and a destination pd that may be the same buffer, a later address inside
 * the source, or a separate area; when pd starts inside the source after po, the whole source is
 * first moved to pd and the work runs there alone. RemoveAny and RemoveLocations compact out
 * values or positions, and ReserveLocations opens gaps at given positions. Exist and the Replace
 * family test for or substitute values, and the returned counts are the new length or the number
 * of changes. Temporary copies use stackalloc when their size and General's stack bounds allow,
 * and otherwise a Heap released with Dispose at the end.
 */
using LorviTro.Lit;

namespace LorviTro.Mem
{
	/// <summary>
	/// static class with support methods for unmanaged memory blocks on byte, sbyte, char, short, ushort, int, uint, long, ulong
	/// </summary>
	public static unsafe partial class Comp
	{
		#region RemoveAny
		/// <summary>
		/// Removes every element of po that equals any of the lf values in pf, writes the kept
		/// elements in order to pd with their count in lFinal, and returns how many were removed.
		/// Example: po {5,1,7,1,9}, pf {1,7}: at i=1 the run {5} is copied and sIndex becomes 2; at
		/// i=2 and i=3 nothing is pending, so only sIndex advances to 3 and then 4; the tail {9} is
		/// copied after the loop, giving pd {5,9}, lFinal 2 and a return of 3.
		/// </summary>
		public static int RemoveAny(bool alwaysCopy, int* po, int* pd, int l, out int lFinal, int* pf, int lf, bool clean, bool noCopStack)
		{
			// With fewer than two values or an empty source no scan is done. A single value is
			// handed to Remove whatever l is; otherwise the only work is an optional straight
			// copy, so lFinal is l when the data ends up in pd and 0 when pd was left untouched.
			if (lf < 2 || l < 1)
			{ //values array byte alone, values empty, removable empty
				if (lf == 1) return Remove(alwaysCopy, po, pd, l, out lFinal, *pf, clean);
				if (po == pd) lFinal = l; //po and pd are equals
				else if (alwaysCopy && l > 0)
				{ //Ok is equal or contains po and pd but contains pf
					General.Move(po, pd, l);
					lFinal = l;
				}
				else lFinal = 0; //lengths less than 1
				return 0; //no modifications made
			}
			// After this move po and pd are the same buffer, so the compaction runs in place, and
			// its write position lFinal never passes the read start sIndex.
			if (pd != po && pd > po && pd - po < l)
			{ //pd is within the source array
				General.Move(po, pd, l); //copy the source array to end of destination array and change source array
				po = pd;
			} //destination array is not within the source array
			int modify = 0;         //number of matches
			int sIndex = 0;         //start position to copy from the source array
			lFinal = 0;             //length destination
			int lcopy;
			int i = 0;              //index to travel the source array
			int j, valueiSource;
			// The values list is copied to stackalloc only when noCopStack is false, pf lies above
			// General.MaximumStack, the source is more than 127 elements longer than the list, the
			// list has fewer than 512 entries (under 2048 bytes), and the address of the local lf
			// is above General.MinimumStack. The caller's list is only read.
			if (!noCopStack && pf > General.MaximumStack && l - lf > 127 && lf < 512 && (void*)&lf > General.MinimumStack)
			{ //copy to stack only if is possible
				int* nf = stackalloc int[lf];
				General.Copy(pf, nf, lf);
				pf = nf;
			}
			// Both do-while loops run at least once, which the guard above allows because it
			// returned unless l >= 1 and lf >= 2.
			do
			{                 //scroll through the entire source array
				j = 0;

				valueiSource = po[i];
				do
				{              //iterate through all the values list
					// The first match ends the inner scan with break, so a value listed twice in
					// pf still removes each source element once, and modify counts removed
					// elements rather than matches.
					if (valueiSource == pf[j])
					{   //check if the values is in the array of the values to be removed from the source
						modify++;           //increment match number
						// Only the kept run since the previous removal, from sIndex up to but
						// excluding i, is flushed; consecutive removals give lcopy 0 and just
						// advance sIndex.
						lcopy = i - sIndex;     //length to copy
						if (lcopy != 0)
						{
							General.Copy(po + sIndex, pd + lFinal, lcopy);
							lFinal += lcopy; //copy data until the removed (but not copy the removed value)
						} //move the starting position to copy after removed value
						sIndex = i + 1;
						break;
					}
				} while (++j != lf);
			} while (++i != l); //iterate until the number of values of the source is finished
			if (modify != 0)
			{         //found at least one removed value
				// The kept elements after the last removal are still pending when the loop ends
				// and are flushed here.
				lcopy = l - sIndex;         //calculates how many must be copied
				if (lcopy != 0)
				{
					General.Copy(po + sIndex, pd + lFinal, lcopy);
					lFinal += lcopy; //all values are copied to the end of source array
				}
				// Every element is either copied or removed, so modify equals l - lFinal and Clean
				// wipes exactly the stale slots behind the result; in the example it clears the
				// three slots from pd+2.
				if (clean && (lFinal != 0 || alwaysCopy))
					General.Clean(pd + lFinal, modify);
			}
			else if (po == pd) lFinal = l; //the values to be removed where not present in the source array
			else if (alwaysCopy)
			{ //the values to be removed where not present in the source array
				General.Copy(po, pd, l); //copy the dource array to destination array
				lFinal = l;
			}
			// A return of 0 means nothing matched; lFinal then shows whether pd holds the data (l)
			// or was not written (0).
			return modify; //number of removed values
		}

		/// <summary>
		/// uint data is reinterpreted as int because only equality is tested, and equality gives
		/// the same result on the same bit patterns.
		/// </summary>
		public static int RemoveAny(bool alwaysCopy, uint* po, uint* pd, int l, out int lFinal, uint* pf, int lf, bool clean, bool noCopStack)
		{
			return RemoveAny(alwaysCopy, (int*)po, (int*)pd, l, out lFinal, (int*)pf, lf, clean, noCopStack);
		}

		/// <summary>
		/// Same algorithm on 64-bit elements; the stack copy limit drops to 256 values, so the copy
		/// again stays under 2048 bytes.
		/// </summary>
		public static int RemoveAny(bool alwaysCopy, long* po, long* pd, int l, out int lFinal, long* pf, int lf, bool clean, bool noCopStack)
		{
			if (lf < 2 || l < 1)
			{ //values array byte alone, values empty, removable empty
				if (lf == 1) return Remove(alwaysCopy, po, pd, l, out lFinal, *pf, clean);
				if (po == pd) lFinal = l; //po and pd are equals
				else if (alwaysCopy && l > 0)
				{ //Ok is equal or contains po and pd but contains pf
					General.Move(po, pd, l);
					lFinal = l;
				}
				else lFinal = 0; //lengths less than 1
				return 0; //no modifications made
			}
			if (pd != po && pd > po && pd - po < l)
			{ //pd is within the source array
				General.Move(po, pd, l); //copy the source array to end of destination array and change source array
				po = pd;
			} //destination array is not within the source array
			int modify = 0;         //number of matches
			int sIndex = 0;         //start position to copy from the source array
			lFinal = 0;             //length destination
			int lcopy;
			int i = 0;              //index to travel the source array
			int j;
			long valueiSource;
			if (!noCopStack && pf > General.MaximumStack && l - lf > 127 && lf < 256 && (void*)&lf > General.MinimumStack)
			{ //copy to stack only if is possible
				long* nf = stackalloc long[lf];
				General.Copy(pf, nf, lf);
				pf = nf;
			}
			do
			{                 //scroll through the entire source array
				j = 0;

				valueiSource = po[i];
				do
				{              //iterate through all the values list
					if (valueiSource == pf[j])
					{   //check if the values is in the array of the values to be removed from the source
						modify++;           //increment match number
						lcopy = i - sIndex;     //length to copy
						if (lcopy != 0)
						{
							General.Copy(po + sIndex, pd + lFinal, lcopy);
							lFinal += lcopy; //copy data until the removed (but not copy the removed value)
						} //move the starting position to copy after removed value
						sIndex = i + 1;
						break;
					}
				} while (++j != lf);
			} while (++i != l); //iterate until the number of values of the source is finished
			if (modify != 0)
			{         //found at least one removed value
				lcopy = l - sIndex;         //calculates how many must be copied
				if (lcopy != 0)
				{
					General.Copy(po + sIndex, pd + lFinal, lcopy);
					lFinal += lcopy; //all values are copied to the end of source array
				}
				if (clean && (lFinal != 0 || alwaysCopy))
					General.Clean(pd + lFinal, modify);
			}
			else if (po == pd) lFinal = l; //the values to be removed where not present in the source array
			else if (alwaysCopy)
			{ //the values to be removed where not present in the source array
				General.Copy(po, pd, l); //copy the dource array to destination array
				lFinal = l;
			}
			return modify; //number of removed values
		}

		/// <summary>
		/// ulong data is reinterpreted as long for the same equality reason.
		/// </summary>
		public static int RemoveAny(bool alwaysCopy, ulong* po, ulong* pd, int l, out int lFinal, ulong* pf, int lf, bool clean, bool noCopStack)
		{
			return RemoveAny(alwaysCopy, (long*)po, (long*)pd, l, out lFinal, (long*)pf, lf, clean, noCopStack);
		}
		#endregion

		#region RemoveLocations
		/// <summary>
		/// Deletes the tot elements whose indexes are listed in pCont, writes the rest in order to
		/// pd and returns the new length. The loop copies the run between consecutive listed
		/// indexes, so pCont is expected to be ascending, without repeats and below l. Example:
		/// l=6, pCont {1,4}: [0,1) goes to pd and res=1, [2,4) follows and res=3, and the tail
		/// [5,6) gives res=4; with clean set, the last two slots of pd are wiped.
		/// </summary>
		public static int RemoveLocations(int* pCont, int tot, byte* po, int l, byte* pd, bool clean)
		{
			// With no positions nothing is copied, even when pd differs from po, and the original
			// length is returned.
			if (tot < 1)
			{
				return l;
			}
			if (l < tot)
			{
				throw new System.ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			}
			int res = l - tot;
			// When every element is removed nothing is copied; with clean set, the whole l-element
			// range of pd is wiped and 0 is returned.
			if (res == 0)
			{
				if (clean) General.Clean(pd, l);
				return 0;
			}
			// A pd that starts inside the source after po receives the whole source first, and the
			// removal then compacts that buffer in place.
			if (pd != po && pd > po && pd - po < l)
			{
				General.Move(po, pd, l);
				po = pd;
			}

			int i = 0;
			int iCont = 0;
			res = 0;
			int posD;
			int count;
			do
			{
				posD = pCont[i];
				if (posD != iCont)
				{
					count = posD - iCont;
					General.Copy(po + iCont, pd + res, count);
					res += count;
				}

				// iCont moves one past the removed index, which marks where the next kept run
				// starts.
				iCont = posD + 1;
			} while (++i != tot);
			posD = l - iCont;
			if (posD != 0)
			{
				General.Copy(po + iCont, pd + res, posD);
				res += posD;
			}
			// l - res equals tot at this point, the number of slots freed at the end of pd.
			if (clean) General.Clean(pd + res, l - res);
			return res;
		}

		/// <summary>
		/// sbyte data uses the byte body because elements are only copied here.
		/// </summary>
		public static int RemoveLocations(int* pCont, int tot, sbyte* po, int l, sbyte* pd, bool clean)
		{
			return RemoveLocations(pCont, tot, (byte*)po, l, (byte*)pd, clean);
		}

		public static int RemoveLocations(int* pCont, int tot, char* po, int l, char* pd, bool clean)
		{
			if (tot < 1)
			{
				return l;
			}
			if (l < tot)
			{
				throw new System.ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			}
			int res = l - tot;
			if (res == 0)
			{
				if (clean) General.Clean(pd, l);
				return 0;
			}
			if (pd != po && pd > po && pd - po < l)
			{
				General.Move(po, pd, l);
				po = pd;
			}

			int i = 0;
			int iCont = 0;
			res = 0;
			int posD;
			int count;
			do
			{
				posD = pCont[i];
				if (posD != iCont)
				{
					count = posD - iCont;
					General.Copy(po + iCont, pd + res, count);
					res += count;
				}

				iCont = posD + 1;
			} while (++i != tot);
			posD = l - iCont;
			if (posD != 0)
			{
				General.Copy(po + iCont, pd + res, posD);
				res += posD;
			}
			if (clean) General.Clean(pd + res, l - res);
			return res;
		}

		/// <summary>
		/// short and ushort share the char body because only the 2-byte element width matters when
		/// elements are just copied.
		/// </summary>
		public static int RemoveLocations(int* pCont, int tot, short* po, int l, short* pd, bool clean)
		{
			return RemoveLocations(pCont, tot, (char*)po, l, (char*)pd, clean);
		}

		public static int RemoveLocations(int* pCont, int tot, ushort* po, int l, ushort* pd, bool clean)
		{
			return RemoveLocations(pCont, tot, (char*)po, l, (char*)pd, clean);
		}

		public static int RemoveLocations(int* pCont, int tot, int* po, int l, int* pd, bool clean)
		{
			if (tot < 1)
			{
				return l;
			}
			if (l < tot)
			{
				throw new System.ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			}
			int res = l - tot;
			if (res == 0)
			{
				if (clean) General.Clean(pd, l);
				return 0;
			}
			if (pd != po && pd > po && pd - po < l)
			{
				General.Move(po, pd, l);
				po = pd;
			}

			int i = 0;
			int iCont = 0;
			res = 0;
			int posD;
			int count;
			do
			{
				posD = pCont[i];
				if (posD != iCont)
				{
					count = posD - iCont;
					General.Copy(po + iCont, pd + res, count);
					res += count;
				}

				iCont = posD + 1;
			} while (++i != tot);
			posD = l - iCont;
			if (posD != 0)
			{
				General.Copy(po + iCont, pd + res, posD);
				res += posD;
			}
			if (clean) General.Clean(pd + res, l - res);
			return res;
		}

		public static int RemoveLocations(int* pCont, int tot, uint* po, int l, uint* pd, bool clean)
		{
			return RemoveLocations(pCont, tot, (int*)po, l, (int*)pd, clean);
		}

		public static int RemoveLocations(int* pCont, int tot, long* po, int l, long* pd, bool clean)
		{
			if (tot < 1)
			{
				return l;
			}
			if (l < tot)
			{
				throw new System.ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			}
			int res = l - tot;
			if (res == 0)
			{
				if (clean) General.Clean(pd, l);
				return 0;
			}
			if (pd != po && pd > po && pd - po < l)
			{
				General.Move(po, pd, l);
				po = pd;
			}

			int i = 0;
			int iCont = 0;
			res = 0;
			int posD;
			int count;
			do
			{
				posD = pCont[i];
				if (posD != iCont)
				{
					count = posD - iCont;
					General.Copy(po + iCont, pd + res, count);
					res += count;
				}

				iCont = posD + 1;
			} while (++i != tot);
			posD = l - iCont;
			if (posD != 0)
			{
				General.Copy(po + iCont, pd + res, posD);
				res += posD;
			}
			if (clean) General.Clean(pd + res, l - res);
			return res;
		}

		public static int RemoveLocations(int* pCont, int tot, ulong* po, int l, ulong* pd, bool clean)
		{
			return RemoveLocations(pCont, tot, (long*)po, l, (long*)pd, clean);
		}
		#endregion

		#region Exist
		/// <summary>
		/// Linear scan that returns true at the first element equal to f; a length of 0 or less
		/// returns false without reading p.
		/// </summary>
		public static bool Exist(byte* p, int l, byte f)
		{
			for (int i = 0; i < l; i++) if (p[i] == f) return true;
			return false;
		}
		public static bool Exist(sbyte* p, int l, sbyte f)
		{
			for (int i = 0; i < l; i++) if (p[i] == f) return true;
			return false;
		}
		public static bool Exist(char* p, int l, char f)
		{
			for (int i = 0; i < l; i++) if (p[i] == f) return true;
			return false;
		}
		public static bool Exist(short* p, int l, short f)
		{
			for (int i = 0; i < l; i++) if (p[i] == f) return true;
			return false;
		}
		public static bool Exist(ushort* p, int l, ushort f)
		{
			for (int i = 0; i < l; i++) if (p[i] == f) return true;
			return false;
		}
		public static bool Exist(int* p, int l, int f)
		{
			for (int i = 0; i < l; i++) if (p[i] == f) return true;
			return false;
		}
		public static bool Exist(uint* p, int l, uint f)
		{
			for (int i = 0; i < l; i++) if (p[i] == f) return true;
			return false;
		}
		public static bool Exist(long* p, int l, long f)
		{
			for (int i = 0; i < l; i++) if (p[i] == f) return true;
			return false;
		}
		public static bool Exist(ulong* p, int l, ulong f)
		{
			for (int i = 0; i < l; i++) if (p[i] == f) return true;
			return false;
		}
		#endregion

		#region ReserveLocations
		/// <summary>
		/// Copies the l elements at po to pd, turning each section of lf elements that starts at an
		/// index in pCont into a section of lr elements, and returns the new length l + tot * (lr -
		/// lf). When the lengths differ, pCont[i] is overwritten with the index in pd where the
		/// i-th reserved section begins, and the reserved slots are not written. Example: l=10,
		/// pCont {2,6}, lf=1, lr=3: [0,2) is copied, pCont[0]=2 and res=5; [3,6) lands at pd+5,
		/// pCont[1]=8 and res=11; [7,10) lands at pd+11, giving 14.
		/// </summary>
		public static int ReserveLocations(int* pCont, int tot, byte* po, int l, byte* pd, int lf, int lr, bool clean)
		{
			// With no positions, nothing is copied and l is returned; an empty source is rejected
			// with ArgumentOutOfRangeException.
			if (tot < 1) return l;
			if (l < 1) throw new System.ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			Heap copy = null;
			// With equal lengths every element keeps its index. A plain move of all l elements is
			// used when lr is below 17 or pd starts inside the source after po; otherwise the loop
			// below copies only the runs outside the reserved sections.
			if (lr == lf)
			{
				if (po == pd) return l; //it is not necessary to move anything from one location to another
				if (lr < 17 || pd > po && pd - po < l)
				{
					General.Move(po, pd, l);
					return l;
				}
			}
			else if (lr > lf)
			{
				// Growing sections write ahead of where they read. When pd is po, starts inside
				// the source, or starts before po by less than the grown length l + tot * (lr -
				// lf), the source is first copied to a separate buffer and read from there.
				if (pd == po || pd > po && pd - po < l || pd < po && po - pd < tot * (lr - lf) + l)
				{ //where expand copy data to end
					// Fewer than 2048 elements go to stackalloc when the address of lf is above
					// General.MinimumStack; otherwise a Heap of l bytes holds the copy, and it is
					// disposed before returning.
					if (l < 2048 && (void*)&lf > General.MinimumStack)
					{ //copy to stack only if is possible
						byte* np = stackalloc byte[l];
						General.Copy(po, np, l);
						po = np;
					}
					else
					{
						copy = new Heap(l, false);
						General.Copy(po, (byte*)(copy.Pointer), l);
						po = (byte*)(copy.Pointer);
					}
				}
			}
			else if (pd > po && pd - po < l)
			{ //first form the beginning
				// Shrinking sections write behind where they read, so a pd inside the source after
				// po only needs the source moved there first; the work then runs in place.
				General.Move(po, pd, l);
				po = pd;
			}

			int i = 0;
			int iCont = 0;
			int posD, count;
			int res = 0;
			if (lr != lf)
			{
				do
				{
					posD = pCont[i];
					if (posD != iCont)
					{
						count = posD - iCont;
						General.Copy(po + iCont, pd + res, count);
						res += count;
					}
					// The position is not read again as a source index, so its slot is reused to
					// report where the reserved section starts in pd.
					pCont[i] = res; //i will not need this information anymore
					res += lr;
					// The next kept run starts after the lf replaced elements, while res has
					// already skipped lr elements in the destination.
					iCont = posD + lf;
				} while (++i < tot);
			}
			else
			{
				do
				{
					// With equal lengths and a separate pd, each kept run goes to the same index
					// it had in po, and pCont is left unchanged.
					posD = pCont[i];
					if (posD != iCont)
					{
						count = posD - iCont;
						General.Copy(po + iCont, pd + iCont, count);
					}
					iCont = posD + lr;
				} while (++i < tot);
				// iCont sits at the end of the last reserved section, and because source and
				// destination indexes coincide it is also the destination length so far.
				res = iCont;
			}
			posD = l - iCont;
			if (posD != 0)
			{
				General.Copy(po + iCont, pd + res, posD);
				res += posD;
			}
			// Only shrinking leaves res below l, and then Clean wipes the l - res stale elements
			// after the result.
			if (clean && l > res) General.Clean(pd + res, l - res);
			if (copy != null) copy.Dispose();
			return res;
		}

		/// <summary>
		/// sbyte data uses the byte body because elements are only copied.
		/// </summary>
		public static int ReserveLocations(int* pCont, int tot, sbyte* po, int l, sbyte* pd, int lf, int lr, bool clean)
		{
			return ReserveLocations(pCont, tot, (byte*)po, l, (byte*)pd, lf, lr, clean);
		}

		/// <summary>
		/// Same steps on 2-byte elements; the stack copy is used below 1024 elements (2048 bytes)
		/// and the Heap is sized l &lt;&lt; 1 bytes.
		/// </summary>
		public static int ReserveLocations(int* pCont, int tot, char* po, int l, char* pd, int lf, int lr, bool clean)
		{
			if (tot < 1) return l;
			if (l < 1) throw new System.ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			Heap copy = null;
			if (lr == lf)
			{
				if (po == pd) return l; //it is not necessary to move anything from one location to another
				if (lr < 17 || pd > po && pd - po < l)
				{
					General.Move(po, pd, l);
					return l;
				}
			}
			else if (lr > lf)
			{
				if (pd == po || pd > po && pd - po < l || pd < po && po - pd < tot * (lr - lf) + l)
				{ //where expand copy data to end
					if (l < 1024 && (void*)&lf > General.MinimumStack)
					{ //copy to stack only if is possible
						char* np = stackalloc char[l];
						General.Copy(po, np, l);
						po = np;
					}
					else
					{
						copy = new Heap(l << 1, false);
						General.Copy(po, (char*)(copy.Pointer), l);
						po = (char*)(copy.Pointer);
					}
				}
			}
			else if (pd > po && pd - po < l)
			{ //first form the beginning
				General.Move(po, pd, l);
				po = pd;
			}

			int i = 0;
			int iCont = 0;
			int posD, count;
			int res = 0;
			if (lr != lf)
			{
				do
				{
					posD = pCont[i];
					if (posD != iCont)
					{
						count = posD - iCont;
						General.Copy(po + iCont, pd + res, count);
						res += count;
					}
					pCont[i] = res; //i will not need this information anymore
					res += lr;
					iCont = posD + lf;
				} while (++i < tot);
			}
			else
			{
				do
				{
					posD = pCont[i];
					if (posD != iCont)
					{
						count = posD - iCont;
						General.Copy(po + iCont, pd + iCont, count);
					}
					iCont = posD + lr;
				} while (++i < tot);
				res = iCont;
			}
			posD = l - iCont;
			if (posD != 0)
			{
				General.Copy(po + iCont, pd + res, posD);
				res += posD;
			}
			if (clean && l > res) General.Clean(pd + res, l - res);
			if (copy != null) copy.Dispose();
			return res;
		}

		public static int ReserveLocations(int* pCont, int tot, short* po, int l, short* pd, int lf, int lr, bool clean)
		{
			return ReserveLocations(pCont, tot, (char*)po, l, (char*)pd, lf, lr, clean);
		}

		public static int ReserveLocations(int* pCont, int tot, ushort* po, int l, ushort* pd, int lf, int lr, bool clean)
		{
			return ReserveLocations(pCont, tot, (char*)po, l, (char*)pd, lf, lr, clean);
		}

		/// <summary>
		/// Same steps on 4-byte elements; the stack copy is used below 512 elements and the Heap is
		/// sized l &lt;&lt; 2 bytes.
		/// </summary>
		public static int ReserveLocations(int* pCont, int tot, int* po, int l, int* pd, int lf, int lr, bool clean)
		{
			if (tot < 1) return l;
			if (l < 1) throw new System.ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			Heap copy = null;
			if (lr == lf)
			{
				if (po == pd) return l; //it is not necessary to move anything from one location to another
				if (lr < 17 || pd > po && pd - po < l)
				{
					General.Move(po, pd, l);
					return l;
				}
			}
			else if (lr > lf)
			{
				if (pd == po || pd > po && pd - po < l || pd < po && po - pd < tot * (lr - lf) + l)
				{ //where expand copy data to end
					if (l < 512 && (void*)&lf > General.MinimumStack)
					{ //copy to stack only if is possible
						int* np = stackalloc int[l];
						General.Copy(po, np, l);
						po = np;
					}
					else
					{
						copy = new Heap(l << 2, false);
						General.Copy(po, (int*)(copy.Pointer), l);
						po = (int*)(copy.Pointer);
					}
				}
			}
			else if (pd > po && pd - po < l)
			{ //first form the beginning
				General.Move(po, pd, l);
				po = pd;
			}

			int i = 0;
			int iCont = 0;
			int posD, count;
			int res = 0;
			if (lr != lf)
			{
				do
				{
					posD = pCont[i];
					if (posD != iCont)
					{
						count = posD - iCont;
						General.Copy(po + iCont, pd + res, count);
						res += count;
					}
					pCont[i] = res; //i will not need this information anymore
					res += lr;
					iCont = posD + lf;
				} while (++i < tot);
			}
			else
			{
				do
				{
					posD = pCont[i];
					if (posD != iCont)
					{
						count = posD - iCont;
						General.Copy(po + iCont, pd + iCont, count);
					}
					iCont = posD + lr;
				} while (++i < tot);
				res = iCont;
			}
			posD = l - iCont;
			if (posD != 0)
			{
				General.Copy(po + iCont, pd + res, posD);
				res += posD;
			}
			if (clean && l > res) General.Clean(pd + res, l - res);
			if (copy != null) copy.Dispose();
			return res;
		}

		public static int ReserveLocations(int* pCont, int tot, uint* po, int l, uint* pd, int lf, int lr, bool clean)
		{
			return ReserveLocations(pCont, tot, (int*)po, l, (int*)pd, lf, lr, clean);
		}

		/// <summary>
		/// Same steps on 8-byte elements; the stack copy is used below 256 elements and the Heap is
		/// sized l &lt;&lt; 3 bytes.
		/// </summary>
		public static int ReserveLocations(int* pCont, int tot, long* po, int l, long* pd, int lf, int lr, bool clean)
		{
			if (tot < 1) return l;
			if (l < 1) throw new System.ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			Heap copy = null;
			if (lr == lf)
			{
				if (po == pd) return l; //it is not necessary to move anything from one location to another
				if (lr < 17 || pd > po && pd - po < l)
				{
					General.Move(po, pd, l);
					return l;
				}
			}
			else if (lr > lf)
			{
				if (pd == po || pd > po && pd - po < l || pd < po && po - pd < tot * (lr - lf) + l)
				{ //where expand copy data to end
					if (l < 256 && (void*)&lf > General.MinimumStack)
					{ //copy to stack only if is possible
						long* np = stackalloc long[l];
						General.Copy(po, np, l);
						po = np;
					}
					else
					{
						copy = new Heap(l << 3, false);
						General.Copy(po, (long*)(copy.Pointer), l);
						po = (long*)(copy.Pointer);
					}
				}
			}
			else if (pd > po && pd - po < l)
			{ //first form the beginning
				General.Move(po, pd, l);
				po = pd;
			}

			int i = 0;
			int iCont = 0;
			int posD, count;
			int res = 0;
			if (lr != lf)
			{
				do
				{
					posD = pCont[i];
					if (posD != iCont)
					{
						count = posD - iCont;
						General.Copy(po + iCont, pd + res, count);
						res += count;
					}
					pCont[i] = res; //i will not need this information anymore
					res += lr;
					iCont = posD + lf;
				} while (++i < tot);
			}
			else
			{
				do
				{
					posD = pCont[i];
					if (posD != iCont)
					{
						count = posD - iCont;
						General.Copy(po + iCont, pd + iCont, count);
					}
					iCont = posD + lr;
				} while (++i < tot);
				res = iCont;
			}
			posD = l - iCont;
			if (posD != 0)
			{
				General.Copy(po + iCont, pd + res, posD);
				res += posD;
			}
			if (clean && l > res) General.Clean(pd + res, l - res);
			if (copy != null) copy.Dispose();
			return res;
		}

		public static int ReserveLocations(int* pCont, int tot, ulong* po, int l, ulong* pd, int lf, int lr, bool clean)
		{
			return ReserveLocations(pCont, tot, (long*)po, l, (long*)pd, lf, lr, clean);
		}
		#endregion

		#region Replace
		/// <summary>
		/// Overwrites in place every element equal to f with r and returns how many were changed;
		/// the early return for a length below 1 keeps the do-while from reading p[0].
		/// </summary>
		public static int Replace(byte* p, int l, byte f, byte r)
		{
			if (l < 1) return 0;
			int modify = 0;
			int i = 0;
			do
			{
				if (p[i] == f)
				{
					modify++;
					p[i] = r;
				}
			}
			while (++i != l);
			return modify;
		}
		public static int Replace(sbyte* p, int l, sbyte f, sbyte r)
		{
			if (l < 1) return 0;
			int modify = 0;
			int i = 0;
			do
			{
				if (p[i] == f)
				{
					modify++;
					p[i] = r;
				}
			}
			while (++i != l);
			return modify;
		}
		public static int Replace(char* p, int l, char f, char r)
		{
			if (l < 1) return 0;
			int modify = 0;
			int i = 0;
			do
			{
				if (p[i] == f)
				{
					modify++;
					p[i] = r;
				}
			}
			while (++i != l);
			return modify;
		}
		public static int Replace(short* p, int l, short f, short r)
		{
			if (l < 1) return 0;
			int modify = 0;
			int i = 0;
			do
			{
				if (p[i] == f)
				{
					modify++;
					p[i] = r;
				}
			}
			while (++i != l);
			return modify;
		}
		public static int Replace(ushort* p, int l, ushort f, ushort r)
		{
			if (l < 1) return 0;
			int modify = 0;
			int i = 0;
			do
			{
				if (p[i] == f)
				{
					modify++;
					p[i] = r;
				}
			}
			while (++i != l);
			return modify;
		}
		public static int Replace(int* p, int l, int f, int r)
		{
			if (l < 1) return 0;
			int modify = 0;
			int i = 0;
			do
			{
				if (p[i] == f)
				{
					modify++;
					p[i] = r;
				}
			}
			while (++i != l);
			return modify;
		}
		public static int Replace(uint* p, int l, uint f, uint r)
		{
			if (l < 1) return 0;
			int modify = 0;
			int i = 0;
			do
			{
				if (p[i] == f)
				{
					modify++;
					p[i] = r;
				}
			}
			while (++i != l);
			return modify;
		}
		public static int Replace(long* p, int l, long f, long r)
		{
			if (l < 1) return 0;
			int modify = 0;
			int i = 0;
			do
			{
				if (p[i] == f)
				{
					modify++;
					p[i] = r;
				}
			}
			while (++i != l);
			return modify;
		}
		public static int Replace(ulong* p, int l, ulong f, ulong r)
		{
			if (l < 1) return 0;
			int modify = 0;
			int i = 0;
			do
			{
				if (p[i] == f)
				{
					modify++;
					p[i] = r;
				}
			}
			while (++i != l);
			return modify;
		}

		/// <summary>
		/// Replaces every f with r while bringing the l elements at po into pd, and returns the
		/// number replaced. When pd is po, the in-place form does all the work; with alwaysCopy or
		/// a pd inside the source after po, the source is moved to pd and replaced there.
		/// </summary>
		public static int Replace(bool alwaysCopy, byte* po, byte* pd, int l, byte f, byte r)
		{
			if (pd == po) return Replace(pd, l, f, r); //all well, the method is called normally
			if (l < 1) return 0;
			if (alwaysCopy || pd > po && pd - po < l)
			{ //pd is within the source array, copy the source array to end of destination array and change source array
				General.Move(po, pd, l);
				return Replace(pd, l, f, r);
			}
			// In the remaining case pd is written only if f occurs: the first occurrence is
			// located, and when there is none, 0 is returned and pd is left untouched.
			int posf = IndexOf(po, l, f);
			if (posf == -1) return 0; //return 0 because not found the value to replace
			// After the copy the first match is set directly, and the in-place form handles only
			// the part after it. Example: po {3,8,3}, f=3: posf=0, pd[0]=r, posf becomes 1, and
			// Replace(pd+1, 2, f, r) returns 1, for a total of 2.
			General.Copy(po, pd, l);
			pd[posf] = r;
			if ((posf += 1) == l) return 1; //no further correspondence
			return Replace(pd + posf, l - posf, f, r) + 1;
		}

		/// <summary>
		/// f and r are cast the same way as the data, so reinterpreting sbyte as byte keeps every
		/// equality result.
		/// </summary>
		public static int Replace(bool alwaysCopy, sbyte* po, sbyte* pd, int l, sbyte f, sbyte r)
		{
			return Replace(alwaysCopy, (byte*)po, (byte*)pd, l, (byte)f, (byte)r);
		}

		public static int Replace(bool alwaysCopy, char* po, char* pd, int l, char f, char r)
		{
			if (pd == po) return Replace(pd, l, f, r); //all well, the method is called normally
			if (l < 1) return 0;
			if (alwaysCopy || pd > po && pd - po < l)
			{ //pd is within the source array, copy the source array to end of destination array and change source array
				General.Move(po, pd, l);
				return Replace(pd, l, f, r);
			}
			int posf = IndexOf(po, l, f);
			if (posf == -1) return 0; //return 0 because not found the value to replace
			General.Copy(po, pd, l);
			pd[posf] = r;
			if ((posf += 1) == l) return 1; //no further correspondence
			return Replace(pd + posf, l - posf, f, r) + 1;
		}

		/// <summary>
		/// short and ushort are reinterpreted as char, and f and r are cast alike.
		/// </summary>
		public static int Replace(bool alwaysCopy, short* po, short* pd, int l, short f, short r)
		{
			return Replace(alwaysCopy, (char*)po, (char*)pd, l, (char)f, (char)r);
		}

		public static int Replace(bool alwaysCopy, ushort* po, ushort* pd, int l, ushort f, ushort r)
		{
			return Replace(alwaysCopy, (char*)po, (char*)pd, l, (char)f, (char)r);
		}

		public static int Replace(bool alwaysCopy, int* po, int* pd, int l, int f, int r)
		{
			if (pd == po) return Replace(pd, l, f, r); //all well, the method is called normally
			if (l < 1) return 0;
			if (alwaysCopy || pd > po && pd - po < l)
			{ //pd is within the source array, copy the source array to end of destination array and change source array
				General.Move(po, pd, l);
				return Replace(pd, l, f, r);
			}
			int posf = IndexOf(po, l, f);
			if (posf == -1) return 0; //return 0 because not found the value to replace
			General.Copy(po, pd, l);
			pd[posf] = r;
			if ((posf += 1) == l) return 1; //no further correspondence
			return Replace(pd + posf, l - posf, f, r) + 1;
		}

		/// <summary>
		/// uint is reinterpreted as int, and f and r are cast alike.
		/// </summary>
		public static int Replace(bool alwaysCopy, uint* po, uint* pd, int l, uint f, uint r)
		{
			return Replace(alwaysCopy, (int*)po, (int*)pd, l, (int)f, (int)r);
		}

		public static int Replace(bool alwaysCopy, long* po, long* pd, int l, long f, long r)
		{
			if (pd == po) return Replace(pd, l, f, r); //all well, the method is called normally
			if (l < 1) return 0;
			if (alwaysCopy || pd > po && pd - po < l)
			{ //pd is within the source array, copy the source array to end of destination array and change source array
				General.Move(po, pd, l);
				return Replace(pd, l, f, r);
			}
			int posf = IndexOf(po, l, f);
			if (posf == -1) return 0; //return 0 because not found the value to replace
			General.Copy(po, pd, l);
			pd[posf] = r;
			if ((posf += 1) == l) return 1; //no further correspondence
			return Replace(pd + posf, l - posf, f, r) + 1;
		}

		public static int Replace(bool alwaysCopy, ulong* po, ulong* pd, int l, ulong f, ulong r)
		{
			return Replace(alwaysCopy, (long*)po, (long*)pd, l, (long)f, (long)r);
		}
		#endregion

		#region ReplaceEqual
		/// <summary>
		/// Finds non-overlapping occurrences of the lfr-element sequence pf in pc, writes pr over
		/// the same positions in p, and returns the number replaced; a null pc means p is both
		/// searched and written. Positions of p outside matches are not written, so a separate p
		/// keeps what it held there.
		/// </summary>
		public static int ReplaceEqual(byte* p, byte* pc, int l, byte* pf, byte* pr, int lfr, bool noCopStack)
		{
			// An empty sequence or one longer than the data never matches, and one exactly as long
			// as the data can match only as a whole, so these cases return 0 or 1 without a scan.
			if (lfr < 1 || lfr >= l)
			{
				if (lfr == l)
				{ //if l equal to lf replace all values with rv if array equal to values
					if (pc == null) pc = p; //all well, the method is called normally
					// A single element is compared directly; longer equal-length data goes to
					// Comp.Equal and is overwritten in full only when all of it matches.
					if (l == 1)
					{ //same size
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
				return 0;
			}
			if (pc == null) pc = p; //all well, the method is called normally
			int modify = 0;
			int i = 0;
			// A one-element sequence reduces to a plain value replace, with the comparison reading
			// pc and the write going to p.
			if (lfr == 1)
			{
				byte f = *pf, r = *pr;
				do
				{
					if (pc[i] == f)
					{
						modify++;
						p[i] = r;
					}
				}
				while (++i != l);
				return modify;
			}
			// pf is copied to stackalloc when noCopStack is false, the data is more than 127
			// elements longer than the sequence, the sequence has fewer than 2048 elements, the
			// address of lfr is above General.MinimumStack, and pf lies above
			// General.MaximumStack. pr is copied only when the data is also more than 1023
			// elements longer.
			if (!noCopStack && l - lfr > 127 && lfr < 2048 && (void*)&lfr > General.MinimumStack)
			{
				if (pf > General.MaximumStack)
				{
					byte* nf = stackalloc byte[lfr];
					General.Copy(pf, nf, lfr);
					pf = nf;
				}
				if (pr > General.MaximumStack && l - lfr > 1023)
				{
					byte* nr = stackalloc byte[lfr];
					General.Copy(pr, nr, lfr);
					pr = nr;
				}
			}
			do
			{
				// The offset found is taken relative to pc + i, and -1 ends the search.
				int sub = IndexOf(pc + i, l - i, pf, lfr, true);
				if (sub == -1) break;
				modify++;
				i += sub;
				General.Copy(pr, p + i, lfr);
				// Skipping the whole replaced sequence keeps matches from overlapping and, when pc
				// is p, keeps the search from reading the replacement just written. Example: pc
				// "abababa", pf "aba": the match at 0 moves i to 3; the search in "baba" gives
				// offset 1, so i becomes 4 and then 7; the loop stops with 2 replacements.
				i += lfr;
			} while (l - i >= lfr);
			return modify;
		}

		/// <summary>
		/// sbyte is reinterpreted as byte, which leaves every equality test unchanged.
		/// </summary>
		public static int ReplaceEqual(sbyte* p, sbyte* pc, int l, sbyte* pf, sbyte* pr, int lfr, bool noCopStack)
		{
			return ReplaceEqual((byte*)p, (byte*)pc, l, (byte*)pf, (byte*)pr, lfr, noCopStack);
		}
		#endregion
	}
}
