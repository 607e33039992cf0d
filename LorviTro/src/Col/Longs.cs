/*
 * A growable list of 64-bit integers keeps its values in a long array `_items`, of which only the
 * first `_size` slots are live and `_cap` slots exist. All growth goes through EnsureAppend or
 * Reserve, which call newMinCap to choose a larger capacity and setCapacity or a fresh array to
 * move the live values across. Every public operation checks its range against `_size`, then pins
 * `_items` with fixed and hands raw pointers to the Mem and Comp helpers for copying, filling,
 * searching, counting, removing and comparing. Index-returning searches get an offset relative to
 * the slice they scanned and add the start index back. The byte and stream members reuse the same
 * append, insert and replace paths, treating each 8 bytes as one long.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Uti;
using LorviTro.Arr;

namespace LorviTro.Col
{
	public sealed unsafe partial class Longs
	{
		/// <summary>
		/// Capacity step used by round and newMinCap; also the threshold under which a first bulk
		/// append gets extra headroom.
		/// </summary>
		public const int DefaultCapacity=4;
		/// <summary>
		/// Extra slots added to every requested size before rounding, and the default spare room
		/// the array-copy constructors allocate beyond the copied items.
		/// </summary>
		const int sumCap=2;
		/// <summary>
		/// Bit in _flags that makes newMinCap size growth to just what is needed instead of the
		/// geometric schedule.
		/// </summary>
		const uint flagAppendExact=256;
		/// <summary>
		/// _size counts the live items and _cap the slots of _items; _size never exceeds _cap, and
		/// _cap is 0 whenever _items is null.
		/// </summary>
		int _size,_cap;
		uint _flags;
		/// <summary>
		/// Backing store. It may be null when no capacity has been allocated, and it may be an
		/// array shared with the caller through the Array setter or the asRef constructor.
		/// </summary>
		long[] _items;
		
		#region Constructors
		public Longs(){}
		
		/// <summary>
		/// A cap of 0 leaves _items null, so the first append allocates. Any other cap allocates
		/// exactly that many slots and leaves the list empty.
		/// </summary>
		public Longs(int cap)
		{
			if(cap!=0){_items=new long[_cap=cap];}
		}
		
		public Longs(bool appendExact)
		{
			if(appendExact){_flags=flagAppendExact;}
		}
		
		/// <summary>
		/// Runs the capacity constructor first, then sets the exact-append flag.
		/// </summary>
		public Longs(bool appendExact,int cap):this(cap)
		{
			if(appendExact){_flags=flagAppendExact;}
		}
		
		/// <summary>
		/// Makes count zeroed items live at once; count must lie in 0..cap or the constructor
		/// throws before allocating.
		/// </summary>
		public Longs(int cap,int count)
		{
			if(count<0 || count>cap){throw new ArgumentOutOfRangeException("cap,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(cap!=0){_items=new long[cap]; _size=count; _cap=cap;}
		}
		
		/// <summary>
		/// With countCap the whole new array, all zeros, becomes live, so Length equals cap.
		/// </summary>
		public Longs(int cap,bool countCap)
		{
			if(cap!=0){_items=new long[_cap=cap];	if(countCap){_size=cap;}}
		}
		
		/// <summary>
		/// A null array is passed on with length 0, which the next constructor turns into an empty
		/// list.
		/// </summary>
		public Longs(long[] arr,bool asRef):this(arr,asRef,arr==null?0:arr.Length){}
		
		/// <summary>
		/// With asRef the caller's array becomes the store itself, and later writes show through
		/// both ways. Otherwise the first iLength items are cloned into a larger array: for iLength
		/// 10 the capacity is Calc.MultMajor(12,4,false). A null array with a positive iLength, a
		/// negative iLength, or an asRef iLength above arr.Length all reach the throw at the end.
		/// </summary>
		public Longs(long[] arr,bool asRef,int iLength)
		{
			if(iLength>0){
				if(arr!=null){
					if(asRef){
						// Adopts arr only when iLength fits inside it; otherwise control falls out
						// of the if chain to the exception.
						_cap=arr.Length; if(iLength<=_cap){_items=arr;	_size=iLength;				return;}
					}else{
						_cap=Calc.MultMajor(iLength+sumCap,DefaultCapacity,false);
						_size=iLength;
						_items=ArrGeneral.Clone(arr,0,iLength,0,_cap);
						return;
					}
				}
			}else if(iLength==0){
				// For zero items, asRef still adopts a non-null array, so its full length becomes
				// spare capacity; without asRef the list stays unallocated.
				if(asRef && arr!=null){_items=arr; _cap=arr.Length;}
				return;
			}
			throw new ArgumentOutOfRangeException("iLength",iLength,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public Longs(long[] arr):this(arr,0,arr==null?0:arr.Length,sumCap){}
		
		public Longs(long[] arr,int count):this(arr,0,count,sumCap){}
		
		public Longs(long[] arr,int arrIndex,int count):this(arr,arrIndex,count,sumCap){}
		
		/// <summary>
		/// Copies count items starting at arrIndex into a new array sized
		/// Calc.AddIfOdd(extraCap+count). With the default extraCap of 2 and count 5, that is
		/// Calc.AddIfOdd(7). An empty copy is accepted only with arrIndex 0, and it allocates only
		/// if extraCap is positive.
		/// </summary>
		public Longs(long[] arr,int arrIndex,int count,int extraCap)
		{
			if(count>0){
				if(arrIndex>-1 && arrIndex+count<=arr.Length){
					_items=new long[_cap=Calc.AddIfOdd(extraCap+count)];
					fixed(long* pArr=arr,pItems=_items){Mem.General.Copy(pArr+arrIndex,pItems,count);}
					_size=count;
					return;
				}
			}else if(count==0){
				if(arrIndex==0){
					if(extraCap>0){_cap=Calc.AddIfOdd(extraCap);	_items=new long[_cap];}
					return;
				}
			}
			throw new ArgumentOutOfRangeException("arrIndex,count,extraCap",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		#endregion
		
		#region Private
		/// <summary>
		/// Every capacity choice ends here: the requested item count plus sumCap 2 is passed to
		/// Calc.MultMajor with DefaultCapacity 4. For example, minItems 20 becomes
		/// MultMajor(22,4,true).
		/// </summary>
		int round(int minItems)
		{
			return Calc.MultMajor(minItems+sumCap,DefaultCapacity,true);
		}
		
		/// <summary>
		/// Picks the next capacity when sum more items must fit. With AppendExact only _size+sum is
		/// rounded. Otherwise growth is proportional to the current size, and the fraction shrinks
		/// as the list gets larger, so big lists waste less memory.
		/// </summary>
		int newMinCap(int sum)
		{
			if(AppendExact){return round(_size+sum);}
			// Single-item growth. An empty list jumps straight to 2 slots, unrounded. Up to 4096
			// items it doubles, then grows by 1/2, 1/4, 1/8 and 1/16 at each size band. For
			// example, _size 5000 gives round(7500).
			if(sum==1){
				if(_size==0){return 2;}
				if(_size<=4096){return round(_size<<1);}
				if(_size<=131072){return round(_size+(_size>>1));}
				if(_size<=1048576){return round(_size+(_size>>2));}
				if(_size<=8388608){return round(_size+(_size>>3));}
				return round(_size+(_size>>4));
			}
			// First bulk append into an empty list. A small sum gets DefaultCapacity added, so sum
			// 3 gives round(7). Larger sums get 2x, then 1.5x, 1.25x, 1.125x and 1.0625x headroom
			// as they grow.
			if(_size==0){
				if(sum<=DefaultCapacity){return round(sum+DefaultCapacity);}
				if(sum<=128){return round(sum<<1);}
				if(sum<=4096){return round(sum+(sum>>1));}
				if(sum<=131072){return round(sum+(sum>>2));}
				if(sum<=1048576){return round(sum+(sum>>3));}
				return round(sum+(sum>>4));
			}
			// When the batch is small, or smaller than what is already stored, the growth follows
			// the current size. For example, _size 100 and sum 10 gives round(200), while _size
			// 100 and sum 3 also takes the doubling branch because 100>3.
			if(sum<=DefaultCapacity || _size>sum){
				if(_size<=4096){
					if(_size>sum){return round(_size<<1);}
					return round(_size+(_size>>1)+sum);
				}
				if(_size<=131072){return round(_size+(_size>>2)+sum);}
				if(_size<=1048576){return round(_size+(_size>>3)+sum);}
				if(_size<=8388608){return round(_size+(_size>>4)+sum);}
				return round(_size+(_size>>5)+sum);
			}
			// A batch larger than the current contents gets only a small fraction of _size as
			// slack on top of the exact need. For example, _size 100 and sum 200 gives
			// round(100+12+200)=round(312). Above 1048576 items, no slack is added beyond
			// rounding.
			if(_size<=4096){return round(_size+(_size>>3)+sum);}
			if(_size<=131072){return round(_size+(_size>>4)+sum);}
			if(_size<=1048576){return round(_size+(_size>>5)+sum);}
			return round(_size+sum);
		}
		
		/// <summary>
		/// Allocates a rounded array and records its length in _cap but does not install it or copy
		/// anything; the caller must assign _items.
		/// </summary>
		long[] newArrayMin(int minItems)
		{
			return new long[_cap=round(minItems)];
		}

		/// <summary>
		/// Same contract as newArrayMin, but the size comes from the growth schedule for sumItems
		/// additional items.
		/// </summary>
		long[] newArraySum(int sumItems)
		{
			return new long[_cap=newMinCap(sumItems)];
		}
		
		//In @C:AllCol 1 _cap<items
		void setCapacity(int items)
		{
			// Only the _size live slots are copied; anything between _size and the old _cap is
			// dropped, and the new tail is zero. A list with no items skips the copy, which also
			// covers a null _items.
			long[] arrayNew=new long[items];
			if(_size!=0){fixed(long* pNew=arrayNew,pOld=_items){Mem.General.Copy(pOld,pNew,_size);}}
			_items=arrayNew;
			_cap=items;
		}
		#endregion
		
		#region Public
		/// <summary>
		/// Stored as one bit of _flags so the setter can toggle it without touching other bits.
		/// </summary>
		public bool AppendExact
		{
			get{return (_flags&flagAppendExact)!=0;}
			set
			{
				if(value){_flags|=flagAppendExact;}else{_flags&=~flagAppendExact;}
			}
		}
		
		/// <summary>
		/// The getter returns the live backing array, including unused tail slots. The setter
		/// adopts the given array by reference and makes all of its slots live; null empties the
		/// list.
		/// </summary>
		public long[] Array
		{
			get{return _items;}
			set{_size=_cap=value==null?0:value.Length;	_items=value;}
		}
		
		/// <summary>
		/// Returns the backing array itself when it is exactly full, so the result then aliases the
		/// list. Otherwise it returns a trimmed copy, or the shared empty array when nothing was
		/// ever allocated.
		/// </summary>
		public long[] ArrayCompact
		{
			get{
				if(_cap==0){return ArrGeneral.ArrayEmptyLong;}
				if(_size==_cap){return _items;}
				return ArrGeneral.Clone(_items,0,_size,0,_size);
			}
		}
		
		/// <summary>
		/// The getter always returns a fresh array of the live items.
		/// </summary>
		public long[] ArrayCopy
		{
			get{
				if(_size!=0){return ArrGeneral.Clone(_items,0,_size,0,_size);}
				return ArrGeneral.ArrayEmptyLong;
			}
			// The setter copies the values in and makes the list exactly that long. When the store
			// is too small, a new array of round(length+2) slots replaces it without copying the
			// old contents, since they are overwritten anyway.
			set{
				_size=value==null?0:value.Length;
				if(_size!=0){
					if(_cap<_size){_items=newArrayMin(_size+sumCap);}
					fixed(long* pValue=value,pItems=_items){Mem.General.Copy(pValue,pItems,_size);}
				}
			}
		}
		
		public int Capacity
		{
			get{return _cap;}
			// Capacity only grows: values at or below _cap are ignored, and larger ones are
			// rounded, so asking for 10 allocates round(10).
			set{if(value>_cap){setCapacity(round(value));}}
		}
		
		public int Length
		{
			get{return _size;}
			// Shrinking or growing the length inside the current capacity moves no data. Growing
			// exposes whatever values the slots already hold, which are not necessarily zeros
			// after earlier removals.
			set{
				if(value>_cap || value<0){throw new ArgumentOutOfRangeException("value",value,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
				_size=value;
			}
		}
		
		/// <summary>
		/// The bound is _size, not _cap, so spare slots cannot be read or written through the
		/// indexer.
		/// </summary>
		public long this[int index]
		{
			get{
				if(_size<=index){throw new ArgumentOutOfRangeException("index",index,Errors.SUPERIOR_ARRAY);}
				return _items[index];
			}
			set{
				if(index<_size){_items[index]=value;  return;}
				throw new ArgumentOutOfRangeException("index",index,Errors.SUPERIOR_ARRAY);
			}
		}
		
		/// <summary>
		/// Converts a pointer into the list's storage back into an index by subtracting the array's
		/// base address and dividing by 8. Indices below _size are always accepted; indices in the
		/// spare tail are accepted only when allCapacity is true. The result depends on the array
		/// not having moved since the pointer was taken.
		/// </summary>
		public int PointerIndex(void* pointer,bool allCapacity)
		{
			if(_cap==0){throw new InvalidOperationException(Errors.ARRAY_EMPTY);}
			fixed(long* p=_items){
				long i=((byte*)pointer-(byte*)p)/sizeof(long);
				if(i<0){throw new InvalidOperationException(Errors.ARRAY_POINTER_ERROR);}
				if(i<_size){return (int)i;}
				if(i>=_cap || !allCapacity){throw new InvalidOperationException(Errors.ARRAY_POINTER_ERROR);}
				return (int)i;
			}
		}
		#endregion
		
		#region Append/Clean
		/// <summary>
		/// EnsureAppend guarantees a free slot at _size, possibly replacing _items, so the write
		/// must come after it.
		/// </summary>
		public void Append(long item)
		{
			EnsureAppend();
			_items[_size++]=item;
		}
		
		/// <summary>
		/// Appending zeros is routed to AppendBlank, a count of 1 goes to the single-item path, and
		/// a count of 0 does nothing. Otherwise EnsureAppend makes room once and Mem.General.Fill
		/// writes all copies.
		/// </summary>
		public void Append(long item,int count)
		{
			if(item==0){AppendBlank(count);  return;}
			if(count>1){
				EnsureAppend(count);
				fixed(long* pItems=_items){Mem.General.Fill(pItems+_size,count,item);}
				_size+=count;
			}
			else if(count==1){Append(item);}
			else if(count<0){throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}
		}
		
		public void AppendBlank()
		{
			EnsureAppend();
			_items[_size++]=0;
		}
		
		/// <summary>
		/// Spare slots may hold old values, so the bulk path explicitly clears the new range before
		/// counting it as live.
		/// </summary>
		public void AppendBlank(int count)
		{
			if(count>1){
				EnsureAppend(count);
				fixed(long* pItems=_items){Mem.General.Clean(pItems+_size,count);}
				_size+=count;
			}
			else if(count==1){AppendBlank();} else if(count==0){return;}
			else throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
		}
		
		/// <summary>
		/// These array overloads only validate ranges and pin the source; the copying is done by
		/// the pointer overload below.
		/// </summary>
		public void Append(long[] arr)
		{
			int l=arr.Length; if(l!=0){fixed(long* p=arr){Append(p,l);}}
		}
		
		public void Append(long[] arr,int count)
		{
			if(arr.Length>=count){
				if(count!=0){fixed(long* p=arr){Append(p,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("count",count,Errors.SUPERIOR_ARRAY);
		}
		
		public void Append(long[] arr,int arrIndex,int count)
		{
			// Requires the slice arrIndex..arrIndex+count to lie inside arr. A negative count with
			// a valid arrIndex passes this test and is rejected by the pointer overload.
			if(arrIndex>=0 && arr.Length>=arrIndex+count){
				if(count!=0){fixed(long* p=arr){Append(p+arrIndex,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("arrIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// The source pointer is read only after EnsureAppend. If it points into this list's own
		/// array, a reallocation would leave it pointing at the old storage.
		/// </summary>
		public void Append(long* arr,int count)
		{
			if(count>1){
				EnsureAppend(count);
				fixed(long* pItems=_items){Mem.General.Copy(arr,pItems+_size,count);}
				_size+=count;
			}
			else if(count==1){Append(*arr);} else if(count==0){return;}
			else throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
		}
		#endregion
		
		#region Capacity
		/// <summary>
		/// Keeps the array and its old values; only the live count drops to zero.
		/// </summary>
		public void Clear()
		{
			_size=0;
		}
		
		/// <summary>
		/// Releases the array entirely, so the next append starts again from newMinCap's empty-list
		/// rules.
		/// </summary>
		public void ClearCompact()
		{
			_size=_cap=0;
			_items=null;
		}
		
		/// <summary>
		/// Trims the store to exactly _size slots, or to null when empty, so the next append must
		/// reallocate.
		/// </summary>
		public void Compact()
		{
			if(_size!=_cap){
				if(_size!=0){
					long[] arrayNew=new long[_size];
					fixed(long* pItems=_items,pNew=arrayNew){Mem.General.Copy(pItems,pNew,_size);}
					_items=arrayNew;
				}else{_items=null;}
				_cap=_size;
			}
		}
		#endregion
		
		#region Copy
		/// <summary>
		/// The destination must have room for _size items; with a raw pointer no bound can be
		/// checked.
		/// </summary>
		public void CopyTo(long* arr)
		{
			if(_size!=0){fixed(long* pItems=_items){Mem.General.Move(pItems,arr,_size);}}
		}
		
		/// <summary>
		/// Copies the items from startIndex to the end into the destination's first slots;
		/// startIndex equal to _size copies nothing.
		/// </summary>
		public void CopyTo(long* arr,int startIndex)
		{
			if(startIndex<=_size && startIndex>=0){
				if(_size!=startIndex){fixed(long* pItems=_items){Mem.General.Move(pItems+startIndex,arr,_size-startIndex);}}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public void CopyTo(long* arr,int startIndex,int count)
		{
			// Copies count items beginning at startIndex to the front of the destination.
			if(startIndex+count<=_size && startIndex>=0 && count>=0){
				if(_size!=startIndex){fixed(long* pItems=_items){Mem.General.Move(pItems+startIndex,arr,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		/// <summary>
		/// An empty list never throws, whatever the length of arr, because the size check runs only
		/// when there is something to copy.
		/// </summary>
		public void CopyTo(long[] arr)
		{
			if(_size!=0){
				if(arr.Length>=_size){
					fixed(long* pItems=_items,pArr=arr){Mem.General.Copy(pItems,pArr,_size);}
					return;
				}
				throw new ArgumentOutOfRangeException("arr",arr.Length,Errors.ARRAY_SMALL_DEST);
			}
		}
		
		public void CopyTo(long[] arr,int startIndex)
		{
			// count is the number of items from startIndex to the end, and arr must hold at least
			// that many.
			int count=_size-startIndex;
			if(startIndex<=_size && startIndex>=0 && count<=arr.Length){
				if(count!=0){fixed(long* pItems=_items,pArr=arr){Mem.General.Copy(pItems+startIndex,pArr,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		public void CopyTo(long[] arr,int startIndex,int count)
		{
			if(startIndex<=_size && startIndex+count<=_size && startIndex>=0 && count>=0 && count<=arr.Length){
				if(count!=0){fixed(long* pItems=_items,pArr=arr){Mem.General.Copy(pItems+startIndex,pArr,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		#endregion
		
		#region EnsureAppend
		/// <summary>
		/// Grows only when every slot is used; the single-item growth schedule decides the new
		/// size.
		/// </summary>
		public void EnsureAppend(){if(_size==_cap){setCapacity(newMinCap(1));}}
		
		/// <summary>
		/// Grows only when the batch does not fit. The new size is chosen by newMinCap from the
		/// batch size, not from the shortfall, so batch 10 with 3 slots free still asks
		/// newMinCap(10).
		/// </summary>
		public void EnsureAppend(int items){if(items+_size>_cap){setCapacity(newMinCap(items));}}
		#endregion
		
		#region GetCopy
		/// <summary>
		/// Identical to reading ArrayCopy.
		/// </summary>
		public long[] GetCopy()
		{
			return ArrayCopy;
		}
		
		/// <summary>
		/// Returns a new array with the first count live items; count 0 gives a new empty array,
		/// not the shared one.
		/// </summary>
		public long[] GetCopy(int count)
		{
			if(_size>=count && count>=0){
				long[] arrayNew=new long[count];
				if(count!=0){fixed(long* pItems=_items,pNew=arrayNew){Mem.General.Copy(pItems,pNew,count);}}
				return arrayNew;
			}
			throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public long[] GetCopy(int startIndex,int count)
		{
			// Comparing count with _size-startIndex keeps the end of the slice within the live
			// items.
			if(count<=(_size-startIndex) && count>=0 && startIndex>=0){
				long[] arrayNew=new long[count];
				if(count!=0){fixed(long* pItems=_items,pNew=arrayNew){Mem.General.Copy(pItems+startIndex,pNew,count);}}
				return arrayNew;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		#endregion

		#region Remove
		/// <summary>
		/// Removing a tail only moves _size. Removing from the middle asks Mem.General.Cut to close
		/// the gap over the _size live items. Single-item and zero counts are delegated or ignored.
		/// </summary>
		public void RemoveRange(int startIndex,int count)
		{
			if(count>1){
				int last=startIndex+count;
				if(startIndex>=0 && last<=_size){
					if(last==_size){_size=startIndex;  return;}
					fixed(long* pItems=_items){Mem.General.Cut(pItems,_size,startIndex,count,false);}
					_size-=count;
					return;
				}
				throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if(count==1){RemoveAt(startIndex);}else if(count==0){return;}else throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		#endregion
		
		#region Insert
		/// <summary>
		/// Reserve opens a slot at index, shifting later items right and growing if needed, and the
		/// value is written only after the store is final.
		/// </summary>
		public void Insert(int index,long item)
		{
			Reserve(index);
			_items[index]=item;
		}
		
		/// <summary>
		/// Reserve opens count slots, then Set fills them; Set sends zero values to SetBlank.
		/// </summary>
		public void Insert(int startIndex,long item,int count)
		{
			Reserve(startIndex,count); 	Set(startIndex,item,count);
		}
		
		public void InsertBlank(int index)
		{
			Reserve(index);
			_items[index]=0;
		}
		
		public void InsertBlank(int startIndex,int count)
		{
			Reserve(startIndex,count);	SetBlank(startIndex,count);
		}
		
		/// <summary>
		/// The array overloads check the source slice only; the target position is validated by
		/// Reserve inside the pointer overload.
		/// </summary>
		public void Insert(int startIndex,long[] arr)
		{
			int l=arr.Length; if(l!=0){fixed(long* p=arr){Insert(startIndex,p,l);}}
		}
		
		public void Insert(int startIndex,long[] arr,int count)
		{
			if(arr.Length>=count){
				if(count!=0){fixed(long* p=arr){Insert(startIndex,p,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("count",count,Errors.SUPERIOR_ARRAY);
		}
		
		public void Insert(int startIndex,long[] arr,int arrIndex,int count)
		{
			if(arrIndex>=0 && arr.Length>=arrIndex+count){
				if(count!=0){fixed(long* p=arr){Insert(startIndex,p+arrIndex,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("arrIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// As in Append, the source is read after Reserve, which may replace _items.
		/// </summary>
		public void Insert(int startIndex,long* arr,int count)
		{
			Reserve(startIndex,count);	Set(startIndex,arr,count);
		}
		#endregion

		#region RemoveAt
		/// <summary>
		/// Decrements _size first, then shifts the items after index left by one. Removing the last
		/// item needs no copy. For example, with _size 5 and index 2, items 3 and 4 move to 2 and
		/// 3.
		/// </summary>
		public void RemoveAt(int index)
		{
			if(index<_size && index>=0){
				if(--_size!=index){fixed(long* p=_items){Mem.General.Copy(p+index+1,p+index,_size-index);}}
				return;
			}
			throw new ArgumentOutOfRangeException("index",index,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		#endregion
		
		#region RemoveRange
		/// <summary>
		/// Truncates at startIndex; startIndex equal to _size is accepted and changes nothing.
		/// </summary>
		public void RemoveRange(int startIndex)
		{
			if(startIndex>=0 && startIndex<=_size){_size=startIndex;  return;}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		#endregion
		
		#region ReplaceRange
		/// <summary>
		/// Everything from startIndex to the end is replaced by r; an empty r simply truncates.
		/// </summary>
		public void ReplaceRange(int startIndex,long[] r)
		{
			int lr=r.Length;
			if(lr==0) {
				RemoveRange(startIndex); return;
			}
			fixed(long* pr=r){ReplaceRange(startIndex,pr,lr);}
		}
		
		/// <summary>
		/// An empty r turns the replacement into plain removal of count items.
		/// </summary>
		public void ReplaceRange(int startIndex,int count,long[] r)
		{
			int lr=r.Length;
			if(lr==0) {
				RemoveRange(startIndex,count);	return;
			}
			fixed(long* pr=r){ReplaceRange(startIndex,count,pr,lr);}
		}
		
		/// <summary>
		/// Truncates at startIndex and appends the new values, so the old tail is discarded
		/// whatever lr is.
		/// </summary>
		public void ReplaceRange(int startIndex,long* pr,int lr)
		{
			if(startIndex<0 || startIndex>_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			_size=startIndex; Append(pr,lr);
		}
		
		/// <summary>
		/// Replaces count items at startIndex with lr new ones. When lr is larger, the extra
		/// lr-count slots are reserved right after the old range before writing. For example,
		/// startIndex 2, count 1 and lr 3 reserve 2 slots at 3, then write 3 values from 2. When lr
		/// is smaller, the surplus old items are removed after writing.
		/// </summary>
		public void ReplaceRange(int startIndex,int count,long* pr,int lr)
		{
			if(count<lr){
				if(count>=1){
					Reserve(startIndex+count,lr-count); 	Set(startIndex,pr,lr);
					return;
				}else if(count==0){Insert(startIndex,pr,lr);	return;}
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			}else{
				Set(startIndex,pr,lr); if(count>lr){RemoveRange(startIndex+lr,count-lr);}
			}
		}
		#endregion
		
		#region Reserve/New
		public void Reverse()
		{
			// Reversing needs at least two items; the work is done in place by Mem.Sort.Reverse.
			if(_size>1){fixed(long* p=_items){Mem.Sort.Reverse(p,_size);}}
		}
		
		public void Reverse(int startIndex,int count)
		{
			if(startIndex>=0 && count>=0 && startIndex+count<=_size){
				if(count>1){fixed(long* p=_items){Mem.Sort.Reverse(p+startIndex,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// Opens one slot at index and increments _size. At the end it only ensures capacity. When
		/// full it builds a larger array and copies the prefix and suffix around the gap, leaving a
		/// zero there. Otherwise it shifts the suffix right in place, so the gap keeps its old
		/// value until the caller overwrites it.
		/// </summary>
		public void Reserve(int index)
		{
			if(index<0 || index>_size){throw new ArgumentOutOfRangeException("index",index,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(index==_size) {
				EnsureAppend();
			}else if(_size==_cap) {
				long[] arrayNew=newArraySum(1);
				fixed(long* pItems=_items,pNew=arrayNew){
					if((uint)index!=0){Mem.General.Copy(pItems,pNew,index);}
					Mem.General.Copy(pItems+index,pNew+index+1,_size-index);
				}
				_items=arrayNew;
			}else fixed(long* pItems=_items){
				Mem.General.Move(pItems+index,pItems+index+1,_size-index);
			}
			_size++;
		}
		
		/// <summary>
		/// Multi-slot form of Reserve. startIndex equal to _size just appends count unspecified
		/// slots. A middle position either reallocates through newArraySum(count), copying around a
		/// count-wide gap, or moves the suffix right by count in place. For example, _size 6,
		/// startIndex 2 and count 3 leave items 2..5 at 5..8 and _size 9.
		/// </summary>
		public void Reserve(int startIndex,int count)
		{
			if(count!=0) {
				if(count==1) {Reserve(startIndex);}else {
					if(startIndex<0 || count<0) {throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE);}
					// Appended slots are not cleared, so they may show stale values until the
					// caller writes them.
					if(startIndex==_size) {EnsureAppend(count);	_size+=count;}else
					if(startIndex>_size) {throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.SUPERIOR_ARRAY);}else {
						int last=_size+count;
						if(last>_cap) {
							long[] arrayNew=newArraySum(count);
							fixed(long* pItems=_items,pNew=arrayNew){
								if((uint)startIndex!=0){Mem.General.Copy(pItems,pNew,startIndex);}
								Mem.General.Copy(pItems+startIndex,pNew+startIndex+count,_size-startIndex);
							}
							_items=arrayNew;
						}else{
							fixed(long* pItems=_items){Mem.General.Move(pItems+startIndex,pItems+startIndex+count,_size-startIndex);}
						}
						_size=last;
					}
				}
			}
		}
		#endregion

		#region Set
		public void Set(int index,long item)
		{
			this[index]=item;
		}
		
		/// <summary>
		/// A single item goes through the indexer, and zero fills go to SetBlank; the remaining
		/// cases fill the checked range with Mem.General.Fill.
		/// </summary>
		public void Set(int startIndex,long item,int count)
		{
			if(count==1){this[startIndex]=item;  return;}
			else if(item==0){SetBlank(startIndex,count);  return;}
			if(startIndex>=0 && count>=0 && startIndex+count<=_size){
				if(count!=0){
					fixed(long* p=_items){Mem.General.Fill(p+startIndex,count,item);}
				}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public void SetBlank(int index)
		{
			this[index]=0;
		}
		
		/// <summary>
		/// Clears count live items to zero; the range must lie inside _size.
		/// </summary>
		public void SetBlank(int startIndex,int count)
		{
			if(count==1){this[startIndex]=0;  return;}
			if(startIndex>=0 && count>=0 && startIndex+count<=_size){
				if(count!=0){
					fixed(long* p=_items){Mem.General.Clean(p+startIndex,count);}
				}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// Sets the live length to count. Beyond capacity, exact allocates exactly count slots;
		/// otherwise newArraySum(count-_size) picks the size, and either way the new tail is zero.
		/// Within capacity, clean zeros the newly exposed slots, otherwise they keep old values.
		/// Shrinking only lowers _size, and a negative count throws.
		/// </summary>
		public void SetLength(int count,bool exact,bool clean)
		{
			if(count>_cap){
				long[] arrayNew;
				if(exact){
					_cap=count;		arrayNew=new long[count];
				}else{
					arrayNew=newArraySum(count-_size);
				}
				if(_size!=0){fixed(long* pItems=_items,pNew=arrayNew){Mem.General.Copy(pItems,pNew,_size);}}
				_items=arrayNew;
			}else{
				if(count>_size){
					if(clean){fixed(long* p=_items){Mem.General.Clean(p+_size,count-_size);}}
				}else if(count<0){throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}
			}
			_size=count;
		}
		
		/// <summary>
		/// Makes every allocated slot live, optionally zeroing those past the old length first.
		/// </summary>
		public void SetLengthToCapacity(bool clean)
		{
			if(_size!=_cap){
				if(clean){fixed(long* p=_items){Mem.General.Clean(p+_size,_cap-_size);}}
				_size=_cap;
			}
		}
		
		public void Set(int startIndex,long[] arr)
		{
			int l=arr.Length; if(l!=0){fixed(long* p=arr){Set(startIndex,p,l);}}
		}
		
		public void Set(int startIndex,long[] arr,int count)
		{
			if(arr.Length>=count){
				if(count!=0){fixed(long* p=arr){Set(startIndex,p,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("count",count,Errors.SUPERIOR_ARRAY);
		}
		
		public void Set(int startIndex,long[] arr,int arrIndex,int count)
		{
			if(arrIndex>=0 && arr.Length>=arrIndex+count){
				if(count!=0){fixed(long* p=arr){Set(startIndex,p+arrIndex,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("arrIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// Overwrites count existing items; the destination range must already be live, so Set
		/// never grows the list.
		/// </summary>
		public void Set(int startIndex,long* arr,int count)
		{
			if(count==1){this[startIndex]=*arr;  return;}
			if(startIndex>=0 && count>=0 && startIndex+count<=_size){
				if(count!=0){
					fixed(long* p=_items){Mem.General.Copy(arr,p+startIndex,count);}
				}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		#endregion
		
		#region Sort
		/// <summary>
		/// Sorting is done in place on the live items only; the spare tail is untouched.
		/// </summary>
		public void SortAscending()
		{
			if(_size>1){fixed(long* p=_items){Mem.Sort.Ascending(p,_size);}}
		}
		
		public void SortAscending(int startIndex,int count)
		{
			if(startIndex>=0 && count>=0 && startIndex+count<=_size){
				if(count>1){fixed(long* p=_items){Mem.Sort.Ascending(p+startIndex,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public void SortDescending()
		{
			if(_size>1){fixed(long* p=_items){Mem.Sort.Descending(p,_size);}}
		}
		
		public void SortDescending(int startIndex,int count)
		{
			if(startIndex>=0 && count>=0 && startIndex+count<=_size){
				if(count>1){fixed(long* p=_items){Mem.Sort.Descending(p+startIndex,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public void SortRandom()
		{
			if(_size>1){fixed(long* p=_items){Mem.Sort.Randomize(p,_size);}}
		}
		
		/// <summary>
		/// Shuffles only the chosen range through Mem.Sort.Randomize.
		/// </summary>
		public void SortRandom(int startIndex,int count)
		{
			if(startIndex>=0 && count>=0 && startIndex+count<=_size){
				if(count>1){fixed(long* p=_items){Mem.Sort.Randomize(p+startIndex,count);}}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		#endregion
		
		#region SetItems/InsertItems/AppendItems
		//In @C:AllCol 1 startIndex>=0  && startIndex+1<_size
		public void SetItems(int startIndex,long item0,long item1)
		{
			// The two-item form needs startIndex+1 to be a live index, so both writes land inside
			// _size.
			if(startIndex>=0  && startIndex+1<_size){
				fixed(long* p=_items){p[startIndex]=item0;	p[startIndex+1]=item1;}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		//In @C:AllCol 1 startIndex>=0  && startIndex+2<_size
		public void SetItems(int startIndex,long item0,long item1,long item2)
		{
			if(startIndex>=0  && startIndex+2<_size){
				fixed(long* p=_items){p[startIndex]=item0;	p[startIndex+1]=item1;	p[startIndex+2]=item2;}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		//In @C:AllCol 1 startIndex>=0  && startIndex+3<_size
		public void SetItems(int startIndex,long item0,long item1,long item2,long item3)
		{
			if(startIndex>=0  && startIndex+3<_size){
				fixed(long* p=_items){p[startIndex]=item0;	p[startIndex+1]=item1;	p[startIndex+2]=item2;		p[startIndex+3]=item3;}
				return;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// Reserve validates startIndex, and the fixed pointer is taken only afterwards, because
		/// Reserve may replace _items.
		/// </summary>
		public void InsertItems(int startIndex,long item0,long item1)
		{
			Reserve(startIndex,2);
			fixed(long* p=_items){p[startIndex]=item0;	p[startIndex+1]=item1;}
		}
		
		public void InsertItems(int startIndex,long item0,long item1,long item2)
		{
			Reserve(startIndex,3);
			fixed(long* p=_items){p[startIndex]=item0;	p[startIndex+1]=item1;		p[startIndex+2]=item2;}
		}
		
		public void InsertItems(int startIndex,long item0,long item1,long item2,long item3)
		{
			Reserve(startIndex,4);
			fixed(long* p=_items){p[startIndex]=item0;	p[startIndex+1]=item1;		p[startIndex+2]=item2;	p[startIndex+3]=item3;}
		}
		
		/// <summary>
		/// Capacity for all the items is ensured once before the pinned writes, and _size is raised
		/// only after they are written.
		/// </summary>
		public void AppendItems(long item0,long item1)
		{
			EnsureAppend(2);
			fixed(long* p=_items){p[_size]=item0;	p[_size+1]=item1;		_size+=2;}
		}
		
		public void AppendItems(long item0,long item1,long item2)
		{
			EnsureAppend(3);
			fixed(long* p=_items){p[_size]=item0;	p[_size+1]=item1;	p[_size+2]=item2;		_size+=3;}
		}
		
		public void AppendItems(long item0,long item1,long item2,long item3)
		{
			EnsureAppend(4);
			fixed(long* p=_items){p[_size]=item0;	p[_size+1]=item1;	p[_size+2]=item2;	p[_size+3]=item3;		_size+=4;}
		}
		#endregion
		
		#region BinarySearch
		/// <summary>
		/// Looks up item in the live items, which should be in ascending order, using
		/// Comp.BinarySearch. With first set and a positive result, it walks left while the
		/// previous item is equal, to reach the first duplicate. For example, in [1,3,3,3,5] a hit
		/// at 2 moves to 1.
		/// </summary>
		public int BinarySearch(long item,bool first)
		{
			if(_size==0){return -1;}
			fixed(long* p=_items){
				int f=Comp.BinarySearch(p,_size,item);
				if(first && f>0){while(p[f-1]==item) if(--f==0) break;}
				return f;
			}
		}
		#endregion
		
		#region CompareTo
		/// <summary>
		/// Orders lists value by value. When one list is a prefix of the other, the shorter one is
		/// smaller. Comp.Compare returning -1 is taken as no difference within l items; otherwise
		/// it gives the first differing position, whose values decide the sign. For example, [1,2]
		/// against [1,2,0] gives -1.
		/// </summary>
		public int CompareTo(Longs col2)
		{
			if(object.ReferenceEquals(this,col2)){return 0;}
			if(col2==null){return 1;}
			if(col2._size==0){if(_size==0){return 0;}return 1;}else if(_size==0){return -1;}
			int l,res; 
			if(col2._size>_size){
				l=_size;  res=-1;
			}else if(col2._size!=_size){
				l=col2._size;	res=1;
			}else{ l=_size; res=0;}
			fixed(long* pA=_items,pB=col2._items){
				l=Comp.Compare(pA,pB,l); return (l==-1)? res: (pA[l]<pB[l]? -1: 1);
			}
		}
		
		/// <summary>
		/// Same ordering as the list overload, against a plain array, where null sorts below any
		/// list, including an empty one.
		/// </summary>
		public int CompareTo(long[] array2)
		{
			if(array2==null){return 1;}
			int l=array2.Length;
			if(l==0){if(_size==0){return 0;}return 1;}else if(_size==0){return -1;}
			int res;
			if(l>_size){
				l=_size; res=-1;
			}else if(l!=_size){
				res=1;
			}else{res=0;}
			fixed(long* pA=_items,pB=array2){
				l=Comp.Compare(pA,pB,l); return (l==-1)? res: (pA[l]<pB[l]? -1: 1);
			}
		}
		
		/// <summary>
		/// Compares the list from startIndex with array2 from arrIndex, both to their ends. A start
		/// at or past the end counts as an empty sequence, so two empty tails are equal and an
		/// empty tail is smaller than a non-empty one.
		/// </summary>
		public int CompareTo(long[] array2,int startIndex,int arrIndex)
		{
			if(startIndex>=0 && arrIndex>=0){
				int l=array2.Length;
				if(arrIndex>=l){
					if(startIndex>=_size){return 0;}return 1;
				}else if(startIndex>=_size){
					return -1;
				}
				l=l-arrIndex;
				int iCount=_size-startIndex;
				int res;
				if(iCount<l){
					l=iCount;   res=-1;
				}else if(iCount!=l){
					res=1;
				}else{ l=iCount; res=0;}
				fixed(long* pA=_items,pB=array2){
					l=Comp.Compare(pA+startIndex,pB+arrIndex,l); 
					return (l==-1)? res: (pA[startIndex+l]<pB[arrIndex+l]? -1: 1);
				}
			}
			throw new ArgumentOutOfRangeException("startIndex,arrIndex",Errors.NEGATIVE);
		}
		
		/// <summary>
		/// Like the overload above, but at most count items are compared. When both tails are at
		/// least count long, only the first count matter and res is 0. When one tail runs short,
		/// the shorter one loses ties. For example, tails of 5 and 3 with count 4 compare 3 items
		/// and give 1 if they match.
		/// </summary>
		public int CompareTo(long[] array2,int startIndex,int arrIndex,int count)
		{
			if(startIndex>=0 && arrIndex>=0){
				if(count>0){
					int l=array2.Length;
					if(arrIndex>=l){
						if(startIndex>=_size){return 0;}return 1;
					}else if(startIndex>=_size){
						return -1;
					}
					l=l-arrIndex;
					int iCount=_size-startIndex;
					int res;
					if(iCount<count){
						if(l<count){
							if(iCount<l){
								count=iCount;   res=-1;
							}else if(iCount!=l){
								count=l;	res=1;
							}else{ count=iCount; res=0;}
						}else{
							count=iCount; res=-1;
						}
					}else if(l<count){
						count=l;	res=1;
					}else{res=0;}
					fixed(long* pA=_items,pB=array2){
						count=Comp.Compare(pA+startIndex,pB+arrIndex,count); 
						return (count==-1)? res: (pA[startIndex+count]<pB[arrIndex+count]? -1: 1);
					}
				}else if(count==0){
					return 0;
				}
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			}
			throw new ArgumentOutOfRangeException("startIndex,arrIndex",Errors.NEGATIVE);
		}
		
		/// <summary>
		/// p2 must hold count readable values. A list tail shorter than count makes a tie return
		/// -1, while a start past the end returns -1 at once; iCount is reused to hold that tie
		/// result.
		/// </summary>
		public int CompareTo(long* p2,int startIndex,int count)
		{
			if(startIndex>=0){
				if(count>0){
					if(startIndex>=_size){return -1;}
					int iCount=_size-startIndex;
					if(iCount<count){
						count=iCount;   iCount=-1;
					}else{
						iCount=0;
					}
					fixed(long* p1=_items){
						count=Comp.Compare(p1+startIndex,p2,count); 
						return (count==-1)? iCount: (p1[startIndex+count]<p2[count]? -1: 1);
					}
				}else if(count==0){
					return 0;
				}
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);
		}
		#endregion
		
		#region Find/Exist
		/// <summary>
		/// last only changes the scan direction; the answer is the same boolean either way.
		/// </summary>
		public bool Contains(long item,bool last)
		{
			if(_size!=0){fixed(long* p=_items){
				return !last? Comp.Exist(p,_size,item): Comp.LastIndexOf(p,_size,item)!=-1;}}
			return false;
		}
		#endregion
		
		#region Count
		/// <summary>
		/// The unsigned cast rejects negative values in the same test, because -1 becomes
		/// 4294967295, which is larger than any _size.
		/// </summary>
		public int CountOf(long item,int startIndex)
		{
			if((uint)startIndex<=(uint)_size){
				if(startIndex!=_size){
					fixed(long* p=_items){return Comp.Count(p+startIndex,_size-startIndex,item);}
				}
				return 0;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public int CountOf(long item,int startIndex,int count)
		{
			if(startIndex+count<=_size && startIndex>=0 && count>=0){
				if(count!=0){fixed(long* p=_items){return Comp.Count(p+startIndex,count,item);}}
				return 0;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// An empty items array, or a start at the end, counts nothing and returns 0.
		/// </summary>
		public int CountOfAny(int startIndex,long[] items)
		{
			if(startIndex>_size || startIndex<0){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && startIndex!=_size){
				fixed(long* p=_items,pF=items){return Comp.CountAny(p+startIndex,_size-startIndex,pF,itemsCount,false);}
			}
			return 0;
		}
		
		public int CountOfAny(int startIndex,int count,long[] items)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && count!=0){
				fixed(long* p=_items,pF=items){return Comp.CountAny(p+startIndex,count,pF,itemsCount,false);}
			}
			return 0;
		}
		
		public int CountOfAny(
		int startIndex
		,long* pf,int lf)
		{
			if(startIndex>_size || startIndex<0){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && startIndex!=_size){
				fixed(long* p=_items){return Comp.CountAny(p+startIndex,_size-startIndex,pf,lf,false);}
			}
			return 0;
		}
		
		public int CountOfAny(
		int startIndex,int count
		,long* pf,int lf)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && count!=0){
				fixed(long* p=_items){return Comp.CountAny(p+startIndex,count,pf,lf,false);}
			}
			return 0;
		}
		#endregion
		
		#region Equal
		/// <summary>
		/// Same length is required first. Lists of two or more items are compared as memory blocks,
		/// while a single item is compared directly and two empty lists are equal.
		/// </summary>
		public bool Equals(Longs col2)
		{
			if(object.ReferenceEquals(this,col2)){return true;}
			if(col2!=null && _size==col2._size){
				if(_size>1){
					fixed(long* p1=_items,p2=col2._items){
						return Comp.Equal(p1,p2,_size);
					}
				}
				return _size==0 || _items[0]==col2._items[0];
			}
			return false;
		}
		
		/// <summary>
		/// Returns true when array2 matches the start of the list, so a list longer than array2
		/// still compares equal; StartsWith relies on this. An empty array2 always matches.
		/// </summary>
		public bool Equals(long[] array2)
		{
			int iLength=array2.Length;
			if(iLength>1){
				if(iLength<=_size){
					fixed(long* p1=_items,p2=array2){
						return Comp.Equal(p1,p2,iLength);
					}
				}
				return false;
			}
			return iLength==0 || _size!=0 && array2[0]==_items[0];
		}
		
		/// <summary>
		/// Prefix match as above, but aligned at startIndex; a match must end within the live
		/// items.
		/// </summary>
		public bool Equals(long[] array2,int startIndex)
		{
			if(startIndex>=0){
				int iLength=array2.Length;
				if(iLength>1){
					if(startIndex+iLength<=_size){
						fixed(long* p1=_items,p2=array2){
							return Comp.Equal(p1+startIndex,p2,iLength);
						}
					}
					return false;
				}
				return iLength==0 || _size>startIndex && array2[0]==_items[startIndex];
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);
		}
		
		/// <summary>
		/// count values at p2 are matched against the first count items; count 0 is always true.
		/// </summary>
		public bool Equals(long* p2,int count)
		{
			if(count>1){
				if(count<=_size){
					fixed(long* p1=_items){
						return Comp.Equal(p1,p2,count);
					}
				}
				return false;
			}else if(count==1){
				return _size!=0 && _items[0]==*p2;
			}else if(count==0){
				return true;
			}
			throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
		}
		
		public bool Equals(long* p2,int startIndex,int count)
		{
			if(startIndex>=0){
				if(count>1){
					if(startIndex+count<=_size){
						fixed(long* p1=_items){
							return Comp.Equal(p1+startIndex,p2,count);
						}
					}
					return false;
				}else if(count==1){
					return _size>startIndex && _items[startIndex]==*p2;
				}else if(count==0){
					return true;
				}
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);
		}
		#endregion

		#region IndexOf
		/// <summary>
		/// Comp.IndexOf works on the slice, so its offset is shifted back by startIndex. For
		/// example, a hit at offset 2 in a slice from 5 returns 7.
		/// </summary>
		public int IndexOf(long item,int startIndex)
		{
			if(startIndex<=_size && startIndex>=0){
				if(startIndex==_size){return -1;}
				int where;
				fixed(long* p=_items){where=Comp.IndexOf(p+startIndex,_size-startIndex,item);}
				return where==-1? -1: where+startIndex;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public int IndexOf(long item,int startIndex,int count)
		{
			if(startIndex+count<=_size && startIndex>=0 && count>=0){
				if(count!=0){
					int where;
					fixed(long* p=_items){where=Comp.IndexOf(p+startIndex,count,item);}
					return where==-1? -1: where+startIndex;
				}
				return -1;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// Finds the first live item that equals any entry of items, returning its absolute index
		/// or -1.
		/// </summary>
		public int IndexOfAny(int startIndex,long[] items)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && startIndex!=_size){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.IndexOfAny(p+startIndex,_size-startIndex,pF,itemsCount,false);}
				return where==-1? -1: where+startIndex;
			}
			return -1;
		}
		
		public int IndexOfAny(int startIndex,int count,long[] items)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && count!=0){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.IndexOfAny(p+startIndex,count,pF,itemsCount,false);}
				return where==-1? -1: where+startIndex;
			}
			return -1;
		}
		
		public int IndexOfAny(int startIndex,long* pf,int lf)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && startIndex!=_size){
				int where;
				fixed(long* p=_items){where=Comp.IndexOfAny(p+startIndex,_size-startIndex,pf,lf,false);}
				return where==-1? -1: where+startIndex;
			}
			return -1;
		}
		
		public int IndexOfAny(int startIndex,int count,long* pf,int lf)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && count!=0){
				int where;
				fixed(long* p=_items){where=Comp.IndexOfAny(p+startIndex,count,pf,lf,false);}
				return where==-1? -1: where+startIndex;
			}
			return -1;
		}
		#endregion

		#region LastIndexOf
		/// <summary>
		/// Searches backwards inside the slice from startIndex to the end; a match still returns an
		/// absolute index.
		/// </summary>
		public int LastIndexOf(long item,int startIndex)
		{
			if(startIndex<=_size && startIndex>=0){
				if(startIndex==_size){return -1;}
				int where;
				fixed(long* p=_items){where=Comp.LastIndexOf(p+startIndex,_size-startIndex,item);}
				return where==-1? -1: where+startIndex;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public int LastIndexOf(long item,int startIndex,int count)
		{
			if(startIndex+count<=_size && startIndex>=0 && count>=0){
				if(count!=0){
					int where;
					fixed(long* p=_items){where=Comp.LastIndexOf(p+startIndex,count,item);}
					return where==-1? -1: where+startIndex;
				}
				return -1;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public int LastIndexOfAny(int startIndex,long[] items)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && startIndex!=_size){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.LastIndexOfAny(p+startIndex,_size-startIndex,pF,itemsCount,false);}
				return where==-1? -1: where+startIndex;
			}
			return -1;
		}
		
		public int LastIndexOfAny(int startIndex,int count,long[] items)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && count!=0){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.LastIndexOfAny(p+startIndex,count,pF,itemsCount,false);}
				return where==-1? -1: where+startIndex;
			}
			return -1;
		}
		
		public int LastIndexOfAny(int startIndex,long* pf,int lf)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && startIndex!=_size){
				int where;
				fixed(long* p=_items){where=Comp.LastIndexOfAny(p+startIndex,_size-startIndex,pf,lf,false);}
				return where==-1? -1: where+startIndex;
			}
			return -1;
		}
		
		public int LastIndexOfAny(int startIndex,int count,long* pf,int lf)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && count!=0){
				int where;
				fixed(long* p=_items){where=Comp.LastIndexOfAny(p+startIndex,count,pf,lf,false);}
				return where==-1? -1: where+startIndex;
			}
			return -1;
		}
		#endregion
		
		#region RemoveAll
		/// <summary>
		/// Comp.Remove compacts the kept items in place and writes the new length straight into
		/// _size; the return value is the number removed.
		/// </summary>
		public int RemoveAll(long item)
		{
			if(_size!=0){fixed(long* p=_items){return Comp.Remove(false,p,p,_size,out _size,item,false);}}
			return 0;
		}
		
		/// <summary>
		/// Compacts only the tail from startIndex, which runs to the end of the list, so
		/// subtracting the removed count from _size is enough.
		/// </summary>
		public int RemoveAll(long item,int startIndex)
		{
			if((uint)startIndex<=(uint)_size){
				if(startIndex!=_size){
					fixed(long* p=_items){int sizeNew; long* pI=p+startIndex; int r=Comp.Remove(false,pI,pI,_size-startIndex,out sizeNew,item,false); _size-=r; return r;}
				}
				return 0;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// Inside a middle range the compaction leaves a gap of r slots. The items after the range
		/// are then moved down from pI+count to pI+sizeNew. For example, removing 2 of 4 items at
		/// startIndex 1 in a 10-item list moves items 5..9 to 3..7 and leaves _size 8.
		/// </summary>
		public int RemoveAll(long item,int startIndex,int count)
		{
			if(startIndex+count<=_size && startIndex>=0 && count>=0){
				if(count!=0){
					fixed(long* p=_items){
						int sizeNew; long* pI=p+startIndex; int r=Comp.Remove(false,pI,pI,count,out sizeNew,item,false);
						if(r!=0){Mem.General.Copy(pI+count,pI+sizeNew,_size-(startIndex+count));	_size-=r;}
						return r;
					}
				}
				return 0;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// Removes every occurrence of any value in items. An empty items array, or an empty list,
		/// removes nothing.
		/// </summary>
		public int RemoveAllAny(long[] items)
		{
			int itemsCount=items.Length;
			if(itemsCount!=0 && _size!=0){fixed(long* p=_items,pF=items){return Comp.RemoveAny(false,p,p,_size,out _size,pF,itemsCount,false,false);}}
			return 0;
		}
		
		public int RemoveAllAny(int startIndex,long[] items)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && startIndex!=_size){
				fixed(long* p=_items,pF=items){
					int sizeNew; long* pI=p+startIndex; int r=Comp.RemoveAny(false,pI,pI,_size-startIndex,out sizeNew,pF,itemsCount,false,false); _size-=r; return r;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Same gap-closing step as RemoveAll with a range, for the multi-value match.
		/// </summary>
		public int RemoveAllAny(int startIndex,int count,long[] items)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && count!=0){
				fixed(long* p=_items,pF=items){
					int sizeNew; long* pI=p+startIndex; int r=Comp.RemoveAny(false,pI,pI,count,out sizeNew,pF,itemsCount,false,false);
					if(r!=0){
						Mem.General.Copy(pI+count,pI+sizeNew,_size-(startIndex+count));
						_size-=r;
					}
					return r;
				}
			}
			return 0;
		}
		
		public int RemoveAllAny(
		long* pf,int lf)
		{
			if(lf>=1 && _size!=0){fixed(long* p=_items){return Comp.RemoveAny(false,p,p,_size,out _size,pf,lf,false,false);}}
			return 0;
		}
		
		public int RemoveAllAny(
		int startIndex
		,long* pf,int lf)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && startIndex!=_size){
				fixed(long* p=_items){
					int sizeNew; long* pI=p+startIndex; int r=Comp.RemoveAny(false,pI,pI,_size-startIndex,out sizeNew,pf,lf,false,false); _size-=r; return r;
				}
			}
			return 0;
		}
		
		public int RemoveAllAny(
		int startIndex,int count
		,long* pf,int lf)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && count!=0){
				fixed(long* p=_items){
					int sizeNew; long* pI=p+startIndex; int r=Comp.RemoveAny(false,pI,pI,count,out sizeNew,pf,lf,false,false);
					if(r!=0){
						Mem.General.Copy(pI+count,pI+sizeNew,_size-(startIndex+count));
						_size-=r;
					}
					return r;
				}
			}
			return 0;
		}
		#endregion

		#region RemoveLastOf
		/// <summary>
		/// Returns the index the removed item occupied, or -1. RemoveAt shifts later items left, so
		/// indices after it drop by one.
		/// </summary>
		public int RemoveLastOf(long item)
		{
			if(_size!=0){
				int where;
				fixed(long* p=_items){where=Comp.LastIndexOf(p,_size,item);}
				if(where!=-1){RemoveAt(where);}
				return where;
			}
			return -1;
		}
		
		/// <summary>
		/// where is made absolute before RemoveAt, and that absolute index is returned.
		/// </summary>
		public int RemoveLastOf(long item,int startIndex)
		{
			if((uint)startIndex<=(uint)_size){
				if(startIndex!=_size){
					int where;
					fixed(long* p=_items){where=Comp.LastIndexOf(p+startIndex,_size-startIndex,item);}
					if(where!=-1){RemoveAt(where+=startIndex);}
					return where;
				}
				return -1;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public int RemoveLastOf(long item,int startIndex,int count)
		{
			if(startIndex+count<=_size && startIndex>=0 && count>=0){
				if(count!=0){
					int where;
					fixed(long* p=_items){where=Comp.LastIndexOf(p+startIndex,count,item);}
					if(where!=-1){RemoveAt(where+=startIndex);}
					return where;
				}
				return -1;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// Removes the last item matching any value in items and returns its former index.
		/// </summary>
		public int RemoveLastOfAny(long[] items)
		{
			int itemsCount=items.Length;
			if(itemsCount!=0 && _size!=0){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.LastIndexOfAny(p,_size,pF,itemsCount,false);}
				if(where!=-1){RemoveAt(where);}
				return where;
			}
			return -1;
		}
		
		public int RemoveLastOfAny(int startIndex,long[] items)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && startIndex!=_size){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.LastIndexOfAny(p+startIndex,_size-startIndex,pF,itemsCount,false);}
				if(where!=-1){RemoveAt(where+=startIndex);}
				return where;
			}
			return -1;
		}
		
		public int RemoveLastOfAny(int startIndex,int count,long[] items)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && count!=0){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.LastIndexOfAny(p+startIndex,count,pF,itemsCount,false);}
				if(where!=-1){RemoveAt(where+=startIndex);}
				return where;
			}
			return -1;
		}
		
		public int RemoveLastOfAny(long* pf,int lf)
		{
			if(lf>=1 && _size!=0){
				int where;
				fixed(long* p=_items){where=Comp.LastIndexOfAny(p,_size,pf,lf,false);}
				if(where!=-1){RemoveAt(where);}
				return where;
			}
			return -1;
		}
		
		public int RemoveLastOfAny(int startIndex,long* pf,int lf)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && startIndex!=_size){
				int where;
				fixed(long* p=_items){where=Comp.LastIndexOfAny(p+startIndex,_size-startIndex,pf,lf,false);}
				if(where!=-1){RemoveAt(where+=startIndex);}
				return where;
			}
			return -1;
		}
		
		public int RemoveLastOfAny(int startIndex,int count,long* pf,int lf)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && count!=0){
				int where;
				fixed(long* p=_items){where=Comp.LastIndexOfAny(p+startIndex,count,pf,lf,false);}
				if(where!=-1){RemoveAt(where+=startIndex);}
				return where;
			}
			return -1;
		}
		#endregion
		
		#region RemoveOf
		/// <summary>
		/// Removes only the first occurrence and returns its index, or -1 when absent or the list
		/// is empty.
		/// </summary>
		public int RemoveOf(long item)
		{
			if(_size!=0){
				int where;
				fixed(long* p=_items){where=Comp.IndexOf(p,_size,item);}
				if(where!=-1){RemoveAt(where);}
				return where;
			}
			return -1;
		}
		
		public int RemoveOf(long item,int startIndex)
		{
			if((uint)startIndex<=(uint)_size){
				if(startIndex!=_size){
					int where;
					fixed(long* p=_items){where=Comp.IndexOf(p+startIndex,_size-startIndex,item);}
					if(where!=-1){RemoveAt(where+=startIndex);}
					return where;
				}
				return -1;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public int RemoveOf(long item,int startIndex,int count)
		{
			if(startIndex+count<=_size && startIndex>=0 && count>=0){
				if(count!=0){
					int where;
					fixed(long* p=_items){where=Comp.IndexOf(p+startIndex,count,item);}
					if(where!=-1){RemoveAt(where+=startIndex);}
					return where;
				}
				return -1;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// Removes the first item matching any value of items.
		/// </summary>
		public int RemoveOfAny(long[] items)
		{
			int itemsCount=items.Length;
			if(itemsCount!=0 && _size!=0){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.IndexOfAny(p,_size,pF,itemsCount,false);}
				if(where!=-1){RemoveAt(where);}
				return where;
			}
			return -1;
		}
		
		public int RemoveOfAny(int startIndex,long[] items)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && startIndex!=_size){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.IndexOfAny(p+startIndex,_size-startIndex,pF,itemsCount,false);}
				if(where!=-1){RemoveAt(where+=startIndex);}
				return where;
			}
			return -1;
		}
		
		public int RemoveOfAny(int startIndex,int count,long[] items)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && count!=0){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.IndexOfAny(p+startIndex,count,pF,itemsCount,false);}
				if(where!=-1){RemoveAt(where+=startIndex);}
				return where;
			}
			return -1;
		}
		
		public int RemoveOfAny(long* pf,int lf)
		{
			if(lf>=1 && _size!=0){
				int where;
				fixed(long* p=_items){where=Comp.IndexOfAny(p,_size,pf,lf,false);}
				if(where!=-1){RemoveAt(where);}
				return where;
			}
			return -1;
		}
		
		public int RemoveOfAny(int startIndex,long* pf,int lf)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && startIndex!=_size){
				int where;
				fixed(long* p=_items){where=Comp.IndexOfAny(p+startIndex,_size-startIndex,pf,lf,false);}
				if(where!=-1){RemoveAt(where+=startIndex);}
				return where;
			}
			return -1;
		}
		
		public int RemoveOfAny(int startIndex,int count,long* pf,int lf)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && count!=0){
				int where;
				fixed(long* p=_items){where=Comp.IndexOfAny(p+startIndex,count,pf,lf,false);}
				if(where!=-1){RemoveAt(where+=startIndex);}
				return where;
			}
			return -1;
		}
		#endregion

		#region Replace
		/// <summary>
		/// Replaces every occurrence in place and returns how many were changed, as reported by
		/// Comp.Replace.
		/// </summary>
		public int ReplaceAll(long item,long rep)
		{
			if(_size!=0){fixed(long* p=_items){return Comp.Replace(p,_size,item,rep);}}
			return 0;
		}
		
		public int ReplaceAll(long item,long rep,int startIndex)
		{
			if((uint)startIndex<=(uint)_size){
				if(startIndex!=_size){
					fixed(long* p=_items){return Comp.Replace(p+startIndex,_size-startIndex,item,rep);}
				}
				return 0;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public int ReplaceAll(long item,long rep,int startIndex,int count)
		{
			if(startIndex+count<=_size && startIndex>=0 && count>=0){
				if(count!=0){
					fixed(long* p=_items){return Comp.Replace(p+startIndex,count,item,rep);}
				}
				return 0;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// Every item equal to any entry of items becomes rep; the count of changes is returned.
		/// </summary>
		public int ReplaceAllAny(long rep,long[] items)
		{
			int itemsCount=items.Length;
			if(itemsCount!=0 && _size!=0){fixed(long* p=_items,pF=items){return Comp.ReplaceAny(p,_size,pF,itemsCount,rep,false);}}
			return 0;
		}
		
		public int ReplaceAllAny(int startIndex,long rep,long[] items)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && startIndex!=_size){
				fixed(long* p=_items,pF=items){return Comp.ReplaceAny(p+startIndex,_size-startIndex,pF,itemsCount,rep,false);}
			}
			return 0;
		}
		
		public int ReplaceAllAny(int startIndex,int count,long rep,long[] items)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && count!=0){
				fixed(long* p=_items,pF=items){return Comp.ReplaceAny(p+startIndex,count,pF,itemsCount,rep,false);}
			}
			return 0;
		}
		
		public int ReplaceAllAny(
		long rep
		,long* pf,int lf)
		{
			if(lf>=1 && _size!=0){fixed(long* p=_items){return Comp.ReplaceAny(p,_size,pf,lf,rep,false);}}
			return 0;
		}
		
		public int ReplaceAllAny(
		int startIndex
		,long rep
		,long* pf,int lf)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && startIndex!=_size){
				fixed(long* p=_items){return Comp.ReplaceAny(p+startIndex,_size-startIndex,pf,lf,rep,false);}
			}
			return 0;
		}
		
		public int ReplaceAllAny(
		int startIndex,int count
		,long rep
		,long* pf,int lf)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && count!=0){
				fixed(long* p=_items){return Comp.ReplaceAny(p+startIndex,count,pf,lf,rep,false);}
			}
			return 0;
		}

		/// <summary>
		/// Only the last match is overwritten, and its index is returned, or -1.
		/// </summary>
		public int ReplaceLastOf(long item,long rep)
		{
			if(_size!=0){
				int where;
				fixed(long* p=_items){where=Comp.LastIndexOf(p,_size,item);}
				if(where!=-1){_items[where]=rep;}
				return where;
			}
			return -1;
		}
		
		public int ReplaceLastOf(long item,long rep,int startIndex)
		{
			if((uint)startIndex<=(uint)_size){
				if(startIndex!=_size){
					int where;
					fixed(long* p=_items){where=Comp.LastIndexOf(p+startIndex,_size-startIndex,item);}
					if(where!=-1){_items[where+=startIndex]=rep;}
					return where;
				}
				return -1;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public int ReplaceLastOf(long item,long rep,int startIndex,int count)
		{
			if(startIndex+count<=_size && startIndex>=0 && count>=0){
				if(count!=0){
					int where;
					fixed(long* p=_items){where=Comp.LastIndexOf(p+startIndex,count,item);}
					if(where!=-1){_items[where+=startIndex]=rep;}
					return where;
				}
				return -1;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public int ReplaceLastOfAny(long rep,long[] items)
		{
			int itemsCount=items.Length;
			if(itemsCount!=0 && _size!=0){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.LastIndexOfAny(p,_size,pF,itemsCount,false);}
				if(where!=-1){_items[where]=rep;}
				return where;
			}
			return -1;
		}
		
		public int ReplaceLastOfAny(int startIndex,long rep,long[] items)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && startIndex!=_size){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.LastIndexOfAny(p+startIndex,_size-startIndex,pF,itemsCount,false);}
				if(where!=-1){_items[where+=startIndex]=rep;}
				return where;
			}
			return -1;
		}
		
		public int ReplaceLastOfAny(int startIndex,int count,long rep,long[] items)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && count!=0){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.LastIndexOfAny(p+startIndex,count,pF,itemsCount,false);}
				if(where!=-1){_items[where+=startIndex]=rep;}
				return where;
			}
			return -1;
		}
		
		public int ReplaceLastOfAny(
		long rep
		,long* pf,int lf)
		{
			if(lf>=1 && _size!=0){
				int where;
				fixed(long* p=_items){where=Comp.LastIndexOfAny(p,_size,pf,lf,false);}
				if(where!=-1){_items[where]=rep;}
				return where;
			}
			return -1;
		}
		
		public int ReplaceLastOfAny(
		int startIndex
		,long rep
		,long* pf,int lf)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && startIndex!=_size){
				int where;
				fixed(long* p=_items){where=Comp.LastIndexOfAny(p+startIndex,_size-startIndex,pf,lf,false);}
				if(where!=-1){_items[where+=startIndex]=rep;}
				return where;
			}
			return -1;
		}
		
		public int ReplaceLastOfAny(
		int startIndex,int count
		,long rep
		,long* pf,int lf)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && count!=0){
				int where;
				fixed(long* p=_items){where=Comp.LastIndexOfAny(p+startIndex,count,pf,lf,false);}
				if(where!=-1){_items[where+=startIndex]=rep;}
				return where;
			}
			return -1;
		}

		/// <summary>
		/// Only the first match is overwritten, and its index is returned, or -1.
		/// </summary>
		public int ReplaceOf(long item,long rep)
		{
			if(_size!=0){
				int where;
				fixed(long* p=_items){where=Comp.IndexOf(p,_size,item);}
				if(where!=-1){_items[where]=rep;}
				return where;
			}
			return -1;
		}
		
		public int ReplaceOf(long item,long rep,int startIndex)
		{
			if((uint)startIndex<=(uint)_size){
				if(startIndex!=_size){
					int where;
					fixed(long* p=_items){where=Comp.IndexOf(p+startIndex,_size-startIndex,item);}
					if(where!=-1){_items[where+=startIndex]=rep;}
					return where;
				}
				return -1;
			}
			throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public int ReplaceOf(long item,long rep,int startIndex,int count)
		{
			if(startIndex+count<=_size && startIndex>=0 && count>=0){
				if(count!=0){
					int where;
					fixed(long* p=_items){where=Comp.IndexOf(p+startIndex,count,item);}
					if(where!=-1){_items[where+=startIndex]=rep;}
					return where;
				}
				return -1;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// Overwrites the first item matching any value of items with rep.
		/// </summary>
		public int ReplaceOfAny(long rep,long[] items)
		{
			int itemsCount=items.Length;
			if(itemsCount!=0 && _size!=0){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.IndexOfAny(p,_size,pF,itemsCount,false);}
				if(where!=-1){_items[where]=rep;}
				return where;
			}
			return -1;
		}
		
		public int ReplaceOfAny(int startIndex,long rep,long[] items)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && startIndex!=_size){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.IndexOfAny(p+startIndex,_size-startIndex,pF,itemsCount,false);}
				if(where!=-1){_items[where+=startIndex]=rep;}
				return where;
			}
			return -1;
		}
		
		public int ReplaceOfAny(int startIndex,int count,long rep,long[] items)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			int itemsCount=items.Length;
			if(itemsCount!=0 && count!=0){
				int where;
				fixed(long* p=_items,pF=items){where=Comp.IndexOfAny(p+startIndex,count,pF,itemsCount,false);}
				if(where!=-1){_items[where+=startIndex]=rep;}
				return where;
			}
			return -1;
		}
		
		public int ReplaceOfAny(long rep,long* pf,int lf)
		{
			if(lf>=1 && _size!=0){
				int where;
				fixed(long* p=_items){where=Comp.IndexOfAny(p,_size,pf,lf,false);}
				if(where!=-1){_items[where]=rep;}
				return where;
			}
			return -1;
		}
		
		public int ReplaceOfAny(int startIndex,long rep,long* pf,int lf)
		{
			if((uint)startIndex>(uint)_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && startIndex!=_size){
				int where;
				fixed(long* p=_items){where=Comp.IndexOfAny(p+startIndex,_size-startIndex,pf,lf,false);}
				if(where!=-1){_items[where+=startIndex]=rep;}
				return where;
			}
			return -1;
		}
		
		public int ReplaceOfAny(int startIndex,int count,long rep,long* pf,int lf)
		{
			if(startIndex+count>_size || startIndex<0 || count<0){throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			if(lf>=1 && count!=0){
				int where;
				fixed(long* p=_items){where=Comp.IndexOfAny(p+startIndex,count,pf,lf,false);}
				if(where!=-1){_items[where+=startIndex]=rep;}
				return where;
			}
			return -1;
		}
		#endregion
		
		#region StartEnds
		/// <summary>
		/// Compares the last iLength items with array2. An empty array2 always matches, and a
		/// single value is checked against the final item directly.
		/// </summary>
		public bool EndsWith(long[] array2)
		{
			int iLength=array2.Length;
			if(iLength>1){
				if(iLength<=_size){
					fixed(long* p1=_items,p2=array2){
						return Comp.Equal(p1+_size-iLength,p2,iLength);
					}
				}
				return false;
			}
			return iLength==0 || _size!=0 && array2[0]==_items[_size-1];
		}
		
		public bool EndsWith(long* p2,int count)
		{
			if(count>1){
				if(count<=_size){
					fixed(long* p1=_items){
						return Comp.Equal(p1+_size-count,p2,count);
					}
				}
				return false;
			}else if(count==1){
				return _size!=0 && _items[_size-1]==*p2;
			}else if(count==0){
				return true;
			}
			throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
		}
		
		/// <summary>
		/// Both StartsWith overloads reuse Equals, which already performs a prefix comparison.
		/// </summary>
		public bool StartsWith(long[] array2)
		{
			return Equals(array2);
		}
		
		public bool StartsWith(long* p2,int count)
		{
			return Equals(p2,count);
		}
		#endregion
		
		#region Stream
		/// <summary>
		/// Serializer.CalcStreamReadItems adjusts maxCount by reference before any capacity is
		/// reserved. After that, StreamReadItems reads straight into the free tail and returns the
		/// number actually read, which alone is added to _size. When nothing is to be read, the
		/// stream is still closed if close is set.
		/// </summary>
		public int Append(Stream stream,int maxCount,bool close)
		{
			Uti.Serializer.CalcStreamReadItems(stream,ref maxCount,sizeof(long));
			if(maxCount!=0){
				EnsureAppend(maxCount);
				fixed(long* pItems=_items){
					maxCount=Uti.Serializer.StreamReadItems(stream,close,pItems+_size,maxCount,sizeof(long),null,0);
				}
				_size+=maxCount;
			}else if(close){
				stream.Close();
			}
			return maxCount;
		}
		
		/// <summary>
		/// Inserting at _size is an Append. Otherwise maxLR slots are reserved at startIndex, the
		/// stream is read into them, and reserved slots the stream did not fill are removed again.
		/// </summary>
		public int Insert(int startIndex,Stream stream,int maxLR,bool close)
		{
			if(startIndex==_size){return Append(stream,maxLR,close);}
			if(startIndex<0 || startIndex>_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			Uti.Serializer.CalcStreamReadItems(stream,ref maxLR,sizeof(long));
			if(maxLR!=0){
				Reserve(startIndex,maxLR);
				int read;
				fixed(long* pItems=_items){
					read=Uti.Serializer.StreamReadItems(stream,close,pItems+startIndex,maxLR,sizeof(long),null,0);
				}
				if(read!=maxLR){RemoveRange(startIndex+read,maxLR-read);}
				return read;
			}else if(close){
				stream.Close();
			}
			return 0;
		}
		
		/// <summary>
		/// Truncates at startIndex, then appends from the stream, so the old tail is always
		/// discarded.
		/// </summary>
		public int ReplaceRange(int startIndex,Stream stream,int maxLR,bool close)
		{
			if(startIndex<0 || startIndex>_size){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
			_size=startIndex; return Append(stream,maxLR,close);
		}
		
		/// <summary>
		/// Replaces count items at startIndex with up to maxLR items from the stream. A range
		/// ending exactly at _size becomes truncate-and-append, and count 0 is handed to Insert
		/// with the stream. In the middle, a smaller read overwrites in place and then removes the
		/// leftover old items. A larger read reserves maxLR-count extra slots first and removes any
		/// reserved slots the stream did not fill.
		/// </summary>
		public int ReplaceRange(int startIndex,int count,Stream stream,int maxLR,bool close)
		{
			if(count>=1){
				if(startIndex>=0){
					int last=startIndex+count;
					if(last<_size){
						Uti.Serializer.CalcStreamReadItems(stream,ref maxLR,sizeof(long));
						// For example, count 5 with 3 items read overwrites 3 slots, then
						// RemoveRange drops the 2 old items left at startIndex+3.
						if(maxLR<=count){
							if(maxLR!=0){
								fixed(long* pItems=_items){
									maxLR=Uti.Serializer.StreamReadItems(stream,close,pItems+startIndex,maxLR,sizeof(long),null,0);
								}
							}else if(close){
								stream.Close();
							}
							if(maxLR<count){RemoveRange(startIndex+maxLR,count-maxLR);}
							return maxLR;
						}else{
							Reserve(startIndex+count,maxLR-count); 
							fixed(long* pItems=_items){
								last=Uti.Serializer.StreamReadItems(stream,close,pItems+startIndex,maxLR,sizeof(long),null,0);
							}
							// Slots reserved but not filled by the stream hold no data, so they
							// are removed again. For example, reserving 8 and reading 6 removes 2
							// at startIndex+6.
							if(last!=maxLR){RemoveRange(startIndex+last,maxLR-last);}
							return last;
						}
					}else if(last==_size){
						return ReplaceRange(startIndex,stream,maxLR,close);
					}
					throw new ArgumentOutOfRangeException("startIndex,count",Errors.SUPERIOR_ARRAY);
				}
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);
			}else if(count==0){
				return Insert(startIndex,stream,maxLR,close);
			}
			throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
		}
		#endregion
		
		#region SerializeAppend
		/// <summary>
		/// Appends the raw bytes of the live items to col, 8 per item, and returns the byte count;
		/// 3 items give 24.
		/// </summary>
		public int BytesWrite(Bytes col)
		{
			if(_size!=0){
				int longsBytes=_size*sizeof(long);
				fixed(long* pX=_items){col.Append((byte*)pX,longsBytes);}
				return longsBytes;
			}
			return 0;
		}
		
		public int BytesWrite(Bytes col,int startIndex,int count)
		{
			if(startIndex>=0 && count>=0 && startIndex+count<=_size){
				if(count!=0){
					// From here count means bytes, not items, and that byte count is what is
					// returned.
					count*=sizeof(long);
					fixed(long* pX=_items){col.Append((byte*)(pX+ startIndex),count);}
				}
				return count;
			}
			throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <returns>bytesCount/MemL.Int64 ~ count read data</returns>
		public int Append(byte* bytes,int bytesCount)
		{
			//long ~ 8-byte-data, bytesCount/MemL.Int64
			bytesCount/=sizeof(long);
			// The integer division drops any trailing partial item, so 20 bytes append 2 values
			// and the last 4 bytes are ignored.
			if(bytesCount!=0){
				Append((long*)bytes,bytesCount);
			}
			return bytesCount;
		}
		
		/// <returns>bytesCount/MemL.Int64 ~ count inserted data</returns>
		public int Insert(int startIndex,byte* bytes,int bytesCount)
		{
			//long ~ 8-byte-data, bytesCount/MemL.Int64
			bytesCount/=sizeof(long);
			// Insertion goes through the long* overload, so startIndex is checked by Reserve;
			// fewer than 8 bytes insert nothing.
			if(bytesCount!=0){
				Insert(startIndex,(long*)bytes,bytesCount);
			}
			return bytesCount;
		}
		
		/// <returns>bytesCount/MemL.Int64 ~ count replaced data</returns>
		public int ReplaceRange(int startIndex,byte* bytes,int bytesCount)
		{
			//long ~ 8-byte-data, bytesCount/MemL.Int64
			bytesCount/=sizeof(long);
			// Everything from startIndex on is replaced, except when fewer than 8 bytes are given:
			// then nothing changes and the tail is kept.
			if(bytesCount!=0){
				ReplaceRange(startIndex,(long*)bytes,bytesCount);
			}
			return bytesCount;
		}
		
		/// <returns>bytesCount/MemL.Int64 ~ count replaced data</returns>
		public int ReplaceRange(int startIndex,int count,byte* bytes,int bytesCount)
		{
			//long ~ 8-byte-data, bytesCount/MemL.Int64
			bytesCount/=sizeof(long);
			// Fewer than 8 bytes make this a no-op, so the count old items stay rather than being
			// removed.
			if(bytesCount!=0){
				ReplaceRange(startIndex,count,(long*)bytes,bytesCount);
			}
			return bytesCount;
		}
		#endregion
	}
}
