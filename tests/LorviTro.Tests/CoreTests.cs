using System.IO;
using LorviTro.Col;
using LorviTro.Mem;
using Xunit;

// Under Mono, windows made at once on different threads crash in GDI+/Pango: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorviTro.Tests
{
    public unsafe class CoreTests
    {
        [Fact]
        public void IntsSortThroughSortAscendingAndDescending()
        {
            var list = new Ints(new[] { 5, -3, 40, 0, 5, 12, -7, 3, 9, 1, 8, 2, 7, 6, 4, 11, 10, 13, -1 });
            list.SortAscending();
            Assert.Equal(new[] { -7, -3, -1, 0, 1, 2, 3, 4, 5, 5, 6, 7, 8, 9, 10, 11, 12, 13, 40 }, list.ArrayCopy);
            list.SortDescending(0, 4);
            Assert.Equal(new[] { 0, -1, -3, -7, 1, 2, 3, 4, 5, 5, 6, 7, 8, 9, 10, 11, 12, 13, 40 }, list.ArrayCopy);
        }

        [Fact]
        public void IntsStreamRoundTripThroughBytesAndSerializer()
        {
            // BytesWrite puts the raw items into a Bytes list; the stream overloads read them back,
            // and a count of 0 in ReplaceRange inserts them in the middle.
            var source = new Ints(new[] { 7, -2, 300000 });
            var bytes = new Bytes(false, false, default);
            Assert.Equal(12, source.BytesWrite(bytes));

            var appended = new Ints();
            Assert.Equal(3, appended.Append(new MemoryStream(bytes.Array, 0, bytes.Length), -1, true));
            Assert.Equal(source.ArrayCopy, appended.ArrayCopy);

            var inserted = new Ints(new[] { 1, 9 });
            Assert.Equal(2, inserted.ReplaceRange(1, 0, new MemoryStream(bytes.Array, 0, 10), -1, true));
            Assert.Equal(new[] { 1, 7, -2, 9 }, inserted.ArrayCopy);
        }

        [Fact]
        public void IntsCapacityRoundsUpToMultiplesOfFour()
        {
            var list = new Ints();
            list.Capacity = 10;
            Assert.Equal(12, list.Capacity);
            list.Capacity = 13;
            Assert.Equal(16, list.Capacity);
        }

        [Fact]
        public void PByteHashIsFnv1a()
        {
            byte* a = stackalloc byte[] { (byte)'a' };
            Assert.Equal(unchecked((int)0xE40C292C), new PByte(a, 1).GetHashCode());
            Assert.Equal(unchecked((int)2166136261), new PByte(a, 0).GetHashCode());
        }

        [Fact]
        public void HeapBlocksKeepTheirSizeAndContentWhenTheyGrow()
        {
            using (var heap = new Heap(16, true))
            {
                var p = (byte*)heap.Pointer;
                Assert.Equal(16, heap.Size);
                for (int i = 0; i < 16; i++) Assert.Equal(0, p[i]);
                p[15] = 42;
                // Grown with clean set, the old bytes stay and the added ones are zero.
                p = (byte*)heap.ChangeSize(1 << 20, true);
                Assert.Equal(1 << 20, heap.Size);
                Assert.Equal(42, p[15]);
                Assert.Equal(0, p[(1 << 20) - 1]);
            }
            Assert.True(Heap.Compact() >= 0);
        }
    }
}
