/*
 * Edits a growable char buffer in place by removing or replacing the first, last or every match of
 * a char sequence, either over the whole text or inside a startIndex/count window. The chars live
 * in _items, _size is the live length and _cap is the capacity. Each char[] overload pins its
 * arrays with fixed and then follows the same steps as the matching pointer overload. Comp does
 * the searching and rewriting on raw pointers, while RemoveRange and ReplaceRange handle single
 * matches. Window overloads search from a pointer offset by startIndex and add startIndex back, so
 * every returned index is a buffer position. The file also pads or cuts the length, finds the
 * first zero char, builds strings from the live chars, trims the edges through PChar, and keeps a
 * case-table choice as bits of _flags.
 */
using System;
using global::LorviTro.Lit;
using global::LorviTro.Mem;
using global::LorviTro.Txt;

namespace LorviTro.Col
{

public sealed partial class Chars
{
    /// <summary>
    /// Removes all the arr matches, starting from startIndex and to The end.
    /// </summary>
    /// <param name="arr">The array to search and remove.</param>
    /// <param name="startIndex">The array index to start.</param>
    /// <returns>The times removed.</returns>
    public unsafe int RemoveAll(char[] arr,int startIndex)
    {
        // startIndex may equal _size. That gives an empty tail, which returns 0 below instead of
        // throwing.
        if(startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int s,m;

        // s is the length of the tail from startIndex to the end, and it is the only part that
        // gets searched.
        s = _size-startIndex;

        if(s == 0 || s < (m = arr.Length))
            return 0;

        fixed(char* pt = _items)
            fixed(char* parr = arr){

                char *pu = pt+startIndex;
                // Only the tail is compacted and nothing lies after it, so no chars need moving.
                // The buffer shrinks by the matches times the sequence length; for example, 3
                // matches of 2 chars lower _size by 6.
                int times=
                    Comp.Remove(false,pu,pu,pu,s,out s,
                                parr,m,false,false);
                if(times != 0)
                    _size -= times*m;

                return times;
            }
    }
    /// <summary>
    /// Removes all the arr matches, starting from startIndex and The count.
    /// </summary>
    /// <param name="arr">The array to search and remove.</param>
    /// <param name="startIndex">The array index to start.</param>
    /// <param name="count">The count.</param>
    /// <returns>The times removed.</returns>
    public unsafe int RemoveAll(char[] arr,int startIndex,int count)
    {
        // The window from startIndex to startIndex+count must lie inside the live chars. A count
        // of 0 is valid and removes nothing.
        if(startIndex+count > _size || startIndex < 0 || count < 0)
            throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int num;
        
        if(count == 0 || count < (num = arr.Length))
            return 0;

        fixed(char* pt = _items)
            fixed(char* parr = arr){

                int c;
                char *pu = pt+startIndex;

                // c receives the compacted length of the window only. The chars after the window
                // are still at their old place at this point.
                int times=Comp.Remove(false,pu,pu,pu,count,out c,
                                      parr,num,false,false);
                if(times != 0){
                    // Slides the chars that follow the window left to close the gap. For example,
                    // with _size 20, startIndex 5, count 10 and one 3-char match, c is 7, so the 5
                    // trailing chars move from index 15 to index 12 and _size drops to 17.
                    General.Copy(pu+count,pu+c,
                                 _size-(startIndex+count));
                    _size -= times*num;
                }
                return times;
            }
    }
    /// <summary>
    /// Removes all the pf matches, starting from array index 0 and to the end.
    /// </summary>
    /// <param name="pf">The pointer found to search and remove.</param>
    /// <param name="lf">The length of pf.</param>
    /// <returns>The times removed.</returns>
    public unsafe int RemoveAll(char* pf,int lf)
    {
        // Same steps as the array overload, but the caller gives lf and must keep pf readable for
        // lf chars during the call.
        if(_size == 0 || _size < lf)
            return 0;

        fixed(char* pt = _items){
            int res = Comp.Remove(false,pt,pt,pt,_size,out _size,pf,lf,false,false);
            return res;
        }
    }
    /// <summary>
    /// Removes all the pf matches, starting from startIndex and to the end.
    /// </summary>
    /// <param name="pf">The pointer found to search and remove.</param>
    /// <param name="lf">The length of pf.</param>
    /// <param name="startIndex">The array index to start.</param>
    /// <returns>The times removed.</returns>
    public unsafe int RemoveAll(char* pf,int lf,int startIndex)
    {
        if(startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int num;
        num = _size-startIndex;

        if(num == 0 || num < lf)
            return 0;

        fixed(char* pt = _items){

            char* pu = pt+startIndex;
            // The new tail length written to num is not read again. _size is lowered by times*lf,
            // which is zero when nothing matched.
            int times=Comp.Remove(false,pu,pu,pu,num,out num,pf,lf,false,false);
            _size -= times*lf;
            return times;
        }
    }
    /// <summary>
    /// Removes all the pf matches, starting from startIndex and the count.
    /// </summary>
    /// <param name="pf">The pointer found to search and remove.</param>
    /// <param name="lf">The length of pf.</param>
    /// <param name="startIndex">The array index to start.</param>
    /// <param name="count">The count.</param>
    /// <returns>The times removed.</returns>
    public unsafe int RemoveAll(char* pf,int lf,int startIndex,int count)
    {
        if(startIndex+count > _size || startIndex < 0 || count < 0)
            throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if(count == 0 || count < lf)
            return 0;

        fixed(char* pt = _items){

            int c;
            char *pu = pt+startIndex;

            // The search and compaction stay inside the count chars starting at pu, so matches
            // that cross the window end are not removed.
            int times=Comp.Remove(false,pu,pu,pu,count,out c,pf,lf,false,false);
            if(times != 0){
                // Moves everything after the window down to pu+c so the buffer stays contiguous,
                // and then lowers _size by the removed chars.
                General.Copy(pu+count,pu+c,
                             _size-(startIndex+count));
                _size -= times*lf;
            }
            return times;
        }
    }
    #endregion
    #region RemoveLastOf()
    /// <summary>
    /// Removes the last of arr matches, starting from array index 0 and to The end.
    /// </summary>
    /// <param name="arr">The array to remove.</param>
    /// <returns>The index removed.</returns>
    public unsafe int RemoveLastOf(char[] arr)
    {
        int num;

        // -1 means nothing was removed. It covers both a buffer too short to match and a search
        // that finds nothing.
        if(_size == 0 || _size < (num = arr.Length))
            return -1;

        fixed(char* pt = _items)
            fixed(char* parr = arr){

                int index;

                // Comp.LastIndexOf gives the start of the rightmost match, or -1. RemoveRange then
                // cuts the num chars at that position, and the same position is returned.
                index=Comp.LastIndexOf(pt,_size,parr,num,false);

                if(index != -1)
                    RemoveRange(index,num);

                return index;
            }
    }
    /// <summary>
    /// Removes the last of arr matches, starting from the startIndex.
    /// </summary>
    /// <param name="arr">The array to remove.</param>
    /// <param name="startIndex">The array index to start.</param>
    /// <returns>The index removed.</returns>
    public unsafe int RemoveLastOf(char[] arr,int startIndex)
    {
        if(startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int s,num;

        s = _size-startIndex;

        if(s == 0 || s < (num = arr.Length))
            return -1;

        fixed(char* pt = _items)
            fixed(char* parr = arr){

                int index;

                // The search runs relative to pt+startIndex, so startIndex is added back before
                // RemoveRange. For example, startIndex 4 and a match at 3 in the tail removes and
                // returns index 7.
                index=Comp.LastIndexOf(pt+startIndex,s,parr,num,false);

                if(index != -1)
                    RemoveRange(index += startIndex,num);

                return index;
            }
    }
    /// <summary>
    /// Removes the last of arr matches, starting from the startIndex and The count.
    /// The index returned is the original.
    /// </summary>
    /// <param name="arr">The array to remove.</param>
    /// <param name="startIndex">The array index to start.</param>
    /// <param name="count">The count.</param>
    /// <returns>The index removed.</returns>
    public unsafe int RemoveLastOf(char[] arr,int startIndex,int count)
    {
        if(startIndex+count > _size || startIndex < 0 || count < 0)
            throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int num;
        
        if(count == 0 || count < (num = arr.Length))
            return -1;

        fixed(char* pt = _items)
            fixed(char* parr = arr){

                int index;

                // The search length is count, not the tail length, so only matches lying wholly
                // inside the window can be found and removed.
                index = Comp.LastIndexOf(pt+startIndex,count,parr,num,false);

                if(index != -1)
                    RemoveRange(index += startIndex,num);

                return index;
            }
    }
    /// <summary>
    /// Removes the last of pf matches, starting from array index 0 and to the end.
    /// </summary>
    /// <param name="pf">The pointer found to remove.</param>
    /// <param name="lf">The length of pf.</param>
    /// <returns>The index removed.</returns>
    public unsafe int RemoveLastOf(char* pf,int lf)
    {
        if(_size == 0 || _size < lf)
            return -1;

        fixed(char* pt = _items){

            int index;

            // Pointer form of the whole-buffer case: the rightmost lf-char match of pf is cut, and
            // its index is returned.
            index=Comp.LastIndexOf(pt,_size,pf,lf,false);
            if(index != -1)
                RemoveRange(index,lf);

            return index;
        }
    }
    /// <summary>
    /// Removes the last of pf matches, starting from the startIndex.
    /// </summary>
    /// <param name="pf">The pointer found remove.</param>
    /// <param name="lf">The length of pf.</param>
    /// <param name="startIndex">The array index to start.</param>
    /// <returns>The index removed.</returns>
    public unsafe int RemoveLastOf(char* pf,int lf,int startIndex)
    {
        if(startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int num = _size-startIndex;

        if(num == 0 || num < lf)
            return -1;

        fixed(char* pt = _items){

            int index;
            // num is the tail length here, and the relative match index is shifted by startIndex
            // before removal.
            index = Comp.LastIndexOf(pt+startIndex,num,pf,lf,false);

            if(index != -1)
                RemoveRange(index += startIndex,lf);

            return index;
        }
    }
    /// <summary>
    /// Removes the last of pf matches, starting from the startIndex and The count.
    /// </summary>
    /// <param name="pf">The pointer found to remove.</param>
    /// <param name="lf">The length of pf.</param>
    /// <param name="startIndex">The array index to start.</param>
    /// <param name="count">The count.</param>
    /// <returns>The index is removed.</returns>
    public unsafe int RemoveLastOf(char* pf,int lf,int startIndex,int count)
    {
        if(startIndex+count > _size || startIndex < 0 || count < 0)
            throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if(count == 0 || count < lf)
            return -1;

        fixed(char* pt = _items){

            int index;
            // The window search is bounded by count, and the returned index is a buffer position,
            // not a window offset.
            index = Comp.LastIndexOf(pt+startIndex,count,pf,lf,false);

            if(index != -1)
                RemoveRange(index += startIndex,lf);

            return index;
        }
    }
    #endregion
    #region RemoveOf()
    /// <summary>
    /// Removes the first arr match, starting from index 0.
    /// </summary>
    /// <param name="arr">The array to remove.</param>
    /// <returns>The index removed.</returns>
    public unsafe int RemoveOf(char[] arr)
    {
        int num;

        if(_size == 0 || _size < (num = arr.Length))
            return -1;

        fixed(char* pt = _items)
            fixed(char* parr = arr){

                // Comp.IndexOf finds the leftmost match, and RemoveRange cuts its num chars. The
                // match position is returned, or -1 when there is none.
                int index = Comp.IndexOf(pt,_size,parr,num,false);

                if(index != -1)
                    RemoveRange(index,num);

                return index;
            }
    }
    /// <summary>
    /// Removes the arr match, starting from startIndex.
    /// </summary>
    /// <param name="arr">The array to remove.</param>
    /// <param name="startIndex">The array index to start.</param>
    /// <returns>The index removed.</returns>
    public unsafe int RemoveOf(char[] arr,int startIndex)
    {
        if(startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int s,num;

        s = _size-startIndex;

        if(s == 0 || s < (num = arr.Length))
            return -1;

        fixed(char* pt = _items)
            fixed(char* parr = arr){

                int index;

                // The relative result from the offset search gets startIndex added, so both
                // RemoveRange and the caller see a buffer index.
                index = Comp.IndexOf(pt+startIndex,s,parr,num,false);

                if(index != -1)
                    RemoveRange(index += startIndex,num);

                return index;
            }
    }
    /// <summary>
    /// Removes the arr match, starting from startIndex to The count.
    /// </summary>
    /// <param name="arr">The array to remove.</param>
    /// <param name="startIndex">The array index to start.</param>
    /// <param name="count">The count.</param>
    /// <returns>The index removed.</returns>
    public unsafe int RemoveOf(char[] arr,int startIndex,int count)
    {
        if(startIndex+count > _size || startIndex < 0 || count < 0)
            throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int num;
        
        if(count == 0 || count < (num = arr.Length))
            return -1;

        fixed(char* pt = _items)
            fixed(char* parr = arr){

                int index;

                // Only the first match fully inside the count-char window is removed.
                index = Comp.IndexOf(pt+startIndex,count,parr,num,false);

                if(index != -1)
                    RemoveRange(index += startIndex,num);

                return index;
            }
    }
    /// <summary>
    /// Removes the pf match, starting from array index 0.
    /// </summary>
    /// <param name="pf">The pointer found to remove.</param>
    /// <param name="lf">The length of pf.</param>
    /// <returns>The index removed.</returns>
    public unsafe int RemoveOf(char* pf,int lf)
    {
        if(_size == 0 || _size < lf)
            return -1;

        fixed(char* pt = _items){

            // Pointer form: the leftmost lf-char match of pf in the whole buffer is cut, and its
            // index is returned.
            int index = Comp.IndexOf(pt,_size,pf,lf,false);

            if(index != -1)
                RemoveRange(index,lf);

            return index;
        }
    }
    /// <summary>
    /// Removes the pf match, from startIndex.
    /// </summary>
    /// <param name="pf">The pointer found to remove.</param>
    /// <param name="lf">The length of pf.</param>
    /// <param name="startIndex">The array index to start.</param>
    /// <returns>The index removed.</returns>
    public unsafe int RemoveOf(char* pf,int lf,int startIndex)
    {
        if(startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int num = _size-startIndex;

        if(num == 0 || num < lf)
            return -1;

        fixed(char* pt = _items){

            int index;
            // Searches the tail from startIndex, then maps the result back to a buffer index.
            index = Comp.IndexOf(pt+startIndex,num,pf,lf,false);

            if(index != -1)
                RemoveRange(index += startIndex,lf);

            return index;
        }
    }
    /// <summary>
    /// Removes the pf match, from startIndex to The count.
    /// The index returned is the original.
    /// </summary>
    /// <param name="pf">The pointer search to remove.</param>
    /// <param name="lf">The length of pf.</param>
    /// <param name="startIndex">The array index to start.</param>
    /// <param name="count">The count.</param>
    /// <returns>The index removed.</returns>
    public unsafe int RemoveOf(char* pf,int lf,int startIndex,int count)
    {
        if(startIndex+count > _size || startIndex < 0 || count < 0)
            throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if(count == 0 || count < lf)
            return -1;

        fixed(char* pt = _items){

            int index;
            // The match must end within the window; the returned index counts from the buffer
            // start.
            index = Comp.IndexOf(pt+startIndex,count,pf,lf,false);

            if(index != -1)
                RemoveRange(index += startIndex,lf);

            return index;
        }
    }
    #endregion
    #region ReplaceAll()
    public unsafe int ReplaceAll(char[] f,char[] r)
    {
        int lr;
        lr = r.Length;
        // An empty replacement makes this a plain removal, so RemoveAll does the work and its
        // match count is returned.
        if(lr == 0)
            return RemoveAll(f);

        int lf;
        lf = f.Length;

        // An empty search sequence returns 0 here, before anything is pinned or searched.
        if(lf == 0 || _size < lf)
            return 0;

        fixed(char* pf = f)
            fixed(char* pr = r){

                int res=ReplaceAll(pf,lf,pr,lr);
                return res;
            }
    }
    public int ReplaceAll(char[] f,char[] r,int startIndex)
    {
        // The window is the whole tail, _size-startIndex chars.
        return ReplaceAll(f,r,startIndex,_size-startIndex);
    }
    public unsafe int ReplaceAll(char[] f,char[] r,int startIndex,int count)
    {
        int lr;
        lr = r.Length;
        // An empty replacement turns into removal over the same window.
        if(lr == 0)
            return RemoveAll(f,startIndex,count);

        int lf;
        lf = f.Length;

        if(lf == 0 || count < lf)
            return 0;

        fixed(char* pf = f)
            fixed(char* pr = r){

                int res=ReplaceAll(pf,lf,pr,lr,startIndex,count);
                return res;
            }
    }
    /// <summary>
    /// Replace all the matches.
    /// </summary>
    /// <param name="pf">The pointer found to replace.</param>
    /// <param name="lf">The length of pf.</param>
    /// <param name="pr">The pointer to replace.</param>
    /// <param name="lr">The length of pr.</param>
    /// <returns>The times replaced.</returns>
    public unsafe int ReplaceAll(char* pf,int lf,char* pr,int lr)
    {
        // lf below 1 returns 0, so an empty search sequence never reaches Comp.
        if(_size == 0 || lf < 1 || _size < lf)
            return 0;

        fixed(char* pt = _items){

            int times = 0;

            // When the replacement is not longer than the match, the result fits in the current
            // buffer and is rewritten in place. Only longer replacements need the match list and
            // possibly a bigger array.
            if(lf >= lr){

                // With equal lengths, each match is overwritten char for char and _size does not
                // change.
                if(lf == lr)
                    times = Comp.ReplaceEqual(pt,pt,_size,pf,pr,lf,false);
                else
                    times=
                        Comp.ReplaceMinor(false,pt,pt,pt,_size,out _size,
                                          pf,lf,pr,lr,false,false);

                return times;
            }

            Ints table;
            // Comp.Locations records the start of every match in an Ints table. A null table or an
            // empty one means there is nothing to replace, and the buffer is left untouched.
            if((table=Comp.Locations(null,0,pt,_size,pf,lf,false)) == null || (times=table.Length) == 0)
                return 0;

            int size;
            // Each match grows the text by lr-lf chars. For example, _size 10, lf 2, lr 5 and 3
            // matches give 3*3+10 = 19.
            size = (lr-lf)*times+_size;

            // When the capacity cannot hold the new size, newArraySum is called with the extra
            // char count (9 in the example above). ReplaceLocations then writes the rewritten text
            // from the old buffer into the new array, which becomes _items.
            if(_cap < size){

                char[] arrBuffer;

                arrBuffer=newArraySum(size-_size);

                fixed(char* pa = arrBuffer)
                    fixed(int* pv = table.Array)
                        Comp.ReplaceLocations(pv,times,pt,_size,pa,lf,pr,lr,false,false);

                _items = arrBuffer;
            }
            else
                fixed(int* pv = table.Array)
                    Comp.ReplaceLocations(pv,
                                          times,pt,_size,pt,lf,
                                          pr,lr,
                                          false,false);
            // _size is set only after the rewrite, because ReplaceLocations needed the old length
            // as its source length.
            _size = size;
            return times;
        }
    }
    public unsafe int ReplaceAll(char* pf,int lf,char* pr,int lr,int startIndex)
    {
        // The window runs from startIndex to the end of the live chars.
        return ReplaceAll(pf,lf,pr,lr,startIndex,_size-startIndex);
    }
    public unsafe int ReplaceAll(char* pf,int lf,char* pr,int lr,int startIndex,int count)
    {
        // The window must fit inside the live chars, with a non-negative start and count.
        if(startIndex+count > _size || startIndex < 0 || count < 0)
            throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if(count == 0 || lf < 1 || count < lf)
            return 0;

        fixed(char* pt = _items){

            char *pu;
            pu = pt+startIndex;

            int times = 0;
            int l;

            if(lf >= lr){

                if(lf == lr)
                    times = Comp.ReplaceEqual(pu,pu,count,
                                              pf,pr,lf,false);
                else{
                    // l receives the compacted length of the window. The rest of the buffer has
                    // not moved yet.
                    if((times=Comp.ReplaceMinor(false,pu,pu,pu,
                                                count,out l,
                                                pf,lf,pr,lr,false,false)) != 0){

                        // The chars after the window move down to pu+l, and _size drops by the
                        // chars saved. For example, count 10 with two 3-char matches replaced by 1
                        // char each gives l 6, so _size is lowered by 4.
                        General.Copy(pu+count,pu+l,
                                     _size-(startIndex+count));
                        _size -= count-l;
                    }
                }

                return times;
            }

            Ints table;
            // Matches are collected only inside the count-char window, so text after the window is
            // never replaced.
            if((table=Comp.Locations(null,0,pu,count,pf,lf,false)) == null || (times=table.Length) == 0)
                return 0;

            int size;
            // Same growth formula as the whole-buffer version, counting only the matches in the
            // window.
            size = (lr-lf)*times+_size;

            if(_cap < size){

                char[] arrBuffer;
                arrBuffer=newArraySum(size-_size);

                fixed(char* pa = arrBuffer){
                    // The new array first gets the untouched prefix before startIndex, because
                    // ReplaceLocations writes only from pa+startIndex onward.
                    General.Copy(pt,pa,startIndex);

                    // The source length is the full tail, _size-startIndex, not count. That way
                    // the chars after the window are carried into the output behind the replaced
                    // part.
                    fixed(int* pv = table.Array)
                        Comp.ReplaceLocations(pv,times,pu,_size-startIndex,
                                              pa+startIndex,lf,pr,lr,false,false);
                }
                _items = arrBuffer;
            }
            else
                fixed(int* pv = table.Array)
                    Comp.ReplaceLocations(pv,times,pu,_size-startIndex,pu,lf,pr,lr,false,false);

            _size = size;
            return times;
        }
    }
    #endregion
    #region ReplaceOf()
    public unsafe int ReplaceOf(char[] f,char[] r)
    {
        int lf;

        // Unlike ReplaceAll, an empty r is not routed to removal; it still goes to ReplaceRange.
        if(_size == 0 || _size < (lf=f.Length))
            return -1;

        fixed(char* pt = _items)
            fixed(char* pf = f){

                // Finds the leftmost match and passes its position, the match length lf and r to
                // ReplaceRange. The match position is returned, or -1.
                int index = Comp.IndexOf(pt,_size,pf,lf,false);

                if(index != -1)
                    ReplaceRange(index,lf,r);

                return index;
            }
    }
    public unsafe int ReplaceOf(char[] f,char[] r,int startIndex)
    {
        if(startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int s,lf;

        s = _size-startIndex;

        if(s == 0 || s < (lf=f.Length))
            return -1;

        fixed(char* pt = _items)
            fixed(char* pf = f){

                int index;

                // Searches the tail from startIndex, then adds startIndex so ReplaceRange gets a
                // buffer index.
                index = Comp.IndexOf(pt+startIndex,s,pf,lf,false);

                if(index != -1)
                    ReplaceRange(index += startIndex,lf,r);

                return index;
            }
    }
    public unsafe int ReplaceOf(char[] f,char[] r,int startIndex,int count)
    {
        if(startIndex+count > _size || startIndex < 0 || count < 0)
            throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int lf;
        if(count == 0 || count < (lf=f.Length))
            return -1;
    
        fixed(char* pt = _items)
            fixed(char* pf = f){

                int index;

                // Only the first match lying wholly inside the window is replaced; the returned
                // index counts from the buffer start.
                index = Comp.IndexOf(pt+startIndex,count,pf,lf,false);

                if(index != -1)
                    ReplaceRange(index += startIndex,lf,r);

                return index;
            }
    }
    public unsafe int ReplaceOf(char* pf,int lf,char* pr,int lr)
    {
        if(_size == 0 || _size < lf)
            return -1;

        fixed(char* pt = _items){

            // Pointer form: the leftmost lf-char match is replaced by the lr chars at pr.
            int index = Comp.IndexOf(pt,_size,pf,lf,false);

            if(index != -1)
                ReplaceRange(index,lf,pr,lr);

            return index;
        }
    }
    public unsafe int ReplaceOf(char* pf,int lf,char* pr,int lr,int startIndex)
    {
        if(startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int s;
        s = _size-startIndex;

        if(s == 0 || s < lf)
            return -1;

        fixed(char* pt = _items){

            int index;

            // The relative match index from the tail search is shifted to a buffer index before
            // replacing.
            index = Comp.IndexOf(pt+startIndex,s,pf,lf,false);

            if(index != -1)
                ReplaceRange(index += startIndex,lf,pr,lr);

            return index;
        }
    }
    public unsafe int ReplaceOf(char* pf,int lf,char* pr,int lr,int startIndex,int count)
    {
        if(startIndex+count > _size || startIndex < 0 || count < 0)
            throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if(count == 0 || count < lf)
            return -1;

        fixed(char* pt = _items){

            int index;

            // The search is bounded by count, so a match crossing the window end is not replaced.
            index = Comp.IndexOf(pt+startIndex,count,pf,lf,false);

            if(index != -1)
                ReplaceRange(index += startIndex,lf,pr,lr);

            return index;
        }
    }
    #endregion
    #region ReplaceLastOf()
    public unsafe int ReplaceLastOf(char[] f,char[] r)
    {
        int lf;

        if(_size == 0 || _size < (lf = f.Length))
            return -1;

        fixed(char* pt = _items)
            fixed(char* pf = f){

                // Comp.LastIndexOf picks the rightmost match, which ReplaceRange replaces with r.
                // Its start index is returned, or -1.
                int index = Comp.LastIndexOf(pt,_size,pf,lf,false);

                if(index != -1)
                    ReplaceRange(index,lf,r);

                return index;
            }
    }
    public unsafe int ReplaceLastOf(char[] f,char[] r,int startIndex)
    {
        if(startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int lf,s;

        s = _size-startIndex;

        if(s == 0 || s < (lf = f.Length))
            return -1;

        fixed(char* pt = _items)
            fixed(char* pf = f){
        
                int index;

                // The rightmost match in the tail is replaced, and its relative index is shifted
                // by startIndex.
                index = Comp.LastIndexOf(pt+startIndex,s,pf,lf,false);

                if(index != -1)
                    ReplaceRange(index += startIndex,lf,r);

                return index;
            }
    }
    public unsafe int ReplaceLastOf(char[] f,char[] r,int startIndex,int count)
    {
        if(startIndex+count > _size || startIndex < 0 || count < 0)
            throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int lf;
        if(count == 0 || count < (lf=f.Length))
            return -1;

        fixed(char* pt = _items)
            fixed(char* pf = f){

                int index;

                // Only the last match lying wholly inside the window is replaced.
                index = Comp.LastIndexOf(pt+startIndex,count,pf,lf,false);

                if(index != -1)
                    ReplaceRange(index += startIndex,lf,r);

                return index;
            }
    }
    public unsafe int ReplaceLastOf(char* pf,int lf,char* pr,int lr)
    {
        if(_size == 0 || _size < lf)
            return -1;

        fixed(char* pt = _items){

            // Pointer form: the rightmost lf-char match is replaced by the lr chars at pr.
            int index = Comp.LastIndexOf(pt,_size,pf,lf,false);

            if(index != -1)
                ReplaceRange(index,lf,pr,lr);

            return index;
        }
    }
    public unsafe int ReplaceLastOf(char* pf,int lf,char* pr,int lr,int startIndex)
    {
        if(startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException("startIndex",startIndex,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        int s;

        s = _size-startIndex;

        if(s == 0 || s < lf)
            return -1;

        fixed(char* pt = _items){

            int index;

            // Searches the tail from startIndex and returns the buffer index of the replaced
            // match.
            index = Comp.LastIndexOf(pt+startIndex,s,pf,lf,false);

            if(index != -1)
                ReplaceRange(index += startIndex,lf,pr,lr);

            return index;
        }
    }
    public unsafe int ReplaceLastOf(char* pf,int lf,char* pr,int lr,int startIndex,int count)
    {
        if(startIndex+count > _size || startIndex < 0 || count < 0)
            throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if(count == 0 || count < lf)
            return -1;

        fixed(char* pt = _items){

            int index;

            // The window search is bounded by count; the result is a buffer position, or -1.
            index = Comp.LastIndexOf(pt+startIndex,count,pf,lf,false);

            if(index != -1)
                ReplaceRange(index += startIndex,lf,pr,lr);

            return index;
        }
    }
    #endregion
    #region NormalizeLength()
    /// <summary>
    /// Normalizes the length.
    /// </summary>
    /// <param name="length">The length of array.</param>
    /// <param name="fill">The fill.</param>
    /// <param name="fillLeft">If is true then fill on Left space, else fill on right space.</param>
    public void NormalizeLength(int length,char fill,bool fillLeft)
    {
        // The buffer already has the wanted length, so nothing changes.
        if(_size == length)
            return;

        if(_size > length && length >= 0){
            // Cutting only lowers _size; the chars past the new length stay in _items and are not
            // cleared. For example, _size 8 and length 5 leave _size at 5.
            _size = length;
            return;
        }

        if(length < 0)
            throw new ArgumentOutOfRangeException("length",length,Errors.NEGATIVE);
        
        // Starting from empty, the whole length is fill chars, so the padding side does not
        // matter.
        if(_size == 0){
            Append(fill,length);
            return;
        }

        // Padding on the right appends length-_size fill chars; for example, _size 3 and length 7
        // append 4.
        if(fillLeft == false){
            Append(fill,length-_size);
            return;
        }

        // Padding on the left inserts the same count at index 0, which shifts the existing chars
        // right.
        Insert(0,fill,length-_size);
    }
    #endregion
    public Chars(int cap,bool appendExact,bool unix,TableCase tableCase):this(cap)
    {
        // The table-case field is bits 2048 and 4096 (mask 6144), and 512 is set in every branch.
        // So Normal is 512+2048, Turkish is 512+4096 and Invariant is 512+6144. An unlisted value
        // leaves the field clear, and the TableCase getter resolves it later.
        switch(tableCase){

            default:_flags = 512u; break;
            case TableCase.Normal: _flags = 2560u; break;
            case TableCase.Turkish:_flags = 4608u; break;
            case TableCase.Invariant:_flags = 6656u; break;
        }
        // appendExact and unix add separate bits, 256 and 1024. None of the switch values contain
        // these bits, so += works as setting them.
        if(appendExact == true)
            _flags += 256u;
        if(unix == true)
            _flags += 1024u;
    }
    public Chars(bool appendExact,bool unix,TableCase tableCase)
    {
        // Same flag setup as the constructor above, but without chaining to this(cap).
        switch(tableCase){

            default:_flags = 512u; break;
            case TableCase.Normal: _flags = 2560u; break;
            case TableCase.Turkish:_flags = 4608u; break;
            case TableCase.Invariant:_flags = 6656u; break;
        }
        if(appendExact == true)
            _flags += 256u;
        if(unix == true)
            _flags += 1024u;
    }
    /// <summary>
    /// Gets or sets the table char default.
    /// </summary>
    public TableCase TableCase
    {
        get{
            // Reads only the two case bits. Each of the three non-zero combinations maps to one
            // table.
            switch(_flags & 6144u){

                case 2048u:return TableCase.Normal;
                case 4096u:return TableCase.Turkish;
                case 6144u:return TableCase.Invariant;

                // Both bits clear means no table was stored. The current one from
                // Texts.TableCurrent is taken and its bits are written into _flags, so later reads
                // hit the cases above. += is exact here because the field is known to be zero.
                default:

                    switch(Texts.TableCurrent){
                    
                        case TableCase.Normal:
                            _flags += 2048u;
                            return TableCase.Normal;
                        case TableCase.Turkish:
                            _flags += 4096u;
                            return TableCase.Turkish;
                    }
                    // Any current table other than Normal or Turkish is stored and reported as
                    // Invariant.
                    _flags += 6144u;
                    return TableCase.Invariant;
            }
        }
        set{

            // Clears the field first so the additions below set it cleanly. A value outside the
            // three cases leaves it clear, and the next get then falls back to Texts.TableCurrent.
            _flags &= ~6144u;

            switch(value){default:return;

                case TableCase.Normal:_flags += 2048u;return;
                case TableCase.Turkish:_flags += 4096u;return;
                case TableCase.Invariant:_flags += 6144u;return;
            }
        }
    }
    #region StrLen()
    /// <summary>
    /// Gets the count of chars while not is zero.
    /// Stop when is '\0' or equal to Length.
    /// If the set length argument is true and the count returned
    /// is not equal to Length.
    /// Then set Length to the count returned.
    /// </summary>
    /// <param name="setLength">True for set Length if it is incorrect.</param>
    public unsafe int StrLen(bool setLength)
    {
        int size;
        size = _size;

        int i;
        i = 0;

        // Scans from index 0 and stops at the first '\0' or at _size. For example, "ab\0cd" with
        // _size 5 gives 2, and text with no zero gives _size.
        if(size != 0)
            fixed(char* pt = _items)
                while(true){

                    if(pt[i] == '\0')
                        break;

                    if(++i == size)
                        break;
                }

        // With setLength, the live length is cut to the zero position. It can never grow, because
        // i is at most size.
        if(setLength == true && i != size)
            _size = i;

        return i;
    }
    #endregion
    #region ToString()
    public override unsafe string ToString()
    {
        // An empty buffer returns Others.Empty without pinning anything.
        if(_size == 0)
            return Others.Empty;

        // Mutables.Create builds the string from the first _size chars of the pinned buffer, so
        // unused capacity never appears in the result.
        fixed(char* pt = _items)
            return Mutables.Create(pt,_size);
    }
    public unsafe string ToString(int count)
    {
        // count may equal _size to get the whole text; the chars are always taken from index 0.
        if(count < 0 || count > _size)
            throw new ArgumentOutOfRangeException("count",count,Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if(count == 0)
            return Others.Empty;

        fixed(char* pt = _items)
            return Mutables.Create(pt,count);
    }
    public unsafe string ToString(int startIndex,int count)
    {
        // The window must fit inside the live chars. A count of 0 yields Others.Empty even when
        // startIndex equals _size.
        if(startIndex < 0 || count < 0 || startIndex+count > _size)
            throw new ArgumentOutOfRangeException("startIndex,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        if(count == 0)
            return Others.Empty;

        // The string starts at pt+startIndex and holds count chars.
        fixed(char* pt = _items)
            return Mutables.Create(pt+startIndex,count);
    }
    #endregion
    #region Trim()
    public void Trim()
    {
        // Trims both edges using PChar's two-sided rule set.
        Trim(true,true);
    }
    /// <summary>
    /// Removes the chars non printable of Left and/or Right.
    /// </summary>
    /// <param name="left">Remove the non-printable characters of Left.</param>
    /// <param name="right">Remove the non-printable characters of Right.</param>
    public unsafe void Trim(bool left,bool right)
    {
        if(_size == 0)
            return;

        fixed(char* pt = _items){

            // PChar describes the kept span: Pointer is its first char inside the buffer and
            // Length is its size.
            PChar pc=new PChar(pt,_size,left,right);

            // Work is done only when something was trimmed. If left trimming moved the start, the
            // kept chars are copied down to index 0; for example, a span at pt+2 with Length 2
            // moves to the front and _size becomes 2. An all-trimmed buffer skips the copy and
            // ends with _size 0.
            if(pc.Length != _size){
                if(pc.Length != 0)
                    if(pc.Pointer != pt)
                        General.Copy(pc.Pointer,pt,pc.Length);

                _size = pc.Length;
            }
        }
    }
    /// <summary>
    /// Removes the non-printable chars of Left and/or Right.
    /// </summary>
    /// <param name="left">Remove the non-printable chars of Left.</param>
    /// <param name="right">Remove the non-printable chars of Right.</param>
    public unsafe void Trim(bool left,bool right,bool sp,bool lat1,bool uni,bool tab,bool crlf,bool control)
    {
        if(_size == 0)
            return;

        fixed(char* pt = _items){

            PChar pc;
            // The six extra flags are passed straight to PChar together with the sides. The kept
            // span is then moved and sized as in the other overloads.
            pc=new PChar(pt,_size,left,right,sp,lat1,uni,tab,crlf,control);

            if(pc.Length != _size){
                if(pc.Length != 0)
                    if(pc.Pointer != pt)
                        General.Copy(pc.Pointer,pt,pc.Length);

                _size = pc.Length;
            }
        }
    }
    /// <summary>
    /// Removes the pointer trimming match if is Left and/or Right.
    /// </summary>
    /// <param name="pTrim">The pointer trimming that the search to remove.</param>
    /// <param name="lTrim">The pointer length.</param>
    /// <param name="left">Remove the pointer trimming match if is Left.</param>
    /// <param name="right">Remove the pointer trimming match if is Right.</param>
    public unsafe void Trim(char* pTrim,int lTrim,bool left,bool right)
    {
        if(_size == 0)
            return;

        fixed(char* pt = _items){

            // The caller's lTrim chars at pTrim go to PChar, and the span it reports is moved to
            // index 0 if needed before _size is updated.
            PChar pc=new PChar(pt,_size,pTrim,lTrim,left,right);

            if(pc.Length != _size){
                if(pc.Length != 0)
                    if(pc.Pointer != pt)
                        General.Copy(pc.Pointer,pt,pc.Length);

                _size = pc.Length;
            }
        }
    }
    /// <summary>
    /// Removes the char trimming match if is left and/or right.
    /// </summary>
    /// <param name="left">Remove the char trimming match if is left.</param>
    /// <param name="right">Remove the char trimming match if is right.</param>
    /// <param name="cTrim">The trimming.</param>
    public unsafe void Trim(bool left,bool right,char[] cTrim)
    {
        if(_size == 0)
            return;

        int ltrim;
        ltrim = cTrim.Length;
        // An empty trim set cannot remove anything, so the call returns before pinning.
        if(ltrim == 0)
            return;

        fixed(char* pt = _items)
            fixed(char* ptrim = cTrim){

                PChar pc;
                pc=new PChar(pt,_size,ptrim,ltrim,left,right);

                if(pc.Length != _size){
                    if(pc.Length != 0)
                        if(pc.Pointer != pt)
                            General.Copy(pc.Pointer,pt,pc.Length);

                    _size = pc.Length;
                }
            }
    }
    /// <summary>
    /// Removes the char matches of group if is Left or Right or both.
    /// </summary>
    /// <param name="left">Remove the match if is Left.</param>
    /// <param name="right">Remove match if is Right.</param>
    /// <param name="group">The group of chars.</param>
    /// <param name="pch">The character pointer.</param>
    /// <param name="lch">The length of character pointer.</param>
    public unsafe void Trim(CharGroup group,char* pch,int lch,bool left,bool right)
    {
        if(_size == 0)
            return;

        fixed(char* pt = _items){

            // group, together with the lch chars at pch, is passed to PChar, and the same
            // move-down-and-resize step follows.
            PChar pc=new PChar(pt,_size,group,pch,lch,left,right);

            if(pc.Length != _size){
                if(pc.Length != 0)
                    if(pc.Pointer != pt)
                        General.Copy(pc.Pointer,pt,pc.Length);

                _size = pc.Length;
            }
        }
    }
    #endregion
}
}
