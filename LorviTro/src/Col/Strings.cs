/*
 * Keeps a growable list of strings in a backing array _items, whose first _size slots are live and
 * whose length is kept in _cap. Appends and inserts grow through EnsureAppend and Reserve, which
 * ask newMinCap for a new capacity and then either call setCapacity or build a new array around a
 * gap. Reserve opens slots by shifting the tail right and raising _size, so Insert, InsertItems
 * and ReplaceRange write into slots that are already counted. Removals shift the tail left and
 * lower _size without clearing freed slots. Search, replace and sort methods work only on the live
 * range, through System.Array helpers, or TxtComp for the Ordinal overloads.
 */
using System;
using LorviTro.Lit;
using LorviTro.Uti;
using LorviTro.Arr;
using LorviTro.Txt;

namespace LorviTro.Col
{
	/// <summary>
	/// _items may be null while _cap is 0, after the default constructor, a zero capacity,
	/// ClearCompact or Compact of an empty list. The growth paths handle that because setCapacity
	/// skips the copy when _size is 0.
	/// </summary>
	sealed public class Strings
	{
        /// <summary>
        /// Passed by round as the second argument of Calc.MultMajor.
        /// </summary>
        public const int DefaultCapacity = 8;
		/// <summary>
		/// Headroom added by round to every request. It is also the capacity newMinCap returns,
		/// unrounded, when an empty list grows by one, and the default extraCap of the copying
		/// constructors.
		/// </summary>
		const int sumCap = 4;

		/// <summary>
		/// Count of live items at the front of _items. Slots from here to _cap may still reference
		/// items dropped by earlier removals.
		/// </summary>
		int _size;
		/// <summary>
		/// Kept as the length of _items, or 0 when _items is null; growth checks compare against it
		/// instead of reading the array.
		/// </summary>
		int _cap;
		string[] _items;

		public Strings()
		{}
		/// <summary>
		/// A cap of 0 leaves _items null. A negative cap reaches the allocation, which throws.
		/// </summary>
		public Strings( int cap )
		{
			if( cap != 0 )
			{
				_items = new string[cap];
				_cap = cap;
			}
		}
		/// <summary>
		/// The first count slots become live at once and read as null until set.
		/// </summary>
		public Strings( int cap, int count )
		{
			if(count < 0 || count > cap )
				throw new ArgumentOutOfRangeException( "cap,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if( cap != 0 )
			{
				_items = new string[cap];
				_size = count;
				_cap = cap;
			}
		}
		/// <summary>
		/// With countCap every allocated slot is live from the start, all null.
		/// </summary>
		public Strings( int cap, bool countCap )
		{
			if( cap != 0 )
			{
				_items = new string[cap];
				_cap = cap;
				if( countCap ) _size = cap;
			}
		}
		public Strings( string[] arr, bool asRef )
			: this( arr, asRef, arr == null ? 0 : arr.Length )
		{}
		/// <summary>
		/// With asRef the caller's array is adopted without a copy when iLength fits in it, so
		/// later writes are shared with the caller. Without asRef the first iLength items are
		/// cloned into an array sized by Calc.MultMajor(iLength + sumCap, 8, false); for example,
		/// 10 items ask for MultMajor(14, 8, false). An iLength of 0 gives an empty list, adopting
		/// arr only with asRef. A negative iLength, a null arr with positive iLength, or an asRef
		/// length past arr.Length falls through to the throw.
		/// </summary>
		public Strings( string[] arr, bool asRef, int iLength )
		{
			if( iLength < 1)
			{
				if( iLength == 0)
				{
					if( asRef && arr != null )
					{
						_items = arr;
						_cap = arr.Length;
					}
					return;
				}
			}
			else if (arr != null)
			{
				if( asRef )
				{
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
					// CopyClone
					_cap = Calc.MultMajor( iLength + sumCap, 8, false );
					_size = iLength;
					_items = ArrGeneral.Clone<string>( arr, 0, iLength, 0, _cap );
					return;
				}
			}
			throw new ArgumentOutOfRangeException( "iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
		}
		public Strings( string[] arr )
			: this( arr, 0, arr == null ? 0 : arr.Length, sumCap )
		{}
		public Strings( string[] arr, int count )
			: this( arr, 0, count, sumCap )
		{}
		public Strings( string[] arr, int arrIndex, int count )
			: this( arr, arrIndex, count, sumCap )
		{}
		/// <summary>
		/// Copies count items from arr, starting at arrIndex, into a fresh array of count +
		/// extraCap slots passed through Calc.AddIfOdd; 5 items with the default extraCap of 4 ask
		/// AddIfOdd for 9. A count of 0 with arrIndex 0 gives an empty list, preallocated only when
		/// extraCap is positive. Any other count below 1, a negative arrIndex or a range past
		/// arr.Length throws.
		/// </summary>
		public Strings( string[] arr, int arrIndex, int count, int extraCap )
		{
			if( count < 1 )
			{
				if( count == 0 && arrIndex == 0 )
				{
					if( extraCap > 0 )
					{
						_cap = Calc.AddIfOdd( extraCap );
						_items = new string[_cap];
					}
					return;
				}
			}
			else if(arrIndex > -1 && arrIndex + count <= arr.Length )
			{
				_cap = Calc.AddIfOdd( extraCap + count );
				_items = new string[_cap];
				System.Array.Copy( arr, arrIndex, _items, 0, count );
				_size = count;
				return;
			}
			throw new ArgumentOutOfRangeException( "arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
		}

		/// <summary>
		/// Adds sumCap to minItems and passes the sum to Calc.MultMajor with DefaultCapacity; a
		/// request for 20 becomes MultMajor(24, 8, true). Every newMinCap result except the first
		/// single-item growth comes through here.
		/// </summary>
		private int round( int minItems )
		{
			return Calc.MultMajor( minItems + sumCap, DefaultCapacity, true );
		}
		/// <summary>
		/// Picks the capacity needed when sum more items must fit, with a growth share that shrinks
		/// as the list gets larger. For one item the list doubles up to 8192 items, then adds a
		/// half, a quarter, an eighth, and finally a sixteenth of _size. Appending one item to 100
		/// items gives round(200); to 10000 items it gives round(10000 + 5000).
		/// </summary>
		private int newMinCap( int sum )
		{
			if ( sum == 1 )
			{
				if ( this._size == 0 )
					return sumCap;
				if( this._size <= 8192 )
					return round( this._size << 1 );
				if ( this._size <= 262144 )
					return round( this._size + ( this._size >> 1 ) );
				if ( this._size <= 2097152 )
					return round( this._size + ( this._size >> 2 ) );
				if ( this._size <= 16777216 )
					return round( this._size + ( this._size >> 3 ) );
				return round( this._size + ( this._size >> 4 ) );
			}
			// First fill of an empty list. Batches of up to 8 get 8 extra slots (sum 5 becomes
			// round(13)); larger batches are scaled by a factor that falls from 2 to 17/16 as sum
			// grows.
			if ( this._size == 0 )
			{
				if( sum <= 8 )
					return round( sum + 8 );
				if( sum <= 256 )
					return round( sum << 1 );
				if( sum <= 8192 )
					return round( sum + ( sum >> 1 ) );
				if( sum <= 262144 )
					return round( sum + ( sum >> 2 ) );
				if( sum <= 2097152 )
					return round( sum + ( sum >> 3 ) );
				return round( sum + ( sum >> 4 ) );
			}
			// Batch into a non-empty list where the batch is at most 8 or smaller than the list,
			// so headroom follows _size. Up to 8192 items, a batch smaller than the list just
			// doubles _size, which already covers it (size 100, sum 10 gives round(200)).
			// Otherwise half of _size plus sum is added (size 4, sum 6 gives round(4 + 2 + 6)).
			if( sum <= 8 || this._size > sum )
			{
				if( this._size <= 8192 )
					if( this._size > sum )
						return round( this._size << 1 );
					else
						return round( this._size + ( this._size >> 1 ) + sum );
				if ( this._size <= 262144 )
					return round( this._size + ( this._size >> 2 ) + sum );
				if ( this._size <= 2097152 )
					return round( this._size + ( this._size >> 3 ) + sum );
				if ( this._size <= 16777216 )
					return round( this._size + ( this._size >> 4 ) + sum );
				return round( this._size + ( this._size >> 5 ) + sum );
			}
			// Batch larger than 8 and at least as large as the list. The batch is added in full,
			// plus a share of _size that drops to none beyond 2097152 items; size 20 with sum 50
			// gives round(20 + 2 + 50).
			if( this._size <= 8192 )
				return round( this._size + ( this._size >> 3 ) + sum );
			if ( this._size <= 262144 )
				return round( this._size + ( this._size >> 4 ) + sum );
			if ( this._size <= 2097152 )
				return round( this._size + ( this._size >> 5 ) + sum );
			return round( this._size + sum );
		}
		/// <summary>
		/// Records the rounded length in _cap but leaves copying the old items and assigning _items
		/// to the caller.
		/// </summary>
		private string[] newArrayMin( int minItems )
		{
			return new string[_cap = round( minItems )];
		}
		/// <summary>
		/// Like newArrayMin but sized by newMinCap. Reserve and SetLength use it to copy the old
		/// items around a gap or into a longer prefix themselves.
		/// </summary>
		private string[] newArraySum( int sumItems )
		{
			return new string[_cap = newMinCap( sumItems )];
		}
		/// <summary>
		/// Swaps in an array of exactly items slots and copies the live prefix, so items must be at
		/// least _size for Array.Copy to succeed.
		/// </summary>
		private void setCapacity( int items )
		{
			string[] arr = new string[items];
			if( _size != 0 )
				System.Array.Copy( this._items, 0, arr, 0, _size );
			_items = arr;
			_cap = items;
		}

		// Property
		public string[] Array
		{
			// Returns the backing array itself, slots past _size included, so writes through it
			// change the list.
			get { return _items; }
			// Adopts value as the backing store and makes all of its slots live; null empties the
			// list and leaves _items null.
			set
			{
				_cap = value == null ? 0 : value.Length;
				_size = _cap;
				_items = value;
			}
		}
		public string[] ArrayCompact
		{
			// Returns _items itself when it is exactly full, so the caller then shares it;
			// otherwise returns a clone of the live prefix. With no capacity it returns
			// ArrGeneral.ArrayEmptyString, even if _items is a zero-length array.
			get
			{
				if( _cap == 0 )
					return ArrGeneral.ArrayEmptyString;
				if( _size == _cap )
					return _items;
				return ArrGeneral.Clone<string>( _items, 0, _size, 0, _size );
			}
		}
		public string[] ArrayCopy
		{
			get
			{ 
				// Always a fresh clone when non-empty, so callers never share the backing array.
				if( _size != 0 )
					return ArrGeneral.Clone<string>
						( _items, 0, _size, 0, _size );
				return ArrGeneral.ArrayEmptyString;
			}
			// Replaces the contents with a copy of value. A new array is made only when _cap is
			// too small, and then the old items are dropped because _size was already reset. A
			// value of 10 items calls newArrayMin(14), which rounds MultMajor(18, 8, true). Slots
			// past the new _size keep their old references.
			set
			{
				_size = value == null ? 0 : value.Length;
				if( _size != 0 )
				{
					if( _cap < _size )
						_items = newArrayMin( _size + sumCap );
					System.Array.Copy( value, 0, _items, 0, _size );
				}
			}
		}
		public int Capacity
		{
			get { return _cap; }
			// The requested value goes through round, so the new capacity exceeds the request: 20
			// becomes MultMajor(24, 8, true).
			set
			{
				// Only enlarge
				if( value > _cap )
					setCapacity( round( value ) );
			}
		}
		// Solo para su uso, no incluira el codigo de valores a cero
		public int Length
		{
			get { return _size; }
			// Moves the live count anywhere in 0 to _cap without allocating or clearing. Growing
			// it exposes whatever those slots hold: null, or items left by earlier removals.
			set
			{
				if( value > _cap || value < 0 )
					throw new ArgumentOutOfRangeException( "value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
				_size = value;
			}
		}
		public string this[int index]
		{
			get
			{
				// Only indexes at or past _size are rejected here; a negative index reaches the
				// array access, which throws IndexOutOfRangeException.
				if( _size <= index )
					throw new ArgumentOutOfRangeException( "index", index, Errors.SUPERIOR_ARRAY );
				return _items[index];
			}
			set
			{
				if (index >= _size)
					throw new ArgumentOutOfRangeException( "index", index, Errors.SUPERIOR_ARRAY );
				_items[index] = value;
			}
		}
		public void Append( string item )
		{
			// Grows only when the array is exactly full, so most appends are a single store.
			EnsureAppend();
			_items[_size++] = item;
		}
		public void Append( string item, int count )
		{
			// A count of 0 does nothing, 1 takes the single-item path, and a negative count
			// throws.
			if( count > 1 )
			{
				EnsureAppend( count );
				ArrGeneral.Fill( this._items, this._size, count, item );
				_size += count;
				return; 
			}
			if( count == 1 )
			{
				Append( item );
				return;
			}
			if( count < 0 )
				throw new ArgumentOutOfRangeException( "count", count, Errors.NEGATIVE );
		}
		public void Append( string[] arr )
		{
			// arr must not be null. The whole array needs at most one growth before a single copy.
			var iLength = arr.Length;
			if( iLength != 0 )
			{
				EnsureAppend( iLength );
				System.Array.Copy( arr, 0, _items, this._size, iLength );
				this._size += iLength;
			}
		}
		public void Append( string[] arr, int count )
		{
			// Copies the first count items of arr; Array.Copy rejects a count past arr.Length.
			if( count != 0 )
			{
				EnsureAppend( count );
				System.Array.Copy( arr, 0, _items, this._size, count );
				_size += count;
			}
		}
		public void Append( string[] arr, int arrIndex, int count )
		{
			if( count != 0 )
			{
				EnsureAppend( count );
				System.Array.Copy( arr, arrIndex, _items, this._size, count );
				_size += count;
			}
		}
		public void Clear()
		{
			// Keeps the array and its references; only the count drops, so later appends reuse the
			// capacity.
			this._size = 0;
		}
		public void ClearCompact()
		{
			// Also releases the array, so the next growth starts again from newMinCap's empty-list
			// sizes.
			_size = _cap = 0;
			this._items = null;
		}
		public void Compact()
		{
			// Afterwards _size equals _cap, with a null array when empty, which lets ArrayCompact
			// return _items without copying.
			if( this._size != this._cap )
			{
				if( this._size != 0 )
					this._items = ArrGeneral.Clone<string>( this._items, 0, this._size, 0, this._size );
				else
					this._items = null;
				this._cap = this._size;
			}
		}
		public void CopyTo( string[] arr )
		{
			// arr must have room for _size items from index 0.
			if( this._size != 0 )
				System.Array.Copy( this._items, 0, arr, 0, this._size );
		}
		public void CopyTo( string[] arr, int startIndex )
		{
			// Copies from startIndex to the end into arr starting at 0; a startIndex equal to
			// _size copies nothing.
			int iLength = this._size - startIndex;
			if( startIndex > this._size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if( iLength != 0 )
				System.Array.Copy( this._items, startIndex, arr, 0, iLength );
		}
		public void CopyTo( string[] arr, int startIndex, int count )
		{
			if( startIndex > this._size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if( count != 0 )
				System.Array.Copy( this._items, startIndex, arr, 0, count );
		}
		public void EnsureAppend()
		{
			// Grows by newMinCap(1) only when no slot is left.
			if ( _size == _cap )
				setCapacity( newMinCap( 1 ) );
		}
		public void EnsureAppend( int items )
		{
			// Growth is sized by newMinCap(items), so the batch size shapes the new capacity. With
			// 10 items, capacity 16 and 12 to add, 22 exceeds 16 and the new capacity is round(10
			// + 1 + 12).
			if( items + _size > _cap )
				setCapacity( newMinCap( items ) );
		}
		public string[] GetCopy()
		{
			return ArrayCopy;
		}
		public string[] GetCopy( int count )
		{
			// Clones the first count live items.
			if( _size < count || count < 0 )
				throw new ArgumentOutOfRangeException( "count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			return ArrGeneral.Clone<string>( _items, 0, count, 0, count );
		}
		public string[] GetCopy( int startIndex, int count )
		{
			// Checks that startIndex + count stays within _size by subtracting, before cloning
			// that range.
			if( _size - startIndex < count || count < 0 || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			return ArrGeneral.Clone<string>( _items, startIndex, count, 0, count );
		}
		public void RemoveRange( int startIndex, int count )
		{
			// A range that reaches the end only moves _size back; otherwise the items after it
			// slide left over it. With size 10, RemoveRange(2, 3) copies items 5..9 to 2..6 and
			// leaves size 7. A count of 1 goes to RemoveAt, 0 does nothing, and a negative count
			// throws.
			if( count > 1 )
			{
				int index = startIndex + count;
				if( startIndex < 0 || index > _size )
					throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
				if ( index == _size )
					_size = startIndex;
				else
				{
					System.Array.Copy( this._items, index, _items, startIndex, this._size - index );
					_size -= count;
				}
				return;
			}
			if ( count == 1 )
			{
				RemoveAt( startIndex );
				return;
			}
			if( count < 0 )
				throw new ArgumentOutOfRangeException( "count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
		}

		// Insert - Reserve - Set
		public void Insert( int index, string item )
		{
			// Reserve opens and counts a slot at index (index equal to _size appends), so the
			// store lands in the live range.
			Reserve( index );
			_items[index] = item;
		}
		public void Insert( int startIndex, string item, int count )
		{
			// Reserve counts the gap first, so Set's check against _size passes for it.
			Reserve( startIndex, count );
			Set( startIndex, item, count );
		}
		public void Insert( int startIndex, string[] arr )
		{
			int iLength = arr.Length;
			if( iLength != 0 )
			{
				Reserve( startIndex, iLength );
				Set( startIndex, arr, iLength );
			}
		}
		public void Insert( int startIndex, string[] arr, int count )
		{
			if( count != 0 )
			{
				// Checks arr's length before reserving, so nothing moves when arr is too short.
				if( arr.Length >= count )
				{
					Reserve( startIndex, count );
					Set( startIndex, arr, count );
				}
				else
					throw new ArgumentOutOfRangeException( "arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			}
		}
		public void Insert( int startIndex, string[] arr, int arrIndex, int count )
		{
			// Validates the source range before anything moves; Reserve checks startIndex.
			if( arrIndex < 0 || arr.Length < arrIndex + count )
				throw new ArgumentOutOfRangeException( "arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if( count != 0 )
			{
				Reserve( startIndex, count );
				Set( startIndex, arr, arrIndex, count );
			}
		}
		public void RemoveAt( int index )
		{
			if( index >= _size || index < 0 )
				throw new ArgumentOutOfRangeException( "index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			// _size is lowered before the compare. Removing the last item only drops the count;
			// any other index shifts the following _size - index items left by one. The old last
			// slot keeps its reference.
			if(( --_size ) != index )
				System.Array.Copy( this._items, index + 1, _items, index, _size - index );
		}
		public void RemoveRange( int startIndex )
		{
			if( startIndex < 0 || startIndex > _size )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			// Truncates at startIndex; a startIndex equal to _size leaves the list unchanged.
			_size = startIndex;
		}
		public void ReplaceRange( int startIndex, string[] r )
		{
			if( startIndex < 0 || startIndex > _size )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			// Truncates then appends, so r replaces everything from startIndex on, whatever its
			// length.
			_size = startIndex;
			Append( r );
		}
		public void ReplaceRange( int startIndex, int count, string[] r )
		{
			// Replaces count items at startIndex with all of r, so the list grows or shrinks by
			// the difference. A count of 0 inserts r, and a range ending exactly at _size uses
			// truncate-and-append. With size 10 and ReplaceRange(2, 3, r), an r of 5 reserves 2
			// slots at index 5 and writes r to 2..6. An r of 1 removes items 3 and 4 and writes
			// index 2.
			if( count < 1 )
			{
				if( count == 0 )
				{
					Insert( startIndex, r );
					return;
				}
				throw new ArgumentOutOfRangeException( "count", count, Errors.NEGATIVE );
			}
			int cursorEnd = count + startIndex;
			if( cursorEnd >= _size )
			{
				if( cursorEnd == _size )									
				{
					ReplaceRange( startIndex, r );
					return;
				}
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			}
			int iLength = r.Length;
			if( startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE );
			if( count > iLength )
				RemoveRange( startIndex + iLength, count - iLength );
			else if( count != iLength )
				Reserve( startIndex + count, iLength - count );
			Set( startIndex, r );
		}
		public void Reverse()
		{
			// Only the live range is reversed.
			if( _size > 1 )
				System.Array.Reverse( _items, 0, this._size );
		}
		public void Reverse( int startIndex, int count )
		{
			if( startIndex < 0 || count < 0 || (startIndex + count) > this._size )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if( count > 1 )
				System.Array.Reverse( _items, startIndex, count );
		}
		public void Reserve( int index )
		{
			// Opens one slot at index and raises _size. At the end it acts as an append. When the
			// array is full, it allocates through newArraySum(1) and copies both halves around the
			// gap in one pass instead of growing and then shifting. Otherwise it shifts the tail
			// right in place, so the slot at index still holds the item that moved out until the
			// caller writes it.
			if(index < 0 || index > _size )
				throw new ArgumentOutOfRangeException( "index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if( index == _size )
				EnsureAppend();
			else if ( _size == _cap )
			{
				// newArraySum has already set _cap; _items is swapped only after both halves are
				// copied.
				string[] arr = newArraySum( 1 );

				// Before part
				if( index != 0 )
					System.Array.Copy( _items, 0, arr, 0, index );
				// After part
				System.Array.Copy( _items, index, arr, index + 1, _size - index );
				_items = arr;
			}
			else
				System.Array.Copy( _items, index, _items, index + 1, _size - index );
			_size++;
		}
		public void Reserve( int startIndex, int count )
		{
			// Multi-slot form of Reserve(index). At startIndex equal to _size it only grows and
			// extends _size. With size 6, capacity 8 and Reserve(2, 3), 9 exceeds 8, so a new
			// array from newArraySum(3) (round(12)) keeps items 0..1, receives items 2..5 at 5..8,
			// and size becomes 9.
			if( count != 0 )
			{
				if( count == 1 )
					Reserve( startIndex );
				else
				{
					if( startIndex < 0 || count < 0 )
						throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE );
					if( startIndex == this._size )
					{
						EnsureAppend( count );
						_size += count;
						return;
					}
					if( startIndex > this._size )
						throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.SUPERIOR_ARRAY );
					int sum = _size + count;
					if( sum > _cap )
					{
						string[] arr = newArraySum( count );
						// Before part
						if( startIndex != 0 )
							System.Array.Copy( _items, 0, arr, 0, startIndex );
						// After part
						System.Array.Copy( _items, startIndex, arr, startIndex + count, _size - startIndex );
						_items = arr;
					}
					else
						System.Array.Copy( _items, startIndex, _items, startIndex + count, _size - startIndex );
					_size = sum;
				}
			}
		}
		public void Set( int index, string item )
		{
			this[index] = item;
		}
		public void Set( int startIndex, string item, int count )
		{
			// A count of 1 goes through the indexer's check; other counts must fit within _size
			// before ArrGeneral.Fill runs.
			if( count == 1 )
				this[startIndex] = item;
			else
			{
				if( startIndex < 0 || count < 0 || startIndex + count > _size )
					throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
				if( count != 0 )
					ArrGeneral.Fill( this._items, startIndex, count, item );
			}
		}
		public void SetLength( int count, bool exact, bool clean )
		{
			// Sets _size to count, growing the array when count exceeds _cap: to exactly count
			// slots when exact, or by newMinCap(count - _size) otherwise. Within capacity, clean
			// nulls only the newly exposed slots; shrinking clears nothing, and a negative count
			// throws.
			if( count > _cap )
			{
				string[] arr;
				if ( exact )
				{
					_cap = count;
					arr = new string[count];
				}
				else
					arr = newArraySum( count - _size );
				if( _size != 0 )
					System.Array.Copy( _items, 0, arr, 0, _size );
				_items = arr;
			}
			else if( count > _size )
			{
				if( clean )
					System.Array.Clear( _items, _size, count - _size	);
			}
			else if( count < 0 )
				throw new ArgumentOutOfRangeException( "count", count, Errors.NEGATIVE );
			_size = count;
		}
		public void SetLengthToCapacity( bool clean )
		{
			// Makes every slot live; clean first nulls the slots between the old _size and _cap.
			if( _size != _cap )
			{
				if( clean )
					System.Array.Clear( _items, _size, _cap			- _size );
				_size = _cap;
			}
		}
		public void Set( int startIndex, string[] arr )
		{
			int iLength = arr.Length;
			if( iLength != 0 )
			{
				// Overwrites existing items only; the target range must end within _size, so Set
				// never lengthens the list.
				if( (startIndex + iLength) > this._size )
					throw new ArgumentOutOfRangeException( "startIndex,count", Errors.SUPERIOR_ARRAY );
				System.Array.Copy( arr, 0, this._items, startIndex, iLength );
			}
		}
		public void Set( int startIndex, string[] arr, int count )
		{
			if( count != 0 )
			{
				if( (startIndex + count) > this._size )
					throw new ArgumentOutOfRangeException( "startIndex,count", Errors.SUPERIOR_ARRAY );
				System.Array.Copy( arr, 0, this._items, startIndex, count );
			}
		}
		public void Set( int startIndex, string[] arr, int arrIndex, int count )
		{
			if( count != 0 )
			{
				if( (startIndex + count) > this._size )
					throw new ArgumentOutOfRangeException( "startIndex,count", Errors.SUPERIOR_ARRAY );
				System.Array.Copy( arr, arrIndex, this._items, startIndex, count );
			}
		}
		public void SortAscending()
		{
			// Sorts with the default string comparer over the live range, leaving stale slots past
			// _size alone.
			if( this._size > 1 )
				System.Array.Sort( _items, 0, this._size );
		}
		public void SortAscending( int startIndex, int count )
		{
			if( startIndex < 0 || count < 0 || (startIndex + count) > this._size )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
            if( count > 1 )
				System.Array.Sort( _items, startIndex, count );
		}
		public void SortDescending()
		{
			if( this._size > 1 )
			{
				// Sorts ascending, then reverses the same range.
				System.Array.Sort( _items, 0, this._size );
				System.Array.Reverse( _items, 0, this._size );
			}
		}
		public void SortDescending( int startIndex, int count )
		{
			if( startIndex < 0 || count < 0 || (startIndex + count) > this._size )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if( count > 1 )
			{
				System.Array.Sort( _items, startIndex, count );
				System.Array.Reverse( _items, startIndex, count );
			}
		}
		public void SortRandom()
		{
			// ArrSort.Randomize reorders only the live range.
			if( this._size > 1 )
				ArrSort.Randomize( _items, 0, this._size );
		}
		public void SortRandom( int startIndex, int count )
		{
			if( startIndex < 0 || count < 0 || (startIndex + count) > this._size )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if( count > 1 )
				ArrSort.Randomize( _items, startIndex, count );
		}
		public void SetItems( int startIndex, string item0, string item1 )
		{
			// Rejects a write whose last slot is at or past _size. With _size 5, SetItems(3, a, b)
			// passes and SetItems(4, a, b) throws.
			if( startIndex < 0 || (startIndex + 1) >= _size )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			_items[startIndex] = item0;
			_items[startIndex + 1] = item1;
		}
		public void SetItems( int startIndex, string item0, string item1, string item2 )
		{
			if( startIndex < 0 || (startIndex + 2) >= _size )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			_items[startIndex] = item0;
			_items[startIndex + 1] = item1;
			_items[startIndex + 2] = item2;
		}
		public void SetItems( int startIndex, string item0, string item1, string item2, string item3 )
		{
			if( startIndex < 0 || (startIndex + 3) >= _size )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			_items[startIndex]     = item0;
			_items[startIndex + 1] = item1;
			_items[startIndex + 2] = item2;
			_items[startIndex + 3] = item3;
		}
		public void InsertItems( int startIndex, string item0, string item1 )
		{
			// Reserve opens and counts both slots before they are written directly.
			Reserve( startIndex, 2 );
			_items[startIndex]     = item0;
			_items[startIndex + 1] = item1;
		}
		public void InsertItems( int startIndex, string item0, string item1, string item2 )
		{
			Reserve( startIndex, 3 );
			_items[startIndex]     = item0;
			_items[startIndex + 1] = item1;
			_items[startIndex + 2] = item2;
		}
		public void InsertItems( int startIndex, string item0, string item1, string item2, string item3 )
		{
			Reserve( startIndex, 4 );
			_items[startIndex]     = item0;
			_items[startIndex + 1] = item1;
			_items[startIndex + 2] = item2;
			_items[startIndex + 3] = item3;
		}
		public void AppendItems( string item0, string item1 )
		{
			// Items are stored past the old _size, and the count is raised only after all of them
			// are written.
			EnsureAppend( 2 );
			_items[_size]     = item0;
			_items[_size + 1] = item1;
			_size += 2;
		}
		public void AppendItems( string item0, string item1, string item2 )
		{
			EnsureAppend( 3 );
			_items[_size]     = item0;
			_items[_size + 1] = item1;
			_items[_size + 2] = item2;
			_size += 3;
		}
		public void AppendItems( string item0, string item1, string item2, string item3 )
		{
			EnsureAppend( 4 );
			_items[_size]     = item0;
			_items[_size + 1] = item1;
			_items[_size + 2] = item2;
			_items[_size + 3] = item3;
			_size += 4;
		}
		public int BinarySearch( string item )
		{
			// Items must already be sorted by the default comparer. A miss returns
			// Array.BinarySearch's bitwise complement of the insertion point, while an empty list
			// returns -1 directly.
			if ( _size == 0 )
				return -1;
			return System.Array.BinarySearch( _items, 0, _size, item );
		}
		public bool Contains( string item, bool last )
		{
			if ( _size == 0 )
				return false;
			// last only picks the search direction; the answer is the same either way.
			if( last == false )
				return ( System.Array.IndexOf( _items, item, 0, _size ) != -1 );
			return ( System.Array.LastIndexOf( _items, item, _size - 1, _size ) != -1 );
		}
		public int CountOf( string item )
		{
			return CountOf( item, 0, _size );
		}
		public int CountOf( string item, int startIndex )
		{
			return CountOf( item, startIndex, _size - startIndex );
		}
		public int CountOf( string item, int startIndex, int count )
		{
			int countMatches = 0;
			// count is turned into an exclusive end before the checks, so the test count <
			// startIndex catches a negative count. Start 2 with count 3 visits indices 2, 3 and 4,
			// matching by string value with ==.
			int index = (count += startIndex);
			if( index > _size || startIndex < 0 || count < startIndex )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if( count == startIndex )
				return 0;
			string[] arr = this._items;
			do
			{
				if( arr[startIndex] == item )
					countMatches++;
				index = startIndex + 1;
			} while (( startIndex = index ) != count );
			return countMatches;
		}
		public int IndexOf( string item )
		{
			if ( _size == 0 )
				return -1;
			return System.Array.IndexOf( _items, item, 0, _size );
		}
		public int IndexOf( string item, int startIndex )
		{
			// An empty list accepts only startIndex 0.
			if ( _size == 0 )
			{
				if( startIndex != 0 )
					throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.SUPERIOR_ARRAY );
				return -1;
			}
			return System.Array.IndexOf( _items, item, startIndex, _size - startIndex );
		}
		public int IndexOf( string item, int startIndex, int count )
		{
			if( startIndex + count > _size )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.SUPERIOR_ARRAY );
			// A count of 0 returns -1 once the range check passes.
			if ( count == 0 )
				return -1;
			return System.Array.IndexOf( _items, item, startIndex, count );
		}
		public int LastIndexOf( string item )
		{
			if ( _size == 0 )
				return -1;
			// Searches backward from the last live item over all _size items.
			return System.Array.LastIndexOf( _items, item, _size - 1, _size );
		}
		public int LastIndexOf( string item, int startIndex )
		{
			if ( _size == 0 )
			{
				if( startIndex != 0 )
					throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.SUPERIOR_ARRAY );
				return -1;
			}
			// startIndex is counted from the end. The search starts at _size - 1 - startIndex and
			// runs down to index 0; with size 10 and startIndex 3 it checks indices 6 down to 0.
			return System.Array.LastIndexOf( _items, item, _size - (1 + startIndex), _size - startIndex );
		}
		public int LastIndexOf( string item, int startIndex, int count )
		{
			if( startIndex + count > _size )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.SUPERIOR_ARRAY );
			if ( count == 0 )
				return -1;
			// Also counted from the end: with size 10, startIndex 3 and count 2 it checks indices
			// 6 and 5.
			return System.Array.LastIndexOf( _items, item, _size - (1 + startIndex), count );
		}
		public int RemoveAll( string item )
		{
			return RemoveAll( item, 0, _size );
		}
		public int RemoveAll( string item, int startIndex )
		{
			return RemoveAll( item, startIndex, _size - startIndex );
		}
		public int RemoveAll( string item, int startIndex, int count )
		{
			int countMatches = 0;
			// Removes every match in one pass. After the first match, each later non-match slides
			// left by the number of matches seen so far. For a, x, b, x, c with item x, b moves
			// back one slot and c back two, giving a, b, c and returning 2.
			int index = (count += startIndex);
			if( index > _size || startIndex < 0 || count < startIndex )
				throw new ArgumentOutOfRangeException( "startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if( count == startIndex )
                return 0;
            string[] arr = this._items;
            do
            {
				if( arr[startIndex] == item )
				{
					countMatches = 1;
                    while(( startIndex = startIndex + 1 ) != count)
                    {
						if( arr[startIndex] != item )
							arr[startIndex - countMatches] = arr[startIndex];
                        else
                            countMatches++;
                    }
					// Items after the range close the gap left by the removed matches.
					if( count != this._size )
						System.Array.Copy( arr, count, arr, count - countMatches, this._size - count );
                    this._size -= countMatches;
                    return countMatches;
				}
				index = startIndex + 1;
			} while (( startIndex = index ) != count );
			return 0;
		}
		public int RemoveLastOf( string item )
		{
			// Returns the index that was removed, or -1 when nothing matched.
			int i = LastIndexOf( item );
			if( i != -1 ) RemoveAt( i );
			return i;
		}
		public int RemoveLastOf( string item, int startIndex )
		{
			int i = LastIndexOf( item, startIndex );
			if( i != -1 ) RemoveAt( i );
			return i;
		}
		public int RemoveLastOf( string item, int startIndex, int count )
		{
			int i = LastIndexOf( item, startIndex, count );
			if( i != -1 ) RemoveAt( i );
			return i;
		}
		public int RemoveOf( string item )
		{
			// Removes the first match found by IndexOf and returns its former index, or -1.
			int i = IndexOf( item );
			if( i != -1 ) RemoveAt( i );
			return i;
		}
		public int RemoveOf( string item, int startIndex )
		{
			int i = IndexOf( item, startIndex );
			if( i != -1 ) RemoveAt( i );
			return i;
		}
		public int RemoveOf( string item, int startIndex, int count )
		{
			int i = IndexOf( item, startIndex, count );
			if( i != -1 ) RemoveAt( i );
			return i;
		}
		public int ReplaceAll( string item, string rep )
		{
			// Replaces in place by == equality without changing the length, and returns the number
			// replaced.
			return ReplaceAll( item, rep, 0, _size );
		}
		public int ReplaceAll( string item, string rep, int startIndex )
		{
			return ReplaceAll( item, rep, startIndex, _size - startIndex );
		}
		public int ReplaceAll( string item, string rep, int startIndex, int count )
		{
			int countMatches = 0;
			int index = (count += startIndex);
			if( index > _size || startIndex < 0 || count < startIndex )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if( count == startIndex )
				return 0;
			string[] arr = this._items;
			do
			{
				if( arr[startIndex] == item )
				{
					arr[startIndex] = rep;
					countMatches++;
				}
				index = startIndex + 1;
			} while (( startIndex = index ) != count );
			return countMatches;
		}
		public int ReplaceLastOf( string item, string rep )
		{
			// Index rules follow LastIndexOf, so startIndex counts from the end in the overloads
			// below.
			int i = LastIndexOf( item );
			if( i != -1 ) this._items[i] = rep;
			return i;
		}
		public int ReplaceLastOf( string item, string rep, int startIndex )
		{
			int i = LastIndexOf( item, startIndex );
			if( i != -1 ) this._items[i] = rep;
			return i;
		}
		public int ReplaceLastOf( string item, string rep, int startIndex, int count )
		{
			int i = LastIndexOf( item, startIndex, count );
			if( i != -1 ) this._items[i] = rep;
			return i;
		}
		public int ReplaceOf( string item, string rep )
		{
			int i = IndexOf( item );
			if( i != -1 ) this._items[i] = rep;
			return i;
		}
		public int ReplaceOf( string item, string rep, int startIndex )
		{
			int i = IndexOf( item, startIndex );
			if( i != -1 ) this._items[i] = rep;
			return i;
		}
		public int ReplaceOf( string item, string rep, int startIndex, int count )
		{
			int i = IndexOf( item, startIndex, count );
			if( i != -1 ) this._items[i] = rep;
			return i;
		}

		// With comparer
		public bool Contains( string item, bool last, Ordinal comp )
		{
			// Matching is left to TxtComp.IndexOf with the given Ordinal, and last picks its
			// direction.
			if ( this._size == 0 )
				return false;
			return ( TxtComp.IndexOf( _items, 0, this._size, item, comp, last ) != -1 );
		}
		public int IndexOf( string item, bool last, Ordinal comp )
		{
			if ( _size == 0 )
				return -1;
			return TxtComp.IndexOf( _items, 0, this._size, item, comp, last );
		}
		public int IndexOf( string item, int startIndex, bool last, Ordinal comp )
		{
			if ( _size == 0 )
			{
				if( startIndex != 0 )
					throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.SUPERIOR_ARRAY );
				return -1;
			}
			// Unlike LastIndexOf(item, startIndex), startIndex here is a forward index, and the
			// range runs from it to _size whatever last is.
			return TxtComp.IndexOf( _items, startIndex, this._size - startIndex, item, comp, last );
		}
		public int IndexOf( string item, int startIndex, int count, bool last, Ordinal comp )
		{
			if( startIndex + count > this._size )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.SUPERIOR_ARRAY );
			// A count of 0 returns -1 once the range check passes.
			if ( count == 0 )
				return -1;
			return TxtComp.IndexOf( _items, startIndex, count, item, comp, last );
		}
		public int RemoveOf( string item, bool last, Ordinal comp )
		{
			// Removes the match TxtComp finds, first or last according to last, and returns its
			// index or -1.
			int i = IndexOf( item, last, comp );
			if( i != -1 ) RemoveAt( i );
			return i;
		}
		public int RemoveOf( string item, int startIndex, bool last, Ordinal comp )
		{
			int i = IndexOf( item, startIndex, last, comp );
			if( i != -1 ) RemoveAt( i );
			return i;
		}
		public int RemoveOf( string item, int startIndex, int count, bool last, Ordinal comp )
		{
			int i = IndexOf( item, startIndex, count, last, comp );
			if( i != -1 ) RemoveAt( i );
			return i;
		}
		public int ReplaceOf( string item, string rep, bool last, Ordinal comp )
		{
			// Overwrites the match TxtComp finds and returns its index, or -1 when there is none.
			int i = IndexOf( item, last, comp );
			if( i != -1 ) this._items[i] = rep;
			return i;
		}
		public int ReplaceOf( string item, string rep, int startIndex, bool last, Ordinal comp )
		{
			int i = IndexOf( item, startIndex, last, comp );
			if( i != -1 ) this._items[i] = rep;
			return i;
		}
		public int ReplaceOf( string item, string rep, int startIndex, int count, bool last, Ordinal comp )
		{
			int i = IndexOf( item, startIndex, count, last, comp );
			if( i != -1 ) this._items[i] = rep;
			return i;
		}

	}
}
