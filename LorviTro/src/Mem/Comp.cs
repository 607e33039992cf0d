/*
 * Searches raw buffers of primitive, PByte and PChar elements, each given as a start pointer and
 * an element count, for single values, sets of values and sub-sequences. Variants whose equality
 * depends only on bit patterns reinterpret their pointers and forward to one shared body. Binary
 * searches keep separate signed and unsigned bodies, because ordering differs between them. The
 * set-based methods compare every element against every entry of a second buffer, first copying
 * that buffer into stackalloc memory when it is small, the main buffer is long and General's stack
 * bounds allow it. Sub-sequence Count and Locations call a sequence IndexOf from elsewhere in the
 * class in a loop and step past each hit, so matches never overlap. Locations methods append
 * positions, shifted by a caller-given offset, to an Ints collection that the caller supplies or
 * that is created on demand.
 */
using System;
using System.Runtime.InteropServices;
using LorviTro.Col;

namespace LorviTro.Mem
{
    /// <summary>
    /// Comp: Comparation and search.
    /// </summary>
    public static partial class Comp
    {
        #region IndexOfAny (Long pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "long" array which contains any value in a second array.
        /// </summary>
        /// <param name="p">"long" Chained array. No null.</param>
        /// <param name="l">"long" Chained array Length</param>
        /// <param name="pf">"long" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any byte of pf, -1.</returns>
        public unsafe static int IndexOfAny(long* p, int l, long* pf, int lf, bool noCopStack)
        {
            // An empty or negative-length search buffer has nothing to match, so -1 is returned
            // before pf is read at all.
            if (l < 1)
                return -1;
            else if (lf < 2)
            {
                // A single field reduces to the one-value IndexOf overload. With lf zero or
                // negative there is no field to match, so the next line returns -1.
                if (lf == 1)
                    return IndexOf(p, l, *pf);//One field:
                return -1;
            }
            // i walks p and j walks pf. Both are declared before the optional copy so that the
            // scan below can use whichever pf results.
            int i, j;
            // The fields are copied to the stack only when all of these hold: the caller allows
            // it, pf lies above General.MaximumStack, p has at least 128 elements, lf is under 256
            // longs (under 2048 bytes), and the current frame, measured by the address of lf, is
            // still above General.MinimumStack. Otherwise pf is read in place.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l > 127 &&
                lf < 256 &&
                &lf > General.MinimumStack)
            {
                // The stackalloc block lives until the method returns, so pf may point at it for
                // the whole scan. The caller's buffer is only read, never written.
                long* tmp = stackalloc long[lf];
                General.Copy(pf, tmp, lf);
                // Rebinding the local pf lets the loops below read the copy with no other change.
                pf = tmp;
            }
            // The outer loop runs over p, so the smallest index that equals any field wins,
            // whatever that field's place in pf. Example: p = {5, 9, 7} and pf = {7, 9} return 1.
            for (i = 0; i < l; i++)//Search in the array:
            {
                // The first equal field ends the whole search at once, and later fields are not
                // examined for that element.
                for (j = 0; j < lf; j++) //Compairing with next pf field:
                if (p[i] == pf[j])
                    return i;
            }
            // Reached only when no element of p equals any field.
            return -1;
        }
        #endregion
        #region IndexOfAny (Sbyte pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "sbyte" array which contains any value in a second array.
        /// </summary>
        /// <param name="p">"sbyte" Chained array. No null.</param>
        /// <param name="l">"sbyte" Chained array Length</param>
        /// <param name="pf">"sbyte" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any byte of pf, -1.</returns>
        public unsafe static int IndexOfAny(sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
            { return IndexOfAny((byte*)p, l, (byte*)pf, lf, noCopStack); }
        #endregion
        #region IndexOfAny (Ushort pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "ushort" array which contains any value in a second array.
        /// </summary>
        /// <param name="p">"ushort" Chained array. No null.</param>
        /// <param name="l">"ushort" Chained array Length.</param>
        /// <param name="pf">"ushort" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any char of pf, -1.</returns>
        public unsafe static int IndexOfAny(ushort* p, int l, ushort* pf, int lf, bool noCopStack)
            { return IndexOfAny((char*)p, l, (char*)pf, lf, noCopStack); }
        #endregion
        #region IndexOfAny (Short pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "short" array which contains any value in a second array.
        /// </summary>
        /// <param name="p">"short" Chained array. No null.</param>
        /// <param name="l">"short" Chained array Length.</param>
        /// <param name="pf">"short" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any char of pf, -1.</returns>
        public unsafe static int IndexOfAny(short* p, int l, short* pf, int lf, bool noCopStack)
            { return IndexOfAny((char*)p, l, (char*)pf, lf, noCopStack); }
        #endregion
        #region IndexOfAny (Uint pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "uint" array which contains any value in a second array.
        /// </summary>
        /// <param name="p">"uint" Chained array. No null.</param>
        /// <param name="l">"uint" Chained array Length.</param>
        /// <param name="pf">"uint" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any value of pf, -1.</returns>
        public unsafe static int IndexOfAny(uint* p, int l, uint* pf, int lf, bool noCopStack)
            { return IndexOfAny((int*)p, l, (int*)pf, lf, noCopStack); }
        #endregion
        #region IndexOfAny (Ulong pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "ulong" array which contains any value in a second array.
        /// </summary>
        /// <param name="p">"ulong" Chained array. No null.</param>
        /// <param name="l">"ulong" Chained array Length.</param>
        /// <param name="pf">"ulong" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any value of pf, -1.</returns>
        public unsafe static int IndexOfAny(ulong* p, int l, ulong* pf, int lf, bool noCopStack)
            { return IndexOfAny((long*)p, l, (long*)pf, lf, noCopStack); }
        #endregion

        #region LastIndexOfAny (Byte pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "byte" array which contains any value in a second array, starting in the last byte.
        /// </summary>
        /// <param name="p">"byte" Chained array. No null.</param>
        /// <param name="l">"byte" Chained array Length.</param>
        /// <param name="pf">"byte" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any value of pf, -1.</returns>
        public unsafe static int LastIndexOfAny(byte* p, int l, byte* pf, int lf, bool noCopStack)
        {
            // A non-positive length leaves nothing to scan, so -1 is returned before pf is
            // touched.
            if (l < 1)
                return -1;
            else if (lf < 2)
            {
                // One field is handled by the single-value LastIndexOf overload. A zero or
                // negative lf means an empty field set and gives -1.
                if (lf == 1)
                    return LastIndexOf(p, l, *pf);//One field:
                return -1;
            }
            // Only the field index needs its own variable, because l itself becomes the position
            // counter in the scan below.
            int j;
            // This uses the same stack-copy guard as the forward searches, with the field bound at
            // 2048 byte elements. p must still hold at least 128 elements and the frame must be
            // above General.MinimumStack.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l > 127 &&
                lf < 2048 &&
                &lf > General.MinimumStack)
            {
                // The copy exists only for the comparisons below and is released when the method
                // returns.
                byte* tmp = stackalloc byte[lf];
                General.Copy(pf, tmp, lf);
                // From here on every comparison reads the local copy instead of the caller's
                // buffer.
                pf = tmp;
            }
            // l is reused as the descending index. Predecrement makes the first index l - 1, and
            // the loop ends once index 0 has been tested. Example: l = 3 tests 2, 1 and 0, then
            // stops at -1.
            for (--l; l != -1; --l)//Search in the array:
            {
                // Because scanning starts at the end, the highest index equal to any field is the
                // one returned.
                for (j = 0; j < lf; j++)//Compairing with next f field:
                if (p[l] == pf[j])
                    return l;
            }
            // No element matched any field.
            return -1;
        }
        #endregion
        #region LastIndexOfAny (Char pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "byte" array which contains any value in a second array, starting in the last byte.
        /// </summary>
        /// <param name="p">"byte" Chained array. No null.</param>
        /// <param name="l">"byte" Chained array Length.</param>
        /// <param name="pf">"byte" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any char of pf, -1.</returns>
        public unsafe static int LastIndexOfAny(char* p, int l, char* pf, int lf, bool noCopStack)
        {
            // A non-positive length returns -1 without reading either buffer.
            if (l < 1)
                return -1;
            else if (lf < 2)
            {
                // A single field is passed to the single-value LastIndexOf for chars. With no
                // fields at all the result is -1.
                if (lf == 1)
                    return LastIndexOf(p, l, *pf);//One field:
                return -1;
            }
            // The counter for fields. Positions are tracked by decrementing l.
            int j;
            // Stack-copy guard with the field bound at 1024 chars, which is 2048 bytes. It also
            // requires at least 128 elements in p and the caller not passing true.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l > 127 &&
                lf < 1024 &&
                &lf > General.MinimumStack)
            {
                // A char buffer of exactly lf elements receives the fields through General.Copy.
                char* tmp = stackalloc char[lf];
                General.Copy(pf, tmp, lf);
                // The local pf now addresses the stack copy for the rest of the method.
                pf = tmp;
            }
            // Counts down from l - 1 to 0, so l no longer holds the length after this point.
            for (--l; l != -1; --l)//Search in the array:
            {
                // The first position from the end whose char matches any field is returned
                // immediately.
                for (j = 0; j < lf; j++) //Compairing with next pf field:
                if (p[l] == pf[j])
                    return l;
            }
            // None of the l chars equals a field.
            return -1;
        }
        #endregion
        #region LastIndexOfAny (Int pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "byte" array which contains any value in a second array, starting in the last byte.
        /// </summary>
        /// <param name="p">"int" Chained array. No null.</param>
        /// <param name="l">"int" Chained array Length.</param>
        /// <param name="pf">"int" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any byte of pf, -1.</returns>
        public unsafe static int LastIndexOfAny(int* p, int l, int* pf, int lf, bool noCopStack)
        {
            // Nothing to search when l is zero or negative.
            if (l < 1)
                return -1;
            else if (lf < 2)
            {
                // One int field forwards to LastIndexOf for a single value. Zero or negative lf
                // gives -1.
                if (lf == 1)
                    return LastIndexOf(p, l, *pf);//One field:
                return -1;
            }
            // j indexes the fields, and l serves as the descending position.
            int j;
            // Stack-copy guard with the field bound at 512 ints, which is 2048 bytes. The other
            // conditions match the byte and char versions.
            if (
                noCopStack == false &&
                pf > General.MaximumStack && 
                l > 127 &&
                lf < 512 &&
                &lf > General.MinimumStack)
            {
                // The int copy holds lf elements and is valid until return.
                int* tmp = stackalloc int[lf];
                General.Copy(pf, tmp, lf);
                // Subsequent comparisons read the copy.
                pf = tmp;
            }
            // Visits indices l - 1 down to 0. Example: l = 200 tests 199 first and 0 last.
            for (--l; l != -1; --l)//Search in the array:
            {
                // The inner loop checks every field against the current element before moving to
                // the lower index.
                for (j = 0; j < lf; j++) //Compairing with next pf field:
                if (p[l] == pf[j])
                    return l;
            }
            // No int in p matched any field.
            return -1;
        }
        #endregion
        #region LastIndexOfAny (Long pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "long" array which contains any value in a second array, starting in the last byte.
        /// </summary>
        /// <param name="p">"long" Chained array. No null.</param>
        /// <param name="l">"long" Chained array Length.</param>
        /// <param name="pf">"long" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any byte of pf, -1.</returns>
        public unsafe static int LastIndexOfAny(long* p, int l, long* pf, int lf, bool noCopStack)
        {
            // An empty or negative-length buffer gives -1 immediately.
            if (l < 1)
                return -1;
            else if (lf < 2)
            {
                // A single long field goes to the one-value LastIndexOf. An empty field set gives
                // -1.
                if (lf == 1)
                    return LastIndexOf(p, l, *pf);//One field:
                return -1;
            }
            // Only the field index is declared, because l is consumed as the position.
            int j;
            // Stack-copy guard with the field bound at 256 longs, which is 2048 bytes. p needs 128
            // or more elements.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l > 127 &&
                lf < 256 &&
                &lf > General.MinimumStack)
            {
                // The stack block holds lf longs copied from the caller's fields.
                long* tmp = stackalloc long[lf];
                General.Copy(pf, tmp, lf);
                // The scan below reads the stack copy.
                pf = tmp;
            }
            // Walks from the last element toward the first, so the highest matching index is found
            // first.
            for (--l; l != -1; --l)//Search in the array:
            {
                // Any equal field ends the method with the current index.
                for (j = 0; j < lf; j++) //Compairing with next pf field:
                if (p[l] == pf[j])
                    return l;
            }
            // Returned when all l elements have been checked with no match.
            return -1;
        }
        #endregion
        #region LastIndexOfAny (SByte pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "byte" array which contains any value in a second array, starting in the last byte.
        /// </summary>
        /// <param name="p">"sbyte" Chained array. No null.</param>
        /// <param name="l">"sbyte" Chained array Length.</param>
        /// <param name="pf">"sbyte" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any byte of pf, -1.</returns>
        public unsafe static int LastIndexOfAny(sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
            { return LastIndexOfAny((byte*)p, l, (byte*)pf, lf, noCopStack); }
        #endregion
        #region LastIndexOfAny (Ushort pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "ushort" array which contains any value in a second array.
        /// </summary>
        /// <param name="p">"ushort" Chained array. No null.</param>
        /// <param name="l">"ushort" Chained array Length.</param>
        /// <param name="pf">"ushort" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any char of pf, -1.</returns>
        public unsafe static int LastIndexOfAny(ushort* p, int l, ushort* pf, int lf, bool noCopStack)
            { return LastIndexOfAny((char*)p, l, (char*)pf, lf, noCopStack); }
        #endregion
        #region LastIndexOfAny (Short pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "short" array which contains any value in a second array.
        /// </summary>
        /// <param name="p">"short" Chained array. No null.</param>
        /// <param name="l">"short" Chained array Length.</param>
        /// <param name="pf">"short" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any char of pf, -1.</returns>
        public unsafe static int LastIndexOfAny(short* p, int l, short* pf, int lf, bool noCopStack)
            { return LastIndexOfAny((char*)p, l, (char*)pf, lf, noCopStack); }
        #endregion
        #region LastIndexOfAny (Uint pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "uint" array which contains any value in a second array.
        /// </summary>
        /// <param name="p">"uint" Chained array. No null.</param>
        /// <param name="l">"uint" Chained array Length.</param>
        /// <param name="pf">"uint" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any value of pf, -1.</returns>
        public unsafe static int LastIndexOfAny(uint* p, int l, uint* pf, int lf, bool noCopStack)
            { return LastIndexOfAny((int*)p, l, (int*)pf, lf, noCopStack); }
        #endregion
        #region LastIndexOfAny (Ulong pointers + limit)

        /// <summary>
        /// Unsafe. Get index position in a not null "ulong" array which contains any value in a second array.
        /// </summary>
        /// <param name="p">"ulong" Chained array. No null.</param>
        /// <param name="l">"ulong" Chained array Length.</param>
        /// <param name="pf">"ulong" chained array that contains the fields to search.</param>
        /// <param name="lf">Length of fields to search.</param>
        /// <param name="noCopStack">True to no copy the second array in the stackmemory.</param>
        /// <returns>Index position. If it's the array does not contain any value of pf, -1.</returns>
        public unsafe static int LastIndexOfAny(ulong* p, int l, ulong* pf, int lf, bool noCopStack)
            { return LastIndexOfAny((long*)p, l, (long*)pf, lf, noCopStack); }
        #endregion

        #region BinarySearch (Byte vector + limit)

        /// <summary>
        /// Unsafe. Searches a the position of a specific byte in a sorted array, or the position where the value is going to be included. Is necessary to be sure that array is sorted.
        /// </summary>
        /// <param name="p">Byte Indexable array.</param>
        /// <param name="l">Byte Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>If it's successful, the search reports the position. If byte doesn't exist in the array, search return ~P, where P is the correct position for F: "~(-(p))-1". If array length is zero, this returns -1. For convert the position -P to a correct position, use: "~P" or "-(P) -1".</returns>
        public unsafe static int BinarySearch(byte* p, int l, byte f)
        {
            // inf and med bound the window that may still hold f, and med starts at the last
            // index. For l = 0, med is -1, the loop never runs and the result is ~0 = -1.
            int inf = 0, med = --l;//- 1
            // The window is empty once inf passes med. At that point inf is the position where f
            // would be inserted to keep the order.
            while (inf <= med)
            {
                // The midpoint is inf plus half the width, which stays in int range where inf +
                // med could overflow. Example: inf = 4 and med = 9 give 4 + 2 = 6.
                int array = inf + ((med - inf) >> 1);//Divide /2
                // One <= test covers both the equal and the smaller case, so the greater branch
                // needs no second comparison.
                if (p[array] <= f)
                {
                    // Any equal element ends the search. With duplicates this can be any of them,
                    // not necessarily the first.
                    if (p[array] == f)
                        return array;
                    // Everything up to and including the midpoint is below f, so the window moves
                    // right.
                    inf = array + 1;
                }
                else
                    med = array - 1;
            }
            // When f is absent, the bitwise complement of the insertion point is returned, and it
            // is always negative. Example: p = {2, 4, 6} with f = 5 narrows to inf = 2 and returns
            // ~2 = -3, and ~(-3) gives back 2.
            return ~inf;//~(-inf)-1
        }
        #endregion
        #region BinarySearch (SByte vector + limit)

        /// <summary>
        /// Unsafe. Searches a the position of a specific byte in a sorted array, or the position where the value is going to be included. Is necessary to be sure that array is sorted.
        /// </summary>
        /// <param name="p">SByte Indexable array.</param>
        /// <param name="l">SByte Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>If it's successful, the search reports the position. If byte doesn't exist in the array, search return ~P, where P is the correct position for F: "~(-(p))-1". If array length is zero, this returns -1. For convert the position -P to a correct position, use: "~P" or "-(P) -1".</returns>
        public unsafe static int BinarySearch(sbyte* p, int l, sbyte f)
        {
            // Has its own body rather than casting to byte, because sbyte compares signed: -1
            // sorts before 0 here, while the same bits as a byte would sort last. An empty buffer
            // returns -1.
            int inf = 0, med = --l;//- 1
            // Loops while at least one candidate index remains between inf and med.
            while (inf <= med)
            {
                // Halving the width with a shift keeps the midpoint inside the window without
                // overflow.
                int array = inf + ((med - inf) >> 1);//Divide /2
                // The comparison is signed, which matches data sorted as sbyte values.
                if (p[array] <= f)
                {
                    // A match returns its index at once.
                    if (p[array] == f)
                        return array;
                    // The midpoint and everything left of it is smaller than f, so the search
                    // continues to the right.
                    inf = array + 1;
                }
                else
                    med = array - 1;
            }
            // Gives the complement of the insertion index. Example: all elements smaller than f
            // leaves inf = l, so the result is ~l.
            return ~inf;//~(-inf)-1
        }
        #endregion
        #region BinarySearch (Char vector + limit)

        /// <summary>
        /// Unsafe. Searches a the position of a specific byte in a sorted array, or the position where the value is going to be included. Is necessary to be sure that array is sorted.
        /// </summary>
        /// <param name="p">Char Indexable array.</param>
        /// <param name="l">Char Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>If it's successful, the search reports the position. If byte doesn't exist in the array, search return ~P, where P is the correct position for F: "~(-(p))-1". If array length is zero, this returns -1. For convert the position -P to a correct position, use: "~P" or "-(P) -1".</returns>
        public unsafe static int BinarySearch(char* p, int l, char f)
        {
            // Char values compare as unsigned 16-bit numbers. With l = 0 the window is empty from
            // the start and -1 results.
            int inf = 0, med = --l;//- 1
            // Terminates because each pass either returns or shrinks the window by at least one.
            while (inf <= med)
            {
                // Example: inf = 0 and med = 6 give midpoint 3.
                int array = inf + ((med - inf) >> 1);//Divide /2
                // Chars less than or equal to f go through the equality check, and larger ones
                // shrink the upper bound.
                if (p[array] <= f)
                {
                    // Returns the index of an equal char, which may be any one of several equal
                    // chars.
                    if (p[array] == f)
                        return array;
                    // Discards the midpoint and all lower indices.
                    inf = array + 1;
                }
                else
                    med = array - 1;
            }
            // A negative result encodes the insertion point as ~inf.
            return ~inf;//~(-inf)-1
        }
        #endregion
        #region BinarySearch (Ushort vector + limit)

        /// <summary>
        /// Unsafe. Searches a the position of a specific byte in a sorted array, or the position where the value is going to be included. Is necessary to be sure that array is sorted.
        /// </summary>
        /// <param name="p">Ushort Indexable array.</param>
        /// <param name="l">Ushort Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>If it's successful, the search reports the position. If byte doesn't exist in the array, search return ~P, where P is the correct position for F: "~(-(p))-1". If array length is zero, this returns -1. For convert the position -P to a correct position, use: "~P" or "-(P) -1".</returns>
        public unsafe static int BinarySearch(ushort* p, int l, ushort f)
        {
            // ushort and char are both unsigned 16-bit values, so reinterpreting the pointer keeps
            // the same ordering and the char search returns the same index.
            return BinarySearch((char*)p, l, (char)f);
        }
        #endregion
        #region BinarySearch (Short vector + limit)

        /// <summary>
        /// Unsafe. Searches a the position of a specific byte in a sorted array, or the position where the value is going to be included. Is necessary to be sure that array is sorted.
        /// </summary>
        /// <param name="p">Short Indexable array.</param>
        /// <param name="l">Short Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>If it's successful, the search reports the position. If byte doesn't exist in the array, search return ~P, where P is the correct position for F: "~(-(p))-1". If array length is zero, this returns -1. For convert the position -P to a correct position, use: "~P" or "-(P) -1".</returns>
        public unsafe static int BinarySearch(short* p, int l, short f)
        {
            // short keeps its own body because its signed order differs from char's unsigned
            // order. Example: -1 sorts before 1 here but after it as a char.
            int inf = 0, med = --l;//- 1
            // Continues while the candidate window is non-empty.
            while (inf <= med)
            {
                // The midpoint is computed without summing the two bounds.
                int array = inf + ((med - inf) >> 1);//Divide /2
                // A signed comparison decides the direction.
                if (p[array] <= f)
                {
                    // Returns the index on an exact match.
                    if (p[array] == f)
                        return array;
                    // The lower half is eliminated, including the midpoint.
                    inf = array + 1;
                }
                else
                    med = array - 1;
            }
            // Insertion point as its complement. Example: f below every element gives ~0 = -1.
            return ~inf;//~(-inf)-1
        }
        #endregion
        #region BinarySearch (UInt vector + limit)

        /// <summary>
        /// Unsafe. Searches a the position of a specific byte in a sorted array, or the position where the value is going to be included. Is necessary to be sure that array is sorted.
        /// </summary>
        /// <param name="p">UInt Indexable array.</param>
        /// <param name="l">UInt Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>If it's successful, the search reports the position. If byte doesn't exist in the array, search return ~P, where P is the correct position for F: "~(-(p))-1". If array length is zero, this returns -1. For convert the position -P to a correct position, use: "~P" or "-(P) -1".</returns>
        public unsafe static int BinarySearch(uint* p, int l, uint f)
        {
            // uint compares unsigned, so it cannot share the int search: a value with the top bit
            // set sorts last here. An empty buffer gives -1.
            int inf = 0, med = --l;//- 1
            // Stops when inf exceeds med.
            while (inf <= med)
            {
                // The midpoint index is computed as in the other searches.
                int array = inf + ((med - inf) >> 1);//Divide /2
                // An unsigned comparison matches data sorted as uint.
                if (p[array] <= f)
                {
                    // Exact match returns the index.
                    if (p[array] == f)
                        return array;
                    // Moves the lower bound past the midpoint.
                    inf = array + 1;
                }
                else
                    med = array - 1;
            }
            // Negative complement of the insertion index when f is absent.
            return ~inf;//~(-inf)-1
        }
        #endregion
        #region BinarySearch (Int vector + limit)

        /// <summary>
        /// Unsafe. Searches a the position of a specific byte in a sorted array, or the position where the value is going to be included. Is necessary to be sure that array is sorted.
        /// </summary>
        /// <param name="p">Int Indexable array.</param>
        /// <param name="l">Int Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>If it's successful, the search reports the position. If byte doesn't exist in the array, search return ~P, where P is the correct position for F: "~(-(p))-1". If array length is zero, this returns -1. For convert the position -P to a correct position, use: "~P" or "-(P) -1".</returns>
        public unsafe static int BinarySearch(int* p, int l, int f)
        {
            // Signed int search. l = 0 makes med -1, and the method returns -1 at once.
            int inf = 0, med = --l;//- 1
            // Each pass either returns or narrows the window.
            while (inf <= med)
            {
                // Example: inf = 10 and med = 11 give midpoint 10.
                int array = inf + ((med - inf) >> 1);//Divide /2
                // Elements at or below f send the search right unless equal.
                if (p[array] <= f)
                {
                    // Returns the found index.
                    if (p[array] == f)
                        return array;
                    // All indices up to the midpoint are excluded.
                    inf = array + 1;
                }
                else
                    med = array - 1;
            }
            // ~inf encodes where f would go.
            return ~inf;//~(-inf)-1
        }
        #endregion
        #region BinarySearch (ULong vector + limit)

        /// <summary>
        /// Unsafe. Searches a the position of a specific byte in a sorted array, or the position where the value is going to be included. Is necessary to be sure that array is sorted.
        /// </summary>
        /// <param name="p">ULong Indexable array.</param>
        /// <param name="l">ULong Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>If it's successful, the search reports the position. If byte doesn't exist in the array, search return ~P, where P is the correct position for F: "~(-(p))-1". If array length is zero, this returns -1. For convert the position -P to a correct position, use: "~P" or "-(P) -1".</returns>
        public unsafe static int BinarySearch(ulong* p, int l, ulong f)
        {
            // Unsigned 64-bit search. The index arithmetic stays in int, so l must fit an int.
            int inf = 0, med = --l;//- 1
            // The window is inclusive on both ends.
            while (inf <= med)
            {
                // The midpoint falls between the bounds without overflow.
                int array = inf + ((med - inf) >> 1);//Divide /2
                // Compares as ulong, which matches ascending ulong order.
                if (p[array] <= f)
                {
                    // Returns the index on equality.
                    if (p[array] == f)
                        return array;
                    // Shifts the lower bound past the midpoint.
                    inf = array + 1;
                }
                else
                    med = array - 1;
            }
            // Not found: the result is the complement of the insertion index.
            return ~inf;//~(-inf)-1
        }
        #endregion
        #region BinarySearch (PByte vector + limit)

        /// <summary>
        /// Unsafe. Searches a the position of a specific byte in a sorted array, or the position where the value is going to be included. Is necessary to be sure that array is sorted.
        /// </summary>
        /// <param name="p">PByte Indexable array.</param>
        /// <param name="l">PByte Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>If it's successful, the search reports the position. If byte doesn't exist in the array, search return ~P, where P is the correct position for F: "~(-(p))-1". If array length is zero, this returns -1. For convert the position -P to a correct position, use: "~P" or "-(P) -1".</returns>
        public unsafe static int BinarySearch(PByte* p, int l, PByte f)
        {
            // Same window search for PByte elements, with the order taken from PByte.CompareTo
            // instead of operators.
            int inf = 0, med = --l;//- 1
            // Runs until the window is empty.
            while (inf <= med)
            {
                // The overflow-free midpoint.
                int array = inf + ((med - inf) >> 1);//Divide /2
                // A CompareTo result of -1 moves right, 0 is a hit, and every other value moves
                // left.
                switch (p[array].CompareTo(f))
                {
                    // The element at the midpoint is below f, so the lower bound moves past it.
                    case -1:
                        inf = array + 1;
                        break;
                    // An equal element returns its index.
                    case 0:
                        return array;
                    // Any result other than -1 or 0 is treated as greater and narrows from above.
                    default:
                        med = array - 1;
                        break;
                }
            }
            // The absent value's insertion point is returned as its complement.
            return ~inf;//~(-inf)-1
        }
        #endregion
        #region BinarySearch (PChar vector + limit)

        /// <summary>
        /// Unsafe. Searches a the position of a specific byte in a sorted array, or the position where the value is going to be included. Is necessary to be sure that array is sorted.
        /// </summary>
        /// <param name="p">PChar Indexable array.</param>
        /// <param name="l">PChar Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>If it's successful, the search reports the position. If byte doesn't exist in the array, search return ~P, where P is the correct position for F: "~(-(p))-1". If array length is zero, this returns -1. For convert the position -P to a correct position, use: "~P" or "-(P) -1".</returns>
        public unsafe static int BinarySearch(PChar* p, int l, PChar f)
        {
            // PChar variant of the CompareTo-driven search. An empty buffer returns -1.
            int inf = 0, med = --l;//- 1
            // Loops while inf has not passed med.
            while (inf <= med)
            {
                // Example: inf = 2 and med = 5 give midpoint 3.
                int array = inf + ((med - inf) >> 1);//Divide /2
                // Only the exact results -1 and 0 get their own cases.
                switch (p[array].CompareTo(f))
                {
                    // A smaller element means f lies to the right.
                    case -1:
                        inf = array + 1;
                        break;
                    // A match ends the search with the index.
                    case 0:
                        return array;
                    // Every other CompareTo result lowers the upper bound.
                    default:
                        med = array - 1;
                        break;
                }
            }
            // Complemented insertion index when there is no match.
            return ~inf;//~(-inf)-1
        }
        #endregion
        #region BinarySearch (Long vector + limit)

        /// <summary>
        /// Unsafe. Searches a the position of a specific byte in a sorted array, or the position where the value is going to be included. Is necessary to be sure that array is sorted.
        /// </summary>
        /// <param name="p">Long Indexable array.</param>
        /// <param name="l">Long Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>If it's successful, the search reports the position. If byte doesn't exist in the array, search return ~P, where P is the correct position for F: "~(-(p))-1". If array length is zero, this returns -1. For convert the position -P to a correct position, use: "~P" or "-(P) -1".</returns>
        public unsafe static int BinarySearch(long* p, int l, long f)
        {
            // Signed 64-bit search. With l = 0 it returns -1 without reading p.
            int inf = 0, med = --l;//- 1
            // The window stays inclusive until inf passes med.
            while (inf <= med)
            {
                // Example: inf = 0 and med = 99 give midpoint 49.
                int array = inf + ((med - inf) >> 1);//Divide /2
                // A signed long comparison picks the direction.
                if (p[array] <= f)
                {
                    // Returns immediately on an equal element.
                    if (p[array] == f)
                        return array;
                    // Moves right past the midpoint.
                    inf = array + 1;
                }
                else
                    med = array - 1;
            }
            // A negative result means absent, and ~result is where f belongs.
            return ~inf;//~(-inf)-1
        }
        #endregion
        #region Count (Bytes + L lengtheds)

        /// <summary>
        /// Unsafe. Count all appearance of a value in a not null array.
        /// </summary>
        /// <param name="p">Byte Indexable array.</param>
        /// <param name="l">Byte Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>All fields coincidence. If array length is 0, this returns 0.</returns>
        public unsafe static int Count(byte* p, int l, byte f)
        {
            // A zero or negative length yields a count of 0 without reading p.
            if (l < 1)
                return 0;
            // Running total of equal bytes.
            int ret = 0;
            // The != bound is enough because l is known to be positive here.
            for (int i = 0; i != l; ++i)
            {
                // Every equal element counts, so duplicates add up. Example: {1, 2, 1, 1} with f =
                // 1 gives 3.
                if (p[i] == f)
                    ret++;
            }
            // The total over all l bytes.
            return ret;
        }
        #endregion
        #region Count (Chars + L lengtheds)

        /// <summary>
        /// Unsafe. Count all appearance of a value in a not null array.
        /// </summary>
        /// <param name="p">Cyte Indexable array.</param>
        /// <param name="l">Cyte Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>All fields coincidence. If array length is 0, this returns 0.</returns>
        public unsafe static int Count(char* p, int l, char f)
        {
            // No chars to read when l is below 1, so the count is 0.
            if (l < 1)
                return 0;
            // Starts the count at zero.
            int ret = 0;
            // Visits every index from 0 to l - 1.
            for (int i = 0; i != l; ++i)
            {
                // Chars compare by value, so the ushort and short overloads that reinterpret to
                // char count the same bit patterns.
                if (p[i] == f)
                    ret++;
            }
            // Number of chars equal to f.
            return ret;
        }
        #endregion
        #region Count (Int + L lengtheds)

        /// <summary>
        /// Unsafe. Count all appearance of a value in a not null array.
        /// </summary>
        /// <param name="p">Int Indexable array.</param>
        /// <param name="l">Int Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>All fields coincidence. If array length is 0, this returns 0.</returns>
        public unsafe static int Count(int* p, int l, int f)
        {
            // An empty buffer contains no occurrences.
            if (l < 1)
                return 0;
            // Counter of matching ints.
            int ret = 0;
            // Reads each of the l ints once.
            for (int i = 0; i != l; ++i)
            {
                // The uint overload forwards here, and equality on the reinterpreted bits gives
                // the same count.
                if (p[i] == f)
                    ret++;
            }
            // The count, from 0 up to l.
            return ret;
        }
        #endregion
        #region Count (Long + L lengtheds)

        /// <summary>
        /// Unsafe. Count all appearance of a value in a not null array.
        /// </summary>
        /// <param name="p">Long Indexable array.</param>
        /// <param name="l">Long Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>All fields coincidence. If array length is 0, this returns 0.</returns>
        public unsafe static int Count(long* p, int l, long f)
        {
            // Returns 0 for l of zero or less.
            if (l < 1)
                return 0;
            // Accumulates the occurrences.
            int ret = 0;
            // A full pass over the l longs.
            for (int i = 0; i != l; ++i)
            {
                // The ulong overload relies on this bitwise equality as well.
                if (p[i] == f)
                    ret++;
            }
            // Total occurrences of f.
            return ret;
        }
        #endregion
        #region Count (SBytes + L lengtheds)

        /// <summary>
        /// Unsafe. Count all appearance of a value in a not null array.
        /// </summary>
        /// <param name="p">SByte Indexable array.</param>
        /// <param name="l">SByte Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>All fields coincidence. If array length is 0, this returns 0.</returns>
        public unsafe static int Count(sbyte* p, int l, sbyte f)
            { return Count((byte*)p, l, (byte)f); }
        #endregion
        #region Count (UShorts + L lengtheds)

        /// <summary>
        /// Unsafe. Count all appearance of a value in a not null array.
        /// </summary>
        /// <param name="p">Ushort Indexable array.</param>
        /// <param name="l">Ushort Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>All fields coincidence. If array length is 0, this returns 0.</returns>
        public unsafe static int Count(ushort* p, int l, ushort f)
            { return Count((char*)p, l, (char)f); }
        #endregion
        #region Count (Shorts + L lengtheds)

        /// <summary>
        /// Unsafe. Count all appearance of a value in a not null array.
        /// </summary>
        /// <param name="p">Short Indexable array.</param>
        /// <param name="l">Short Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>All fields coincidence. If array length is 0, this returns 0.</returns>
        public unsafe static int Count(short* p, int l, short f)
            { return Count((char*)p, l, (char)f); }
        #endregion
        #region Count (UInt + L lengtheds)

        /// <summary>
        /// Unsafe. Count all appearance of a value in a not null array.
        /// </summary>
        /// <param name="p">UInt Indexable array.</param>
        /// <param name="l">UInt Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>All fields coincidence. If array length is 0, this returns 0.</returns>
        public unsafe static int Count(uint* p, int l, uint f)
            { return Count((int*)p, l, (int)f); }
        #endregion
        #region Count (ULong + L lengtheds)

        /// <summary>
        /// Unsafe. Count all appearance of a value in a not null array.
        /// </summary>
        /// <param name="p">ULong Indexable array.</param>
        /// <param name="l">ULong Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>All fields coincidence. If array length is 0, this returns 0.</returns>
        public unsafe static int Count(ulong* p, int l, ulong f)
            { return Count((long*)p, l, (long)f); }
        #endregion

        #region Count (Byte pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all Appearance of a field in a chained array.
        /// </summary>
        /// <param name="p">Byte chained array.</param>
        /// <param name="l">Byte chained array length.</param>
        /// <param name="pf">Byte chained array field to obtain all her appearance.</param>
        /// <param name="lf">Appearance length.</param>
        /// <param name="noCopStack">True to no copy pf in the stack memory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int Count(byte* p, int l, byte* pf, int lf, bool noCopStack)
        {
            // Handles the cases where a scan is pointless: a one-element pattern, an empty or
            // negative pattern, or a pattern at least as long as p.
            if (lf < 2 || lf >= l)
            {
                // A single element delegates to the value Count, which also covers l <= 0 by
                // returning 0.
                if (lf == 1)
                    return Count(p, l, *pf);
                // A pattern exactly as long as p can occur only once, when the whole buffer equals
                // it. lf > 0 stops an empty pattern on an empty buffer from counting.
                if (lf == l && lf > 0 && Equal(p, pf, l))
                    return 1;
                // Longer patterns, and patterns of length zero or less, count as 0.
                return 0;
            }
            // The pattern is copied to the stack only if the caller allows it, pf is above
            // General.MaximumStack, p has at least 128 more elements than the pattern, the pattern
            // is under 2048 bytes and the frame is above General.MinimumStack.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l - lf > 127 &&
                lf < 2048 &&
                &lf > General.MinimumStack)
            {
                // The stack copy lasts for all the IndexOf calls in the loop below.
                byte* tmp = stackalloc byte[lf];
                General.Copy(pf, tmp, lf);
                // Every later search uses the local copy of the pattern.
                pf = tmp;
            }
            // i counts matches. p and l are advanced in place, so they describe only the part not
            // yet searched.
            int i = 0;
            while (true)
            {
                // The sequence IndexOf returns the first start of pf within the remaining l
                // elements, or -1. It gets true as its noCopStack, so that call makes no stack
                // copy of its own.
                int tpro = IndexOf(p, l, pf, lf, true);
                // No further occurrence in the remaining elements ends the count.
                if (tpro == -1)//Break:
                    break;
                // One more non-overlapping occurrence.
                i++;
                // tpro becomes the number of elements consumed: the hit's offset plus the pattern
                // length. The next search starts just after the match, so overlapping matches are
                // skipped. Example: p = aaaa and pf = aa give hits at 0 and 2, a count of 2.
                tpro += lf;//Processed:
                // Shrinks the remaining length by what was consumed.
                l -= tpro;
                // Fewer elements left than the pattern length cannot hold another match.
                if (l < lf)//Out range:
                    break;
                // Moves the start past the consumed part.
                p += tpro;
            }
            // Number of non-overlapping occurrences found.
            return i;
        }
        #endregion
        #region Count (SByte pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all Appearance of a field in a chained array.
        /// </summary>
        /// <param name="p">SByte chained array.</param>
        /// <param name="l">SByte chained array length.</param>
        /// <param name="pf">SByte chained array field to obtain all her appearance.</param>
        /// <param name="lf">Appearance length.</param>
        /// <param name="noCopStack">True to no copy pf in the stack memory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int Count(sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
            { return Count((byte*)p, l, (byte*)pf, lf, noCopStack); }
        #endregion
        #region Count (Char pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all Appearance of a field in a chained array.
        /// </summary>
        /// <param name="p">Char chained array.</param>
        /// <param name="l">Char chained array length.</param>
        /// <param name="pf">Char chained array field to obtain all her appearance.</param>
        /// <param name="lf">Appearance length.</param>
        /// <param name="noCopStack">True to no copy pf in the stack memory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int Count(char* p, int l, char* pf, int lf, bool noCopStack)
        {
            // Short-circuits a one-char pattern, an empty or negative pattern, and a pattern not
            // shorter than p.
            if (lf < 2 || lf >= l)
            {
                // A one-char pattern counts single chars through the value Count.
                if (lf == 1)
                    return Count(p, l, *pf);
                // When both lengths are equal and positive, the only possible match is the whole
                // buffer.
                if (lf == l && lf > 0 && Equal(p, pf, l))
                    return 1;
                // All other short-circuit cases have no occurrence.
                return 0;
            }
            // Stack-copy guard for a char pattern under 1024 elements, which is 2048 bytes. It
            // needs at least 128 more chars in p than in pf.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l - lf > 127 &&
                lf < 1024 &&
                &lf > General.MinimumStack)
            {
                // Copies the lf pattern chars to a stack buffer that lives until return.
                char* tmp = stackalloc char[lf];
                General.Copy(pf, tmp, lf);
                // The search loop below reads the copy.
                pf = tmp;
            }
            // Match counter. p and l will track the unsearched tail.
            int i = 0;
            // Each pass finds one occurrence or stops.
            while (true)
            {
                // Finds the pattern in the remaining chars, with true so the inner call does no
                // copying of its own.
                int tpro = IndexOf(p, l, pf, lf, true);
                // -1 means the tail holds no further occurrence.
                if (tpro == -1)//Break:
                    break;
                // Counts the occurrence just found.
                i++;
                // Offset plus pattern length, so the chars of the match are not reused. Example: a
                // hit at offset 3 with lf = 4 consumes 7 chars.
                tpro += lf;//Processed:
                // Remaining chars after the consumed prefix.
                l -= tpro;
                // A tail shorter than the pattern cannot match again.
                if (l < lf)//Out range:
                    break;
                // Advances to the first char after the match.
                p += tpro;
            }
            // Count of non-overlapping char-sequence occurrences.
            return i;
        }
        #endregion
        
        /// <summary>
        /// Unsafe. Counts all Appearance of a field in a chained array.
        /// </summary>
        /// <param name="p">Short chained array.</param>
        /// <param name="l">Short chained array length.</param>
        /// <param name="pf">Short chained array field to obtain all her appearance.</param>
        /// <param name="lf">Appearance length.</param>
        /// <param name="noCopStack">True to no copy pf in the stack memory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int Count(short* p, int l, short* pf, int lf, bool noCopStack)
            { return Count((char*)p, l, (char*)pf, lf, noCopStack); }
            
        #region Count (Ushort pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all Appearance of a field in a chained array.
        /// </summary>
        /// <param name="p">Ushort chained array.</param>
        /// <param name="l">Ushort chained array length.</param>
        /// <param name="pf">Ushort chained array field to obtain all her appearance.</param>
        /// <param name="lf">Appearance length.</param>
        /// <param name="noCopStack">True to no copy pf in the stack memory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int Count(ushort* p, int l, ushort* pf, int lf, bool noCopStack)
            { return Count((char*)p, l, (char*)pf, lf, noCopStack); }
        #endregion
        #region CountAny (Byte pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all byte of a second array found in a chained array.
        /// </summary>
        /// <param name="p">Byte chained array.</param>
        /// <param name="l">Byte chained array length.</param>
        /// <param name="pf">Byte chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int CountAny(byte* p, int l, byte* pf, int lf, bool noCopStack)
        {
            // An empty or negative-length buffer gives a count of 0.
            if (l < 1)
                return 0;
            else if (lf < 2)
            {
                // One field is simply the value Count. Without fields nothing can match, so 0.
                if (lf == 1)
                    return Count(p, l, *pf);//One field:
                return 0;
            }
            // i runs over p and j over the fields.
            int i, j;
            // Same stack-copy guard as the other byte searches: at least 128 elements in p, fewer
            // than 2048 fields, and the caller not forbidding it.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l > 127 &&
                lf < 2048 &&
                &lf > General.MinimumStack)
            {
                // The field copy stays valid for the whole counting pass.
                byte* tmp = stackalloc byte[lf];
                General.Copy(pf, tmp, lf);
                // Later comparisons read the copy.
                pf = tmp;
            }
            // Number of elements of p that equal some field.
            int sum = 0;
            // Every element of p is visited, whether or not it matches.
            for (i = 0; i < l; i++)//Search in the array:
            {
                // The inner loop stops at the first equal field, so each element of p counts at
                // most once even if pf holds duplicates. Example: p = {1, 2, 3, 2} and pf = {2, 2,
                // 3} give 3.
                for (j = 0; j < lf; j++) //Compairing with next pf field:
                if (p[i] == pf[j])
                {
                    // Counts this element once.
                    sum++;
                    // Leaves the field loop only, and the outer loop moves to the next element.
                    break;
                }
            }
            // The count lies between 0 and l.
            return sum;
        }
        #endregion
        #region CountAny (Char pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all byte of a second array found in a chained array.
        /// </summary>
        /// <param name="p">Char chained array.</param>
        /// <param name="l">Char chained array length.</param>
        /// <param name="pf">Char chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int CountAny(char* p, int l, char* pf, int lf, bool noCopStack)
        {
            // Returns 0 for a non-positive length.
            if (l < 1)
                return 0;
            else if (lf < 2)
            {
                // A single char field counts through the value Count. An empty field set counts 0.
                if (lf == 1)
                    return Count(p, l, *pf);//One field:
                return 0;
            }
            // Loop indices for p and for the fields.
            int i, j;
            // Stack-copy guard with the field bound at 1024 chars.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l > 127 &&
                lf < 1024 &&
                &lf > General.MinimumStack)
            {
                // Copies the fields into a stack buffer of lf chars.
                char* tmp = stackalloc char[lf];
                General.Copy(pf, tmp, lf);
                // The counting loops below read the copy.
                pf = tmp;
            }
            // Elements matched so far.
            int sum = 0;
            // Scans all l chars of p.
            for (i = 0; i < l; i++)//Search in the array:
            {
                // Tests the current char against each field in turn.
                for (j = 0; j < lf; j++) //Compairing with next pf field:
                if (p[i] == pf[j])
                {
                    // The char matched a field.
                    sum++;
                    // Prevents a second count for the same char when pf repeats a value.
                    break;
                }
            }
            // Number of chars in p that belong to the field set.
            return sum;
        }
        #endregion
        #region CountAny (Int pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all byte of a second array found in a chained array.
        /// </summary>
        /// <param name="p">Int chained array.</param>
        /// <param name="l">Int chained array length.</param>
        /// <param name="pf">Int chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int CountAny(int* p, int l, int* pf, int lf, bool noCopStack)
        {
            // Nothing to count in an empty buffer.
            if (l < 1)
                return 0;
            else if (lf < 2)
            {
                // A single int field delegates to the value Count. Zero fields give 0.
                if (lf == 1)
                    return Count(p, l, *pf);//One field:
                return 0;
            }
            // Outer and inner indices.
            int i, j;
            // Stack-copy guard with the field bound at 512 ints.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l > 127 &&
                lf < 512 &&
                &lf > General.MinimumStack)
            {
                // The int copy of the fields.
                int* tmp = stackalloc int[lf];
                General.Copy(pf, tmp, lf);
                // The copy replaces pf for the comparisons.
                pf = tmp;
            }
            // Matching element counter.
            int sum = 0;
            // Visits each int in p once.
            for (i = 0; i < l; i++)//Search in the array:
            {
                // Checks the element against every field until one is equal.
                for (j = 0; j < lf; j++) //Compairing with next pf field:
                if (p[i] == pf[j])
                {
                    // One increment per matching element.
                    sum++;
                    // Skips the remaining fields for this element.
                    break;
                }
            }
            // The total of matching ints.
            return sum;
        }
        #endregion
        #region CountAny (Long pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all byte of a second array found in a chained array.
        /// </summary>
        /// <param name="p">Long chained array.</param>
        /// <param name="l">Long chained array length.</param>
        /// <param name="pf">Long chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int CountAny(long* p, int l, long* pf, int lf, bool noCopStack)
        {
            // Zero or negative length returns 0.
            if (l < 1)
                return 0;
            else if (lf < 2)
            {
                // One long field uses the value Count. An empty field set returns 0.
                if (lf == 1)
                    return Count(p, l, *pf);//One field:
                return 0;
            }
            // i indexes p and j indexes pf.
            int i, j;
            // Stack-copy guard with the field bound at 256 longs.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l > 127 &&
                lf < 256 &&
                &lf > General.MinimumStack)
            {
                // Holds lf longs copied from the caller.
                long* tmp = stackalloc long[lf];
                General.Copy(pf, tmp, lf);
                // pf now addresses the stack copy.
                pf = tmp;
            }
            // Count of elements equal to any field.
            int sum = 0;
            // Full pass over p.
            for (i = 0; i < l; i++)//Search in the array:
            {
                // Example: p = {7, 8, 9} and pf = {9, 7} count 7 and 9, giving 2.
                for (j = 0; j < lf; j++) //Compairing with next pf field:
                if (p[i] == pf[j])
                {
                    // Counts the current element.
                    sum++;
                    // One count per element, however many fields it equals.
                    break;
                }
            }
            // Final count.
            return sum;
        }
        #endregion
        #region CountAny (SByte pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all byte of a second array found in a chained array.
        /// </summary>
        /// <param name="p">SByte chained array.</param>
        /// <param name="l">SByte chained array length.</param>
        /// <param name="pf">SByte chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int CountAny(sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
            { return CountAny((byte*)p, l, (byte*)pf, lf, noCopStack); }
        #endregion
        #region CountAny (UShort pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all byte of a second array found in a chained array.
        /// </summary>
        /// <param name="p">UShort chained array.</param>
        /// <param name="l">UShort chained array length.</param>
        /// <param name="pf">UShort chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int CountAny(ushort* p, int l, ushort* pf, int lf, bool noCopStack)
            { return CountAny((char*)p, l, (char*)pf, lf, noCopStack); }
        #endregion
        #region CountAny (Short pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all byte of a second array found in a chained array.
        /// </summary>
        /// <param name="p">Short chained array.</param>
        /// <param name="l">Short chained array length.</param>
        /// <param name="pf">Short chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int CountAny(short* p, int l, short* pf, int lf, bool noCopStack)
            { return CountAny((char*)p, l, (char*)pf, lf, noCopStack); }
        #endregion
        #region CountAny (UInt pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all byte of a second array found in a chained array.
        /// </summary>
        /// <param name="p">UInt chained array.</param>
        /// <param name="l">UInt chained array length.</param>
        /// <param name="pf">UInt chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int CountAny(uint* p, int l, uint* pf, int lf, bool noCopStack)
            { return CountAny((int*)p, l, (int*)pf, lf, noCopStack); }
        #endregion
        #region CountAny (ULong pointers + LF limit)

        /// <summary>
        /// Unsafe. Counts all byte of a second array found in a chained array.
        /// </summary>
        /// <param name="p">ULong chained array.</param>
        /// <param name="l">ULong chained array length.</param>
        /// <param name="pf">ULong chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Nummber of all appeareance.</returns>
        public unsafe static int CountAny(ulong* p, int l, ulong* pf, int lf, bool noCopStack)
            { return CountAny((long*)p, l, (long*)pf, lf, noCopStack); }
        #endregion

        #region Locations (Bytes + L lengtheds)

        /// <summary>
        /// Safe! Get all positions of a appearance in a not null byte array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Indexable array.</param>
        /// <param name="l">Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints Locations(Ints ret, int sum, byte* p, int l, byte f)
        {
            // With no elements the given ret comes back untouched, so a null ret stays null and no
            // collection is created.
            if (l < 1)
                return ret;
            // The index i is declared once and shared by whichever loop runs.
            int i = 0;
            // A collection is made only when at least one element will be scanned. A
            // caller-supplied one keeps its earlier entries and receives new ones at the end.
            if (ret == null)//New array:
                ret = new Ints();
            // The two loops differ only in adding sum to each position. Example: sum = 10 with
            // matches at 0 and 3 appends 10 and 13.
            if (sum != 0)
            {
                // Scans all l bytes, adding the offset to every hit.
                for (; i != l; ++i)
                {
                    // Each equal byte appends its shifted index.
                    if (p[i] == f)
                        ret.Append(i + sum);
                }
            }
            else
            {
                // With sum zero, raw indices are appended.
                for (; i != l; ++i)
                {
                    // Appends the index of every equal byte.
                    if (p[i] == f)
                        ret.Append(i);
                }
            }
            // Positions are appended in ascending order. ret is the passed collection or the new
            // one.
            return ret;
        }
        #endregion
        #region Locations (Chars + L lengtheds)

        /// <summary>
        /// Safe! Get all positions of a appearance in a not null char array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Indexable array.</param>
        /// <param name="l">Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints Locations(Ints ret, int sum, char* p, int l, char f)
        {
            // A non-positive length returns ret as given, which may be null.
            if (l < 1)
                return ret;
            // The scan index used by both loops.
            int i = 0;
            // Creates the result collection only when needed, and otherwise appends to the
            // caller's.
            if (ret == null)//New array:
                ret = new Ints();
            // Chooses between offset and plain positions. Example: sum = 5 turns hit 2 into 7.
            if (sum != 0)
            {
                // Offset loop over every char.
                for (; i != l; ++i)
                {
                    // A matching char appends i + sum.
                    if (p[i] == f)
                        ret.Append(i + sum);
                }
            }
            else
            {
                // Plain loop, used when no offset is requested.
                for (; i != l; ++i)
                {
                    // A matching char appends i.
                    if (p[i] == f)
                        ret.Append(i);
                }
            }
            // The collection now holds every matching position in ascending order after any
            // earlier entries.
            return ret;
        }
        #endregion
        #region Locations (Int + L lengtheds)

        /// <summary>
        /// Safe! Get all positions of a appearance in a not null int array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Indexable array.</param>
        /// <param name="l">Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints Locations(Ints ret, int sum, int* p, int l, int f)
        {
            // Returns the caller's ret unchanged when there are no ints to scan.
            if (l < 1)
                return ret;
            // Shared scan index.
            int i = 0;
            // A new Ints is created only when ret is null.
            if (ret == null)//New array:
                ret = new Ints();
            // Offset or plain positions, depending on sum.
            if (sum != 0)
            {
                // Offset loop over all l ints.
                for (; i != l; ++i)
                {
                    // Appends the position plus sum for each equal int.
                    if (p[i] == f)
                        ret.Append(i + sum);
                }
            }
            else
            {
                // Plain loop over all l ints.
                for (; i != l; ++i)
                {
                    // Appends the raw index of each equal int.
                    if (p[i] == f)
                        ret.Append(i);
                }
            }
            // Ascending positions appended to ret.
            return ret;
        }
        #endregion
        #region Locations (Long + L lengtheds)

        /// <summary>
        /// Safe! Get all positions of a appearance in a not null long array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Indexable array.</param>
        /// <param name="l">Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints Locations(Ints ret, int sum, long* p, int l, long f)
        {
            // A non-positive length leaves ret as passed.
            if (l < 1)
                return ret;
            // Shared index for both loops.
            int i = 0;
            // Creates the output only if the caller passed none.
            if (ret == null)//New array:
                ret = new Ints();
            // Splits into offset and plain scans.
            if (sum != 0)
            {
                // Offset scan over the l longs.
                for (; i != l; ++i)
                {
                    // Each equal long appends i + sum.
                    if (p[i] == f)
                        ret.Append(i + sum);
                }
            }
            else
            {
                // Plain scan.
                for (; i != l; ++i)
                {
                    // Each equal long appends its index.
                    if (p[i] == f)
                        ret.Append(i);
                }
            }
            // All matching positions, in ascending order.
            return ret;
        }
        #endregion
        #region Locations (SBytes + L lengtheds)

        /// <summary>
        /// Safe! Get all positions of a appearance in a not null sbyte array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Indexable array.</param>
        /// <param name="l">Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints Locations(Ints ret, int sum, sbyte* p, int l, sbyte f)
            { return Locations(ret, sum, (byte*)p, l, (byte)f); }
        #endregion
        #region Locations (Shorts + L lengtheds)

        /// <summary>
        /// Safe! Get all positions of a appearance in a not null short array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Indexable array.</param>
        /// <param name="l">Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints Locations(Ints ret, int sum, short* p, int l, short f)
            { return Locations(ret, sum, (char*)p, l, (char)f); }
        #endregion
        #region Locations (UShorts + L lengtheds)

        /// <summary>
        /// Safe! Get all positions of a appearance in a not null ushort array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Indexable array.</param>
        /// <param name="l">Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints Locations(Ints ret, int sum, ushort* p, int l, ushort f)
            { return Locations(ret, sum, (char*)p, l, (char)f); }
        #endregion
        #region Locations (UInt + L lengtheds)

        /// <summary>
        /// Safe! Get all positions of a appearance in a not null uint array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Indexable array.</param>
        /// <param name="l">Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints Locations(Ints ret, int sum, uint* p, int l, uint f)
            { return Locations(ret, sum, (int*)p, l, (int)f); }
        #endregion
        #region Locations (ULong + L lengtheds)

        /// <summary>
        /// Safe! Get all positions of a appearance in a not null ulong array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Indexable array.</param>
        /// <param name="l">Indexable Length.</param>
        /// <param name="f">Searching field.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints Locations(Ints ret, int sum, ulong* p, int l, ulong f)
            { return Locations(ret, sum, (long*)p, l, (long)f); }
        #endregion
        #region LocationsAny (Bytes + LF lengtheds)

        /// <summary>
        /// Safe! Get all positions of a second array found in a chained array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Byte chained array.</param>
        /// <param name="l">Byte chained array length.</param>
        /// <param name="pf">Byte chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints LocationsAny(Ints ret, int sum, byte* p, int l, byte* pf, int lf, bool noCopStack)
        {
            // An empty buffer returns ret as given, possibly null.
            if (l < 1)
                return ret;
            else if (lf < 2)
            {
                // A single field is the same as the value Locations, which applies sum too.
                if (lf == 1)
                    return Locations(ret, sum, p, l, *pf);//One field:
                // lf of zero or less has no fields, and ret is returned as given, possibly null.
                return ret;
            }
            // From here on ret is never null.
            if (ret == null)//New array:
                ret = new Ints();
            // i runs over p and j over pf.
            int i, j;
            // Stack-copy guard: the caller allows it, pf is above General.MaximumStack, p has at
            // least 128 elements, there are fewer than 2048 fields, and the frame is above
            // General.MinimumStack.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l > 127 &&
                lf < 2048 &&
                &lf > General.MinimumStack)
            {
                // A stack buffer of lf bytes receives the fields.
                byte* tmp = stackalloc byte[lf];
                General.Copy(pf, tmp, lf);
                // The scan below reads the copy.
                pf = tmp;
            }
            // sum nonzero shifts every appended position by sum.
            if (sum != 0)
            {
                // Visits every byte of p.
                for (i = 0; i < l; i++)//Search in the array:
                {
                    // The first equal field records the position and breaks, so a position is
                    // appended at most once even when pf repeats a value.
                    for (j = 0; j < lf; j++) //Compairing with next pf field:
                    if (p[i] == pf[j])
                    {
                        // Appends the shifted position. Example: sum = 100 and a hit at 4 give
                        // 104.
                        ret.Append(i + sum);
                        // Stops checking fields for this byte.
                        break;
                    }
                }
            }
            else
            {
                // Unshifted scan over all bytes.
                for (i = 0; i < l; i++)//Search in the array:
                {
                    // Compares the byte against each field until one is equal.
                    for (j = 0; j < lf; j++) //Compairing with next pf field:
                        if (p[i] == pf[j])
                        {
                            // Appends the raw index.
                            ret.Append(i);
                            // One entry per matching byte.
                            break;
                        }
                }
            }
            // Positions are ascending, because p is scanned from the start.
            return ret;
        }
        #endregion
        #region LocationsAny (Chars + LF lengtheds)

        /// <summary>
        /// Safe! Get all positions of a second array found in a chained array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Char chained array.</param>
        /// <param name="l">Char chained array length.</param>
        /// <param name="pf">Char chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints LocationsAny(Ints ret, int sum, char* p, int l, char* pf, int lf, bool noCopStack)
        {
            // A non-positive length returns ret unchanged.
            if (l < 1)
                return ret;
            else if (lf < 2)
            {
                // One char field is passed to the value Locations with the same sum. An empty
                // field set leaves ret as given.
                if (lf == 1)
                    return Locations(ret, sum, p, l, *pf);//One field:
                // No fields means no positions, and ret may still be null here.
                return ret;
            }
            // Ensures a collection exists before any append.
            if (ret == null)//New array:
                ret = new Ints();
            // Indices for p and the fields.
            int i, j;
            // Stack-copy guard here requires fewer than 2048 char fields, along with the length
            // and stack-bound conditions.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l > 127 &&
                lf < 2048 &&
                &lf > General.MinimumStack)
            {
                // The stack buffer holds lf chars.
                char* tmp = stackalloc char[lf];
                General.Copy(pf, tmp, lf);
                // pf now addresses the stack copy.
                pf = tmp;
            }
            // Picks the offset or plain loop.
            if (sum != 0)
            {
                // Offset loop over p.
                for (i = 0; i < l; i++)//Search in the array:
                {
                    // Finds whether the char equals any field.
                    for (j = 0; j < lf; j++) //Compairing with next pf field:
                    if (p[i] == pf[j])
                    {
                        // Appends the index plus sum.
                        ret.Append(i + sum);
                        // Each char contributes at most one position.
                        break;
                    }
                }
            }
            else
            {
                // Plain loop over p.
                for (i = 0; i < l; i++)//Search in the array:
                {
                    // Checks each field in order.
                    for (j = 0; j < lf; j++) //Compairing with next pf field:
                        if (p[i] == pf[j])
                        {
                            // Appends the raw index.
                            ret.Append(i);
                            // No duplicate entry for a char that equals several fields.
                            break;
                        }
                }
            }
            // Ascending matching positions.
            return ret;
        }
        #endregion
        #region LocationsAny (Int + LF lengtheds)

        /// <summary>
        /// Safe! Get all positions of a second array found in a chained array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Int chained array.</param>
        /// <param name="l">Int chained array length.</param>
        /// <param name="pf">Int chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints LocationsAny(Ints ret, int sum, int* p, int l, int* pf, int lf, bool noCopStack)
        {
            // An empty buffer returns ret as passed.
            if (l < 1)
                return ret;
            else if (lf < 2)
            {
                // A single int field uses the value Locations. No fields leaves ret untouched.
                if (lf == 1)
                    return Locations(ret, sum, p, l, *pf);//One field:
                // ret is returned unchanged, null or not.
                return ret;
            }
            // Creates the output collection if needed.
            if (ret == null)//New array:
                ret = new Ints();
            // Loop indices.
            int i, j;
            // Stack-copy guard here requires fewer than 2048 int fields.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l > 127 &&
                lf < 2048 &&
                &lf > General.MinimumStack)
            {
                // The stack buffer of lf ints.
                int* tmp = stackalloc int[lf];
                General.Copy(pf, tmp, lf);
                // The copy is used for all comparisons.
                pf = tmp;
            }
            // Chooses shifted or raw positions.
            if (sum != 0)
            {
                // Shifted scan.
                for (i = 0; i < l; i++)//Search in the array:
                {
                    // Compares against each field.
                    for (j = 0; j < lf; j++) //Compairing with next pf field:
                    if (p[i] == pf[j])
                    {
                        // Appends i + sum.
                        ret.Append(i + sum);
                        // At most one append per element.
                        break;
                    }
                }
            }
            else
            {
                // Raw scan.
                for (i = 0; i < l; i++)//Search in the array:
                {
                    // Tests the fields for the current int.
                    for (j = 0; j < lf; j++) //Compairing with next pf field:
                        if (p[i] == pf[j])
                        {
                            // Appends i.
                            ret.Append(i);
                            // Moves on after the first equal field.
                            break;
                        }
                }
            }
            // The collection with all positions appended.
            return ret;
        }
        #endregion
        #region LocationsAny (Long pointers + LF limit)

        /// <summary>
        /// Safe! Get all positions of a second array found in a chained array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Long chained array.</param>
        /// <param name="l">Long chained array length.</param>
        /// <param name="pf">Long chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints LocationsAny(Ints ret, int sum, long* p, int l, long* pf, int lf, bool noCopStack)
        {
            // A non-positive length returns ret untouched.
            if (l < 1)
                return ret;
            else if (lf < 2)
            {
                // One long field is handled by the value Locations. Zero fields return ret.
                if (lf == 1)
                    return Locations(ret, sum, p, l, *pf);//One field:
                // No fields means nothing to append.
                return ret;
            }
            // Guarantees a non-null result from here on.
            if (ret == null)//New array:
                ret = new Ints();
            // Scan indices.
            int i, j;
            // Stack-copy guard here requires fewer than 2048 long fields.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l > 127 &&
                lf < 2048 &&
                &lf > General.MinimumStack)
            {
                // Copies lf longs to the stack.
                long* tmp = stackalloc long[lf];
                General.Copy(pf, tmp, lf);
                // Comparisons now read the copy.
                pf = tmp;
            }
            // Offset branch when sum is nonzero.
            if (sum != 0)
            {
                // Visits each long in p.
                for (i = 0; i < l; i++)//Search in the array:
                {
                    // Checks every field until one is equal.
                    for (j = 0; j < lf; j++) //Compairing with next pf field:
                    if (p[i] == pf[j])
                    {
                        // Appends the offset position.
                        ret.Append(i + sum);
                        // Ends the field loop for this element.
                        break;
                    }
                }
            }
            else
            {
                // Branch with no offset.
                for (i = 0; i < l; i++)//Search in the array:
                {
                    // Field comparison for the current long.
                    for (j = 0; j < lf; j++) //Compairing with next pf field:
                        if (p[i] == pf[j])
                        {
                            // Appends the raw index.
                            ret.Append(i);
                            // Only one entry per element.
                            break;
                        }
                }
            }
            // All positions, in ascending order.
            return ret;
        }
        #endregion
        #region LocationsAny (SByte pointers + LF limit)

        /// <summary>
        /// Safe! Get all positions of a second array found in a chained array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">SByte chained array.</param>
        /// <param name="l">SByte chained array length.</param>
        /// <param name="pf">SByte chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints LocationsAny(Ints ret, int sum, sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
            { return LocationsAny(ret, sum, (byte*)p, l, (byte*)pf, lf, noCopStack); }
        #endregion
        #region LocationsAny (Short pointers + LF limit)

        /// <summary>
        /// Safe! Get all positions of a second array found in a chained array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Short chained array.</param>
        /// <param name="l">Short chained array length.</param>
        /// <param name="pf">Short chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints LocationsAny(Ints ret, int sum, short* p, int l, short* pf, int lf, bool noCopStack)
            { return LocationsAny(ret, sum, (char*)p, l, (char*)pf, lf, noCopStack); }
        #endregion
        #region LocationsAny (UShort pointers + LF limit)

        /// <summary>
        /// Safe! Get all positions of a second array found in a chained array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">UShort chained array.</param>
        /// <param name="l">UShort chained array length.</param>
        /// <param name="pf">UShort chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints LocationsAny(Ints ret, int sum, ushort* p, int l, ushort* pf, int lf, bool noCopStack)
            { return LocationsAny(ret, sum, (char*)p, l, (char*)pf, lf, noCopStack); }
        #endregion
        #region LocationsAny (UInt pointers + LF limit)

        /// <summary>
        /// Safe! Get all positions of a second array found in a chained array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">UInt chained array.</param>
        /// <param name="l">UInt chained array length.</param>
        /// <param name="pf">UInt chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints LocationsAny(Ints ret, int sum, uint* p, int l, uint* pf, int lf, bool noCopStack)
            { return LocationsAny(ret, sum, (int*)p, l, (int*)pf, lf, noCopStack); }
        #endregion
        #region LocationsAny (ULong pointers + LF limit)

        /// <summary>
        /// Safe! Get all positions of a second array found in a chained array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">ULong chained array.</param>
        /// <param name="l">ULong chained array length.</param>
        /// <param name="pf">ULong chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints LocationsAny(Ints ret, int sum, ulong* p, int l, ulong* pf, int lf, bool noCopStack)
            { return LocationsAny(ret, sum, (long*)p, l, (long*)pf, lf, noCopStack); }
        #endregion
        #region Locations (Byte pointers + LF limit)

        /// <summary>
        /// Safe! Get all positions of a second array found in a chained array. Is necessary call result with "Dispose()".
        /// </summary>
        /// <param name="ret">Object to put results, or null, ints are returned in a new object.</param>
        /// <param name="sum">Summarize this to all result.</param>
        /// <param name="p">Byte chained array.</param>
        /// <param name="l">Byte chained array length.</param>
        /// <param name="pf">Byte chained array fields to search.</param>
        /// <param name="lf">Field length.</param>
        /// <param name="noCopStack">True to no copy the stackmemory.</param>
        /// <returns>Object reference with all found positions. If array length is 0, this returns an object without references.</returns>
        public unsafe static Ints Locations(Ints ret, int sum, byte* p, int l, byte* pf, int lf, bool noCopStack)
        {
            // Short-circuits a one-element pattern, an empty pattern, and a pattern at least as
            // long as p.
            if (lf < 2 || lf >= l)
            {
                // One element reduces to the value Locations, which also handles l <= 0 and
                // applies sum.
                if (lf == 1)
                    return Locations(ret, sum, p, l, *pf);
                // For l <= 0 nothing is created, and ret is returned as given.
                if (l > 0)
                {
                    // Equal lengths can match only at position 0, which is recorded as sum.
                    if (lf == l && Equal(p, pf, l))//Aggregate:
                    {
                        // Created with argument 1, because at most one position is added.
                        if (ret == null)
                            ret = new Ints(1);
                        // The single match position, shifted by the offset.
                        ret.Append(sum);
                    }
                    else if (ret == null)//New array:
                        ret = new Ints();
                }
                // A longer or empty pattern appends nothing, but for l > 0 the caller still gets a
                // non-null collection.
                return ret;
            }
            // The general path always returns a collection.
            if (ret == null)
                ret = new Ints();
            // Stack-copy guard for the pattern: allowed by the caller, pf above
            // General.MaximumStack, at least 128 more bytes in p than in the pattern, the pattern
            // under 2048 bytes, and the frame above General.MinimumStack.
            if (
                noCopStack == false &&
                pf > General.MaximumStack &&
                l - lf > 127 &&
                lf < 2048 &&
                &lf > General.MinimumStack)
            {
                // The pattern copy stays valid for every search in the loop.
                byte* tmp = stackalloc byte[lf];
                General.Copy(pf, tmp, lf);
                // Later IndexOf calls read the copy.
                pf = tmp;
            }
            // i starts as the original length to search. When sum is nonzero, l is raised and p
            // lowered by the same amount, so p + sum still points at the original start and l -
            // sum still gives what remains. sum thus serves as both the reported position and the
            // search offset.
            int i = l; if (sum != 0) { l += sum; p -= sum; }//Summatize.
            // Runs at least once, because the short-circuit above guarantees lf < l.
            do
            {
                // Searches the remaining i elements starting at p + sum, with true so the call
                // makes no copy. The result is relative to that start.
                i = IndexOf(p + sum, i, pf, lf, true);
                // No further occurrence ends the loop.
                if (i == -1)
                    break;
                // sum moves to the absolute position of this hit, which is also the value
                // appended. Example: sum = 10, l = 20 and lf = 3 with a hit at 4 append 14.
                ret.Append(sum = sum + i);
                // Skips the matched elements so that matches never overlap. In the example sum
                // becomes 17.
                sum += lf;
                // The remaining length. In the example l is 30 after the shift, so i = 13, which
                // is the 20 original elements minus the 7 consumed. The loop stops once fewer than
                // lf remain.
                i = l - sum;
            } while(lf <= i);
            // Start positions of every non-overlapping match, shifted by the initial sum, in
            // ascending order.
            return ret;
        }
        #endregion
    }
}
