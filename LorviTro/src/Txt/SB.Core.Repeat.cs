/*
 * Keeps characters in a private mutable string buffer, where the first _size characters are the
 * content and _cap is the room available, and edits it through pinned pointers. Growth goes
 * through EnsureAppend or Reserve, which ask newMinCap for a target size. Then either setCapacity
 * copies the content into a new buffer, or, for inserts into a full buffer, newArraySum allocates
 * one and the content is copied around the gap in one pass. Inserts and replacements are built
 * from Reserve followed by Set, removals from RemoveAt, RemoveRange and General.Cut, and appends
 * from EnsureAppend followed by a write at _size. The String getter hands out the buffer itself
 * after stamping the current length into it, while the String setter and the asRef constructors
 * adopt a caller's string as the buffer.
 */
using System;
using LorviTro.Mem;
using LorviTro.Uti;

namespace LorviTro.Txt {
		public sealed unsafe partial class SB {

		/// <summary>
		/// Returns the buffer as it stands, without the length and terminator that the String
		/// getter writes, so the string's own Length need not match the content.
		/// </summary>
		public string StringUnsafe => strings;

		public string String {
			get {
				// An empty builder, whether or not it has a buffer, yields Lit.Others.Empty
				// instead of the buffer.
				if (_size != 0) {
					// Writes _size into the int just before the first character, which the CLR
					// reads as the string's Length, and puts '\0' at index _size. The result is
					// the live buffer, not a copy, so later appends, sets or sorts change a string
					// already returned.
					fixed (char* p = strings) {
						*((int*)p - 1) = _size;						
						*(p + _size)   = '\0';
						
					}
					
					return strings;
				}
				return Lit.Others.Empty;
			}
			// The value is adopted by reference, not copied. Mutables.Capacity decides how much
			// room it offers, and a result of 0 or a null value leaves the builder empty with no
			// buffer.
			set {
				if (value != null) {
					if ((_cap = Mutables.Capacity(value)) != 0) {
						_size = value.Length;
						strings  = value;
						return;
					}
				}
				else
					_cap = 0;
							
				_size = 0;
				strings  = null;
			}
		}

		/// <summary>
		/// newMinCap uses this as slack: an empty buffer asked for up to 15 characters grows to the
		/// request plus 15.
		/// </summary>
		public const int DefaultCapacity = 15;
		/// <summary>
		/// Extra room that the copying constructors add beyond the copied characters; the char[]
		/// overloads pass it as extraCap.
		/// </summary>
		private const int sumCap         = 4;

		/// <summary>
		/// Count of characters in use; Length and SetLength refuse values above _cap.
		/// </summary>
		private int _size;
		/// <summary>
		/// Room in the buffer; 0 whenever strings is null.
		/// </summary>
		private int _cap;
		
		/// <summary>
		/// Only bit 8 is used here, by AppendExact.
		/// </summary>
		private uint _flags;
	
		private const uint MASKSEXACT = 1u << 8;
		
		/// <summary>
		/// When set, newMinCap grows to just the needed size, rounded to odd, instead of the
		/// proportional policy.
		/// </summary>
		public bool AppendExact {
			get => (_flags & MASKSEXACT) != 0;
			set {
				if (value) _flags |=  MASKSEXACT;
				else       _flags &= ~MASKSEXACT;
			}
		}
		
		/// <summary>
		/// The mutable buffer; null when the builder has no capacity.
		/// </summary>
		private string strings;

		public SB() {}
		
		/// <summary>
		/// Capacity 0 leaves no buffer; otherwise the buffer gets capacity Calc.AddIfEven(cap) and
		/// length 0.
		/// </summary>
		public SB(int cap) {
			if (cap != 0)
				strings = Mutables.Create(0, _cap = Calc.AddIfEven(cap));
		}
		
		public SB(bool appendExact) {
			if (appendExact) _flags = MASKSEXACT;
		}
		
		/// <summary>
		/// Chains to SB(int) first, so the flag is set on an already allocated builder.
		/// </summary>
		public SB(bool appendExact, int cap) : this(cap) {
			if (appendExact) _flags = MASKSEXACT;
		}

		/// <summary>
		/// Exposes count characters without clearing them. With cap 0 the check forces count to 0,
		/// so no buffer is made.
		/// </summary>
		public SB(int cap, int count) {
			
			if (count < 0 || count > cap) {
				throw new ArgumentOutOfRangeException("cap,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (cap != 0) {
				strings = Mutables.Create(0, _cap = Calc.AddIfEven(cap));
				_size = count;
			}
		}
		
		/// <summary>
		/// countCap sets the length to the requested cap, not to the adjusted _cap.
		/// </summary>
		public SB(int cap, bool countCap) {
			if (cap != 0) {
				strings = Mutables.Create(0, _cap = Calc.AddIfEven(cap));
				if (countCap)
					_size = cap;

			} 
		}
		
		/// <summary>
		/// A null string gives length 0, which takes the empty path below.
		/// </summary>
		public SB(string str, bool asRef) : this(str, asRef, str == null ? 0 : str.Length ) {}
		
		/// <summary>
		/// iLength 0 gives an empty builder and adopts str only when asRef is set and str reports
		/// capacity. A negative iLength, or a null str with positive iLength, reaches the throw.
		/// </summary>
		public SB(string str, bool asRef, int iLength) {
			
			if (iLength < 1) {
				if (iLength == 0) {
					if (asRef && str != null) {
						if ((_cap = Mutables.Capacity(str)) != 0) {
							strings = str;
						}
					}
					
					return;
				}
			} 
			else if (str != null) {
				if (asRef) {
					// By reference, str becomes the buffer with its first iLength characters as
					// content, but only if iLength fits the capacity Mutables.Capacity reports;
					// otherwise control falls to the throw.
					_cap = Mutables.Capacity(str);
					
					if (iLength <= _cap) {
						strings = str;
						_size = iLength;
						return;
					}
				}
				else {
					// By copy, the first iLength characters go into a new buffer of capacity
					// Calc.AddIfEven(iLength + 4), the last argument being the spare room beyond
					// them.
					strings = Mutables.Create(str, 0, _size = iLength, (_cap = Calc.AddIfEven(iLength + sumCap)) - iLength);
					return;
				}
			}

			throw new ArgumentOutOfRangeException("iLength", iLength, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		public SB(char[] arr) : this(arr, 0, arr == null ? 0 : arr.Length, sumCap) {}
		
		public SB(char[] arr, int count) : this(arr, 0, count, sumCap) {}
		
		public SB(char[] arr, int arrIndex, int count) : this(arr, arrIndex, count, sumCap) {}
		
		/// <summary>
		/// count 0 is valid only with arrIndex 0 and gives an empty builder with extraCap room, or
		/// no buffer when extraCap is not positive. count above 0 needs the whole range inside arr;
		/// any other input throws.
		/// </summary>
		public SB(char[] arr, int arrIndex, int count, int extraCap) { 

			if (count < 1) {
				if (count == 0 && arrIndex == 0) {
					if (extraCap > 0) {
						strings = Mutables.Create(0, _cap = Calc.AddIfEven(extraCap));
					}
					return;
				}
			} 
			else if (arrIndex > -1 && arrIndex + count <= arr.Length) {
				fixed (char* p = arr) {
					// The capacity covers the copied characters plus extraCap, adjusted by
					// Calc.AddIfEven.
					strings = Mutables.Create(p + arrIndex, _size = count, (_cap = Calc.AddIfEven(extraCap + count)) - count);
				}
				return;
			}
			
			throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		
		/// <summary>
		/// Odd values pass through and even ones gain one, e.g. 10 becomes 11 and 5 stays 5, so
		/// capacities picked by newMinCap, Capacity and Compact are odd.
		/// </summary>
		private int round(int minItems) {
			return (minItems & 1) != 0 ? minItems : minItems + 1;
		}
		
		/// <summary>
		/// Picks the new capacity for room for sum more characters. Growth is proportional to the
		/// current size and tapers as size crosses 480 times 32, 1024, 8192 and 65536 characters.
		/// Each branch yields at least _size + sum.
		/// </summary>
		private int newMinCap(int sum) {
			if (AppendExact)
				return round(_size + sum);
			
			// Single-character growth on a non-empty buffer scales only _size, e.g. _size 100
			// doubles to 200 and rounds to 201; an empty buffer starts at 5.
			if (sum == 1) {
				if (_size == 0)
					return round(5);
				
				if (_size <= 480 * 32)
					return round(_size << 1);
				
				if (_size <= 480 * 1024)
					return round(_size + (_size >> 1));
				
				if (_size <= 480 * 1024 * 8)
					return round(_size + (_size >> 2));
				
				if (_size <= 480 * 1024 * 64)
					return round(_size + (_size >> 3));
								
				return round(_size + (_size >> 4));
			}
			
			// For an empty buffer the request alone sets the size, e.g. sum 4 gives 4 + 15 = 19,
			// and sum 100 doubles to 200, rounded to 201.
			if (_size == 0) {
				
				if (sum <= DefaultCapacity) 
					return round(sum + DefaultCapacity);
				
				if (sum <= 480) 
					return round(sum << 1);
				
				if (sum <= 480 * 32) 
					return round(sum + (sum >> 1));
				
				if (sum <= 480 * 1024) 
					return round(sum + (sum >> 2));
					
				if (sum <= 480 * 1024 * 8) 
					return round(sum + (sum >> 3));
				
				return round(sum + (sum >> 4));
			}
			
			// This branch handles small requests or requests smaller than the content. For
			// example, _size 20 and sum 5 double to 40, then round to 41; _size 10 and sum 12 give
			// 10 + 5 + 12 = 27.
			if (sum <= DefaultCapacity || _size > sum) {
				
				if (_size <= 480 * 32) {
					if (_size > sum)
						return round(_size << 1);
					return round(_size + (_size >> 1) + sum);
				}
				
				if (_size <= 480 * 1024)
					return round(_size + (_size >> 2) + sum);
				
				if (_size <= 480 * 1024 * 8)
					return round(_size + (_size >> 3) + sum);
				
				if (_size <= 480 * 1024 * 64)
					return round(_size + (_size >> 4) + sum);
								
				return round(_size + (_size >> 5) + sum);
			}
			
			// A large request at least as big as the content adds a smaller share of _size, e.g.
			// _size 100 and sum 300 give 100 + 12 + 300 = 412, rounded to 413. Above 480 times
			// 8192 characters the result is exact.
			if (_size <= 480 * 32) 
				return round(_size + (_size >> 3) + sum);
			
			if (_size <= 480 * 1024)
				return round(_size + (_size >> 4) + sum);
			
			if (_size <= 480 * 1024 * 8)
				return round(_size + (_size >> 5) + sum);
			
			return round(_size + sum);
		}
		
		/// <summary>
		/// Sets _cap at once while strings still holds the old buffer, so the caller must copy the
		/// content and assign strings itself.
		/// </summary>
		private string newArraySum(int sumItems) {
			return Mutables.Create(0, _cap = newMinCap(sumItems));
		}
		
		/// <summary>
		/// Expects items to be at least _size; the content is copied to the front of the new
		/// buffer.
		/// </summary>
		private void setCapacity(int items) {
				
			if (_size != 0) {
				fixed (char* p = strings) {
					strings = Mutables.Create(p, _size, items - _size);
				}
			} else {
				strings = Mutables.Create(0, items);
			}

			_cap = items;			
		}

		public int Capacity {
			get { return _cap; }
			// Only grows; smaller values are ignored, and shrinking is left to Compact.
			set { 
				if (value > _cap)
					setCapacity(round(value));	
			}
		}

		public int Length {
			get { return _size; }
			// Characters between the old and new length are not cleared, so growing exposes
			// whatever the buffer held.
			set { 
				if (value > _cap || value < 0) {
					throw new ArgumentOutOfRangeException( "value", value, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
				}
				
				_size = value;
			}
		}
		
		public char this[int index] {
			get { 
				if (_size <= index || index < 0) {
					throw new ArgumentOutOfRangeException( "index", index, Lit.Errors.SUPERIOR_ARRAY );
				}
				
				fixed (char* p = strings) {
					return *(p + index);
				}
			}
			set {
				if (index < _size && index >= 0) {
					fixed (char* p = strings) {
						*(p + index) = value;
					}
					return;
				}

				throw new ArgumentOutOfRangeException( "index", index, Lit.Errors.SUPERIOR_ARRAY );
			}
		}

		public void Append(char item) {
			EnsureAppend();
			// The post-increment is evaluated before the indexer setter runs, so the setter
			// already sees the larger _size and its index < _size check passes for the new slot.
			this[_size++] = item;
		}
		
		public void Append(char item, int count) {
			
			// A '\0' fill goes to AppendBlank, which rejects negative counts the same way.
			if (item == 0) {
				AppendBlank(count);
				return;
			}
			
			if (count == 1) {
				Append(item);
			} else {
				
				if (count < 0) {
					throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
				}

				if (count > 1) {
					EnsureAppend(count);
	
					// Pinning comes after EnsureAppend because growth replaces strings; pinning
					// first would write into the discarded buffer.
					fixed (char* p = strings ) {
						General.Fill( p + _size, count, item );
					}
					_size += count;
				}
			}
		}		

		public unsafe void AppendBlank() {
			EnsureAppend();
			this[_size++] = '\0';	
		}		
			
		/// <summary>
		/// The single-character case writes '\0'; longer runs are cleared with General.Clean. A
		/// count of 0 does nothing.
		/// </summary>
		public unsafe void AppendBlank(int count) {

			if (count == 1) {
				AppendBlank();
			} else {
				if (count < 0) {
					throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
				}

				if (count > 1) {
					EnsureAppend(count);
					
					fixed (char* p = strings ) {
						General.Clean( p + _size, count );
					}
					_size += count;
				}
			}
		}

		/// <summary>
		/// An empty array skips pinning; a null array throws when Length is read.
		/// </summary>
		public unsafe void Append(char[] arr) {
			int arrCount = arr.Length;
			
			if (arrCount != 0 )
				fixed (char* p = arr )
			Append(p, arrCount);
		}
		
		public unsafe void Append(char[] arr, int count) {
			
			if (arr.Length < count) {
				throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
			}
			
			if (count != 0 )
				fixed (char* p = arr )
			Append(p, count);
		}
		
		public unsafe void Append(char[] arr, int arrIndex, int count) {

			if (arrIndex < 0 || arr.Length < arrIndex + count) {
				throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			
			if (count != 0 )
				fixed (char* p = arr )
			Append(p + arrIndex, count);
		}
		
		/// <summary>
		/// Every array append ends here; count 1 reads a single character through Append(char).
		/// </summary>
		public unsafe void Append(char* arr, int count) {

			if (count == 1) {
				Append(*arr);
			} else {

				if (count < 0) {
					throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
				}

				if (count > 1) {
					EnsureAppend(count);
	
					// Pinned only after EnsureAppend, since growth may have replaced the buffer.
					fixed (char* p = strings ) {
						General.Copy( arr, p + _size, count );
					}
					_size += count;
				}
			}
		}

		/// <summary>
		/// Keeps the buffer and capacity; old characters stay until overwritten.
		/// </summary>
		public void Clear() {
			_size = 0;
		}
		
		/// <summary>
		/// Drops the buffer, so the next growth allocates a new one.
		/// </summary>
		public void ClearCompact() {
			_size = _cap = 0;
			strings = null;
		}
		
		public unsafe void Compact() {
			if (_size == 0) {
				ClearCompact();
				return;
			}

			// Reallocation happens only when the spare room reaches TolCompact. The new buffer
			// holds the content plus one slot when _size is even, matching round(_size), e.g.
			// _size 10 gives 11.
			if ((_cap - _size) >= TolCompact) {
				_cap = round(_size);
				
				fixed (char* p = strings) {
					strings = Mutables.Create(p, _size, (_size & 1) == 0 ? 1 : 0);
				}
			}			
		}

		/// <summary>
		/// The destination is not checked and must have room for _size characters.
		/// </summary>
		public unsafe void CopyTo(char* arr) {
			
			if (_size != 0) fixed (char* p = strings ) {
				General.Move(p, arr, _size);
			}
		}
		
		/// <summary>
		/// Copies from startIndex to the end; startIndex equal to _size copies nothing.
		/// </summary>
		public unsafe void CopyTo(char* arr, int startIndex) {

			if (startIndex > _size || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (_size != startIndex) fixed (char* p = strings ) {
				General.Move(p + startIndex, arr, _size - startIndex);
			}
		}
		
		/// <summary>
		/// The range check keeps startIndex + count within _size, so skipping at startIndex ==
		/// _size only skips a count of 0.
		/// </summary>
		public unsafe void CopyTo(char* arr, int startIndex, int count) {

			if (startIndex + count > _size || startIndex < 0 || count < 0) {
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (_size != startIndex) fixed (char* p = strings ) {
				General.Move(p + startIndex, arr, count);
			}
		}
		
		public unsafe void CopyTo(char[] arr) {

			if (_size != 0) {
				if (arr.Length < _size) {
					throw new ArgumentOutOfRangeException("arr", arr.Length, Lit.Errors.ARRAY_SMALL_DEST);
				}
				
				fixed (char* p = strings, d = arr ) {
					General.Copy(p, d, _size);
				}
			}
		}
		
		/// <summary>
		/// The tail from startIndex lands at index 0 of arr, which must hold _size - startIndex
		/// characters.
		/// </summary>
		public unsafe void CopyTo(char[] arr, int startIndex) {

			int count = _size - startIndex;

			if (startIndex > _size || startIndex < 0 || count > arr.Length) {
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (count != 0)
			fixed (char* p = strings, d = arr ) {
				General.Copy( p + startIndex, d, count);
			}
		}
		
		/// <summary>
		/// The copied characters land at index 0 of arr, which must hold count characters.
		/// </summary>
		public unsafe void CopyTo(char[] arr, int startIndex, int count) {

			if (startIndex > _size || startIndex < 0 || count < 0 || count > arr.Length || count > _size - startIndex) {
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			
			if (count != 0)
			fixed (char* p = strings, d = arr) {
				General.Copy( p + startIndex, d, count);
			}
		}
		
		/// <summary>
		/// Grows only when the buffer is full, using the single-character policy of newMinCap.
		/// </summary>
		public void EnsureAppend() {
			if (_size == _cap) {
				setCapacity(newMinCap(1));
			}
		}
		
		/// <summary>
		/// Grows when items more would not fit.
		/// </summary>
		public void EnsureAppend  (int items) {
			
			if ( (items + _size) > _cap ) { 
				setCapacity(newMinCap(items));
			}
		}

		public char[] GetCopy() { 
			return ArrayCopy;
		}
		
		/// <summary>
		/// Copies the first count characters into a new array; a count of 0 gives an empty array.
		/// </summary>
		public unsafe char[] GetCopy(int count) { 
			
			if (_size < count || count < 0) {
				throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			
			char[] arr = new char[count];
			
			if (count != 0 )
			fixed (char* p = strings, d = arr ) {
				General.Copy( p , d, count);
			}
			
			return arr;
		}
		
		
		public unsafe char[] GetCopy(int startIndex, int count) { 
			
			if (_size - startIndex < count || count < 0 || startIndex < 0) {
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			char[] arr = new char[count];

			if (count != 0 )
			fixed (char* p = strings, d = arr ) {
				General.Copy( p + startIndex, d, count);
			}
			
			return arr;

		}
		
		/// <summary>
		/// For example, _size 10, startIndex 3 and count 4 give endIndex 7, which is not the end,
		/// so General.Cut closes the gap and _size becomes 6. A count of 0 does nothing and skips
		/// validation.
		/// </summary>
		public void RemoveRange(int startIndex, int count) {

			if (count == 1) {
				RemoveAt(startIndex);
			} else {

				if (count < 0) {
					throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				}

				if (count > 1) {
					int endIndex = startIndex + count;

					if (startIndex < 0 || endIndex > _size) {
						throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
					}
					
					// Removing a trailing range only shortens the length.
					if (endIndex == _size) {
						_size = startIndex;
					}
					else {
						fixed (char* p = strings ) {
							General.Cut(p, _size, startIndex, count, false);
						}
						_size = _size - count;
					}
				}
			}
		}
		
		/// <summary>
		/// Reserve opens a one-slot gap at index, or appends room when index equals _size, and the
		/// indexer then fills it.
		/// </summary>
		public void Insert(int index, char item) {
			Reserve(index);
			this[index] = item;
		}
		
		/// <summary>
		/// Set turns a '\0' item into SetBlank, so blank inserts share this path.
		/// </summary>
		public void Insert(int startIndex, char item, int count) {
			Reserve(startIndex, count);
			Set(startIndex, item, count);
		}
		
		public unsafe void InsertBlank(int index) {
			Reserve(index);
			this[index] = '\0';
		}
		
		public unsafe void InsertBlank(int startIndex, int count) {
			Reserve(startIndex, count);
			SetBlank(startIndex, count);
		}
		
		public unsafe void Insert(int startIndex, char[] arr) {
			int arrCount = arr.Length;

			if (arrCount != 0) 
				fixed (char* p = arr)
			Insert(startIndex, p, arrCount);
		}
		
		public unsafe void Insert(int startIndex, char[] arr, int count) {
			
			if (arr.Length < count) {
				throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
			}
			
			if (count != 0) 
				fixed (char* p = arr)
			Insert(startIndex, p, count);
		}
		
		public unsafe void Insert(int startIndex, char[] arr, int arrIndex, int count) {
			if (arrIndex < 0 || arr.Length < arrIndex + count) {
				throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			
			if (count != 0) 
				fixed (char* p = arr)
			Insert(startIndex, p + arrIndex, count);
		}
		
		/// <summary>
		/// Every array insert ends here: Reserve shifts the tail right by count, and Set copies the
		/// source into the gap.
		/// </summary>
		public unsafe void Insert(int startIndex, char* arr, int count)
		{
			Reserve(startIndex, count);
			Set(startIndex, arr, count);
		}

		public void RemoveAt(int index)
		{
			if (index >= _size || index < 0) {
				throw new ArgumentOutOfRangeException("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			// _size is lowered first, so _size - index is the number of characters after the
			// removed one. For example, _size 5 and index 1 move 3 characters left by one.
			if ((_size = _size - 1) != index) fixed (char* p = strings ) {
				General.Copy(p + (index + 1), p + index, _size - index);
			}
		}
		
		/// <summary>
		/// Truncates at startIndex; startIndex equal to _size leaves the content unchanged.
		/// </summary>
		public void RemoveRange(int startIndex)
		{
			if (startIndex < 0 || startIndex > _size) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			_size = startIndex;
		}
		
		/// <summary>
		/// Replaces everything from startIndex to the end, so the result ends with r; an empty r
		/// just truncates.
		/// </summary>
		public void ReplaceRange(int startIndex, char[] r) {
			int lr = r.Length;

			if (lr == 0) {
				RemoveRange(startIndex);
				return;
			}

			fixed (char* pr = r )
			ReplaceRange(startIndex, pr, lr);
		}
		
		
		public void ReplaceRange(int startIndex, int count, char[] r) {
			int lr = r.Length;

			if (lr == 0) {
				RemoveRange(startIndex, count);
				return;
			}
			
			fixed (char* pr = r )
			ReplaceRange(startIndex, count, pr, lr);
		}
		
		/// <summary>
		/// Truncates and then appends, e.g. "abcdef" with startIndex 2 and "XY" becomes "abXY".
		/// </summary>
		public void ReplaceRange(int startIndex, char* pr, int lr) {
			
			if (startIndex < 0 || startIndex > _size) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			
			_size = startIndex;
			
			Append(pr, lr);
		}
		
		/// <summary>
		/// Replaces count characters at startIndex with lr new ones. When shrinking, "abcdef" with
		/// startIndex 1, count 3 and "X" becomes "aXcdef" after Set, and RemoveRange(2, 2) leaves
		/// "aXef".
		/// </summary>
		public void ReplaceRange(int startIndex, int count, char* pr, int lr) {

			if (count >= lr)
			{
				Set(startIndex, pr, lr);

				if (count > lr) {
					RemoveRange(startIndex + lr, count - lr);
				}
			} else {

				if (count == 0) {
					Insert(startIndex, pr, lr);
					return;
				}
				
				if (count < 1) {
					throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
				}

				// When growing, the gap opens after the replaced span. "abcdef" with startIndex 1,
				// count 2 and "WXYZ" reserves 2 slots at index 3, then Set writes from index 1,
				// giving "aWXYZdef".
				Reserve(startIndex + count, lr - count );
				Set(startIndex, pr, lr);
			}
		}
				
		/// <summary>
		/// Reverses in place; lengths 0 and 1 are skipped.
		/// </summary>
		public void Reverse() {
			if (_size > 1) {
				
				fixed (char* p = strings ) {
					Sort.Reverse(p, _size);
				}
			}
		}
		
		public void Reverse(int startIndex, int count) {
			if (startIndex < 0 || count < 0 || startIndex + count > _size) {
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (count > 1) {
				fixed (char* p = strings ) {
					Sort.Reverse(p + startIndex, count);
				}
			}
		}
		
		/// <summary>
		/// Opens one slot at index by shifting the tail right. The slot's content is unspecified
		/// until the caller writes it.
		/// </summary>
		public void Reserve(int index) {
			if (index < 0 || index > _size)
				throw new ArgumentOutOfRangeException("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			
			if (index == _size) {
				EnsureAppend();
			}
			else if (_size == _cap) {
				string arr;

				// When full, one allocation takes the head at the same place and the tail one slot
				// further, leaving index as the gap, instead of growing and then shifting.
				// newArraySum has already set _cap.
				fixed (char* p = strings, n = arr = newArraySum(1) ) {
					if (index != 0) {
						General.Copy( p, n, index );
					}
					General.Copy(p + index, n + index + 1, _size - index);
				}
				
				strings = arr;
			}
			else fixed (char* p = strings ) {
				// With room to spare, the tail moves right by one inside the same buffer.
				General.Move(p + index, p + (index + 1), _size - index);
			}

			_size++;
		}
		
		/// <summary>
		/// A count of 0 returns before any check, so startIndex is not validated then.
		/// </summary>
		public void Reserve(int startIndex, int count) {
			
			if (count != 0) {
				if (count == 1) {
					Reserve(startIndex);
					return;
				}

				if (startIndex < 0 || count < 0) {
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE);
				}

				// Reserving at the end only ensures room and extends the length; the exposed slots
				// are not cleared.
				if (startIndex == _size) {
					EnsureAppend(count);
					_size += count;
					return;
				}
				
				if (startIndex > _size) {
					throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.SUPERIOR_ARRAY);
				}
				
				int newSize = _size + count;

				if (newSize > _cap) {
					string arr;

					// Same one-pass copy as the single-slot case, but the gap is count slots wide.
					fixed (char* p = strings, n = arr = newArraySum(count) ) {
						if (startIndex != 0) {
							General.Copy( p, n, startIndex );
						}
						General.Copy(p + startIndex, n + startIndex + count, _size - startIndex);
					}
					
					strings = arr;
				}
				else fixed (char* p = strings ) {
					General.Move(p + startIndex, p + (startIndex + count), _size - startIndex);
				}
				_size = newSize;
			}
		}
		
		public void Set(int index, char item) { 
			this[index] = item;
		}

		/// <summary>
		/// Single characters go through the indexer and '\0' goes to SetBlank; other fills are
		/// range-checked against _size.
		/// </summary>
		public void Set(int startIndex, char item, int count) {
			if (count == 1) {
				this[startIndex] = item;
				return;
			}
			
			if (item == 0) {
				SetBlank(startIndex, count);
				return;
			} 
			
			if (startIndex < 0 || count < 0 || startIndex + count > _size) {
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (count != 0) fixed (char* p = strings ) {
				General.Fill( p + startIndex, count, item );
			}
		}
				
		public void SetBlank(int index) { 
			this[index] = '\0';
		}

		/// <summary>
		/// Clears a range inside the current length with General.Clean; the single-character case
		/// writes '\0'.
		/// </summary>
		public unsafe void SetBlank(int startIndex, int count) {
			if (count == 1) {
				this[startIndex] = '\0';
				return;
			}
			
			if (startIndex < 0 || count < 0 || startIndex + count > _size) {
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			
			if (count != 0) fixed (char* p = strings ) {
				General.Clean( p + startIndex, count );
			}
		}
		
		/// <summary>
		/// When count exceeds capacity, exact picks round(count), e.g. 20 gives 21, otherwise
		/// newMinCap(count - _size) applies, and the content is copied over. clean is only
		/// consulted when the buffer is kept.
		/// </summary>
		public unsafe void SetLength(int count, bool exact, bool clean) {

			if (count > _cap) {
				string arr;

				if (exact) {
					arr = Mutables.Create(0, _cap = round(count));
				} else {
					arr = newArraySum(count - _size);
				}

				if (_size != 0) {
					fixed (char* p = strings, n = arr) {
						General.Copy( p, n, _size ); 
					}
				} 

				strings = arr;
			}
			else { 
			
				// Growing within capacity optionally clears the newly exposed characters;
				// shrinking just drops the tail, and negative counts throw.
				if (count > _size) {
					if (clean) fixed (char* p = strings) {
						General.Clean( p + _size, count - _size); 
					}
				}
				else if (count < 0) {
					throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
				}
			}
			
			_size = count;
		}
		
		/// <summary>
		/// Exposes the whole capacity as content, optionally clearing the unused part first.
		/// </summary>
		public unsafe void SetLengthToCapacity(bool clean) {
			if (_size != _cap) {
				if (clean) {
					fixed (char* p = strings) {
						General.Clean( p + _size, _cap - _size); 
					}
				}
				
				_size = _cap;
			}
		}
		
		public unsafe void Set(int startIndex, char[] arr) {
			int count = arr.Length;
			
			if (count != 0 ) fixed (char* p = arr) {
				Set(startIndex, p, count);
			}
		}
		
		public unsafe void Set(int startIndex, char[] arr, int count) {
			if (arr.Length < count) {
				throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
			}
			
			if (count != 0 ) fixed (char* p = arr) {
				Set(startIndex, p, count);
			}
		}
		
		public unsafe void Set(int startIndex, char[] arr, int arrIndex, int count) {
			if (arrIndex < 0 || arr.Length < arrIndex + count) {
				throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (count != 0 ) fixed (char* p = arr) {
				Set(startIndex, p + arrIndex, count);
			}
		}
		
		/// <summary>
		/// Overwrites in place without changing the length; every array overload of Set ends here.
		/// </summary>
		public unsafe void Set(int startIndex, char* arr, int count) {

			if (count == 1) {
				this[startIndex] = *arr;
			} else {

				if (startIndex < 0 || count < 0 || startIndex + count > _size) {
					throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				}

				if (count != 0) fixed (char* p = strings ) {
					General.Copy( arr, p + startIndex, count );
				}
			}
		}
		
		/// <summary>
		/// Sorting reorders the buffer itself, so a string previously returned by String changes
		/// with it.
		/// </summary>
		public void SortAscending() {
			if (_size > 1) {
				fixed (char* p = strings ) {
					Sort.Ascending( p, _size );
				}
			}
		}
		
		public void SortAscending(int startIndex, int count) {
			if (startIndex < 0 || count < 0 || startIndex + count > _size) {
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (count > 1) {
				fixed (char* p = strings ) {
					Sort.Ascending( p + startIndex, count );
				}
			}
		}
		
		public void SortDescending() {
			if (_size > 1) {
				fixed (char* p = strings ) {
					Sort.Descending( p, _size );
				}
			}
		}

		public void SortDescending(int startIndex, int count) {
			if (startIndex < 0 || count < 0 || startIndex + count > _size) {
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (count > 1) {
				fixed (char* p = strings ) {
					Sort.Descending( p + startIndex, count );
				}
			}
		}
		
		/// <summary>
		/// Reorders the content in place with Sort.Randomize.
		/// </summary>
		public void SortRandom() {
			if (_size > 1) {
				fixed (char* p = strings ) {
					Sort.Randomize( p, _size );
				}
			}
		}

		public void SortRandom(int startIndex, int count) {
			if (startIndex < 0 || count < 0 || startIndex + count > _size) {
				throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (count > 1) {
				fixed (char* p = strings ) {
					Sort.Randomize( p + startIndex, count );
				}
			}
		}
		
		/// <summary>
		/// Each written index must be below _size, e.g. _size 5 allows startIndex 0 to 3.
		/// </summary>
		public void SetItems(int startIndex, char item0, char item1) {
			if (startIndex < 0 || startIndex + 1 >= _size) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			fixed (char* p = strings) {
				p[startIndex]     = item0;
				p[startIndex + 1] = item1;
			}
		}
		
		public void SetItems(int startIndex, char item0, char item1, char item2) {
			if (startIndex < 0 || startIndex + 2 >= _size) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			fixed (char* p = strings) {
				p[startIndex]     = item0;
				p[startIndex + 1] = item1;
				p[startIndex + 2] = item2;
			}
		}
		
		public void SetItems(int startIndex, char item0, char item1, char item2, char item3) {
			if (startIndex < 0 || startIndex + 3 >= _size) {
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			fixed (char* p = strings) {
				p[startIndex]     = item0;
				p[startIndex + 1] = item1;
				p[startIndex + 2] = item2;
				p[startIndex + 3] = item3;
			}
		}
		
		/// <summary>
		/// Reserve validates startIndex and may replace the buffer, so pinning comes after it.
		/// </summary>
		public void InsertItems(int startIndex, char item0, char item1) {
			Reserve(startIndex, 2);

			fixed (char* p = strings) {
				p[startIndex]     = item0;
				p[startIndex + 1] = item1;
			}
		}
		
		public void InsertItems(int startIndex, char item0, char item1, char item2) {
			Reserve(startIndex, 3);
			
			fixed (char* p = strings) {
				p[startIndex]     = item0;
				p[startIndex + 1] = item1;
				p[startIndex + 2] = item2;
			}
		}
		
		public void InsertItems(int startIndex, char item0, char item1, char item2, char item3) {
			Reserve(startIndex, 4);
			
			fixed (char* p = strings) {
				p[startIndex]     = item0;
				p[startIndex + 1] = item1;
				p[startIndex + 2] = item2;
				p[startIndex + 3] = item3;
			}
		}
		
		/// <summary>
		/// EnsureAppend(2) guarantees room, so the writes go straight to the buffer without indexer
		/// checks before the length grows.
		/// </summary>
		public void AppendItems(char item0, char item1) {
			EnsureAppend(2);

			fixed (char* p = strings) {

				p[_size]     = item0;
				p[_size + 1] = item1;
				_size = _size + 2;
			}
		}
		
		public void AppendItems(char item0, char item1, char item2) {
			EnsureAppend(3);

			fixed (char* p = strings) {

				p[_size]     = item0;
				p[_size + 1] = item1;
				p[_size + 2] = item2;
				_size = _size + 3;
			}
		}
		
		public void AppendItems(char item0, char item1, char item2, char item3) {
			EnsureAppend(4);

			fixed (char* p = strings) {

				p[_size]     = item0;
				p[_size + 1] = item1;
				p[_size + 2] = item2;
				p[_size + 3] = item3;
				_size = _size + 4;
				
			}
		}
		
		/// <summary>
		/// Returns a copy when the spare room reaches TolCompact; otherwise it returns the live
		/// buffer through String.
		/// </summary>
		public unsafe string StringCompact => (_cap - _size) >= TolCompact ? StringCopy : String;
	   
	}
	
	
}
