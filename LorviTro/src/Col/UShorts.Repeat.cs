using LorviTro.Mem;
using System;
using System.Collections.Generic;
namespace LorviTro.Col
{
	/// <summary>
	/// A growable collection of UShort values, backed by an array.
	/// </summary>
	public sealed partial class UShorts
	{

	
	//-------------------------[ Fields ]
		/// <summary>
		/// Default capacity, 8
		/// </summary>
		public const int DefaultCapacity = 8;
		/// <summary>
		/// UnSumCap = 4, all capacities will be pair
		/// </summary>
		private const int sumCap = 4;
		/// <summary>
		/// Items count in use
		/// </summary>
		private int _size;
		/// <summary>
		/// Real capacity
		/// </summary>
		private int _cap;
		/// <summary>
		/// Settings container
		/// </summary>
		private uint _flags;
		/// <summary>
		/// The array with the data
		/// </summary>
		private ushort[] _items;


	//-------------------------[ Constructors ]


		public UShorts()
		{ }

		/// <summary>
		/// Constructor with initial capacity defined
		/// </summary>
		/// <param name="cap">Initial capacity</param>
		public UShorts(int cap)
		{
			if (cap != 0)
			{
				_items = new ushort[cap];
				_cap = cap;
			}
		}


		/// <summary>
		/// Constructor that defines the behavior for appends grown
		/// </summary>
		/// <param name="appendExact">Append methods will grown the array with small units, for each item</param>
		public UShorts(bool appendExact)
		{
			if (appendExact)
			{
				_flags = 256;
			}
		}

		/// <summary>
		/// Constructor that defines the behavior for appends grown
		/// </summary>
		/// <param name="appendExact">Append methods will grown the array with small units, for each item</param>
		/// <param name="cap">Initial capacity</param>
		public UShorts(bool appendExact, int cap) : this(cap)
		{
			if (appendExact)
			{
				_flags = 256;
			}
		}


		/// <summary>
		/// Constructor with initial capacity and length defined
		/// </summary>
		/// <param name="cap">Initial capacity</param>
		/// <param name="count">Initial Length</param>
		public UShorts(int cap, int count)
		{
			if (count < 0 || count > cap)
				throw new ArgumentOutOfRangeException("cap,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (cap != 0)
			{
				_items = new ushort[cap];
				_size = count;
				_cap = cap;
			}
		}


		/// <summary>
		/// Constructor with initial capacity and carga maxima de ítems indicadas; 
		/// La cantidad de items corresponde a la cantidad de espacios (dentro del arreglo de cantidad cap) en blanco iniciales.
		/// </summary>
		/// <param name="cap">Cantidad de items en blanco en la capacidad inicial del arreglo.</param>
		/// <param name="countCap">La capacidad inicial es tomada como la cantidad inicial de items.</param>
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
		/// Constructor con array base indicada; 
		/// El contructor puede usar el mismo arreglo indicado como colección interna o definir una copia como tal.
		/// </summary>
		/// <param name="arr">El arreglo con los bytes de la carga inicial.</param>
		/// <param name="asRef">El arreglo indicado es usado como colección interna.</param>
		public UShorts(ushort[] arr, bool asRef) : this(arr, asRef, arr == null ? 0 : arr.Length) { }



		/// <summary>
		/// Constructor con array base indicada; 
		/// El contructor puede usar el mismo arreglo indicado como colección interna o definir una copia como tal.
		/// </summary>
		/// <param name="arr">El arreglo con los bytes iniciales.</param>
		/// <param name="asRef">El arreglo indicado es usado como colección interna.</param>
		/// <param name="iLength">La cantidad tomada o definida del arreglo.</param>
		public UShorts(ushort[] arr, bool asRef, int iLength)
		{
			if (iLength > 0)
			{
				if (arr != null)
				{
					if (asRef)
					{
						// In this branch _cap is set even when iLength is larger than arr.Length;
						// execution then falls through to the throw.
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
						// The copy gets sumCap spare slots and is rounded up to a multiple of
						// DefaultCapacity. For example, iLength 10 gives 14, which rounds to 16.
						_cap = Uti.Calc.MultMajor(iLength + sumCap, DefaultCapacity, false);
						_size = iLength;
						_items = Arr.ArrGeneral.Clone(arr, 0, iLength, 0, _cap);
						return;
					}
				}
			}
			else if (iLength == 0)
			{
				// An empty collection can still adopt arr as its storage, so later appends fill
				// arr in place.
				if (asRef && arr != null)
				{
					_items = arr;
					_cap = arr.Length;
				}
				return;
			}
			throw new ArgumentOutOfRangeException("iLength", iLength, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}


		/// <summary>
		/// Constructor with a initial items
		/// </summary>
		/// <param name="arr">Copy the items from the array</param>
		public UShorts(ushort[] arr) : this(arr, 0, arr == null ? 0 : arr.Length, sumCap) { }


		/// <summary>
		/// Constructor with initial items
		/// </summary>
		/// <param name="arr">Copy the items from the array</param>
		/// <param name="count">First N items copied</param>
		public UShorts(ushort[] arr, int count) : this(arr, 0, count, sumCap) { }


		/// <summary>
		/// Constructor with initial items
		/// </summary>
		/// <param name="arr">Copy the items from the array</param>
		/// <param name="arrIndex">Start from this position</param>
		/// <param name="count">Copy a total of N items</param>
		public UShorts(ushort[] arr, int arrIndex, int count) : this(arr, arrIndex, count, UShorts.sumCap) { }


		/// <summary>
		/// Constructor with initial items and extra capacity
		/// </summary>
		/// <param name="arr">Copy the items from the array</param>
		/// <param name="arrIndex">Start from this position</param>
		/// <param name="count">Copy a total of N items</param>
		/// <param name="extraCap">Extra items</param>
		public unsafe UShorts(ushort[] arr, int arrIndex, int count, int extraCap)
		{
			if (count > 0)
			{
				// A null arr throws NullReferenceException here rather than the range exception.
				if (arrIndex > -1 && arrIndex + count <= arr.Length)
				{
					_size = count;
					// Capacity is count plus extraCap, raised by one when odd, so it is always
					// even. For example, 5 + 4 = 9 gives 10.
					_items = new ushort[_cap = Uti.Calc.AddIfOdd(extraCap + count)];
					fixed (ushort* px = arr, py = _items)
					{
						General.Copy(px + arrIndex, py, count);
					}
					return;
				}
			}
			else if (count == 0)
			{
				// With count 0, only arrIndex 0 is accepted; any other arrIndex reaches the throw.
				if (arrIndex == 0)
				{
					if (extraCap > 0)
						_items = new ushort[_cap = Uti.Calc.AddIfOdd(extraCap)];
					return;
				}
			}
			throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		 
		
		
	//-------------------------[ Some Private Static Methods ]
	
		
		
		private int round(int minItems)
		{ return Uti.Calc.MultMajor(minItems + sumCap, DefaultCapacity, true); }

		
		
		/// <summary>
		/// Picks the new capacity when sum more items must fit. With AppendExact it rounds just the
		/// needed size, otherwise the headroom shrinks as the collection grows so that large
		/// collections do not double. For example, one append at _size 100 asks round(200), and one
		/// append at _size 10000 asks round(15000).
		/// </summary>
		private int newMinCap(int sum)
		{  
			if (AppendExact)
				return round(_size + sum);
			if (sum == 1) {
				// The first single append starts small with sumCap slots instead of a full rounded
				// block.
				if (_size == 0) return sumCap;
				if (_size <= 8192) return round(_size << 1);
				if (_size <= 262144) return round(_size + (_size >> 1));
				if (_size <= 2097152) return round(_size + (_size >> 2));
				if (_size <= 16777216) return round(_size + (_size >> 3));
				return round(_size + (_size >> 4));
			}
			if (_size == 0)
			{
				// A bulk append into an empty collection gets at least 8 spare slots. For example,
				// sum 5 asks round(13), which is 24.
				if (sum <= 8) return round(sum + 8);
				if (sum <= 256) return round(sum << 1);
				if (sum <= 8192) return round(sum + (sum >> 1));
				if (sum <= 262144) return round(sum + (sum >> 2));
				if (sum <= 2097152) return round(sum + (sum >> 3));				
				return round(sum + (sum >> 4));
			}
			if (sum <= 8 || _size > sum)
			{
				// When the collection already outgrows the batch, it doubles. Otherwise it grows
				// by half plus the batch.
				if (_size <= 8192) return round(_size > sum ? _size << 1 : _size + (_size >> 1) + sum);
				if (_size <= 262144) return round(_size + (_size >> 2) + sum);
				if (_size <= 2097152) return round(_size + (_size >> 3) + sum);
				if (_size <= 16777216) return round(_size + (_size >> 4) + sum);				
				return round(_size + (_size >> 5) + sum);
			}
			// A batch larger than the current contents gets only a small proportional margin on
			// top of the exact need.
			if (_size <= 8192) return round(_size + (_size >> 3) + sum);
			if (_size <= 262144) return round(_size + (_size >> 4) + sum);
			if (_size <= 2097152) return round(_size + (_size >> 5) + sum);			
			return round(_size + sum);
		}

		
		
		private ushort[] newArrayMin(int minItems)
		{ return new ushort[_cap = round(minItems)]; }
		
		
		private ushort[] newArraySum(int sumItems)
		{ return new ushort[_cap = newMinCap(sumItems)]; }
		
			
			
		/// <summary>
		/// Only the first _size items are copied, so anything beyond Length in the old array is
		/// dropped. A capacity below _size would overflow the new array.
		/// </summary>
		private unsafe void setCapacity(int items)
		{
			var arr = new ushort[items];
			// The copy is skipped when the collection is empty, which also avoids pinning a null
			// _items.
			if (_size != 0) fixed (ushort* s = _items, d = arr) Mem.General.Copy(s, d, _size);
			_items = arr;
			_cap = items;
		}
		
		
		
	//-------------------------[ Propierties (1/4) ]



		#region Properties



		/// <summary>
		/// When is True, the append methods will grown until add the new items, not more.
		/// </summary>
		public bool AppendExact { get { return (_flags & 256) != 0; } set { if (value) _flags |= 256; else _flags &= 0xFFFFFEFFU; } }
		

		
		/// <summary>
		/// Returns the internal array of this collection
		/// </summary>
		public ushort[] Array { get { return _items; } set { _cap = value == null ? 0 : value.Length; _size = _cap; _items = value; } }


		/// <summary>
		/// Clones and returns only the filled part of the internal array
		/// </summary>
		public ushort[] ArrayCompact
		{
			get
			{
				if (_cap == 0) return Arr.ArrGeneral.ArrayEmptyUShort;
				// When the array is exactly full, the internal array itself is returned, not a
				// copy, so writes to the result change the collection.
				if (_size == _cap) return _items;
				return Arr.ArrGeneral.Clone(_items, 0, _size, 0, _size);
			}
		}

		
		/// <summary>
		/// Clones the filled part of the internal array
		/// </summary>
		public unsafe ushort[] ArrayCopy
		{
			get { return _size == 0 ? Arr.ArrGeneral.ArrayEmptyUShort : Arr.ArrGeneral.Clone(_items, 0, _size, 0, _size); }
			set
			{
				_size = value == null ? 0 : value.Length;
				if (_size != 0)
				{
					// The old contents are not kept when growing, since every slot up to _size is
					// overwritten next.
					if (_cap < _size) _items = newArrayMin(_size + sumCap);
					fixed (ushort* s = value, d = _items) Mem.General.Copy(s, d, _size);
				}
			}
		}


		/// <summary>
		/// Returns the allocation size
		/// </summary>
		public int Capacity { get { return _cap; } set { if (value > _cap) setCapacity(round(value)); } }


		/// <summary>
		/// The expose the number of usable items of the array
		/// </summary>
		public int Length
		{
			get { return _size; }// length
			// Length can move anywhere within 0.._cap without clearing. Slots exposed by growing
			// keep whatever data they held before.
			set { if (value > _cap || value < 0) throw new ArgumentOutOfRangeException("value", value, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); _size = value; }
		}



		/// <summary>
		/// Provides access to the data by index
		/// </summary>
		public ushort this[int index]
		{
			get
			{
				// Only the upper bound is checked here; a negative index is left to the array's
				// own bounds check.
				if (_size <= index) throw new ArgumentOutOfRangeException("index", index, Lit.Errors.SUPERIOR_ARRAY);
				return _items[index];
			}
			set
			{
				if (index < _size) _items[index] = value;
				else throw new ArgumentOutOfRangeException("index", index, Lit.Errors.SUPERIOR_ARRAY); ;
			}
		}



		#endregion



	//-------------------------[ Append Methods (2/4) ]



		#region Append


		/// <summary>
		/// Appends a UShort at end of the collection
		/// </summary>
		/// <param name="item">Item to insert</param>
		public void Append(ushort item)
		{
			EnsureAppend();
			_items[_size++] = item;
		}

		/// <summary>
		/// Appends a N ammount of UShort values at end of the collection
		/// </summary>
		/// <param name="item">Repeated item to insert N times</param>
		/// <param name="count">Items count to insert</param>
		public unsafe void Append(ushort item, int count)
		{
			// A zero item goes through the clearing path, which gives the same result as filling
			// with 0.
			if (item == 0)
			{ AppendBlank(count); return; }
			if (count > 1)
			{
				EnsureAppend(count);
				fixed (ushort* px = _items) Mem.General.Fill(px + _size, count, item);
				_size += count;
				return;
			}
			else if (count == 1)
				Append(item);
			else if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
		}


		/// <summary>
		/// Appends a blank (0) UShort at the end of the collection
		/// </summary>
		public void AppendBlank()
		{
			EnsureAppend();
			_items[_size++] = 0;
		}

		/// <summary>
		/// Appends a N ammount of blank (0) UShort values at end of the collection
		/// </summary>
		/// <param name="count">Items count to append.</param>
		public unsafe void AppendBlank(int count)
		{
			if (count > 1)
			{
				EnsureAppend(count);
				// The slots past _size may hold stale data from earlier removals, so they are
				// zeroed explicitly.
				fixed (ushort* px = _items) Mem.General.Clean(px + _size, count);
				_size += count;
			}
			else if (count == 1) AppendBlank();
			else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
		}

		/// <summary>
		/// Appends a array of UShorts at end of the collection
		/// </summary>
		/// <param name="arr">Array of UShorts to be append</param>
		public unsafe void Append(ushort[] arr)
		{
			int length = arr.Length;
			if (length != 0) fixed (ushort* parr = arr) Append(parr, length);
		}

		/// <summary>
		/// Appends a array of UShorts at end of the collection
		/// </summary>
		/// <param name="arr">Array of UShorts to be append</param>
		/// <param name="count">Items count from the array to append</param>
		public unsafe void Append(ushort[] arr, int count)
		{
			if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
			if (count != 0) fixed (ushort* parr = arr) Append(parr, count);
		}

		/// <summary>
		/// Appends a array of UShorts at end of the collection
		/// </summary>
		/// <param name="arr">Array of UShorts to be append</param>
		/// <param name="arrIndex">Index at the original array to start from</param>
		/// <param name="count">Items count from the array to append</param>
		public unsafe void Append(ushort[] arr, int arrIndex, int count)
		{
			if (arrIndex < 0 || arr.Length < (arrIndex + count))
				throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count != 0) fixed (ushort* parr = arr) Append(parr + arrIndex, count);
		}


		/// <summary>
		/// Appends a array of UShorts at end of the collection
		/// </summary>
		/// <param name="arr">Array of UShorts to be append</param>
		public unsafe void Append(ushort* arr, int count)
		{
			if (count > 1)
			{
				EnsureAppend(count);
				fixed (ushort* px = _items) Mem.General.Copy(arr, px + _size, count);
				_size += count;
			}
			else if (count == 1) Append(*arr);
			else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
		}



		#endregion



		//-------------------------[ Clear Methods (3/4) ]

		

		#region Clear



		/// <summary>
		/// Resets the items count of the collection, perfect for reuse
		/// </summary>
		public void Clear() { _size = 0; }



		/// <summary>
		/// Frees all (including the internal array, setting Length and Capacity at Zero, only call this method when you will destroy the collection, or to free memory)
		/// </summary>
		public void ClearCompact() { _size = 0; _cap = 0; _items = null; }



		/// <summary>
		/// Frees ONLY the unused allocated memory
		/// </summary>
		public unsafe void Compact()
		{
			// When the collection is empty, the array is dropped entirely.
			if (_size != _cap)
			{
				if (_size != 0)
				{
					var tmp = new ushort[_size];
					fixed (ushort* psrc = _items, pdst = tmp) Mem.General.Copy(psrc, pdst, _size);
					_items = tmp;
				}
				else _items = null;
				_cap = _size;
			}
		}



		#endregion



		//-------------------------[ CopyTo Methods (4/4) ]



		#region CopyTo



		/// <summary>
		/// Copy to a memory block
		/// </summary>
		/// <param name="arr">A pointer to a memory block</param>
		public unsafe void CopyTo(ushort* arr)
		{
			// Move, not Copy, is used so the destination may overlap this collection's own
			// storage.
			if (_size != 0) fixed (ushort* px = _items) Mem.General.Move(px, arr, _size);
		}

		/// <summary>
		/// Copy to a memory block
		/// </summary>
		/// <param name="arr">A pointer to a memory block</param>
		/// <param name="startIndex">Copy from this position</param>
		public unsafe void CopyTo(ushort* arr, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (_size != startIndex) fixed (ushort* px = _items) Mem.General.Move(px + startIndex, arr, _size - startIndex);
		}

		/// <summary>
		/// Copy to a memory block
		/// </summary>
		/// <param name="startIndex">Copy from this position</param>
		/// <param name="arr">A pointer to a memory block</param>
		/// <param name="count">Items to copy</param>
		public unsafe void CopyTo(ushort* arr, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// When startIndex equals _size, count is 0 by the check above, so nothing is moved.
			if (_size != startIndex) fixed (ushort* px = _items) Mem.General.Move(px + startIndex, arr, count);
		}


		/// <summary>
		/// Copy to a array
		/// </summary>
		/// <param name="arr">A pointer to a array</param>
		public unsafe void CopyTo(ushort[] arr)
		{
			if (_size != 0)
			{
				if (arr.Length < _size) throw new ArgumentOutOfRangeException("arr", arr.Length, Lit.Errors.ARRAY_SMALL_DEST);
				fixed (ushort* px = _items, py = arr) Mem.General.Copy(px, py, _size);
			}
		}

		/// <summary>
		/// Copy to a array
		/// </summary>
		/// <param name="arr">A pointer to a array</param>
		/// <param name="startIndex">Copy from this position</param>
		public unsafe void CopyTo(ushort[] arr, int startIndex)
		{
			int ctg = _size - startIndex;
			// Here ctg is the number of items from startIndex to the end, and the destination must
			// hold all of them.
			if (startIndex > _size || startIndex < 0 || ctg > arr.Length)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (ctg != 0) fixed (ushort* px = _items, py = arr) Mem.General.Copy(px + startIndex, py, ctg);
		}

		/// <summary>
		/// Copy to a array
		/// </summary>
		/// <param name="startIndex">Copy from this position</param>
		/// <param name="arr">A pointer to a array</param>
		/// <param name="count">Items to copy</param>
		public unsafe void CopyTo(ushort[] arr, int startIndex, int count)
		{
			if (startIndex > _size || startIndex < 0 || count < 0 || count > arr.Length || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); 
			if (count != 0) fixed (ushort* px = _items, py = arr) Mem.General.Copy(px + startIndex, py, count);
		}



		#endregion



	//-------------------------[ Put new items at randome position (pull after one) ]



		#region Append Methods



		/// <summary>
		/// Checks the capacity in order to append one item.
		/// </summary>
		public void EnsureAppend()
		{ if (_size == _cap) setCapacity(newMinCap(1)); }


		/// <summary>
		/// Checks the capacity in order to append some items.
		/// </summary>
		/// <param name="items">Items count to insert</param>
		public void EnsureAppend(int items)
		{ if ((items + _size) > _cap) setCapacity(newMinCap(items)); }



		#endregion



	//-------------------------[ Get copy of the array ]


		/// <summary>
		/// Returns a clone of the filled part of the internal array, same than get ArrayCopy
		/// </summary>
		public ushort[] GetCopy()
		{ return ArrayCopy; }

		/// <summary>
		/// Returns a clone of the first filled part of the internal array
		/// </summary>
		public unsafe ushort[] GetCopy(int count)
		{
			if (_size < count || count < 0)
				throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			var tmp = new ushort[count];
			if (count != 0) fixed (ushort* px = _items, py = tmp) Mem.General.Copy(px, py, count);
			return tmp;
		}

		/// <summary>
		/// Returns a clon of a section of the internal array
		/// </summary>
		public unsafe ushort[] GetCopy(int startIndex, int count)
		{
			if (_size - startIndex < count || count < 0 || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			var tmp = new ushort[count];
			if (count != 0) fixed (ushort* px = _items, py = tmp) Mem.General.Copy(px + startIndex, py, count);
			return tmp;
		}




	//-------------------------[ Remove Methods ]



		#region Remove


		/// <summary>
		/// Removes an ammount of items from a position to the end
		/// </summary>
		/// <param name="startIndex">Index to start from</param>
		/// <param name="count">Items count to remove</param>
		public unsafe void RemoveRange(int startIndex, int count)
		{
			if (count > 1)
			{
				int bnd = startIndex + count;
				if (startIndex < 0 || bnd > _size) 
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				// Removing a tail needs no data movement; only _size shrinks.
				if (bnd != _size)
				{
					fixed (ushort* px = _items) Mem.General.Cut(px, _size, startIndex, count, false);
					_size -= count;
				}
				else _size = startIndex;
				return;
			}
			else if (count == 1) RemoveAt(startIndex);
			else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

		}



		#endregion



		//-------------------------[ Manage the Array content ]



		#region Insert


		/// <summary>
		/// Inserts a new UShort. If 'index' is next to last valid index, this position will be created, but filled with 0; 
		/// If 'index' greater, an exception will raise
		/// </summary>
		/// <param name="index">Position to insert at</param>
		/// <param name="item">Item to insert</param>
		public void Insert(int index, ushort item)
		{
			// Reserve grows _size and shifts the tail first, so the slot at index is valid for the
			// write.
			Reserve(index);
			_items[index] = item;
		}

		/// <summary>
		/// Inserts'count' quantity of new UShorts. If 'index' is next to last valid index, this space will be created, but filled with 0; 
		/// If 'index' greater, an exception will raise
		/// </summary>
		/// <param name="startIndex">Position to insert at</param>
		/// <param name="item">Item to insert repeated N times</param>
		/// <param name="count">Number of items to insert and fill with value 'item'</param>
		public void Insert(int startIndex, ushort item, int count)
		{
			Reserve(startIndex, count);
			// Set checks against the new _size, which already includes the reserved gap.
			Set(startIndex, item, count);
		}

				/// <summary>
		/// Inserts a new empty(0) UShort. If 'index' is next to last valid index, this position will be created, but filled with 0; 
		/// If 'index' greater, an exception will raise
		/// </summary>
		/// <param name="index">Position to insert at</param>
		public void InsertBlank(int index)
		{
			Reserve(index);
			_items[index] = 0;
		}

		/// <summary>
		/// Inserts'count' quantity of new empty(0) UShorts. If 'index' is next to last valid index, this space will be created, but filled with 0; 
		/// If 'index' greater, an exception will raise
		/// </summary>
		/// <param name="startIndex">Position to insert at</param>
		/// <param name="count">Number of items to insert and fill with value 'item'</param>
		public void InsertBlank(int startIndex, int count)
		{
			Reserve(startIndex, count);
			SetBlank(startIndex, count);
		}



		/// <summary>
		/// Inserts a array of UShorts at specific position
		/// </summary>
		/// <param name="startIndex">Index to start from</param>
		/// <param name="arr">Array to be inserted</param>
		public unsafe void Insert(int startIndex, ushort[] arr)
		{
			int length = arr.Length;
			if (length != 0) fixed (ushort* parr = arr) Insert(startIndex, parr, length);
		}

		/// <summary>
		/// Appends a array of UShorts at end of the collection
		/// </summary>
		/// <param name="startIndex">Index to start from</param>
		/// <param name="arr">Array of UShorts to be append</param>
		/// <param name="count">Items count from the array to append</param>
		public unsafe void Insert(int startIndex, ushort[] arr, int count)
		{
			if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
			if (count != 0) fixed (ushort* parr = arr) Insert(startIndex, parr, count);
		}

		/// <summary>
		/// Appends a array of UShorts at end of the collection
		/// </summary>
		/// <param name="startIndex">Index to start from</param>
		/// <param name="arr">Array of UShorts to be append</param>
		/// <param name="arrIndex">Index at the original array to start from</param>
		/// <param name="count">Items count from the array to append</param>
		public unsafe void Insert(int startIndex, ushort[] arr, int arrIndex, int count)
		{
			if (arrIndex < 0 || arr.Length < (arrIndex + count))
				throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count != 0) fixed (ushort* parr = arr) Insert(startIndex, parr + arrIndex, count);
		}

		/// <summary>
		/// Appends a array of UShorts at end of the collection
		/// </summary>
		/// <param name="startIndex">Index to start from</param>
		/// <param name="arr">Array of UShorts to be append</param>
		public unsafe void Insert(int startIndex, ushort* arr, int count)
		{
			Reserve(startIndex, count);
			Set(startIndex, arr, count);
		}
		





		/// <summary>
		/// Remove one item located at the position indicated, all next items will move a space back
		/// </summary>
		/// <param name="index">Index to remove</param>
		public unsafe void RemoveAt(int index)
		{
			if (index >= _size || index < 0) throw new ArgumentOutOfRangeException("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// _size is decremented first, so _size - index is the number of items after the
			// removed one.
			if ((_size -= 1) != index) fixed (ushort* px = _items)
				Mem.General.Copy(px + (index + 1), px + index, _size - index);
		}

		/// <summary>
		/// Removes everything from a specified position to the end
		/// </summary>
		/// <param name="startIndex">Index to start removing</param>
		public void RemoveRange(int startIndex)
		{
			if (startIndex < 0 || startIndex > _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			_size = startIndex;
		}

		/// <summary>
		/// Removes from one position to the end, and inserts new content at the end
		/// </summary>
		/// <param name="startIndex">Index to start from</param>
		/// <param name="arr">Array with new values</param>
		public unsafe void ReplaceRange(int startIndex, ushort[] r)
		{
			int lr = r.Length;
			if (lr == 0)
				RemoveRange(startIndex);
			else
				fixed (ushort* pr = r) ReplaceRange(startIndex, pr, lr);
		}

		/// <summary>
		/// Replace a range of items with new array
		/// </summary>
		/// <param name="startIndex">Index to replace</param>
		/// <param name="count">Number of items to remove</param>
		/// <param name="r">Array to insert replacing</param>
		public unsafe void ReplaceRange(int startIndex, int count, ushort[] r)
		{
			int lr = r.Length;
			if (lr == 0)
				RemoveRange(startIndex, count);
			else
				fixed (ushort* pr = r) ReplaceRange(startIndex, count, pr, lr);
		}


		/// <summary>
		/// Removes from one position to the end, and inserts new content at the end
		/// </summary>
		/// <param name="startIndex">Index to start from</param>
		/// <param name="pr">Pointer to source data</param>
		/// <param name="lr">Length of source data</param>
		public unsafe void ReplaceRange(int startIndex, ushort* pr, int lr)
		{
			if (startIndex < 0 || startIndex > _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); 
			// Truncates at startIndex, then appends, so the new content always ends the
			// collection.
			_size = startIndex;
			Append(pr, lr);
		}


		/// <summary>
		/// Replace a range of items with new array
		/// </summary>
		/// <param name="startIndex">Index to replace</param>
		/// <param name="count">Number of items to remove</param>
		/// <param name="pr">Pointer to source data</param>
		/// <param name="lr">Length of source data</param>
		public unsafe void ReplaceRange(int startIndex, int count, ushort* pr, int lr)
		{
			// When the new data fits in the old range, it is written over the range and any
			// surplus old items are removed.
			if (count >= lr)
			{
				Set(startIndex, pr, lr);
				if (count > lr)
					RemoveRange(startIndex + lr, count - lr);
				return;
			}
			else if (count > 0)
			{
				// Opens lr - count slots right after the old range, so all of pr can then be
				// written from startIndex.
				Reserve(startIndex + count, lr - count);
				Set(startIndex, pr, lr);
				return;
			}
			else if (count == 0)
			{
				Insert(startIndex, pr, lr);
				return;
			}
			else throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
		}

		
		
		#endregion

		
		
	//-------------------------[ Modifers ]



		#region Reverse, insert space and Set


		/// <summary>
		/// Reverse the complete array, no sort
		/// </summary>
		public unsafe void Reverse()
		{
			if (_size > 1) fixed (ushort* px = _items) Mem.Sort.Reverse(px, _size);
		}

		/// <summary>
		/// Reverse some part of the complete array, no sort
		/// </summary>
		/// <param name="startIndex">First index to reverse</param>
		/// <param name="count">How many items</param>
		public unsafe void Reverse(int startIndex, int count)
		{
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); 
			if (count > 1) fixed (ushort* px = _items) Mem.Sort.Reverse(px + startIndex, count);
		}




		/// <summary>
		/// Reserve 1 space in the position indicated, all items founded will move for the spaces missing
		/// </summary>
		/// <param name="index">First position</param>
		public unsafe void Reserve(int index)
		{
			if (index < 0 || index > _size)
				throw new ArgumentOutOfRangeException("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// Inserting at the end is an append and needs no shift.
			if (index == _size)
				EnsureAppend();
			else
			{
				if (_size == _cap)
				{
					// When full, the data is copied into a larger array with the gap already in
					// place, so no separate move is needed.
					var arr = newArraySum(1);
					fixed (ushort* psrc = _items, pdst = arr)
					{
						if (index != 0) Mem.General.Copy(psrc, pdst, index);
						// Move is used in the in-place case because the source and destination
						// overlap.
						Mem.General.Copy(psrc + index, pdst + (index + 1), _size - index);
					}
					_items = arr;
				}
				else fixed (ushort* psrc = _items) Mem.General.Move(psrc + index, psrc + (index + 1), _size - index);
			}
			_size += 1;
		}

		/// <summary>
		/// Reserve space in the position indicated, all items founded will move for the spaces missing
		/// </summary>
		/// <param name="index">First position</param>
		public unsafe void Reserve(int startIndex, int count)
		{
			if (count != 0)
			{
				if (count != 1)
				{
					// The negative check is reached only when count is not 0 or 1. A negative
					// count also fails here.
					if (startIndex < 0 || count < 0)
						throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE);
					if (startIndex == _size)
					{ EnsureAppend(count); _size += count; return; }
					else
						if (startIndex > _size)
							throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.SUPERIOR_ARRAY);
					int length = _size + count;
					if (length > _cap)
					{
						// The new capacity comes from newArraySum, which also updates _cap.
						var arr = newArraySum(count);
						fixed (ushort* psrc = _items, pdst = arr)
						{
							if (startIndex != 0)
								Mem.General.Copy(psrc, pdst, startIndex);
							Mem.General.Copy(psrc + startIndex, pdst + (startIndex + count), _size - startIndex);
						}
						_items = arr;
					}
					else fixed (ushort* px = _items) Mem.General.Move(px + startIndex, px + (startIndex + count), _size - startIndex);
					_size = length;
				}
				else Reserve(startIndex);
			}
		}



		/// <summary>
		/// Modify the item indicated by position
		/// </summary>
		/// <param name="index">Position</param>
		/// <param name="item">New item</param>
		public void Set(int index, ushort item)
		{ this[index] = item; }


		/// <summary>
		/// Fills from a position 'count' positions with N values
		/// </summary>
		/// <param name="startIndex">Start from index</param>
		/// <param name="item">Value to place</param>
		/// <param name="count">Numbers of times to place the value</param> 
		public unsafe void Set(int startIndex, ushort item, int count)
		{
			if (count != 1)
			{
				// A zero fill goes through SetBlank, which gives the same result.
				if (item != 0)
				{
					if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
						throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
					if (count != 0)
						fixed (ushort* px = _items) Mem.General.Fill(px + startIndex, count, item);
				}
				else SetBlank(startIndex, count);
			}
			else this[startIndex] = item;
		}



		/// <summary>
		/// Set blank(0) the position indicated
		/// </summary>
		/// <param name="index">Index of the item</param>
		public void SetBlank(int index)
		{ this[index] = 0; }


		/// <summary>
		/// Fills with zeroz 'count' positions from the index 'start'
		/// </summary>
		/// <param name="startIndex">Position of the first blank(0)</param>
		/// <param name="count">Cantidad de espacios a marcar como blancos</param>
		public unsafe void SetBlank(int startIndex, int count)
		{
			if (count != 1)
			{
				if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); 
				if (count != 0) fixed (ushort* px = _items) Mem.General.Clean(px + startIndex, count);
			}
			else this[startIndex] = 0;
		}

		/// <summary>
		/// Define the array count of valid items
		/// </summary>
		/// <param name="count">Count of valid items</param>
		/// <param name="exact">Exact, means that only the current capacity is used if is superior</param>
		/// <param name="clean">If the capacity is superior to the sistem capacity, the new part can be clean(0) or not; not is default.</param>
		public unsafe void SetLength(int count, bool exact, bool clean)
		{
			if (count > _cap)
			{
				// With exact, the array is sized to count exactly; otherwise growth follows
				// newMinCap. A new array always starts zeroed, so clean matters only when the
				// existing capacity is reused.
				var arr = exact ? new ushort[count] : newArraySum(count - _size); if (exact) _cap = count;
				if (_size != 0) fixed (ushort* psrc = _items, pdst = arr) Mem.General.Copy(psrc, pdst, _size);
				_items = arr;
			}
			else
			{
				// Exposing slots inside the current capacity keeps their old contents unless clean
				// is set.
				if (count > _size)
			{ if (clean) fixed (ushort* px = _items) Mem.General.Clean(px + _size, count - _size); }
			else if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
			}
			_size = count;
		}


		/// <summary>
		/// When the count of valid items is smaller than the array capacity, then set the count of valid items to the array capacity
		/// </summary>
		/// <param name="clean">If the real array is bigger, clean(0) the new area or not.</param>
		public unsafe void SetLengthToCapacity(bool clean)
		{ 
			if (_size != _cap)
			{
				// Slots between _size and _cap may hold stale items, so clean zeroes them before
				// they are exposed.
				if (clean) fixed (ushort* px = _items) Mem.General.Clean(px + _size, _cap - _size);
				_size = _cap;
			}
		}


		/// <summary>
		/// Modify a part of the array
		/// </summary>
		/// <param name="startIndex">Position to start</param>
		/// <param name="arr">Array to place</param>
		public unsafe void Set(int startIndex, ushort[] arr)
		{
			int length = arr.Length;
			if (length != 0) fixed (ushort* parr = arr) Set(startIndex, parr, length);
		}

		
		/// <summary>
		/// Modify a part of the array
		/// </summary>
		/// <param name="startIndex">Position to start</param>
		/// <param name="arr">Array to place</param>
		/// <param name="count">Items to place from the array indicated</param>
		public unsafe void Set(int startIndex, ushort[] arr, int count)
		{
			if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
			if (count != 0) fixed (ushort* parr = arr) Set(startIndex, parr, count);
		}

		
		/// <summary>
		/// Modify a part of the array
		/// </summary>
		/// <param name="startIndex">Position to start</param>
		/// <param name="arr">Array to place</param>
		/// <param name="arrIndex">Offset at the array to place from</param>
		/// <param name="count">Number of items to place from the offeset indicated</param>
		public unsafe void Set(int startIndex, ushort[] arr, int arrIndex, int count)
		{
			if (arrIndex < 0 || arr.Length < (arrIndex + count))
				throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count != 0) fixed (ushort* parr = arr) Set(startIndex, parr + arrIndex, count);
		}


		/// <summary>
		/// Modify a part of the array
		/// </summary>
		/// <param name="startIndex">Position to start</param>
		/// <param name="arr">Array to place</param>
		public unsafe void Set(int startIndex, ushort* arr, int count)
		{
			if (count == 1)
				this[startIndex] = *arr;
			else
			{
				if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				if (count != 0)
					fixed (ushort* px = _items) Mem.General.Copy(arr, px + startIndex, count); 
			}
		}



		#endregion



		//-------------------------[ Sort the array ]


		public unsafe void SortAscending()
		{ if (_size > 1) fixed (ushort* px = _items) Mem.Sort.Ascending(px, _size); }
		
		
		public unsafe void SortAscending(int startIndex, int count)
		{
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count > 1) fixed (ushort* px = _items) Mem.Sort.Ascending(px + startIndex, count);
		}
		
		
		public unsafe void SortDescending()
		{ if (_size > 1) fixed (ushort* px = _items) Mem.Sort.Descending(px, _size); }
		
		
		public unsafe void SortDescending(int startIndex, int count)
		{
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count > 1) fixed (ushort* px = _items) Mem.Sort.Descending(px + startIndex, count);
		}
		
		
		public unsafe void SortRandom()
		{ if (_size > 1) fixed (ushort* px = _items) Mem.Sort.Randomize(px, _size); }
		
		
		public unsafe void SortRandom(int startIndex, int count)
		{
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count > 1) fixed (ushort* px = _items) Mem.Sort.Randomize(px + startIndex, count);
		}


		
		public unsafe void SetItems(int startIndex, ushort item0, ushort item1)
		{
			// startIndex + 1 must be below _size, so both written slots already exist.
			if (startIndex < 0 || startIndex + 1 >= _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			fixed (ushort* px = _items) { *(px + startIndex) = item0; *(px + startIndex + 1) = item1; }
		}


		public unsafe void SetItems(int startIndex, ushort item0, ushort item1, ushort item2)
		{
			if (startIndex < 0 || startIndex + 2 >= _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			fixed (ushort* px = _items)
			{ *(px + startIndex) = item0; *(px + startIndex + 1) = item1; *(px + startIndex + 2) = item2; }
		}


		public unsafe void SetItems(int startIndex, ushort item0, ushort item1, ushort item2, ushort item3)
		{
			if (startIndex < 0 || startIndex + 3 >= _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			fixed (ushort* px = _items)
			{ *(px + startIndex) = item0; *(px + startIndex + 1) = item1; *(px + startIndex + 2) = item2; *(px + startIndex + 3) = item3; }
		}



		/// <summary>
		/// Inserts two items inside
		/// </summary>
		/// <param name="item0">First index</param>
		/// <param name="item1">Second index</param>
		public unsafe void InsertItems(int startIndex, ushort item0, ushort item1)
		{
			// Reserve shifts the tail and bumps _size before the raw writes.
			Reserve(startIndex, 2); 
			fixed (ushort* px = _items) { *(px + startIndex) = item0; *(px + startIndex + 1) = item1; }
		}

		/// <summary>
		/// Inserts two items inside
		/// </summary>
		/// <param name="item0">First index</param>
		/// <param name="item1">Second index</param>
		/// <param name="item2">third index</param>
		public unsafe void InsertItems(int startIndex, ushort item0, ushort item1, ushort item2)
		{
			Reserve(startIndex, 3);
			fixed (ushort* px = _items)
			{ *(px + startIndex) = item0; *(px + startIndex + 1) = item1; *(px + startIndex + 2) = item2; }
		}

		/// <summary>
		/// Inserts four items inside
		/// </summary>
		/// <param name="item0">First index</param>
		/// <param name="item1">Second index</param>
		/// <param name="item2">third index</param>
		/// <param name="item3">four index</param>
		public unsafe void InsertItems(int startIndex, ushort item0, ushort item1, ushort item2, ushort item3)
		{
			Reserve(startIndex, 4);
			fixed (ushort* px = _items)
			{ *(px + startIndex) = item0; *(px + startIndex + 1) = item1; *(px + startIndex + 2) = item2; *(px + startIndex + 3) = item3; }
		}




		/// <summary>
		/// Appends two items
		/// </summary>
		/// <param name="item0">First item</param>
		/// <param name="item1">Second item</param>
		public unsafe void AppendItems(ushort item0, ushort item1)
		{
			EnsureAppend(2); 
			// The writes use the old _size, and it is raised only after both are stored.
			fixed (ushort* px = _items) { *(px + _size) = item0; *(px + _size + 1) = item1; }
			_size += 2;
		}

		/// <summary>
		/// Appends three items
		/// </summary>
		/// <param name="item0">First item</param>
		/// <param name="item1">Second item</param>
		/// <param name="item2">Third item</param>
		public unsafe void AppendItems(ushort item0, ushort item1, ushort item2)
		{
			EnsureAppend(3);
			fixed (ushort* px = _items)
			{ *(px + _size) = item0; *(px + _size + 1) = item1; *(px + _size + 2) = item2; } 
			_size += 3;
		}

		/// <summary>
		/// Appends four items
		/// </summary>
		/// <param name="item0">First item</param>
		/// <param name="item1">Second item</param>
		/// <param name="item2">Third item</param>
		/// <param name="item3">Four item</param>
		public unsafe void AppendItems(ushort item0, ushort item1, ushort item2, ushort item3)
		{
			EnsureAppend(4);
			fixed (ushort* px = _items)
			{ *(px + _size) = item0; *(px + _size + 1) = item1; *(px + _size + 2) = item2; *(px + _size + 3) = item3; } 
			_size += 4;
		}



		#region Operations with arrays that have ordered items from smaller to bigger



		/// <summary>
		/// Performs the common BinarySearch
		/// </summary>
		/// <param name="item">Item to search</param>
		/// <param name="first">Indicates if the first item possible must be considered like result. This is done for convenience, to insert the item on the right position and increment the memory used as minimal possible.</param>
		/// <returns></returns>
		public unsafe int BinarySearch(ushort item, bool first)
		{
			if (_size != 0) {
				fixed (ushort* px = _items) {
					// Mem.Comp.BinarySearch is given only the first _size items. The result is
					// meaningful only when those items are sorted ascending.
					int idx = Mem.Comp.BinarySearch(px, _size, item);
					if (first && idx > 0)
					{
						// The search may land on any copy of a repeated value, so step back over
						// equal neighbours to reach the first one. The loop stops at index 0 so it
						// never reads px[-1].
						while (px[idx - 1] == item)
							if ((idx -= 1) == 0) break;
					}
					return idx;
				}
			}
			else return -1;
		}




		/// <summary>
		/// Compare two arrays and return the difference
		/// </summary>
		/// <param name="col2">Collection to compare with</param>
		/// <returns>-1 if the first is smaller, 0 if equals, +1 if second is smaller.</returns>
		public unsafe int CompareTo(UShorts col2)
		{
			// The order of checks is: same instance, then null, then empty sizes, then
			// elementwise. A non-empty collection sorts after an empty one.
			if (object.ReferenceEquals(this, col2)) return 0;
			if (col2 == null) return 1;
			if (col2._size == 0) { if (_size == 0) return 0; else return 1; }
			if (_size == 0) return -1;
			int length, result;
			// Only the common prefix is compared. If it matches, the shorter side is the smaller
			// one.
			if (col2._size > _size) { length = _size; result = -1; }
			else
				if (col2._size != _size) { length = col2._size; result = 1; }
				else { length = _size; result = 0; } 
			fixed (ushort* p = _items, p2 = col2._items)
			{
				length = Mem.Comp.Compare(p, p2, length);
				// Compare returns the first differing index, or -1 when the prefix matches.
				if (length != -1) return p[length] < p2[length] ? -1 : 1;
				return result;
			}
		}

		/// <summary>
		/// Compare two arrays
		/// </summary>
		/// <param name="array2">Array to compare with</param>
		/// <returns>-1 if the first is smaller, 0 if equals, +1 if second is smaller.</returns>
		public unsafe int CompareTo(ushort[] array2)
		{
			if (array2 == null) return 1;
			int length2 = array2.Length;
			if (length2 == 0) { if (_size == 0) return 0; else return 1; }
			if (_size == 0) return -1;
			int result;
			if (length2 > _size) { length2 = _size; result = -1; }
			else if (length2 != _size) result = 1; else result = 0;
			fixed (ushort* p = _items, p2 = array2)
			{
				length2 = Mem.Comp.Compare(p, p2, length2);
				if (length2 == -1) return result;
				return p[length2] < p2[length2] ? -1 : 1;
			}
		}

		/// <summary>
		/// Compare two arrays from the positions indicated
		/// </summary>
		/// <param name="array2">Array to compare with</param>
		/// <param name="startIndex">Start this position from the original array</param>
		/// <param name="arrIndex">Start this position from the secondary array to compare</param>
		/// <returns>-1 if the first is smaller, 0 if equals, +1 if second is smaller.</returns>
		public unsafe int CompareTo(ushort[] array2, int startIndex, int arrIndex)
		{
			if (startIndex < 0 || arrIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex,arrIndex", Lit.Errors.NEGATIVE);
			int length2 = array2.Length;
			// An exhausted side counts as empty, so both exhausted means equal.
			if (arrIndex >= length2) { if (startIndex >= _size) return 0; else return 1; }
			if (startIndex >= _size) return -1;
			int count = _size - startIndex; int result;
			if (count < (length2 -= arrIndex)) result = -1;
			else if (count != length2) { count = length2; result = 1; }
			else result = 0;
			fixed (ushort* p = _items, p2 = array2)
			{
				count = Mem.Comp.Compare(p + startIndex, p2 + arrIndex, count);
				if (count == -1) return result;
				return p[startIndex + count] < p2[arrIndex + count] ? -1 : 1;
			}
		}

		/// <summary>
		/// Compare two arrays from the positions indicated
		/// </summary>
		/// <param name="array2">Array to compare with</param>
		/// <param name="startIndex">Start this position from the original array</param>
		/// <param name="arrIndex">Start this position from the secondary array to compare</param>
		/// <param name="count">Compare a total of 'count' items</param>
		/// <returns>-1 if the first is smaller, 0 if equals, +1 if second is smaller.</returns>
		public unsafe int CompareTo(ushort[] array2, int startIndex, int arrIndex, int count)
		{
			if (startIndex < 0 || arrIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex,arrIndex", Lit.Errors.NEGATIVE);
			if (count < 1)
			if (count == 0) return 0; else throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
			int length2 = array2.Length;
			if (arrIndex >= length2) { if (startIndex >= _size) return 0; else return 1; }
			if (startIndex >= _size) return -1;
			length2 -= arrIndex;
			int left = _size - startIndex; int result;
			// The compared length is the smallest of count and what is left on each side. result
			// ranks a side that runs out before count as smaller.
			if (left < count)
			{
				if (length2 < count)
				{
					if (left < length2) { count = left; result = -1; }
					else
						if (left != length2) { count = length2; result = 1; }
						else { count = left; result = 0; }
				}
				else { count = left; result = -1; }
			}
			else
			if (length2 < count) { count = length2; result = 1; }
			else result = 0;
			fixed (ushort* p = _items, p2 = array2)
			{
				count = Mem.Comp.Compare(p + startIndex, p2 + arrIndex, count);
				if (count == -1) return result;
				return p[startIndex + count] < p2[arrIndex + count] ? -1 : 1;
			}
		}


		/// <summary>
		/// Compare two arrays from the positions indicated
		/// </summary>
		/// <param name="startIndex">Start this position from the original array</param>
		/// <param name="count">Compare a total of 'count' items</param>
		/// <param name="p2">Pointer to array to compare with</param>
		/// <returns>-1 if the first is smaller, 0 if equals, +1 if second is smaller.</returns>
		public unsafe int CompareTo(ushort* p2, int startIndex, int count)
		{
			if (startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
			if (count < 1)
			if (count == 0) return 0; else throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
			if (startIndex >= _size) return -1;
			int left = _size - startIndex; int result;
			// p2 is assumed to hold count items, so only this side can run short.
			if (left < count) { count = left; result = -1; }
			else result = 0;
			fixed (ushort* p = _items)
			{
				count = Mem.Comp.Compare(p + startIndex, p2, count);
				if (count == -1) return result;
				return p[startIndex + count] < p2[count] ? -1 : 1;
			}
		}




		#endregion




		#region Operations with candidates




		/// <summary>
		/// Count if some item exists
		/// </summary>
		/// <param name="item">Item to search</param>
		/// <param name="last">Return only the first item, or the last one</param>
		/// <returns>True/False</returns>
		public unsafe bool Contains(ushort item, bool last)
		{
			if (_size == 0) return false;
			fixed (ushort* px = _items)
				return last ? Mem.Comp.LastIndexOf(px, _size, item) != -1 : Mem.Comp.Exist(px, _size, item);
		}



		/// <summary>
		/// Count the ocurrencies of the item indicated from a position until end of the array
		/// </summary>
		/// <param name="item">Item to search</param>
		/// <param name="startIndex">Position to start searching from</param>
		/// <returns>Items count founded</returns>
		public unsafe int CountOf(ushort item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (startIndex == _size) return 0;
			fixed (ushort* px = _items)
				return Mem.Comp.Count(px + startIndex, _size - startIndex, item);
		}

		/// <summary>
		/// Count the ocurrencies of the item indicated from a position and a specified length
		/// </summary>
		/// <param name="item">Item to search</param>
		/// <param name="startIndex">Position to start searching from</param>
		/// <param name="count">Number of items to search from the offset indicated</param>
		/// <returns>Items count founded</returns>
		public unsafe int CountOf(ushort item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0) return 0;
			fixed (ushort* px = _items)
				return Mem.Comp.Count(px + startIndex, count, item);
		}



		/// <summary>
		/// Count the ocurrencies of some items indicated from a position until end of the array
		/// </summary>
		/// <param name="items">Items list to search</param>
		/// <param name="startIndex">Position to start searching from</param>
		/// <returns>Items count founded</returns>
		public unsafe int CountOfAny(int startIndex, ushort[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || startIndex == _size) return 0;
			fixed (ushort* px = _items, py = items)
				return Mem.Comp.CountAny(px + startIndex, _size - startIndex, py, length, false);
		}

		/// <summary>
		/// Count the ocurrencies of some items indicated from a position and length
		/// </summary>
		/// <param name="items">Items list to search</param>
		/// <param name="startIndex">Position to start searching from</param>
		/// <param name="count">Number of items to compare from the offset indicated</param>
		/// <returns>Items count founded</returns>
		public unsafe int CountOfAny(int startIndex, int count, ushort[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || count == 0) return 0;
			fixed (ushort* px = _items, py = items)
				return Mem.Comp.CountAny(px + startIndex, count, py, length, false);
		}



		/// <summary>
		/// Count the ocurrencies of some items indicated from a position until end of the array
		/// </summary>
		/// <param name="items">Items list to search</param>
		/// <param name="startIndex">Position to start searching from</param>
		/// <returns>Items count founded</returns>
		public unsafe int CountOfAny(int startIndex, ushort* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size) return 0;
			fixed (ushort* px = _items)
				return Mem.Comp.CountAny(px + startIndex, _size - startIndex, pf, lf, false);
		}

		/// <summary>
		/// Count the ocurrencies of some items indicated from a position and length
		/// </summary>
		/// <param name="items">Items list to search</param>
		/// <param name="startIndex">Position to start searching from</param>
		/// <param name="count">Number of items to compare from the offset indicated</param>
		/// <returns>Items count founded</returns>
		public unsafe int CountOfAny(int startIndex, int count, ushort* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || count == 0) return 0;
			fixed (ushort* px = _items)
				return Mem.Comp.CountAny(px + startIndex, count, pf, lf, false);
		}





		/// <summary>
		/// Compare two collections and return if both are equal.
		/// </summary>
		/// <param name="col2">Array to compare with</param>
		/// <returns>True/False</returns>
		public unsafe bool Equals(UShorts col2)
		{
			if (object.ReferenceEquals(this, col2)) return true;
			if (col2 == null || _size != col2._size) return false;
			if (_size > 1)
				fixed (ushort* p = _items, p2 = col2._items) return Mem.Comp.Equal(p, p2, _size);
			// With size 1, only the first item is compared; with size 0, the collections are
			// equal.
			if (_size == 0 || _items[0] == col2._items[0]) return true; return false;
		}

		/// <summary>
		/// Compare two collections and return if both are equal.
		/// </summary>
		/// <param name="array2">Array to compare with</param>
		/// <returns>True/False</returns>
		public unsafe bool Equals(ushort[] array2)
		{
			int length2 = array2.Length;
			if (length2 > 1)
			{
				// This tests whether array2 is a prefix of the collection, not full equality, so a
				// longer collection still matches.
				if (length2 > _size) return false;
				fixed (ushort* p = _items, p2 = array2) return Mem.Comp.Equal(p, p2, length2);
			}
			// An empty array2 matches any collection.
			if (length2 == 0 || (_size != 0 && array2[0] == _items[0])) return true;
			return false;
		}

		/// <summary>
		/// Compare two collections and return if both are equal.
		/// </summary>
		/// <param name="array2">Array to compare with</param>
		/// <param name="startIndex">Start this position at the original array</param>
		/// <returns>True/False</returns>
		public unsafe bool Equals(ushort[] array2, int startIndex)
		{
			if (startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
			int length2 = array2.Length;
			if (length2 > 1)
			{
				if ((startIndex + length2) > _size) return false;
				fixed (ushort* p = _items, p2 = array2) return Mem.Comp.Equal(p + startIndex, p2, length2);
			}
			if (length2 == 0 || (_size > startIndex && array2[0] == _items[startIndex])) return true;
			return false;
		}

		/// <summary>
		/// Compare two collections and return if both are equal.
		/// </summary>
		/// <param name="array2">Array to compare with</param>
		/// <param name="startIndex">Start this position at the original array</param>
		/// <param name="count">Compare a total of this number of items</param>
		/// <returns>True/False</returns>
		public unsafe bool Equals(ushort* p2, int count)
		{
			if (count > 1)
			{
				if (count > _size) return false;
				fixed (ushort* p = _items) return Mem.Comp.Equal(p, p2, count);
			}
			if (count == 1)
			{ if (_size != 0 && _items[0] == *p2) return true; return false; }
			if (count == 0) return true;
			throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
		}

		/// <summary>
		/// Compare two collections and return if both are equal.
		/// </summary>
		/// <param name="array2">Array to compare with</param>
		/// <param name="startIndex">Start this position at the original array</param>
		/// <param name="count">Compare a total of this number of items</param>
		/// <returns>True/False</returns>
		public unsafe bool Equals(ushort* p2, int startIndex, int count)
		{
			if (startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
			if (count > 1)
			{
				if ((startIndex + count) > _size) return false;
				fixed (ushort* p = _items) return Mem.Comp.Equal(p + startIndex, p2, count);
			}
			if (count == 1)
			{ if (_size > startIndex && _items[startIndex] == *p2) return true; return false; }
			if (count == 0) return true;
			throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
		}



		/// <summary>
		/// Searches one item and return the position at the collection
		/// </summary>
		/// <param name="item">Item to search</param>
		/// <param name="startIndex">First position where the item can be located</param>
		/// <returns>The position of the item founded; (-1) if not exists in all the collection.</returns>
		public unsafe int IndexOf(ushort item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (startIndex == _size) return -1;
			int idx;
			fixed (ushort* px = _items) idx = Mem.Comp.IndexOf(px + startIndex, _size - startIndex, item);
			if (idx == -1) return -1; return idx + startIndex;
		}

		/// <summary>
		/// Searches one item and return the position at the collection
		/// </summary>
		/// <param name="item">Item to search</param>
		/// <param name="startIndex">First position where the item can be located</param>
		/// <param name="count">Number of items to search from the offset indicated</param>
		/// <returns>The position of the item founded; (-1) if not exists in all the collection.</returns>
		public unsafe int IndexOf(ushort item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0) return -1;
			int idx;
			fixed (ushort* px = _items) idx = Mem.Comp.IndexOf(px + startIndex, count, item);
			if (idx == -1) return -1; return idx + startIndex;
		}


		/// <summary>
		/// Searches for one of some items on the collection and return the position.
		/// </summary>
		/// <param name="items">Items list to search</param>
		/// <param name="startIndex">First position where the item can be located</param>
		/// <returns>The position of the item founded; (-1) if not exists in all the collection.</returns>
		public unsafe int IndexOfAny(int startIndex, ushort[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || startIndex == _size) return -1;
			int idx; 
			fixed (ushort* px = _items, py = items)
				idx = Mem.Comp.IndexOfAny(px + startIndex, _size - startIndex, py, length, false);
			if (idx == -1) return -1; return idx + startIndex;
		}

		/// <summary>
		/// Searches for one of some items on the collection and return the position.
		/// </summary>
		/// <param name="items">Items list to search</param>
		/// <param name="startIndex">First position where the item can be located</param>
		/// <param name="count">Number of items to search from the offset indicated</param>
		/// <returns>The position of the item founded; (-1) if not exists in all the collection.</returns>
		public unsafe int IndexOfAny(int startIndex, int count, ushort[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || count == 0) return -1;
			int idx;
			fixed (ushort* px = _items, py = items)
				idx = Mem.Comp.IndexOfAny(px + startIndex, count, py, length, false);
			if (idx == -1) return -1; return idx + startIndex;
		}



		/// <summary>
		/// Searches for one of some items on the collection and return the position.
		/// </summary>
		/// <param name="items">Items list to search</param>
		/// <param name="startIndex">First position where the item can be located</param>
		/// <returns>The position of the item founded; (-1) if not exists in all the collection.</returns>
		public unsafe int IndexOfAny(int startIndex, ushort* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size) return -1;
			int idx; 
			fixed (ushort* px = _items) 
				idx = Mem.Comp.IndexOfAny(px + startIndex, _size - startIndex, pf, lf, false);
			if (idx == -1) return -1; return idx + startIndex;
		}

		/// <summary>
		/// Searches for one of some items on the collection and return the position.
		/// </summary>
		/// <param name="items">Items list to search</param>
		/// <param name="startIndex">First position where the item can be located</param>
		/// <param name="count">Number of items to search from the offset indicated</param>
		/// <returns>The position of the item founded; (-1) if not exists in all the collection.</returns>
		public unsafe int IndexOfAny(int startIndex, int count, ushort* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || count == 0) return -1;
			int idx;
			fixed (ushort* px = _items)
				idx = Mem.Comp.IndexOfAny(px + startIndex, count, pf, lf, false);
			if (idx == -1) return -1; return idx + startIndex;
		}




		/// <summary>
		/// Searches for the last item, from the bottom until the position indicated
		/// </summary>
		/// <param name="item">Item to search</param>
		/// <param name="startIndex">First position where the item can be located</param>
		/// <returns>The position of the item founded; (-1) if not exists in all the collection.</returns>
		public unsafe int LastIndexOf(ushort item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (startIndex == _size) return -1;
			int idx;
			fixed (ushort* px = _items) idx = Mem.Comp.LastIndexOf(px + startIndex, _size - startIndex, item);
			if (idx == -1) return -1; return idx + startIndex;
		}

		/// <summary>
		/// Searches for the last item, from the position indicated and length
		/// </summary>
		/// <param name="item">Item to search</param>
		/// <param name="startIndex">First position where the item can be located</param>
		/// <param name="count">Number of items to search from the offset indicated</param>
		/// <returns>The position of the item founded; (-1) if not exists in all the collection.</returns>
		public unsafe int LastIndexOf(ushort item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0) return -1;
			int idx;
			fixed (ushort* px = _items) idx = Mem.Comp.LastIndexOf(px + startIndex, count, item);
			if (idx == -1) return -1; return idx + startIndex;
		}


		/// <summary>
		/// Searches for one of some items on the collection and return the last position possible, from bottom to top.
		/// </summary>
		/// <param name="items">Items list to search</param>
		/// <param name="startIndex">First position where the item can be located</param>
		/// <returns>The position of the item founded; (-1) if not exists in all the collection.</returns>
		public unsafe int LastIndexOfAny(int startIndex, ushort[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || startIndex == _size) return -1;
			int idx;
			fixed (ushort* px = _items, py = items)
				idx = Mem.Comp.LastIndexOfAny(px + startIndex, _size - startIndex, py, length, false);
			if (idx == -1) return -1; return idx + startIndex;
		}

		/// <summary>
		/// Searches for one of some items on the collection and return the last position possible, from bottom to top.
		/// </summary>
		/// <param name="items">Items list to search</param>
		/// <param name="startIndex">First position where the item can be located</param>
		/// <param name="count">Number of items to search from the offset indicated</param>
		/// <returns>The position of the item founded; (-1) if not exists in all the collection.</returns>
		public unsafe int LastIndexOfAny(int startIndex, int count, ushort[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || count == 0) return -1;
			int idx;
			fixed (ushort* px = _items, py = items)
				idx = Mem.Comp.LastIndexOfAny(px + startIndex, count, py, length, false);
			if (idx == -1) return -1; return idx + startIndex;
		}




		/// <summary>
		/// Searches for one of some items on the collection and return the last position possible, from bottom to top.
		/// </summary>
		/// <param name="items">Items list to search</param>
		/// <param name="startIndex">First position where the item can be located</param>
		/// <returns>The position of the item founded; (-1) if not exists in all the collection.</returns>
		public unsafe int LastIndexOfAny(int startIndex, ushort* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size) return -1;
			int idx;
			fixed (ushort* px = _items)
				idx = Mem.Comp.LastIndexOfAny(px + startIndex, _size - startIndex, pf, lf, false);
			if (idx == -1) return -1; return idx + startIndex;
		}

		/// <summary>
		/// Searches for one of some items on the collection and return the last position possible, from bottom to top.
		/// </summary>
		/// <param name="items">Items list to search</param>
		/// <param name="startIndex">First position where the item can be located</param>
		/// <param name="count">Number of items to search from the offset indicated</param>
		/// <returns>The position of the item founded; (-1) if not exists in all the collection.</returns>
		public unsafe int LastIndexOfAny(int startIndex, int count, ushort* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || count == 0) return -1;
			int idx;
			fixed (ushort* px = _items)
				idx = Mem.Comp.LastIndexOfAny(px + startIndex, count, pf, lf, false);
			if (idx == -1) return -1; return idx + startIndex;
		}




		/// <summary>
		/// To delete all the items equals to the item indicated
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <returns>Items count removed</returns>
		public unsafe int RemoveAll(ushort item)
		{
			if (_size == 0) return 0;
			fixed (ushort* px = _items)
				return Mem.Comp.Remove(false, px, px, _size, out _size, item, false);
		}

		/// <summary>
		/// To delete all the items equals to the item indicated from the position indicated
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <param name="startIndex">First position to start removing</param>
		/// <returns>Items count removed</returns>
		public unsafe int RemoveAll(ushort item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (startIndex == _size) return 0;
			fixed (ushort* px = _items)
			{
				int idx; ushort* ofs = px + startIndex;
				var cr = Mem.Comp.Remove(false, ofs, ofs, (_size - startIndex), out idx, item, false);
				// Removal inside the range pulls later items back, so _size shrinks by the count
				// removed.
				_size -= cr; return cr;
			}
		}

		/// <summary>
		/// To delete all the items equals to the item indicated from the position indicated and a specific length
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <param name="startIndex">First position to start removing</param>
		/// <param name="count">Number of items to search and remove from the offset indicated</param>
		/// <returns>Items count removed</returns>
		public unsafe int RemoveAll(ushort item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0) return 0;
			fixed (ushort* px = _items)
			{
				int idx; ushort* ofs = px + startIndex;
				var cr = Mem.Comp.Remove(false, ofs, ofs, count, out idx, item, false);
				// idx is the compacted end of the searched window, and the untouched items after
				// the window are moved down to close the gap.
				if (cr != 0)
				{ Mem.General.Copy(ofs + count, ofs + idx, _size - (startIndex + count)); _size -= cr; }
				return cr;
			}
		}



		/// <summary>
		/// To delete all the items equals to any of the items founded on the source
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <returns>Items count removed</returns>
		public unsafe int RemoveAllAny(ushort[] items)
		{
			int length = items.Length;
			if (length == 0 || _size == 0) return 0;
			fixed (ushort* px = _items, py = items)
				return Mem.Comp.RemoveAny(false, px, px, _size, out _size, py, length, false, false);
		}

		/// <summary>
		/// To delete all the items equals to any of the items founded on the source from the position indicated
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <param name="startIndex">Start from this position</param>
		/// <returns>Items count removed</returns>
		public unsafe int RemoveAllAny(int startIndex, ushort[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || startIndex == _size) return 0;
			fixed (ushort* px = _items, py = items)
			{
				int idx; ushort* ofs = px + startIndex;
				var cr = Mem.Comp.RemoveAny(false, ofs, ofs, (_size - startIndex), out idx, py, length, false, false);
				_size -= cr; return cr;
			}
		}

		/// <summary>
		/// To delete all the items equals to any of the items founded on the source from the position indicated and a specified length
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <param name="startIndex">Start from this position</param>
		/// <param name="count">Number of items to search and remove from the offset indicated</param>
		/// <returns>Items count removed</returns>
		public unsafe int RemoveAllAny(int startIndex, int count, ushort[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || count == 0) return 0;
			fixed (ushort* px = _items, py = items)
			{
				int idx; ushort* ofs = px + startIndex;
				var cr = Mem.Comp.RemoveAny(false, ofs, ofs, count, out idx, py, length, false, false);
				if (cr != 0)
				{ Mem.General.Copy(ofs + count, ofs + idx, _size - (startIndex + count)); _size -= cr; }
				return cr;
			}
		}



		/// <summary>
		/// To delete all the items equals to any of the items founded on the source
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <returns>Items count removed</returns>
		public unsafe int RemoveAllAny(ushort* pf, int lf)
		{
			if (lf < 1 || _size == 0) return 0;
			fixed (ushort* px = _items)
				return Mem.Comp.RemoveAny(false, px, px, _size, out _size, pf, lf, false, false);
		}

		/// <summary>
		/// To delete all the items equals to any of the items founded on the source from the position indicated
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <param name="startIndex">Start from this position</param>
		/// <returns>Items count removed</returns>
		public unsafe int RemoveAllAny(int startIndex, ushort* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size) return 0;
			fixed (ushort* px = _items)
			{
				int idx; ushort* ofs = px + startIndex;
				var cr = Mem.Comp.RemoveAny(false, ofs, ofs, (_size - startIndex), out idx, pf, lf, false, false);
				_size -= cr; return cr;
			}
		}

		/// <summary>
		/// To delete all the items equals to any of the items founded on the source from the position indicated and a specified length
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <param name="startIndex">Start from this position</param>
		/// <param name="count">Number of items to search and remove from the offset indicated</param>
		/// <returns>Items count removed</returns>
		public unsafe int RemoveAllAny(int startIndex, int count, ushort* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || count == 0) return 0;
			fixed (ushort* px = _items)
			{
				int idx; ushort* ofs = px + startIndex;
				var cr = Mem.Comp.RemoveAny(false, ofs, ofs, count, out idx, pf, lf, false, false);
				if (cr != 0)
				{ Mem.General.Copy(ofs + count, ofs + idx, _size - (startIndex + count)); _size -= cr; }
				return cr;
			}
		}



		/// <summary>
		/// To delete the last item equals to the item indicated, start the search from the bottom to top
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveLastOf(ushort item)
		{
			if (_size == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.LastIndexOf(px, _size, item);
				// RemoveAt runs while px is still pinned, which is fine because it does not
				// reallocate.
				if (idx != -1) RemoveAt(idx);
				return idx;
			}
		}

		/// <summary>
		/// To delete the last item equals to the item indicated, start the search from the bottom to top
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <param name="startIndex">Start the search from this position to until the first position possible</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveLastOf(ushort item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (startIndex == _size) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.LastIndexOf((px + startIndex), _size - startIndex, item);
				// Indices from the search are relative to startIndex, so they are rebased before
				// removing and before returning.
				if (idx != -1) RemoveAt(idx += startIndex);
				return idx;
			}
		}

		/// <summary>
		/// To delete the last item equals to the item indicated, start the search from the bottom to top
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <param name="startIndex">Start the search from this position to until the first position possible</param>
		/// <param name="count">Number of items to search from the offset indicateds</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveLastOf(ushort item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.LastIndexOf((px + startIndex), count, item);
				if (idx != -1) RemoveAt(idx += startIndex);
				return idx;
			}
		}



		/// <summary>
		/// To delete the last item equals to the item indicated, start the search from the bottom to top
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveLastOfAny(ushort[] items)
		{
			int length = items.Length;
			if (length == 0 || _size == 0) return -1;
			fixed (ushort* px = _items, py = items)
			{
				int idx = Mem.Comp.LastIndexOfAny(px, _size, py, length, false);
				if (idx != -1) RemoveAt(idx);
				return idx;
			}
		}

		/// <summary>
		/// To delete the last item equals to the item indicated, start the search from the bottom to top
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <param name="startIndex">Start the search from this position to until the first position possible</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveLastOfAny(int startIndex, ushort[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || startIndex == _size) return -1;
			fixed (ushort* px = _items, py = items)
			{
				int idx = Mem.Comp.LastIndexOfAny(px + startIndex, _size - startIndex, py, length, false);
				if (idx != -1) RemoveAt(idx += startIndex);
				return idx;
			}
		}

		/// <summary>
		/// To delete the last item equals to the item indicated, start the search from the bottom to top
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <param name="startIndex">Start the search from this position to until the first position possible</param>
		/// <param name="count">Number of items to search from the offset indicateds</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveLastOfAny(int startIndex, int count, ushort[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || count == 0) return -1;
			fixed (ushort* px = _items, py = items)
			{
				int idx = Mem.Comp.LastIndexOfAny((px + startIndex), count, py, length, false);
				if (idx != -1) RemoveAt(idx += startIndex);
				return idx;
			}
		}



		/// <summary>
		/// To delete the last item equals to the item indicated, start the search from the bottom to top
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveLastOfAny(ushort* pf, int lf)
		{
			if (lf < 1 || _size == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.LastIndexOfAny(px, _size, pf, lf, false);
				if (idx != -1) RemoveAt(idx);
				return idx;
			}
		}

		/// <summary>
		/// To delete the last item equals to the item indicated, start the search from the bottom to top
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <param name="startIndex">Start the search from this position to until the first position possible</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveLastOfAny(int startIndex, ushort* pf, int lf)
		{

			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.LastIndexOfAny(px + startIndex, _size - startIndex, pf, lf, false);
				if (idx != -1) RemoveAt(idx += startIndex);
				return idx;
			}
		}

		/// <summary>
		/// To delete the last item equals to the item indicated, start the search from the bottom to top
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <param name="startIndex">Start the search from this position to until the first position possible</param>
		/// <param name="count">Number of items to search from the offset indicateds</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveLastOfAny(int startIndex, int count, ushort* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || count == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.LastIndexOfAny((px + startIndex), count, pf, lf, false);
				if (idx != -1) RemoveAt(idx += startIndex);
				return idx;
			}
		}



		/// <summary>
		/// To delete the first item equals to the item indicated, start the search from the top to end
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveOf(ushort item)
		{
			if (_size == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.IndexOf(px, _size, item);
				if (idx != -1) RemoveAt(idx);
				return idx;
			}
		}

		/// <summary>
		/// To delete the first item equals to the item indicated, start the search from the top to end from the position indicated
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <param name="startIndex">Start the search from this position until the last position possible</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveOf(ushort item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (startIndex == _size) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.IndexOf(px + startIndex, _size - startIndex, item);
				if (idx != -1) RemoveAt(idx += startIndex);
				return idx;
			}
		}

		/// <summary>
		/// To delete the first item equals to the item indicated, start the search from the top to end from the position indicated
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <param name="startIndex">Start the search from this position until the last position possible</param>
		/// <param name="count">Number of items to search from the offset indicateds</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveOf(ushort item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.IndexOf(px + startIndex, count, item);
				if (idx != -1) RemoveAt(idx += startIndex);
				return idx;
			}
		}



		/// <summary>
		/// To delete the first item equals to the item indicated, start the search from the top to end
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveOfAny(ushort[] items)
		{
			int length = items.Length;
			if (length == 0 || _size == 0) return -1;
			fixed (ushort* px = _items, py = items)
			{
				int idx = Mem.Comp.IndexOfAny(px, _size, py, length, false);
				if (idx != -1) RemoveAt(idx);
				return idx;
			}
		}

		/// <summary>
		/// To delete the first item equals to the item indicated, start the search from the top to end from the position indicated
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <param name="startIndex">Start the search from this position until the last position possible</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveOfAny(int startIndex, ushort[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || startIndex == _size) return -1;
			fixed (ushort* px = _items, py = items)
			{
				int idx = Mem.Comp.IndexOfAny(px + startIndex, _size - startIndex, py, length, false);
				if (idx != -1) RemoveAt(idx += startIndex);
				return idx;
			}
		}

		/// <summary>
		/// To delete the first item equals to the item indicated, start the search from the top to end from the position indicated
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <param name="startIndex">Start the search from this position until the last position possible</param>
		/// <param name="count">Number of items to search from the offset indicateds</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveOfAny(int startIndex, int count, ushort[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || count == 0) return -1;
			fixed (ushort* px = _items, py = items)
			{
				int idx = Mem.Comp.IndexOfAny(px + startIndex, count, py, length, false);
				if (idx != -1) RemoveAt(idx += startIndex);
				return idx;
			}
		}



		/// <summary>
		/// To delete the first item equals to the item indicated, start the search from the top to end
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveOfAny(ushort* pf, int lf)
		{
			if (lf < 1 || _size == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.IndexOfAny(px, _size, pf, lf, false);
				if (idx != -1) RemoveAt(idx);
				return idx;
			}
		}

		/// <summary>
		/// To delete the first item equals to the item indicated, start the search from the top to end from the position indicated
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <param name="startIndex">Start the search from this position until the last position possible</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveOfAny(int startIndex, ushort* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.IndexOfAny((px + startIndex), _size - startIndex, pf, lf, false);
				if (idx != -1) RemoveAt(idx += startIndex);
				return idx;
			}
		}

		/// <summary>
		/// To delete the first item equals to the item indicated, start the search from the top to end from the position indicated
		/// </summary>
		/// <param name="items">Items list to remove</param>
		/// <param name="startIndex">Start the search from this position until the last position possible</param>
		/// <param name="count">Number of items to search from the offset indicateds</param>
		/// <returns>The position of the item removed</returns>
		public unsafe int RemoveOfAny(int startIndex, int count, ushort* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || count == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.IndexOfAny(px + startIndex, count, pf, lf, false);
				if (idx != -1) RemoveAt(idx += startIndex);
				return idx;
			}
		}



		/// <summary>
		/// To change all the items equals to the item indicated, by a new item
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <returns>Items count replaced</returns>
		public unsafe int ReplaceAll(ushort item, ushort rep)
		{
			if (_size == 0) return 0;
			fixed (ushort* px = _items) return Mem.Comp.Replace(px, _size, item, rep);
		}

		/// <summary>
		/// To change all the items equals to the item indicated by a new item, start the search from the position indicated
		/// </summary>
		/// <param name="item">Item to replace</param>
		/// <param name="rep">Item new</param>
		/// <param name="startIndex">Start from this position</param>
		/// <returns>Items count replaced</returns>
		public unsafe int ReplaceAll(ushort item, ushort rep, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (startIndex == _size) return 0;
			fixed (ushort* px = _items) return Mem.Comp.Replace(px + startIndex, _size - startIndex, item, rep);
		}

		/// <summary>
		/// To change all the items equals to the item indicated by a new item, start the search from the position indicated and a specified length
		/// </summary>
		/// <param name="item">Item to replace</param>
		/// <param name="replace">Replace with this item</param>
		/// <param name="startIndex">Start from this position</param>
		/// <param name="count">Number of items to search and replace from the offset indicated</param>
		/// <returns>Items count replaced</returns>
		public unsafe int ReplaceAll(ushort item, ushort rep, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0) return 0;
			fixed (ushort* px = _items) return Mem.Comp.Replace(px + startIndex, count, item, rep);
		}



		/// <summary>
		/// To change all the items equals some of the items indicated by a new item
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <returns>Items count replaced</returns>
		public unsafe int ReplaceAllAny(ushort rep, ushort[] items)
		{
			int length = items.Length;
			if (length == 0 || _size == 0) return 0;
			fixed (ushort* px = _items, py = items) return Mem.Comp.ReplaceAny(px, _size, py, length, rep, false);
		}

		/// <summary>
		/// To change all the items equals some of the items indicated by a new item, start the search from the position indicated
		/// </summary>
		/// <param name="startIndex">Start from this position</param>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <returns>Items count replaced</returns>
		public unsafe int ReplaceAllAny(int startIndex, ushort rep, ushort[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || startIndex == _size) return 0;
			fixed (ushort* px = _items, py = items)
				return Mem.Comp.ReplaceAny(px + startIndex, _size - startIndex, py, length, rep, false);
		}

		/// <summary>
		/// To change all the items equals to the item indicated by a new item, start the search from the position indicated and a specified length
		/// </summary>
		/// <param name="startIndex">Start from this position</param>
		/// <param name="count">Number of items to search and replace from the offset indicated</param>
		/// <param name="replace">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <returns>Items count replaced</returns>
		public unsafe int ReplaceAllAny(int startIndex, int count, ushort rep, ushort[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || count == 0) return 0;
			fixed (ushort* px = _items, py = items)
				return Mem.Comp.ReplaceAny(px + startIndex, count, py, length, rep, false);
		}


		/// <summary>
		/// To change all the items equals some of the items indicated by a new item
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <returns>Items count replaced</returns>
		public unsafe int ReplaceAllAny(ushort rep, ushort* pf, int lf)
		{
			if (lf < 1 || _size == 0) return 0;
			fixed (ushort* px = _items)
				return Mem.Comp.ReplaceAny(px, _size, pf, lf, rep, false);
		}

		/// <summary>
		/// To change all the items equals some of the items indicated by a new item, start the search from the position indicated
		/// </summary>
		/// <param name="startIndex">Start from this position</param>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <returns>Items count replaced</returns>
		public unsafe int ReplaceAllAny(int startIndex, ushort rep, ushort* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size) return 0;
			fixed (ushort* px = _items)
				return Mem.Comp.ReplaceAny(px + startIndex, _size - startIndex, pf, lf, rep, false);
		}

		/// <summary>
		/// To change all the items equals to the item indicated by a new item, start the search from the position indicated and a specified length
		/// </summary>
		/// <param name="startIndex">Start from this position</param>
		/// <param name="count">Number of items to search and replace from the offset indicated</param>
		/// <param name="replace">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <returns>Items count replaced</returns>
		public unsafe int ReplaceAllAny(int startIndex, int count, ushort rep, ushort* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || count == 0) return 0;
			fixed (ushort* px = _items)
				return Mem.Comp.ReplaceAny(px + startIndex, count, pf, lf, rep, false);
		}



		/// <summary>
		/// To change the last item equals to the item indicated by a new item, start the search from the bottom to top
		/// </summary>
		/// <param name="item">Item to replace</param>
		/// <param name="rep">Replace with this item</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceLastOf(ushort item, ushort rep)
		{
			if (_size == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.LastIndexOf(px, _size, item);
				// Writing through px changes _items directly, so the collection is updated in
				// place.
				if (idx != -1) px[idx] = rep;
				return idx;
			}
		}

		/// <summary>
		/// To change the last item equals to the item indicated by a new item, start the search from the bottom to top
		/// </summary>
		/// <param name="item">Item to replace</param>
		/// <param name="rep">Replace with this item</param>
		/// <param name="startIndex">Start the search from this position to until the first position possible</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceLastOf(ushort item, ushort rep, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (startIndex == _size) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.LastIndexOf(px + startIndex, _size - startIndex, item);
				if (idx != -1) px[idx += startIndex] = rep;
				return idx;
			}
		}

		/// <summary>
		/// To change the last item equals to the item indicated by a new item, start the search from the bottom to top
		/// </summary>
		/// <param name="item">Item to replace</param>
		/// <param name="rep">Replace with this item</param>
		/// <param name="startIndex">Start the search from this position to until the first position possible</param>
		/// <param name="count">Number of items to search and change from the offset indicated</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceLastOf(ushort item, ushort rep, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.LastIndexOf(px + startIndex, count, item);
				if (idx != -1) px[idx += startIndex] = rep;
				return idx;
			}
		}



		/// <summary>
		/// To change the last item equals some of the items indicated by a new item, start the search from the bottom to top
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceLastOfAny(ushort rep, ushort[] items)
		{
			int length = items.Length;
			if (length == 0 || _size == 0) return -1;
			fixed (ushort* px = _items, py = items)
			{
				int idx = Mem.Comp.LastIndexOfAny(px, _size, py, length, false);
				if (idx != -1) px[idx] = rep;
				return idx;
			}
		}

		/// <summary>
		/// To change the last item equals some of the items indicated by a new item, start the search from the bottom to top
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <param name="startIndex">Start the search from this position to until the first position possible</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceLastOfAny(int startIndex, ushort rep, ushort[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || startIndex == _size) return -1;
			fixed (ushort* px = _items, py = items)
			{
				int idx = Mem.Comp.LastIndexOfAny(px + startIndex, _size - startIndex, py, length, false);
				if (idx != -1) px[idx += startIndex] = rep;
				return idx;
			}
		}

		/// <summary>
		/// To change the last item equals some of the items indicated by a new item, start the search from the bottom to top
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <param name="startIndex">Start the search from this position to until the first position possible</param>
		/// <param name="count">Number of items to search and change from the offset indicated</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceLastOfAny(int startIndex, int count, ushort rep, ushort[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || count == 0) return -1;
			fixed (ushort* px = _items, py = items)
			{
				int idx = Mem.Comp.LastIndexOfAny(px + startIndex, count, py, length, false);
				if (idx != -1) px[idx += startIndex] = rep;
				return idx;
			}
		}


		/// <summary>
		/// To change the last item equals some of the items indicated by a new item, start the search from the bottom to top
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceLastOfAny(ushort rep, ushort* pf, int lf)
		{
			if (lf < 1 || _size == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.LastIndexOfAny(px, _size, pf, lf, false);
				if (idx != -1) px[idx] = rep;
				return idx;
			}
		}

		/// <summary>
		/// To change the last item equals some of the items indicated by a new item, start the search from the bottom to top
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <param name="startIndex">Start the search from this position to until the first position possible</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceLastOfAny(int startIndex, ushort rep, ushort* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.LastIndexOfAny(px + startIndex, _size - startIndex, pf, lf, false);
				if (idx != -1) px[idx += startIndex] = rep;
				return idx;
			}
		}

		/// <summary>
		/// To change the last item equals some of the items indicated by a new item, start the search from the bottom to top
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <param name="startIndex">Start the search from this position to until the first position possible</param>
		/// <param name="count">Number of items to search and change from the offset indicated</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceLastOfAny(int startIndex, int count, ushort rep, ushort* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || count == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.LastIndexOfAny(px + startIndex, count, pf, lf, false);
				if (idx != -1) px[idx += startIndex] = rep;
				return idx;
			}
		}



		/// <summary>
		/// To change the first item equals to the item indicated by a new item, start the search from the top to end
		/// </summary>
		/// <param name="item">Item to replace</param>
		/// <param name="rep">Replace with this item</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceOf(ushort item, ushort rep)
		{
			if (_size == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.IndexOf(px, _size, item);
				if (idx != -1) px[idx] = rep;
				return idx;
			}
		}

		/// <summary>
		/// To change the first item equals to the item indicated by a new item, start the search from the top to end
		/// </summary>
		/// <param name="item">Item to replace</param>
		/// <param name="rep">Replace with this item</param>
		/// <param name="startIndex">Start the search from this position until the last position possible</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceOf(ushort item, ushort rep, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (startIndex == _size) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.IndexOf(px + startIndex, _size - startIndex, item);
				if (idx != -1) px[idx += startIndex] = rep;
				return idx;
			}
		}

		/// <summary>
		/// To change the first item equals to the item indicated by a new item, start the search from the top to end
		/// </summary>
		/// <param name="item">Item to replace</param>
		/// <param name="rep">Replace with this item</param>
		/// <param name="startIndex">Start the search from this position until the last position possible</param>
		/// <param name="count">Number of items to search and change from the offset indicated</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceOf(ushort item, ushort rep, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.IndexOf(px + startIndex, count, item);
				if (idx != -1) px[idx += startIndex] = rep;
				return idx;
			}
		}



		/// <summary>
		/// To change the first item equals any of the items indicated by a new item, start the search from the top to end
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceOfAny(ushort rep, ushort[] items)
		{
			int length = items.Length;
			if (length == 0 || _size == 0) return -1;
			fixed (ushort* px = _items, py = items)
			{
				int idx = Mem.Comp.IndexOfAny(px, _size, py, length, false);
				if (idx != -1) px[idx] = rep;
				return idx;
			}
		}

		/// <summary>
		/// To change the first item equals any of the items indicated by a new item, start the search from the top to end
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <param name="startIndex">Start the search from this position until the last position possible</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceOfAny(int startIndex, ushort rep, ushort[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || startIndex == _size) return -1;
			fixed (ushort* px = _items, py = items)
			{
				int idx = Mem.Comp.IndexOfAny(px + startIndex, _size - startIndex, py, length, false);
				if (idx != -1) px[idx += startIndex] = rep;
				return idx;
			}
		}

		/// <summary>
		/// To change the first item equals any of the items indicated by a new item, start the search from the top to end
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <param name="startIndex">Start the search from this position until the last position possible</param>
		/// <param name="count">Number of items to search and change from the offset indicated</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceOfAny(int startIndex, int count, ushort rep, ushort[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int length = items.Length;
			if (length == 0 || count == 0) return -1;
			fixed (ushort* px = _items, py = items)
			{
				int idx = Mem.Comp.IndexOfAny(px + startIndex, count, py, length, false);
				if (idx != -1) px[idx += startIndex] = rep;
				return idx;
			}
		}



		/// <summary>
		/// To change the first item equals any of the items indicated by a new item, start the search from the top to end
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceOfAny(ushort rep, ushort* pf, int lf)
		{
			if (lf < 1 || _size == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.IndexOfAny(px, _size, pf, lf, false);
				if (idx != -1) px[idx] = rep;
				return idx;
			}
		}

		/// <summary>
		/// To change the first item equals any of the items indicated by a new item, start the search from the top to end
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <param name="startIndex">Start the search from this position until the last position possible</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceOfAny(int startIndex, ushort rep, ushort* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.IndexOfAny(px + startIndex, _size - startIndex, pf, lf, false);
				if (idx != -1) px[idx += startIndex] = rep;
				return idx;
			}
		}

		/// <summary>
		/// To change the first item equals any of the items indicated by a new item, start the search from the top to end
		/// </summary>
		/// <param name="rep">Replace with this item</param>
		/// <param name="items">Items list to replace</param>
		/// <param name="startIndex">Start the search from this position until the last position possible</param>
		/// <param name="count">Number of items to search and change from the offset indicated</param>
		/// <returns>The position of the item replaced</returns>
		public unsafe int ReplaceOfAny(int startIndex, int count, ushort rep, ushort* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || count == 0) return -1;
			fixed (ushort* px = _items)
			{
				int idx = Mem.Comp.IndexOfAny(px + startIndex, count, pf, lf, false);
				if (idx != -1) px[idx += startIndex] = rep;
				return idx;
			}
		}




		/// <summary>
		/// Compare if the ending of the array is equals
		/// </summary>
		/// <param name="array2">Array to compare with</param>
		/// <returns>True if the end of the array is equal to the last items</returns>
		public unsafe bool EndsWith(ushort[] array2)
		{
			int length2 = array2.Length;
			if (length2 > 1)
			{
				if (length2 > _size) return false;
				fixed (ushort* p = _items, p2 = array2)
					return Mem.Comp.Equal((p + (_size - length2)), p2, length2);
			}
			// For a single item, this compares with the last item, and it needs a non-empty
			// collection.
			if (length2 == 0 || (_size != 0 && array2[0] == _items[_size - 1])) return true;
			return false;
		}



		/// <summary>
		/// Compare if the ending of the array is equals
		/// </summary>
		/// <param name="p2">Pointer to the array to compare with</param>
		/// <param name="count">Lenth total to compare segment going from the end to the begining</param>
		/// <returns></returns>
		public unsafe bool EndsWith(ushort* p2, int count)
		{
			if (count > 1)
			{
				if (count > _size) return false;
				fixed (ushort* p = _items) return Mem.Comp.Equal((p + (_size - count)), p2, count);
			}
			// With one item, it checks only the last slot. A negative count throws.
			if (count == 1) { if (_size != 0 && _items[_size - 1] == *p2) return true; return false; }
			if (count == 0) return true;
			throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
		}



		/// <summary>
		/// Compare if the begining of the array is equals
		/// </summary>
		/// <param name="array2">Array to compare with</param>
		/// <returns>True if the begining of the array is equal to the first items</returns>
		public bool StartsWith(ushort[] array2)
		{ return Equals(array2); }

		/// <summary>
		/// Compare if the begining of the array is equals
		/// </summary>
		/// <param name="p2">Pointer to the array to compare with</param>
		/// <param name="count">Lenth total to compare segment going from the end to the begining</param>
		/// <returns></returns>
		public unsafe bool StartsWith(ushort* p2, int count)
		{ return Equals(p2, count); }

		#endregion





	//-------------------------[ Ops with Streams (5/4)]
	
	
		
		/// <summary>
		/// Appends N amount of items taken from the stream.
		/// </summary>
		/// <param name="stream">A stream</param>
		/// <param name="maxCount">Items count to read from the stream, if is (negative) the stream will be fully readed.</param>
		/// <param name="close">The stream will be closed after read.</param>
		/// <returns>Count of items readed from the stream.</returns>
		public unsafe int Append(System.IO.Stream stream, int maxCount, bool close)
		{
			// This converts maxCount to a number of 2-byte items. A negative value means the rest
			// of the stream.
			Uti.Serializer.CalcStreamReadItems(stream, ref maxCount, 2);
			if (maxCount != 0) {
				EnsureAppend(maxCount);
				// The read may return fewer items than were asked for, so only the count actually
				// read is added to _size.
				fixed (ushort* pi = _items) maxCount = Uti.Serializer.StreamReadItems(stream, close, pi + _size, maxCount, 2, null, 0);
				_size += maxCount;
			}
			else if (close) stream.Close(); return maxCount;
		}


		/// <summary>
		/// Replace the content of an array with another from a simple stream
		/// </summary>
		/// <param name="stream">Stream to read from.</param>
		/// <param name="maxLR">Ammount of bytes to read from the stream.</param>
		/// <param name="close">Close the stream immediately after read it is finished, or anticipated.</param>
		/// <param name="startIndex">Start to replace/add the stream content at this position.</param>
		/// <returns></returns>
		public int ReplaceRange(int startIndex, System.IO.Stream stream, int maxLR, bool close)
		{
			if (startIndex < 0 || startIndex > _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY); 
			// Everything from startIndex onward is dropped before the read, so a failed read
			// leaves the collection truncated.
			_size = startIndex;
			return Append(stream, maxLR, close);
		}


		/// <summary>
		/// Replace the content of an array with a nested segment of a stream
		/// </summary>
		/// <param name="stream">Stream to read from.</param>
		/// <param name="maxLR">Ammount of bytes to read from the stream.</param>
		/// <param name="close">Close the stream immediately after read it is finished, or anticipated.</param>
		/// <param name="startIndex">Start to replace/add the stream content at this position.</param>
		/// <param name="count">Number of items to discard from the this array and fill with the replacement.</param>
		public unsafe int ReplaceRange(int startIndex, int count, System.IO.Stream stream, int maxLR, bool close)
		{
			if (count >= 1)
			{
				if (startIndex >= 0)
				{
					int endex = startIndex + count;
					// An end that equals _size is sent to the tail-replace overload, and an end
					// beyond _size throws.
					if (endex < _size)
					{
						// This turns maxLR into the number of 2-byte items to read, using the
						// stream, before any space is reserved.
						Uti.Serializer.CalcStreamReadItems(stream, ref maxLR, 2);
						if (maxLR > count)
						{
							// Opens the gap past the replaced range first, so the read can write
							// maxLR items straight into place starting at startIndex.
							Reserve(startIndex + count, maxLR - count);
							fixed (ushort* pi = _items) endex = Uti.Serializer.StreamReadItems(stream, close, pi + startIndex, maxLR, 2, null, 0);
							// A short read leaves reserved slots unfilled, so the part that was
							// not read is cut back out.
							if (endex != maxLR) RemoveRange(startIndex + endex, maxLR - endex);
							return endex;
						}
						else
						{
							if (maxLR != 0)
								fixed (ushort* pi = _items)
									maxLR = Uti.Serializer.StreamReadItems(stream, close, pi + startIndex, maxLR, 2, null, 0);
							else if (close) stream.Close();
							// The replaced range was longer than what was read, so the leftover
							// old items are removed. When nothing was read, the whole range is
							// removed.
							if (maxLR < count) RemoveRange(startIndex + maxLR, count - maxLR);
							return maxLR;
						}
					}
					else if (endex == _size)
						return ReplaceRange(startIndex, stream, maxLR, close);
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.SUPERIOR_ARRAY);
				}
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
			}
			else if (count == 0)
				return Insert(startIndex, stream, maxLR, close);
			throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
		}

		
		
		
		
	//-------------------------[ Ops with bytes (4/4)]
		
		
		
		/// <summary>
		/// Copies all the items to the target collection
		/// </summary>
		/// <param name="col">Collection Destination</param>
		public unsafe int BytesWrite(Bytes col)
		{ 
			if (_size != 0)
			{ int length = _size * 2;
				// Each item is written as 2 bytes in memory order. The return value is the byte
				// count, not the item count.
				fixed (ushort* px = _items) col.Append((byte*)px, length); return length; }
				return 0;
		}

		/// <summary>
		/// Copies a range to the target collection
		/// </summary>
		/// <param name="col">Collection Destination</param>
		/// <param name="startIndex">Start position to copy from the original</param>
		/// <param name="count">Total items to copy targetting the amount of bytes to copy after the convertion</param>
		public unsafe int BytesWrite(Bytes col, int startIndex, int count)
		{
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// Here count becomes bytes, so it is doubled, and the doubled value is what is
			// returned.
			if (count != 0) { count *= 2;
				fixed (ushort* px = _items) col.Append((byte*)(px + startIndex), count); } return count;
		}




		/// <summary>
		/// Append a N amount of bytes as items of this collection.
		/// </summary>
		/// <param name="bytes">Pointer to the memory block with the data to append.</param>
		/// <param name="bytesCount">Total of bytes to append.</param>
		public unsafe int Append(byte* bytes, int bytesCount)
		{
			// An odd trailing byte is ignored. For example, 7 bytes gives 3 items.
			bytesCount /= 2;
			if (bytesCount != 0) Append((ushort*)bytes, bytesCount);
			return bytesCount;
		}

		/// <summary>
		/// Inserts a N amount of bytes as items of this collection.
		/// </summary>
		/// <param name="startIndex">Start index position to insert from.</param>
		/// <param name="bytes">Pointer to the memory block with the data to insert.</param>
		/// <param name="bytesCount">Total of bytes to insert.</param>
		public unsafe int Insert(int startIndex, byte* bytes, int bytesCount)
		{
			// The byte count is halved to items, so an odd last byte is left out of the insert.
			bytesCount /= 2;
			if (bytesCount != 0) Insert(startIndex, (ushort*)bytes, bytesCount);
			return bytesCount;
		}

		/// <summary>
		/// Replace the content of this collection with a N amount of bytes.
		/// </summary>
		/// <param name="startIndex">Start index position to replace with the added items.</param>
		/// <param name="bytes">Pointer to the memory block with the bytes to reallocate as items.</param>
		/// <param name="bytesCount">Total of bytes to replace.</param>
		public unsafe int ReplaceRange(int startIndex, byte* bytes, int bytesCount)
		{
			// Only whole 2-byte items replace the tail; a zero item count leaves the collection
			// unchanged.
			bytesCount /= 2;
			if (bytesCount != 0) ReplaceRange(startIndex, (ushort*)bytes, bytesCount);
			return bytesCount;
		}

		/// <summary>
		/// Replace the content of an array with new bytes
		/// </summary>
		/// <param name="startIndex">Starting position to remove and Replace.</param>
		/// <param name="count">Items to remove at this collection and replace with the new bytes.</param>
		/// <param name="bytes">Pointer to the memory block with the bytes to replace with to  bytes.</param>
		/// <param name="bytesCount">Total of bytes to replace with.</param>
		public unsafe int ReplaceRange(int startIndex, int count, byte* bytes, int bytesCount)
		{
			// The return value is the number of items written, not bytes.
			bytesCount /= 2;
			if (bytesCount != 0) ReplaceRange(startIndex, count, (ushort*)bytes, bytesCount);
			return bytesCount;
		}




	//-------------------------[  ]


	}
}
