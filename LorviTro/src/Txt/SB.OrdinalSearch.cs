/*
 * In-place text operations for SB's character buffer, the array _items with its used length _size.
 * Trimming and quote removal build a Mem.PChar window over the buffer, move that window to the
 * front and shrink _size. Line appends and inserts add "\r\n" or "\n" depending on Unix. Case
 * changes, word wrapping, and Ordinal-based contains, count, equality and index searches pin
 * _items with fixed and pass a pointer and length to the Texts, TxtComp or Mem helpers. Capacity
 * is secured through EnsureAppend or Reserve before any raw write.
 */
namespace LorviTro.Txt {
	using System;
	using Mem;
	using Lit;

	public sealed partial class SB {
		/// <summary>
		/// Builds a Mem.PChar over the used chars with the trim set and the side flags, then keeps
		/// only the window it reports. For example, if _size is 5 and the window starts at pt+2
		/// with length 2, those two chars are copied to index 0 and _size becomes 2.
		/// </summary>
		public unsafe void Trim(bool left, bool right, char[] cTrim) {
			if (_size != 0) {
				var
				 lt = cTrim.Length;
				// An empty trim set leaves the text unchanged, so no PChar is built.
				if (lt != 0) {
					fixed (char* pt = _items, pch = cTrim) {
						var
						 pc = new Mem.PChar(pt, _size, pch, lt, left, right);
						// When the window length equals _size, the text stays as it is and neither
						// the copy nor the size update runs.
						if (pc.Length != _size) { //Speedy
							// The copy is skipped for an empty window and for a window already at
							// the front. In both cases only _size changes, and an empty window
							// sets it to 0.
							if (pc.Length != 0 && pc.Pointer != pt) { //Speedy
								Mem.General.Copy(pc.Pointer, pt, pc.Length);
							}
							_size = pc.Length;
						}
					}
				}
			}
		}
		/// <summary>
		/// Follows the same window-and-compact pattern, but the PChar gets a CharGroup plus a
		/// caller-supplied char pointer and its length. The caller must keep pch valid for lch
		/// chars.
		/// </summary>
		public unsafe void Trim(CharGroup group, char* pch, int lch, bool left, bool right) {
			if (_size != 0) {
				fixed (char* pt = _items) {
					var
					 pc = new Mem.PChar(pt, _size, group, pch, lch, left, right);
					if (pc.Length != _size) { //Speedy
						if (pc.Length != 0 && pc.Pointer != pt) { //Speedy
							Mem.General.Copy(pc.Pointer, pt, pc.Length);
						}
						_size = pc.Length;
					}
				}
			}
		}
		/// <summary>
		/// Follows the same compaction as the other Trim overloads. Here the PChar is built from a
		/// CharGroup and a custom char array.
		/// </summary>
		public unsafe void Trim(CharGroup group, bool left, bool right, char[] custom) {
			if (_size != 0) {
				fixed (char* pt = _items) {
					var
					 pc = new Mem.PChar(pt, _size, left, right, group, custom);
					if (pc.Length != _size) { //Speedy
						if (pc.Length != 0 && pc.Pointer != pt) { //Speedy
							Mem.General.Copy(pc.Pointer, pt, pc.Length);
						}
						_size = pc.Length;
					}
				}
			}
		}
		/// <summary>
		/// Uses the same compaction as Trim. The PChar built from the mode and the two after-trim
		/// flags decides the kept window, and the text is moved to the front if that window starts
		/// later.
		/// </summary>
		public unsafe void RemoveQuotes(RemoveQuotesMode mode, bool afterTrimL, bool afterTrimR) {
			if (_size != 0) {
				fixed (char* pt = _items) {
					var
					 pc = new Mem.PChar(pt, _size, mode, afterTrimL, afterTrimR);
					if (pc.Length != _size) { //Speedy
						if (pc.Length != 0 && pc.Pointer != pt) { //Speedy
							Mem.General.Copy(pc.Pointer, pt, pc.Length);
						}
						_size = pc.Length;
					}
				}
			}
		}
		/// <summary>
		/// Unix selects the line terminator: the two chars '\r','\n' when false, a single '\n' when
		/// true.
		/// </summary>
		public void AppendLine() {
			if (!Unix) {
				AppendItems('\r', '\n');
			}
			else {
				Append('\n');
			}
		}
		public void AppendLine(char item) {
			if (!Unix) {
				AppendItems(item, '\r', '\n');
			}
			else {
				AppendItems(item, '\n');
			}
		}
		/// <summary>
		/// Counts 0 and 1 go to the simpler overloads, and a negative count throws. For example,
		/// count 3 on a non-Unix buffer appends 3 copies of item followed by '\r','\n', so 5 chars
		/// in total.
		/// </summary>
		public unsafe void AppendLine(char item, int count) {
			if (count < 2) {
				if (count == 1) {
					AppendLine(item);
				}
				else if (count == 0) {
					AppendLine();
				}
				else {
					throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
				}
			}
			else {
				// Unix is read once so that the reserved size and the terminator written
				// afterwards agree.
				var
				 u = Unix;
				// Room for the run plus the terminator is reserved before _items is pinned. The
				// pointer ci is taken afterwards, so it refers to whatever array EnsureAppend
				// leaves in _items.
				EnsureAppend(count + (u ? 1 : 2));
				fixed (char* ci = _items) {
					General.Fill(ci + _size, count, item);
					_size += count;
					if (!u) {
						*(int*)(ci + _size) = 655373; //655373==65536*10+13
						_size += 2;
					}
					else {
						ci[_size++] = '\n';
					}
				}
			}
		}
		/// <summary>
		/// An empty array appends only the terminator. Any other array is appended whole through
		/// the pointer overload.
		/// </summary>
		public unsafe void AppendLine(char[] arr) {
			var
			 c = arr.Length;
			if (c != 0) {
				fixed (char* pc = arr) {
					AppendLine(pc, c);
				}
			}
			else {
				AppendLine();
			}
		}
		public unsafe void AppendLine(char[] arr, int count) {
			// A count above the array length throws here. A negative count passes this check and
			// throws in the pointer overload.
			if (arr.Length < count) {
				throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char* pc = arr) {
					AppendLine(pc, count);
				}
			}
			else {
				AppendLine();
			}
		}
		public unsafe void AppendLine(char[] arr, int arrIndex, int count) {
			// The slice must lie inside the array. A negative count passes this test and is
			// rejected by the pointer overload.
			if (arrIndex < 0 || arr.Length < arrIndex + count) {
				throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char* pc = arr) {
					AppendLine(pc + arrIndex, count);
				}
			}
			else {
				AppendLine();
			}
		}
		/// <summary>
		/// The caller must keep arr readable for count chars. Counts of 0 and 1 go to the shorter
		/// overloads, and a negative count throws.
		/// </summary>
		public unsafe void AppendLine(char* arr, int count) {
			if (count < 2) {
				if (count == 1) {
					AppendLine(*arr);
				}
				else if (count == 0) {
					AppendLine();
				}
				else {
					throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
				}
			}
			else {
				var
				 u = Unix;
				// As with the repeated-char overload, capacity for the copied chars plus the
				// terminator is reserved before pinning.
				EnsureAppend(count + (u ? 1 : 2));
				fixed (char* ci = _items) {
					General.Copy(arr, ci + _size, count);
					_size += count;
					if (!u) {
						*(int*)(ci + _size) = 655373; //655373==65536*10+13
						_size += 2;
					}
					else {
						ci[_size++] = '\n';
					}
				}
			}
		}
		/// <summary>
		/// Inserts only a terminator at startIndex. Its length depends on Unix, just as in
		/// AppendLine.
		/// </summary>
		public void InsertLine(int startIndex) {
			if (!Unix) {
				InsertItems(startIndex, '\r', '\n');
			}
			else {
				Insert(startIndex, '\n');
			}
		}
		public void InsertLine(int startIndex, char item) {
			if (!Unix) {
				InsertItems(startIndex, item, '\r', '\n');
			}
			else {
				InsertItems(startIndex, item, '\n');
			}
		}
		/// <summary>
		/// Counts 0 and 1 go to the shorter overloads, and a negative count throws. For larger
		/// counts, Reserve opens a gap of count plus the terminator length at startIndex, and only
		/// then do the Set calls fill it. Reversing that order would overwrite existing text.
		/// </summary>
		public void InsertLine(int startIndex, char item, int count) {
			if (count < 2) {
				if (count == 1) {
					InsertLine(startIndex, item);
				}
				else if (count == 0) {
					InsertLine(startIndex);
				}
				else {
					throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
				}
			}
			else {
				if (!Unix) {
					Reserve(startIndex, count + 2);
					Set(startIndex, item, count);
					SetItems(startIndex + count, '\r', '\n');
				}
				else {
					Reserve(startIndex, count + 1);
					Set(startIndex, item, count);
					Set(startIndex + count, '\n');
				}
			}
		}
		/// <summary>
		/// An empty array inserts just the terminator.
		/// </summary>
		public unsafe void InsertLine(int startIndex, char[] arr) {
			var
			 c = arr.Length;
			if (c != 0) {
				fixed (char* pc = arr) {
					InsertLine(startIndex, pc, c);
				}
			}
			else {
				InsertLine(startIndex);
			}
		}
		public unsafe void InsertLine(int startIndex, char[] arr, int count) {
			// Rejects a count larger than the array. The pointer overload it calls does no count
			// checks of its own.
			if (arr.Length < count) {
				throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char* pc = arr) {
					InsertLine(startIndex, pc, count);
				}
			}
			else {
				InsertLine(startIndex);
			}
		}
		public unsafe void InsertLine(int startIndex, char[] arr, int arrIndex, int count) {
			// The slice arrIndex..arrIndex+count must fit inside the array before it is pinned and
			// offset.
			if (arrIndex < 0 || arr.Length < arrIndex + count) {
				throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char* pc = arr) {
					InsertLine(startIndex, pc + arrIndex, count);
				}
			}
			else {
				InsertLine(startIndex);
			}
		}
		/// <summary>
		/// Performs no validation of count or of the pointer. It opens the gap with Reserve first,
		/// copies count chars into it, then writes the terminator right after them.
		/// </summary>
		public unsafe void InsertLine(int startIndex, char* arr, int count) {
			if (!Unix) {
				Reserve(startIndex, count + 2);
				Set(startIndex, arr, count);
				SetItems(startIndex + count, '\r', '\n');
			}
			else {
				Reserve(startIndex, count + 1);
				Set(startIndex, arr, count);
				Set(startIndex + count, '\n');
			}
		}
		/// <summary>
		/// Culture-aware upper-casing of the whole text, using the instance's TableCase. An empty
		/// buffer is skipped.
		/// </summary>
		public unsafe void ToUpper() {
			if (_size != 0) {
				fixed (char* p = _items) {
					Texts.ToUpper(p, _size, TableCase);
				}
			}
		}
		/// <summary>
		/// The range may end exactly at _size. Negative values or a range running past the used
		/// length throw, and a zero count does nothing.
		/// </summary>
		public unsafe void ToUpper(int startIndex, int count) {
			if (startIndex < 0 || count < 0 || startIndex + count > _size) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char* p = _items) {
					Texts.ToUpper(p + startIndex, count, TableCase);
				}
			}
		}
		/// <summary>
		/// Invariant variant: no case table is passed, so TableCase plays no part.
		/// </summary>
		public unsafe void ToUpperInvariant() {
			if (_size != 0) {
				fixed (char* p = _items) {
					Texts.ToUpperInvariant(p, _size);
				}
			}
		}
		public unsafe void ToUpperInvariant(int startIndex, int count) {
			if (startIndex < 0 || count < 0 || startIndex + count > _size) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char* p = _items) {
					Texts.ToUpperInvariant(p + startIndex, count);
				}
			}
		}
		/// <summary>
		/// Lower-casing counterpart of ToUpper, also driven by TableCase.
		/// </summary>
		public unsafe void ToLower() {
			if (_size != 0) {
				fixed (char* p = _items) {
					Texts.ToLower(p, _size, TableCase);
				}
			}
		}
		public unsafe void ToLower(int startIndex, int count) {
			if (startIndex < 0 || count < 0 || startIndex + count > _size) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char* p = _items) {
					Texts.ToLower(p + startIndex, count, TableCase);
				}
			}
		}
		public unsafe void ToLowerInvariant() {
			if (_size != 0) {
				fixed (char* p = _items) {
					Texts.ToLowerInvariant(p, _size);
				}
			}
		}
		public unsafe void ToLowerInvariant(int startIndex, int count) {
			if (startIndex < 0 || count < 0 || startIndex + count > _size) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char* p = _items) {
					Texts.ToLowerInvariant(p + startIndex, count);
				}
			}
		}
		/// <summary>
		/// Proper-casing of the whole text with TableCase. The result depends entirely on
		/// Texts.ToProper.
		/// </summary>
		public unsafe void ToProper() {
			if (_size != 0) {
				fixed (char* p = _items) {
					Texts.ToProper(p, _size, TableCase);
				}
			}
		}
		public unsafe void ToProper(int startIndex, int count) {
			if (startIndex < 0 || count < 0 || startIndex + count > _size) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char* p = _items) {
					Texts.ToProper(p + startIndex, count, TableCase);
				}
			}
		}
		/// <summary>
		/// Passes the paragraph mode and the stopUpLow flag straight to Texts.ToProper for the
		/// whole buffer.
		/// </summary>
		public unsafe void ToProper(ParagraphMode mPar, bool stopUpLow) {
			if (_size != 0) {
				fixed (char* p = _items) {
					Texts.ToProper(p, _size, mPar, stopUpLow, TableCase);
				}
			}
		}
		/// <summary>
		/// Same range rules as the other ranged case methods, then forwards the mode and flag for
		/// the sub-range.
		/// </summary>
		public unsafe void ToProper(int startIndex, int count, ParagraphMode mPar, bool stopUpLow) {
			if (startIndex < 0 || count < 0 || startIndex + count > _size) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char* p = _items) {
					Texts.ToProper(p + startIndex, count, mPar, stopUpLow, TableCase);
				}
			}
		}
		/// <summary>
		/// Rewrites, in place, every char that TxtComp.ReplaceBlanks treats as blank to a plain
		/// space.
		/// </summary>
		public unsafe void BlankToSpace() {
			if (_size != 0) {
				fixed (char* pc = _items) {
					TxtComp.ReplaceBlanks(pc, _size, ' ');
				}
			}
		}
		/// <summary>
		/// Splits l chars at pc into lines of at most wrap chars and appends them to this buffer.
		/// It prefers breaking at a blank found between medioWrap and wrap. Each emitted line is
		/// preceded by the li chars at pi and by the first pText chars of pc. The text at pl may be
		/// rewritten in place while blanks are collapsed.
		/// </summary>
		unsafe void wrap(char* pc, int l, int medioWrap, int wrap, int pText, char* pi, int li) {
			Mem.PChar
			 pi1, pi2;
			char*
			 pl;
			// The first pText chars serve as a prefix repeated on each line, so the body starts
			// after them and all limits are shifted down by pText.
			if (pText != 0) {
				pl = pc + pText;
				medioWrap -= pText;
				l -= pText;
				wrap -= pText;
			} else {
				pl = pc;
			}
			// l2 is wrap-2 because a forced word split adds " -" after the chunk, which keeps the
			// line at wrap chars.
			int
			 l1, l2 = wrap - 2;
			//Word 
			do {
				l1 = wrap;
				var
				 blank = false;
				// Scans backwards from wrap-1 and stops on the first blank char. If none is found
				// at or above medioWrap, l1 ends at medioWrap-1.
				while (!blank && (l1 = l1 - 1) >= medioWrap) {
					switch (pl[l1]) {
						case '\u0009':
						case '\u0020':
						case '\u0085':
						case '\u00a0':
						case '\u1680':
						case '\u2000':
						case '\u2001':
						case '\u2002':
						case '\u2003':
						case '\u2004':
						case '\u2005':
						case '\u2006':
						case '\u2007':
						case '\u2008':
						case '\u2009':
						case '\u200a':
						case '\u200b':
						case '\u2028':
						case '\u2029':
						case '\u202f':
						case '\u3000':
							blank = true;
							break;
					}
				}
				//Split word
				if (l1 < medioWrap) {
					if (li != 0) {
						Append(pi, li);
					}
					if (pText != 0) {
						Append(pc, pText);
					}
					Append(pl, l2);
					if (!Unix) {
						AppendItems(' ', '-', '\r', '\n');
					}
					else {
						AppendItems(' ', '-', '\n');
					}
					l -= l2;
					pl += l2;
				} else {
					// pi1 is the PChar over the l1 chars before the blank, built with the flags
					// false and true.
					pi1 = new PChar(pl, l1, false, true);
					// If the kept part is shorter than medioWrap, it is closed with a single space
					// and the remaining text, past the blank, is shifted right behind it. Nothing
					// is emitted here; the loop rescans the shortened text.
					if (pi1.Length < medioWrap) {
						pi1.Length++;
						pl[pi1.Length-1] = ' ';
						// l1 is moved past the blank. The third flag is true only when that blank
						// sat at the last scanned position, wrap-1.
						pi2 = new PChar(pl + (l1 += 1), l - l1, l1 == wrap - 1, false);
						General.Copy(pi2.Pointer, pl + pi1.Length, pi2.Length);
						l = pi2.Length + pi1.Length;
					}
					else {
						if (li != 0) {
							Append(pi, li);
						}
						if (pText != 0) {
							Append(pc, pText);
						}
						AppendLine(pi1.Pointer, pi1.Length);
						pl += ++l1;
						l -= l1;
					}
				}
			} while (l > wrap);
			// Emits any remaining text as the last line, with the same indent and prefix.
			if (l != 0) {
				if (li != 0) {
					Append(pi, li);
				}
				if (pText != 0) {
					Append(pc, pText);
				}
				AppendLine(pl, l);
			}
		}
		//Contains
		public unsafe bool Contains(char item, Ordinal comp, bool last) {
			// An empty buffer never contains anything. The last flag is forwarded to TxtComp.Exist
			// unchanged.
			if (_size == 0) {
				return false;
			}
			fixed (char* p = _items) {
				return TxtComp.Exist(p, _size, item, comp, last);
			}
		}
		public unsafe bool Contains(char[] arr, Ordinal comp, bool last) {
			int
			 l2;
			// A needle longer than the text cannot occur, so the search is skipped and false is
			// returned.
			if (_size == 0 || _size < (l2 = arr.Length)) {
				return false;
			}
			fixed (char* p1 = _items) fixed (char* p2 = arr) {
				return TxtComp.Exist(p1, _size, p2, l2, false, comp, last);
			}
		}
		public unsafe bool Contains(char* pf, int lf, Ordinal comp, bool last) {
			// The caller must keep pf valid for lf chars. A needle longer than the text returns
			// false without searching.
			if (_size == 0 || _size < lf) {
				return false;
			}
			fixed (char* pi = _items) {
				return TxtComp.Exist(pi, _size, pf, lf, false, comp, last);
			}
		}
		//Count
		public unsafe int CountOf(char item, int startIndex, Ordinal comp) {
			// startIndex may equal _size, which counts over an empty tail and returns 0. Anything
			// beyond it, or negative, throws.
			if (startIndex > _size || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (startIndex == _size) {
				return 0;
			}
			fixed (char* p = _items) {
				return TxtComp.Count(p + startIndex, _size - startIndex, item, comp);
			}
		}
		public unsafe int CountOf(char item, int startIndex, int count, Ordinal comp) {
			// Negative values, or a range running past _size, throw. A zero-length range counts
			// nothing.
			if (startIndex + count > _size || startIndex < 0 || count < 0) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count == 0) {
				return 0;
			}
			fixed (char* p = _items) {
				return TxtComp.Count(p + startIndex, count, item, comp);
			}
		}
		public unsafe int CountOf(char[] arr, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			int
			 ll = _size - startIndex, l;
			// Returns 0 when the window from startIndex is empty or shorter than the needle.
			if (ll == 0 || ll < (l = arr.Length)) {
				return 0;
			}
			fixed (char* pi = _items) fixed (char* p = arr) {
				return TxtComp.Count(pi + startIndex, ll, p, l, false, comp);
			}
		}
		public unsafe int CountOf(char[] arr, int startIndex, int count, Ordinal comp) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			int
			 l;
			// A zero-length range, or a range shorter than the needle, gives 0 before anything is
			// pinned.
			if (count == 0 || count < (l = arr.Length)) {
				return 0;
			}
			fixed (char* pi = _items) fixed (char* p = arr) {
				return TxtComp.Count(pi + startIndex, count, p, l, false, comp);
			}
		}
		public unsafe int CountOf(char* pf, int lf, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			int
			 ll = _size - startIndex;
			// Pointer needle over the tail from startIndex. A tail shorter than lf returns 0.
			if (ll == 0 || ll < lf) {
				return 0;
			}
			fixed (char* pi = _items) {
				return TxtComp.Count(pi + startIndex, ll, pf, lf, false, comp);
			}
		}
		public unsafe int CountOf(char* pf, int lf, int startIndex, int count, Ordinal comp) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			// Returns 0 for an empty range or one shorter than lf.
			if (count == 0 || count < lf) {
				return 0;
			}
			fixed (char* pi = _items) {
				return TxtComp.Count(pi + startIndex, count, pf, lf, false, comp);
			}
		}
		/// <summary>
		/// Counts chars in the tail from startIndex that match any char in items. An empty set or
		/// an empty tail gives 0.
		/// </summary>
		public unsafe int CountOfAny(int startIndex, Ordinal comp, char[] items) {
			if (startIndex > _size || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			int
			 l = items.Length;
			if (l == 0 || startIndex == _size) {
				return 0;
			}
			fixed (char* pi = _items, pf = items) {
				return TxtComp.CountAny(pi + startIndex, _size - startIndex, pf, l, false, comp);
			}
		}
		/// <summary>
		/// Ranged form. An empty set or a zero count returns 0 after the range check.
		/// </summary>
		public unsafe int CountOfAny(int startIndex, int count, Ordinal comp, char[] items) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			int
			 l = items.Length;
			if (l == 0 || count == 0) {
				return 0;
			}
			fixed (char* pi = _items, pf = items) {
				return TxtComp.CountAny(pi + startIndex, count, pf, l, false, comp);
			}
		}
		/// <summary>
		/// A set length below 1 gives 0, so a negative lf is not rejected here.
		/// </summary>
		public unsafe int CountOfAny(int startIndex, char* pf, int lf, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (lf < 1 || startIndex == _size) {
				return 0;
			}
			fixed (char* pi = _items) {
				return TxtComp.CountAny(pi + startIndex, _size - startIndex, pf, lf, false, comp);
			}
		}
		/// <summary>
		/// Ranged form with a pointer set. Its short-circuit rules match the other CountOfAny
		/// overloads.
		/// </summary>
		public unsafe int CountOfAny(int startIndex, int count, char* pf, int lf, Ordinal comp) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (lf < 1 || count == 0) {
				return 0;
			}
			fixed (char* pi = _items) {
				return TxtComp.CountAny(pi + startIndex, count, pf, lf, false, comp);
			}
		}
		//Equals
		public unsafe bool Equals(SB col2, Ordinal comp) {
			// The same instance is always equal. A null instance, or a different used length, is
			// never equal.
			if (ReferenceEquals(this, col2)) {
				return true;
			}
			if (col2 == null || _size != col2._size) {
				return false;
			}
			// Two empty buffers of equal size compare equal without pinning.
			if (_size < 1) {
				return _size == 0;
			}
			fixed (char* p1 = _items, p2 = col2._items) {
				// Current compares through Texts.TableCurrent and Invariant through the invariant
				// table. Any other Ordinal value does an exact memory comparison.
				switch (comp) {
					case Ordinal.Current:
						return TxtComp.EqualNC(p1, p2, false, _size, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(p1, p2, false, _size, global::LorviTro.Txt.TableCase.Invariant);
					default:
						return Mem.Comp.Equal(p1, p2, _size);
				}
			}
		}
		/// <summary>
		/// Compares only the first array2.Length chars of this buffer, so the result is true
		/// whenever the text starts with array2. An empty array is always equal.
		/// </summary>
		public unsafe bool Equals(char[] array2, Ordinal comp) {
			var
			 l = array2.Length;
			if (l < 1) {
				return l == 0;
			}
			if (l > _size) {
				return false;
			}
			fixed (char* p1 = _items, p2 = array2) {
				switch (comp) {
					case Ordinal.Current:
						return TxtComp.EqualNC(p1, p2, false, l, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(p1, p2, false, l, global::LorviTro.Txt.TableCase.Invariant);
					default:
						return Mem.Comp.Equal(p1, p2, l);
				}
			}
		}
		public unsafe bool Equals(char[] array2, int startIndex, Ordinal comp) {
			// A negative startIndex throws. A window running past _size returns false instead.
			if (startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
			}
			var
			 l = array2.Length;
			if (l < 1) {
				return l == 0;
			}
			// If the array would run past the used text, the result is false.
			if (startIndex + l > _size) {
				return false;
			}
			fixed (char* p1 = _items, p2 = array2) {
				switch (comp) {
					case Ordinal.Current:
						return TxtComp.EqualNC(p1 + startIndex, p2, false, l, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(p1 + startIndex, p2, false, l, global::LorviTro.Txt.TableCase.Invariant);
					default:
						return Mem.Comp.Equal(p1 + startIndex, p2, l);
				}
			}
		}
		/// <summary>
		/// Prefix comparison against count chars at p2. Count 0 is true, a negative count throws,
		/// and a count above _size is false.
		/// </summary>
		public unsafe bool Equals(char* p2, int count, Ordinal comp) {
			if (count < 1) {
				if (count == 0) {
					return true;
				}
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			if (count > _size) {
				return false;
			}
			fixed (char* p1 = _items) {
				switch (comp) {
					case Ordinal.Current:
						return TxtComp.EqualNC(p1, p2, false, count, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(p1, p2, false, count, global::LorviTro.Txt.TableCase.Invariant);
					default:
						return Mem.Comp.Equal(p1, p2, count);
				}
			}
		}
		/// <summary>
		/// Like the pointer overload above, but the comparison starts at startIndex in this buffer.
		/// startIndex is checked before count.
		/// </summary>
		public unsafe bool Equals(char* p2, int startIndex, int count, Ordinal comp) {
			if (startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
			}
			if (count < 1) {
				if (count == 0) {
					return true;
				}
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			if (startIndex + count > _size) {
				return false;
			}
			fixed (char* p1 = _items) {
				switch (comp) {
					case Ordinal.Current:
						return TxtComp.EqualNC(p1 + startIndex, p2, false, count, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(p1 + startIndex, p2, false, count, global::LorviTro.Txt.TableCase.Invariant);
					default:
						return Mem.Comp.Equal(p1 + startIndex, p2, count);
				}
			}
		}
		//IndexOf
		public unsafe int IndexOf(char item, int startIndex, Ordinal comp) {
			// startIndex equal to _size is allowed and finds nothing. Values beyond it throw.
			if (startIndex > _size || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (startIndex == _size) {
				return -1;
			}
			int
			 l;
			fixed (char* pi = _items) {
				l = TxtComp.IndexOf(pi + startIndex, _size - startIndex, item, comp, false);
			}
			// TxtComp returns a position relative to the pinned start, so startIndex is added
			// back. A result of -1 is kept as -1.
			return l == -1 ? -1 : l + startIndex;
		}
		public unsafe int IndexOf(char item, int startIndex, int count, Ordinal comp) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count == 0) {
				return -1;
			}
			int
			 l;
			fixed (char* pi = _items) {
				l = TxtComp.IndexOf(pi + startIndex, count, item, comp, false);
			}
			return l == -1 ? -1 : l + startIndex;
		}
		/// <summary>
		/// Returns -1 when the tail is empty or shorter than the needle. Otherwise the match offset
		/// is mapped back by adding startIndex.
		/// </summary>
		public unsafe int IndexOf(char[] arr, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			int
			 ll = _size - startIndex, l;
			if (ll == 0 || ll < (l = arr.Length)) {
				return -1;
			}
			int
			 l2;
			fixed (char* pi = _items) fixed (char* p = arr) {
				l2 = TxtComp.IndexOf(pi + startIndex, ll, p, l, false, comp, false);
			}
			return l2 == -1 ? -1 : l2 + startIndex;
		}
		/// <summary>
		/// Ranged needle search. A range shorter than the needle returns -1 without scanning.
		/// </summary>
		public unsafe int IndexOf(char[] arr, int startIndex, int count, Ordinal comp) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			int
			 l;
			if (count == 0 || count < (l = arr.Length)) {
				return -1;
			}
			int
			 l2;
			fixed (char* pi = _items) fixed (char* p = arr) {
				l2 = TxtComp.IndexOf(pi + startIndex, count, p, l, false, comp, false);
			}
			return l2 == -1 ? -1 : l2 + startIndex;
		}
		/// <summary>
		/// The caller must keep pf valid for lf chars. A tail shorter than lf returns -1.
		/// </summary>
		public unsafe int IndexOf(char* pf, int lf, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			int
			 ll = _size - startIndex;
			if (ll == 0 || ll < lf) {
				return -1;
			}
			int
			 l;
			fixed (char* pi = _items) {
				l = TxtComp.IndexOf(pi + startIndex, ll, pf, lf, false, comp, false);
			}
			return l == -1 ? -1 : l + startIndex;
		}
		/// <summary>
		/// Ranged pointer-needle search, with the same short-circuits and offset mapping as the
		/// array version.
		/// </summary>
		public unsafe int IndexOf(char* pf, int lf, int startIndex, int count, Ordinal comp) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count == 0 || count < lf) {
				return -1;
			}
			int
			 l;
			fixed (char* pi = _items) {
				l = TxtComp.IndexOf(pi + startIndex, count, pf, lf, false, comp, false);
			}
			return l == -1 ? -1 : l + startIndex;
		}
		/// <summary>
		/// Finds the first char from startIndex that matches any char in items. An empty set or an
		/// empty tail gives -1.
		/// </summary>
		public unsafe int IndexOfAny(int startIndex, Ordinal comp, char[] items) {
			if (startIndex > _size || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			int
			 l = items.Length;
			if (l == 0 || startIndex == _size) {
				return -1;
			}
			int
			 l2;
			fixed (char* pi = _items, pf = items) {
				l2 = TxtComp.IndexOfAny(pi + startIndex, _size - startIndex, pf, l, false, comp, false);
			}
			return l2 == -1 ? -1 : l2 + startIndex;
		}
		/// <summary>
		/// Ranged form. An empty set or a zero count returns -1, and a found offset is shifted by
		/// startIndex.
		/// </summary>
		public unsafe int IndexOfAny(int startIndex, int count, Ordinal comp, char[] items) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) {
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			int
			 l = items.Length;
			if (l == 0 || count == 0) {
				return -1;
			}
			int
			 l2;
			fixed (char* pi = _items, pf = items) {
				l2 = TxtComp.IndexOfAny(pi + startIndex, count, pf, l, false, comp, false);
			}
			return l2 == -1 ? -1 : l2 + startIndex;
		}
		/// <summary>
		/// Pointer set of lf chars. A length below 1 returns -1 rather than throwing.
		/// </summary>
		public unsafe int IndexOfAny(int startIndex, char* pf, int lf, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (lf < 1 || startIndex == _size) {
				return -1;
			}
			int
			 l;
			fixed (char* pi = _items) {
				l = TxtComp.IndexOfAny(pi + startIndex, _size - startIndex, pf, lf, false, comp, false);
			}
			return l == -1 ? -1 : l + startIndex;
		}
	}
}
