using System;

using LorviTro.Lit;
using LorviTro.Txt;
using LorviTro.Uti;

namespace LorviTro.Mem {
    /// <summary>
    /// Estructura productiva de Punteros
    /// </summary>
    public struct PByte : IComparable<PByte>, IEquatable<PByte>
    {
        /// <summary>
        /// Puntero
        /// </summary>
        public unsafe byte* Pointer;
        /// <summary>
        /// Longitud
        /// </summary>
        public int Length;
        /// <summary>
        /// Puntero y Longitud nula
        /// </summary>
        public static readonly PByte Zero = default(PByte);
        /// <summary>
        /// Puntero y longitud
        /// </summary>
        /// <param name="p">Puntero</param>
        /// <param name="l">Longitud</param>
        public unsafe PByte(byte* p, int l) {
            // Builds a view over existing memory and copies nothing; the caller must keep the
            // buffer alive and pinned for as long as the view is used.
            Pointer = p;
            Length = l;
        }
        /// <summary>
        /// PByte
        /// </summary>
        /// <param name="pByte">PByte</param>
        /// <param name="i">Inicio</param>
        /// <param name="l">Longitud</param>
        public unsafe PByte(PByte pByte, int i, int l) {
            // No bounds check: i and l must stay inside pByte, or the view points past its buffer.
            Pointer = pByte.Pointer + i;
            Length = l;
        }
        /// <summary>
        /// Quitar comillas simples/dobles.
        /// </summary>
        /// <param name="p">Puntero</param>
        /// <param name="l">Longitud</param>
        /// <param name="mode">Modo de operación</param>
        /// <param name="afterTrimL">¿Se recortará el lado izquierdo del texto? (<code>true</code> o <code>false</code>)</param>
        /// <param name="afterTrimR">¿Se recortará el lado derecho del texto? (<code>true</code> o <code>false</code>)</param>
        /// <param name="lat1">Ubicación o No de la norma ISO Latin-1 (<code>true</code> o <code>false</code>)</param>
        public unsafe PByte(byte* p, int l, RemoveQuotesMode mode, bool afterTrimL, bool afterTrimR, bool lat1) {
            // The loop runs again only when the mode removes every layer of quotes. Each pass
            // strips one matching pair and re-examines the inner text, so with RemoveAll the input
            // «"'x'"» ends as x.
            PByte text;

            while (true) {
                // With fewer than two bytes there cannot be an opening and a closing quote. A
                // single blank byte becomes empty when either trim side is requested.
                if (l < 2) {
                    if (l == 1 && (afterTrimL || afterTrimR)) {
                        switch (*p) {
                            case 0: case 9: case 10: case 11: case 12: case 13: case 32:
                                l = 0;
                                break;
                        }
                    }
                    this.Pointer = p;
                    this.Length = l;
                    return;
                }
                switch (mode) {
                    case RemoveQuotesMode.RemoveOne:
                    // The trimming modes trim both sides before looking for quotes, so blanks
                    // outside the quotes do not hide them. If fewer than two bytes remain, the
                    // trimmed text is returned as it is.
                    case RemoveQuotesMode.RemoveAll: text = new PByte(p, l, true, true, lat1); if (text.Length >= 2) break; goto end;
                    case RemoveQuotesMode.RemoveOneNoTrim:
                    // The no-trim modes look for quotes at the very ends of the untrimmed text.
                    case RemoveQuotesMode.RemoveAllNoTrim: text = new PByte(p, l); break;
                    default:
                        // Any other mode removes no quotes and only applies the requested trim.
                        if (afterTrimL || afterTrimR) {
                            text = new PByte(p, l, afterTrimL, afterTrimR, lat1);
                            goto end;
                        }
                        this.Pointer = p;
                        this.Length = l;
                        return;
                }
                // Only the same character at both ends counts as a pair: double quote with double
                // quote, single with single. Latin-1 guillemets (171 opening, 187 closing) count
                // only when lat1 is set.
                switch (*text.Pointer) {
                    case 34: if (text.Pointer[text.Length - 1] == 34) goto quoted; break;
                    case 39: if (text.Pointer[text.Length - 1] == 39) goto quoted; break;
                    case 171: if (lat1 && text.Pointer[text.Length - 1] == 187) goto quoted; break;
                }
                // There are no quotes to remove here. The after-trim is applied only while the
                // AfterNone bit is clear in mode.
                if ((afterTrimL || afterTrimR) && (mode & RemoveQuotesMode.AfterNone) == 0)
                    text = new PByte(text.Pointer, text.Length, afterTrimL, afterTrimR, lat1);
                goto end;
            quoted:
                if ((mode & RemoveQuotesMode.RemoveAllNoTrim) == 0) break;
                // Steps inside the pair and loops to test the inner text for another pair.
                p = text.Pointer + 1;
                l = text.Length - 2;
            }
            // Drops the opening and closing quote. For example "ab" with its quotes is 4 bytes
            // long and becomes ab, 2 bytes long.
            text.Pointer++;
            text.Length = text.Length - 2;
            // An empty inside is not trimmed, so its pointer stays just after the opening quote.
            if (text.Length != 0 && (afterTrimL || afterTrimR))
                text = new PByte(text.Pointer, text.Length, afterTrimL, afterTrimR, lat1);
        end:
            this.Pointer = text.Pointer;
            this.Length = text.Length;
        }
        /// <summary>
        /// Recorte de Derecha/Izquierda
        /// </summary>
        /// <param name="p">Puntero</param>
        /// <param name="l">Longitud</param>
        /// <param name="left">¿Se recortará el lado izquierdo del texto? (<code>true</code> o <code>false</code>)</param>
        /// <param name="right">¿Se recortará el lado derecho del texto? (<code>true</code> o <code>false</code>)</param>
        /// <param name="lat1">Ubicación o No de la norma ISO Latin-1 (<code>true</code> o <code>false</code>)</param>
        public unsafe PByte(byte* p, int l, bool left, bool right, bool lat1) {
            // Zero or negative lengths are returned unchanged.
            if (l > 0) {
                // The blank set is NUL, HT, LF, VT, FF, CR and space, plus 160 (NBSP) when lat1 is
                // set.
                if (left) { // left.
                    while (true) {
                        switch (*p) {
                            case 0: case 9: case 10: case 11: case 12: case 13: case 32:
                                break;
                            case 160:
                                if (lat1) break; // + case 160.
                                goto default;
                            default: goto left;
                        }
                        p++;
                        // When every byte is blank, the result is empty and points just past the
                        // input.
                        if (--l == 0) goto set;
                    }
                left:
                    if (l == 1) goto set;
                }
                if (right) { // right.
                    while (true) {
                        switch (p[l - 1]) {
                            case 0: case 9: case 10: case 11: case 12: case 13: case 32: break;
                            case 160:
                                if (!lat1) goto set; // default.
                                // When lat1 is set, 160 is removed like the other blanks.
                                if (--l != 0) continue;
                                goto set; // + case 160.
                            default: goto set;
                        }
                        // The loop exits with length 0 only when everything was blank, which the
                        // left pass normally prevents.
                        if (--l != 0) continue;
                        break;
                    }
                }
            }
        set:
            this.Pointer = p;
            this.Length = l;
        }
        /// <summary>
        /// Efectúa un recorte sobre los extremos izquierdo o derecho,
        /// o sobre ambos.
        /// </summary>
        /// <param name="p">Puntero</param>
        /// <param name="l">Longitud</param>
        /// <param name="left"><see cref="bool"/>: Activar recorte izquierdo</param>
        /// <param name="right"><see cref="bool"/>: Activar recorte derecho</param>
        /// <param name="sp"><see cref="bool"/>: <c>corte para caracter espacio (0x20)</c> <c> (SP)</c></param>
        /// <param name="lat1"><see cref="bool"/>: <c>corte para caracter 0xA0, espacio de Latin-1 (0xa0)</c> <c>(NBSP)</c></param>
        /// <param name="tab"><see cref="bool"/>: <c>corte para caracter de tabulación (0x09)</c> <c>(HT)</c></param>
        /// <param name="crlf"><see cref="bool"/>: <c>corte para caracteres Intro (0x0A, 0x0D)</c> <c>(LF, CR)</c></param>
        /// <param name="control"><see cref="bool"/>: <c>corte para caracteres de control (0x00, 0x0B, 0x0C)</c> <c>(NUL, VT, FF)</c></param>
        public unsafe PByte(byte* p, int l, bool left, bool right, bool sp, bool lat1, bool tab, bool crlf, bool control) {
            // Same algorithm as the fixed-set trim, but each class of blank is enabled by its own
            // flag. When all flags are true, it matches the lat1 overload.
            if (l > 0) {
                if (left) {
                    while (true) {
                        switch (*p) {
                            case 0: case 11: case 12: if (!control) goto left; break;
                            case 9: if (!tab) goto left; break;
                            case 10: case 13: if (!crlf) goto left; break;
                            case 32: if (!sp) goto left; break;
                            case 160: if (!lat1) goto left; break; // + case 160.
                            default: goto left;
                        }
                        p++;
                        if (--l == 0) goto set;
                    }
                left:
                    if (l == 1) goto set;
                }
                if (right)
                while (true) {
                    switch (p[l - 1]) {
                        // The decrement happens only when the class is enabled. A disabled class
                        // stops the trim with the byte kept.
                        case 0: case 11: case 12: if (!control || --l == 0) goto set; break;
                        case 9: if (!tab || --l == 0) goto set; break;
                        case 10: case 13: if (!crlf || --l == 0) goto set; break;
                        case 32: if (!sp || --l == 0) goto set; break;
                        case 160: if (!lat1) goto set; if (--l != 0) break; goto set; // + case 160.
                        default: goto set;
                    }
                }
            }
        set:
            this.Pointer = p;
            this.Length = l;
        }
        /// <summary>
        /// Recorte de Derecha/Izquierda usando control personalizado
        /// </summary>
        /// <param name="p">Puntero</param>
        /// <param name="l">Longitud</param>
        /// <param name="pTrim"><see cref="byte"/>[] Personalizado</param>
        /// <param name="lTrim">Longitud de trim</param>
        /// <param name="left">¿Se recortará el lado izquierdo del texto? (<code>true</code> o <code>false</code>)</param>
        /// <param name="right">¿Se recortará el lado derecho del texto? (<code>true</code> o <code>false</code>)</param>
        public unsafe PByte(byte* p, int l, byte* pTrim, int lTrim, bool left, bool right) {
            // pTrim holds the set of bytes to remove. Membership is tested by Comp.Exist for each
            // end byte.
            if (l > 0) {
                if (left) {
                    int i = 0;
                    while (Comp.Exist(pTrim, lTrim, p[i])) {
                        // When every byte is in the set, the result is empty.
                        if ((++i) == l) {
                            l = 0;
                            goto set;
                        }
                    }
                    p += i;
                    l -= i;
                    // A single remaining byte is already known not to be in the set, so the right
                    // scan is skipped.
                    if (right && l != 1)
                        while (Comp.Exist(pTrim, lTrim, p[--l]) && l != 0);
                    else goto fin;
                    goto inc;
                }
                if (right)
                    while (--l != -1 && Comp.Exist(pTrim, lTrim, p[l]));
                else goto set;
            inc:
                l++;
            }
        fin:
            goto set;
        set:
            this.Pointer = p;
            this.Length = l;
        }
        /// <summary>
        /// Recorte de Derecha/Izquierda usando control personalizado
        /// </summary>
        /// <param name="p">Puntero</param>
        /// <param name="l">Longitud</param>
        /// <param name="left">¿Se recortará el lado izquierdo del texto? (<code>true</code> o <code>false</code>)</param>
        /// <param name="right">¿Se recortará el lado derecho del texto? (<code>true</code> o <code>false</code>)</param>
        /// <param name="cTrim">Carácteres Personalizados de recorte.</param>
        public unsafe PByte(byte* p, int l, bool left, bool right, byte[] cTrim) {
            // An empty trim set leaves the text unchanged. The array is pinned only for the
            // duration of the trim, and the result points into p, not into cTrim.
            int l_trim = cTrim.Length;
            if (l_trim != 0) {
                fixed (byte* pTrim = cTrim) {
                    PByte text = new PByte(p, l, pTrim, l_trim, left, right);
                    this.Pointer = text.Pointer;
                    this.Length = text.Length;
                }
                return;
            }
            this.Pointer = p;
            this.Length = l;
        }
        /// <summary>
        /// Avanza hasta encontrar un carácter <code>c</code>, devuelve el PByte avanzado
        /// los <code>Pointer</code> y el <code>Length</code> de <code>this</code>
        /// avanzarán a la siguiente parte aún no evaluada.
        /// </summary>
        /// <param name="c">Carácter a buscar.</param>
        /// <param name="ignoreEmpty">Ignorar vacíos.</param>
        /// <returns><see cref="PByte"/></returns>
        public unsafe PByte Foward(byte c, bool ignoreEmpty) {
            // A null Pointer marks a tokenizer that is exhausted. It is returned as is, so
            // repeated calls keep returning the empty end.
            if (this.Pointer == null) return this;
            PByte ret;
            // A non-null view of length zero is handed back once, and the tokenizer is then set to
            // the exhausted state.
            if (this.Length < 1) {
                ret = this;
                this.Pointer = null;
                this.Length = 0;
                return ret;
            }
            // Splits off the text before the first c and leaves this positioned just after it. For
            // example, a,b returns a and leaves b. Without a separator, the whole rest is returned
            // and this becomes exhausted.
            int i = 0;
            // ignoreEmpty skips leading separators so that runs like a,,b yield no empty pieces.
            // Input made only of separators yields the exhausted state itself.
            if (ignoreEmpty) {
                while (this.Pointer[i] == c)
                    if ((++i) == this.Length) {
                        this.Pointer = null;
                        this.Length = 0;
                        return this;
                    } else continue;
                if (i != 0) {
                    this.Pointer += i;
                    this.Length -= i;
                }
                // The one remaining byte is not c, so it is a whole token.
                if (this.Length == 1) {
                    ret = this;
                    this.Pointer = null;
                    this.Length = 0;
                    return ret;
                }
                // Byte 0 is known not to be c, so the search starts at 1.
                i = 1;
            }
            while (this.Pointer[i] != c)
                if ((++i) == this.Length) {
                    ret = this;
                    this.Pointer = null;
                    this.Length = 0;
                    return ret;
                }
            ret = new PByte(this.Pointer, i);
            // Also consumes the separator itself.
            i++;
            this.Pointer+= i;
            this.Length -= i;
            return ret;
        }
        /// <summary>
        /// Avanza hasta encontrar un carácter <code>c</code>, devuelve el PByte avanzado
        /// los <code>Pointer</code> y el <code>Length</code> de <code>this</code>
        /// avanzarán a la siguiente parte aún no evaluada.
        /// </summary>
        /// <param name="c">Carácter a buscar.</param>
        /// <param name="ignoreEmpty">Ignorar vacíos.</param>
        /// <returns><see cref="PByte"/></returns>
        public unsafe PByte Backward(byte c, bool ignoreEmpty) {
            // Mirror of Foward: it returns the text after the last c and shortens this to the part
            // before it. For example, a,b returns b and leaves a.
            if (this.Pointer == null) return this;
            PByte text;
            if (this.Length < 1) {
                text = this;
                this.Pointer = null;
                this.Length = 0;
                return text;
            }
            int i = this.Length;
            if (ignoreEmpty) {
                while (--i != -1 && this.Pointer[i] == c);
                if (i < 1) {
                    if (i == -1) {
                        this.Pointer = null;
                        this.Length = 0;
                        return this;
                    }
                    // A single non-separator byte left at index 0 is returned as the final token.
                    text = new PByte(this.Pointer, 1);
                    this.Pointer = null;
                    this.Length = 0;
                    return text;
                }
                // Cuts the trailing separators off this, so the search below runs inside the
                // remainder.
                this.Length = i + 1;
            }
            while (--i != -1 && this.Pointer[i] != c) ;
            if (i == -1) {
                text = this;
                this.Pointer = null;
                this.Length = 0;
                return text;
            }
            // The returned token excludes the separator at i, and this keeps the bytes before it.
            text = new PByte(this.Pointer + (i + 1), this.Length - i - 1);
            this.Length = i;
            return text;
        }
        /// <summary>
        /// Avanza hasta encontrar un carácter que exista en el array de la longitud <code>l</code>, devuelve el PByte avanzado
        /// los <code>Pointer</code> y el <code>Length</code> de <code>this</code>
        /// avanzarán a la siguiente parte aún no evaluada.
        /// </summary>
        /// <param name="p">Puntero</param>
        /// <param name="l">Longitud</param>
        /// <param name="ignoreEmpty">Ignorar vacíos.</param>
        /// <returns><see cref="PByte"/></returns>
        public unsafe PByte Foward(byte* p, int l, bool ignoreEmpty) {
            // Same as Foward(byte, bool), but any byte found in the set p of length l acts as a
            // separator.
            if (this.Pointer == null) return this;
            PByte ret;
            if (this.Length < 1) {
                ret = this;
                this.Pointer = null;
                this.Length = 0;
                return ret;
            }
            int i = 0;
            if (ignoreEmpty) {
                while (Comp.Exist(p, l, this.Pointer[i]))
                    if ((++i) == this.Length) {
                        this.Pointer = null;
                        this.Length = 0;
                        return this;
                    } else continue;
                if (i != 0) {
                    this.Pointer += i;
                    this.Length -= i;
                }
                if (this.Length == 1) {
                    ret = this;
                    this.Pointer = null;
                    this.Length = 0;
                    return ret;
                }
                i = 1;
            }
            while (!Comp.Exist(p, l, this.Pointer[i]))
                if ((++i) == this.Length) {
                    ret = this;
                    this.Pointer = null;
                    this.Length = 0;
                    return ret;
                }
            ret = new PByte(this.Pointer, i);
            i++;
            this.Pointer+= i;
            this.Length -= i;
            return ret;
        }
        /// <summary>
        /// Avanza hasta encontrar un carácter que exista en el array de la longitud <code>l</code>, devuelve el PByte avanzado
        /// los <code>Pointer</code> y el <code>Length</code> de <code>this</code>
        /// avanzarán a la siguiente parte aún no evaluada.
        /// </summary>
        /// <param name="p">Puntero</param>
        /// <param name="l">Longitud</param>
        /// <param name="ignoreEmpty">Ignorar vacíos.</param>
        /// <returns><see cref="PByte"/></returns>
        public unsafe PByte Backward(byte* p, int l, bool ignoreEmpty) {
            // Same as Backward(byte, bool), with a set of separator bytes tested through
            // Comp.Exist.
            if (this.Pointer == null) return this;
            PByte text;
            if (this.Length < 1) {
                text = this;
                this.Pointer = null;
                this.Length = 0;
                return text;
            }
            int i = this.Length;
            if (ignoreEmpty) {
                while (--i != -1 && Comp.Exist(p, l, this.Pointer[i]));
                if (i < 1) {
                    if (i == -1) {
                        this.Pointer = null;
                        this.Length = 0;
                        return this;
                    }
                    text = new PByte(this.Pointer, 1);
                    this.Pointer = null;
                    this.Length = 0;
                    return text;
                }
                this.Length = i + 1;
            }
            while (--i != -1 && !Comp.Exist(p, l, this.Pointer[i])) ;
            if (i == -1) {
                text = this;
                this.Pointer = null;
                this.Length = 0;
                return text;
            }
            text = new PByte(this.Pointer + (i + 1), this.Length - i - 1);
            this.Length = i;
            return text;
        }
        /// <summary>
        /// Avanza byte a byte hasta encontrar una Nueva Línea.
        /// <param name="doubleLine">Salto doble (encontramos dos CrLf)</param>
        /// <param name="lat1">¿Aplicar norma ISO-Latin1?</param>
        /// </summary>
        public unsafe PByte FowardParagraph(bool doubleLine, bool lat1) {
            // Returns the next non-empty line, right-trimmed. Empty lines, including lines that
            // become empty after the trim, are skipped. With doubleLine, following lines are
            // joined until an empty line, so a whole paragraph is returned as one span that still
            // contains its inner line breaks.
            if (this.Pointer == null) return this;
            PByte line;
            if (this.Length < 1) {
                line = this;
                this.Pointer = null;
                this.Length = 0;
                return line;
            }
            int i, j = 0;
            do {
                i = 0;
                // A line ends at CR, LF or CR LF. A lone LF sets j to 1, so exactly one terminator
                // byte is consumed.
                while (this.Pointer[i] != 13) {
                    if (this.Pointer[i] == 10) {
                        j = 1;
                        break;
                    }
                    if ((++i) == this.Length) {
                        // The last line has no terminator; the tokenizer becomes exhausted.
                        line = new PByte(this.Pointer, i, false, true, lat1);
                        this.Length = 0;
                        this.Pointer = null;
                        return line;
                    }
                }
                if (this.Pointer[i] == 13) {
                    // CR followed by LF is consumed as one break of 2 bytes. A CR at the very end
                    // consumes 1 byte.
                    if (i != this.Length - 1 && this.Pointer[i + 1] == '\n')
                        j = 2;
                    else j = 1;
                }
                line = new PByte(this.Pointer, i, false, true, lat1);
                // Advances past the line and its terminator. For example, ab CR LF cd gives i = 2,
                // j = 2, and leaves cd of length 2.
                this.Length -= i += j;
                if (this.Length == 0) {
                    this.Pointer = null;
                    return line;
                }
                this.Pointer += i;
            } while (line.Length == 0);
            if (!doubleLine) return line;
            PByte end;
            while (true) {
                i = 0;
                while (this.Pointer[i] != 13) {
                    if (this.Pointer[i] == 10) {
                        j = 1;
                        break;
                    }
                    if ((++i) == this.Length) {
                        end = new PByte(this.Pointer, i, false, true, lat1);
                        this.Length = 0;
                        this.Pointer = null;
                        goto last;
                    }
                }
                if (this.Pointer[i] == 13) {
                    if (i != this.Length - 1 && this.Pointer[i + 1] == '\n')
                        j = 2;
                    else j = 1;
                }
                end = new PByte(this.Pointer, i, false, true, lat1);
                this.Length -= i += j;
                if (this.Length == 0) {
                    this.Pointer = null;
                    break;
                }
                this.Pointer += i;
                // An empty line ends the paragraph. The bytes after it stay for the next call.
                if (end.Length == 0) return line;
                // Extends the paragraph from its first byte to the end of the trimmed current
                // line, so it covers every line in between.
                line.Length = ((int)(end.Pointer - line.Pointer)) + end.Length;
            }
        last:
            if (end.Length != 0)
                line.Length = ((int)(end.Pointer - line.Pointer)) + end.Length;
            return line;
        }
        /// <summary>
        /// Avanza hasta el nombre del archivo dentro de una ruta, indica si el nombre del archivo está
        /// en mayúsculas, minúsculas o con insensibilidad en las mayúsculas y minúsculas.
        /// </summary>
        /// <param name="lat1">Activar ISO Latin1</param>
        public unsafe PByte FowardFNPart(bool lat1) {
            // Returns the next path segment between / or \ separators and skips separators in a
            // row. Segments made only of spaces, NBSP (with lat1) or dots are skipped, except the
            // names . and .., which are kept.
            if (this.Pointer == null) return this;
            int i, length;
            byte* pInitial;
            for (; true; ) {
                if (this.Length < 1) {
                    PByte rest = this;
                    this.Pointer = null;
                    this.Length = 0;
                    return rest;
                }
                switch (*this.Pointer) {
                    case (byte)'\\': case (byte)'/': this.Pointer++; this.Length--; break;
                    default:
                        i = 0; length = this.Length;
                        while (++i != length && this.Pointer[i] != '\\' && this.Pointer[i] != '/');
                        pInitial = this.Pointer;
                        // Consumes the separator as well, so the next call starts on the following
                        // segment.
                        if (i != length) {
                            this.Pointer += i + 1;
                            this.Length -= i + 1;
                        }
                        else {
                            this.Pointer += i;
                            this.Length = 0;
                        }
                        // Scans back from the end of the segment and drops trailing spaces, NBSP
                        // and dots. For example, "b. " yields b.
                        while (--i != -1)
                            switch (pInitial[i]) {
                                case (byte)' ': break;
                                case (byte)'.':
                                    if (i == 0) goto name;
                                    // A dot at index 1 ends the name only when index 0 is also a
                                    // dot, which keeps ".." whole.
                                    if (i != 1) continue;
                                    if (*pInitial != '.') continue;
                                    goto name;
                                case 160:
                                    if (!lat1) goto default;
                                    break;
                                default: goto name;
                            }
                        // The whole segment was blank or dots, so the loop moves on to the next
                        // segment.
                        break;
                }
            }
            // i is the index of the last byte kept, so ++i turns it into the length.
            name: return new PByte(pInitial, ++i);
        }
        /// <summary>
        /// Avanza hasta un CrLf
        /// </summary>
        /// <param name="ignoreEmpty">Ignorar vacíos</param>
        public unsafe PByte FowardCrLf(bool ignoreEmpty) {
            if (this.Pointer == null) return this;
            PByte ret;
            if (this.Length < 1) {
                ret = this;
                this.Pointer = null;
                this.Length = 0;
                return ret;
            }
            int i = 0;
            if (ignoreEmpty) {
                // With ignoreEmpty, leading CR and LF bytes are skipped, so empty lines produce no
                // tokens.
                while (this.Pointer[i] == '\r' || this.Pointer[i] == '\n')
                    if ((++i) == this.Length) {
                        this.Pointer = null;
                        this.Length = 0;
                        return this;
                    } else continue;
                if (i != 0) {
                    this.Pointer += i;
                    this.Length -= i;
                }
                if (this.Length == 1) {
                    ret = this;
                    this.Pointer = null;
                    this.Length = 0;
                    return ret;
                }
                i = 1;
            }
            while (i < this.Length)
                switch (this.Pointer[i]) {
                    // A lone LF ends the line and only that byte is consumed.
                    case (byte)'\n':
                        ret = new PByte(this.Pointer, i);
                        this.Pointer += i += 1;
                        this.Length -= i;
                        goto ret;
                    case (byte)'\r':
                        ret = new PByte(this.Pointer, i);
                        i++;
                        // CR LF is consumed as a single break. A lone CR also ends a line.
                        if (i != this.Length && this.Pointer[i] == '\n')
                            i++;
                        this.Pointer += i;
                        this.Length -= i;
                        goto ret;
                    default: i++; break;
                }
            ret = this;
            this.Pointer = null;
            this.Length = 0;
            return ret;
        ret:
            return ret;
        }
        /// <summary>
        /// Avanza hasta el CrLf anterior
        /// </summary>
        /// <param name="ignoreEmpty">Se ignoran los vacíos</param>
        public unsafe PByte BackwardCrLf(bool ignoreEmpty) {
            if (this.Pointer == null) return this;
            PByte text;
            if (this.Length < 1) {
                text = this;
                this.Pointer = null;
                this.Length = 0;
                return text;
            }
            int i = this.Length;
            // Without ignoreEmpty, the search starts directly at the last byte.
            if (!ignoreEmpty) goto prev;
            while (--i != -1 && (this.Pointer[i] == '\n' || this.Pointer[i] == '\r'));
            if (i < 1) {
                if (i == -1) {
                    this.Pointer = null;
                    this.Length = 0;
                    return this;
                }
                text = new PByte(this.Pointer, 1);
                this.Pointer = null;
                this.Length = 0;
                return text;
            }
            this.Length = i + 1;
            goto prev;
        back:
            switch (this.Pointer[i]) {
                case (byte)'\n':
                    text = new PByte(this.Pointer + (i + 1), this.Length - i - 1);
                    // For CR LF, this also drops the CR, so this ends before the whole break.
                    if (i != 0 && this.Pointer[i - 1] == '\r') i--;
                    this.Length = i;
                    return text;
                case (byte)'\r':
                    text = new PByte(this.Pointer + (i + 1), this.Length - i - 1);
                    this.Length = i;
                    return text;
            }
        prev:
            if (--i != -1) goto back;
            text = this;
            this.Pointer = null;
            this.Length = 0;
            return text;
        }
        /// <summary>
        /// Avanza hasta el carácter blanco indicado.
        /// </summary>
        /// <param name="sp">Cortar sobre espacios</param>
        /// <param name="lat1">Cortar sobre 0xA0 (160, espacio de Latin-1)</param>
        /// <param name="tab">Cortar sobre tabulado</param>
        /// <param name="crlf">Cortar sobre \r\n</param>
        /// <param name="control">Cortar sobre \0\v\f</param>
        public unsafe PByte FowardBlank(bool sp, bool lat1, bool tab, bool crlf, bool control) {
            // Splits on the first byte of any enabled blank class. Separators in a row give empty
            // tokens, because there is no ignoreEmpty here.
            if (this.Pointer == null) return this;
            PByte ret;
            if (this.Length < 1) {
                ret = this;
                this.Pointer = null;
                this.Length = 0;
                return ret;
            }
            int i = 0;
            while (i < this.Length) {
                switch (this.Pointer[i]) {
                    case 0: case 11: case 12: if (control) goto found; break;
                    case 9: if (tab) goto found; break;
                    case 10: case 13: if (crlf) goto found; break;
                    case 32: if (sp) goto found; break;
                    case 160: if (lat1) goto found; break;
                }
                i++;
            }
            ret = this;
            this.Pointer = null;
            this.Length = 0;
            return ret;
        found:
            ret = new PByte(this.Pointer, i);
            // Consumes the separator byte.
            this.Pointer += ++i;
            this.Length -= i;
            return ret;
        }
        /// <summary>
        /// Avanza hasta el carácter blanco indicado.
        /// (Backward Function)
        /// </summary>
        /// <param name="sp">Cortar sobre espacios</param>
        /// <param name="lat1">Cortar sobre 0xA0 (160, espacio de Latin-1)</param>
        /// <param name="tab">Cortar sobre tabulado</param>
        /// <param name="crlf">Cortar sobre \r\n</param>
        /// <param name="control">Cortar sobre \0\v\f</param>
        public unsafe PByte BackwardBlank(bool sp, bool lat1, bool tab, bool crlf, bool control) {
            // Mirror of FowardBlank. It returns the text after the last enabled blank, and this
            // keeps the text before it.
            if (this.Pointer == null) return this;
            int i = this.Length; PByte text;
            if (this.Length < 1) {
                text = this;
                this.Pointer = null;
                this.Length = 0;
                return text;
            }
            while (--i != -1)
                switch (this.Pointer[i]) {
                    case 0: case 11: case 12: if (control) goto back; break;
                    case 9: if (tab) goto back; break;
                    case 10: case 13: if (crlf) goto back; break;
                    case 32: if (sp) goto back; break;
                    case 160: if (lat1) goto back; break;
                }
            text = this;
            this.Pointer = null;
            this.Length = 0;
            return text;
        back:
            text = new PByte(this.Pointer + (i + 1), this.Length - i - 1);
            this.Length = i;
            return text;
        }
        /// <summary>
        /// Avanza hasta el carácter blanco.
        /// </summary>
        public unsafe PByte FowardBlank() {
            // Fixed blank set: NUL, HT, LF, VT, FF, CR, space and 160, with no flags. A CR LF pair
            // therefore gives an empty token between its two bytes.
            if (this.Pointer == null) return this;
            PByte ret;
            if (this.Length < 1) {
                ret = this;
                this.Pointer = null;
                this.Length = 0;
                return ret;
            }
            int i = 0;
            while (i < this.Length)
                switch (this.Pointer[i]) {
                    case 0: case 9: case 10: case 11: case 12: case 13: case 32: case 160:
                        ret = new PByte(this.Pointer, i);
                        this.Pointer+= ++i;
                        this.Length -= i;
                        goto ret;
                    default: i++; break;
                }
            ret = this;
            this.Pointer = null;
            this.Length = 0;
            return ret;
        ret:
            return ret;
        }
        /// <summary>
        /// Avanza hasta el carácter blanco o hasta el carácter <code>c</code>.
        /// </summary>
        /// <param name="c">Carácter a buscar.</param>
        public unsafe PByte AvanzarBlancoByte(byte c) {
            // Splits on the first fixed-set blank or on c, whichever comes first.
            if (this.Pointer == null) return this;
            PByte ret;
            if (this.Length < 1) {
                ret = this;
                this.Pointer = null;
                this.Length = 0;
                return ret;
            }
            int i = 0;
            while (i < this.Length) {
                switch (this.Pointer[i]) {
                    case 0: case 9: case 10: case 11: case 12: case 13: case 32: case 160:
                        goto found;
                }
                if (this.Pointer[i] == c) goto found;
                i++;
            }
            ret = this;
            this.Pointer = null;
            this.Length = 0;
            return ret;
        found:
            ret = new PByte(this.Pointer, i);
            this.Pointer += ++i;
            this.Length -= i;
            return ret;
        }
        /// <summary>
        /// Avanza hasta el carácter blanco.
        /// (Backward Function)
        /// </summary>
        public unsafe PByte BackwardBlank() {
            // Backward form of FowardBlank() with the same fixed blank set.
            if (this.Pointer == null) return this;
            int i = this.Length; PByte text;
            if (this.Length < 1) {
                text = this;
                this.Pointer = null;
                this.Length = 0;
                return text;
            }
            while (--i != -1)
                switch (this.Pointer[i]) {
                    case 0: case 9: case 10: case 11: case 12: case 13: case 32: case 160:
                        goto back;
                }
            text = this;
            this.Pointer = null;
            this.Length = 0;
            return text;
        back:
            text = new PByte(this.Pointer + (i + 1), this.Length - i - 1);
            this.Length = i;
            return text;
        }
        /// <summary>
        /// Avanza hasta y devuelve el primer número (entre 0 al 9)
        /// </summary>
        /// <param name="ignoreEmpty">Ignorar vacíos</param>
        public unsafe PByte FowardNumber(bool ignoreEmpty) {
            // Returns the next run of ASCII digits 0 to 9. Without ignoreEmpty, the run starts at
            // the current position and may be empty.
            if (this.Pointer == null) return this;
            PByte null_pb;
            if (this.Length < 1) {
                null_pb = this;
                this.Pointer = null;
                this.Length = 0;
                return null_pb;
            }
            int i = 0;
            if (ignoreEmpty) {
                // ignoreEmpty skips every byte that is not a digit, not only separators.
                while (this.Pointer[i] > '9' || this.Pointer[i] < '0')
                    if ((++i) == this.Length) {
                        this.Pointer = null;
                        this.Length = 0;
                        return this;
                    } else continue;
                if (i != 0) {
                    this.Pointer += i;
                    this.Length -= i;
                }
                if (this.Length == 1) {
                    null_pb = this;
                    this.Pointer = null;
                    this.Length = 0;
                    return null_pb;
                }
                i = 1;
            }
            // ':' and '/' are the bytes just above '9' and just below '0', so this tests for a
            // digit.
            while (this.Pointer[i] < ':' && this.Pointer[i] > '/')
                if ((++i) == this.Length) {
                    null_pb = this;
                    this.Pointer = null;
                    this.Length = 0;
                    return null_pb;
                }
            null_pb = new PByte(this.Pointer, i);
            // Consumes the byte after the digit run, whatever it is.
            i++;
            this.Pointer += i;
            this.Length -= i;
            return null_pb;
        }
        /// <summary>
        /// Avanza hasta y devuelve el primer número (entre 0 al 9)
        /// </summary>
        /// <param name="ignoreEmpty">Ignorar vacíos</param>
        public unsafe PByte BackwardNumber(bool ignoreEmpty) {
            // Backward form of FowardNumber. It returns the last run of digits, and this keeps the
            // bytes before the byte that precedes the run.
            if (this.Pointer == null) return this;
            PByte null_pb;
            if (this.Length < 1) {
                null_pb = this;
                this.Pointer = null;
                this.Length = 0;
                return null_pb;
            }
            int i = this.Length;
            if (ignoreEmpty) {
                while (--i != -1 && (this.Pointer[i] > '9' || this.Pointer[i] < '0'));
                if (i < 1) {
                    if (i == -1) {
                        this.Pointer = null;
                        this.Length = 0;
                        return this;
                    }
                    null_pb = new PByte(this.Pointer, 1);
                    this.Pointer = null;
                    this.Length = 0;
                    return null_pb;
                }
                this.Length = i + 1;
            }
            while (--i != -1 && (this.Pointer[i] < ':' && this.Pointer[i] > '/'));
            if (i == -1) {
                null_pb = this;
                this.Pointer = null;
                this.Length = 0;
                return null_pb;
            }
            null_pb = new PByte(this.Pointer + (i + 1), this.Length-i-1);
            this.Length = i;
            return null_pb;
        }
        /// <summary>
        /// Recorta la <see cref="PByte"/> usando espacios en blanco y <code>\r\n</code>
        /// <param name="lat1">Hacer recorte en extremos sobre 0xA0 (160, espacio de Latin-1)</param>
        /// </summary>
        public unsafe PByte Trim(bool lat1) {
            // Trims both ends with the fixed blank set; NBSP is included only when lat1 is set.
            return new PByte(this.Pointer, this.Length, true, true, lat1);
        }
        /// <summary>
        /// Recorta la <see cref="PByte"/> dado la posición "<code>left</code>" y "<code>right</code>" (true or false)
        /// <param name="left">Recortar inicio</param>
        /// <param name="right">Recortar fin</param>
        /// <param name="lat1">Hacer recorte en extremos sobre 0xA0 (160, espacio de Latin-1)</param>
        /// </summary>
        public unsafe PByte Trim(bool left, bool right, bool lat1) {
            return new PByte(this.Pointer, this.Length, left, right, lat1);
        }
        /// <summary>
        /// Recorta la <see cref="PByte"/> dado la posición vertical u horizontal
        /// <param name="left">Recortar inicio</param>
        /// <param name="right">Recortar fin</param>
        /// <param name="sp">Cortar sobre espacios</param>
        /// <param name="lat1">Cortar sobre 0xA0 (160, espacio de Latin-1)</param>
        /// <param name="tab">Cortar sobre tabulado</param>
        /// <param name="crlf">Cortar sobre \r\n</param>
        /// <param name="control">Cortar sobre \0\v\f</param>
        /// </summary>
        public unsafe PByte Trim(bool left, bool right, bool sp, bool lat1, bool tab, bool crlf, bool control) {
            return new PByte(this.Pointer, this.Length, left, right, sp, lat1, tab, crlf, control);
        }
        /// <summary>
        /// Recorta la <see cref="PByte"/> dado pLeft y pRight como posiciones opcionales del usuario como "cTrim"
        /// <param name="pTrim">Array de caracteres de corte</param>
        /// <param name="lTrim">Longitud de array pTrim</param>
        /// <param name="left">Recortar inicio</param>
        /// <param name="right">Recortar fin</param>
        /// </summary>
        public unsafe PByte Trim(byte* pTrim, int lTrim, bool left, bool right) {
            return new PByte(this.Pointer, this.Length, pTrim, lTrim, left, right);
        }
        /// <summary>
        /// Elimina una comilla simple/doble, si existe, al principio y final del texto.
        /// </summary>
        /// <param name="mode">Modo de operación</param>
        /// <param name="lat1">Ubicación o No de la norma ISO Latin-1 (<code>true</code> o <code>false</code>)</param>
        public unsafe PByte RemoveQuotes(RemoveQuotesMode mode, bool afterTrimL, bool afterTrimR, bool lat1) {
            // See the RemoveQuotes constructor for how mode, the trim flags and lat1 combine.
            return new PByte(this.Pointer, this.Length, mode, afterTrimL, afterTrimR, lat1);
        }
        /// <summary>Igual que Equals</summary>
        public static bool operator ==(PByte a, PByte b) { return a.CompareTo(b) == 0; }
        /// <summary>Lo opuesto a Equals</summary>
        public static bool operator !=(PByte a, PByte b) { return a.CompareTo(b) != 0; }
        /// <summary>Mayor que</summary>
        public static bool operator >(PByte a, PByte b) { return a.CompareTo(b) == 1; }
        /// <summary>Menor que</summary>
        public static bool operator <(PByte a, PByte b) { return a.CompareTo(b) == -1; }
        /// <summary>Mayor o igual que</summary>
        public static bool operator >=(PByte a, PByte b) { return a.CompareTo(b) != -1; }
        /// <summary>Menor o igual que</summary>
        public static bool operator <=(PByte a, PByte b) { return a.CompareTo(b) != 1; }
        /// <summary>
        /// Devuelve un valor Hash para <see cref="LorviTro.Mem.PByte"/>. Se usa
        /// <see cref="LorviTro.Uti.Crypto.Fnv32(byte*, int)"/> cuyo resultado se transforma de (<code>uint</code> a <code>int</code>).
        /// </summary>
        public unsafe override int GetHashCode() {
            // Hashes the bytes, not the address, so spans with equal content hash alike, which
            // keeps the hash consistent with Equals.
            return (int)Crypto.Fnv32(Pointer, Length);
        }

        /// <summary>Igual que <see cref="CompareTo"/>, pero recibe como argumento un objeto <see cref="LorviTro.Mem.PByte"/></summary>
        public override bool Equals(object obj) {
            // Equality is by content, the same as CompareTo returning 0.
            return obj is PByte ? Equals((PByte)obj) : false;
        }
        public bool Equals(PByte b) {
            return this.CompareTo(b) == 0;
        }
        /// <summary>
        /// Convierte un texto <code>Latin-1</code> a una cadena de caracteres <code>.Net</code>.
        /// </summary>
        public unsafe override string ToString() {
            // Lengths of zero or less give the empty string without reading memory.
            if (Length < 1) return Others.Empty;
            return Mutables.Create(this.Pointer, this.Length);
        }
        /// <summary>Igual que <see cref="ToString()"/>, pero usando longitud</summary>
        /// <param name="length">La longitud.</param>
        public unsafe string ToString(int length) {
            if (length < 1) return Others.Empty;
            return Mutables.Create(this.Pointer, length);
        }
        /// <summary>Igual que <see cref="ToString()"/>,
        /// pero usando posición inicial + longitud</summary>
        /// <param name="index">Posición inicial.</param>
        /// <param name="length">Longitud.</param>
        public unsafe string ToString(int index, int length) {
            if (length < 1) return Others.Empty;
            // index and length are not checked against Length.
            return Mutables.Create(this.Pointer + index, length);
        }
        /// <summary>
        /// Comparación de PByte.
        /// </summary>
        public unsafe int CompareTo(PByte other) {
            // Two spans starting at the same address differ only by length, so their bytes are not
            // compared.
            if (this.Pointer != other.Pointer) { // addresses aren't equal.
                int temp;
                if (this.Length >= other.Length) {
                    // Comp.Compare is used as a search for the first differing index within the
                    // shorter length, where -1 means no difference. The byte at that index decides
                    // the order.
                    if ((temp = Comp.Compare(this.Pointer, other.Pointer, other.Length)) != -1)
                        return this.Pointer[temp] <= other.Pointer[temp] ? -1 : 1;
                    // When the shared prefix is equal, the longer span sorts after the shorter
                    // one. For example, ab is greater than a.
                    return this.Length <= other.Length ? 0 : 1;
                } else
                    if ((temp = Comp.Compare(this.Pointer, other.Pointer, Length)) == -1 || this.Pointer[temp] < other.Pointer[temp])
                        return -1;
                    else return 1;
            }
            if (this.Length == other.Length) return 0;
            return this.Length > other.Length ? 1 : -1;
        }
    }
}
