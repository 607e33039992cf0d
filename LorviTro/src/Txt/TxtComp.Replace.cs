using System;
using System.Globalization;
using LorviTro.Col;
using LorviTro.Lit;
using LorviTro.Mem;

namespace LorviTro.Txt
{
	public static unsafe partial class TxtComp
	{
		#region Remove

		/// <summary>
		/// Removes every occurrence of <b>pf</b> <i>(<b>lf</b> length)</i> under <b>comp</b> from the <b>l</b> chars at <b>po</b>, writing
		/// to <b>pd</b> (it may be <b>po</b>), and returns the number removed. <b>lFinal</b> is the final length.
		/// </summary>
		/// <param name="alwaysCopy">Copy to <b>pd</b> even when nothing is removed.</param>
		public static int Remove(bool alwaysCopy, char* po, char* pd, int l, out int lFinal, char* pf, int lf, bool noCopStack, Ordinal comp)
		{
			TextInfo t = Table(comp);
			if (t == null) return Comp.Remove(alwaysCopy, po, null, pd, l, out lFinal, pf, lf, false, noCopStack);
			return Rewrite(t, alwaysCopy, po, pd, l, out lFinal, pf, lf, null, 0);
		}

		/// <summary>
		/// Removes every char of the <b>l</b> chars at <b>po</b> that is one of the <b>lf</b> chars at <b>pf</b> under <b>comp</b>,
		/// writing to <b>pd</b> (it may be <b>po</b>), and returns the number removed. <b>lFinal</b> is the final length.
		/// </summary>
		public static int RemoveAny(bool alwaysCopy, char* po, char* pd, int l, out int lFinal, char* pf, int lf, bool noCopStack, Ordinal comp)
		{
			TextInfo t = Table(comp);
			if (t == null) return Comp.RemoveAny(alwaysCopy, po, pd, l, out lFinal, pf, lf, false, noCopStack);
			int i = FindAny(t, po, l, pf, lf, false);
			if (i == -1) return NoMatch(alwaysCopy, po, pd, l, out lFinal);
			po = Overlap(po, pd, l);
			if (po != pd) General.Copy(po, pd, i);
			int r = 0;
			lFinal = i;
			for (; i < l; ++i)
			{
				char c = po[i];
				if (InSet(t, c, pf, lf)) r++;
				else pd[lFinal++] = c;
			}
			return r;
		}

		#endregion

		#region Replace

		/// <summary>
		/// Overwrites every occurrence of <b>pf</b> under <b>comp</b> with the same-length <b>pr</b> <i>(<b>lfr</b> length)</i>
		/// and returns the number replaced.
		/// </summary>
		public static int ReplaceEqual(bool alwaysCopy, char* po, char* pd, int l, char* pf, char* pr, int lfr, Ordinal comp)
		{
			TextInfo t = Table(comp);
			if (t == null) return Comp.ReplaceEqual(alwaysCopy, po, null, pd, l, pf, pr, lfr, false);
			int o = Find(t, po, l, pf, lfr, false);
			if (o == -1)
			{
				if (alwaysCopy && po != pd && l > 0) General.Move(po, pd, l);
				return 0;
			}
			if (po != pd) General.Move(po, pd, l);
			int n = 0, i = 0;
			do
			{
				General.Copy(pr, pd + i + o, lfr);
				n++;
				i += o + lfr;
			} while ((o = Find(t, pd + i, l - i, pf, lfr, false)) != -1);
			return n;
		}

		/// <summary>
		/// Replaces every occurrence of <b>pf</b> under <b>comp</b> with the shorter <b>pr</b> <i>(<b>lr</b> length)</i>,
		/// compacting into <b>pd</b>, and returns the number replaced. <b>lFinal</b> is the final length.
		/// </summary>
		public static int ReplaceMinor(bool alwaysCopy, char* po, char* pd, int l, out int lFinal, char* pf, int lf, char* pr, int lr, bool noCopStack, Ordinal comp)
		{
			TextInfo t = Table(comp);
			if (t == null) return Comp.ReplaceMinor(alwaysCopy, po, null, pd, l, out lFinal, pf, lf, pr, lr, false, noCopStack);
			if (lr >= lf) throw new ArgumentException(Errors.LR_NO_MINOR_LF, "lf,lr");
			if (lr < 1) return Rewrite(t, alwaysCopy, po, pd, l, out lFinal, pf, lf, null, 0);
			return Rewrite(t, alwaysCopy, po, pd, l, out lFinal, pf, lf, pr, lr);
		}

		/// <summary>
		/// Overwrites with <b>r</b> every char that is one of the <b>lf</b> chars at <b>pf</b> under <b>comp</b> and
		/// returns how many were replaced. The length does not change.
		/// </summary>
		public static int ReplaceAny(bool alwaysCopy, char* po, char* pd, int l, char* pf, int lf, char r, Ordinal comp)
		{
			TextInfo t = Table(comp);
			if (t == null) return Comp.ReplaceAny(alwaysCopy, po, pd, l, pf, lf, r, false);
			int i = FindAny(t, po, l, pf, lf, false);
			if (i == -1)
			{
				if (alwaysCopy && po != pd && l > 0) General.Move(po, pd, l);
				return 0;
			}
			if (po != pd) General.Move(po, pd, l);
			int n = 0;
			for (; i < l; ++i)
			{
				if (InSet(t, pd[i], pf, lf))
				{
					pd[i] = r;
					n++;
				}
			}
			return n;
		}

		/// <summary>
		/// Replaces in place, with <b>r</b>, the blanks other than space, tab and line breaks
		/// (U+00A0 U+0085 U+1680 U+2000-U+200B U+2028 U+2029 U+202F U+3000), and returns how many.
		/// </summary>
		public static int ReplaceBlanks(char* p, int l, char r)
		{
			int n = 0;
			for (int i = 0; i < l; ++i)
			{
				switch (p[i])
				{
					case '\x00A0':
					case '\x0085':
					case '\x1680':
					case '\x2000':
					case '\x2001':
					case '\x2002':
					case '\x2003':
					case '\x2004':
					case '\x2005':
					case '\x2006':
					case '\x2007':
					case '\x2008':
					case '\x2009':
					case '\x200A':
					case '\x200B':
					case '\x2028':
					case '\x2029':
					case '\x202F':
					case '\x3000':
						p[i] = r;
						n++;
						break;
				}
			}
			return n;
		}

		/// <summary>
		/// Replaces in <b>s</b> every occurrence of <b>f</b> under <b>comp</b> with <b>r</b> (null is empty) and returns
		/// the number replaced; <b>s</b> is only reassigned when something was replaced.
		/// </summary>
		public static int Replace(ref string s, string f, string r, Ordinal comp, bool noCopStack)
		{
			int l, lf;
			if (s == null || f == null || (lf = f.Length) == 0 || (l = s.Length) < lf) return 0;
			int lr = r == null ? 0 : r.Length;
			fixed (char* ps = s, pf = f, pr = r)
			{
				Ints loc = Locations(null, 0, ps, l, pf, lf, noCopStack, comp);
				int n = loc == null ? 0 : loc.Length;
				if (n == 0) return 0;
				var res = new char[l + n * (lr - lf)];
				fixed (char* pd = res)
				{
					int ofi = 0, w = 0;
					for (int k = 0; k < n; ++k)
					{
						int at = loc[k];
						General.Copy(ps + ofi, pd + w, at - ofi);
						w += at - ofi;
						if (lr != 0) General.Copy(pr, pd + w, lr);
						w += lr;
						ofi = at + lf;
					}
					General.Copy(ps + ofi, pd + w, l - ofi);
				}
				s = new string(res);
				return n;
			}
		}

		#endregion

		#region helpers

		/// <summary>Comp's result when nothing matched: pd gets a copy only with alwaysCopy.</summary>
		static int NoMatch(bool alwaysCopy, char* po, char* pd, int l, out int lFinal)
		{
			if (po == pd) lFinal = l;
			else if (alwaysCopy && l > 0)
			{
				General.Move(po, pd, l);
				lFinal = l;
			}
			else lFinal = 0;
			return 0;
		}

		/// <summary>When pd starts inside the source, the source is moved to pd first, as Comp does, so the compaction runs in place.</summary>
		static char* Overlap(char* po, char* pd, int l)
		{
			if (pd > po && pd - po < l)
			{
				General.Move(po, pd, l);
				return pd;
			}
			return po;
		}

		/// <summary>
		/// No-case compaction shared by Remove and ReplaceMinor: each match of pf is dropped and,
		/// when lr is above 0, the shorter pr is written in its place.
		/// </summary>
		static int Rewrite(TextInfo t, bool alwaysCopy, char* po, char* pd, int l, out int lFinal, char* pf, int lf, char* pr, int lr)
		{
			int o = Find(t, po, l, pf, lf, false);
			if (o == -1) return NoMatch(alwaysCopy, po, pd, l, out lFinal);
			po = Overlap(po, pd, l);
			int r = 0, ofi = 0;
			lFinal = 0;
			do
			{
				if (o != 0)
				{
					General.Copy(po + ofi, pd + lFinal, o);
					lFinal += o;
				}
				if (lr > 0)
				{
					General.Copy(pr, pd + lFinal, lr);
					lFinal += lr;
				}
				ofi += o + lf;
				r++;
			} while ((o = Find(t, po + ofi, l - ofi, pf, lf, false)) != -1);
			o = l - ofi;
			if (o != 0)
			{
				General.Copy(po + ofi, pd + lFinal, o);
				lFinal += o;
			}
			return r;
		}

		#endregion
	}
}
