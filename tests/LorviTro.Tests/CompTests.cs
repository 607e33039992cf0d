/*
 * Checks Comp's first and last nonzero searches over int and byte buffers pinned with fixed,
 * including the -1 result when the counted range holds only zeros.
 */
using LorviTro.Mem;
using Xunit;

namespace LorviTro.Tests
{
    public unsafe class CompTests
    {
        [Fact]
        public void NoZeroSearchesFindTheFirstAndLastNonZeroValues()
        {
            var ints = new int[40];
            ints[3] = 7; ints[33] = -1;
            fixed (int* p = ints)
            {
                Assert.Equal(3, Comp.IndexOfNoZero(p, ints.Length));
                Assert.Equal(33, Comp.LastIndexOfNoZero(p, ints.Length));
                // A count of 3 stops just before index 3, so only zeros are scanned.
                Assert.Equal(-1, Comp.IndexOfNoZero(p, 3));
            }
            var bytes = new byte[21];
            bytes[18] = 1;
            fixed (byte* p = bytes)
            {
                Assert.Equal(18, Comp.LastIndexOfNoZero(p, bytes.Length));
                // With a count of 18, index 18 lies outside the range, and a count of 0 scans
                // nothing.
                Assert.Equal(-1, Comp.LastIndexOfNoZero(p, 18));
                Assert.Equal(-1, Comp.LastIndexOfNoZero(p, 0));
            }
        }
    }
}
