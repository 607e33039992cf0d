/*
 * Runs in-place search, count, comparison, removal and replacement over the character buffer
 * _items, whose first _size characters are the live text, and adds line and culture-invariant
 * value appends and inserts. Each String method follows the same path. It validates its range,
 * returns early when the window is empty or shorter than the pattern, pins _items and the argument
 * with fixed, and hands raw pointers and lengths to Comp for exact character matching or to
 * TxtComp for matching chosen by an Ordinal value. Single-match edits find an index and then call
 * RemoveRange or ReplaceRange. Multi-match removals compact a window in place, shift any trailing
 * text and lower _size. Returned positions are buffer indexes, with -1 meaning no match.
 */
using LorviTro.Lit;
using LorviTro.Mem;
using System;

namespace LorviTro.Txt
{
    /// <summary>
    /// Manipula un string mutable, buffer dinámico, proporcionando funciones para editar eficientemente
    /// su contenido sin necesitar regenerar la copia de los datos (con grandes blocks contiguos de memoria)
    /// por cada edición.
    /// <para>=====================================================================================</para>
    /// <para>Append, realiza un concat de un String, unsafe o ArrayChar con el String actual.</para>
    /// <para>También realiza un append de los datos del parámetro tipo básico o object.</para>
    /// <para>=====================================================================================</para>
    /// <para>Equals... compara igualdad de dos parámetros variando la comparación por case o ordinal.</para>
    /// <para>=====================================================================================</para>
    /// <para>IndexOf y LastIndexOf retorna -1 si el parámetro no existe, si existe retorna el index.</para>
    /// <para>=====================================================================================</para>
    /// <para>Insert, realiza un Insert de un String, unsafe o ArrayChar hacia el String actual.</para>
    /// <para>=====================================================================================</para>
    /// <para>Remove... elimina el parámetro del o los contents del String actual según configuración.</para>
    /// <para>=====================================================================================</para>
    /// <para>Replace retorna -1 sino fue posible realizar el reemplazo.</para>
    /// </summary>
    public sealed partial class SB
    {
        #region Textual-Chars

        /// <summary>
        /// Elimina todos los Strings indicados por parámetro, reconstruyendo la memoria sobrante al comienzo de la memoria contigua.
        /// Retorna el número de items.
        /// </summary>
        public unsafe int RemoveAll(String str, int startIndex, int count)
        {
            // Rejects a window that starts before 0, has a negative length or runs past _size.
            // startIndex + count equal to _size is allowed, so the window may end exactly at the
            // last live character.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }        

            int strSize;            
            // Short-circuit evaluation means str.Length is read only when count is nonzero, so a
            // null str with count 0 returns 0 without throwing. A window shorter than the pattern
            // cannot hold a match, so nothing is removed and 0 is reported.
            if (count == 0 || count < (strSize = str.Length))
                { return 0; }

            // Pinning _items and str stops the garbage collector from moving either array while
            // raw pointers into them are used; the pointers are valid only inside this block.
            fixed (char* sbPtr = this._items, strPtr = str)
            {
                char* startPtr = sbPtr + startIndex;
                int size;
                // Comp.Remove works on the window alone, starting at startPtr. It returns the
                // number of matches taken out and, through size, the number of characters the
                // window holds after they are gone.
                int items = Comp.Remove(false, startPtr, startPtr, startPtr, count, out size, strPtr, strSize, false, false);

                // With no match the window is unchanged, so the tail move and the size change are
                // both skipped.
                if (items != 0)
                {
                    // The text after the window, _size - (startIndex + count) characters, moves
                    // from the old window end to the compacted window end so the buffer stays
                    // contiguous. Example: "aXXbXXcde" with _size 9, startIndex 0, count 7 and str
                    // "XX" gives 2 matches and size 3 ("abc"). The 2 tail characters "de" then
                    // move from position 7 to position 3.
                    General.Copy(startPtr + count, startPtr + size, _size - (startIndex + count));
                    // Each match takes out exactly strSize characters, so in the example _size
                    // drops by 2 * 2 = 4, from 9 to 5, leaving "abcde".
                    _size -= items*strSize;
                }

                // The result is a number of removals, not a position; 0 means the buffer was left
                // as it was.
                return items;
            }
        }

        /// <summary>
        /// Elimina el último o los últimos String y lo reconstruye buscando el primer item contiguo encontrado de memoria disponible.
        /// Retorna el index de inicio del último String encontrado.
        /// </summary>
        public unsafe int RemoveLastOf(String str)
        {
            // An empty buffer, or a pattern longer than the whole text, returns -1 before any
            // pinning. str.Length is not read when _size is 0, so a null str throws only on a
            // non-empty buffer.
            int strSize;
            if (_size == 0 || _size < (strSize = str.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                // Comp.LastIndexOf scans the whole live text with exact character matching and
                // yields the start of the last match, counted from the buffer start.
                int index = Comp.LastIndexOf(sbPtr, _size, strPtr, strSize, false);
                // RemoveRange deletes exactly strSize characters at the match. The returned index
                // is where the removed text began.
                if (index != -1)
                    { RemoveRange(index, strSize); }

                return index;
            }
        }

        /// <summary>
        /// Looks for the last exact match only from startIndex to the end of the buffer and removes
        /// it. startIndex may equal _size, which leaves an empty window and returns -1.
        /// </summary>
        public unsafe int RemoveLastOf(String str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            // itemSize is the length of the searched tail; with _size 10 and startIndex 4 it is 6.
            int itemSize = _size - startIndex;
            int strSize;
            if (itemSize == 0 || itemSize < (strSize = str.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                // The search runs on a pointer offset by startIndex, so the index it returns is
                // relative to that offset.
                int index = Comp.LastIndexOf(sbPtr + startIndex, itemSize, strPtr, strSize, false);
                if (index != -1)
                    { RemoveRange(index = index + startIndex, strSize); }

                return index;
            }
        }        

        /// <summary>
        /// Limits the search to the window [startIndex, startIndex + count) and removes the last
        /// exact match found inside it, returning its buffer position or -1.
        /// </summary>
        public unsafe int RemoveLastOf(String str, int startIndex, int count)
        {
            // Same range rule as the other windowed overloads: a negative startIndex or count, or
            // a window reaching past _size, throws ArgumentOutOfRangeException.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int strSize;           
            if (count == 0 || count < (strSize = str.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                // The window length count bounds the search, and the result is relative to sbPtr +
                // startIndex until it is shifted below.
                int index = Comp.LastIndexOf(sbPtr + startIndex, count, strPtr, strSize, false);
                if (index != -1)
                    { RemoveRange(index = index + startIndex, strSize); }

                return index;
            }
        }

        /// <summary>
        /// Elimina un String y lo reconstruye buscando el primer item contiguo encontrado de memoria disponible.
        /// </summary>
        public unsafe int RemoveOf(String str)
        {
            // Removes the first exact match in the whole buffer and returns its start, or -1 when
            // the buffer is empty, too short or holds no match.
            int strSize;            
            if (_size == 0 || _size < (strSize = str.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                // Comp.IndexOf gives the first match from the buffer start, so no offset is
                // needed.
                int index = Comp.IndexOf(sbPtr, _size, strPtr, strSize, false);
                if (index != -1)
                    { RemoveRange(index, strSize); }

                return index;
            }
        }

        /// <summary>
        /// Tail variant: searches from startIndex to the end for the first exact match. A
        /// startIndex equal to _size is legal and simply finds nothing.
        /// </summary>
        public unsafe int RemoveOf(String str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int itemSize = _size - startIndex;
            int strSize;
            if (itemSize == 0 || itemSize < (strSize = str.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                int index = Comp.IndexOf(sbPtr + startIndex, itemSize, strPtr, strSize, false);
                // The relative index is converted to a buffer position before RemoveRange, and
                // that position is what the caller gets back.
                if (index != -1)
                    { RemoveRange(index = index + startIndex, strSize); }

                return index;
            }
        }

        /// <summary>
        /// Window variant: only a match lying inside [startIndex, startIndex + count) is removed.
        /// </summary>
        public unsafe int RemoveOf(String str, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int strSize;
            if (count == 0 || count < (strSize = str.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                // count, not the rest of the buffer, is the searched length here, so text after
                // the window is never examined.
                int index = Comp.IndexOf(sbPtr + startIndex, count, strPtr, strSize, false);
                if (index != -1)
                    { RemoveRange(index = index + startIndex, strSize); }

                return index;
            }
        }

        /// <summary>
        /// Remplaza el String indicado por el segundo String, retornando el número de changes realizados.
        /// </summary>
        public unsafe int ReplaceAll(String f, String r)
        {
            // r.Length is read first, so a null r throws before anything else. An empty
            // replacement turns the call into a removal, and the result is then the count of
            // removed matches.
            int rSize = r.Length;
            if (rSize == 0)
            { return RemoveAll(f); }

            int fSize = f.Length;
            // An empty search string is treated as having no matches, and a buffer shorter than f
            // cannot contain it; both cases report 0 changes.
            if (fSize == 0 || _size < fSize)
            { return 0; }

            // Only the two argument strings are pinned here. The buffer itself is handled by the
            // pointer overload, which receives their lengths alongside the pointers, and its count
            // of changes is returned as is.
            fixed (char* fPtr = f, rPtr = r)
            {
                return ReplaceAll(fPtr, fSize, rPtr, rSize);
            }
        }

        /// <summary>
        /// The window is everything from startIndex to the end: with _size 12 and startIndex 5 it
        /// is 7 characters long.
        /// </summary>
        public int ReplaceAll(String f, String r, int startIndex)
        {
            return ReplaceAll(f, r, startIndex, _size - startIndex);
        }

        /// <summary>
        /// Remplaza el String indicado por el segundo String, retornando el número de changes realizados.
        /// </summary>
        public unsafe int ReplaceAll(String f, String r, int startIndex, int count)
        {
            // Same dispatch as the whole-buffer version. The removal path goes through
            // RemoveAll(String, int, int), which throws ArgumentOutOfRangeException for a bad
            // window.
            int rSize = r.Length;
            if (rSize == 0)
            { return RemoveAll(f, startIndex, count); }

            int fSize = f.Length;
            // A window shorter than f cannot hold it, so 0 changes are reported without touching
            // the buffer.
            if (fSize == 0 || count < fSize)
            { return 0; }

            fixed (char* fPtr = f, rPtr = r)
            {
                // The window bounds are passed on to the pointer overload, whose result is
                // returned unchanged.
                return ReplaceAll(fPtr, fSize, rPtr, rSize, startIndex, count);
            }
        }

        /// <summary>
        /// Remplaza el primer o los primeros String encontrado indicado por el segundo String.
        /// <para>Retorna -1 sino fue posible realizar el reemplazo.</para>
        /// </summary>
        public unsafe int ReplaceOf(String f, String r)
        {
            int strSize;            
            // f.Length is read only for a non-empty buffer, so an empty buffer returns -1 even for
            // a null f.
            if (_size == 0 || _size < (strSize = f.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = f)
            {
                // First exact match in the whole buffer.
                int index = Comp.IndexOf(sbPtr, _size, strPtr, strSize, false);
                // ReplaceRange swaps the strSize matched characters for r, which may be longer or
                // shorter, so the text after the match can shift. The returned index is the match
                // start, where r now begins.
                if (index != -1)
                    { ReplaceRange(index, strSize, r); }

                return index;
            }
        }

        /// <summary>
        /// Replaces the first exact match found from startIndex to the end, returning its buffer
        /// position or -1.
        /// </summary>
        public unsafe int ReplaceOf(String f, String r, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int itemSize = _size - startIndex;
            int fSize;
            if (itemSize == 0 || itemSize < (fSize = f.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, fPtr = f)
            {
                // Search on the tail only; the index comes back relative to startIndex.
                int index = Comp.IndexOf(sbPtr + startIndex, itemSize, fPtr, fSize, false);
                // Shifting by startIndex before ReplaceRange makes both the edit and the returned
                // value use buffer positions.
                if (index != -1)
                    { ReplaceRange(index = index + startIndex, fSize, r); }

                return index;
            }
        }

        /// <summary>
        /// Window variant of the first-match replacement; ranges are checked before any length
        /// test, so a bad window throws even for an empty f.
        /// </summary>
        public unsafe int ReplaceOf(String f, String r, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int fSize;
            if (count == 0 || count < (fSize = f.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, fPtr = f)
            {
                // Only count characters from startIndex are searched, so a match starting inside
                // the window but ending after it is not found.
                int index = Comp.IndexOf(sbPtr + startIndex, count, fPtr, fSize, false);
                if (index != -1)
                    { ReplaceRange(index = index + startIndex, fSize, r); }

                return index;
            }
        }

        /// <summary>
        /// Remplaza el último o los últimos String encontrado indicado por el segundo String.
        /// <para>Retorna -1 sino fue posible realizar el reemplazo.</para>
        /// </summary>
        public unsafe int ReplaceLastOf(String f, String r)
        {
            // Replaces the last exact match in the whole buffer and returns its start, or -1.
            int strSize;            
            if (_size == 0 || _size < (strSize = f.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = f)
            {
                // Comp.LastIndexOf picks the match closest to the end; with "abab" and "ab" it
                // returns 2, so only the second "ab" is replaced.
                int index = Comp.LastIndexOf(sbPtr, _size, strPtr, strSize, false);
                if (index != -1)
                    { ReplaceRange(index, strSize, r); }

                return index;
            }
        }

        /// <summary>
        /// Tail variant: the last exact match between startIndex and the end is replaced.
        /// </summary>
        public unsafe int ReplaceLastOf(String f, String r, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }            

            int itemSize = _size - startIndex;
            int fSize;
            if (itemSize == 0 || itemSize < (fSize = f.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, fPtr = f)
            {
                // The relative result of the tail search becomes a buffer position on the next
                // line before ReplaceRange uses it.
                int index = Comp.LastIndexOf(sbPtr + startIndex, itemSize, fPtr, fSize, false);
                if (index != -1)
                    { ReplaceRange(index = index + startIndex, fSize, r); }

                return index;
            }
        }

        /// <summary>
        /// Window variant: the last exact match inside [startIndex, startIndex + count) is
        /// replaced.
        /// </summary>
        public unsafe int ReplaceLastOf(String f, String r, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int fSize;
            if (count == 0 || count < (fSize = f.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, fPtr = f)
            {
                // Because the search length is count, a later match outside the window is ignored
                // even if it would otherwise be the last.
                int index = Comp.LastIndexOf(sbPtr + startIndex, count, fPtr, fSize, false);
                if (index != -1)
                    { ReplaceRange(index = index + startIndex, fSize, r); }

                return index;
            }
        }

        public unsafe void AppendLine(String str)
        {
            // A null or empty str falls back to the parameterless AppendLine(), so the pointer
            // overload is never called with a zero length.
            int size = (str == null ? 0 : str.Length);
            if (size != 0)
            {
                fixed (char* strPtr = str)
                    { AppendLine(strPtr, size); }
            }
            else
                { this.AppendLine(); }            
        }

        public unsafe void AppendLine(String str, int count)
        {
            // A count larger than str throws, and a null str throws on the Length read. A count of
            // 0 falls back to the parameterless AppendLine().
            if (str.Length < count)
                { throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY); }

            if (count != 0)
            {
                fixed (char* strPtr = str)
                    { AppendLine(strPtr, count); }
            }
            else
                { this.AppendLine(); } 
        }

        public unsafe void AppendLine(String str, int strIndex, int count)
        {
            // Checks that the slice [strIndex, strIndex + count) lies within str; an end equal to
            // str.Length is allowed. Example: str "abcdef", strIndex 2 and count 4 append "cdef".
            if (strIndex < 0 || str.Length < strIndex + count)
                { throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            if (count != 0)
            {
                // The pointer is advanced by strIndex so only the slice reaches the pointer
                // overload.
                fixed (char* strPtr = str)
                    { AppendLine(strPtr + strIndex, count); }
            }
            else
                { this.AppendLine(); } 
        }

        public unsafe void InsertLine(int startIndex, String str)
        {
            // Mirrors AppendLine(String) but places the text at startIndex. A null or empty str
            // becomes InsertLine(startIndex) with no text, and startIndex is passed on unchanged.
            int size = (str == null ? 0 : str.Length);
            if (size != 0)
            {
                fixed (char* strPtr = str)
                    { InsertLine(startIndex, strPtr, size); }
            }
            else
                { InsertLine(startIndex); }     
        }

        public unsafe void InsertLine(int startIndex, String str, int count)
        {
            // A count larger than str throws before anything is inserted. A count of 0 inserts
            // only what InsertLine(startIndex) adds.
            if (str.Length < count)
                { throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY); }

            if (count != 0)
            {
                fixed (char* strPtr = str)
                    { InsertLine(startIndex, strPtr, count); }
            }
            else
                { InsertLine(startIndex); } 
        }

        public unsafe void InsertLine(int startIndex, String str, int strIndex, int count)
        {
            // Same slice rule as AppendLine(String, int, int): strIndex must be non-negative and
            // strIndex + count must not pass str.Length.
            if (strIndex < 0 || str.Length < strIndex + count)
                { throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            if (count != 0)
            {
                // Only the slice starting at strIndex is handed on, with count as its length.
                fixed (char* strPtr = str)
                    { InsertLine(startIndex, strPtr + strIndex, count); }
            }
            else
                { InsertLine(startIndex); } 

        }

        #endregion

        #region Comp-Chars

        /// <summary>
        /// Retorna true si el String indicado por parámetro existe en el String actual.
        /// </summary>
        public unsafe bool Contains(String str, Ordinal comp, bool last)
        {
            int strSize;
            // An empty buffer, or a pattern longer than the buffer, returns false without
            // searching.
            if (_size == 0 || _size < (strSize = str.Length))
                { return false; }

            // TxtComp.Exist receives the Ordinal mode and the last flag, the same flag that
            // IndexOf and LastIndexOf below set to false and true to choose the first or the last
            // match.
            fixed (char* sbPtr = this._items, strPtr = str)
                { return TxtComp.Exist(sbPtr, _size, strPtr, strSize, false, comp, last); }
        }

        public unsafe int CountOf(String str, int startIndex, Ordinal comp)
        {
            // Counts matches of str from startIndex to the end under the chosen Ordinal mode.
            if (startIndex > _size || startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int itemSize = _size - startIndex;
            int strSize;
            // An empty or too-short tail gives 0 rather than -1, since the result is a count.
            if (itemSize == 0 || itemSize < (strSize = str.Length))
                { return 0; }

            // TxtComp.Count works on the offset pointer and tail length; a count has no position
            // to translate, so the result is returned as is.
            fixed (char* sbPtr = this._items, strPtr = str)
                { return TxtComp.Count(sbPtr + startIndex, itemSize, strPtr, strSize, false, comp); }
        }

        public unsafe int CountOf(String str, int startIndex, int count, Ordinal comp)
        {
            // Window variant of CountOf: only matches inside [startIndex, startIndex + count) are
            // counted, after the usual range check.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int strSize;
            if (count == 0 || count < (strSize = str.Length))
                { return 0; }

            // The window length count bounds the counting, so matches in text after the window are
            // not included.
            fixed (char* sbPtr = this._items, strPtr = str)
                { return TxtComp.Count(sbPtr + startIndex, count, strPtr, strSize, false, comp); }
        }

        /// <summary>
        /// Compara si un String es igual a otro, variando la comparación por ordinal o Case.
        /// </summary>
        public unsafe bool Equals(String str2, Ordinal comp)
        {
            int size;
            // A length can never be negative, so this branch is reached only by an empty str2 and
            // returns true. A null str2 throws on the Length read.
            if ((size = str2.Length) < 1)
                { return size == 0; }

            // A comparison text longer than the buffer cannot match.
            if (size > _size)
                { return false; }

            // Only the first size characters of the buffer are compared with str2, and the
            // characters after them are ignored: a buffer holding "hello" equals "he". StartsWith
            // relies on this.
            fixed (char* strPtr1 = _items, strPtr2 = str2)
            {
                // Current and Invariant compare through TxtComp.EqualNC with a character table for
                // the current or the invariant culture. Any other Ordinal value falls to
                // Comp.Equal, an exact character comparison.
                switch (comp)
                {
                    case Ordinal.Current: return TxtComp.EqualNC(strPtr1, strPtr2, false, size, Texts.TableCurrent);
                    case Ordinal.Invariant: return TxtComp.EqualNC(strPtr1, strPtr2, false, size, LorviTro.Txt.TableCase.Invariant);
                    default:
                         return Comp.Equal(strPtr1, strPtr2, size);
                }
            }
        }

        public unsafe bool Equals(String str2, int startIndex, Ordinal comp)
        {
            // Compares str2 with the buffer from startIndex onward, again over str2.Length
            // characters only. Only a negative startIndex throws; a large one returns false
            // through the bound test below, except that an empty str2 returns true for any
            // non-negative startIndex.
            if (startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE); }

            int str2Size;
            if ((str2Size = str2.Length) < 1)
                { return str2Size == 0; }

            // Example: _size 10, startIndex 7 and a str2 of length 4 give 11 > 10, so false is
            // returned without comparing.
            if (startIndex + str2Size > _size)
                { return false; }

            fixed (char* sbPtr = _items, str2Ptr = str2)
            {
                // Same three-way choice as Equals(String, Ordinal), applied at sbPtr + startIndex.
                switch (comp)
                {
                    case Ordinal.Current: return TxtComp.EqualNC(sbPtr + startIndex, str2Ptr, false, str2Size, Texts.TableCurrent);
                    case Ordinal.Invariant: return TxtComp.EqualNC(sbPtr + startIndex, str2Ptr, false, str2Size, LorviTro.Txt.TableCase.Invariant);
                    default:
                         return Comp.Equal(sbPtr + startIndex, str2Ptr, str2Size);
                }
            }
        }

        /// <summary>
        /// Retorna -1 sino es posible encontrar el parámetro en el String actual.
        /// </summary>
        public unsafe int IndexOf(String str, int startIndex, Ordinal comp)
        {
            // Searches the tail from startIndex under the given Ordinal mode. The final false
            // argument selects the first occurrence rather than the last.
            if (startIndex > _size || startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int itemSize = _size - startIndex;
            int strSize;
            if (itemSize == 0 || itemSize < (strSize = str.Length))
                { return -1; }

            int index;
            // TxtComp.IndexOf returns a position relative to sbPtr + startIndex.
            fixed (char* sbPtr = this._items, strPtr = str)
                { index = TxtComp.IndexOf(sbPtr + startIndex, itemSize, strPtr, strSize, false, comp, false); }

            // -1 passes through. Any other index is shifted back to a buffer position: relative 3
            // with startIndex 5 returns 8.
            if (index == -1) return -1;
            return index + startIndex;
        }

        public unsafe int IndexOf(String str, int startIndex, int count, Ordinal comp)
        {
            // Window variant: the search covers only [startIndex, startIndex + count), and a found
            // index is shifted by startIndex in the same way.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }    
    
            int strSize;
            if (count == 0 || count < (strSize = str.Length))
                { return -1; }

            int index;
            fixed (char* sbPtr = this._items, strPtr = str)
                { index = TxtComp.IndexOf(sbPtr + startIndex, count, strPtr, strSize, false, comp, false); }

            if (index == -1) return -1;
            return index + startIndex;
        }

        /// <summary>
        /// Retorna -1 sino es posible encontrar el parámetro en el String actual.
        /// </summary>
        public unsafe int LastIndexOf(String str, int startIndex, Ordinal comp)
        {
            // Same tail search as IndexOf but with true as the last argument, so the last match in
            // the tail is found. The result is still the start of that match, not its end.
            if (startIndex > _size || startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int itemSize = _size - startIndex;
            int strSize;
            if (itemSize == 0 || itemSize < (strSize = str.Length))
                { return -1; }

            int index;
            fixed (char* sbPtr = this._items, strPtr = str)
                { index = TxtComp.IndexOf(sbPtr + startIndex, itemSize, strPtr, strSize, false, comp, true); }

            if (index == -1) return -1;
            return index + startIndex;
        }

        public unsafe int LastIndexOf(String str, int startIndex, int count, Ordinal comp)
        {
            // Window variant of the last-match search; the window is validated first, then
            // searched backward within count characters.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }    
    
            int strSize;
            if (count == 0 || count < (strSize = str.Length))
                { return -1; }

            int index;
            fixed (char* sbPtr = this._items, strPtr = str)
                { index = TxtComp.IndexOf(sbPtr + startIndex, count, strPtr, strSize, false, comp, true); }

            if (index == -1) return -1;
            return index + startIndex;
        }

        /// <summary>
        /// Elimina el último o los últimos String y lo reconstruye buscando el primer item contiguo encontrado de memoria disponible.
        /// Retorna el index de inicio del último String encontrado.
        /// </summary>
        public unsafe int RemoveLastOf(String str, Ordinal comp)
        {
            // Ordinal-aware counterpart of RemoveLastOf(String): the last match under comp is
            // removed, and its start or -1 is returned.
            int strSize;
            if (_size == 0 || _size < (strSize = str.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                // The true argument selects the last occurrence; with Ordinal.Current or
                // Invariant, case-differing text such as "AB" can match "ab".
                int index = TxtComp.IndexOf(sbPtr, _size, strPtr, strSize, false, comp, true);
                if (index != -1)
                    { RemoveRange(index, strSize); }

                return index;
            }
        }

        /// <summary>
        /// Tail variant: the last match under comp from startIndex to the end is removed.
        /// </summary>
        public unsafe int RemoveLastOf(String str, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int itemSize = _size - startIndex;
            int strSize;
            if (itemSize == 0 || itemSize < (strSize = str.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                // The result is relative to startIndex and is shifted on the next line before
                // RemoveRange and the return use it.
                int index = TxtComp.IndexOf(sbPtr + startIndex, itemSize, strPtr, strSize, false, comp, true);
                if (index != -1)
                    { RemoveRange(index = index + startIndex, strSize); }

                return index;
            }
        }        

        /// <summary>
        /// Window variant: the last match under comp inside [startIndex, startIndex + count) is
        /// removed.
        /// </summary>
        public unsafe int RemoveLastOf(String str, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int strSize;           
            if (count == 0 || count < (strSize = str.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                // Only count characters are searched, so matches past the window end are ignored.
                int index = TxtComp.IndexOf(sbPtr + startIndex, count, strPtr, strSize, false, comp, true);
                if (index != -1)
                    { RemoveRange(index = index + startIndex, strSize); }

                return index;
            }
        }

        /// <summary>
        /// Elimina un String y lo reconstruye buscando el primer item contiguo encontrado de memoria disponible.
        /// </summary>
        public unsafe int RemoveOf(String str, Ordinal comp)
        {
            // Ordinal-aware counterpart of RemoveOf(String): the first match under comp is
            // removed, and its start or -1 is returned.
            int strSize;            
            if (_size == 0 || _size < (strSize = str.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                // The false argument selects the first occurrence from the buffer start.
                int index = TxtComp.IndexOf(sbPtr, _size, strPtr, strSize, false, comp, false);
                if (index != -1)
                    { RemoveRange(index, strSize); }

                return index;
            }
        }

        /// <summary>
        /// Tail variant: the first match under comp from startIndex onward is removed, and the
        /// buffer position is returned.
        /// </summary>
        public unsafe int RemoveOf(String str, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int itemSize = _size - startIndex;
            int strSize;
            if (itemSize == 0 || itemSize < (strSize = str.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                int index = TxtComp.IndexOf(sbPtr + startIndex, itemSize, strPtr, strSize, false, comp, false);
                if (index != -1)
                    { RemoveRange(index = index + startIndex, strSize); }

                return index;
            }
        }

        /// <summary>
        /// Window variant: the first match under comp inside [startIndex, startIndex + count) is
        /// removed.
        /// </summary>
        public unsafe int RemoveOf(String str, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int strSize;
            if (count == 0 || count < (strSize = str.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                int index = TxtComp.IndexOf(sbPtr + startIndex, count, strPtr, strSize, false, comp, false);
                if (index != -1)
                    { RemoveRange(index = index + startIndex, strSize); }

                return index;
            }
        }        

        /// <summary>
        /// Remplaza el último o los últimos String encontrado indicado por el segundo String.
        /// <para>Retorna -1 sino fue posible realizar el reemplazo.</para>
        /// </summary>
        public unsafe int ReplaceLastOf(String f, String r, Ordinal comp)
        {
            // Replaces the last match under comp in the whole buffer. The length removed is
            // f.Length, the length of the search text, and r is put in its place.
            int strSize;            
            if (_size == 0 || _size < (strSize = f.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = f)
            {
                // The true argument makes TxtComp.IndexOf return the last match.
                int index = TxtComp.IndexOf(sbPtr, _size, strPtr, strSize, false, comp, true);
                if (index != -1)
                    { ReplaceRange(index, strSize, r); }

                return index;
            }
        }

        /// <summary>
        /// Tail variant of the last-match replacement under comp; the position returned has already
        /// been shifted by startIndex.
        /// </summary>
        public unsafe int ReplaceLastOf(String f, String r, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }            

            int itemSize = _size - startIndex;
            int fSize;
            if (itemSize == 0 || itemSize < (fSize = f.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, fPtr = f)
            {
                int index = TxtComp.IndexOf(sbPtr + startIndex, itemSize, fPtr, fSize, false, comp, true);
                if (index != -1)
                    { ReplaceRange(index = index + startIndex, fSize, r); }

                return index;
            }
        }

        /// <summary>
        /// Window variant: only the last match under comp inside [startIndex, startIndex + count)
        /// is replaced.
        /// </summary>
        public unsafe int ReplaceLastOf(String f, String r, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int fSize;
            if (count == 0 || count < (fSize = f.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, fPtr = f)
            {
                int index = TxtComp.IndexOf(sbPtr + startIndex, count, fPtr, fSize, false, comp, true);
                if (index != -1)
                    { ReplaceRange(index = index + startIndex, fSize, r); }

                return index;
            }
        }

        /// <summary>
        /// Remplaza el primer o los primeros String encontrado indicado por el segundo String.
        /// <para>Retorna -1 sino fue posible realizar el reemplazo.</para>
        /// </summary>
        public unsafe int ReplaceOf(String f, String r, Ordinal comp)
        {
            // Replaces the first match under comp in the whole buffer and returns where r now
            // starts, or -1.
            int strSize;            
            if (_size == 0 || _size < (strSize = f.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, strPtr = f)
            {
                int index = TxtComp.IndexOf(sbPtr, _size, strPtr, strSize, false, comp, false);
                if (index != -1)
                    { ReplaceRange(index, strSize, r); }

                return index;
            }
        }

        /// <summary>
        /// Tail variant of the first-match replacement under comp.
        /// </summary>
        public unsafe int ReplaceOf(String f, String r, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int itemSize = _size - startIndex;
            int fSize;
            if (itemSize == 0 || itemSize < (fSize = f.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, fPtr = f)
            {
                int index = TxtComp.IndexOf(sbPtr + startIndex, itemSize, fPtr, fSize, false, comp, false);
                if (index != -1)
                    { ReplaceRange(index = index + startIndex, fSize, r); }

                return index;
            }
        }

        /// <summary>
        /// Window variant of the first-match replacement under comp; range errors throw before the
        /// empty and short checks.
        /// </summary>
        public unsafe int ReplaceOf(String f, String r, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int fSize;
            if (count == 0 || count < (fSize = f.Length))
                { return -1; }

            fixed (char* sbPtr = this._items, fPtr = f)
            {
                int index = TxtComp.IndexOf(sbPtr + startIndex, count, fPtr, fSize, false, comp, false);
                if (index != -1)
                    { ReplaceRange(index = index + startIndex, fSize, r); }

                return index;
            }
        }

        public unsafe bool EndsWith(String str2, Ordinal comp)
        {
            int size;
            // An empty str2 returns true, and a null str2 throws on the Length read.
            if ((size = str2.Length) < 1)
                { return size == 0; }

            if (size > _size)
                { return false; }

            // The comparison starts at _size - size, so the last size characters are checked. With
            // _size 10 and a str2 of length 3, positions 7 to 9 are compared.
            fixed (char* strPtr1 = _items, strPtr2 = str2)
            {
                switch (comp)
                {
                    case Ordinal.Current: return TxtComp.EqualNC(strPtr1 + (_size - size), strPtr2, false, size, Texts.TableCurrent);
                    case Ordinal.Invariant: return TxtComp.EqualNC(strPtr1 + (_size - size), strPtr2, false, size, LorviTro.Txt.TableCase.Invariant);
                    default:
                        return Comp.Equal(strPtr1 + (_size - size), strPtr2, size);
                }
            }
        }

        /// <summary>
        /// A prefix test needs no extra code because Equals(String, Ordinal) already compares only
        /// the first str2.Length characters of the buffer.
        /// </summary>
        public bool StartsWith(String str2, Ordinal comp)
        {
            return Equals(str2, comp);
        }

        /// <summary>
        /// Elimina un String y lo reconstruye buscando el primer item contiguo encontrado de memoria disponible.
        /// <para>Retorna el número de items que fueron removidos.</para>
        /// </summary>
        public unsafe int RemoveAll(String str, Ordinal comp)
        {
            int strSize;
            // Removes every match under comp in the whole buffer and returns how many were
            // removed; an empty or too-short buffer returns 0.
            if (_size == 0 || _size < (strSize = str.Length))
                { return 0; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                // The whole buffer is the window, so no trailing text has to move. _size is passed
                // as the out argument and is overwritten with the compacted length directly.
                return TxtComp.Remove(false, sbPtr, sbPtr, _size, out _size, strPtr, strSize, false, comp);
            }
        }

        public unsafe int RemoveAll(String str, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                { throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            // The window runs to the end of the buffer, so after compaction nothing follows it and
            // no copy is needed.
            int itemSize = _size - startIndex;
            int strSize;
            if (itemSize == 0 || itemSize < (strSize = str.Length))
                { return 0; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                char* startPtr = sbPtr + startIndex;
                // itemSize is reused as the out argument and is not read afterwards; _size is
                // lowered from the match count instead.
                int items = TxtComp.Remove(false, startPtr, startPtr, itemSize, out itemSize, strPtr,
                    strSize, false, comp);

                // Example: _size 12, startIndex 2 and three matches of a 2-character str lower
                // _size by 6, to 6.
                if (items != 0)
                    { _size -= items * strSize; }

                return items;
            }
        }

        public unsafe int RemoveAll(String str, int startIndex, int count, Ordinal comp)
        {
            // Window variant: matches under comp inside [startIndex, startIndex + count) are
            // removed, and the text after the window is then shifted down.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                { throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }

            int strSize;
            if (count == 0 || count < (strSize = str.Length))
                { return 0; }

            fixed (char* sbPtr = this._items, strPtr = str)
            {
                char* startPtr = sbPtr + startIndex;
                int size;
                // TxtComp.Remove compacts the window from startPtr and reports its new length in
                // size, the same contract Comp.Remove has above.
                int items = TxtComp.Remove(false, startPtr, startPtr, count, out size, strPtr, strSize, 
                    false, comp);

                if (items != 0)
                {
                    // The tail after the window moves to the compacted end: with a 10-character
                    // window that shrinks to 6 and 5 tail characters, those 5 move from startIndex
                    // + 10 to startIndex + 6.
                    General.Copy(startPtr + count, startPtr + size, _size - (startIndex + count));
                    // The drop in _size equals the characters removed inside the window, which is
                    // also count - size.
                    _size -= items * strSize;
                }

                return items;
            }
        }        

        /// <summary>
        /// Remplaza el String indicado por el segundo String, retornando el número de changes realizados.
        /// </summary>
        public unsafe int ReplaceAll(String f, String r, Ordinal comp)
        {
            int rSize = r.Length;
            // An empty replacement under comp becomes RemoveAll(f, comp), so the removal count is
            // returned.
            if (rSize == 0)
            { return RemoveAll(f, comp); }

            int fSize = f.Length;
            // An empty f or a buffer shorter than f reports 0 changes without any pinning.
            if (fSize == 0 || _size < fSize)
            { return 0; }

            fixed (char* fPtr = f, rPtr = r)
            {
                // The pointer overload with comp does the multi-match work, and its count of
                // changes is returned as is.
                return ReplaceAll(fPtr, fSize, rPtr, rSize, comp);
            }
        }

        public int ReplaceAll(String f, String r, int startIndex, Ordinal comp)
        {
            // The window is derived as the rest of the buffer from startIndex: with _size 20 and
            // startIndex 8 it is 12 characters long.
            return ReplaceAll(f, r, startIndex, _size - startIndex, comp);
        }

        /// <summary>
        /// Remplaza el String indicado por el segundo String, retornando el número de changes realizados.
        /// </summary>
        public unsafe int ReplaceAll(String f, String r, int startIndex, int count, Ordinal comp)
        {
            int rSize = r.Length;
            // An empty replacement in a window goes through the validating RemoveAll(String, int,
            // int, Ordinal).
            if (rSize == 0)
                { return RemoveAll(f, startIndex, count, comp); }

            int fSize = f.Length;
            // A window shorter than f cannot contain it, so 0 is returned.
            if (fSize == 0 || count < fSize)
            { return 0; }

            fixed (char* fPtr = f, rPtr = r)
            {
                // The window bounds and comp go on to the pointer overload, whose result is
                // returned unchanged.
                return ReplaceAll(fPtr, fSize, rPtr, rSize, startIndex, count, comp);
            }
        }

        #endregion

        #region Append-Insert-Primitives

        /// <summary>
        /// Each value type is turned into text with the invariant culture, so output does not
        /// depend on the thread's culture; the text then goes through Append(String).
        /// </summary>
        public void Append(bool obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        public void Append(byte obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        public void Append(sbyte obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        public void Append(short obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        public void Append(ushort obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        public void Append(int obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        public void Append(uint obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        public void Append(long obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        public void Append(ulong obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        public void Append(float obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        /// <summary>
        /// A double such as 1.5 appends "1.5", never "1,5", because the invariant culture always
        /// uses a period as the decimal separator.
        /// </summary>
        public void Append(double obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        public void Append(decimal obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        /// <summary>
        /// DateTime uses its default format under the invariant culture: month first, then day and
        /// year, with a 24-hour time.
        /// </summary>
        public void Append(DateTime obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
        /// <summary>
        /// A null object appends nothing. Otherwise its own ToString() is used with no culture
        /// passed, so its formatting follows the object's implementation.
        /// </summary>
        public void Append(Object obj) { if (obj != null) { Append(obj.ToString()); } }

        /// <summary>
        /// Same invariant formatting as the Append overloads, with the text placed at startIndex
        /// through Insert(int, String).
        /// </summary>
        public void Insert(int startIndex, bool obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
        public void Insert(int startIndex, byte obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
        public void Insert(int startIndex, sbyte obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
        public void Insert(int startIndex, short obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
        public void Insert(int startIndex, ushort obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
        public void Insert(int startIndex, int obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
        public void Insert(int startIndex, uint obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
        public void Insert(int startIndex, long obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
        public void Insert(int startIndex, ulong obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
        public void Insert(int startIndex, float obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
        public void Insert(int startIndex, double obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }

        #endregion
    }
}
