/*
 * Extends the SB text buffer (a char array _items filled up to _size) with overloads that turn
 * values into text and insert or append it, a composite format parser, and readers and writers
 * that move text between the buffer and streams or raw bytes through a CodePage. The value
 * overloads convert with the invariant culture and pass the resulting string to the string
 * overloads. AppendFormat copies the format into scratch memory, collapses escaped braces in
 * place, and appends literal runs and formatted items as it goes. The stream and byte methods
 * first size the text to read, make room, and decode straight into the pinned array. They then
 * trim any room the decoder did not fill, so _size ends up counting only decoded characters.
 */
using System;
using System.IO;
using LorviTro.Mem;
using LorviTro.Lit;

namespace LorviTro.Txt {
    //************************************************************************

///<summary>
    //Voluminous text management
    ///</summary>
    //*PUBLIC SEALED
    //*CLASS SB;

    public sealed unsafe partial class SB {
        //$PUBLIC
        //**********************************************************************

        ///<summary>
        //Insert in the SB, if its value is of class datetime, only date, a decimal number or another kind of object, using the current culture invariable
        ///</summary><param name="startIndex">Zero-based location in SB where starts insertion.</param><param name="obj">Value that is inserted</param><returns>SB returns</returns>
        //*PUBLIC
        public void Insert(int startIndex, decimal obj) {
            // Formats the decimal with the invariant culture, so the decimal separator is a period
            // whatever the thread culture is, then inserts that string at startIndex.
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }


        //$PUBLIC
        //*PUBLIC
        public void Insert(int startIndex, System.DateTime obj) {
            // Uses the invariant culture's default date and time pattern, so the inserted text
            // does not change with the machine's regional settings.
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //*PUBLIC
        public void Insert(int startIndex, object obj) {
            // A null object inserts nothing and raises no error; a non-null object uses its own
            // parameterless ToString, not the invariant culture.
            if (obj != null) {
                Insert(startIndex, obj.ToString());
            }
        }

        //$PUBLIC
        //**********************************************************************

        ///<summary>
        //Add in SB a default new line string '\r\n' and values bool type, boolean with or without sign in binary numeral system, byte, decimal number,
        //DateTime, date or time, double-precision floating-point number, short integer 16 bits with/without sign in binary numeral system, signed integer
        //32 bits with/without sign in binary numeral system, signed integer 64 bits with/without sign in binary numeral system, signed byte or another kind of object
        //using current culture invariable
        ///</summary>
        //*PUBLIC
        public void AppendLine(bool obj) {
            // Each typed AppendLine overload converts its value with the invariant culture and
            // passes the text to AppendLine(string), which appends it followed by a line break.
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void AppendLine(byte obj) {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void AppendLine(sbyte obj) {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void AppendLine(short obj) {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }


        //$PUBLIC
        //*PUBLIC
        public void AppendLine(ushort obj) {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void AppendLine(int obj) {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void AppendLine(uint obj) {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }


        //$PUBLIC
        //*PUBLIC
        public void AppendLine(long obj) {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void AppendLine(ulong obj) {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void AppendLine(float obj) {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void AppendLine(double obj) {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void AppendLine(decimal obj) {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void AppendLine(System.DateTime obj) {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }

        //*PUBLIC
        public void AppendLine(object obj) {
            if (obj != null) {
                // A null object appends nothing at all, not even the line break, so the line count
                // does not grow for null values.
                AppendLine(obj.ToString());
            }
        }

        //$PUBLIC
        //**********************************************************************

        ///<summary>
        //Add in SB a default new line string '\r\n' and values bool type, boolean with or without sign in binary numeral system, byte, decimal number,
        //DateTime, date or time, double-precision floating-point number, short integer 16 bits with/without sign in binary numeral system, signed integer
        //32 bits with/without sign in binary numeral system, signed integer 64 bits with/without sign in binary numeral system, signed byte or another kind of object
        //using current culture invariable
        ///</summary><param name="startIndex">Zero-based location in SB where starts insertion.</param>
        //*PUBLIC
        public void InsertLine(int startIndex, bool obj) {
            // Each typed InsertLine overload converts its value with the invariant culture and
            // hands the text to InsertLine(string) at the same startIndex.
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //*PUBLIC
        public void InsertLine(int startIndex, byte obj) {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void InsertLine(int startIndex, sbyte obj) {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void InsertLine(int startIndex, short obj) {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void InsertLine(int startIndex, ushort obj) {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void InsertLine(int startIndex, int obj) {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void InsertLine(int startIndex, uint obj) {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void InsertLine(int startIndex, long obj) {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void InsertLine(int startIndex, ulong obj) {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void InsertLine(int startIndex, float obj) {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void InsertLine(int startIndex, double obj) {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void InsertLine(int startIndex, decimal obj) {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //$PUBLIC
        //*PUBLIC
        public void InsertLine(int startIndex, System.DateTime obj) {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }

        //*PUBLIC
        public void InsertLine(int startIndex, object obj) {
            if (obj != null) {
                // Null is skipped entirely, so no line break is inserted for it either.
                InsertLine(startIndex, obj.ToString());
            }
        }

        //$PUBLIC
        //**********************************************************************

        ///<summary>
        //Add in the SB converting each format item in its corresponding value among others with the returned values by method ToString via each item, using invariant culture
        ///</summary><param name="format">String built from SB, with zero or more format items</param><param name="args">Object or array of objects for converting with ToString method via each one</param>
        ///<exceptions>
        //<exception cref="FormatException"> 'format' is not a valid composite format string<para />
        //'format' no es una cadena de composición válida</exception>
        //</exceptions>
        //*PUBLIC
        public void AppendFormat(string format, params object[] args) {
            // A null provider means no custom formatter is looked up, and IFormattable arguments
            // receive a null provider in their ToString call.
            AppendFormat(null, format, args);
        }
        //$PUBLIC
        //**********************************************************************

        ///<summary>
        // Adds text in the end and returns how many characters have been read
        ///</summary><param name="stream">Data stream</param><param name="maxCount">Positive maximum number of characters</param><param name="close">true -> Close stream when return method</param><param name="codePage">Codepage encoding the receiving data stream</param><param name="detectSign">true -> When codepage is unicode utf-8 or unicode utf-16, it analyses both codepage encoding to detect possible unicode signs and change its value without using stream again</param>
        ///<returns>Number of characters have been read</returns><exceptions><exception cref="ArgumentOutOfRangeException">Stream cannot seek/read<para>No se puede buscar/leer en flujo</para></exception><exception cref="OutOfMemoryException">No free memory<para>No hay memoria libre</para></exception></exceptions>
        //*PUBLIC
        public int Append(Stream stream, int maxCount, bool close, CodePage codePage, bool detectSign) {
            // When detectSign is set, a CodePage built from the stream and the given code page
            // replaces codePage for the rest of the call.
            if (detectSign) codePage = new CodePage(stream, false, codePage);
            // CalcStreamRead may change maxCount through the ref parameter, and a result of 0
            // means nothing will be read.
            codePage.CalcStreamRead(stream, ref maxCount);
            if (maxCount == 0) {
                // Even when nothing is read, the stream is closed if the caller asked for it, so
                // close behaves the same on every path.
                if (close) stream.Close();
            } else {
                // Capacity is made for the expected count first, because StreamRead writes
                // straight into the pinned array after the current end.
                EnsureAppend(maxCount);
                fixed (char* chFixed = _items) {
                    // StreamRead returns the number of chars it actually decoded, which replaces
                    // the expected count.
                    maxCount = codePage.StreamRead(stream, close, chFixed + _size, maxCount, null, 0);
                }
                // Only the decoded chars become part of the text, so a short read leaves the
                // unused capacity outside _size.
                _size += maxCount;
            }
            return maxCount;
        }

        //$PUBLIC
        //*PUBLIC
        public int Insert(int startIndex, Stream stream, int maxCount, bool close, CodePage codePage, bool detectSign) {
            // Inserting at the very end is the same as appending, which skips the gap handling
            // below.
            if (startIndex == _size) return Append(stream, maxCount, close, codePage, detectSign);
            if (startIndex < 0 || startIndex > _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (detectSign) codePage = new CodePage(stream, false, codePage);
            codePage.CalcStreamRead(stream, ref maxCount);
            if (maxCount == 0) {
                if (close) stream.Close();
            } else {
                // Opens maxCount slots at startIndex, moving the later text right so the stream
                // can be decoded straight into the gap.
                Reserve(startIndex, maxCount);
                int readed;
                fixed (char* chFixed = _items) {
                    readed = codePage.StreamRead(stream, close, chFixed + startIndex, maxCount, null, 0);
                }
                // Removes the unfilled part of the gap. For example, with 100 slots reserved and
                // 60 read, 40 slots are removed starting at startIndex + 60, so no stale chars
                // remain between old and new text.
                if (readed != maxCount) RemoveRange(startIndex + readed, maxCount - readed);
                return readed;
            }
            return maxCount;
        }

        //$PUBLIC
        //*PUBLIC
        public int ReplaceRange(int startIndex, Stream stream, int maxLR, bool close, CodePage codePage, bool detectSign) {
            // The index is checked before _size is changed, so an invalid index leaves the text as
            // it was.
            if (startIndex < 0 || startIndex > _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Truncating at startIndex and then appending replaces everything from startIndex to
            // the end with the stream's text.
            _size = startIndex;
            return Append(stream, maxLR, close, codePage, detectSign);
        }

        //$PUBLIC
        ///<summary>
        // Replaces a text for other from data stream and returns how many chars have readed
        ///</summary><param name="startIndex">Zero-based location in SB where starts replace.</param><param name="count">Number of chars from SB that are going to be replaced</param><param name="stream">Data stream</param><param name="maxLR">Positive maximum number of characters that are going to be replaced</param><param name="close">true -> Close stream when return method</param><param name="codePage">Codepage encoding the receiving data stream</param><param name="detectSign">true -> When codepage is unicode utf-8 or unicode utf-16, it analyses both codepage encoding to detect possible unicode signs and change its value without using stream again</param>
        ///<returns>Number of characters have been read</returns><exceptions><exception cref="ArgumentOutOfRangeException">'startIndex' + 'count' must be less than or equal to SB size. 'count' must be greater than or equal to 0<para>'startIndex' + 'count' debe ser menor que o igual el tamaño de SB. 'count' debe ser mayor que o igual a 0</para><para>Stream cannot seek/read</para><para>No se puede buscar/leer en flujo</para></exception><exception cref="OutOfMemoryException">No free memory<para>No hay memoria libre</para></exception></exceptions>
        //*PUBLIC
        public int ReplaceRange(int startIndex, int count, Stream stream, int maxLR, bool close, CodePage codePage, bool detectSign) {
            // A count of 0 is a plain insert, and a negative count is rejected before anything is
            // read.
            if (count < 1) {
                if (count == 0) return Insert(startIndex, stream, maxLR, close, codePage, detectSign);
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            int startIndex0 = startIndex + count;
            // A range that reaches exactly the end uses the truncate-and-append overload; a range
            // past the end throws.
            if (startIndex0 >= this._size) {
                if (startIndex0 == this._size) return ReplaceRange(startIndex, stream, maxLR, close, codePage, detectSign);
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
            }
            if (detectSign) codePage = new CodePage(stream, false, codePage);
            codePage.CalcStreamRead(stream, ref maxLR);
            // When the text to read fits in the replaced range, it is decoded over the old chars
            // in place and no gap is opened.
            if (maxLR <= count) {
                if (maxLR == 0) {
                    if (close) stream.Close();
                } else
                    fixed (char* chFixed = _items) {
                        maxLR = codePage.StreamRead(stream, close, chFixed + startIndex, maxLR, null, 0);
                    }
                // Removes the part of the old range that was not overwritten. For example, count
                // 10 and 4 chars read remove 6 chars at startIndex + 4, and reading nothing
                // removes the whole range.
                if (maxLR < count) RemoveRange(startIndex + maxLR, count - maxLR);
                return maxLR;
            }
            // Grows the range by the extra chars needed, so that maxLR slots start at startIndex
            // before reading.
            Reserve(startIndex + count, maxLR - count);
            fixed (char* chFixed = _items) {
                startIndex0 = codePage.StreamRead(stream, close, chFixed + startIndex, maxLR, null, 0);
            }
            // startIndex0 now holds the number of chars read; any shortfall against maxLR is
            // trimmed as in Insert.
            if (startIndex0 != maxLR) RemoveRange(startIndex + startIndex0, maxLR - startIndex0);
            return startIndex0;
        }

        //$PUBLIC
        ///<summary>
        // Writes the data stream with the SB content
        ///</summary><param name="stream">Data stream</param><param name="close">true -> Close the stream when method return</param><param name="codePage">Codepage used to decode the characters of SB</param><param name="noBestFitChar">true -> If an character doesn't have a multibyte to codepage, '?' value is put. false -> Try a best multibyte to codepage, for example the character 'á' has equal value that 'a' implicated in unicode utf-16 in codepage Western Latin 1 (Western European ANSI)</param><param name="signCP">true -> when codepage is unicode utf-8 or unicode utf-16, it puts the unicode signs</param>
        ///<returns>Number of characters have been writed</returns><exceptions><exce cref="OutOfMemoryException">No free memory</exce><exce cref="ArgumentOutOfRangeException">Stream cannot write/seek</exce></exceptions>
        //*PUBLIC
        public int StreamWrite(Stream stream, bool close, CodePage codePage, bool noBestFitChar, bool signCP) {
            // Writes the whole text, from index 0 to _size; an empty buffer writes nothing but
            // still closes the stream if asked.
            int count = _size;
            if (count == 0) {
                if (close) stream.Close();
            } else fixed (char* value = this._items)
                    count = codePage.StreamWrite(stream, signCP, false, close, value, count, noBestFitChar, null, null, null, 0);
            return count;
        }

        //$PUBLIC
        //*PUBLIC
        public int StreamWrite(Stream stream, int startIndex, int count, bool close, CodePage codePage, bool noBestFitChar, bool signCP) {
            // The range must lie within the text; startIndex + count equal to _size is allowed, so
            // the range can reach the end.
            if (startIndex < 0 || count < 0 || startIndex + count > _size) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0) fixed (char* value = _items) count = codePage.StreamWrite(stream, signCP, false, close, value + startIndex, count, noBestFitChar, null, null, null, 0);
            // The stream is closed here when close is set, including when count is 0 and nothing
            // was written.
            if (close) stream.Close();
            return count;
        }

        //$PRIVATE
        private static unsafe bool getchcount(out int charsCount, ref byte* bytes, ref int bytesCount, ref CodePage codePage, bool detectSign) {
            // With detectSign, the CodePage constructor may pick a new code page and report
            // through charsCount how many leading signature bytes it recognised.
            if (detectSign) {
                codePage = new CodePage(bytes, bytesCount, codePage, out charsCount);
                if (charsCount != 0) {
                    // If the signature takes up all the bytes, there is nothing left to decode.
                    // Otherwise those bytes are skipped, for example 3 of 10 leaves 7 bytes
                    // starting at bytes + 3.
                    if (charsCount == bytesCount) return false;
                    bytes += charsCount;
                    bytesCount -= charsCount;
                }
            }
            // charsCount becomes the most chars the remaining bytes can decode to, and callers
            // size their room with it. Zero means there is nothing to decode and returns false.
            if ((charsCount = codePage.CalcMaxChars(bytesCount)) == 0) return false;
            return true;
        }

        //$PUBLIC
        ///<summary>
        // Adds text in the end and returns how many characters have been decoded
        ///</summary><param name="bytes">Bytes to decode, characters</param><param name="bytesCount">Number of bytes to decode</param><param name="codePage">Codepage encoding (from bytes to chars)</param><param name="detectSign">true -> (When codepage is unicode utf-8 or unicode utf-16) Detect unicode signs and change its codepage without 'bytes' usage</param>
        ///<returns>Number of characters have been decoded</returns>
        ///<exceptions><exception cref="OutOfMemoryException">No free memory.<para>No hay memoria libre.</para></exception></exceptions>
        //*PUBLIC*UNSAFE
        public unsafe int Append(byte* bytes, int bytesCount, CodePage codePage, bool detectSign) {
            int charsCount;
            // Returns 0 with the text unchanged when there is nothing to decode; bytes and
            // bytesCount may have been moved past a signature.
            if (!getchcount(out charsCount, ref bytes, ref bytesCount, ref codePage, detectSign)) return 0;
            // Capacity is made for the upper bound, while the actual count returned by
            // BytesToChars is what extends _size.
            EnsureAppend(charsCount);
            fixed (char* value = _items) {
                charsCount = codePage.BytesToChars(bytes, bytesCount, value + _size, charsCount, false);
            }
            _size += charsCount;
            return charsCount;
        }

        //$PUBLIC
        //*PUBLIC
        //*UNSAFE
        public unsafe int Insert(int startIndex, byte* bytes, int bytesCount, CodePage codePage, bool detectSign)
        {
            // Insertion at the end is the same as appending, which avoids reserving and trimming a
            // gap.
            if (startIndex == _size) return Append(bytes, bytesCount, codePage, detectSign);
            if (startIndex < 0 || startIndex > _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int charsCount;
            if (!getchcount(out charsCount, ref bytes, ref bytesCount, ref codePage, detectSign)) {
                return 0;
            }
            // Reserves the maximum possible char count at startIndex; bytesCount is reused below
            // to hold the number of chars actually decoded.
            Reserve(startIndex, charsCount);
            fixed (char* value = _items) {
                bytesCount = codePage.BytesToChars(bytes, bytesCount, value + startIndex, charsCount, false);
            }
            // Removes the slots the decoder did not fill, since the real count can be below the
            // CalcMaxChars bound.
            if (bytesCount != charsCount) RemoveRange(startIndex + bytesCount, charsCount - bytesCount);
            return bytesCount;
        }

        //$PUBLIC
        public unsafe int ReplaceRange(int startIndex, byte* bytes, int bytesCount, CodePage codePage, bool detectSign) {
            // Validates before truncating; the text from startIndex on is then replaced by the
            // decoded bytes.
            if (startIndex < 0 || startIndex > _size) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _size = startIndex;
            return Append(bytes, bytesCount, codePage, detectSign);
        }

        //$PUBLIC
        ///<summary>
        // Replaces a text for other from a byte array and returns how many chars have been copied
        ///</summary><param name="startIndex">Zero-based location in SB where starts replace.</param><param name="count">Number of chars from SB that are going to be replaced</param><param name="bytes">Bytes to decode, characters</param><param name="bytesCount">Number of bytes to decode</param><param name="codePage">Codepage encoding (from bytes to chars)</param><param name="detectSign">true -> (When codepage is unicode utf-8 or unicode utf-16) Detect unicode signs and change its codepage without 'bytes' usage</param>
        ///<returns>Number of characters have been decoded</returns>
        ///<exceptions><exception cref="ArgumentOutOfRangeException">'startIndex' + 'count' must be less than or equal to SB size. 'count' must be greater than or equal to 0<para>'startIndex' + 'count' debe ser menor que o igual el tamaño de SB. 'count' debe ser mayor que o igual a 0</para></exception><exception cref="OutOfMemoryException">No free memory.<para>No hay memoria libre.</para></exception></exceptions>
        //*PUBLIC*UNSAFE
        public unsafe int ReplaceRange(int startIndex, int count, byte* bytes, int bytesCount, CodePage codePage, bool detectSign) {
            // Same argument rules as the stream version: a count of 0 inserts, and a negative
            // count throws.
            if (count < 1) {
                if (count == 0) return Insert(startIndex, bytes, bytesCount, codePage, detectSign);
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            int startIndex0 = startIndex + count;
            // A range ending exactly at _size delegates to the truncate-and-append overload; a
            // range ending beyond it is rejected.
            if (startIndex0 >= this._size) {
                if (startIndex0 == this._size) return ReplaceRange(startIndex, bytes, bytesCount, codePage, detectSign);
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
            }
            int charsCount;
            if (!getchcount(out charsCount, ref bytes, ref bytesCount, ref codePage, detectSign)) {
                // With nothing to decode, the range is simply deleted, so the call acts as a
                // removal and returns 0.
                RemoveRange(startIndex, count);
                return 0;
            }
            // If the upper bound fits in the old range, decoding overwrites it in place and the
            // unused tail of the range is removed afterwards.
            if (charsCount <= count) {
                fixed (char* value = _items) {
                    charsCount = codePage.BytesToChars(bytes, bytesCount, value + startIndex, charsCount, false);
                }
                if (charsCount < count) RemoveRange(startIndex + charsCount, count - charsCount);
                return charsCount;
            }
            // Otherwise the range is widened by the missing chars so that charsCount slots begin
            // at startIndex.
            Reserve(startIndex + count, charsCount - count);
            fixed (char* value = _items) {
                startIndex0 = codePage.BytesToChars(bytes, bytesCount, value + startIndex, charsCount, false);
            }
            // Trims the slots left over when fewer chars were decoded than the CalcMaxChars bound,
            // for example 12 decoded out of 16 removes 4 at startIndex + 12.
            if (startIndex0 != charsCount) RemoveRange(startIndex + startIndex0, charsCount - startIndex0);
            return startIndex0;
        }
    }
}
