/*
 * Keeps a growable run of characters in a char array: _size counts the characters in use, and _cap
 * tracks the array length, so spare slots can follow the content. Every adding path first makes
 * room through EnsureAppend or Reserve. These ask newMinCap for a capacity, round it through round
 * and copy the used prefix into the new array, and only then write, so every write sees the
 * replacement array. Removal, Clear and Length only move or shorten the used region and keep the
 * array; Compact and ClearCompact release it. The asRef constructors and the Array setter share a
 * caller's array instead of copying it. Array overloads pin their input and forward to the pointer
 * overloads, which do the bulk work through the General and Sort helpers.
 */
using System.Collections.Generic;
using System.Linq;
using LorviTro.Txt;
using System;
using System.Runtime.CompilerServices;
using LorviTro.Uti;
using LorviTro.Arr;
using LorviTro.Mem;
using LorviTro.Lit;
using System.Diagnostics.CodeAnalysis;

namespace LorviTro.Col
{
    public sealed partial class Chars
    {
        /// <summary>
        /// Added to every minimum before rounding, so grown arrays keep at least this many spare
        /// slots. It is also the first capacity for a single append into an empty buffer, and the
        /// default extra capacity of the copying constructors.
        /// </summary>
        const int sumCap = 4;
        public const int DefaultCapacity = 8;
        /// <summary>
        /// Count of characters in use; the code keeps it between zero and _cap, and slots from
        /// _size up to _cap hold whatever was last written there.
        /// </summary>
        int _size;
        int _cap;
        /// <summary>
        /// Only bit 0x100 is read here, as AppendExact; the constructors assign the whole field,
        /// which leaves that bit as the only one set.
        /// </summary>
        uint _flags;
        /// <summary>
        /// May be null while _cap is zero, as after the parameterless constructor, Chars(0) or
        /// ClearCompact.
        /// </summary>
        char[] _items;

        #region starting

        public Chars() { }

        /// <summary>
        /// A zero cap leaves the array null, so the first append allocates through newMinCap. A
        /// positive cap allocates exactly that many slots with no rounding.
        /// </summary>
        public Chars(int cap)
        {
            if (cap == 0) return;
            _items = new char[cap];
            _cap = cap;
        }

        /// <summary>
        /// Sets only the flag; no array is allocated until the first append.
        /// </summary>
        public Chars(bool appendExact)
        {
            if (appendExact) _flags = 0x100;
        }

        public Chars(bool appendExact, int cap) : this(cap)
        {
            if (appendExact) _flags = 0x100;
        }

        /// <summary>
        /// The first count slots of the new array count as content, and all of them hold '\0'
        /// because a new array starts zeroed. A count of zero with a zero cap passes the check and
        /// leaves the buffer empty.
        /// </summary>
        public Chars(int cap, int count)
        {
            if (count < 0 || count > cap)
                throw new ArgumentOutOfRangeException("cap,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (cap == 0) return;
            _items = new char[cap];
            _size = count;
            _cap = cap;
        }

        /// <summary>
        /// With countCap the whole zeroed array counts as content, so Length equals cap at once.
        /// </summary>
        public Chars(int cap, bool countCap)
        {
            if (cap == 0) return;
            _items = new char[cap];
            _cap = cap;
            if (countCap) _size = cap;
        }

        /// <summary>
        /// A null array maps to length zero, which the next constructor turns into an empty buffer
        /// instead of an exception.
        /// </summary>
        public Chars(char[] arr, bool asRef)
            : this(arr, asRef, arr == null ? 0 : arr.Length)
        { }

        /// <summary>
        /// With asRef the caller's array becomes the storage and later writes show in both;
        /// otherwise the first iLength characters are cloned into an array sized through
        /// Calc.MultMajor(iLength + 4, 8, false). For example, iLength 10 passes 14 to it.
        /// </summary>
        public Chars(char[] arr, bool asRef, int iLength)
        {
            if (iLength < 1)
            {
                // A zero length is valid even for a null array; a non-null array given by
                // reference is still adopted, with its whole length as spare capacity and no
                // content.
                if (iLength == 0) { if (asRef && arr != null) { _items = arr; _cap = arr.Length; } return; }
            }
            else if (arr != null)
            {
                if (asRef)
                {
                    _cap = arr.Length;
                    // A length larger than the array falls out of this branch and reaches the
                    // throw below, as do a negative length and a null array with a positive
                    // length.
                    if (iLength <= _cap) { _items = arr; _size = iLength; return; }
                }
                else { _cap = Calc.MultMajor(iLength + sumCap, DefaultCapacity, false); _size = iLength; _items = ArrGeneral.Clone(arr, 0, iLength, 0, _cap); return; }
            }
            // Also reached when iLength is positive and arr is null.
            throw new ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        public Chars(char[] arr) : this(arr, 0, arr == null ? 0 : arr.Length, sumCap) { }

        public Chars(char[] arr, int count) : this(arr, 0, count, sumCap) { }

        public Chars(char[] arr, int arrIndex, int count) : this(arr, arrIndex, count, sumCap) { }

        /// <summary>
        /// Copies count characters starting at arrIndex into a new array of extraCap + count slots,
        /// passed through Calc.AddIfOdd. The three shorter overloads pass 4 as extraCap.
        /// </summary>
        public unsafe Chars(char[] arr, int arrIndex, int count, int extraCap)
        {
            // Only the exact pair count 0 and arrIndex 0 is accepted as empty input. That input
            // allocates only if extraCap is positive, so new Chars(null) gets a 4-slot array from
            // sumCap. A negative count, or a zero count with another index, throws.
            if (count < 1) { if (count == 0 && arrIndex == 0) { if (extraCap > 0) { _cap = Calc.AddIfOdd(extraCap); _items = new char[_cap]; } return; } }
            else if (arrIndex > -1 && arrIndex + count <= arr.Length)
            {
                // The capacity is assigned inside the expression, so _cap and the array length are
                // set together.
                _items = new char[_cap = Calc.AddIfOdd(extraCap + count)];
                fixed (char* a = arr, b = _items) General.Copy(a + arrIndex, b, count);
                _size = count;
                return;
            }
            throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        #endregion

        #region private

        /// <summary>
        /// Every capacity except the single-append first allocation passes through here, with the 4
        /// spare slots added first. For example, round(200) hands 204, DefaultCapacity and true to
        /// Calc.MultMajor.
        /// </summary>
        int round(int minItems)
        {
            return Calc.MultMajor(minItems + sumCap, DefaultCapacity, true);
        }

        /// <summary>
        /// Picks the capacity needed to add sum items, growing by a fraction that falls as the
        /// buffer gets larger, so small buffers double and very large ones add a sixteenth or less.
        /// AppendExact bypasses all of this and asks only for the current size plus the new items,
        /// so a buffer of 10 adding 3 gets round(13).
        /// </summary>
        int newMinCap(int sum)
        {
            if (AppendExact) return round(_size + sum);
            // The single-item path used by Append, AppendBlank and Reserve(index). At size 100 it
            // requests round(200), at size 10000 round(15000), and past 16777216 only a sixteenth
            // more.
            if (sum == 1)
            {
                // This is the only result that is not rounded, so the first single append into an
                // empty buffer gets exactly 4 slots.
                if (_size == 0) return sumCap;
                if (_size <= 8192) return round(_size << 1);
                if (_size <= 262144) return round(_size + (_size >> 1));
                if (_size <= 2097152) return round(_size + (_size >> 2));
                if (_size <= 16777216) return round(_size + (_size >> 3));
                return round(_size + (_size >> 4));
            }
            // An empty buffer grows with the batch size alone. For example, a first batch of 5
            // requests round(13), and a first batch of 100 requests round(200).
            if (_size == 0) // new allocation, always extra memory
            {
                if (sum <= 8) return round(sum + DefaultCapacity);
                if (sum <= 256) return round(sum << 1);
                if (sum <= 8192) return round(sum + (sum >> 1));
                if (sum <= 262144) return round(sum + (sum >> 2));
                if (sum <= 2097152) return round(sum + (sum >> 3));
                return round(sum + (sum >> 4));
            }
            // has at least 1 item
            if (sum <= DefaultCapacity || _size > sum)
            {
                // This branch serves small batches or batches smaller than the content. A buffer
                // of 100 adding 3 doubles to round(200). A buffer of 5 adding 8 takes size plus
                // half plus the batch, round(5 + 2 + 8) = round(15).
                if (_size <= 8192) return round(_size > sum ? _size << 1 : _size + (_size >> 1) + sum);
                if (_size <= 262144) return round(_size + (_size >> 2) + sum);
                if (_size <= 2097152) return round(_size + (_size >> 3) + sum);
                if (_size <= 16777216) return round(_size + (_size >> 4) + sum);
                return round(_size + (_size >> 5) + sum);
            }
            // A batch larger than both 8 and the content adds only a small share of the current
            // size on top of the batch. For example, a buffer of 20 adding 50 requests round(20 +
            // 2 + 50) = round(72).
            if (_size <= 8192) return round(_size + (_size >> 3) + sum);
            if (_size <= 262144) return round(_size + (_size >> 4) + sum);
            if (_size <= 2097152) return round(_size + (_size >> 5) + sum);
            return round(_size + sum);
        }

        /// <summary>
        /// Sets _cap as a side effect, before the caller assigns _items; the content is not copied,
        /// so callers use it only when they overwrite everything.
        /// </summary>
        char[] newArrayMin(int minItems)
        {
            return new char[_cap = round(minItems)];
        }

        /// <summary>
        /// Like newArrayMin, it updates _cap before _items changes. Callers copy the old data using
        /// _size, which stays valid, and then assign the array.
        /// </summary>
        char[] newArraySum(int sumItems)
        {
            return new char[_cap = newMinCap(sumItems)];
        }

        /// <summary>
        /// Allocates exactly items slots and copies the used prefix, so items must be at least
        /// _size. EnsureAppend and the Capacity setter only call it with a larger value.
        /// </summary>
        private unsafe void setCapacity(int items)
        {
            char[] arr = new char[items];
            // Copy at old size the memory from old array.
            if (_size != 0) fixed (char* a = _items, b = arr) General.Copy(a, b, _size);
            // _items and _cap are replaced together once the copy is done, keeping the capacity
            // equal to the array length.
            _items = arr;
            _cap = items;
        }

        #endregion

        #region class
        /// <summary>
        /// AppendExact get or sets if all add operations reallocate memory for new items exactly if the capacity is not enough for the new elements.
        /// </summary>
        public bool AppendExact
        {
            get { return (_flags & 0x100) != 0; }
            // Clears only bit 0x100 and leaves the other bits of _flags untouched.
            set { if (value) _flags |= 0x100; else _flags &= 0xFFFFFEFF; }
        }

        /// <summary>
        /// Gets or sets the internal array directly. If Set operation, needs a length and does all in the side of the array, even if the array is null.
        /// </summary>
        public char[] Array
        {
            get { return _items; }
            // The assigned array is shared, not copied, and all of its slots count as content;
            // null empties the buffer.
            set { _cap = value == null ? 0 : value.Length; _size = _cap; _items = value; }
        }

        /// <summary>
        /// Gets a array with all elements: the internal array if it is full, otherwise a copy. If the Chars has no capacity, gets a not null array of length 0.
        /// </summary>
        public char[] ArrayCompact
        {
            get
            {
                // Returns the shared empty array rather than null when nothing is allocated.
                if (_cap == 0) return ArrGeneral.ArrayEmptyChar;
                // When full, the internal array itself is returned, so writes to it change this
                // buffer.
                if (_size == _cap) return _items;
                return ArrGeneral.Clone(_items, 0, _size, 0, _size);
            }
        }

        /// <summary>
        /// Gets a array with all elements at side but not changed the capacity. This method is not a apply method but a copied array, and if the Chars is empty, gets a not null array of length 0.
        /// </summary>
        public unsafe char[] ArrayCopy
        {
            get
            {
                // A zero size returns the shared empty array even when capacity exists.
                if (_size != 0) return ArrGeneral.Clone(_items, 0, _size, 0, _size);
                return ArrGeneral.ArrayEmptyChar;
            }
            set
            {
                // Null or empty input just sets the length to zero and keeps the current array.
                _size = value == null ? 0 : value.Length;
                if (_size != 0)
                {
                    // Reallocating without copying is enough here because the whole content is
                    // overwritten next; the new capacity is rounded from the value's length plus
                    // 4.
                    if (_cap < _size)
                        _items = newArrayMin(_size + sumCap);
                    fixed (char* a = value, b = _items)
                        General.Copy(a, b, _size);
                }
            }
        }

        // capacity assigned needs copy all items, so can not set the capacity to exact size that program wants because list copy ever bigger units for expand.
        /// <summary>
        /// Looking at Capacity sets this value, if lower than Capacity will ignore. If bigger than Capacity, from actual capacity expands to bigger size, copying all memory.
        /// </summary>
        public int Capacity
        {
            get { return _cap; }
            set
            {
                // Requests below or equal to the current capacity are ignored, and larger ones are
                // rounded through round, so the result can exceed the value asked for.
                if (value > _cap) setCapacity(round(value));
            }
        }

        /// <summary>
        /// Gets the actual count of inserted items. If the value is not bigger than the capacity and not lower than zero, fixes this length for inserted items, to get/set items on the side.
        /// </summary>
        public int Length
        {
            get { return _size; }
            set
            {
                // Growing the length inside capacity exposes whatever those slots last held,
                // without clearing; SetLength can clear them.
                if (value > _cap || value < 0)
                    throw new ArgumentOutOfRangeException("value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                _size = value;
            }
        }

        public char this[int index]
        {
            get
            {
                // Only the upper bound is checked here; a negative index reaches the array access
                // directly.
                if (_size <= index)
                    throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
                return _items[index];
            }
            set
            {
                if (index >= _size)
                    throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
                _items[index] = value;
            }
        }

        /// <summary>
        /// Turns a pointer into the buffer back into an element index by dividing the byte distance
        /// from the array start by two. For example, a pointer 6 bytes past the start gives 3. With
        /// allCapacity, indexes in the spare area up to _cap - 1 are accepted; otherwise the index
        /// must be below _size.
        /// </summary>
        public unsafe int PointerIndex(void* pointer, bool allCapacity)
        {
            if (_cap == 0)
                throw new InvalidOperationException(Errors.ARRAY_EMPTY);
            fixed (char* a = _items)
            {
                // The array is pinned again here, so the result is only meaningful if it has not
                // moved or been replaced since the caller took the pointer.
                long l = ((byte*)pointer - (byte*)a) / sizeof(char);
                if (l < 0 || (l >= _size && (l >= _cap || !allCapacity)))
                    throw new InvalidOperationException(Errors.ARRAY_POINTER_ERROR);
                return (int)l;
            }
        }

        /// <summary>
        /// Grows only when the array is full; later appends then fill the spare slots without
        /// reallocating.
        /// </summary>
        public void Append(char item)
        {
            EnsureAppend();
            _items[_size++] = item;
        }

        public unsafe void Append(char item, int count)
        {
            // A '\0' fill goes through the clearing path instead of a generic fill.
            if (item == '\0') { AppendBlank(count); return; }
            if (count < 2)
            {
                if (count == 1) Append(item);
                else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                return;
            }
            // Room is ensured before the array is pinned, because growth replaces _items.
            EnsureAppend(count);
            fixed (char* a = _items) General.Fill(a + _size, count, item);
            _size += count;
        }

        public void AppendBlank()
        {
            EnsureAppend();
            _items[_size++] = '\0';
        }

        /// <summary>
        /// Same shape as Append(char, int): 0 does nothing, 1 takes the single path and negatives
        /// throw.
        /// </summary>
        public unsafe void AppendBlank(int count)
        {
            if (count < 2)
            {
                if (count == 1) AppendBlank();
                else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                return;
            }
            EnsureAppend(count);
            fixed (char* a = _items) General.Clean(a + _size, count);
            _size += count;
        }

        /// <summary>
        /// An empty array returns before pinning, so the pointer overload never sees a zero-length
        /// input from here.
        /// </summary>
        public unsafe void Append(char[] arr)
        {
            int iLen = arr.Length;
            if (iLen == 0) return;
            fixed (char* rp = arr)
                Append(rp, iLen);
        }

        public unsafe void Append(char[] arr, int count)
        {
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* rp = arr)
                Append(rp, count);
        }

        public unsafe void Append(char[] arr, int arrIndex, int count)
        {
            if (arrIndex < 0 || arr.Length < arrIndex + count) throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* rp = arr)
                Append(rp + arrIndex, count);
        }

        /// <summary>
        /// Every array Append overload ends here. One item uses the single append, zero does
        /// nothing, and negative counts throw. Larger counts grow, copy and then bump _size.
        /// </summary>
        public unsafe void Append(char* arr, int count)
        {
            if (count < 2)
            {
                if (count == 1) Append(*arr);
                else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                return;
            }
            // The source is read after any reallocation, so it must not point into this buffer's
            // own array.
            EnsureAppend(count);
            fixed (char* a = _items) General.Copy(arr, a + _size, count);
            _size += count;
        }
        #endregion

        #region public

        /// <summary>
        /// Set the length to zero. Do not remove the memory at heap.
        /// </summary>
        public void Clear()
        {
            // The array and its characters are kept, so a later Length or SetLength increase
            // without cleaning shows the old characters again.
            _size = 0;
        }

        public void ClearCompact()
        {
            // Drops the array entirely; the next add allocates through newMinCap as for a fresh
            // buffer.
            _size = _cap = 0; _items = null;
        }

        /// <summary>
        /// Shrincks the capacity to the current array length. Free the memory in heap.
        /// </summary>
        public unsafe void Compact()
        {
            // An already full buffer, including an empty one with no array, needs no work.
            if (_size == _cap) return;
            if (_size != 0)
            {
                char[] arr = new char[_size];
                fixed (char* a = _items, b = arr) General.Copy(a, b, _size);
                _items = arr;
            }
            else _items = null;
            _cap = _size;
        }

        /// <summary>
        /// Moves all content to the destination, which must have room for Length characters;
        /// nothing is checked.
        /// </summary>
        public unsafe void CopyTo(char* arr)
        {
            if (_size == 0) return;
            fixed (char* a = _items) General.Move(a, arr, _size);
        }

        public unsafe void CopyTo(char* arr, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A start equal to the length is valid and copies nothing.
            if (_size == startIndex) return;
            fixed (char* a = _items) General.Move(a + startIndex, arr, _size - startIndex);
        }

        public unsafe void CopyTo(char* arr, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // The early return only covers a start at the end; a zero count elsewhere still
            // reaches the move with nothing to copy.
            if (_size == startIndex) return;
            fixed (char* a = _items) General.Move(a + startIndex, arr, count);
        }

        public unsafe void CopyTo(char[] arr)
        {
            if (_size == 0) return;
            if (arr.Length < _size) throw new ArgumentOutOfRangeException("arr", arr.Length, Errors.ARRAY_SMALL_DEST);
            fixed (char* a = _items, b = arr) General.Copy(a, b, _size);
        }

        public unsafe void CopyTo(char[] arr, int startIndex)
        {
            // The tail from startIndex is written to the beginning of arr, not to position
            // startIndex. For example, size 10 and startIndex 4 copy 6 characters into arr[0..5].
            int c = _size - startIndex;
            if (startIndex > _size || startIndex < 0 || c > arr.Length) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (c == 0) return;
            fixed (char* a = _items, b = arr) General.Copy(a + startIndex, b, c);
        }

        public unsafe void CopyTo(char[] arr, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0 || count > arr.Length) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* a = _items, b = arr) General.Copy(a + startIndex, b, count);
        }

        public void EnsureAppend()
        {
            // Only a full buffer grows, and then by the single-item step of newMinCap.
            if (_size == _cap) setCapacity(newMinCap(1));
        }

        public void EnsureAppend(int items)
        {
            // Grows only when the items do not fit in the spare slots, and then by the batch rule,
            // which leaves room beyond the exact need unless AppendExact is set.
            if (items + _size > _cap) setCapacity(newMinCap(items));
        }

        /// <summary>
        /// Extracts a new length array for the inserted items, clonning data into this array.
        /// </summary>
        /// <returns>A new array with the inserted items.</returns>
        public char[] GetCopy()
        {
            return ArrayCopy;
        }

        /// <summary>
        /// Extracts a new length array for the items specified by count parameter, clonning data into this array.
        /// </summary>
        public unsafe char[] GetCopy(int count)
        {
            // The copy is always a new array of exactly count slots, even when count is zero.
            if (_size < count || count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            char[] arr = new char[count];
            if (count != 0) fixed (char* a = _items, b = arr) General.Copy(a, b, count);
            return arr;
        }

        /// <summary>
        /// Extracts a new length array specified by the start index and count parameter, clonning data into this array.
        /// </summary>
        public unsafe char[] GetCopy(int startIndex, int count)
        {
            // Written as _size - startIndex < count so that a large startIndex plus count does not
            // have to be added first.
            if (_size - startIndex < count || count < 0 || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            char[] arr = new char[count];
            if (count != 0) fixed (char* a = _items, b = arr) General.Copy(a + startIndex, b, count);
            return arr;
        }
        /// <summary>
        /// Remove a range of items inserted with a start index defined.
        /// </summary>
        /// <param name="startIndex">Zero first position index.</param>
        /// <param name="count">Items to remove starting at the start index.</param>
        public unsafe void RemoveRange(int startIndex, int count)
        {
            // One item is handed to RemoveAt, zero returns without checking startIndex, and
            // negative counts throw.
            if (count < 2)
            {
                if (count == 1) RemoveAt(startIndex);
                else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                return;
            }
            int indexEnd = startIndex + count;
            if (startIndex < 0 || indexEnd > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Removing the whole tail just shortens the length, with no data moved.
            if (indexEnd == _size) { _size = startIndex; return; }
            // Shifts the characters after the removed range down over it inside the current array;
            // the capacity is unchanged.
            fixed (char* a = _items) General.Cut(a, _size, startIndex, count, false);
            _size -= count;
        }

        /// <summary>
        /// Reserve checks the index, opens a one-slot gap there and counts it, so this only has to
        /// fill the gap.
        /// </summary>
        public void Insert(int index, char item)
        {
            Reserve(index);
            _items[index] = item;
        }

        /// <summary>
        /// The gap opened by Reserve is then filled by Set, which already sees the larger length
        /// and therefore accepts the range.
        /// </summary>
        public void Insert(int startIndex, char item, int count)
        {
            Reserve(startIndex, count);
            Set(startIndex, item, count);
        }

        public void InsertBlank(int index)
        {
            Reserve(index); _items[index] = '\0';
        }

        public void InsertBlank(int startIndex, int count)
        {
            Reserve(startIndex, count); SetBlank(startIndex, count);
        }

        /// <summary>
        /// Like Append, the array overloads validate, skip empty input and forward to the pointer
        /// overload.
        /// </summary>
        public unsafe void Insert(int startIndex, char[] arr)
        {
            int iLen = arr.Length;
            if (iLen == 0) return;
            fixed (char* rp = arr)
                Insert(startIndex, rp, iLen);
        }

        public unsafe void Insert(int startIndex, char[] arr, int count)
        {
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* rp = arr)
                Insert(startIndex, rp, count);
        }

        public unsafe void Insert(int startIndex, char[] arr, int arrIndex, int count)
        {
            if (arrIndex < 0 || arr.Length < arrIndex + count) throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* rp = arr)
                Insert(startIndex, rp + arrIndex, count);
        }

        public unsafe void Insert(int startIndex, char* arr, int count)
        {
            Reserve(startIndex, count); Set(startIndex, arr, count);
        }

        /// <summary>
        /// Remove the item inserted at index.
        /// </summary>
        public unsafe void RemoveAt(int index)
        {
            if (index >= _size || index < 0) throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // The size is reduced first, so _size - index is the number of characters after the
            // removed one. For example, at size 5, removing index 1 moves 3 characters from index
            // 2 to index 1; removing the last one moves nothing.
            if ((--_size) != index)
                fixed (char* a = _items) General.Copy(a + (index + 1), a + index, _size - index);
        }

        /// <summary>
        /// Truncates at startIndex; startIndex equal to the length removes nothing.
        /// </summary>
        public void RemoveRange(int startIndex)
        {
            if (startIndex < 0 || startIndex > _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _size = startIndex;
        }

        /// <summary>
        /// Replaces everything from startIndex to the end with r, so the result ends with r. An
        /// empty r only truncates.
        /// </summary>
        public unsafe void ReplaceRange(int startIndex, char[] r)
        {
            int iLen = r.Length;
            // With an empty r this becomes RemoveRange(startIndex), which still checks startIndex.
            if (iLen == 0) { RemoveRange(startIndex); return; }
            fixed (char* rp = r)
                ReplaceRange(startIndex, rp, iLen);
        }

        public unsafe void ReplaceRange(int startIndex, int count, char[] r)
        {
            int iLen = r.Length;
            if (iLen == 0) { RemoveRange(startIndex, count); return; }
            fixed (char* rp = r)
                ReplaceRange(startIndex, count, rp, iLen);
        }

        /// <summary>
        /// The truncation happens before the append, so the appended text starts at startIndex and
        /// the old tail is lost.
        /// </summary>
        public unsafe void ReplaceRange(int startIndex, char* pr, int lr)
        {
            if (startIndex < 0 || startIndex > _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _size = startIndex;
            Append(pr, lr);
        }

        /// <summary>
        /// Replaces count characters at startIndex with lr new ones, changing the length by lr -
        /// count. An equal or larger old range is overwritten and the surplus removed. A smaller
        /// one first widens by the difference and then overwrites.
        /// </summary>
        public unsafe void ReplaceRange(int startIndex, int count, char* pr, int lr)
        {
            // For example, replacing 5 characters with 3 writes 3 and removes the 2 that follow.
            if (count >= lr)
            {
                Set(startIndex, pr, lr);
                if (count > lr)
                    RemoveRange(startIndex + lr, count - lr);
            }
            else
            {
                if (count < 1)
                {
                    if (count == 0) Insert(startIndex, pr, lr);
                    else throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                }
                else
                {
                    // The extra slots are opened after the kept part of the old range, so Set can
                    // write all lr characters from startIndex. For example, replacing 2 with 5 at
                    // index 4 opens 3 slots at index 6 and writes indexes 4 to 8.
                    Reserve(startIndex + count, lr - count);
                    Set(startIndex, pr, lr);
                }
            }
        }

        /// <summary>
        /// Reverses only the used part; spare slots are not touched.
        /// </summary>
        public unsafe void Reverse()
        {
            if (_size > 1)
                fixed (char* a = _items) Sort.Reverse(a, _size);
        }

        public unsafe void Reverse(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1) fixed (char* a = _items) Sort.Reverse(a + startIndex, count);
        }

        /// <summary>
        /// Opens a one-slot gap at index and counts it, leaving its content to the caller. In a
        /// full array, the head and the shifted tail are copied into the new array in one pass. For
        /// example, at size 4 and capacity 4, index 1 copies a[0] to b[0] and a[1..3] to b[2..4].
        /// An index equal to the size is an append and only ensures room.
        /// </summary>
        public unsafe void Reserve(int index)
        {
            if (index < 0 || index > _size) throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Add operation
            if (index == _size) EnsureAppend();
            // Reserve for inserting
            else if (_size == _cap)
            {
                // _cap is already updated by newArraySum here, but the copies below use _size and
                // the old _items, which are still correct.
                char[] arr = newArraySum(1);
                fixed (char* a = _items, b = arr)
                {
                    // Inserting at the front has no head to copy.
                    if (index != 0) General.Copy(a, b, index);
                    General.Copy(a + index, b + (index + 1), _size - index); // copy data of the new array
                }
                _items = arr;
            }
            else fixed (char* a = _items) General.Move(a + index, a + (index + 1), _size - index); // moves data at same array
            // The single increment covers all three paths, including the append case.
            ++_size;
        }

        /// <summary>
        /// Opens count slots at startIndex and counts them, without clearing them. Zero returns
        /// before any validation, and one goes to the single-slot Reserve.
        /// </summary>
        public unsafe void Reserve(int startIndex, int count)
        {
            if (count == 0) return;
            if (count == 1) { Reserve(startIndex); return; }
            if (startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE);
            // Add operation
            if (startIndex == _size) { EnsureAppend(count); _size += count; return; }
            // The append case is handled first, so only an index past the end is rejected here.
            if (startIndex > _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.SUPERIOR_ARRAY);
            int sum = _size + count;
            if (sum > _cap)
            {
                // The batch growth rule applies, so the new array can exceed _size + count.
                char[] arr = newArraySum(count);
                fixed (char* a = _items, b = arr)
                {
                    if (startIndex != 0) General.Copy(a, b, startIndex);
                    General.Copy(a + startIndex, b + (startIndex + count), _size - startIndex); // copy data of the new array
                }
                _items = arr;
            }
            else fixed (char* a = _items) General.Move(a + startIndex, a + (startIndex + count), _size - startIndex); // moves data at same array
            // sum was computed before any reallocation and is the new length in both paths.
            _size = sum;
        }

        public void Set(int index, char item)
        {
            this[index] = item;
        }
        /// <summary>
        /// Overwrites existing characters only; startIndex + count must stay within Length.
        /// </summary>
        public unsafe void Set(int startIndex, char item, int count)
        {
            // A single item goes through the indexer, which checks only the upper bound.
            if (count == 1) { this[startIndex] = item; return; }
            // A zero fill uses SetBlank, which does its own range check.
            if (item == 0) { SetBlank(startIndex, count); return; }
            if (startIndex < 0 || count < 0 || startIndex + count > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* a = _items) General.Fill(a + startIndex, count, item);
        }

        public void SetBlank(int index)
        {
            this[index] = '\0';
        }

        public unsafe void SetBlank(int startIndex, int count)
        {
            if (count == 1) { this[startIndex] = '\0'; return; }
            if (startIndex < 0 || count < 0 || startIndex + count > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* a = _items) General.Clean(a + startIndex, count);
        }

        /// <summary>
        /// Sets the length to count. Beyond capacity it reallocates: with exact, to exactly count
        /// slots; otherwise by the batch rule for the missing characters. Inside capacity, growing
        /// clears the new part only when clean is set, and shrinking just lowers the length.
        /// </summary>
        public unsafe void SetLength(int count, bool exact, bool clean)
        {
            if (count > _cap)
            {
                char[] arr;
                // Characters past the old length in a fresh array are already '\0', so clean has
                // no effect on this path.
                if (exact) { arr = new char[count]; _cap = count; }
                else arr = newArraySum(count - _size);
                if (_size != 0) fixed (char* a = _items, b = arr) General.Copy(a, b, _size);
                _items = arr;
            }
            // Item count bigger than actual length and memory enough, so set zero if the command flags wants
            else if (count > _size)
            {
                // Without clean, the slots between the old and new length keep their previous
                // content.
                if (clean) fixed (char* a = _items) General.Clean(a + _size, count - _size);
            }
            else if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            // A negative count cannot pass the first two tests, because capacity and size are
            // never negative, so it always reaches the throw above.
            _size = count;
        }

        /// <summary>
        /// Counts every slot as content, clearing the spare ones first if clean is set. An empty
        /// buffer with no array has equal size and capacity, so it is skipped.
        /// </summary>
        public unsafe void SetLengthToCapacity(bool clean)
        {
            if (_size != _cap)
                fixed (char* a = _items) { if (clean) General.Clean(a + _size, _cap - _size); _size = _cap; }
        }

        public unsafe void Set(int startIndex, char[] arr)
        {
            int iLen = arr.Length;
            if (iLen != 0)
                fixed (char* rp = arr)
                    Set(startIndex, rp, iLen);
        }

        public unsafe void Set(int startIndex, char[] arr, int count)
        {
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* rp = arr)
                Set(startIndex, rp, count);
        }

        public unsafe void Set(int startIndex, char[] arr, int arrIndex, int count)
        {
            if (arrIndex < 0 || arr.Length < arrIndex + count) throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* rp = arr)
                Set(startIndex, rp + arrIndex, count);
        }

        /// <summary>
        /// The target range must already exist, so this never grows the buffer; Insert and
        /// ReplaceRange call Reserve before it.
        /// </summary>
        public unsafe void Set(int startIndex, char* arr, int count)
        {
            // One character goes through the indexer, which skips the lower-bound and count checks
            // below.
            if (count == 1) { this[startIndex] = *arr; return; }
            if (startIndex < 0 || count < 0 || startIndex + count > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* a = _items) General.Copy(arr, a + startIndex, count);
        }

        /// <summary>
        /// Sorts the used characters in place; fewer than two need no work.
        /// </summary>
        public unsafe void SortAscending()
        {
            if (_size > 1)
                fixed (char* a = _items) Sort.Ascending(a, _size);
        }

        public unsafe void SortAscending(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1) fixed (char* a = _items) Sort.Ascending(a + startIndex, count);
        }

        public unsafe void SortDescending()
        {
            if (_size > 1)
                fixed (char* a = _items) Sort.Descending(a, _size);
        }

        public unsafe void SortDescending(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1) fixed (char* a = _items) Sort.Descending(a + startIndex, count);
        }

        public unsafe void SortRandom()
        {
            if (_size > 1)
                fixed (char* a = _items) Sort.Randomize(a, _size);
        }

        public unsafe void SortRandom(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count > 1) fixed (char* a = _items) Sort.Randomize(a + startIndex, count);
        }
        #endregion

        #region combined

        //! Set methods cannot grow the array
        public unsafe void SetItems(int startIndex, char item0, char item1)
        {
            // The last written index, startIndex + 1, must be below Length. For example, at size
            // 5, startIndex 3 is accepted and startIndex 4 throws.
            if (startIndex < 0 || startIndex + 1 >= _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            fixed (char* a = _items) { a[startIndex] = item0; a[startIndex + 1] = item1; }
        }

        public unsafe void SetItems(int startIndex, char item0, char item1, char item2)
        {
            if (startIndex < 0 || startIndex + 2 >= _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            fixed (char* a = _items) { a[startIndex] = item0; a[startIndex + 1] = item1; a[startIndex + 2] = item2; }
        }

        public unsafe void SetItems(int startIndex, char item0, char item1, char item2, char item3)
        {
            if (startIndex < 0 || startIndex + 3 >= _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            fixed (char* a = _items) { a[startIndex] = item0; a[startIndex + 1] = item1; a[startIndex + 2] = item2; a[startIndex + 3] = item3; }
        }

        public unsafe void InsertItems(int startIndex, char item0, char item1)
        {
            // Reserve opens and counts the gap before the array is pinned, so the writes go to the
            // replacement array if one was allocated.
            Reserve(startIndex, 2); fixed (char* a = _items) { a[startIndex] = item0; a[startIndex + 1] = item1; }
        }

        public unsafe void InsertItems(int startIndex, char item0, char item1, char item2)
        {
            Reserve(startIndex, 3); fixed (char* a = _items) { a[startIndex] = item0; a[startIndex + 1] = item1; a[startIndex + 2] = item2; }
        }

        public unsafe void InsertItems(int startIndex, char item0, char item1, char item2, char item3)
        {
            Reserve(startIndex, 4); fixed (char* a = _items) { a[startIndex] = item0; a[startIndex + 1] = item1; a[startIndex + 2] = item2; a[startIndex + 3] = item3; }
        }

        public unsafe void AppendItems(char item0, char item1)
        {
            // EnsureAppend must come before pinning, since it may replace _items; _size is bumped
            // only after the writes, so the indexes use the old length.
            EnsureAppend(2); fixed (char* a = _items) { a[_size] = item0; a[_size + 1] = item1; _size += 2; }
        }

        public unsafe void AppendItems(char item0, char item1, char item2)
        {
            EnsureAppend(3); fixed (char* a = _items) { a[_size] = item0; a[_size + 1] = item1; a[_size + 2] = item2; _size += 3; }
        }

        public unsafe void AppendItems(char item0, char item1, char item2, char item3)
        {
            EnsureAppend(4); fixed (char* a = _items) { a[_size] = item0; a[_size + 1] = item1; a[_size + 2] = item2; a[_size + 3] = item3; _size += 4; }
        }
        #endregion
    /// <summary>
    /// Last position of item in the whole content, or -1.
    /// </summary>
    public int LastIndexOf(char item) => LastIndexOf(item, 0);

    /// <summary>
    /// First position of str at or after startIndex under comp, or -1.
    /// </summary>
    public unsafe int IndexOf(string str, int startIndex, Ordinal comp)
    {
        fixed (char* pf = str) return IndexOf(pf, str.Length, startIndex, comp);
    }

    /// <summary>
    /// Removes every match of arr under comp in the whole content and returns how many were
    /// removed.
    /// </summary>
    public int RemoveAll(char[] arr, Ordinal comp) => RemoveAll(new string(arr), comp);

    /// <summary>
    /// Removes every match of arr under comp inside [startIndex, startIndex + count); the rest of
    /// the content moves down to close the gap.
    /// </summary>
    public int RemoveAll(char[] arr, int startIndex, int count, Ordinal comp) => RemoveAll(new string(arr), startIndex, count, comp);

    /// <summary>
    /// Removes all the arr matches, starting from array index 0 and to The end.
    /// </summary>
    /// <param name="arr">The array to search and remove.</param>
    /// <returns>The times removed.</returns>
    public unsafe int RemoveAll(char[] arr)
    {
        int num;

        // An empty buffer, or one shorter than the sequence, can hold no match, so 0 is returned
        // before anything is pinned.
        if(_size == 0 || _size < (num = arr.Length))
            return 0;

        fixed(char* pt = _items)
            fixed(char* parr = arr){

                // Comp.Remove compacts the buffer in place, using the same pointer as source and
                // destination. It writes the shortened length straight into _size through the out
                // argument and returns the number of matches it dropped.
                int res=
                    Comp.Remove(false,pt,pt,pt,_size,out _size,
                                parr,num,false,false);

                return res;
            }
    }
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Builds lines.
		/// <para>---</para>
		/// Construye líneas.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ReFormat(bool trimLeft, bool trimRight, bool noBlankLines)
		{
			// An empty buffer has no lines to rebuild.
			if (_size == 0) { return; }

			//  If is (true) {noBlankLines, trimRight}, trimRight is ignored.
			//  Si es (cierto) {noBlankLines, trimRight}, trimRight es ignorado.
			bool line_trim;    //  Use of trimmed or not trimmed line.
			bool trOut;        //  Use of trimLeft or trimRight to call Trim.
			// With both noBlankLines and trimRight, lines come from FowardCrLf, and the right trim
			// is dropped from the later Trim call, so trOut depends on trimLeft alone. Otherwise
			// lines come from FowardParagraph(false), and a trim runs when either side is
			// requested.
			if (noBlankLines && trimRight)
			{ line_trim = true; trimRight = false; trOut = trimLeft; }
			else
			{ line_trim = false; trOut = (trimLeft || trimRight); }

			bool unix = Unix;
			Heap tex;
			char* pTex;
			int iniLen = _size, len;
			fixed (char* pArr = _items)
			{
				// The text is copied aside because the buffer is rebuilt from index 0 while the
				// line views still point into the text. A stack buffer is used when the address of
				// a local lies above General.MinimumStack and the text is under 8192 chars;
				// otherwise Heap supplies the memory. stackalloc memory lasts until the method
				// returns, so pTex stays valid after this block.
				if (&iniLen > General.MinimumStack && iniLen < 8192)
				{ char* pText = stackalloc char[iniLen]; pTex = pText; tex = null; }
				else
				{ tex = new Heap(iniLen * 2, false); pTex = (char*)tex.Pointer; }
				General.Copy(pArr, pTex, iniLen);
			}
			// Clean the array
			// Limpia el array
			_size = 0;

			// After _size is set to 0 the old text lives only in the copy. The line list starts
			// with 4 entries when there are fewer than 16 chars, otherwise one per 16 chars plus
			// 4; e.g. 1000 chars give 66.
			PChars w = new PChars(iniLen < 16 ? 4 : (iniLen >> 4) + 4);
			// a walks over the copy, and each Foward call returns the next line and advances a.
			PChar a = new PChar(pTex, iniLen);
			// From here on iniLen is reused as the total output length.
			iniLen = 0;
			PChar line;
			// Cr is the length of the ending added to each line: 1 for LF, 2 for CR LF.
			int Cr = unix ? 1 : 2;
			while (true)
			{
				if (line_trim)
				{ line = a.FowardCrLf(noBlankLines); }
				else
				{ line = a.FowardParagraph(false); }

				// An empty line ends the loop when noBlankLines is set; otherwise only an empty
				// line after a.Pointer has become null ends it, and blank lines met earlier are
				// kept as empty entries.
				if (line.Length == 0)
				{
					if (noBlankLines)
					{ break; }
					if (a.Pointer == (char*)0) { break; }
				}
				// A line that becomes empty after trimming is dropped under noBlankLines and adds
				// nothing to the total.
				if (trOut)
				{
					line = line.Trim(trimLeft, trimRight);
					if (noBlankLines)
					{ if (line.Length == 0) { continue; } }
				}
				w.Append(line);
				// Each kept line adds its length plus its ending; e.g. lines of 5 and 0 chars on
				// Windows sum to 9.
				iniLen += line.Length + Cr;
			}

			// Every entry adds at least Cr, so iniLen is nonzero exactly when w holds a line and
			// the do-while always has a first entry. Capacity is set to the total before the lines
			// are appended.
			if (iniLen != 0)
			{
				Capacity = iniLen;
				iniLen = w.Length;
				len = 0;
				// w.Array is pinned to read the PChar entries, and iniLen now holds the entry
				// count; empty entries are written as bare endings.
				fixed (PChar* a3 = w.Array)
				{
					do
					{
						line = a3[len];
						if (line.Length == 0)
						{ AppendLine(); }
						else
						{ AppendLine(line.Pointer, line.Length); }
					} while (++len != iniLen);
				}
			}
			// Only a heap copy needs releasing; a stack copy ends with the method.
			if (tex != null) { tex.Dispose(); }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Builds lines.
		/// <para>---</para>
		/// Construye líneas.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ReFormat(int indent, char* pIndent, int normLength, char normFill,
			bool fillBlank, bool trimLeft, bool trimRight, bool noBlankLines,
			RemoveQuotesMode rMode, bool sBlToSp, bool tabToSp)
		{
			if (_size == 0) { return; }

			// A nonzero indent must be positive. A null pIndent is replaced by indent spaces, and
			// a pIndent above General.MaximumStack is copied into a stack buffer of indent chars;
			// either way pIndent then points at indent chars that last until the method returns.
			if (indent != 0)
			{
				if (indent < 0)
				{ throw new ArgumentOutOfRangeException("indent", indent, Errors.NEGATIVE); }
				if (pIndent == (char*)0 || pIndent > General.MaximumStack)
				{
					char* pWc = stackalloc char[indent];
					if (pIndent == (char*)0)
					{ General.Fill(pWc, indent, ' '); }
					else
					{ General.Copy(pIndent, pWc, indent); }
					pIndent = pWc;
				}
			}

			//  Filling text more right.
			//  Rellenando texto más a la derecha.
			bool rFill;
			// A negative normLength asks for that width with the fill placed before the text.
			// Example: with normFill '.', normLength -6 turns "abc" into "...abc", while 6 gives
			// "abc...".
			if (normLength < 0) { normLength = -normLength; rFill = true; }
			else { rFill = false; }

			// With neither indent nor width there is nothing for fillBlank to write on a blank
			// line, so it is turned off.
			if (fillBlank && normLength == 0 && indent == 0)
			{ fillBlank = false; }

			// The combined trim and quote-removal pass runs when any of them is requested.
			bool trimOut = trimLeft || trimRight || (rMode != RemoveQuotesMode.NoRemove);
			Heap tex;
			char* pTex;
			int iniLen = _size;
			// Cr is the output size of a line apart from its text: ending, indent and fixed width.
			// Example: Windows, indent 4 and normLength 10 give 16 per line; with normLength 0
			// each line's own length is added later.
			int Cr = (Unix ? 1 : 2) + indent + normLength;
			int len;
			fixed (char* pArr = _items)
			{
				// The text is copied to the stack below 8192 chars when the address of a local is
				// above General.MinimumStack, and to a Heap block otherwise, since the buffer is
				// emptied and rebuilt while lines still point into the copy.
				if (&iniLen > General.MinimumStack && iniLen < 8192)
				{ char* pText = stackalloc char[iniLen]; pTex = pText; tex = null; }
				else
				{ tex = new Heap(iniLen * 2, false); pTex = (char*)tex.Pointer; }
				General.Copy(pArr, pTex, iniLen);
			}
			// Clean the array
			// Limpia el array
			_size = 0;

			// The line list capacity follows the same rule as in the first overload.
			PChars w = new PChars(iniLen < 16 ? 4 : (iniLen >> 4) + 4);
			PChar a = new PChar(pTex, iniLen);
			iniLen = 0;
			PChar line;
			while (true)
			{
				line = a.FowardCrLf(noBlankLines);

				// The same end rule as the first overload applies: an empty line stops the loop
				// under noBlankLines, and otherwise only the null pointer of a stops it.
				if (line.Length == 0)
				{
					if (noBlankLines)
					{ break; }
					if (a.Pointer == (char*)0) { break; }
				}
				if (trimOut)
				{
					// A new PChar applies rMode and the trims in one pass; a line emptied by them
					// is skipped under noBlankLines.
					line = new PChar(line.Pointer, line.Length, rMode, trimLeft, trimRight);
					if (noBlankLines)
					{ if (line.Length == 0) { continue; } }
				}

				if (line.Length != 0)
				{
					// A line longer than a nonzero normLength is cut to that width before the
					// scan, so only the kept chars are converted.
					if (line.Length > normLength && normLength != 0)
					{ line.Length = normLength; }

					len = 0;
					do
					{
						// Each char is rewritten in place and the length never changes. NUL,
						// vertical tab and form feed always become a space; a tab becomes one only
						// with tabToSp; the listed Unicode separators become spaces only with
						// sBlToSp.
						switch (line.Pointer[len])
						{
						case (char)0x00:     /*virtual NUL*/
						case (char)0x0B:     /*v tab*/
						case (char)0x0C:     /*form feed*/
							// Convert to space
						case (char)0x20:     // Space
							line.Pointer[len] = ' '; break;
						case (char)0x09:     // tab (0x9)
							if (tabToSp) { goto case (char)0x20; }
							break;
							// Some separators are considered as spaces.
							// Algunos separadores son considerados como espacios.
						case (char)0x0085:   // Next line
						case (char)0x00A0:   // No-break space
						case (char)0x1680:   // Ogham space mark
						case (char)0x2000:   // En space
						case (char)0x2001:   // Em quad
						case (char)0x2002:   // En space
						case (char)0x2003:   // Em space
						case (char)0x2004:   // Three-per-em space
						case (char)0x2005:   // Four-per-em space
						case (char)0x2006:   // Six-per-em space
						case (char)0x2007:   // Figure space
						case (char)0x2008:   // Punctuation space
						case (char)0x2009:   // Thin space
						case (char)0x200A:   // Hair space
						case (char)0x200B:   // Zero width space
						case (char)0x2028:   // Line separator
						case (char)0x2029:   // Paragraph separator
						case (char)0x202F:   // Narrow no-break space
						case (char)0x3000:   // Ideographic space
						case (char)0xFEFF:   // Zero width no-break space
							if (sBlToSp) { goto case (char)0x20; }
							break;
						}
					} while (++len != line.Length);
				}
				w.Append(line);

				// A fixed width makes every line cost exactly Cr; without one, the line's own
				// length is added.
				iniLen += Cr;
				if (normLength == 0)
				{ iniLen += line.Length; }
			}

			// The total, nonzero whenever a line was collected, sets Capacity before the lines are
			// written back from the pinned list.
			if (iniLen != 0)
			{
				Capacity = iniLen;
				iniLen = w.Length;
				len = 0;
				fixed (PChar* a3 = w.Array)
				{
					do
					{
						line = a3[len];
						if (line.Length == 0)
						{
							// With fillBlank a blank line is written as the indent plus normLength
							// fill chars before its ending; without it only the ending is written.
							if (fillBlank)
							{
								if (indent != 0)
								{ Append(pIndent, indent); }
								if (normLength != 0)
								{ Append(normFill, normLength); }
							}
							AppendLine();
						}
						else
						{
							// Non-blank lines get the indent first. A line shorter than normLength
							// is padded by normLength minus its length, on the side chosen by
							// rFill; lines already at the width, or with no width set, are written
							// as they are with their ending.
							if (indent != 0) { Append(pIndent, indent); }
							if (normLength != 0 && line.Length != normLength)
							{
								if (rFill)
								{
									Append(normFill, normLength - line.Length);
									Append(line.Pointer, line.Length);
								}
								else
								{
									Append(line.Pointer, line.Length);
									Append(normFill, normLength - line.Length);
								}
								AppendLine();
							}
							else
							{ AppendLine(line.Pointer, line.Length); }
						}
					} while (++len != iniLen);
				}
			}
			// Releases the heap copy when one was used.
			if (tex != null) { tex.Dispose(); }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Builds lines.
		/// <para>---</para>
		/// Construye líneas.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ReFormat(int indent, char* pIndent, int normLength, char normFill,
			bool fillBlank, bool trimLeft, bool trimRight, bool noBlankLines,
			RemoveQuotesMode rMode, bool sBlToSp, bool tabToSp, bool noDupSp)
		{
			if (_size == 0) { return; }

			// Applies the same indent rules as the previous overload: positive only, spaces for a
			// null pIndent, and a stack copy for a pIndent above General.MaximumStack.
			if (indent != 0)
			{
				if (indent < 0)
				{ throw new ArgumentOutOfRangeException("indent", indent, Errors.NEGATIVE); }
				if (pIndent == (char*)0 || pIndent > General.MaximumStack)
				{
					char* pWc = stackalloc char[indent];
					if (pIndent == (char*)0)
					{ General.Fill(pWc, indent, ' '); }
					else
					{ General.Copy(pIndent, pWc, indent); }
					pIndent = pWc;
				}
			}

			//  Filling text more right.
			//  Llenando texto más a la derecha.
			bool rFill;
			// A negative normLength means fill first and text last, at the width given by its
			// absolute value.
			if (normLength < 0) { normLength = -normLength; rFill = true; }
			else { rFill = false; }

			if (fillBlank && normLength == 0 && indent == 0)
			{ fillBlank = false; }

			bool trimOut = trimLeft || trimRight || (rMode != RemoveQuotesMode.NoRemove);
			Heap tex;
			char* pTex;
			int iniLen = _size;
			// As before, Cr counts the ending, indent and width of each line.
			int Cr = (Unix ? 1 : 2) + indent + normLength;
			int len1, len2;
			fixed (char* pArr = _items)
			{
				// The text is copied aside as in the other overloads, because the lines point into
				// the copy while the buffer is rebuilt.
				if (&iniLen > General.MinimumStack && iniLen < 8192)
				{ char* pText = stackalloc char[iniLen]; pTex = pText; tex = null; }
				else
				{ tex = new Heap(iniLen * 2, false); pTex = (char*)tex.Pointer; }
				General.Copy(pArr, pTex, iniLen);
			}
			// Clean the array
			// Limpia el array
			_size = 0;

			PChars w = new PChars(iniLen < 16 ? 4 : (iniLen >> 4) + 4);
			PChar a = new PChar(pTex, iniLen);
			iniLen = 0;
			PChar line;
			while (true)
			{
				// Lines are split and ended as in the previous overload.
				line = a.FowardCrLf(noBlankLines);

				if (line.Length == 0)
				{
					if (noBlankLines)
					{ break; }
					if (a.Pointer == (char*)0) { break; }
				}
				if (trimOut)
				{
					line = new PChar(line.Pointer, line.Length, rMode, trimLeft, trimRight);
					if (noBlankLines)
					{ if (line.Length == 0) { continue; } }
				}

				// len2 is the write index of the compacted line; it stays 0 for an empty line, so
				// the size sum below adds nothing for that line's text.
				len2 = 0;
				if (line.Length != 0)
				{
					// Convert and squeeze, if is necessary
					// Ajustar y contraer, si es necesario
					len1 = 0;
					// F is true while the last char written was a blank, which lets noDupSp drop
					// the blanks that follow. It starts false, so one leading blank is kept, and
					// only a non-blank char resets it.
					bool F = false;
					do
					{
						// Reads at len1 and writes at len2 in the same line; len2 never passes
						// len1, so the compaction runs in place.
						switch (line.Pointer[len1])
						{
						// NUL, vertical tab and form feed are dropped outright instead of becoming
						// spaces, and they leave F as it was.
						case (char)0x00:     /*virtual NUL*/
						case (char)0x0B:     /*v tab*/
						case (char)0x0C:     /*form feed*/
							// Skipped
							break;
						// A space is written unless noDupSp is set and a blank was just written.
						// Example: with noDupSp, "a  b" becomes "a b".
						case (char)0x20:     // Space
							if (noDupSp) { if (F) { break; } }
							line.Pointer[len2++] = ' '; F = true; break;
						// With tabToSp a tab is handled as a space; otherwise it is kept as a tab
						// but still counts as a blank for noDupSp, so "a \tb" squeezes to "a b".
						case (char)0x09:     // tab (0x9)
							if (tabToSp) { goto case (char)0x20; }
							if (noDupSp) { if (F) { break; } }
							line.Pointer[len2++] = '\t'; F = true; break;
							// Some separators are considered as spaces.
							// Algunos separadores son considerados como espacios.
						case (char)0x0085:   // Next line
						case (char)0x00A0:   // No-break space
						case (char)0x1680:   // Ogham space mark
						case (char)0x2000:   // En space
						case (char)0x2001:   // Em quad
						case (char)0x2002:   // En space
						case (char)0x2003:   // Em space
						case (char)0x2004:   // Three-per-em space
						case (char)0x2005:   // Four-per-em space
						case (char)0x2006:   // Six-per-em space
						case (char)0x2007:   // Figure space
						case (char)0x2008:   // Punctuation space
						case (char)0x2009:   // Thin space
						case (char)0x200A:   // Hair space
						case (char)0x200B:   // Zero width space
						case (char)0x2028:   // Line separator
						case (char)0x2029:   // Paragraph separator
						case (char)0x202F:   // Narrow no-break space
						case (char)0x3000:   // Ideographic space
						case (char)0xFEFF:   // Zero width no-break space
							// Unicode separators become spaces with sBlToSp; otherwise they are
							// kept as they are but still take part in the squeeze.
							if (sBlToSp) { goto case (char)0x20; }
							if (noDupSp) { if (F) { break; } }
							line.Pointer[len2++] = line.Pointer[len1]; F = true; break;
						// Any other char is copied down and ends a run of blanks.
						default:
							if (F) { F = false; }
							line.Pointer[len2++] = line.Pointer[len1];
							break;
						}
					} while (++len1 != line.Length);

					// len2 is 0 only when every char was NUL, vertical tab or form feed. Such a
					// line is skipped under noBlankLines and otherwise kept as a blank line.
					if (len2 == 0)
					{
						if (noBlankLines)
						{ continue; }
					}
					// The compacted length is then cut to a nonzero normLength, so the width
					// applies after squeezing.
					if (len2 > normLength && normLength != 0)
					{ len2 = normLength; }
					line.Length = len2;
				}
				w.Append(line);

				// Adds Cr for every line, plus len2 when no width is set.
				iniLen += Cr;
				if (normLength == 0)
				{ iniLen += len2; }
			}

			if (iniLen != 0)
			{
				Capacity = iniLen;
				iniLen = w.Length;
				len1 = 0;
				fixed (PChar* a3 = w.Array)
				{
					do
					{
						line = a3[len1];
						if (line.Length == 0)
						{
							// A blank line with fillBlank gets the indent and normLength fill
							// chars before its ending.
							if (fillBlank)
							{
								if (indent != 0)
								{ Append(pIndent, indent); }
								if (normLength != 0)
								{ Append(normFill, normLength); }
							}
							AppendLine();
						}
						else
						{
							// Non-blank lines are indented, then padded to normLength on the rFill
							// side, or written as they are when they already match the width or no
							// width is set.
							if (indent != 0) { Append(pIndent, indent); }
							if (normLength != 0 && line.Length != normLength)
							{
								if (rFill)
								{
									Append(normFill, normLength - line.Length);
									Append(line.Pointer, line.Length);
								}
								else
								{
									Append(line.Pointer, line.Length);
									Append(normFill, normLength - line.Length);
								}
								AppendLine();
							}
							else
							{ AppendLine(line.Pointer, line.Length); }
						}
					} while (++len1 != iniLen);
				}
			}
			// Releases the heap copy when one was used.
			if (tex != null) { tex.Dispose(); }
		}

        #region Replace -  SearchAndReplace
        /// <summary>
        /// An empty replacement is treated as removal, which delegates to RemoveAll.
        /// </summary>
        public unsafe int ReplaceAll(char[] f, char[] r, Ordinal comp)
        {
            int lr = r.Length;
            if (lr == 0)
                return RemoveAll(f, comp);
            int lf = f.Length;
            // An empty search, or one longer than the content, can never match, so 0 is returned
            // without pinning anything.
            if (lf == 0 || _size < lf)
                return 0;
            fixed (char* pf = f, pr = r)
                return ReplaceAll(pf, lf, pr, lr, comp);
        }
        public int ReplaceAll(char[] f, char[] r, int startIndex, Ordinal comp) =>
            ReplaceAll(f, r, startIndex, _size - startIndex, comp);
        public unsafe int ReplaceAll(char[] f, char[] r, int startIndex, int count, Ordinal comp)
        {
            int lr = r.Length;
            if (lr == 0)
                return RemoveAll(f, startIndex, count, comp);
            int lf = f.Length;
            // Here only the range length matters, since a match must fit inside count chars.
            if (lf == 0 || count < lf)
                return 0;
            fixed (char* pf = f, pr = r)
                return ReplaceAll(pf, lf, pr, lr, startIndex, count, comp);
        }
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, Ordinal comp)
        {
            if (_size == 0 || lf < 1 || _size < lf)
                return 0;
            fixed (char* items = _items)
            {
                // A replacement that is no longer than the match never needs more room, so it is
                // done in place without collecting locations first.
                if (lf >= lr)
                {
                    if (lf == lr)
                        return TxtComp.ReplaceEqual(false, items, items, _size, pf, pr, lf, comp);
                    else
                        return TxtComp.ReplaceMinor(false, items, items, _size, out _size, pf, lf, pr, lr, false, comp);
                }
                // All match positions are collected before anything is written. Growing
                // replacements shift later text, so the positions must be known up front.
                var locations = TxtComp.Locations(null, 0, items, _size, pf, lf, false, comp);
                // A null result and an empty result both mean no match, so the buffer is left
                // untouched.
                if (locations == null)
                    return 0;
                int mLen = locations.Length;
                if (mLen == 0)
                    return 0;
                // Each match changes the length by lr - lf. For example, 10 chars with 3 matches
                // of lf = 2 and lr = 5 give 10 + 3 * 3 = 19.
                int newSize = (lr - lf) * mLen + _size;
                if (_cap < newSize)
                {
                    // The new array is sized by the growth alone. ReplaceLocations then reads from
                    // the old items and writes straight into the new buffer, so the old contents
                    // are copied and expanded in one pass.
                    var newItems = newArraySum(newSize - _size);
                    fixed (char* newItemsPtr = newItems)
                        fixed (int* lPtr = locations.Array)
                            Comp.ReplaceLocations(lPtr, mLen, items, _size, newItemsPtr, lf, pr, lr, false, false);
                    _items = newItems;
                }
                else
                    fixed (int* lPtr = locations.Array)
                        Comp.ReplaceLocations(lPtr, mLen, items, _size, items, lf, pr, lr, false, false);
                // _size is set only after the rewrite, because ReplaceLocations is given the old
                // length.
                _size = newSize;
                return mLen;
            }
        }
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex, Ordinal comp)
        {
            return ReplaceAll(pf, lf, pr, lr, startIndex, _size - startIndex, comp);
        }
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex, int count, Ordinal comp)
        {
            // The range is validated before the empty and too-short shortcuts, so a bad startIndex
            // or count throws even when nothing would be replaced.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0 || lf < 1 || count < lf)
                return 0;
            fixed (char* items = _items)
            {
                // Match positions and rewrites are relative to this pointer, not to the start of
                // the buffer.
                var ptrI = items + startIndex;
                if (lf >= lr)
                {
                    if (lf == lr)
                        return TxtComp.ReplaceEqual(false, ptrI, ptrI, count, pf, pr, lf, comp);
                    int m;
                    // ReplaceMinor compacts only the count chars of the range. newCount is the
                    // range length after shrinking.
                    if ((m = TxtComp.ReplaceMinor(false, ptrI, ptrI, count, out int newCount, pf, lf, pr, lr, false, comp)) != 0)
                    {
                        // The text after the range is moved left to close the gap left by
                        // shrinking. For example, with startIndex 2, count 6 and newCount 4, the
                        // tail starting at 8 is moved to 6.
                        General.Copy(ptrI + count, ptrI + newCount, _size - (startIndex + count));
                        // The total length shrinks by exactly what the range lost.
                        _size -= count - newCount;
                    }
                    return m;
                }
                var locations = TxtComp.Locations(null, 0, ptrI, count, pf, lf, false, comp);
                if (locations == null)
                    return 0;
                int mLen;
                if ((mLen = locations.Length) == 0)
                    return 0;
                // The growth is computed from matches found inside the range only, but it is added
                // to the whole length.
                int newSize = (lr - lf) * mLen + _size;
                if (_cap < newSize)
                {
                    var newItems = newArraySum(newSize - _size);
                    fixed (char* newItemsPtr = newItems)
                    {
                        // The new buffer is filled from startIndex on by ReplaceLocations, so the
                        // untouched prefix has to be copied over by hand first.
                        General.Copy(items, newItemsPtr, startIndex);
                        fixed (int* lPtr = locations.Array)
                            Comp.ReplaceLocations(lPtr, mLen, ptrI, _size - startIndex, newItemsPtr + startIndex, lf, pr, lr, false, false);
                    }
                    _items = newItems;
                }
                else
                    fixed (int* lPtr = locations.Array)
                        Comp.ReplaceLocations(lPtr, mLen, ptrI, _size - startIndex, ptrI, lf, pr, lr, false, false);
                _size = newSize;
                return mLen;
            }
        }

        /// <summary>
        /// Each char of the buffer that is found in items is overwritten by rep. The length never
        /// changes. The return value is whatever ReplaceAny reports.
        /// </summary>
        public unsafe int ReplaceAllAny(char rep, Ordinal comp, char[] items)
        {
            int lf = items.Length;
            if (lf == 0 || _size == 0)
                return 0;
            fixed (char* ptrI = _items, ptrF = items)
                return TxtComp.ReplaceAny(false, ptrI, ptrI, _size, ptrF, lf, rep, comp);
        }
        public unsafe int ReplaceAllAny(int startIndex, char rep, Ordinal comp, char[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf = items.Length;
            // startIndex may equal _size, which leaves an empty tail, and then nothing is
            // replaced.
            if (lf == 0 || startIndex == _size)
                return 0;
            fixed (char* ptrI = _items, ptrF = items)
            {
                var ptrIS = ptrI + startIndex;
                return TxtComp.ReplaceAny(false, ptrIS, ptrIS, _size - startIndex, ptrF, lf, rep, comp);
            }
        }
        public unsafe int ReplaceAllAny(int startIndex, int count, char rep, Ordinal comp, char[] items)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf = items.Length;
            if (lf == 0 || count == 0)
                return 0;
            fixed (char* ptrI = _items, ptrF = items)
            {
                var ptrIS = ptrI + startIndex;
                return TxtComp.ReplaceAny(false, ptrIS, ptrIS, count, ptrF, lf, rep, comp);
            }
        }
        public unsafe int ReplaceAllAny(char rep, char* pf, int lf, Ordinal comp)
        {
            if (lf < 1 || _size == 0)
                return 0;
            fixed (char* ptrI = _items)
                return TxtComp.ReplaceAny(false, ptrI, ptrI, _size, pf, lf, rep, comp);
        }
        public unsafe int ReplaceAllAny(int startIndex, char rep, char* pf, int lf, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size)
                return 0;
            fixed (char* ptrI = _items)
            {
                var ptrIS = ptrI + startIndex;
                return TxtComp.ReplaceAny(false, ptrIS, ptrIS, _size - startIndex, pf, lf, rep, comp);
            }
        }
        public unsafe int ReplaceAllAny(int startIndex, int count, char rep, char* pf, int lf, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0)
                return 0;
            fixed (char* ptrI = _items)
            {
                var ptrIS = ptrI + startIndex;
                return TxtComp.ReplaceAny(false, ptrIS, ptrIS, count, pf, lf, rep, comp);
            }
        }
        #endregion
        #region Construction
        public Chars(string str) : this(str, 0, str == null ? 0 : str.Length, 4) { }
        public Chars(string str, int count) : this(str, 0, count, 4) { }
        public Chars(string str, int strIndex, int count) : this(str, strIndex, count, 4) { }
        /// <summary>
        /// extraCap is spare capacity added on top of count, and the total is passed through
        /// Calc.AddIfOdd.
        /// </summary>
        public unsafe Chars(string str, int strIndex, int count, int extraCap)
        {
            // A count of zero is accepted only with strIndex 0, which also allows a null str. Any
            // negative count, or a zero count with another index, throws.
            if (count < 1)
                if (count == 0 && strIndex == 0)
                {
                    // With no chars and no extra capacity, no array is allocated at all.
                    if (extraCap > 0)
                    {
                        _cap = Calc.AddIfOdd(extraCap);
                        _items = new char[_cap];
                    }
                    return;
                }
                else
                    throw new ArgumentOutOfRangeException("strIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // str is dereferenced here, so a null str with a positive count fails at this point.
            if (strIndex < 0 || strIndex + count > str.Length)
                throw new ArgumentOutOfRangeException("strIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _items = new char[_cap = Calc.AddIfOdd(extraCap + count)];
            fixed (char* pf = str, pr = _items)
                General.Copy(pf + strIndex, pr, count);
            // Only count chars are live. The rest of the capacity is spare room.
            _size = count;
        }
        #endregion
        #region SimpleMethods
        public unsafe string StringCopy
        {
            get => ToString();
            set
            {
                // null and "" both set the length to 0 and keep the existing buffer.
                _size = value == null ? 0 : value.Length;
                if (_size == 0)
                    return;
                // The buffer is replaced only when it is too small. Old contents need not survive
                // because they are overwritten right after.
                if (_cap < _size)
                    _items = newArrayMin(_size);
                fixed (char* pf = value, pr = _items)
                    General.Copy(pf, pr, _size);
            }
        }
        #endregion

        #region Append
        public unsafe void Append(string str)
        {
            int l;
            // null is treated like an empty string and appends nothing.
            if ((l = str == null ? 0 : str.Length) != 0)
                fixed (char* ptr = str)
                    Append(ptr, l);
        }
        public unsafe void Append(string str, int count)
        {
            // Only the upper bound is checked here. count == 0 appends nothing.
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    Append(ptr, count);
        }
        public unsafe void Append(string str, int strIndex, int count)
        {
            // The sum strIndex + count is checked against the string length together with a
            // non-negative strIndex.
            if (strIndex < 0 || str.Length < strIndex + count)
                throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    Append(ptr + strIndex, count);
        }
        #endregion

        #region Insert
        public unsafe void Insert(int startIndex, string str)
        {
            int l;
            if ((l = (str == null ? 0 : str.Length)) != 0)
                fixed (char* ptr = str)
                    Insert(startIndex, ptr, l);
        }
        public unsafe void Insert(int startIndex, string str, int count)
        {
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    Insert(startIndex, ptr, count);
        }
        public unsafe void Insert(int startIndex, string str, int strIndex, int count)
        {
            if (strIndex < 0 || str.Length < strIndex + count)
                throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    Insert(startIndex, ptr + strIndex, count);
        }
        #endregion

        #region Replace
        public unsafe void ReplaceRange(int startIndex, string r)
        {
            int lr = r.Length;
            // An empty replacement removes everything from startIndex to the end instead.
            if (lr == 0)
                RemoveRange(startIndex);
            else
                fixed (char* pr = r)
                    ReplaceRange(startIndex, pr, lr);
        }
        public unsafe void ReplaceRange(int startIndex, int count, string r)
        {
            int lr = r.Length;
            // An empty replacement just removes the range.
            if (lr == 0)
                RemoveRange(startIndex, count);
            else
                fixed (char* pr = r)
                    ReplaceRange(startIndex, count, pr, lr);
        }
        #endregion

        public unsafe void Set(int startIndex, string str)
        {
            int l;
            // An empty str writes nothing, so startIndex is not validated in that case.
            if ((l = str.Length) != 0)
                fixed (char* ptr = str)
                    Set(startIndex, ptr, l);
        }
        public unsafe void Set(int startIndex, string str, int count)
        {
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    Set(startIndex, ptr, count);
        }
        public unsafe void Set(int startIndex, string str, int strIndex, int count)
        {
            if (strIndex < 0 || str.Length < strIndex + count)
                throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    Set(startIndex, ptr + strIndex, count);
        }
    }
}
