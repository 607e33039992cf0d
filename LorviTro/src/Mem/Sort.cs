/*
 * In-place ordering of count items at a raw pointer, used by the typed lists (Ints, Longs, Chars,
 * PBytes, PChars, ...) on their pinned storage. Ascending and Descending share one quicksort with
 * a median of three and an insertion sort for short runs; Reverse swaps from both ends and
 * Randomize is a Fisher-Yates shuffle fed by Rand. Items compare through IComparable of the item
 * type, so numbers, chars, PByte and PChar all go through the same code.
 */
using System;
using LorviTro.Uti;

namespace LorviTro.Mem
{
	public static unsafe partial class Sort
	{
		/// <summary>Runs up to this length are finished by insertion sort.</summary>
		private const int InsertionLimit = 16;

		/// <summary>
		/// Sorts count items at p from the smallest to the largest.
		/// </summary>
		public static void Ascending<T>(T* p, int count) where T : unmanaged, IComparable<T>
		{
			if (count > 1)
				quick(p, 0, count - 1, false);
		}

		/// <summary>
		/// Sorts count items at p from the largest to the smallest.
		/// </summary>
		public static void Descending<T>(T* p, int count) where T : unmanaged, IComparable<T>
		{
			if (count > 1)
				quick(p, 0, count - 1, true);
		}

		/// <summary>
		/// Reverses the order of count items at p, e.g. 1 2 3 becomes 3 2 1.
		/// </summary>
		public static void Reverse<T>(T* p, int count) where T : unmanaged
		{
			T* e = p + count - 1;
			while (p < e)
			{
				T t = *p;
				*p++ = *e;
				*e-- = t;
			}
		}

		/// <summary>
		/// Shuffles count items at p so that every order is about equally likely.
		/// </summary>
		public static void Randomize<T>(T* p, int count) where T : unmanaged
		{
			for (int i = count - 1; i > 0; i--)
			{
				int j = Rand.NextMinor(i + 1);
				T t = p[i];
				p[i] = p[j];
				p[j] = t;
			}
		}

		// Compares as the order asks: desc turns the comparison around.
		private static int cmp<T>(T a, T b, bool desc) where T : unmanaged, IComparable<T>
		{
			int r = a.CompareTo(b);
			return desc ? -r : r;
		}

		// Sorts p[lo..hi]; recursion goes into the shorter side, so the depth stays logarithmic.
		private static void quick<T>(T* p, int lo, int hi, bool desc) where T : unmanaged, IComparable<T>
		{
			while (hi - lo >= InsertionLimit)
			{
				int mid = lo + ((hi - lo) >> 1);
				// Median of three moved to mid.
				if (cmp(p[mid], p[lo], desc) < 0) swap(p, mid, lo);
				if (cmp(p[hi], p[lo], desc) < 0) swap(p, hi, lo);
				if (cmp(p[hi], p[mid], desc) < 0) swap(p, hi, mid);
				T pivot = p[mid];
				int i = lo, j = hi;
				while (i <= j)
				{
					while (cmp(p[i], pivot, desc) < 0) i++;
					while (cmp(pivot, p[j], desc) < 0) j--;
					if (i <= j)
					{
						swap(p, i, j);
						i++;
						j--;
					}
				}
				if (j - lo < hi - i)
				{
					quick(p, lo, j, desc);
					lo = i;
				}
				else
				{
					quick(p, i, hi, desc);
					hi = j;
				}
			}
			for (int i = lo + 1; i <= hi; i++)
			{
				T t = p[i];
				int j = i - 1;
				while (j >= lo && cmp(t, p[j], desc) < 0)
				{
					p[j + 1] = p[j];
					j--;
				}
				p[j + 1] = t;
			}
		}

		private static void swap<T>(T* p, int a, int b) where T : unmanaged
		{
			T t = p[a];
			p[a] = p[b];
			p[b] = t;
		}
	}
}
