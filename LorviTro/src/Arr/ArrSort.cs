using System;
using LorviTro.Uti;

namespace LorviTro.Arr
{
    /// <summary>
    /// Ordering of managed arrays, for the lists whose items cannot be pinned (Strings).
    /// </summary>
    public static partial class ArrSort
    {
        /// <summary>
        /// Shuffles count items of arr from startIndex in place (Fisher-Yates with Rand), so that
        /// every order is about equally likely; items outside the range stay where they are.
        /// </summary>
        public static void Randomize(string[] arr, int startIndex, int count)
        {
            for (int i = count - 1; i > 0; i--)
            {
                int j = startIndex + Rand.NextMinor(i + 1);
                string t = arr[startIndex + i];
                arr[startIndex + i] = arr[j];
                arr[j] = t;
            }
        }
    }
}
