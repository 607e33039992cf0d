/*
 * Keeps 16-bit signed values in a growable array `_items`, whose first `_size` slots are the list
 * and whose remaining slots up to `_cap` are spare room. Appends get room through `EnsureAppend`
 * and inserts through `Reserve`, and both take their new capacity from `newMinCap`, whose headroom
 * depends on the current length and on how many items are coming. Overwrites, inserts and
 * replacements are built by opening slots with `Reserve` and filling them with the `Set`
 * overloads. Removals go through `RemoveAt`, `RemoveRange` or the `Comp` helpers. Bulk work pins
 * the array with `fixed` and passes raw pointers to the `General`, `Comp`, `Sort` and `Serializer`
 * helpers. The reference constructor and the `Array` setter share a caller's array instead of
 * copying it.
 */
using System;
using System.IO;
using LorviTro.Mem;
using LorviTro.Uti;
using LorviTro.Lit;
using LorviTro.Arr;

namespace LorviTro.Col
{
/// <summary>
/// <see cref="short"/> list with several features.
/// </summary>
public sealed unsafe partial class Shorts
	{
	/// <summary>
	/// Default capacity granularity.
	/// </summary>
	public const int DefaultCapacity=8;
	/// <summary>
	/// Extra slots added on top of a requested item count: `round` passes minItems+sumCap, the
	/// array-copying constructors use it as the default extraCap, and the `ArrayCopy` setter adds
	/// it when it must reallocate.
	/// </summary>
	const int sumCap=4;
	/// <summary>
	/// Number of live elements. Slots 0.._size-1 of `_items` hold the list, and the bounds checks
	/// in this class compare against this field, not against the array length.
	/// </summary>
	int _size;
	/// <summary>
	/// Tracked capacity. It is assigned together with `_items` when the array is replaced, and it
	/// is 0 while no storage exists. Growth decisions compare `_size` against this field rather
	/// than reading the array length.
	/// </summary>
	int _cap;
	/// <summary>
	/// Option bits. Bit 256 stores `AppendExact`, and it is the only bit this code reads or writes.
	/// </summary>
	uint _flags;
	/// <summary>
	/// Backing store. It is null when capacity is 0, and it can be an array the caller also holds,
	/// after the reference constructor or the `Array` setter.
	/// </summary>
	short[] _items;
	/// <summary>
	/// Initializes a new instance of the <see cref="Shorts"/> class.
	/// </summary>
	public Shorts()
		{
		}
	/// <summary>
	/// Initializes a new instance of the <see cref="Shorts"/> class specifying the initial capacity.
	/// </summary>
	/// <param name="cap">Initial capacity</param>
	public Shorts(int cap)
		{
		// A zero capacity leaves `_items` null and `_cap` at 0, so the first append allocates
		// through `EnsureAppend` and `newMinCap`.
		if(cap != 0)
			{
			_items=new short[cap];
			_cap=cap;
			}
		}
	/// <summary>
	/// Initializes a new instance of the <see cref="Shorts"/> class setting the Append method to append exact length.
	/// </summary>
	/// <param name="appendExact">Append exact length</param>
	public Shorts(bool appendExact)
		{
		// Only sets the AppendExact bit. No array is allocated until the first append.
		if(appendExact)
			_flags|=256u;
		}
	/// <summary>
	/// Initializes a new instance of the <see cref="Shorts"/> class setting the Append method to append exact length.
	/// </summary>
	/// <param name="appendExact">Append exact length</param>
	/// <param name="cap">Initial capacity</param>
	public Shorts(bool appendExact,int cap):this(cap)
		{
		// The chained constructor has already allocated cap slots, so this step only switches
		// growth to the exact rule in `newMinCap`.
		if(appendExact)
			_flags|=256u;
		}
	/// <summary>
	/// Initializes a new instance of the <see cref="Shorts"/> class specifying the initial capacity and initial length.
	/// </summary>
	/// <param name="cap">Initial capacity</param>
	/// <param name="count">Initial length</param>
	public Shorts(int cap,int count)
		{
		// count must lie in 0..cap. The list can therefore start with count zero-valued slots
		// already counted as live.
		if(count<0 || count>cap)
			throw new ArgumentOutOfRangeException("cap,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			
		// With cap 0 (and therefore count 0) nothing is allocated. Otherwise the first count slots
		// of the fresh array become the list; for example (10,3) gives three 0 values and room for
		// seven more.
		if(cap!=0)
			{
			_items=new short[cap];
			_size=count;
			_cap=cap;
			}
		}
	/// <summary>
	/// Initializes a new instance of the <see cref="Shorts"/> class specifying the initial capacity and optionally setting the length to the capacity.
	/// </summary>
	/// <param name="cap">Initial capacity</param>
	/// <param name="countCap">If true, the length is set to the capacity</param>
	public Shorts(int cap,bool countCap)
		{
		// With countCap true every slot is live at once, and each holds 0 from the new array.
		if(cap!=0)
			{
			_items=new short[cap];
			_cap=cap;
			// Without countCap the list starts empty with cap slots of room.
			if(countCap)
				_size=cap;
			}
		}
	/// <summary>
	/// Create new <see cref="Shorts"/>.
	/// </summary>
	/// <param name="arr">Array with initial values</param>
	/// <param name="asRef">Pass array as <b>reference</b> (and <b>NOT</b> copy)?</param>
	public Shorts(short[] arr,bool asRef):this(arr,asRef,arr==null ? 0 : arr.Length){}
	/// <summary>
	/// Create new <see cref="Shorts"/>.
	/// </summary>
	/// <param name="arr">Array</param>
	/// <param name="asRef">Pass array as <b>reference</b> (and <b>NOT</b> copy)?</param>
	/// <param name="iLength">Initial length to use (minimun length 0)</param>
	public Shorts(short[] arr,bool asRef,int iLength)
		{
		// There are three outcomes. A positive length with an array either shares the array or
		// copies it. A zero length keeps the list empty, adopting the array as spare room when
		// asRef is set. Anything else, including a negative length, a null array with a positive
		// length, or a shared array shorter than iLength, reaches the exception at the end.
		if(iLength>0 && arr!=null)
			{
			if(asRef)
				{
				// Capacity is taken from the whole caller array, not from iLength, so the unused
				// tail of arr becomes room for later appends.
				_cap=arr.Length;
				if(iLength<=_cap)
					{
					// The caller's array is used directly. Writes through the list or through arr
					// are seen by both, until growth makes the list move to a new array.
					_items=arr;
					_size=iLength;
					return;
					}
				}
			else
				{
				// The copied form adds sumCap before rounding. For example, iLength 10 passes 14
				// and DefaultCapacity 8 to `Calc.MultMajor` with false, whereas `round` passes
				// true.
				_cap=Calc.MultMajor(iLength+sumCap,DefaultCapacity,false);
				_size=iLength;
				// `ArrGeneral.Clone` builds a new array `_cap` long holding the first iLength
				// items of arr, so later changes to arr do not reach the list.
				_items=ArrGeneral.Clone(arr,0,iLength,0,_cap);
				return;
				}
			}
		else if(iLength==0)
			{
			// An empty list can still adopt the caller's array as capacity when asRef is set.
			// Otherwise it stays without storage.
			if(asRef && arr!=null)
				{
				_items=arr;
				_cap=arr.Length;
				}
			return;
			}
		// Reached for a negative iLength, a positive iLength with a null arr, or asRef with
		// iLength larger than arr.Length.
		throw new ArgumentOutOfRangeException("iLength",iLength,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
	/// <summary>
	/// Initializes a new instance of the <see cref="Shorts"/> class with the elements copied from arr, extra capacity = 4.
	/// </summary>
	/// <param name="arr">Initial values</param>
	public Shorts(short[] arr):this(arr,0,arr==null ? 0 : arr.Length,sumCap){}
	/// <summary>
	/// Initializes a new instance of the <see cref="Shorts"/> class with the elements copied from the first parameter arr, extra capacity = 4.
	/// </summary>
	/// <param name="arr">Initial values</param>
	/// <param name="count">Count to copy from <paramref name="arr">arr</paramref></param>
	public Shorts(short[] arr,int count):this(arr,0,count,sumCap){}
	/// <summary>
	/// Initializes a new instance of the <see cref="Shorts"/> class with the elements copied from the first parameter arr, extra capacity = 4.
	/// </summary>
	/// <param name="arr">Initial values</param>
	/// <param name="arrIndex">Index of <paramref name="arr">arr</paramref> to start to copy</param>
	/// <param name="count">Count to copy from <paramref name="arr">arr</paramref></param>
	public Shorts(short[] arr,int arrIndex,int count):this(arr,arrIndex,count,sumCap){}
	/// <summary>
	/// Initializes a new instance of the <see cref="Shorts"/> class with the elements copied from the first parameter arr.
	/// </summary>
	/// <param name="arr">Initial values</param>
	/// <param name="arrIndex">Index of <paramref name="arr">arr</paramref> to start to copy</param>
	/// <param name="count">Count to copy from <paramref name="arr">arr</paramref></param>
	/// <param name="extraCap">Extra capacity</param>
	public Shorts(short[] arr,int arrIndex,int count,int extraCap)
		{
		// The source range arrIndex..arrIndex+count-1 must lie inside arr. A zero count is
		// accepted only with arrIndex 0, in the next branch.
		if(count>0 && arrIndex>-1 && arrIndex+count<=arr.Length)
			{
			// Capacity is count plus extraCap passed through `Calc.AddIfOdd`; with the default
			// extraCap of 4 and count 5, the argument is 9.
			_items=new short[_cap=Uti.Calc.AddIfOdd(extraCap+count)];
			// Both arrays are pinned so that `General.Copy` can move count shorts from the offset
			// source into slot 0 onward of the new storage.
			fixed(short* pr=arr)
			fixed(short* ls=_items)
			General.Copy(pr+arrIndex,ls,count);
			_size=count;
			}
		else if(count==0 && arrIndex==0)
			{
			// An empty copy still preallocates extraCap slots when extraCap is positive. A null
			// arr is accepted on this path because arr is never read, which is how `Shorts(null)`
			// yields an empty list.
			if(extraCap>0)
				{
				_cap=Uti.Calc.AddIfOdd(extraCap);
				_items=new short[_cap];
				}
			return;
			}
		else
			throw new ArgumentOutOfRangeException("arrIndex,count,extraCap",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
	/// <summary>
	/// Shared rounding step. It adds sumCap to the requested item count and passes the sum with
	/// DefaultCapacity to `Calc.MultMajor`; for example, round(200) calls MultMajor(204,8,true).
	/// </summary>
	int round(int minItems)
		{
		return Calc.MultMajor(minItems+sumCap,DefaultCapacity,true);
		}
	/// <summary>
	/// Computes the capacity for adding sum items to `_size` items. Every branch hands `round` a
	/// figure of at least `_size`+sum, or returns 4 for a first single item, so the caller can
	/// always write the new items. The headroom percentage falls as the list grows, so large lists
	/// stop doubling.
	/// </summary>
	int newMinCap(int sum)
		{
		// With AppendExact the only headroom is what `round` adds; for example, 100 items plus 10
		// gives round(110).
		if(AppendExact)
			return round(_size+sum);
		// Single-item growth depends on the current length. For example, `_size` 100 gives
		// round(200), `_size` 10000 gives round(15000) and `_size` 300000 gives round(375000).
		if(sum==1)
			{										// Add(item)
			// The first single item returns capacity 4 directly without `round`, so a list filled
			// one item at a time from empty starts with 4 slots.
			if(_size==0)
				return 4;
			if(_size<=8192)
				return round(_size<<1);				   // 100%
			if(_size<=262144)
				return round(_size+(_size>>1));		   // 50%
			if(_size<=2097152)
				return round(_size+(_size>>2));		   // 25% 1.25x
			if(_size<=16777216)
				return round(_size+(_size>>3));		   // 12.5% 1.125x
			return round(_size+(_size>>4));			   // 6.25%
			}
		// A bulk add into an empty list is sized by sum alone. For example, sum 5 gives round(13),
		// sum 100 gives round(200) and sum 1000 gives round(1500).
		if(_size==0)
			{										// AddRange(items) empty
			if(sum<=8)
				return round(sum+8);			    // sum+8
			if(sum<=256)
				return round(sum<<1);				// 100%
			if(sum<=8192)
				return round(sum+(sum>>1));		   	// sum+50%
			if(sum<=262144)
				return round(sum+(sum>>2));			// sum+25%
			if(sum<=2097152)
				return round(sum+(sum>>3));			// sum+12.5%
			return round(sum+(sum>>4));				// sum+6.25%
			}
		// Small batches, or batches smaller than the list, grow relative to `_size`. For example,
		// `_size` 100 with sum 10 takes round(200), while `_size` 4 with sum 6 takes
		// round(4+2+6)=round(12).
		if(sum<=8 || _size>sum)
			{										// AddRange(items)
			if(_size<=8192)
				{
				// When the list is larger than the batch, doubling the list already covers
				// `_size`+sum.
				if(_size>sum)
					return round(_size<<1);
				return round(_size+(_size>>1)+sum);	// 50%
				}
			if(_size<=262144)
				return round(_size+(_size>>2)+sum);	// 25%
			if(_size<=2097152)
				return round(_size+(_size>>3)+sum);	// 12.5%
			if(_size<=16777216)
				return round(_size+(_size>>4)+sum);	// 6.25%
			return round(_size+(_size>>5)+sum);		// 3.125%
			}
		else
			{										// AddRange(items)
			// A batch larger than 8 items and at least as large as the list gets a small margin on
			// `_size` plus the whole batch. For example, `_size` 100 with sum 200 gives
			// round(100+12+200)=round(312).
			if(_size<=8192)
				return round(_size+(_size>>3)+sum);	// 12.5%
			if(_size<=262144)
				return round(_size+(_size>>4)+sum);	// 6.25%
			if(_size<=2097152)
				return round(_size+(_size>>5)+sum);	// 3.125%
			// Beyond 2097152 items a large batch gets no margin beyond what `round` adds.
			return round(_size+sum);
			}
		}
	/// <summary>
	/// Allocates through `round` for at least minItems and records the length in `_cap`. The caller
	/// copies any contents and assigns `_items`.
	/// </summary>
	short[] newArrayMin(int minItems)
		{
		return new short[_cap=round(minItems)];
		}
	/// <summary>
	/// Like `newArrayMin`, but sized by `newMinCap` for adding sumItems, so it depends on the
	/// current `_size`. The caller copies the old data before replacing `_items`.
	/// </summary>
	short[] newArraySum(int sumItems)
		{
		return new short[_cap=newMinCap(sumItems)];
		}
	/// <summary>
	/// Replaces the backing array with one of exactly items slots and copies the `_size` live
	/// values into it. items is used as given, with no rounding, and must be at least `_size`.
	/// </summary>
	void setCapacity(int items)
		{
		short[] gm=new short[items];
		// The copy, and the pin of a possibly null `_items`, are skipped for an empty list.
		if(_size!=0)
			fixed(short* v0=_items)
			fixed(short* v1=gm)
			General.Copy(v0,v1,_size);
		_items=gm;
		_cap=items;
		}
		#region PROPERTIES
		/// <summary>
		/// Append the exact element count to the length even if the capacity is duplicated.
		/// </summary>
		public bool AppendExact
			{
			get
				{
				// Reads bit 256 of `_flags`. `newMinCap` checks this property on every growth.
				return (_flags&256u)!=0;
				}
			set
				{
				if(value)
					_flags|=256u;
				else
					_flags&=~256u;
				}
			}
		/// <summary>
		/// Get or set the internal array, the length is the capacity instead of <see cref="Length">Length</see>.
		/// </summary>
		public short[] Array
			{
			get
				{
				// Returns the backing array itself, including the unused slots past Length, so
				// changes made through it are seen by the list.
				return _items;
				}
			set
				{
				// Adopts the given array without copying and makes every slot live, so Length
				// becomes value.Length. A null value empties the list and drops its storage.
				_cap=value==null ? 0 : value.Length;
				_size=_cap;
				_items=value;
				}
			}
		/// <summary>
		/// Get a compact internal array, the length is <see cref="Length">Length</see>.
		/// </summary>
		public short[] ArrayCompact
			{
			get
				{
				// With no storage, the shared empty array is returned instead of allocating.
				if(_cap==0)
					return ArrGeneral.ArrayEmptyShort;
				// With spare capacity a trimmed copy is returned, and writes to it do not reach
				// the list. When the list is full, the backing array itself is returned and writes
				// do reach it.
				if(_size!=_cap)
					return ArrGeneral.Clone(_items,0,_size,0,_size);
				return _items;
				}
			}
		/// <summary>
		/// Get or set a copy of the internal array, if the setter value is null, the list will be cleared.
		/// </summary>
		public short[] ArrayCopy
			{
			get
				{
				// A non-empty list always yields a new array, so the caller may change it freely.
				if(_size==0)
					return ArrGeneral.ArrayEmptyShort;
				return ArrGeneral.Clone(_items,0,_size,0,_size);
				}
			set
				{
				// A null value sets Length to 0 but keeps the current buffer as capacity.
				_size=value==null ? 0 : value.Length;
				if(_size!=0)
					{
					// Reallocates only when capacity is too small. Old contents are not copied
					// because every live slot is overwritten next. `newArrayMin` adds sumCap again
					// through `round`, so 20 items call MultMajor(28,8,true).
					if(_cap<_size)
						_items=newArrayMin(_size+sumCap);
					// Copies value into slot 0 onward, so the list keeps no reference to value.
					fixed(short* ls=value,rs=_items)
					General.Copy(ls,rs,_size);
					}
				}
			}
		/// <summary>
		/// Get or set the capacity of the list, the capacity can only increment.
		/// </summary>
		public int Capacity
			{
			get
				{
				return _cap;
				}
			set
				{
				// Requests at or below the current capacity are ignored. Growth goes through
				// `round`, so Capacity=100 calls `setCapacity` with the result of
				// MultMajor(104,8,true).
				if(value>_cap)
					{
					setCapacity(round(value));
					}
				}
			}
		/// <summary>
		/// Get or set the length of the array.
		/// </summary>
		public int Length
			{
			get
				{
				return _size;
				}
			set
				{
				// Length can grow up to Capacity without clearing. Slots revealed this way hold
				// whatever was last stored in them, or 0 if they were never written.
				if(value<=_cap && value>=0)
					_size=value;
				else
					throw new ArgumentOutOfRangeException("value",value,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				}
			}
		/// <summary>
		/// Gets or sets the value at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		public short this[int index]
			{
			get
				{
				// Only the upper bound is checked here. A negative index reaches the array access,
				// which throws IndexOutOfRangeException.
				if(_size<=index)
					throw new ArgumentOutOfRangeException("index",index,Errors.SUPERIOR_ARRAY);
				return _items[index];
				}
			set
				{
				// Like the getter, the setter requires index to be below Length, not just below
				// Capacity.
				if(index<_size)
					_items[index]=value;
				else
					throw new ArgumentOutOfRangeException("index",index,Errors.SUPERIOR_ARRAY);
				}
			}
		/// <summary>
		/// Index of a pointer.
		/// </summary>
		/// <param name="pointer">Pointer of <see cref="Array">Array</see> or one item of <see cref="Array">Array</see>.</param>
		/// <param name="allCapacity">If true, the index will be allowed in all the capacity.</param>
		/// <returns>The returned index</returns>
		public int PointerIndex(void* pointer,bool allCapacity)
			{
			// With capacity 0 there is no array to measure the pointer against.
			if(_cap==0)
				throw new InvalidOperationException(Errors.ARRAY_EMPTY);
			fixed(short* ls=_items)
				{
				// The byte distance from the pinned start of `_items`, divided by the 2-byte
				// element size, gives the element index; a pointer 6 bytes past the start gives 3.
				long index=((long)pointer-(long)ls)/2;
				// Negative indices are rejected. An index at or past Length is accepted only when
				// allCapacity is set and the index is still below Capacity.
				if(index<0 || (index>=_size && (index>=_cap || !allCapacity)))
					throw new InvalidOperationException(Errors.ARRAY_POINTER_ERROR);
				else
					return (int)index;
				}
			}
		#endregion
		#region METHODS
		#region ADD
		/// <summary>
		/// Add an element. Duplicates the internal capacity <i>if</i> the actual items + 1 &gt; Capacity (if <see cref="AppendExact">AppendExact</see> is false).
		/// </summary>
		/// <param name="item">Element to add</param>
		public void Append(short item)
			{
			// Guarantees one free slot before the post-increment write; at `_size`==`_cap` the
			// write would otherwise land past the array.
			EnsureAppend();
			_items[_size++]=item;
			}
		/// <summary>
		/// Add a bulk fill. Duplicates the internal capacity <i>if</i> the actual items + count &gt; Capacity (if <see cref="AppendExact">AppendExact</see> is false).
		/// </summary>
		/// <param name="item">Value of items to fill</param>
		/// <param name="count">Number of items with the same value</param>
		public void Append(short item,int count)
			{
			// A zero value is routed to `AppendBlank`, which clears the new slots with
			// `General.Clean` instead of filling them. Either way the result is count zeros.
			if(item==0)
				{
				AppendBlank(count);
				return;
				}
			// Zero count adds nothing, and a single item takes the single-item path, so the sum-1
			// growth rule of `newMinCap` applies to it.
			if(count>1)
				{
				// Makes room first, then fills count slots from the old end, and advances `_size`
				// only after the fill.
				EnsureAppend(count);
				fixed(short* ls=_items)
					General.Fill(ls+_size,count,item);
				_size+=count;
				}
			else if(count==1)
				Append(item);
			else if(count<0)
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			}
		/// <summary>
		/// Add an blank element. Duplicates the internal capacity <i>if</i> the actual items + 1 &gt; Capacity (if <see cref="AppendExact">AppendExact</see> is false).
		/// </summary>
		public void AppendBlank()
			{
			EnsureAppend();
			_items[_size++]=0;
			}
		/// <summary>
		/// Add an blank element multiples times. Duplicates the internal capacity <i>if</i> the actual items + count &gt; Capacity (if <see cref="AppendExact">AppendExact</see> is false).
		/// </summary>
		/// <param name="count">The number of items to add</param>
		public void AppendBlank(int count)
			{
			// Same split as the filling Append: a batch is cleared in place after growth, a single
			// item goes to `AppendBlank()`, zero does nothing and a negative count throws.
			if(count>1)
				{
				EnsureAppend(count);
				fixed(short* ls=_items)
					General.Clean(ls+_size,count);
				_size+=count;
				}
			else if(count==1)
				AppendBlank();
			else if(count<0)
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			}
		/// <summary>
		/// <see cref="Shorts.Append(short[],int,int)">Append array to array list</see> with utility.
		/// </summary>
		/// <param name="arr">Array to append</param>
		public void Append(short[] arr)
			{
			// arr must not be null. An empty array adds nothing and is never pinned.
			int length=arr.Length;
			if(length!=0)
				fixed(short* pr=arr)
					Append(pr,length);
			}
		/// <summary>
		/// <see cref="Shorts.Append(short*,int)">Append array to array list</see> from 0 with utility.
		/// </summary>
		/// <param name="arr">Array to append</param>
		/// <param name="count">Number of elements to append</param>
		public void Append(short[] arr,int count)
			{
			// Only the upper bound is checked here. A negative count passes and is rejected by
			// `Append(short*,int)`.
			if(arr.Length<count)
				throw new ArgumentOutOfRangeException("count",count,Errors.SUPERIOR_ARRAY);
			if(count!=0)
				fixed(short* pr=arr)
					Append(pr,count);
			}
		/// <summary>
		/// <see cref="Shorts.Append(short*,int)">Append array to array list</see> with utility.
		/// </summary>
		/// <param name="arr">Array to append</param>
		/// <param name="arrIndex">Index in the source array where copying begins</param>
		/// <param name="count">Number of elements to append</param>
		public void Append(short[] arr,int arrIndex,int count)
			{
			// arrIndex..arrIndex+count must stay inside arr. A negative count that survives this
			// check is rejected by the pointer overload.
			if(arrIndex<0 || arr.Length<arrIndex+count)
				throw new ArgumentOutOfRangeException("arrIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count!=0)
				fixed(short* pr=arr)
					Append(pr+arrIndex,count);
			}
		/// <summary>
		/// <see cref="Shorts.Append(short,int)">Append array to array list</see>. Duplicates the internal capacity <i>if</i> the actual items + <paramref name="count">count</paramref> &gt; Capacity.
		/// </summary>
		/// <param name="arr">Array to append</param>
		/// <param name="count">See the method summary</param>
		public void Append(short* arr,int count)
			{
			// Core append from raw memory: arr must point to at least count readable shorts. A
			// single item takes the single-item path, zero does nothing and negatives throw. The
			// block is copied after `EnsureAppend`, so the destination slots exist.
			if(count>1)
				{
				EnsureAppend(count);
				fixed(short* pr=_items)
					General.Copy(arr,pr+_size,count);
				_size+=count;
				}
			else if(count==1)
				Append(*arr);
			else if(count<0)
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			}
		#endregion
		/// <summary>
		/// Sets the length to 0.
		/// </summary>
		public void Clear()
			{
			// The buffer and its old values stay in place, and they reappear if Length is later
			// raised without clearing.
			_size=0;
			}
		/// <summary>
		/// Sets the length to 0 and frees the capacity to 0.
		/// </summary>
		public void ClearCompact()
			{
			// Drops the buffer reference, so the next append allocates from scratch through
			// `newMinCap`.
			_size=0;
			_cap=0;
			_items=null;
			}
		/// <summary>
		/// Compact the capacity to the length of the internal array.
		/// </summary>
		public void Compact()
			{
			// When the capacity already equals the length there is nothing to do.
			if(_size!=_cap)
				{
				// Copies the live items into an array of exactly `_size` slots. An empty list
				// drops its storage, leaving capacity 0.
				if(_size!=0)
					{
					short[] temp=new short[_size];
					fixed(short* v0=_items)
					fixed(short* v1=temp)
					General.Copy(v0,v1,_size);
					_items=temp;
					}
				else
					_items=null;
				_cap=_size;
				}
			}
		/// <summary>
		/// Copy the elements to the specified array pointer. Use an unsafe context.
		/// </summary>
		/// <param name="arr">The destination array.</param>
		public void CopyTo(short* arr)
			{
			// Copies all live items to arr, which must have room for Length shorts because a
			// pointer carries no length that could be checked.
			if(_size!=0)
				fixed(short* ls=_items)
					General.Move(ls,arr,_size);
			}
		/// <summary>
		/// Copy the elements to the specified array pointer, from the specified source index. Use an unsafe context.
		/// </summary>
		/// <param name="arr">The destination array.</param>
		/// <param name="startIndex">The source index.</param>
		public void CopyTo(short* arr,int startIndex)
			{
			// startIndex equal to Length is allowed and copies nothing.
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// Copies the tail from startIndex, which is Length-startIndex items.
			if(_size!=startIndex)
				fixed(short* ls=_items)
					General.Move(ls+startIndex,arr,_size-startIndex);
			}
		/// <summary>
		/// Copy the elements to the specified array pointer, from the specified source index. Use an unsafe context.
		/// </summary>
		/// <param name="arr">Target array.</param>
		/// <param name="startIndex">The source index.</param>
		/// <param name="count">The number of elements to copy.</param>
		public void CopyTo(short* arr,int startIndex,int count)
			{
			// The range startIndex..startIndex+count must lie within Length, and arr must have
			// room for count items.
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(_size!=startIndex)
				fixed(short* ls=_items)
					General.Move(ls+startIndex,arr,count);
			}
		/// <summary>
		/// Copy the elements to the specified array.
		/// </summary>
		/// <param name="arr">The destination array.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="arr" /> is smaller in comparision with the <see cref="Shorts.Length">Length</see>.</exception>
		public void CopyTo(short[] arr)
			{
			// An empty list copies nothing and never reads arr, so a null arr is accepted in that
			// case. Otherwise arr must hold at least Length items.
			if(_size!=0)
				{
				if(arr.Length<_size)
					throw new ArgumentOutOfRangeException("arr",arr.Length,Errors.ARRAY_SMALL_DEST);
				fixed(short* ls=_items, rs=arr)
				General.Copy(ls,rs,_size);
				}
			}
		/// <summary>
		/// Copy the elements to the specified array, from the specified source index.
		/// </summary>
		/// <param name="arr">The destination array.</param>
		/// <param name="startIndex">The source index.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex">startIndex</paramref> and the source length is not valid for the destination.</exception>
		public void CopyTo(short[] arr,int startIndex)
			{
			// count is the tail length from startIndex. The check requires that whole tail to fit
			// into arr, where it is copied to index 0 onward.
			int count=_size-startIndex;
			if(startIndex>_size || startIndex<0 || count>arr.Length)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count!=0)
				{
				fixed(short* ls=_items,rs=arr)
				General.Copy(ls+startIndex,rs,count);
				}
			}
		/// <summary>
		/// Copy the specified number of elements to the specified array, from the specified source index.
		/// </summary>
		/// <param name="arr">The destination array.</param>
		/// <param name="startIndex">The source index.</param>
		/// <param name="count">The number of elements to copy.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex">startIndex</paramref> and <paramref name="count">count</paramref> are not valid for the destination.</exception>
		public void CopyTo(short[] arr,int startIndex,int count)
			{
			// count items from startIndex go to arr[0] onward, so arr needs only count slots, not
			// Length.
			if(startIndex+count>_size || startIndex<0 || count<0 || count>arr.Length)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count!=0)
				{
				fixed(short* ls=_items,rs=arr)
				General.Copy(ls+startIndex,rs,count);
				}
			}
		/// <summary>
		/// Ensure that there is enough capacity to add new elements.
		/// </summary>
		public void EnsureAppend()
			{
			// Grows only when the list is full, and uses the single-item rule of `newMinCap`.
			if(_size==_cap)
				setCapacity(newMinCap(1));
			}
		/// <summary>
		/// Ensure that there is enough capacity to add new elements.
		/// </summary>
		/// <param name="items">The number of add items</param>
		public void EnsureAppend(int items)
			{
			// Grows only when the batch does not fit, sized by newMinCap(items) from the current
			// `_size`. For example, `_size` 100, capacity 104 and items 10 give 110>104, so
			// `setCapacity` receives round(200).
			if(items+_size>_cap)
				setCapacity(newMinCap(items));
			}
		/// <summary>
		/// Get a new array whith a copy of the list.
		/// </summary>
		/// <returns>The new array</returns>
		public short[] GetCopy()
			{
			// Same as the `ArrayCopy` getter: a new array, or the shared empty array when the list
			// is empty.
			return ArrayCopy;
			}
		/// <summary>
		/// Get a new array with a copy of the <paramref name="count">count</paramref> of elements, from zero position.
		/// </summary>
		/// <param name="count">Number of elements to copy. Cannot be negative. Total two bytes.</param>
		/// <returns>The new array</returns>
		public short[] GetCopy(int count)
			{
			// count may not exceed Length. A count of 0 returns a new empty array, not the shared
			// one.
			if(_size<count || count<0)
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			short[] gm=new short[count];
			if(count!=0)
				fixed(short* ls=_items, rs=gm)
					General.Copy(ls,rs,count);
			return gm;
			}
		/// <summary>
		/// Get a new array with a copy of the range elements, from <paramref name="startIndex">startIndex</paramref> position.
		/// </summary>
		/// <param name="startIndex">The source index.</param>
		/// <param name="count">Number of elements to copy. Cannot be negative. Total two bytes.</param>
		/// <returns>The new array</returns>
		public short[] GetCopy(int startIndex,int count)
			{
			// `_size`-startIndex<count is the same test as startIndex+count>`_size`, written
			// without adding first.
			if(_size-startIndex<count || count<0 || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			short[] gm=new short[count];
			if(count!=0)
				fixed(short* ls=_items,rs=gm)
				General.Copy(ls+startIndex,rs,count);
			return gm;
			}
		/// <summary>
		/// Removes a range of elements.
		/// </summary>
		/// <param name="startIndex">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		public void RemoveRange(int startIndex,int count)
			{
			// Bulk removal. A count of 1 goes to `RemoveAt`, 0 does nothing and negatives throw.
			if(count>1)
				{
				int covered=startIndex+count;
				if(startIndex<0 || covered>_size)
					throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				// When the range reaches the end, dropping Length is enough. Otherwise
				// `General.Cut` is given the whole live length and the range, and the list then
				// treats its first Length-count slots as the contents.
				if(covered!=_size)
					fixed(short* gm=_items)
					General.Cut(gm,_size,startIndex,count,false);
				_size-=count;
				}
			else if(count==1)
				RemoveAt(startIndex);
			else if(count<0)
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
		/// <summary>
		/// Insert an item moving momentarily. Insert points to an empty index, not replaces.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted</param>
		/// <param name="item">The item to insert</param>
		public void Insert(int index,short item)
			{
			// `Reserve` opens a slot at index (0..Length) and raises Length, then the value is
			// written into that slot.
			Reserve(index);
			_items[index]=item;
			}
		/// <summary>
		/// Insert the item moving momentarily. Insert points to an empty index, not replaces.
		/// </summary>
		/// <param name="startIndex">The starting zero-based index at which item should be inserted</param>
		/// <param name="item">The item to insert</param>
		/// <param name="count">The number of items with the same value</param>
		public void Insert(int startIndex,short item,int count)
			{
			// `Reserve` opens count slots, then `Set` fills them. Set's bounds check passes
			// because Length already includes the new slots.
			Reserve(startIndex,count);
			Set(startIndex,item,count);
			}
		/// <summary>
		/// Insert a blank item moving momentarily. Insert points to an empty index, not replaces.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted</param>
		public void InsertBlank(int index)
			{
			// The opened slot is zeroed here because `Reserve` itself writes nothing into it.
			Reserve(index);
			_items[index]=0;
			}
		/// <summary>
		/// Insert blank items moving momentarily. Insert points to an empty index, not replaces.
		/// </summary>
		/// <param name="startIndex">The starting zero-based index at which item should be inserted</param>
		/// <param name="count">The number of blank values</param>
		public void InsertBlank(int startIndex,int count)
			{
			// Same order as the valued Insert: open count slots, then zero them with `SetBlank`.
			Reserve(startIndex,count);
			SetBlank(startIndex,count);
			}
		/// <summary>
		/// Inserts the specified elements moving items up, with utility.
		/// </summary>
		/// <param name="startIndex">The starting zero-based index at which array should be inserted</param>
		/// <param name="arr">The array to insert</param>
		public void Insert(int startIndex,short[] arr)
			{
			// A null arr throws on Length. An empty array inserts nothing.
			int length=arr.Length;
			if(length!=0)
				fixed(short* pr=arr)
					Insert(startIndex,pr,length);
			}
		/// <summary>
		/// <see cref="Shorts.Insert(int,short*,int)">Insert the specified elements</see> moving items up, from 0 position, with utility.
		/// </summary>
		/// <param name="startIndex">The starting zero-based index at which array should be inserted</param>
		/// <param name="arr">The array to insert</param>
		/// <param name="count">The number of elements to insert</param>
		public void Insert(int startIndex,short[] arr,int count)
			{
			// A negative count passes this check and is rejected by `Reserve`, whose count<0 test
			// throws.
			if(arr.Length<count)
				throw new ArgumentOutOfRangeException("count",count,Errors.SUPERIOR_ARRAY);
			if(count!=0)
				fixed(short* pr=arr)
					Insert(startIndex,pr,count);
			}
		/// <summary>
		/// <see cref="Shorts.Insert(int,short*,int)">Insert the specified elements</see> moving items up, with utility
		/// </summary>
		/// <param name="startIndex">The starting zero-based index at which array should be inserted</param>
		/// <param name="arr">The array to insert</param>
		/// <param name="arrIndex">The starting index of array to insert</param>
		/// <param name="count">The number of elements to insert</param>
		public void Insert(int startIndex,short[] arr,int arrIndex,int count)
			{
			// arrIndex..arrIndex+count must lie inside arr. A zero count inserts nothing.
			if(arrIndex<0 || arr.Length<arrIndex+count)
				throw new ArgumentOutOfRangeException("arrIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count!=0)
				fixed(short* pr=arr)
					Insert(startIndex,pr+arrIndex,count);
			}
		/// <summary>
		/// Insert the specified elements moving items up.
		/// </summary>
		/// <param name="startIndex">The starting zero-based index at which array should be inserted</param>
		/// <param name="arr">The array to insert</param>
		/// <param name="count">The number of elements to insert</param>
		public void Insert(int startIndex,short* arr,int count)
			{
			// Opens count slots at startIndex, then copies arr into them. For example, [a b c]
			// with two items [x y] at index 1 becomes [a _ _ b c] after `Reserve` and [a x y b c]
			// after `Set`.
			Reserve(startIndex,count);
			Set(startIndex,arr,count);
			}
		/// <summary>
		/// Removes the element at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		public void RemoveAt(int index)
			{
			// index must be a live position; the values after it move down one slot.
			if(index<_size && index>=0)
				{
				_size--;
				// Removing the last item needs only the decrement. Otherwise, after the decrement,
				// `_size`-index equals the number of items that followed index, and those items
				// shift down from index+1.
				if(_size!=index)
					fixed(short* gm=_items)
						General.Copy(gm+(index+1), gm+index, _size-index);
				}
			else
				throw new ArgumentOutOfRangeException("index",index,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
		/// <summary>
		/// Removes all elements starting from a specified position.
		/// </summary>
		/// <param name="startIndex">The zero-based starting index</param>
		public void RemoveRange(int startIndex)
			{
			// Truncates to startIndex and keeps the buffer. startIndex equal to Length leaves the
			// list unchanged.
			if(startIndex>=0 && startIndex<=_size)
				_size=startIndex;
			else
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
		/// <summary>
		/// Replaces all elements starting from <paramref name="startIndex">startIndex</paramref>, with utility.
		/// </summary>
		/// <param name="startIndex">The zero-based index at which the range starts</param>
		/// <param name="r">Array to replace</param>
		public void ReplaceRange(int startIndex,short[] r)
			{
			// An empty replacement only truncates at startIndex. Otherwise the pointer overload
			// truncates and then appends.
			int length=r.Length;
			if(length==0)
				RemoveRange(startIndex);
			else
				fixed(short* pr=r)
					ReplaceRange(startIndex,pr,length);
			}
		/// <summary>
		/// Replaces a range of elements with the elements of the specified <paramref name="r">array</paramref>, starting from <paramref name="startIndex">startIndex</paramref>.
		/// </summary>
		/// <param name="startIndex">The zero-based index at which the range starts.</param>
		/// <param name="count">The total number of elements to remove from startIndex.</param>
		/// <param name="r">The array containing the new elements</param>
		public void ReplaceRange(int startIndex,int count,short[] r)
			{
			// An empty replacement removes count items at startIndex.
			int length=r.Length;
			if(length==0)
				RemoveRange(startIndex,count);
			else
				fixed(short* pr=r)
					ReplaceRange(startIndex,count,pr,length);
			}
		/// <summary>
		/// Replaces all elements starting from <paramref name="startIndex">startIndex</paramref>.
		/// </summary>
		/// <param name="startIndex">The zero-based index at which the range starts</param>
		/// <param name="pr">Array to replace</param>
		/// <param name="lr">The length of the array</param>
		public void ReplaceRange(int startIndex,short* pr,int lr)
			{
			// Truncates, then appends the new items, so everything from startIndex on is replaced
			// whatever lr is.
			if(startIndex>=0 && startIndex<=_size)
				{
				_size=startIndex;
				Append(pr,lr);
				}
			else
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
		/// <summary>
		/// Replaces a range of elements with the elements of the specified <paramref name="pr">array pointer</paramref>, starting from <paramref name="startIndex">startIndex</paramref>.
		/// </summary>
		/// <param name="startIndex">The zero-based index at which the range starts.</param>
		/// <param name="count">The total number of elements to remove from startIndex.</param>
		/// <param name="pr">The array pointer containing the new elements</param>
		/// <param name="lr">The size of the array</param>
		public void ReplaceRange(int startIndex,int count,short* pr,int lr)
			{
			// There are three cases, chosen by comparing the removed count with the new length lr:
			// shrink or same size, growth, and pure insertion. For example, [a b c d e] with
			// startIndex 1, count 3 and lr 1 writes x at 1, then removes 2 items at 2, giving [a x
			// e].
			if(count>=lr)
				{
				Set(startIndex,pr,lr);
				if(count>lr)
					RemoveRange(startIndex+lr,count-lr);
				}
			else if(count>=1)
				{
				// Growth case: open lr-count extra slots right after the replaced range, then
				// overwrite all lr items. For example, [a b c d e] with startIndex 1, count 2 and
				// lr 3 becomes [a b c _ d e], then [a x y z d e].
				Reserve(startIndex+count,lr-count);
				Set(startIndex,pr,lr);
				}
			else if(count==0)
				Insert(startIndex,pr,lr);
			else
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			}
		/// <summary>
		/// Reverse the order of the elements in the entire list.
		/// </summary>
		public void Reverse()
			{
			// Lists with 0 or 1 items are left as they are.
			if(_size>1)
				fixed(short* gm=_items)
					Sort.Reverse(gm,_size);
			}
		/// <summary>
		/// Reverse the order of the elements in the specified range.
		/// </summary>
		/// <param name="startIndex">The zero-based starting index of the range to reverse</param>
		/// <param name="count">The number of elements in the range to reverse</param>
		public void Reverse(int startIndex,int count)
			{
			// Bounds are checked even for count 0 or 1, but only ranges of two or more are passed
			// to `Sort.Reverse`.
			if(startIndex<0 || count<0 || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count>1)
				fixed(short* gm=_items)
					Sort.Reverse(gm+startIndex,count);
			}
		/// <summary>
		/// Reserve a position for a new item.
		/// </summary>
		/// <param name="index">Position wished.</param>
		/// <exception cref="ArgumentOutOfRangeException">index with value below 0 or above of Length.</exception>
		public void Reserve(int index)
			{
			// index may equal Length, which means the append position.
			if(index<0 || index>_size)
				throw new ArgumentOutOfRangeException("index",index,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			// At the end, only room is needed, and Length is raised at the bottom of the method.
			if(index==_size)
				EnsureAppend();
			else if(_size==_cap)
				{
				// When the list is full and the insert is inside it, the larger array is built
				// with the gap already open, so each item is copied once: the head to the same
				// place and the tail one slot up.
				short[] gm=newArraySum(1);
				fixed(short* v0=_items)
				fixed(short* v1=gm)
					{
					if(index!=0)
						General.Copy(v0,v1,index);
					// The tail lands one slot up in the new array. Slot index is left at 0 from
					// allocation.
					General.Copy(v0+index,v1+(index+1),_size-index);
					}
				// `newArraySum` has already set `_cap` to the new array's length.
				_items=gm;
				}
			else
				fixed(short* ls=_items)
				General.Move(ls+index,ls+(index+1),_size-index);
			// All three paths end here with one more live item, and the slot at index is left for
			// the caller to write.
			_size++;
			}
		/// <summary>
		/// Reserve positions for a group of new items.
		/// </summary>
		/// <param name="startIndex">Position wished for reserve.</param>
		/// <param name="count">Count items reserved.</param>
		/// <exception cref="ArgumentOutOfRangeException">startIndex with value below 0 or above of Length or count with value below of 0.</exception>
		public void Reserve(int startIndex,int count)
			{
			// A count of 0 returns at once, even for an out-of-range startIndex. A count of 1 uses
			// the single-slot path with its own checks.
			if(count==0)
				return;
			if(count==1)		
				Reserve(startIndex);
			else
				{
				// This also catches negative counts, because 0 and 1 were handled above.
				if(startIndex<0 || count<0)
					throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE);

				// Reserving at the end is a plain length increase after `EnsureAppend`. The new
				// slots are not cleared here.
				if(startIndex==_size)
					{
					EnsureAppend(count);
					_size+=count;
					return;
					}
				// Past the end is rejected. Negative values were already caught above.
				if(startIndex>_size)
					throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.SUPERIOR_ARRAY);

				// The list length after the reservation.
				int covered=_size+count;

				// Same approach as the single-slot `Reserve`: when the items do not fit, the
				// larger array from newArraySum(count) is built with the gap already open.
				if(covered>_cap)
					{
					short[] gm=newArraySum(count);
					fixed(short* v0=_items)
					fixed(short* v1=gm)
						{
						if(startIndex!=0)
							General.Copy(v0,v1,startIndex);
						// Items from startIndex move count slots up; for example, with startIndex
						// 2 and count 3, old slot 2 ends in slot 5.
						General.Copy(v0+startIndex,v1+(startIndex+count),_size-startIndex);
						}
					_items=gm;
					}
				else
					fixed(short* ls=_items)
					General.Move(ls+startIndex,ls+(startIndex+count),_size-startIndex);
				// Length now includes the gap, so the `Set` calls that follow pass their bounds
				// checks.
				_size=covered;
				}
			}
		/// <summary>
		/// Overwrite a value from an index.
		/// </summary>
		/// <param name="index">Position for the value</param>
		/// <param name="item">The value</param>
		public void Set(int index,short item)
			{
			// Goes through the indexer, so index must be below Length.
			this[index]=item;
			}
		/// <summary>
		/// <b>Overwrites</b> a group of values with the specified <paramref name="item">item</paramref> value from the specified <paramref name="startIndex">startIndex</paramref> index.
		/// </summary>
		/// <param name="startIndex">The zero-based starting index of the range of elements to replace</param>
		/// <param name="item">The value</param>
		/// <param name="count">The number of elements to replace</param>
		public void Set(int startIndex,short item,int count)
			{
			// A single item uses the indexer, zero values are passed to `SetBlank`, and everything
			// else is range-checked and filled.
			if(count==1)
				this[startIndex]=item;
			else
				{
				if(item==0)
					{
					SetBlank(startIndex,count);
					return;
					}
				// A count of 0 with a valid start passes the check and writes nothing.
				if(startIndex<0 || count<0 || startIndex+count>_size)
					throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				if(count!=0)
					fixed(short* gm=_items)
					General.Fill(gm+startIndex,count,item);
				}			
			}
		/// <summary>
		/// Overwrite a blank value from an index.
		/// </summary>
		/// <param name="index">Position for the value</param>
		public void SetBlank(int index)
			{
			this[index]=0;
			}
		/// <summary>
		/// <b>Overwrites</b> a group of values with blank values (for numbers, zeroes) from the specified <paramref name="startIndex">startIndex</paramref> index.
		/// </summary>
		/// <param name="startIndex">The zero-based starting index of the range of elements to replace</param>
		/// <param name="count">The number of elements to replace</param>
		public void SetBlank(int startIndex,int count)
			{
			// A single slot goes through the indexer. Otherwise the range must lie within Length
			// and is cleared with `General.Clean`.
			if(count==1)
				this[startIndex]=0;
			else
				{
				if(startIndex<0 || count<0 || startIndex+count>_size)
					throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				if(count!=0)
					fixed(short* gm=_items)
						General.Clean(gm+startIndex,count);
				}
			}
		/// <summary>
		/// Sets the length to a <paramref name="count">value</paramref>, <paramref name="exact">exact limited</paramref> or not to this value, and sets <paramref name="clean">cleaned after the number of the length</paramref> or not to zero.
		/// </summary>
		/// <param name="count">Length to be set.</param>
		/// <param name="exact">If <c>true</c> then capacity and length will be limited to the given <paramref name="count"/>, if false, the capacity will be the default of the list.</param>
		/// <param name="clean">If <c>true</c> the extra entries will be set to 0, if <c>false</c>, the new values in the array are not guaranteed to be 0. Will be forced to false if the length is not grow.</param>
		public void SetLength(int count,bool exact,bool clean)
			{
			// Growing past capacity always reallocates. With exact the array is exactly count
			// long; otherwise `newArraySum` sizes it for count-`_size` more items. The new slots
			// come from a fresh array and are 0 either way, so clean has no effect on this path.
			if(count>_cap)
				{
				short[] temp;
				if(exact)
					{
					temp=new short[count];
					_cap=count;
					}
				else
					temp=newArraySum(count-_size);
				// Live items are copied into the new array before Length is raised, so none are
				// lost.
				if(_size!=0)
					fixed(short* ls=_items,rs=temp)
					General.Copy(ls,rs,_size);
				_items=temp;
				// Length becomes count. With exact set, Capacity equals count as well.
				_size=count;
				}
			else if(count>_size)
				{
				// Growth within capacity: the slots are zeroed only on request, otherwise they
				// keep their old values. A shrink only lowers Length.
				if(clean)
					fixed(short* gm=_items)
						General.Clean(gm+_size,count-_size);
				_size=count;
				}
			else if(count<0)
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			else
				_size=count;
			}
		/// <summary>
		/// Sets the length to <see cref="Shorts.Capacity">Capacity</see>, and sets <paramref name="clean">cleaned after the number of the length</paramref> or not to zero.
		/// </summary>
		/// <param name="clean">If <c>true</c> the extra entries will be set to 0, if <c>false</c>, the new values in the array are not guaranteed to be 0.</param>
		public void SetLengthToCapacity(bool clean)
			{
			// Nothing happens when the list is already full. Otherwise slots Length..Capacity-1
			// are optionally zeroed and made live.
			if(_size!=_cap)
				{
				if(clean)
					fixed(short* gm=_items)
						General.Clean(gm+_size,_cap-_size);
				_size=_cap;
				}
			}
		/// <summary>
		/// Overwrites a group of elements with the elements of array <paramref name="arr">arr</paramref>, starting at the specified <paramref name="startIndex">startIndex</paramref> position, with utility.
		/// </summary>
		/// <param name="startIndex">The zero-based index at which the range starts.</param>
		/// <param name="arr">Array to overwrite.</param>
		public void Set(int startIndex,short[] arr)
			{
			// Overwrites arr.Length items from startIndex. The list does not grow, so
			// startIndex+arr.Length must not exceed Length.
			int length=arr.Length;
			if(length!=0)
				fixed(short* pr=arr)
					Set(startIndex,pr,length);
			}
		/// <summary>
		/// Overwrites a group of elements with the elements of array <paramref name="arr">arr</paramref>, starting at the specified <paramref name="startIndex">startIndex</paramref> position, with utility.
		/// </summary>
		/// <param name="startIndex">The zero-based index at which the range starts.</param>
		/// <param name="arr">Array to overwrite.</param>
		/// <param name="count">Number of elements to be overwritten, taken sequentially of array <paramref name="arr">arr</paramref> from index 0.</param>
		public void Set(int startIndex,short[] arr,int count)
			{
			// Takes the first count items of arr. The list-side range check happens in the pointer
			// overload.
			if(arr.Length<count)
				throw new ArgumentOutOfRangeException("count",count,Errors.SUPERIOR_ARRAY);
			if(count!=0)
				fixed(short* pr=arr)
					Set(startIndex,pr,count);
			}
		/// <summary>
		/// Overwrites a group of elements with the elements of array <paramref name="arr">arr</paramref>, starting at the specified <paramref name="startIndex">startIndex</paramref> position, with utility.
		/// </summary>
		/// <param name="startIndex">The zero-based index at which the range starts.</param>
		/// <param name="arr">Array to overwrite.</param>
		/// <param name="arrIndex">The starting index of array <paramref name="arr">arr</paramref> from where will take the elements to overwrite.</param>
		/// <param name="count">Number of elements to be overwritten of array <paramref name="arr">arr</paramref> from <paramref name="arrIndex">arrIndex</paramref>.</param>
		public void Set(int startIndex,short[] arr,int arrIndex,int count)
			{
			// arrIndex..arrIndex+count must lie inside arr. A zero count writes nothing.
			if(arrIndex<0 || arr.Length<arrIndex+count)
				throw new ArgumentOutOfRangeException("arrIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count!=0)
				fixed(short* pr=arr)
					Set(startIndex,pr+arrIndex,count);
			}
		/// <summary>
		/// Overwrites a group of elements with the elements of array <paramref name="arr">arr</paramref>, starting at the specified <paramref name="startIndex">startIndex</paramref> position.
		/// </summary>
		/// <param name="startIndex">The zero-based index at which the range starts.</param>
		/// <param name="arr">Array to overwrite.</param>
		/// <param name="count">Number of elements to be overwritten, taken sequentially of array <paramref name="arr">arr</paramref> from index 0.</param>
		public void Set(int startIndex,short* arr,int count)
			{
			// A single item goes through the indexer. Otherwise startIndex..startIndex+count must
			// lie within Length, and arr must hold count readable items.
			if(count==1)
				this[startIndex]=*arr;
			else
				{
				if(startIndex<0 || count<0 || startIndex+count>_size)
					throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				if(count!=0)
					fixed(short* ls=_items)
						General.Copy(arr,ls+startIndex,count);
				}
			}
		/// <summary>
		/// Sort the items of list in ascending order
		/// </summary>
		public void SortAscending()
			{
			// Sorting needs at least two items, and the helper sees only the live part, never the
			// spare capacity.
			if(_size>1)
				fixed(short* gm=_items)
					Sort.Ascending(gm,_size);
			}
		/// <summary>
		/// Sort the items of list in ascending order
		/// </summary>
		/// <param name="startIndex">The zero-based starting index of the range to sort</param>
		/// <param name="count">The number of elements in the range to sort</param>
		public void SortAscending(int startIndex,int count)
			{
			// The range is checked before the count>1 test, so an invalid range throws even when
			// nothing would be sorted.
			if(startIndex<0 || count<0 || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count>1)
				fixed(short* gm=_items)
					Sort.Ascending(gm+startIndex,count);
			}
		/// <summary>
		/// Sort the items of list in descending order
		/// </summary>
		public void SortDescending()
			{
			if(_size>1)
				fixed(short* gm=_items)
					Sort.Descending(gm,_size);
			}
		/// <summary>
		/// Sort the items of list in descending order
		/// </summary>
		/// <param name="startIndex">The zero-based starting index of the range to sort</param>
		/// <param name="count">The number of elements in the range to sort</param>
		public void SortDescending(int startIndex,int count)
			{
			if(startIndex<0 || count<0 || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count>1)
				fixed(short* gm=_items)
					Sort.Descending(gm+startIndex,count);
			}
		/// <summary>
		/// Sorts the items randomly
		/// </summary>
		public void SortRandom()
			{
			// Same rule as the other sorts: only the live items are shuffled, and only when there
			// are two or more.
			if(_size>1)
				fixed(short* gm=_items)
					Sort.Randomize(gm,_size);
			}
		/// <summary>
		/// Sorts the items randomly
		/// </summary>
		/// <param name="startIndex">The zero-based starting index of the range to sort</param>
		/// <param name="count">The number of elements in the range to sort</param>
		public void SortRandom(int startIndex,int count)
			{
			if(startIndex<0 || count<0 || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count>1)
				fixed(short* gm=_items)
					Sort.Randomize(gm+startIndex,count);
			}
		/// <summary>
		/// Replace the items of 2 positions with the specified items,
		/// </summary>
		public void SetItems(int startIndex,short item0,short item1)
			{
			// startIndex+1>=`_size` rejects a start whose second slot would be at or past Length;
			// Length 5 allows startIndex 0..3.
			if(startIndex<0 || startIndex+1>=_size)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			fixed(short* ls=_items)
				{
				ls[startIndex]=item0;
				ls[startIndex+1]=item1;
				}
			}
		/// <summary>
		/// Replace the items of 3 positions with the specified items,
		/// </summary>
		public void SetItems(int startIndex,short item0,short item1,short item2)
			{
			// Same rule for three slots: Length 5 allows startIndex 0..2.
			if(startIndex<0 || startIndex+2>=_size)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			fixed(short* ls=_items)
				{
				ls[startIndex]=item0;
				ls[startIndex+1]=item1;
				ls[startIndex+2]=item2;
				}
			}
		/// <summary>
		/// Replace the items of 4 positions with the specified items,
		/// </summary>
		public void SetItems(int startIndex,short item0,short item1,short item2,short item3)
			{
			// Same rule for four slots: Length 5 allows startIndex 0..1.
			if(startIndex<0 || startIndex+3>=_size)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			fixed(short* ls=_items)
				{
				ls[startIndex]=item0;
				ls[startIndex+1]=item1;
				ls[startIndex+2]=item2;
				ls[startIndex+3]=item3;
				}
			}
		/// <summary>
		/// Reserve 2 new values and replace with the specified values.
		/// </summary>
		public void InsertItems(int startIndex,short item0,short item1)
			{
			// `Reserve` validates startIndex and may move the list to a new array, so the pin must
			// come after it to write into the current storage.
			Reserve(startIndex,2);
			fixed(short* ls=_items)
				{
				ls[startIndex]=item0;
				ls[startIndex+1]=item1;
				}
			}
		/// <summary>
		/// <see cref="Reserve(int,int)">Reserve</see> 3 new values and replace with the specified values
		/// </summary>
		public void InsertItems(int startIndex,short item0,short item1,short item2)
			{
			Reserve(startIndex,3);
			fixed(short* ls=_items)
				{
				ls[startIndex]=item0;
				ls[startIndex+1]=item1;
				ls[startIndex+2]=item2;
				}
			}
		/// <summary>
		/// <see cref="Reserve(int,int)">Reserve</see> 4 new values and replace with the specified values
		/// </summary>
		public void InsertItems(int startIndex,short item0,short item1,short item2,short item3)
			{
			Reserve(startIndex,4);
			fixed(short* ls=_items)
				{
				ls[startIndex]=item0;
				ls[startIndex+1]=item1;
				ls[startIndex+2]=item2;
				ls[startIndex+3]=item3;
				}
			}
		/// <summary>
		/// <see cref="EnsureAppend(int)">EnsureAppend and add</see> 2 new values to the end.
		/// </summary>
		public void AppendItems(short item0,short item1)
			{
			// EnsureAppend(2) runs first so both writes land inside the array, and `_size` moves
			// only after both values are stored.
			EnsureAppend(2);
			fixed(short* ls=_items)
				{
				ls[_size]=item0;
				ls[_size+1]=item1;
				_size+=2;
				}
			}
		/// <summary>
		/// <see cref="EnsureAppend(int)">EnsureAppend and add</see> 3 new values to the end.
		/// </summary>
		public void AppendItems(short item0,short item1,short item2)
			{
			EnsureAppend(3);
			fixed(short* ls=_items)
				{
				ls[_size]=item0;
				ls[_size+1]=item1;
				ls[_size+2]=item2;
				_size+=3;
				}
			}
		/// <summary>
		/// <see cref="EnsureAppend(int)">EnsureAppend and add</see> 4 new values to the end.
		/// </summary>
		public void AppendItems(short item0,short item1,short item2,short item3)
			{
			EnsureAppend(4);
			fixed(short* ls=_items)
				{
				ls[_size]=item0;
				ls[_size+1]=item1;
				ls[_size+2]=item2;
				ls[_size+3]=item3;
				_size+=4;
				}
			}
		/// <summary>
		/// Search in the <b>ordered</b> list until the item is found or until the length of the list.
		/// </summary>
		/// <param name="item">The item to search</param>
		/// <param name="first">If founded, retun the first or one of the duplicated values</param>
		/// <returns>Item index or -1, position is always greater than or equal to 0.</returns>
		public int BinarySearch(short item,bool first)
			{
			// An empty list returns -1 without calling the helper.
			if(_size==0)
				return -1;
			fixed(short* ls=_items)
				{
				// `Comp.BinarySearch` runs over the live items. Its result is returned unchanged
				// unless first is set and the result is above 0.
				int res=Comp.BinarySearch(ls,_size,item);
				// With first set, the search walks left across equal neighbours so that a run of
				// duplicates yields its lowest index; for example, [1,2,2,2,3] with a hit at 3
				// walks back to 1.
				if(first && res>0)
					{
					while(ls[res-1]==item)
						{
						int z=res-1;
						res--;
						// Stopping at index 0 keeps ls[res-1] from being read before the array
						// start.
						if(z==0)
							break;
						}
					}
				return res;
				}
			}
		/// <summary>
		/// Get the relationship between two lists:
		///		-1: actual is lower than <paramref name="col2">col2</paramref>.
		///		 1: actual is greater than <paramref name="col2">col2</paramref>.
		///		 0: actual and <paramref name="col2">col2</paramref> are equals or with the same order.
		/// </summary>
		/// <param name="col2">Target list</param>
		public int CompareTo(Shorts col2)
			{
			// The same instance compares equal before any other check.
			if((object)this==(object)col2)
				return 0;
			// A list sorts after null.
			if(col2==null)
				return 1;
			int intb;
			// Empty lists: two empties are equal, and an empty list sorts before a non-empty one.
			if(col2._size==0)
				{
				if(_size==0)
					return 0;
				return 1;
				}
			else if(_size==0)
				return -1;
			int intc;
			// intb becomes the shorter length, and intc the result if the shared prefix matches.
			// For example, [1,2,3] against [1,2] gives intb 2 and intc 1.
			if(col2._size>_size)
				{
				intb=_size;
				intc=-1;
				}
			else if(col2._size!=_size)
				{
				intb=col2._size;
				intc=1;
				}
			else
				{
				intb=_size;
				intc=0;
				}
			fixed(short* v0=_items,v1=col2._items)
				{
				// The result of `Comp.Compare` is treated as -1 for no difference within intb
				// items, and otherwise as the index of the first difference.
				intb=Comp.Compare(v0,v1,intb);
				if(intb==-1)
					return intc;
				// The first differing pair decides; for example, [1,5] against [1,2,3] differs at
				// index 1, where 5 is greater, so the result is 1.
				return v0[intb]<v1[intb] ? -1 : 1;
				}
			}
		/// <summary>
		/// Get the relationship between the list and array:
		///		-1: actual is lower than <paramref name="array2">array2</paramref>.
		///		 1: actual is greater than <paramref name="array2">array2</paramref>.
		///		 0: actual and <paramref name="array2">array2</paramref> are equals or with the same order.
		/// </summary>
		/// <param name="array2">Target array</param>
		public int CompareTo(short[] array2)
			{
			// A null array sorts before this list, even when the list is empty.
			if(array2==null)
				return 1;
			int length=array2.Length;
			// Same rules as the list overload: equal prefixes are decided by length, otherwise by
			// the first differing value.
			if(length==0)
				if(_size==0)
					return 0;
				else
					return 1;
			else if(_size==0)
				return -1;
			int intc;
			// length is trimmed to the shorter of the two, and intc holds the result for a
			// matching prefix.
			if(length>_size)
				{
				length=_size;
				intc=-1;
				}
			else if(length!=_size)
				intc=1;
			else
				intc=0;
			fixed(short* v0=_items,v1=array2)
				{
				// length is reused for the index of the first difference, or -1 when there is
				// none.
				length=Comp.Compare(v0,v1,length);
				if(length==-1)
					return intc;
				return v0[length]<v1[length] ? -1 : 1;
				}
			}
		/// <summary>
		/// Get the relationship between the list and array, from <paramref name="startIndex">startIndex</paramref> within the list and from <paramref name="arrIndex">arrIndex</paramref> within the array.
		///		-1: actual is lower than <paramref name="array2">array2</paramref>.
		///		 1: actual is greater than <paramref name="array2">array2</paramref>.
		///		 0: actual and <paramref name="array2">array2</paramref> are equals or with the same order.
		/// </summary>
		/// <param name="array2">Target array</param>
		/// <param name="startIndex">Start index of the actual list</param>
		/// <param name="arrIndex">Start index of the target list <paramref name="array2">array2</paramref></param>
		public int CompareTo(short[] array2,int startIndex,int arrIndex)
			{
			// Compares the list tail from startIndex with the array tail from arrIndex, using the
			// same lexicographic rule.
			if(startIndex<0 || arrIndex<0)
				throw new ArgumentOutOfRangeException("startIndex,arrIndex",Errors.NEGATIVE);
			int intb=array2.Length;
			// When the array tail is empty, the result is equal if the list tail is empty as well,
			// and greater otherwise.
			if(arrIndex>=intb)
				{
				if(startIndex>=_size)
					return 0;
				return 1;
				}
			if(startIndex>=_size)
				return -1;
			// intc is the list tail length, intb becomes the array tail length inside the
			// condition, and intd is the result if the compared part matches. For example, a list
			// tail of 3 and an array tail of 5 give intd -1 and compare 3 items.
			int intc=_size-startIndex;
			int intd;
			if(intc<(intb=intb-arrIndex))
				intd=-1;
			else if(intc!=intb)
				{
				intc=intb;
				intd=1;
				}
			else
				intd=0;
			fixed(short* v0=_items,v1=array2)
				{
				// The index found is relative to both starts, so it is added back to startIndex
				// and arrIndex below.
				intc=Comp.Compare(v0+startIndex,v1+arrIndex,intc);
				if(intc==-1)
					return intd;
				return v0[startIndex+intc]<v1[arrIndex+intc] ? -1 : 1;
				}
			}
		/// <summary>
		/// Get the relationship between the list and array, from <paramref name="startIndex">startIndex</paramref> within the list and from <paramref name="arrIndex">arrIndex</paramref> within the array, until <paramref name="count">length</paramref>.
		///		-1: actual is lower than <paramref name="array2">array2</paramref>.
		///		 1: actual is greater than <paramref name="array2">array2</paramref>.
		///		 0: actual and <paramref name="array2">array2</paramref> are equals or with the same order.
		/// </summary>
		/// <param name="array2">Target array</param>
		/// <param name="startIndex">Start index of the actual list</param>
		/// <param name="arrIndex">Start index of the target list <paramref name="array2">array2</paramref></param>
		/// <param name="count">Maximum elements reviewed</param>
		public int CompareTo(short[] array2,int startIndex,int arrIndex,int count)
			{
			if(startIndex<0 || arrIndex<0)
				throw new ArgumentOutOfRangeException("startIndex,arrIndex",Errors.NEGATIVE);
			// count limits how many items are compared. A count of 0 returns 0 and negatives
			// throw, both after the index checks above.
			if(count>0)
				{
				int intb=array2.Length;
				if(arrIndex>=intb)
					{
					if(startIndex>=_size)
						return 0;
					return 1;
					}
				if(startIndex>=_size)
					return -1;
				// intb and intc become the array and list tail lengths.
				intb=intb-arrIndex;
				int intc=_size-startIndex;
				int intd;
				// The compared count is clamped to the shorter of count and both tails, and intd
				// is the result when the compared part matches. For example, a list tail of 3, an
				// array tail of 5 and count 4 give count 3 and intd -1, because the list runs out
				// first. When both tails reach count, intd is 0.
				if(intc<count)
					if(intb<count)
						{
						if(intc<intb)
							{
							count=intc;
							intd=-1;
							}
						else if(intc!=intb)
							{
							count=intb;
							intd=1;
							}
						else
							{
							count=intc;
							intd=0;
							}
						}
					else
						{
						count=intc;
						intd=-1;
						}
				else if(intb<count)
					{
					count=intb;
					intd=1;
					}
				else
					intd=0;
				fixed(short* v0=_items,v1=array2)
					{
					// count now holds the relative index of the first difference, or -1.
					count=Comp.Compare(v0+startIndex,v1+arrIndex,count);
					if(count==-1)
						return intd;
					return v0[startIndex+count]<v1[arrIndex+count] ? -1 : 1;
					}
				}
			if(count==0)
				return 0;
			throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			}
		/// <summary>
		/// Get the relationship between the list and pointer, from <paramref name="startIndex">startIndex</paramref> within the list,
		///		-1: actual is lower than <paramref name="p2">p2</paramref>.
		///		 1: actual is greater than <paramref name="p2">p2</paramref>.
		///		 0: actual and <paramref name="p2">p2</paramref> are equals or with the same order.
		///	Use an unsafe <b>context</b>.
		/// </summary>
		/// <param name="p2">Target pointer</param>
		/// <param name="startIndex">Start index of the actual list</param>
		/// <param name="count">Maximum elements reviewed</param>
		public int CompareTo(short *p2,int startIndex,int count)
			{
			// The pointer side has no known length, so p2 must have count readable items, and only
			// the list tail is clamped.
			if(startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);
			if(count>0)
				{
				if(startIndex>=_size)
					return -1;
				int intc=_size-startIndex;
				int intd;
				// When the list tail is shorter than count, only that much is compared, and a
				// match reports -1 because the list ran out.
				if(intc<count)
					{
					count=intc;
					intd=-1;
					}
				else
					intd=0;
				fixed(short* ls=_items)
					{
					count=Comp.Compare(ls+startIndex,p2,count);
					if(count==-1)
						return intd;
					return ls[startIndex+count]<p2[count] ? -1 : 1;
					}
				}
			if(count==0)
				return 0;
			throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			}
		/// <summary>
		/// Search a value to determine whether it belongs to the <see cref="Shorts"/> List or, if <paramref name="last">last</paramref> is false, until it finds one that is superior.
		/// </summary>
		/// <param name="item">The item to search</param>
		/// <param name="last">Search until the last unit if true or in an ordered list until it found a value superior.</param>
		/// <returns><b>True</b> if contains the value. If <paramref name="last">last</paramref> is false returns <b>false</b> if not exist and there are values superior.</returns>
		public bool Contains(short item,bool last)
			{
			// An empty list contains nothing.
			if(_size==0)
				return false;
			// With last true, `Comp.LastIndexOf` scans every live item. Otherwise the answer comes
			// from `Comp.Exist`.
			fixed(short* ls=_items)
				return last ? (Comp.LastIndexOf(ls,_size,item)!=-1) : Comp.Exist(ls,_size,item);
			}
		/// <summary>
		/// Count the matching values of a sequence within the list from <paramref name="startIndex">startIndex</paramref> until the <see cref="Shorts.Length">List.Length</see>.
		/// </summary>
		/// <param name="item">Element to be compared</param>
		/// <param name="startIndex">The start index of the list. This index is included in the matches.</param>
		/// <returns>The number of positions where the element is present</returns>
		public int CountOf(short item,int startIndex)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// startIndex equal to Length is a valid empty range and counts 0.
			if(startIndex==_size)
				return 0;
			// Counts over items startIndex..Length-1.
			fixed(short* gm=_items)
				return Comp.Count(gm+startIndex,_size-startIndex,item);
			}
		/// <summary>
		/// Count the matching values of a sequence within the list from <paramref name="startIndex">startIndex</paramref>, checking <paramref name="count">count</paramref> elements.
		/// </summary>
		/// <param name="item">Element to be compared</param>
		/// <param name="startIndex">The start index of the list. This index is included in the matches.</param>
		/// <param name="count">Number of the positions in the list to check</param>
		/// <returns>The number of positions where the element is present</returns>
		public int CountOf(short item,int startIndex,int count)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count==0)
				return 0;
			fixed(short* gm=_items)
				return Comp.Count(gm+startIndex,count,item);
			}
		/// <summary>
		/// Count positions that are equal to <paramref name="items">items</paramref> within the list.
		/// </summary>
		/// <param name="startIndex">The start index of the list. This index is included in the matches.</param>
		/// <param name="items">Array with elements to be compared</param>
		/// <returns>Count of the positions matching</returns>
		public int CountOfAny(int startIndex,short[] items)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			// An empty value set or an empty range counts 0 without calling the helper.
			if(lf==0 || startIndex==_size)
				return 0;
			// Both arrays are pinned, and the count covers Length-startIndex items starting at
			// startIndex.
			fixed(short* ls=_items,pf=items)
				return Comp.CountAny(ls+startIndex,_size-startIndex,pf,lf,false);
			}
		/// <summary>
		/// Count a group of positions that are equal to <paramref name="items">items</paramref> within the list.
		/// </summary>
		/// <param name="startIndex">The start index of the list. This index is included in the matches.</param>
		/// <param name="count">Length of the list that is accessible and (this value is supérior to zero) taken in account</param>
		/// <param name="items">Array with elements to be compared</param>
		/// <returns>Count of the positions matching</returns>
		public int CountOfAny(int startIndex,int count,short[] items)
			{
			// The window startIndex..startIndex+count must lie inside Length before any counting.
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || count==0)
				return 0;
			fixed(short* ls=_items,pf=items)
				return Comp.CountAny(ls+startIndex,count,pf,lf,false);
			}
		/// <summary>
		/// Count positions that are equal to <paramref name="pf">items</paramref> within the list.
		/// </summary>
		/// <param name="startIndex">The start index of the list. This index is included in the matches.</param>
		/// <param name="pf">Array pointer with elements to be compared</param>
		/// <param name="lf">The size of the array pointer</param>
		/// <returns>Count of the positions matching</returns>
		public int CountOfAny(int startIndex,short *pf,int lf)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || startIndex==_size)
				return 0;
			fixed(short* ls=_items)
				return Comp.CountAny(ls+startIndex,_size-startIndex,pf,lf,false);
			}
		/// <summary>
		/// Count a group of positions that are equal to <paramref name="pf">items</paramref> within the list.
		/// </summary>
		/// <param name="startIndex">The start index of the list. This index is included in the matches.</param>
		/// <param name="count">Length of the list that is accessible and (this value is supérior to zero) taken in account</param>
		/// <param name="pf">Array pointer with elements to be compared</param>
		/// <param name="lf">The size of the array pointer</param>
		/// <returns>Count of the positions matching</returns>
		public int CountOfAny(int startIndex,int count,short *pf,int lf)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || count==0)
				return 0;
			fixed(short* ls=_items)
				return Comp.CountAny(ls+startIndex,count,pf,lf,false);
			}
		/// <summary>
		/// Determines whether the list and the specified <paramref name="col2">list</paramref> are equal.
		/// </summary>
		/// <param name="col2">Target array</param>
		public bool Equals(Shorts col2)
			{
			// The same instance is equal to itself.
			if((object)this==(object)col2)
				return true;
			// Different lengths are never equal, so element comparison runs only for equal
			// lengths.
			if(col2==null || _size!=col2._size)
				return false;
			// For 0 or 1 items the values are compared directly without pinning, and a one-item
			// mismatch falls through to false.
			if(_size<2)
				{
				if(_size==0 || _items[0]==col2._items[0])
					return true;
				}
			else
				fixed(short* v0=_items,v1=col2._items)
					return Comp.Equal(v0,v1,_size);
			return false;
			}
		/// <summary>
		/// Determines whether the list and the specified <paramref name="array2">array</paramref> are equal.
		/// </summary>
		/// <param name="array2">Target array</param>
		public bool Equals(short[] array2)
			{
			// Checks whether the list begins with array2. A longer list that starts with array2
			// counts as equal, and an empty array2 matches any list. array2 must not be null.
			int length=array2.Length;
			// A one-item array is compared with item 0 without pinning. A list shorter than array2
			// gives false.
			if(length<2)
				{
				if(length==0 || (_size!=0 && array2[0]==_items[0]))
					return true;
				}
			else if(length<=_size)
				fixed(short* v0=_items,v1=array2)
					return Comp.Equal(v0,v1,length);
			return false;
			}
		/// <summary>
		/// Determines whether the list and the specified <paramref name="array2">array</paramref>, from <paramref name="startIndex">startIndex</paramref>, are equal.
		/// </summary>
		/// <param name="array2">Target array</param>
		/// <param name="startIndex">Index in the actual list to compare</param>
		public bool Equals(short[] array2,int startIndex)
			{
			// Same prefix test as Equals(short[]) but starting at startIndex; for example, the
			// list [1,2,3,4] with the array [3,4] and startIndex 2 gives true.
			if(startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);
			int length=array2.Length;
			if(length<2)
				{
				// An empty array2 matches regardless of startIndex.
				if(length==0 || (_size>startIndex && array2[0]==_items[startIndex]))
					return true;
				}
			else if(startIndex+length<=_size)
				fixed(short* v0=_items,v1=array2)
					return Comp.Equal(v0+startIndex,v1,length);
			return false;
			}
		/// <summary>
		/// Determines whether the list and the specified <paramref name="p2">pointer</paramref> are equal. Use an unsafe <b>context</b>.
		/// </summary>
		/// <param name="p2">Target pointer</param>
		/// <param name="count">Length of the array pointer</param>
		public bool Equals(short *p2,int count)
			{
			// Prefix test against count items at p2. A count of 0 gives true and negatives throw.
			if(count<2)
				{
				if(count==1)
					{
					if(_size!=0 && _items[0]==*p2)
						return true;
					return false;
					}
				if(count==0)
					return true;
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
				}
			// A list shorter than count gives false.
			if(count<=_size)
				{
				fixed(short* ls=_items)
					return Comp.Equal(ls,p2,count);
				}
			return false;
			}
		/// <summary>
		/// Determines whether the list and the specified <paramref name="p2">pointer</paramref>, from <paramref name="startIndex">startIndex</paramref>, are equal. Use an unsafe <b>context</b>.
		/// </summary>
		/// <param name="p2">Target pointer</param>
		/// <param name="startIndex">Index in the actual list to compare</param>
		/// <param name="count">Length of the array pointer</param>
		public bool Equals(short *p2,int startIndex,int count)
			{
			// Same as the previous overload, starting at startIndex in the list.
			if(startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);
			if(count<2)
				{
				if(count==1)
					{
					if(_size>startIndex && _items[startIndex]==*p2)
						return true;
					return false;
					}
				if(count==0)
					return true;
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
				}
			// The compared block must lie inside Length, otherwise the result is false.
			if(startIndex+count<=_size)
				{
				fixed(short* ls=_items)
					return Comp.Equal(ls+startIndex,p2,count);
				}
			return false;
			}
		/// <summary>
		/// Find the value <paramref name="item">item</paramref> within the list.
		/// </summary>
		/// <param name="item">The item value to find</param>
		/// <param name="startIndex">Start index in the list</param>
		public int IndexOf(short item,int startIndex)
			{
			// Searches from startIndex to the end. A start equal to Length finds nothing.
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex==_size)
				return -1;
			int item2;
			fixed(short* ls=_items)
				item2=Comp.IndexOf(ls+startIndex,_size-startIndex,item);
			// -1 passes through as not found; any other value is relative to startIndex.
			if(item2==-1)
				return -1;
			// For example, startIndex 10 with a hit 2 items in returns 12.
			return item2+startIndex;
			}
		/// <summary>
		/// Find the value <paramref name="item">item</paramref> within the list.
		/// </summary>
		/// <param name="item">The item value to find</param>
		/// <param name="startIndex">Start index in the list</param>
		/// <param name="count">Length of the list that is accessible and (this value is supérior to zero) taken in account</param>
		public int IndexOf(short item,int startIndex,int count)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count==0)
				return -1;
			int item2;
			fixed(short* ls=_items)
				item2=Comp.IndexOf(ls+startIndex,count,item);
			if(item2==-1)
				return -1;
			return item2+startIndex;
			}
		/// <summary>
		/// Find the first position of one of the <paramref name="items">items</paramref> of the array within the list.
		/// </summary>
		/// <param name="startIndex">Start index in the list</param>
		/// <param name="items">Array with values to find</param>
		public int IndexOfAny(int startIndex,short[] items)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// An empty value set or an empty range finds nothing.
			int lf=items.Length;
			if(lf==0 || startIndex==_size)
				return -1;
			int item;
			fixed(short* ls=_items,pf=items)
				item=Comp.IndexOfAny(ls+startIndex,_size-startIndex,pf,lf,false);
			// Converts the helper's offset into an index in the list.
			if(item==-1)
				return -1;
			return item+startIndex;
			}
		/// <summary>
		/// Find the first position of one of the <paramref name="items">items</paramref> of the array within the list.
		/// </summary>
		/// <param name="startIndex">Start index in the list</param>
		/// <param name="count">Length of the list that is accessible and (this value is supérior to zero) taken in account</param>
		/// <param name="items">Array with values to find</param>
		public int IndexOfAny(int startIndex,int count,short[] items)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || count==0)
				return -1;
			int item;
			fixed(short* ls=_items,pf=items)
				item=Comp.IndexOfAny(ls+startIndex,count,pf,lf,false);
			if(item==-1)
				return -1;
			return item+startIndex;
			}
		/// <summary>
		/// Find the first position of one of the <paramref name="pf">items</paramref> of the array within the list.
		/// </summary>
		/// <param name="startIndex">Start index in the list</param>
		/// <param name="pf">Array pointer with values to find</param>
		/// <param name="lf">The size of the array pointer</param>
		public int IndexOfAny(int startIndex,short *pf,int lf)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || startIndex==_size)
				return -1;
			int item;
			fixed(short* ls=_items)
				item=Comp.IndexOfAny(ls+startIndex,_size-startIndex,pf,lf,false);
			if(item==-1)
				return -1;
			return item+startIndex;
			}
		/// <summary>
		/// Find the first position of one of the <paramref name="pf">items</paramref> of the array within the list.
		/// </summary>
		/// <param name="startIndex">Start index in the list</param>
		/// <param name="count">Length of the list that is accessible and (this value is supérior to zero) taken in account</param>
		/// <param name="pf">Array pointer with values to find</param>
		/// <param name="lf">The size of the array pointer</param>
		public int IndexOfAny(int startIndex,int count,short* pf,int lf)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || count==0)
				return -1;
			int item;
			fixed(short* ls=_items)
				item=Comp.IndexOfAny(ls+startIndex,count,pf,lf,false);
			if(item==-1)
				return -1;
			return item+startIndex;
			}
		/// <summary>
		/// Find the last position of the <paramref name="item">item</paramref> within the list.
		/// </summary>
		/// <param name="item">The item value to find</param>
		/// <param name="startIndex">Start index in the list</param>
		public int LastIndexOf(short item,int startIndex)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex==_size)
				return -1;
			int item2;
			// The last occurrence within startIndex..Length-1 is found. The offset is made
			// absolute below, so a hit 4 items past startIndex 3 returns 7.
			fixed(short* ls=_items)
				item2=Comp.LastIndexOf(ls+startIndex,_size-startIndex,item);
			if(item2==-1)
				return -1;
			return item2+startIndex;
			}
		/// <summary>
		/// Find the last position of the <paramref name="item">item</paramref> within the list.
		/// </summary>
		/// <param name="item">The item value to find</param>
		/// <param name="startIndex">Start index in the list</param>
		/// <param name="count">Length of the list that is accessible and (this value is supérior to zero) taken in account</param>
		public int LastIndexOf(short item,int startIndex,int count)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count==0)
				return -1;
			int item2;
			fixed(short* ls=_items)
				item2=Comp.LastIndexOf(ls+startIndex,count,item);
			if(item2==-1)
				return -1;
			return item2+startIndex;
			}
		/// <summary>
		/// Find the last position of one of the <paramref name="items">values</paramref> of the array within the list.
		/// </summary>
		/// <param name="startIndex">Start index in the list</param>
		/// <param name="items">Array with values to find</param>
		public int LastIndexOfAny(int startIndex,short[] items)
			{
			// Same as `LastIndexOf`, with any of the values in items matching.
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || startIndex==_size)
				return -1;
			int item;
			fixed(short* ls=_items,pf=items)
				item=Comp.LastIndexOfAny(ls+startIndex,_size-startIndex,pf,lf,false);
			if(item==-1)
				return -1;
			return item+startIndex;
			}
		/// <summary>
		/// Find the last position of one of the <paramref name="items">values</paramref> of the array within the list.
		/// </summary>
		/// <param name="startIndex">Start index in the list</param>
		/// <param name="count">Length of the list that is accessible and (this value is supérior to zero) taken in account</param>
		/// <param name="items">Array with values to find</param>
		public int LastIndexOfAny(int startIndex,int count,short[] items)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || count==0)
				return -1;
			int item;
			fixed(short* ls=_items,pf=items)
				item=Comp.LastIndexOfAny(ls+startIndex,count,pf,lf,false);
			if(item==-1)
				return -1;
			return item+startIndex;
			}
		/// <summary>
		/// Find the last position of one of the <paramref name="pf">values</paramref> of the array pointer within the list.
		/// </summary>
		/// <param name="startIndex">Start index in the list</param>
		/// <param name="pf">Array with values to find</param>
		/// <param name="lf">Size of the <paramref name="pf">array pointer</paramref></param>
		public int LastIndexOfAny(int startIndex,short *pf,int lf)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || startIndex==_size)
				return -1;
			int item;
			fixed(short* ls=_items)
				item=Comp.LastIndexOfAny(ls+startIndex,_size-startIndex,pf,lf,false);
			if(item==-1)
				return -1;
			return item+startIndex;
			}
		/// <summary>
		/// Find the last position of one of the <paramref name="pf">values</paramref> of the array pointer within the list.
		/// </summary>
		/// <param name="startIndex">Start index in the list</param>
		/// <param name="count">Length of the list that is accessible and (this value is supérior to zero) taken in account</param>
		/// <param name="pf">Array with values to find</param>
		/// <param name="lf">Size of the <paramref name="pf">array pointer</paramref></param>
		public int LastIndexOfAny(int startIndex,int count,short* pf,int lf)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || count==0)
				return -1;
			int item;
			fixed(short* ls=_items)
				item=Comp.LastIndexOfAny(ls+startIndex,count,pf,lf,false);
			if(item==-1)
				return -1;
			return item+startIndex;
			}
		/// <summary>
		/// Remove elements from the list matching the given <paramref name="item">values</paramref>.
		/// </summary>
		/// <param name="item">Value of the element to remove. Must not be -0</param>
		/// <returns>The number of element removed.</returns>
		public int RemoveAll(short item)
			{
			// An empty list removes nothing.
			if(_size==0)
				return 0;
			// The out argument writes the new length straight into `_size`, and the return value
			// is the number removed.
			fixed(short* gm=_items)
				return Comp.Remove(false,gm,gm,_size,out _size,item,false);
			}
		/// <summary>
		/// Remove elements from the list matching the given <paramref name="item">values</paramref>.
		/// </summary>
		/// <param name="item">Value of the element to remove. Must not be -0</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <returns>The number of element removed.</returns>
		public int RemoveAll(short item,int startIndex)
			{
			// startIndex equal to Length removes nothing.
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex==_size)
				return 0;
			fixed(short* gm=_items)
				{
				int index;
				// Only the tail from startIndex is given to `Comp.Remove`. Because that tail runs
				// to the end, nothing after it must move, and `_size` drops by the removed count.
				int length=Comp.Remove(false,gm+startIndex,gm+startIndex,_size-startIndex,out index,item,false);
				_size-=length;
				return length;
				}
			}
		/// <summary>
		/// Remove elements from the list matching the given <paramref name="item">values</paramref>.
		/// </summary>
		/// <param name="item">Value of the element to remove. Must not be -0</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <param name="count">The number of elements to search for removal</param>
		/// <returns>The number of element removed.</returns>
		public int RemoveAll(short item,int startIndex,int count)
			{
			// A bounded window needs an extra step, because the items after the window must follow
			// the shrunk window.
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count==0)
				return 0;
			fixed(short* gm=_items)
				{
				int index;
				short* ls=gm+startIndex;
				// index receives the window's length after removal, as the out value does when it
				// is written to `_size` in the unbounded form.
				int length=Comp.Remove(false,ls,ls,count,out index,item,false);
				if(length!=0)
					{
					// The Length-startIndex-count items after the window are copied down to sit
					// right after the kept part. For example, Length 10 with window 2..6 and 2
					// removals leaves index 3, so the 3 trailing items go to slots 5..7 and Length
					// becomes 8.
					General.Copy(ls+count,ls+index,_size-(startIndex+count));
					_size-=length;
					}
				return length;
				}				
			}
		/// <summary>
		/// Remove elements from the list matching the given <paramref name="items">values</paramref>.
		/// </summary>
		/// <param name="items">Array containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref>.</param>
		/// <returns>The number of element removed.</returns>
		public int RemoveAllAny(short[] items)
			{
			// Same as `RemoveAll`, but any value in items matches. The new length is written
			// straight into `_size`.
			int lf=items.Length;
			if(lf==0 || _size==0)
				return 0;
			fixed(short* gm=_items,pf=items)
				return Comp.RemoveAny(false,gm,gm,_size,out _size,pf,lf,false,false);
			}
		/// <summary>
		/// Remove elements from the list matching the given <paramref name="items">values</paramref>.
		/// </summary>
		/// <param name="items">Array containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref>.</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <returns>The number of element removed.</returns>
		public int RemoveAllAny(int startIndex,short[] items)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || startIndex==_size)
				return 0;
			fixed(short* gm=_items,pf=items)
				{
				int index;
				short* ls=gm+startIndex;
				// Works on the tail from startIndex to the end, and `_size` drops by the removed
				// count.
				int covered=Comp.RemoveAny(false,ls,ls,_size-startIndex,out index,pf,lf,false,false);
				_size-=covered;
				return covered;
				}
			}
		/// <summary>
		/// Remove elements from the list matching the given <paramref name="items">values</paramref>.
		/// </summary>
		/// <param name="items">Array containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref>.</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <param name="count">The number of elements to search for removal</param>
		/// <returns>The number of element removed.</returns>
		public int RemoveAllAny(int startIndex,int count,short[] items)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || count==0)
				return 0;
			fixed(short* gm=_items,pf=items)
				{
				int index;
				short* ls=gm+startIndex;
				// Bounded window: the same tail copy as RemoveAll(short,int,int) follows when
				// anything was removed.
				int covered=Comp.RemoveAny(false,ls,ls,count,out index,pf,lf,false,false);
				if(covered!=0)
					{
					General.Copy(ls+count,ls+index,_size-(startIndex+count));
					_size-=covered;
					}
				return covered;
				}
			}
		/// <summary>
		/// Remove elements from the list matching the given <paramref name="pf">values of the pointer</paramref>.
		/// </summary>
		/// <param name="pf">Pointer containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref>.</param>
		/// <param name="lf">The size of the array</param>
		/// <returns>The number of element removed.</returns>
		public int RemoveAllAny(short *pf,int lf)
			{
			// Pointer form: pf must have lf readable values, and an lf below 1 removes nothing.
			if(lf<1 || _size==0)
				return 0;
			fixed(short* gm=_items)
				return Comp.RemoveAny(false,gm,gm,_size,out _size,pf,lf,false,false);
			}
		/// <summary>
		/// Remove elements from the list matching the given <paramref name="pf">values of the pointer</paramref>.
		/// </summary>
		/// <param name="pf">Pointer containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref>.</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <param name="lf">The size of the array</param>
		/// <returns>The number of element removed.</returns>
		public int RemoveAllAny(int startIndex,short *pf,int lf)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || startIndex==_size)
				return 0;
			fixed(short* gm=_items)
				{
				int index;
				short* ls=gm+startIndex;
				// The tail runs to the end, so only the length is adjusted.
				int covered=Comp.RemoveAny(false,ls,ls,_size-startIndex,out index,pf,lf,false,false);
				_size-=covered;
				return covered;
				}
			}
		/// <summary>
		/// Remove elements matching the given <paramref name="pf">values of the pointer</paramref>.
		/// </summary>
		/// <param name="pf">Pointer containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref>.</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <param name="count">The number of elements to search for removal</param>
		/// <param name="lf">The size of the array</param>
		/// <returns>The number of element removed.</returns>
		public int RemoveAllAny(int startIndex,int count,short *pf,int lf)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || count==0)
				return 0;
			fixed(short* gm=_items)
				{
				int index;
				short* ls=gm+startIndex;
				// The items after the window are copied down as in the other windowed removals.
				int covered=Comp.RemoveAny(false,ls,ls,count,out index,pf,lf,false,false);
				if(covered!=0)
					{
					General.Copy(ls+count,ls+index,_size-(startIndex+count));
					_size-=covered;
					}
				return covered;
				}
			}
		/// <summary>
		/// Remove the last element matching the given <paramref name="item">value</paramref>.
		/// </summary>
		/// <param name="item">The element value to remove. Must not be -0</param>
		/// <returns>The index in the list of the <paramref name="item">item</paramref> or -1 if not found.</returns>
		public int RemoveLastOf(short item)
			{
			// An empty list returns -1.
			if(_size==0)
				return -1;
			fixed(short* gm=_items)
				{
				// `Comp.LastIndexOf` finds the last match, and `RemoveAt` then shifts the tail
				// down. `RemoveAt` does not reallocate, so the pin stays on the same array.
				int covered=Comp.LastIndexOf(gm,_size,item);
				if(covered!=-1)
					RemoveAt(covered);
				return covered;
				}
			}
		/// <summary>
		/// Remove the last element matching the given <paramref name="item">value</paramref>.
		/// </summary>
		/// <param name="item">The element value to remove. Must not be -0</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <returns>The index in the list of the <paramref name="item">item</paramref> or -1 if not found.</returns>
		public int RemoveLastOf(short item,int startIndex)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex==_size)
				return -1;
			fixed(short* gm=_items)
				{
				// The helper's offset plus startIndex is the index passed to `RemoveAt` and
				// returned.
				int covered=Comp.LastIndexOf(gm+startIndex,_size-startIndex,item);
				if(covered!=-1)
					RemoveAt(covered=covered+startIndex);
				return covered;
				}
			}
		/// <summary>
		/// Remove the last element matching the given <paramref name="item">value</paramref>.
		/// </summary>
		/// <param name="item">The element value to remove. Must not be -0</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <param name="count">The number of elements to search for removal</param>
		/// <returns>The index in the list of the <paramref name="item">item</paramref> or -1 if not found.</returns>
		public int RemoveLastOf(short item,int startIndex,int count)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count==0)
				return -1;
			fixed(short* gm=_items)
				{
				// The search is limited to the window, but the removal shifts the whole rest of
				// the list.
				int covered=Comp.LastIndexOf(gm+startIndex,count,item);
				if(covered!=-1)
					RemoveAt(covered=covered+startIndex);
				return covered;
				}
			}
		/// <summary>
		/// Remove the last element matching the given <paramref name="items">value</paramref>.
		/// </summary>
		/// <param name="items">Array containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref>.</param>
		/// <returns>The position removed from the list or -1.</returns>
		public int RemoveLastOfAny(short[] items)
			{
			int lf=items.Length;
			if(lf==0 || _size==0)
				return -1;
			fixed(short* gm=_items,pf=items)
				{
				// Removes the last position that equals any value in items, and returns that
				// position.
				int covered=Comp.LastIndexOfAny(gm,_size,pf,lf,false);
				if(covered!=-1)
					RemoveAt(covered);
				return covered;
				}
			}
		/// <summary>
		/// Remove the last element matching the given <paramref name="items">value</paramref>.
		/// </summary>
		/// <param name="items">Array containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref>.</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <returns>The position removed from the list or -1.</returns>
		public int RemoveLastOfAny(int startIndex,short[] items)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || startIndex==_size)
				return -1;
			fixed(short* gm=_items,pf=items)
				{
				int covered=Comp.LastIndexOfAny(gm+startIndex,_size-startIndex,pf,lf,false);
				if(covered!=-1)
					RemoveAt(covered=covered+startIndex);
				return covered;
				}
			}
		/// <summary>
		/// Remove the last element matching the given <paramref name="items">value</paramref>.
		/// </summary>
		/// <param name="items">Array containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref>.</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <param name="count">The number of elements to search for removal</param>
		/// <returns>The position removed from the list or -1.</returns>
		public int RemoveLastOfAny(int startIndex,int count,short[] items)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || count==0)
				return -1;
			fixed(short* gm=_items,pf=items)
				{
				int covered=Comp.LastIndexOfAny(gm+startIndex,count,pf,lf,false);
				if(covered!=-1)
					RemoveAt(covered=covered+startIndex);
				return covered;
				}
			}
		/// <summary>
		/// Remove the last element matching the given <paramref name="pf">value</paramref>.
		/// </summary>
		/// <param name="pf">Pointer containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref>.</param>
		/// <param name="lf">The size of the array</param>
		/// <returns>The position removed from the list or -1.</returns>
		public int RemoveLastOfAny(short *pf,int lf)
			{
			// (uint)`_size`==0 tests the same condition as `_size`==0.
			if(lf<1 || (uint)_size==0)
				return -1;
			fixed(short* gm=_items)
				{
				int covered=Comp.LastIndexOfAny(gm,_size,pf,lf,false);
				if(covered!=-1)
					RemoveAt(covered);
				return covered;
				}
			}
		/// <summary>
		/// Remove the last element matching the given <paramref name="pf">value</paramref>.
		/// </summary>
		/// <param name="pf">Pointer containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref>.</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <param name="lf">The size of the array</param>
		/// <returns>The position removed from the list or -1.</returns>
		public int RemoveLastOfAny(int startIndex,short *pf,int lf)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || startIndex==_size)
				return -1;
			fixed(short* gm=_items)
				{
				int covered=Comp.LastIndexOfAny(gm+startIndex,_size-startIndex,pf,lf,false);
				if(covered!=-1)
					RemoveAt(covered=covered+startIndex);
				return covered;
				}
			}
		/// <summary>
		/// Remove the last element matching the given <paramref name="pf">value</paramref>.
		/// </summary>
		/// <param name="pf">Pointer containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref>.</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <param name="count">The number of elements to search for removal</param>
		/// <param name="lf">The size of the array</param>
		/// <returns>The position removed from the list or -1.</returns>
		public int RemoveLastOfAny(int startIndex,int count,short *pf,int lf)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || count==0)
				return -1;
			fixed(short* gm=_items)
				{
				int covered=Comp.LastIndexOfAny(gm+startIndex,count,pf,lf,false);
				if(covered!=-1)
					RemoveAt(covered=covered+startIndex);
				return covered;
				}
			}
		/// <summary>
		/// Remove the list element <paramref name="item">value</paramref>.
		/// </summary>
		/// <param name="item">The element value to remove. Must not be -0</param>
		/// <returns>The index in the list of the <paramref name="item">item</paramref> or -1 if not found.</returns>
		public int RemoveOf(short item)
			{
			if(_size==0)
				return -1;
			fixed(short* gm=_items)
				{
				// Removes the first match from the start, and returns its index.
				int covered=Comp.IndexOf(gm,_size,item);
				if(covered!=-1)
					RemoveAt(covered);
				return covered;
				}
			}
		/// <summary>
		/// Remove the list element <paramref name="item">value</paramref>.
		/// </summary>
		/// <param name="item">The element value to remove. Must not be -0</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <returns>The index in the list of the <paramref name="item">item</paramref> or -1 if not found.</returns>
		public int RemoveOf(short item,int startIndex)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex==_size)
				return -1;
			fixed(short* gm=_items)
				{
				// The offset from startIndex is made absolute before removal.
				int covered=Comp.IndexOf(gm+startIndex,_size-startIndex,item);
				if(covered!=-1)
					RemoveAt(covered=covered+startIndex);
				return covered;
				}
			}
		/// <summary>
		/// Remove the list element <paramref name="item">value</paramref>.
		/// </summary>
		/// <param name="item">The element value to remove. Must not be -0</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <param name="count">The number of elements to search for removal</param>
		/// <returns>The index in the list of the <paramref name="item">item</paramref> or -1 if not found.</returns>
		public int RemoveOf(short item,int startIndex,int count)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count==0)
				return -1;
			fixed(short* gm=_items)
				{
				int covered=Comp.IndexOf(gm+startIndex,count,item);
				if(covered!=-1)
					RemoveAt(covered=covered+startIndex);
				return covered;
				}
			}
		/// <summary>
		/// Remove the first element that matched with any of the elements in the array.
		/// </summary>
		/// <param name="items">Array containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref></param>
		/// <returns>The position removed from the list or -1.</returns>
		public int RemoveOfAny(short[] items)
			{
			int lf=items.Length;
			if(lf==0 || _size==0)
				return -1;
			fixed(short* gm=_items,pf=items)
				{
				// Removes the first position equal to any value in items.
				int covered=Comp.IndexOfAny(gm,_size,pf,lf,false);
				if(covered!=-1)
					RemoveAt(covered);
				return covered;
				}
			}
		/// <summary>
		/// Remove the first element that matched with any of the elements in the array.
		/// </summary>
		/// <param name="items">Array containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref></param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <returns>The position removed from the list or -1.</returns>
		public int RemoveOfAny(int startIndex,short[] items)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || startIndex==_size)
				return -1;
			fixed(short* gm=_items,pf=items)
				{
				// The offset is made absolute before `RemoveAt`.
				int covered=Comp.IndexOfAny(gm+startIndex,_size-startIndex,pf,lf,false);
				if(covered!=-1)
					RemoveAt(covered=covered+startIndex);
				return covered;
				}
			}
		/// <summary>
		/// Remove the first element that matched with any of the elements in the array.
		/// </summary>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <param name="count">The number of elements to search for removal</param>
		/// <param name="items">Array containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref></param>
		/// <returns>The position removed from the list or -1.</returns>
		public int RemoveOfAny(int startIndex,int count,short[] items)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || count==0)
				return -1;
			fixed(short* gm=_items,pf=items)
				{
				int covered=Comp.IndexOfAny(gm+startIndex,count,pf,lf,false);
				if(covered!=-1)
					RemoveAt(covered=covered+startIndex);
				return covered;
				}
			}
		/// <summary>
		/// Remove the first element that matched with any of the elements in the array pointer.
		/// </summary>
		/// <param name="pf">Pointer containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref>.</param>
		/// <param name="lf">The size of the array</param>
		/// <returns>The position removed from the list or -1.</returns>
		public int RemoveOfAny(short*pf,int lf)
			{
			// pf must have lf readable values. An empty list or an empty set returns -1.
			if(lf<1 || (uint)_size==0)
				return -1;
			fixed(short* gm=_items)
				{
				int covered=Comp.IndexOfAny(gm,_size,pf,lf,false);
				if(covered!=-1)
					RemoveAt(covered);
				return covered;
				}
			}
		/// <summary>
		/// Remove the first element that matched with any of the elements in the array pointer.
		/// </summary>
		/// <param name="pf">Pointer containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref>.</param>
		/// <param name="lf">The size of the array</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <returns>The position removed from the list or -1.</returns>
		public int RemoveOfAny(int startIndex,short*pf,int lf)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || startIndex==_size)
				return -1;
			fixed(short* gm=_items)
				{
				// Same as the array form, with values read through pf.
				int covered=Comp.IndexOfAny(gm+startIndex,_size-startIndex,pf,lf,false);
				if(covered!=-1)
					RemoveAt(covered=covered+startIndex);
				return covered;
				}
			}
		/// <summary>
		/// Remove the first element that matched with any of the elements in the array pointer.
		/// </summary>
		/// <param name="pf">Pointer containing the values to remove. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref>.</param>
		/// <param name="lf">The size of the array</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the removal</param>
		/// <param name="count">The number of elements to search for removal</param>
		/// <returns>The position removed from the list or -1.</returns>
		public int RemoveOfAny(int startIndex,int count,short*pf,int lf)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || count==0)
				return -1;
			fixed(short* gm=_items)
				{
				int covered=Comp.IndexOfAny(gm+startIndex,count,pf,lf,false);
				if(covered!=-1)
					RemoveAt(covered=covered+startIndex);
				return covered;
				}
			}
		/// <summary>
		/// Replace all elements in the list equals to the given value.
		/// </summary>
		/// <param name="item">The value to replace. Must not be -0</param>
		/// <param name="rep">The replacement value. Must not be -0</param>
		/// <returns>The number of replacements</returns>
		public int ReplaceAll(short item,short rep)
			{
			// An empty list makes no replacements.
			if(_size==0)
				return 0;
			// Replaces in place, so Length is unchanged, and the count of replaced items comes
			// from `Comp.Replace`.
			fixed(short* gm=_items)
				return Comp.Replace(gm,_size,item,rep);
			}
		/// <summary>
		/// <see cref="ReplaceAll(short,short)">Replace</see> all elements in the list equals to the given value.
		/// </summary>
		/// <param name="item">The value to replace. Must not be -0</param>
		/// <param name="rep">The replacement value. Must not be -0</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <returns>The number of replacements</returns>
		public int ReplaceAll(short item,short rep,int startIndex)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex==_size)
				return 0;
			// Only the tail from startIndex is searched and rewritten.
			fixed(short* gm=_items)
				return Comp.Replace(gm+startIndex,_size-startIndex,item,rep);
			}
		/// <summary>
		/// <see cref="ReplaceAll(short,short)">Replace</see> all elements in the list equals to the given value.
		/// </summary>
		/// <param name="item">The value to replace. Must not be -0</param>
		/// <param name="rep">The replacement value. Must not be -0</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <param name="count">The number of elements to replace</param>
		/// <returns>The number of replacements</returns>
		public int ReplaceAll(short item,short rep,int startIndex,int count)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count==0)
				return 0;
			fixed(short* gm=_items)
				return Comp.Replace(gm+startIndex,count,item,rep);
			}
		/// <summary>
		/// <see cref="ReplaceAll(short,short)">Replace</see> all elements in the list equals to the elements of the match array with the given value.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0</param>
		/// <param name="items">Array containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref></param>
		/// <returns>The number of replacements</returns>
		public int ReplaceAllAny(short rep,short[] items)
			{
			int lf=items.Length;
			if(lf==0 || _size==0)
				return 0;
			// Every position equal to any value in items is overwritten with rep.
			fixed(short* gm=_items,pf=items)
				return Comp.ReplaceAny(gm,_size,pf,lf,rep,false);
			}
		/// <summary>
		/// <see cref="ReplaceAll(short,short)">Replace</see> all elements in the list equals to the elements of the match array with the given value.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0</param>
		/// <param name="items">Array containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref></param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <returns>The number of replacements</returns>
		public int ReplaceAllAny(int startIndex,short rep,short[] items)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || startIndex==_size)
				return 0;
			fixed(short* gm=_items,pf=items)
				return Comp.ReplaceAny(gm+startIndex,_size-startIndex,pf,lf,rep,false);
			}
		/// <summary>
		/// <see cref="ReplaceAll(short,short)">Replace</see> all elements in the list equals to the elements of the match array with the given value.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0</param>
		/// <param name="items">Array containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref></param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <param name="count">The number of elements to replace</param>
		/// <returns>The number of replacements</returns>
		public int ReplaceAllAny(int startIndex,int count,short rep,short[] items)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || count==0)
				return 0;
			fixed(short* gm=_items,pf=items)
				return Comp.ReplaceAny(gm+startIndex,count,pf,lf,rep,false);
			}
		/// <summary>
		/// <see cref="ReplaceAll(short,short)">Replace</see> all elements in the list equals to the elements of the match pointer with the given value.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0</param>
		/// <param name="pf">Pointer containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref></param>
		/// <param name="lf">The size of the array</param>
		/// <returns>The number of replacements</returns>
		public int ReplaceAllAny(short rep,short* pf,int lf)
			{
			// The pointer form follows the same rules, with lf below 1 meaning no values.
			if(lf<1 || (uint)_size==0)
				return 0;
			fixed(short* gm=_items)
				return Comp.ReplaceAny(gm,_size,pf,lf,rep,false);
			}
		/// <summary>
		/// <see cref="ReplaceAll(short,short)">Replace</see> all elements in the list equals to the elements of the match pointer with the given value.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0</param>
		/// <param name="pf">Pointer containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref></param>
		/// <param name="lf">The size of the array</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <returns>The number of replacements</returns>
		public int ReplaceAllAny(int startIndex,short rep,short*pf,int lf)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || startIndex==_size)
				return 0;
			fixed(short* gm=_items)
				return Comp.ReplaceAny(gm+startIndex,_size-startIndex,pf,lf,rep,false);
			}
		/// <summary>
		/// <see cref="ReplaceAll(short,short)">Replace</see> all elements in the list equals to the elements of the match pointer with the given value.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0</param>
		/// <param name="pf">Pointer containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref></param>
		/// <param name="lf">The size of the array</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <param name="count">The number of elements to replace</param>
		/// <returns>The number of replacements</returns>
		public int ReplaceAllAny(int startIndex,int count,short rep,short*pf,int lf)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || count==0)
				return 0;
			fixed(short* gm=_items)
				return Comp.ReplaceAny(gm+startIndex,count,pf,lf,rep,false);
			}
		/// <summary>
		/// Replace the last element in the list equals to the given value.
		/// </summary>
		/// <param name="item">The value to replace. Must not be -0</param>
		/// <param name="rep">The replacement value. Must not be -0</param>
		/// <returns>The position in the list of the <paramref name="item">item</paramref> or -1 if not found.</returns>
		public int ReplaceLastOf(short item,short rep)
			{
			if(_size==0)
				return -1;
			fixed(short* gm=_items)
				{
				// The last match is overwritten in place, and its index is returned, or -1 when
				// there is none.
				int covered=Comp.LastIndexOf(gm,_size,item);
				if(covered!=-1)
					gm[covered]=rep;
				return covered;
				}
			}
		/// <summary>
		/// <see cref="ReplaceLastOf(short,short)">Replace</see> the last element in the list equals to the given value.
		/// </summary>
		/// <param name="item">The value to replace. Must not be -0</param>
		/// <param name="rep">The replacement value. Must not be -0</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <returns>The position in the list of the <paramref name="item">item</paramref> or -1 if not found.</returns>
		public int ReplaceLastOf(short item,short rep,int startIndex)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex==_size)
				return -1;
			fixed(short* gm=_items)
				{
				// The absolute index is offset plus startIndex; it is both written and returned.
				int covered=Comp.LastIndexOf(gm+startIndex,_size-startIndex,item);
				if(covered!=-1)
					gm[covered=covered+startIndex]=rep;
				return covered;
				}
			}
		/// <summary>
		/// <see cref="ReplaceLastOf(short,short)">Replace</see> the last element in the list equals to the given value.
		/// </summary>
		/// <param name="item">The value to replace. Must not be -0</param>
		/// <param name="rep">The replacement value. Must not be -0</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <param name="count">The number of elements to replace</param>
		/// <returns>The position in the list of the <paramref name="item">item</paramref> or -1 if not found.</returns>
		public int ReplaceLastOf(short item,short rep,int startIndex,int count)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count==0)
				return -1;
			fixed(short* gm=_items)
				{
				int covered=Comp.LastIndexOf(gm+startIndex,count,item);
				if(covered!=-1)
					gm[covered=covered+startIndex]=rep;
				return covered;
				}
			}
		/// <summary>
		/// <see cref="ReplaceLastOf(short,short)">Replace</see> the last element in the list with one of the elements of the match array.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="items">Array containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref>.</param>
		/// <returns>The position replaced in the list or -1.</returns>
		public int ReplaceLastOfAny(short rep,short[] items)
			{
			int lf=items.Length;
			if(lf==0 || _size==0)
				return -1;
			fixed(short* gm=_items,pf=items)
				{
				// Overwrites the last position equal to any value in items.
				int covered=Comp.LastIndexOfAny(gm,_size,pf,lf,false);
				if(covered!=-1)
					gm[covered]=rep;
				return covered;
				}
			}
		/// <summary>
		/// <see cref="ReplaceLastOf(short,short)">Replace</see> the last element in the list with one of the elements of the match array.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="items">Array containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref></param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <returns>The position replaced in the list or -1.</returns>
		public int ReplaceLastOfAny(int startIndex,short rep,short[] items)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || startIndex==_size)
				return -1;
			fixed(short* gm=_items,pf=items)
				{
				// The offset from startIndex is made absolute before the write.
				int covered=Comp.LastIndexOfAny(gm+startIndex,_size-startIndex,pf,lf,false);
				if(covered!=-1)
					gm[covered=covered+startIndex]=rep;
				return covered;
				}
			}
		/// <summary>
		/// <see cref="ReplaceLastOf(short,short)">Replace</see> the last element in the list with one of the elements of the match array.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="items">Array containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref></param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <param name="count">The number of elements to replace</param>
		/// <returns>The position replaced in the list or -1.</returns>
		public int ReplaceLastOfAny(int startIndex,int count,short rep,short[] items)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || count==0)
				return -1;
			fixed(short* gm=_items,pf=items)
				{
				int covered=Comp.LastIndexOfAny(gm+startIndex,count,pf,lf,false);
				if(covered!=-1)
					gm[covered=covered+startIndex]=rep;
				return covered;
				}
			}
		/// <summary>
		/// <see cref="ReplaceLastOf(short,short)">Replace</see> the last element in the list with one of the elements of the match pointer.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="pf">Pointer containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref>.</param>
		/// <param name="lf">The size of the array</param>
		/// <returns>The position replaced in the list or -1.</returns>
		public int ReplaceLastOfAny(short rep,short *pf,int lf)
			{
			// (uint)`_size`==0 is the same test as an empty list.
			if(lf<1 || (uint)_size==0)
				return -1;
			fixed(short* gm=_items)
				{
				int covered=Comp.LastIndexOfAny(gm,_size,pf,lf,false);
				if(covered!=-1)
					gm[covered]=rep;
				return covered;
				}
			}
		/// <summary>
		/// <see cref="ReplaceLastOf(short,short)">Replace</see> the last element in the list with one of the elements of the match pointer.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="pf">Pointer containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref></param>
		/// <param name="lf">The size of the array</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <returns>The position replaced in the list or -1.</returns>
		public int ReplaceLastOfAny(int startIndex,short rep,short *pf,int lf)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || startIndex==_size)
				return -1;
			fixed(short* gm=_items)
				{
				int covered=Comp.LastIndexOfAny(gm+startIndex,_size-startIndex,pf,lf,false);
				if(covered!=-1)
					gm[covered=covered+startIndex]=rep;
				return covered;
				}
			}
		/// <summary>
		/// <see cref="ReplaceLastOf(short,short)">Replace</see> the last element in the list with one of the elements of the match pointer.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="pf">Pointer containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref></param>
		/// <param name="lf">The size of the array</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <param name="count">The number of elements to replace</param>
		/// <returns>The position replaced in the list or -1.</returns>
		public int ReplaceLastOfAny(int startIndex,int count,short rep,short *pf,int lf)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || count==0)
				return -1;
			fixed(short* gm=_items)
				{
				int covered=Comp.LastIndexOfAny(gm+startIndex,count,pf,lf,false);
				if(covered!=-1)
					gm[covered=covered+startIndex]=rep;
				return covered;
				}
			}
		/// <summary>
		/// Replace the first element in the list matcthing with the given values.
		/// </summary>
		/// <param name="item">The value to search. Must not be -0.</param>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <returns>The position in the list or -1.</returns>
		public int ReplaceOf(short item,short rep)
			{
			if(_size==0)
				return -1;
			fixed(short* gm=_items)
				{
				// The first match is overwritten, and its index is returned.
				int covered=Comp.IndexOf(gm,_size,item);
				if(covered!=-1)
					gm[covered]=rep;
				return covered;
				}
			}
		/// <summary>
		/// Replace the first element in the list matcthing with the given values.
		/// </summary>
		/// <param name="item">The value to search. Must not be -0.</param>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <returns>The position in the list or -1.</returns>
		public int ReplaceOf(short item,short rep,int startIndex)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex==_size)
				return -1;
			fixed(short* gm=_items)
				{
				// The offset is made absolute before the write.
				int covered=Comp.IndexOf(gm+startIndex,_size-startIndex,item);
				if(covered!=-1)
					gm[covered=covered+startIndex]=rep;
				return covered;
				}
			}
		/// <summary>
		/// Replace the first element in the list matcthing with the given values.
		/// </summary>
		/// <param name="item">The value to search. Must not be -0.</param>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <param name="count">The number of elements to replace</param>
		/// <returns>The position in the list or -1.</returns>
		public int ReplaceOf(short item,short rep,int startIndex,int count)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count==0)
				return -1;
			fixed(short* gm=_items)
				{
				int covered=Comp.IndexOf(gm+startIndex,count,item);
				if(covered!=-1)
					gm[covered=covered+startIndex]=rep;
				return covered;
				}
			}
		/// <summary>
		/// Replace the first element matching any of the elements in the array for the replacement.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="items">Array containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref></param>
		/// <returns>The position in the list or -1.</returns>
		public int ReplaceOfAny(short rep,short[] items)
			{
			int lf=items.Length;
			if(lf==0 || _size==0)
				return -1;
			fixed(short* ls=_items,pf=items)
				{
				// The first position equal to any value in items takes rep.
				int item=Comp.IndexOfAny(ls,_size,pf,lf,false);
				if(item!=-1)
					ls[item]=rep;
				return item;
				}
			}
		/// <summary>
		/// Replace the first element matching any of the elements in the array for the replacement.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="items">Array containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref></param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <returns>The position in the list or -1.</returns>
		public int ReplaceOfAny(int startIndex,short rep,short[] items)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || startIndex==_size)
				return -1;
			fixed(short* ls=_items,pf=items)
				{
				// The search starts at startIndex, and the returned index is absolute.
				int item=Comp.IndexOfAny(ls+startIndex,_size-startIndex,pf,lf,false);
				if(item!=-1)
					ls[item=item+startIndex]=rep;
				return item;
				}
			}
		/// <summary>
		/// Replace the first element matching any of the elements in the array for the replacement.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="items">Array containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="items">each element of the list</paramref></param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <param name="count">The number of elements to replace</param>
		/// <returns>The position in the list or -1.</returns>
		public int ReplaceOfAny(int startIndex,int count,short rep,short[] items)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf=items.Length;
			if(lf==0 || count==0)
				return -1;
			fixed(short* ls=_items,pf=items)
				{
				int item=Comp.IndexOfAny(ls+startIndex,count,pf,lf,false);
				if(item!=-1)
					ls[item=item+startIndex]=rep;
				return item;
				}
			}
		/// <summary>
		/// Replace the first element matching any of the elements in the array pointer for the replacement.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="pf">Pointer containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref></param>
		/// <param name="lf">The size of the array</param>
		/// <returns>The position in the list or -1.</returns>
		public int ReplaceOfAny(short rep,short*pf,int lf)
			{
			// The pointer form returns -1 for an empty list or an lf below 1.
			if(lf<1 || (uint)_size==0)
				return -1;
			fixed(short* ls=_items)
				{
				int item=Comp.IndexOfAny(ls,_size,pf,lf,false);
				if(item!=-1)
					ls[item]=rep;
				return item;
				}
			}
		/// <summary>
		/// Replace the first element matching any of the elements in the array pointer for the replacement.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="pf">Pointer containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref></param>
		/// <param name="lf">The size of the array</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <returns>The position in the list or -1.</returns>
		public int ReplaceOfAny(int startIndex,short rep,short *pf,int lf)
			{
			if(startIndex>_size || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || startIndex==_size)
				return -1;
			fixed(short* ls=_items)
				{
				// Same as the array form, with values read through pf.
				int item=Comp.IndexOfAny(ls+startIndex,_size-startIndex,pf,lf,false);
				if(item!=-1)
					ls[item=item+startIndex]=rep;
				return item;
				}
			}
		/// <summary>
		/// Replace the first element matching any of the elements in the array pointer for the replacement.
		/// </summary>
		/// <param name="rep">The replacement value. Must not be -0.</param>
		/// <param name="pf">Pointer containing the items to replace. Slower than others due to each element is tryed compared to <paramref name="pf">each element of the pointer</paramref></param>
		/// <param name="lf">The size of the array</param>
		/// <param name="startIndex">The starting zero-based index at which to begin the replace</param>
		/// <param name="count">The number of elements to replace</param>
		/// <returns>The position in the list or -1.</returns>
		public int ReplaceOfAny(int startIndex,int count,short rep,short *pf,int lf)
			{
			if(startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf<1 || count==0)
				return -1;
			fixed(short* ls=_items)
				{
				int item=Comp.IndexOfAny(ls+startIndex,count,pf,lf,false);
				if(item!=-1)
					ls[item=item+startIndex]=rep;
				return item;
				}
			}
		/// <summary>
		/// Determines whether the list end with the specified <paramref name="array2">array</paramref>.
		/// </summary>
		/// <param name="array2">Target array</param>
		/// <returns><b>True</b> If array2 is a suffix of this array</returns>
		public bool EndsWith(short[] array2)
			{
			// Suffix test that compares the last array2.Length items; for example, [1,2,3] ends
			// with [2,3] by comparing from slot 1. An empty array2 is a suffix of any list.
			int length=array2.Length;
			if(length<2)
				{
				// A one-item array is compared with the last live item, and an empty list gives
				// false.
				if(length==0 || (_size!=0 && array2[0]==_items[_size-1]))
					return true;
				}
			else if(length<=_size)
				fixed(short* v0=_items,v1=array2)
					return Comp.Equal(v0+(_size-length),v1,length);
			return false;
			}
		/// <summary>
		/// Determines whether the list end with the specified <paramref name="p2">pointer</paramref>. Use an unsafe <b>context</b>.
		/// </summary>
		/// <param name="p2">Target pointer</param>
		/// <param name="count">Length of the array pointer</param>
		/// <returns><b>True</b> If the pointer is a suffix of this array</returns>
		public bool EndsWith(short* p2,int count)
			{
			// A count of 0 gives true, negatives throw, and a list shorter than count gives false.
			if(count<2)
				{
				if(count==1)
					{
					if(_size!=0 && _items[_size-1]==*p2)
						return true;
					return false;
					}
				if(count==0)
					return true;
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
				}
			if(count<=_size)
				fixed(short* ls=_items)
					return Comp.Equal(ls+(_size-count),p2,count);
			return false;
			}
		/// <summary>
		/// Determines whether the list starts with the specified <paramref name="array2">array</paramref>.
		/// </summary>
		/// <param name="array2">Target array</param>
		/// <returns><b>True</b> If array2 is a prefix of this array (=Equals)</returns>
		public bool StartsWith(short[] array2)
			{
			// Delegates to Equals(short[]), which already performs a prefix test.
			return Equals(array2);
			}
		/// <summary>
		/// Determines whether the list starts with the specified <paramref name="p2">pointer</paramref>. Use an unsafe <b>context</b>.
		/// </summary>
		/// <param name="p2">Target pointer</param>
		/// <param name="count">Length of the array pointer</param>
		/// <returns><b>True</b> If pointer is a prefix of this array (=Equals)</returns>
		public bool StartsWith(short* p2,int count)
			{
			// Delegates to Equals(short*,int), which performs the same prefix test against count
			// items at p2.
			return Equals(p2,count);
			}
		#region Stream
		/// <summary>
		/// Adds from a stream until <paramref name="maxCount">the number of values</paramref> on the list, or close the <paramref name="close">stream</paramref>.
		/// </summary>
		/// <param name="stream">The source <see cref="System.IO.Stream">Stream</see></param>
		/// <param name="maxCount">The max sequence of values to copy. This value can grow actualizing it</param>
		/// <param name="close">Close stream when finish?</param>
		/// <returns>The number of copied values</returns>
		public int Append(Stream stream,int maxCount,bool close)
			{
			// `Serializer.CalcStreamReadItems` receives maxCount by reference with item size 2,
			// and may change it before any room is reserved.
			Serializer.CalcStreamReadItems(stream,ref maxCount,2);
			if(maxCount!=0)
				{
				// Room for maxCount items is secured before pinning, so the read writes into the
				// final array.
				EnsureAppend(maxCount);
				fixed(short* gm=_items)
					maxCount=Serializer.StreamReadItems(stream,close,gm+_size,maxCount,2,null,0);
				// Length grows by the number of items `StreamReadItems` actually returned, which
				// can be fewer than were reserved.
				_size+=maxCount;
				}
			else if(close)
				stream.Close();
			// Returns the number of items added, or 0 when there was nothing to read.
			return maxCount;
			}
		/// <summary>
		/// Inserts at <paramref name="startIndex">startIndex</paramref> the values copied from a stream until <paramref name="maxLR">the number of values</paramref>, or close the <paramref name="close">stream</paramref>.
		/// </summary>
		/// <returns>The number of copied values</returns>
		public int Insert(int startIndex,Stream stream,int maxLR,bool close)
			{
			// Inserting at Length is an append. Otherwise `Reserve` opens maxLR slots at startIndex,
			// the stream is read into them, and the slots it did not fill are removed again.
			if(startIndex==_size)
				return Append(stream,maxLR,close);
			if(startIndex<0 || startIndex>_size)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			Serializer.CalcStreamReadItems(stream,ref maxLR,2);
			if(maxLR!=0)
				{
				Reserve(startIndex,maxLR);
				int read;
				fixed(short* gm=_items)
					read=Serializer.StreamReadItems(stream,close,gm+startIndex,maxLR,2,null,0);
				if(read!=maxLR)
					RemoveRange(startIndex+read,maxLR-read);
				return read;
				}
			else if(close)
				stream.Close();
			return 0;
			}
		/// <summary>
		/// Replace all values of the list from <paramref name="startIndex">startIndex</paramref> with the values copied from a stream until <paramref name="maxLR">the number of values</paramref> on the list, or close the <paramref name="close">stream</paramref>.
		/// </summary>
		/// <param name="startIndex">Index of the list from start to replace</param>
		/// <param name="stream">The source <see cref="System.IO.Stream">Stream</see></param>
		/// <param name="maxLR">The max sequence of values to copy. This value can grow actualizing it</param>
		/// <param name="close">Close stream when finish?</param>
		/// <returns>The number of copied values</returns>
		public int ReplaceRange(int startIndex,Stream stream,int maxLR,bool close)
			{
			// startIndex must be within 0..Length.
			if(startIndex<0 || startIndex>_size)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// Items from startIndex on are dropped before reading, even if the stream then yields
			// nothing.
			_size=startIndex;
			return Append(stream,maxLR,close);
			}
		/// <summary>
		/// Replace a group of <paramref name="count">number of items</paramref> of the list from <paramref name="startIndex">startIndex</paramref> with the values copied from a stream until <paramref name="maxLR">the number of values</paramref> on the list, or close the <paramref name="close">stream</paramref>.
		/// </summary>
		/// <param name="startIndex">Index of the list from start to replace</param>
		/// <param name="count">Number of elements that replace. If 0 method works as <see cref="Insert(int,Stream,int,bool)">Insert</see></param>
		/// <param name="stream">The source <see cref="System.IO.Stream">Stream</see></param>
		/// <param name="maxLR">The max sequence of values to copy. This value can grow actualizing it</param>
		/// <param name="close">Close stream when finish?</param>
		/// <returns>The number of copied values</returns>
		public int ReplaceRange(int startIndex,int count,Stream stream,int maxLR,bool close)
			{
			// A count of 0 becomes a plain insertion through the stream Insert overload, and
			// negatives throw.
			if(count<1)
				{
				if(count==0)
					return Insert(startIndex,stream,maxLR,close);
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
				}
			if(startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);
			int covered=startIndex+count;
			// A range that ends exactly at Length is handled by truncating and appending. A range
			// past the end throws.
			if(covered>=_size)
				{
				if(covered==_size)
					return ReplaceRange(startIndex,stream,maxLR,close);
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.SUPERIOR_ARRAY);
				}
			// From here the range lies strictly inside the list.
			Serializer.CalcStreamReadItems(stream,ref maxLR,2);
			// The stream brings no more than the range holds, so the read goes over the range in
			// place and any part of the range not refilled is removed. For example, count 4 with 3
			// items read calls RemoveRange(startIndex+3,1).
			if(maxLR<=count)
				{
				// With nothing to read the stream is only closed on request, and the whole range
				// is removed below.
				if(maxLR!=0)
					fixed(short* gm=_items)
						maxLR=Serializer.StreamReadItems(stream,close,gm+startIndex,maxLR,2,null,0);
				else if(close)
					stream.Close();
				if(maxLR<count)
					RemoveRange(startIndex+maxLR,count-maxLR);
				return maxLR;
				}
			// The stream may bring more than the range holds, so maxLR-count slots are opened
			// after the range first. For example, count 3, maxLR 5 and 4 items read leave one
			// unfilled slot at startIndex+4, which is then removed.
			Reserve(startIndex+count,maxLR-count);
			fixed(short* gm=_items)
				covered=Serializer.StreamReadItems(stream,close,gm+startIndex,maxLR,2,null,0);
			if(covered!=maxLR)
				RemoveRange(startIndex+covered,maxLR-covered);
			return covered;
			}
		#endregion
		#region Bytes
		/// <summary>
		/// Append the contents of the list to a <b>Count</b> bytes array
		/// </summary>
		/// <param name="col">The targe Bytes</param>
		/// <returns>The number of bytes appended</returns>
		public int BytesWrite(Bytes col)
			{
			// An empty list writes nothing.
			if(_size==0)
				return 0;
			// Two bytes per item, so 5 items append 10 bytes.
			int count=_size*2;
			// The pinned storage is read as bytes, so each value appears in the process's
			// in-memory order for 16-bit integers.
			fixed(short* gm=_items)
				col.Append((byte*)gm,count);
			return count;
			}
		/// <summary>
		/// Append a part of the contents of the list to a <b>Count</b> bytes array
		/// </summary>
		/// <param name="col">The targe Bytes</param>
		/// <param name="startIndex">Index of the list from start to replace</param>
		/// <param name="count">Number of elements to append</param>
		/// <returns>The number of bytes appended</returns>
		public int BytesWrite(Bytes col,int startIndex,int count)
			{
			// Range check in items; the count is converted to bytes below.
			if(startIndex<0 || count<0 || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(count!=0)
				{
				count*=2;
				fixed(short* gm=_items)
					col.Append((byte*)(gm+startIndex),count);
				}
			// Returns bytes, that is count*2, or 0 when count was 0.
			return count;
			}
		/// <summary>
		/// Adds from a pointer of bytes (8 bits unsigned). Each 2 bytes is an insert to the array, using shorts (16 bits signed) as values, until the number <paramref name="bytesCount">count</paramref>.
		/// </summary>
		/// <param name="bytes">Pointer of bytes</param>
		/// <param name="bytesCount">Number of total bytes</param>
		/// <returns>The number of values added</returns>
		public int Append(byte *bytes,int bytesCount)
			{
			// An odd trailing byte is ignored, so 7 bytes give 3 items. The bytes are read as
			// shorts in in-memory order.
			bytesCount/=2;
			if(bytesCount!=0)
				Append((short*)bytes,bytesCount);
			return bytesCount;
			}
		/// <summary>
		/// Insert from a pointer of bytes (8 bits unsigned). Each 2 bytes is an insert to the array, using shorts (16 bits signed) as values, until the number <paramref name="bytesCount">count</paramref>.
		/// </summary>
		/// <param name="startIndex">Start index of the list</param>
		/// <param name="bytes">Pointer of bytes</param>
		/// <param name="bytesCount">Number of total bytes</param>
		/// <returns>The number of values inserted</returns>
		public int Insert(int startIndex,byte *bytes,int bytesCount)
			{
			// Same halving as Append, with the values inserted at startIndex by the pointer
			// Insert.
			bytesCount/=2;
			if(bytesCount!=0)
				Insert(startIndex,(short*)bytes,bytesCount);
			return bytesCount;
			}
		/// <summary>
		/// Replace the elements of this object from <paramref name="startIndex">startIndex</paramref> with a group of elements of a pointer of bytes (8 bits unsigned). Each 2 bytes is an insert to the array, using shorts (16 bits signed) as values, until the number <paramref name="bytesCount">count</paramref>.
		/// </summary>
		/// <param name="startIndex">Index of the actual <see cref="Shorts">Shorts</see> from where the elements <paramref name="bytes">bytes</paramref> will overwrite.</param>
		/// <param name="bytes">Array pointer of bytes</param>
		/// <param name="bytesCount">Number of total bytes</param>
		/// <returns>The number of values written</returns>
		public int ReplaceRange(int startIndex,byte *bytes,int bytesCount)
			{
			// Halves the byte count, then replaces from startIndex to the end by truncating and
			// appending. A single byte gives 0 items and leaves the list untouched, without even
			// truncating.
			bytesCount/=2;
			if(bytesCount!=0)
				ReplaceRange(startIndex,(short*)bytes,bytesCount);
			return bytesCount;
			}

		/// <summary>
		/// Overwrite the elements of this object with a replacement sequence of pointer of bytes (8 bits unsigned) since <paramref name="startIndex">startIndex</paramref> to the <paramref name="count">count</paramref> given in <paramref name="bytesCount">bytesCount</paramref>. Each 2 bytes is an insert to the array, using shorts (16 bits signed) as values, until the number <paramref name="bytesCount">count</paramref>.
		/// </summary>
		/// <param name="startIndex">Index of the list from start to replace</param>
		/// <param name="count">Count of elements to replace</param>
		/// <param name="bytes">Array pointer of bytes</param>
		/// <param name="bytesCount">Number of total bytes</param>
		/// <returns>The number of values written</returns>
		public int ReplaceRange(int startIndex,int count,byte *bytes,int bytesCount)
			{
			// Halves the byte count, then applies the count-versus-lr cases of
			// ReplaceRange(int,int,short*,int).
			bytesCount/=2;
			if(bytesCount!=0)
				ReplaceRange(startIndex,count,(short*)bytes,bytesCount);
			return bytesCount;
			}
		#endregion
		#endregion
		}
	}
