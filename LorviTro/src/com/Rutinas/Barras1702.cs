/*
 * Packs voucher type, point of sale and expiry date as ASCII digits into a 40-character buffer by
 * writing its characters in place through pointers, and draws a fixed 288-entry bar pattern into
 * 32-bit ARGB bitmaps. Character 39 acts as a state marker: Valido is true only while it holds a
 * code of 48 ('0') or more, and every Limpiar overload writes a smaller value there. GenerarImagen
 * checks its arguments, works out margins, an optional caption band and scaling, fills the
 * background, calls Render for the bars and pastes a rendered caption of the buffer below them.
 * Render may run the registration check in Proteccion and then draw nothing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Txt;
using LorviTro.Uti;
using LorviTro.Img;

namespace LorviTro.com.Rutinas {
  public unsafe sealed partial class Barras1702 {
    const int code0 = 12;
    const int code1 = 17;
    const int code2 = 18;
    const int code3 = 3;
    const int code4 = 20;
    const int code5 = 5;
    const int code6 = 6;
    const int code7 = 24;
    const int code8 = 9;
    /// <summary>
    /// Used as the divisor 10 when splitting numbers into decimal digits.
    /// </summary>
    const int code9 = 10;
    /// <summary>
    /// Number of modules in bcBools; Render stretches them across whatever width it is given.
    /// </summary>
    const int codeW = 288;

    /// <summary>
    /// One flag per module: true draws the foreground colour, false the background.
    /// </summary>
    readonly bool[] bcBools;
    string codigo;

    public Barras1702() {
      // Modules 0, 2, 284, 285 and 287 are set here; all others stay false.
      bcBools = new bool[codeW];
      bcBools[0] = true;
      bcBools[2] = true;
      bcBools[284] = true;
      bcBools[285] = true;
      bcBools[287] = true;

      // Mutables.Create supplies the 40-character string that the code below writes into in place
      // through fixed pointers, so every reader of codigo sees those writes.
      codigo = Mutables.Create(40);

      // Indices 31 and 32 get codes 50 and 48, the digits 2 and 0; no Limpiar overload writes to
      // those two indices.
      fixed (char* ptr = codigo) {
        *(ushort*)((byte*)ptr + (31) * sizeof(char)) = (ushort)(50);
        *(ushort*)((byte*)ptr + (32) * sizeof(char)) = (ushort)(48);
      }
    }
    /// <summary>
    /// Same as the default constructor followed by Limpiar, so it throws on the same out-of-range
    /// arguments.
    /// </summary>
    public Barras1702(DateTime venc, int pv, int tc) : this() {
      Limpiar(venc, pv, tc);
    }

    public bool Valido {
      get {
        // Any code of 48 or more at index 39 counts as valid; the codes 0, 22, 23 and 30 written
        // by the Limpiar methods do not.
        return (codigo[(39)] >= 48);
      }
    }

    public string Codigo {
      get {
        return ObtenerCodigo(null, false);
      }
    }

    /// <summary>
    /// Zeroes the marker and reports whether the code was valid before the call.
    /// </summary>
    public unsafe bool Limpiar() {
      fixed (char* ptr = codigo) {
        bool ret = *(ushort*)((byte*)ptr + (39) * sizeof(char)) >= 48;
        *(ushort*)((byte*)ptr + (39) * sizeof(char)) = (ushort)(0);
        return ret;
      }
    }

    /// <summary>
    /// When the code is valid, the marker becomes 23 and true is returned. Otherwise the old marker
    /// is ANDed with 23, so 22 stays 22, 30 becomes 22 and 0 stays 0, and false is returned.
    /// </summary>
    public unsafe bool LimpiarCai() {
      fixed (char* ptr = codigo) {
        if (*(ushort*)((byte*)ptr + (39) * sizeof(char)) >= 48) {
          *(ushort*)((byte*)ptr + (39) * sizeof(char)) = (ushort)(23);
          return true;
        }
        else {
          *(ushort*)((byte*)ptr + (39) * sizeof(char)) = (ushort)(*(ushort*)((byte*)ptr + (39) * sizeof(char)) & 23);
          return false;
        }
      }
    }
    /// <summary>
    /// Like LimpiarCai but with 30. An invalid marker is ANDed with 30, so both 22 and 23 become
    /// 22.
    /// </summary>
    public unsafe bool LimpiarCuit() {
      fixed (char* ptr = codigo) {
        if (*(ushort*)((byte*)ptr + (39) * sizeof(char)) >= 48) {
          *(ushort*)((byte*)ptr + (39) * sizeof(char)) = (ushort)(30);
          return true;
        }
        else {
          *(ushort*)((byte*)ptr + (39) * sizeof(char)) = (ushort)(*(ushort*)((byte*)ptr + (39) * sizeof(char)) & 30);
          return false;
        }
      }
    }

    /// <summary>
    /// Writes the type, point-of-sale and expiry digits, sets the marker to 22 and returns whether
    /// the code was valid before the call. Checks run in the order tc, pv, venc. An exception
    /// therefore leaves the digits of earlier arguments already written, while the marker keeps its
    /// old value.
    /// </summary>
    public unsafe bool Limpiar(DateTime venc, int pv, int tc) {
      fixed (char* ptr = codigo) {
        bool ret = *(ushort*)((byte*)ptr + (39) * sizeof(char)) >= 48;

        // Two-digit types write tens and units at 11 and 12, so 47 gives '4','7'. One-digit types
        // get a leading '0', so 6 gives '0','6'.
        if (tc > 9) {
          if (tc > 99) {
            throw new ArgumentOutOfRangeException("tc", tc, RutLiterales.TC_NO_VALIDO);
          }
          *(ushort*)((byte*)ptr + (11) * sizeof(char)) = (ushort)(tc / code9 + 48);
          *(ushort*)((byte*)ptr + (12) * sizeof(char)) = (ushort)(tc % code9 + 48);
        }
        else {
          if (tc < 1) {
            throw new ArgumentOutOfRangeException("tc", tc, RutLiterales.TC_NO_VALIDO);
          }
          *(ushort*)((byte*)ptr + (11) * sizeof(char)) = (ushort)(48);
          *(ushort*)((byte*)ptr + (12) * sizeof(char)) = (ushort)((tc + 48));
        }

        if (pv < 1 || pv > 9998) {
          throw new ArgumentOutOfRangeException("pv", pv, RutLiterales.PV_NO_VALIDO);
        }

        // Splits pv into four digits at 13 to 16 by repeated division. For 1234 it writes '1' and
        // keeps 234, then writes '2', '3' and finally '4'; 57 gives '0','0','5','7'.
        int np;
        np = (pv / 1000);
        *(ushort*)((byte*)ptr + (13) * sizeof(char)) = (ushort)(np + 48);
        if (np != 0) {
          pv -= np * 1000;
        }
        np = (pv / 100);
        *(ushort*)((byte*)ptr + (14) * sizeof(char)) = (ushort)(np + 48);
        if (np != 0) {
          pv -= np * 100;
        }
        np = (pv / code9);
        *(ushort*)((byte*)ptr + (15) * sizeof(char)) = (ushort)(np + 48);
        if (np != 0) {
          pv -= np * code9;
        }

        *(ushort*)((byte*)ptr + (16) * sizeof(char)) = (ushort)((pv + 48));

        int v = venc.Year;
        // Limiting years to 2005 through 2099 keeps the year minus 2000 within two digits, which
        // are written at 33 and 34.
        if (v < 2005 || v > 2099) {
          throw new ArgumentOutOfRangeException("venc", venc, RutLiterales.VENCIMIENTO_NO_VALIDO);
        }

        v -= 2000;
        *(ushort*)((byte*)ptr + (33) * sizeof(char)) = (ushort)((v / code9 + 48));
        *(ushort*)((byte*)ptr + (34) * sizeof(char)) = (ushort)((v % code9 + 48));

        // Month and day each take two digits, at 35-36 and 37-38, with a leading zero below 10. A
        // month of 11 gives '1','1' and a day of 5 gives '0','5'.
        v = venc.Month;
        if (v > 9) {
          *(ushort*)((byte*)ptr + (35) * sizeof(char)) = (ushort)(49);
          *(ushort*)((byte*)ptr + (36) * sizeof(char)) = (ushort)((v + 48 - 10));
        }
        else {
          *(ushort*)((byte*)ptr + (35) * sizeof(char)) = (ushort)(48);
          *(ushort*)((byte*)ptr + (36) * sizeof(char)) = (ushort)((v + 48));
        }

        v = venc.Day;
        if (v > 9) {
          *(ushort*)((byte*)ptr + (37) * sizeof(char)) = (ushort)((v / code9 + 48));
          *(ushort*)((byte*)ptr + (38) * sizeof(char)) = (ushort)((v % code9 + 48));
        }
        else {
          *(ushort*)((byte*)ptr + (37) * sizeof(char)) = (ushort)(48);
          *(ushort*)((byte*)ptr + (38) * sizeof(char)) = (ushort)((v + 48));
        }

        *(ushort*)((byte*)ptr + (39) * sizeof(char)) = (ushort)(22);

        return ret;
      }
    }

    /// <summary>
    /// Returns null, without drawing, when the code is not valid. Otherwise it returns an
    /// anchoTotalFinal by altoTotalFinal bitmap owned by the caller. When sizeTotal is not null, it
    /// receives anchoBc and the computed altoTotal.
    /// </summary>
    public unsafe Bitmap GenerarImagen(int ancho, int alto, int margen, int margenV, double propText, int alinear, string fName, FontStyle fStyle, SolidBrush brush, int anchoTotalFinal, int altoTotalFinal, float resX, float resY, bool nTransp, bool fBlanco, bool cbNegro, int dummy, object origen, Size* sizeTotal) {

      // propText must lie in 0..1 and needs a non-empty font name when it is nonzero. alinear must
      // be -1, 0 or 1, and bar sizes under 9 pixels are rejected.
      if (alto < 9 || ancho < 9 || altoTotalFinal < 0 || anchoTotalFinal < 0 || margen < 0 || margenV < 0 || propText < 0d || propText > 1d || (propText != 0d && fName.Length == 0) || resX < 0f || resY < 0f || alinear > 1 || alinear < -1) {
        throw new Exception(Errors.INVALID_PARAMETER);
      }

      if (!Valido) {
        return null;
      }

      // Second font handed to the text renderer: Courier New when fName is Arial, and Arial
      // otherwise.
      string fNameCpy = (fName == ImgLiterals.ARIAL) ? ImgLiterals.COURIER_NEW : ImgLiterals.ARIAL;

      int b;
      // An opaque white background (~0 is 0xFFFFFFFF) forces nTransp off. Otherwise the background
      // is white with zero alpha.
      if (fBlanco) {
        nTransp = false;
        b = ~0;
      }
      else {
        b = (0x00ffffff);
      }


      // 0 minus 0x01000000 wraps to 0xFF000000, which is opaque black. Otherwise the bars take the
      // brush colour.
      int c = cbNegro ? ((0x00000000) - (0x01000000)) : brush.Color.ToArgb();

      int anchoBc, altoTotal, anchoTexto, altoCodigo, altoEspacio, anchoCod, altoCod, altoEspCod, MargenX, MargenY, MargenV2;

      // Margins count on both sides, so a margen of 10 adds 20 to the width. Here margenV adds
      // height only when margen is nonzero.
      if (margen != 0) {
        MargenX = margen + margen;
        MargenY = margenV + margenV;
        anchoBc = ancho + MargenX;
        altoTotal = alto + MargenY;
      }
      else {
        MargenX = 0;
        MargenY = 0;
        anchoBc = ancho;
        altoTotal = alto;
      }

      // The caption band height is derived from its width. At ancho 400 and propText 0.5 the text
      // is 200 wide and 200/40+1 = 6 high, with a gap of 6/4+1 = 2, adding 8 to altoTotal.
      if (propText != 0d) {
        anchoTexto = (propText == 1d) ? ancho : Convert.ToInt32(ancho * propText);
        altoCodigo = anchoTexto / 40 + 1;
        altoEspacio = (altoCodigo >> 2) + 1;
        altoTotal += altoEspacio + altoCodigo;
      }
      else {
        anchoTexto =
        altoCodigo =
        altoEspacio = 0;
      }

      double scale;

      // A requested final size switches to scaled layout. Calc.Scale returns the factor and may
      // change both final sizes through ref.
      if (anchoTotalFinal != 0 || altoTotalFinal != 0) {
        scale = Calc.Scale(anchoBc, altoTotal, ref anchoTotalFinal, ref altoTotalFinal);

        // After scaling, MargenX and MargenV2 hold the total horizontal and vertical margins and
        // MargenY holds the top offset; the vertical margin reuses the scaled margen. The final
        // size is grown one pixel past the margins, so some bar area always remains.
        if (margen != 0) {
          margen = Calc.Scale(margen, scale, true, true);
          MargenX = (margen << 1);

          if (anchoTotalFinal <= MargenX) {
            anchoTotalFinal = MargenX + 1;
          }

          if (margenV != 0) {
            MargenY = margen;
            MargenV2 = MargenX;

            if (altoTotalFinal <= MargenV2) {
              altoTotalFinal = MargenV2 + 1;
            }
          }
          else {
            MargenY = 0;
            MargenV2 = 0;
          }
        }
        else {
          MargenX = 0;
          MargenY = 0;
          MargenV2 = 0;
        }

        // Scales the caption band and again enlarges the final size so that margins plus caption
        // never fill it.
        if (propText != 0d) {
          anchoCod = Calc.Scale(anchoTexto, scale, true, true);
          altoCod = Calc.Scale(altoCodigo, scale, true, true);
          altoEspCod = Calc.Scale(altoEspacio, scale, true, true);

          if (anchoTotalFinal <= MargenX + anchoCod) {
            anchoTotalFinal = MargenX + anchoCod + 1;
          }
          if (altoTotalFinal <= MargenV2 + altoCod + altoEspCod) {
            altoTotalFinal = MargenV2 + altoCod + altoEspCod + 1;
          }
        }
        else {
          anchoCod =
          altoCod =
          altoEspCod = 0;
        }
      }
      else {
        // Unscaled layout: the final size is the layout size, MargenV2 is the total vertical
        // margin and MargenY is the top one.
        scale = 1d;
        anchoTotalFinal = anchoBc;
        altoTotalFinal = altoTotal;
        anchoCod = anchoTexto;
        altoCod = altoCodigo;
        altoEspCod = altoEspacio;
        MargenV2 = MargenY;
        MargenY = MargenV2 >> 1;
      }

      Bitmap bmpTxt = null;
      if (propText != 0d) {

        // Renders the code text at the caption width, then replaces the estimated band with the
        // real text height plus a gap of 20% of it. With a final height of 100, an estimated band
        // of 2+6 and a 10-pixel text, the gap is 2 and the height becomes 100 - (8 - 12) = 104.
        bmpTxt = ImgUtil.RenderTextLine(codigo, fName, fNameCpy, fStyle, brush, anchoCod, (b == ~0) ? ImgUtil.White : ImgUtil.Transparent, nTransp);
        altoEspacio = Calc.Scale(bmpTxt.Height, 0.2d, true, true);
        altoCodigo = altoTotalFinal;
        altoTotalFinal -= (altoEspCod + altoCod - (altoEspacio + bmpTxt.Height));
        altoCod = bmpTxt.Height;
        altoEspCod = altoEspacio;

        if (scale != 1d) {
          altoTotal = Calc.Scale(altoTotal, ((double)altoTotalFinal / (double)altoCodigo), true, true);
        }
        else {
          altoTotal = altoTotalFinal;
        }
      }

      if (sizeTotal != null) {
        (*sizeTotal).Width = anchoBc;
        (*sizeTotal).Height = altoTotal;
      }

      // nTransp is reused here. When it is true, Int32.MaxValue + 1 wraps to Int32.MinValue in an
      // unchecked context, so Render's width test passes for any width and its registration check
      // always runs. Otherwise the check runs only for an invalid code.
      nTransp = dummy < ancho;

      Bitmap bmp;
      Rectangle rect;
      BitmapData bmpData;
      int* pbm;
      int Stride;
      int pos;
      // Offsets below multiply rows by anchoTotalFinal, which equals the stride in ints because a
      // 32-bit ARGB row is exactly four bytes per pixel.
      bmp = new Bitmap(anchoTotalFinal, altoTotalFinal, PixelFormat.Format32bppArgb);
      if (resX != 0f) {
        bmp.SetResolution(resX, resY);
      }
      rect = new Rectangle(0, 0, anchoTotalFinal, altoTotalFinal);
      bmpData = bmp.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
      pbm = (int*)bmpData.Scan0;
      Stride = bmpData.Stride;

      ImgGeneral.FillArgb32(b, pbm, Stride, anchoTotalFinal, altoTotalFinal);

      // The bar area is the full width minus both horizontal margins. It starts margen pixels in
      // and MargenY rows down, and takes the height left above the caption band.
      ancho = anchoTotalFinal - MargenX;
      pos = margen + (anchoTotalFinal * MargenY);
      alto = altoTotalFinal - (MargenV2 + altoCod + altoEspCod);

      this.Render(pbm + pos, Stride, ancho, alto, c, b, Int32.MaxValue + (nTransp ? 1 : -1), origen);

      if (bmpTxt != null) {
        // alinear 1 aligns the caption right and -1 aligns it left; any other value centres it
        // within the bar width. The caption sits altoEspCod rows below the bars.
        switch (alinear) {
          case 1:
            pos = margen + (ancho - anchoCod) + (anchoTotalFinal * (MargenY + alto + altoEspCod));
            break;
          case -1:
            pos = margen + (anchoTotalFinal * (MargenY + alto + altoEspCod));
            break;
          default:
            pos = margen + ((ancho - anchoCod) >> 1) + (anchoTotalFinal * (MargenY + alto + altoEspCod));
            break;
        }

        rect.Width = anchoCod;
        rect.Height = altoCod;
        // Copies anchoCod by altoCod caption pixels into the still-locked target, then disposes of
        // the caption bitmap.
        BitmapData bmpData2 = bmpTxt.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        ImgGeneral.Bitmap32Copy((int*)bmpData2.Scan0, pbm + pos, bmpData2.Stride, Stride, anchoCod, altoCod);
        bmpTxt.UnlockBits(bmpData2);
        bmpTxt.Dispose();
      }
      bmp.UnlockBits(bmpData);

      return bmp;
    }

    /// <summary>
    /// Fills an h-row block at pbm with the bar pattern stretched to w pixels, using negro for set
    /// modules and blanco for the rest. dummy and origen feed the registration check.
    /// </summary>
    public void Render(int* pbm, int stride, int w, int h, int negro, int blanco, int dummy, object origen) {
      // A width above dummy, or an invalid code, triggers Proteccion.VerificarRegistro. Drawing
      // then continues only if the code is valid and dummy comes back as 160 or 161.
      if (w > dummy || !Valido) {
        if (origen == null) {
          origen = this;
        }
        string v1 = null, v2 = null;
        Proteccion.VerificarRegistro(Proteccion.GenerarDummys(&dummy), &dummy, origen, ref v1, ref v2);
        if (!Valido || (dummy != 160 && dummy != 161)) {
          return;
        }
      }

      // Each module is repeated overlap pixels wide, where overlap is w/288 rounded up. For w =
      // 600 that gives 3 and a row of 864 pixels.
      int overlap = w / codeW, overlapCur = overlap * codeW, curW = 0, i, curPt;
      if (overlapCur != w) {
        overlapCur += codeW;
        overlap++;
      }
      // The row is allocated on the stack, so its size grows with w.
      int* argbMem = stackalloc int[overlapCur];

      fixed (bool* bcBoolsPtr = bcBools) {
        while (curW < overlap) {
          curPt = curW;
          // Module i fills pixels i*overlap + curW for every curW, a run of overlap pixels. Each
          // bool is read as one byte, with nonzero meaning true.
          for (i = 0; i < codeW; i++) {
            argbMem[curPt] = *((sbyte*)bcBoolsPtr + i) != 0 ? negro : blanco;
            curPt += overlap;
          }
          curW++;
        }
      }

      // When the repeated row is wider than w, GDI+ scales it down to w pixels. The result is
      // copied back over the start of the same stack buffer.
      if (overlapCur != w) {
        using (Bitmap bmp = new Bitmap(w, 1, PixelFormat.Format32bppArgb))
        using (Graphics g = ImgUtil.GetGraphics(bmp, false, Color.Empty)) {
          // Wraps the stack row without copying, with a stride of four bytes per pixel. It is
          // disposed before the buffer goes out of scope.
          using (Bitmap bmp2 = new Bitmap(overlapCur, 1, overlapCur << 2, PixelFormat.Format32bppArgb, new IntPtr(argbMem))) {
            Rectangle rect = new Rectangle(0, 0, w, 1);
            g.DrawImage(bmp2, rect, new Rectangle(0, 0, overlapCur, 1), GraphicsUnit.Pixel);
            BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            General.Copy((int*)bmpData.Scan0, argbMem, w);
            bmp.UnlockBits(bmpData);
          }
        }
      }

      // Hands the single row, with the target's stride and size, to ImgGeneral.FillArgb32.
      ImgGeneral.FillArgb32(argbMem, pbm, stride, w, h);
    }
      /// <summary>
    /// Wide-element patterns of the digits 0 to 9 (bit i set = element i wide).
    /// </summary>
    static readonly int[] codes = { code0, code1, code2, code3, code4, code5, code6, code7, code8, code9 };

    // While the code is not valid, the marker at index 39 holds one bit per field already written;
    // with all five the check digit is computed. Limpiar leaves 22 (type, point of sale and date),
    // LimpiarCuit 30 (all but the CUIT) and LimpiarCai 23 (all but the CAI).
    const int bitCuit = 1, bitTc = 2, bitPv = 4, bitCai = 8, bitVenc = 16, bitsTodos = 31;

    /// <summary>
    /// The 40-digit code, or an empty string while the code is not valid. With copia a new string
    /// is returned, since the buffer itself changes in place; a destino given gets the code
    /// appended.
    /// </summary>
    public string ObtenerCodigo(SB destino, bool copia) {
      if (!Valido) {
        return Others.Empty;
      }
      if (destino != null) {
        destino.Append(codigo);
      }
      return copia ? string.Copy(codigo) : codigo;
    }

    public string CUIT {
      get { return Tiene(bitCuit) ? codigo.Substring(0, 11) : Others.Empty; }
    }

    public string CAI {
      get { return Tiene(bitCai) ? codigo.Substring(17, 14) : Others.Empty; }
    }

    public int TC {
      get { return Tiene(bitTc) ? Numero(11, 2) : 0; }
    }

    public int PV {
      get { return Tiene(bitPv) ? Numero(13, 4) : 0; }
    }

    public DateTime Vencimiento {
      get { return Tiene(bitVenc) ? new DateTime(2000 + Numero(33, 2), Numero(35, 2), Numero(37, 2)) : DateTime.MinValue; }
    }

    bool Tiene(int bit) {
      return codigo[39] >= 48 || (codigo[39] & bit) != 0;
    }

    int Numero(int pos, int len) {
      return Numero(codigo, pos, len);
    }

    static int Numero(string s, int pos, int len) {
      int n = 0;
      for (int i = pos; i < pos + len; i++) {
        n = n * 10 + (s[i] - 48);
      }
      return n;
    }

    /// <summary>
    /// Takes a whole code of 39 digits (the 40th is computed) or 40 (the 40th is verified). An
    /// empty text or one with other characters than digits (such as the window's placeholder) is a
    /// FormatError, other digits counts or invalid fields are ItemNotFound, and a
    /// wrong CUIT or final check digit is ChecksumError; a refused code leaves the stored one.
    /// </summary>
    public ValidateResult Setear(string nuevo) {
      if (nuevo == null || nuevo.Length == 0 || !Digitos(nuevo, 0, nuevo.Length)) {
        return ValidateResult.FormatError;
      }
      int n = nuevo.Length;
      if ((n != 39 && n != 40) || nuevo[31] != '2' || nuevo[32] != '0') {
        return ValidateResult.ItemNotFound;
      }
      fixed (char* pn = nuevo) {
        int tc = Numero(nuevo, 11, 2), pv = Numero(nuevo, 13, 4);
        int anio = 2000 + Numero(nuevo, 33, 2), mes = Numero(nuevo, 35, 2), dia = Numero(nuevo, 37, 2);
        if (tc < 1 || pv < 1 || pv > 9998 || anio < 2005 || mes < 1 || mes > 12 || dia < 1 || dia > DateTime.DaysInMonth(anio, mes)) {
          return ValidateResult.ItemNotFound;
        }
        int digito = DigitoVerificador(pn);
        if (DigitoCuit(pn) != pn[10] - 48 || (n == 40 && pn[39] - 48 != digito)) {
          return ValidateResult.ChecksumError;
        }
        if (Valido && string.CompareOrdinal(codigo, 0, nuevo, 0, 39) == 0) {
          return ValidateResult.NoChanged;
        }
        fixed (char* ptr = codigo) {
          General.Copy(pn, ptr, 39);
          ptr[39] = (char)(digito + 48);
          ArmarBarras(ptr);
        }
      }
      return ValidateResult.Changed;
    }

    /// <summary>
    /// An empty text is a FormatError, anything but 11 digits ItemNotFound and a wrong check digit
    /// ChecksumError; each of them clears the CUIT through LimpiarCuit.
    /// </summary>
    public ValidateResult SetearCuit(string cuit) {
      ValidateResult ret;
      if (cuit == null || cuit.Length == 0) {
        ret = ValidateResult.FormatError;
      }
      else if (cuit.Length != 11 || !Digitos(cuit, 0, 11)) {
        ret = ValidateResult.ItemNotFound;
      }
      else {
        fixed (char* pc = cuit) {
          if (DigitoCuit(pc) != pc[10] - 48) {
            ret = ValidateResult.ChecksumError;
          }
          else {
            return Escribir(cuit, 0, bitCuit);
          }
        }
      }
      LimpiarCuit();
      return ret;
    }

    /// <summary>
    /// Like SetearCuit for the 14 digits of the CAI, which have no check digit.
    /// </summary>
    public ValidateResult SetearCai(string cai) {
      ValidateResult ret;
      if (cai == null || cai.Length == 0) {
        ret = ValidateResult.FormatError;
      }
      else if (cai.Length != 14 || !Digitos(cai, 0, 14)) {
        ret = ValidateResult.ItemNotFound;
      }
      else {
        return Escribir(cai, 17, bitCai);
      }
      LimpiarCai();
      return ret;
    }

    /// <summary>
    /// Types outside 1-99 throw as in Limpiar.
    /// </summary>
    public ValidateResult SetearTC(int tc) {
      if (tc < 1 || tc > 99) {
        throw new ArgumentOutOfRangeException("tc", tc, RutLiterales.TC_NO_VALIDO);
      }
      return Escribir(tc.ToString("00", Texts.CulInfoInvariant), 11, bitTc);
    }

    /// <summary>
    /// Points of sale outside 1-9998 throw as in Limpiar.
    /// </summary>
    public ValidateResult SetearPV(int pv) {
      if (pv < 1 || pv > 9998) {
        throw new ArgumentOutOfRangeException("pv", pv, RutLiterales.PV_NO_VALIDO);
      }
      return Escribir(pv.ToString("0000", Texts.CulInfoInvariant), 13, bitPv);
    }

    /// <summary>
    /// Years outside 2005-2099 throw as in Limpiar; only the date part is kept.
    /// </summary>
    public ValidateResult SetearVencimiento(DateTime venc) {
      if (venc.Year < 2005 || venc.Year > 2099) {
        throw new ArgumentOutOfRangeException("venc", venc, RutLiterales.VENCIMIENTO_NO_VALIDO);
      }
      return Escribir(venc.ToString("yyMMdd", Texts.CulInfoInvariant), 33, bitVenc);
    }

    /// <summary>
    /// Writes the digits of one field at pos, unless the field already holds them, and marks the
    /// field; a valid code, or one whose fields are now all written, gets its check digit and
    /// bar pattern computed again. Changed means a valid code changed; a field stored while others
    /// are missing is Validated.
    /// </summary>
    ValidateResult Escribir(string digitos, int pos, int bit) {
      if (Tiene(bit) && string.CompareOrdinal(codigo, pos, digitos, 0, digitos.Length) == 0) {
        return ValidateResult.NoChanged;
      }
      fixed (char* ptr = codigo, pd = digitos) {
        General.Copy(pd, ptr + pos, digitos.Length);
        int marca = ptr[39];
        if (marca >= 48 || (marca | bit) == bitsTodos) {
          ptr[39] = (char)(DigitoVerificador(ptr) + 48);
          ArmarBarras(ptr);
        }
        else {
          ptr[39] = (char)(marca | bit);
          return ValidateResult.Validated;
        }
      }
      return ValidateResult.Changed;
    }

    static bool Digitos(string s, int pos, int len) {
      for (int i = pos; i < pos + len; i++) {
        if (s[i] < '0' || s[i] > '9') {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// The modulo-11 check digit of the CUIT at p (weights 5,4,3,2,7,6,5,4,3,2 over its first ten
    /// digits), or -1 where the remainder leaves no digit.
    /// </summary>
    static int DigitoCuit(char* p) {
      int suma = 0;
      for (int i = 0; i < 10; i++) {
        suma += (p[i] - 48) * (i < 4 ? 5 - i : 11 - i);
      }
      int r = 11 - suma % 11;
      return r == 11 ? 0 : (r == 10 ? -1 : r);
    }

    /// <summary>
    /// The modulo-10 check digit of the first 39 digits: odd positions count three times, even
    /// positions once, and the digit brings the sum to a multiple of 10.
    /// </summary>
    static int DigitoVerificador(char* p) {
      int suma = 0;
      for (int i = 0; i < 39; i++) {
        suma += (p[i] - 48) * ((i & 1) == 0 ? 3 : 1);
      }
      return (10 - suma % 10) % 10;
    }

    /// <summary>
    /// Fills modules 4 to 283 with the 40 digits as interleaved 2 of 5, 14 modules per pair: the
    /// first digit of a pair gives the bars, the second the spaces, a wide element two modules.
    /// </summary>
    void ArmarBarras(char* p) {
      int m = 4;
      for (int i = 0; i < 40; i += 2) {
        int barras = codes[p[i] - 48], espacios = codes[p[i + 1] - 48];
        for (int e = 0; e < 5; e++) {
          int w = ((barras >> e) & 1) + 1;
          while (w-- > 0) {
            bcBools[m++] = true;
          }
          w = ((espacios >> e) & 1) + 1;
          while (w-- > 0) {
            bcBools[m++] = false;
          }
        }
      }
    }
  }
}
