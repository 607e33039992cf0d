using System;
using LorviTro.Lit;

namespace LorviTro.Col
{
	/// <summary>
	/// <c>char</c> collection
	/// </summary>
	/// <remarks>See also <c>StringBuilder</c></remarks>
	public sealed partial class Chars
	{
		#region Comp functions

		/// <summary>
		/// Compares to other collection
		/// </summary>
		/// <param name="col2">The <c>Chars</c> collection to compare to</param>
		/// <returns>A 32-bit signed integer that indicates the relative order of the collections, 
		/// comparing the elements until a mismatch is encountered</returns>
		public unsafe int CompareTo(Chars col2)
		{
            // The same instance is equal to itself, and a null argument sorts before any instance,
            // even an empty one.
            if(object.ReferenceEquals(this,col2))
                return 0;
            if(col2 == null)
                return 1;

            // Empty collections are settled before pinning. Both empty gives 0, and an empty side
            // sorts before any non-empty one.
            if (col2._size == 0)
                return _size == 0 ? 0 : 1;
            if (_size == 0)
                return -1;

            int check;
            int idx;

            // idx holds the result if the shared prefix matches: the shorter collection sorts
            // first. For example, "ab" against "abc" compares 2 characters, finds no mismatch and
            // returns -1.
            if (col2._size > _size)
            {
                check = _size;
                
                idx = -1;
            }
            else if (col2._size != _size)
            {
                check = col2._size;

                idx = 1;
            }
            else
            {
                check = _size;
                
                idx = 0;
            }

            // The shared prefix is scanned by Mem.Comp.Compare, which returns -1 when all check
            // characters match and otherwise the index of the first mismatch. A mismatch inside
            // the prefix decides the order; only a full match falls back to the length result held
            // in idx.
            fixed(char* pf = _items)
            fixed(char* lpf = col2._items)
            {
            	check = Mem.Comp.Compare(pf,lpf,check);
            	
            	if (check == -1)
            		return idx;
            	// check is a mismatch index below the compared length, so both reads stay inside
            	// the live part of each buffer.
            	return pf[check] < lpf[check] ? -1 : 1;
            }
		}

		/// <summary>
		/// Compares to an array
		/// </summary>
		/// <param name="array2">The <c>char[]</c> array to compare to</param>
		/// <returns>A 32-bit signed integer that indicates the relative order of the collection and the array, 
		/// comparing the elements until a mismatch is encountered</returns>
		public unsafe int CompareTo(char[] array2)
		{
			if (array2 == null)
                return 1;
                
            int count = array2.Length;
            
            // An empty array sorts before any non-empty collection and equals an empty one.
            if (count == 0)
                return _size == 0 ? 0 : 1;
            if (_size == 0)
                return -1;

			int idx;

            // If the array is longer, only _size characters are compared and a full match means
            // this collection sorts first (-1). If it is shorter, its own length bounds the scan
            // and a full match gives 1.
            if (count > _size)
            {
                count = _size;
                
                idx = -1;
            }
            else if (count != _size)
            {
                idx = 1;
            }
            else
            {
                idx = 0;
            }

            // Pinning both buffers keeps the garbage collector from moving them while raw pointers
            // into them are in use.
            fixed(char* pf = _items)
            fixed(char* lpf = array2)
            {
            	count = Mem.Comp.Compare(pf,lpf,count);
            	
            	if (count == -1)
            		return idx;
            	return pf[count] < lpf[count] ? -1 : 1;
            }
		}

		/// <summary>
		/// Compares to an array
		/// </summary>
		/// <param name="array2">The <c>char[]</c> array to compare to</param>
		/// <param name="startIndex">The zero-based character position to start from</param>
		/// <param name="arrIndex">The zero-based index position to start from</param>
		/// <returns>A 32-bit signed integer that indicates the relative order of the collection and the array, 
		/// comparing the elements until a mismatch is encountered</returns>
		public unsafe int CompareTo(char[] array2, int startIndex, int arrIndex)
		{
			// Negative offsets are rejected. An offset at or past the end makes that side an empty
			// range, handled below.
			if (startIndex < 0 || arrIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex,arrIndex",Errors.NEGATIVE);
                
            int count = array2.Length;
            
            if (arrIndex >= count)
                return startIndex >= _size ? 0 : 1;

            if (startIndex >= _size)
                return -1;
			
			// check is the length of the remaining range of this collection, and count becomes the
			// remaining length of the array. Subtracting inside the condition keeps the array
			// remainder for the branches that follow. For example, _size 10 with startIndex 4
			// gives check 6; an array of 8 with arrIndex 3 gives count 5, so 5 characters are
			// compared and a full match returns 1.
			int check = _size - startIndex;
			int idx;

            if (check < (count -= arrIndex))
            {
                idx = -1;
            }
            else if (check != count)
            {
                check = count;
                
                idx = 1;
            }
            else
            {
                idx = 0;
            }
			
			fixed(char* pf = _items)
            fixed(char* lpf = array2)
            {
            	check = Mem.Comp.Compare(pf+startIndex,lpf+arrIndex,check);
            	
            	if (check == -1)
            		return idx;
            	// The mismatch index is relative to both start offsets, so each offset is added
            	// back before the two characters are read.
            	return pf[startIndex+check] < lpf[arrIndex+check] ? -1 : 1;
            }
		}

		/// <summary>
		/// Compares to an array
		/// </summary>
		/// <param name="array2">The <c>char[]</c> array to compare to</param>
		/// <param name="startIndex">The zero-based character position to start from</param>
		/// <param name="arrIndex">The zero-based index position to start from</param>
		/// <param name="count">The maximum number of characters to compare</param>
		/// <returns>A 32-bit signed integer that indicates the relative order of the collection and the array, 
		/// comparing the elements until a mismatch is encountered</returns>
		public unsafe int CompareTo(char[] array2, int startIndex, int arrIndex, int count)
		{
			if (startIndex < 0 || arrIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex,arrIndex",Errors.NEGATIVE);
            // A zero count compares nothing and is reported as equal before any range check. A
            // negative count throws.
            if (count < 1)
            {
            	if (count == 0)
	                return 0;
	            throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
	        }
            int len = array2.Length;
            
            if (arrIndex >= len)
                return startIndex >= _size ? 0 : 1;

            if (startIndex >= _size)
                return -1;

			// len is the characters left in the array after arrIndex, and check is those left in
			// this collection after startIndex. The branches below reduce count to the smallest of
			// count, check and len.
			len -= arrIndex;
			
			int check = _size - startIndex;
			int idx;

			// idx is nonzero only when a side runs out before count is reached. If both ranges
			// reach count, the result is 0 even when more characters follow. For example, check 3,
			// len 5, count 4 compares 3 and a full match gives -1 because this side ended first.
			if (check < count)
			{
				if (len < count)
				{
					if (check < len)
					{
						count = check;

			            idx = -1;
			        }
			        else if (check != len)
			        {
			            count = len;

			            idx = 1;
			        }
			        else
			        {
			            count = check;

			            idx = 0;
			        }
				}
				else
				{
		            count = check;

		            idx = -1;
				}
			}
			else
			{
				// This collection has at least count characters left, so only a shorter array
				// remainder can end the comparison early. That case gives 1 on a full prefix
				// match.
				if (len < count)
				{
		            count = len;

		            idx = 1;
				}
				else
				{
		            idx = 0;
				}
			}

			fixed(char* pf = _items)
            fixed(char* lpf = array2)
            {
            	count = Mem.Comp.Compare(pf+startIndex,lpf+arrIndex,count);
            	
            	if (count == -1)
            		return idx;
            	return pf[startIndex+count] < lpf[arrIndex+count] ? -1 : 1;
            }
		}
		
		/// <summary>
		/// Compares to a pointer array
		/// </summary>
		/// <param name="p2">The <c>char[]</c> array to compare to</param>
		/// <param name="startIndex">The zero-based character position to start from</param>
		/// <param name="count">The maximum number of characters to compare</param>
		/// <returns>A 32-bit signed integer that indicates the relative order of the collection and the array, 
		/// comparing the elements until a mismatch is encountered</returns>
		public unsafe int CompareTo(char* p2, int startIndex, int count)
		{
			// The pointer side has no known length; the caller must supply at least count readable
			// characters at p2.
			if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);
            if (count < 1)
            {
            	if (count == 0)
	                return 0;
	            throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
	        }
            
            if (startIndex >= _size)
                return -1;

			int check = _size - startIndex;
			int idx;

			// Only this collection's remainder can be shorter than count. A full match over a
			// shorter remainder gives -1, otherwise 0.
			if (check < count)
			{
	            count = check;

	            idx = -1;
	        }
	        else
	        {
	            idx = 0;
	        }

			fixed(char* pf = _items)
            {
            	count = Mem.Comp.Compare(pf+startIndex,p2,count);
            	
            	if (count == -1)
            		return idx;
            	return pf[startIndex+count] < p2[count] ? -1 : 1;
            }
		}
		
		#endregion
		
		#region Search
		
		/// <summary>
		/// Determines whether an element is in the colletion
		/// </summary>
		/// <param name="item">The object to locate in the collection</param>
		/// <param name="last">Determines <c>true</c> for search from end, <c>false</c> for search from start</param>
		/// <returns>True if item is found in the collection; otherwise, false</returns>
		public unsafe bool Contains(char item, bool last)
		{
			if (_size == 0)
				return false;
			// Both search directions give the same yes/no answer. The last flag only chooses
			// whether the scan starts from the end or from the start.
			fixed(char* pf = _items)
			    return last ? Mem.Comp.LastIndexOf(pf,_size,item) != -1 :
			                  Mem.Comp.Exist(pf,_size,item);
		}
		
		/// <summary>
		/// Counts the occurrences of an item
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <returns>The number of occurrences of an item</returns>
		public unsafe int CountOf(char item, int startIndex)
		{
			// startIndex may equal _size, which means an empty range with zero matches. Only
			// values past the end or negative ones throw.
			if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size)
				return 0;
			fixed(char* pf = _items)
			    return Mem.Comp.Count(pf + startIndex, _size - startIndex,item);
		}
		
		/// <summary>
		/// Counts the occurrences of an item
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="count">The number of characters of range to search.</param>
		/// <returns>The number of occurrences of an item</returns>
		public unsafe int CountOf(char item, int startIndex, int count)
		{
			// The range startIndex..startIndex+count must lie inside the live characters. count 0
			// is allowed and matches nothing.
			if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0)
				return 0;
			fixed(char* pf = _items)
			    return Mem.Comp.Count(pf + startIndex, count,item);
		}
		
		/// <summary>
		/// Counts the occurrences of the items
		/// </summary>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="items">The array of the item to locate in the collection.</param>
		/// <returns>The number of occurrences of the items</returns>
		public unsafe int CountOfAny(int startIndex,char[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// An empty set of characters to look for matches nothing. A null items array throws on
			// Length before any search.
			int lf = items.Length;
            if (lf == 0 || startIndex == _size)
				return 0;
			fixed(char* pf = _items, lpf = items)
			    return Mem.Comp.CountAny(pf + startIndex, _size - startIndex,lpf,lf,false);
		}
		
		/// <summary>
		/// Counts the occurrences of the items
		/// </summary>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="count">The number of characters of range to search.</param>
		/// <param name="items">The array of the item to locate in the collection.</param>
		/// <returns>The number of occurrences of the items</returns>		
		public unsafe int CountOfAny(
			int startIndex,
			int count,
			char[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf = items.Length;
            if (lf == 0 || count == 0)
				return 0;
            fixed(char* pf = _items, lpf = items)
		       	return Mem.Comp.CountAny(pf + startIndex,count,lpf,lf,false);
		}

		/// <summary>
		/// Counts the occurrences of the items
		/// </summary>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="pf">The first address of the items to search in memory</param>
		/// <param name="lf">The count of items</param>
		/// <returns>The number of occurrences of the items</returns>
		public unsafe int CountOfAny(int startIndex, char* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// A non-positive lf is taken as an empty set of characters to look for rather than an
			// error.
			if (lf < 1 || startIndex == _size)
				return 0;
			fixed(char* lpf = _items)
			    return Mem.Comp.CountAny(lpf + startIndex, _size - startIndex, pf ,lf, false);
		}
		
		/// <summary>
		/// Counts the occurrences of the items
		/// </summary>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="count">The number of characters of range to search.</param>
		/// <param name="pf">The first address of the items to search in memory</param>
		/// <param name="lf">The count of items</param>
		/// <returns>The number of occurrences of the items</returns>		
		public unsafe int CountOfAny(
			int startIndex,
			int count,
			char* pf,int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0)
				return 0;
            fixed(char* lpf = _items)
		       	return Mem.Comp.CountAny(lpf + startIndex,count,pf,lf,false);
		}

		
		/// <summary>
		/// Determines whether the contained elements are same as <c>col2</c>
		/// </summary>
		/// <param name="col2">The collection to compare with</param>
		/// <returns>True in case of the contained elements are same as <c>col2</c>; otherwise, false</returns>
		public unsafe bool Equals(Chars col2)
		{
			if (object.ReferenceEquals(this,col2))
                return true;
            if (col2 == null || 
                _size != col2._size)
                return false;
            
            // Sizes are already equal here, so a single-character buffer needs only one direct
            // comparison and pinning is skipped. Zero sizes are equal.
            if (_size < 2) // That we know _size == col2._size
                return _size == 0 || _items[0] == col2._items[0];

            fixed(char* pf = _items)
            fixed(char* lpf = col2._items)
                return Mem.Comp.Equal(pf, lpf,_size);            
		}
		
		public unsafe bool Equals(char[] array2)
		{
			int count = array2.Length;
            
            // An empty array counts as equal to any collection. A single character is compared
            // directly without pinning, after checking that the collection is not empty.
            if (count < 2)
                return count == 0 || (_size != 0 && array2[0] == _items[0]);
            
            // The array is compared against the first count characters of the collection, and an
            // array longer than the collection can never match.
            if (count > _size)
                return false;
            
            fixed(char* pf = _items)
            fixed(char* lpf = array2)
                return Mem.Comp.Equal(pf, lpf, count);            
		}

		public unsafe bool Equals(char[] array2, int startIndex)
		{
			if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);
                
            int count = array2.Length;
            
            // A single character is matched at startIndex only if that index is inside the live
            // range.
            if (count < 2)
                return count == 0 || (_size > startIndex && array2[0] == _items[startIndex]);
            
            // The array must fit entirely within the range that starts at startIndex.
            if (startIndex + count > _size)
                return false;
            
            fixed(char* pf = _items)
            fixed(char* lpf = array2)
                return Mem.Comp.Equal(pf + startIndex, lpf, count);            
		}

		public unsafe bool Equals(char* p2, int count)
		{
			// count 1 reads only *p2, count 0 always matches, and a negative count throws.
			if (count < 2)
			{
				if (count == 1)
					return _size != 0 && _items[0] == *p2;
				if (count == 0)
					return true;
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			}
			
            if (count > _size)
                return false;

            fixed(char* pf = _items)
                return Mem.Comp.Equal(pf, p2, count);            
		}
		
		public unsafe bool Equals(char* p2, int startIndex, int count)
		{
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);

			// startIndex was checked for sign above. Here it is checked against _size only for the
			// single-character case, and for longer counts by the range test below.
			if (count < 2)
			{
				if (count == 1)
					return _size > startIndex && _items[startIndex] == *p2;
				if (count == 0)
					return true;
				throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);
			}
			
            if (startIndex + count > _size)
                return false;
            
            fixed(char* pf = _items)
                return Mem.Comp.Equal(pf + startIndex, p2, count);            
		}
		
		
		/// <summary>
		/// Searches for the specified item and returns the index of the first occurrence within the range of elements in the array that starts at the specified index and contains the specified number of characters.
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <returns>The zero-based index of the first occurrence of the character in the range of characters that starts at <c>startIndex</c>.  -1 if the character is not found in the range of characters.</returns>
		public unsafe int IndexOf(char item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A start equal to _size is a valid empty range and simply finds nothing.
            if (startIndex == _size)
				return -1;

			int pos;
			fixed(char* pf = _items)
			    pos = Mem.Comp.IndexOf(pf + startIndex, _size - startIndex,item);
			// The search ran on a pointer offset by startIndex, so a found position is relative to
			// the range and startIndex is added to return an index into the whole collection.
			return pos == -1 ? -1 : pos + startIndex;
		}
		
		/// <summary>
		/// Searches for the specified item and returns the index of the first occurrence within the range of elements in the array that starts at the specified index and contains the specified number of characters.
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="count">The number of characters of range to search.</param>
		/// <returns>The zero-based index of the first occurrence of the character in the range of characters that starts at <c>startIndex</c> and contains <c>count</c> number of characters.  -1 if the character is not found in the range of characters.</returns>
		public unsafe int IndexOf(char item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0)
				return -1;
			
			int pos;
			fixed(char* pf = _items)
			    pos = Mem.Comp.IndexOf(pf + startIndex, count,item);
			return pos == -1 ? -1 : pos + startIndex;
		}

		/// <summary>
		/// Searches for any of the specified item and returns the index of the first occurrence within the range of elements in the array that starts at the specified index.
		/// </summary>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="items">The array of the item to locate in the collection.</param>
		/// <returns>The zero-based index of the first occurrence of any item in the range of characters that starts at <c>startIndex</c>.  -1 if the character is not found in the range of characters.</returns>
		public unsafe int IndexOfAny(int startIndex,char[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf = items.Length;
            if (lf == 0 || startIndex == _size)
				return -1;
			
			int pos;
			fixed(char* pf = _items, lpf = items)
			    pos = Mem.Comp.IndexOfAny(pf + startIndex, _size - startIndex,lpf,lf,false);
			return pos == -1 ? -1 : pos + startIndex;
		}
		
		/// <summary>
		/// Searches for any of the specified item and returns the index of the first occurrence within the range of elements in the array that starts at the specified index and contains the specified number of characters.
		/// </summary>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="count">The number of characters of range to search.</param>
		/// <param name="items">The array of the item to locate in the collection.</param>
		/// <returns>The zero-based index of the first occurrence of any item in the range of characters that starts at <c>startIndex</c> and contains <c>count</c> number of characters.  -1 if the character is not found in the range of characters.</returns>		
		public unsafe int IndexOfAny(
			int startIndex,
			int count,
			char[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf = items.Length;
            if (lf == 0 || count == 0)
				return -1;
			
			int pos;
            fixed(char* pf = _items, lpf = items)
		       	pos = Mem.Comp.IndexOfAny(pf + startIndex,count,lpf,lf,false);
		    return pos == -1 ? -1 : pos + startIndex;
		}

		/// <summary>
		/// Searches for any of the specified item and returns the index of the first occurrence within the range of elements in the array that starts at the specified index.
		/// </summary>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="pf">The first address of the items to search in memory</param>
		/// <param name="lf">The count of items</param>
		/// <returns>The zero-based index of the first occurrence of any item in the range of characters that starts at <c>startIndex</c>.  -1 if the character is not found in the range of characters.</returns>
		public unsafe int IndexOfAny(int startIndex, char* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size)
				return -1;
			int pos;
			fixed(char* lpf = _items)
			    pos = Mem.Comp.IndexOfAny(lpf + startIndex, _size - startIndex, pf, lf, false);
			return pos == -1 ? -1 : pos + startIndex;
		}
		
		/// <summary>
		/// Searches for any of the specified item and returns the index of the first occurrence within the range of elements in the array that starts at the specified index and contains the specified number of characters.
		/// </summary>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="count">The number of characters of range to search.</param>
		/// <param name="pf">The first address of the items to search in memory</param>
		/// <param name="lf">The count of items</param>
		/// <returns>The zero-based index of the first occurrence of any item in the range of characters that starts at <c>startIndex</c> and contains <c>count</c> number of characters.  -1 if the character is not found in the range of characters.</returns>		
		public unsafe int IndexOfAny(
			int startIndex,
			int count,
			char* pf,int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0)
				return -1;
			
			int pos;
            fixed(char* lpf = _items)
		       	pos = Mem.Comp.IndexOfAny(lpf + startIndex,count,pf,lf,false);
		    return pos == -1 ? -1 : pos + startIndex;
		}
		
		/// <summary>
		/// Searches for the specified item and returns the last index of an occurrence within the range of elements in the array that starts at the specified index.
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <returns>The zero-based index of the last occurrence of the character in the range of characters that starts at <c>startIndex</c>.  -1 if the character is not found in the range of characters.</returns>
		public unsafe int LastIndexOf(char item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size)
				return -1;

			int pos;
			fixed(char* pf = _items)
			    pos = Mem.Comp.LastIndexOf(pf + startIndex, _size - startIndex,item);
			return pos == -1 ? -1 : pos + startIndex;
		}
		
		/// <summary>
		/// Searches for the specified item and returns the last index of an occurrence within the range of elements in the array that starts at the specified index and contains the specified number of characters.
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="count">The number of characters of range to search.</param>
		/// <returns>The zero-based index of the last occurrence of the character in the range of characters that starts at <c>startIndex</c> and contains <c>count</c> number of characters.  -1 if the character is not found in the range of characters.</returns>
		public unsafe int LastIndexOf(char item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0)
				return -1;
			
			int pos;
			fixed(char* pf = _items)
			    pos = Mem.Comp.LastIndexOf(pf + startIndex, count,item);
			return pos == -1 ? -1 : pos + startIndex;
		}

		/// <summary>
		/// Searches for any of the specified item and returns the last index of an occurrence within the range of elements in the array that starts at the specified index.
		/// </summary>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="items">The array of the item to locate in the collection.</param>
		/// <returns>The zero-based index of the last occurrence of any item in the range of characters that starts at <c>startIndex</c>.  -1 if the character is not found in the range of characters.</returns>
		public unsafe int LastIndexOfAny(int startIndex,char[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf = items.Length;
            if (lf == 0 || startIndex == _size)
				return -1;
			
			int pos;
			fixed(char* pf = _items, lpf = items)
			    pos = Mem.Comp.LastIndexOfAny(pf + startIndex, _size - startIndex,lpf,lf,false);
			return pos == -1 ? -1 : pos + startIndex;
		}
		
		/// <summary>
		/// Searches for any of the specified item and returns the last index of an occurrence within the range of elements in the array that starts at the specified index and contains the specified number of characters.
		/// </summary>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="count">The number of characters of range to search.</param>
		/// <param name="items">The array of the item to locate in the collection.</param>
		/// <returns>The zero-based index of the last occurrence of any item in the range of characters that starts at <c>startIndex</c> and contains <c>count</c> number of characters.  -1 if the character is not found in the range of characters.</returns>		
		public unsafe int LastIndexOfAny(
			int startIndex,
			int count,
			char[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf = items.Length;
            if (lf == 0 || count == 0)
				return -1;
			
			int pos;
            fixed(char* pf = _items, lpf = items)
		       	pos = Mem.Comp.LastIndexOfAny(pf + startIndex,count,lpf,lf,false);
		    return pos == -1 ? -1 : pos + startIndex;
		}

		/// <summary>
		/// Searches for any of the specified item and returns the last index of an occurrence within the range of elements in the array that starts at the specified index.
		/// </summary>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="pf">The first address of the items to search in memory</param>
		/// <param name="lf">The count of items</param>
		/// <returns>The zero-based index of the last occurrence of any item in the range of characters that starts at <c>startIndex</c>.  -1 if the character is not found in the range of characters.</returns>
		public unsafe int LastIndexOfAny(int startIndex, char* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (lf < 1 || startIndex == _size)
				return -1;
			int pos;
			fixed(char* lpf = _items)
			    pos = Mem.Comp.LastIndexOfAny(lpf + startIndex, _size - startIndex, pf, lf, false);
			return pos == -1 ? -1 : pos + startIndex;
		}
		
		/// <summary>
		/// Searches for any of the specified item and returns the last index of an occurrence within the range of elements in the array that starts at the specified index and contains the specified number of characters.
		/// </summary>
		/// <param name="startIndex">The starting index of the search.</param>
		/// <param name="count">The number of characters of range to search.</param>
		/// <param name="pf">The first address of the items to search in memory</param>
		/// <param name="lf">The count of items</param>
		/// <returns>The zero-based index of the last occurrence of any item in the range of characters that starts at <c>startIndex</c> and contains <c>count</c> number of characters.  -1 if the character is not found in the range of characters.</returns>		
		public unsafe int LastIndexOfAny(
			int startIndex,
			int count,
			char* pf,int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0)
				return -1;
			
			int pos;
            fixed(char* lpf = _items)
		       	pos = Mem.Comp.LastIndexOfAny(lpf + startIndex,count,pf,lf,false);
		    return pos == -1 ? -1 : pos + startIndex;
		}

		/// <summary>
		/// Removes all ocurrences of an item
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <returns>The number of removed items</returns>
		public unsafe int RemoveAll(char item)
		{
			// With an empty buffer there is nothing to compact, so the pin and the call are
			// skipped.
			if (_size == 0)
				return 0;
			
			// Remove compacts the matches out in place, with the source and destination being the
			// same buffer. It writes the new length straight into _size through the out parameter
			// and returns how many characters were dropped.
			fixed(char* pf = _items)
				return Mem.Comp.Remove(false,pf, pf, _size, out _size, item, false);
		}

		/// <summary>
		/// Removes all ocurrences of an item
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <param name="startIndex">The starting index of search</param>
		/// <returns>The number of removed items</returns>
		public unsafe int RemoveAll(char item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size)
				return 0;
            
			fixed(char* pf = _items)
			{
				int pos,delete;
				char* ipf;
			
				// The range reaches to the end of the buffer, so no tail has to be moved. pos
				// receives the compacted length of the range, and _size shrinks by the number
				// removed.
				delete = Mem.Comp.Remove(false,ipf = pf+startIndex, ipf, _size - startIndex, out pos,item,false);
                _size -= delete;
            
				return delete;
			}
		}

		/// <summary>
		/// Removes all ocurrences of an item
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <param name="startIndex">The starting index of search</param>
		/// <param name="count">The number of characters range to search</param>
		/// <returns>The number of removed items</returns>
		public unsafe int RemoveAll(char item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0)
				return 0;
            
			fixed(char* pf = _items)
			{
				int posd, delete;
				char* ipf;
				
				// Only the first count characters are compacted, and posd receives their new
				// length. The characters after the range still sit at ipf+count and must be pulled
				// down to close the gap.
				delete = Mem.Comp.Remove(false, ipf = pf+startIndex, ipf,count, out posd,item,false);
                
                // With no match the range is unchanged and the tail is already in place, so the
                // copy and the size update are skipped.
                if (delete != 0)
                {
                	// The tail holds _size-(startIndex+count) characters and moves to ipf+posd,
                	// right after the kept part of the range. For example, _size 10, startIndex 2,
                	// count 5 with 2 matches gives posd 3, and the 3 tail characters move from
                	// index 7 to index 5. _size changes only after the copy, which uses the old
                	// length.
                	Mem.General.Copy(ipf+count,ipf+posd,_size-(startIndex+count));
                	_size -= delete;
            	}

            	return delete;
			}
		}

		/// <summary>
		/// Removes all ocurrences of the items
		/// </summary>
		/// <param name="items">The array of the item to locate in the collection.</param>
		/// <returns>The number of removed items</returns>
		public unsafe int RemoveAllAny(char[] items)
		{
			int lf = items.Length;
			// A null items array throws on Length. An empty one or an empty buffer removes
			// nothing.
			if (lf == 0 || _size == 0)
				return 0;

			// As with RemoveAll, RemoveAny compacts in place and stores the new length directly in
			// _size.
			fixed(char* pf = _items, lpf = items)
				return Mem.Comp.RemoveAny(false,pf, pf, _size, out _size, lpf,lf, false, false);
		}

		/// <summary>
		/// Removes all ocurrences of the items
		/// </summary>
		/// <param name="startIndex">The starting index of search</param>
		/// <param name="items">The array of the item to locate in the collection.</param>
		/// <returns>The number of removed items</returns>
		public unsafe int RemoveAllAny(int startIndex, char[] items)
		{
			if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf = items.Length;
            if (lf == 0 || startIndex == _size)
				return 0;
            
			fixed(char* pf = _items, lpf = items)
			{
				int posd, delete;
				char* ipf;
				
				// The range ends at _size, so subtracting the removed count is enough and posd is
				// not needed.
				delete = Mem.Comp.RemoveAny(false, ipf = pf+startIndex, ipf, _size - startIndex, out posd, lpf, lf, false, false);

				_size -= delete;
            
				return delete;
			}
		}

		/// <summary>
		/// Removes all ocurrences of the items
		/// </summary>
		/// <param name="startIndex">The starting index of search</param>
		/// <param name="count">The number of characters range to search</param>
		/// <param name="items">The array of the item to locate in the collection.</param>
		/// <returns>The number of removed items</returns>
		public unsafe int RemoveAllAny(int startIndex, int count, char[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf = items.Length;
            if (lf == 0 || count == 0)
				return 0;
            
			fixed(char* pf = _items, lpf = items)
			{
				int posd, delete;
				char* ipf;
				
				delete = Mem.Comp.RemoveAny(false, ipf = pf+startIndex, ipf, count, out posd, lpf, lf, false, false);

                if (delete != 0)
                {
                	// The tail after the range is moved down to follow the compacted part, the
                	// same as in RemoveAll with a count.
                	Mem.General.Copy(ipf+count,ipf+posd,_size-(startIndex+count));
                	_size -= delete;
            	}

            	return delete;
			}
		}
		
		/// <summary>
		/// Removes all ocurrences of the items
		/// </summary>
		/// <param name="pf">The first address of the items to search in memory</param>
		/// <param name="lf">The count of items</param>
		/// <returns>The number of removed items</returns>
		public unsafe int RemoveAllAny(char* pf, int lf)
		{
			// An empty set of characters or an empty buffer removes nothing and leaves _size
			// unchanged.
			if (lf < 1 || _size == 0)
				return 0;

			fixed(char* ipf = _items)
				return Mem.Comp.RemoveAny(false,ipf, ipf, _size, out _size, pf, lf, false, false);
		}

		/// <summary>
		/// Removes all ocurrences of the items
		/// </summary>
		/// <param name="startIndex">The starting index of search</param>
		/// <param name="pf">The first address of the items to search in memory</param>
		/// <param name="lf">The count of items</param>
		/// <returns>The number of removed items</returns>
		public unsafe int RemoveAllAny(int startIndex, char* pf, int lf)
		{
			// startIndex equal to _size is an empty range, and nothing is removed.
			if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size)
				return 0;
            
			fixed(char* ifp = _items)
			{
				int posd, delete;
				char* ipf;
			
				delete = Mem.Comp.RemoveAny(false, ipf = ifp+startIndex, ipf, _size - startIndex, out posd, pf, lf, false, false);
                _size -= delete;
            
				return delete;
			}
		}

		/// <summary>
		/// Removes all ocurrences of the items
		/// </summary>
		/// <param name="startIndex">The starting index of search</param>
		/// <param name="count">The number of characters range to search</param>
		/// <param name="pf">The first address of the items to search in memory</param>
		/// <param name="lf">The count of items</param>
		/// <returns>The number of removed items</returns>
		public unsafe int RemoveAllAny(int startIndex, int count, char* pf, int lf)
		{
			// The range must lie within the live characters before the buffer is pinned and
			// compacted.
			if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0)
				return 0;
            
			fixed(char* ifp = _items)
			{
				int posd, delete;
				char* ipf;
				
				delete = Mem.Comp.RemoveAny(false, ipf = ifp+startIndex, ipf, count, out posd, pf, lf, false, false);

                if (delete != 0)
                {
                	// The tail is moved down before _size is reduced, because its length is
                	// computed from the old _size.
                	Mem.General.Copy(ipf+count,ipf+posd,_size-(startIndex+count));
                	_size -= delete;
            	}

            	return delete;
			}
		}
		
		/// <summary>
		/// Removes the last ocurrence of an item
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <returns>The index of removed item, -1 if <c>item</c> not exist</returns>
		public unsafe int RemoveLastOf(char item)
		{
			// With an empty buffer nothing is pinned and nothing is searched, and -1 is returned.
			if (_size == 0)
				return -1;
			
			fixed(char* pf = _items)
			{
				int pos;
				
				// The index comes from a search over the whole buffer, so it is passed to RemoveAt
				// as it is. The search finishes before RemoveAt shifts the characters that follow.
				if((pos = Mem.Comp.LastIndexOf(pf, _size, item)) != -1)
					RemoveAt(pos);
				return pos;
			}
		}

		/// <summary>
		/// Removes the last ocurrence of an item
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <param name="startIndex">The starting index of the search</param>
		/// <returns>The index of removed item, -1 if <c>item</c> not exist</returns>
		public unsafe int RemoveLastOf(char item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex == _size)
				return -1;

			fixed(char* pf = _items)
			{
				int pos;
				
				// The found position is relative to startIndex. It is made absolute in place so
				// that the same value is removed and then returned to the caller.
				if((pos = Mem.Comp.LastIndexOf(pf + startIndex, _size - startIndex, item)) != -1)
					RemoveAt(pos += startIndex);
				return pos;
			}
		}

		/// <summary>
		/// Removes the last ocurrence of an item
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <param name="startIndex">The starting index of the search</param>
		/// <param name="count">The number of characters range to search</param>
		/// <returns>The index of removed item, -1 if <c>item</c> not exist</returns>
		public unsafe int RemoveLastOf(char item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0)
				return -1;
			
			fixed(char* pf = _items)
			{
				int pos;
				
				// The search is limited to the range, but RemoveAt works on the whole buffer and
				// shifts every later character, including those past the range.
				if((pos = Mem.Comp.LastIndexOf(pf+startIndex, count, item)) != -1)
					RemoveAt(pos += startIndex);
				return pos;
			}
		}
		
		/// <summary>
		/// Removes the last ocurrence of any item
		/// </summary>
		/// <param name="items">The array of the item to locate in the collection.</param>
		/// <returns>The index of removed item, -1 if any of the <c>items</c> not exist</returns>
		public unsafe int RemoveLastOfAny(char[] items)
		{
			int lf = items.Length;
			if (lf == 0 || _size == 0)
				return -1;
			
			fixed(char* pf = _items, lpf = items)
			{
				int pos;
				
				// This removes the last character that is any one of items. The returned index is
				// where it stood before the removal.
				if((pos = Mem.Comp.LastIndexOfAny(pf, _size, lpf, lf, false)) != -1)
					RemoveAt(pos);
				return pos;
			}
		}
		
		/// <summary>
		/// Removes the last ocurrence of any item
		/// </summary>
		/// <param name="startIndex">The starting index of the search</param>
		/// <param name="items">The array of the item to locate in the collection.</param>
		/// <returns>The index of removed item, -1 if any of the <c>items</c> not exist</returns>
		public unsafe int RemoveLastOfAny(int startIndex, char[] items)
		{
			if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf = items.Length;
			if(lf == 0 || startIndex == _size)
				return -1;
			
			fixed(char* pf = _items, lpf = items)
			{
				int pos;
				
				if((pos = Mem.Comp.LastIndexOfAny(pf + startIndex, _size - startIndex, lpf, lf, false)) != -1)
					RemoveAt(pos += startIndex);
				return pos;
			}
		}

		/// <summary>
		/// Removes the last ocurrence of any item
		/// </summary>
		/// <param name="startIndex">The starting index of the search</param>
		/// <param name="count">The number of characters range to search</param>
		/// <param name="items">The array of the item to locate in the collection.</param>
		/// <returns>The index of removed item, -1 if any of the <c>items</c> not exist</returns>
		public unsafe int RemoveLastOfAny(int startIndex, int count, char[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			int lf = items.Length;
			if(lf == 0 || count == 0)
				return -1;
			
			fixed(char* pf = _items, lpf = items)
			{
				int pos;
				
				if((pos = Mem.Comp.LastIndexOfAny(pf+startIndex, count, lpf, lf, false)) != -1)
					RemoveAt(pos += startIndex);
				return pos;
			}
		}
		
		/// <summary>
		/// Removes the last ocurrence of any item
		/// </summary>
		/// <param name="pf">The first address of the items to search in memory</param>
		/// <param name="lf">The count of items</param>
		/// <returns>The index of removed item, -1 if any of the <c>items</c> not exist</returns>
		public unsafe int RemoveLastOfAny(char* pf, int lf)
		{
			// A non-positive lf means there is nothing to look for, and it gives -1 instead of
			// throwing.
			if (lf < 1 || _size == 0)
				return -1;
			
			fixed(char* ipf = _items)
			{
				int pos;
				
				if((pos = Mem.Comp.LastIndexOfAny(ipf, _size, pf, lf, false)) != -1)
					RemoveAt(pos);
				return pos;
			}
		}
		
		/// <summary>
		/// Removes the last ocurrence of any item
		/// </summary>
		/// <param name="startIndex">The starting index of the search</param>
		/// <param name="pf">The first address of the items to search in memory</param>
		/// <param name="lf">The count of items</param>
		/// <returns>The index of removed item, -1 if any of the <c>items</c> not exist</returns>
		public unsafe int RemoveLastOfAny(int startIndex, char* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || startIndex == _size)
				return -1;
			
			fixed(char* ifp = _items)
			{
				int pos;
				
				if((pos = Mem.Comp.LastIndexOfAny(ifp + startIndex, _size - startIndex, pf, lf, false)) != -1)
					RemoveAt(pos += startIndex);
				return pos;
			}
		}

		/// <summary>
		/// Removes the last ocurrence of any item
		/// </summary>
		/// <param name="startIndex">The starting index of the search</param>
		/// <param name="count">The number of characters range to search</param>
		/// <param name="pf">The first address of the items to search in memory</param>
		/// <param name="lf">The count of items</param>
		/// <returns>The index of removed item, -1 if any of the <c>items</c> not exist</returns>
		public unsafe int RemoveLastOfAny(int startIndex, int count, char* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(lf < 1 || count == 0)
				return -1;
			
			fixed(char* ifp = _items)
			{
				int pos;
				
				if((pos = Mem.Comp.LastIndexOfAny(ifp+startIndex, count, pf, lf, false)) != -1)
					RemoveAt(pos += startIndex);
				return pos;
			}
		}
		
		/// <summary>
		/// Removes the first ocurrence of an item
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <returns>The index of removed item, -1 if <c>item</c> not exist</returns>
		public unsafe int RemoveOf(char item)
		{
			if (_size == 0)
				return -1;
			
			fixed(char* pf = _items)
			{
				int pos;
				
				// This removes the first match. The returned index now holds the character that
				// followed the removed one, if there was one.
				if((pos = Mem.Comp.IndexOf(pf, _size, item)) != -1)
					RemoveAt(pos);
				return pos;
			}
		}

		/// <summary>
		/// Removes the first ocurrence of an item
		/// </summary>
		/// <param name="item">The object to locate in the collection.</param>
		/// <param name="startIndex">The starting index of the search</param>
		/// <returns>The index of removed item, -1 if <c>item</c> not exist</returns>
		public unsafe int RemoveOf(char item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if(startIndex == _size)
				return -1;
			
			fixed(char* pf = _items)
			{
				int pos;
				
				// The position is shifted from range-relative to absolute before the removal and
				// before it is returned.
				if((pos = Mem.Comp.IndexOf(pf + startIndex, _size - startIndex, item)) != -1)
					RemoveAt(pos += startIndex);
				return pos;
			}
		}
		#endregion
	}
}
