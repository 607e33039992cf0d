using System;
using LorviTro.Mem;

namespace LorviTro.Arr
{
    /// <summary>
    /// Searches over managed arrays; they pin the array and hand it to the pointer forms of Comp.
    /// </summary>
    public static partial class ArrComp
    {
        /// <summary>
        /// Index of the first item equal to value, or of the last one when last is set; -1 when
        /// no item matches or arr is empty.
        /// </summary>
        public static unsafe int IndexOf(int[] arr, int value, bool last)
        {
            int l = arr.Length;
            if (l == 0)
                return -1;
            fixed (int* p = arr)
                return last ? Comp.LastIndexOf(p, l, value) : Comp.IndexOf(p, l, value);
        }
    }
}
