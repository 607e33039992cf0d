/*
 * Text counterpart of LorviTro.Mem.Comp. Every member takes an Ordinal: Binary, and any value that
 * is not Current or Invariant, is the exact char compare of Comp and is handed to it unchanged.
 * Current and Invariant compare without case: two chars are the same when they are equal or when
 * their upper-case forms under the case table (Texts.TableCurrent for Current, the invariant one
 * for Invariant) are equal. Indexes are relative to the pointer given, -1 means not found, and
 * matches of a sequence never overlap. The removers and replacers keep Comp's contract: they
 * return the number of matches, work in place when po and pd are the same, and lFinal is the new
 * length (0 when nothing was removed and pd was not written).
 */
using System;
using System.Globalization;
using LorviTro.Col;
using LorviTro.Lit;
using LorviTro.Mem;

namespace LorviTro.Txt
{
	/// <summary>
	/// Searches, counts, compares, removes and replaces chars under an <see cref="Ordinal"/>
	/// (Binary exact, Current and Invariant without case).
	/// </summary>
	public static unsafe partial class TxtComp
	{
		#region case tables

		static readonly TextInfo invariant = CultureInfo.InvariantCulture.TextInfo;
		static TextInfo turkish;

		/// <summary>The case rules of a table: Normal is the running culture.</summary>
		static TextInfo Table(TableCase table)
		{
			switch (table)
			{
				case TableCase.Normal: return CultureInfo.CurrentCulture.TextInfo;
				case TableCase.Turkish: return turkish ?? (turkish = CultureInfo.GetCultureInfo("tr-TR").TextInfo);
				default: return invariant;
			}
		}

		/// <summary>The case rules for a no-case Ordinal, or null for the exact compare.</summary>
		static TextInfo Table(Ordinal comp)
		{
			switch (comp)
			{
				case Ordinal.Current: return Table(Texts.TableCurrent);
				case Ordinal.Invariant: return invariant;
				default: return null;
			}
		}

		static bool Same(TextInfo t, char* a, char* b, int l)
		{
			for (int i = 0; i < l; ++i)
				if (a[i] != b[i] && t.ToUpper(a[i]) != t.ToUpper(b[i])) return false;
			return true;
		}

		static bool Same(TextInfo t, string a, string b)
		{
			if (a == null || b == null) return a == b;
			if (a.Length != b.Length) return false;
			fixed (char* pa = a, pb = b) return Same(t, pa, pb, a.Length);
		}

		/// <summary>True when c is, without case, one of the lf chars at pf.</summary>
		static bool InSet(TextInfo t, char c, char* pf, int lf)
		{
			char u = t.ToUpper(c);
			for (int e = 0; e < lf; ++e)
				if (pf[e] == c || t.ToUpper(pf[e]) == u) return true;
			return false;
		}

		/// <summary>No-case search of the lf chars at pf in the l chars at p.</summary>
		static int Find(TextInfo t, char* p, int l, char* pf, int lf, bool last)
		{
			if (lf < 1 || lf > l) return -1;
			int n = l - lf;
			if (last)
			{
				for (int i = n; i >= 0; --i)
					if (Same(t, p + i, pf, lf)) return i;
			}
			else
			{
				for (int i = 0; i <= n; ++i)
					if (Same(t, p + i, pf, lf)) return i;
			}
			return -1;
		}

		static int FindAny(TextInfo t, char* p, int l, char* pf, int lf, bool last)
		{
			if (lf < 1) return -1;
			if (last)
			{
				for (int i = l - 1; i >= 0; --i)
					if (InSet(t, p[i], pf, lf)) return i;
			}
			else
			{
				for (int i = 0; i < l; ++i)
					if (InSet(t, p[i], pf, lf)) return i;
			}
			return -1;
		}

		#endregion

		#region IndexOf / Exist

		/// <summary>
		/// Index of the first (or, with <b>last</b>, the last) char of <b>p</b> <i>(<b>l</b> length)</i> equal to <b>f</b> under <b>comp</b>, or -1.
		/// </summary>
		public static int IndexOf(char* p, int l, char f, Ordinal comp, bool last)
		{
			TextInfo t = Table(comp);
			if (t == null) return last ? Comp.LastIndexOf(p, l, f) : Comp.IndexOf(p, l, f);
			char u = t.ToUpper(f);
			if (last)
			{
				for (int i = l - 1; i >= 0; --i)
					if (p[i] == f || t.ToUpper(p[i]) == u) return i;
			}
			else
			{
				for (int i = 0; i < l; ++i)
					if (p[i] == f || t.ToUpper(p[i]) == u) return i;
			}
			return -1;
		}

		/// <summary>
		/// Index of the first (or, with <b>last</b>, the last) occurrence of <b>pf</b> <i>(<b>lf</b> length)</i> in <b>p</b> under <b>comp</b>, or -1.
		/// </summary>
		/// <param name="noCopStack">Passed to Comp for the exact compare: do not copy <b>pf</b> to the stack.</param>
		public static int IndexOf(char* p, int l, char* pf, int lf, bool noCopStack, Ordinal comp, bool last)
		{
			TextInfo t = Table(comp);
			if (t == null) return last ? Comp.LastIndexOf(p, l, pf, lf, noCopStack) : Comp.IndexOf(p, l, pf, lf, noCopStack);
			return Find(t, p, l, pf, lf, last);
		}

		/// <summary>
		/// Index of the first (or last) char of <b>p</b> that is one of the <b>lf</b> chars at <b>pf</b> under <b>comp</b>, or -1.
		/// </summary>
		public static int IndexOfAny(char* p, int l, char* pf, int lf, bool noCopStack, Ordinal comp, bool last)
		{
			TextInfo t = Table(comp);
			if (t == null) return last ? Comp.LastIndexOfAny(p, l, pf, lf, noCopStack) : Comp.IndexOfAny(p, l, pf, lf, noCopStack);
			return FindAny(t, p, l, pf, lf, last);
		}

		/// <summary>
		/// Index in <b>items</b> of the first (or last) string of [<b>startIndex</b>, <b>startIndex</b> + <b>count</b>) equal to <b>item</b> under <b>comp</b>, or -1.
		/// </summary>
		public static int IndexOf(string[] items, int startIndex, int count, string item, Ordinal comp, bool last)
		{
			TextInfo t = Table(comp);
			int end = startIndex + count;
			if (last)
			{
				for (int i = end - 1; i >= startIndex; --i)
					if (t == null ? string.Equals(items[i], item) : Same(t, items[i], item)) return i;
			}
			else
			{
				for (int i = startIndex; i < end; ++i)
					if (t == null ? string.Equals(items[i], item) : Same(t, items[i], item)) return i;
			}
			return -1;
		}

		/// <summary>Index of <b>item</b> in the whole of <b>items</b> under <b>comp</b>, or -1.</summary>
		public static int IndexOf(string[] items, string item, Ordinal comp, bool last)
		{
			return IndexOf(items, 0, items.Length, item, comp, last);
		}

		/// <summary>True when <b>f</b> is in <b>p</b>; <b>last</b> only chooses the scan direction.</summary>
		public static bool Exist(char* p, int l, char f, Ordinal comp, bool last)
		{
			return IndexOf(p, l, f, comp, last) != -1;
		}

		/// <summary>True when <b>pf</b> is in <b>p</b>; <b>last</b> only chooses the scan direction.</summary>
		public static bool Exist(char* p, int l, char* pf, int lf, bool noCopStack, Ordinal comp, bool last)
		{
			return IndexOf(p, l, pf, lf, noCopStack, comp, last) != -1;
		}

		#endregion

		#region Count / Locations

		/// <summary>Number of chars of <b>p</b> equal to <b>f</b> under <b>comp</b>.</summary>
		public static int Count(char* p, int l, char f, Ordinal comp)
		{
			TextInfo t = Table(comp);
			if (t == null) return Comp.Count(p, l, f);
			char u = t.ToUpper(f);
			int n = 0;
			for (int i = 0; i < l; ++i)
				if (p[i] == f || t.ToUpper(p[i]) == u) n++;
			return n;
		}

		/// <summary>Number of non-overlapping occurrences of <b>pf</b> in <b>p</b> under <b>comp</b>.</summary>
		public static int Count(char* p, int l, char* pf, int lf, bool noCopStack, Ordinal comp)
		{
			TextInfo t = Table(comp);
			if (t == null) return Comp.Count(p, l, pf, lf, noCopStack);
			int n = 0, i = 0, o;
			while ((o = Find(t, p + i, l - i, pf, lf, false)) != -1)
			{
				n++;
				i += o + lf;
			}
			return n;
		}

		/// <summary>Number of chars of <b>p</b> that are one of the <b>lf</b> chars at <b>pf</b> under <b>comp</b>.</summary>
		public static int CountAny(char* p, int l, char* pf, int lf, bool noCopStack, Ordinal comp)
		{
			TextInfo t = Table(comp);
			if (t == null) return Comp.CountAny(p, l, pf, lf, noCopStack);
			int n = 0;
			for (int i = 0; i < l; ++i)
				if (InSet(t, p[i], pf, lf)) n++;
			return n;
		}

		/// <summary>
		/// Adds to <b>ret</b> (created when null) the start of each non-overlapping occurrence of <b>pf</b> in <b>p</b>, plus <b>sum</b>.
		/// Like Comp.Locations, <b>ret</b> comes back as given when <b>l</b> is below 1.
		/// </summary>
		public static Ints Locations(Ints ret, int sum, char* p, int l, char* pf, int lf, bool noCopStack, Ordinal comp)
		{
			TextInfo t = Table(comp);
			if (t == null) return Comp.Locations(ret, sum, p, l, pf, lf, noCopStack);
			if (l < 1) return ret;
			if (ret == null) ret = new Ints();
			int i = 0, o;
			while ((o = Find(t, p + i, l - i, pf, lf, false)) != -1)
			{
				ret.Append(sum + i + o);
				i += o + lf;
			}
			return ret;
		}

		#endregion

		#region Equal

		/// <summary>Exact (ordinal) equality; with <b>nullEqualsEmpty</b>, null and "" are equal.</summary>
		public static bool Equal(string a, string b, bool nullEqualsEmpty)
		{
			if (nullEqualsEmpty)
			{
				if (a == null) a = string.Empty;
				if (b == null) b = string.Empty;
			}
			return string.Equals(a, b);
		}

		/// <summary>Equality without case through <b>table</b>; with <b>nullEqualsEmpty</b>, null and "" are equal.</summary>
		public static bool EqualNC(string a, string b, TableCase table, bool nullEqualsEmpty)
		{
			if (nullEqualsEmpty)
			{
				if (a == null) a = string.Empty;
				if (b == null) b = string.Empty;
			}
			return Same(Table(table), a, b);
		}

		/// <summary>Equality without case through the invariant table.</summary>
		public static bool EqualNCInvariant(string a, string b, bool nullEqualsEmpty)
		{
			return EqualNC(a, b, TableCase.Invariant, nullEqualsEmpty);
		}

		/// <summary>True when the <b>l</b> chars at <b>p1</b> and <b>p2</b> are equal without case through <b>table</b>.</summary>
		/// <param name="noCopStack">Kept for the common parameter form; nothing is copied here.</param>
		public static bool EqualNC(char* p1, char* p2, bool noCopStack, int l, TableCase table)
		{
			return Same(Table(table), p1, p2, l);
		}

		#endregion
	}
}
