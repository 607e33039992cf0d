using System;
using System.IO;
using System.Runtime.CompilerServices;
using LorviTro.Arr;
using LorviTro.Col;
using LorviTro.Mem;
using LorviTro.Uti;
using LorviTro.Lit;

namespace LorviTro.Col {
	/// <summary>
	/// The collection Longs
	/// </summary>
	public sealed partial class Longs {

		/// <summary>
		/// Count of items of capacity initial of the collection
		/// </summary>
		public const Int32 DefaultCapacity  = 4;

		/// <summary>
		/// Power of two for sum capacity. 2 -> 4
		/// </summary>
		private const Int32 sumCap  = 2;

		/// <summary>
		/// Size of collection
		/// </summary>
		private Int32 _size;

		/// <summary>
		/// Capacity of collection
		/// </summary>
		private Int32 _cap;

		/// <summary>
		/// Exist flags of collection
		/// </summary>
		private UInt32         _flags;

		/// <summary>
		/// Items data of collection
		/// </summary>
		private Int64[]        _items;

///////////////////////
#region Builders
///////////////////////

		/// <summary>
		/// Collection Longs by default
		/// </summary>
		public Longs() {}//Default

		/// <summary>
		/// Collection Longs with capacity initial one.
		/// </summary>
		public Longs(Int32 cap) {
			// A zero capacity leaves _items null. Growth paths such as setCapacity copy only when
			// _size > 0, so null storage is never read.
			if(cap != 0) {
				_items  = new Int64[_cap = cap];
			}
		}

		/// <summary>
		/// Collection Longs by default and set ExactAppend flag.
		/// </summary>
		/// <param name="appendExact">Set ExactAppend flag</param>
		public Longs(Boolean appendExact) {
			if(appendExact) {
				// Bit 8 of _flags is the AppendExact flag that the AppendExact property reads.
				_flags = (1 << 8);
			}
		}

		/// <summary>
		/// Collection Longs with capacity initial one, and set ExactAppend flag.
		/// </summary>
		/// <param name="appendExact">Set ExactAppend flag</param>
		public Longs(Boolean appendExact, Int32 cap) : this(cap) {
			if(appendExact) {
				_flags = (1 << 8);
			}
		}

		/// <summary>
		/// Collection Longs with capacity initial one and count initial one. Count is set to items.
		/// </summary>
		public Longs(Int32 cap, Int32 count) {
			// count becomes the size directly, so those first items are the zeros of the new
			// array.
			if(count < 0 || count > cap)
				throw new ArgumentOutOfRangeException("cap,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(cap != 0) {
				_items = new Int64[cap];
				_size = count;
				_cap  = cap;
			}
		}

		/// <summary>
		/// Collection Longs with capacity initial one and capacity final one value with cap param is capacity initial one
		/// </summary>
		public Longs(Int32 cap, Boolean countCap) {
			if(cap != 0) {
				_items = new Int64[cap];
				_cap = cap;
				if(countCap)
					_size = cap;
			}
		}

		/// <summary>
		/// Collection Longs by reference or by copy. From a Int64 Array.
		/// </summary>
		public Longs(Int64[] arr, Boolean asRef) : this(arr, asRef, arr == null ? 0 : arr.Length) {}

		/// <summary>
		/// Collection Longs by reference or by copy. From a Int64 Array. Set the size.
		/// </summary>
		public Longs(Int64[] arr, Boolean asRef, Int32 iLength) {
			if(iLength > 0) {
				if(arr != null) {
					if(asRef) {
						// The array is shared only if iLength fits its length. Otherwise control
						// falls through to the exception below.
						if(iLength <= (_cap = arr.Length)) {
							_items = arr;
							_size = iLength;
							return;
						}
					}
					else {
						// A copy gets sumCap spare items, with the capacity brought by MultMajor
						// to a multiple of DefaultCapacity.
						_cap = Calc.MultMajor(iLength + sumCap, DefaultCapacity, false);
						_size = iLength;
						_items = ArrGeneral.Clone(arr, 0, iLength, 0, _cap);
						return;
					}
				}
			}
			else if(iLength == 0) {
				// With a zero length, a shared array is still adopted as storage so that later
				// appends can fill it. A copy request leaves the collection without storage.
				if(asRef) {
					if(arr != null) {
						_items = arr;
						_cap = arr.Length;
					}
				}
				return;
			}
			// This is reached for a negative length, a null array with a positive length, or a
			// shared array shorter than iLength.
			throw new ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		/// <summary>
		/// Collection Longs. From Int64 array and 2 items sum to capacity.
		/// </summary>
		public Longs(Int64[] arr) : this(arr, 0, arr == null ? 0 : arr.Length, sumCap) {}

		/// <summary>
		/// Collection Longs. From Int64 array, with count items initial and 2 items sum to capacity. Count is set to items.
		/// </summary>
		public Longs(Int64[] arr, Int32 count) : this(arr, 0, count, sumCap) {}

		/// <summary>
		/// Collection Longs. From Int64 array, with index of array, count items initial and 2 items sum to capacity. Count is set to items.
		/// </summary>
		public Longs(Int64[] arr, Int32 arrIndex, Int32 count) : this(arr, arrIndex, count, sumCap) {}

		/// <summary>
		/// Collection Longs. From Int64 array, with index of array, count items initial and extra capacity to capacity. Count is set to items.
		/// </summary>
		public unsafe Longs(Int64[] arr, Int32 arrIndex, Int32 count, Int32 extraCap) {
			if(count > 0) {
				if(arrIndex > -1 && arrIndex + count <= arr.Length) {
					// The capacity is count plus extraCap, passed through Calc.AddIfOdd. The items
					// are copied from arrIndex.
					_items = new Int64[_cap = Calc.AddIfOdd(extraCap + count)];
					fixed(Int64* pA = arr, pB = _items)
						LorviTro.Mem.General.Copy(pA + arrIndex, pB, _size = count);
					return;
				}
			}
			else if(count == 0 && arrIndex == 0) {
				if(extraCap > 0) {
					_cap = Calc.AddIfOdd(extraCap);
					_items = new Int64[_cap];
				}
				return;
			}
			throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
#endregion Builders
		

///////////////////////
#region Capacity
///////////////////////

		private Int32 round(Int32 minItems) {
			// Every capacity request goes through here. It adds sumCap (2) items of headroom, then
			// lets Calc.MultMajor bring the value to a multiple of DefaultCapacity (4).
			return Calc.MultMajor(minItems + sumCap, DefaultCapacity, true);
		}
		/// <summary>
		/// Computes the capacity to grow to so that sum more items fit. With AppendExact set, the
		/// request is only size plus sum, rounded. Otherwise the spare room shrinks as the
		/// collection gets bigger. For a single append with size 100 it asks for round(200). With
		/// size 0x10000 it asks for round(0x18000). Above 0x800000 it adds only a sixteenth.
		/// </summary>
		private Int32 newMinCap(Int32 sum) {
			if(AppendExact)
				return round(_size + sum);
			if(sum == 1) {
				// The first single append on an empty collection returns sumCap (2) directly,
				// without going through round.
				if(_size == 0) return sumCap;//2
				else if(_size <= 0x1000) return round(_size << 1);
				else if(_size <= /*131.072*/ 0x20000) return round(_size + (_size >> 1));
				else if(_size <= /*1.048.576*/ 0x100000) return round(_size + (_size >> 2));
				else if(_size <= /*8.388.608*/ 0x800000) return round(_size + (_size >> 3));
				else return round(_size + (_size >> 4));
			}
			else if(_size == 0) {
				// A bulk append into an empty collection is padded the same way. For example, sum
				// 3 asks for round(7), and sum 100 asks for round(200).
				if(sum <= 4) return round(sum + 4);// 8
				else if(sum <= 128) return round(sum << 1);// 256
				else if(sum <= 0x1000) return round(sum + (sum >> 1));
				else if(sum <= 0x20000) return round(sum + (sum >> 2));//131.072
				else if(sum <= 0x100000) return round(sum + (sum >> 3));//1.048.576
				else return round(sum + (sum >> 4));
			}
			//new appender
			else if(sum <= 4 || _size > sum) {
				// Up to 0x1000 items, an append smaller than the size doubles the size. Otherwise
				// it grows by half the size plus sum, e.g. size 4 with sum 4 gives round(10).
				if(_size <= 0x1000) {
					if(_size > sum) return round(_size << 1);
					else return round(_size + (_size >> 1) + sum);
				}
				if(_size <= 0x20000) return round(_size + (_size >> 2) + sum);
				if(_size <= 0x100000) return round(_size + (_size >> 3) + sum);
				if(_size <= 0x800000) return round(_size + (_size >> 4) + sum);
				return round(_size + (_size >> 5) + sum);
			}
			//appender middle
			if(_size <= 0x1000) {
				// Here sum is at least the size and larger than 4. Only a small fraction of the
				// size is added as slack, because sum already dominates. For example, size 8 with
				// sum 20 gives round(29).
				return round(_size + (_size >> 3) + sum);
			}
			if(_size <= 0x20000) {
				return round(_size + (_size >> 4) + sum);
			}
			if(_size <= 0x100000)
				return round(_size + (_size >> 5) + sum);
			// Above 0x100000 items, a large append gets no slack beyond the rounding in round.
			return round(_size + sum);
		}

		private Int64[] newArrayMin(Int32 minItems) {
			return new Int64[_cap = round(minItems)];
		}

		private Int64[] newArraySum(Int32 sumItems) {
			// newMinCap uses the current _size, so this must be called before _size changes.
			return new Int64[_cap = newMinCap(sumItems)];
		}

		private unsafe void setCapacity(Int32 items) {
			// The new buffer replaces the old one. Only the first _size items carry over, and the
			// capacity becomes exactly items.
			Int64[] _buffer = new Int64[items];
			if(_size > 0)
				fixed(Int64* pItems = _items, lBuff = _buffer)
					LorviTro.Mem.General.Copy(pItems, lBuff, _size);
			_items = _buffer;
			_cap = items;
		}

		/// <summary>
		/// Get or set , if it necessary, the capacity of the collection. Through this property is the only way to enlarge the collection exactly.
		/// </summary>
		public Boolean AppendExact {
			get {
				return ((_flags & ((UInt32)1 << 8)) > 0);
			}
			set {
				if(value)
					_flags |= ((UInt32)1 << 8);
				else
					_flags &= ~((UInt32)1 << 8);
			}
		}
		
		/// <summary>
		/// The collection's array without set size.
		/// </summary>
		public Int64[] Array {
			get { return _items; }
			set {
				// The given array is adopted as is, not copied, and its full length becomes both
				// size and capacity. Null leaves the collection empty with no storage.
				_cap = (_items = value) == null ? 0 : value.Length;
				_size = _cap;
			}
		}

		/// <summary>
		/// A copy of array adjusted to its count. Size of the array and capacity are set to the same value.
		/// </summary>
		public Int64[] ArrayCompact {
			get {
				// With no capacity the shared empty array is returned, so callers must not rely on
				// getting a fresh instance.
				if(_cap == 0) return ArrGeneral.ArrayEmptyLong;
				// When the array is exactly full, the internal array itself is returned, not a
				// copy. Writes to it show up in the collection.
				if(_size == _cap) return _items;
				return ArrGeneral.Clone(_items, 0, _size, 0, _size);
			}
		}

		/// <summary>
		/// A copy of array adjusted to its count.
		/// </summary>
		public Int64[] ArrayCopy {
			get {
				if(_size == 0) return ArrGeneral.ArrayEmptyLong;//Int64
				return ArrGeneral.Clone(_items, 0, _size, 0, _size);
			}
			set {
				// The size is set before any growth. Only when capacity is short is a new array
				// taken, sized from _size + sumCap and rounded. The old contents are not kept
				// because they are overwritten.
				_size = value == null ? 0 : value.Length;
				if(_size > 0) {
					if(_cap < _size)
						_items = newArrayMin(_size + sumCap);
					unsafe {
						fixed(Int64* pArr = value, lBuff = _items)
							LorviTro.Mem.General.Copy(pArr, lBuff, _size);
					}
				}
			}
		}

		/// <summary>
		/// Get or set , if it necessary, the capacity of the collection.
		/// </summary>
		public Int32 Capacity {
			get { return _cap; }
			// The capacity only grows. Smaller values are ignored, and the requested value is
			// passed through round.
			set { if(value > _cap) setCapacity(round(value)); }
		}
		
		/// <summary>
		/// Get or set the real items of collection and set the capacity if it is necessary.
		/// </summary>
		public Int32 Length {
			get { return _size; }
			set {
				// Length can only move within the current capacity. Items exposed by raising it
				// keep whatever the array held.
				if(value > _cap || value < 0)
					throw new ArgumentOutOfRangeException("value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				_size = value;
			}
		}


		/// <summary>
		/// Get or set the item at index indicated
		/// </summary>
		public Int64 this[Int32 index] {
			get {
				if(index >= _size)
					throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
				return _items[index];
			}
			set {
				if(index >= _size)
					throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
				_items[index] = value;
			}
		}
#endregion Capacity


///////////////////////
#region Append
///////////////////////

		/// <summary>
		/// Append a item to the end of collection. Manages if is necessary the capacity.
		/// </summary>
		public void Append(Int64 item) {
			EnsureAppend();
			_items[_size++] = item;
		}

		/// <summary>
		///  Append a item. Repeated 'count' times to the end of collection. Manages if is necessary the capacity.
		/// </summary>
		public unsafe void Append(Int64 item, Int32 count) {
			// A zero value is routed to AppendBlank, which clears memory instead of filling it.
			if(item == 0) {
				AppendBlank(count);
				return;
			}
			else if(count > 1) {
				EnsureAppend(count);
				fixed(Int64* pItems = _items)
					LorviTro.Mem.General.Fill(pItems + _size, count, item);
				// _size is advanced only after the fill, so the items written are counted once.
				_size += count;
			}
			else if(count == 1)
				Append(item);
			else if(count < 0)
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
		}

		/// <summary>
		/// Appends and cleans a item to the end of collection. Manages if is necessary the capacity.
		/// </summary>
		public void AppendBlank() {
			EnsureAppend();
			_items[_size++] = 0;
		}

		/// <summary>
		/// Appends and cleans 'count' items to the end of collection. Manages if is necessary the capacity.
		/// </summary>
		public unsafe void AppendBlank(Int32 count) {
			if(count > 1) {
				EnsureAppend(count);
				fixed(Int64* pItems = _items)
					LorviTro.Mem.General.Clean(pItems + _size, count);
				_size += count;
			}
			else if(count == 1)
				AppendBlank();
			else if(count < 0)
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
		}
		/// <summary>
		///  Appends a Int64 array to the end of collection.
		/// </summary>
		public unsafe void Append(Int64[] arr) {
			// A null array throws here on Length. An empty one appends nothing.
			Int32 iLength = arr.Length;
			if(iLength > 0) {
				fixed(Int64* pArr = arr)
					Append(pArr, iLength);
			}
		}

		/// <summary>
		/// Appends a Int64 array to the end of collection with a 'count' indicator.
		/// </summary>
		public unsafe void Append(Int64[] arr, Int32 count) {
			// count is checked only against the array length. Negative values reach the pointer
			// overload, which throws.
			if(arr.Length < count)
				throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			else if(count != 0) {
				fixed(Int64* pArr = arr)
					Append(pArr, count);
			}
		}

		/// <summary>
		/// Appends a Int64 array to the end of collection with a 'index' and 'count' indicator.
		/// </summary>
		public unsafe void Append(Int64[] arr, Int32 arrIndex, Int32 count) {
			if(arrIndex < 0 || arr.Length < arrIndex + count)
				throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			else if(count != 0) {
				fixed(Int64* pArr = arr)
					Append(pArr + arrIndex, count);
			}
		}

		/// <summary>
		/// Unsafe with extreme care. Appends a Int64 pointer items to the end of collection with a 'count' indicator.
		/// </summary>
		public unsafe void Append(Int64* arr, Int32 count) {
			if(count > 1) {
				EnsureAppend(count);
				fixed(Int64* l = _items)
					LorviTro.Mem.General.Copy(arr, l + _size, count);
				_size += count;
			}
			else if(count == 1)
				Append(*arr);
			else if(count < 0)
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
		}
#endregion Append


///////////////////////
#region Remove
///////////////////////

		/// <summary>
		/// Removes all elements
		/// </summary>
		public void Clear() {
			_size = 0;
		}

		/// <summary>
		///Removes all elements, set null with capacity value Zero.
		/// </summary>
		public void ClearCompact() {
			_size = 0;
			_cap = 0;
			_items = null;
		}

		/// <summary>
		/// Fit the capacity to the size.
		/// </summary>
		public unsafe void Compact() {
			// When size already equals capacity nothing is reallocated. An empty collection ends
			// with null storage and capacity 0.
			if(_size != _cap) {
				if(_size > 0) {
					Int64[] _buffer = new Int64[_size];
					fixed(Int64* lBuff = _buffer, pItems = _items)
						LorviTro.Mem.General.Copy(pItems, lBuff, _size);
					_items = _buffer;
				}
				else
					_items = null;
				_cap = _size;
			}
		}
#endregion Remove

		/// <summary>
		/// Copy to the pointer Int64 all items from begin to end size of collection
		/// </summary>
		public unsafe void CopyTo(Int64* arr) {
			if (_size > 0)
				fixed (Int64* items = _items)
					LorviTro.Mem.General.Move(items, arr, _size);
		}

		/// <summary>
		/// Copy to the pointer Int64 all items from begin to end size of collection with a 'startIndex' indicator.
		/// </summary>
		public unsafe void CopyTo(Int64* arr, Int32 startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (_size > startIndex)
				fixed (Int64* items = _items)
					LorviTro.Mem.General.Move(items + startIndex, arr, _size - startIndex);
		}

		/// <summary>
		/// Copy to the pointer Int64 all items from begin to end size of collection with a 'startIndex' and 'count' indicator.
		/// </summary>
		public unsafe void CopyTo(Int64* arr, Int32 startIndex, Int32 count) {
			// A start plus count past the size throws. A zero count copies nothing.
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (_size > startIndex)
				fixed (Int64* items = _items)
					LorviTro.Mem.General.Move(items + startIndex, arr, count);
		}
		/// <summary>
		/// Copy to the Int64 array all items from begin to end size of collection
		/// </summary>
		public unsafe void CopyTo(Int64[] arr) {
			if (_size > 0) {
				if (arr.Length < _size)
					throw new ArgumentOutOfRangeException("arr", arr.Length, Errors.ARRAY_SMALL_DEST);
				fixed (Int64* items = _items, dest = arr)
					LorviTro.Mem.General.Copy(items, dest, _size);
			}
		}

		/// <summary>
		/// Copy to the Int64 array all items from begin to end size of collection with a 'startIndex' indicator.
		/// </summary>
		public unsafe void CopyTo(Int64[] arr, Int32 startIndex) {
			Int32 iLength = _size - startIndex;
			// iLength is the number of items from startIndex to the end, and the destination must
			// hold that many.
			if(startIndex > _size || startIndex < 0 || iLength > arr.Length)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (iLength > 0)
				fixed (Int64* items = _items, dest = arr)
					LorviTro.Mem.General.Copy(items + startIndex, dest, iLength);
		}

		/// <summary>
		/// Copy to the Int64 array all items from begin to end size of collection with a 'startIndex' and 'count' indicator.
		/// </summary>
		public unsafe void CopyTo(Int64[] arr, Int32 startIndex, Int32 count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0 || count > arr.Length)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count > 0)
				fixed (Int64* items = _items, dest = arr)
					LorviTro.Mem.General.Copy(items + startIndex, dest, count);
		}

		/// <summary>
		/// Ensures if is necessary the minimum append capacity of collection.
		/// </summary>
		public void EnsureAppend() {
			// Growth happens only when the array is completely full. The sizing is that of a
			// single append.
			if(_size == _cap) setCapacity(newMinCap(1));
		}

		/// <summary>
		/// Ensures if is necessary a minimum append capacity of collection.
		/// </summary>
		public void EnsureAppend(Int32 items) {
			// Growth happens only when items more would overflow the capacity. newMinCap adds
			// slack according to the size.
			if(items + _size > _cap)
				setCapacity(newMinCap(items));
		}
#region Information
	
		/// <summary>
		/// Get a copy of the items
		/// </summary>
		public Int64[] GetCopy() {
			return ArrayCopy;
		}

		/// <summary>
		/// Get a copy of 'count' items.
		/// </summary>
		public unsafe Int64[] GetCopy(Int32 count) {
			if(_size < count || count < 0)
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int64[] arr = new Int64[count];
			if(count != 0)
				fixed(Int64* l = _items, pArr = arr)
					LorviTro.Mem.General.Copy(l, pArr, count);
			return arr;
		}

		/// <summary>
		/// Get a copy of 'count' items form 'startIndex'.
		/// </summary>
		public unsafe Int64[] GetCopy(Int32 startIndex, Int32 count) {
			// Written as a subtraction, the range check still holds for a startIndex above the
			// size, which makes the left side negative.
			if(_size - startIndex < count || count < 0 || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int64[] arr = new Int64[count];
			if(count > 0)
				fixed(Int64* l = _items, pArr = arr)
					LorviTro.Mem.General.Copy(l + startIndex, pArr, count);
			return arr;
		}

#endregion Information


///////////////////////
#region Remove
///////////////////////
		/// <summary>
		/// Removes a range of items
		/// </summary>
		public unsafe void RemoveRange(Int32 startIndex, Int32 count) {
			if(count > 1) {
				Int32 cutstart = startIndex + count;
				if(startIndex < 0 || cutstart > _size)
					throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				// A range that ends at the size is removed just by truncating, with no memory
				// moved.
				if(cutstart == _size) {
					_size = startIndex;
				}
				else {
					fixed(Int64* items = _items)
						LorviTro.Mem.General.Cut(items, _size, startIndex, count, false);
					_size -= count;
				}
			}
			else if(count == 1)
				RemoveAt(startIndex);
			else if(count < 0)
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
#endregion Remove


///////////////////////
#region Insert
///////////////////////

		/// <summary>
		/// Inserts a item in 'index' position
		/// </summary>
		public void Insert(Int32 index, Int64 item) {
			Reserve(index);
			_items[index] = item;
		}

		/// <summary>
		/// Inserts a item, repeated 'count' times in 'startIndex' position
		/// </summary>
		public void Insert(Int32 startIndex, Int64 item, Int32 count) {
			Reserve(startIndex, count);
			// After Reserve opens the slots, Set fills them with item. A zero item is cleared
			// instead.
			Set(startIndex, item, count);
		}

		/// <summary>
		/// Inserts and Cleans a item in 'index' position
		/// </summary>
		public void InsertBlank(Int32 index) {
			Reserve(index);
			_items[index] = 0;
		}

		/// <summary>
		/// Inserts and Cleans a 'count' times item in 'startIndex' position
		/// </summary>
		public void InsertBlank(Int32 startIndex, Int32 count) {
			Reserve(startIndex, count);
			// After Reserve opens the slots, SetBlank zeroes them, because reserved slots may hold
			// stale values.
			SetBlank(startIndex, count);
		}

		/// <summary>
		/// Insert a Int64 array in 'startIndex' position
		/// </summary>
		public unsafe void Insert(Int32 startIndex, Int64[] arr) {
			Int32 iLength = arr.Length;
			if(iLength > 0) fixed(Int64* pArr = arr) Insert(startIndex, pArr, iLength);
		}

		/// <summary>
		/// Insert a Int64 array in 'startIndex' position with a 'count' indicator
		/// </summary>
		public unsafe void Insert(Int32 startIndex, Int64[] arr, Int32 count) {
			if(arr.Length < count)
				throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			if (count != 0) fixed(Int64* pArr = arr) Insert(startIndex, pArr, count);
		}

		/// <summary>
		/// Insert a Int64 array in 'startIndex' position with a 'arrIndex' and 'count' indicators
		/// </summary>
		public unsafe void Insert(Int32 startIndex, Int64[] arr, Int32 arrIndex, Int32 count) {
			if(arrIndex < 0 || arr.Length < arrIndex + count)
				throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count != 0) fixed(Int64* pArr = arr) Insert(startIndex, pArr + arrIndex, count);
		}

		/// <summary>
		/// Unsafe with extreme care. Insert a Int64 pointer items in 'startIndex' position with a 'count' indicator
		/// </summary>
		public unsafe void Insert(Int32 startIndex, Int64* arr, Int32 count) {
			Reserve(startIndex, count);
			// The slots opened by Reserve are overwritten from the pointer, which must hold count
			// items.
			Set(startIndex, arr, count);
		}
#endregion Insert

	///////////////////////
	#region Remove
	///////////////////////
		/// <summary>
		/// Removes a indexed item
		/// </summary>
		public unsafe void RemoveAt(Int32 index) {
			if(index >= _size || index < 0)
				throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// _size is decremented before the comparison. Removing the last item therefore needs
			// no copy; the other items shift down by one.
			if(index != --_size) {
				fixed(Int64* items = _items)
					LorviTro.Mem.General.Copy(items + index + 1, items + index, _size - index);
			}
		}

		/// <summary>
		/// Removes a range of items from 'startIndex'
		/// </summary>
		public void RemoveRange(Int32 startIndex) {
			if(startIndex < 0 || startIndex > _size)
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			_size = startIndex;
		}
	#endregion


	///////////////////////
	#region Replace
	///////////////////////
		/// <summary>
		/// Replace a range of items starting from 'startIndex' with a new Int64 array
		/// </summary>
		public unsafe void ReplaceRange(Int32 startIndex, Int64[] r) {
			Int32 lr = r.Length;
			if(lr == 0)
				RemoveRange(startIndex);
			else fixed(Int64* pr = r)
				ReplaceRange(startIndex, pr, lr);
		}

		/// <summary>
		/// Replace a range of items starting from 'startIndex' with remove a 'count' items and expand with a new Int64 array and manage exactly the powered count and capacity
		/// </summary>
		public unsafe void ReplaceRange(Int32 startIndex, Int32 count, Int64[] r) {
			Int32 lr = r.Length;
			if(lr == 0)
				RemoveRange(startIndex, count);
			else fixed(Int64* pr = r)
				ReplaceRange(startIndex, count, pr, lr);
		}

		/// <summary>
		/// Replace a range of items starting from 'startIndex' with a Int64 pointer items
		/// </summary>
		public unsafe void ReplaceRange(Int32 startIndex, Int64* pr, Int32 lr) {
			if(startIndex < 0 || startIndex > _size)
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// Everything from startIndex onward is dropped first, so the append overwrites the old
			// tail.
			_size = startIndex;
			Append(pr, lr);
		}

		/// <summary>
		/// Replace a range of items starting from 'startIndex' with remove a 'count' items and expand with a Int64 pointer items
		/// </summary>
		public unsafe void ReplaceRange(Int32 startIndex, Int32 count, Int64* pr, Int32 lr) {
			// When the replacement is no longer than the removed range, the range is overwritten
			// in place. Any leftover removed items are then cut out.
			if(count >= lr) {
				Set(startIndex, pr, lr);
				if(count > lr) RemoveRange(startIndex + lr, count - lr);
			}
			else {
				if(count > 0) {
					// When the replacement is longer, only the surplus lr - count is reserved
					// right after the removed range. The whole span is then overwritten. For
					// example, removing 2 and inserting 5 reserves 3 slots at startIndex + 2.
					Reserve(startIndex + count, lr - count);
					Set(startIndex, pr, lr);
				}
				else if(count == 0)
					Insert(startIndex, pr, lr);
				else
					throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
		}

		/// <summary>
		/// Reverses the order of the elements in the entire collection size.
		/// </summary>
		public unsafe void Reverse() {
			if (_size > 1)
				fixed(Int64* items = _items)
					LorviTro.Mem.Sort.Reverse(items, _size);
		}

		/// <summary>
		/// Reverses the order of the elements in a range of collection size with a start index and a count of items.
		/// </summary>
		public unsafe void Reverse(Int32 startIndex, Int32 count) {
			if(startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count > 1)
				fixed(Int64* items = _items)
					LorviTro.Mem.Sort.Reverse(items + startIndex, count);
		}
	#endregion Replace


	///////////////////////
	#region Add
	///////////////////////

		/// <summary>
		/// Prepares space to write a single item in the 'index' position. Manage if is necessary the capacity.
		/// </summary>
		public unsafe void Reserve(Int32 index) {
			// index may equal _size, which makes this an append. Anything beyond _size throws.
			if(index < 0 || index > _size)
				throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (index == _size)
				EnsureAppend();
			else if (_size == _cap) {
				// When the array is full, a new buffer is allocated and the two halves are copied
				// into it around the gap. This avoids growing first and then moving the tail a
				// second time.
				Int64[] _buffer = newArraySum(1);
				fixed (Int64* items = _items, lBuff = _buffer) {
					if (index != 0)
						LorviTro.Mem.General.Copy(items, lBuff, index);
					// The tail lands one slot further on, which leaves index free for the caller
					// to write.
					LorviTro.Mem.General.Copy(items + index, lBuff + index + 1, _size - index);
				}
				_items = _buffer;
			}
			else {
				// When there is room, the tail is shifted up in place. Move is used because the
				// source and destination overlap.
				fixed (Int64* items = _items)
					LorviTro.Mem.General.Move(items + index, items + index + 1, _size - index);
			}
			// The size grows in every branch. The reserved slot keeps whatever it held before, so
			// callers must write it.
			_size++;
		}

		/// <summary>
		/// Prepares space to write 'count' of items from the 'startIndex' position. Manageses if is necessary the capacity.
		/// </summary>
		public unsafe void Reserve(Int32 startIndex, Int32 count) {
			if(count != 0) {
				if(count > 1) {
					// count > 1 here, so the count < 0 test cannot fire. Only the startIndex check
					// has effect.
					if(startIndex < 0 || count < 0)
						throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE);
					// Reserving at the end is a plain append of count uninitialised slots.
					if(startIndex == _size) {
						EnsureAppend(count);
						_size += count;
					}
					else if(startIndex > _size)
						throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.SUPERIOR_ARRAY);
					else {
						Int32 ToSize = _size + count;
						if(ToSize > _cap) {
							// Growth is sized with newMinCap(count), so the same slack rules as
							// appends apply.
							Int64[] _buffer = newArraySum(count);
							fixed(Int64* items = _items, lBuff = _buffer) {
								if(startIndex != 0) LorviTro.Mem.General.Copy(items, lBuff, startIndex);
								// The tail is copied count slots further on, which leaves
								// startIndex .. startIndex+count-1 for the caller.
								LorviTro.Mem.General.Copy(items + startIndex, lBuff + startIndex + count, _size - startIndex);
							}
							_items = _buffer;
						}
						else {
							fixed(Int64* l = _items)
								LorviTro.Mem.General.Move(l + startIndex, l + startIndex + count, _size - startIndex);
						}
						_size = ToSize;
					}
				}
				else if (count == 1)
					Reserve(startIndex);
				else
					throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE);
			}
		}
	#endregion Add


	///////////////////////
	#region Set
	///////////////////////
	
		/// <summary>
		/// Set a item in a 'index' position
		/// </summary>
		public void Set(Int32 index, Int64 item) {
			this[index] = item;
		}

		/// <summary>
		/// Set 'count' items with value 'item' from the 'startIndex' position
		/// </summary>
		public unsafe void Set(Int32 startIndex, Int64 item, Int32 count) {
			// A single item goes through the indexer and its bounds check. A zero value is
			// delegated to SetBlank.
			if(count == 1)
				this[startIndex] = item;
			else if(item == 0)
				SetBlank(startIndex, count);
			else if(startIndex < 0 || count < 0 || startIndex + count > _size)
					throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			else if (count > 0) fixed(Int64* items = _items) LorviTro.Mem.General.Fill(items + startIndex, count, item);
		}

		/// <summary>
		/// Set a cleaned item in a 'index' position
		/// </summary>
		public void SetBlank(Int32 index) {
			this[index] = 0;
		}

		/// <summary>
		/// Set 'count' cleaned items from the 'startIndex' position
		/// </summary>
		public unsafe void SetBlank(Int32 startIndex, Int32 count) {
			if(count == 1)
				this[startIndex] = 0;
			else if(startIndex < 0 || count < 0 || startIndex + count > _size)
					throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			else if (count > 0) fixed(Int64* items = _items) LorviTro.Mem.General.Clean(items + startIndex, count);
		}

		/// <summary>
		/// Set the 'count' of the collection size and capacity if is necessary with a indicator if this is exact and another indicator of if clean the resized items.
		/// </summary>
		public unsafe void SetLength(Int32 count, Boolean exact, Boolean clean) {
			// Inside the capacity only the size moves. When growing, the newly exposed items are
			// cleared only if clean is set; otherwise they keep old values.
			if(count <= _cap) {
				if(count > _size) {
					if(clean) fixed(Int64* l = _items) LorviTro.Mem.General.Clean(l + _size, count - _size);
				}
				else if(count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
				if(_size != count) _size = count;
			}
			else {
				Int64[] _buffer;
				// exact sizes the new array to count itself. Otherwise the usual growth slack for
				// the added items applies. Either way the added items are the zeros of the new
				// array.
				if(exact)
					_buffer = new Int64[(_cap = count)];
				else
					_buffer = newArraySum(count - _size);
				if(_size > 0)
					fixed(Int64* pItems = _items, lBuff = _buffer)
						LorviTro.Mem.General.Copy(pItems, lBuff, _size);
				_size = count;
				_items = _buffer;
			}
		}

		/// <summary>
		/// Set the size of the collection with the value of his capacity. Can clean the expanded items with a indicator parameter.
		/// </summary>
		public unsafe void SetLengthToCapacity(Boolean clean) {
			// Exposes every slot up to capacity. Without clean, those slots keep whatever values
			// they held.
			if(_size != _cap) {
				if(clean) {
					fixed(Int64* l = _items)
						LorviTro.Mem.General.Clean(l + _size, _cap - _size);
				}
				_size = _cap;
			}
		}

		/// <summary>
		/// Set a Int64 array of items in the 'startIndex' position
		/// </summary>
		public unsafe void Set(Int32 startIndex, Int64[] arr) {
			Int32 iLength = arr.Length;
			if(iLength > 0) fixed(Int64* pArr = arr) Set(startIndex, pArr, iLength);
		}

		/// <summary>
		/// Set a Int64 array of items with indicator of 'count' in the 'startIndex' position
		/// </summary>
		public unsafe void Set(Int32 startIndex, Int64[] arr, Int32 count) {
			if(arr.Length < count)
				throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			if (count > 0) fixed(Int64* pArr = arr) Set(startIndex, pArr, count);
		}

		/// <summary>
		/// Set a Int64 array of items with indicator of 'arrIndex' and 'count' in the 'startIndex' position
		/// </summary>
		public unsafe void Set(Int32 startIndex, Int64[] arr, Int32 arrIndex, Int32 count) {
			if(arrIndex < 0 || arr.Length < arrIndex + count)
				throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count > 0) fixed(Int64* pArr = arr) Set(startIndex, pArr + arrIndex, count);
		}

		/// <summary>
		/// Set a Int64 pointer items of 'count' count in the 'startIndex' position
		/// </summary>
		public unsafe void Set(Int32 startIndex, Int64* arr, Int32 count) {
			// A single item goes through the indexer. Longer runs are range-checked against the
			// current size, so Set never grows the collection.
			if(count == 1)
				this[startIndex] = *arr;
			else if(startIndex < 0 || count < 0 || startIndex + count > _size)
					throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			else if (count > 0) fixed(Int64* l = _items) LorviTro.Mem.General.Copy(arr, l + startIndex, count);
		}
		
	#endregion Set


	///////////////////////
	#region Organize
	///////////////////////

		/// <summary>
		/// Orders de collection in ascending order
		/// </summary>
		public unsafe void SortAscending() {
			if(_size > 1) {
				fixed(Int64* items = _items)
					LorviTro.Mem.Sort.Ascending(items, _size);
			}
		}

		/// <summary>
		/// Orders de collection in ascending order from 'startIndex' a 'count' elements
		/// </summary>
		public unsafe void SortAscending(Int32 startIndex, Int32 count) {
			if(startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count > 1) {
				fixed(Int64* items = _items)
					LorviTro.Mem.Sort.Ascending(items + startIndex, count);
			}
		}

		/// <summary>
		/// Orders de collection in descending order
		/// </summary>
		public unsafe void SortDescending() {
			if(_size > 1)
				fixed(Int64* items = _items)
					LorviTro.Mem.Sort.Descending(items, _size);
		}

		/// <summary>
		/// Orders de collection in descending order from 'startIndex' a 'count' elements
		/// </summary>
		public unsafe void SortDescending(Int32 startIndex, Int32 count) {
			if(startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count > 1)
				fixed(Int64* items = _items)
					LorviTro.Mem.Sort.Descending(items + startIndex, count);
		}

		/// <summary>
		/// Mixes de collection
		/// </summary>
		public unsafe void SortRandom() {
			if(_size > 1)
				fixed(Int64* items = _items)
					LorviTro.Mem.Sort.Randomize(items, _size);
		}

		/// <summary>
		/// Mixes de collection from 'startIndex' a 'count' elements
		/// </summary>
		public unsafe void SortRandom(Int32 startIndex, Int32 count) {
			if(startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count > 1)
				fixed(Int64* items = _items)
					LorviTro.Mem.Sort.Randomize(items + startIndex, count);
		}
	#endregion Organize





		/// <summary>
		/// Perform it: _items[startIndex] = item0; _items[startIndex+1] = item1;
		/// </summary>
		public unsafe void SetItems(Int32 startIndex, Int64 item0, Int64 item1) {
			// sumCap - 1 is 1, so startIndex + 1 must be below the size for both writes to land on
			// existing items.
			if(startIndex < 0 || startIndex + sumCap - 1 >= _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			fixed(Int64* items = _items) {
				items[startIndex] = item0; items[startIndex + 1] = item1;
			}
		}
		/// <summary>
		/// Perform it: _items[startIndex] = item0; _items[startIndex+1] = item1; _items[startIndex+2] = item2;
		/// </summary>
		public unsafe void SetItems(Int32 startIndex, Int64 item0, Int64 item1, Int64 item2) {
			if(startIndex < 0 || startIndex + 2 >= _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			fixed(Int64* items = _items) {
				items[startIndex] = item0; items[startIndex + 1] = item1; items[startIndex + 2] = item2;
			}
		}
		/// <summary>
		/// Perform it: _items[startIndex] = item0; _items[startIndex+1] = item1; _items[startIndex+2] = item2; _items[startIndex+3] = item3;
		/// </summary>
		public unsafe void SetItems(Int32 startIndex, Int64 item0, Int64 item1, Int64 item2, Int64 item3) {
			// DefaultCapacity - 1 is 3, so all four target slots must lie inside the current size.
			if(startIndex < 0 || startIndex + (DefaultCapacity - 1) >= _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			fixed(Int64* items = _items) {
				items[startIndex] = item0; items[startIndex + 1] = item1; items[startIndex + 2] = item2; items[startIndex + 3] = item3;
			}
		}
		/// <summary>
		/// Perform it: _items[startIndex] = item0; _items[startIndex+1] = item1;
		/// </summary>
		public unsafe void InsertItems(Int32 startIndex, Int64 item0, Int64 item1) {
			// Reserves sumCap (2) slots at startIndex, including the end of the collection, before
			// writing them through the pointer.
			Reserve(startIndex, sumCap);
			fixed(Int64* items = _items) {
				items[startIndex] = item0; items[startIndex + 1] = item1;
			}
		}

		/// <summary>
		/// Perform it: _items[startIndex] = item0; _items[startIndex+1] = item1; _items[startIndex+2] = item2;
		/// </summary>
		public unsafe void InsertItems(Int32 startIndex, Int64 item0, Int64 item1, Int64 item2) {
			Reserve(startIndex, 3);
			fixed(Int64* items = _items) {
				items[startIndex] = item0; items[startIndex + 1] = item1; items[startIndex + 2] = item2;
			}
		}
		/// <summary>
		/// Perform it: _items[startIndex] = item0; _items[startIndex+1] = item1; _items[startIndex+2] = item2; _items[startIndex+3] = item3;
		/// </summary>
		public unsafe void InsertItems(Int32 startIndex, Int64 item0, Int64 item1, Int64 item2, Int64 item3) {
			// Reserves DefaultCapacity (4) slots, one for each value written.
			Reserve(startIndex, DefaultCapacity);
			fixed(Int64* items = _items) {
				items[startIndex] = item0; items[startIndex + 1] = item1; items[startIndex + 2] = item2; items[startIndex + 3] = item3;
			}
		}
		/// <summary>
		/// Perform it: items[_size++] = item0; items[_size++] = item1;
		/// </summary>
		public unsafe void AppendItems(Int64 item0, Int64 item1) {
			// Ensures room for sumCap (2) more items before writing past _size through the
			// pointer.
			EnsureAppend(sumCap);
			fixed(Int64* items = _items) {
				items[_size] = item0; items[_size + 1] = item1;
				_size += 2;
			}
		}
		/// <summary>
		/// Perform it: items[_size++] = item0; items[_size++] = item1; items[_size++] = item2;
		/// </summary>
		public unsafe void AppendItems(Int64 item0, Int64 item1, Int64 item2) {
			EnsureAppend(3);
			fixed(Int64* items = _items) {
				items[_size] = item0; items[_size + 1] = item1; items[_size + 2] = item2;
				_size += 3;
			}
		}
		/// <summary>
		/// Perform it: items[_size++] = item0; items[_size++] = item1; items[_size++] = item2; items[_size++] = item3;
		/// </summary>
		public unsafe void AppendItems(Int64 item0, Int64 item1, Int64 item2, Int64 item3) {
			// Ensures room for DefaultCapacity (4) items, matching the four writes.
			EnsureAppend(DefaultCapacity);
			fixed(Int64* items = _items) {
				items[_size] = item0; items[_size + 1] = item1; items[_size + 2] = item2; items[_size + 3] = item3;
				_size += 4;
			}
		}
	#region Organize
	////////////////////////
	#region Compare

		/// <summary>
		/// Searches for the specified object and returns the index of the first occurrence within the entire collection.
		///<para>if (first) moves to the first item...</para>
		/// </summary>
		public int BinarySearch(Int64 item, Boolean first) {
			if(_size == 0)
				return -1;
			int k;
			unsafe {
				fixed(Int64 *l = _items) {
					k = LorviTro.Mem.Comp.BinarySearch(l, _size, item);
					// The search may land on any of several equal items. When first is set, the
					// loop walks back to the lowest index holding the item and stops at 0 so it
					// never reads before the array. It is skipped when k is 0 or negative.
					if(first && k > 0) {
						while(l[k - 1] == item)
							if((k = k - 1) == 0)
								break;
					}
				}
			}
			return k;
		}

		/// <summary>
		/// Compare against another collection
		/// </summary>
		public unsafe int CompareTo(Longs col2) {
			if(Object.ReferenceEquals(this, col2)) return 0;
			if(col2 == null) return 1;
			if(col2._size == 0) {
				if(_size == 0) return 0;
				return 1;
			}
			if(_size == 0) return -1;

			Int32 l;
			Int32 k;
			// k holds the result to return if the shared prefix is equal: the shorter collection
			// compares as smaller. l is the number of items that both sides have.
			if(col2._size > _size) {
				l = _size; k = -1;
			}
			else if(col2._size != _size) {
				l = col2._size; k = 1;
			}
			else {
				l = _size; k = 0;
			}

			fixed(Int64 *p1 = _items, p2 = col2._items) {
				// Compare gives -1 when the first l items are all equal. Otherwise it gives the
				// first differing index, and that index decides the order.
				if((l = LorviTro.Mem.Comp.Compare(p1, p2, l)) == -1) return k;
				return (p1[l] < p2[l]) ? -1 : 1;
			}
		}

		/// <summary>
		/// Compare against a Int64 array
		/// </summary>
		public unsafe int CompareTo(Int64[] array2) {
			if (array2 == null) return 1;
			Int32 l = array2.Length;
			if (l == 0) {
				if (_size == 0) return 0;
				return 1;
			}
			if(_size == 0) return -1;

			Int32 k;
			// The same prefix rule applies against an array: a longer array makes this collection
			// smaller, and a shorter one makes it larger.
			if(l > _size) {
				l = _size; k = -1;
			}
			else if(l != _size)
				k = 1;
			else
				k = 0;

			fixed(Int64 *p1 = _items, p2 = array2) {
				if((l = LorviTro.Mem.Comp.Compare(p1, p2, l)) == -1)
					return k;
				return (p1[l] < p2[l]) ? -1 : 1;
			}
		}
		/// <summary>
		/// Compare against a Int64 array with a start index and a array start index
		/// </summary>
		public unsafe int CompareTo(Int64[] array2, Int32 startIndex, Int32 arrIndex) {
			if(startIndex < 0 || arrIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);

			Int32 l = array2.Length;
			// An empty remainder on both sides counts as equal. An empty remainder only on the
			// array side makes this collection larger.
			if(arrIndex >= l) {
				if (startIndex >= _size)
					return 0;
				return 1;
			}
			if(startIndex >= _size)
				return -1;

			Int32 k = _size - startIndex;
			// In this method l is reused. First it holds the array remainder, then the tie result.
			// k becomes the number of items compared. For example, a remainder of 3 here against 5
			// in the array compares 3 items, and the tie result is -1.
			if(k < (l = l - arrIndex)) {
				l = -1;
			}
			else if(k != l) {
				k = l; l = 1;
			}
			else
				l = 0;

			fixed(Int64 *p1 = _items, p2 = array2) {
				if((k = LorviTro.Mem.Comp.Compare(p1 + startIndex, p2 + arrIndex, k)) == -1) return l;
				return (p1[startIndex + k] < p2[arrIndex + k]) ? -1 : 1;
			}
		}

		/// <summary>
		/// Compare against a Int64 array with a start index, an array start index and a count of items
		/// </summary>
		public unsafe int CompareTo(Int64[] array2, Int32 startIndex, Int32 arrIndex, Int32 count) {
			if(startIndex < 0 || arrIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);
			// A zero count compares nothing and always counts as equal, even before the index
			// checks below.
			if(count < 1) {
				if(count == 0)
					return 0;
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}

			Int32 l = array2.Length;
			if(arrIndex >= l) {
				if (startIndex >= _size)
					return 0;
				return 1;
			}
			if(startIndex >= _size)
				return -1;

			l = l - arrIndex;
			Int32 k = _size - startIndex;
			// Both remainders are clamped to count. The shorter side, if shorter than count,
			// decides the tie result. For example, count 10 with remainders 4 and 6 compares 4
			// items, and the tie result is -1.
			if(k < count) {
				if(l < count) {//setted count
					if(k < l) {
						count = k; l = -1;
					}
					else if(k != l) {
						count = l; l = 1;
					}
					else {
						count = k; l = 0;
					}
				}
				else {
					count = k; l = -1;
				}
			}
			else if(l < count) {
				count = l; l = 1;
			}
			else
				l = 0;

			fixed(Int64 *p1 = _items, p2 = array2) {
				if((k = LorviTro.Mem.Comp.Compare(p1 + startIndex, p2 + arrIndex, count)) == -1) return l;
				return (p1[startIndex + k] < p2[arrIndex + k]) ? -1 : 1;
			}
		}

		/// <summary>
		/// Compare against a Int64 pointer items with a start index and a count of items
		/// </summary>
		public unsafe int CompareTo(Int64* p2, Int32 startIndex, Int32 count) {
			if(startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
			if(count < 1) {
				if(count == 0)
					return 0;
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}

			if(startIndex >= _size)
				return -1;

			Int32 k = _size - startIndex;
			Int32 l;
			// The pointer side is assumed to hold count items. Only this collection's remainder
			// can shorten the comparison, and when it does, a tie counts as smaller.
			if(k < count) {
				count = k; l = -1;
			}
			else
				l = 0;

			fixed(Int64 *p1 = _items) {
				if((k = LorviTro.Mem.Comp.Compare(p1 + startIndex, p2, count)) == -1) return l;
				return (p1[startIndex + k] < p2[k]) ? -1 : 1;
			}
		}

		/// <summary>
		/// Determines whether a Int64 item is in the collection.
		///<para>Use 'last' for search from the end</para>
		/// </summary>
		public unsafe Boolean Contains(Int64 item, Boolean last) {
			if(_size == 0)
				return false;
			fixed(Int64 *l = _items) {
				if(!last)
					return LorviTro.Mem.Comp.Exist(l, _size, item);
				// last chooses a search from the end. Both searches give the same yes/no answer
				// and differ only in where the scan starts.
				return (LorviTro.Mem.Comp.LastIndexOf(l, _size, item) != -1);
			}
		}

		/// <summary>
		///Returns the number of repeatings of a Int64 item in the collection from the specified 'startIndex'
		/// </summary>
		public unsafe Int32 CountOf(Int64 item, Int32 startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// startIndex may equal the size, and that counts nothing.
			if(startIndex == _size)
				return 0;
			fixed(Int64 *l = _items)
				return LorviTro.Mem.Comp.Count(l + startIndex, _size - startIndex, item);
		}

		/// <summary>
		/// Returns the number of repeatings of a Int64 item in the collection from the specified 'startIndex' and ending at 'startIndex + count'
		/// </summary>
		public unsafe Int32 CountOf(Int64 item, Int32 startIndex, Int32 count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count == 0)
				return 0;
			fixed(Int64 *l = _items)
				return LorviTro.Mem.Comp.Count(l + startIndex, count, item);
		}

		/// <summary>
		/// Busca y devuelve las coincidencias de un array buscado en el mismo rango de la colección y a partir del índice indicado
		/// </summary>
		public unsafe Int32 CountOfAny(Int32 startIndex, Int64[] items) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			// An empty set of candidates, or an empty range, counts nothing.
			if(l == 0 || startIndex == _size)
				return 0;
			fixed(Int64 *l1 = _items, l2 = items)
				return LorviTro.Mem.Comp.CountAny(l1 + startIndex, _size - startIndex, l2, l, false);
		}

		/// <summary>
		/// Busca y devuelve las coincidencias de un array buscado en el rango y a partir del índice indicados
		/// </summary>
		public unsafe Int32 CountOfAny(Int32 startIndex, Int32 count, Int64[] items) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || count == 0)
				return 0;
			fixed(Int64 *l1 = _items, l2 = items)
				return LorviTro.Mem.Comp.CountAny(l1 + startIndex, count, l2, l, false);
		}

		/// <summary>
		/// Busca y devuelve las coincidencias de un puntero de array buscado en el mismo rango de la colección y a partir del índice indicado
		/// </summary>
		public unsafe Int32 CountOfAny(Int32 startIndex, Int64* pf, Int32 lf) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || startIndex == _size)
				return 0;
			fixed(Int64 *l = _items)
				return LorviTro.Mem.Comp.CountAny(l + startIndex, _size - startIndex, pf, lf, false);
		}

		/// <summary>
		/// Busca y devuelve las coincidencias de un puntero de array buscado en el rango y a partir del índice indicados
		/// </summary>
		public unsafe Int32 CountOfAny(Int32 startIndex, Int32 count, Int64* pf, Int32 lf) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || count == 0)
				return 0;
			fixed(Int64 *l = _items)
				return LorviTro.Mem.Comp.CountAny(l + startIndex, count, pf, lf, false);
		}

		/// <summary>
		/// Compara bit a bit la colección con otra colección en el espacio de ambas y determina si son iguales
		/// </summary>
		public unsafe Boolean Equals(Longs col2) {
			if(Object.ReferenceEquals(this, col2))
				return true;
			if(col2 == null || _size != col2._size)
				return false;
			// With fewer than two items the first item is compared directly, without pinning.
			if(_size < 2)
				return _size == 0 || _items[0] == col2._items[0];
			fixed(Int64 *l1 = _items, l2 = col2._items)
				return LorviTro.Mem.Comp.Equal(l1, l2, _size);
		}

		/// <summary>
		/// Compara bit a bit la colección con un array y determina si son iguales
		/// </summary>
		public unsafe Boolean Equals(Int64[] array2) {
			Int32 l = array2.Length;
			// This is a prefix test. It is true when the array matches the first items of the
			// collection, even if the collection is longer, and an empty array always matches.
			if(l < 2)
				return l == 0 || (_size != 0 && array2[0] == _items[0]);
			if(l > _size)
				return false;
			fixed(Int64 *l1 = _items, l2 = array2)
				return LorviTro.Mem.Comp.Equal(l1, l2, l);
		}

		/// <summary>
		/// Compara bit a bit la colección con un array desde un índice y determina si son iguales
		/// </summary>
		public unsafe Boolean Equals(Int64[] array2, Int32 startIndex) {
			if(startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);

			Int32 l = array2.Length;
			if(l < 2)
				return l == 0 || (_size > startIndex && array2[0] == _items[startIndex]);
			if(startIndex + l > _size)
				return false;
			fixed(Int64 *l1 = _items, l2 = array2)
				return LorviTro.Mem.Comp.Equal(l1 + startIndex, l2, l);
		}

		/// <summary>
		/// Compara bit a bit la colección con un puntero de array y determina si son iguales
		/// </summary>
		public unsafe Boolean Equals(Int64* p2, Int32 count) {
			// Like the array form, this tests whether the first count items equal the pointer
			// data. A count of zero is always true.
			if(count < 2) {
				if(count == 1)
					return _size != 0 && _items[0] == *p2;
				if(count == 0)
					return true;
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			if(count > _size)
				return false;
			fixed(Int64 *l1 = _items)
				return LorviTro.Mem.Comp.Equal(l1, p2, count);
		}

		/// <summary>
		/// Compara bit a bit la colección con un puntero de array desde un índice y determina si son iguales
		/// </summary>
		public unsafe Boolean Equals(Int64* p2, Int32 startIndex, Int32 count) {
			if(startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
			if(count < 2) {
				if(count == 1)
					return _size > startIndex && _items[startIndex] == *p2;
				if(count == 0)
					return true;
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			if(startIndex + count > _size)
				return false;
			fixed(Int64 *l1 = _items)
				return LorviTro.Mem.Comp.Equal(l1 + startIndex, p2, count);
		}

		/// <summary>
		/// Searches for the first occurrence of a Int64 item from a specified index of the collection and returns the first apparition index of a specified item within a range of 'startIndex' to size
		/// </summary>
		public unsafe Int32 IndexOf(Int64 item, Int32 startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex == _size)
				return -1;
			Int32 l;
			fixed(Int64 *l1 = _items)
				l = LorviTro.Mem.Comp.IndexOf(l1 + startIndex, _size - startIndex, item);
			if(l == -1)
				return -1;
			// The search runs on a sub-range, so its offset is added back to give an index into
			// the whole collection.
			return l + startIndex;
		}

		/// <summary>
		/// Searches for the first occurrence of a Int64 item from a specified index of the collection and returns the first apparition index of a specified item within a range of 'startIndex' and 'count'
		/// </summary>
		public unsafe Int32 IndexOf(Int64 item, Int32 startIndex, Int32 count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count == 0)
				return -1;
			Int32 l;
			fixed(Int64 *l1 = _items)
				l = LorviTro.Mem.Comp.IndexOf(l1 + startIndex, count, item);
			if(l == -1)
				return -1;
			return l + startIndex;
		}

		/// <summary>
		/// Searches for the first occurrence of any of the Int64 items of the array from a specific index of the collection and returns the first apparition index of a'ny of the specified items within a range of 'startIndex' and the collection's size
		/// </summary>
		public unsafe Int32 IndexOfAny(Int32 startIndex, Int64[] items) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || startIndex == _size)
				return -1;
			Int32 l1;
			fixed(Int64 *l2 = _items, lItems = items)
				l1 = LorviTro.Mem.Comp.IndexOfAny(l2 + startIndex, _size - startIndex, lItems, l, false);
			if(l1 == -1)
				return -1;
			return l1 + startIndex;
		}

		/// <summary>
		/// Searches for the first occurrence of any of the Int64 items of the array from a specific index of the collection and returns the first apparition index of a'ny of the specified items within a range of 'startIndex' and 'count'
		/// </summary>
		public unsafe Int32 IndexOfAny(Int32 startIndex, Int32 count, Int64[] items) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || count == 0)
				return -1;
			Int32 l1;
			fixed(Int64 *l2 = _items, lItems = items)
				l1 = LorviTro.Mem.Comp.IndexOfAny(l2 + startIndex, count, lItems, l, false);
			if(l1 == -1)
				return -1;
			return l1 + startIndex;
		}

		/// <summary>
		/// Searches for the first occurrence of any of the Int64 items of the pointer of array from a specific index of the collection and returns the first apparition index of a'ny of the specified items within a range of 'startIndex' and the collection's size
		/// </summary>
		public unsafe Int32 IndexOfAny(Int32 startIndex, Int64 *pf, Int32 lf) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || startIndex == _size)
				return -1;
			Int32 l;
			fixed(Int64 *l1 = _items)
				l = LorviTro.Mem.Comp.IndexOfAny(l1 + startIndex, _size - startIndex, pf, lf, false);
			if(l == -1)
				return -1;
			return l + startIndex;
		}

		/// <summary>
		/// Searches for the first occurrence of any of the Int64 items of the pointer of array from a specific index of the collection and returns the first apparition index of a'ny of the specified items within a range of 'startIndex' and 'count'
		/// </summary>
		public unsafe Int32 IndexOfAny(Int32 startIndex, Int32 count, Int64 *pf, Int32 lf) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || count == 0)
				return -1;
			Int32 l;
			fixed(Int64 *l1 = _items)
				l = LorviTro.Mem.Comp.IndexOfAny(l1 + startIndex, count, pf, lf, false);
			if(l == -1)
				return -1;
			return l + startIndex;
		}

		/// <summary>
		///Return the index of the last occurrence of a specific item in the collection within the range of elements of a 'startIndex' to the collection's size
		/// </summary>
		public unsafe Int32 LastIndexOf(Int64 item, Int32 startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex == _size)
				return -1;
			Int32 l;
			fixed(Int64 *l1 = _items)
				l = LorviTro.Mem.Comp.LastIndexOf(l1 + startIndex, _size - startIndex, item);
			if(l == -1)
				return -1;
			return l + startIndex;
		}

		/// <summary>
		///Return the index of the last occurrence of a specific item in the collection within the range of elements of a 'startIndex' to 'startIndex' + 'count'
		/// </summary>
		public unsafe Int32 LastIndexOf(Int64 item, Int32 startIndex, Int32 count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count == 0)
				return -1;
			Int32 l;
			fixed(Int64 *l1 = _items)
				l = LorviTro.Mem.Comp.LastIndexOf(l1 + startIndex, count, item);
			if(l == -1)
				return -1;
			return l + startIndex;
		}

		/// <summary>
		///Searches for the last occurrence of any of the Int64 items of the array from a specific index of the collection and returns the last apparition index of a'ny of the specified items within a range of 'startIndex' to the collection's size
		/// </summary>
		public unsafe Int32 LastIndexOfAny(Int32 startIndex, Int64[] items) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || startIndex == _size)
				return -1;
			Int32 l1;
			fixed(Int64 *l2 = _items, lItems = items)
				l1 = LorviTro.Mem.Comp.LastIndexOfAny(l2 + startIndex, _size - startIndex, lItems, l, false);
			if(l1 == -1)
				return -1;
			return l1 + startIndex;
		}

		/// <summary>
		///Searches for the last occurrence of any of the Int64 items of the array from a specific index of the collection and returns the last apparition index of a'ny of the specified items within a range of 'startIndex' to 'startIndex' + 'count'
		/// </summary>
		public unsafe Int32 LastIndexOfAny(Int32 startIndex, Int32 count, Int64[] items) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || count == 0)
				return -1;
			Int32 l1;
			fixed(Int64 *l2 = _items, lItems = items)
				l1 = LorviTro.Mem.Comp.LastIndexOfAny(l2 + startIndex, count, lItems, l, false);
			if(l1 == -1)
				return -1;
			return l1 + startIndex;
		}

		/// <summary>
		///Searches for the last occurrence of any of the Int64 items of the pointer of array from a specific index of the collection and returns the last apparition index of a'ny of the specified items within a range of 'startIndex' to the collection's size
		/// </summary>
		public unsafe Int32 LastIndexOfAny(Int32 startIndex, Int64* pf, Int32 lf) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || startIndex == _size)
				return -1;
			Int32 l;
			fixed(Int64 *l1 = _items)
				l = LorviTro.Mem.Comp.LastIndexOfAny(l1 + startIndex, _size - startIndex, pf, lf, false);
			if(l == -1)
				return -1;
			return l + startIndex;
		}

		/// <summary>
		///Searches for the last occurrence of any of the Int64 items of the pointer of array from a specific index of the collection and returns the last apparition index of a'ny of the specified items within a range of 'startIndex' to 'startIndex' + 'count'
		/// </summary>
		public unsafe Int32 LastIndexOfAny(Int32 startIndex, Int32 count, Int64 *pf, Int32 lf) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || count == 0)
				return -1;
			Int32 l;
			fixed(Int64 *l1 = _items)
				l = LorviTro.Mem.Comp.LastIndexOfAny(l1 + startIndex, count, pf, lf, false);
			if(l == -1)
				return -1;
			return l + startIndex;
		}
	
	/////////////////
	#region Replace/Remove
		/// <summary>
		/// Remove all elements that match
		/// </summary>
		public unsafe Int32 RemoveAll(Int64 item) {
			if(_size == 0) return 0;
			fixed(Int64 *items = _items) {
				// Remove compacts the whole collection in place and writes the new length straight
				// into _size through the out parameter. The returned count is the number of items
				// removed.
				Int32 result = LorviTro.Mem.Comp.Remove(false, items, items, _size, out _size, item, false);
				return result;
			}
		}

		/// <summary>
		/// Remove all elements that match from 'startIndex' to end of collection size
		/// </summary>
		public unsafe Int32 RemoveAll(Int64 item, Int32 startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex == _size) return 0;
			fixed(Int64 *items = _items) {
				Int64 *p1 = items + startIndex;
				Int32 resultLength;
				// The window runs to the end of the collection, so nothing follows it. Subtracting
				// the removed count from _size is enough, and resultLength is not needed.
				Int32 result = LorviTro.Mem.Comp.Remove(false, p1, p1, _size - startIndex, out resultLength, item, false);
				// Every removed item lies in the window that reaches the end, so the size drops by
				// exactly the removed count.
				_size -= result;
				return result;
			}
		}

		/// <summary>
		/// Remove all elements that match from 'startIndex' to a 'count' of items
		/// </summary>
		public unsafe Int32 RemoveAll(Int64 item, Int32 startIndex, Int32 count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count == 0) return 0;
			fixed(Int64 *items = _items) {
				Int64* p1 = items + startIndex;
				Int32 resultLength;
				Int32 result = LorviTro.Mem.Comp.Remove(false, p1, p1, count, out resultLength, item, false);
				// Inside a bounded window the survivors are packed at the front of the window. The
				// items after the window then have to slide down to close the gap. Skipping this
				// when nothing matched avoids a pointless copy.
				if(result != 0) {
					// The tail starts at startIndex + count and lands right after the resultLength
					// kept items. For example, with size 10, window 2..6 and 2 removals, the 4
					// tail items move from index 6 to index 4.
					LorviTro.Mem.General.Copy(p1 + count, p1 + resultLength, _size - (startIndex + count));
					_size -= result;//cleared up here
				}
				return result;
			}
		}
	#endregion


	#region Replace/Remove Any
		/// <summary>
		/// Remove all elements of this collection matching any of the item in the Int64 array param
		/// </summary>
		public unsafe Int32 RemoveAllAny(Int64[] items) {
			Int32 l = items.Length;
			if(l == 0 || _size == 0) return 0;
			fixed(Int64 *l1 = _items, p2 = items) {
				// Same in-place compaction as RemoveAll. The new length goes directly into _size.
				Int32 result = LorviTro.Mem.Comp.RemoveAny(false, l1, l1, _size, out _size, p2, l, false, false);
				return result;
			}
		}

		/// <summary>
		/// Remove all elements from 'startIndex' of this collection matching any of the item in the Int64 array param
		/// </summary>
		public unsafe Int32 RemoveAllAny(Int32 startIndex, Int64[] items) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || startIndex == _size) return 0;
			fixed(Int64 *l1 = _items, p2 = items) {
				Int64* p1 = l1 + startIndex;
				Int32 lengthResult;
				Int32 result = LorviTro.Mem.Comp.RemoveAny(false, p1, p1, _size - startIndex, out lengthResult, p2, l, false, false);
				_size -= result;
				return result;
			}
		}

		/// <summary>
		/// Remove all elements from 'startIndex', to the end of this collection matching any of the item in the Int64 array param
		/// </summary>
		public unsafe Int32 RemoveAllAny(Int32 startIndex, Int32 count, Int64[] items) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || count == 0) return 0;
			fixed(Int64 *items1 = _items, pItems = items) {
				Int64* p1 = items1 + startIndex;
				Int32 lengthResult;
				Int32 result = LorviTro.Mem.Comp.RemoveAny(false, p1, p1, count, out lengthResult, pItems, l, false, false);
				if(result != 0) {
					// Closes the gap left behind the window after the matching items were packed
					// out, as in the ranged RemoveAll.
					LorviTro.Mem.General.Copy(p1 + count, p1 + lengthResult, _size - (startIndex + count));
					_size -= result;//cleared up here
				}
				return result;
			}
		}

		/// <summary>
		/// Remove all elements this collection matching any of the item in the Int64 pointer param
		/// </summary>
		public unsafe Int32 RemoveAllAny(Int64* pf, Int32 lf) {
			if(lf < 1 || _size == 0) return 0;
			fixed(Int64 *l1 = _items) {
				Int32 result = LorviTro.Mem.Comp.RemoveAny(false, l1, l1, _size, out _size, pf, lf, false, false);
				return result;
			}
		}

		/// <summary>
		/// Remove all elements from 'startIndex', to the end of this collection matching any of the item in the Int64 pointer param
		/// </summary>
		public unsafe Int32 RemoveAllAny(Int32 startIndex, Int64* pf, Int32 lf) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || startIndex == _size) return 0;
			fixed(Int64 *l1 = _items) {
				Int64* p1 = l1 + startIndex;
				Int32 lengthResult;
				Int32 result = LorviTro.Mem.Comp.RemoveAny(false, p1, p1, _size - startIndex, out lengthResult, pf, lf, false, false);
				_size -= result;
				return result;
			}
		}

		/// <summary>
		/// Remove all elements from 'startIndex' to a 'count' of items of this collection matching any of the item in the Int64 pointer param
		/// </summary>
		public unsafe Int32 RemoveAllAny(Int32 startIndex, Int32 count, Int64* pf, Int32 lf) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || count == 0) return 0;
			fixed(Int64 *l1 = _items) {
				Int64* p1 = l1 + startIndex;
				Int32 lengthResult;
				Int32 result = LorviTro.Mem.Comp.RemoveAny(false, p1, p1, count, out lengthResult, pf, lf, false, false);
				if(result != 0) {
					LorviTro.Mem.General.Copy(p1 + count, p1 + lengthResult, _size - (startIndex + count));
					_size -= result;//cleared up here
				}
				return result;
			}
		}

		/// <summary>
		/// Remove the last element that match of this collection
		/// </summary>
		public unsafe Int32 RemoveLastOf(Int64 item) {
			if(_size == 0) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOf(l, _size, item);
				// The index found covers the whole collection, so it is removed directly. The
				// index is returned, or -1 when there was no match.
				if(result != -1) RemoveAt(result);
				return result;
			}
		}

		/// <summary>
		///  Remove the last element that match of this collection searching in the number of items given by 'startIndex'
		/// </summary>
		public unsafe Int32 RemoveLastOf(Int64 item, Int32 startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex == _size) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOf(l + startIndex, _size - startIndex, item);
				// The relative index is made absolute before removal, and the absolute index is
				// what gets returned.
				if(result != -1) RemoveAt(result += startIndex);
				return result;
			}
		}

		/// <summary>
		/// Remove the last element that match of this collection searching in the range given by 'startIndex' to a 'count' items
		/// </summary>
		public unsafe Int32 RemoveLastOf(Int64 item, Int32 startIndex, Int32 count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count == 0) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOf(l + startIndex, count, item);
				if(result != -1) RemoveAt(result += startIndex);
				return result;
			}
		}

		/// <summary>
		/// Remove the lastest item that matches of this collection any of the item in the Int64 array param
		/// </summary>
		public unsafe Int32 RemoveLastOfAny(Int64[] items) {
			Int32 l = items.Length;
			if(l == 0 || _size == 0) return -1;
			fixed(Int64 *l1 = _items, l2 = items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOfAny(l1, _size, l2, l, false);
				if(result != -1) RemoveAt(result);
				return result;
			}
		}

		/// <summary>
		/// Remove the lastest item that matches of this collection searching from the 'startIndex' any of the item in the Int64 array param
		/// </summary>
		public unsafe Int32 RemoveLastOfAny(Int32 startIndex, Int64[] items) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || startIndex == _size) return -1;
			fixed(Int64 *l1 = _items, p2 = items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOfAny(l1 + startIndex, _size - startIndex, p2, l, false);
				if(result != -1) RemoveAt(result += startIndex);
				return result;
			}
		}

		/// <summary>
		/// Remove the lastest item that matches of this collection searching from the 'startIndex' to a 'count' of items and any of the item in the Int64 array param
		/// </summary>
		public unsafe Int32 RemoveLastOfAny(Int32 startIndex, Int32 count, Int64[] items) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || count == 0) return -1;
			fixed(Int64 *l1 = _items, pitems = items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOfAny(l1 + startIndex, count, pitems, l, false);
				if(result != -1) RemoveAt(result += startIndex);
				return result;
			}
		}

		/// <summary>
		/// Remove the lastest item that matches of this collection any of the item in the Int64 pointer param
		/// </summary>
		public unsafe Int32 RemoveLastOfAny(Int64* pf, Int32 lf) {
			if(lf < 1 || _size == 0) return -1;
			fixed(Int64 *l1 = _items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOfAny(l1, _size, pf, lf, false);
				if(result != -1) RemoveAt(result);
				return result;
			}
		}

		/// <summary>
		/// Remove the lastest item that matches of this collection searching from the 'startIndex' any of the item in the Int64 pointer param
		/// </summary>
		public unsafe Int32 RemoveLastOfAny(Int32 startIndex, Int64* pf, Int32 lf) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || startIndex == _size) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOfAny(l + startIndex, _size - startIndex, pf, lf, false);
				if(result != -1) RemoveAt(result += startIndex);
				return result;
			}
		}

		/// <summary>
		/// Remove the lastest item that matches of this collection searching from the 'startIndex' to a 'count' of items and any of the item in the Int64 pointer param
		/// </summary>
		public unsafe Int32 RemoveLastOfAny(Int32 startIndex, Int32 count, Int64* pf, Int32 lf) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || count == 0) return -1;
			fixed(Int64 *l1 = _items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOfAny(l1 + startIndex, count, pf, lf, false);
				if(result != -1) RemoveAt(result += startIndex);
				return result;
			}
		}

		/// <summary>
		/// Remove the first element that match of this collection
		/// </summary>
		public unsafe Int32 RemoveOf(Int64 item) {
			if(_size == 0) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.IndexOf(l, _size, item);
				if(result != -1) RemoveAt(result);
				return result;
			}
		}

		/// <summary>
		///  Remove the first element that match of this collection searching in the number of items given by 'startIndex'
		/// </summary>
		public unsafe Int32 RemoveOf(Int64 item, Int32 startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex == _size) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.IndexOf(l + startIndex, _size - startIndex, item);
				if(result != -1) RemoveAt(result += startIndex);
				return result;
			}
		}

		/// <summary>
		/// Remove the first element that match of this collection searching in the range given by 'startIndex' to a 'count' items
		/// </summary>
		public unsafe Int32 RemoveOf(Int64 item, Int32 startIndex, Int32 count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count == 0) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.IndexOf(l + startIndex, count, item);
				if(result != -1) RemoveAt(result += startIndex);
				return result;
			}
		}

		/// <summary>
		/// Remove the first item that matches of this collection any of the item in the Int64 array param
		/// </summary>
		public unsafe Int32 RemoveOfAny(Int64[] items) {
			Int32 l = items.Length;
			if(l == 0 || _size == 0) return -1;
			fixed(Int64 *l1 = _items, pitems = items) {
				Int32 result = LorviTro.Mem.Comp.IndexOfAny(l1, _size, pitems, l, false);
				if(result != -1) RemoveAt(result);
				return result;
			}
		}

		/// <summary>
		/// Remove the first item that matches of this collection searching from the 'startIndex' any of the item in the Int64 array param
		/// </summary>
		public unsafe Int32 RemoveOfAny(Int32 startIndex, Int64[] items) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || startIndex == _size) return -1;
			fixed(Int64 *l1 = _items, p2 = items) {
				Int32 result = LorviTro.Mem.Comp.IndexOfAny(l1 + startIndex, _size - startIndex, p2, l, false);
				if(result != -1) RemoveAt(result += startIndex);
				return result;
			}
		}

		/// <summary>
		/// Remove the first item that matches of this collection searching from the 'startIndex' to a 'count' of items and any of the item in the Int64 array param
		/// </summary>
		public unsafe Int32 RemoveOfAny(Int32 startIndex, Int32 count, Int64[] items) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || count == 0) return -1;
			fixed(Int64 *l1 = _items, pitems = items) {
				Int32 result = LorviTro.Mem.Comp.IndexOfAny(l1 + startIndex, count, pitems, l, false);
				if(result != -1) RemoveAt(result += startIndex);
				return result;
			}
		}

		/// <summary>
		/// Remove the first item that matches of this collection any of the item in the Int64 pointer param
		/// </summary>
		public unsafe Int32 RemoveOfAny(Int64* pf, Int32 lf) {
			if(lf < 1 || _size == 0) return -1;
			fixed(Int64 *l1 = _items) {
				Int32 result = LorviTro.Mem.Comp.IndexOfAny(l1, _size, pf, lf, false);
				if(result != -1) RemoveAt(result);
				return result;
			}
		}

		/// <summary>
		/// Remove the first item that matches of this collection searching from the 'startIndex' any of the item in the Int64 pointer param
		/// </summary>
		public unsafe Int32 RemoveOfAny(Int32 startIndex, Int64* pf, Int32 lf) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || startIndex == _size) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.IndexOfAny(l + startIndex, _size - startIndex, pf, lf, false);
				if(result != -1) RemoveAt(result += startIndex);
				return result;
			}
		}

		/// <summary>
		/// Remove the first item that matches of this collection searching from the 'startIndex' to a 'count' of items and any of the item in the Int64 pointer param
		/// </summary>
		public unsafe Int32 RemoveOfAny(Int32 startIndex, Int32 count, Int64* pf, Int32 lf) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || count == 0) return -1;
			fixed(Int64 *l1 = _items) {
				Int32 result = LorviTro.Mem.Comp.IndexOfAny(l1 + startIndex, count, pf, lf, false);
				if(result != -1) RemoveAt(result += startIndex);
				return result;
			}
		}
	#endregion


	#region Replace/Remove
		/// <summary>
		/// Replace all elements  that match to a new element and Return the number of items affected
		/// </summary>
		public unsafe Int32 ReplaceAll(Int64 item, Int64 rep) {
			if(_size == 0) return 0;
			fixed(Int64 *l = _items) {
				// Replace reports how many items matched and were overwritten. The size does not
				// change.
				Int32 result = LorviTro.Mem.Comp.Replace(l, _size, item, rep);
				return result;
			}
		}

		/// <summary>
		/// Replace all elements  in all this collection that match to a new element starting from 'startIndex' to the end of the collection's size and Return the number of items affected
		/// </summary>
		public unsafe Int32 ReplaceAll(Int64 item, Int64 rep, Int32 startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex == _size) return 0;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.Replace(l + startIndex, _size - startIndex, item, rep);
				return result;
			}
		}

		/// <summary>
		/// Replace all elements  starting from 'startIndex' index with remove of 'count' items with a new element to replace and Return the number of items affected
		/// </summary>
		public unsafe Int32 ReplaceAll(Int64 item, Int64 rep, Int32 startIndex, Int32 count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count == 0) return 0;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.Replace(l + startIndex, count, item, rep);
				return result;
			}
		}
	#endregion


	#region Replace One
		/// <summary>
		/// Replace all elements from all collection that match to a new element and Return the number of items affected with any of the items of the array
		/// </summary>
		public unsafe Int32 ReplaceAllAny(Int64 rep, Int64[] items) {
			Int32 l = items.Length;
			if(l == 0 || _size == 0) return 0;
			fixed(Int64 *l1 = _items, pItems = items) {
				Int32 result = LorviTro.Mem.Comp.ReplaceAny(l1, _size, pItems, l, rep, false);
				return result;
			}
		}

		/// <summary>
		/// Replace all elements from 'startIndex' of all collection that match to a new element and Return the number of items affected with any of the items of the array
		/// </summary>
		public unsafe Int32 ReplaceAllAny(Int32 startIndex, Int64 rep, Int64[] items) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || startIndex == _size) return 0;
			fixed(Int64 *l1 = _items, pItems = items) {
				Int32 result = LorviTro.Mem.Comp.ReplaceAny(l1 + startIndex, _size - startIndex, pItems, l, rep, false);
				return result;
			}
		}

		/// <summary>
		/// Replace all elements from 'startIndex' to the currect collection's size that match to a new element and Return the number of items affected with any of the items of the array
		/// </summary>
		public unsafe Int32 ReplaceAllAny(Int32 startIndex, Int32 count, Int64 rep, Int64[] items) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || count == 0) return 0;
			fixed(Int64 *l1 = _items, p2 = items) {
				Int32 result = LorviTro.Mem.Comp.ReplaceAny(l1 + startIndex, count, p2, l, rep, false);
				return result;
			}
		}

		/// <summary>
		/// Replace all elements of all collection that match to a new element and Return the number of items affected with any of the items of the pointer array
		/// </summary>
		public unsafe Int32 ReplaceAllAny(Int64 rep, Int64* pf, Int32 lf) {
			if(lf < 1 || _size == 0) return 0;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.ReplaceAny(l, _size, pf, lf, rep, false);
				return result;
			}
		}

		/// <summary>
		/// Replace all elements from 'startIndex' of all collection that match to a new element and Return the number of items affected with any of the items of the pointer array
		/// </summary>
		public unsafe Int32 ReplaceAllAny(Int32 startIndex, Int64 rep, Int64* pf, Int32 lf) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || startIndex == _size) return 0;
			fixed(Int64 *l1 = _items) {
				Int32 result = LorviTro.Mem.Comp.ReplaceAny(l1 + startIndex, _size - startIndex, pf, lf, rep, false);
				return result;
			}
		}

		/// <summary>
		/// Replace all elements from 'startIndex' to 'startIndex' + 'count' of all collection that match to a new element and Return the number of items affected with any of the items of the pointer array
		/// </summary>
		public unsafe Int32 ReplaceAllAny(Int32 startIndex, Int32 count, Int64 rep, Int64* pf, Int32 lf) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || count == 0) return 0;
			fixed(Int64 *l1 = _items) {
				Int32 result = LorviTro.Mem.Comp.ReplaceAny(l1 + startIndex, count, pf, lf, rep, false);
				return result;
			}
		}
	#endregion

	///////////////////
	#region Replace/Remove Last
		/// <summary>
		/// Replaces the lastest instance of a particular item with another in the collection
		/// </summary>
		public unsafe Int32 ReplaceLastOf(Int64 item, Int64 rep) {
			if(_size == 0) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOf(l, _size, item);
				// The first match from the end is overwritten in place. The returned index, or -1,
				// tells the caller whether anything changed.
				if(result != -1) l[result] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the lastest instance of a particular item with another in the collection starting from 'startIndex' from the start of the collection
		/// </summary>
		public unsafe Int32 ReplaceLastOf(Int64 item, Int64 rep, Int32 startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex == _size) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOf(l + startIndex, _size - startIndex, item);
				if(result != -1) l[result += startIndex] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the lastest instance of a particular item with another in the collection starting from 'startIndex' to a 'count' of items
		/// </summary>
		public unsafe Int32 ReplaceLastOf(Int64 item, Int64 rep, Int32 startIndex, Int32 count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count == 0) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOf(l + startIndex, count, item);
				if(result != -1) l[result += startIndex] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the lastest instance of whatever Int64 item apparition in the Int64 items part of any item of the Int64 item apparition of this collection
		/// </summary>
		public unsafe Int32 ReplaceLastOfAny(Int64 rep, Int64[] items) {
			Int32 l = items.Length;
			if(l == 0 || _size == 0) return -1;
			fixed(Int64 *l1 = _items, pItems = items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOfAny(l1, _size, pItems, l, false);
				if(result != -1) l1[result] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the lastest instance, starting at 'startIndex', of whatever Int64 item apparition in the Int64 items param  of any item of the Int64 item apparition in this collection
		/// </summary>
		public unsafe Int32 ReplaceLastOfAny(Int32 startIndex, Int64 rep, Int64[] items) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || startIndex == _size) return -1;
			fixed(Int64 *l1 = _items, p2 = items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOfAny(l1 + startIndex, _size - startIndex, p2, l, false);
				if(result != -1) l1[result += startIndex] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the lastest instance, starting at 'startIndex' and ending at 'startIndex' + 'count', of whatever Int64 item apparition in the Int64 items part of any item of the Int64 item apparition of this collection
		/// </summary>
		public unsafe Int32 ReplaceLastOfAny(Int32 startIndex, Int32 count, Int64 rep, Int64[] items) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || count == 0) return -1;
			fixed(Int64 *l1 = _items, pitems = items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOfAny(l1 + startIndex, count, pitems, l, false);
				if(result != -1) l1[result += startIndex] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the lastest instance of whatever Int64 item apparition in the Int64 items part of any item of the Int64 item apparition of this collection
		/// </summary>
		public unsafe Int32 ReplaceLastOfAny(Int64 rep, Int64* pf, Int32 lf) {
			if(lf < 1 || _size == 0) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOfAny(l, _size, pf, lf, false);
				if(result != -1) l[result] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the lastest instance, starting at 'startIndex', of whatever Int64 item apparition in the Int64 items part of any item of the Int64 item apparition of this collection
		/// </summary>
		public unsafe Int32 ReplaceLastOfAny(Int32 startIndex, Int64 rep, Int64* pf, Int32 lf) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || startIndex == _size) return -1;
			fixed(Int64 *l1 = _items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOfAny(l1 + startIndex, _size - startIndex, pf, lf, false);
				if(result != -1) l1[result += startIndex] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the lastest instance, starting at 'startIndex' and ending at 'startIndex' + 'count', of whatever Int64 item apparition in the Int64 items part of any item of the Int64 item apparition of this collection
		/// </summary>
		public unsafe Int32 ReplaceLastOfAny(Int32 startIndex, Int32 count, Int64 rep, Int64* pf, Int32 lf) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || count == 0) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.LastIndexOfAny(l + startIndex, count, pf, lf, false);
				if(result != -1) l[result += startIndex] = rep;
				return result;
			}
		}
	#endregion

	///////////////////
	#region Replace/Remove One
		/// <summary>
		/// Replaces the instance of a particular item with another in the collection
		/// </summary>
		public unsafe Int32 ReplaceOf(Int64 item, Int64 rep) {
			if(_size == 0) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.IndexOf(l, _size, item);
				if(result != -1) l[result] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the instance of a particular item with another in the collection starting from 'startIndex' from the start of the collection
		/// </summary>
		public unsafe Int32 ReplaceOf(Int64 item, Int64 rep, Int32 startIndex) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex == _size) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.IndexOf(l + startIndex, _size - startIndex, item);
				if(result != -1) l[result += startIndex] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the instance of a particular item with another in the collection starting from 'startIndex' and ending at 'startIndex' + 'count'
		/// </summary>
		public unsafe Int32 ReplaceOf(Int64 item, Int64 rep, Int32 startIndex, Int32 count) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count == 0) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.IndexOf(l + startIndex, count, item);
				if(result != -1) l[result += startIndex] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the instance of whatever Int64 item in the Int64 items of any item in the Int64 item apparition of this collection
		/// </summary>
		public unsafe Int32 ReplaceOfAny(Int64 rep, Int64[] items) {
			Int32 l = items.Length;
			if(l == 0 || _size == 0) return -1;
			fixed(Int64 *l1 = _items, pitems = items) {
				Int32 result = LorviTro.Mem.Comp.IndexOfAny(l1, _size, pitems, l, false);
				if(result != -1) l1[result] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the instance, starting at 'startIndex', of whatever Int64 item in the Int64 items param of any item of the Int64 item apparition in this collection
		/// </summary>
		public unsafe Int32 ReplaceOfAny(Int32 startIndex, Int64 rep, Int64[] items) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || startIndex == _size) return -1;
			fixed(Int64 *l1 = _items, p2 = items) {
				Int32 result = LorviTro.Mem.Comp.IndexOfAny(l1 + startIndex, _size - startIndex, p2, l, false);
				if(result != -1) l1[result += startIndex] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the instance, starting at 'startIndex' and ending at 'startIndex' + 'count', of whatever Int64 item in the Int64 items param of any item of the Int64 item apparition in this collection
		/// </summary>
		public unsafe Int32 ReplaceOfAny(Int32 startIndex, Int32 count, Int64 rep, Int64[] items) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Int32 l = items.Length;
			if(l == 0 || count == 0) return -1;
			fixed(Int64 *l1 = _items, pitems = items) {
				Int32 result = LorviTro.Mem.Comp.IndexOfAny(l1 + startIndex, count, pitems, l, false);
				if(result != -1) l1[result += startIndex] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the instance of whatever Int64 item in the Int64 items param of any item of the Int64 item apparition in this collection
		/// </summary>
		public unsafe Int32 ReplaceOfAny(Int64 rep, Int64* pf, Int32 lf) {
			if(lf < 1 || _size == 0) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.IndexOfAny(l, _size, pf, lf, false);
				if(result != -1) l[result] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the instance, starting at 'startIndex', of whatever Int64 item in the Int64 items param of any item of the Int64 item apparition in this collection
		/// </summary>
		public unsafe Int32 ReplaceOfAny(Int32 startIndex, Int64 rep, Int64* pf, Int32 lf) {
			if(startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || startIndex == _size) return -1;
			fixed(Int64 *l1 = _items) {
				Int32 result = LorviTro.Mem.Comp.IndexOfAny(l1 + startIndex, _size - startIndex, pf, lf, false);
				if(result != -1) l1[result += startIndex] = rep;
				return result;
			}
		}

		/// <summary>
		/// Replaces the instance, starting at 'startIndex' and ending at 'startIndex' + 'count', of whatever Int64 item in the Int64 items param of any item of the Int64 item apparition in this collection
		/// </summary>
		public unsafe Int32 ReplaceOfAny(Int32 startIndex, Int32 count, Int64 rep, Int64* pf, Int32 lf) {
			if(startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || count == 0) return -1;
			fixed(Int64 *l = _items) {
				Int32 result = LorviTro.Mem.Comp.IndexOfAny(l + startIndex, count, pf, lf, false);
				if(result != -1) l[result += startIndex] = rep;
				return result;
			}
		}
	#endregion
	#endregion Replace/Remove


		/// <summary>
		/// Compares the items of a array start from the end to same with the seted array
		/// </summary>
		public unsafe Boolean EndsWith(Int64[] array2) {
			Int32 l = array2.Length;
			// An empty suffix always matches. A single item is compared with the last item.
			if(l < 2) return l == 0 || (_size != 0 && array2[0] == _items[_size - 1]);
			if(l > _size) return false;
			fixed(Int64 *l1 = _items, p2 = array2) return LorviTro.Mem.Comp.Equal(l1 + (_size - l), p2, l);
		}

		/// <summary>
		/// Compares the items of a pointer array start from the end to same with the seted array
		/// </summary>
		public unsafe Boolean EndsWith(Int64* p2, Int32 count) {
			if(count < 2) {
				if(count == 1) return _size != 0 && _items[_size - 1] == *p2;
				if(count == 0) return true;
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			if(count > _size) return false;
			fixed(Int64 *l1 = _items) return LorviTro.Mem.Comp.Equal(l1 + (_size - count), p2, count);
		}

		/// <summary>
		/// Compares the first items of two arrays with seted and defined array
		/// </summary>
		public Boolean StartsWith(Int64[] array2)
		{
			// StartsWith is the prefix form of Equals and shares its rules.
			return Equals(array2);
		}

		/// <summary>
		/// Compares the first items of a pointer array with seted and defined array
		/// </summary>
		public unsafe Boolean StartsWith(Int64 * p2, Int32 count)
		{
			return Equals(p2, count);
		}
	#endregion Compare

		/// <summary>
		/// Appends read items from a Stream until the indicated 'maxCount' to the end of collection.
		/// Less or zero items can be readed in function of end of streamin. If want to close the readed Stream pass the 'close' indicator true.
		/// It manages if is necessary the capacity.
		/// </summary>
		public unsafe Int32 Append(Stream stream, Int32 maxCount, Boolean close) {
			// CalcStreamReadItems may lower maxCount, through the ref, to the number of whole
			// items the stream can still supply.
			LorviTro.Uti.Serializer.CalcStreamReadItems(stream, ref maxCount, sizeof(Int64));
			if(maxCount != 0) {
				// Capacity is ensured for the full request before reading. If the stream delivers
				// fewer items, only the number actually read is added to _size.
				EnsureAppend(maxCount);
				fixed(Int64* l = _items)
					maxCount = LorviTro.Uti.Serializer.StreamReadItems(stream, close, (void*)(l + _size), maxCount, sizeof(Int64), null,0);
				_size += maxCount;
			}
			else if(close)
				stream.Close();
			return maxCount;
		}

		/// <summary>
		/// Replace a range of items starting from 'startIndex' with a new reading stream items until the indicated 'maxLR' and expand with a new items.
		/// If want to close the readed Stream pass the 'close' indicator true.
		/// Manages if is necessary the real length and capacity of the collection.
		/// </summary>
		public Int32 ReplaceRange(Int32 startIndex, Stream stream, Int32 maxLR, Boolean close) {
			if(startIndex < 0 || startIndex > _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			_size = startIndex;
			return Append(stream, maxLR, close);
		}

		/// <summary>
		/// Replace a range of items starting from 'startIndex' with remove a 'count' items and expand with a new reading stream items until the indicated 'maxLR'.
		/// If want to close the readed Stream pass the 'close' indicator true.
		/// Manages if is necessary the real length and capacity of the collection.
		/// </summary>
		public unsafe Int32 ReplaceRange(Int32 startIndex, Int32 count, Stream stream, Int32 maxLR, Boolean close) {
			if(count < 1) {
				// A zero count means nothing is removed, so the call becomes a pure insertion from
				// the stream.
				if(count == 0)
					return Insert(startIndex, stream, maxLR, close);
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			if(startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
			Int32 rem = startIndex + count;
			if(rem >= _size) {
				// A range that ends exactly at the size replaces the whole tail, so the
				// truncate-and-append path is used.
				if(rem == _size)
					return ReplaceRange(startIndex, stream, maxLR, close);
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
			}
			LorviTro.Uti.Serializer.CalcStreamReadItems(stream, ref maxLR, sizeof(Int64));
			// When the read fits inside the removed range, it is written over the range in place.
			// Removed slots it did not fill are cut out afterwards.
			if(maxLR <= count) {
				if(maxLR != 0) {
					fixed(Int64* l = _items)
						maxLR = LorviTro.Uti.Serializer.StreamReadItems(stream, close, (void*)(l + startIndex), maxLR, sizeof(Int64), null,0);
				}
				else if(close)
					stream.Close();
				if(maxLR < count)
					RemoveRange(startIndex + maxLR, count - maxLR);
			}
			else {
				// Room for the extra items is opened after the removed range before reading. For
				// example, count 2 with maxLR 6 reserves 4 slots at startIndex + 2.
				Reserve(startIndex + count, maxLR - count);
				fixed(Int64* l = _items)
					rem = LorviTro.Uti.Serializer.StreamReadItems(stream, close, (void*)(l + startIndex), maxLR, sizeof(Int64), null,0);
				// If the stream delivered fewer than maxLR items, the unfilled reserved slots are
				// cut out so no stale values remain.
				if(rem != maxLR)
					RemoveRange(startIndex + rem, maxLR - rem);
				maxLR = rem;
			}
			return maxLR;
		}

		/// <summary>
		/// Copy to a Bytes collection a interpretation of the collection items as bytes. This action copy its as bytes length and capacity are setted with the same value.
		/// The salve process creates a collection of items exacly as they are writen.
		/// </summary>
		public unsafe Int32 BytesWrite(Bytes col) {
			if(_size == 0) return 0;
			// Each Int64 is 8 bytes, so the shift by 3 gives the byte count. For example, 5 items
			// give 40 bytes.
			Int32  result = _size << 3;
			fixed(Int64 *l = _items)
				col.Append((byte*)l, result);
			return result;
		}

		/// <summary>
		/// Copy to a Bytes collection a interpretation of the collection items as bytes especifiyng a 'startIndex' and 'count' items to copy. This action copy with the same length and capacity values.
		/// The salve process creates a collection of items exacly as they are writen.
		/// </summary>
		public unsafe Int32  BytesWrite(Bytes col, Int32 startIndex, Int32 count) {
			if(startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count == 0) return 0;
			count = count << 3;
			fixed(Int64 *l = _items)
				col.Append((byte*)(l + startIndex), count);
			return count;
		}

		/// <summary>
		/// Appends serialized bytes items to the end of collection. It manages if is necessary the capacity.
		/// </summary>
		public unsafe Int32 Append(byte* bytes, Int32 bytesCount) {
			// Any trailing bytes that do not make a whole item are ignored. For example, 20 bytes
			// append 2 items, and the return value is the item count, not the byte count.
			if((bytesCount /= 8) != 0) Append((Int64 *)bytes, bytesCount);
			return bytesCount;
		}

		/// <summary>
		/// Insert serialized bytes items from a 'startIndex'. It manages if is necessary the capacity.
		/// </summary>
		public unsafe Int32 Insert(Int32 startIndex, byte* bytes, Int32 bytesCount) {
			// As with Append, only whole 8-byte items are inserted. The remainder is dropped.
			if((bytesCount /= 8) != 0) Insert(startIndex, (Int64 *)bytes, bytesCount);
			return bytesCount;
		}

		/// <summary>
		/// Replace a range of items starting from 'startIndex' with a new serialized bytes pointer items. 
		/// Manages if is necessary the real length and capacity of the collection.
		/// </summary>
		public unsafe Int32 ReplaceRange(Int32 startIndex, byte* bytes, Int32 bytesCount) {
			if((bytesCount /= 8) != 0) ReplaceRange(startIndex, (Int64 *)bytes, bytesCount);
			return bytesCount;
		}

		/// <summary>
		/// Replace a range of items starting from 'startIndex' with remove a 'count' items and expand with a new serialized bytes pointer items. 
		/// Manages if is necessary the real length and capacity of the collection.
		/// </summary>
		public unsafe Int32 ReplaceRange(Int32 startIndex, Int32 count, byte* bytes, Int32 bytesCount) {
			if((bytesCount /= 8) != 0) ReplaceRange(startIndex, count, (Int64 *)bytes, bytesCount);
			return bytesCount;
		}
	}
}
