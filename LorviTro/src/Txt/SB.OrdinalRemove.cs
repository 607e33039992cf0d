/*
 * Adds ordinal search, remove and replace operations to SB, and nearly all of them run the same
 * steps. They check startIndex, or startIndex with count, against _size and return -1 early when
 * the search window is empty or cannot hold the pattern. They then pin _items with fixed, pass a
 * pointer to the window start to TxtComp.IndexOf or TxtComp.IndexOfAny, and add startIndex to the
 * window-relative hit to get an absolute index. The Remove and Replace overloads then edit at that
 * index through RemoveAt, RemoveRange, ReplaceRange or a direct write, and return the same index,
 * or -1 when nothing matched.
 */
namespace LorviTro.Txt
{
	using System;
	using Lit;

	public sealed unsafe partial class SB
	{
		/// <summary>
		/// Searches the window [startIndex, startIndex + count) for any of the lf characters at pf.
		/// The final flag passed to TxtComp is false, the same value the RemoveOf family uses,
		/// unlike the true passed by the Last overloads below.
		/// </summary>
		public unsafe int IndexOfAny( int startIndex, int count,
		                              char* pf, int lf, Ordinal comp ) {
			// startIndex + count > _size rejects windows that run past the used part of the
			// buffer. For example, with _size 10, startIndex 8 and count 3 the sum is 11 and the
			// call throws, while count 2 passes.
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			// An empty character set (lf below 1) or an empty window cannot match, so TxtComp is
			// not called.
			if ( lf < 1 || count == 0 )
				return -1;

			int k;
			// Pinning _items keeps the pointer valid while TxtComp reads it, and offsetting by
			// startIndex makes the window start at zero from TxtComp's point of view.
			fixed( char* f = _items )
				k = TxtComp.IndexOfAny( f + startIndex, count, pf, lf, false, comp, false );
			// TxtComp reports a position relative to the window, so startIndex is added back. For
			// example, startIndex 4 and k 2 give 6 in the whole buffer.
			if ( k == -1 )
				return -1;
			else
				return k + startIndex;
		}

		/// <summary>
		/// The window here runs from startIndex to the end of the buffer, not from the start up to
		/// startIndex. A startIndex equal to _size is accepted and gives an empty window.
		/// </summary>
		public int LastIndexOf( char item,
		                        int startIndex, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			// An empty window returns -1 before pinning.
			if ( startIndex == _size )
				return  -1;

			int k;
			fixed( char* f = _items )
				k = TxtComp.IndexOf( f + startIndex, _size - startIndex, item, comp, true );
			if ( k == -1 )
				return  -1;
			else
				return k + startIndex;
		}

		/// <summary>
		/// Searches only the count characters starting at startIndex, and the true flag sets it
		/// apart from the forward-searching overloads. With _size 10, startIndex 2 and count 5,
		/// only positions 2 to 6 are examined.
		/// </summary>
		public int LastIndexOf( char item,
		                        int startIndex, int count, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( count == 0 )
				return  -1;

			int k;
			fixed( char* f = _items )
				k = TxtComp.IndexOf( f + startIndex, count, item, comp, true );
			if ( k == -1 )
				return  -1;
			else
				return k + startIndex;
		}

		/// <summary>
		/// c is the number of characters left from startIndex. A null arr fails at arr.Length
		/// before anything is pinned.
		/// </summary>
		public int LastIndexOf( char[] arr,
		                        int startIndex, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			
			var c = _size - startIndex;
			var l = arr.Length;
			// A pattern longer than the window cannot fit. For example, _size 10, startIndex 8 and
			// an arr of length 3 give c = 2, which is less than 3, so the method returns -1.
			if ( c == 0 || c < l )
				return -1;

			int k;
			// Both the buffer and the pattern array are pinned in one fixed statement for the
			// duration of the TxtComp call.
			fixed( char* f = _items, p = arr )
				k = TxtComp.IndexOf( f + startIndex, c, p, l, false, comp, true );
			if ( k == -1 )
				return -1;
			else
				return k + startIndex;
		}

		/// <summary>
		/// Same as the overload above but bounded by count. When count is shorter than arr, no
		/// match can fit and the method returns -1.
		/// </summary>
		public int LastIndexOf( char[] arr,
		                        int startIndex, int count, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );

			var l = arr.Length;
			if ( count == 0 || count < l )
				return -1;

			int k;
			fixed( char* f = _items, p = arr )
				k = TxtComp.IndexOf( f + startIndex, count, p, l, false, comp, true );
			if ( k == -1 )
				return -1;
			else
				return k + startIndex;
		}

		/// <summary>
		/// The pattern arrives as a raw pointer, so it is not pinned here. The caller must keep pf
		/// valid for lf characters until the call returns.
		/// </summary>
		public int LastIndexOf( char* pf, int lf,
		                        int startIndex, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );

			var c = _size - startIndex;
			if ( c == 0 || c < lf )
				return -1;

			int k;
			fixed( char* f = _items )
				k = TxtComp.IndexOf( f + startIndex, c, pf, lf, false, comp, true );
			if ( k == -1 )
				return -1;
			else
				return k + startIndex;
		}

		/// <summary>
		/// Pointer pattern over an explicit window. The count &lt; lf test stops a pattern longer
		/// than the window from reaching TxtComp.
		/// </summary>
		public int LastIndexOf( char* pf, int lf,
		                        int startIndex, int count, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0  )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( count == 0 || count < lf )
				return -1;

			int k;
			fixed( char* f = _items )
				k = TxtComp.IndexOf( f + startIndex, count, pf, lf, false, comp, true );
			if ( k == -1 )
				return -1;
			else
				return k + startIndex;
		}

		/// <summary>
		/// Note the parameter order: startIndex, comp, then the character set. An empty items
		/// array, or startIndex equal to _size, returns -1 without a search.
		/// </summary>
		public unsafe int LastIndexOfAny( int startIndex, Ordinal comp,
		                                  char[] items ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			var l = items.Length;
			if ( l == 0 || startIndex == _size )
				return -1;

			int k;
			fixed( char* f = _items, p = items )
				k = TxtComp.IndexOfAny( f + startIndex, _size - startIndex, p, l, false, comp, true );
			if ( k == -1 )
				return -1;
			else
				return k + startIndex;
		}

		/// <summary>
		/// Bounded version of the overload above. Any one character from items at a position in
		/// [startIndex, startIndex + count) can be the hit.
		/// </summary>
		public unsafe int LastIndexOfAny( int startIndex, int count, Ordinal comp,
		                                  char[] items ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			var l = items.Length;
			if ( l == 0 || count == 0 )
				return -1;

			int k;
			fixed( char* f = _items, p = items )
				k = TxtComp.IndexOfAny( f + startIndex, count, p, l, false, comp, true );
			if ( k == -1 )
				return -1;
			else
				return k + startIndex;
		}

		/// <summary>
		/// Pointer form of the character set. lf below 1 is treated as an empty set.
		/// </summary>
		public int LastIndexOfAny( int startIndex,
		                           char* pf, int lf, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( lf < 1 || startIndex == _size )
				return -1;

			int k;
			fixed( char* f = _items )
				k = TxtComp.IndexOfAny( f + startIndex, _size - startIndex, pf, lf, false, comp, true );
			if ( k == -1 )
				return -1;
			else
				return k + startIndex;
		}

		/// <summary>
		/// Pointer set over an explicit window, with the same argument checks as the array version.
		/// </summary>
		public int LastIndexOfAny( int startIndex, int count,
		                           char* pf, int lf, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0  || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( lf < 1 || count == 0 )
				return -1;

			int k;
			fixed( char* f = _items )
				k = TxtComp.IndexOfAny( f + startIndex, count, pf, lf, false, comp, true );
			if ( k == -1 )
				return -1;
			else
				return k + startIndex;
		}

		/// <summary>
		/// Searches the whole buffer, removes the one matched character through RemoveAt and
		/// returns the index where it was. After the removal, that index holds the character that
		/// followed the match.
		/// </summary>
		public int RemoveLastOf( char item, Ordinal comp ) {
			if ( _size == 0 )
				return -1;

			fixed( char* f = _items ) {
				int k = TxtComp.IndexOf( f, _size, item, comp, true );
				// The window starts at zero here, so k is already absolute and needs no offset
				// before RemoveAt.
				if ( k != -1 ) RemoveAt( k );
				return k;
			}
		}

		public int RemoveLastOf( char item,
		                         int startIndex, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( startIndex == _size )
				return -1;

			fixed( char* f = _items ) {
				int k = TxtComp.IndexOf( f + startIndex, _size - startIndex, item, comp, true );
				// k += startIndex inside the call makes both the removal and the return value use
				// the absolute index.
				if ( k != -1 ) RemoveAt( k += startIndex );
				return k;
			}
		}

		/// <summary>
		/// Removes one character found within [startIndex, startIndex + count). For example,
		/// startIndex 3, count 4 and a relative hit of 1 remove position 4 and return 4.
		/// </summary>
		public int RemoveLastOf( char item,
		                         int startIndex, int count, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( count == 0 )
				return -1;

			fixed( char* f = _items ) {
				int k = TxtComp.IndexOf( f + startIndex, count, item, comp, true );
				if ( k != -1 ) RemoveAt( k += startIndex );
				return k;
			}
		}


		/// <summary>
		/// Removes the whole matched span of arr.Length characters through RemoveRange, so the
		/// buffer shrinks by that length.
		/// </summary>
		public int RemoveLastOf( char[] arr, Ordinal comp ) {
			var l = arr.Length;
			var c = _size;
			if ( c == 0 || c < l )
				return -1;

			// Two stacked fixed statements pin the buffer and the pattern for the whole block,
			// including the RemoveRange call.
			fixed( char* p = _items )
			fixed( char* a = arr ) {
				int k = TxtComp.IndexOf( p, c, a, l, false, comp, true );
				if ( k != -1 )
					RemoveRange( k, l );
				return k;
			}
		}

		/// <summary>
		/// Offsetting k before RemoveRange keeps the removed span aligned with the match. With
		/// startIndex 5 and a relative hit of 2, characters from position 7 onward, l of them, are
		/// removed.
		/// </summary>
		public int RemoveLastOf( char[] arr,
		                         int startIndex, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			
			var c = _size - startIndex;
			var l = arr.Length;
			if ( c == 0 || c < l )
				return -1;

			fixed( char* p = _items )
			fixed( char* a = arr ) {
				int k = TxtComp.IndexOf( p + startIndex, c, a, l, false, comp, true );
				if ( k != -1 )
					RemoveRange( k += startIndex, l );
				return k;
			}
		}

		/// <summary>
		/// Bounded span removal. A count shorter than the pattern returns -1 before pinning.
		/// </summary>
		public int RemoveLastOf( char[] arr,
		                         int startIndex, int count, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );

			var l = arr.Length;
			if ( count == 0 || count < l )
				return -1;

			fixed( char* p = _items )
			fixed( char* a = arr ) {
				int k = TxtComp.IndexOf( p + startIndex, count, a, l, false, comp, true );
				if ( k != -1 )
					RemoveRange( k += startIndex, l );
				return k;
			}
		}

		/// <summary>
		/// Pointer pattern over the whole buffer. lf characters are removed at the match, and the
		/// caller keeps pf valid.
		/// </summary>
		public int RemoveLastOf( char* pf, int lf, Ordinal comp ) {
			var c = _size;
			if ( c == 0 || c < lf )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOf( p, c, pf, lf, false, comp, true );
				if ( k != -1 ) 
					RemoveRange( k, lf );
				return k;
			}
		}

		/// <summary>
		/// Pointer pattern from startIndex to the end. The returned value is the absolute start of
		/// the removed span.
		/// </summary>
		public int RemoveLastOf( char* pf, int lf,
		                         int startIndex, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			
			var c = _size - startIndex;
			if ( c == 0 || c < lf )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOf( p + startIndex, c, pf, lf, false, comp, true );
				if ( k != -1 )
					RemoveRange( k += startIndex, lf );
				return k;
			}
			
		}

		/// <summary>
		/// Pointer pattern over an explicit window, with the same checks as the array form.
		/// </summary>
		public int RemoveLastOf( char* pf, int lf,
		                         int startIndex, int count, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( count == 0 || count < lf )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOf( p + startIndex, count, pf, lf, false, comp, true );
				if ( k != -1 )
					RemoveRange( k += startIndex, lf );
				return k;
			}
		}

		/// <summary>
		/// Removes only the single character that matched one of items, not the set. Its index is
		/// returned, or -1 when items or the buffer is empty.
		/// </summary>
		public unsafe int RemoveLastOfAny( Ordinal comp,
		                                   char[] items ) {
			var l = items.Length;
			if ( l == 0 || _size == 0 )
				return -1;
			fixed( char* p = _items )
			fixed( char* a = items ) {
				int k = TxtComp.IndexOfAny( p, _size, a, l, false, comp, true );
				if ( k != -1 ) RemoveAt( k );
				return k;
			}
		}

		/// <summary>
		/// Set match from startIndex to the end, removing one character at the absolute hit.
		/// </summary>
		public int RemoveLastOfAny( int startIndex, Ordinal comp,
		                            char[] items ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			var l = items.Length;
			if ( l == 0 || startIndex == _size )
				return -1;

			fixed( char* f = _items )
			fixed( char* a = items ) {
				var k = TxtComp.IndexOfAny( f + startIndex, _size - startIndex, a, l, false, comp, true );
				if ( k != -1 ) RemoveAt( k += startIndex );
				return k;
			}
		}

		/// <summary>
		/// Set match within [startIndex, startIndex + count), removing one character.
		/// </summary>
		public int RemoveLastOfAny( int startIndex, int count, Ordinal comp,
		                            char[] items ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			var l = items.Length;
			if ( l == 0 || count == 0 )
				return -1;

			fixed( char* f = _items )
			fixed( char* a = items ) {
				var k = TxtComp.IndexOfAny( f + startIndex, count, a, l, false, comp, true );
				if ( k != -1 ) RemoveAt( k += startIndex );
				return k;
			}
		}

		/// <summary>
		/// Pointer set over the whole buffer. lf below 1 or an empty buffer returns -1.
		/// </summary>
		public int RemoveLastOfAny( char* pf, int lf, Ordinal comp ) {
			var c = _size;
			if ( lf < 1 || c == 0 )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOfAny( p, c, pf, lf, false, comp, true );
				if ( k != -1 )
					RemoveAt( k );
				return k;
			}
		}

		/// <summary>
		/// Pointer set from startIndex. c == 0 covers startIndex equal to _size.
		/// </summary>
		public int RemoveLastOfAny( int startIndex, char* pf, int lf, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );

			var c = _size - startIndex;
			if ( lf < 1 || c == 0 )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOfAny( p + startIndex, c, pf, lf, false, comp, true );
				if ( k != -1 )
					RemoveAt( k += startIndex );
				return k;
			}
		}

		/// <summary>
		/// Pointer set over an explicit window, removing the one matching character.
		/// </summary>
		public int RemoveLastOfAny( int startIndex, int count, char* pf, int lf, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY  );
			if ( lf < 1 || count == 0 )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOfAny( p + startIndex, count, pf, lf, false, comp, true );
				if ( k != -1 )
					RemoveAt( k += startIndex );
				return k;
			}
		}

		/// <summary>
		/// Forward counterpart of RemoveLastOf(char, Ordinal): it passes false as the final TxtComp
		/// flag, the value the non-Last overloads pass.
		/// </summary>
		public int RemoveOf( char item, Ordinal comp ) {
			if ( _size == 0 )
				return -1;

			fixed( char* f = _items ) {
				int k = TxtComp.IndexOf( f, _size, item, comp, false );
				if ( k != -1 )
					RemoveAt( k );
				return k;
			}
		}

		/// <summary>
		/// Removes one matching character found from startIndex to the end and returns its absolute
		/// index.
		/// </summary>
		public int RemoveOf( char item, int startIndex, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( startIndex == _size )
				return -1;

			fixed( char* f = _items ) {
				int k = TxtComp.IndexOf( f + startIndex, _size - startIndex, item, comp, false );
				if ( k != -1 )
					RemoveAt( k += startIndex );
				return k;
			}
		}

		/// <summary>
		/// Removes one matching character found within the count-long window at startIndex.
		/// </summary>
		public int RemoveOf( char item, int startIndex, int count, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( count == 0 )
				return -1;

			fixed( char* f = _items ) {
				int k = TxtComp.IndexOf( f + startIndex, count, item, comp, false );
				if ( k != -1 ) RemoveAt( k += startIndex );
				return k;
			}
		}

		/// <summary>
		/// Removes the span matched by arr, l characters long, from the whole buffer.
		/// </summary>
		public unsafe int RemoveOf( char[] arr, Ordinal comp ) {
			var l = arr.Length;
			var c = _size;
			if ( c == 0 || c < l )
				return -1;

			fixed( char* p = _items )
			fixed( char* a = arr ) {
				var k = TxtComp.IndexOf( p, c, a, l, false, comp, false );
				if ( k != -1 )
					RemoveRange( k, l );
				return k;
			}
		}

		/// <summary>
		/// Span removal from startIndex to the end. c &lt; l rejects patterns longer than what
		/// remains.
		/// </summary>
		public int RemoveOf( char[] arr,
		                     int startIndex, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );

			var c = _size - startIndex;
			var l = arr.Length;
			if ( c == 0 || c < l )
				return -1;

			fixed( char* p = _items )
			fixed( char* a = arr ) {
				int k = TxtComp.IndexOf( p + startIndex, c, a, l, false, comp, false );
				if ( k != -1 )
					RemoveRange( k += startIndex, l );
				return k;
			}
		}

		/// <summary>
		/// Span removal within an explicit window, with the absolute index applied before
		/// RemoveRange.
		/// </summary>
		public int RemoveOf( char[] arr, int startIndex, int count, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			
			var l = arr.Length;
			if ( count == 0 || count < l )
				return -1;

			fixed( char* p = _items )
			fixed( char* a = arr ) {
				var k = TxtComp.IndexOf( p + startIndex, count, a, l, false, comp, false );
				if ( k != -1 )
					RemoveRange( k += startIndex, l );
				return k;
			}
		}

		/// <summary>
		/// Pointer pattern, whole buffer. lf characters are removed at the match.
		/// </summary>
		public int RemoveOf( char* pf, int lf, Ordinal comp ) {
			var c = _size;
			if ( c == 0 || c < lf )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOf( p, c, pf, lf, false, comp, false );
				if ( k != -1 )
					RemoveRange( k, lf );
				return k;
			}
		}

		/// <summary>
		/// Pointer pattern from startIndex. The returned index is absolute.
		/// </summary>
		public int RemoveOf( char* pf, int lf,
		                     int startIndex, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			
			var c = _size - startIndex;
			if ( c == 0 || c < lf )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOf( p + startIndex, c, pf, lf, false, comp, false );
				if ( k != -1 )
					RemoveRange( k += startIndex, lf );
				return k;
			}
			
		}

		/// <summary>
		/// Pointer pattern within [startIndex, startIndex + count).
		/// </summary>
		public int RemoveOf( char* pf, int lf,
		                     int startIndex, int count, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( count == 0 || count < lf )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOf( p + startIndex, count, pf, lf, false, comp, false );
				if ( k != -1 )
					RemoveRange( k += startIndex, lf );
				return k;
			}
		}

		/// <summary>
		/// Removes the single character that matched any of items, searching with the false flag
		/// over the whole buffer.
		/// </summary>
		public unsafe int RemoveOfAny( Ordinal comp,
		                               char[] items ) {
			var l = items.Length;
			if ( l == 0 || _size == 0 )
				return -1;
			fixed( char* p = _items )
			fixed( char* a = items ) {
				int k = TxtComp.IndexOfAny( p, _size, a, l, false, comp, false );
				if ( k != -1 ) RemoveAt( k );
				return k;
			}
		}

		/// <summary>
		/// Set match from startIndex to the end. An empty items array returns -1.
		/// </summary>
		public int RemoveOfAny( int startIndex, Ordinal comp,
		                        char[] items ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			var l = items.Length;
			if ( l == 0 || startIndex == _size )
				return -1;

			fixed( char* f = _items )
			fixed( char* a = items ) {
				var k = TxtComp.IndexOfAny( f + startIndex, _size - startIndex, a, l, false, comp, false );
				if ( k != -1 ) RemoveAt( k += startIndex );
				return k;
			}
		}

		/// <summary>
		/// Set match within an explicit window, removing one character.
		/// </summary>
		public int RemoveOfAny( int startIndex, int count, Ordinal comp,
		                        char[] items ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			var l = items.Length;
			if ( l == 0 || count == 0 )
				return -1;

			fixed( char* f = _items )
			fixed( char* a = items ) {
				var k = TxtComp.IndexOfAny( f + startIndex, count, a, l, false, comp, false );
				if ( k != -1 ) RemoveAt( k += startIndex );
				return k;
			}
		}

		/// <summary>
		/// Pointer set over the whole buffer, removing one character at the hit.
		/// </summary>
		public int RemoveOfAny( char* pf, int lf, Ordinal comp ) {
			var c = _size;
			if ( lf < 1 ||c == 0 )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOfAny( p, c, pf, lf, false, comp, false );
				if ( k != -1 )
					RemoveAt( k );
				return k;
			}
		}

		/// <summary>
		/// Pointer set from startIndex. The hit is converted to an absolute index before RemoveAt.
		/// </summary>
		public int RemoveOfAny( int startIndex, char* pf, int lf, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );

			var c = _size - startIndex;
			if ( lf < 1 || c == 0 )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOfAny( p + startIndex, c, pf, lf, false, comp, false );
				if ( k != -1 )
					RemoveAt( k += startIndex );
				return k;
			}
		}

		/// <summary>
		/// Pointer set over an explicit window, with the same checks as the other bounded
		/// overloads.
		/// </summary>
		public int RemoveOfAny( int startIndex, int count, char* pf, int lf, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY  );
			if ( lf < 1 || count == 0 )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOfAny( p + startIndex, count, pf, lf, false, comp, false );
				if ( k != -1 )
					RemoveAt( k += startIndex );
				return k;
			}
		}

		/// <summary>
		/// Overwrites the matched character with rep in place. The buffer length does not change,
		/// and no other SB method is called.
		/// </summary>
		public int ReplaceLastOf( char item, char rep, Ordinal comp ) {
			if ( _size == 0 )
				return -1;

			fixed( char* f = _items ) {
				int k = TxtComp.IndexOf( f, _size, item, comp, true );
				if ( k != -1 )
					f[k] = rep;
				return k;
			}
		}

		/// <summary>
		/// In-place replacement from startIndex. The offset is added inside the index expression so
		/// the write lands at the absolute position, which is also returned.
		/// </summary>
		public int ReplaceLastOf( char item, char rep,
		                          int startIndex, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( startIndex == _size )
				return -1;

			fixed( char* f = _items ) {
				int k = TxtComp.IndexOf( f + startIndex, _size - startIndex, item, comp, true );
				if ( k != -1 )
					f[k += startIndex] = rep;
				return k;
			}
		}

		/// <summary>
		/// In-place replacement within [startIndex, startIndex + count).
		/// </summary>
		public int ReplaceLastOf( char item, char rep,
		                          int startIndex, int count, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( count == 0 )
				return -1;

			fixed( char* f = _items ) {
				int k = TxtComp.IndexOf( f + startIndex, count, item, comp, true );
				if ( k != -1 )
					f[k += startIndex] = rep;
				return k;
			}
		}

		/// <summary>
		/// Here f is the search array and r the replacement, and t is the pinned pointer to f.
		/// ReplaceRange receives the match start, the matched length l and r, and the method
		/// returns the index where the matched span began.
		/// </summary>
		public int ReplaceLastOf( char[] f, char[] r, Ordinal comp ) {
			var l = f.Length;
			var c = _size;
			if ( c == 0 || c < l )
				return -1;

			fixed( char* p = _items )
			fixed( char* t = f ) {
				int k = TxtComp.IndexOf( p, c, t, l, false, comp, true );
				if ( k != -1 )
					ReplaceRange( k, l, r );
				return k;
			}
		}

		/// <summary>
		/// Span replacement from startIndex to the end, with k made absolute before ReplaceRange.
		/// </summary>
		public int ReplaceLastOf( char[] f, char[] r,
		                          int startIndex, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );

			var c = _size - startIndex;
			var l = f.Length;
			if ( c == 0 || c < l )
				return -1;

			fixed( char* p = _items )
			fixed( char* t = f ) {
				int k = TxtComp.IndexOf( p + startIndex, c, t, l, false, comp, true );
				if ( k != -1 )
					ReplaceRange( k += startIndex, l, r );
				return k;
			}
		}

		/// <summary>
		/// Span replacement within an explicit window. A count shorter than f returns -1.
		/// </summary>
		public int ReplaceLastOf( char[] f, char[] r,
		                          int startIndex, int count, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );

			var l = f.Length;
			if ( count == 0 || count < l )
				return -1;

			fixed( char* p = _items )
			fixed( char* t = f ) {
				int k = TxtComp.IndexOf( p + startIndex, count, t, l, false, comp, true );
				if ( k != -1 )
					ReplaceRange( k += startIndex, l, r );
				return k;
			}
		}

		/// <summary>
		/// Pointer form: pf and lf give the pattern, and pr and lr give the replacement. The caller
		/// must keep both pointers valid through the call.
		/// </summary>
		public int ReplaceLastOf( char* pf, int lf, char* pr, int lr, Ordinal comp ) {
			var c = _size;
			if ( c == 0 || c < lf )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOf( p, c, pf, lf, false, comp, true );
				if ( k != -1 )
					ReplaceRange( k, lf, pr, lr );
				return k;
			}
		}

		/// <summary>
		/// Pointer replacement from startIndex. c &lt; lf rejects a pattern longer than the rest of
		/// the buffer.
		/// </summary>
		public int ReplaceLastOf( char* pf, int lf, char* pr, int lr,
		                          int startIndex, Ordinal comp ) {
			if ( startIndex > _size || startIndex < 0 )
				throw new ArgumentOutOfRangeException( "startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			
			var c = _size - startIndex;
			if ( c == 0 || c < lf )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOf( p + startIndex, c, pf, lf, false, comp, true );
				if ( k != -1 )
					ReplaceRange( k += startIndex, lf, pr, lr );
				return k;
			}
			
		}

		/// <summary>
		/// Pointer replacement within [startIndex, startIndex + count). The returned index is the
		/// absolute start of the replaced span.
		/// </summary>
		public int ReplaceLastOf( char* pf, int lf,
		                          char* pr, int lr,
		                          int startIndex, int count, Ordinal comp ) {
			if ( startIndex + count > _size || startIndex < 0 || count < 0 )
				throw new ArgumentOutOfRangeException( "startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY );
			if ( count == 0 || count < lf )
				return -1;

			fixed( char* p = _items ) {
				int k = TxtComp.IndexOf( p + startIndex, count, pf, lf, false, comp, true );
				if ( k != -1 )
					ReplaceRange( k += startIndex, lf, pr, lr );
				return k;
			}
		}

		/// <summary>
		/// Overwrites the single character that matched one of items with rep, searching the whole
		/// buffer with the true flag. An empty set or an empty buffer returns -1.
		/// </summary>
		public unsafe int ReplaceLastOfAny( char rep,
		                                    Ordinal comp, char[] items ) {
			var l = items.Length;
			if ( l == 0 || _size == 0  )
				return -1;

			fixed( char* p = _items )
			fixed( char* a = items ) {
				int k = TxtComp.IndexOfAny( p, _size, a, l, false, comp, true );
				if ( k != -1 ) p[k] = rep;
				return k;
			}
		}
	}
}
