/*
 * Moves raw items between memory and System.IO.Stream for the typed lists and CodePage. The
 * stream format is the items' own bytes in machine order, with no header: StreamWrite writes the
 * bytes as they are in memory, and StreamReadItems reads them back into whole items, so what a
 * list or a page writes is read back item for item. The Calc methods bound a requested count by
 * what is left in the stream after its position, where a negative request means "all of it".
 * CheckParams validates a count with its item size before the callers multiply them.
 */
using System;
using System.IO;
using LorviTro.Lit;
using LorviTro.Mem;

namespace LorviTro.Uti
{
    public static partial class Serializer
    {
        /// <summary>
        /// Buffer size used when the caller gives no buffer, or one too small for a whole read.
        /// </summary>
        private const int ChunkSize = 0x4000;

        /// <summary>
        /// Same check as the other overload, with the count first.
        /// </summary>
        public static bool CheckParams(bool throwInvalid, bool isBytes, int count, int size)
        {
            return CheckParams(count, throwInvalid, isBytes, size);
        }

        /// <summary>
        /// Returns false (or throws, with throwInvalid) when count is 0 or size is outside 1 to 15;
        /// a negative count always throws. Unless isBytes says count is already a byte count, the
        /// product count * size must fit in an int, else BIG_VALUE is thrown.
        /// </summary>
        public static bool CheckParams(int count, bool throwInvalid, bool isBytes, int size)
        {
            if (count < 0)
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            if (count == 0 || size < 1 || size > 15)
            {
                if (throwInvalid)
                    throw new ArgumentOutOfRangeException("count,size", Errors.INVALID_PARAMETER);
                return false;
            }
            if (!isBytes && count > int.MaxValue / size)
                throw new ArgumentOutOfRangeException("count", count, Errors.BIG_VALUE);
            return true;
        }

        /// <summary>
        /// Bytes left in the stream after its position. A stream that cannot seek gives -1, as its
        /// length is unknown.
        /// </summary>
        private static long remaining(Stream stream)
        {
            if (!stream.CanSeek)
                return -1;
            long l = stream.Length - stream.Position;
            return l < 0 ? 0 : l;
        }

        /// <summary>
        /// Bounds maxBytes by the bytes left in the stream and returns it; a negative maxBytes asks
        /// for all of them. With 10 bytes left, 4 gives 4 and -1 gives 10.
        /// </summary>
        public static int CalcStreamRead(Stream stream, int maxBytes)
        {
            long l = remaining(stream);
            if (l < 0)
            {
                if (maxBytes < 0)
                    throw new ArgumentOutOfRangeException("maxBytes", maxBytes, Errors.NEGATIVE);
                return maxBytes;
            }
            if (l > int.MaxValue)
                l = int.MaxValue;
            if (maxBytes < 0 || maxBytes > l)
                maxBytes = (int)l;
            return maxBytes;
        }

        /// <summary>
        /// Bounds maxItems by the whole items of size bytes left in the stream (a negative maxItems
        /// asks for all of them) and returns the byte count of those items. With 10 bytes left
        /// and size 4, maxItems -1 becomes 2 and 8 is returned.
        /// </summary>
        public static int CalcStreamReadItems(Stream stream, ref int maxItems, int size)
        {
            long l = remaining(stream);
            if (l < 0)
            {
                if (maxItems < 0)
                    throw new ArgumentOutOfRangeException("maxItems", maxItems, Errors.NEGATIVE);
            }
            else
            {
                l /= size;
                if (l > int.MaxValue / size)
                    l = int.MaxValue / size;
                if (maxItems < 0 || maxItems > l)
                    maxItems = (int)l;
            }
            return maxItems * size;
        }

        /// <summary>
        /// Bounds maxBytes by the bytes left in the stream, cut to whole items of size bytes, and
        /// maxItems by the items those bytes hold; negative values ask for all. Returns maxBytes.
        /// With 10 bytes left and size 4, (-1, -1) gives 8 bytes and 2 items.
        /// </summary>
        public static int CalcStreamReadItems(Stream stream, int maxBytes, ref int maxItems, int size)
        {
            maxBytes = CalcStreamRead(stream, maxBytes);
            maxBytes -= maxBytes % size;
            int items = maxBytes / size;
            if (maxItems < 0 || maxItems > items)
                maxItems = items;
            return maxBytes;
        }

        /// <summary>
        /// Reads up to maxItems items of size bytes from the stream into pd and returns how many
        /// whole items were stored; the stream is closed at the end when close is set. The bytes
        /// go through arrTemp from tempIndex when it has room for the whole read, otherwise
        /// through a new buffer, in chunks of whole items. Reading stops early at the end of the
        /// stream; a last partial item is not counted.
        /// </summary>
        public static unsafe int StreamReadItems(Stream stream, bool close, void* pd, int maxItems, int size, byte[] arrTemp, int tempIndex)
        {
            int total = 0;
            if (maxItems > 0)
            {
                if (pd == null)
                    throw new ArgumentNullException("pd", Errors.NULL_POINTER);
                if (tempIndex < 0)
                    throw new ArgumentOutOfRangeException("tempIndex", tempIndex, Errors.NEGATIVE);
                CheckParams(maxItems, true, false, size);
                int jump = maxItems * size;
                int l = (arrTemp != null ? arrTemp.Length : 0) - tempIndex;
                if (l < jump)
                {
                    tempIndex = 0;
                    l = jump < ChunkSize ? jump : ChunkSize - ChunkSize % size;
                    arrTemp = new byte[l];
                }
                else
                    l = jump;
                byte* d = (byte*)pd;
                fixed (byte* u = arrTemp)
                {
                    byte* pt = u + tempIndex;
                    if (pt == d)
                        throw new ArgumentException(Errors.SER_STREAM_P_EQUAL_ARRAY, "arrTemp");
                    int read;
                    while (total < jump && (read = stream.Read(arrTemp, tempIndex, Math.Min(l, jump - total))) != 0)
                    {
                        General.Copy(pt, d + total, read);
                        total += read;
                    }
                }
            }
            if (close)
                stream.Close();
            return total / (size < 1 ? 1 : size);
        }

        /// <summary>
        /// Writes count bytes from po to the stream and returns count; the stream is closed at the
        /// end when close is set. The bytes go through arrTemp from tempIndex when it has room for
        /// all of them, otherwise through a new buffer, in chunks.
        /// </summary>
        public static unsafe int StreamWrite(Stream stream, bool close, byte* po, int count, byte[] arrTemp, int tempIndex)
        {
            if (count > 0)
            {
                if (po == null)
                    throw new ArgumentNullException("po", Errors.NULL_POINTER);
                if (tempIndex < 0)
                    throw new ArgumentOutOfRangeException("tempIndex", tempIndex, Errors.NEGATIVE);
                int l = (arrTemp != null ? arrTemp.Length : 0) - tempIndex;
                if (l < count)
                {
                    tempIndex = 0;
                    l = count < ChunkSize ? count : ChunkSize;
                    arrTemp = new byte[l];
                }
                fixed (byte* u = arrTemp)
                {
                    byte* pt = u + tempIndex;
                    for (int i = 0; i < count; i += l)
                    {
                        int n = Math.Min(l, count - i);
                        General.Copy(po + i, pt, n);
                        stream.Write(arrTemp, tempIndex, n);
                    }
                }
            }
            else if (count < 0)
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            if (close)
                stream.Close();
            return count;
        }
    }
}
