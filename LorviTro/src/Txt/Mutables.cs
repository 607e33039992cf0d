using System.Runtime.CompilerServices;

namespace LorviTro.Txt
{
    /// <summary>
    /// Strings made to be written in place (through <c>fixed</c>) and used as buffers by the
    /// builders. Each one is allocated with its full capacity as its length; the builders may
    /// later store a shorter length in it. <see cref="Capacity"/> remembers the capacity of the
    /// strings made here; any other string holds just its own length.
    /// </summary>
    public static class Mutables
    {
        static readonly ConditionalWeakTable<string, object> caps = new ConditionalWeakTable<string, object>();

        static string alloc(int cap)
        {
            string s = new string('\0', cap);
            if (cap != 0) caps.Add(s, cap);
            return s;
        }

        /// <summary>Capacity of a string made by Create, the length of any other string, or 0 for null.</summary>
        public static int Capacity(string str)
        {
            object cap;
            return str == null ? 0 : caps.TryGetValue(str, out cap) ? (int)cap : str.Length;
        }

        /// <summary>A new string of length chars, all '\0'.</summary>
        public static string Create(int length)
        {
            return alloc(length);
        }

        /// <summary>A new string of length + extra chars, all '\0'.</summary>
        public static string Create(int length, int extra)
        {
            return alloc(length + extra);
        }

        /// <summary>A new string holding the count chars at p.</summary>
        public static unsafe string Create(char* p, int count)
        {
            return Create(p, count, 0);
        }

        /// <summary>A new string holding the count chars at p, followed by extra chars of room.</summary>
        public static unsafe string Create(char* p, int count, int extra)
        {
            string s = alloc(count + extra);
            fixed (char* d = s) for (int i = 0; i < count; i++) d[i] = p[i];
            return s;
        }

        /// <summary>A new string holding count chars of str from index, followed by extra chars of room.</summary>
        public static unsafe string Create(string str, int index, int count, int extra)
        {
            fixed (char* p = str) return Create(p + index, count, extra);
        }

        /// <summary>A new string from count Latin-1 bytes at p (each byte is one char).</summary>
        public static unsafe string Create(byte* p, int count)
        {
            string s = alloc(count);
            fixed (char* d = s) for (int i = 0; i < count; i++) d[i] = (char)p[i];
            return s;
        }

        /// <summary>A new string from bytesCount bytes at p in the code page.</summary>
        public static unsafe string Create(CodePage cp, byte* p, int bytesCount)
        {
            return Create(cp, p, bytesCount, 0);
        }

        /// <summary>
        /// A new string from bytesCount bytes at p in the code page (-1: up to the null byte),
        /// followed by extra chars of room.
        /// </summary>
        public static unsafe string Create(CodePage cp, byte* p, int bytesCount, int extra)
        {
            if (bytesCount < 0) bytesCount = cp.StrLen(p);
            int n = bytesCount == 0 ? 0 : cp.CalcMaxChars(p, bytesCount, true);
            string s = alloc(n + extra);
            if (n != 0)
                fixed (char* d = s) cp.BytesToChars(p, bytesCount, d, n);
            return s;
        }

        /// <summary>A new string from all the bytes of arr in the code page.</summary>
        public static unsafe string Create(CodePage cp, byte[] arr)
        {
            return Create(cp, arr, 0, arr.Length);
        }

        /// <summary>A new string from bytesCount bytes of arr from index, in the code page.</summary>
        public static unsafe string Create(CodePage cp, byte[] arr, int index, int bytesCount)
        {
            if (bytesCount == 0) return alloc(0);
            fixed (byte* p = arr) return Create(cp, p + index, bytesCount, 0);
        }
    }
}
