/*
 * Searches, counts, compares and removes characters in the SB buffer, whose live content is the
 * first _size slots of the _items array. Every method follows one pattern. It checks its arguments
 * against _size, then returns early on empty input. Otherwise it pins _items with fixed and hands
 * a pointer to the window start, plus a length, to a TxtComp routine, or to Mem.Comp.Equal for
 * exact comparison. Index results come back counted from that window start, so they are shifted by
 * startIndex before returning, and -1 is passed through unchanged. The RemoveLastOf family reuses
 * the backward search and then calls RemoveAt or RemoveRange at the absolute position it found.
 */
using System;

namespace LorviTro.Txt
{
    /// <summary>
    /// Coleccion de chars.
    /// </summary>
    public sealed partial class SB
    {
        /// <summary>
        /// Determina si el buffer contiene un caracter.
        /// </summary>
        /// <param name="item">caracter a encontrar</param>
        /// <param name="comp">comparacion con el tamaño de las secuencias</param>
        /// <param name="last">recorrido de izquierda a derecha (<code>false</code>) o derecha a izquierda (<code>true</code>)</param>
        /// <returns>El resultado.</returns>
        public unsafe bool Contains(char item, Ordinal comp, bool last)
        {
            // An empty buffer cannot contain anything, so this returns before pinning the array or
            // calling TxtComp.
            if (_size == 0) { return false; }
            // Pinning keeps _items from moving while TxtComp reads through the raw pointer; only
            // the first _size characters are searched, not the whole array capacity.
            fixed (char* p1 = _items)
                return TxtComp.Exist(p1, _size, item, comp, last);
        }
        /// <summary>
        /// Determina si el buffer contiene una secuencia.
        /// </summary>
        /// <param name="arr">secuencia de caracteres a encontrar</param>
        /// <param name="comp">comparacion con el tamaño de las secuencias</param>
        /// <param name="last">recorrido de izquierda a derecha (<code>false</code>) o derecha a izquierda (<code>true</code>)</param>
        /// <returns>El resultado.</returns>
        public unsafe bool Contains(char[] arr, Ordinal comp, bool last)
        {
            int l2;
            // l2 is assigned inside the condition, so it is only read after _size is known to be
            // non-zero. A needle longer than the buffer can never match and returns false without
            // a scan. An empty array passes these checks and is handed to TxtComp.
            if (_size == 0 || _size < (l2 = arr.Length)) { return false; }
            // Both arrays are pinned together because TxtComp compares through two pointers at
            // once. The literal false is passed through as TxtComp requires; the direction comes
            // from last.
            fixed (char* p1 = _items, p2 = arr)
                return TxtComp.Exist(p1, _size, p2, l2, false, comp, last);
        }
        /// <summary>
        /// Determina si el buffer contiene una secuencia.
        /// </summary>
        /// <param name="pf">secuencia de caracteres a encontrar</param>
        /// <param name="lf">tamaño de la secuencia</param>
        /// <param name="comp">comparacion con el tamaño de las secuencias</param>
        /// <param name="last">recorrido de izquierda a derecha (<code>false</code>) o derecha a izquierda (<code>true</code>)</param>
        /// <returns>El resultado.</returns>
        public unsafe bool Contains(char* pf, int lf, Ordinal comp, bool last)
        {
            // Same length guard as the array overload, but the caller supplies the length lf, so
            // pf must point to at least lf readable characters. Nothing here checks pf for null or
            // lf for a negative value.
            if (_size == 0 || _size < lf) { return false; }
            // Only the buffer needs pinning here; pf is already a pointer and staying valid is the
            // caller's responsibility.
            fixed (char* p1 = _items)
                return TxtComp.Exist(p1, _size, pf, lf, false, comp, last);
        }
        /// <summary>
        /// Cuenta las apariciones de un caracter en el rango, con un compa.
        /// </summary>
        /// <param name="item">Caracter a buscar.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="comp">Comparacion del tamaño de caracter.</param>
        /// <returns></returns>
        public unsafe int CountOf(char item, int startIndex, Ordinal comp)
        {
            // startIndex may equal _size, which names the empty tail rather than an error.
            // Anything beyond that or below zero throws.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // The empty tail has no occurrences, so the count is zero without pinning.
            if (startIndex == _size) { return 0; }
            // The window runs from startIndex to the end. For _size 10 and startIndex 4, TxtComp
            // scans 6 characters at pointer offset 4.
            fixed (char* p1 = _items)
                return TxtComp.Count(p1 + startIndex, _size - startIndex, item, comp);
        }
        /// <summary>
        /// Cuenta las apariciones de un caracter en el rango definido, con un compa.
        /// </summary>
        /// <param name="item">Caracter a buscar.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">Comparacion del tamaño de caracter.</param>
        /// <returns></returns>
        public unsafe int CountOf(char item, int startIndex, int count, Ordinal comp)
        {
            // Checks the window end first. For _size 10, startIndex 8 and count 3, the sum 11
            // exceeds 10 and throws. startIndex 3 with count 7 is accepted, because it ends
            // exactly at the last character.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A zero-length window is valid after the range check and yields zero.
            if (count == 0) { return 0; }
            // Only positions startIndex through startIndex + count - 1 are counted; characters
            // after the window are never read.
            fixed (char* p1 = _items)
                return TxtComp.Count(p1 + startIndex, count, item, comp);
        }
        /// <summary>
        /// Cuenta las apariciones de una secuencia de caracteres en el rango, con un comp.
        /// </summary>
        /// <param name="arr">Secuencia a buscar, lista de caracteres.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="comp">Comparacion del tamaño de la secuencia.</param>
        /// <returns></returns>
        public unsafe int CountOf(char[] arr, int startIndex, Ordinal comp)
        {
            // Validates startIndex before computing the remaining length, so size below can never
            // be negative.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // size is the length of the tail starting at startIndex; l2 is assigned only in the
            // next condition.
            int size = _size - startIndex, l2;
            // A tail shorter than the needle cannot hold an occurrence. For _size 5, startIndex 3
            // and a 3-character array, size is 2 and the result is 0 without a scan.
            if (size == 0 || size < (l2 = arr.Length)) { return 0; }
            // The count is over the tail window only, so occurrences that begin before startIndex
            // are ignored even if they overlap into the window.
            fixed (char* p1 = _items, p2 = arr)
                return TxtComp.Count(p1 + startIndex, size, p2, l2, false, comp);
        }
        /// <summary>
        /// Cuenta las apariciones de una secuencia de caracteres en el rango definido, con un comp.
        /// </summary>
        /// <param name="arr">Secuencia a buscar, lista de caracteres.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">Comparacion del tamaño de la secuencia.</param>
        /// <returns></returns>
        public unsafe int CountOf(char[] arr, int startIndex, int count, Ordinal comp)
        {
            // Uses the same window-end rule as the other count overloads: startIndex + count must
            // not exceed _size.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int l2;
            // A window shorter than the needle returns zero. Because the || short-circuits, l2 is
            // not assigned when count is zero, and it is never read on that path.
            if (count == 0 || count < (l2 = arr.Length)) { return 0; }
            // The search area is exactly count characters, so a match that would run past
            // startIndex + count is outside what TxtComp is given.
            fixed (char* p1 = _items, p2 = arr)
                return TxtComp.Count(p1 + startIndex, count, p2, l2, false, comp);
        }
        /// <summary>
        /// Cuenta las apariciones de una secuencia de caracteres en el rango, con un comp.
        /// </summary>
        /// <param name="pf">Secuencia de caracteres.</param>
        /// <param name="lf">Tamaño de la secuencia de caracteres.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="comp">Comparacion del tamaño de la secuencia.</param>
        /// <returns></returns>
        public unsafe int CountOf(char* pf, int lf, int startIndex, Ordinal comp)
        {
            // Pointer form of the tail count; the bounds rule for startIndex is the same as for
            // the array form.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int size = _size - startIndex;
            // lf plays the role of the array length. A tail shorter than lf returns zero without
            // dereferencing pf.
            if (size == 0 || size < lf) { return 0; }
            // Only _items is pinned; pf must stay valid for lf characters for the duration of the
            // call.
            fixed (char* p1 = _items)
                return TxtComp.Count(p1 + startIndex, size, pf, lf, false, comp);
        }
        /// <summary>
        /// Cuenta las apariciones de una secuencia de caracteres en el rango, con un comp.
        /// </summary>
        /// <param name="pf">Secuencia de caracteres.</param>
        /// <param name="lf">Tamaño de la secuencia de caracteres.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">Comparacion del tamaño de la secuencia.</param>
        /// <returns></returns>
        public unsafe int CountOf(char* pf, int lf, int startIndex, int count, Ordinal comp)
        {
            // The range is validated before lf is looked at, so an out-of-range window throws even
            // if lf is larger than the buffer.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Returns zero for an empty window or one too short to hold lf characters.
            if (count == 0 || count < lf) { return 0; }
            // Counts inside the count-character window beginning at startIndex, reading lf
            // characters from pf as the needle.
            fixed (char* p1 = _items)
                return TxtComp.Count(p1 + startIndex, count, pf, lf, false, comp);
        }
        /// <summary>
        /// Cuenta las apariciones de cualquier caracter de una secuencia en el rango, con un comp.
        /// </summary>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <param name="items">Lista de caracteres: C0,C1</param>
        /// <returns></returns>
        public unsafe int CountOfAny(int startIndex, Ordinal comp, char[] items)
        {
            // The tail may be empty (startIndex == _size), but it may not start past the end of
            // the buffer.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf = items.Length;
            // An empty set of characters matches nothing, and an empty tail has nothing to match,
            // so both give zero.
            if (lf == 0 || startIndex == _size) { return 0; }
            // Each tail character is tested against the set, rather than the set being searched
            // for as a contiguous run. For example, a tail of "a,b;c" with items ",;" counts 2
            // under this interpretation.
            fixed (char* p1 = _items, pf = items)
                return TxtComp.CountAny(p1 + startIndex, _size - startIndex, pf, lf, false, comp);
        }
        /// <summary>
        /// Cuenta las apariciones de cualquier caracter de una secuencia en el rango, con un comp.
        /// </summary>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <param name="items">Lista de caracteres: C0,C1</param>
        /// <returns></returns>
        public unsafe int CountOfAny(int startIndex, int count, Ordinal comp, char[] items)
        {
            // Window-end check as in the other ranged overloads; count of zero is allowed.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf = items.Length;
            // An empty set or an empty window short-circuits to zero before pinning either array.
            if (lf == 0 || count == 0) { return 0; }
            // Only the count characters starting at startIndex are tested against the set.
            fixed (char* p1 = _items, pf = items)
                return TxtComp.CountAny(p1 + startIndex, count, pf, lf, false, comp);
        }
        /// <summary>
        /// Cuenta las apariciones de cualquier caracter de una secuencia en el rango, con un comp.
        /// </summary>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="pf">Lista de caracteres: C0,C1.</param>
        /// <param name="lf">Tamaño de la lista de caracteres.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <returns></returns>
        public unsafe int CountOfAny(int startIndex, char* pf, int lf, Ordinal comp)
        {
            // Pointer version of the tail-wide set count; bounds on startIndex match the array
            // version.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Uses lf < 1 rather than == 0, so a negative length is also treated as an empty set
            // and returns zero.
            if (lf < 1 || startIndex == _size) { return 0; }
            // pf is read as a set of lf characters; the buffer tail from startIndex is the search
            // area.
            fixed (char* p1 = _items)
                return TxtComp.CountAny(p1 + startIndex, _size - startIndex, pf, lf, false, comp);
        }
        /// <summary>
        /// Cuenta las apariciones de cualquier caracter de una secuencia en el rango, con un comp.
        /// </summary>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="pf">Lista de caracteres: C0,C1.</param>
        /// <param name="lf">Tamaño de la lista de caracteres.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <returns></returns>
        public unsafe int CountOfAny(int startIndex, int count, char* pf, int lf, Ordinal comp)
        {
            // Validates the window before inspecting the set length.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A non-positive set length or an empty window yields zero without touching pf.
            if (lf < 1 || count == 0) { return 0; }
            // Tests each character of the window against the lf characters at pf.
            fixed (char* p1 = _items)
                return TxtComp.CountAny(p1 + startIndex, count, pf, lf, false, comp);
        }
        /// <summary>
        /// Determina si el buffer contiene el mismo conjunto de caracteres.
        /// </summary>
        /// <param name="col2">colleccion char a comprar.</param>
        /// <param name="comp">comparacion con el tamaño de las secuencias</param>
        /// <returns></returns>
        public unsafe bool Equals(SB col2, Ordinal comp)
        {
            // Comparing an instance with itself is answered before the null and size checks, so it
            // holds even for an empty buffer.
            if (object.ReferenceEquals(this, col2))
                return true;
            // Buffers of different lengths are never equal under any mode, so the length test
            // avoids a character scan.
            if (col2 == null || _size != col2._size) { return false; }
            // At this point both sizes are equal; when they are zero, the buffers are equal
            // without pinning.
            if (_size < 1) { return _size == 0; }
            fixed (char* p1 = _items, p2 = col2._items)
                switch (comp)
                {
                    // Current mode compares case-insensitively through TxtComp.EqualNC using the
                    // Texts.TableCurrent case table.
                    case Ordinal.Current:
                        return TxtComp.EqualNC(p1, p2, false, _size, Texts.TableCurrent);
                    // Invariant mode uses the same routine with the TableCase.Invariant table, so
                    // only the table differs from Current.
                    case Ordinal.Invariant:
                        return TxtComp.EqualNC(p1, p2, false, _size, LorviTro.Txt.TableCase.Invariant);
                    // Any other Ordinal value, including an exact mode, falls through to a raw
                    // comparison of _size characters.
                    default:
                        return Mem.Comp.Equal(p1, p2, _size);
                }
        }
        /// <summary>
        /// Determina si el buffer de caracteres contiene el mismo conjunto de caracteres.
        /// </summary>
        /// <param name="array2">colleccion de char.</param>
        /// <param name="comp">comparacion con el tamaño de las secuencias</param>
        /// <returns></returns>
        public unsafe bool Equals(char[] array2, Ordinal comp)
        {
            // Reading Length dereferences array2, so a null argument throws before any comparison.
            int l2 = array2.Length;
            // An empty array always compares equal, whatever the buffer holds.
            if (l2 < 1) { return l2 == 0; }
            // Only the array's length is compared, not the buffer's. When the buffer is longer,
            // the result depends on whether its first l2 characters match. For example, buffer
            // "abcd" and array "ab" return true.
            if (l2 > _size) { return false; }
            // The comparison covers l2 characters from position 0 of both sides, with the mode
            // chosen by the same switch as the SB overload.
            fixed (char* p1 = _items, p2 = array2)
                switch (comp)
                {
                    case Ordinal.Current:
                        return TxtComp.EqualNC(p1, p2, false, l2, Texts.TableCurrent);
                    case Ordinal.Invariant:
                        return TxtComp.EqualNC(p1, p2, false, l2, LorviTro.Txt.TableCase.Invariant);
                    default:
                        return Mem.Comp.Equal(p1, p2, l2);
                }

        }
        /// <summary>
        /// Determina si el buffer y el array contienen el mismo conjunto de caracteres.
        /// </summary>
        /// <param name="array2">colleccion de char.</param>
        /// <param name="comp">comparacion con el tamaño de las secuencias</param>
        /// <param name="startIndex">posicion de inicio.</param>
        /// <returns></returns>
        public unsafe bool Equals(char[] array2, int startIndex, Ordinal comp)
        {
            // Only a negative startIndex throws. A start past the end is handled by the length
            // test below, which returns false.
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE);
            int l2 = array2.Length;
            // The empty-array shortcut runs before the bounds test, so an empty array returns true
            // even when startIndex lies beyond _size.
            if (l2 < 1) { return l2 == 0; }
            // The array must fit entirely inside the buffer from startIndex. For _size 6,
            // startIndex 4 and a 3-character array, 7 exceeds 6 and the result is false.
            if (startIndex + l2 > _size) { return false; }
            fixed (char* p1 = _items, p2 = array2)
                switch (comp)
                {
                    case Ordinal.Current:
                        // The buffer pointer is offset by startIndex while the array is read from
                        // its start, so position startIndex + i is compared with array2[i].
                        return TxtComp.EqualNC(p1 + startIndex, p2, false, l2, Texts.TableCurrent);
                    case Ordinal.Invariant:
                        return TxtComp.EqualNC(p1 + startIndex, p2, false, l2, LorviTro.Txt.TableCase.Invariant);
                    default:
                        return Mem.Comp.Equal(p1 + startIndex, p2, l2);
                }

        }
        /// <summary>
        /// Determina si el buffer contiene el mismo conjunto de caracteres.
        /// </summary>
        /// <param name="p2">Secuencia de caracteres.</param>
        /// <param name="count">Tamaño de la secuencia de caracteres.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <returns></returns>
        public unsafe bool Equals(char* p2, int count, Ordinal comp)
        {
            // Zero and negative counts share one branch: zero compares as equal, and negative
            // throws.
            if (count < 1)
            {
                if (count == 0) { return true; }
                throw new ArgumentOutOfRangeException("count", count, LorviTro.Lit.Errors.NEGATIVE);
            }
            // A count longer than the buffer cannot match and returns false instead of reading
            // past _size.
            if (count > _size) { return false; }
            // Compares the first count characters of the buffer with count characters at p2; p2
            // must point to that many readable characters.
            fixed (char* p1 = _items)
                switch (comp)
                {
                    case Ordinal.Current:
                        return TxtComp.EqualNC(p1, p2, false, count, Texts.TableCurrent);
                    case Ordinal.Invariant:
                        return TxtComp.EqualNC(p1, p2, false, count, LorviTro.Txt.TableCase.Invariant);
                    default:
                        return Mem.Comp.Equal(p1, p2, count);
                }

        }
        /// <summary>
        /// Determina si el buffer contiene el mismo conjunto de caracteres.
        /// </summary>
        /// <param name="p2">Secuencia de caracteres.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">Tamaño de la secuencia de caracteres.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <returns></returns>
        public unsafe bool Equals(char* p2, int startIndex, int count, Ordinal comp)
        {
            // A negative start throws, as in the array overload with a start index.
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE);
            // Like the pointer overload without a start, an empty comparison is true and a
            // negative count throws.
            if (count < 1)
            {
                if (count == 0) { return true; }
                throw new ArgumentOutOfRangeException("count", count, LorviTro.Lit.Errors.NEGATIVE);
            }
            // Rejects a window that runs past the buffer end. For _size 10, startIndex 8 and count
            // 3, the result is false rather than an exception.
            if (startIndex + count > _size) { return false; }
            fixed (char* p1 = _items)
                switch (comp)
                {
                    case Ordinal.Current:
                        // Buffer position startIndex + i is matched against p2[i] for each i below
                        // count.
                        return TxtComp.EqualNC(p1 + startIndex, p2, false, count, Texts.TableCurrent);
                    case Ordinal.Invariant:
                        return TxtComp.EqualNC(p1 + startIndex, p2, false, count, LorviTro.Txt.TableCase.Invariant);
                    default:
                        return Mem.Comp.Equal(p1 + startIndex, p2, count);
                }

        }
        /// <summary>
        /// Busca un caracter en el rango y lo retorna de izquierda a derecha.
        /// </summary>
        /// <param name="item">Caracter a buscar.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="comp">Comparacion del tamaño de caracter.</param>
        /// <returns></returns>
        public unsafe int IndexOf(char item, int startIndex, Ordinal comp)
        {
            // startIndex == _size is accepted and means an empty search area.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Returns -1 for the empty tail without calling TxtComp.
            if (startIndex == _size) { return -1; }
            int res;
            // The final false selects a forward scan of the tail.
            fixed (char* p1 = _items)
                res = TxtComp.IndexOf(p1 + startIndex, _size - startIndex, item, comp, false);
            // The index TxtComp returns counts from p1 + startIndex, so adding startIndex makes it
            // absolute. For example, with startIndex 4 and a match at relative 2, the method
            // returns 6; -1 is kept as is.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca un caracter en el rango definido y lo retorna de izquierda a derecha.
        /// </summary>
        /// <param name="item">Caracter a buscar.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">Comparacion del tamaño de caracter.</param>
        /// <returns></returns>
        public unsafe int IndexOf(char item, int startIndex, int count, Ordinal comp)
        {
            // Window-end rule: startIndex + count must not exceed _size, and neither may be
            // negative.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty window cannot contain the character.
            if (count == 0) { return -1; }
            int res;
            fixed (char* p1 = _items)
                res = TxtComp.IndexOf(p1 + startIndex, count, item, comp, false);
            // Converts the window-relative result to a buffer index; for example, startIndex 3 and
            // relative 0 give 3.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca una secuencia de caracteres en el buffer, que inicie en un punto de acceso definido y retorna de izquierda a derecha.
        /// </summary>
        /// <param name="arr">Secuencia a buscar.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="comp">Comparacion del tamaño de la secuencia.</param>
        /// <returns></returns>
        public unsafe int IndexOf(char[] arr, int startIndex, Ordinal comp)
        {
            // The start bound is checked before size is derived, so size is never negative.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int size = _size - startIndex, l2;
            // Returns -1 early when the tail is empty or shorter than the sequence. l2 is set in
            // the condition and used only on the path that continues.
            if (size == 0 || size < (l2 = arr.Length)) { return -1; }
            int res;
            // The false before comp is the fixed argument also used by Contains and CountOf; the
            // final false is a forward search.
            fixed (char* p1 = _items, p2 = arr)
                res = TxtComp.IndexOf(p1 + startIndex, size, p2, l2, false, comp, false);
            // The returned value is where the match begins in the whole buffer, not within the
            // tail.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca una secuencia de caracteres en el buffer en el rango y la retorna de izquierda a derecha.
        /// </summary>
        /// <param name="arr">Lista de caracteres.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">Comparacion del tamaño de la secuencia.</param>
        /// <returns></returns>
        public unsafe int IndexOf(char[] arr, int startIndex, int count, Ordinal comp)
        {
            // Validates the window; an exception names both parameters because either can cause
            // it.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int l2;
            // A window shorter than the sequence cannot contain it. For count 2 and a 3-character
            // array, this returns -1.
            if (count == 0 || count < (l2 = arr.Length)) { return -1; }
            int res;
            fixed (char* p1 = _items, p2 = arr)
                res = TxtComp.IndexOf(p1 + startIndex, count, p2, l2, false, comp, false);
            // Adds startIndex back so callers get an absolute buffer position.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca una secuencia de caracteres en el buffer en el rango y la retorna de izquierda a derecha.
        /// </summary>
        /// <param name="pf">Secuencia a buscar.</param>
        /// <param name="lf">Tamaño de la secuencia a buscar.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="comp">Comparacion del tamaño de la secuencia.</param>
        /// <returns></returns>
        public unsafe int IndexOf(char* pf, int lf, int startIndex, Ordinal comp)
        {
            // Pointer variant of the tail search, with the same start-bound rule.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int size = _size - startIndex;
            // A tail shorter than lf cannot hold the sequence; pf is not read on this path.
            if (size == 0 || size < lf) { return -1; }
            int res;
            fixed (char* p1 = _items)
                res = TxtComp.IndexOf(p1 + startIndex, size, pf, lf, false, comp, false);
            // Shifts the tail-relative position by startIndex, keeping -1 for no match.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca una secuencia de caracteres en el buffer en el rango y la retorna de izquierda a derecha.
        /// </summary>
        /// <param name="pf">Secuencia a buscar.</param>
        /// <param name="lf">Tamaño de la secuencia a buscar.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">Comparacion del tamaño de la secuencia.</param>
        /// <returns></returns>
        public unsafe int IndexOf(char* pf, int lf, int startIndex, int count, Ordinal comp)
        {
            // The window must lie inside the buffer; lf is not range-checked here.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Returns -1 for an empty window or one shorter than lf.
            if (count == 0 || count < lf) { return -1; }
            int res;
            fixed (char* p1 = _items)
                res = TxtComp.IndexOf(p1 + startIndex, count, pf, lf, false, comp, false);
            // The result is absolute, so it can be passed directly to methods that take buffer
            // indexes.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca cualquier caracter en la secuencia, en el rango y lo retorna de izquierda a derecha.
        /// </summary>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <param name="items">Lista de caracteres.</param>
        /// <returns></returns>
        public unsafe int IndexOfAny(int startIndex, Ordinal comp, char[] items)
        {
            // The tail start may equal _size but not exceed it.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf = items.Length;
            // Either an empty set or an empty tail means no position can match.
            if (lf == 0 || startIndex == _size) { return -1; }
            int res;
            // Both the buffer and the set array are pinned for the duration of the call.
            fixed (char* p1 = _items, p = items)
                res = TxtComp.IndexOfAny(p1 + startIndex, _size - startIndex, p, lf, false, comp, false);
            // The position of the first tail character that belongs to the set, made absolute by
            // adding startIndex.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca cualquier caracter en la secuencia, en el rango definido y lo retorna de izquierda a derecha.
        /// </summary>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <param name="items">Lista de caracteres.</param>
        /// <returns></returns>
        public unsafe int IndexOfAny(int startIndex, int count, Ordinal comp, char[] items)
        {
            // Standard window validation for the ranged set search.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf = items.Length;
            // An empty set or window returns -1 before pinning.
            if (lf == 0 || count == 0) { return -1; }
            int res;
            fixed (char* p1 = _items, p = items)
                res = TxtComp.IndexOfAny(p1 + startIndex, count, p, lf, false, comp, false);
            // For example, with startIndex 5, count 4 and a set hit at relative 1, the method
            // returns 6.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca cualquier caracter en la secuencia, en el rango y lo retorna de izquierda a derecha.
        /// </summary>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="pf">Lista de caracteres.</param>
        /// <param name="lf">Tamaño de la lista.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <returns></returns>
        public unsafe int IndexOfAny(int startIndex, char* pf, int lf, Ordinal comp)
        {
            // Pointer-set variant with the same start rule as the array-set version.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A set length below one is treated as empty, so negative lf returns -1 rather than
            // throwing.
            if (lf < 1 || startIndex == _size) { return -1; }
            int res;
            fixed (char* p1 = _items)
                res = TxtComp.IndexOfAny(p1 + startIndex, _size - startIndex, pf, lf, false, comp, false);
            // Relative-to-absolute shift as in every search overload.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca cualquier caracter en la secuencia, en el rango definido y lo retorna de izquierda a derecha.
        /// </summary>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="pf">Lista de caracteres.</param>
        /// <param name="lf">Tamaño de la lista.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <returns></returns>
        public unsafe int IndexOfAny(int startIndex, int count, char* pf, int lf, Ordinal comp)
        {
            // Validates startIndex and count before looking at the set.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Non-positive set length or empty window gives -1.
            if (lf < 1 || count == 0) { return -1; }
            int res;
            fixed (char* p1 = _items)
                res = TxtComp.IndexOfAny(p1 + startIndex, count, pf, lf, false, comp, false);
            // Returns the first window position matching any of the lf characters, as an absolute
            // index.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca un caracter en el rango y lo retorna de derecha a izquierda.
        /// </summary>
        /// <param name="item">Caracter a buscar.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="comp">Comparacion del tamaño de caracter.</param>
        /// <returns></returns>
        public unsafe int LastIndexOf(char item, int startIndex, Ordinal comp)
        {
            // startIndex is still the left edge of the search area; the backward scan covers
            // startIndex through the end of the buffer, not 0 through startIndex.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty tail yields -1.
            if (startIndex == _size) { return -1; }
            int res;
            // The final true reverses the scan direction, so the match nearest the buffer end is
            // reported.
            fixed (char* p1 = _items)
                res = TxtComp.IndexOf(p1 + startIndex, _size - startIndex, item, comp, true);
            // Worked example: buffer "abcab", item 'a' and startIndex 1 search the tail "bcab".
            // The last 'a' in it is relative 2, giving absolute 3. With startIndex 4 the tail is
            // "b" and the result is -1.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca un caracter en el rango definido y lo retorna de derecha a izquierda.
        /// </summary>
        /// <param name="item">Caracter a buscar.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">Comparacion del tamaño de caracter.</param>
        /// <returns></returns>
        public unsafe int LastIndexOf(char item, int startIndex, int count, Ordinal comp)
        {
            // The backward window runs from startIndex for count characters and must end at or
            // before _size.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty window cannot contain the character.
            if (count == 0) { return -1; }
            int res;
            // Scans the window from its right end toward startIndex.
            fixed (char* p1 = _items)
                res = TxtComp.IndexOf(p1 + startIndex, count, item, comp, true);
            // For startIndex 2 and count 5, a hit at relative 4 is absolute 6, the rightmost
            // occurrence inside positions 2 to 6.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca una secuencia de caracteres en el buffer, que inicie en un punto de acceso definido y retorna de derecha a izquierda.
        /// </summary>
        /// <param name="arr">Secuencia a buscar.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="comp">Comparacion del tamaño de la secuencia.</param>
        /// <returns></returns>
        public unsafe int LastIndexOf(char[] arr, int startIndex, Ordinal comp)
        {
            // The start bound is checked before the tail length is computed.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int size = _size - startIndex, l2;
            // A tail shorter than the sequence returns -1 without a scan.
            if (size == 0 || size < (l2 = arr.Length)) { return -1; }
            int res;
            // Same argument pattern as the forward sequence search; only the final true differs,
            // which selects the backward direction.
            fixed (char* p1 = _items, p2 = arr)
                res = TxtComp.IndexOf(p1 + startIndex, size, p2, l2, false, comp, true);
            // The returned position is where the last match begins, counted from the start of the
            // buffer.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca una secuencia de caracteres en el buffer en el rango y la retorna de derecha a izquierda.
        /// </summary>
        /// <param name="arr">Lista de caracteres.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">Comparacion del tamaño de la secuencia.</param>
        /// <returns></returns>
        public unsafe int LastIndexOf(char[] arr, int startIndex, int count, Ordinal comp)
        {
            // Window validation for the backward sequence search.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int l2;
            // A window shorter than the sequence cannot contain it; l2 is only read when count is
            // at least the array length.
            if (count == 0 || count < (l2 = arr.Length)) { return -1; }
            int res;
            fixed (char* p1 = _items, p2 = arr)
                res = TxtComp.IndexOf(p1 + startIndex, count, p2, l2, false, comp, true);
            // Makes the window-relative start of the rightmost match absolute.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca una secuencia de caracteres en el buffer en el rango y la retorna de derecha a izquierda.
        /// </summary>
        /// <param name="pf">Secuencia a buscar.</param>
        /// <param name="lf">Tamaño de la secuencia a buscar.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="comp">Comparacion del tamaño de la secuencia.</param>
        /// <returns></returns>
        public unsafe int LastIndexOf(char* pf, int lf, int startIndex, Ordinal comp)
        {
            // Pointer form of the backward tail search; startIndex rules are unchanged.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int size = _size - startIndex;
            // The tail must be at least lf characters long before pf is read.
            if (size == 0 || size < lf) { return -1; }
            int res;
            fixed (char* p1 = _items)
                res = TxtComp.IndexOf(p1 + startIndex, size, pf, lf, false, comp, true);
            // Shifts the relative position by startIndex, preserving -1.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca una secuencia de caracteres en el buffer en el rango y la retorna de derecha a izquierda.
        /// </summary>
        /// <param name="pf">Secuencia a buscar.</param>
        /// <param name="lf">Tamaño de la secuencia a buscar.</param>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">Comparacion del tamaño de la secuencia.</param>
        /// <returns></returns>
        public unsafe int LastIndexOf(char* pf, int lf, int startIndex, int count, Ordinal comp)
        {
            // Window must fit inside the buffer and both values must be non-negative.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Returns -1 for an empty window or one shorter than lf.
            if (count == 0 || count < lf) { return -1; }
            int res;
            fixed (char* p1 = _items)
                res = TxtComp.IndexOf(p1 + startIndex, count, pf, lf, false, comp, true);
            // Returns the absolute start of the rightmost match within the window.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca cualquier caracter en la secuencia, en el rango y lo retorna de derecha a izquierda.
        /// </summary>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <param name="items">Lista de caracteres.</param>
        /// <returns></returns>
        public unsafe int LastIndexOfAny(int startIndex, Ordinal comp, char[] items)
        {
            // The tail start may be _size, which means an empty area.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf = items.Length;
            // No set characters or no tail characters means no match.
            if (lf == 0 || startIndex == _size) { return -1; }
            int res;
            // The final true makes TxtComp report the set member nearest the buffer end.
            fixed (char* p1 = _items, p = items)
                res = TxtComp.IndexOfAny(p1 + startIndex, _size - startIndex, p, lf, false, comp, true);
            // For example, buffer "a.b.c" with items "." and startIndex 0 finds the second '.', at
            // 3.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca cualquier caracter en la secuencia, en el rango definido y lo retorna de derecha a izquierda.
        /// </summary>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <param name="items">Lista de caracteres.</param>
        /// <returns></returns>
        public unsafe int LastIndexOfAny(int startIndex, int count, Ordinal comp, char[] items)
        {
            // Window validation for the backward set search.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf = items.Length;
            // An empty set or window returns -1 before pinning.
            if (lf == 0 || count == 0) { return -1; }
            int res;
            fixed (char* p1 = _items, p = items)
                res = TxtComp.IndexOfAny(p1 + startIndex, count, p, lf, false, comp, true);
            // The rightmost window character in the set, made absolute.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Busca cualquier caracter en la secuencia, en el rango y lo retorna de derecha a izquierda.
        /// </summary>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="pf">Lista de caracteres.</param>
        /// <param name="lf">Tamaño de la lista.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <returns></returns>
        public unsafe int LastIndexOfAny(int startIndex, char* pf, int lf, Ordinal comp)
        {
            // Same start-bound check as the array-set variant.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A set length below one counts as empty.
            if (lf < 1 || startIndex == _size) { return -1; }
            int res;
            // pf is read as a set of lf characters and the tail is scanned from its end.
            fixed (char* p1 = _items)
                res = TxtComp.IndexOfAny(p1 + startIndex, _size - startIndex, pf, lf, false, comp, true);
            // Adds startIndex to the relative hit.
            return res == -1 ? -1 : res + startIndex;
        }

        /// <summary>
        /// Busca cualquier caracter en la secuencia, en el rango definido y lo retorna de derecha a izquierda.
        /// </summary>
        /// <param name="startIndex">Posicion inicial.</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="pf">Lista de caracteres.</param>
        /// <param name="lf">Tamaño de la lista.</param>
        /// <param name="comp">Comparacion del tamaño de los caracteres.</param>
        /// <returns></returns>
        public unsafe int LastIndexOfAny(int startIndex, int count, char* pf, int lf, Ordinal comp)
        {
            // Window validation precedes any use of pf.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Non-positive lf or an empty window returns -1.
            if (lf < 1 || count == 0) { return -1; }
            int res;
            fixed (char* p1 = _items)
                res = TxtComp.IndexOfAny(p1 + startIndex, count, pf, lf, false, comp, true);
            // Returns the absolute index of the window's rightmost set member.
            return res == -1 ? -1 : res + startIndex;
        }
        /// <summary>
        /// Elimina el ultimo caracter de acuerdo al criterio definido, y retorna su posicion.
        /// </summary>
        /// <param name="item">caracter a buscar.</param>
        /// <param name="comp">comparacion con el tamaña de caracter</param>
        /// <returns>Indice de eliminacion, -1 no existe</returns>
        public unsafe int RemoveLastOf(char item, Ordinal comp)
        {
            // An empty buffer has nothing to remove, so it returns -1 before pinning.
            if (_size == 0) { return -1; }
            fixed (char* p1 = _items)
            {
                // The backward search over the whole buffer finds the occurrence nearest the end.
                int res = TxtComp.IndexOf(p1, _size, item, comp, true);
                // Removal happens only when a match exists, so a miss leaves the buffer unchanged.
                // The returned index is where the removed character was, for example 3 when the
                // last 'a' of "abcab" is removed, leaving "abcb".
                if (res != -1) { RemoveAt(res); }
                return res;
            }
        }
        /// <summary>
        /// Elimina el ultimo caracter de acuerdo al intervalo y criterio definido, y retorna su posicion.
        /// </summary>
        /// <param name="item">caracter a buscar.</param>
        /// <param name="startIndex">posicion de busqueda, se busca de adelante hacia atras desde este indice</param>
        /// <param name="comp">comparacion con el tamaña de caracter</param>
        /// <returns>Indice de eliminacion, -1 no existe</returns>
        public unsafe int RemoveLastOf(char item, int startIndex, Ordinal comp)
        {
            // startIndex bounds the left edge of the search; characters before it are never
            // removed.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty tail means nothing to find or remove.
            if (startIndex == _size) { return -1; }
            fixed (char* p1 = _items)
            {
                // Searches the tail backward, so the match closest to the buffer end is chosen.
                int res = TxtComp.IndexOf(p1 + startIndex, _size - startIndex, item, comp, true);
                // The compound assignment converts res to an absolute index before RemoveAt uses
                // it, and that same absolute value is returned.
                if (res != -1) { RemoveAt(res += startIndex); }
                return res;
            }
        }
        /// <summary>
        /// Elimina el ultimo caracter de acuerdo al intervalo y criterio definido, y retorna su posicion.
        /// </summary>
        /// <param name="item">caracter a buscar.</param>
        /// <param name="startIndex">posicion de busqueda, se busca de adelante hacia atras desde este indice</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">comparacion con el tamaña de caracter</param>
        /// <returns>Indice de eliminacion, -1 no existe</returns>
        public unsafe int RemoveLastOf(char item, int startIndex, int count, Ordinal comp)
        {
            // The window must lie within the buffer before anything is searched or removed.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty window returns -1 and leaves the buffer untouched.
            if (count == 0) { return -1; }
            fixed (char* p1 = _items)
            {
                // Only characters inside the window are candidates, so an occurrence after
                // startIndex + count is never removed.
                int res = TxtComp.IndexOf(p1 + startIndex, count, item, comp, true);
                // res becomes absolute before removal. For startIndex 2, count 4 and a relative
                // hit at 3, position 5 is removed and 5 is returned.
                if (res != -1) { RemoveAt(res += startIndex); }
                return res;
            }
        }
        /// <summary>
        /// Elimina la ultima secuencia de caracteres, de acuerdo al criterio definido, y retorna su posicion.
        /// </summary>
        /// <param name="arr">Secuencia a buscar.</param>
        /// <param name="comp">comparacion con el tamaña de la secuencia</param>
        /// <returns>Indice de eliminacion, -1 no existe</returns>
        public unsafe int RemoveLastOf(char[] arr, Ordinal comp)
        {
            int l2;
            // A buffer shorter than the sequence cannot contain it. l2 is assigned here because
            // the removal below needs the sequence length.
            if (_size == 0 || _size < (l2 = arr.Length)) { return -1; }
            fixed (char* p1 = _items, p2 = arr)
            {
                // Backward search over the whole buffer for the last occurrence of the sequence.
                int res = TxtComp.IndexOf(p1, _size, p2, l2, false, comp, true);
                // Removes exactly l2 characters from the match start. For example, buffer "x--y--"
                // with arr "--" matches at 4 and becomes "x--y".
                if (res != -1) { RemoveRange(res, l2); }
                return res;
            }
        }
        /// <summary>
        /// Elimina la ultima secuencia de caracteres, de acuerdo al criterio definido, y retorna su posicion.
        /// </summary>
        /// <param name="arr">Secuencia a buscar.</param>
        /// <param name="startIndex">posicion de busqueda, se busca de adelante hacia atras desde este indice</param>
        /// <param name="comp">comparacion con el tamaña de la secuencia</param>
        /// <returns>Indice de eliminacion, -1 no existe</returns>
        public unsafe int RemoveLastOf(char[] arr, int startIndex, Ordinal comp)
        {
            // Start bound is checked before the tail length is derived.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int size = _size - startIndex, l2;
            // Returns -1 when the tail is empty or shorter than the sequence.
            if (size == 0 || size < (l2 = arr.Length)) { return -1; }
            fixed (char* p1 = _items, p2 = arr)
            {
                // The backward search is limited to the tail from startIndex.
                int res = TxtComp.IndexOf(p1 + startIndex, size, p2, l2, false, comp, true);
                // res is made absolute before RemoveRange uses it. For "x--y--" with startIndex 2,
                // the tail "-y--" matches at relative 2, so characters 4 and 5 are removed and 4
                // is returned.
                if (res != -1) { RemoveRange(res += startIndex, l2); }
                return res;
            }
        }
        /// <summary>
        /// Elimina la ultima secuencia de caracteres, de acuerdo al criterio definido, y retorna su posicion.
        /// </summary>
        /// <param name="arr">Secuencia a buscar.</param>
        /// <param name="startIndex">posicion de busqueda, se busca de adelante hacia atras desde este indice</param>
        /// <param name="count">cantidad de busqueda</param>
        /// <param name="comp">comparacion con el tamaño de la secuencia</param>
        /// <returns>Indice de eliminacion, -1 no existe</returns>
        public unsafe int RemoveLastOf(char[] arr, int startIndex, int count, Ordinal comp)
        {
            // Validates the window before the sequence length is read.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int l2;
            // A window shorter than the sequence returns -1 without a search.
            if (count == 0 || count < (l2 = arr.Length)) { return -1; }
            fixed (char* p1 = _items, p2 = arr)
            {
                // Only matches fully inside the count-character window are found.
                int res = TxtComp.IndexOf(p1 + startIndex, count, p2, l2, false, comp, true);
                // Converts to an absolute index and removes l2 characters there; the returned
                // value is that absolute start.
                if (res != -1) { RemoveRange(res += startIndex, l2); }
                return res;
            }
        }
        /// <summary>
        /// Elimina la ultima secuencia de caracteres, de acuerdo al criterio definido, y retorna su posicion.
        /// </summary>
        /// <param name="pf">Secuencia a buscar.</param>
        /// <param name="lf">Tamaño de la secuencia.</param>
        /// <param name="comp">comparacion con el tamaño de la secuencia</param>
        /// <returns>Indice de eliminacion, -1 no existe</returns>
        public unsafe int RemoveLastOf(char* pf, int lf, Ordinal comp)
        {
            // Pointer form of whole-buffer removal; the buffer must be at least lf long.
            if (_size == 0 || _size < lf) { return -1; }
            fixed (char* p1 = _items)
            {
                // The backward search uses lf characters at pf as the sequence.
                int res = TxtComp.IndexOf(p1, _size, pf, lf, false, comp, true);
                // lf is the removal length, so the caller's lf must match the sequence that was
                // searched.
                if (res != -1) { RemoveRange(res, lf); }
                return res;
            }
        }
        /// <summary>
        /// Elimina la ultima secuencia de caracteres, de acuerdo al criterio definido, y retorna su posicion.
        /// </summary>
        /// <param name="pf">Secuencia a buscar.</param>
        /// <param name="lf">Tamaño de la secuencia.</param>
        /// <param name="startIndex">posicion de busqueda, se busca de adelante hacia atras desde este indice</param>
        /// <param name="comp">comparacion con el tamaño de la secuencia</param>
        /// <returns>Indice de eliminacion, -1 no existe</returns>
        public unsafe int RemoveLastOf(char* pf, int lf, int startIndex, Ordinal comp)
        {
            // The tail start may not pass the buffer end.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int size = _size - startIndex;
            // A tail shorter than lf returns -1.
            if (size == 0 || size < lf) { return -1; }
            fixed (char* p1 = _items)
            {
                // Backward search restricted to the tail beginning at startIndex.
                int res = TxtComp.IndexOf(p1 + startIndex, size, pf, lf, false, comp, true);
                // res becomes absolute before RemoveRange removes lf characters from that
                // position.
                if (res != -1) { RemoveRange(res += startIndex, lf); }
                return res;
            }
        }
        /// <summary>
        /// Elimina la ultima secuencia de caracteres, de acuerdo al criterio definido, y retorna su posicion.
        /// </summary>
        /// <param name="pf">Secuencia a buscar.</param>
        /// <param name="lf">Tamaño de la secuencia.</param>
        /// <param name="startIndex">posicion de busqueda, se busca de adelante hacia atras desde este indice</param>
        /// <param name="count">cantidad de busqueda</param>
        /// <param name="comp">comparacion con el tamaño de la secuencia</param>
        /// <returns>Indice de eliminacion, -1 no existe</returns>
        public unsafe int RemoveLastOf(char* pf, int lf, int startIndex, int count, Ordinal comp)
        {
            // Window validation for the pointer sequence removal.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // Returns -1 for an empty window or one shorter than lf.
            if (count == 0 || count < lf) { return -1; }
            fixed (char* p1 = _items)
            {
                // Searches the window from its right end for the lf-character sequence.
                int res = TxtComp.IndexOf(p1 + startIndex, count, pf, lf, false, comp, true);
                // Removes lf characters at the absolute match start and returns that start.
                if (res != -1) { RemoveRange(res += startIndex, lf); }
                return res;
            }
        }
        /// <summary>
        /// Elimina la ultima ocurrencia de caracteres en la secuencia, y retorna su posicion.
        /// </summary>
        /// <param name="comp">comparacion con el tamaño de caracter</param>
        /// <param name="items">Lista de caracteres.</param>
        /// <returns>Indice de eliminacion, -1 no existe</returns>
        public unsafe int RemoveLastOfAny(Ordinal comp, char[] items)
        {
            // Reading Length requires a non-null items array.
            int lf = items.Length;
            // An empty set or an empty buffer means nothing can be removed.
            if (lf == 0 || _size == 0) { return -1; }
            fixed (char* p1 = _items, pf = items)
            {
                // Finds the set member nearest the buffer end by scanning the whole buffer
                // backward.
                int res = TxtComp.IndexOfAny(p1, _size, pf, lf, false, comp, true);
                // Only one character is removed even though several set members may be present.
                // For example, "a,b;c" with items ",;" removes ';' at 3, giving "a,bc".
                if (res != -1) { RemoveAt(res); }
                return res;
            }
        }
        /// <summary>
        /// Elimina la ultima ocurrencia de caracteres en la secuencia, y retorna su posicion.
        /// </summary>
        /// <param name="startIndex">posicion de busqueda, se busca de adelante hacia atras desde este indice</param>
        /// <param name="comp">comparacion con el tamaño de caracter</param>
        /// <param name="items">Lista de caracteres.</param>
        /// <returns>Indice de eliminacion, -1 no existe</returns>
        public unsafe int RemoveLastOfAny(int startIndex, Ordinal comp, char[] items)
        {
            // startIndex fixes the left edge; set members before it are left alone.
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf = items.Length;
            // An empty set or empty tail returns -1.
            if (lf == 0 || startIndex == _size) { return -1; }
            fixed (char* p1 = _items, pf = items)
            {
                // Backward set search over the tail from startIndex.
                int res = TxtComp.IndexOfAny(p1 + startIndex, _size - startIndex, pf, lf, false, comp, true);
                // The relative hit is made absolute before removal, and that absolute index is
                // returned.
                if (res != -1) { RemoveAt(res += startIndex); }
                return res;
            }
        }
        /// <summary>
        /// Elimina la ultima ocurrencia de caracteres en la secuencia, y retorna su posicion.
        /// </summary>
        /// <param name="startIndex">posicion de busqueda, se busca de adelante hacia atras desde este indice</param>
        /// <param name="count">cantidad de busqueda.</param>
        /// <param name="comp">comparacion con el tamaño de caracter</param>
        /// <param name="items">Lista de caracteres.</param>
        /// <returns>Indice de eliminacion, -1 no existe</returns>
        public unsafe int RemoveLastOfAny(int startIndex, int count, Ordinal comp, char[] items)
        {
            // The window must fit within the buffer before any removal is attempted.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", LorviTro.Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf = items.Length;
            // An empty set or window returns -1 and leaves the buffer unchanged.
            if (lf == 0 || count == 0) { return -1; }
            fixed (char* p1 = _items, pf = items)
            {
                // Only window characters are tested against the set, scanning from the window end.
                int res = TxtComp.IndexOfAny(p1 + startIndex, count, pf, lf, false, comp, true);
                // Removes the single matched character at its absolute position and returns that
                // position.
                if (res != -1) { RemoveAt(res += startIndex); }
                return res;
            }
        }
    }
}
