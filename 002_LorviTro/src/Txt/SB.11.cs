using LorviTro.Lit;
using CU = LorviTro.Uti.Calc;
using LorviTro.Uti;
using LorviTro.Mem;
namespace LorviTro.Txt {
	/// <summary>
	/// String and Array Builder.
	/// </summary>
	public sealed partial class SB {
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
				if (_size<= index) throw new System.ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
				fixed(char * arr=_items){ return arr[index]; }
			}
			set {
				if (index< _size) {
					unsafe { fixed (char * arr=_items) arr[index] = value;  }
					return;
				}
				throw new System.ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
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
			// A count of 1 is handled by the indexer, which checks only the upper bound. A '\0'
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
	}
}
