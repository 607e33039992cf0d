/*
 * Extends the growable char buffer `Chars` with string-based matching and editing over its live
 * region, which is the first `_size` slots of `_items`. Every method first rejects or
 * short-circuits inputs that cannot match, then pins `_items` and the argument string with `fixed`
 * so raw pointers stay valid during the `LorviTro.Mem.Comp` or `LorviTro.Txt.TxtComp` routines.
 * Search results inside a `startIndex` window come back relative to the window and are shifted to
 * absolute positions before `RemoveRange` or `ReplaceRange` edits the buffer. Overloads taking an
 * `Ordinal` route comparisons through case tables, and the rest compare exactly.
 */
namespace LorviTro.Col {
	unsafe public sealed partial class Chars {
		/// <summary>
		/// Exact prefix test: it compares only the first `str2.Length` chars of the buffer, so it
		/// answers "starts with" rather than whole-buffer equality, and `StartsWith` relies on
		/// that.
		/// </summary>
		public bool Equals(string str2) {
			int Token_size = str2.Length;
			// Strings of length 0 or 1 skip pinning: an empty string always matches, and a single
			// char is compared directly against slot 0.
			if(Token_size < 2) {
				// The `_size != 0` guard keeps a stale char in `_items[0]` from matching an empty
				// buffer.
				if(Token_size == 0 || (_size != 0 && str2[0] == _items[0]))
					return true;
				else
					return false;
			} else {
				// A string longer than the live region can never be a prefix; this also keeps the
				// pointer compare inside `_size`.
				if(Token_size > _size)
					return false;
				// Both arrays are pinned only for the span of the block-wise compare of
				// `Token_size` chars.
				fixed(char* Token_v1 = _items, Token_v2 = str2)
					return LorviTro.Mem.Comp.Equal(Token_v1, Token_v2, Token_size);
			}
		}
		/// <summary>
		/// Prefix test anchored at `startIndex`. Only a negative index throws; an index past the
		/// end simply yields false, or true for an empty `str2`.
		/// </summary>
		public bool Equals(string str2, int startIndex) {
			if(startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE);
			int Token_size = str2.Length;
			if(Token_size < 2) {
				// `_size > startIndex` stands in for the bounds check before reading
				// `_items[startIndex]`, so an out-of-range index returns false instead of
				// throwing.
				if(Token_size == 0 || (_size > startIndex && str2[0] == _items[startIndex]))
					return true;
				else
					return false;
			} else {
				// Example: `_size` 5, `startIndex` 3 and a 3-char `str2` give 6 > 5, so it returns
				// false without touching memory.
				if(startIndex + Token_size > _size)
					return false;
				fixed(char* Token_v1 = _items, Token_v2 = str2)
					return LorviTro.Mem.Comp.Equal(Token_v1 + startIndex, Token_v2, Token_size);
			}
		}
		/// <summary>
		/// Exact suffix test. A single char is compared with the last live slot, and longer strings
		/// are compared from offset `_size - Token_size`.
		/// </summary>
		public bool EndsWith(string str2) {
			int Token_size = str2.Length;
			if(Token_size < 2) {
				// For a one-char string, `_size != 0` must hold before `_size - 1` is used as an
				// index.
				if(Token_size == 0 || (_size != 0 && str2[0] == _items[_size - 1]))
					return true;
				else
					return false;
			} else {
				if(Token_size > _size)
					return false;
				// Example: `_size` 10 and a 3-char suffix start the compare at offset 7 and cover
				// slots 7 to 9.
				fixed(char* Token_v1 = _items, Token_v2 = str2)
					return LorviTro.Mem.Comp.Equal(Token_v1 + (_size - Token_size), Token_v2, Token_size);
			}
		}
		/// <summary>
		/// Works because `Equals(string)` compares only the leading `str2.Length` chars.
		/// </summary>
		public bool StartsWith(string str2) {
			return Equals(str2);
		}
		/// <summary>
		/// Exact search over the whole live region. `last` selects a backward search, but both
		/// directions give the same yes or no and differ only in the routine called.
		/// </summary>
		public bool Contains(string str, bool last) {
			int Token_size;
			// An empty buffer, or a pattern longer than the buffer, returns false before pinning;
			// the length is captured inside the condition for later use.
			if(_size == 0 || (_size < (Token_size = str.Length)))
				return false;
			fixed(char* Token_vi = _items, Token_vs = str) {
				if(!last) {
					return LorviTro.Mem.Comp.IndexOf(Token_vi, _size, Token_vs, Token_size, false) != -1;
				} else {
					return LorviTro.Mem.Comp.LastIndexOf(Token_vi, _size, Token_vs, Token_size, false) != -1;
				}
			}
		}
		/// <summary>
		/// Counts exact occurrences in the tail starting at `startIndex`, up to `_size`.
		/// `startIndex == _size` is allowed and gives an empty tail.
		/// </summary>
		public int CountOf(string str, int startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// `Token_sizei` is the tail length. Example: `_size` 12 and `startIndex` 4 search 8
			// chars.
			int Token_sizei = _size - startIndex, Token_sizes;
			// When the tail is empty or shorter than the pattern the count is 0, and `Comp.Count`
			// is never reached.
			if(Token_sizei == 0 || (Token_sizei < (Token_sizes = str.Length)))
				return 0;
			fixed(char* Token_vi = _items, Token_vs = str)
				return LorviTro.Mem.Comp.Count(Token_vi + startIndex, Token_sizei, Token_vs, Token_sizes, false);
		}
		/// <summary>
		/// Counts exact occurrences inside the window [`startIndex`, `startIndex + count`). Both
		/// bounds are checked together, so any window that leaves the live region throws.
		/// </summary>
		public int CountOf(string str, int startIndex, int count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new System.ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizes;
			// A zero-length window, or one shorter than the pattern, returns 0.
			if(count == 0 || (count < (Token_sizes = str.Length)))
				return 0;
			fixed(char* Token_vi = _items, Token_vs = str)
				return LorviTro.Mem.Comp.Count(Token_vi + startIndex, count, Token_vs, Token_sizes, false);
		}
		/// <summary>
		/// Deletes every exact occurrence from the whole buffer and returns how many were removed.
		/// </summary>
		public int RemoveAll(string str) {
			int Token_size;
			if(_size == 0 || (_size < (Token_size = str.Length)))
				return 0;
			fixed(char* Token_chars = _items, Token_remove = str) {
				// `Comp.Remove` gets the buffer start as every pointer argument and writes the new
				// live length straight into `_size` through `out`, so no separate size fix-up
				// follows.
				return LorviTro.Mem.Comp.Remove(false, Token_chars, Token_chars, Token_chars, _size, out _size, Token_remove, Token_size, false, false);
			}
		}
		/// <summary>
		/// Deletes every exact occurrence from `startIndex` to the end. Chars before `startIndex`
		/// are untouched.
		/// </summary>
		public int RemoveAll(string str, int startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizei = _size - startIndex, Token_sizes;
			if(Token_sizei == 0 || (Token_sizei < (Token_sizes = str.Length)))
				return 0;
			fixed(char* Token_vi = _items, Token_vs = str) {
				char* Token_item = Token_vi + startIndex;
				// The new tail length comes back into `Token_sizei` but is not used further;
				// `_size` is recomputed from the match count just below.
				int Token_count = LorviTro.Mem.Comp.Remove(false, Token_item, Token_item, Token_item, Token_sizei, out Token_sizei, Token_vs, Token_sizes, false, false);
				// Each removal shortens the buffer by the pattern length. Example: 3 matches of a
				// 2-char pattern reduce `_size` by 6.
				if(Token_count != 0)
					_size -= Token_count * Token_sizes;
				return Token_count;
			}
		}
		/// <summary>
		/// Deletes every exact occurrence inside the window [`startIndex`, `startIndex + count`).
		/// The chars after the window must then be pulled back over the freed space.
		/// </summary>
		public int RemoveAll(string str, int startIndex, int count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new System.ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizes;
			if(count == 0 || (count < (Token_sizes = str.Length)))
				return 0;
			fixed(char* Token_vi = _items, Token_vs = str) {
				char* Token_field = Token_vi + startIndex;
				int Token_removed;
				// `Token_removed` receives the window's length after compaction, which is where
				// the following tail now has to begin.
				int Token_count = LorviTro.Mem.Comp.Remove(false, Token_field, Token_field, Token_field, count, out Token_removed, Token_vs, Token_sizes, false, false);
				if(Token_count != 0) {
					// Moves the `_size - (startIndex + count)` chars that followed the window so
					// they sit right after the compacted window. Without this, the shrunken window
					// would leave a gap before the tail.
					LorviTro.Mem.General.Copy(Token_field + count, Token_field + Token_removed, _size - (startIndex + count));
					// Example: a window of 6 with two matches of a 2-char pattern leaves 2 kept
					// chars; the tail moves 4 slots left and `_size` drops by 4.
					_size -= Token_count * Token_sizes;
				}
				return Token_count;
			}
		}
		/// <summary>
		/// Finds the last exact occurrence, deletes it through `RemoveRange`, and returns its
		/// index, or -1 if there is none or the buffer is too short.
		/// </summary>
		public int RemoveLastOf(string str) {
			int Token_size;
			if(_size == 0 || (_size < (Token_size = str.Length)))
				return -1;
			fixed(char* Token_vi = _items, Token_vs = str) {
				// `RemoveRange` is called while the arrays are still pinned; the result is an
				// index into the buffer because the search starts at slot 0.
				int Token_rem = LorviTro.Mem.Comp.LastIndexOf(Token_vi, _size, Token_vs, Token_size, false);
				if(Token_rem != -1)
					RemoveRange(Token_rem, Token_size);
				return Token_rem;
			}
		}
		/// <summary>
		/// Like the whole-buffer version, but searches only from `startIndex` to the end.
		/// </summary>
		public int RemoveLastOf(string str, int startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizei = _size - startIndex, Token_sizes;
			if(Token_sizei == 0 || (Token_sizei < (Token_sizes = str.Length)))
				return -1;
			fixed(char* vi = _items, vs = str) {
				// The search sees only the tail, so its result is relative to `startIndex`.
				int Token_rem = LorviTro.Mem.Comp.LastIndexOf(vi + startIndex, Token_sizei, vs, Token_sizes, false);
				if(Token_rem != -1) {
					// Converts to an absolute index before removing and returning. Example: a
					// match at 2 in a tail starting at 5 is removed at 7.
					Token_rem = Token_rem + startIndex;
					RemoveRange(Token_rem, Token_sizes);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// Removes the last exact occurrence that lies entirely inside [`startIndex`, `startIndex +
		/// count`) and returns its absolute index, or -1.
		/// </summary>
		public int RemoveLastOf(string str, int startIndex, int count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new System.ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizes;
			if(count == 0 || (count < (Token_sizes = str.Length)))
				return -1;
			fixed(char* vi = _items, vs = str) {
				int Token_rem = LorviTro.Mem.Comp.LastIndexOf(vi + startIndex, count, vs, Token_sizes, false);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					RemoveRange(Token_rem, Token_sizes);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// Removes the first exact occurrence anywhere in the buffer and returns its index, or -1
		/// when nothing is found.
		/// </summary>
		public int RemoveOf(string str) {
			int Token_size;
			if(_size == 0 || (_size < (Token_size = str.Length)))
				return -1;
			fixed(char* Token_vi = _items, Token_vs = str) {
				int Token_rem = LorviTro.Mem.Comp.IndexOf(Token_vi, _size, Token_vs, Token_size, false);
				if(Token_rem != -1)
					RemoveRange(Token_rem, Token_size);
				return Token_rem;
			}
		}
		/// <summary>
		/// Removes the first exact occurrence at or after `startIndex`. The returned index is
		/// absolute, not relative to `startIndex`.
		/// </summary>
		public int RemoveOf(string str, int startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizei = _size - startIndex, Token_sizes;
			if(Token_sizei == 0 || (Token_sizei < (Token_sizes = str.Length)))
				return -1;
			fixed(char* vi = _items, vs = str) {
				int Token_rem = LorviTro.Mem.Comp.IndexOf(vi + startIndex, Token_sizei, vs, Token_sizes, false);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					RemoveRange(Token_rem, Token_sizes);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// Removes the first exact occurrence fully inside the window; a match that would cross the
		/// window's end is not found.
		/// </summary>
		public int RemoveOf(string str, int startIndex, int count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new System.ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizes;
			if(count == 0 || (count < (Token_sizes = str.Length)))
				return -1;
			fixed(char* vi = _items, vs = str) {
				int Token_rem = LorviTro.Mem.Comp.IndexOf(vi + startIndex, count, vs, Token_sizes, false);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					RemoveRange(Token_rem, Token_sizes);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// Replaces every exact occurrence of `f` with `r` across the buffer and returns the number
		/// of replacements.
		/// </summary>
		public int ReplaceAll(string f, string r) {
			int Token_sizer = r.Length;
			// An empty replacement becomes a plain removal, so `RemoveAll` handles it and returns
			// its count.
			if(Token_sizer == 0)
				return RemoveAll(f);
			int Token_sizef = f.Length;
			// An empty search string returns 0, which avoids matching at every position; a buffer
			// shorter than `f` also returns 0.
			if(Token_sizef == 0 || (_size < Token_sizef))
				return 0;
			// Only `f` and `r` are pinned here; the pointer overload it calls works on `_items`
			// itself.
			fixed(char* Token_vf = f, Token_vr = r)
				return ReplaceAll(Token_vf, Token_sizef, Token_vr, Token_sizer);
		}
		/// <summary>
		/// The window runs from `startIndex` to the current end, so `count` is `_size -
		/// startIndex`.
		/// </summary>
		public int ReplaceAll(string f, string r, int startIndex) {
			return ReplaceAll(f, r, startIndex, _size - startIndex);
		}
		/// <summary>
		/// Windowed replace-all. When `r` is empty, the range is validated by the windowed
		/// `RemoveAll`; otherwise the arguments go to the pointer overload.
		/// </summary>
		public int ReplaceAll(string f, string r, int startIndex, int count) {
			int Token_sizer = r.Length;
			if(Token_sizer == 0)
				return RemoveAll(f, startIndex, count);
			int Token_sizef = f.Length;
			// Returns 0 without changes when `f` is empty or the window is shorter than `f`.
			if(Token_sizef == 0 || (count < Token_sizef))
				return 0;
			fixed(char* Token_vf = f, Token_vr = r)
				return ReplaceAll(Token_vf, Token_sizef, Token_vr, Token_sizer, startIndex, count);
		}
		/// <summary>
		/// Replaces only the first exact occurrence of `f` with `r` through `ReplaceRange` and
		/// returns where it was found, or -1.
		/// </summary>
		public int ReplaceOf(string f, string r) {
			int Token_sizef;
			if(_size == 0 || (_size < (Token_sizef = f.Length)))
				return -1;
			// `Token_vf` here pins the buffer and `Token_vr` pins the search string `f`; `r` is
			// passed to `ReplaceRange` as a managed string.
			fixed(char* Token_vf = _items, Token_vr = f) {
				int Token_rem = LorviTro.Mem.Comp.IndexOf(Token_vf, _size, Token_vr, Token_sizef, false);
				if(Token_rem != -1)
					ReplaceRange(Token_rem, Token_sizef, r);
				return Token_rem;
			}
		}
		/// <summary>
		/// First exact occurrence at or after `startIndex`. The found index is shifted back to an
		/// absolute position before `ReplaceRange`.
		/// </summary>
		public int ReplaceOf(string f, string r, int startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizei = _size - startIndex, Token_sizef;
			if(Token_sizei == 0 || (Token_sizei < (Token_sizef = f.Length)))
				return -1;
			fixed(char* Token_vf = _items, Token_vr = f) {
				int Token_rem = LorviTro.Mem.Comp.IndexOf(Token_vf + startIndex, Token_sizei, Token_vr, Token_sizef, false);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					ReplaceRange(Token_rem, Token_sizef, r);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// First exact occurrence wholly inside [`startIndex`, `startIndex + count`). The returned
		/// index is absolute.
		/// </summary>
		public int ReplaceOf(string f, string r, int startIndex, int count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new System.ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizef;
			if(count == 0 || (count < (Token_sizef = f.Length)))
				return -1;
			fixed(char* Token_vf = _items, Token_vr = f) {
				int Token_rem = LorviTro.Mem.Comp.IndexOf(Token_vf + startIndex, count, Token_vr, Token_sizef, false);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					ReplaceRange(Token_rem, Token_sizef, r);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// Replaces the last exact occurrence of `f` in the buffer and returns its index, or -1.
		/// </summary>
		public int ReplaceLastOf(string f, string r) {
			int Token_sizef;
			if(_size == 0 || (_size < (Token_sizef = f.Length)))
				return -1;
			fixed(char* Token_vf = _items, Token_vr = f) {
				int Token_rem = LorviTro.Mem.Comp.LastIndexOf(Token_vf, _size, Token_vr, Token_sizef, false);
				if(Token_rem != -1)
					ReplaceRange(Token_rem, Token_sizef, r);
				return Token_rem;
			}
		}
		/// <summary>
		/// Last exact occurrence in the tail from `startIndex`. Example: a match at relative 4 with
		/// `startIndex` 10 is replaced at 14.
		/// </summary>
		public int ReplaceLastOf(string f, string r, int startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizei = _size - startIndex, Token_sizef;
			if(Token_sizei == 0 || (Token_sizei < (Token_sizef = f.Length)))
				return -1;
			fixed(char* Token_vf = _items, Token_vr = f) {
				int Token_rem = LorviTro.Mem.Comp.LastIndexOf(Token_vf + startIndex, Token_sizei, Token_vr, Token_sizef, false);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					ReplaceRange(Token_rem, Token_sizef, r);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// Last exact occurrence wholly inside the window; the index passed to `ReplaceRange` and
		/// the one returned are absolute.
		/// </summary>
		public int ReplaceLastOf(string f, string r, int startIndex, int count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new System.ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizef;
			if(count == 0 || (count < (Token_sizef = f.Length)))
				return -1;
			fixed(char* Token_vf = _items, Token_vr = f) {
				int Token_rem = LorviTro.Mem.Comp.LastIndexOf(Token_vf + startIndex, count, Token_vr, Token_sizef, false);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					ReplaceRange(Token_rem, Token_sizef, r);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// A null or empty string is treated alike and writes only a line break through the
		/// parameterless `AppendLine`.
		/// </summary>
		public void AppendLine(string str) {
			// Null is tolerated only in this overload; the overloads with a count read
			// `str.Length` directly.
			int count = str == null ? 0 : str.Length;
			if(count != 0) {
				fixed(char* Token_vs = str)
					AppendLine(Token_vs, count);
			} else
				AppendLine();
		}
		/// <summary>
		/// Appends the first `count` chars of `str` and then a line break. A `count` of 0 appends
		/// only the line break.
		/// </summary>
		public void AppendLine(string str, int count) {
			if(str.Length < count)
				throw new System.ArgumentOutOfRangeException("count", count, LorviTro.Lit.Errors.SUPERIOR_ARRAY);
			if(count != 0) {
				fixed(char* Token_vs = str)
					AppendLine(Token_vs, count);
			} else
				AppendLine();
		}
		/// <summary>
		/// Appends `count` chars of `str` starting at `strIndex`. Example: a 10-char string with
		/// `strIndex` 7 allows `count` up to 3.
		/// </summary>
		public void AppendLine(string str, int strIndex, int count) {
			if(strIndex < 0 || str.Length < strIndex + count)
				throw new System.ArgumentOutOfRangeException("strIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count != 0) {
				fixed(char* Token_vs = str)
					AppendLine(Token_vs + strIndex, count);
			} else
				AppendLine();
		}
		/// <summary>
		/// Inserts `str` as a line at `startIndex`. Null or empty inserts only a line break through
		/// `InsertLine(int)`.
		/// </summary>
		public void InsertLine(int startIndex, string str) {
			int Token_count = str == null ? 0 : str.Length;
			if(Token_count != 0) {
				fixed(char* Token_vs = str)
					InsertLine(startIndex, Token_vs, Token_count);
			} else
				InsertLine(startIndex);
		}
		/// <summary>
		/// Inserts the first `count` chars of `str`. A `count` larger than `str.Length` throws
		/// before anything is pinned.
		/// </summary>
		public void InsertLine(int startIndex, string str, int count) {
			if(str.Length < count)
				throw new System.ArgumentOutOfRangeException("count", count, LorviTro.Lit.Errors.SUPERIOR_ARRAY);
			if(count != 0) {
				fixed(char* Token_vs = str)
					InsertLine(startIndex, Token_vs, count);
			} else
				InsertLine(startIndex);
		}
		/// <summary>
		/// Inserts a slice of `str`. Only the slice bounds are checked here; the pointer overload
		/// receives `startIndex` as given.
		/// </summary>
		public void InsertLine(int startIndex, string str, int strIndex, int count) {
			if(strIndex < 0 || str.Length < strIndex + count)
				throw new System.ArgumentOutOfRangeException("strIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count != 0) {
				fixed(char* Token_vs = str)
					InsertLine(startIndex, Token_vs + strIndex, count);
			} else
				InsertLine(startIndex);
		}
		/// <summary>
		/// Existence test using the comparison chosen by `comp`. `last` tells `TxtComp.Exist` which
		/// direction to scan.
		/// </summary>
		public bool Contains(string str, LorviTro.Txt.Ordinal comp, bool last) {
			int Token_size;
			if(_size == 0 || (_size < (Token_size = str.Length)))
				return false;
			fixed(char* Token_vi = _items, Token_vs = str)
				return LorviTro.Txt.TxtComp.Exist(Token_vi, _size, Token_vs, Token_size, false, comp, last);
		}
		/// <summary>
		/// Counts matches under `comp` from `startIndex` to the end, with the same bounds rules as
		/// the exact `CountOf`.
		/// </summary>
		public int CountOf(string str, int startIndex, LorviTro.Txt.Ordinal comp) {
			if(startIndex > _size || startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizei = _size - startIndex, Token_sizes;
			if(Token_sizei == 0 || (Token_sizei < (Token_sizes = str.Length)))
				return 0;
			fixed(char* Token_vi = _items, Token_vs = str)
				return LorviTro.Txt.TxtComp.Count(Token_vi + startIndex, Token_sizei, Token_vs, Token_sizes, false, comp);
		}
		/// <summary>
		/// Counts matches under `comp` inside the window [`startIndex`, `startIndex + count`).
		/// </summary>
		public int CountOf(string str, int startIndex, int count, LorviTro.Txt.Ordinal comp) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new System.ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizes;
			if(count == 0 || (count < (Token_sizes = str.Length)))
				return 0;
			fixed(char* Token_vi = _items, Token_vs = str)
				return LorviTro.Txt.TxtComp.Count(Token_vi + startIndex, count, Token_vs, Token_sizes, false, comp);
		}
		/// <summary>
		/// Prefix test under `comp`. Unlike the exact `Equals`, a one-char string also goes through
		/// the selected comparison, so case rules apply to it.
		/// </summary>
		public bool Equals(string str2, LorviTro.Txt.Ordinal comp) {
			int Token_size = str2.Length;
			// A length cannot be negative, so this branch is reached only for an empty string,
			// which always matches.
			if(Token_size < 1) {
				return Token_size == 0;
			} else {
				if(Token_size > _size)
					return false;
				fixed(char* Token_v1 = _items, Token_v2 = str2)
					switch(comp) {
						case LorviTro.Txt.Ordinal.Current: return LorviTro.Txt.TxtComp.EqualNC(Token_v1, Token_v2, false, Token_size, LorviTro.Txt.Texts.TableCurrent);
						case LorviTro.Txt.Ordinal.Invariant: return LorviTro.Txt.TxtComp.EqualNC(Token_v1, Token_v2, false, Token_size, LorviTro.Txt.TableCase.Invariant);
						// Any other `Ordinal` value falls back to the exact char-by-char compare.
						default: return LorviTro.Mem.Comp.Equal(Token_v1, Token_v2, Token_size);
					}
			}
		}
		/// <summary>
		/// Prefix test under `comp` anchored at `startIndex`. A negative index throws, and an index
		/// past the end returns false unless `str2` is empty.
		/// </summary>
		public bool Equals(string str2, int startIndex, LorviTro.Txt.Ordinal comp) {
			if(startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE);
			int Token_size = str2.Length;
			if(Token_size < 1) {
				return Token_size == 0;
			} else {
				// Checks that the whole of `str2` fits after `startIndex` before any pointer
				// offset is formed.
				if(startIndex + Token_size > _size)
					return false;
				fixed(char* Token_v1 = _items, Token_v2 = str2)
					switch(comp) {
						case LorviTro.Txt.Ordinal.Current: return LorviTro.Txt.TxtComp.EqualNC(Token_v1 + startIndex, Token_v2, false, Token_size, LorviTro.Txt.Texts.TableCurrent);
						case LorviTro.Txt.Ordinal.Invariant: return LorviTro.Txt.TxtComp.EqualNC(Token_v1 + startIndex, Token_v2, false, Token_size, LorviTro.Txt.TableCase.Invariant);
						default: return LorviTro.Mem.Comp.Equal(Token_v1 + startIndex, Token_v2, Token_size);
					}
			}
		}
		/// <summary>
		/// Removes the last match under `comp`; passing `true` as the final argument to
		/// `TxtComp.IndexOf` selects the backward search.
		/// </summary>
		public int RemoveLastOf(string str, LorviTro.Txt.Ordinal comp) {
			int Token_size;
			if(_size == 0 || (_size < (Token_size = str.Length)))
				return -1;
			fixed(char* Token_vi = _items, Token_vs = str) {
				// The search covers the whole buffer, so the index needs no shifting before
				// `RemoveRange`.
				int Token_rem = LorviTro.Txt.TxtComp.IndexOf(Token_vi, _size, Token_vs, Token_size, false, comp, true);
				if(Token_rem != -1)
					RemoveRange(Token_rem, Token_size);
				return Token_rem;
			}
		}
		/// <summary>
		/// Last match under `comp` from `startIndex` to the end, removed and returned as an
		/// absolute index.
		/// </summary>
		public int RemoveLastOf(string str, int startIndex, LorviTro.Txt.Ordinal comp) {
			if(startIndex > _size || startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizei = _size - startIndex, Token_sizes;
			if(Token_sizei == 0 || (Token_sizei < (Token_sizes = str.Length)))
				return -1;
			fixed(char* vi = _items, vs = str) {
				int Token_rem = LorviTro.Txt.TxtComp.IndexOf(vi + startIndex, Token_sizei, vs, Token_sizes, false, comp, true);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					RemoveRange(Token_rem, Token_sizes);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// Last match under `comp` wholly inside the window, removed and returned as an absolute
		/// index, or -1.
		/// </summary>
		public int RemoveLastOf(string str, int startIndex, int count, LorviTro.Txt.Ordinal comp) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new System.ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizes;
			if(count == 0 || (count < (Token_sizes = str.Length)))
				return -1;
			fixed(char* vi = _items, vs = str) {
				int Token_rem = LorviTro.Txt.TxtComp.IndexOf(vi + startIndex, count, vs, Token_sizes, false, comp, true);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					RemoveRange(Token_rem, Token_sizes);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// First match under `comp` (final argument `false`), removed through `RemoveRange`;
		/// returns its index or -1.
		/// </summary>
		public int RemoveOf(string str, LorviTro.Txt.Ordinal comp) {
			int Token_size;
			if(_size == 0 || (_size < (Token_size = str.Length)))
				return -1;
			fixed(char* Token_vi = _items, Token_vs = str) {
				int Token_rem = LorviTro.Txt.TxtComp.IndexOf(Token_vi, _size, Token_vs, Token_size, false, comp, false);
				if(Token_rem != -1)
					RemoveRange(Token_rem, Token_size);
				return Token_rem;
			}
		}
		/// <summary>
		/// First match under `comp` at or after `startIndex`; its relative index is shifted by
		/// `startIndex` before removal.
		/// </summary>
		public int RemoveOf(string str, int startIndex, LorviTro.Txt.Ordinal comp) {
			if(startIndex > _size || startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizei = _size - startIndex, Token_sizes;
			if(Token_sizei == 0 || (Token_sizei < (Token_sizes = str.Length)))
				return -1;
			fixed(char* vi = _items, vs = str) {
				int Token_rem = LorviTro.Txt.TxtComp.IndexOf(vi + startIndex, Token_sizei, vs, Token_sizes, false, comp, false);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					RemoveRange(Token_rem, Token_sizes);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// First match under `comp` inside [`startIndex`, `startIndex + count`), removed and
		/// returned as an absolute index.
		/// </summary>
		public int RemoveOf(string str, int startIndex, int count, LorviTro.Txt.Ordinal comp) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new System.ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizes;
			if(count == 0 || (count < (Token_sizes = str.Length)))
				return -1;
			fixed(char* vi = _items, vs = str) {
				int Token_rem = LorviTro.Txt.TxtComp.IndexOf(vi + startIndex, count, vs, Token_sizes, false, comp, false);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					RemoveRange(Token_rem, Token_sizes);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// Replaces the last match under `comp` with `r`. The match length used is `f.Length`,
		/// which equals the matched span under the case tables.
		/// </summary>
		public int ReplaceLastOf(string f, string r, LorviTro.Txt.Ordinal comp) {
			int Token_sizef;
			if(_size == 0 || (_size < (Token_sizef = f.Length)))
				return -1;
			fixed(char* Token_vf = _items, Token_vr = f) {
				int Token_rem = LorviTro.Txt.TxtComp.IndexOf(Token_vf, _size, Token_vr, Token_sizef, false, comp, true);
				if(Token_rem != -1)
					ReplaceRange(Token_rem, Token_sizef, r);
				return Token_rem;
			}
		}
		/// <summary>
		/// Last match under `comp` from `startIndex` to the end, replaced through `ReplaceRange` at
		/// its absolute index.
		/// </summary>
		public int ReplaceLastOf(string f, string r, int startIndex, LorviTro.Txt.Ordinal comp) {
			if(startIndex > _size || startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizei = _size - startIndex, Token_sizef;
			if(Token_sizei == 0 || (Token_sizei < (Token_sizef = f.Length)))
				return -1;
			fixed(char* Token_vf = _items, Token_vr = f) {
				int Token_rem = LorviTro.Txt.TxtComp.IndexOf(Token_vf + startIndex, Token_sizei, Token_vr, Token_sizef, false, comp, true);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					ReplaceRange(Token_rem, Token_sizef, r);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// Last match under `comp` inside the window, replaced; returns the absolute index or -1.
		/// </summary>
		public int ReplaceLastOf(string f, string r, int startIndex, int count, LorviTro.Txt.Ordinal comp) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new System.ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizef;
			if(count == 0 || (count < (Token_sizef = f.Length)))
				return -1;
			fixed(char* Token_vf = _items, Token_vr = f) {
				int Token_rem = LorviTro.Txt.TxtComp.IndexOf(Token_vf + startIndex, count, Token_vr, Token_sizef, false, comp, true);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					ReplaceRange(Token_rem, Token_sizef, r);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// Replaces the first match under `comp` in the whole buffer and returns its index, or -1.
		/// </summary>
		public int ReplaceOf(string f, string r, LorviTro.Txt.Ordinal comp) {
			int Token_sizef;
			if(_size == 0 || (_size < (Token_sizef = f.Length)))
				return -1;
			fixed(char* Token_vf = _items, Token_vr = f) {
				int Token_rem = LorviTro.Txt.TxtComp.IndexOf(Token_vf, _size, Token_vr, Token_sizef, false, comp, false);
				if(Token_rem != -1)
					ReplaceRange(Token_rem, Token_sizef, r);
				return Token_rem;
			}
		}
		/// <summary>
		/// First match under `comp` at or after `startIndex`, replaced at its absolute position.
		/// </summary>
		public int ReplaceOf(string f, string r, int startIndex, LorviTro.Txt.Ordinal comp) {
			if(startIndex > _size || startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizei = _size - startIndex, Token_sizef;
			if(Token_sizei == 0 || (Token_sizei < (Token_sizef = f.Length)))
				return -1;
			fixed(char* Token_vf = _items, Token_vr = f) {
				int Token_rem = LorviTro.Txt.TxtComp.IndexOf(Token_vf + startIndex, Token_sizei, Token_vr, Token_sizef, false, comp, false);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					ReplaceRange(Token_rem, Token_sizef, r);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// First match under `comp` inside the window, replaced; a `count` of 0 or a window shorter
		/// than `f` returns -1.
		/// </summary>
		public int ReplaceOf(string f, string r, int startIndex, int count, LorviTro.Txt.Ordinal comp) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new System.ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizef;
			if(count == 0 || (count < (Token_sizef = f.Length)))
				return -1;
			fixed(char* Token_vf = _items, Token_vr = f) {
				int Token_rem = LorviTro.Txt.TxtComp.IndexOf(Token_vf + startIndex, count, Token_vr, Token_sizef, false, comp, false);
				if(Token_rem != -1) {
					Token_rem = Token_rem + startIndex;
					ReplaceRange(Token_rem, Token_sizef, r);
				}
				return Token_rem;
			}
		}
		/// <summary>
		/// Suffix test under `comp`. An empty suffix always matches, and a suffix longer than the
		/// buffer never does.
		/// </summary>
		public bool EndsWith(string str2, LorviTro.Txt.Ordinal comp) {
			int Token_size = str2.Length;
			if(Token_size < 1) {
				return Token_size == 0;
			} else {
				if(Token_size > _size)
					return false;
				fixed(char* Token_v1 = _items, Token_v2 = str2)
					switch(comp) {
						// Every branch compares from offset `_size - Token_size`, so it covers
						// exactly the last `Token_size` live chars.
						case LorviTro.Txt.Ordinal.Current: return LorviTro.Txt.TxtComp.EqualNC(Token_v1 + (_size - Token_size), Token_v2, false, Token_size, LorviTro.Txt.Texts.TableCurrent);
						case LorviTro.Txt.Ordinal.Invariant: return LorviTro.Txt.TxtComp.EqualNC(Token_v1 + (_size - Token_size), Token_v2, false, Token_size, LorviTro.Txt.TableCase.Invariant);
						default: return LorviTro.Mem.Comp.Equal(Token_v1 + (_size - Token_size), Token_v2, Token_size);
					}
			}
		}
		/// <summary>
		/// Delegates to the prefix form of `Equals`, which already compares only the leading
		/// `str2.Length` chars.
		/// </summary>
		public bool StartsWith(string str2, LorviTro.Txt.Ordinal comp) {
			return Equals(str2, comp);
		}
		/// <summary>
		/// Deletes every match under `comp` across the buffer and returns the number removed.
		/// </summary>
		public int RemoveAll(string str, LorviTro.Txt.Ordinal comp) {
			int Token_size;
			if(_size == 0 || (_size < (Token_size = str.Length)))
				return 0;
			fixed(char* Token_chars = _items, Token_remove = str) {
				// The new live length is written straight into `_size` through `out`, as in the
				// exact `RemoveAll`.
				return LorviTro.Txt.TxtComp.Remove(false, Token_chars, Token_chars, _size, out _size, Token_remove, Token_size, false, comp);
			}
		}
		/// <summary>
		/// Deletes every match under `comp` from `startIndex` to the end. Chars before `startIndex`
		/// keep their positions.
		/// </summary>
		public int RemoveAll(string str, int startIndex, LorviTro.Txt.Ordinal comp) {
			if(startIndex > _size || startIndex < 0)
				throw new System.ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int Token_sizei = _size - startIndex, Token_sizes;
			if(Token_sizei == 0 || (Token_sizei < (Token_sizes = str.Length)))
				return 0;
			fixed(char* Token_vi = _items, Token_vs = str) {
				char* Token_item = Token_vi + startIndex;
				// The compacted tail length overwrites `Token_sizei` but is not read again.
				int Token_count = LorviTro.Txt.TxtComp.Remove(false, Token_item, Token_item, Token_sizei, out Token_sizei, Token_vs, Token_sizes, false, comp);
				// Each match drops `Token_sizes` chars, which holds because `comp` only changes
				// case and not the matched length. Example: 2 matches of a 3-char pattern shrink
				// `_size` by 6.
				if(Token_count != 0)
					_size -= Token_count * Token_sizes;
				return Token_count;
			}
		}
	}
}
