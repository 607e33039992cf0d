/*
 * Keeps a growable column of UInt64 values in one array, _items, where only the first _size slots
 * are content and _cap is the usable length. Growth mostly goes through EnsureAppend, Reserve or
 * SetLength: they choose a size with newMinCap and round, copy the live prefix into a fresh array
 * and swap it in, and only then write new items. Bulk work such as copying, filling, searching,
 * comparing, sorting, removing and replacing pins _items with fixed and passes raw pointers and
 * counts to the Mem helpers. Array, byte and stream overloads check their ranges and then forward
 * to the pointer overloads, and Bytes and Stream input or output move the items as 8-byte units.
 */
namespace LorviTro.Col {
    using System;
    using System.IO;
    using LorviTro.Arr;
    using LorviTro.Mem;
    using LorviTro.Uti;
    public sealed partial class ULongs {
        public const Int32 DefaultCapacity = 4;
        /// <summary>
        /// Extra slots added to the requested item count before rounding, used by round, the
        /// value-copying constructors and the ArrayCopy setter; for example a request for 10 items
        /// reaches Calc.MultMajor as 12.
        /// </summary>
        private const Int32 sumCap = 2;
        /// <summary>
        /// Count of live items. Slots from _size up to _cap are not content: they may hold zeros
        /// from allocation or stale values left by Clear, Length shrinks or removals.
        /// </summary>
        private Int32 _size;
        /// <summary>
        /// Usable length of the storage, kept equal to _items.Length wherever storage is assigned
        /// here, and zero when _items is null.
        /// </summary>
        private Int32 _cap;
        /// <summary>
        /// Bit flags; the only bit used here is 256, exposed as AppendExact.
        /// </summary>
        private UInt32 _flags;
        /// <summary>
        /// Backing store, null while _cap is 0. After the asRef constructor or the Array setter it
        /// is the caller's own array, so writes reach that array until a growth step swaps in a new
        /// one.
        /// </summary>
        private UInt64[] _items;
        /// <summary>
        /// Starts with null storage and zero size and capacity; the first Append then goes through
        /// EnsureAppend to newMinCap(1), which returns 2 for an empty column, so two slots are
        /// allocated.
        /// </summary>
        public ULongs() {
        }
        /// <summary>
        /// Allocates exactly cap slots with no rounding or sumCap padding; cap 0 leaves the storage
        /// null, and a negative cap fails in the array allocation.
        /// </summary>
        public ULongs(Int32 cap) {
            if (cap != 0) {
                _items = new UInt64[cap];
                _cap = cap;
            }
        }
        /// <summary>
        /// Only sets the AppendExact bit; storage stays null until the first append, which is then
        /// sized by the exact-growth rule in newMinCap.
        /// </summary>
        public ULongs(Boolean appendExact) {
            if (appendExact) {
                _flags = 256u;
            }
        }
        /// <summary>
        /// The cap constructor runs first and allocates, then the AppendExact bit is set, so later
        /// growth adds only what each append needs plus round's padding.
        /// </summary>
        public ULongs(Boolean appendExact, Int32 cap)
            : this(cap) {
            if (appendExact) {
                _flags = 256u;
            }
        }
        /// <summary>
        /// Marks the first count of cap fresh slots as live, so they read as zeros; for example (8,
        /// 3) gives _cap 8, _size 3 and items 0, 0, 0. With cap 0 the check forces count to 0 and
        /// nothing is allocated.
        /// </summary>
        public ULongs(Int32 cap, Int32 count) {
            if (count < 0 || count > cap) {
                throw new ArgumentOutOfRangeException("cap,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (cap != 0) {
                _items = new UInt64[cap];
                _size = count;
                _cap = cap;
            }
        }
        /// <summary>
        /// If countCap is false, use cap as minimum and require at less one append
        /// </summary>
        public ULongs(Int32 cap, Boolean countCap) {
            // With countCap all cap slots become live zeros; without it the slots are only
            // reserved and _size stays 0 until something is appended.
            if (cap != 0) {
                _items = new UInt64[cap];
                _cap = cap;
                if (countCap) {
                    _size = cap;
                }
            }
        }
        /// <summary>Convert array in ULongs column using all its items</summary>
        public ULongs(UInt64[] arr, Boolean asRef)
            : this(arr, asRef, arr == null ? 0 : arr.Length) {
        }
        /// <summary>Convert array in ULongs column</summary>
        /// <param name="asRef">If true then array is set in reference mode. Cap of ULongs is set as array.length.<para /><para />If false, copy array to new array and set cap mininum using formule of Calc.MultMajor((iLength + 2), 4, false).</param>
        /// <param name="iLength">Quantity of elements in array</param>
        public ULongs(UInt64[] arr, Boolean asRef, Int32 iLength) {
            // Three valid cases: iLength 0 gives an empty column that still adopts arr in
            // reference mode; positive iLength in reference mode adopts arr only if iLength fits
            // in arr.Length; positive iLength in copy mode clones into a new array. Everything
            // else, such as a negative iLength, a null arr with a positive iLength, or iLength
            // above arr.Length in reference mode, reaches the throw at the end.
            if (iLength < 1) {
                if (iLength == 0) {
                    // The empty column keeps arr, so later appends write into the caller's array
                    // until its length is used up and growth replaces it.
                    if (asRef && arr != null) {
                        _items = arr;
                        _cap = arr.Length;
                    }
                    return;
                }
            } else if (arr != null) {
                if (asRef) {
                    // _cap is assigned before the fit check, but if the check fails the
                    // constructor throws, so that state is never observed.
                    _cap = arr.Length;
                    if (iLength <= _cap) {
                        _items = arr;
                        _size = iLength;
                        return;
                    }
                } else {
                    // Capacity is derived from iLength plus sumCap; for example iLength 5 asks
                    // Calc.MultMajor(7, 4, false). Clone then receives the source range 0 to
                    // iLength and the target length _cap.
                    _cap = Calc.MultMajor(iLength + sumCap, 4, false);
                    _size = iLength;
                    _items = ArrGeneral.Clone(arr, 0, iLength, 0, _cap);
                    return;
                }
            }
            throw new ArgumentOutOfRangeException("iLength", iLength, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        /// <summary>
        /// Copy array to new array and set cap as arr.Length + 2, rounded up to an even number.
        /// </summary>
        public ULongs(UInt64[] arr)
            : this(arr, 0, arr == null ? 0 : arr.Length, sumCap) {
        }
        /// <summary>
        /// Copy array to new array and set cap as count + 2, rounded up to an even number.
        /// </summary>
        public ULongs(UInt64[] arr, Int32 count)
            : this(arr, 0, count, sumCap) {
        }
        /// <summary>
        /// Copy array to new array and set cap as count + 2, rounded up to an even number.
        /// </summary>
        public ULongs(UInt64[] arr, Int32 arrIndex, Int32 count)
            : this(arr, arrIndex, count, sumCap) {
        }
        /// <summary>
        /// Copy array to new array and set cap as count + extraCap, rounded up to an even number.
        /// </summary>
        public unsafe ULongs(UInt64[] arr, Int32 arrIndex, Int32 count, Int32 extraCap) {
            // Copies count items starting at arrIndex into a new array of Calc.AddIfOdd(extraCap +
            // count) slots; for example count 5 with extraCap 2 asks AddIfOdd(7). count 0 is valid
            // only with arrIndex 0 and builds just the extraCap slack, or nothing when extraCap is
            // not positive. A negative count, count 0 with a nonzero arrIndex, or a range outside
            // arr throws. A null arr reaches here only through the one-argument constructor, which
            // passes count 0.
            if (count < 1) {
                if (count == 0 && arrIndex == 0) {
                    if (extraCap > 0) {
                        _cap = Calc.AddIfOdd(extraCap);
                        _items = new UInt64[_cap];   // sum can never be odd.
                    }
                    return;
                }
            } else if (arrIndex > -1 && arrIndex + count <= arr.Length) {
                _items = new UInt64[_cap = Calc.AddIfOdd(extraCap + count)];
                // Both arrays are pinned so the raw copy can read from arr + arrIndex and write to
                // the start of the new storage.
                fixed (UInt64* pt = arr, p = _items) Mem.General.Copy(pt + arrIndex, p, count);
                _size = count;
                return;
            }
            throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        /// <summary>
        /// Pads minItems by sumCap and hands the total to Calc.MultMajor with 4 and true; for
        /// example minItems 10 becomes MultMajor(12, 4, true). Capacity, newArrayMin and every
        /// branch of newMinCap except the two-slot first append size their arrays through here.
        /// </summary>
        private Int32 round(Int32 minItems) {
            return Calc.MultMajor(minItems + sumCap, 4, true);
        }
        /// <summary>
        /// Picks the capacity needed when sum more items must fit after _size. AppendExact gives
        /// round(_size + sum). Otherwise the margin shrinks as the column grows, so small columns
        /// double and large ones grow by a fraction. Each branch passes round a value of at least
        /// _size + sum, which is what EnsureAppend and Reserve rely on before they write past
        /// _size.
        /// </summary>
        private unsafe Int32 newMinCap(Int32 sum) {
            if (AppendExact) {
                return round(_size + sum);
            }
            // Single-item growth: the first item gets exactly 2 slots without rounding. After
            // that, _size 100 asks round for 200, _size 10000 for 15000 and _size 2000000 for
            // 2250000.
            if (sum == 1) {
                if (_size == 0) {
                    return 2;
                } else {
                    if (_size <= 4096) {
                        return round(_size << 1);
                    } else if (_size <= 131072) {
                        return round(_size + (_size >> 1));
                    } else if (_size <= 1048576) {
                        return round(_size + (_size >> 2));
                    } else if (_size <= 8388608) {
                        return round(_size + (_size >> 3));
                    } else {
                        return round(_size + (_size >> 4));
                    }
                }
            } else if (_size == 0) {
                if (sum <= 4) {
                    return round(sum + 4);
                } else if (sum <= 128) {
                    return round(sum << 1);
                } else if (sum <= 4096) {
                    return round(sum + (sum >> 1));
                } else if (sum <= 131072) {
                    return round(sum + (sum >> 2));
                } else if (sum <= 1048576) {
                    return round(sum + (sum >> 3));
                } else {
                    return round(sum + (sum >> 4));
                }
            } else if (sum <= 4 || _size > sum) {
                if (_size <= 4096) {
                    if (_size > sum) {
                        return round(_size << 1);
                    }
                    return round(_size + (_size >> 1) + sum);
                } else if (_size <= 131072) {
                    return round(_size + (_size >> 2) + sum);
                } else if (_size <= 1048576) {
                    return round(_size + (_size >> 3) + sum);
                } else if (_size <= 8388608) {
                    return round(_size + (_size >> 4) + sum);
                } else {
                    return round(_size + (_size >> 5) + sum);
                }
            }
            // Batches larger than both 4 and _size get only a small extra margin; for example
            // _size 100 with sum 500 asks round for 100 + 12 + 500 = 612. Above 1048576 items
            // nothing is added beyond _size + sum.
            if (_size <= 4096) {
                return round(_size + (_size >> 3) + sum);
            } else if (_size <= 131072) {
                return round(_size + (_size >> 4) + sum);
            } else if (_size <= 1048576) {
                return round(_size + (_size >> 5) + sum);
            } else {
                return round(_size + sum);
            }
        }
        /// <summary>
        /// Allocates round(minItems) slots and records that as _cap, but copies nothing and leaves
        /// _items alone, so the caller must fill the new array and assign it to _items.
        /// </summary>
        private unsafe UInt64[] newArrayMin(Int32 minItems) {
            return new UInt64[_cap = round(minItems)];
        }
        /// <summary>
        /// Same as newArrayMin but sized by newMinCap(sumItems), giving room for _size + sumItems.
        /// _cap changes at once, so callers copy the old items and assign _items straight after.
        /// </summary>
        private unsafe UInt64[] newArraySum(Int32 sumItems) {
            return new UInt64[_cap = newMinCap(sumItems)];
        }
        /// <summary>
        /// Swaps in an array of exactly items slots and copies the first _size values across. items
        /// must be at least _size for the copy to fit, which EnsureAppend, Capacity and Reserve
        /// ensure. The copy is skipped on an empty column, where _items may be null.
        /// </summary>
        private unsafe void setCapacity(Int32 items) {
            UInt64[] items2 = new UInt64[items];
            if (_size != 0) {
                fixed (UInt64* pt = _items, p = items2) Mem.General.Copy(pt, p, _size);
            }
            _items = items2;
            _cap = items;
        }
        /// <summary>
        /// When set, newMinCap sizes growth to just the pending items plus round's padding instead
        /// of a proportional margin. It shares _flags bit 256 with the constructors that take
        /// appendExact.
        /// </summary>
        public Boolean AppendExact {
            get { return (_flags & 256u) != 0; }
            set {
                if (value) _flags |= 256u;
                else _flags &= ~256u;
            }
        }
        /// <summary>
        /// Get and set array in reference mode. If value is null, then cap and size are 0.
        /// </summary>
        public UInt64[] Array {
            get {
                return _items;
            }
            // Adopts value as storage with every slot live: _size and _cap both become
            // value.Length, so value's current contents become the column and later writes change
            // the caller's array. null empties the column.
            set {
                _cap = (value == null) ? 0 : value.Length;
                _size = _cap;
                _items = value;
            }
        }
        /// <summary>
        /// Get array size setted. To copy elements in other array without loss of elements use CopyTo method.
        /// </summary>
        public UInt64[] ArrayCompact {
            // When the storage is exactly full, _items itself is returned, so the caller then
            // shares storage with the column. Otherwise a clone trimmed to _size is returned, or
            // the shared empty array when there is no storage.
            get {
                if (_cap == 0) {
                    return ArrGeneral.ArrayEmptyULong;
                } else if (_size == _cap) {
                    return _items;
                } else {
                    return ArrGeneral.Clone(_items, 0, _size, 0, _size);
                }
            }
        }
        /// <summary>
        /// Get copy of array size wirh setted items. To copy all array with cap size use Array property.
        /// </summary>
        public unsafe UInt64[] ArrayCopy {
            // Clones the live range, or returns the shared ArrayEmptyULong when the column is
            // empty, so callers must not write into an empty result.
            get {
                if (_size != 0) {
                    return ArrGeneral.Clone(_items, 0, _size, 0, _size);
                }
                return ArrGeneral.ArrayEmptyULong;
            }
            // Copies value over the start of the storage and makes its length the new size. The
            // storage is replaced only when _cap is below that length, and the old items are not
            // carried over because value overwrites all of them. The request is _size + sumCap,
            // which round pads again, so a 10-item value with _cap 4 reaches MultMajor(14, 4,
            // true). A null value just sets the size to 0 and keeps the storage.
            set {
                _size = (value == null) ? 0 : value.Length;
                if (_size != 0) {
                    if (_cap < _size) _items = newArrayMin(_size + sumCap);
                    fixed (UInt64* pt = value, p = _items) Mem.General.Copy(pt, p, _size);
                }
            }
        }
        /// <summary>
        /// Capacity only grows; the new capacity is rounded up to a multiple of 4.
        /// </summary>
        public Int32 Capacity {
            get { return _cap; }
            // Only increases take effect and values at or below _cap are ignored. An increase
            // allocates round(value) and copies the items, so value 10 gives MultMajor(12, 4,
            // true) slots.
            set {
                if (value > _cap) {
                    setCapacity(round(value));
                }
            }
        }
        /// <summary>
        /// If you set small length cast then size is set and you lose elements. If add, you obtain last sizes added.
        /// </summary>
        public Int32 Length {
            get { return _size; }
            // Moves the size within 0 to _cap without touching data. Shrinking hides items, and
            // growing exposes whatever the slots hold: zeros never written, or values left from
            // before a Clear, a shrink or a removal.
            set {
                if (value > _cap || value < 0) {
                    throw new ArgumentOutOfRangeException("value", value, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                }
                _size = value;
            }
        }
        /// <summary>
        /// Not use array and return item in index. If index is not less than size, throw exception.
        /// </summary>
        public UInt64 this[Int32 index] {
            get {
                // Only the upper bound is checked here. A negative index reaches the array access
                // and fails there with IndexOutOfRangeException.
                if (_size <= index) { throw new ArgumentOutOfRangeException("index", index, Lit.Errors.SUPERIOR_ARRAY); }
                return _items[index];
            }
            set {
                // Writes only inside the live range; use Append or Insert to add items.
                if (index < _size) {
                    _items[index] = value;
                } else {
                    throw new ArgumentOutOfRangeException("index", index, Lit.Errors.SUPERIOR_ARRAY);
                }
            }
        }
        /// <summary>Add item in column last index.</summary>
        /// <param name="item">Item to add.</param>
        public void Append(UInt64 item) {
            // EnsureAppend guarantees a free slot at _size before the post-increment writes into
            // it.
            EnsureAppend(); _items[_size++] = item;
        }
        /// <summary>Add item in column last index.</summary>
        /// <param name="item">Item to add.</param>
        public unsafe void Append(UInt64 item, Int32 count) {
            // A zero item goes to AppendBlank, which clears memory instead of filling it. count 1
            // takes the single-item path, 0 does nothing and a negative count throws. For 2 or
            // more, EnsureAppend(count) grows at most once, and then Fill writes count copies
            // starting at the old end.
            if (item == 0) { AppendBlank(count); } else if (count < 2) { if (count == 1) { Append(item); } else if (count < 0) { throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE); } } else {
                EnsureAppend(count);
                fixed (UInt64* arr = _items) Mem.General.Fill(arr + _size, count, item);
                _size += count;
            }
        }
        /// <summary>Add item zero in column last index.</summary>
        public void AppendBlank() {
            // The explicit zero write is needed because the slot at _size may still hold a stale
            // value from an earlier Clear or removal.
            EnsureAppend();
            _items[_size++] = 0;
        }
        /// <summary>Add item zero in column last index.</summary>
        public unsafe void AppendBlank(Int32 count) {
            // Same count handling as Append(item, count). The range is cleared explicitly because
            // slots past _size can hold stale values and are not zeroed by Clear or removals.
            if (count < 2) { if (count == 1) { AppendBlank(); } else if (count < 0) { throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE); } } else {
                EnsureAppend(count);
                fixed (UInt64* arr = _items) Mem.General.Clean(arr + _size, count);
                _size += count;
            }
        }
        /// <summary>Append all items in call end</summary>
        public unsafe void Append(UInt64[] arr) {
            // arr must not be null, since its Length is read after pinning. An empty array pins to
            // a null pointer, and the pointer overload does nothing for count 0.
            fixed (UInt64* parr = arr) Append(parr, arr.Length);
        }
        /// <summary>Append items in call end</summary>
        public unsafe void Append(UInt64[] arr, Int32 count) {
            // Only the upper bound on count is checked here. A negative count goes on to the
            // pointer overload, which throws.
            if (arr.Length < count) { throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY); } else if (count != 0) {
                fixed (UInt64* parr = arr) Append(parr, count);
            }
        }
        /// <summary>Append items in call end</summary>
        public unsafe void Append(UInt64[] arr, Int32 arrIndex, Int32 count) {
            // Checks that arrIndex + count stays inside arr. A negative count is caught later by
            // the pointer overload.
            if (arrIndex < 0 || arr.Length < arrIndex + count) { throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (count != 0) {
                fixed (UInt64* parr = arr) Append(parr + arrIndex, count);
            }
        }
        /// <summary>
        /// Bulk append that the array, byte and slice overloads share. count 1 reuses Append(item),
        /// and 2 or more grows once with EnsureAppend(count) before copying count values from the
        /// caller's pointer into the slots at _size. The source must be readable for count items.
        /// </summary>
        public unsafe void Append(UInt64* arr, Int32 count) {
            if (count < 2) {
                if (count == 1) { Append(*arr); } else if (count < 0) { throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE); }
            } else {
                EnsureAppend(count);
                fixed (UInt64* p = _items) Mem.General.Copy(arr, p + _size, count);
                _size += count;
            }
        }
        /// <summary>Clear all items and set size as 0 for re-used array.</summary>
        public void Clear() {
            // Keeps the storage and capacity. Old values stay in their slots and reappear if
            // Length or SetLength raises the size again without clean.
            _size = 0;
        }
        /// <summary>Clear all items, set cap and size as 0 and array as null for destroy array.</summary>
        public void ClearCompact() {
            // Drops the reference to the storage. The next append starts again from the two-slot
            // first allocation.
            _size = 0;
            _cap = 0;
            _items = null;
        }
        /// <summary>Set cap as size without lose items.</summary>
        public unsafe void Compact() {
            // Shrinks the storage to exactly _size slots by copying, or to null when empty;
            // nothing happens when size and capacity already match. After a real compaction the
            // column no longer shares an array adopted from a caller.
            if (_size != _cap) {
                if (_size != 0) {
                    UInt64[] copy = new UInt64[_size];
                    fixed (UInt64* pt = _items, p = copy) Mem.General.Copy(pt, p, _size);
                    _items = copy;
                } else {
                    _items = null;
                }
                _cap = _size;
            }
        }
        /// <summary>Copy all elements to another array without lose ratio.</summary>
        public unsafe void CopyTo(UInt64* arr) {
            // No destination length is known here, so arr must have room for _size values. Nothing
            // is written when the column is empty.
            if (_size != 0) { fixed (UInt64* p1 = _items) Mem.General.Move(p1, arr, _size); }
        }
        /// <summary>Copy all elements to another array without lose ratio.</summary>
        public unsafe void CopyTo(UInt64* arr, Int32 startIndex) {
            // startIndex may equal _size, which writes nothing; otherwise the tail from startIndex
            // to _size is written to arr.
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (_size != startIndex) { fixed (UInt64* p1 = _items) Mem.General.Move(p1 + startIndex, arr, _size - startIndex); }
        }
        /// <summary>Copy all elements to another array without lose ratio.</summary>
        public unsafe void CopyTo(UInt64* arr, Int32 startIndex, Int32 count) {
            // The check keeps startIndex + count within the live range. The call is skipped only
            // when startIndex equals _size, which together with the check means count is 0.
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (_size != startIndex) { fixed (UInt64* p1 = _items) Mem.General.Move(p1 + startIndex, arr, count); }
        }
        /// <summary>Copy all elements to another array without lose ratio.</summary>
        public unsafe void CopyTo(UInt64[] arr) {
            // The destination must hold at least _size items. An empty column returns at once
            // without looking at arr, so a null arr is then accepted.
            if (_size != 0) {
                if (arr.Length < _size) {
                    throw new ArgumentOutOfRangeException("arr", arr.Length, Lit.Errors.ARRAY_SMALL_DEST);
                }
                fixed (UInt64* p1 = _items, p2 = arr) Mem.General.Copy(p1, p2, _size);
            }
        }
        /// <summary>Copy all elements to another array without lose ratio.</summary>
        public unsafe void CopyTo(UInt64[] arr, Int32 startIndex) {
            // lastCount is the tail length from startIndex, and arr only needs that many slots;
            // for example _size 10 with startIndex 4 needs arr.Length of at least 6.
            Int32 lastCount = _size - startIndex;
            if (startIndex > _size || startIndex < 0 || lastCount > arr.Length) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (lastCount != 0) { fixed (UInt64* p1 = _items, p2 = arr) Mem.General.Copy(p1 + startIndex, p2, lastCount); }
        }
        /// <summary>Copy all elements to another array without lose ratio.</summary>
        public unsafe void CopyTo(UInt64[] arr, Int32 startIndex, Int32 count) {
            // Both the source window and arr's length are checked against count before count items
            // from startIndex are copied to the start of arr.
            if (startIndex > _size || startIndex < 0 || count < 0 || count > arr.Length || startIndex + count > _size) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (count != 0) { fixed (UInt64* p1 = _items, p2 = arr) Mem.General.Copy(p1 + startIndex, p2, count); }
        }
        /// <summary>
        /// Grows only when every slot is used. newMinCap(1) then applies the single-item policy, so
        /// a full column of 100 items asks round for 200 slots.
        /// </summary>
        public void EnsureAppend() {
            if (_size == _cap) setCapacity(newMinCap(1));
        }
        /// <summary>
        /// Grows when items more values will not fit after _size. newMinCap(items) leaves room for
        /// at least _size + items, which the bulk Append, Fill and stream paths rely on before
        /// writing through a pointer.
        /// </summary>
        public void EnsureAppend(Int32 items) {
            if (items + _size > _cap) setCapacity(newMinCap(items));
        }
        #region Extra methods over List<T>
        /// <summary>Get copy of array size setted. To copy elements in other array without loss of elements use CopyTo method.</summary>
        public UInt64[] GetCopy() {
            // Same result as ArrayCopy, including the shared empty array when the column is empty.
            return ArrayCopy;
        }
        /// <summary>Copy full array over other array without lose ratio.</summary>
        public unsafe UInt64[] GetCopy(Int32 count) {
            // Copies the first count items into a new array of exactly count slots. count 0
            // returns a newly allocated empty array rather than the shared one.
            if (_size < count || count < 0) { throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            UInt64[] arr = new UInt64[count];
            if (count != 0) fixed (UInt64* p1 = _items, p2 = arr) Mem.General.Copy(p1, p2, count);
            return arr;
        }
        /// <summary>Copy full array over other array without lose ratio.</summary>
        public unsafe UInt64[] GetCopy(Int32 startIndex, Int32 count) {
            // The check is written as _size - startIndex < count, so a startIndex past _size fails
            // even when count is 0.
            if (_size - startIndex < count || count < 0 || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            UInt64[] arr = new UInt64[count];
            if (count != 0) fixed (UInt64* p1 = _items, p2 = arr) Mem.General.Copy(p1 + startIndex, p2, count);
            return arr;
        }
        public unsafe void RemoveRange(Int32 startIndex, Int32 count) {
            // count 1 goes to RemoveAt, which has its own bounds check, and count 0 does nothing,
            // even for an out-of-range startIndex. A range that reaches the end just truncates
            // _size. Otherwise Mem.General.Cut closes the gap inside the live range before _size
            // drops by count.
            if (count < 2) { if (count == 1) { RemoveAt(startIndex); } else if (count < 0) { throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); } } else {
                Int32 endCount = startIndex + count;
                if (startIndex < 0 || endCount > _size) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
                if (endCount == _size) {
                    _size = startIndex;
                } else {
                    fixed (UInt64* arr0 = _items) Mem.General.Cut(arr0, _size, startIndex, count, false);
                    _size -= count;
                }
            }
        }
        #endregion
        #region Insert array of items
        public void Insert(Int32 index, UInt64 item) {
            // Reserve opens a slot at index, where index may equal _size to append, and raises
            // _size, so the write below lands in the opened slot.
            Reserve(index);
            _items[index] = item;
        }
        public void Insert(Int32 startIndex, UInt64 item, Int32 count) {
            // Reserve raises _size by count before Set runs, so Set's range check against _size
            // covers the new slots.
            Reserve(startIndex, count);
            Set(startIndex, item, count);
        }
        public void InsertBlank(Int32 index) {
            Reserve(index);
            // The zero must be written because Reserve shifts the tail up and leaves the old value
            // in the opened slot, or a stale value when the slot is at the end.
            _items[index] = 0;
        }
        public void InsertBlank(Int32 startIndex, Int32 count) {
            Reserve(startIndex, count);
            // SetBlank clears the whole opened range, which Reserve leaves holding shifted or
            // stale values.
            SetBlank(startIndex, count);
        }
        public unsafe void Insert(Int32 startIndex, UInt64[] arr) {
            // Empty arrays return before pinning. A null arr fails on its Length.
            Int32 count = arr.Length;
            if (count != 0) {
                fixed (UInt64* parr = arr) Insert(startIndex, parr, count);
            }
        }
        public unsafe void Insert(Int32 startIndex, UInt64[] arr, Int32 count) {
            // Same count rules as Append(arr, count): only the upper bound is checked here, and a
            // negative count throws further down.
            if (arr.Length < count) { throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY); } else if (count != 0) {
                fixed (UInt64* parr = arr) Insert(startIndex, parr, count);
            }
        }
        public unsafe void Insert(Int32 startIndex, UInt64[] arr, Int32 arrIndex, Int32 count) {
            // Validates arrIndex + count inside arr and then inserts from the offset pointer.
            if (arrIndex < 0 || arr.Length < arrIndex + count) { throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (count != 0) {
                fixed (UInt64* parr = arr) Insert(startIndex, parr + arrIndex, count);
            }
        }
        /// <summary>
        /// Core insert: Reserve shifts the tail up by count, or rebuilds the storage with a gap,
        /// and raises _size. Then Set copies count values from arr into the gap.
        /// </summary>
        public unsafe void Insert(Int32 startIndex, UInt64* arr, Int32 count) {
            Reserve(startIndex, count);
            Set(startIndex, arr, count);
        }
        #endregion
        public unsafe void RemoveAt(Int32 index) {
            // A valid index is 0 to _size - 1, so an empty column always throws.
            if (index >= _size || index < 0) { throw new ArgumentOutOfRangeException("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            // _size is lowered first. When the removed item was the last one nothing moves;
            // otherwise the _size - index items after it slide down one slot.
            if (--_size != index) fixed (UInt64* p = _items) Mem.General.Copy(p + index + 1, p + index, _size - index);
        }
        public void RemoveRange(Int32 startIndex) {
            // startIndex may equal _size, which leaves the column unchanged.
            if (startIndex < 0 || startIndex > _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // Truncation only: the slots past the new size keep their values and are not cleared.
            _size = startIndex;
        }
        public unsafe void ReplaceRange(Int32 startIndex, UInt64[] r) {
            // Replaces everything from startIndex to the end with r; an empty r only truncates at
            // startIndex. A null r fails on its Length.
            Int32 lr = r.Length;
            if (lr == 0) { RemoveRange(startIndex); return; }
            fixed (UInt64* pr = r) ReplaceRange(startIndex, pr, lr);
        }
        public unsafe void ReplaceRange(Int32 startIndex, Int32 count, UInt64[] r) {
            // Replaces the count items at startIndex with all of r; an empty r removes those count
            // items instead.
            Int32 lr = r.Length;
            if (lr == 0) { RemoveRange(startIndex, count); return; }
            fixed (UInt64* pr = r) ReplaceRange(startIndex, count, pr, lr);
        }
        public unsafe void ReplaceRange(Int32 startIndex, UInt64* pr, Int32 lr) {
            // Note that the check allows startIndex equal to _size, which makes this a plain
            // append.
            if (startIndex < 0 || startIndex > _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // Truncates at startIndex and then appends lr items, so the old tail is dropped
            // whatever its length. A negative lr throws only after the truncation has happened.
            _size = startIndex; Append(pr, lr);
        }
        public unsafe void ReplaceRange(Int32 startIndex, Int32 count, UInt64* pr, Int32 lr) {
            // Same length or shorter: Set overwrites the first lr slots, and RemoveRange then
            // drops the leftover count - lr items. For lr 0 this only removes.
            if (count >= lr) {
                Set(startIndex, pr, lr);
                if (count > lr) RemoveRange(startIndex + lr, count - lr);
            } else if (count < 1) {
                if (count == 0) {
                    Insert(startIndex, pr, lr);
                } else {
                    throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                }
            } else {
                // Growing: Reserve opens lr - count slots right after the old range, so the old
                // range plus the gap give lr slots for Set. For example, replacing 2 items at 3
                // with 5 values reserves 3 slots at index 5 and writes indices 3 to 7.
                Reserve(startIndex + count, lr - count);
                Set(startIndex, pr, lr);
            }
        }
        public unsafe void Reverse() {
            // Columns with fewer than two items are left as they are.
            if (_size > 1) fixed (UInt64* p = _items) Mem.Sort.Reverse(p, _size);
        }
        public unsafe void Reverse(Int32 startIndex, Int32 count) {
            // The window must lie inside the live range; windows shorter than two items need no
            // reversal.
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count > 1) fixed (UInt64* p = _items) Mem.Sort.Reverse(p + startIndex, count);
        }
        public unsafe void Reserve(Int32 index) {
            // Opens one slot at index and raises _size by one, without clearing the slot, so the
            // caller must write it. index may be anything from 0 to _size.
            if (index < 0 || index > _size) {
                throw new ArgumentOutOfRangeException("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            } else if (index == _size) {
                // Appending position: EnsureAppend adds capacity if needed and _size++ below
                // exposes the slot.
                EnsureAppend();
            } else if (_size == _cap) {
                // Full storage with an insert in the middle: the new array comes from
                // newArraySum(1), and the items are copied in two parts around the gap, so each
                // item moves only once.
                UInt64[] arrayNew = newArraySum(1);
                fixed (UInt64* ptOld = _items, ptNew = arrayNew) {
                    if (index != 0) Mem.General.Copy(ptOld, ptNew, index);
                    // The tail goes to index + 1, which leaves the slot at index holding the new
                    // array's zero.
                    Mem.General.Copy(ptOld + index, ptNew + index + 1, _size - index);
                }
                _items = arrayNew;
            } else {
                // Room remains: the _size - index tail shifts up one slot within the same array,
                // and source and destination overlap in all but one slot.
                fixed (UInt64* p = _items) Mem.General.Move(p + index, p + index + 1, _size - index);
            }
            _size++;
        }
        public unsafe void Reserve(Int32 startIndex, Int32 count) {
            // count 0 returns before any validation and count 1 uses the single-slot version.
            // Otherwise invalid arguments throw only past this point.
            if (count == 0) { return; } else if (count == 1) { Reserve(startIndex); } else {
                if (startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE); }
                // At the end only capacity is ensured, and _size then covers the new slots without
                // clearing them.
                if (startIndex == _size) {
                    EnsureAppend(count);
                    _size += count;
                } else if (startIndex > _size) {
                    // A startIndex past _size is rejected only after the end case, so a startIndex
                    // equal to _size counts as an append.
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.SUPERIOR_ARRAY);
                } else {
                    // sumIndex is the size after the gap opens. For example _size 6, startIndex 2
                    // and count 3 move items 2 to 5 up to 5 to 8 and make _size 9.
                    Int32 sumIndex = _size + count;
                    if (sumIndex > _cap) {
                        // Not enough room: newArraySum(count) gives at least _size + count slots,
                        // and the copies leave a count-wide gap of fresh zeros at startIndex.
                        UInt64[] arrayNew = newArraySum(count);
                        fixed (UInt64* ptOld = _items, ptNew = arrayNew) {
                            if (startIndex != 0) Mem.General.Copy(ptOld, ptNew, startIndex);
                            Mem.General.Copy(ptOld + startIndex, ptNew + startIndex + count, _size - startIndex);
                        }
                        _items = arrayNew;
                    } else {
                        fixed (UInt64* p = _items) Mem.General.Move(p + startIndex, p + startIndex + count, _size - startIndex);
                    }
                    _size = sumIndex;
                }
            }
        }
        public void Set(Int32 index, UInt64 item) {
            // Goes through the indexer, so only index < _size is checked before the write.
            this[index] = item;
        }
        public unsafe void Set(Int32 startIndex, UInt64 item, Int32 count) {
            // count 1 uses the indexer, and a zero item goes to SetBlank, which runs its own range
            // check. Other values are checked against the live range and then filled.
            if (count == 1) {
                this[startIndex] = item;
            } else if (item == 0) {
                SetBlank(startIndex, count);
            } else if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            } else if (count != 0) {
                fixed (UInt64* p = _items) Mem.General.Fill(p + startIndex, count, item);
            }
        }
        public void SetBlank(Int32 index) {
            this[index] = 0;
        }
        public unsafe void SetBlank(Int32 startIndex, Int32 count) {
            // Overwrites live slots with zeros. A window outside _size throws, and count 0 inside
            // the range does nothing.
            if (count == 1) {
                this[startIndex] = 0;
            } else if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            } else if (count != 0) {
                fixed (UInt64* p = _items) Mem.General.Clean(p + startIndex, count);
            }
        }
        /// <summary>
        /// Not change cap if count &lt;= cap, if exact change cap to count.
        /// </summary>
        public unsafe void SetLength(Int32 count, Boolean exact, Boolean clean) {
            // Within capacity only _size changes, and with clean the slots exposed between the old
            // size and count are zeroed; shrinking never clears. Beyond capacity a new array is
            // built (exact gives exactly count slots, otherwise newArraySum(count - _size)) and
            // its fresh slots are already zero, so clean is not consulted. For example _size 10,
            // _cap 12, count 20 without exact asks newMinCap(10), which gives round(21).
            if (count <= _cap) {
                if (count > _size) {
                    if (clean) { fixed (UInt64* p = _items) Mem.General.Clean(p + _size, count - _size); }
                } else if (count < 0) {
                    throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                }
            } else {
                UInt64[] copy;
                if (exact) {
                    copy = new UInt64[count];
                    _cap = count;
                } else {
                    copy = newArraySum(count - _size);
                }
                if (_size != 0) {
                    fixed (UInt64* pt = _items, p = copy) Mem.General.Copy(pt, p, _size);
                }
                _items = copy;
            }
            _size = count;
        }
        /// <summary>
        /// Exposes every allocated slot. Without clean those slots keep whatever they held: zeros
        /// or stale values.
        /// </summary>
        public unsafe void SetLengthToCapacity(Boolean clean) {
            if (_size != _cap) {
                if (clean) { fixed (UInt64* p = _items) { Mem.General.Clean(p + _size, _cap - _size); } }
                _size = _cap;
            }
        }
        public unsafe void Set(Int32 startIndex, UInt64[] arr) {
            // Empty arrays return before pinning. A null arr fails on its Length.
            Int32 count = arr.Length;
            if (count != 0) { fixed (UInt64* parr = arr) Set(startIndex, parr, count); }
        }
        public unsafe void Set(Int32 startIndex, UInt64[] arr, Int32 count) {
            // Only the upper bound on count is checked here; the pointer overload rejects a
            // negative count.
            if (arr.Length < count) { throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY); } else if (count != 0) { fixed (UInt64* parr = arr) Set(startIndex, parr, count); }
        }
        public unsafe void Set(Int32 startIndex, UInt64[] arr, Int32 arrIndex, Int32 count) {
            // Validates arrIndex + count inside arr before forwarding the offset pointer.
            if (arrIndex < 0 || arr.Length < arrIndex + count) { throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (count != 0) { fixed (UInt64* parr = arr) Set(startIndex, parr + arrIndex, count); }
        }
        /// <summary>
        /// Overwrites existing live slots only. It never grows the column, so startIndex + count
        /// must stay within _size; use Insert or ReplaceRange to extend.
        /// </summary>
        public unsafe void Set(Int32 startIndex, UInt64* arr, Int32 count) {
            if (count == 1) {
                this[startIndex] = *arr;
            } else if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            } else if (count != 0) {
                fixed (UInt64* p = _items) Mem.General.Copy(arr, p + startIndex, count);
            }
        }
        public unsafe void SortAscending() {
            // The whole live range goes to Mem.Sort.Ascending, and columns of fewer than two items
            // are skipped.
            if (_size > 1) fixed (UInt64* p = _items) Mem.Sort.Ascending(p, _size);
        }
        public unsafe void SortAscending(Int32 startIndex, Int32 count) {
            // The window must lie inside the live range, and windows of fewer than two items are
            // left unsorted.
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count > 1) fixed (UInt64* p = _items) Mem.Sort.Ascending(p + startIndex, count);
        }
        public unsafe void SortDescending() {
            // Same as SortAscending but with Mem.Sort.Descending over the live range.
            if (_size > 1) fixed (UInt64* p = _items) Mem.Sort.Descending(p, _size);
        }
        public unsafe void SortDescending(Int32 startIndex, Int32 count) {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count > 1) fixed (UInt64* p = _items) Mem.Sort.Descending(p + startIndex, count);
        }
        public unsafe void SortRandom() {
            // The live range is passed to Mem.Sort.Randomize; fewer than two items are left as
            // they are.
            if (_size > 1) fixed (UInt64* p = _items) Mem.Sort.Randomize(p, _size);
        }
        public unsafe void SortRandom(Int32 startIndex, Int32 count) {
            // The window is validated against _size before Mem.Sort.Randomize receives it.
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count > 1) fixed (UInt64* p = _items) Mem.Sort.Randomize(p + startIndex, count);
        }
        public unsafe void SetItems(Int32 startIndex, UInt64 item0, UInt64 item1) {
            // The check startIndex + 1 >= _size requires both written indices to be live, so no
            // growth happens here.
            if (startIndex < 0 || startIndex + 1 >= _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            fixed (UInt64* p = _items) { p[startIndex] = item0; p[startIndex + 1] = item1; }
        }
        public unsafe void SetItems(Int32 startIndex, UInt64 item0, UInt64 item1, UInt64 item2) {
            // Three consecutive live slots must exist, which is why startIndex + 2 must be below
            // _size.
            if (startIndex < 0 || startIndex + 2 >= _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            fixed (UInt64* p = _items) { p[startIndex] = item0; p[startIndex + 1] = item1; p[startIndex + 2] = item2; }
        }
        public unsafe void SetItems(Int32 startIndex, UInt64 item0, UInt64 item1, UInt64 item2, UInt64 item3) {
            // Four consecutive live slots must exist, so startIndex + 3 must be below _size.
            if (startIndex < 0 || startIndex + 3 >= _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            fixed (UInt64* p = _items) { p[startIndex] = item0; p[startIndex + 1] = item1; p[startIndex + 2] = item2; p[startIndex + 3] = item3; }
        }
        public unsafe void InsertItems(Int32 startIndex, UInt64 item0, UInt64 item1) {
            // Reserve opens the gap and raises _size before _items is pinned, because Reserve may
            // replace the array and the pointer must refer to the final one.
            Reserve(startIndex, 2); fixed (UInt64* p = _items) { p[startIndex] = item0; p[startIndex + 1] = item1; }
        }
        public unsafe void InsertItems(Int32 startIndex, UInt64 item0, UInt64 item1, UInt64 item2) {
            // Same order as the two-item version: Reserve runs first and the pinning comes after
            // any reallocation.
            Reserve(startIndex, 3); fixed (UInt64* p = _items) { p[startIndex] = item0; p[startIndex + 1] = item1; p[startIndex + 2] = item2; }
        }
        public unsafe void InsertItems(Int32 startIndex, UInt64 item0, UInt64 item1, UInt64 item2, UInt64 item3) {
            // Reserve(startIndex, 4) validates startIndex and opens four slots, which the writes
            // then fill.
            Reserve(startIndex, 4); fixed (UInt64* p = _items) { p[startIndex] = item0; p[startIndex + 1] = item1; p[startIndex + 2] = item2; p[startIndex + 3] = item3; }
        }
        public unsafe void AppendItems(UInt64 item0, UInt64 item1) {
            // EnsureAppend runs before fixed for the same reason as in InsertItems: growth
            // replaces _items, and the writes must go to the array that remains.
            EnsureAppend(2);
            fixed (UInt64* p = _items) { p[_size] = item0; p[_size + 1] = item1; _size += 2; }
        }
        public unsafe void AppendItems(UInt64 item0, UInt64 item1, UInt64 item2) {
            // Capacity for all three items is ensured once, and _size is raised after the writes.
            EnsureAppend(3);
            fixed (UInt64* p = _items) { p[_size] = item0; p[_size + 1] = item1; p[_size + 2] = item2; _size += 3; }
        }
        public unsafe void AppendItems(UInt64 item0, UInt64 item1, UInt64 item2, UInt64 item3) {
            // One EnsureAppend(4) covers all four writes, so at most one reallocation happens.
            EnsureAppend(4);
            fixed (UInt64* p = _items) { p[_size] = item0; p[_size + 1] = item1; p[_size + 2] = item2; p[_size + 3] = item3; _size += 4; }
        }
        public unsafe Int32 BinarySearch(UInt64 item, Boolean first) {
            // The live items must be sorted in the order Mem.Comp.BinarySearch expects. When first
            // is true and the search reports a positive index, the loop walks left while the
            // previous item equals item and stops at 0, so a run of duplicates yields its lowest
            // index; for example 1, 3, 3, 3, 5 with a hit at 2 walks to 1. Results of 0 or less
            // are returned as they are.
            if (_size == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.BinarySearch(arr, _size, item);
                if (first && iRet > 0) {
                    while (arr[iRet - 1] == item) {
                        if (--iRet == 0) { break; }
                    }
                }
                return iRet;
            }
        }
        public unsafe Int32 CompareTo(ULongs col2) {
            // Lexicographic order: a null other column counts as smaller, an empty column is
            // smaller than a non-empty one, and two empty columns are equal.
            if (ReferenceEquals(this, col2)) return 0;
            if (col2 == null) return 1;
            if (col2._size == 0) return _size == 0 ? 0 : 1;
            if (_size == 0) return -1;
            Int32 cResLarger, minSize;
            // cResLarger is the result to use if the shared prefix matches: the shorter column is
            // smaller. For example 1, 2 against 1, 2, 0 gives -1.
            if (col2._size > _size) {
                minSize = _size; cResLarger = -1;
            } else if (col2._size != _size) {
                minSize = col2._size; cResLarger = +1;
            } else {
                minSize = _size; cResLarger = 0;
            }
            fixed (UInt64* p1 = _items, p2 = col2._items) {
                // Mem.Comp.Compare returns -1 when the first minSize items all match, and
                // otherwise the first differing position, whose two items decide the sign; for
                // example 1, 5 against 1, 3, 9 gives +1.
                minSize = Mem.Comp.Compare(p1, p2, minSize);
                return minSize == -1 ? cResLarger : p1[minSize] < p2[minSize] ? -1 : +1;
            }
        }
        public unsafe Int32 CompareTo(UInt64[] array2) {
            // Same ordering as CompareTo(ULongs), with a null array sorting before any column.
            if (array2 == null) return 1;
            Int32 minSize = array2.Length;
            if (minSize == 0) return _size == 0 ? 0 : 1;
            if (_size == 0) return -1;
            Int32 cResLarger;
            // minSize starts as the array length and is clipped to _size only when the array is
            // longer. When the column is longer it already holds the shorter length.
            if (minSize > _size) {
                minSize = _size; cResLarger = -1;
            } else if (minSize != _size) {
                cResLarger = +1;
            } else {
                cResLarger = 0;
            }
            fixed (UInt64* p1 = _items, p2 = array2) {
                minSize = Mem.Comp.Compare(p1, p2, minSize);
                return minSize == -1 ? cResLarger : p1[minSize] < p2[minSize] ? -1 : +1;
            }
        }
        public unsafe Int32 CompareTo(UInt64[] array2, Int32 startIndex, Int32 arrIndex) {
            // Compares this column's tail from startIndex with array2's tail from arrIndex. If
            // array2's tail is empty the result is 1 while this side still has items and 0
            // otherwise; if only this side is empty it is -1.
            if (startIndex < 0 || arrIndex < 0) { throw new ArgumentOutOfRangeException("startIndex,arrIndex", Lit.Errors.NEGATIVE); }
            Int32 length2 = array2.Length;
            if (arrIndex >= length2) { return startIndex < _size ? 1 : 0; }
            if (startIndex >= _size) { return -1; }
            Int32 minSize = _size - startIndex;
            Int32 cResLarger;
            // length2 becomes the length of array2's tail. For example _size 10, startIndex 4,
            // array2 of 8 and arrIndex 5 give 6 against 3 items, so 3 are compared and a full
            // match returns +1.
            if (minSize < (length2 -= arrIndex)) { cResLarger = -1; } else if (minSize != length2) { minSize = length2; cResLarger = +1; } else { cResLarger = 0; }
            fixed (UInt64* p1 = _items, p2 = array2) {
                minSize = Mem.Comp.Compare(p1 + startIndex, p2 + arrIndex, minSize);
                return minSize == -1 ? cResLarger : p1[startIndex + minSize] < p2[arrIndex + minSize] ? -1 : +1;
            }
        }
        public unsafe Int32 CompareTo(UInt64[] array2, Int32 startIndex, Int32 arrIndex, Int32 count) {
            if (startIndex < 0 || arrIndex < 0) { throw new ArgumentOutOfRangeException("startIndex,arrIndex", Lit.Errors.NEGATIVE); }
            // count 0 compares nothing and returns 0 once the index signs are checked; a negative
            // count throws.
            if (count < 1) { if (count == 0) { return 0; } throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE); }
            Int32 length2 = array2.Length;
            if (arrIndex >= length2) { return startIndex < _size ? 1 : 0; }
            if (startIndex >= _size) { return -1; }
            length2 -= arrIndex;
            // auxLen and length2 are the items available on each side. The cases below clip count
            // to whichever side runs out first and note that side in cResLarger; both sides
            // reaching count, or ending together, gives 0. For example auxLen 2, length2 5 and
            // count 4 compare 2 items and return -1 on a match.
            Int32 auxLen = _size - startIndex, cResLarger;
            if (auxLen < count) {
                if (length2 < count) {
                    if (auxLen < length2) {
                        count = auxLen; cResLarger = -1;
                    } else if (auxLen != length2) {
                        count = length2; cResLarger = +1;
                    } else {
                        count = auxLen; cResLarger = 0;
                    }
                } else {
                    count = auxLen; cResLarger = -1;
                }
            } else if (length2 < count) {
                count = length2; cResLarger = +1;
            } else {
                cResLarger = 0;
            }
            fixed (UInt64* p1 = _items, p2 = array2) {
                count = Mem.Comp.Compare(p1 + startIndex, p2 + arrIndex, count);
                return count == -1 ? cResLarger : p1[startIndex + count] < p2[arrIndex + count] ? -1 : +1;
            }
        }
        public unsafe Int32 CompareTo(UInt64* p2, Int32 startIndex, Int32 count) {
            if (startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE); }
            if (count < 1) { if (count == 0) { return 0; } throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE); }
            // p2 must be readable for count items. Only this side can run short, and if it does, a
            // matching tail returns -1.
            if (startIndex >= _size) { return -1; }
            Int32 auxLen = _size - startIndex;
            Int32 cResLarger;
            if (auxLen < count) {
                count = auxLen; cResLarger = -1;
            } else {
                cResLarger = 0;
            }
            fixed (UInt64* p1 = _items) {
                count = Mem.Comp.Compare(p1 + startIndex, p2, count);
                return count == -1 ? cResLarger : p1[startIndex + count] < p2[count] ? -1 : +1;
            }
        }
        /// <summary>Check whether the item exists in the column.</summary>
        /// <returns>False if the column is empty or the item is not found.</returns>
        public unsafe Boolean Contains(UInt64 item, Boolean last) {
            // last selects a backward search with Mem.Comp.LastIndexOf; otherwise Mem.Comp.Exist
            // decides. An empty column is false without pinning.
            if (_size == 0) { return false; }
            fixed (UInt64* arr = _items) return last ? Mem.Comp.LastIndexOf(arr, _size, item) != -1 : Mem.Comp.Exist(arr, _size, item);
        }

        /// <returns>The number of items found.</returns>
        public unsafe Int32 CountOf(UInt64 item, Int32 startIndex) {
            // startIndex may equal _size, which counts nothing and returns 0.
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); } if (startIndex == _size) { return 0; }
            fixed (UInt64* arr = _items) return Mem.Comp.Count(arr + startIndex, _size - startIndex, item);
        }
        /// <returns>The number of items found.</returns>
        public unsafe Int32 CountOf(UInt64 item, Int32 startIndex, Int32 count) {
            // The window startIndex to startIndex + count must be live; count 0 returns 0.
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (count == 0) { return 0; }
            fixed (UInt64* arr = _items) return Mem.Comp.Count(arr + startIndex, count, item);
        }
        public unsafe Int32 CountOfAny(Int32 startIndex, UInt64[] items) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            Int32 lenItems = items.Length;
            // An empty items list or an empty tail returns 0 without calling into Mem.Comp. A null
            // items array fails on its Length.
            if (lenItems == 0 || startIndex == _size) { return 0; }
            fixed (UInt64* arr = _items, ptrIt = items) return Mem.Comp.CountAny(arr + startIndex, _size - startIndex, ptrIt, lenItems, false);
        }
        public unsafe Int32 CountOfAny(Int32 startIndex, Int32 count, UInt64[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            Int32 lenItems = items.Length;
            // Same as the tail version but limited to count items; empty inputs return 0.
            if (lenItems == 0 || count == 0) { return 0; }
            fixed (UInt64* arr = _items, ptrIt = items) return Mem.Comp.CountAny(arr + startIndex, count, ptrIt, lenItems, false);
        }
        public unsafe Int32 CountOfAny(Int32 startIndex, UInt64* pf, Int32 lf) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // lf below 1 is treated as an empty set and returns 0.
            if (lf < 1 || startIndex == _size) { return 0; }
            fixed (UInt64* arr = _items) return Mem.Comp.CountAny(arr + startIndex, _size - startIndex, pf, lf, false);
        }
        public unsafe Int32 CountOfAny(Int32 startIndex, Int32 count, UInt64* pf, Int32 lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // Both an empty set of values and an empty window return 0.
            if (lf < 1 || count == 0) { return 0; }
            fixed (UInt64* arr = _items) return Mem.Comp.CountAny(arr + startIndex, count, pf, lf, false);
        }
        /// <summary>Equals items of two columns.</summary>
        /// <returns>False if some item is diferent and/or count are the same and/or any array is null.</returns>
        public unsafe Boolean Equals(ULongs col2) {
            if (ReferenceEquals(this, col2)) return true;
            // Sizes must match. Sizes 0 and 1 are decided without pinning, and larger ones by
            // Mem.Comp.Equal over the whole live range.
            if (col2 == null || _size != col2._size) { return false; }
            if (_size < 2) { return _size == 0 ? true : _items[0] == col2._items[0] ? true : false; }
            fixed (UInt64* arr1 = _items, arr2 = col2._items) return Mem.Comp.Equal(arr1, arr2, _size);
        }
        /// <summary>Equals items of two columns.</summary>
        /// <returns>False if some item is diferent</returns>
        public unsafe Boolean Equals(UInt64[] array2) {
            Int32 length2 = array2.Length;
            // Checks whether the column begins with array2, so a longer column still matches and
            // an empty array2 always matches; StartsWith relies on this. A one-item array is
            // compared with _items[0] directly.
            if (length2 < 2) { return length2 == 0 || _size != 0 && array2[0] == _items[0] ? true : false; }
            if (length2 > _size) { return false; }
            fixed (UInt64* arr1 = _items, arr2 = array2) return Mem.Comp.Equal(arr1, arr2, length2);
        }
        /// <summary>Equals items of two columns.</summary>
        /// <returns>False if some item is diferent</returns>
        public unsafe Boolean Equals(UInt64[] array2, Int32 startIndex) {
            if (startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE); }
            Int32 length2 = array2.Length;
            // Checks whether array2 appears at startIndex. If it would run past _size the result
            // is false rather than an exception, except that an empty array2 is always true.
            if (length2 < 2) { return length2 == 0 || _size > startIndex && array2[0] == _items[startIndex] ? true : false; }
            if (startIndex + length2 > _size) { return false; } fixed (UInt64* arr1 = _items, arr2 = array2) return Mem.Comp.Equal(arr1 + startIndex, arr2, length2);
        }
        /// <summary>Equals items of two columns.</summary>
        /// <returns>False if some item is diferent</returns>
        public unsafe Boolean Equals(UInt64* p2, Int32 count) {
            if (count < 2) {
                // Prefix test against count items at p2. count 1 compares with _items[0], count 0
                // is true and a negative count throws through the throw expression.
                return count == 1 ? _size != 0 && _items[0] == *p2 ? true : false : count == 0 ? true : throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
            }
            if (count > _size) { return false; }
            fixed (UInt64* arr1 = _items) return Mem.Comp.Equal(arr1, p2, count);
        }
        /// <summary>Equals items of two columns.</summary>
        /// <returns>False if some item is diferent</returns>
        public unsafe Boolean Equals(UInt64* p2, Int32 startIndex, Int32 count) {
            if (startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE); }
            if (count < 2) {
                // Same prefix test but anchored at startIndex; a startIndex at or past _size makes
                // any non-empty comparison false.
                return count == 1 ? _size > startIndex && _items[startIndex] == *p2 ? true : false : count == 0 ? true : throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
            }
            if (startIndex + count > _size) { return false; }
            fixed (UInt64* arr1 = _items) return Mem.Comp.Equal(arr1 + startIndex, p2, count);
        }
        public unsafe Int32 IndexOf(UInt64 item, Int32 startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // startIndex may equal _size and then finds nothing.
            if (startIndex == _size) { return -1; }
            Int32 iRet;
            // Mem.Comp.IndexOf searches the window, so a hit is relative to startIndex and is
            // shifted back to a column index; -1 is passed through.
            fixed (UInt64* arr = _items) iRet = Mem.Comp.IndexOf(arr + startIndex, _size - startIndex, item);
            return iRet == -1 ? -1 : iRet + startIndex;
        }
        public unsafe Int32 IndexOf(UInt64 item, Int32 startIndex, Int32 count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // count 0 returns -1 once the window is validated.
            if (count == 0) { return -1; }
            Int32 iRet;
            fixed (UInt64* arr = _items) iRet = Mem.Comp.IndexOf(arr + startIndex, count, item);
            return iRet == -1 ? -1 : iRet + startIndex;
        }
        public unsafe Int32 IndexOfAny(Int32 startIndex, UInt64[] items) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            Int32 lenItems = items.Length;
            // An empty set of values or an empty tail returns -1 without searching.
            if (lenItems == 0 || startIndex == _size) { return -1; }
            Int32 iRet;
            fixed (UInt64* arr = _items, ptrIt = items) iRet = Mem.Comp.IndexOfAny(arr + startIndex, _size - startIndex, ptrIt, lenItems, false);
            // The relative hit is shifted by startIndex as in IndexOf.
            return iRet == -1 ? -1 : iRet + startIndex;
        }
        public unsafe Int32 IndexOfAny(Int32 startIndex, Int32 count, UInt64[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            Int32 lenItems = items.Length;
            // Empty inputs return -1; otherwise the window of count items is searched for any
            // listed value.
            if (lenItems == 0 || count == 0) { return -1; }
            Int32 iRet;
            fixed (UInt64* arr = _items, ptrIt = items) iRet = Mem.Comp.IndexOfAny(arr + startIndex, count, ptrIt, lenItems, false);
            return iRet == -1 ? -1 : iRet + startIndex;
        }
        public unsafe Int32 IndexOfAny(Int32 startIndex, UInt64* pf, Int32 lf) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // lf below 1 counts as an empty set and returns -1.
            if (lf < 1 || startIndex == _size) { return -1; }
            Int32 iRet;
            fixed (UInt64* arr = _items) iRet = Mem.Comp.IndexOfAny(arr + startIndex, _size - startIndex, pf, lf, false);
            return iRet == -1 ? -1 : iRet + startIndex;
        }
        public unsafe Int32 IndexOfAny(Int32 startIndex, Int32 count, UInt64* pf, Int32 lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // Pointer form of the windowed search; empty inputs give -1.
            if (lf < 1 || count == 0) { return -1; }
            Int32 iRet;
            fixed (UInt64* arr = _items) iRet = Mem.Comp.IndexOfAny(arr + startIndex, count, pf, lf, false);
            return iRet == -1 ? -1 : iRet + startIndex;
        }
        public unsafe Int32 LastIndexOf(UInt64 item, Int32 startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // This searches backward only within startIndex to _size, not from startIndex toward 0
            // as List<T>.LastIndexOf does.
            if (startIndex == _size) { return -1; }
            Int32 iRet;
            // The backward hit is window-relative and is shifted by startIndex before it is
            // returned.
            fixed (UInt64* arr = _items) iRet = Mem.Comp.LastIndexOf(arr + startIndex, _size - startIndex, item);
            return iRet == -1 ? -1 : iRet + startIndex;
        }
        public unsafe Int32 LastIndexOf(UInt64 item, Int32 startIndex, Int32 count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // Backward search limited to the count items from startIndex; count 0 gives -1.
            if (count == 0) { return -1; }
            Int32 iRet;
            fixed (UInt64* arr = _items) iRet = Mem.Comp.LastIndexOf(arr + startIndex, count, item);
            return iRet == -1 ? -1 : iRet + startIndex;
        }
        public unsafe Int32 LastIndexOfAny(Int32 startIndex, UInt64[] items) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            Int32 lenItems = items.Length;
            // Empty inputs give -1; otherwise the last item in the tail that matches the set is
            // found.
            if (lenItems == 0 || startIndex == _size) { return -1; }
            Int32 iRet;
            fixed (UInt64* arr = _items, ptrIt = items) iRet = Mem.Comp.LastIndexOfAny(arr + startIndex, _size - startIndex, ptrIt, lenItems, false);
            return iRet == -1 ? -1 : iRet + startIndex;
        }
        public unsafe Int32 LastIndexOfAny(Int32 startIndex, Int32 count, UInt64[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            Int32 lenItems = items.Length;
            // Backward search for any listed value inside the count-item window.
            if (lenItems == 0 || count == 0) { return -1; }
            Int32 iRet;
            fixed (UInt64* arr = _items, ptrIt = items) iRet = Mem.Comp.LastIndexOfAny(arr + startIndex, count, ptrIt, lenItems, false);
            return iRet == -1 ? -1 : iRet + startIndex;
        }
        public unsafe Int32 LastIndexOfAny(Int32 startIndex, UInt64* pf, Int32 lf) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // Pointer form with lf as the set size; lf below 1 returns -1.
            if (lf < 1 || startIndex == _size) { return -1; }
            Int32 iRet;
            fixed (UInt64* arr = _items) iRet = Mem.Comp.LastIndexOfAny(arr + startIndex, _size - startIndex, pf, lf, false);
            return iRet == -1 ? -1 : iRet + startIndex;
        }
        public unsafe Int32 LastIndexOfAny(Int32 startIndex, Int32 count, UInt64* pf, Int32 lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // Windowed pointer form; both empty cases return -1.
            if (lf < 1 || count == 0) { return -1; }
            Int32 iRet;
            fixed (UInt64* arr = _items) iRet = Mem.Comp.LastIndexOfAny(arr + startIndex, count, pf, lf, false);
            return iRet == -1 ? -1 : iRet + startIndex;
        }
        public unsafe Int32 RemoveAll(UInt64 item) {
            // An empty column returns 0 without pinning.
            if (_size == 0) { return 0; }
            // Mem.Comp.Remove compacts the live range in place (same source and destination) and
            // writes the surviving length straight into _size through its out parameter; its
            // return value is passed back to the caller.
            fixed (UInt64* arr = _items) return Mem.Comp.Remove(false, arr, arr, _size, out _size, item, false);
        }
        public unsafe Int32 RemoveAll(UInt64 item, Int32 startIndex) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            // startIndex equal to _size removes nothing.
            if (startIndex == _size) { return 0; }
            fixed (UInt64* arr = _items) {
                UInt64* ptr = arr + startIndex;
                Int32 iRet = Mem.Comp.Remove(false, ptr, ptr, _size - startIndex, out Int32 iTotalMoved, item, false);
                // The window runs to the end, so iTotalMoved is not needed and _size drops by the
                // returned count.
                _size -= iRet;
                return iRet;
            }
        }
        public unsafe Int32 RemoveAll(UInt64 item, Int32 startIndex, Int32 count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            // count 0 removes nothing and returns 0.
            if (count == 0) { return 0; }
            fixed (UInt64* arr = _items) {
                UInt64* ptr = arr + startIndex;
                Int32 iRet = Mem.Comp.Remove(false, ptr, ptr, count, out Int32 iTotalMoved, item, false);
                if (iRet != 0) {
                    // The window ends before _size, so the items after it are copied down from ptr
                    // + count to ptr + iTotalMoved, just after the kept window items, and _size
                    // then drops by the returned count. For example _size 10, window 2 to 6 and 2
                    // matches: the 3 items at 7 to 9 move down and _size becomes 8.
                    Mem.General.Copy(ptr + count, ptr + iTotalMoved, _size - (startIndex + count));
                    _size -= iRet;
                }
                return iRet;
            }
        }
        public unsafe Int32 RemoveAllAny(UInt64[] items) {
            Int32 lItems = items.Length;
            // An empty set or an empty column returns 0.
            if (lItems == 0 || _size == 0) { return 0; }
            // As in RemoveAll, the out parameter writes the surviving length directly into _size.
            fixed (UInt64* arr = _items, pf = items) return Mem.Comp.RemoveAny(false, arr, arr, _size, out _size, pf, lItems, false, false);
        }
        public unsafe Int32 RemoveAllAny(Int32 startIndex, UInt64[] items) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            Int32 lItems = items.Length;
            if (lItems == 0 || startIndex == _size) { return 0; }
            fixed (UInt64* arr = _items, pf = items) {
                UInt64* ptr = arr + startIndex;
                // The window reaches the end, so only _size needs to drop by the returned count.
                Int32 iRet = Mem.Comp.RemoveAny(false, ptr, ptr, _size - startIndex, out Int32 iTotalMoved, pf, lItems, false, false);
                _size -= iRet;
                return iRet;
            }
        }
        public unsafe Int32 RemoveAllAny(Int32 startIndex, Int32 count, UInt64[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            Int32 lItems = items.Length;
            if (lItems == 0 || count == 0) { return 0; }
            fixed (UInt64* arr = _items, pf = items) {
                UInt64* ptr = arr + startIndex;
                // The compaction covers only the window, so the tail after it must be pulled down
                // below.
                Int32 iRet = Mem.Comp.RemoveAny(false, ptr, ptr, count, out Int32 iTotalMoved, pf, lItems, false, false);
                if (iRet != 0) {
                    // Closes the gap left by removals inside the window by copying the items after
                    // it down to ptr + iTotalMoved.
                    Mem.General.Copy(ptr + count, ptr + iTotalMoved, _size - (startIndex + count));
                    _size -= iRet;
                }
                return iRet;
            }
        }
        public unsafe Int32 RemoveAllAny(UInt64* pf, Int32 lf) {
            if (lf < 1 || _size == 0) { return 0; }
            // Pointer form over the whole column; the surviving length goes straight into _size.
            fixed (UInt64* arr = _items) return Mem.Comp.RemoveAny(false, arr, arr, _size, out _size, pf, lf, false, false);
        }
        public unsafe Int32 RemoveAllAny(Int32 startIndex, UInt64* pf, Int32 lf) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (lf < 1 || startIndex == _size) { return 0; }
            fixed (UInt64* arr = _items) {
                UInt64* ptr = arr + startIndex;
                // Pointer form of the tail removal; _size drops by the returned count.
                Int32 iRet = Mem.Comp.RemoveAny(false, ptr, ptr, _size - startIndex, out Int32 iTotalMoved, pf, lf, false, false);
                _size -= iRet;
                return iRet;
            }
        }
        public unsafe Int32 RemoveAllAny(Int32 startIndex, Int32 count, UInt64* pf, Int32 lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (lf < 1 || count == 0) { return 0; }
            fixed (UInt64* arr = _items) {
                UInt64* ptr = arr + startIndex;
                // Pointer form of the windowed removal. As with the array form, the tail beyond
                // the window is copied down only when something was removed.
                Int32 iRet = Mem.Comp.RemoveAny(false, ptr, ptr, count, out Int32 iTotalMoved, pf, lf, false, false);
                if (iRet != 0) {
                    Mem.General.Copy(ptr + count, ptr + iTotalMoved, _size - (startIndex + count));
                    _size -= iRet;
                }
                return iRet;
            }
        }
        public unsafe Int32 RemoveLastOf(UInt64 item) {
            // Returns the index of the removed item, or -1 when the column is empty or the item is
            // absent.
            if (_size == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                // RemoveAt pins the storage again inside this block, and the outer pointer stays
                // valid because RemoveAt never replaces the array.
                Int32 iRet = Mem.Comp.LastIndexOf(arr, _size, item);
                if (iRet != -1) { RemoveAt(iRet); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveLastOf(UInt64 item, Int32 startIndex) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (startIndex == _size) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.LastIndexOf(arr + startIndex, _size - startIndex, item);
                // The window-relative index is shifted by startIndex before RemoveAt, and the
                // shifted value is what the caller gets back.
                if (iRet != -1) { RemoveAt(iRet += startIndex); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveLastOf(UInt64 item, Int32 startIndex, Int32 count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (count == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                // Only the count items from startIndex are searched, backward; the column index of
                // the removed item is returned.
                Int32 iRet = Mem.Comp.LastIndexOf(arr + startIndex, count, item);
                if (iRet != -1) { RemoveAt(iRet += startIndex); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveLastOfAny(UInt64[] items) {
            Int32 lItems = items.Length;
            // Empty inputs return -1 before anything is pinned.
            if (lItems == 0 || _size == 0) { return -1; }
            fixed (UInt64* arr = _items, pf = items) {
                Int32 iRet = Mem.Comp.LastIndexOfAny(arr, _size, pf, lItems, false);
                // The last item matching any listed value is removed, and its index is returned.
                if (iRet != -1) { RemoveAt(iRet); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveLastOfAny(Int32 startIndex, UInt64[] items) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            Int32 lItems = items.Length;
            // The tail from startIndex is searched backward, and the hit is shifted to a column
            // index before removal.
            if (lItems == 0 || startIndex == _size) { return -1; }
            fixed (UInt64* arr = _items, pf = items) {
                Int32 iRet = Mem.Comp.LastIndexOfAny(arr + startIndex, _size - startIndex, pf, lItems, false);
                if (iRet != -1) { RemoveAt(iRet += startIndex); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveLastOfAny(Int32 startIndex, Int32 count, UInt64[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            Int32 lItems = items.Length;
            // Windowed backward search for any listed value; count 0 gives -1.
            if (lItems == 0 || count == 0) { return -1; }
            fixed (UInt64* arr = _items, pf = items) {
                Int32 iRet = Mem.Comp.LastIndexOfAny(arr + startIndex, count, pf, lItems, false);
                if (iRet != -1) { RemoveAt(iRet += startIndex); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveLastOfAny(UInt64* pf, Int32 lf) {
            // lf below 1 counts as an empty set and nothing is removed.
            if (lf < 1 || _size == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.LastIndexOfAny(arr, _size, pf, lf, false);
                if (iRet != -1) { RemoveAt(iRet); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveLastOfAny(Int32 startIndex, UInt64* pf, Int32 lf) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            // Pointer form over the tail; the hit is shifted by startIndex before RemoveAt.
            if (lf < 1 || startIndex == _size) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.LastIndexOfAny(arr + startIndex, _size - startIndex, pf, lf, false);
                if (iRet != -1) { RemoveAt(iRet += startIndex); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveLastOfAny(Int32 startIndex, Int32 count, UInt64* pf, Int32 lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            // Windowed pointer form; empty inputs return -1.
            if (lf < 1 || count == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.LastIndexOfAny(arr + startIndex, count, pf, lf, false);
                if (iRet != -1) { RemoveAt(iRet += startIndex); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveOf(UInt64 item) {
            // Forward twin of RemoveLastOf: the first match is removed and its index returned, or
            // -1.
            if (_size == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.IndexOf(arr, _size, item);
                if (iRet != -1) { RemoveAt(iRet); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveOf(UInt64 item, Int32 startIndex) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (startIndex == _size) { return -1; }
            fixed (UInt64* arr = _items) {
                // The search is window-relative, so the hit is shifted by startIndex before
                // removal.
                Int32 iRet = Mem.Comp.IndexOf(arr + startIndex, _size - startIndex, item);
                if (iRet != -1) { RemoveAt(iRet += startIndex); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveOf(UInt64 item, Int32 startIndex, Int32 count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (count == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                // Only the count items from startIndex are searched, and the first match is
                // removed.
                Int32 iRet = Mem.Comp.IndexOf(arr + startIndex, count, item);
                if (iRet != -1) { RemoveAt(iRet += startIndex); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveOfAny(UInt64[] items) {
            Int32 lItems = items.Length;
            // Empty inputs return -1; otherwise the first item matching any listed value is
            // removed.
            if (lItems == 0 || _size == 0) { return -1; }
            fixed (UInt64* arr = _items, pf = items) {
                Int32 iRet = Mem.Comp.IndexOfAny(arr, _size, pf, lItems, false);
                if (iRet != -1) { RemoveAt(iRet); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveOfAny(Int32 startIndex, UInt64[] items) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            Int32 lItems = items.Length;
            if (lItems == 0 || startIndex == _size) { return -1; }
            fixed (UInt64* arr = _items, pf = items) {
                // Forward search for any listed value in the tail, shifted to a column index
                // before removal.
                Int32 iRet = Mem.Comp.IndexOfAny(arr + startIndex, _size - startIndex, pf, lItems, false);
                if (iRet != -1) { RemoveAt(iRet += startIndex); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveOfAny(Int32 startIndex, Int32 count, UInt64[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            Int32 lItems = items.Length;
            if (lItems == 0 || count == 0) { return -1; }
            fixed (UInt64* arr = _items, pf = items) {
                // Forward search for any listed value in the count-item window.
                Int32 iRet = Mem.Comp.IndexOfAny(arr + startIndex, count, pf, lItems, false);
                if (iRet != -1) { RemoveAt(iRet += startIndex); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveOfAny(UInt64* pf, Int32 lf) {
            // lf below 1 counts as an empty set.
            if (lf < 1 || _size == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.IndexOfAny(arr, _size, pf, lf, false);
                if (iRet != -1) { RemoveAt(iRet); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveOfAny(Int32 startIndex, UInt64* pf, Int32 lf) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (lf < 1 || startIndex == _size) { return -1; }
            fixed (UInt64* arr = _items) {
                // Pointer form over the tail from startIndex.
                Int32 iRet = Mem.Comp.IndexOfAny(arr + startIndex, _size - startIndex, pf, lf, false);
                if (iRet != -1) { RemoveAt(iRet += startIndex); }
                return iRet;
            }
        }
        public unsafe Int32 RemoveOfAny(Int32 startIndex, Int32 count, UInt64* pf, Int32 lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (lf < 1 || count == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                // Windowed pointer form; the shifted index of the removed item is returned.
                Int32 iRet = Mem.Comp.IndexOfAny(arr + startIndex, count, pf, lf, false);
                if (iRet != -1) { RemoveAt(iRet += startIndex); }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceAll(UInt64 item, UInt64 rep) {
            // Overwrites matching items in place; the size never changes, and the result of
            // Mem.Comp.Replace is returned.
            if (_size == 0) { return 0; }
            fixed (UInt64* arr = _items) return Mem.Comp.Replace(arr, _size, item, rep);
        }
        public unsafe Int32 ReplaceAll(UInt64 item, UInt64 rep, Int32 startIndex) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            // startIndex equal to _size replaces nothing and returns 0.
            if (startIndex == _size) { return 0; }
            fixed (UInt64* arr = _items) return Mem.Comp.Replace(arr + startIndex, _size - startIndex, item, rep);
        }
        public unsafe Int32 ReplaceAll(UInt64 item, UInt64 rep, Int32 startIndex, Int32 count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            // Replacement is limited to the count items from startIndex.
            if (count == 0) { return 0; }
            fixed (UInt64* arr = _items) return Mem.Comp.Replace(arr + startIndex, count, item, rep);
        }
        public unsafe Int32 ReplaceAllAny(UInt64 rep, UInt64[] items) {
            Int32 lItems = items.Length;
            // Every item matching any listed value becomes rep; empty inputs return 0.
            if (lItems == 0 || _size == 0) { return 0; }
            fixed (UInt64* arr = _items, pf = items) return Mem.Comp.ReplaceAny(arr, _size, pf, lItems, rep, false);
        }
        public unsafe Int32 ReplaceAllAny(Int32 startIndex, UInt64 rep, UInt64[] items) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            Int32 lItems = items.Length;
            // Tail version of ReplaceAllAny; startIndex equal to _size returns 0.
            if (lItems == 0 || startIndex == _size) { return 0; }
            fixed (UInt64* arr = _items, pf = items) return Mem.Comp.ReplaceAny(arr + startIndex, _size - startIndex, pf, lItems, rep, false);
        }
        public unsafe Int32 ReplaceAllAny(Int32 startIndex, Int32 count, UInt64 rep, UInt64[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            Int32 lItems = items.Length;
            // Windowed version; both empty cases return 0.
            if (lItems == 0 || count == 0) { return 0; }
            fixed (UInt64* arr = _items, pf = items) return Mem.Comp.ReplaceAny(arr + startIndex, count, pf, lItems, rep, false);
        }
        public unsafe Int32 ReplaceAllAny(UInt64 rep, UInt64* pf, Int32 lf) {
            // Pointer form with lf as the set size.
            if (lf < 1 || _size == 0) { return 0; }
            fixed (UInt64* arr = _items) return Mem.Comp.ReplaceAny(arr, _size, pf, lf, rep, false);
        }
        public unsafe Int32 ReplaceAllAny(Int32 startIndex, UInt64 rep, UInt64* pf, Int32 lf) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            // Pointer form over the tail from startIndex.
            if (lf < 1 || startIndex == _size) { return 0; }
            fixed (UInt64* arr = _items) return Mem.Comp.ReplaceAny(arr + startIndex, _size - startIndex, pf, lf, rep, false);
        }
        public unsafe Int32 ReplaceAllAny(Int32 startIndex, Int32 count, UInt64 rep, UInt64* pf, Int32 lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            // Windowed pointer form; lf below 1 or an empty window returns 0.
            if (lf < 1 || count == 0) { return 0; }
            fixed (UInt64* arr = _items) return Mem.Comp.ReplaceAny(arr + startIndex, count, pf, lf, rep, false);
        }
        public unsafe Int32 ReplaceLastOf(UInt64 item, UInt64 rep) {
            // Only the last match is overwritten, and its index is returned, or -1.
            if (_size == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.LastIndexOf(arr, _size, item);
                if (iRet != -1) arr[iRet] = rep;
                return iRet;
            }
        }
        public unsafe Int32 ReplaceLastOf(UInt64 item, UInt64 rep, Int32 startIndex) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (startIndex == _size) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.LastIndexOf(arr + startIndex, _size - startIndex, item);
                // The relative index is shifted by startIndex, both for the write and for the
                // returned value.
                if (iRet != -1) arr[iRet += startIndex] = rep;
                return iRet;
            }
        }
        public unsafe Int32 ReplaceLastOf(UInt64 item, UInt64 rep, Int32 startIndex, Int32 count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (count == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.LastIndexOf(arr + startIndex, count, item);
                // Backward search inside the window; the match nearest the window's end is
                // replaced.
                if (iRet != -1) arr[iRet += startIndex] = rep;
                return iRet;
            }
        }
        public unsafe Int32 ReplaceLastOfAny(UInt64 rep, UInt64[] items) {
            Int32 lItems = items.Length;
            // The last item matching any listed value becomes rep.
            if (lItems == 0 || _size == 0) { return -1; }
            fixed (UInt64* arr = _items, pf = items) {
                Int32 iRet = Mem.Comp.LastIndexOfAny(arr, _size, pf, lItems, false);
                if (iRet != -1) { arr[iRet] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceLastOfAny(Int32 startIndex, UInt64 rep, UInt64[] items) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            Int32 lItems = items.Length;
            if (lItems == 0 || startIndex == _size) { return -1; }
            fixed (UInt64* arr = _items, pf = items) {
                // Tail version; the hit is shifted by startIndex before the write.
                Int32 iRet = Mem.Comp.LastIndexOfAny(arr + startIndex, _size - startIndex, pf, lItems, false);
                if (iRet != -1) { arr[iRet += startIndex] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceLastOfAny(Int32 startIndex, Int32 count, UInt64 rep, UInt64[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            Int32 lItems = items.Length;
            if (lItems == 0 || count == 0) { return -1; }
            fixed (UInt64* arr = _items, pf = items) {
                // Windowed version of the backward replace.
                Int32 iRet = Mem.Comp.LastIndexOfAny(arr + startIndex, count, pf, lItems, false);
                if (iRet != -1) { arr[iRet += startIndex] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceLastOfAny(UInt64 rep, UInt64* pf, Int32 lf) {
            // Pointer form; lf below 1 returns -1.
            if (lf < 1 || _size == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.LastIndexOfAny(arr, _size, pf, lf, false);
                if (iRet != -1) { arr[iRet] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceLastOfAny(Int32 startIndex, UInt64 rep, UInt64* pf, Int32 lf) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (lf < 1 || startIndex == _size) { return -1; }
            fixed (UInt64* arr = _items) {
                // Pointer form over the tail, with the hit shifted to a column index.
                Int32 iRet = Mem.Comp.LastIndexOfAny(arr + startIndex, _size - startIndex, pf, lf, false);
                if (iRet != -1) { arr[iRet += startIndex] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceLastOfAny(Int32 startIndex, Int32 count, UInt64 rep, UInt64* pf, Int32 lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (lf < 1 || count == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                // Windowed pointer form of the backward replace.
                Int32 iRet = Mem.Comp.LastIndexOfAny(arr + startIndex, count, pf, lf, false);
                if (iRet != -1) { arr[iRet += startIndex] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceOf(UInt64 item, UInt64 rep) {
            // Forward twin of ReplaceLastOf: the first match becomes rep and its index is
            // returned.
            if (_size == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.IndexOf(arr, _size, item);
                if (iRet != -1) { arr[iRet] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceOf(UInt64 item, UInt64 rep, Int32 startIndex) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (startIndex == _size) { return -1; }
            fixed (UInt64* arr = _items) {
                // Window-relative hit, shifted by startIndex for both the write and the return.
                Int32 iRet = Mem.Comp.IndexOf(arr + startIndex, _size - startIndex, item);
                if (iRet != -1) { arr[iRet += startIndex] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceOf(UInt64 item, UInt64 rep, Int32 startIndex, Int32 count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (count == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                // Forward search limited to the count items from startIndex.
                Int32 iRet = Mem.Comp.IndexOf(arr + startIndex, count, item);
                if (iRet != -1) { arr[iRet += startIndex] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceOfAny(UInt64 rep, UInt64[] items) {
            Int32 lItems = items.Length;
            // The first item matching any listed value becomes rep.
            if (lItems == 0 || _size == 0) { return -1; }
            fixed (UInt64* arr = _items, pf = items) {
                Int32 iRet = Mem.Comp.IndexOfAny(arr, _size, pf, lItems, false);
                if (iRet != -1) { arr[iRet] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceOfAny(Int32 startIndex, UInt64 rep, UInt64[] items) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            Int32 lItems = items.Length;
            if (lItems == 0 || startIndex == _size) { return -1; }
            fixed (UInt64* arr = _items, pf = items) {
                // Tail version of the forward any-replace.
                Int32 iRet = Mem.Comp.IndexOfAny(arr + startIndex, _size - startIndex, pf, lItems, false);
                if (iRet != -1) { arr[iRet += startIndex] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceOfAny(Int32 startIndex, Int32 count, UInt64 rep, UInt64[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            Int32 lItems = items.Length;
            if (lItems == 0 || count == 0) { return -1; }
            fixed (UInt64* arr = _items, pf = items) {
                // Windowed version of the forward any-replace.
                Int32 iRet = Mem.Comp.IndexOfAny(arr + startIndex, count, pf, lItems, false);
                if (iRet != -1) { arr[iRet += startIndex] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceOfAny(UInt64 rep, UInt64* pf, Int32 lf) {
            // Pointer form; lf below 1 counts as an empty set.
            if (lf < 1 || _size == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                Int32 iRet = Mem.Comp.IndexOfAny(arr, _size, pf, lf, false);
                if (iRet != -1) { arr[iRet] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceOfAny(Int32 startIndex, UInt64 rep, UInt64* pf, Int32 lf) {
            if (startIndex > _size || startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (lf < 1 || startIndex == _size) { return -1; }
            fixed (UInt64* arr = _items) {
                // Pointer form over the tail from startIndex.
                Int32 iRet = Mem.Comp.IndexOfAny(arr + startIndex, _size - startIndex, pf, lf, false);
                if (iRet != -1) { arr[iRet += startIndex] = rep; }
                return iRet;
            }
        }
        public unsafe Int32 ReplaceOfAny(Int32 startIndex, Int32 count, UInt64 rep, UInt64* pf, Int32 lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (lf < 1 || count == 0) { return -1; }
            fixed (UInt64* arr = _items) {
                // Windowed pointer form of the forward any-replace.
                Int32 iRet = Mem.Comp.IndexOfAny(arr + startIndex, count, pf, lf, false);
                if (iRet != -1) { arr[iRet += startIndex] = rep; }
                return iRet;
            }
        }
        public unsafe Boolean EndsWith(UInt64[] array2) {
            Int32 length2 = array2.Length;
            // A one-item array is compared with the last live item without pinning; an empty array
            // always matches.
            if (length2 < 2) { return length2 == 0 || _size != 0 && array2[0] == _items[_size - 1] ? true : false; }
            // The suffix starts at _size - length2; for example _size 10 and length2 3 compare
            // from index 7.
            if (length2 > _size) { return false; } fixed (UInt64* arr1 = _items, arr2 = array2) return Mem.Comp.Equal(arr1 + (_size - length2), arr2, length2);
        }
        public unsafe Boolean EndsWith(UInt64* p2, Int32 count) {
            if (count < 2) {
                // count 1 checks the last live item, count 0 is true and a negative count throws.
                return count == 1 ? _size != 0 && _items[_size - 1] == *p2 ? true : false : count == 0 ? true : throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
            }
            if (count > _size) { return false; }
            fixed (UInt64* arr1 = _items) return Mem.Comp.Equal(arr1 + (_size - count), p2, count);
        }
        public Boolean StartsWith(UInt64[] array2) {
            // Equals(UInt64[]) is itself a prefix test, so this only forwards to it.
            return Equals(array2);
        }
        /// <summary>Equals items of two columns.</summary>
        /// <returns>False if some item is diferent</returns>
        public unsafe Boolean StartsWith(UInt64* p2, Int32 count) {
            // Equals(UInt64*, Int32) is the prefix test for pointers.
            return Equals(p2, count);
        }
        public unsafe Int32 Append(Stream stream, Int32 maxCount, Boolean close) {
            // Serializer.CalcStreamReadItems adjusts maxCount by reference for 8-byte items. When
            // items remain, room is ensured first and they are read straight into the slots at
            // _size. _size grows by the count StreamReadItems returns, not the count requested,
            // and if there is nothing to read the stream is still closed when close is set.
            Serializer.CalcStreamReadItems(stream, ref maxCount, 8); if (maxCount != 0) {
                EnsureAppend(maxCount);
                fixed (UInt64* pt = _items) maxCount = Serializer.StreamReadItems(stream, close, pt + _size, maxCount, 8, null, 0);
                _size += maxCount;
            } else if (close) { stream.Close(); }
            return maxCount;
        }
        public Int32 ReplaceRange(Int32 startIndex, Stream stream, Int32 maxLR, Boolean close) {
            if (startIndex < 0 || startIndex > _size) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            // Truncates at startIndex and then appends from the stream, so the old tail is dropped
            // whatever the stream yields.
            _size = startIndex;
            return Append(stream, maxLR, close);
        }
        public unsafe Int32 ReplaceRange(Int32 startIndex, Int32 count, Stream stream, Int32 maxLR, Boolean close) {
            // count 0 hands off to the stream Insert overload and a negative count throws.
            if (count < 1) { if (count == 0) { return Insert(startIndex, stream, maxLR, close); } else { throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE); } } else if (startIndex < 0) { throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE); }
            Int32 iRet = startIndex + count;
            // A range ending exactly at _size becomes the truncate-and-append form, and one past
            // _size throws.
            if (iRet >= _size) { if (iRet == _size) { return ReplaceRange(startIndex, stream, maxLR, close); } else { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.SUPERIOR_ARRAY); } }
            // When the stream yields no more than count items, they overwrite the start of the
            // range, and RemoveRange then drops the rest of the old range using the count actually
            // read.
            Serializer.CalcStreamReadItems(stream, ref maxLR, 8); if (maxLR <= count) {
                if (maxLR != 0) { fixed (UInt64* pt = _items) maxLR = Serializer.StreamReadItems(stream, close, pt + startIndex, maxLR, 8, null, 0); } else if (close) { stream.Close(); }
                if (maxLR < count) { RemoveRange(startIndex + maxLR, count - maxLR); }
                return maxLR;
            }
            // Otherwise Reserve opens maxLR - count extra slots after the old range, so maxLR
            // slots from startIndex are read from the stream. If fewer arrive, the unfilled slots
            // are removed; for example count 2, maxLR 5 and 4 read reserve 3 slots and then remove
            // one at startIndex + 4.
            Reserve(startIndex + count, maxLR - count);
            fixed (UInt64* pt = _items) iRet = Serializer.StreamReadItems(stream, close, pt + startIndex, maxLR, 8, null, 0); if (iRet != maxLR) { RemoveRange(startIndex + iRet, maxLR - iRet); }
            return iRet;
        }
        public unsafe Int32 BytesWrite(Bytes col) {
            if (_size != 0) {
                // Each item is 8 bytes, so the byte count is _size * 8; the bytes are the items'
                // in-memory layout in the machine's byte order.
                Int32 iLen = _size * 8;
                fixed (UInt64* arr = _items) col.Append((byte*)arr, iLen);
                return iLen;
            }
            return 0;
        }
        public unsafe Int32 BytesWrite(Bytes col, Int32 startIndex, Int32 count) {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) { throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
            if (count != 0) {
                // count changes from items to bytes here, so the return value is the number of
                // bytes appended, or 0 for an empty window.
                count *= 8; fixed (UInt64* arr = _items) col.Append((byte*)(arr + startIndex), count);
            } return count;
        }
        public unsafe Int32 Append(Byte* bytes, Int32 bytesCount) {
            // Integer division turns bytes into whole items, so trailing bytes that do not fill an
            // item are ignored; for example 20 bytes append 2 items. The return value counts
            // items, not bytes.
            bytesCount /= 8; if (bytesCount != 0) {
                Append((ulong*)bytes, bytesCount);
            } return bytesCount;
        }
        public unsafe Int32 Insert(Int32 startIndex, Byte* bytes, Int32 bytesCount) {
            // Inserts whole 8-byte items at startIndex; a remainder below 8 bytes is dropped and
            // the item count is returned.
            bytesCount /= 8; if (bytesCount != 0) {
                Insert(startIndex, (ulong*)bytes, bytesCount);
            } return bytesCount;
        }
        public unsafe Int32 ReplaceRange(Int32 startIndex, Byte* bytes, Int32 bytesCount) {
            // Truncates at startIndex and appends bytesCount / 8 items. If that is 0, nothing
            // changes, not even the truncation.
            bytesCount /= 8; if (bytesCount != 0) {
                ReplaceRange(startIndex, (ulong*)bytes, bytesCount);
            } return bytesCount;
        }
        public unsafe Int32 ReplaceRange(Int32 startIndex, Int32 count, Byte* bytes, Int32 bytesCount) {
            // Replaces count items with bytesCount / 8 items. If no whole item is present, the
            // call is skipped and the old range stays.
            bytesCount /= 8; if (bytesCount != 0) {
                ReplaceRange(startIndex, count, (ulong*)bytes, bytesCount);
            } return bytesCount;
        }
    }
}
