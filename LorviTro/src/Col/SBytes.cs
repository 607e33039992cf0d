/*
 * Keeps signed bytes in a growable array: _items is the storage, _cap records its capacity and
 * _size counts the live items at its front, so every operation works on indexes 0.._size-1 and the
 * slots past _size are spare. Appends and inserts grow storage through newMinCap and round, which
 * choose a target with a margin, then through setCapacity or newArraySum, which put the live items
 * into a new array; the AppendExact bit in _flags switches newMinCap to a tighter rule. Most
 * operations pin _items with fixed and hand raw pointers to Comp, General and Sort helpers, adding
 * startIndex back to any relative index those helpers return. Range overloads share one pattern:
 * validate startIndex and count against _size, return early on an empty range, then work on the
 * slice. Stream overloads read straight into spare slots after Length, and BytesWrite and the
 * byte-pointer overloads reinterpret storage between signed and unsigned bytes.
 */
using System;
using System.IO;
using LorviTro.Arr;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Uti;

namespace LorviTro.Col
{
	public sealed partial class SBytes	// 'sealed' permits some compiler to perform some optimizations
	{
		/// <summary>
		/// Also the default extraCap of the copying constructors, and the capacity newMinCap
		/// returns directly, without round, for the first single-item append into an empty
		/// instance.
		/// </summary>
		private const int sumCap = 4; // extra capacity added by round()

		/// <summary>
		/// Bit values kept in _flags. Only AppendExact is defined, and the AppendExact property
		/// tests, sets and clears that one bit with bitwise operations on the uint field.
		/// </summary>
		[Flags]
		private enum Fl : int
		{
			AppendExact = 256
		}

		// Fields ...

		public const int DefaultCapacity = 16;

		/// <summary>
		/// Count of live items and the slot the next Append writes to; the Length setter keeps it
		/// within 0.._cap.
		/// </summary>
		private int             _size; // = 0
		/// <summary>
		/// Capacity in items; growth code compares _size and requested counts against it to decide
		/// whether to reallocate, and every place that sets _items to null also sets this to 0.
		/// </summary>
		private int             _cap; // = 0
		/// <summary>
		/// Holds the Fl bits; read and written only through the AppendExact property and the
		/// constructors that take appendExact.
		/// </summary>
		private uint            _flags; // = 0
		/// <summary>
		/// Backing storage, possibly null while empty. After the asRef constructors or the Array
		/// setter it is the caller's own array, and it stays shared until a growth step replaces it
		/// with a new array.
		/// </summary>
		private sbyte[]         _items; // = null

		// Constructor and initialization ...

		public SBytes()
		{
		}

		/// <summary>
		/// Allocates exactly cap items with no margin and leaves Length at 0; cap 0 keeps _items
		/// null, so the first append allocates through newMinCap instead.
		/// </summary>
		public SBytes(int cap)
		{
			if (cap != 0)
			{
				_items = new sbyte[cap];
				_cap = cap;
			}
		}

		/// <summary>
		/// Starts with no storage and only the AppendExact bit set, so even the first growth
		/// follows the exact branch of newMinCap.
		/// </summary>
		public SBytes(bool appendExact)
		{
			if (appendExact)
				_flags = (uint) Fl.AppendExact;
		}

		/// <summary>
		/// Runs the capacity constructor first and then sets the flag; the flag has no effect on
		/// this initial allocation, only on later growth.
		/// </summary>
		public SBytes(bool appendExact, int cap) : this(cap)
		{
			if (appendExact)
				_flags = (uint) Fl.AppendExact;
		}

		// Post: length = entity = count
		public SBytes(int cap, int count)
		{
			// count becomes Length over a freshly allocated array, so those count items all read
			// as 0; count must not exceed cap. With cap 0 and count 0 nothing is allocated and the
			// instance stays empty.
			if (count < 0 || count > cap)
				throw new ArgumentOutOfRangeException("cap,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (cap != 0)
			{
				_items = new sbyte[cap];
				_size = count;
				_cap = cap;
			}
		}

		// Post: length = entity if countCap
		public SBytes(int cap, bool countCap)
		{
			// With countCap the whole capacity becomes live, e.g. cap 8 gives Length 8 of zeros;
			// without it Length stays 0 and the 8 slots are spare.
			if (cap != 0)
			{
				_items = new sbyte[cap];
				_cap = cap;
				if (countCap)
					_size = cap;
			}
		}

		// if asRef is true then 'this' reference at 'arr'
		// else copy 'arr' at a new instance
		public SBytes(sbyte[] arr, bool asRef)
		  : this(arr, asRef, arr == null? 0 : arr.Length)
		{
		}

		// iLength: 0 = only references the array when asRef (length stays 0), negative = error,
		//          otherwise the count of items taken from arr
		public SBytes(sbyte[] arr, bool asRef, int iLength)
		{
			// iLength below 1 splits into the negative case, which throws, and the zero case,
			// where a shared arr is attached with Length 0 so its slots can be exposed later
			// through Length, SetLength or SetLengthToCapacity. A copy request with iLength 0
			// allocates nothing.
			if (iLength < 1)
			{
				if (iLength != 0)
					throw new ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				if (asRef && arr != null)
				{
					_cap = arr.Length;
					_items = arr;
				}
			}
			else if (arr != null)
			{
				// Shared mode keeps the caller's array as storage, so writes through either side
				// show on both until a growth step allocates a new array; iLength must fit within
				// arr.Length. A null arr with a positive iLength falls to the final throw.
				if (asRef)
				{
					_cap = arr.Length;
					if (iLength > _cap)
						throw new ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
					_items = arr;
					_size = iLength;
				}
				else
				{
					// Copy mode sizes storage from iLength plus sumCap: for iLength 10,
					// Calc.MultMajor receives 14 and DefaultCapacity with false as its third
					// argument (round passes true), and ArrGeneral.Clone is given the source range
					// starting at 0 of length 10 together with that capacity.
					_cap = Calc.MultMajor(iLength + sumCap, DefaultCapacity, false);
					_size = iLength;
					_items = ArrGeneral.Clone(arr, 0, iLength, 0, _cap);
				}
			}
			else
				throw new ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		/// <summary>
		/// Copies the whole arr with sumCap spare slots; a null arr becomes count 0 and reaches the
		/// empty branch of the four-argument constructor, which still preallocates because extraCap
		/// is 4.
		/// </summary>
		public SBytes(sbyte[] arr) : this(arr, 0, arr == null? 0 : arr.Length, sumCap)
		{
		}

		/// <summary>
		/// Copies the first count items of arr with sumCap spare slots; arrIndex is fixed at 0.
		/// </summary>
		public SBytes(sbyte[] arr, int count) : this(arr, 0, count, sumCap)
		{
		}

		public SBytes(sbyte[] arr, int arrIndex, int count) : this(arr, arrIndex, count, sumCap)
		{
		}

		/// <summary>
		/// Pins both arrays and copies count items starting at arrIndex with General.Copy into
		/// storage whose size comes from Calc.AddIfOdd applied to count plus extraCap, e.g. count
		/// 10 with the default extraCap 4 passes 14.
		/// </summary>
		public unsafe SBytes(sbyte[] arr, int arrIndex, int count, int extraCap)
		{
			if (count < 1)
			{
				// An empty copy is accepted only at arrIndex 0; it still preallocates when
				// extraCap is positive, so SBytes(null) ends with storage but Length 0.
				if (count != 0 || arrIndex != 0)
					throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				if (extraCap > 0)
				{
					_cap = Calc.AddIfOdd(extraCap);
					_items = new sbyte[_cap];
				}
			}
			else if (arrIndex > -1 && arrIndex + count <= arr.Length)
			{
				_cap = Calc.AddIfOdd(extraCap + count);
				_items = new sbyte[_cap];
				fixed (sbyte* parr = arr, p = _items)
					General.Copy(parr + arrIndex, p, count);
				_size = count;
			}
			else
				throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Calculate new capacity for minItems plus some margin
		private int round(int minItems)
		{
			// Passes minItems plus the sumCap margin to Calc.MultMajor with DefaultCapacity and
			// true, e.g. round(200) passes 204. newArrayMin, the Capacity setter and all but one
			// branch of newMinCap call it, so the margin is added here rather than by the callers.
			return Calc.MultMajor(minItems + sumCap, DefaultCapacity, true);
		}

		// Calculates the capacity needed to hold 'sum' more items
		// AppendExact = true: this._size + sum
		// AppendExact = false: (this._size + sum) + some margin
		private int newMinCap(int sum)
		{
			// Note: incapsulate 'sumCap' in 'round()'
			if (AppendExact)
				return round(_size + sum);

			// With AppendExact off, the target depends on whether one or several items are added
			// and on the current size, growing large arrays by a smaller fraction. Single items:
			// an empty instance jumps straight to sumCap (4); otherwise the size doubles up to
			// 16384 items, then adds a half up to 524288, a quarter up to 4194304, an eighth up to
			// 33554432 and a sixteenth beyond. Example: _size 100 gives round(200); _size 1048576
			// gives round(1310720).
			if (sum == 1)
			{
				if (_size == 0)
					return sumCap;
				else
				{
					if (_size <= (1 << 14))
						return round((_size << 1));
					else if (_size <= (1 << 19))
						return round(_size + (_size >> 1));
					else if (_size <= (1 << 22))
						return round(_size + (_size >> 2));
					else if (_size <= (1 << 25))
						return round(_size + (_size >> 3));
					else
						return round(_size + (_size >> 4));
				}
			}
			else
			{
				// Several items into an empty instance: requests up to DefaultCapacity get 16
				// extra, e.g. sum 10 gives round(26); up to 512 the request doubles, so sum 100
				// gives round(200); larger requests add a half, quarter, eighth or sixteenth of
				// sum at the thresholds 16384, 524288 and 4194304, so sum 1000 gives round(1500).
				if (_size == 0)
				{
					if (sum <= DefaultCapacity)
						return round(sum + DefaultCapacity);
					if (sum <= 512)
						return round((sum << 1));
					else if (sum <= (1 << 14))
						return round(sum + (sum >> 1));
					else if (sum <= (1 << 19))
						return round(sum + (sum >> 2));
					else if (sum <= (1 << 22))
						return round(sum + (sum >> 3));
					else
						return round(sum + (sum >> 4));
				}
				else
				{
					// For a non-empty instance, a small request or one smaller than the current
					// size grows around _size. Below 16384 items, a request smaller than _size
					// doubles it (_size 100, sum 10 gives round(200)); otherwise half of _size
					// plus sum is added (_size 10, sum 12 gives round(27)). Larger sizes add a
					// shrinking fraction of _size plus sum.
					if (sum <= DefaultCapacity || sum < _size)
					{
						if (_size <= (1 << 14))
						{
							if (sum < _size)
								return round((_size << 1));
							else
								return round(_size + (_size >> 1) + sum);
						}
						else if (_size <= (1 << 19))
							return round(_size + (_size >> 2) + sum);
						else if (_size <= (1 << 22))
							return round(_size + (_size >> 3) + sum);
						else if (_size <= (1 << 25))
							return round(_size + (_size >> 4) + sum);
						else
							return round(_size + (_size >> 5) + sum);
					}
					else
					{
						// A request both above DefaultCapacity and at least _size is already
						// large, so only a small fraction of _size is added on top: _size 100, sum
						// 500 gives round(100 + 12 + 500) = round(612); above 4194304 items
						// nothing is added beyond round's own margin.
						if (_size <= (1 << 14))
							return round(_size + (_size >> 3) + sum);
						else if (_size <= (1 << 19))
							return round(_size + (_size >> 4) + sum);
						else if (_size <= (1 << 22))
							return round(_size + (_size >> 5) + sum);
						else
							return round(_size + sum);
					}
				}
			}
		}

		// Preconditions: minItems > 0
		private sbyte[] newArrayMin(int minItems)
		{
			// Allocates a fresh zeroed array and records its length in _cap without copying the
			// old items, so callers must fill it themselves; the ArrayCopy setter overwrites it
			// right away.
			return new sbyte[_cap = round(minItems)];
		}

		// sumItems: Item count to sum for 'this._size'
		private sbyte[] newArraySum(int sumItems)
		{
			// Sizes the new array for _size plus sumItems through newMinCap and stores that in
			// _cap before returning; Reserve and SetLength then copy the live items into it,
			// around any gap they need.
			return new sbyte[_cap = newMinCap(sumItems)];
		}

		// Preconditions: items > _cap
		private unsafe void setCapacity(int items)
		{
			// Callers pass an already rounded value, so exactly items slots are allocated and the
			// _size live items copied; slots past _size are zero in the new array. A new array is
			// always made, so storage shared through Array or an asRef constructor stops being
			// shared here.
			sbyte[] narr = new sbyte[items];
			if (_size != 0)
				fixed (sbyte* pOri = _items, pDest = narr)
					General.Copy(pOri, pDest, _size);
			_items = narr;
			_cap = items;
		}
		
		/// <summary>
		/// Reads or flips only the AppendExact bit of _flags, leaving any other bits as they were;
		/// a change affects only later calls to newMinCap, not the current capacity.
		/// </summary>
		public bool AppendExact
		{
			get
			{
				return (_flags & (uint) Fl.AppendExact) != 0;
			}
			set
			{
				if (value)
					_flags |= (uint) Fl.AppendExact;
				else
					_flags &= ~((uint) Fl.AppendExact);
			}
		}

		// Makes this instance as array reference
		public sbyte[] Array
		{
			// Returns the storage itself, not a copy: its length is the capacity, slots past
			// Length are included, and writes through it change this instance.
			get { return _items; }
			set
			{
				// Adopts value as storage with every slot counted as an item, so there is no spare
				// room and the next append goes through setCapacity, which copies into a new array
				// and stops using value. A null value leaves an empty instance.
				_cap = value == null? 0 : value.Length;
				_size = _cap;
				_items = value;
			}
		}

		// Return an array with Length = _size: the inner array itself if it is full,
		// otherwise a copy; an empty array if the capacity is 0
		public sbyte[] ArrayCompact
		{
			get
			{
				// A zero capacity yields ArrGeneral.ArrayEmptySByte. A full array is returned
				// uncopied, so later writes through Set or the indexer show in the caller's array
				// until growth replaces the storage; a partly used one gets a copy of the first
				// _size items.
				if (_cap == 0)
					return ArrGeneral.ArrayEmptySByte;
				else
				{
					if (_size == _cap)
						return _items;
					else
						return ArrGeneral.Clone(_items, 0, _size, 0, _size);
				}
			}
		}

		// Return copy of the array with Length = _size
		// If _size is 0 then return a empty array
		public unsafe sbyte[] ArrayCopy
		{
			get
			{
				// Copies only the live items, so the result never exposes spare slots; an empty
				// instance yields ArrGeneral.ArrayEmptySByte rather than a new array.
				if (_size != 0)
					return ArrGeneral.Clone(_items, 0, _size, 0, _size);
				else
					return ArrGeneral.ArrayEmptySByte;
			}
			set
			{
				// Length becomes value.Length and a null value just empties the instance. When
				// value does not fit, newArrayMin is asked for value.Length plus sumCap and round
				// adds sumCap again, e.g. 10 items passes 18 to Calc.MultMajor; old items past the
				// new Length stay in storage.
				_size = value == null? 0 : value.Length;
				if (_size != 0)
				{
					if (_cap < _size)
						_items = newArrayMin(_size + sumCap);
					fixed (sbyte* pDest = _items, pSour = value)
						General.Copy(pSour, pDest, _size);
				}
			}
		}

		// Get total capacity
		// If new capacity is lesser or equal to current,
		//  then it will ignores
		public int Capacity
		{
			get { return _cap; }
			set
			{
				// Only grows: a value at or below _cap is ignored, otherwise the stored capacity
				// is whatever round returns, so Capacity = 20 passes 24 to Calc.MultMajor. Live
				// items are kept by setCapacity.
				if (value > _cap)
					setCapacity(round(value));
			}
		}

		// Get count of items in the array
		// If Length is greater than capacity then ArgumentOutOfRange
		// If Length set a negative value then ArgumentOutOfRange
		public int Length
		{
			get { return _size; }
			set
			{
				// Only moves the count within existing storage. Raising Length exposes whatever
				// the slots already held: zeros in a fresh array, old values after Clear,
				// RemoveRange or removals.
				if (value > _cap || value < 0)
					throw new ArgumentOutOfRangeException("value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				_size = value;
			}
		}

		// Preconditions: index >= 0; index < this._size
		// If index >= this._size then Exception
		public sbyte this[int index]
		{
			get
			{
				// Both accessors compare against Length, not capacity, so an index into the spare
				// slots is rejected even though the slot exists.
				if (_size <= index)
					throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
				return _items[index];
			}
			set
			{
				if (index < _size)
					_items[index] = value;
				else
					throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
			}
		}

		// Gets the index of variable pointer inside of array
		public unsafe int PointerIndex(void* pointer, bool allCapacity)
		{
			// Pins _items and measures the byte distance from its start to pointer, divided by
			// sizeof(sbyte), which is 1. With allCapacity a pointer into the spare slots up to
			// _cap is accepted, otherwise only one within the first _size items; e.g. _size 5,
			// _cap 16 and an offset of 8 gives 8 with allCapacity and an exception without it.
			if (_cap == 0)
				throw new InvalidOperationException(Errors.ARRAY_EMPTY);
			fixed (sbyte* p = _items)
			{
				long dif = (((byte*) pointer) - ((byte*) p)) / sizeof(sbyte);
				if (dif < 0)
					throw new InvalidOperationException(Errors.ARRAY_POINTER_ERROR);
				if (dif >= _size)
				{
					if (dif >= _cap || !allCapacity)
						throw new InvalidOperationException(Errors.ARRAY_POINTER_ERROR);
				}
				return (int) dif;
			}
		}

		public void Append(sbyte item)
		{
			// EnsureAppend grows only when _size equals _cap, so afterwards at least one free slot
			// exists for the write and post-increment below.
			EnsureAppend();
			_items[_size++] = item;
		}

		public unsafe void Append(sbyte item, int count)
		{
			// A zero item is routed to AppendBlank, which clears rather than fills. Count 1 reuses
			// the single-item path, count 0 does nothing, and a negative count throws only after
			// the other cases fail.
			if (item == 0)
				AppendBlank(count);
			else if (count >= 2)
			{
				EnsureAppend(count);
				fixed (sbyte* p = _items)
					General.Fill(p + _size, count, item);
				_size += count;
			}
			else if (count == 1)
				Append(item);
			else if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
		}

		public void AppendBlank()
		{
			EnsureAppend();
			// Writes 0 explicitly because a spare slot may still hold a value left by Clear or a
			// removal.
			_items[_size++] = 0;
		}

		public unsafe void AppendBlank(int count)
		{
			// Zeroes the new slots through General.Clean for the same reason: spare slots reused
			// after Clear or removals may hold old values. Count 1 uses the single-item version
			// and count 0 does nothing.
			if (count >= 2)
			{
				EnsureAppend(count);
				fixed (sbyte* p = _items)
					General.Clean(p + _size, count);
				_size += count;
			}
			else if (count == 1)
				AppendBlank();
			else if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
		}

		public unsafe void Append(sbyte[] arr)
		{
			// Reading arr.Length first means a null arr throws before anything changes; an empty
			// arr is skipped without pinning.
			int iLength = arr.Length;
			if (iLength != 0)
				fixed (sbyte* p1 = arr)
					Append(p1, iLength);
		}

		public unsafe void Append(sbyte[] arr, int count)
		{
			// Takes the first count items of arr. A count above arr.Length throws here, while a
			// negative count passes this check and is rejected by the pointer overload.
			if (arr.Length < count)
				throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			if (count != 0)
				fixed (sbyte* p1 = arr)
					Append(p1, count);
		}

		public unsafe void Append(sbyte[] arr, int arrIndex, int count)
		{
			// Checks arrIndex + count against arr.Length before pinning, then offsets the pointer
			// by arrIndex; count 0 is accepted without reading arr's contents.
			if (arrIndex >= 0 && arr.Length >= arrIndex + count)
			{
				if (count != 0)
					fixed (sbyte* p1 = arr)
						Append(p1 + arrIndex, count);
			}
			else
				throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		public unsafe void Append(sbyte* arr, int count)
		{
			// All array overloads end here: EnsureAppend(count) makes room, General.Copy writes
			// count items from arr into the slots after _size, and Length grows only after the
			// copy. Count 1 goes through Append(item); count 0 does nothing.
			if (count >= 2)
			{
				EnsureAppend(count);
				fixed (sbyte* p2 = _items)
					General.Copy(arr, p2 + _size, count);
				_size += count;
			}
			else
			{
				if (count == 1)
					Append(*arr);
				else if (count < 0)
					throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
		}

		public void Clear()
		{
			// Only resets the count; storage and old values stay, so later Length increases or
			// SetLength without clean expose them again.
			_size = 0;
		}

		public void ClearCompact()
		{
			// Drops the storage too, so the next append allocates afresh through newMinCap; the
			// reference to any array shared through Array or an asRef constructor is released.
			_size = 0;
			_cap = 0;
			_items = null;
		}

		// Set array size of Length size, no items being will removed
		// Result: If size != cap then copies items to a new array
		//           with size; otherwise, do nothing
		public unsafe void Compact()
		{
			// Reallocates to exactly _size items with no margin, so the next append triggers
			// growth again; an empty instance releases its array instead of keeping a zero-length
			// one.
			if (_size != _cap)
			{
				if (_size != 0)
				{
					sbyte[] narr = new sbyte[_size];
					fixed (sbyte* p1 = _items, p2 = narr)
						General.Copy(p1, p2, _size);
					_items = narr;
				}
				else
					_items = null;
				_cap = _size;
			}
		}

		// Copy all items to arr
		public unsafe void CopyTo(sbyte* arr)
		{
			// The caller guarantees room for _size items at arr; items go through General.Move,
			// and an empty instance copies nothing.
			if (_size != 0)
			{
				fixed (sbyte* p1 = _items)
					General.Move(p1, arr, _size);
				
			}
		}

		// Copy all items to arr after startIndex items
		public unsafe void CopyTo(sbyte* arr, int startIndex)
		{
			// startIndex equal to Length is accepted and copies nothing; e.g. _size 10, startIndex
			// 4 copies the 6 items at 4..9 to arr.
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (_size != startIndex)
			{
				fixed (sbyte* p1 = _items)
					General.Move(p1 + startIndex, arr, _size - startIndex);
			}
		}

		// Copy count items to arr after startIndex items
		public unsafe void CopyTo(sbyte* arr, int startIndex, int count)
		{
			// The whole range is validated first; the copy is skipped when startIndex equals
			// _size, which in a valid range means count is 0.
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (_size != startIndex)
			{
				fixed (sbyte* p1 = _items)
					General.Move(p1 + startIndex, arr, count);
			}
		}

		public unsafe void CopyTo(sbyte[] arr)
		{
			if (_size != 0)
			{
				// The array destination must hold at least _size items; only its first _size slots
				// are written and an empty instance leaves arr untouched.
				if (arr.Length < _size)
					throw new ArgumentOutOfRangeException("arr", arr.Length, Errors.ARRAY_SMALL_DEST);
				fixed (sbyte* p1 = _items, p2 = arr)
					General.Copy(p1, p2, _size);
			}
		}

		public unsafe void CopyTo(sbyte[] arr, int startIndex)
		{
			// iLength, the number of items from startIndex to the end, is computed before
			// validation and then checked against arr.Length; e.g. _size 10, startIndex 7 writes 3
			// items to arr[0..2].
			int iLength = _size - startIndex;
			if (startIndex > _size || startIndex < 0 || iLength > arr.Length)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (iLength != 0)
			{
				fixed (sbyte* p1 = _items, p2 = arr)
					General.Copy(p1 + startIndex, p2, iLength);
			}
		}

		public unsafe void CopyTo(sbyte[] arr, int startIndex, int count)
		{
			// count must also fit in arr. Items always land at arr[0], not at startIndex, e.g.
			// startIndex 4, count 2 fills arr[0] and arr[1].
			if (startIndex + count > _size || startIndex < 0 || count < 0 || count > arr.Length)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count != 0)
			{
				fixed (sbyte* p1 = _items, p2 = arr)
					General.Copy(p1 + startIndex, p2, count);
			}
		}

		// Preallocate capacity for one item
		// This method must be called before each append of one item
		// After call EnsureAppend please perform the append of one item
		public void EnsureAppend()
		{
			// The target comes from newMinCap(1), so repeated single appends reallocate
			// geometrically: from empty to sumCap, then about double while the array is below
			// 16384 items.
			if (_size == _cap)
				setCapacity(newMinCap(1));		
		}

		// Preallocate spaces for extra items
		// This method must be called before each append of extra items
		// After call EnsureAppend please perform the append of extra items
		public void EnsureAppend(int items)
		{
			// Compares the total needed against _cap, so a call that already fits does nothing;
			// otherwise newMinCap(items) picks a target with margin, e.g. _size 10 and items 12
			// gives round(27).
			if (items + _size > _cap)
				setCapacity(newMinCap(items));
		}

		// Return a array with all items
		// Note: Length is precise => _size
		public sbyte[] GetCopy()
		{
			// Same as the ArrayCopy getter: a new array of exactly Length items, or
			// ArrGeneral.ArrayEmptySByte when empty.
			return ArrayCopy;
		}

		// Return a array with the first count items
		public unsafe sbyte[] GetCopy(int count)
		{
			// Always allocates a new array of count items, even for 0, and copies the first count
			// live items into it.
			if (_size < count || count < 0)
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			sbyte[] result = new sbyte[count];
			if (count != 0)
				fixed (sbyte* p1 = _items, p2 = result)
					General.Copy(p1, p2, count);
			return result;
		}

		// Return a array with count items gets from startIndex
		public unsafe sbyte[] GetCopy(int startIndex, int count)
		{
			// Compares the items remaining after startIndex with count, e.g. _size 10, startIndex
			// 8, count 3 fails because only 2 items remain.
			if (startIndex < 0 || count < 0 || _size - startIndex < count)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			sbyte[] result = new sbyte[count];
			if (count != 0)
				fixed (sbyte* p1 = _items, p2 = result)
					General.Copy(p1 + startIndex, p2, count);
			return result;
		}

		// Removes count items of this instance from offset 'startIndex'
		// Preconditions: startIndex >= 0 and startIndex + count <= this._size
		// if count is:
		// >= 1 then removes from startIndex to startIndex + count - 1, preserving position of all items
		// == 0 do nothing
		// <= -1 OutOfRange exception
		public unsafe void RemoveRange(int startIndex, int count)
		{
			// Single-item removal defers to RemoveAt, which checks its own bounds; count 0 returns
			// before startIndex is validated, so any startIndex is accepted then.
			if (count < 2)
			{
				// Removes one item per time - must be fast than count>=2
				if (count == 1)
					RemoveAt(startIndex);
				else if (count < 0)
					throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				return;
			}
			// count >= 2
			int endIndex = startIndex + count;
			if (startIndex < 0 || endIndex > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// Removing a tail needs no data movement, only a shorter Length. Otherwise General.Cut
			// is given the whole live length, startIndex and count so the items after the range
			// can close the gap, and Length drops by count; e.g. _size 10, startIndex 2, count 3
			// ends with Length 7.
			if (endIndex == _size)
			{
				// Optimization: removes up to the end then makes a fast remove
				_size = startIndex;
			}
			else
			{
				// Removes count items using optimized unsafe routine
				fixed (sbyte* p = _items)
					General.Cut(p, _size, startIndex, count, false); // removeAll = false
				_size -= count;
			}
		}

		// Preconditions: index >= 0 and index <= this._size
		//
		// Insert an item at index after shift last items
		//
		// If index == _size then appends to the end
		// If index == 0 then inserts at the start
		public void Insert(int index, sbyte item)
		{
			// Reserve opens a slot at index, growing if full, and already counts it in Length, so
			// this write lands inside the live range.
			Reserve(index);
			_items[index] = item;
		}

		// Precondition: startIndex >= 0 and startIndex <= this._size
		public void Insert(int startIndex, sbyte item, int count)
		{
			// Reserve makes room and raises Length, then Set fills the new slots, routing item 0
			// to SetBlank and count 1 to the indexer. Count 0 leaves storage unchanged.
			Reserve(startIndex, count);
			Set(startIndex, item, count);
		}

		// Inserts 0 at index
		public void InsertBlank(int index)
		{
			// The opened slot still holds the item that was shifted out of it, or zero after a
			// reallocation, so it is explicitly set to 0.
			Reserve(index);
			_items[index] = 0;
		}

		// Insert count blank items
		public void InsertBlank(int startIndex, int count)
		{
			// SetBlank clears the reserved range, which otherwise holds shifted items or leftover
			// values from earlier use.
			Reserve(startIndex, count);
			SetBlank(startIndex, count);
		}

		// Preconditions: startIndex >= 0 and startIndex <= this._size
		//
		// Insert values of arr in current instance at startIndex pos
		public unsafe void Insert(int startIndex, sbyte[] arr)
		{
			// An empty arr is skipped entirely, so startIndex is not validated in that case.
			int iLength = arr.Length;
			if (iLength != 0)
				fixed (sbyte* p1 = arr)
					Insert(startIndex, p1, iLength);
		}

		public unsafe void Insert(int startIndex, sbyte[] arr, int count)
		{
			// A count above arr.Length throws before any change; the destination position is
			// validated by Reserve in the pointer overload.
			if (arr.Length < count)
				throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			if (count != 0)
				fixed (sbyte* p1 = arr)
					Insert(startIndex, p1, count);
		}

		public unsafe void Insert(int startIndex, sbyte[] arr, int arrIndex, int count)
		{
			// Validates the source slice of arr first; startIndex is checked later by Reserve in
			// the pointer overload.
			if (arrIndex < 0 || arr.Length < arrIndex + count)
				throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count != 0)
				fixed (sbyte* p1 = arr)
					Insert(startIndex, p1 + arrIndex, count);
		}

		public unsafe void Insert(int startIndex, sbyte* arr, int count)
		{
			// Two steps: Reserve moves the items at startIndex and beyond up by count,
			// reallocating through newArraySum when full, then Set copies count items from arr
			// into the gap; e.g. inserting x,y,z at 2 into a,b,c,d gives a,b,x,y,z,c,d.
			Reserve(startIndex, count);
			Set(startIndex, arr, count);
		}

		// Preconditions: index >= 0 and index < this._size
		//
		// Remove item of the index pos
		public unsafe void RemoveAt(int index)
		{
			// Decrements Length first, then shifts the items after index down by one with
			// General.Copy; removing the last item needs no shift. E.g. _size 5, index 1 copies 3
			// items from 2..4 to 1..3.
			if (index >= _size || index < 0)
				throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if ((--_size) != index)
				fixed (sbyte* parr = _items)
					General.Copy(parr + index + 1, parr + index, _size - index);
		}

		// Preconditions: startIndex >= 0 and startIndex <= this._size
		//
		// Remove items of the startIndex to final of items
		public void RemoveRange(int startIndex)
		{
			// Truncation only: Length becomes startIndex and the removed values stay in storage.
			if (startIndex >= 0 && startIndex <= _size)
				_size = startIndex;
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		// Preconditions: startIndex >= 0 and startIndex <= this._size and r != null
		//
		// Replace items from startIndex with the sbytes of r
		// If r is empty then discards items from startIndex
		// Note: Different from "Set" because "ReplaceRange" can change the size of the Array
		// Example: 
		// ReplaceRange(5, r) discards any item from index 5 and appends r
		public unsafe void ReplaceRange(int startIndex, sbyte[] r)
		{
			// r.Length is read before any change, so a null r throws with the instance untouched;
			// an empty r truncates at startIndex.
			int lr = r.Length;
			if (lr != 0)
				fixed (sbyte* pr = r)
					ReplaceRange(startIndex, pr, lr);
			else
				RemoveRange(startIndex);
		}

		// Preconditions: startIndex >= 0 and count >= 0 and startIndex + count <= this._size and r != null
		//
		// Replace count items starting from startIndex with the sbytes of r
		// If r is empty then discards the count items from startIndex
		public unsafe void ReplaceRange(int startIndex, int count, sbyte[] r)
		{
			// Same split for a bounded range: a non-empty r goes to the pointer overload, which
			// overwrites, shrinks or widens the range depending on how r.Length compares to count.
			int lr = r.Length;
			if (lr != 0)
				fixed (sbyte* pr = r)
					ReplaceRange(startIndex, count, pr, lr);
			else
				RemoveRange(startIndex, count);
		}

		// Replaces sbytes of series arr in current instance from start index
		// All items with index >= startIndex will removed
		public unsafe void ReplaceRange(int startIndex, sbyte* pr, int lr)
		{
			// Truncates to startIndex, then Append adds lr items; e.g. _size 10 with
			// ReplaceRange(4, p, 2) ends with Length 6. Since Append reserves capacity after the
			// truncation, growth counts from startIndex rather than the old Length.
			if (startIndex >= 0 && startIndex <= _size)
			{
				_size = startIndex;
				Append(pr, lr);
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces count items in current instance from start index with lr items of pr
		//
		// Note: if lr is zero then the count items are only removed
		public unsafe void ReplaceRange(int startIndex, int count, sbyte* pr, int lr)
		{
			// Grows this array ?
			if (count >= lr)
			{
				// Replace items => if (lr == 0) then the result is the same of RemoveRange(startIndex, count)
				Set(startIndex, pr, lr);

				// Removes the items at (startIndex + lr) while the count is greater than 'lr'
				if (count != lr)
					RemoveRange(startIndex + lr, count - lr);
			}
			else
			{
				// When lr exceeds count and the range is not empty, Reserve inserts lr - count
				// slots right after the range, then Set overwrites the whole widened range from
				// startIndex; e.g. startIndex 3, count 2, lr 5 inserts 3 slots at 5 and writes 5
				// items at 3..7. With count 0 it is a plain insert.
				if (count >= 1)
				{
					// Grows the array for lr then do 'Set(startIndex, pr, lr)'
					Reserve(startIndex + count, lr - count);

					// Replace items from startIndex with pr
					Set(startIndex, pr, lr);
				}
				else if (count == 0)
					Insert(startIndex, pr, lr);
				else
					throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
		}

		// Reverses the array
		public unsafe void Reverse()
		{
			// Removes '_size <= 1' because reverse will no effect
			if (_size > 1)
				fixed (sbyte* pArr = _items)
					Sort.Reverse(pArr, _size);
		}

		// Preconditions: startIndex >= 0 && count >= 0 && startIndex + count <= this._size
		//
		// Reverses count items from startIndex
		// Removes 'count <= 1' because reverse will no effect
		public unsafe void Reverse(int startIndex, int count)
		{
			// Validates the range even when count is 0 or 1, which then return unchanged; larger
			// ranges are reversed in place by Sort.Reverse on the slice pointer.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (count > 1)
					fixed (sbyte* pArr = _items)
						Sort.Reverse(pArr + startIndex, count);
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Preconditions: index >= 0 and index <= this._size
		//
		// Reserves one item in the array at index, shifting the following items
		//
		// If index == _size then one item is appended
		// Preserved indexes < index
		// Items >= index are moved to index + 1
		public unsafe void Reserve(int index)
		{
			// Note: appends if index == _size
			if (index == _size)
				EnsureAppend();
			else if (index >= 0 && index <= _size)
			{
				// Full storage needs a new array from newArraySum(1); the copy is split around the
				// gap so items before index keep their places and the rest land one slot higher,
				// e.g. index 2 of a,b,c,d gives a,b,_,c,d with the gap zero. With room left,
				// General.Move shifts the tail up by one in the same array.
				if (_size == _cap) // full?
				{
					// reallocate with sum = 1, copies all items to the new array
					sbyte[] nArr = newArraySum(1);
					fixed (sbyte* pOri = _items, pDest = nArr)
					{
						// if index == 0, no copy beginning
						if (index != 0)
							General.Copy(pOri, pDest, index);
						General.Copy(pOri + index, pDest + index + 1, _size - index);
					}
					_items = nArr;
				}
				else
					fixed (sbyte* pArr = _items)
						General.Move(pArr + index, pArr + index + 1, _size - index);
			}
			else
				throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// Every accepted path, the append case included, ends here, so Length grows by exactly
			// one and the caller writes the new item at index.
			++_size;
		}

		// Preconditions: startIndex >= 0 and startIndex <= this._size and count >= 0
		//
		// Reserves count items in the array from startIndex, shifting the following items
		//
		// If startIndex == _size then count items are appended
		// Preserved indexes < startIndex
		// Items >= startIndex are moved to startIndex + count
		public unsafe void Reserve(int startIndex, int count)
		{
			// Count 0 returns at once without validating startIndex; count 1 uses the single-slot
			// version.
			if (count != 0)
			{
				if (count == 1)
					Reserve(startIndex);
				else
				{
					if (startIndex >= 0 && count >= 0)
					{
						// Reserving at the end is an append: capacity is ensured and Length grows,
						// leaving the new slots as found, which is zero in new storage and
						// possibly old values otherwise.
						if (startIndex == _size)
						{
							EnsureAppend(count);
							_size += count;
						}
						else if (startIndex < _size)
						{
							// nsize is the Length after the gap. When it exceeds _cap,
							// newArraySum(count) allocates and the two copies place the head at 0
							// and the tail at startIndex + count; otherwise General.Move shifts
							// the tail up in place. E.g. _size 6, startIndex 2, count 3 moves
							// items 2..5 to 5..8 and Length becomes 9.
							int nsize = _size + count; 
							if (nsize > _cap) // reallocate ?
							{
								sbyte[] arr = newArraySum(count);

								fixed (sbyte* pOri = _items, pDest = arr)
								{
									if (startIndex != 0)
										General.Copy(pOri, pDest, startIndex);
									General.Copy(pOri + startIndex, pDest + startIndex + count, _size - startIndex);
								}
								_items = arr;
							}
							else
								fixed (sbyte* pArr = _items)
									General.Move(pArr + startIndex, pArr + startIndex + count, _size - startIndex);
							_size = nsize;
						}
						else
							throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.SUPERIOR_ARRAY);
					}
					else
						throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE);
				}
			}
		}

		// Preconditions: index >= 0 and index < this._size
		// Sets the item at index
		public void Set(int index, sbyte item)
		{
			// Delegates to the indexer so the same bounds check against Length applies.
			this[index] = item;
		}

		// Preconditions: startIndex >= 0 and startIndex + count <= this._size
		// Sets count items from startIndex to item
		public unsafe void Set(int startIndex, sbyte item, int count)
		{
			// Count 1 uses the indexer and a zero item uses SetBlank, each with its own check;
			// otherwise General.Fill writes item into count slots. The range must lie within
			// Length, not capacity.
			if (count == 1)
				this[startIndex] = item;
			else if (item == 0)
				SetBlank(startIndex, count);
			else
			{
				if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
				{
					if (count != 0)
						fixed (sbyte* pArr = _items)
							General.Fill(pArr + startIndex, count, item);
				}
				else
					throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
		}

		// Preconditions: index < this._size
		// Sets the item at index to 0
		public void SetBlank(int index)
		{
			this[index] = 0;
		}

		// Preconditions: startIndex >= 0 and startIndex + count <= _size
		// Sets count items from startIndex to 0
		public unsafe void SetBlank(int startIndex, int count)
		{
			// General.Clean zeroes the slice; with count 1 the indexer's check replaces the range
			// check, and count 0 only validates.
			if (count == 1)
				this[startIndex] = 0;
			else
			{
				if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
				{
					if (count != 0)
						fixed (sbyte* pArr = _items)
							General.Clean(pArr + startIndex, count);
				}
				else
					throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
		}

		// When count
		// > _cap: reallocates, exact ? count : grown capacity
		// > _size: cleans the new items if 'clean'
		// < 0: OutOfRange exception
		public unsafe void SetLength(int count, bool exact, bool clean)
		{
			// Growing past capacity reallocates: exact gives exactly count slots and sets _cap to
			// it, otherwise newArraySum(count - _size) adds the usual margin; the live items are
			// copied and the new slots read as zero because the array is fresh, so clean does not
			// matter here. Between Length and capacity, clean decides whether the reused slots are
			// zeroed, e.g. _size 4, _cap 16, SetLength(10, false, true) zeroes slots 4..9.
			if (count > _cap)
			{
				sbyte[] oArr;
				if (exact)
				{
					oArr = new sbyte[count];
					_cap = count;
				}
				else
					oArr = newArraySum(count - _size);
				if (_size != 0)
					fixed (sbyte* pOri = _items, pDest = oArr)
						General.Copy(pOri, pDest, _size);
				_items = oArr;
			}
			else if (count <= _size)
			{
				// Shrinking or keeping Length needs only the final assignment; a negative count is
				// never above _cap, so it lands here and is rejected.
				if (count < 0)
					throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			else if (clean)
				fixed (sbyte* pDest = _items)
					General.Clean(pDest + _size, count - _size);
			// Always execute (anyway!)
			_size = count;
		}

		// Adjust length to _cap
		// clean: fill the added items with zeros
		//        otherwise the added items keep their previous contents
		public unsafe void SetLengthToCapacity(bool clean)
		{
			// Without clean, slots past Length keep whatever they held, such as values left after
			// Clear or RemoveRange.
			if (_size != _cap)
			{
				if (clean)
					fixed (sbyte* pDest = _items)
						General.Clean(pDest + _size, _cap - _size);
				_size = _cap;
			}
		}

		// Preconditions: this.size >= startIndex + arr.Length and arr != null
		//
		// Replace/Set items from startIndex with the items of parameter arr
		public unsafe void Set(int startIndex, sbyte[] arr)
		{
			// Overwrites items in place without changing Length; the whole arr must fit between
			// startIndex and Length, and an empty arr returns before any check.
			int n = arr.Length;
			if (n != 0)
				fixed (sbyte* p1 = arr)
					Set(startIndex, p1, n);
		}

		public unsafe void Set(int startIndex, sbyte[] arr, int count)
		{
			// A count above arr.Length throws before any change; the destination range is checked
			// by the pointer overload.
			if (arr.Length < count)
				throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			if (count != 0)
				fixed (sbyte* p1 = arr)
					Set(startIndex, p1, count);
		}

		public unsafe void Set(int startIndex, sbyte[] arr, int arrIndex, int count)
		{
			// Validates the source slice of arr, then offsets the pinned pointer by arrIndex; the
			// destination is checked by the pointer overload.
			if (arrIndex >= 0 && arr.Length >= arrIndex + count)
			{
				if (count != 0)
					fixed (sbyte* p1 = arr)
						Set(startIndex, p1 + arrIndex, count);
			}
			else
				throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		public unsafe void Set(int startIndex, sbyte* arr, int count)
		{
			// All array overloads of Set end here; count 1 goes through the indexer, otherwise the
			// range is checked against Length before General.Copy writes into the slice.
			if (count == 1)
				this[startIndex] = *arr;
			else
			{
				if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
				{
					if (count != 0)
						fixed (sbyte* p = _items)
							General.Copy(arr, p + startIndex, count);
				}
				else
					throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
		}

		/// <summary>
		/// Sorts only the live items; spare slots past Length are not touched.
		/// </summary>
		public unsafe void SortAscending()
		{
			// Removes '_size <= 1' because sort will no effect
			if (_size > 1)
				fixed (sbyte* pArr = _items)
					Sort.Ascending(pArr, _size);
		}
		
		// Sort count items at pos startIndex
		// Preconditions: startIndex >= 0 && count >= 0 && startIndex + count <= this._size
		//
		// Removes 'count <= 1' because sort will no effect
		public unsafe void SortAscending(int startIndex, int count)
		{
			// Checks the range even for count 0 or 1, which then return without sorting.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (count > 1)
					fixed (sbyte* pArr = _items)
						Sort.Ascending(pArr + startIndex, count);
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}


		/// <summary>
		/// Sort.Descending gets only the live items, so spare slots past Length are not reordered.
		/// </summary>
		public unsafe void SortDescending()
		{
			// Removes '_size <= 1' because sort will no effect
			if (_size > 1)
				fixed (sbyte* pArr = _items)
					Sort.Descending(pArr, _size);
		}

		// Sort count items at pos startIndex
		// Preconditions: startIndex >= 0 && count >= 0 && startIndex + count <= this._size
		//
		// Removes 'count <= 1' because sort will no effect
		public unsafe void SortDescending(int startIndex, int count)
		{
			// Same range rule as the ascending overload; a valid range of 0 or 1 items returns
			// unchanged.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (count > 1)
					fixed (sbyte* pArr = _items)
						Sort.Descending(pArr + startIndex, count);
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		/// <summary>
		/// Sort.Randomize reorders the live items in place; the resulting order depends entirely on
		/// that helper.
		/// </summary>
		public unsafe void SortRandom()
		{
			// Removes '_size <= 1' because sort will no effect
			if (_size > 1)
				fixed (sbyte* pArr = _items)
					Sort.Randomize(pArr, _size);
		}

		// Sort count items at pos startIndex
		// Preconditions: startIndex >= 0 && count >= 0 && startIndex + count <= this._size
		//
		// Removes 'count <= 1' because sort will no effect
		public unsafe void SortRandom(int startIndex, int count)
		{
			// The shuffle is confined to startIndex..startIndex + count - 1, with the same range
			// check as the other sort overloads.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (count > 1)
					fixed (sbyte* pArr = _items)
						Sort.Randomize(pArr + startIndex, count);
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Idem Set
		// Preconditions: startIndex >= 0 and startIndex+1 < _size
		public unsafe void SetItems(int startIndex, sbyte item0, sbyte item1)
		{
			// Writes two adjacent items after one bounds check; startIndex + 1 must be below
			// Length, so Length 5 accepts startIndex 0..3.
			if (startIndex >= 0 && startIndex + 1 < _size)
			{
				fixed (sbyte* p = _items)
				{
					p[startIndex] = item0;
					p[startIndex + 1] = item1;
				}
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Idem Set
		// Preconditions: startIndex >= 0 and startIndex+2 < _size
		public unsafe void SetItems(int startIndex, sbyte item0, sbyte item1, sbyte item2)
		{
			// Three items, so Length 5 accepts startIndex 0..2.
			if (startIndex >= 0 && startIndex + 2 < _size)
			{
				fixed (sbyte* p = _items)
				{
					p[startIndex] = item0;
					p[startIndex + 1] = item1;
					p[startIndex + 2] = item2;
				}
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Idem Set
		// Preconditions: startIndex >= 0 and startIndex+3 < _size
		public unsafe void SetItems(int startIndex, sbyte item0, sbyte item1, sbyte item2, sbyte item3)
		{
			// Four items, so Length 5 accepts startIndex 0..1.
			if (startIndex >= 0 && startIndex + 3 < _size)
			{
				fixed (sbyte* p = _items)
				{
					p[startIndex] = item0;
					p[startIndex + 1] = item1;
					p[startIndex + 2] = item2;
					p[startIndex + 3] = item3;
				}
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Idem Insert
		// Preconditions: startIndex >= 0 and startIndex <= _size
		public unsafe void InsertItems(int startIndex, sbyte item0, sbyte item1)
		{
			// Reserve(startIndex, 2) validates startIndex, opens the gap and raises Length before
			// the writes; the pin comes after Reserve because growth may have replaced _items.
			Reserve(startIndex, 2);
			fixed (sbyte* p = _items)
			{
				p[startIndex] = item0;
				p[startIndex + 1] = item1;
			}
		}

		// Idem Insert
		// Preconditions: startIndex >= 0 and startIndex <= _size
		public unsafe void InsertItems(int startIndex, sbyte item0, sbyte item1, sbyte item2)
		{
			// Same as the two-item version with a three-slot gap.
			Reserve(startIndex, 3);
			fixed (sbyte* p = _items)
			{
				p[startIndex] = item0;
				p[startIndex + 1] = item1;
				p[startIndex + 2] = item2;
			}
		}

		// Idem Insert
		// Preconditions: startIndex >= 0 and startIndex <= _size
		public unsafe void InsertItems(int startIndex, sbyte item0, sbyte item1, sbyte item2, sbyte item3)
		{
			// Same as the two-item version with a four-slot gap.
			Reserve(startIndex, 4);
			fixed (sbyte* p = _items)
			{
				p[startIndex] = item0;
				p[startIndex + 1] = item1;
				p[startIndex + 2] = item2;
				p[startIndex + 3] = item3;
			}
		}

    // Appends 2 items (item0, item1)
    public unsafe void AppendItems(sbyte item0, sbyte item1)
    {
      // EnsureAppend(2) guarantees two free slots; the pin follows it because growth replaces
      // _items, and Length is raised only after both writes.
      EnsureAppend(2);
      fixed (sbyte* p = _items)
      {
        p[_size] = item0;
        p[_size + 1] = item1;

        _size += 2;
      }
    }

    // Appends 3 items (item0, item1, item2)
    public unsafe void AppendItems(sbyte item0, sbyte item1, sbyte item2)
    {
      // Same pattern with three slots.
      EnsureAppend(3);
      fixed (sbyte* p = _items)
      {
        p[_size] = item0;
        p[_size + 1] = item1;
        p[_size + 2] = item2;

        _size += 3;
      }
    }

    // Appends 4 items (item0, item1, item2, item3)
    public unsafe void AppendItems(sbyte item0, sbyte item1, sbyte item2, sbyte item3)
    {
      // Same pattern with four slots.
      EnsureAppend(4);
      fixed (sbyte* p = _items)
      {
        p[_size] = item0;
        p[_size + 1] = item1;
        p[_size + 2] = item2;
        p[_size + 3] = item3;

        _size += 4;
      }
    }
		
		// Preconditions: the items are sorted
		// Searches for a match item
		// Returns index number of array or -1 for no found
		public unsafe int BinarySearch(sbyte item, bool first)
		{
			// The live items must be sorted in the order Comp.BinarySearch expects. With first
			// set, the loop walks left while the previous item still equals item, stopping at 0,
			// so searching 3 in 1,3,3,3,7 returns 1 whichever 3 was hit; a result of 0 or less
			// skips the walk and is returned as is.
			if (_size != 0)
			{
				fixed (sbyte* pOri = _items)
				{
					int index = Comp.BinarySearch(pOri, _size, item);
					// if 'first' is true gets the first occurence, scrolling in the left position
					if (first && index > 0)
						while (pOri[index - 1] == item)
							if ((--index) == 0) break;
					return index;
				}
			}
			else
				return -1; // Found = false
		}

		// Compares the bytes
		// Result:
		//  -1: this < col2
		//   0: this = col2
		//   1: this > col2
		public unsafe int CompareTo(SBytes col2)
		{
			// The same instance is equal to itself, and a null argument ranks below any instance,
			// even an empty one.
			if (Object.ReferenceEquals(this, col2))
				return 0;
			if (col2 == null)
				return 1;
			// Empty instances rank below non-empty ones and equal to each other, decided before
			// any storage is pinned.
			if (col2._size == 0)
				return _size != 0? 1 : 0;
			else if (_size == 0)
				return -1;
			int sum0;
			int index;
			// Orders lexicographically: only the shorter length is compared item by item, and sum0
			// is the answer when that common prefix is equal, -1 if this is shorter, 1 if longer,
			// 0 if the same; e.g. 1,2 against 1,2,3 gives -1.
			if (col2._size > _size)
			{
				index = _size;
				sum0 = -1;
			}
			else if (col2._size != _size)
			{
				index = col2._size;
				sum0 = 1;
			}
			else
			{
				index = _size;
				sum0 = 0;
			}
			fixed (sbyte* p = _items, p2 = col2._items)
			{
				// A result of -1 is taken as an equal prefix; any other value is used as the index
				// of the first differing item, and the sign comes from comparing the two signed
				// items, so -5 ranks below 3.
				int res = Comp.Compare(p, p2, index);
				if (res == -1)
					return sum0;
				// Set the first difference
				return p[res] < p2[res]? -1 : 1;
			}
		}

		public unsafe int CompareTo(sbyte[] array2)
		{
			// Same ordering as the instance overload with array2.Length as the other size; a null
			// array ranks below this, even when this is empty.
			if (array2 == null)
				return 1;
			int length = array2.Length;
			if (length == 0)
				return _size != 0? 1 : 0;
			else if (_size == 0)
				return -1;
			int sum0;
			// length becomes the compared count: e.g. Length 3 against an array of 2 compares 2
			// items and returns 1 if they match.
			if (length > _size)
			{
				length = _size;
				sum0 = -1;
			}
			else if (length != _size)
				sum0 = 1;
			else
				sum0 = 0;
			fixed (sbyte* p = _items, p2 = array2)
			{
				int res = Comp.Compare(p, p2, length);
				if (res == -1)
					return sum0;
				// Set the first difference
				return p[res] < p2[res]? -1 : 1;
			}
		}

		public unsafe int CompareTo(sbyte[] array2, int startIndex, int arrIndex)
		{
			// Compares this from startIndex with array2 from arrIndex; a start at or past either
			// end counts as an empty tail, e.g. startIndex 10 on Length 10 against arrIndex 0 of a
			// one-item array returns -1.
			if (startIndex >= 0 && arrIndex >= 0)
			{
				int length = array2.Length;
				if (arrIndex >= length)
					return startIndex >= _size? 0 : 1;
				else if (startIndex >= _size)
					return -1;
				int sum0;
				// rSub is this tail's length and length becomes array2's tail length; the shorter
				// one sets how many items are compared, e.g. tails of 4 and 6 compare 4 items and
				// return -1 if they match.
				int rSub = _size - startIndex;
				if (rSub < (length = length - arrIndex))
					sum0 = -1;
				else if (rSub != length)
				{
					rSub = length;
					sum0 = 1;
				}
				else
					sum0 = 0;
				fixed (sbyte* p = _items, p2 = array2)
				{
					int res = Comp.Compare(p + startIndex, p2 + arrIndex, rSub);
					if (res == -1)
						return sum0;
					// Set the first difference
					return p[startIndex + res] < p2[arrIndex + res]? -1 : 1;
				}
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);
		}

		public unsafe int CompareTo(sbyte[] array2, int startIndex, int arrIndex, int count)
		{
			if (startIndex >= 0 && arrIndex >= 0)
			{
				// Compares at most count items from each tail; a tail shorter than count lowers
				// the compared length and sum0 records which side ran out, e.g. count 5 with a
				// this tail of 3 and an array2 tail of 7 compares 3 items and returns -1 on a
				// match.
				if (count >= 1)
				{
					int lg3 = array2.Length;
					if (arrIndex >= lg3)
						return startIndex >= _size? 0 : 1;
					else if (startIndex >= _size)
						return -1;
					int sum0; // Use in compare 'this' ?< 'array2'
					lg3 = lg3 - arrIndex;
					int rSub = _size - startIndex;
					// When both tails are shorter than count, the shorter of the two is compared
					// and equal short tails give 0 on a match.
					if (rSub < count) // this cannot contains enough count
					{
						if (lg3 < count)// array2 cannot contains enough count
						{
							if (rSub < lg3)
							{
								count = rSub;
								sum0 = -1;
							}
							else if (rSub != lg3)
							{
								count = lg3;
								sum0 = 1;
							}
							else
							{
								count = rSub;
								sum0 = 0;
							}
						}
						else
						{
							count = rSub;
							sum0 = -1;
						}
					}
					else if (lg3 < count)
					{
						count = lg3;
						sum0 = 1;
					}
					else
						sum0 = 0;
					fixed (sbyte* p = _items, p2 = array2)
					{
						int res = Comp.Compare(p + startIndex, p2 + arrIndex, count);
						if (res == -1)
							return sum0;
						// Set the first difference
						return p[startIndex + res] < p2[arrIndex + res]? -1 : 1;
					}
				}
				else if (count == 0)
					return 0;
				else
					throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);
		}

		public unsafe int CompareTo(sbyte* p2, int startIndex, int count)
		{
			// p2 is taken to hold count items, so only this side can run short; then the compared
			// length drops to the remaining items and a matching prefix returns -1. startIndex at
			// or past Length returns -1 for any positive count, and count 0 returns 0.
			if (startIndex >= 0)
			{
				if (count >= 1)
				{
					if (startIndex >= _size)
						return -1;
					int sum0;
					int rSub = _size - startIndex;
					if (rSub < count)
					{
						count = rSub;
						sum0 = -1;
					}
					else
						sum0 = 0;
					fixed (sbyte* p = _items)
					{
						int res = Comp.Compare(p + startIndex, p2, count);
						if (res == -1)
							return sum0;
						// Set the first difference
						return p[startIndex + res] < p2[res]? -1 : 1;
					}
				}
				else if (count == 0)
					return 0;
				else
					throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
		}

		public unsafe bool Contains(sbyte item, bool last)
		{
			// last only selects the Comp helper, a backward search with LastIndexOf or Comp.Exist;
			// an empty instance returns false without pinning.
			if (_size != 0)
				fixed (sbyte* pOri = _items)
					if (last)
						return Comp.LastIndexOf(pOri, _size, item) != -1;
					else
						return Comp.Exist(pOri, _size, item);
			else
				return false;
		}

		// Quantity of all times that 'item' appears in this array
		public unsafe int CountOf(sbyte item, int startIndex)
		{
			// startIndex equal to Length is valid and counts nothing; otherwise Comp.Count scans
			// the tail, e.g. 1,2,1,1 from startIndex 1 counting 1 gives 2.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (startIndex != _size)
				{
					fixed (sbyte* pArr = _items)
						return Comp.Count(pArr + startIndex, _size - startIndex, item);
				}
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Quantity of all times that 'item' appears in this array
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int CountOf(sbyte item, int startIndex, int count)
		{
			// Counts within a bounded range; count 0 returns 0 after validation.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (count != 0)
					fixed (sbyte* pArr = _items)
						return Comp.Count(pArr + startIndex, count, item);
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Quantity of all times that any 'items' or one of it appear(s) in this array
		public unsafe int CountOfAny(int startIndex, sbyte[] items)
		{
			// Counts tail items equal to any value in items, e.g. 1,2,3,1 with items {1,3} from 0
			// gives 3. items.Length is read after the startIndex check, so a null items throws
			// even when the tail is empty.
			if (startIndex <= _size && startIndex >= 0)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && startIndex != _size)
				{
					fixed (sbyte* pArr = _items, pfind = items)
						return Comp.CountAny(pArr + startIndex, _size - startIndex, pfind, lgsearch, false);
				}
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Quantity of all times that any 'items' or one of it appear(s) in this array
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int CountOfAny(int startIndex, int count, sbyte[] items)
		{
			// Bounded form; an empty items set or count 0 returns 0 after the range check.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && count != 0)
				{
					fixed (sbyte* pArr = _items, pfind = items)
						return Comp.CountAny(pArr + startIndex, count, pfind, lgsearch, false);
				}
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Quantity of all times that any 'items' or one of it appear(s) in this array
		public unsafe int CountOfAny(int startIndex, sbyte* pf, int lf)
		{
			// Pointer form: lf below 1 counts as an empty set and returns 0.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (lf >= 1 && startIndex != _size)
				{
					fixed (sbyte* pArr = _items)
						return Comp.CountAny(pArr + startIndex, _size - startIndex, pf, lf, false);
				}
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Quantity of all times that any 'items' or one of it appear(s) in this array
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int CountOfAny(int startIndex, int count, sbyte* pf, int lf)
		{
			// Pointer form over a bounded range, with the same empty-set and empty-range rules.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (lf >= 1 && count != 0)
				{
					fixed (sbyte* pArr = _items)
						return Comp.CountAny(pArr + startIndex, count, pf, lf, false);
				}
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		public unsafe bool Equals(SBytes col2)
		{
			// Requires equal lengths; with one item the values are compared directly and with none
			// the result is true without touching storage, which may be null.
			if (Object.ReferenceEquals(this, col2))
				return true;
			if (col2 != null && _size == col2._size)
			{
				if (_size >= 2)
					fixed (sbyte* p = _items, p2 = col2._items)
						return Comp.Equal(p, p2, _size);
				else
					return _size == 0 || _items[0] == col2._items[0];
			}
			else
				return false;
		}
		
		public unsafe bool Equals(sbyte[] array2)
		{
			// Tests array2 as a prefix: true when it matches the first array2.Length items, so
			// 1,2,3 matches 1,2 here and an empty array2 matches any instance. StartsWith relies
			// on this.
			int length = array2.Length;
			if (length >= 2)
			{
				if (length <= _size)
					fixed (sbyte* p = _items, p2 = array2)
						return Comp.Equal(p, p2, length);
				else
					return false;
			}
			else
				return length == 0 || (_size != 0 && _items[0] == array2[0]);
		}
		
		public unsafe bool Equals(sbyte[] array2, int startIndex)
		{
			// Prefix test at an offset: array2 must fit within startIndex..Length and match there,
			// e.g. 0,1,2,3 with 2,3 at startIndex 2 is true; an empty array2 is true for any
			// non-negative startIndex.
			if (startIndex >= 0)
			{
				int length = array2.Length;
				if (length >= 2)
				{
					if (startIndex + length <= _size)
						fixed (sbyte* p = _items, p2 = array2)
							return Comp.Equal(p + startIndex, p2, length);
					else
						return false;
				}
				else
					return length == 0 || (_size > startIndex && array2[0] == _items[startIndex]);
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
		}

		public unsafe bool Equals(sbyte* p2, int count)
		{
			// Also a prefix test: the first count items must equal p2's, count 1 reads a single
			// item and count 0 returns true.
			if (count >= 2)
			{
				if (count <= _size)
					fixed (sbyte* p = _items)
						return Comp.Equal(p, p2, count);
				else
					return false;
			}
			else
			{
				if (count == 1)
					return _size != 0 && _items[0] == *p2;
				else if (count == 0)
					return true;
				else
					throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
		}

		public unsafe bool Equals(sbyte* p2, int startIndex, int count)
		{
			// Offset prefix test over a pointer; startIndex + count must stay within Length,
			// otherwise the result is false rather than an exception.
			if (startIndex >= 0)
			{
				if (count >= 2)
				{
					if (startIndex + count <= _size)
						fixed (sbyte* p = _items)
							return Comp.Equal(p + startIndex, p2, count);
					else
						return false;
				}
				else
				{
					if (count == 1)
						return _size > startIndex && _items[startIndex] == *p2;
					else if (count == 0)
						return true;
					else
						throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
				}
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
		}
		
		// Searches for the first item that equals item from startIndex
		// Preconditions: 0 <= startIndex <= _size
		// Result: search from startIndex to _size - 1
		//         when 'if (startIndex == _size)' then return -1
		public unsafe int IndexOf(sbyte item, int startIndex)
		{
			// Searches the tail and converts the helper's relative index back to an absolute one,
			// e.g. a match 2 items in from startIndex 5 returns 7.
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (startIndex == _size)
				return -1;
			int i;
			fixed (sbyte* p = _items)
				i = Comp.IndexOf(p + startIndex, _size - startIndex, item);
			if (i == -1)
				return -1;
			else
				return i + startIndex;
		}

		// Searches for the first item that equals item from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int IndexOf(sbyte item, int startIndex, int count)
		{
			// Limited to count items; count 0 returns -1 after validation.
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0)
				return -1;
			int i;
			fixed (sbyte* p = _items)
				i = Comp.IndexOf(p + startIndex, count, item);
			if (i == -1)
				return -1;
			else
				return i + startIndex;
		}

		// Searches for the first item that equals one of any items in items
		// Preconditions: 0 <= startIndex <= _size
		// Result: search from startIndex to _size - 1
		//         when 'if (startIndex == _size)' then return -1
		public unsafe int IndexOfAny(int startIndex, sbyte[] items)
		{
			// The first position holding any value from items is returned as an absolute index; an
			// empty set or empty tail returns -1.
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lgsearch = items.Length;
			if (lgsearch == 0 || startIndex == _size)
				return -1;
			int i;
			fixed (sbyte* p = _items, pfind = items)
				i = Comp.IndexOfAny(p + startIndex, _size - startIndex, pfind, lgsearch, false);
			if (i == -1)
				return -1;
			else
				return i + startIndex;
		}

		// Searches for the first item that equals one of any items in items
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int IndexOfAny(int startIndex, int count, sbyte[] items)
		{
			// Bounded form; an empty set or count 0 returns -1 after the range check.
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lgsearch = items.Length;
			if (lgsearch == 0 || count == 0)
				return -1;
			int i;
			fixed (sbyte* p = _items, pfind = items)
				i = Comp.IndexOfAny(p + startIndex, count, pfind, lgsearch, false);
			if (i == -1)
				return -1;
			else
				return i + startIndex;
		}

		// Searches for the first item that equals one of any items in pf
		// Preconditions: 0 <= startIndex <= _size
		// Result: search from startIndex to _size - 1
		//         when 'if (startIndex == _size)' then return -1
		public unsafe int IndexOfAny(int startIndex, sbyte* pf, int lf)
		{
			// Pointer form: lf below 1 counts as an empty set.
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size)
				return -1;
			int i;
			fixed (sbyte* pArr = _items)
				i = Comp.IndexOfAny(pArr + startIndex, _size - startIndex, pf, lf, false);
			if (i == -1)
				return -1;
			else
				return i + startIndex;
		}

		// Searches for the first item that equals one of any items in pf
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int IndexOfAny(int startIndex, int count, sbyte* pf, int lf)
		{
			// Pointer form over a bounded range, returning an absolute index.
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || count == 0)
				return -1;
			int i;
			fixed (sbyte* pArr = _items)
				i = Comp.IndexOfAny(pArr + startIndex, count, pf, lf, false);
			if (i == -1)
				return -1;
			else
				return i + startIndex;
		}

		// Searches for the last item that equals item, from startIndex to the end
		// Preconditions: 0 <= startIndex <= _size
		// Result: when 'if (startIndex == _size)' then return -1
		public unsafe int LastIndexOf(sbyte item, int startIndex)
		{
			// Searches backwards within the tail only, so a match is at least startIndex; items
			// before it are never considered.
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (startIndex == _size)
				return -1;
			int i;
			fixed (sbyte* pArr = _items)
				i = Comp.LastIndexOf(pArr + startIndex, _size - startIndex, item);
			if (i == -1)
				return -1;
			else
				return i + startIndex;
		}

		// Searches for the last item that equals item in count items from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int LastIndexOf(sbyte item, int startIndex, int count)
		{
			// Backward search limited to count items; the relative result is offset by startIndex.
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0)
				return -1;
			int i;
			fixed (sbyte* pArr = _items)
				i = Comp.LastIndexOf(pArr + startIndex, count, item);
			if (i == -1)
				return -1;
			else
				return i + startIndex;
		}

		// Searches for the last item that equals one of any items in items, from startIndex to the end
		// Preconditions: 0 <= startIndex <= _size
		// Result: when 'if (startIndex == _size)' then return -1
		public unsafe int LastIndexOfAny(int startIndex, sbyte[] items)
		{
			// Last position in the tail holding any value from items, as an absolute index.
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lgsearch = items.Length;
			if (lgsearch == 0 || startIndex == _size)
				return -1;
			int i;
			fixed (sbyte* p = _items, pfind = items)
				i = Comp.LastIndexOfAny(p + startIndex, _size - startIndex, pfind, lgsearch, false);
			if (i == -1)
				return -1;
			else
				return i + startIndex;
		}

		// Searches for the last item that equals one of any items in items, in count items from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int LastIndexOfAny(int startIndex, int count, sbyte[] items)
		{
			// Bounded backward search for any of items; count 0 or an empty set returns -1.
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lgsearch = items.Length;
			if (lgsearch == 0 || count == 0)
				return -1;
			int i;
			fixed (sbyte* p = _items, pfind = items)
				i = Comp.LastIndexOfAny(p + startIndex, count, pfind, lgsearch, false);
			if (i == -1)
				return -1;
			else
				return i + startIndex;
		}

		// Searches for the last item that equals one of any items in pf, from startIndex to the end
		// Preconditions: 0 <= startIndex <= _size
		// Result: when 'if (startIndex == _size)' then return -1
		public unsafe int LastIndexOfAny(int startIndex, sbyte* pf, int lf)
		{
			// Pointer form: lf below 1 counts as an empty set.
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size)
				return -1;
			int i;
			fixed (sbyte* pArr = _items)
				i = Comp.LastIndexOfAny(pArr + startIndex, _size - startIndex, pf, lf, false);
			if (i == -1)
				return -1;
			else
				return i + startIndex;
		}

		// Searches for the last item that equals one of any items in pf, in count items from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int LastIndexOfAny(int startIndex, int count, sbyte* pf, int lf)
		{
			// Pointer form over a bounded range, searching backwards.
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || count == 0)
				return -1;
			int i;
			fixed (sbyte* pArr = _items)
				i = Comp.LastIndexOfAny(pArr + startIndex, count, pf, lf, false);
			if (i == -1)
				return -1;
			else
				return i + startIndex;
		}
		
		// Removes all items equals item
		// Returns the count of removed items
		public unsafe int RemoveAll(sbyte item)
		{
			// Passes _size as the out argument, so Comp.Remove writes the new Length straight into
			// the field while compacting kept items in place; e.g. 1,2,1,3 removing 1 leaves 2,3
			// and returns 2.
			if (_size != 0)
				fixed (sbyte* pArr = _items)
					return Comp.Remove(false, pArr, pArr, _size, out _size, item, false);
			else
				return 0;
		}
		
		// Removes all items equals item from startIndex to the end
		// Returns the count of removed items
		public unsafe int RemoveAll(sbyte item, int startIndex)
		{
			// Compacts only the tail; since nothing follows it, Length drops by the count removed
			// and the helper's new tail length in nsize is not needed.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (startIndex != _size)
					fixed (sbyte* pArr = _items)
					{
						int nsize;
						sbyte* p = pArr + startIndex;
						int deleted = Comp.Remove(false, p, p, _size - startIndex, out nsize, item, false);
						// Subtracts the removes items
						_size -= deleted;
						return deleted;
					}
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Removes all items equals item in count items from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		// Returns the count of removed items
		public unsafe int RemoveAll(sbyte item, int startIndex, int count)
		{
			// Kept items are compacted within the range, then the items after it are copied down
			// to close the gap, from startIndex + count to startIndex + nsize. E.g. Length 10,
			// range 2..5 with one match moves items 6..9 to 5..8 and Length becomes 9.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (count != 0)
					fixed (sbyte* pArr = _items)
					{
						int nsize;
						sbyte* parr2 = pArr + startIndex;
						int delindex = Comp.Remove(false, parr2, parr2, count, out nsize, item, false);
						if (delindex != 0)
						{
							General.Copy(parr2 + count, parr2 + nsize, _size - (startIndex + count));
							_size -= delindex;
						}
						return delindex;
					}
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Remove all items in parameter items or one of it
		// Returns the count of removed items
		public unsafe int RemoveAllAny(sbyte[] items)
		{
			// Same in-place compaction as RemoveAll(item) with a set of values; an empty set or
			// empty instance removes nothing.
			int lg = items.Length;
			if (lg != 0 && _size != 0)
				fixed (sbyte* pArr = _items, pfind = items)
					return Comp.RemoveAny(false, pArr, pArr, _size, out _size, pfind, lg, false, false);
			else
				return 0;
		}

		// Removes all items equals one of parameter items from startIndex to the end
		// Returns the count of removed items
		public unsafe int RemoveAllAny(int startIndex, sbyte[] items)
		{
			// Tail-only compaction for a set of values; Length drops by the count removed.
			if (startIndex <= _size && startIndex >= 0)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && startIndex != _size)
					fixed (sbyte* pArr = _items, pfind = items)
					{
						int nsize;
						sbyte* p2 = pArr + startIndex;
						int deleted = Comp.RemoveAny(false, p2, p2, _size - startIndex, out nsize, pfind, lgsearch, false, false);
						_size -= deleted;
						return deleted;
					}
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Removes all items equals one of parameter items in count items from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		// Returns the count of removed items
		public unsafe int RemoveAllAny(int startIndex, int count, sbyte[] items)
		{
			// Bounded form: compacts within the range, then closes the gap with the items after
			// it, as RemoveAll(item, startIndex, count) does.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && count != 0)
					fixed (sbyte* pArr = _items, pfind = items)
					{
						int nsize;
						sbyte* parr2 = pArr + startIndex;
						int delindex = Comp.RemoveAny(false, parr2, parr2, count, out nsize, pfind, lgsearch, false, false);
						if (delindex != 0)
						{
							General.Copy(parr2 + count, parr2 + nsize, _size - (startIndex + count));
							_size -= delindex;
						}
						return delindex;
					}
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		// Remove all items in pf pointer
		// Returns the count of removed items
		public unsafe int RemoveAllAny(sbyte* pf, int lf)
		{
			// Pointer form writing the new Length straight into _size; lf below 1 removes nothing.
			if (lf >= 1 && _size != 0)
				fixed (sbyte* pArr = _items)
					return Comp.RemoveAny(false, pArr, pArr, _size, out _size, pf, lf, false, false);
			else
				return 0;
		}
		
		// Removes all items equals one of pf pointer from startIndex to the end
		// Returns the count of removed items
		public unsafe int RemoveAllAny(int startIndex, sbyte* pf, int lf)
		{
			// Pointer form over the tail; Length drops by the count removed.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (lf >= 1 && startIndex != _size)
					fixed (sbyte* pArr = _items)
					{
						int nsize;
						sbyte* p2 = pArr + startIndex;
						int deleted = Comp.RemoveAny(false, p2, p2, _size - startIndex, out nsize, pf, lf, false, false);
						_size -= deleted;
						return deleted;
					}
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Removes all items equals one of pf pointer in count items from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		// Returns the count of removed items
		public unsafe int RemoveAllAny(int startIndex, int count, sbyte* pf, int lf)
		{
			// Pointer form over a bounded range, closing the gap with the items that follow the
			// range.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (lf >= 1 && count != 0)
					fixed (sbyte* pArr = _items)
					{
						int nsize;
						sbyte* p2 = pArr + startIndex;
						int delindex = Comp.RemoveAny(false, p2, p2, count, out nsize, pf, lf, false, false);
						if (delindex != 0)
						{
							General.Copy(p2 + count, p2 + nsize, _size - (startIndex + count));
							_size -= delindex;
						}
						return delindex;
					}
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Removes last item equals item
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveLastOf(sbyte item)
		{
			// Finds the last match and removes it through RemoveAt, so only later items shift;
			// e.g. 4,7,4,9 removing 4 returns 2 and leaves 4,7,9.
			if (_size != 0)
				fixed (sbyte* pOri = _items)
				{
					int res = Comp.LastIndexOf(pOri, _size, item);
					if (res != -1)
						RemoveAt(res);
					return res;
				}
			else
				return -1;
		}
		
		// Remove last item equals item from startIndex to the end
		// Preconditions: startIndex >= 0, startIndex <= _size
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveLastOf(sbyte item, int startIndex)
		{
			// The relative result is turned into an absolute index before RemoveAt, and that
			// absolute value is returned.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (startIndex != _size)
					fixed (sbyte* pArr = _items)
					{
						int res = Comp.LastIndexOf(pArr + startIndex, _size - startIndex, item);
						if (res != -1)
							RemoveAt(res = res + startIndex);
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		// Remove last item equals item in count items from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveLastOf(sbyte item, int startIndex, int count)
		{
			// Bounded form; only the last match inside the range is removed.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (count != 0)
					fixed (sbyte* pArr = _items)
					{
						int res = Comp.LastIndexOf(pArr + startIndex, count, item);
						if (res != -1)
							RemoveAt(res = res + startIndex);
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Remove last item in parameter items or one of it
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveLastOfAny(sbyte[] items)
		{
			// Removes the last item matching any value in items and returns its former index.
			int lg = items.Length;
			if (lg != 0 && _size != 0)
				fixed (sbyte* pArr = _items, pfind = items)
				{
					int res = Comp.LastIndexOfAny(pArr, _size, pfind, lg, false);
					if (res != -1)
						RemoveAt(res);
					return res;
				}
			else
				return -1;
		}

		// Removes last item that equals one of parameter items from startIndex to the end
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveLastOfAny(int startIndex, sbyte[] items)
		{
			// Tail form; the returned index is absolute.
			if (startIndex <= _size && startIndex >= 0)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && startIndex != _size)
					fixed (sbyte* pArr = _items, pfind = items)
					{
						int res = Comp.LastIndexOfAny(pArr + startIndex, _size - startIndex, pfind, lgsearch, false);
						if (res != -1)
							RemoveAt(res = res + startIndex);
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Removes last item equals one of parameter items in count items from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveLastOfAny(int startIndex, int count, sbyte[] items)
		{
			// Bounded form; count 0 or an empty set returns -1.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && count != 0)
					fixed (sbyte* pArr = _items, pfind = items)
					{
						int res = Comp.LastIndexOfAny(pArr + startIndex, count, pfind, lgsearch, false);
						if (res != -1)
							RemoveAt(res = res + startIndex);
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Remove last item in pf pointer
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveLastOfAny(sbyte* pf, int lf)
		{
			// Pointer form: lf below 1 counts as an empty set.
			if (lf >= 1 && _size != 0)
				fixed (sbyte* pArr = _items)
				{
					int res = Comp.LastIndexOfAny(pArr, _size, pf, lf, false);
					if (res != -1)
						RemoveAt(res);
					return res;
				}
			else
				return -1;
		}
		
		// Removes last item that equals one of pf pointer from startIndex to the end
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveLastOfAny(int startIndex, sbyte* pf, int lf)
		{
			// Pointer form over the tail, returning an absolute index.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (lf >= 1 && startIndex != _size)
					fixed (sbyte* pArr = _items)
					{
						int res = Comp.LastIndexOfAny(pArr + startIndex, _size - startIndex, pf, lf, false);
						if (res != -1)
							RemoveAt(res = res + startIndex);
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		// Removes last item equals one of pf pointer in count items from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveLastOfAny(int startIndex, int count, sbyte* pf, int lf)
		{
			// Pointer form over a bounded range.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (lf >= 1 && count != 0)
					fixed (sbyte* pArr = _items)
					{
						int res = Comp.LastIndexOfAny(pArr + startIndex, count, pf, lf, false);
						if (res != -1)
							RemoveAt(res = res + startIndex);
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Removes first item equals item
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveOf(sbyte item)
		{
			// First-match counterpart: 4,7,4,9 removing 4 returns 0 and leaves 7,4,9.
			if (_size != 0)
				fixed (sbyte* pOri = _items)
				{
					int res = Comp.IndexOf(pOri, _size, item);
					if (res != -1)
						RemoveAt(res);
					return res;
				}
			else
				return -1;
		}

		// Removes first item from startIndex that equals item
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveOf(sbyte item, int startIndex)
		{
			// Tail form; the relative match is offset by startIndex before removal and return.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (startIndex != _size)
					fixed (sbyte* pArr = _items)
					{
						int res = Comp.IndexOf(pArr + startIndex, _size - startIndex, item);
						if (res != -1)
							RemoveAt(res = res + startIndex);
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Removes first item that equals item in count items from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveOf(sbyte item, int startIndex, int count)
		{
			// Bounded form; only the first match inside the range is removed.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (count != 0)
					fixed (sbyte* pArr = _items)
					{
						int res = Comp.IndexOf(pArr + startIndex, count, item);
						if (res != -1)
							RemoveAt(res = res + startIndex);
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		// Removes first item equals one of the items array in parameter
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveOfAny(sbyte[] items)
		{
			// Removes the first item matching any value in items and returns its former index.
			int lg = items.Length;
			if (lg != 0 && _size != 0)
				fixed (sbyte* pArr = _items, pfind = items)
				{
					int res = Comp.IndexOfAny(pArr, _size, pfind, lg, false);
					if (res != -1)
						RemoveAt(res);
					return res;
				}
			else
				return -1;
		}

		// Removes first item from startIndex that equals one of the items
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveOfAny(int startIndex, sbyte[] items)
		{
			// Tail form; the returned index is absolute.
			if (startIndex <= _size && startIndex >= 0)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && startIndex != _size)
					fixed (sbyte* pArr = _items, pfind = items)
					{
						int res = Comp.IndexOfAny(pArr + startIndex, _size - startIndex, pfind, lgsearch, false);
						if (res != -1)
							RemoveAt(res = res + startIndex);
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Removes first item that equals one of the items in count items from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveOfAny(int startIndex, int count, sbyte[] items)
		{
			// Bounded form; count 0 or an empty set returns -1.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && count != 0)
					fixed (sbyte* pArr = _items, pfind = items)
					{
						int res = Comp.IndexOfAny(pArr + startIndex, count, pfind, lgsearch, false);
						if (res != -1)
							RemoveAt(res = res + startIndex);
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Removes first item equals one of the items of the pointer in parameter
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveOfAny(sbyte* pf, int lf)
		{
			// Pointer form: lf below 1 counts as an empty set.
			if (lf >= 1 && _size != 0)
				fixed (sbyte* pArr = _items)
				{
					int res = Comp.IndexOfAny(pArr, _size, pf, lf, false);
					if (res != -1)
						RemoveAt(res);
					return res;
				}
			else
				return -1;
		}

		// Removes first item from startIndex that equals one of the items of the pointer (pf)
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveOfAny(int startIndex, sbyte* pf, int lf)
		{
			// Pointer form over the tail, returning an absolute index.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (lf >= 1 && startIndex != _size)
					fixed (sbyte* pArr = _items)
					{
						int res = Comp.IndexOfAny(pArr + startIndex, _size - startIndex, pf, lf, false);
						if (res != -1)
							RemoveAt(res = res + startIndex);
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Removes first item that equals one of the items of the pointer (pf) in count items from startIndex
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		// return the index of the removed item or -1 if not found
		public unsafe int RemoveOfAny(int startIndex, int count, sbyte* pf, int lf)
		{
			// Pointer form over a bounded range.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (lf >= 1 && count != 0)
					fixed (sbyte* pArr = _items)
					{
						int res = Comp.IndexOfAny(pArr + startIndex, count, pf, lf, false);
						if (res != -1)
							RemoveAt(res = res + startIndex);
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces all items equal item to rep
		// If equal item not found or this instance are empty then return 0
		// Return the count of items changed
		public unsafe int ReplaceAll(sbyte item, sbyte rep)
		{
			// Overwrites in place without changing Length, e.g. 1,2,1 replacing 1 with 5 gives
			// 5,2,5 and returns 2.
			if (_size != 0)
				fixed (sbyte* pOri = _items)
					return Comp.Replace(pOri, _size, item, rep);
			else
				return 0;
		}

		// Replaces all items equal item to rep from startIndex
		// If equal item not found or this instance are empty then return 0
		// Return the count of items changed
		public unsafe int ReplaceAll(sbyte item, sbyte rep, int startIndex)
		{
			// Tail form; startIndex equal to Length returns 0.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (startIndex != _size)
					fixed (sbyte* pArr = _items)
						return Comp.Replace(pArr + startIndex, _size - startIndex, item, rep);
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces all items equal item to rep in count items from startIndex
		// If equal item not found or this instance are empty then return 0
		// Return the count of items changed
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int ReplaceAll(sbyte item, sbyte rep, int startIndex, int count)
		{
			// Bounded form; count 0 returns 0 after validation.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (count != 0)
					fixed (sbyte* pArr = _items)
						return Comp.Replace(pArr + startIndex, count, item, rep);
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces all items equal any item in the array 'items' to rep
		// If all items in items not found or this instance are empty then return 0
		// Return the count of items changed
		public unsafe int ReplaceAllAny(sbyte rep, sbyte[] items)
		{
			// Each item matching any value in items becomes rep, e.g. 1,2,3,4 with items {2,4} and
			// rep 0 gives 1,0,3,0.
			int lgsearch = items.Length;
			if (lgsearch != 0 && _size != 0)
				fixed (sbyte* pArr = _items, pfind = items)
					return Comp.ReplaceAny(pArr, _size, pfind, lgsearch, rep, false);
			else
				return 0;
		}

		// Replaces all items equal any item in the array 'items' to rep
		// Replaces for startIndex and after all far until the end of this instance
		// If startIndex == _size, do nothing
		// If all items in items not found or this instance are empty then return 0
		// Return the count of items changed
		public unsafe int ReplaceAllAny(int startIndex, sbyte rep, sbyte[] items)
		{
			// Tail form for a set of values.
			if (startIndex <= _size && startIndex >= 0)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && startIndex != _size)
					fixed (sbyte* pArr = _items, pfind = items)
						return Comp.ReplaceAny(pArr + startIndex, _size - startIndex, pfind, lgsearch, rep, false);
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces all items equal any item in the array 'items' to rep
		// Obeying to startIndex and after all limited by count
		// If count == 0, do nothing
		//
		// Preconditions: startIndex + count <= this._size
		// If all items in items not found or this instance are empty then return 0
		// Return the count of items changed
		public unsafe int ReplaceAllAny(int startIndex, int count, sbyte rep, sbyte[] items)
		{
			// Bounded form for a set of values.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && count != 0)
					fixed (sbyte* pArr = _items, pfind = items)
						return Comp.ReplaceAny(pArr + startIndex, count, pfind, lgsearch, rep, false);
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces all items equal any item in the pointer pf to rep
		// If all items in pf not found or this instance are empty then return 0
		// Return the count of items changed
		public unsafe int ReplaceAllAny(sbyte rep, sbyte* pf, int lf)
		{
			// Pointer form: lf below 1 counts as an empty set.
			if (lf >= 1 && _size != 0)
				fixed (sbyte* pArr = _items)
					return Comp.ReplaceAny(pArr, _size, pf, lf, rep, false);
			else
				return 0;
		}

		// Replaces all items equal any item in the pf pointer to rep
		// Replaces for startIndex and after all far until the end of this instance
		// If startIndex == _size, do nothing
		// If all items in pf not found or this instance are empty then return 0
		// Return the count of items changed
		public unsafe int ReplaceAllAny(int startIndex, sbyte rep, sbyte* pf, int lf)
		{
			// Pointer form over the tail.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (lf >= 1 && startIndex != _size)
					fixed (sbyte* pArr = _items)
						return Comp.ReplaceAny(pArr + startIndex, _size - startIndex, pf, lf, rep, false);
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces all items equal any item in the pf pointer to rep
		// Obeying to startIndex and after all limited by count
		// If count == 0, do nothing
		//
		// Preconditions: startIndex + count <= this._size
		// If all items in pf not found or this instance are empty then return 0
		// Return the count of items changed
		public unsafe int ReplaceAllAny(int startIndex, int count, sbyte rep, sbyte* pf, int lf)
		{
			// Pointer form over a bounded range.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (lf >= 1 && count != 0)
					fixed (sbyte* pArr = _items)
						return Comp.ReplaceAny(pArr + startIndex, count, pf, lf, rep, false);
				else
					return 0;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces last item equals item to rep
		// Returns -1 not found or index of item replaced
		public unsafe int ReplaceLastOf(sbyte item, sbyte rep)
		{
			// The write goes through the pinned pointer at the index the search found, so Length
			// is unchanged; the returned index is absolute.
			if (_size != 0)
				fixed (sbyte* pOri = _items)
				{
					int res = Comp.LastIndexOf(pOri, _size, item);
					if (res != -1)
						pOri[res] = rep;
					return res;
				}
			else
				return -1;
		}

		// Replaces last item that equals item from startIndex to the end
		// Returns -1 not found or index of item replaced
		public unsafe int ReplaceLastOf(sbyte item, sbyte rep, int startIndex)
		{
			// Tail form; r is offset by startIndex before the write and the return.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (startIndex != _size)
					fixed (sbyte* pArr = _items)
					{
						int r = Comp.LastIndexOf(pArr + startIndex, _size - startIndex, item);
						if (r != -1)
							pArr[r = r + startIndex] = rep;
						return r;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces last item that equals item in count items from startIndex
		// Returns -1 not found or index of item replaced
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int ReplaceLastOf(sbyte item, sbyte rep, int startIndex, int count)
		{
			// Bounded form; only the last match inside the range is replaced.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (count != 0)
					fixed (sbyte* pArr = _items)
					{
						int r = Comp.LastIndexOf(pArr + startIndex, count, item);
						if (r != -1)
							pArr[r = r + startIndex] = rep;
						return r;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces last item equals any item in items to rep
		// Returns -1 not found or index of item replaced
		public unsafe int ReplaceLastOfAny(sbyte rep, sbyte[] items)
		{
			// Replaces the last item matching any value in items with rep.
			int lgsearch = items.Length;
			if (lgsearch != 0 && _size != 0)
				fixed (sbyte* pOri = _items, pfind = items)
				{
					int index = Comp.LastIndexOfAny(pOri, _size, pfind, lgsearch, false);
					if (index != -1)
						pOri[index] = rep;
					return index;
				}
			else
				return -1;
		}

		// Replaces last item equals any item in items to rep
		// Searches from startIndex to the end of this instance
		// If startIndex == _size, do nothing
		// Returns -1 not found or index of item replaced
		public unsafe int ReplaceLastOfAny(int startIndex, sbyte rep, sbyte[] items)
		{
			// Tail form; the returned index is absolute.
			if (startIndex <= _size && startIndex >= 0)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && startIndex != _size)
					fixed (sbyte* p = _items, pfind = items)
					{
						int index = Comp.LastIndexOfAny(p + startIndex, _size - startIndex, pfind, lgsearch, false);
						if (index != -1)
							p[index = index + startIndex] = rep;
						return index;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces last item equals any item in items to rep
		// Searches from startIndex limited by count
		// If count == 0, do nothing
		// Returns -1 not found or index of item replaced
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int ReplaceLastOfAny(int startIndex, int count, sbyte rep, sbyte[] items)
		{
			// Bounded form; count 0 or an empty set returns -1.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && count != 0)
					fixed (sbyte* p = _items, pfind = items)
					{
						int res = Comp.LastIndexOfAny(p + startIndex, count, pfind, lgsearch, false);
						if (res != -1)
							p[res = res + startIndex] = rep;
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces last item equals any item in pf pointer to rep
		// Returns -1 not found or index of item replaced
		public unsafe int ReplaceLastOfAny(sbyte rep, sbyte* pf, int lf)
		{
			// Pointer form: lf below 1 counts as an empty set.
			if (lf >= 1 && _size != 0)
				fixed (sbyte* pOri = _items)
				{
					int res = Comp.LastIndexOfAny(pOri, _size, pf, lf, false);
					if (res != -1)
						pOri[res] = rep;
					return res;
				}
			else
				return -1;
		}

		// Replaces last item equals any item in pf to rep
		// Searches from startIndex to the end of this instance
		// If startIndex == _size, do nothing
		// Returns -1 not found or index of item replaced
		public unsafe int ReplaceLastOfAny(int startIndex, sbyte rep, sbyte* pf, int lf)
		{
			// Pointer form over the tail.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (lf >= 1 && startIndex != _size)
					fixed (sbyte* p = _items)
					{
						int res = Comp.LastIndexOfAny(p + startIndex, _size - startIndex, pf, lf, false);
						if (res != -1)
							p[res = res + startIndex] = rep;
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces last item equals one of pf pointer to rep
		// Searches from startIndex limited by count
		// If count == 0, do nothing
		// Returns -1 not found or index of item replaced
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int ReplaceLastOfAny(int startIndex, int count, sbyte rep, sbyte* pf, int lf)
		{
			// Pointer form over a bounded range.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (lf >= 1 && count != 0)
					fixed (sbyte* p = _items)
					{
						int res = Comp.LastIndexOfAny(p + startIndex, count, pf, lf, false);
						if (res != -1)
							p[res = res + startIndex] = rep;
						return res;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces first item equal item to rep
		// Return -1 not found or index of item replaced
		public unsafe int ReplaceOf(sbyte item, sbyte rep)
		{
			// First-match counterpart: 1,2,1 replacing 1 with 5 gives 5,2,1 and returns 0.
			if (_size != 0)
				fixed (sbyte* pOri = _items)
				{
					int res = Comp.IndexOf(pOri, _size, item);
					if (res != -1)
						pOri[res] = rep;
					return res;
				}
			else
				return -1;
		}

		// Replaces first item equal item to rep from startIndex
		// Return -1 not found or index of item replaced
		public unsafe int ReplaceOf(sbyte item, sbyte rep, int startIndex)
		{
			// Tail form; the relative match is offset by startIndex.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (startIndex != _size)
					fixed (sbyte* pArr = _items)
					{
						int r = Comp.IndexOf(pArr + startIndex, _size - startIndex, item);
						if (r != -1)
							pArr[r = r + startIndex] = rep;
						return r;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces first item equal item to rep in count items from startIndex
		// Return -1 not found or index of item replaced
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int ReplaceOf(sbyte item, sbyte rep, int startIndex, int count)
		{
			// Bounded form; only the first match inside the range is replaced.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (count != 0)
					fixed (sbyte* pArr = _items)
					{
						int r = Comp.IndexOf(pArr + startIndex, count, item);
						if (r != -1)
							pArr[r = r + startIndex] = rep;
						return r;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces first item equal any item of items to rep
		// Return -1 not found or index of item replaced
		public unsafe int ReplaceOfAny(sbyte rep, sbyte[] items)
		{
			// Replaces the first item matching any value in items with rep.
			int lgsearch = items.Length;
			if (lgsearch != 0 && _size != 0)
				fixed (sbyte* pOri = _items, pfind = items)
				{
					int index = Comp.IndexOfAny(pOri, _size, pfind, lgsearch, false);
					if (index != -1)
						pOri[index] = rep;
					return index;
				}
			else
				return -1;
		}

		// Replaces first item equals any item of items to rep from startIndex
		// Return -1 not found or index of item replaced
		public unsafe int ReplaceOfAny(int startIndex, sbyte rep, sbyte[] items)
		{
			// Tail form; the returned index is absolute.
			if (startIndex <= _size && startIndex >= 0)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && startIndex != _size)
					fixed (sbyte* p = _items, pfind = items)
					{
						int index = Comp.IndexOfAny(p + startIndex, _size - startIndex, pfind, lgsearch, false);
						if (index != -1)
							p[index = index + startIndex] = rep;
						return index;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces first item equals any item of items to rep in count items from startIndex
		// Return -1 not found or index of item replaced
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int ReplaceOfAny(int startIndex, int count, sbyte rep, sbyte[] items)
		{
			// Bounded form; count 0 or an empty set returns -1.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				int lgsearch = items.Length;
				if (lgsearch != 0 && count != 0)
					fixed (sbyte* p = _items, pfind = items)
					{
						int index = Comp.IndexOfAny(p + startIndex, count, pfind, lgsearch, false);
						if (index != -1)
							p[index = index + startIndex] = rep;
						return index;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces first item equal any item in the pf pointer to rep
		// Return -1 not found or index of item replaced
		public unsafe int ReplaceOfAny(sbyte rep, sbyte* pf, int lf)
		{
			// Pointer form: lf below 1 counts as an empty set.
			if (lf >= 1 && _size != 0)
				fixed (sbyte* pOri = _items)
				{
					int index = Comp.IndexOfAny(pOri, _size, pf, lf, false);
					if (index != -1)
						pOri[index] = rep;
					return index;
				}
			else
				return -1;
		}

		// Replaces first item equals any item in the pf pointer to rep from startIndex
		// Return -1 not found or index of item replaced
		public unsafe int ReplaceOfAny(int startIndex, sbyte rep, sbyte* pf, int lf)
		{
			// Pointer form over the tail.
			if (startIndex <= _size && startIndex >= 0)
			{
				if (lf >= 1 && startIndex != _size)
					fixed (sbyte* p = _items)
					{
						int index = Comp.IndexOfAny(p + startIndex, _size - startIndex, pf, lf, false);
						if (index != -1)
							p[index = index + startIndex] = rep;
						return index;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces first item equals any item in the pf pointer to rep in count items from startIndex
		// Return -1 not found or index of item replaced
		// Process limited : startIndex >= 0, count >= 0, startIndex + count <= _size
		public unsafe int ReplaceOfAny(int startIndex, int count, sbyte rep, sbyte* pf, int lf)
		{
			// Pointer form over a bounded range.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (lf >= 1 && count != 0)
					fixed (sbyte* p = _items)
					{
						int index = Comp.IndexOfAny(p + startIndex, count, pf, lf, false);
						if (index != -1)
							p[index = index + startIndex] = rep;
						return index;
					}
				else
					return -1;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		public unsafe bool EndsWith(sbyte[] array2)
		{
			// Compares array2 with the last array2.Length items, starting at _size - length, so
			// 1,2,3 ends with 2,3; an empty array2 matches any instance and a longer one never
			// does.
			int length = array2.Length;
			if (length >= 2)
			{
				if (length <= _size)
					fixed (sbyte* p = _items, p2 = array2)
						return Comp.Equal(p + (_size - length), p2, length);
				else
					return false;
			}
			else
				return length == 0 || (_size != 0 && array2[0] == _items[_size - 1]);
		}

		public unsafe bool EndsWith(sbyte* p2, int count)
		{
			// Pointer form: count 0 returns true, count 1 checks only the last item, and a
			// negative count throws.
			if (count >= 2)
			{
				if (count <= _size)
					fixed (sbyte* p = _items)
						return Comp.Equal(p + (_size - count), p2, count);
				else
					return false;
			}
			else
			{
				if (count == 1)
					return _size != 0 && _items[_size - 1] == *p2;
				else if (count == 0)
					return true;
				else
					throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
		}

		public bool StartsWith(sbyte[] array2)
		{
			// Equals(sbyte[]) already compares array2 with the first items of this instance as a
			// prefix, so it serves directly here.
			return Equals(array2);
		}

		public unsafe bool StartsWith(sbyte* p2, int count)
		{
			// Equals(sbyte*, int) is the same prefix test over a pointer.
			return Equals(p2, count);
		}

		// Reads up to maxCount items from a stream and appends them
		// Returns the count of items read
		public unsafe int Append(System.IO.Stream stream, int maxCount, bool close)
		{
			// Serializer.CalcStreamReadItems may change maxCount through ref before anything is
			// allocated; a result of 0 skips reading and only closes the stream when asked.
			// Otherwise the stream is read straight into the spare slots after Length, and Length
			// grows by the count the read reports, which is also returned.
			Serializer.CalcStreamReadItems(stream, ref maxCount, sizeof(sbyte));
			if (maxCount != 0)
			{
				// Capacity is grown for the full maxCount even if the stream yields fewer items;
				// the unused slots stay past Length.
				EnsureAppend(maxCount);
				fixed (sbyte* p = _items)
					maxCount = Serializer.StreamReadItems(stream, close, p + _size, maxCount, sizeof(sbyte), null, 0);
				_size += maxCount;
			}
			else
				if (close)
					stream.Close();
			return maxCount;
		}

		// Reads up to maxLR items from a stream and inserts them at startIndex
		// Returns the count of items read
		public unsafe int Insert(int startIndex, Stream stream, int maxLR, bool close)
		{
			// Inserting at Length is an append. Otherwise Reserve opens maxLR slots at startIndex,
			// the stream is read into them, and the slots it did not fill are removed again.
			if (startIndex == _size)
				return Append(stream, maxLR, close);
			if (startIndex < 0 || startIndex > _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Serializer.CalcStreamReadItems(stream, ref maxLR, sizeof(sbyte));
			if (maxLR != 0)
			{
				Reserve(startIndex, maxLR);
				int read;
				fixed (sbyte* p = _items)
					read = Serializer.StreamReadItems(stream, close, p + startIndex, maxLR, sizeof(sbyte), null, 0);
				if (read != maxLR)
					RemoveRange(startIndex + read, maxLR - read);
				return read;
			}
			else
				if (close)
					stream.Close();
			return 0;
		}

		// Replaces the items from startIndex to the end with the items read from the stream
		public int ReplaceRange(int startIndex, Stream stream, int maxLR, bool close)
		{
			// Truncates to startIndex, then appends what the stream yields, so the result length
			// is startIndex plus the items read.
			if (startIndex >= 0 && startIndex <= _size)
			{
				_size = startIndex;
				return Append(stream, maxLR, close);
			}
			else
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Replaces count items from startIndex with the items read from the stream
		public unsafe int ReplaceRange(int startIndex, int count, Stream stream, int maxLR, bool close)
		{
			// Count 0 becomes an insert from the stream; a range ending exactly at Length becomes
			// a tail replace, and one ending beyond Length throws.
			if (count >= 1)
			{
				if (startIndex >= 0)
				{
					int limit = startIndex + count;
					if (limit < _size)
					{
						// When the adjusted maxLR fits in count, items are read over the start of
						// the range and any unread part of it is removed afterwards, e.g. count 5
						// with 3 items read removes 2 items at startIndex + 3.
						Serializer.CalcStreamReadItems(stream, ref maxLR, sizeof(sbyte));
						if (maxLR <= count)
						{
							if (maxLR != 0)
								fixed (sbyte* p = _items)
									maxLR = Serializer.StreamReadItems(stream, close, p + startIndex, maxLR, sizeof(sbyte), null, 0);
							else
								if (close) stream.Close();
							if (maxLR < count)
								RemoveRange(startIndex + maxLR, count - maxLR);
							return maxLR; // lr <= count
						}
						else
						{
							// Wanting more items than the range holds, the range is first widened
							// by maxLR - count slots at its end and then read into from
							// startIndex; if fewer than maxLR arrive the unfilled slots are
							// removed, e.g. count 2, maxLR 6, read 4 removes 2 at startIndex + 4.
							Reserve(startIndex + count, maxLR - count);
							int read;
							fixed (sbyte* p = _items)
								read = Serializer.StreamReadItems(stream, close, p + startIndex, maxLR, sizeof(sbyte), null, 0);
							if (read != maxLR)
								RemoveRange(startIndex + read, maxLR - read);
							return read;
						}
					}
					else if (limit == _size)
						return ReplaceRange(startIndex, stream, maxLR, close);
					else
						throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
				}
				else
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
			}
			else if (count == 0)
				return Insert(startIndex, stream, maxLR, close);
			else
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
		}

    // Writes _size bytes to Bytes buffer
		public unsafe int BytesWrite(Bytes col)
		{
			// Reinterprets the live storage as unsigned bytes and appends all _size of them to
			// col, so -1 arrives as 255; the return is the number appended.
			if (_size != 0)
			{
				int realsize = _size;
				fixed (sbyte* p = _items)
					col.Append((byte*) p, realsize);
				return realsize;
			}
			else
				return 0;
		}

		// Writes count items from startIndex to Bytes buffer and return count written
		public unsafe int BytesWrite(Bytes col, int startIndex, int count)
		{
			// Range form; returns count even when it is 0 and nothing is appended.
			if (startIndex >= 0 && count >= 0 && startIndex + count <= _size)
			{
				if (count != 0)
				{
					int realsize = count;
					fixed (sbyte* p = _items)
						col.Append((byte*) (p + startIndex), realsize);
				}
				return count;
			}
			else
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		// Unsigned overloads
		public unsafe int Append(byte* bytes, int bytesCount)
		{
			// sizeof(sbyte) is 1, so the division leaves bytesCount unchanged and each byte
			// becomes one item reinterpreted as signed, e.g. byte 200 reads as -56; the return is
			// the item count handled.
			if ((bytesCount /= sizeof(sbyte)) != 0)
				Append((sbyte*) bytes, bytesCount);
			return bytesCount;
		}

		public unsafe int Insert(int startIndex, byte* bytes, int bytesCount)
		{
			// Same reinterpretation for insertion at startIndex through the sbyte pointer
			// overload.
			if ((bytesCount /= sizeof(sbyte)) != 0)
				Insert(startIndex, (sbyte*) bytes, bytesCount);
			return bytesCount;
		}

		public unsafe int ReplaceRange(int startIndex, byte* bytes, int bytesCount)
		{
			// Same reinterpretation for replacing everything from startIndex.
			if ((bytesCount /= sizeof(sbyte)) != 0)
				ReplaceRange(startIndex, (sbyte*) bytes, bytesCount);
			return bytesCount;
		}

		public unsafe int ReplaceRange(int startIndex, int count, byte* bytes, int bytesCount)
		{
			// Same reinterpretation for replacing count items from startIndex.
			if ((bytesCount /= sizeof(sbyte)) != 0)
				ReplaceRange(startIndex, count, (sbyte*) bytes, bytesCount);
			return bytesCount;
		}
	}
}
