/*
 * Adds ordinal search, remove and replace operations to the Chars buffer, each working on a window
 * of the live characters _items[0.._size). Methods that take startIndex or count first check that
 * window, then return -1 early when the window or the pattern cannot produce a match. Otherwise
 * they pin _items with fixed and pass TxtComp.IndexOf or TxtComp.IndexOfAny a pointer to the
 * window's first character together with the window length. TxtComp's answer is relative to that
 * window, so startIndex is added back before the index is returned or used. Remove methods then
 * delete the match through RemoveAt or RemoveRange, and replace methods overwrite it in place or
 * through ReplaceRange; every method returns the absolute index of the match, or -1.
 */
using System;
using LorviTro.Lit;
using LorviTro.Txt;

namespace LorviTro.Col {
	public sealed partial class Chars {
		/// <summary>
		/// Finds a character in _items[startIndex.._size) equal to any of the lf characters at pf.
		/// Only _items is pinned here; pf is used as given and must stay readable for lf characters
		/// during the call.
		/// </summary>
		public unsafe int IndexOfAny (int startIndex, char *pf, int lf, Ordinal comp) {
			// startIndex may equal _size, which describes an empty window and yields -1 below
			// rather than an exception; only negative or larger values throw.
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			// With no candidate characters nothing can match, and the empty-window check keeps
			// TxtComp from being called with a length of 0.
			if (lf < 1 || startIndex == _size) return -1;
			int index;
			// Pinning stops _items from moving while TxtComp reads it through the raw pointer, and
			// the startIndex offset means TxtComp sees only the window.
			fixed (char *pt = _items) {
				index = TxtComp.IndexOfAny (
pt + startIndex, _size - startIndex, pf, lf, false, comp, false
					);
			}
			// Example: _size 10 and startIndex 4 give a window of length 6, and a hit at window
			// index 2 is returned as 6.
			return index == -1 ? -1 : index + startIndex;
		}

		/// <summary>
		/// Searches only _items[startIndex..startIndex+count). For example, startIndex 3 and count
		/// 5 cover positions 3 to 7, so _size must be at least 8.
		/// </summary>
		public unsafe int IndexOfAny (
int startIndex, int count, char *pf, int lf, Ordinal comp
			) {
			// startIndex + count may equal _size exactly. A count of 0 passes this check and
			// returns -1 below.
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (lf < 1 || count == 0) return -1;
			int index;
			fixed (char *pt = _items) {
				index = TxtComp.IndexOfAny (pt + startIndex, count, pf, lf, false, comp, false);
			}
			return index == -1 ? -1 : index + startIndex;
		}

		/// <summary>
		/// Unlike String.LastIndexOf, startIndex here opens a window that runs forward to _size,
		/// and positions before startIndex are never examined. The final true argument is the value
		/// every Last-named method in this file passes; IndexOfAny, RemoveOf and RemoveOfAny pass
		/// false.
		/// </summary>
		public unsafe int LastIndexOf (char item, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (startIndex == _size) return -1;
			int index;
			fixed (char *pt = _items) {
				index = TxtComp.IndexOf (
pt + startIndex, _size - startIndex, item, comp, true
					);
			}
			return index == -1 ? -1 : index + startIndex;
		}

		/// <summary>
		/// Same window rules as the count-based IndexOfAny, but it looks for a single character and
		/// passes the final flag as true.
		/// </summary>
		public unsafe int LastIndexOf (
char item, int startIndex, int count, Ordinal comp
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (count == 0) return -1;
			int index;
			fixed (char *pt = _items) {
				index = TxtComp.IndexOf (pt + startIndex, count, item, comp, true);
			}
			return index == -1 ? -1 : index + startIndex;
		}

		/// <summary>
		/// Looks for the whole sequence arr inside _items[startIndex.._size). A null arr fails at
		/// arr.Length before anything is pinned.
		/// </summary>
		public unsafe int LastIndexOf (char[] arr, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			// ll is the window length and lf the pattern length. A window shorter than the pattern
			// cannot contain it, so ll 3 with a 5-character arr returns -1 without a search. An
			// empty arr is not rejected here, and what it yields is left to TxtComp.
			int ll    = _size - startIndex, lf;
			if (ll == 0 || ll < (lf = arr.Length)) return -1;
			int index;
			// Both the buffer and arr stay pinned while TxtComp compares them.
			fixed (char *pt = _items, pf = arr) {
				index = TxtComp.IndexOf (pt + startIndex, ll, pf, lf, false, comp, true);
			}
			return index == -1 ? -1 : index + startIndex;
		}

		/// <summary>
		/// count takes the place of the window length ll, so a pattern longer than count returns -1
		/// before any search.
		/// </summary>
		public unsafe int LastIndexOf (char[] arr, int startIndex, int count, Ordinal comp) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int lf;
			if (count == 0 || count < (lf = arr.Length)) return -1;
			int index;
			fixed (char *pt = _items, pf = arr) {
				index = TxtComp.IndexOf (pt + startIndex, count, pf, lf, false, comp, true);
			}
			return index == -1 ? -1 : index + startIndex;
		}

		/// <summary>
		/// Pointer form of the sequence search; pf is not pinned by this method and must stay valid
		/// for lf characters through the call.
		/// </summary>
		public unsafe int LastIndexOf (char *pf, int lf, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int ll = _size - startIndex;
			// A negative lf is not caught by this test and is passed on to TxtComp unchanged.
			if (ll == 0 || ll < lf) return -1;
			int index;
			fixed (char *pt = _items) {
				index = TxtComp.IndexOf (pt + startIndex, ll, pf, lf, false, comp, true);
			}
			return index == -1 ? -1 : index + startIndex;
		}

		/// <summary>
		/// Combines the count window with a caller-supplied pointer pattern, and rejects windows
		/// shorter than lf before searching.
		/// </summary>
		public unsafe int LastIndexOf (
char *pf, int lf, int startIndex, int count, Ordinal comp
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (count == 0 || count < lf) return -1;
			int index;
			fixed (char *pt = _items) {
				index = TxtComp.IndexOf (pt + startIndex, count, pf, lf, false, comp, true);
			}
			return index == -1 ? -1 : index + startIndex;
		}

		/// <summary>
		/// items is read for its Length before any pinning, so a null array throws there; an empty
		/// items returns -1.
		/// </summary>
		public unsafe int LastIndexOfAny (
int startIndex, Ordinal comp, char[] items
			) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int lf = items.Length;
			if (lf == 0 || startIndex == _size) return -1;
			int index;
			fixed (char *pt = _items, pf = items) {
				index = TxtComp.IndexOfAny (pt + startIndex, _size - startIndex, pf, lf, false, comp, true);
			}
			return index == -1 ? -1 : index + startIndex;
		}

		/// <summary>
		/// Window is _items[startIndex..startIndex+count). An empty candidate set or a zero count
		/// returns -1 without a search.
		/// </summary>
		public unsafe int LastIndexOfAny (
int startIndex, int count, Ordinal comp, char[] items
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int lf = items.Length;
			if (lf == 0 || count == 0) return -1;
			int index;
			fixed (char *pt = _items, pf = items) {
				index = TxtComp.IndexOfAny (pt + startIndex, count, pf, lf, false, comp, true);
			}
			return index == -1 ? -1 : index + startIndex;
		}

		/// <summary>
		/// Same as the array form, except the candidate set comes from a caller-held pointer and lf
		/// is trusted as its length.
		/// </summary>
		public unsafe int LastIndexOfAny (
int startIndex, char *pf, int lf, Ordinal comp
			) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (lf < 1 || startIndex == _size) return -1;
			int index;
			fixed (char *pt = _items) {
				index = TxtComp.IndexOfAny (
pt + startIndex, _size - startIndex, pf, lf, false, comp, true
					);
			}
			return index == -1 ? -1 : index + startIndex;
		}

		/// <summary>
		/// Pointer and count form of LastIndexOfAny; lf below 1 returns -1, as in the other pointer
		/// overloads.
		/// </summary>
		public unsafe int LastIndexOfAny (
int startIndex, int count, char *pf, int lf, Ordinal comp
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (lf < 1 || count == 0) return -1;
			int index;
			fixed (char *pt = _items) {
				index = TxtComp.IndexOfAny (
pt + startIndex, count, pf, lf, false, comp, true
					);
			}
			return index == -1 ? -1 : index + startIndex;
		}

		/// <summary>
		/// No window is given, so the whole live range is searched without a bounds check. An empty
		/// buffer returns -1 before anything is pinned.
		/// </summary>
		public unsafe int RemoveLastOf (char item, Ordinal comp) {
			if (_size == 0) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (pt, _size, item, comp, true);
				// RemoveAt runs only on a hit, so a -1 result leaves the buffer untouched. The
				// returned index is the position the removed character occupied.
				if (index != -1) RemoveAt (index);
				return index;
			}
		}

		/// <summary>
		/// Searches only from startIndex to _size and removes at most one character.
		/// </summary>
		public unsafe int RemoveLastOf (char item, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (startIndex == _size) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (
pt + startIndex, _size - startIndex, item, comp, true
					);
				// The compound assignment makes the index absolute both for RemoveAt and for the
				// return value. On a miss the addition is skipped, so -1 comes back unchanged.
				if (index != -1) RemoveAt (index += startIndex);
				return index;
			}
		}

		/// <summary>
		/// Removal is limited to _items[startIndex..startIndex+count). For example, startIndex 2,
		/// count 4 and a window hit at 3 remove position 5.
		/// </summary>
		public unsafe int RemoveLastOf (char item, int startIndex, int count, Ordinal comp) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (count == 0) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (pt + startIndex, count, item, comp, true);
				if (index != -1) RemoveAt (index += startIndex);
				return index;
			}
		}

		/// <summary>
		/// Finds the sequence arr over the whole buffer and deletes all lf matched characters, so a
		/// hit shrinks the buffer by arr.Length.
		/// </summary>
		public unsafe int RemoveLastOf (char[] arr, Ordinal comp) {
			int lf;
			if (_size == 0 || _size < (lf = arr.Length)) return -1;
			fixed (char *pt = _items, pf = arr) {
				int index = TxtComp.IndexOf (pt, _size, pf, lf, false, comp, true);
				// The start and length passed to RemoveRange are the match position and the
				// pattern length, so exactly the matched run is removed.
				if (index != -1) RemoveRange (index, lf);
				return index;
			}
		}

		/// <summary>
		/// Windowed sequence removal: ll is the room from startIndex to the end, and a pattern
		/// longer than that returns -1.
		/// </summary>
		public unsafe int RemoveLastOf (char[] arr, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int ll = _size - startIndex, lf;
			if (ll == 0 || ll < (lf = arr.Length)) return -1;
			fixed (char *pt = _items, pf = arr) {
				int index = TxtComp.IndexOf (pt + startIndex, ll, pf, lf, false, comp, true);
				// The window index is made absolute before RemoveRange uses it; e.g. startIndex 5
				// and a hit at 2 remove lf characters from position 7.
				if (index != -1) RemoveRange (index += startIndex, lf);
				return index;
			}
		}

		/// <summary>
		/// Sequence removal confined to the count window; count smaller than arr.Length returns -1.
		/// </summary>
		public unsafe int RemoveLastOf (
char[] arr, int startIndex, int count, Ordinal comp
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int lf;
			if (count == 0 || count < (lf = arr.Length)) return -1;
			fixed (char *pt = _items, pf = arr) {
				int index = TxtComp.IndexOf (pt + startIndex, count, pf, lf, false, comp, true);
				if (index != -1) RemoveRange (index += startIndex, lf);
				return index;
			}
		}

		/// <summary>
		/// Pointer-pattern removal across the whole buffer; pf must remain valid for lf characters
		/// while TxtComp reads it.
		/// </summary>
		public unsafe int RemoveLastOf (char *pf, int lf, Ordinal comp) {
			if (_size == 0 || _size < lf) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (pt, _size, pf, lf, false, comp, true);
				if (index != -1) RemoveRange (index, lf);
				return index;
			}
		}

		/// <summary>
		/// Pointer-pattern removal limited to _items[startIndex.._size).
		/// </summary>
		public unsafe int RemoveLastOf (char *pf, int lf, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int ll = _size - startIndex;
			if (ll == 0 || ll < lf) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (pt + startIndex, ll, pf, lf, false, comp, true);
				if (index != -1) RemoveRange (index += startIndex, lf);
				return index;
			}
		}

		/// <summary>
		/// Pointer-pattern removal limited to the count window, with the same -1 early exits as the
		/// array form.
		/// </summary>
		public unsafe int RemoveLastOf (
char *pf, int lf, int startIndex, int count, Ordinal comp
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (count == 0 || count < lf) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (pt + startIndex, count, pf, lf, false, comp, true);
				if (index != -1) RemoveRange (index += startIndex, lf);
				return index;
			}
		}

		/// <summary>
		/// Removes a single character, the one reported as matching any entry of items, no matter
		/// how many entries items holds.
		/// </summary>
		public unsafe int RemoveLastOfAny (Ordinal comp, char[] items) {
			int lf = items.Length;
			if (lf == 0 || _size == 0) return -1;
			fixed (char *pt = _items, pf = items) {
				int index = TxtComp.IndexOfAny (pt, _size, pf, lf, false, comp, true);
				if (index != -1) RemoveAt (index);
				return index;
			}
		}

		/// <summary>
		/// Windowed form; startIndex equal to _size is accepted and returns -1.
		/// </summary>
		public unsafe int RemoveLastOfAny (
int startIndex, Ordinal comp, char[] items
			) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int lf = items.Length;
			if (lf == 0 || startIndex == _size) return -1;
			fixed (char *pt = _items, pf = items) {
				int index = TxtComp.IndexOfAny (
pt + startIndex, _size - startIndex, pf, lf, false, comp, true
					);
				if (index != -1) RemoveAt (index += startIndex);
				return index;
			}
		}

		/// <summary>
		/// Count-window form; both an empty items and a zero count return -1 without pinning.
		/// </summary>
		public unsafe int RemoveLastOfAny (
int startIndex, int count, Ordinal comp, char[] items
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int lf = items.Length;
			if (lf == 0 || count == 0) return -1;
			fixed (char *pt = _items, pf = items) {
				int index = TxtComp.IndexOfAny (pt + startIndex, count, pf, lf, false, comp, true);
				if (index != -1) RemoveAt (index += startIndex);
				return index;
			}
		}

		/// <summary>
		/// Pointer candidate set over the whole buffer; lf below 1 returns -1.
		/// </summary>
		public unsafe int RemoveLastOfAny (char *pf, int lf, Ordinal comp) {
			if (lf < 1 || _size == 0) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOfAny (pt, _size, pf, lf, false, comp, true);
				if (index != -1) RemoveAt (index);
				return index;
			}
		}

		/// <summary>
		/// Pointer candidate set limited to _items[startIndex.._size); the hit is shifted by
		/// startIndex before removal.
		/// </summary>
		public unsafe int RemoveLastOfAny (int startIndex, char *pf, int lf, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (lf < 1 || startIndex == _size) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOfAny (
pt + startIndex, _size - startIndex, pf, lf, false, comp, true
					);
				if (index != -1) RemoveAt (index += startIndex);
				return index;
			}
		}

		/// <summary>
		/// Pointer candidate set within the count window; only one character is removed on a hit.
		/// </summary>
		public unsafe int RemoveLastOfAny (
int startIndex, int count, char *pf, int lf, Ordinal comp
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (lf < 1 || count == 0) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOfAny (
pt + startIndex, count, pf, lf, false, comp, true
					);
				if (index != -1) RemoveAt (index += startIndex);
				return index;
			}
		}

		/// <summary>
		/// Counterpart of RemoveLastOf that passes false as the final flag. An empty buffer returns
		/// -1 before anything is pinned.
		/// </summary>
		public unsafe int RemoveOf (char item, Ordinal comp) {
			if (_size == 0) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (pt, _size, item, comp, false);
				if (index != -1) RemoveAt (index);
				return index;
			}
		}

		/// <summary>
		/// Removes at most one matching character found in _items[startIndex.._size).
		/// </summary>
		public unsafe int RemoveOf (char item, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (startIndex == _size) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (
pt + startIndex, _size - startIndex, item, comp, false
					);
				if (index != -1) RemoveAt (index += startIndex);
				return index;
			}
		}

		/// <summary>
		/// Removes at most one matching character found in _items[startIndex..startIndex+count).
		/// </summary>
		public unsafe int RemoveOf (char item, int startIndex, int count, Ordinal comp) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (count == 0) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (pt + startIndex, count, item, comp, false);
				if (index != -1) RemoveAt (index += startIndex);
				return index;
			}
		}

		/// <summary>
		/// Deletes the sequence arr at the position TxtComp reports with the flag false, shrinking
		/// the buffer by arr.Length.
		/// </summary>
		public unsafe int RemoveOf (char[] arr, Ordinal comp) {
			int lf;
			if (_size == 0 || _size < (lf = arr.Length)) return -1;
			fixed (char *pt = _items, pf = arr) {
				int index = TxtComp.IndexOf (pt, _size, pf, lf, false, comp, false);
				if (index != -1) RemoveRange (index, lf);
				return index;
			}
		}

		/// <summary>
		/// Same sequence removal, limited to the window from startIndex; a pattern longer than the
		/// window returns -1.
		/// </summary>
		public unsafe int RemoveOf (char[] arr, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int ll = _size - startIndex, lf;
			if (ll == 0 || ll < (lf = arr.Length)) return -1;
			fixed (char *pt = _items, pf = arr) {
				int index = TxtComp.IndexOf (pt + startIndex, ll, pf, lf, false, comp, false);
				if (index != -1) RemoveRange (index += startIndex, lf);
				return index;
			}
		}

		/// <summary>
		/// Sequence removal within the count window; the absolute start passed to RemoveRange is
		/// the window hit plus startIndex.
		/// </summary>
		public unsafe int RemoveOf (
char[] arr, int startIndex, int count, Ordinal comp
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int lf;
			if (count == 0 || count < (lf = arr.Length)) return -1;
			fixed (char *pt = _items, pf = arr) {
				int index = TxtComp.IndexOf (pt + startIndex, count, pf, lf, false, comp, false);
				if (index != -1) RemoveRange (index += startIndex, lf);
				return index;
			}
		}

		/// <summary>
		/// Pointer-pattern removal over the whole buffer with the flag false.
		/// </summary>
		public unsafe int RemoveOf (char *pf, int lf, Ordinal comp) {
			if (_size == 0 || _size < lf) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (pt, _size, pf, lf, false, comp, false);
				if (index != -1) RemoveRange (index, lf);
				return index;
			}
		}

		/// <summary>
		/// Pointer-pattern removal limited to _items[startIndex.._size).
		/// </summary>
		public unsafe int RemoveOf (char *pf, int lf, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int ll = _size - startIndex;
			if (ll == 0 || ll < lf) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (pt + startIndex, ll, pf, lf, false, comp, false);
				if (index != -1) RemoveRange (index += startIndex, lf);
				return index;
			}
		}

		/// <summary>
		/// Pointer-pattern removal limited to the count window.
		/// </summary>
		public unsafe int RemoveOf (
char *pf, int lf, int startIndex, int count, Ordinal comp
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (count == 0 || count < lf) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (pt + startIndex, count, pf, lf, false, comp, false);
				if (index != -1) RemoveRange (index += startIndex, lf);
				return index;
			}
		}

		/// <summary>
		/// Removes one character matching any entry of items; a null items throws at items.Length.
		/// </summary>
		public unsafe int RemoveOfAny (Ordinal comp, char[] items) {
			int lf = items.Length;
			if (lf == 0 || _size == 0) return -1;
			fixed (char *pt = _items, pf = items) {
				int index = TxtComp.IndexOfAny (pt, _size, pf, lf, false, comp, false);
				if (index != -1) RemoveAt (index);
				return index;
			}
		}

		/// <summary>
		/// Windowed any-of removal starting at startIndex and running to _size.
		/// </summary>
		public unsafe int RemoveOfAny (
int startIndex, Ordinal comp, char[] items
			) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int lf = items.Length;
			if (lf == 0 || startIndex == _size) return -1;
			fixed (char *pt = _items, pf = items) {
				int index = TxtComp.IndexOfAny (
pt + startIndex, _size - startIndex, pf, lf, false, comp, false
					);
				if (index != -1) RemoveAt (index += startIndex);
				return index;
			}
		}

		/// <summary>
		/// Any-of removal within the count window, returning the absolute position of the removed
		/// character.
		/// </summary>
		public unsafe int RemoveOfAny (
int startIndex, int count, Ordinal comp, char[] items
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int lf = items.Length;
			if (lf == 0 || count == 0) return -1;
			fixed (char *pt = _items, pf = items) {
				int index = TxtComp.IndexOfAny (
pt + startIndex, count, pf, lf, false, comp, false
					);
				if (index != -1) RemoveAt (index += startIndex);
				return index;
			}
		}

		/// <summary>
		/// Pointer candidate set over the whole buffer; lf below 1 or an empty buffer returns -1.
		/// </summary>
		public unsafe int RemoveOfAny (char *pf, int lf, Ordinal comp) {
			if (lf < 1 || _size == 0) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOfAny (pt, _size, pf, lf, false, comp, false);
				if (index != -1) RemoveAt (index);
				return index;
			}
		}

		/// <summary>
		/// Pointer candidate set limited to _items[startIndex.._size).
		/// </summary>
		public unsafe int RemoveOfAny (int startIndex, char *pf, int lf, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (lf < 1 || startIndex == _size) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOfAny (
pt + startIndex, _size - startIndex, pf, lf, false, comp, false
					);
				if (index != -1) RemoveAt (index += startIndex);
				return index;
			}
		}

		/// <summary>
		/// Pointer candidate set limited to the count window.
		/// </summary>
		public unsafe int RemoveOfAny (
int startIndex, int count, char *pf, int lf, Ordinal comp
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (lf < 1 || count == 0) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOfAny (pt + startIndex, count, pf, lf, false, comp, false);
				if (index != -1) RemoveAt (index += startIndex);
				return index;
			}
		}

		/// <summary>
		/// Overwrites the matched character with rep through the pinned pointer, so the buffer
		/// length never changes and no other member is called.
		/// </summary>
		public unsafe int ReplaceLastOf (char item, char rep, Ordinal comp) {
			if (_size == 0) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (pt, _size, item, comp, true);
				// pt points at _items[0], so the index TxtComp returns for the whole buffer is
				// already the write position.
				if (index != -1) pt[index] = rep;
				return index;
			}
		}

		/// <summary>
		/// Searches from startIndex to _size and replaces at most one character.
		/// </summary>
		public unsafe int ReplaceLastOf (char item, char rep, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (startIndex == _size) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (
pt + startIndex, _size - startIndex, item, comp, true
					);
				// pt is the start of _items, not of the window, so the index is made absolute
				// before the write; e.g. startIndex 4 and a window hit at 1 write pt[5].
				if (index != -1) pt[index += startIndex] = rep;
				return index;
			}
		}

		/// <summary>
		/// Single-character replacement confined to the count window, with the same absolute-index
		/// step before the write.
		/// </summary>
		public unsafe int ReplaceLastOf (
char item, char rep, int startIndex, int count, Ordinal comp
			) {
			if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException (
"startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			if (count == 0) return -1;
			fixed (char *pt = _items) {
				int index = TxtComp.IndexOf (pt + startIndex, count, item, comp, true);
				if (index != -1) pt[index += startIndex] = rep;
				return index;
			}
		}

		/// <summary>
		/// Locates the sequence f and hands its position, its length lf and r to ReplaceRange. How
		/// an r of a different length is fitted in is decided by ReplaceRange.
		/// </summary>
		public unsafe int ReplaceLastOf (char[] f, char[] r, Ordinal comp) {
			int lf;
			if (_size == 0 || _size < (lf = f.Length)) return -1;
			fixed (char *pt = _items, pf = f) {
				int index = TxtComp.IndexOf (pt, _size, pf, lf, false, comp, true);
				// Passing lf rather than r.Length ties the replaced span to exactly the characters
				// that matched f.
				if (index != -1) ReplaceRange (index, lf, r);
				return index;
			}
		}

		/// <summary>
		/// Windowed form: f must fit in the ll characters from startIndex, and the hit is made
		/// absolute before ReplaceRange gets it.
		/// </summary>
		public unsafe int ReplaceLastOf (char[] f, char[] r, int startIndex, Ordinal comp) {
			if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException (
"startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY
				);
			int ll = _size - startIndex, lf;
			if (ll == 0 || ll < (lf = f.Length)) return -1;
			fixed (char *pt = _items, pf = f) {
				int index = TxtComp.IndexOf (pt + startIndex, ll, pf, lf, false, comp, true);
				// On a miss nothing is replaced and -1 is returned, because the addition sits
				// inside the guarded call.
				if (index != -1) ReplaceRange (index += startIndex, lf, r);
				return index;
			}
		}
	}
}
