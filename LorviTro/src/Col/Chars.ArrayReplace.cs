/*
 * Removes, replaces and trims character runs inside a growable char buffer whose live length is
 * `_size` within the backing array `_items`. It also pads it, converts it to strings and decodes
 * case-table bits from `_flags`. Most overloads come in array and pointer forms, each with
 * whole-buffer, from-`startIndex` and `startIndex`/`count` window variants. Searching and bulk
 * rewriting go through `Comp`, single-match edits go through `RemoveRange`/`ReplaceRange`, and
 * tail shifts use `General.Copy`. Window variants pass pointers offset by `startIndex`, so `Comp`
 * results are window-relative and are shifted back by `startIndex` before use or return.
 */
using System;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Txt;

namespace LorviTro.Col {
    public sealed unsafe partial class Chars {
        /// <summary>
        /// Removes every occurrence of `arr` from `startIndex` to the end and returns how many were
        /// removed. Because the window reaches the end of the buffer, no tail needs moving
        /// afterwards.
        /// </summary>
        public int RemoveAll(char[] arr, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // `l` is the window length. A `startIndex` equal to `_size` is allowed and gives an
            // empty window, which returns 0.
            var l = _size - startIndex;
            int lf;
            // A window shorter than the pattern cannot hold a match, so this returns before
            // pinning anything. `lf` is assigned here so the later call can reuse it.
            if (l == 0 || l < (lf = arr.Length)) {
                return 0;
            }
            fixed (char* ps = _items) {
                fixed (char* pf = arr) {
                    char* p = ps + startIndex;
                    // Source, scan start and destination are all the same pointer, so
                    // `Comp.Remove` compacts the window in place. The out length is written back
                    // into `l` and not used further.
                    var remove = Comp.Remove(false, p, p, p, l, out l, pf, lf);
                    if (remove != 0) {
                        // Each removed match shortens the buffer by exactly the pattern length.
                        // For example, 3 matches of a 2-char pattern drop `_size` by 6.
                        _size -= remove * lf;
                    }
                    return remove;
                }
            }
        }

        /// <summary>
        /// Removes every occurrence of `arr` inside the `count`-char window at `startIndex`,
        /// keeping the characters after the window.
        /// </summary>
        public int RemoveAll(char[] arr, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int lf;
            // Zero-length windows and windows shorter than the pattern give 0 without touching the
            // buffer.
            if (count == 0 || count < (lf = arr.Length)) {
                return 0;
            }
            fixed (char* ps = _items) {
                fixed (char* pf = arr) {
                    char* p = ps + startIndex;
                    // `endLocation` receives the window-relative offset where the compacted window
                    // content ends. The characters after the window still sit at their old offset
                    // `count`.
                    var remove = Comp.Remove(false, p, p, p, count, out int endLocation, pf, lf);
                    if (remove != 0) {
                        // Slides the untouched tail down so it follows the compacted window. For
                        // example, with `_size` 10, `startIndex` 2, `count` 6 and two 2-char
                        // matches removed, `endLocation` is 2 and the 2 tail chars move from index
                        // 8 to index 4.
                        General.Copy(p + count, p + endLocation, _size - (startIndex + count));
                        _size -= remove * lf;
                    }
                    return remove;
                }
            }
        }

        /// <summary>
        /// Pointer form of whole-buffer removal. `pf` must point to `lf` readable characters for
        /// the duration of the call.
        /// </summary>
        public int RemoveAll(char* pf, int lf) {
            if (_size == 0 || _size < lf) {
                return 0;
            }
            fixed (char* ps = _items) {
                // `Comp.Remove` writes the compacted length straight into `_size`, so no separate
                // size arithmetic is needed here.
                return Comp.Remove(false, ps, ps, ps, _size, out _size, pf, lf);
            }
        }

        /// <summary>
        /// Pointer form of removal from `startIndex` to the end. The result is the number of
        /// matches removed.
        /// </summary>
        public int RemoveAll(char* pf, int lf, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            var l = _size - startIndex;
            if (l == 0 || l < lf) {
                return 0;
            }
            fixed (char* ps = _items) {
                char* p = ps + startIndex;
                var remove = Comp.Remove(false, p, p, p, l, out l, pf, lf);
                // Unlike the array overload this subtracts even when nothing matched, which is
                // harmless because `remove` is 0.
                _size -= remove * lf;
                return remove;
            }
        }

        /// <summary>
        /// Pointer form of windowed removal. It uses the same tail-shifting scheme as the array
        /// overload with `startIndex` and `count`.
        /// </summary>
        public int RemoveAll(char* pf, int lf, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0 || count < lf) {
                return 0;
            }
            fixed (char* ps = _items) {
                char* p = ps + startIndex;
                var remove = Comp.Remove(false, p, p, p, count, out int endLocation, pf, lf);
                if (remove != 0) {
                    // Shifts the characters that followed the window down to the new end of the
                    // compacted window before shrinking `_size`.
                    General.Copy(p + count, p + endLocation, _size - (startIndex + count));
                    _size -= remove * lf;
                }
                return remove;
            }
        }

        /// <summary>
        /// Removes only the last occurrence of `arr` and returns its index, or -1 when the buffer
        /// is empty, too short or has no match.
        /// </summary>
        public int RemoveLastOf(char[] arr) {
            if (_size == 0 || _size < arr.Length) {
                return -1;
            }
            fixed (char* c = _items) {
                fixed (char* chars = arr) {
                    var r = Comp.LastIndexOf(c, _size, chars, arr.Length);
                    if (r != -1) {
                        // `RemoveRange` is called while the buffer is still pinned. It receives
                        // the absolute index, because the search started at index 0.
                        RemoveRange(r, arr.Length);
                    }
                    return r;
                }
            }
        }

        /// <summary>
        /// Removes the last occurrence of `arr` at or after `startIndex`. The returned index is
        /// absolute, not relative to `startIndex`.
        /// </summary>
        public int RemoveLastOf(char[] arr, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int l = _size - startIndex;
            if (l == 0 || l < arr.Length) {
                return -1;
            }
            fixed (char* c = _items) {
                fixed (char* chars = arr) {
                    var r = Comp.LastIndexOf(c + startIndex, l, chars, arr.Length);
                    if (r != -1) {
                        // `r` is window-relative, so `startIndex` is added in place. The removal
                        // and the return value then both use the absolute position; for example, a
                        // match at window offset 3 with `startIndex` 5 returns 8.
                        RemoveRange(r += startIndex, arr.Length);
                    }
                    return r;
                }
            }
        }

        /// <summary>
        /// Removes the last occurrence of `arr` lying entirely inside the `count`-char window at
        /// `startIndex`, or returns -1.
        /// </summary>
        public int RemoveLastOf(char[] arr, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0 || count < arr.Length) {
                return -1;
            }
            fixed (char* c = _items) {
                fixed (char* chars = arr) {
                    var r = Comp.LastIndexOf(c + startIndex, count, chars, arr.Length);
                    if (r != -1) {
                        RemoveRange(r += startIndex, arr.Length);
                    }
                    return r;
                }
            }
        }

        /// <summary>
        /// Pointer form of last-occurrence removal over the whole buffer.
        /// </summary>
        public int RemoveLastOf(char* pf, int lf) {
            if (_size == 0 || _size < lf) {
                return -1;
            }
            fixed (char* p = _items) {
                var r = Comp.LastIndexOf(p, _size, pf, lf);
                if (r != -1) {
                    RemoveRange(r, lf);
                }
                return r;
            }
        }

        /// <summary>
        /// Pointer form of last-occurrence removal from `startIndex` to the end. It returns the
        /// absolute index or -1.
        /// </summary>
        public int RemoveLastOf(char* pf, int lf, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int l = _size - startIndex;
            if (l == 0 || l < lf) {
                return -1;
            }
            fixed (char* c = _items) {
                var r = Comp.LastIndexOf(c + startIndex, l, pf, lf);
                if (r != -1) {
                    RemoveRange(r += startIndex, lf);
                }
                return r;
            }
        }

        /// <summary>
        /// Pointer form of last-occurrence removal within a `startIndex`/`count` window.
        /// </summary>
        public int RemoveLastOf(char* pf, int lf, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0 || count < lf) {
                return -1;
            }
            fixed (char* c = _items) {
                var r = Comp.LastIndexOf(c + startIndex, count, pf, lf);
                if (r != -1) {
                    RemoveRange(r += startIndex, lf);
                }
                return r;
            }
        }
        /// <summary>
        /// Removes the first occurrence of `arr` and returns its index, or -1 if there is none.
        /// </summary>
        public int RemoveOf(char[] arr) {
            if (_size == 0 || _size < arr.Length) {
                return -1;
            }
            fixed (char* c = _items) {
                fixed (char* chars = arr) {
                    var r = Comp.IndexOf(c, _size, chars, arr.Length);
                    if (r != -1) {
                        RemoveRange(r, arr.Length);
                    }
                    return r;
                }
            }
        }
        /// <summary>
        /// Removes the first occurrence of `arr` at or after `startIndex`. The window-relative hit
        /// is converted to an absolute index before removal and return.
        /// </summary>
        public int RemoveOf(char[] arr, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int l = _size - startIndex;
            if (l == 0 || l < arr.Length) {
                return -1;
            }
            fixed (char* c = _items) {
                fixed (char* chars = arr) {
                    var r = Comp.IndexOf(c + startIndex, l, chars, arr.Length);
                    if (r != -1) {
                        RemoveRange(r += startIndex, arr.Length);
                    }
                    return r;
                }
            }
        }
        /// <summary>
        /// Removes the first occurrence of `arr` inside the `startIndex`/`count` window. A match
        /// that would cross the window's end is not seen, because the search length is `count`.
        /// </summary>
        public int RemoveOf(char[] arr, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0 || count < arr.Length) {
                return -1;
            }
            fixed (char* c = _items) {
                fixed (char* chars = arr) {
                    var r = Comp.IndexOf(c + startIndex, count, chars, arr.Length);
                    if (r != -1) {
                        RemoveRange(r += startIndex, arr.Length);
                    }
                    return r;
                }
            }
        }
        /// <summary>
        /// Pointer form of first-occurrence removal over the whole buffer.
        /// </summary>
        public int RemoveOf(char* pf, int lf) {
            if (_size == 0 || _size < lf) {
                return -1;
            }
            fixed (char* p = _items) {
                var r = Comp.IndexOf(p, _size, pf, lf);
                if (r != -1) {
                    RemoveRange(r, lf);
                }
                return r;
            }
        }
        /// <summary>
        /// Pointer form of first-occurrence removal from `startIndex` to the end.
        /// </summary>
        public int RemoveOf(char* pf, int lf, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int l = _size - startIndex;
            if (l == 0 || l < lf) {
                return -1;
            }
            fixed (char* c = _items) {
                var r = Comp.IndexOf(c + startIndex, l, pf, lf);
                if (r != -1) {
                    RemoveRange(r += startIndex, lf);
                }
                return r;
            }
        }
        /// <summary>
        /// Pointer form of first-occurrence removal within a `startIndex`/`count` window.
        /// </summary>
        public int RemoveOf(char* pf, int lf, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0 || count < lf) {
                return -1;
            }
            fixed (char* c = _items) {
                var r = Comp.IndexOf(c + startIndex, count, pf, lf);
                if (r != -1) {
                    RemoveRange(r += startIndex, lf);
                }
                return r;
            }
        }
        /// <summary>
        /// Replaces every occurrence of `f` with `r` across the whole buffer and returns the number
        /// of replacements.
        /// </summary>
        public int ReplaceAll(char[] f, char[] r) {
            int LR = r.Length;
            // An empty replacement is the same as deletion, so this hands off to the removal path.
            if (LR == 0) {
                return RemoveAll(f);
            }
            int LF = f.Length;
            // An empty search pattern is treated as matching nothing and returns 0.
            if (LF == 0 || _size < LF) {
                return 0;
            }
            fixed (char* pf = f) {
                fixed (char* pr = r) {
                    return ReplaceAll(pf, LF, pr, LR);
                }
            }
        }
        /// <summary>
        /// Derives `count` as the rest of the buffer. Range checks happen in the overload it calls
        /// or further down.
        /// </summary>
        public int ReplaceAll(char[] f, char[] r, int startIndex) {
            return ReplaceAll(f, r, startIndex, _size - startIndex);
        }
        /// <summary>
        /// Array front end for windowed replace-all. It pins both arrays and delegates to the
        /// pointer overload with `startIndex` and `count`.
        /// </summary>
        public int ReplaceAll(char[] f, char[] r, int startIndex, int count) {
            int LR = r.Length;
            if (LR == 0) {
                return RemoveAll(f, startIndex, count);
            }
            int LF = f.Length;
            if (LF == 0 || count < LF) {
                return 0;
            }
            fixed (char* pf = f) {
                fixed (char* pr = r) {
                    return ReplaceAll(pf, LF, pr, LR, startIndex, count);
                }
            }
        }
        /// <summary>
        /// Chooses one of three strategies by comparing the pattern length `lf` with the
        /// replacement length `lr`. Equal lengths overwrite in place, a shorter replacement
        /// compacts in place, and a longer one grows the buffer.
        /// </summary>
        public int ReplaceAll(char* pf, int lf, char* pr, int lr) {
            if (_size == 0 || lf < 1 || _size < lf) {
                return 0;
            }
            fixed (char* p = _items) {
                // When the replacement is not longer, the buffer can only stay the same size or
                // shrink, so no reallocation is ever needed on this branch.
                if (lf >= lr) {
                    if (lf == lr) {
                        // Equal lengths keep every character position, so `_size` is untouched and
                        // only matched runs are overwritten.
                        return Comp.ReplaceEqual(p, p, _size, pf, pr, lf);
                    }
                    // A shorter replacement compacts in place like `Comp.Remove`, with the new
                    // length written directly into `_size`.
                    return Comp.ReplaceMinor(false, p, p, p, _size, out _size, pf, lf, pr, lr);
                }
                // For a longer replacement every match position is collected first, because the
                // final length (and whether the array must grow) depends on the match count before
                // anything is written.
                Ints Locations = Comp.Locations(null, 0, p, _size, pf, lf);
                if (Locations == null) {
                    return 0;
                }
                int LU, LS, LSUM, L = Locations.Length;
                if (L == 0) {
                    return 0;
                }
                // `LU` is the growth per match and `LSUM` the final length. For example, `_size`
                // 10, `lf` 2, `lr` 5 and 3 matches give 3 × 3 = 9 extra chars and `LSUM` 19.
                LU = lr - lf;
                LS = L * LU;
                LSUM = LS + _size;
                // If capacity is too small, a fresh array with room for the extra chars is
                // allocated. `ReplaceLocations` copies from the old pinned array into it, and the
                // new array then replaces `_items`.
                if (_cap < LSUM) {
                    char[] newArray = newArraySum(LSUM - _size);
                    fixed (char* pn = newArray) {
                        fixed (int* pl = Locations.Array) {
                            Comp.ReplaceLocations(pl, L, p, _size, pn, lf, pr, lr);
                        }
                    }
                    _items = newArray;
                } else {
                    // Enough capacity remains, so `ReplaceLocations` gets the same pointer as
                    // source and destination and rewrites the buffer in place.
                    fixed (int* pl = Locations.Array) {
                        Comp.ReplaceLocations(pl, L, p, _size, p, lf, pr, lr);
                    }
                }
                // Both growth paths end with `_size` set to the precomputed total, and the match
                // count is returned.
                _size = LSUM;
                return L;
            }
        }
        /// <summary>
        /// Derives `count` as everything from `startIndex` to the end and delegates to the windowed
        /// overload.
        /// </summary>
        public int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex) {
            return ReplaceAll(pf, lf, pr, lr, startIndex, _size - startIndex);
        }
        /// <summary>
        /// Windowed replace-all. Only matches inside the window are replaced, while characters
        /// before and after it are preserved and shifted as needed. It returns the number of
        /// replacements.
        /// </summary>
        public int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0 || lf < 1 || count < lf) {
                return 0;
            }
            fixed (char* ps = _items) {
                char* p = ps + startIndex;
                if (lf >= lr) {
                    if (lf == lr) {
                        // Same-length replacement inside the window changes no positions, so
                        // neither the tail nor `_size` moves.
                        return Comp.ReplaceEqual(p, p, count, pf, pr, lf);
                    }
                    int remove;
                    // Shrinking replacement compacts only the window. `endLocation` is where the
                    // rewritten window now ends, relative to `p`.
                    if ((remove = Comp.ReplaceMinor(false, p, p, p, count, out int endLocation, pf, lf, pr, lr)) != 0) {
                        // Moves the characters after the window down to follow the shrunk window.
                        General.Copy(p + count, p + endLocation, _size - (startIndex + count));
                        // The buffer shrinks by how much the window shrank. For example, `count` 8
                        // and `endLocation` 5 reduce `_size` by 3.
                        _size -= count - endLocation;
                    }
                    return remove;
                }
                // Match positions are searched only within `count` chars, so matches past the
                // window are never replaced. The positions are relative to `p`.
                Ints Locations = Comp.Locations(null, 0, p, count, pf, lf);
                if (Locations == null) {
                    return 0;
                }
                int LU, LS, LSUM, L = Locations.Length;
                if (L == 0) {
                    return 0;
                }
                LU = lr - lf;
                LS = L * LU;
                LSUM = LS + _size;
                // Growth is still computed against the whole buffer, because the content after the
                // window is carried along unchanged.
                if (_cap < LSUM) {
                    char[] newArray = newArraySum(LSUM - _size);
                    fixed (char* pn = newArray) {
                        // The new array gets the untouched prefix before `startIndex` copied
                        // first, since `ReplaceLocations` writes only from `startIndex` on.
                        General.Copy(ps, pn, startIndex);
                        fixed (int* pl = Locations.Array) {
                            // The source length passed is `_size - startIndex`, not `count`, so
                            // the characters after the window are copied across along with the
                            // replaced window.
                            Comp.ReplaceLocations(pl, L, p, _size - startIndex, pn + startIndex, lf, pr, lr);
                        }
                    }
                    _items = newArray;
                } else {
                    fixed (int* pl = Locations.Array) {
                        // In-place growth within existing capacity, with `p` as both source and
                        // destination for the rest of the buffer after `startIndex`.
                        Comp.ReplaceLocations(pl, L, p, _size - startIndex, p, lf, pr, lr);
                    }
                }
                _size = LSUM;
                return L;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of `f` with `r` via `ReplaceRange`. It returns the index
        /// where the match started, or -1.
        /// </summary>
        public int ReplaceOf(char[] f, char[] r) {
            if (_size == 0 || _size < f.Length) {
                return -1;
            }
            fixed (char* ps = _items) {
                fixed (char* pf = f) {
                    var indexOf = Comp.IndexOf(ps, _size, pf, f.Length);
                    if (indexOf != -1) {
                        ReplaceRange(indexOf, f.Length, r);
                    }
                    return indexOf;
                }
            }
        }
        /// <summary>
        /// Replaces the first occurrence of `f` at or after `startIndex` and returns its absolute
        /// index or -1.
        /// </summary>
        public int ReplaceOf(char[] f, char[] r, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            var l = _size - startIndex;
            if (l == 0 || l < f.Length) {
                return -1;
            }
            fixed (char* ps = _items) {
                fixed (char* pf = f) {
                    var indexOf = Comp.IndexOf(ps + startIndex, l, pf, f.Length);
                    if (indexOf != -1) {
                        ReplaceRange(indexOf += startIndex, f.Length, r);
                    }
                    return indexOf;
                }
            }
        }
        /// <summary>
        /// Replaces the first occurrence of `f` found wholly inside the `startIndex`/`count`
        /// window. It returns the absolute index or -1.
        /// </summary>
        public int ReplaceOf(char[] f, char[] r, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0 || count < f.Length) {
                return -1;
            }
            fixed (char* ps = _items) {
                fixed (char* pf = f) {
                    var indexOf = Comp.IndexOf(ps + startIndex, count, pf, f.Length);
                    if (indexOf != -1) {
                        ReplaceRange(indexOf += startIndex, f.Length, r);
                    }
                    return indexOf;
                }
            }
        }
        /// <summary>
        /// Pointer form of first-occurrence replacement. `ReplaceRange` handles any length
        /// difference between `lf` and `lr`.
        /// </summary>
        public int ReplaceOf(char* pf, int lf, char* pr, int lr) {
            if (_size == 0 || _size < lf) {
                return -1;
            }
            fixed (char* p = _items) {
                var indexOf = Comp.IndexOf(p, _size, pf, lf);
                if (indexOf != -1) {
                    ReplaceRange(indexOf, lf, pr, lr);
                }
                return indexOf;
            }
        }
        /// <summary>
        /// Pointer form of first-occurrence replacement from `startIndex` to the end. The
        /// window-relative hit is shifted by `startIndex` before use.
        /// </summary>
        public int ReplaceOf(char* pf, int lf, char* pr, int lr, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int l = _size - startIndex;
            if (l == 0 || l < lf) {
                return -1;
            }
            fixed (char* ps = _items) {
                var indexOf = Comp.IndexOf(ps + startIndex, l, pf, lf);
                if (indexOf != -1) {
                    ReplaceRange(indexOf += startIndex, lf, pr, lr);
                }
                return indexOf;
            }
        }
        /// <summary>
        /// Pointer form of first-occurrence replacement within a `startIndex`/`count` window.
        /// </summary>
        public int ReplaceOf(char* pf, int lf, char* pr, int lr, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0 || count < lf) {
                return -1;
            }
            fixed (char* p = _items) {
                var indexOf = Comp.IndexOf(p + startIndex, count, pf, lf);
                if (indexOf != -1) {
                    ReplaceRange(indexOf += startIndex, lf, pr, lr);
                }
                return indexOf;
            }
        }
        /// <summary>
        /// Replaces the last occurrence of `f` with `r` and returns its index, or -1 when nothing
        /// matched.
        /// </summary>
        public int ReplaceLastOf(char[] f, char[] r) {
            if (_size == 0 || _size < f.Length) {
                return -1;
            }
            fixed (char* ps = _items) {
                fixed (char* pf = f) {
                    var lastIndexOf = Comp.LastIndexOf(ps, _size, pf, f.Length);
                    if (lastIndexOf != -1) {
                        ReplaceRange(lastIndexOf, f.Length, r);
                    }
                    return lastIndexOf;
                }
            }
        }
        /// <summary>
        /// Replaces the last occurrence of `f` at or after `startIndex`. The absolute index is
        /// returned.
        /// </summary>
        public int ReplaceLastOf(char[] f, char[] r, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            var l = _size - startIndex;
            if (l == 0 || l < f.Length) {
                return -1;
            }
            fixed (char* ps = _items) {
                fixed (char* pf = f) {
                    var ll = Comp.LastIndexOf(ps + startIndex, l, pf, f.Length);
                    if (ll != -1) {
                        ReplaceRange(ll += startIndex, f.Length, r);
                    }
                    return ll;
                }
            }
        }
        /// <summary>
        /// Replaces the last occurrence of `f` lying wholly inside the `startIndex`/`count` window.
        /// </summary>
        public int ReplaceLastOf(char[] f, char[] r, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0 || count < f.Length) {
                return -1;
            }
            fixed (char* ps = _items) {
                fixed (char* pf = f) {
                    var ll = Comp.LastIndexOf(ps + startIndex, count, pf, f.Length);
                    if (ll != -1) {
                        ReplaceRange(ll += startIndex, f.Length, r);
                    }
                    return ll;
                }
            }
        }
        /// <summary>
        /// Pointer form of last-occurrence replacement over the whole buffer.
        /// </summary>
        public int ReplaceLastOf(char* pf, int lf, char* pr, int lr) {
            if (_size == 0 || _size < lf) {
                return -1;
            }
            fixed (char* p = _items) {
                var lastIndexOf = Comp.LastIndexOf(p, _size, pf, lf);
                if (lastIndexOf != -1) {
                    ReplaceRange(lastIndexOf, lf, pr, lr);
                }
                return lastIndexOf;
            }
        }
        /// <summary>
        /// Pointer form of last-occurrence replacement from `startIndex` to the end. `z` is the
        /// length of the searched tail.
        /// </summary>
        public int ReplaceLastOf(char* pf, int lf, char* pr, int lr, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            var z = _size - startIndex;
            if (z == 0 || z < lf) {
                return -1;
            }
            fixed (char* ps = _items) {
                var e = Comp.LastIndexOf(ps + startIndex, z, pf, lf);
                if (e != -1) {
                    ReplaceRange(e += startIndex, lf, pr, lr);
                }
                return e;
            }
        }
        /// <summary>
        /// Pointer form of last-occurrence replacement within a `startIndex`/`count` window.
        /// </summary>
        public int ReplaceLastOf(char* pf, int lf, char* pr, int lr, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0 || count < lf) {
                return -1;
            }
            fixed (char* p = _items) {
                var e = Comp.LastIndexOf(p + startIndex, count, pf, lf);
                if (e != -1) {
                    ReplaceRange(e += startIndex, lf, pr, lr);
                }
                return e;
            }
        }

        /// <summary>
        /// Forces the content to exactly `length` chars. Longer content is truncated from the
        /// right, and shorter content is padded with `fill` on the left or right. For example,
        /// "abc" to length 5 with '0' and `fillLeft` gives "00abc".
        /// </summary>
        public void NormalizeLength(int length, char fill, bool fillLeft) {
            if (_size == length) {
                return;
            }
            // Truncation only lowers `_size`. The dropped characters stay in `_items` but fall
            // outside the live range.
            if (_size > length && length >= 0) {
                _size = length;
                return;
            }
            // A negative length reaches this check only after the two earlier tests, because the
            // truncation test requires `length >= 0`.
            if (length < 0) {
                throw new System.ArgumentOutOfRangeException(nameof(length), length, Errors.NEGATIVE);
            }
            // With an empty buffer, left and right padding give the same result, so `fillLeft` is
            // ignored and `length` fill chars are appended.
            if (_size == 0) {
                Append(fill, length);
            } else {
                if (fillLeft) {
                    // Inserting at 0 shifts the existing content right by the padding amount.
                    Insert(0, fill, length - _size);
                } else {
                    Append(fill, length - _size);
                }
            }
        }

        /// <summary>
        /// Builds `_flags` as a bit field: bit 8 is `appendExact`, bit 9 is set by every branch,
        /// bit 10 is `unix`, and bits 11–12 hold the case table (1 Normal, 2 Turkish, 3 Invariant,
        /// 0 unset).
        /// </summary>
        public Chars(int cap, bool appendExact, bool unix, TableCase tableCase)
            : this(cap) {
            switch (tableCase) {
                case TableCase.Normal:
                    _flags = 1 << 11 | 1 << 9;
                    break;
                case TableCase.Turkish:
                    _flags = 2 << 11 | 1 << 9;
                    break;
                case TableCase.Invariant:
                    _flags = 3 << 11 | 1 << 9;
                    break;
                // An unrecognised table leaves bits 11–12 at zero, which the `TableCase` getter
                // later resolves from `Texts.TableCurrent`.
                default:
                    _flags = 1 << 9;
                    break;
            }
            if (appendExact) {
                // Adding works like OR here because bits 8 and 10 are still clear after the
                // switch.
                _flags += 1U << 8;
            }
            if (unix) {
                _flags += 1U << 10;
            }
        }

        /// <summary>
        /// Same flag layout as the capacity constructor, written as single constants. 5, 9 and 13
        /// shifted by 9 equal bit 9 plus table code 1, 2 or 3 in bits 11–12. This constructor does
        /// not chain to `this(cap)`.
        /// </summary>
        public Chars(bool appendExact, bool unix, TableCase tableCase) {
            switch (tableCase) {
                case TableCase.Normal:
                    _flags = 5U << 9;
                    break;
                case TableCase.Turkish:
                    _flags = 9U << 9;
                    break;
                case TableCase.Invariant:
                    _flags = 13U << 9;
                    break;
                default:
                    _flags = 1U << 9;
                    break;
            }
            if (appendExact) {
                _flags += 1U << 8;
            }
            if (unix) {
                _flags += 1U << 10;
            }
        }

        public TableCase TableCase {
            get {
                // Isolates the two case-table bits, 11 and 12.
                switch (_flags & 3U << 11) {
                    case 1U << 11:
                        return TableCase.Normal;
                    case 2U << 11:
                        return TableCase.Turkish;
                    case 3U << 11:
                        return TableCase.Invariant;
                    default:
                        // When no table is recorded, the current global table is read once and
                        // cached into `_flags`. Later reads keep that value even if
                        // `Texts.TableCurrent` changes, and any value other than Normal or Turkish
                        // is stored as Invariant.
                        switch (Texts.TableCurrent) {
                            case TableCase.Normal:
                                _flags += 1U << 11;
                                return TableCase.Normal;
                            case TableCase.Turkish:
                                _flags += 2U << 11;
                                return TableCase.Turkish;
                            default:
                                _flags += 3U << 11;
                                return TableCase.Invariant;
                        }
                }
            }
            set {
                // Clears the table bits first so `+=` cannot carry into neighbouring bits. A value
                // outside the three cases leaves them zero, so the next get falls back to
                // `Texts.TableCurrent`.
                _flags &= ~(3U << 11);
                switch (value) {
                    case TableCase.Normal:
                        _flags += 1U << 11;
                        break;
                    case TableCase.Turkish:
                        _flags += 2U << 11;
                        break;
                    case TableCase.Invariant:
                        _flags += 3U << 11;
                        break;
                }
            }
        }
        /// <summary>
        /// Returns the index of the first '\0' within the live content, or `_size` if there is
        /// none. For example, "ab\0cd" gives 2. With `setLength` true, `_size` is cut to that
        /// index.
        /// </summary>
        public int StrLen(bool setLength) {
            int ls = _size;
            int n = 0;
            if (ls != 0) {
                fixed (char* ptr = _items) {
                    // The do-while runs only when `ls` is nonzero, so `ptr[0]` is never read on an
                    // empty buffer.
                    do {
                        if (ptr[n] == '\0') {
                            break;
                        }
                        n++;
                    }
                    while (n != ls);
                }
            }
            if (setLength && n != ls) {
                _size = n;
            }
            return n;
        }
        /// <summary>
        /// Builds a string from the live characters through `Mutables.Create`. An empty buffer
        /// returns `Lit.Others.Empty` without pinning.
        /// </summary>
        public override string ToString() {
            if (_size == 0) {
                return Lit.Others.Empty;
            }
            fixed (char* p = _items) {
                return Mutables.Create(p, _size);
            }
        }

        /// <summary>
        /// Returns the first `count` characters as a string. Any `count` from 0 to `_size` is
        /// accepted.
        /// </summary>
        public string ToString(int count) {
            if (count < 0 || count > _size) {
                throw new ArgumentOutOfRangeException(nameof(count), count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0) {
                return Lit.Others.Empty;
            }
            fixed (char* p = _items) {
                return Mutables.Create(p, count);
            }
        }
        /// <summary>
        /// Returns the `count` characters starting at `startIndex`. The full range must lie inside
        /// `_size`.
        /// </summary>
        public string ToString(int startIndex, int count) {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0) {
                return Lit.Others.Empty;
            }
            fixed (char* p = _items) {
                return Mutables.Create(p + startIndex, count);
            }
        }

        /// <summary>
        /// Trims both ends using the default character set of `PChar`.
        /// </summary>
        public void Trim() {
            Trim(true, true);
        }
        /// <summary>
        /// `PChar` describes the kept span by `Pointer` and `Length`. The span is copied down to
        /// index 0 when its start moved, and `_size` becomes its length.
        /// </summary>
        public void Trim(bool left, bool right) {
            int LS = _size;
            if (LS == 0) {
                return;
            }
            fixed (char* p = _items) {
                PChar s = new PChar(p, LS, left, right);
                int LN = s.Length;
                // Nothing was trimmed, so the buffer is left as is.
                if (LN == LS) {
                    return;
                }
                // The copy is skipped when the result is empty or when only the right side was
                // cut, since the kept span already starts at `p`. For example, "  ab " keeps 2
                // chars at `p + 2`, which move to `p`.
                if (LN != 0 && s.Pointer != p) {
                    Mem.General.Copy(s.Pointer, p, LN);
                }
                // Left-trimmed characters beyond the new length remain in `_items` but fall
                // outside `_size`.
                _size = LN;
            }
        }
        /// <summary>
        /// Trims with per-category switches (space, Latin-1, Unicode, tab, CR/LF, control) passed
        /// through to `PChar`. The shifting and resizing match the simple `Trim`.
        /// </summary>
        public void Trim(
            bool left,
            bool right,
            bool sp,
            bool lat1,
            bool uni,
            bool tab,
            bool crlf,
            bool control) {
            int LS = _size;
            if (LS == 0) {
                return;
            }
            fixed (char* p = _items) {
                PChar s = new PChar(p, LS, left, right, sp, lat1, uni, tab, crlf, control);
                int LN = s.Length;
                if (LN == LS) {
                    return;
                }
                if (LN != 0 && s.Pointer != p) {
                    Mem.General.Copy(s.Pointer, p, LN);
                }
                _size = LN;
            }
        }
        /// <summary>
        /// Trims any character found in the `lTrim` chars at `pTrim` from the chosen ends.
        /// </summary>
        public void Trim(
            char* pTrim,
            int lTrim,
            bool left,
            bool right) {
            int LS = _size;
            if (LS == 0) {
                return;
            }
            fixed (char* p = _items) {
                PChar s = new PChar(p, LS, pTrim, lTrim, left, right);
                int LN = s.Length;
                if (LN == LS) {
                    return;
                }
                if (LN != 0 && s.Pointer != p) {
                    Mem.General.Copy(s.Pointer, p, LN);
                }
                _size = LN;
            }
        }

        /// <summary>
        /// Array form of set-based trimming. An empty `cTrim` leaves the buffer unchanged.
        /// </summary>
        public void Trim(
            bool left,
            bool right,
            char[] cTrim) {
            int LS = _size;
            if (LS == 0) {
                return;
            }
            int LT = cTrim.Length;
            if (LT == 0) {
                return;
            }
            // Both the buffer and the trim set are pinned in one statement so `PChar` can read
            // them through pointers.
            fixed (char* p = _items, ptr = cTrim) {
                PChar s = new PChar(p, LS, ptr, LT, left, right);
                int LN = s.Length;
                if (LN == LS) {
                    return;
                }
                if (LN != 0 && s.Pointer != p) {
                    Mem.General.Copy(s.Pointer, p, LN);
                }
                _size = LN;
            }
        }
        /// <summary>
        /// Trims using a `CharGroup` together with extra characters at `pch`, and applies the same
        /// shift-then-resize scheme.
        /// </summary>
        public void Trim(
            CharGroup group,
            char* pch,
            int lch,
            bool left,
            bool right) {
            int LS = _size;
            if (LS == 0) {
                return;
            }
            fixed (char* p = _items) {
                PChar s = new PChar(p, LS, group, pch, lch, left, right);
                int LN = s.Length;
                if (LN == LS) {
                    return;
                }
                if (LN != 0 && s.Pointer != p) {
                    Mem.General.Copy(s.Pointer, p, LN);
                }
                _size = LN;
            }
        }

        /// <summary>
        /// Trims using a `CharGroup` plus a `custom` character array. `PChar` takes its arguments
        /// in a different order here than in the pointer overload.
        /// </summary>
        public void Trim(
            CharGroup group,
            bool left,
            bool right,
            char[] custom) {
            int LS = _size;
            if (LS == 0) {
                return;
            }
            fixed (char* p = _items) {
                PChar s = new PChar(p, LS, left, right, group, custom);
                int LN = s.Length;
                if (LN == LS) {
                    return;
                }
                if (LN != 0 && s.Pointer != p) {
                    Mem.General.Copy(s.Pointer, p, LN);
                }
                _size = LN;
            }
        }
    }
}
