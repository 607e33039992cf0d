/*
 * Non-cryptographic hashes named in HashAlgorithm: FNV32 is the 32-bit FNV-1a hash, which PByte
 * and PChar use for GetHashCode, and MIX64 folds the data 8 bytes at a time through the SplitMix64
 * finalizer, a 64-bit mixer. Both work on the raw bytes, so equal content hashes alike.
 */
using System;

namespace LorviTro.Uti
{
    public static partial class Crypto
    {
        private const uint FnvOffset32 = 2166136261;
        private const uint FnvPrime32 = 16777619;

        /// <summary>
        /// FNV-1a over l bytes at p: each byte is XORed into the hash, which is then multiplied by
        /// the FNV prime. Zero bytes give the offset basis 2166136261.
        /// </summary>
        public static unsafe uint Fnv32(byte* p, int l)
        {
            uint h = FnvOffset32;
            for (byte* e = p + l; p < e; p++)
                h = (h ^ *p) * FnvPrime32;
            return h;
        }

        /// <summary>
        /// 64-bit mix of the bytes of arr (the empty hash for null).
        /// </summary>
        public static unsafe ulong Mix64(byte[] arr)
        {
            int l = arr == null ? 0 : arr.Length;
            fixed (byte* p = arr)
                return mix64(p, l);
        }

        /// <summary>
        /// 64-bit mix of the UTF-16 bytes of str, two per character (the empty hash for null).
        /// </summary>
        public static unsafe ulong Mix64(string str)
        {
            int l = str == null ? 0 : str.Length;
            fixed (char* p = str)
                return mix64((byte*)p, l << 1);
        }

        // Every whole 8-byte word, then the zero-padded tail, is XORed into the state and the
        // state mixed; the length goes in last, so data differing only in trailing zeros differ.
        private static unsafe ulong mix64(byte* p, int l)
        {
            ulong h = 0;
            int i = 0;
            for (; i + 8 <= l; i += 8)
                h = mix(h ^ *(ulong*)(p + i));
            if (i < l)
            {
                ulong k = 0;
                for (int s = 0; i < l; i++, s += 8)
                    k |= (ulong)p[i] << s;
                h = mix(h ^ k);
            }
            return mix(h ^ (ulong)l);
        }

        // SplitMix64 finalizer.
        private static ulong mix(ulong z)
        {
            z += 0x9E3779B97F4A7C15UL;
            z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
            z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
            return z ^ (z >> 31);
        }
    }
}
