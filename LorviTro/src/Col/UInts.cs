/*
 * Keeps a growable list of unsigned 32-bit integers in a backing array: the first _size slots hold
 * the live values, and _cap records the array's length, which is the capacity. The append and
 * insert paths grow through EnsureAppend or Reserve. These ask newMinCap for a length, let round
 * pad it, and copy only the live values into the fresh array. Bulk copying, filling, sorting,
 * searching, comparing and stream reading go to the Mem, Comp and Serializer helpers through
 * pinned pointers, so a method that may grow the array pins it only after the growth step.
 * Shrinking only lowers _size and leaves the old values in the spare slots; operations that raise
 * _size over those slots either clear them or, like Length, expose what is there.
 */
using System;
using System.Collections.Generic;
using LorviTro;
using LorviTro.Arr;
using LorviTro.Uti;
using LorviTro.Mem;
 

namespace LorviTro.Col {
/// <summary>
/// Array of unsigned integer values
/// </summary>
public sealed partial class UInts {
    // const
    // ------------------------------------------------------------------------

    /// <summary>
    /// Default initial length of array, used in place of new arrays
    /// </summary>
    public const int
        DefaultCapacity = 4;

    /// <summary>
    /// Two spare slots that round adds before every rounding. It is also the capacity newMinCap
    /// returns, unrounded, for the first single append into an empty list, and the extra capacity
    /// the array constructors request by default.
    /// </summary>
    private const int
        sumCap          = 2;

    // fields
    // ------------------------------------------------------------------------

    int
        _size,
        _cap;

    /// <summary>
    /// Only bit 256 is read or written here; it selects the exact growth policy in newMinCap and is
    /// exposed as AppendExact.
    /// </summary>
    uint
        _flags;       // AppendExact

    /// <summary>
    /// Backing store, null until something allocates it; _size counts the live values at its front
    /// and _cap records its length, 0 when null. A constructor or the Array setter can make it the
    /// caller's own array, and writes through this list then reach that array until a growth step
    /// swaps in a new one.
    /// </summary>
    uint[]
        _items;


    // constructors
    // ------------------------------------------------------------------------


    /// <summary>
    ///  Initializes a new instance with no elements.
    /// </summary>
    public UInts() { }



    /// <summary>
    ///  Initializes a new instance with no elements.
    /// </summary>
	/// <param name="cap">[0-Capacity] Array length</param>
    public UInts(int cap) {
        // A zero cap leaves the backing array null, so nothing is allocated until the first
        // append; a negative cap reaches new uint[cap], which throws OverflowException.
        if (cap != 0) {
            _items    = new uint[cap];
            _cap      = cap;
        }
    }

    /// <summary>
    ///  Initializes a new instance without elements and sets a type of appence of items.
    /// </summary>
	/// <param name="appendExact">Append Exact</param>
    public UInts(bool appendExact) {
        // Only the growth flag is set and no array is allocated, so the first single append grows
        // from zero capacity under the exact policy: newMinCap(1) returns round(1), which asks
        // Calc.MultMajor for 3 with multiple 4.
        if (appendExact) {
            _flags    |= 256;
        }
    }


    /// <summary>
    ///  Initializes a new instance with no elements.
    /// </summary>
	/// <param name="appendExact">Append exact</param>
    /// <param name="cap">[0-Capacity] Array length</param>
    public UInts(bool appendExact, int cap) : this(cap) {
        // The chained constructor allocates cap slots first; the flag only affects later growth,
        // not this initial length.
        if (appendExact) {
            _flags    |= 256;
        }
    }

    /// <summary>
    /// Initializes a new instance of the UInts class with array
    /// </summary>
	/// <param name="cap">[0-Capacity] Array length</param>
    public UInts(int cap, int count) {
        // count must lie in 0..cap, so a negative cap always fails this test. The first count
        // slots become live and read as zero because a fresh array is zero-filled; with cap and
        // count both 0 nothing is allocated.
        if (count < 0 || count > cap) {
            throw new ArgumentOutOfRangeException("cap,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (cap != 0) {
            _items    = new uint[cap];
            _size     = count;
            _cap      = cap;
        }
    }

	/// <summary>
	/// Allocates cap zeroed slots and, when countCap is true, counts all of them as live, so Length
	/// equals cap and every value reads 0. A cap of 0 allocates nothing whatever countCap is.
	/// </summary>
	public UInts(int cap, bool countCap) {
		if (cap != 0) {
			_items    = new uint[cap];
			_cap      = cap;
			if (countCap) {
				_size = cap;
			}
		}
	}


    /// <summary>
    /// Initializes a new instance of the UInts class with array
    /// </summary>
	/// <param name="arr">Array a adicionar</param>
	/// <param name="asRef">True: -> as reference,False: -> copy</param>
    public UInts(uint[] arr, bool asRef) :
        this(arr, asRef, arr == null ? 0 : arr.Length) {}


    /// <summary>
    /// Initializes a new instance of the UInts class with array
    /// </summary>
	/// <param name="arr">Array a adicionar</param>
	/// <param name="asRef">True: -> as reference,False: -> copy</param>
    /// <param name="iLength">Length of array a se considerar</param>
    public UInts(uint[] arr, bool asRef, int iLength) {
        // Three outcomes. With asRef, the caller's array becomes the backing store when iLength
        // fits inside it. Without asRef, the first iLength items are cloned into a padded new
        // array. With iLength 0, the list is empty but may still adopt arr for its capacity. A
        // null arr with positive iLength, an iLength longer than arr under asRef, or a negative
        // iLength all fall through to the exception at the end.
        if (iLength > 0) {
            if (arr != null) {
                if (asRef) {
                    // _cap is set before the fit test; if the test fails the constructor still
                    // ends in the exception below, so the value does not matter.
                    _cap = arr.Length;
                    if (iLength <= _cap) {
                        _items    = arr;
                        _size     = iLength;
                        return;
                    }
                }
                else {
                    // Capacity for the copy is iLength plus sumCap passed to Calc.MultMajor with
                    // DefaultCapacity and false; iLength 10 asks MultMajor(12, 4, false). The
                    // clone is requested with _cap slots holding the first iLength items.
                    _cap      = Calc.MultMajor(iLength + sumCap, DefaultCapacity, false);
                    _size     = iLength;
                    _items    = ArrGeneral.Clone(arr, 0, iLength, 0, _cap);
                    return;
                }
            }
        }
        else if (iLength == 0) {
            // With iLength 0 a referenced array still becomes the backing store, so its whole
            // length serves as spare capacity while Length stays 0; without asRef the list is
            // simply empty.
            if (asRef && arr != null) {
                _items   = arr;
                _cap     = arr.Length;
            }
            return;
        }
        throw new ArgumentOutOfRangeException("iLength", iLength, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Initializes a new instance of the UInts class with array
    /// </summary>
	/// <param name="arr">[null] Array a adicionar</param>
    public UInts(uint[] arr) :
        this(arr, 0, arr == null ? 0 : arr.Length, sumCap) {}


    /// <summary>
    /// Initializes a new instance of the UInts class with array
    /// </summary>
	/// <param name="arr">[null] Array a adicionar</param>
    /// <param name="count">count</param>
    public UInts(uint[] arr, int count) : this(arr, 0, count, sumCap) {}

    /// <summary>
    /// Initializes a new instance of the UInts class with array
    /// </summary>
	/// <param name="arr">[null] Array a adicionar</param>
    /// <param name="arrIndex">arrIndex</param>
    /// <param name="count">count</param>
    public UInts(uint[] arr, int arrIndex, int count) :
        this(arr, arrIndex, count, sumCap) {}


    /// <summary>
    /// Initializes a new instance of the UInts class with array
    /// </summary>
	/// <param name="arr">[null] Array a adicionar</param>
    /// <param name="arrIndex">arrIndex</param>
    /// <param name="count">count</param>
    /// <param name="extraCap">in 4 items</param>
    public unsafe UInts(uint[] arr, int arrIndex, int count, int extraCap) {
        // Copies count items starting at arrIndex into a new array of length
        // Calc.AddIfOdd(extraCap + count) and makes them all live. A negative count, or count 0
        // with a nonzero arrIndex, ends in the exception.
        if (count > 0) {
            // The source window arrIndex..arrIndex+count-1 must lie inside arr: an 8-item arr
            // accepts arrIndex 5 with count 3 but not with count 4.
            if (arrIndex >= 0 && arrIndex + count <= arr.Length) {
                _items = new uint[_cap = Calc.AddIfOdd(extraCap + count)];
                fixed (uint* pr = arr, pd = _items) {
                    Mem.General.Copy(pr + arrIndex, pd, count);
                }
                _size = count;
                return;
            }
        }
        else if (count == 0 && arrIndex == 0) {
            // An empty source still reserves extraCap slots, which is how UInts(null) and UInts
            // with an empty array get capacity from the default sumCap; extraCap of 0 or less
            // leaves the array unallocated.
            if (extraCap > 0) { _items = new uint[_cap = Calc.AddIfOdd(extraCap)]; }
            return;
        }
        throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }



    // private utils
    // ------------------------------------------------------------------------

    private int round(int minItems) {
        // Pads a requested item count with sumCap spare slots and hands the sum to Calc.MultMajor
        // with DefaultCapacity; round(10) asks MultMajor(12, 4, true). The growth policy passes
        // every capacity through here except the first single append into an empty list.
        return Calc.MultMajor(minItems + sumCap, DefaultCapacity, true);
    }

    /// <summary>
    /// Chooses the new capacity for holding sum more items on top of _size. Outside exact mode the
    /// growth ratio shrinks as the list gets larger, so small lists double and very large ones add
    /// a few percent. Every branch hands round a value of at least _size + sum, so the caller's
    /// batch fits.
    /// </summary>
    private int newMinCap(int sum) {
        // Exact mode asks only for the needed total, e.g. _size 10 and sum 3 give round(13). This
        // trades more frequent reallocations for less unused capacity.
        if (AppendExact) {
            return round(_size + sum);
        }
        // Single-item growth ignores sum and scales _size alone: _size 100 gives round(200), _size
        // 5000 gives round(7500), _size 2000000 gives round(2250000).
        if (sum == 1) {
            // AppendByte
            if (_size == 0) { return sumCap; }
            // An empty list gets exactly sumCap slots, bypassing round; from 1 to 4096 items the
            // capacity doubles.
            if (_size <= 4096) { // * 2
                return round(_size << 1);
            }
            if (_size <= 131072) { // + 0.5
                return round(_size + (_size >> 1));
            }
            if (_size <= 1048576) { // + 0.25
                return round(_size + (_size >> 2));
            }
            if (_size <= 8388608) { // + 0.125
                return round(_size + (_size >> 3));
            }
            // Above 8388608 items the step is a sixteenth: _size 16000000 asks round(17000000).
            return round(_size + (_size >> 4)); // + (1/16)
        }
        // AppendArray
        if (_size == 0) {
            if (sum <= 4) {
                return round(sum + 4);
            }
            if (sum <= 128) { // * 2
                return round(sum << 1);
            }
            if (sum <= 4096) { // + 0.5
                return round(sum + (sum >> 1));
            }
            if (sum <= 131072) { // + 0.25
                return round(sum + (sum >> 2));
            }
            if (sum <= 1048576) { // + 0.125
                return round(sum + (sum >> 3));
            }
            return round(sum + (sum >> 4)); // + (1/16)
        }
        // Non-empty list receiving at most 4 items, or a batch smaller than itself: growth follows
        // _size. _size 50 with sum 10 gives round(100), and doubling already leaves room for the
        // batch.
        if (sum <= 4 || _size > sum) {
            if (_size <= 4096) { // * 2 or + 0.5
                // If _size is not above sum here, both are at most 4: _size 3 with sum 4 gives
                // round(3 + 1 + 4), that is round(8).
                if (_size > sum) {
                    return round(_size << 1);
                }
                return round(_size + (_size >> 1) + sum);
            }
            // Larger lists add a shrinking fraction of _size plus the batch itself: _size 10000
            // with sum 5 gives round(10000 + 2500 + 5).
            if (_size <= 131072) { // + 0.25
                return round(_size + (_size >> 2) + sum);
            }
            if (_size <= 1048576) { // + 0.125
                return round(_size + (_size >> 3) + sum);
            }
            if (_size <= 8388608) { // + (1/16)
                return round(_size + (_size >> 4) + sum);
            }
            return round(_size + (_size >> 5) + sum); // + (1/32)
        }
        // A batch above 4 items and at least as large as the list gets only a small margin beyond
        // the exact need: _size 100 with sum 300 gives round(100 + 12 + 300).
        if (_size <= 4096) {
            return round(_size + (_size >> 3) + sum); // + (1/8)
        }
        if (_size <= 131072) {
            return round(_size + (_size >> 4) + sum); // + (1/16)
        }
        if (_size <= 1048576) {
            return round(_size + (_size >> 5) + sum); // + (1/32)
        }
        // Beyond 1048576 items a large batch gets no margin beyond round's sumCap padding: _size
        // 2000000 with sum 3000000 gives round(5000000).
        return round(_size + sum); // now: + 1
    }

    /// <summary>
    /// Allocates an array of length round(minItems) and records that length in _cap as a side
    /// effect; the caller must store the result in _items and copy any live values itself.
    /// </summary>
    private uint[] newArrayMin(int minItems) {
        return new uint[_cap = round(minItems)];
    }

    /// <summary>
    /// Same as newArrayMin but sized by the growth policy for sumItems more items. _cap already
    /// holds the new length before anything is copied, so the caller must finish the copy and the
    /// _items swap right away.
    /// </summary>
    private uint[] newArraySum(int sumItems) {
        return new uint[_cap = newMinCap(sumItems)];
    }

    /// <summary>
    /// Replaces the backing array with a fresh one of exactly items slots and copies only the first
    /// _size values. Anything between _size and the old capacity is dropped, and the new tail reads
    /// as zero. The copy needs items to be at least _size.
    /// </summary>
    private unsafe void setCapacity(int items) {
        uint[] arr = new uint[items];
        // An empty list skips pinning and copying, which also covers a null _items.
        if (_size != 0) {
            fixed (uint* pd = _items, pr = arr) {
                Mem.General.Copy(pd, pr, _size);
            }
        }
        _items = arr;
        _cap   = items;
    }

    // properties
    // ------------------------------------------------------------------------

    /// <summary>
    /// Gets or sets the exact appending mode (Capacity - Length)
    /// </summary>
    public bool AppendExact {
        // Exact mode makes newMinCap request only round of the needed total instead of the
        // proportional growth steps.
        get { return (_flags & 256) != 0; }
        set {
            if (value) {  _flags |= 256;    }
            else       {  _flags &= ~256u;  }
        }
    }

    /// <summary>
    /// Gets array without copy, for read only usage and fixed Capacity and Length(Count) active properties
    /// </summary>
    public uint[] Array {
        // Returns the backing array itself. It may be null, and it may be longer than Length, with
        // spare slots holding stale or zero values. Writes through it change this list.
        get { return _items; }
        set {
            // Adopting an array makes all of it live: Length and Capacity both become its length,
            // or 0 for null, and the list shares the caller's array until it next grows.
            _cap  = value == null ? 0 : value.Length;
            _size = _cap;
            _items   = value;
        }
    }


    /// <summary>
    /// Gets a compacted array (Length = Capacity), when it's possible no copies memory
    /// </summary>
    public uint[] ArrayCompact {
        get {
            // Three cases. No capacity returns the shared empty array. A full backing array is
            // returned itself without copying, so writes through it affect this list. Otherwise a
            // new array with just the live values is built, and the backing store is left as it
            // is, unlike Compact.
            if (_cap == 0) {
                return ArrGeneral.ArrayEmptyUInt;
            }
            if (_size == _cap) {
                return _items;
            }
			return ArrGeneral.Clone(_items, 0, _size, 0, _size);
        }
    }

    /// <summary>
    /// Gets or sets copy of array element from _arr [_index,_count], always copy memory
    /// </summary>
    public unsafe uint[] ArrayCopy {
        get {
            // Always a fresh array of exactly Length values, except for an empty list, which gets
            // the shared empty array.
            if (_size != 0) {
                return ArrGeneral.Clone(_items, 0, _size, 0, _size);
            }
            return ArrGeneral.ArrayEmptyUInt;
        }
        set {
            // The given values overwrite the live region and the old ones are not kept, so after
            // growth the new array is filled only from value. A null or empty value just drops
            // Length to 0 and keeps the old array as capacity.
            _size = value == null ? 0 : value.Length;
            if (_size != 0) {
                if (_cap < _size) {
                    // The padding is applied twice here: _size + sumCap goes into newArrayMin,
                    // whose round adds sumCap again, so 10 values ask MultMajor(14, 4, true).
                    _items = newArrayMin(_size + sumCap);
                }
                fixed (uint* pr = value, pd = _items) {
                    Mem.General.Copy(pr, pd, _size);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets capacity of array, with Length smaller
    /// </summary>
    public int Capacity {
        // Capacity only grows: a value at or below the current capacity is ignored, and a larger
        // one goes through round before allocating, so Capacity reads back whatever round
        // produced.
        get { return _cap; }
        set {
            if (value > _cap) {
                setCapacity(round(value));
            }
        }
    }

    /// <summary>
    /// Gets or sets only active elements of the array, number superior or equal to zero and inferior Capacity 
    /// </summary>
    public int Length {
        get { return _size; }
        set {
            // Any length from 0 to Capacity is accepted without touching the data. Raising Length
            // exposes whatever the slots held, such as values left by Clear or RemoveRange;
            // SetLength with clean zeroes them instead.
            if (value > _cap || value < 0) {
                throw new ArgumentOutOfRangeException("value", value, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            _size = value;
        }
    }

    /// <summary>
    /// Gets or sets uint item in index position
    /// </summary>
    /// <value>The index.</value>
    public uint this[int index] {
        get {
            // Only the upper bound is tested against Length; a negative index is left to the array
            // access, which throws IndexOutOfRangeException rather than
            // ArgumentOutOfRangeException.
            if (_size <= index) {
                throw new ArgumentOutOfRangeException("index", index, Lit.Errors.SUPERIOR_ARRAY);
            }
            return _items[index];
        }
        set {
            // Same upper-bound test as the getter: only live slots can be written this way, never
            // the spare capacity.
            if (index >= _size) {
                throw new ArgumentOutOfRangeException("index", index, Lit.Errors.SUPERIOR_ARRAY);
            }
            _items[index] = value;
        }
    }

    /// <summary>
    /// Gets index for pointer 
    /// </summary>
    public unsafe int PointerIndex(void* pointer, bool allCapacity) {
        // Maps a pointer into the backing array back to an element index by taking its byte
        // distance from the pinned start and dividing by 4, the size of a uint. A pointer 20 bytes
        // past the start gives 5, and one 22 bytes past also gives 5 because the division
        // truncates. Offsets within Length are accepted, offsets from Length up to Capacity only
        // with allCapacity, anything else throws.
        if (_cap == 0) {
            throw new InvalidOperationException(Lit.Errors.ARRAY_EMPTY);
        }
        fixed (uint* pd = _items) {
            long offs = (byte*)pointer - (byte*)pd;
            offs /= 4;
            if (offs >= 0) {
                if (offs < _size) {
                    return (int)offs;
                }
                if (offs < _cap && allCapacity) {
                    return (int)offs;
                }
            }
            throw new InvalidOperationException(Lit.Errors.ARRAY_POINTER_ERROR);
        }
    }

    // ------------------------------------------------------------------------

    /// <summary>
    /// Adds an item to the array.
    /// </summary>
	/// <param name="item">item a adicionar</param>
    public void Append(uint item) {
        // Growth must come before the store because EnsureAppend may swap _items for a larger
        // array.
        EnsureAppend();
        _items[_size++] = item;
    }

    /// <summary>
    /// Adds a count item to the array.
    /// </summary>
    /// <param name="item">item</param>
    /// <param name="count">[2,LorviTro.Int32.MaxValue] count</param>
    public unsafe void Append(uint item, int count) {
        // Zero goes to AppendBlank, which clears memory rather than filling it. Other values fill
        // count new slots after one growth check; count 0 does nothing and a negative count
        // throws.
        if (item == 0) {
            AppendBlank(count);
        }
        else if (count >= 2) {
            EnsureAppend(count);
            fixed (uint* pd = _items) {
                Mem.General.Fill(pd + _size, count, item);
            }
            _size += count;
        }
        else if (count == 1) {
            Append(item);
        }
        else if (count < 0) {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }
    }


    /// <summary>
    /// Adds blank 0 item to the array.
    /// </summary>
    public void AppendBlank() {
        // The slot is written explicitly because after Clear, RemoveRange or a shrinking SetLength
        // it can still hold an old value.
        EnsureAppend();
        _items[_size++] = 0;
    }

    /// <summary>
    /// Adds blank 0 item to the array.
    /// </summary>
    /// <param name="count">count</param>
    public unsafe void AppendBlank(int count) {
        // Two or more slots grow once and are cleared in one pass; 1 takes the single-item path, 0
        // is a no-op and negatives throw.
        if (count >= 2) {
            EnsureAppend(count);
            fixed (uint* pd = _items) {
                Mem.General.Clean(pd + _size, count);
            }
            _size += count;
            return;
        }
        if (count == 1) {
            AppendBlank();
            return;
        }
        if (count < 0) {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }
    }

    /// <summary>
    /// Adds a array on the last position of array, copy memory
    /// </summary>
	/// <param name="arr">[0])array</param>
    public unsafe void Append(uint[] arr) {
        // An empty array returns before pinning; otherwise the pointer overload does the growth
        // and the copy.
        int len = arr.Length;
        if (len != 0) {
            fixed (uint* pr = arr) {
                Append(pr, len);
            }
        }
    }

    /// <summary>
    /// Adds a array on the last position of array, copy memory
    /// </summary>
	/// <param name="arr">array</param>
    /// <param name="count">[2,LorviTro.Int32.MaxValue] count</param>
    public unsafe void Append(uint[] arr, int count) {
        int len = arr.Length;
        // Only the upper limit is checked here; a negative count passes and is rejected by the
        // pointer overload.
        if (len < count) {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
        }
        if (count != 0) {
            fixed (uint* pr = arr) {
                Append(pr, count);
            }
        }
    }

    /// <summary>
    /// Adds a array on the last position of array, copy memory
    /// </summary>
	/// <param name="arr">array</param>
    /// <param name="arrIndex">[0,LorviTro.Int32.MaxValue] index</param>
    /// <param name="count">[2,LorviTro.Int32.MaxValue] count</param>
    public unsafe void Append(uint[] arr, int arrIndex, int count) {
        // The source window arrIndex..arrIndex+count must fit in arr: for a 6-item arr, arrIndex 4
        // passes with count 2 and fails with count 3. A negative count passes this test and is
        // then rejected by the pointer overload.
        if (arrIndex >= 0 && arr.Length >= arrIndex + count) {
            if (count != 0) {
                fixed (uint* pr = arr) {
                    Append(pr + arrIndex, count);
                }
            }
            return;
        }
        throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Adds a array on the last position of array, copy memory
    /// </summary>
	/// <param name="arr">array unsafe pointer</param>
    /// <param name="count">[2,LorviTro.Int32.MaxValue] count</param>
    public unsafe void Append(uint* arr, int count) {
        // The destination is pinned only after EnsureAppend, so the copy lands in the current
        // backing array; the caller must keep the source readable for count items. One item goes
        // through Append(uint), zero items do nothing.
        if (count >= 2) {
            EnsureAppend(count);
            fixed (uint* pd = _items) {
                Mem.General.Copy(arr, pd + _size, count);
            }
            _size += count;
			return;
        }
        if (count == 1) {
            Append(*arr);
            return;
        }
        if (count < 0) {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }
    }

    /// <summary>
    /// Clear the array, but keep the capacity array
    /// </summary>
    public void Clear() {
        // Only the count is reset: the array and its old values stay, so later appends reuse the
        // space and anything that re-exposes slots sees the old data.
        _size = 0;
    }

    /// <summary>
    /// Clear the array and release its capacity
    /// </summary>
    public void ClearCompact() {
        // Drops the backing array entirely; growth then restarts from zero, and a first single
        // append gets sumCap slots.
        _cap   = 0;
        _size  = 0;
        _items = null;
    }


    /// <summary>
    /// Set capacity to length of the array
    /// </summary>
    public unsafe void Compact() {
        // Shrinks capacity to exactly Length by copying the live values into a new array of that
        // size; an empty list releases its array instead. Afterwards _size equals _cap, so the
        // next append always reallocates.
        if (_size != _cap) {
            if (_size != 0) {
                uint[] arr = new uint[_size];
                fixed (uint* pd = _items, pr = arr) {
                    Mem.General.Copy(pd, pr, _size);
                }
                _items = arr;
            }
            else {
                _items = null;
            }
            _cap = _size;
        }
    }


        /// <summary>
        /// Copy memory (Length - all Length) from this to arr
        /// </summary>
        public unsafe void CopyTo(uint* arr) {
            // Writes all live values to the destination with Mem.General.Move; no size is known
            // for the pointer, so the caller must supply room for Length items.
            if (_size != 0) {
                fixed (uint* pd = _items) {
                    Mem.General.Move(pd, arr, _size);
                }
            }
        }

        /// <summary>
        /// Copy memory from this to arr
        /// </summary>
        public unsafe void CopyTo(uint* arr, int startIndex) {
            // startIndex may equal Length, which copies nothing; the values from startIndex to the
            // end land at the destination's start.
            if (startIndex >= 0 && startIndex <= _size) {
                if (_size != startIndex) {
                    fixed (uint* pd = _items) {
                        Mem.General.Move(pd + startIndex, arr, _size - startIndex);
                    }
                }
                return;
            }
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        /// <summary>
        /// Copy memory (startIndex - count) from this to arr
        /// </summary>
        public unsafe void CopyTo(uint* arr, int startIndex, int count) {
            // The window startIndex..startIndex+count must lie within Length; when startIndex
            // equals Length only count 0 passes and nothing is copied.
            if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
                if (_size != startIndex) {
                    fixed (uint* pd = _items) {
                        Mem.General.Move(pd + startIndex, arr, count);
                    }
                }
                return;
            }
            throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        /// <summary>
        /// Copy memory (Length - all Length) from this to arr
        /// </summary>
        public unsafe void CopyTo(uint[] arr) {
            // The destination length is checked only when there is something to copy, so an empty
            // list accepts any array; values are written from arr[0].
            if (_size != 0) {
                if (arr.Length < _size) {
                    throw new ArgumentOutOfRangeException("arr", arr.Length, Lit.Errors.ARRAY_SMALL_DEST);
                }
                fixed (uint* pd = _items, pr = arr) {
                    Mem.General.Copy(pd, pr, _size);
                }
            }
        }


        /// <summary>
        /// Copy memory (startIndex - all length) from this to arr
        /// </summary>
        public unsafe void CopyTo(uint[] arr, int startIndex) {
            // count is the number of values from startIndex to the end, computed before
            // validation. They are written to arr from index 0, not from startIndex: Length 10 and
            // startIndex 7 copy three values into arr[0..2].
            int count = _size - startIndex;
            if (startIndex >= 0 && startIndex <= _size && count <= arr.Length) {
                if (count != 0) {
                    fixed (uint* pd = _items, pr = arr) {
                        Mem.General.Copy(pd + startIndex, pr, count);
                    }
                }
                return;
            }
            throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        /// <summary>
        /// Copy memory (startIndex - count) from this to arr
        /// </summary>
        public unsafe void CopyTo(uint[] arr, int startIndex, int count) {
            // The source window must lie within Length and arr must hold count values; the copy
            // always starts at arr[0].
            if (startIndex >= 0 && startIndex <= _size && count >= 0 && startIndex + count <= _size && count <= arr.Length) {
                if (count != 0) {
                    fixed (uint* pd = _items, pr = arr) {
                        Mem.General.Copy(pd + startIndex, pr, count);
                    }
                }
                return;
            }
            throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

    /// <summary>
    /// Ensures that the capacity of this list is at least the specified capacity
    /// </summary>
    public void EnsureAppend() {
        // Grows only when every slot is in use; the new length comes from newMinCap(1), so a full
        // list of 100 moves to round(200).
        if (_size == _cap) {
            setCapacity(newMinCap(1));
        }
    }

    /// <summary>
    /// Ensures that the capacity of this list is at least the specified capacity
    /// </summary>
    /// <param name="items">inserted items</param>
    public void EnsureAppend(int items) {
        // Grows when the live values plus the batch would overflow the capacity: _size 6, _cap 8
        // and items 3 trigger growth while items 2 do not. A zero or negative batch never grows.
        if ((items + _size) > _cap) {
            setCapacity(newMinCap(items));
        }
    }

    /// <summary>
    /// Gets array with same values than the current array, to a new array
    /// </summary>
    public uint[] GetCopy() {
        // Same result as ArrayCopy, including the shared empty array for an empty list.
        return ArrayCopy;
    }

    /// <summary>
    /// Gets array startIndex count length, copy memory
    /// </summary>
    public unsafe uint[] GetCopy(int count) {
        // Copies the first count values. count must be between 0 and Length, and 0 gives a new
        // empty array rather than the shared one.
        if (_size >= count && count >= 0) {
            uint[] arr = new uint[count];
            if (count != 0) {
                fixed (uint* pd = _items, pr = arr) {
                    Mem.General.Copy(pd, pr, count);
                }
            }
            return arr;
        }
        throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Gets array startIndex count length, copy memory
    /// </summary>
    public unsafe uint[] GetCopy(int startIndex, int count) {
        // The test _size - startIndex >= count keeps the window startIndex..startIndex+count
        // inside Length.
        if (_size - startIndex >= count && count >= 0 && startIndex >= 0) {
            uint[] arr = new uint[count];
            if (count != 0) {
                fixed (uint* pd = _items, pr = arr) {
                    Mem.General.Copy(pd + startIndex, pr, count);
                }
            }
            return arr;
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }


    /// <summary>
    /// Removes a items to the list.
    /// </summary>
	/// <param name="startIndex">start position</param>
    /// <param name="count">count cell</param>
    public unsafe void RemoveRange(int startIndex, int count) {
        // For two or more items the range must lie within Length. A range reaching the end just
        // lowers the count, and any other range has the tail closed over it by Mem.General.Cut.
        // One item goes through RemoveAt, 0 does nothing even for an out-of-range startIndex, and
        // negatives throw.
        if (count >= 2) {
            int pos = startIndex + count;
            if (startIndex >= 0 && pos <= _size) {
                // Length 10, startIndex 7 and count 3 end exactly at 10, so Length becomes 7
                // without moving any data.
                if (pos == _size) {
                    _size = startIndex;
                    return;
                }
                fixed (uint* pd = _items) {
                    Mem.General.Cut(pd, _size, startIndex, count, false);
                }
                _size -= count;
                return;
            }
            throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (count == 1) {
            RemoveAt(startIndex);
            return;
        }
        if (count < 0) {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
    }

    /// <summary>
    /// Inserts a item at the index position of the list.
    /// </summary>
    /// <param name="index">position where to insert the new items</param>
    /// <param name="item">item to insert</param>
    public void Insert(int index, uint item) {
        // Reserve validates index, grows if needed and shifts the tail right before the slot is
        // written; a value stored first would be moved along with the tail.
        Reserve(index);
        _items[index] = item;
    }

    /// <summary>
    /// Inserts a count items with value item at the start position of the list.
    /// </summary>
	/// <param name="startIndex">position where to insert the new items</param>
    /// <param name="item">item to insert</param>
    /// <param name="count">count</param>
    public void Insert(int startIndex, uint item, int count) {
        // Reserve opens count slots at startIndex and Set fills them; Set sends the value 0 to
        // SetBlank.
        Reserve(startIndex, count);
        Set(startIndex, item, count);
    }


    /// <summary>
    /// Inserts a item 0 at the index position of the list.
    /// </summary>
    /// <param name="index">position where to insert the new items</param>
    public void InsertBlank(int index) {
        // The reserved slot may still hold a shifted or stale value, so it is zeroed explicitly.
        Reserve(index);
        _items[index] = 0;
    }

    /// <summary>
    /// Inserts a count items 0 at the start position of the list.
    /// </summary>
    /// <param name="startIndex">position where to insert the new items</param>
    /// <param name="count">count</param>
    public void InsertBlank(int startIndex, int count) {
        // SetBlank clears the opened slots, which otherwise keep stale or shifted values.
        Reserve(startIndex, count);
        SetBlank(startIndex, count);
    }

    /// <summary>
    /// Inserts a array at the start position of the list.
    /// </summary>
	/// <param name="startIndex">position where to insert the new items</param>
    /// <param name="arr">[0] array</param>
    public unsafe void Insert(int startIndex, uint[] arr) {
        // An empty array returns before pinning, so startIndex is not validated in that case.
        int len = arr.Length;
        if (len != 0) {
            fixed (uint* pr = arr) {
                Insert(startIndex, pr, len);
            }
        }
    }

    /// <summary>
    /// Inserts a array at the start position of the list.
    /// </summary>
	/// <param name="startIndex">position where to insert the new items</param>
    /// <param name="arr">array</param>
    /// <param name="count">[2,LorviTro.Int32.MaxValue] count</param>
    public unsafe void Insert(int startIndex, uint[] arr, int count) {
        // Only the source length is checked here; startIndex and a negative count are checked by
        // Reserve in the pointer overload.
        if (arr.Length < count) {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
        }
        if (count != 0) {
            fixed (uint* pr = arr) {
                Insert(startIndex, pr, count);
            }
        }
    }

    /// <summary>
    /// Inserts a array at the start position of the list.
    /// </summary>
	/// <param name="startIndex">position where to insert the new items</param>
    /// <param name="arr">array</param>
    /// <param name="arrIndex">[0,LorviTro.Int32.MaxValue] index</param>
    /// <param name="count">[2,LorviTro.Int32.MaxValue] count</param>
    public unsafe void Insert(int startIndex, uint[] arr, int arrIndex, int count) {
        // Same window test as the matching Append overload; the inserted values are
        // arr[arrIndex..arrIndex+count-1].
        if (arrIndex >= 0 && arr.Length >= arrIndex + count) {
            if (count != 0) {
                fixed (uint* pr = arr) {
                    Insert(startIndex, pr + arrIndex, count);
                }
            }
            return;
        }
        throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Inserts a array at the start position of the list.
    /// </summary>
	/// <param name="startIndex">position where to insert the new items</param>
    /// <param name="arr">array unsafe pointer</param>
    /// <param name="count">[2,LorviTro.Int32.MaxValue] count</param>
    public unsafe void Insert(int startIndex, uint* arr, int count) {
        // Reserve checks startIndex and count and opens the gap, then Set copies count values from
        // the pointer into it.
        Reserve(startIndex, count);
        Set(startIndex, arr, count);
    }

    /// <summary>
    /// Removes the item at the index position of the list.
    /// </summary>
	/// <param name="index">[0,Length - 1] Position index</param>
    public unsafe void RemoveAt(int index) {
        // Length is lowered first, so _size - index then equals the number of values behind the
        // removed one. Length 5 and index 1 leave Length 4 and copy the 3 values at 2..4 down to
        // 1..3; removing the last value moves nothing.
        if (index < _size && index >= 0) {
            if ((_size -= 1) != index) {
                fixed (uint* pd = _items) {
                    Mem.General.Copy(pd + index + 1, pd + index, _size - index);
                }
            }
            return;
        }
        throw new ArgumentOutOfRangeException("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Removes a range from the end to the start postion of the list.
    /// </summary>
	/// <param name="startIndex">start position</param>
    public void RemoveRange(int startIndex) {
        // Keeps only the values before startIndex; startIndex equal to Length is a no-op, and the
        // dropped values stay in the array as spare capacity.
        if (startIndex >= 0 && startIndex <= _size) {
            _size = startIndex;
            return;
        }
        throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Replaces a range from the start to the end of the list with a new collection of elements.
    /// </summary>
	/// <param name="startIndex">[0,Length] start position</param>
    /// <param name="r">[1] replacement items</param>
    public unsafe void ReplaceRange(int startIndex, uint[] r) {
        // Everything from startIndex to the end is replaced by r, so the new Length is startIndex
        // + r.Length. Length 8 with startIndex 5 stays 8 for three items and becomes 9 for four;
        // an empty r just truncates.
        int lr = r.Length;
        if (lr != 0) {
            fixed (uint* pd = r) {
                ReplaceRange(startIndex, pd, lr);
            }
        }
        else {
            RemoveRange(startIndex);
        }
    }

    /// <summary>
    /// Replaces a count items with a new collection of items, from a position of the list, can be move the rest of the end elements if the size is differe
    /// </summary>
	/// <param name="startIndex">position of the start replace items</param>
    /// <param name="count">count of elements to remove [0-Length]</param>
    /// <param name="r">array[1] items replacement</param>
    public unsafe void ReplaceRange(int startIndex, int count, uint[] r) {
        // An empty replacement becomes removal of count items at startIndex.
        int lr = r.Length;
        if (lr != 0) {
            fixed (uint* pd = r) {
                ReplaceRange(startIndex, count, pd, lr);
            }
        }
        else {
            RemoveRange(startIndex, count);
        }
    }

    /// <summary>
    /// Replaces a range from the start to the end of the list with a new collection of elements.
    /// </summary>
	/// <param name="startIndex">[0,Length] start position</param>
    /// <param name="pr">array[1] pointer</param>
    /// <param name="lr">array[1] length</param>
    public unsafe void ReplaceRange(int startIndex, uint* pr, int lr) {
        // Truncates to startIndex and appends, so any growth follows the normal append policy and
        // lr 0 or 1 follows the pointer Append rules.
        if (startIndex >= 0 && startIndex <= _size) {
            _size = startIndex;
            Append(pr, lr);
            return;
        }
        throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }


    /// <summary>
    /// Replaces a count items with a new collection of items, from a position of the list, can be move the rest of the end elements if the size is differe
    /// </summary>
	/// <param name="startIndex">position of the start replace items</param>
    /// <param name="count">count of elements to remove [0 - LorviTro.Int32.MaxValue]</param>
    /// <param name="pr">array pointer</param>
    /// <param name="lr">array length</param>
    public unsafe void ReplaceRange(int startIndex, int count, uint* pr, int lr) {
        // If the replacement is no longer than the replaced range, it is written over the range
        // start and the leftover count - lr items are removed: for A B C D E, startIndex 1, count
        // 3 and one new item X give A X E. If it is longer, Reserve opens lr - count slots right
        // after the range and all lr values are written from startIndex: startIndex 1, count 1 and
        // X Y Z turn A B C D E into A X Y Z C D E.
        if (count >= lr) {
            Set(startIndex, pr, lr);
            if (count > lr) {
                RemoveRange(startIndex + lr, count - lr);
            }
            return;
        }
        if (count >= 0) {
            Reserve(startIndex + count, lr - count);
            Set(startIndex, pr, lr);
            return;
        }
        throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
    }


    /// <summary>
    /// Reverses the order of the elements in the entire list.
    /// </summary>
    public unsafe void Reverse() {
        // Fewer than two values need no work, and skipping also avoids pinning a null array.
        int len = _size;
        if (len > 1) {
            fixed (uint* pd = _items) {
                Mem.Sort.Reverse(pd, len);
            }
        }
    }

    /// <summary>
    /// Reverses the order of the elements in the specified range. -1 or 0 Length is invalided
    /// </summary>
	/// <param name="startIndex">[0,(Length - 1)] Position index</param>
    /// <param name="count">[2,LorviTro.Int32.MaxValue] Items count</param>
    public unsafe void Reverse(int startIndex, int count) {
        // The range is validated even when count is 0 or 1, which then return without touching the
        // data.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count > 1) {
                fixed (uint* pd = _items) {
                    Mem.Sort.Reverse(pd + startIndex, count);
                }
            }
            return;
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Reserve 1 elements (append at the end if index is item position)
    /// </summary>
	/// <param name="index">index</param>
    public unsafe void Reserve(int index) {
        // Opens one slot at index and raises Length by one; the slot is not cleared, so callers
        // must write it. At the end it only ensures capacity. With a full array it copies head and
        // tail into a new array around a gap, so the tail is copied only once. Otherwise it shifts
        // the tail up by one in place.
        if (index < 0 || index > _size) {
            throw new ArgumentOutOfRangeException("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (index == _size) {
            EnsureAppend();
        }
        else if (_size == _cap) {
            // newArraySum records the new capacity in _cap before the copies below.
            uint[] arr = newArraySum(1);
            fixed (uint* pd = _items, pr = arr) {
                if (index != 0) {
                    Mem.General.Copy(pd, pr, index);
                }
                // Full list of 4 and index 1: value 0 goes to slot 0, values 1..3 go to slots
                // 2..4, and slot 1 is the gap, reading 0 in the fresh array.
                Mem.General.Copy(pd + index, pr + index + 1, _size - index);
            }
            _items = arr;
        }
        else {
            fixed (uint* pd = _items) {
                // The values at index.._size-1 shift up to index+1.._size; the slot at index keeps
                // its previous value until the caller overwrites it.
                Mem.General.Move(pd + index, pd + index + 1, _size - index);
            }
        }
        _size++;
    }

    /// <summary>
    /// Reserve count elements in the startIndex position (append at the end if index is item position)
    /// </summary>
    /// <param name="startIndex">startIndex</param>
    /// <param name="count">count</param>
    public unsafe void Reserve(int startIndex, int count) {
        // Opens count slots at startIndex without clearing them. Count 0 returns before any
        // validation and count 1 takes the single-slot path; otherwise negatives and positions
        // past Length throw. At the end it only grows and raises Length; inside, it rebuilds into
        // a larger array with a gap or shifts the tail up by count in place.
        if (count != 0) {
            if (count == 1) {
                Reserve(startIndex);
                return;
            }
            if (startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count",Lit.Errors.NEGATIVE);
            }
            if (startIndex == _size) {
                EnsureAppend(count);
                _size += count;
            }
            else if (startIndex > _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.SUPERIOR_ARRAY);
            }
            else {
                // Length 6, capacity 8, startIndex 2 and count 3 give next 9, which exceeds 8. A
                // new array from newArraySum(3) receives values 0..1 at slots 0..1 and values 2..5
                // at slots 5..8, and Length becomes 9.
                int next = _size + count;
                if (next > _cap) {
                    uint[] arr = newArraySum(count);
                    fixed (uint* pd = _items, pr = arr) {
                        if (startIndex != 0) {
                            Mem.General.Copy(pd, pr, startIndex);
                        }
                        Mem.General.Copy(pd + startIndex, pr + startIndex + count, _size - startIndex);
                    }
                    _items = arr;
                }
                else {
                    fixed (uint* pd = _items) {
                        // Enough capacity: the tail startIndex.._size-1 moves up by count in the
                        // same array, and the opened slots keep their old contents.
                        Mem.General.Move(pd + startIndex, pd + startIndex + count, _size - startIndex);
                    }
                }
                _size = next;
            }
        }
    }

    /// <summary>
    /// Sets the uint at the index position.
    /// </summary>
	/// <param name="index">[0,Length - 1] Position index</param>
    /// <param name="item">item</param>
    public void Set(int index, uint item) {
        // Goes through the indexer, so the same upper-bound check against Length applies.
        this[index] = item;
    }

    /// <summary>
    /// Sets a count items with the value item at the index position.
    /// </summary>
    /// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="item">item</param>
    /// <param name="count">[1,LorviTro.Int32.MaxValue] count</param>
    public unsafe void Set(int startIndex, uint item, int count) {
        // One item uses the indexer and the value 0 goes to SetBlank. Other values are filled
        // after checking that the range lies within Length; count 0 only validates.
        if (count == 1) {
            this[startIndex] = item;
        }
        else if (item != 0) {
            if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
                if (count != 0) {
                    fixed (uint* pd = _items) {
                        Mem.General.Fill(pd + startIndex, count, item);
                    }
                }
                return;
            }
            throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        else {
            SetBlank(startIndex, count);
        }
    }


    /// <summary>
    /// Sets 0 item at the index position.
    /// </summary>
	/// <param name="index">[0,Length - 1] Position index</param>
    public void SetBlank(int index) {
        // Same bound check as the indexer; Length does not change.
        this[index] = 0;
    }

    /// <summary>
    /// Sets a count items with the value 0 at the index position.
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="count">[2,LorviTro.Int32.MaxValue] count</param>
    public unsafe void SetBlank(int startIndex, int count) {
        // Count 1 uses the indexer; other counts check the range against Length and clear it, and
        // count 0 only validates.
        if (count == 1) {
            this[startIndex] = 0;
            return;
        }
        else if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count != 0) {
                fixed (uint* pd = _items) {
                    Mem.General.Clean(pd + startIndex, count);
                }
            }
            return;
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }


    /// <summary>
    /// Resizes the memory
    /// </summary>
    /// <param name="count">new count value</param>
    /// <param name="exact">If count is greater than the capacity set count</param>
    /// <param name="clean">if count is greater than length, sets default value to new items</param>
    public unsafe void SetLength(int count, bool exact, bool clean) {
        // Sets Length to count, growing if needed. Past the capacity, exact allocates exactly
        // count slots, otherwise newArraySum applies the growth policy to the shortfall count -
        // _size. Only live values are copied, so newly exposed slots read 0 from the fresh array
        // and clean has no effect there. Within capacity, raising Length exposes stale slots
        // unless clean is true, lowering it truncates, and a negative count throws.
        if (count > _cap) {
            uint[] arr;
            if (exact) {
                arr  = new uint[count];
                _cap = count;
            }
            else {
                // Outside exact mode, Length 10, capacity 12 and count 20 ask newMinCap(10). Since
                // sum equals _size and is above 4, this gives round(10 + 1 + 10).
                arr = newArraySum(count - _size);
            }
            if (_size != 0) {
                fixed (uint* pd = _items, pr = arr) {
                    Mem.General.Copy(pd, pr, _size);
                }
            }
            _items = arr;
        }
        else if (count > _size) {
            // Without clean the slots between the old and new Length keep whatever values they
            // held before.
            if (clean) {
                fixed (uint* pd = _items) {
                    Mem.General.Clean(pd + _size, count - _size);
                }
            }
        }
        else if (count < 0) {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }
        _size = count;
    }

    /// <summary>
    /// Resizes the memory
    /// </summary>
    /// <param name="clean">if count is greater than length, sets default value to new items</param>
    public unsafe void SetLengthToCapacity(bool clean) {
        // Makes every allocated slot live; with clean false, the slots past the old Length keep
        // whatever they held.
        if (_size != _cap) {
            if (clean) {
                fixed (uint* pd = _items) {
                    Mem.General.Clean(pd + _size, _cap - _size);
                }
            }
            _size = _cap;
        }
    }

    /// <summary>
    /// Sets a collection of items with the values to an array.
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] start index</param>
    /// <param name="arr">array</param>
    public unsafe void Set(int startIndex, uint[] arr) {
        // An empty array returns without validating startIndex; otherwise the pointer overload
        // checks the target range.
        int len = arr.Length;
        if (len != 0) {
            fixed (uint* pr = arr) {
                Set(startIndex, pr, len);
            }
        }
    }

    /// <summary>
    /// Sets a collection of items with the values to an array.
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="arr">array</param>
    /// <param name="count">[1,Capacity - 1] count</param>
    public unsafe void Set(int startIndex, uint[] arr, int count) {
        // count is checked against arr first; the target range within Length is checked by the
        // pointer overload.
        if (arr.Length < count) {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
        }
        if (count != 0) {
            fixed (uint* pr = arr) {
                Set(startIndex, pr, count);
            }
        }
    }

    /// <summary>
    /// Sets a collection of items with the values to an array.
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="arr">array</param>
    /// <param name="arrIndex">[0,arr.Length] count</param>
    /// <param name="count">[1,Capacity - 1] count</param>
    public unsafe void Set(int startIndex, uint[] arr, int arrIndex, int count) {
        // Same source window test as Append and Insert; the copied values are
        // arr[arrIndex..arrIndex+count-1].
        if (arrIndex >= 0 && arr.Length >= arrIndex + count) {
            if (count != 0) {
                fixed (uint* pr = arr) {
                    Set(startIndex, pr + arrIndex, count);
                }
            }
            return;
        }
        throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Sets a collection of items with the values to an array.
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="arr">unsafe array</param>
    /// <param name="count">[1,Capacity - 1] count</param>
    public unsafe void Set(int startIndex, uint* arr, int count) {
        // Overwrites count values from startIndex without changing Length, so the whole range must
        // already be live. Count 1 uses the indexer, and count 0 only validates.
        if (count == 1) {
            this[startIndex] = *arr;
        }
        else if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count != 0) {
                fixed (uint* pd = _items) {
                    Mem.General.Copy(arr, pd + startIndex, count);
                }
            }
        }
        else {
            throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
    }

    /// <summary>
    /// Sorts the elements in the entire collection using the ascendent sort.
    /// </summary>
    public unsafe void SortAscending() {
        // Fewer than two values are already in order and skip pinning.
        int len = _size;
        if (len > 1) {
            fixed (uint* pd = _items) {
                Mem.Sort.Ascending(pd, len);
            }
        }
    }

    /// <summary>
    /// Sorts the elements in a range of elements in the collection using the ascendent sort.
    /// </summary>
    /// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="count">[2,LorviTro.Int32.MaxValue] items count</param>
    public unsafe void SortAscending(int startIndex, int count) {
        // The range is validated even for counts below 2, which then leave the data unchanged.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count > 1) {
                fixed (uint* pd = _items) {
                    Mem.Sort.Ascending(pd + startIndex, count);
                }
            }
            return;
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Sorts the elements in the entire collection using the descendent sort.
    /// </summary>
    public unsafe void SortDescending() {
        // Same guards as SortAscending; the order comes from Mem.Sort.Descending over the live
        // values.
        int len = _size;
        if (len > 1) {
            fixed (uint* pd = _items) {
                Mem.Sort.Descending(pd, len);
            }
        }
    }

    /// <summary>
    /// Sorts the elements in a range of elements in the collection using the descendent sort.
    /// </summary>
    /// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="count">[2,LorviTro.Int32.MaxValue] items count</param>
    public unsafe void SortDescending(int startIndex, int count) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count > 1) {
                fixed (uint* pd = _items) {
                    Mem.Sort.Descending(pd + startIndex, count);
                }
            }
            return;
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Sorts the elements in the entire list using the random sort.
    /// </summary>
    public unsafe void SortRandom() {
        // The new order comes from Mem.Sort.Randomize; as with the other sorts, fewer than two
        // values are left as they are.
        int len = _size;
        if (len > 1) {
            fixed (uint* pd = _items) {
                Mem.Sort.Randomize(pd, len);
            }
        }
    }

    /// <summary>
    /// Sorts the elements in a range of elements in the list using the random sort.
    /// </summary>
    /// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="count">[2,LorviTro.Int32.MaxValue] items count</param>
    public unsafe void SortRandom(int startIndex, int count) {
        // Validates the range first; windows of 0 or 1 values are not shuffled.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count > 1) {
                fixed (uint* pd = _items) {
                    Mem.Sort.Randomize(pd + startIndex, count);
                }
            }
        }
        else {
            throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
    }

    /// <summary>
    /// Sets 2 items on the array on the startIndex position
    /// </summary>
	/// <param name="startIndex">[0,Length - 2] Position index</param>
    /// <param name="item0">item0</param>
    /// <param name="item1">item1</param>
    public unsafe void SetItems(int startIndex, uint item0, uint item1) {
        // startIndex + 1 < Length makes sure the last written slot is live: Length 5 accepts
        // startIndex 0..3.
        if (startIndex >= 0 && startIndex + 1 < _size) {
            fixed (uint* pd = _items) {
                pd[startIndex    ] = item0;
                pd[startIndex + 1] = item1;
            }
            return;
        }
        throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Sets 3 items on the array on the startIndex position
    /// </summary>
	/// <param name="startIndex">[0,Length - 3] Position index</param>
    /// <param name="item0">item0</param>
    /// <param name="item1">item1</param>
    /// <param name="item2">item2</param>
    public unsafe void SetItems(int startIndex, uint item0, uint item1, uint item2) {
        // Three slots: Length 5 accepts startIndex 0..2.
        if (startIndex >= 0 && startIndex + 2 < _size) {
            fixed (uint* pd = _items) {
                pd[startIndex    ] = item0;
                pd[startIndex + 1] = item1;
                pd[startIndex + 2] = item2;
            }
            return;
        }
        throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Sets 4 items on the array on the startIndex position
    /// </summary>
	/// <param name="startIndex">[0,Length - 4] Position index</param>
    /// <param name="item0">item0</param>
    /// <param name="item1">item1</param>
    /// <param name="item2">item2</param>
    /// <param name="item3">item3</param>
    public unsafe void SetItems(int startIndex, uint item0, uint item1, uint item2, uint item3) {
        // Four slots: startIndex + 3 must be below Length.
        if (startIndex >= 0 && startIndex + 3 < _size) {
            fixed (uint* pd = _items) {
                pd[startIndex    ] = item0;
                pd[startIndex + 1] = item1;
                pd[startIndex + 2] = item2;
                pd[startIndex + 3] = item3;
            }
            return;
        }
        throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Inserts 2 items on the array on the startIndex position
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="item0">item0</param>
    /// <param name="item1">item1</param>
    public unsafe void InsertItems(int startIndex, uint item0, uint item1) {
        // The array is pinned after Reserve because Reserve may replace _items; a pin taken first
        // would send the writes to the abandoned array. Reserve also validates startIndex.
        Reserve(startIndex, 2);
        fixed (uint* pd = _items) {
            pd[startIndex    ] = item0;
            pd[startIndex + 1] = item1;
        }
    }

    /// <summary>
    /// Inserts 3 items on the array on the startIndex position
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="item0">item0</param>
    /// <param name="item1">item1</param>
    /// <param name="item2">item2</param>
    public unsafe void InsertItems(int startIndex, uint item0, uint item1, uint item2) {
        // Same order as the two-item version: Reserve opens and validates three slots, then the
        // current array is pinned and written.
        Reserve(startIndex, 3);
        fixed (uint* pd = _items) {
            pd[startIndex    ] = item0;
            pd[startIndex + 1] = item1;
            pd[startIndex + 2] = item2;
        }
    }

    /// <summary>
    /// Inserts 4 items on the array on the startIndex position
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="item0">item0</param>
    /// <param name="item1">item1</param>
    /// <param name="item2">item2</param>
    /// <param name="item3">item3</param>
    public unsafe void InsertItems(int startIndex, uint item0, uint item1, uint item2, uint item3) {
        // Reserve opens four slots at startIndex before the pin; the tail moves up by four.
        Reserve(startIndex, 4);
        fixed (uint* pd = _items) {
            pd[startIndex    ] = item0;
            pd[startIndex + 1] = item1;
            pd[startIndex + 2] = item2;
            pd[startIndex + 3] = item3;
        }
    }

    /// <summary>
    /// Appends 2 items to the last position of the list
    /// </summary>
    /// <param name="item0">item0</param>
    /// <param name="item1">item1</param>
    public unsafe void AppendItems(uint item0, uint item1) {
        // Growth first, then the pin, so the writes land in the current array; Length rises only
        // after the values are stored.
        EnsureAppend(2);
        fixed (uint* pd = _items) {
            pd[_size    ] = item0;
            pd[_size + 1] = item1;
        }
        _size += 2;
    }

    /// <summary>
    /// Appends 3 items to the last position of the list
    /// </summary>
    /// <param name="item0">item0</param>
    /// <param name="item1">item1</param>
    /// <param name="item2">item2</param>
    public unsafe void AppendItems(uint item0, uint item1, uint item2) {
        // EnsureAppend(3) runs the batch growth policy once rather than three single-item checks.
        EnsureAppend(3);
        fixed (uint* pd = _items) {
            pd[_size    ] = item0;
            pd[_size + 1] = item1;
            pd[_size + 2] = item2;
        }
        _size += 3;
    }

    /// <summary>
    /// Appends 4 items to the last position of the list
    /// </summary>
    /// <param name="item0">item0</param>
    /// <param name="item1">item1</param>
    /// <param name="item2">item2</param>
    /// <param name="item3">item3</param>
    public unsafe void AppendItems(uint item0, uint item1, uint item2, uint item3) {
        // Same pattern for four values: one growth check, one pin, then Length rises by 4.
        EnsureAppend(4);
        fixed (uint* pd = _items) {
            pd[_size    ] = item0;
            pd[_size + 1] = item1;
            pd[_size + 2] = item2;
            pd[_size + 3] = item3;
        }
        _size += 4;
    }


    /// <summary>
    /// Searches for the specified item and returns the index position
    /// </summary>
	/// <param name="item">value</param>
	/// <param name="first">true: first index position, false: last position</param>
	/// <returns>index position, -1: for not founded</returns>
    public unsafe int BinarySearch(uint item, bool first) {
        // Meaningful only when the live values are sorted, as for any binary search. With first, a
        // landing inside a run of equal values walks left to the run's first position: for 1 3 3 3
        // 7 and item 3, a landing at 2 becomes 1. Without first, the landing position is returned
        // as it is and need not be the run's last.
        if (_size == 0) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.BinarySearch(pd, _size, item);
            // pos > 0 skips the walk for position 0 and for negative results.
            if (first && pos > 0) {
                while (pd[pos - 1] == item) {
                    // Stopping at 0 keeps pd[pos - 1] from being read at index -1.
                    if (--pos == 0) {
                        break;
                    }
                }
            }
            return pos;
        }
    }

    /// <summary>
    /// Sees if if the contents of this Col collection is exactly equal to the contents of another
    /// Col collection.
    /// </summary>
    /// <param name="col2">Col collection to compare to</param>
    public unsafe int CompareTo(UInts col2) {
        // Orders lexicographically: the common prefix is compared value by value, the first
        // difference decides, and only an equal prefix lets length decide. A null argument gives
        // 1, and two empty lists are equal. 1 2 3 against 1 2 gives 1; 1 5 against 1 2 9 gives 1
        // because 5 > 2 decides before length does.
        if (ReferenceEquals(this, col2)) {
            return 0;
        }
        if (col2 == null) {
            return 1;
        }

        int otherCount  = col2._size;
        if (otherCount == 0) {
            if (_size == 0) {
                return 0;
            }
            return 1;
        }
        if (_size == 0) {
            return -1;
        }

        int min, valCmp;
        if (otherCount > _size) {
            min = _size;
            valCmp = -1;
        }
        else if (otherCount != _size) {
            min = otherCount;
            valCmp = 1;
        }
        else {
            min = _size;
            valCmp = 0;
        }

        fixed (uint* pd = _items, pr = col2._items) {
            // The result of Comp.Compare is read as -1 for an equal prefix, otherwise as the index
            // where the two values are then compared.
            min = Comp.Compare(pd, pr, min);
            return min == -1 ? valCmp : (pd[min] < pr[min] ? -1 : 1);
        }
    }

    /// <summary>
    /// Sees if if the contents of this Col collection is exactly equal to the contents of another
    /// Col collection.
    /// </summary>
    /// <param name="array2">array to compare to</param>
    public unsafe int CompareTo(uint[] array2) {
        // Same ordering as the collection overload; otherCount is reused as the compared length,
        // the smaller of the two lengths.
        if (array2 == null) {
            return 1;
        }
        int otherCount  = array2.Length;
        if (otherCount == 0) {
            if (_size == 0) {
                return 0;
            }
            return 1;
        }
        if (_size == 0) {
            return -1;
        }

        int valCmp;
        if (otherCount > _size) {
            otherCount = _size;
            valCmp     = -1;
        }
        else if (otherCount != _size) {
			valCmp = 1;
		}
        else {
			valCmp = 0;
		}

        fixed (uint* pd = _items, pr = array2) {
            otherCount = Comp.Compare(pd, pr, otherCount);
            return otherCount == -1 ? valCmp : (pd[otherCount] < pr[otherCount] ? -1 : 1);
        }
    }

    /// <summary>
    /// Sees if if the contents of this Col collection is exactly equal to the contents of another
    /// Col collection.
    /// </summary>
    /// <param name="array2">array to compare to</param>
    /// <param name="startIndex">counter of this param col</param>
    /// <param name="arrIndex">start position to compare</param>
    public unsafe int CompareTo(uint[] array2, int startIndex, int arrIndex) {
        // Compares this list from startIndex to its end with array2 from arrIndex to its end,
        // using the same lexicographic rule. Both sides exhausted counts as equal; only one
        // exhausted orders that side first. Length 6 with startIndex 2 against a 5-item array with
        // arrIndex 1 compares 4 values each.
        if (startIndex < 0 || arrIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex,arrIndex", Lit.Errors.NEGATIVE);
        }
        int otherCount = array2.Length;
        if (arrIndex >= otherCount) {
            if (startIndex >= _size) {
                return 0;
            }
            return 1;
        }
        if (startIndex >= _size) {
            return -1;
        }
        // otherCount becomes the array's remaining length, then is reused as the tie result: -1
        // when this side is shorter, 1 when longer, 0 when equal. sizeLess ends as the compared
        // length.
        int sizeLess = _size - startIndex;
        if (sizeLess < (otherCount -= arrIndex)) {
            otherCount = -1;
        }
        else if (sizeLess != otherCount) {
            sizeLess = otherCount;
            otherCount = 1;
        }
        else {
            otherCount = 0;
        }

        fixed (uint* pd = _items, pr = array2) {
            sizeLess = Comp.Compare(pd + startIndex, pr + arrIndex, sizeLess);
            return sizeLess == -1 ? otherCount : (pd[startIndex + sizeLess] < pr[arrIndex + sizeLess] ? -1 : 1);
        }
    }

    /// <summary>
    /// Sees if if the contents of this Col collection is exactly equal to the contents of another
    /// Col collection.
    /// </summary>
    /// <param name="array2">array to compare to</param>
    /// <param name="startIndex">counter of this param col</param>
    /// <param name="arrIndex">start position to compare</param>
    /// <param name="count">count of elements to compare</param>
    public unsafe int CompareTo(uint[] array2, int startIndex, int arrIndex, int count) {
        // Like the previous overload, but each side is cut to at most count values, and a tie is
        // decided by which side had fewer than count values left. count 0 returns 0 right after
        // the index checks.
        if (startIndex < 0 || arrIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex,arrIndex", Lit.Errors.NEGATIVE);
        }
        else if (count == 0) {
            return 0;
        }
        else if (count < 0) {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }
        int otherCount = array2.Length;
        if (arrIndex >= otherCount) {
            if (startIndex >= _size) {
                return 0;
            }
            return 1;
        }
        if (startIndex >= _size) {
            return -1;
        }
        otherCount -= arrIndex;
        int sizeLess = _size - startIndex;
        // Both sides short of count compare their common length and tie by length; only this side
        // short ties as -1; only the array short ties as 1; both long enough compare count values
        // and tie as 0. With count 5, three values left here and eight in the array, 3 values are
        // compared and a match returns -1.
        if (sizeLess < count) {
            if (otherCount < count) {
                if (sizeLess < otherCount) {
                    count = sizeLess;
                    otherCount = -1;
                }
                else if (sizeLess != otherCount) {
                    count = otherCount;
                    otherCount = 1;
                }
                else {
                    count = sizeLess;
                    otherCount = 0;
                }
            }
            else {
                count = sizeLess;
                otherCount = -1;
            }
        }
        else if (otherCount < count) {
            count = otherCount;
            otherCount = 1;
        }
        else {
            otherCount = 0;
        }

        fixed (uint* pd = _items, pr = array2) {
            count = Comp.Compare(pd + startIndex, pr + arrIndex, count);
            return count == -1 ? otherCount : (pd[startIndex + count] < pr[arrIndex + count] ? -1 : 1);
        }
    }

    /// <summary>
    /// Sees if if the contents of this Col collection is exactly equal to the contents of another
    /// Col collection.
    /// </summary>
    /// <param name="p2">unsafe array to compare to</param>
    /// <param name="startIndex">counter of this param col</param>
    /// <param name="count">count of elements to compare</param>
    public unsafe int CompareTo(uint* p2, int startIndex, int count) {
        // The pointer is taken to hold count values, so only this side can run short: fewer than
        // count values left compares what remains and ties as -1. A startIndex at or past Length
        // returns -1 once count is positive.
        if (startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
        }
        if (count == 0) {
            return 0;
        }
        if (count < 0) {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }
        if (startIndex >= _size) {
            return -1;
        }
        int sizeLess = _size - startIndex;
        int otherCount = 0;
        if (sizeLess < count) {
            count = sizeLess;
            otherCount = -1;
        }

        fixed (uint* pd = _items) {
            count = Comp.Compare(pd + startIndex, p2, count);
            return count == -1 ? otherCount : (pd[startIndex + count] < p2[count] ? -1 : 1);
        }
    }

    /// <summary>
    /// Returns true, if exists item.
    /// </summary>
	/// <param name="item">item to find in the array</param>
	/// <param name="last">true: search the last, false: the first</param>
	/// <returns>True, exists item</returns>
    public unsafe bool Contains(uint item, bool last) {
        // Both directions give the same answer; last only chooses which Comp search runs.
        if (_size == 0) {
            return false;
        }
        fixed (uint* pd = _items) {
            if (last) {
                return Comp.LastIndexOf(pd, _size, item) != -1;
            }
            return Comp.Exist(pd, _size, item);
        }
    }

    /// <summary>
    /// Counts number of occurrences of item.
    /// </summary>
	/// <param name="item">item to find in the array</param>
	/// <param name="startIndex">Start position in the array to find</param>
    /// <returns>Count</returns>
    public unsafe int CountOf(uint item, int startIndex) {
        // startIndex may equal Length and then counts nothing; the count runs to the end of the
        // live values.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (startIndex == _size) {
            return 0;
        }
        fixed (uint* pd = _items) {
			return Comp.Count(pd + startIndex, _size - startIndex, item);
        }
    }

    /// <summary>
    /// Counts number of occurrences of item.
    /// </summary>
	/// <param name="item">item to find in the array</param>
	/// <param name="startIndex">Start position in the array to find</param>
    /// <param name="count">Number of positions to check in the array</param>
    /// <returns>Count</returns>
    public unsafe int CountOf(uint item, int startIndex, int count) {
        // A zero-length window returns 0 after validation.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count == 0) {
                return 0;
            }
            fixed (uint* pd = _items) {
                return Comp.Count(pd + startIndex, count, item);
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Counts any occurrences of any items.
    /// </summary>
	/// <param name="startIndex">Start position in the array to find</param>
    /// <param name="items">items array to find</param>
    /// <returns>Count</returns>
    public unsafe int CountOfAny(int startIndex, uint[] items) {
        // Delegates to Comp.CountAny over the live values from startIndex; an empty items array or
        // an empty window returns 0. The trailing false argument is passed the same way by all the
        // Any searches here.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        int fnLen = items.Length;
        if (fnLen == 0 || startIndex == _size) {
            return 0;
        }
        fixed (uint* pd = _items, pf = items) {
            return Comp.CountAny(pd + startIndex, _size - startIndex, pf, fnLen, false);
        }
    }

    /// <summary>
    /// Counts any occurrences of any items.
    /// </summary>
	/// <param name="startIndex">Start position in the array to find</param>
    /// <param name="count">Number of positions to check in the array</param>
    /// <param name="items">items array to find</param>
    /// <returns>Count</returns>
    public unsafe int CountOfAny(int startIndex, int count, uint[] items) {
        // The window is validated before the empty checks, so a bad range throws even with an
        // empty items array.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            int fnLen = items.Length;
            if (fnLen == 0 || count == 0) {
                return 0;
            }
            fixed (uint* pd = _items, pf = items) {
                return Comp.CountAny(pd + startIndex, count, pf, fnLen, false);
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Counts any occurrences of any items.
    /// </summary>
    /// <param name="startIndex">Start position in the array to find</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Count</returns>
    public unsafe int CountOfAny(int startIndex, uint* pf, int lf) {
        // lf below 1 is treated as an empty set and returns 0.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (lf < 1 || startIndex == _size) {
            return 0;
        }
        fixed (uint* pd = _items) {
            return Comp.CountAny(pd + startIndex, _size - startIndex, pf, lf, false);
        }
    }

    /// <summary>
    /// Counts any occurrences of any items.
    /// </summary>
    /// <param name="startIndex">Start position in the array to find</param>
    /// <param name="count">Number of positions to check in the array</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Count</returns>
    public unsafe int CountOfAny(int startIndex, int count, uint* pf, int lf) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (lf < 1 || count == 0) {
                return 0;
            }
            fixed (uint* pd = _items) {
                return Comp.CountAny(pd + startIndex, count, pf, lf, false);
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Sees if if the contents of this Col collection is exactly equal to the contents of another
    /// Col collection.
    /// </summary>
    /// <param name="col2">Col collection to compare to</param>
    public unsafe bool Equals(UInts col2) {
        // True when both lists have the same Length and the same live values; capacity and stale
        // slots are ignored. A single-item list compares its one value directly, without pinning.
        if (ReferenceEquals(this, col2)) {
            return true;
        }
        if (col2 == null || _size != col2._size) {
            return false;
        }
        if (_size < 2) {
            if (_size == 0 || _items[0] == col2._items[0]) {
                return true;
            }
            return false;
        }
        fixed (uint* pd = _items, pr = col2._items) {
            return Comp.Equal(pd, pr, _size);
        }
    }

    /// <summary>
    /// Sees if if the contents of this Col collection is exactly equal to the contents of another
    /// Col collection.
    /// </summary>
    /// <param name="array2">array to compare to</param>
    public unsafe bool Equals(uint[] array2) {
        // Tests only that array2 matches the first array2.Length live values, so a longer list
        // still returns true and an empty array matches any list; StartsWith relies on this. List
        // 4 5 6 against array 4 5 gives true.
        int count = array2.Length;
        if (count < 2) {
            if (count == 0 || (_size != 0 && array2[0] == _items[0])) {
                return true;
            }
            return false;
        }
        if (count > _size) {
            return false;
        }
        fixed (uint* pd = _items, pr = array2) {
            return Comp.Equal(pd, pr, count);
        }
    }

    /// <summary>
    /// Sees if if the contents of this Col collection is exactly equal to the contents of another
    /// Col collection.
    /// </summary>
    /// <param name="array2">array to compare to</param>
    /// <param name="startIndex">counter of this param col</param>
    public unsafe bool Equals(uint[] array2, int startIndex) {
        // Same prefix test from startIndex: array2 must match the live values
        // startIndex..startIndex+array2.Length-1.
        if (startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
        }
        int count = array2.Length;
        if (count < 2) {
            if (count == 0 || (_size > startIndex && array2[0] == _items[startIndex])) {
                return true;
            }
            return false;
        }
        if (startIndex + count > _size) {
            return false;
        }
        fixed (uint* pd = _items, pr = array2) {
            return Comp.Equal(pd + startIndex, pr, count);
        }
    }

    /// <summary>
    /// Sees if if the contents of this Col collection is exactly equal to the contents of another
    /// Col collection.
    /// </summary>
    /// <param name="p2">unsafe array to compare to</param>
    /// <param name="count">counter of p2 - 1</param>
    public unsafe bool Equals(uint* p2, int count) {
        // Prefix test against count values at p2; count 0 is true for any list and negative counts
        // throw.
        if (count < 2) {
            if (count == 1) {
                if (_size != 0 && _items[0] == *p2) {
                    return true;
                }
                return false;
            }
            if (count == 0) {
                return true;
            }
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }
        if (count > _size) {
            return false;
        }
        fixed (uint* pd = _items) {
            return Comp.Equal(pd, p2, count);
        }
    }

    /// <summary>
    /// Sees if if the contents of this Col collection is exactly equal to the contents of another
    /// Col collection.
    /// </summary>
    /// <param name="p2">unsafe array to compare to</param>
    /// <param name="startIndex">counter of this param col</param>
    /// <param name="count">counter of p2 - 1</param>
    public unsafe bool Equals(uint* p2, int startIndex, int count) {
        // Prefix test from startIndex; a window running past Length returns false instead of
        // throwing.
        if (startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
        }
        if (count < 2) {
            if (count == 1) {
                if (_size > startIndex && _items[startIndex] == *p2) {
                    return true;
                }
                return false;
            }
            if (count == 0) {
                return true;
            }
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }
        if (startIndex + count > _size) {
            return false;
        }
        fixed (uint* pd = _items) {
            return Comp.Equal(pd + startIndex, p2, count);
        }
    }


    /// <summary>
    /// Searches for the specified item and returns the index position
    /// </summary>
	/// <param name="item">value</param>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
	/// <returns>index position, -1: for not founded</returns>
    public unsafe int IndexOf(uint item, int startIndex) {
        // The search sees only startIndex..Length-1, and its relative result is shifted back by
        // startIndex: a hit at relative 2 from startIndex 5 returns 7.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (startIndex == _size) {
            return -1;
        }
        int pos;
        fixed (uint* pd = _items) {
            pos = Comp.IndexOf(pd + startIndex, _size - startIndex, item);
        }
        if (pos == -1) {
            return -1;
        }
        return pos + startIndex;
    }

    /// <summary>
    /// Searches for the specified item and returns the index position
    /// </summary>
	/// <param name="item">value</param>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
	/// <param name="count">count of positions to search</param>
	/// <returns>index position, -1: for not founded</returns>
    public unsafe int IndexOf(uint item, int startIndex, int count) {
        // A zero-length window returns -1 after validation.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count == 0) {
                return -1;
            }
            int pos;
            fixed (uint* pd = _items) {
                pos = Comp.IndexOf(pd + startIndex, count, item);
            }
            if (pos == -1) {
                return -1;
            }
            return pos + startIndex;
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Searches for any items and returns the index position
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
	/// <param name="items">items array to find</param>
	/// <returns>Count</returns>
    public unsafe int IndexOfAny(int startIndex, uint[] items) {
        // Returns the absolute index of the first live value from startIndex that Comp.IndexOfAny
        // matches against items, or -1.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        int fnLen = items.Length;
        if (fnLen == 0 || startIndex == _size) {
            return -1;
        }
        int pos;
        fixed (uint* pd = _items, pf = items) {
            pos = Comp.IndexOfAny(pd + startIndex, _size - startIndex, pf, fnLen, false);
        }
        if (pos == -1) {
            return -1;
        }
        return pos + startIndex;
    }

    /// <summary>
    /// Searches for any items and returns the index position
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
	/// <param name="count">count of positions to search</param>
	/// <param name="items">items array to find</param>
	/// <returns>Count</returns>
    public unsafe int IndexOfAny(int startIndex, int count, uint[] items) {
        // Same as the previous overload, limited to count values; the window is validated before
        // the empty checks.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            int fnLen = items.Length;
            if (fnLen == 0 || count == 0) {
                return -1;
            }
            int pos;
            fixed (uint* pd = _items, pf = items) {
                pos = Comp.IndexOfAny(pd + startIndex, count, pf, fnLen, false);
            }
            if (pos == -1) {
                return -1;
            }
            return pos + startIndex;
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Searches for any items and returns the index position
    /// </summary>
    /// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">length of pf</param>
    /// <returns>Count</returns>
    public unsafe int IndexOfAny(int startIndex, uint* pf, int lf) {
        // Pointer form of the set search; lf below 1 returns -1 like an empty items array.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (lf < 1 || startIndex == _size) {
            return -1;
        }
        int pos;
        fixed (uint* pd = _items) {
            pos = Comp.IndexOfAny(pd + startIndex, _size - startIndex, pf, lf, false);
        }
        if (pos == -1) {
            return -1;
        }
        return pos + startIndex;
    }

    /// <summary>
    /// Searches for any items and returns the index position
    /// </summary>
    /// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="count">count of positions to search</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">length of pf</param>
    /// <returns>Count</returns>
    public unsafe int IndexOfAny(int startIndex, int count, uint* pf, int lf) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (lf < 1 || count == 0) {
                return -1;
            }
            int pos;
            fixed (uint* pd = _items) {
                pos = Comp.IndexOfAny(pd + startIndex, count, pf, lf, false);
            }
            if (pos == -1) {
                return -1;
            }
            return pos + startIndex;
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Returns the zero-based index of the last occurrence of a value in the array.
    /// </summary>
	/// <param name="item">value</param>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
	/// <returns>index position, -1: for not founded</returns>
    public unsafe int LastIndexOf(uint item, int startIndex) {
        // The window runs forward from startIndex to the end of the live values; the last hit in
        // it is returned as an absolute index.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (startIndex == _size) {
            return -1;
        }
        int pos;
        fixed (uint* pd = _items) {
            pos = Comp.LastIndexOf(pd + startIndex, _size - startIndex, item);
        }
        if (pos == -1) {
            return -1;
        }
        return pos + startIndex;
    }

    /// <summary>
    /// Returns the zero-based index of the last occurrence of a value in the array.
    /// </summary>
	/// <param name="item">value</param>
	/// <param name="startIndex">[0,Length - 1] Start position</param>
	/// <param name="count">count of search positions</param>
	/// <returns>index position, -1: for not founded</returns>
    public unsafe int LastIndexOf(uint item, int startIndex, int count) {
        // Searches only startIndex..startIndex+count-1 and returns the last hit there, made
        // absolute.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count == 0) {
                return -1;
            }
            int pos;
            fixed (uint* pd = _items) {
                pos = Comp.LastIndexOf(pd + startIndex, count, item);
            }
            if (pos == -1) {
                return -1;
            }
            return pos + startIndex;
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }


    /// <summary>
    /// Returns the zero-based index of the last occurrence of a value in the array.
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
	/// <param name="items">items to find</param>
	/// <returns>index position, -1: for not founded</returns>
    public unsafe int LastIndexOfAny(int startIndex, uint[] items) {
        // Returns the absolute index of the last live value from startIndex matched by
        // Comp.LastIndexOfAny, or -1.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        int fnLen = items.Length;
        if (fnLen == 0 || startIndex == _size) {
            return -1;
        }
        int pos;
        fixed (uint* pd = _items, pf = items) {
            pos = Comp.LastIndexOfAny(pd + startIndex, _size - startIndex, pf, fnLen, false);
        }
        if (pos == -1) {
            return -1;
        }
        return pos + startIndex;
    }

    /// <summary>
    /// Returns the zero-based index of the last occurrence of a value in the array.
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
	/// <param name="count">count of search positions</param>
	/// <param name="items">Items to find</param>
	/// <returns>index position, -1: for not founded</returns>
    public unsafe int LastIndexOfAny(int startIndex, int count, uint[] items) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            int fnLen = items.Length;
            if (fnLen == 0 || count == 0) {
                return -1;
            }
            int pos;
            fixed (uint* pd = _items, pf = items) {
                pos = Comp.LastIndexOfAny(pd + startIndex, count, pf, fnLen, false);
            }
            if (pos == -1) {
                return -1;
            }
            return pos + startIndex;
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Returns the zero-based index of the last occurrence of a value in the array.
    /// </summary>
    /// <param name="startIndex">[0,Length - 1] Position index</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">length of pf</param>
    /// <returns>index position, -1: for not founded</returns>
    public unsafe int LastIndexOfAny(int startIndex,  uint* pf, int lf) {
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (lf < 1 || startIndex == _size) {
            return -1;
        }
        int pos;
        fixed (uint* pd = _items) {
            pos = Comp.LastIndexOfAny(pd + startIndex, _size - startIndex, pf, lf, false);
        }
        if (pos == -1) {
            return -1;
        }
        return pos + startIndex;
    }

    /// <summary>
    /// Returns the zero-based index of the last occurrence of a value in the array.
    /// </summary>
	/// <param name="startIndex">[0,Length - 1] Position index</param>
	/// <param name="count">count of search positions</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">length of pf</param>
    /// <returns>index position, -1: for not founded</returns>
    public unsafe int LastIndexOfAny(int startIndex, int count, uint* pf, int lf) {
        // Bounded pointer form: validation first, then empty set or empty window gives -1.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (lf < 1 || count == 0) {
                return -1;
            }
            int pos;
            fixed (uint* pd = _items) {
                pos = Comp.LastIndexOfAny(pd + startIndex, count, pf, lf, false);
            }
            if (pos == -1) {
                return -1;
            }
            return pos + startIndex;
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }


    /// <summary>
    /// Removes all occurrences of items from the array.
    /// </summary>
	/// <param name="item">item to find in the array</param>
    /// <returns>Count of removed items</returns>
    public unsafe int RemoveAll(uint item) {
        // Comp.Remove compacts the kept values in place and writes their number straight into
        // _size through the out argument, returning how many were removed. No tail move is needed
        // because the range is the whole list.
        if (_size == 0) {
            return 0;
        }
        fixed (uint* pd = _items) {
            return Comp.Remove(false, pd, pd, _size, out _size, item, false);
        }
    }

    /// <summary>
    /// Removes all occurrences of items from the array.
    /// </summary>
	/// <param name="item">item to find in the array</param>
	/// <param name="startIndex">Position index of start search and remove</param>
    /// <returns>Count of removed items</returns>
    public unsafe int RemoveAll(uint item, int startIndex) {
        // The out value lands in startIndex, used only as scratch; Length is lowered by the
        // removed count, and no tail move is needed because the range runs to the end.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (startIndex == _size) {
            return 0;
        }
        fixed (uint* pd = _items) {
            uint* pdc = pd + startIndex;
            int count = Comp.Remove(false, pdc, pdc, _size - startIndex, out startIndex, item, false);
            _size -= count;
            return count;
        }
    }

    /// <summary>
    /// Removes all occurrences of items from the array.
    /// </summary>
	/// <param name="item">item to find in the array</param>
	/// <param name="startIndex">Position index of start search and remove</param>
	/// <param name="count">count of positions, from start search and remove</param>
    /// <returns>Count of removed items</returns>
    public unsafe int RemoveAll(uint item, int startIndex, int count) {
        // The window is compacted first, then the values behind it close the gap. Length 10,
        // startIndex 2 and count 5 with two matches leave remain 3, so the three values at 7..9
        // move to 5..7 and Length becomes 8.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count == 0) {
                return 0;
            }
            fixed (uint* pd = _items) {
                uint* pdc = pd + startIndex;
                int remain;
                int cf = Comp.Remove(false, pdc, pdc, count, out remain, item, false);
                if (cf != 0) {
                    // The source pdc + count is the first value after the window; the destination
                    // pdc + remain is just past the kept values.
                    Mem.General.Copy(pdc + count, pdc + remain, _size - (startIndex + count));
                    _size -= cf;
                }
                return cf;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Removes any occurrences of items from the array.
    /// </summary>
    /// <param name="items">items array to find</param>
    /// <returns>Count of removed items</returns>
    public unsafe int RemoveAllAny(uint[] items) {
        // Same as RemoveAll, with Comp.RemoveAny matching against the whole items set; the
        // remaining count goes straight into _size.
        int fnLen = items.Length;
        if (fnLen == 0 || _size == 0) {
            return 0;
        }
        fixed (uint* pd = _items, pf = items) {
            return Comp.RemoveAny(false, pd, pd, _size, out _size, pf, fnLen, false, false);
        }
    }

    /// <summary>
    /// Removes any occurrences of items from the array (startIndex - all length).
    /// </summary>
    /// <param name="startIndex">Start position index of search and remove</param>
    /// <param name="items">items array to find</param>
    /// <returns>Count of removed items</returns>
    public unsafe int RemoveAllAny(int startIndex, uint[] items) {
        // Runs to the end of the list, so only Length is lowered; the out value in startIndex is
        // scratch.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        int fnLen = items.Length;
        if (fnLen == 0 || startIndex == _size) {
            return 0;
        }
        fixed (uint* pd = _items, pf = items) {
            uint* pdc = pd + startIndex;
            int count = Comp.RemoveAny(false, pdc, pdc, _size - startIndex, out startIndex, pf, fnLen, false, false);
            _size -= count;
            return count;
        }
    }

    /// <summary>
    /// Removes any occurrences of items from startIndex position of the array, count length.
    /// </summary>
	/// <param name="startIndex">Start position index of search and remove</param>
	/// <param name="count">count of positions, from start search and remove</param>
    /// <param name="items">items array to find</param>
    /// <returns>Count of removed items</returns>
    public unsafe int RemoveAllAny(int startIndex, int count, uint[] items) {
        // A bounded window is compacted and then the tail is moved down by the removed count, as
        // in the bounded RemoveAll.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            int fnLen = items.Length;
            if (fnLen == 0 || count == 0) {
                return 0;
            }
            fixed (uint* pd = _items, pf = items) {
                uint* pdc = pd + startIndex;
                int remain;
                int cf = Comp.RemoveAny(false, pdc, pdc, count, out remain, pf, fnLen, false, false);
                if (cf != 0) {
                    Mem.General.Copy(pdc + count, pdc + remain, _size - (startIndex + count));
                    _size -= cf;
                }
                return cf;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Removes any occurrences of items from the array.
    /// </summary>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Count of removed items</returns>
    public unsafe int RemoveAllAny(uint* pf, int lf) {
        // Pointer set of lf values; lf below 1 removes nothing.
        if (lf < 1 || _size == 0) {
            return 0;
        }
        fixed (uint* pd = _items) {
            return Comp.RemoveAny(false, pd, pd, _size, out _size, pf, lf, false, false);
        }
    }

    /// <summary>
    /// Removes any occurrences of items from startIndex position of the array, count length.
    /// </summary>
	/// <param name="startIndex">Start position index of search and remove</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Count of removed items</returns>
    public unsafe int RemoveAllAny(int startIndex, uint* pf, int lf) {
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (lf < 1 || startIndex == _size) {
            return 0;
        }
        fixed (uint* pd = _items) {
            uint* pdc = pd + startIndex;
            int count = Comp.RemoveAny(false, pdc, pdc, _size - startIndex, out startIndex, pf, lf, false, false);
            _size -= count;
            return count;
        }
    }

    /// <summary>
    /// Removes any occurrences of items from startIndex position of the array, count length.
    /// </summary>
	/// <param name="startIndex">Start position index of search and remove</param>
	/// <param name="count">count of positions, from start search and remove</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Count of removed items</returns>
    public unsafe int RemoveAllAny(int startIndex, int count, uint* pf, int lf) {
        // Same tail-closing step as the array form after Comp.RemoveAny compacts the window.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (lf < 1 || count == 0) {
                return 0;
            }
            fixed (uint* pd = _items) {
                uint* pdc = pd + startIndex;
                int remain;
                int cf = Comp.RemoveAny(false, pdc, pdc, count, out remain, pf, lf, false, false);
                if (cf != 0) {
                    Mem.General.Copy(pdc + count, pdc + remain, _size - (startIndex + count));
                    _size -= cf;
                }
                return cf;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }


    /// <summary>
    /// Removes the last occurrence of item from the array.
    /// </summary>
	/// <param name="item">item to find in the array</param>
    /// <returns>Position index of last item, -1 for not founded item</returns>
    public unsafe int RemoveLastOf(uint item) {
        // Finds the last match and removes it with RemoveAt, returning its index or -1. RemoveAt
        // pins the same array again inside this block and does not reallocate.
        if (_size == 0) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.LastIndexOf(pd, _size, item);
            if (pos != -1) {
                RemoveAt(pos);
            }
            return pos;
        }
    }

    /// <summary>
    /// Removes the last occurrence of item from the array.
    /// </summary>
	/// <param name="item">item to find in the array</param>
	/// <param name="startIndex">Position index of start search and remove</param>
    /// <returns>Position index of last item, -1 for not founded item</returns>
    public unsafe int RemoveLastOf(uint item, int startIndex) {
        // The window position is made absolute before removal, and the absolute index is returned.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (startIndex == _size) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.LastIndexOf(pd + startIndex, _size - startIndex, item);
            if (pos != -1) {
                RemoveAt(pos += startIndex);
            }
            return pos;
        }
    }

    /// <summary>
    /// Removes the last occurrence of item from the array.
    /// </summary>
	/// <param name="item">item to find in the array</param>
	/// <param name="startIndex">Position index of start search and remove</param>
	/// <param name="count">count of positions, from start search and remove</param>
    /// <returns>Position index of last item, -1 for not founded item</returns>
    public unsafe int RemoveLastOf(uint item, int startIndex, int count) {
        // Only startIndex..startIndex+count-1 is searched; values after the window shift down when
        // the match is removed.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count == 0) {
                return -1;
            }
            fixed (uint* pd = _items) {
                int pos = Comp.LastIndexOf(pd + startIndex, count, item);
                if (pos != -1) {
                    RemoveAt(pos += startIndex);
                }
                return pos;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Removes the last occurrence of items from the array.
    /// </summary>
    /// <param name="items">items array to find</param>
    /// <returns>Position index of last item, -1 for not founded item</returns>
    public unsafe int RemoveLastOfAny(uint[] items) {
        // Removes the last value matching any entry of items and returns its position, or -1 for
        // an empty set or list.
        int fnLen = items.Length;
        if (fnLen == 0 || _size == 0) {
            return -1;
        }
        fixed (uint* pd = _items, pf = items) {
            int pos = Comp.LastIndexOfAny(pd, _size, pf, fnLen, false);
            if (pos != -1) {
                RemoveAt(pos);
            }
            return pos;
        }
    }

    /// <summary>
    /// Removes the last occurrence of items from the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and remove</param>
    /// <param name="items">items array to find</param>
    /// <returns>Position index of last item, -1 for not founded item</returns>
    public unsafe int RemoveLastOfAny(int startIndex, uint[] items) {
        // Searches from startIndex to the end; the returned index is absolute.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        int fnLen = items.Length;
        if (fnLen == 0 || startIndex == _size) {
            return -1;
        }
        fixed (uint* pd = _items, pf = items) {
            int pos = Comp.LastIndexOfAny(pd + startIndex, _size - startIndex, pf, fnLen, false);
            if (pos != -1) {
                RemoveAt(pos += startIndex);
            }
            return pos;
        }
    }

    /// <summary>
    /// Removes the last occurrence of items from the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and remove</param>
	/// <param name="count">count of positions, from start search and remove</param>
    /// <param name="items">items array to find</param>
    /// <returns>Position index of last item, -1 for not founded item</returns>
    public unsafe int RemoveLastOfAny(int startIndex, int count, uint[] items) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            int fnLen = items.Length;
            if (fnLen == 0 || count == 0) {
                return -1;
            }
            fixed (uint* pd = _items, pf = items) {
                int pos = Comp.LastIndexOfAny(pd + startIndex, count, pf, fnLen, false);
                if (pos != -1) {
                    RemoveAt(pos += startIndex);
                }
                return pos;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Removes the last occurrence of items from the array.
    /// </summary>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Position index of last item, -1 for not founded item</returns>
    public unsafe int RemoveLastOfAny(uint* pf, int lf) {
        // Pointer set form; lf below 1 returns -1 without searching.
        if (lf < 1 || _size == 0) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.LastIndexOfAny(pd, _size, pf, lf, false);
            if (pos != -1) {
                RemoveAt(pos);
            }
            return pos;
        }
    }

    /// <summary>
    /// Removes the last occurrence of items from the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and remove</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Position index of last item, -1 for not founded item</returns>
    public unsafe int RemoveLastOfAny(int startIndex, uint* pf, int lf) {
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (lf < 1 || startIndex == _size) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.LastIndexOfAny(pd + startIndex, _size - startIndex, pf, lf, false);
            if (pos != -1) {
                RemoveAt(pos += startIndex);
            }
            return pos;
        }
    }

    /// <summary>
    /// Removes the last occurrence of items from the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and remove</param>
	/// <param name="count">count of positions, from start search and remove</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Position index of last item, -1 for not founded item</returns>
    public unsafe int RemoveLastOfAny(int startIndex, int count, uint* pf, int lf) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (lf < 1 || count == 0) {
                return -1;
            }
            fixed (uint* pd = _items) {
                int pos = Comp.LastIndexOfAny(pd + startIndex, count, pf, lf, false);
                if (pos != -1) {
                    RemoveAt(pos += startIndex);
                }
                return pos;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }


    /// <summary>
    /// Removes the first occurrence of item from the array.
    /// </summary>
	/// <param name="item">item to find in the array</param>
    /// <returns>Position index of item, -1 for not founded item</returns>
    public unsafe int RemoveOf(uint item) {
        // Removes only the first match, returning its position or -1; the values after it move
        // down by one.
        if (_size == 0) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.IndexOf(pd, _size, item);
            if (pos != -1) {
                RemoveAt(pos);
            }
            return pos;
        }
    }

    /// <summary>
    /// Removes the first occurrence of item from the array.
    /// </summary>
	/// <param name="item">item to find in the array</param>
	/// <param name="startIndex">Position index of start search and remove</param>
    /// <returns>Position index of item, -1 for not founded item</returns>
    public unsafe int RemoveOf(uint item, int startIndex) {
        // startIndex equal to Length returns -1; a hit is made absolute before RemoveAt.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (startIndex == _size) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.IndexOf(pd + startIndex, _size - startIndex, item);
            if (pos != -1) {
                RemoveAt(pos += startIndex);
            }
            return pos;
        }
    }

    /// <summary>
    /// Removes the first occurrence of item from the array.
    /// </summary>
	/// <param name="item">item to find in the array</param>
	/// <param name="startIndex">Position index of start search and remove</param>
	/// <param name="count">count of positions, from start search and remove</param>
    /// <returns>Position index of item, -1 for not founded item</returns>
    public unsafe int RemoveOf(uint item, int startIndex, int count) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count == 0) {
                return -1;
            }
            fixed (uint* pd = _items) {
                int pos = Comp.IndexOf(pd + startIndex, count, item);
                if (pos != -1) {
                    RemoveAt(pos += startIndex);
                }
                return pos;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Removes the first occurrence of items from the array.
    /// </summary>
    /// <param name="items">items array to find</param>
    /// <returns>Position index of item, -1 for not founded item</returns>
    public unsafe int RemoveOfAny(uint[] items) {
        // Removes the first value matching any entry of items; an empty set or list returns -1.
        int fnLen = items.Length;
        if (fnLen == 0 || _size == 0) {
            return -1;
        }
        fixed (uint* pd = _items, pf = items) {
            int pos = Comp.IndexOfAny(pd, _size, pf, fnLen, false);
            if (pos != -1) {
                RemoveAt(pos);
            }
            return pos;
        }
    }

    /// <summary>
    /// Removes the first occurrence of items from the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and remove</param>
    /// <param name="items">items array to find</param>
    /// <returns>Position index of item, -1 for not founded item</returns>
    public unsafe int RemoveOfAny(int startIndex, uint[] items) {
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        int fnLen = items.Length;
        if (fnLen == 0 || startIndex == _size) {
            return -1;
        }
        fixed (uint* pd = _items, pf = items) {
            int pos = Comp.IndexOfAny(pd + startIndex, _size - startIndex, pf, fnLen, false);
            if (pos != -1) {
                RemoveAt(pos += startIndex);
            }
            return pos;
        }
    }

    /// <summary>
    /// Removes the first occurrence of items from the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and remove</param>
	/// <param name="count">count of positions, from start search and remove</param>
    /// <param name="items">items array to find</param>
    /// <returns>Position index of item, -1 for not founded item</returns>
    public unsafe int RemoveOfAny(int startIndex, int count, uint[] items) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            int fnLen = items.Length;
            if (fnLen == 0 || count == 0) {
                return -1;
            }
            fixed (uint* pd = _items, pf = items) {
                int pos = Comp.IndexOfAny(pd + startIndex, count, pf, fnLen, false);
                if (pos != -1) {
                    RemoveAt(pos += startIndex);
                }
                return pos;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Removes the first occurrence of items from the array.
    /// </summary>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Position index of item, -1 for not founded item</returns>
    public unsafe int RemoveOfAny(uint* pf, int lf) {
        // Pointer set form of RemoveOfAny over the whole list.
        if (lf < 1 || _size == 0) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.IndexOfAny(pd, _size, pf, lf, false);
            if (pos != -1) {
                RemoveAt(pos);
            }
            return pos;
        }
    }

    /// <summary>
    /// Removes the first occurrence of items from the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and remove</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Position index of item, -1 for not founded item</returns>
    public unsafe int RemoveOfAny(int startIndex, uint* pf, int lf) {
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (lf < 1 || startIndex == _size) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.IndexOfAny(pd + startIndex, _size - startIndex, pf, lf, false);
            if (pos != -1) {
                RemoveAt(pos += startIndex);
            }
            return pos;
        }
    }

    /// <summary>
    /// Removes the first occurrence of items from the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and remove</param>
	/// <param name="count">count of positions, from start search and remove</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Position index of item, -1 for not founded item</returns>
    public unsafe int RemoveOfAny(int startIndex, int count, uint* pf, int lf) {
        // Bounded pointer form; the returned index is absolute.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (lf < 1 || count == 0) {
                return -1;
            }
            fixed (uint* pd = _items) {
                int pos = Comp.IndexOfAny(pd + startIndex, count, pf, lf, false);
                if (pos != -1) {
                    RemoveAt(pos += startIndex);
                }
                return pos;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }


    /// <summary>
    /// Replaces all item values with rep value in the array.
    /// </summary>
	/// <param name="item">item to find</param>
	/// <param name="rep">value to replace</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceAll(uint item, uint rep) {
        // Comp.Replace rewrites matches in place; its result, the number of replacements, is
        // returned unchanged.
        if (_size == 0) {
            return 0;
        }
        fixed (uint* pd = _items) {
            return Comp.Replace(pd, _size, item, rep);
        }
    }

    /// <summary>
    /// Replaces all item values with rep value in the array.
    /// </summary>
	/// <param name="item">item to find</param>
	/// <param name="rep">value to replace</param>
	/// <param name="startIndex">Position index of start search and replace</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceAll(uint item, uint rep, int startIndex) {
        // Replaces only from startIndex to the end; the count covers that window alone.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (startIndex == _size) {
            return 0;
        }
        fixed (uint* pd = _items) {
            return Comp.Replace(pd + startIndex, _size - startIndex, item, rep);
        }
    }

    /// <summary>
    /// Replaces all item values with rep value in the array.
    /// </summary>
	/// <param name="item">item to find</param>
	/// <param name="rep">value to replace</param>
	/// <param name="startIndex">Position index of start search and replace</param>
	/// <param name="count">count of positions, from start search and replace</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceAll(uint item, uint rep, int startIndex, int count) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count == 0) {
                return 0;
            }
            fixed (uint* pd = _items) {
                return Comp.Replace(pd + startIndex, count, item, rep);
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Replaces all any values of the items with rep value in the array.
    /// </summary>
	/// <param name="rep">value to replace</param>
    /// <param name="items">items to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe  int ReplaceAllAny(uint rep, uint[] items) {
        // Every live value matching any entry of items becomes rep; the result of Comp.ReplaceAny
        // is returned.
        int fnLen = items.Length;
        if (fnLen == 0 || _size == 0) {
            return 0;
        }
        fixed (uint* pd = _items, pf = items) {
            return Comp.ReplaceAny(pd, _size, pf, fnLen, rep, false);
        }
    }

    /// <summary>
    /// Replaces all any values of the items with rep value in the array.
    /// </summary>
    /// <param name="startIndex">Start position index of search and replace</param>
    /// <param name="rep">value to replace</param>
    /// <param name="items">items to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe  int ReplaceAllAny(int startIndex, uint rep, uint[] items) {
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        int fnLen = items.Length;
        if (fnLen == 0 || startIndex == _size) {
            return 0;
        }
        fixed (uint* pd = _items, pf = items) {
            return Comp.ReplaceAny(pd + startIndex, _size - startIndex, pf, fnLen, rep, false);
        }
    }

    /// <summary>
    /// Replaces all any values of the items with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
	/// <param name="count">count of positions, from start search and replace</param>
    /// <param name="rep">value to replace</param>
    /// <param name="items">items to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceAllAny(int startIndex, int count, uint rep, uint[] items) {
        // Validation precedes the empty checks, so a bad range throws even when items is empty.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            int fnLen = items.Length;
            if (fnLen == 0 || count == 0) {
                return 0;
            }
            fixed (uint* pd = _items, pf = items) {
                return Comp.ReplaceAny(pd + startIndex, count, pf, fnLen, rep, false);
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Replaces all any values of the items with rep value in the array.
    /// </summary>
    /// <param name="rep">value to replace</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">length of pf</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceAllAny(uint rep, uint* pf, int lf) {
        if (lf < 1 || _size == 0) {
            return 0;
        }
        fixed (uint* pd = _items) {
            return Comp.ReplaceAny(pd, _size, pf, lf, rep, false);
        }
    }

    /// <summary>
    /// Replaces all any values of the items with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
    /// <param name="rep">value to replace</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">length of pf</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceAllAny(int startIndex, uint rep, uint* pf, int lf) {
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (lf < 1 || startIndex == _size) {
            return 0;
        }
        fixed (uint* pd = _items) {
            return Comp.ReplaceAny(pd + startIndex, _size - startIndex, pf, lf, rep, false);
        }
    }

    /// <summary>
    /// Replaces all any values of the items with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
	/// <param name="count">count of positions, from start search and replace</param>
    /// <param name="rep">value to replace</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">length of pf</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceAllAny(int startIndex, int count, uint rep, uint* pf, int lf) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (lf < 1 || count == 0) {
                return 0;
            }
            fixed (uint* pd = _items) {
                return Comp.ReplaceAny(pd + startIndex, count, pf, lf, rep, false);
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }


    /// <summary>
    /// Replaces the last occurrences item value with rep value in the array.
    /// </summary>
	/// <param name="item">item to find</param>
	/// <param name="rep">value to replace</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceLastOf(uint item, uint rep) {
        // Overwrites only the last match and returns its position or -1, not a count.
        if (_size == 0) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.LastIndexOf(pd, _size, item);
            if (pos != -1) {
                pd[pos] = rep;
            }
            return pos;
        }
    }

    /// <summary>
    /// Replaces the last occurrences item value with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
    /// <param name="item">item to find</param>
    /// <param name="rep">value to replace</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceLastOf(uint item, uint rep, int startIndex) {
        // The window position is made absolute before the write, and that index is returned.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (startIndex == _size) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.LastIndexOf(pd + startIndex, _size - startIndex, item);
            if (pos != -1) {
                pd[pos += startIndex] = rep;
            }
            return pos;
        }
    }

    /// <summary>
    /// Replaces the last occurrences item value with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
	/// <param name="count">count of positions, from start search and replace</param>
    /// <param name="item">item to find</param>
    /// <param name="rep">value to replace</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceLastOf(uint item, uint rep, int startIndex, int count) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count == 0) {
                return -1;
            }
            fixed (uint* pd = _items) {
                int pos = Comp.LastIndexOf(pd + startIndex, count, item);
                if (pos != -1) {
                    pd[pos += startIndex] = rep;
                }
                return pos;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Replaces the last occurrences any items value with rep value in the array.
    /// </summary>
    /// <param name="rep">value to replace</param>
    /// <param name="items">items to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceLastOfAny(uint rep, uint[] items) {
        // Overwrites the last value matching any entry of items and returns its position, or -1.
        int fnLen = items.Length;
        if (fnLen == 0 || _size == 0) {
            return -1;
        }
        fixed (uint* pd = _items, pf = items) {
            int pos = Comp.LastIndexOfAny(pd, _size, pf, fnLen, false);
            if (pos != -1) {
                pd[pos] = rep;
            }
            return pos;
        }
    }

    /// <summary>
    /// Replaces the last occurrences any items values with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
    /// <param name="rep">rep value</param>
    /// <param name="items">items to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceLastOfAny(int startIndex, uint rep, uint[] items) {
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        int fnLen = items.Length;
        if (fnLen == 0 || startIndex == _size) {
            return -1;
        }
        fixed (uint* pd = _items, pf = items) {
            int pos = Comp.LastIndexOfAny(pd + startIndex, _size - startIndex, pf, fnLen, false);
            if (pos != -1) {
                pd[pos += startIndex] = rep;
            }
            return pos;
        }
    }

    /// <summary>
    /// Replaces the last occurrences any items values with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
	/// <param name="count">count of search and replace items</param>
    /// <param name="rep">rep value</param>
    /// <param name="items">items to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceLastOfAny(int startIndex, int count, uint rep, uint[] items) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            int fnLen = items.Length;
            if (fnLen == 0 || count == 0) {
                return -1;
            }
            fixed (uint* pd = _items, pf = items) {
                int pos = Comp.LastIndexOfAny(pd + startIndex, count, pf, fnLen, false);
                if (pos != -1) {
                    pd[pos += startIndex] = rep;
                }
                return pos;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Replaces the last occurrences any items values with rep value in the array.
    /// </summary>
    /// <param name="rep">rep value</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceLastOfAny(uint rep, uint* pf, int lf) {
        if (lf < 1 || _size == 0) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.LastIndexOfAny(pd, _size, pf, lf, false);
            if (pos != -1) {
                pd[pos] = rep;
            }
            return pos;
        }
    }

    /// <summary>
    /// Replaces the last occurrences any items values with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
    /// <param name="rep">rep value</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceLastOfAny(int startIndex, uint rep, uint* pf, int lf) {
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (lf < 1 || startIndex == _size) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.LastIndexOfAny(pd + startIndex, _size - startIndex, pf, lf, false);
            if (pos != -1) {
                pd[pos += startIndex] = rep;
            }
            return pos;
        }
    }

    /// <summary>
    /// Replaces the last occurrences any items values with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
	/// <param name="count">count of search and replace items</param>
    /// <param name="rep">rep value</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceLastOfAny(int startIndex, int count, uint rep, uint* pf, int lf) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (lf < 1 || count == 0) {
                return -1;
            }
            fixed (uint* pd = _items) {
                int pos = Comp.LastIndexOfAny(pd + startIndex, count, pf, lf, false);
                if (pos != -1) {
                    pd[pos += startIndex] = rep;
                }
                return pos;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }


    /// <summary>
    /// Replaces the first occurrences item value with rep value in the array.
    /// </summary>
	/// <param name="item">item to find</param>
	/// <param name="rep">value to replace</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceOf(uint item, uint rep) {
        // Overwrites the first match only and returns its position or -1.
        if (_size == 0) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.IndexOf(pd, _size, item);
            if (pos != -1) {
                pd[pos] = rep;
            }
            return pos;
        }
    }

    /// <summary>
    /// Replaces the first occurrences item value with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
    /// <param name="item">item to find</param>
    /// <param name="rep">value to replace</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceOf(uint item, uint rep, int startIndex) {
        // Searches from startIndex; a hit is made absolute before the write and returned.
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (startIndex == _size) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.IndexOf(pd + startIndex, _size - startIndex, item);
            if (pos != -1) {
                pd[pos += startIndex] = rep;
            }
            return pos;
        }
    }

    /// <summary>
    /// Replaces the first occurrences item value with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
	/// <param name="count">count of positions, from start search and replace</param>
    /// <param name="item">item to find</param>
    /// <param name="rep">value to replace</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceOf(uint item, uint rep, int startIndex, int count) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (count == 0) {
                return -1;
            }
            fixed (uint* pd = _items) {
                int pos = Comp.IndexOf(pd + startIndex, count, item);
                if (pos != -1) {
                    pd[pos += startIndex] = rep;
                }
                return pos;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Replaces the first occurrences any items values with rep value in the array.
    /// </summary>
    /// <param name="rep">value to replace</param>
    /// <param name="items">items to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceOfAny(uint rep, uint[] items) {
        // Overwrites the first value matching any entry of items and returns its position, or -1.
        int fnLen = items.Length;
        if (fnLen == 0 || _size == 0) {
            return -1;
        }
        fixed (uint* pd = _items, pf = items) {
            int pos = Comp.IndexOfAny(pd, _size, pf, fnLen, false);
            if (pos != -1) {
                pd[pos] = rep;
            }
            return pos;
        }
    }

    /// <summary>
    /// Replaces the first occurrences any items values with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
    /// <param name="rep">rep value</param>
    /// <param name="items">items to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceOfAny(int startIndex, uint rep, uint[] items) {
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        int fnLen = items.Length;
        if (fnLen == 0 || startIndex == _size) {
            return -1;
        }
        fixed (uint* pd = _items, pf = items) {
            int pos = Comp.IndexOfAny(pd + startIndex, _size - startIndex, pf, fnLen, false);
            if (pos != -1) {
                pd[pos += startIndex] = rep;
            }
            return pos;
        }
    }

    /// <summary>
    /// Replaces the first occurrences any items values with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
	/// <param name="count">count of search and replace items</param>
    /// <param name="rep">rep value</param>
    /// <param name="items">items to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceOfAny(int startIndex, int count, uint rep, uint[] items) {
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            int fnLen = items.Length;
            if (fnLen == 0 || count == 0) {
                return -1;
            }
            fixed (uint* pd = _items, pf = items) {
                int pos = Comp.IndexOfAny(pd + startIndex, count, pf, fnLen, false);
                if (pos != -1) {
                    pd[pos += startIndex] = rep;
                }
                return pos;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }

    /// <summary>
    /// Replaces the first occurrences any items values with rep value in the array.
    /// </summary>
    /// <param name="rep">rep value</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceOfAny(uint rep, uint* pf, int lf) {
        if (lf < 1 || _size == 0) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.IndexOfAny(pd, _size, pf, lf, false);
            if (pos != -1) {
                pd[pos] = rep;
            }
            return pos;
        }
    }

    /// <summary>
    /// Replaces the first occurrences any items values with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
    /// <param name="rep">rep value</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceOfAny(int startIndex, uint rep, uint* pf, int lf) {
        if (startIndex > _size || startIndex < 0) {
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        if (lf < 1 || startIndex == _size) {
            return -1;
        }
        fixed (uint* pd = _items) {
            int pos = Comp.IndexOfAny(pd + startIndex, _size - startIndex, pf, lf, false);
            if (pos != -1) {
                pd[pos += startIndex] = rep;
            }
            return pos;
        }
    }

    /// <summary>
    /// Replaces the first occurrences any items values with rep value in the array.
    /// </summary>
	/// <param name="startIndex">Start position index of search and replace</param>
	/// <param name="count">count of search and replace items</param>
    /// <param name="rep">rep value</param>
    /// <param name="pf">unsafe items array to find</param>
    /// <param name="lf">items array length to find</param>
    /// <returns>Count of occurrences</returns>
    public unsafe int ReplaceOfAny(int startIndex, int count, uint rep, uint* pf, int lf) {
        // Bounded pointer form: validation first, then an empty set or window gives -1.
        if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
            if (lf < 1 || count == 0) {
                return -1;
            }
            fixed (uint* pd = _items) {
                int pos = Comp.IndexOfAny(pd + startIndex, count, pf, lf, false);
                if (pos != -1) {
                    pd[pos += startIndex] = rep;
                }
                return pos;
            }
        }
        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
    }


    /// <summary>
    /// Determines whether the end of this array instance matches the specified array.
    /// </summary>
    /// <param name="array2">array</param>
    /// <returns>True for any matches</returns>
    public unsafe bool EndsWith(uint[] array2) {
        // Compares array2 with the last array2.Length live values: an empty array2 matches any
        // list, and a single value is checked directly against the last item. List 1 2 3 4 against
        // array 3 4 compares from index 2.
        int count = array2.Length;
        if (count < 2) {
            if (count == 0 || (_size != 0 && array2[0] == _items[_size - 1])) {
                return true;
            }
            return false;
        }
        if (count > _size) {
            return false;
        }
        fixed (uint* pd = _items, pr = array2) {
            return Comp.Equal(pd + (_size - count), pr, count);
        }
    }

    /// <summary>
    /// Determines whether the end of this array instance matches the specified unsafe array.
    /// </summary>
    /// <param name="p2">unsafe array to compare to</param>
    /// <param name="count">counter of p2 - 1</param>
    public unsafe bool EndsWith(uint* p2, int count) {
        // Suffix test against count values at p2; count 0 is true, negatives throw, and a count
        // above Length is false.
        if (count < 2) {
            if (count == 1) {
                if (_size != 0 && _items[_size - 1] == *p2) {
                    return true;
                }
                return false;
            }
            if (count == 0) {
                return true;
            }
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }
        if (count > _size) {
            return false;
        }
        fixed (uint* pd = _items) {
            return Comp.Equal(pd + (_size - count), p2, count);
        }
    }


    /// <summary>
    /// Determines whether the begin of this array instance matches the specified array.
    /// </summary>
    /// <param name="array2">array to compare to</param>
    /// <returns>True for any matches</returns>
    public bool StartsWith(uint[] array2) {
        // Delegates to the prefix test in Equals(uint[]), so an empty array matches any list.
        return Equals(array2);
    }

    /// <summary>
    /// Determines whether the begin of this array instance matches the specified unsafe array.
    /// </summary>
    /// <param name="p2">unsafe array to compare to</param>
    /// <param name="count">counter of p2 - 1</param>
    public unsafe bool StartsWith(uint* p2, int count) {
        return Equals(p2, count);
    }






        /// <summary>
        /// Append all elements of the stream stream, maxCount its maximum elements [1-Int32.MaxValue], close: close stream at the end
        /// </summary>
        /// <param name="stream">readable stream</param>
        /// <param name="maxCount">stream maximum length if its -1 indinite</param>
        /// <param name="close">true - closes the stream</param>
        /// <returns>count readed bytes from stream</returns>
        public unsafe int Append(System.IO.Stream stream, int maxCount, bool close) {
            // CalcStreamReadItems adjusts maxCount in place for 4-byte items before anything is
            // reserved. Capacity for that many items is ensured, and the stream is read straight
            // into the bytes after the live values. Length grows by the item count StreamReadItems
            // reports, which is also returned.
            Serializer.CalcStreamReadItems(stream, ref maxCount, 4);
			// With nothing to read StreamReadItems is skipped, so the close request is honoured
			// here instead.
			if (maxCount != 0) {
				EnsureAppend(maxCount);
				fixed (uint* pd = _items) {
					// The pin is taken after EnsureAppend so the read lands in the current backing
					// array.
					maxCount = Serializer.StreamReadItems(stream, close, (byte*)(pd + _size), maxCount, 4, null, 0);
				}
				_size += maxCount;
			}
			else if (close) {
				stream.Close();
			}
            return maxCount;
        }

        /// <summary>
        /// Insert items read from the stream at startIndex, maxLR its maximum elements, close: close stream at the end
        /// </summary>
        /// <returns>count of items read from stream</returns>
        public unsafe int Insert(int startIndex, System.IO.Stream stream, int maxLR, bool close) {
            // Inserting at Length is an append. Otherwise Reserve opens maxLR slots at startIndex,
            // the stream is read into them, and the slots it did not fill are removed again.
            if (startIndex == _size) {
                return Append(stream, maxLR, close);
            }
            if (startIndex < 0 || startIndex > _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            Serializer.CalcStreamReadItems(stream, ref maxLR, 4);
            if (maxLR != 0) {
                Reserve(startIndex, maxLR);
                int read;
                fixed (uint* pd = _items) {
                    read = Serializer.StreamReadItems(stream, close, (byte*)(pd + startIndex), maxLR, 4, null, 0);
                }
                if (read != maxLR) {
                    RemoveRange(startIndex + read, maxLR - read);
                }
                return read;
            }
            else if (close) {
                stream.Close();
            }
            return 0;
        }

        /// <summary>
        /// Replace items by array elements into the stream, maxCount its maximum elements [1-Int32.MaxValue], close: close stream at the end
        /// </summary>
        /// <param name="startIndex">start index where replaced</param>
        /// <param name="stream">readable stream:</param>
        /// <param name="maxLR">stream maximum length</param>
        /// <param name="close">true - closes the stream</param>
        /// <returns>count readed bytes from stream</returns>
        public int ReplaceRange(int startIndex, System.IO.Stream stream, int maxLR, bool close) {
            // Truncates at startIndex and appends from the stream, so everything from startIndex
            // on is replaced by what is read.
            if (startIndex >= 0 && startIndex <= _size) {
                _size = startIndex;
                return Append(stream, maxLR, close);
            }
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }


        /// <summary>
        /// Replaces a count items with the array elements, from a position of the list, can be move the rest of the end elements if the size is differe
        /// </summary>
        /// <param name="startIndex">position of the start replace items</param>
        /// <param name="count">count of elements to remove [0,-1)</param>
        /// <param name="stream">readable stream:</param>
        /// <param name="maxLR">stream maximum length</param>
        /// <param name="close">true - closes the stream</param>
        /// <returns>count readed bytes from stream</returns>
        public unsafe int ReplaceRange(int startIndex, int count, System.IO.Stream stream, int maxLR, bool close) {
            // For a range ending before Length, the stream is read over it in place. A read no
            // longer than count overwrites the start of the range and the unfilled remainder is
            // removed. A longer read first opens maxLR - count slots after the range, then removes
            // any the stream did not fill. A range ending exactly at Length becomes
            // truncate-and-append, and count 0 becomes an insert.
            if (count >= 1) {
                if (startIndex < 0) {
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
                }
                int mayor = startIndex + count;
                if (mayor < _size) {
                    Serializer.CalcStreamReadItems(stream, ref maxLR, 4);
                    // startIndex 2, count 5 and three items available: they are read into slots
                    // 2..4 and the other two slots of the range are removed.
                    if (maxLR <= count) {
                        if (maxLR != 0) {
                            fixed (uint* pd = _items) {
                                maxLR = Serializer.StreamReadItems(stream, close, (byte*)(pd + startIndex), maxLR, 4, null, 0);
                            }
                        }
                        else if (close) {
                            stream.Close();
                        }
                        if (maxLR < count) {
                            RemoveRange(startIndex + maxLR, count - maxLR);
                        }
                    }
                    else {
                        // count 2 with five items available: Reserve opens three slots after the
                        // range, five items are read from startIndex, and if only four arrive the
                        // one unfilled slot is removed.
                        Reserve(startIndex + count, maxLR - count);
                        fixed (uint* pd = _items) {
                            mayor = Serializer.StreamReadItems(stream, close, (byte*)(pd + startIndex), maxLR, 4, null, 0);
                        }
                        if (mayor != maxLR) {
                            RemoveRange(startIndex + mayor, maxLR - mayor);
                        }
                        return mayor;
                    }
                    return maxLR;
                }
                if (mayor == _size) {
                    return ReplaceRange(startIndex, stream, maxLR, close);
                }
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.SUPERIOR_ARRAY);
            }
            // count 0 means nothing is replaced, so the stream contents are inserted at startIndex
            // through Insert.
            if (count == 0) {
                return Insert(startIndex, stream, maxLR, close);
            }
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }


        /// <summary>
        /// Writes all elements to the Byte collection
        /// </summary>
        /// <param name="col">Byte collection</param>
        public unsafe int BytesWrite(Bytes col) {
            // Appends the live values to col as raw bytes in memory order, four per value, and
            // returns the byte count; an empty list writes nothing and returns 0.
            if (_size != 0) {
                int len = _size * 4;
                fixed (uint* pd = _items) {
                    col.Append((byte*)pd, len);
                }
                return len;
            }
            return 0;
        }

        /// <summary>
        /// Writes count elements from startIndex to the Byte collection
        /// </summary>
        /// <param name="col">Byte collection</param>
        /// <param name="startIndex">position of start index</param>
        /// <param name="count">count of elements to write</param>
        public unsafe int BytesWrite(Bytes col, int startIndex, int count) {
            // Writes count values from startIndex; the return value is in bytes, count times 4, or
            // 0.
            if (startIndex >= 0 && count >= 0 && startIndex + count <= _size) {
                if (count != 0) {
                    count *= 4;
                    fixed (uint* pd = _items) {
                        col.Append((byte*)(pd + startIndex), count);
                    }
                }
                return count;
            }
            throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }



        /// <summary>
        /// Append bytes array, bytes must be 'bytesCount % 4 == 0'
        /// </summary>
        /// <param name="bytes">byte unsafe pointer</param>
        /// <param name="bytesCount">length of bytes</param>
        public unsafe int Append(byte* bytes, int bytesCount) {
            // Reads the bytes as uint values in memory order; bytes beyond a multiple of 4 are
            // ignored, so 10 bytes append 2 values. Returns the number of values appended, not
            // bytes.
            bytesCount /= 4;
            if (bytesCount != 0) {
                Append((uint*)(bytes), bytesCount);
            }
            return bytesCount;
        }

        /// <summary>
        /// Inserts a array at the start position of the list. bytes must be 'bytesCount % 4 == 0'
        /// </summary>
        /// <param name="startIndex">position where to insert the new items</param>
        /// <param name="bytes">byte unsafe pointer</param>
        /// <param name="bytesCount">length of bytes</param>
        public unsafe int Insert(int startIndex, byte* bytes, int bytesCount) {
            // Same conversion for insertion; fewer than 4 bytes insert nothing and skip startIndex
            // validation.
            bytesCount /= 4;
            if (bytesCount != 0) {
                Insert(startIndex, (uint*)(bytes), bytesCount);
            }
            return bytesCount;
        }

        /// <summary>
        /// Replaces a range from the start to the end of the list with a new collection of elements. bytes must be 'bytesCount % 4 == 0'
        /// </summary>
        /// <param name="startIndex">[0,Length] start position</param>
        /// <param name="bytes">byte unsafe pointer</param>
        /// <param name="bytesCount">length of bytes</param>
        public unsafe int ReplaceRange(int startIndex, byte* bytes, int bytesCount) {
            // The byte count becomes a value count first; when it is 0 the list is left untouched
            // rather than truncated at startIndex.
            bytesCount /= 4;
            if (bytesCount != 0) {
                ReplaceRange(startIndex, (uint*)(bytes), bytesCount);
            }
            return bytesCount;
        }

        /// <summary>
        /// Replaces a count items with a new collection of items, from a position of the list, can be move the rest of the end elements if the size is differe. bytes must be 'bytesCount % 4 == 0'
        /// </summary>
        /// <param name="startIndex">position of the start replace items</param>
        /// <param name="count">count of elements to remove [0-Length]</param>
        /// <param name="bytes">byte unsafe pointer</param>
        /// <param name="bytesCount">length of bytes</param>
        public unsafe int ReplaceRange(int startIndex, int count, byte* bytes, int bytesCount) {
            // Converted to values first; with fewer than 4 bytes nothing happens, so the count
            // items at startIndex are not removed either.
            bytesCount /= 4;
            if (bytesCount != 0) {
                ReplaceRange(startIndex, count, (uint*)(bytes), bytesCount);
            }
            return bytesCount;
        }
}}
