using System;

namespace LorviTro.Arr
{
    /// <summary>
    /// General-purpose static class of arrays.
    /// </summary>
    public static class ArrGeneral
    {
        #region " FIELDS "
        /// <summary>
        /// Array of objects empty.
        /// </summary>
        public static readonly object[] ArrayEmptyObject;

        /// <summary>
        /// Array of strings empty.
        /// </summary>
        public static readonly string[] ArrayEmptyString;

        /// <summary>
        /// Array of <see cref="byte"/> empty.
        /// </summary>
        public static readonly byte[] ArrayEmptyByte;

        /// <summary>
        /// Array of <see cref="sbyte"/> empty.
        /// </summary>
        public static readonly sbyte[] ArrayEmptySByte;

        /// <summary>
        /// Array of <see cref="short"/> empty.
        /// </summary>
        public static readonly short[] ArrayEmptyShort;

        /// <summary>
        /// Array of <see cref="ushort"/> empty.
        /// </summary>
        public static readonly ushort[] ArrayEmptyUShort;

        /// <summary>
        /// Array of <see cref="char"/> empty.
        /// </summary>
        public static readonly char[] ArrayEmptyChar;

        /// <summary>
        /// Array of <see cref="int"/> empty.
        /// </summary>
        public static readonly int[] ArrayEmptyInt;

        /// <summary>
        /// Array of <see cref="uint"/> empty.
        /// </summary>
        public static readonly uint[] ArrayEmptyUInt;

        /// <summary>
        /// Array of <see cref="long"/> empty.
        /// </summary>
        public static readonly long[] ArrayEmptyLong;

        /// <summary>
        /// Array of <see cref="ulong"/> empty.
        /// </summary>
        public static readonly ulong[] ArrayEmptyULong;
        #endregion

        #region " CONSTRUCTORS "
        /// <summary>
        /// A zero-length array has no elements to change, so one instance per type can be handed to
        /// every caller. readonly stops the fields from being reassigned after this constructor
        /// runs. The Clone and Sum methods always allocate their own results and never return these
        /// instances.
        /// </summary>
        static ArrGeneral()
        {
            ArrayEmptyObject = new object[0];
            ArrayEmptyString = new string[0];
            ArrayEmptyByte = new byte[0];
            ArrayEmptySByte = new sbyte[0];
            ArrayEmptyShort = new short[0];
            ArrayEmptyUShort = new ushort[0];
            ArrayEmptyChar = new char[0];
            ArrayEmptyInt = new int[0];
            ArrayEmptyUInt = new uint[0];
            ArrayEmptyLong = new long[0];
            ArrayEmptyULong = new ulong[0];
        }
        #endregion

        #region " METHODS "

        #region " Clone ( byte*, int ) "
        /// <summary>
        /// Clone an array byte*.
        /// </summary>
        /// <param name="arr">Array byte* to clone.</param>
        /// <param name="l">The initial length of the array <paramref name="arr"/>.</param>
        public static unsafe byte[] Clone(byte* arr, int l)
        {
            // The pointer is not checked, so the caller must make sure arr points to at least l
            // readable elements. A negative l throws OverflowException when the array is created.
            var arrDest = new byte[l];

            // Pinning an empty array yields a null pointer, so the copy is skipped when l is zero
            // and arr is never read. The result is always a newly allocated array, never one of
            // the shared empty fields.
            if (l != 0)
                fixed (byte* p = arrDest)
                    Mem.General.Copy(arr, p, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( sbyte*, int ) "
        /// <summary>
        /// Clone an array sbyte*.
        /// </summary>
        /// <param name="arr">Array sbyte* to clone.</param>
        /// <param name="l">The initial length of the array <paramref name="arr"/>.</param>
        public static unsafe sbyte[] Clone(sbyte* arr, int l)
        {
            var arrDest = new sbyte[l];

            if (l != 0)
                fixed (sbyte* p = arrDest)
                    Mem.General.Copy(arr, p, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( char*, int ) "
        /// <summary>
        /// Clone an array char*.
        /// </summary>
        /// <param name="arr">Array char* to clone.</param>
        /// <param name="l">The initial length of the array <paramref name="arr"/>.</param>
        public static unsafe char[] Clone(char* arr, int l)
        {
            var arrDest = new char[l];

            if (l != 0)
                fixed (char* p = arrDest)
                    Mem.General.Copy(arr, p, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( short*, int ) "
        /// <summary>
        /// Clone an array short*.
        /// </summary>
        /// <param name="arr">Array short* to clone.</param>
        /// <param name="l">The initial length of the array <paramref name="arr"/>.</param>
        public static unsafe short[] Clone(short* arr, int l)
        {
            var arrDest = new short[l];

            if (l != 0)
                fixed (short* p = arrDest)
                    Mem.General.Copy(arr, p, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( ushort*, int ) "
        /// <summary>
        /// Clone an array ushort*.
        /// </summary>
        /// <param name="arr">Array ushort* to clone.</param>
        /// <param name="l">The initial length of the array <paramref name="arr"/>.</param>
        public static unsafe ushort[] Clone(ushort* arr, int l)
        {
            var arrDest = new ushort[l];

            if (l != 0)
                fixed (ushort* p = arrDest)
                    Mem.General.Copy(arr, p, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( int*, int ) "
        /// <summary>
        /// Clone an array int*.
        /// </summary>
        /// <param name="arr">Array int* to clone.</param>
        /// <param name="l">The initial length of the array <paramref name="arr"/>.</param>
        public static unsafe int[] Clone(int* arr, int l)
        {
            var arrDest = new int[l];

            if (l != 0)
                fixed (int* p = arrDest)
                    Mem.General.Copy(arr, p, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( uint*, int ) "
        /// <summary>
        /// Clone an array uint*.
        /// </summary>
        /// <param name="arr">Array uint* to clone.</param>
        /// <param name="l">The initial length of the array <paramref name="arr"/>.</param>
        public static unsafe uint[] Clone(uint* arr, int l)
        {
            var arrDest = new uint[l];

            if (l != 0)
                fixed (uint* p = arrDest)
                    Mem.General.Copy(arr, p, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( long*, int ) "
        /// <summary>
        /// Clone an array long*.
        /// </summary>
        /// <param name="arr">Array long* to clone.</param>
        /// <param name="l">The initial length of the array <paramref name="arr"/>.</param>
        public static unsafe long[] Clone(long* arr, int l)
        {
            var arrDest = new long[l];

            if (l != 0)
                fixed (long* p = arrDest)
                    Mem.General.Copy(arr, p, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( ulong*, int ) "
        /// <summary>
        /// Clone an array ulong*.
        /// </summary>
        /// <param name="arr">Array ulong* to clone.</param>
        /// <param name="l">The initial length of the array <paramref name="arr"/>.</param>
        public static unsafe ulong[] Clone(ulong* arr, int l)
        {
            var arrDest = new ulong[l];

            if (l != 0)
                fixed (ulong* p = arrDest)
                    Mem.General.Copy(arr, p, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( PByte*, int ) "
        /// <summary>
        /// Clone an array PByte*.
        /// </summary>
        /// <param name="arr">Array PByte* to clone.</param>
        /// <param name="l">The initial length of the array <paramref name="arr"/>.</param>
        public static unsafe Mem.PByte[] Clone(Mem.PByte* arr, int l)
        {
            var arrDest = new Mem.PByte[l];

            if (l != 0)
                fixed (Mem.PByte* p = arrDest)
                    Mem.General.Copy(arr, p, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( PChar*, int ) "
        /// <summary>
        /// Clone an array PChar*.
        /// </summary>
        /// <param name="arr">Array PChar* to clone.</param>
        /// <param name="l">The initial length of the array <paramref name="arr"/>.</param>
        public static unsafe Mem.PChar[] Clone(Mem.PChar* arr, int l)
        {
            var arrDest = new Mem.PChar[l];

            if (l != 0)
                fixed (Mem.PChar* p = arrDest)
                    Mem.General.Copy(arr, p, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( byte*, int, int, int ) "
        /// <summary>
        /// Clone an array byte*.
        /// </summary>
        /// <param name="arr">Array byte* to clone.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe byte[] Clone(byte* arr, int lCop, int iDest, int lTotalDest)
        {
            // Only the destination range can be checked, because a raw pointer carries no length;
            // arr must point to at least lCop readable elements. For example, lCop 3, iDest 2 and
            // lTotalDest 6 pass (2 + 3 ≤ 6) and fill indices 2 to 4, leaving 0, 1 and 5 at zero.
            // lTotalDest 4 would throw.
            if (iDest < 0 || lTotalDest < 0 || lCop < 0 || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException("lCop,iDest,lTotalDest", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // The array is allocated only after the check, so a rejected call allocates nothing.
            var arrDest = new byte[lTotalDest];

            // p + iDest counts elements, not bytes, because pointer arithmetic scales by the
            // element size. A zero lCop returns an all-zero array of lTotalDest elements.
            if (lCop != 0)
                fixed (byte* p = arrDest)
                    Mem.General.Copy(arr, p + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( sbyte*, int, int, int ) "
        /// <summary>
        /// Clone an array sbyte*.
        /// </summary>
        /// <param name="arr">Array sbyte* to clone.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe sbyte[] Clone(sbyte* arr, int lCop, int iDest, int lTotalDest)
        {
            // Same rules as the byte overload. Only the destination range [iDest, iDest + lCop) is
            // checked against lTotalDest.
            if (iDest < 0 || lTotalDest < 0 || lCop < 0 || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException("lCop,iDest,lTotalDest", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new sbyte[lTotalDest];

            if (lCop != 0)
                fixed (sbyte* p = arrDest)
                    Mem.General.Copy(arr, p + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( char*, int, int, int ) "
        /// <summary>
        /// Clone an array char*.
        /// </summary>
        /// <param name="arr">Array char* to clone.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe char[] Clone(char* arr, int lCop, int iDest, int lTotalDest)
        {
            // Same rules as the byte overload. Only the destination range is checked, and arr must
            // supply lCop chars.
            if (iDest < 0 || lTotalDest < 0 || lCop < 0 || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException("lCop,iDest,lTotalDest", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new char[lTotalDest];

            if (lCop != 0)
                fixed (char* p = arrDest)
                    Mem.General.Copy(arr, p + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( short*, int, int, int ) "
        /// <summary>
        /// Clone an array short*.
        /// </summary>
        /// <param name="arr">Array short* to clone.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe short[] Clone(short* arr, int lCop, int iDest, int lTotalDest)
        {
            // Same rules as the byte overload. Only the destination range is checked.
            if (iDest < 0 || lTotalDest < 0 || lCop < 0 || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException("lCop,iDest,lTotalDest", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new short[lTotalDest];

            if (lCop != 0)
                fixed (short* p = arrDest)
                    Mem.General.Copy(arr, p + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( ushort*, int, int, int ) "
        /// <summary>
        /// Clone an array ushort*.
        /// </summary>
        /// <param name="arr">Array ushort* to clone.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe ushort[] Clone(ushort* arr, int lCop, int iDest, int lTotalDest)
        {
            // Same rules as the byte overload. Only the destination range is checked.
            if (iDest < 0 || lTotalDest < 0 || lCop < 0 || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException("lCop,iDest,lTotalDest", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new ushort[lTotalDest];

            if (lCop != 0)
                fixed (ushort* p = arrDest)
                    Mem.General.Copy(arr, p + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( int*, int, int, int ) "
        /// <summary>
        /// Clone an array int*.
        /// </summary>
        /// <param name="arr">Array int* to clone.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe int[] Clone(int* arr, int lCop, int iDest, int lTotalDest)
        {
            // Same rules as the byte overload. Only the destination range is checked.
            if (iDest < 0 || lTotalDest < 0 || lCop < 0 || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException("lCop,iDest,lTotalDest", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new int[lTotalDest];

            if (lCop != 0)
                fixed (int* p = arrDest)
                    Mem.General.Copy(arr, p + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( uint*, int, int, int ) "
        /// <summary>
        /// Clone an array uint*.
        /// </summary>
        /// <param name="arr">Array uint* to clone.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe uint[] Clone(uint* arr, int lCop, int iDest, int lTotalDest)
        {
            // Same rules as the byte overload. Only the destination range is checked.
            if (iDest < 0 || lTotalDest < 0 || lCop < 0 || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException("lCop,iDest,lTotalDest", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new uint[lTotalDest];

            if (lCop != 0)
                fixed (uint* p = arrDest)
                    Mem.General.Copy(arr, p + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( long*, int, int, int ) "
        /// <summary>
        /// Clone an array long*.
        /// </summary>
        /// <param name="arr">Array long* to clone.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe long[] Clone(long* arr, int lCop, int iDest, int lTotalDest)
        {
            // Same rules as the byte overload. Only the destination range is checked.
            if (iDest < 0 || lTotalDest < 0 || lCop < 0 || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException("lCop,iDest,lTotalDest", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new long[lTotalDest];

            if (lCop != 0)
                fixed (long* p = arrDest)
                    Mem.General.Copy(arr, p + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( ulong*, int, int, int ) "
        /// <summary>
        /// Clone an array ulong*.
        /// </summary>
        /// <param name="arr">Array ulong* to clone.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe ulong[] Clone(ulong* arr, int lCop, int iDest, int lTotalDest)
        {
            // Same rules as the byte overload. Only the destination range is checked.
            if (iDest < 0 || lTotalDest < 0 || lCop < 0 || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException("lCop,iDest,lTotalDest", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new ulong[lTotalDest];

            if (lCop != 0)
                fixed (ulong* p = arrDest)
                    Mem.General.Copy(arr, p + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( PByte*, int, int, int ) "
        /// <summary>
        /// Clone an array PByte*.
        /// </summary>
        /// <param name="arr">Array PByte* to clone.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe Mem.PByte[] Clone(Mem.PByte* arr, int lCop, int iDest, int lTotalDest)
        {
            // Same rules as the byte overload. The offset iDest is counted in PByte elements.
            if (iDest < 0 || lTotalDest < 0 || lCop < 0 || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException("lCop,iDest,lTotalDest", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new Mem.PByte[lTotalDest];

            if (lCop != 0)
                fixed (Mem.PByte* p = arrDest)
                    Mem.General.Copy(arr, p + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( PChar*, int, int, int ) "
        /// <summary>
        /// Clone an array PChar*.
        /// </summary>
        /// <param name="arr">Array PChar* to clone.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe Mem.PChar[] Clone(Mem.PChar* arr, int lCop, int iDest, int lTotalDest)
        {
            // Same rules as the byte overload. The offset iDest is counted in PChar elements.
            if (iDest < 0 || lTotalDest < 0 || lCop < 0 || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException("lCop,iDest,lTotalDest", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new Mem.PChar[lTotalDest];

            if (lCop != 0)
                fixed (Mem.PChar* p = arrDest)
                    Mem.General.Copy(arr, p + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( byte[], int, int, int, int ) "
        /// <summary>
        /// Clone an array byte.
        /// </summary>
        /// <param name="arr">Array byte to clone.</param>
        /// <param name="iArr">Index of the start of the copy in the origin array <paramref name="arr"/>.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe byte[] Clone(byte[] arr, int iArr, int lCop, int iDest, int lTotalDest)
        {
            // A null arr throws NullReferenceException here, before the range check.
            int l = arr.Length;

            // Both ranges must fit: [iArr, iArr + lCop) inside arr and [iDest, iDest + lCop)
            // inside the result. For example, an arr of length 5 with iArr 1, lCop 3, iDest 0 and
            // lTotalDest 4 passes (4 ≤ 5, 3 ≤ 4). It copies arr[1..3] into result[0..2] and leaves
            // result[3] at zero.
            if (iArr < 0 || iDest < 0 || lTotalDest < 0 || lCop < 0 ||
                l < iArr + lCop || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException(
                    "iArr,lCop,iDest,lTotalDest",
                    Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new byte[lTotalDest];

            // Both arrays are pinned only for the copy. With a zero lCop nothing is pinned, since
            // an empty array would pin as a null pointer.
            if (lCop != 0)
                fixed (byte *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0 + iArr, p1 + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( sbyte[], int, int, int, int ) "
        /// <summary>
        /// Clone an array sbyte.
        /// </summary>
        /// <param name="arr">Array sbyte to clone.</param>
        /// <param name="iArr">Index of the start of the copy in the origin array <paramref name="arr"/>.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe sbyte[] Clone(sbyte[] arr, int iArr, int lCop, int iDest, int lTotalDest)
        {
            int l = arr.Length;

            // Same two-range rule as the byte overload. The source and destination ranges must
            // each lie inside their array.
            if (iArr < 0 || iDest < 0 || lTotalDest < 0 || lCop < 0 ||
                l < iArr + lCop || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException(
                    "iArr,lCop,iDest,lTotalDest",
                    Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new sbyte[lTotalDest];

            if (lCop != 0)
                fixed (sbyte *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0 + iArr, p1 + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( char[], int, int, int, int ) "
        /// <summary>
        /// Clone an array char.
        /// </summary>
        /// <param name="arr">Array char to clone.</param>
        /// <param name="iArr">Index of the start of the copy in the origin array <paramref name="arr"/>.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe char[] Clone(char[] arr, int iArr, int lCop, int iDest, int lTotalDest)
        {
            int l = arr.Length;

            // Same two-range rule as the byte overload.
            if (iArr < 0 || iDest < 0 || lTotalDest < 0 || lCop < 0 ||
                l < iArr + lCop || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException(
                    "iArr,lCop,iDest,lTotalDest",
                    Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new char[lTotalDest];

            if (lCop != 0)
                fixed (char *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0 + iArr, p1 + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( short[], int, int, int, int ) "
        /// <summary>
        /// Clone an array short.
        /// </summary>
        /// <param name="arr">Array short to clone.</param>
        /// <param name="iArr">Index of the start of the copy in the origin array <paramref name="arr"/>.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe short[] Clone(short[] arr, int iArr, int lCop, int iDest, int lTotalDest)
        {
            int l = arr.Length;

            // Same two-range rule as the byte overload.
            if (iArr < 0 || iDest < 0 || lTotalDest < 0 || lCop < 0 ||
                l < iArr + lCop || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException(
                    "iArr,lCop,iDest,lTotalDest",
                    Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new short[lTotalDest];

            if (lCop != 0)
                fixed (short *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0 + iArr, p1 + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( ushort[], int, int, int, int ) "
        /// <summary>
        /// Clone an array ushort.
        /// </summary>
        /// <param name="arr">Array ushort to clone.</param>
        /// <param name="iArr">Index of the start of the copy in the origin array <paramref name="arr"/>.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe ushort[] Clone(ushort[] arr, int iArr, int lCop, int iDest, int lTotalDest)
        {
            int l = arr.Length;

            // Same two-range rule as the byte overload.
            if (iArr < 0 || iDest < 0 || lTotalDest < 0 || lCop < 0 ||
                l < iArr + lCop || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException(
                    "iArr,lCop,iDest,lTotalDest",
                    Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new ushort[lTotalDest];

            if (lCop != 0)
                fixed (ushort *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0 + iArr, p1 + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( int[], int, int, int, int ) "
        /// <summary>
        /// Clone an array int.
        /// </summary>
        /// <param name="arr">Array int to clone.</param>
        /// <param name="iArr">Index of the start of the copy in the origin array <paramref name="arr"/>.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe int[] Clone(int[] arr, int iArr, int lCop, int iDest, int lTotalDest)
        {
            int l = arr.Length;

            // Same two-range rule as the byte overload.
            if (iArr < 0 || iDest < 0 || lTotalDest < 0 || lCop < 0 ||
                l < iArr + lCop || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException(
                    "iArr,lCop,iDest,lTotalDest",
                    Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new int[lTotalDest];

            if (lCop != 0)
                fixed (int *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0 + iArr, p1 + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( uint[], int, int, int, int ) "
        /// <summary>
        /// Clone an array uint.
        /// </summary>
        /// <param name="arr">Array uint to clone.</param>
        /// <param name="iArr">Index of the start of the copy in the origin array <paramref name="arr"/>.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe uint[] Clone(uint[] arr, int iArr, int lCop, int iDest, int lTotalDest)
        {
            int l = arr.Length;

            // Same two-range rule as the byte overload.
            if (iArr < 0 || iDest < 0 || lTotalDest < 0 || lCop < 0 ||
                l < iArr + lCop || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException(
                    "iArr,lCop,iDest,lTotalDest",
                    Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new uint[lTotalDest];

            if (lCop != 0)
                fixed (uint *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0 + iArr, p1 + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( long[], int, int, int, int ) "
        /// <summary>
        /// Clone an array long.
        /// </summary>
        /// <param name="arr">Array long to clone.</param>
        /// <param name="iArr">Index of the start of the copy in the origin array <paramref name="arr"/>.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe long[] Clone(long[] arr, int iArr, int lCop, int iDest, int lTotalDest)
        {
            int l = arr.Length;


            // Same two-range rule as the byte overload.
            if (iArr < 0 || iDest < 0 || lTotalDest < 0 || lCop < 0 ||
                l < iArr + lCop || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException(
                    "iArr,lCop,iDest,lTotalDest",
                    Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new long[lTotalDest];

            if (lCop != 0)
                fixed (long *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0 + iArr, p1 + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( ulong[], int, int, int, int ) "
        /// <summary>
        /// Clone an array ulong.
        /// </summary>
        /// <param name="arr">Array ulong to clone.</param>
        /// <param name="iArr">Index of the start of the copy in the origin array <paramref name="arr"/>.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe ulong[] Clone(ulong[] arr, int iArr, int lCop, int iDest, int lTotalDest)
        {
            int l = arr.Length;


            // Same two-range rule as the byte overload.
            if (iArr < 0 || iDest < 0 || lTotalDest < 0 || lCop < 0 ||
                l < iArr + lCop || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException(
                    "iArr,lCop,iDest,lTotalDest",
                    Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new ulong[lTotalDest];

            if (lCop != 0)
                fixed (ulong *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0 + iArr, p1 + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( PChar[], int, int, int, int ) "
        /// <summary>
        /// Clone an array PChar.
        /// </summary>
        /// <param name="arr">Array PChar to clone.</param>
        /// <param name="iArr">Index of the start of the copy in the origin array <paramref name="arr"/>.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe Mem.PChar[] Clone(Mem.PChar[] arr, int iArr, int lCop, int iDest, int lTotalDest)
        {
            int l = arr.Length;


            // Same two-range rule as the byte overload. Indexes are counted in PChar elements.
            if (iArr < 0 || iDest < 0 || lTotalDest < 0 || lCop < 0 ||
                l < iArr + lCop || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException(
                    "iArr,lCop,iDest,lTotalDest",
                    Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new Mem.PChar[lTotalDest];

            if (lCop != 0)
                fixed (Mem.PChar *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0 + iArr, p1 + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( PByte[], int, int, int, int ) "
        /// <summary>
        /// Clone an array PByte.
        /// </summary>
        /// <param name="arr">Array PByte to clone.</param>
        /// <param name="iArr">Index of the start of the copy in the origin array <paramref name="arr"/>.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static unsafe Mem.PByte[] Clone(Mem.PByte[] arr, int iArr, int lCop, int iDest, int lTotalDest)
        {
            int l = arr.Length;

            // Same two-range rule as the byte overload. Indexes are counted in PByte elements.
            if (iArr < 0 || iDest < 0 || lTotalDest < 0 || lCop < 0 ||
                l < iArr + lCop || lTotalDest < iDest + lCop)
                throw new ArgumentOutOfRangeException(
                    "iArr,lCop,iDest,lTotalDest",
                    Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            var arrDest = new Mem.PByte[lTotalDest];

            if (lCop != 0)
                fixed (Mem.PByte *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0 + iArr, p1 + iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone ( byte[] ) "
        /// <summary>
        /// Clone an array byte.
        /// </summary>
        /// <param name="arr">Array byte to clone.</param>
        public static unsafe byte[] Clone(byte[] arr)
        {
            // A null arr throws NullReferenceException here.
            int l = arr.Length;

            var arrDest = new byte[l];

            // An empty arr is not pinned, because that would give a null pointer. A new empty
            // array is returned, never the shared field.
            if (l != 0)
                fixed (byte *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0, p1, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( sbyte[] ) "
        /// <summary>
        /// Clone an array sbyte.
        /// </summary>
        /// <param name="arr">Array sbyte to clone.</param>
        public static unsafe sbyte[] Clone(sbyte[] arr)
        {
            int l = arr.Length;

            var arrDest = new sbyte[l];

            // Same as the byte overload: the copy is skipped for an empty arr.
            if (l != 0)
                fixed (sbyte *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0, p1, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( char[] ) "
        /// <summary>
        /// Clone an array char.
        /// </summary>
        /// <param name="arr">Array char to clone.</param>
        public static unsafe char[] Clone(char[] arr)
        {
            int l = arr.Length;

            var arrDest = new char[l];

            // Same as the byte overload: the copy is skipped for an empty arr.
            if (l != 0)
                fixed (char *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0, p1, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( short[] ) "
        /// <summary>
        /// Clone an array short.
        /// </summary>
        /// <param name="arr">Array short to clone.</param>
        public static unsafe short[] Clone(short[] arr)
        {
            int l = arr.Length;

            var arrDest = new short[l];

            // Same as the byte overload: the copy is skipped for an empty arr.
            if (l != 0)
                fixed (short *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0, p1, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( ushort[] ) "
        /// <summary>
        /// Clone an array ushort.
        /// </summary>
        /// <param name="arr">Array ushort to clone.</param>
        public static unsafe ushort[] Clone(ushort[] arr)
        {
            int l = arr.Length;

            var arrDest = new ushort[l];

            // Same as the byte overload: the copy is skipped for an empty arr.
            if (l != 0)
                fixed (ushort *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0, p1, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( int[] ) "
        /// <summary>
        /// Clone an array int.
        /// </summary>
        /// <param name="arr">Array int to clone.</param>
        public static unsafe int[] Clone(int[] arr)
        {
            int l = arr.Length;

            var arrDest = new int[l];

            // Same as the byte overload: the copy is skipped for an empty arr.
            if (l != 0)
                fixed (int *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0, p1, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( uint[] ) "
        /// <summary>
        /// Clone an array uint.
        /// </summary>
        /// <param name="arr">Array uint to clone.</param>
        public static unsafe uint[] Clone(uint[] arr)
        {
            int l = arr.Length;

            var arrDest = new uint[l];

            // Same as the byte overload: the copy is skipped for an empty arr.
            if (l != 0)
                fixed (uint *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0, p1, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( long[] ) "
        /// <summary>
        /// Clone an array long.
        /// </summary>
        /// <param name="arr">Array long to clone.</param>
        public static unsafe long[] Clone(long[] arr)
        {
            int l = arr.Length;

            var arrDest = new long[l];

            // Same as the byte overload: the copy is skipped for an empty arr.
            if (l != 0)
                fixed (long *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0, p1, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( ulong[] ) "
        /// <summary>
        /// Clone an array ulong.
        /// </summary>
        /// <param name="arr">Array ulong to clone.</param>
        public static unsafe ulong[] Clone(ulong[] arr)
        {
            int l = arr.Length;

            var arrDest = new ulong[l];

            // Same as the byte overload: the copy is skipped for an empty arr.
            if (l != 0)
                fixed (ulong *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0, p1, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( PByte[] ) "
        /// <summary>
        /// Clone an array PByte.
        /// </summary>
        /// <param name="arr">Array PByte to clone.</param>
        public static unsafe Mem.PByte[] Clone(Mem.PByte[] arr)
        {
            int l = arr.Length;

            var arrDest = new Mem.PByte[l];

            // Same as the byte overload: the copy is skipped for an empty arr.
            if (l != 0)
                fixed (Mem.PByte *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0, p1, l);

            return arrDest;
        }
        #endregion

        #region " Clone ( PChar[] ) "
        /// <summary>
        /// Clone an array PChar.
        /// </summary>
        /// <param name="arr">Array PChar to clone.</param>
        public static unsafe Mem.PChar[] Clone(Mem.PChar[] arr)
        {
            int l = arr.Length;

            var arrDest = new Mem.PChar[l];

            // Same as the byte overload: the copy is skipped for an empty arr.
            if (l != 0)
                fixed (Mem.PChar *p0 = arr, p1 = arrDest)
                    Mem.General.Copy(p0, p1, l);

            return arrDest;
        }
        #endregion

        #region " Sum ( params byte[][] ) "
        /// <summary>
        /// Return a new array byte from the sum of the arrays byte of parameter.
        /// </summary>
        /// <param name="arrays">Arrays to sum from.</param>
        public static unsafe byte[] Sum(params byte[][] arrays)
        {
            int l = 0;

            // This first pass only totals the lengths, so the result is allocated once. A null
            // entry throws NullReferenceException here, before any allocation.
            for (int i = 0; i < arrays.Length; l += arrays[i++].Length);

            var arrDest = new byte[l];
            int lA;

            // A zero total means no arrays or only empty ones. A new empty array is returned
            // without pinning anything.
            if (l != 0)
                fixed (byte* p0 = arrDest)
                {
                    byte* p1 = p0;

                    // Empty inputs are skipped, since pinning one would give a null pointer. For
                    // example, lengths 3, 0 and 2 copy to offsets 0 and 3, a total of 5.
                    for (int i = 0; i < arrays.Length; i++)
                        if ((lA = arrays[i].Length) != 0)
                        {
                            // Each source is pinned only for its own copy, while the destination
                            // stays pinned for the whole loop.
                            fixed (byte* p = arrays[i]) Mem.General.Copy(p, p1, lA);
                            // p1 advances by element count, because pointer arithmetic scales by
                            // the element size. It always ends exactly at the end of arrDest.
                            p1 += lA;
                        }
                }

            return arrDest;
        }
        #endregion

        #region " Sum ( params sbyte[][] ) "
        /// <summary>
        /// Return a new array sbyte from the sum of the arrays sbyte of parameter.
        /// </summary>
        /// <param name="arrays">Arrays to sum from.</param>
        public static unsafe sbyte[] Sum(params sbyte[][] arrays)
        {
            int l = 0;

            // Same two-pass scheme as the byte overload. A null entry throws here, before
            // allocation.
            for (int i = 0; i < arrays.Length; l += arrays[i++].Length) ;

            var arrDest = new sbyte[l];
            int lA;

            if (l != 0)
                fixed (sbyte* p0 = arrDest)
                {
                    sbyte* p1 = p0;

                    // Empty inputs are skipped, and p1 tracks the next write position.
                    for (int i = 0; i < arrays.Length; i++)
                        if ((lA = arrays[i].Length) != 0)
                        {
                            fixed (sbyte* p = arrays[i]) Mem.General.Copy(p, p1, lA);
                            p1 += lA;
                        }
                }

            return arrDest;
        }
        #endregion

        #region " Sum ( params char[][] ) "
        /// <summary>
        /// Return a new array char from the sum of the arrays char of parameter.
        /// </summary>
        /// <param name="arrays">Arrays to sum from.</param>
        public static unsafe char[] Sum(params char[][] arrays)
        {
            int l = 0;

            // Same two-pass scheme as the byte overload. A null entry throws here, before
            // allocation.
            for (int i = 0; i < arrays.Length; l += arrays[i++].Length) ;

            var arrDest = new char[l];
            int lA;

            if (l != 0)
                fixed (char* p0 = arrDest)
                {
                    char* p1 = p0;

                    // Empty inputs are skipped, and p1 tracks the next write position.
                    for (int i = 0; i < arrays.Length; i++)
                        if ((lA = arrays[i].Length) != 0)
                        {
                            fixed (char* p = arrays[i]) Mem.General.Copy(p, p1, lA);
                            p1 += lA;
                        }
                }

            return arrDest;
        }
        #endregion

        #region " Sum ( params short[][] ) "
        /// <summary>
        /// Return a new array short from the sum of the arrays short of parameter.
        /// </summary>
        /// <param name="arrays">Arrays to sum from.</param>
        public static unsafe short[] Sum(params short[][] arrays)
        {
            int l = 0;

            // Same two-pass scheme as the byte overload.
            for (int i = 0; i < arrays.Length; l += arrays[i++].Length) ;

            var arrDest = new short[l];
            int lA;

            if (l != 0)
                fixed (short* p0 = arrDest)
                {
                    short* p1 = p0;

                    for (int i = 0; i < arrays.Length; i++)
                        if ((lA = arrays[i].Length) != 0)
                        {
                            fixed (short* p = arrays[i]) Mem.General.Copy(p, p1, lA);
                            p1 += lA;
                        }
                }

            return arrDest;
        }
        #endregion

        #region " Sum ( params ushort[][] ) "
        /// <summary>
        /// Return a new array ushort from the sum of the arrays ushort of parameter.
        /// </summary>
        /// <param name="arrays">Arrays to sum from.</param>
        public static unsafe ushort[] Sum(params ushort[][] arrays)
        {
            int l = 0;

            // Same two-pass scheme as the byte overload.
            for (int i = 0; i < arrays.Length; l += arrays[i++].Length) ;

            var arrDest = new ushort[l];
            int lA;

            if (l != 0)
                fixed (ushort* p0 = arrDest)
                {
                    ushort* p1 = p0;

                    for (int i = 0; i < arrays.Length; i++)
                        if ((lA = arrays[i].Length) != 0)
                        {
                            fixed (ushort* p = arrays[i]) Mem.General.Copy(p, p1, lA);
                            p1 += lA;
                        }
                }

            return arrDest;
        }
        #endregion

        #region " Sum ( params int[][] ) "
        /// <summary>
        /// Return a new array int from the sum of the arrays int of parameter.
        /// </summary>
        /// <param name="arrays">Arrays to sum from.</param>
        public static unsafe int[] Sum(params int[][] arrays)
        {
            int l = 0;

            // Same two-pass scheme as the byte overload.
            for (int i = 0; i < arrays.Length; l += arrays[i++].Length) ;

            var arrDest = new int[l];
            int lA;

            if (l != 0)
                fixed (int* p0 = arrDest)
                {
                    int* p1 = p0;

                    for (int i = 0; i < arrays.Length; i++)
                        if ((lA = arrays[i].Length) != 0)
                        {
                            fixed (int* p = arrays[i]) Mem.General.Copy(p, p1, lA);
                            p1 += lA;
                        }
                }

            return arrDest;
        }
        #endregion

        #region " Sum ( params uint[][] ) "
        /// <summary>
        /// Return a new array uint from the sum of the arrays uint of parameter.
        /// </summary>
        /// <param name="arrays">Arrays to sum from.</param>
        public static unsafe uint[] Sum(params uint[][] arrays)
        {
            int l = 0;

            // Same two-pass scheme as the byte overload.
            for (int i = 0; i < arrays.Length; l += arrays[i++].Length) ;

            var arrDest = new uint[l];
            int lA;

            if (l != 0)
                fixed (uint* p0 = arrDest)
                {
                    uint* p1 = p0;

                    for (int i = 0; i < arrays.Length; i++)
                        if ((lA = arrays[i].Length) != 0)
                        {
                            fixed (uint* p = arrays[i]) Mem.General.Copy(p, p1, lA);
                            p1 += lA;
                        }
                }

            return arrDest;
        }
        #endregion

        #region " Sum ( params long[][] ) "
        /// <summary>
        /// Return a new array long from the sum of the arrays long of parameter.
        /// </summary>
        /// <param name="arrays">Arrays to sum from.</param>
        public static unsafe long[] Sum(params long[][] arrays)
        {
            int l = 0;

            // Same two-pass scheme as the byte overload.
            for (int i = 0; i < arrays.Length; l += arrays[i++].Length) ;

            var arrDest = new long[l];
            int lA;

            if (l != 0)
                fixed (long* p0 = arrDest)
                {
                    long* p1 = p0;

                    for (int i = 0; i < arrays.Length; i++)
                        if ((lA = arrays[i].Length) != 0)
                        {
                            fixed (long* p = arrays[i]) Mem.General.Copy(p, p1, lA);
                            p1 += lA;
                        }
                }

            return arrDest;
        }
        #endregion

        #region " Sum ( params ulong[][] ) "
        /// <summary>
        /// Return a new array ulong from the sum of the arrays ulong of parameter.
        /// </summary>
        /// <param name="arrays">Arrays to sum from.</param>
        public static unsafe ulong[] Sum(params ulong[][] arrays)
        {
            int l = 0;

            // Same two-pass scheme as the byte overload.
            for (int i = 0; i < arrays.Length; l += arrays[i++].Length) ;

            var arrDest = new ulong[l];
            int lA;

            if (l != 0)
                fixed (ulong* p0 = arrDest)
                {
                    ulong* p1 = p0;

                    for (int i = 0; i < arrays.Length; i++)
                        if ((lA = arrays[i].Length) != 0)
                        {
                            fixed (ulong* p = arrays[i]) Mem.General.Copy(p, p1, lA);
                            p1 += lA;
                        }
                }

            return arrDest;
        }
        #endregion

        #region " Sum ( params PByte[][] ) "
        /// <summary>
        /// Return a new array PByte from the sum of the arrays PByte of parameter.
        /// </summary>
        /// <param name="arrays">Arrays to sum from.</param>
        public static unsafe Mem.PByte[] Sum(params Mem.PByte[][] arrays)
        {
            int l = 0;

            // Same two-pass scheme as the byte overload. Lengths are counted in PByte elements.
            for (int i = 0; i < arrays.Length; l += arrays[i++].Length);

            var arrDest = new Mem.PByte[l];
            int lA;

            if (l != 0)
                fixed (Mem.PByte* p0 = arrDest)
                {
                    Mem.PByte* p1 = p0;

                    for (int i = 0; i < arrays.Length; i++)
                        if ((lA = arrays[i].Length) != 0)
                        {
                            fixed (Mem.PByte* p = arrays[i]) 
                                Mem.General.Copy(p, p1, lA);
                            
                            // p1 advances by lA PByte elements, not bytes.
                            p1 += lA;
                        }
                }

            return arrDest;
        }
        #endregion

        #region " Sum ( params PChar[][] ) "
        /// <summary>
        /// Return a new array PChar from the sum of the arrays PChar of parameter.
        /// </summary>
        /// <param name="arrays">Arrays to sum from.</param>
        public static unsafe Mem.PChar[] Sum(params Mem.PChar[][] arrays)
        {
            int l = 0;

            // Same two-pass scheme as the byte overload. Lengths are counted in PChar elements.
            for (int i = 0; i < arrays.Length; l += arrays[i++].Length) ;

            var arrDest = new Mem.PChar[l];
            int lA;

            if (l != 0)
                fixed (Mem.PChar* p0 = arrDest)
                {
                    Mem.PChar* p1 = p0;

                    for (int i = 0; i < arrays.Length; i++)
                        if ((lA = arrays[i].Length) != 0)
                        {
                            fixed (Mem.PChar* p = arrays[i])
                                Mem.General.Copy(p, p1, lA);
                            
                            // p1 advances by lA PChar elements, not bytes.
                            p1 += lA;
                        }
                }

            return arrDest;
        }
        #endregion


        #region " Fill ( byte[], byte ) "
        /// <summary>
        /// Fill an array byte with a determined value.
        /// </summary>
        /// <param name="arr">Array byte to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(byte[] arr, byte fill)
        {
            // A null arr throws NullReferenceException here.
            int l = arr.Length;

            // An empty arr is left alone. A zero fill goes to Mem.General.Clean instead of
            // Mem.General.Fill, and both calls must leave the same contents for that value.
            if (l != 0)
                fixed (byte* p = arr)
                    if (fill != 0) Mem.General.Fill(p, l, fill);
                    else Mem.General.Clean(p, l);
        }
        #endregion

        #region " Fill ( byte[], int, int, byte ) "
        /// <summary>
        /// Fill an array byte with a determined value.
        /// </summary>
        /// <param name="arr">Array byte to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(byte[] arr, int i, int l, byte fill)
        {
            int lAr = arr.Length;

            // i must be non-negative and i + l must not pass the end. For example, with length 10,
            // i 7 and l 3 pass, while l 4 throws.
            if (i < 0 || i + l > lAr)
                throw new ArgumentOutOfRangeException("i,l", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // A zero l pins nothing. p + i is an element offset, and zero again goes to Clean.
            if (l != 0)
                fixed (byte* p = arr)
                    if (fill != 0) Mem.General.Fill(p + i, l, fill);
                    else Mem.General.Clean(p + i, l);
        }
        #endregion

        #region " Fill ( sbyte[], sbyte ) "
        /// <summary>
        /// Fill an array sbyte with a determined value.
        /// </summary>
        /// <param name="arr">Array sbyte to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(sbyte[] arr, sbyte fill)
        {
            int l = arr.Length;

            // An empty arr is left alone, and a zero fill goes to Clean.
            if (l != 0)
                fixed (sbyte* p = arr)
                    if (fill != 0) Mem.General.Fill(p, l, fill);
                    else Mem.General.Clean(p, l);
        }
        #endregion

        #region " Fill ( sbyte[], int, int, sbyte ) "
        /// <summary>
        /// Fill an array sbyte with a determined value.
        /// </summary>
        /// <param name="arr">Array sbyte to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(sbyte[] arr, int i, int l, sbyte fill)
        {
            int lAr = arr.Length;

            // Same range rule as the byte overload: i ≥ 0 and i + l within the length.
            if (i < 0 || i + l > lAr)
                throw new ArgumentOutOfRangeException("i,l", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (l != 0)
                fixed (sbyte* p = arr)
                    if (fill != 0) Mem.General.Fill(p + i, l, fill);
                    else Mem.General.Clean(p + i, l);
        }
        #endregion

        #region " Fill ( short[], short ) "
        /// <summary>
        /// Fill an array short with a determined value.
        /// </summary>
        /// <param name="arr">Array short to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(short[] arr, short fill)
        {
            int l = arr.Length;

            // An empty arr is left alone, and a zero fill goes to Clean.
            if (l != 0)
                fixed (short* p = arr)
                    if (fill != 0) Mem.General.Fill(p, l, fill);
                    else Mem.General.Clean(p, l);
        }
        #endregion

        #region " Fill ( short[], int, int, short ) "
        /// <summary>
        /// Fill an array short with a determined value.
        /// </summary>
        /// <param name="arr">Array short to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(short[] arr, int i, int l, short fill)
        {
            int lAr = arr.Length;

            // Same range rule as the byte overload.
            if (i < 0 || i + l > lAr)
                throw new ArgumentOutOfRangeException("i,l", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (l != 0)
                fixed (short* p = arr)
                    if (fill != 0) Mem.General.Fill(p + i, l, fill);
                    else Mem.General.Clean(p + i, l);
        }
        #endregion

        #region " Fill ( char[], char ) "
        /// <summary>
        /// Fill an array char with a determined value.
        /// </summary>
        /// <param name="arr">Array char to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(char[] arr, char fill)
        {
            int l = arr.Length;

            // An empty arr is left alone, and a zero char goes to Clean.
            if (l != 0)
                fixed (char* p = arr)
                    if (fill != 0) Mem.General.Fill(p, l, fill);
                    else Mem.General.Clean(p, l);
        }
        #endregion

        #region " Fill ( char[], int, int, char ) "
        /// <summary>
        /// Fill an array char with a determined value.
        /// </summary>
        /// <param name="arr">Array char to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(char[] arr, int i, int l, char fill)
        {
            int lAr = arr.Length;

            // Same range rule as the byte overload.
            if (i < 0 || i + l > lAr)
                throw new ArgumentOutOfRangeException("i,l", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (l != 0)
                fixed (char* p = arr)
                    if (fill != 0) Mem.General.Fill(p + i, l, fill);
                    else Mem.General.Clean(p + i, l);
        }
        #endregion

        #region " Fill ( ushort[], ushort ) "
        /// <summary>
        /// Fill an array ushort with a determined value.
        /// </summary>
        /// <param name="arr">Array ushort to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(ushort[] arr, ushort fill)
        {
            int l = arr.Length;

            // An empty arr is left alone, and a zero fill goes to Clean.
            if (l != 0)
                fixed (ushort* p = arr)
                    if (fill != 0) Mem.General.Fill(p, l, fill);
                    else Mem.General.Clean(p, l);
        }
        #endregion

        #region " Fill ( ushort[], int, int, ushort ) "
        /// <summary>
        /// Fill an array ushort with a determined value.
        /// </summary>
        /// <param name="arr">Array ushort to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(ushort[] arr, int i, int l, ushort fill)
        {
            int lAr = arr.Length;

            // Same range rule as the byte overload.
            if (i < 0 || i + l > lAr)
                throw new ArgumentOutOfRangeException("i,l", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (l != 0)
                fixed (ushort* p = arr)
                    if (fill != 0) Mem.General.Fill(p + i, l, fill);
                    else Mem.General.Clean(p + i, l);
        }
        #endregion

        #region " Fill ( int[], int ) "
        /// <summary>
        /// Fill an array int with a determined value.
        /// </summary>
        /// <param name="arr">Array int to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(int[] arr, int fill)
        {
            int l = arr.Length;

            // An empty arr is left alone, and a zero fill goes to Clean.
            if (l != 0)
                fixed (int* p = arr)
                    if (fill != 0) Mem.General.Fill(p, l, fill);
                    else Mem.General.Clean(p, l);
        }
        #endregion

        #region " Fill ( int[], int, int, int ) "
        /// <summary>
        /// Fill an array int with a determined value.
        /// </summary>
        /// <param name="arr">Array int to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(int[] arr, int i, int l, int fill)
        {
            int lAr = arr.Length;

            // Same range rule as the byte overload.
            if (i < 0 || i + l > lAr)
                throw new ArgumentOutOfRangeException("i,l", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (l != 0)
                fixed (int* p = arr)
                    if (fill != 0) Mem.General.Fill(p + i, l, fill);
                    else Mem.General.Clean(p + i, l);
        }
        #endregion

        #region " Fill ( uint[], uint ) "
        /// <summary>
        /// Fill an array uint with a determined value.
        /// </summary>
        /// <param name="arr">Array uint to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(uint[] arr, uint fill)
        {
            int l = arr.Length;

            // An empty arr is left alone, and a zero fill goes to Clean.
            if (l != 0)
                fixed (uint* p = arr)
                    if (fill != 0) Mem.General.Fill(p, l, fill);
                    else Mem.General.Clean(p, l);
        }
        #endregion

        #region " Fill ( uint[], int, int, uint ) "
        /// <summary>
        /// Fill an array uint with a determined value.
        /// </summary>
        /// <param name="arr">Array uint to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(uint[] arr, int i, int l, uint fill)
        {
            int lAr = arr.Length;

            // Same range rule as the byte overload.
            if (i < 0 || i + l > lAr)
                throw new ArgumentOutOfRangeException("i,l", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (l != 0)
                fixed (uint* p = arr)
                    if (fill != 0) Mem.General.Fill(p + i, l, fill);
                    else Mem.General.Clean(p + i, l);
        }
        #endregion

        #region " Fill ( long[], long ) "
        /// <summary>
        /// Fill an array long with a determined value.
        /// </summary>
        /// <param name="arr">Array long to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(long[] arr, long fill)
        {
            int l = arr.Length;

            // An empty arr is left alone, and a zero fill goes to Clean.
            if (l != 0)
                fixed (long* p = arr)
                    if (fill != 0) Mem.General.Fill(p, l, fill);
                    else Mem.General.Clean(p, l);
        }
        #endregion

        #region " Fill ( long[], int, int, long ) "
        /// <summary>
        /// Fill an array long with a determined value.
        /// </summary>
        /// <param name="arr">Array long to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(long[] arr, int i, int l, long fill)
        {
            int lAr = arr.Length;

            // Same range rule as the byte overload.
            if (i < 0 || i + l > lAr)
                throw new ArgumentOutOfRangeException("i,l", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (l != 0)
                fixed (long* p = arr)
                    if (fill != 0) Mem.General.Fill(p + i, l, fill);
                    else Mem.General.Clean(p + i, l);
        }
        #endregion

        #region " Fill ( ulong[], ulong ) "
        /// <summary>
        /// Fill an array ulong with a determined value.
        /// </summary>
        /// <param name="arr">Array ulong to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(ulong[] arr, ulong fill)
        {
            int l = arr.Length;

            // An empty arr is left alone, and a zero fill goes to Clean.
            if (l != 0)
                fixed (ulong* p = arr)
                    if (fill != 0) Mem.General.Fill(p, l, fill);
                    else Mem.General.Clean(p, l);
        }
        #endregion

        #region " Fill ( ulong[], int, int, ulong ) "
        /// <summary>
        /// Fill an array ulong with a determined value.
        /// </summary>
        /// <param name="arr">Array ulong to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(ulong[] arr, int i, int l, ulong fill)
        {
            int lAr = arr.Length;

            // Same range rule as the byte overload.
            if (i < 0 || i + l > lAr)
                throw new ArgumentOutOfRangeException("i,l", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (l != 0)
                fixed (ulong* p = arr)
                    if (fill != 0) Mem.General.Fill(p + i, l, fill);
                    else Mem.General.Clean(p + i, l);
        }
        #endregion

        #region " Fill ( PByte[], PByte ) "
        /// <summary>
        /// Fill an array PByte with a determined value.
        /// </summary>
        /// <param name="arr">Array PByte to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(Mem.PByte[] arr, Mem.PByte fill)
        {
            int l = arr.Length;

            // The zero test uses PByte's own != operator against Mem.PByte.Zero. A value equal to
            // it goes to Clean.
            if (l != 0)
                fixed (Mem.PByte* p = arr)
                    if (fill != Mem.PByte.Zero) Mem.General.Fill(p, l, fill);
                    else Mem.General.Clean(p, l);
        }
        #endregion

        #region " Fill ( PByte[], int, int, PByte ) "
        /// <summary>
        /// Fill an array PByte with a determined value.
        /// </summary>
        /// <param name="arr">Array PByte to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(Mem.PByte[] arr, int i, int l, Mem.PByte fill)
        {
            int lAr = arr.Length;

            // Same range rule as the byte overload, counted in PByte elements.
            if (i < 0 || i + l > lAr)
                throw new ArgumentOutOfRangeException("i,l", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // A value equal to Mem.PByte.Zero goes to Clean over the l elements from i.
            if (l != 0)
                fixed (Mem.PByte* p = arr)
                    if (fill != Mem.PByte.Zero) Mem.General.Fill(p + i, l, fill);
                    else Mem.General.Clean(p + i, l);
        }
        #endregion

        #region " Fill ( PChar[], PChar ) "
        /// <summary>
        /// Fill an array PChar with a determined value.
        /// </summary>
        /// <param name="arr">Array PChar to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(Mem.PChar[] arr, Mem.PChar fill)
        {
            int l = arr.Length;

            // The zero test uses PChar's own != operator against Mem.PChar.Zero. A value equal to
            // it goes to Clean.
            if (l != 0)
                fixed (Mem.PChar* p = arr)
                    if (fill != Mem.PChar.Zero) Mem.General.Fill(p, l, fill);
                    else Mem.General.Clean(p, l);
        }
        #endregion

        #region " Fill ( PChar[], int, int, PChar ) "
        /// <summary>
        /// Fill an array PChar with a determined value.
        /// </summary>
        /// <param name="arr">Array PChar to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static unsafe void Fill(Mem.PChar[] arr, int i, int l, Mem.PChar fill)
        {
            int lAr = arr.Length;

            // Same range rule as the byte overload, counted in PChar elements.
            if (i < 0 || i + l > lAr)
                throw new ArgumentOutOfRangeException("i,l", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // A value equal to Mem.PChar.Zero goes to Clean over the l elements from i.
            if (l != 0)
                fixed (Mem.PChar* p = arr)
                    if (fill != Mem.PChar.Zero) Mem.General.Fill(p + i, l, fill);
                    else Mem.General.Clean(p + i, l);
        }
        #endregion

        #region " Fill ( string[], string ) "
        /// <summary>
        /// Fill an array string with a determined value.
        /// </summary>
        /// <param name="arr">Array string to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static void Fill(string[] arr, string fill)
        {
            // A null fill goes to Array.Clear, which leaves every element null. That is the same
            // result as assigning null to each one.
            if (fill == null) Array.Clear(arr, 0, arr.Length);
            else for (int i = 0; i < arr.Length; i++) arr[i] = fill;
        }
        #endregion

        #region " Fill ( string[], int, int, string ) "
        /// <summary>
        /// Fill an array string with a determined value.
        /// </summary>
        /// <param name="arr">Array string to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static void Fill(string[] arr, int i, int l, string fill)
        {
            // With a null fill, Array.Clear does the range validation and throws for a negative i
            // or l or a range past the end.
            if (fill == null) { Array.Clear(arr, i, l); return; }

            // l becomes the exclusive end index. For example, i = 1 and l = 4 write indices 1 to
            // 4.
            l += i;
            // Every element in the range receives the same string reference; no copy of fill is
            // made.
            for (int x = i; x < l; x++) arr[x] = fill;
        }
        #endregion

        #region " Clone<T> ( T[], int, int, int, int ) "
        /// <summary>
        /// Clone an array with type generic.
        /// </summary>
        /// <typeparam name="T">It can be <see cref="PByte"/> or <see cref="PChar"/>.</typeparam>
        /// <param name="arr">Array to clone.</param>
        /// <param name="iArr">Index of the start of the copy in the origin array <paramref name="arr"/>.</param>
        /// <param name="lCop">Number of cloned elements of the array <paramref name="arr"/>.</param>
        /// <param name="iDest">Index of the start of the copy in the new returned array.</param>
        /// <param name="lTotalDest">Length of the new array.</param>
        public static T[] Clone<T>(T[] arr, int iArr, int lCop, int iDest, int lTotalDest)
        {
            // This overload has no explicit range check. A negative lTotalDest throws
            // OverflowException here. Elements outside [iDest, iDest + lCop) keep default(T).
            var arrDest = new T[lTotalDest];

            // Array.Copy throws for a negative index or count, or for a range past either array.
            // When lCop is zero the call is skipped, so a blank array of lTotalDest elements is
            // returned without those checks.
            if (lCop != 0) Array.Copy(arr, iArr, arrDest, iDest, lCop);

            return arrDest;
        }
        #endregion

        #region " Clone<T> ( T[] ) "
        /// <summary>
        /// Clone an array with type generic.
        /// </summary>
        /// <typeparam name="T">It can be <see cref="PByte"/> or <see cref="PChar"/>.</typeparam>
        /// <param name="arr">Array to clone.</param>
        public static T[] Clone<T>(T[] arr)
        {
            // A null arr throws NullReferenceException here.
            int l = arr.Length;
            var arrDest = new T[l];

            // The result is always a new array, even for an empty arr. For reference types the
            // element references are copied, not the objects.
            if (l != 0) Array.Copy(arr, 0, arrDest, 0, l);

            return arrDest;
        }
        #endregion

        #region " Sum<T> ( params T[][] ) "
        /// <summary>
        /// Return a new array generic from the sum of the arrays generic of parameter.
        /// </summary>
        /// <typeparam name="T">It can be <see cref="PByte"/> or <see cref="PChar"/>.</typeparam>
        /// <param name="arrays">Arrays to sum from.</param>
        public static T[] Sum<T>(params T[][] arrays)
        {
            int l = 0;

            // The first pass only totals the lengths, so the result is allocated once at its final
            // size. A null entry in arrays throws NullReferenceException here, before any
            // allocation.
            for (int i = 0; i < arrays.Length; l += arrays[i++].Length);

            // Calling with no arrays, or only empty ones, returns a new zero-length array.
            var arrDest = new T[l];

            // iD is the next write position in arrDest. For example, lengths 2, 0 and 3 give
            // copies at positions 0 and 2, a total of 5, and the empty array is skipped.
            if (l != 0)
                for (int i = 0, lA, iD = 0; i < arrays.Length; i++)
                    if ((lA = arrays[i].Length) != 0)
                    {
                        Array.Copy(arrays[i], 0, arrDest, iD, lA);
                        iD += lA;
                    }

            return arrDest;
        }
        #endregion

        #region " Fill<T> ( T[], T ) "
        /// <summary>
        /// Fill an array with a determined value.
        /// </summary>
        /// <typeparam name="T">It can be <see cref="PByte"/> or <see cref="PChar"/>.</typeparam>
        /// <param name="arr">Array to fill.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static void Fill<T>(T[] arr, T fill) where T : struct
        {
            // A fill that T's Equals reports equal to default(T) goes to Array.Clear, which sets
            // every element to default(T). Any other value is written element by element.
            if (fill.Equals(default(T))) Array.Clear(arr, 0, arr.Length);
            else for (int i = 0; i < arr.Length; i++) arr[i] = fill;
        }
        #endregion

        #region " Fill<T> ( T[], int, int, T ) "
        /// <summary>
        /// Fill an array with a determined value.
        /// </summary>
        /// <typeparam name="T">It can be <see cref="PByte"/> or <see cref="PChar"/>.</typeparam>
        /// <param name="arr">Array to fill.</param>
        /// <param name="i">Index where is the start of the fill.</param>
        /// <param name="l">Number of elements to fill from <paramref name="arr"/>.</param>
        /// <param name="fill">Value to fill in the array (it can be zero).</param>
        public static void Fill<T>(T[] arr, int i, int l, T fill) where T : struct
        {
            // Array.Clear throws for a negative i or l, or for a range past the end. On the loop
            // path an index outside the array throws from the indexer, after the earlier elements
            // have been written.
            if (fill.Equals(default(T))) Array.Clear(arr, i, l);
            else
            {
                // l becomes the exclusive end index. For example, i = 2 and l = 3 give an end of
                // 5, so indices 2, 3 and 4 are written.
                l += i;
                for (int x = i; x < l; x++) arr[x] = fill;
            }
        }
        #endregion

        #region " Strings<T> ( T[] ) "
        /// <summary>
        /// Returns a array string of a array generic.
        /// </summary>
        /// <typeparam name="T">Objects in the array.</typeparam>
        /// <param name="arr">Array origin.</param>
        public static string[] Strings<T>(T[] arr)
        {
            // A null arr throws NullReferenceException here. An empty arr gives a new empty string
            // array.
            var arrDest = new string[arr.Length]; int i = 0;

            // default(T) is null only when T is a reference type or a nullable value type. Only
            // then can an element be null, so only then is each element tested before ToString is
            // called. For other value types the test is left out of the loop.
            if (default(T) == null)
                while (i < arr.Length)
                {
                    // A null element becomes Lit.Others.Empty instead of throwing. The result
                    // always has one entry per input element, in the same order.
                    arrDest[i] = (arr[i] == null) ? Lit.Others.Empty : arr[i].ToString();
                    i++;
                }
            else
                while (i < arr.Length) arrDest[i] = arr[i++].ToString();

            return arrDest;
        }
        #endregion

        #region " Strings<T> ( T[], string, IFormatProvider ) "
        /// <summary>
        /// Returns a array string of a array generic with format.
        /// </summary>
        /// <typeparam name="T">Objects in the array.</typeparam>
        /// <param name="arr">Array origin.</param>
        /// <param name="f">Format of the variables.</param>
        /// <param name="p">Provider of format.</param>
        public static string[] Strings<T>(T[] arr, string f, IFormatProvider p)
            where T : IFormattable
        {
            // A null arr throws NullReferenceException here, before anything is converted.
            var arrDest = new string[arr.Length]; int i = 0;

            // Same split as the parameterless overload. f and p are passed unchanged to every
            // element's IFormattable.ToString.
            if (default(T) == null)
                while (i < arr.Length)
                {
                    // A null element becomes Lit.Others.Empty and is never formatted.
                    arrDest[i] = (arr[i] == null) ? Lit.Others.Empty : arr[i].ToString(f, p);
                    i++;
                }
            else
                while (i < arr.Length) arrDest[i] = arr[i++].ToString(f, p);

            return arrDest;
        }
        #endregion

        #endregion
    }
}
