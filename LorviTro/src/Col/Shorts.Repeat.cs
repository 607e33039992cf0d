using System;
using rt = System.Runtime;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Arr;
using LorviTro.Uti;
using LorviTro.Col;

namespace LorviTro.Col
{
    public sealed unsafe partial class Shorts {

//members
        public const int DefaultCapacity = 8;
        /// <summary>
        /// Spare room added on top of a requested item count: round adds it before rounding, the
        /// cloning constructor adds it to iLength, the array-copying constructors pass it as
        /// extraCap, and newMinCap returns it directly as the first capacity when a single item is
        /// added to an empty list.
        /// </summary>
        private const int sumCap = 4;
        /// <summary>
        /// Number of live items. Slots from _size up to _cap are spare and can hold leftover values
        /// from earlier contents. Nearly every index check in this class tests against _size, not
        /// against the array length.
        /// </summary>
        private int _size;
        /// <summary>
        /// Length of _items as tracked here, 0 while _items is null. newArrayMin and newArraySum
        /// write it before their new array is stored, so a caller must assign _items straight
        /// after, or capacity and array disagree.
        /// </summary>
        private int _cap;
        /// <summary>
        /// Bit flags; only bit 256 is used in this code, holding the AppendExact setting that
        /// switches newMinCap from tiered growth to growth by exactly the request.
        /// </summary>
        private UInt32 _flags;
        /// <summary>
        /// Backing store; null while _cap is 0. It can be an array the caller also holds, when it
        /// came in through the Array setter or an asRef constructor, or it can be handed out by
        /// Array and ArrayCompact.
        /// </summary>
        private short[] _items;

//constructors

        public Shorts()
        {
        }

        /// <summary>
        /// Allocates exactly cap slots with Length 0, so the first cap appends need no growth. cap
        /// 0 leaves _items null, and a negative cap makes the array creation throw
        /// OverflowException.
        /// </summary>
        public Shorts(int cap)
        {
            if (cap != 0) {
                _items = new short[cap];
                _cap = cap;
            }
        }

        /// <summary>
        /// Starts empty with no storage and sets bit 256, so later growth asks round for just the
        /// items needed instead of the tiered sizes in newMinCap.
        /// </summary>
        public Shorts(bool appendExact)
        {
            if (appendExact) this._flags |= 256u;
        }
        /// <summary>
        /// Runs the capacity constructor first, so the array exists before the AppendExact bit is
        /// set on top.
        /// </summary>
        public Shorts(bool appendExact, int cap) : this(cap)
        {
            if (appendExact) this._flags |= 256u;
        }
        /// <summary>
        /// Allocates cap slots and makes the first count of them live; they read as zero because
        /// new arrays start zeroed. The check rejects count above cap, so any negative cap throws,
        /// while cap 0 with count 0 gives an empty list without storage.
        /// </summary>
        public Shorts(int cap, int count)
        {
            if (count < 0 || count > cap) throw new ArgumentOutOfRangeException("cap,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (cap != 0)
            {
                _items = new short[cap];
                _size = count;
                _cap = cap;
            }
        }
        /// <summary>
        /// With countCap the whole new array is live, giving cap zero items; without it Length
        /// stays 0. cap 0 leaves the list without storage either way.
        /// </summary>
        public Shorts(int cap, bool countCap)
        {
            if (cap != 0)
            {
                _items = new short[cap];
                this._cap = cap;
                if (countCap)
                    _size = cap;
            }
        }

        /// <summary>
        /// Uses the whole array as the length; a null array maps to length 0, which the
        /// three-argument constructor turns into an empty list instead of throwing.
        /// </summary>
        public Shorts(short[] arr, bool asRef) : this(arr, asRef, arr == null ? 0 : arr.Length)
        {

        }

        /// <summary>
        /// With asRef the caller's array becomes the backing store itself, so writes through either
        /// side show on the other until the list grows into a new array. Without asRef the first
        /// iLength items are cloned into a larger buffer and the caller's array is not kept. A
        /// negative iLength, a positive iLength with a null array, or asRef with iLength above the
        /// array length all end at the final throw.
        /// </summary>
        public Shorts(short[] arr, bool asRef, int iLength)
        {
            if (iLength > 0 && arr != null)
            {
                // Capacity is the full array length even when iLength is smaller, so the slots
                // past iLength become spare room and keep whatever values they held.
                if (asRef)
                {
                    this._cap = arr.Length;
                    if (iLength <= this._cap) {
                        _items = arr;
                        _size = iLength;
                        return;
                    }
                } 
                else {
                    // The size comes from Uti.Calc.MultMajor with iLength plus sumCap and
                    // DefaultCapacity; for iLength 10 the call is MultMajor(14, 8, false). round
                    // passes true as the last argument, this call passes false.
                    _cap = Uti.Calc.MultMajor(iLength + sumCap, DefaultCapacity, false);
                    this._size = iLength;
                    _items = ArrGeneral.Clone(arr, 0, iLength, 0, _cap);
                    return;
                }

            } else if (iLength == 0) {
                // A zero length still adopts a non-null array by reference in asRef mode, giving
                // Length 0 with the whole array as capacity; otherwise the list stays without
                // storage.
                if (asRef && arr != null)
                {
                    _items = arr;
                    _cap = arr.Length;
                }
                return;
            }

            // Reached for a negative iLength, for a null array with a positive iLength, and for
            // asRef with iLength beyond arr.Length.
            throw new ArgumentOutOfRangeException("iLength", iLength, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        /// <summary>
        /// Copies the whole array with sumCap spare slots. A null array becomes count 0 with
        /// arrIndex 0, which still preallocates Uti.Calc.AddIfOdd(sumCap) slots.
        /// </summary>
        public Shorts(short[] arr) : this(arr, 0, arr == null ? 0 : arr.Length, sumCap)
        {

        }

        /// <summary>
        /// Copies the first count items of arr, adding sumCap spare slots.
        /// </summary>
        public Shorts(short[] arr, int count) : this(arr, 0, count, sumCap)
        { }

        /// <summary>
        /// Copies count items of arr starting at arrIndex, adding sumCap spare slots.
        /// </summary>
        public Shorts(short[] arr, int arrIndex, int count) : this(arr, arrIndex, count, sumCap)
        { }

        /// <summary>
        /// Copies count items from arr at arrIndex into a fresh array whose size is
        /// Uti.Calc.AddIfOdd(extraCap + count); for count 10 and extraCap 4 the value passed is 14.
        /// The source array is never kept, so later changes to it do not reach the list.
        /// </summary>
        public Shorts(short[] arr, int arrIndex, int count, int extraCap)
        {
            if (count < 1)
            {
                // The only non-positive count accepted is 0 together with arrIndex 0; then a
                // positive extraCap still preallocates and anything else leaves the list without
                // storage. Every other combination with count below 1 throws.
                if (count == 0 && arrIndex == 0) {
                    if (extraCap > 0)
                    {
                        _items = new short[_cap = Uti.Calc.AddIfOdd(extraCap)];
                    }
                } else 
                    throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                return;
            }

            // Bounds are checked only once count is positive; a null arr here throws when
            // arr.Length is read.
            if (arrIndex < 0 || arrIndex + count > arr.Length)
                throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // The assignment inside the brackets stores the same size in _cap that the array gets,
            // keeping the two in step.
            _items = new short[_cap = Uti.Calc.AddIfOdd(extraCap + count)];
            unsafe
            {
                fixed (short* ptr = arr, ptr2 = _items)
                Mem.General.Copy(ptr + arrIndex, ptr2, count);
            }
            _size = count;
        }

//private methods 5

        private int round(int minItems) {
            // Passes minItems plus sumCap, with DefaultCapacity, to Uti.Calc.MultMajor; a request
            // for 200 items becomes MultMajor(204, 8, true). Callers pass the number of items they
            // want to hold, so the sumCap slack always comes on top of it.
            return Uti.Calc.MultMajor(minItems + sumCap, DefaultCapacity, true);
        }

        /// <summary>
        /// Computes the capacity to grow to when sum more items must fit after the current _size;
        /// it allocates nothing. With AppendExact off the growth is tiered: small lists roughly
        /// double, larger ones add a shrinking fraction of their size, so a large buffer does not
        /// double on each growth. Every tier goes through round except the first single-item growth
        /// of an empty list.
        /// </summary>
        private int newMinCap(int sum)
        {
            // Exact mode covers only the current items plus the request, so 10 items and sum 3
            // give round(13).
            if (AppendExact) return round(_size + sum);

            // Single-item growth, as asked for by EnsureAppend() and by Reserve(index) when the
            // buffer is full.
            if (sum == 1)
            {
                // Returned as is, without round, so the first single append to an empty list
                // allocates exactly sumCap slots.
                if (_size == 0)
                    return sumCap;

                // Tiers by current size: 100 items give round(200), 10000 give round(15000),
                // 300000 give round(375000), and past 16777216 only a sixteenth of the size is
                // added.
                if (_size <= 8192)
                    return round(_size << 1);

                if (_size <= 262144)
                    return round(_size + (_size >> 1));

                if (_size <= 2097152)
                    return round(_size + (_size >> 2));

                if (_size <= 16777216)
                    return round(_size + (_size >> 3));

                return round(_size + (_size >> 4));
            }

            // An empty list grown by several items is sized from sum alone: 5 gives round(13), 100
            // gives round(200), 1000 gives round(1500).
            if (_size == 0)
            {
                if (sum <= 8)
                    return round(sum + DefaultCapacity);

                if (sum <= 256)
                    return round(sum << 1);

                if (sum <= 8192)
                    return round(sum + (sum >> 1));

                if (sum <= 262144)
                    return round(sum + (sum >> 2));

                if (sum <= 2097152)
                    return round(sum + (sum >> 3));

                return round(sum + (sum >> 4));
            }

            // Small requests, or requests smaller than the list, size the buffer mainly from
            // _size, with sum added on top except in the doubling case.
            if (sum <= 8 || _size > sum) {
                if (_size <= 8192
                  ) {
                    // Doubling already covers sum here because _size exceeds it, so 100 items and
                    // sum 20 give round(200).
                    if (_size > sum) return round(_size << 1);
                        // Reached when sum is at most 8 but not below _size; 4 items and sum 6
                        // give round(4 + 2 + 6), that is round(12).
                        return round(_size + (_size >> 1) + sum);

                } else if (_size <= 262144)

                    return round(_size + (_size >> 2) + sum);

                else if (_size <= 2097152)

                    return round(_size + (_size >> 3) + sum);

                else if (_size <= 16777216)

                    return round(_size + (_size >> 4) + sum);

                else return round(_size + (_size >> 5) + sum);

            } else {

                // A large request relative to the list, with sum above 8 and at least _size, adds
                // sum in full plus a small fraction of _size: 100 items and sum 500 give round(100
                // + 12 + 500), that is round(612). Past 2097152 items no fraction is added.
                if (_size <= 8192)

                    return round(_size + (_size >> 3) + sum);

                else if (_size <= 262144)

                    return round(_size + (_size >> 4) + sum);

                else if (_size <= 2097152)

                    return round(_size + (_size >> 5) + sum);

                else return round(_size + sum);
            }
        }

        /// <summary>
        /// Allocates round(minItems) slots and records that as _cap, but neither copies the old
        /// items nor stores the array; the caller must do both before _items is used again.
        /// </summary>
        private short[] newArrayMin(int minItems)
        {
            return new short[_cap = round(minItems)];
        }

        /// <summary>
        /// Like newArrayMin but sized by newMinCap(sumItems), so sumItems is the number of extra
        /// items beyond _size, not a total.
        /// </summary>
        private short[] newArraySum(int sumItems)
        {
            return new short[_cap = newMinCap(sumItems)];
        }

        /// <summary>
        /// Replaces the backing array with one of exactly items slots and copies the live items
        /// across. items must be at least _size, since _size items are copied into the new array;
        /// EnsureAppend and the Capacity setter call it only to grow.
        /// </summary>
        private void setCapacity(int items)
        {
            unsafe
            {
                short[] arr = new short[items];
                // Skipping the copy when empty avoids pinning an _items that may be null.
                if (_size != 0)
                {
                    fixed (short* src = _items, dst = arr)
                    {
                        Mem.General.Copy(src, dst, _size);
                    }
                }
                _items = arr;
                _cap = items;
            }
        }

//properties

        public bool AppendExact
        {
            // The value lives in bit 256 of _flags; the setter sets or clears only that bit, so
            // any other bits stay as they are.
            get
            {
                return (_flags & 256u) != 0;
            }

            set
            {
                if (value)
                    _flags |= 256u;
                else
                    _flags &= ~256u;
            }
        }

        /// <summary>
        /// Returns the backing array itself, spare slots past Length included, so writes into it
        /// change the list; it stops being the list's storage as soon as the list grows into a new
        /// array.
        /// </summary>
        public short[] Array
        {
            get
            {
                return this._items;
            }

            // Adopts the given array by reference and makes every slot live, so Length becomes the
            // array length; null gives an empty list without storage.
            set
            {
                _cap = value == null ? 0 : value.Length;
                _size = _cap;
                this._items = value;
            }
        }

        /// <summary>
        /// Returns an array holding exactly the live items. When the buffer is full that is the
        /// backing array itself, shared with the list, otherwise a clone of the first _size items;
        /// with no capacity it returns ArrGeneral.ArrayEmptyShort.
        /// </summary>
        public short[] ArrayCompact
        {
            get
            {
                if (_cap == 0)
                    return ArrGeneral.ArrayEmptyShort;

                // A full buffer is returned without copying, so writes into the result change the
                // list.
                if (_size == _cap)
                    return this._items;

                return ArrGeneral.Clone(_items, 0, _size, 0, _size);
            }
        }

        /// <summary>
        /// Returns a clone of the live items when there are any, and ArrGeneral.ArrayEmptyShort
        /// when empty.
        /// </summary>
        public short[] ArrayCopy
        {
            get
            {
                unsafe
                {
                    if (_size != 0)
                        return ArrGeneral.Clone(_items, 0, _size, 0, _size);
                }
                return ArrGeneral.ArrayEmptyShort;
            }

            // Copies the values of the given array over the list, replacing all live items; the
            // caller's array is not kept. An empty or null value only sets Length to 0 and leaves
            // the buffer in place.
            set {
                unsafe
                {
                    _size = value == null ? 0 : value.Length;
                    if (_size != 0)
                    {
                        // No old item has to survive because the copy overwrites them all, so a
                        // new array replaces _items without copying the old one. newArrayMin adds
                        // sumCap again through round, so a 10-item value asks for round(14), that
                        // is MultMajor(18, 8, true).
                        if (_cap < _size)
                            _items = newArrayMin(_size + sumCap);

                        fixed (short* ptrParam = value, dst = _items)
                        {
                            Mem.General.Copy(ptrParam, dst, _size);
                        }
                    }
                }
            }
        }

        public int Capacity
        {
            get { return this._cap; }
            set
            {
                // Capacity only grows: a value at or below the current one is ignored, and a
                // larger value goes through round, so the resulting capacity is what
                // Uti.Calc.MultMajor returns, not the exact value asked for.
                if (value > _cap)
                    setCapacity(round(value));
            }
        }

        public int Length
        {
            get { return this._size; }
            set
            {
                // Any length from 0 to Capacity is accepted without clearing anything. Growing
                // Length exposes whatever the spare slots hold, so after Clear, setting Length
                // back brings the old values back; slots never written since allocation read as
                // zero.
                if (value > _cap || value < 0) throw new ArgumentOutOfRangeException("value", value, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                this._size = value;
            }
        }

        /// <summary>
        /// Both accessors check index against Length, not capacity, so spare slots cannot be
        /// reached through the indexer.
        /// </summary>
        public short this[int index]
        {
            get {
                if (_size <= index)
                    throw new ArgumentOutOfRangeException("index", index, Lit.Errors.SUPERIOR_ARRAY);

                return _items[index];
            }
            set {
                if (index < _size) {
                    _items[index] = value;
                    return;
                }

                throw new ArgumentOutOfRangeException("index", index, Lit.Errors.SUPERIOR_ARRAY);
            }
        }

//append

        public void Append(short item)
        {
            // EnsureAppend grows the buffer only when it is full, after which slot _size is free
            // for the new item.
            EnsureAppend();
            _items[_size++] = item;
        }

        /// <summary>
        /// A zero item is routed to AppendBlank, which clears instead of filling; count 0 does
        /// nothing, count 1 takes the single-item path and a negative count throws.
        /// </summary>
        public void Append(short item, int count)
        {
            if (item == 0)
                AppendBlank(count);

            else if (count > 1) { 
                EnsureAppend(count);
                unsafe
                {
                    fixed (short* dst = _items)
                    {
                        // Writes count copies of item into the spare slots that
                        // EnsureAppend(count) has just made sure exist.
                        Mem.General.Fill(dst + _size, count, item);
                    }
                }
                _size += count;
            }
            else if (count == 1)
                Append(item);

            else if (count < 0)
                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }

        /// <summary>
        /// Appends one zero item, growing the same way as Append.
        /// </summary>
        public void AppendBlank() {
            EnsureAppend();
            _items[_size++] = 0;
        }

        /// <summary>
        /// Clears count slots past the end before making them live; the clear is needed because
        /// spare slots can hold old values.
        /// </summary>
        public void AppendBlank(int count)
        {
            if (count > 1) {
                EnsureAppend(count);
                unsafe
                {
                    fixed (short* dst = this._items)
                    {
                        Mem.General.Clean(dst + _size, count);
                    }
                }
                _size += count;
            } else if (count == 1) 
                AppendBlank();

            else if (count < 0)
                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }

        /// <summary>
        /// Empty arrays skip pinning altogether; a null arr throws when its Length is read.
        /// </summary>
        public void Append(short[] arr) {

            unsafe
            {
                var i = arr.Length;
                if (i != 0)
                fixed (short* ptr = arr)
                Append(ptr, i);
            }
        }

        /// <summary>
        /// Appends the first count items of arr. count above arr.Length throws and count 0 does
        /// nothing; a negative count passes this check and is rejected by the pointer overload.
        /// </summary>
        public void Append(short[] arr, int count)
        {
            unsafe
            {
            if (arr.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);

            if (count != 0)
            fixed(short* ptr = arr)
            Append(ptr, count);
            }
        }

        /// <summary>
        /// Appends count items of arr from arrIndex. The check covers arrIndex and the end of the
        /// range; a negative count is left to the pointer overload, which throws.
        /// </summary>
        public void Append(short[] arr, int arrIndex, int count)
        {
            unsafe
            {
                if (arrIndex < 0 || arr.Length < arrIndex + count)
                    throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count != 0)
                    fixed (short* ptr = arr)
                    Append(ptr + arrIndex, count);
            }
        }

        /// <summary>
        /// Core of the array appends: grows once for all count items, then copies them after the
        /// last live item in one block. The source must hold count readable shorts; count 0 does
        /// nothing.
        /// </summary>
        public unsafe void Append(short* arr, int count)
        {
                if (count > 1) {
                    EnsureAppend(count);
                    fixed (short* ptr2 = _items)
                    Mem.General.Copy(arr, ptr2 + _size, count);
                    _size += count;
                }
                else if (count == 1) {
                    Append(*arr);

                } else if (count < 0) {
                    throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                }
        }

//clear

        public void Clear() {
            // Only resets the count; the buffer and its values stay, so Capacity is unchanged and
            // the next appends reuse the same array.
            _size = 0;
        }

        /// <summary>
        /// Drops the buffer as well, so the next append grows from an empty list through newMinCap.
        /// </summary>
        public void ClearCompact()
        {
            _size = 0;
            _cap = 0;
            _items = null;
        }

//Compact 1

        public void Compact()
        {
            // Shrinks the buffer to exactly Length. A full buffer is left alone, and an empty list
            // ends with null storage and capacity 0.
            if (_size != _cap) {
                if (_size != 0) {
                    short[] new_items;
                    unsafe
                    {
                        new_items = new short[_size];

                        fixed (short* _items_ptr = _items, new_ptr = new_items)
                        {
                            Mem.General.Copy(_items_ptr, new_ptr, _size);
                        }
                    }
                    _items = new_items;
                }
                else
                    _items = null;

                _cap = _size;
            }
        }

//CopyTo

        public void CopyTo(short* arr) {
            unsafe
            {
                // Copies every live item to the unmanaged destination, which must have room for
                // Length shorts; nothing is written when the list is empty.
                if (_size != 0)
                    fixed(short* ptr = this._items)
                    Mem.General.Move(ptr, arr, _size);
            }
        }

        /// <summary>
        /// Copies the items from startIndex to the end to the start of the destination; startIndex
        /// equal to Length is accepted and writes nothing.
        /// </summary>
        public void CopyTo(short* arr, int startIndex)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (_size != startIndex)
                    fixed (short* ptr = _items)
                        Mem.General.Move(ptr + startIndex, arr, _size - startIndex);
            }
        }

        /// <summary>
        /// Copies count items from startIndex. The copy is skipped only when startIndex equals
        /// Length, which the range check allows only with count 0.
        /// </summary>
        public void CopyTo(short* arr, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (_size != startIndex)
                    fixed(short* ptr = _items)
                        Mem.General.Move(ptr + startIndex, arr, count);
            }
        }

        /// <summary>
        /// The destination must hold at least Length items; an empty list writes nothing and does
        /// not look at arr.
        /// </summary>
        public void CopyTo(short[] arr) {
            unsafe
            {
                int count = _size;
                if (count != 0) {
                    if (arr.Length < count)
                        throw new ArgumentOutOfRangeException("arr", arr.Length, Lit.Errors.ARRAY_SMALL_DEST);
                    fixed(short* ptr = this._items, dst = arr)
                    Mem.General.Copy(ptr, dst,count);
                }
            }
        }

        public void CopyTo(short[] arr, int startIndex)
        {
            unsafe
            {
                // count is the number of items from startIndex to the end; they must fit in arr
                // and land at its start.
                int count = _size - startIndex;
                if (startIndex > _size || startIndex < 0 || count > arr.Length)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count != 0) {
                        fixed (short* ptr = _items, dst = arr)
                        Mem.General.Copy(ptr + startIndex, dst, count);
                }
            }
        }

        /// <summary>
        /// Copies count items from startIndex to the start of arr, which must hold at least count
        /// items.
        /// </summary>
        public void CopyTo(short[] arr, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0 || count > arr.Length)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count != 0)
                    fixed(short* ptr = _items, dst = arr)
                    Mem.General.Copy(ptr + startIndex, dst, count);
            }
        }

//EnsureAppend 2

        public void EnsureAppend() {
            // Grows only when no spare slot is left; the new size is newMinCap(1), 4 for an empty
            // list and round(200) for 100 items.
            if (_size == _cap)
                setCapacity(newMinCap(1));
        }

        /// <summary>
        /// Grows only when items more do not fit; newMinCap is given items, the extra count, and
        /// works out the total itself.
        /// </summary>
        public void EnsureAppend(int items) {
            if (items + _size > _cap)
                setCapacity(newMinCap(items));
        }

//GetCopy 3

        public short[] GetCopy() {
            // Same result as reading ArrayCopy.
            return ArrayCopy;
        }

        /// <summary>
        /// Returns a new array with the first count items; count 0 gives a new empty array.
        /// </summary>
        public short[] GetCopy(int count)
        {
            unsafe
            {
                if (_size < count || count < 0)
                    throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                short[] arr = new short[count];
                if (count != 0)
                fixed (short* sourceptr = this._items, ptr = arr)
                Mem.General.Copy(sourceptr, ptr, count);

                return arr;
            }
        }

        /// <summary>
        /// Returns a new array with count items from startIndex; comparing against _size -
        /// startIndex rejects a range that runs past Length.
        /// </summary>
        public short[] GetCopy(int startIndex, int count)
        {
            unsafe
            {
                if (_size - startIndex < count || count < 0 || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                short[] arr = new short[count];
                if (count != 0)
                fixed (short* sourceptr = this._items, ptr = arr)
                Mem.General.Copy(sourceptr + startIndex, ptr, count);

                return arr;
            }
        }

//methods others

        public void RemoveRange(int startIndex, int count)
        {
            unsafe
            {
                // count 0 does nothing and does not check startIndex; count 1 goes to RemoveAt,
                // which does its own check.
                if (count > 1)
                {
                    int end = startIndex + count;
                    if (startIndex < 0 || end > _size)
                        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                    // A range that reaches the end only lowers the count. Otherwise
                    // Mem.General.Cut gets the whole live range, the start and the count, and the
                    // size drops by count afterwards.
                    if (end != _size) {
                        fixed(short* ptr = _items)
                        Mem.General.Cut(ptr, _size, startIndex, count, false);

                        _size -= count;
                    }
                    else _size = startIndex;
                }
                else if (count == 1)
                    RemoveAt(startIndex);

                else if (count < 0)
                    throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
        }

        /// <summary>
        /// Reserve opens a one-slot gap at index, growing the buffer when needed and treating index
        /// equal to Length as an append, then the gap is filled.
        /// </summary>
        public void Insert(int index, short item)
        {
            Reserve(index);
            _items[index] = item;
        }

        /// <summary>
        /// Opens count slots at startIndex, then fills them with item; Set sends a zero item to
        /// SetBlank.
        /// </summary>
        public void Insert(int startIndex, short item, int count)
        {
            Reserve(startIndex, count);
            Set(startIndex, item, count);
        }

        /// <summary>
        /// Writes zero into the gap, since Reserve may leave a copy of a shifted item there.
        /// </summary>
        public void InsertBlank(int index)
        {
            Reserve(index);
            _items[index] = 0;
        }

        /// <summary>
        /// Opens count slots at startIndex and clears them.
        /// </summary>
        public void InsertBlank(int startIndex, int count)
        {
            Reserve(startIndex, count);
            SetBlank(startIndex, count);
        }

        /// <summary>
        /// Inserts all of arr at startIndex; an empty arr does nothing and leaves startIndex
        /// unchecked.
        /// </summary>
        public void Insert(int startIndex, short[] arr)
        {
            unsafe
            {
                var i = arr.Length;
                if (i != 0)
                    fixed (short* ptr = arr)
                    Insert(startIndex, ptr, i);

            }
        }

        /// <summary>
        /// Inserts the first count items of arr at startIndex; count above arr.Length throws.
        /// </summary>
        public void Insert(int startIndex, short[] arr, int count)
        {
            if (arr.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);

            if (count != 0)
            {
                unsafe
                {
                    fixed (short* ptr = arr)
                    Insert(startIndex, ptr, count);
                }
            }
        }

        /// <summary>
        /// Inserts count items of arr taken from arrIndex.
        /// </summary>
        public void Insert(int startIndex, short[] arr, int arrIndex, int count)
        {
            if (arrIndex < 0 || arr.Length < arrIndex + count)
                throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count != 0){
                unsafe
                {
                    fixed (short* ptr = arr)
                    Insert(startIndex, ptr + arrIndex, count);
                }
            }
        }

        /// <summary>
        /// Reserve shifts the tail right by count and raises Length first, so that Set finds the
        /// gap already inside the live range and its range check passes.
        /// </summary>
        public void Insert(int startIndex, short* arr, int count)
        {
            Reserve(startIndex, count);
            Set(startIndex, arr, count);
        }

        /// <summary>
        /// Removes one item and closes the gap by copying the tail down by one slot.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (index >= _size || index < 0)
                throw new ArgumentOutOfRangeException("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // After the decrement, _size - index is the length of the tail: with 5 items and index
            // 1, _size becomes 4 and 3 items move from slots 2..4 to 1..3. Removing the last item
            // needs no copy.
            if (--_size != index)
            {
                unsafe
                {
                    fixed (short* ptr = _items) {
                        Mem.General.Copy(ptr + (index + 1), ptr + index, _size - index);
                    }
                }
            }
        }

        /// <summary>
        /// Truncates the list to startIndex items; startIndex equal to Length changes nothing.
        /// </summary>
        public void RemoveRange(int startIndex)
        {
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            _size = startIndex;
        }

        /// <summary>
        /// Replaces everything from startIndex to the end with r; an empty r only truncates.
        /// </summary>
        public void ReplaceRange(int startIndex, short[] r)
        {
            unsafe
            {
                int numbers = r.Length;
                if (numbers != 0)
                {
                    fixed (short* ptr = r) ReplaceRange(startIndex, ptr, numbers);
                }
                else RemoveRange(startIndex);
            }
        }

        /// <summary>
        /// Replaces count items at startIndex with all of r; an empty r simply removes the range.
        /// </summary>
        public void ReplaceRange(int startIndex, int count, short[] r)
        {
            unsafe
            {
                int numbers = r.Length;
                if (numbers != 0)
                {
                    fixed (short* ptr = r) ReplaceRange(startIndex, count, ptr, numbers);
                }
                else RemoveRange(startIndex, count);
            }            
        }
        
        /// <summary>
        /// Truncates to startIndex, then appends lr items from pr, so the list ends with exactly
        /// those items.
        /// </summary>
        public unsafe void ReplaceRange(int startIndex, short* pr, int lr)
        {
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            _size = startIndex;
            Append(pr, lr);
        }

        /// <summary>
        /// Replaces count items at startIndex with lr new ones, overwriting existing slots where it
        /// can so that only the difference in length has to be moved.
        /// </summary>
        public unsafe void ReplaceRange(int startIndex, int count, short* pr, int lr)
        {
            // An old range at least as long is overwritten from its start and its surplus removed;
            // count 5 and lr 3 write 3 items and remove 2 at startIndex + 3.
            if (count >= lr) {
                Set(startIndex, pr, lr);
                if (count > lr)
                    RemoveRange(startIndex + lr, count - lr);

            } else if (count > 0) {
                // A shorter old range is widened by opening lr - count slots right after it, then
                // all lr items are written from startIndex; count 2 and lr 5 open 3 slots at
                // startIndex + 2.
                Reserve(startIndex + count, lr - count);
                Set(startIndex, pr, lr);
            } else if (count == 0) {
                // With nothing to replace this is a plain insert; a negative count throws below.
                Insert(startIndex, pr, lr);
            } else throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }

        /// <summary>
        /// Reverses all live items in place through Mem.Sort.Reverse; fewer than two items need
        /// nothing.
        /// </summary>
        public void Reverse()
        {
            if (_size > 1)
            unsafe
            {
                fixed(short* ptr = this._items)
                    Mem.Sort.Reverse(ptr, _size);
            }
        }

        /// <summary>
        /// Reverses count items from startIndex; the range must lie within Length.
        /// </summary>
        public void Reverse(int startIndex, int count)
        {
            unsafe
            {
                if (startIndex < 0 || count < 0 || startIndex + count > _size)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count > 1)
                fixed(short* ptr = this._items)
                    Mem.Sort.Reverse(ptr + startIndex, count);
            }
        }

        /// <summary>
        /// Opens one slot at index and adds one to Length. The slot's content is left for the
        /// caller to write: zero in a newly allocated array, otherwise a copy of the item that was
        /// shifted.
        /// </summary>
        public void Reserve(int index)
        {
            unsafe
            {
                if (index < 0 || index > _size)
                    throw new ArgumentOutOfRangeException("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                // An index at the end is an append, so only capacity has to be ensured.
                if (index == _size) {
                    EnsureAppend();
                }
                else if (_size == _cap) {
                    // When full, a larger array from newArraySum(1) is filled in two parts that
                    // leave slot index unused, so the tail is copied once instead of being moved
                    // again after growing.
                    short[] new_items = newArraySum(1);

                    fixed (short* ptrSource = _items, ptrNew = new_items)
                    {
                        if (index != 0)
                            Mem.General.Copy(ptrSource, ptrNew, index);

                        // The tail lands one slot later in the new array: items index.._size-1 go
                        // to index+1.._size.
                        Mem.General.Copy(ptrSource + index, ptrNew + (index + 1), _size - index);
                    }
                    _items = new_items;
                } else
                fixed (short* ptr = _items)
                    Mem.General.Move(ptr + index, ptr + (index + 1), _size - index);

                // Every path that gets here has made room for exactly one more item.
                _size++;
            }
        }

        /// <summary>
        /// Opens count slots at startIndex and adds count to Length, growing the buffer when they
        /// do not fit; the opened slots keep leftover values until written.
        /// </summary>
        public void Reserve(int startIndex, int count)
        {
            unsafe
            {
                // count 0 returns before any check, so startIndex is not validated then; count 1
                // uses the single-slot overload.
                if (count == 0) return;

                if (count == 1) {
                    Reserve(startIndex);
                    return;
                }
                if (startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE);

                // Reserving at the end only grows the buffer and extends Length.
                if (startIndex == _size) {
                    EnsureAppend(count);
                    _size += count;
                    return;
                }
                    
                if (startIndex > _size)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.SUPERIOR_ARRAY);

                // Example: 10 items in capacity 12 and 4 slots at index 3 give sum 14, so
                // newArraySum(4) asks newMinCap, which returns round(20); 3 items are copied to
                // slots 0..2 and 7 items to slots 7..13.
                int sum = _size + count;
                if (sum > _cap)
                {
                    short[] new_items = newArraySum(count);

                    fixed (short* ptrSource = _items, ptrNew = new_items)
                    {
                    if (startIndex != 0)
                        Mem.General.Copy(ptrSource, ptrNew, startIndex);

                    Mem.General.Copy(ptrSource + startIndex, ptrNew + (startIndex + count), _size - startIndex);
                    }
                _items = new_items;

                }
                else
                fixed (short* ptr = _items)
                Mem.General.Move(ptr + startIndex, ptr + (startIndex + count), _size - startIndex);

                _size = sum;
            }
        }

        /// <summary>
        /// Writes one item through the indexer, so index must be below Length.
        /// </summary>
        public void Set(int index, short item)
        {
            this[index] = item;
        }

        /// <summary>
        /// Fills count existing items with item; count 1 uses the indexer and a zero item goes to
        /// SetBlank, both of which check the range themselves.
        /// </summary>
        public void Set(int startIndex, short item, int count)
        {
                if (count == 1) {
                    this[startIndex] = item;
                    return;
                }
                    
                if (item == 0) {
                    SetBlank(startIndex, count);
                    return;
                }

                unsafe
                {
                    if (startIndex < 0 || count < 0 || startIndex + count > _size)
                        throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                    if (count != 0)
                    fixed (short* ptr = _items)
                    Mem.General.Fill(ptr + startIndex, count, item);
                }
        }

        /// <summary>
        /// Clears one existing item through the indexer.
        /// </summary>
        public void SetBlank(int index)
        {
            this[index] = 0;
        }

        /// <summary>
        /// Clears count existing items from startIndex; count 1 takes the indexer path.
        /// </summary>
        public void SetBlank(int startIndex, int count)
        {
            unsafe
            {
                if (count == 1) {
                    this[startIndex] = 0;
                    return;
                }
                if (startIndex < 0 || count < 0 || startIndex + count > _size)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count != 0)
                fixed (short* ptr = _items)
                Mem.General.Clean(ptr + startIndex, count);
            }
        }

        /// <summary>
        /// Sets Length to count, growing the buffer when count exceeds capacity: exact allocates
        /// exactly count slots, otherwise newArraySum sizes it for count - Length extra items.
        /// Slots gained by growing read as zero, and within capacity clean decides whether the
        /// slots between the old and new Length are cleared.
        /// </summary>
        public void SetLength(int count, bool exact, bool clean)
        {
            unsafe
            {
                if (count > _cap) {
                    int i;
                    short[] new_items;

                    // Non-exact example: 10 items grown to 30 pass sum 20 to newMinCap, which
                    // returns round(10 + 1 + 20), that is round(31).
                    if (exact) {
                        new_items = new short[i = count];
                        _cap = count;
                    }
                    else new_items = newArraySum(i = count - _size);

                    if (_size != 0)
                    fixed (short* ptr = _items, newptr = new_items)
                    Mem.General.Copy(ptr, newptr, _size);

                    _items = new_items;

                } else if (count > _size) {
                    // Without clean the newly exposed slots keep whatever they held before.
                    if (clean) {
                        fixed (short* ptr = _items)
                        Mem.General.Clean(ptr + _size, count - _size);
                    }
                } else if (count < 0) {
                    // Shrinking needs no work beyond the count update below; only a negative count
                    // throws.
                    throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                }

                _size = count;
            }
        }

        /// <summary>
        /// Makes every allocated slot live, optionally zeroing the ones past the old Length.
        /// </summary>
        public void SetLengthToCapacity(bool clean)
        {
            unsafe
            {
                if (this._size != this._cap) {
                    if (clean) {
                        fixed (short* ptr = _items)
                        Mem.General.Clean(ptr + _size, _cap - _size);
                    }
                    _size = this._cap;
                }
            }
        }

        /// <summary>
        /// Overwrites existing items from startIndex with all of arr; the range must lie within
        /// Length.
        /// </summary>
        public void Set(int startIndex, short[] arr)
        {
            unsafe
            {
                var i = arr.Length;
                if (i != 0)
                fixed (short* ptr = arr)
                    Set(startIndex, ptr, i);
            }
        }

        /// <summary>
        /// Overwrites existing items with the first count items of arr.
        /// </summary>
        public void Set(int startIndex, short[] arr, int count)
        {
            unsafe
            {
                if (arr.Length < count)
                    throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
                if (count != 0)
                fixed (short* ptr = arr)
                    Set(startIndex, ptr, count);
            }
        }

        /// <summary>
        /// Overwrites existing items with count items of arr taken from arrIndex.
        /// </summary>
        public void Set(int startIndex, short[] arr, int arrIndex, int count)
        {
            unsafe
            {
                if (arrIndex < 0 || arr.Length < arrIndex + count)
                    throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count != 0)
                fixed (short* ptr = arr)
                Set(startIndex, ptr + arrIndex, count);
            }
        }

        /// <summary>
        /// Core overwrite: count 1 goes through the indexer, otherwise the target range must lie
        /// within Length before count items are copied in from the source.
        /// </summary>
        public void Set(int startIndex, short* arr, int count)
        {
            unsafe
            {
                if (count == 1) {
                    this[startIndex] = *arr;
                    return;
                }
                if (startIndex < 0 || count < 0 || startIndex + count > _size)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count != 0) {
                    fixed (short* ptr = _items)
                    Mem.General.Copy(arr, ptr + startIndex, count);
                }
            }
        }

        /// <summary>
        /// Sorts all live items in ascending order in place through Mem.Sort.Ascending.
        /// </summary>
        public void SortAscending() {
            if (_size > 1) {
                unsafe
                {
                    fixed(short* ptr = _items)
                    Mem.Sort.Ascending(ptr, _size);
                }
            }
        }

        /// <summary>
        /// Sorts only count items from startIndex; a range of 0 or 1 items is left alone after the
        /// bounds check.
        /// </summary>
        public void SortAscending(int startIndex, int count)
        {
            unsafe
            {
                if (startIndex < 0 || count < 0 || startIndex + count > _size)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count > 1)
                fixed(short* ptr = _items)
                    Mem.Sort.Ascending(ptr + startIndex, count);
            }
        }

        /// <summary>
        /// Same shape as SortAscending, ordering through Mem.Sort.Descending.
        /// </summary>
        public void SortDescending()
        {
            unsafe
            {
                if (_size > 1) {
                    fixed(short* ptr = this._items)
                        Mem.Sort.Descending(ptr, _size);
                }
            }
        }

        /// <summary>
        /// Orders only count items from startIndex, largest first.
        /// </summary>
        public void SortDescending(int startIndex, int count)
        {
            unsafe
            {
                if (startIndex < 0 || count < 0 || startIndex + count > _size)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count > 1) {
                    fixed(short* ptr = this._items)
                        Mem.Sort.Descending(ptr + startIndex, count);
                }
            }
        }

        /// <summary>
        /// Reorders all live items through Mem.Sort.Randomize.
        /// </summary>
        public void SortRandom()
        {
            unsafe
            {
                if (_size > 1) {
                    fixed(short* ptr = this._items)
                        Mem.Sort.Randomize(ptr, _size);
                }
            }
        }

        /// <summary>
        /// Reorders only the given range through Mem.Sort.Randomize.
        /// </summary>
        public void SortRandom(int startIndex, int count)
        {
            unsafe
            {
                if (startIndex < 0 || count < 0 || startIndex + count > _size)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count > 1) {
                    fixed(short* ptr = this._items)
                        Mem.Sort.Randomize(ptr + startIndex, count);
                }
            }
        }

        /// <summary>
        /// Overwrites two consecutive existing items; the check requires startIndex + 1 to be below
        /// Length, so both slots are live.
        /// </summary>
        public void SetItems(int startIndex, short item0, short item1)
        {
                if (startIndex < 0 || (startIndex + 1) >= this._size)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            unsafe {
                fixed (short* ptr = this._items) {
                    ptr[startIndex] = item0;
                    ptr[startIndex + 1] = item1;
                }
            }
        }

        /// <summary>
        /// Three-item version; startIndex + 2 must be below Length.
        /// </summary>
        public void SetItems(int startIndex, short item0, short item1, short item2)
        {
            if (startIndex < 0 || (startIndex + 2) >= this._size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            unsafe
            {
                fixed (short* ptr = this._items)
                {
                    ptr[startIndex] = item0;
                    ptr[startIndex + 1] = item1;
                    ptr[startIndex + 2] = item2;
                }
            }
        }

        /// <summary>
        /// Four-item version; startIndex + 3 must be below Length.
        /// </summary>
        public void SetItems(int startIndex, short item0, short item1, short item2, short item3)
        {
            if (startIndex < 0 || (startIndex + 3) >= this._size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            unsafe
            {
                fixed (short* ptr = this._items)
                {
                    ptr[startIndex] = item0;
                    ptr[startIndex + 1] = item1;
                    ptr[startIndex + 2] = item2;
                    ptr[startIndex + 3] = item3;
                }
            }
        }

        /// <summary>
        /// Reserve opens two slots before _items is pinned, so the pointer refers to the buffer as
        /// it is after any reallocation.
        /// </summary>
        public void InsertItems(int startIndex, short item0, short item1)
        {
            Reserve(startIndex, 2);
            unsafe {
                fixed (short* ptr = _items)
                {
                    ptr[startIndex] = item0;
                    ptr[startIndex + 1] = item1;
                }
            }
        }

        /// <summary>
        /// Reserves three slots, then pins and writes them.
        /// </summary>
        public void InsertItems(int startIndex, short item0, short item1, short item2)
        {
            Reserve(startIndex, 3);
            unsafe {
                fixed (short* ptr = _items)
                {
                    ptr[startIndex] = item0;
                    ptr[startIndex + 1] = item1;
                    ptr[startIndex + 2] = item2;
                }
            }
        }

        /// <summary>
        /// Reserves four slots, then pins and writes them.
        /// </summary>
        public void InsertItems(int startIndex, short item0, short item1, short item2, short item3)
        {
            Reserve(startIndex, 4);
            unsafe {
                fixed (short* ptr = _items)
                {
                    ptr[startIndex] = item0;
                    ptr[startIndex + 1] = item1;
                    ptr[startIndex + 2] = item2;
                    ptr[startIndex + 3] = item3;
                }
            }
        }
        /// <summary>
        /// EnsureAppend(2) runs before pinning, so the writes go into the possibly new buffer; both
        /// slots are addressed from the old _size before it is advanced.
        /// </summary>
        public void AppendItems(short item0, short item1)
        {
            EnsureAppend(2);
            unsafe {
                fixed (short* ptr = this._items)
                {
                    ptr[_size] = item0;
                    ptr[_size + 1] = item1;
                    this._size += 2;
                }
            }
        }

        /// <summary>
        /// Three-item append, growing once for all three.
        /// </summary>
        public void AppendItems(short item0, short item1, short item2)
        {
            EnsureAppend(3);
            unsafe {
                fixed (short* ptr = this._items)
                {
                    ptr[_size] = item0;
                    ptr[_size + 1] = item1;
                    ptr[_size + 2] = item2;
                    this._size += 3;
                }
            }
        }

        /// <summary>
        /// Four-item append, growing once for all four.
        /// </summary>
        public void AppendItems(short item0, short item1, short item2, short item3)
        {
            EnsureAppend(4);
            unsafe {
                fixed (short* ptr = this._items)
                {
                    ptr[_size] = item0;
                    ptr[_size + 1] = item1;
                    ptr[_size + 2] = item2;
                    ptr[_size + 3] = item3;
                    _size += 4;
                }
            }
        }

        /// <summary>
        /// Returns the index Mem.Comp.BinarySearch reports. With first, a positive hit is moved
        /// left over equal neighbours to the lowest matching index, which relies on equal items
        /// sitting next to each other as in a sorted list; results of 0 or below are returned as
        /// they come, and an empty list gives -1.
        /// </summary>
        public int BinarySearch(short item, bool first)
        {
            unsafe
            {
                if (_size == 0) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.BinarySearch(ptr, _size, item);
                    if (first && jer > 0)
                    {
                        while (jer != 0 && ptr[jer - 1] == item)
                            jer--;
                    }

                    return jer;
                }
            }
        }

//compare 5

        public int CompareTo(Shorts col2)
        {
            unsafe
            {
                // Orders lexicographically: the same instance gives 0, null gives 1, an empty list
                // sorts before any non-empty one, and otherwise the first differing item decides.
                if ((object)this == col2)
                    return 0;

                if (col2 == null) return 1;
                var size2 = col2._size;

                if (size2 == 0) {
                    if (_size == 0)
                        return 0;
                    else return 1;

                } else if (_size == 0) {
                    return -1;
                }

                int finalesult;

                // finalesult becomes the shorter length to scan, and size2 is reused as the result
                // for an equal prefix: -1 when the other list is longer, 1 when it is shorter, 0
                // when both match in length.
                if (size2 > _size) {
                    finalesult = _size;
                    size2 = -1;
                }
                else if (size2 != _size)
                {
                    finalesult = size2;
                    size2 = 1;
                }
                else {
                    finalesult = _size;
                    size2 = 0;
                }

                fixed(short* ptr = _items, ptr2 = col2._items)
                {
                    // The result of Mem.Comp.Compare is used as -1 for equal ranges or as the
                    // index of the first difference: [1,5] against [1,3,9] differ at 1 and 5 > 3
                    // gives 1, while [1,2,3] against [1,2] match over 2 items and the tie result 1
                    // is returned.
                    var counting = Mem.Comp.Compare(ptr, ptr2, finalesult);
                    if (counting != -1) {
                        counting = (ptr[counting] < ptr2[counting] ? -1 : 1);
                    } else counting = size2;

                    return counting;
                }
            }
        }

        /// <summary>
        /// Same ordering as the list overload, against a plain array; a null array gives 1.
        /// </summary>
        public int CompareTo(short[] array2)
        {
            unsafe
            {
                if (array2 == null) 
                    return 1;

                int size2 = array2.Length;

                if (size2 == 0) {
                    if (_size == 0)
                        return 0;
                    else return 1;
                } else if (_size == 0) {
                    return -1;
                }

                int finalresult;

                // size2 ends as the length to scan and finalresult as the tie result: 1 when this
                // list is longer, -1 when the array is, 0 when equal.
                if (size2 > _size) {
                    size2 = _size;
                    finalresult = -1;
                }
                else if (size2 != _size)
                    finalresult = 1;
                else 
                    finalresult = 0;

                fixed(short* ptr = _items, ptr2 = array2)
                {
                    size2 = Mem.Comp.Compare(ptr, ptr2, size2);
                    if (size2 != -1)
                        size2 = (ptr[size2] < ptr2[size2]) ? -1 : 1;
                    else size2 = finalresult;
                }

                return size2;
            }
        }

        /// <summary>
        /// Compares this list from startIndex with array2 from arrIndex up to both ends. A start at
        /// or past an end counts as an empty remainder, so both starting past their ends compare
        /// equal.
        /// </summary>
        public int CompareTo(short[] array2, int startIndex, int arrIndex)
        {
            unsafe
            {
                if (startIndex < 0 || arrIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex,arrIndex", Lit.Errors.NEGATIVE);

                int size2 = array2.Length;
                if (arrIndex >= size2) {
                    if (startIndex >= _size)
                        return 0;
                    else return 1;

                } else if (startIndex >= _size) {
                    return -1;
                }

                int count = _size - startIndex;
                int end;

                // count and size2 become the two remainder lengths; the shorter one is scanned,
                // and end records which side ran out first.
                if (count < (size2 = size2 - arrIndex))
                    end = -1;
                else if (count != size2)
                {
                    count = size2;
                    end = 1;
                }
                else
                    end = 0;

                    fixed(short* ptr = _items, ptr2 = array2)
                    {
                        count = Mem.Comp.Compare(ptr + startIndex, ptr2 + arrIndex, count);
                        if (count != -1) {
                            count = ptr[startIndex + count] < ptr2[arrIndex + count] ? -1 : 1;
                        }
                        else count = end;

                        return count;
                    }
            }
        }

        /// <summary>
        /// Compares at most count items from each side, a side with fewer remaining items counting
        /// as shorter; count 0 returns 0 before any index beyond the negativity check is examined.
        /// </summary>
        public int CompareTo(short[] array2, int startIndex, int arrIndex, int count)
        {
            unsafe
            {
                if (startIndex < 0 || arrIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex,arrIndex", Lit.Errors.NEGATIVE);

                if (count < 1) {
                    if (count == 0)
                        return 0;
                    else throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                }

                int size2 = array2.Length;
                if (arrIndex >= size2) {
                    if (startIndex >= _size)
                        return 0;
                    else return 1;

                } else if (startIndex >= this._size) {
                    return -1;
                }

                size2 = size2 - arrIndex;
                int count2 = _size - startIndex;

                short ad;

                // ad is the tie result after both sides are clipped to count. With count 5, 3
                // items left here and 4 in the array, 3 are scanned and a tie gives -1; with 6
                // left here and 4 in the array, 4 are scanned and a tie gives 1.
                if (count2 < count) {
                    if (size2 < count) {
                        if (count2 < size2)
                        {
                            ad = -1;
                            count = count2;
                        }
                        else if (count2 != size2)
                        {
                            count = size2;
                            ad = 1;
                        }
                        else 
                        {
                            count = count2;
                            ad = 0;
                        }
                    } 
                    else
                    {
                        ad = -1;
                        count = count2;
                    }
                } 
                else if (size2 < count)
                {
                    ad = 1;
                    count = size2;
                }
                else 
                    ad = 0;

                    fixed(short* ptr = _items, ptr2 = array2)
                    {
                        count = Mem.Comp.Compare(ptr + startIndex, ptr2 + arrIndex, count);
                        if (count != -1) {
                            count = ptr[startIndex + count] < ptr2[arrIndex + count] ? -1 : 1;
                        } 
                        else count = ad;

                        return count;
                    }
            }
        }

        /// <summary>
        /// Compares up to count items from startIndex against p2, which must hold count readable
        /// items; a start at or past Length gives -1, and fewer remaining items than count give -1
        /// on a tie.
        /// </summary>
        public int CompareTo(short* p2, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);

                if(count < 1) {
                    if (count == 0) {
                        return 0;
                    } else
                    throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                }

                if (startIndex >= this._size) 
                    return -1;

                int count2 = _size - startIndex;
                short ad;

                if (count2 < count)
                {
                    ad = -1;
                    count = count2;
                }
                else ad = 0;

                fixed(short* ptr = _items)
                {
                    count = Mem.Comp.Compare(ptr + startIndex, p2, count);
                    if (count != -1) 
                        count = ptr[startIndex + count] < p2[count] ? -1 : 1;
                    else count = ad;

                    return count;
                }
            }
        }

//contains

        public bool Contains(short item, bool last)
        {
            unsafe
            {
                if (_size == 0) return false;

                fixed(short* ptr = _items)
                {
                    // last only picks which helper scans, Mem.Comp.LastIndexOf or Mem.Comp.Exist;
                    // an empty list is false without pinning.
                    return last ? Mem.Comp.LastIndexOf(ptr, _size, item) != -1 : Mem.Comp.Exist(ptr, _size, item);
                }
            }
        }

        /// <summary>
        /// Counts occurrences of item from startIndex to the end; startIndex equal to Length gives
        /// 0.
        /// </summary>
        public int CountOf(short item, int startIndex)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                if (startIndex == _size) return 0;
                fixed(short* ptr = _items)
                return Mem.Comp.Count(ptr + startIndex, _size - startIndex, item);
            }
        }

        /// <summary>
        /// Counts occurrences within count items from startIndex.
        /// </summary>
        public int CountOf(short item, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count == 0) return 0;
                fixed(short* ptr = _items)
                return Mem.Comp.Count(ptr + startIndex, count, item);
            }
        }

        /// <summary>
        /// Counts items from startIndex on that equal any value in items, through
        /// Mem.Comp.CountAny; an empty items array gives 0.
        /// </summary>
        public int CountOfAny(int startIndex, short[] items)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                var found = items.Length;
                if (found == 0 || startIndex == _size) return 0;

                fixed(short* ptr = this._items, ptr2 = items)
                return Mem.Comp.CountAny(ptr + startIndex, _size - startIndex, ptr2, found, false);
            }
        }

        /// <summary>
        /// Counts matches of any value in items within count items from startIndex.
        /// </summary>
        public int CountOfAny(int startIndex, int count, short[] items)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                var found = items.Length;
                if (found == 0 || count == 0) return 0;

                fixed(short* ptr = _items, ptr2 = items)
                return Mem.Comp.CountAny(ptr + startIndex, count, ptr2, found, false);
            }
        }

        /// <summary>
        /// Pointer version: lf values are read from pf, and lf below 1 gives 0.
        /// </summary>
        public int CountOfAny(int startIndex, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || startIndex == _size) return 0;

                fixed(short* ptr = _items)
                    return Mem.Comp.CountAny(ptr + startIndex, _size - startIndex, pf, lf, false);
            }
        }

        /// <summary>
        /// Pointer version limited to count items from startIndex.
        /// </summary>
        public int CountOfAny(int startIndex, int count, short* pf, int lf) {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || count == 0) return 0;

                fixed(short* ptr = _items)
                return Mem.Comp.CountAny(ptr + startIndex, count, pf, lf, false);
            }
        }

//equals 5

        public bool Equals(Shorts col2)
        {
            // True only for the same item count and equal items; two empty lists are equal even
            // when either has no storage.
            unsafe
            {
                if ((object)this == col2)
                    return true;

                if (col2 == null || _size != col2._size) return false;

                // A single item is compared directly without pinning.
                if (_size < 2) {
                    if (_size == 0)
                        return true;
                    else {
                        return _items[0] == col2._items[0];
                    }
                }

                fixed(short* ptr = _items, ptr2 = col2._items)
                {
                    return Mem.Comp.Equal(ptr, ptr2, _size);
                }
            }
        }

        /// <summary>
        /// Compares only array2.Length leading items, so this is a prefix test: an empty array2
        /// gives true, and an array2 longer than the list, or a one-item array2 against an empty
        /// list, gives false. StartsWith relies on this.
        /// </summary>
        public bool Equals(short[] array2)
        {
            unsafe
            {
                var i = array2.Length;
                if (i < 2) {
                    if (i == 0) return true;
                    else if (_size == 0) return false;
                    else return array2[0] == _items[0];
                }

                if (i > _size) return false;

                fixed(short* ptr = _items, ptr2 = array2)
                {
                    return Mem.Comp.Equal(ptr, ptr2, i);
                }
            }
        }

        /// <summary>
        /// Tests whether array2 appears at startIndex: an empty array2 gives true, and the array
        /// must end at or before Length.
        /// </summary>
        public bool Equals(short[] array2, int startIndex)
        {
            unsafe
            {
                if (startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);

                int arrayLength = array2.Length;
                if (arrayLength < 2)
                {
                    if (arrayLength == 0)
                        return true;
                    else if (_size <= startIndex) {
                        return false;
                    }
                        else return array2[0] == _items[startIndex];
                }

                if(startIndex + arrayLength > _size) return false;

                fixed(short* ptr = _items, ptr2 = array2)
                {
                    return Mem.Comp.Equal(ptr + startIndex, ptr2, arrayLength);
                }
            }
        }

        /// <summary>
        /// Prefix test against count items at p2; count 0 gives true and a negative count throws.
        /// </summary>
        public bool Equals(short* p2, int count)
        {
            unsafe
            {
                if (count < 2) {
                    if (count == 0)
                        return true;
                    else if (count == 1)
                    {
                        if (_size != 0)
                            return _items[0] == *p2;
                        else 
                            return false;
                    } else
                        throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                }

                if (count > _size) return false;

                fixed(short* ptr = _items)
                {
                    return Mem.Comp.Equal(ptr, p2, count);
                }
            }
        }

        /// <summary>
        /// Tests count items at p2 against the list from startIndex; the range must end at or
        /// before Length to match.
        /// </summary>
        public bool Equals(short* p2, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);

                if (count < 2) {
                    if (count == 0)
                        return true;
                    else if (count == 1)
                    {
                        if (_size > startIndex)
                            return _items[startIndex] == *p2;
                        else return false;

                    } else 
                        throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                }

                if (startIndex + count > _size) return false;

                fixed(short* ptr = _items)
                {
                    return Mem.Comp.Equal(ptr + startIndex, p2, count);
                }
            }
        }

//indexOf

        public int IndexOf(short item, int startIndex)
        {
            // Searches from startIndex to the end. The helper's index is relative to the pinned
            // start, so startIndex is added back: a hit 2 items past startIndex 5 returns 7.
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (startIndex == _size)
                    return -1;

                int resulter;

                fixed(short* ptr = _items)
                    resulter = Mem.Comp.IndexOf(ptr + startIndex, _size - startIndex, item);

                return resulter == -1 ? -1 : resulter + startIndex;
            }
        }

        /// <summary>
        /// Searches only count items from startIndex and returns an absolute index, or -1.
        /// </summary>
        public int IndexOf(short item, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                if (count == 0)
                    return -1;

                int resulter;

                fixed(short* ptr = _items)
                    resulter = Mem.Comp.IndexOf(ptr + startIndex, count, item);

                return resulter == -1 ? -1 : resulter + startIndex;
            }
        }

        /// <summary>
        /// Finds the first item from startIndex that equals any value in items; an empty items
        /// array gives -1.
        /// </summary>
        public int IndexOfAny(int startIndex, short[] items)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                var count = items.Length;
                if (count == 0 || startIndex == _size)
                    return -1;

                int resulter;
                fixed(short* ptr = _items, found = items)
                    resulter = Mem.Comp.IndexOfAny(ptr + startIndex, _size - startIndex, found, count, false);

                return resulter == -1 ? -1 : resulter + startIndex;
            }
        }

        /// <summary>
        /// First match of any value in items within count items from startIndex.
        /// </summary>
        public int IndexOfAny(int startIndex, int count, short[] items)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                var length = items.Length;
                if (length == 0 || count == 0)
                    return -1;

                int resulter;
                fixed(short* ptr = _items, found = items)
                    resulter = Mem.Comp.IndexOfAny(ptr + startIndex, count, found, length, false);

                return resulter == -1 ? -1 : resulter + startIndex;
            }
        }

        /// <summary>
        /// Pointer version reading lf values from pf; lf below 1 gives -1.
        /// </summary>
        public int IndexOfAny(int startIndex, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || startIndex == _size)
                    return -1;

                int resulter;

                fixed(short* ptr = _items)
                    resulter = Mem.Comp.IndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);

                return resulter == -1 ? -1 : resulter + startIndex;
            }
        }

        /// <summary>
        /// Pointer version limited to count items from startIndex.
        /// </summary>
        public int IndexOfAny(int startIndex, int count, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || count == 0)
                    return -1;

                int resulter;

                fixed(short* ptr = _items)
                    resulter = Mem.Comp.IndexOfAny(ptr + startIndex, count, pf, lf, false);

                return resulter == -1 ? -1 : resulter + startIndex;
            }
        }

//lastindex

        public int LastIndexOf(short item, int startIndex)
        {
            // Finds the last match in the range from startIndex to the end, so startIndex bounds
            // the search from below, not from above.
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int resulter;
                if (startIndex == _size)
                    return -1;
                
                fixed(short* ptr = this._items)
                    resulter = Mem.Comp.LastIndexOf(ptr + startIndex, _size - startIndex, item);

                return resulter == -1 ? -1 : resulter + startIndex;
            }
        }

        /// <summary>
        /// Last match within count items from startIndex, returned as an absolute index.
        /// </summary>
        public int LastIndexOf(short item, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                if (count == 0)
                    return -1;

                int resulter;

                fixed(short* ptr = _items)
                    resulter = Mem.Comp.LastIndexOf(ptr + startIndex, count, item);

                return resulter == -1 ? -1 : resulter + startIndex;
            }
        }

        /// <summary>
        /// Last item from startIndex on that equals any value in items.
        /// </summary>
        public int LastIndexOfAny(int startIndex, short[] items)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length == 0 || startIndex == _size)
                    return -1;

                int resulter;
                fixed(short* ptr = this._items, found = items)
                    resulter = Mem.Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, found, length, false);

                return resulter == -1 ? -1 : resulter + startIndex;
            }
        }

        /// <summary>
        /// Last match of any value in items within count items from startIndex.
        /// </summary>
        public int LastIndexOfAny(int startIndex, int count, short[] items)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length == 0 || count == 0)
                    return -1;

                int resulter;
                fixed(short* ptr = _items, found = items)
                    resulter = Mem.Comp.LastIndexOfAny(ptr + startIndex, count, found, length, false);

                return resulter == -1 ? -1 : resulter + startIndex;
            }
        }

        /// <summary>
        /// Pointer version reading lf values from pf.
        /// </summary>
        public int LastIndexOfAny(int startIndex, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || startIndex == _size)
                    return -1;

                int resulter;
                    fixed(short* ptr = _items)
                    resulter = Mem.Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);

                return resulter == -1 ? -1 : resulter + startIndex;
            }
        }

        /// <summary>
        /// Pointer version limited to count items from startIndex.
        /// </summary>
        public int LastIndexOfAny(int startIndex, int count, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                if (lf < 1 || count == 0)
                    return -1;

                int resulter;
                    fixed(short* ptr = _items)
                    resulter = Mem.Comp.LastIndexOfAny(ptr + startIndex, count, pf, lf, false);

                return resulter == -1 ? -1 : resulter + startIndex;
            }
        }

//removeAll

        public int RemoveAll(short item)
        {
            unsafe
            {
                int removed;
                // Mem.Comp.Remove compacts the kept items in place and writes the new count
                // straight into _size through the out argument; the return value is the number
                // removed.
                if (_size != 0)
                fixed(short* ptr = _items)
                removed = Mem.Comp.Remove(false, ptr, ptr, _size, out _size, item, false);
                else removed = 0;

                return removed;
            }
        }

        public int RemoveAll(short item, int startIndex)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int resulter;
                if (startIndex != _size)
                {
                    int final;
                    fixed(short* ptr = _items)
                    {
                        // The range runs to the end, so no tail has to move; final is not needed
                        // and _size drops by the removed count.
                        resulter = Mem.Comp.Remove(false, ptr + startIndex, ptr + startIndex, _size - startIndex, out final, item, false);
                        _size -= resulter;
                    }

                }
                else resulter = 0;

                return resulter;
            }
        }

        /// <summary>
        /// Removes every item equal to item within count items from startIndex, keeping the items
        /// after the range.
        /// </summary>
        public int RemoveAll(short item, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int final;
                if (count != 0)
                {
                    fixed(short* ptr = _items, dst = _items)
                    {
                        int removejer = Mem.Comp.Remove(false, ptr + startIndex, ptr + startIndex, count, out final, item, false);
                        if (removejer != 0) {
                            // final is used as the number kept inside the range, and the items
                            // after the range are copied down behind them: 10 items, startIndex 2,
                            // count 5 with 2 removed give final 3, slots 7..9 move to 5..7 and 8
                            // items remain.
                            Mem.General.Copy(ptr + (count + startIndex), dst + (startIndex + final), _size - (startIndex + count));
                            _size -= removejer;
                        }
                        return removejer;
                    }

                }
                return 0;
            }
        }

        /// <summary>
        /// Removes every item equal to any value in items; Mem.Comp.RemoveAny writes the new count
        /// straight into _size.
        /// </summary>
        public int RemoveAllAny(short[] items)
        {
            unsafe
            {
                int length = items.Length;
                int removejer;
                if (length != 0 && _size != 0)
                {
                    fixed(short* ptr = _items, rem = items)
                    removejer = Mem.Comp.RemoveAny(false, ptr, ptr, _size, out _size, rem, length, false, false);
                }
                else removejer = 0;
                return removejer;
            }
        }

        /// <summary>
        /// Same removal limited to the range from startIndex to the end, so no tail moves.
        /// </summary>
        public int RemoveAllAny(int startIndex, short[] items)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length != 0 && startIndex != _size)
                {
                    int removejer;
                    int final;

                    fixed(short* ptr = _items, rem = items)
                    {
                        removejer = Mem.Comp.RemoveAny(false, ptr + startIndex, ptr + startIndex, _size - startIndex, out final, rem, length, false, false);
                        _size -= removejer;
                    }

                    return removejer;
                }
                return 0;
            }
        }
        public int RemoveAllAny(int startIndex, int count, short[] items)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length != 0 && count != 0)
                {
                    int removejer;
                    int final;

                    fixed(short* ptr2 = _items, rem = items)
                    {
                        short* ptr = ptr2 + startIndex;
                        removejer = Mem.Comp.RemoveAny(false, ptr, ptr, count, out final, rem, length, false, false);

                        if (removejer != 0) {
                            // As in the ranged RemoveAll, the items after the range are copied
                            // down to follow the final items kept inside it.
                            Mem.General.Copy(ptr + count, ptr + final, _size - (startIndex + count));
                            _size -= removejer;
                        }
                    }

                    return removejer;
                }
                return 0;
            }
        }

        /// <summary>
        /// Pointer version of RemoveAllAny over the whole list; lf below 1 or an empty list removes
        /// nothing.
        /// </summary>
        public unsafe int RemoveAllAny(short* pf, int lf)
        {
            if (lf < 1 || _size == 0)
                return 0;

            int jer;
            fixed(short* ptr = _items)
            jer = Mem.Comp.RemoveAny(false, ptr, ptr, _size, out _size, pf, lf, false, false);

            return jer;
        }
        
        /// <summary>
        /// Pointer version over startIndex to the end.
        /// </summary>
        public int RemoveAllAny(int startIndex, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || startIndex == _size)
                {
                    return 0;
                }

                int removejer;
                int final;
                fixed(short* ptr = _items)
                {
                    removejer = Mem.Comp.RemoveAny(false, ptr + startIndex, ptr + startIndex, _size - startIndex, out final, pf, lf, false, false);
                    _size -= removejer;
                }

                return removejer;
            }
        }

        /// <summary>
        /// Pointer version over a range, closing the gap behind it when anything was removed.
        /// </summary>
        public int RemoveAllAny(int startIndex, int count, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || count == 0)
                {
                    return 0;
                }

                int removejer;
                int final;
                fixed(short* ptr = _items)
                {
                    short* ptr2 = ptr + startIndex;
                    removejer = Mem.Comp.RemoveAny(false, ptr2, ptr2, count, out final, pf, lf, false, false);
                    if (removejer != 0) {
                        Mem.General.Copy(ptr2 + count, ptr2 + final, _size - (startIndex + count));
                        _size -= removejer;
                    }
                }

                return removejer;
            }
        }

// removeLast

        public int RemoveLastOf(short item)
        {
            // Removes the last item equal to item and returns its index, or -1 when none is found.
            unsafe
            {
                if (_size == 0) return -1;
                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.LastIndexOf(ptr, _size, item);
                    if (jer != -1) 
                        RemoveAt(jer);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Searches from startIndex to the end; startIndex is added before RemoveAt, so both the
        /// removal and the returned index are absolute.
        /// </summary>
        public int RemoveLastOf(short item, int startIndex)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (startIndex == _size) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.LastIndexOf(ptr + startIndex, _size - startIndex, item);
                    if (jer != -1)
                        RemoveAt(jer += startIndex);

                    return jer;
                }
            }
        }

        /// <summary>
        /// Removes the last match within count items from startIndex.
        /// </summary>
        public int RemoveLastOf(short item, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count == 0) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.LastIndexOf(ptr + startIndex, count, item);
                    if (jer != -1) 
                        RemoveAt(jer += startIndex);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Removes the last item that equals any value in items and returns its index, or -1.
        /// </summary>
        public int RemoveLastOfAny(short[] items)
        {
            unsafe
            {
                int length = items.Length;
                if (length == 0 || _size == 0) return -1;
                fixed(short* ptr = _items, rem = items)
                {
                    int jer = Mem.Comp.LastIndexOfAny(ptr, _size, rem, length, false);
                    if (jer != -1)
                        RemoveAt(jer);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Same, searching from startIndex to the end.
        /// </summary>
        public int RemoveLastOfAny(int startIndex, short[] items)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length == 0 || startIndex == _size) return -1;

                fixed(short* ptr = _items, rem = items)
                {
                    int jer = Mem.Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, rem, length, false);
                    if (jer != -1) 
                        RemoveAt(jer += startIndex);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Same, searching count items from startIndex.
        /// </summary>
        public int RemoveLastOfAny(int startIndex, int count, short[] items)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length == 0 || count == 0) return -1;

                fixed(short* ptr = _items, rem = items)
                {
                    int jer = Mem.Comp.LastIndexOfAny(ptr + startIndex, count, rem, length, false);
                    if (jer != -1)
                        RemoveAt(jer += startIndex);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Pointer version reading lf values from pf.
        /// </summary>
        public int RemoveLastOfAny(short* pf, int lf)
        {
            unsafe
            {
                if (lf < 1 || _size == 0) return -1;
                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.LastIndexOfAny(ptr, _size, pf, lf, false);
                    if (jer != -1)
                        RemoveAt(jer);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Pointer version searching from startIndex to the end.
        /// </summary>
        public int RemoveLastOfAny(int startIndex, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);


                if (lf < 1 || startIndex == _size) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);
                    if (jer != -1)
                        RemoveAt(jer += startIndex);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Pointer version searching count items from startIndex.
        /// </summary>
        public int RemoveLastOfAny(int startIndex, int count, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);


                if (lf < 1 || count == 0) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.LastIndexOfAny(ptr + startIndex, count, pf, lf, false);
                    if (jer != -1)
                        RemoveAt(jer += startIndex);
                    
                    return jer;
                }
            }
        }

// RemoveOf

        public int RemoveOf(short item)
        {
            // Removes the first item equal to item and returns its former index, or -1.
            unsafe
            {
                if (_size == 0) return -1;
                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.IndexOf(ptr, _size, item);
                    if (jer != -1)
                        RemoveAt(jer);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Removes the first match from startIndex on, returning its absolute index.
        /// </summary>
        public int RemoveOf(short item, int startIndex)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (startIndex == _size) {
                    return -1;
                }

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.IndexOf(ptr + startIndex, _size - startIndex, item);
                    if (jer != -1) 
                        RemoveAt(jer += startIndex);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Removes the first match within count items from startIndex.
        /// </summary>
        public int RemoveOf(short item, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count == 0) return -1;
                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.IndexOf(ptr + startIndex, count, item);
                    if (jer != -1)
                        RemoveAt(jer += startIndex);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Removes the first item that equals any value in items.
        /// </summary>
        public int RemoveOfAny(short[] items)
        {
            unsafe
            {
                int length = items.Length;
                if (length == 0 || _size == 0) return -1;
                fixed(short* ptr = _items, rem = items)
                {
                    int jer = Mem.Comp.IndexOfAny(ptr, _size, rem, length, false);
                    if (jer != -1) 
                        RemoveAt(jer);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Same, searching from startIndex to the end.
        /// </summary>
        public int RemoveOfAny(int startIndex, short[] items)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length == 0 || startIndex == _size) return -1;

                fixed(short* ptr = _items, rem = items)
                {
                    int jer = Mem.Comp.IndexOfAny(ptr + startIndex, _size - startIndex, rem, length, false);
                    if (jer != -1) 
                        RemoveAt(jer += startIndex);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Same, searching count items from startIndex.
        /// </summary>
        public int RemoveOfAny(int startIndex, int count, short[] items)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length == 0 || count == 0) return -1;

                fixed(short* ptr = _items, rem = items)
                {
                    int jer = Mem.Comp.IndexOfAny(ptr + startIndex, count, rem, length, false);
                    if (jer != -1)
                        RemoveAt(jer += startIndex);
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Pointer version reading lf values from pf.
        /// </summary>
        public int RemoveOfAny(short* pf, int lf)
        {
            unsafe
            {
                if (lf < 1 || _size == 0) return -1;
                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.IndexOfAny(ptr, _size, pf, lf, false);
                    if (jer != -1)
                        RemoveAt(jer);

                    return jer;
                }
            }
        }

        /// <summary>
        /// Pointer version searching from startIndex to the end.
        /// </summary>
        public int RemoveOfAny(int startIndex, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || startIndex == _size) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.IndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);
                    if (jer != -1)
                        RemoveAt(jer += startIndex);

                    return jer;
                }
            }
        }

        /// <summary>
        /// Pointer version searching count items from startIndex.
        /// </summary>
        public int RemoveOfAny(int startIndex, int count, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || count == 0) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.IndexOfAny(ptr + startIndex, count, pf, lf, false);
                    if (jer != -1)
                        RemoveAt(jer += startIndex);
                    
                    return jer;
                }
            }
        }

// replaceAll

        public int ReplaceAll(short item, short rep)
        {
            // Replaces every item equal to item with rep and returns what Mem.Comp.Replace
            // reports; an empty list gives 0.
            unsafe
            {
                if (_size == 0) return 0;
                fixed(short* ptr = _items)
                    return Mem.Comp.Replace(ptr, _size, item, rep);
            }
        }

        /// <summary>
        /// Replacement limited to the range from startIndex to the end.
        /// </summary>
        public int ReplaceAll(short item, short rep, int startIndex)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (startIndex == _size) return 0;

                fixed(short* ptr = _items)
                    return Mem.Comp.Replace(ptr + startIndex, _size - startIndex, item, rep);
            }
        }

        /// <summary>
        /// Replacement limited to count items from startIndex.
        /// </summary>
        public int ReplaceAll(short item, short rep, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count == 0) return 0;

                fixed(short* ptr = _items)
                    return Mem.Comp.Replace(ptr + startIndex, count, item, rep);
            }
        }

        /// <summary>
        /// Replaces with rep every item that equals any value in items.
        /// </summary>
        public int ReplaceAllAny(short rep, short[] items)
        {
            unsafe
            {
                int length = items.Length;
                if (length == 0 || _size == 0) return 0;
                fixed(short* ptr = _items, dst = items)
                {
                    return Mem.Comp.ReplaceAny(ptr, _size, dst, length, rep, false);
                }
            }
        }

        /// <summary>
        /// Same, from startIndex to the end.
        /// </summary>
        public int ReplaceAllAny(int startIndex, short rep, short[] items)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length == 0 || startIndex == _size) {
                    return 0;
                }

                fixed(short* ptr = _items, dst = items)
                {
                    return Mem.Comp.ReplaceAny(ptr + startIndex, _size - startIndex, dst, length, rep, false);
                }
            }
        }

        /// <summary>
        /// Same, within count items from startIndex.
        /// </summary>
        public int ReplaceAllAny(int startIndex, int count, short rep, short[] items)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length == 0 || count == 0) return 0;

                fixed(short* ptr = _items, dst = items)
                {
                    return Mem.Comp.ReplaceAny(ptr + startIndex, count, dst, length, rep, false);
                }
            }
        }

         /// <summary>
         /// Pointer version reading lf values from pf.
         /// </summary>
         public int ReplaceAllAny(short rep, short* pf, int lf)
        {
            unsafe
            {
                if (lf < 1 || _size == 0) return 0;
                fixed(short* ptr = _items)
                return Mem.Comp.ReplaceAny(ptr, _size, pf, lf, rep, false);
            }
        }

        /// <summary>
        /// Pointer version from startIndex to the end.
        /// </summary>
        public int ReplaceAllAny(int startIndex, short rep, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || startIndex == _size) return 0;

                fixed(short* ptr = _items)
                    return Mem.Comp.ReplaceAny(ptr + startIndex, _size - startIndex, pf, lf, rep, false);
            }
        }

        /// <summary>
        /// Pointer version within count items from startIndex.
        /// </summary>
        public int ReplaceAllAny(int startIndex, int count, short rep, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                if (lf < 1 || count == 0) return 0;

                fixed(short* ptr = _items)
                    return Mem.Comp.ReplaceAny(ptr + startIndex, count, pf, lf, rep, false);
            }
        }

//replacelast

        public int ReplaceLastOf(short item, short rep)
        {
            // Writes rep over the last item equal to item and returns that index, or -1; Length
            // does not change.
            unsafe
            {
                if (_size == 0) return -1;
                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.LastIndexOf(ptr, _size, item);
                    if (jer != -1)
                        ptr[jer] = rep;

                    return jer;
                }
            }
        }

        /// <summary>
        /// Searches startIndex to the end and returns the absolute index that was overwritten.
        /// </summary>
        public int ReplaceLastOf(short item, short rep, int startIndex)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (startIndex == _size) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.LastIndexOf(ptr + startIndex, _size - startIndex, item);
                    if (jer != -1)
                        ptr[jer += startIndex] = rep;

                    return jer;
                }
            }
        }

        /// <summary>
        /// Searches count items from startIndex.
        /// </summary>
        public int ReplaceLastOf(short item, short rep, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count == 0) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.LastIndexOf(ptr + startIndex, count, item);
                    if (jer != -1)
                        ptr[jer += startIndex] = rep;
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Writes rep over the last item that equals any value in items.
        /// </summary>
        public int ReplaceLastOfAny(short rep, short[] items)
        {
            unsafe
            {
                int length = items.Length;
                if (length == 0 || _size == 0) return -1;

                fixed(short* ptr = _items, dst = items)
                {
                    int jer = Mem.Comp.LastIndexOfAny(ptr, _size, dst, length, false);
                    if (jer != -1) 
                        ptr[jer] = rep;

                    return jer;
                }
            }
        }

        /// <summary>
        /// Same, searching from startIndex to the end.
        /// </summary>
        public int ReplaceLastOfAny(int startIndex, short rep, short[] items)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length == 0 || startIndex == _size) return -1;

                fixed(short* ptr = _items, dst = items)
                {
                    int jer = Mem.Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, dst, length, false);
                    if (jer != -1) 
                        ptr[jer += startIndex] = rep;
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Same, searching count items from startIndex.
        /// </summary>
        public int ReplaceLastOfAny(int startIndex, int count, short rep, short[] items)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length == 0 || count == 0) return -1;

                fixed(short* ptr = _items, dst = items)
                {
                    int jer = Mem.Comp.LastIndexOfAny(ptr + startIndex, count, dst, length, false);
                    if (jer != -1) 
                        ptr[jer += startIndex] = rep;
                    
                    return jer;
                }
            }            
        }

        /// <summary>
        /// Pointer version reading lf values from pf.
        /// </summary>
        public int ReplaceLastOfAny(short rep, short* pf, int lf)
        {
            unsafe
            {
                if (lf < 1 || _size == 0) return -1;
                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.LastIndexOfAny(ptr, _size, pf, lf, false);
                    if (jer != -1)
                        ptr[jer] = rep;

                    return jer;
                }
            }
        }

        /// <summary>
        /// Pointer version searching from startIndex to the end.
        /// </summary>
        public int ReplaceLastOfAny(int startIndex, short rep, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || startIndex == _size) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);
                    if (jer != -1)
                        ptr[jer += startIndex] = rep;
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Pointer version searching count items from startIndex.
        /// </summary>
        public int ReplaceLastOfAny(int startIndex, int count, short rep, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);


                if (lf < 1 || count == 0) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.LastIndexOfAny(ptr + startIndex, count, pf, lf, false);
                    if (jer != -1)
                        ptr[jer += startIndex] = rep;

                    return jer;
                }
            }
        }

//replaceof

        public int ReplaceOf(short item, short rep)
        {
            // Writes rep over the first item equal to item and returns that index, or -1.
            unsafe
            {
                if (_size == 0) return -1;
                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.IndexOf(ptr, _size, item);
                    if (jer != -1) 
                        ptr[jer] = rep;

                    return jer;
                }
            }
        }

        /// <summary>
        /// Searches from startIndex to the end, returning the absolute index.
        /// </summary>
        public int ReplaceOf(short item, short rep, int startIndex)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (startIndex == _size) return -1;

                fixed(short* ptr = this._items)
                {
                    int jer = Mem.Comp.IndexOf(ptr + startIndex, _size - startIndex, item);
                    if (jer != -1) 
                        ptr[jer += startIndex] = rep;
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Searches count items from startIndex.
        /// </summary>
        public int ReplaceOf(short item, short rep, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (count == 0) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.IndexOf(ptr + startIndex, count, item);
                    if (jer != -1) 
                        ptr[jer += startIndex] = rep;
                     
                    return jer;
                }
            }
        }

        /// <summary>
        /// Writes rep over the first item that equals any value in items.
        /// </summary>
        public int ReplaceOfAny(short rep, short[] items)
        {
            unsafe
            {
                int length = items.Length;
                if (length == 0 || _size == 0) return -1;

                fixed(short* ptr = _items, dst = items)
                {
                    int jer = Mem.Comp.IndexOfAny(ptr, _size, dst, length, false);
                    if (jer != -1)
                        ptr[jer] = rep;

                    return jer;
                }
            }
        }

        /// <summary>
        /// Same, searching from startIndex to the end.
        /// </summary>
        public int ReplaceOfAny(int startIndex, short rep, short[] items)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length == 0 || startIndex == _size) return -1;

                fixed(short* ptr = _items, dst = items)
                {
                    int jer = Mem.Comp.IndexOfAny(ptr + startIndex, _size - startIndex, dst, length, false);
                    if (jer != -1) 
                        ptr[jer += startIndex] = rep;
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Same, searching count items from startIndex.
        /// </summary>
        public int ReplaceOfAny(int startIndex, int count, short rep, short[] items)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                int length = items.Length;
                if (length == 0 || count == 0) return -1;

                fixed(short* ptr = _items, dst = items)
                {
                    int jer = Mem.Comp.IndexOfAny(ptr + startIndex, count, dst, length, false);
                    if (jer != -1) 
                        ptr[jer += startIndex] = rep;

                    return jer;
                }
            }
        }

        /// <summary>
        /// Pointer version reading lf values from pf.
        /// </summary>
        public int ReplaceOfAny(short rep, short* pf, int lf)
        {
            unsafe
            {
                if (lf < 1 || _size == 0) return -1;
                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.IndexOfAny(ptr, _size, pf, lf, false);
                    if (jer != -1)
                        ptr[jer] = rep;
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Pointer version searching from startIndex to the end.
        /// </summary>
        public int ReplaceOfAny(int startIndex, short rep, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex > _size || startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || startIndex == _size) return -1;

                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.IndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);
                    if (jer != -1) 
                        ptr[jer += startIndex] = rep;
                    
                    return jer;
                }
            }
        }

        /// <summary>
        /// Pointer version searching count items from startIndex.
        /// </summary>
        public int ReplaceOfAny(int startIndex, int count, short rep, short* pf, int lf)
        {
            unsafe
            {
                if (startIndex + count > _size || startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                if (lf < 1 || count == 0) return -1;
                fixed(short* ptr = _items)
                {
                    int jer = Mem.Comp.IndexOfAny(ptr + startIndex, count, pf, lf, false);
                    if (jer != -1)
                        ptr[jer += startIndex] = rep;
                    
                    return jer;
                }
            }
        }

// StartEndWith 4 

        public bool EndsWith(short[] array2) 
        {
            // Suffix test: an empty array2 gives true, a single item is checked against the last
            // live item, and an array longer than the list gives false.
            int count2 = array2.Length;

            if (count2 < 2) {
                if (count2 == 0 || (this._size != 0 && array2[0] == this._items[this._size - 1]))
                    return true;
                return false;
            }

            if (count2 > this._size)
                return false;

            unsafe
            {
                fixed(short* ptr = this._items, ptr2 = array2)
                return Mem.Comp.Equal(ptr + (_size - count2), ptr2, count2);
            }      
               
        }

        /// <summary>
        /// Suffix test against count items at p2; count 0 gives true and a negative count throws.
        /// </summary>
        public bool EndsWith(short* p2, int count)
        {
            unsafe
            {
                if (count < 2) {
                    if (count == 0)
                        return true;
                    else if (count == 1)
                    {
                        if (_size != 0)
                            return _items[_size - 1] == *p2;
                        else 
                            return false;
                    } else
                        throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                }

                if (count > _size) return false;

                fixed(short* ptr = _items)
                {
                    return Mem.Comp.Equal(ptr + (_size - count), p2, count);
                }
            }
        }

        /// <summary>
        /// Delegates to Equals(short[]), whose check over array2.Length leading items is a prefix
        /// test.
        /// </summary>
        public bool StartsWith(short[] array2)
        {
            return Equals(array2);
        }

        /// <summary>
        /// Delegates to the pointer prefix test Equals(p2, count).
        /// </summary>
        public unsafe bool StartsWith(short* p2, int count)
        {
            return Equals(p2, count);
        }

// StreamMethods

        public int Append(System.IO.Stream stream, int maxCount, bool close) {

            // Uti.Serializer.CalcStreamReadItems adjusts maxCount in place for an item width of 2
            // bytes before any capacity is reserved.
            Uti.Serializer.CalcStreamReadItems(stream, ref maxCount, 2);

            if (maxCount != 0) {

                // Room is made for the whole adjusted count, then items are read straight into the
                // spare slots after _size.
                EnsureAppend(maxCount);

                unsafe
                {
                    fixed(short* ptr = _items)
                    maxCount = Uti.Serializer.StreamReadItems(stream, close, ptr + _size, maxCount, 2, null, 0);
                }
                // Length grows only by the number of items the read reports.
                _size += maxCount;

            } else if (close) {

                // With nothing to read the read helper, which receives close, is never called, so
                // the stream is closed here when asked.
                stream.Close();
            }
            
            return maxCount;
        }

        /// <summary>
        /// Truncates to startIndex, then appends from the stream; returns the number of items read.
        /// </summary>
        public int ReplaceRange(int startIndex, System.IO.Stream stream, int maxLR, bool close)
        {
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            _size = startIndex;

            return Append(stream, maxLR, close);
        }

        /// <summary>
        /// Replaces count items at startIndex with up to maxLR items read from the stream, so the
        /// old range ends up replaced by exactly the items that arrived.
        /// </summary>
        public int ReplaceRange(int startIndex, int count, System.IO.Stream stream, int maxLR, bool close)
        {
            unsafe
            {
                // count 0 becomes the stream insert overload, and a range ending exactly at Length
                // below becomes truncate-and-append.
                if (count < 1) {
                    if (count == 0)
                        return Insert(startIndex, stream, maxLR, close);
                    else throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                }

                if (startIndex < 0)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);

                var addition = startIndex + count;

                if (addition >= _size)
                {
                    if (addition == _size)
                        return ReplaceRange(startIndex, stream, maxLR, close);

                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.SUPERIOR_ARRAY);
                }

                // The range lies strictly inside the list here; maxLR is adjusted for the 2-byte
                // item width, then the branch depends on whether the read fits in the old range.
                Uti.Serializer.CalcStreamReadItems(stream, ref maxLR, 2);

                // Fits: items are read over the start of the range and the part not refilled is
                // removed, so count 5 with 3 items read removes 2 at startIndex + 3.
                if (maxLR <= count) {
                    if (maxLR != 0) {
                        fixed(short* ptr = _items)
                        maxLR = Uti.Serializer.StreamReadItems(stream, close, ptr + startIndex, maxLR, 2, null, 0);

                    } else if (close) {
                        stream.Close();
                    }

                    if (maxLR < count)
                        RemoveRange(startIndex + maxLR, count - maxLR);

                    return maxLR;
                }

                // Does not fit: maxLR - count slots are opened after the range, the read fills
                // from startIndex, and reserved slots it did not reach are removed; count 3, maxLR
                // 5 and 4 items read remove 1 at startIndex + 4.
                Reserve(startIndex + count, maxLR - count);
                fixed(short* ptr = _items)
                addition = Uti.Serializer.StreamReadItems(stream, close, ptr + startIndex, maxLR, 2, null, 0);
                if (addition != maxLR)
                    RemoveRange(startIndex + addition, maxLR - addition);
                return addition;
            }
        }

// wrapper bytes

        public int BytesWrite(Bytes col) {
            unsafe
            {
                if (_size != 0)
                {
                    // Appends the live items to col as raw bytes, two per item in their in-memory
                    // layout, and returns the byte count.
                    int h = _size * 2;
                    fixed(short* ptr = _items)
                    {
                        col.Append((byte*)ptr, h);
                        return h;
                    }
                }
                return 0;
            }
        }

        public int BytesWrite(Bytes col, int startIndex, int count)
        {
            unsafe
            {
                if (startIndex < 0 || count < 0 || startIndex + count > _size)
                    throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                if (count != 0) {
                    // count becomes a byte count before the append, so the return value is in
                    // bytes, not items.
                    count *= 2;
                    fixed(short* ptr = _items)
                        col.Append((byte*)(ptr + startIndex), count);
                }
                return count;
            }
        }

        public unsafe int Append(byte* bytes, int bytesCount)
        {
            // Halves the byte count and drops an odd trailing byte, so 7 bytes append 3 items; the
            // return value counts items, not bytes.
            bytesCount /= 2;
            if (bytesCount != 0)
            {
                Append((short*)bytes, bytesCount);
            }
            return bytesCount;
        }

        public unsafe int Insert(int startIndex, byte* bytes, int bytesCount)
        {
            // Inserts the whole shorts held in the byte buffer at startIndex; fewer than 2 bytes
            // do nothing and leave startIndex unchecked.
            bytesCount /= 2;

            if (bytesCount != 0)
            {
                Insert(startIndex, (short*)bytes, bytesCount);
            }

            return bytesCount;
        }

        public unsafe int ReplaceRange(int startIndex, byte* bytes, int bytesCount)
        {
            // Unlike the short-array ReplaceRange, fewer than 2 bytes leave the list untouched
            // instead of truncating it.
            bytesCount /= 2;
            if (bytesCount != 0)
                ReplaceRange(startIndex, (short*)bytes, bytesCount);

            return bytesCount;
        }

        public unsafe int ReplaceRange(int startIndex, int count, byte* bytes, int bytesCount)
        {
            // Replaces count items with the whole shorts in the byte buffer; under 2 bytes nothing
            // changes.
            bytesCount /= 2;

            if (bytesCount != 0)
                ReplaceRange(startIndex, count, (short*)bytes, bytesCount);

            return bytesCount;
        }
    }
}
