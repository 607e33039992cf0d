using System.Text;
using LorviTro.Col;
using System.Runtime.CompilerServices;
using System.IO;
using System;
using LorviTro.Lit;
using CU = LorviTro.Uti.Calc;
using LorviTro.Uti;
using LorviTro.Mem;
namespace LorviTro.Txt {
	/// <summary>
	/// String and Array Builder.
	/// </summary>
	public sealed unsafe partial class SB {
		public const int DefaultCapacity = 15;
		private const int sumCap = 4;
		private int
			_size, //Length get,set
			_cap; //Capacity get,set
		private uint
			_flags; //AppendExact
		private string
			_items; //Array get,set
		public SB(){}
		public SB(int cap) { if (cap!=0) _items=Mutables.Create (0, _cap= CU.AddIfEven(cap)); }
		public SB(bool appendExact) { if (appendExact) _flags=256; }
		public SB(bool appendExact, int cap) : this (cap) { if (appendExact) _flags=256; }
		public SB(int cap, int count) {
			// count must lie in 0..cap. It becomes Length even though the characters are not
			// initialized here.
			if (count<0 || count>cap) throw new System.ArgumentOutOfRangeException("cap,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (cap!=0) { _items=Mutables.Create (0, _cap= CU.AddIfEven(cap)); _size=count; }
		}
		public SB(int cap, bool countCap) {
			if (cap!=0) { _items=Mutables.Create (0, _cap= CU.AddIfEven(cap)); if (countCap) _size=cap; }
		}
		public SB(string str, bool asRef) : this (str, asRef, str==null ? 0 : str.Length) { }
		public SB(string str, bool asRef, int iLength) {
			if (iLength<1) {
				if (iLength==0)
				{
					// With zero length the string is kept only as a reference with a known
					// capacity, and Length stays 0.
					if (asRef && str!=null && (_cap= Mutables.Capacity(str))!=0) _items=str;
					return;
				}
			}
			else if (str!=null) {
				// By reference, str becomes the buffer only if iLength fits its reported capacity.
				// Otherwise control falls through to the exception.
				if (asRef) { _cap=Mutables.Capacity(str); if (iLength<= _cap){ _items=str; _size=iLength; return; } }
				else { _items=Mutables.Create(str, 0, _size=iLength, (_cap=CU.AddIfEven(iLength+sumCap))-iLength); return; }
			}
			throw new System.ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		/// <summary>
		/// Create string without-null from whole array
		/// </summary>
		public SB(char[] arr) : this(arr, 0, arr==null? 0:arr.Length, sumCap) { }
		/// <summary>
		/// Create string without-null from array with count
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public SB(char[] arr, int count) : this(arr, 0, count, sumCap) { }
		/// <summary>
		/// Create string without-null from array with arrIndex and count
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public SB(char[] arr, int arrIndex, int count) : this(arr, arrIndex, count, sumCap) { }
		/// <summary>
		/// Create string without-null from array with arrIndex and count and extraCap
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public SB(char[] arr, int arrIndex, int count, int extraCap) {
			// count 0 is accepted only with arrIndex 0. In that case arr is never read and may be
			// null, and a buffer is made only for a positive extraCap.
			if(count<1) {
				if (count==0 && arrIndex==0) {
					if (extraCap>0)
						_items=Mutables.Create(0, _cap=CU.AddIfEven(extraCap));
					return;
				}
			}
			else if (arrIndex>-1 && (arrIndex+count)<=arr.Length) {
				unsafe { fixed(char * p=arr) _items=Mutables.Create(p+arrIndex, _size=count, (_cap=CU.AddIfEven(extraCap + count))-count); } return;
			}
			throw new System.ArgumentOutOfRangeException("arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		/// <summary>
		/// Makes an even count odd by adding one, so 200 becomes 201 and 201 stays 201.
		/// </summary>
		private int round(int minItems) {
			if ((minItems & 1)!=0) return minItems;
			return minItems + 1;
		}
		/// <summary>
		/// Returns the capacity for adding sum more characters, with sum at least 1. Every result
		/// goes through round, so capacities stay odd. With AppendExact only _size+sum is reserved,
		/// for example 10+3 gives 13. Otherwise the growth rate falls as the buffer gets bigger.
		/// </summary>
		private int newMinCap(int sum) { //valid values: sum 1..
			if (AppendExact) return round(_size+sum); //on AppendExact return only minItems
			// Growth for a single character. An empty buffer gets 5. Up to 15360 the size doubles,
			// for example 100 becomes 201. Above that the step shrinks to a half, then a quarter,
			// eighth and sixteenth, so 20000 becomes 30001.
			if (sum==1) {
				if (_size==0) return 5;
				if (_size<=15360) return round(_size<<1);
				if (_size<=491520) return round(_size + (_size>>1));
				if (_size<=3932160) return round(_size + (_size>>2));
				if (_size<=31457280) return round(_size + (_size>>3));
				return round(_size + (_size>>4));
			}
			else {
				// First allocation for a block. Small blocks get DefaultCapacity of spare room, so
				// sum 10 gives 25. Up to 480 the block is doubled, so sum 100 gives 201. Past that
				// the extra room shrinks step by step.
				if (_size==0) {
					if (sum<=DefaultCapacity) return round(sum + DefaultCapacity);
					if (sum<=480) return round(sum<<1);
					if (sum<=15360) return round(sum + (sum>>1));
					if (sum<=491520) return round(sum + (sum>>2));
					if (sum<=3932160) return round(sum + (sum>>3));
					return round(sum + (sum>>4));
				}
				else {
					// Taken when the block is small or the buffer is already bigger than the
					// block. Growth then follows the current size. The one exception is a small
					// buffer receiving a larger small block, which gets half its size plus the
					// block, for example _size 8 and sum 12 give 8+4+12=24, rounded to 25.
					if (sum<=DefaultCapacity || _size>sum) {
						if (_size<=15360) { if (_size>sum) return round(_size<<1); else return round(_size + (_size>>1) + sum); }
						if (_size<=491520) return round(_size + (_size>>2) + sum);
						if (_size<=3932160) return round(_size + (_size>>3) + sum);
						if (_size<=31457280) return round(_size + (_size>>4) + sum);
						return round(_size + (_size>>5) + sum);
					}
					else {
						if (_size<=15360) return round(_size + (_size>>3) + sum);
						if (_size<=491520) return round(_size + (_size>>4) + sum);
						if (_size<=3932160) return round(_size + (_size>>5) + sum);
						return round(_size + sum); //exact length
					}
				}
			}
		}
		private string newArraySum(int sumItems) { return Mutables.Create(0, _cap= newMinCap(sumItems)); }
		/// <summary>
		/// Reallocates to exactly items slots, keeping the first _size characters. The caller must
		/// pass items &gt;= _size. _cap is updated only after the new string is in place.
		/// </summary>
		private void setCapacity(int items) { //valid values: items 1..
			unsafe {
				if (_size!=0) { fixed (char * arr= _items) _items=Mutables.Create(arr, _size, items - _size); }
				else _items=Mutables.Create(0, items);
			}
			_cap= items;
		}
		/// <summary>
		/// On Append, not exponential incrementing, minimum increment. Used with read-only, concurrent
		/// </summary>
		public bool AppendExact {
			get { return (_flags & 256)!=0; }
			set { if (value) _flags |= 256; else _flags &= ~256u;
			}
		}
		/// <summary>
		/// Get internal 
		/// </summary>
		public string StringUnsafe { get { return _items; } }
		/// <summary>
		/// When Length!=0 - Get _items (array with '\0' at end), else Empty.
		/// Set only, internal array string capacity,
		/// when value!=null, valid values allow to copy string, minimum Capacity != 0, 7 internal equal its Length, others _size=0.
		/// </summary>
		public unsafe string String {
			get {
				if (_size!=0) {
					// Before returning the shared buffer, the current length is written into the
					// int just before the first character, and a '\0' is placed at index _size, so
					// the returned string reads as exactly _size characters. The same object is
					// returned on every call, so later edits through this builder show up in it.
					unsafe { fixed(char * arr=_items) { *((int*)(arr-2))=_size; arr[_size]='\0'; } return _items; }
				} else return Others.Empty;
			}
			set {
				if (value!=null) {
					// Adopts value as the buffer only when Mutables reports a nonzero capacity for
					// it. Otherwise the builder ends up empty with no buffer.
					if ((_cap = Mutables.Capacity(value))!=0) { _size=value.Length; _items=value; return; }
				} else _cap=0;
				_size=0; _items=null;
			}
		}
		/// <summary>
		/// Return String when Capacity Minus Length is less than TolCompact, else return new array String (copy or Compact)
		/// </summary>
		public string StringCompact {
			// Returns the shared buffer when little room is wasted, and a separate copy otherwise.
			get { if (_cap - _size < TolCompact) return String; else return StringCopy; }
		}
		public int Capacity {
			get { return _cap; }
			// Capacity can only grow through this setter. Smaller values are ignored, and larger
			// ones are rounded to odd.
			set { if (value > _cap) setCapacity(round(value)); } //round for increment when hold free array
		}
		public int Length {
			get { return _size; }
			set {
				// Length can be set anywhere in 0..Capacity. Any characters exposed by growing it
				// are not cleared.
				if (value > _cap || value < 0) throw new System.ArgumentOutOfRangeException("value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				_size=value; //valid: 0.._cap
			}
		}
		/// <summary>
		/// Get or set char item
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		/// <returns>Char item</returns>
		public unsafe char this [int index] {
			get {
				if (_size<= index || index<0) throw new System.ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				fixed(char * arr=_items){ return arr[index]; }
			}
			set {
				if (index< _size && index>=0) {
					unsafe { fixed (char * arr=_items) arr[index] = value;  }
					return;
				}
				throw new System.ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
		}
		
		/// <summary>
		/// Append one char. On string always append just before '\0'
		/// </summary>
		public void Append(char item) { EnsureAppend(); this[_size++]=item; }
	/// <summary>
	/// Append two or more chars
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Append(char item, int count) {
			// A '\0' fill goes to the blank path. A count of 0 appends nothing.
			if (item==0) { AppendBlank(count); return; }
			if (count<2) {
				if (count==1) { Append(item); return; } else if (count<0) throw new System.ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			else {
				EnsureAppend(count);
				fixed (char * arr = _items) General.Fill(arr + _size, count, item);
				_size +=count; return;
			}
		}
		/// <summary>
		/// Append one char '\0'.
		/// </summary>
		public void AppendBlank() { EnsureAppend(); this[_size++] = '\0'; }
	/// <summary>
	/// Append one-or-more chars '\0'
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void AppendBlank(int count) {
			if (count<2) {
				if (count==1) { AppendBlank(); return; } else if (count<0) throw new System.ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			else {
				EnsureAppend(count);
				fixed (char * arr= _items) General.Clean(arr + _size, count);
				_size +=count; return;
			}
		}
		public unsafe void Append(char[] arr) { int count=arr.Length; if (count!=0) { fixed (char * dest=arr) Append(dest, count); } }
	/// <summary>
	/// Append new array. Valid values arr&amp;count!NULL and 1=&lt;count&lt;arrLength else exception. When count==1 append single copy. 
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Append(char[] arr, int count) {
			if (arr.Length<count) throw new System.ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			else if (count!=0) { fixed (char * dest=arr) Append(dest, count); }
		}
	/// <summary>
	/// Append new array. Valid values arr&amp;count!NULL and 0 &lt;= arrIndex+count &lt; arrLength else exception. When count==1 append single copy. 
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Append(char[] arr, int arrIndex, int count) {
			if ((arrIndex < 0) || (arr.Length < (arrIndex+count))) {
				throw new System.ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else if (count!=0) { fixed (char * dest=arr) Append(dest + arrIndex, count); }
		}
	/// <summary>
	/// Append pointer array when is more one-byte, count>1. Valid values arr&amp;count!NULL else exception.
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Append(char * arr, int count) {
			if (count<2) {
				if (count==1) { Append(arr[0]); return; } else if (count<0) throw new System.ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			else {
				EnsureAppend(count);
				fixed (char * pDest= _items) { General.Copy(arr, pDest + _size, count); }
				_size+=count;
			}
		}
		/// <summary>
		/// Clear string or array: Clear _size.
		/// </summary>
		public void Clear() { _size=0; }
		/// <summary>
		/// Wipe _size and capacity and internalString
		/// </summary>
		public void ClearCompact() { _size=0; _cap=0; _items=null; }
		/// <summary>
		/// Resizes the array to store exactly the current number of characters, used for compatible memory read-only with thread-safe
		/// </summary>
		public unsafe void Compact() {
			// An empty builder releases its buffer completely, leaving Capacity 0.
			if (_size==0) ClearCompact();
			else {
				// Reallocates only when the spare room reaches TolCompact. The padding of 0 or 1
				// keeps the new capacity odd, matching round, for example _size 10 gives capacity
				// 11.
				if (_cap - _size >= TolCompact) {
					_cap=round(_size);
					fixed (char * arr= _items) _items=Mutables.Create(arr, _size, (_size & 1)!=0 ? 0 : 1);
				}
			}
		}
		/// <summary>
		/// Copy string or array to new array, valid values arr!NULL else exception. Array length 1=&lt;Length
		/// </summary>
		public unsafe void CopyTo(char * arr) {
			if (_size!=0) fixed(char * dest=_items) General.Move(dest, arr, _size);
		}
		/// <summary>
		/// Copy from startIndex string or array to new array, valid values arr!NULL and 0 &lt;= startIndex && startIndex &lt; Length else exception. Array length 1=&lt;Length-startIndex
		/// </summary>
		public unsafe void CopyTo(char * arr, int startIndex) {
			if (startIndex> _size || startIndex<0) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			else if (_size!=startIndex) fixed(char * dest=_items) General.Move(dest + startIndex, arr, _size - startIndex);
		}
		/// <summary>
		/// Copy from startIndex string or array to new array at startIndex destArray, valid values arr!NULL and 0 &lt;= startIndex, destIndex, count and startIndex + count &lt; Length else exception. Array count 1=&lt;Length-startIndex else exception
		/// </summary>
		public unsafe void CopyTo(char * arr, int startIndex, int count) {
			if (((startIndex + count) > _size) || (startIndex <0) || (count<0))
				throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			else if (_size!=startIndex) fixed(char * dest=_items) General.Move(dest + startIndex, arr, count);
		}
		/// <summary>
		/// Copy string or array to new array, valid values arr!NULL and null!=arr[i]. Array length 1=&lt;Length. 
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void CopyTo(char[] arr) {
			if (_size!=0) {
				if (arr.Length < _size) throw new System.ArgumentOutOfRangeException("arr", arr.Length, Errors.ARRAY_SMALL_DEST);
				fixed(char * pArr= _items, pDest= arr) General.Copy(pArr, pDest, _size);
			}
		}
		/// <summary>
		/// Copy from startIndex string or array to new array, valid values arr!NULL and 0 &lt;= startIndex && startIndex &lt; Length else exception. Array length 1=&lt;Length-startIndex
		/// </summary>
		public unsafe void CopyTo(char[] arr, int startIndex) {
			int tol= _size-startIndex;
			// tol is the number of chars from startIndex to the end, and the destination must hold
			// all of them.
			if (startIndex > _size || startIndex < 0 || tol > arr.Length) {
				throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else if (tol!=0) fixed(char * pSrc= _items, pDest= arr) General.Copy(pSrc + startIndex, pDest, tol);
		}
		/// <summary>
		/// Copy from startIndex string or array to new array at startIndex destArray, valid values arr!NULL and 0 &lt;= startIndex, destIndex, count and startIndex + count &lt; Length else exception. Array count 1=&lt;Length-startIndex else exception
		/// </summary>
		public unsafe void CopyTo(char[] arr, int startIndex, int count) {
			if (((startIndex<0) || (startIndex > _size) || (count<0) || (count > arr.Length) || ((startIndex + count) > _size)))
				throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			else if (count!=0) fixed(char * pArr= _items, pDest= arr) General.Copy(pArr + startIndex, pDest, count);
		}
		/// <summary>
		/// Resizes array, EnsureCapacity=_size + 1
		/// </summary>
		public void EnsureAppend() { if (_size==_cap) setCapacity(newMinCap(1)); }
		/// <summary>
		/// Resizes array, EnsureCapacity=_size + items, valid values 1&lt;=items
		/// </summary>
		public void EnsureAppend(int items) { if ((items + _size) > _cap) setCapacity(newMinCap(items)); }
		/// <summary>
		/// Get copy of this array, without internal '\0'
		/// </summary>
		public char[] GetCopy() { return ArrayCopy; }
	/// <summary>
	/// Returns a new array with a copy at the beginning of the array, remaining free capacity in the new array without need to zero out the bytes.
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe char[] GetCopy(int count) {
			if (_size < count || count<0) throw new System.ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			char[] arrNew= new char[count];
			if (count!=0) fixed(char * pArr= _items, pDest= arrNew) General.Copy(pArr, pDest, count);
			return arrNew;
		}
	/// <summary>
	/// From startIndex to count, returns a new array with a copy, remaining free capacity in the new array without need to zero out the bytes.
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe char[] GetCopy(int startIndex, int count) {
			// Written as _size - startIndex < count, the bound is checked without forming
			// startIndex + count.
			if (_size - startIndex < count || count<0 || startIndex<0) throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			char[] arrNew= new char[count];
			if (count!=0) fixed(char * pArr= _items, pDest= arrNew) General.Copy(pArr + startIndex, pDest, count);
			return arrNew;
		}
		/// <summary>
		/// Removes a range of characters, or more simple: free bytes
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void RemoveRange(int startIndex, int count) {
			if (count<2) {
				if (count==1) { RemoveAt(startIndex); return; }
				if (count<0) throw new System.ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				// count 0 returns before any index check, so it succeeds even with no buffer.
				return; //valid when no internal array
			}
			int startEnd= startIndex + count;
			if (startIndex < 0 || startEnd > _size) throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			else if (startEnd == _size) _size=startIndex; //colEnd
			else {
				// A middle range is cut out by shifting the tail left. A range that reaches the
				// end only shortens _size.
				fixed(char * pArr=_items) { General.Cut(pArr, _size, startIndex, count, false); }
				_size-=count;
			}
		}
		/// <summary>
		/// Insert char item at index. When index==Length (end) calls Append method, else Reserve 1 char item, array move region, and Update char item
		/// </summary>
		public void Insert(int index, char item) { Reserve(index); this[index]=item; }
		/// <summary>
		/// Insert count char item at index. Reserve Append count items on index==Length (end)
		/// </summary>
		public void Insert(int startIndex, char item, int count) { Reserve(startIndex, count); Set(startIndex, item, count); }
		/// <summary>
		/// Insert one '\0' on index.
		/// </summary>
		public void InsertBlank(int index) { Reserve(index); this[index]='\0'; }
		/// <summary>
		/// Insert count '\0' on startIndex, valid values to insert just before of '\0' at last of _size when Length is valid in new string
		/// </summary>
		public void InsertBlank(int startIndex, int count) { Reserve(startIndex, count); SetBlank(startIndex, count); }
	/// <summary>
	/// Insert new array, valid values arr!NULL else exception. When count==1 insert single copy.
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Insert(int startIndex, char[] arr) { int count=arr.Length; if (count!=0) { fixed (char * pArr=arr) Insert(startIndex, pArr, count); } }
	/// <summary>
	/// Insert new array, valid values arr!NULL and 1=&lt;count&lt;arrLength else exception. When count==1 insert single copy.
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Insert(int startIndex, char[] arr, int count) {
			if (arr.Length<count) throw new System.ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			else { if (count!=0) { fixed(char * pArr=arr) Insert(startIndex, pArr, count); } }
		}
	/// <summary>
	/// Insert new array, valid values arr!NULL and 0 &lt;= startIndex &lt; Length, startIndex &lt;= arrays;Length, 1=&lt;count &lt;= arrays.Length-arrIndex else exception.
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Insert(int startIndex, char[] arr, int arrIndex, int count) {
			if ((arrIndex < 0) || (arr.Length < (arrIndex+count))) {
				throw new System.ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else if (count!=0) { fixed(char * pArr= arr) Insert(startIndex, pArr + arrIndex, count); }
		}
	/// <summary>
	/// Insert pointer array when is more one-byte, count>1. Valid values arr&amp;count!NULL else exception.
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Insert(int startIndex, char * arr, int count) { Reserve(startIndex, count); Set(startIndex, arr, count); }
		/// <summary>
		/// Removes char item at index, valid values 0 &lt;= index &lt; Length else exception
		/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void RemoveAt(int index) {
			if (index >= _size || index < 0) throw new System.ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// _size is decremented first, so the copy moves exactly the chars after index. For
			// example Length 5 and index 1 gives _size 4 and copies 3 chars left by one. Removing
			// the last char copies nothing.
			if (--_size!=index) fixed(char * p=_items) { General.Copy(p + (index + 1), p + index, _size - index); }
		}
		/// <summary>
		/// Removes char items from startIndex to end of array, valid values 0 &lt;= index &lt; Length else exception
		/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public void RemoveRange(int startIndex) {
			if (startIndex < 0 || startIndex > _size) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			_size=startIndex; //colEnd
		}
	/// <summary>
	/// Removes char items from startIndex to end of array, valid values 0 &lt;= startIndex &lt;= Length and valid values r!NULL else exception
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void ReplaceRange(int startIndex, char[] r) {
			int lr=r.Length;
			if (lr==0) { RemoveRange(startIndex); return; }
			else { fixed (char * pStrR=r) ReplaceRange(startIndex, pStrR, lr); }
		}
	/// <summary>
	/// Replace, valid values 0 &lt;= startIndex &lt;= Length and startIndex+count=&lt;Length and r!=NULL and 0 &lt;= count=&lt; r.Length else exception
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void ReplaceRange(int startIndex, int count, char[] r) {
			int lr=r.Length;
			if (lr==0) { RemoveRange(startIndex, count); return; }
			else { fixed (char * pStrR=r) ReplaceRange(startIndex, count, pStrR, lr); }
		}
	/// <summary>
	/// Cut _items at startIndex and append pointer content of lr items, valid values 0 &lt;= startIndex &lt;= Length else exception
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void ReplaceRange(int startIndex, char * pr, int lr) {
			if (startIndex < 0 || startIndex > _size) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// Truncates at startIndex and appends, so everything after startIndex is replaced,
			// whatever its length.
			_size=startIndex; Append(pr, lr);
		}
	/// <summary>
	/// Set to startIndex valid content of pointer (...lr>1) when count==lr, else erase characteres for fit replacement with valid values 0 &lt;= startIndex &lt;= Length and startIndex+count=&lt;Length else exception. Memory less fragmentation.
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void ReplaceRange(int startIndex, int count, char * pr, int lr) {
			// If the range is at least as long as the replacement, the replacement overwrites the
			// start of the range and the leftover is removed. For example count 5 and lr 2 write 2
			// chars and remove 3 at startIndex+2.
			if (count >= lr) { Set(startIndex, pr, lr); if (count > lr) RemoveRange(startIndex + lr, count - lr); }
			else if (count < 1) {
				if (count==0) { Insert(startIndex, pr, lr); }
				else throw new System.ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			else { Reserve(startIndex + count, lr - count); Set(startIndex, pr, lr); }
		}
		/// <summary>
		/// Reverse order of all array elements
		/// </summary>
		public unsafe void Reverse() { if (_size > 1) fixed(char * p=_items) Sort.Reverse(p, _size); }
	/// <summary>
	/// Reverses the order of the elements in the specified range.
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Reverse(int startIndex, int count) {
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count> 1) fixed(char * p=_items) Sort.Reverse(p + startIndex, count);
		}
		/// <summary>
		/// Resize array and Move and Clear index to append, valid values index!Length and 0&lt;=index &lt;=Length, when 0==index insert in start, when index==Length reserve in end.
		/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Reserve(int index) {
			if (index < 0 || index > _size) throw new System.ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			else if (index == _size) EnsureAppend();
			else if (_size == _cap) {
				// The buffer is full, so a new one is built with a one-slot gap at index. The head
				// and tail are copied on either side of the gap, so no second shift is needed.
				// newArraySum has already set _cap.
				string newItems= newArraySum(1);
				fixed (char * pArr= _items, pDest= newItems) {
					if (index!=0) General.Copy(pArr, pDest, index);
					General.Copy(pArr + index, pDest + (index + 1), _size - index);
				}
				_items=newItems; //not _cap, set previos newMinCap(sum)
			}
			else { //must exist remain capacity, else re-create array, but maintain capacity on memory for after-add new items (newMinCap)
				// There is room, so the tail moves right by one in place. Move is used because
				// source and destination overlap.
				fixed (char * pArr= _items) General.Move(pArr + index, pArr + (index + 1), _size - index);
			}
			// Counts the slot just opened. The new slot's content is left for the caller to write.
			_size++; //Increase when (index &lt;= _size)
		}
		/// <summary>
		/// Resize array and Clear 1 or more to add, valid values startIndex!Length and 0&lt; count &lt;=ArrayListMaxSize. Global clear on _items, index item more 2 _values..
		/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Reserve(int startIndex, int count) {
			// A count of 0 is a no-op even for an out-of-range startIndex. A count of 1 goes
			// through the single-slot path.
			if (count!=0) {
				if (count==1) { Reserve(startIndex); return; }
				else if (startIndex < 0 || count < 0) throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE);
				else if (startIndex == _size) { EnsureAppend(count); _size += count; }
				else if (startIndex > _size) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, Errors.SUPERIOR_ARRAY);
				else { //startIndex<=_size
					int newSize= _size + count;
					if (newSize > _cap) {
						// Same approach as the single-slot case: head and tail are copied into a
						// fresh buffer around a gap of count slots, and newArraySum sets _cap.
						string newItems= newArraySum(count);
						fixed (char * source=_items, dest=newItems)
						{
							if (startIndex!=0) General.Copy(source, dest, startIndex);
							General.Copy(source + startIndex, dest + (startIndex + count), _size - startIndex);
						}
						_items=newItems;
					}
					else { fixed (char * p=_items) General.Move(p + startIndex, p + (startIndex + count), _size - startIndex); }
					_size=newSize;
				}
			}
		}

		/// <summary>
		/// Set char item on index, valid values 0&lt;=index &lt;Length
		/// </summary>
		public void Set (int index, char item) { this[index]=item; }
		/// <summary>
		/// Set count-or-more char item to startIndex. Valid values 0&lt;=startIndex, count&lt;=ArrayListMaxSize. If count==1, set char item single.
		/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Set(int startIndex, char item, int count) {
			// A count of 1 is handled by the indexer, which checks both bounds. A '\0'
			// fill is redirected to SetBlank.
			if (count==1) { this[startIndex]=item;  return; }
			else if (item==0) { SetBlank(startIndex, count); return; }
			else if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			else if (count!=0) { fixed(char * p= _items) General.Fill(p + startIndex, count, item); }
		}
		/// <summary>
		/// Set '\0' to index, valid values 0&lt;=index &lt;Length
		/// </summary>
		public void SetBlank (int index) { this[index]='\0'; }
		/// <summary>
		/// Set '\0' and go count-1 indexes. Valid values 0&lt;=startIndex, count&lt;=ArrayListMaxSize. If count==1, set '\0' single.
		/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void SetBlank(int startIndex, int count) {
			if (count==1) { this[startIndex]='\0';  return; }
			else if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			else if (count!=0) { fixed(char * pArr= _items) General.Clean(pArr + startIndex, count); }
		}
	/// <summary>
	/// Change the number of elements in the array. Sets the capacity to the actual number of elements, valid values 0 &lt;= count else exception
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void SetLength(int count, bool exact, bool clean) {
			// Growing past capacity. With exact, the capacity becomes count rounded to odd.
			// Otherwise the growth policy is applied to the missing count-_size. Only the old
			// _size chars are copied, and the clean flag is not applied on this path.
			if (count > _cap) {
				string newItems;
				if (exact) newItems= Mutables.Create(0, (_cap= round(count)));
				else newItems=newArraySum(count - _size);
				if (_size!=0) { fixed (char * pSrc= _items, pDest= newItems) General.Copy(pSrc, pDest, _size); }
				_items = newItems;
			}
			else if (count <= _size) { if (count < 0) throw new System.ArgumentOutOfRangeException("count", count, Errors.NEGATIVE); }
			else { if (clean) fixed (char * dest= _items) General.Clean(dest + _size, count - _size); }
			_size = count;
		}
		/// <summary>
		/// MemoryRec structure for AddRange Count(...)
		/// </summary>
		public unsafe void SetLengthToCapacity(bool clean) {
			if (_size != _cap) {
				// Exposes all spare slots as content. With clean set they are zeroed first.
				if (clean) fixed (char * pDest= _items) General.Clean(pDest + _size, _cap - _size);
				_size= _cap;
			}
		}
		
		/// <summary>
		/// Set array to startIndex, valid values arr!NULL else exception. When count==1, Set single item.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Set(int startIndex, char[] arr) { int count=arr.Length; if (count!=0) { fixed (char * p=arr) Set(startIndex, p, count); } }
		/// <summary>
		/// Set array to startIndex, valid values arr!NULL and 1=&lt;count else exception. When count==1, Set single item.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Set(int startIndex, char[] arr, int count) {
			if (arr.Length<count) throw new System.ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			else if (count!=0) { fixed(char * pArr=arr) Set(startIndex, pArr, count); }
		}
		/// <summary>
		/// Set array's region on SB to startIndex, valid values arr!NULL, 1=&lt;count, arrIndex+count &lt;=arr.Length and arrIndex>=0 else exception. When count==1, Set single item.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Set(int startIndex, char[] arr, int arrIndex, int count) {
			if ((arrIndex < 0) || (arr.Length < (arrIndex+count))) {
				throw new System.ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else if (count!=0) { fixed(char * pArr=arr) Set(startIndex, pArr + arrIndex, count); }
		}
	/// <summary>
	/// Set pointer region (...count>1 else single) to startIndex, valid values arr!NULL and 2=&lt; count and 0=&lt;startIndex else exception.
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void Set(int startIndex, char * arr, int count) {
			if (count==1) { this[startIndex]=arr[0]; return; }
			else if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			else if (count!=0) { fixed(char * pArr= _items) General.Copy(arr, pArr + startIndex, count); }
		}
		/// <summary>
		/// Sorting Order from low to high
		/// </summary>
		public unsafe void SortAscending() { if (_size>1) { fixed (char * p=_items) Sort.Ascending(p, _size);  } }
		/// <summary>
		/// Order from low to high int startIndex and count items.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void SortAscending(int startIndex, int count) {
			if ((startIndex < 0) || (count < 0) || ((startIndex + count) > _size)) { throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
			else if (count>1) fixed (char * p=_items) Sort.Ascending(p + startIndex, count);
		}
		/// <summary>
		/// Sorting Order from highest to lowest
		/// </summary>
		public unsafe void SortDescending() { if (_size>1) { fixed (char * p=_items) Sort.Descending(p, _size); } }
		/// <summary>
		/// Sorting Order from highest to lowest on startIndex and count items.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void SortDescending(int startIndex, int count) {
			if ((startIndex < 0) || (count < 0) || ((startIndex + count) > _size)) { throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
			else if (count>1) fixed (char * p=_items) Sort.Descending(p + startIndex, count);
		}
		/// <summary>
		/// Random Sorting
		/// </summary>
		public unsafe void SortRandom() { if (_size>1) { fixed (char * p=_items) Sort.Randomize(p, _size); } }
		/// <summary>
		/// Random Sorting on startIndex and count items.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void SortRandom(int startIndex, int count) {
			if ((startIndex < 0) || (count < 0) || ((startIndex + count) > _size)) { throw new System.ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
			else if (count>1) fixed (char * p=_items) Sort.Randomize(p + startIndex, count);
		}
		/// <summary>
		/// Set 2 items on startIndex without exceeding Length exception and without resizing array. Valid values 0 &lt;= startIndex &lt; Length + 1 else exception
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void SetItems(int startIndex, char item0, char item1) {
			// Both positions must be below Length, so startIndex may be at most Length-2. Capacity
			// is never grown here.
			if (startIndex<0 || (startIndex + 1) >= _size) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			fixed(char * p=_items) { p[startIndex] = item0; p[startIndex + 1] = item1; }
		}
		/// <summary>
		/// Set 3 items on startIndex without exceeding Length exception and without resizing array. Valid values 0 &lt;= startIndex &lt; Length + 2 else exception
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void SetItems(int startIndex, char item0, char item1, char item2) {
			if (startIndex<0 || (startIndex + 2) >= _size) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			fixed(char * p=_items) { p[startIndex] = item0; p[startIndex + 1] = item1; p[startIndex+2] = item2; }
		}
		/// <summary>
		/// Set 4 items on startIndex without exceeding Length exception and without resizing array. Valid values 0 &lt;= startIndex &lt; Length + 3 else exception
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe void SetItems(int startIndex, char item0, char item1, char item2, char item3) {
			if (startIndex<0 || (startIndex + 3) >= _size) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			fixed(char * p=_items) { p[startIndex] = item0; p[startIndex + 1] = item1; p[startIndex+2] = item2; p[startIndex+3] = item3;}
		}
		/// <summary>
		/// In SB is 2 reserved items after-onIndex and write. Reserve not increase length of SB. Valid values 0 &lt;= startIndex &lt; Length + 1 else exception
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public void InsertItems(int startIndex, char item0, char item1) {
			// The two slots opened by Reserve increase Length by 2 and are then overwritten
			// directly.
			Reserve(startIndex, 2);
			unsafe { fixed(char* p=_items) { p[startIndex] = item0; p[startIndex + 1] = item1; } }
		}
		/// <summary>
		/// In SB is 3 reserved items after-onIndex and write. Reserve not increase length of SB. Valid values 0 &lt;= startIndex &lt; Length + 2 else exception
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public void InsertItems(int startIndex, char item0, char item1, char item2) {
			Reserve(startIndex, 3);
			unsafe { fixed(char* p=_items) { p[startIndex] = item0; p[startIndex + 1] = item1; p[startIndex + 2] = item2; } }
		}
		/// <summary>
		/// In SB is 4 reserved items after-onIndex and write. Reserve not increase length of SB. Valid values 0 &lt;= startIndex &lt; Length + 3 else exception
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public void InsertItems(int startIndex, char item0, char item1, char item2, char item3) {
			Reserve(startIndex, 4);
			unsafe { fixed(char* p=_items) { p[startIndex] = item0; p[startIndex + 1] = item1; p[startIndex + 2] = item2; p[startIndex + 3] = item3;} }
		}
		/// <summary>
		/// Write 2 items on SB with no call Length property and no exceeding index (call EnsureAppend and EnsureCapacity);
		/// </summary>
		public void AppendItems(char item0, char item1) {
			EnsureAppend(2);
			// _size advances only after both writes, and EnsureAppend has already guaranteed room
			// for them.
			unsafe { fixed(char * p=_items) { p[_size] = item0; p[_size + 1] = item1; _size+=2; } }
		}
		/// <summary>
		/// Write 3 items on SB with no call Length property and no exceeding index (call EnsureAppend and EnsureCapacity);
		/// </summary>
		public void AppendItems(char item0, char item1, char item2) {
			EnsureAppend(3);
			unsafe { fixed(char * p=_items) { p[_size] = item0; p[_size + 1] = item1; p[_size + 2] = item2; _size+=3; } }
		}
		/// <summary>
		/// Write 4 items on SB with no call Length property and no exceeding index (call EnsureAppend and EnsureCapacity);
		/// </summary>
		public void AppendItems(char item0, char item1, char item2, char item3) {
			EnsureAppend(4);
			unsafe { fixed(char * p=_items) { p[_size] = item0; p[_size + 1] = item1; p[_size + 2] = item2; p[_size +3] = item3; _size+=4; } }
		}
	/// <summary>
	/// Binary search when array length is great than zero and first is true return first exactly object if item is located more one time, else return -1 if not found.
	/// </summary>
	/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		public unsafe int BinarySearch(char item, bool first) {
			// An empty builder reports -1 without touching a possibly null buffer.
			if (_size==0) return -1;
			else {
				fixed(char* pStr= _items) {
					int i=Comp.BinarySearch(pStr, _size, item);
					// Walks left from the match while the previous char is the same, so the lowest
					// index of a run is returned. i > 0 skips the walk when the match is already
					// at 0 or the result is negative.
					if (first && i > 0) { int iFirst; do { if (pStr[i - 1]!=item) break; else i=iFirst=i-1; } while(iFirst!=0); }
					return i;
				}
			}
		}
		
		/// <summary>
		/// Turns a pointer into the buffer into a character offset from its start, e.g. a pointer 3
		/// characters past the start gives 3. The pointer must lie inside the content, or with
		/// allCapacity inside the unused room as well.
		/// </summary>
		public unsafe int PointerIndex(void* pointer, bool allCapacity) {

			if (_cap == 0) {
				throw new InvalidOperationException(Lit.Errors.ARRAY_EMPTY);
			}
			
			fixed (char* p = _items) {
				long index = ( (char*) pointer - p);

				if (index < 0) {
					throw new InvalidOperationException(Lit.Errors.ARRAY_POINTER_ERROR);
				}
				
				if (index >= _size) {
					if (index >= _cap || ! allCapacity) {
						throw new InvalidOperationException(Lit.Errors.ARRAY_POINTER_ERROR);
					}
				}
				
				return (int) index;
			}
		}

        //$PUBLIC
        //*PUBLIC
        public void AppendFormat(System.IFormatProvider provider, string format, params object[] args) {
            // A null or empty format returns before args is read, so nothing is appended and no
            // FormatException can occur.
            int fmt_length = format == null ? 0 : format.Length;
            if (fmt_length == 0) {
                return;
            }
            // A null args array counts as zero arguments, so any format item in the string then
            // fails the range check below.
            int args_length = args == null ? 0 : args.Length;

            // Reserves capacity for at least the length of the format text up front; formatted
            // items may still grow the buffer later through Append.
            EnsureAppend(fmt_length);
            char* fmt;
            Heap m;
            // Scratch space is needed because the parser rewrites the format in place. Formats
            // under 1024 chars use stackalloc, but only when the address of a local, used as a
            // gauge of the current stack position, is above General.MinimumStack. Otherwise a Heap
            // block is used.
            if ((nuint)(&fmt_length) > (nuint)General.MinimumStack && fmt_length < 1024) {
                char* in_p = stackalloc char[fmt_length];
                fmt = in_p; m = null;
            } else {
                // The size is given in bytes, two per char. Every return or throw below must
                // dispose m, and m stays null on the stack path so those Dispose calls are
                // skipped.
                m = new Heap(fmt_length << 1, false);
                fmt = (char*)m.Pointer;
            }
            // Copies the string into the writable buffer, because escaped braces are compacted by
            // writing characters back at a lower index.
            fixed (char* f = format) General.Copy(f, fmt, fmt_length);

            // The custom formatter, if the provider supplies one, gets the first chance to format
            // every argument.
            System.ICustomFormatter customFormatter = null;
            if (provider != null) customFormatter = (System.ICustomFormatter)provider.GetFormat(typeof(System.ICustomFormatter));
            // Each pass appends one run of literal text, then parses and appends one format item;
            // the loop ends only by returning at the end of the format or by throwing.
            for (int i = 0; ;) {
                int text_start = i;
                int in_ind = i;
                char chr;
                // in_ind trails i and receives each kept char. For example, "a{{b{0}" keeps "a{b"
                // at the start of the run, and i stops on the lone '{' at index 4.
                while (i < fmt_length) {
                    chr = fmt[i++];
                    if (chr == '}') {
                        // A doubled "}}" keeps one brace; a single '}' outside a format item is
                        // invalid.
                        if (i < fmt_length && fmt[i] == '}') ++i; else {
                            if (m != null) m.Dispose();
                            throw new FormatException(Errors.COL_FMT_INV);
                        }
                    } else if (chr == '{') {
                        if (i < fmt_length && fmt[i] == '{') ++i; else {
                            // Steps back so that i points at the opening brace of the format item
                            // when the loop breaks.
                            --i;
                            break;
                        }
                    }
                    fmt[in_ind++] = chr;
                }
                // Appends only the compacted part of the run; escaped braces left stale chars
                // between in_ind and i, and those are never appended.
                if (in_ind > text_start) Append(fmt + text_start, in_ind - text_start);
                // Reaching the end of the format outside a format item is the only normal way out
                // of the method.
                if (i == fmt_length) {
                    if (m != null) m.Dispose();
                    return;
                } else if (++i == fmt_length || (chr = fmt[i]) < '0' || chr > '9') {
                    if (m != null) m.Dispose();
                    throw new FormatException(Errors.COL_FMT_INV);
                }
                // Builds the index from its decimal digits, so "{12}" gives 1 and then 12. The
                // loop stops at the first non-digit or once the value reaches 1000000, which keeps
                // it from overflowing.
                int arg_index = 0;
                do {
                    arg_index = arg_index * 10 + chr - 48;
                    // The format may not end inside an item, because a closing '}' is still
                    // required.
                    if (++i == fmt_length) {
                        if (m != null) m.Dispose();
                        throw new FormatException(Errors.COL_FMT_INV);
                    }
                } while ((chr = fmt[i]) >= (char)48 && chr <= '9' && arg_index < 1000000);
                // Indexes at or beyond the argument count throw a range error rather than an
                // invalid-format error.
                if (arg_index >= args_length) {
                    if (m != null) m.Dispose();
                    throw new FormatException(Errors.COL_FMT_RANGE);
                }
                while (i < fmt_length && (chr = fmt[i]) == ' ') ++i;
                // An alignment part is optional. Without a comma the width stays 0, so no padding
                // is added.
                bool leftAlign = false;
                int width = 0;
                // After the comma, spaces are skipped, then an optional '-' selects left
                // alignment, then at least one digit of width must follow.
                if (chr == ',') {
                    ++i;
                    while (i < fmt_length && fmt[i] == ' ') ++i;
                    if (i == fmt_length) {
                        if (m != null) m.Dispose();
                        throw new FormatException(Errors.COL_FMT_INV);
                    }
                    if ((chr = fmt[i]) == '-') {
                        leftAlign = true;
                        if (++i == fmt_length) {
                            if (m != null) m.Dispose();
                            throw new FormatException(Errors.COL_FMT_INV);
                        }
                        chr = fmt[i];
                    }
                    if (chr < '0' || chr > '9') {
                        if (m != null) m.Dispose();
                        throw new FormatException(Errors.COL_FMT_INV);
                    }
                    // The width is parsed like the index and capped in the same way; for example
                    // ",-8" gives width 8 with left alignment.
                    do {
                        width = width * 10 + chr - 48;
                        if (++i == fmt_length) {
                            if (m != null) m.Dispose();
                            throw new FormatException(Errors.COL_FMT_INV);
                        }
                    } while ((chr = fmt[i]) >= '0' && chr <= '9' && width < 1000000);
                }
                while (i < fmt_length && (chr = fmt[i]) == ' ') ++i;
                //***** Part with format and arg
                object ob_fmt = args[arg_index];
                // format_in stays null when there is no ':' section or the section is empty, so
                // the argument gets its default format.
                string format_in = null;
                // The format string runs up to the first single '}'. Inside it "}}" and "{{"
                // escape braces, and a lone '{' is invalid. The chars are compacted in place as in
                // the literal run.
                if (chr == ':') {
                    ++i;
                    text_start = i; in_ind = i;
                    while (true) {
                        if (i == fmt_length) {
                            if (m != null) m.Dispose();
                            throw new FormatException(Errors.COL_FMT_INV);
                        } else if ((chr = fmt[i++]) == '}') {
                            if (i < fmt_length && fmt[i] == '}') ++i; else {
                                // Leaves i on the closing brace, so the check below sees '}' in
                                // chr and accepts the item.
                                --i;
                                break;
                            }
                        } else if (chr == '{') {
                            if (i < fmt_length && fmt[i] == '{') ++i; else {
                                if (m != null) m.Dispose();
                                throw new FormatException(Errors.COL_FMT_INV);
                            }
                        }
                        fmt[in_ind++] = chr;
                    }
                    // Builds the format string from the compacted chars only, so escaped braces
                    // come out as single braces.
                    if (in_ind > text_start) format_in = Mutables.Create(fmt + text_start, in_ind - text_start);
                }
                // Anything other than '}' after the index, alignment and format parts, such as
                // "{0x}", is invalid.
                if (chr != '}') {
                    if (m != null) m.Dispose();
                    throw new FormatException(Errors.COL_FMT_INV);
                }
                ++i; string str_arg = null;
                // The custom formatter result is used unless it is null, in which case normal
                // formatting takes over.
                if (customFormatter != null) str_arg = customFormatter.Format(format_in, ob_fmt, provider);
                if (str_arg == null) {
                    // IFormattable arguments receive the format string and provider; other objects
                    // ignore format_in and use plain ToString.
                    if (ob_fmt is IFormattable) str_arg = ((IFormattable)ob_fmt).ToString(format_in, provider); else if (ob_fmt != null) str_arg = ob_fmt.ToString();
                }
                // A null argument, or a null string from ToString, becomes empty text that is
                // still padded to the width.
                if (str_arg == null) str_arg = Lit.Others.Empty;
                // Padding fills the gap up to the width. For example, width 5 and text "42" give 3
                // spaces, placed before the text or after it when left aligned. Text longer than
                // the width is never cut.
                int blank = width - str_arg.Length;
                if (!leftAlign && blank > 0) Append(' ', blank);
                Append(str_arg);
                if (leftAlign && blank > 0) Append(' ', blank);
            }
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe void Trim(
            char* pTrim, int lTrim,
        bool left, bool right)
        {


            if (_size == 0) return;
            fixed (char* pr = _items)
            {
                // pTrim/lTrim supply the set of chars to cut instead of the built-in classes.
                var p = new PChar(pr, _size, pTrim, lTrim, left, right);


                if (p.Length != _size)
                {//copy back whole array

                    if (p.Length != 0 && p.Pointer != pr)
                        General.Copy(p.Pointer, pr, p.Length);
                    _size = p.Length;
                }



            }
        }
        /// <summary>
        /// Removes the first occurrence of chracters from the SB object that match any of the specified array elements.
        /// </summary>
        /// <param name="items">The arrays of characters to remove .</param>
        public int RemoveOfAny(char[] items) {
            // items.Length is read before any other test, so a null set fails here even when the
            // buffer is empty.
            var length = items.Length;
            // With no set to match or no text to search, nothing is pinned and _NPOS comes back.
            // This overload needs no bounds check because it always scans the whole buffer.
            if (length == 0 || _size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The set is pinned as well, because Comp receives it only as a raw pointer and a
                // length.
                fixed (char* p = items) {
                    // The scan looks for the first character that equals any element of items. The
                    // scan starts at ptr, so the offset is already a buffer index and needs no
                    // adjustment.
                    var offset = Comp.IndexOfAny(ptr, _size, p, length, false);
                    // Only that one character is removed; any later matches stay in the text.
                    if (offset != _NPOS) RemoveAt(offset);
                    return offset;
                }
            }
        }
        /// <summary>
        /// Removes the first occurrence of chracters from the SB object that match any of the specified array elements.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="items">The arrays of characters to search in .</param>
        public int RemoveOfAny(int startIndex, char[] items) {
            // startIndex may equal _size, which names the empty tail; a larger or negative value
            // throws.
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // startIndex == _size leaves zero characters to scan, so _NPOS is returned instead of
            // calling Comp with a zero length.
            if (length == 0 || startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // The length passed is the tail from startIndex: with _size 10 and startIndex
                    // 3, seven characters are examined.
                    var offset = Comp.IndexOfAny(ptr + startIndex, _size - startIndex, p, length, false);
                    // Adding startIndex turns the tail-relative offset into the index that is
                    // removed and reported.
                    if (offset != _NPOS) RemoveAt(offset += startIndex);
                    return offset;
                }
            }
        }
        /// <summary>
        /// Removes the first occurrence of chracters from the SB object that match any of the specified array elements.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of characters examined.</param>
        /// <param name="items">The arrays of characters to remove .</param>
        public int RemoveOfAny(int startIndex, int count, char[] items) {
            // A negative startIndex or count throws even when their sum stays inside the buffer;
            // for example, startIndex -2 with count 5 sums to 3 but is still rejected.
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // count == 0 returns _NPOS even when startIndex equals _size, so that call never
            // throws.
            if (length == 0 || count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // Only count characters from startIndex are examined, so a set member just
                    // past the window is not found.
                    var offset = Comp.IndexOfAny(ptr + startIndex, count, p, length, false);
                    if (offset != _NPOS) RemoveAt(offset += startIndex);
                    return offset;
                }
            }
        }
        /// <summary>
        /// Removes the first occurrence of chracters from the SB object that match any of the specified array elements.
        /// </summary>
        ///<param name="pf">Pointer to the first array of characters to remove.</param>
        ///<param name="lf">Length of the array of characters to remove.</param>
        public int RemoveOfAny(char* pf, int lf) {
            // An lf below 1 covers both an empty and a negative length, and either returns _NPOS
            // instead of throwing; pf itself is not examined.
            if (lf < 1 || _size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // pf is handed straight to Comp without pinning. The caller has to keep that
                // memory fixed and at least lf characters long for the whole call.
                var offset = Comp.IndexOfAny(ptr, _size, pf, lf, false);
                if (offset != _NPOS) RemoveAt(offset);
                return offset;
            }
        }
        /// <summary>
        /// Removes the first occurrence of chracters from the SB object that match any of the specified array elements.
        /// </summary>
        /// <param name="pf">Pointer to the first array to remove .</param>
        /// <param name="lf">Length of the array to remove.</param>
        ///<param name="startIndex">The start position of the search.</param> 
        public int RemoveOfAny(int startIndex, char* pf, int lf) {
            // The startIndex check runs before lf is looked at, so an out-of-range startIndex
            // throws even when lf is 0.
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                // The span is the remaining tail of _size - startIndex characters, beginning at
                // the pinned base plus startIndex.
                var offset = Comp.IndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);
                if (offset != _NPOS) RemoveAt(offset += startIndex);
                return offset;
            }
        }
        /// <summary>
        /// Removes the first occurrence of chracters from the SB object that match any of the specified array elements.
        /// </summary>
        /// <param name="pf">Pointer to the first array to remove .</param>
        /// <param name="lf">Length of the array to remove.</param>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="count">The number of characters to examine.</param>
        public int RemoveOfAny(int startIndex, int count, char* pf, int lf) {
            // Validation comes before the lf test, so an empty set does not excuse a bad window.
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The offset is relative to ptr + startIndex. With startIndex 5 and a hit at
                // relative 0, the character at index 5 is removed and 5 is returned.
                var offset = Comp.IndexOfAny(ptr + startIndex, count, pf, lf, false);
                if (offset != _NPOS) RemoveAt(offset += startIndex);
                return offset;
            }
        }
        /// <summary>
        /// Replaces each occurrence of the specified values in the instance with the specified replacement character.
        /// </summary>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces each occurrence of 'item'.</param>
        public int ReplaceAll(char item, char rep) {
            // An empty buffer gives 0 without pinning. This family uses 0 for "nothing done",
            // where the position-returning methods use _NPOS.
            if (_size == 0) return 0;
            fixed (char* ptr = _items) {
                // Comp.Replace overwrites matches in place through the pointer. Each match is
                // swapped for exactly one character, so _size is left as it is, and Comp's result
                // is returned directly.
                return Comp.Replace(ptr, _size, item, rep);
            }
        }
        /// <summary>
        /// Replaces each occurrence of the specified values in the instance with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="item">The character to replace</param>
        /// <param name="rep">This value replaces each occurrence of 'item'.</param>
        public int ReplaceAll(char item, char rep, int startIndex) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A start at the very end leaves nothing to rewrite, so 0 is returned.
            if (startIndex == _size) return 0;
            fixed (char* ptr = _items) {
                // Characters before startIndex are never touched: with _size 8 and startIndex 5,
                // only indices 5 to 7 can change.
                return Comp.Replace(ptr + startIndex, _size - startIndex, item, rep);
            }
        }
        /// <summary>
        /// Replaces each occurrence of the specified values in the instance with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters to examine.</param>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces each occurrence of 'item'.</param>
        public int ReplaceAll(char item, char rep, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A zero count returns 0 even when startIndex equals _size, which the range check
            // above accepts.
            if (count == 0) return 0;
            fixed (char* ptr = _items) {
                // The window ends at startIndex + count, so for startIndex 2 and count 3 only
                // indices 2, 3 and 4 can be rewritten.
                return Comp.Replace(ptr + startIndex, count, item, rep);
            }
        }
        /// <summary>
        /// Replaces each occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        /// <param name="items">The arrays of characters to replace .</param>
        /// <param name="rep">This value replaces each occurrence of any valus in items.</param>
        public int ReplaceAllAny(char rep, char[] items) {
            // items is read before the empty-buffer test, so a null set fails even when there is
            // no text.
            var length = items.Length;
            if (length == 0 || _size == 0) return 0;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // Every character in the span equal to any element of items becomes rep. The
                    // buffer length stays the same, and Comp's result is passed back unchanged.
                    return Comp.ReplaceAny(ptr, _size, p, length, rep, false);
                }
            }
        }
        /// <summary>
        /// Replaces each occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        /// <param name="items">The arrays of characters to replace .</param>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="rep">This value replaces each occurrence of any valus in items.</param>
        public int ReplaceAllAny(int startIndex, char rep, char[] items) {
            // The range is checked before items is read, so a bad startIndex throws
            // ArgumentOutOfRangeException even when items is null.
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            if (length == 0 || startIndex == _size) return 0;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // The span is the tail from startIndex. No index adjustment follows because no
                    // position is reported.
                    return Comp.ReplaceAny(ptr + startIndex, _size - startIndex, p, length, rep, false);
                }
            }
        }
        /// <summary>
        /// Replaces each occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        /// <param name="items">The arrays of characters to replace .</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters to examine.</param>
        /// <param name="rep">This value replaces each occurrence of any valus in items.</param>
        public int ReplaceAllAny(int startIndex, int count, char rep, char[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // An empty set or an empty window returns 0 before either array is pinned.
            if (length == 0 || count == 0) return 0;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // Only the count characters starting at startIndex are candidates; text on
                    // either side of the window keeps its characters.
                    return Comp.ReplaceAny(ptr + startIndex, count, p, length, rep, false);
                }
            }
        }
        /// <summary>
        /// Replaces each occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="pf">Pointer to the first array to replace.</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="rep">This value replaces each occurrence of any valus in items.</param>
        public int ReplaceAllAny(char rep, char* pf, int lf) {
            // A non-positive lf returns 0, so a negative length is treated like an empty set.
            if (lf < 1 || _size == 0) return 0;
            fixed (char* ptr = _items) {
                // pf is read unpinned for lf characters, so it must already point at fixed or
                // unmanaged memory.
                return Comp.ReplaceAny(ptr, _size, pf, lf, rep, false);
            }
        }
        /// <summary>
        /// Replaces each occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="pf">Pointer to the first array to replace.</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="rep">This value replaces each occurrence of any valus in items.</param>
        public int ReplaceAllAny(int startIndex, char rep, char* pf, int lf) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // The lf test follows the range check, so startIndex is validated even for an empty
            // set.
            if (lf < 1 || startIndex == _size) return 0;
            fixed (char* ptr = _items) {
                // Replacement covers the tail of _size - startIndex characters; earlier text is
                // left untouched.
                return Comp.ReplaceAny(ptr + startIndex, _size - startIndex, pf, lf, rep, false);
            }
        }
        /// <summary>
        /// Replaces each occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        /// <param name="pf">Pointer to the first array to replace .</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters to examine.</param>
        /// <param name="rep">This value replaces each occurrence of any valus in items.</param>
        public int ReplaceAllAny(int startIndex, int count, char rep, char* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty window or a non-positive lf returns 0 without pinning _items.
            if (lf < 1 || count == 0) return 0;
            fixed (char* ptr = _items) {
                // Rewrites set members only inside [startIndex, startIndex + count), with no
                // adjustment of Comp's result.
                return Comp.ReplaceAny(ptr + startIndex, count, pf, lf, rep, false);
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the specified character from the SB object with the specified replacement.
        /// </summary>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces the found occurrence of the 'item'.</param>
        public int ReplaceLastOf(char item, char rep) {
            // An empty buffer yields _NPOS here, whereas the ReplaceAll family answers 0 in the
            // same case.
            if (_size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The scan finds the final match in the span; with text "a-b-c" and item '-' it
                // yields 3.
                var pos = Comp.LastIndexOf(ptr, _size, item);
                // The write goes through the pinned pointer, so it lands directly in _items and
                // only that one character changes.
                if (pos != _NPOS) ptr[pos] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the specified character from the SB object with the specified replacement.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces the found occurrence of the 'item'.</param>
        public int ReplaceLastOf(char item, char rep, int startIndex) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                // The last match is sought only in the tail, so a match before startIndex is never
                // reached.
                var pos = Comp.LastIndexOf(ptr + startIndex, _size - startIndex, item);
                // ptr is the unshifted base, so pos is shifted by startIndex in the same
                // expression that indexes it. For startIndex 4 and a relative hit at 1, ptr[5] is
                // set and 5 is returned.
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the specified character from the SB object with the specified replacement.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces the found occurrence of the 'item'.</param>
        public int ReplaceLastOf(char item, char rep, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A zero count returns _NPOS without a scan, even when startIndex equals _size.
            if (count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The last match inside [startIndex, startIndex + count) is chosen, even if a
                // later match lies beyond the window.
                var pos = Comp.LastIndexOf(ptr + startIndex, count, item);
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        /// <param name="items">The arrays of characters to replace .</param>
        /// <param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceLastOfAny(char rep, char[] items) {
            var length = items.Length;
            // A null items throws on the Length read; an empty set or an empty buffer returns
            // _NPOS.
            if (length == 0 || _size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // Finds the highest index holding any character from items: text "x,y;z" with
                    // items {',', ';'} gives 3.
                    var pos = Comp.LastIndexOfAny(ptr, _size, p, length, false);
                    // Only the found position is overwritten; earlier set members keep their
                    // characters.
                    if (pos != _NPOS) ptr[pos] = rep;
                    return pos;
                }
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the occurrence of any of the specified array elements against the desired parameters with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="items">The arrays of characters to replace .</param>
        /// <param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceLastOfAny(int startIndex, char rep, char[] items) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // With startIndex equal to _size the tail is empty, so _NPOS is returned without
            // pinning.
            if (length == 0 || startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // The backward scan covers only the tail, so a set member before startIndex is
                    // never the answer.
                    var pos = Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, p, length, false);
                    // Shifting pos by startIndex before indexing the base pointer makes the write
                    // and the returned index agree.
                    if (pos != _NPOS) ptr[pos += startIndex] = rep;
                    return pos;
                }
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the occurrence of any of the specified array elements against the desired parameters with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        /// <param name="items">The arrays of characters to replace .</param>
        public int ReplaceLastOfAny(int startIndex, int count, char rep, char[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // An empty set or a zero count returns _NPOS; a null items has already thrown on
            // Length.
            if (length == 0 || count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // The last set member within the count-character window is chosen, regardless
                    // of matches after startIndex + count.
                    var pos = Comp.LastIndexOfAny(ptr + startIndex, count, p, length, false);
                    if (pos != _NPOS) ptr[pos += startIndex] = rep;
                    return pos;
                }
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="pf">Pointer to the first array to replace.</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceLastOfAny(char rep, char* pf, int lf) {
            // lf below 1 returns _NPOS rather than throwing.
            if (lf < 1 || _size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The whole buffer is scanned backward against the lf characters at pf, which stay
                // unpinned.
                var pos = Comp.LastIndexOfAny(ptr, _size, pf, lf, false);
                if (pos != _NPOS) ptr[pos] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the occurrence of any of the specified array elements against the desired parameters with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="pf">Pointer to the first array to replace.</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceLastOfAny(int startIndex, char rep, char* pf, int lf) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // The lf check comes after the range check, so an invalid startIndex throws even for
            // an empty set.
            if (lf < 1 || startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                // The span passed is the tail of _size - startIndex characters.
                var pos = Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the occurrence of any of the specified array elements against the desired parameters with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        /// <param name="pf">Pointer to the first array to replace .</param>
        /// <param name="lf">Length of the array to replace.</param>
        public int ReplaceLastOfAny(int startIndex, int count, char rep, char* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The result is relative to ptr + startIndex and is shifted before the write.
                // startIndex 6 with a relative hit at 2 overwrites and returns index 8.
                var pos = Comp.LastIndexOfAny(ptr + startIndex, count, pf, lf, false);
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the specified character from the SB object with the specified replacement.
        /// </summary>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces the found occurrence of the 'item'.</param>
        public int ReplaceOf(char item, char rep) {
            // With no text there is nothing to replace, so _NPOS is returned.
            if (_size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The forward scan stops at the first match; with text "a-b-c" and item '-' it
                // yields 1, and the '-' at 3 is left alone.
                var pos = Comp.IndexOf(ptr, _size, item);
                // The position is already a buffer index because the scan started at the pinned
                // base.
                if (pos != _NPOS) ptr[pos] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the specified character from the SB object with the specified replacement.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces the found occurrence of the 'item'.</param>
        public int ReplaceOf(char item, char rep, int startIndex) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A start equal to _size names an empty tail, so _NPOS is returned.
            if (startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                // The search begins at startIndex, so earlier occurrences are skipped even if they
                // come first in the buffer.
                var pos = Comp.IndexOf(ptr + startIndex, _size - startIndex, item);
                // pos is converted to a buffer index in the same step that writes rep. With
                // startIndex 3 and a relative hit at 0, index 3 is changed and 3 is returned.
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the specified character from the SB object with the specified replacement.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces the found occurrence of the 'item'.</param>
        public int ReplaceOf(char item, char rep, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty window returns _NPOS before pinning.
            if (count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // Only matches inside [startIndex, startIndex + count) count; the first one in
                // that window is the one replaced.
                var pos = Comp.IndexOf(ptr + startIndex, count, item);
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        /// <param name="items">The arrays of characters to replace .</param>
        /// <param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceOfAny(char rep, char[] items) {
            var length = items.Length;
            // An empty set or empty buffer returns _NPOS; a null set throws on the Length read.
            if (length == 0 || _size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // Finds the lowest index holding any set member: text "key=val;x" with items
                    // {'=', ';'} gives 3.
                    var pos = Comp.IndexOfAny(ptr, _size, p, length, false);
                    if (pos != _NPOS) ptr[pos] = rep;
                    return pos;
                }
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="items">The arrays of characters to replace .</param>
        /// <param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceOfAny(int startIndex, char rep, char[] items) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // startIndex equal to _size leaves nothing to scan, so _NPOS is returned without
            // pinning.
            if (length == 0 || startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // The scan covers the tail only, so a set member before startIndex is never
                    // chosen.
                    var pos = Comp.IndexOfAny(ptr + startIndex, _size - startIndex, p, length, false);
                    if (pos != _NPOS) ptr[pos += startIndex] = rep;
                    return pos;
                }
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        /// <param name="items">The arrays of characters to replace .</param>
        public int ReplaceOfAny(int startIndex, int count, char rep, char[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // An empty set or zero count yields _NPOS before either array is pinned.
            if (length == 0 || count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // The first set member inside the count-character window wins, and its
                    // relative offset is shifted by startIndex before the write.
                    var pos = Comp.IndexOfAny(ptr + startIndex, count, p, length, false);
                    if (pos != _NPOS) ptr[pos += startIndex] = rep;
                    return pos;
                }
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="pf">Pointer to the first array to replace.</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceOfAny(char rep, char* pf, int lf) {
            // A non-positive lf returns _NPOS without examining the buffer.
            if (lf < 1 || _size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // pf is read for lf characters without being pinned here.
                var pos = Comp.IndexOfAny(ptr, _size, pf, lf, false);
                if (pos != _NPOS) ptr[pos] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="pf">Pointer to the first array to replace.</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceOfAny(int startIndex, char rep, char* pf, int lf) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty set returns _NPOS only after startIndex has passed validation.
            if (lf < 1 || startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                var pos = Comp.IndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);
                // Converting pos before indexing ptr keeps the write and the returned index
                // pointing at the same character.
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the occurrence of any of the specified array elements versus the desired parameters with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        /// <param name="pf">Pointer to the first array to replace .</param>
        /// <param name="lf">Length of the array to replace.</param>
        public int ReplaceOfAny(int startIndex, int count, char rep, char* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty window or a non-positive lf returns _NPOS.
            if (lf < 1 || count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The first set member in [startIndex, startIndex + count) is found; with
                // startIndex 2 and a relative hit at 1, index 3 is overwritten and returned.
                var pos = Comp.IndexOfAny(ptr + startIndex, count, pf, lf, false);
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Determines whether the end of the SB object matches the specified chars.
        /// </summary>
        ///<param name="array2">Array to find.</param>
        public bool EndsWith(char[] array2) {
            // array2.Length is read first, so a null array throws before any size test.
            var lar2 = array2.Length;
            // An empty suffix matches any buffer, including an empty one.
            if (lar2 == 0) return true;
            // A suffix longer than the text cannot match, and returning here keeps _size - lar2
            // from going negative.
            if (lar2 > _size) return false;
            fixed (char* ptr2 = _items) {
                fixed (char* p2 = array2) {
                    // Compares the final lar2 characters: with _size 8 and lar2 3, positions 5, 6
                    // and 7 are checked against array2.
                    return Comp.Equal(ptr2 + (_size - lar2), p2, lar2);
                }
            }
        }
        /// <summary>
        /// Determines whether the end of the SB object matches the specified chars.
        /// </summary>
        ///<param name="count">Length of string to find.</param>
        ///<param name="p2">Pointer to beginning of string to find.</param>
        public bool EndsWith(char* p2, int count) {
            // A negative count throws here, unlike the pointer overloads above that return quietly
            // when lf is below 1; a count of 0 is a match.
            if (count < 1) {
                if(count == 0) return true;
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            // A count above _size cannot match and would put the comparison start before the
            // buffer.
            if (count > _size) return false;
            fixed (char* ptr = _items) {
                // p2 is read for count characters without pinning, starting at buffer index _size
                // - count.
                return Comp.Equal(ptr + (_size - count), p2, count);
            }
        }
        /// <summary>
        /// Determines whether the beginning of the SB object matches the specified chars.
        /// </summary>
        ///<param name="array2">Array to find.</param>
        public bool StartsWith(char[] array2) {
            // The answer comes from the Equals overload taking the same array, and what it
            // compares is defined there.
            return Equals(array2);
        }
        /// <summary>
        /// Determines whether the beginning of the SB object matches the specified chars.
        /// </summary>
        ///<param name="count">Length of string to find.</param>
        ///<param name="p2">Pointer to beginning of string to find.</param>
        public bool StartsWith(char* p2, int count) {
            // Delegates to the pointer-and-length Equals overload with the same arguments.
            return Equals(p2, count);
        }

		/// <summary>
		///   Removes from <see cref="SB"/>, in a single pass, the content of the lines that
		///   is empty or consists only of white spaces, with or without trimming the content
		///   of the lines.</summary>
		/// <param name="trimLeft">
		///   <c>true</c> to remove the white spaces at the beginning of all lines that are not empty,
		///   otherwise, <c>false</c>.</param>
		/// <param name="trimRight">
		///   <c>true</c> to remove the white spaces at the end of all lines that are not empty,
		///   otherwise, <c>false</c>.</param>
		/// <param name="noBlankLines">
		///   <c>true</c> rather than blank lines, remove them, otherwise, <c>false</c>.</param>
		public unsafe void ReFormat(bool trimLeft, bool trimRight, bool noBlankLines) {
			// Empty content returns early; every later step assumes at least one character.
			if (0 == _size)
				return;
			bool trim;
			bool notEnd;

			// When blank lines are dropped and right trimming is asked for, lines are read with
			// FowardCrLf and right trimming is switched off, so only left trimming runs in the
			// loop.
			if (noBlankLines && trimRight != false) {
				notEnd = true;
				trimRight = false;
				trim = trimLeft;
			} else {
				// Otherwise lines are read with FowardParagraph(false), and trimming runs if
				// either side was requested.
				notEnd = false;
				trim = trimLeft || trimRight;
			}

			// The original length is kept in size because _size is cleared below.
			int size = _size;
			Heap hp = null;
			char* copy;

			fixed (char* pItems = _items) {
				// The scratch copy goes on the stack when the address of the local size lies above
				// General.MinimumStack and the text is under 8192 characters; otherwise it comes
				// from Heap.
				if (&size > General.MinimumStack && size < 8192) {
					char* c = stackalloc char[size];
					copy = c;
				} else {
					// The Heap size is given in bytes, hence size << 1 for two-byte characters.
					hp = new Heap(size << 1, false);
					copy = (char*)hp.Pointer;
				}
				// Lines are read from this copy because the rebuild writes into _items from index
				// 0 and would overwrite text not yet read.
				General.Copy(pItems, copy, size);
			}

			// Clearing _size keeps the array but makes every later AppendLine write from the
			// beginning.
			_size = 0;
			// Initial capacity of the line list: one entry per 16 characters plus 4, and at least
			// 4. Example: 100 characters give (100 >> 4) + 4 = 10.
			PChars aPChar = new PChars(size < 16 ? 4 : (size >> 4) + 4);
			PChar pc = new PChar(copy, size);
			// From here size is reused as the running length of the rebuilt text.
			size = 0;
			PChar p;
			int i;

			// Each pass takes the next line from pc as a view into the copy; no text is moved
			// while the lines are collected.
			for (; ; ) {
				if (notEnd) {
					// FowardCrLf is given the blank-line flag so the reader itself knows whether
					// blank lines are wanted.
					p = pc.FowardCrLf(noBlankLines);
				} else {
					p = pc.FowardParagraph(false);
				}

				// An empty line ends the loop when blank lines are dropped or when pc has no
				// pointer left; otherwise it is kept and later written as a bare terminator.
				if (p.Length == 0) {
					if (noBlankLines || pc.Pointer == null)
						break;
				} else if (trim) {
					// Trimming only narrows the view; a line that trims to nothing is skipped when
					// blank lines are dropped.
					p = p.Trim(trimLeft, trimRight);
					if (noBlankLines && p.Length == 0)
						continue;
				}

				// The view is stored and its length plus the terminator length is added to the
				// total. Example: a 5-character line in Windows style adds 7.
				aPChar.Append(p);
				size += p.Length + (Unix ? 1 : 2);
			}

			// A zero total means no line was kept, and _size stays 0.
			if (0 != size) {
				// Capacity is set to the computed total before anything is appended.
				Capacity = size;
				// size now holds the number of stored lines; a non-zero total guarantees at least
				// one, so the do-while body always has an entry to read.
				size = aPChar.Length;
				i = 0;
				// The list's backing array is pinned so its PChar entries can be read by pointer.
				fixed (PChar* a = aPChar.Array) {
					do {
						p = a[i];
						// A blank line becomes a bare terminator; continue inside a do-while still
						// runs the increment in the loop condition.
						if (p.Length == 0) {
							AppendLine();
							continue;
						}
						// A non-blank line goes through the pointer AppendLine, which writes the
						// text and its terminator together.
						AppendLine(p.Pointer, p.Length);
					} while (++i != size);
				}
			}

			// The heap copy is released only after the rebuild, because every stored view points
			// into it; a stack copy needs no release.
			if (hp != null)
				hp.Dispose();
		}

		/// <summary>
		///   Reformats the content of <see cref="SB"/>, line by line, in a single pass,
		///   with the following operations:
		///   <list type="bullet">
		///   <item>
		///   <term>Truncates lines that are longer than <paramref name="normLength"/>.</term></item>
		///   <item>
		///   <term>Fills with a <paramref name="normFill"/> character all lines present in
		///   <see cref="SB"/> that have fewer characters than <paramref name="normLength"/>;
		///   this character fill can also be done on the left of the lines that are not empty,
		///   according to the sign of <paramref name="normLength"/>.</term></item></list>
		///   <para>
		///   Removal of <c>null</c> or <see cref="Char.MinValue"/> character from the content of <see cref="SB"/>,
		///   if any, is a consequence of internal operations.</para></summary>
		/// <param name="indent">
		///   The number of empty characters that must be present at the beginning of each line
		///   of the <see cref="SB"/> content, if any. <para>
		///   It can be <c>0</c>, to avoid this indentation.</para></param>
		/// <param name="pIndent">
		///   The address of a string whose content must be added to <see cref="SB"/>, containing
		///   <paramref name="indent"/> number of characters, to be used as the indentation to add at
		///   the start of each line of the <see cref="SB"/> content; it can be <see cref="IntPtr.Zero"/>,
		///   to add empty characters as indentation. It cannot be greater than <see cref="General.MaximumStack"/>.</param>
		/// <param name="normLength">
		///   Maximum length of the lines to have in <see cref="SB"/>, if different from <c>0</c>.
		///   <list type="bullet">
		///   <item>
		///   <term>If a line is longer than this number, it is truncated.</term></item>
		///   <item>
		///   <term>If a line is shorter than this number, the difference will be filled with
		///   characters defined by the <paramref name="normFill"/> parameter.</term></item></list>
		///   <para>
		///   It can be <c>0</c>, to not control line length.</para>
		///   <para>
		///   If the number is negative, the characters will be added to the
		///   left of the beginning of each <see cref="SB"/> line that is not empty.</para></param>
		/// <param name="normFill">
		///   If <paramref name="normLength"/> is different from <c>0</c>, the number of characters needed
		///   to fill the line up to <c>normLength</c> will be inserted at the end of the line or at the
		///   beginning, according to the sign of it.</param>
		/// <param name="fillBlank">
		///   <c>true</c> to add the indentation and the <paramref name="normFill"/> characters
		///   also to the blank lines; otherwise, <c>false</c>.</param>
		/// <param name="trimLeft">
		///   <c>true</c> to remove all whitespace characters from
		///   the beginning of all lines that are not blank. <para>
		///   If <paramref name="rMode"/> != <see cref="RemoveQuotesMode.NoRemove"/>, they are removed after
		///   this operation.</para></param>
		/// <param name="trimRight">
		///   <c>true</c> to remove all whitespace characters from
		///   the end of all lines that are not blank. <para>
		///   If <paramref name="rMode"/> != <see cref="RemoveQuotesMode.NoRemove"/>, they are removed after
		///   this operation.</para></param>
		/// <param name="noBlankLines">
		///   <c>true</c> rather than blank lines, remove them, otherwise, <c>false</c>.</param>
		/// <param name="rMode">
		///   It indicates whether all quotes that are at the beginning, at the end, at the beginning
		///   and end of the lines that are not blank, should be removed.</param>
		/// <param name="sBlToSp">
		///   <c>true</c> to replace all the XML special blank characters, present in the
		///   content of <see cref="SB"/>, with a white space, otherwise, <c>false</c>.</param>
		/// <param name="tabToSp">
		///   <c>true</c> to replace all the tabs (<c>0x09 U+0009</c>) present in the
		///   <see cref="SB"/> content, with a <c>space</c> character;
		///   otherwise, <c>false</c>.</param>
		public unsafe void ReFormat(int indent, char* pIndent, int normLength,
			char normFill, bool fillBlank, bool trimLeft, bool trimRight, bool noBlankLines, RemoveQuotesMode rMode, bool sBlToSp, bool tabToSp) {
			if (0 == _size)
				return;

			// Indentation is validated only when requested; a negative width throws.
			if (indent != 0) {
				if (indent < 0)
					throw new ArgumentOutOfRangeException("indent", indent, Errors.NEGATIVE);
				// When pIndent is null or above General.MaximumStack, the indentation is staged in
				// a stack buffer: indent spaces for null, otherwise a copy of the given
				// characters. Stack memory lasts until the method returns, so pIndent stays usable
				// for the appends at the end.
				if (pIndent == null || pIndent > General.MaximumStack) {
					char* puChar = stackalloc char[indent];
					if (pIndent == null)
						General.Fill(puChar, indent, ' ');
					else
						General.Copy(pIndent, puChar, indent);
					pIndent = puChar;
				}
			}

			bool seq;
			// A negative normLength selects fill on the left and is made positive. Example: -10
			// gives normLength 10 with seq true.
			if (normLength < 0) {
				normLength = -normLength;
				seq = true;
			} else {
				seq = false;
			}
			// Blank-line filling is switched off when there is neither indentation nor a target
			// length, since it would add nothing.
			if (fillBlank && normLength == 0 && indent == 0)
				fillBlank = false;
			// A PChar pass per line is needed if either side is trimmed or quotes are removed.
			bool trimTf = trimLeft || trimRight || rMode != RemoveQuotesMode.NoRemove;

			int size = _size;
			Heap hp = null;
			char* copy;

			fixed (char* pItems = _items) {
				// Same stack-or-heap choice for the scratch copy as in the three-flag ReFormat,
				// for the same reason: _items is rewritten from index 0.
				if (&size > General.MinimumStack && size < 8192) {
					char* c = stackalloc char[size];
					copy = c;
				} else {
					hp = new Heap(size << 1, false);
					copy = (char*)hp.Pointer;
				}
				General.Copy(pItems, copy, size);
			}

			_size = 0;
			// Fixed per-line budget: terminator plus indentation plus target length. Example:
			// Windows style, indent 4 and normLength 20 give 26.
			int L = (Unix ? 1 : 2) + indent + normLength;
			PChars aPChar = new PChars(size < 16 ? 4 : (size >> 4) + 4);
			PChar pc = new PChar(copy, size);
			size = 0;
			PChar p;
			int i;

			for (; ; ) {
				// This overload always reads lines with FowardCrLf.
				p = pc.FowardCrLf(noBlankLines);
				if (p.Length == 0) {
					// Same end rule as the three-flag overload: an empty line stops the loop when
					// blank lines are dropped or the reader has no pointer left.
					if (noBlankLines || pc.Pointer == null)
						break;
				} else if (trimTf) {
					// Quote removal and trimming are done together by this PChar constructor,
					// which returns the narrowed view.
					p = new PChar(p.Pointer, p.Length, rMode, trimLeft, trimRight);
					if (noBlankLines && p.Length == 0)
						continue;
				}

				if (p.Length != 0) {
					// Truncation comes before the character pass, so only kept characters are
					// rewritten. Example: a 25-character line with normLength 20 keeps its first
					// 20.
					if (p.Length > normLength && normLength != 0)
						p.Length = normLength;
					char c;

					// The do-while is safe to start because this block runs only for non-empty
					// views.
					i = 0;
					do {
						c = p.Pointer[i];

						switch (c) {
							// NUL, vertical tab and form feed always become spaces, whatever the
							// flags.
							case '\0':
							case '\x000B':
							case '\x000C':
								p.Pointer[i] = ' ';
								break;

							// Tabs become spaces only when tabToSp is set.
							case '\t':
								if (tabToSp)
									p.Pointer[i] = ' ';
								break;

							// These blank characters and U+FEFF become spaces only when sBlToSp is
							// set; all rewrites go to the scratch copy, not to _items.
							case '\x0085':
							case '\x00A0':
							case '\x1680':
							case '\x2000':
							case '\x2001':
							case '\x2002':
							case '\x2003':
							case '\x2004':
							case '\x2005':
							case '\x2006':
							case '\x2007':
							case '\x2008':
							case '\x2009':
							case '\x200A':
							case '\x200B':
							case '\x2028':
							case '\x2029':
							case '\x202F':
							case '\x3000':
							case '\xFEFF':
								if (sBlToSp)
									p.Pointer[i] = ' ';
								break;
						}
					} while (++i != p.Length);
				}

				// Every kept line costs L; the text length is added only when normLength is 0,
				// because otherwise the text never exceeds normLength, which L already counts.
				aPChar.Append(p);
				size += L;
				if (normLength == 0)
					size += p.Length;
			}

			// As before, a zero total leaves the buffer empty.
			if (0 != size) {
				Capacity = size;
				size = aPChar.Length;
				i = 0;
				fixed (PChar* a = aPChar.Array) {
					do {
						p = a[i];
						// A blank line gets the indentation and a full row of normFill only when
						// fillBlank is set, then a terminator.
						if (p.Length == 0) {
							if (fillBlank) {
								if (indent != 0)
									Append(pIndent, indent);
								if (normLength != 0)
									Append(normFill, normLength);
							}
							AppendLine();
							continue;
						}
						// Every non-blank line starts with the indentation when one was requested.
						if (indent != 0) {
							Append(pIndent, indent);
						}
						// Shorter lines are padded to normLength: seq puts the fill before the
						// text, otherwise after it. Example: normLength 8, text "abc" and fill '.'
						// give "abc....." or, with seq, ".....abc".
						if (normLength != 0 && p.Length != normLength) {
							if (seq) {
								Append(normFill, normLength - p.Length);
								Append(p.Pointer, p.Length);
							} else {
								Append(p.Pointer, p.Length);
								Append(normFill, normLength - p.Length);
							}
							AppendLine();
							continue;
						}
						// Lines already exactly normLength long, or written with no target length,
						// go out with their terminator in one call.
						AppendLine(p.Pointer, p.Length);
					} while (++i != size);
				}
			}

			// The heap copy outlives the rebuild for the same reason as in the three-flag
			// overload.
			if (hp != null)
				hp.Dispose();
		}

		/// <summary>
		///   Reformats the content of <see cref="SB"/>, line by line, in a single pass,
		///   with the following operations:
		///   <list type="bullet">
		///   <item>
		///   <term>Truncates lines that are longer than <paramref name="normLength"/>.</term></item>
		///   <item>
		///   <term>Fills with a <paramref name="normFill"/> character all lines present in
		///   <see cref="SB"/> that have fewer characters than <paramref name="normLength"/>;
		///   this character fill can also be done on the left of the lines that are not empty,
		///   according to the sign of <paramref name="normLength"/>.</term></item></list>
		///   <para>
		///   Removal of <c>null</c> or <see cref="Char.MinValue"/> character from the content of <see cref="SB"/>,
		///   if any, is a consequence of internal operations.</para></summary>
		/// <param name="indent">
		///   The number of empty characters that must be present at the beginning of each line
		///   of the <see cref="SB"/> content, if any. <para>
		///   It can be <c>0</c>, to avoid this indentation.</para></param>
		/// <param name="pIndent">
		///   The address of a string whose content must be added to <see cref="SB"/>, containing
		///   <paramref name="indent"/> number of characters, to be used as the indentation to add at
		///   the start of each line of the <see cref="SB"/> content; it can be <see cref="IntPtr.Zero"/>,
		///   to add empty characters as indentation. It cannot be greater than <see cref="General.MaximumStack"/>.</param>
		/// <param name="normLength">
		///   Maximum length of the lines to have in <see cref="SB"/>, if different from <c>0</c>.
		///   <list type="bullet">
		///   <item>
		///   <term>If a line is longer than this number, it is truncated.</term></item>
		///   <item>
		///   <term>If a line is shorter than this number, the difference will be filled with
		///   characters defined by the <paramref name="normFill"/> parameter.</term></item></list>
		///   <para>
		///   It can be <c>0</c>, to not control line length.</para>
		///   <para>
		///   If the number is negative, the characters will be added to the
		///   left of the beginning of each <see cref="SB"/> line that is not empty.</para></param>
		/// <param name="normFill">
		///   If <paramref name="normLength"/> is different from <c>0</c>, the number of characters needed
		///   to fill the line up to <c>normLength</c> will be inserted at the end of the line or at the
		///   beginning, according to the sign of it.</param>
		/// <param name="fillBlank">
		///   <c>true</c> to add the indentation and the <paramref name="normFill"/> characters
		///   also to the blank lines; otherwise, <c>false</c>.</param>
		/// <param name="trimLeft">
		///   <c>true</c> to remove all whitespace characters from
		///   the beginning of all lines that are not blank. <para>
		///   If <paramref name="rMode"/> != <see cref="RemoveQuotesMode.NoRemove"/>, they are removed after
		///   this operation.</para></param>
		/// <param name="trimRight">
		///   <c>true</c> to remove all whitespace characters from
		///   the end of all lines that are not blank. <para>
		///   If <paramref name="rMode"/> != <see cref="RemoveQuotesMode.NoRemove"/>, they are removed after
		///   this operation.</para></param>
		/// <param name="noBlankLines">
		///   <c>true</c> rather than blank lines, remove them, otherwise, <c>false</c>.</param>
		/// <param name="rMode">
		///   It indicates whether all quotes that are at the beginning, at the end, at the beginning
		///   and end of the lines that are not blank, should be removed.</param>
		/// <param name="sBlToSp">
		///   <c>true</c> to replace all the XML special blank characters, present in the
		///   content of <see cref="SB"/>, with a white space, otherwise, <c>false</c>.</param>
		/// <param name="tabToSp">
		///   <c>true</c> to replace all the tabs (<c>0x09 U+0009</c>) present in the
		///   <see cref="SB"/> content, with a <c>space</c> character;
		///   otherwise, <c>false</c>.</param>
		/// <param name="noDupSp">
		///   <c>true</c> to remove white spaces in duplicate.</param>
		public unsafe void ReFormat(int indent, char* pIndent, int normLength,
			char normFill, bool fillBlank, bool trimLeft, bool trimRight, bool noBlankLines, RemoveQuotesMode rMode,
			bool sBlToSp, bool tabToSp, bool noDupSp) {
			// Same setup as the eleven-argument overload; noDupSp only changes the per-line
			// character pass further down.
			if (0 == _size)
				return;

			if (indent != 0) {
				if (indent < 0)
					throw new ArgumentOutOfRangeException("indent", indent, Errors.NEGATIVE);
				// Indentation is staged on the stack exactly as in the eleven-argument overload.
				if (pIndent == null || pIndent > General.MaximumStack) {
					char* puChar = stackalloc char[indent];
					if (pIndent == null)
						General.Fill(puChar, indent, ' ');
					else
						General.Copy(pIndent, puChar, indent);
					pIndent = puChar;
				}
			}

			bool seq;
			if (normLength < 0) {
				normLength = -normLength;
				seq = true;
			} else {
				seq = false;
			}
			if (fillBlank && normLength == 0 && indent == 0)
				fillBlank = false;
			bool trimTf = trimLeft || trimRight || rMode != RemoveQuotesMode.NoRemove;

			int size = _size;
			Heap hp = null;
			char* copy;

			fixed (char* pItems = _items) {
				// Scratch copy on the stack or from Heap, chosen by the same stack and
				// 8192-character tests.
				if (&size > General.MinimumStack && size < 8192) {
					char* c = stackalloc char[size];
					copy = c;
				} else {
					hp = new Heap(size << 1, false);
					copy = (char*)hp.Pointer;
				}
				General.Copy(pItems, copy, size);
			}

			_size = 0;
			// Per-line budget of terminator, indentation and target length, as in the
			// eleven-argument overload.
			int L = (Unix ? 1 : 2) + indent + normLength;
			PChars aPChar = new PChars(size < 16 ? 4 : (size >> 4) + 4);
			PChar pc = new PChar(copy, size);
			size = 0;
			PChar p;
			int rSize;
			bool noDup;
			int i;

			for (; ; ) {
				p = pc.FowardCrLf(noBlankLines);
				if (p.Length == 0) {
					if (noBlankLines || pc.Pointer == null)
						break;
				} else if (trimTf) {
					p = new PChar(p.Pointer, p.Length, rMode, trimLeft, trimRight);
					if (noBlankLines && p.Length == 0)
						continue;
				}

				// rSize is the write position for compacting the line in place; it never passes
				// the read position i, so nothing is overwritten before it is read.
				rSize = 0;
				if (p.Length != 0) {
					i = 0;
					// noDup is true while the last character written was a blank of any kind.
					noDup = false;
					char c;

					for (; ; ) {
						c = p.Pointer[i];

						switch (c) {
							// Unlike the eleven-argument overload, NUL, vertical tab and form feed
							// are dropped here, and they leave noDup as it was.
							case '\0':
							case '\x000B':
							case '\x000C':
								break;

							// A space is kept unless noDupSp is set and a blank was just written.
							// Example: "a  b" compacts to "a b" with noDupSp.
							case ' ':
								if (!noDupSp || !noDup) {
									p.Pointer[rSize++] = ' ';
									noDup = true;
								}
								break;

							// A tab is converted first when tabToSp is set; converted or not it
							// counts as a blank, so with noDupSp a space right after it is
							// dropped.
							case '\t':
								if (tabToSp)
									c = ' ';
								if (!noDupSp || !noDup) {
									p.Pointer[rSize++] = c;
									noDup = true;
								}
								break;

							// These blanks follow the same rule, with sBlToSp deciding whether
							// they become spaces before being written.
							case '\x0085':
							case '\x00A0':
							case '\x1680':
							case '\x2000':
							case '\x2001':
							case '\x2002':
							case '\x2003':
							case '\x2004':
							case '\x2005':
							case '\x2006':
							case '\x2007':
							case '\x2008':
							case '\x2009':
							case '\x200A':
							case '\x200B':
							case '\x2028':
							case '\x2029':
							case '\x202F':
							case '\x3000':
							case '\xFEFF':
								if (sBlToSp)
									c = ' ';
								if (!noDupSp || !noDup) {
									p.Pointer[rSize++] = c;
									noDup = true;
								}
								break;

							// Any other character ends a run of blanks and is always kept.
							default:
								if (noDup)
									noDup = false;
								p.Pointer[rSize++] = c;
								break;
						}

						// The loop stops after the last character; the block is entered only for
						// non-empty views.
						if (++i == p.Length)
							break;
					}

					// A line that compacts to nothing is skipped when blank lines are dropped.
					if (rSize == 0) {
						if (noBlankLines)
							continue;
					} else {
						// Truncation is applied after compaction, so normLength counts compacted
						// characters. Example: "a    b" with noDupSp and normLength 2 becomes "a
						// ".
						if (rSize > normLength && normLength != 0)
							rSize = normLength;
						p.Length = rSize;
					}
				}

				aPChar.Append(p);
				// Budget as in the eleven-argument overload, using the compacted length rSize when
				// there is no target length.
				size += L;
				if (normLength == 0)
					size += rSize;
			}

			if (0 != size) {
				Capacity = size;
				size = aPChar.Length;
				i = 0;
				fixed (PChar* a = aPChar.Array) {
					do {
						p = a[i];
						// The rebuild is the same as in the eleven-argument overload: fill for
						// blank lines, indentation, then padding on the side chosen by seq.
						if (p.Length == 0) {
							if (fillBlank) {
								if (indent != 0)
									Append(pIndent, indent);
								if (normLength != 0)
									Append(normFill, normLength);
							}
							AppendLine();
							continue;
						}
						if (indent != 0) {
							Append(pIndent, indent);
						}
						if (normLength != 0 && p.Length != normLength) {
							if (seq) {
								Append(normFill, normLength - p.Length);
								Append(p.Pointer, p.Length);
							} else {
								Append(p.Pointer, p.Length);
								Append(normFill, normLength - p.Length);
							}
							AppendLine();
							continue;
						}
						AppendLine(p.Pointer, p.Length);
					} while (++i != size);
				}
			}

			// The heap copy is released only after every stored view has been appended.
			if (hp != null)
				hp.Dispose();
		}
	}
}
