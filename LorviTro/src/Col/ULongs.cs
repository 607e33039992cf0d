/*
 * Keeps 64-bit unsigned values in the backing array _items, where the first _size slots are live
 * and _cap tracks the array length, so truncating edits only move _size and leave stale values in
 * the spare slots. Growth goes through EnsureAppend, Reserve and SetLength, which size new arrays
 * with newMinCap and round: a stepped growth schedule, or exact fit when the AppendExact flag is
 * set. Bulk paths then pin the arrays and hand raw pointers to the Mem.General, Mem.Sort and
 * Mem.Comp helpers. Array and byte-buffer overloads usually check their range and then forward to
 * a pointer overload. The search, remove and replace families turn results relative to a window
 * back into absolute indexes. Stream and byte input reuse the same append, reserve and remove
 * steps, reading 8-byte items straight into spare capacity.
 */
using LorviTro.Arr;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Uti;
using System;
using System.IO;
namespace LorviTro.Col
{///<summary>sealed 64-bit unsigned array</summary>
public sealed partial class ULongs
{ public const int DefaultCapacity=4;
/// <summary>
/// sumCap is 2. Besides padding capacity, it serves as the literal offset 2 in SetItems,
/// InsertItems and AppendItems, and as the two-item threshold in Equals and EndsWith.
/// </summary>
private const int sumCap=1<<1;
/// <summary>
/// Bit in _flags that newMinCap reads to choose exact-fit growth over the stepped schedule.
/// </summary>
private const uint enAppendExact=0x00000100;
/// <summary>
/// _size counts live items and must stay within _cap; _cap is 0 whenever no array has been
/// allocated here.
/// </summary>
private int _size,_cap;
private uint _flags;
/// <summary>
/// May be null while _cap is 0; slots from _size up to _cap-1 can still hold old values after Clear
/// or removals.
/// </summary>
private ulong[] _items;
public ULongs(){}
/// <summary>
/// A cap of zero leaves _items null, so allocation waits until the first growth.
/// </summary>
public ULongs(int cap){if(cap!=0){_items=new ulong[cap];_cap=cap;}}
public ULongs(bool appendExact) {if(appendExact){_flags|=enAppendExact;}}
public ULongs(bool appendExact,int cap):this(cap) {if(appendExact){_flags|=enAppendExact;}}
/// <summary>
/// count must lie in 0..cap, so with cap 0 only count 0 passes and no array is allocated; the first
/// count slots are zeros from the fresh allocation.
/// </summary>
public ULongs(int cap,int count){if(count>cap || count<0){throw new ArgumentOutOfRangeException("cap,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(cap!=0){_items=new ulong[cap];_size=count;_cap=cap;}}
/// <summary>
/// countCap makes every allocated slot live, and all of them start as zero.
/// </summary>
public ULongs(int cap,bool countCap){if(cap!=0){_items=new ulong[cap];_cap=cap;if(countCap){_size=cap;}}}
/// <summary>
/// Forwards the whole array length as iLength; a null arr gives length 0.
/// </summary>
public ULongs(ulong[] arr,bool asRef):this(arr,asRef,arr==null? 0 : arr.Length){}
/// <summary>
/// With asRef the caller's array itself becomes the backing store, so later writes show through
/// both, and iLength must not exceed its length. Without asRef, iLength items are cloned into a new
/// array whose size Calc.MultMajor derives from iLength plus two.
/// </summary>
public ULongs(ulong[] arr,bool asRef,int iLength){if(iLength>0){ if(arr!=null){
if(asRef){_cap=arr.Length;if(iLength<=_cap){_items=arr;_size=iLength;return;}
}else{_cap=Calc.MultMajor(iLength+sumCap,4,false);_size=iLength;_items=ArrGeneral.Clone(arr,0,iLength,0,_cap);return;}}
// Reached when arr is null with a positive iLength, or when asRef is set and iLength exceeds
// arr.Length.
throw new ArgumentOutOfRangeException("iLength",iLength,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}else if(iLength<0){
throw new ArgumentOutOfRangeException("iLength",iLength,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
// With iLength zero, only asRef plus a non-null array keeps that array, as an empty list whose
// capacity is its length; otherwise the list starts empty with no array.
if(asRef && arr!=null){_items=arr;_cap=arr.Length;}}
/// <summary>
/// Copies all of arr and leaves sumCap (2) spare slots; a null arr takes the count-zero path.
/// </summary>
public ULongs(ulong[] arr):this(arr,0,arr==null? 0 : arr.Length,sumCap){}
public ULongs(ulong[] arr,int count):this(arr,0,count,sumCap){} public ULongs(ulong[] arr,int arrIndex,int count):this(arr,arrIndex,count,sumCap){}
/// <summary>
/// Copies count items from arr[arrIndex] into a new array of Calc.AddIfOdd(extraCap+count) slots.
/// With count 0, arrIndex must be 0, and extraCap only decides whether an empty array is allocated.
/// Every other combination throws: a negative count, a nonzero arrIndex with count 0, or a window
/// running past arr.
/// </summary>
public unsafe ULongs(ulong[] arr,int arrIndex,int count,int extraCap)
{if(count>0){if(arrIndex>-1 && arrIndex+count<=arr.Length)
{_items=new ulong[_cap=Calc.AddIfOdd(extraCap+count)];
fixed(ulong* pc=arr,p=_items)
{Mem.General.Copy(pc+arrIndex,p,count);}
_size=count;return;}
}else if(arrIndex==0 && count==0){if(extraCap>0){_cap=Calc.AddIfOdd(extraCap);_items=new ulong[_cap];}return;}
throw new ArgumentOutOfRangeException("arrIndex,count,extraCap",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
/// <summary>
/// Passes minItems plus sumCap, with 4, to Calc.MultMajor, so minItems 200 gives
/// MultMajor(202,4,true). Capacity, ArrayCopy and most newMinCap branches go through it; the first
/// single-item growth of an empty list returns sumCap directly.
/// </summary>
private int round(int minItems){return Calc.MultMajor(minItems+sumCap,8>>1,true);}
/// <summary>
/// Chooses the capacity for adding sum items. With AppendExact it asks only for _size+sum before
/// rounding. Otherwise the growth margin shrinks as the list grows, and in every branch the value
/// handed to round is at least _size+sum.
/// </summary>
private int newMinCap(int sum)
{if(AppendExact){return round(_size+sum);}if(sum==1)
{if(_size==0){return sumCap;}if(_size<=4096){return round(_size<<1);}
// Larger lists grow by a half, a quarter, an eighth, then a sixteenth, which limits spare memory
// on huge lists; _size 200000 gives round(250000).
if(_size<=0x20000){return round(_size+(_size>>1));}if(_size<=0x100000){return round(_size+(_size>>2));}
if(_size<=0x800000){return round(_size+(_size>>3));}return round(_size+(_size>>4));}
// Bulk add to an empty list: small batches get 4 spare slots (sum 3 gives round(7)), batches up to
// 128 double, and larger ones get smaller margins.
if(_size==0){if(sum<=4){return round(sum+4);}if(sum<=128){return round(sum<<1);}
if(sum<=4096){return round(sum+(sum>>1));}if(sum<=0x20000){return round(sum+(sum>>2));}
if(sum<=0x100000){return round(sum+(sum>>3));}return round(sum+(sum>>4));}
// A batch of more than 4 items that is at least as big as the list adds a small fraction of the
// current size on top of the batch: _size 10 and sum 20 give round(10+1+20), that is round(31).
// Above about one million items no margin is added beyond the batch.
if(sum>4 && _size<=sum){if(_size<=4096){return round(_size+(_size>>3)+sum);}
if(_size<=0x20000){return round(_size+(_size>>4)+sum);}if(_size<=0x100000){return round(_size+(_size>>5)+sum);}
// Here either sum is at most 4 or the list is bigger than the batch. Up to 4096 items, a list
// bigger than the batch doubles; otherwise _size 3 and sum 4 give round(3+1+4), that is round(8).
return round(_size+sum);}if(_size<=4096){if(_size>sum){return round(_size<<1);}
return round(_size+(_size>>1)+sum);}if(_size<=0x20000){return round(_size+(_size>>2)+sum);}
// Larger lists add a shrinking fraction of their size plus the batch: _size 200000 and sum 10 give
// round(200000+25000+10).
if(_size<=0x100000){return round(_size+(_size>>3)+sum);}if(_size<=0x800000){return round(_size+(_size>>4)+sum);}
return round(_size+(_size>>5)+sum);}
/// <summary>
/// Both helpers store the new capacity in _cap before the caller has copied anything or swapped
/// _items, so the caller must install the returned array right away.
/// </summary>
private ulong[] newArrayMin(int minItems){return new ulong[_cap=round(minItems)];}
private ulong[] newArraySum(int sumItems){return new ulong[_cap=newMinCap(sumItems)];}
/// <summary>
/// Reallocates to exactly items slots and copies the live items across; items must be at least
/// _size or the copy overruns the new array.
/// </summary>
private unsafe void setCapacity(int items)
{ulong[] p=new ulong[items];if(_size!=0){fixed(ulong* pc=_items,pn=p){Mem.General.Copy(pc,pn,_size);}}
_items=p;_cap=items;}
/// <summary>
/// Toggles the exact-fit bit that newMinCap reads; it affects only future growth, not the current
/// capacity.
/// </summary>
public bool AppendExact
{get{return (_flags&enAppendExact)!=0;}
set{if(value){_flags|=enAppendExact;}else{_flags&=~enAppendExact;}}}
/// <summary>
/// The getter returns the backing array itself, spare slots included, or null. The setter adopts
/// the given array by reference and makes all of its slots live.
/// </summary>
public ulong[] Array{get{return _items;}
set{_items=value;_cap=value==null ? 0 : value.Length;_size=_cap;}}
/// <summary>
/// Returns the backing array itself when it is exactly full, so writes to the result change the
/// list. Otherwise it returns a copy of the live items, and a list with zero capacity returns the
/// shared empty array.
/// </summary>
public ulong[] ArrayCompact
{get{if(_cap==0){return ArrGeneral.ArrayEmptyULong;}if(_size==_cap){return _items;}
return ArrGeneral.Clone(_items,0,_size,0,_size);}}
/// <summary>
/// The getter always copies the live items. The setter replaces the content with value's items, and
/// a null value empties the list. When the array is too small, newArrayMin(length+2) allocates a
/// fresh one without copying the old items, since all of them are overwritten.
/// </summary>
public unsafe ulong[] ArrayCopy
{get{if(_size!=0){return ArrGeneral.Clone(_items,0,_size,0,_size);}return ArrGeneral.ArrayEmptyULong;}
set{_size=value==null ? 0 : value.Length;if(_size!=0){if(_cap<_size){_items=newArrayMin(_size+sumCap);}
fixed(ulong* pc=value,p=_items){Mem.General.Copy(pc,p,_size);}}}}
/// <summary>
/// Only grows: a value at or below the current capacity is ignored, so shrinking needs Compact.
/// </summary>
public unsafe int Capacity
{get{return _cap;}
set{if(value>_cap){setCapacity(round(value));}}}
/// <summary>
/// The setter moves the live boundary within capacity without clearing anything. Lengthening
/// exposes whatever the spare slots hold: zeros in a fresh array, or old values after Clear or
/// removals.
/// </summary>
public int Length
{get{return _size;}
set{if(value>_cap || value<0){throw new ArgumentOutOfRangeException("value",value,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
_size=value;}}
/// <summary>
/// Only the upper bound is checked against _size, so spare capacity slots can't be reached through
/// the indexer.
/// </summary>
public ulong this[int index]{get{if(_size<=index){throw new ArgumentOutOfRangeException("index",index, Errors.SUPERIOR_ARRAY);} return _items[index];}
set{if(index<_size){_items[index]=value;}else{throw new ArgumentOutOfRangeException("index",index, Errors.SUPERIOR_ARRAY);}}}
/// <summary>
/// Turns a pointer into this list's backing array back into an index by dividing the byte offset by
/// 8, so 16 bytes past the start gives 2. An index past _size is accepted only with allCapacity and
/// only below _cap. The pointer must come from the current array, because growth replaces _items.
/// </summary>
public unsafe int PointerIndex(void* pointer,bool allCapacity)
{if(_cap==0){throw new System.InvalidOperationException(Errors.ARRAY_EMPTY);}
fixed(ulong* pc=_items)
{long index=((byte*)pointer-(byte*)pc)/8;if(index<0){throw new System.InvalidOperationException(Errors.ARRAY_POINTER_ERROR);}
if(index>=_size){if(index>=_cap || !allCapacity){throw new System.InvalidOperationException(Errors.ARRAY_POINTER_ERROR);}}
return (int)index;}}
/// <summary>
/// EnsureAppend guarantees a free slot, so the post-increment store stays inside the array.
/// </summary>
public void Append(ulong item){EnsureAppend();_items[_size++]=item;}
/// <summary>
/// A count of 0 does nothing. A zero value goes to AppendBlank, so the zeroing uses Clean instead
/// of Fill.
/// </summary>
public unsafe void Append(ulong item,int count)
{if(count>1){if(item!=0){
EnsureAppend(count);fixed(ulong* p=_items)
{Mem.General.Fill(p+_size,count,item);}_size+=count;}else{AppendBlank(count);}}
else if(count==1){Append(item);}else if(count<0){throw new System.ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}}
/// <summary>
/// The slot is written explicitly because spare capacity can keep old values after Clear or
/// removals.
/// </summary>
public void AppendBlank(){EnsureAppend();_items[_size++]=0;}
/// <summary>
/// For the same reason, reused slots are zeroed with Mem.General.Clean before _size moves over
/// them.
/// </summary>
public unsafe void AppendBlank(int count)
{if(count>1){EnsureAppend(count);
fixed(ulong* p=_items){Mem.General.Clean(p+_size,count);}_size+=count;}
else if(count==1){AppendBlank();}else if(count<0){throw new System.ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}}
/// <summary>
/// The array overloads pin the source and forward to the pointer overload, which does the growth
/// and the copy.
/// </summary>
public unsafe void Append(ulong[] arr){int n=arr.Length;if(n!=0){fixed(ulong* p=arr){Append(p,n);}}}
/// <summary>
/// A negative count passes this check and is rejected by the pointer overload.
/// </summary>
public unsafe void Append(ulong[] arr,int count){ if(arr.Length<count){
throw new ArgumentOutOfRangeException("count",count,Errors.SUPERIOR_ARRAY);}
if(count!=0){fixed(ulong* p=arr){Append(p,count);}}}
public unsafe void Append(ulong[] arr,int arrIndex,int count){
// Checks that the window arr[arrIndex..arrIndex+count) fits; a negative count still reaches the
// pointer overload, which throws.
if(arrIndex<0 || arr.Length<arrIndex+count){
throw new ArgumentOutOfRangeException("arrIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count!=0){fixed(ulong* p=arr){Append(p+arrIndex,count);}}}
/// <summary>
/// Grows before copying, so the copy lands inside capacity; a count of 1 takes the single-item
/// path. The caller must keep count readable items at arr.
/// </summary>
public unsafe void Append(ulong* arr,int count){if(count>1){EnsureAppend(count);
fixed(ulong* p=_items){Mem.General.Copy(arr,p+_size,count);}
_size+=count;
}else if(count==1){Append(*arr);} else if(count<0){throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}}
/// <summary>
/// Keeps the array and its old values; only _size is reset.
/// </summary>
public void Clear(){_size=0;}
/// <summary>
/// Drops the array as well, so the next growth allocates from scratch.
/// </summary>
public void ClearCompact(){_size=_cap=0;_items=null;}
/// <summary>
/// Shrinks capacity to exactly _size, copying into a new array; an empty list ends with a null
/// array and zero capacity.
/// </summary>
public unsafe void Compact()
{if(_size<_cap){if(_size!=0){
ulong[] p=new ulong[_size];fixed(ulong* pc=_items,pn=p)
{Mem.General.Copy(pc,pn,_size);}
_items=p;}else{_items=null;}
_cap=_size;}}
/// <summary>
/// The pointer overloads don't check the destination; it must have room for every item written.
/// </summary>
public unsafe void CopyTo(ulong* arr){if(_size!=0)
{fixed(ulong* pc=_items){Mem.General.Move(pc,arr,_size);}}}
/// <summary>
/// startIndex may equal _size, in which case nothing is copied.
/// </summary>
public unsafe void CopyTo(ulong* arr,int startIndex){if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(_size!=startIndex)
{fixed(ulong* pc=_items)
{Mem.General.Move(pc+startIndex,arr,_size-startIndex);}}}
/// <summary>
/// When startIndex equals _size the check forces count to be 0, so skipping the copy there loses
/// nothing.
/// </summary>
public unsafe void CopyTo(ulong* arr,int startIndex,int count){
if(startIndex+count>_size || startIndex<0 || count<0)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(_size!=startIndex){fixed(ulong* pc=_items){Mem.General.Move(pc+startIndex,arr,count);}}}
/// <summary>
/// The destination length is checked only when there is something to copy.
/// </summary>
public unsafe void CopyTo(ulong[] arr){ if(_size!=0)
{if(arr.Length<_size){throw new ArgumentOutOfRangeException("arr",arr.Length,Errors.ARRAY_SMALL_DEST);}
fixed(ulong* pc=_items,p=arr){Mem.General.Copy(pc,p,_size);}}}
/// <summary>
/// Copies the tail from startIndex into arr starting at its first slot. count is computed first,
/// and the check rejects a tail longer than arr; with _size 10 and startIndex 7, three items go
/// into arr[0..2].
/// </summary>
public unsafe void CopyTo(ulong[] arr,int startIndex){int count=(_size-startIndex);
if(startIndex>_size || startIndex<0 || count>arr.Length)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count!=0){fixed(ulong* pc=_items,p=arr){
Mem.General.Copy(pc+startIndex,p,count);}}}
/// <summary>
/// Copies count items from startIndex into the start of arr; the window must end within _size and
/// count must fit in arr.
/// </summary>
public unsafe void CopyTo(ulong[] arr,int startIndex,int count){
if(startIndex+count>_size || startIndex<0 || count<0 || count>arr.Length)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count!=0){
fixed(ulong* pc=_items,p=arr){Mem.General.Copy(pc+startIndex,p,count);}}}
/// <summary>
/// Grows only when the array is full, to the size newMinCap(1) picks.
/// </summary>
public void EnsureAppend(){if(_size==_cap){setCapacity(newMinCap(1));}}
/// <summary>
/// Makes room for items more; newMinCap receives the number being added, not the new total.
/// </summary>
public void EnsureAppend(int items){if((items+_size)>_cap){setCapacity(newMinCap(items));}}
public ulong[] GetCopy(){return ArrayCopy;}
/// <summary>
/// Copies the first count live items into a fresh array; a count of 0 yields a new empty array.
/// </summary>
public unsafe ulong[] GetCopy(int count){if(_size<count || count<0){
throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
ulong[] p=new ulong[count];if(count!=0)
{fixed(ulong* pc=_items,pn=p){Mem.General.Copy(pc,pn,count);}}return p;}
/// <summary>
/// Copies count items from startIndex; a window ending past _size, or a negative index or count,
/// throws.
/// </summary>
public unsafe ulong[] GetCopy(int startIndex,int count){if(_size-startIndex<count || count<0 || startIndex<0)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
ulong[] p=new ulong[count];if(count!=0)
{fixed(ulong* pc=_items,pn=p){Mem.General.Copy(pc+startIndex,pn,count);}}return p;}
/// <summary>
/// Removing up to the end only truncates, a middle range is closed by Mem.General.Cut, and a single
/// item goes through RemoveAt. A count of 0 returns without checking startIndex.
/// </summary>
public unsafe void RemoveRange(int startIndex,int count)
{if(count>1){int index=(startIndex+count);if(startIndex<0 || index>_size)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(index==_size){_size=startIndex;}else{
fixed(ulong* p=_items){Mem.General.Cut(p,_size,startIndex,count,false);}_size-=count;}}
else if(count==1){RemoveAt(startIndex);}
else if(count<0){throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}}
/// <summary>
/// Reserve checks index, opens the slot by shifting or reallocating, and bumps _size; the slot
/// keeps an old value until it is written.
/// </summary>
public void Insert(int index,ulong item){Reserve(index);_items[index]=item;}
/// <summary>
/// Set fills the reserved window, or zeroes it through SetBlank when item is 0.
/// </summary>
public void Insert(int startIndex,ulong item,int count){Reserve(startIndex,count);Set(startIndex,item,count);}
/// <summary>
/// Zero is written explicitly because the opened slot still holds a shifted or old value.
/// </summary>
public void InsertBlank(int index){Reserve(index);_items[index]=0;}
public void InsertBlank(int startIndex,int count){Reserve(startIndex,count);SetBlank(startIndex,count);}
public unsafe void Insert(int startIndex,ulong[] arr){int n=arr.Length;if(n!=0){fixed(ulong* p=arr){Insert(startIndex,p,n);}}}
/// <summary>
/// A negative count passes this check and reaches Reserve, which throws.
/// </summary>
public unsafe void Insert(int startIndex,ulong[] arr,int count){ if(arr.Length<count){
throw new ArgumentOutOfRangeException("count",count,Errors.SUPERIOR_ARRAY);}
if(count!=0){fixed(ulong* p=arr){Insert(startIndex,p,count);}}}
public unsafe void Insert(int startIndex,ulong[] arr,int arrIndex,int count){
if(arrIndex<0 || arr.Length<arrIndex+count){
throw new ArgumentOutOfRangeException("arrIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count!=0){fixed(ulong* p=arr){Insert(startIndex,p+arrIndex,count);}}}
/// <summary>
/// Reserve checks the range and opens the gap before Set copies from arr, so the source is read
/// after the list has been shifted or reallocated.
/// </summary>
public unsafe void Insert(int startIndex,ulong* arr,int count){Reserve(startIndex,count);Set(startIndex,arr,count);}
/// <summary>
/// _size is lowered first so that _size-index is the tail length: with _size 5 and index 1, three
/// items move from slots 2..4 down to 1..3. Removing the last item needs no copy.
/// </summary>
public unsafe void RemoveAt(int index){
    if(index>=_size || index<0){
    throw new ArgumentOutOfRangeException("index",index,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
    if(--_size!=index){
        fixed(ulong* p=_items){Mem.General.Copy(p+(index+1),p+index,_size-index);} }}
/// <summary>
/// Truncates at startIndex; the dropped values stay in the array as spare capacity.
/// </summary>
public void RemoveRange(int startIndex){
if(startIndex<0 || startIndex>_size){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
_size=startIndex;}
/// <summary>
/// Replaces everything from startIndex to the end with r; an empty r only truncates.
/// </summary>
public unsafe void ReplaceRange(int startIndex,ulong[] r){int r2=r.Length;
if(r2==0){RemoveRange(startIndex);return;}
fixed(ulong* pr=r){ReplaceRange(startIndex,pr,r2);}}
/// <summary>
/// Replaces the count items at startIndex with all of r; an empty r just removes that window.
/// </summary>
public unsafe void ReplaceRange(int startIndex,int count,ulong[] r){int r2=r.Length;
if(r2==0){RemoveRange(startIndex,count);return;}
fixed(ulong* pr=r){ReplaceRange(startIndex,count,pr,r2);}}
/// <summary>
/// Truncates and then appends, so the items after startIndex are dropped rather than shifted.
/// </summary>
public unsafe void ReplaceRange(int startIndex,ulong* pr,int lr){if(startIndex<0 || startIndex>_size){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
_size=startIndex;Append(pr,lr);}
/// <summary>
/// When the new data is no longer than the window it overwrites in place and the rest of the window
/// is removed: count 5 and lr 2 write 2 items and remove 3 at startIndex+2. When it is longer, the
/// gap opens right after the window: startIndex 1, count 2 and lr 5 call Reserve(3,3), then Set
/// writes slots 1..5. A count of 0 is a plain insert.
/// </summary>
public unsafe void ReplaceRange(int startIndex,int count,ulong* pr,int lr)
{if(count>=lr){Set(startIndex,pr,lr);
if(count>lr){RemoveRange(startIndex+lr,count-lr);}}else
{ if(count>0){Reserve(startIndex+count,lr-count);}
else if(count==0){Insert(startIndex,pr,lr);return;}
else{throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}
Set(startIndex,pr,lr);}}
/// <summary>
/// Hands the live items to Mem.Sort.Reverse; fewer than two items need nothing.
/// </summary>
public unsafe void Reverse(){if(_size>1){
fixed(ulong* p=_items){Mem.Sort.Reverse(p,_size);}}}
public unsafe void Reverse(int startIndex,int count){
if(startIndex<0 || count<0 || (startIndex+count)>_size)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count>1){
fixed(ulong* p=_items){Mem.Sort.Reverse(p+startIndex,count);}}}
/// <summary>
/// Opens one slot at index and adds it to _size, by one of three paths. At the end it only ensures
/// capacity. When the array is full it builds a new one and copies the two halves around the gap,
/// which avoids a second copy. Otherwise Move shifts the tail right in place, because source and
/// destination overlap.
/// </summary>
public unsafe void Reserve(int index)
{int limit=_size;if(index<0 || index>limit)
{throw new ArgumentOutOfRangeException("index",index,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(index==limit){EnsureAppend();}
else if(limit==_cap)
{ulong[] p=newArraySum(1);
fixed(ulong* pc=_items,pn=p)
{if(index!=0){Mem.General.Copy(pc,pn,index);}
// The tail starts one slot later in the new array, which leaves slot index free.
Mem.General.Copy(pc+index,pn+(index+1),limit-index);}
_items=p;}else
{fixed(ulong* p=_items)
{Mem.General.Move(p+index,p+(index+1),limit-index);}}
_size++;}
/// <summary>
/// A count of 0 returns without checks, and 1 takes the single-slot path. In place, with _size 5,
/// _cap 8, startIndex 2 and count 3, items 2..4 move to 5..7 and _size becomes 8; the opened slots
/// keep their old values.
/// </summary>
public unsafe void Reserve(int startIndex,int count)
{if(count!=0){if(count==1){Reserve(startIndex);return;}
if(startIndex<0 || count<0)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE);}
// Reserving at the end only extends _size; the new slots are not cleared.
if(startIndex==_size){EnsureAppend(count);_size+=count;return;}
if(startIndex>_size)
{throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.SUPERIOR_ARRAY);}
int limit=_size;int index=(limit+count);
// The growth path copies the head and the tail into a new array with the gap already in place.
if(index>_cap)
{ulong[] p=newArraySum(count);
fixed(ulong* pc=_items,pn=p)
{if(startIndex!=0){Mem.General.Copy(pc,pn,startIndex);}
Mem.General.Copy(pc+startIndex,pn+(startIndex+count),limit-startIndex);}_items=p;}
else
{fixed(ulong* p=_items)
{Mem.General.Move(p+startIndex,p+(startIndex+count),limit-startIndex);}}
_size=index;}}
public void Set(int index,ulong item){this[index]=item;}
/// <summary>
/// A count of 1 uses the indexer, and a zero item goes to SetBlank so the clearing uses Clean
/// instead of Fill.
/// </summary>
public unsafe void Set(int startIndex,ulong item,int count){ if(count==1){this[startIndex]=item;return;}
if(item==0){SetBlank(startIndex,count);return;}
if(startIndex<0 || count<0 || (startIndex+count)>_size)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count!=0)
{fixed(ulong* p=_items){Mem.General.Fill(p+startIndex,count,item);}}}
public void SetBlank(int index){this[index]=0;}
/// <summary>
/// Zeroes the window with Mem.General.Clean after checking that it lies within the live items.
/// </summary>
public unsafe void SetBlank(int startIndex,int count){ if(count==1){this[startIndex]=0;return;}
if(startIndex<0 || count<0 || (startIndex+count)>_size)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count!=0)
{fixed(ulong* p=_items){Mem.General.Clean(p+startIndex,count);}}}
/// <summary>
/// Sets _size to count. Within capacity, lengthening optionally zeroes the added slots and
/// shortening just truncates. Beyond capacity a new array is allocated, either exact or through
/// newArraySum, and the live items are copied; fresh arrays are already zero, so clean has no
/// effect there. With _size 3, count 10 and exact false, newMinCap(7) gives round(3+0+7).
/// </summary>
public unsafe void SetLength(int count,bool exact,bool clean){ if(count<=_cap)
{if(count>_size){if(clean)
{fixed(ulong* p=_items){Mem.General.Clean(p+_size,count-_size);}}}
else if(count<0){throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}}
else
{ulong[] p;if(exact){p=new ulong[count];_cap=count;}
else{p=newArraySum(count-_size);}if(_size!=0)
{fixed(ulong* pc=_items,pn=p)
{Mem.General.Copy(pc,pn,_size);}}_items=p;}
_size=count;}
/// <summary>
/// Makes every allocated slot live, optionally zeroing the ones past the old length.
/// </summary>
public unsafe void SetLengthToCapacity(bool clean){
if(_size!=_cap){if(clean)
{fixed(ulong* p=_items){Mem.General.Clean(p+_size,_cap-_size);}}_size=_cap;
}}
public unsafe void Set(int startIndex,ulong[] arr){int n=arr.Length;if(n!=0){fixed(ulong* p=arr){Set(startIndex,p,n);}}}
public unsafe void Set(int startIndex,ulong[] arr,int count){ if(arr.Length<count){
throw new ArgumentOutOfRangeException("count",count,Errors.SUPERIOR_ARRAY);}
if(count!=0){fixed(ulong* p=arr){Set(startIndex,p,count);}}}
public unsafe void Set(int startIndex,ulong[] arr,int arrIndex,int count){
if(arrIndex<0 || arr.Length<arrIndex+count){
throw new ArgumentOutOfRangeException("arrIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count!=0){fixed(ulong* p=arr){Set(startIndex,p+arrIndex,count);}}}
/// <summary>
/// Overwrites count live items starting at startIndex and never grows the list, so the window must
/// already lie within _size.
/// </summary>
public unsafe void Set(int startIndex,ulong* arr,int count)
{if(count==1){this[startIndex]=*arr;return;}
if(startIndex<0 || count<0 || (startIndex+count)>_size)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count!=0)
{fixed(ulong* p=_items){Mem.General.Copy(arr,p+startIndex,count);}}}
/// <summary>
/// The sort overloads check the window and pass it to Mem.Sort; a window of fewer than two items is
/// left as it is.
/// </summary>
public unsafe void SortAscending(){if(_size>1){
fixed(ulong* p=_items){Mem.Sort.Ascending(p,_size);}}}
public unsafe void SortAscending(int startIndex,int count){
if(startIndex<0 || count<0 || (startIndex+count)>_size)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count>1){fixed(ulong* p=_items){Mem.Sort.Ascending(p+startIndex,count);}}}
public unsafe void SortDescending(){if(_size>1){
fixed(ulong* p=_items){Mem.Sort.Descending(p,_size);}}}
public unsafe void SortDescending(int startIndex,int count){
if(startIndex<0 || count<0 || (startIndex+count)>_size)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count>1){fixed(ulong* p=_items){Mem.Sort.Descending(p+startIndex,count);}}}
/// <summary>
/// Shuffles through Mem.Sort.Randomize, with the same window rules as the other sorts.
/// </summary>
public unsafe void SortRandom(){if(_size>1){
fixed(ulong* p=_items){Mem.Sort.Randomize(p,_size);}}}
public unsafe void SortRandom(int startIndex,int count){
if(startIndex<0 || count<0 || (startIndex+count)>_size)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count>1){fixed(ulong* p=_items){Mem.Sort.Randomize(p+startIndex,count);}}}
/// <summary>
/// Writes two adjacent live items, so startIndex+1 must be below _size; in these helpers sumCap
/// stands for the offset 2.
/// </summary>
public unsafe void SetItems(int startIndex,ulong item0,ulong item1)
{if(startIndex<0 || (startIndex+sumCap-1)>=_size){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
fixed(ulong* p=_items)
{p[startIndex]=item0;p[startIndex+1]=item1;}}
/// <summary>
/// Needs startIndex+2 below _size; (sumCap-1+1) evaluates to 2.
/// </summary>
public unsafe void SetItems(int startIndex,ulong item0,ulong item1,ulong item2)
{if(startIndex<0 || (startIndex+(sumCap-1+1))>=_size){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
fixed(ulong* p=_items)
{p[startIndex]=item0;p[startIndex+1]=item1;p[startIndex+sumCap]=item2;}}
public unsafe void SetItems(int startIndex,ulong item0,ulong item1,ulong item2,ulong item3)
{if(startIndex<0 || (startIndex+3)>=_size){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
fixed(ulong* p=_items)
{p[startIndex]=item0;p[startIndex+1]=item1;p[startIndex+sumCap]=item2;
p[startIndex+3]=item3;}}
/// <summary>
/// Reserve checks and opens the slots before the direct pointer writes; p[startIndex+sumCap] is the
/// third item.
/// </summary>
public unsafe void InsertItems(int startIndex,ulong item0,ulong item1)
{Reserve(startIndex,sumCap);fixed(ulong* p=_items)
{p[startIndex]=item0;p[startIndex+1]=item1;}}
public unsafe void InsertItems(int startIndex,ulong item0,ulong item1,ulong item2)
{Reserve(startIndex,3);fixed(ulong* p=_items)
{p[startIndex]=item0;p[startIndex+1]=item1;p[startIndex+sumCap]=item2;}}
public unsafe void InsertItems(int startIndex,ulong item0,ulong item1,ulong item2,ulong item3)
{Reserve(startIndex,4);fixed(ulong* p=_items)
{p[startIndex]=item0;p[startIndex+1]=item1;p[startIndex+sumCap]=item2;
p[startIndex+3]=item3;}}
/// <summary>
/// EnsureAppend makes room, then the items are written past _size and _size advances by the number
/// written.
/// </summary>
public unsafe void AppendItems(ulong item0,ulong item1)
{EnsureAppend(sumCap);fixed(ulong* p=_items)
{p[_size]=item0;p[_size+1]=item1;_size+=sumCap;}}
public unsafe void AppendItems(ulong item0,ulong item1,ulong item2)
{EnsureAppend(3);fixed(ulong* p=_items)
{p[_size]=item0;p[_size+1]=item1;p[_size+sumCap]=item2;_size+=3;}}
public unsafe void AppendItems(ulong item0,ulong item1,ulong item2,ulong item3)
{EnsureAppend(4);fixed(ulong* p=_items)
{p[_size]=item0;p[_size+1]=item1;p[_size+sumCap]=item2;p[_size+3]=item3;
_size+=4;}}
/// <summary>
/// A binary search needs the list sorted ascending. With first set, a hit is walked back over equal
/// neighbours to the earliest one: in [1,3,3,3,5], a search for 3 that lands on 2 or 3 moves back
/// to 1. A result of 0 or below is returned unchanged.
/// </summary>
public unsafe int BinarySearch(ulong item,bool first){if(_size==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.BinarySearch(p,_size,item);if(first && index>0)
{do{int x=(index-1);if(p[x]!=item){break;}index=x;}while(index!=0);}return index;}}
/// <summary>
/// Orders lexicographically. The same reference is equal, a null argument ranks below this list,
/// and an empty list ranks below a non-empty one. Only the shorter length is scanned, and result
/// holds the length tiebreak.
/// </summary>
public unsafe int CompareTo(ULongs col2){if(ReferenceEquals(this,col2)){return 0;}
if(col2==null){return 1;}
if(col2._size==0){if(_size==0){return 0;}return 1;}if(_size==0){return-1;}
int result;int limit;// col2._size>0 && _size>0
if(col2._size>_size){limit=_size;result=-1;}else if(col2._size!=_size){limit=col2._size;result=1;}
else{limit=_size;result=0;}
// When Mem.Comp.Compare returns -1 the tiebreak decides; otherwise the elements at the returned
// position decide. [1,5] against [1,2,9] scans 2 items, reads 5 and 2 at position 1 and gives 1;
// [1,2] against [1,2,9] gives -1 from the tiebreak.
fixed(ulong* p1=_items,p2=col2._items)
{limit=Mem.Comp.Compare(p1,p2,limit);if(limit==-1){return result;}
return p1[limit]<p2[limit]? -1 : 1;}}
/// <summary>
/// Same ordering against a plain array; a null array ranks below this list.
/// </summary>
public unsafe int CompareTo(ulong[] array2){if(array2==null){return 1;}
int count=array2.Length;if(count==0){if(_size==0){return 0;}return 1;}if(_size==0){return-1;}
int result;// count>0 && _size>0
if(count>_size){count=_size;result=-1;}else if(count!=_size){result=1;}else{result=0;}
fixed(ulong* p1=_items,p2=array2)
{count=Mem.Comp.Compare(p1,p2,count);
if(count==-1){return result;}
return p1[count]<p2[count]? -1 : 1;}}
/// <summary>
/// Compares the tail of this list from startIndex with the tail of array2 from arrIndex; an index
/// at or past its end stands for an empty tail. If the common part matches, the shorter tail ranks
/// lower.
/// </summary>
public unsafe int CompareTo(ulong[] array2,int startIndex,int arrIndex)
{if(startIndex<0 || arrIndex<0)
{throw new ArgumentOutOfRangeException("startIndex,arrIndex",Errors.NEGATIVE);}
int count=array2.Length;if(arrIndex>=count){if(startIndex>=_size){return 0;}return 1;}
if(startIndex>=_size){return-1;}
int cx=(_size-startIndex);int result;
// count is reduced to the remaining length of array2 here, and cx ends as the number of items to
// scan.
if(cx<(count-=arrIndex)){result=-1;}else if(cx!=count){cx=count;
result=1;}else{cx=count;result=0;}fixed(ulong* p1=_items,p2=array2)
{cx=Mem.Comp.Compare(p1+startIndex,p2+arrIndex,cx);
if(cx==-1){return result;}return p1[startIndex+cx]<p2[arrIndex+cx]? -1 : 1;}}
/// <summary>
/// Like the tail overload, but it looks at no more than count items on each side, and a side
/// shorter than count ranks lower on a tie. A list tail of 3, an array tail of 10 and count 5
/// compare 3 items, and a tie gives -1.
/// </summary>
public unsafe int CompareTo(ulong[] array2,int startIndex,int arrIndex,int count){
if(startIndex<0 || arrIndex<0)
{throw new ArgumentOutOfRangeException("startIndex,arrIndex",Errors.NEGATIVE);}
if(count<1){if(count==0){return 0;}throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}
int length=array2.Length;if(arrIndex>=length){if(startIndex>=_size){return 0;}return 1;}
if(startIndex>=_size){return-1;}length-=arrIndex;
int cx=(_size-startIndex);int result;
if(cx<count){if(length<count){if(cx<length){count=cx;result=-1;}
else if(cx!=length){count=length;result=1;}
else{count=cx;result=0;}}else{count=cx;result=-1;}}
else if(length<count){count=length;result=1;}else{result=0;}fixed(ulong* p1=_items,p2=array2)
{count=Mem.Comp.Compare(p1+startIndex,p2+arrIndex,count);
if(count==-1){return result;}return p1[startIndex+count]<p2[arrIndex+count]? -1 : 1;}}
/// <summary>
/// p2 must hold count items; only this list's side can fall short, which gives -1 on a tie.
/// </summary>
public unsafe int CompareTo(ulong* p2,int startIndex,int count){
if(startIndex<0){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);}
if(count<1){if(count==0){return 0;}throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}
if(startIndex>=_size){return-1;}
int cx=(_size-startIndex);int result;
if(cx<count){count=cx;result=-1;}else{result=0;}fixed(ulong* p1=_items)
{count=Mem.Comp.Compare(p1+startIndex,p2,count);
if(count==-1){return result;}return p1[startIndex+count]<p2[count]? -1 : 1;}}
/// <summary>
/// last picks a backward scan through LastIndexOf instead of Mem.Comp.Exist.
/// </summary>
public unsafe bool Contains(ulong item,bool last){if(_size==0){return false;}
fixed(ulong* p=_items){return (last)? (Mem.Comp.LastIndexOf(p,_size,item)!=-1) : Mem.Comp.Exist(p,_size,item);}}
/// <summary>
/// Counts from startIndex to the end; a startIndex equal to _size returns 0.
/// </summary>
public unsafe int CountOf(ulong item,int startIndex){if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(startIndex==_size){return 0;}
fixed(ulong* p=_items){return Mem.Comp.Count(p+startIndex,_size-startIndex,item);}}
public unsafe int CountOf(ulong item,int startIndex,int count){ if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count==0){return 0;}
fixed(ulong* p=_items){return Mem.Comp.Count(p+startIndex,count,item);}}
/// <summary>
/// Passes the window and the value set to Mem.Comp.CountAny; an empty set or an empty window
/// returns 0 without calling it.
/// </summary>
public unsafe int CountOfAny(int startIndex,ulong[] items){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || startIndex==_size){return 0;}
fixed(ulong* p=_items,pf=items){return Mem.Comp.CountAny(p+startIndex,_size-startIndex,pf,length,false);}}
public unsafe int CountOfAny(int startIndex,int count,ulong[] items){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || count==0){return 0;}
fixed(ulong* p=_items,pf=items){return Mem.Comp.CountAny(p+startIndex,count,pf,length,false);}}
public unsafe int CountOfAny(int startIndex,ulong* pf,int lf){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || startIndex==_size){return 0;}
fixed(ulong* p=_items){return Mem.Comp.CountAny(p+startIndex,_size-startIndex,pf,lf,false);}}
public unsafe int CountOfAny(int startIndex,int count,ulong* pf,int lf)
{ if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || count==0){return 0;}
fixed(ulong* p=_items){return Mem.Comp.CountAny(p+startIndex,count,pf,lf,false);}}
/// <summary>
/// The sizes must match; lists of fewer than two items are compared directly without pinning.
/// </summary>
public unsafe bool Equals(ULongs col2)
{if(ReferenceEquals(this,col2)){return true;}
if(col2==null || _size!=col2._size){return false;}
if(_size<sumCap){if(_size==0 || _items[0]==col2._items[0]){return true;}return false;}
fixed(ulong* p1=_items,p2=col2._items){return Mem.Comp.Equal(p1,p2,_size);}}
/// <summary>
/// Prefix test: true when array2 matches the first array2.Length items, even when the list is
/// longer, so [1,2,3] against [1,2] gives true. An empty array2 gives true, and StartsWith relies
/// on this rule.
/// </summary>
public unsafe bool Equals(ulong[] array2){int length=array2.Length;
if(length<sumCap){if(length==0 || (_size!=0 && array2[0]==_items[0])){return true;}return false;}
if(length>_size){return false;}fixed(ulong* p1=_items,p2=array2)
{return Mem.Comp.Equal(p1,p2,length);}}
/// <summary>
/// The same prefix test starting at startIndex: true when array2 matches the items that begin
/// there.
/// </summary>
public unsafe bool Equals(ulong[] array2,int startIndex){
if(startIndex<0){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);}
int length=array2.Length;if(length<sumCap){if(length==0 || (_size>startIndex && array2[0]==_items[startIndex]))
{return true;}return false;}
if((startIndex+length)>_size){return false;}fixed(ulong* p1=_items,p2=array2)
{return Mem.Comp.Equal(p1+startIndex,p2,length);}}
/// <summary>
/// Prefix test over count items at p2; a count of 0 gives true and a negative count throws.
/// </summary>
public unsafe bool Equals(ulong* p2,int count){ if(count<sumCap){
if(count==1){if(_size!=0 && _items[0]==*p2){return true;}return false;}
if(count==0){return true;}
throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}if(count>_size){return false;}
fixed(ulong* p1=_items){return Mem.Comp.Equal(p1,p2,count);}}
public unsafe bool Equals(ulong* p2,int startIndex,int count){
if(startIndex<0){throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);}
if(count<sumCap){if(count==1){if(_size>startIndex && _items[startIndex]==*p2){return true;}return false;}
if(count==0){return true;}
throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}if((startIndex+count)>_size){return false;}
fixed(ulong* p1=_items){return Mem.Comp.Equal(p1+startIndex,p2,count);}}
/// <summary>
/// Mem.Comp.IndexOf works on the window, so its result is shifted back by startIndex: startIndex 4
/// and a hit at 2 in the window give 6.
/// </summary>
public unsafe int IndexOf(ulong item,int startIndex){
if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(startIndex==_size){return-1;}int index;
fixed(ulong* p=_items){index=Mem.Comp.IndexOf(p+startIndex,_size-startIndex,item);}
return index==-1 ? -1 : (index+startIndex);}
public unsafe int IndexOf(ulong item,int startIndex,int count){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count==0){return-1;}int index;
fixed(ulong* p=_items){index=Mem.Comp.IndexOf(p+startIndex,count,item);}
return index==-1 ? -1 : (index+startIndex);}
public unsafe int IndexOfAny(int startIndex,ulong[] items){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || startIndex==_size){return-1;}int index;
fixed(ulong* p=_items,pf=items){index=Mem.Comp.IndexOfAny(p+startIndex,_size-startIndex,pf,length,false);}
return index==-1 ? -1 : (index+startIndex);}
public unsafe int IndexOfAny(int startIndex,int count,ulong[] items){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || count==0){return-1;}int index;
fixed(ulong* p=_items,pf=items){index=Mem.Comp.IndexOfAny(p+startIndex,count,pf,length,false);}
return index==-1 ? -1 : (index+startIndex);}
public unsafe int IndexOfAny(int startIndex,ulong* pf,int lf){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || startIndex==_size){return-1;}int index;
fixed(ulong* p=_items){index=Mem.Comp.IndexOfAny(p+startIndex,_size-startIndex,pf,lf,false);}
return index==-1 ? -1 : (index+startIndex);}
public unsafe int IndexOfAny(int startIndex,int count,ulong* pf,int lf)
{ if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || count==0){return-1;}int index;
fixed(ulong* p=_items){index=Mem.Comp.IndexOfAny(p+startIndex,count,pf,lf,false);}
return index==-1 ? -1 : (index+startIndex);}
/// <summary>
/// Returns the last match between startIndex and the end; it is not a backward search starting from
/// startIndex.
/// </summary>
public unsafe int LastIndexOf(ulong item,int startIndex){
if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(startIndex==_size){return-1;}int index;
fixed(ulong* p=_items){index=Mem.Comp.LastIndexOf(p+startIndex,_size-startIndex,item);}
return index==-1 ? -1 : (index+startIndex);}
public unsafe int LastIndexOf(ulong item,int startIndex,int count){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count==0){return-1;}int index;
fixed(ulong* p=_items){index=Mem.Comp.LastIndexOf(p+startIndex,count,item);}
return index==-1 ? -1 : (index+startIndex);}
/// <summary>
/// Uses the same window checks and the same shift back by startIndex as the single-value searches.
/// </summary>
public unsafe int LastIndexOfAny(int startIndex,ulong[] items){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || startIndex==_size){return-1;}int index;
fixed(ulong* p=_items,pf=items){index=Mem.Comp.LastIndexOfAny(p+startIndex,_size-startIndex,pf,length,false);}
return index==-1 ? -1 : (index+startIndex);}
public unsafe int LastIndexOfAny(int startIndex,int count,ulong[] items){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || count==0){return-1;}int index;
fixed(ulong* p=_items,pf=items){index=Mem.Comp.LastIndexOfAny(p+startIndex,count,pf,length,false);}
return index==-1 ? -1 : (index+startIndex);}
public unsafe int LastIndexOfAny(int startIndex,ulong* pf,int lf){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || startIndex==_size){return-1;}int index;
fixed(ulong* p=_items){index=Mem.Comp.LastIndexOfAny(p+startIndex,_size-startIndex,pf,lf,false);}
return index==-1 ? -1 : (index+startIndex);}
public unsafe int LastIndexOfAny(int startIndex,int count,ulong* pf,int lf)
{ if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || count==0){return-1;}int index;
fixed(ulong* p=_items){index=Mem.Comp.LastIndexOfAny(p+startIndex,count,pf,lf,false);}
return index==-1 ? -1 : (index+startIndex);}
/// <summary>
/// Mem.Comp.Remove packs the non-matching items together in place, writes the kept count straight
/// into _size through the out argument, and returns the removed count.
/// </summary>
public unsafe int RemoveAll(ulong item){if(_size==0){return 0;}
fixed(ulong* p=_items){return Mem.Comp.Remove(false,p,p,_size,out _size,item,false);}}
/// <summary>
/// The kept count lands in startIndex, which serves as scratch. Because the window runs to the end,
/// lowering _size by the removed count gives the same length.
/// </summary>
public unsafe int RemoveAll(ulong item,int startIndex){ if(startIndex>_size || startIndex<0)
{throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(startIndex==_size){return 0;}int result;
fixed(ulong* p=_items)
{ulong* pc=p+startIndex;result=Mem.Comp.Remove(false,pc,pc,_size-startIndex,out startIndex,item,false);
_size-=result;}
return result;}
/// <summary>
/// For a window in the middle, the items after it must slide down to close the hole once it is
/// packed. With _size 10, startIndex 2, count 5 and 2 removed, kept is 3, the tail items at 7..9
/// move to 5..7, and _size becomes 8.
/// </summary>
public unsafe int RemoveAll(ulong item,int startIndex,int count){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count==0){return 0;}int result;
fixed(ulong* p=_items)
{ulong* pc=p+startIndex;int kept;result=Mem.Comp.Remove(false,pc,pc,count,out kept,item,false);
if(result!=0)
{Mem.General.Copy(pc+count,pc+kept,_size-(startIndex+count));
_size-=result;}}
return result;}
/// <summary>
/// Same packing as RemoveAll, but through Mem.Comp.RemoveAny with a set of values.
/// </summary>
public unsafe int RemoveAllAny(ulong[] items){int length=items.Length;
if(length==0 || _size==0){return 0;}
fixed(ulong* p=_items,pf=items)
{return Mem.Comp.RemoveAny(false,p,p,_size,out _size,pf,length,false,false);}}
public unsafe int RemoveAllAny(int startIndex,ulong[] items){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || startIndex==_size){return 0;}
fixed(ulong* p=_items,pf=items)
{ulong* pc=p+startIndex;length=Mem.Comp.RemoveAny(false,pc,pc,_size-startIndex,out startIndex,
pf,length,false,false);_size-=length;return length;}}
/// <summary>
/// Same tail slide as the single-value range overload, done only when something was removed.
/// </summary>
public unsafe int RemoveAllAny(int startIndex,int count,ulong[] items){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || count==0){return 0;}
fixed(ulong* p=_items,pf=items)
{ulong* pc=p+startIndex;int kept;length=Mem.Comp.RemoveAny(false,pc,pc,count,out kept,
pf,length,false,false);if(length!=0){Mem.General.Copy(pc+count,
pc+kept,_size-(startIndex+count));_size-=length;}return length;}}
public unsafe int RemoveAllAny(ulong* pf,int lf){
if(lf<=0 || _size==0){return 0;}
fixed(ulong* p=_items)
{return Mem.Comp.RemoveAny(false,p,p,_size,out _size,pf,lf,false,false);}}
public unsafe int RemoveAllAny(int startIndex,ulong* pf,int lf){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || startIndex==_size){return 0;}
fixed(ulong* p=_items)
{ulong* pc=p+startIndex;int result=Mem.Comp.RemoveAny(false,pc,pc,_size-startIndex,out startIndex,pf,lf,false,false);
_size-=result;return result;}}
public unsafe int RemoveAllAny(int startIndex,int count,ulong* pf,int lf){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || count==0){return 0;}
fixed(ulong* p=_items)
{ulong* pc=p+startIndex;int kept;int result=Mem.Comp.RemoveAny(false,pc,pc,count,out kept,pf,lf,false,false);
if(result!=0){Mem.General.Copy(pc+count,pc+kept,_size-(startIndex+count));
_size-=result;}return result;}}
/// <summary>
/// Finds the last occurrence, removes it through RemoveAt and returns its former index, or -1 when
/// there is none.
/// </summary>
public unsafe int RemoveLastOf(ulong item){if(_size==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.LastIndexOf(p,_size,item);if(index!=-1){RemoveAt(index);}
return index;}}
/// <summary>
/// The index found in the window is made absolute before RemoveAt and is returned in that form.
/// </summary>
public unsafe int RemoveLastOf(ulong item,int startIndex){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(startIndex==_size){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.LastIndexOf(p+startIndex,_size-startIndex,item);if(index!=-1)
{RemoveAt(index+=startIndex);}return index;}}
public unsafe int RemoveLastOf(ulong item,int startIndex,int count){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.LastIndexOf(p+startIndex,count,item);if(index!=-1)
{RemoveAt(index+=startIndex);}return index;}}
/// <summary>
/// Works like RemoveLastOf, but matches through Mem.Comp.LastIndexOfAny against a set of values.
/// </summary>
public unsafe int RemoveLastOfAny(ulong[] items){int length=items.Length;
if(length==0 || _size==0){return-1;}
fixed(ulong* p=_items,pf=items)
{int index=Mem.Comp.LastIndexOfAny(p,_size,pf,length,false);if(index!=-1){RemoveAt(index);}return index;}}
public unsafe int RemoveLastOfAny(int startIndex,ulong[] items){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || startIndex==_size){return-1;}
fixed(ulong* p=_items,pf=items)
{int index=Mem.Comp.LastIndexOfAny(p+startIndex,_size-startIndex,pf,length,false);
if(index!=-1){RemoveAt(index+=startIndex);}return index;}}
public unsafe int RemoveLastOfAny(int startIndex,int count,ulong[] items){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || count==0){return-1;}
fixed(ulong* p=_items,pf=items)
{int index=Mem.Comp.LastIndexOfAny(p+startIndex,count,pf,length,false);
if(index!=-1){RemoveAt(index+=startIndex);}return index;}}
public unsafe int RemoveLastOfAny(ulong* pf,int lf){
if(lf<=0 || _size==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.LastIndexOfAny(p,_size,pf,lf,false);if(index!=-1){RemoveAt(index);}return index;}}
public unsafe int RemoveLastOfAny(int startIndex,ulong* pf,int lf){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || startIndex==_size){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.LastIndexOfAny(p+startIndex,_size-startIndex,pf,lf,false);
if(index!=-1){RemoveAt(index+=startIndex);}return index;}}
public unsafe int RemoveLastOfAny(int startIndex,int count,ulong* pf,int lf){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || count==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.LastIndexOfAny(p+startIndex,count,pf,lf,false);
if(index!=-1){RemoveAt(index+=startIndex);}return index;}}
/// <summary>
/// Removes the first occurrence through RemoveAt and returns its former index, or -1.
/// </summary>
public unsafe int RemoveOf(ulong item){if(_size==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.IndexOf(p,_size,item);if(index!=-1){RemoveAt(index);}
return index;}}
public unsafe int RemoveOf(ulong item,int startIndex){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(startIndex==_size){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.IndexOf(p+startIndex,_size-startIndex,item);if(index!=-1)
{RemoveAt(index+=startIndex);}return index;}}
public unsafe int RemoveOf(ulong item,int startIndex,int count){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.IndexOf(p+startIndex,count,item);if(index!=-1)
{RemoveAt(index+=startIndex);}return index;}}
/// <summary>
/// Works like RemoveOf, but matches through Mem.Comp.IndexOfAny against a set of values.
/// </summary>
public unsafe int RemoveOfAny(ulong[] items){int length=items.Length;
if(length==0 || _size==0){return-1;}
fixed(ulong* p=_items,pf=items)
{int index=Mem.Comp.IndexOfAny(p,_size,pf,length,false);if(index!=-1){RemoveAt(index);}return index;}}
public unsafe int RemoveOfAny(int startIndex,ulong[] items){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || startIndex==_size){return-1;}
fixed(ulong* p=_items,pf=items)
{int index=Mem.Comp.IndexOfAny(p+startIndex,_size-startIndex,pf,length,false);
if(index!=-1){RemoveAt(index+=startIndex);}return index;}}
public unsafe int RemoveOfAny(int startIndex,int count,ulong[] items){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || count==0){return-1;}
fixed(ulong* p=_items,pf=items)
{int index=Mem.Comp.IndexOfAny(p+startIndex,count,pf,length,false);
if(index!=-1){RemoveAt(index+=startIndex);}return index;}}
public unsafe int RemoveOfAny(ulong* pf,int lf){
if(lf<=0 || _size==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.IndexOfAny(p,_size,pf,lf,false);if(index!=-1){RemoveAt(index);}return index;}}
public unsafe int RemoveOfAny(int startIndex,ulong* pf,int lf){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || startIndex==_size){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.IndexOfAny(p+startIndex,_size-startIndex,pf,lf,false);
if(index!=-1){RemoveAt(index+=startIndex);}return index;}}
public unsafe int RemoveOfAny(int startIndex,int count,ulong* pf,int lf){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || count==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.IndexOfAny(p+startIndex,count,pf,lf,false);
if(index!=-1){RemoveAt(index+=startIndex);}return index;}}
/// <summary>
/// Returns what Mem.Comp.Replace returns; an empty list returns 0 without calling it.
/// </summary>
public unsafe int ReplaceAll(ulong item,ulong rep){if(_size==0){return 0;}
fixed(ulong* p=_items)
{return Mem.Comp.Replace(p,_size,item,rep);}}
public unsafe int ReplaceAll(ulong item,ulong rep,int startIndex){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(startIndex==_size){return 0;}
fixed(ulong* p=_items)
{return Mem.Comp.Replace(p+startIndex,_size-startIndex,item,rep);}}
public unsafe int ReplaceAll(ulong item,ulong rep,int startIndex,int count){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count==0){return 0;}
fixed(ulong* p=_items)
{return Mem.Comp.Replace(p+startIndex,count,item,rep);}}
/// <summary>
/// Same pattern through Mem.Comp.ReplaceAny; an empty set or window returns 0.
/// </summary>
public unsafe int ReplaceAllAny(ulong rep,ulong[] items){int length=items.Length;
if(length==0 || _size==0){return 0;}
fixed(ulong* p=_items,pf=items)
{return Mem.Comp.ReplaceAny(p,_size,pf,length,rep,false);}}
public unsafe int ReplaceAllAny(int startIndex,ulong rep,ulong[] items){
if(startIndex<0 || startIndex>_size){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || startIndex==_size){return 0;}
fixed(ulong* p=_items,pf=items)
{return Mem.Comp.ReplaceAny(p+startIndex,_size-startIndex,pf,length,rep,false);}}
public unsafe int ReplaceAllAny(int startIndex,int count,ulong rep,ulong[] items){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || count==0){return 0;}
fixed(ulong* p=_items,pf=items)
{return Mem.Comp.ReplaceAny(p+startIndex,count,pf,length,rep,false);}}
public unsafe int ReplaceAllAny(ulong rep,ulong* pf,int lf){
if(lf<=0 || _size==0){return 0;}
fixed(ulong* p=_items)
{return Mem.Comp.ReplaceAny(p,_size,pf,lf,rep,false);}}
public unsafe int ReplaceAllAny(int startIndex,ulong rep,ulong* pf,int lf){ if(startIndex<0 || startIndex>_size){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || startIndex==_size){return 0;}
fixed(ulong* p=_items)
{return Mem.Comp.ReplaceAny(p+startIndex,_size-startIndex,pf,lf,rep,false);}}
public unsafe int ReplaceAllAny(int startIndex,int count,ulong rep,ulong* pf,int lf){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || count==0){return 0;}
fixed(ulong* p=_items)
{return Mem.Comp.ReplaceAny(p+startIndex,count,pf,lf,rep,false);}}
/// <summary>
/// Overwrites the one item found in place and returns its index; the length never changes.
/// </summary>
public unsafe int ReplaceLastOf(ulong item,ulong rep){if(_size==0){return-1;}
fixed(ulong* px=_items)
{int index=Mem.Comp.LastIndexOf(px,_size,item);if(index!=-1){px[index]=rep;}
return index;}}
public unsafe int ReplaceLastOf(ulong item,ulong rep,int startIndex){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(startIndex==_size){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.LastIndexOf(p+startIndex,_size-startIndex,item);
if(index!=-1){index+=startIndex;p[index]=rep;}return index;}}
public unsafe int ReplaceLastOf(ulong item,ulong rep,int startIndex,int count){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.LastIndexOf(p+startIndex,count,item);
if(index!=-1){index+=startIndex;p[index]=rep;}return index;}}
public unsafe int ReplaceLastOfAny(ulong rep,ulong[] items){int length=items.Length;
if(length==0 || _size==0){return-1;}
fixed(ulong* p=_items,pf=items)
{int index=Mem.Comp.LastIndexOfAny(p,_size,pf,length,false);
if(index!=-1){p[index]=rep;}return index;}}
public unsafe int ReplaceLastOfAny(int startIndex,ulong rep,ulong[] items){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || startIndex==_size){return-1;}
fixed(ulong* p=_items,pf=items)
{int index=Mem.Comp.LastIndexOfAny(p+startIndex,_size-startIndex,pf,length,false);
if(index!=-1){index+=startIndex;p[index]=rep;}return index;}}
public unsafe int ReplaceLastOfAny(int startIndex,int count,ulong rep,ulong[] items){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || count==0){return-1;}
fixed(ulong* p=_items,pf=items)
{int index=Mem.Comp.LastIndexOfAny(p+startIndex,count,pf,length,false);
if(index!=-1){index+=startIndex;p[index]=rep;}return index;}}
public unsafe int ReplaceLastOfAny(ulong rep,ulong* pf,int lf){
if(lf<=0 || _size==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.LastIndexOfAny(p,_size,pf,lf,false);
if(index!=-1){p[index]=rep;}return index;}}
public unsafe int ReplaceLastOfAny(int startIndex,ulong rep,ulong* pf,int lf){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || startIndex==_size){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.LastIndexOfAny(p+startIndex,_size-startIndex,pf,lf,false);
if(index!=-1){index+=startIndex;p[index]=rep;}return index;}}
public unsafe int ReplaceLastOfAny(int startIndex,int count,ulong rep,ulong* pf,int lf){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || count==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.LastIndexOfAny(p+startIndex,count,pf,lf,false);
if(index!=-1){index+=startIndex;p[index]=rep;}return index;}}
/// <summary>
/// Overwrites the first match in place and returns its index, or -1 when there is none.
/// </summary>
public unsafe int ReplaceOf(ulong item,ulong rep){if(_size==0){return-1;}
fixed(ulong* px=_items)
{int index=Mem.Comp.IndexOf(px,_size,item);if(index!=-1){px[index]=rep;}return index;}}
public unsafe int ReplaceOf(ulong item,ulong rep,int startIndex){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(startIndex==_size){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.IndexOf(p+startIndex,_size-startIndex,item);
if(index!=-1){index+=startIndex;p[index]=rep;}return index;}}
public unsafe int ReplaceOf(ulong item,ulong rep,int startIndex,int count){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.IndexOf(p+startIndex,count,item);
if(index!=-1){index+=startIndex;p[index]=rep;}return index;}}
public unsafe int ReplaceOfAny(ulong rep,ulong[] items){int length=items.Length;
if(length==0 || _size==0){return-1;}
fixed(ulong* p=_items,pf=items)
{int index=Mem.Comp.IndexOfAny(p,_size,pf,length,false);
if(index!=-1){p[index]=rep;}return index;}}
public unsafe int ReplaceOfAny(int startIndex,ulong rep,ulong[] items){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || startIndex==_size){return-1;}
fixed(ulong* p=_items,pf=items)
{int index=Mem.Comp.IndexOfAny(p+startIndex,_size-startIndex,pf,length,false);
if(index!=-1){index+=startIndex;p[index]=rep;}return index;}}
public unsafe int ReplaceOfAny(int startIndex,int count,ulong rep,ulong[] items){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
int length=items.Length;if(length==0 || count==0){return-1;}
fixed(ulong* p=_items,pf=items)
{int index=Mem.Comp.IndexOfAny(p+startIndex,count,pf,length,false);
if(index!=-1){index+=startIndex;p[index]=rep;}return index;}}
public unsafe int ReplaceOfAny(ulong rep,ulong* pf,int lf){
if(lf<=0 || _size==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.IndexOfAny(p,_size,pf,lf,false);
if(index!=-1){p[index]=rep;}return index;}}
public unsafe int ReplaceOfAny(int startIndex,ulong rep,ulong* pf,int lf){ if(startIndex>_size || startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || startIndex==_size){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.IndexOfAny(p+startIndex,_size-startIndex,pf,lf,false);
if(index!=-1){index+=startIndex;p[index]=rep;}return index;}}
public unsafe int ReplaceOfAny(int startIndex,int count,ulong rep,ulong* pf,int lf){
if(startIndex<0 || (startIndex+count)>_size || count<0){
throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(lf<=0 || count==0){return-1;}
fixed(ulong* p=_items)
{int index=Mem.Comp.IndexOfAny(p+startIndex,count,pf,lf,false);
if(index!=-1){index+=startIndex;p[index]=rep;}return index;}}
/// <summary>
/// Compares the last length items; a single-item array is checked directly against the last item.
/// </summary>
public unsafe bool EndsWith(ulong[] array2){ int length=array2.Length;
if(length<sumCap){if(length==0 || (_size!=0 && array2[0]==_items[_size-1]))
{return true;}return false;}if(length>_size){return false;}
fixed(ulong* p1=_items,p2=array2)
{return Mem.Comp.Equal(p1+(_size-length),p2,length);}}
/// <summary>
/// Pointer form of the suffix test; a count of 0 gives true and a negative count throws.
/// </summary>
public unsafe bool EndsWith(ulong* p2,int count){ if(count<sumCap){
if(count==1){if(_size!=0 && _items[_size-1]==*p2){return true;}return false;}
if(count==0){return true;}
throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}if(count>_size){return false;}
fixed(ulong* p1=_items){return Mem.Comp.Equal(p1+(_size-count),p2,count);}}
/// <summary>
/// Relies on the prefix rule of Equals, which accepts a list longer than the array.
/// </summary>
public bool StartsWith(ulong[] array2){return Equals(array2);}
public unsafe bool StartsWith(ulong* p2,int count){return Equals(p2,count);}
/// <summary>
/// Serializer.CalcStreamReadItems may adjust maxCount for 8-byte items; that much room is then
/// reserved and the stream is read straight into the spare capacity at _size. _size advances by the
/// number StreamReadItems returns, which is also returned. When nothing is to be read,
/// StreamReadItems isn't called, so the stream is closed here if close is set.
/// </summary>
public unsafe int Append(Stream stream,int maxCount,bool close)
{Serializer.CalcStreamReadItems(stream,ref maxCount,8);
if(maxCount!=0){EnsureAppend(maxCount);fixed(ulong* p=_items)
{maxCount=Serializer.StreamReadItems(stream,close,p+_size,maxCount,8,null,0);}
_size+=maxCount;}else if(close){stream.Close();}return maxCount;}
/// <summary>
/// Inserting at _size is an Append; otherwise maxLR slots are reserved at startIndex, the stream is
/// read into them, and reserved slots it did not fill are removed again.
/// </summary>
public unsafe int Insert(int startIndex,Stream stream,int maxLR,bool close)
{if(startIndex==_size){return Append(stream,maxLR,close);}
if(startIndex<0 || startIndex>_size)
{throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
Serializer.CalcStreamReadItems(stream,ref maxLR,8);
if(maxLR!=0){Reserve(startIndex,maxLR);int read;fixed(ulong* p=_items)
{read=Serializer.StreamReadItems(stream,close,p+startIndex,maxLR,8,null,0);}
if(read!=maxLR){RemoveRange(startIndex+read,maxLR-read);}return read;}else if(close){stream.Close();}return 0;}
/// <summary>
/// Truncates at startIndex and then appends from the stream.
/// </summary>
public int ReplaceRange(int startIndex,Stream stream,int maxLR,bool close)
{if(startIndex<0 || startIndex>_size)
{throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
_size=startIndex;return Append(stream,maxLR,close);}
/// <summary>
/// A count of 0 goes to the stream Insert overload, and a window that ends exactly at _size becomes
/// a truncate-and-append.
/// </summary>
public unsafe int ReplaceRange(int startIndex,int count,Stream stream,int maxLR,bool close)
{if(count<1){if(count==0){return Insert(startIndex,stream,maxLR,close);}
throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE);}
if(startIndex<0){
throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE);}
int index=(startIndex+count);if(index>=_size){if(index==_size){return ReplaceRange(startIndex,stream,maxLR,close);}
throw new ArgumentOutOfRangeException("startIndex,count",Errors.SUPERIOR_ARRAY);}
// When the read fits in the window it overwrites in place and any unfilled rest of the window is
// removed: with count 5 and 3 items read, 2 items are removed at startIndex+3.
Serializer.CalcStreamReadItems(stream,ref maxLR,8);if(maxLR<=count)
{if(maxLR!=0)
{fixed(ulong* p=_items)
{maxLR=Serializer.StreamReadItems(stream,close,p+startIndex,maxLR,8,null,0);}}
else if(close){stream.Close();}
if(maxLR<count){RemoveRange(startIndex+maxLR,count-maxLR);}
// Otherwise the extra maxLR-count slots open after the window and the read fills from startIndex.
// With startIndex 2, count 3 and maxLR 5, Reserve(5,2) runs and the read goes into 2..6; if only 4
// items arrive, the unused slot at 6 is removed.
return maxLR;}Reserve(startIndex+count,maxLR-count);
fixed(ulong* p=_items)
{index=Serializer.StreamReadItems(stream,close,p+startIndex,maxLR,8,null,0);}
if(index!=maxLR){RemoveRange(startIndex+index,maxLR-index);}
return index;}
/// <summary>
/// Appends the raw memory of the live items to col, 8 bytes per item in the process's native byte
/// order, and returns the byte count.
/// </summary>
public unsafe int BytesWrite(Bytes col)
{if(_size!=0)
{int items=_size<<3;fixed(ulong* p=_items)
{col.Append((byte*)p,items);}return items;}return 0;}
/// <summary>
/// count is turned into bytes before the append, so the return value is a byte count.
/// </summary>
public unsafe int BytesWrite(Bytes col,int startIndex,int count){
if(startIndex<0 || count<0 || (startIndex+count)>_size)
{throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);}
if(count!=0){count<<=3;fixed(ulong* p=_items)
{col.Append((byte*)(p+startIndex),count);}}
return count;}
/// <summary>
/// Takes only whole 8-byte items: 20 bytes append 2 items and ignore the last 4. Returns the item
/// count, not the byte count.
/// </summary>
public unsafe int Append(byte* bytes,int bytesCount)
{bytesCount/=8;if(bytesCount!=0){Append((ulong*)bytes,bytesCount);}
return bytesCount;}
/// <summary>
/// Same whole-item rule, inserting at startIndex; returns the number of items inserted.
/// </summary>
public unsafe int Insert(int startIndex,byte* bytes,int bytesCount)
{bytesCount/=8;if(bytesCount!=0){Insert(startIndex,(ulong*)bytes,bytesCount);}
return bytesCount;}
/// <summary>
/// Same whole-item rule; the list is truncated at startIndex before the items are appended.
/// </summary>
public unsafe int ReplaceRange(int startIndex,byte* bytes,int bytesCount)
{bytesCount/=8;if(bytesCount!=0){ReplaceRange(startIndex,(ulong*)bytes,bytesCount);}
return bytesCount;}
/// <summary>
/// Same whole-item rule for replacing a window of count items.
/// </summary>
public unsafe int ReplaceRange(int startIndex,int count,byte* bytes,int bytesCount)
{bytesCount/=8;if(bytesCount!=0){ReplaceRange(startIndex,count,(ulong*)bytes,bytesCount);}
return bytesCount;}}}
