/*
 * Keeps a growable list of 16-bit unsigned values in a ushort array whose first _size slots are
 * live, with the array length tracked separately in _cap, so Clear and truncations only change the
 * count. Growth goes mainly through EnsureAppend, Reserve and SetLength, which size new storage
 * with newMinCap's tiered policy and round, then copy the live items across with General helpers
 * on pinned pointers. Insertions first open a gap with Reserve and then fill it through Set. The
 * search, count, remove and replace overloads narrow to a pointer span, call a Comp routine and
 * turn its span-relative index back into a list index. Array, byte-pointer, Bytes and Stream
 * overloads reduce to the ushort-pointer versions, counting two bytes as one item, and because
 * growth can swap _items, each writer makes room before it pins the array.
 */
using System;
using System.IO;
using LorviTro.Lit;
using LorviTro.Arr;
using LorviTro.Mem;
using LorviTro.Uti;

namespace LorviTro.Col
{
    public sealed unsafe partial class UShorts
    {
        /// <summary>
        /// Capacity multiple that round and the copying constructor pass to Calc.MultMajor; it is
        /// also the extra slack newMinCap gives an empty list that receives up to 8 items at once.
        /// </summary>
        public const int DefaultCapacity = 8;
        /// <summary>
        /// Slack added on top of a requested item count: round adds it before rounding, the
        /// array-copy constructors pass it as extraCap, and the ArrayCopy setter adds it when it
        /// reallocates.
        /// </summary>
        const int sumCap = 4;
        /// <summary>
        /// _size is the number of live items at the front of _items and _cap tracks the length of
        /// _items (0 while _items is null); most bounds checks test against _size, not against the
        /// array length.
        /// </summary>
        int _size, _cap;
        /// <summary>
        /// Flag bits; only bit 256 is used here, as the AppendExact switch.
        /// </summary>
        uint _flags;
        /// <summary>
        /// Backing store; it may be null when _cap is 0 or an array supplied by the caller (Array
        /// setter, reference constructor), and it is replaced whenever storage grows or is
        /// compacted.
        /// </summary>
        ushort[] _items;



        /// <summary>
        /// Starts with no array and zero capacity; the first Append finds _size == _cap == 0, and
        /// EnsureAppend then allocates 4 slots because newMinCap(1) returns 4 for an empty list.
        /// </summary>
        public UShorts()
        {
        }
        /// <summary>
        /// Allocates exactly cap slots, with no rounding and no live items; cap 0 leaves _items
        /// null, so nothing is allocated until the first growth.
        /// </summary>
        public UShorts(int cap)
        {
            if (cap != 0)
            {
                _items = new ushort[cap];
                _cap = cap;
            }
        }
        /// <summary>
        /// Only sets the AppendExact flag; storage is allocated lazily, as in the parameterless
        /// constructor.
        /// </summary>
        public UShorts(bool appendExact)
        {
            if (appendExact) _flags = 256u;
        }
        /// <summary>
        /// Chains to the capacity constructor first and then sets the flag, so the exact-growth
        /// policy affects only later growth, not this first allocation.
        /// </summary>
        public UShorts(bool appendExact, int cap) :
            this(cap)
        {
            if (appendExact) _flags = 256u;
        }
        /// <summary>
        /// Allocates cap slots and counts the first count of them as live items, all zero because
        /// the array is new; count must lie in 0..cap and is checked before allocating. With cap 0
        /// and count 0 nothing is allocated.
        /// </summary>
        public UShorts(int cap, int count)
        {
            if (count < 0 || count > cap)
                throw new ArgumentOutOfRangeException("cap,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (cap != 0)
            {
                _items = new ushort[cap];
                _size = count;
                _cap = cap;
            }
        }
        /// <summary>
        /// countCap true makes every allocated slot a live zero item (Length == Capacity == cap);
        /// false leaves the list empty with room for cap items.
        /// </summary>
        public UShorts(int cap, bool countCap)
        {
            if (cap != 0)
            {
                _items = new ushort[cap];
                _cap = cap;
                if (countCap) _size = cap;
            }
        }
        /// <summary>
        /// Uses the whole array as the live range; a null array becomes length 0, which yields an
        /// empty list.
        /// </summary>
        public UShorts(ushort[] arr, bool asRef) :
            this(arr, asRef, (arr == null) ? 0 : arr.Length) { }
        /// <summary>
        /// asRef true adopts arr itself as storage without copying, so writes through this list
        /// show in arr until growth replaces _items; asRef false copies the first iLength items
        /// into a new array.
        /// </summary>
        public UShorts(ushort[] arr, bool asRef, int iLength)
        {
            if (iLength < 1)
            {
                if (iLength == 0)
                {
                    // A zero-length request still adopts the array when asked, giving an empty
                    // list whose capacity is arr.Length.
                    if (asRef && arr != null)
                    {
                        _items = arr;
                        _cap = arr.Length;
                    }
                    return;
                }
            }
            else if (arr != null)
            {
                if (asRef)
                {
                    _cap = arr.Length;
                    if (iLength <= _cap)
                    {
                        _items = arr;
                        _size = iLength;
                        return;
                    }
                }
                else
                {
                    // Example: iLength 10 passes 14 (10 + sumCap) and DefaultCapacity to
                    // Calc.MultMajor with its flag false, and the clone is made that long with the
                    // 10 items at its front.
                    _cap = Calc.MultMajor(iLength + sumCap, DefaultCapacity, false);
                    _size = iLength;
                    _items = ArrGeneral.Clone(arr, 0, iLength, 0, _cap);
                    return;
                }
            }
            // Reached for a negative iLength, for a null arr with iLength above 0, and for an
            // adopted array shorter than iLength.
            throw new ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        /// <summary>
        /// Copies the whole array with sumCap spare slots; a null array takes the count-0 path and
        /// yields an empty list with Calc.AddIfOdd(sumCap) slots.
        /// </summary>
        public UShorts(ushort[] arr) :
            this(arr, 0, (arr == null) ? 0 : arr.Length, sumCap) { }
        public UShorts(ushort[] arr, int count) :
            this(arr, 0, count, sumCap) { }
        public UShorts(ushort[] arr, int arrIndex, int count) :
            this(arr, arrIndex, count, sumCap) { }
        /// <summary>
        /// Always copies: the new array holds count items from arr starting at arrIndex plus
        /// extraCap spare slots, sized through Calc.AddIfOdd. Example: arrIndex 2, count 5,
        /// extraCap 4 copies arr[2] through arr[6] into an array of Calc.AddIfOdd(9) slots.
        /// </summary>
        public UShorts(ushort[] arr, int arrIndex, int count, int extraCap)
        {
            if (count < 1)
            {
                // count 0 is accepted only together with arrIndex 0, and storage is then allocated
                // only when extraCap is positive.
                if (count == 0 && arrIndex == 0)
                {
                    if (extraCap > 0)
                    {
                        _cap = Calc.AddIfOdd(extraCap);
                        _items = new ushort[_cap];
                    }
                    return;
                }
            }
            else if (arrIndex > -1 && (arrIndex + count) <= arr.Length)
            {
                _items = new ushort[_cap = Calc.AddIfOdd(extraCap + count)];
                fixed (ushort* ptr1 = arr, ptr2 = _items)
                    General.Copy(ptr1 + arrIndex, ptr2, count);
                _size = count;
                return;
            }
            // Reached for a negative count, for count 0 with a non-zero arrIndex, and for a source
            // range that runs off either end of arr.
            throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }



        /// <summary>
        /// Adds sumCap slack to minItems and hands the sum to Calc.MultMajor with DefaultCapacity
        /// and flag true; every newMinCap result except the empty single-item case of 4 passes
        /// through here. Example: round(10) calls MultMajor(14, 8, true).
        /// </summary>
        int round(int minItems)
        {
            return Calc.MultMajor(minItems + sumCap, DefaultCapacity, true);
        }
        /// <summary>
        /// Chooses the capacity for growing by sum items; in AppendExact mode it asks only for
        /// _size + sum, and otherwise the growth margin shrinks as the list gets larger. It only
        /// returns a number; callers store it in _cap and allocate.
        /// </summary>
        int newMinCap(int sum)
        {
            // Example: _size 10 and sum 3 give round(13), which is MultMajor(17, 8, true),
            // whatever the size tier.
            if (AppendExact) return round(_size + sum);
            // Single-item growth: an empty list gets 4 slots directly, then the list doubles up to
            // 8192 items, grows by half up to 262144, by a quarter up to 2097152, by an eighth up
            // to 16777216 and by a sixteenth beyond. Example: _size 10000 gives round(15000).
            if (sum == 1)
            {
                if (_size == 0) return 4;
                if (_size <= 8192) return round(_size << 1);
                if (_size <= 262144) return round(_size + (_size >> 1));
                if (_size <= 2097152) return round(_size + (_size >> 2));
                if (_size <= 16777216) return round(_size + (_size >> 3));
                return round(_size + (_size >> 4));
            }
            // Bulk growth of an empty list: batches of up to 8 get DefaultCapacity extra, and
            // larger batches get a margin that shrinks in tiers. Example: sum 5 gives round(13);
            // sum 100 gives round(200).
            if (_size == 0)
            {
                if (sum <= 8) return round(sum + DefaultCapacity);
                if (sum <= 256) return round(sum << 1);
                if (sum <= 8192) return round(sum + (sum >> 1));
                if (sum <= 262144) return round(sum + (sum >> 2));
                if (sum <= 2097152) return round(sum + (sum >> 3));
                return round(sum + (sum >> 4));
            }
            // Non-empty list taking a small batch, or a batch smaller than the list: the margin is
            // driven mainly by _size. Example: _size 100 and sum 20 give round(200); _size 4 and
            // sum 6 give round(4 + 2 + 6) = round(12).
            if (sum <= 8 || _size > sum)
            {
                if (_size <= 8192)
                {
                    if (_size > sum) return round(_size << 1);
                    return round(_size + (_size >> 1) + sum);
                }
                if (_size <= 262144) return round(_size + (_size >> 2) + sum);
                if (_size <= 2097152) return round(_size + (_size >> 3) + sum);
                if (_size <= 16777216) return round(_size + (_size >> 4) + sum);
                return round(_size + (_size >> 5) + sum);
            }
            // A batch over 8 items and at least as large as the list: the request is sum plus a
            // small fraction of _size. Example: _size 100 and sum 300 give round(100 + 12 + 300) =
            // round(412).
            if (_size <= 8192) return round(_size + (_size >> 3) + sum);
            if (_size <= 262144) return round(_size + (_size >> 4) + sum);
            if (_size <= 2097152) return round(_size + (_size >> 5) + sum);
            return round(_size + sum);
        }
        /// <summary>
        /// Allocates a rounded array and records its length in _cap as a side effect; the caller
        /// must store the result in _items, and nothing is copied.
        /// </summary>
        ushort[] newArrayMin(int minItems)
        {
            return new ushort[_cap = round(minItems)];
        }
        /// <summary>
        /// Like newArrayMin but sized by the growth policy for sumItems more items; it also sets
        /// _cap, and callers copy the live items across and then assign _items.
        /// </summary>
        ushort[] newArraySum(int sumItems)
        {
            return new ushort[_cap = newMinCap(sumItems)];
        }
        /// <summary>
        /// Replaces storage with an array of exactly items slots and copies the live items across,
        /// so items must be at least _size; with _size 0 no copy runs, so a null _items causes no
        /// pinning.
        /// </summary>
        void setCapacity(int items)
        {
            ushort[] items2 = new ushort[items];
            if (_size != 0)
                fixed (ushort* ptr1 = _items, ptr2 = items2)
                    General.Copy(ptr1, ptr2, _size);
            _items = items2;
            _cap = items;
        }



        /// <summary>
        /// Bit 256 of _flags; when set, newMinCap grows storage to just the needed count plus
        /// round's slack instead of using the tiered policy.
        /// </summary>
        public bool AppendExact
        {
            get { return ((_flags & 256u) != 0); }
            set
            {
                if (value) _flags |= 256u;
                else _flags &= ~256u;
            }
        }
        /// <summary>
        /// Exposes the backing array itself, including slots beyond Length. The setter adopts the
        /// given array by reference and makes every slot a live item; null empties the list.
        /// </summary>
        public ushort[] Array
        {
            get { return _items; }
            set
            {
                _cap = (value == null) ? 0 : value.Length;
                _size = _cap;
                _items = value;
            }
        }
        /// <summary>
        /// Returns exactly the live items: the backing array itself when it is full (writes to it
        /// then change this list), a fresh copy otherwise, and the shared empty array when there is
        /// no storage; a list with capacity but no items gets a zero-length clone.
        /// </summary>
        public ushort[] ArrayCompact
        {
            get
            {
                if (_cap == 0) return ArrGeneral.ArrayEmptyUShort;
                if (_size == _cap) return _items;
                return ArrGeneral.Clone(_items, 0, _size, 0, _size);
            }
        }
        /// <summary>
        /// The getter always hands out a fresh copy of the live items, or the shared empty array.
        /// The setter copies value's items into this list, replacing its contents; null or empty
        /// just empties the list and keeps the storage.
        /// </summary>
        public ushort[] ArrayCopy
        {
            get
            {
                if (_size != 0) return ArrGeneral.Clone(_items, 0, _size, 0, _size);
                return ArrGeneral.ArrayEmptyUShort;
            }
            set
            {
                _size = (value == null) ? 0 : value.Length;
                if (_size != 0)
                {
                    // The old contents are about to be overwritten, so a new array is made without
                    // copying. Example: 10 items into a list of capacity 8 call newArrayMin(14),
                    // which rounds as MultMajor(18, 8, true).
                    if (_cap < _size) _items = newArrayMin(_size + sumCap);
                    fixed (ushort* ptr1 = value, ptr2 = _items)
                        General.Copy(ptr1, ptr2, _size);
                }
            }
        }
        public int Capacity
        {
            get { return _cap; }
            // Only grows, passing value through round, so a value at or below the current capacity
            // is ignored and the capacity never shrinks here; Compact does that.
            set { if (value > _cap) setCapacity(round(value)); }
        }
        public int Length
        {
            get { return _size; }
            // Setting can expose slots between the old Length and the capacity without clearing
            // them, so they show whatever the array holds: zeros from allocation or values left by
            // earlier removals.
            set
            {
                if (value > _cap || value < 0)
                    throw new ArgumentOutOfRangeException("value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                _size = value;
            }
        }
        public ushort this[int index]
        {
            get
            {
                // Only the upper bound against Length is checked here; a negative index is left to
                // the array's own bounds check.
                if (_size <= index) throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
                return _items[index];
            }
            set
            {
                if (index < _size) _items[index] = value;
                else throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
            }
        }
        /// <summary>
        /// Turns a pointer into the backing array into an item index: the byte distance divided by
        /// 2, the size of a ushort. Positions below Length are accepted, and allCapacity also
        /// admits positions up to Capacity - 1. Example: a pointer 6 bytes past the start gives
        /// index 3.
        /// </summary>
        public int PointerIndex(void* pointer, bool allCapacity)
        {
            if (_cap == 0) throw new InvalidOperationException(Errors.ARRAY_EMPTY);
            fixed (ushort* ptr = _items)
            {
                long pos = (((long)pointer) - ((long)ptr)) / 2;
                if (pos < 0 || (pos >= _size && (pos >= _cap || !allCapacity)))
                    throw new InvalidOperationException(Errors.ARRAY_POINTER_ERROR);
                return (int)pos;
            }
        }




        /// <summary>
        /// Grows the storage first if it is full, then writes at _size and advances it.
        /// </summary>
        public void Append(ushort item)
        {
            EnsureAppend();
            _items[_size++] = item;
        }
        /// <summary>
        /// A value of 0 is handed to AppendBlank, which clears instead of filling. count 0 does
        /// nothing, 1 takes the single-item path and a negative count throws, while larger counts
        /// reserve room once and fill the tail in one call.
        /// </summary>
        public void Append(ushort item, int count)
        {
            if (item == 0) AppendBlank(count);
            else if (count < 2)
            {
                if (count == 1) Append(item);
                else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            else
            {
                EnsureAppend(count);
                // The array is pinned only after EnsureAppend, because growth can replace _items
                // and an earlier pin would point at the discarded array.
                fixed (ushort* ptr = _items)
                    General.Fill(ptr + _size, count, item);
                _size += count;
            }
        }
        /// <summary>
        /// Appends one item with value 0.
        /// </summary>
        public void AppendBlank()
        {
            EnsureAppend();
            _items[_size++] = 0;
        }
        /// <summary>
        /// Appends count zero items; the tail slots are cleared explicitly because reused storage
        /// can still hold values from removed items.
        /// </summary>
        public void AppendBlank(int count)
        {
            if (count < 2)
            {
                if (count == 1) AppendBlank();
                else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            else
            {
                EnsureAppend(count);
                fixed (ushort* ptr = _items) General.Clean(ptr + _size, count);
                _size += count;
            }
        }
        /// <summary>
        /// Empty arrays are skipped before pinning, because fixed yields a null pointer for an
        /// empty array.
        /// </summary>
        public void Append(ushort[] arr)
        {
            int count = arr.Length;
            if (count != 0) fixed (ushort* ptr = arr) Append(ptr, count);
        }
        /// <summary>
        /// Appends the first count items of arr; only the upper bound is checked here, and a
        /// negative count is rejected by the pointer overload.
        /// </summary>
        public void Append(ushort[] arr, int count)
        {
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (ushort* ptr = arr) Append(ptr, count);
        }
        /// <summary>
        /// Appends arr[arrIndex] through arr[arrIndex + count - 1], checking the range against arr
        /// before pinning.
        /// </summary>
        public void Append(ushort[] arr, int arrIndex, int count)
        {
            if (arrIndex < 0 || arr.Length < (arrIndex + count))
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (ushort* ptr = arr) Append(ptr + arrIndex, count);
        }
        /// <summary>
        /// Array and byte overloads end here. count 1 reads one item, 0 does nothing and a negative
        /// count throws; larger counts reserve room and copy in bulk from a source that must hold
        /// count readable items.
        /// </summary>
        public void Append(ushort* arr, int count)
        {
            if (count < 2)
            {
                if (count == 1) Append(*arr);
                else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            else
            {
                EnsureAppend(count);
                fixed (ushort* ptr = _items)
                    General.Copy(arr, ptr + _size, count);
                _size += count;
            }
        }




        /// <summary>
        /// Keeps the storage and its stale values and only drops the count, so a later Length
        /// increase or SetLengthToCapacity can expose the old values.
        /// </summary>
        public void Clear()
        {
            _size = 0;
        }
        /// <summary>
        /// Drops the storage entirely; the next growth allocates anew from zero capacity.
        /// </summary>
        public void ClearCompact()
        {
            _size = 0;
            _cap = 0;
            _items = null;
        }
        /// <summary>
        /// Shrinks storage to exactly the live items and does nothing when already full; an empty
        /// list releases its array and ends with _items null and capacity 0.
        /// </summary>
        public void Compact()
        {
            if (_size != _cap)
            {
                if (_size != 0)
                {
                    ushort[] items = new ushort[_size];
                    fixed (ushort* ptr1 = _items, ptr2 = items)
                        General.Copy(ptr1, ptr2, _size);
                    _items = items;
                }
                else _items = null;
                _cap = _size;
            }
        }
        /// <summary>
        /// Copies all live items to raw memory; the destination must have room for Length items,
        /// since its size is not known here.
        /// </summary>
        public void CopyTo(ushort* arr)
        {
            if (_size != 0)
                fixed (ushort* ptr = _items)
                    General.Move(ptr, arr, _size);
        }
        /// <summary>
        /// Copies the items from startIndex to the end; a startIndex equal to Length copies
        /// nothing.
        /// </summary>
        public void CopyTo(ushort* arr, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (_size != startIndex)
                fixed (ushort* ptr = _items)
                    General.Move(ptr + startIndex, arr, _size - startIndex);
        }
        /// <summary>
        /// Copies count items from startIndex to raw memory; when startIndex equals Length the
        /// check has already forced count to 0 and the copy is skipped.
        /// </summary>
        public void CopyTo(ushort* arr, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (_size != startIndex)
                fixed (ushort* ptr = _items)
                    General.Move(ptr + startIndex, arr, count);
        }
        /// <summary>
        /// The destination must hold at least Length items; an empty list writes nothing and does
        /// not look at arr.
        /// </summary>
        public void CopyTo(ushort[] arr)
        {
            if (_size != 0)
            {
                if (arr.Length < _size)
                    throw new ArgumentOutOfRangeException(
                        "arr", arr.Length, Errors.ARRAY_SMALL_DEST);
                fixed (ushort* ptr1 = _items, ptr2 = arr)
                    General.Copy(ptr1, ptr2, _size);
            }
        }
        /// <summary>
        /// Copies the tail from startIndex into the start of arr, and the length is worked out
        /// first so the same value drives the size check and the copy. Example: Length 10 and
        /// startIndex 4 copy 6 items, so arr needs at least 6 slots.
        /// </summary>
        public void CopyTo(ushort[] arr, int startIndex)
        {
            int count = _size - startIndex;
            if (startIndex > _size || startIndex < 0 || count > arr.Length)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (ushort* ptr1 = _items, ptr2 = arr)
                    General.Copy(ptr1 + startIndex, ptr2, count);
        }
        /// <summary>
        /// Copies count items from startIndex into the start of arr, checking both the source range
        /// and arr's length.
        /// </summary>
        public void CopyTo(ushort[] arr, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0 || count > arr.Length)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (ushort* ptr1 = _items, ptr2 = arr)
                    General.Copy(ptr1 + startIndex, ptr2, count);
        }



        public void EnsureAppend()
        {
            // Grows only when full, using the single-item growth tier.
            if (_size == _cap) setCapacity(newMinCap(1));
        }
        public void EnsureAppend(int items)
        {
            // Grows when items more would exceed capacity, sized by newMinCap for that batch;
            // callers pin _items only after this call, since it may replace the array.
            if ((items + _size) > _cap) setCapacity(newMinCap(items));
        }



        /// <summary>
        /// Same as the ArrayCopy getter: a new array of the live items, or the shared empty array.
        /// </summary>
        public ushort[] GetCopy() { return ArrayCopy; }
        /// <summary>
        /// Copies the first count items; count 0 gives a new zero-length array rather than the
        /// shared empty one.
        /// </summary>
        public ushort[] GetCopy(int count)
        {
            if (_size < count || count < 0)
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            ushort[] items = new ushort[count];
            if (count != 0)
                fixed (ushort* ptr1 = _items, ptr2 = items)
                    General.Copy(ptr1, ptr2, count);
            return items;
        }
        public ushort[] GetCopy(int startIndex, int count)
        {
            // Testing (_size - startIndex) < count bounds the range without adding startIndex and
            // count.
            if ((_size - startIndex) < count || count < 0 || startIndex < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            ushort[] items = new ushort[count];
            if (count != 0)
                fixed (ushort* ptr1 = _items, ptr2 = items)
                    General.Copy(ptr1 + startIndex, ptr2, count);
            return items;
        }
        /// <summary>
        /// count 1 goes to RemoveAt, and count 0 returns without checking startIndex. A range that
        /// reaches the end only cuts the count; otherwise General.Cut gets the live length, start
        /// and count, and _size then drops by count. Example: Length 10 and RemoveRange(2, 3) leave
        /// 7 items, with old items 5..9 at 2..6.
        /// </summary>
        public void RemoveRange(int startIndex, int count)
        {
            if (count < 2)
            {
                if (count == 1)
                {
                    RemoveAt(startIndex);
                    return;
                }
                else if (count < 0)
                    throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            else
            {
                int startIndex2 = startIndex + count;
                if (startIndex < 0 || startIndex2 > _size)
                    throw new ArgumentOutOfRangeException(
                        "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                if (startIndex2 == _size)
                {
                    _size = startIndex;
                    return;
                }
                else
                    fixed (ushort* ptr = _items)
                        General.Cut(ptr, _size, startIndex, count, false);
                _size -= count;
            }
        }
        /// <summary>
        /// Opens one slot at index (0..Length) through Reserve, which may reallocate, then writes
        /// the item into it.
        /// </summary>
        public void Insert(int index, ushort item)
        {
            Reserve(index); _items[index] = item;
        }
        /// <summary>
        /// Opens count slots, then fills them; Reserve checks the position, and Set passes a 0 item
        /// on to SetBlank.
        /// </summary>
        public void Insert(int startIndex, ushort item, int count)
        {
            Reserve(startIndex, count);
            Set(startIndex, item, count);
        }
        /// <summary>
        /// Inserts one 0 item; the slot is written explicitly because Reserve leaves it holding
        /// whatever was there.
        /// </summary>
        public void InsertBlank(int index)
        {
            Reserve(index);
            _items[index] = 0;
        }
        /// <summary>
        /// Inserts count zero items, with SetBlank clearing the reserved range.
        /// </summary>
        public void InsertBlank(int startIndex, int count)
        {
            Reserve(startIndex, count);
            SetBlank(startIndex, count);
        }
        /// <summary>
        /// Empty arrays are skipped before pinning, since fixed gives null for them; others go
        /// through the pointer overload.
        /// </summary>
        public void Insert(int startIndex, ushort[] arr)
        {
            int count = arr.Length;
            if (count != 0) fixed (ushort* ptr = arr) Insert(startIndex, ptr, count);
        }
        public void Insert(int startIndex, ushort[] arr, int count)
        {
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (ushort* ptr = arr) Insert(startIndex, ptr, count);
        }
        public void Insert(int startIndex, ushort[] arr, int arrIndex, int count)
        {
            if (arrIndex < 0 || arr.Length < (arrIndex + count))
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (ushort* ptr = arr) Insert(startIndex, ptr + arrIndex, count);
        }
        /// <summary>
        /// Reserve opens count slots at startIndex, moving the tail up, and Set then copies the
        /// source over those slots.
        /// </summary>
        public void Insert(int startIndex, ushort* arr, int count)
        {
            Reserve(startIndex, count);
            Set(startIndex, arr, count);
        }
        /// <summary>
        /// Decrements the count first; when the removed item was the last one nothing moves,
        /// otherwise the following items shift down one. Example: Length 5 and RemoveAt(1) copy
        /// items 2..4 into 1..3 and leave Length 4.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (index >= _size || index < 0)
                throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if ((--_size) != index)
                fixed (ushort* ptr = _items)
                    General.Copy(ptr + (index + 1), ptr + index, _size - index);
        }
        /// <summary>
        /// Truncates at startIndex; the storage and the values beyond it remain.
        /// </summary>
        public void RemoveRange(int startIndex)
        {
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _size = startIndex;
        }
        /// <summary>
        /// Replaces everything from startIndex to the end with r, so the list ends up startIndex +
        /// r.Length long; an empty r only truncates.
        /// </summary>
        public void ReplaceRange(int startIndex, ushort[] r)
        {
            int lr;
            if ((lr = r.Length) == 0) RemoveRange(startIndex);
            else
                fixed (ushort* pr = r) ReplaceRange(startIndex, pr, lr);
        }
        /// <summary>
        /// Replaces count items at startIndex with r, which may be longer or shorter; an empty r
        /// only removes the range.
        /// </summary>
        public void ReplaceRange(int startIndex, int count, ushort[] r)
        {
            int lr;
            if ((lr = r.Length) == 0)
                RemoveRange(startIndex, count);
            else
                fixed (ushort* pr = r) ReplaceRange(
                    startIndex, count, pr, lr);
        }
        /// <summary>
        /// Truncates at startIndex and appends the new items, so the old tail after startIndex is
        /// dropped rather than kept.
        /// </summary>
        public void ReplaceRange(int startIndex, ushort* pr, int lr)
        {
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex",
                    startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _size = startIndex;
            Append(pr, lr);
        }
        public void ReplaceRange(int startIndex, int count, ushort* pr, int lr)
        {
            // A replacement no longer than the old range overwrites in place and the surplus old
            // items are removed. Example: count 5 and lr 3 write 3 items and remove 2 at
            // startIndex + 3.
            if (count >= lr)
            {
                Set(startIndex, pr, lr);
                if (count > lr) RemoveRange(startIndex + lr, count - lr);
            }
            else
            {
                if (count < 1)
                {
                    // A zero-length range becomes a plain insertion.
                    if (count == 0)
                    {
                        Insert(startIndex, pr, lr);
                        return;
                    }
                    throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                }
                // A longer replacement opens lr - count slots just after the old range, then
                // writes all lr items from startIndex. Example: count 2 and lr 5 reserve 3 slots
                // at startIndex + 2.
                Reserve(startIndex + count, lr - count);
                Set(startIndex, pr, lr);
            }
        }
        /// <summary>
        /// Reverses the live items in place; fewer than 2 items need no work.
        /// </summary>
        public void Reverse()
        {
            if (_size > 1)
                fixed (ushort* ptr = _items)
                    Sort.Reverse(ptr, _size);
        }
        /// <summary>
        /// Reverses count items from startIndex in place, after checking the range.
        /// </summary>
        public void Reverse(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1)
                fixed (ushort* ptr = _items)
                    Sort.Reverse(ptr + startIndex, count);
        }
        /// <summary>
        /// Opens one slot at index by raising Length; the slot's value is unspecified (zero in a
        /// new array, the old value after a shift), so callers overwrite it. An index equal to
        /// Length is an append.
        /// </summary>
        public void Reserve(int index)
        {
            if (index < 0 || index > _size)
                throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (index == _size) { EnsureAppend(); }
            else if (_size == _cap)
            {
                // When full, a new array is built with the gap already in place, so the head and
                // the tail are each copied once instead of growing and then shifting.
                ushort[] items = newArraySum(1);
                fixed (ushort* ptr1 = _items, ptr2 = items)
                {
                    if (index != 0)
                        General.Copy(ptr1, ptr2, index);
                    // Example: Length 4 and index 1: item 0 stays at 0, items 1..3 land at 2..4,
                    // and slot 1 is the gap.
                    General.Copy(ptr1 + index, ptr2 + (index + 1), _size - index);
                }
                _items = items;
            }
            else
                fixed (ushort* ptr = _items)
                    General.Move(ptr + index, ptr + (index + 1), _size - index);
            // Runs for all three branches, including the append case, where EnsureAppend only made
            // room.
            _size++;
        }
        /// <summary>
        /// Opens count unset slots at startIndex; count 0 returns before any check, and count 1
        /// uses the single-slot version. Example: Length 6 and Reserve(2, 3) give Length 9, old
        /// items 2..5 move to 5..8, and slots 2..4 are open.
        /// </summary>
        public void Reserve(int startIndex, int count)
        {
            if (count != 0)
            {
                if (count == 1)
                {
                    Reserve(startIndex);
                    return;
                }
                if (startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE);
                // Reserving at the end is an append of count unset slots.
                if (startIndex == _size)
                {
                    EnsureAppend(count);
                    _size += count;
                }
                else if (startIndex > _size)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.SUPERIOR_ARRAY);
                else
                {
                    // Same layout as the single-slot case: a new array with the gap in place when
                    // over capacity, or else a shift of the tail within the current array.
                    int size = _size + count;
                    if (size > _cap)
                    {
                        ushort[] items = newArraySum(count);
                        fixed (ushort* ptr1 = _items, ptr2 = items)
                        {
                            if (startIndex != 0)
                                General.Copy(ptr1, ptr2, startIndex);
                            General.Copy(ptr1 + startIndex, ptr2 + (startIndex + count), _size - startIndex);
                        }
                        _items = items;
                    }
                    else
                        fixed (ushort* ptr = _items)
                            General.Move(ptr + startIndex, ptr + (startIndex + count), _size - startIndex);
                    _size = size;
                }
            }
        }
        /// <summary>
        /// Overwrites one item through the indexer's bounds check.
        /// </summary>
        public void Set(int index, ushort item)
        {
            this[index] = item;
        }
        /// <summary>
        /// count 1 uses the indexer and a 0 item goes to SetBlank, so the range check below serves
        /// the remaining cases; count 0 writes nothing.
        /// </summary>
        public void Set(int startIndex, ushort item, int count)
        {
            if (count == 1)
            {
                this[startIndex] = item;
                return;
            }
            else if (item == 0)
            {
                SetBlank(startIndex, count);
                return;
            }
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (ushort* ptr = _items)
                    General.Fill(ptr + startIndex, count, item);
        }
        /// <summary>
        /// Overwrites one item with 0.
        /// </summary>
        public void SetBlank(int index)
        {
            this[index] = 0;
        }
        /// <summary>
        /// Clears count items from startIndex after the range check; count 1 goes through the
        /// indexer.
        /// </summary>
        public void SetBlank(int startIndex, int count)
        {
            if (count == 1)
            {
                this[startIndex] = 0;
                return;
            }
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (ushort* ptr = _items)
                    General.Clean(ptr + startIndex, count);
        }
        /// <summary>
        /// Within capacity a smaller count truncates and a larger one exposes slots, cleared only
        /// when clean is set. Beyond capacity, exact allocates count slots, and otherwise the
        /// growth policy is asked for count - Length more; new arrays are already zero. Example:
        /// Length 10, capacity 16, SetLength(20, false, false) uses newMinCap(10) = round(10 + 1 +
        /// 10) = round(21).
        /// </summary>
        public void SetLength(int count, bool exact, bool clean)
        {
            if (count <= _cap)
            {
                if (count <= _size)
                {
                    if (count < 0)
                        throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                }
                else
                {
                    if (clean)
                        fixed (ushort* ptr = _items)
                            General.Clean(ptr + _size, count - _size);
                }
            }
            else
            {
                ushort[] items;
                if (exact)
                {
                    items = new ushort[count];
                    _cap = count;
                }
                else items = newArraySum(count - _size);
                if (_size != 0)
                    fixed (ushort* ptr1 = _items, ptr2 = items)
                        General.Copy(ptr1, ptr2, _size);
                _items = items;
            }
            _size = count;
        }
        /// <summary>
        /// Makes every allocated slot a live item; clean zeroes the newly exposed slots, otherwise
        /// they keep stale values.
        /// </summary>
        public void SetLengthToCapacity(bool clean)
        {
            if (_size != _cap)
            {
                if (clean)
                    fixed (ushort* ptr = _items)
                        General.Clean(ptr + _size, _cap - _size);
                _size = _cap;
            }
        }
        /// <summary>
        /// Overwrites items from startIndex with arr; empty arrays are skipped before pinning.
        /// </summary>
        public void Set(int startIndex, ushort[] arr)
        {
            int count;
            if ((count = arr.Length) != 0)
                fixed (ushort* ptr = arr) Set(startIndex, ptr, count);
        }
        /// <summary>
        /// Overwrites with the first count items of arr; only the upper bound is checked here.
        /// </summary>
        public void Set(int startIndex, ushort[] arr, int count)
        {
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (ushort* ptr = arr) Set(startIndex, ptr, count);
        }
        /// <summary>
        /// Overwrites with arr[arrIndex] through arr[arrIndex + count - 1], checked against arr
        /// before pinning.
        /// </summary>
        public void Set(int startIndex, ushort[] arr, int arrIndex, int count)
        {
            if (arrIndex < 0 || arr.Length < (arrIndex + count))
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (ushort* ptr = arr) Set(startIndex, ptr + arrIndex, count);
        }
        /// <summary>
        /// The target range must lie within Length, so this never grows the list; count 1 writes
        /// one item through the indexer.
        /// </summary>
        public void Set(int startIndex, ushort* arr, int count)
        {
            if (count == 1)
            {
                this[startIndex] = *arr;
                return;
            }
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (ushort* ptr = _items)
                    General.Copy(arr, ptr + startIndex, count);
        }
        /// <summary>
        /// Sorts the live items ascending in place; fewer than 2 need no work.
        /// </summary>
        public void SortAscending()
        {
            if (_size > 1)
                fixed (ushort* ptr = _items)
                    Sort.Ascending(ptr, _size);
        }
        /// <summary>
        /// Sorts only the given range ascending; items outside it stay where they are.
        /// </summary>
        public void SortAscending(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1)
                fixed (ushort* ptr = _items)
                    Sort.Ascending(ptr + startIndex, count);
        }
        /// <summary>
        /// Sorts the live items descending in place.
        /// </summary>
        public void SortDescending()
        {
            if (_size > 1)
                fixed (ushort* ptr = _items)
                    Sort.Descending(ptr, _size);
        }
        /// <summary>
        /// Sorts only the given range descending, after the range check.
        /// </summary>
        public void SortDescending(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1)
                fixed (ushort* ptr = _items)
                    Sort.Descending(ptr + startIndex, count);
        }
        /// <summary>
        /// Shuffles the live items in place through Sort.Randomize.
        /// </summary>
        public void SortRandom()
        {
            if (_size > 1)
                fixed (ushort* ptr = _items)
                    Sort.Randomize(ptr, _size);
        }
        /// <summary>
        /// Shuffles only the given range; items outside it stay where they are.
        /// </summary>
        public void SortRandom(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1)
                fixed (ushort* ptr = _items)
                    Sort.Randomize(ptr + startIndex, count);
        }
        /// <summary>
        /// Overwrites two consecutive items; the check requires the last one written, startIndex +
        /// 1, to be below Length.
        /// </summary>
        public void SetItems(int startIndex, ushort item0,
            ushort item1)
        {
            if (startIndex < 0 || (startIndex + 1) >= _size)
                throw new ArgumentOutOfRangeException(
                    "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            fixed (ushort* ptr = _items)
            {
                ptr[startIndex] = item0;
                ptr[startIndex + 1] = item1;
            }
        }
        /// <summary>
        /// Overwrites three consecutive items; startIndex + 2 must be below Length.
        /// </summary>
        public void SetItems(int startIndex, ushort item0,
            ushort item1, ushort item2)
        {
            if (startIndex < 0 || (startIndex + 2) >= _size)
                throw new ArgumentOutOfRangeException(
                    "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            fixed (ushort* ptr = _items)
            {
                ptr[startIndex] = item0;
                ptr[startIndex + 1] = item1;
                ptr[startIndex + 2] = item2;
            }
        }
        /// <summary>
        /// Overwrites four consecutive items; startIndex + 3 must be below Length.
        /// </summary>
        public void SetItems(int startIndex, ushort item0,
            ushort item1, ushort item2, ushort item3)
        {
            if (startIndex < 0 || (startIndex + 3) >= _size)
                throw new ArgumentOutOfRangeException(
                    "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            fixed (ushort* ptr = _items)
            {
                ptr[startIndex] = item0;
                ptr[startIndex + 1] = item1;
                ptr[startIndex + 2] = item2;
                ptr[startIndex + 3] = item3;
            }
        }
        /// <summary>
        /// Opens two slots with Reserve and writes them; the pin comes after Reserve because
        /// Reserve may swap the array.
        /// </summary>
        public void InsertItems(int startIndex, ushort item0,
            ushort item1)
        {
            Reserve(startIndex, 2);
            fixed (ushort* ptr = _items)
            {
                ptr[startIndex] = item0;
                ptr[startIndex + 1] = item1;
            }
        }
        /// <summary>
        /// Opens three slots with Reserve, then pins the possibly new array and writes them.
        /// </summary>
        public void InsertItems(int startIndex, ushort item0,
            ushort item1, ushort item2)
        {
            Reserve(startIndex, 3);
            fixed (ushort* ptr = _items)
            {
                ptr[startIndex] = item0;
                ptr[startIndex + 1] = item1;
                ptr[startIndex + 2] = item2;
            }
        }
        /// <summary>
        /// Opens four slots with Reserve, then pins the possibly new array and writes them.
        /// </summary>
        public void InsertItems(int startIndex, ushort item0,
            ushort item1, ushort item2, ushort item3)
        {
            Reserve(startIndex, 4);
            fixed (ushort* ptr = _items)
            {
                ptr[startIndex] = item0;
                ptr[startIndex + 1] = item1;
                ptr[startIndex + 2] = item2;
                ptr[startIndex + 3] = item3;
            }
        }
        /// <summary>
        /// Makes room for two items, then writes them at the current end and advances Length by 2.
        /// </summary>
        public void AppendItems(ushort item0, ushort item1)
        {
            EnsureAppend(2);
            fixed (ushort* ptr = _items)
            {
                ptr[_size] = item0;
                ptr[_size + 1] = item1;
                _size += 2;
            }
        }
        /// <summary>
        /// Makes room for three items, then writes them at the current end.
        /// </summary>
        public void AppendItems(ushort item0, ushort item1, ushort item2)
        {
            EnsureAppend(3);
            fixed (ushort* ptr = _items)
            {
                ptr[_size] = item0;
                ptr[_size + 1] = item1;
                ptr[_size + 2] = item2;
                _size += 3;
            }
        }
        /// <summary>
        /// Makes room for four items, then writes them at the current end.
        /// </summary>
        public void AppendItems(ushort item0,
            ushort item1, ushort item2, ushort item3)
        {
            EnsureAppend(4);
            fixed (ushort* ptr = _items)
            {
                ptr[_size] = item0;
                ptr[_size + 1] = item1;
                ptr[_size + 2] = item2;
                ptr[_size + 3] = item3;
                _size += 4;
            }
        }




        /// <summary>
        /// Runs Comp.BinarySearch over the live items, which must be sorted ascending. With first
        /// set, a positive hit is walked back over equal neighbours to the start of their run, and
        /// results of 0 or below come back unchanged. Example: {1,3,3,3,7} with a hit for 3 at 2
        /// moves to 1.
        /// </summary>
        public int BinarySearch(ushort item, bool first)
        {
            if (_size == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int pos = Comp.BinarySearch(ptr, _size, item);
                if (first && pos > 0) { while (ptr[pos - 1] == item) { if ((--pos) == 0) break; } }
                return pos;
            }
        }
        /// <summary>
        /// Orders by the first differing item, and when one list is a prefix of the other the
        /// shorter is less; the same instance gives 0, null sorts below any list, and two empty
        /// lists are equal. A -1 from Comp.Compare is taken as no difference, and any other value
        /// as the index of the first difference.
        /// </summary>
        public int CompareTo(UShorts col2)
        {
            if (ReferenceEquals(this, col2)) return 0;
            int length;
            if (col2 == null) return 1;
            if ((length = col2._size) == 0) { if (_size == 0) return 0; return 1; }
            if (_size == 0) return -1;
            int sig;
            // Compares over the shorter length, and sig holds the answer used when that common
            // part matches. Example: {1,2} against {1,2,3} returns -1; {1,5} against {1,2,3}
            // differs at 1 and returns 1.
            if (length > _size)
            {
                length = _size;
                sig = -1;
            }
            else if (length != _size)
            {
                length = col2._size;
                sig = 1;
            }
            else
            {
                length = _size;
                sig = 0;
            }
            fixed (ushort* ptr1 = _items, ptr2 = col2._items)
                if ((length = Comp.Compare(ptr1, ptr2, length)) == -1) return sig;
                else return ((ptr1[length] < ptr2[length]) ? -1 : 1);
        }
        /// <summary>
        /// Same ordering against a plain array; a null array sorts below this list.
        /// </summary>
        public int CompareTo(ushort[] array2)
        {
            int length;
            if (array2 == null) return 1;
            if ((length = array2.Length) == 0) { if (_size == 0) return 0; return 1; }
            if (_size == 0) return -1;
            int sig;
            if (length > _size)
            {
                length = _size;
                sig = -1;
            }
            else if (length != _size)
            {
                // When the array is shorter, length already holds its length, so only the sign is
                // set.
                sig = 1;
            }
            else
            {
                sig = 0;
            }
            fixed (ushort* ptr1 = _items, ptr2 = array2)
                if ((length = Comp.Compare(ptr1, ptr2, length)) == -1) return sig;
                else return ((ptr1[length] < ptr2[length]) ? -1 : 1);
        }
        /// <summary>
        /// Compares this list from startIndex with array2 from arrIndex by the same rules. A start
        /// at or past either end is an empty tail: both empty give 0, an empty array tail gives 1,
        /// an empty list tail gives -1. Example: {9,1,2} from 1 against {0,1,2,5} from 1 returns
        /// -1.
        /// </summary>
        public int CompareTo(ushort[] array2, int startIndex, int arrIndex)
        {
            if (startIndex < 0 || arrIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);
            int length2;
            if ((length2 = array2.Length) <= arrIndex)
            {
                if (startIndex < _size) return 1;
                return 0;
            }
            if (startIndex >= _size) return -1;
            int length = _size - startIndex;
            int sig;
            // length2 becomes the array tail's length inside the test itself.
            if (length < (length2 -= arrIndex))
            {
                sig = -1;
            }
            else if (length != length2)
            {
                length = length2;
                sig = 1;
            }
            else sig = 0;
            fixed (ushort* ptr1 = _items, ptr2 = array2)
                if ((length = Comp.Compare(ptr1 + startIndex, ptr2 + arrIndex, length)) == -1) return sig;
                else return ((ptr1[startIndex + length] < ptr2[arrIndex + length]) ? -1 : 1);
        }
        /// <summary>
        /// Like the tail comparison but it stops after count items: if both tails hold at least
        /// count items, only those are compared and a tie gives 0, while a shorter tail settles the
        /// tie as in the unlimited version. count 0 returns 0 before the end checks.
        /// </summary>
        public int CompareTo(ushort[] array2, int startIndex, int arrIndex, int count)
        {
            if (startIndex < 0 || arrIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);
            if (count < 1)
            {
                if (count == 0) return 0;
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            int length2;
            if ((length2 = array2.Length) <= arrIndex)
            {
                if (startIndex < _size) return 1;
                return 0;
            }
            if (startIndex >= _size) return -1;
            length2 -= arrIndex;
            int length = _size - startIndex;
            int sig;
            // Example: a list tail of 3, an array tail of 10 and count 5 compare 3 items and a tie
            // gives -1; tails of 8 and 8 with count 5 compare 5 items and a tie gives 0.
            if (length < count)
            {
                if (length2 < count)
                {
                    if (length < length2)
                    {
                        count = length;
                        sig = -1;
                    }
                    else if (length != length2)
                    {
                        count = length2;
                        sig = 1;
                    }
                    else
                    {
                        count = length;
                        sig = 0;
                    }
                }
                else
                {
                    count = length;
                    sig = -1;
                }
            }
            else if (length2 < count)
            {
                count = length2;
                sig = 1;
            }
            else sig = 0;
            fixed (ushort* ptr1 = _items, ptr2 = array2)
                if ((count = Comp.Compare(ptr1 + startIndex, ptr2 + arrIndex, count)) == -1) return sig;
                else return ((ptr1[startIndex + count] < ptr2[arrIndex + count]) ? -1 : 1);
        }
        /// <summary>
        /// Compares up to count items from startIndex with raw memory that must hold count items.
        /// Only the list side can run short: then its shorter range is compared and a tie gives -1;
        /// a startIndex at or past Length returns -1.
        /// </summary>
        public int CompareTo(ushort* p2, int startIndex, int count)
        {
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            if (count < 1)
            {
                if (count == 0) return 0;
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (startIndex >= _size) return -1;
            int length = _size - startIndex;
            int sig;
            if (length < count)
            {
                count = length;
                sig = -1;
            }
            else sig = 0;
            fixed (ushort* ptr1 = _items)
                if ((count = Comp.Compare(ptr1 + startIndex, p2, count)) == -1) return sig;
                else return ((ptr1[startIndex + count] < p2[count]) ? -1 : 1);
        }
        /// <summary>
        /// last scans with Comp.LastIndexOf and tests for a result other than -1; otherwise
        /// Comp.Exist answers directly. An empty list is false.
        /// </summary>
        public bool Contains(ushort item, bool last)
        {
            if (_size == 0) return false;
            fixed (ushort* ptr = _items)
            {
                if (!last) return Comp.Exist(ptr, _size, item);
                return Comp.LastIndexOf(ptr, _size, item) != -1;
            }
        }
        /// <summary>
        /// Counts occurrences from startIndex to the end; startIndex equal to Length gives 0.
        /// </summary>
        public int CountOf(ushort item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return 0;
            fixed (ushort* ptr = _items) return Comp.Count(ptr + startIndex, _size - startIndex, item);
        }
        /// <summary>
        /// Counts occurrences within count items from startIndex.
        /// </summary>
        public int CountOf(ushort item, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return 0;
            fixed (ushort* ptr = _items) return Comp.Count(ptr + startIndex, count, item);
        }
        /// <summary>
        /// Counts the items from startIndex on that equal any value in items; an empty set or an
        /// empty span gives 0.
        /// </summary>
        public int CountOfAny(int startIndex, ushort[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || startIndex == _size) return 0;
            fixed (ushort* ptr1 = _items, ptr2 = items)
                return Comp.CountAny(ptr1 + startIndex, _size - startIndex, ptr2, lf, false);
        }
        /// <summary>
        /// Counts items equal to any value in items within count items from startIndex.
        /// </summary>
        public int CountOfAny(int startIndex, int count, ushort[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || count == 0) return 0;
            fixed (ushort* ptr1 = _items, ptr2 = items)
                return Comp.CountAny(ptr1 + startIndex, count, ptr2, lf, false);
        }
        /// <summary>
        /// Same as the array form, with the value set given as lf items at pf.
        /// </summary>
        public int CountOfAny(int startIndex, ushort* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return 0;
            fixed (ushort* ptr = _items) return Comp.CountAny(ptr + startIndex, _size - startIndex, pf, lf, false);
        }
        /// <summary>
        /// Range form with the value set at pf; lf below 1 gives 0.
        /// </summary>
        public int CountOfAny(int startIndex, int count, ushort* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return 0;
            fixed (ushort* ptr = _items) return Comp.CountAny(ptr + startIndex, count, pf, lf, false);
        }
        /// <summary>
        /// Equal when both hold the same live items in order, ignoring capacity and stale slots;
        /// lists of 0 or 1 items are compared without pinning.
        /// </summary>
        public bool Equals(UShorts col2)
        {
            if (ReferenceEquals(this, col2)) return true;
            if (col2 == null || _size != col2._size) return false;
            if (_size < 2) { if (_size == 0 || (_items[0] == col2._items[0])) return true; return false; }
            fixed (ushort* ptr1 = _items, ptr2 = col2._items) return Comp.Equal(ptr1, ptr2, _size);
        }
        /// <summary>
        /// Tests whether the list begins with array2, comparing only array2.Length leading items,
        /// so a longer list with a matching prefix counts as equal and an empty array always
        /// matches. StartsWith relies on this. Example: {4,5,6} with {4,5} gives true.
        /// </summary>
        public bool Equals(ushort[] array2)
        {
            int length;
            if ((length = array2.Length) < 2) { if (length == 0 || ((_size != 0) && array2[0] == _items[0])) return true; return false; }
            if (length > _size) return false;
            fixed (ushort* ptr1 = _items, ptr2 = array2) return Comp.Equal(ptr1, ptr2, length);
        }
        /// <summary>
        /// Tests whether array2 appears at startIndex; an empty array matches at any non-negative
        /// startIndex.
        /// </summary>
        public bool Equals(ushort[] array2, int startIndex)
        {
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            int length;
            if ((length = array2.Length) < 2)
            {
                if (length == 0 || (_size > startIndex) && array2[0] == _items[startIndex])
                    return true;
                return false;
            }
            if ((length + startIndex) > _size) return false;
            fixed (ushort* ptr1 = _items, ptr2 = array2)
                return Comp.Equal(ptr1 + startIndex, ptr2, length);
        }
        /// <summary>
        /// Prefix test against count items of raw memory; count 0 is true, and a list shorter than
        /// count is false.
        /// </summary>
        public bool Equals(ushort* p2, int count)
        {
            if (count < 2)
            {
                if (count == 1) { if (_size != 0 && (_items[0] == (*p2))) return true; return false; }
                if (count == 0) return true;
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (count > _size) return false;
            fixed (ushort* ptr = _items) return Comp.Equal(ptr, p2, count);
        }
        /// <summary>
        /// Tests whether the count items at p2 appear at startIndex in this list; a range past
        /// Length is false.
        /// </summary>
        public bool Equals(ushort* p2, int startIndex, int count)
        {
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            if (count < 2)
            {
                if (count == 1)
                {
                    if (_size > startIndex && (_items[startIndex] == (*p2)))
                        return true;
                    return false;
                }
                if (count == 0) return true;
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if ((startIndex + count) > _size) return false;
            fixed (ushort* ptr = _items) return Comp.Equal(ptr + startIndex, p2, count);
        }
        /// <summary>
        /// Searches from startIndex to the end and adds startIndex back to the span-relative hit.
        /// Example: {5,8,5} with IndexOf(5, 1) finds relative 1 and returns 2.
        /// </summary>
        public int IndexOf(ushort item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;
            int r;
            fixed (ushort* ptr = _items)
                r = Comp.IndexOf(ptr + startIndex, _size - startIndex, item);
            if (r == -1) return -1;
            return r + startIndex;
        }
        /// <summary>
        /// Searches count items from startIndex, returning -1 when absent or when count is 0.
        /// </summary>
        public int IndexOf(ushort item, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            int r;
            fixed (ushort* ptr = _items)
                r = Comp.IndexOf(ptr + startIndex, count, item);
            if (r == -1) return -1;
            return r + startIndex;
        }
        /// <summary>
        /// Finds the first item from startIndex that equals any value in items, as a list index.
        /// </summary>
        public int IndexOfAny(int startIndex, ushort[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || startIndex == _size) return -1;
            int r;
            fixed (ushort* ptr1 = _items, ptr2 = items)
                r = Comp.IndexOfAny(ptr1 + startIndex, _size - startIndex, ptr2, lf, false);
            if (r == -1) return -1;
            return r + startIndex;
        }
        /// <summary>
        /// Same search limited to count items from startIndex.
        /// </summary>
        public int IndexOfAny(int startIndex, int count, ushort[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || count == 0) return -1;
            int r;
            fixed (ushort* ptr1 = _items, ptr2 = items)
                r = Comp.IndexOfAny(ptr1 + startIndex, count, ptr2, lf, false);
            if (r == -1) return -1;
            return r + startIndex;
        }
        /// <summary>
        /// Same as the array form, with the value set given as lf items at pf.
        /// </summary>
        public int IndexOfAny(int startIndex, ushort* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;
            int r;
            fixed (ushort* ptr = _items)
                r = Comp.IndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);
            if (r == -1) return -1;
            return r + startIndex;
        }
        /// <summary>
        /// Range form with the value set at pf; lf below 1 or count 0 gives -1.
        /// </summary>
        public int IndexOfAny(int startIndex, int count, ushort* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            int r;
            fixed (ushort* ptr = _items)
                r = Comp.IndexOfAny(ptr + startIndex, count, pf, lf, false);
            if (r == -1) return -1;
            return r + startIndex;
        }
        /// <summary>
        /// startIndex is the lower bound of the span: the search covers startIndex..end and reports
        /// the last hit there, not a backward scan from startIndex. Example: {7,1,7,2} with
        /// LastIndexOf(7, 1) returns 2.
        /// </summary>
        public int LastIndexOf(ushort item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;
            int r;
            fixed (ushort* ptr = _items)
                r = Comp.LastIndexOf(ptr + startIndex, _size - startIndex, item);
            if (r == -1) return -1;
            return r + startIndex;
        }
        /// <summary>
        /// Last occurrence within count items from startIndex, as a list index.
        /// </summary>
        public int LastIndexOf(ushort item, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            int r;
            fixed (ushort* ptr = _items)
                r = Comp.LastIndexOf(ptr + startIndex, count, item);
            if (r == -1) return -1;
            return r + startIndex;
        }
        /// <summary>
        /// Last item from startIndex on that equals any value in items.
        /// </summary>
        public int LastIndexOfAny(int startIndex, ushort[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || startIndex == _size) return -1;
            int r;
            fixed (ushort* ptr1 = _items, ptr2 = items)
                r = Comp.LastIndexOfAny(ptr1 + startIndex, _size - startIndex, ptr2, lf, false);
            if (r == -1) return -1;
            return r + startIndex;
        }
        /// <summary>
        /// Last match of any value in items within count items from startIndex.
        /// </summary>
        public int LastIndexOfAny(int startIndex, int count, ushort[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || count == 0) return -1;
            int r;
            fixed (ushort* ptr1 = _items, ptr2 = items)
                r = Comp.LastIndexOfAny(ptr1 + startIndex, count, ptr2, lf, false);
            if (r == -1) return -1;
            return r + startIndex;
        }
        /// <summary>
        /// Pointer-set form of the tail search for the last match.
        /// </summary>
        public int LastIndexOfAny(int startIndex, ushort* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;
            int r;
            fixed (ushort* ptr = _items)
                r = Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);
            if (r == -1) return -1;
            return r + startIndex;
        }
        /// <summary>
        /// Pointer-set form of the range search for the last match.
        /// </summary>
        public int LastIndexOfAny(int startIndex, int count, ushort* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            int r;
            fixed (ushort* ptr = _items)
                r = Comp.LastIndexOfAny(ptr + startIndex, count, pf, lf, false);
            if (r == -1) return -1;
            return r + startIndex;
        }
        /// <summary>
        /// Compacts the whole list in place, keeping items not equal to item in their order;
        /// Comp.Remove writes the kept count straight into _size and returns the number removed.
        /// </summary>
        public int RemoveAll(ushort item)
        {
            if (_size == 0) return 0;
            fixed (ushort* ptr = _items)
                return Comp.Remove(false, ptr, ptr, _size, out _size, item, false);
        }
        /// <summary>
        /// The span runs to the end of the list, so nothing follows it and Length just drops by the
        /// number removed.
        /// </summary>
        public int RemoveAll(ushort item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return 0;
            fixed (ushort* ptr = _items)
            {
                int pos;
                ushort* ptr2 = ptr + startIndex;
                int r = Comp.Remove(false, ptr2, ptr2, _size - startIndex, out pos, item, false);
                _size -= r;
                return r;
            }
        }
        /// <summary>
        /// After Comp.Remove packs the kept items of the range to its front (pos of them), the
        /// items after the range are copied down behind them. Example: Length 10, startIndex 2,
        /// count 4 and one match give pos 3, the 4 items from 6 move to 5, and Length becomes 9.
        /// </summary>
        public int RemoveAll(ushort item, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return 0;
            fixed (ushort* ptr = _items)
            {
                int pos;
                ushort* ptr2 = ptr + startIndex;
                int r = Comp.Remove(false, ptr2, ptr2, count, out pos, item, false);
                if (r != 0)
                {
                    General.Copy(ptr2 + count, ptr2 + pos, _size - (startIndex + count));
                    _size -= r;
                }
                return r;
            }
        }
        /// <summary>
        /// Like RemoveAll, but it removes items equal to any value in items.
        /// </summary>
        public int RemoveAllAny(ushort[] items)
        {
            int lf;
            if ((lf = items.Length) == 0 || _size == 0) return 0;
            fixed (ushort* ptr1 = _items, ptr2 = items)
                return Comp.RemoveAny(false, ptr1, ptr1, _size, out _size, ptr2, lf, false, false);
        }
        /// <summary>
        /// The span reaches the end, so only Length is reduced afterwards.
        /// </summary>
        public int RemoveAllAny(int startIndex, ushort[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || startIndex == _size) return 0;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int pos;
                ushort* ptr = ptr1 + startIndex;
                int r = Comp.RemoveAny(false, ptr, ptr, _size - startIndex, out pos, ptr2, lf, false, false);
                _size -= r;
                return r;
            }
        }
        /// <summary>
        /// As in the single-value range form, the tail after the range is copied down behind the
        /// pos kept items.
        /// </summary>
        public int RemoveAllAny(int startIndex, int count, ushort[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || count == 0) return 0;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int pos; ushort* ptr = ptr1 + startIndex;
                int r = Comp.RemoveAny(false, ptr, ptr, count, out pos, ptr2, lf, false, false);
                if (r != 0)
                {
                    General.Copy(ptr + count, ptr + pos, _size - (startIndex + count));
                    _size -= r;
                }
                return r;
            }
        }
        /// <summary>
        /// Whole-list removal with the value set given as lf items at pf.
        /// </summary>
        public int RemoveAllAny(ushort* pf, int lf)
        {
            if (lf < 1 || _size == 0) return 0;
            fixed (ushort* ptr = _items)
                return Comp.RemoveAny(false, ptr, ptr, _size, out _size, pf, lf, false, false);
        }
        /// <summary>
        /// Tail removal with the set at pf; no items follow the span, so only Length changes.
        /// </summary>
        public int RemoveAllAny(int startIndex, ushort* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return 0;
            fixed (ushort* ptr = _items)
            {
                int pos;
                ushort* ptr2 = ptr + startIndex;
                int r = Comp.RemoveAny(false, ptr2, ptr2, _size - startIndex, out pos, pf, lf, false, false);
                _size -= r;
                return r;
            }
        }
        /// <summary>
        /// Range removal with the set at pf; the tail after the range closes the gap as in the
        /// array form.
        /// </summary>
        public int RemoveAllAny(int startIndex, int count, ushort* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return 0;
            fixed (ushort* ptr = _items)
            {
                int pos;
                ushort* ptr2 = ptr + startIndex;
                int r = Comp.RemoveAny(false, ptr2, ptr2, count, out pos, pf, lf, false, false);
                if (r != 0)
                {
                    General.Copy(ptr2 + count, ptr2 + pos, _size - (startIndex + count));
                    _size -= r;
                }
                return r;
            }
        }
        /// <summary>
        /// Removes the last occurrence and returns its former index, or -1; RemoveAt only shifts
        /// within the same array, so the pin held here stays valid.
        /// </summary>
        public int RemoveLastOf(ushort item)
        {
            if (_size == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int r;
                if ((r = Comp.LastIndexOf(ptr, _size, item)) != -1) RemoveAt(r);
                return r;
            }
        }
        /// <summary>
        /// Searches startIndex..end and turns the hit into a list index before RemoveAt.
        /// </summary>
        public int RemoveLastOf(ushort item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;
            fixed (ushort* ptr = _items)
            {
                int r;
                if ((r = Comp.LastIndexOf(ptr + startIndex, _size - startIndex, item)) != -1)
                    RemoveAt(r += startIndex);
                return r;
            }
        }
        /// <summary>
        /// Searches count items from startIndex and removes the last hit, returning its list index.
        /// </summary>
        public int RemoveLastOf(ushort item, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int r;
                if ((r = Comp.LastIndexOf(ptr + startIndex, count, item)) != -1)
                    RemoveAt(r += startIndex);
                return r;
            }
        }
        /// <summary>
        /// Removes the last item equal to any value in items and returns its former index, or -1.
        /// </summary>
        public int RemoveLastOfAny(ushort[] items)
        {
            int lf;
            if ((lf = items.Length) == 0 || _size == 0) return -1;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int r;
                if ((r = Comp.LastIndexOfAny(ptr1, _size, ptr2, lf, false)) != -1) RemoveAt(r);
                return r;
            }
        }
        /// <summary>
        /// Tail form; the hit becomes a list index before removal.
        /// </summary>
        public int RemoveLastOfAny(int startIndex, ushort[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || startIndex == _size) return -1;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int r;
                if ((r = Comp.LastIndexOfAny(ptr1 + startIndex, _size - startIndex, ptr2, lf, false)) != -1)
                    RemoveAt(r += startIndex);
                return r;
            }
        }
        /// <summary>
        /// Range form; the hit becomes a list index before removal.
        /// </summary>
        public int RemoveLastOfAny(int startIndex, int count, ushort[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || count == 0) return -1;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int r;
                if ((r = Comp.LastIndexOfAny(ptr1 + startIndex, count, ptr2, lf, false)) != -1)
                    RemoveAt(r += startIndex);
                return r;
            }
        }
        /// <summary>
        /// Pointer-set form over the whole list.
        /// </summary>
        public int RemoveLastOfAny(ushort* pf, int lf)
        {
            if (lf < 1 || _size == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int r;
                if ((r = Comp.LastIndexOfAny(ptr, _size, pf, lf, false)) != -1) RemoveAt(r);
                return r;
            }
        }
        /// <summary>
        /// Pointer-set form over startIndex..end.
        /// </summary>
        public int RemoveLastOfAny(int startIndex, ushort* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;
            fixed (ushort* ptr = _items)
            {
                int r;
                if ((r = Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false)) != -1)
                    RemoveAt(r += startIndex);
                return r;
            }
        }
        /// <summary>
        /// Pointer-set form over count items from startIndex.
        /// </summary>
        public int RemoveLastOfAny(int startIndex, int count, ushort* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int r;
                if ((r = Comp.LastIndexOfAny(ptr + startIndex, count, pf, lf, false)) != -1)
                    RemoveAt(r += startIndex);
                return r;
            }
        }
        /// <summary>
        /// Removes the first occurrence and returns its former index, or -1.
        /// </summary>
        public int RemoveOf(ushort item)
        {
            if (_size == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int r;
                if ((r = Comp.IndexOf(ptr, _size, item)) != -1) RemoveAt(r);
                return r;
            }
        }
        /// <summary>
        /// First occurrence from startIndex on, turned into a list index before removal.
        /// </summary>
        public int RemoveOf(ushort item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;
            fixed (ushort* ptr = _items)
            {
                int r;
                if ((r = Comp.IndexOf(ptr + startIndex, _size - startIndex, item)) != -1)
                    RemoveAt(r += startIndex);
                return r;
            }
        }
        /// <summary>
        /// First occurrence within count items from startIndex.
        /// </summary>
        public int RemoveOf(ushort item, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int r;
                if ((r = Comp.IndexOf(ptr + startIndex, count, item)) != -1)
                    RemoveAt(r += startIndex);
                return r;
            }
        }
        /// <summary>
        /// Removes the first item equal to any value in items and returns its former index, or -1.
        /// </summary>
        public int RemoveOfAny(ushort[] items)
        {
            int lf;
            if ((lf = items.Length) == 0 || _size == 0) return -1;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int r;
                if ((r = Comp.IndexOfAny(ptr1, _size, ptr2, lf, false)) != -1) RemoveAt(r);
                return r;
            }
        }
        /// <summary>
        /// Tail form of the first-match removal.
        /// </summary>
        public int RemoveOfAny(int startIndex, ushort[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || startIndex == _size) return -1;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int r;
                if ((r = Comp.IndexOfAny(ptr1 + startIndex, _size - startIndex, ptr2, lf, false)) != -1)
                    RemoveAt(r += startIndex);
                return r;
            }
        }
        /// <summary>
        /// Range form of the first-match removal.
        /// </summary>
        public int RemoveOfAny(int startIndex, int count, ushort[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || count == 0) return -1;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int r;
                if ((r = Comp.IndexOfAny(ptr1 + startIndex, count, ptr2, lf, false)) != -1)
                    RemoveAt(r += startIndex);
                return r;
            }
        }
        /// <summary>
        /// Pointer-set form over the whole list.
        /// </summary>
        public int RemoveOfAny(ushort* pf, int lf)
        {
            if (lf < 1 || _size == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int r;
                if ((r = Comp.IndexOfAny(ptr, _size, pf, lf, false)) != -1) RemoveAt(r);
                return r;
            }
        }
        /// <summary>
        /// Pointer-set form over startIndex..end.
        /// </summary>
        public int RemoveOfAny(int startIndex, ushort* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;
            fixed (ushort* ptr = _items)
            {
                int r;
                if ((r = Comp.IndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false)) != -1)
                    RemoveAt(r += startIndex);
                return r;
            }
        }
        /// <summary>
        /// Pointer-set form over count items from startIndex.
        /// </summary>
        public int RemoveOfAny(int startIndex, int count, ushort* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int r;
                if ((r = Comp.IndexOfAny(ptr + startIndex, count, pf, lf, false)) != -1)
                    RemoveAt(r += startIndex);
                return r;
            }
        }
        /// <summary>
        /// Replaces every occurrence of item with rep and returns Comp.Replace's result; an empty
        /// list returns 0 without scanning.
        /// </summary>
        public int ReplaceAll(ushort item, ushort rep)
        {
            if (_size == 0) return 0;
            fixed (ushort* ptr = _items)
                return Comp.Replace(ptr, _size, item, rep);
        }
        /// <summary>
        /// Replaces occurrences from startIndex to the end.
        /// </summary>
        public int ReplaceAll(ushort item, ushort rep, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return 0;
            fixed (ushort* ptr = _items)
                return Comp.Replace(ptr + startIndex, _size - startIndex, item, rep);
        }
        /// <summary>
        /// Replaces occurrences within count items from startIndex.
        /// </summary>
        public int ReplaceAll(ushort item, ushort rep, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return 0;
            fixed (ushort* ptr = _items)
                return Comp.Replace(ptr + startIndex, count, item, rep);
        }
        /// <summary>
        /// Replaces every item equal to any value in items with rep; an empty set or list returns
        /// 0.
        /// </summary>
        public int ReplaceAllAny(ushort rep, ushort[] items)
        {
            int lf;
            if ((lf = items.Length) == 0 || _size == 0) return 0;
            fixed (ushort* ptr1 = _items, ptr2 = items)
                return Comp.ReplaceAny(ptr1, _size, ptr2, lf, rep, false);
        }
        /// <summary>
        /// Tail form of the set replacement.
        /// </summary>
        public int ReplaceAllAny(int startIndex, ushort rep, ushort[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || startIndex == _size) return 0;
            fixed (ushort* ptr1 = _items, ptr2 = items)
                return Comp.ReplaceAny(ptr1 + startIndex, _size - startIndex, ptr2, lf, rep, false);
        }
        /// <summary>
        /// Range form of the set replacement.
        /// </summary>
        public int ReplaceAllAny(int startIndex, int count, ushort rep, ushort[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || count == 0) return 0;
            fixed (ushort* ptr1 = _items, ptr2 = items)
                return Comp.ReplaceAny(ptr1 + startIndex, count, ptr2, lf, rep, false);
        }
        /// <summary>
        /// Set replacement with the values given as lf items at pf.
        /// </summary>
        public int ReplaceAllAny(ushort rep, ushort* pf, int lf)
        {
            if (lf < 1 || _size == 0) return 0;
            fixed (ushort* ptr = _items)
                return Comp.ReplaceAny(ptr, _size, pf, lf, rep, false);
        }
        /// <summary>
        /// Pointer-set form over startIndex..end.
        /// </summary>
        public int ReplaceAllAny(int startIndex, ushort rep, ushort* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return 0;
            fixed (ushort* ptr = _items)
                return Comp.ReplaceAny(ptr + startIndex, _size - startIndex, pf, lf, rep, false);
        }
        /// <summary>
        /// Pointer-set form over count items from startIndex.
        /// </summary>
        public int ReplaceAllAny(int startIndex, int count, ushort rep, ushort* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return 0;
            fixed (ushort* ptr = _items)
                return Comp.ReplaceAny(ptr + startIndex, count, pf, lf, rep, false);
        }
        /// <summary>
        /// Overwrites the last occurrence with rep and returns its index, or -1.
        /// </summary>
        public int ReplaceLastOf(ushort item, ushort rep)
        {
            if (_size == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int opos;
                if ((opos = Comp.LastIndexOf(ptr, _size, item)) != -1) ptr[opos] = rep;
                return opos;
            }
        }
        /// <summary>
        /// The span-relative hit becomes a list index in the same step that writes rep.
        /// </summary>
        public int ReplaceLastOf(ushort item, ushort rep, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;
            fixed (ushort* ptr = _items)
            {
                int opos;
                if ((opos = Comp.LastIndexOf(ptr + startIndex, _size - startIndex, item)) != -1)
                    ptr[opos += startIndex] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Range form; the returned index is again a list index.
        /// </summary>
        public int ReplaceLastOf(ushort item, ushort rep, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int opos;
                if ((opos = Comp.LastIndexOf(ptr + startIndex, count, item)) != -1)
                    ptr[opos += startIndex] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Overwrites the last item equal to any value in items and returns its index, or -1.
        /// </summary>
        public int ReplaceLastOfAny(ushort rep, ushort[] items)
        {
            int lf;
            if ((lf = items.Length) == 0 || _size == 0) return -1;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int opos;
                if ((opos = Comp.LastIndexOfAny(ptr1, _size, ptr2, lf, false)) != -1)
                    ptr1[opos] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Tail form; the index is made absolute while rep is written.
        /// </summary>
        public int ReplaceLastOfAny(int startIndex, ushort rep, ushort[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || startIndex == _size) return -1;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int opos;
                if ((opos = Comp.LastIndexOfAny(ptr1 + startIndex, _size - startIndex, ptr2, lf, false)) != -1)
                    ptr1[opos += startIndex] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Range form of the last-match set replacement.
        /// </summary>
        public int ReplaceLastOfAny(int startIndex, int count, ushort rep, ushort[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || count == 0) return -1;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int opos;
                if ((opos = Comp.LastIndexOfAny(ptr1 + startIndex, count, ptr2, lf, false)) != -1)
                    ptr1[opos += startIndex] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Pointer-set form over the whole list.
        /// </summary>
        public int ReplaceLastOfAny(ushort rep, ushort* pf, int lf)
        {
            if (lf < 1 || _size == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int opos;
                if ((opos = Comp.LastIndexOfAny(ptr, _size, pf, lf, false)) != -1)
                    ptr[opos] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Pointer-set form over startIndex..end.
        /// </summary>
        public int ReplaceLastOfAny(int startIndex, ushort rep, ushort* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;
            fixed (ushort* ptr = _items)
            {
                int opos;
                if ((opos = Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false)) != -1)
                    ptr[opos += startIndex] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Pointer-set form over count items from startIndex.
        /// </summary>
        public int ReplaceLastOfAny(int startIndex, int count, ushort rep, ushort* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int opos;
                if ((opos = Comp.LastIndexOfAny(ptr + startIndex, count, pf, lf, false)) != -1)
                    ptr[opos += startIndex] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Overwrites the first occurrence with rep and returns its index, or -1.
        /// </summary>
        public int ReplaceOf(ushort item, ushort rep)
        {
            if (_size == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int opos;
                if ((opos = Comp.IndexOf(ptr, _size, item)) != -1) ptr[opos] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Tail form; the hit becomes a list index as rep is written.
        /// </summary>
        public int ReplaceOf(ushort item, ushort rep, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;
            fixed (ushort* ptr = _items)
            {
                int opos;
                if ((opos = Comp.IndexOf(ptr + startIndex, _size - startIndex, item)) != -1)
                    ptr[opos += startIndex] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Range form of the first-match replacement.
        /// </summary>
        public int ReplaceOf(ushort item, ushort rep, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int opos;
                if ((opos = Comp.IndexOf(ptr + startIndex, count, item)) != -1)
                    ptr[opos += startIndex] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Overwrites the first item equal to any value in items and returns its index, or -1.
        /// </summary>
        public int ReplaceOfAny(ushort rep, ushort[] items)
        {
            int lf;
            if ((lf = items.Length) == 0 || _size == 0) return -1;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int opos;
                if ((opos = Comp.IndexOfAny(ptr1, _size, ptr2, lf, false)) != -1)
                    ptr1[opos] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Tail form of the first-match set replacement.
        /// </summary>
        public int ReplaceOfAny(int startIndex, ushort rep, ushort[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || startIndex == _size) return -1;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int opos;
                if ((opos = Comp.IndexOfAny(ptr1 + startIndex, _size - startIndex, ptr2, lf, false)) != -1)
                    ptr1[opos += startIndex] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Range form of the first-match set replacement.
        /// </summary>
        public int ReplaceOfAny(int startIndex, int count, ushort rep, ushort[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if ((lf = items.Length) == 0 || count == 0) return -1;
            fixed (ushort* ptr1 = _items, ptr2 = items)
            {
                int opos;
                if ((opos = Comp.IndexOfAny(ptr1 + startIndex, count, ptr2, lf, false)) != -1)
                    ptr1[opos += startIndex] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Pointer-set form over the whole list.
        /// </summary>
        public int ReplaceOfAny(ushort rep, ushort* pf, int lf)
        {
            if (lf < 1 || _size == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int opos;
                if ((opos = Comp.IndexOfAny(ptr, _size, pf, lf, false)) != -1)
                    ptr[opos] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Pointer-set form over startIndex..end.
        /// </summary>
        public int ReplaceOfAny(int startIndex, ushort rep, ushort* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;
            fixed (ushort* ptr = _items)
            {
                int opos;
                if ((opos = Comp.IndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false)) != -1)
                    ptr[opos += startIndex] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Pointer-set form over count items from startIndex.
        /// </summary>
        public int ReplaceOfAny(int startIndex, int count, ushort rep, ushort* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            fixed (ushort* ptr = _items)
            {
                int opos;
                if ((opos = Comp.IndexOfAny(ptr + startIndex, count, pf, lf, false)) != -1)
                    ptr[opos += startIndex] = rep;
                return opos;
            }
        }
        /// <summary>
        /// Tests whether the list ends with array2 by comparing its last array2.Length items; an
        /// empty array always matches. Example: {4,5,6} ends with {5,6}.
        /// </summary>
        public bool EndsWith(ushort[] array2)
        {
            int length;
            if ((length = array2.Length) < 2) { if (length == 0 || ((_size != 0) && array2[0] == _items[_size - 1])) return true; return false; }
            if (length > _size) return false;
            fixed (ushort* ptr1 = _items, ptr2 = array2)
                return Comp.Equal(ptr1 + (_size - length), ptr2, length);
        }
        /// <summary>
        /// Suffix test against count items of raw memory; count 0 is true, and a list shorter than
        /// count is false.
        /// </summary>
        public bool EndsWith(ushort* p2, int count)
        {
            if (count < 2)
            {
                if (count == 1) { if (_size != 0 && (_items[_size - 1] == (*p2))) return true; return false; }
                if (count == 0) return true;
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (count > _size) return false;
            fixed (ushort* ptr = _items)
                return Comp.Equal(ptr + (_size - count), p2, count);
        }
        /// <summary>
        /// Delegates to the prefix form of Equals.
        /// </summary>
        public bool StartsWith(ushort[] array2)
        {
            return Equals(array2);
        }
        /// <summary>
        /// Delegates to the pointer prefix form of Equals.
        /// </summary>
        public bool StartsWith(ushort* p2, int count)
        {
            return Equals(p2, count);
        }



        /// <summary>
        /// Reads up to maxCount items from the stream onto the end: Serializer.CalcStreamReadItems
        /// first adjusts maxCount by reference with item size 2, room is made before pinning, and
        /// Length grows only by the count actually read, which is returned. With nothing to read,
        /// the stream is still closed when close is set.
        /// </summary>
        public int Append(Stream stream, int maxCount, bool close)
        {
            Serializer.CalcStreamReadItems(stream, ref maxCount, 2);
            if (maxCount != 0)
            {
                EnsureAppend(maxCount);
                fixed (ushort* ptr = _items)
                    maxCount = Serializer.StreamReadItems(stream, close, ptr + _size, maxCount, 2, null, 0);
                _size += maxCount;
            }
            else if (close) stream.Close();
            return maxCount;
        }
        /// <summary>
        /// Inserts up to maxLR items from the stream at startIndex; inserting at Length is an
        /// append. Reserve opens the slots first, and the ones the stream did not fill are removed
        /// again, so the count actually read is returned.
        /// </summary>
        public int Insert(int startIndex, Stream stream, int maxLR, bool close)
        {
            if (startIndex == _size) return Append(stream, maxLR, close);
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException(
                    "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            Serializer.CalcStreamReadItems(stream, ref maxLR, 2);
            if (maxLR != 0)
            {
                Reserve(startIndex, maxLR);
                int read;
                fixed (ushort* ptr = _items)
                    read = Serializer.StreamReadItems(stream, close, ptr + startIndex, maxLR, 2, null, 0);
                if (read != maxLR) RemoveRange(startIndex + read, maxLR - read);
                return read;
            }
            else if (close) stream.Close();
            return 0;
        }
        /// <summary>
        /// Truncates at startIndex, then appends from the stream, so everything from startIndex on
        /// is replaced.
        /// </summary>
        public int ReplaceRange(int startIndex, Stream stream, int maxLR, bool close)
        {
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException(
                    "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _size = startIndex;
            return Append(stream, maxLR, close);
        }
        /// <summary>
        /// Replaces count items at startIndex with up to maxLR items from the stream. count 0 is
        /// handled as an insertion, and a range ending exactly at Length uses the truncating
        /// overload; a range past the end throws.
        /// </summary>
        public int ReplaceRange(int startIndex, int count, Stream stream, int maxLR, bool close)
        {
            if (count < 1)
            {
                if (count == 0) return Insert(startIndex, stream, maxLR, close);
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            int startIndex2 = startIndex + count;
            if (startIndex2 >= _size)
            {
                if (startIndex2 == _size)
                    return ReplaceRange(startIndex, stream, maxLR, close);
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
            }
            Serializer.CalcStreamReadItems(stream, ref maxLR, 2);
            // A read that fits inside the old range goes straight over the old items, and leftover
            // old items are removed. Example: count 5 with 3 items read removes 2 at startIndex +
            // 3.
            if (maxLR <= count)
            {
                if (maxLR != 0)
                    fixed (ushort* ptr = _items)
                        maxLR = Serializer.StreamReadItems(stream, close, ptr + startIndex, maxLR, 2, null, 0);
                else if (close) stream.Close();
                if (maxLR < count) RemoveRange(startIndex + maxLR, count - maxLR);
                return maxLR;
            }
            // A longer read first opens maxLR - count slots after the old range, and unused
            // reserved slots are removed when the stream yields fewer. Example: count 3, maxLR 5
            // and 4 items read reserve 2 slots and then remove 1 at startIndex + 4.
            Reserve(startIndex + count, maxLR - count);
            fixed (ushort* ptr2 = _items)
                startIndex2 = Serializer.StreamReadItems(stream, close, ptr2 + startIndex, maxLR, 2, null, 0);
            if (startIndex2 != maxLR) RemoveRange(startIndex + startIndex2, maxLR - startIndex2);
            return startIndex2;
        }
        /// <summary>
        /// Appends the raw bytes of all live items to col, two per item in the machine's in-memory
        /// byte order, and returns the byte count.
        /// </summary>
        public int BytesWrite(Bytes col)
        {
            if (_size != 0)
            {
                int count;
                fixed (ushort* ptr = _items)
                    col.Append((byte*)ptr, (count = _size * 2));
                return count;
            }
            return 0;
        }
        /// <summary>
        /// Same for a range; count is doubled after the check, so the return value is in bytes.
        /// Example: 3 items give 6.
        /// </summary>
        public int BytesWrite(Bytes col, int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
                throw new ArgumentOutOfRangeException(
                    "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
            {
                count *= 2;
                fixed (ushort* ptr = _items) col.Append((byte*)(ptr + startIndex), count);
            }
            return count;
        }
        /// <summary>
        /// Reads the buffer as items of two bytes, ignoring an odd trailing byte, and returns the
        /// item count. Example: 7 bytes append 3 items.
        /// </summary>
        public int Append(byte* bytes, int bytesCount)
        {
            if ((bytesCount /= 2) != 0) Append((ushort*)bytes, bytesCount);
            return bytesCount;
        }
        /// <summary>
        /// Inserts bytesCount / 2 items at startIndex and returns that item count.
        /// </summary>
        public int Insert(int startIndex, byte* bytes, int bytesCount)
        {
            if ((bytesCount /= 2) != 0) Insert(startIndex, (ushort*)bytes, bytesCount);
            return bytesCount;
        }
        /// <summary>
        /// Replaces everything from startIndex with bytesCount / 2 items from the buffer.
        /// </summary>
        public int ReplaceRange(int startIndex, byte* bytes, int bytesCount)
        {
            if ((bytesCount /= 2) != 0) ReplaceRange(startIndex, (ushort*)bytes, bytesCount);
            return bytesCount;
        }
        /// <summary>
        /// Replaces count items at startIndex with bytesCount / 2 items from the buffer and returns
        /// that item count.
        /// </summary>
        public int ReplaceRange(int startIndex, int count, byte* bytes, int bytesCount)
        {
            if ((bytesCount /= 2) != 0) ReplaceRange(startIndex, count, (ushort*)bytes, bytesCount);
            return bytesCount;
        }
    }
}
