/*
 * Edits the text held in SB's _items array, whose first _size characters form the content, either
 * in place or by rebuilding it. The Trim and RemoveQuotes overloads pin the array, let a PChar
 * work out the surviving span, slide that span to index 0 and shrink _size. The AppendLine and
 * InsertLine families write text followed by CR LF or, when Unix is true, a lone LF, and route
 * their array forms to pointer overloads. The case methods hand a pinned range to Texts. The
 * ReFormat overloads copy the content to a scratch buffer, reset _size to 0, cut the copy into
 * line views kept in a PChars list and then append them back. The private wrap helper emits one
 * long string as several lines through the same append calls.
 */
using System;
using System.Text;
using LorviTro.Col;
using LorviTro.Lit;
using LorviTro.Mem;

namespace LorviTro.Txt {

	/// <summary>
	///   Manages a variable-length string. An alternative to the
	///   <see cref="StringBuilder"/> class.</summary>
	/// <remarks>
	///   Each instance of the <see cref="String"/> class represents a
	///   fixed-length string. Using it to concatenate strings over and over
	///   will generate many intermediate strings and will hurt performance.
	///   The <see cref="SB"/> class exists for such cases.</remarks>
	public sealed partial class SB {

		/// <summary>
		///   Trims a string already present in <see cref="SB"/>, from
		///   the left, from the right or from both sides.</summary>
		/// <param name="pTrim">
		///   A pointer to the first element of a <see cref="char"/>
		///   array whose contents must be removed. It cannot be
		///   <see cref="IntPtr.Zero"/> and cannot be greater than
		///   <see cref="General.MaximumStack"/>.</param>
		/// <param name="lTrim">
		///   The number of elements in the <paramref name="pTrim"/>
		///   array. It cannot be less than <c>1</c>.</param>
		/// <param name="left">
		///   <c>true</c> to remove from the left, otherwise,
		///   <c>false</c>.</param>
		/// <param name="right">
		///   <c>true</c> to remove from the right,
		///   otherwise, <c>false</c>.</param>
		/// <exception cref="ArgumentNullException"><c>pTrim</c> is <c>System.IntPtr.Zero</c>.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><c>lTrim</c> is less than <c>1</c>.</exception>
		public unsafe void Trim(char* pTrim, int lTrim, bool left, bool right) {
			// An empty buffer has nothing to trim, so the method returns before pinning the array
			// or building a PChar.
			if (0 == _size)
				return;

			// The array stays pinned for the whole block because PChar holds raw pointers into it
			// and the copy below writes through them.
			fixed (char* pi = _items) {
				// PChar receives the content start, its length, the trim set and the side flags,
				// and exposes the surviving span as Pointer and Length.
				PChar pc = new PChar(pi, _size, pTrim, lTrim, left, right);
				// An unchanged length means nothing was removed, so the buffer is left exactly as
				// it was.
				if (pc.Length != _size) {
					// Two cases skip the move: an empty result, and a span that still starts at
					// index 0, which happens when only the right side lost characters. Example:
					// content "xxabx" trimmed of 'x' on both sides leaves a span at offset 2 of
					// length 2, which is copied down to offset 0.
					if (0 != pc.Length && pc.Pointer != pi)
						General.Copy(pc.Pointer, pi, pc.Length);
					// Lowering _size is enough to drop the tail; characters past it stay in the
					// array but are no longer part of the content.
					_size = pc.Length;
				}
			}
		}

		/// <summary>
		///   Trims a string already present in <see cref="SB"/> from
		///   the left, from the right or from both sides.</summary>
		/// <param name="left">
		///   <c>true</c> to remove from the left,
		///   otherwise, <c>false</c>.</param>
		/// <param name="right">
		///   <c>true</c> to remove from the right,
		///   otherwise, <c>false</c>.</param>
		/// <param name="cTrim">
		///   An array of <see cref="Char"/> whose contents must be removed (it can be
		///   any, single character, sequence of characters or white spaces).</param>
		public unsafe void Trim(bool left, bool right, char[] cTrim) {
			// Same flow as the pointer overload, fed here from a managed array that the fixed
			// statement pins alongside the buffer.
			if (0 == _size)
				return;
			int l = cTrim.Length;
			// An empty trim set can remove nothing, so the method returns without touching the
			// buffer.
			if (0 == l)
				return;

			fixed (char* pi = _items, pt = cTrim) {
				// The trim characters come from the pinned cTrim, and the side flags follow the
				// length, matching the pointer overload's constructor call.
				PChar pc = new PChar(pi, _size, pt, l, left, right);
				if (pc.Length != _size) {
					// As in the other overloads, the move is needed only when the kept span is not
					// empty and no longer begins at the buffer start.
					if (0 != pc.Length && pc.Pointer != pi)
						General.Copy(pc.Pointer, pi, pc.Length);
					_size = pc.Length;
				}
			}
		}

		/// <summary>
		///   Trims a string already present in <see cref="SB"/>.</summary>
		/// <param name="group">
		///   <see cref="CharGroup"/> enumeration value indicating
		///   which contents must be removed.</param>
		/// <param name="pch">
		///   Address of an array of characters whose contents must be removed,
		///   when <paramref name="group"/> is empty. <para>
		///   <c>Null</c> or <see cref="IntPtr.Zero"/> for it to be ignored.</para></param>
		/// <param name="lch">
		///   Number of elements to remove from <paramref name="pch"/>
		///   when <paramref name="group"/> is empty. If it is equal
		///   to <c>0</c> or <see cref="IntPtr.Zero"/>, the whole <paramref name="pch"/>
		///   string will be removed. It cannot be less than <c>0</c>.</param>
		/// <param name="left">
		///   <c>true</c> to remove from the left, otherwise,
		///   <c>false</c>.</param>
		/// <param name="right">
		///   <c>true</c> to remove from the right,
		///   otherwise, <c>false</c>.</param>
		/// <exception cref="ArgumentOutOfRangeException"><c>lch</c> is less than <c>0</c>.</exception>
		public unsafe void Trim(CharGroup group, char* pch, int lch, bool left, bool right) {
			// Returning on empty content means PChar is never built over a zero-length buffer.
			if (0 == _size)
				return;

			fixed (char* pi = _items) {
				// The characters to strip come from group, with pch and lch passed along as the
				// custom set; how the two combine is decided inside PChar.
				PChar pc = new PChar(pi, _size, group, pch, lch, left, right);
				if (pc.Length != _size) {
					// A span that lost leading characters is copied down to index 0 before the
					// length is lowered.
					if (0 != pc.Length && pc.Pointer != pi)
						General.Copy(pc.Pointer, pi, pc.Length);
					_size = pc.Length;
				}
			}
		}

		/// <summary>
		///   Trims a string already present in <see cref="SB"/>.</summary>
		/// <param name="group">
		///   <see cref="CharGroup"/> enumeration value indicating
		///   which contents must be removed.</param>
		/// <param name="left">
		///   <c>true</c> to remove from the left, otherwise,
		///   <c>false</c>.</param>
		/// <param name="right">
		///   <c>true</c> to remove from the right,
		///   otherwise, <c>false</c>.</param>
		/// <param name="custom">
		///   An array of <see cref="Char"/> whose contents must be removed when
		///   <paramref name="group"/> is empty.</param>
		public unsafe void Trim(CharGroup group, bool left, bool right, char[] custom) {
			if (0 == _size)
				return;

			fixed (char* pi = _items) {
				// This PChar constructor takes the side flags before the group and receives the
				// managed custom array directly, so only the content buffer is pinned here.
				PChar pc = new PChar(pi, _size, left, right, group, custom);
				if (pc.Length != _size) {
					// Same move-down step: shift only when the result is non-empty and starts past
					// index 0.
					if (0 != pc.Length && pc.Pointer != pi)
						General.Copy(pc.Pointer, pi, pc.Length);
					_size = pc.Length;
				}
			}
		}

		/// <summary>
		///   Removes just one quotation mark at the beginning, at the end, at the
		///   beginning and at the end or at both ends of the <see cref="SB"/> content.</summary>
		/// <remarks>
		///   <para>
		///   Quotation marks are: <c>"</c> <c>'</c> <c>`</c> characters.</para>
		///   The content needs to have at least two characters at both ends,
		///   otherwise, it won't be changed.</remarks>
		/// <param name="mode">
		///   <see cref="RemoveQuotesMode"/> enumeration value indicating through
		///   which code the quotes will be removed.</param>
		/// <param name="afterTrimL">
		///   <c>true</c> when after the call to <paramref name="mode"/>,
		///   spaces to the left of the string have been removed; otherwise
		///   <c>false</c>.</param>
		/// <param name="afterTrimR">
		///   <c>true</c> when after the call to <paramref name="mode"/>,
		///   spaces to the right of the string have been removed; otherwise
		///   <c>false</c>.</param>
		public unsafe void RemoveQuotes(RemoveQuotesMode mode, bool afterTrimL, bool afterTrimR) {
			// An empty buffer returns early, so the quote logic only ever sees at least one
			// character.
			if (0 == _size)
				return;

			fixed (char* pi = _items) {
				// PChar applies the quote-removal mode and the two trim flags in one construction
				// and reports the kept span.
				PChar pc = new PChar(pi, _size, mode, afterTrimL, afterTrimR);
				if (pc.Length != _size) {
					// When a leading quote was dropped the span begins after index 0 and is
					// shifted down; if only a trailing quote went, shrinking _size suffices.
					if (0 != pc.Length && pc.Pointer != pi)
						General.Copy(pc.Pointer, pi, pc.Length);
					_size = pc.Length;
				}
			}
		}

		/// <summary>
		///   Appends the current line terminator to the content of <see cref="SB"/>.</summary>
		/// <remarks>
		///   <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		public void AppendLine() {
			// In Windows style both terminator characters go in one AppendItems call; the Unix
			// path adds a single LF.
			if (Unix == false)
				AppendItems('\r', '\n');
			else
				Append('\n');
		}

		/// <summary>
		///   Appends an item followed by the current line terminator
		///   to the content of <see cref="SB"/>.</summary>
		/// <param name="item">
		///   The <see cref="char"/> item to be added to <see cref="SB"/>.</param>
		/// <remarks>
		///	  <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		public void AppendLine(char item) {
			// The character and the terminator are appended together, so a Windows-style line
			// grows by three characters and a Unix-style one by two.
			if (Unix == false)
				AppendItems(item, '\r', '\n');
			else
				AppendItems(item, '\n');
		}

		/// <summary>
		///   Appends an item multiple times followed by the current line terminator
		///   to the content of <see cref="SB"/>.</summary>
		/// <param name="item">
		///   The <see cref="char"/> item to be added to <see cref="SB"/>.</param>
		/// <param name="count">
		///   The number of times that <paramref name="item"/> must be repeated.</param>
		/// <remarks>
		///	  <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		/// <exception cref="ArgumentOutOfRangeException">
		///   The value of <paramref name="count"/> is less than <c>0</c>.</exception>
		public unsafe void AppendLine(char item, int count) {
			// Counts above one take a direct path that reserves room once and writes into the
			// array; 1 and 0 fall through to the simpler overloads below.
			if (count > 1) {
				// Unix is read once into a local so the space reserved and the terminator written
				// come from the same value.
				bool Unix = this.Unix;
				// Room for the repeated characters plus the terminator. Example: count 3 in
				// Windows style asks for 5 more characters.
				EnsureAppend(count + (Unix ? 1 : 2));
				fixed (char* pi = _items) {
					// Fill writes at _size, into space made by EnsureAppend, and only afterwards
					// is _size moved forward.
					General.Fill(pi + _size, count, item);
					_size += count;
					// In Windows style a single 32-bit store writes both terminator characters; on
					// little-endian hardware the low half 0x000D (CR) lands at the lower address
					// and the high half 0x000A (LF) after it.
					if (!Unix) {
						*((int*)(pi + _size)) = 0x000A000D;
						// The length grows by two to cover the CR and LF just stored.
						_size += 2;
					} else {
						// Unix style stores a single LF and advances the length in the same
						// statement.
						pi[_size++] = '\n';
					}
				}
				return;
			}

			// A count of 1 maps to the single-character overload and 0 to a bare terminator; only
			// negative counts reach the exception.
			if (count == 1)
				AppendLine(item);
			else if (count == 0)
				AppendLine();
			else
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
		}

		/// <summary>
		///   Appends an array of characters followed by the current line terminator
		///   to the content of <see cref="SB"/>.</summary>
		/// <param name="arr">
		///   The <see cref="Array"/> of <see cref="Char"/> items to be added to <see cref="SB"/>.</param>
		/// <remarks>
		///	  <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		/// <exception cref="ArgumentNullException"><paramref name="arr"/> is <c>null</c>.</exception>
		public unsafe void AppendLine(char[] arr) {
			// An empty array produces just a line terminator, so the pointer overload is never
			// called with a zero count from here.
			int l = arr.Length;
			if (0 == l)
				AppendLine();
			else {
				// Pinning lets the pointer overload copy straight from the array; the pin ends
				// when that call returns.
				fixed (char* pa = arr) {
					AppendLine(pa, l);
				}
			}
		}

		/// <summary>
		///   Appends <paramref name="count"/> elements of an array of characters
		///   followed by the current line terminator to the content of <see cref="SB"/>.</summary>
		/// <param name="arr">
		///   The <see cref="Array"/> of <see cref="Char"/> items to be added to <see cref="SB"/>.</param>
		/// <param name="count">
		///   The number of <see cref="Char"/> elements of <paramref name="arr"/> to be added to <see cref="SB"/>.</param>
		/// <remarks>
		///	  <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		/// <exception cref="ArgumentNullException"><paramref name="arr"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="count"/> is greater than
		///   the <paramref name="arr"/> array size.</exception>
		public unsafe void AppendLine(char[] arr, int count) {
			// Only the upper bound is checked here; a negative count skips the zero branch and is
			// rejected by the pointer overload's exception branch.
			if (arr.Length < count)
				throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			// A zero count writes only the terminator.
			if (0 == count)
				AppendLine();
			else {
				fixed (char* pa = arr) {
					AppendLine(pa, count);
				}
			}
		}

		/// <summary>
		///   Appends elements of an array of characters followed by the
		///   current line terminator to the content of <see cref="SB"/>.</summary>
		/// <param name="arr">
		///   The <see cref="Array"/> of <see cref="Char"/> items to be added to <see cref="SB"/>.</param>
		/// <param name="arrIndex">
		///   The array index to start appending from.</param>
		/// <param name="count">
		///   The number of <see cref="Char"/> elements of <paramref name="arr"/> to be added to <see cref="SB"/>.</param>
		/// <remarks>
		///	  <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		/// <exception cref="ArgumentNullException"><paramref name="arr"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="arrIndex,count"/> is negative
		///   or greater than the <paramref name="arr"/> array size.</exception>
		public unsafe void AppendLine(char[] arr, int arrIndex, int count) {
			// The slice from arrIndex to arrIndex + count must lie inside the array. Example: a
			// 10-element array accepts arrIndex 7 with count 3 but rejects count 4.
			if (arrIndex < 0 || arr.Length < arrIndex + count)
				throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0)
				AppendLine();
			else {
				fixed (char* pa = arr) {
					// The pointer is offset by arrIndex so the pointer overload sees only the
					// requested slice.
					AppendLine(pa + arrIndex, count);
				}
			}
		}

		/// <summary>
		///   Appends <paramref name="count"/> elements of an array of characters
		///   followed by the current line terminator to the content of <see cref="SB"/>.</summary>
		/// <param name="arr">
		///   The address of the first element of a <see cref="Char"/> array to be
		///   added to <see cref="SB"/>. It cannot be <see cref="IntPtr.Zero"/> and
		///   cannot be greater than <see cref="General.MaximumStack"/>.
		///   The string must not end with <c>null</c> or <see cref="Char.MinValue"/>.</param>
		/// <param name="count">
		///   The number of elements in the <paramref name="arr"/> array. It must be greater than <c>0</c>.</param>
		/// <remarks>
		///	  <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		/// <exception cref="ArgumentNullException"><paramref name="arr"/> is <c>System.IntPtr.Zero</c>.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="count"/> is less than <c>0</c>.</exception>
		public unsafe void AppendLine(char* arr, int count) {
			// Mirrors the repeated-character overload, but copies count characters from arr
			// instead of filling with one.
			if (count > 1) {
				bool Unix = this.Unix;
				// Example: count 5 in Unix style reserves 6 characters.
				EnsureAppend(count + (Unix ? 1 : 2));
				fixed (char* pi = _items) {
					// The copy lands at the current end, in the space just reserved, and only then
					// is _size advanced.
					General.Copy(arr, pi + _size, count);
					_size += count;
					// Same 32-bit store as in the repeated-character overload: CR at the lower
					// address, LF after it.
					if (!Unix) {
						*((int*)(pi + _size)) = 0x000A000D;
						_size += 2;
					} else {
						pi[_size++] = '\n';
					}
				}
				return;
			}

			// With count 1 the single character is read through the pointer and handed to
			// AppendLine(char).
			if (count == 1)
				AppendLine(*arr);
			else if (count == 0)
				AppendLine();
			else
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
		}

		/// <summary>
		///   Inserts the current line terminator at a given position in <see cref="SB"/>.</summary>
		///   <para>
		///   If the position is less than the <see cref="SB.Length"/>
		///   value, characters at and after the given position are moved
		///   towards the end of <see cref="SB"/>as many times as necessary.</para>
		/// <param name="startIndex">
		///   The position where the insert operation should start.</param>
		/// <remarks>
		///	  <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		public void InsertLine(int startIndex) {
			// The terminator is inserted at startIndex, moving later content to the right; index
			// checks are left to InsertItems and Insert.
			if (Unix == false)
				InsertItems(startIndex, '\r', '\n');
			else
				Insert(startIndex, '\n');
		}

		/// <summary>
		///   Inserts the current line terminator at a given position in <see cref="SB"/>.</summary>
		/// <param name="startIndex">
		///   The position where the insert operation should start for the first time.</param>
		/// <param name="item">
		///   The <see cref="char"/> item to be added to <see cref="SB"/>.</param>
		/// <remarks>
		///   <para>
		///   If the position is less than the <see cref="SB.Length"/>
		///   value, characters at and after the given position are moved
		///   towards the end of <see cref="SB"/>as many times as necessary.</para>
		///   <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		public void InsertLine(int startIndex, char item) {
			// The character comes first, then the terminator, all inserted at startIndex in one
			// call.
			if (Unix == false)
				InsertItems(startIndex, item, '\r', '\n');
			else
				InsertItems(startIndex, item, '\n');
		}

		/// <summary>
		///   Inserts the current line terminator at a given position in <see cref="SB"/>.</summary>
		/// <param name="startIndex">
		///   The position where the insert operation should start for the first time.</param>
		/// <param name="item">
		///   The <see cref="char"/> items to be added to <see cref="SB"/>.</param>
		/// <param name="count">
		///   The number of times <paramref name="item"/> must be repeated.</param>
		/// <remarks>
		///   <para>
		///   If the position is less than the <see cref="SB.Length"/>
		///   value, characters at and after the given position are moved
		///   towards the end of <see cref="SB"/>as many times as necessary.</para>
		///   <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="count"/>
		///   is less than <c>0</c>.</exception>
		public void InsertLine(int startIndex, char item, int count) {
			// For counts above one the gap is opened once with Reserve and then filled with Set
			// calls, instead of inserting character by character.
			if (count > 1) {
				if (!Unix) {
					// The Set calls fill exactly count + 2 positions. Example: startIndex 4 and
					// count 3 put item at positions 4 to 6 and CR LF at positions 7 and 8.
					Reserve(startIndex, count + 2);
					Set(startIndex, item, count);
					SetItems(startIndex + count, '\r', '\n');
				} else {
					// Unix style needs one slot less: the repeated characters, then a single LF at
					// startIndex + count.
					Reserve(startIndex, count + 1);
					Set(startIndex, item, count);
					Set(startIndex + count, '\n');
				}
				return;
			}
			// Count 1 and 0 reuse the simpler overloads; only a negative count throws.
			if (count == 1)
				InsertLine(startIndex, item);
			else if (count == 0)
				InsertLine(startIndex);
			else
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
		}

		/// <summary>
		///   Inserts the current line terminator at a given position in <see cref="SB"/>.</summary>
		/// <param name="startIndex">
		///   The position where the insert operation should start for the first time.</param>
		/// <param name="arr">
		///   The array of <see cref="char"/> items to be added to <see cref="SB"/>.</param>
		/// <remarks>
		///   <para>
		///   If the position is less than the <see cref="SB.Length"/>
		///   value, characters at and after the given position are moved
		///   towards the end of <see cref="SB"/>as many times as necessary.</para>
		///   <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		public unsafe void InsertLine(int startIndex, char[] arr) {
			// An empty array inserts only the terminator; otherwise the pinned array goes to the
			// pointer overload.
			int l = arr.Length;
			if (0 == l)
				InsertLine(startIndex);
			else {
				fixed (char* pa = arr) {
					InsertLine(startIndex, pa, l);
				}
			}
		}

		/// <summary>
		///   Inserts the current line terminator at a given position in <see cref="SB"/>.</summary>
		/// <param name="startIndex">
		///   The position where the insert operation should start for the first time.</param>
		/// <param name="arr">
		///   The array of <see cref="char"/> items to be added to <see cref="SB"/>.</param>
		/// <param name="count">
		///   The number of <see cref="char"/> elements in <paramref name="arr"/> to be used
		///   by the insert operation. It must be greater than <c>0</c>.</param>
		/// <remarks>
		///   <para>
		///   If the position is less than the <see cref="SB.Length"/>
		///   value, characters at and after the given position are moved
		///   towards the end of <see cref="SB"/>as many times as necessary.</para>
		///   <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="count"/>
		///   is greater than the <paramref name="arr"/> array size.</exception>
		public unsafe void InsertLine(int startIndex, char[] arr, int count) {
			// Counts above the array length are rejected here; zero inserts only the terminator.
			if (arr.Length < count)
				throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
			if (count == 0)
				InsertLine(startIndex);
			else {
				fixed (char* pa = arr) {
					InsertLine(startIndex, pa, count);
				}
			}
		}

		/// <summary>
		///   Inserts the current line terminator at a given position in <see cref="SB"/>.</summary>
		/// <param name="startIndex">
		///   The position where the insert operation should start for the first time.</param>
		/// <param name="arr">
		///   The array of <see cref="char"/> items to be added to <see cref="SB"/>.</param>
		/// <param name="arrIndex">
		///   The array index to start from.</param>
		/// <param name="count">
		///   The number of <see cref="char"/> elements in <paramref name="arr"/> to be used
		///   by the insert operation. It must be greater than <c>0</c>.</param>
		/// <remarks>
		///   <para>
		///   If the position is less than the <see cref="SB.Length"/>
		///   value, characters at and after the given position are moved
		///   towards the end of <see cref="SB"/>as many times as necessary.</para>
		///   <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="arrIndex,count"/>
		///   is negative or greater than the content length of the <paramref name="arr"/>
		///   array.</exception>
		public unsafe void InsertLine(int startIndex, char[] arr, int arrIndex, int count) {
			// Same slice rule as the matching AppendLine overload; the pointer passed on starts at
			// arrIndex.
			if (arrIndex < 0 || arr.Length < arrIndex + count)
				throw new ArgumentOutOfRangeException("arrIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count == 0)
				InsertLine(startIndex);
			else {
				fixed (char* pa = arr) {
					InsertLine(startIndex, pa + arrIndex, count);
				}
			}
		}

		/// <summary>
		///   Inserts the current line terminator at a given position in <see cref="SB"/>.</summary>
		/// <param name="startIndex">
		///   The position where the insert operation should start for the first time.</param>
		/// <param name="arr">
		///   The address of the first element of a <see cref="char"/> array whose
		///   elements are to be inserted. It cannot be <see cref="IntPtr.Zero"/> and
		///   cannot be greater than <see cref="General.MaximumStack"/>.</param>
		/// <param name="count">
		///   The number of chars in the <paramref name="arr"/> array to be used
		///   by the insert operation. It cannot be less than <c>0</c>.</param>
		/// <remarks>
		///   <para>
		///   If the position is less than the <see cref="SB.Length"/>
		///   value, characters at and after the given position are moved
		///   towards the end of <see cref="SB"/>as many times as necessary.</para>
		///   <list type="bullet">
		///     <item>
		///     <term>Unix = <c>false</c></term>
		///     <description>The line terminator is <c>\r\n</c>.</description></item>
		///     <item>
		///     <term>Unix = <c>true</c></term>
		///     <description>The line terminator is <c>\n</c>.</description></item></list>
		///   <para>
		///   In Visual Studio and Visual Studio Code, change
		///   this configuration for the text file:</para>
		///   <para>
		///   <c>CR LF</c> = <c>false</c>; <c>LF</c> = <c>true</c>.</para>
		///   <para>
		///   In Unix, option <c>LF</c> (<c>true</c>) should be used
		///   so that the clipboard contents are not altered.</para></remarks>
		/// <exception cref="ArgumentNullException"><paramref name="arr"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="count"/>
		///   is less than <c>0</c>.</exception>
		public unsafe void InsertLine(int startIndex, char* arr, int count) {
			// The reserved width equals the writes that follow: count copied characters plus two
			// for CR LF.
			if (!Unix) {
				Reserve(startIndex, count + 2);
				Set(startIndex, arr, count);
				SetItems(startIndex + count, '\r', '\n');
			} else {
				// Unix style: count characters and then one LF.
				Reserve(startIndex, count + 1);
				Set(startIndex, arr, count);
				Set(startIndex + count, '\n');
			}
		}

		/// <summary>
		///   Converts to upper case the content of <see cref="SB"/>.</summary>
		public unsafe void ToUpper() {
			// Case is changed in place over the whole content using TableCase; an empty buffer is
			// skipped, so Texts is never given length 0.
			if (0 != _size)
				fixed (char* p = _items) {
					Texts.ToUpper(p, _size, TableCase);
				}
		}

		/// <summary>
		///   Converts to upper case the specified range of <see cref="SB"/> content.</summary>
		/// <param name="startIndex">
		///   Index of the 1st character of the <see cref="SB"/> content whose
		///   case will be changed. It cannot be less than <c>0</c> and cannot be
		///   greater than <see cref="Length"/>.</param>
		/// <param name="count">
		///   Number of characters of the <see cref="SB"/> content whose case
		///   will be changed. It cannot be less than <c>0</c>.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is
		///   less than <c>0</c> or is greater than <see cref="SB.Length"/>; or
		///   <paramref name="count"/> is negative or greater than
		///   the <see cref="SB"/> content height minus <paramref name="startIndex"/>.</exception>
		public unsafe void ToUpper(int startIndex, int count) {
			// Range rule shared by all ranged case methods: both values non-negative and the range
			// ending no later than _size. Example: with _size 10, startIndex 8 and count 2 pass,
			// count 3 throws, and startIndex 10 with count 0 passes and changes nothing.
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			// A zero count passes validation but changes nothing, so the array is not pinned.
			if (count != 0)
				fixed (char* p = _items) {
					Texts.ToUpper(p + startIndex, count, TableCase);
				}
		}

		/// <summary>
		///   Converts to upper case the content of <see cref="SB"/>, using the invariant letter-case table.</summary>
		public unsafe void ToUpperInvariant() {
			// The invariant variants pass no TableCase, so their result does not depend on that
			// table.
			if (0 != _size)
				fixed (char* p = _items) {
					Texts.ToUpperInvariant(p, _size);
				}
		}

		/// <summary>
		///   Converts to upper case the specified range of <see cref="SB"/> content,
		///   using the invariant letter-case table.</summary>
		/// <param name="startIndex">
		///   Index of the 1st character of the <see cref="SB"/> content whose
		///   case will be changed. It cannot be less than <c>0</c> and cannot be
		///   greater than <see cref="Length"/>.</param>
		/// <param name="count">
		///   Number of characters of the <see cref="SB"/> content whose case will be changed.
		///   It cannot be less than <c>0</c>.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is
		///   less than <c>0</c> or is greater than <see cref="SB.Length"/>; or
		///   <paramref name="count"/> is negative or greater than the <see cref="SB"/>
		///   content height minus <paramref name="startIndex"/>.</exception>
		public unsafe void ToUpperInvariant(int startIndex, int count) {
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count != 0)
				fixed (char* p = _items) {
					Texts.ToUpperInvariant(p + startIndex, count);
				}
		}

		/// <summary>
		///   Converts to lower case the content of <see cref="SB"/>.</summary>
		public unsafe void ToLower() {
			// Same whole-content pattern as ToUpper, converting toward lower case.
			if (0 != _size)
				fixed (char* p = _items) {
					Texts.ToLower(p, _size, TableCase);
				}
		}

		/// <summary>
		///   Converts to lower case the specified range of <see cref="SB"/> content.</summary>
		/// <param name="startIndex">
		///   Index of the 1st character of the <see cref="SB"/> content whose
		///   case will be changed. It cannot be less than <c>0</c> and cannot be
		///   greater than <see cref="Length"/>.</param>
		/// <param name="count">
		///   Number of characters of the <see cref="SB"/> content whose case will be changed.
		///   It cannot be less than <c>0</c>.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is less than
		///   <c>0</c> or is greater than <see cref="SB.Length"/>; or <paramref name="count"/>
		///   is negative or greater than the <see cref="SB"/> content height minus
		///   <paramref name="startIndex"/>.</exception>
		public unsafe void ToLower(int startIndex, int count) {
			// Same range rule as the ranged ToUpper.
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count != 0)
				fixed (char* p = _items) {
					Texts.ToLower(p + startIndex, count, TableCase);
				}
		}

		/// <summary>
		///   Converts to lower case the content of <see cref="SB"/>, using
		///   the invariant letter-case table.</summary>
		public unsafe void ToLowerInvariant() {
			// Invariant lower-case pass over the whole content, again without TableCase.
			if (0 != _size)
				fixed (char* p = _items) {
					Texts.ToLowerInvariant(p, _size);
				}
		}

		/// <summary>
		///   Converts to lower case the specified range of <see cref="SB"/> content,
		///   using the invariant letter case table.</summary>
		/// <param name="startIndex">
		///   Index of the 1st character of the <see cref="SB"/> content
		///   whose case will be changed. It cannot be less than <c>0</c>
		///   and cannot be greater than <see cref="Length"/>.</param>
		/// <param name="count">
		///   Number of characters of the <see cref="SB"/> content whose case will
		///   be changed. It cannot be less than <c>0</c>.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/>
		///   is less than <c>0</c> or is greater than <see cref="SB.Length"/>;
		///   or <paramref name="count"/> is negative or greater than the
		///   <see cref="SB"/> content height minus <paramref name="startIndex"/>.</exception>
		public unsafe void ToLowerInvariant(int startIndex, int count) {
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count != 0)
				fixed (char* p = _items) {
					Texts.ToLowerInvariant(p + startIndex, count);
				}
		}

		/// <summary>
		///   Converts to proper case the content of <see cref="SB"/>.</summary>
		public unsafe void ToProper() {
			if (0 != _size)
				fixed (char* p = _items) {
					Texts.ToProper(p, _size, TableCase);
				}
		}

		/// <summary>
		///   Converts to proper case the specified range of <see cref="SB"/> content.</summary>
		/// <param name="startIndex">
		///   Index of the 1st character of the <see cref="SB"/> content whose case will be
		///   changed. It cannot be less than <c>0</c> and cannot be greater than <see cref="Length"/>.</param>
		/// <param name="count">
		///   Number of characters of the <see cref="SB"/> content whose case will be
		///   changed. It cannot be less than <c>0</c>.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/>
		///   is less than <c>0</c> or is greater than <see cref="SB.Length"/>;
		///   or <paramref name="count"/> is negative or greater than the <see cref="SB"/>
		///   content height minus <paramref name="startIndex"/>.</exception>
		public unsafe void ToProper(int startIndex, int count) {
			// Same range rule; the proper-case conversion itself is done by Texts.ToProper.
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (count != 0)
				fixed (char* p = _items) {
					Texts.ToProper(p + startIndex, count, TableCase);
				}
		}

		/// <summary>
		///   Converts to proper case the content of <see cref="SB"/>.</summary>
		/// <param name="mPar">
		///   <see cref="ParagraphMode"/> enumeration value indicating how the
		///   paragraph will be converted to proper case.</param>
		/// <param name="stopUpLow">
		///   <c>false</c> not to convert upper case characters that are
		///   not the 1st character of a word, to lower case.</param>
		public unsafe void ToProper(ParagraphMode mPar, bool stopUpLow) {
			// mPar and stopUpLow are passed straight to Texts.ToProper together with TableCase;
			// the conversion rules live there.
			if (0 != _size)
				fixed (char* p = _items) {
					Texts.ToProper(p, _size, mPar, stopUpLow, TableCase);
				}
		}

		/// <summary>
		///   Converts to proper case the specified range of <see cref="SB"/> content.</summary>
		/// <param name="startIndex">
		///   Index of the 1st character of the <see cref="SB"/> content whose
		///   case will be changed. It cannot be less than <c>0</c> and
		///   cannot be greater than <see cref="Length"/>.</param>
		/// <param name="count">
		///   Number of characters of the <see cref="SB"/> content whose case will
		///   be changed. It cannot be less than <c>0</c>.</param>
		/// <param name="mPar">
		///   <see cref="ParagraphMode"/> enumeration value indicating how the
		///   paragraph will be converted to proper case.</param>
		/// <param name="stopUpLow">
		///   <c>false</c> not to convert upper case characters that are
		///   not the 1st character of a word, to lower case.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is
		///   less than <c>0</c> or is greater than <see cref="SB.Length"/>; or
		///   <paramref name="count"/> is negative or greater than the <see cref="SB"/>
		///   content height minus <paramref name="startIndex"/>.</exception>
		public unsafe void ToProper(int startIndex, int count, ParagraphMode mPar, bool stopUpLow) {
			// Same range rule as the other ranged case methods.
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			if (count != 0)
				fixed (char* p = _items) {
					Texts.ToProper(p + startIndex, count, mPar, stopUpLow, TableCase);
				}
		}

		/// <summary>
		///   Converts into a blank space all XML blank characters that are not white
		///   spaces, present in the content of <see cref="SB"/>, in a single pass.</summary>
		/// <remarks>
		///   <para>
		///   The blank characters to be converted are:</para>
		///   <c>U+00A0 U+0085 U+1680 U+2002 U+2003 U+2008 U+2009 U+200A U+2000 U+2001
		///   U+2004 U+2005 U+2006 U+2007 U+200B U+2028 U+2029 U+3000 U+202F</c></remarks>
		public unsafe void BlankToSpace() {
			// TxtComp.ReplaceBlanks works in place with ' ' as the replacement; _size is not
			// touched, so the content keeps its length.
			if (_size != 0)
				fixed (char* pi = _items) {
					TxtComp.ReplaceBlanks(pi, _size, ' ');
				}
		}

		/// <summary>
		///   Wrap a string.</summary>
		/// <param name="pc">
		///   The address of a string, that was allocated rather than
		///   declared, not terminated by <c>null</c>.</param>
		/// <param name="l">
		///   Size of the <paramref name="pc"/> string.</param>
		/// <param name="medioWrap">
		///   The minimum position at which a line can be broken at a blank character.</param>
		/// <param name="wrap">
		///   The maximum length of the lines.</param>
		/// <param name="pText">
		///   The number of characters at the beginning of <paramref name="pc"/> that
		///   are repeated at the beginning of each line.</param>
		/// <param name="pi">
		///   Pointer to the indentation to add at the beginning of each line.</param>
		/// <param name="li">
		///   Number of characters in <paramref name="pi"/>; <c>0</c> for no indentation.</param>
		private unsafe void wrap(char* pc, int l, int medioWrap, int wrap, int pText, char* pi, int li) {
			// c walks the text after the prefix, while pc stays on the prefix so it can be
			// repeated on every emitted line.
			char* c = pc;
			// With a repeated prefix, the length and both limits are measured from the end of the
			// prefix. Example: pText 4, wrap 40 and medioWrap 20 become 36 and 16 for the text
			// after it.
			if (pText != 0) {
				c += pText;
				l -= pText;
				wrap -= pText;
				medioWrap -= pText;
			}

			int i;
			// A hard break takes wrap - 2 characters so that the appended " -" brings the line to
			// exactly wrap.
			int w = wrap - 2;
			bool blank;

			// Each pass either emits one line or squeezes a run of blanks, until what remains fits
			// within wrap.
			do {
				i = wrap;
				blank = false;
				// The search runs backwards from wrap - 1 down to medioWrap, so a break is never
				// placed before medioWrap. Example: wrap 20 and medioWrap 10 test positions 19
				// down to 10.
				while (--i >= medioWrap) {
					// Tab, space and the listed Unicode blanks count as break points; U+FEFF is
					// not among them here.
					switch (c[i]) {
						case '\x0009':
						case '\x0020':
						case '\x0085':
						case '\x00A0':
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
							blank = true;
							break;
					}
					if (blank)
						break;
				}

				// With no blank in range the line is cut hard at w characters, after the
				// indentation and prefix, and ends with " -" and a terminator.
				if (!blank) {
					if (li != 0)
						Append(pi, li);
					if (pText != 0)
						Append(pc, pText);
					Append(c, w);
					if (!Unix)
						AppendItems(' ', '-', '\r', '\n');
					else
						AppendItems(' ', '-', '\n');
					l -= w;
					c += w;
					// Inside a do-while, continue jumps to the l > wrap test, so the next pass
					// starts from the advanced c.
					continue;
				}

				// p views the i characters before the blank; with the flags given it may come out
				// shorter than i.
				PChar p = new PChar(c, i, false, true);
				// If that view fell below medioWrap, nothing is emitted: one space is placed after
				// it and the remaining text is moved up behind that space, so the next search sees
				// more words before position wrap. This writes into the source buffer, which must
				// therefore be writable.
				if (p.Length < medioWrap) {
					c[p.Length++] = ' ';
					++i;
					PChar pt = new PChar(c + i, l - i, i == wrap - 1, false);
					General.Copy(pt.Pointer, c + p.Length, pt.Length);
					// l becomes the length of the squeezed text measured from c.
					l = pt.Length + p.Length;
				} else {
					// Otherwise the view is emitted as a full line with indentation and prefix,
					// and c moves past the blank it broke at.
					if (li != 0)
						Append(pi, li);
					if (pText != 0)
						Append(pc, pText);
					AppendLine(p.Pointer, p.Length);
					// ++i steps over the blank itself, so it begins neither the next line nor the
					// emitted one.
					++i;
					c += i;
					l -= i;
				}
			} while (l > wrap);

			// Whatever remains, at most wrap characters, is emitted as the last line; nothing is
			// written when the text ended exactly at a break.
			if (l != 0) {
				if (li != 0)
					Append(pi, li);
				if (pText != 0)
					Append(pc, pText);
				AppendLine(c, l);
			}
		}
	}
}
