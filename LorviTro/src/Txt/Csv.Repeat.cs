/*
 * Builds CSV text from a jagged array of rows in three passes over the same data. The first pass
 * counts the fields, separators and line ends of each row. The second decides which fields need
 * quoting and adds their extra chars to the total. The third writes into a string reserved at that
 * total. Two scratch buffers link the passes: one int per row holding its field count, and one
 * byte per field flagging whether it is quoted.
 */
using System;

namespace LorviTro.Txt
{
  public static class Csv
  {
    #region Text

    /// <summary>
    /// iQuote and fQuote open and close a quoted field and may be the same char; repCrLf replaces
    /// each CR, LF or CR LF inside a field. With commText, fields that Validate.IsNumber rejects
    /// are quoted, and empty fields become an empty quoted pair. Every written row, including the
    /// last, ends with a line end.
    /// </summary>
    public static unsafe string CreateCsv(string[][] csv, char sep, char iQuote, char fQuote, char repCrLf, bool commText, bool decimalDot, bool allowBool, bool unix, bool ignoreEmpty)
    {
      int r = csv.Length;
      if (r == 0)
        return Lit.Others.Empty;
      Mem.Heap nl = new Mem.Heap(r * sizeof(int), true);
      int* nlp = (int*)nl.Pointer;
      int i = 0, j = 0, eol = unix ? 1 : 2;
      for (int c = 0, n; c != r; ++c)
      {
        string[] fila = csv[c];
        if ((n = fila == null ? 0 : fila.Length) != 0)
        {
          nlp[c] = n;
          i += n;
          // A row of n fields needs n - 1 separators plus its line end, so a 3-field row on
          // Windows reserves 2 + 2 = 4 chars before any content.
          j += n + eol - 1;
        }
        else if (!ignoreEmpty)
          j += eol;
      }
      // j can still be 0 here only when every row is empty and ignoreEmpty is set.
      if (j == 0)
      {
        nl.Dispose();
        return Lit.Others.Empty;
      }
      if (sep == iQuote || sep == fQuote || sep == repCrLf || iQuote == repCrLf || fQuote == repCrLf || sep == '\r' || sep == '\n' || iQuote == '\r' || iQuote == '\n' || fQuote == '\r' || fQuote == '\n' || repCrLf == '\r' || repCrLf == '\n')
        throw new FormatException(Lit.Errors.CSV_ITEMS);
      Mem.Heap b = new Mem.Heap(i, true);
      byte* bp = (byte*)b.Pointer;
      i = -1;
      for (int c = 0, n; c != r; ++c)
      {
        int k, v;
        if ((n = nlp[c]) != 0)
        {
          string[] fila = csv[c];
          for (k = 0; k != n; )
          {
            i++;
            string item = fila[k++];
            v = item == null ? 0 : item.Length;
            if (v != 0)
            {
              fixed (char* p = item)
              {
                if (Mem.Comp.Exist(p, v, sep) || (commText && !Validate.IsNumber(true, p, v, decimalDot, allowBool)))
                {
                  // A field already wrapped in iQuote and fQuote is written as is, with no added
                  // quotes or doubling; a one-char field never counts as wrapped.
                  if (v == 1 || *p != iQuote || p[v - 1] != fQuote)
                  {
                    bp[i] = 1;
                    // Example: for the Unix row a and b,c, the first pass gives j = 2; a adds 1,
                    // and b,c adds 2 quotes plus 3 chars, so j = 8, which matches a,"b,c" plus LF.
                    j += 2;
                    for (int w = 0; w != v; w++) if (p[w] == iQuote || p[w] == fQuote) j++;
                  }
                }
              }
              j += v;
            }
            else if (commText)
              j += 2;
          }
        }
      }
      string t = Mutables.Create(j);
      i = -1;
      int q = 0;
      char ch;
      fixed (char* tp = t)
      {
        for (int c = 0, n; c != r; ++c)
        {
          int k, v, e;
          if ((n = nlp[c]) != 0)
          {
            string[] fila = csv[c];
            for (k = 0; k != n; )
            {
              i++;
              string item = fila[k];
              v = item == null ? 0 : item.Length;
              if (v != 0)
              {
                fixed (char* p = item)
                {
                  if (bp[i] == 1)
                    tp[q++] = iQuote;
                  for (e = 0; e != v; e++)
                  {
                    switch (ch = p[e])
                    {
                      case '\n':
                        tp[q++] = repCrLf;
                        break;
                      case '\r':
                        tp[q++] = repCrLf;
                        // A CR followed by LF collapses into one repCrLf, so the text written can
                        // be shorter than the reserved count.
                        if (e + 1 != v && p[e + 1] == '\n')
                          e++;
                        break;
                      default:
                        tp[q++] = ch;
                        // Inside a quoted field each quote char is written twice, matching the
                        // extra count added in the second pass.
                        if (bp[i] == 1 && (ch == iQuote || ch == fQuote)) tp[q++] = ch;
                        break;
                    }
                  }
                  if (bp[i] == 1)
                    tp[q++] = fQuote;
                }
              }
              else if (commText)
              {
                tp[q++] = iQuote;
                tp[q++] = fQuote;
              }
              if (++k == n)
                break;
              tp[q++] = sep;
            }
            if (unix)
              tp[q++] = '\n';
            else
            {
              *(int*)(tp + q) = '\r' | '\n' << 16;
              // The int store above writes CR then LF in one step, since the low half (0x0D) lands
              // first in little-endian memory; q then moves past both chars.
              q += 2;
            }
          }
          else if (!ignoreEmpty)
          {
            if (unix)
              tp[q++] = '\n';
            else
            {
              *(int*)(tp + q) = '\r' | '\n' << 16;
              q += 2;
            }
          }
        }
        // When CR LF pairs collapsed, q is less than j, so the int just before the first char,
        // where the runtime keeps the string length, is set to q to drop the unused tail.
        if (j != q)
          *((int*)tp - 1) = q;
      }
      nl.Dispose();
      b.Dispose();
      return t;
    }
    #endregion Text
  }
}
