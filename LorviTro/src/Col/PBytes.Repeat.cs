/*
 * Keeps a growable list of PByte values in one backing array, with a used length (_size) kept
 * apart from the allocated length (_cap). Each operation that adds items goes through EnsureAppend
 * or Reserve, which ask newMinCap for a new capacity and then copy the old contents into a larger
 * array. Inserts and range replacements first open a gap with Reserve and then fill it with Set,
 * so Reserve must run before the write. Bulk work is done through pinned pointers handed to P,
 * Sort and C helpers, and the array overloads pin their input and forward to the pointer
 * overloads.
 */
using System;
using P = LorviTro.Mem.General;
using C = LorviTro.Mem.Comp;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Arr;
using LorviTro.Uti;
namespace LorviTro.Col
{
    /// <summary>
    /// The invariant is 0 &lt;= _size &lt;= _cap, and only the first _size slots of _items count as
    /// content; slots past that keep whatever was last written there.
    /// </summary>
    public sealed class PBytes
    {
        /// <summary>
        /// Passed to Calc.MultMajor as the multiple that capacities are rounded by, both in round
        /// and in the cloning constructor.
        /// </summary>
        public const int DefaultCapacity = 4;
        /// <summary>
        /// Slack added to every requested item count before rounding. It is also the capacity
        /// returned for the first single append into an empty list.
        /// </summary>
        private const int sumCap = 2;
        /// <summary>
        /// Number of slots in use; every range check in this class is made against this value
        /// rather than the capacity.
        /// </summary>
        private int _size;
        /// <summary>
        /// Allocated slot count. When it is 0, _items may be null, so code that pins _items first
        /// checks _size, _cap or count.
        /// </summary>
        private int _cap;
        /// <summary>
        /// Only bit 256 is used; it holds the AppendExact setting.
        /// </summary>
        private uint _flags;
        /// <summary>
        /// Backing array. It can be shared with the caller through the asRef constructors and the
        /// Array property, so writes through either side are seen by both.
        /// </summary>
        private PByte[] _items;

        #region Instance
        public PBytes() { }
        /// <summary>
        /// A cap of 0 leaves _items null and _cap 0; allocation is then deferred to the first
        /// append.
        /// </summary>
        public PBytes(int cap)
        {
            if (cap != 0)
            {
                _items = new PByte[cap];
                _cap = cap;
            }
        }
        /// <summary>
        /// Sets the AppendExact bit without allocating anything.
        /// </summary>
        public PBytes(bool appendExact)
        {
            if (appendExact)
                _flags = 256u;
        }
        /// <summary>
        /// Runs the capacity constructor first, then sets the flag, so the array is allocated
        /// before AppendExact is stored.
        /// </summary>
        public PBytes(bool appendExact, int cap) : this(cap)
        {
            if (appendExact)
                _flags = 256u;
        }
        /// <summary>
        /// A negative cap always throws here, because no count can be both &gt;= 0 and &lt;= cap.
        /// With cap 0 and count 0 nothing is allocated.
        /// </summary>
        public PBytes(int cap, int count)
        {
            if (count < 0 || count > cap)
                throw new ArgumentOutOfRangeException("cap,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (cap != 0)
            {
                _items = new PByte[cap];
                _size = count;
                _cap = cap;
            }
        }
        /// <summary>
        /// With countCap true, every allocated slot counts as in use, holding the default values of
        /// the new array.
        /// </summary>
        public PBytes(int cap, bool countCap)
        {
            if (cap != 0)
            {
                _items = new PByte[cap];
                _cap = cap;
                if (countCap) _size = cap;
            }
        }
        /// <summary>
        /// A null array is turned into length 0, so the main constructor takes its empty branch
        /// instead of reading arr.Length.
        /// </summary>
        public PBytes(PByte[] arr, bool asRef) : this(arr, asRef, arr == null ? 0 : arr.Length) { }
        /// <summary>
        /// With asRef, arr becomes the backing array without a copy; otherwise the first iLength
        /// items are cloned into a new array with extra room.
        /// </summary>
        public PBytes(PByte[] arr, bool asRef, int iLength)
        {
            if (iLength >= 1)
            {
                if (arr != null)
                {
                    if (asRef)
                    {
                        // _cap is set before the length check, so it has already changed when
                        // iLength exceeds arr.Length and the code falls through to the exception
                        // below.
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
                        // For example, iLength 10 passes 12 and 4 to Calc.MultMajor, and the
                        // result becomes both the new capacity and the clone's target length.
                        _cap = Calc.MultMajor(iLength + sumCap, DefaultCapacity, false);
                        _size = iLength;
                        _items = ArrGeneral.Clone(arr, 0, iLength, 0, _cap);
                        return;
                    }
                }
            }
            else if (iLength == 0)
            {
                // Length 0 with asRef still adopts arr, so its whole length becomes capacity while
                // _size stays 0; without asRef nothing is allocated.
                if (asRef && arr != null)
                {
                    _items = arr;
                    _cap = arr.Length;
                }
                return;
            }
            // Reached for a negative length, for a null array with a positive length, and for
            // asRef with a length beyond the array.
            throw new ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        /// <summary>
        /// These overloads all forward to the four-argument constructor with sumCap as the extra
        /// capacity.
        /// </summary>
        public PBytes(PByte[] arr) : this(arr, 0, arr == null ? 0 : arr.Length, sumCap) { }
        public PBytes(PByte[] arr, int count) : this(arr, 0, count, sumCap) { }
        public PBytes(PByte[] arr, int arrIndex, int count) : this(arr, arrIndex, count, sumCap) { }
        /// <summary>
        /// Copies count items starting at arrIndex into a new array whose length comes from
        /// Calc.AddIfOdd of extraCap + count.
        /// </summary>
        public unsafe PBytes(PByte[] arr, int arrIndex, int count, int extraCap)
        {
            if (count >= 1)
            {
                // Rejects any source range that falls outside arr; a count of 0 is handled below
                // and needs arrIndex to be exactly 0.
                if (arrIndex > -1 && arrIndex + count <= arr.Length)
                {
                    _items = new PByte[_cap = Calc.AddIfOdd(extraCap + count)];
                    fixed (PByte* pSrc = arr, pDest = _items) P.Copy(pSrc + arrIndex, pDest, count);
                    _size = count;
                    return;
                }
            }
            else if (count == 0 && arrIndex == 0)
            {
                // An empty list gets an array only when extra capacity was asked for; otherwise
                // _items stays null.
                if (extraCap > 0)
                    _items = new PByte[_cap = Calc.AddIfOdd(extraCap)];
                return;
            }
            // Reached for a negative count, a count of 0 with a nonzero arrIndex, or a source
            // range outside arr.
            throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        #endregion

        #region Instance: CapacityManagment
        /// <summary>
        /// Single point through which growth sizes pass: it adds sumCap and hands the total to
        /// Calc.MultMajor with DefaultCapacity. For example, round(20) passes 22 and 4.
        /// </summary>
        private int round(int minItems)
        {
            return Calc.MultMajor(minItems + sumCap, DefaultCapacity, true);
        }
        /// <summary>
        /// Chooses the capacity for adding sum items, and the growth factor shrinks as the list
        /// gets larger. In every branch the value handed to round is at least _size + sum. For
        /// example, _size 100 and sum 10 take the _size &gt; sum branch and return round(200).
        /// </summary>
        private int newMinCap(int sum)
        {
            // With AppendExact, no growth factor is used and only the needed total plus round's
            // slack is requested.
            if (AppendExact) return round(_size + sum);
            // Single-item growth: it doubles up to 4096 items, then adds one half, one quarter,
            // one eighth and finally one sixteenth of the size.
            if (sum == 1)
            {   //¿Incremento de 1 item?
                // Returns sumCap directly, without round, so the first single append into an empty
                // list allocates 2 slots.
                if (_size == 0)
                    return sumCap;
                if (_size <= 4 * 1024)  //2^12
                    return round(_size << 1);
                if (_size <= 128 * 1024)  //2^17
                    return round(_size + (_size >> 1));
                if (_size <= 1024 * 1024)  //2^20
                    return round(_size + (_size >> 2));
                if (_size <= 8192 * 1024)  //2^23
                    return round(_size + (_size >> 3));
                return round(_size + (_size >> 4));
            }
            // On an empty list the headroom depends only on the requested count. For example, sum
            // 3 gives round(7) and sum 100 gives round(200).
            if (_size == 0)
            {
                if (sum <= 4)
                    return round(sum + 4);
                if (sum <= 4 * 32)  //2^7
                    return round(sum << 1);
                if (sum <= 4 * 1024)    //2^12
                    return round(sum + (sum >> 1));
                if (sum <= 128 * 1024)  //2^17
                    return round(sum + (sum >> 2));
                if (sum <= 1024 * 1024) //2^20
                    return round(sum + (sum >> 3));
                return round(sum + (sum >> 4));
            }
            // Small additions, or additions smaller than the current size, get headroom scaled
            // from the size; the doubling case is enough because _size > sum makes 2 * _size
            // exceed _size + sum.
            if (sum <= 4 || _size > sum)
            {
                if (_size <= 4 * 1024)  //2^12
                {
                    if (_size > sum)
                        return round(_size << 1);
                    return round(_size + (_size >> 1) + sum);
                }
                if (_size <= 128 * 1024)    //2^17
                    return round(_size + (_size >> 2) + sum);
                if (_size <= 1024 * 1024)   //2^20
                    return round(_size + (_size >> 3) + sum);
                if (_size <= 8192 * 1024)   //2^23
                    return round(_size + (_size >> 4) + sum);
                return round(_size + (_size >> 5) + sum);
            }
            // Here sum is larger than 4 and at least _size, so the added amount already dominates
            // and only a small fraction of the size is added on top.
            if (_size <= 4 * 1024)  //2^12
                return round(_size + (_size >> 3) + sum);
            if (_size <= 128 * 1024)    //2^17
                return round(_size + (_size >> 4) + sum);
            if (_size <= 1024 * 1024)   //2^20
                return round(_size + (_size >> 5) + sum);
            return round(_size + sum);
        }
        /// <summary>
        /// Also stores the new capacity, so the caller must copy or refill the content itself.
        /// </summary>
        private PByte[] newArrayMin(int minItems)
        {
            return new PByte[_cap = round(minItems)];
        }
        /// <summary>
        /// Like newArrayMin, this sets _cap immediately, before any data is copied into the
        /// returned array.
        /// </summary>
        private PByte[] newArraySum(int sumItems)
        {
            return new PByte[_cap = newMinCap(sumItems)];
        }
        /// <summary>
        /// Reallocates to exactly items slots and copies the first _size values. The caller must
        /// pass items &gt;= _size.
        /// </summary>
        private unsafe void setCapacity(int items)
        {
            PByte[] arr = new PByte[items];
            if (_size != 0)
                fixed (PByte* pSrc = _items, pDest = arr) P.Copy(pSrc, pDest, _size);
            _items = arr;
            _cap = items;
        }
        #endregion

        #region Instance: Properties
        /// <summary>
        /// When set, growth asks only for the needed count plus sumCap instead of the tiered
        /// factors in newMinCap.
        /// </summary>
        public bool AppendExact
        {
            get { return (_flags & 256u) != 0u; }
            set
            {
                if (value)
                    _flags |= 256u;
                else
                    _flags &= ~256u;
            }
        }
        /// <summary>
        /// Returns the raw backing array, including unused slots. Assigning adopts the array by
        /// reference and counts every slot as used; null empties the list.
        /// </summary>
        public PByte[] Array
        {
            get { return _items; }
            set
            {
                _cap = value == null ? 0 : value.Length;
                _size = _cap;
                _items = value;
            }
        }
        /// <summary>
        /// Returns the backing array itself when it is exactly full, so the caller then shares
        /// storage with the list; otherwise it returns a trimmed clone.
        /// </summary>
        public PByte[] ArrayCompact
        {
            get
            {
                if (_cap == 0)
                    return new PByte[0];
                if (_size == _cap)
                    return _items;
                return ArrGeneral.Clone(_items, 0, _size, 0, _size);
            }
        }
        /// <summary>
        /// The getter always returns a new array of Length items, or an empty array.
        /// </summary>
        public unsafe PByte[] ArrayCopy
        {
            get
            {
                if (_size != 0)
                    return ArrGeneral.Clone(_items, 0, _size, 0, _size);
                return new PByte[0];
            }
            // Replaces the content with a copy of value. The old buffer is kept when it is large
            // enough, and a null or empty value just sets the length to 0.
            set
            {
                _size = value == null ? 0 : value.Length;
                if (_size != 0)
                {
                    // Old items are not carried over when growing, since every slot up to _size is
                    // overwritten next.
                    if (_cap < _size)
                        _items = newArrayMin(_size + sumCap);
                    fixed (PByte* pSrc = value, pDest = _items)
                        P.Copy(pSrc, pDest, _size);
                }
            }
        }
        public int Capacity
        {
            get { return _cap; }
            // The setter only grows; a value at or below the current capacity is ignored, and a
            // larger one is passed through round first.
            set { if (value > _cap) setCapacity(round(value)); }
        }
        public int Length
        {
            get { return _size; }
            // Any length from 0 to Capacity is accepted. Growing this way exposes old slot
            // contents without clearing them.
            set
            {
                if (value > _cap || value < 0)
                    throw new ArgumentOutOfRangeException("value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                _size = value;
            }
        }
        #endregion

        #region Instance: Indexer
        public PByte this[int index]
        {
            get
            {
                // Checks against Length rather than Capacity, so allocated slots past the end
                // cannot be read.
                if (_size <= index)
                    throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
                return _items[index];
            }
            set
            {
                if (index >= _size)
                    throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
                _items[index] = value;
            }
        }
        #endregion

        #region Instance: AddRange
        /// <summary>
        /// Adds an item to the end of the list..
        /// </summary>
        /// <param name="item">Item.</param>
        public void Append(PByte item)
        {
            // Must run before the write, because it grows the array when _size has reached _cap.
            EnsureAppend();
            _items[_size++] = item;
        }
        public unsafe void Append(PByte item, int count)
        {
            // Zero items are routed to AppendBlank, which clears slots through P.Clean instead of
            // filling them.
            if (item == PByte.Zero)
            {
                AppendBlank(count);
                return;
            }
            // A count of 0 falls through every branch and does nothing.
            if (count >= 2)
            {
                EnsureAppend(count);
                fixed (PByte* pDest = _items) P.Fill(pDest + _size, count, item);
                _size += count;
                return;
            }
            if (count == 1)
            {
                Append(item);
                return;
            }
            if (count < 0)
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
        }
        public void AppendBlank()
        {
            EnsureAppend();
            _items[_size++] = PByte.Zero;
        }
        /// <summary>
        /// Same count handling as the repeat Append: 0 does nothing, 1 delegates and a negative
        /// count throws.
        /// </summary>
        public unsafe void AppendBlank(int count)
        {
            if (count >= 2)
            {
                EnsureAppend(count);
                fixed (PByte* pDest = _items) P.Clean(pDest + _size, count);
                _size += count;
                return;
            }
            if (count == 1)
            {
                AppendBlank();
                return;
            }
            if (count < 0)
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
        }
        /// <summary>
        /// The array overloads pin their source and forward to the pointer overload; an empty
        /// source is skipped, so it is never pinned.
        /// </summary>
        public unsafe void Append(PByte[] arr)
        {
            int tam = arr.Length;
            if (tam != 0)
                fixed (PByte* pSrc = arr) Append(pSrc, tam);
        }
        public unsafe void Append(PByte[] arr, int count)
        {
            if (arr.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0)
                fixed (PByte* pSrc = arr) Append(pSrc, count);
        }
        /// <summary>
        /// A negative count can pass this check when arrIndex + count stays within arr; it is then
        /// rejected by the pointer overload.
        /// </summary>
        public unsafe void Append(PByte[] arr, int arrIndex, int count)
        {
            if (arrIndex < 0 || arr.Length < arrIndex + count)
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (PByte* pSrc = arr) Append(pSrc + arrIndex, count);
        }
        /// <summary>
        /// The caller must supply count readable items at arr. Space is ensured before the copy, so
        /// the destination offset _size is always inside the new array.
        /// </summary>
        public unsafe void Append(PByte* arr, int count)
        {
            if (count >= 2)
            {
                EnsureAppend(count);
                fixed (PByte* pDest = _items) P.Copy(arr, pDest + _size, count);
                _size += count;
                return;
            }
            if (count == 1)
            {
                Append(*arr);
                return;
            }
            if (count < 0)
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
        }
        #endregion

        #region Instance: Compacting
        /// <summary>
        /// Only the length is reset. The buffer and its old values remain, and they are exposed
        /// again if Length is raised.
        /// </summary>
        public void Clear()
        {   //Clear all. pero no la reservación, nada mas memoria bajo la lista física
            _size = 0;
        }
        /// <summary>
        /// Drops the buffer, leaving the same state as the parameterless constructor apart from the
        /// AppendExact flag.
        /// </summary>
        public void ClearCompact()
        {   //Full Clear. Pierde la reservación.
            _size = 0;
            _cap = 0;
            _items = null;
        }
        /// <summary>
        /// Trims capacity down to Length; an empty list ends with a null array and capacity 0.
        /// </summary>
        public unsafe void Compact()
        {
            if (_size != _cap)
            {
                if (_size != 0)
                {
                    PByte[] arr = new PByte[_size];
                    fixed (PByte* pSrc = _items, pDest = arr) P.Copy(pSrc, pDest, _size);
                    _items = arr;
                }
                else
                {
                    _items = null;
                }
                _cap = _size;
            }
        }
        #endregion

        #region Instance: Copy to array..
        /// <summary>
        /// Nothing checks the destination here: the caller must provide room for Length items at
        /// arr.
        /// </summary>
        public unsafe void CopyTo(PByte* arr)
        {
            //Copia la lista física
            if (_size != 0)
                fixed (PByte* pSrc = _items) P.Move(pSrc, arr, _size);
        }
        /// <summary>
        /// Copies the items from startIndex to the end. startIndex equal to Length is valid and
        /// copies nothing.
        /// </summary>
        public unsafe void CopyTo(PByte* arr, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (_size != startIndex)
                fixed (PByte* pSrc = _items) P.Move(pSrc + startIndex, arr, _size - startIndex);
        }
        /// <summary>
        /// Copies count items from startIndex; the destination must hold count items, which nothing
        /// here checks.
        /// </summary>
        public unsafe void CopyTo(PByte* arr, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (_size != startIndex)
                fixed (PByte* pSrc = _items) P.Move(pSrc + startIndex, arr, count);
        }
        /// <summary>
        /// Throws only when there is something to copy and the destination is too short, so an
        /// empty list accepts any array.
        /// </summary>
        public unsafe void CopyTo(PByte[] arr)
        {
            if (_size != 0)
            {
                if (arr.Length < _size)
                    throw new ArgumentOutOfRangeException("arr", arr.Length, Errors.ARRAY_SMALL_DEST);
                fixed (PByte* pSrc = _items, pDest = arr)
                    P.Copy(pSrc, pDest, _size);
            }
        }
        public unsafe void CopyTo(PByte[] arr, int startIndex)
        {
            // Computed before validation; it is only used after the checks confirm 0 <= startIndex
            // <= Length.
            int items = _size - startIndex;
            if (startIndex > _size || startIndex < 0 || items > arr.Length)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (items != 0)
                fixed (PByte* pSrc = _items, pDest = arr) P.Copy(pSrc + startIndex, pDest, items);
        }
        public unsafe void CopyTo(PByte[] arr, int startIndex, int count)
        {
            // The destination must hold count items, which are written from its index 0.
            if (startIndex > _size || startIndex < 0 || count < 0 || count > arr.Length || startIndex + count > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (PByte* pSrc = _items, pDest = arr) P.Copy(pSrc + startIndex, pDest, count);
        }
        #endregion

        #region Instance: Capacity-Reserve
        /// <summary>
        /// Grows only when the array is full, and the new size comes from newMinCap(1).
        /// </summary>
        public void EnsureAppend()
        {
            if (_size == _cap)
                setCapacity(newMinCap(1));
        }
        /// <summary>
        /// Grows only when the total would exceed capacity. For example, _size 6, _cap 8 and items
        /// 3 give 9 &gt; 8, so it calls newMinCap(3).
        /// </summary>
        public void EnsureAppend(int items)
        {
            if (items + _size > _cap)
                setCapacity(newMinCap(items));
        }
        #endregion

        #region Instance: Get array-copy
        public PByte[] GetCopy()
        {
            return ArrayCopy;
        }
        /// <summary>
        /// Returns a new array with the first count items; count 0 gives an empty array.
        /// </summary>
        public unsafe PByte[] GetCopy(int count)
        {
            if (_size < count || count < 0)
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            PByte[] arr = new PByte[count];
            if (count != 0)
                fixed (PByte* pSrc = _items, pDest = arr) P.Copy(pSrc, pDest, count);
            return arr;
        }
        /// <summary>
        /// For example, Length 10, startIndex 7 and count 4 fail because 10 - 7 &lt; 4.
        /// </summary>
        public unsafe PByte[] GetCopy(int startIndex, int count)
        {
            if (_size - startIndex < count || count < 0 || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            PByte[] arr = new PByte[count];
            if (count != 0)
                fixed (PByte* pSrc = _items, pDest = arr) P.Copy(pSrc + startIndex, pDest, count);
            return arr;
        }
        #endregion

        #region Instance: RemoveRange
        /// <summary>
        /// Removing a range that ends at Length only shortens the list; otherwise P.Cut gets the
        /// current length, start and count before _size is reduced.
        /// </summary>
        public unsafe void RemoveRange(int startIndex, int count)
        {
            if (count >= 2)
            {
                int max = startIndex + count;
                if (startIndex < 0 || max > _size)
                    throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                if (max == _size)
                {
                    _size = startIndex;
                    return;
                }
                fixed (PByte* pItem = _items) P.Cut(pItem, _size, startIndex, count, false);
                _size -= count;
                return;
            }
            // A count of 0 does nothing and leaves startIndex unchecked.
            if (count == 1)
            {
                RemoveAt(startIndex);
                return;
            }
            if (count < 0)
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        #endregion

        #region Instance: Insert(Range);
        //Create & Push n items.
        public void Insert(int index, PByte item)
        {
            // Reserve opens a one-slot gap at index and raises Length, so the write below lands in
            // a valid slot.
            Reserve(index);
            _items[index] = item;
        }
        /// <summary>
        /// Reserve is a no-op for count 0, but Set still validates startIndex against the length.
        /// </summary>
        public void Insert(int startIndex, PByte item, int count)
        {
            Reserve(startIndex, count);
            Set(startIndex, item, count);
        }
        public void InsertBlank(int index)
        {
            Reserve(index);
            _items[index] = PByte.Zero;
        }
        public void InsertBlank(int startIndex, int count)
        {
            Reserve(startIndex, count);
            SetBlank(startIndex, count);
        }
        /// <summary>
        /// Forwards to the pointer Insert, which reserves the gap and then copies the source into
        /// it.
        /// </summary>
        public unsafe void Insert(int startIndex, PByte[] arr)
        {
            int tam = arr.Length;
            if (tam != 0)
                fixed (PByte* pSrc = arr) Insert(startIndex, pSrc, tam);
        }
        public unsafe void Insert(int startIndex, PByte[] arr, int count)
        {
            if (arr.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0)
                fixed (PByte* pSrc = arr) Insert(startIndex, pSrc, count);
        }
        public unsafe void Insert(int startIndex, PByte[] arr, int arrIndex, int count)
        {
            if (arrIndex < 0 || arr.Length < arrIndex + count)
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (PByte* pSrc = arr) Insert(startIndex, pSrc + arrIndex, count);
        }
        public unsafe void Insert(int startIndex, PByte* arr, int count)
        {
            Reserve(startIndex, count);
            Set(startIndex, arr, count);
        }
        #endregion

        #region Instance: Remove(Range);
        /// <summary>
        /// _size is decremented first, so the copy length _size - index is the number of items
        /// after the removed one. For example, Length 5 and index 1 copy 3 items from index 2 down
        /// to index 1.
        /// </summary>
        public unsafe void RemoveAt(int index)
        {
            if (index < _size && index >= 0)
            {
                if ((_size -= 1) != index)
                    fixed (PByte* pItem = _items)
                        P.Copy(pItem + index + 1, pItem + index, _size - index);
                return;
            }
            throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        /// <summary>
        /// Truncates at startIndex; Length itself is accepted and changes nothing.
        /// </summary>
        public void RemoveRange(int startIndex)
        {
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _size = startIndex;
        }
        #endregion

        #region Instance: ReplaceRange
        /// <summary>
        /// Replaces everything from startIndex to the end; an empty replacement just truncates
        /// there.
        /// </summary>
        public unsafe void ReplaceRange(int startIndex, PByte[] r)
        {
            int tam = r.Length;
            if (tam == 0)
                RemoveRange(startIndex);
            else
                fixed (PByte* pr = r) ReplaceRange(startIndex, pr, tam);
        }
        /// <summary>
        /// An empty replacement removes the count items instead.
        /// </summary>
        public unsafe void ReplaceRange(int startIndex, int count, PByte[] r)
        {
            int tam = r.Length;
            if (tam == 0)
                RemoveRange(startIndex, count);
            else
                fixed (PByte* pr = r) ReplaceRange(startIndex, count, pr, tam);
        }
        /// <summary>
        /// Truncating first and then appending means the tail after startIndex is dropped, not
        /// shifted.
        /// </summary>
        public unsafe void ReplaceRange(int startIndex, PByte* pr, int lr)
        {
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _size = startIndex;
            Append(pr, lr);
        }
        /// <summary>
        /// When the replacement is longer, only the difference is reserved after the replaced span,
        /// and then all lr items are written. For example, count 2, lr 5 and start 3 reserve 3
        /// slots at 5, then write 5 items at 3.
        /// </summary>
        public unsafe void ReplaceRange(int startIndex, int count, PByte* pr, int lr)
        {
            if (count < lr)
            {
                if (count < 1)
                {
                    // With nothing to replace this is a plain insert.
                    if (count == 0)
                        Insert(startIndex, pr, lr);
                    else
                        throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                    return;
                }
                Reserve(startIndex + count, lr - count);
                Set(startIndex, pr, lr);
            }
            else
            {
                // When the replacement is the same length or shorter, it is written over the span
                // first, and any leftover old items after it are removed.
                Set(startIndex, pr, lr);
                if (count > lr)
                    RemoveRange(startIndex + lr, count - lr);
            }
        }
        #endregion

        #region Instance: Reverse
        /// <summary>
        /// Lists of 0 or 1 items are left untouched.
        /// </summary>
        public unsafe void Reverse()
        {
            if (_size > 1)
                fixed (PByte* pItem = _items) Sort.Reverse(pItem, _size);
        }
        /// <summary>
        /// The range is checked even when count is too small to need any work.
        /// </summary>
        public unsafe void Reverse(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || startIndex + count > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1)
                fixed (PByte* pItem = _items) Sort.Reverse(pItem + startIndex, count);
        }
        #endregion

        #region Instance: Reserve/Get/Set
        /// <summary>
        /// Opens one slot at index and raises Length by one; the slot keeps a stale value until the
        /// caller writes it. For example, a full list of 4 with index 1 copies item 0, moves items
        /// 1 to 3 to slots 2 to 4, and ends with length 5.
        /// </summary>
        public unsafe void Reserve(int index)
        {
            if (index > _size || index < 0)
                throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Reserving at the end is just an append of space, which grows when needed.
            if (index == _size)
            {
                EnsureAppend();
            }
            else
            {
                if (_size == _cap)
                {   //Libera bloque y mueve segmentos..
                    // When full, it copies into a new array with the gap already in place instead
                    // of growing first and then shifting.
                    PByte[] arr = newArraySum(1);
                    fixed (PByte* pDest = arr, pSrc = _items)
                    {
                        if (index != 0)
                            P.Copy(pSrc, pDest, index);
                        P.Copy(pSrc + index, pDest + (index + 1), _size - index);
                    }
                    _items = arr;
                }
                else
                {   //Mueve segmento..
                    fixed (PByte* pDest = _items)
                        P.Move(pDest + index, pDest + (index + 1), _size - index);
                }
            }
            _size += 1;
        }
        /// <summary>
        /// Opens count slots at startIndex and raises Length by count; a count of 0 returns at once
        /// without checking startIndex.
        /// </summary>
        public unsafe void Reserve(int startIndex, int count)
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
                // At the end no items move, so only capacity is ensured.
                if (startIndex == _size)
                {
                    EnsureAppend(count);
                    _size += count;
                    return;
                }
                if (startIndex > _size)
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.SUPERIOR_ARRAY);
                // The new length is computed before any change; if it exceeds capacity, the prefix
                // and suffix are copied around the gap into the array from newArraySum.
                int tam = _size + count;
                if (tam > _cap)
                {   //Libera bloque y mueve segmentos..
                    PByte[] arr = newArraySum(count);
                    fixed (PByte* pSrc = _items, pDest = arr)
                    {
                        if (startIndex != 0)
                            P.Copy(pSrc, pDest, startIndex);
                        P.Copy(pSrc + startIndex, pDest + startIndex + count, _size - startIndex);
                    }
                    _items = arr;
                }
                else
                    fixed (PByte* pItem = _items)
                        P.Move(pItem + startIndex, pItem + startIndex + count, _size - startIndex);
                _size = tam;
            }
        }
        /// <summary>
        /// Goes through the indexer, so the index must be below Length.
        /// </summary>
        public void Set(int index, PByte item)
        {
            this[index] = item;
        }
        /// <summary>
        /// A count of 1 uses the indexer check; other counts must lie fully within Length, and 0 is
        /// accepted as a no-op.
        /// </summary>
        public unsafe void Set(int startIndex, PByte item, int count)
        {
            if (count == 1)
                this[startIndex] = item;
            else if (startIndex >= 0 && count >= 0 && (startIndex + count <= _size))
            {
                if (count != 0)
                    fixed (PByte* pDest = _items) P.Fill(pDest + startIndex, count, item);
            }
            else
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        public void SetBlank(int index)
        {
            this[index] = PByte.Zero;
        }
        /// <summary>
        /// Same range rules as the fill overload of Set, but the slots are cleared through P.Clean.
        /// </summary>
        public unsafe void SetBlank(int startIndex, int count)
        {
            if (count == 1)
                this[startIndex] = PByte.Zero;
            else if (startIndex >= 0 && count >= 0 && (startIndex + count <= _size))
            {
                if (count != 0)
                    fixed (PByte* pDest = _items) P.Clean(pDest + startIndex, count);
            }
            else
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        #endregion

        #region Instance: Resize
        /// <summary>
        /// Sets Length to count. It grows the buffer when count exceeds capacity, either to exactly
        /// count slots or by the newMinCap tiers. When growing within capacity, it clears the new
        /// slots only if clean is set.
        /// </summary>
        public unsafe void SetLength(int count, bool exact, bool clean)
        {
            if (count <= _cap)
            {
                if (count <= _size)
                {
                    // Shrinking just lowers the length; only a negative count is rejected.
                    if (count < 0)
                        throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                }
                else if (clean)
                    fixed (PByte* pItem = _items) P.Clean(pItem + _size, count - _size);
            }
            else
            {
                PByte[] arr;
                // An exact growth sets _cap itself; the other branch has _cap set inside
                // newArraySum.
                if (exact)
                {
                    arr = new PByte[count];
                    _cap = count;
                }
                else
                    arr = newArraySum(count - _size);
                if (_size != 0)
                    fixed (PByte* pSrc = _items, pDest = arr)
                        P.Copy(pSrc, pDest, _size);
                _items = arr;
            }
            _size = count;
        }
        /// <summary>
        /// Exposes every allocated slot as content, clearing the ones past the old length only when
        /// clean is set.
        /// </summary>
        public unsafe void SetLengthToCapacity(bool clean)
        {
            if (_size != _cap)
            {
                if (clean)
                    fixed (PByte* pItem = _items) P.Clean(pItem + _size, _cap - _size);
                _size = _cap;
            }
        }
        #endregion

        #region Instance: Set(Range)
        /// <summary>
        /// These array overloads overwrite existing items and never grow the list; they pin the
        /// source and forward to the pointer overload.
        /// </summary>
        public unsafe void Set(int startIndex, PByte[] arr)
        {
            int tam = arr.Length;
            if (tam != 0)
                fixed (PByte* pSrc = arr) Set(startIndex, pSrc, tam);
        }
        public unsafe void Set(int startIndex, PByte[] arr, int count)
        {
            if (arr.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0)
                fixed (PByte* pSrc = arr) Set(startIndex, pSrc, count);
        }
        public unsafe void Set(int startIndex, PByte[] arr, int arrIndex, int count)
        {
            if (arrIndex < 0 || arr.Length < arrIndex + count)
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (PByte* pSrc = arr) Set(startIndex, pSrc + arrIndex, count);
        }
        /// <summary>
        /// Overwrites count existing items from startIndex; the whole range must already lie within
        /// Length.
        /// </summary>
        public unsafe void Set(int startIndex, PByte* arr, int count)
        {
            if (count == 1)
                this[startIndex] = *arr;
            else if (startIndex >= 0 && count >= 0 && (startIndex + count <= _size))
            {
                if (count != 0)
                    fixed (PByte* pDest = _items) P.Copy(arr, pDest + startIndex, count);
            }
            else
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        #endregion

        #region Instance: Sort
        /// <summary>
        /// Sorting covers only the first Length items, never the spare slots.
        /// </summary>
        public unsafe void SortAscending()
        {
            if (_size > 1)
                fixed (PByte* pItem = _items) Sort.Ascending(pItem, _size);
        }
        public unsafe void SortAscending(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || startIndex + count > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1)
                fixed (PByte* pItem = _items) Sort.Ascending(pItem + startIndex, count);
        }
        public unsafe void SortDescending()
        {
            if (_size > 1)
                fixed (PByte* pItem = _items) Sort.Descending(pItem, _size);
        }
        public unsafe void SortDescending(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || startIndex + count > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1)
                fixed (PByte* pItem = _items) Sort.Descending(pItem + startIndex, count);
        }
        /// <summary>
        /// Shuffles the first Length items through Sort.Randomize.
        /// </summary>
        public unsafe void SortRandom()
        {
            if (_size > 1)
                fixed (PByte* pItem = _items) Sort.Randomize(pItem, _size);
        }
        public unsafe void SortRandom(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || startIndex + count > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1)
                fixed (PByte* pItem = _items) Sort.Randomize(pItem + startIndex, count);
        }
        #endregion

        #region Instance: Other method..
        /// <summary>
        /// Returns -1 at once for an empty list; otherwise it returns C.BinarySearch's result,
        /// moved back when first is set.
        /// </summary>
        public unsafe int BinarySearch(PByte item, bool first)
        {
            if (_size == 0)
                return -1;
            fixed (PByte* pItem = _items)
            {
                int val = C.BinarySearch(pItem, _size, item);
                // With first, it walks left over equal neighbours. For example, with [1,3,3,3,5],
                // if the search returns 2 for 3, the loop steps to 1, finds item 0 is 1, and
                // returns 1.
                if (first && val > 0 && pItem[val - 1] == item)
                    do
                    {
                        val -= 1;
                        // Stops at index 0 so that pItem[val - 1] is never read before the start.
                        if (val == 0) break;
                    }
                    while (pItem[val - 1] == item);
                return val;
            }
        }
        #endregion
    }
}
