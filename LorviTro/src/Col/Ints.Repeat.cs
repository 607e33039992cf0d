/*
 * Keeps a growable column of int values in a backing array, _items, whose first _size slots are
 * live data and whose length is tracked in _cap. Appends and inserts go through EnsureAppend or
 * Reserve, which size new storage with newMinCap and round and carry the live values across.
 * Capacity only shrinks through Compact, ClearCompact or assigning Array. Most overloads taking
 * int[] check the source range, pin it and forward to an int* overload, and range methods check
 * startIndex and count against Length, not capacity. Bulk work goes to the Mem helpers on pinned
 * pointers, so any call that can reallocate must come before the fixed block that uses _items.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LorviTro.Col
{
  /// <summary>
  /// Ints column. The index access is not protected by a lock. 
  /// </summary>
  public sealed unsafe partial class Ints
   {
      /// <summary>	Default capacity.</summary>
      public const int DefaultCapacity = 4;

      /// <summary>
      /// Extra capacity added when a block is copied into a new array.
      /// </summary>
      const int sumCap = 2;

      /// <summary>
      /// Flag bit of the exact append mode.
      /// </summary>
      const uint appendExactBit = 0x100;

      /// <summary>
      /// _size is the logical length, and only positions 0 to _size-1 hold column data. _cap is
      /// kept equal to the length of _items, and both are zero while _items is null. Range checks
      /// throughout compare against _size, not _cap.
      /// </summary>
      int _size, _cap;
      /// <summary>
      /// Option bits; only appendExactBit is read or written here, through AppendExact.
      /// </summary>
      uint _flags;
      /// <summary>
      /// Backing array, null after zero-capacity construction, ClearCompact, or Compact of an empty
      /// column. Pinning a null array yields a null pointer, so the size guards in front of most
      /// fixed blocks keep the helpers from touching it.
      /// </summary>
      int[] _items;
    #region +++++++++++++++++++++++++++++++++++++++++++++   Constructor   ++++++++++

			/// <summary>  Create a new instance of  ColInts class. 
			/// The initial capacity is zero. So the Array returns null.
			/// </summary>
			public Ints() { }
			/// <summary>  Create a new instance of  ColInts class with specified capacity. 
			/// <para>If the cap is zero the Array returns null. </para></summary>
			/// <param name="cap">Initial new array capacity.</param>
			public Ints(int cap)
			{
				// A zero capacity leaves _items null and _cap zero instead of allocating an empty
				// array. A negative cap throws from the array allocation itself.
				if(cap != 0)
				{
					_items = new int[cap];
					_cap = cap;
				}
			}
      /// <summary>Create a new instance of  ColInts class with exact append flag.</summary>
			/// <param name="appendExact">Exact append flag.</param>
      public Ints(bool appendExact) 
      {
        // Only the flag is set and nothing is allocated. The first single Append then grows
        // through newMinCap in exact mode, which asks for round(0 + 1).
        if (appendExact)
          _flags = appendExactBit;
      }
      /// <summary>  Create a new instance of  ColInts class with specified capacity and append exact flag. 
      /// <para>If the cap is zero the Array returns null. </para></summary>
      /// <param name="cap">Initial new array capacity.</param>
			/// <param name="appendExact">Exact append flag.</param>
      public Ints(bool appendExact, int cap)
        : this(cap)
      {
        // The capacity constructor has already run, so the flag is applied on top of an allocated
        // array.
        if (appendExact)
          _flags = appendExactBit;
      }
      /// <summary>Create a specified instance of ColInts.</summary>
			/// <param name="cap">The new capacity.</param>
			/// <param name="count">Assign Count property. The elements are not initialized.</param>
			public Ints(int cap, int count) 
			{ 
				// count must lie in 0..cap. With cap zero, only count zero passes and nothing is
				// allocated. The slots below count come from new int[], which the runtime
				// zero-fills.
				if(count < 0 || count > cap)
					throw new ArgumentOutOfRangeException("cap,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

				if(cap != 0)
				{
					_items = new int[cap];
					_size = count;
          _cap = cap;
				}
			} 

			/// <summary>Create a specified instance and Length = capacity if countCap is true.</summary>
      /// <param name="cap">The new capacity.</param>
			/// <param name="countCap"> True make Count property = capacity.</param>
			public Ints(int cap, bool countCap)// capacity and count
			{
				// With countCap true, the whole zero-filled array becomes live data; cap 8 gives
				// Length 8 of zeros.
				if(cap != 0)
				{
					_items = new int[cap];
					_cap = cap;
					if(countCap)
						_size = cap;
				}
			}

			/// <summary>
			/// Initial a wrapper array in the ColInts class. To get or set use a direct reference to array.
			/// </summary>
			/// <param name="arr">Array type int to be wrapper.</param>
			/// <param name="asRef">True keeps the passed reference as internal array.
			/// False copies the array.</param>
			public Ints(int[] arr, bool asRef)
        : this(arr, asRef, (arr == null) ? 0 : arr.Length)
        {
			}

      /// <summary>
      /// Initial a wrapper array in the ColInts class. To get or set use a direct reference to array.
      /// </summary>
      /// <param name="arr">Array type int to be wrapper.</param>
      /// <param name="asRef">True keeps the passed reference as internal array.
      /// False copies the array.</param>
      /// <param name="iLength">The logical length of the column.</param>
      public Ints(int[] arr, bool asRef, int iLength)
			{
				// A negative iLength falls through to the throw at the end. iLength zero returns
				// early: it wraps arr as an empty column with arr.Length capacity only when asRef
				// is set and arr is non-null, and otherwise leaves the column unallocated.
				if(iLength < 1)
				{ 
					if(iLength == 0)
					{
						if(asRef && arr != null)
						{
							_items = arr;
							_cap = arr.Length;
						}
						return;
					}
				}
				else if(arr != null)
				{ 
					// In reference mode the caller's array becomes the backing store. Writes
					// through either reference are seen by both until a grow replaces _items. An
					// iLength larger than arr.Length drops to the throw.
					if(asRef)
					{ 
						_cap = arr.Length;
						if(iLength <= _cap)
						{
							_items = arr;
							_size = iLength;
							return;
						}
					}
					else
					{
            // In copy mode the capacity comes from MultMajor on iLength plus sumCap; iLength 10
            // reaches it as 12 with step 4. Clone is given the source range 0..iLength and that
            // capacity as the target length.
            _cap = Uti.Calc.MultMajor(iLength + sumCap, 4, false);
            _size = iLength;
            _items = Arr.ArrGeneral.Clone(arr, 0, iLength, 0, _cap);
						return;
					}
				}
				// Reached for a negative iLength, for a null arr with a positive iLength, or for a
				// referenced array shorter than iLength.
				throw new ArgumentOutOfRangeException("iLength", iLength, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			/// <summary>
			/// Create a new instance of ColInts and copy block from given array.
      /// <para>The initial capacity will have a minimum of 2 elements 
      /// more than the block size.</para>
			/// </summary>
			/// <param name="arr">Source array.</param>
			public Ints(int[] arr) 
      :this(arr, 0, (arr == null) ? 0 : arr.Length, sumCap)
			{
			}

			/// <summary>
			/// Create a new instance of ColInts and copy block from given array between position 0 and specified count.
      /// <para>The length will be equal to count. If the source array a length lesser than count, and exception will be thrown. </para>
			/// </summary>
			/// <param name="arr">Source array.</param>
			/// <param name="count">Assign Count property. Copy count elements from source array. Copy text from start of source array.</param>
			public Ints(int[] arr, int count) : this(arr, 0, count, sumCap)
			{
			}

			/// <summary>Create a new instance of ColInts and copy block from given array. 
      /// <para>The initial capacity will have a minimum of 2 elements 
      /// more than the block size.</para>
			/// <para>The block begin in specific index (arrIndex).</para>
			/// </summary>
			/// <param name="arr">Source array.</param>
			/// <param name="arrIndex"> Position in source array.</param>
			/// <param name="count">Set the Length.</param>
			public Ints(int[] arr, int arrIndex, int count) : this(arr, arrIndex, count, sumCap)
			{
			}
      
      /// <summary>Create a new instance of ColInts and copy block from given array. 
      /// <para>The initial capacity will be count + extraCap. If extraCap is negative or zero the capacity will be equals 
      /// to block size using a formula.</para>
      /// <para>The block begin in specific index (arrIndex).</para>
      /// </summary>
      /// <param name="arr">Source array.</param>
      /// <param name="arrIndex"> Position in source array.</param>
			/// <param name="count">Set the Length.</param>
      /// <param name="extraCap"> Extra capacity added to block size.</param>
      public Ints(int[] arr, int arrIndex, int count, int extraCap) 
      {
        // An empty block starting at 0 is allowed. With a positive extraCap it preallocates
        // AddIfOdd(extraCap) slots; Ints(null) reaches here with extraCap 2. A negative count, or
        // count zero with a nonzero arrIndex, ends at the throw.
        if (count < 1)
        {
          if (count == 0 && arrIndex == 0)
          {
            if (extraCap > 0)
            {
              _cap = Uti.Calc.AddIfOdd(extraCap);
              _items = new int[_cap];
            }
            return;
          }
        }
        else if (arrIndex >= 0 && arrIndex + count <= arr.Length)
        {
          // Capacity is count plus any positive extraCap, passed through AddIfOdd; a block of 5
          // with the default sumCap hands 7 to the helper. A non-positive extraCap adds nothing.
          _items = new int[_cap = Uti.Calc.AddIfOdd(count + (extraCap > 0 ? extraCap : 0))];

          // Both arrays are pinned so count ints starting at arrIndex go into the start of the new
          // block.
          fixed (int* p1 = arr, p2 = _items)
            Mem.General.Copy(p1 + arrIndex, p2, count);

          _size = count;
          return;
        }
        throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      } 
      #endregion

      #region +++++++++++++++++++++++++++++++++++++++++++++   GROW METHODS   ++++++++++
      /// <summary>
      /// Each grow request is raised by sumCap before MultMajor applies its step of 4. A request
      /// for 10 items reaches MultMajor as 12.
      /// </summary>
      private int round(int minItems)
      {
        return Uti.Calc.MultMajor(minItems + sumCap, 4, true);
      }

      /// <summary>
      /// Computes the capacity needed to add sum items, starting from the logical length _size
      /// rather than _cap. Exact mode asks only for _size + sum plus round's headroom. Otherwise
      /// the growth factor shrinks as the column gets larger, trading spare memory against the
      /// number of reallocations.
      /// </summary>
      private int newMinCap(int sum)
      {
        if (AppendExact)
          return round(_size + sum);

        int cur = _size;

        // Single-item growth: an empty column returns 2 without rounding. Up to 4096 items the
        // length doubles, then the tiers are 1.5x, 1.25x, 1.125x and 1.0625x. _size 100 gives
        // round(200), and _size 10000 gives round(15000).
        if (sum == 1)
        {
          if (cur == 0)
            return 2;
          else if (cur <= 4 * 1024)
            return round(cur << 1);
          else if (cur <= 128 * 1024)
            return round(cur + (cur >> 1));
          else if (cur <= 1024 * 1024)
            return round(cur + (cur >> 2));
          else if (cur <= 8 * 1024 * 1024)
            return round(cur + (cur >> 3));
          else
            return round(cur + (cur >> 4));
        }

        // The first bulk add into an empty column sizes from sum alone. 3 items give round(7), 100
        // give round(200), and 1000 give round(1500).
        if (cur == 0)
        {
          if (sum <= 4)
            return round(sum + 4);
          else if (sum <= 128)
            return round(sum << 1);
          else if (sum <= 4 * 1024)
            return round(sum + (sum >> 1));
          else if (sum <= 128 * 1024)
            return round(sum + (sum >> 2));
          else if (sum <= 1024 * 1024)
            return round(sum + (sum >> 3));
          else
            return round(sum + (sum >> 4));
        }

        // Small batches, or batches smaller than what is already stored, grow from the current
        // length. Up to 4096 items, a batch smaller than cur doubles it; otherwise the result is
        // 1.5 cur plus sum. Example: cur 3, sum 4 gives round(3 + 1 + 4) = round(8); cur 100, sum
        // 3 gives round(200).
        if (sum <= 4 || cur > sum)
        {
          if (cur <= 4 * 1024)
            return cur > sum ? round(cur << 1) : round(cur + (cur >> 1) + sum);
          else if (cur <= 128 * 1024)
            return round(cur + (cur >> 2) + sum);
          else if (cur <= 1024 * 1024)
            return round(cur + (cur >> 3) + sum);
          else if (cur <= 8 * 1024 * 1024)
            return round(cur + (cur >> 4) + sum);
          else
            return round(cur + (cur >> 5) + sum);
        }

        // Remaining case: a batch larger than 4 and at least as big as the current length. Only a
        // small fraction of cur is added on top of sum, and above 1M items none is. Example: cur
        // 100, sum 500 gives round(100 + 12 + 500) = round(612).
        if (cur <= 4 * 1024)
          return round(cur + (cur >> 3) + sum);
        else if (cur <= 128 * 1024)
          return round(cur + (cur >> 4) + sum);
        else if (cur <= 1024 * 1024)
          return round(cur + (cur >> 5) + sum);
        else
          return round(cur + sum);
      }

      /// <summary>
      /// Allocates an empty array of round(minItems) slots and records its size in _cap. It copies
      /// nothing and does not assign _items, so the caller must fill and store it.
      /// </summary>
      int[] newArrayMin(int minItems) 
      {
        return new int[_cap = round(minItems)];
      }

      /// <summary>
      /// Sized by the growth policy for adding sumItems. Used where the caller copies the old
      /// values around a gap itself, as Reserve and SetLength do.
      /// </summary>
      int[] newArraySum(int sumItems) 
      {
        return new int[_cap = newMinCap(sumItems)];
      }

      /// <summary>
      /// Swaps in an array of exactly items slots and copies the first _size values; slots beyond
      /// _size are not carried over. Callers pass items of at least _size. The copy is skipped when
      /// _size is zero, which also avoids pinning a null _items.
      /// </summary>
      void setCapacity(int items) 
      {
        int[] arr = new int[items];
        if (_size > 0)
          fixed(int * pa = _items, pb = arr )
            Mem.General.Copy(pa, pb, _size );
        _items = arr; 
        _cap = items;
      }
      #endregion

      #region +++++++++++++++++++++++++++++++++++++++++++++++  Properts  ++++++++++

      /// <summary>
      /// Use a exactly length for the new Arrays. If the appends exceeds the capacity
      /// then make the capacity fit the length of block.
      /// Otherwise if bit off, the Capacity increases by a growth formula.
      /// </summary>
      public bool AppendExact
      {
        get
        {
          return (_flags & appendExactBit) != 0;
        }
        // Changing the flag affects only later grows; the current capacity is left as it is.
        set
        {
          if (value)
            _flags |= appendExactBit;
          else
            _flags &= ~appendExactBit;
        }
      }

      /// <summary>
      /// Direct reference to the internal array. This array has got a length equal the capacity. 
      /// If you need a array with length equal to 
      /// actual fields set in the column use <see cref="ArrayCompact"/> or <see cref="ArrayCopy"/>.
      /// <para>Try not re-assign the reference to the array.</para>
      /// </summary>
      public int[] Array
			{
				get
				{
					return _items ;
				}
				// A new array makes its whole length live data: Length and Capacity both become
				// value.Length, and null resets both to zero. The array is held by reference, so
				// the caller keeps write access to the column's storage.
				set
				{
					if(value != null)
						_cap = _size = value.Length;
          else
            _cap = _size = 0;
					
					_items = value;
				}
			}

      /// <summary>
			/// An array with exact Length. Returns the internal array when Length equals Capacity.
			/// </summary>
      public int[] ArrayCompact
      {
        get
        { 
          // With no capacity, the shared ArrayEmptyInt is returned. When the array is exactly
          // full, the internal array itself is returned, so writes into the result change the
          // column. Otherwise a trimmed copy of _size elements is made.
          if(_cap == 0)
            return Arr.ArrGeneral.ArrayEmptyInt;
          else if (_size == _cap)
            return _items;
          else
            return Arr.ArrGeneral.Clone(_items, 0, _size, 0, _size);
        }
      }

      /// <summary>
      /// The getter always produces a separate array of the live values, or ArrayEmptyInt when
      /// empty. The setter replaces the contents with the values of the given array.
      /// </summary>
      public int[] ArrayCopy
      {
        get
        {
          if (_size != 0)
            return Arr.ArrGeneral.Clone(_items, 0, _size, 0, _size);
          else
            return Arr.ArrGeneral.ArrayEmptyInt;
        }
        set
        { 
          // Length is set first. A null or empty value only truncates to zero and leaves the
          // stored values and the capacity untouched.
          _size = value == null ? 0 : value.Length;

          if (_size != 0)
          {
            // When the new content does not fit, an array sized by round(_size + sumCap) replaces
            // _items. Nothing is copied from the old one, because every live slot is overwritten
            // next. For 10 values, MultMajor receives 14.
            if (_cap < _size)
              _items = newArrayMin(_size + sumCap);

            fixed (int* p1 = value, p2 = _items)
              Mem.General.Copy(p1, p2, _size);
          }
        }
      }

      /// <summary>
      /// The internal capacity of block (internal array).
      /// <para>To ensure that your ColInts has correct capacity, set the value of property.</para>
      /// </summary>
			public int Capacity
			{
				get
				{
          return _cap ;
				}
				// Only growth is honoured: values at or below the current capacity are ignored, so
				// this never shrinks storage (Compact does that). A request for 10 reaches
				// MultMajor as 12.
				set
				{
          if (value > _cap)
            setCapacity(round(value));
				}
			}

      /// <summary>
      /// Return the logical nuber of fields that contains legitime datas.
      /// </summary>
      public int Length
      {
        get
        {
          return _size ;
        }
        set
        {
					// Length may move anywhere in 0..Capacity without touching the array. Raising
					// it exposes whatever values were left in those slots, or zeros if they were
					// never written.
					if(value > _cap || value < 0 )
						throw new ArgumentOutOfRangeException("value", value, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

					_size = value;
        }
      }

      /// <summary>
			/// Indexer of the internal array.
      /// </summary>
      public int this[int index]
      {
        get
        {
          // Positions at or past Length are rejected even when capacity exists behind them, so
          // reading a spare slot needs Length raised first.
          if (_size <= index)
            throw new ArgumentOutOfRangeException("index", index, Lit.Errors.SUPERIOR_ARRAY);
          return _items[index];
        }
        set
        {
          if(index < _size) 
            _items[index] = value;
          else
            throw new ArgumentOutOfRangeException("index", index, Lit.Errors.SUPERIOR_ARRAY);
        }
      }
      
      #endregion
      #region /////////////////////////////////////////////////////    METODOS    //////////

      /// <summary>
      /// Adds an element to the end of array.
      /// </summary>
      /// <param name="item">Element to add.</param>
      public void Append(int item)
      {
          // EnsureAppend must run first because it can replace _items. The write then lands in the
          // slot at the old _size, which the post-increment counts.
          EnsureAppend();
          _items[_size++] = item;
      }

      /// <summary>
      /// Adds the same element a number of times to the array end.
      /// </summary>
      /// <param name="item">Element to add.</param>
      /// <param name="count">Count the occurrences of the same element.</param>
      public void Append(int item, int count)
      {
          // A zero item takes the AppendBlank path, which clears the new slots instead of filling
          // them. Count zero passes through every branch and does nothing, and a negative count
          // with item zero is reported by AppendBlank.
          if (item == 0)
          {
            AppendBlank(count);
          }
          else if (count > 1)
          {
            // Capacity is ensured before pinning, so the fixed pointer refers to the array that
            // will be kept.
            EnsureAppend(count);
            fixed(int* p = _items)
              Mem.General.Fill(p + _size, count, item);
            _size += count;
          }
          else if (count == 1)
          {
            Append(item);
          }
          else if (count < 0)
          {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
          }
      }

      /// <summary> Values defined zero.
      /// </summary>
      public void AppendBlank()
      {
        EnsureAppend();
        _items[_size++] = 0;
      }

      /// <summary> Values defined zero.
      /// </summary>
      /// <param name="count">Count of values zero.</param>
      public void AppendBlank(int count)
      {
        // A count above one clears the new slots in bulk. This matters because slots past _size
        // may still hold values left by Clear, RemoveRange or a shorter Length.
        if (count > 1)
        {
          EnsureAppend(count);
          fixed (int* p = _items)
            Mem.General.Clean(p + _size, count);
          _size += count;
        }
        else if (count == 1)
        {
          AppendBlank();
        }
        else if (count < 0)
        {
          throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }
      }

      /// <summary>
      /// Appends all the array to the end of column.
      /// </summary>
      /// <param name="arr">Source elements.</param>
      public void Append(int[] arr)
      {
        // Pinning happens only for non-empty input; the pointer overload then does the growth and
        // the copy.
        int count = arr.Length;
        if (count != 0)
        {
          fixed (int* pr = arr)
            this.Append(pr, count);
        }
      }

      /// <summary>
      /// Appends all block of array to the end of column 
      /// </summary>
      /// <param name="arr">Source elements. Copy text from start of source array.</param>
      /// <param name="count">Copy count elements from source array.</param>
      public void Append(int[] arr, int count)
      {
        // Only the upper bound is checked here. Zero skips the work, and a negative count is
        // rejected by the pointer overload.
        if (arr.Length < count)
          throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);

        if (count != 0)
        {
          fixed (int* pr = arr)
            Append(pr, count);
        }
      }

      /// <summary>
      /// Appends all block of array to the end of column 
      /// </summary>
      /// <param name="arr">Source elements.</param>
      /// <param name="arrIndex">Position in source array</param>
      /// <param name="count">Copy count elements from source array.</param>
      public void Append(int[] arr, int arrIndex, int count)
      {
        // Checks that the block arrIndex..arrIndex+count lies inside arr. A negative count can
        // pass this test and is then rejected by the pointer overload.
        if(arrIndex < 0 || arr.Length < arrIndex + count)
          throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count != 0)
        {
          fixed (int* p1 = arr)
            Append(p1 + arrIndex, count);
        }
      }

      /// <summary>
      /// Appends all block of array to the end of column 
      /// </summary>
      /// <param name="arr">Source elements.</param>
			/// <param name="count">Copy count elements from source array.</param>
      public void Append(int* arr, int count)
      {
        // arr must point at count readable ints; nothing here can check that. EnsureAppend comes
        // before the fixed block because it may reallocate _items, and count zero returns without
        // work.
        if (count > 1)
        {
          EnsureAppend(count);

          fixed (int* p2 = _items)
            Mem.General.Copy(arr, p2 + _size, count);

          _size += count;
          return;
        }
        else if (count == 1)
        {
          Append(*arr);
          return;
        }
        else if (count < 0)
        {
          throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }      
      }

      /// <summary>
      /// Removes all element from the column. 
      /// Sets Length value to zero. Keeps the Capacity and the elements after Length.
			/// This is for save time in frequents adds operations.
      /// </summary>
      public void Clear()
      {
        // Only the logical length drops. Capacity and the old values stay, so later appends reuse
        // the array without allocating.
        _size = 0;
      }

      /// <summary>
      /// Removes all elements from the column. Sets Length and Capacity to zero.
      /// </summary>
      public void ClearCompact()
      {
        // Drops the array entirely. The next single Append starts from newMinCap on an empty
        // column, which gives 2 slots.
        _cap = _size = 0;
        _items = null;
      }

      /// <summary>
      /// Adjust the capacity to the Length.
      /// </summary>
      public void Compact()
      {
        // Reallocates to exactly _size slots, or to null when empty. Capacity then equals Length,
        // and ArrayCompact can hand out _items directly.
        if (_size != _cap)
        {
          if (_size != 0)
          {
            int[] arr = new int[_size];
            fixed (int* a = _items, b = arr)
              Mem.General.Copy(a, b, _size);

            _items = arr;
          }
          else
          {
            _items = null;
          }
          _cap = _size;
        }
      }

      /// <summary>
      /// Copies all active block of ColInts to array. 
      /// </summary>
      /// <param name="arr">The destination array to copy.</param>
      public void CopyTo(int* arr)
      {
        // The _size live values go to the caller's pointer, which must have room for all of them.
        // An empty column touches nothing.
        if (_size != 0)
          fixed (int* p = _items)
            Mem.General.Move(p, arr, _size);
      }
      /// <summary>
      /// Copies the elements from startIndex to the end.
      /// </summary>
      /// <param name="arr">The destination array to copy.</param>
      /// <param name="startIndex">Position in source array.</param>
      public void CopyTo(int* arr, int startIndex)
      {
        // A startIndex equal to Length is accepted and copies nothing.
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        /* Start index can be equal Length and count = zero. */
        if (_size != startIndex)
          fixed (int* p = _items)
            Mem.General.Move(p + startIndex, arr, _size - startIndex);
      }

      /// <summary>
      /// Copies a block of elements.
      /// </summary>
      /// <param name="arr">The destination array to copy.</param>
      /// <param name="startIndex">Position in source array.</param>
      /// <param name="count">The number of elements to copy.</param>
      public void CopyTo(int* arr, int startIndex, int count)
      {
        // The window startIndex..startIndex+count must lie inside the live data; count may be
        // zero.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        /* Count can be equal to zero. Start index can be equal Length and count = zero. */
        if (_size != startIndex)
        {
          fixed (int* p = _items)
            Mem.General.Move(p + startIndex, arr, count);
        }
      }

      /// <summary>
      /// Copies all live values to the front of arr after checking that arr is long enough. An
      /// empty column returns without touching arr.
      /// </summary>
      public void CopyTo(int[] arr)
      {
        if (_size != 0)
        {
          if (arr.Length < _size)
            throw new ArgumentOutOfRangeException("arr", arr.Length, Lit.Errors.ARRAY_SMALL_DEST);
          fixed (int* p1 = _items, p2 = arr)
            Mem.General.Copy(p1, p2, _size);
        }
      }

      /// <summary>
      /// c is the tail length from startIndex, and the tail is written at arr[0], not at
      /// arr[startIndex]. Example: Length 10 and startIndex 4 copy 6 values into arr[0..5].
      /// </summary>
      public void CopyTo(int[] arr, int startIndex)
      {
        int c = _size - startIndex;

        if (startIndex > _size || startIndex < 0 || c > arr.Length)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        /* Start index can be equal Length and count = zero. */
        if (c != 0)
        {
          fixed (int* p1 = _items, p2 = arr)
            Mem.General.Copy(p1 + startIndex, p2, c);
        }
      }

      /// <summary>
      /// Copies the window startIndex..startIndex+count to the start of arr after checking every
      /// bound, including that count fits in arr.
      /// </summary>
      public void CopyTo(int[] arr, int startIndex, int count)
      {
        if (startIndex > _size || startIndex < 0 || count < 0 || count > arr.Length || startIndex + count > _size)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        /* Count can be equal to zero. Start index can be equal Length and count = zero. */
				if(count != 0)
				{
          fixed (int* p1 = _items, p2 = arr)
            Mem.General.Copy(p1 + startIndex, p2, count);
				}
      }

      /// <summary>
      /// Ensures the capacity to append one more element.
      /// </summary>
      public void EnsureAppend()
      {
        // Grows only when completely full, with the new size from newMinCap(1); a column of 100
        // grows to round(200).
        if (_size == _cap)
          setCapacity(newMinCap(1));
      }

      /// <summary>
      /// When items + _size exceeds _cap, one reallocation is sized for the whole batch, so
      /// appending a block does not grow repeatedly. For items of zero or less the test fails and
      /// nothing happens.
      /// </summary>
      public void EnsureAppend(int items)
      {
        if (items + _size > _cap)
          setCapacity(newMinCap(items));
      }

      public int[] GetCopy()
      {
        return ArrayCopy;
      }

      /// <summary>
      /// Copies the first count values into a new array. Count zero gives a new empty array rather
      /// than ArrayEmptyInt.
      /// </summary>
      public int[] GetCopy(int count)
      {
        if (_size < count || count < 0)
          throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int[] arr = new int[count];
        if(count != 0)
          fixed(int* pa = _items , pb = arr)
            Mem.General.Copy(pa, pb,  count );
        return arr;
      }

      /// <summary>
      /// c is the number of live values from startIndex, and count must fit in it.
      /// </summary>
      public int[] GetCopy(int startIndex, int count)
      {
        int c = _size - startIndex;
        if (c < count || count < 0 || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int[] arr = new int[count];
        if (count != 0)
          fixed (int* pa = _items, pb = arr)
            Mem.General.Copy(pa + startIndex, pb, count);
        return arr;
      }

      /// <summary>
      /// Count 1 defers to RemoveAt, and count 0 returns before startIndex is checked.
      /// </summary>
      public void RemoveRange(int startIndex, int count)
      {
        if (count == 1)
        {
          RemoveAt(startIndex);
          return;
        }
        else if (count < 0)
        {
          throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        else if (count == 0)
        {
          return;
        }

        int eIni = startIndex + count;

        if (startIndex < 0 || eIni > _size)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // Removing a block that reaches the end needs no data movement, only a shorter Length.
        if (eIni == _size)
        {
          _size = startIndex;
          return;
        }

        // Otherwise Cut runs on the pinned array with the live length and the window, and Length
        // then drops by count.
        fixed (int* pa = _items)
          Mem.General.Cut(pa, _size, startIndex, count, false);
        _size -= count;
      }

			/// <summary>
			/// Reserve opens a slot at index and raises Length, so the indexer write that follows
			/// passes its bound check. index may equal Length, which appends.
			/// </summary>
			public void Insert(int index, int item)
			{
				Reserve(index);
				this[index] = item;
			}

			/// <summary>
			/// Reserve opens count slots at startIndex, then Set fills all of them with item.
			/// </summary>
			public void Insert(int startIndex, int item, int count)
			{
				Reserve(startIndex, count);
				this.Set(startIndex, item, count);
			}

      public void InsertBlank(int index)
      {
        Reserve(index);
        this[index] = 0;
      }

      public void InsertBlank(int startIndex, int count)
      {
        Reserve(startIndex, count);
        SetBlank(startIndex, count);
      }

			/// <summary>
			/// These array overloads check the source range, pin it and forward to the pointer
			/// overload. An empty source inserts nothing and does not check startIndex.
			/// </summary>
			public void Insert(int startIndex, int[] arr)
			{
				int count = arr.Length;
				if(count != 0)
					fixed (int* pr = arr)
						Insert(startIndex, pr, count);
			}

			public void Insert(int startIndex, int[] arr, int count)
			{
				if(arr.Length < count)
					throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
				if(count != 0)
					fixed (int* pr = arr)
						Insert(startIndex, pr, count);
			}

			public void Insert(int startIndex, int[] arr, int arrIndex, int count)
			{
				if(arrIndex < 0 || arr.Length < arrIndex + count)
					throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

				if(count != 0)
					fixed (int* pr = arr)
						Insert(startIndex, pr + arrIndex, count);
			}

			/// <summary>
			/// Reserve must run before Set: it shifts the tail and extends Length, and Set checks
			/// its window against the new Length.
			/// </summary>
			public void Insert(int startIndex, int* arr, int count)
			{
				Reserve(startIndex, count);
				Set(startIndex, arr, count);
			}

			/// <summary>
			/// Values after index move one slot down and Length shrinks by one. After the
			/// pre-decrement, _size - index is the number of values that follow the removed one.
			/// Example: Length 5, index 1 moves values 2..4 to 1..3; removing the last value only
			/// decrements.
			/// </summary>
			public void RemoveAt(int index)
			{
				if(index >= _size || index < 0)
					throw new ArgumentOutOfRangeException("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

				if(--_size != index)
					fixed(int* pp = _items)
						Mem.General.Copy(pp + (index + 1), pp + index, _size - index);
			}

			/// <summary>
			/// Truncates at startIndex without touching the capacity or the data.
			/// </summary>
			public void RemoveRange(int startIndex)
			{
        if (startIndex < 0 || startIndex > _size)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        _size = startIndex;
			}

			/// <summary>
			/// Replaces everything from startIndex to the end with r. An empty r only truncates.
			/// </summary>
			public void ReplaceRange(int startIndex, int[] r)
			{
				int lr = r.Length;
				if(lr == 0)
				{
					RemoveRange(startIndex);
					return;
				}
				
				fixed(int* pr = r)
					ReplaceRange(startIndex, pr, lr);
			}

			/// <summary>
			/// Replaces the count values at startIndex with r, whose length may differ. An empty r
			/// simply removes the window.
			/// </summary>
			public void ReplaceRange(int startIndex, int count, int[] r)
			{
				int lr = r.Length;
				if(lr == 0)
				{
					RemoveRange(startIndex, count);
					return;
				}
				
				fixed(int* pr = r)
					ReplaceRange(startIndex, count, pr, lr);
			}

			/// <summary>
			/// Truncates at startIndex and then appends lr values, so the old tail is discarded
			/// whatever its length.
			/// </summary>
			public void ReplaceRange(int startIndex, int* pr, int lr)
			{
				if(startIndex < 0 || startIndex > _size)
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				
				_size = startIndex;

				Append(pr, lr);
			}

			/// <summary>
			/// A window at least as long as the new data is overwritten, and any extra slots are
			/// removed. An empty window becomes an insert. A shorter window is widened by reserving
			/// lr - count slots at its end and then overwritten. Example: count 2, lr 5 reserves 3
			/// slots at startIndex + 2, then writes 5 values from startIndex.
			/// </summary>
			public void ReplaceRange(int startIndex, int count, int* pr, int lr)
			{
				if(count >= lr)
				{
					this.Set(startIndex, pr, lr);
					if(count > lr)
						RemoveRange(startIndex + lr, count - lr);
				}
				else if (count == 0)
					Insert(startIndex, pr, lr);
				else if (count < 0)
					throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
				else
				{
					Reserve(startIndex + count, lr - count);

					this.Set(startIndex, pr, lr);
				}
			}

      /// <summary>
      /// Reverses the live values in place; fewer than two need no work.
      /// </summary>
      public void Reverse()
      {
        if (_size > 1)
        {
          fixed (int* pa = _items)
            Mem.Sort.Reverse(pa, _size);
        }
      }

      /// <summary>
      /// The window is checked first and then reversed in place when it holds two or more values.
      /// </summary>
      public void Reverse(int startIndex, int count)
      {
        if (startIndex < 0 || count < 0 || startIndex + count > _size)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count > 1)
        {
          fixed (int* pa = _items)
            Mem.Sort.Reverse(pa + startIndex, count);
        }
      }

			/// <summary>
			/// Opens one slot at index and raises Length. The slot keeps whatever value was there
			/// (zero in a new array), so callers write it afterwards.
			/// </summary>
			public void Reserve(int index)
			{
				if(index < 0 || index > _size) 
					throw new ArgumentOutOfRangeException("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				/*	O(1)	*/
				if(index == _size)
				{
					// Appending at the end needs no shifting, only capacity.
					EnsureAppend();
				}
					/*	O(N)	*/
				else if(_cap == _size)
				{
					// A full array with an interior index: a new array is sized for one more item,
					// and values are copied around a one-slot gap at index, so nothing is copied
					// twice. Example: full Length 4 at index 1 copies value 0, then values 1..3
					// into 2..4.
					int[] arr = newArraySum(1);
            fixed(int* pur = _items, pto = arr)
            {
			      if(index != 0)
				      Mem.General.Copy(pur, pto, index);
			      Mem.General.Copy(pur + index, pto + ( index + 1 ), _size - index);
            }
            _items = arr;
				}
					/*	O(N * Cu)	*/
				else
				{ 
		      // There is spare capacity, so the tail shifts up one slot in the same array. Source
		      // and destination overlap here, and the code uses Move for that.
		      fixed(int * parr = _items)
				    Mem.General.Move(parr + index, parr + ( index + 1 ), _size - index);
				}
        _size++;
			}

      /// <summary>
      /// Opens count slots at startIndex. A startIndex equal to Length just extends Length after
      /// ensuring capacity; past Length it throws. The new slots hold leftover values, so callers
      /// must fill them.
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
          else if (startIndex < 0 || count < 0)
            throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE);

          if (startIndex == _size)
          {
            EnsureAppend(count);
            _size += count;
            return;
          }
          else if (startIndex > _size)
            throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.SUPERIOR_ARRAY);

          // tot is the new Length. With room, the tail moves up by count in place. Example: Length
          // 5, capacity 8, startIndex 2, count 3 moves values 2..4 to 5..7, and Length becomes 8.
          int tot = _size + count;
          if (tot <= _cap)
          {
            fixed (int* arr = _items)
              Mem.General.Move(arr + startIndex, arr + startIndex + count, _size - startIndex);
          }
          else
          {
            // Without room, an array sized by newMinCap(count) receives the head and the tail,
            // with a gap of count slots between them.
            int[] arr = newArraySum(count);
            fixed (int* p = _items, p2 = arr)
            {
              if (startIndex != 0)
                Mem.General.Copy(p, p2, startIndex);
              Mem.General.Copy(p + startIndex, p2 + startIndex + count, _size - startIndex);
            }
            _items = arr;
          }
          _size = tot;
        }
			}

			public void Set(int index, int item)
			{
				this[index] = item;
			}

      /// <summary>
      /// Count 1 goes through the indexer and item zero through SetBlank, both before this method's
      /// own range check; each applies its own checks.
      /// </summary>
      public void Set(int startIndex, int item, int count)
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

        if (startIndex < 0 || count < 0 || startIndex + count > _size)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count != 0)
        {
          fixed (int* pr = _items)
            Mem.General.Fill(pr + startIndex, count, item);
        }
      }


      public void SetBlank(int index)
      {
        this[index] = 0;
      }

      /// <summary>
      /// Zeros a window of live values. Count 1 uses the indexer, and count zero does nothing after
      /// the check.
      /// </summary>
      public void SetBlank(int startIndex, int count)
      {
        if (count == 1)
        {
          this[startIndex] = 0;
          return;
        }
        if (startIndex < 0 || count < 0 || startIndex + count > _size)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count != 0)
        {
          fixed (int* pr = _items)
            Mem.General.Clean(pr + startIndex, count);
        }
      }

			/// <summary>
			/// Sets Length to count and grows storage when needed. Past capacity, exact allocates
			/// exactly count slots; otherwise growth follows newMinCap(count - _size). The new
			/// array is zero-filled by the runtime, so clean matters only when count fits the
			/// existing capacity. There the stale slots between the old Length and count are
			/// cleared on request.
			/// </summary>
			public void SetLength(int count, bool exact, bool clean)
			{
				if(count > _cap)
				{
					int[] arr;
					if(exact)
					{
						arr = new int[count];
						_cap = count;
					}
					else
						arr = newArraySum(count - _size);
		
					// Live values are copied before _items is swapped. Exact mode sets _cap itself
					// because it bypasses newArraySum.
					if(_size != 0)
						fixed(int * pa = _items, pr = arr)
							Mem.General.Copy(pa, pr, _size);

					_items = arr; 
				}
				else if (count > _size)
        {
          if (clean)
            fixed (int* pp = _items)
              Mem.General.Clean(pp + _size, count - _size);
        }
        else if (count < 0)
          throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        // Shrinking needs nothing beyond this assignment; values past the new Length stay in the
        // array.
        _size = count;
      }

			/// <summary>
			/// Makes every allocated slot live. With clean, the slots past the old Length are
			/// zeroed first; otherwise they keep their earlier values.
			/// </summary>
			public void SetLengthToCapacity(bool clean)
			{
				if(_size != _cap )
				{
				  if(clean)
				    fixed(int * pr = _items)
					    Mem.General.Clean(pr + _size, _cap - _size);

				 _size = _cap;
				}
			}

      /// <summary>
      /// These array overloads check the source, pin it and forward to the pointer overload, which
      /// checks the target window against Length. Empty sources skip the window check.
      /// </summary>
      public void Set(int startIndex, int[] arr)
      {
        int lr = arr.Length;

        if (lr != 0)
        {
          fixed (int* a = arr)
            Set(startIndex, a, lr);
        }
      }

      public void Set(int startIndex, int[] arr, int count)
      {
        if (arr.Length < count)
          throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);

        if (count != 0)
        {
          fixed (int* a = arr)
            Set(startIndex, a, count);
        }
      }

			public void Set(int startIndex, int[] arr, int arrIndex, int count)
			{
        if (arrIndex < 0 || arr.Length < arrIndex + count)
          throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count != 0)
			  {
				  fixed (int* pr = arr)
					  Set(startIndex, pr + arrIndex, count);
			  }
			}

			/// <summary>
			/// Overwrites count live values starting at startIndex with data from arr. It never
			/// changes Length, so the window must already exist; Reserve creates it for inserts.
			/// </summary>
			public void Set(int startIndex, int* arr, int count)
			{
        if (count == 1)
        {
          this[startIndex] = *arr;
          return;
        }

        if (startIndex < 0 || count < 0 || startIndex + count > _size)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count != 0)
          fixed (int* pr = _items)
            Mem.General.Copy(arr, pr + startIndex, count);
			}

      /// <summary>
      /// The sort and randomize methods pin the array and pass the live part, or a checked window,
      /// to Mem.Sort. Fewer than two values need no work.
      /// </summary>
      public void SortAscending()
      {
        if (_size > 1)
        {
          fixed (int* pa = _items)
            Mem.Sort.Ascending(pa, _size);
        }
      }

      public void SortAscending(int startIndex, int count)
      {
        if (startIndex < 0 || count < 0 || startIndex + count > _size)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count > 1)
        {
          fixed (int* pa = _items)
            Mem.Sort.Ascending(pa + startIndex, count);
        }
      }

      public void SortDescending()
      {
        if (_size > 1)
        {
          fixed (int* pa = _items)
            Mem.Sort.Descending(pa, _size);
        }
      }

			public void SortDescending(int startIndex, int count)
			{
        if (startIndex < 0 || count < 0 || startIndex + count > _size)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count > 1)
        {
          fixed (int* pa = _items)
            Mem.Sort.Descending(pa + startIndex, count);
        }
      }

			public void SortRandom()
			{
        if (_size > 1)
        {
          fixed (int* pa = _items)
            Mem.Sort.Randomize(pa, _size);
        }
      }

			public void SortRandom(int startIndex, int count)
			{
        if (startIndex < 0 || count < 0 || startIndex + count > _size)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count > 1)
        {
          fixed (int* pa = _items)
            Mem.Sort.Randomize(pa + startIndex, count);
        }
      }

			/// <summary>
			/// Every written position must be below Length. The test startIndex + 1 &gt;= _size
			/// rejects a pair that would run past the end. Example: Length 5 accepts startIndex 3
			/// (positions 3 and 4) and rejects 4.
			/// </summary>
			public void SetItems(int startIndex, int item0, int item1)
			{
        if (startIndex < 0 || startIndex + 1 >= _size)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        fixed (int* pos = _items)
        {
          pos[startIndex] = item0;
          pos[startIndex + 1] = item1;
        }
			}

			public void SetItems(int startIndex, int item0, int item1, int item2)
			{
        if (startIndex < 0 || startIndex + 2 >= _size)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        fixed (int* pos = _items)
        {
          pos[startIndex] = item0;
          pos[startIndex + 1] = item1;
          pos[startIndex + 2] = item2;
        }
			}

			public void SetItems(int startIndex, int item0, int item1, int item2, int item3)
			{
        if (startIndex < 0 || startIndex + 3 >= _size)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        fixed (int* pos = _items)
        {
          pos[startIndex] = item0;
          pos[startIndex + 1] = item1;
          pos[startIndex + 2] = item2;
          pos[startIndex + 3] = item3;
        }
			}

			/// <summary>
			/// Reserve runs before pinning because it may replace _items; pinning first would write
			/// into the discarded array. Reserve also checks startIndex.
			/// </summary>
			public void InsertItems(int startIndex, int item0, int item1)
			{
				Reserve(startIndex, 2);
				fixed (int* pos = _items)
				{
					pos[startIndex] = item0;
					pos[startIndex + 1] = item1;
				}
			}

			public void InsertItems(int startIndex, int item0, int item1, int item2)
			{
				Reserve(startIndex, 3);
				fixed (int* pos = _items)
				{
					pos[startIndex] = item0;
					pos[startIndex + 1] = item1;
					pos[startIndex + 2] = item2;
				}
			}

			public void InsertItems(int startIndex, int item0, int item1, int item2, int item3)
			{
				Reserve(startIndex, 4);
				fixed (int* pos = _items)
				{
					pos[startIndex] = item0;
					pos[startIndex + 1] = item1;
					pos[startIndex + 2] = item2;
					pos[startIndex + 3] = item3;
				}
			}

			/// <summary>
			/// EnsureAppend runs before pinning for the same reason. Values go to the old end, and
			/// Length advances by the number written.
			/// </summary>
			public void AppendItems(int item0, int item1)
			{
				EnsureAppend(2);
				fixed (int* pos = _items)
				{
					pos[_size] = item0;
					pos[_size + 1] = item1;
					_size += 2;
				}
			}

			public void AppendItems(int item0, int item1, int item2)
			{
				EnsureAppend(3);
				fixed (int* pos = _items)
				{
					pos[_size] = item0;
					pos[_size + 1] = item1;
					pos[_size + 2] = item2;
					_size += 3;
				}
			}

			public void AppendItems(int item0, int item1, int item2, int item3)
			{
				EnsureAppend(4);
				fixed (int* pos = _items)
				{
					pos[_size] = item0;
					pos[_size + 1] = item1;
					pos[_size + 2] = item2;
					pos[_size + 3] = item3;
					_size += 4;
				}
			}

			/// <summary>
			/// Mem.Comp.BinarySearch runs over the live values, so the answer depends on their
			/// being ordered for that search. With first set, pi walks back while the previous
			/// value equals item, so a run of duplicates yields its lowest position. Example: a hit
			/// at 3 in [1,7,7,7,9] steps back to 1. Empty returns -1.
			/// </summary>
			public int BinarySearch(int item, bool first)
			{
				if(_size == 0)
					return -1;

				fixed(int* pos = _items) 
				{
          int pi = Mem.Comp.BinarySearch(pos, _size, item);
          if (first)
          {
            for (; pi > 0 && pos[pi - 1] == item; --pi) ;
          }
          return pi;
        }
      }

      /// <summary>
      /// Lexicographic order. The same instance, or two empty columns, compare equal; a null
      /// argument ranks below any column, and an empty column below a non-empty one. ret records
      /// which side is longer, so an equal common prefix is decided by length.
      /// </summary>
      public int CompareTo(Ints col2)
			{
        if (ReferenceEquals(this, col2))
          return 0;

        if (col2 == null)
          return 1;

        if (col2._size == 0)
        {
          if (_size == 0)
            return 0;
          else
            return 1;
        }
        else if (_size == 0)
        {
          return -1;
        }

        int min, ret;

        if (col2._size > _size)
        {
          min = (int)_size;
          ret = -1;
        }
        else if (col2._size != _size)
        {
          min = (int)col2._size;
          ret = 1;
        }
        else
        {
          min = (int)_size;
          ret = 0;
        }

        // The code treats -1 from Compare as no difference in the first min values. Any other
        // value is taken as the index of the first differing pair, which is then ordered by value.
        // Example: [1,2,3] against [1,2] gives min 2 and ret 1, no difference, so the result is 1.
        fixed (int* p1 = _items, p2 = col2._items)
        {
          min = Mem.Comp.Compare(p1, p2, min);

          if (min == -1)
            return ret;

          return p1[min] < p2[min] ? -1 : 1;
        }
      }

			/// <summary>
			/// Same ordering against a plain array. A null array2 ranks below the column.
			/// </summary>
			public int CompareTo(int[] array2)
			{
				
				if(array2 == null)
					return 1;

        int min = array2.Length, ret;

				if(min == 0)
				{
					if(_size == 0)
						return 0;
					else 
						return 1;
				}
				else if(_size == 0)
				{
					return -1;
				}
				
				if(min > _size)
				{
					min = (int)_size;
					ret = -1;
				}
				else if (min != _size)
				{
					ret = 1;
				}
				else 
				{
					ret = 0;
				}

				fixed (int* p1 = _items, p2 = array2 )
				{
          min = Mem.Comp.Compare(p1, p2, min);

					if(min == -1)
						return ret;
             
					return p1[min] < p2[min] ? -1 : 1;
				}
			}

			/// <summary>
			/// Compares the column from startIndex with array2 from arrIndex, each to its end. An
			/// exhausted array2 side ranks below, or equal if the column side is exhausted too.
			/// count is cut to the shorter remainder, and ret notes which side was longer.
			/// </summary>
			public int CompareTo(int[] array2, int startIndex, int arrIndex)
			{

        if (startIndex < 0 || arrIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex,arrIndex", Lit.Errors.NEGATIVE);

        int min = array2.Length;
        if (arrIndex >= min)
        {
          if (startIndex >= _size)
            return 0;
          else
            return 1;
        }
        else if(startIndex >= _size )
        {
          return -1;
        }

        // Example: Length 10, startIndex 4, and an 8-element array2 at arrIndex 3 give count 6 and
        // min 5, so count becomes 5 and ret 1.
        min = (int)(min - arrIndex);
        int count = (int)(_size - startIndex), ret;

        if (count < min)
        {
          min = (int)count;
          ret = -1;
        }
        else if (count != min)
        {
          count = min;
          ret = 1;
        }
        else
        { 
          ret = 0;
        }

        fixed (int* p1 = _items, p2 = array2)
        {
          count = Mem.Comp.Compare(p1 + startIndex, p2 + arrIndex, count);

          if (count == -1)
            return ret;
 
          return p1[startIndex + count] < p2[arrIndex + count] ? -1 : 1;
        }
			}

			/// <summary>
			/// Like the previous overload, but both windows are also capped at count. Count zero
			/// compares equal before any bounds work. cobj first holds array2's remaining length
			/// and is then reused as the length-based result.
			/// </summary>
			public int CompareTo(int[] array2, int startIndex, int arrIndex, int count)
			{
				if(startIndex < 0 || arrIndex < 0)
					throw new ArgumentOutOfRangeException("startIndex,arrIndex", Lit.Errors.NEGATIVE);
				if(count == 0)
					return 0;
				if(count < 0)
					throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);

        int cobj, irv;

        cobj = array2.Length;

        if (arrIndex >= cobj)
        {
          if (startIndex >= _size)
            return 0;
          else
            return 1;
        }
        else if (startIndex >= _size)
        {
          return -1;
        }

        cobj -= arrIndex;
        irv = _size - startIndex;

        // Example: 3 values left in the column, 5 in array2, count 4. Only the column is short, so
        // count becomes 3 and the fallback result is -1.
        if (irv < count)
        {
          if (cobj < count)
          {
            if (irv < cobj)
            {
              count = irv;
              cobj = -1;
            }
            else if (irv != cobj)
            {
              count = cobj;
              cobj = 1;
            }
            else
            {
              count = irv;
              cobj = 0;
            }
          }
          else
          {
            count = irv;
            cobj = -1;
          }
        }
        else if (cobj < count)
        {
          count = cobj;
          cobj = 1;
        }
        else
        {
          cobj = 0;
        }

        fixed (int* p1 = _items, p2 = array2)
        {
          count = Mem.Comp.Compare(p1 + startIndex, p2 + arrIndex, count);

				  if(count == -1)
					  return cobj;

          return p1[startIndex + count] < p2[arrIndex + count] ? -1 : 1;
				}
			}

			/// <summary>
			/// p2 must point at count readable ints. When fewer than count values remain from
			/// startIndex, the window shrinks to them and a full match ranks the column lower. A
			/// startIndex at or past Length returns -1 at once.
			/// </summary>
			public int CompareTo(int* p2, int startIndex, int count)
			{
				
				if(startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
				
				if(count == 0)
					return 0;
				
        if (count < 0)
          throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);

        if(startIndex >= _size )
          return -1;

        int irv = _size - startIndex, cobj;

        if (irv < count)
        {
          count = irv;
          cobj = -1;
        }
        else
        {
          cobj = 0;
        }

				fixed (int* p1 = _items)
				{
          count = Mem.Comp.Compare(p1 + startIndex, p2, count);

          if (count == -1)
            return cobj;

				  return p1[startIndex + count] < p2[count] ? -1 : 1;
				}
			}

			/// <summary>
			/// last only picks the search direction; both paths answer whether item occurs among
			/// the live values.
			/// </summary>
			public bool Contains(int item, bool last)
			{
        if (_size == 0)
          return false;

				fixed(int* pth = _items)
          return !last ? Mem.Comp.Exist(pth, _size, item) : Mem.Comp.LastIndexOf(pth, _size, item) != -1;
			}

			/// <summary>
			/// Counts item from startIndex to the end; a startIndex equal to Length gives 0.
			/// </summary>
			public int CountOf(int item, int startIndex)
			{
				uint result = 0;

				if(startIndex > _size || startIndex < 0 ) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        if (startIndex == _size)
          return 0;
				
				fixed(int * pos = _items)
          result = (uint)Mem.Comp.Count(pos + startIndex, _size - startIndex, item);

				return (int)result;
			}

			public int CountOf(int item, int startIndex, int count)
			{
        uint result = 0;

        if (startIndex + count > _size || startIndex < 0 || count < 0)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count == 0)
          return 0;

				fixed(int * pos = _items)
					result = (uint)Mem.Comp.Count(pos + startIndex, count, item);
			
				return (int)result;
			}

			/// <summary>
			/// The CountOfAny overloads pass the checked range and the given set to
			/// Mem.Comp.CountAny. An empty set or an empty range gives 0 without pinning.
			/// </summary>
			public int CountOfAny(int startIndex, int[] items)
			{

				int lpr = 0;
				uint result = 0;
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        lpr = items.Length;
				if(lpr == 0 || startIndex == _size)
					return 0;
        
				fixed(int* pth = _items, ptx = items )
          result = (uint)Mem.Comp.CountAny(pth + startIndex, _size - startIndex, ptx, lpr, false);

				return (int)result;
			}

			public int CountOfAny(int startIndex, int count, int[] items)
			{
				
			  int lpr = 0;
			  uint result = 0;
        if (startIndex + count > _size || startIndex < 0 || count < 0)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        lpr = items.Length;

				if(lpr == 0 || count == 0)
					return 0;

				fixed(int* pth = _items, ptx = items )
          result = (uint)Mem.Comp.CountAny(pth + startIndex, count, ptx, lpr, false);

				return (int)result;
			}

			public int CountOfAny(int startIndex, int* pf, int lf)
			{
				uint result = 0;

        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

				if(lf < 1 || startIndex == _size)
					return 0;

				fixed(int* pth = _items)
          result = (uint)Mem.Comp.CountAny(pth + startIndex, _size - startIndex, pf, lf, false);

				return (int)result;
			}

			public int CountOfAny(int startIndex, int count, int* pf, int lf)
			{
				uint result = 0;

        if (startIndex + count > _size || startIndex < 0 || count < 0)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (lf < 1 || count == 0)
					return 0;

				fixed(int* pth = _items)
          result = (uint)Mem.Comp.CountAny(pth + startIndex, count, pf, lf, false);

				return (int)result;
			}

			/// <summary>
			/// Equal means the same Length and the same values. Length one is compared directly.
			/// Length zero is equal without touching _items, which may be null.
			/// </summary>
			public bool Equals(Ints col2)
			{
        if (ReferenceEquals(this, col2))
          return true;
        if (col2 == null || _size != col2._size)
        {
          return false;
        }
        else if (_size < 2)
        {
          if (_size == 0 || _items[0] == col2._items[0])
            return true;
          else
            return false;
        }

        fixed (int* p1 = _items, p2 = col2._items)
          return Mem.Comp.Equal(p1, p2, _size);
			}

			/// <param name="array2">The array to compare with current block in column.</param>
			public bool Equals(int[] array2)
			{
        // Compares array2 with the first array2.Length live values, so a matching prefix counts as
        // equal, and StartsWith relies on this. Example: column [4,5,6] with array2 [4,5] gives
        // true; an array2 longer than Length gives false.
        int start = array2.Length;
				if(start < 2)
				{
          if (start == 0 || (_size > 0 && array2[0] == _items[0]))
						return true;
					else
						return false;
				}
        else if (start > _size)
          return false;

        fixed (int* p1 = _items, p2 = array2)
          return Mem.Comp.Equal(p1, p2, start);
      }

			/// <summary>
			/// The same prefix test, anchored at startIndex instead of 0.
			/// </summary>
			public bool Equals(int[] array2, int startIndex)
			{
        if (startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);

				int count = array2.Length;

        if (count < 2)
				{
          if (count == 0 || (_size > startIndex && array2[0] == _items[startIndex]))
						return true;
					else
						return false;
				}
        else if (startIndex + count > _size)
          return false;

        fixed (int* p1 = _items, p2 = array2)
          return Mem.Comp.Equal(p1 + startIndex, p2, count);
      }

      /// <param name="count">The element count contained in block.</param>
			public bool Equals(int* p2, int count) 
			{
        // p2 must hold count ints, which are compared with the first count live values. Zero
        // counts as equal, and a count above Length is false.
        if (count < 2)
        {
          if (count == 1)
          {
            if (_size > 0 && _items[0] == *p2)
              return true;
            else
              return false;
          }
          else if (count == 0)
          {
            return true;
          }
          else if(count < 0 )
          {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
          }
        }
        else if (count > _size)
        {
          return false;
        }

        fixed (int* p1 = _items)
          return Mem.Comp.Equal(p1, p2, count);
			}

      /// <param name="count">The element count contained in block.</param>
			public bool Equals(int* p2, int startIndex, int count)
			{
        // The same test anchored at startIndex; a negative count is rejected.
        if (startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
				if(count < 2)
				{
					if(count == 1)
					{
						if(_size > startIndex && _items[startIndex] == *p2)
							return true;
						else
							return false;
					}
					else if(count == 0)
					{
						return true;
					}
					else
					{
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
					}
				}
				else if(startIndex + count > _size)
				{
					return false;
				}

				fixed(int *p1 = _items)
          return Mem.Comp.Equal(p1 + startIndex, p2, count);
			}
			
			/// <summary>
			/// The IndexOf overloads search from startIndex, either to the end or for count values,
			/// and add startIndex back so results are column positions. A miss returns -1. Example:
			/// a hit 2 places into a search starting at 5 returns 7.
			/// </summary>
			public int IndexOf(int item, int startIndex)
			{
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        
        if (startIndex == _size)
					return -1;

        int result;

				fixed(int* pp = _items)
					result = Mem.Comp.IndexOf(pp + startIndex, _size - startIndex, item);

        if (result == -1)
          return -1;
        return result + startIndex;
			}

			public int IndexOf(int item, int startIndex, int count)
			{
        if (startIndex + count > _size || startIndex < 0 || count < 0)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count == 0)
          return -1;

        int result;

        fixed (int* pp = _items)
          result = Mem.Comp.IndexOf(pp + startIndex, count, item);

        if (result == -1)
          return -1;
        return result + startIndex;
			}

			/// <summary>
			/// IndexOfAny passes the range and the candidate set to Mem.Comp.IndexOfAny and maps a
			/// hit back to a column position. An empty set or range is a miss.
			/// </summary>
			public int IndexOfAny(int startIndex, int[] items)
			{
        if (startIndex > _size || startIndex < 0) 
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        
        int lpr = items.Length;

        if (lpr == 0 || startIndex == _size)
					return -1;

				int result;

				fixed(int* pth = _items, ptx = items)
          result = Mem.Comp.IndexOfAny(pth + startIndex, _size - startIndex, ptx, lpr, false);

				if(result == -1)
					return -1;
				return result + startIndex;
			}

			public int IndexOfAny(int startIndex, int count, int[] items)
			{
        if (startIndex + count > _size || startIndex < 0 || count < 0)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int lpr = items.Length;

        if (lpr == 0 || count == 0)
          return -1;

        int result;

        fixed (int* pth = _items, ptx = items)
          result = Mem.Comp.IndexOfAny(pth + startIndex, count, ptx, lpr, false);

        if (result == -1)
          return -1;
        return result + startIndex;
			}

			public int IndexOfAny(int startIndex, int* pf, int lf)
			{
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (lf < 1 || startIndex == _size)
					return -1;

				int result;

				fixed(int* pth = _items)
          result = Mem.Comp.IndexOfAny(pth + startIndex, _size - startIndex, pf, lf, false);

				if(result == -1)
					return -1;
				return result + startIndex;
			}

			public int IndexOfAny(int startIndex, int count, int* pf, int lf)
			{
        if (startIndex + count > _size || startIndex < 0 || count < 0)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (lf < 1 || count == 0)
					return -1;

				int result;

				fixed(int* pth = _items)
          result = Mem.Comp.IndexOfAny(pth + startIndex , count, pf, lf, false);

				if(result == -1)
					return -1;
				return result + startIndex;
			}

			/// <summary>
			/// Searches from startIndex to the end and returns the last hit, mapped back to a
			/// column position.
			/// </summary>
			public int LastIndexOf(int item, int startIndex)
			{
				if(startIndex > _size || startIndex < 0 ) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        if (startIndex == _size)
					return -1;

				int result;

				fixed(int* pth = _items)
          result = Mem.Comp.LastIndexOf(pth + startIndex, _size - startIndex, item);

				if(result == -1)
					return -1;
        return result + startIndex;
			}

			public int LastIndexOf(int item, int startIndex, int count)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

				if(count == 0)
					return -1;

				int result;
				fixed(int* pth = _items)
          result = Mem.Comp.LastIndexOf(pth + startIndex, count, item);

				if(result == -1)
					return -1;
				return result + startIndex;
			}

			/// <param name="startIndex">Start position of analise.</param>
			/// <param name="items">A cube of items to analise.</param>
			public int LastIndexOfAny(int startIndex, int[] items)
			{
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int lpr = items.Length;

        if (lpr == 0 || startIndex == _size)
					return -1;

				int result;

				fixed(int* pth = _items, ptx = items)
          result = Mem.Comp.LastIndexOfAny(pth + startIndex, _size - startIndex, ptx, lpr, false);

				if(result == -1)
					return -1;
				return result + startIndex;
			}

			public int LastIndexOfAny(int startIndex, int count, int[] items)
			{
        if (startIndex + count > _size || startIndex < 0 || count < 0)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int lpr = items.Length;

        if (lpr == 0 || count == 0)
					return -1;

				int result;

				fixed(int* pth = _items, ptx = items)
          result = Mem.Comp.LastIndexOfAny(pth + startIndex, count, ptx, lpr, false);

				if(result == -1)
					return -1;
				return result + startIndex;
			}

			/// <param name="startIndex">Start position of analise.</param>
			/// <param name="pf">The cube of items to analise.</param>
			/// <param name="lf">Count items in cube pf.</param>
			public int LastIndexOfAny(int startIndex, int* pf, int lf)
			{
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (lf < 1 || startIndex == _size)
					return -1;

				int result;

				fixed(int* pth = _items)
          result = Mem.Comp.LastIndexOfAny(pth + startIndex, _size - startIndex, pf, lf, false);

				if(result == -1)
					return -1;
				return result + startIndex;
			}

			public int LastIndexOfAny(int startIndex, int count, int* pf, int lf)
			{
        if (startIndex + count > _size || startIndex < 0 || count < 0)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (lf < 1 || count == 0)
					return -1;

				int result;

				fixed(int* pth = _items)
          result = Mem.Comp.LastIndexOfAny(pth + startIndex, count, pf, lf, false);

				if(result == -1)
					return -1;
				return result + startIndex;
			}

			/// <summary>
			/// Remove works in place (source and destination are the same pointer). Its out
			/// parameter is written straight into _size, and its return value is reported as the
			/// removed count.
			/// </summary>
			public int RemoveAll(int item)
			{
				if(_size == 0)
					return 0;

				int result;
				fixed(int* pm = _items)
					result = Mem.Comp.Remove(false, pm, pm, _size, out _size, item, false);
        return result;
			}

			/// <summary>
			/// Works on the tail from startIndex. That tail ends at Length, so Length just drops by
			/// the returned count and qr goes unused.
			/// </summary>
			public int RemoveAll(int item, int startIndex)
			{
				if(startIndex > _size || startIndex < 0) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        if (startIndex == _size)
					return 0;

        fixed(int* pm = _items)
				{
					int qr;

					int* pp = pm + startIndex;
					int result = Mem.Comp.Remove(false, pp, pp, _size - startIndex, out qr, item, false);
					_size -= result;
					return result;
				}
			}

			/// <summary>
			/// Inside a window, removed values leave a gap before the untouched tail. qr is the
			/// window's new length, and the tail after the window is copied down to close the gap.
			/// Example: Length 10, window 2..6, 2 removed: qr is 3, the 3 tail values move from 7
			/// to 5, and Length becomes 8.
			/// </summary>
			public int RemoveAll(int item, int startIndex, int count)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0 )
					throw new ArgumentOutOfRangeException("startIndex,count",Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count == 0)
					return 0;

				fixed(int* pm = _items)
				{
					int qr;

					int* pp = pm + startIndex;
					int result = Mem.Comp.Remove(false, pp, pp, count, out qr, item, false);

					if(result != 0)
					{
						Mem.General.Copy(pp + count, pp + qr, _size - (startIndex + count));
						_size -= result;
					}						
					return result;
				}
			}

			/// <summary>
			/// The RemoveAllAny overloads follow the RemoveAll pattern but match against the given
			/// set through Mem.Comp.RemoveAny.
			/// </summary>
			public int RemoveAllAny(int[] items)
			{
				int qr = items.Length;
				if(qr == 0 || _size == 0)
					return 0;

				int result;
				fixed(int* pm = _items, px = items)
					result = Mem.Comp.RemoveAny(false, pm, pm, _size, out _size, px, qr, false, false);

				return result;
			}

			public int RemoveAllAny(int startIndex, int[] items)
			{
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int qr = items.Length;

        if (qr == 0 || startIndex == _size)
					return 0;

				fixed(int* pm = _items, px = items)
				{
					int lpr;

					int* pp = pm + startIndex;
					int result = Mem.Comp.RemoveAny(false, pp, pp, _size - startIndex, out lpr, px, qr, false, false);
					_size -= result;
					return result;
				}
			}

			/// <summary>
			/// The windowed form closes the gap after the window as RemoveAll does, with lpr as the
			/// window's new length.
			/// </summary>
			public int RemoveAllAny(int startIndex, int count, int[] items)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int qr = items.Length;

        if (qr == 0 || count == 0)
					return 0;

				fixed(int* pm = _items, px = items)
				{
					int lpr;

					int* pp = pm + startIndex;
				 
          int result = Mem.Comp.RemoveAny(false, pp, pp, count, out lpr, px, qr, false, false);

					if(result != 0)
					{
						Mem.General.Copy(pp + count, pp + lpr, _size - (startIndex + count));
						_size -= result;
					}
					return result;
				}
			}

			public int RemoveAllAny(int* pf, int lf)
			{
				if(lf < 1 || _size == 0)
					return 0;

				int result;
				fixed(int* pm = _items)
					result = Mem.Comp.RemoveAny(false, pm, pm, _size, out _size, pf, lf, false, false);

				return result;
			}

			public int RemoveAllAny(int startIndex, int* pf, int lf)
			{
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (lf < 1 || startIndex == _size)
					return 0;

				fixed(int* pm = _items)
				{
					int lpr;

					int* pp = pm + startIndex;
					int result = Mem.Comp.RemoveAny(false, pp, pp, _size - startIndex, out lpr, pf, lf, false, false);
					_size -= result;
					return result;
				}
			}

			public int RemoveAllAny(int startIndex, int count, int* pf, int lf)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				
        if(lf < 1 || count == 0)
					return 0;

				fixed(int* pm = _items)
				{
					int lpr;

					int* pp = pm + startIndex;
					int result = Mem.Comp.RemoveAny(false, pp, pp, count, out lpr, pf, lf, false, false);

					if(result != 0)
					{
						Mem.General.Copy(pp + count, pp + lpr, _size - (startIndex + count));
						_size -= result;
					}
					return result;
				}
			}

			/// <summary>
			/// The RemoveLastOf and RemoveOf overloads find one match, delete it with RemoveAt, and
			/// return its column position, or -1 when there is none. RemoveAt shifts values within
			/// the same array, so the pin stays on the live storage.
			/// </summary>
			public int RemoveLastOf(int item)
			{

				if(_size == 0)
					return -1;

				int result;
				fixed(int* pm = _items)
					result = Mem.Comp.LastIndexOf(pm, _size, item);

				if(result != -1)
					RemoveAt(result);
				return result;
			}

			/// <summary>
			/// result becomes a column position in the same expression that passes it to RemoveAt,
			/// so the returned value is the removed position.
			/// </summary>
			public int RemoveLastOf(int item, int startIndex)
			{
				if(startIndex > _size || startIndex < 0 ) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        if (startIndex == _size)
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.LastIndexOf(pm + startIndex, _size - startIndex, item);
					if(result != -1) 
						RemoveAt(result += startIndex);
					return result;
				}
			}

			public int RemoveLastOf(int item, int startIndex, int count)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count == 0)
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.LastIndexOf(pm + startIndex, count, item);
					if(result != -1) 
						RemoveAt(result += startIndex);
					return result;
				}
			}

			/// <summary>
			/// The Any variants look for the last value matched against the set.
			/// </summary>
			public int RemoveLastOfAny(int[] items)
			{
				int qr = items.Length;

				if (qr == 0 || _size == 0) 
					return -1;
        
				fixed(int* pm = _items, pq = items)
				{
					int result = Mem.Comp.LastIndexOfAny(pm, _size, pq, qr, false);
					if(result != -1) RemoveAt(result);
					return result;
				}
			}

			public int RemoveLastOfAny(int startIndex, int[] items)
			{
				if(startIndex > _size || startIndex < 0) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int qr = items.Length;

        if (qr == 0 || startIndex == _size) 
					return -1;

				fixed(int* pm = _items, pq = items)
				{
					int result = Mem.Comp.LastIndexOfAny(pm + startIndex, _size - startIndex, pq, qr, false);
					if(result != -1) 
						RemoveAt(result += startIndex);
					return result;
				}
			}

			public int RemoveLastOfAny(int startIndex, int count, int[] items)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int qr = items.Length;

        if (qr == 0 || count == 0)
					return -1;

				fixed(int* pm = _items, pq = items)
				{
					int result = Mem.Comp.LastIndexOfAny(pm + startIndex, count, pq, qr, false);
					if(result != -1) 
						RemoveAt(result += startIndex);
					return result;
				}
			}

			public int RemoveLastOfAny(int* pf, int lf)
			{
				if (lf < 1 || _size == 0) 
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.LastIndexOfAny(pm, _size, pf, lf, false);
					if(result != -1) RemoveAt(result);
					return result;
				}
			}

			public int RemoveLastOfAny(int startIndex, int* pf, int lf)
			{
				if(startIndex > _size || startIndex < 0) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        
				if (lf < 1 || startIndex == _size) 
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.LastIndexOfAny(pm + startIndex, _size - startIndex, pf, lf, false);
					if(result != -1) 
						RemoveAt(result += startIndex);
					return result;
				}

			}

			public int RemoveLastOfAny(int startIndex, int count, int* pf, int lf)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        
				if (lf < 1 || count == 0) 
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.LastIndexOfAny(pm + startIndex, count, pf, lf, false);
					if ( result != -1) 
						RemoveAt( result += startIndex);
					return result;
				}
			}

			/// <summary>
			/// Removes the first occurrence counted from the start; Length shrinks by one on a hit.
			/// </summary>
			public int RemoveOf(int item)
			{
				if(_size == 0)
					return -1;

				int result;
				fixed(int* pm = _items)
					result = Mem.Comp.IndexOf(pm, _size, item);

				if(result != -1)
					RemoveAt(result);
				return result;
			}

			public int RemoveOf(int item, int startIndex)
			{
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        if (startIndex == _size)
					return -1;
				
        fixed(int* pm = _items)
				{
					int result = Mem.Comp.IndexOf(pm + startIndex, _size - startIndex, item);
					if(result != -1) 
						RemoveAt(result += startIndex);
					return result;
				}
			}

			public int RemoveOf(int item, int startIndex, int count)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				
        if(count == 0)
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.IndexOf(pm + startIndex, count, item);
					if(result != -1) 
						RemoveAt(result += startIndex);
					return result;
				}
			}

			public int RemoveOfAny(int[] items)
			{
				int qr = items.Length;
				if (qr == 0 || _size == 0) 
					return -1;

				fixed(int* pm = _items, pq = items)
				{
					int result = Mem.Comp.IndexOfAny(pm, _size, pq, qr, false);
					if(result != -1) 
						RemoveAt(result);
					return result;
				}
			}

			public int RemoveOfAny(int startIndex, int[] items)
			{
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        
        int qr = items.Length;
        
        if (qr == 0 || startIndex == _size) 
					return -1;
          
				fixed(int* pm = _items, pq = items)
        {
					int result = Mem.Comp.IndexOfAny(pm + startIndex, _size - startIndex, pq, qr, false);
					if(result != -1) 
						RemoveAt(result += startIndex);
					return result;
				}
			}

			public int RemoveOfAny(int startIndex, int count, int[] items)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				
        int qr = items.Length;
        
        if (qr == 0 || count == 0)
					return -1;
          
				fixed(int* pm = _items, pq = items)
				{
					int result = Mem.Comp.IndexOfAny(pm + startIndex, count, pq, qr, false);
					if(result != -1) 
						RemoveAt(result += startIndex);
					return result;
				}
			}

			public int RemoveOfAny(int* pf, int lf)
			{
				if (lf < 1 || _size == 0) 
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.IndexOfAny(pm, _size, pf, lf, false);
					if(result != -1) RemoveAt(result);
					return result;
				}
			}

			public int RemoveOfAny(int startIndex, int* pf, int lf)
			{
				if(startIndex > _size || startIndex < 0) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (lf < 1 || startIndex == _size) 
					return -1;
        
				fixed(int* pm = _items)
				{
					int result = Mem.Comp.IndexOfAny(pm + startIndex, _size - startIndex, pf, lf, false);
					if(result != -1) 
						RemoveAt(result += startIndex);
					return result;
				}
			}

			public int RemoveOfAny(int startIndex, int count, int* pf, int lf)
			{
        if (startIndex + count > _size || startIndex < 0 || count < 0)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (lf < 1 || count == 0)
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.IndexOfAny(pm + startIndex, count, pf, lf, false);
					if ( result != -1) 
						RemoveAt(result += startIndex);
					return result;
				}
			}

      /// <summary>
      /// The ReplaceAll overloads rewrite matches of item to rep in place and return Replace's
      /// count. Length never changes.
      /// </summary>
      public int ReplaceAll(int item, int rep)
      {
        if (_size == 0) 
					return 0;
        
				fixed(int* ptr = _items)
          return Mem.Comp.Replace(ptr, _size, item, rep);
			}

			public int ReplaceAll(int item, int rep, int startIndex)
			{
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

				if(startIndex == _size) 
					return 0;

				fixed(int* ptr = _items)
          return Mem.Comp.Replace(ptr + startIndex, _size - startIndex, item, rep);
			}

			public int ReplaceAll(int item, int rep, int startIndex, int count)
			{
        if (startIndex + count > _size || startIndex < 0 || count < 0)
          throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count == 0)
					return 0;
        
				fixed(int* ptr = _items)
          return Mem.Comp.Replace(ptr + startIndex, count, item, rep);
			}

			/// <summary>
			/// ReplaceAllAny rewrites values matched against the set to rep. The argument order
			/// differs from ReplaceAll: startIndex and count come first.
			/// </summary>
			public int ReplaceAllAny(int rep, int[] items)
			{
				int qr = items.Length;

				if (qr == 0 || _size == 0) 
					return 0;

				fixed(int* ptr = _items, pq = items)
					return Mem.Comp.ReplaceAny(ptr, _size, pq, qr, rep, false);
			}

			public int ReplaceAllAny(int startIndex, int rep, int[] items)
			{
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int qr = items.Length;

        if (qr == 0 || startIndex == _size) 
					return 0;

				fixed(int* ptr = _items, pq = items)
					return Mem.Comp.ReplaceAny(ptr + startIndex, _size - startIndex, pq, qr, rep, false);
			}

			public int ReplaceAllAny(int startIndex, int count, int rep, int[] items)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int qr = items.Length;

        if (qr == 0 || count == 0)
					return 0;

				fixed(int* ptr = _items, pq = items)
					return Mem.Comp.ReplaceAny(ptr + startIndex, count, pq, qr, rep, false);
			}

			public int ReplaceAllAny(int rep, int* pf, int lf)
			{
				if (lf < 1 || _size == 0) 
					return 0;

				fixed(int* ptr = _items)
					return Mem.Comp.ReplaceAny(ptr, _size, pf, lf, rep, false);
			}

			public int ReplaceAllAny(int startIndex, int rep, int* pf, int lf)
			{
				if(startIndex > _size || startIndex < 0) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        
				if (lf < 1 || startIndex == _size) 
					return 0;

				fixed(int* ptr = _items)
					return Mem.Comp.ReplaceAny(ptr + startIndex, _size - startIndex, pf, lf, rep, false);
			}

			public int ReplaceAllAny(int startIndex, int count, int rep, int* pf, int lf)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			
        if(lf < 1 || count == 0)
					return 0;

				fixed(int* ptr = _items)
					return Mem.Comp.ReplaceAny(ptr + startIndex, count, pf, lf, rep, false);
			}

			/// <summary>
			/// The ReplaceLastOf and ReplaceOf overloads write rep over one match, found from the
			/// end or from the start. They return its column position, or -1 when nothing matches.
			/// </summary>
			public int ReplaceLastOf(int item, int rep)
			{
				if(_size == 0)
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.LastIndexOf(pm, _size, item);
					if(result != -1) pm[result] = rep;
					return result;
				}
			}

			public int ReplaceLastOf(int item, int rep, int startIndex)
			{
				if(startIndex > _size || startIndex < 0 ) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        if (startIndex == _size)
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.LastIndexOf(pm + startIndex, _size - startIndex, item);
					if(result != -1) 
						pm[result += startIndex] = rep;
					return result;
				}
			}

			public int ReplaceLastOf(int item, int rep, int startIndex, int count)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if (count == 0)
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.LastIndexOf(pm + startIndex, count, item);
					if(result != -1) 
						pm[result += startIndex] = rep;
					return result;
				}
			}

			public int ReplaceLastOfAny(int rep, int[] items)
			{
				int qr = items.Length;

				if (qr == 0 || _size == 0) 
					return -1;

        fixed(int* pm = _items, pq = items)
				{
					int result = Mem.Comp.LastIndexOfAny(pm, _size, pq, qr, false);
					if(result != -1) pm[result] = rep;
					return result;
				}
			}

			public int ReplaceLastOfAny(int startIndex, int rep, int[] items)
			{
				if(startIndex > _size || startIndex < 0) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        
				int qr = items.Length;

        if (qr == 0 || startIndex == _size) 
					return -1;

				fixed(int* pm = _items, pq = items)
				{
					int result = Mem.Comp.LastIndexOfAny(pm + startIndex, _size - startIndex, pq, qr, false);
					if(result != -1) 
						pm[result += startIndex] = rep;
					return result;
				}
			}

			public int ReplaceLastOfAny(int startIndex, int count, int rep, int[] items)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        
				int qr = items.Length;

				if (qr == 0 || count == 0) 
					return -1;

				fixed(int* pm = _items, pq = items)
				{
					int result = Mem.Comp.LastIndexOfAny(pm + startIndex, count, pq, qr, false);
					if(result != -1) 
						pm[result += startIndex] = rep;
					return result;
				}
			}

			public int ReplaceLastOfAny(int rep, int* pf, int lf)
			{
				if(lf < 1 || _size == 0) 
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.LastIndexOfAny(pm, _size, pf, lf, false);
					if(result != -1) 
						pm[result] = rep;
					return result;
				}
			}

			public int ReplaceLastOfAny(int startIndex, int rep, int* pf, int lf)
			{
				if(startIndex > _size || startIndex < 0) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        
				if(lf < 1 || startIndex == _size) 
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.LastIndexOfAny(pm + startIndex, _size - startIndex, pf, lf, false);
					if(result != -1) 
						pm[result += startIndex] = rep;
					return result;
				}
			}

			public int ReplaceLastOfAny(int startIndex, int count, int rep, int* pf, int lf)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			
        if(lf < 1 || count == 0) 
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.LastIndexOfAny(pm + startIndex, count, pf, lf, false);
					if(result != -1) 
						pm[result += startIndex] = rep;
					return result;
				}
			}

			public int ReplaceOf(int item, int rep)
			{
				if(_size == 0)
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.IndexOf(pm, _size, item);
					if(result != -1) pm[result] = rep;
					return result;
				}
			}

			public int ReplaceOf(int item, int rep, int startIndex)
			{
        if (startIndex > _size || startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        if (startIndex == _size)
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.IndexOf(pm + startIndex, _size - startIndex, item);
					if(result != -1) 
						pm[result += startIndex] = rep;
					return result;
				}
			}

			public int ReplaceOf(int item, int rep, int startIndex, int count)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				
        if (count == 0)
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.IndexOf(pm + startIndex, count, item);
					if(result != -1) 
						pm[result += startIndex] = rep;
					return result;
				}
			}

			/// <param name="items">The item of this cube will be replaced.</param>
			public int ReplaceOfAny(int rep, int[] items)
			{
				int qr = items.Length;

				if (qr == 0 || _size == 0) 
					return -1;

        fixed(int* pm = _items, pq = items)
				{
					int result = Mem.Comp.IndexOfAny(pm, _size, pq , qr, false);
					if(result != -1) pm[result] = rep;
					return result;
				}
			}

      /// <param name="startIndex">Start position of analysis.</param>
			/// <param name="items">The items of this cube will be replaced.</param>
			public int ReplaceOfAny(int startIndex, int rep, int[] items)
			{
				if(startIndex > _size || startIndex < 0) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        
				int qr = items.Length;

        if (qr == 0 || startIndex == _size) 
					return -1;

				fixed(int* pm = _items, pq = items)
				{
					int result = Mem.Comp.IndexOfAny(pm + startIndex, _size - startIndex, pq, qr, false);
					if(result != -1) 
						pm[result += startIndex] = rep;
					return result;
				}
			}

			/// <param name="startIndex">Start position of analysis.</param>
			/// <param name="count">Count of positions to analyse.</param>
			/// <param name="items">A cube with items of this cube will be replaced.</param>
			public int ReplaceOfAny(int startIndex, int count, int rep, int[] items)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				
        int qr = items.Length;
        
        if (qr == 0 || count == 0) 
					return -1;
          
				fixed(int* pm = _items, pq = items)
				{
          int result = Mem.Comp.IndexOfAny(pm + startIndex, count, pq, qr, false);
					if(result != -1) pm[result += startIndex] = rep;
					return result;
				}
			}
      
			public int ReplaceOfAny(int rep, int * pf, int lf)
			{
				if (lf < 1 || _size == 0) 
					return -1;

        fixed(int* pm = _items)
				{
					int result = Mem.Comp.IndexOfAny(pm, _size, pf, lf, false);
					if(result != -1) 
						pm[result] = rep;
					return result;
				}
			}

			public int ReplaceOfAny(int startIndex, int rep, int* pf, int lf)
			{
				if(startIndex > _size || startIndex < 0) 
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        
				if (lf < 1 || startIndex == _size) 
					return -1;
        
				fixed(int* pm = _items)
				{
					int result = Mem.Comp.IndexOfAny(pm + startIndex, _size - startIndex, pf, lf, false);
					if(result != -1) 
						pm[result += startIndex] = rep;
					return result;
				}
			}

			public int ReplaceOfAny(int startIndex, int count, int rep, int* pf, int lf)
			{
				if(startIndex + count > _size || startIndex < 0 || count < 0)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        
				if(lf < 1 || count == 0)
					return -1;

				fixed(int* pm = _items)
				{
					int result = Mem.Comp.IndexOfAny(pm + startIndex, count, pf, lf, false);
					if(result != -1) pm[result += startIndex] = rep;
					return result;
				}
			}
      #region +++++++++++++++++++++++++++++++++++++++  ENDSWITH / STARTSWITH +++++++++

			/// <summary>
			/// Compares the last array2.Length live values with array2. A single-element array is
			/// checked directly against the final value. Example: [1,2,3] ends with [2,3].
			/// </summary>
			public bool EndsWith(int[] array2)
			{
				int count = array2.Length;

        if (count < 2)
				{
          if (count == 0 || (_size > 0 && array2[0] == _items[_size - 1]))
						return true;
					else
						return false;
				}
        else if (count > _size)
          return false;

        fixed (int* p1 = _items, p2 = array2)
          return Mem.Comp.Equal(p1 + _size - count, p2, count);
      }

      /// <param name="count">The element count contained in block.</param>
			public bool EndsWith(int* p2, int count)
			{
        // p2 must hold count ints. Count zero matches, and a count above Length does not.
        if (count < 2)
        {
          if (count == 1)
          {
            if (_size > 0 && _items[_size - 1] == *p2)
              return true;
            else
              return false;
          }
          else if (count == 0)
          {
            return true;
          }
          else if(count < 0 )
          {
            throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
          }
        }
        else if (count > _size)
        {
          return false;
        }

        fixed (int* p1 = _items)
          return Mem.Comp.Equal(p1 + _size - count, p2, count);
			}

			/// <summary>
			/// Starts-with is the same prefix test that Equals(int[]) performs.
			/// </summary>
			public bool StartsWith(int[] array2)
			{
				return this.Equals(array2);
			}
      /// <param name="count">The element count contained in block.</param>
      public bool StartsWith(int* p2, int count)
      {
        return this.Equals(p2, count);
      }      
      #endregion

      #region FileCache functions

      /// <summary> Appends elements read from a stream. </summary>
      /// <param name="stream">The stream to read.</param>
      /// <param name="maxCount">The maximum count of elements to read.</param>
      /// <param name="close">True close the stream.</param>
      /// <returns>The count of elements read.</returns>
      public int Append(Stream stream, int maxCount, bool close)
      {
        // CalcStreamReadItems receives maxCount by reference with an item size of 4 and may change
        // it. If it ends at zero, nothing is allocated, and the stream is closed only if
        // requested.
        Uti.Serializer.CalcStreamReadItems(stream, ref maxCount, 4);

        if (maxCount != 0)
        {
          // Capacity for the full maxCount is ensured before pinning. StreamReadItems then writes
          // right after the live values and returns how many it read, which is what Length grows
          // by and what the method returns.
          EnsureAppend(maxCount);

          fixed (int* pp = _items)
            maxCount = Uti.Serializer.StreamReadItems(stream, close, pp + _size, maxCount, 4, null, 0);

          _size += maxCount;
        }
        else
        {
          if (close)
            stream.Close();
        }

        return maxCount;
      }

      /// <summary>
      /// Truncates at startIndex and appends from the stream, so everything past startIndex is
      /// replaced by what is read.
      /// </summary>
      public int ReplaceRange(int startIndex, Stream stream, int maxLR, bool close)
      {
        if (startIndex < 0 || startIndex > _size)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        _size = startIndex;
        return Append(stream, maxLR, close);
      }

      /// <summary>
      /// Count zero becomes an insertion at startIndex. A window ending exactly at Length uses the
      /// truncate-and-append path, and a window past Length throws.
      /// </summary>
      public int ReplaceRange(int startIndex, int count, Stream stream, int maxLR, bool close)
      {
        if (count < 1)
        {
          if (count == 0)
            return Insert(startIndex, stream, maxLR, close);
          throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
        }

        if (startIndex < 0)
          throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);

        int eIni = startIndex + count;
        if (eIni >= _size)
        {
          if (eIni == _size)
            return ReplaceRange(startIndex, stream, maxLR, close);
          else
            throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.SUPERIOR_ARRAY);
        }

        Uti.Serializer.CalcStreamReadItems(stream, ref maxLR,  4);
            
        // When the read fits in the window, values are written over it and any unfilled part is
        // removed. Example: count 4 with 3 items read removes one slot at startIndex + 3.
        if (maxLR <= count)
        {
          if (maxLR != 0)
          {
            fixed (int* pth = _items)
              maxLR = Uti.Serializer.StreamReadItems(stream, close, pth + startIndex, maxLR, 4, null, 0);
          }
          else
          {
            if (close)
              stream.Close(); 
          }
          if (maxLR < count)
            RemoveRange(startIndex + maxLR, count - maxLR);
          return maxLR;
        }
        else
        {
          // Otherwise the window is widened by maxLR - count slots at its end before reading, and
          // slots the stream did not fill are removed. Example: count 3, maxLR 5, 4 read: 2 slots
          // are reserved at startIndex + 3, then 1 is removed at startIndex + 4.
          Reserve(startIndex + count, maxLR - count);
          fixed (int* pth = _items)
            eIni = Uti.Serializer.StreamReadItems(stream, close, pth + startIndex, maxLR, 4, null, 0);
          if(eIni != maxLR)
            RemoveRange(startIndex + eIni, maxLR - eIni);
          return eIni;
        }
      }

      #endregion

      #region memory manager for the col parameter

      /// <summary>
      /// Appends the live values to col as raw bytes, 4 per int in the machine's byte order, and
      /// returns the byte count.
      /// </summary>
      public int BytesWrite ( Bytes col )
      {
        if ( _size != 0 )
        {
          int root_size = _size * 4;
          fixed ( int* p = _items )
            col.Append ( ( byte* ) p, root_size );
          return root_size;
        }
        return 0;
      }

      /// <summary>
      /// count is turned into a byte count before the append, so the return value is in bytes, not
      /// items. An empty window returns 0.
      /// </summary>
      public int BytesWrite ( Bytes col, int startIndex, int count )
      {
        if ( startIndex < 0 || count < 0 || startIndex + count > _size )
          throw new ArgumentOutOfRangeException ( "startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY );

        if ( count != 0 )
        {
          count *= 4;
          fixed ( int* p = _items )
            col.Append ( ( byte* ) ( p + startIndex ), count );
        }
        return count;
      }

      #endregion

      #region memory manager for the bytes parameter

      /// <summary>
      /// bytesCount is divided by 4 and any remainder is dropped, so 10 bytes become 2 ints and the
      /// last 2 bytes are ignored. The pointer is read as int*, and the return value is the item
      /// count, not bytes.
      /// </summary>
      public int Append(byte* bytes, int bytesCount)
      {
        bytesCount /= 4;
        if (bytesCount != 0)
          Append((int*)bytes, bytesCount);
        return bytesCount;
      }

      /// <summary>
      /// Inserts bytesCount / 4 ints at startIndex, using the same conversion.
      /// </summary>
      public int Insert(int startIndex, byte* bytes, int bytesCount)
      {
        bytesCount /= 4;
        if (bytesCount != 0)
          Insert(startIndex,(int*)bytes, bytesCount);
        return bytesCount;
      }

      /// <summary>
      /// The same conversion feeds the truncate-and-append replace.
      /// </summary>
      public int ReplaceRange(int startIndex, byte* bytes, int bytesCount)
      {
        bytesCount /= 4;
        if (bytesCount != 0)
          ReplaceRange(startIndex, (int*)bytes, bytesCount);
        return bytesCount;
      }

      /// <summary>
      /// The same conversion feeds the windowed replace, which may widen, shrink or insert at
      /// startIndex.
      /// </summary>
      public int ReplaceRange(int startIndex, int count, byte* bytes, int bytesCount)
      {
        bytesCount /= 4;
        if (bytesCount != 0)
          ReplaceRange(startIndex, count, (int*)bytes, bytesCount);
        return bytesCount;
      }

      #endregion
    #endregion
  }
}
