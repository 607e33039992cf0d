/*
 * Byte-order helpers: Invert reverses the bytes of a number (little-endian to big-endian and
 * back), as CodePage does for the big-endian Unicode pages and IP for the network order of an
 * IPv4 address.
 */
using System;

namespace LorviTro.Mem
{
	public static partial class Numerics
	{
		/// <summary>Reverses the two bytes, e.g. 0x1234 gives 0x3412.</summary>
		public static ushort Invert(ushort value)
		{
			return (ushort)((value << 8) | (value >> 8));
		}

		/// <summary>Reverses the four bytes, e.g. 0x12345678 gives 0x78563412.</summary>
		public static uint Invert(uint value)
		{
			return (value << 24) | ((value & 0xFF00) << 8) | ((value >> 8) & 0xFF00) | (value >> 24);
		}

		/// <summary>Reverses the four bytes of the two's complement pattern.</summary>
		public static int Invert(int value)
		{
			return (int)Invert((uint)value);
		}

		/// <summary>
		/// The four bytes of value in the inverted order of memory, so on a little-endian machine
		/// 0x0A000001 gives 10, 0, 0, 1.
		/// </summary>
		public static byte[] BytesInv(uint value)
		{
			return BitConverter.GetBytes(Invert(value));
		}
	}
}
