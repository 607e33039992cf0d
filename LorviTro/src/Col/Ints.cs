/*
 * Keeps a growable list of 32-bit integers in the array _items, where only the first _size slots
 * count as contents and _cap mirrors the allocated length. Growth goes through EnsureAppend,
 * Reserve, SetLength and the capacity setters, which take a new capacity from newMinCap or round
 * and copy the live items into a fresh array, so any call that can grow may replace _items. Most
 * operations pin the array with fixed and pass raw pointers to the Mem.General, Mem.Sort, Comp and
 * Serializer helpers. The array, byte and stream overloads convert their arguments and end in the
 * int-pointer overloads. Most bounds are checked against _size rather than _cap, so slots past the
 * length are reached only through the length and capacity members.
 */
using LorviTro.Arr;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Uti;
using System;
using System.IO;

namespace LorviTro.Col
{
    /// <summary>
    /// Collection of signed 32 bit numbers. Supported save, load, serialize and deserialize. Supported methods with pointer for internal memory and external memory (System.IO.Stream).
    /// </summary>
    /// <remarks>
    /// This class is equivalent to <c>List&lt;int&gt;</c>, and uses a expansion formula more efficient for <c>ints</c>.<br />
    /// This is for memory heap saver (for el GarbageCollector)
    /// </remarks>
    public sealed partial class Ints
    {
        /// <summary>
        /// Initial capacity of collections.
        /// </summary>
        public const int DefaultCapacity = 4;
        
        /// <summary>
        /// Extra items added when the capacity is calculated.
        /// </summary>
        private const int sumCap = 2;
        
        /// <summary>
        /// Number of live items at the front of _items, kept within 0.._cap by the checked setters;
        /// the append, insert and remove paths adjust it after moving data. Slots from _size up to
        /// _cap hold leftovers of earlier contents, or zeros when the array is freshly allocated.
        /// </summary>
        private int _size;
        
        /// <summary>
        /// Allocated slot count. The constructors and reallocating helpers keep it equal to the
        /// length of _items, or 0 while _items is null, and growth decisions compare _size plus the
        /// wanted items against it instead of reading _items.Length.
        /// </summary>
        private int _cap;
        
        /// <summary>
        /// Collection flag bites.
        /// </summary>
        private uint _flags;
        
        /// <summary>
        /// Reference to the internal array.
        /// </summary>
        private int[] _items;
        
        /// <summary>
        /// The collection is initialized empty.
        /// </summary>
        public Ints() {}
        
        /// <summary>
        /// The collection has a initial capacity without the Array has values.
        /// </summary>
        /// <param name="cap">Initial capacity.</param>
        public Ints(int cap)
        {
            // A cap of 0 leaves _items null and _cap 0, so the first append allocates through
            // EnsureAppend, where newMinCap yields a capacity of 2 for a single item when
            // AppendExact is off.
            if (cap != 0)
            {
                this._items = new int[cap];
                this._cap = cap;
            }
        }
        
        /// <summary>
        /// Initial collection setting the flag to <c>AppendExact</c>.
        /// </summary>
        /// <param name="appendExact">If true, the collection is <c>appendExact</c>.</param>
        public Ints(bool appendExact)
        {
            // Sets bit 8 of _flags, the bit the AppendExact property reads and writes. Nothing is
            // allocated here, so the first growth decides the capacity, using round(_size + sum)
            // because the flag is on.
            if (appendExact) this._flags = 0x100;
        }
        
        /// <summary>
        /// Initial collection with specific capacity and setting the flag to <c>AppendExact</c>.
        /// </summary>
        /// <param name="appendExact">If true, the collection is <c>appendExact</c>.</param>
        /// <param name="cap">Initial capacity.</param>
        public Ints(bool appendExact, int cap) : this(cap)
        {
            // The chained cap constructor runs first and allocates. This assignment then replaces
            // _flags as a whole, which loses nothing because that constructor sets no flag bits.
            if (appendExact) this._flags = 0x100;
        }
        
        /// <summary>
        /// Initial collection with specific capacity and the length with internal reference to initial array.
        /// </summary>
        /// <param name="cap">Initial capacity.</param>
        /// <param name="count">Internal count.</param>
        public Ints(int cap, int count)
        {
            // Rejects a count outside 0..cap, so cap 10 with count 11 throws. When both are 0
            // nothing is allocated and the collection starts empty.
            if (count < 0 || count > cap) throw new ArgumentOutOfRangeException("cap,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (cap != 0)
            {
                this._items = new int[cap];
                // The count becomes the length at once, so the first count items read as zeros
                // from the fresh array, as if zeros had been appended.
                this._size = count;
                this._cap = cap;
            }
        }
        
        /// <summary>
        /// Initial collection with specific capacity and the filled of the initial array with <c>capaciti</c> items.
        /// </summary>
        /// <param name="cap">Initial capacity.</param>
        /// <param name="countCap">If true, the count of the initial array is equal to the array capacity.</param>
        public Ints(int cap, bool countCap)
        {
            if (cap != 0)
            {
                this._items = new int[cap];
                this._cap = cap;
                // With countCap the whole fresh array counts as contents: Ints(8, true) gives
                // eight zero items in a full array, so the next append reallocates.
                if (countCap) this._size = cap;
            }
        }
        
        /// <summary>
        /// Initial collection with specific array, and if <c>asRef</c> is true, with internal reference to array.
        /// </summary>
        /// <param name="arr">Initial and optional internal array.</param>
        /// <param name="asRef">If true, the array is used as internal reference.</param>
        public Ints(int[] arr, bool asRef) : this(arr, asRef, arr == null ? 0 : arr.Length) { }
        
        /// <summary>
        /// Initial collection from a specific array and a specific length, and if <c>asRef</c> is true, with internal reference to array.
        /// </summary>
        /// <param name="arr">Initial and optional internal array.</param>
        /// <param name="asRef">If true, the array is used as internal reference.</param>
        /// <param name="iLength">Initial and optional array length.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// If <c>length less than 0, length greater then arr length</c>
        /// </exception>
        public Ints(int[] arr, bool asRef, int iLength)
        {
            // Three outcomes. iLength 0 gives an empty list, which adopts arr as spare storage
            // when asRef is set. A positive iLength either adopts arr, if it is long enough, or
            // copies the first iLength items. Anything else reaches the throw at the end,
            // including a negative length or a null arr with a positive length.
            if (iLength < 1)
            {
                if (iLength == 0)
                {
                    if (asRef && arr != null)
                    {
                        // arr is shared, not copied. Writes through this list and through the
                        // caller's array see each other until a growth replaces _items.
                        this._items = arr;
                        this._cap = arr.Length;
                    }
                    return;
                }
            }
            else if (arr != null)
            {
                if (asRef)
                {
                    // _cap is assigned before the fit test. If iLength exceeds arr.Length the
                    // constructor throws, so the half-set fields are never observed.
                    this._cap = arr.Length;
                    if (iLength <= this._cap)
                    {
                        this._items = arr;
                        this._size = iLength;
                        return;
                    }
                }
                else
                {
                    // The copy's capacity comes from Calc.MultMajor applied to iLength plus
                    // sumCap, with step 4 and flag false; for iLength 10 the first argument is 12.
                    // ArrGeneral.Clone then copies iLength items from index 0 into an array of
                    // that capacity.
                    this._cap = Calc.MultMajor(iLength + Ints.sumCap, 4, false);
                    this._size = iLength;
                    this._items = ArrGeneral.Clone<int>(arr, 0, iLength, 0, this._cap);
                    return;
                }
            }
            // Reached for a negative iLength, for a positive iLength with a null arr, and for an
            // adopted arr shorter than iLength.
            throw new ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        
        /// <summary>
        /// Initial collection from a specific array.
        /// </summary>
        /// <param name="arr">Initial array.</param>
        public Ints(int[] arr) : this(arr, 0, arr == null ? 0 : arr.Length, Ints.sumCap) { }
        
        /// <summary>
        /// Initial collection from a specific array and a specific length.
        /// </summary>
        /// <param name="arr">Initial optional array.</param>
        /// <param name="count">Initial optional array count.</param>
        public Ints(int[] arr, int count) : this(arr, 0, count, Ints.sumCap) { }
        
        /// <summary>
        /// Initial collection from a specific array, startIndex and count.
        /// </summary>
        /// <param name="arr">Initial optional array.</param>
        /// <param name="arrIndex">Initial optional array index.</param>
        /// <param name="count">Initial optional array count.</param>
        public Ints(int[] arr, int arrIndex, int count) : this(arr, arrIndex, count, Ints.sumCap) { }
        
        /// <summary>
        /// Initial collection from a specific array, startIndex and count, and specific capacity increment.
        /// </summary>
        /// <param name="arr">Initial optional array.</param>
        /// <param name="arrIndex">Initial optional array index.</param>
        /// <param name="count">Initial optional array count.</param>
        /// <param name="extraCap">Initial capacity expansion or collection growth.</param>
        public unsafe Ints(int[] arr, int arrIndex, int count, int extraCap)
        {
            // Count 0 with arrIndex 0 builds an empty list, preallocated from extraCap when
            // extraCap is positive. The copying path needs arrIndex..arrIndex+count to lie inside
            // arr. Every other combination throws, such as count 0 with a non-zero arrIndex or a
            // negative count.
            if (count < 1)
            {
                if (count == 0 && arrIndex == 0) { if (extraCap > 0) { this._cap = Calc.AddIfOdd(extraCap); this._items = new int[this._cap]; } return; }
            }
            else if (arrIndex > -1 && arrIndex + count <= arr.Length)
            {
                // Capacity is Calc.AddIfOdd of extraCap + count. The single-array constructors
                // pass sumCap as extraCap, so 5 items start from AddIfOdd(7); the same assignment
                // also sets _cap.
                this._items = new int[this._cap = Calc.AddIfOdd(extraCap + count)];
                // Both arrays are pinned so that the count items starting at arrIndex can be
                // copied with raw pointers into the front of the new array.
                fixed (int* p = arr, pp = this._items)
                    Mem.General.Copy(p + arrIndex, pp, count);
                this._size = count;
                return;
            }
            throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        
        /// <summary>
        /// Capacity growth and calculation if <c>minItems</c> collection items want to be appended.
        /// </summary>
        /// <param name="minItems">To calculate minimum optimal capacity.</param>
        /// <returns>The real calculated capacity with optimal memory usage.</returns>
        private int round(int minItems)
        {
            // All capacity requests except the copying constructor's end here. minItems plus
            // sumCap and the step 4 go to Calc.MultMajor with its flag true, so round(20) passes
            // 22; the copying constructor calls the same helper with flag false.
            return Calc.MultMajor(minItems + Ints.sumCap, 4, true);
        }
        
        /// <summary>
        /// Capacity growth depend of collection length.
        /// </summary>
        /// <param name="sum">To calculate minimum optimal growth capacity.</param>
        /// <returns>The real calculated capacity with optimal memory usage.</returns>
        private int newMinCap(int sum)
        {
            // sum is the number of items about to be added. With AppendExact the result is just
            // round(_size + sum). Otherwise the extra slack shrinks as the list grows: small lists
            // roughly double and large ones add only a fraction of their size.
            if (this.AppendExact) return this.round(this._size + sum);
            // Single-item growth goes by length band. Length 0 gives 2, without rounding. Up to
            // 4096 items the length doubles, so 100 asks round(200). Up to 131072 it adds a half,
            // so 10000 asks round(15000). Up to 1048576 it adds a quarter, up to 8388608 an
            // eighth, and beyond that a sixteenth.
            if (sum == 1)
            {
                if (this._size == 0) return 2;
                if (this._size <= 4 << 10) return this.round(this._size << 1);
                if (this._size <= 128 << 10) return this.round(this._size + (this._size >> 1));
                if (this._size <= 1024 << 10) return this.round(this._size + (this._size >> 2));
                if (this._size <= 8192 << 10) return this.round(this._size + (this._size >> 3));
                return this.round(this._size + (this._size >> 4));
            }
            else
            {
                // An empty list sizes from the batch alone: 3 items ask round(7), 100 items
                // round(200) and 1000 items round(1500). The added fraction shrinks from doubling
                // to a sixteenth as the batch passes 128, 4096, 131072 and 1048576.
                if (this._size == 0)
                {
                    if (sum <= 4) return this.round(sum + 4);
                    if (sum <= 128) return this.round(sum << 1);
                    if (sum <= 4 << 10) return this.round(sum + (sum >> 1));
                    if (sum <= 128 << 10) return this.round(sum + (sum >> 2));
                    if (sum <= 1024 << 10) return this.round(sum + (sum >> 3));
                    return this.round(sum + (sum >> 4));
                }
                else if (sum <= 4 || this._size > sum)
                {
                    // Small batches (at most 4) and batches smaller than the current length grow
                    // from the length. A list of 10 adding 3 asks round(20), and a list of 3
                    // adding 4 asks round(3 + 1 + 4) = round(8). Longer lists add a quarter, an
                    // eighth, a sixteenth or a thirty-second of the length, plus the batch.
                    if (this._size <= 4 << 10) return this._size > sum ? this.round(this._size << 1) : this.round(this._size + (this._size >> 1) + sum);
                    if (this._size <= 128 << 10) return this.round(this._size + (this._size >> 2) + sum);
                    if (this._size <= 1024 << 10) return this.round(this._size + (this._size >> 3) + sum);
                    if (this._size <= 8192 << 10) return this.round(this._size + (this._size >> 4) + sum);
                    return this.round(this._size + (this._size >> 5) + sum);
                }
                // Remaining case: a batch larger than 4 and at least the current length. The batch
                // already dominates, so only a small fraction of the length is added; a list of 10
                // adding 50 asks round(10 + 1 + 50) = round(61). Past 1048576 items no slack
                // beyond the batch is added.
                if (this._size <= 4 << 10) return this.round(this._size + (this._size >> 3) + sum);
                if (this._size <= 128 << 10) return this.round(this._size + (this._size >> 4) + sum);
                if (this._size <= 1024 << 10) return this.round(this._size + (this._size >> 5) + sum);
                return this.round(this._size + sum);
            }
        }
        
        /// <summary>
        /// New internal array with a calculated capacity.
        /// </summary>
        /// <param name="minItems">To calculate minimum optimal capacity.</param>
        /// <returns>New array.</returns>
        private int[] newArrayMin(int minItems)
        {
            // Stores the computed capacity in _cap as a side effect, so the caller must install
            // the returned array in _items right away to keep the two in step.
            return new int[this._cap = this.round(minItems)];
        }
        
        /// <summary>
        /// New internal array with a calculated growth capacity.
        /// </summary>
        /// <param name="sumItems">To calculate minimum optimal capacity.</param>
        /// <returns>New array.</returns>
        private int[] newArraySum(int sumItems)
        {
            // Stores newMinCap(sumItems) in _cap and returns an empty array. Unlike setCapacity
            // this does not copy, so Reserve and SetLength copy the live items into it themselves.
            return new int[this._cap = this.newMinCap(sumItems)];
        }
        
        /// <summary>
        /// Internal array move to another array.
        /// </summary>
        /// <param name="items">New capacity.</param>
        private unsafe void setCapacity(int items)
        {
            // Copies only the first _size items, so slots past the length are zero in the new
            // array. Callers pass a capacity of at least _size.
            int[] arr = new int[items];
            if (this._size != 0) fixed (int* a = this._items, b = arr) Mem.General.Copy(a, b, this._size);
            this._items = arr;
            this._cap = items;
        }
        
        /// <summary>
        /// Collection is appendExact; the capacity grows only by the appended items.
        /// </summary>
        public bool AppendExact
        {
            // AppendExact lives in bit 8 of _flags, and the setter changes only that bit.
            get { return (this._flags & 0x100) != 0; }
            set { if (value) this._flags |= 1u << 8; else this._flags &= ~(1u << 8); }
        }
        
        /// <summary>
        /// Internal representative array.
        /// </summary>
        public int[] Array
        {
            get
            {
                // Returns the live backing array itself, including unused slots past Length. It is
                // null for a list that never allocated, and the reference goes stale once a growth
                // or Compact replaces _items.
                return this._items;
            }
            set
            {
                // Adopts value without copying and treats all of it as contents, so Length and
                // Capacity both become value.Length. A null value empties the list.
                this._cap = value == null ? 0 : value.Length;
                this._size = this._cap;
                this._items = value;
            }
        }
        
        /// <summary>
        /// Internal representative compacted array.
        /// </summary>
        public int[] ArrayCompact
        {
            get
            {
                // Three cases. A list with nothing allocated gives ArrGeneral.ArrayEmptyInt. A
                // full array is returned by reference, not copied. Otherwise exactly Length items
                // are cloned. _items keeps its spare capacity; only the result is compact.
                if (this._cap == 0) return ArrGeneral.ArrayEmptyInt;
                if (this._size == this._cap) return this._items;
                return ArrGeneral.Clone<int>(this._items, 0, this._size, 0, this._size);
            }
        }
        
        /// <summary>
        /// Internal representative copy of array.
        /// </summary>
        public unsafe int[] ArrayCopy
        {
            get
            {
                // A clone of the first Length items, or ArrGeneral.ArrayEmptyInt when the list is
                // empty. Spare capacity never appears in the result.
                return this._size != 0 ? ArrGeneral.Clone<int>(this._items, 0, this._size, 0, this._size) : ArrGeneral.ArrayEmptyInt;
            }
            set
            {
                // The setter copies value into the list's own storage. The length is set first,
                // and the backing array is replaced only when it is too small, with round(length +
                // sumCap); for 10 items that passes 14 to Calc.MultMajor. Old contents are not
                // carried over, because they are overwritten. A null value just sets the length to
                // 0.
                this._size = value == null ? 0 : value.Length;
                if (this._size != 0)
                {
                    if (this._cap < this._size) this._items = this.newArrayMin(this._size + Ints.sumCap);
                    fixed (int* p = value, pp = this._items) Mem.General.Copy(p, pp, this._size);
                }
            }
        }
        
        /// <summary>
        /// Capacity of collection.
        /// </summary>
        public int Capacity
        {
            get
            {
                return this._cap;
            }
            set
            {
                // Only grows: a value at or below the current capacity is ignored. A larger value
                // goes through round, so asking for 10 leads to Calc.MultMajor(12, 4, true) rather
                // than exactly 10 slots.
                if (value > this._cap) this.setCapacity(this.round(value));
            }
        }
        
        /// <summary>
        /// Length of collection. If is greater than collection the extra space have no initialize values(zero).
        /// </summary>
        public int Length
        {
            get
            {
                return this._size;
            }
            set
            {
                // The length can move anywhere in 0..Capacity without touching data. Raising it
                // exposes whatever the slots hold: zero in a fresh array, but old values after
                // Clear or removals.
                if (value > this._cap || value < 0) throw new ArgumentOutOfRangeException("value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                this._size = value;
            }
        }
        
        /// <summary>
        /// Get or set an item with index.
        /// </summary>
        /// <param name="index">start index.</param>
        /// <returns>item value in specific index.</returns>
        public int this[int index]
        {
            get
            {
                // Checks against Length, not Capacity, so allocated slots beyond the length cannot
                // be read through the indexer.
                if (this._size <= index) throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
                return this._items[index];
            }
            set
            {
                // Same length bound as the getter. Set, SetBlank and the single-item shortcuts of
                // the bulk setters all go through this indexer.
                if (index < this._size) this._items[index] = value;
                else throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
            }
        }
        
        /// <summary>
        /// Index optained from alloc with pointer.
        /// </summary>
        /// <param name="pointer">Data pointer.</param>
        /// <param name="allCapacity">Accept all pointer at capacity.</param>
        /// <returns>Index value.</returns>
        public unsafe int PointerIndex(void* pointer, bool allCapacity)
        {
            // Turns a pointer into the backing array back into an index: the byte distance from
            // the array start divided by 4, so a pointer 12 bytes in gives 3. An unallocated list
            // throws before any arithmetic.
            if (this._cap == 0) throw new InvalidOperationException(Errors.ARRAY_EMPTY);
            fixed (int* p = this._items)
            {
                // The distance is measured against a fresh pin of the current _items. A pointer
                // taken before a growth replaced the array gives a distance unrelated to this
                // array.
                long temp = ((byte*)pointer - (byte*)p) / 4;
                if (temp < 0) throw new InvalidOperationException(Errors.ARRAY_POINTER_ERROR);
                // Non-negative indexes below Length pass. Indexes from Length up to Capacity pass
                // only when allCapacity is true, and anything at or past Capacity fails.
                if (temp >= this._size && (temp >= this._cap || !allCapacity))
                    throw new InvalidOperationException(Errors.ARRAY_POINTER_ERROR);
                return (int)temp;
            }
        }
        
        /// <summary>
        /// Appends the item to collection.
        /// </summary>
        /// <param name="item">To append.</param>
        public void Append(int item)
        {
            // Grows only when the array is full, then writes at the old length; the post-increment
            // moves the length in the same step.
            this.EnsureAppend();
            this._items[this._size++] = item;
        }
        
        /// <summary>
        /// Appends N times one specific item to collection.
        /// </summary>
        /// <param name="item">To append.</param>
        /// <param name="count">Number of times.</param>
        public unsafe void Append(int item, int count)
        {
            // Zero values take the blank path, which clears instead of filling. Count 1 reuses the
            // single-item append, count 0 does nothing, and a negative count throws here or in
            // AppendBlank.
            if (item == 0)
            {
                this.AppendBlank(count);
            }
            else if (count > 1)
            {
                // EnsureAppend runs before pinning because it may replace _items; pinning first
                // would fill an array that is about to be discarded.
                this.EnsureAppend(count);
                // The fill starts at the old length and covers the count slots that EnsureAppend
                // just guaranteed. The length moves only after the data is written.
                fixed (int* p = this._items) Mem.General.Fill(p + this._size, count, item);
                this._size += count;
            }
            else if (count == 1)
            {
                this.Append(item);
            }
            else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
        }
        
        /// <summary>
        /// Appends a zero item.
        /// </summary>
        public void AppendBlank()
        {
            // Writes an explicit zero because the slot at the old length may still hold a value
            // left by Clear or a removal.
            this.EnsureAppend();
            this._items[this._size++] = 0;
        }
        
        /// <summary>
        /// Appends N times zero items to collection.
        /// </summary>
        /// <param name="count">Number of times.</param>
        public unsafe void AppendBlank(int count)
        {
            // More than one item grows first and then clears the new span with Mem.General.Clean,
            // because those slots may hold old values. Counts of 1, 0 and negative values go to
            // the branches below.
            if (count > 1)
            {
                this.EnsureAppend(count);
                fixed (int* p = this._items) Mem.General.Clean(p + this._size, count);
                this._size += count;
            }
            else if (count == 1) this.AppendBlank();
            else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
        }
        
        /// <summary>
        /// Appends the array to collection.
        /// </summary>
        /// <param name="arr">Array to add.</param>
        public unsafe void Append(int[] arr)
        {
            // Empty arrays skip pinning, since fixed on an empty array yields a null pointer.
            // Non-empty arrays go to the pointer overload.
            int count = arr.Length;
            if (count != 0) fixed (int* p = arr) this.Append(p, count);
        }
        
        /// <summary>
        /// Appends the array to collection.
        /// </summary>
        /// <param name="arr">Array to add.</param>
        /// <param name="count">Array length to add.</param>
        public unsafe void Append(int[] arr, int count)
        {
            // Only the upper bound is checked here. A negative count passes this test and is
            // rejected by the pointer overload.
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (int* p = arr) this.Append(p, count);
        }
        
        /// <summary>
        /// Appends the array to collection.
        /// </summary>
        /// <param name="arr">Array to add.</param>
        /// <param name="arrIndex">Start array index.</param>
        /// <param name="count">Array length to add.</param>
        public unsafe void Append(int[] arr, int arrIndex, int count)
        {
            // Checks that arrIndex..arrIndex+count lies inside arr, then offsets the pinned
            // pointer by arrIndex; arrIndex 2 with count 3 appends arr[2], arr[3] and arr[4].
            if (arrIndex < 0 || arr.Length < arrIndex + count) throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (int* p = arr) this.Append(p + arrIndex, count);
        }

        /// <summary>
        /// Appends the pointer array to collection.
        /// </summary>
        /// <param name="arr">Pointer to array to add.</param>
        /// <param name="count">Array length to add.</param>
        public unsafe void Append(int* arr, int count)
        {
            // The array and byte appends end in this overload. Several items grow once and are
            // block-copied after the old length; one item takes the scalar path; a negative count
            // throws. The source must hold count readable ints, which a raw pointer cannot prove.
            if (count > 1)
            {
                // Growth comes before pinning so that the pin covers the array that will hold the
                // data.
                this.EnsureAppend(count);
                fixed (int* p = this._items) Mem.General.Copy(arr, p + this._size, count);
                this._size += count;
            }
            else if (count == 1) this.Append(*arr);
            else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
        }
        
        /// <summary>
        /// Empties the collection.
        /// </summary>
        public void Clear()
        {
            // Keeps _items and the capacity, so old values stay in the slots and reappear if
            // Length is raised again without clearing.
            this._size = 0;
        }
        
        /// <summary>
        /// Clear all collection leaving null internal array.
        /// </summary>
        public void ClearCompact()
        {
            // Drops the array reference and zeroes both counters. The next append starts from a
            // fresh allocation, as in a new list.
            this._size = this._cap = 0;
            this._items = null;
        }
        
        /// <summary>
        /// Collection capacity is adjusted to collection count.
        /// </summary>
        public unsafe void Compact()
        {
            // Nothing happens when the array is exactly full. Otherwise a non-empty list moves to
            // an array of exactly Length items, and an empty one releases its array, leaving
            // _items null and capacity 0.
            if (this._size != this._cap)
            {
                if (this._size != 0)
                {
                    int[] arr = new int[this._size];
                    fixed (int* p = this._items, pp = arr) Mem.General.Copy(p, pp, this._size);
                    this._items = arr;
                }
                else
                {
                    this._items = null;
                }
                this._cap = this._size;
            }
        }
        
        /// <summary>
        /// Copies the complete collection to another array.
        /// </summary>
        /// <param name="arr">Array destine.</param>
        public unsafe void CopyTo(int* arr)
        {
            // Copies all live items to the destination with Mem.General.Move. The destination must
            // have room for Length ints, which cannot be checked through a raw pointer.
            if (this._size != 0) fixed (int* p = this._items) Mem.General.Move(p, arr, this._size);
        }
        
        /// <summary>
        /// Copies the collection, from the <c>startIndex</c>, to another array.
        /// </summary>
        /// <param name="arr">Array destine.</param>
        /// <param name="startIndex">Start index.</param>
        public unsafe void CopyTo(int* arr, int startIndex)
        {
            // startIndex equal to Length is allowed and copies nothing. Otherwise the tail from
            // startIndex, Length - startIndex items, goes to the start of the destination.
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (this._size != startIndex) fixed (int* p = this._items) Mem.General.Move(p + startIndex, arr, this._size - startIndex);
        }
        
        /// <summary>
        /// Copies the collection, from the <c>startIndex</c>, to another array.
        /// </summary>
        /// <param name="arr">Array destine.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">number of items.</param>
        public unsafe void CopyTo(int* arr, int startIndex, int count)
        {
            // The range must lie inside the live items. When startIndex equals Length the check
            // forces count to 0, so the copy is skipped.
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (this._size != startIndex) fixed (int* p = this._items) Mem.General.Move(p + startIndex, arr, count);
        }
        
        /// <summary>
        /// Copies the complete collection to another array.
        /// </summary>
        /// <param name="arr">Array destine.</param>
        public unsafe void CopyTo(int[] arr)
        {
            if (this._size != 0)
            {
                // The destination length is checked only when there is something to copy, so an
                // empty list copies nothing and checks no destination.
                if (arr.Length < this._size) throw new ArgumentOutOfRangeException("arr", arr.Length, Errors.ARRAY_SMALL_DEST);
                fixed (int* p = this._items, pa = arr) Mem.General.Copy(p, pa, this._size);
            }
        }
        
        /// <summary>
        /// Copies the collection, from the <c>startIndex</c>, to another array.
        /// </summary>
        /// <param name="arr">Array destine.</param>
        /// <param name="startIndex">Start index.</param>
        public unsafe void CopyTo(int[] arr, int startIndex)
        {
            // The count is the whole tail from startIndex and is computed before validation; the
            // destination must hold at least that many items. Copying starts at arr[0]: startIndex
            // refers only to the source.
            int count = this._size - startIndex;
            if (startIndex > this._size || startIndex < 0 || count > arr.Length) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (int* p = this._items, pa = arr) Mem.General.Copy(p + startIndex, pa, count);
        }

        /// <summary>
        /// Copies the collection, from the <c>startIndex</c>, to another array.
        /// </summary>
        /// <param name="arr">Array destine.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">number of items.</param>
        public unsafe void CopyTo(int[] arr, int startIndex, int count)
        {
            // Both sides are checked: the source range must lie within Length and count must fit
            // the destination. The copy lands at the start of arr.
            if (startIndex + count > this._size || startIndex < 0 || count < 0 || count > arr.Length) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (int* p = this._items, pa = arr) Mem.General.Copy(p + startIndex, pa, count);
        }
        
        /// <summary>
        /// Increase capacity to collection growth. The new capacity is optimal calculated.
        /// </summary>
        public void EnsureAppend()
        {
            // Only a completely full array triggers growth. newMinCap(1) picks the next size, so a
            // full list of 100 asks round(200).
            if (this._size == this._cap) this.setCapacity(this.newMinCap(1));
        }
        
        /// <summary>
        /// Increase capacity to append the length. The new capacity is optimal calculated.
        /// </summary>
        /// <param name="items">Items to append.</param>
        public void EnsureAppend(int items)
        {
            // Grows only if the batch does not fit. The new capacity comes from newMinCap(items),
            // so adding 50 to a full list of 10 asks round(61) rather than room for exactly 60.
            if (items + this._size > this._cap) this.setCapacity(this.newMinCap(items));
        }
        
        /// <summary>
        /// Obtain collection array copy. 
        /// </summary>
        /// <returns>Array copy.</returns>
        public int[] GetCopy()
        {
            // Delegates to ArrayCopy, so an empty list returns ArrGeneral.ArrayEmptyInt rather
            // than a newly made array.
            return this.ArrayCopy;
        }
        
        /// <summary>
        /// Obtain collection array copy with a specific length.
        /// </summary>
        /// <param name="count">Array length.</param>
        /// <returns>Array copy.</returns>
        public unsafe int[] GetCopy(int count)
        {
            // Copies the first count items into a new array of exactly count length. Count 0
            // yields a new empty array, unlike the parameterless GetCopy.
            if (this._size < count || count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int[] result = new int[count];
            if (count != 0) fixed (int* p = this._items, pa = result) Mem.General.Copy(p, pa, count);
            return result;
        }
        
        /// <summary>
        /// Obtain collection array copy from specific index.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Array length.</param>
        /// <returns>Array copy.</returns>
        public unsafe int[] GetCopy(int startIndex, int count)
        {
            // Written as _size - startIndex < count, so the sum startIndex + count is never
            // formed. With length 10 and startIndex 7, counts up to 3 pass.
            if (this._size - startIndex < count || count < 0 || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int[] result = new int[count];
            if (count != 0) fixed (int* p = this._items, pa = result) Mem.General.Copy(p + startIndex, pa, count);
            return result;
        }
        
        /// <summary>
        /// Removes a specific length from collection. Does't compact collection.
        /// </summary>
        /// <param name="startIndex">Start remove index.</param>
        /// <param name="count">Quantity of items to be remove.</param>
        public unsafe void RemoveRange(int startIndex, int count)
        {
            // For several items: a range that ends at the last item only cuts the length back;
            // otherwise Mem.General.Cut closes the gap inside the array and the length then drops
            // by count. One item goes to RemoveAt, a negative count throws, and count 0 returns
            // without checking startIndex.
            if (count > 1)
            {
                int index = startIndex + count;
                if (startIndex < 0 || index > this._size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                // Example: with length 10, RemoveRange(7, 3) ends at 10, so only the length
                // changes, to 7, and the array keeps its capacity.
                if (index == this._size) this._size = startIndex;
                else
                {
                    fixed (int* p = this._items) Mem.General.Cut(p, this._size, startIndex, count, false);
                    this._size -= count;
                }
            }
            else if (count == 1) this.RemoveAt(startIndex);
            else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        
        /// <summary>
        /// Inserts one specific item to collection.
        /// </summary>
        /// <param name="index">Insert index.</param>
        /// <param name="item">Item to insert.</param>
        public void Insert(int index, int item)
        {
            // Reserve opens a slot at index, growing if needed, so the write that follows lands
            // inside the live range. index may equal Length, which appends.
            this.Reserve(index);
            this._items[index] = item;
        }
        
        /// <summary>
        /// Inserts one specific item N times to collection.
        /// </summary>
        /// <param name="startIndex">Insert start index.</param>
        /// <param name="item">Item to insert.</param>
        /// <param name="count">Number of times.</param>
        public void Insert(int startIndex, int item, int count)
        {
            // Reserve checks the position and opens the gap, then Set fills it. Set's zero and
            // single-item shortcuts apply, so inserting zeros clears the gap rather than filling
            // it.
            this.Reserve(startIndex, count);
            this.Set(startIndex, item, count);
        }
        
        /// <summary>
        /// Inserts one zero item to collection.
        /// </summary>
        /// <param name="index">Insert index.</param>
        public void InsertBlank(int index)
        {
            // The opened slot is written explicitly because Reserve leaves whatever value it held,
            // possibly a copy of the item that moved up.
            this.Reserve(index);
            this._items[index] = 0;
        }
        
        /// <summary>
        /// Inserts zero items N times to collection.
        /// </summary>
        /// <param name="startIndex">Insert start index.</param>
        /// <param name="count">Number of times.</param>
        public void InsertBlank(int startIndex, int count)
        {
            // Reserve opens count slots at startIndex and SetBlank clears them, so the new items
            // read as zero.
            this.Reserve(startIndex, count);
            this.SetBlank(startIndex, count);
        }
        
        /// <summary>
        /// Inserts an array to collection.
        /// </summary>
        /// <param name="startIndex">Insert start index.</param>
        /// <param name="arr">Array to insert.</param>
        public unsafe void Insert(int startIndex, int[] arr)
        {
            // Empty arrays insert nothing and do not check startIndex. Non-empty arrays go through
            // the pointer overload, which does.
            int count = arr.Length;
            if (count != 0) fixed (int* p = arr) this.Insert(startIndex, p, count);
        }
        
        /// <summary>
        /// Inserts an array to collection.
        /// </summary>
        /// <param name="startIndex">Insert start index.</param>
        /// <param name="arr">Array to insert.</param>
        /// <param name="count">Array length.</param>
        public unsafe void Insert(int startIndex, int[] arr, int count)
        {
            // A negative count passes this upper-bound test and is rejected later in Reserve.
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (int* p = arr) this.Insert(startIndex, p, count);
        }

        /// <summary>
        /// Inserts an array to collection.
        /// </summary>
        /// <param name="startIndex">Insert start index.</param>
        /// <param name="arr">Array to insert.</param>
        /// <param name="arrIndex">Array start index.</param>
        /// <param name="count">Array length.</param>
        public unsafe void Insert(int startIndex, int[] arr, int arrIndex, int count)
        {
            // Checks the source window in arr, then inserts from the pinned pointer offset by
            // arrIndex.
            if (arrIndex < 0 || arr.Length < arrIndex + count) throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (int* p = arr) this.Insert(startIndex, p + arrIndex, count);
        }
        
        /// <summary>
        /// Inserts a pointer array to collection.
        /// </summary>
        /// <param name="startIndex">Insert start index.</param>
        /// <param name="arr">Pointer to array to add.</param>
        /// <param name="count">Array length to add.</param>
        public unsafe void Insert(int startIndex, int* arr, int count)
        {
            // Reserve moves the tail up by count and may replace _items, and only then does Set
            // copy the source into the gap. Because the source is read after the move, it should
            // not point into this list's own items.
            this.Reserve(startIndex, count);
            this.Set(startIndex, arr, count);
        }
        
        /// <summary>
        /// Removes the specific item in collection.
        /// </summary>
        /// <param name="index">Index to remove.</param>
        public unsafe void RemoveAt(int index)
        {
            // The length drops first. If the removed item was not the last, the tail after index
            // moves down one slot: at length 5, index 1 makes the length 4 and copies the 3 items
            // in slots 2..4 into 1..3. The vacated last slot keeps its old value.
            if (index >= this._size || index < 0) throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (--this._size != index) fixed (int* p = this._items) Mem.General.Copy(p + (index + 1), p + index, this._size - index);
        }
        
        /// <summary>
        /// Removes a specific length from collection. Does't compact collection.
        /// </summary>
        /// <param name="startIndex">The index where to start remove.</param>
        public void RemoveRange(int startIndex)
        {
            // Truncates at startIndex; startIndex equal to Length leaves the list unchanged.
            // Capacity and slot contents stay as they were.
            if (startIndex < 0 || startIndex > this._size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            this._size = startIndex;
        }
        
        /// <summary>
        /// Replace item with other items from specific index to the collection end.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="r">Item to insert.</param>
        public unsafe void ReplaceRange(int startIndex, int[] r)
        {
            // An empty replacement just truncates at startIndex. Otherwise the pointer overload
            // truncates and appends r.
            int lr = r.Length;
            if (lr == 0) this.RemoveRange(startIndex);
            else fixed (int* pr = r) this.ReplaceRange(startIndex, pr, lr);
        }
        
        /// <summary>
        /// Replace item with other items.
        /// </summary>
        /// <param name="startIndex">Insert start index.</param>
        /// <param name="count">Item to remove.</param>
        /// <param name="r">Item to insert.</param>
        public unsafe void ReplaceRange(int startIndex, int count, int[] r)
        {
            // An empty replacement removes count items at startIndex. Otherwise the pointer
            // overload swaps the count old items for the r.Length new ones.
            int lr = r.Length;
            if (lr == 0) this.RemoveRange(startIndex, count);
            else fixed (int* pr = r) this.ReplaceRange(startIndex, count, pr, lr);
        }
        
        /// <summary>
        /// Replace a pointer array to collection with other items from specific index to the collection end.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="pr">Pointer to array to add.</param>
        /// <param name="lr">Array length to add.</param>
        public unsafe void ReplaceRange(int startIndex, int* pr, int lr)
        {            
            // Truncate, then append: the list is cut to startIndex and the lr items are appended,
            // so the result has length startIndex + lr, whatever the old tail held.
            if (startIndex < 0 || startIndex > this._size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            this._size = startIndex;
            this.Append(pr, lr);
        }
        
        /// <summary>
        /// Replace a pointer array to collection with other items.
        /// </summary>
        /// <param name="startIndex">Insert start index.</param>
        /// <param name="count">Item to remove.</param>
        /// <param name="pr">Pointer to array to add.</param>
        /// <param name="lr">Array length to add.</param>
        public unsafe void ReplaceRange(int startIndex, int count, int* pr, int lr)
        {
            // The path depends on the span size against the new data. A span of equal or greater
            // length is overwritten in place and any surplus removed. A shorter span gets lr -
            // count extra slots opened right after it before writing. Count 0 is a pure insert,
            // and a negative count throws.
            if (count >= lr)
            {
                this.Set(startIndex, pr, lr);
                // Example: replacing 5 items with 2 writes the 2 at startIndex and removes 3
                // starting at startIndex + 2.
                if (count > lr) this.RemoveRange(startIndex + lr, count - lr);
            }
            else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            else if (count == 0) this.Insert(startIndex, pr, lr);
            else
            {
                // Example: replacing 2 items with 5 reserves 3 slots at startIndex + 2, which
                // pushes the tail past them. All 5 are then written from startIndex, over the 2
                // old items and the 3 reserved slots.
                this.Reserve(startIndex + count, lr - count);
                this.Set(startIndex, pr, lr);
            }
        }
        
        /// <summary>
        /// Reverse whole collection.
        /// </summary>
        public unsafe void Reverse()
        {
            // Lists of 0 or 1 items are their own reverse, so nothing is pinned.
            if (this._size > 1) fixed (int* p = this._items) Mem.Sort.Reverse(p, this._size);
        }
        
        /// <summary>
        /// Reverse a specific length collection from start index.
        /// </summary>
        /// <param name="startIndex">Start reverse index.</param>
        /// <param name="count">Array length.</param>
        public unsafe void Reverse(int startIndex, int count)
        {
            // The window is checked against Length before the size test, so a bad range throws
            // even when count is 0 or 1.
            if (startIndex < 0 || count < 0 || startIndex + count > this._size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1) fixed (int* p = this._items) Mem.Sort.Reverse(p + startIndex, count);
        }
        
        /// <summary>
        /// Insert an empty item in collection of specific index. The item has no initialize values(zero).
        /// </summary>
        /// <param name="index">Start index.</param>
        public unsafe void Reserve(int index)
        {
            // index may equal Length, which opens a slot at the end. At the end, EnsureAppend is
            // enough. A full array is rebuilt with the gap already in place, so each item is
            // copied once. Otherwise the tail shifts up one slot inside the current array.
            if (index < 0 || index > this._size) throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (index == this._size) this.EnsureAppend();
            else if (this._size == this._cap)
            {
                // newArraySum(1) also sets _cap to the newly computed capacity before the copies
                // below.
                int[] arr = this.newArraySum(1);
                fixed (int* p = this._items, pa = arr)
                {
                    // The prefix before index keeps its position and the tail lands one slot
                    // later. Slot index stays zero, as the array is fresh.
                    if (index != 0) Mem.General.Copy(p, pa, index);
                    Mem.General.Copy(p + index, pa + (index + 1), this._size - index);
                }
                this._items = arr;
            }
            else
            {
                // In place, source and destination overlap. This path uses Mem.General.Move, while
                // copying into a separate new array uses Mem.General.Copy.
                fixed (int* p = this._items) Mem.General.Move(p + index, p + (index + 1), this._size - index);
            }
            // The length grows by one on every path. The opened slot still holds its previous
            // value, so callers overwrite it.
            ++this._size;
        }
        
        /// <summary>
        /// Insert N empty items in collection of specific index. The items have no initialize values(zero).
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Array length.</param>
        public unsafe void Reserve(int startIndex, int count)
        {
            // Zero does nothing and one goes to the single-slot overload before any other checks.
            // So Reserve(-5, 0) returns quietly while Reserve(-5, 1) throws there.
            if (count == 0) return;
            if (count == 1) { this.Reserve(startIndex); return; }
            if (startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE);
            // Reserving at the end only grows and raises the length; the count new slots keep
            // whatever values they held.
            if (startIndex == this._size) { this.EnsureAppend(count); this._size += count; return; }
            if (startIndex > this._size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.SUPERIOR_ARRAY);
            
            // The same two mid-list paths as the single-slot version: rebuild into
            // newArraySum(count) with a count-wide gap, or move the tail up by count in place.
            // Example: at length 6, Reserve(2, 3) shifts items 2..5 to 5..8 and the length becomes
            // 9.
            int size = this._size + count;
            if (size > this._cap)
            {
                int[] arr = this.newArraySum(count);
                fixed (int* p = this._items, pa = arr)
                {
                    if (startIndex != 0) Mem.General.Copy(p, pa, startIndex);
                    Mem.General.Copy(p + startIndex, pa + (startIndex + count), this._size - startIndex);
                }
                this._items = arr;
            }
            else fixed (int* p = this._items) Mem.General.Move(p + startIndex, p + (startIndex + count), this._size - startIndex);
            this._size = size;
        }
        
        /// <summary>
        /// Set item on collection.
        /// </summary>
        /// <param name="index">Index start.</param>
        /// <param name="item">Item to insert.</param>
        /// <remarks>The index must be smaller than the length of the collection.</remarks>
        public void Set(int index, int item)
        {
            // Goes through the indexer, so an index at or past Length throws.
            this[index] = item;
        }
        
        /// <summary>
        /// Set item on collection of N times.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="item">Item to set.</param>
        /// <param name="count">Number of times.</param>
        /// <remarks>The index plus count must be smaller than the length of the collection.</remarks>
        public unsafe void Set(int startIndex, int item, int count)
        {
            // The shortcuts run before the range check. A single item uses the indexer, and a zero
            // value uses SetBlank's clearing; each applies its own bounds check.
            if (count == 1) { this[startIndex] = item; return; }
            if (item == 0) { this.SetBlank(startIndex, count); return; }
            
            // The whole window must fit within Length. Count 0 passes and writes nothing.
            if (startIndex < 0 || count < 0 || startIndex + count > this._size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (int* p = this._items) Mem.General.Fill(p + startIndex, count, item);
        }
        
        /// <summary>
        /// Set zero item on collection.
        /// </summary>
        /// <param name="index">Index start.</param>
        /// <remarks>The index must be smaller than the length of the collection.</remarks>
        public void SetBlank(int index)
        {
            this[index] = 0;
        }
        
        /// <summary>
        /// Set zero item on collection of N times.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Number of times.</param>
        /// <remarks>The index plus count must be smaller than the length of the collection.</remarks>
        public unsafe void SetBlank(int startIndex, int count)
        {
            // A single slot uses the indexer. Larger windows are checked once and cleared with
            // Mem.General.Clean, and count 0 writes nothing.
            if (count == 1) { this[startIndex] = 0; return; }
            if (startIndex < 0 || count < 0 || startIndex + count > this._size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (int* p = this._items) Mem.General.Clean(p + startIndex, count);
        }

        /// <summary>
        /// Sets the count and capacity of collection.
        /// </summary>
        /// <param name="count">New count and optional capacity.</param>
        /// <param name="exact">If true the new capacity is exactly the count, else it is calculated.</param>
        /// <param name="clean">If true and count is superior to the length within the capacity, is setted zero values in extra space.</param>
        public unsafe void SetLength(int count, bool exact, bool clean)
        {
            // Beyond the capacity, a new array is made and the old items copied over, so the new
            // tail reads as zero. Its size is exactly count when exact is set, or newMinCap(count
            // - Length) otherwise: length 3 growing to 100 asks newMinCap(97), which gives
            // round(100). Within the capacity, clean zeroes the gap. A negative count throws. Any
            // other change only moves the length.
            if (count > this._cap)
            {
                int[] arr;
                if (exact)
                {
                    arr = new int[count];
                    // The exact path sets _cap by hand because it does not go through newArraySum,
                    // which would set it.
                    this._cap = count;
                }
                else arr = this.newArraySum(count - this._size);
                if (this._size != 0) fixed (int* p = this._items, pp = arr) Mem.General.Copy(p, pp, this._size);
                this._items = arr;
            }
            else if (count > this._size && clean)
            {
                // Example: at length 3 with capacity 8, SetLength(6, false, true) zeroes slots 3,
                // 4 and 5. Without clean those slots keep their old values.
                fixed (int* p = this._items) Mem.General.Clean(p + this._size, count - this._size);
            }
            else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            this._size = count;
        }
        
        /// <summary>
        /// Sets the count to capacity of collection.
        /// </summary>
        /// <param name="clean">If true, is setted zero values in extra space.</param>
        public unsafe void SetLengthToCapacity(bool clean)
        {
            // Raises the length to the full capacity and zeroes the newly exposed slots when clean
            // is set. A full or unallocated list is left untouched.
            if (this._size != this._cap)
            {
                if (clean)
                {
                    fixed (int* p = this._items) Mem.General.Clean(p + this._size, this._cap - this._size);
                }
                this._size = this._cap;
            }
        }
        
        /// <summary>
        /// Set array on collection of N times from specific index.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="arr">Source array.</param>
        /// <remarks>The index plus <c>arr</c>length must be smaller than the length of the collection.</remarks>
        public unsafe void Set(int startIndex, int[] arr)
        {
            // Empty arrays set nothing and skip the range check. Non-empty arrays go through the
            // pointer overload.
            int count = arr.Length;
            if (count != 0) fixed (int* p = arr) this.Set(startIndex, p, count);
        }
        
        /// <summary>
        /// Set array on collection of N times from specific index.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="arr">Source array.</param>
        /// <param name="count">Array length.</param>
        /// <remarks>The index plus <c>count</c> must be smaller than the length of the collection.</remarks>
        public unsafe void Set(int startIndex, int[] arr, int count)
        {
            // A negative count passes this test and is rejected by the pointer overload's range
            // check.
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (int* p = arr) this.Set(startIndex, p, count);
        }
        
        /// <summary>
        /// Set a specific length array on collection of N times from specific index and from specific array and array index.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="arr">Source array.</param>
        /// <param name="arrIndex">Array index.</param>
        /// <param name="count">Array length.</param>
        /// <remarks>The index plus <c>count</c> must be smaller than the length of the collection.</remarks>
        public unsafe void Set(int startIndex, int[] arr, int arrIndex, int count)
        {
            // Checks the source window inside arr; the pointer overload checks the destination
            // window.
            if (arrIndex < 0 || arr.Length < arrIndex + count) throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (int* p = arr) this.Set(startIndex, p + arrIndex, count);
        }
        
        /// <summary>
        /// Set pointer array on collection of N times from specific index.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="arr">Pointer to array to add.</param>
        /// <param name="count">Array length to add.</param>
        /// <remarks>The index plus <c>count</c> must be smaller than the length of the collection.</remarks>
        public unsafe void Set(int startIndex, int* arr, int count)
        {
            // One item uses the indexer. Otherwise startIndex..startIndex+count must lie inside
            // Length, because Set overwrites and never extends the list.
            if (count == 1) { this[startIndex] = *arr; return; }
            if (startIndex < 0 || count < 0 || startIndex + count > this._size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (int* p = this._items) Mem.General.Copy(arr, p + startIndex, count);
        }
        
        /// <summary>
        /// Sorts the collection elements in ascending order.
        /// </summary>
        public unsafe void SortAscending()
        {
            // Lists under two items skip sorting. Only the first Length items take part, never the
            // spare capacity.
            if (this._size > 1) fixed (int* p = this._items) Mem.Sort.Ascending(p, this._size);
        }
        
        /// <summary>
        /// Sorts the specific length collection elements in ascending order.
        /// </summary>
        /// <param name="startIndex">Start sort index.</param>
        /// <param name="count">Array length.</param>
        public unsafe void SortAscending(int startIndex, int count)
        {
            // The window is checked against Length first, so a bad range throws even when it holds
            // fewer than two items. Only startIndex..startIndex+count is reordered.
            if (startIndex < 0 || count < 0 || startIndex + count > this._size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1) fixed (int* p = this._items) Mem.Sort.Ascending(p + startIndex, count);
        }
        
        /// <summary>
        /// Sorts the collection elements in descending order.
        /// </summary>
        public unsafe void SortDescending()
        {
            // Descending counterpart of the whole-list sort over the live items, through
            // Mem.Sort.Descending.
            if (this._size > 1) fixed (int* p = this._items) Mem.Sort.Descending(p, this._size);
        }
        
        /// <summary>
        /// Sorts the specific length collection elements in descending order.
        /// </summary>
        /// <param name="startIndex">Start sort index.</param>
        /// <param name="count">Array length.</param>
        public unsafe void SortDescending(int startIndex, int count)
        {
            // Descending counterpart of the windowed sort, with the same check order and the same
            // skip for windows under two items.
            if (startIndex < 0 || count < 0 || startIndex + count > this._size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1) fixed (int* p = this._items) Mem.Sort.Descending(p + startIndex, count);
        }
        
        /// <summary>
        /// Exchanges randomly the collection elements.
        /// </summary>
        public unsafe void SortRandom()
        {
            // The shuffle order comes from Mem.Sort.Randomize; this method passes it only the
            // pointer and the length.
            if (this._size > 1) fixed (int* p = this._items) Mem.Sort.Randomize(p, this._size);
        }
        
        /// <summary>
        /// Exchanges randomly the specific length collection elements.
        /// </summary>
        /// <param name="startIndex">Start exchange index.</param>
        /// <param name="count">Array length.</param>
        public unsafe void SortRandom(int startIndex, int count)
        {
            // Shuffles only the window; items outside startIndex..startIndex+count keep their
            // places.
            if (startIndex < 0 || count < 0 || startIndex + count > this._size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1) fixed (int* p = this._items) Mem.Sort.Randomize(p + startIndex, count);
        }
        
        /// <summary>
        /// Set constant items on collection of N times from specific index.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="item0">Item 0.</param>
        /// <param name="item1">Item 1.</param>
        /// <remarks>The index plus <c>count</c> must be smaller than the length of the collection.</remarks>
        public unsafe void SetItems(int startIndex, int item0, int item1)
        {
            // Both slots must lie inside the list, so startIndex + 1 must be below Length; at
            // length 5 the highest allowed startIndex is 3. One check covers both raw pointer
            // writes.
            if (startIndex < 0 || startIndex + 1 >= this._size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            fixed (int* p = this._items)
            {
                p[startIndex] = item0;
                p[startIndex + 1] = item1;
            }
        }
        
        /// <summary>
        /// Set constant items on collection of N times from specific index.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="item0">Item 0.</param>
        /// <param name="item1">Item 1.</param>
        /// <param name="item2">Item 2.</param>
        /// <remarks>The index plus <c>count</c> must be smaller than the length of the collection.</remarks>
        public unsafe void SetItems(int startIndex, int item0, int item1, int item2)
        {
            // Same rule for three slots: startIndex + 2 must be below Length, so at length 5
            // startIndex may be at most 2.
            if (startIndex < 0 || startIndex + 2 >= this._size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            fixed (int* p = this._items)
            {
                p[startIndex] = item0;
                p[startIndex + 1] = item1;
                p[startIndex + 2] = item2;
            }
        }
        
        /// <summary>
        /// Set constant items on collection of N times from specific index.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="item0">Item 0.</param>
        /// <param name="item1">Item 1.</param>
        /// <param name="item2">Item 2.</param>
        /// <param name="item3">Item 3.</param>
        /// <remarks>The index plus <c>count</c> must be smaller than the length of the collection.</remarks>
        public unsafe void SetItems(int startIndex, int item0, int item1, int item2, int item3)
        {
            // Four slots: startIndex + 3 must be below Length, so a list needs at least four items
            // and at length 4 only startIndex 0 passes.
            if (startIndex < 0 || startIndex + 3 >= this._size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            fixed (int* p = this._items)
            {
                p[startIndex] = item0;
                p[startIndex + 1] = item1;
                p[startIndex + 2] = item2;
                p[startIndex + 3] = item3;
            }
        }

        /// <summary>
        /// Insert constant items on collection of N times from specific index.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="item0">Item 0.</param>
        /// <param name="item1">Item 1.</param>
        /// <remarks>The index plus <c>count</c> must be smaller than the length of the collection.</remarks>
        public unsafe void InsertItems(int startIndex, int item0, int item1)
        {
            // Reserve checks the position and opens two slots, possibly replacing _items. The
            // array is pinned only afterwards, so the writes land in the current storage.
            this.Reserve(startIndex, 2);
            fixed (int* p = this._items)
            {
                p[startIndex] = item0;
                p[startIndex + 1] = item1;
            }
        }
        
        /// <summary>
        /// Insert constant items on collection of N times from specific index.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="item0">Item 0.</param>
        /// <param name="item1">Item 1.</param>
        /// <param name="item2">Item 2.</param>
        /// <remarks>The index plus <c>count</c> must be smaller than the length of the collection.</remarks>
        public unsafe void InsertItems(int startIndex, int item0, int item1, int item2)
        {
            // Three-slot version: Reserve(startIndex, 3) checks and may reallocate before the pin,
            // then the three values are written in order.
            this.Reserve(startIndex, 3);
            fixed (int* p = this._items)
            {
                p[startIndex] = item0;
                p[startIndex + 1] = item1;
                p[startIndex + 2] = item2;
            }
        }
        
        /// <summary>
        /// Insert constant items on collection of N times from specific index.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="item0">Item 0.</param>
        /// <param name="item1">Item 1.</param>
        /// <param name="item2">Item 2.</param>
        /// <param name="item3">Item 3.</param>
        /// <remarks>The index plus <c>count</c> must be smaller than the length of the collection.</remarks>
        public unsafe void InsertItems(int startIndex, int item0, int item1, int item2, int item3)
        {
            // Four-slot version of the same reserve-then-pin order. startIndex may equal Length,
            // which places the four items at the end.
            this.Reserve(startIndex, 4);
            fixed (int* p = this._items)
            {
                p[startIndex] = item0;
                p[startIndex + 1] = item1;
                p[startIndex + 2] = item2;
                p[startIndex + 3] = item3;
            }
        }

        /// <summary>
        /// Appends two items to collection.
        /// </summary>
        /// <param name="item0">Item to append.</param>
        /// <param name="item1">Item to append.</param>
        public unsafe void AppendItems(int item0, int item1)
        {
            // Growth comes before pinning so both writes go into an array that already has room.
            // The length advances by 2 only after both values are stored.
            this.EnsureAppend(2);
            fixed (int* p = this._items)
            {
                p[this._size] = item0;
                p[this._size + 1] = item1;
                this._size += 2;
            }
        }
        
        /// <summary>
        /// Appends three items to collection.
        /// </summary>
        /// <param name="item0">Item to append.</param>
        /// <param name="item1">Item to append.</param>
        /// <param name="item2">Item to append.</param>
        public unsafe void AppendItems(int item0, int item1, int item2)
        {
            // One capacity check covers all three items, rather than three separate checks through
            // single appends.
            this.EnsureAppend(3);
            fixed (int* p = this._items)
            {
                p[this._size] = item0;
                p[this._size + 1] = item1;
                p[this._size + 2] = item2;
                this._size += 3;
            }
        }
        
        /// <summary>
        /// Appends four items to collection.
        /// </summary>
        /// <param name="item0">Item to append.</param>
        /// <param name="item1">Item to append.</param>
        /// <param name="item2">Item to append.</param>
        /// <param name="item3">Item to append.</param>
        public unsafe void AppendItems(int item0, int item1, int item2, int item3)
        {
            // Four items with one capacity check; the writes go to slots Length through Length + 3
            // before the length moves by 4.
            this.EnsureAppend(4);
            fixed (int* p = this._items)
            {
                p[this._size] = item0;
                p[this._size + 1] = item1;
                p[this._size + 2] = item2;
                p[this._size + 3] = item3;
                this._size += 4;
            }
        }
        
        /// <summary>
        /// Searches an item equal to the search item in the collection.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="first">If true return the first coincidence.</param>
        /// <returns>Index integer of equal result, else is -1.</returns>
        public unsafe int BinarySearch(int item, bool first)
        {
            // Comp.BinarySearch runs over the live items and, like any binary search, expects them
            // in ascending order. With first set, the hit is walked back over equal neighbours to
            // the lowest index holding that value.
            if (this._size == 0) return -1;

            fixed (int* p = this._items)
            {
                int itemIndex = Comp.BinarySearch(p, this._size, item);
                // Example: in [1, 3, 3, 3, 7] a hit at index 2 for 3 walks back to 1. Results of 0
                // or below skip the walk, so a negative result passes through unchanged.
                if (first && itemIndex > 0)
                    while (itemIndex != 0 && p[itemIndex - 1] == item)
                        --itemIndex;
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Compare two collections.
        /// </summary>
        /// <param name="col2">Collection destine.</param>
        /// <returns>Integer result. Zero, equals both lengths and elements. -1, is less himself than the another, and 1, is more greater.</returns>
        public unsafe int CompareTo(Ints col2)
        {
            // Identity and null come first, then empty lists order before non-empty ones. For the
            // rest, the shorter length is compared item by item, and the length order decides only
            // when that common prefix matches.
            if (object.ReferenceEquals(this, col2)) return 0;
            if (col2 == null) return 1;
            if (col2._size == 0) return this._size == 0 ? 0 : 1;
            if (this._size == 0) return -1;
            
            int result;
            int size;
            // result holds the outcome for an equal common prefix: -1 when this list is shorter, 1
            // when it is longer, 0 when both lengths match.
            if (col2._size > this._size) { size = this._size; result = -1; }
            else if (col2._size != this._size) { size = col2._size; result = 1; }
            else { size = this._size; result = 0; }
            fixed (int* a = this._items, b = col2._items)
            {
                // A Comp.Compare result of -1 is read as no difference within the first size
                // items; any other value is the index where the two items decide. Example: [1, 5]
                // against [1, 2, 9] differs at index 1 and returns 1, although this list is
                // shorter.
                size = Comp.Compare(a, b, size);
                return size == -1 ? result : (a[size] < b[size] ? -1 : 1);
            }
        }
        
        /// <summary>
        /// Compare collection with an another array.
        /// </summary>
        /// <param name="array2">Array destine.</param>
        /// <returns>Integer result. Zero, equals both lengths and items. -1, is less himself than the another, and 1, is more greater.</returns>
        public unsafe int CompareTo(int[] array2)
        {
            // Same ordering as the collection overload: a null array counts as smaller, empty
            // sorts before non-empty, then the first differing item decides, then the length.
            if (array2 == null) return 1;

            int ssize = array2.Length;
            if (ssize == 0) return this._size == 0 ? 0 : 1;
            if (this._size == 0) return -1;

            int result;
            // ssize ends as the shorter of the two lengths, and result records which side was
            // shorter.
            if (ssize > this._size) { ssize = this._size; result = -1; }
            else if (ssize != this._size) { result = 1; } else result = 0;
            fixed (int* a = this._items, b = array2)
            {
                ssize = Comp.Compare(a, b, ssize);
                return ssize == -1 ? result : (a[ssize] < b[ssize] ? -1 : 1);
            }
        }
        
        /// <summary>
        /// Compares this list's items from startIndex to its end with array2 from arrIndex to its
        /// end, using the same ordering as the whole-collection overloads. A start at or past
        /// either end counts as an empty side, so two exhausted sides compare equal. Negative
        /// offsets throw.
        /// </summary>
        public unsafe int CompareTo(int[] array2, int startIndex, int arrIndex)
        {
            if (startIndex < 0 || arrIndex < 0) throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);
            int size = array2.Length;
            if (arrIndex >= size) return startIndex >= this._size ? 0 : 1;
            if (startIndex >= this._size) return -1;
            
            int ssize = this._size - startIndex;
            // size is reused as the length-based result: -1 when the array tail is longer; 1 when
            // it is shorter, with ssize reduced to the array tail; 0 when both tails match.
            // Example: a list tail of 4 against an array tail of 6 compares 4 items with fallback
            // -1.
            if ((size -= arrIndex) > ssize) size = -1;
            else if (ssize != size) { ssize = size; size = 1; }
            else size = 0;
            fixed (int* a = this._items, b = array2)
            {
                ssize = Comp.Compare(a + startIndex, b + arrIndex, ssize);
                // The differing index is relative to both starts, so each start is added back
                // before the items are read.
                return ssize == -1 ? size : (a[startIndex + ssize] < b[arrIndex + ssize] ? -1 : 1);
            }
        }
        
        /// <summary>
        /// Like the previous overload, but at most count items are compared on each side. Count 0
        /// is equal by definition and a negative count throws; exhausted starts are handled before
        /// the lengths are clipped.
        /// </summary>
        public unsafe int CompareTo(int[] array2, int startIndex, int arrIndex, int count)
        {
            if (startIndex < 0 || arrIndex < 0) throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);
            if (count < 1) { if (count == 0) return 0; throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE); }
            
            int size = array2.Length;
            if (arrIndex >= size) return startIndex >= this._size ? 0 : 1;
            if (startIndex >= this._size) return -1;

            size -= arrIndex;
            int size2 = this._size - startIndex;
            // Clips count to what both sides hold. If both tails are shorter than count, the
            // shorter tail decides. If only this list's tail is short, the fallback is -1; if only
            // the array's, 1; if both reach count, 0. Example: list tail 3, array tail 10 and
            // count 5 compare 3 items with fallback -1.
            if (size2 < count) { if (size < count) { if (size2 < size) { count = size2; size = -1; } else if (size2 != size) { count = size; size = 1; } else { count = size2; size = 0; } } else { count = size2; size = -1; } }
            else if (size < count) { count = size; size = 1; } else size = 0;
            fixed (int* a = this._items, b = array2)
            {
                count = Comp.Compare(a + startIndex, b + arrIndex, count);
                return count == -1 ? size : (a[startIndex + count] < b[arrIndex + count] ? -1 : 1);
            }
        }
        
        /// <summary>
        /// Compares this list's items from startIndex with count ints at p2, which are taken to be
        /// readable. Only this list's tail can be short, giving fallback -1 after a matching
        /// prefix; a start at or past Length counts as smaller.
        /// </summary>
        public unsafe int CompareTo(int* p2, int startIndex, int count)
        {            
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            if (count < 1) { if (count == 0) return 0; throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE); }
            if (startIndex >= this._size) return -1;

            int ssize = this._size - startIndex;
            int result;
            if (ssize < count) { count = ssize; result = -1; } else result = 0;
            fixed(int *p = this._items)
            {
                count = Comp.Compare(p + startIndex, p2, count);
                return count == -1 ? result : (p[startIndex + count] < p2[count] ? -1 : 1);
            }
        }
        
        /// <summary>
        /// Determines whether an item is present in the collection.
        /// </summary>
        /// <param name="item">To search.</param>
        /// <param name="last">If true the search starts from the end.</param>
        /// <returns>True or false.</returns>
        public unsafe bool Contains(int item, bool last)
        {
            // last only picks the direction, LastIndexOf from the end or Comp.Exist from the
            // front; whether a match exists does not depend on it.
            if (this._size == 0) return false;
            fixed (int* p = this._items) return last ? Comp.LastIndexOf(p, this._size, item) != -1 : Comp.Exist(p, this._size, item);
        }
        
        /// <summary>
        /// Determines the number of an specific item is present in the collection.
        /// </summary>
        /// <param name="item">To search.</param>
        /// <param name="startIndex">Start index.</param>
        /// <returns>Total of times.</returns>
        public unsafe int CountOf(int item, int startIndex)
        {            
            // startIndex equal to Length is allowed and counts nothing. Otherwise the tail from
            // startIndex is counted.
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == this._size) return 0;
            fixed (int* p = this._items) return Comp.Count(p + startIndex, this._size - startIndex, item);
        }
        
        /// <summary>
        /// Determines the number of an specific item is present in the collection in a specific range.
        /// </summary>
        /// <param name="item">To search.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range to search.</param>
        /// <returns>Total of times.</returns>
        public unsafe int CountOf(int item, int startIndex, int count)
        {
            // The window must lie inside Length. Count 0 returns 0 after the check, without
            // calling Comp.Count.
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return 0;
            fixed (int* p = this._items) return Comp.Count(p + startIndex, count, item);
        }

        /// <summary>
        /// Determines the number of any specific items are present in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="items">Items to compare.</param>
        /// <returns>Total of times.</returns>
        public unsafe int CountOfAny(int startIndex, int[] items)
        {
            // An empty items array or a start at the end returns 0 without calling Comp.CountAny.
            // Otherwise the tail from startIndex is scanned against all of items.
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ssize = items.Length;
            if (ssize == 0 || startIndex == this._size) return 0;
            fixed (int* p = this._items, pf = items) return Comp.CountAny(p + startIndex, this._size - startIndex, pf, ssize, false);
        }

        /// <summary>
        /// Determines the number of any specific items are present in the collection in a specific range.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range to search.</param>
        /// <param name="items">Items to compare.</param>
        /// <returns>Total of times.</returns>
        public unsafe int CountOfAny(int startIndex, int count, int[] items)
        {
            // Windowed count against a set: only startIndex..startIndex+count is scanned, and an
            // empty set or window returns 0 after the range check.
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ssize = items.Length;
            if (ssize == 0 || count == 0) return 0;
            fixed (int* p = this._items, pf = items) return Comp.CountAny(p + startIndex, count, pf, ssize, false);
        }

        /// <summary>
        /// Determines the number of any specific items are present in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Total of times.</returns>
        public unsafe int CountOfAny(int startIndex, int* pf, int lf)
        {
            // Pointer version of the tail count. An lf below 1 counts nothing, so a negative
            // length acts like an empty set rather than being rejected.
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == this._size) return 0;
            fixed (int* p = this._items) return Comp.CountAny(p + startIndex, this._size - startIndex, pf, lf, false);
        }

        /// <summary>
        /// Determines the number of any specific items are present in the collection in a specific range.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range to search.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Total of times.</returns>
        public unsafe int CountOfAny(int startIndex, int count, int* pf, int lf)
        {
            // Pointer set over a window: the window is checked first, then lf below 1 or count 0
            // returns 0 without reading pf.
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return 0;
            fixed (int* p = this._items) return Comp.CountAny(p + startIndex, count, pf, lf, false);
        }
        
        /// <summary>
        /// Determines whether the collection is equal to the another collection.
        /// </summary>
        /// <param name="col2">Collection destine.</param>
        /// <returns>true if equal, false otherwise.</returns>
        public unsafe bool Equals(Ints col2)
        {
            // Equal means same length and same items. The identity check skips the scan, and a
            // one-item list compares directly without pinning.
            if (object.ReferenceEquals(this, col2)) return true;
            if (col2 == null || this._size != col2._size) return false;
            if (this._size < 2) return (this._size == 0 || this._items[0] == col2._items[0]);
            fixed (int* a = this._items, b = col2._items) return Comp.Equal(a, b, this._size);
        }
        
        /// <summary>
        /// Determines whether the collection is equal or contains the array.
        /// </summary>
        /// <param name="array2">Array destine.</param>
        /// <returns>true if equal, false otherwise.</returns>
        public unsafe bool Equals(int[] array2)
        {
            // Tests whether the list begins with array2, so [1, 2, 3] against [1, 2] gives true;
            // the lengths need not match. An empty array matches any list, a one-item array
            // compares only the first item, and StartsWith forwards here.
            int ssize = array2.Length;
            if (ssize < 2) return (ssize == 0 || (this._size != 0 && array2[0] == this._items[0]));
            if (ssize > this._size) return false;
            fixed (int* a = this._items, b = array2) return Comp.Equal(a, b, ssize);
        }
        
        /// <summary>
        /// Tests whether array2 appears in the list beginning at startIndex, the offset form of the
        /// prefix test. An empty array matches at any non-negative start, even past the end.
        /// </summary>
        public unsafe bool Equals(int[] array2, int startIndex)
        {
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);

            int ssize = array2.Length;
            if (ssize < 2) return (ssize == 0 || (this._size > startIndex && array2[0] == this._items[startIndex]));
            if (startIndex + ssize > this._size) return false;
            fixed (int* a = this._items, b = array2) return Comp.Equal(a + startIndex, b, ssize);
        }
        
        /// <summary>
        /// Pointer form of the prefix test: the list must begin with the count ints at p2. Count 0
        /// gives true, count 1 compares the first item, a negative count throws, and a count beyond
        /// Length gives false.
        /// </summary>
        public unsafe bool Equals(int* p2, int count)
        {
            if (count < 2)
            {
                if (count == 1) return this._size != 0 && this._items[0] == *p2;
                if (count == 0) return true;
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (count > this._size) return false;
            fixed (int* p = this._items) return Comp.Equal(p, p2, count);
        }
        
        /// <summary>
        /// Offset pointer form: the count ints at p2 must match the list starting at startIndex,
        /// with the same count rules as the plain pointer form.
        /// </summary>
        public unsafe bool Equals(int* p2, int startIndex, int count)
        {
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            if (count < 2)
            {
                if (count == 1) return this._size > startIndex && this._items[startIndex] == *p2;
                if (count == 0) return true;
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (startIndex + count > this._size) return false;
            fixed (int* p = this._items) return Comp.Equal(p + startIndex, p2, count);
        }
        
        /// <summary>
        /// Searches the first presented coincidence in the collection.
        /// </summary>
        /// <param name="item">To search.</param>
        /// <param name="startIndex">Start index.</param>
        /// <returns>Index of equal result, else is -1.</returns>
        public unsafe int IndexOf(int item, int startIndex)
        {            
            // Comp.IndexOf answers relative to the pinned start, so startIndex is added back: with
            // startIndex 4 and a relative hit of 2, the result is 6.
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == this._size) return -1;
            int result;
            fixed (int* p = this._items) result = Comp.IndexOf(p + startIndex, this._size - startIndex, item);
            return result == -1 ? -1 : result + startIndex;
        }
        
        /// <summary>
        /// Searches the first presented coincidence in a specific range of collection.
        /// </summary>
        /// <param name="item">To search.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <returns>Index of equal result, else is -1.</returns>
        public unsafe int IndexOf(int item, int startIndex, int count)
        {            
            // Window form: the search stops at startIndex + count, and the result again becomes an
            // index of the whole list.
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            int result;
            fixed (int* p = this._items) result = Comp.IndexOf(p + startIndex, count, item);
            return result == -1 ? -1 : result + startIndex;
        }
        
        /// <summary>
        /// Searches the first presented coincidence of any item in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="items">Array items to search.</param>
        /// <returns>Index of equal result, else is -1.</returns>
        public unsafe int IndexOfAny(int startIndex, int[] items)
        {
            // Finds the first tail item equal to any entry of items. An empty set or a start at
            // the end gives -1 without a search.
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ssize = items.Length;
            if (ssize == 0 || startIndex == this._size) return -1;
            int result;
            fixed (int* p = this._items, pf = items) result = Comp.IndexOfAny(p + startIndex, this._size - startIndex, pf, ssize, false);
            return result == -1 ? -1 : result + startIndex;
        }
        
        /// <summary>
        /// Searches the first presented coincidence of any item in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="items">Array items to search.</param>
        /// <returns>Index of equal result, else is -1.</returns>
        public unsafe int IndexOfAny(int startIndex, int count, int[] items)
        {            
            // Windowed form: matches past startIndex + count are not seen, and a hit becomes an
            // index of the whole list.
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ssize = items.Length;
            if (ssize == 0 || count == 0) return -1;
            int result;
            fixed (int* p = this._items, pf = items) result = Comp.IndexOfAny(p + startIndex, count, pf, ssize, false);
            return result == -1 ? -1 : result + startIndex;
        }
        
        /// <summary>
        /// Searches the first presented coincidence of any item in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index of equal result, else is -1.</returns>
        public unsafe int IndexOfAny(int startIndex, int* pf, int lf)
        {
            // Pointer-set form of the tail search. An lf below 1 acts as an empty set and returns
            // -1, so pf is not read.
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == this._size) return -1;
            int result;
            fixed (int* p = this._items) result = Comp.IndexOfAny(p + startIndex, this._size - startIndex, pf, lf, false);
            return result == -1 ? -1 : result + startIndex;
        }
        
        /// <summary>
        /// Searches the first presented coincidence of any item in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index of equal result, else is -1.</returns>
        public unsafe int IndexOfAny(int startIndex, int count, int* pf, int lf)
        {            
            // Pointer-set form over a window, with the same relative-to-absolute conversion of the
            // hit.
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            int result;
            fixed (int* p = this._items) result = Comp.IndexOfAny(p + startIndex, count, pf, lf, false);
            return result == -1 ? -1 : result + startIndex;
        }

        /// <summary>
        /// Searches the last presented coincidence in the collection.
        /// </summary>
        /// <param name="item">To search.</param>
        /// <param name="startIndex">Start index.</param>
        /// <returns>Index of equal result, else is -1.</returns>
        public unsafe int LastIndexOf(int item, int startIndex)
        {            
            // The backward search covers only startIndex to the end, so the result is the last
            // match at or after startIndex, made absolute.
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == this._size) return -1;
            int result;
            fixed (int* p = this._items) result = Comp.LastIndexOf(p + startIndex, this._size - startIndex, item);
            return result == -1 ? -1 : result + startIndex;
        }
        
        /// <summary>
        /// Searches the last presented coincidence in a specific range of collection.
        /// </summary>
        /// <param name="item">To search.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <returns>Index of equal result, else is -1.</returns>
        public unsafe int LastIndexOf(int item, int startIndex, int count)
        {            
            // Window form of the backward search: the last match inside
            // startIndex..startIndex+count, as an index of the whole list.
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            int result;
            fixed (int* p = this._items) result = Comp.LastIndexOf(p + startIndex, count, item);
            return result == -1 ? -1 : result + startIndex;
        }
        
        /// <summary>
        /// Searches the last presented coincidence of any item in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="items">Array items to search.</param>
        /// <returns>Index of equal result, else is -1.</returns>
        public unsafe int LastIndexOfAny(int startIndex, int[] items)
        {            
            // Last item in the tail from startIndex that equals any entry of items. An empty set
            // returns -1 without searching.
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ssize = items.Length;
            if (ssize == 0 || startIndex == this._size) return -1;
            int result;
            fixed (int* p = this._items, pf = items) result = Comp.LastIndexOfAny(p + startIndex, this._size - startIndex, pf, ssize, false);
            return result == -1 ? -1 : result + startIndex;
        }
        
        /// <summary>
        /// Searches the last presented coincidence of any item in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="items">Array items to search.</param>
        /// <returns>Index of equal result, else is -1.</returns>
        public unsafe int LastIndexOfAny(int startIndex, int count, int[] items)
        {            
            // Window form of the backward set search; an empty window or an empty set returns -1.
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ssize = items.Length;
            if (ssize == 0 || count == 0) return -1;
            int result;
            fixed (int* p = this._items, pf = items) result = Comp.LastIndexOfAny(p + startIndex, count, pf, ssize, false);
            return result == -1 ? -1 : result + startIndex;
        }
        
        /// <summary>
        /// Searches the last presented coincidence of any item in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index of equal result, else is -1.</returns>
        public unsafe int LastIndexOfAny(int startIndex, int* pf, int lf)
        {            
            // Pointer-set form of the backward tail search; pf must hold lf readable ints.
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == this._size) return -1;
            int result;
            fixed (int* p = this._items) result = Comp.LastIndexOfAny(p + startIndex, this._size - startIndex, pf, lf, false);
            return result == -1 ? -1 : result + startIndex;
        }
        
        /// <summary>
        /// Searches the last presented coincidence of any item in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index of equal result, else is -1.</returns>
        public unsafe int LastIndexOfAny(int startIndex, int count, int* pf, int lf)
        {            
            // Pointer-set backward search over a window, offset by startIndex on return.
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            int result;
            fixed (int* p = this._items) result = Comp.LastIndexOfAny(p + startIndex, count, pf, lf, false);
            return result == -1 ? -1 : result + startIndex;
        }
        
        /// <summary>
        /// Removes all the items in the collection are equal to the item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int RemoveAll(int item)
        {
            // Comp.Remove returns the removed count, and the new length comes back through the out
            // argument straight into _size.
            if (this._size == 0) return 0;
            fixed (int* p = this._items) return Comp.Remove(false, p, p, this._size, out this._size, item, false);
        }
        
        /// <summary>
        /// Removes all the items from start index in the collection are equal to the item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="startIndex">Start index.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int RemoveAll(int item, int startIndex)
        {            
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == this._size) return 0;
            fixed (int* p = this._items)
            {
                int* sp = p + startIndex;
                // The tail reaches the end of the list, so subtracting the removed count fixes the
                // length, and the reported window length is not needed.
                int removes = Comp.Remove(false, sp, sp, this._size - startIndex, out int size, item, false);                
                this._size -= removes;
                return removes;
            }
        }
        
        /// <summary>
        /// Removes all the items from start index in the collection are equal to the item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="startIndex">Start remove index.</param>
        /// <param name="count">Range of search.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int RemoveAll(int item, int startIndex, int count)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return 0;
            fixed (int* p = this._items)
            {
                int* sp = p + startIndex;
                // Here the window ends before the list does, so the reported window length size
                // decides where the untouched items after the window go. Example: length 10,
                // startIndex 2, count 5 and 2 removals give size 3; items 7..9 are copied to 5..7
                // and the length becomes 8.
                int removes = Comp.Remove(false, sp, sp, count, out int size, item, false);
                if (removes != 0) { Mem.General.Copy(sp + count, sp + size, this._size - (startIndex + count)); this._size -= removes; }
                return removes;
            }
        }
        
        /// <summary>
        /// Removes all the items in the collection.
        /// </summary>
        /// <param name="items">Items to search.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int RemoveAllAny(int[] items)
        {
            // Set version of whole-list removal: items equal to any entry of items are removed,
            // and the new length again lands in _size through out.
            int itemsLength = items.Length;
            if (itemsLength == 0 || this._size == 0) return 0;
            fixed (int* p = this._items, pitems = items) return Comp.RemoveAny(false, p, p, this._size, out this._size, pitems, itemsLength, false, false);
        }
        
        /// <summary>
        /// Removes all the items from start index in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int RemoveAllAny(int startIndex, int[] items)
        {
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int itemsLength = items.Length;
            if (itemsLength == 0 || startIndex == this._size) return 0;
            fixed (int* p = this._items, pitems = items)
            {
                int* sp = p + startIndex;
                // As with the single-item tail removal, the tail runs to the end, so the removed
                // count alone corrects the length.
                int removes = Comp.RemoveAny(false, sp, sp, this._size - startIndex, out int size, pitems, itemsLength, false, false);
                this._size -= removes;
                return removes;
            }
        }
        
        /// <summary>
        /// Removes all the items from start index search with a specific range in the collection if equal with any item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int RemoveAllAny(int startIndex, int count, int[] items)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int itemsLength = items.Length;
            if (itemsLength == 0 || count == 0) return 0;
            fixed (int* p = this._items, pitems = items)
            {
                int* sp = p + startIndex;
                // Same closing step as the windowed single-item removal: the items after the
                // window are copied down to follow the shortened window.
                int removes = Comp.RemoveAny(false, sp, sp, count, out int size, pitems, itemsLength, false, false);
                if (removes != 0) { Mem.General.Copy(sp + count, sp + size, this._size - (startIndex + count)); this._size -= removes; }
                return removes;
            }
        }
        
        /// <summary>
        /// Removes all the items in the collection.
        /// </summary>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int RemoveAllAny(int* pf, int lf)
        {
            if (lf < 1 || this._size == 0) return 0;
            // Pointer-set form of whole-list removal; lf below 1 or an empty list removes nothing
            // and returns 0.
            fixed (int* p = this._items) return Comp.RemoveAny(false, p, p, this._size, out this._size, pf, lf, false, false);
        }
        
        /// <summary>
        /// Removes all the items from start index in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int RemoveAllAny(int startIndex, int* pf, int lf)
        {            
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == this._size) return 0;
            fixed (int* p = this._items)
            {
                int* sp = p + startIndex;
                // Pointer-set removal over the tail; since the tail runs to the end, the removed
                // count alone corrects the length.
                int removes = Comp.RemoveAny(false, sp, sp, this._size - startIndex, out int size, pf, lf, false, false);
                this._size -= removes;
                return removes;
            }
        }
        
        /// <summary>
        /// Removes all the items from start index search with a specific range in the collection if equal with any item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int RemoveAllAny(int startIndex, int count, int* pf, int lf)
        {
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return 0;
            fixed (int* p = this._items)
            {
                int* sp = p + startIndex;
                // Pointer-set removal over a window, closing the gap after the window exactly as
                // the array form does.
                int removes = Comp.RemoveAny(false, sp, sp, count, out int size, pf, lf, false, false);
                if (removes != 0) { Mem.General.Copy(sp + count, sp + size, this._size - (startIndex + count)); this._size -= removes; }
                return removes;
            }
        }
        
        /// <summary>
        /// Removes the last item in the collection that is equal to the item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveLastOf(int item)
        {
            // Finds the last match in the whole list and removes it with RemoveAt, which shifts
            // later items down. The returned index is where the item was.
            if (this._size == 0) return -1;
            fixed (int* p = this._items)
            {
                int itemIndex = Comp.LastIndexOf(p, this._size, item);
                if (itemIndex != -1) this.RemoveAt(itemIndex);
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Removes the last item from start index in the collection that is equal to the item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="startIndex">Start remove index.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveLastOf(int item, int startIndex)
        {
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == this._size) return -1;
            fixed (int* p = this._items)
            {
                // The relative hit becomes absolute before RemoveAt, so the return value is the
                // index in the list as it was before removal.
                int itemIndex = Comp.LastIndexOf(p + startIndex, this._size - startIndex, item);
                if (itemIndex != -1) this.RemoveAt(itemIndex = itemIndex + startIndex);
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Removes the last item from start index search with a specific range in the collection if match with the item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="startIndex">Start remove index.</param>
        /// <param name="count">Range of search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveLastOf(int item, int startIndex, int count)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (int* p = this._items)
            {
                // Window form: only the last match inside the window is removed, and every later
                // item, including those past the window, shifts down one slot.
                int itemIndex = Comp.LastIndexOf(p + startIndex, count, item);
                if (itemIndex != -1) this.RemoveAt(itemIndex = itemIndex + startIndex);
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Removes the last item in the collection.
        /// </summary>
        /// <param name="items">Items to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveLastOfAny(int[] items)
        {
            int itemsLength = items.Length;
            if (itemsLength == 0 || this._size == 0) return -1;
            fixed (int* p = this._items, pitems = items)
            {
                // Last item in the whole list equal to any entry of items; a found item is removed
                // with RemoveAt, which also checks the index.
                int removes = Comp.LastIndexOfAny(p, this._size, pitems, itemsLength, false);
                if (removes != -1) this.RemoveAt(removes);
                return removes;
            }
        }
        
        /// <summary>
        /// Removes the last item from start index in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveLastOfAny(int startIndex, int[] items)
        {
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int itemsLength = items.Length;
            if (itemsLength == 0 || startIndex == this._size) return -1;
            fixed (int* p = this._items, pitems = items)
            {
                // Tail form of the set removal. The returned index is absolute and is taken before
                // the removal shifts later items.
                int removes = Comp.LastIndexOfAny(p + startIndex, this._size - startIndex, pitems, itemsLength, false);
                if (removes != -1) this.RemoveAt(removes = removes + startIndex);
                return removes;
            }
        }
        
        /// <summary>
        /// Removes the last item search from start index with a specific range in the collection if match with any item.
        /// </summary>
        /// <param name="startIndex">Start remove index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveLastOfAny(int startIndex, int count, int[] items)
        {
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int itemsLength = items.Length;
            if (itemsLength == 0 || count == 0) return -1;
            fixed (int* p = this._items, pitems = items)
            {
                // Window form of removing the last set match; count 0 returns -1 after the range
                // check.
                int removes = Comp.LastIndexOfAny(p + startIndex, count, pitems, itemsLength, false);
                if (removes != -1) this.RemoveAt(removes = removes + startIndex);
                return removes;
            }
        }
        
        /// <summary>
        /// Removes the last item in the collection.
        /// </summary>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveLastOfAny(int* pf, int lf)
        {
            if (lf < 1 || this._size == 0) return -1;
            fixed (int* p = this._items)
            {
                // Pointer-set form over the whole list; lf below 1 returns -1 without reading pf.
                int removes = Comp.LastIndexOfAny(p, this._size, pf, lf, false);
                if (removes != -1) this.RemoveAt(removes);
                return removes;
            }
        }
        
        /// <summary>
        /// Removes the last item from start index in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveLastOfAny(int startIndex, int* pf, int lf)
        {
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == this._size) return -1;
            fixed (int* p = this._items)
            {
                // Pointer-set form over the tail from startIndex, returning the absolute index of
                // the removed item.
                int removes = Comp.LastIndexOfAny(p + startIndex, this._size - startIndex, pf, lf, false);
                if (removes != -1) this.RemoveAt(removes = removes + startIndex);
                return removes;
            }
        }
        
        /// <summary>
        /// Removes the last item search from start index with a specific range in the collection if match with any item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveLastOfAny(int startIndex, int count, int* pf, int lf)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            fixed (int* p = this._items)
            {
                // Pointer-set form over a window; at most one item is removed per call.
                int removes = Comp.LastIndexOfAny(p + startIndex, count, pf, lf, false);
                if (removes != -1) this.RemoveAt(removes = removes + startIndex);
                return removes;
            }
        }
        
        /// <summary>
        /// Removes the first item in the collection that is equal to the item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveOf(int item)
        {
            if (this._size == 0) return -1;
            fixed (int* p = this._items)
            {
                // Takes the first match from the front. RemoveAt runs inside the fixed block and
                // pins the same array again, since removal never replaces _items.
                int itemIndex = Comp.IndexOf(p, this._size, item);
                if (itemIndex != -1) this.RemoveAt(itemIndex);
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Removes the first item from start index in the collection that is equal to the item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="startIndex">Start remove index.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveOf(int item, int startIndex)
        {            
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == this._size) return -1;
            fixed (int* p = this._items)
            {
                // Tail form of the front search. The hit index becomes absolute before RemoveAt,
                // which shifts everything after it down by one.
                int itemIndex = Comp.IndexOf(p + startIndex, this._size - startIndex, item);
                if (itemIndex != -1) this.RemoveAt(itemIndex = itemIndex + startIndex);
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Removes the first item from start index search with a specific range in the collection if match with the item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="startIndex">Start remove index.</param>
        /// <param name="count">Range of search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveOf(int item, int startIndex, int count)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (int* p = this._items)
            {
                // Window form: removes only the first match inside startIndex..startIndex+count.
                int itemIndex = Comp.IndexOf(p + startIndex, count, item);
                if (itemIndex != -1) this.RemoveAt(itemIndex = itemIndex + startIndex);
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Removes the first item in the collection.
        /// </summary>
        /// <param name="items">Items to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveOfAny(int[] items)
        {
            int itemsLength = items.Length;
            if (itemsLength == 0 || this._size == 0) return -1;
            fixed (int* p = this._items, pitems = items)
            {
                // First item equal to any entry of items, removed with RemoveAt, so the list
                // shrinks by at most one.
                int removes = Comp.IndexOfAny(p, this._size, pitems, itemsLength, false);
                if (removes != -1) this.RemoveAt(removes);
                return removes;
            }
        }
        
        /// <summary>
        /// Removes the first item from start index in the collection.
        /// </summary>
        /// <param name="startIndex">Start remove index.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveOfAny(int startIndex, int[] items)
        {
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int itemsLength = items.Length;
            if (itemsLength == 0 || startIndex == this._size) return -1;
            fixed (int* p = this._items, pitems = items)
            {
                // Tail form of removing the first set match; returns the absolute index of the
                // removed item, or -1.
                int removes = Comp.IndexOfAny(p + startIndex, this._size - startIndex, pitems, itemsLength, false);
                if (removes != -1) this.RemoveAt(removes = removes + startIndex);
                return removes;
            }
        }
        
        /// <summary>
        /// Removes the first item search from start index with a specific range in the collection if match with any item.
        /// </summary>
        /// <param name="startIndex">Start remove index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveOfAny(int startIndex, int count, int[] items)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int itemsLength = items.Length;
            if (itemsLength == 0 || count == 0) return -1;
            fixed (int* p = this._items, pitems = items)
            {
                // Window form; an empty set or window returns -1 after the range check.
                int removes = Comp.IndexOfAny(p + startIndex, count, pitems, itemsLength, false);
                if (removes != -1) this.RemoveAt(removes = removes + startIndex);
                return removes;
            }
        }
        
        /// <summary>
        /// Removes the first item in the collection.
        /// </summary>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveOfAny(int* pf, int lf)
        {
            if (lf < 1 || this._size == 0) return -1;
            fixed (int* p = this._items)
            {
                // Pointer-set form over the whole list; pf must hold lf readable ints.
                int removes = Comp.IndexOfAny(p, this._size, pf, lf, false);
                if (removes != -1) this.RemoveAt(removes);
                return removes;
            }
        }
        
        /// <summary>
        /// Removes the first item from start index in the collection.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveOfAny(int startIndex, int* pf, int lf)
        {            
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == this._size) return -1;
            fixed (int* p = this._items)
            {
                // Pointer-set form over the tail, with the hit made absolute before removal.
                int removes = Comp.IndexOfAny(p + startIndex, this._size - startIndex, pf, lf, false);
                if (removes != -1) this.RemoveAt(removes = removes + startIndex);
                return removes;
            }
        }

        /// <summary>
        /// Removes the first item search from start index with a specific range in the collection if match with any item.
        /// </summary>
        /// <param name="startIndex">Start remove index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int RemoveOfAny(int startIndex, int count, int* pf, int lf)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            fixed (int* p = this._items)
            {
                // Pointer-set form over a window; the found index is absolute before RemoveAt
                // runs.
                int removes = Comp.IndexOfAny(p + startIndex, count, pf, lf, false);
                if(removes != -1) this.RemoveAt(removes = removes + startIndex);
                return removes;
            }
        }
        
        /// <summary>
        /// Replace all items that are equal to the item search with the new item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="rep">New item.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int ReplaceAll(int item, int rep)
        {
            if (this._size == 0) return 0;
            // Comp.Replace rewrites matches in place over the live items and returns its count;
            // the length does not change.
            fixed (int* p = this._items) return Comp.Replace(p, this._size, item, rep);
        }
        
        /// <summary>
        /// Replace all items from start index in the collection that are equal to the item search with the new item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="rep">New item.</param>
        /// <param name="startIndex">Start index.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int ReplaceAll(int item, int rep, int startIndex)
        {
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == this._size) return 0;
            // Tail form: only items from startIndex to the end are examined and rewritten.
            fixed (int* p = this._items) return Comp.Replace(p + startIndex, this._size - startIndex, item, rep);
        }
        
        /// <summary>
        /// Replace all items from start index search with a specific range in the collection that are equal to the item search with the new item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="rep">New item.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int ReplaceAll(int item, int rep, int startIndex, int count)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return 0;
            // Window form of replace-all; items outside the window are not examined.
            fixed (int* p = this._items) return Comp.Replace(p + startIndex, count, item, rep);
        }
        
        /// <summary>
        /// Replace all items in the collection if are equal with any searched item.
        /// </summary>
        /// <param name="rep">New item.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int ReplaceAllAny(int rep, int[] items)
        {
            int itemsLength = items.Length;
            if (itemsLength == 0 || this._size == 0) return 0;
            // Items equal to any entry of items become rep through Comp.ReplaceAny. An empty set
            // or an empty list returns 0 without a call.
            fixed (int* p = this._items, pitems = items) return Comp.ReplaceAny(p, this._size, pitems, itemsLength, rep, false);
        }
        
        /// <summary>
        /// Replace all items from start index in the collection if are equal with any searched item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="rep">New item.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int ReplaceAllAny(int startIndex, int rep, int[] items)
        {            
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int itemsLength = items.Length;
            if (itemsLength == 0 || startIndex == this._size) return 0;
            // Tail form of the set replacement, starting at startIndex.
            fixed (int* p = this._items, pitems = items) return Comp.ReplaceAny(p + startIndex, this._size - startIndex, pitems, itemsLength, rep, false);
        }
        
        /// <summary>
        /// Replace all items from start index in the collection if are equal with any searched item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="rep">New item.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int ReplaceAllAny(int startIndex, int count, int rep, int[] items)
        {
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int itemsLength = items.Length;
            if (itemsLength == 0 || count == 0) return 0;
            // Window form of the set replacement; an empty window returns 0 after the range check.
            fixed (int* p = this._items, pitems = items) return Comp.ReplaceAny(p + startIndex, count, pitems, itemsLength, rep, false);
        }
        
        /// <summary>
        /// Replace all items in the collection if are equal with any searched item.
        /// </summary>
        /// <param name="rep">New item.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int ReplaceAllAny(int rep, int* pf, int lf)
        {
            if (lf < 1 || this._size == 0) return 0;
            // Pointer-set form over the whole list; lf below 1 returns 0 without reading pf.
            fixed (int* p = this._items) return Comp.ReplaceAny(p, this._size, pf, lf, rep, false);
        }
        
        /// <summary>
        /// Replace all items from start index in the collection if are equal with any searched item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="rep">New item.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int ReplaceAllAny(int startIndex, int rep, int* pf, int lf)
        {            
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == this._size) return 0;
            // Pointer-set form over the tail.
            fixed (int* p = this._items) return Comp.ReplaceAny(p + startIndex, this._size - startIndex, pf, lf, rep, false);
        }
        
        /// <summary>
        /// Replace all items from start index in the collection if are equal with any searched item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="rep">New item.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Total count of matches.</returns>
        public unsafe int ReplaceAllAny(int startIndex, int count, int rep, int* pf, int lf)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return 0;
            // Pointer-set form over a window.
            fixed (int* p = this._items) return Comp.ReplaceAny(p + startIndex, count, pf, lf, rep, false);
        }
        
        /// <summary>
        /// Replace the last item in the collection that is equal to the item search, with the new item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="rep">New item.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceLastOf(int item, int rep)
        {
            if (this._size == 0) return -1;
            fixed (int* p = this._items)
            {
                int itemIndex = Comp.LastIndexOf(p, this._size, item);
                // The match is rewritten through the pinned pointer, since the index and the
                // pointer share the same base.
                if (itemIndex != -1) p[itemIndex] = rep;
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Replace the last item from start index in the collection that is equal to the item search, with the new item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="rep">New item.</param>
        /// <param name="startIndex">Start index.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceLastOf(int item, int rep, int startIndex)
        {            
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == this._size) return -1;
            fixed (int* p = this._items)
            {
                int itemIndex = Comp.LastIndexOf(p + startIndex, this._size - startIndex, item);
                // The relative hit becomes absolute in the same expression that indexes p, so the
                // write and the returned value agree.
                if (itemIndex != -1) p[itemIndex = itemIndex + startIndex] = rep;
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Replace the last item from start index search with a specific range in the collection that is equal to the item search, with the new item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="rep">New item.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceLastOf(int item, int rep, int startIndex, int count)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (int* p = this._items)
            {
                int itemIndex = Comp.LastIndexOf(p + startIndex, count, item);
                // Window form; the match is written at the absolute index that is also returned.
                if (itemIndex != -1) p[itemIndex = itemIndex + startIndex] = rep;
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Replace the last item in the collection that is equal to the item with the new item.
        /// </summary>
        /// <param name="rep">New item.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceLastOfAny(int rep, int[] items)
        {
            int itemsLength = items.Length;
            if (itemsLength == 0 || this._size == 0) return -1;
            fixed (int* p = this._items, pitems = items)
            {
                // The last item equal to any entry of items is overwritten with rep, and the
                // length stays the same.
                int removes = Comp.LastIndexOfAny(p, this._size, pitems, itemsLength, false);
                if (removes != -1) p[removes] = rep;
                return removes;
            }
        }
        
        /// <summary>
        /// Replace the last item from start index in the collection that is equal to the item with the new item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="rep">New item.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceLastOfAny(int startIndex, int rep, int[] items)
        {            
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int itemsLength = items.Length;
            if (itemsLength == 0 || startIndex == this._size) return -1;
            fixed (int* p = this._items, pitems = items)
            {
                int removes = Comp.LastIndexOfAny(p + startIndex, this._size - startIndex, pitems, itemsLength, false);
                // Tail form of the backward set replacement, with the index made absolute during
                // the write.
                if (removes != -1) p[removes = removes + startIndex] = rep;
                return removes;
            }
        }
        
        /// <summary>
        /// Replace the last item search from start index with a specific range in the collection that is equal to the item with the new item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="rep">New item.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceLastOfAny(int startIndex, int count, int rep, int[] items)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int itemsLength = items.Length;
            if (itemsLength == 0 || count == 0) return -1;
            fixed (int* p = this._items, pitems = items)
            {
                int removes = Comp.LastIndexOfAny(p + startIndex, count, pitems, itemsLength, false);
                // Window form of the backward set replacement.
                if (removes != -1) p[removes = removes + startIndex] = rep;
                return removes;
            }
        }
        
        /// <summary>
        /// Replace the last item in the collection that is equal to the item with the new item.
        /// </summary>
        /// <param name="rep">New item.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceLastOfAny(int rep, int* pf, int lf)
        {
            if (lf < 1 || this._size == 0) return -1;
            fixed (int* p = this._items)
            {
                int removes = Comp.LastIndexOfAny(p, this._size, pf, lf, false);
                // Pointer-set form over the whole list; lf below 1 changes nothing and returns -1.
                if (removes != -1) p[removes] = rep;
                return removes;
            }
        }
        
        /// <summary>
        /// Replace the last item from start index in the collection that is equal to the item with the new item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="rep">New item.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceLastOfAny(int startIndex, int rep, int* pf, int lf)
        {            
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == this._size) return -1;
            fixed (int* p = this._items)
            {
                int removes = Comp.LastIndexOfAny(p + startIndex, this._size - startIndex, pf, lf, false);
                // Pointer-set form over the tail.
                if (removes != -1) p[removes = removes + startIndex] = rep;
                return removes;
            }
        }

        /// <summary>
        /// Replace the last item search from start index with a specific range in the collection that is equal to the item with the new item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="rep">New item.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceLastOfAny(int startIndex, int count, int rep, int* pf, int lf)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            fixed (int* p = this._items)
            {
                int removes = Comp.LastIndexOfAny(p + startIndex, count, pf, lf, false);
                // Pointer-set form over a window.
                if (removes != -1) p[removes = removes + startIndex] = rep;
                return removes;
            }
        }
        
        /// <summary>
        /// Replace the first item in the collection that is equal to the item search with the new item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="rep">New item.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceOf(int item, int rep)
        {
            if (this._size == 0) return -1;
            fixed (int* p = this._items)
            {
                // The first match from the front is overwritten in place; -1 means nothing
                // changed.
                int itemIndex = Comp.IndexOf(p, this._size, item);
                if (itemIndex != -1) p[itemIndex] = rep;
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Replace the first item from start index in the collection that is equal to the item search with the new item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="rep">New item.</param>
        /// <param name="startIndex">Start index.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceOf(int item, int rep, int startIndex)
        {            
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == this._size) return -1;
            fixed (int* p = this._items)
            {
                int itemIndex = Comp.IndexOf(p + startIndex, this._size - startIndex, item);
                // Tail form of the first-match replacement, returning the absolute index.
                if (itemIndex != -1) p[itemIndex = itemIndex + startIndex] = rep;
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Replace the first item from start index search with a specific range in the collection that is equal to the item search with the new item.
        /// </summary>
        /// <param name="item">Item to search.</param>
        /// <param name="rep">New item.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceOf(int item, int rep, int startIndex, int count)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (int* p = this._items)
            {
                // Window form; only a match inside startIndex..startIndex+count is rewritten.
                int itemIndex = Comp.IndexOf(p + startIndex, count, item);
                if (itemIndex != -1) p[itemIndex = itemIndex + startIndex] = rep;
                return itemIndex;
            }
        }
        
        /// <summary>
        /// Replace the first item in the collection that is equal to the item.
        /// </summary>
        /// <param name="rep">New item.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceOfAny(int rep, int[] items)
        {
            int itemsLength = items.Length;
            if (itemsLength == 0 || this._size == 0) return -1;
            fixed (int* p = this._items, pitems = items)
            {
                // First item equal to any entry of items is overwritten with rep.
                int removes = Comp.IndexOfAny(p, this._size, pitems, itemsLength, false);
                if (removes != -1) p[removes] = rep;
                return removes;
            }
        }
        
        /// <summary>
        /// Replace the first item from start index in the collection that is equal to the item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="rep">New item.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceOfAny(int startIndex, int rep, int[] items)
        {            
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int itemsLength = items.Length;
            if (itemsLength == 0 || startIndex == this._size) return -1;
            fixed (int* p = this._items, pitems = items)
            {
                // Tail form of the first set-match replacement.
                int removes = Comp.IndexOfAny(p + startIndex, this._size - startIndex, pitems, itemsLength, false);
                if (removes != -1) p[removes = removes + startIndex] = rep;
                return removes;
            }
        }
        
        /// <summary>
        /// Replace the first item search from start index with a specific range in the collection that is equal to the item with the new item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="rep">New item.</param>
        /// <param name="items">Items to search.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceOfAny(int startIndex, int count, int rep, int[] items)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int itemsLength = items.Length;
            if (itemsLength == 0 || count == 0) return -1;
            fixed (int* p = this._items, pitems = items)
            {
                // Window form of the first set-match replacement.
                int removes = Comp.IndexOfAny(p + startIndex, count, pitems, itemsLength, false);
                if (removes != -1) p[removes = removes + startIndex] = rep;
                return removes;
            }
        }
        
        /// <summary>
        /// Replace the first item in the collection that is equal to the item.
        /// </summary>
        /// <param name="rep">New item.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceOfAny(int rep, int* pf, int lf)
        {
            if (lf < 1 || this._size == 0) return -1;
            fixed (int* p = this._items)
            {
                // Pointer-set form over the whole list.
                int removes = Comp.IndexOfAny(p, this._size, pf, lf, false);
                if (removes != -1) p[removes] = rep;
                return removes;
            }
        }
        
        /// <summary>
        /// Replace the first item from start index in the collection that is equal to the item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="rep">New item.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceOfAny(int startIndex, int rep, int* pf, int lf)
        {            
            if (startIndex > this._size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == this._size) return -1;
            fixed (int* p = this._items)
            {
                // Pointer-set form over the tail.
                int removes = Comp.IndexOfAny(p + startIndex, this._size - startIndex, pf, lf, false);
                if (removes != -1) p[removes = removes + startIndex] = rep;
                return removes;
            }
        }

        /// <summary>
        /// Replace the first item search from start index with a specific range in the collection that is equal to the item with the new item.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Range of search.</param>
        /// <param name="rep">New item.</param>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="lf">Pointer array length.</param>
        /// <returns>Index match, else is -1.</returns>
        public unsafe int ReplaceOfAny(int startIndex, int count, int rep, int* pf, int lf)
        {            
            if (startIndex + count > this._size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            fixed (int* p = this._items)
            {
                // Pointer-set form over a window.
                int removes = Comp.IndexOfAny(p + startIndex, count, pf, lf, false);
                if (removes != -1) p[removes = removes + startIndex] = rep;
                return removes;
            }
        }
        
        /// <summary>
        /// Suffix test: the last array2.Length items must equal array2, so at length 6 a 2-item
        /// array is compared with slots 4 and 5. An empty array matches any list, and a longer
        /// array does not match.
        /// </summary>
        public unsafe bool EndsWith(int[] array2)
        {
            int ssize = array2.Length;
            if (ssize < 2) return (ssize == 0 || (this._size != 0 && array2[0] == this._items[this._size - 1]));
            if (ssize > this._size) return false;
            fixed (int* a = this._items, b = array2) return Comp.Equal(a + (this._size - ssize), b, ssize);
        }
        
        /// <summary>
        /// Pointer suffix test with the same count rules as the pointer prefix test: 0 gives true,
        /// 1 compares the last item, and a negative count throws.
        /// </summary>
        public unsafe bool EndsWith(int* p2, int count)
        {
            if (count < 2)
            {
                if (count == 1) return this._size != 0 && this._items[this._size - 1] == *p2;
                if (count == 0) return true;
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (count > this._size) return false;
            fixed (int* p = this._items) return Comp.Equal(p + (this._size - count), p2, count);
        }
        
        /// <summary>
        /// Forwards to Equals(int[]), which already tests whether the list begins with array2.
        /// </summary>
        public bool StartsWith(int[] array2)
        {
            return this.Equals(array2);
        }
        
        /// <summary>
        /// Forwards to the pointer Equals, which is a prefix test over count ints.
        /// </summary>
        public unsafe bool StartsWith(int* p2, int count)
        {
            return this.Equals(p2, count);
        }
        
        /// <summary>
        /// Appends the stream bytes, with a length and read with a byte buffer<br />
        /// USER MANUAL: this.Append(stream, maxCount, close);.
        /// </summary>
        /// <param name="stream">Source data.</param>
        /// <param name="maxCount">Max stream bytes length to append.</param>
        /// <param name="close">Last operation.</param>
        /// <returns>Total count of items added.</returns>
        public unsafe int Append(Stream stream, int maxCount, bool close)
        {
            // Serializer.CalcStreamReadItems adjusts maxCount by reference, given an item size of
            // 4. From here on it is used as the number of items to read.
            Serializer.CalcStreamReadItems(stream, ref maxCount, 4);
            // With nothing to read, close is handled here directly; on the reading path it is
            // passed to Serializer.StreamReadItems instead.
            if (maxCount != 0)
            {
                // Room for the whole request is made first, then the stream is read straight into
                // the free slots after the length. The length grows only by the count the reader
                // returns.
                this.EnsureAppend(maxCount);
                fixed (int* p = this._items) maxCount = Serializer.StreamReadItems(stream, close, p + this._size, maxCount, 4, null, 0);
                this._size += maxCount;
            }
            else if (close) stream.Close();
            // The return value counts items, not bytes.
            return maxCount;
        }

        /// <summary>
        /// Inserts the items read from the stream at startIndex.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="stream">Source data.</param>
        /// <param name="maxLR">Max items to read.</param>
        /// <param name="close">Last operation.</param>
        /// <returns>Total count of items added.</returns>
        public unsafe int Insert(int startIndex, Stream stream, int maxLR, bool close)
        {
            // Inserting at the end is an append. Otherwise Reserve opens maxLR slots at
            // startIndex, the stream is read into them, and slots it did not fill are removed
            // again, so the following items close up.
            if (startIndex == this._size) return this.Append(stream, maxLR, close);
            if (startIndex < 0 || startIndex > this._size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            Serializer.CalcStreamReadItems(stream, ref maxLR, 4);
            if (maxLR != 0)
            {
                this.Reserve(startIndex, maxLR);
                int read;
                fixed (int* p = this._items) read = Serializer.StreamReadItems(stream, close, p + startIndex, maxLR, 4, null, 0);
                if (read != maxLR) this.RemoveRange(startIndex + read, maxLR - read);
                return read;
            }
            else if (close) stream.Close();
            return 0;
        }

        /// <summary>
        /// Replace items from start index to the collection end with the items read from the stream.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="stream">Source data.</param>
        /// <param name="maxLR">Max items to read.</param>
        /// <param name="close">Last operation.</param>
        /// <returns>Total count of items added.</returns>
        public int ReplaceRange(int startIndex, Stream stream, int maxLR, bool close)
        {
            // Truncates at startIndex and then appends what the stream yields, so the old tail is
            // dropped even if the stream gives nothing.
            if (startIndex < 0 || startIndex > this._size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            this._size = startIndex;
            return this.Append(stream, maxLR, close);
        }
        
        /// <summary>
        /// Replaces count items at startIndex with up to maxLR items read from the stream. Count 0
        /// becomes an insert, and a span ending exactly at the end becomes the truncate-and-append
        /// form. A span past the end or a negative value throws.
        /// </summary>
        public unsafe int ReplaceRange(int startIndex, int count, Stream stream, int maxLR, bool close)
        {
            if (count < 1)
            {
                if (count == 0) return this.Insert(startIndex, stream, maxLR, close);
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            int index = startIndex + count;
            if (index >= this._size)
            {
                if (index == this._size) return this.ReplaceRange(startIndex, stream, maxLR, close);
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
            }
            Serializer.CalcStreamReadItems(stream, ref maxLR, 4);
            // If the data fits inside the span, it is read in place over the old items and the
            // unfilled rest of the span is removed. Example: count 5 with 3 items read removes 2
            // items at startIndex + 3; when the stream offers nothing, the whole span goes.
            if (maxLR <= count)
            {
                if (maxLR != 0) fixed (int* p = this._items) maxLR = Serializer.StreamReadItems(stream, close, p + startIndex, maxLR, 4, null, 0);
                else if (close) stream.Close();
                if (maxLR < count) this.RemoveRange(startIndex + maxLR, count - maxLR);
                return maxLR;
            }
            // Otherwise the span is widened by reserving maxLR - count slots after it, then up to
            // maxLR items are read from startIndex, and reserved slots the stream did not fill are
            // removed. Example: count 2, maxLR 5 and 4 items read reserve 3 slots, then remove 1
            // at startIndex + 4.
            this.Reserve(startIndex + count, maxLR - count);
            fixed (int* p = this._items) index = Serializer.StreamReadItems(stream, close, p + startIndex, maxLR, 4, null, 0);
            if (index != maxLR) this.RemoveRange(startIndex + index, maxLR - index);
            return index;
        }

        /// <summary>
        /// Value to another bytes collection optained from a conversion.
        /// </summary>
        /// <param name="col">Destine bytes collection.</param>
        /// <returns>Total bytes count.</returns>
        public unsafe int BytesWrite(Bytes col)
        {
            // Appends the live items to col as raw bytes, 4 per item in the process's native byte
            // order, so 3 items give 12 bytes. An empty list appends nothing and returns 0.
            if (this._size != 0)
            {
                int byteCount = this._size * 4;
                fixed (int* p = this._items) col.Append((byte*)p, byteCount);
                return byteCount;
            }
            return 0;
        }

        /// <summary>
        /// Value to another bytes collection optained from a conversion.
        /// </summary>
        /// <param name="col">Destine bytes collection.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="count">Number of items.</param>
        /// <returns>Total bytes count.</returns>
        public unsafe int BytesWrite(Bytes col, int startIndex, int count)
        {
            // The byte count is the item count times 4, stored back in count, so the return value
            // is in bytes, not items.
            if (startIndex < 0 || count < 0 || startIndex + count > this._size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
            {
                count *= 4;
                fixed (int* p = this._items) col.Append((byte*)(p + startIndex), count);
            }
            return count;
        }

        /// <summary>
        /// Appends the items read from a bytes pointer.
        /// </summary>
        /// <param name="bytes">Source bytes pointer.</param>
        /// <param name="bytesCount">Total bytes count.</param>
        /// <returns>Total count of items added.</returns>
        public unsafe int Append(byte* bytes, int bytesCount)
        {
            // The byte count is cut to whole items, so 10 bytes append 2 items and the last 2
            // bytes are ignored. The return value counts items.
            bytesCount /= 4;
            if (bytesCount != 0) this.Append((int*)bytes, bytesCount);
            return bytesCount;
        }
        
        /// <summary>
        /// Byte form of the pointer Insert: whole 4-byte groups become items at startIndex and
        /// trailing bytes are dropped. Fewer than 4 bytes insert nothing, without checking
        /// startIndex.
        /// </summary>
        public unsafe int Insert(int startIndex, byte* bytes, int bytesCount)
        {
            bytesCount /= 4;
            if (bytesCount != 0) this.Insert(startIndex, (int*)bytes, bytesCount);
            return bytesCount;
        }
        
        /// <summary>
        /// Byte form of the truncate-and-append ReplaceRange. Unlike the int-array form, fewer than
        /// 4 bytes leave the list untouched instead of truncating it at startIndex.
        /// </summary>
        public unsafe int ReplaceRange(int startIndex, byte* bytes, int bytesCount)
        {
            bytesCount /= 4;
            if (bytesCount != 0) this.ReplaceRange(startIndex, (int*)bytes, bytesCount);
            return bytesCount;
        }
        
        /// <summary>
        /// Byte form of the span ReplaceRange: whole 4-byte groups replace count items at
        /// startIndex. Fewer than 4 bytes change nothing, so the span is kept, not removed.
        /// </summary>
        public unsafe int ReplaceRange(int startIndex, int count, byte* bytes, int bytesCount)
        {
            bytesCount /= 4;
            if (bytesCount != 0) this.ReplaceRange(startIndex, count, (int*)bytes, bytesCount);
            return bytesCount;
        }
    }
}
