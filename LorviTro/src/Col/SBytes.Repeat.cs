/*
 * Keeps a growable list of signed bytes in the backing array _items, where _size counts the items
 * in use and _cap tracks the array's length. Growth goes through EnsureAppend and Reserve, which
 * ask newMinCap for a target size, so appends, inserts, range replacements and stream reads all
 * share one growth policy. Bit 8 of _flags switches that policy to exact growth. Index-taking
 * members check against _size rather than _cap, so slots between the two stay hidden until Length,
 * SetLength or SetLengthToCapacity exposes them. Search, count, remove and replace members come in
 * whole-list, from-start and start-plus-count forms; each scans a window and adds startIndex back
 * to any position found.
 */
namespace LorviTro.Col {
    using System;
    using Arr;
    using Uti;
    using Lit;
	
    public unsafe sealed partial class SBytes {
        #region Constants
        /// <summary>
        /// Used as the multiple passed to Calc.MultMajor by round and by the cloning constructor,
        /// and as the threshold on sum in newMinCap.
        /// </summary>
        public const int DefaultCapacity = 16;
        /// <summary>
        /// Slack of 4 items added to every count before round hands it on. It is also the default
        /// extraCap for the copying constructors and the capacity newMinCap returns for the first
        /// single-item append.
        /// </summary>
        private const int sumCap = 4;
        #endregion
        
        #region Locals
        /// <summary>
        /// _size is the number of items in use, and the members here keep it at or below _cap. _cap
        /// mirrors the length of _items, with 0 standing for no array.
        /// </summary>
        private int _size, _cap;
        /// <summary>
        /// Only bit 8 is read or written here, through AppendExact and two of the constructors.
        /// </summary>
        private uint _flags;
        /// <summary>
        /// Backing storage. It may be null while _cap is 0, and it may be an array the caller still
        /// holds when it was adopted by reference.
        /// </summary>
        private sbyte[] _items;
        #endregion
        
        #region Constructors - Public
        /// <summary>
        /// Leaves _items null with zero size and capacity; the first append then grows it through
        /// newMinCap's empty case.
        /// </summary>
        public SBytes() {
        }
        /// <summary>
        /// A cap of 0 leaves _items null. A negative cap makes the array allocation throw.
        /// </summary>
        public SBytes(int cap) {
            if (cap != 0) {
                _items = new sbyte[cap];
                _cap = cap;
            }
        }
        /// <summary>
        /// Sets only the exact-growth bit and leaves storage unallocated until the first append.
        /// </summary>
        public SBytes(bool appendExact) {
            if (appendExact) {
                _flags = 1 << 8;
            }
        }
        /// <summary>
        /// The capacity constructor runs first, then the flag is set, so bit 8 is the only flag
        /// set.
        /// </summary>
        public SBytes(bool appendExact, int cap) : this(cap) {
            if (appendExact) {
                _flags = 1 << 8;
            }
        }
        /// <summary>
        /// Preallocates cap items and exposes the first count of them as content, all zero because
        /// the array is new. count must lie in 0..cap, and this is checked before allocating. With
        /// cap 0, count must also be 0 and nothing is allocated.
        /// </summary>
        public SBytes(int cap, int count) {
            if (count < 0 || count > cap) {
                throw new ArgumentOutOfRangeException("cap,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (cap != 0) {
                _items = new sbyte[cap];
                _size = count;
                _cap = cap;
            }
        }
        /// <summary>
        /// With countCap the whole new array counts as content, so Length equals cap right away and
        /// every item is zero.
        /// </summary>
        public SBytes(int cap, bool countCap) {
            if (cap != 0) {
                _items = new sbyte[cap];
                _cap = cap;
                if (countCap) {
                    _size = cap;
                }
            }
        }
        /// <summary>
        /// Uses the whole array length as the item count; a null array becomes an empty list
        /// through the iLength 0 path.
        /// </summary>
        public SBytes(sbyte[] arr, bool asRef) : this(arr, asRef, arr == null ? 0 : arr.Length) {
        }
        /// <summary>
        /// With asRef the caller's array becomes the storage itself, so writes through either side
        /// are seen by both until growth swaps in a new array. Otherwise storage comes from
        /// ArrGeneral.Clone over the first iLength items, with _cap from Calc.MultMajor(iLength +
        /// sumCap, DefaultCapacity, false); for example, iLength 10 passes 14. Three cases fall
        /// through to the final throw: a positive iLength with a null arr, an iLength longer than
        /// arr under asRef, and any negative iLength.
        /// </summary>
        public SBytes(sbyte[] arr, bool asRef, int iLength) {
            if (iLength > 0) {
                if (arr != null) {
                    if (asRef) {
                        _cap = arr.Length;
                        if (iLength <= _cap) {
                            _items = arr;
                            _size = iLength;
                            return;
                        }
                    } else {
                        _cap = Calc.MultMajor(iLength + sumCap, DefaultCapacity, false);
                        _size = iLength;
                        _items = ArrGeneral.Clone(arr, 0, iLength, 0, _cap);
                        return;
                    }
                }
            } else if (iLength == 0) {
                // An empty count under asRef still adopts a non-null array. The result is a list
                // of length 0 whose capacity is the whole array.
                if (asRef && arr != null) {
                    _items = arr;
                    _cap = arr.Length;
                }
                return;
            }
            throw new ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        /// <summary>
        /// Copies the whole array with sumCap spare items. A null array gives count 0 with arrIndex
        /// 0, which is the empty path of the four-argument constructor.
        /// </summary>
        public SBytes(sbyte[] arr) : this(arr, 0, arr == null ? 0 : arr.Length, sumCap) {
        }
        /// <summary>
        /// Copies the first count items of arr, keeping sumCap spare items.
        /// </summary>
        public SBytes(sbyte[] arr, int count) : this(arr, 0, count, sumCap) {
        }
        /// <summary>
        /// Copies count items of arr starting at arrIndex, keeping sumCap spare items.
        /// </summary>
        public SBytes(sbyte[] arr, int arrIndex, int count) : this(arr, arrIndex, count, sumCap) {
        }
        /// <summary>
        /// Allocates count plus extraCap, passed through Calc.AddIfOdd, and copies arr[arrIndex ..
        /// arrIndex + count) into the new storage; for example, count 10 with extraCap 4 passes 14
        /// to Calc.AddIfOdd. An empty copy is accepted only with arrIndex 0. Any other combination
        /// throws, including a negative count, a negative arrIndex or a range running past arr.
        /// </summary>
        public SBytes(sbyte[] arr, int arrIndex, int count, int extraCap) {
            if (count > 0) {
                if (arrIndex > -1 && arrIndex + count <= arr.Length) {
                    _items = new sbyte[_cap = Calc.AddIfOdd(extraCap + count)];
                    fixed (sbyte* src = arr, items = _items) {
                        Mem.General.Copy(src + arrIndex, items, count);
                    }
                    _size = count;
                    return;
                }
            } else if (count == 0 && arrIndex == 0) {
                // With nothing to copy, storage is created only for a positive extraCap; otherwise
                // the list stays without an array.
                if (extraCap > 0) {
                    _cap = Calc.AddIfOdd(extraCap);
                    _items = new sbyte[_cap];
                }
                return;
            }
            throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        #endregion
        
        #region Private
        /// <summary>
        /// Adds the sumCap slack to minItems and passes the sum with DefaultCapacity to
        /// Calc.MultMajor. For example, round(20) calls Calc.MultMajor(24, 16, true).
        /// </summary>
        private int round(int minItems) {
            return Calc.MultMajor(minItems + sumCap, DefaultCapacity, true);
        }
        /// <summary>
        /// Returns the capacity to grow to so that sum more items fit after the current _size.
        /// Every path except the first single append goes through round. Every path passes round a
        /// value of at least _size + sum, and the extra share above that falls as sizes grow.
        /// </summary>
        private int newMinCap(int sum) {
            // Exact mode asks for only the needed count, so round's slack is the only headroom.
            if (AppendExact) {
                return round(_size + sum);
            }
            // Batch growth; single-item growth is handled after this block.
            if (sum != 1) {
                // From empty, the headroom scales with sum alone. For example, sum 100 falls in
                // the 512 band and calls round(200), while sum 10 calls round(26).
                if (_size == 0) {
                    if (sum <= DefaultCapacity) return round(sum + DefaultCapacity);
                    if (sum <= 512) return round(sum << 1);
                    if (sum <= 16384) return round(sum + (sum >> 1));
                    if (sum <= 524288) return round(sum + (sum >> 2));
                    if (sum <= 4194304) return round(sum + (sum >> 3));
                    return round(sum + (sum >> 4));
                }
                // A batch larger than DefaultCapacity that is at least as big as the current
                // content gets the batch plus a small share of _size. For example, _size 40 with
                // sum 100 calls round(40 + 5 + 100), which is round(145).
                if (sum > DefaultCapacity && _size <= sum) {
                    if (_size <= 16384) return round(_size + (_size >> 3) + sum);
                    if (_size <= 524288) return round(_size + (_size >> 4) + sum);
                    if (_size <= 4194304) return round(_size + (_size >> 5) + sum);
                    return round(_size + sum);
                }
                // The batch is small or smaller than the content here. For example, _size 100 with
                // sum 10 doubles to round(200). _size 10 with sum 12 is not above DefaultCapacity,
                // so it lands here and calls round(10 + 5 + 12), which is round(27).
                if (_size <= 16384) {
                    if (_size > sum) return round(_size << 1);
                    return round(_size + (_size >> 1) + sum);
                }
                // Past 16384 items, the extra share of _size steps down from a quarter to a
                // thirty-second.
                if (_size <= 524288) return round(_size + (_size >> 2) + sum);
                if (_size <= 4194304) return round(_size + (_size >> 3) + sum);
                if (_size <= 33554432) return round(_size + (_size >> 4) + sum);
                return round(_size + (_size >> 5) + sum);
            }
            // The first single append from empty returns sumCap directly without rounding, so a
            // list built one item at a time starts with room for 4.
            if (_size == 0) {
                return sumCap;
            }
            // Single-item growth multiplies _size by a factor that falls from 2 to 1.0625 as the
            // list grows. For example, _size 20 calls round(40), and _size 20000 calls
            // round(30000).
            if (_size <= 16384) return round(_size << 1);
            if (_size <= 524288) return round(_size + (_size >> 1));
            if (_size <= 4194304) return round(_size + (_size >> 2));
            if (_size <= 33554432) return round(_size + (_size >> 3));
            return round(_size + (_size >> 4));
        }
        /// <summary>
        /// Allocates rounded storage for minItems and records its length in _cap at once. The
        /// caller must copy any content itself and assign the array to _items.
        /// </summary>
        private sbyte[] newArrayMin(int minItems) {
            return new sbyte[_cap = round(minItems)];
        }
        /// <summary>
        /// Like newArrayMin, but sized by the growth policy for sumItems extra items. _cap is
        /// updated before the caller swaps the array in, so the caller must copy the old content
        /// and assign _items right away.
        /// </summary>
        private sbyte[] newArraySum(int sumItems) {
            return new sbyte[_cap = newMinCap(sumItems)];
        }
        /// <summary>
        /// Replaces storage with a new array of exactly items length and copies the first _size
        /// items over. items must be at least _size, since the copy length is _size.
        /// </summary>
        private void setCapacity(int items) {
            sbyte[] arr = new sbyte[items];
            if (_size != 0) {
                fixed (sbyte* src = _items, dest = arr) {
                    Mem.General.Copy(src, dest, _size);
                }
            }
            _items = arr;
            _cap = items;
        }        
        #endregion
        
        #region Properties
        /// <summary>
        /// When set, newMinCap grows to just the needed count plus round's slack instead of adding
        /// proportional headroom.
        /// </summary>
        public bool AppendExact {
            get {
                return (_flags & 1 << 8) != 0;
            }
            set {
                if (value) {
                    _flags |= 1 << 8;
                } else {
                    // Clears bit 8 only and keeps every other bit of _flags.
                    _flags &= uint.MaxValue - (1u << 8);
                }
            }
        }
        /// <summary>
        /// Returns the live backing array, not a copy, so it may be longer than Length and may be
        /// null. The setter adopts the given array as storage and makes all of it content, so
        /// Length becomes its full length; null empties the list and drops the storage.
        /// </summary>
        public sbyte[] Array {
            get {
                return _items;
            }
            set {
                if (value == null) {
                    _cap = 0;
                } else {
                    _cap = value.Length;
                }
                _size = _cap;
                _items = value;
            }
        }
        /// <summary>
        /// Returns the backing array itself when it is exactly full, so the caller then shares
        /// storage with the list. Otherwise a new array comes from ArrGeneral.Clone with _size as
        /// the length. A list with no capacity returns ArrGeneral.ArrayEmptySByte.
        /// </summary>
        public sbyte[] ArrayCompact {
            get {
                if (_cap == 0) {
                    return ArrGeneral.ArrayEmptySByte;
                }
                if (_size == _cap) {
                    return _items;
                }
                return ArrGeneral.Clone(_items, 0, _size, 0, _size);
            }
        }
        /// <summary>
        /// A non-empty list always yields separate storage from ArrGeneral.Clone; an empty one
        /// yields ArrGeneral.ArrayEmptySByte.
        /// </summary>
        public sbyte[] ArrayCopy {
            get {
                if (_size == 0) {
                    return ArrGeneral.ArrayEmptySByte;
                }
                return ArrGeneral.Clone(_items, 0, _size, 0, _size);
            }
            // Replaces the content with a copy of value, reusing the current array when it is
            // large enough. Null or an empty array only sets _size to 0.
            set {
                if (value == null) {
                    _size = 0;
                } else {
                    _size = value.Length;
                }
                if (_size != 0) {
                    // The old items are about to be overwritten, so a fresh array is taken without
                    // copying them. round adds sumCap on top of the sumCap added here; for
                    // example, 10 items call Calc.MultMajor(18, 16, true).
                    if (_cap < _size) {
                        _items = newArrayMin(_size + sumCap);
                    }
                    fixed (sbyte* src = value, dest = _items) {
                        Mem.General.Copy(src, dest, _size);
                    }
                }
            }
        }
        /// <summary>
        /// The setter only grows storage: a value at or below _cap is ignored, and a larger one is
        /// rounded first. For example, value 100 with _cap 16 calls setCapacity(round(100)), so the
        /// new capacity is whatever Calc.MultMajor(104, 16, true) returns. Compact is the way to
        /// shrink.
        /// </summary>
        public int Capacity {
            get {
                return _cap;
            }
            set {
                if (value > _cap) {
                    setCapacity(round(value));
                }
            }
        }
        /// <summary>
        /// Accepts 0.._cap. Raising Length exposes slots past the old length without clearing them,
        /// so they keep values written there earlier; SetLength with clean zeroes them instead.
        /// </summary>
        public int Length {
            get {
                return _size;
            }
            set {
                if (value > _cap || value < 0) {
                    throw new ArgumentOutOfRangeException("value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                }
                _size = value;
            }
        }
        /// <summary>
        /// Bounds are checked against _size, not the array length, so slots beyond Length cannot be
        /// read or written through the indexer.
        /// </summary>
        public sbyte this[int index] {
            get {
                if (_size <= index) {
                    throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
                }
                return _items[index];
            }
            set {
                if (index >= _size) {
                    throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
                }
                _items[index] = value;
            }
        }
        #endregion
        
        #region Methods - Public
        #region Append
        /// <summary>
        /// EnsureAppend guarantees one free slot first. On a list with no storage, newMinCap(1)
        /// gives sumCap slots.
        /// </summary>
        public void Append(sbyte item) {
            EnsureAppend();
            _items[_size++] = item;
        }
        /// <summary>
        /// A zero item goes to AppendBlank, which clears the block rather than filling it. A count
        /// of 0 does nothing, 1 uses the single-item path, and a negative count throws. Larger
        /// counts reserve room once, fill the block with Mem.General.Fill, and then advance _size.
        /// </summary>
        public void Append(sbyte item, int count) {
            if (item == 0) {
                AppendBlank(count);
            } else if (count > 1) {
                EnsureAppend(count);
                fixed (sbyte* items = _items) {
                    Mem.General.Fill(items + _size, count, item);
                }
                _size += count;
            } else if (count == 0) {
            } else if (count == 1) {
                Append(item);
            } else {
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
        }
        /// <summary>
        /// Single-slot form of AppendBlank; the slot is set to 0 explicitly because storage past
        /// _size can hold earlier values.
        /// </summary>
        public void AppendBlank() {
            EnsureAppend();
            _items[_size++] = 0;
        }
        /// <summary>
        /// Reserves room once, zeroes count new slots with Mem.General.Clean, then advances _size.
        /// The zeroing matters because the region past _size can hold leftovers from content
        /// removed by Clear or RemoveRange.
        /// </summary>
        public void AppendBlank(int count) {
            if (count > 1) {
                EnsureAppend(count);
                fixed (sbyte* items = _items) {
                    Mem.General.Clean(items + _size, count);
                }
                _size += count;
            } else if (count == 0) {
            } else if (count == 1) {
                AppendBlank();
            } else {
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
        }
        /// <summary>
        /// Each array form pins the source and hands off to the pointer overload, which does the
        /// growth and the copy. An empty array returns before pinning.
        /// </summary>
        public void Append(sbyte[] arr) {
            int lenr = arr.Length;
            if (lenr != 0) {
                fixed (sbyte* pr = arr) {
                    Append(pr, lenr);
                }
            }
        }
        /// <summary>
        /// count is checked only against arr.Length. A negative count passes here and is rejected
        /// by the pointer overload.
        /// </summary>
        public void Append(sbyte[] arr, int count) {
            if (arr.Length < count) {
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (sbyte* pr = arr) {
                    Append(pr, count);
                }
            }
        }
        /// <summary>
        /// A negative count can pass this range check when arrIndex + count still falls within arr;
        /// the pointer overload then rejects it.
        /// </summary>
        public void Append(sbyte[] arr, int arrIndex, int count) {
            if (arrIndex < 0 || arr.Length < arrIndex + count) {
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (sbyte* pr = arr) {
                    Append(pr + arrIndex, count);
                }
            }
        }
        /// <summary>
        /// Copies count items from arr onto the end after a single EnsureAppend; arr must point to
        /// count readable items. _items is pinned only after EnsureAppend, because growth may
        /// replace the array and the copy has to land in the new one.
        /// </summary>
        public void Append(sbyte* arr, int count) {
            if (count > 1) {
                EnsureAppend(count);
                fixed (sbyte* items = _items) {
                    Mem.General.Copy(arr, items + _size, count);
                }
                _size += count;
            } else if (count == 0) {
            } else if (count == 1) {
                Append(*arr);
            } else {
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
        }
        #endregion

        /// <summary>
        /// Resets only the count. Storage and the old values stay, so capacity is reused, and later
        /// growth of Length through Length or SetLengthToCapacity can expose the old values.
        /// </summary>
        public void Clear() {
            _size = 0;
        }
        /// <summary>
        /// Drops the backing array entirely, so the next append starts from newMinCap's empty case.
        /// </summary>
        public void ClearCompact() {
            _size = 0;
            _cap = 0;
            _items = null;
        }
        /// <summary>
        /// Shrinks storage to exactly _size items by copying them into a new array. An empty list
        /// releases its array and sets _cap to 0. Nothing happens when the array is already full.
        /// </summary>
        public void Compact() {
            if (_size != _cap) {
                if (_size != 0) {
                    sbyte[] arr = new sbyte[_size];
                    fixed (sbyte* src = _items, dest = arr) {
                        Mem.General.Copy(src, dest, _size);
                    }
                    _items = arr;
                } else {
                    _items = null;
                }
                _cap = _size;
            }
        }
        /// <summary>
        /// Writes all _size items to arr with Mem.General.Move. A raw pointer carries no length, so
        /// the caller must supply room for Length items.
        /// </summary>
        public void CopyTo(sbyte* arr) {
            if (_size != 0) {
                fixed (sbyte* src = _items) {
                    Mem.General.Move(src, arr, _size);
                }
            }
        }
        /// <summary>
        /// Copies the tail from startIndex to the end into the front of arr. startIndex equal to
        /// _size copies nothing.
        /// </summary>
        public void CopyTo(sbyte* arr, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (_size != startIndex) {
                fixed (sbyte* src = _items) {
                    Mem.General.Move(src + startIndex, arr, _size - startIndex);
                }
            }
        }
        /// <summary>
        /// Copies count items starting at startIndex. startIndex equal to _size forces count to 0
        /// through the range check, so the copy is skipped.
        /// </summary>
        public void CopyTo(sbyte* arr, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (_size != startIndex) {
                fixed (sbyte* src = _items) {
                    Mem.General.Move(src + startIndex, arr, count);
                }
            }
        }
        /// <summary>
        /// The destination must hold at least _size items. This is checked only when the list is
        /// non-empty, so an empty list returns without looking at arr.
        /// </summary>
        public void CopyTo(sbyte[] arr) {
            if (_size != 0) {
                if (arr.Length < _size) {
                    throw new ArgumentOutOfRangeException("arr", arr.Length, Errors.ARRAY_SMALL_DEST);
                }
                fixed (sbyte* src = _items, dest = arr) {
                    Mem.General.Copy(src, dest, _size);
                }
            }
        }
        /// <summary>
        /// count is the tail length, and the tail goes to the start of arr, not to startIndex. For
        /// example, _size 10 with startIndex 4 copies items 4..9 into arr[0..5].
        /// </summary>
        public void CopyTo(sbyte[] arr, int startIndex) {
            int count = _size - startIndex;
            if (startIndex > _size || startIndex < 0 || count > arr.Length) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (sbyte* src = _items, dest = arr) {
                    Mem.General.Copy(src + startIndex, dest, count);
                }
            }
        }
        /// <summary>
        /// Copies count items from startIndex into the front of arr, which must hold at least count
        /// items.
        /// </summary>
        public void CopyTo(sbyte[] arr, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0 || count > arr.Length) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (sbyte* src = _items, dest = arr) {
                    Mem.General.Copy(src + startIndex, dest, count);
                }
            }
        }
        /// <summary>
        /// Grows only when the array is full, using the single-item growth step; _size is left
        /// unchanged for the caller to advance.
        /// </summary>
        public void EnsureAppend() {
            if (_size == _cap) {
                setCapacity(newMinCap(1));
            }
        }
        /// <summary>
        /// Grows when items more would pass _cap, sizing with newMinCap(items) so the whole batch
        /// fits in one reallocation.
        /// </summary>
        public void EnsureAppend(int items) {
            if (items + _size > _cap) {
                setCapacity(newMinCap(items));
            }
        }
        /// <summary>
        /// Same as ArrayCopy, so an empty list yields the shared ArrGeneral.ArrayEmptySByte.
        /// </summary>
        public sbyte[] GetCopy() {
            return ArrayCopy;
        }
        /// <summary>
        /// Unlike ArrayCopy, a zero count yields a new zero-length array rather than the shared
        /// one.
        /// </summary>
        public sbyte[] GetCopy(int count) {
            if (_size < count || count < 0) {
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            sbyte[] arr = new sbyte[count];
            if (count != 0) {
                fixed (sbyte* src = _items, dest = arr) {
                    Mem.General.Copy(src, dest, count);
                }
            }
            return arr;
        }
        /// <summary>
        /// The test _size - startIndex &lt; count also rejects a startIndex past _size for any
        /// non-negative count, since the left side then goes negative.
        /// </summary>
        public sbyte[] GetCopy(int startIndex, int count) {
            if (_size - startIndex < count || count < 0 || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            sbyte[] arr = new sbyte[count];
            if (count != 0) {
                fixed (sbyte* src = _items, dest = arr) {
                    Mem.General.Copy(src + startIndex, dest, count);
                }
            }
            return arr;
        }
        /// <summary>
        /// A range that reaches the end only shortens _size. Otherwise Mem.General.Cut closes the
        /// gap over _size items and _size drops by count; for example, _size 10 with RemoveRange(7,
        /// 3) sets _size to 7 with no copy. A count of 1 uses RemoveAt, a count of 0 does nothing
        /// even with an invalid startIndex, and a negative count throws.
        /// </summary>
        public void RemoveRange(int startIndex, int count) {
            if (count > 1) {
                int len = startIndex + count;
                if (startIndex < 0 || len > _size) {
                    throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                }
                if (len == _size) {
                    _size = startIndex;
                } else {
                    fixed (sbyte* items = _items) {
                        Mem.General.Cut(items, _size, startIndex, count, false);
                    }
                    _size -= count;
                }
            } else if (count == 1) {
                RemoveAt(startIndex);
            } else if (count != 0) {
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
        }
        /// <summary>
        /// Reserve opens one slot at index, growing if needed, and the item is written there. index
        /// may equal Length, which appends.
        /// </summary>
        public void Insert(int index, sbyte item) {
            Reserve(index);
            _items[index] = item;
        }
        /// <summary>
        /// Reserve opens count slots first, so Set's range check against the new _size accepts
        /// them. Set then fills them, routing a zero item to SetBlank.
        /// </summary>
        public void Insert(int startIndex, sbyte item, int count) {
            Reserve(startIndex, count);
            Set(startIndex, item, count);
        }
        /// <summary>
        /// Reserve may leave a stale value in the opened slot, so it is set to 0 explicitly.
        /// </summary>
        public void InsertBlank(int index) {
            Reserve(index);
            _items[index] = 0;
        }
        /// <summary>
        /// Opens count slots with Reserve and zeroes them with SetBlank.
        /// </summary>
        public void InsertBlank(int startIndex, int count) {
            Reserve(startIndex, count);
            SetBlank(startIndex, count);
        }
        #region Insert
        /// <summary>
        /// The array forms pin and hand off to the pointer Insert. Reserve does the bounds checks
        /// there, so startIndex is validated only when there is something to insert.
        /// </summary>
        public void Insert(int startIndex, sbyte[] arr) {
            int lenr = arr.Length;
            if (lenr != 0) {
                fixed (sbyte* pr = arr) {
                    Insert(startIndex, pr, lenr);
                }
            }
        }
        /// <summary>
        /// count is checked against arr.Length before pinning; Reserve rejects a negative count
        /// later.
        /// </summary>
        public void Insert(int startIndex, sbyte[] arr, int count) {
            if (arr.Length < count) {
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (sbyte* pr = arr) {
                    Insert(startIndex, pr, count);
                }
            }
        }
        /// <summary>
        /// Inserts count items taken from arr at arrIndex, after checking that window against arr.
        /// </summary>
        public void Insert(int startIndex, sbyte[] arr, int arrIndex, int count) {
            if (arrIndex < 0 || arr.Length < arrIndex + count) {
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (sbyte* pr = arr) {
                    Insert(startIndex, pr + arrIndex, count);
                }
            }
        }
        /// <summary>
        /// Opens count slots with Reserve, then copies from arr with Set. Set pins _items afresh,
        /// so the copy lands in the storage Reserve leaves behind. arr should point outside this
        /// list's storage, because Reserve shifts items before Set reads arr.
        /// </summary>
        public void Insert(int startIndex, sbyte* arr, int count) {
            Reserve(startIndex, count);
            Set(startIndex, arr, count);
        }
        #endregion
        /// <summary>
        /// Decrements _size first. If the removed item was not the last one, the following _size -
        /// index items slide down one place. For example, _size 5 with RemoveAt(1) leaves _size 4
        /// and copies 3 items from positions 2..4 to 1..3.
        /// </summary>
        public void RemoveAt(int index) {
            if (index >= _size || index < 0) {
                throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if ((-- _size) != index) {
                fixed (sbyte* arr = _items) {
                    Mem.General.Copy(arr + index + 1, arr + index, _size - index);
                }
            }
        }
        /// <summary>
        /// Truncates at startIndex without touching storage; startIndex equal to _size changes
        /// nothing.
        /// </summary>
        public void RemoveRange(int startIndex) {
            if (startIndex < 0 || startIndex > _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            _size = startIndex;
        }
        #region ReplaceRange
        /// <summary>
        /// An empty replacement only truncates at startIndex. Otherwise the pointer form truncates
        /// and then appends.
        /// </summary>
        public void ReplaceRange(int startIndex, sbyte[] r) {
            int lenr = r.Length;
            if (lenr == 0) {
                RemoveRange(startIndex);
            } else {
                fixed (sbyte* pr = r) {
                    ReplaceRange(startIndex, pr, lenr);
                }
            }
        }
        /// <summary>
        /// An empty replacement removes count items at startIndex. Otherwise the pointer form
        /// overwrites, removes or inserts as the two lengths require.
        /// </summary>
        public void ReplaceRange(int startIndex, int count, sbyte[] r) {
            int lenr = r.Length;
            if (lenr == 0) {
                RemoveRange(startIndex, count);
                return;
            }
            fixed (sbyte* pr = r) {
                ReplaceRange(startIndex, count, pr, lenr);
            }
        }
        /// <summary>
        /// Cuts everything from startIndex on and appends lr items from pr, so the list ends with
        /// the new items. startIndex equal to _size simply appends.
        /// </summary>
        public void ReplaceRange(int startIndex, sbyte* pr, int lr) {
            if (startIndex < 0 || startIndex > _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            _size = startIndex;
            Append(pr, lr);
        }
        /// <summary>
        /// Replaces count items at startIndex with lr items from pr. When count is at least lr, the
        /// first lr items are overwritten and the surplus removed; for example, count 5 with lr 2
        /// overwrites two items and removes three at startIndex + 2. A count of 0 inserts.
        /// Otherwise Reserve opens lr - count slots after the old range and Set writes all lr items
        /// from startIndex; for example, count 2 with lr 5 reserves 3 slots at startIndex + 2.
        /// </summary>
        public void ReplaceRange(int startIndex, int count, sbyte* pr, int lr) {
            if (count >= lr) {
                Set(startIndex, pr, lr);
                if (count > lr) {
                    RemoveRange(startIndex + lr, count - lr);
                }
            } else if (count < 1) {
                if (count == 0) {
                    Insert(startIndex, pr, lr);
                } else {
                    throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                }
            } else {
                Reserve(startIndex + count, lr - count);
                Set(startIndex, pr, lr);
            }
        }
        #endregion
        /// <summary>
        /// Lists with fewer than two items are left as they are.
        /// </summary>
        public void Reverse() {
            if (_size > 1) {
                fixed (sbyte* items = _items) {
                    Mem.Sort.Reverse(items, _size);
                }
            }
        }
        /// <summary>
        /// Checks that the window lies within _size, then reverses only those count items in place.
        /// </summary>
        public void Reverse(int startIndex, int count) {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count > 1) {
                fixed (sbyte* lpItems = _items) {
                    Mem.Sort.Reverse(lpItems + startIndex, count);
                }
            }
        }
        /// <summary>
        /// Opens one slot at index and increments _size; the slot may hold a stale value, so
        /// callers write it next. At the end, this only needs EnsureAppend.
        /// </summary>
        public void Reserve(int index) {
            if (index < 0 || index > _size) {
                throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (index == _size) {
                EnsureAppend();
            } else {
                // When the array is full, newArraySum(1) storage receives the prefix and the
                // shifted suffix in one pass. Otherwise the suffix moves up one place within the
                // same array.
                if (_size == _cap) {
                    sbyte[] arr = newArraySum(1);
                    fixed (sbyte* src = _items, dest = arr) {
                        if (index != 0) {
                            Mem.General.Copy(src, dest, index);
                        }
                        Mem.General.Copy(src + index, dest + index + 1, _size - index);
                    }
                    _items = arr;
                } else {
                    fixed (sbyte* p = _items) {
                        Mem.General.Move(p + index, p + index + 1, _size - index);
                    }
                }
            }
            _size ++;
        }
        /// <summary>
        /// Multi-slot form of Reserve. At the end it only grows. Inside the list it shifts the tail
        /// up by count, copying into newArraySum(count) storage when _size + count passes _cap. A
        /// count of 0 returns without checking startIndex, 1 uses the single-slot form, and a
        /// negative count throws.
        /// </summary>
        public void Reserve(int startIndex, int count) {
            if (count != 0) {
                if (count > 1) {
                    if (startIndex < 0) {
                        throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE);
                    }
                    // Appending at the end has nothing to shift, so growing and bumping the size
                    // are enough.
                    if (startIndex == _size) {
                        EnsureAppend(count);
                        _size += count;
                    } else if (startIndex > _size) {
                        throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.SUPERIOR_ARRAY);
                    } else {
                        // For example, _size 10, startIndex 4 and count 3 move items 4..9 to 7..12
                        // and set _size to 13.
                        int len = _size + count;
                        if (len > _cap) {
                            sbyte[] arr = newArraySum(count);
                            fixed (sbyte* src = _items, dest = arr) {
                                if (startIndex != 0) {
                                    Mem.General.Copy(src, dest, startIndex);
                                }
                                Mem.General.Copy(src + startIndex, dest + startIndex + count, _size - startIndex);
                            }
                            _items = arr;
                        } else {
                            fixed (sbyte* p = _items) {
                                Mem.General.Move(p + startIndex, p + startIndex + count, _size - startIndex);
                            }
                        }
                        _size = len;
                    }
                } else if (count == 1) {
                    Reserve(startIndex);
                } else {
                    throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE);
                }
            }
        }
        /// <summary>
        /// Relies on the indexer for the bounds check against _size.
        /// </summary>
        public void Set(int index, sbyte item) {
            this[index] = item;
        }
        /// <summary>
        /// Writes item over count existing items. A single item goes through the indexer and a zero
        /// item goes to SetBlank, both before this method's own range check. Otherwise the window
        /// must lie within _size.
        /// </summary>
        public void Set(int startIndex, sbyte item, int count) {
            if (count == 1) {
                this[startIndex] = item;
                return;
            }
            if (item == 0) {
                SetBlank(startIndex, count);
                return;
            }
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (sbyte* items = _items) {
                    Mem.General.Fill(items + startIndex, count, item);
                }
            }
        }
        /// <summary>
        /// Relies on the indexer for the bounds check against _size.
        /// </summary>
        public void SetBlank(int index) {
            this[index] = 0;
        }
        /// <summary>
        /// Zeroes count existing items from startIndex after checking that the window lies within
        /// _size.
        /// </summary>
        public void SetBlank(int startIndex, int count) {
            if (count == 1) {
                this[startIndex] = 0;
                return;
            }
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (sbyte* items = _items) {
                    Mem.General.Clean(items + startIndex, count);
                }
            }
        }
        /// <summary>Change the number of elements of the array.</summary>
        /// <param name="count">The number of elements in array to occupy in memory.</param>
        /// <param name="exact">Should the array reallocate to occupy the exact same number of elements in memory.</param>
        /// <param name="clean">Should the new elements be cleaned in memory.</param>
        public void SetLength(int count, bool exact, bool clean) {
            // Within capacity only _size moves. Growing exposes slots between the old length and
            // count, which are zeroed only when clean is set; shrinking leaves storage as it is. A
            // negative count throws here.
            if (count <= _cap) {
                if (count > _size) {
                    if (clean) {
                        fixed (sbyte* items = _items) {
                            Mem.General.Clean(items + _size, count - _size);
                        }
                    }
                } else {
                    if (count < 0) {
                        throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                    }
                }
            } else {
                // Beyond capacity the array is replaced. With exact it holds exactly count items;
                // otherwise newArraySum sizes it for count - _size more using the growth policy.
                // Slots past the copied prefix are fresh zeros either way, so clean has no effect
                // on this path.
                sbyte[] arr;
                if (exact) {
                    arr = new sbyte[count];
                    _cap = count;
                } else {
                    arr = newArraySum(count - _size);
                }
                if (_size != 0) {
                    fixed (sbyte* src = _items, dest = arr) {
                        Mem.General.Copy(src, dest, _size);
                    }                    
                }
                _items = arr;
            }
            // Set last, so the copy above still uses the old _size.
            _size = count;
        }
        /// <summary>Change the size of elements of the array to occupy the same size in memory as its capacity.</summary>
        public void SetLengthToCapacity(bool clean) {
            // Exposes every slot up to _cap as content, zeroing the newly exposed ones when clean
            // is set. A full list is left unchanged.
            if (_size != _cap) {
                if (clean) {
                    fixed (sbyte* items = _items) {
                        Mem.General.Clean(items + _size, _cap - _size);
                    }
                }
                _size = _cap;
            }
        }
        #region Set
        /// <summary>
        /// Overwrites existing items from startIndex with the whole array. An empty array returns
        /// before any check.
        /// </summary>
        public void Set(int startIndex, sbyte[] arr) {
            int lenr = arr.Length;
            if (lenr != 0) {
                fixed (sbyte* pr = arr) {
                    Set(startIndex, pr, lenr);
                }
            }
        }
        /// <summary>
        /// Overwrites count items from startIndex with the front of arr, after checking count
        /// against arr.Length.
        /// </summary>
        public void Set(int startIndex, sbyte[] arr, int count) {
            if (arr.Length < count) {
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (sbyte* pr = arr) {
                    Set(startIndex, pr, count);
                }
            }
        }
        /// <summary>
        /// Overwrites count items from startIndex with arr[arrIndex .. arrIndex + count), after
        /// checking that source window.
        /// </summary>
        public void Set(int startIndex, sbyte[] arr, int arrIndex, int count) {
            if (arrIndex < 0 || arr.Length < arrIndex + count) {
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (sbyte* pr = arr) {
                    Set(startIndex, pr + arrIndex, count);
                }
            }
        }
        /// <summary>
        /// Copies count items from arr over the items at startIndex, which must lie within _size. A
        /// single item goes through the indexer's check instead.
        /// </summary>
        public void Set(int startIndex, sbyte* arr, int count) {
            if (count == 1) {
                this[startIndex] = *arr;
            } else if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            } else if (count != 0) {
                fixed (sbyte* items = _items) {
                    Mem.General.Copy(arr, items + startIndex, count);
                }
            }
        }
        #endregion
        /// <summary>
        /// Sorts all items in place through Mem.Sort.Ascending. Lists with fewer than two items are
        /// skipped.
        /// </summary>
        public void SortAscending() {
            if (_size > 1) {
                fixed (sbyte* items = _items) {
                    Mem.Sort.Ascending(items, _size);
                }
            }
        }
        /// <summary>
        /// Checks the window against _size, then sorts only those count items in place.
        /// </summary>
        public void SortAscending(int startIndex, int count) {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count > 1) {
                fixed (sbyte* lpItems = _items) {
                    Mem.Sort.Ascending(lpItems + startIndex, count);
                }
            }
        }
        /// <summary>
        /// Sorts all items in place through Mem.Sort.Descending. Lists with fewer than two items
        /// are skipped.
        /// </summary>
        public void SortDescending() {
            if (_size > 1) {
                fixed (sbyte* items = _items) {
                    Mem.Sort.Descending(items, _size);
                }
            }
        }
        /// <summary>
        /// Checks the window against _size, then sorts it through Mem.Sort.Descending.
        /// </summary>
        public void SortDescending(int startIndex, int count) {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count > 1) {
                fixed (sbyte* lpItems = _items) {
                    Mem.Sort.Descending(lpItems + startIndex, count);
                }
            }
        }
        /// <summary>
        /// Reorders all items in place through Mem.Sort.Randomize. Lists with fewer than two items
        /// are skipped.
        /// </summary>
        public void SortRandom() {
            if (_size > 1) {
                fixed (sbyte* items = _items) {
                    Mem.Sort.Randomize(items, _size);
                }
            }
        }
        /// <summary>
        /// Checks the window against _size, then reorders only that window through
        /// Mem.Sort.Randomize.
        /// </summary>
        public void SortRandom(int startIndex, int count) {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count > 1) {
                fixed (sbyte* lpItems = _items) {
                    Mem.Sort.Randomize(lpItems + startIndex, count);
                }
            }
        }
        #region Item - Immediate setting
        /// <summary>
        /// Writes two consecutive existing items; startIndex + 1 must be below _size. After that
        /// single range test, the pinned writes need no per-item checks.
        /// </summary>
        public void SetItems(int startIndex, sbyte item0, sbyte item1) {
            if (startIndex < 0 || startIndex + 1 >= _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            fixed (sbyte* items = _items) {
                items[startIndex] = item0;
                items[startIndex + 1] = item1;
            }
        }
        /// <summary>
        /// Three-item form: startIndex + 2 must be below _size. For example, _size 5 accepts
        /// startIndex 0..2.
        /// </summary>
        public void SetItems(int startIndex, sbyte item0, sbyte item1, sbyte item2) {
            if (startIndex < 0 || startIndex + 2 >= _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            fixed (sbyte* items = _items) {
                items[startIndex] = item0;
                items[startIndex + 1] = item1;
                items[startIndex + 2] = item2;
            }
        }
        /// <summary>
        /// Four-item form: startIndex + 3 must be below _size.
        /// </summary>
        public void SetItems(int startIndex, sbyte item0, sbyte item1, sbyte item2, sbyte item3) {
            if (startIndex < 0 || startIndex + 3 >= _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            fixed (sbyte* items = _items) {
                items[startIndex] = item0;
                items[startIndex + 1] = item1;
                items[startIndex + 2] = item2;
                items[startIndex + 3] = item3;
            }
        }
        #endregion
        #region Insert items
        /// <summary>
        /// Reserve opens two slots at startIndex, validating it and growing as needed, before the
        /// writes. Pinning must come after Reserve, because Reserve can replace _items.
        /// </summary>
        public void InsertItems(int startIndex, sbyte item0, sbyte item1) {
            Reserve(startIndex, 2);
            fixed (sbyte* items = _items) {
                items[startIndex] = item0;
                items[startIndex + 1] = item1;
            }
        }
        /// <summary>
        /// Same as the two-item form with three slots reserved.
        /// </summary>
        public void InsertItems(int startIndex, sbyte item0, sbyte item1, sbyte item2) {
            Reserve(startIndex, 3);
            fixed (sbyte* items = _items) {
                items[startIndex] = item0;
                items[startIndex + 1] = item1;
                items[startIndex + 2] = item2;
            }
        }
        /// <summary>
        /// Same as the two-item form with four slots reserved.
        /// </summary>
        public void InsertItems(int startIndex, sbyte item0, sbyte item1, sbyte item2, sbyte item3) {
            Reserve(startIndex, 4);
            fixed (sbyte* items = _items) {
                items[startIndex] = item0;
                items[startIndex + 1] = item1;
                items[startIndex + 2] = item2;
                items[startIndex + 3] = item3;
            }
        }
        #endregion
        #region Append items
        /// <summary>
        /// EnsureAppend(2) makes room before _items is pinned, and _size moves only after both
        /// writes.
        /// </summary>
        public void AppendItems(sbyte item0, sbyte item1) {
            EnsureAppend(2);
            fixed (sbyte* items = _items) {
                items[_size] = item0;
                items[_size + 1] = item1;
                _size += 2;
            }
        }
        /// <summary>
        /// Three-item append; room is ensured once before the writes.
        /// </summary>
        public void AppendItems(sbyte item0, sbyte item1, sbyte item2) {
            EnsureAppend(3);
            fixed (sbyte* items = _items) {
                items[_size] = item0;
                items[_size + 1] = item1;
                items[_size + 2] = item2;
                _size += 3;
            }
        }
        /// <summary>
        /// Four-item append; room is ensured once before the writes.
        /// </summary>
        public void AppendItems(sbyte item0, sbyte item1, sbyte item2, sbyte item3) {
            EnsureAppend(4);
            fixed (sbyte* items = _items) {
                items[_size] = item0;
                items[_size + 1] = item1;
                items[_size + 2] = item2;
                items[_size + 3] = item3;
                _size += 4;
            }
        }
        #endregion
        #region Compare and Contains - BinarySearch
        /// <summary>
        /// Binary search needs sorted items. With first set and a match at a positive index, it
        /// walks back over equal neighbours to the lowest index holding item; for example, in
        /// 1,3,3,3,5 a hit at index 2 or 3 walks back to 1. A result of 0 or below is returned
        /// unchanged. An empty list returns -1 without searching.
        /// </summary>
        public int BinarySearch(sbyte item, bool first) {
            if (_size == 0) {
                return -1;
            }
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.BinarySearch(arr, _size, item);
                if (first && res > 0) {
                    do {
                        if (arr[res - 1] != item) {
                            break;
                        }
                        res --;
                    } while (res != 0);
                }
                return res;
            }
        }
        #region CompareTo
        /// <summary>
        /// Orders lexicographically. A null argument sorts before this list, and an empty side
        /// sorts before a non-empty one. Over the common prefix the first differing item decides;
        /// if none differs, res holds the length fallback, so the shorter list sorts first. For
        /// example, 1,2,3 against 1,2 compares two items, finds no difference and returns 1.
        /// </summary>
        public int CompareTo(SBytes col2) {
            if (ReferenceEquals(this, col2)) {
                return 0;
            }
            if (col2 == null) {
                return 1;
            }
            if (col2._size == 0) {
                if (_size == 0) {
                    return 0;
                }
                return 1;
            }
            if (_size == 0) {
                return -1;
            }
            int len;
            int res;
            if (col2._size > _size) {
                len = _size;
                res = -1;
            } else {
                if (col2._size == _size) {
                    len = _size;
                    res = 0;
                } else {
                    len = col2._size;
                    res = 1;
                }
            }
            fixed (sbyte* items = _items, items2 = col2._items) {
                // -1 from Mem.Comp.Compare is treated as no difference across len items. Any other
                // value is treated as the index of the first differing pair, which is then
                // compared by value.
                len = Mem.Comp.Compare(items, items2, len);
                if (len == -1) return res;
                return items[len] < items2[len] ? -1 : 1;
            }
        }
        /// <summary>
        /// Same ordering against a plain array, with a null array sorting before this list.
        /// col2Size is reused as the compared length.
        /// </summary>
        public int CompareTo(sbyte[] array2) {
            if (array2 == null) return 1;
            int col2Size = array2.Length;
            if (col2Size == 0) {
                if (_size == 0) return 0;
                return 1;
            }
            if (_size == 0) return -1;
            int res;
            if (col2Size > _size) {
                col2Size = _size;
                res = -1;
            } else {
                if (col2Size == _size) {
                    col2Size = _size;
                    res = 0;
                } else {
                    res = 1;
                }
            }
            fixed (sbyte* items = _items, items2 = array2) {
                col2Size = Mem.Comp.Compare(items, items2, col2Size);
                if (col2Size == -1) return res;
                return items[col2Size] < items2[col2Size] ? -1 : 1;
            }
        }
        /// <summary>
        /// Compares this list's tail from startIndex with array2's tail from arrIndex under the
        /// same ordering; a start at or past either end counts as an empty tail. For example, _size
        /// 6 with startIndex 2, against an array2 of 5 with arrIndex 3, compares 2 items and falls
        /// back to 1 because this tail holds 4.
        /// </summary>
        public int CompareTo(sbyte[] array2, int startIndex, int arrIndex) {
            if (startIndex < 0 || arrIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);
            }
            int lenr = array2.Length;
            if (arrIndex >= lenr) {
                if (startIndex >= _size) {
                    return 0;
                }
                return 1;
            }
            if (startIndex >= _size) {
                return -1;
            }
            int count = _size - startIndex;
            int del;
            int res;
            if (count < (del = lenr - arrIndex)) {
                res = -1;
            } else if (count == del) {
                res = 0;
            } else {
                res = 1;
                count = del;
            }
            fixed (sbyte* thisItems = _items)
            fixed (sbyte* itemsR = array2) {
                count = Mem.Comp.Compare(thisItems + startIndex, itemsR + arrIndex, count);
                if (count == -1) return res;
                return thisItems[startIndex + count] < itemsR[arrIndex + count] ? -1 : 1;
            }
        }
        /// <summary>
        /// Compares at most count items from each side. If both remaining tails reach count, a full
        /// match returns 0; otherwise the shorter remaining side sorts first. For example, count 5
        /// with a tail of 3 here and 8 in array2 compares three items, and a full match returns -1.
        /// A count of 0 returns 0 before any bounds check on array2.
        /// </summary>
        public int CompareTo(sbyte[] array2, int startIndex, int arrIndex, int count) {
            if (startIndex < 0 || arrIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);
            }
            if (count < 1) {
                if (count == 0) return 0;
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            int col2Size = array2.Length;
            if (arrIndex >= col2Size) {
                if (startIndex >= _size) return 0;
                return 1;
            }
            if (startIndex >= _size) return -1;
            col2Size -= arrIndex;
            int col1Size = _size - startIndex;
            int res;
            if (col1Size < count) {
                if (col2Size < count) {
                    if (col1Size < col2Size) {
                        count = col1Size;
                        res = -1;
                    } else {
                        if (col1Size == col2Size) {
                            count = col1Size;
                            res = 0;
                        } else {
                            count = col2Size;
                            res = 1;
                        }
                    }
                } else {
                    count = col1Size;
                    res = -1;
                }
            } else {
                if (col2Size < count) {
                    count = col2Size;
                    res = 1;
                } else {
                    res = 0;
                }
            }
            fixed (sbyte* thisItems = _items)
            fixed (sbyte* itemsR = array2) {
                count = Mem.Comp.Compare(thisItems + startIndex, itemsR + arrIndex, count);
                if (count == -1) return res;
                return thisItems[startIndex + count] < itemsR[arrIndex + count] ? -1 : 1;
            }
        }
        /// <summary>
        /// Compares up to count items of this list from startIndex with p2, which must hold count
        /// readable items. p2 has no known length, so only this side can run short, which gives -1
        /// on a matching prefix. A startIndex at or past _size returns -1 outright.
        /// </summary>
        public int CompareTo(sbyte* p2, int startIndex, int count) {
            if (startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            }
            if (count < 1) {
                if (count == 0) return 0;
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (startIndex >= _size) return -1;
            int del = _size - startIndex;
            int res;
            if (del < count) {
                count = del;
                res = -1;
            } else {
                res = 0;
            }
            fixed (sbyte* thisItems = _items) {
                count = Mem.Comp.Compare(thisItems + startIndex, p2, count);
                if (count == -1) return res;
                return thisItems[startIndex + count] < p2[count] ? -1 : 1;
            }
        }
        #endregion
        #region Contains
        /// <summary>
        /// Both directions answer the same question; last only chooses a backward
        /// Mem.Comp.LastIndexOf scan over Mem.Comp.Exist.
        /// </summary>
        public bool Contains(sbyte item, bool last) {
            if (_size == 0) return false;
            fixed (sbyte* items = _items) {
                return last ? Mem.Comp.LastIndexOf(items, _size, item) != -1 :
                    Mem.Comp.Exist(items, _size, item);
            }
        }
        /// <summary>
        /// Counts matches from startIndex to the end; startIndex equal to _size returns 0 without a
        /// scan.
        /// </summary>
        public int CountOf(sbyte item, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (_size == startIndex) return 0;
            fixed (sbyte* items = _items) {
                return Mem.Comp.Count(items + startIndex, _size - startIndex, item);
            }
        }
        /// <summary>
        /// Counts matches among the count items from startIndex, after checking that window against
        /// _size.
        /// </summary>
        public int CountOf(sbyte item, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0) return 0;
            fixed (sbyte* arr = _items) {
                return Mem.Comp.Count(arr + startIndex, count, item);
            }
        }
        /// <summary>
        /// Counts items equal to any value in items across the tail from startIndex. An empty value
        /// set or an empty tail returns 0.
        /// </summary>
        public int CountOfAny(int startIndex, sbyte[] items) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || startIndex == _size) return 0;
            fixed (sbyte* arr = _items, itarr = items) {
                return Mem.Comp.CountAny(arr + startIndex, _size - startIndex, itarr, itlen, false);
            }
        }
        /// <summary>
        /// Window form of CountOfAny; returns 0 for an empty value set or a zero count.
        /// </summary>
        public int CountOfAny(int startIndex, int count, sbyte[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || count == 0) return 0;
            fixed (sbyte* arr = _items, itarr = items) {
                return Mem.Comp.CountAny(arr + startIndex, count, itarr, itlen, false);
            }
        }
        /// <summary>
        /// Pointer form: lf values are read from pf, and an lf below 1 counts nothing.
        /// </summary>
        public int CountOfAny(int startIndex, sbyte* pf, int lf) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || startIndex == _size) return 0;
            fixed (sbyte* arr = _items) {
                return Mem.Comp.CountAny(arr + startIndex, _size - startIndex, pf, lf, false);
            }
        }
        /// <summary>
        /// Pointer window form; an lf below 1 or a zero count returns 0.
        /// </summary>
        public int CountOfAny(int startIndex, int count, sbyte* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || count == 0) return 0;
            fixed (sbyte* arr = _items) {
                return Mem.Comp.CountAny(arr + startIndex, count, pf, lf, false);
            }
        }
        #endregion
        #region Equals
        /// <summary>
        /// The lengths must match. More than one item goes to Mem.Comp.Equal, a single item is
        /// compared directly, and two empty lists are equal. The same instance is equal without a
        /// scan.
        /// </summary>
        public bool Equals(SBytes col2) {
            if (ReferenceEquals(this, col2)) return true;
            if (col2 == null || _size != col2._size) return false;
            if (_size > 1) {
                fixed (sbyte* items = _items, items2 = col2._items) {
                    return Mem.Comp.Equal(items, items2, _size);
                }
            }
            if (_size == 0 || _items[0] == col2._items[0]) return true;
            return false;
        }
        /// <summary>
        /// Returns true when array2 matches this list's leading items, so a shorter array forming a
        /// prefix also counts as equal, and StartsWith calls this directly. An empty array always
        /// matches, and an array longer than _size never does.
        /// </summary>
        public bool Equals(sbyte[] array2) {
            int lenr = array2.Length;
            if (lenr > 1) {
                if (lenr > _size) {
                    return false;
                }
                fixed (sbyte* items = _items, items2 = array2) {
                    return Mem.Comp.Equal(items, items2, lenr);
                }
            }
            if (lenr == 0 || _size != 0 && array2[0] == _items[0]) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Prefix test anchored at startIndex: true when array2 matches the items from startIndex
        /// on, false when it would run past _size.
        /// </summary>
        public bool Equals(sbyte[] array2, int startIndex) {
            if (startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            }
            int lenr = array2.Length;
            if (lenr > 1) {
                if (startIndex + lenr > _size) {
                    return false;
                }
                fixed (sbyte* items = _items, items2 = array2) {
                    return Mem.Comp.Equal(items + startIndex, items2, lenr);
                }
            }
            if (lenr == 0 || (_size > startIndex && array2[0] == _items[startIndex])) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Prefix test against count items at p2. A count beyond _size gives false, 0 gives true,
        /// and a negative count throws.
        /// </summary>
        public bool Equals(sbyte* p2, int count) {
            if (count > 1) {
                if (count > _size) {
                    return false;
                }
                fixed (sbyte* items = _items) {
                    return Mem.Comp.Equal(items, p2, count);
                }
            }
            if (count == 1) {
                if (_size != 0 && _items[0] == *p2) {
                    return true;
                }
                return false;
            }
            if (count == 0) {
                return true;
            }
            throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
        }
        /// <summary>
        /// Same prefix test anchored at startIndex, which must be non-negative.
        /// </summary>
        public bool Equals(sbyte* p2, int startIndex, int count) {
            if (startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            }
            if (count > 1) {
                if (startIndex + count > _size) {
                    return false;
                }
                fixed (sbyte* items = _items) {
                    return Mem.Comp.Equal(items + startIndex, p2, count);
                }
            }
            if (count == 1) {
                if (_size > startIndex && _items[startIndex] == *p2) {
                    return true;
                }
                return false;
            }
            if (count == 0) {
                return true;
            }
            throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
        }
        #endregion
        #region IndexOf
        /// <summary>
        /// Searches the tail from startIndex and adds startIndex to the window-relative match to
        /// get a list index. For example, startIndex 5 with a match 2 into the window returns 7.
        /// </summary>
        public int IndexOf(sbyte item, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (startIndex == _size) return -1;
            int res;
            fixed (sbyte* arr = _items) {
                res = Mem.Comp.IndexOf(arr + startIndex, _size - startIndex, item);
            }
            if (res != -1) {
                return res + startIndex;
            }
            return -1;
        }
        /// <summary>
        /// Window form; the window-relative match is shifted back by startIndex, and a zero count
        /// returns -1.
        /// </summary>
        public int IndexOf(sbyte item, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0) return -1;
            int res;
            fixed (sbyte* arr = _items) {
                res = Mem.Comp.IndexOf(arr + startIndex, count, item);
            }
            if (res != -1) {
                return res + startIndex;
            }
            return -1;
        }
        /// <summary>
        /// Finds the first item equal to any value in items, searching from startIndex and
        /// returning a list index.
        /// </summary>
        public int IndexOfAny(int startIndex, sbyte[] items) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || startIndex == _size) return -1;
            int res;
            fixed (sbyte* arr = _items, itarr = items) {
                res = Mem.Comp.IndexOfAny(arr + startIndex, _size - startIndex, itarr, itlen, false);
            }
            if (res != -1) {
                return res + startIndex;
            }
            return -1;
        }
        /// <summary>
        /// Window form of IndexOfAny, with results shifted back by startIndex.
        /// </summary>
        public int IndexOfAny(int startIndex, int count, sbyte[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || count == 0) return -1;
            int res;
            fixed (sbyte* arr = _items, itarr = items) {
                res = Mem.Comp.IndexOfAny(arr + startIndex, count, itarr, itlen, false);
            }
            if (res != -1) {
                return res + startIndex;
            }
            return -1;
        }
        /// <summary>
        /// Pointer form; an lf below 1 finds nothing.
        /// </summary>
        public int IndexOfAny(int startIndex, sbyte* pf, int lf) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || startIndex == _size) return -1;
            int res;
            fixed (sbyte* arr = _items) {
                res = Mem.Comp.IndexOfAny(arr + startIndex, _size - startIndex, pf, lf, false);
            }
            if (res != -1) {
                return res + startIndex;
            }
            return -1;
        }
        /// <summary>
        /// Pointer window form; an lf below 1 or a zero count returns -1.
        /// </summary>
        public int IndexOfAny(int startIndex, int count, sbyte* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || count == 0) return -1;
            int res;
            fixed (sbyte* arr = _items) {
                res = Mem.Comp.IndexOfAny(arr + startIndex, count, pf, lf, false);
            }
            if (res != -1) {
                return res + startIndex;
            }
            return -1;
        }
        #endregion
        #region LastIndexOf
        /// <summary>
        /// Searches backward within the tail from startIndex. startIndex is the window's lower
        /// bound, not where the search begins, and the result is shifted back to a list index.
        /// </summary>
        public int LastIndexOf(sbyte item, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (startIndex == _size) return -1;
            int res;
            fixed (sbyte* arr = _items) {
                res = Mem.Comp.LastIndexOf(arr + startIndex, _size - startIndex, item);
            }
            if (res != -1) {
                return res + startIndex;
            }
            return -1;
        }
        /// <summary>
        /// The window is startIndex .. startIndex + count, and the last match inside it is returned
        /// as a list index.
        /// </summary>
        public int LastIndexOf(sbyte item, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0) return -1;
            int res;
            fixed (sbyte* arr = _items) {
                res = Mem.Comp.LastIndexOf(arr + startIndex, count, item);
            }
            if (res != -1) {
                return res + startIndex;
            }
            return -1;
        }
        /// <summary>
        /// Last item equal to any value in items within the tail from startIndex.
        /// </summary>
        public int LastIndexOfAny(int startIndex, sbyte[] items) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || startIndex == _size) return -1;
            int res;
            fixed (sbyte* arr = _items, itarr = items) {
                res = Mem.Comp.LastIndexOfAny(arr + startIndex, _size - startIndex, itarr, itlen, false);
            }
            if (res != -1) {
                return res + startIndex;
            }
            return -1;
        }
        /// <summary>
        /// Window form of LastIndexOfAny.
        /// </summary>
        public int LastIndexOfAny(int startIndex, int count, sbyte[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || count == 0) return -1;
            int res;
            fixed (sbyte* arr = _items, itarr = items) {
                res = Mem.Comp.LastIndexOfAny(arr + startIndex, count, itarr, itlen, false);
            }
            if (res != -1) {
                return res + startIndex;
            }
            return -1;
        }
        /// <summary>
        /// Pointer form; an lf below 1 finds nothing.
        /// </summary>
        public int LastIndexOfAny(int startIndex, sbyte* pf, int lf) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || startIndex == _size) return -1;
            int res;
            fixed (sbyte* arr = _items) {
                res = Mem.Comp.LastIndexOfAny(arr + startIndex, _size - startIndex, pf, lf, false);
            }
            if (res != -1) {
                return res + startIndex;
            }
            return -1;
        }
        /// <summary>
        /// Pointer window form; an lf below 1 or a zero count returns -1.
        /// </summary>
        public int LastIndexOfAny(int startIndex, int count, sbyte* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || count == 0) return -1;
            int res;
            fixed (sbyte* arr = _items) {
                res = Mem.Comp.LastIndexOfAny(arr + startIndex, count, pf, lf, false);
            }
            if (res != -1) {
                return res + startIndex;
            }
            return -1;
        }
        #endregion
        #region RemoveAll
        /// <summary>
        /// Mem.Comp.Remove compacts the whole list in place and writes the new length straight into
        /// _size through the out argument. Its return value, which the other overloads subtract
        /// from _size as the number removed, is passed back.
        /// </summary>
        public int RemoveAll(sbyte item) {
            if (_size == 0) return 0;
            fixed (sbyte* arr = _items) {
                return Mem.Comp.Remove(false, arr, arr, _size, out _size, item, false);
            }
        }
        /// <summary>
        /// Compacts the tail from startIndex in place. The window runs to the end, so nothing after
        /// it needs moving and _size simply drops by the number removed; the new window length in
        /// lenr goes unused.
        /// </summary>
        public int RemoveAll(sbyte item, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (startIndex == _size) return 0;
            fixed (sbyte* arr = _items) {
                int lenr;
                sbyte* tmpdest = arr + startIndex;
                int ds = Mem.Comp.Remove(false, tmpdest, tmpdest, _size - startIndex, out lenr, item, false);
                _size -= ds;
                return ds;
            }
        }
        /// <summary>
        /// Compacts only the window. If anything was removed, the items after the window slide down
        /// to follow the lenr kept items. For example, _size 10, startIndex 2 and count 5 with two
        /// matches leave lenr 3, move items 7..9 to 5..7, and set _size to 8.
        /// </summary>
        public int RemoveAll(sbyte item, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0) return 0;
            fixed (sbyte* arr = _items) {
                int lenr;
                sbyte* tmpdest = arr + startIndex;
                int ds = Mem.Comp.Remove(false, tmpdest, tmpdest, count, out lenr, item, false);
                if (ds != 0) {
                    Mem.General.Copy(tmpdest + count, tmpdest + lenr, _size - (startIndex + count));
                    _size -= ds;
                }
                return ds;
            }
        }
        /// <summary>
        /// Like RemoveAll, but removes items equal to any value in items. An empty value set or an
        /// empty list removes nothing.
        /// </summary>
        public int RemoveAllAny(sbyte[] items) {
            int itlen = items.Length;
            if (itlen == 0 || _size == 0) return 0;
            fixed (sbyte* arr = _items, itarr = items) {
                return Mem.Comp.RemoveAny(false, arr, arr, _size, out _size, itarr, itlen, false, false);
            }
        }
        /// <summary>
        /// Tail form; the window runs to the end, so _size only drops by the removed count.
        /// </summary>
        public int RemoveAllAny(int startIndex, sbyte[] items) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || startIndex == _size) return 0;
            fixed (sbyte* arr = _items, itarr = items) {
                int lenr;
                sbyte* tmpdest = arr + startIndex;
                int ds = Mem.Comp.RemoveAny(false, tmpdest, tmpdest, _size - startIndex, out lenr, itarr, itlen, false, false);
                _size -= ds;
                return ds;
            }
        }
        /// <summary>
        /// Window form; after compacting, the items past the window are moved down to close the
        /// gap, as in RemoveAll.
        /// </summary>
        public int RemoveAllAny(int startIndex, int count, sbyte[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || count == 0) return 0;
            fixed (sbyte* arr = _items, itarr = items) {
                int lenr;
                sbyte* tmpdest = arr + startIndex;
                int ds = Mem.Comp.RemoveAny(false, tmpdest, tmpdest, count, out lenr, itarr, itlen, false, false);
                if (ds != 0) {
                    Mem.General.Copy(tmpdest + count, tmpdest + lenr, _size - (startIndex + count));
                    _size -= ds;
                }
                return ds;
            }
        }
        /// <summary>
        /// Pointer form over the whole list; _size is written through the out argument.
        /// </summary>
        public int RemoveAllAny(sbyte* pf, int lf) {
            if (lf < 1 || _size == 0) return 0;
            fixed (sbyte* arr = _items) {
                return Mem.Comp.RemoveAny(false, arr, arr, _size, out _size, pf, lf, false, false);
            }
        }
        /// <summary>
        /// Pointer tail form; an lf below 1 removes nothing.
        /// </summary>
        public int RemoveAllAny(int startIndex, sbyte* pf, int lf) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || startIndex == _size) return 0;
            fixed (sbyte* arr = _items) {
                int lenr;
                sbyte* tmpdest = arr + startIndex;
                int ds = Mem.Comp.RemoveAny(false, tmpdest, tmpdest, _size - startIndex, out lenr, pf, lf, false, false);
                _size -= ds;
                return ds;
            }
        }
        /// <summary>
        /// Pointer window form, closing the gap after the window when anything was removed.
        /// </summary>
        public int RemoveAllAny(int startIndex, int count, sbyte* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || count == 0) return 0;
            fixed (sbyte* arr = _items) {
                int lenr;
                sbyte* tmpdest = arr + startIndex;
                int ds = Mem.Comp.RemoveAny(false, tmpdest, tmpdest, count, out lenr, pf, lf, false, false);
                if (ds != 0) {
                    Mem.General.Copy(tmpdest + count, tmpdest + lenr, _size - (startIndex + count));
                    _size -= ds;
                }
                return ds;
            }
        }
        #endregion
        #region RemoveLastOf
        /// <summary>
        /// Removes the last match with RemoveAt and returns the index it had, or -1. That index now
        /// holds the item that followed it.
        /// </summary>
        public int RemoveLastOf(sbyte item) {
            if (_size == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.LastIndexOf(arr, _size, item);
                if (res != -1) {
                    RemoveAt(res);
                }
                return res;
            }
        }
        /// <summary>
        /// The window match is turned into a list index before RemoveAt, and that list index is
        /// returned.
        /// </summary>
        public int RemoveLastOf(sbyte item, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (startIndex == _size) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.LastIndexOf(arr + startIndex, _size - startIndex, item);
                if (res != -1) {
                    RemoveAt(res += startIndex);
                }
                return res;
            }
        }
        /// <summary>
        /// Window form; returns the removed item's list index, or -1 for no match or a zero count.
        /// </summary>
        public int RemoveLastOf(sbyte item, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.LastIndexOf(arr + startIndex, count, item);
                if (res != -1) {
                    RemoveAt(res += startIndex);
                }
                return res;
            }
        }
        /// <summary>
        /// Removes the last item equal to any value in items and returns its former index.
        /// </summary>
        public int RemoveLastOfAny(sbyte[] items) {
            int itlen = items.Length;
            if (itlen == 0 || _size == 0) return -1;
            fixed (sbyte* arr = _items, itarr = items) {
                int res = Mem.Comp.LastIndexOfAny(arr, _size, itarr, itlen, false);
                if (res != -1) {
                    RemoveAt(res);
                }
                return res;
            }
        }
        /// <summary>
        /// Tail form of RemoveLastOfAny, returning a list index.
        /// </summary>
        public int RemoveLastOfAny(int startIndex, sbyte[] items) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || startIndex == _size) return -1;
            fixed (sbyte* arr = _items, itarr = items) {
                int res = Mem.Comp.LastIndexOfAny(arr + startIndex, _size - startIndex, itarr, itlen, false);
                if (res != -1) {
                    RemoveAt(res += startIndex);
                }
                return res;
            }
        }
        /// <summary>
        /// Window form of RemoveLastOfAny.
        /// </summary>
        public int RemoveLastOfAny(int startIndex, int count, sbyte[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || count == 0) return -1;
            fixed (sbyte* arr = _items, itarr = items) {
                int res = Mem.Comp.LastIndexOfAny(arr + startIndex, count, itarr, itlen, false);
                if (res != -1) {
                    RemoveAt(res += startIndex);
                }
                return res;
            }
        }
        /// <summary>
        /// Pointer form; an lf below 1 or an empty list returns -1.
        /// </summary>
        public int RemoveLastOfAny(sbyte* pf, int lf) {
            if (lf < 1 || _size == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.LastIndexOfAny(arr, _size, pf, lf, false);
                if (res != -1) {
                    RemoveAt(res);
                }
                return res;
            }
        }
        /// <summary>
        /// Pointer tail form of RemoveLastOfAny.
        /// </summary>
        public int RemoveLastOfAny(int startIndex, sbyte* pf, int lf) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || startIndex == _size) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.LastIndexOfAny(arr + startIndex, _size - startIndex, pf, lf, false);
                if (res != -1) {
                    RemoveAt(res += startIndex);
                }
                return res;
            }
        }
        /// <summary>
        /// Pointer window form of RemoveLastOfAny.
        /// </summary>
        public int RemoveLastOfAny(int startIndex, int count, sbyte* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || count == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.LastIndexOfAny(arr + startIndex, count, pf, lf, false);
                if (res != -1) {
                    RemoveAt(res += startIndex);
                }
                return res;
            }
        }
        #endregion
        #region RemoveOf
        /// <summary>
        /// Removes the first match with RemoveAt and returns the index it had, or -1.
        /// </summary>
        public int RemoveOf(sbyte item) {
            if (_size == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.IndexOf(arr, _size, item);
                if (res != -1) {
                    RemoveAt(res);
                }
                return res;
            }
        }
        /// <summary>
        /// Tail form; the window match is shifted to a list index before removal.
        /// </summary>
        public int RemoveOf(sbyte item, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (startIndex == _size) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.IndexOf(arr + startIndex, _size - startIndex, item);
                if (res != -1) {
                    RemoveAt(res += startIndex);
                }
                return res;
            }
        }
        /// <summary>
        /// Window form of RemoveOf.
        /// </summary>
        public int RemoveOf(sbyte item, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.IndexOf(arr + startIndex, count, item);
                if (res != -1) {
                    RemoveAt(res += startIndex);
                }
                return res;
            }
        }
        /// <summary>
        /// Removes the first item equal to any value in items.
        /// </summary>
        public int RemoveOfAny(sbyte[] items) {
            int itlen = items.Length;
            if (itlen == 0 || _size == 0) return -1;
            fixed (sbyte* arr = _items, itarr = items) {
                int res = Mem.Comp.IndexOfAny(arr, _size, itarr, itlen, false);
                if (res != -1) {
                    RemoveAt(res);
                }
                return res;
            }
        }
        /// <summary>
        /// Tail form of RemoveOfAny, returning a list index.
        /// </summary>
        public int RemoveOfAny(int startIndex, sbyte[] items) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || startIndex == _size) return -1;
            fixed (sbyte* arr = _items, itarr = items) {
                int res = Mem.Comp.IndexOfAny(arr + startIndex, _size - startIndex, itarr, itlen, false);
                if (res != -1) {
                    RemoveAt(res += startIndex);
                }
                return res;
            }
        }
        /// <summary>
        /// Window form of RemoveOfAny.
        /// </summary>
        public int RemoveOfAny(int startIndex, int count, sbyte[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || count == 0) return -1;
            fixed (sbyte* arr = _items, itarr = items) {
                int res = Mem.Comp.IndexOfAny(arr + startIndex, count, itarr, itlen, false);
                if (res != -1) {
                    RemoveAt(res += startIndex);
                }
                return res;
            }
        }
        /// <summary>
        /// Pointer form; an lf below 1 or an empty list returns -1.
        /// </summary>
        public int RemoveOfAny(sbyte* pf, int lf) {
            if (lf < 1 || _size == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.IndexOfAny(arr, _size, pf, lf, false);
                if (res != -1) {
                    RemoveAt(res);
                }
                return res;
            }
        }
        /// <summary>
        /// Pointer tail form of RemoveOfAny.
        /// </summary>
        public int RemoveOfAny(int startIndex, sbyte* pf, int lf) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || startIndex == _size) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.IndexOfAny(arr + startIndex, _size - startIndex, pf, lf, false);
                if (res != -1) {
                    RemoveAt(res += startIndex);
                }
                return res;
            }
        }
        /// <summary>
        /// Pointer window form of RemoveOfAny.
        /// </summary>
        public int RemoveOfAny(int startIndex, int count, sbyte* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || count == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.IndexOfAny(arr + startIndex, count, pf, lf, false);
                if (res != -1) {
                    RemoveAt(res += startIndex);
                }
                return res;
            }
        }
        #endregion
        #region Replace
        #region ReplaceAll
        /// <summary>
        /// Rewrites every item equal to item as rep in place and returns the count Mem.Comp.Replace
        /// reports; the length never changes.
        /// </summary>
        public int ReplaceAll(sbyte item, sbyte rep) {
            if (_size == 0) return 0;
            fixed (sbyte* arr = _items) {
                return Mem.Comp.Replace(arr, _size, item, rep);
            }
        }
        /// <summary>
        /// Tail form; startIndex equal to _size returns 0.
        /// </summary>
        public int ReplaceAll(sbyte item, sbyte rep, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (startIndex == _size) return 0;
            fixed (sbyte* arr = _items) {
                return Mem.Comp.Replace(arr + startIndex, _size - startIndex, item, rep);
            }
        }
        /// <summary>
        /// Window form of ReplaceAll.
        /// </summary>
        public int ReplaceAll(sbyte item, sbyte rep, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0) return 0;
            fixed (sbyte* arr = _items) {
                return Mem.Comp.Replace(arr + startIndex, count, item, rep);
            }
        }
        /// <summary>
        /// Rewrites every item that equals any value in items as rep.
        /// </summary>
        public int ReplaceAllAny(sbyte rep, sbyte[] items) {
            int itlen = items.Length;
            if (itlen == 0 || _size == 0) return 0;
            fixed (sbyte* arr = _items, itarr = items) {
                return Mem.Comp.ReplaceAny(arr, _size, itarr, itlen, rep, false);
            }
        }
        /// <summary>
        /// Tail form of ReplaceAllAny.
        /// </summary>
        public int ReplaceAllAny(int startIndex, sbyte rep, sbyte[] items) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || startIndex == _size) return 0;
            fixed (sbyte* arr = _items, itarr = items) {
                return Mem.Comp.ReplaceAny(arr + startIndex, _size - startIndex, itarr, itlen, rep, false);
            }
        }
        /// <summary>
        /// Window form of ReplaceAllAny.
        /// </summary>
        public int ReplaceAllAny(int startIndex, int count, sbyte rep, sbyte[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || count == 0) return 0;
            fixed (sbyte* arr = _items, itarr = items) {
                return Mem.Comp.ReplaceAny(arr + startIndex, count, itarr, itlen, rep, false);
            }
        }
        /// <summary>
        /// Pointer form; an lf below 1 replaces nothing.
        /// </summary>
        public int ReplaceAllAny(sbyte rep, sbyte* pf, int lf) {
            if (lf < 1 || _size == 0) return 0;
            fixed (sbyte* arr = _items) {
                return Mem.Comp.ReplaceAny(arr, _size, pf, lf, rep, false);
            }
        }
        /// <summary>
        /// Pointer tail form of ReplaceAllAny.
        /// </summary>
        public int ReplaceAllAny(int startIndex, sbyte rep, sbyte* pf, int lf) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || startIndex == _size) return 0;
            fixed (sbyte* arr = _items) {
                return Mem.Comp.ReplaceAny(arr + startIndex, _size - startIndex, pf, lf, rep, false);
            }
        }
        /// <summary>
        /// Pointer window form of ReplaceAllAny.
        /// </summary>
        public int ReplaceAllAny(int startIndex, int count, sbyte rep, sbyte* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || count == 0) return 0;
            fixed (sbyte* arr = _items) {
                return Mem.Comp.ReplaceAny(arr + startIndex, count, pf, lf, rep, false);
            }
        }
        #endregion
        #region ReplaceLastOf
        /// <summary>
        /// Overwrites the last match in place through the pinned pointer and returns its index, or
        /// -1 when there is none.
        /// </summary>
        public int ReplaceLastOf(sbyte item, sbyte rep) {
            if (_size == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.LastIndexOf(arr, _size, item);
                if (res != -1) {
                    arr[res] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// res becomes a list index in the same expression that indexes arr, so the write and the
        /// returned value agree.
        /// </summary>
        public int ReplaceLastOf(sbyte item, sbyte rep, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (startIndex == _size) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.LastIndexOf(arr + startIndex, _size - startIndex, item);
                if (res != -1) {
                    arr[res += startIndex] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Window form of ReplaceLastOf.
        /// </summary>
        public int ReplaceLastOf(sbyte item, sbyte rep, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.LastIndexOf(arr + startIndex, count, item);
                if (res != -1) {
                    arr[res += startIndex] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Overwrites the last item equal to any value in items with rep.
        /// </summary>
        public int ReplaceLastOfAny(sbyte rep, sbyte[] items) {
            int itlen = items.Length;
            if (itlen == 0 || _size == 0) return -1;
            fixed (sbyte* arr = _items, itarr = items) {
                int res = Mem.Comp.LastIndexOfAny(arr, _size, itarr, itlen, false);
                if (res != -1) {
                    arr[res] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Tail form of ReplaceLastOfAny.
        /// </summary>
        public int ReplaceLastOfAny(int startIndex, sbyte rep, sbyte[] items) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || startIndex == _size) return -1;
            fixed (sbyte* arr = _items, itarr = items) {
                int res = Mem.Comp.LastIndexOfAny(arr + startIndex, _size - startIndex, itarr, itlen, false);
                if (res != -1) {
                    arr[res += startIndex] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Window form of ReplaceLastOfAny.
        /// </summary>
        public int ReplaceLastOfAny(int startIndex, int count, sbyte rep, sbyte[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || count == 0) return -1;
            fixed (sbyte* arr = _items, itarr = items) {
                int res = Mem.Comp.LastIndexOfAny(arr + startIndex, count, itarr, itlen, false);
                if (res != -1) {
                    arr[res += startIndex] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Pointer form; an lf below 1 or an empty list returns -1.
        /// </summary>
        public int ReplaceLastOfAny(sbyte rep, sbyte* pf, int lf) {
            if (lf < 1 || _size == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.LastIndexOfAny(arr, _size, pf, lf, false);
                if (res != -1) {
                    arr[res] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Pointer tail form of ReplaceLastOfAny.
        /// </summary>
        public int ReplaceLastOfAny(int startIndex, sbyte rep, sbyte* pf, int lf) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || startIndex == _size) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.LastIndexOfAny(arr + startIndex, _size - startIndex, pf, lf, false);
                if (res != -1) {
                    arr[res += startIndex] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Pointer window form of ReplaceLastOfAny.
        /// </summary>
        public int ReplaceLastOfAny(int startIndex, int count, sbyte rep, sbyte* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || count == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.LastIndexOfAny(arr + startIndex, count, pf, lf, false);
                if (res != -1) {
                    arr[res += startIndex] = rep;
                }
                return res;
            }
        }
        #endregion
        #region ReplaceOf
        /// <summary>
        /// Overwrites the first match with rep and returns its index, or -1.
        /// </summary>
        public int ReplaceOf(sbyte item, sbyte rep) {
            if (_size == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.IndexOf(arr, _size, item);
                if (res != -1) {
                    arr[res] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Tail form; the match index is shifted to a list index as it is written.
        /// </summary>
        public int ReplaceOf(sbyte item, sbyte rep, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (startIndex == _size) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.IndexOf(arr + startIndex, _size - startIndex, item);
                if (res != -1) {
                    arr[res += startIndex] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Window form of ReplaceOf.
        /// </summary>
        public int ReplaceOf(sbyte item, sbyte rep, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.IndexOf(arr + startIndex, count, item);
                if (res != -1) {
                    arr[res += startIndex] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Overwrites the first item equal to any value in items with rep.
        /// </summary>
        public int ReplaceOfAny(sbyte rep, sbyte[] items) {
            int itlen = items.Length;
            if (itlen == 0 || _size == 0) return -1;
            fixed (sbyte* arr = _items, itarr = items) {
                int res = Mem.Comp.IndexOfAny(arr, _size, itarr, itlen, false);
                if (res != -1) {
                    arr[res] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Tail form of ReplaceOfAny.
        /// </summary>
        public int ReplaceOfAny(int startIndex, sbyte rep, sbyte[] items) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || startIndex == _size) return -1;
            fixed (sbyte* arr = _items, itarr = items) {
                int res = Mem.Comp.IndexOfAny(arr + startIndex, _size - startIndex, itarr, itlen, false);
                if (res != -1) {
                    arr[res += startIndex] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Window form of ReplaceOfAny.
        /// </summary>
        public int ReplaceOfAny(int startIndex, int count, sbyte rep, sbyte[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            int itlen = items.Length;
            if (itlen == 0 || count == 0) return -1;
            fixed (sbyte* arr = _items, itarr = items) {
                int res = Mem.Comp.IndexOfAny(arr + startIndex, count, itarr, itlen, false);
                if (res != -1) {
                    arr[res += startIndex] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Pointer form; an lf below 1 or an empty list returns -1.
        /// </summary>
        public int ReplaceOfAny(sbyte rep, sbyte* pf, int lf) {
            if (lf < 1 || _size == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.IndexOfAny(arr, _size, pf, lf, false);
                if (res != -1) {
                    arr[res] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Pointer tail form of ReplaceOfAny.
        /// </summary>
        public int ReplaceOfAny(int startIndex, sbyte rep, sbyte* pf, int lf) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || startIndex == _size) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.IndexOfAny(arr + startIndex, _size - startIndex, pf, lf, false);
                if (res != -1) {
                    arr[res += startIndex] = rep;
                }
                return res;
            }
        }
        /// <summary>
        /// Pointer window form of ReplaceOfAny.
        /// </summary>
        public int ReplaceOfAny(int startIndex, int count, sbyte rep, sbyte* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (lf < 1 || count == 0) return -1;
            fixed (sbyte* arr = _items) {
                int res = Mem.Comp.IndexOfAny(arr + startIndex, count, pf, lf, false);
                if (res != -1) {
                    arr[res += startIndex] = rep;
                }
                return res;
            }
        }
        #endregion
        #endregion
        #region StartsWith - EndsWith
        /// <summary>
        /// Compares array2 with the last lenr items. A single item checks only the final element,
        /// an empty array always matches, and an array longer than _size never does.
        /// </summary>
        public bool EndsWith(sbyte[] array2) {
            int lenr = array2.Length;
            if (lenr > 1) {
                if (lenr > _size) {
                    return false;
                }
                fixed (sbyte* items = _items, items2 = array2) {
                    return Mem.Comp.Equal(items + _size - lenr, items2, lenr);
                }
            }
            if (lenr == 0 || _size != 0 && array2[0] == _items[_size - 1]) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same suffix test against count items at p2; a negative count throws.
        /// </summary>
        public bool EndsWith(sbyte* p2, int count) {
            if (count > 1) {
                if (count > _size) {
                    return false;
                }
                fixed (sbyte* items = _items) {
                    return Mem.Comp.Equal(items + _size - count, p2, count);
                }
            }
            if (count == 1) {
                if (_size != 0 && _items[_size - 1] == *p2) {
                    return true;
                }
                return false;
            }
            if (count == 0) {
                return true;
            }
            throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
        }
        /// <summary>
        /// Uses Equals, which tests array2 against this list's leading items.
        /// </summary>
        public bool StartsWith(sbyte[] array2) {
            return Equals(array2);
        }
        /// <summary>
        /// Uses the pointer Equals, a prefix test over count items.
        /// </summary>
        public bool StartsWith(sbyte* p2, int count) {
            return Equals(p2, count);
        }
        #endregion
        #endregion
        #region Streams
        /// <summary>
        /// Serializer.CalcStreamReadItems adjusts maxCount through its ref argument, with 1 passed
        /// as the item size. Room for that many items is reserved, then StreamReadItems reads
        /// straight into the free tail, and its returned count advances _size and is returned. When
        /// nothing is to be read, the stream is still closed if close is set.
        /// </summary>
        public int Append(System.IO.Stream stream, int maxCount, bool close) {
            Serializer.CalcStreamReadItems(stream, ref maxCount, 1);
            if (maxCount != 0) {
                EnsureAppend(maxCount);
                fixed (sbyte* items = _items) {
                    maxCount = Serializer.StreamReadItems(stream, close, items + _size, maxCount, 1, null, 0);
                }
                _size += maxCount;
            } else if (close) {
                stream.Close();
            }
            return maxCount;
        }
        /// <summary>
        /// Truncates at startIndex, then appends from the stream, so the list ends with the read
        /// items.
        /// </summary>
        public int ReplaceRange(int startIndex, System.IO.Stream stream, int maxLR, bool close) {
            if (startIndex < 0 || startIndex > _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            _size = startIndex;
            return Append(stream, maxLR, close);
        }
        /// <summary>
        /// A count of 0 inserts from the stream, and a range ending exactly at _size truncates and
        /// appends. Otherwise, once maxLR is adjusted and exceeds count, Reserve opens maxLR -
        /// count extra slots and the stream fills from startIndex. Slots left unfilled by a short
        /// read are removed; for example, count 3 with maxLR 8 and 5 items read opens 5 slots, then
        /// calls RemoveRange(startIndex + 5, 3).
        /// </summary>
        public int ReplaceRange(int startIndex, int count, System.IO.Stream stream, int maxLR, bool close) {
            if (count < 1) {
                if (count == 0) {
                    return Insert(startIndex, stream, maxLR, close);
                }
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            }
            int len = startIndex + count;
            if (len >= _size) {
                if (len == _size) {
                    return ReplaceRange(startIndex, stream, maxLR, close);
                }
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
            }
            Serializer.CalcStreamReadItems(stream, ref maxLR, 1);
            if (maxLR > count) {
                Reserve(startIndex + count, maxLR - count);
                fixed (sbyte* items = _items) {
                    len = Serializer.StreamReadItems(stream, close, items + startIndex, maxLR, 1, null, 0);
                }
                if (len != maxLR) {
                    RemoveRange(startIndex + len, maxLR - len);
                }
                return len;
            }
            // When the read fits within count, items are overwritten in place and the unread rest
            // of the old range is removed afterwards. For example, count 6 with 4 items read
            // removes 2 items at startIndex + 4.
            if (maxLR != 0) {
                fixed (sbyte* items = _items) {
                    maxLR = Serializer.StreamReadItems(stream, close, items + startIndex, maxLR, 1, null, 0);
                }
            } else if (close) {
                stream.Close();
            }
            if (maxLR < count) {
                RemoveRange(startIndex + maxLR, count - maxLR);
            }
            return maxLR;
        }
        #endregion
        #region Bytes
        /// <summary>
        /// Appends every item to col as raw bytes by reinterpreting the pinned storage, and returns
        /// the count written, or 0 for an empty list.
        /// </summary>
        public int BytesWrite(Bytes col) {
            int length;
            if ((length = _size) != 0) {
                fixed (sbyte* dest = _items) {
                    col.Append((byte*) dest, length);
                }
                return length;
            }
            return 0;
        }
        /// <summary>
        /// Checks the window against _size, then appends those count items to col as raw bytes.
        /// </summary>
        public int BytesWrite(Bytes col, int startIndex, int count) {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (sbyte* src = _items) {
                    col.Append((byte*) (src + startIndex), count);
                }
                return count;
            }
            return 0;
        }
        /// <summary>
        /// Reinterprets bytesCount raw bytes as signed bytes and appends them, returning the item
        /// count. A negative count throws in the pointer Append.
        /// </summary>
        public int Append(byte* bytes, int bytesCount) {
            bytesCount /= 1;
            if (bytesCount != 0) {
                Append((sbyte*) bytes, bytesCount);
                return bytesCount;
            }
            return 0;
        }
        /// <summary>
        /// Inserts bytesCount raw bytes as signed bytes at startIndex through the pointer Insert.
        /// </summary>
        public int Insert(int startIndex, byte* bytes, int bytesCount) {
            bytesCount /= 1;
            if (bytesCount != 0) {
                Insert(startIndex, (sbyte*) bytes, bytesCount);
                return bytesCount;
            }
            return 0;
        }
        /// <summary>
        /// Truncates at startIndex and appends the raw bytes as signed bytes.
        /// </summary>
        public int ReplaceRange(int startIndex, byte* bytes, int bytesCount) {
            bytesCount /= 1;
            if (bytesCount != 0) {
                ReplaceRange(startIndex, (sbyte*) bytes, bytesCount);
                return bytesCount;
            }
            return 0;
        }
        /// <summary>
        /// Replaces count items at startIndex with the raw bytes, reinterpreted as signed bytes.
        /// </summary>
        public int ReplaceRange(int startIndex, int count, byte* bytes, int bytesCount) {
            bytesCount /= 1;
            if (bytesCount != 0) {
                ReplaceRange(startIndex, count, (sbyte*) bytes, bytesCount);
                return bytesCount;
            }
            return 0;
        }
        #endregion
        #endregion
    }
}
