/*
 * Pointer-level search, counting, removal, replacement, zero scanning, comparison and length
 * routines over raw buffers of 8-, 16-, 32- and 64-bit elements, each taking a start pointer and
 * an element count. Signed, unsigned and char variants mostly reinterpret their pointers as one
 * same-width type and forward to a single worker per width, because equality and non-zero tests
 * depend only on bits; the ordered binary searches keep a separate body wherever signedness
 * changes the order. Removal and replacement read a source po and write a destination pd, which
 * may be the same buffer or overlap it, and report how many elements were affected and the
 * resulting length. Routines that take a position list (pCont, tot) need those positions
 * ascending, non-overlapping and inside the buffer. The zero-scan, equality and comparison
 * routines read wide words first and narrow down to the exact element only on a hit.
 */
using System;
using LorviTro.Lit;
using LorviTro.Col;
namespace LorviTro.Mem
{
	// Todos sin copStack, cual nada quejar ...
	public static unsafe partial class Comp
	{
		////////////////////////////////////////////////////////////////////////////////
		// IndexOf

		public static int IndexOf(byte* p, int l, byte f)
		{
			// Linear scan from the front: returns the first index whose element equals f, or -1
			// when none does. A count of zero or less returns -1 at once because the loop body
			// never runs. The same loop is repeated below for every width and signedness.
			for (int i = 0; i < l; ++i) if (p[i] == f) return i; return -1;
		}
		/// <summary>
		/// Signed 8-bit copy of the same scan. Comparing as sbyte or as byte gives the same index
		/// for the same bits, so the two can be used interchangeably on one buffer.
		/// </summary>
		public static int IndexOf(sbyte* p, int l, sbyte f)
		{
			for (int i = 0; i < l; ++i) if (p[i] == f) return i; return -1;
		}
		public static int IndexOf(ushort* p, int l, ushort f)
		{
			// ushort and char are both unsigned 16-bit, so this body and the char one below find
			// the same index on the same memory.
			for (int i = 0; i < l; ++i) if (p[i] == f) return i; return -1;
		}
		public static int IndexOf(char* p, int l, char f)
		{
			for (int i = 0; i < l; ++i) if (p[i] == f) return i; return -1;
		}
		public static int IndexOf(short* p, int l, short f)
		{
			for (int i = 0; i < l; ++i) if (p[i] == f) return i; return -1;
		}
		public static int IndexOf(uint* p, int l, uint f)
		{
			// 32-bit unsigned scan; equality does not depend on sign, so results match the int
			// overload for the same bits.
			for (int i = 0; i < l; ++i) if (p[i] == f) return i; return -1;
		}
		public static int IndexOf(int* p, int l, int f)
		{
			for (int i = 0; i < l; ++i) if (p[i] == f) return i; return -1;
		}
		public static int IndexOf(ulong* p, int l, ulong f)
		{
			// 64-bit scan, still bounded by an int count l, so at most int.MaxValue elements can
			// be searched in one call.
			for (int i = 0; i < l; ++i) if (p[i] == f) return i; return -1;
		}
		public static int IndexOf(long* p, int l, long f)
		{
			for (int i = 0; i < l; ++i) if (p[i] == f) return i; return -1;
		}
		public static int IndexOf(sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
		{
			// Sequence search over sbyte data. Both the haystack p and the pattern pf are
			// reinterpreted as byte, and every argument, including lf and noCopStack, passes
			// through unchanged, so the result is the byte overload's answer for the same bits.
			return IndexOf((byte*)p, l, (byte*)pf, lf, noCopStack);
		}
		public static int IndexOf(ushort* p, int l, ushort* pf, int lf, bool noCopStack)
		{
			// ushort shares its width with char, so the search forwards to the char overload, with
			// l and lf still counted in elements rather than bytes.
			return IndexOf((char*)p, l, (char*)pf, lf, noCopStack);
		}
		public static int IndexOf(short* p, int l, short* pf, int lf, bool noCopStack)
		{
			// short also maps onto the char overload; sign plays no part once both buffers are
			// viewed as the same 16-bit type.
			return IndexOf((char*)p, l, (char*)pf, lf, noCopStack);
		}

		////////////////////////////////////////////////////////////////////////////////
		// LastIndexOf

		public static int LastIndexOf(byte* p, int l, byte f)
		{
			while (--l > -1) if (p[l] == f) return l; return -1;
		}
		/// <summary>
		/// Backward scan shared by every single-value LastIndexOf: the pre-decrement --l turns the
		/// count into the last index, so for l = 3 the indices 2, 1 and 0 are tested and the loop
		/// stops when l reaches -1. The parameter l itself is the loop variable, and a count of
		/// zero or less returns -1 without reading.
		/// </summary>
		public static int LastIndexOf(sbyte* p, int l, sbyte f)
		{
			while (--l > -1) if (p[l] == f) return l; return -1;
		}
		/// <summary>
		/// 16-bit unsigned backward scan; char and ushort give the same last index for the same
		/// memory.
		/// </summary>
		public static int LastIndexOf(ushort* p, int l, ushort f)
		{
			while (--l > -1) if (p[l] == f) return l; return -1;
		}
		public static int LastIndexOf(char* p, int l, char f)
		{
			while (--l > -1) if (p[l] == f) return l; return -1;
		}
		public static int LastIndexOf(short* p, int l, short f)
		{
			while (--l > -1) if (p[l] == f) return l; return -1;
		}
		/// <summary>
		/// 32-bit backward scan; as in every LastIndexOf here, the first match met from the end is
		/// the highest matching index.
		/// </summary>
		public static int LastIndexOf(uint* p, int l, uint f)
		{
			while (--l > -1) if (p[l] == f) return l; return -1;
		}
		public static int LastIndexOf(int* p, int l, int f)
		{
			while (--l > -1) if (p[l] == f) return l; return -1;
		}
		public static int LastIndexOf(ulong* p, int l, ulong f)
		{
			while (--l > -1) if (p[l] == f) return l; return -1;
		}
		public static int LastIndexOf(long* p, int l, long f)
		{
			while (--l > -1) if (p[l] == f) return l; return -1;
		}
		/// <summary>
		/// Backward sequence search over sbyte data, reinterpreted as byte with all lengths and the
		/// noCopStack flag passed unchanged.
		/// </summary>
		public static int LastIndexOf(sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
		{
			return LastIndexOf((byte*)p, l, (byte*)pf, lf, noCopStack);
		}
		/// <summary>
		/// ushort sequences are searched backward through the char overload, counts still in 16-bit
		/// elements.
		/// </summary>
		public static int LastIndexOf(ushort* p, int l, ushort* pf, int lf, bool noCopStack)
		{
			return LastIndexOf((char*)p, l, (char*)pf, lf, noCopStack);
		}
		/// <summary>
		/// short sequences likewise go through the char overload; only the bit patterns are
		/// compared there.
		/// </summary>
		public static int LastIndexOf(short* p, int l, short* pf, int lf, bool noCopStack)
		{
			return LastIndexOf((char*)p, l, (char*)pf, lf, noCopStack);
		}

		////////////////////////////////////////////////////////////////////////////////
		// IndexOfAny

		public static int IndexOfAny(sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
		{
			// Any-of search for sbyte: both the data and the set of candidates pf are
			// reinterpreted as byte and forwarded with lf and noCopStack.
			return IndexOfAny((byte*)p, l, (byte*)pf, lf, noCopStack);
		}
		public static int IndexOfAny(ushort* p, int l, ushort* pf, int lf, bool noCopStack)
		{
			// ushort data and candidates reuse the char any-of search.
			return IndexOfAny((char*)p, l, (char*)pf, lf, noCopStack);
		}
		public static int IndexOfAny(short* p, int l, short* pf, int lf, bool noCopStack)
		{
			return IndexOfAny((char*)p, l, (char*)pf, lf, noCopStack);
		}
		public static int IndexOfAny(uint* p, int l, uint* pf, int lf, bool noCopStack)
		{
			// uint and int share width, so the any-of search forwards with both pointers
			// reinterpreted as int; matching is unaffected by sign.
			return IndexOfAny((int*)p, l, (int*)pf, lf, noCopStack);
		}
		public static int IndexOfAny(ulong* p, int l, ulong* pf, int lf, bool noCopStack)
		{
			// ulong forwards to the long any-of search in the same way.
			return IndexOfAny((long*)p, l, (long*)pf, lf, noCopStack);
		}

		////////////////////////////////////////////////////////////////////////////////
		// LastIndexOfAny

		public static int LastIndexOfAny(sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
		{
			// Backward any-of search for sbyte, forwarded to the byte overload with every argument
			// unchanged.
			return LastIndexOfAny((byte*)p, l, (byte*)pf, lf, noCopStack);
		}
		public static int LastIndexOfAny(ushort* p, int l, ushort* pf, int lf, bool noCopStack)
		{
			// ushort backward any-of search through the char overload.
			return LastIndexOfAny((char*)p, l, (char*)pf, lf, noCopStack);
		}
		public static int LastIndexOfAny(short* p, int l, short* pf, int lf, bool noCopStack)
		{
			return LastIndexOfAny((char*)p, l, (char*)pf, lf, noCopStack);
		}
		public static int LastIndexOfAny(uint* p, int l, uint* pf, int lf, bool noCopStack)
		{
			// uint backward any-of search reinterpreted as int.
			return LastIndexOfAny((int*)p, l, (int*)pf, lf, noCopStack);
		}
		public static int LastIndexOfAny(ulong* p, int l, ulong* pf, int lf, bool noCopStack)
		{
			// ulong backward any-of search reinterpreted as long.
			return LastIndexOfAny((long*)p, l, (long*)pf, lf, noCopStack);
		}

		////////////////////////////////////////////////////////////////////////////////
		// BinarySearch

		public static int BinarySearch(byte* p, int l, byte f)
		{
			// Binary search over a buffer sorted ascending by this element type. lo and hi bound
			// the indices still possible, and the midpoint lo + ((hi - lo) >> 1) avoids the
			// overflow that (lo + hi) / 2 could hit with large counts.
			int lo = 0, hi = l - 1, i;
			// One comparison picks the branch: an element at or below f moves lo past the midpoint
			// unless it equals f. With duplicates any matching index may be returned, not
			// necessarily the first one.
			while (lo <= hi) if (p[i = lo + ((hi - lo) >> 1)] <= f)
						{
							if (p[i] == f) return i;
							lo = i + 1;
						}
						else
							hi = i - 1;
			// On a miss lo is where f would be inserted to keep the order, returned complemented
			// so it is negative. For {1, 3, 5, 7} and f = 4 the probes are index 1 (value 3, lo
			// becomes 2) and index 2 (value 5, hi becomes 1), giving ~2 = -3. An empty buffer
			// gives ~0 = -1.
			return ~lo;
		}
		public static int BinarySearch(sbyte* p, int l, sbyte f)
		{
			// Same search with signed 8-bit ordering, so -1 sorts before 0; a buffer sorted as
			// byte is not in order for this search.
			int lo = 0, hi = l - 1, i;
			while (lo <= hi) if (p[i = lo + ((hi - lo) >> 1)] <= f)
						{
							if (p[i] == f) return i;
							lo = i + 1;
						}
						else
							hi = i - 1;
			return ~lo;
		}
		public static int BinarySearch(char* p, int l, char f)
		{
			// Unsigned 16-bit ordering; the ushort overload below relies on this body.
			int lo = 0, hi = l - 1, i;
			while (lo <= hi) if (p[i = lo + ((hi - lo) >> 1)] <= f)
						{
							if (p[i] == f) return i;
							lo = i + 1;
						}
						else
							hi = i - 1;
			return ~lo;
		}
		public static int BinarySearch(ushort* p, int l, ushort f)
		{
			// ushort and char both order as unsigned 16-bit values, so the char search gives the
			// same answer; short keeps its own body because its ordering is signed.
			return BinarySearch((char*)p, l, (char)f);
		}
		public static int BinarySearch(short* p, int l, short f)
		{
			// Signed 16-bit ordering, where values with the top bit set sort below zero.
			int lo = 0, hi = l - 1, i;
			while (lo <= hi) if (p[i = lo + ((hi - lo) >> 1)] <= f)
						{
							if (p[i] == f) return i;
							lo = i + 1;
						}
						else
							hi = i - 1;
			return ~lo;
		}
		public static int BinarySearch(uint* p, int l, uint f)
		{
			// Unsigned 32-bit ordering; it is not forwarded to the int search because signed
			// comparison would place values at or above 2^31 before zero.
			int lo = 0, hi = l - 1, i;
			while (lo <= hi) if (p[i = lo + ((hi - lo) >> 1)] <= f)
						{
							if (p[i] == f) return i;
							lo = i + 1;
						}
						else
							hi = i - 1;
			return ~lo;
		}
		public static int BinarySearch(int* p, int l, int f)
		{
			int lo = 0, hi = l - 1, i;
			while (lo <= hi) if (p[i = lo + ((hi - lo) >> 1)] <= f)
						{
							if (p[i] == f) return i;
							lo = i + 1;
						}
						else
							hi = i - 1;
			return ~lo;
		}
		public static int BinarySearch(ulong* p, int l, ulong f)
		{
			// Unsigned 64-bit ordering, kept apart from the long search for the same reason as
			// uint.
			int lo = 0, hi = l - 1, i;
			while (lo <= hi) if (p[i = lo + ((hi - lo) >> 1)] <= f)
						{
							if (p[i] == f) return i;
							lo = i + 1;
						}
						else
							hi = i - 1;
			return ~lo;
		}
		public static int BinarySearch(PByte* p, int l, PByte f)
		{
			int lo = 0, hi = l - 1, i;
			// PByte elements are ordered through CompareTo: only a result of exactly -1 moves lo
			// up, 0 is a hit, and every other value moves hi down, so CompareTo has to report
			// less-than as -1.
			while (lo <= hi) switch (p[i = lo + ((hi - lo) >> 1)].CompareTo(f))
				{
					case -1: lo = i + 1; break;
					case 0: return i;
					default: hi = i - 1; break;
				}
			return ~lo;
		}
		public static int BinarySearch(PChar* p, int l, PChar f)
		{
			int lo = 0, hi = l - 1, i;
			// Same CompareTo-driven search for PChar, with the same expectation that less-than
			// comes back as -1.
			while (lo <= hi) switch (p[i = lo + ((hi - lo) >> 1)].CompareTo(f))
				{
					case -1: lo = i + 1; break;
					case 0: return i;
					default: hi = i - 1; break;
				}
			return ~lo;
		}
		public static int BinarySearch(long* p, int l, long f)
		{
			int lo = 0, hi = l - 1, i;
			// Signed 64-bit ordering; the complemented insertion point on a miss follows the same
			// rule as the byte search.
			while (lo <= hi) if (p[i = lo + ((hi - lo) >> 1)] <= f)
						{
							if (p[i] == f) return i;
							lo = i + 1;
						}
						else
							hi = i - 1;
			return ~lo;
		}

		////////////////////////////////////////////////////////////////////////////////
		// Count

		public static int Count(byte* p, int l, byte f)
		{
			// Counts every element equal to f. The l < 1 guard is needed because the do-while
			// reads before its exit test i == l; without it an empty buffer would read p[0], and a
			// negative l would never meet the exit test.
			if (l < 1) return 0; int c = 0, i = 0; do if (p[i] == f)++c; while ((++i) != l); return c;
		}
		public static int Count(char* p, int l, char f)
		{
			// 16-bit count; the short and ushort overloads below arrive here with their pointers
			// and f reinterpreted as char.
			if (l < 1) return 0; int c = 0, i = 0; do if (p[i] == f)++c; while ((++i) != l); return c;
		}
		public static int Count(int* p, int l, int f)
		{
			// 32-bit count, also serving uint.
			if (l < 1) return 0; int c = 0, i = 0; do if (p[i] == f)++c; while ((++i) != l); return c;
		}
		public static int Count(long* p, int l, long f)
		{
			// 64-bit count, also serving ulong.
			if (l < 1) return 0; int c = 0, i = 0; do if (p[i] == f)++c; while ((++i) != l); return c;
		}
		/// <summary>
		/// Narrower and unsigned types reuse the same-width worker. f is cast together with the
		/// pointer so the searched bit pattern stays identical, as in the four overloads that
		/// follow.
		/// </summary>
		public static int Count(sbyte* p, int l, sbyte f) { return Count((byte*)p, l, (byte)f); }
		public static int Count(ushort* p, int l, ushort f) { return Count((char*)p, l, (char)f); }
		public static int Count(short* p, int l, short f) { return Count((char*)p, l, (char)f); }
		public static int Count(uint* p, int l, uint f) { return Count((int*)p, l, (int)f); }
		public static int Count(ulong* p, int l, ulong f) { return Count((long*)p, l, (long)f); }

		/// <summary>
		/// Pattern-count variants forward sbyte, ushort and short buffers to the byte and char
		/// overloads, passing lf and noCopStack unchanged.
		/// </summary>
		public static int Count(sbyte* p, int l, sbyte* pf, int lf, bool noCopStack) { return Count((byte*)p, l, (byte*)pf, lf, noCopStack); }
		public static int Count(ushort* p, int l, ushort* pf, int lf, bool noCopStack) { return Count((char*)p, l, (char*)pf, lf, noCopStack); }
		public static int Count(short* p, int l, short* pf, int lf, bool noCopStack) { return Count((char*)p, l, (char*)pf, lf, noCopStack); }

		/// <summary>
		/// Any-of count variants reinterpret each buffer and candidate set as the same-width type,
		/// so sign never affects which elements match.
		/// </summary>
		public static int CountAny(sbyte* p, int l, sbyte* pf, int lf, bool noCopStack) { return CountAny((byte*)p, l, (byte*)pf, lf, noCopStack); }
		public static int CountAny(ushort* p, int l, ushort* pf, int lf, bool noCopStack) { return CountAny((char*)p, l, (char*)pf, lf, noCopStack); }
		public static int CountAny(short* p, int l, short* pf, int lf, bool noCopStack) { return CountAny((char*)p, l, (char*)pf, lf, noCopStack); }
		public static int CountAny(uint* p, int l, uint* pf, int lf, bool noCopStack) { return CountAny((int*)p, l, (int*)pf, lf, noCopStack); }
		public static int CountAny(ulong* p, int l, ulong* pf, int lf, bool noCopStack) { return CountAny((long*)p, l, (long*)pf, lf, noCopStack); }

		////////////////////////////////////////////////////////////////////////////////
		// Locations

		public static Ints Locations(Ints ret, int sum, byte* p, int l, byte f)
		{
			// Appends to ret the index of every element equal to f, offset by sum, and returns
			// ret. A null ret is replaced by a new Ints, but an empty buffer returns ret as given,
			// which may still be null.
			if (l < 1) return ret; int i = 0; if (ret == null) ret = new Ints();
			// Two loops, so that the common sum == 0 case skips the addition per match. For p =
			// {5, 2, 5}, f = 5 and sum = 10 the appended values are 10 and 12; with sum = 0 they
			// are 0 and 2.
			if (sum != 0) do if (p[i] == f)ret.Append(i + sum); while ((++i) != l);
			else do if (p[i] == f)ret.Append(i); while ((++i) != l); return ret;
		}
		public static Ints Locations(Ints ret, int sum, char* p, int l, char f)
		{
			// 16-bit locations; the short and ushort overloads land here with f cast to char.
			if (l < 1) return ret; int i = 0; if (ret == null) ret = new Ints();
			if (sum != 0) do if (p[i] == f)ret.Append(i + sum); while ((++i) != l);
			else do if (p[i] == f)ret.Append(i); while ((++i) != l); return ret;
		}
		public static Ints Locations(Ints ret, int sum, int* p, int l, int f)
		{
			// 32-bit locations, also used by uint.
			if (l < 1) return ret; int i = 0; if (ret == null) ret = new Ints();
			if (sum != 0) do if (p[i] == f)ret.Append(i + sum); while ((++i) != l);
			else do if (p[i] == f)ret.Append(i); while ((++i) != l); return ret;
		}
		public static Ints Locations(Ints ret, int sum, long* p, int l, long f)
		{
			// 64-bit locations, also used by ulong; the stored positions are still int element
			// indices.
			if (l < 1) return ret; int i = 0; if (ret == null) ret = new Ints();
			if (sum != 0) do if (p[i] == f)ret.Append(i + sum); while ((++i) != l);
			else do if (p[i] == f)ret.Append(i); while ((++i) != l); return ret;
		}
		public static Ints Locations(Ints ret, int sum, sbyte* p, int l, sbyte f)
		{
			// sbyte results come from the byte worker; only the pointer and f are reinterpreted,
			// while ret and sum pass unchanged.
			return Locations(ret, sum, (byte*)p, l, (byte)f);
		}
		public static Ints Locations(Ints ret, int sum, short* p, int l, short f)
		{
			// short buffers reuse the char locations, since equality depends only on bits.
			return Locations(ret, sum, (char*)p, l, (char)f);
		}
		public static Ints Locations(Ints ret, int sum, ushort* p, int l, ushort f)
		{
			return Locations(ret, sum, (char*)p, l, (char)f);
		}
		public static Ints Locations(Ints ret, int sum, uint* p, int l, uint f)
		{
			// uint values reuse the int locations with the same bits.
			return Locations(ret, sum, (int*)p, l, (int)f);
		}
		public static Ints Locations(Ints ret, int sum, ulong* p, int l, ulong f)
		{
			return Locations(ret, sum, (long*)p, l, (long)f);
		}

		////////////////////////////////////////////////////////////////////////////////
		// LocationsAny

		public static Ints LocationsAny(Ints ret, int sum, sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
		{
			// Any-of locations for sbyte: data and candidate set are reinterpreted as byte, and
			// ret, sum, lf and noCopStack are passed through.
			return LocationsAny(ret, sum, (byte*)p, l, (byte*)pf, lf, noCopStack);
		}
		public static Ints LocationsAny(Ints ret, int sum, short* p, int l, short* pf, int lf, bool noCopStack)
		{
			return LocationsAny(ret, sum, (char*)p, l, (char*)pf, lf, noCopStack);
		}
		public static Ints LocationsAny(Ints ret, int sum, ushort* p, int l, ushort* pf, int lf, bool noCopStack)
		{
			return LocationsAny(ret, sum, (char*)p, l, (char*)pf, lf, noCopStack);
		}
		/// <summary>
		/// uint any-of locations forward to the int overload.
		/// </summary>
		public static Ints LocationsAny(Ints ret, int sum, uint* p, int l, uint* pf, int lf, bool noCopStack)
		{
			return LocationsAny(ret, sum, (int*)p, l, (int*)pf, lf, noCopStack);
		}
		public static Ints LocationsAny(Ints ret, int sum, ulong* p, int l, ulong* pf, int lf, bool noCopStack)
		{
			return LocationsAny(ret, sum, (long*)p, l, (long*)pf, lf, noCopStack);
		}

		/// <summary>
		/// Pattern locations for sbyte are forwarded to the byte overload with the pattern length
		/// lf unchanged.
		/// </summary>
		public static Ints Locations(Ints ret, int sum, sbyte* p, int l, sbyte* pf, int lf, bool noCopStack)
		{
			return Locations(ret, sum, (byte*)p, l, (byte*)pf, lf, noCopStack);
		}
		/// <summary>
		/// short and ushort pattern locations both go to the char overload.
		/// </summary>
		public static Ints Locations(Ints ret, int sum, short* p, int l, short* pf, int lf, bool noCopStack)
		{
			return Locations(ret, sum, (char*)p, l, (char*)pf, lf, noCopStack);
		}
		public static Ints Locations(Ints ret, int sum, ushort* p, int l, ushort* pf, int lf, bool noCopStack)
		{
			return Locations(ret, sum, (char*)p, l, (char*)pf, lf, noCopStack);
		}

		////////////////////////////////////////////////////////////////////////////////
		// Remove

		public static int Remove(bool alwaysCopy, sbyte* po, sbyte* pc, sbyte* pd, int l, out int lFinal,
			sbyte* pf, int lf, bool clean, bool noCopStack)
		{
			// Pattern removal for sbyte: all three buffers po, pc and pd are reinterpreted as
			// byte, and lFinal is filled by the byte overload.
			return Remove(alwaysCopy, (byte*)po, (byte*)pc, (byte*)pd, l, out lFinal, (byte*)pf, lf, clean, noCopStack);
		}
		public static int RemoveAny(bool alwaysCopy, sbyte* po, sbyte* pc, sbyte* pd, int l, out int lFinal,
			sbyte* pf, int lf, bool clean, bool noCopStack)
		{
			// Any-of removal for sbyte forwards the same way.
			return RemoveAny(alwaysCopy, (byte*)po, (byte*)pc, (byte*)pd, l, out lFinal, (byte*)pf, lf, clean, noCopStack);
		}

		public static int RemoveLocations(int* pCont, int tot, byte* po, int l, byte* pd, int lf, bool clean)
		{
			// Removes tot runs of lf elements whose start indices pCont lists in ascending,
			// non-overlapping order, copying the gaps between runs from po into pd and returning
			// the new length. With no runs or a pattern length below one, l is returned and
			// nothing is written; a source count below one with runs to remove throws
			// ArgumentOutOfRangeException.
			if (lf < 1 || tot < 1) return l; if (l < 1) throw new ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE); int lFin = l - (tot * lf);
			// lFin is at first only the expected length after removal, used to catch runs that
			// cover the whole buffer: then pd is zeroed over all l elements when clean is set and
			// 0 is returned. It is reset to 0 before the copies rebuild it.
			if (lFin == 0) { if (clean) General.Clean(pd, l); return 0; }
			// To Down
			if (pd != po && pd > po && pd - po < l) { General.Move(po, pd, l); po = pd; } int i = 0, l1 = 0; lFin = 0; int c, d;
			// Before this, when pd starts inside the source above po, the whole source is moved to
			// pd and po redirected, so each later copy goes to an equal or lower address of one
			// buffer. Each step copies the gap from the end of the previous run l1 up to the next
			// start c, then moves l1 past the run; for l = 10, lf = 2 and pCont = {2, 6}, the gaps
			// [0,2) and [4,6) land at pd[0] and pd[2], leaving l1 = 8.
			do { c = pCont[i]; if (c != l1) { d = c - l1; General.Copy(po + l1, pd + lFin, d); lFin += d; } l1 = c + lf; }
			// The tail after the last run is copied last; in the example [8,10) lands at pd[4],
			// giving a length of 6. A start c below l1 would make the gap d negative, which is why
			// runs must not overlap.
			while ((++i) != tot); c = l - l1; if (c != 0) { General.Copy(po + l1, pd + lFin, c); lFin += c; }
			// With clean, the l - lFin elements freed at the end of pd are zeroed, four in the
			// example, so stale data past the new length is not left behind.
			if (clean) General.Clean(pd + lFin, l - lFin); return lFin;
		}
		public static int RemoveLocations(int* pCont, int tot, sbyte* po, int l, sbyte* pd, int lf, bool clean)
		{
			// sbyte positions are removed by the byte worker; pCont is shared as is because
			// positions are element indices of the same width.
			return RemoveLocations(pCont, tot, (byte*)po, l, (byte*)pd, lf, clean);
		}

		public static int Remove(bool alwaysCopy, short* po, short* pc, short* pd, int l, out int lFinal, short* pf,
			int lf, bool clean, bool noCopStack)
		{
			// short pattern removal forwards to the char overload with every argument unchanged.
			return Remove(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, out lFinal, (char*)pf, lf, clean, noCopStack);
		}
		public static int Remove(bool alwaysCopy, ushort* po, ushort* pc, ushort* pd, int l, out int lFinal, ushort* pf,
			int lf, bool clean, bool noCopStack)
		{
			return Remove(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, out lFinal, (char*)pf, lf, clean, noCopStack);
		}
		public static int RemoveAny(bool alwaysCopy, short* po, short* pc, short* pd, int l, out int lFinal,
			short* pf, int lf, bool clean, bool noCopStack)
		{
			// short any-of removal forwards to the char overload.
			return RemoveAny(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, out lFinal, (char*)pf, lf, clean, noCopStack);
		}
		public static int RemoveAny(bool alwaysCopy, ushort* po, ushort* pc, ushort* pd, int l, out int lFinal,
			ushort* pf, int lf, bool clean, bool noCopStack)
		{
			return RemoveAny(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, out lFinal, (char*)pf, lf, clean, noCopStack);
		}

		public static int RemoveLocations(int* pCont, int tot, char* po, int l, char* pd, int lf, bool clean)
		{
			// Same run removal as the byte version, with all counts, offsets and copies measured
			// in 16-bit elements.
			if (lf < 1 || tot < 1) return l; if (l < 1) throw new ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE); int lFin = l - (tot * lf);
			if (lFin == 0) { if (clean) General.Clean(pd, l); return 0; }
			// To Down
			if (pd != po && pd > po && pd - po < l) { General.Move(po, pd, l); po = pd; } int i = 0, l1 = 0; lFin = 0; int c, d;
			// Gap copy for 16-bit elements; the same ordering rule for pCont applies.
			do { c = pCont[i]; if (c != l1) { d = c - l1; General.Copy(po + l1, pd + lFin, d); lFin += d; } l1 = c + lf; }
			while ((++i) != tot); c = l - l1; if (c != 0) { General.Copy(po + l1, pd + lFin, c); lFin += c; }
			// Zeroing uses the 16-bit clear over the freed tail.
			if (clean) General.Clean(pd + lFin, l - lFin); return lFin;
		}
		public static int RemoveLocations(int* pCont, int tot, short* po, int l, short* pd, int lf, bool clean)
		{
			// short and ushort buffers reuse the char run removal.
			return RemoveLocations(pCont, tot, (char*)po, l, (char*)pd, lf, clean);
		}
		public static int RemoveLocations(int* pCont, int tot, ushort* po, int l, ushort* pd, int lf, bool clean)
		{
			return RemoveLocations(pCont, tot, (char*)po, l, (char*)pd, lf, clean);
		}

		/// <summary>
		/// Removes every element equal to f, writing the kept elements in order to pd and returning
		/// how many were removed, with lFinal set to the number kept. The one-element shortcut
		/// reports a kept element as lFinal = 1 but copies it to pd only when alwaysCopy is set; an
		/// empty buffer gives 0 and 0. When pd starts inside the source above po, the source is
		/// first moved to pd and po redirected, so compaction works within one buffer toward lower
		/// addresses.
		/// </summary>
		public static int Remove(bool alwaysCopy, byte* po, byte* pd, int l, out int lFinal, byte f, bool clean)
		{
			// Only zero or one elements. More quickly.
			if (l < 2) { if (l < 1) { lFinal = 0; return 0; } if (*po == f) { lFinal = 0; if (clean) *pd = 0; return 1; } if (alwaysCopy) *pd = *po; lFinal = 1; return 0; } int i;
			// To Down
			if (pd != po && pd > po && pd - po < l) { General.Move(po, pd, l); po = pd; }
			// origenInicial marks the start of the run not yet copied, iRes counts matches and
			// lFinal counts elements already written to pd.
			int iRes = 0, origenInicial = 0, it = 0; lFinal = 0;
			// At each match the run before it is copied if non-empty, and the next run starts just
			// after the match. For po = {7, 1, 7, 2} and f = 7 the first match copies nothing, and
			// the second copies the 1 to pd[0].
			do { if (po[it] == f) { ++iRes; i = it - origenInicial; if (i != 0) { General.Copy(po + origenInicial, pd + lFinal, i); lFinal += i; } origenInicial = it + 1; } }
			while ((++it) != l);
			// After the scan the last run is copied: the 2 lands at pd[1], giving lFinal = 2 and a
			// return of 2. With clean, the iRes slots after the kept data are zeroed unless
			// nothing was kept and alwaysCopy is off. With no match, lFinal becomes l when po and
			// pd are one buffer or when alwaysCopy copies the whole source; otherwise pd is not
			// written and lFinal stays 0.
			if (iRes != 0) { i = l - origenInicial; if (i != 0) { General.Copy(po + origenInicial, pd + lFinal, i); lFinal += i; } if (clean && (lFinal != 0 || alwaysCopy)) General.Clean(pd + lFinal, iRes); }
			else if (po == pd) lFinal = l; else if (alwaysCopy) { General.Copy(po, pd, l); lFinal = l; } return iRes;
		}
		/// <summary>
		/// sbyte removal forwards to the byte worker with f cast to byte.
		/// </summary>
		public static int Remove(bool alwaysCopy, sbyte* po, sbyte* pd, int l, out int lFinal,
			sbyte f, bool clean) { return Remove(alwaysCopy, (byte*)po, (byte*)pd, l, out lFinal, (byte)f, clean); }

		/// <summary>
		/// 16-bit version of the byte removal with the same contract; the one-element shortcut
		/// clears with the null char.
		/// </summary>
		public static int Remove(bool alwaysCopy, char* po, char* pd, int l, out int lFinal, char f, bool clean)
		{
			// Only zero or one elements. More quickly.
			if (l < 2) { if (l < 1) { lFinal = 0; return 0; } if (*po == f) { lFinal = 0; if (clean) *pd = '\0'; return 1; } if (alwaysCopy) *pd = *po; lFinal = 1; return 0; } int i;
			// To Down
			if (pd != po && pd > po && pd - po < l) { General.Move(po, pd, l); po = pd; }
			// Same bookkeeping as the byte version, in 16-bit elements.
			int iRes = 0, origenInicial = 0, it = 0; lFinal = 0;
			do { if (po[it] == f) { ++iRes; i = it - origenInicial; if (i != 0) { General.Copy(po + origenInicial, pd + lFinal, i); lFinal += i; } origenInicial = it + 1; } }
			while ((++it) != l);
			// The tail copy, the conditional clean and the no-match handling follow the byte
			// version exactly.
			if (iRes != 0) { i = l - origenInicial; if (i != 0) { General.Copy(po + origenInicial, pd + lFinal, i); lFinal += i; } if (clean && (lFinal != 0 || alwaysCopy)) General.Clean(pd + lFinal, iRes); }
			else if (po == pd) lFinal = l; else if (alwaysCopy) { General.Copy(po, pd, l); lFinal = l; } return iRes;
		}
		public static int Remove(bool alwaysCopy, short* po, short* pd, int l, out int lFinal, short f, bool clean)
		{
			// short removal reuses the char worker with f reinterpreted.
			return Remove(alwaysCopy, (char*)po, (char*)pd, l, out lFinal, (char)f, clean);
		}
		public static int Remove(bool alwaysCopy, ushort* po, ushort* pd, int l, out int lFinal, ushort f, bool clean)
		{
			return Remove(alwaysCopy, (char*)po, (char*)pd, l, out lFinal, (char)f, clean);
		}
		/// <summary>
		/// 32-bit removal, with the same shortcut for zero or one element and the same destination
		/// rules as the byte version.
		/// </summary>
		public static int Remove(bool alwaysCopy, int* po, int* pd, int l, out int lFinal, int f, bool clean)
		{
			// Only zero or one elements. More quickly.
			if (l < 2) { if (l < 1) { lFinal = 0; return 0; } if (*po == f) { lFinal = 0; if (clean) *pd = 0; return 1; } if (alwaysCopy) *pd = *po; lFinal = 1; return 0; } int i;
			// To Down
			if (pd != po && pd > po && pd - po < l) { General.Move(po, pd, l); po = pd; }
			int iRes = 0, origenInicial = 0, it = 0; lFinal = 0;
			// Runs between matches are copied in 32-bit elements.
			do { if (po[it] == f) { ++iRes; i = it - origenInicial; if (i != 0) { General.Copy(po + origenInicial, pd + lFinal, i); lFinal += i; } origenInicial = it + 1; } }
			while ((++it) != l);
			if (iRes != 0) { i = l - origenInicial; if (i != 0) { General.Copy(po + origenInicial, pd + lFinal, i); lFinal += i; } if (clean && (lFinal != 0 || alwaysCopy)) General.Clean(pd + lFinal, iRes); }
			else if (po == pd) lFinal = l; else if (alwaysCopy) { General.Copy(po, pd, l); lFinal = l; } return iRes;
		}
		/// <summary>
		/// uint removal reuses the int worker.
		/// </summary>
		public static int Remove(bool alwaysCopy, uint* po, uint* pd, int l, out int lFinal, uint f, bool clean)
		{
			return Remove(alwaysCopy, (int*)po, (int*)pd, l, out lFinal, (int)f, clean);
		}
		/// <summary>
		/// 64-bit removal with the same contract; lFinal is still counted in elements.
		/// </summary>
		public static int Remove(bool alwaysCopy, long* po, long* pd, int l, out int lFinal, long f, bool clean)
		{
			// Only zero or one elements. More quickly.
			if (l < 2) { if (l < 1) { lFinal = 0; return 0; } if (*po == f) { lFinal = 0; if (clean) *pd = 0; return 1; } if (alwaysCopy) *pd = *po; lFinal = 1; return 0; } int i;
			// To Down
			if (pd != po && pd > po && pd - po < l) { General.Move(po, pd, l); po = pd; }
			int iRes = 0, origenInicial = 0, it = 0; lFinal = 0;
			// Runs between matches are copied in 64-bit elements.
			do { if (po[it] == f) { ++iRes; i = it - origenInicial; if (i != 0) { General.Copy(po + origenInicial, pd + lFinal, i); lFinal += i; } origenInicial = it + 1; } }
			while ((++it) != l);
			if (iRes != 0) { i = l - origenInicial; if (i != 0) { General.Copy(po + origenInicial, pd + lFinal, i); lFinal += i; } if (clean && (lFinal != 0 || alwaysCopy)) General.Clean(pd + lFinal, iRes); }
			else if (po == pd) lFinal = l; else if (alwaysCopy) { General.Copy(po, pd, l); lFinal = l; } return iRes;
		}
		public static int Remove(bool alwaysCopy, ulong* po, ulong* pd, int l, out int lFinal, ulong f, bool clean)
		{
			// ulong removal reuses the long worker.
			return Remove(alwaysCopy, (long*)po, (long*)pd, l, out lFinal, (long)f, clean);
		}

		public static int RemoveAny(bool alwaysCopy, sbyte* po, sbyte* pd, int l, out int lFinal,
			sbyte* pf, int lf, bool clean, bool noCopStack)
		{
			// sbyte any-of removal without pc forwards to the byte overload.
			return RemoveAny(alwaysCopy, (byte*)po, (byte*)pd, l, out lFinal, (byte*)pf, lf, clean, noCopStack);
		}

		public static int RemoveAny(bool alwaysCopy, short* po, short* pd, int l, out int lFinal, short* pf, int lf, bool clean, bool noCopStack)
		{
			return RemoveAny(alwaysCopy, (char*)po, (char*)pd, l, out lFinal, (char*)pf, lf, clean, noCopStack);
		}
		public static int RemoveAny(bool alwaysCopy, ushort* po, ushort* pd, int l, out int lFinal, ushort* pf,
			int lf, bool clean, bool noCopStack)
		{
			return RemoveAny(alwaysCopy, (char*)po, (char*)pd, l, out lFinal, (char*)pf, lf, clean, noCopStack);
		}
		public static int RemoveAny(bool alwaysCopy, uint* po, uint* pd, int l, out int lFinal, uint* pf, int lf, bool clean, bool noCopStack)
		{
			// uint any-of removal forwards to the int overload, candidates reinterpreted the same
			// way.
			return RemoveAny(alwaysCopy, (int*)po, (int*)pd, l, out lFinal, (int*)pf, lf, clean, noCopStack);
		}
		public static int RemoveAny(bool alwaysCopy, ulong* po, ulong* pd, int l, out int lFinal, ulong* pf, int lf, bool clean, bool noCopStack)
		{
			return RemoveAny(alwaysCopy, (long*)po, (long*)pd, l, out lFinal, (long*)pf, lf, clean, noCopStack);
		}

		public static int RemoveLocations(int* pCont, int tot, byte* po, int l, byte* pd, bool clean)
		{
			// Single-element form: each position in pCont names one element to drop, so l must be
			// at least tot or ArgumentOutOfRangeException is thrown. For l = 5 and pCont = {1, 3}
			// the kept elements 0, 2 and 4 land at pd[0], pd[1] and pd[2], and 3 is returned.
			if (tot < 1) return l; if (l < tot) throw new ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			// Every element listed: pd is optionally zeroed over all l elements and 0 returned
			// before any copying.
			int lFinal = l - tot; if (lFinal == 0) { if (clean) General.Clean(pd, l); return 0; }
			// To Down
			if (pd != po && pd > po && pd - po < l) { General.Move(po, pd, l); po = pd; } int i = 0, l1 = 0; lFinal = 0; int c, d;
			// Gap copying works as in the run form with l1 = c + 1; positions must be strictly
			// ascending so each gap length d stays non-negative.
			do { c = pCont[i]; if (c != l1) { d = c - l1; General.Copy(po + l1, pd + lFinal, d); lFinal += d; } l1 = c + 1; }
			while ((++i) != tot); c = l - l1; if (c != 0) { General.Copy(po + l1, pd + lFinal, c); lFinal += c; } if (clean) General.Clean(pd + lFinal, l - lFinal);
			// For distinct positions inside the buffer the result equals l - tot.
			return lFinal;
		}
		public static int RemoveLocations(int* pCont, int tot, sbyte* po, int l, sbyte* pd, bool clean)
		{
			return RemoveLocations(pCont, tot, (byte*)po, l, (byte*)pd, clean);
		}

		public static int RemoveLocations(int* pCont, int tot, char* po, int l, char* pd, bool clean)
		{
			// 16-bit single-element removal with the same length check and shortcut.
			if (tot < 1) return l; if (l < tot) throw new ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			int lFinal = l - tot; if (lFinal == 0) { if (clean) General.Clean(pd, l); return 0; }
			// To Down
			if (pd != po && pd > po && pd - po < l) { General.Move(po, pd, l); po = pd; } int i = 0, l1 = 0; lFinal = 0; int c, d;
			// Gap copying in 16-bit elements; the moved-to-destination step above applies the same
			// way.
			do { c = pCont[i]; if (c != l1) { d = c - l1; General.Copy(po + l1, pd + lFinal, d); lFinal += d; } l1 = c + 1; }
			while ((++i) != tot); c = l - l1; if (c != 0) { General.Copy(po + l1, pd + lFinal, c); lFinal += c; } if (clean) General.Clean(pd + lFinal, l - lFinal);
			return lFinal;
		}
		public static int RemoveLocations(int* pCont, int tot, short* po, int l, short* pd, bool clean)
		{
			return RemoveLocations(pCont, tot, (char*)po, l, (char*)pd, clean);
		}
		public static int RemoveLocations(int* pCont, int tot, ushort* po, int l, ushort* pd, bool clean)
		{
			return RemoveLocations(pCont, tot, (char*)po, l, (char*)pd, clean);
		}

		public static int RemoveLocations(int* pCont, int tot, int* po, int l, int* pd, bool clean)
		{
			// 32-bit single-element removal; uint buffers arrive here reinterpreted.
			if (tot < 1) return l; if (l < tot) throw new ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			int lFinal = l - tot; if (lFinal == 0) { if (clean) General.Clean(pd, l); return 0; }
			// To Down
			if (pd != po && pd > po && pd - po < l) { General.Move(po, pd, l); po = pd; } int i = 0, l1 = 0; lFinal = 0; int c, d;
			do { c = pCont[i]; if (c != l1) { d = c - l1; General.Copy(po + l1, pd + lFinal, d); lFinal += d; } l1 = c + 1; }
			while ((++i) != tot); c = l - l1; if (c != 0) { General.Copy(po + l1, pd + lFinal, c); lFinal += c; } if (clean) General.Clean(pd + lFinal, l - lFinal);
			return lFinal;
		}
		public static int RemoveLocations(int* pCont, int tot, uint* po, int l, uint* pd, bool clean)
		{
			return RemoveLocations(pCont, tot, (int*)po, l, (int*)pd, clean);
		}
		public static int RemoveLocations(int* pCont, int tot, long* po, int l, long* pd, bool clean)
		{
			// 64-bit single-element removal; ulong buffers arrive here reinterpreted.
			if (tot < 1) return l; if (l < tot) throw new ArgumentOutOfRangeException("l", l, Errors.MINOR_ONE);
			int lFinal = l - tot; if (lFinal == 0) { if (clean) General.Clean(pd, l); return 0; }
			// To Down
			if (pd != po && pd > po && pd - po < l) { General.Move(po, pd, l); po = pd; } int i = 0, l1 = 0; lFinal = 0; int c, d;
			do { c = pCont[i]; if (c != l1) { d = c - l1; General.Copy(po + l1, pd + lFinal, d); lFinal += d; } l1 = c + 1; }
			while ((++i) != tot); c = l - l1; if (c != 0) { General.Copy(po + l1, pd + lFinal, c); lFinal += c; } if (clean) General.Clean(pd + lFinal, l - lFinal);
			return lFinal;
		}
		public static int RemoveLocations(int* pCont, int tot, ulong* po, int l, ulong* pd, bool clean)
		{
			return RemoveLocations(pCont, tot, (long*)po, l, (long*)pd, clean);
		}

		// Exist

		public static bool Exist(byte* p, int l, byte f)
		{
			// True at the first element equal to f; false after a full scan or for a count of zero
			// or less.
			for (int i = 0; i < l; ++i) if (p[i] == f) return true; return false;
		}
		public static bool Exist(sbyte* p, int l, sbyte f)
		{
			for (int i = 0; i < l; ++i) if (p[i] == f) return true; return false;
		}
		public static bool Exist(char* p, int l, char f)
		{
			for (int i = 0; i < l; ++i) if (p[i] == f) return true; return false;
		}
		public static bool Exist(short* p, int l, short f)
		{
			for (int i = 0; i < l; ++i) if (p[i] == f) return true; return false;
		}
		public static bool Exist(ushort* p, int l, ushort f)
		{
			for (int i = 0; i < l; ++i) if (p[i] == f) return true; return false;
		}
		public static bool Exist(int* p, int l, int f)
		{
			// 32-bit presence test; like the others it stops at the first match.
			for (int i = 0; i < l; ++i) if (p[i] == f) return true; return false;
		}
		public static bool Exist(uint* p, int l, uint f)
		{
			for (int i = 0; i < l; ++i) if (p[i] == f) return true; return false;
		}
		public static bool Exist(long* p, int l, long f)
		{
			for (int i = 0; i < l; ++i) if (p[i] == f) return true; return false;
		}
		public static bool Exist(ulong* p, int l, ulong f)
		{
			for (int i = 0; i < l; ++i) if (p[i] == f) return true; return false;
		}

		////////////////////////////////////////////////////////////////////////////////
		// Remplaza algunos espacios vacíos por otros numéricamente mayores ...

		public static int ReserveLocations(int* pCont, int tot, sbyte* po, int l, sbyte* pd, int lf, int lr, bool clean)
		{
			// sbyte reservation forwards to the byte overload; po, pd, lf, lr and clean pass
			// unchanged.
			return ReserveLocations(pCont, tot, (byte*)po, l, (byte*)pd, lf, lr, clean);
		}
		public static int ReserveLocations(int* pCont, int tot, short* po, int l, short* pd, int lf, int lr, bool clean)
		{
			// short and ushort reservations both go to the char overload.
			return ReserveLocations(pCont, tot, (char*)po, l, (char*)pd, lf, lr, clean);
		}
		public static int ReserveLocations(int* pCont, int tot, ushort* po, int l, ushort* pd, int lf, int lr, bool clean)
		{
			return ReserveLocations(pCont, tot, (char*)po, l, (char*)pd, lf, lr, clean);
		}
		public static int ReserveLocations(int* pCont, int tot, uint* po, int l, uint* pd, int lf, int lr, bool clean)
		{
			// uint reservation forwards to the int overload.
			return ReserveLocations(pCont, tot, (int*)po, l, (int*)pd, lf, lr, clean);
		}
		public static int ReserveLocations(int* pCont, int tot, ulong* po, int l, ulong* pd, int lf, int lr, bool clean)
		{
			return ReserveLocations(pCont, tot, (long*)po, l, (long*)pd, lf, lr, clean);
		}

		////////////////////////////////////////////////////////////////////////////////
		// Replace

		public static int Replace(byte* p, int l, byte f, byte r)
		{
			// In-place replacement of every f by r, returning how many were changed. The l < 1
			// guard protects the do-while as in Count; when f equals r the matches are still
			// counted even though the data stays the same.
			if (l < 1) return 0; int res = 0, i = 0; do if (p[i] == f) { ++res; p[i] = r; } while ((++i) != l); return res;
		}
		public static int Replace(sbyte* p, int l, sbyte f, sbyte r)
		{
			if (l < 1) return 0; int res = 0, i = 0; do if (p[i] == f) { ++res; p[i] = r; } while ((++i) != l); return res;
		}
		public static int Replace(char* p, int l, char f, char r)
		{
			// 16-bit in-place replacement; the copying overloads below call it for the part of pd
			// still to be scanned.
			if (l < 1) return 0; int res = 0, i = 0; do if (p[i] == f) { ++res; p[i] = r; } while ((++i) != l); return res;
		}
		public static int Replace(short* p, int l, short f, short r)
		{
			if (l < 1) return 0; int res = 0, i = 0; do if (p[i] == f) { ++res; p[i] = r; } while ((++i) != l); return res;
		}
		public static int Replace(ushort* p, int l, ushort f, ushort r)
		{
			if (l < 1) return 0; int res = 0, i = 0; do if (p[i] == f) { ++res; p[i] = r; } while ((++i) != l); return res;
		}
		public static int Replace(int* p, int l, int f, int r)
		{
			// 32-bit in-place replacement.
			if (l < 1) return 0; int res = 0, i = 0; do if (p[i] == f) { ++res; p[i] = r; } while ((++i) != l); return res;
		}
		public static int Replace(uint* p, int l, uint f, uint r)
		{
			if (l < 1) return 0; int res = 0, i = 0; do if (p[i] == f) { ++res; p[i] = r; } while ((++i) != l); return res;
		}
		public static int Replace(long* p, int l, long f, long r)
		{
			// 64-bit in-place replacement.
			if (l < 1) return 0; int res = 0, i = 0; do if (p[i] == f) { ++res; p[i] = r; } while ((++i) != l); return res;
		}
		public static int Replace(ulong* p, int l, ulong f, ulong r)
		{
			if (l < 1) return 0; int res = 0, i = 0; do if (p[i] == f) { ++res; p[i] = r; } while ((++i) != l); return res;
		}

		/// <summary>
		/// Copying form: reads po, writes the result to pd and returns the number of replacements.
		/// One buffer is replaced in place; when alwaysCopy is set or pd starts inside the source
		/// above po, the whole source is moved to pd and replaced there. Otherwise, with no element
		/// equal to f, pd is not written and 0 is returned; with a match, po is copied once, the
		/// first match is set to r, and the rest of pd is scanned in place. For po = {1, 2, 1}, f =
		/// 1, r = 9 that sets pd[0], then finds pd[2], returning 2.
		/// </summary>
		public static int Replace(bool alwaysCopy, byte* po, byte* pd, int l, byte f, byte r)
		{
			if (pd == po) return Replace(pd, l, f, r); if (l < 1) return 0; if (alwaysCopy || pd > po && pd - po < l) { General.Move(po, pd, l); return Replace(pd, l, f, r); }
			// Search the first one to be replaced ...
			int i = IndexOf(po, l, f); if (i == -1) return 0; General.Copy(po, pd, l); pd[i] = r; if ((i += 1) == l) return 1;
			// And now change the rest ...
			return Replace(pd + i, l - i, f, r) + 1;
		}
		public static int Replace(bool alwaysCopy, sbyte* po, sbyte* pd, int l, sbyte f, sbyte r)
		{
			// sbyte copying replacement forwards to the byte overload with f and r cast.
			return Replace(alwaysCopy, (byte*)po, (byte*)pd, l, (byte)f, (byte)r);
		}
		public static int Replace(bool alwaysCopy, char* po, char* pd, int l, char f, char r)
		{
			// 16-bit copying replacement following the same steps as the byte version.
			if (pd == po) return Replace(pd, l, f, r); if (l < 1) return 0; if (alwaysCopy || pd > po && pd - po < l) { General.Move(po, pd, l); return Replace(pd, l, f, r); }
			// Search the first one to be replaced ...
			int i = IndexOf(po, l, f); if (i == -1) return 0; General.Copy(po, pd, l); pd[i] = r; if ((i += 1) == l) return 1;
			// And now change the rest ...
			return Replace(pd + i, l - i, f, r) + 1;
		}
		public static int Replace(bool alwaysCopy, short* po, short* pd, int l, short f, short r)
		{
			// short copying replacement reuses the char worker.
			return Replace(alwaysCopy, (char*)po, (char*)pd, l, (char)f, (char)r);
		}
		public static int Replace(bool alwaysCopy, ushort* po, ushort* pd, int l, ushort f, ushort r)
		{
			return Replace(alwaysCopy, (char*)po, (char*)pd, l, (char)f, (char)r);
		}
		public static int Replace(bool alwaysCopy, int* po, int* pd, int l, int f, int r)
		{
			// 32-bit copying replacement with the same rule that pd stays untouched when nothing
			// matches and copying is optional.
			if (pd == po) return Replace(pd, l, f, r); if (l < 1) return 0; if (alwaysCopy || pd > po && pd - po < l) { General.Move(po, pd, l); return Replace(pd, l, f, r); }
			// Search the first one to be replaced ...
			int i = IndexOf(po, l, f); if (i == -1) return 0; General.Copy(po, pd, l); pd[i] = r; if ((i += 1) == l) return 1;
			// And now change the rest ...
			return Replace(pd + i, l - i, f, r) + 1;
		}
		public static int Replace(bool alwaysCopy, uint* po, uint* pd, int l, uint f, uint r)
		{
			return Replace(alwaysCopy, (int*)po, (int*)pd, l, (int)f, (int)r);
		}
		public static int Replace(bool alwaysCopy, long* po, long* pd, int l, long f, long r)
		{
			// 64-bit copying replacement with the same steps.
			if (pd == po) return Replace(pd, l, f, r); if (l < 1) return 0; if (alwaysCopy || pd > po && pd - po < l) { General.Move(po, pd, l); return Replace(pd, l, f, r); }
			// Search the first one to be replaced ...
			int i = IndexOf(po, l, f); if (i == -1) return 0; General.Copy(po, pd, l); pd[i] = r; if ((i += 1) == l) return 1;
			// And now change the rest ...
			return Replace(pd + i, l - i, f, r) + 1;
		}
		public static int Replace(bool alwaysCopy, ulong* po, ulong* pd, int l, ulong f, ulong r)
		{
			return Replace(alwaysCopy, (long*)po, (long*)pd, l, (long)f, (long)r);
		}

		public static int ReplaceEqual(sbyte* p, sbyte* pc, int l, sbyte* pf, sbyte* pr, int lfr, bool noCopStack)
		{
			// Equal-length replacement for sbyte forwards to the byte overload; pf and pr share
			// the single length lfr.
			return ReplaceEqual((byte*)p, (byte*)pc, l, (byte*)pf, (byte*)pr, lfr, noCopStack);
		}
		public static int ReplaceEqual(short* p, short* pc, int l, short* pf, short* pr, int lfr, bool noCopStack)
		{
			// short equal-length replacement goes to the char overload.
			return ReplaceEqual((char*)p, (char*)pc, l, (char*)pf, (char*)pr, lfr, noCopStack);
		}
		public static int ReplaceEqual(ushort* p, ushort* pc, int l, ushort* pf, ushort* pr, int lfr, bool noCopStack)
		{
			return ReplaceEqual((char*)p, (char*)pc, l, (char*)pf, (char*)pr, lfr, noCopStack);
		}

		public static int ReplaceEqual(bool alwaysCopy, sbyte* po, sbyte* pc, sbyte* pd, int l, sbyte* pf, sbyte* pr, int lfr, bool noCopStack)
		{
			// Copying equal-length replacement for sbyte, forwarded with po, pc and pd
			// reinterpreted.
			return ReplaceEqual(alwaysCopy, (byte*)po, (byte*)pc, (byte*)pd, l, (byte*)pf, (byte*)pr, lfr, noCopStack);
		}
		public static int ReplaceEqual(bool alwaysCopy, short* po, short* pc, short* pd, int l, short* pf, short* pr, int lfr, bool noCopStack)
		{
			return ReplaceEqual(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, (char*)pf, (char*)pr, lfr, noCopStack);
		}
		public static int ReplaceEqual(bool alwaysCopy, ushort* po, ushort* pc, ushort* pd, int l, ushort* pf, ushort* pr, int lfr, bool noCopStack)
		{
			return ReplaceEqual(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, (char*)pf, (char*)pr, lfr, noCopStack);
		}

		public static int ReplaceAny(bool alwaysCopy, sbyte* po, sbyte* pc, sbyte* pd, int l, sbyte* pf, int lf, sbyte r, bool noCopStack)
		{
			// Any-of replacement for sbyte with a work buffer pc, forwarded to the byte overload
			// with r cast.
			return ReplaceAny(alwaysCopy, (byte*)po, (byte*)pc, (byte*)pd, l, (byte*)pf, lf, (byte)r, noCopStack);
		}
		public static int ReplaceAny(bool alwaysCopy, sbyte* po, sbyte* pd, int l, sbyte* pf, int lf, sbyte r, bool noCopStack)
		{
			// sbyte any-of replacement from po to pd, without pc.
			return ReplaceAny(alwaysCopy, (byte*)po, (byte*)pd, l, (byte*)pf, lf, (byte)r, noCopStack);
		}
		public static int ReplaceAny(sbyte* p, int l, sbyte* pf, int lf, sbyte r, bool noCopStack)
		{
			// In-place sbyte any-of replacement.
			return ReplaceAny((byte*)p, l, (byte*)pf, lf, (byte)r, noCopStack);
		}

		public static int ReplaceAny(bool alwaysCopy, short* po, short* pc, short* pd, int l, short* pf, int lf,
			short r, bool noCopStack) { return ReplaceAny(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, (char*)pf, lf, (char)r, noCopStack); }
		public static int ReplaceAny(bool alwaysCopy, ushort* po, ushort* pc, ushort* pd, int l, ushort* pf, int lf,
			ushort r, bool noCopStack) { return ReplaceAny(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, (char*)pf, lf, (char)r, noCopStack); }
		public static int ReplaceAny(bool alwaysCopy, short* po, short* pd, int l, short* pf, int lf, short r, bool noCopStack)
		{
			// short any-of replacement from po to pd.
			return ReplaceAny(alwaysCopy, (char*)po, (char*)pd, l, (char*)pf, lf, (char)r, noCopStack);
		}
		public static int ReplaceAny(short* p, int l, short* pf, int lf, short r, bool noCopStack)
		{
			return ReplaceAny((char*)p, l, (char*)pf, lf, (char)r, noCopStack);
		}
		public static int ReplaceAny(bool alwaysCopy, ushort* po, ushort* pd, int l, ushort* pf, int lf, ushort r, bool noCopStack)
		{
			return ReplaceAny(alwaysCopy, (char*)po, (char*)pd, l, (char*)pf, lf, (char)r, noCopStack);
		}
		public static int ReplaceAny(ushort* p, int l, ushort* pf, int lf, ushort r, bool noCopStack)
		{
			return ReplaceAny((char*)p, l, (char*)pf, lf, (char)r, noCopStack);
		}

		public static int ReplaceAny(bool alwaysCopy, uint* po, uint* pd, int l, uint* pf, int lf, uint r, bool noCopStack)
		{
			// uint any-of replacement from po to pd, forwarded to the int overload.
			return ReplaceAny(alwaysCopy, (int*)po, (int*)pd, l, (int*)pf, lf, (int)r, noCopStack);
		}
		public static int ReplaceAny(uint* p, int l, uint* pf, int lf, uint r, bool noCopStack)
		{
			// In-place uint any-of replacement.
			return ReplaceAny((int*)p, l, (int*)pf, lf, (int)r, noCopStack);
		}

		public static int ReplaceAny(bool alwaysCopy, ulong* po, ulong* pd, int l, ulong* pf, int lf, ulong r, bool noCopStack)
		{
			// ulong any-of replacement from po to pd, forwarded to the long overload.
			return ReplaceAny(alwaysCopy, (long*)po, (long*)pd, l, (long*)pf, lf, (long)r, noCopStack);
		}
		public static int ReplaceAny(ulong* p, int l, ulong* pf, int lf, ulong r, bool noCopStack)
		{
			return ReplaceAny((long*)p, l, (long*)pf, lf, (long)r, noCopStack);
		}

		public static int ReplaceMinor(bool alwaysCopy, sbyte* po, sbyte* pc, sbyte* pd, int l, out int lFinal, sbyte* pf,
			int lf, sbyte* pr, int lr, bool clean, bool noCopStack)
		{
			// ReplaceMinor for sbyte: every buffer and both patterns are reinterpreted as byte,
			// and lFinal is filled by the byte overload.
			return ReplaceMinor(alwaysCopy, (byte*)po, (byte*)pc, (byte*)pd, l, out lFinal, (byte*)pf, lf, (byte*)pr, lr, clean, noCopStack);
		}
		public static int ReplaceMinor(bool alwaysCopy, short* po, short* pc, short* pd, int l, out int lFinal, short* pf,
			int lf, short* pr, int lr, bool clean, bool noCopStack)
		{
			// short ReplaceMinor forwards to the char overload.
			return ReplaceMinor(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, out lFinal, (char*)pf, lf, (char*)pr, lr, clean, noCopStack);
		}
		public static int ReplaceMinor(bool alwaysCopy, ushort* po, ushort* pc, ushort* pd, int l, out int lFinal,
			ushort* pf, int lf, ushort* pr, int lr, bool clean, bool noCopStack)
		{
			return ReplaceMinor(alwaysCopy, (char*)po, (char*)pc, (char*)pd, l, out lFinal, (char*)pf, lf, (char*)pr, lr, clean, noCopStack);
		}

		public static void ReplaceLocations(int* pCont, int tot, byte* p, byte r)
		{
			// Writes r at every index listed in pCont; the indices are used as given, so each must
			// lie inside p. A tot below one writes nothing.
			if (tot < 1) return; int i = 0; do p[pCont[i]] = r; while ((++i) != tot);
		}
		public static int ReplaceLocations(int* pCont, int tot, byte* po, int l, byte* pd,
			int lf, byte* pr, int lr, bool clean, bool noCopStack)
		{
			// Calls ReserveLocations with both lengths lf and lr to fill pd and obtain its
			// resulting length.
			int lFinal = ReserveLocations(pCont, tot, po, l, pd, lf, lr, clean);
			// Only for a positive length are the same pCont positions used to write pr into pd, so
			// a result of zero or less leaves pd as ReserveLocations left it.
			if (lFinal > 0) ReplaceLocations(pCont, tot, pd, pr, lr, noCopStack);
			return lFinal;
		}
		public static void ReplaceLocations(int* pCont, int tot, sbyte* p, sbyte r)
		{
			// sbyte single-value writes go through the byte overload with r cast.
			ReplaceLocations(pCont, tot, (byte*)p, (byte)r);
		}
		public static void ReplaceLocations(int* pCont, int tot, sbyte* p, sbyte* pr, int lfr, bool noCopStack)
		{
			// sbyte pattern writes at positions forward to the byte overload.
			ReplaceLocations(pCont, tot, (byte*)p, (byte*)pr, lfr, noCopStack);
		}
		public static int ReplaceLocations(int* pCont, int tot, sbyte* po, int l, sbyte* pd, int lf, sbyte* pr, int lr, bool clean, bool noCopStack)
		{
			// sbyte reserve-and-replace forwards to the byte overload with every argument
			// unchanged.
			return ReplaceLocations(pCont, tot, (byte*)po, l, (byte*)pd, lf, (byte*)pr, lr, clean, noCopStack);
		}

		public static void ReplaceLocations(int* pCont, int tot, char* p, char r)
		{
			// 16-bit single-value write at each listed position.
			if (tot < 1) return; int i = 0; do p[pCont[i]] = r; while ((++i) != tot);
		}
		public static int ReplaceLocations(int* pCont, int tot, char* po, int l, char* pd, int lf, char* pr, int lr, bool clean, bool noCopStack)
		{
			// 16-bit reserve step, followed by the pattern write only when the returned length is
			// positive.
			int lFinal = ReserveLocations(pCont, tot, po, l, pd, lf, lr, clean);
			if (lFinal > 0) ReplaceLocations(pCont, tot, pd, pr, lr, noCopStack);
			return lFinal;
		}
		public static void ReplaceLocations(int* pCont, int tot, short* p, short r)
		{
			// short positions are written through the char overload.
			ReplaceLocations(pCont, tot, (char*)p, (char)r);
		}
		public static void ReplaceLocations(int* pCont, int tot, short* p, short* pr, int lfr, bool noCopStack)
		{
			ReplaceLocations(pCont, tot, (char*)p, (char*)pr, lfr, noCopStack);
		}
		public static int ReplaceLocations(int* pCont, int tot, short* po, int l, short* pd, int lf, short* pr, int lr, bool clean, bool noCopStack)
		{
			return ReplaceLocations(pCont, tot, (char*)po, l, (char*)pd, lf, (char*)pr, lr, clean, noCopStack);
		}
		public static void ReplaceLocations(int* pCont, int tot, ushort* p, ushort r)
		{
			ReplaceLocations(pCont, tot, (char*)p, (char)r);
		}
		public static void ReplaceLocations(int* pCont, int tot, ushort* p, ushort* pr, int lfr, bool noCopStack)
		{
			ReplaceLocations(pCont, tot, (char*)p, (char*)pr, lfr, noCopStack);
		}
		public static int ReplaceLocations(int* pCont, int tot, ushort* po, int l, ushort* pd, int lf, ushort* pr, int lr, bool clean, bool noCopStack)
		{
			return ReplaceLocations(pCont, tot, (char*)po, l, (char*)pd, lf, (char*)pr, lr, clean, noCopStack);
		}

		public static void ReplaceLocations(int* pCont, int tot, int* p, int r)
		{
			// 32-bit single-value write at each listed position.
			if (tot < 1) return; int i = 0; do p[pCont[i]] = r; while ((++i) != tot);
		}
		public static int ReplaceLocations(int* pCont, int tot, int* po, int l, int* pd, int lf, int* pr, int lr, bool clean, bool noCopStack)
		{
			// 32-bit reserve-and-replace, same two steps as the byte version.
			int lFinal = ReserveLocations(pCont, tot, po, l, pd, lf, lr, clean);
			if (lFinal > 0) ReplaceLocations(pCont, tot, pd, pr, lr, noCopStack);
			return lFinal;
		}
		public static void ReplaceLocations(int* pCont, int tot, uint* p, uint r)
		{
			// uint single-value writes reuse the int overload.
			ReplaceLocations(pCont, tot, (int*)p, (int)r);
		}
		public static void ReplaceLocations(int* pCont, int tot, uint* p, uint* pr, int lfr, bool noCopStack)
		{
			ReplaceLocations(pCont, tot, (int*)p, (int*)pr, lfr, noCopStack);
		}
		public static int ReplaceLocations(int* pCont, int tot, uint* po, int l, uint* pd, int lf, uint* pr, int lr, bool clean, bool noCopStack)
		{
			return ReplaceLocations(pCont, tot, (int*)po, l, (int*)pd, lf, (int*)pr, lr, clean, noCopStack);
		}

		public static void ReplaceLocations(int* pCont, int tot, long* p, long r)
		{
			// 64-bit single-value write at each listed position.
			if (tot < 1) return; int i = 0; do p[pCont[i]] = r; while ((++i) != tot);
		}
		public static int ReplaceLocations(int* pCont, int tot, long* po, int l, long* pd,
			int lf, long* pr, int lr, bool clean, bool noCopStack)
		{
			// 64-bit reserve-and-replace, same two steps as the byte version.
			int lFinal = ReserveLocations(pCont, tot, po, l, pd, lf, lr, clean);
			if (lFinal > 0) ReplaceLocations(pCont, tot, pd, pr, lr, noCopStack);
			return lFinal;
		}
		public static void ReplaceLocations(int* pCont, int tot, ulong* p, ulong r)
		{
			// ulong single-value writes reuse the long overload.
			ReplaceLocations(pCont, tot, (long*)p, (long)r);
		}
		public static void ReplaceLocations(int* pCont, int tot, ulong* p, ulong* pr, int lfr, bool noCopStack)
		{
			ReplaceLocations(pCont, tot, (long*)p, (long*)pr, lfr, noCopStack);
		}
		public static int ReplaceLocations(int* pCont, int tot, ulong* po, int l, ulong* pd, int lf, ulong* pr, int lr, bool clean, bool noCopStack)
		{
			return ReplaceLocations(pCont, tot, (long*)po, l, (long*)pd, lf, (long*)pr, lr, clean, noCopStack);
		}

		////////////////////////////////////////////////////////////////////////////////
		// IndexOfNoZero

		/// <summary>
		/// Retorna la primera posición no <b>cero</b> del puntero dado, desde el principio o -1 si todos son cero.
		/// </summary>
		/// <param name="p">El puntero dado.</param>
		/// <param name="l">La longuitud del puntero.</param>
		/// <returns>Si todos son cero: -1. En caso contrario, el 'índice' del primero que no lo sea.</returns>
		public static int IndexOfNoZero(byte* p, int l)
		{
			// Zero or one byte: index 0 if that byte is non-zero, otherwise -1; negative lengths
			// also return -1.
			if (l < 2) { if (l == 1 && *p != 0) return 0; return -1; }
			// TL keeps the original count, so TL - l is always the offset of p from the start as p
			// advances and l shrinks.
			int TL = l;
			// New optimization:
			// NOTE: Al no llamar a NoZero, no damos la opción a un conteo +1 de la profundidad de la pila.
			// Este conteo es aproximado ... y no sé cuánto influye en realidad.
			if (l > 15)
			{
				// Recorro los números de 128 0 bits
				do
				{
					// Each 16-byte step reads four 32-bit words; a non-zero word is narrowed with
					// a 16-bit read and then a byte read. Whether a wider read is non-zero does
					// not depend on byte order, so the narrowing finds the lowest-addressed
					// non-zero byte on any platform.
					if (*(int*)p != 0)
					{
						if (*(short*)p != 0) { if (*p != 0)return TL - l; return TL - l + 1; }
						if (*(byte*)(p + 2) != 0) return TL - l + 2; return TL - l + 3;
					}
					if (*(int*)(p + 4) != 0)
					{
						// Second word of the block: offsets 4 to 7, narrowed the same way.
						if (*(short*)(p + 4) != 0) { if (*(byte*)(p + 4) != 0)return TL - l + 4; return TL - l + 5; }
						if (*(byte*)(p + 6) != 0) return TL - l + 6; return TL - l + 7;
					}
					if (*(int*)(p + 8) != 0)
					{
						if (*(short*)(p + 8) != 0) { if (*(byte*)(p + 8) != 0)return TL - l + 8; return TL - l + 9; }
						if (*(byte*)(p + 10) != 0) return TL - l + 10; return TL - l + 11;
					}
					if (*(int*)(p + 12) != 0)
					{
						if (*(short*)(p + 12) != 0) { if (*(byte*)(p + 12) != 0)return TL - l + 12; return TL - l + 13; }
						if (*(byte*)(p + 14) != 0) return TL - l + 14; return TL - l + 15;
					}
					// Advance one block; the loop leaves fewer than 16 bytes, so the tests for 8,
					// 4, 2 and 1 bytes below cover the remainder exactly once each.
					p += 16; l -= 16;
				}
				while (l > 15);
			} if (l == 0) return -1;
			// An 8-byte remainder piece is checked as two words with the same narrowing, then p
			// and l move past it.
			if ((l & 1 << 3) != 0)
			{
				if (*(int*)p != 0)
				{
					if (*(short*)p != 0) { if (*p != 0)return TL - l; return TL - l + 1; }
					if (*(byte*)(p + 2) != 0) return TL - l + 2; return TL - l + 3;
				}
				if (*(int*)(p + 4) != 0)
				{
					if (*(short*)(p + 4) != 0) { if (*(byte*)(p + 4) != 0)return TL - l + 4; return TL - l + 5; }
					if (*(byte*)(p + 6) != 0) return TL - l + 6; return TL - l + 7;
				} p += 8; l -= 8;
			}
			// For l = 20 with only byte 18 set, one block step leaves l = 4 at offset 16; this
			// test finds the word non-zero, its first half zero and the byte at p + 2 set,
			// returning 20 - 4 + 2 = 18.
			if ((l & 1 << 2) != 0) { if (*(int*)p != 0) { if (*(short*)p != 0) { if (*p != 0)return TL - l; return TL - l + 1; } if (*(byte*)(p + 2) != 0) return TL - l + 2; return TL - l + 3; } p += 4; l -= 4; }
			// A two-byte remainder is read as one 16-bit word, then its first byte decides between
			// the two indices.
			if ((l & 1 << 1) != 0) { if (*(short*)p != 0) { if (*p != 0) return TL - l; return TL - l + 1; } p += 2; l -= 2; }
			// l is now 0 or 1, so TL - 1 is the index of the final byte.
			if (l == 1 && *p != 0) return TL - 1; return -1;
		}
		public static int LastIndexOfNoZero(byte* p, int l)
		{
			// Zero or one byte is settled directly, as in the forward scan.
			if (l < 2) { if (l == 1 && *p != 0) return 0; return -1; }
			// New optimized ...
			switch (l & 0xF)
			{
				// The switch checks the last l mod 16 bytes first, leaving p one past the last
				// unchecked byte and l equal to the unchecked count, now a multiple of 16, so the
				// loop can read whole 16-byte blocks backward.
				case 0: p += l; break; // Para preservar los 16 mínimo en el while del else. Si no, se interpretaría que no hay más!
				// A remainder of 1 only occurs with l of 17 or more, since l < 2 was handled
				// above, so no empty check is needed after it.
				case 1: if (*(p += --l) != 0) return l; break;
				// A remainder of 2 can be the whole buffer; after peeling, l == 0 means nothing is
				// left and -1 is returned.
				case 2: if (*(short*)(p += l -= 2) != 0) { if (*(p + 1) != 0) return l + 1; return l; } if (l == 0) return -1; break;
				// Peeling goes from the end: for l = 19 the last byte, index 18, is tested, then
				// the 16-bit pair 16-17 with its higher byte first, leaving l = 16 and p at offset
				// 16 for the block loop.
				case 3: if (*(p += --l) != 0) return l; if (*(short*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 1; return l - 2; } if ((l -= 2) == 0) return -1; break;
				// Each remaining case combines a byte, a pair and whole words as the binary digits
				// of the remainder require; inside every word the highest byte is tested first, so
				// the last non-zero byte wins.
				case 4: if (*(int*)(p += l -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l + 3; return l + 2; } if (*(p + 1) != 0) return l + 1; return l; } if (l == 0) return -1; break;
				case 5: if (*(p += --l) != 0) return l; if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 1; return l - 2; } if (*(p + 1) != 0) return l - 3; return l - 4; } if ((l -= 4) == 0) return -1; break;
				case 6: if (*(short*)(p += l -= 2) != 0) { if (*(p + 1) != 0) return l + 1; return l; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 1; return l - 2; } if (*(p + 1) != 0) return l - 3; return l - 4; } if ((l -= 4) == 0) return -1; break;
				case 7: if (*(p += --l) != 0) return l; if (*(short*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 1; return l - 2; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 3; return l - 4; } if (*(p + 1) != 0) return l - 5; return l - 6; } if ((l -= 6) == 0) return -1; break;
				case 8: if (*(int*)(p += l -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l + 3; return l + 2; } if (*(p + 1) != 0) return l + 1; return l; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 1; return l - 2; } if (*(p + 1) != 0) return l - 3; return l - 4; } if ((l -= 4) == 0) return -1; break;
				case 9: if (*(p += --l) != 0) return l; if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 1; return l - 2; } if (*(p + 1) != 0) return l - 3; return l - 4; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 5; return l - 6; } if (*(p + 1) != 0) return l - 7; return l - 8; } if ((l -= 8) == 0) return -1; break;
				case 10: if (*(short*)(p += l -= 2) != 0) { if (*(p + 1) != 0) return l + 1; return l; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 1; return l - 2; } if (*(p + 1) != 0) return l - 3; return l - 4; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 5; return l - 6; } if (*(p + 1) != 0) return l - 7; return l - 8; } if ((l -= 8) == 0) return -1; break;
				case 11: if (*(p += --l) != 0) return l; if (*(short*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 1; return l - 2; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 3; return l - 4; } if (*(p + 1) != 0) return l - 5; return l - 6; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 7; return l - 8; } if (*(p + 1) != 0) return l - 9; return l - 10; } if ((l -= 10) == 0) return -1; break;
				case 12: if (*(int*)(p += l -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l + 3; return l + 2; } if (*(p + 1) != 0) return l + 1; return l; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 1; return l - 2; } if (*(p + 1) != 0) return l - 3; return l - 4; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 5; return l - 6; } if (*(p + 1) != 0) return l - 7; return l - 8; } if ((l -= 8) == 0) return -1; break;
				case 13: if (*(p += --l) != 0) return l; if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 1; return l - 2; } if (*(p + 1) != 0) return l - 3; return l - 4; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 5; return l - 6; } if (*(p + 1) != 0) return l - 7; return l - 8; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 9; return l - 10; } if (*(p + 1) != 0) return l - 11; return l - 12; } if ((l -= 12) == 0) return -1; break;
				case 14: if (*(short*)(p += l -= 2) != 0) { if (*(p + 1) != 0) return l + 1; return l; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 1; return l - 2; } if (*(p + 1) != 0) return l - 3; return l - 4; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 5; return l - 6; } if (*(p + 1) != 0) return l - 7; return l - 8; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 9; return l - 10; } if (*(p + 1) != 0) return l - 11; return l - 12; } if ((l -= 12) == 0) return -1; break;
				case 15: if (*(p += --l) != 0) return l; if (*(short*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 1; return l - 2; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 3; return l - 4; } if (*(p + 1) != 0) return l - 5; return l - 6; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 7; return l - 8; } if (*(p + 1) != 0) return l - 9; return l - 10; } if (*(int*)(p -= 4) != 0) { if (*(short*)(p + 2) != 0) { if (*(p + 3) != 0) return l - 11; return l - 12; } if (*(p + 1) != 0) return l - 13; return l - 14; } if ((l -= 14) == 0) return -1; break;
			}
			while (true)
			{
				// Block loop: reads the four words below p from the top down, narrowing each to
				// its last non-zero byte. l equals p's offset from the start, so the byte at p - k
				// has index l - k.
				if (*(int*)(p - 4) != 0) { if (*(short*)(p - 2) != 0) { if (*(p - 1) != 0) return l - 1; return l - 2; } if (*(p - 3) != 0) return l - 3; return l - 4; }
				if (*(int*)(p - 8) != 0) { if (*(short*)(p - 6) != 0) { if (*(p - 5) != 0) return l - 5; return l - 6; } if (*(p - 7) != 0) return l - 7; return l - 8; }
				if (*(int*)(p - 12) != 0) { if (*(short*)(p - 10) != 0) { if (*(p - 9) != 0) return l - 9; return l - 10; } if (*(p - 11) != 0) return l - 11; return l - 12; }
				if (*(int*)(p - 16) != 0) { if (*(short*)(p - 14) != 0) { if (*(p - 13) != 0) return l - 13; return l - 14; } if (*(p - 15) != 0) return l - 15; return l - 16; }
				// l reaching 0 means every byte was zero; the test comes before moving p so p
				// never steps below the start.
				if ((l -= 16) == 0) return -1; p -= 16;
			}
		}

		public static int IndexOfNoZero(short* p, int l)
		{
			// Zero or one element is settled by a single 16-bit test.
			if (l < 2) { if (l == 1 && *p != 0) return 0; return -1; }
			int TL = l;
			// New:
			// NOTE: Al no llamar a NoZero, no damos la opción a un conteo +1 de la profundidad de la pila.
			// Este conteo es aproximado ... y no sé cuánto influye en realidad.
			if (l > 15)
			{
				do
				{
					// For 16-bit elements each 32-bit read covers two elements and a 16-bit read
					// then tells which one; a block is 16 elements as eight pairs.
					if (*(int*)p != 0) { if (*p != 0)return TL - l; return TL - l + 1; }
					if (*(int*)(p + 2) != 0) { if (*(short*)(p + 2) != 0) return TL - l + 2; return TL - l + 3; }
					if (*(int*)(p + 4) != 0) { if (*(short*)(p + 4) != 0) return TL - l + 4; return TL - l + 5; }
					if (*(int*)(p + 6) != 0) { if (*(short*)(p + 6) != 0) return TL - l + 6; return TL - l + 7; }
					if (*(int*)(p + 8) != 0) { if (*(short*)(p + 8) != 0) return TL - l + 8; return TL - l + 9; }
					if (*(int*)(p + 10) != 0) { if (*(short*)(p + 10) != 0) return TL - l + 10; return TL - l + 11; }
					if (*(int*)(p + 12) != 0) { if (*(short*)(p + 12) != 0) return TL - l + 12; return TL - l + 13; }
					if (*(int*)(p + 14) != 0) { if (*(short*)(p + 14) != 0) return TL - l + 14; return TL - l + 15; }
					// Advance 16 elements; fewer than 16 remain afterwards.
					p += 16; l -= 16;
				}
				while (l > 15);
			} if (l == 0) return -1;
			if ((l & 1 << 3) != 0) // 16 if TCO
			{
				if (*(int*)p != 0) { if (*p != 0)return TL - l; return TL - l + 1; }
				if (*(int*)(p + 2) != 0) { if (*(short*)(p + 2) != 0) return TL - l + 2; return TL - l + 3; }
				if (*(int*)(p + 4) != 0) { if (*(short*)(p + 4) != 0) return TL - l + 4; return TL - l + 5; }
				// Last pair of the 8-element remainder piece, then p and l move past all eight.
				if (*(int*)(p + 6) != 0) { if (*(short*)(p + 6) != 0) return TL - l + 6; return TL - l + 7; } p += 8; l -= 8;
			}
			// A 4-element remainder is two pair reads with the same narrowing.
			if ((l & 1 << 2) != 0) { if (*(int*)p != 0) { if (*p != 0)return TL - l; return TL - l + 1; } if (*(int*)(p + 2) != 0) { if (*(short*)(p + 2) != 0) return TL - l + 2; return TL - l + 3; } p += 4; l -= 4; }
			// The two-element remainder is also one 32-bit read for the pair, leaving at most one
			// element for the last test.
			if ((l & 1 << 1) != 0) { if (*(int*)p != 0) { if (*p != 0) return TL - l; return TL - l + 1; } p += 2; l -= 2; }
			if (l == 1 && *p != 0) return TL - 1; return -1;
		}
		public static int LastIndexOfNoZero(short* p, int l)
		{
			// Zero or one element is settled directly.
			if (l < 2) { if (l == 1 && *p != 0) return 0; return -1; }
			// New optimized ...
			switch (l & 0x7)
			{
				// Here the remainder is l mod 8 elements and each backward block is 8 elements
				// read as four 32-bit pairs.
				case 0: p += l; break; // Para preservar los 8 mínimo en el while del else. Si no, se interpretaría que no hay más!
				case 1: if (*(p += --l) != 0) return l; break;
				// A pair is read as one 32-bit word, then the higher element is tested first: for
				// l = 2 a non-zero second element returns 1.
				case 2: if (*(int*)(p += l -= 2) != 0) { if (*(p + 1) != 0) return l + 1; return l; } if (l == 0) return -1; break;
				case 3: if (*(p += --l) != 0) return l; if (*(int*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 1; return l - 2; } if ((l -= 2) == 0) return -1; break;
				// A remainder of 4 is two pairs, peeled from the top; it can be the whole buffer,
				// hence the empty check.
				case 4: if (*(int*)(p += l -= 2) != 0) { if (*(p + 1) != 0) return l + 1; return l; } if (*(int*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 1; return l - 2; } if ((l -= 2) == 0) return -1; break;
				case 5: if (*(p += --l) != 0) return l; if (*(int*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 1; return l - 2; } if (*(int*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 3; return l - 4; } if ((l -= 4) == 0) return -1; break;
				case 6: if (*(int*)(p += l -= 2) != 0) { if (*(p + 1) != 0) return l + 1; return l; } if (*(int*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 1; return l - 2; } if (*(int*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 3; return l - 4; } if ((l -= 4) == 0) return -1; break;
				case 7: if (*(p += --l) != 0) return l; if (*(int*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 1; return l - 2; } if (*(int*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 3; return l - 4; } if (*(int*)(p -= 2) != 0) { if (*(p + 1) != 0) return l - 5; return l - 6; } if ((l -= 6) == 0) return -1; break;
			}
			while (true)
			{
				// Block loop over the four pairs below p, highest first; as in the byte version, p
				// - k has index l - k.
				if (*(int*)(p - 2) != 0) { if (*(p - 1) != 0) return l - 1; return l - 2; }
				if (*(int*)(p - 4) != 0) { if (*(p - 3) != 0) return l - 3; return l - 4; }
				if (*(int*)(p - 6) != 0) { if (*(p - 5) != 0) return l - 5; return l - 6; }
				if (*(int*)(p - 8) != 0) { if (*(p - 7) != 0) return l - 7; return l - 8; }
				// Stop with -1 once all elements were checked, before p would move below the
				// start.
				if ((l -= 8) == 0) return -1; p -= 8;
			}
		}

		public static int IndexOfNoZero(int* p, int l)
		{
			// Zero or one element is settled by a single test.
			if (l < 2) { if (l == 1 && *p != 0) return 0; return -1; }
			int TL = l;
			// New:
			// NOTE: Al no llamar a NoZero, no damos la opción a un conteo +1 de la profundidad de la pila.
			// Este conteo es aproximado ... y no sé cuánto influye en realidad.
			if (l > 15)
			{
				do
				{
					// For 32-bit elements each element is tested on its own; the 16-fold unrolling
					// evaluates the loop condition once per 16 elements.
					if (*p != 0) return TL - l;
					if (*(p + 1) != 0) return TL - l + 1;
					if (*(p + 2) != 0) return TL - l + 2;
					if (*(p + 3) != 0) return TL - l + 3;
					if (*(p + 4) != 0) return TL - l + 4;
					if (*(p + 5) != 0) return TL - l + 5;
					if (*(p + 6) != 0) return TL - l + 6;
					if (*(p + 7) != 0) return TL - l + 7;
					if (*(p + 8) != 0) return TL - l + 8;
					if (*(p + 9) != 0) return TL - l + 9;
					if (*(p + 10) != 0) return TL - l + 10;
					if (*(p + 11) != 0) return TL - l + 11;
					if (*(p + 12) != 0) return TL - l + 12;
					if (*(p + 13) != 0) return TL - l + 13;
					if (*(p + 14) != 0) return TL - l + 14;
					if (*(p + 15) != 0) return TL - l + 15;
					// Advance 16 elements; the remainder below 16 is handled by the tests for 8,
					// 4, 2 and 1.
					p += 16; l -= 16;
				}
				while (l > 15);
			} if (l == 0) return -1;
			if ((l & 1 << 3) != 0) // 16 if TCO
			{
				// Eight-element remainder piece, tested one element at a time.
				if (*p != 0) return TL - l;
				if (*(p + 1) != 0) return TL - l + 1;
				if (*(p + 2) != 0) return TL - l + 2;
				if (*(p + 3) != 0) return TL - l + 3;
				if (*(p + 4) != 0) return TL - l + 4;
				if (*(p + 5) != 0) return TL - l + 5;
				if (*(p + 6) != 0) return TL - l + 6;
				if (*(p + 7) != 0) return TL - l + 7; p += 8; l -= 8;
			}
			// Four-element remainder piece.
			if ((l & 1 << 2) != 0)
			{ if (*p != 0) return TL - l; if (*(p + 1) != 0) return TL - l + 1; if (*(p + 2) != 0) return TL - l + 2; if (*(p + 3) != 0) return TL - l + 3; p += 4; l -= 4; }
			if ((l & 1 << 1) != 0)
			{ if (*p != 0) return TL - l; if (*(p + 1) != 0) return TL - l + 1; p += 2; l -= 2; }
			// l is now 0 or 1; TL - 1 is the final element's index.
			if (l == 1 && *p != 0) return TL - 1; return -1;
		}
		public static int LastIndexOfNoZero(int* p, int l)
		{
			// Zero or one element is settled directly.
			if (l < 2) { if (l == 1 && *p != 0) return 0; return -1; }
			// New optimized ...
			switch (l & 0x7)
			{
				// Remainder is l mod 8 elements, peeled before the 8-element backward loop.
				case 0: p += l; break; // Para preservar los 8 mínimo en el while del else. Si no, se interpretaría que no hay más!
				case 1: if (*(p += --l) != 0) return l; break;
				// Remainder cases first step p and l back by the whole remainder, then test from
				// the top down; cases 2 to 7 can be the whole buffer, so each ends with the empty
				// check.
				case 2: p += l -= 2; if (*(p + 1) != 0) return l + 1; if (*p != 0) return l; if (l == 0) return -1; break;
				case 3: p += l -= 3; if (*(p + 2) != 0) return l + 2; if (*(p + 1) != 0) return l + 1; if (*p != 0) return l; if (l == 0) return -1; break;
				case 4: p += l -= 4; if (*(p + 3) != 0) return l + 3; if (*(p + 2) != 0) return l + 2; if (*(p + 1) != 0) return l + 1; if (*p != 0) return l; if (l == 0) return -1; break;
				case 5: p += l -= 5; if (*(p + 4) != 0) return l + 4; if (*(p + 3) != 0) return l + 3; if (*(p + 2) != 0) return l + 2; if (*(p + 1) != 0) return l + 1; if (*p != 0) return l; if (l == 0) return -1; break;
				case 6: p += l -= 6; if (*(p + 5) != 0) return l + 5; if (*(p + 4) != 0) return l + 4; if (*(p + 3) != 0) return l + 3; if (*(p + 2) != 0) return l + 2; if (*(p + 1) != 0) return l + 1; if (*p != 0) return l; if (l == 0) return -1; break;
				case 7: p += l -= 7; if (*(p + 6) != 0) return l + 6; if (*(p + 5) != 0) return l + 5; if (*(p + 4) != 0) return l + 4; if (*(p + 3) != 0) return l + 3; if (*(p + 2) != 0) return l + 2; if (*(p + 1) != 0) return l + 1; if (*p != 0) return l; if (l == 0) return -1; break;
			}
			while (true)
			{
				// Backward block of 8 elements, highest index first, with p - k at index l - k.
				if (*(p - 1) != 0) return l - 1; if (*(p - 2) != 0) return l - 2; if (*(p - 3) != 0) return l - 3; if (*(p - 4) != 0) return l - 4;
				if (*(p - 5) != 0) return l - 5; if (*(p - 6) != 0) return l - 6; if (*(p - 7) != 0) return l - 7; if (*(p - 8) != 0) return l - 8;
				// Stop with -1 once everything has been checked, before moving p below the start.
				if ((l -= 8) == 0) return -1; p -= 8;
			}
		}

		public static int IndexOfNoZero(long* p, int l)
		{
			// 64-bit version of the forward zero scan, comparing against 0L per element.
			if (l < 2) { if (l == 1 && *p != 0L) return 0; return -1; }
			int TL = l;
			// New:
			// NOTE: Al no llamar a NoZero, no damos la opción a un conteo +1 de la profundidad de la pila.
			// Este conteo es aproximado ... y no sé cuánto influye en realidad.
			if (l > 15)
			{
				// Recorro los números de 64 0 bits
				do
				{
					// Each element is tested separately; the block covers 16 elements.
					if (*p != 0L) return TL - l;
					if (*(p + 1) != 0L) return TL - l + 1;
					if (*(p + 2) != 0L) return TL - l + 2;
					if (*(p + 3) != 0L) return TL - l + 3;
					if (*(p + 4) != 0L) return TL - l + 4;
					if (*(p + 5) != 0L) return TL - l + 5;
					if (*(p + 6) != 0L) return TL - l + 6;
					if (*(p + 7) != 0L) return TL - l + 7;
					if (*(p + 8) != 0L) return TL - l + 8;
					if (*(p + 9) != 0L) return TL - l + 9;
					if (*(p + 10) != 0L) return TL - l + 10;
					if (*(p + 11) != 0L) return TL - l + 11;
					if (*(p + 12) != 0L) return TL - l + 12;
					if (*(p + 13) != 0L) return TL - l + 13;
					if (*(p + 14) != 0L) return TL - l + 14;
					if (*(p + 15) != 0L) return TL - l + 15;
					p += 16; l -= 16;
				}
				while (l > 15);
			} if (l == 0) return -1;
			// Remainder below 16 is walked by the tests for 8, 4, 2 and 1.
			if ((l & 1 << 3) != 0) // 16 if TCO
			{
				if (*p != 0L) return TL - l;
				if (*(p + 1) != 0L) return TL - l + 1;
				if (*(p + 2) != 0L) return TL - l + 2;
				if (*(p + 3) != 0L) return TL - l + 3;
				if (*(p + 4) != 0L) return TL - l + 4;
				if (*(p + 5) != 0L) return TL - l + 5;
				if (*(p + 6) != 0L) return TL - l + 6;
				if (*(p + 7) != 0L) return TL - l + 7; p += 8; l -= 8;
			}
			if ((l & 1 << 2) != 0)
			{ if (*p != 0L) return TL - l; if (*(p + 1) != 0L) return TL - l + 1; if (*(p + 2) != 0L) return TL - l + 2; if (*(p + 3) != 0L) return TL - l + 3; p += 4; l -= 4; }
			if ((l & 1 << 1) != 0)
			{ if (*p != 0L) return TL - l; if (*(p + 1) != 0L) return TL - l + 1; p += 2; l -= 2; }
			// l is now 0 or 1; TL - 1 is the final element's index.
			if (l == 1 && *p != 0L) return TL - 1; return -1;
		}
		public static int LastIndexOfNoZero(long* p, int l)
		{
			// 64-bit backward scan with the same remainder-then-blocks layout as the 32-bit one.
			if (l < 2) { if (l == 1 && *p != 0L) return 0; return -1; }
			// New optimized ...
			switch (l & 0x7)
			{
				case 0: p += l; break; // Para preservar los 8 mínimo en el while del else. Si no, se interpretaría que no hay más!
				case 1: if (*(p += --l) != 0L) return l; break;
				// Remainder cases step back by the remainder and test downward, ending with the
				// empty check where the remainder may be the whole buffer.
				case 2: p += l -= 2; if (*(p + 1) != 0L) return l + 1; if (*p != 0L) return l; if (l == 0) return -1; break;
				case 3: p += l -= 3; if (*(p + 2) != 0L) return l + 2; if (*(p + 1) != 0L) return l + 1; if (*p != 0L) return l; if (l == 0) return -1; break;
				case 4: p += l -= 4; if (*(p + 3) != 0L) return l + 3; if (*(p + 2) != 0L) return l + 2; if (*(p + 1) != 0L) return l + 1; if (*p != 0L) return l; if (l == 0) return -1; break;
				case 5: p += l -= 5; if (*(p + 4) != 0L) return l + 4; if (*(p + 3) != 0L) return l + 3; if (*(p + 2) != 0L) return l + 2; if (*(p + 1) != 0L) return l + 1; if (*p != 0L) return l; if (l == 0) return -1; break;
				case 6: p += l -= 6; if (*(p + 5) != 0L) return l + 5; if (*(p + 4) != 0L) return l + 4; if (*(p + 3) != 0L) return l + 3; if (*(p + 2) != 0L) return l + 2; if (*(p + 1) != 0L) return l + 1; if (*p != 0L) return l; if (l == 0) return -1; break;
				case 7: p += l -= 7; if (*(p + 6) != 0L) return l + 6; if (*(p + 5) != 0L) return l + 5; if (*(p + 4) != 0L) return l + 4; if (*(p + 3) != 0L) return l + 3; if (*(p + 2) != 0L) return l + 2; if (*(p + 1) != 0L) return l + 1; if (*p != 0L) return l; if (l == 0) return -1; break;
			}
			while (true)
			{
				// Backward block of 8 elements, highest index first.
				if (*(p - 1) != 0L) return l - 1; if (*(p - 2) != 0L) return l - 2; if (*(p - 3) != 0L) return l - 3; if (*(p - 4) != 0L) return l - 4;
				if (*(p - 5) != 0L) return l - 5; if (*(p - 6) != 0L) return l - 6; if (*(p - 7) != 0L) return l - 7; if (*(p - 8) != 0L) return l - 8;
				// Stop with -1 after the first element has been checked.
				if ((l -= 8) == 0) return -1; p -= 8;
			}
		}

		/// <summary>
		/// sbyte zero scans reuse the byte versions, since a zero test depends only on bits.
		/// </summary>
		public static int IndexOfNoZero(sbyte* p, int l) { return IndexOfNoZero((byte*)p, l); }
		public static int LastIndexOfNoZero(sbyte* p, int l) { return LastIndexOfNoZero((byte*)p, l); }

		/// <summary>
		/// char and ushort reuse the short scans for the same reason.
		/// </summary>
		public static int IndexOfNoZero(char* p, int l) { return IndexOfNoZero((short*)p, l); }
		public static int LastIndexOfNoZero(char* p, int l) { return LastIndexOfNoZero((short*)p, l); }

		public static int IndexOfNoZero(ushort* p, int l) { return IndexOfNoZero((short*)p, l); }
		public static int LastIndexOfNoZero(ushort* p, int l) { return LastIndexOfNoZero((short*)p, l); }

		/// <summary>
		/// uint reuses the int scans.
		/// </summary>
		public static int IndexOfNoZero(uint* p, int l) { return IndexOfNoZero((int*)p, l); }
		public static int LastIndexOfNoZero(uint* p, int l) { return LastIndexOfNoZero((int*)p, l); }

		/// <summary>
		/// ulong reuses the long scans.
		/// </summary>
		public static int IndexOfNoZero(ulong* p, int l) { return IndexOfNoZero((long*)p, l); }
		public static int LastIndexOfNoZero(ulong* p, int l) { return LastIndexOfNoZero((long*)p, l); }

		////////////////////////////////////////////////////////////////////////////////
		// Compare
		// Nota: El orden de los TCO's optimiza bien ...

		/// <summary>
		/// Compara dos punteros.
		/// </summary>
		/// <param name="p1">Un puntero.</param>
		/// <param name="p2">El otro puntero.</param>
		/// <param name="l">Su longitud.</param>
		/// <returns>Si todos los valores son iguales, se retorna verdadero. En caso contrario, falso.</returns>
		public static bool Equal(byte* p1, byte* p2, int l)
		{
			// Identical pointers are equal without reading memory, whatever l is.
			if (p1 != p2)
			{
				// Recorro todo, si la longitud supera a los números de 64bits
				if (l > 63)
				{
					// 64-byte blocks are compared as eight 64-bit reads; the || chain stops at the
					// first differing word.
					do
					{
						// Hago explicito, porque pueda que esté en un On en el puntero
						if (*(long*)p1 != *(long*)p2
							|| *(long*)(p1 + 8) != *(long*)(p2 + 8)
							|| *(long*)(p1 + 16) != *(long*)(p2 + 16)
							|| *(long*)(p1 + 24) != *(long*)(p2 + 24)
							|| *(long*)(p1 + 32) != *(long*)(p2 + 32)
							|| *(long*)(p1 + 40) != *(long*)(p2 + 40)
							|| *(long*)(p1 + 48) != *(long*)(p2 + 48)
							|| *(long*)(p1 + 56) != *(long*)(p2 + 56)) return false;
						// Advance one block; the loop condition leaves fewer than 64 bytes.
						p1 += 64; p2 += 64;
					}
					while ((l -= 64) > 63);
				}
				// NOTE: Check zero es más rápido que comparar todo a false ...
				if (l > 0)
				{
					// TCO'S o tercio de dos longs <= primer tercio
					if ((l & 1 << 5) != 0)
					{
						// With fewer than 64 bytes left, each set bit of l selects one piece of
						// 32, 16, 8, 4, 2 or 1 bytes, in that order, so every byte is compared
						// exactly once. For l = 20, bit 4 compares two longs and bit 2 one int.
						if (*(long*)p1 != *(long*)p2
							|| *(long*)(p1 + 8) != *(long*)(p2 + 8)
							|| *(long*)(p1 + 16) != *(long*)(p2 + 16)
							|| *(long*)(p1 + 24) != *(long*)(p2 + 24)) return false; p1 += 32; p2 += 32;
					}
					// 16-byte piece as two 64-bit reads.
					if ((l & 1 << 4) != 0)
					{
						if (*(long*)p1 != *(long*)p2
							|| *(long*)(p1 + 8) != *(long*)(p2 + 8)) return false; p1 += 16; p2 += 16;
					}
					// 8-byte piece, then 4-byte and 2-byte pieces below, each advancing both
					// pointers.
					if ((l & 1 << 3) != 0) { if (*(long*)p1 != *(long*)p2) return false; p1 += 8; p2 += 8; }
					if ((l & 1 << 2) != 0) { if (*(int*)p1 != *(int*)p2) return false; p1 += 4; p2 += 4; }
					if ((l & 1 << 1) != 0) { if (*(short*)p1 != *(short*)p2) return false; p1 += 2; p2 += 2; }
					// The last byte is compared only when l is odd.
					if ((l & 1 << 0) != 0 && *p1 != *p2) return false;
				}
			}
			// Reached when no piece differed, including l of zero or less.
			return true;
		}
		/// <summary>
		/// sbyte equality reuses the byte comparison directly.
		/// </summary>
		public static bool Equal(sbyte* p1, sbyte* p2, int l) { return Equal((byte*)p1, (byte*)p2, l); }
		/// <summary>
		/// Element counts become byte counts by shifting: one bit for 16-bit, two for 32-bit and
		/// three for 64-bit types, so the shifted count must still fit in an int; 5 ints become 20
		/// bytes.
		/// </summary>
		public static bool Equal(ushort* p1, ushort* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 1); }
		public static bool Equal(short* p1, short* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 1); }
		public static bool Equal(char* p1, char* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 1); }
		public static bool Equal(uint* p1, uint* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 2); }
		public static bool Equal(int* p1, int* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 2); }
		public static bool Equal(ulong* p1, ulong* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 3); }
		/// <summary>
		/// PByte and PChar counts are multiplied by General.MultPByte to reach the byte length
		/// passed to the byte comparison.
		/// </summary>
		public static bool Equal(PByte* p1, PByte* p2, int l) { return Equal((byte*)p1, (byte*)p2, l * General.MultPByte); }
		public static bool Equal(PChar* p1, PChar* p2, int l) { return Equal((byte*)p1, (byte*)p2, l * General.MultPByte); }
		public static bool Equal(long* p1, long* p2, int l) { return Equal((byte*)p1, (byte*)p2, l << 3); }
		/// <summary>
		/// Pointer-sized elements are scaled by shifting with General.DespVoid.
		/// </summary>
		public static bool Equal(void** p1, void** p2, int l) { return Equal((byte*)p1, (byte*)p2, l << General.DespVoid); }

		// compDif
		// Using optimized code with comparative 'long's ... in the calling one
		// Length always 2, 4, 8

		private static int compDif(byte* p1, byte* p2, int l)
		{
			// Returns the offset of the first differing byte. The loop is bounded only by finding
			// a difference, so it is called only after a wider read of this block has already
			// differed.
			int c = 0; while (p1[c] == p2[c]) ++c; return c;
		}
		private static int compDif(char* p1, char* p2, int l)
		{
			// Same search over 16-bit elements; the char Compare uses it on 4-element pieces read
			// as one long.
			int c = 0; while (p1[c] == p2[c]) ++c; return c;
		}

		// Devuelve la posición de la diferencia ...

		/// <summary>
		/// Compara dos punteros.
		/// </summary>
		/// <param name="p1">Un puntero.</param>
		/// <param name="p2">El otro puntero.</param>
		/// <param name="l">Su longitud.</param>
		/// <returns>El 'índice' de la primera diferencia. Si todos los valores son iguales, -1.</returns>
		public static int Compare(byte* p1, byte* p2, int l)
		{
			// Returns the index of the first differing byte, or -1 when all l match; lengths below
			// 2 are settled by a single byte test.
			if (l < 2) { if (l == 1 && *p1 != *p2) return 0; return -1; } int TL = l;
			// New version: With function to compare somes bytes ...
			if (l > 31)
			{
				// Identical pointers skip the 32-byte block loop; the remainder tests below then
				// find no difference, so -1 results.
				if (p1 != p2)
				{
					// Each 32-byte block is four 64-bit reads. On a mismatch compDif narrows to
					// the byte, added to the block start TL - l plus the word's offset.
					do
					{
						// Right eq
						if (*(long*)p1 != *(long*)p2) return TL - l + compDif(p1, p2, 8);
						// Second word of the block, offsets 8 to 15.
						if (*(long*)(p1 + 8) != *(long*)(p2 + 8)) return TL - l + 8 + compDif(p1 + 8, p2 + 8, 8);
						if (*(long*)(p1 + 16) != *(long*)(p2 + 16)) return TL - l + 16 + compDif(p1 + 16, p2 + 16, 8);
						if (*(long*)(p1 + 24) != *(long*)(p2 + 24)) return TL - l + 24 + compDif(p1 + 24, p2 + 24, 8);
						p1 += 32; p2 += 32;
					}
					while ((l -= 32) > 31);
				}
			}
			// Nothing left after whole blocks means every byte matched.
			if (l == 0) return -1;
			// TCO'S
			if ((l & 1 << 4) != 0)
			{
				// The remainder below 32 bytes is walked as 16, 8, 4, 2 and 1 bytes, reducing l
				// after each piece so TL - l stays the current offset.
				if (*(long*)p1 != *(long*)p2) return TL - l + compDif(p1, p2, 8);
				if (*(long*)(p1 + 8) != *(long*)(p2 + 8)) return TL - l + 8 + compDif(p1 + 8, p2 + 8, 8);
				p1 += 16; p2 += 16; l -= 16;
			}
			if ((l & 1 << 3) != 0) { if (*(long*)p1 != *(long*)p2) return TL - l + compDif(p1, p2, 8); p1 += 8; p2 += 8; l -= 8; }
			// 4-byte piece compared as one int, narrowed by compDif over 4 bytes.
			if ((l & 1 << 2) != 0) { if (*(int*)p1 != *(int*)p2) return TL - l + compDif(p1, p2, 4); p1 += 4; p2 += 4; l -= 4; }
			// For l = 7 with only byte 5 differing, the int piece matches and leaves l = 3, then
			// this 2-byte piece at offset 4 differs and compDif adds 1, giving 7 - 3 + 1 = 5.
			if ((l & 1 << 1) != 0) { if (*(short*)p1 != *(short*)p2) return TL - l + compDif(p1, p2, 2); p1 += 2; p2 += 2; l -= 2; }
			// l is 1 here only when a single byte remains, at index TL - 1.
			if (l == 1 && *p1 != *p2) return TL - 1; return -1;
		}
		public static int Compare(char* p1, char* p2, int l)
		{
			// Zero or one char is settled by one element test.
			if (l < 2) { if (l == 1 && *p1 != *p2) return 0; return -1; }
			int TL = l;
			// New version: With function to compare somes bytes ...
			if (l > 15) // (Cada dos bytes)
			{
				// Identical pointers skip the block loop, as in the byte comparison.
				if (p1 != p2)
				{
					do
					{
						// For 16-bit data one 64-bit read covers four elements, so offsets step by
						// 4 and compDif works on chars; a block is 16 elements.
						if (*(long*)p1 != *(long*)p2) return TL - l + compDif(p1, p2, 4);
						if (*(long*)(p1 + 4) != *(long*)(p2 + 4)) return TL - l + 4 + compDif(p1 + 4, p2 + 4, 4);
						if (*(long*)(p1 + 8) != *(long*)(p2 + 8)) return TL - l + 8 + compDif(p1 + 8, p2 + 8, 4);
						if (*(long*)(p1 + 12) != *(long*)(p2 + 12)) return TL - l + 12 + compDif(p1 + 12, p2 + 12, 4);
						p1 += 16; p2 += 16;
					}
					while ((l -= 16) > 15);
				}
			}
			// Nothing left after whole blocks means all elements matched.
			if (l == 0) return -1;
			// TCO'S
			if ((l & 1 << 3) != 0)
			{
				// 8-element remainder piece as two long reads.
				if (*(long*)p1 != *(long*)p2) return TL - l + compDif(p1, p2, 4);
				if (*(long*)(p1 + 4) != *(long*)(p2 + 4)) return TL - l + 4 + compDif(p1 + 4, p2 + 4, 4);
				p1 += 8; p2 += 8; l -= 8;
			}
			// A 4-element piece is again one long read, and a 2-element piece below is one int
			// read.
			if ((l & 1 << 2) != 0) { if (*(long*)p1 != *(long*)p2) return TL - l + compDif(p1, p2, 4); p1 += 4; p2 += 4; l -= 4; }
			if ((l & 1 << 1) != 0) { if (*(int*)p1 != *(int*)p2) return TL - l + compDif(p1, p2, 2); p1 += 2; p2 += 2; l -= 2; }
			// A single remaining char has index TL - 1.
			if (l == 1 && *p1 != *p2) return TL - 1; return -1;
		}
		public static int Compare(int* p1, int* p2, int l)
		{
			// Plain loop for 32-bit data, returning the first differing index or -1; a count of
			// zero or less gives -1.
			for (int i = 0; i < l; ++i) if (p1[i] != p2[i]) return i; return -1;
		}
		public static int Compare(long* p1, long* p2, int l)
		{
			// Same loop for 64-bit data.
			for (int i = 0; i < l; ++i) if (p1[i] != p2[i]) return i; return -1;
		}
		public static int Compare(PByte* p1, PByte* p2, int l)
		{
			// PByte elements are compared with the type's own != operator, one element at a time.
			for (int i = 0; i < l; ++i) if (p1[i] != p2[i]) return i; return -1;
		}
		public static int Compare(sbyte* p1, sbyte* p2, int l)
		{
			// sbyte comparison reuses the byte version.
			return Compare((byte*)p1, (byte*)p2, l);
		}
		public static int Compare(short* p1, short* p2, int l)
		{
			// short and ushort use the char comparison, which only tests equality of bits.
			return Compare((char*)p1, (char*)p2, l);
		}
		public static int Compare(ushort* p1, ushort* p2, int l)
		{
			return Compare((char*)p1, (char*)p2, l);
		}
		public static int Compare(uint* p1, uint* p2, int l)
		{
			// uint and ulong use the signed comparisons of the same width; only equality is
			// tested.
			return Compare((int*)p1, (int*)p2, l);
		}
		public static int Compare(ulong* p1, ulong* p2, int l)
		{
			return Compare((long*)p1, (long*)p2, l);
		}
		public static int Compare(PChar* p1, PChar* p2, int l)
		{
			// PChar pointers are reinterpreted as PByte and compared element by element by that
			// overload.
			return Compare((PByte*)p1, (PByte*)p2, l);
		}

		////////////////////////////////////////////////////////////////////////////////
		// More

		/// <summary>
		/// Determina si algún valor del puntero dado no es cero.
		/// </summary>
		/// <param name="p">El puntero dado.</param>
		/// <param name="l">La longuitud del puntero dado.</param>
		/// <returns>Si algún valor del puntero dado no es <b>cero</b> se retorna verdadero. En caso contrario, falso.</returns>
		public static bool NoZero(byte* p, int l)
		{
			// One byte or fewer skips straight to the final test, which is false for l of zero or
			// less.
			if (l > 1)
			{
				// Si la longitud es mayor que 4 veces el tamaño del puntero
				if (l > 31)
				{
					// Recorro mientras pueda como 4 'long'.
					// NOTA: El FrameWork = 64bits permite hacer números de 64bits que el sistema entiende ...
					if (General.FrameWork64)
					{
						// General.FrameWork64 picks four 64-bit reads per 32-byte block; the other
						// branch reads the same 32 bytes as eight 32-bit words.
						do
						{
							// Any non-zero word ends the scan with true.
							if (*(long*)p != 0L || *(long*)(p + 8) != 0L || *(long*)(p + 16) != 0L || *(long*)(p + 24) != 0L) return true;
							p += 32; l -= 32;
						}
						while (l > 31);
					}
					else
						// Lo mismo, pero con 'int's de 32bits que va bien el otro sistema de 32 bits
						do
						{
							// Eight 32-bit words cover the same 32 bytes on the other branch.
							if (*(int*)p != 0
								|| *(int*)(p + 4) != 0
								|| *(int*)(p + 8) != 0
								|| *(int*)(p + 12) != 0
								|| *(int*)(p + 16) != 0
								|| *(int*)(p + 20) != 0
								|| *(int*)(p + 24) != 0
								|| *(int*)(p + 28) != 0
							) return true;
							p += 32; l -= 32;
						}
						while (l > 31);
					// Si no queda nada por comprobar (eq 0) retorno false.
					if (l == 0) return false;
				}
				// if-& TCO
				if ((l & 1 << 4) != 0)
				{
					// Si no son todos cero, retorno true.
					if (
						*(int*)p != 0
						|| *(int*)(p + 4) != 0
						|| *(int*)(p + 8) != 0
						|| *(int*)(p + 12) != 0
					) return true;
					// Below 32 bytes, bits 4, 3, 2 and 1 of l select pieces of 16, 8, 4 and 2
					// bytes, read as 32-bit words and one 16-bit word.
					p += 16; l -= 16;
				}
				if ((l & 1 << 3) != 0)
				{
					// Si no son todos cero, retorno true.
					if (*(int*)p != 0 || *(int*)(p + 4) != 0) return true;
					// After the 8-byte piece fewer than 8 bytes remain.
					p += 8; l -= 8;
				}
				// Si queda algún 'int' (de 32bit) de cuatro bytes, los compruebo.
				if ((l & 1 << 2) != 0) { if (*(int*)p != 0) return true; p += 4; l -= 4; }
				// After the 2-byte piece at most one byte is left for the return expression.
				if ((l & 1 << 1) != 0) { if (*(short*)p != 0) return true; p += 2; l -= 2; }
			}
			// Si queda uno, lo compruebo, si no evito el chequeo de '*p', porque al entrar verdadero no hay nada mas.
			return l == 1 && *p != 0;
		}

		public static int StrLen(byte* p)
		{
			// Counts elements before the first zero; the buffer must hold a zero element, since no
			// bound is checked.
			int l = 0; while (p[l] != 0) ++l; return l;
		}
		/// <summary>
		/// sbyte length reuses the byte count; a zero sbyte and a zero byte share the same bits.
		/// </summary>
		public static int StrLen(sbyte* p) { return StrLen((byte*)p); }
		public static int StrLen(char* p)
		{
			// 16-bit length up to the first zero element.
			int l = 0; while (p[l] != 0) ++l; return l;
		}
		public static int StrLen(short* p) { return StrLen((char*)p); }
		public static int StrLen(ushort* p) { return StrLen((char*)p); }
		public static int StrLen(int* p)
		{
			// 32-bit length up to the first zero element.
			int l = 0; while (p[l] != 0) ++l; return l;
		}
		public static int StrLen(uint* p) { return StrLen((int*)p); }
		public static int StrLen(long* p)
		{
			// 64-bit length up to the first zero element.
			int l = 0; while (p[l] != 0L) ++l; return l;
		}
		public static int StrLen(ulong* p) { return StrLen((long*)p); }

		public static int StrLen(byte* p, int max)
		{
			// Bounded form: stops at the first zero element or after max elements and returns that
			// count; a max of zero or less returns 0 without reading. For bytes {3, 4, 0} and max
			// = 5 it returns 2; with max = 2 it also returns 2 without reading the zero.
			if (max < 1) return 0; int i = 0;
			do
			{
				// The zero test comes before the bound test, so the element at index max is never
				// read.
				if (p[i] == 0) break; if ((++i) == max) break;
			}
			while (true);
			return i;
		}
		public static int StrLen(sbyte* p, int max) { return StrLen((byte*)p, max); }
		public static int StrLen(char* p, int max)
		{
			if (max < 1) return 0; int i = 0;
			// 16-bit bounded length with the same order of tests.
			do { if (p[i] == 0) break; if ((++i) == max) break; }
			while (true);
			return i;
		}
		public static int StrLen(short* p, int max) { return StrLen((char*)p, max); }
		public static int StrLen(ushort* p, int max) { return StrLen((char*)p, max); }
		public static int StrLen(int* p, int max)
		{
			if (max < 1) return 0; int i = 0;
			do
			{
				// 32-bit bounded length.
				if (p[i] == 0) break; if ((++i) == max) break;
			}
			while (true);
			return i;
		}
		public static int StrLen(uint* p, int max) { return StrLen((int*)p, max); }
		public static int StrLen(long* p, int max)
		{
			if (max < 1) return 0; int i = 0;
			do
			{
				// 64-bit bounded length.
				if (p[i] == 0) break; if ((++i) == max) break;
			}
			while (true);
			return i;
		}
		public static int StrLen(ulong* p, int max) { return StrLen((long*)p, max); }

		/// <summary>
		/// Devuelve la longitud diferente de cero del puntero dado, en múltiplos de el tamaño de sus elementos.
		/// </summary>
		/// <param name="sof">El tamaño de cada elemento del puntero dado.</param>
		/// <param name="p">El puntero dado.</param>
		/// <returns>La longitud del puntero, sin incluir los ceros.</returns>
		public static int StrLen(int sof, void* p)
		{
			// Element sizes 1, 2, 4 and 8 use the typed scans; size 0 throws, and negative sizes
			// fall to the default branch and throw there.
			switch (sof)
			{
				case 0: throw new ArgumentOutOfRangeException("sof", sof, Errors.MINOR_ONE);
				case 1: return StrLen((byte*)p);
				case 2: return StrLen((char*)p);
				case 4: return StrLen((int*)p);
				case 8: return StrLen((long*)p);
				default:
					if (sof < 0) throw new ArgumentOutOfRangeException("sof", sof, Errors.NEGATIVE);
					// Other sizes are scanned with NoZero over sof bytes per element, i counting
					// bytes, so i / sof is the number of elements before the first all-zero one;
					// for sof = 3, a non-zero element at bytes 0-2 and a zero one at 3-5 give 1.
					int i = 0;
					while (NoZero((byte*)p + i, sof)) i += sof;
					// i is always a multiple of sof here, so the division is exact.
					return i / sof;
			}
		}
		/// <summary>
		/// Devuelve la longitud diferente de cero del puntero dado, en múltiplos de el tamaño de sus elementos.
		/// </summary>
		/// <param name="sof">El tamaño de cada elemento del puntero dado.</param>
		/// <param name="p">El puntero dado.</param>
		/// <param name="maxItems">Los items máximos no nulos.</param>
		/// <returns>La longitud del puntero, sin incluir los ceros.</returns>
		public static int StrLen(int sof, void* p, int maxItems)
		{
			// Same size dispatch as the unbounded form, passing maxItems to the typed scans.
			switch (sof)
			{
				case 0: throw new ArgumentOutOfRangeException("sof", sof, Errors.MINOR_ONE);
				case 1: return StrLen((byte*)p, maxItems);
				case 2: return StrLen((char*)p, maxItems);
				case 4: return StrLen((int*)p, maxItems);
				case 8: return StrLen((long*)p, maxItems);
				default:
					if (sof < 0) throw new ArgumentOutOfRangeException("sof", sof, Errors.NEGATIVE);
					// maxItems becomes a byte limit, and the loop stops at the first all-zero
					// element or once i reaches that limit. For sof = 3 and maxItems = 2 with no
					// zero element, i goes to 3 and then 6, and 6 / 3 = 2 is returned.
					if (maxItems < 1) return 0; maxItems *= sof; int i = 0;
					while (true) if (!NoZero((byte*)p + i, sof)) break; else if ((i += sof) >= maxItems) break;
					// i is a multiple of sof, so this is the count of non-zero elements found.
					return i / sof;
			}
		}
	}
}
