/*
 * Keeps a growable buffer of PChar values. _items is the backing array, _size counts the live
 * elements at its front, and _cap is the allocated length that growth checks compare against.
 * Append and insert routes grow storage through EnsureAppend or Reserve, which size new arrays
 * with newMinCap and carry the live prefix across. Bit 8 of _flags switches newMinCap from tiered
 * growth to an exact-fit request. Array overloads check the caller's range, pin the array with
 * fixed and forward to pointer overloads that do the copying.
 */
using System;
using LorviTro.Arr;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Uti;

namespace LorviTro.Col {
    /// <summary>
    /// Length, Clear and the truncating RemoveRange change only _size, so allocated storage stays
    /// until Compact or ClearCompact replaces or drops _items.
    /// </summary>
    public sealed class PChars {
        /// <summary>
        /// Passed as the second argument to Calc.MultMajor, both in round and in the cloning
        /// constructor.
        /// </summary>
        public const int DefaultCapacity = 4;
        /// <summary>
        /// Added to every count that round receives, returned as-is by newMinCap for the first
        /// single append into an empty buffer, and used as the default extra room by the copying
        /// constructors.
        /// </summary>
        private const int sumCap = 2;
        /// <summary>
        /// Growth decisions compare _size with _cap rather than with _items.Length.
        /// </summary>
        private int _size, _cap;
        /// <summary>
        /// May be null while _cap is 0 (default constructor, ClearCompact, Compact of an empty
        /// buffer). setCapacity skips its copy when _size is 0, so growth from that state never
        /// reads it.
        /// </summary>
        private PChar[] _items;
        /// <summary>
        /// Only bit 8 (AppendExact) is read or written in this class.
        /// </summary>
        private uint _flags;
        public PChars() {}
        /// <summary>
        /// Only sets the exact-growth bit; nothing is allocated until the first append.
        /// </summary>
        public PChars(bool appendExact) {
            if(appendExact)
                _flags = 1u << 8;
        }
        /// <summary>
        /// A cap of 0 leaves _items null and _cap 0.
        /// </summary>
        public PChars(int cap) {
            if(cap != 0) {
                _items = new PChar[cap];
                _cap = cap;
            }
        }
        /// <summary>
        /// The capacity constructor runs first, so the flag does not influence this first
        /// allocation.
        /// </summary>
        public PChars(bool appendExact, int cap) :
            this(cap)
        {
            if(appendExact)
                _flags = 1u << 8;
        }
        /// <summary>
        /// The first count slots become live with their default value. With cap 0, only count 0
        /// passes the check, and nothing is allocated.
        /// </summary>
        public PChars(int cap, int count) {
            if(count < 0 || count > cap)
                throw new ArgumentOutOfRangeException("cap,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(cap != 0) {
                _items = new PChar[cap];
                _size = count;
                _cap = cap;
            }
        }
        /// <summary>
        /// With countCap every allocated slot is live, e.g. cap 8 gives Length 8 of default
        /// elements.
        /// </summary>
        public PChars(int cap, Boolean countCap) {
            if(cap != 0) {
                _items = new PChar[cap];
                _cap = cap;
                if(countCap)
                    _size = cap;
            }
        }
        /// <summary>
        /// The whole array becomes live; a null array becomes length 0, which the next constructor
        /// treats as an empty buffer.
        /// </summary>
        public PChars(PChar[] arr, Boolean asRef) :
            this(arr, asRef, arr == null ? 0 : arr.Length) {}
        /// <summary>
        /// With asRef the caller's array becomes the backing store without a copy, so writes
        /// through either side show in the other until growth replaces _items. Without asRef the
        /// first iLength elements are cloned into a roomier array.
        /// </summary>
        public PChars(PChar[] arr, Boolean asRef, int iLength) {
            if(iLength > 0) {
                if(arr != null) {
                    if(asRef) {
                        _cap = arr.Length;
                        // An iLength longer than the array falls out of this branch to the
                        // exception at the end.
                        if(iLength <= _cap) {
                            _items = arr;
                            _size = iLength;
                            return;
                        }
                    }
                    else {
                        // Extra room comes from sumCap: iLength 5 sends 7 and DefaultCapacity to
                        // Calc.MultMajor with false, and _size becomes 5 inside the clone call.
                        _cap = Calc.MultMajor(iLength + sumCap, DefaultCapacity, false);
                        _items = ArrGeneral.Clone(arr, 0, _size = iLength, 0, _cap);
                        return;
                    }
                }
            }
            else if(iLength == 0) {
                if(asRef && arr != null) {
                    _items = arr;
                    _cap = arr.Length;
                }
                return;
            }
            throw new ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        /// <summary>
        /// These overloads copy from index 0 or arrIndex and ask for sumCap extra slots through the
        /// four-argument constructor.
        /// </summary>
        public PChars(PChar[] arr) :
            this(arr, 0, arr == null ? 0 : arr.Length, sumCap) {}
        public PChars(PChar[] arr, int count) :
            this(arr, 0, count, sumCap) {}
        public PChars(PChar[] arr, int arrIndex, int count) :
            this(arr, arrIndex, count, sumCap) {}
        /// <summary>
        /// Copies count elements starting at arrIndex into a new array sized by Calc.AddIfOdd from
        /// extraCap + count, e.g. count 5 with the default extraCap 2 passes 7. An empty copy is
        /// accepted only at arrIndex 0, and then allocates only when extraCap is positive.
        /// </summary>
        public PChars(PChar[] arr, int arrIndex, int count, int extraCap ) {
            if(count > 0) {
                if(arrIndex > -1 && arrIndex + count <= arr.Length) {
                    _items = new PChar[_cap = Calc.AddIfOdd(extraCap + count)];
                    unsafe {
                        fixed(PChar * a = arr, b = _items)
                            General.Copy(a + arrIndex, b, count);
                    }
                    _size = count;
                    return;
                }
            }
            else if(count == 0 && arrIndex == 0) {
                if(extraCap > 0) {
                    _items = new PChar[_cap = Calc.AddIfOdd(extraCap)];
                }
                return;
            }
            throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        /// <summary>
        /// Every computed capacity passes through here. minItems plus sumCap goes to Calc.MultMajor
        /// with DefaultCapacity and true, so even a request that exactly fits arrives sumCap
        /// larger.
        /// </summary>
        private int round(int minItems) {
            return Calc.MultMajor(minItems + sumCap, DefaultCapacity, true);
        }
        /// <summary>
        /// Chooses the capacity for adding sum items to the current _size. With AppendExact it only
        /// asks round for _size + sum. Otherwise the extra fraction shrinks as the buffer grows,
        /// from doubling on small buffers to a sixteenth or less on very large ones, which keeps
        /// spare room on big buffers to a small share.
        /// </summary>
        private int newMinCap(int sum) {
            if(AppendExact)
                return round(_size + sum);
            // Single-item growth, used by EnsureAppend() and Reserve(index): _size 100 asks round
            // for 200, and _size 200000 asks for 250000, a quarter more. An empty buffer gets
            // sumCap directly, without round.
            if(sum == 1) {
                if(_size == 0)
                    return sumCap;
                if(_size <= 4096)
                    return round(_size << 1);
                if(_size <= 131072)
                    return round(_size + (_size >> 1));
                if(_size <= 1048576)
                    return round(_size + (_size >> 2));
                if(_size <= 8388608)
                    return round(_size + (_size >> 3));
                return round(_size + (_size >> 4));
            }
            // A first bulk add into an empty buffer sizes from sum alone: sum 3 asks round for 7,
            // sum 100 for 200, sum 1000 for 1500.
            if(_size == 0) {
                if(sum <= 4)
                    return round(sum + 4);
                if(sum <= 128)
                    return round(sum << 1);
                if(sum <= 4096)
                    return round(sum + (sum >> 1));
                if(sum <= 131072)
                    return round(sum + (sum >> 2));
                if(sum <= 1048576)
                    return round(sum + (sum >> 3));
                return round(sum + (sum >> 4));
            }
            // Small additions, or ones smaller than the current content, grow by a fraction of
            // _size. _size 1000 adding 10 asks round for 2000, and _size 3 adding 4 asks for 3 + 1
            // + 4 = 8.
            if(sum <= 4 || _size > sum) {
                if(_size <= 4096) {
                    if(_size > sum)
                        return round(_size << 1);
                    return round(_size + (_size >> 1) + sum);
                }
                if(_size <= 131072)
                    return round(_size + (_size >> 2) + sum);
                if(_size <= 1048576)
                    return round(_size + (_size >> 3) + sum);
                if(_size <= 8388608)
                    return round(_size + (_size >> 4) + sum);
                return round(_size + (_size >> 5) + sum);
            }
            // Additions at least as large as the content get only a small margin over _size + sum:
            // _size 100 adding 500 asks round for 100 + 12 + 500 = 612. Above 1048576 no margin is
            // added.
            if(_size <= 4096)
                return round(_size + (_size >> 3) + sum);
            if(_size <= 131072)
                return round(_size + (_size >> 4) + sum);
            if(_size <= 1048576)
                return round(_size + (_size >> 5) + sum);
            return round(_size + sum);
        }
        /// <summary>
        /// Both helpers set _cap as a side effect and return an empty array, so the caller must
        /// copy the live elements and assign _items itself.
        /// </summary>
        private PChar[] newArrayMin(int minItems) {
            return new PChar[_cap = round(minItems)];
        }
        /// <summary>
        /// Sizes for adding sumItems on top of the current _size, using newMinCap's growth tiers.
        /// </summary>
        private PChar[] newArraySum(int sumItems) {
            return new PChar[_cap = newMinCap(sumItems)];
        }
        /// <summary>
        /// Replaces _items with an array of exactly items slots and copies the live prefix into it.
        /// items must not be below _size; callers pass values from round or newMinCap that already
        /// exceed it.
        /// </summary>
        private void setCapacity(int items) {
            var items2 = new PChar[items];
            if(_size != 0)
                unsafe {
                    fixed(PChar * a = _items, b = items2)
                        General.Copy(a, b, _size);
                }
            _items = items2;
            _cap = items;
        }
        /// <summary>
        /// Only changes how newMinCap sizes later growth; the current array is untouched.
        /// </summary>
        public Boolean AppendExact {
            get {
                return (_flags & 1u << 8) != 0;
            }
            set {
                if(value)
                    _flags |= 1u << 8;
                else
                    _flags &= ~(1u << 8);
            }
        }
        /// <summary>
        /// The getter returns the backing array itself, including slots past Length. The setter
        /// adopts the given array by reference with every element live; null resets to an empty
        /// buffer.
        /// </summary>
        public PChar[] Array {
            get {
                return _items;
            }
            set {
                _cap = value == null ? 0 : value.Length;
                _size = _cap;
                _items = value;
            }
        }
        /// <summary>
        /// When the buffer is exactly full, this returns the backing array itself, so the caller
        /// shares it; otherwise it returns a clone of the live prefix. Zero capacity yields a new
        /// empty array.
        /// </summary>
        public PChar[] ArrayCompact {
            get {
                if(_cap == 0)
                    return new PChar[0];
                if(_size == _cap)
                    return _items;
                return ArrGeneral.Clone(_items, 0, _size, 0, _size);
            }
        }
        /// <summary>
        /// The getter returns a separate copy of the live elements. The setter copies value in,
        /// reallocating only when the capacity is too small; a null or empty value just sets Length
        /// to 0 and keeps the storage.
        /// </summary>
        public PChar[] ArrayCopy {
            get {
                if(_size != 0)
                    return ArrGeneral.Clone(_items, 0, _size, 0, _size);
                return new PChar[0];
            }
            set {
                _size = value == null ? 0 : value.Length;
                if(_size != 0) {
                    if(_cap < _size)
                        _items = newArrayMin(_size + sumCap);
                    unsafe {
                        fixed(PChar * a = value, b = _items)
                            General.Copy(a, b, _size);
                    }
                }
            }
        }
        /// <summary>
        /// Only grows: values not above the current capacity are ignored, and a larger value goes
        /// through round before setCapacity reallocates.
        /// </summary>
        public int Capacity {
            get {
                return _cap;
            }
            set {
                if(value > _cap)
                    setCapacity(round(value));
            }
        }
        /// <summary>
        /// Growing Length within capacity exposes slots without clearing them, so earlier values
        /// can reappear; SetLength with clean zeroes them.
        /// </summary>
        public int Length {
            get {
                return _size;
            }
            set {
                if(value > _cap || value < 0)
                    throw new ArgumentOutOfRangeException("value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                _size = value;
            }
        }
        /// <summary>
        /// The index is checked against Length, not capacity, so allocated slots past Length cannot
        /// be reached. A negative index goes straight to the array access.
        /// </summary>
        public PChar this[int index] {
            get {
                if(_size <= index)
                    throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
                return _items[index];
            }
            set {
                if(index < _size)
                    _items[index] = value;
                else
                    throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
            }
        }
        /// <summary>
        /// EnsureAppend guarantees one free slot before the write.
        /// </summary>
        public void Append(PChar item) {
            EnsureAppend();
            _items[_size++] = item;
        }
        /// <summary>
        /// A zero item is routed to AppendBlank, which clears memory instead of filling it. Counts
        /// 0 and 1 skip the bulk path, and only negative counts throw.
        /// </summary>
        public void Append(PChar item, int count) {
            if(item == PChar.Zero) {
                AppendBlank(count);
                return;
            }
            if(count < 2) {
                if(count == 1)
                    Append(item);
                else if(count < 0)
                    throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                return;
            }
            // Grows once for the whole run before General.Fill writes just past the live prefix.
            EnsureAppend(count);
            unsafe {
                fixed(PChar * a = _items)
                    General.Fill(a + _size, count, item);
            }
            _size += count;
        }
        public void AppendBlank() {
            EnsureAppend();
            _items[_size++] = PChar.Zero;
        }
        /// <summary>
        /// Same small-count handling as Append(item, count); larger runs grow once and are cleared
        /// with General.Clean.
        /// </summary>
        public void AppendBlank(int count) {
            if(count < 2) {
                if(count == 1)
                    AppendBlank();
                else if(count < 0)
                    throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                return;
            }
            EnsureAppend(count);
            unsafe {
                fixed(PChar * a = _items)
                    General.Clean(a + _size, count);
            }
            _size += count;
        }
        /// <summary>
        /// Pins the array and forwards to the pointer overload; an empty source skips pinning.
        /// </summary>
        public void Append(PChar[] arr) {
            var items = arr.Length;
            if(items != 0)
                unsafe {
                    fixed(PChar * a = arr)
                        Append(a, items);
                }
        }
        /// <summary>
        /// Only the upper bound is checked here; a negative count is passed on and rejected by the
        /// pointer overload.
        /// </summary>
        public void Append(PChar[] arr, int count) {
            if(arr.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if(count != 0)
                unsafe {
                    fixed(PChar * a = arr)
                        Append(a, count);
                }
        }
        /// <summary>
        /// arrIndex + count must stay within arr: a 10-element array accepts arrIndex 7 with count
        /// 3, but not count 4.
        /// </summary>
        public void Append(PChar[] arr, int arrIndex, int count) {
            if(arrIndex < 0 || arr.Length < arrIndex + count)
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(count != 0)
                unsafe {
                    fixed(PChar * a = arr)
                        Append(a + arrIndex, count);
                }
        }
        /// <summary>
        /// Counts below 2 use the single-item path. Larger counts grow once, copy after the live
        /// prefix with General.Copy, then advance Length.
        /// </summary>
        public unsafe void Append(PChar * arr, int count) {
            if(count < 2) {
                if(count == 1)
                    Append(*arr);
                else if(count < 0)
                    throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                return;
            }
            EnsureAppend(count);
            unsafe {
                fixed(PChar * a = _items)
                    General.Copy(arr, a + _size, count);
            }
            _size += count;
        }
        /// <summary>
        /// Keeps the array and the capacity; the old values stay in storage.
        /// </summary>
        public void Clear() {
            _size = 0;
        }
        /// <summary>
        /// Drops the backing array; the next single append sizes again from newMinCap's
        /// empty-buffer case.
        /// </summary>
        public void ClearCompact() {
            _size = 0;
            _cap = 0;
            _items = null;
        }
        /// <summary>
        /// Shrinks capacity to exactly Length using a new array, or releases the array when empty.
        /// Afterwards _size equals _cap, so the next append reallocates.
        /// </summary>
        public void Compact() {
            if(_size != _cap) {
                if(_size != 0) {
                    var items = new PChar[_size];
                    unsafe {
                        fixed(PChar * a = _items, b = items)
                            General.Copy(a, b, _size);
                    }
                    _items = items;
                }
                else {
                    _items = null;
                }
                _cap = _size;
            }
        }
        /// <summary>
        /// The destination's size is not checked; it must hold Length elements.
        /// </summary>
        public unsafe void CopyTo(PChar * arr) {
            if(_size != 0)
                unsafe {
                    fixed(PChar * a = _items)
                        General.Move(a, arr, _size);
                }
        }
        /// <summary>
        /// Copies from startIndex to the end; a startIndex equal to Length copies nothing.
        /// </summary>
        public unsafe void CopyTo(PChar * arr, int startIndex) {
            if(startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(_size != startIndex)
                unsafe {
                    fixed(PChar * a = _items)
                        General.Move(a + startIndex, arr, _size - startIndex);
                }
        }
        /// <summary>
        /// startIndex + count must stay within Length; the elements land at the start of arr.
        /// </summary>
        public unsafe void CopyTo(PChar * arr, int startIndex, int count) {
            if(startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(_size != startIndex)
                unsafe {
                    fixed(PChar * a = _items)
                        General.Move(a + startIndex, arr, count);
                }
        }
        /// <summary>
        /// Copies the live elements to the start of arr and rejects a destination shorter than
        /// Length.
        /// </summary>
        public void CopyTo(PChar[] arr) {
            if(_size != 0) {
                if(arr.Length < _size)
                    throw new ArgumentOutOfRangeException("arr", arr.Length, Errors.ARRAY_SMALL_DEST);
                unsafe {
                    fixed(PChar * a = _items, b = arr)
                        General.Copy(a, b, _size);
                }
            }
        }
        /// <summary>
        /// count is the span from startIndex to the end: Length 10 with startIndex 4 copies 6
        /// elements, which needs arr.Length of at least 6. They land at index 0 of arr.
        /// </summary>
        public void CopyTo(PChar[] arr, int startIndex) {
            var count = _size - startIndex;
            if(startIndex > _size || startIndex < 0 || count > arr.Length)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(count != 0)
                unsafe {
                    fixed(PChar * a = _items, b = arr)
                        General.Copy(a + startIndex, b, count);
                }
        }
        /// <summary>
        /// Copies count elements from startIndex to the start of arr, which must hold at least
        /// count.
        /// </summary>
        public void CopyTo(PChar[] arr, int startIndex, int count) {
            if(startIndex + count > _size || startIndex < 0 || count < 0 || count > arr.Length)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(count != 0)
                unsafe{
                    fixed(PChar * a = _items, b = arr)
                        General.Copy(a + startIndex, b, count);
                }
        }
        /// <summary>
        /// Grows only when full, using newMinCap's single-item tiers.
        /// </summary>
        public void EnsureAppend() {
            if(_size == _cap)
                setCapacity(newMinCap(1));
        }
        /// <summary>
        /// Grows only when the new items would not fit, e.g. Length 6, capacity 8 and items 3 call
        /// newMinCap(3).
        /// </summary>
        public void EnsureAppend(int items) {
            if(items + _size > _cap)
                setCapacity(newMinCap(items));
        }
        public PChar[] GetCopy() {
            return ArrayCopy;
        }
        /// <summary>
        /// Returns a new array of exactly count elements taken from the front.
        /// </summary>
        public PChar[] GetCopy(int count) {
            if(_size < count || count < 0)
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var items = new PChar[count];
            if(count != 0)
                unsafe {
                    fixed(PChar * a = _items, b = items)
                        General.Copy(a, b, count);
                }
            return items;
        }
        /// <summary>
        /// The check _size - startIndex &lt; count bounds the copy: with Length 10, startIndex 8
        /// allows at most 2.
        /// </summary>
        public PChar[] GetCopy(int startIndex, int count) {
            if(_size - startIndex < count || count < 0 || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var items = new PChar[count];
            if(count != 0)
                unsafe {
                    fixed(PChar * a = _items, b = items)
                        General.Copy(a + startIndex, b, count);
                }
            return items;
        }
        /// <summary>
        /// Count 1 goes to RemoveAt and count 0 does nothing. A range that reaches the end only
        /// lowers Length; otherwise General.Cut works on the live range, and Length then drops by
        /// count.
        /// </summary>
        public void RemoveRange(int startIndex, int count) {
            if(count < 2) {
                if(count == 1)
                    RemoveAt(startIndex);
                else if(count < 0)
                    throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                return;
            }
            // size is the end of the removed range: Length 10, startIndex 6 and count 4 give 10,
            // which is the tail case.
            var size = startIndex + count;
            if(startIndex < 0 || size > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(size == _size) {
                _size = startIndex;
                return;
            }
            unsafe {
                fixed(PChar * a = _items)
                    General.Cut(a, _size, startIndex, count, false);
            }
            _size -= count;
        }
        /// <summary>
        /// Reserve opens the slot and increases Length before the write, so index may equal Length
        /// to append.
        /// </summary>
        public void Insert(int index, PChar item) {
            Reserve(index);
            _items[index] = item;
        }
        /// <summary>
        /// Reserve opens count slots first, so Set's bounds check sees the enlarged Length.
        /// </summary>
        public void Insert(int startIndex, PChar item, int count) {
            Reserve(startIndex, count);
            Set(startIndex, item, count);
        }
        public void InsertBlank(int index) {
            Reserve(index);
            _items[index] = PChar.Zero;
        }
        /// <summary>
        /// Opens count slots and zeroes them with SetBlank.
        /// </summary>
        public void InsertBlank(int startIndex, int count) {
            Reserve(startIndex, count);
            SetBlank(startIndex, count);
        }
        /// <summary>
        /// Pins the array and forwards to the pointer overload; an empty array does nothing.
        /// </summary>
        public void Insert(int startIndex, PChar[] arr) {
            var items = arr.Length;
            if(items != 0) {
                unsafe {
                    fixed(PChar * a = arr) {
                        Insert(startIndex, a, items);
                    }
                }
            }
        }
        /// <summary>
        /// Only the upper bound against arr is checked before forwarding.
        /// </summary>
        public void Insert(int startIndex, PChar[] arr, int count) {
            if(arr.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if(count != 0) {
                unsafe {
                    fixed(PChar * a = arr)
                        Insert(startIndex, a, count);
                }
            }
        }
        /// <summary>
        /// arrIndex + count must stay within arr before the pinned slice is forwarded.
        /// </summary>
        public void Insert(int startIndex, PChar[] arr, int arrIndex, int count) {
            if(arrIndex < 0 || arr.Length < arrIndex + count)
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(count != 0) {
                unsafe {
                    fixed(PChar * a = arr)
                        Insert(startIndex, a + arrIndex, count);
                }
            }
        }
        /// <summary>
        /// Opens the gap with Reserve, then copies lr elements into it with Set.
        /// </summary>
        public unsafe void Insert(int startIndex, PChar * arr, int count) {
            Reserve(startIndex, count);
            Set(startIndex, arr, count);
        }
        /// <summary>
        /// Length is decremented first, and the later elements move down one only if the removed
        /// element was not last: Length 5 and index 1 move 3 elements.
        /// </summary>
        public void RemoveAt(int index) {
            if(index >= _size || index < 0)
                throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(--_size != index) {
                unsafe {
                    fixed(PChar * a = _items)
                        General.Copy(a + (index + 1), a + index, _size - index);
                }
            }
        }
        /// <summary>
        /// Truncates at startIndex without clearing the dropped slots; startIndex may equal Length.
        /// </summary>
        public void RemoveRange(int startIndex) {
            if(startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _size = startIndex;
        }
        /// <summary>
        /// Replaces everything from startIndex to the end with r; an empty r only truncates.
        /// </summary>
        public void ReplaceRange(int startIndex, PChar[] r) {
            var s = r.Length;
            if(s == 0) {
                RemoveRange(startIndex);
                return;
            }
            unsafe {
                fixed(PChar * b = r)
                    ReplaceRange(startIndex, b, s);
            }
        }
        /// <summary>
        /// Replaces count elements at startIndex with all of r, so the list grows or shrinks; an
        /// empty r becomes a plain removal.
        /// </summary>
        public void ReplaceRange(int startIndex, int count, PChar[] r) {
            var s = r.Length;
            if(s == 0) {
                RemoveRange(startIndex, count);
                return;
            }
            unsafe {
                fixed(PChar * b = r)
                    ReplaceRange(startIndex, count, b, s);
            }
        }
        /// <summary>
        /// Truncates to startIndex, then appends lr elements from the pointer.
        /// </summary>
        public unsafe void ReplaceRange(int startIndex, PChar * pr, int lr) {
            if(startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _size = startIndex;
            Append(pr, lr);
        }
        /// <summary>
        /// If the replacement is no longer than the range, it overwrites the front of the range and
        /// removes the rest: count 5 and lr 2 write 2 elements, then remove 3 at startIndex + 2. If
        /// it is longer, only the difference is reserved before all lr elements are written.
        /// </summary>
        public unsafe void ReplaceRange(int startIndex, int count, PChar * pr, int lr) {
            if(count >= lr) {
                Set(startIndex, pr, lr);
                if(count > lr)
                    RemoveRange(startIndex + lr, count - lr);
            }
            else {
                if(count < 1) {
                    if(count == 0) {
                        Insert(startIndex, pr, lr);
                        return;
                    }
                    throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                }
                // Count 2 and lr 5 open 3 slots at startIndex + 2, making the range 5 long before
                // Set overwrites it from startIndex.
                Reserve(startIndex + count, lr - count);
                Set(startIndex, pr, lr);
            }
        }
        /// <summary>
        /// Reverses only the live elements; fewer than two need no work.
        /// </summary>
        public void Reverse() {
            if(_size > 1)
                unsafe {
                    fixed(PChar * a = _items)
                        Sort.Reverse(a, _size);
                }
        }
        /// <summary>
        /// startIndex + count must lie within Length; ranges shorter than two are left as they are.
        /// </summary>
        public void Reverse(int startIndex, int count) {
            if(startIndex < 0 || count < 0 || startIndex + count > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(count > 1)
                unsafe {
                    fixed(PChar * a = _items)
                        Sort.Reverse(a + startIndex, count);
                }
        }
        /// <summary>
        /// Opens one slot at index and increments Length; the caller writes the slot. At the end
        /// this is a plain EnsureAppend. When the buffer is full, the elements go into a new array
        /// around the gap in one pass. Otherwise General.Move shifts the tail up one place in the
        /// same array.
        /// </summary>
        public void Reserve(int index) {
            if(index < 0 || index > _size)
                throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(index == _size) {
                EnsureAppend();
            }
            else if(_size == _cap) {
                // Copying in two pieces leaves the gap at index, so the tail is not moved a second
                // time after growing.
                var items = newArraySum(1);
                unsafe {
                    fixed(PChar * a = _items, b = items) {
                        if(index != 0)
                            General.Copy(a, b, index);
                        General.Copy(a + index, b + (index + 1), _size - index);
                    }
                }
                _items = items;
            }
            else {
                unsafe {
                    fixed(PChar * a = _items)
                        General.Move(a + index, a + (index + 1), _size - index);
                }
            }
            _size++;
        }
        /// <summary>
        /// Count 1 delegates, count 0 does nothing, and negatives throw. At the end it grows and
        /// extends Length; beyond the end it throws. Otherwise the tail moves up by count, through
        /// a new array when Length + count exceeds capacity.
        /// </summary>
        public void Reserve(int startIndex, int count) {
            if(count != 0) {
                if(count == 1)
                    Reserve(startIndex);
                else if(startIndex < 0 || count < 0)
                    throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE);
                else if(startIndex == _size) {
                    EnsureAppend(count);
                    _size += count;
                }
                else if(startIndex > _size) {
                    throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.SUPERIOR_ARRAY);
                }
                else {
                    var size = _size + count;
                    if(size > _cap) {
                        // Sizes for the added count on top of the current Length.
                        var items = newArraySum(count);
                        unsafe {
                            fixed(PChar * a = _items, b = items) {
                                if(startIndex != 0)
                                    General.Copy(a, b, startIndex);
                                General.Copy(a + startIndex, b + (startIndex + count), _size - startIndex);
                            }
                        }
                        _items = items;
                    }
                    else {
                        unsafe {
                            fixed(PChar * a = _items)
                                General.Move(a + startIndex, a + (startIndex + count), _size - startIndex);
                        }
                    }
                    _size = size;
                }
            }
        }
        public void Set(int index, PChar item) {
            this[index] = item;
        }
        /// <summary>
        /// Count 1 uses the indexer's checks; larger counts are checked against Length and filled
        /// with General.Fill.
        /// </summary>
        public void Set(int startIndex, PChar item, int count) {
            if(count == 1) {
                this[startIndex] = item;
                return;
            }
            if(startIndex < 0 || count < 0 || startIndex + count > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(count != 0)
                unsafe {
                    fixed(PChar * a = _items)
                        General.Fill(a + startIndex, count, item);
                }
        }
        public void SetBlank(int index) {
            this[index] = PChar.Zero;
        }
        /// <summary>
        /// Count 1 uses the indexer; larger ranges are checked against Length and cleared with
        /// General.Clean.
        /// </summary>
        public void SetBlank(int startIndex, int count) {
            if(count == 1) {
                this[startIndex] = PChar.Zero;
                return;
            }
            if(startIndex < 0 || count < 0 || startIndex + count > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(count != 0)
                unsafe {
                    fixed(PChar * a = _items)
                        General.Clean(a + startIndex, count);
                }
        }
        /// <summary>
        /// Sets Length to count. When count exceeds capacity it reallocates: exact gives an array
        /// of exactly count, otherwise newArraySum sizes for the difference. Only the in-capacity
        /// branch honours clean, since a new array already starts zeroed.
        /// </summary>
        public void SetLength(int count, Boolean exact, Boolean clean) {
            if(count > _cap) {
                // Length 10, capacity 16 and count 40 without exact call newMinCap(30);
                // newArraySum sets _cap, while the exact path sets it just below.
                var items = exact ? new PChar[count] : newArraySum(count - _size);
                if(exact)
                    _cap = count;
                if(_size != 0)
                    unsafe {
                        fixed(PChar * a = _items, b = items)
                            General.Copy(a, b, _size);
                    }
                _items = items;
            }
            else if(count > _size) {
                if(clean)
                    unsafe {
                        fixed(PChar * a = _items)
                            General.Clean(a + _size, count - _size);
                    }
            }
            else if(count < 0)
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            _size = count;
        }
        /// <summary>
        /// Makes every allocated slot live, zeroing the ones past the old Length when clean is set.
        /// </summary>
        public void SetLengthToCapacity(Boolean clean) {
            if(_size != _cap) {
                if(clean)
                    unsafe {
                        fixed(PChar * a = _items)
                            General.Clean(a + _size, _cap - _size);
                    }
                _size = _cap;
            }
        }
        /// <summary>
        /// These overloads only overwrite existing elements from startIndex; they never grow the
        /// list.
        /// </summary>
        public void Set(int startIndex, PChar[] arr) {
            var items = arr.Length;
            if(items != 0) {
                unsafe {
                    fixed(PChar * a = arr)
                        Set(startIndex, a, items);
                }
            }
        }
        public void Set(int startIndex, PChar[] arr, int count) {
            if(arr.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if(count != 0) {
                unsafe {
                    fixed(PChar * a = arr)
                        Set(startIndex, a, count);
                }
            }
        }
        public void Set(int startIndex, PChar[] arr, int arrIndex, int count) {
            if(arrIndex < 0 || arr.Length < arrIndex + count)
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(count != 0) {
                unsafe {
                    fixed(PChar * a = arr)
                        Set(startIndex, a + arrIndex, count);
                }
            }
        }
        /// <summary>
        /// Count 1 goes through the indexer; larger counts must fit within Length before
        /// General.Copy writes them.
        /// </summary>
        public unsafe void Set(int startIndex, PChar * arr, int count) {
            if(count == 1) {
                this[startIndex] = *arr;
                return;
            }
            if(startIndex < 0 || count < 0 || startIndex + count > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(count != 0)
                unsafe {
                    fixed(PChar * a = _items)
                        General.Copy(arr, a + startIndex, count);
                }
        }
        /// <summary>
        /// Sorts only the live elements; ranges shorter than two are skipped.
        /// </summary>
        public void SortAscending() {
            if(_size > 1)
                unsafe {
                    fixed(PChar * a = _items)
                        Sort.Ascending(a, _size);
                }
        }
        public void SortAscending(int startIndex, int count) {
            if(startIndex < 0 || count < 0 || startIndex + count > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(count > 1)
                unsafe {
                    fixed(PChar * a = _items)
                        Sort.Ascending(a + startIndex, count);
                }
        }
        public void SortDescending() {
            if(_size > 1)
                unsafe {
                    fixed(PChar * a = _items)
                        Sort.Descending(a, _size);
                }
        }
        public void SortDescending(int startIndex, int count) {
            if(startIndex < 0 || count < 0 || startIndex + count > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(count > 1)
                unsafe{
                    fixed(PChar * a = _items)
                        Sort.Descending(a + startIndex, count);
                }
        }
        /// <summary>
        /// Shuffles only the live elements through Sort.Randomize.
        /// </summary>
        public void SortRandom() {
            if(_size > 1)
                unsafe {
                    fixed(PChar * a = _items)
                        Sort.Randomize(a, _size);
                }
        }
        public void SortRandom(int startIndex, int count) {
            if(startIndex < 0 || count < 0 || startIndex + count > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if(count > 1)
                unsafe {
                    fixed(PChar * a = _items)
                        Sort.Randomize(a + startIndex, count);
                }
        }
        /// <summary>
        /// Returns -1 for an empty list without calling Comp.BinarySearch. With first set and a
        /// positive result, it steps back while the previous element equals item: equal items at 3,
        /// 4 and 5 with a hit at 5 return 3. Other results are returned unchanged.
        /// </summary>
        public int BinarySearch(PChar item, Boolean first) {
            if(_size == 0)
                return -1;
            unsafe {
                fixed(PChar * a = _items) {
                    var i = Comp.BinarySearch(a, _size, item);
                    if(first && i > 0) {
                        // The break at 0 stops the walk before a[-1] would be read.
                        while(a[i - 1] == item)
                            if(--i == 0) break;
                    }
                    return i;
                }
            }
        }
    }
}
