/*
 * Keeps a count of live items (_size) inside a larger PByte array (_cap slots), so appends,
 * inserts and removals can use spare room instead of reallocating each time. Growth goes through
 * EnsureAppend or Reserve: these ask newMinCap for a target capacity, then either copy into a new
 * array through setCapacity or newArraySum, or shift items in place. Most bulk operations pin
 * _items with fixed and pass raw pointers to the General, Sort and Comp helpers. The array
 * overloads of Append, Insert, Set and ReplaceRange run their own bounds checks and then hand off
 * to pointer overloads. Slots between _size and _cap are slack, and their contents are not reset
 * unless a clean option or a blank call asks for it.
 */
using System;
using System.Security;
using LorviTro.Mem;
using LorviTro.Arr;
using LorviTro.Uti;
using LorviTro.Lit;

namespace LorviTro.Col {
    public sealed unsafe class PBytes {
        /// <summary>
        /// DefaultCapacity is the multiple argument that round passes to Calc.MultMajor, and
        /// newMinCap uses it as the limit for a small addition.
        /// </summary>
        public const int DefaultCapacity = 4;
        /// <summary>
        /// round adds sumCap to every requested minimum, and it is also the capacity chosen for the
        /// first single append into an empty buffer.
        /// </summary>
        const int sumCap = 2;
        /// <summary>
        /// When this bit is set in _flags, newMinCap grows to just the needed count, passed through
        /// round, instead of adding tiered headroom.
        /// </summary>
        const uint appendExactFlag = 0x100;
        /// <summary>
        /// _size counts live items and must stay at or below _cap, which follows the length of
        /// _items and is 0 while _items is null.
        /// </summary>
        int _size, _cap;
        uint _flags;
        PByte[] _items;

        /// <summary>
        /// Leaves _items null with zero capacity; the first append allocates.
        /// </summary>
        public PBytes() { }
        /// <summary>
        /// A zero cap keeps _items null, so no empty array is allocated.
        /// </summary>
        public PBytes(int cap) {
            if (cap != 0) {
                this._items = new PByte[cap];
                _cap = cap;
            }
        }
        public PBytes(bool appendExact) {
            if (appendExact) _flags = appendExactFlag;
        }
        public PBytes(bool appendExact, int cap)
            : this(cap) {
            if (appendExact) _flags = appendExactFlag;
        }
        /// <summary>
        /// Validation runs before allocation, so count must lie in 0..cap; the first count slots
        /// then count as items holding default PByte values from the new array.
        /// </summary>
        public PBytes(int cap, int count) {
            if (count < 0 || count > cap) {
                throw new ArgumentOutOfRangeException("cap,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (cap != 0) {
                this._items = new PByte[cap];
                _size = count;
                _cap = cap;
            }
        }
        /// <summary>
        /// When countCap is true, every slot of the new array counts as an item holding the default
        /// PByte value.
        /// </summary>
        public PBytes(int cap, bool countCap) {
            if (cap != 0) {
                this._items = new PByte[cap];
                _cap = cap;
                if (countCap) {
                    _size = cap;
                }
            }
        }
        /// <summary>
        /// A null arr maps to length 0, which leaves the buffer empty instead of failing.
        /// </summary>
        public PBytes(PByte[] arr, bool asRef) : this(arr, asRef, arr == null ? 0 : arr.Length) { }
        /// <summary>
        /// With asRef, the caller's array is adopted without copying, so both references see each
        /// other's writes until a growth step replaces _items. Without asRef, the first iLength
        /// items are cloned into a new array sized by Calc.MultMajor from iLength plus sumCap and
        /// DefaultCapacity. A zero iLength returns early and, with asRef, keeps a non-null arr as
        /// empty capacity. A negative iLength, a null arr, or asRef with iLength above arr.Length
        /// all reach the final throw.
        /// </summary>
        public PBytes(PByte[] arr, bool asRef, int iLength) {
            if (iLength < 1) {
                if (iLength == 0) {
                    if (asRef && arr != null) {
                        _items = arr;
                        _cap = arr.Length;
                    }
                    return;
                }
            }
            else if (arr != null) {
                if (asRef) {
                    _cap = arr.Length;
                    if (iLength <= _cap) {
                        _items = arr;
                        _size = iLength;
                        return;
                    }
                }
                else {
                    _cap = Calc.MultMajor(iLength + PBytes.sumCap, PBytes.DefaultCapacity, false);
                    _size = iLength;
                    _items = ArrGeneral.Clone(arr, 0, iLength, 0, _cap);
                    return;
                }
            }
            throw new ArgumentOutOfRangeException("iLength", iLength, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }
        /// <summary>
        /// These convenience forms call the four-argument constructor with extraCap 2, leaving room
        /// beyond the copied items.
        /// </summary>
        public PBytes(PByte[] arr) : this(arr, 0, arr == null ? 0 : arr.Length,2) { }
        public PBytes(PByte[] arr, int count) : this(arr, 0, count,2) { }
        public PBytes(PByte[] arr, int arrIndex, int count):this(arr,arrIndex,count,2) { }
        /// <summary>
        /// The empty case is tested before arr is touched, so arr may be null when count and
        /// arrIndex are both 0; _items is then allocated only for a positive extraCap. Otherwise
        /// count items from arrIndex are copied into a new array of Calc.AddIfOdd(extraCap + count)
        /// slots. _items and _cap are assigned inside the fixed statement, so the copy targets the
        /// final buffer.
        /// </summary>
        public PBytes(PByte[] arr, int arrIndex, int count, int extraCap) {
            if (count == 0 && arrIndex == 0) {
                if (extraCap > 0) {
                    _cap = Calc.AddIfOdd(extraCap);
                    _items = new PByte[_cap];
                }
                return;
            }
            // count must be positive here and the slice must fit inside arr.
            if (count < 1 || arrIndex < 0 || arrIndex + count > arr.Length) {
                throw new ArgumentOutOfRangeException("arrIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            fixed (PByte* a = arr, b = this._items = new PByte[_cap = Calc.AddIfOdd(extraCap + count)]) {
                General.Copy(a + arrIndex, b, count);
            }
            _size = count;
        }

        /// <summary>
        /// Every capacity the class computes passes through here: minItems plus sumCap, with
        /// DefaultCapacity, go to Calc.MultMajor. For example, round(200) calls MultMajor(202, 4,
        /// true).
        /// </summary>
        int round(int minItems) {
            return Calc.MultMajor(minItems + sumCap, DefaultCapacity, true);
        }
        /// <summary>
        /// Picks the capacity target for adding sum items to the current _size. Bigger buffers get
        /// proportionally less headroom, with tier limits at 4096, 131072, 1048576 and 8388608
        /// items.
        /// </summary>
        int newMinCap(int sum) {
            // Exact mode skips the tiers: _size 10 and sum 3 give round(13).
            if (this.AppendExact) {
                return round(_size + sum);
            }
            // Single-item growth: _size 0 returns 2 without rounding, _size 100 gives round(200),
            // and _size 10000 gives round(15000).
            if (sum == 1) { // SumOne
                if (_size == 0) {
                    return sumCap;
                }
                if (_size <= (1 << 12)) { //Low
                    return round(_size << 1);
                }
                if (_size <= (1 << 17)) { // Mid
                    return round(_size + (_size >> 1));
                }
                if (_size <= (1 << 20)) { // bigAppend
                    return round(_size + (_size >> 2));
                }
                if (_size <= (1 << 23)) { // veryBig
                    return round(_size + (_size >> 3));
                }
                return round(_size + (_size >> 4));
            }

            // First bulk fill of an empty buffer: sum 3 gives round(7), sum 100 gives round(200),
            // and sum 1000 gives round(1500).
            if (_size == 0) {
                if (sum <= DefaultCapacity) {
                    return round(sum + DefaultCapacity);
                }
                if (sum <= (1 << 7)) {
                    return round(sum << 1);
                }
                if (sum <= (1 << 12)) {
                    return round(sum + (sum >> 1));
                }
                if (sum <= (1 << 17)) {
                    return round(sum + (sum >> 2));
                }
                if (sum <= (1 << 20)) {
                    return round(sum + (sum >> 3));
                }
                return round(sum + (sum >> 4));
            }
            // Handles additions of at most DefaultCapacity items, or smaller than the current
            // size. With _size 1000 and sum 10 the size doubles to round(2000); _size 3 and sum 4
            // give round(3 + 1 + 4).
            if (sum <= DefaultCapacity || _size > sum) {
                if (_size <= (1 << 12)) {//Low
                    if (_size > sum) {
                        return round(_size << 1);
                    }
                    return round(_size + (_size >> 1) + sum);
                }
                if (_size <=
                    (1 << 17)) { // Mid
                    return round(_size + (_size >> 2) + sum);
                }
                if (_size <= (1 << 20)) { // bigAppend
                    return round(_size + (_size >> 3) + sum);
                }
                if (_size <= (1 << 23)) { // veryBig
                    return round(_size + (_size >> 4) + sum);
                }
                return round(_size + (_size >> 5) + sum);
            }
            // Here the addition exceeds both DefaultCapacity and _size, so headroom comes mostly
            // from sum: _size 100 and sum 500 give round(100 + 12 + 500).
            if (_size <= (1 << 12)) {//Low
                return round(_size + (_size >> 3) + sum);
            }
            if (_size <= (1 << 17)) { // Mid
                return round(_size + (_size >> 4) + sum);
            }
            if (_size <= (1 << 20)) { // bigAppend
                return round(_size + (_size >> 5) + sum);
            }
            // Above 1048576 items, only the exact total goes to round.
            return round(_size + sum);
        }
        /// <summary>
        /// Allocates but copies nothing, and updates _cap as a side effect; the caller must move
        /// the data and install the result as _items.
        /// </summary>
        PByte[] newArrayMin(int minItems) {
            return new PByte[this._cap = round(minItems)];
        }
        /// <summary>
        /// Same contract as newArrayMin, but sized by newMinCap for adding sumItems to the current
        /// _size.
        /// </summary>
        PByte[] newArraySum(int sumItems) {
            return new PByte[this._cap = newMinCap(sumItems)];
        }
        /// <summary>
        /// Copies only the first _size items into the new array; slack contents past _size are not
        /// carried over.
        /// </summary>
        void setCapacity(int items) {
            PByte[] array = new PByte[items];
            if (_size > 0) {
                fixed (PByte* a = _items, b = array) {
                    General.Copy(a, b, _size);
                }
            }
            _items = array;
            _cap = items;
        }
        /// <summary>
        /// Kept as one bit of _flags, so toggling it leaves the other bits untouched.
        /// </summary>
        public bool AppendExact {
            get { return (_flags & appendExactFlag) != 0; }
            set { if (value) _flags |= appendExactFlag; else _flags &= ~appendExactFlag; }
        }
        /// <summary>
        /// The getter returns the live backing array, including slack past Length. The setter
        /// adopts value by reference and makes every slot an item.
        /// </summary>
        public PByte[] Array {
            get { return _items; }
            set {
                this._cap = value == null ? 0 : value.Length;
                _size = _cap;
                this._items = value;
            }
        }
        /// <summary>
        /// When the buffer is exactly full this returns _items itself, so the caller then shares
        /// storage with the buffer; otherwise it returns a new array trimmed to Length.
        /// </summary>
        public PByte[] ArrayCompact {
            get {
                if (_cap == 0) return new PByte[0];
                if (_size == _cap) return _items;
                return ArrGeneral.Clone(_items, 0, _size, 0, _size);
            }
        }
        /// <summary>
        /// The getter returns a new array holding exactly Length items.
        /// </summary>
        public PByte[] ArrayCopy {
            get {
                if (_size != 0) return ArrGeneral.Clone(_items, 0, _size, 0, _size);
                return new PByte[0];
            }
            set {
                // Length is set from value first. If capacity is short, an uncopied new array
                // replaces _items; that is harmless because value then overwrites every item.
                _size = value == null ? 0 : value.Length;
                if (_size != 0) {
                    if (_cap < _size) _items = newArrayMin(_size + PBytes.sumCap);
                    fixed (PByte* a = value, b = _items) General.Copy(a, b, _size);
                }
            }
        }
        /// <summary>
        /// Setting only grows, through round, so the capacity can end up above the requested value;
        /// smaller values are ignored rather than trimmed.
        /// </summary>
        public int Capacity {
            get { return _cap; }
            set {
                if (value > _cap) {
                    setCapacity(round(value));
                }
            }
        }
        /// <summary>
        /// Moving Length within capacity neither clears nor copies anything, so raising it exposes
        /// whatever the slack slots hold.
        /// </summary>
        public int Length {
            get { return _size; }
            set {
                if (value > _cap || value < 0) {
                    throw new ArgumentOutOfRangeException("value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
                }
                _size = value;
            }
        }
        /// <summary>
        /// The index is checked against Length rather than the array length, so slack slots cannot
        /// be reached here.
        /// </summary>
        public PByte this[int index] {
            get {
                if (index >= _size) {
                    throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
                }
                return _items[index];
            }
            set {
                if (index >= _size) {
                    throw new ArgumentOutOfRangeException("index", index, Errors.SUPERIOR_ARRAY);
                }
                _items[index] = value;
            }
        }
        /// <summary>
        /// Turns a pointer into this buffer into an item index: it subtracts the pinned base
        /// address and divides by sizeof(PByte). With allCapacity, indexes in the slack below _cap
        /// are accepted; without it, only indexes below Length are. The result only holds while
        /// _items has not been replaced by growth.
        /// </summary>
        public int PointerIndex(void* pointer, bool allCapacity) {
            if (_cap == 0) {
                throw new InvalidOperationException(Errors.ARRAY_EMPTY);
            }
            fixed (PByte* a = this._items) {
                long num = (((IntPtr)pointer).ToInt64() - ((IntPtr)a).ToInt64()) / ((long)sizeof(PByte));
                if (num < 0L) {
                    throw new InvalidOperationException(Errors.ARRAY_POINTER_ERROR);
                }
                if (num >= _size) {
                    if (num >= _cap || !allCapacity) {
                        throw new InvalidOperationException(Errors.ARRAY_POINTER_ERROR);
                    }
                }

                return (int)num;
            }
        }

        /// <summary>
        /// EnsureAppend grows only when _size equals _cap, so most appends are a single store.
        /// </summary>
        public void Append(PByte item) {
            EnsureAppend();
            _items[_size++] = item;
        }
        public void Append(PByte item,int count) {
            // A zero item goes to AppendBlank, which clears the new slots with General.Clean
            // instead of filling them.
            if (item==PByte.Zero) {
                AppendBlank(count);
                return;
            }

            // A count of 1 uses the single-item path, 0 does nothing and a negative count throws;
            // only counts of 2 or more take the bulk path.
            if (count < 2) {
                if (count == 1) {
                    Append(item);
                    return;
                }
                if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                return;
            }
            // EnsureAppend may replace _items, so the buffer is pinned only afterwards.
            EnsureAppend(count);
            fixed (PByte* pointer = this._items) {
                General.Fill(pointer + _size,count, item);
            }
            _size += count;
        }
        public void AppendBlank() {
            this.EnsureAppend();
            this._items[_size++] = PByte.Zero;
        }
        public void AppendBlank(int count) {
            if (count < 2) {
                if (count == 1) {
                    AppendBlank();
                    return;
                }
                if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                return;
            }
            EnsureAppend(count);
            fixed (PByte* pointer = this._items) {
                General.Clean(pointer + _size,count);
            }
            _size += count;
        }
        /// <summary>
        /// The array overloads check their ranges, skip empty input, pin the source and defer to
        /// the pointer overload.
        /// </summary>
        public void Append(PByte[] arr) {
            int count = arr.Length;
            if (count != 0) {
                fixed (PByte* pointer = arr) this.Append(pointer,count);
            }
        }
        public void Append(PByte[] arr, int count) {
            if (arr.Length < count) {
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (PByte* pointer = arr) this.Append(pointer, count);
            }
        }
        public void Append(PByte[] arr, int arrIndex, int count) {
            if (arrIndex < 0 || arr.Length < arrIndex + count) {
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (PByte* pointer = arr) this.Append(pointer + arrIndex, count);
            }
        }
        /// <summary>
        /// The source is read through a raw pointer with no length check, so arr must point at
        /// count readable items. Growth happens before _items is pinned, so the copy lands in the
        /// current buffer.
        /// </summary>
        public void Append(PByte* arr, int count) {
            if (count < 2) {
                if (count == 1) {
                    Append(*arr);
                    return;
                }
                if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                return;
            }
            EnsureAppend(count);
            fixed (PByte* pointer = this._items) {
                General.Copy(arr, pointer + _size, count);
            }
            _size += count;
        }
        
        /// <summary>
        /// Keeps the array, so a refill reuses its capacity; the old contents remain in the slack.
        /// </summary>
        public void Clear() { _size = 0; }
        /// <summary>
        /// Drops the array entirely; the next append allocates from scratch.
        /// </summary>
        public void ClearCompact() {
            _size = 0;
            _cap = 0;
            _items = null;
        }
        /// <summary>
        /// Reallocates to exactly Length slots, or releases the array when empty, leaving no slack.
        /// </summary>
        public void Compact() {
            if (_size != _cap) {
                if (_size != 0) {
                    PByte[] array = new PByte[_size];
                    fixed (PByte* a = _items, b = array) General.Copy(a, b, _size);
                    _items = array;
                }
                else {
                    _items=null;
                }
                _cap = _size;
            }
        }
        /// <summary>
        /// Nothing bounds the destination, so arr must have room for Length items.
        /// </summary>
        public void CopyTo(PByte* arr) {
            if (_size != 0) {
                fixed (PByte* pointer = this._items) {
                    General.Move(pointer, arr, _size);
                }
            }
        }
        /// <summary>
        /// Copies the tail from startIndex into arr starting at arr[0]; a startIndex equal to
        /// Length copies nothing.
        /// </summary>
        public void CopyTo(PByte* arr, int startIndex) {
            if (startIndex > _size || startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (_size != startIndex) {
                fixed (PByte* pointer = this._items) {
                    General.Move(pointer + startIndex, arr, _size - startIndex);
                }
            }
        }
        /// <summary>
        /// Copies count items starting at startIndex to arr[0], so arr must have room for count
        /// items.
        /// </summary>
        public void CopyTo(PByte* arr, int startIndex, int count) {
            if ((startIndex + count) > _size || startIndex<0 || count<0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (_size != startIndex) {
                fixed (PByte* pointer = this._items) {
                    General.Move(pointer + startIndex, arr, count);
                }
            }
        }
        public void CopyTo(PByte[] arr) {
            if (_size != 0) {
                if (arr.Length < _size) {
                    throw new ArgumentOutOfRangeException("arr", arr.Length, Errors.ARRAY_SMALL_DEST);
                }
                fixed (PByte* a = this._items, b = arr) {
                    General.Copy(a, b, _size);
                }
            }
        }
        /// <summary>
        /// The tail length is computed before the checks and must fit in arr. It is written from
        /// arr[0], not from arr[startIndex].
        /// </summary>
        public void CopyTo(PByte[] arr, int startIndex) {
            int a = _size - startIndex;
            if (startIndex>_size || startIndex<0 || a > arr.Length) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (a != 0) {
                fixed (PByte* a2 = _items,b= arr) {
                    General. Copy(a2 + startIndex, b,a);
                }
            }
        }
        /// <summary>
        /// The destination is filled from index 0, so only count has to fit in arr.
        /// </summary>
        public void CopyTo(PByte[] arr, int startIndex, int count) {
            if (startIndex > _size || startIndex < 0 || count < 0 || count > arr.Length || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (PByte* a = _items, b = arr) {
                    General.Copy(a + startIndex, b, count);
                }
            }
        }
        /// <summary>
        /// Grows only when completely full, using the single-item tier of newMinCap.
        /// </summary>
        public void EnsureAppend() {
            if (_size == _cap) {
                setCapacity(newMinCap(1));
            }
        }
        /// <summary>
        /// Grows when the new items would pass _cap. For example, _size 1000, _cap 1004 and items
        /// 10 grow to round(2000) unless AppendExact is set.
        /// </summary>
        public void EnsureAppend(int items) {
            if ((items+_size) > _cap) {
                setCapacity(newMinCap(items));
            }
        }
        /// <summary>
        /// Same as the ArrayCopy getter: a new array of all items.
        /// </summary>
        public PByte[] GetCopy() { return this.ArrayCopy; }
        /// <summary>
        /// Copies the first count items into a new array of exactly count slots.
        /// </summary>
        public PByte[] GetCopy(int count) {
            if (_size < count || count<0) {
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            PByte[] array = new PByte[count];
            if (count != 0) {
                fixed (PByte* a = _items, b = array) {
                    General.Copy(a, b, count);
                }
            }
            return array;
        }
        /// <summary>
        /// The check _size - startIndex &lt; count makes the range end within Length.
        /// </summary>
        public PByte[] GetCopy(int startIndex,int count) {
            if (_size - startIndex < count || count<0 || startIndex<0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            PByte[] array = new PByte[count];
            if (count != 0) {
                fixed (PByte* a = _items, b = array) {
                    General.Copy(a+startIndex, b, count);
                }
            }
            return array;
        }
        /// <summary>
        /// A single item goes to RemoveAt, zero is a no-op, and a negative count throws before
        /// startIndex is checked.
        /// </summary>
        public void RemoveRange(int startIndex, int count) {
            if (count < 2) {
                if (count == 1) {
                    RemoveAt(startIndex);
                    return;
                }
                if (count < 0) throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

                return;// If zero,nothing to do
            }
            int a;
            if (startIndex < 0 || (a=(startIndex+count)) > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count",  Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // A range that reaches the end needs no shifting; shrinking Length is enough.
            if (a == _size) {
                _size = startIndex;
                return;
            }
            // General.Cut receives the live item count and the range; Length is reduced here
            // afterwards.
            fixed (PByte* pointer = this._items) {
                General.Cut(pointer,_size,startIndex,count,false);
            }
            _size -= count;
        }
        /// <summary>
        /// Reserve opens one slot at index, which may still hold an old item, and this store fills
        /// it.
        /// </summary>
        public void Insert(int index, PByte item) {
            Reserve(index);
            this._items[index] = item;
        }
        /// <summary>
        /// Reserve raises Length first, so the following Set passes its bounds check over the new
        /// range.
        /// </summary>
        public void Insert(int startIndex, PByte item, int count) {
            Reserve(startIndex, count);
            Set(startIndex,item,count);
        }
        /// <summary>
        /// The slot is cleared explicitly because an in-place shift leaves the previous value
        /// there.
        /// </summary>
        public void InsertBlank(int index) {
            Reserve(index);
            _items[index]=PByte.Zero;
        }
        public void InsertBlank(int startIndex, int count) {
            Reserve(startIndex, count);
            SetBlank(startIndex,count);
        }
        public void Insert(int startIndex, PByte[] arr) {
            int count = arr.Length;
            if (count != 0) {
                fixed (PByte* pointer = arr) {
                    Insert(startIndex, pointer, count);
                }
            }
        }
        public void Insert(int startIndex, PByte[] arr, int count) {
            if (arr.Length<count) {
                throw new ArgumentOutOfRangeException("count", count,  Errors.SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (PByte* pointer = arr) {
                    Insert(startIndex, pointer, count);
                }
            }
        }
        public void Insert(int startIndex, PByte[] arr, int arrIndex, int count) {
            if (arrIndex<0 || arr.Length < arrIndex+count) {
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (PByte* pointer = arr) {
                    Insert(startIndex,pointer+arrIndex, count);
                }
            }
        }
        /// <summary>
        /// Reserve opens count slots at startIndex, then the source items are written into them.
        /// arr is read only after Reserve has shifted or replaced _items.
        /// </summary>
        public void Insert(int startIndex,PByte* arr, int count) {
            this.Reserve(startIndex, count);
            Set(startIndex,arr,count);
        }
        /// <summary>
        /// Length is decremented first, then the _size - index items after index shift down by one.
        /// For example, Length 5 and index 1 leave Length 4, with items 2..4 moved to 1..3.
        /// </summary>
        public void RemoveAt(int index) {
            if (index >= _size || index < 0) {
                throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (--_size != index) {
                fixed (PByte* pointer = _items) {
                    General.Copy(pointer+(index+1), pointer+index, _size - index);
                }
            }
        }
        /// <summary>
        /// Truncates to startIndex items; the dropped items stay in the slack.
        /// </summary>
        public void RemoveRange(int startIndex) {
            if (startIndex < 0 || startIndex > _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            _size = startIndex;
        }
        /// <summary>
        /// Everything from startIndex to the end is replaced by r, so the new Length is startIndex
        /// + r.Length; an empty r only truncates.
        /// </summary>
        public void ReplaceRange(int startIndex, PByte[] r) {
            int lr = r.Length;
            if (lr == 0) {
                this.RemoveRange(startIndex);
                return;
            }
            fixed (PByte* pointer = r) {
                ReplaceRange(startIndex, pointer,lr);
            }
        }
        /// <summary>
        /// An empty r turns the call into removing count items at startIndex.
        /// </summary>
        public void ReplaceRange(int startIndex, int count, PByte[] r) {
            int lr = r.Length;
            if (lr == 0) {
                this.RemoveRange(startIndex, count);
                return;
            }
            fixed (PByte* pointer = r) {
                ReplaceRange(startIndex, count, pointer, lr);
            }
        }
        /// <summary>
        /// Truncating and then appending replaces the whole tail, growing capacity as Append needs.
        /// </summary>
        public void ReplaceRange(int startIndex, PByte* pr,int lr) {
            if (startIndex<0 || startIndex>_size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            _size = startIndex;
            Append(pr,lr);
        }
        /// <summary>
        /// Replaces count items at startIndex with lr items, so Length changes by lr - count.
        /// </summary>
        public void ReplaceRange(int startIndex, int count, PByte* pr, int lr) {
            // When the new run is not longer, the first lr slots are overwritten and the surplus
            // count - lr is removed. For example, count 5 and lr 2 write 2 items and remove 3.
            if (count >= lr) {
                Set(startIndex,pr,lr);
                if (count > lr) RemoveRange(startIndex + lr, count - lr);
                return;
            }
            // A zero count is a plain insert; a negative count throws.
            if (count < 1) {
                if (count == 0) {
                    Insert(startIndex, pr, lr);
                    return;
                }
                throw new ArgumentOutOfRangeException("count", count,  Errors.NEGATIVE);
            }
            // Widens the window by opening lr - count slots just after its old end, then writes
            // all lr items over it. For example, count 2 and lr 5 reserve 3 slots at startIndex +
            // 2.
            Reserve(startIndex + count, lr - count);
            Set(startIndex, pr, lr);
            return;
        }
        /// <summary>
        /// Reversing, sorting and shuffling pin _items and touch only the item range; ranges
        /// shorter than two are skipped.
        /// </summary>
        public void Reverse() {
            if (_size > 1) {
                fixed (PByte* a = _items) {
                    Sort.Reverse(a, _size);
                }
            }
        }
        public void Reverse(int startIndex, int count) {
            if (startIndex<0 || count<0 || startIndex+count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count > 1) {
                fixed (PByte* a = _items) {
                    Sort.Reverse(a+startIndex, count);
                }
            }
        }
        /// <summary>
        /// Opens one slot at index and raises Length by one, but does not set the slot's content,
        /// so callers must write it.
        /// </summary>
        public void Reserve(int index) {
            if (index<0 || index > _size) {
                throw new ArgumentOutOfRangeException("index", index, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // At the end of the buffer, this is just an append-style grow.
            if (index == _size) {
                EnsureAppend();
                ++_size;
                return;
            }
        
            fixed (PByte* a = _items) {
                // With spare room, the tail shifts right by one within the same array, leaving the
                // old value at index.
                if (_size < _cap) {
                    General.Move(a+index, a+(index+1), _size - index);
                }
                else {
                    // When full, newArraySum updates _cap. The prefix and the tail are copied
                    // around a one-slot gap, so the data moves once instead of being copied and
                    // then shifted.
                    PByte[] destArr = newArraySum(1);
                    fixed (PByte* b = destArr) {
                        if (index!=0) General.Copy(a, b, index);
                        General.Copy(a+index, b+(index+1), _size - index);
                    }
                    _items = destArr;
                }
                _size++;
            }
        }
        /// <summary>
        /// A zero count does nothing and a count of one delegates; both cases return before the
        /// negative checks run.
        /// </summary>
        public void Reserve(int startIndex, int count) {
            if (count == 0) {
                return;
            }
            if (count == 1) {
                Reserve(startIndex);
                return;
            }
            if (startIndex < 0 || count < 0) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE);
            }
            // Reserving at the end is tested before the range check, so a startIndex equal to
            // Length is accepted.
            if (startIndex == _size) {
                this.EnsureAppend(count);
                _size += count;
                return;
            }
            if (startIndex > _size) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex,  Errors.SUPERIOR_ARRAY);
            }
            // sptr is the new Length. Past capacity, the items are split around a count-slot gap
            // in a new array; otherwise the tail shifts right by count in place. Either way, the
            // caller must write the gap.
            int sptr = _size + count;
            if (sptr > _cap) {
                PByte[] array = newArraySum(count);
                fixed (PByte* pointer = _items, pointerArr = array) {
                    if (startIndex != 0) General.Copy(pointer, pointerArr, startIndex);
                    General.Copy(pointer + startIndex, pointerArr + (startIndex + count), _size - startIndex);
                }
                this._items = array;
            }
            else {
                fixed (PByte* pointer = _items) {
                    General.Move(pointer + startIndex,pointer+(startIndex + count), _size - startIndex);
                }
            }
            _size = sptr;
        }
        /// <summary>
        /// The Set overloads only overwrite existing items and never change Length, so writing past
        /// the end needs Append, Insert or Reserve first.
        /// </summary>
        public void Set(int index, PByte item) { this[index] = item; }
        /// <summary>
        /// A count of 1 goes through the indexer and its check; other counts are checked as a range
        /// and written by General.Fill.
        /// </summary>
        public void Set(int startIndex, PByte item,int count) {
            if (count == 1) {
                this[startIndex] = item;
                return;
            }
            if (startIndex < 0 || count < 0 || startIndex+count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (PByte* pointer = _items) {
                    General.Fill(pointer+startIndex, count, item);
                }
            }
        }
        /// <summary>
        /// The blank forms write PByte.Zero, and the bulk form does it through General.Clean.
        /// </summary>
        public void SetBlank(int index) { this[index] = PByte.Zero; }
        public void SetBlank(int startIndex, int count) {
            if (count == 1) {
                this[startIndex] = PByte.Zero;
                return;
            }
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (PByte* pointer = _items) {
                    General.Clean(pointer + startIndex, count);
                }
            }
        }
        /// <summary>
        /// Within capacity only Length moves, and clean zeroes the newly exposed slots. Beyond
        /// capacity a new array is made, either exact-sized or sized by newMinCap for count -
        /// Length extra items, and the existing items are copied into it. For example, Length 10
        /// and SetLength(20, false, ...) call newMinCap(10), which returns round(10 + 1 + 10).
        /// </summary>
        public void SetLength(int count, bool exact, bool clean) {
            if (count <= _cap) {
                if (count>_size) {
                    if (clean) {
                        fixed (PByte* pointer = _items) {
                            General.Clean(pointer+_size, count-_size);
                        }
                    }
                }
                else if (count <0) {
                    throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
                }
                _size = count;
                return;
            }
            PByte[] array;
            if (exact) {
                array = new PByte[count];
                _cap = count;
            }
            else {
                array = newArraySum(count-_size);
            }
            if (_size != 0) {
                fixed (PByte* pointer = _items, pointerArr = array) {
                    General.Copy(pointer, pointerArr, _size);
                }
            }
            _items = array;
            _size = count;
        }
        /// <summary>
        /// Exposes all the slack as items; without clean, they keep whatever values they held.
        /// </summary>
        public void SetLengthToCapacity(bool clean) {
            if (_size != _cap) {
                if (clean) {
                    fixed (PByte* pointer = _items) {
                        General.Clean(pointer + _size, _cap - _size);
                    }
                }
                _size = _cap;
            }
        }
        /// <summary>
        /// The array overloads validate the source range and defer to the pointer form, which
        /// checks the destination range against Length.
        /// </summary>
        public void Set(int startIndex, PByte[] arr) {
            int lr = arr.Length;
            if (lr != 0) {
                fixed (PByte* pr = arr) {
                    Set(startIndex, pr, lr);
                }
            }
        }
        public void Set(int startIndex, PByte[] arr, int count) {
            if (arr.Length < count) {
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (PByte* pr = arr) {
                    Set(startIndex, pr, count);
                }
            }
        }
        public void Set(int startIndex, PByte[] arr, int arrIndex, int count) {
            if (arrIndex < 0 || arr.Length < arrIndex + count) {
                throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (PByte* pr = arr) {
                    Set(startIndex, pr+arrIndex, count);
                }
            }
        }
        /// <summary>
        /// A single item uses the indexer. Otherwise startIndex + count must lie within Length, and
        /// pr must point at count readable items.
        /// </summary>
        public void Set(int startIndex, PByte* pr, int count) {
            if (count == 1) {
                this[startIndex]=*pr;
                return;
            }
            if (startIndex < 0 || count < 0 || startIndex+count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count != 0) {
                fixed (PByte* pointer = _items) {
                    General.Copy(pr,pointer+startIndex,count);
                }
            }
        }
        public void SortAscending() {
            if (_size > 1) {
                fixed (PByte* a = _items) {
                    Sort.Ascending(a, _size);
                }
            }
        }
        /// <summary>
        /// The ranged sort and shuffle forms check startIndex + count against Length before
        /// pinning.
        /// </summary>
        public void SortAscending(int startIndex, int count) {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count > 1) {
                fixed (PByte* a = _items) {
                    Sort.Ascending(a + startIndex, count);
                }
            }
        }
        public void SortDescending() {
            if (_size > 1) {
                fixed (PByte* a = _items) {
                    Sort.Descending(a, _size);
                }
            }
        }
        public void SortDescending(int startIndex, int count) {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count > 1) {
                fixed (PByte* a = _items) {
                    Sort.Descending(a + startIndex, count);
                }
            }
        }
        public void SortRandom() {
            if (_size > 1) {
                fixed (PByte* a = _items) {
                    Sort.Randomize(a, _size);
                }
            }
        }
        public void SortRandom(int startIndex, int count) {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) {
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            if (count > 1) {
                fixed (PByte* a = _items) {
                    Sort.Randomize(a + startIndex, count);
                }
            }
        }
        /// <summary>
        /// Returns -1 for an empty buffer without calling Comp.BinarySearch. With first set and a
        /// positive result, it walks left past equal neighbours to the lowest matching index. This
        /// finds the first match only when equal items sit next to each other, as after an
        /// ascending sort. Results of 0 or below are returned unchanged.
        /// </summary>
        public int BinarySearch(PByte item, bool first) {
            if (_size == 0) {
                return -1;
            }
            fixed (PByte* pointer = _items) {
                int result = Comp.BinarySearch(pointer, _size, item);
                if (first && result > 0) {
                    while (result > 0 && pointer[result - 1] == item) {
                        result--;
                    }
                }
                return result;
            }
        }
    }
}
