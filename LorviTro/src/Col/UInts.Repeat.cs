using System;
using System.IO;
using LorviTro.Arr;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Uti;

namespace LorviTro.Col
{
    /// <summary>
    /// An array store of unsigned integers that is resized automatically; similar to ArrayList. Use this instead of ArrayList for better performance.<br></br><br></br>
    /// <em>One big difference is that you should not edit the returned Array directly.</em><br></br>
    /// You can always add, remove or change item on the position that you want.<br></br><br></br>Defaults:<br></br>'Items.Length' (Capacity) = see DefaultCapacity<br></br>AppendExact = false
    /// </summary>
    public sealed partial class UInts
    {
        /// <summary>
        /// The initial length when it is created with the default constructor.<br></br>Value: 4
        /// </summary>
        public const int DefaultCapacity = 4;
        private const int sumCap = 2;
        private int _size, _cap;
        private uint _flags; //Append
        private uint[] _items;
        /// <summary>
        /// Initializes a new instance of the UInts class that is empty and has the default initial capacity.
        /// </summary>
        public UInts()
        {
        }
        /// <summary>
        /// Initializes a new instance of the UInts class that is empty and has the specified initial capacity.
        /// </summary>
        /// <param name="cap">The number of allocated items that the new list can initially store.</param>
        public UInts(int cap)
        { if (cap != 0) { _items = new uint[cap]; _cap = cap; } }
        /// <summary>
        /// Initializes a new instance of the UInts class that is empty and has the specified initial AppendExact value.
        /// </summary>
        /// <param name="appendExact">The value of AppendExact.</param>
        public UInts(bool appendExact)
        { if (appendExact) _flags |= 0x100; }
        /// <summary>
        /// Initializes a new instance of the UInts class that is empty and has the specified initial capacity and AppendExact value.
        /// </summary>
        /// <param name="cap">The number of allocated items that the new list can initially store.</param>
        /// <param name="appendExact">The value of AppendExact.</param>
        public UInts(bool appendExact, int cap)
            : this(cap)
        { if (appendExact) _flags |= 0x100; }
        /// <summary>
        /// Initializes a new instance of the UInts class with the specified capacity, and with the specified used Items count.<br></br><br></br>Note: Add items with user array indexing.
        /// </summary>
        /// <param name="cap">The number of allocated items in the array that would be the new initial capacity.</param>
        /// <param name="count">The used Items count. It cannot be superior to capacity.</param>
        public UInts(int cap, int count)
        {
            if (count < 0 || count > cap) throw new ArgumentOutOfRangeException("cap,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (cap != 0) { _items = new uint[cap]; _size = count; _cap = cap; }
        }
        /// <summary>
        /// Initializes a new instance of the UInts class with the specified capacity, and setting or not the used Items count with the capacity value.<br></br><br></br>Note: Add items with user array indexing.
        /// </summary>
        /// <param name="cap">The number of allocated items as capacity in the new instance.</param>
        /// <param name="countCap">If it sets the used Items count with the capacity number too.</param>
        public UInts(int cap, bool countCap)
        {
            if (cap != 0) 
            { 
                _items = new uint[_cap = cap]; 
                if (countCap) _size = cap; 
            }
        }
        /// <summary>
        /// Initializes a new instance of the UInts class that contains the specified reference of an array.<br></br>
        /// To get the array as reference: the asRef parameter must be true, and the array must contain as maximum one item as gap to use free.
        /// </summary>
        /// <param name="arr">The source array.</param>
        /// <param name="asRef">The new instance uses the array as reference.</param>
        public UInts(uint[] arr, bool asRef)
            : this(arr, asRef, arr == null ? 0 : arr.Length)
        { }

        /// <summary>
        /// Initializes a new instance of the UInts class that contains the specified reference of an array until the specified length.<br></br>
        /// To get the array as reference: the asRef parameter must be true, the array must contain as maximum one item as gap to use free, and the length must be lower than its length.
        /// </summary>
        /// <param name="arr">The source array.</param>
        /// <param name="asRef">The new instance uses the array as reference.</param>
        /// <param name="iLength">The new length.</param>
        public UInts(uint[] arr, bool asRef, int iLength)
        {
            if (iLength < 1)
            {
                if (iLength == 0)
                {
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
                // As a reference, arr is adopted as the storage itself, so later writes through
                // the list and through arr reach the same items until a resize replaces the array.
                if (asRef) 
                {
                    _cap = arr.Length;
                    // When iLength is greater than arr.Length, this branch falls through to the
                    // throw, but _cap has already been set to arr.Length while _items is still
                    // null.
                    if (iLength <= _cap)
                    {
                        _items = arr;
                        _size = iLength;
                        return;
                    } 
                }
                else
                {
                    // The copy gets sumCap extra slots and is rounded up by Calc.MultMajor to a
                    // multiple of DefaultCapacity, so the next few appends do not resize.
                    _cap = Calc.MultMajor(iLength + sumCap, DefaultCapacity, false);
                    _size = iLength;
                    _items = ArrGeneral.Clone(arr, 0, iLength, 0, _cap);
                    return;
                }
            }

            throw new ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        /// <summary>
        /// Initializes a new instance of the UInts class from the specified array with its dimension items count.
        /// </summary>
        /// <param name="arr">The source array.</param>
        public UInts(uint[] arr)
            : this(arr, 0, arr == null ? 0 : arr.Length, sumCap)
        { }
        /// <summary>
        /// Initializes a new instance of the UInts class from the specified range in the source array.
        /// </summary>
        /// <param name="arr">The source array.</param>
        /// <param name="count">The number of items to copy.</param>
        public UInts(uint[] arr, int count)
            : this(arr, 0, count, sumCap)
        { }
        /// <summary>
        /// Initializes a new instance of the UInts class from the specified range in the source array.
        /// </summary>
        /// <param name="arr">The source array.</param>
        /// <param name="arrIndex">The zero-based index in the source array at which copying begins.</param>
        /// <param name="count">The number of items to copy.</param>
        public UInts(uint[] arr, int arrIndex, int count)
            : this(arr, arrIndex, count, sumCap)
        { }

        /// <summary>
        /// Initializes a new instance of the UInts class from the specified range in the source array.
        /// </summary>
        /// <param name="arr">The source array.</param>
        /// <param name="arrIndex">The zero-based index in the source array at which copying begins.</param>
        /// <param name="count">The number of items to copy.</param>
        /// <param name="extraCap">The number of allocated items that the new list can guarantee store as free space after copy last item.</param>
        public unsafe UInts(uint[] arr, int arrIndex, int count, int extraCap)
        {
            // Zero count is accepted only with arrIndex 0; any other zero-count call, and every
            // negative count, reaches the throw at the end.
            if (count < 1)
            {
                if (count == 0 && arrIndex == 0)
                {
                    // With no items to copy, storage is allocated only when extraCap asks for free
                    // space; otherwise _items stays null and _cap stays 0.
                    if (extraCap > 0) //Round even
                    { _items = new uint[_cap = Calc.AddIfOdd(extraCap)]; } //it must be even
                    return;
                }
            }
            else
            if (arrIndex > -1 && (arrIndex + count) <= arr.Length)
            {
                // Capacity is count plus extraCap, raised to even by AddIfOdd; for example count 5
                // with extraCap 2 gives 7, which becomes 8.
                _items = new uint[_cap = Calc.AddIfOdd(extraCap + count)]; 
                fixed (uint* pArray = arr)
                fixed (uint* pNew = _items)
                { Mem.General.Copy(pArray + arrIndex, pNew, count); }
                _size = count;
                return;
            }

            throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        #region Resize
        //Least to assign.
        private int round(int minItems)
        {
            // Always adds sumCap (2) before rounding up to a multiple of DefaultCapacity (4); for
            // example round(5) takes 7 up to 8, and round(6) takes 8 and leaves it at 8.
            return Calc.MultMajor(minItems + sumCap, DefaultCapacity, true); //Min: No need 'AddIfOdd', because DefaultCapacity is even number (*2). Round only if the given items are even (because extra 2).
        }
        //Least to assign and move.
        private int newMinCap(int sum)
        {
            // With AppendExact set, growth is only the needed count plus the sumCap margin from
            // round, never a proportional increase.
            if (AppendExact) return round(_size + sum); //AppendExact

            // Single-item growth shrinks the step as the list gets larger: x2 up to 4096 items,
            // then x1.5, x1.25, x1.125, and x1.0625 above 8388608.
            if (sum == 1)
            {
                // From empty, a single append allocates exactly sumCap (2) slots without going
                // through round.
                if (_size == 0) return sumCap; //Sum initial item if 0.
                // For example, _size 10 gives round(20), that is 22 rounded up to 24.
                if (_size <= 4096) return round(_size << 1); //      x2
                if (_size <= 131072) return round(_size + (_size >> 1));
                //Over it, bigger increment
                if (_size <= 1048576) return round(_size + (_size >> 2));
                if (_size <= 8388608) return round(_size + (_size >> 3));
                return round(_size + (_size >> 4));
            }
            else
            {
                // For a bulk append into an empty list, capacity comes from sum alone, with a
                // factor that shrinks as sum grows.
                if (_size == 0)
                {
                    // For small batches, DefaultCapacity is added first; for example sum 3 gives
                    // round(7), that is 9 rounded up to 12.
                    if (sum <= 4) return round(sum + DefaultCapacity);
                    if (sum <= 128) return round(sum << 1); //      x2
                    if (sum <= 4096) return round(sum + (sum >> 1));
                    //Over it, bigger increment
                    if (sum <= 131072) return round(sum + (sum >> 2));
                    if (sum <= 1048576) return round(sum + (sum >> 3));
                    return round(sum + (sum >> 4));
                }
                else if (sum <= 4 || _size > sum)
                {
                    if (_size <= 4096)
                    {
                        // Doubling is enough here because 2*_size already exceeds _size + sum when
                        // _size > sum.
                        if (_size > sum) return round(_size << 1); //      x2
                        return round(_size + (_size >> 1) + sum);
                    }
                    if (_size <= 131072) return round(_size + (_size >> 2) + sum);
                    //Over it, bigger increment
                    if (_size <= 1048576) return round(_size + (_size >> 3) + sum);
                    if (_size <= 8388608) return round(_size + (_size >> 4) + sum);
                    // Above 8388608 items the extra growth is only _size/32 plus sum.
                    return round(_size + (_size >> 5) + sum); //Incremental sum is past, number is very high to allow past by another higth number.
                }
                else
                {
                    // For example, _size 100 and sum 200 give round(100 + 12 + 200), that is 314
                    // rounded up to 316.
                    if (_size <= 4096) return round(_size + (_size >> 3) + sum); //Here there is not top safe of number increment. Only array limit by static int.
                    if (_size <= 131072) return round(_size + (_size >> 4) + sum);
                    if (_size <= 1048576) return round(_size + (_size >> 5) + sum);
                    // Above 1048576 items no proportional slack is added, only sum plus the sumCap
                    // margin from round.
                    return round(_size + sum);
                }
            }
        }
        /// <summary>
        /// Sets _cap as a side effect; callers must copy the old items into the returned array and
        /// then assign it to _items.
        /// </summary>
        private uint[] newArrayMin(int minItems) { return new uint[_cap = round(minItems)]; }
        /// <summary>
        /// Like newArrayMin, this changes _cap before _items is replaced, so _cap and _items.Length
        /// disagree until the caller assigns the new array.
        /// </summary>
        private uint[] newArraySum(int sumItems) { return new uint[_cap = newMinCap(sumItems)]; }
        /// <summary>
        /// Copies only the _size used items; the slots from _size to capacity in the new array
        /// start as zero because the runtime clears new arrays.
        /// </summary>
        private unsafe void setCapacity(int items)
        {
            //It does not need to clean new capacity items as free space because the inner storage method uses to assign the item value by direct index.

            uint[] newArray = new uint[items];
            // Skipping the copy at _size 0 also avoids pinning a null _items.
            if (_size != 0)
                fixed (uint* pArray = _items, pNew = newArray)
                { Mem.General.Copy(pArray, pNew, _size); }
            _items = newArray;
            _cap = items;
        }
        /// <summary>
        /// Ensures free capacity to append one item; it resizes when the array is full.
        /// </summary>
        public void EnsureAppend()
        {
            // Grows only when every slot is used, so repeated single appends resize in the steps
            // set by newMinCap(1).
            if (_size == _cap) setCapacity(newMinCap(1));
        }
        /// <summary>
        /// Ensures free capacity to append the specified number of items; it resizes when needed.
        /// </summary>
        /// <param name="items">The number of items to append.</param>
        public void EnsureAppend(int items)
        {
            // items + _size can overflow int for very large items, which makes the comparison
            // false and skips the resize.
            if ((items + _size) > _cap) setCapacity(newMinCap(items));
        }
        #endregion
        
        /// <summary>
        /// Indicates if the new instance must be appended with only array length needed.<br></br>
        /// </summary>
        public bool AppendExact
        {
            // Bit 0x100 of _flags stores AppendExact; the other bits of _flags are not used in
            // this file.
            get { return (_flags & 0x100) != 0; }
            // ~0x100u is needed because _flags is uint; it clears only this bit.
            set { if (value) _flags |= 0x100; else _flags &= ~0x100u; }
        }
        /// <summary>
        /// Gets or sets the allocated items array.
        /// </summary>
        /// <remarks>
        /// Note: This property does not work as 'Vector' .NET Type.<br></br>
        /// Note: This propertie is not handled as reference. Use the field directly to update with reference.<br></br>
        /// Items Length (Capacity) is set by length of the value.
        /// </remarks>
        public uint[] Array { get { return _items; } set { _cap = value == null ? 0 : value.Length; _size = _cap; _items = value; } }
        /// <summary>
        /// Gets the used items as an array with its exact length, or it returns as Array 0 Length.<br></br>
        /// Note: When the array has no free space it returns the inner array; else it performs a new copy.
        /// </summary>
        public uint[] ArrayCompact { get { return _cap == 0 ? ArrGeneral.ArrayEmptyUInt : (_size == _cap ? _items : ArrGeneral.Clone(_items, 0, _size, 0, _size)); } }
        /// <summary>
        /// Gets or sets the exact length of a copy of used items; it does copy only Items used by List.<br></br>
        /// Get: a new copy of the exact lenght with used items.<br></br>
        /// Set: a new array by the assigned copy of item array.
        /// </summary>
        public unsafe uint[] ArrayCopy
        {
            // Always returns an array separate from the inner storage, even when the list is full.
            get { return _size == 0 ? ArrGeneral.ArrayEmptyUInt : ArrGeneral.Clone(_items, 0, _size, 0, _size); }
            // Grows only when capacity is short, allocating _size + sumCap rounded; a null or
            // empty value just sets the length to 0 and keeps the storage.
            set { if ((_size = (value == null ? 0 : value.Length)) != 0) { if (_cap < _size) _items = newArrayMin(_size + sumCap); fixed (uint* pFrom = value, pTo = _items) { General.Copy(pFrom, pTo, _size); } } }
        }
        /// <summary>
        /// Gets or sets the total number of items the internal data structure can hold
        /// before resizing.<br></br>Do not set capacity under count, to avoid perform excessive resizes.
        /// </summary>
        public int Capacity { get { return _cap; } set { if (value > _cap) setCapacity(round(value)); } }
        /// <summary>
        /// Gets or sets the number of used items.<br></br>
        /// Set: sets the instance length by the new count; it cannot be greater than the capacity.<br></br>
        /// Note: when the length grows, the new items are not cleared.
        /// </summary>
        public int Length { get { return _size; } set { if (value > _cap || value < 0) throw new ArgumentOutOfRangeException("value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); _size = value; } }
        #region Index
        /// <summary>
        /// Gets or sets the value of an item.
        /// </summary>
        /// <param name="index">The zero-based Index of the item in the List.</param>
        public uint this[int index]
        {
            // Only the upper bound is checked here; a negative index is left to the array's own
            // bounds check.
            get { if (_size <= index) throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY); return _items[index]; }
            // Writes are limited to the used range; use Length or SetLength to extend first.
            set { if (index >= _size) throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY); _items[index] = value; } //Change the given index
        }
        #endregion
        #region Add & Range
        /// <summary>
        /// Appends an item at end of array.
        /// </summary>
        /// <param name="item"></param>
        public void Append(uint item)
        {
            EnsureAppend(); //Dynamic resize when it is full.
            // EnsureAppend has already guaranteed that _size is below _items.Length here.
            _items[_size++] = item; //Blank is 0. Allow append blank
        }
        #region Append Repeat
        /// <summary>
        /// Appends a specified number of item.
        /// </summary>
        /// <param name="item">The item to append.</param>
        /// <param name="count">The number of item to append.</param>
        public unsafe void Append(uint item, int count)
        {
            // A zero item goes to AppendBlank, which clears memory instead of filling it with a
            // value.
            if (item == 0) AppendBlank(count);
            else if (count > 1)
            {
                EnsureAppend(count); //Round if necessary, not more due Capacity do that when it is full.
                // The storage is pinned after EnsureAppend because a resize may have replaced
                // _items; pinning earlier would write into the old array.
                fixed (uint* l = _items) { Mem.General.Fill(l + _size, count, item); } //int l at first or a new access to array causes bug.
                _size += count;
            }
            else if (count == 1) Append(item);
            else if (count != 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE); //Count not negative.
        }
        #endregion
        #region Append Blank
        /// <summary>
        /// Appends an item at end of array.
        /// </summary>
        public void AppendBlank()
        {
            EnsureAppend(); //Dynamic resize when it is full.
            _items[_size++] = 0; //Blank is 0. Allow append blank
        }
        /// <summary>
        /// Appends a specified number of item.
        /// </summary>
        /// <param name="count">The number of item to append.</param>
        public unsafe void AppendBlank(int count)
        {
            if (count > 1)
            {
                EnsureAppend(count); //Round if necessary, not more due Capacity do that when it is full.
                // Clean is required because the reserved slots may hold values from earlier
                // removals; the runtime zeroes only freshly allocated arrays.
                fixed (uint* l = _items) { Mem.General.Clean(l + _size, count); } //int l at first or a new access to array causes bug.
                _size += count;
            }
            else if (count == 1) AppendBlank();
            else if (count != 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE); //Count not negative.
        }
        #endregion
        #region Append Array
        /// <summary>
        /// Appends items at end of array.<br></br>
        /// If the given pointer and its items are updated after append or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="arr">The array to append.</param>
        public unsafe void Append(uint[] arr)
        {
            int l = arr.Length;
            // arr is pinned for the whole Append, so a resize of _items inside does not move the
            // source; appending the list's own Array is still copied from the old buffer.
            if (l != 0) fixed (uint* pFrom = arr) { Append(pFrom, l); } //fixed access variable to investigate with fixed array, if 'Append' will need more memory, then this variable can be not the same as array after Append ends.
        }
        /// <summary>
        /// Appends the first specified total of array items at end of array.<br></br>
        /// If the given pointer and its items are updated after append or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="arr">The array to append.</param>
        public unsafe void Append(uint[] arr, int count) 
        { 
            // Only the upper bound is checked; a negative count is rejected by Append(uint*, int).
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (uint* pFrom = arr) { Append(pFrom, count); } //fixed access variable to investigate with fixed array, if 'Append' will need more memory, then this variable can be not the same as array after Append ends.
        }
        /// <summary>
        /// Appends the first specified total of array items starting at zero-based index at end of array.<br></br>
        /// If the given pointer and its items are updated after append or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="arr">The array to append.</param>
        /// <param name="arrIndex">The zero-based index at which to append starts.</param>
        /// <param name="count">The total of items to append.</param>
        public unsafe void Append(uint[] arr, int arrIndex, int count)
        { 
            // arrIndex + count can overflow int for large values and slip past this check.
            if (arrIndex < 0 || arr.Length < (arrIndex + count)) throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); 
            if (count != 0) fixed (uint* a = arr) Append(a + arrIndex, count); //fixed access variable to investigate with fixed array, if 'Append' will need more memory, then this variable can be not the same as array after Append ends.
        }

        /// <summary>
        /// Appends the specified total of pointer items at end of array.<br></br>
        /// If the given pointer and its items are updated after append or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="arr">The pointer to append.</param>
        /// <param name="count">The total of items to append.</param>
        public unsafe void Append(uint* arr, int count)
        {
            if (count > 1)
            {
                EnsureAppend(count); //Round if necessary, not more due Capacity do that when it is full.
                // The destination is pinned only after EnsureAppend, for the same reason as in
                // Append(uint, int).
                fixed (uint* l = _items) { Mem.General.Copy(arr, l + _size, count); } //int l at first or a new access to array causes bug.
                _size += count;
            }
            else if (count == 1) Append(*arr);
            else if (count != 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE); //Count not negative.
        }
        #endregion
        #endregion
        #region Clear
        /// <summary>
        /// Deletes all items.
        /// </summary>
        public void Clear()
        {
            // Values past the new end are kept in memory; later appends overwrite them.
            _size = 0;
        }
        /// <summary>
        /// Clears and raw frees the bytes of allocated array.<br></br>Array = null; Count = 0; Capacity = 0.
        /// </summary>
        public void ClearCompact()
        {
            _size = 0;
            _cap = 0;
            // After this, _items is null, and methods that pin _items assume _size is 0 before
            // they touch it.
            _items = null;
        }
        /// <summary>
        /// Frees the unused capacity; the capacity is set as the used items count.
        /// </summary>
        public unsafe void Compact()
        {
            // At _size 0 the storage is dropped entirely instead of being kept as an empty array.
            if (_size != _cap)
            {
                if (_size != 0)
                {
                    uint[] newArray = new uint[_size];
                    fixed (uint* pArray = _items, pNew = newArray) { Mem.General.Copy(pArray, pNew, _size); }
                    _items = newArray;
                }
                else _items = null;
                _cap = _size;
            }
        }
        #endregion
        #region Copy, CopyTo & GetCopy
        /// <summary>
        /// Copies all used items to the specified pointer.<br></br>
        /// The pointer must have room for all used items.
        /// </summary>
        /// <param name="arr">The destination pointer.</param>
        public unsafe void CopyTo(uint* arr)
        {
            // Move is used here instead of Copy, so a destination that overlaps the inner array is
            // handled.
            if (_size != 0) fixed (uint* p = _items) { Mem.General.Move(p, arr, _size); }
        }
        /// <summary>
        /// Copies the used items from the specified index to the last item to the specified pointer.
        /// </summary>
        /// <param name="arr">The destination pointer.</param>
        /// <param name="startIndex">The zero-based index at which copying begins.</param>
        public unsafe void CopyTo(uint* arr, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // startIndex equal to _size is a valid empty copy.
            if (_size != startIndex) fixed (uint* p = _items) { Mem.General.Move(p + startIndex, arr, _size - startIndex); }
        }
        /// <summary>
        /// Copies the specified count of items from the specified index to the specified pointer.
        /// </summary>
        /// <param name="arr">The destination pointer.</param>
        /// <param name="startIndex">The zero-based index at which copying begins.</param>
        /// <param name="count">The total of items to copy.</param>
        public unsafe void CopyTo(uint* arr, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // The guard compares startIndex with _size rather than checking count; a zero count at
            // a start below _size still pins and calls Move with 0.
            if (_size != startIndex) fixed (uint* p = _items) { Mem.General.Move(p + startIndex, arr, count); }
        }
        /// <summary>
        /// Copies all used items to the specified array.
        /// </summary>
        /// <param name="arr">The destination array; its length cannot be lower than the used items count.</param>
        public unsafe void CopyTo(uint[] arr)
        {
            if (_size != 0)
            {
                // Checked only when there is something to copy; with an empty list, even a null
                // arr is accepted.
                if (arr.Length < _size) throw new ArgumentOutOfRangeException("arr", arr.Length, Errors.ARRAY_SMALL_DEST);
                fixed (uint* pArray = _items, pTo = arr) { Mem.General.Copy(pArray, pTo, _size); }
            }
        }
        /// <summary>
        /// Copies the used items from the specified index to the last item to the specified array.
        /// </summary>
        /// <param name="arr">The destination array.</param>
        /// <param name="startIndex">The zero-based index at which copying begins.</param>
        public unsafe void CopyTo(uint[] arr, int startIndex)
        {
            int count = _size - startIndex;
            // count is computed before startIndex is validated, so the bounds check must also
            // cover a negative startIndex.
            if (startIndex > _size || startIndex < 0 || count > arr.Length) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (uint* pArray = _items, pTo = arr) { Mem.General.Copy(pArray + startIndex, pTo, count); }
        }
        /// <summary>
        /// Copies the specified count of items from the specified index to the specified array.
        /// </summary>
        /// <param name="arr">The destination array.</param>
        /// <param name="startIndex">The zero-based index at which copying begins.</param>
        /// <param name="count">The total of items to copy.</param>
        public unsafe void CopyTo(uint[] arr, int startIndex, int count)
        {
            if (startIndex > _size || startIndex < 0 || count < 0 || count > arr.Length || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (uint* pArray = _items, pTo = arr) { Mem.General.Copy(pArray + startIndex, pTo, count); }
        }

        /// <summary>
        /// Retrieves the used array; or if the array is not used, returns the array empty as UInt array (0 Length).
        /// </summary>
        /// <returns>The used array.</returns>
        public uint[] GetCopy() { return ArrayCopy; }

        /// <summary>
        /// Retrieves the array with the given Count as its Length; it copies the current item instance array to the new one.
        /// </summary>
        /// <param name="count">The copy count. It does not support negative0.</param>
        /// <returns>The new copy with the given Length.</returns>
        public unsafe uint[] GetCopy(int count) 
        {
            // The copy always starts at index 0; a count of 0 gives a new empty array.
            if (_size < count || count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            uint[] newArr = new uint[count];
            if (count != 0) fixed (uint* pArray = _items, pNew = newArr) { Mem.General.Copy(pArray, pNew, count); }
            return newArr;
        }

        /// <summary>
        /// Retrieves the array with the given Count as its Length; it copies the current item instance array to the new one by using its range.
        /// </summary>
        /// <param name="startIndex">The item index where it starts to copy.</param>
        /// <param name="count">The copy count. It does not support negative0.</param>
        /// <returns>The new copy with the given Length.</returns>
        public unsafe uint[] GetCopy(int startIndex, int count)
        {
            // Written as _size - startIndex so the sum cannot overflow.
            if ((_size - startIndex) < count || count < 0 || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            uint[] newArr = new uint[count];
            if (count != 0) fixed (uint* pArray = _items, pNew = newArr) { Mem.General.Copy(pArray + startIndex, pNew, count); }
            return newArr;
        }
        #endregion
        #region Insert
        /// <summary>
        /// Removes the specified count of items starting at the specified index.
        /// </summary>
        public unsafe void RemoveRange(int startIndex, int count)
        {
            // count 0 is a no-op without any check of startIndex, and count 1 goes to RemoveAt
            // with its own bounds check.
            if (count < 2)
            {
                if (count == 1) RemoveAt(startIndex);
                else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            else
            {
                int newLength = startIndex + count;
                if (startIndex < 0 || newLength > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                // When the range reaches the end, only the length is cut and no items move.
                if (newLength == _size) _size = startIndex; //RemoveRange
                else
                {
                    fixed (uint* p = _items)
                        Mem.General.Cut(p, _size, startIndex, count, false);
                    _size -= count;
                }
            }
        }
        /// <summary>
        /// Inserts an item into the List at the specified index.
        /// </summary>
        /// <param name="index">The and zero-based index at which it is inserted.</param>
        /// <param name="item">The item to insert.</param>
        public void Insert(int index, uint item)
        {
            // Reserve validates index, may resize, and grows _size by one; the slot it opens holds
            // stale data until it is written here.
            Reserve(index);
            _items[index] = item;
        }
        /// <summary>
        /// Inserts a specified number of item into the List at the specified index.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it is inserted.</param>
        /// <param name="item">The item to insert.</param>
        /// <param name="count">The number of item to insert.</param>
        public void Insert(int startIndex, uint item, int count)
        {
            // Reserve opens count slots; Set then fills them within the new length, and a zero
            // item goes through SetBlank.
            Reserve(startIndex, count);
            Set(startIndex, item, count);
        }

        /// <summary>
        /// Inserts a blank item into the List at the specified index.
        /// </summary>
        /// <param name="index">The and zero-based index at which it is inserted.</param>
        public void InsertBlank(int index)
        {
            Reserve(index);
            _items[index] = 0;
        }
        /// <summary>
        /// Inserts a specified number of blank items into the List at the specified index.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it is inserted.</param>
        /// <param name="count">The number of item to insert.</param>
        public void InsertBlank(int startIndex, int count)
        {
            Reserve(startIndex, count);
            SetBlank(startIndex, count);
        }
        #region Insert Array
        /// <summary>
        /// Inserts an array into the List at the specified index.<br></br>
        /// If the given pointer and its items are updated after insert or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it is inserted.</param>
        /// <param name="arr">The array to insert.</param>
        public unsafe void Insert(int startIndex, uint[] arr)
        {
            int l = arr.Length;
            // The source is pinned, so a resize inside Reserve does not move it.
            if (l != 0) fixed (uint* a = arr) { Insert(startIndex, a, l); } //fixed access variable to investigate with fixed array, if 'Append' will need more memory, then this variable can be not the same as array after Append ends.
        }
        /// <summary>
        /// Inserts the first specified total of array items into the List at the specified index.<br></br>
        /// If the given pointer and its items are updated after insertion or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it is inserted.</param>
        /// <param name="arr">The array to insert.</param>
        /// <param name="count">The total of items to insert.</param>
        public unsafe void Insert(int startIndex, uint[] arr, int count)
        {
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (uint* a = arr) Insert(startIndex, a, count); //fixed access variable to investigate with fixed array, if 'Append' will need more memory, then this variable can be not the same as array after Append ends.
        }
        /// <summary>
        /// Inserts the first specified total of array items starting at zero-based index at end of array.<br></br>
        /// If the given pointer and its items are updated after insert or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it is inserted.</param>
        /// <param name="arr">The array to insert.</param>
        /// <param name="arrIndex">The zero-based index in the source array at which copying begins.</param>
        /// <param name="count">The total of items to insert.</param>
        public unsafe void Insert(int startIndex, uint[] arr, int arrIndex, int count)
        {
            if (arrIndex < 0 || arr.Length < (arrIndex + count)) throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (uint* a = arr) Insert(startIndex, a + arrIndex, count); //fixed access variable to investigate with fixed array, if 'Append' will need more memory, then this variable can be not the same as array after Append ends.
        }

        /// <summary>
        /// Inserts pointer items into the List at the specified index.<br></br>
        /// If the given pointer and its items are edited after insertion or before it copies, the result data is undefined.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it is inserted.</param>
        /// <param name="arr">The pointer to insert.</param>
        /// <param name="count">The total of items to insert.</param>
        public unsafe void Insert(int startIndex, uint* arr, int count) 
        {
            // Reserve moves the tail first, so Set writes into the gap; if the source points into
            // this list's own storage, it may be read after the move or from the array a resize
            // replaced.
            Reserve(startIndex, count);
            Set(startIndex, arr, count);
        }
        #endregion
        #endregion
        #region RemoveAt
        /// <summary>
        /// Removes an item from the List  at the specified index.
        /// </summary>
        /// <param name="index">The and zero-based index of the item to remove.</param>
        public unsafe void RemoveAt(int index)
        {
            if (index >= _size || index < 0) throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // The length is reduced first; when the removed item was last, nothing moves.
            // Otherwise the tail moves down with a forward Copy, which is correct because the
            // destination is below the source.
            if (--_size != index) 
                fixed(uint* p = _items)
                    General.Copy(p + (index + 1), p + index, _size - index); //fixed pointer is better when it is compared between many array items because it does not need 'bound' compare between each array access.
        }

        /// <summary>
        /// Removes a range of elements until the given item range index.
        /// </summary>
        /// <param name="startIndex">The zero-based indexStart to remove.</param>
        public void RemoveRange(int startIndex)
        {
            if (startIndex < 0 || startIndex > _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Values past the new end stay in memory and are not cleared.
            _size = startIndex; //Only 'set' count.
        }
        #endregion
        #region Replace
        /// <summary>
        /// Replaces a range of elements with an array until the given item range index.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it replaces.</param>
        /// <param name="r">The array to replace.</param>
        public unsafe void ReplaceRange(int startIndex, uint[] r)
        {
            int rl = r.Length;
            // An empty replacement truncates at startIndex, the same as the non-empty case, which
            // also drops everything after startIndex.
            if (rl == 0) RemoveRange(startIndex);//Remove next if it does not exist.
            else fixed (uint* pR = r) { ReplaceRange(startIndex, pR, rl); }
        }
        /// <summary>
        /// Replaces a range of elements with an array from the specified until its count and index.<br></br>
        /// Implicitly invalidates enumerators of the modified part of the collection.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it replaces.</param>
        /// <param name="count">The current items count to replace.</param>
        /// <param name="r">The array to replace.</param>
        public unsafe void ReplaceRange(int startIndex, int count, uint[] r)
        {
            int rl = r.Length;
            if (rl == 0) RemoveRange(startIndex, count);//Remove next if it does not exist.
            else fixed (uint* pR = r) { ReplaceRange(startIndex, count, pR, rl); }
        }

        /// <summary>
        /// Replaces a range of elements with pointer and its length until the given item range index.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it replaces.</param>
        /// <param name="pr">The pointer to replace.</param>
        /// <param name="lr">The length of pointer.</param>
        public unsafe void ReplaceRange(int startIndex, uint* pr, int lr)
        {
            if (startIndex < 0 || startIndex > _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Everything from startIndex on is dropped before the new items are appended, so the
            // list ends right after the replacement.
            _size = startIndex;
            Append(pr, lr);
        }

        /// <summary>
        /// Replaces a range of elements with pointer and its length with the specified index and count.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it replaces.</param>
        /// <param name="count">The current items count to replace.</param>
        /// <param name="pr">The pointer to replace.</param>
        /// <param name="lr">The length of pointer.</param>
        public unsafe void ReplaceRange(int startIndex, int count, uint* pr, int lr)
        {
            // When the replacement is no longer than the old range, items are overwritten in place
            // and the leftover part of the range is removed.
            if (count >= lr) //Possible remove
            {
                Set(startIndex, pr, lr);
                if (count > lr) RemoveRange(startIndex + lr, count - lr);
            }
            else if (count < 1)//Insert
            {
                if (count != 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                // A zero count is a pure insert of lr items at startIndex.
                Insert(startIndex, pr, lr);
            }
            else //Possible insert
            {
                // Opens only the lr - count extra slots after the old range; Set then overwrites
                // the old range and the gap in one copy.
                Reserve(startIndex + count, lr - count); //It does not edit the inserted area.
                Set(startIndex, pr, lr);
            }
        }
        #endregion
        #region Reverse
        /// <summary>
        /// Reverses the items list in place.
        /// </summary>
        public unsafe void Reverse()
        {
            // The single-item and empty cases are skipped, which also avoids pinning a null array.
            if (_size > 1)
            fixed (uint* pnt = _items)
                Mem.Sort.Reverse(pnt, _size);
        }
        /// <summary>
        /// Reverses a range of items in a list.<br></br>
        /// Implicitly invalidates enumerators of the modified part of the collection.
        /// </summary>
        public unsafe void Reverse(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1)
            fixed (uint* pnt = _items)
                Mem.Sort.Reverse(pnt + startIndex, count);
        }
        #endregion
        #region Reserve
        /// <summary>
        /// Opens one slot at index and increases the length by one; the slot's value is undefined
        /// until the caller writes it.
        /// </summary>
        public unsafe void Reserve(int index)
        {
            if (index < 0 || index > _size) throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // At the end no items move; only capacity is ensured.
            if (index == _size) EnsureAppend(); //Insert at last item
            else
            {
                // When full, the items are copied in two parts straight into the new array with
                // the gap already in place, so no second move is needed.
                if (_size == _cap) //Resizes and copies again
                {
                    uint[] anew = newArraySum(1);
                    fixed (uint* pfrom = _items, pto = anew)
                    {
                        if (index != 0) General.Copy(pfrom, pto, index);
                        // _size is still the old length here; it is increased only at the end of
                        // the method.
                        General.Copy(pfrom + index, pto + index + 1, (_size - index));
                    }
                    _items = anew;
                }
                else fixed (uint* p = _items) General.Move(p + index, p + index + 1, (_size - index));
            }
            _size++;
        }
        /// <summary>
        /// Reserve some Items as blank by a gap as the specified index and count Items.<br></br>
        /// Implicitly invalidates enumerators of the modified part of the collection.
        /// </summary>
        public unsafe void Reserve(int startIndex, int count)
        {

            // The count checks come before the negative check, so count 0 returns even with an
            // invalid startIndex.
            if (count == 0) return;
            if (count == 1) { Reserve(startIndex); return; }
            if (startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE);
            // An append-position reserve only grows the length; the new slots are not cleared.
            if (startIndex == _size) { EnsureAppend(count); _size += count; return; }//Insert at last item
            // This check comes after the startIndex == _size case so that appending at the end is
            // still allowed.
            if (startIndex > _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.SUPERIOR_ARRAY);

            int newLength = _size + count;
            if (newLength > _cap) //Resizes and copies again
            {
                uint[] anew = newArraySum(count);
                fixed (uint* nitem = _items, pnew = anew)
                {
                    if (startIndex != 0) General.Copy(nitem, pnew, startIndex);
                    // The tail is placed count slots further on in the new array, leaving the gap
                    // at startIndex..startIndex+count-1.
                    General.Copy(nitem + startIndex, pnew + startIndex + count, (_size - startIndex));
                }
                _items = anew;
            }
            else fixed (uint* pnt = _items) General.Move(pnt + startIndex, pnt + startIndex + count, (_size - startIndex));
            _size = newLength;
        }
        #endregion
        #region Set
        /// <summary>
        /// Sets the item value at the specified index.
        /// </summary>
        /// <param name="index">The and zero-based index at which the item will replaces.</param>
        /// <param name="item">The item to set.</param>
        public void Set(int index, uint item) 
        {
            this[index] = item;
        }
        #region Set Repeat
        /// <summary>
        /// Sets the specified item value at the specified index for the specified count of items.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the item will replaces.</param>
        /// <param name="item">The item to set.</param>
        /// <param name="count">The total of items to set.</param>
        public unsafe void Set(int startIndex, uint item, int count) 
        {
            // A count of 1 uses the indexer, which checks only the upper bound.
            if (count == 1) { this[startIndex] = item; return; }
            else if (item == 0) { SetBlank(startIndex, count); return; }
            else if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            else if (count != 0) fixed (uint* pf = _items) { Mem.General.Fill(pf + startIndex, count, item); } //Add pointer of count to start
        }
        #endregion
        #region Set Zero or False Repeat
        /// <summary>
        /// Sets blank as zero at the specified index.
        /// </summary>
        /// <param name="index">The and zero-based index at which the item will replaces.</param>
        public void SetBlank(int index) 
        {
            this[index] = 0;
        }
        /// <summary>
        /// Sets the blank value of zero at the specified index for the specified count of items.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the item will replaces.</param>
        /// <param name="count">The total of items to set.</param>
        public unsafe void SetBlank(int startIndex, int count) 
        {
            // Like Set, a count of 1 goes through the indexer.
            if (count == 1) { this[startIndex] = 0; return; }
            else if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            else if (count != 0) fixed (uint* l = _items) { Mem.General.Clean(l + startIndex, count); } //Add pointer of count to start
        }
        #endregion
        #region Set Length
        /// <summary>
        /// Sets the exact length of instance; when 'clean' is true, the items from the current length to the new one are set with the blank value.<br></br>
        /// It resizes only when the current capacity is under the new length.<br></br>
        /// If it needs resize and 'exact' is true, then it sets capacity as the new length;<br></br>
        /// else, it increment capacity by a new count number of Items.
        /// </summary>
        /// <param name="count">The new Length to do.</param>
        /// <param name="exact">If it sets the capacity as the new length when it resizes.</param>
        /// <param name="clean">If it clears the new items when the length grows within the capacity.</param>
        public unsafe void SetLength(int count, bool exact, bool clean)
        {
            // Capacity is grown only when count exceeds it; clearing is applied only in the
            // within-capacity branch.
            if (count > _cap)
            {
                uint[] anew; 
                // exact gives a capacity of exactly count, with no sumCap margin and no rounding.
                if (exact)
                {
                    _cap = count;
                    anew = new uint[count];
                }
                else anew = newArraySum(count - _size); //Round by calc
                if (_size != 0) fixed (uint* pFrom = _items, pTo = anew)
                    { Mem.General.Copy(pFrom, pTo, _size); }
                _items = anew;
            }
            else if (count > _size) { if (clean) fixed (uint* p = _items) { Mem.General.Clean(p + _size, count - _size); } }
            else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);

            _size = count;
        }
        /// <summary>
        /// Sets the Length as capacity.<br></br>The blank items are not cleared or new length is set by capacity.
        /// </summary>
        /// <param name="clean">True to set the gap as more blank items until all capacity is used as capacity, else it uses the item as not set.</param>
        public unsafe void SetLengthToCapacity(bool clean)
        {
            if (_size != _cap)
            {
                // Clears from the old end up to capacity before the length is extended.
                if (clean) fixed (uint* p = _items) { Mem.General.Clean(p + _size, _cap - _size); }
                _size = _cap;
            }
        }
        #endregion
        #region Array
        /// <summary>
        /// Sets the specified array at the specified index.<br></br>
        /// If the given pointer and its items are updated after set or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the array will replaces.</param>
        /// <param name="arr">The array to set.</param>
        public unsafe void Set(int startIndex, uint[] arr)
        {
            int l = arr.Length;
            // A zero-length arr is a no-op and does not check startIndex.
            if (l != 0) fixed (uint* p = arr) { Set(startIndex, p, l); } //fixed access variable to investigate with fixed array, if 'Append' will need more memory, then this variable can be not the same as array after Append ends.
        }
        /// <summary>
        /// Sets the specified total of array items at the specified by specified index.<br></br>
        /// If the given pointer and its items are updated after insertion or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the array will replaces.</param>
        /// <param name="arr">The array to set.</param>
        /// <param name="count">The total of items to set.</param>
        public unsafe void Set(int startIndex, uint[] arr, int count)
        {
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (uint* p = arr) Set(startIndex, p, count); //fixed access variable to investigate with fixed array, if 'Append' will need more memory, then this variable can be not the same as array after Append ends.
        }
        /// <summary>
        /// Sets the specified total of array items by specified index at zero-based index.<br></br>
        /// If the given pointer and its items are updated after insert or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the array will replaces.</param>
        /// <param name="arr">The array to replace.</param>
        /// <param name="arrIndex">The zero-based index in  the source array at which copying begins.</param>
        /// <param name="count">The total of items to insert.</param>
        public unsafe void Set(int startIndex, uint[] arr, int arrIndex, int count)
        {
            if (arrIndex < 0 || arr.Length < (arrIndex + count)) throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (uint* a = arr) Set(startIndex, a + arrIndex, count); //fixed access variable to investigate with fixed array, if 'Append' will need more memory, then this variable can be not the same as array after Append ends.
        }

        /// <summary>
        /// Sets pointer items at the specified index.<br></br>
        /// If the given pointer and its items are edited after set or before it copies, the result data is undefined.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it is inserted.</param>
        /// <param name="arr">The pointer to set.</param>
        /// <param name="count">The total of items to insert.</param>
        public unsafe void Set(int startIndex, uint* arr, int count)
        {
            // A count of 1 reads one value and goes through the indexer's upper-bound check.
            if (count == 1) { this[startIndex] = *arr; return; }
            else if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            else if (count != 0) fixed (uint* pf = _items) { Mem.General.Copy(arr, pf + startIndex, count); } //Add pointer of count to start
        }
        #endregion
        #endregion
        #region Sort
        #region SortAscending
        /// <summary>
        /// Sorts the items in the entire list using an array sort algorithm.
        /// </summary>
        public unsafe void SortAscending()
        {
            if (_size > 1)
            fixed (uint* pnt = _items)
                Mem.Sort.Ascending(pnt, _size);
        }
        /// <summary>
        /// Sorts the items in the specified range in the list using an array sort algorithm.
        /// </summary>
        public unsafe void SortAscending(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1)
            fixed (uint* pnt = _items)
                Mem.Sort.Ascending(pnt + startIndex, count);
        }
        #endregion
        #region SortDescending
        /// <summary>
        /// Sorts the items in the entire list using an array sort algorithm.
        /// </summary>
        public unsafe void SortDescending()
        {
            if (_size > 1)
            fixed (uint* pnt = _items)
                Mem.Sort.Descending(pnt, _size);
        }
        /// <summary>
        /// Sorts the items in the specified range in the list using an array sort algorithm.
        /// </summary>
        public unsafe void SortDescending(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1)
            fixed (uint* pnt = _items)
                Mem.Sort.Descending(pnt + startIndex, count);
        }
        #endregion
        #region SortRandom
        /// <summary>
        /// Sorts the items in the entire list using an array sort algorithm.
        /// </summary>
        public unsafe void SortRandom()
        {
            if (_size > 1)
            fixed (uint* pnt = _items)
                Mem.Sort.Randomize(pnt, _size);
        }
        /// <summary>
        /// Sorts the items in the specified range in the list using an array sort algorithm.
        /// </summary>
        public unsafe void SortRandom(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1)
            fixed (uint* pnt = _items)
                Mem.Sort.Randomize(pnt + startIndex, count);
        }
        #endregion
        #endregion
        #region Fast fixed

        #region Set Items
        /// <summary>
        /// Sets two items at the specified start index.<br></br>
        /// Note: Use it when you need performance really fast in unsafe mode.
        /// </summary>
        /// <param name="item0">The value to set.</param>
        /// <param name="startIndex">The start index to copy.</param>
        /// <param name="item1"></param>
        public unsafe void SetItems(int startIndex, uint item0, uint item1)
        {
            // startIndex + 1 must be a used index; for example _size 5 allows startIndex 0 to 3.
            if (startIndex < 0 || (startIndex + 1) >= _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            fixed (uint* p = _items)
            {
                p[startIndex] = item0;
                p[startIndex + 1] = item1;
            }
        }
        /// <summary>
        /// Sets three items at the specified start index.<br></br>
        /// Note: Use it when you need performance really fast in unsafe mode.
        /// </summary>
        /// <param name="item0">The value to set.</param>
        /// <param name="startIndex">The start index to copy.</param>
        public unsafe void SetItems(int startIndex, uint item0, uint item1, uint item2)
        {
            // The last written slot, startIndex + 2, must be below _size.
            if (startIndex < 0 || (startIndex + 2) >= _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            fixed (uint* p = _items)
            {
                p[startIndex] = item0;
                p[startIndex + 1] = item1;
                p[startIndex + 2] = item2;
            }
        }
        /// <summary>
        /// Sets four items at the specified start index.<br></br>
        /// Note: Use it when you need performance really fast in unsafe mode.
        /// </summary>
        /// <param name="item0">The value to set.</param>
        /// <param name="startIndex">The start index to copy.</param>
        public unsafe void SetItems(int startIndex, uint item0, uint item1, uint item2, uint item3)
        {
            // The last written slot, startIndex + 3, must be below _size.
            if (startIndex < 0 || (startIndex + 3) >= _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            fixed (uint* p = _items)
            {
                p[startIndex] = item0;
                p[startIndex + 1] = item1;
                p[startIndex + 2] = item2;
                p[startIndex + 3] = item3;
            }
        }
        #endregion
        #region Insert Items
        /// <summary>
        /// Inserts two items at the specified start index.<br></br>
        /// Note: Use it when you need performance really fast in unsafe mode.
        /// </summary>
        /// <param name="item0">The value to set.</param>
        /// <param name="startIndex">The start index to copy.</param>
        /// <param name="item1"></param>
        public unsafe void InsertItems(int startIndex, uint item0, uint item1)
        {
            // Reserve(startIndex, 2) validates startIndex, and the pin is taken after it because a
            // resize may have replaced _items.
            Reserve(startIndex, 2);
            fixed (uint* p = _items)
            {
                p[startIndex] = item0;
                p[startIndex + 1] = item1;
            }
        }
        /// <summary>
        /// Inserts three items at the specified start index.<br></br>
        /// Note: Use it when you need performance really fast in unsafe mode.
        /// </summary>
        /// <param name="item0">The value to set.</param>
        /// <param name="startIndex">The start index to copy.</param>
        public unsafe void InsertItems(int startIndex, uint item0, uint item1, uint item2)
        {
            Reserve(startIndex, 3);
            fixed (uint* p = _items)
            {
                p[startIndex] = item0;
                p[startIndex + 1] = item1;
                p[startIndex + 2] = item2;
            }
        }
        /// <summary>
        /// Inserts four items at the specified start index.<br></br>
        /// Note: Use it when you need performance really fast in unsafe mode.
        /// </summary>
        /// <param name="item0">The value to set.</param>
        /// <param name="startIndex">The start index to copy.</param>
        public unsafe void InsertItems(int startIndex, uint item0, uint item1, uint item2, uint item3)
        {
            Reserve(startIndex, 4);
            fixed (uint* p = _items)
            {
                p[startIndex] = item0;
                p[startIndex + 1] = item1;
                p[startIndex + 2] = item2;
                p[startIndex + 3] = item3;
            }
        }
        #endregion
        #region Append Items
        /// <summary>
        /// Appends two items at the end of array.<br></br>
        /// Note: Use it when you need performance really fast in unsafe mode.
        /// </summary>
        /// <param name="item0">The value to set.</param>
        /// <param name="item1"></param>
        public unsafe void AppendItems(uint item0, uint item1)
        {
            // The pin comes after EnsureAppend so the writes land in the current array.
            EnsureAppend(2);
            fixed (uint* p = _items)
            {
                p[_size] = item0;
                p[_size + 1] = item1;
                // The length is raised only after both values are stored.
                _size += 2;
            }
        }
        /// <summary>
        /// Appends three items at the end of array.<br></br>
        /// Note: Use it when you need performance really fast in unsafe mode.
        /// </summary>
        /// <param name="item0">The value to set.</param>
        public unsafe void AppendItems(uint item0, uint item1, uint item2)
        {
            EnsureAppend(3);
            fixed (uint* p = _items)
            {
                p[_size] = item0;
                p[_size + 1] = item1;
                p[_size + 2] = item2;
                _size += 3;
            }
        }
        /// <summary>
        /// Appends four items at the end of array.<br></br>
        /// Note: Use it when you need performance really fast in unsafe mode.
        /// </summary>
        /// <param name="item0">The value to set.</param>
        public unsafe void AppendItems(uint item0, uint item1, uint item2, uint item3)
        {
            EnsureAppend(4);
            fixed (uint* p = _items)
            {
                p[_size] = item0;
                p[_size + 1] = item1;
                p[_size + 2] = item2;
                p[_size + 3] = item3;
                _size += 4;
            }
        }
        #endregion

        #endregion
        #region Search and compare

        #region BinarySearch
        /// <summary>
        /// Synchronous search by bisection, binary, dichotomic chop-chop algorithm.
        /// </summary>
        /// <returns>The index of range where it found the item; else -1.</returns>
        public unsafe int BinarySearch(uint item, bool first)
        {
            // An empty list returns -1 without searching; the result depends on the items being
            // sorted ascending.
            if (_size == 0) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                // With duplicates, the matched position can be any of them, so first walks back to
                // the earliest match.
                int index = Mem.Comp.BinarySearch(l, _size, item);
                //It gets the first item founded in array.
                if (first && index > 0)
                    while (l[index - 1] == item && --index != 0) //goes to previous item until the first item.
                    { }
                // The walk stops at index 0 through --index != 0, so l[-1] is never read.
                return index;
            }
        }
        #endregion

        #region CompareTo
        /// <summary>
        /// Compares fixed the current Items to the items of second array.<br></br>
        /// Returns -1 when it passes this list until ends the second array (by its existing length). Ex.: Items size is 10 and second array size more. If this Items 5 or minus, this array size is 5 or lower, then it returns -1.<br></br>
        /// Returns 1 when it passes the second array. Ex.: second array size is 5 and this Items more. 100\ to 101\.
        /// </summary>
        /// <param name="col2">A array collection or segment Items with Items to be compared.</param>
        /// <returns>A signed number indicating the relative values of this instance and the second array.</returns>
        public unsafe int CompareTo(UInts col2)
        {
            // The same instance compares equal without reading any items.
            if (object.ReferenceEquals(this, col2)) return 0;
            if (col2 == null) return 1;

            //Length
            if (col2._size == 0) return _size == 0 ? 0 : 1;
            if (_size == 0) return -1;
            int value, state;
            // Only the shorter common prefix is compared; when it matches, the longer list is the
            // greater one.
            if (col2._size > _size) { value = _size; state = -1; } //Larger length of second is more.
            else if (col2._size != _size) { value = col2._size; state = 1; }
            else { value = _size; state = 0; }

            fixed (uint* p1 = _items)
            fixed (uint* p2 = col2._items)
            {
                value = Mem.Comp.Compare(p1, p2, value);
                // Compare returns -1 when the whole prefix matches, or otherwise the first
                // position that differs, and the result is the ordering of those two items.
                return value == -1 ? state : (p1[value] < p2[value] ? -1 : 1);
            }
        }
        #endregion

        #region Fixed Array by compare status
        #region CompareTo
        /// <summary>
        /// Compares fixed the current Items to the items of second array.<br></br>
        /// Returns -1 when it passes this list until ends the second array (by its existing length). Ex.: Items size is 10 and second array size more. If this Items 5 or minus, this array size is 5 or lower, then it returns -1.<br></br>
        /// Returns 1 when it passes the second array. Ex.: second array size is 5 and this Items more. 100\ to 101\.
        /// </summary>
        /// <param name="array2">A array collection or segment Items with Items to be compared.</param>
        /// <returns>A signed number indicating the relative values of this instance and the second array.</returns>
        public unsafe int CompareTo(uint[] array2)
        {
            if (array2 == null) return 1;

            //Length
            int length = array2.Length;
            // A null array counts as smaller than anything, including an empty list.
            if (length == 0) return _size == 0 ? 0 : 1;
            if (_size == 0) return -1;
            int value;
            // length is reduced to the shorter of the two sizes so the pointer compare stays
            // inside both arrays.
            if (length > _size) { length = _size; value = -1; } //Larger length of second is more.
            else if (length != _size) value = 1;
            else value = 0;

            fixed (uint* p1 = _items)
            fixed (uint* p2 = array2)
            {
                length = Mem.Comp.Compare(p1, p2, length);
                return length == -1 ? value : (p1[length] < p2[length] ? -1 : 1);
            }
        }
        #endregion

        #region start index, count
        #region start index
        /// <summary>
        /// Compares fixed the current Items with the second array from the zero-based index at which to begin a new search.<br></br>
        /// Returns the first when it is minor; else, returns the last.<br></br>
        /// Returns the second when it passes this list until ends the second array. Ex.: Items size is 10 and second array size from index 5 is 5; so it has just 5 items at end. If this Items 5 or minus, this array size is 5 or lower, then it returns -1.<br></br>
        /// Returns the first when it passes the second array. Ex.: second array size is 5 and this Items more. 100\ to 101\.<br></br>
        /// If the zero-based index is upper or equal to the length of the second array, the imaginary item of it is zero.
        /// </summary>
        /// <param name="array2">A array collection or segment Items with Items to be compared.</param>
        /// <param name="startIndex">Zero-based start index of current Items to begin comparison.</param>
        /// <param name="arrIndex">The zero-based index at which comparison of the second array to begin.</param>
        /// <returns>A signed number indicating the relative values of this instance and the second array with its imaginary order.</returns>
        public unsafe int CompareTo(uint[] array2, int startIndex, int arrIndex)
        {
            if (startIndex < 0 || arrIndex < 0) throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);

            //Length
            int length = array2.Length;
            // A start past the end of either side counts as an empty tail, and empty tails compare
            // as equal.
            if (arrIndex >= length) return startIndex >= _size ? 0 : 1;
            if (startIndex >= _size) return -1;
            length -= arrIndex;
            int countItems = _size - startIndex;
            int value;
            // When this list's tail is shorter, countItems already holds the compare length and
            // the tie result is -1.
            if (countItems < length) { value = -1; } //Sort returns "first,second" so if this Items 5 or minus, this array size is 5 or lower. 
            else if (countItems != length) { countItems = length; value = 1; }
            else value = 0;

            fixed (uint* p1 = _items)
            fixed (uint* p2 = array2)
            {
                countItems = Mem.Comp.Compare(p1 + startIndex, p2 + arrIndex, countItems);
                return countItems == -1 ? value : (p1[startIndex + countItems] < p2[arrIndex + countItems] ? -1 : 1);
            }
        }
        #endregion

        #region count
        /// <summary>
        /// Compares fixed the current Items with the second array until required its total Length.<br></br>
        /// Returns the first when it is minor; else, returns the last.<br></br>
        /// Returns the second when it passes this list until ends the second array. Ex.: Items size is 10 and second array size is 5. If this Items 5 or minus, then it returns -1.<br></br>
        /// Returns the first when it passes the second array. Ex.: length 5 second array and this Items more. 100\ to 101\ for 5 from start index,arrIndex 0,0.<br></br>
        /// </summary>
        /// <param name="array2">A array collection or segment Items with Items to be compared.</param>
        /// <param name="startIndex">Zero-based start index of current Items to begin comparison.</param>
        /// <param name="arrIndex">The zero-based index at which comparison of the second array to begin.</param>
        /// <param name="count">The base total number to compare. The default value none.</param>
        /// <returns>A signed number indicating the relative values of this instance and the second array with its imaginary order.</returns>
        public unsafe int CompareTo(uint[] array2, int startIndex, int arrIndex, int count)
        {
            if (startIndex < 0 || arrIndex < 0) throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);
            // A zero count compares nothing and is always equal.
            if (count < 1) { if (count == 0) return 0; throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE); }

            //Length
            int length = array2.Length;
            if (arrIndex >= length) return startIndex >= _size ? 0 : 1;
            if (startIndex >= _size) return -1;
            length -= arrIndex;
            int countItems = _size - startIndex;
            int value;
            // The compare length is the smallest of count and the two tails; the tie result is set
            // only when a tail is shorter than count.
            if (countItems < count)
            {
                if (length < count)
                {
                    if (countItems < length) { count = countItems; length = -1; }
                    else if (countItems != length) { count = length; length = 1; }
                    else { count = countItems; length = 0; }
                }
                else { count = countItems; length = -1; }
            }
            else if (length < count) { count = length; length = 1; }
            else length = 0;
            // length doubles as the tie result from here on, not as a length.
            value = length;

            fixed (uint* p1 = _items)
            fixed (uint* p2 = array2)
            {
                count = Mem.Comp.Compare(p1 + startIndex, p2 + arrIndex, count);
                return count == -1 ? value : (p1[startIndex + count] < p2[arrIndex + count] ? -1 : 1);
            }
        }
        #endregion
        #endregion
        #endregion

        #region CompareTo Pointer start index
        /// <summary>
        /// Compares fixed the current Items with the second array from the zero-based index at which to begin a new search.<br></br>
        /// Returns the first when it is minor; else, returns the last.<br></br>
        /// Returns the second when it passes this list until ends the second array. Ex.: Items size is 10 and second array size from index 5 is 5; so it has just 5 items at end. If this Items 5 or minus, this array size is 5 or lower, then it returns -1.<br></br>
        /// Returns the first when it passes the second array. Ex.: second array size is 5 and this Items more. 100\ to 101\.<br></br>
        /// If the zero-based index is upper or equal to the length of the second array, the imaginary item of it is zero.<br></br>
        /// Note: If the given pointer and its items are edited before it copies, the result data is undefined.
        /// </summary>
        /// <param name="p2">A pointer collection or segment Items with Items to be compared.</param>
        /// <param name="startIndex">Zero-based start index of current Items to begin comparison.</param>
        /// <param name="count">The total number to compare.</param>
        /// <returns>A signed number indicating the relative values of this instance and the second array with its imaginary order.</returns>
        public unsafe int CompareTo(uint* p2, int startIndex, int count)
        {
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            if (count < 1) { if (count == 0) return 0; throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE); }
            // p2 is assumed to hold at least count items; a startIndex at or past the end gives
            // -1.
            if (startIndex >= _size) return -1;

            int countItems = _size - startIndex;
            int value;
            // Only this list's tail can be short, since the pointer side has no length to check.
            if (countItems < count) { count = countItems; value = -1; } //Sort returns "first,second" so if this Items 5 or minus, this array size is 5 or lower. 
            else value = 0;

            fixed (uint* p1 = _items)
            {
                count = Mem.Comp.Compare(p1 + startIndex, p2, count);
                return count == -1 ? value : (p1[startIndex + count] < p2[count] ? -1 : 1);
            }
        }
        #endregion

        #region Contains
        /// <summary>
        /// Determines whether the Items contains a specific item.
        /// </summary>
        /// <param name="item">The object to see.</param>
        /// <param name="last">If it is true, the search begins at last until first item; else, it begins at first until last item.</param>
        public unsafe bool Contains(uint item, bool last) //look.
        {
            if (_size == 0) return false;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            { return last ? Mem.Comp.LastIndexOf(l, _size, item) != -1 : Mem.Comp.Exist(l, _size, item); }
        }
        #endregion

        #region CountOf

        #region Item
        /// <summary>
        /// Counts all items in the Items by a given start range index to the end.
        /// </summary>
        /// <param name="item">The object to see.</param>
        /// <param name="startIndex">The and zero-based index from which the search begins.</param>
        /// <returns>The total of items.</returns>
        public unsafe int CountOf(uint item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A start at the end is a valid empty range and counts zero.
            if (startIndex == _size) return 0;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            { return Mem.Comp.Count(l + startIndex, _size - startIndex, item); }
        }
        /// <summary>
        /// Counts all items in the Items by a given start range index and specified count.
        /// </summary>
        /// <param name="item">The object to see.</param>
        /// <param name="startIndex">The and zero-based index from which the search begins.</param>
        /// <param name="count">The total of items.</param>
        /// <returns>The total of items.</returns>
        public unsafe int CountOf(uint item, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return 0;
            
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            { return Mem.Comp.Count(l + startIndex, count, item); }
        }
        #endregion

        #region Array
        #region Count Array
        /// <summary>
        /// Counts all items in the Items by a given start range index to the end.
        /// </summary>
        /// <param name="startIndex">The and zero-based index from which the search begins.</param>
        /// <param name="items">The array to see.</param>
        /// <returns>The total of items.</returns>
        public unsafe int CountOfAny(int startIndex, uint[] items)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length; //items.Length is used just in this method.
            // An empty set of values matches nothing, so the count is 0.
            if (valueLength == 0 || startIndex == _size) return 0;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            { return Mem.Comp.CountAny(l + startIndex, _size - startIndex, v, valueLength, false); }
        }

        /// <summary>
        /// Counts all items in the Items by a given start range index and specified count.
        /// </summary>
        /// <param name="startIndex">The and zero-based index from which the search begins.</param>
        /// <param name="count">The total of items.</param>
        /// <param name="items">The array to see.</param>
        /// <returns>The total of items.</returns>
        public unsafe int CountOfAny(int startIndex, int count, uint[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length;
            if (valueLength == 0 || count == 0) return 0;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            { return Mem.Comp.CountAny(l + startIndex, count, v, valueLength, false); }
        }
        #endregion

        #region Count Pointer and its length
        /// <summary>
        /// Counts all items in the Items by a given start range index to the end.
        /// </summary>
        /// <param name="startIndex">The and zero-based index from which the search begins.</param>
        /// <param name="pf">The ptr array to see.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The total of items.</returns>
        public unsafe int CountOfAny(int startIndex, uint* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return 0;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            { return Mem.Comp.CountAny(l + startIndex, _size - startIndex, pf, lf, false); }
        }
        /// <summary>
        /// Counts all items in the Items by a given start range index and specified count.
        /// </summary>
        /// <param name="startIndex">The and zero-based index from which the search begins.</param>
        /// <param name="count">The total of items.</param>
        /// <param name="pf">The ptr array to see.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The total of items.</returns>
        public unsafe int CountOfAny(int startIndex, int count, uint* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return 0;
            
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            { return Mem.Comp.CountAny(l + startIndex, count, pf, lf, false); }
        }
        #endregion
        #endregion
        #endregion

        #region Equals
        #region Array
        /// <summary>
        /// Determines whether the specified object is equal to the second array in full by fixed array comparison of a block that contains all items.<br></br>
        /// If a length of the second array is less and its items are equal to the segment starts at index zero, then it returns true.<br></br>
        /// For example, if this items is 10 length and are a equal to its segment items that starts at 0 of length 5, this method returns true.
        /// </summary>
        /// <param name="col2">An array to compare with the current item list.</param>
        /// <returns>True if the specified object is fixed equal to the current object; otherwise, false.</returns>
        public unsafe bool Equals(UInts col2) //it can stop all process when found an different item
        {
            if (object.ReferenceEquals(this, col2)) return true;
            // Lists of different lengths are never equal.
            if (col2 == null || _size != col2._size) return false;

            //ultra fast benchmark for integer comparison! MSIL instructions are so fast.
            if (_size < 2) return _size == 0 || _items[0] == col2._items[0];
            fixed (uint* a1 = _items)
            fixed (uint* a2 = col2._items)
                return Mem.Comp.Equal(a1, a2, _size);
        }
        /// <summary>
        /// Determines whether the second array is equal to full current item array by fixed array comparison of a block that contains all items.<br></br>
        /// It returns false when the second array item count (Length) is more this items count (Length).<br></br>
        /// But it returns true if the current items are equal to the second array items that starts at index zero.<br></br>
        /// For example, if this items is 10 length and are a equal to its segment items that starts at 0 of length 5, this method returns true to the second array with its dimension length.
        /// </summary>
        /// <param name="array2">An array to compare with the instance.</param>
        /// <returns>True if the specified array is fixed equal to the current array from index zero until its imaginary length found; otherwise, false.</returns>
        public unsafe bool Equals(uint[] array2)
        {
            //ultra fast benchmark for integer comparison! MSIL instructions are so fast.
            int length = array2.Length;
            // A one-item array compares only with the first item; an empty array always matches,
            // even against an empty list.
            if (length < 2) return length == 0 || (_size != 0 && array2[0] == _items[0]);
            // This is a prefix test, so this list may be longer than array2.
            if (length > _size) return false;
            fixed (uint* a1 = _items)
            fixed (uint* a2 = array2)
                return Mem.Comp.Equal(a1, a2, length);
        }
        /// <summary>
        /// Determines whether the second array is equal to per items of the  current array ItemValue under the specified range index, by a fixed comparison of each item and it does not compare the difference rank.<br></br>
        /// By initial index and length of the second array in the current item array.<br></br>
        /// It returns false when the second array item count (Length) is more until last index; else it returns true if all sequentials items and ranks are equals from index zero to second array length.
        /// </summary>
        /// <param name="array2">The segment array from its first index to compare with.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>True if the second array is full equal for per fixed item comparison from per value of item array, under the specified range index; otherwise, false.</returns>
        public unsafe bool Equals(uint[] array2, int startIndex)
        {
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            int length = array2.Length;
            // A one-item array returns false when startIndex is past the end, instead of throwing.
            if (length < 2) return length == 0 || (_size > startIndex && array2[0] == _items[startIndex]);
            if ((startIndex + length) > _size) return false;
            fixed (uint* a1 = _items)
            fixed (uint* a2 = array2)
                return Mem.Comp.Equal(a1 + startIndex, a2, length);
        }
        #endregion
        #region Pointer
        /// <summary>
        /// Determines whether the array pointer is equal to full current item array by fixed array comparison of a block that contains all items.<br></br>
        /// It returns false when the length of Pointer item count is more this items count (Length).<br></br>
        /// But it returns true if all items are equals until total index count root of specified length of its pointer array.<br></br>
        /// Note: If the given pointer and its items are edited after search or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="p2">An array to compare with the instance.</param>
        /// <param name="count">The count number of all imaginary array to compare.</param>
        /// <returns>True if the specified pointer array is fixed equal to the current array from index zero until its imaginary length found; otherwise, false.</returns>
        public unsafe bool Equals(uint* p2, int count)
        {
            //ultra fast benchmark for integer comparison! MSIL instructions are so fast.
            if (count < 2) {
                // A zero count always matches; a negative count throws.
                if (count == 1) return _size != 0 && _items[0] == *p2;
                else if (count == 0) return true;
                else throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            } if (count > _size) return false;
            fixed (uint* a1 = _items)
                return Mem.Comp.Equal(a1, p2, count);
        }
        /// <summary>
        /// Determines whether the second array is equal to per items of the  current array ItemPointer under the specified range index, by a fixed comparison of each item and it does not compare the difference rank.<br></br>
        /// By initial index and length of the second array in the current item array.<br></br>
        /// It returns false when the second array item count (Length) is more until last index; else it returns true if all sequentials items and ranks are equals from index zero to second array length.<br></br>
        /// Note: If the given pointer and its items are edited after search or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="p2">An array to fixed compare item by item with per item comparison.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="count">The base total number to compare. The default value none.</param>
        /// <returns>True if the second array is full equal for per fixed item comparison from per value of item array, under the specified range index; otherwise, false.</returns>
        public unsafe bool Equals(uint* p2, int startIndex, int count)
        {
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            if (count < 2) {
                if (count == 1) return _size > startIndex && _items[startIndex] == *p2;
                else if (count == 0) return true;
                else throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            } if ((startIndex + count) > _size) return false; 
            fixed (uint* a1 = _items)
                return Mem.Comp.Equal(a1 + startIndex, p2, count);
        }
        #endregion
        #endregion
        #region IndexOf

        #region Value
        /// <summary>
        /// Indexes of a item in range of the collection after a search from the specified zero-based index to the last index.
        /// </summary>
        /// <param name="item">The object to see.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The zero-based index of the search item; if it does not find, -1.</returns>
        public unsafe int IndexOf(uint item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;

            int index;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            { index = Mem.Comp.IndexOf(l + startIndex, _size - startIndex, item); }
            // The search runs on the sub-range, so its result is shifted back by startIndex to an
            // index in the whole list.
            return index == -1 ? -1 : index + startIndex;
        }
        /// <summary>
        /// Indexes of a item in range of the collection after a search from the specified zero-based index until +count.
        /// </summary>
        /// <param name="item">The object to see.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="count">The and total range of the items in the collection the search over.</param>
        /// <returns>The value of index when it matchs; else -1.</returns>
        public unsafe int IndexOf(uint item, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;

            int index;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            { index = Mem.Comp.IndexOf(l + startIndex, count, item); }
            return index == -1 ? -1 : index + startIndex;
        }
        #endregion

        #region Array
        #region IndexOfAny Array
        /// <summary>
        /// Indexes of any value of the second array in range of the collection after a search from the specified zero-based index to the last index.
        /// </summary>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="items">The array to see.</param>
        /// <returns>The zero-based index at which the found value is; it returns -1 if it does not find the item.</returns>
        public unsafe int IndexOfAny(int startIndex, uint[] items)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length;
            if (valueLength == 0 || startIndex == _size) return -1;

            int index;
            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            { index = Mem.Comp.IndexOfAny(l + startIndex, _size - startIndex, v, valueLength, false); }
            return index == -1 ? -1 : index + startIndex;
        }
        /// <summary>
        /// Indexes of any value of the second array in range of the collection after a search from the specified zero-based index to +count.
        /// </summary>
        /// <param name="count">The and total range of the items in the collection the search over.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="items">The array to see.</param>
        /// <returns>The zero-based index at which the found value is; it returns -1 if it does not find the item.</returns>
        public unsafe int IndexOfAny(int startIndex, int count, uint[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length; //items.Length is used just in this method.
            if (valueLength == 0 || count == 0) return -1;

            int index;
            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            { index = Mem.Comp.IndexOfAny(l + startIndex, count, v, valueLength, false); }
            return index == -1 ? -1 : index + startIndex;
        }
        #endregion

        #region IndexOfAny Pointer
        /// <summary>
        /// Indexes of any value of the second pointer of items in range of the collection after a search from the specified zero-based index to the last index.
        /// </summary>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="pf">The ptr array to see.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The zero-based index at which the found value is; it returns -1 if it does not find the item.</returns>
        public unsafe int IndexOfAny(int startIndex, uint* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;

            int index;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            { index = Mem.Comp.IndexOfAny(l + startIndex, _size - startIndex, pf, lf, false); }
            return index == -1 ? -1 : index + startIndex;
        }
        /// <summary>
        /// Indexes of any value of the second pointer of items in range of the collection after a search from the specified zero-based index to +count.
        /// </summary>
        /// <param name="count">The and total range of the items in the collection the search over.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="pf">The ptr array to see.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The zero-based index at which the found value is; it returns -1 if it does not find the item.</returns>
        public unsafe int IndexOfAny(int startIndex, int count, uint* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;

            int index;
            fixed (uint* p = _items) //nt l at first or a new access to array causes bug.
            { index = Mem.Comp.IndexOfAny(p + startIndex, count, pf, lf, false); }
            return index == -1 ? -1 : index + startIndex;
        }
        #endregion
        #endregion

        #region LastIndexOf
        #region Value
        /// <summary>
        /// Indexes of a item in range of the collection after a search from the specified zero-based index to the last index.
        /// </summary>
        /// <param name="item">The object to see.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The zero-based index of the search item; if it does not find, -1.</returns>
        public unsafe int LastIndexOf(uint item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;

            int index;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            { index = Mem.Comp.LastIndexOf(l + startIndex, _size - startIndex, item); }
            // The reverse search covers startIndex..end, and the hit is turned back into an index
            // in the whole list.
            return index == -1 ? -1 : index + startIndex;
        }
        /// <summary>
        /// Indexes of a item in range of the collection after a search from the specified zero-based index until +count.
        /// </summary>
        /// <param name="item">The object to see.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="count">The and total range of the items in the collection the search over.</param>
        /// <returns>The zero-based index at which the first item is found; if the item does not find, the method returns -1.</returns>
        public unsafe int LastIndexOf(uint item, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;

            int index;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            { index = Mem.Comp.LastIndexOf(l + startIndex, count, item); }
            return index == -1 ? -1 : index + startIndex;
        }
        #endregion

        #region Array
        #region LastIndexOfAny Array
        /// <summary>
        /// Indexes of any value of the second array in range of the collection after a search from the specified zero-based index to the last index.
        /// </summary>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="items">The array to see.</param>
        /// <returns>The zero-based index at which the found value is; it returns -1 if it does not find the item.</returns>
        public unsafe int LastIndexOfAny(int startIndex, uint[] items)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length;
            if (valueLength == 0 || startIndex == _size) return -1;

            int index;
            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            { index = Mem.Comp.LastIndexOfAny(l + startIndex, _size - startIndex, v, valueLength, false); }

            //It goes to last until first item.
            return index == -1 ? -1 : index + startIndex;
        }
        /// <summary>
        /// Indexes of any value of the second array in range of the collection after a search from the specified zero-based index to +count.
        /// </summary>
        /// <param name="count">The and total range of the items in the collection the search over.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="items">The array to see.</param>
        /// <returns>The zero-based index at which the found value is; it returns -1 if it does not find the item.</returns>
        public unsafe int LastIndexOfAny(int startIndex, int count, uint[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length;
            if (valueLength == 0 || count == 0) return -1;

            int index;
            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            { index = Mem.Comp.LastIndexOfAny(l + startIndex, count, v, valueLength, false); }

            //It goes to last until first item.
            return index == -1 ? -1 : index + startIndex;
        }
        #endregion

        #region LastIndexOfAny Pointer
        /// <summary>
        /// Indexes of any value of the second pointer of items in range of the collection after a search from the specified zero-based index to the last index.
        /// </summary>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="pf">The ptr array to see.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The zero-based index at which the found value is; it returns -1 if it does not find the item.</returns>
        public unsafe int LastIndexOfAny(int startIndex, uint* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;

            int index;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            { index = Mem.Comp.LastIndexOfAny(l + startIndex, _size - startIndex, pf, lf, false); }

            //It goes to last until first item.
            return index == -1 ? -1 : index + startIndex;
        }
        /// <summary>
        /// Indexes of any value of the second pointer of items in range of the collection after a search from the specified zero-based index to +count.
        /// </summary>
        /// <param name="count">The and total range of the items in the collection the search over.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="pf">The ptr array to see.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The zero-based index at which the found value is; it returns -1 if it does not find the item.</returns>
        public unsafe int LastIndexOfAny(int startIndex, int count, uint* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;

            int index;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            { index = Mem.Comp.LastIndexOfAny(l + startIndex, count, pf, lf, false); }

            //It goes to last until first item.
            return index == -1 ? -1 : index + startIndex;
        }
        #endregion
        #endregion
        #endregion
        #endregion

        #region Remove

        #region RemoveOf
        #region RemoveAll
        /// <summary>
        /// Removes all any value item of the list by a search from the first item and it shifts back to the remainings items above removedItems quantity as gap.
        /// </summary>
        /// <param name="item">The object to remove.</param>
        /// <returns>The total of removed items.</returns>
        public unsafe int RemoveAll(uint item)
        {
            if (_size == 0) return 0;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
                return Mem.Comp.Remove(false, l, l, _size, out _size, item, false);
        }
        /// <summary>
        /// Removes the elements from the specified zero.based item index to last item index.
        /// </summary>
        /// <param name="item">The object to remove.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The total of removed items.</returns>
        public unsafe int RemoveAll(uint item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return 0;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                uint* p = l + startIndex;
                // The tail after startIndex covers the rest of the list, so only _size needs to be
                // reduced; the out count is not needed.
                int removedItems = Mem.Comp.Remove(false, p, p, _size - startIndex, out int count, item, false);
                _size -= removedItems;
                return removedItems;
            }
        }
        /// <summary>
        /// Removes the elements from the specified zero.based item index to specified count of item from it.
        /// </summary>
        /// <param name="count">Then number of items to scan. From 0 to (count - 1).</param>
        /// <param name="item">The object to remove.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The total of removed items.</returns>
        public unsafe int RemoveAll(uint item, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return 0;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                uint* p = l + startIndex;
                int removedItems = Mem.Comp.Remove(false, p, p, count, out int newCount, item, false);
                if (removedItems != 0)
                {
                    // The range ends before the list does, so the items after the range are
                    // shifted down to the compacted end at newCount.
                    General.Copy(p + count, p + newCount, _size - (startIndex + count));
                    _size -= removedItems;
                }
                return removedItems;
            }
        }
        #endregion
        #region RemoveLastOf
        /// <summary>
        /// Removes the last of value item of the Items.
        /// </summary>
        /// <param name="item">The object to remove.</param>
        /// <returns>The index of removed item; -1 if the item does not find.</returns>
        public unsafe int RemoveLastOf(uint item)
        {
            if (_size == 0) return -1;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOf(l, _size, item);
                // The index is computed while _items is pinned, and RemoveAt pins the same array
                // again; no resize happens in between.
                if (index != -1) RemoveAt(index);
                return index;
            }
        }
        /// <summary>
        /// Removes the last of value item of Items from the specified zero.based item index to last item index.
        /// </summary>
        /// <param name="item">The object to remove.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The index of removed item from zero; -1 if the item does not find.</returns>
        public unsafe int RemoveLastOf(uint item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOf(l + startIndex, _size - startIndex, item); //Count until 0.
                // index is first turned into an index in the whole list, so RemoveAt and the
                // return value both use it.
                if (index != -1) RemoveAt(index += startIndex);
                return index;
            }
        }
        /// <summary>
        /// Removes the last of value item of Items from the specified zero.based item index to specified count of item from it.
        /// </summary>
        /// <param name="item">The object to remove.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="count">Then number of items to scan. From 0 to (count - 1).</param>
        /// <returns>The index of removed item from zero; -1 if the item does not find.</returns>
        public unsafe int RemoveLastOf(uint item, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOf(l + startIndex, count, item); //Count until 0.
                if (index != -1) RemoveAt(index += startIndex);
                return index;
            }
        }
        #endregion
        #region RemoveOf
        /// <summary>
        /// Removes a item of value item from the Items.
        /// </summary>
        /// <param name="item">The object to remove.</param>
        /// <returns>The index of removed item; -1 if the item does not find.</returns>
        public unsafe int RemoveOf(uint item)
        {
            if (_size == 0) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOf(l, _size, item);
                if (index != -1) RemoveAt(index);
                return index;
            }
        }
        /// <summary>
        /// Removes a value item of Items from the specified zero.based item index to last item index.
        /// </summary>
        /// <param name="item">The object to remove.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The index of removed item from zero; -1 if the item does not find.</returns>
        public unsafe int RemoveOf(uint item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOf(l + startIndex, _size - startIndex, item);
                if (index != -1) RemoveAt(index += startIndex);
                return index;
            }
        }
        /// <summary>
        /// Removes a value item of Items from the specified zero.based item index to specified count of item from it.
        /// </summary>
        /// <param name="item">The object to remove.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="count">Then number of items to scan. From 0 to (count - 1).</param>
        /// <returns>The index of removed item from zero; -1 if the item does not find.</returns>
        public unsafe int RemoveOf(uint item, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOf(l + startIndex, count, item);
                if (index != -1) RemoveAt(index += startIndex);
                return index;
            }
        }
        #endregion
        #endregion

        #region Array
        #region RemoveAll Array
        /// <summary>
        /// Removes all array value items of the list by a search from the first item and it shifts back to the remainings items above removedItems quantity as gap.
        /// </summary>
        /// <param name="items">The array to remove.</param>
        /// <returns>The total of removed items.</returns>
        public unsafe int RemoveAllAny(uint[] items)
        {
            int valueLength = items.Length;
            if (valueLength == 0 || _size == 0) return 0;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
                return Mem.Comp.RemoveAny(false, l, l, _size, out _size, v, valueLength, false, false); //l again to overwrite (erase) the origin.
        }
        /// <summary>
        /// Removes all array value items of Items from the specified zero-based item index to last item index.
        /// </summary>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="items">The array to remove.</param>
        /// <returns>The total of removed items.</returns>
        public unsafe int RemoveAllAny(int startIndex, uint[] items)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length;
            if (valueLength == 0 || startIndex == _size) return 0;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                uint* p = l + startIndex;
                int removedItems = Mem.Comp.RemoveAny(false, p, p, _size - startIndex, out int count, v, valueLength, false, false);
                _size -= removedItems;
                return removedItems;
            }
        }
        /// <summary>
        /// Removes the elements from the specified zero-based item index to +total count of item from it.
        /// </summary>
        /// <param name="count">Then number of items to scan. From 0 to (count - 1).</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="items">The array to remove.</param>
        /// <returns>The total of removed items.</returns>
        public unsafe int RemoveAllAny(int startIndex, int count, uint[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length;
            if (valueLength == 0 || count == 0) return 0;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                uint* p = l + startIndex;
                int removedItems = Mem.Comp.RemoveAny(false, p, p, count, out int newCount, v, valueLength, false, false);
                if (removedItems != 0)
                {
                    // As in RemoveAll, the items after the range move down to close the gap left
                    // inside the range.
                    General.Copy(p + count, p + newCount, _size - (startIndex + count));
                    _size -= removedItems;
                }
                return removedItems;
            }
        }
        #endregion

        #region RemoveAll Pointer
        /// <summary>
        /// Removes all pointer value items of the list by a search from the first item and it shifts back to the remainings items above removedItems quantity as gap.
        /// </summary>
        /// <param name="pf">The ptr array to remove.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The total of removed items.</returns>
        public unsafe int RemoveAllAny(uint* pf, int lf)
        {
            if (lf < 1 || _size == 0) return 0;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
                return Mem.Comp.RemoveAny(false, l, l, _size, out _size, pf, lf, false, false); //l again to overwrite (erase) the origin.
        }
        /// <summary>
        /// Removes all pointer items of Items from the specified zero-based item index to last item index.
        /// </summary>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="pf">The ptr array to remove.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The total of removed items.</returns>
        public unsafe int RemoveAllAny(int startIndex, uint* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return 0;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                uint* p = l + startIndex;
                int removedItems = Mem.Comp.RemoveAny(false, p, p, _size - startIndex, out int count, pf, lf, false, false);
                _size -= removedItems;
                return removedItems;
            }
        }
        /// <summary>
        /// Removes all pointer value items of Items from the specified zero-based item index to +total count of item from it.
        /// </summary>
        /// <param name="count">Then number of items to scan. From 0 to (count - 1).</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <param name="pf">The ptr array to remove.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The total of removed items.</returns>
        public unsafe int RemoveAllAny(int startIndex, int count, uint* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return 0;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                uint* p = l + startIndex;
                int removedItems = Mem.Comp.RemoveAny(false, p, p, count, out int newCount, pf, lf, false, false);
                if (removedItems != 0)
                {
                    General.Copy(p + count, p + newCount, _size - (startIndex + count));
                    _size -= removedItems;
                }
                return removedItems;
            }
        }
        #endregion

        #region RemoveLastOfAny Array
        /// <summary>
        /// Removes the last of any value array value items of the Items.
        /// </summary>
        /// <param name="items">The array to remove.</param>
        /// <returns>The index of last removed item; -1 if does not find any item.</returns>
        public unsafe int RemoveLastOfAny(uint[] items)
        {
            int valueLength = items.Length;
            if (valueLength == 0 || _size == 0) return -1;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOfAny(l, _size, v, valueLength, false);
                if (index != -1) RemoveAt(index);
                return index;
            }
        }
        /// <summary>
        /// Removes the last of any value array value items of Items from the specified zero.based item index to last item index.
        /// </summary>
        /// <param name="items">The array to remove.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The index of last removed item from start index index; -1 if does not find any item.</returns>
        public unsafe int RemoveLastOfAny(int startIndex, uint[] items)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length;
            if (valueLength == 0 || startIndex == _size) return -1;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOfAny(l + startIndex, _size - startIndex, v, valueLength, false); //Count until 0.
                if (index != -1) RemoveAt(index += startIndex);
                return index;
            }
        }
        /// <summary>
        /// Removes the last of any value array value items of Items from the specified zero.based item index to specified count of item from it.
        /// </summary>
        /// <param name="count">Then number of items to scan. From 0 to (count - 1).</param>
        /// <param name="items">The array to remove.</param>
        /// <returns>The index of last removed item from start index index; -1 if does not find any item.</returns>
        public unsafe int RemoveLastOfAny(int startIndex, int count, uint[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length;
            if (valueLength == 0 || count == 0) return -1;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOfAny(l + startIndex, count, v, valueLength, false); //Count until 0.
                if (index != -1) RemoveAt(index += startIndex);
                return index;
            }
        }
        #endregion

        #region RemoveLastOfAny Pointer
        /// <summary>
        /// Removes the last of any value pointer value items of the Items.
        /// </summary>
        /// <param name="pf">The ptr array to remove.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The index of last removed item; -1 if does not find any item.</returns>
        public unsafe int RemoveLastOfAny(uint* pf, int lf)
        {
            if (lf < 1 || _size == 0) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOfAny(l, _size, pf, lf, false); //Count until 0.
                if (index != -1) RemoveAt(index);
                return index;
            }
        }
        /// <summary>
        /// Removes the last of any value pointer value items of Items from the specified zero-based item index to last item index.
        /// </summary>
        /// <param name="pf">The ptr array to remove.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The index of last removed item from start index index; -1 if does not find any item.</returns>
        public unsafe int RemoveLastOfAny(int startIndex, uint* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOfAny(l + startIndex, _size - startIndex, pf, lf, false); //Count until 0.
                if (index != -1) RemoveAt(index += startIndex);
                return index;
            }
        }
        /// <summary>
        /// Removes the last of any value pointer value items of Items from the specified zero-based item index to +total count of item from it.
        /// </summary>
        /// <param name="pf">The ptr array to remove.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <param name="count">Then number of items to scan. From 0 to (count - 1).</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The index of last removed item from start index index; -1 if does not find any item.</returns>
        public unsafe int RemoveLastOfAny(int startIndex, int count, uint* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOfAny(l + startIndex, count, pf, lf, false); //Count until 0.
                if (index != -1) RemoveAt(index += startIndex);
                return index;
            }
        }
        #endregion

        #region RemoveOfAny Array
        /// <summary>
        /// Removes any array value items of the list.
        /// </summary>
        /// <param name="items">The object to remove.</param>
        /// <returns>The index of removed item; -1 if the item does not find.</returns>
        public unsafe int RemoveOfAny(uint[] items)
        {
            int valueLength = items.Length;
            if (valueLength == 0 || _size == 0) return -1;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOfAny(l, _size, v, valueLength, false);
                if (index != -1) RemoveAt(index);
                return index;
            }
        }
        /// <summary>
        /// Removes a array value item of Items from the specified zero.based item index to last item index.
        /// </summary>
        /// <param name="items">The array to remove.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The index of removed item from zero; -1 if the item does not find.</returns>
        public unsafe int RemoveOfAny(int startIndex, uint[] items)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length;
            if (valueLength == 0 || startIndex == _size) return -1;
            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOfAny(l + startIndex, _size - startIndex, v, valueLength, false); //Count until 0.
                if (index != -1) RemoveAt(index += startIndex);
                return index;
            }
        }
        /// <summary>
        /// Removes a array value item of Items from the specified zero.based item index to specified count of item from it.
        /// </summary>
        /// <param name="count">Then number of items to scan. From 0 to (count - 1).</param>
        /// <param name="items">The array to remove.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The index of removed item from zero; -1 if the item does not find.</returns>
        public unsafe int RemoveOfAny(int startIndex, int count, uint[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length;
            if (valueLength == 0 || count == 0) return -1;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOfAny(l + startIndex, count, v, valueLength, false); //Count until 0.
                if (index != -1) RemoveAt(index += startIndex);
                return index;
            }
        }
        #endregion

        #region RemoveOfAny Pointer
        /// <summary>
        /// Removes pointer value items of the list.
        /// </summary>
        /// <param name="pf">The ptr array to remove.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The index of removed item; -1 if the item does not find.</returns>
        public unsafe int RemoveOfAny(uint* pf, int lf)
        {
            if (lf < 1 || _size == 0) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOfAny(l, _size, pf, lf, false);
                if (index != -1) RemoveAt(index);
                return index;
            }
        }
        /// <summary>
        /// Removes a item of any value pointer value item item of Items from the specified zero.based item index to last item index.
        /// </summary>
        /// <param name="pf">The ptr array to remove.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The index of removed item from zero; -1 if the item does not find.</returns>
        public unsafe int RemoveOfAny(int startIndex, uint* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOfAny(l + startIndex, _size - startIndex, pf, lf, false); //Count until 0.
                if (index != -1) RemoveAt(index += startIndex);
                return index;
            }
        }
        /// <summary>
        /// Removes pointer value item of Items from the specified zero.based item index to specified count of item from it.
        /// </summary>
        /// <param name="pf">The ptr array to remove.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <param name="count">Then number of items to scan. From 0 to (count - 1).</param>
        /// <param name="startIndex">The zero-based index at which the search begins.</param>
        /// <returns>The index of removed item from zero; -1 if the item does not find.</returns>
        public unsafe int RemoveOfAny(int startIndex, int count, uint* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOfAny(l + startIndex, count, pf, lf, false); //Count until 0.
                if (index != -1) RemoveAt(index += startIndex);
                return index;
            }
        }
        #endregion
        #endregion
        #endregion

        #region Replace

        #region ReplaceAll
        /// <summary>
        /// Replaces all old value item found in items by new value item.
        /// </summary>
        /// <param name="item">The old object to replace.</param>
        /// <param name="rep">The new Value item for replacement.</param>
        /// <returns>The count of replaced items.</returns>
        public unsafe int ReplaceAll(uint item, uint rep)
        {
            if (_size == 0) return 0;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
                return Mem.Comp.Replace(l, _size, item, rep);
        }
        /// <summary>
        /// Replaces all old value item found in items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="item">The old value item to replace.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <returns>The count of replaced items.</returns>
        public unsafe int ReplaceAll(uint item, uint rep, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return 0;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
                return Mem.Comp.Replace(l + startIndex, _size - startIndex, item, rep);
        }
        /// <summary>
        /// Replaces all old value item found in items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="count">The total of items.</param>
        /// <param name="item">The old value item to replace.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <returns>The count of replaced items.</returns>
        public unsafe int ReplaceAll(uint item, uint rep, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return 0;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
                return Mem.Comp.Replace(l + startIndex, count, item, rep);
        }
        #endregion

        #region ReplaceAllAny Array
        /// <summary>
        /// Replaces all old array value item found in Items by new value item.
        /// </summary>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="items">The old value array items to replace.</param>
        /// <returns>The count of replaced items.</returns>
        public unsafe int ReplaceAllAny(uint rep, uint[] items)
        {
            int valueLength = items.Length; //items.Length is used just in this method.
            if (valueLength == 0 || _size == 0) return 0;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
                return Mem.Comp.ReplaceAny(l, _size, v, valueLength, rep, false);
        }
        /// <summary>
        /// Replaces all old array value item found in Items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="items">The old value array items to replace.</param>
        /// <returns>The count of replaced items.</returns>
        public unsafe int ReplaceAllAny(int startIndex, uint rep, uint[] items)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length; //items.Length is used just in this method.
            if (valueLength == 0 || startIndex == _size) return 0;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
                return Mem.Comp.ReplaceAny(l + startIndex, _size - startIndex, v, valueLength, rep, false);
        }
        /// <summary>
        /// Replaces all old array value item found in Items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="count">The total of items.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="items">The old value array items to replace.</param>
        /// <returns>The count of replaced items.</returns>
        public unsafe int ReplaceAllAny(int startIndex, int count, uint rep, uint[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length; //items.Length is used just in this method.
            if (valueLength == 0 || count == 0) return 0;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
                return Mem.Comp.ReplaceAny(l + startIndex, count, v, valueLength, rep, false);
        }
        #endregion

        #region ReplaceAllAny Pointer
        /// <summary>
        /// Replaces all old pointer value item found in Items by new value item.
        /// </summary>
        /// <param name="pf">The old ptr array to replace.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <returns>The count of replaced items.</returns>
        public unsafe int ReplaceAllAny(uint rep, uint* pf, int lf)
        {
            if (lf < 1 || _size == 0) return 0;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
                return Mem.Comp.ReplaceAny(l, _size, pf, lf, rep, false);
        }
        /// <summary>
        /// Replaces all old pointer value item found in Items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="pf">The old ptr array to replace.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The count of replaced items.</returns>
        public unsafe int ReplaceAllAny(int startIndex, uint rep, uint* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return 0;

            fixed (uint* p = _items) //nt p at first or a new access to array causes bug.
                return Mem.Comp.ReplaceAny(p + startIndex, _size - startIndex, pf, lf, rep, false);
        }
        /// <summary>
        /// Replaces all old pointer value item found in Items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="count">The total of items.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="pf">The old ptr array to replace.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The count of replaced items.</returns>
        public unsafe int ReplaceAllAny(int startIndex, int count, uint rep, uint* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // The extra check of startIndex == _size is covered by count == 0 and changes nothing.
            if (lf < 1 || count == 0 || startIndex == _size) return 0;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
                return Mem.Comp.ReplaceAny(l + startIndex, count, pf, lf, rep, false);
        }
        #endregion

        #region ReplaceLastOf
        /// <summary>
        /// Replaces the last of value item found in Items by new value item.
        /// </summary>
        /// <param name="item">The old or Value item to replace.</param>
        /// <param name="rep">The new Value item for replacement.</param>
        /// <returns>The index of replaced item; -1 if the item does not find.</returns>
        public unsafe int ReplaceLastOf(uint item, uint rep)
        {
            if (_size == 0) return -1;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOf(l, _size, item);
                // The write is done through the pinned pointer, so no bounds check is made; index
                // is already inside the used range.
                if (index != -1) l[index] = rep;
                return index;
            }
        }
        /// <summary>
        /// Replaces the last of value item found in Items from the specified zero.based item index to last item index.
        /// </summary>
        /// <param name="item">The old or Value item to replace.</param>
        /// <param name="rep">The new Value item for replacement.</param>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        public unsafe int ReplaceLastOf(uint item, uint rep, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOf(l + startIndex, _size - startIndex, item); //Count until 0.
                if (index != -1) l[index += startIndex] = rep;
                return index;
            }
        }
        /// <summary>
        /// Replaces the last of value item found in Items from the specified zero.based item index to specified count of item from it.
        /// </summary>
        /// <param name="item">The old or Value item to replace.</param>
        /// <param name="rep">The new Value item for replacement.</param>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="count">The total of items.</param>
        public unsafe int ReplaceLastOf(uint item, uint rep, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOf(l + startIndex, count, item); //Count until 0.
                if (index != -1) l[index += startIndex] = rep;
                return index;
            }
        }
        #endregion

        #region ReplaceLastOfAny Array
        /// <summary>
        /// Replaces the last of any value array value item found in items by new value item.
        /// </summary>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="items">The array to search.</param>
        /// <returns>The index of replaced item; -1 if the item does not find.</returns>
        public unsafe int ReplaceLastOfAny(uint rep, uint[] items)
        {
            int valueLength = items.Length; //items.Length is used just in this method.
            if (valueLength == 0 || _size == 0) return -1;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOfAny(l, _size, v, valueLength, false);
                if (index != -1) l[index] = rep;
                return index;
            }
        }
        /// <summary>
        /// Replaces the last of any value array value item found in items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="items">The array to search.</param>
        /// <returns>The index of replaced item from start index index; -1 if the item does not find.</returns>
        public unsafe int ReplaceLastOfAny(int startIndex, uint rep, uint[] items)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length;
            if (valueLength == 0 || startIndex == _size) return -1;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOfAny(l + startIndex, _size - startIndex, v, valueLength, false);
                if (index != -1) l[index += startIndex] = rep;
                return index;
            }
        }
        /// <summary>
        /// Replaces the last of any value array value item found in items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="count">The total of items.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="items">The array to search.</param>
        /// <returns>The index of replaced item from start index index; -1 if the item does not find.</returns>
        public unsafe int ReplaceLastOfAny(int startIndex, int count, uint rep, uint[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length; //items.Length is used just in this method.
            if (valueLength == 0 || count == 0) return -1;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOfAny(l + startIndex, count, v, valueLength, false);
                if (index != -1) l[index += startIndex] = rep;
                return index;
            }
        }
        #endregion

        #region ReplaceLastOfAny Pointer
        /// <summary>
        /// Replaces the last of any value pointer value item found in Items by new value item.
        /// </summary>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="pf">The old ptr array to replace.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The index of replaced item from zero; -1 if the item does not find.</returns>
        public unsafe int ReplaceLastOfAny(uint rep, uint* pf, int lf)
        {
            if (lf < 1 || _size == 0) return -1;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOfAny(l, _size, pf, lf, false);
                if (index != -1) l[index] = rep;
                return index;
            }
        }
        /// <summary>
        /// Replaces the last of any value pointer value item found in Items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="pf">The old ptr array to replace.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The index of replaced item from start index index; -1 if the item does not find.</returns>
        public unsafe int ReplaceLastOfAny(int startIndex, uint rep, uint* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOfAny(l + startIndex, _size - startIndex, pf, lf, false);
                if (index != -1) l[index += startIndex] = rep;
                return index;
            }
        }
        /// <summary>
        /// Replaces the last of any value pointer value item found in Items by new value item.
        /// </summary>
        /// <param name="pf">The old ptr array to replace.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="count">The total of items.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <returns>The index of replaced item from start index index; -1 if the item does not find.</returns>
        public unsafe int ReplaceLastOfAny(int startIndex, int count, uint rep, uint* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.LastIndexOfAny(l + startIndex, count, pf, lf, false);
                if (index != -1) l[index += startIndex] = rep;
                return index;
            }
        }
        #endregion

        #region ReplaceOf
        /// <summary>
        /// Replaces a value item found in Items by new value item.
        /// </summary>
        /// <param name="item">The old or Value item to replace.</param>
        /// <param name="rep">The new Value item for replacement.</param>
        /// <returns>The index of replaced item; -1 if the item does not find.</returns>
        public unsafe int ReplaceOf(uint item, uint rep)
        {
            if (_size == 0) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOf(l, _size, item);
                if (index != -1) l[index] = rep;
                return index;
            }
        }
        /// <summary>
        /// Replaces a value item found in Items by new value item.
        /// </summary>
        /// <param name="item">The old or Value item to replace.</param>
        /// <param name="rep">The new Value item for replacement.</param>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <returns>The index of replaced item; -1 if the item does not find.</returns>
        public unsafe int ReplaceOf(uint item, uint rep, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOf(l + startIndex, _size - startIndex, item); //Count until 0.
                if (index != -1) l[index += startIndex] = rep;
                return index;
            }
        }
        /// <summary>
        /// Replaces a value item found in Items by new value item.
        /// </summary>
        /// <param name="item">The old or Value item to replace.</param>
        /// <param name="rep">The new Value item for replacement.</param>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="count">The total of items.</param>
        /// <returns>The index of replaced item; -1 if the item does not find.</returns>
        public unsafe int ReplaceOf(uint item, uint rep, int startIndex, int count)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOf(l + startIndex, count, item); //Count until 0.
                if (index != -1) l[index += startIndex] = rep;
                return index;
            }
        }
        #endregion

        #region ReplaceOfAny Array
        /// <summary>
        /// Replaces any value array value item found in Items by new value item.
        /// </summary>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="items">The array to search.</param>
        /// <returns>The index of replaced item; -1 if the item does not find.</returns>
        public unsafe int ReplaceOfAny(uint rep, uint[] items)
        {
            int valueLength = items.Length; //items.Length is used just in this method.
            if (valueLength == 0 || _size == 0) return -1;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOfAny(l, _size, v, valueLength, false);
                if (index != -1) l[index] = rep;
                return index;
            }
        }
        /// <summary>
        /// Replaces any value array value item found in Items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="items">The array to search.</param>
        /// <returns>The index of replaced item from start index index; -1 if the item does not find.</returns>
        public unsafe int ReplaceOfAny(int startIndex, uint rep, uint[] items)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length; //items.Length is used just in this method.
            if (valueLength == 0 || startIndex == _size) return -1;

            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOfAny(l + startIndex, _size - startIndex, v, valueLength, false); //Count until 0.
                if (index != -1) l[index += startIndex] = rep;
                return index;
            }
        }
        /// <summary>
        /// Replaces any value array value item found in Items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="count">The total of items.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="items">The array to search.</param>
        /// <returns>The index of replaced item from start index index; -1 if the item does not find.</returns>
        public unsafe int ReplaceOfAny(int startIndex, int count, uint rep, uint[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int valueLength = items.Length; //items.Length is used just in this method.
            if (valueLength == 0 || count == 0) return -1;
            fixed (uint* l = _items, v = items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOfAny(l + startIndex, count, v, valueLength, false); //Count until 0.
                if (index != -1) l[index += startIndex] = rep;
                return index;
            }
        }
        #endregion

        #region ReplaceOfAny Pointer
        /// <summary>
        /// Replaces any value pointer value item found in Items by new value item.
        /// </summary>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="pf">The old ptr array to replace.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The index of replaced item from zero; -1 if the item does not find.</returns>
        public unsafe int ReplaceOfAny(uint rep, uint* pf, int lf)
        {
            if (lf < 1 || _size == 0) return -1;
            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOfAny(l, _size, pf, lf, false); //Count until 0.
                if (index != -1) l[index] = rep;
                return index;
            }
        }
        /// <summary>
        /// Replaces any value pointer value item found in Items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="pf">The old ptr array to replace.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The index of replaced item from start index index; -1 if the item does not find.</returns>
        public unsafe int ReplaceOfAny(int startIndex, uint rep, uint* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOfAny(l + startIndex, _size - startIndex, pf, lf, false); //Count until 0.
                if (index != -1) l[index += startIndex] = rep;
                return index;
            }
        }
        /// <summary>
        /// Replaces any value pointer value item found in Items by new value item.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which the search begins.</param>
        /// <param name="count">The total of items.</param>
        /// <param name="rep">The new value item for replacement.</param>
        /// <param name="pf">The old ptr array to replace.</param>
        /// <param name="lf">The length of ptr array.</param>
        /// <returns>The index of replaced item from start index index; -1 if the item does not find.</returns>
        public unsafe int ReplaceOfAny(int startIndex, int count, uint rep, uint* pf, int lf)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;

            fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
            {
                int index = Mem.Comp.IndexOfAny(l + startIndex, count, pf, lf, false);
                if (index != -1) l[index += startIndex] = rep;
                return index;
            }
        }
        #endregion
        #endregion

        #region Equals & Parse Array Ends with & Parse Starts With

        #region Ends with
        /// <summary>
        /// Determines whether the ends of Items match the specified array.
        /// </summary>
        /// <param name="array2">The array to compare.</param>
        /// <returns>True if this instance ends with the specified array; otherwise, false.</returns>
        public unsafe bool EndsWith(uint[] array2)
        {
            //ultra fast benchmark for integer comparison! MSIL instructions are so fast.
            int length = array2.Length;
            // A one-item array is checked against the last item; an empty array always matches.
            if (length < 2) return length == 0 || (_size != 0 && array2[0] == _items[_size - 1]);
            if (length > _size) return false;
            fixed (uint* a1 = _items)
            fixed (uint* a2 = array2)
                return Mem.Comp.Equal(a1 + (_size - length), a2, length);
        }
        /// <summary>
        /// Determines whether the ends of Items fixed match the specified pointer.<br></br>
        /// Note: If the given pointer and its items are edited after this or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="p2">The array to compare.</param>
        /// <param name="count">The base total number to compare. The default value none.</param>
        /// <returns>True if this instance ends with the specified string; otherwise, false.</returns>
        public unsafe bool EndsWith(uint* p2, int count)
        {
            //ultra fast benchmark for integer comparison! MSIL instructions are so fast.
            if (count < 2) {
                // A zero count always matches; a negative count throws.
                if (count == 1) return _size != 0 && _items[_size - 1] == *p2;
                else if (count == 0) return true;
                else throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            } if (count > _size) return false;
            fixed (uint* a1 = _items)
                return Mem.Comp.Equal(a1 + (_size - count), p2, count);
        }
        #endregion

        #region Startss with
        /// <summary>
        /// Determines whether the beginning of Items match the specified array.<br></br>
        /// It is a overload for 'Equals' of 'UIntSegs' class.
        /// </summary>
        /// <param name="array2">The array to compare.</param>
        /// <returns>True if this instance starts with the specified array; otherwise, false.</returns>
        public bool StartsWith(uint[] array2) { return Equals(array2); }
        /// <summary>
        /// Determines whether the beginning of Items fixed match the specified pointer.<br></br>
        /// It is a overload for 'Equals' of 'UIntSegs' class.<br></br>
        /// Note: If the given pointer and its items are edited after this or before it uses, the result data is undefined.
        /// </summary>
        /// <param name="p2">The array to compare.</param>
        /// <param name="count">The base total number to compare. The default value none.</param>
        /// <returns>True if this instance starts with the specified string; otherwise, false.</returns>
        public unsafe bool StartsWith(uint* p2, int count) { return Equals(p2, count); }
        #endregion

        #endregion
        #endregion

        #region Stream
        #region Read and Write Method
        #region Add
        /// <summary>
        /// Appends data as read of a stream as length of it (Stream.Length).
        /// </summary>
        /// <param name="stream">The input Stream to read, as memory allocation, to add as last items; with 'Canceled' state to invert mode to output in memory.</param>
        /// <param name="maxCount">The maximum expected length in bytes. 0: set without maximum, if the count is less than 0 or greater than Stream length the Stream.Length to get the number of items to read, this is used to avoid Stream.Length in most case and boost performance.</param>
        /// <param name="close">True is close the stream.</param>
        /// <returns>The total number as Length of stream as item of System type by divide by its rule bits length. Range: 0 to Int32.MaxValue.</returns>
        public unsafe int Append(Stream stream, int maxCount, bool close)
        {
            // maxCount is turned from a byte limit into an item count for sizeof(uint)-byte items,
            // as stated in the maxCount description.
            Serializer.CalcStreamReadItems(stream, ref maxCount, sizeof(uint));
            if (maxCount != 0)
            {
                // Room is made for the largest possible read before pinning, so the read writes
                // into the current array.
                EnsureAppend(maxCount);
                fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
                    maxCount = Serializer.StreamReadItems(stream, close, (void*)(l + _size), maxCount, sizeof(uint), null, 0);

                // The length grows by the number of items actually read, which may be fewer than
                // reserved.
                _size += maxCount;
            }
            else if (close) stream.Close();
            return maxCount;
        }
        #endregion

        #region Replace
        /// <summary>
        /// Replaces a range of elements with data as read of a stream as length of it (Stream.Length).
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it replaces.</param>
        /// <param name="stream">The input Stream to read as Items replace as replace as memory allocation; with 'Canceled' state to invert mode to output in memory.</param>
        /// <param name="maxLR">The maximum length in bytes. 0: set without maximum, if the count is less than 0 or greater than Stream length the Stream.Length to get the number of items to read, this is used to avoid Stream.Length in most case and boost performance.</param>
        /// <param name="close">True is close the stream.</param>
        /// <returns>The total number as Length of stream to replace as item of System type by divide by its rule bits length. Range: 0 to Int32.MaxValue.</returns>
        public int ReplaceRange(int startIndex, Stream stream, int maxLR, bool close)
        {
            if (startIndex < 0 || startIndex > _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Everything from startIndex on is dropped before the stream is appended there.
            _size = startIndex;
            return Append(stream, maxLR, close);
        }
        /// <summary>
        /// Replaces a range of elements with data as read of a stream as limit of the count to read.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it replaces.</param>
        /// <param name="count">The current items count to replace.</param>
        /// <param name="stream">The input Stream to read as Items replace as replace as memory allocation; with 'Canceled' state to invert mode to output in memory.</param>
        /// <param name="maxLR">The maximum length in bytes. 0: set without maximum, if the count is less than 0 or greater than Stream length the Stream.Length to get the number of items to read, this is used to avoid Stream.Length in most case and boost performance.</param>
        /// <param name="close">True is close the stream.</param>
        /// <returns>The total number as Length of stream to replace as item of System type by divide by its rule bits length. Range: 0 to Int32.MaxValue.</returns>
        public unsafe int ReplaceRange(int startIndex, int count, Stream stream, int maxLR, bool close)
        {
            // A zero count is an insert of the stream data at startIndex.
            if (count < 1) { if (count == 0) return Insert(startIndex, stream, maxLR, close); throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE); }
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);

            int newLength = startIndex + count;
            if (newLength < _size)
            {
                Serializer.CalcStreamReadItems(stream, ref maxLR, sizeof(uint));
                // When the read fits inside the old range, it is written in place and the unused
                // rest of the range is removed.
                if (maxLR <= count)
                {
                    if (maxLR != 0) fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
                            maxLR = Serializer.StreamReadItems(stream, close, (void*)(l + startIndex), maxLR, sizeof(uint), null, 0);
                    else if (close) stream.Close();

                    // A short read leaves old items inside the range; they are removed here.
                    if (maxLR < count) RemoveRange(startIndex + maxLR, count - maxLR); //Last at in position index
                    return maxLR;
                }  //Insert
                else
                {
                    // The range is extended by maxLR - count slots before the read, so the read
                    // writes into reserved space.
                    Reserve(startIndex + count, maxLR - count);
                    fixed (uint* l = _items) //nt l at first or a new access to array causes bug.
                        newLength = Serializer.StreamReadItems(stream, close, (void*)(l + startIndex), maxLR, sizeof(uint), null, 0);

                    // If the stream gave fewer items than reserved, the unfilled slots are
                    // removed.
                    if (newLength != maxLR) RemoveRange(startIndex + newLength, maxLR - newLength); //No cut in position index
                    return newLength;
                }
            }
            else if (newLength == _size) return ReplaceRange(startIndex, stream, maxLR, close);
            else throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
        }
        #endregion
        #region Bytes
        /// <summary>
        /// Out a number as positive total bytes Length as the specified out Items Bytes to copy as append method of the BytesCol.
        /// </summary>
        /// <param name="col">A Items of hole or block bytes to copy as append. Note: The object handles the inner total bytes independent of the out Items to increment or make free space memory as reserve.</param>
        /// <returns>A number as positive total bytes Length out.</returns>
        public unsafe int BytesWrite(Bytes col)
        {
            if (_size != 0)
            {
                // Each uint takes 4 bytes, so for example 3 items write 12 bytes; the bytes are in
                // the machine's native byte order.
                int bytesCount = _size * 4;
                fixed (uint* arr = _items) { col.Append((byte*)arr, bytesCount); }
                return bytesCount;
            }
            return 0;
        }
        /// <summary>
        /// Out a number as positive total bytes Length out by Items from specified start range index to +count Items Bytes to copy as append method of the BytesCol.
        /// </summary>
        /// <param name="col">A Items of hole or block bytes to copy as append. Note: The object handles the inner total bytes independent of the out Items to increment or make free space memory as reserve.</param>
        /// <param name="startIndex">The base range source index position in the Items; it supports from 0 to Length.</param>
        /// <param name="count">The total Items count to copy; it supports from 0 to (Length - startIndex).</param>
        /// <returns>A number as positive total bytes Length out.</returns>
        public unsafe int BytesWrite(Bytes col, int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
            {
                // count changes from items to bytes here, and that byte count is what the method
                // returns.
                count *= 4;
                fixed (uint* arr = _items) { col.Append((byte*)(arr + startIndex), count); }
            }
            return count;
        }
        #endregion
        #region Pointer
        /// <summary>
        /// Append Bytes from per byte of pointer and its length; then it returns the spent as number of items count.<br></br>
        /// When the count changes from Integer (lower types are not used) the item increment avoid capacity will be more then its size and it will be resized and copied as new array with the new increment as Gap;<br></br>
        /// to cut-off good at end the current bytes parsed item(s).<br></br>
        /// Integer: 32 bits.<br></br>
        /// Returns: 0 to the length number range.
        /// </summary>
        /// <param name="bytes">The byte pointer to copy.</param>
        /// <param name="bytesCount">The length of Bytes pointer.</param>
        public unsafe int Append(byte* bytes, int bytesCount)
        {
            // Trailing bytes that do not make a whole 4-byte item are ignored; for example 10
            // bytes append 2 items.
            bytesCount /= 4;
            if (bytesCount != 0) Append((uint*)bytes, bytesCount);
            return bytesCount;
        }
        /// <summary>
        /// Insert Bytes from per byte of pointer and its length; then it returns the spent as number of items count.<br></br>
        /// When the count changes from Integer (lower types are not used) the item increment avoid capacity will be more then its size and it will be resized and copied as new array with the new increment as Gap;<br></br>
        /// to cut-off good at end the current bytes parsed item(s).
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it is inserted.</param>
        /// <param name="bytes">The byte pointer to copy.</param>
        /// <param name="bytesCount">The length of Bytes pointer.</param>
        public unsafe int Insert(int startIndex, byte* bytes, int bytesCount)
        {
            // As in Append, only whole items are used; for example 7 bytes insert 1 item.
            bytesCount /= 4;
            if (bytesCount != 0) Insert(startIndex, (uint*)bytes, bytesCount);
            return bytesCount;
        }
        /// <summary>
        /// Replaces per byte by pointer and its length to the current items until it reach length and extra inserts each items when it is upper to the current instance or replaces the items as gap when it is minus.<br></br>
        /// When the count changes from Integer (lower types are not used) the item increment avoid capacity will be more then its size and it will be resized and copied as new array with the new increment as Gap;<br></br>
        /// to cut-off good at end the current bytes parsed item(s).<br></br>
        /// Returns the spent as number of items count.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it replaces.</param>
        /// <param name="bytes">The byte pointer to copy.</param>
        /// <param name="bytesCount">The length of Bytes pointer.</param>
        public unsafe int ReplaceRange(int startIndex, byte* bytes, int bytesCount)
        {
            // An odd tail of 1 to 3 bytes is dropped; when fewer than 4 bytes are given, nothing
            // changes, not even the items after startIndex.
            bytesCount /= 4;
            if (bytesCount != 0) ReplaceRange(startIndex, (uint*)bytes, bytesCount);
            return bytesCount;
        }
        /// <summary>
        /// Replaces per byte by pointer and its length by per item until max the specified item count when the count is less or greater than items byte size of the items to a new one.<br></br>
        /// Integer: 32 bits.<br></br>
        /// To avoid it uses move inner method of memctrl to boost performance, because when the item count is less or greater it needs move at cut the remain items from pointer to Capacity.<br></br>
        /// Returns the spent as number of items count.
        /// </summary>
        /// <param name="startIndex">The and zero-based index at which it replaces.</param>
        /// <param name="count">The current items count to replace.</param>
        /// <param name="bytes">The byte pointer to copy.</param>
        /// <param name="bytesCount">The length of Bytes pointer.</param>
        public unsafe int ReplaceRange(int startIndex, int count, byte* bytes, int bytesCount)
        {
            // count is a number of items and is not converted; only bytesCount is divided by 4.
            bytesCount /= 4;
            if (bytesCount != 0) ReplaceRange(startIndex, count, (uint*)bytes, bytesCount);
            return bytesCount;
        }
        #endregion
        #endregion
        #endregion
    }
}
