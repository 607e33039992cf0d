/*
 * Provides unsafe bulk operations on raw memory: forward copy, overlap-aware move, zeroing,
 * filling with a byte, a long, a PByte or a repeated multi-byte pattern, cutting a range out and
 * opening a gap. Every typed overload turns its element counts into bytes and forwards to the
 * byte-pointer version, which holds all the logic. The scaling is a shift by 1, 2 or 3, a multiply
 * by MultPByte, or a shift by DespVoid. Cut builds on Copy and Clean, Paste on Move and Clean, and
 * Move falls back to Copy when the destination is not above the source. The static constructor
 * sets the width-dependent fields once, from the pointer size and the address of one of its own
 * locals, and the pattern Fill reads the stack bounds it stores. No method checks pointers or
 * bounds, so callers must pass buffers at least as large as the byte counts.
 */
using System;
using System.Runtime;

namespace LorviTro.Mem
{
	public static partial class General
	{
		/// <summary>
		/// Runs once before any member is used; it fixes the stack bounds from the address of local
		/// lp and picks the 32- or 64-bit constants by sizeof(IntPtr).
		/// </summary>
		static unsafe General ()
		{
			// lp serves here only as a stack address; its value is reused below to compute the
			// 64-bit lower bound.
			long lp; lp = 0;
			// MaximumStack lies 0x20000 bytes (128 KB) above this local; the pattern Fill copies a
			// pattern onto the stack only when the pattern's address is above this value.
			MaximumStack = ((byte*)&lp) + 0x20000;
			if (sizeof (IntPtr) == 8)
			{
				FrameWork64 = true;
				// Void pointers are 8 bytes here, so a shift by 3 turns a pointer count into
				// bytes, e.g. 5 pointers << 3 = 40 bytes.
				DespVoid	= 3;
				// Both branches give 2048 bytes, either 256 longs or 512 ints, the same as
				// MaxStackBytes.
				MaxStackVoids = MaxStackLongs;
				// MinimumStack is MaximumStack minus 0x80000 (512 KB), clamped to no less than
				// 0x80000; e.g. a MaximumStack of 0x00120000 gives 0x000A0000, which is kept.
				lp = (long)MaximumStack - 0x80000;
				MinimumStack = lp <= 0x00080000 ? (void*)0x00080000 : (void*)lp;
				// Bytes per PByte or PChar element used by their overloads: 12 here, 8 in a 32-bit
				// process.
				MultPByte = 12;
			}
			else
			{
				FrameWork64 = false;
				DespVoid	= 2;
				MaxStackVoids = MaxStackInts;
				// Same lower bound for 32 bits, computed through an int view of the pointer.
				long l = (int)MaximumStack - 0x80000;
				MinimumStack = (l <= 0x00080000 ? (void*)0x00080000 : (void*)(int)l);
				MultPByte = 8;
			}
		}
		
		/// <summary>
		/// Standart Counters for Pointers
		/// </summary>
		public const int MaxStackBytes = 2048;
		/// <summary>
		/// Element counts that each make up 2048 bytes: 1024 chars, 512 ints or 256 longs.
		/// </summary>
		public const int MaxStackChars = 1024;
		public const int MaxStackInts  = 512;
		public const int MaxStackLongs = 256;
		
		/// <summary>
		/// Maximum and minium Pointer's Stack Values
		/// </summary>
		public readonly static unsafe void* MaximumStack;
		/// <summary>
		/// Lower limit: the pattern Fill allocates its stack copy only while the address of its own
		/// local is above this.
		/// </summary>
		public readonly static unsafe void* MinimumStack;
		
		/// <summary>
		/// Determines if Current Application is working with Memory Model of 64 Bits
		/// </summary>
		public readonly static bool FrameWork64;
		
		/// <summary>
		/// Shift that turns a count of void pointers into bytes: 2 in a 32-bit process, 3 in a
		/// 64-bit one.
		/// </summary>
		public readonly static int DespVoid;
		/// <summary>
		/// Multiplier from a PByte or PChar element count to bytes: 8 or 12, by process width.
		/// </summary>
		public readonly static int MultPByte;
		/// <summary>
		/// Number of pointers that fit in 2048 bytes: 512 or 256.
		/// </summary>
		public readonly static int MaxStackVoids;


		/// <summary>
		/// Copy specified bytes between 2 Pointers
		/// </summary>
		/// <param name="po">Pointer to Origin Bytes</param>
		/// <param name="pd">Pointer to Destination Bytes</param>
		/// <param name="l">Size of Copy</param>
		public unsafe static void Copy (byte* po, byte* pd, int l)
		{
			// Equal pointers leave nothing to do; an l of zero or less skips both branches below
			// and writes nothing.
			if (po != pd)
			{
				// The bulk phase runs while at least 64 bytes remain and moves 64 bytes per pass,
				// as 16 ints in a 32-bit process or 8 longs in a 64-bit one; the loop exits with l
				// between 0 and 63.
				if (l > 0x3F)
				{
					if (FrameWork64 == false)
					{
						do
						{
							*((int*)pd + 0) = *((int*)po + 0);
							*((int*)pd + 1) = *((int*)po + 1);
							*((int*)pd + 2) = *((int*)po + 2);
							*((int*)pd + 3) = *((int*)po + 3);
							*((int*)pd + 4) = *((int*)po + 4);
							*((int*)pd + 5) = *((int*)po + 5);
							*((int*)pd + 6) = *((int*)po + 6);
							*((int*)pd + 7) = *((int*)po + 7);
							*((int*)pd + 8) = *((int*)po + 8);
							*((int*)pd + 9) = *((int*)po + 9);
							*((int*)pd + 10)= *((int*)po + 10);
							*((int*)pd + 11)= *((int*)po + 11);
							*((int*)pd + 12)= *((int*)po + 12);
							*((int*)pd + 13)= *((int*)po + 13);
							*((int*)pd + 14)= *((int*)po + 14);
							*((int*)pd + 15)= *((int*)po + 15);
							pd += 0x40;
							po += 0x40;
						} while ((l -= 0x40) > 0x3F);
					}
					else
					{
						do
						{
							*((long*)pd + 0) = *((long*)po + 0);
							*((long*)pd + 1) = *((long*)po + 1);
							*((long*)pd + 2) = *((long*)po + 2);
							*((long*)pd + 3) = *((long*)po + 3);
							*((long*)pd + 4) = *((long*)po + 4);
							*((long*)pd + 5) = *((long*)po + 5);
							*((long*)pd + 6) = *((long*)po + 6);
							*((long*)pd + 7) = *((long*)po + 7);
							pd += 0x40;
							po += 0x40;
						}
						while ((l -= 0x40) > 0x3F);
					}
				}
				// The remainder of 0 to 63 bytes is split into its binary parts, largest first;
				// e.g. l = 100 leaves 36 after one pass, copied as 32 and then 4 bytes. All steps
				// run in increasing address order, so with overlapping ranges the destination must
				// lie below the source, as Move and Cut arrange.
				if (l > 0)
				{
					if ((l & 0x20) != 0)
					{
						*((long*)pd + 0) = *((long*)po + 0);
						*((long*)pd + 1) = *((long*)po + 1);
						*((long*)pd + 2) = *((long*)po + 2);
						*((long*)pd + 3) = *((long*)po + 3);
						pd += 0x20;
						po += 0x20;
					}
					if ((l & 0x10) != 0)
					{
						*((long*)pd + 0) = *((long*)po + 0);
						*((long*)pd + 1) = *((long*)po + 1);
						pd += 0x10;
						po += 0x10;
					}
					if ((l & 0x8) != 0)
					{
						*((long*)pd + 0) = *((long*)po + 0);
						pd += 8;
						po += 8;
					}
					if ((l & 0x4) != 0)
					{
						*((int*)pd + 0) = *((int*)po + 0);
						pd += 0x4;
						po += 0x4;
					}
					if ((l & 0x2) != 0)
					{
						*((short*)pd + 0) = *((short*)po + 0);
						pd += 0x2;
						po += 0x2;
					}
					// An odd final byte is copied last; the pointers no longer need to advance.
					if ((l & 0x1) != 0)
						*((byte*)pd) = *((byte*)po);
				}
			}
		}

		public unsafe static void Copy(sbyte* po, sbyte* pd, int l)
		{ Copy((byte*)po, (byte*)pd, l); }

		/// <summary>
		/// Counts are in elements; l &lt;&lt; 1 gives bytes for 2-byte types, so 10 ushorts copy 20
		/// bytes.
		/// </summary>
		public unsafe static void Copy(ushort* po, ushort* pd, int l)
		{ Copy((byte*)po, (byte*)pd, l << 1); }

		public unsafe static void Copy(short* po, short* pd, int l)
		{ Copy((byte*)po, (byte*)pd, l << 1); }

		public unsafe static void Copy(char* po, char* pd, int l)
		{ Copy((byte*)po, (byte*)pd, l << 1); }

		public unsafe static void Copy(uint* po, uint* pd, int l)
		{ Copy((byte*)po, (byte*)pd, l << 2); }

		public unsafe static void Copy(int* po, int* pd, int l)
		{ Copy((byte*)po, (byte*)pd, l << 2); }

		public unsafe static void Copy(ulong* po, ulong* pd, int l)
		{ Copy((byte*)po, (byte*)pd, l << 3); }

		/// <summary>
		/// The PByte count is multiplied by MultPByte, e.g. 3 elements are 36 bytes in a 64-bit
		/// process.
		/// </summary>
		public unsafe static void Copy(PByte* po, PByte* pd, int l)
		{ Copy((byte*)po, (byte*)pd, l * MultPByte); }

		public unsafe static void Copy(PChar* po, PChar* pd, int l)
		{ Copy((byte*)po, (byte*)pd, l * MultPByte); }

		public unsafe static void Copy(long* po, long* pd, int l)
		{ Copy((byte*)po, (byte*)pd, l << 3); }

		/// <summary>
		/// l &lt;&lt; DespVoid scales a pointer count by the process pointer size.
		/// </summary>
		public unsafe static void Copy(void** po, void** pd, int l)
		{ Copy((byte*)po, (byte*)pd, l << DespVoid); }

		/// <summary>
		/// Move specified bytes between 2 Pointers
		/// </summary>
		/// <param name="po">Pointer to Origin Bytes</param>
		/// <param name="pd">Pointer to Destination Bytes</param>
		/// <param name="l">Size of Copy</param>
		public unsafe static void Move (byte* po, byte* pd, int l)
		{
			#region Verify is Copy
			// When the destination is at or below the source, a forward Copy never overwrites
			// source bytes it has not yet read, so Copy is reused; this also covers equal
			// pointers.
			if (po >= pd)
			{
				Copy(po, pd, l);
				return;
			}
			#endregion
			// Otherwise both pointers move to one past the end and the copy runs backward, so the
			// upper source bytes in the overlap are read before the writes reach them.
			po += l; pd += l;
			if (l > 0x3F)
			{
				if (FrameWork64 == false)
				{
					// Each pass first copies the elements at offsets -1 to -15, then steps both
					// pointers back by 64 and copies the lowest element, which leaves them at the
					// start of the block just done.
					do
					{
						*((int*)pd - 0x01) = *((int*)po - 0x01);
						*((int*)pd - 0x02) = *((int*)po - 0x02);
						*((int*)pd - 0x03) = *((int*)po - 0x03);
						*((int*)pd - 0x04) = *((int*)po - 0x04);
						*((int*)pd - 0x05) = *((int*)po - 0x05);
						*((int*)pd - 0x06) = *((int*)po - 0x06);
						*((int*)pd - 0x07) = *((int*)po - 0x07);
						*((int*)pd - 0x08) = *((int*)po - 0x08);
						*((int*)pd - 0x09) = *((int*)po - 0x09);
						*((int*)pd - 0x0A) = *((int*)po - 0x0A);
						*((int*)pd - 0x0B) = *((int*)po - 0x0B);
						*((int*)pd - 0x0C) = *((int*)po - 0x0C);
						*((int*)pd - 0x0D) = *((int*)po - 0x0D);
						*((int*)pd - 0x0E) = *((int*)po - 0x0E);
						*((int*)pd - 0x0F) = *((int*)po - 0x0F);
						*(int*)(pd -= 0x40) = *(int*)(po -= 0x40);
					}
					while ((l -= 0x40) > 0x3F);
				}
				else
				{
					do
					{
						*((long*)pd - 0x01) = *((long*)po - 0x01);
						*((long*)pd - 0x02) = *((long*)po - 0x02);
						*((long*)pd - 0x03) = *((long*)po - 0x03);
						*((long*)pd - 0x04) = *((long*)po - 0x04);
						*((long*)pd - 0x05) = *((long*)po - 0x05);
						*((long*)pd - 0x06) = *((long*)po - 0x06);
						*((long*)pd - 0x07) = *((long*)po - 0x07);
						*(long*)(pd -= 0x40) = *(long*)(po -= 0x40);
					}
					while ((l -= 0x40) > 0x3F);
				}
			}
			// The tail uses Copy's binary split in descending order; e.g. l = 7 copies bytes 3..6,
			// then 1..2, then byte 0.
			if (l > 0)
			{
				if ((l & 0x20) != 0)
				{
					*((long*)pd - 0x01) = *((long*)po - 0x01);
					*((long*)pd - 0x02) = *((long*)po - 0x02);
					*((long*)pd - 0x03) = *((long*)po - 0x03);
					*(long*)(pd -= 0x20) = *(long*)(po -= 0x20);
				}
				if ((l & 0x10) != 0)
				{
					*((long*)pd - 0x01) = *((long*)po - 0x01);
					*(long*)(pd -= 0x10) = *(long*)(po -= 0x10);
				}
				if ((l & 0x8) != 0)
					*(long*)(pd -= 0x8) = *(long*)(po -= 0x8);

				if ((l & 0x4) != 0)
					*(int*)(pd -= 0x4) = *(int*)(po -= 0x4);

				if ((l & 0x2) != 0)
					*(short*)(pd -= 0x2) = *(short*)(po -= 0x2);

				// The last byte is read and written just below the pointers without moving them,
				// since nothing follows.
				if ((l & 0x1) != 0)
					*((byte*)pd - 0x01) = *((byte*)po - 0x01);
			}
		}

		public unsafe static void Move(sbyte* po, sbyte* pd, int l)
		{ Move((byte*)po, (byte*)pd, l); }

		public unsafe static void Move(ushort* po, ushort* pd, int l)
		{ Move((byte*)po, (byte*)pd, l << 1); }

		public unsafe static void Move(short* po, short* pd, int l)
		{ Move((byte*)po, (byte*)pd, l << 1); }

		public unsafe static void Move(char* po, char* pd, int l)
		{ Move((byte*)po, (byte*)pd, l << 1); }

		public unsafe static void Move(uint* po, uint* pd, int l)
		{ Move((byte*)po, (byte*)pd, l << 2); }

		public unsafe static void Move(int* po, int* pd, int l)
		{ Move((byte*)po, (byte*)pd, l << 2); }

		public unsafe static void Move(ulong* po, ulong* pd, int l)
		{ Move((byte*)po, (byte*)pd, l << 3); }

		public unsafe static void Move(PByte* po, PByte* pd, int l)
		{ Move((byte*)po, (byte*)pd, l * MultPByte); }

		public unsafe static void Move(PChar* po, PChar* pd, int l)
		{ Move((byte*)po, (byte*)pd, l * MultPByte); }

		public unsafe static void Move(long* po, long* pd, int l)
		{ Move((byte*)po, (byte*)pd, l << 3); }

		public unsafe static void Move(void** po, void** pd, int l)
		{ Move((byte*)po, (byte*)pd, l << DespVoid); }

		/// <summary>
		/// Cleans a Specified Amount of Bytes to Zero
		/// </summary>
		/// <param name="p">Pointer to Bytes</param>
		/// <param name="l">Size of Bytes</param>
		public unsafe static void Clean (byte* p, int l)
		{
			// Zeroes with 8-byte stores in 64-byte passes whatever the process width, then clears
			// the remaining 0 to 63 bytes by their binary parts; an l of zero or less writes
			// nothing.
			if (l > 0x3F)
				do
				{
					*((long*)p + 0) = 0;
					*((long*)p + 1) = 0;
					*((long*)p + 2) = 0;
					*((long*)p + 3) = 0;
					*((long*)p + 4) = 0;
					*((long*)p + 5) = 0;
					*((long*)p + 6) = 0;
					*((long*)p + 7) = 0;
					p += 0x40;
				}
				while ((l -= 0x40) > 63);
			if (l > 0)
			{
				if ((l & 0x20) != 0)
				{
					*((long*)p + 0) = 0;
					*((long*)p + 1) = 0;
					*((long*)p + 2) = 0;
					*((long*)p + 3) = 0;
					p += 0x20;
				}
				if ((l & 0x10) != 0)
				{
					*((long*)p + 0) = 0;
					*((long*)p + 1) = 0;
					p += 0x10;
				}
				if ((l & 0x8) != 0)
				{
					*((long*)p + 0) = 0;
					p += 8;
				}
				if ((l & 0x4) != 0)
				{
					*((int*)p + 0) = 0;
					p += 4;
				}
				if ((l & 0x2) != 0)
				{
					*((short*)p + 0) = 0;
					p += 2;
				}
				if ((l & 0x1) != 0)
					*((byte*)p) = 0;
			}
		}

		public unsafe static void Clean(sbyte* p, int l)
		{ Clean((byte*)p, l); }

		/// <summary>
		/// Counts are scaled to bytes the same way as in the Copy overloads.
		/// </summary>
		public unsafe static void Clean(ushort* p, int l)
		{ Clean((byte*)p, l << 1); }

		public unsafe static void Clean(short* p, int l)
		{ Clean((byte*)p, l << 1); }

		public unsafe static void Clean(char* p, int l)
		{ Clean((byte*)p, l << 1); }

		public unsafe static void Clean(uint* p, int l)
		{ Clean((byte*)p, l << 2); }

		public unsafe static void Clean(int* p, int l)
		{ Clean((byte*)p, l << 2); }

		public unsafe static void Clean(ulong* p, int l)
		{ Clean((byte*)p, l << 3); }

		public unsafe static void Clean(PByte* p, int l)
		{ Clean((byte*)p, l * MultPByte); }

		public unsafe static void Clean(PChar* p, int l)
		{ Clean((byte*)p, l * MultPByte); }

		public unsafe static void Clean(long* p, int l)
		{ Clean((byte*)p, l << 3); }

		public unsafe static void Clean(void** p, int l)
		{ Clean((byte*)p, l << DespVoid); }

		/// <summary>
		/// Fill a Specified Amount of Bytes with a Value
		/// </summary>
		/// <param name="p">Pointer to Bytes</param>
		/// <param name="l">Size of Bytes</param>
		/// <param name="fill">Value to Fill</param>
		public unsafe static void Fill (byte* p, int l, byte fill)
		{
			// Counts below 8 are written directly; from 4 up, the first filled pair is copied as a
			// short onto the next two bytes. A negative l reaches default and writes nothing.
			if (l < 8)
			{
				switch (l)
				{
					case 0: return;
					case 1: *p = fill; return;
					case 2:
						*p = fill;
						*(p + 1) = fill;
						return;
					case 3:
						*p = fill;
						*(p + 1) = fill;
						*(p + 2) = fill;
						return;
					case 4:
						*p = fill;
						*(p + 1) = fill;
						*(short*)(p + 2) = *(short*)p;
						return;
					case 5:
						*p = fill;
						*(p + 1) = fill;
						*(short*)(p + 2) = *(short*)p;
						*(p + 4) = fill;
						return;
					case 6:
						*p = fill;
						*(p + 1) = fill;
						*(short*)(p + 2) = *(short*)p;
						*(short*)(p + 4) = *(short*)p;
						return;
					case 7:
						*p = fill;
						*(p + 1) = fill;
						*(short*)(p + 2) = *(short*)p;
						*(short*)(p + 4) = *(short*)p;
						*(p + 6) = fill;
						return;
					default: return;
				}
			}
			// Builds an 8-byte pattern by doubling: two bytes are set, copied as a short to bytes
			// 2..3, then the first four are copied as an int to bytes 4..7, so each long store
			// below writes eight copies of fill.
			byte* bf = stackalloc byte [8];
			*bf = fill;
			*(bf + 1) = fill;
			*(short*)(bf + 2) = *(short*)bf;
			*(int*)(bf + 4) = *(int*)bf;
			// Uses the same 64-byte passes and binary tail as Clean, storing the pattern instead
			// of zero; l is at least 8 here.
			if (l > 0x3F)
				do
				{
					*((long*)p + 0) = *(long*)bf;
					*((long*)p + 1) = *(long*)bf;
					*((long*)p + 2) = *(long*)bf;
					*((long*)p + 3) = *(long*)bf;
					*((long*)p + 4) = *(long*)bf;
					*((long*)p + 5) = *(long*)bf;
					*((long*)p + 6) = *(long*)bf;
					*((long*)p + 7) = *(long*)bf;
					p += 0x40;
				}
				while ((l -= 0x40) > 63);
			if (l > 0)
			{
				if ((l & 0x20) != 0)
				{
					*((long*)p + 0) = *(long*)bf;
					*((long*)p + 1) = *(long*)bf;
					*((long*)p + 2) = *(long*)bf;
					*((long*)p + 3) = *(long*)bf;
					p += 0x20;
				}
				if ((l & 0x10) != 0)
				{
					*((long*)p + 0) = *(long*)bf;
					*((long*)p + 1) = *(long*)bf;
					p += 0x10;
				}
				if ((l & 0x8) != 0)
				{
					*((long*)p + 0) = *(long*)bf;
					p += 8;
				}
				if ((l & 0x4) != 0)
				{
					*((int*)p + 0) = *(int*)bf;
					p += 4;
				}
				if ((l & 0x2) != 0)
				{
					*((short*)p + 0) = *(short*)bf;
					p += 2;
				}
				if ((l & 0x1) != 0)
					*((byte*)p) = fill;
			}
		}

		/// <summary>
		/// Counts are in longs: eight are stored per pass while more than 7 remain, and the switch
		/// writes the last 0 to 7; e.g. l = 19 makes two passes and then takes case 3. A negative l
		/// reaches default.
		/// </summary>
		public unsafe static void Fill(long* p, int l, long fill)
		{
			if (l > 0x07)
				do
				{
					*((long*)p + 0) = fill;
					*((long*)p + 1) = fill;
					*((long*)p + 2) = fill;
					*((long*)p + 3) = fill;
					*((long*)p + 4) = fill;
					*((long*)p + 5) = fill;
					*((long*)p + 6) = fill;
					*((long*)p + 7) = fill;
					p += 8;
				}
				while ((l -= 8) > 7);

			switch (l)
			{
				case 0: return;
				case 1: *p = fill; return;
				case 2:
					*p = fill;
					*(p + 1) = fill;
					return;
				case 3:
					*p = fill;
					*(p + 1) = fill;
					*(p + 2) = fill;
					return;
				case 4:
					*p = fill;
					*(p + 1) = fill;
					*(p + 2) = fill;
					*(p + 3) = fill;
					return;
				case 5:
					*p = fill;
					*(p + 1) = fill;
					*(p + 2) = fill;
					*(p + 3) = fill;
					*(p + 4) = fill;
					return;
				case 6:
					*p = fill;
					*(p + 1) = fill;
					*(p + 2) = fill;
					*(p + 3) = fill;
					*(p + 4) = fill;
					*(p + 5) = fill;
					return;
				case 7:
					*p = fill;
					*(p + 1) = fill;
					*(p + 2) = fill;
					*(p + 3) = fill;
					*(p + 4) = fill;
					*(p + 5) = fill;
					*(p + 6) = fill;
					return;
				default: return;
			}
		}

		/// <summary>
		/// Same scheme as the long Fill, assigning whole PByte values, so element size does not
		/// matter.
		/// </summary>
		public unsafe static void Fill(PByte* p, int l, PByte fill)
		{
			if (l > 0x07)
				do
				{
					*p = fill;
					*(p + 1) = fill;
					*(p + 2) = fill;
					*(p + 3) = fill;
					*(p + 4) = fill;
					*(p + 5) = fill;
					*(p + 6) = fill;
					*(p + 7) = fill;
					p += 8;
				}
				while ((l -= 8) > 7);

			switch (l)
			{
				case 0: return;
				case 1: *p = fill; return;
				case 2:
					*p = fill;
					*(p + 1) = fill;
					return;
				case 3:
					*p = fill;
					*(p + 1) = fill;
					*(p + 2) = fill;
					return;
				case 4:
					*p = fill;
					*(p + 1) = fill;
					*(p + 2) = fill;
					*(p + 3) = fill;
					return;
				case 5:
					*p = fill;
					*(p + 1) = fill;
					*(p + 2) = fill;
					*(p + 3) = fill;
					*(p + 4) = fill;
					return;
				case 6:
					*p = fill;
					*(p + 1) = fill;
					*(p + 2) = fill;
					*(p + 3) = fill;
					*(p + 4) = fill;
					*(p + 5) = fill;
					return;
				case 7:
					*p = fill;
					*(p + 1) = fill;
					*(p + 2) = fill;
					*(p + 3) = fill;
					*(p + 4) = fill;
					*(p + 5) = fill;
					*(p + 6) = fill;
					return;
				default: return;
			}
		}

		/// <summary>
		/// Fill a Specified Amount of Chars with a Value. Four copies of fill are packed into a long
		/// and stored through the long overload; the last 0 to 3 chars are written one by one.
		/// A negative or zero l writes nothing.
		/// </summary>
		/// <param name="p">Pointer to Chars</param>
		/// <param name="l">Number of Chars</param>
		/// <param name="fill">Value to Fill</param>
		public unsafe static void Fill(char* p, int l, char fill)
		{
			if (l < 1) return;
			if (l > 3)
			{
				long bf;
				char* pb = (char*)&bf;
				*pb = fill;
				*(pb + 1) = fill;
				*(int*)(pb + 2) = *(int*)pb;
				int longs = l >> 2;
				Fill((long*)p, longs, bf);
				p += longs << 2;
				l &= 3;
			}
			switch (l)
			{
				case 1: *p = fill; return;
				case 2:
					*p = fill;
					*(p + 1) = fill;
					return;
				case 3:
					*p = fill;
					*(p + 1) = fill;
					*(p + 2) = fill;
					return;
				default: return;
			}
		}

		/// <summary>
		/// Fill a Specified Amount of Ints with a Value. Pairs are stored as one long through the
		/// long overload and an odd last int is written alone. A negative or zero l writes nothing.
		/// </summary>
		/// <param name="p">Pointer to Ints</param>
		/// <param name="l">Number of Ints</param>
		/// <param name="fill">Value to Fill</param>
		public unsafe static void Fill(int* p, int l, int fill)
		{
			if (l < 1) return;
			if (l > 1)
			{
				long bf;
				*(int*)&bf = fill;
				*((int*)&bf + 1) = fill;
				Fill((long*)p, l >> 1, bf);
			}
			if ((l & 1) != 0)
				*(p + l - 1) = fill;
		}

		public unsafe static void Fill (sbyte* p, int l, sbyte fill)
		{ Fill ((byte*)p, l, (byte)fill); }

		/// <summary>
		/// Reinterprets the values as char and forwards to the char overload; the bits of fill are
		/// passed on unchanged.
		/// </summary>
		public unsafe static void Fill(ushort* p, int l, ushort fill)
		{ Fill((char*)p, l, (char)fill); }

		public unsafe static void Fill(short* p, int l, short fill)
		{ Fill((char*)p, l, (char)fill); }

		/// <summary>
		/// The same reinterpretation for uint, through the int overload.
		/// </summary>
		public unsafe static void Fill (uint* p, int l, uint fill)
		{ Fill ((int*)p, l, (int)fill); }

		public unsafe static void Fill(ulong* p, int l, ulong fill)
		{ Fill((long*)p, l, (long)fill); }
		
		/// <summary>
		/// Reads the bits of fill as a PByte through its address; like the Copy overloads, this
		/// treats PChar and PByte as the same size.
		/// </summary>
		public unsafe static void Fill (PChar* p, int l, PChar fill)
		{ Fill ((PByte*)p, l, *(PByte*)&fill); }

		/// <summary>
		/// lr is the pattern length in bytes, and tot is how many times the pattern is written back
		/// to back at p, so lr * tot bytes are filled. For example, lr = 12 and tot = 3 write 36
		/// bytes, each pass as one long and one int. Setting noCopStack to true skips the stack
		/// copy of the pattern.
		/// </summary>
		public unsafe static void Fill(byte* p, byte* pr, int lr, int tot, bool noCopStack)
		{
			// i counts the repetitions written and is used by both switches; its address also
			// serves as the current stack position in the check below.
			int i = 0;
			if (lr < 9)
			{
				// Lengths 1, 2, 4 and 8 become single-value fills of tot elements. Lengths 3, 5, 6
				// and 7 are written once per repetition with the fewest wide moves that fit, e.g.
				// lr 7 as an int, a short and a byte. An lr of zero or less writes nothing.
				switch (lr)
				{
					case 0: default: return;
					case  1: Fill (p, tot, *pr); return;
					case  2: Fill ((char*)p, tot, (char)*(ushort*)pr); return;
					case  4: Fill ((int*)p, tot, *(int*)pr); return;
					case  8: Fill ((long*)p, tot, *(long*)pr); return;
					case  3: do { *(short*)p = *(short*)pr; *(p + 2) = *(pr + 2); p += 3; } while (++i < tot); return;
					case  5: do { *(int*)p = *(int*)pr; *(p + 4) = *(pr + 4); p += 5; } while (++i < tot); return;
					case  6: do { *(int*)p = *(int*)pr; *(short*)(p + 4) = *(short*)(pr + 4); p += 6; } while (++i < tot); return;
					case  7: do { *(int*)p = *(int*)pr; *(short*)(p + 4) = *(short*)(pr + 4); *(p + 6) = *(pr + 6); p += 7; } while (++i < tot); return;
				};
			}
			if (tot <= 0) return;
			// With more than 15 repetitions, a pattern shorter than 2048 bytes and a pattern
			// address above MaximumStack, the pattern is first copied into a stack buffer and read
			// from there. This happens only while the current frame is still above MinimumStack.
			if (!noCopStack && tot > 0x0F && (void*)pr > MaximumStack && lr < MaxStackBytes && (void*)&i > MinimumStack)
			{
				byte* p2 = stackalloc byte[lr];
				Copy(pr, p2, lr);
				pr = p2;
			}
			// Lengths 9 to 16 are written per repetition as one long plus the smaller moves that
			// cover the rest; e.g. lr 13 is a long, an int and a byte.
			switch (lr)
			{
				case  9: do { *(long*)p = *(long*)pr; *(p + 8) = *(pr + 8); p += 9; } while (++i != tot); return;
				case 10: do { *(long*)p = *(long*)pr; *(short*)(p + 8) = *(short*)(pr + 8); p += 10; } while (++i != tot); return;
				case 11: do { *(long*)p = *(long*)pr; *(short*)(p + 8) = *(short*)(pr + 8); *(p + 10) = *(pr + 10); p += 11; } while (++i != tot); return;
				case 12: do { *(long*)p = *(long*)pr; *(int*)(p + 8) = *(int*)(pr + 8); p += 12; } while (++i != tot); return;
				case 13: do { *(long*)p = *(long*)pr; *(int*)(p + 8) = *(int*)(pr + 8); *(p + 12) = *(pr + 12); p += 13; } while (++i != tot); return;
				case 14: do { *(long*)p = *(long*)pr; *(int*)(p + 8) = *(int*)(pr + 8); *(short*)(p + 12) = *(short*)(pr + 12); p += 14; } while (++i != tot); return;
				case 15: do { *(long*)p = *(long*)pr; *(int*)(p + 8) = *(int*)(pr + 8); *(short*)(p + 12) = *(short*)(pr + 12); *(p + 14) = *(pr + 14); p += 15; } while (++i != tot); return;
				case 16: do { *(long*)p = *(long*)pr; *(long*)(p + 8) = *(long*)(pr + 8); p += 16; } while (++i != tot); return;
			};
			// Longer patterns go through Copy once per repetition, with p advancing by lr each
			// time.
			do { Copy (pr, p, lr); p += lr; } while (++i != tot);
		}

		/// <summary>
		/// These overloads scale lr from elements to bytes but pass tot unchanged, because tot
		/// counts repetitions of the whole pattern.
		/// </summary>
		public unsafe static void Fill(sbyte* p, sbyte* pr, int lr, int tot, bool noCopStack)
		{ Fill((byte*)p, (byte*)pr, lr, tot, noCopStack); }

		public unsafe static void Fill(ushort* p, ushort* pr, int lr, int tot, bool noCopStack)
		{ Fill((byte*)p, (byte*)pr, lr << 1, tot, noCopStack); }

		public unsafe static void Fill(short* p, short* pr, int lr, int tot, bool noCopStack)
		{ Fill((byte*)p, (byte*)pr, lr << 1, tot, noCopStack); }

		public unsafe static void Fill(char* p, char* pr, int lr, int tot, bool noCopStack)
		{ Fill((byte*)p, (byte*)pr, lr << 1, tot, noCopStack); }

		public unsafe static void Fill(uint* p, uint* pr, int lr, int tot, bool noCopStack)
		{ Fill((byte*)p, (byte*)pr, lr << 2, tot, noCopStack); }

		public unsafe static void Fill(int* p, int* pr, int lr, int tot, bool noCopStack)
		{ Fill((byte*)p, (byte*)pr, lr << 2, tot, noCopStack); }

		public unsafe static void Fill(ulong* p, ulong* pr, int lr, int tot, bool noCopStack)
		{ Fill((byte*)p, (byte*)pr, lr << 3, tot, noCopStack); }

		public unsafe static void Fill(PByte* p, PByte* pr, int lr, int tot, bool noCopStack)
		{ Fill((byte*)p, (byte*)pr, lr * MultPByte, tot, noCopStack); }

		public unsafe static void Fill(PChar* p, PChar* pr, int lr, int tot, bool noCopStack)
		{ Fill((byte*)p, (byte*)pr, lr * MultPByte, tot, noCopStack); }

		public unsafe static void Fill(long* p, long* pr, int lr, int tot, bool noCopStack)
		{ Fill((byte*)p, (byte*)pr, lr << 3, tot, noCopStack); }

		/// <summary>
		/// Cut a specified number of bytes from a Pointer 
		/// </summary>
		/// <param name="p">Pointer to Bytes</param>
		/// <param name="l">Size</param>
		/// <param name="iCut">Start Index to Cut</param>
		/// <param name="lCut">Length to Cut</param>
		/// <param name="clean">Indicate if cleans the ending part of Pointer</param>
		public unsafe static void Cut (byte* p, int l, int iCut, int lCut, bool clean)
		{
			// After this, p points at the first removed byte, and l becomes the number of bytes
			// that follow the removed range.
			p += iCut;
			// Slides those bytes down by lCut with a forward Copy, whose destination is below its
			// source; e.g. l = 10, iCut = 2, lCut = 3 moves bytes 5..9 to 2..6 and leaves l = 5.
			Copy (p + lCut, p, l -= (iCut + lCut));
			// With clean set, the last lCut bytes, now stale duplicates, are zeroed; in the
			// example these are bytes 7..9.
			if (clean)
				Clean (p + l, lCut);
		}

		public unsafe static void Cut(sbyte* p, int l, int iCut, int lCut, bool clean)
		{ Cut((byte*)p, l, iCut, lCut, clean); }

		/// <summary>
		/// All three values are scaled to bytes alike, so iCut and lCut are an element index and an
		/// element count.
		/// </summary>
		public unsafe static void Cut(ushort* p, int l, int iCut, int lCut, bool clean)
		{ Cut((byte*)p, l << 1, iCut << 1, lCut << 1, clean); }

		public unsafe static void Cut(short* p, int l, int iCut, int lCut, bool clean)
		{ Cut((byte*)p, l << 1, iCut << 1, lCut << 1, clean); }

		public unsafe static void Cut(char* p, int l, int iCut, int lCut, bool clean)
		{ Cut((byte*)p, l << 1, iCut << 1, lCut << 1, clean); }

		public unsafe static void Cut(uint* p, int l, int iCut, int lCut, bool clean)
		{ Cut((byte*)p, l << 2, iCut << 2, lCut << 2, clean); }

		public unsafe static void Cut(int* p, int l, int iCut, int lCut, bool clean)
		{ Cut((byte*)p, l << 2, iCut << 2, lCut << 2, clean); }

		public unsafe static void Cut(ulong* p, int l, int iCut, int lCut, bool clean)
		{ Cut((byte*)p, l << 3, iCut << 3, lCut << 3, clean); }

		public unsafe static void Cut(PByte* p, int l, int iCut, int lCut, bool clean)
		{ Cut((byte*)p, l * MultPByte, iCut * MultPByte, lCut * MultPByte, clean); }

		public unsafe static void Cut(PChar* p, int l, int iCut, int lCut, bool clean)
		{ Cut((byte*)p, l * MultPByte, iCut * MultPByte, lCut * MultPByte, clean); }

		public unsafe static void Cut(long* p, int l, int iCut, int lCut, bool clean)
		{ Cut((byte*)p, l << 3, iCut << 3, lCut << 3, clean); }

		public unsafe static void Cut(void** p, int l, int iCut, int lCut, bool clean)
		{ Cut((byte*)p, l << DespVoid, iCut << DespVoid, lCut << DespVoid, clean); }

		/// <summary>
		/// Insert a specified number of bytes into a Pointer 
		/// </summary>
		/// <param name="p">Pointer to Bytes</param>
		/// <param name="l">Size</param>
		/// <param name="iInsert">Start Index to Insert</param>
		/// <param name="lInsert">Length to Insert</param>
		/// <param name="clean">Indicate if cleans the part inserted</param>
		public unsafe static void Paste (byte* p, int l, int iInsert, int lInsert, bool clean)
		{
			// Shifts the l - iInsert bytes from iInsert upward by lInsert with a backward Move, so
			// the buffer must hold l + lInsert bytes; e.g. l = 10, iInsert = 4, lInsert = 2 moves
			// bytes 4..9 to 6..11.
			Move (p + iInsert, p + iInsert + lInsert, l - iInsert);
			// With clean set, the opened gap (bytes 4..5 in the example) is zeroed; otherwise it
			// keeps whatever it held before the shift.
			if (clean)
				Clean(p + iInsert, lInsert);
		}

		public unsafe static void Paste(sbyte* p, int l, int iInsert, int lInsert, bool clean)
		{ Paste((byte*)p, l, iInsert, lInsert, clean); }

		/// <summary>
		/// Index, length and count are scaled to bytes the same way as in the Cut overloads.
		/// </summary>
		public unsafe static void Paste(ushort* p, int l, int iInsert, int lInsert, bool clean)
		{ Paste((byte*)p, l << 1, iInsert << 1, lInsert << 1, clean); }

		public unsafe static void Paste(short* p, int l, int iInsert, int lInsert, bool clean)
		{ Paste((byte*)p, l << 1, iInsert << 1, lInsert << 1, clean); }

		public unsafe static void Paste(char* p, int l, int iInsert, int lInsert, bool clean)
		{ Paste((byte*)p, l << 1, iInsert << 1, lInsert << 1, clean); }

		public unsafe static void Paste(uint* p, int l, int iInsert, int lInsert, bool clean)
		{ Paste((byte*)p, l << 2, iInsert << 2, lInsert << 2, clean); }

		public unsafe static void Paste(int* p, int l, int iInsert, int lInsert, bool clean)
		{ Paste((byte*)p, l << 2, iInsert << 2, lInsert << 2, clean); }

		public unsafe static void Paste(ulong* p, int l, int iInsert, int lInsert, bool clean)
		{ Paste((byte*)p, l << 3, iInsert << 3, lInsert << 3, clean); }

		public unsafe static void Paste(PByte* p, int l, int iInsert, int lInsert, bool clean)
		{ Paste((byte*)p, l * MultPByte, iInsert * MultPByte, lInsert * MultPByte, clean); }

		public unsafe static void Paste(PChar* p, int l, int iInsert, int lInsert, bool clean)
		{ Paste((byte*)p, l * MultPByte, iInsert * MultPByte, lInsert * MultPByte, clean); }

		public unsafe static void Paste(long* p, int l, int iInsert, int lInsert, bool clean)
		{ Paste((byte*)p, l << 3, iInsert << 3, lInsert << 3, clean); }

		public unsafe static void Paste(void** p, int l, int iInsert, int lInsert, bool clean)
		{ Paste((byte*)p, l << DespVoid, iInsert << DespVoid, lInsert << DespVoid, clean); }
	}
}
