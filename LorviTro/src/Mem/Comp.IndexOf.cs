/*
 * Searches raw memory for one element, a contiguous sequence, or any element of a set, and returns
 * a zero-based index counted in elements of the pointer type, or -1 when nothing matches. The
 * sbyte, short, ushort, int and long overloads reinterpret their pointers and forward to the byte,
 * char, ushort, uint or ulong versions, so equality is always by bit pattern. Sequence searches
 * first settle the lengths a switch cannot handle, may copy the pattern into a stack buffer, then
 * pick a case by pattern length whose loop tests each start position with a few wide reads. The
 * methods read l elements from p and lf from pf with no bounds checks, so callers must supply
 * buffers at least that long.
 */
using System;
namespace LorviTro.Mem
{
	/// <summary>Provides methods for comparation.</summary>
	public static partial class Comp
	{
		#region byte
		/// <summary>Find a value like an int.</summary>
		public unsafe static int IndexOf(byte* p, int l, byte f)
		{
			// Scans forward from index 0, so the first match wins and a repeated value reports its
			// lowest index; a zero or negative l skips the loop and yields -1.
			for(int i = 0; i < l; i++)
			{
				if(p[i] == f)
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Returns the start of the first place where the lf bytes at pf occur within the l bytes
		/// at p, or -1.
		/// </summary>
		public unsafe static int IndexOf(byte* p, int l, byte* pf, int lf, bool noCopStack)
		{
			// Settles an empty or negative pattern, a one-byte pattern, and a pattern as long as
			// or longer than the buffer. Past this guard 2 <= lf < l holds, so there are at least
			// two start positions, which the do-while loops below depend on.
			if(lf < 2 || lf >= l)
			{
				// A one-byte pattern is the same as a single-value search.
				if(lf == 1)
				{
					return IndexOf(p, l, *pf);
				}
				// A pattern exactly as long as the buffer can only match at 0. The lf > 0 test
				// makes an empty buffer with an empty pattern return -1.
				if(lf == l && lf > 0 && Equal(p, pf, l))
				{
					return 0;
				}
				return -1;
			}
			// Copies the pattern to the stack only when noCopStack is false and all of these hold:
			// pf's address is above General.MaximumStack, the buffer has more than 127 positions
			// beyond the pattern length, the pattern is under 2048 bytes, and the address of the
			// local lf is above General.MinimumStack. For example, l = 1000 and lf = 20 give l -
			// lf = 980, which passes the length test, while l = 140 and lf = 20 give 120, which
			// fails it.
			if(!noCopStack && (((ulong)pf) > (ulong)General.MaximumStack && l-lf > 127 && lf < 2048 && ((ulong)(&lf)) > (ulong)General.MinimumStack))
			{
				// stackalloc memory lives until the method returns, so the reassigned pf stays
				// valid for the whole search.
				byte* mem = stackalloc byte[lf];
				General.Copy(pf, mem, lf);
				pf = mem;
			}
			// The for only introduces i, because every switch branch ends at the return -1 below,
			// so the body runs once.
			for(int i = 0; ; ++i)
			{
				// Each case tests a candidate with the widest reads that fit the pattern: a long
				// covers 8 bytes, an int 4, a short 2 and a byte 1. The reads are joined with &&,
				// so the later reads are skipped once one of them differs.
				switch(lf)
				{
					case 2:
						// Reducing l by lf - 1 turns it into the count of start positions, so the
						// last read ends at the buffer's final byte. With l = 5, l becomes 4, i
						// runs 0..3, and the last read covers bytes 3 and 4.
						l -= 1;
						// The do-while is sound because the guard above leaves l at least 2 here,
						// so ++i reaches l and the loop stops.
						do {
						#pragma warning disable RECS0165
						if(*(short*)(p+i) == *(short*)pf)
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						// Leaving a case loop means no start matched; break leads to the return -1
						// below.
						break;
					case 3:
						l -= 2;
						do {
						#pragma warning disable RECS0165
						// Bytes 0-1 are read as one short and byte 2 on its own, so no read runs
						// past the pattern's third byte.
						if(*(short*)(p+i) == *(short*)pf && *(byte*)(p+(i+2)) == *(byte*)((Byte*)pf+2))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 4:
						l -= 3;
						do {
						#pragma warning disable RECS0165
						if(*(int*)(p+i) == *(int*)pf)
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 5:
						l -= 4;
						do {
						#pragma warning disable RECS0165
						if(*(int*)(p+i) == *(int*)pf && *(byte*)(p+(i+4)) == *(byte*)((Byte*)pf+4))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 6:
						l -= 5;
						do {
						#pragma warning disable RECS0165
						// 6 bytes = 4 + 2: an int for bytes 0-3 and a short for bytes 4-5.
						if(*(int*)(p+i) == *(int*)pf && *(short*)(p+(i+4)) == *(short*)((Byte*)pf+4))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 7:
						l -= 6;
						do {
						#pragma warning disable RECS0165
						// 7 bytes = 4 + 2 + 1, read at offsets 0, 4 and 6.
						if(*(int*)(p+i) == *(int*)pf && *(short*)(p+(i+4)) == *(short*)((Byte*)pf+4) && *(byte*)(p+(i+6)) == *(byte*)((Byte*)pf+6))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 8:
						l -= 7;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf)
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 9:
						l -= 8;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(byte*)(p+(i+8)) == *(byte*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 10:
						l -= 9;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(short*)(p+(i+8)) == *(short*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 11:
						l -= 10;
						do {
						#pragma warning disable RECS0165
						// 11 bytes = 8 + 2 + 1, read at offsets 0, 8 and 10.
						if(*(long*)(p+i) == *(long*)pf && *(short*)(p+(i+8)) == *(short*)((Byte*)pf+8) && *(byte*)(p+(i+10)) == *(byte*)((Byte*)pf+10))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 12:
						l -= 11;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(int*)(p+(i+8)) == *(int*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 13:
						l -= 12;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(int*)(p+(i+8)) == *(int*)((Byte*)pf+8) && *(byte*)(p+(i+12)) == *(byte*)((Byte*)pf+12))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 14:
						l -= 13;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(int*)(p+(i+8)) == *(int*)((Byte*)pf+8) && *(short*)(p+(i+12)) == *(short*)((Byte*)pf+12))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 15:
						l -= 14;
						do {
						#pragma warning disable RECS0165
						// 15 bytes = 8 + 4 + 2 + 1, read at offsets 0, 8, 12 and 14.
						if(*(long*)(p+i) == *(long*)pf && *(int*)(p+(i+8)) == *(int*)((Byte*)pf+8) && *(short*)(p+(i+12)) == *(short*)((Byte*)pf+12) && *(byte*)(p+(i+14)) == *(byte*)((Byte*)pf+14))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 16:
						l -= 15;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(long*)(p+(i+8)) == *(long*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					default:
						// For patterns over 16 bytes there are l - lf + 1 starts; for example, l =
						// 100 and lf = 20 give 81 starts, 0 through 80.
						l -= (lf - 1);
						do {
						#pragma warning disable RECS0165
						// The first 16 bytes are tested as two longs, and only when both match is
						// Equal called for the remaining lf - 16 bytes from offset 16 of each
						// side.
						if(*(long*)(p+i) == *(long*)pf && *(long*)(p+(i+8)) == *(long*)((Byte*)pf+8) && Equal(p+(i+16), ((byte*)pf)+16, lf-16))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
				}
				return -1;
			}
		}
		public unsafe static int IndexOf(sbyte* p, int l, sbyte f)
		{
			// Equal sbytes have equal bit patterns, so the byte search returns the same index.
			return IndexOf((byte*)p, l, (byte)f);
		}
		public unsafe static int IndexOf(sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
		{
			return IndexOf((byte*)p, l, (byte*)pf, lf, noCopStack);
		}
		public unsafe static int LastIndexOf(byte* p, int l, byte f)
		{
			// The pre-decrement starts at index l - 1 and stops after index 0; for l <= 0 the
			// first test fails at once and -1 is returned.
			while((--l) > -1)
			{
				if(p[l] == f)
				{
					return l;
				}
			}
			return -1;
		}
		public unsafe static int LastIndexOf(sbyte* p, int l, sbyte f)
		{
			return LastIndexOf((byte*)p, l, (byte)f);
		}
		/// <summary>
		/// Returns the start of the last occurrence. The guard, the stack copy and the reads in
		/// each case mirror the forward search; only the scan runs from the highest start down to
		/// 0.
		/// </summary>
		public unsafe static int LastIndexOf(byte* p,int l,byte* pf,int lf,bool noCopStack)
		{
			if(lf < 2 || lf >= l)
			{
				if(lf == 1)
				{
					return LastIndexOf(p, l, *pf);
				}
				// With equal lengths the only possible start is 0, which is also the last one.
				if(lf == l && lf > 0 && Equal(p, pf, l))
				{
					return 0;
				}
				return -1;
			}
			if(!noCopStack && (((ulong)pf) > (ulong)General.MaximumStack && l-lf > 127 && lf < 2048 && ((ulong)(&lf)) > (ulong)General.MinimumStack))
			{
				byte* mem = stackalloc byte[lf];
				General.Copy(pf, mem, lf);
				pf = mem;
			}
			switch(lf)
			{
				case 2:
					// After l is reduced by lf - 1, the loop's pre-decrement begins at l - lf, the
					// last possible start. With l = 5 and lf = 2, l becomes 4, --l then gives 3,
					// 2, 1 and 0, and the loop exits when it would reach -1.
					l -= 1;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(short*)(p+l) == *(short*)pf)
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 3:
					l -= 2;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(short*)(p+l) == *(short*)pf && *(byte*)(p+(l+2)) == *(byte*)((Byte*)pf+2))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 4:
					l -= 3;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(int*)(p+l) == *(int*)pf)
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 5:
					l -= 4;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(int*)(p+l) == *(int*)pf && *(byte*)(p+(l+4)) == *(byte*)((Byte*)pf+4))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 6:
					l -= 5;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(int*)(p+l) == *(int*)pf && *(short*)(p+(l+4)) == *(short*)((Byte*)pf+4))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 7:
					l -= 6;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(int*)(p+l) == *(int*)pf && *(short*)(p+(l+4)) == *(short*)((Byte*)pf+4) && *(byte*)(p+(l+6)) == *(byte*)((Byte*)pf+6))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 8:
					l -= 7;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf)
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 9:
					l -= 8;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(byte*)(p+(l+8)) == *(byte*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 10:
					l -= 9;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(short*)(p+(l+8)) == *(short*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 11:
					l -= 10;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(short*)(p+(l+8)) == *(short*)((Byte*)pf+8) && *(byte*)(p+(l+10)) == *(byte*)((Byte*)pf+10))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 12:
					l -= 11;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(int*)(p+(l+8)) == *(int*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 13:
					l -= 12;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(int*)(p+(l+8)) == *(int*)((Byte*)pf+8) && *(byte*)(p+(l+12)) == *(byte*)((Byte*)pf+12))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 14:
					l -= 13;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(int*)(p+(l+8)) == *(int*)((Byte*)pf+8) && *(short*)(p+(l+12)) == *(short*)((Byte*)pf+12))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 15:
					l -= 14;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(int*)(p+(l+8)) == *(int*)((Byte*)pf+8) && *(short*)(p+(l+12)) == *(short*)((Byte*)pf+12) && *(byte*)(p+(l+14)) == *(byte*)((Byte*)pf+14))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 16:
					l -= 15;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(long*)(p+(l+8)) == *(long*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				default:
					// Long patterns begin at l - lf; for example, l = 100 and lf = 20 start at 80.
					l -= (lf - 1);
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						// This uses the same two-long prefix and then Equal as the forward search,
						// but because the scan runs backward the first hit is the highest matching
						// start.
						if(*(long*)(p+l) == *(long*)pf && *(long*)(p+(l+8)) == *(long*)((Byte*)pf+8) && Equal(p+(l+16), ((byte*)pf)+16, lf-16))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
			}
			// Reached when no case loop found a match.
			return -1;
		}
		public unsafe static int LastIndexOf(sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
		{
			return LastIndexOf((byte*)p, l, (byte*)pf, lf, noCopStack);
		}
		#endregion
		#region char
		/// <summary>Find a value like an int without interpreting the encoding, surrogates are meaningless here.</summary>
		public unsafe static int IndexOf(ushort* p, int l, ushort f)
		{
			// Compares 16-bit code units as plain numbers from index 0 and returns the first hit,
			// or -1 when l <= 0 or nothing matches.
			for(int i = 0; i < l; i++)
			{
				if(p[i] == f)
				{
					return i;
				}
			}
			return -1;
		}
		public unsafe static int IndexOf(char* p, int l, char f)
		{
			// char and short are 16 bits wide like ushort, so a cast gives the same comparison.
			return IndexOf((ushort*)p, l, (ushort)f);
		}
		public unsafe static int IndexOf(short* p, int l, short f)
		{
			return IndexOf((ushort*)p, l, (ushort)f);
		}
		/// <summary>
		/// Here l and lf count chars, so p + i steps two bytes at a time. Pattern reads use byte
		/// offsets through a Byte* cast, so char k of the pattern sits at byte 2k.
		/// </summary>
		public unsafe static int IndexOf(char* p, int l, char* pf, int lf, bool noCopStack)
		{
			if(lf < 2 || lf >= l)
			{
				if(lf == 1)
				{
					return IndexOf(p, l, *pf);
				}
				if(lf == l && lf > 0 && Equal(p, pf, l))
				{
					return 0;
				}
				return -1;
			}
			// This follows the byte version's stack-copy rule, but the limit is 1024 chars, which
			// is also 2048 bytes.
			if(!noCopStack && (((ulong)pf) > (ulong)General.MaximumStack && l-lf > 127 && lf < 1024 && ((ulong)(&lf)) > (ulong)General.MinimumStack))
			{
				char* mem = stackalloc char[lf];
				General.Copy(pf, mem, lf);
				pf = mem;
			}
			for(int i = 0; ; ++i)
			{
				switch(lf)
				{
					case 2:
						l--;
						do {
						#pragma warning disable RECS0165
						// One int read covers two chars, so a two-char pattern needs a single
						// compare.
						if(*(int*)(p+i) == *(int*)pf)
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 3:
						l -= 2;
						do {
						#pragma warning disable RECS0165
						// Buffer char i + 2 is compared with byte offset 4 of the pattern, which
						// is its char 2.
						if(*(int*)(p+i) == *(int*)pf && *(ushort*)(p+(i+2)) == *(ushort*)((Byte*)pf+4))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 4:
						l -= 3;
						do {
						#pragma warning disable RECS0165
						// One long covers four chars.
						if(*(long*)(p+i) == *(long*)pf)
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 5:
						l -= 4;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(ushort*)(p+(i+4)) == *(ushort*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 6:
						l -= 5;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(int*)(p+(i+4)) == *(int*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 7:
						l -= 6;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(int*)(p+(i+4)) == *(int*)((Byte*)pf+8) && *(ushort*)(p+(i+6)) == *(ushort*)((Byte*)pf+12))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 8:
						l -= 7;
						do {
						#pragma warning disable RECS0165
						// 8 chars take two longs: buffer chars 0-3 at p+i and chars 4-7 at
						// p+(i+4), against pattern bytes 0-7 and 8-15.
						if(*(long*)(p+i) == *(long*)pf && *(long*)(p+(i+4)) == *(long*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 9:
						l -= 8;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(long*)(p+(i+4)) == *(long*)((Byte*)pf+8) && *(ushort*)(p+(i+8)) == *(ushort*)((Byte*)pf+16))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 10:
						l -= 9;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(long*)(p+(i+4)) == *(long*)((Byte*)pf+8) && *(int*)(p+(i+8)) == *(int*)((Byte*)pf+16))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 11:
						l -= 10;
						do {
						#pragma warning disable RECS0165
						// 11 chars = 4 + 4 + 2 + 1, read at byte offsets 0, 8, 16 and 20 of the
						// pattern.
						if(*(long*)(p+i) == *(long*)pf && *(long*)(p+(i+4)) == *(long*)((Byte*)pf+8) && *(int*)(p+(i+8)) == *(int*)((Byte*)pf+16) && *(ushort*)(p+(i+10)) == *(ushort*)((Byte*)pf+20))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 12:
						l -= 11;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(long*)(p+(i+4)) == *(long*)((Byte*)pf+8) && *(long*)(p+(i+8)) == *(long*)((Byte*)pf+16))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 13:
						l -= 12;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(long*)(p+(i+4)) == *(long*)((Byte*)pf+8) && *(long*)(p+(i+8)) == *(long*)((Byte*)pf+16) && *(ushort*)(p+(i+12)) == *(ushort*)((Byte*)pf+24))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 14:
						l -= 13;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(long*)(p+(i+4)) == *(long*)((Byte*)pf+8) && *(long*)(p+(i+8)) == *(long*)((Byte*)pf+16) && *(int*)(p+(i+12)) == *(int*)((Byte*)pf+24))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 15:
						l -= 14;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(long*)(p+(i+4)) == *(long*)((Byte*)pf+8) && *(long*)(p+(i+8)) == *(long*)((Byte*)pf+16) && *(int*)(p+(i+12)) == *(int*)((Byte*)pf+24) && *(ushort*)(p+(i+14)) == *(ushort*)((Byte*)pf+28))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					case 16:
						l -= 15;
						do {
						#pragma warning disable RECS0165
						if(*(long*)(p+i) == *(long*)pf && *(long*)(p+(i+4)) == *(long*)((Byte*)pf+8) && *(long*)(p+(i+8)) == *(long*)((Byte*)pf+16) && *(long*)(p+(i+12)) == *(long*)((Byte*)pf+24))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
					default:
						// Above 16 chars there are l - lf + 1 starts, as in the byte version.
						l -= (lf - 1);
						do {
						#pragma warning disable RECS0165
						// Four longs test the first 16 chars (32 bytes). Only when all four match
						// is Equal called for the rest, from char 16 of the buffer candidate and
						// byte 32 of the pattern.
						if(*(long*)(p+i) == *(long*)pf && *(long*)(p+(i+4)) == *(long*)((Byte*)pf+8) && *(long*)(p+(i+8)) == *(long*)((Byte*)pf+16) && *(long*)(p+(i+12)) == *(long*)((Byte*)pf+24) && Equal(p+(i+16), (char*)((Byte*)pf+32), lf-16))
						#pragma warning restore RECS0165
						{
							return i;
						}
						}
						while(++i != l);
						break;
				}
				return -1;
			}
		}
		public unsafe static int IndexOf(ushort* p, int l, ushort* pf, int lf, bool noCopStack)
		{
			// ushort and short sequences forward to the char search, so matching is by 16-bit
			// value.
			return IndexOf((char*)p, l, (char*)pf, lf, noCopStack);
		}
		public unsafe static int IndexOf(short* p, int l, short* pf, int lf, bool noCopStack)
		{
			return IndexOf((char*)p, l, (char*)pf, lf, noCopStack);
		}
		/// <summary>Find a value like an int without interpreting the encoding, surrogates are meaningless here.</summary>
		public unsafe static int LastIndexOf(ushort* p, int l, ushort f)
		{
			// Scans from index l - 1 down to 0, so the last occurrence wins; for l <= 0 it returns
			// -1.
			while((--l) > -1)
			{
				if(p[l] == f)
				{
					return l;
				}
			}
			return -1;
		}
		public unsafe static int LastIndexOf(char* p, int l, char f)
		{
			return LastIndexOf((ushort*)p, l, (ushort)f);
		}
		public unsafe static int LastIndexOf(short* p, int l, short f)
		{
			return LastIndexOf((ushort*)p, l, (ushort)f);
		}
		/// <summary>
		/// Mirrors the forward char search but tries starts from l - lf down to 0, so it returns
		/// the highest match.
		/// </summary>
		public unsafe static int LastIndexOf(char* p, int l, char* pf, int lf, bool noCopStack)
		{
			if(lf < 2 || lf >= l)
			{
				if(lf == 1)
				{
					return LastIndexOf(p, l, *pf);
				}
				if(lf == l && lf > 0 && Equal(p, pf, l))
				{
					return 0;
				}
				return -1;
			}
			if(!noCopStack && (((ulong)pf) > (ulong)General.MaximumStack && l-lf > 127 && lf < 1024 && ((ulong)(&lf)) > (ulong)General.MinimumStack))
			{
				char* mem = stackalloc char[lf];
				General.Copy(pf, mem, lf);
				pf = mem;
			}
			switch(lf)
			{
				case 2:
					// With l = 6 and lf = 2, l becomes 5, and the loop tries starts 4, 3, 2, 1 and
					// 0.
					l--;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(int*)(p+l) == *(int*)pf)
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 3:
					l -= 2;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(int*)(p+l) == *(int*)pf && *(ushort*)(p+(l+2)) == *(ushort*)((Byte*)pf+4))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 4:
					l -= 3;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf)
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 5:
					l -= 4;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(ushort*)(p+(l+4)) == *(ushort*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 6:
					l -= 5;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(int*)(p+(l+4)) == *(int*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 7:
					l -= 6;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(int*)(p+(l+4)) == *(int*)((Byte*)pf+8) && *(ushort*)(p+(l+6)) == *(ushort*)((Byte*)pf+12))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 8:
					l -= 7;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(long*)(p+(l+4)) == *(long*)((Byte*)pf+8))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 9:
					l -= 8;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(long*)(p+(l+4)) == *(long*)((Byte*)pf+8) && *(ushort*)(p+(l+8)) == *(ushort*)((Byte*)pf+16))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 10:
					l -= 9;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(long*)(p+(l+4)) == *(long*)((Byte*)pf+8) && *(int*)(p+(l+8)) == *(int*)((Byte*)pf+16))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 11:
					l -= 10;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(long*)(p+(l+4)) == *(long*)((Byte*)pf+8) && *(int*)(p+(l+8)) == *(int*)((Byte*)pf+16) && *(ushort*)(p+(l+10)) == *(ushort*)((Byte*)pf+20))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 12:
					l -= 11;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(long*)(p+(l+4)) == *(long*)((Byte*)pf+8) && *(long*)(p+(l+8)) == *(long*)((Byte*)pf+16))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 13:
					l -= 12;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(long*)(p+(l+4)) == *(long*)((Byte*)pf+8) && *(long*)(p+(l+8)) == *(long*)((Byte*)pf+16) && *(ushort*)(p+(l+12)) == *(ushort*)((Byte*)pf+24))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 14:
					l -= 13;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(long*)(p+(l+4)) == *(long*)((Byte*)pf+8) && *(long*)(p+(l+8)) == *(long*)((Byte*)pf+16) && *(int*)(p+(l+12)) == *(int*)((Byte*)pf+24))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 15:
					l -= 14;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(long*)(p+(l+4)) == *(long*)((Byte*)pf+8) && *(long*)(p+(l+8)) == *(long*)((Byte*)pf+16) && *(int*)(p+(l+12)) == *(int*)((Byte*)pf+24) && *(ushort*)(p+(l+14)) == *(ushort*)((Byte*)pf+28))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				case 16:
					l -= 15;
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						if(*(long*)(p+l) == *(long*)pf && *(long*)(p+(l+4)) == *(long*)((Byte*)pf+8) && *(long*)(p+(l+8)) == *(long*)((Byte*)pf+16) && *(long*)(p+(l+12)) == *(long*)((Byte*)pf+24))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
				default:
					l -= (lf - 1);
					while((--l) != -1)
					{
						#pragma warning disable RECS0165
						// Four longs cover chars 0-15 before Equal checks the remainder; the
						// backward scan makes the first hit the last occurrence.
						if(*(long*)(p+l) == *(long*)pf && *(long*)(p+(l+4)) == *(long*)((Byte*)pf+8) && *(long*)(p+(l+8)) == *(long*)((Byte*)pf+16) && *(long*)(p+(l+12)) == *(long*)((Byte*)pf+24) && Equal(p+(l+16), (char*)((Byte*)pf+32), lf-16))
						#pragma warning restore RECS0165
						{
							return l;
						}
					}
					break;
			}
			return -1;
		}
		public unsafe static int LastIndexOf(ushort* p, int l, ushort* pf, int lf, bool noCopStack)
		{
			return LastIndexOf((char*)p, l, (char*)pf, lf, noCopStack);
		}
		public unsafe static int LastIndexOf(short* p, int l, short* pf, int lf, bool noCopStack)
		{
			return LastIndexOf((char*)p, l, (char*)pf, lf, noCopStack);
		}
		#endregion
		#region int and long
		/// <summary>Find a value like an int.</summary>
		public unsafe static int IndexOf(uint* p, int l, uint f)
		{
			// Compares 32-bit values from index 0 and returns the first hit or -1; the int
			// overload reaches this through a cast.
			for(int i = 0; i < l; i++)
			{
				if(p[i] == f)
				{
					return i;
				}
			}
			return -1;
		}
		public unsafe static int IndexOf(int* p, int l, int f)
		{
			return IndexOf((uint*)p, l, (uint)f);
		}
		public unsafe static int IndexOf(ulong* p, int l, ulong f)
		{
			// This is the same forward scan for 64-bit values.
			for(int i = 0; i < l; i++)
			{
				if(p[i] == f)
				{
					return i;
				}
			}
			return -1;
		}
		public unsafe static int IndexOf(long* p, int l, long f)
		{
			return IndexOf((ulong*)p, l, (ulong)f);
		}
		public unsafe static int LastIndexOf(uint* p, int l, uint f)
		{
			// Scans from l - 1 down to 0, so the highest matching index is returned.
			while((--l) > -1)
			{
				if(p[l] == f)
				{
					return l;
				}
			}
			return -1;
		}
		public unsafe static int LastIndexOf(int* p, int l, int f)
		{
			return LastIndexOf((uint*)p, l, (uint)f);
		}
		public unsafe static int LastIndexOf(ulong* p, int l, ulong f)
		{
			while((--l) > -1)
			{
				if(p[l] == f)
				{
					return l;
				}
			}
			return -1;
		}
		public unsafe static int LastIndexOf(long* p, int l, long f)
		{
			return LastIndexOf((ulong*)p, l, (ulong)f);
		}
		#endregion
		#region IndexOfAny
		/// <summary>Find the first position holding any of the values supplied.</summary>
		public unsafe static int IndexOfAny(byte* p, int l, byte* pf, int lf, bool noCopStack)
		{
			// An empty or negative-length buffer returns -1 before the set is examined.
			if(l < 1)
			{
				return -1;
			}
			// An empty set matches nothing, and a one-element set is a plain single-value search.
			if(lf < 2)
			{
				if(lf == 1)
				{
					return IndexOf(p, l, *pf);
				}
				return -1;
			}
			// Unlike the sequence search, the length test here looks only at l: more than 127
			// buffer bytes and a set under 2048 bytes.
			if(!noCopStack && (((ulong)pf) > (ulong)General.MaximumStack && l > 127 && lf < 2048 && ((ulong)(&lf)) > (ulong)General.MinimumStack))
			{
				byte* mem = stackalloc byte[lf];
				General.Copy(pf, mem, lf);
				pf = mem;
			}
			// e indexes the set, and the for's step resets it to 0 before each new buffer
			// position, so every position is tested against the whole set.
			int e = 0;
			for(int i = 0; i != l; ++i, e=0)
			{
				var by = *(p+i);
				// The do-while is sound since lf is at least 2 here. The work is up to l × lf
				// compares; for example, l = 4 and lf = 3 make at most 12. The lowest buffer index
				// equal to any set element is returned whatever the set's order, and duplicates in
				// the set only add compares.
				do {
				#pragma warning disable RECS0165
				if(by == pf[e])
				#pragma warning restore RECS0165
				{
					return i;
				}
				}
				while(++e != lf);
			}
			return -1;
		}
		public unsafe static int IndexOfAny(char* p, int l, char* pf, int lf, bool noCopStack)
		{
			if(l < 1)
			{
				return -1;
			}
			if(lf < 2)
			{
				if(lf == 1)
				{
					return IndexOf(p, l, *pf);
				}
				return -1;
			}
			// The limit of 1024 chars is again 2048 bytes of stack.
			if(!noCopStack && (((ulong)pf) > (ulong)General.MaximumStack && l > 127 && lf < 1024 && ((ulong)(&lf)) > (ulong)General.MinimumStack))
			{
				char* mem = stackalloc char[lf];
				General.Copy(pf, mem, lf);
				pf = mem;
			}
			int e = 0;
			for(int i = 0; i != l; ++i, e=0)
			{
				var by = *(p+i);
				do {
				#pragma warning disable RECS0165
				if(by == pf[e])
				#pragma warning restore RECS0165
				{
					return i;
				}
				}
				while(++e != lf);
			}
			return -1;
		}
		public unsafe static int IndexOfAny(int* p, int l, int* pf, int lf, bool noCopStack)
		{
			if(l < 1)
			{
				return -1;
			}
			if(lf < 2)
			{
				if(lf == 1)
				{
					// The single-int search forwards to the uint version, so matching is by bit
					// pattern.
					return IndexOf(p, l, *pf);
				}
				return -1;
			}
			// 512 ints of 4 bytes each keep the stack copy under 2048 bytes, as in the byte and
			// char versions.
			if(!noCopStack && (((ulong)pf) > (ulong)General.MaximumStack && l > 127 && lf < 512 && ((ulong)(&lf)) > (ulong)General.MinimumStack))
			{
				int* mem = stackalloc int[lf];
				General.Copy(pf, mem, lf);
				pf = mem;
			}
			int e = 0;
			for(int i = 0; i != l; ++i, e=0)
			{
				// Each buffer element is loaded once and then compared against every element of
				// the set in order.
				var by = *(p+i);
				do {
				#pragma warning disable RECS0165
				if(by == pf[e])
				#pragma warning restore RECS0165
				{
					return i;
				}
				}
				while(++e != lf);
			}
			return -1;
		}
		/// <summary>
		/// Index of the first occurrence of the lf chars at pf in the l chars at p, or -1. Same as the
		/// five-argument form with the stack copy of pf allowed.
		/// </summary>
		public unsafe static int IndexOf(char* p, int l, char* pf, int lf)
		{
			return IndexOf(p, l, pf, lf, false);
		}
		/// <summary>
		/// Index of the last occurrence of the lf chars at pf in the l chars at p, or -1. Same as the
		/// five-argument form with the stack copy of pf allowed.
		/// </summary>
		public unsafe static int LastIndexOf(char* p, int l, char* pf, int lf)
		{
			return LastIndexOf(p, l, pf, lf, false);
		}
		#endregion
	}
}
