/*
 * Extends the unsafe char buffer, whose live text is always the first _size chars of _items, with
 * in-place editing, line building and searching. Each editing method pins _items with fixed, hands
 * a raw pointer and length to helpers in PChar, Texts, TxtComp and General, and then writes any
 * new length back into _size. The line methods read Unix to choose between a bare LF and a CR LF
 * ending. The char-array and single-char overloads funnel into the pointer overloads. The ReFormat
 * overloads copy the whole text aside, empty the buffer and split the copy into line views, then
 * rebuild the buffer line by line through Append and AppendLine.
 */
using System;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Txt;

namespace LorviTro.Col
{
	//////////////////////////////////////////////////////////////////////////////
	/// 
	/// <summary> 
	/// Unsafe class analogous to to List[char].
	/// <para>---</para>
	/// Clase unsafe análoga a List[char].
	/// </summary>
	///
	//////////////////////////////////////////////////////////////////////////////
	public sealed partial class Chars
	{
		#region Métodos

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Removes the leading and trailing characters of a sequence of the array.
		/// <para>---</para>
		/// Remueve los caracteres de un grupo del principio y el final 
		/// de la secuencia del array.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void Trim(CharGroup group, bool left, bool right, char[] custom)
		{
			// An empty buffer returns at once; pinning an empty array with fixed would give a null
			// pointer.
			if (_size != 0)
			{
				fixed (char* pc = _items)
				{
					// PChar describes the part left after stripping chars of group, plus any
					// custom chars, from the chosen ends: its Pointer moves forward past removed
					// leading chars and its Length shrinks.
					PChar pv = new PChar(pc, _size, left, right, group, custom);
					// An unchanged length means nothing was stripped, so neither a copy nor a size
					// change is needed.
					if (pv.Length != _size)
					{
						// Removed leading chars leave the kept text past index 0, so it is shifted
						// down to the front; a right-only trim keeps Pointer at pc and needs only
						// the smaller size. Example: "  ab " trimmed both ways leaves Pointer at
						// 'a' with Length 2, so two chars are copied to the front and _size
						// becomes 2. A fully stripped buffer has Length 0 and skips the copy.
						if (pv.Length != 0 && pv.Pointer != pc)
						{ General.Copy(pv.Pointer, pc, pv.Length); }
						_size = pv.Length;
					}
				}
			}
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Removes double quotation marks from the array
		/// <para>---</para>
		/// Remueve las dobles comillas del array
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void RemoveQuotes(RemoveQuotesMode mode, bool afterTrimL, bool afterTrimR)
		{
			// Follows the same shape as Trim: PChar applies the quote removal mode and the
			// optional left and right trims, and the surviving span is moved to the front.
			if (_size != 0)
			{
				fixed (char* pc = _items)
				{
					PChar pv = new PChar(pc, _size, mode, afterTrimL, afterTrimR);
					if (pv.Length != _size)
					{
						// A span that starts past index 0 must be shifted down because the live
						// text always begins at _items[0]; Length 0 empties the buffer without
						// copying.
						if (pv.Length != 0 && pv.Pointer != pc)
						{ General.Copy(pv.Pointer, pc, pv.Length); }
						_size = pv.Length;
					}
				}
			}
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Adds in turn CR and LF characters to the sequence of the array, 
		/// or LF if the char array was set to Unix coding.
		/// <para>---</para>
		/// Agrega seguidos los caracteres CR y LF a la secuencia del array,
		/// o LF si el array de chars se configuró con código Unix.
		/// </summary>
		/// 
		//.........................................................................
		public void AppendLine()
		{ if (Unix) { Append('\n'); } else { AppendItems('\r', '\n'); } }
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Adds Unicode character and in turn CR and LF characters to the 
		/// sequence of the array, or Unicode character and LF if the array 
		/// was set to Unix coding.
		/// <para>---</para>
		/// Agrega el carácter Unicode y seguidos los caracteres CR y LF a la secuencia del array,
		/// o el carácter Unicode y LF si el array se configuró con código Unix.
		/// </summary>
		/// 
		//.........................................................................
		public void AppendLine(char item)
		{
			// Unix is read on every call, so changing it affects only endings written afterwards,
			// never ones already in the buffer.
			if (Unix)
			{ AppendItems(item, '\n'); }
			else
			{ AppendItems(item, '\r', '\n'); }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Adds a specifed amount of Unicode characters and in turn CR 
		/// and LF characters to the sequence of the array, or a specifed amount 
		/// of Unicode characters and LF if the array was set to Unix 
		/// coding.
		/// <para>---</para>
		/// Agrega una cantidad especificada de caracteres Unicode y 
		/// seguidos los caracteres CR y LF a la secuencia del array,
		/// o una cantidad especificada de caracteres Unicode y LF si 
		/// el array se configuró con código Unix.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void AppendLine(char item, int count)
		{
			// Counts of 2 or more take the direct fill path; 1 and 0 defer to the simpler
			// overloads, and negatives throw.
			if (count >= 2)
			{
				// Unix is read once so that the space ensured and the ending actually written
				// agree.
				bool unix = Unix;
				// Room for count chars plus the one- or two-char ending is ensured before pinning,
				// because growing may replace _items and a pointer pinned earlier would point into
				// the old array. Example: count 3 on Windows ensures 5 more slots.
				EnsureAppend(count + (unix ? 1 : 2));
				fixed (char* pc = _items)
				{
					// Fills count copies of item starting at the current end of the live text.
					General.Fill(pc + _size, count, item);
					_size += count;
					// The Windows branch stores CR (0x0D) in the low half and LF (0x0A) in the
					// high half with one 32-bit write, which on the little-endian layout puts CR
					// first, then advances _size past both.
					if (!unix)
					{
						*(int*)(pc + _size) = 0x000A000D;
						_size += 2;
					}
					else
					{
						// The Unix ending is a single LF at the end, and _size grows by one.
						pc[_size++] = '\n';
						// 10
					}
				}
				return;
			}

			// Count 1 reduces to the char plus its ending, and count 0 to a bare ending.
			if (count == 1)
			{ AppendLine(item); }
			else if (count == 0)
			{ AppendLine(); }
			else
			{ throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE); }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Adds all Unicode chars of the array and in turn CR and LF characters 
		/// to the sequence of the source array, or all given Unicode chars and LF 
		/// if the array was set to Unix coding.
		/// <para>---</para>
		/// Agrega todos los caracteres Unicode de la matriz y, a su vez, 
		/// los caracteres CR y LF a la secuencia del array fuente, o todos los 
		/// caracteres Unicode dados y LF si el array se configuró con código Unix.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void AppendLine(char[] arr)
		{
			int len;
			// An empty array appends only the line ending; otherwise the whole array is pinned and
			// passed to the pointer overload.
			if ((len = arr.Length) != 0)
			{
				fixed (char* pArr = arr)
				{ AppendLine(pArr, len); }
				return;
			}

			AppendLine();
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Adds a specifed amount of Unicode chars of the array and in turn CR and 
		/// LF characters to the sequence of the source array, or a specifed amount 
		/// of Unicode chars of the array and LF if Unix is true.
		/// <para>---</para>
		/// Agrega una cantidad especificada de caracteres Unicode de la matriz y, 
		/// a su vez, los caracteres CR y LF a la secuencia del array fuente, o 
		/// una cantidad especificada de caracteres Unicode del array y LF si 
		/// Unix es cierto.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void AppendLine(char[] arr, int count)
		{
			// Only the upper bound is checked here; a negative count reaches the pointer overload
			// and is rejected there. Example: count -1 on a 5-char array passes this test, then
			// throws ArgumentOutOfRangeException for count.
			if (count > arr.Length)
			{ throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY); }
			if (count != 0)
			{ fixed (char* pArr = arr) { AppendLine(pArr, count); } return; }

			AppendLine();
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Adds from a specifed index a specifed amount of Unicode chars of the array 
		/// and in turn CR and LF characters to the sequence of the source array, or 
		/// from a specifed index a specifed amount of Unicode chars of the array and 
		/// LF if Unix is true.
		/// <para>---</para>
		/// Agrega desde un índice especificado una cantidad especificada de caracteres Unicode 
		/// de la matriz y, a su vez, los caracteres CR y LF a la secuencia del array fuente, o 
		/// desde un índice especificado una cantidad especificada de caracteres Unicode del 
		/// array y LF si Unix es cierto.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void AppendLine(char[] arr, int arrIndex, int count)
		{
			// Checks that the slice from arrIndex for count chars fits inside arr. A negative
			// count is rejected by the pointer overload instead, e.g. arrIndex 0 and count -1 on a
			// 5-char array.
			if (arrIndex < 0 || arr.Length < (arrIndex + count))
			{ throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
			// The pinned pointer is offset by arrIndex so the pointer overload copies exactly the
			// requested slice.
			if (count != 0)
			{ fixed (char* pArr = arr) { AppendLine(pArr + arrIndex, count); } return; }

			AppendLine();
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Adds Unicode chars of the array by pointer and in turn CR and LF 
		/// characters to the sequence of the array, or Unicode chars of the 
		/// array by pointer and LF if the array was set to Unix coding.
		/// <para>---</para>
		/// Agrega los caracteres Unicode de la matriz por puntero y, a su vez, 
		/// CR y LF a la secuencia del array, o agrega los caracteres Unicode de 
		/// la matriz por puntero y LF si el array se configuró con código Unix.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void AppendLine(char* arr, int count)
		{
			// Mirrors AppendLine(char, int) but copies count chars from arr instead of filling;
			// arr must point at count readable chars.
			if (count >= 2)
			{
				bool unix = Unix;
				// Space is ensured before _items is pinned so the copy and the ending land in the
				// current array; e.g. count 10 under Unix ensures 11 slots.
				EnsureAppend(count + (unix ? 1 : 2));
				fixed (char* pc = _items)
				{
					General.Copy(arr, pc + _size, count);
					_size += count;
					// Ends the line with CR LF through one 32-bit store, or with LF alone under
					// Unix, keeping _size in step with the chars written.
					if (!unix)
					{
						*(int*)(pc + _size) = 0x000A000D;
						_size += 2;
					}
					else
					{
						pc[_size++] = '\n';
						// 10
					}
				}
				return;
			}

			// A single char is read through the pointer and appended with its ending; count 0
			// gives only the ending.
			if (count == 1)
			{ AppendLine(*arr); }
			else if (count == 0)
			{ AppendLine(); }
			else
			{ throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE); }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Inserts a CR LF at specifed position of Length of the array.
		/// <para>---</para>
		/// Inserta CR LF en la posición Length especificada del array.
		/// </summary>
		/// 
		//.........................................................................
		public void InsertLine(int startIndex)
		{
			// Under Unix one LF is inserted at startIndex, otherwise CR then LF; the text that was
			// at startIndex follows the inserted ending.
			if (Unix) { Insert(startIndex, '\n'); } else { InsertItems(startIndex, '\r', '\n'); }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Inserts a Unicode char and CR LF at specifed position of Length of the array.
		/// <para>---</para>
		/// Inserta un carácter Unicode y CR LF en la posición Length especificada del array.
		/// </summary>
		/// 
		//.........................................................................
		public void InsertLine(int startIndex, char item)
		{
			// The char is placed at startIndex and the ending right after it, in a single
			// insertion.
			if (Unix) { InsertItems(startIndex, item, '\n'); }
			else { InsertItems(startIndex, item, '\r', '\n'); }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Inserts a Unicode char repeatedly and CR LF at specifed position 
		/// of Length of the array.
		/// <para>---</para>
		/// Inserta un carácter Unicode repetidamente y CR LF en la posición 
		/// Length especificada del array.
		/// </summary>
		/// 
		//.........................................................................
		public void InsertLine(int startIndex, char item, int count)
		{
			// For 2 or more copies the gap is reserved once and then filled, instead of inserting
			// char by char.
			if (count >= 2)
			{
				if (!Unix)
				{
					// Reserves count + 2 positions at startIndex; Set writes the repeated char
					// into the first count of them and SetItems writes CR LF into the last two.
					// Example: startIndex 4 and count 3 fill positions 4 to 6, put CR at 7 and LF
					// at 8.
					Reserve(startIndex, count + 2);
					Set(startIndex, item, count);
					SetItems(startIndex + count, '\r', '\n');
				}
				else
				{
					// Unix needs one slot fewer, and its LF goes to startIndex + count.
					Reserve(startIndex, count + 1);
					Set(startIndex, item, count);
					Set(startIndex + count, '\n');
				}
				return;
			}

			// Counts 1 and 0 fall back to the single-char and bare-ending overloads; negatives
			// throw.
			if (count == 1)
			{ InsertLine(startIndex, item); }
			else if (count == 0)
			{ InsertLine(startIndex); }
			else
			{ throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE); }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Inserts Unicode chars from another array and CR LF at specifed 
		/// position of Length of the array.
		/// <para>---</para>
		/// Inserta caracteres Unicode de otra matriz y CR LF en la posición 
		/// Length especificada del array.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void InsertLine(int startIndex, char[] arr)
		{
			int len;
			// An empty array inserts only the line ending at startIndex.
			if ((len = arr.Length) != 0)
			{
				fixed (char* pArr = arr)
				{ InsertLine(startIndex, pArr, len); }
				return;
			}

			InsertLine(startIndex);
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Inserts a specifed amount of Unicode chars from another array and CR 
		/// LF at specifed position of Length of the array.
		/// <para>---</para>
		/// Inserta una cantidad especificada de caracteres Unicode de otra matriz y CR 
		/// LF en la posición Length especificada del array.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void InsertLine(int startIndex, char[] arr, int count)
		{
			// Only count > arr.Length is rejected here; count 0 inserts just the ending.
			if (count > arr.Length)
			{ throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY); }
			if (count != 0)
			{ fixed (char* pArr = arr) { InsertLine(startIndex, pArr, count); } return; }

			InsertLine(startIndex);
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// From an specifed index inserts a specifed amount of Unicode chars from 
		/// another array and CR LF at specifed position of Length of the array.
		/// <para>---</para>
		/// Desde un índice especificado inserta una cantidad especificada de caracteres 
		/// Unicode de otra matriz y CR LF en la posición Length especificada del array.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void InsertLine(int startIndex, char[] arr, int arrIndex, int count)
		{
			// Rejects a negative arrIndex or a slice running past the end of arr, then offsets the
			// pinned pointer by arrIndex.
			if (arrIndex < 0 || arr.Length < (arrIndex + count))
			{ throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
			if (count != 0)
			{ fixed (char* pArr = arr) { InsertLine(startIndex, pArr + arrIndex, count); } return; }

			InsertLine(startIndex);
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Inserts Unicode chars from another array by pointer and CR LF at 
		/// specifed position of Length of the array.
		/// <para>---</para>
		/// Inserta caracteres Unicode de otra matriz por puntero y CR LF en 
		/// la posición Length especificada del array.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void InsertLine(int startIndex, char* arr, int count)
		{
			// count is used as given; the array overloads bound it before calling. Reserve opens
			// count slots plus the ending length at startIndex, and the chars are written in front
			// of the ending, so the inserted line reads the chars and then CR LF, or LF under
			// Unix.
			if (!Unix)
			{
				Reserve(startIndex, count + 2);
				Set(startIndex, arr, count);
				SetItems(startIndex + count, '\r', '\n');
			}
			else
			{
				Reserve(startIndex, count + 1);
				Set(startIndex, arr, count);
				Set(startIndex + count, '\n');
			}
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Converts lowercase characters on the array to uppercase, 
		/// based on some pair values of characters in TableCase property.
		/// <para>---</para>
		/// Convierte caracteres de minúsculas a mayúsculas en el array, 
		/// basándose en algunos pares de caracteres de la propiedad TableCase.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ToUpper()
		{
			// An empty buffer is skipped, which also avoids pinning a zero-length array to a null
			// pointer; casing then runs in place through the TableCase pairs.
			if (_size != 0)
			{
				fixed (char* pc = _items)
				{ Texts.ToUpper(pc, _size, TableCase); }
			}
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Converts a range of character positions on the array containing lowercase 
		/// characters to uppercase, based on some pair values of characters in TableCase 
		/// property.
		/// <para>---</para>
		/// Convierte un rango de posiciones de caracteres en el array que contienen caracteres 
		/// de minúscula a mayúscula, basándose en algunos pares de caracteres de la propiedad 
		/// TableCase.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ToUpper(int startIndex, int count)
		{
			// This range rule holds for all ranged case methods: startIndex and count must be
			// non-negative and startIndex + count at most _size. Example: with _size 10, (7, 3) is
			// accepted and (8, 3) is rejected.
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
			{ throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
			// A zero count passes validation and does nothing; otherwise only the count chars from
			// startIndex are converted, using the TableCase pairs.
			if (count != 0)
			{ fixed (char* pc = _items) { Texts.ToUpper(pc + startIndex, count, TableCase); } }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Converts lowercase characters on the array to uppercase.
		/// <para>---</para>
		/// Convierte caracteres de minúsculas a mayúsculas en el array.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ToUpperInvariant()
		{
			// Uses Texts.ToUpperInvariant instead of TableCase; the conversion is in place and
			// _size is not updated.
			if (_size != 0)
			{
				fixed (char* pc = _items)
				{ Texts.ToUpperInvariant(pc, _size); }
			}
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Converts a range of character positions on the array containing lowercase 
		/// characters to uppercase.
		/// <para>---</para>
		/// Convierte un rango de posiciones de caracteres en el array que contienen caracteres 
		/// de minúscula a mayúscula.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ToUpperInvariant(int startIndex, int count)
		{
			// Applies the same bounds rule as ToUpper(int, int) before converting the slice.
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
			{ throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
			if (count != 0)
			{ fixed (char* pc = _items) { Texts.ToUpperInvariant(pc + startIndex, count); } }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Converts uppercase characters on the array to lowercase, 
		/// based on some pair values of characters in TableCase property.
		/// <para>---</para>
		/// Convierte caracteres de mayúsculas a minúsculas en el array, 
		/// basándose en algunos pares de caracteres de la propiedad TableCase.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ToLower()
		{
			// Lower-cases in place through the TableCase pairs, leaving _size unchanged.
			if (_size != 0)
			{
				fixed (char* pc = _items)
				{ Texts.ToLower(pc, _size, TableCase); }
			}
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Converts a range of character positions on the array containing uppercase 
		/// characters to lowercase, based on some pair values of characters in 
		/// TableCase property.
		/// <para>---</para>
		/// Convierte un rango de posiciones de caracteres en el array que contienen caracteres 
		/// de mayúscula a minúscula, basándose en algunos pares de caracteres de la propiedad 
		/// TableCase.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ToLower(int startIndex, int count)
		{
			// Validated like the other ranged case methods, then offset into the pinned buffer by
			// startIndex.
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
			{ throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
			if (count != 0)
			{ fixed (char* pc = _items) { Texts.ToLower(pc + startIndex, count, TableCase); } }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Converts uppercase characters on the array to lowercase.
		/// <para>---</para>
		/// Convierte caracteres de mayúsculas a minúsculas en el array.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ToLowerInvariant()
		{
			// Invariant lower-casing of the whole live text, skipped when the buffer is empty.
			if (_size != 0)
			{
				fixed (char* pc = _items)
				{ Texts.ToLowerInvariant(pc, _size); }
			}
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Converts a range of character positions on the array containing uppercase 
		/// characters to lowercase.
		/// <para>---</para>
		/// Convierte un rango de posiciones de caracteres en el array que contienen caracteres 
		/// de mayúscula a minúscula.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ToLowerInvariant(int startIndex, int count)
		{
			// Applies the same bounds check; count 0 is a no-op.
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
			{ throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
			if (count != 0)
			{ fixed (char* pc = _items) { Texts.ToLowerInvariant(pc + startIndex, count); } }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Converts uppercase/lowercase characters on the array to upper/lowercase, 
		/// based on some pair values of characters in TableCase property.
		/// <para>---</para>
		/// Convierte los caracteres de mayúscula/minúscula en el array a mayúscula/minúscula, 
		/// basándose en algunos pares de caracteres de la propiedad TableCase.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ToProper()
		{
			// Texts.ToProper walks the whole live text with TableCase and replaces chars in place.
			if (_size != 0)
			{
				fixed (char* pc = _items)
				{ Texts.ToProper(pc, _size, TableCase); }
			}
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Converts a range of character positions on the array containing upper/lower 
		/// characters to lower/upper, based on some pair values of characters in 
		/// TableCase property.
		/// <para>---</para>
		/// Convierte un rango de posiciones de caracteres en el array que contienen caracteres 
		/// de mayúscula/minúscula a minúscula/mayúscula, basándose en algunos pares de caracteres 
		/// de la propiedad TableCase.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ToProper(int startIndex, int count)
		{
			// Only the slice from startIndex is passed, so Texts.ToProper sees nothing before it.
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
			{ throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
			if (count != 0)
			{ fixed (char* pc = _items) { Texts.ToProper(pc + startIndex, count, TableCase); } }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Converts uppercase/lowercase characters on the array to upper/lowercase, 
		/// based on some pair values of characters in TableCase property.
		/// <para>---</para>
		/// Convierte los caracteres de mayúscula/minúscula en el array a mayúscula/minúscula, 
		/// basándose en algunos pares de caracteres de la propiedad TableCase.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ToProper(ParagraphMode mPar, bool stopUpLow)
		{
			// mPar and stopUpLow are forwarded unchanged to Texts.ToProper together with
			// TableCase.
			if (_size != 0)
			{
				fixed (char* pc = _items)
				{ Texts.ToProper(pc, _size, mPar, stopUpLow, TableCase); }
			}
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Converts a range of character positions on the array containing upper/lower 
		/// characters to lower/upper, based on some pair values of characters in 
		/// TableCase property.
		/// <para>---</para>
		/// Convierte un rango de posiciones de caracteres en el array que contienen caracteres 
		/// de mayúscula/minúscula a minúscula/mayúscula, basándose en algunos pares de caracteres 
		/// de la propiedad TableCase.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void ToProper(int startIndex, int count, ParagraphMode mPar, bool stopUpLow)
		{
			// Applies the same bounds rule, then passes the slice, mPar and stopUpLow to
			// Texts.ToProper.
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
			{ throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY); }
			if (count != 0)
			{ fixed (char* pc = _items) { Texts.ToProper(pc + startIndex, count, mPar, stopUpLow, TableCase); } }
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Replaces blank characters (blanks, breaks, etc) with a blank so 
		/// UTF8/UTF16 character set.
		/// <para>---</para>
		/// Sustituye los caracteres blancos (espacios, 'breaks', etc) por un espacio en 
		/// blanco en el grupo de caracteres UTF8/UTF16.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe void BlankToSpace()
		{
			// TxtComp.ReplaceBlanks gets ' ' as the replacement and works in place; _size is not
			// changed, so each blank is swapped one for one.
			if (_size != 0)
			{
				fixed (char* pc = _items)
				{ TxtComp.ReplaceBlanks(pc, _size, ' '); }
			}
		}
		//.....................................................................

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Builds lines with wrap at left.
		/// <para>---</para>
		/// Construye líneas con corte a la izquierda.
		/// </summary>
		/// 
		//.........................................................................
		private unsafe void wrap(char* pc, int l, int medioWrap, int wrap,
			int pText, char* pi, int li)
		{
			#pragma warning disable 219

			PChar line, finLine;
			char* p;
			// When pText is nonzero, the first pText chars of pc form a prefix repeated before
			// every output line. p starts after the prefix, and l, wrap and medioWrap are reduced
			// by pText so they measure only the text that follows.
			if (pText != 0)
			{ p = pc + pText; l -= pText; wrap -= pText; medioWrap -= pText; }
			else
			{ p = pc; }

			int large;
			// wrap0 leaves two columns for the " -" added on a hard break. Example: wrap 30 with
			// pText 4 becomes 26, so a hard-broken line is the 4-char prefix, 24 chars and " -",
			// 30 in all, after the li chars of pi.
			int wrap0 = wrap - 2;
			do
			{
				large = wrap;
				// (' ') = 0x20; ('-') = 0x2D
				while (--large >= medioWrap)
				{
					switch (p[large])
					{
					case (char)0x09:     // tab (0x9)
					// Some separators are considered as spaces.
					// Algunos separadores son considerados como espacios.
					case (char)0x0020:   // Space
					case (char)0x0085:   // Next line
					case (char)0x00A0:   // No-break space
					case (char)0x1680:   // Ogham space mark
					case (char)0x2000:   // En space
					case (char)0x2001:   // Em quad
					case (char)0x2002:   // En space
					case (char)0x2003:   // Em space
					case (char)0x2004:   // Three-per-em space
					case (char)0x2005:   // Four-per-em space
					case (char)0x2006:   // Six-per-em space
					case (char)0x2007:   // Figure space
					case (char)0x2008:   // Punctuation space
					case (char)0x2009:   // Thin space
					case (char)0x200A:   // Hair space
					case (char)0x200B:   // Zero width space
					case (char)0x2028:   // Line separator
					case (char)0x2029:   // Paragraph separator
					case (char)0x202F:   // Narrow no-break space
					case (char)0x3000:   // Ideographic space
					goto sepFound;
					}
				}
				// [space,medioWrap) => medioWrap
				sepFound:
				if (large < medioWrap)
				{
					// A hard break writes, in order, the li chars of pi, the prefix and wrap0
					// chars of text, then " -" and the line ending, and moves p and l past the
					// text written.
					if (li != 0)
					{ Append(pi, li); }
					if (pText != 0)
					{ Append(pc, pText); }
					Append(p, wrap0);
					// The ending follows Unix: " -" and LF, or " -" and CR LF.
					if (!Unix) { AppendItems(' ', '-', '\r', '\n'); }
					else { AppendItems(' ', '-', '\n'); }

					l -= wrap0;
					p += wrap0;
				}
				else
				{
					line = new PChar(p, large, false, true);
					if (line.Length < medioWrap)
					{ line.Pointer[line.Length++] = ' '; large++;
						finLine = new PChar(p + large, l - large, large == wrap - 1, false);
						General.Copy(finLine.Pointer, p + line.Length, finLine.Length);

						l = finLine.Length + line.Length;
					}
					else
					{
						if (li != 0)
						{ Append(pi, li); }
						if (pText != 0)
						{ Append(pc, pText); }

						AppendLine(line.Pointer, line.Length);
						// After a line is written, p and l skip that line plus the one separator
						// char after it.
						p += (large = large + 1);
						l -= large;
					}
				}
			} while (l > wrap);

			// The remainder, at most wrap chars once the loop ends, becomes the last line with the
			// same indent and prefix; nothing is written when l has reached 0.
			if (l != 0)
			{
				if (li != 0)
				{ Append(pi, li); }
				if (pText != 0)
				{ Append(pc, pText); }

				AppendLine(p, l);
			}

			#pragma warning restore 219
		}
		//.....................................................................

		#endregion

		#region Búsquedas

		//----------------------------------------------------------------------------
		/// 
		/// <summary>
		/// Determines if a char exist on the array.
		/// <para>---</para>
		/// Determina si un carácter existe en el array.
		/// </summary>
		/// 
		//.........................................................................
		public unsafe bool Contains(char item, Ordinal comp, bool last)
		{
			// An empty buffer contains nothing; otherwise comp and last are passed to
			// TxtComp.Exist with the pinned live text.
			if (_size == 0) { return false; }
			fixed (char* pc = _items)
			{ return TxtComp.Exist(pc, _size, item, comp, last); }
		}

		/// <summary>
		/// Determines if a Unicode chars sequence exist in the array.
		/// </summary>
		public unsafe bool Contains(char[] arr, Ordinal comp, bool last)
		{
			int la;
			// A sequence longer than the live text cannot occur in it, so false is returned
			// without searching; the false passed to Exist is a fixed option of that call.
			if (_size == 0 || _size < (la = arr.Length)) { return false; }
			fixed (char* pc = _items)
			{
				fixed (char* pw = arr)
				{ return TxtComp.Exist(pc, _size, pw, la, false, comp, last); }
			}
		}

		/// <summary>
		/// Determines if a pointer Unicode chars sequence exist in the array.
		/// </summary>
		public unsafe bool Contains(char* pf, int lf, Ordinal comp, bool last)
		{
			// Applies the same length shortcut as the array overload; pf is read for lf chars, and
			// the same fixed false flag is passed.
			if (_size == 0 || _size < lf) { return false; }
			fixed (char* pc = _items)
			{ return TxtComp.Exist(pc, _size, pf, lf, false, comp, last); }
		}

		#endregion
	}
}
