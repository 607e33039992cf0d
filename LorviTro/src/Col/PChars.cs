/*
 * Keeps entries in the array _items, whose first _size slots are live and whose length is tracked
 * as _cap, so range checks compare against _size while growth compares against _cap. Methods that
 * add entries first call EnsureAppend or Reserve, which may swap in a new array through
 * setCapacity or newArraySum, and only then pin _items and write. That order matters because a
 * pointer pinned before growth would point into the old array. Growth sizes come from newMinCap,
 * which takes a tiered step from the current size unless AppendExact asks for the exact need. Bulk
 * copies, fills, reversals and sorts are passed to pointer helpers on the pinned array.
 */
using System;
using E=LorviTro.Lit.Errors;
using A=LorviTro.Arr.ArrGeneral;
using C=LorviTro.Mem.Comp;
using G=LorviTro.Mem.General;
using S=LorviTro.Mem.Sort;
using U=LorviTro.Uti.Calc;
using PA=LorviTro.Mem.PChar;

namespace LorviTro.Col
{
	public sealed class PChars
	{
		public const int DefaultCapacity=4;
		/// <summary>
		/// Spare slots added by the array-copying constructors beyond the requested count.
		/// </summary>
		private const int sumCap=2;//non-exact fixed expansion
		public bool AppendExact
		{
			// AppendExact lives in bit 0x100 of _Flags; the setter changes only that bit.
			get{return (_Flags&0x100u)!=0;}
			set{if (value) _Flags|=0x100u; else _Flags&=~0x100u;}
		}
		private int
			_size,
			_cap;
		private uint _Flags;
		private PA[] _items;

		public PA[] Array
		{
			get{return  _items;}
			// Adopts the given array by reference and treats every slot as live, so size and
			// capacity both become its length, or 0 for null.
			set{_cap= (_size= (value==null ? 0 : value.Length)); _items=value;}
		}

		public PA[] ArrayCompact
		{
			get
			{
				if (_cap==0) return new PA[0];
				// When the array is exactly full, the internal array itself is returned rather
				// than a copy, so writes to it change this list.
				if (_size==_cap) return _items;
				return A.Clone(_items,0,_size,0,_size);
			}
		}

		public unsafe PA[] ArrayCopy
		{
			get
			{
				if (_size!=0) return A.Clone(_items,0,_size,0,_size);
				return new PA[0];
			}
			set
			{
				// A null or empty value only sets _size to 0 and leaves the current array and
				// capacity as they were.
				if ((_size= (value==null ? 0 : value.Length))!=0)//Null==0==Lenght
				{
					// The existing array is reused when it already holds enough slots; otherwise
					// it is replaced without copying the old entries, since they are about to be
					// overwritten.
					if (_cap<_size) _items= newArrayMin(_size+2);
					fixed (PA* p=value,a=_items) G.Copy(p,a,_size);//_size>0
				}
			}
		}

		public int Capacity
		{
			get {return _cap;}
			// Capacity only grows; a value at or below the current capacity is ignored, and a
			// larger one is rounded through round before reallocation.
			set {if (value>_cap) setCapacity(round(value));}
		}

		public int Length
		{ get
			{
				return _size;
			}
			set
			{
				// Length may move anywhere from 0 to _cap without clearing, so slots exposed by
				// growing keep whatever the array held before.
				if (value>_cap || value<0)
				{
					throw new ArgumentOutOfRangeException("value",value,E.NEGATIVE_OR_SUPERIOR_ARRAY);
				}
				_size=value;
			}
		}

		public PA this[int index]
		{
			get
			{
				// Only the upper bound is checked here; a negative index reaches the array access,
				// which throws IndexOutOfRangeException.
				if (_size<=index) throw new ArgumentOutOfRangeException("index",index,E.SUPERIOR_ARRAY);
				return _items[index];
			}
			set
			{
				if (index>=_size) throw new ArgumentOutOfRangeException("index",index,E.SUPERIOR_ARRAY);
				_items[index]=value;
			}
		}

		public PChars() {}

		public PChars(int cap)
		{
			// A capacity of 0 leaves _items null, which the rest of the class handles by checking
			// _cap or _size before pinning.
			if (cap!=0) {_items= new PA[cap]; _cap=cap;}//_size=0
		}

		public PChars(bool appendExact)
		{
			// Assigning the whole flag word works because no other bit is set at construction.
			if (appendExact) _Flags=0x100u;
		}

		public PChars(bool appendExact, int cap):this(cap)
		{
			if (appendExact) _Flags=0x100u;
		}

		public PChars(int cap, int count)
		{
			if (count<0 || count>cap) throw new ArgumentOutOfRangeException("cap,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			// The count check runs even when cap is 0, so only count 0 is accepted then.
			if (cap!=0) {_items=new PA[cap]; _size=count; _cap=cap;}
		}

		public PChars(int cap, bool countCap)
		{
			if (cap!=0) {_items=new PA[cap]; _cap=cap; if (countCap) _size=cap;}//_size=0
		}

		public PChars(PA[] arr, bool asRef):this(arr, asRef, arr==null ? 0 : arr.Length) {}

		public PChars(PA[] arr, bool asRef, int iLength)
		{
			if (iLength<1)
			{
				// A length of 0 is allowed: with asRef the array is adopted as an empty list with
				// full spare capacity, otherwise nothing is allocated. A negative length falls
				// through to the throw.
				if (iLength==0) {if (asRef && arr!=null) {_items=arr; _cap=arr.Length;} return;}
			}
			else if (arr!=null)
			{
				if (asRef)
				{
					// By reference, the requested length must fit inside the array; the copying
					// branch instead allocates MultMajor(iLength+2, 4, false) slots.
					if (iLength<=(_cap=arr.Length)) {_items=arr; _size=iLength; return;}
				}
				else {_cap=U.MultMajor(iLength+2, 4, false); _size=iLength; _items=A.Clone(arr,0,iLength,0,_cap); return;}
			}
			throw new ArgumentOutOfRangeException("iLength",iLength,E.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		public PChars(PA[] arr):this(arr, 0, arr==null ? 0 : arr.Length) {}

		public PChars(PA[] arr, int count):this(arr, 0, count, sumCap) {}

		public PChars(PA[] arr, int arrIndex, int count):this(arr, arrIndex, count, sumCap) {}
		public unsafe PChars(PA[] arr, int arrIndex, int count, int extraCap)
		{
			if (count<1)
			{
				// An empty source is accepted only at index 0, and then only the extra capacity is
				// allocated. For example extraCap 2 gives an array of AddIfOdd(2) slots.
				if (count==0 && arrIndex==0) {if (extraCap>0) {_items= new PA[_cap=U.AddIfOdd(extraCap)];}}//0correction
				else throw new ArgumentOutOfRangeException("arrIndex,count,extraCap",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else
				if (arrIndex>-1 && arrIndex+count<=arr.Length)
				{
					// For count 5 and extraCap 2 the array has AddIfOdd(7) slots and the first 5
					// receive the source range.
					_items= new PA[_cap=U.AddIfOdd(extraCap+count)];
					fixed (PA* p=arr,a=_items) G.Copy(p+arrIndex, a, count);
					_size=count;//0correction
				}
				else throw new ArgumentOutOfRangeException("arrIndex,count,extraCap",E.NEGATIVE_OR_SUPERIOR_ARRAY);
		}

		/// <summary>
		/// Two spare slots are added to the request before rounding, so the result always exceeds
		/// minItems.
		/// </summary>
		private int round(int minItems) {return U.MultMajor(minItems+2, 4, true);}

		/// <summary>
		/// Returns a new capacity for adding sum items. The growth fraction shrinks as the list
		/// grows: doubling up to 0x1000 items, then 1/2, 1/4, 1/8 and 1/16 extra. For example _size
		/// 5000 and sum 1 gives round(7500).
		/// </summary>
		private int newMinCap(int sum)
		{
			if (AppendExact) return round(_size+sum);
			//
			if (sum==1)
				if (_size==0) 								return 2;
				else
					if (_size<=0x1000) 						return round(_size<<1); else
					if (_size<=0x20000) 					return round(_size+(_size>>1)); else
					if (_size<=0x100000) 					return round(_size+(_size>>2)); else//1/4
					if (_size<=0x800000) 					return round(_size+(_size>>3)); else//12.5%
															return round(_size+(_size>>4));		//6.25%
			else
				if (_size==0)
					if (sum<=4)								return round(sum+4); else
					if (sum<=128)							return round(sum<<1); else
					if (sum<=0x1000)						return round(sum+(sum>>1)); else
					if (sum<=0x20000)						return round(sum+(sum>>2)); else
					if (sum<=0x100000)						return round(sum+(sum>>3)); else
															return round(sum+(sum>>4));
				else
					if (sum<=4 || _size>sum)
						if (_size<=0x1000)
						{
							if (_size>sum)					return round(_size<<1);
															return round(_size+(_size>>1)+sum);
						}
						else
						if (_size<=0x20000)					return round(_size+(_size>>2)+sum); else
						if (_size<=0x100000)				return round(_size+(_size>>3)+sum); else
						if (_size<=0x800000)				return round(_size+(_size>>4)+sum); else
															return round(_size+(_size>>5)+sum);
					else
						if (_size<=0x1000)					return round(_size+(_size>>3)+sum); else
						if (_size<=0x20000)					return round(_size+(_size>>4)+sum); else
						if (_size<=0x100000)				return round(_size+(_size>>5)+sum); else
															return round(_size+sum);
		}

		/// <summary>
		/// Both helpers set _cap as a side effect, so callers must assign the returned array to
		/// _items before anything reads _cap again.
		/// </summary>
		private PA[] newArrayMin(int minItems) {return new PA[_cap=round(minItems)];}

		private PA[] newArraySum(int sumItems) {return new PA[_cap=newMinCap(sumItems)];}

		/// <summary>
		/// Allocates exactly items slots and moves the live entries across; callers must pass at
		/// least _size.
		/// </summary>
		private unsafe void setCapacity(int items)//Managed only
		{
			PA[] an= new PA[items];
			if (_size!=0) fixed (PA* p=_items,a=an) G.Copy(p,a,_size);//0-correction
			_items=an; _cap=items;
		}

		//o
		public PA[] GetCopy() {return ArrayCopy;}

		public unsafe PA[] GetCopy(int count)
		{
			if (_size<count || count<0) throw new ArgumentOutOfRangeException("count",count,E.NEGATIVE_OR_SUPERIOR_ARRAY);
			PA[] pr= new PA[count];
			if (count!=0) fixed (PA* p=_items,a=pr) G.Copy(p,a,count);
			return pr;
		}

		public unsafe PA[] GetCopy(int startIndex, int count)
		{
			// The subtraction form keeps startIndex+count from overflowing, while startIndex<0 is
			// still rejected separately.
			if (_size-startIndex<count || count<0 || startIndex<0)
				throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			PA[] pr= new PA[count];
			if (count!=0) fixed (PA* p=_items,a=pr) G.Copy(p+startIndex,a,count);
			return pr;
		}

		//c  array, position
		public unsafe int PointerIndex(void* pointer, bool allCapacity)
		{
			if (_cap==0) throw new InvalidOperationException(E.ARRAY_EMPTY);
			fixed (PA* p=_items)
			{
				// Byte distance divided by the entry size; a pointer three entries past the start
				// gives 3.
				long ni= ((byte*)pointer - (byte*)p)/sizeof(PA);
				if (ni<0) throw new InvalidOperationException(E.ARRAY_POINTER_ERROR);
				if (ni>=_size)
				{
					if (ni>=_cap || !allCapacity) throw new InvalidOperationException(E.ARRAY_POINTER_ERROR);
				}
				return (int)ni;
			}
		}

		//o  array, position
		public void Append(PA item)
		{
			EnsureAppend();
			_items[_size++]=item;
		}

		public unsafe void Append(PA item, int count)
		{
			// A zero item is routed to the blank path so the slots are cleared rather than filled.
			if (item==PA.Zero) {AppendBlank(count); return;}
			if (count<2)
			{
				if (count==1) {Append(item); return;}
				if (count<0) throw new ArgumentOutOfRangeException("count",count,E.NEGATIVE);
				//count==0
			}
			else
			{
				// Capacity is ensured before pinning because growth replaces _items.
				EnsureAppend(count);
				fixed (PA* p=_items) G.Fill(p+_size,count,item);
				_size+=count;
			}
		}

		public void AppendBlank()
		{
			EnsureAppend();
			_items[_size++]=PA.Zero;
		}

		public unsafe void AppendBlank(int count)//_size
		{
			if (count<2)
			{
				if (count==1) {AppendBlank(); return;}
				if (count<0) throw new ArgumentOutOfRangeException("count",count,E.NEGATIVE);
				//count==0
			}
			else
			{
				EnsureAppend(count);
				fixed (PA* p=_items) G.Clean(p+_size,count);
				_size+=count;
			}
		}

		//c  array, index, position
		public unsafe void Append(PA[] arr) {int l=arr.Length; if (l!=0) fixed (PA* p=arr) Append(p,l);}
		public unsafe void Append(PA[] arr, int count)
		{
			if (arr.Length<count) throw new ArgumentOutOfRangeException("count",count,E.SUPERIOR_ARRAY);
			if (count!=0) fixed (PA* p=arr) Append(p,count);
		}
		public unsafe void Append(PA[] arr, int arrIndex, int count)
		{
			if (arrIndex<0 || arr.Length<arrIndex+count)
				throw new ArgumentOutOfRangeException("arrIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count!=0) fixed (PA* p=arr) Append(p+arrIndex,count);
		}

		/// <summary>
		/// Bulk append from raw memory; the source must hold count readable entries and must not
		/// lie in this list's own array, since growth can replace it mid-call.
		/// </summary>
		public unsafe void Append(PA* arr, int count)
		{
			if (count<2)
			{
				// A single entry goes through the one-item append, which uses the single-slot
				// growth tier.
				if (count==1) {Append(*arr); return;}
				if (count<0) throw new ArgumentOutOfRangeException("count",count,E.NEGATIVE);
				//count==0
			}
			else
			{
				EnsureAppend(count);
				fixed (PA* p=_items) G.Copy(arr,p+_size,count);
				_size+=count;
			}
		}

		//o
		public void Clear() {_size=0;}

		/// <summary>
		/// Unlike Clear, which keeps the array and its contents for reuse, this drops the array so
		/// the next append allocates afresh.
		/// </summary>
		public void ClearCompact() {_cap=0; _items=null; _size=0;}

		public unsafe void Compact()
		{
			if (_size!=_cap)
			{
				// Shrinks to exactly _size slots; an empty list releases its array entirely.
				if (_size!=0) {PA[] an= new PA[_size]; fixed (PA* p=_items,a=an) G.Copy(p,a,_size); _items=an;}
				else _items=null;
				_cap=_size;
			}
		}

		//c  managed
		public unsafe void CopyTo(PA* arr) {if (_size!=0) fixed (PA* p=_items) G.Move(p,arr,_size);}
		public unsafe void CopyTo(PA* arr, int startIndex)
		{
			if (startIndex>_size || startIndex<0) throw new ArgumentOutOfRangeException("startIndex",startIndex,E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (_size!=startIndex) fixed (PA* p=_items) G.Move(p+startIndex,arr,_size-startIndex);
		}

		public unsafe void CopyTo(PA* arr, int startIndex, int count)
		{
			if (startIndex+count>_size || startIndex<0 || count<0)
				throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (_size!=startIndex) fixed (PA* p=_items) G.Move(p+startIndex,arr,count);
		}

		public unsafe void CopyTo(PA[] arr)
		{
			if (_size!=0)
			{
				if (arr.Length<_size) throw new ArgumentOutOfRangeException("arr",arr.Length,E.ARRAY_SMALL_DEST);
				fixed (PA* p=_items,a=arr) G.Copy(p,a,_size);
			}
		}

		public unsafe void CopyTo(PA[] arr, int startIndex)
		{
			int len=_size - startIndex;
			// The whole tail from startIndex must fit in the destination, which is written from
			// its slot 0.
			if (startIndex>_size || startIndex<0 || len>arr.Length)
				throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			
			if (len!=0) fixed (PA* p=_items,a=arr) G.Copy(p+startIndex,a,len);
		}

		public unsafe void CopyTo(PA[] arr, int startIndex, int count)
		{
			// Copies the chosen range into the start of the destination array.
			if (startIndex>_size || startIndex<0 || count<0 || count>arr.Length || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count!=0) fixed (PA* p=_items,a=arr) G.Copy(p+startIndex,a,count);
		}

		//o
		public void EnsureAppend()
		{
			// Grows only when no slot is free, using the single-item growth step.
			if (_size==_cap) setCapacity(newMinCap(1));
		}

		public void EnsureAppend(int items)
		{
			// Ensures items more slots beyond _size; the growth step is sized from items, not from
			// the final length.
			if (items+_size>_cap)
				setCapacity(newMinCap(items));
		}

		public unsafe void RemoveRange(int startIndex, int count)
		{
			if (count<2)
			{
				if (count==1) {RemoveAt(startIndex); return;}
				if (count<0) throw new ArgumentOutOfRangeException("count",count,E.NEGATIVE_OR_SUPERIOR_ARRAY);
				//count==0
			}
			else
			{
				int i=startIndex+count;
				if (startIndex<0 || i>_size) throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
				// Removing the tail needs no data movement, only a shorter size.
				if (i==_size) _size=startIndex;
				else {fixed (PA* p=_items) G.Cut(p,_size,startIndex,count,false); _size-=count;}
			}
		}

		public void Insert(int index, PA item)
		{
			// Reserve opens the slot and raises _size, so the following write is within bounds.
			Reserve(index);
			_items[index]=item;
		}

		public void Insert(int startIndex, PA item, int count)
		{
			Reserve(startIndex,count);
			// Set checks against the already raised _size, so the fresh range passes its bounds
			// check.
			Set(startIndex,item,count);
		}

		public void InsertBlank(int index)
		{
			Reserve(index);
			_items[index]=PA.Zero;
		}

		public void InsertBlank(int startIndex, int count)
		{
			Reserve(startIndex,count);
			SetBlank(startIndex,count);
		}

		//c  array
		public unsafe void Insert(int startIndex, PA[] arr)
		{
			int l=arr.Length;
			if (l!=0) fixed (PA* p=arr) Insert(startIndex,p,l);
		}
		public unsafe void Insert(int startIndex, PA[] arr, int count)
		{
			if (arr.Length<count) throw new ArgumentOutOfRangeException("count",count,E.SUPERIOR_ARRAY);
			if (count!=0) fixed (PA* p=arr) Insert(startIndex,p,count);
		}
		public unsafe void Insert(int startIndex, PA[] arr, int arrIndex, int count)
		{
			if (arrIndex<0 || arr.Length<arrIndex+count)
				throw new ArgumentOutOfRangeException("arrIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count!=0) fixed (PA* p=arr) Insert(startIndex,p+arrIndex,count);
		}

		public unsafe void Insert(int startIndex, PA* arr, int count)//blit
		{
			Reserve(startIndex,count);
			Set(startIndex,arr,count);
		}

		public unsafe void RemoveAt(int index)
		{
			if (index>=_size || index<0) throw new ArgumentOutOfRangeException("index",index,E.NEGATIVE_OR_SUPERIOR_ARRAY);
			// The size drops first, so _size-index is the number of trailing entries to shift
			// down. For example size 5 and index 1 leaves size 4 and shifts 3 entries from slots 2
			// to 4 into 1 to 3.
			if ((_size-=1)!=index) fixed (PA* p=_items) G.Copy(p+(index+1),p+index,_size-index);
		}

		public void RemoveRange(int startIndex)
		{
			if (startIndex<0 || startIndex>_size) throw new ArgumentOutOfRangeException("startIndex",startIndex,E.NEGATIVE_OR_SUPERIOR_ARRAY);
			_size=startIndex;
		}

		public unsafe void ReplaceRange(int startIndex, PA[] r)
		{
			int l=r.Length;
			// An empty replacement just truncates at startIndex.
			if (l==0) {RemoveRange(startIndex); return;}
			fixed (PA* pr=r) ReplaceRange(startIndex, pr, l);
		}

		public unsafe void ReplaceRange(int startIndex, int count, PA[] r)
		{
			int l=r.Length;
			if (l==0) {RemoveRange(startIndex,count); return;}
			fixed (PA* pr=r) ReplaceRange(startIndex, count, pr, l);
		}

		public unsafe void ReplaceRange(int startIndex, PA* pr, int lr)
		{
			if (startIndex<0 || startIndex>_size) throw new ArgumentOutOfRangeException("startIndex",startIndex,E.NEGATIVE_OR_SUPERIOR_ARRAY);
			// Replaces the whole tail: the list is cut at startIndex and the new entries are
			// appended, so the size becomes startIndex+lr.
			_size=startIndex; Append(pr,lr);
		}

		public unsafe void ReplaceRange(int startIndex, int count, PA* pr, int lr)
		{
			// When the old range is at least as long, the new entries overwrite its start and the
			// surplus is removed. For example count 5 and lr 2 writes 2 entries and removes 3.
			if (count>=lr)
			{
				Set(startIndex,pr,lr);
				if (count>lr) RemoveRange(startIndex+lr,count-lr);
			}
			else
			{
				if (count<1)
				{
					if (count==0) {Insert(startIndex,pr,lr);}
					else throw new ArgumentOutOfRangeException("count",count,E.NEGATIVE);
				}
				else
				{
					// A longer replacement opens lr-count slots after the old range and then
					// overwrites the whole span. For example count 2 and lr 5 reserves 3 slots at
					// startIndex+2 and writes 5 entries from startIndex.
					Reserve(startIndex+count,lr-count);
					Set(startIndex,pr,lr);
				}
			}
		}

		public unsafe void Reverse() {if (_size>1) fixed (PA* p=_items) S.Reverse(p, _size);}
		public unsafe void Reverse(int startIndex, int count)
		{
			if (startIndex<0 || count<0 || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count>1) fixed (PA* p=_items) S.Reverse(p+startIndex, count);
		}

		/// <summary>
		/// Opens one slot at index by shifting later entries up and raising _size; the slot keeps
		/// stale content until the caller writes it.
		/// </summary>
		public unsafe void Reserve(int index)//void memmove.. memblit
		{
			if (index<0 || index>_size) throw new ArgumentOutOfRangeException("index",index,E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (index==_size) EnsureAppend();
			else
				if (_size==_cap)
				{
					// When the array is full, the new array is filled in two pieces that leave the
					// gap at index, so entries are copied only once.
					PA[] an= newArraySum(1);
					fixed (PA* p=_items,a=an)
					{
						if (index!=0) G.Copy(p,a,index);
						G.Copy(p+index,a+(index+1),_size-index);
					}
					_items=an;
				}
				else
					fixed (PA* p=_items) G.Move(p+index,p+(index+1),_size-index);
			_size++;
		}

		public unsafe void Reserve(int startIndex, int count)
		{
			if (count!=0)
				if (count==1) {Reserve(startIndex); return;}
				else
				{
					if (startIndex<0 || count<0) throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE);
					// Inserting at the end needs no shifting, only more capacity and a larger
					// size.
					if (startIndex==_size)
					{
						EnsureAppend(count);
						_size+=count;
					}
					else
					{
						if (startIndex>_size) throw new ArgumentOutOfRangeException("startIndex",startIndex,E.SUPERIOR_ARRAY);
						int i=_size+count;
						// i is the final size; it is stored only after the entries have been
						// shifted or copied.
						if (i>_cap)
						{
							PA[] an= newArraySum(count);
							fixed (PA* p=_items,a=an)
							{
								if (startIndex!=0) G.Copy(p,a,startIndex);
								G.Copy(p+startIndex,a+(startIndex+count),_size-startIndex);
							}
							_items=an;
						}
						else
							fixed (PA* p=_items) G.Move(p+startIndex,p+(startIndex+count),_size-startIndex);
						_size=i;
					}
				}
		}

		//o
		public void Set(int index, PA item) {this[index]=item;}

		public unsafe void Set(int startIndex, PA item, int count)
		{
			// A single item goes through the indexer, which checks only the upper bound.
			if (count==1) {this[startIndex]=item; return;}

			if (startIndex<0 || count<0 || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count!=0) fixed (PA* p=_items) G.Fill(p+startIndex, count, item);
		}

		//o
		public void SetBlank(int index)
		{
			this[index]=PA.Zero;
		}

		public unsafe void SetBlank(int startIndex, int count)
		{
			if (count==1) {SetBlank(startIndex); return;}

			if (startIndex<0 || count<0 || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count!=0) fixed (PA* p=_items) G.Clean(p+startIndex, count);
		}

		//o || object
		public unsafe void SetLength(int count, bool exact, bool clean)
		{
			// Within capacity, shrinking only moves _size, and growing clears the exposed slots
			// only when clean is set.
			if (count<=_cap)
			{
				if (count<=_size) {if (count<0) throw new ArgumentOutOfRangeException("count",count,E.NEGATIVE);}
				else
					if (clean && count!=0) fixed (PA* p=_items) G.Clean(p+_size, count-_size);
			}
			else
			{
				PA[] an;
				// Beyond capacity, exact allocates exactly count slots; otherwise the growth
				// policy is fed the shortfall. For example size 10 and count 20 gives
				// newMinCap(10), which is round(21).
				if (exact) {an= new PA[count]; _cap=count;} else an= newArraySum(count-_size);
				if (_size!=0) fixed (PA* p=_items,a=an) G.Copy(p,a,_size);
				_items=an;
			}

			_size=count;
		}

		public unsafe void SetLengthToCapacity(bool clean)
		{
			if (_size!=_cap)
			{
				// Clearing is optional; without it the exposed slots keep their previous contents.
				if (clean) fixed (PA* p=_items) G.Clean(p+_size,_cap-_size);
				_size=_cap;
			}
			
		}

		//c  array
		public unsafe void Set(int startIndex, PA[] arr)
		{
			int l=arr.Length;
			if (l!=0) fixed (PA* p=arr) Set(startIndex,p,l);
		}
		public unsafe void Set(int startIndex, PA[] arr, int count)
		{
			if (arr.Length<count) throw new ArgumentOutOfRangeException("count",count,E.SUPERIOR_ARRAY);
			if (count!=0) fixed (PA* p=arr) Set(startIndex,p,count);
		}
		public unsafe void Set(int startIndex, PA[] arr, int arrIndex, int count)
		{
			if (arrIndex<0 || arr.Length<arrIndex+count)
				throw new ArgumentOutOfRangeException("arrIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count!=0) fixed (PA* p=arr) Set(startIndex,p+arrIndex,count);
		}

		public unsafe void Set(int startIndex, PA* arr, int count)
		{
			// Writes raw source entries over an existing range; the range must already be live, so
			// use Reserve or Insert to grow.
			if (count==1) {this[startIndex]=*arr; return;}
			if (startIndex<0 || count<0 || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count!=0) fixed (PA* p=_items) G.Copy(arr, p+startIndex, count);
		}

		public unsafe void SortAscending() {if (_size>1) fixed (PA* p=_items) S.Ascending(p,_size);}
		public unsafe void SortAscending(int startIndex, int count)
		{
			if (startIndex<0 || count<0 || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count>1) fixed (PA* p=_items) S.Ascending(p+startIndex, count);
		}
		public unsafe void SortDescending() {if (_size>1) fixed (PA* p=_items) S.Descending(p,_size);}
		public unsafe void SortDescending(int startIndex, int count)
		{
			if (startIndex<0 || count<0 || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count>1) fixed (PA* p=_items) S.Descending(p+startIndex, count);
		}
		public unsafe void SortRandom() {if (_size>1) fixed (PA* p=_items) S.Randomize(p, _size);}
		public unsafe void SortRandom(int startIndex, int count)
		{
			if (startIndex<0 || count<0 || startIndex+count>_size)
				throw new ArgumentOutOfRangeException("startIndex,count",E.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count>1) fixed (PA* p=_items) S.Randomize(p+startIndex, count);
		}

		//o
		public unsafe int BinarySearch(PA item, bool first)//arr*
		{
			if (_size==0) return -1;
			fixed (PA* p=_items)
			{
				int i;
				// With first set, a match is walked back over equal neighbours to the lowest such
				// index. For example entries a,b,b,b with a hit at 3 returns 1. The walk stops at
				// slot 0, and a hit at 0 is returned unchanged.
				if ((i=C.BinarySearch(p,_size,item))>0 && first)
					while (p[i-1]==item && --i!=0);
				return i;
			}
		}
	}
}
