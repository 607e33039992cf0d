/*
 * Keeps text in a reusable char buffer, `_items`, and edits it in place through fixed pointers.
 * `_size` counts the chars in use and `_cap` is the allocated length. The remove, replace, count
 * and search overloads first check a start index, or a start-and-count window. They then pin the
 * buffer and hand a pointer to the window's first char to `TxtComp` or `Comp`. Afterwards they
 * shift any chars after the window and adjust `_size` from the returned match count. A replacement
 * that lengthens the text first collects match positions; it rewrites in place, or writes into a
 * larger buffer from `newArraySum` when the new length exceeds `_cap`. Most string and char-array
 * overloads pin their argument and forward to pointer overloads.
 */
using System;
using CLR;
using LorviTro.Col;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Stat;
using LorviTro.Uti;
using P = LorviTro.Mem.General;
namespace LorviTro.Txt {
    public sealed unsafe partial class SB {
/// <summary>
/// Answers the prefix question by forwarding to the `Equals` overload with the same arguments.
/// `StartsWith(string)` below does the same with `Equals(string)`, which compares only the buffer's
/// leading chars.
/// </summary>
public bool StartsWith(char[] array2, Ordinal comp) {
	return Equals(array2, comp);
}
public bool StartsWith(char* p2, int count, Ordinal comp) {
	return Equals(p2, count, comp);
}
/// <summary>
/// Removes every occurrence of one char across the whole buffer. Source and destination are the
/// same pointer, so it compacts in place, and the out argument writes the compacted length straight
/// into `_size`. An empty buffer returns 0 without pinning.
/// </summary>
public int RemoveAll(char item, Ordinal comp) {
	if (_size == 0) {
		return 0;
	}
	fixed (char* p1 = _items) {
		return TxtComp.Remove(false, p1, p1, _size, out _size, &item, 1, false, comp);
	}
}
/// <summary>
/// `startIndex` may equal `_size`, which names an empty tail and returns 0; a larger or negative
/// index throws. Only the tail is compacted, and each removed match is one char, so `_size` drops
/// by exactly the returned count.
/// </summary>
public int RemoveAll(char item, int startIndex, Ordinal comp) {
	if (startIndex > _size || startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (startIndex == _size) {
		return 0;
	}
	fixed (char* pf = _items) {
		int num;
		var p1 = pf + startIndex;
		var count = (TxtComp.Remove(false, p1, p1, _size - startIndex, out num, &item, 1, false, comp));
		_size -= count;
		return count;
	}
}
/// <summary>
/// Works on the window [startIndex, startIndex + count) only. Compaction leaves a gap between the
/// window's new end and the untouched tail, so the tail is moved down. Example: _size 10,
/// startIndex 2, count 5, two matches gives newLength 3. The 3 tail chars at index 7 then move to
/// index 5, and _size becomes 8.
/// </summary>
public int RemoveAll(char item, int startIndex, int count, Ordinal comp) {
	if (startIndex + count > _size || startIndex < 0 || count < 0) {
		throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (count == 0) {
		return 0;
	}
	fixed (char* pf = _items) {
		int newLength;
		var p1 = pf + startIndex;
		var count2 = (TxtComp.Remove(false, p1, p1, count, out newLength, &item, 1, false, comp));
		// With no matches the window is unchanged and the tail is already in place, so the copy
		// and the size change are skipped.
		if (count2 != 0) {
			General.Copy(p1 + count, p1 + newLength, _size - (startIndex + count));
			_size -= count2;
		}
		return count2;
	}
}
/// <summary>
/// A pattern longer than the whole buffer cannot match, so the method returns 0 early. Otherwise
/// the buffer compacts in place and the new length lands in `_size` through the out argument.
/// </summary>
public int RemoveAll(char[] arr, Ordinal comp) {
	int f;
	if (_size == 0 || _size < (f = arr.Length)) {
		return 0;
	}
	fixed (char* p1 = _items) {
		fixed (char* pf = arr) {
			return TxtComp.Remove(false, p1, p1, _size, out _size, pf, f, false, comp);
		}
	}
}
/// <summary>
/// `l` is the tail length from `startIndex`, and the out argument reuses it. `_size` is instead
/// reduced by matches times pattern length, so 3 removals of a 2-char pattern shrink it by 6.
/// </summary>
public int RemoveAll(char[] arr, int startIndex, Ordinal comp) {
	if (startIndex > _size || startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	int l;
	int f;
	if ((l = (_size - startIndex)) == 0 || l < (f = arr.Length)) {
		return 0;
	}
	fixed (char* pf = _items) {
		fixed (char* p2 = arr) {
			var p1 = pf + startIndex;
			var count = TxtComp.Remove(false, p1, p1, l, out l, p2, f, false, comp);
			if (count != 0) {
				_size -= (count * f);
			}
			return count;
		}
	}
}
/// <summary>
/// Window version for a char-array pattern; a window shorter than the pattern returns 0. After
/// compaction the tail beyond the window moves down by count minus newLength, which is count2 times
/// f.
/// </summary>
public int RemoveAll(char[] arr, int startIndex, int count, Ordinal comp) {
	if (startIndex + count > _size || startIndex < 0 || count < 0) {
		throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	int f;
	if (count == 0 || count < (f = arr.Length)) {
		return 0;
	}
	fixed (char* pf = _items) {
		fixed (char* p2 = arr) {
			int newLength;
			var p1 = pf + startIndex;
			var count2 = TxtComp.Remove(false, p1, p1, count, out newLength, p2, f, false, comp);
			if (count2 != 0) {
				General.Copy(p1 + count, p1 + newLength, _size - (startIndex + count));
				_size -= count2 * f;
			}
			return count2;
		}
	}
}
/// <summary>
/// Pattern given as `lf` chars at `pf`; `pf` must stay valid for the call. Otherwise this is the
/// same whole-buffer compaction as the char-array overload.
/// </summary>
public int RemoveAll(char* pf, int lf, Ordinal comp) {
	if (_size == 0 || _size < lf) {
		return 0;
	}
	fixed (char* p1 = _items) {
		return TxtComp.Remove(false, p1, p1, _size, out _size, pf, lf, false, comp);
	}
}
/// <summary>
/// Same tail-only removal as the char-array overload. `_size` falls by count times `lf`, and a zero
/// count leaves it unchanged.
/// </summary>
public int RemoveAll(char* pf, int lf, int startIndex, Ordinal comp) {
	if (startIndex > _size || startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	int l;
	if ((l = (_size - startIndex)) == 0 || l < lf) {
		return 0;
	}
	fixed (char* p1 = _items) {
		var p2 = p1 + startIndex;
		var count = TxtComp.Remove(false, p2, p2, l, out l, pf, lf, false, comp);
		_size -= count * lf;
		return count;
	}
}
/// <summary>
/// Window removal for a pointer pattern. After compaction the tail moves from p2 + count down to p2
/// + newLength, and `_size` drops by count2 times `lf`.
/// </summary>
public int RemoveAll(char* pf, int lf, int startIndex, int count, Ordinal comp) {
	if (startIndex + count > _size || startIndex < 0 || count < 0) {
		throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (count == 0 || count < lf) {
		return 0;
	}
	fixed (char* p1 = _items) {
		int newLength;
		var p2 = p1 + startIndex;
		var count2 = TxtComp.Remove(false, p2, p2, count, out newLength, pf, lf, false, comp);
		if (count2 != 0) {
			General.Copy(p2 + count, p2 + newLength, _size - (startIndex + count));
			_size -= count2 * lf;
		}
		return count2;
	}
}
/// <summary>
/// Removes every char that matches any char in `items`, compacting in place with `_size` taking the
/// new length. An empty set or an empty buffer returns 0.
/// </summary>
public int RemoveAllAny(Ordinal comp, char[] items) {
	var length = items.Length;
	if (length == 0 || _size == 0) {
		return 0;
	}
	fixed (char* p1 = _items) {
		fixed (char* pf = items) {
			return TxtComp.RemoveAny(false, p1, p1, _size, out _size, pf, length, false, comp);
		}
	}
}
/// <summary>
/// Tail version. Each removal is a single char, so `_size` is reduced by exactly the returned
/// count.
/// </summary>
public int RemoveAllAny(int startIndex, Ordinal comp, char[] items) {
	if (startIndex > _size || startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	var length = items.Length;
	if (length == 0 || startIndex == _size) {
		return 0;
	}
	fixed (char* p1 = _items) {
		fixed (char* pf = items) {
			int newLength;
			var p2 = p1 + startIndex;
			var count = TxtComp.RemoveAny(false, p2, p2, _size - startIndex, out newLength, pf, length, false, comp);
			_size -= count;
			return count;
		}
	}
}
/// <summary>
/// Window version. `P` is an alias of `General`, so this is the same tail shift used by the other
/// window overloads: it moves the chars after the window down to the window's compacted end.
/// </summary>
public int RemoveAllAny(int startIndex, int count, Ordinal comp, char[] items) {
	if (startIndex + count > _size || startIndex < 0 || count < 0) {
		throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	int length;
	if ((length = items.Length) == 0 || count == 0) {
		return 0;
	}
	fixed (char* p1 = _items) {
		fixed (char* pf = items) {
			int newLength;
			var p2 = p1 + startIndex;
			var count2 = TxtComp.RemoveAny(false, p2, p2, count, out newLength, pf, length, false, comp);
			if (count2 != 0) {
				P.Copy(p2 + count, p2 + newLength, _size - (startIndex + count));
				_size -= count2;
			}
			return count2;
		}
	}
}
/// <summary>
/// Char set given as a pointer; `lf` below 1 means an empty set and returns 0 before the buffer is
/// pinned.
/// </summary>
public int RemoveAllAny(char* pf, int lf, Ordinal comp) {
	if (lf < 1 || _size == 0) {
		return 0;
	}
	fixed (char* p1 = _items) {
		return TxtComp.RemoveAny(false, p1, p1, _size, out _size, pf, lf, false, comp);
	}
}
/// <summary>
/// Tail form with a pointer set; `_size` drops by one per removed char.
/// </summary>
public int RemoveAllAny(int startIndex, char* pf, int lf, Ordinal comp) {
	if (startIndex > _size || startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (lf < 1 || startIndex == _size) {
		return 0;
	}
	fixed (char* p1 = _items) {
		int newLength;
		var p2 = p1 + startIndex;
		var count = TxtComp.RemoveAny(false, p2, p2, _size - startIndex, out newLength, pf, lf, false, comp);
		_size -= count;
		return count;
	}
}
/// <summary>
/// Window form with a pointer set. It closes the gap after compaction exactly as the array overload
/// does.
/// </summary>
public int RemoveAllAny(int startIndex, int count, char* pf, int lf, Ordinal comp) {
	if (startIndex + count > _size || startIndex < 0 || count < 0) {
		throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (lf < 1 || count == 0) {
		return 0;
	}
	fixed (char* p1 = _items) {
		int newLength;
		var p2 = p1 + startIndex;
		var count2 = TxtComp.RemoveAny(false, p2, p2, count, out newLength, pf, lf, false, comp);
		if (count2 != 0) {
			General.Copy(p2 + count, p2 + newLength, _size - (startIndex + count));
			_size -= count2;
		}
		return count2;
	}
}
/// <summary>
/// Replaces one char with another of equal length, so `ReplaceEqual` rewrites in place and `_size`
/// is not touched. Returns the number of replacements reported.
/// </summary>
public int ReplaceAll(char item, char rep, Ordinal comp) {
	if (_size == 0) {
		return 0;
	}
	fixed (char* p1 = _items) {
		return TxtComp.ReplaceEqual(false, p1, p1, _size, &item, &rep, 1, comp);
	}
}
/// <summary>
/// `startIndex` equal to `_size` is an empty tail and returns 0 without pinning.
/// </summary>
public int ReplaceAll(char item, char rep, int startIndex, Ordinal comp) {
	if (startIndex > _size || startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (startIndex == _size) {
		return 0;
	}
	fixed (char* p1 = _items) {
		var p2 = p1 + startIndex;
		return TxtComp.ReplaceEqual(false, p2, p2, _size - startIndex, &item, &rep, 1, comp);
	}
}
/// <summary>
/// Replacement is limited to the window, and the buffer length is unaffected.
/// </summary>
public int ReplaceAll(char item, char rep, int startIndex, int count, Ordinal comp) {
	if (startIndex + count > _size || startIndex < 0 || count < 0) {
		throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (count == 0) {
		return 0;
	}
	fixed (char* p1 = _items) {
		var p2 = p1 + startIndex;
		return TxtComp.ReplaceEqual(false, p2, p2, count, &item, &rep, 1, comp);
	}
}
/// <summary>
/// An empty replacement turns the call into a removal of `f`. An empty pattern, or one longer than
/// the buffer, returns 0. Otherwise both arrays are pinned and the pointer overload does the work.
/// </summary>
public int ReplaceAll(char[] f, char[] r, Ordinal comp) {
	int length;
	if ((length = r.Length) == 0) {
		return RemoveAll(f, comp);
	}
	int f2;
	if ((f2 = f.Length) == 0 || _size < f2) {
		return 0;
	}
	fixed (char* pf = f) {
		fixed (char* pr = r) {
			return ReplaceAll(pf, f2, pr, length, comp);
		}
	}
}
/// <summary>
/// Covers the tail from `startIndex` by passing _size - startIndex as the count.
/// </summary>
public int ReplaceAll(char[] f, char[] r, int startIndex, Ordinal comp) {
	return ReplaceAll(f, r, startIndex, _size - startIndex, comp);
}
/// <summary>
/// An empty `r` forwards to the window `RemoveAll`, which validates `startIndex` and `count`.
/// Otherwise a pattern that is empty or longer than `count` returns 0, and the pinned arrays go to
/// the pointer overload.
/// </summary>
public int ReplaceAll(char[] f, char[] r, int startIndex, int count, Ordinal comp) {
	int length;
	if ((length = r.Length) == 0) {
		return RemoveAll(f, startIndex, count, comp);
	}
	int f2;
	if ((f2 = f.Length) == 0 || count < f2) {
		return 0;
	}
	fixed (char* pf = f) {
		fixed (char* pr = r) {
			return ReplaceAll(pf, f2, pr, length, startIndex, count, comp);
		}
	}
}
/// <summary>
/// Picks a strategy by comparing lengths. Equal lengths overwrite in place with `ReplaceEqual`. A
/// shorter replacement compacts in place through `ReplaceMinor`, which writes the new length into
/// `_size`. A longer one first collects match positions with `TxtComp.Locations`, so the final
/// length is known before anything is written.
/// </summary>
public int ReplaceAll(char* pf, int lf, char* pr, int lr, Ordinal comp) {
	if (_size == 0 || lf < 1 || _size < lf) {
		return 0;
	}
	fixed (char* p1 = _items) {
		int count;
		if (lf >= lr) {
			if (lf == (lr)) {
				return TxtComp.ReplaceEqual(false, p1, p1, _size, pf, pr, lf, comp);
			}
			return TxtComp.ReplaceMinor(false, p1, p1, _size, out _size, pf, lf, pr, lr, false, comp);
		}
		Ints locs;
		int lN;
		// A null or empty location list means no matches; the buffer is left as it was and 0 is
		// returned.
		if ((locs = TxtComp.Locations(null, 0, p1, _size, pf, lf, false, comp)) == null || (count = locs.Length) == 0) {
			return 0;
		}
		// The length grows by (lr - lf) per match. With _size 10, a 2-char pattern, a 3-char
		// replacement and 3 matches, lN is 1 * 3 + 10 = 13. If that exceeds `_cap`, a new buffer
		// is requested with the growth as its argument and filled from the old one.
		if (_cap < (lN = (lr - lf) * count + _size)) {
			string newArray = newArraySum(lN - _size);
			fixed (char* p2 = newArray) {
				fixed (int* pl = locs.Array) {
					Comp.ReplaceLocations(pl, count, p1, _size, p2, lf, pr, lr, false, false);
				}
			}
			_items = newArray;
		} else {
			fixed (int* pl2 = locs.Array) {
				Comp.ReplaceLocations(pl2, count, p1, _size, p1, lf, pr, lr, false, false);
			}
		}
		// `_size` is set only after the rewrite, because `ReplaceLocations` is given the old
		// length as the source length.
		_size = lN;
		return count;
	}
}
/// <summary>
/// Delegates with count = _size - startIndex. A `startIndex` past `_size` gives a negative count,
/// which the next overload's range check rejects.
/// </summary>
public int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex, Ordinal comp) {
	return ReplaceAll(pf, lf, pr, lr, startIndex, _size - startIndex, comp);
}
/// <summary>
/// Window version of the length-based strategy. Matches are sought only inside [startIndex,
/// startIndex + count). A growing replacement, however, rewrites everything from `startIndex` to
/// `_size`, so the chars after the window shift along with it.
/// </summary>
public int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex, int count, Ordinal comp) {
	if (startIndex + count > _size || startIndex < 0 || count < 0) {
		throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (count == 0 || lf < 1 || count < lf) {
		return 0;
	}
	fixed (char* p1 = _items) {
		var p2 = p1 + startIndex;
		if (lf >= lr) {
			int num;
			if (lf == (lr)) {
				return TxtComp.ReplaceEqual(false, p2, p2, count, pf, pr, lf, comp);
			}
			int num2;
			// `ReplaceMinor` shrinks the window to `num` chars; the tail then moves down and
			// `_size` drops by count - num. Example: a window of 8 with two matches of a 3-char
			// pattern replaced by 1 char gives num 4, so `_size` loses 4.
			if ((num2 = TxtComp.ReplaceMinor(false, p2, p2, count, out num, pf, lf, pr, lr, false, comp)) != 0) {
				General.Copy(p2 + count, p2 + num, _size - (startIndex + count));
				_size -= count - num;
			}
			return num2;
		}
		Ints locs;
		int num3;
		// Match positions come from the window only; finding none returns 0 and changes nothing.
		if ((locs = TxtComp.Locations(null, 0, p2, count, pf, lf, false, comp)) == null || (num3 = locs.Length) == 0) {
			return 0;
		}
		// New total length is the old `_size` plus (lr - lf) per match, the same growth rule as
		// the whole-buffer overload.
		var num4 = (lr - lf) * num3 + _size;
		if (_cap < num4) {
			string str;
			// The new buffer gets the untouched prefix copied first. `ReplaceLocations` then
			// writes the rewritten remainder starting at the same offset, `startIndex`.
			fixed (char* p3 = str = newArraySum(num4 - _size)) {
				General.Copy(p1, p3, startIndex);
				fixed (int* pl = locs.Array) {
					Comp.ReplaceLocations(pl, num3, p2, _size - startIndex, p3 + startIndex, lf, pr, lr, false, false);
				}
			}
			_items = str;
		} else {
			fixed (int* pl2 = locs.Array) {
				Comp.ReplaceLocations(pl2, num3, p2, _size - startIndex, p2, lf, pr, lr, false, false);
			}
		}
		_size = num4;
		return num3;
	}
}
/// <summary>
/// Replaces every char found in `items` with `rep`. Single chars swap one-for-one, so `_size` stays
/// the same; an empty set or buffer returns 0.
/// </summary>
public int ReplaceAllAny(char rep, Ordinal comp, char[] items) {
	var length = items.Length;
	if (length == 0 || _size == 0) {
		return 0;
	}
	fixed (char* p1 = _items) {
		fixed (char* pf = items) {
			return TxtComp.ReplaceAny(false, p1, p1, _size, pf, length, rep, comp);
		}
	}
}
/// <summary>
/// Tail version; `startIndex` equal to `_size` returns 0 without pinning.
/// </summary>
public int ReplaceAllAny(int startIndex, char rep, Ordinal comp, char[] items) {
	if (startIndex > _size || startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	var length = items.Length;
	if (length == 0 || startIndex == _size) {
		return 0;
	}
	fixed (char* p1 = _items) {
		fixed (char* pf = items) {
			var p2 = p1 + startIndex;
			return TxtComp.ReplaceAny(false, p2, p2, _size - startIndex, pf, length, rep, comp);
		}
	}
}
public int ReplaceAllAny(int startIndex, int count, char rep, Ordinal comp, char[] items) {
	if (startIndex + count > _size || startIndex < 0 || count < 0) {
		throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	var length = items.Length;
	if (length == 0 || count == 0) {
		return 0;
	}
	fixed (char* p1 = _items) {
		fixed (char* pf = items) {
			var p2 = p1 + startIndex;
			return TxtComp.ReplaceAny(false, p2, p2, count, pf, length, rep, comp);
		}
	}
}
/// <summary>
/// Char set given as a pointer; `lf` below 1 means an empty set and returns 0.
/// </summary>
public int ReplaceAllAny(char rep, char* pf, int lf, Ordinal comp) {
	if (lf < 1 || _size == 0) {
		return 0;
	}
	fixed (char* p1 = _items) {
		return TxtComp.ReplaceAny(false, p1, p1, _size, pf, lf, rep, comp);
	}
}
public int ReplaceAllAny(int startIndex, char rep, char* pf, int lf, Ordinal comp) {
	if (startIndex > _size || startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (lf < 1 || startIndex == _size) {
		return 0;
	}
	fixed (char* p1 = _items) {
		var p2 = p1 + startIndex;
		return TxtComp.ReplaceAny(false, p2, p2, _size - startIndex, pf, lf, rep, comp);
	}
}
public int ReplaceAllAny(int startIndex, int count, char rep, char* pf, int lf, Ordinal comp) {
	if (startIndex + count > _size || startIndex < 0 || count < 0) {
		throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (lf < 1 || count == 0) {
		return 0;
	}
	fixed (char* p1 = _items) {
		var p2 = p1 + startIndex;
		return TxtComp.ReplaceAny(false, p2, p2, count, pf, lf, rep, comp);
	}
}

/// <summary>
/// Builds from a whole string with an extra capacity of 4. A null string becomes count 0 and takes
/// the empty path of the main constructor.
/// </summary>
public SB(string str) : this(str, 0, (str == null ? 0 : str.Length), 4) {
}
/// <summary>
/// Takes the first `count` chars of `str`, with the default extra capacity of 4.
/// </summary>
public SB(string str, int count) : this(str, 0, count, 4) {
}
public SB(string str, int strIndex, int count) : this(str, strIndex, count, 4) {
}
/// <summary>
/// The only accepted empty case is count 0 with strIndex 0. It allocates Calc.AddIfEven(extraCap)
/// default chars when `extraCap` is positive, leaving `_size` at 0. Otherwise `count` must be
/// positive and the range must lie inside `str`. The copied chars become the content, with capacity
/// Calc.AddIfEven(extraCap + count). Any other combination throws.
/// </summary>
public SB(string str, int strIndex, int count, int extraCap) {
	if (count < 1) {
		if (count == 0 && strIndex == 0) {
			if (extraCap > 0) {
				_items = Mutables.Create(default(char), _cap = Calc.AddIfEven(extraCap));
			}
			return;
		}
	} else if (strIndex > -1 && strIndex + count <= str.Length) {
		fixed (char* pf = str) {
			// `_size` and `_cap` are assigned inside the call. The third argument is the capacity
			// left over after the copied chars.
			_items = Mutables.Create(pf + strIndex, _size = count, (_cap = Calc.AddIfEven(extraCap + count)) - count);
		}
		return;
	}
	throw new ArgumentOutOfRangeException("strIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
}
/// <summary>
/// Reading builds a new string from the first `_size` chars, or returns `Others.Empty` when there
/// are none. Writing replaces the content; a null value counts as empty and only resets `_size`.
/// </summary>
public string StringCopy {
	get {
		if (_size == 0) {
			return Others.Empty;
		}
		fixed (char* p1 = _items) {
			return Mutables.Create(p1, _size);
		}
	}
	set {
		_size = (value == null ? 0 : value.Length);
		if (_size != 0) {
			// When the new text does not fit, capacity becomes round(_size + 4) and a new buffer
			// holds the value plus spare room. Otherwise the value is copied over the front of the
			// existing buffer, and chars past the new `_size` are left as they were.
			if (_cap < _size) {
				_cap = round(_size + 4);
				fixed (char* pf = value) {
					_items = Mutables.Create(pf, _size, _cap - _size);
				}
				return;
			}
			fixed (char* pf2 = value) {
				fixed (char* p2 = _items) {
					General.Copy(pf2, p2, _size);
				}
			}
		}
	}
}

/// <summary>
/// Null or empty strings append nothing; any other string is pinned and passed to the pointer
/// `Append`.
/// </summary>
public void Append(string str) {
	var num = (str == null ? 0 : str.Length);
	if (num != 0) {
		fixed (char* pf = str) {
			Append(pf, num);
		}
	}
}
/// <summary>
/// `count` is checked only against `str.Length`, and a zero count appends nothing.
/// </summary>
public void Append(string str, int count) {
	if (str.Length < count) {
		throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
	}
	if (count != 0) {
		fixed (char* pf = str) {
			Append(pf, count);
		}
	}
}
/// <summary>
/// Appends str[strIndex .. strIndex + count) by offsetting the pinned pointer before the call.
/// </summary>
public void Append(string str, int strIndex, int count) {
	if (strIndex < 0 || str.Length < strIndex + count) {
		throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (count != 0) {
		fixed (char* pf = str) {
			Append(pf + strIndex, count);
		}
	}
}
/// <summary>
/// Inserts the whole string at `startIndex` through the pointer `Insert`; a null or empty string
/// does nothing.
/// </summary>
public void Insert(int startIndex, string str) {
	var num = (str == null ? 0 : str.Length);
	if (num != 0) {
		fixed (char* pf = str) {
			Insert(startIndex, pf, num);
		}
	}
}
public void Insert(int startIndex, string str, int count) {
	if (str.Length < count) {
		throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
	}
	if (count != 0) {
		fixed (char* pf = str) {
			Insert(startIndex, pf, count);
		}
	}
}
public void Insert(int startIndex, string str, int strIndex, int count) {
	if (strIndex < 0 || str.Length < strIndex + count) {
		throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (count != 0) {
		fixed (char* pf = str) {
			Insert(startIndex, pf + strIndex, count);
		}
	}
}
/// <summary>
/// An empty replacement becomes RemoveRange(startIndex). Otherwise the pinned string goes to the
/// pointer `ReplaceRange`.
/// </summary>
public void ReplaceRange(int startIndex, string r) {
	var num = r.Length;
	if (num == 0) {
		RemoveRange(startIndex);
		return;
	}
	fixed (char* pf = r) {
		ReplaceRange(startIndex, pf, num);
	}
}
/// <summary>
/// Same as above with a count: an empty `r` removes the range instead of replacing it.
/// </summary>
public void ReplaceRange(int startIndex, int count, string r) {
	var num = r.Length;
	if (num == 0) {
		RemoveRange(startIndex, count);
		return;
	}
	fixed (char* pf = r) {
		ReplaceRange(startIndex, count, pf, num);
	}
}
/// <summary>
/// Writes `str` at `startIndex` through the pointer `Set`, and an empty string skips the call.
/// Unlike `Append` and `Insert`, a null `str` is dereferenced rather than treated as empty.
/// </summary>
public void Set(int startIndex, string str) {
	var num = str.Length;
	if (num != 0) {
		fixed (char* pf = str) {
			Set(startIndex, pf, num);
		}
	}
}
public void Set(int startIndex, string str, int count) {
	if (str.Length < count) {
		throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
	}
	if (count != 0) {
		fixed (char* pf = str) {
			Set(startIndex, pf, count);
		}
	}
}
public void Set(int startIndex, string str, int strIndex, int count) {
	if (strIndex < 0 || str.Length < strIndex + count) {
		throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	if (count != 0) {
		fixed (char* pf = str) {
			Set(startIndex, pf + strIndex, count);
		}
	}
}

/// <summary>
/// Compares `str2` with the buffer's first str2.Length chars, so a longer buffer that starts with
/// `str2` still yields true. An empty `str2` is true, and one longer than the buffer is false.
/// </summary>
public bool Equals(string str2) {
	var num = str2.Length;
	if (num == 0) {
		return true;
	}
	if (num > _size) {
		return false;
	}
	fixed (char* p1 = _items) {
		fixed (char* p2 = str2) {
			return Comp.Equal(p1, p2, num);
		}
	}
}
/// <summary>
/// Same comparison at offset `startIndex`. A negative index throws, and a range running past
/// `_size` returns false.
/// </summary>
public bool Equals(string str2, int startIndex) {
	if (startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
	}
	var num2 = str2.Length;
	if (num2 == 0) {
		return true;
	}
	if (startIndex + num2 > _size) {
		return false;
	}
	fixed (char* p1 = _items) {
		fixed (char* p2 = str2) {
			return Comp.Equal(p1 + startIndex, p2, num2);
		}
	}
}
/// <summary>
/// Compares the buffer's last str2.Length chars. With _size 10 and a 3-char `str2`, the comparison
/// starts at index 7.
/// </summary>
public bool EndsWith(string str2) {
	var num2 = str2.Length;
	if (num2 == 0) {
		return true;
	}
	if (num2 > _size) {
		return false;
	}
	fixed (char* p1 = _items) {
		fixed (char* p2 = str2) {
			return Comp.Equal(p1 + (_size - num2), p2, num2);
		}
	}
}
public bool StartsWith(string str2) {
	return Equals(str2);
}
/// <summary>
/// `last` picks `LastIndexOf` over `IndexOf`; either way only whether a match exists is returned.
/// An empty buffer or a longer `str` returns false.
/// </summary>
public bool Contains(string str, bool last) {
	int num;
	if (_size == 0 || _size < (num = str.Length)) {
		return false;
	}
	fixed (char* p1 = _items) {
		fixed (char* p2 = str) {
			if (!last) {
				return Comp.IndexOf(p1, _size, p2, num, false) != -1;
			}
			return Comp.LastIndexOf(p1, _size, p2, num, false) != -1;
		}
	}
}
/// <summary>
/// Counts matches from `startIndex` to the end. `startIndex` equal to `_size`, or a tail shorter
/// than `str`, gives 0.
/// </summary>
public int CountOf(string str, int startIndex) {
	if (startIndex > _size || startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	int num;
	int num2;
	if ((num = _size - startIndex) == 0 || num < (num2 = str.Length)) {
		return 0;
	}
	fixed (char* p1 = _items) {
		fixed (char* p2 = str) {
			return Comp.Count(p1 + startIndex, num, p2, num2, false);
		}
	}
}
public int CountOf(string str, int startIndex, int count) {
	if (startIndex + count > _size || startIndex < 0 || count < 0) {
		throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	int num;
	if (count == 0 || count < (num = str.Length)) {
		return 0;
	}
	fixed (char* p1 = _items) {
		fixed (char* p2 = str) {
			return Comp.Count(p1 + startIndex, count, p2, num, false);
		}
	}
}
/// <summary>
/// Searches from `startIndex` and converts the window-relative result back to a buffer index. A
/// match 2 chars into a window starting at 4 returns 6, and -1 means none.
/// </summary>
public int IndexOf(string str, int startIndex) {
	if (startIndex > _size || startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	int num;
	int num2;
	if ((num = _size - startIndex) == 0 || num < (num2 = str.Length)) {
		return -1;
	}
	int num3;
	fixed (char* p1 = _items) {
		fixed (char* p2 = str) {
			num3 = Comp.IndexOf(p1 + startIndex, num, p2, num2, false);
		}
	}
	if (num3 == -1) {
		return -1;
	}
	return num3 + startIndex;
}
public int IndexOf(string str, int startIndex, int count) {
	if (startIndex + count > _size || startIndex < 0 || count < 0) {
		throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	int num2;
	if (count == 0 || count < (num2 = str.Length)) {
		return -1;
	}
	int num3;
	fixed (char* p1 = _items) {
		fixed (char* p2 = str) {
			num3 = Comp.IndexOf(p1 + startIndex, count, p2, num2, false);
		}
	}
	if (num3 == -1) {
		return -1;
	}
	return num3 + startIndex;
}
/// <summary>
/// Finds the last match in the tail from `startIndex`. The window-relative position is shifted by
/// `startIndex`, and -1 means none.
/// </summary>
public int LastIndexOf(string str, int startIndex) {
	if (startIndex > _size || startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	int num;
	int num2;
	if ((num = _size - startIndex) == 0 || num < (num2 = str.Length)) {
		return -1;
	}
	int num3;
	fixed (char* p1 = _items) {
		fixed (char* p2 = str) {
			num3 = Comp.LastIndexOf(p1 + startIndex, num, p2, num2, false);
		}
	}
	if (num3 == -1) {
		return -1;
	}
	return num3 + startIndex;
}
/// <summary>
/// Last match within the window, reported as a buffer index rather than a window offset.
/// </summary>
public int LastIndexOf(string str, int startIndex, int count) {
	if (startIndex + count > _size || startIndex < 0 || count < 0) {
		throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	int num2;
	if (count == 0 || count < (num2 = str.Length)) {
		return -1;
	}
	int num3;
	fixed (char* p1 = _items) {
		fixed (char* p2 = str) {
			num3 = Comp.LastIndexOf(p1 + startIndex, count, p2, num2, false);
		}
	}
	if (num3 == -1) {
		return -1;
	}
	return num3 + startIndex;
}
/// <summary>
/// Removes every occurrence of `str` across the buffer via `Comp.Remove`. It compacts in place,
/// writes the new length into `_size` and returns the reported match count.
/// </summary>
public int RemoveAll(string str) {
	int num;
	if (_size == 0 || _size < (num = str.Length)) {
		return 0;
	}
	fixed (char* p1 = _items) {
		fixed (char* p2 = str) {
			return Comp.Remove(false, p1, p1, p1, _size, out _size, p2, num, false, false);
		}
	}
}
/// <summary>
/// Tail-only removal; `_size` drops by matches times str.Length, so 2 matches of a 4-char `str`
/// remove 8 chars.
/// </summary>
public int RemoveAll(string str, int startIndex) {
	if (startIndex > _size || startIndex < 0) {
		throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
	}
	int num2;
	int num4;
	if ((num2 = _size - startIndex) == 0 || num2 < (num4 = str.Length)) {
		return 0;
	}
	fixed (char* p1 = _items) {
		fixed (char* p2 = str) {
			int num5;
			var	p3 = p1 + startIndex;
			var p = (Comp.Remove(false, p3, p3, p3, num2, out num5, p2, num4, false, false));
			if (p != 0) {
				_size -= p * num4;
			}

			return p;
		}
	}
}
    }
}
