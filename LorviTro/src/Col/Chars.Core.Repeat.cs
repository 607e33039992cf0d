using System;
using LorviTro;
using LorviTro.Arr;
using LorviTro.Mem;
using LorviTro.Uti;

namespace LorviTro.Col
{
	/// <summary>Lista dinámica de caracteres C#</summary>
	public sealed class Chars
	{
		/// <summary>Capacidad por defecto 8
		/// </summary>
		public const int DefaultCapacity = 8;
		private const int sumCap = 4;
		private int _size;
		private int _cap;
		private uint _flags;
		private char[] _items;
		#region Constructores --- '+++++
		/// <summary>Crea un Chars vacío, sin arreglo interno
		/// </summary>
		public Chars ()
		{
		}
		/// <summary>Crea un Chars con capacidad inicial 'cap'
		/// </summary>
		public Chars (int cap)
		{
			// A capacity of zero leaves _items null. Growth later allocates it on the first
			// append.
			if (cap != 0) {
				_items = new char [cap];
				_cap = cap;
			}
		}
		/// <summary>Crea un Chars vacío con 'appendExact' como valor iniciar de la propiedad
		/// </summary>
		public Chars (bool appendExact)
		{
			if (appendExact) {
				_flags = 0x100;
			}
		}
		/// <summary>Crea un Chars con capacidad inicial 'cap' y 'appendExact' como valor iniciar de la propiedad
		/// </summary>
		public Chars (bool appendExact, int cap)
			: this (cap)
		{
			if (appendExact) {
				_flags = 0x100;
			}
		}
		/// <summary>Crea un Chars con capacidad interna 'cap' y ocupación 'count'
		/// </summary>
		/// <param name="count">Valor para propiedad <see cref="Chars.Length"/></param>
		public Chars (int cap, int count)
		{
			// count may equal cap. When cap is 0, count is 0 and no array is created.
			if (count < 0 || count > cap) {
				throw new ArgumentOutOfRangeException ("cap,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (cap != 0) {
				_items = new char [cap];
				_size = count;
				_cap = cap;
			}
		}
		/// <summary>Crea Chars con capacidad y ocupación valor fijo, pero si 'countCap', ocupación es igual a capacidad
		/// </summary>
		public Chars (int cap, bool countCap)
		{
			if (cap != 0) {
				_items = new char [cap];
				_cap = cap;
				if (countCap) {
					_size = cap;
				}
			}
		}
		/// <summary>Crea un Chars usando el arreglo 'arr' como items
		/// </summary>
		/// <param name="asRef">Si los items son referencia al arreglo y no copia</param>
		public Chars (char[] arr, bool asRef)
			: this (arr, asRef, arr == null ? 0 : arr.Length)
		{
		}
		/// <summary>Crea Chars con referencia o copia de items 'arr' con valor propio itemsLength
		/// </summary>
		/// <param name="asRef">Si los items son referencia al arreglo y no copia</param>
		/// <param name="iLength">Valor para propiedad <see cref="Chars.Length"/></param>
		public Chars (char[] arr, bool asRef, int iLength)
		{
			// iLength of zero keeps the array only when asRef is set. Otherwise the Chars stays
			// without an array. A negative iLength falls through to the exception.
			if (iLength < 1) {
				if (iLength == 0) {
					if (asRef && arr != null) {
						_items = arr;
						_cap = arr.Length;
					}
					return;
				}
			} else if (arr != null) {
				if (asRef) {
					_cap = arr.Length;
					// By reference, the array is kept only when iLength fits in it. Otherwise the
					// constructor throws.
					if (iLength <= _cap) {
						_items = arr;
						_size = iLength;
						return;
					}
				} else {
					// A copy gets spare room: capacity comes from iLength + sumCap, rounded by
					// Calc.MultMajor against DefaultCapacity.
					_cap = Calc.MultMajor (iLength + sumCap, DefaultCapacity, false);
					_size = iLength;
					_items = ArrGeneral.Clone (arr, 0, iLength, 0, _cap);
					return;
				}
			}
			throw new ArgumentOutOfRangeException ("iLength", iLength, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		/// <summary>Crea un Chars con los items de 'arr'
		/// </summary>
		public Chars (char[] arr)
			: this (arr, 0, arr == null ? 0 : arr.Length, sumCap)
		{
		}
		/// <summary>Crea un Chars con los items de 'arr' limitados por 'count'
		/// </summary>
		public Chars (char[] arr, int count)
			: this (arr, 0, count, sumCap)
		{
		}
		/// <summary>Crea Chars con items de 'arr', desde índice finito y con conteo finito
		/// </summary>
		public Chars (char[] arr, int arrIndex, int count)
			: this (arr, arrIndex, count, sumCap)
		{
		}
		/// <summary>Crea Chars con valor propio capacidad interna, con items de 'arr', desde índice y conteo finitos
		/// </summary>
		public unsafe Chars (char[] arr, int arrIndex, int count, int extraCap)
		{
			// Empty input is accepted only at arrIndex 0. It still allocates extraCap slots,
			// adjusted by Calc.AddIfOdd, when extraCap is positive.
			if (count < 1) {
				if (count == 0 && arrIndex == 0) {
					if (extraCap > 0) {
						_cap = Calc.AddIfOdd (extraCap);
						_items = new char [_cap];
					}
					return;
				}
			} else if (arrIndex > -1 && arrIndex + count <= arr.Length) {
				_items = new char [_cap = Calc.AddIfOdd (extraCap + count)];
				fixed (char * pas = arr, pad = _items) {
					General.Copy (pas + arrIndex, pad, count);
				}
				_size = count;
				return;
			}
			throw new ArgumentOutOfRangeException ("arrIndex,count,extraCap", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
		}
		#endregion
		#region Métodos subordinados
		/// <summary>
		/// Every capacity chosen by growth goes through here, adding sumCap (4) before
		/// Calc.MultMajor.
		/// </summary>
		private int round (int minItems)
		{
			return Calc.MultMajor (minItems + sumCap, DefaultCapacity, true);
		}
		/// <summary>
		/// Picks the next capacity from the current Length and how many items are being added.
		/// Growth slows as Length rises: doubling up to 8192 items, then +1/2, +1/4, +1/8 and +1/16
		/// of Length. With AppendExact the request is only Length + sum. Example: sum = 1 and
		/// Length = 100 asks round for 200, which passes 204 and DefaultCapacity to Calc.MultMajor.
		/// </summary>
		private int newMinCap (int sum) // sum > 0
		{
			if (AppendExact) {
				return round (_size + sum);
			}
			// Single-item appends go through here on every growth, so this path decides the
			// amortised cost of Append.
			if (sum == 1) {
				// An empty buffer starts at sumCap (4) directly, without calling round.
				if (_size == 0) {
					return sumCap;
				}
				if (_size <= 8192) {
					return round (_size << 1);
				}
				if (_size <= 262144) {
					return round (_size + (_size >> 1));
				}
				if (_size <= 2097152) {
					return round (_size + (_size >> 2));
				}
				if (_size <= 16777216) {
					return round (_size + (_size >> 3));
				}
				return round (_size + (_size >> 4));
			}

			// With an empty buffer the step depends only on the block size. Example: sum = 100
			// asks round for 200, while sum = 5 asks for 13.
			if (_size == 0) {
				if (sum <= DefaultCapacity) {
					return round (sum + DefaultCapacity);
				}
				if (sum <= 256) {
					return round (sum << 1);
				}
				if (sum <= 8192) {
					return round (sum + (sum >> 1));
				}
				if (sum <= 262144) {
					return round (sum + (sum >> 2));
				}
				if (sum <= 2097152) {
					return round (sum + (sum >> 3));
				}
				return round (sum + (sum >> 4));
			}

			// Small blocks, or blocks smaller than the current Length, grow from Length. Example:
			// Length 1000 and sum 10 asks round for 2000.
			if (sum <= DefaultCapacity || _size > sum) {
				if (_size <= 8192) {
					if (_size > sum) {
						return round (_size << 1);
					}
					return round (_size + (_size >> 1) + sum);
				}
				if (_size <= 262144) {
					return round (_size + (_size >> 2) + sum);
				}
				if (_size <= 2097152) {
					return round (_size + (_size >> 3) + sum);
				}
				if (_size <= 16777216) {
					return round (_size + (_size >> 4) + sum);
				}
				return round (_size + (_size >> 5) + sum);
			}

			// Blocks larger than Length at least as large as DefaultCapacity get a smaller extra
			// margin, since the block itself already makes up most of the growth. Above 2097152
			// items only Length + sum is requested.
			if (_size <= 8192) {
				return round (_size + (_size >> 3) + sum);
			}
			if (_size <= 262144) {
				return round (_size + (_size >> 4) + sum);
			}
			if (_size <= 2097152) {
				return round (_size + (_size >> 5) + sum);
			}
			return round (_size + sum);
		}
		/// <summary>
		/// Also stores the new capacity in _cap. The caller must assign the returned array to
		/// _items, or _cap and _items stop matching.
		/// </summary>
		private char[] newArrayMin (int minItems) // minItems > 0
		{
			return new char [_cap = round (minItems)];
		}
		/// <summary>
		/// Like newArrayMin, this sets _cap as a side effect. The caller then copies the items and
		/// assigns _items.
		/// </summary>
		private char[] newArraySum (int sumItems) // sum > 0
		{
			return new char [_cap = newMinCap (sumItems)];
		}
		/// <summary>
		/// Copies only the occupied prefix, so characters between Length and the old capacity are
		/// not carried over and the new tail holds '\0'.
		/// </summary>
		private unsafe void setCapacity (int items)
		{
			char[] items2 = new char [items];
			if (_size != 0) {
				fixed (char * pa = _items, pad = items2) {
					General.Copy (pa, pad, _size);
				}
			}
			_items = items2;
			_cap = items;
		}
		#endregion
		#region Propiedades
		/// <summary>Si la adición de ítems debe ocurrir con capacidad interna exacta
		/// </summary>
		public bool AppendExact {
			get {
				// Bit 0x100 of _flags holds AppendExact. No other bit is used in this file.
				return (_flags & 0x100) != 0;
			}
			set {
				if (value) {
					_flags |= 0x100;
				} else {
					// The mask clears only bit 0x100 and keeps every other flag bit.
					_flags &= 0xFFFFFEFF;
				}
			}
		}
		/// <summary>Arreglo base extendido interno. ¿Copia? externas necesarias para recortar
		/// </summary>
		public char[] Array {
			get {
				return _items;
			}
			set {
				// Wraps the given array without copying, with Length and Capacity both equal to
				// its length. Later writes through this Chars change the caller's array until
				// growth replaces it.
				_size = _cap = value == null ? 0 : value.Length;
				_items = value;
			}
		}
		/// <summary>Arreglo base recortado externo
		/// </summary>
		public char[] ArrayCompact {
			get {
				// With no capacity, the shared empty array is returned instead of allocating.
				if (_cap == 0) {
					return ArrGeneral.ArrayEmptyChar;
				}
				// When full, the internal array itself is returned, not a copy, so changes through
				// it show up in this Chars.
				if (_size == _cap) {
					return _items;
				}
				return ArrGeneral.Clone (_items, 0, _size, 0, _size);
			}
		}
		/// <summary>Arreglo externo copia recortado o *set copia de un máximo
		///		de Length elementos. Ver <see cref="Array"/>
		/// </summary>
		public unsafe char[] ArrayCopy {
			get {
				return _size != 0 ? ArrGeneral.Clone (_items, 0, _size, 0, _size) : ArrGeneral.ArrayEmptyChar;
			}
			set {
				// Length is set to the new content length before any copy. Items beyond it in the
				// old array are simply ignored.
				_size = value == null ? 0 : value.Length;
				if (_size != 0) {
					// A fresh array is only needed when capacity is short. It skips copying the
					// old items because they are overwritten anyway.
					if (_cap < _size) {
						_items = newArrayMin (_size + sumCap);
					}
					fixed (char * pas = value, pad = _items) {
						General.Copy (pas, pad, _size);
					}
				}
			}
		}
		/// <summary>Propiedad capacidad interna
		/// </summary>
		public int Capacity {
			get {
				return _cap;
			}
			set {
				// Capacity only grows, and the value passes through round. Smaller values are
				// ignored. Use Compact to shrink.
				if (value > _cap) {
					setCapacity (round (value));
				}
			}
		}
		/// <summary>Propiedad cantidad de elementos ocupados
		/// </summary>
		public int Length {
			get {
				return _size;
			}
			set {
				// Length may be raised up to capacity without clearing, exposing whatever chars
				// are stored there.
				if (value > _cap || value < 0) {
					throw new ArgumentOutOfRangeException ("value", value, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				}
				_size = value;
			}
		}
		#endregion
		#region Acceso a ítems. Propiedad Item
		/// <summary>Acceso a un ítem específico. No acceso inter. para evitar excepciones
		/// </summary>
		public char this [int index] {
			get {
				// Only the upper bound is checked here. A negative index is left to the runtime
				// array check.
				if (_size <= index) {
					throw new ArgumentOutOfRangeException ("index", index, Lit.Errors.SUPERIOR_ARRAY);
				}
				return _items [index];
			}
			set {
				if (index < _size) {
					_items [index] = value;
				} else {
					throw new ArgumentOutOfRangeException ("index", index, Lit.Errors.SUPERIOR_ARRAY);
				}
			}
		}
		#endregion
		#region Métodos
		/// <summary>Añadir ítem
		/// </summary>
		public void Append (char item)
		{
			EnsureAppend ();
			_items [_size++] = item;
		}
		/// <summary>Añadir 'count' ítems a partir de 'item'
		/// </summary>
		/// <param name="item">Carácter que se repetirá 'count' veces</param>
		public unsafe void Append (char item, int count)
		{
			// Appending '\0' is done by AppendBlank, which clears memory instead of filling it.
			if (item == '\0') {
				AppendBlank (count);
				return;
			}
			// Zero count does nothing. One item uses the single-char path.
			if (count < 2) {
				if (count == 1) {
					Append (item);
				} else if (count < 0) {
					throw new ArgumentOutOfRangeException ("count", count, Lit.Errors.NEGATIVE);
				}
			} else {
				EnsureAppend (count);
				fixed (char * pa = _items) {
					General.Fill (pa + _size, count, item);
				}
				_size += count;
			}
		}
		/// <summary>Añadir ítem '\0'
		/// </summary>
		public void AppendBlank ()
		{
			EnsureAppend ();
			_items [_size++] = '\0';
		}
		/// <summary>Añadir 'count' '\0'
		/// </summary>
		public unsafe void AppendBlank (int count)
		{
			if (count < 2) {
				if (count == 1) {
					AppendBlank ();
				} else if (count < 0) {
					throw new ArgumentOutOfRangeException ("count", count, Lit.Errors.NEGATIVE);
				}
			} else {
				EnsureAppend (count);
				fixed (char * pa = _items) {
					General.Clean (pa + _size, count);
				}
				_size += count;
			}
		}
		/// <summary>Añadir ítems del arreglo 'arr'
		/// </summary>
		public unsafe void Append (char[] arr)
		{
			int count = arr.Length;
			if (count != 0) {
				fixed (char * par = arr) {
					Append (par, count);
				}
			}
		}
		/// <summary>Añadir hasta 'count' ítems del arreglo 'arr'
		/// </summary>
		/// <param name="count">Si mayor a los ítems de arr, excepción</param>
		public unsafe void Append (char[] arr, int count)
		{
			if (arr.Length < count) {
				throw new ArgumentOutOfRangeException ("count", count, Lit.Errors.SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char * par = arr) {
					Append (par, count);
				}
			}
		}
		/// <summary>Añadir 'count' ítems del arreglo 'arr', a partir de 'arrIndex'
		/// </summary>
		public unsafe void Append (char[] arr, int arrIndex, int count)
		{
			if (arrIndex < 0 || arr.Length < arrIndex + count) {
				throw new ArgumentOutOfRangeException ("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char * par = arr) {
					Append (par + arrIndex, count);
				}
			}
		}
		/// <summary>Añadir 'count' ítems de 'arr'
		/// </summary>
		public unsafe void Append (char* arr, int count)
		{
			// One item uses Append(char). Zero does nothing. Only larger blocks grow the array
			// once and copy.
			if (count < 2) {
				if (count == 1) {
					Append (*arr);
				} else if (count < 0) {
					throw new ArgumentOutOfRangeException ("count", count, Lit.Errors.NEGATIVE);
				}
			} else {
				EnsureAppend (count);
				fixed (char * pa = _items) {
					General.Copy (arr, pa + _size, count);
				}
				_size += count;
			}
		}
		/// <summary>Quitar todos los items dejando la misma capacidad interna
		/// </summary>
		public void Clear ()
		{
			_size = 0;
		}
		/// <summary>Solo liberar recursos internos
		/// </summary>
		public void ClearCompact ()
		{
			// Drops the array reference, so a wrapped caller array is no longer touched by this
			// Chars.
			_size = _cap = 0;
			_items = null;
		}
		/// <summary>Máxima compactación, quitar espacios libres
		/// </summary>
		public unsafe void Compact ()
		{
			// Nothing happens when already full. When empty, _items becomes null rather than a
			// zero-length array.
			if (_size != _cap) {
				if (_size != 0) {
					char[] items = new char [_size];
					fixed (char * pa = _items, pad = items) {
						General.Copy (pa, pad, _size);
					}
					_items = items;
				} else {
					_items = null;
				}
				_cap = _size;
			}
		}
		/// <summary>Copiar todos los items al ref
		/// </summary>
		public unsafe void CopyTo (char* arr)
		{
			if (_size != 0) {
				fixed (char * pas = _items) {
					// Move, so the destination may overlap this buffer's own memory.
					General.Move (pas, arr, _size);
				}
			}
		}
		/// <summary>Copiar todos los items a partir de 'startIndex' al ref
		/// </summary>
		public unsafe void CopyTo (char* arr, int startIndex)
		{
			if (startIndex > _size || startIndex < 0) {
				throw new ArgumentOutOfRangeException ("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (_size != startIndex) {
				fixed (char * pas = _items) {
					General.Move (pas + startIndex, arr, _size - startIndex);
				}
			}
		}
		/// <summary>Copiar 'count' items a partir de 'startIndex' al ref
		/// </summary>
		public unsafe void CopyTo (char* arr, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0) {
				throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			// A zero-length request at the end does nothing. Otherwise count was already checked
			// against Length.
			if (_size != startIndex) {
				fixed (char * pas = _items) {
					General.Move (pas + startIndex, arr, count);
				}
			}
		}
		/// <summary>Copiar todos los items al arreglo desde el índice 0
		/// </summary>
		public unsafe void CopyTo (char[] arr)
		{
			if (_size != 0) {
				if (arr.Length < _size) {
					throw new ArgumentOutOfRangeException ("arr", arr.Length, Lit.Errors.ARRAY_SMALL_DEST);
				}
				fixed (char * pas = _items, pad = arr) {
					General.Copy (pas, pad, _size);
				}
			}
		}
		/// <summary>Copiar todos los items al arreglo desde el índice 'startIndex'
		/// </summary>
		public unsafe void CopyTo (char[] arr, int startIndex)
		{
			// count is how many items remain from startIndex to the end. Only those need to fit in
			// arr.
			int count = _size - startIndex;
			if (startIndex > _size || startIndex < 0 || count > arr.Length) {
				throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char * pas = _items, pad = arr) {
					General.Copy (pas + startIndex, pad, count);
				}
			}
		}
		/// <summary>Copiar 'count' items al arreglo desde el índice 'startIndex'
		/// </summary>
		public unsafe void CopyTo (char[] arr, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0 || count > arr.Length) {
				throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char * pas = _items, pad = arr) {
					General.Copy (pas + startIndex, pad, count);
				}
			}
		}
		/// <summary>Dejar espacio para agregar ítems
		/// </summary>
		public void EnsureAppend ()
		{
			// Grows only when completely full. One append then has room.
			if (_size == _cap) {
				setCapacity (newMinCap (1));
			}
		}
		/// <summary>Dejar espacio para agregar ítems
		/// </summary>
		public void EnsureAppend (int items)
		{
			// The policy is asked for exactly the missing block size, so newMinCap sees sum > 0
			// whenever items > 0.
			if (items + _size > _cap) {
				setCapacity (newMinCap (items)); // items > 0
			}
		}
		public char[] GetCopy ()
		{
			return ArrayCopy;
		}
		/// <summary>Copia segura contenido de 'count' items. De inicio a fin
		/// </summary>
		public unsafe char[] GetCopy (int count)
		{
			if (_size < count || count < 0) {
				throw new ArgumentOutOfRangeException ("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			char[] arr = new char [count];
			if (count != 0) {
				fixed (char * pas = _items, pad = arr) {
					General.Copy (pas, pad, count);
				}
			}
			return arr;
		}
		/// <summary>Copia segura contenido de 'count' items desdes 'startIndex'
		/// </summary>
		public unsafe char[] GetCopy (int startIndex, int count)
		{
			if ((_size - startIndex) < count || count < 0 || startIndex < 0) {
				throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			char[] arr = new char [count];
			if (count != 0) {
				fixed (char * pas = _items, pad = arr) {
					General.Copy (pas + startIndex, pad, count);
				}
			}
			return arr;
		}
		/// <summary>Quitar 'count' items a partir de 'startIndex'
		/// </summary>
		public unsafe void RemoveRange (int startIndex, int count)
		{
			// Zero count returns without validating startIndex. One item goes through RemoveAt's
			// checks.
			if (count < 2) {
				if (count == 1) {
					RemoveAt (startIndex);
				} else if (count < 0) {
					throw new ArgumentOutOfRangeException ("count", count, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				}
				return;
			}
			int end = startIndex + count;
			if (startIndex < 0 || end > _size) {
				throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			// Removing a tail is only a Length change. The chars stay in the array beyond Length.
			if (end == _size) {
				_size = startIndex;
				return;
			}
			fixed (char * pa = _items) {
				General.Cut (pa, _size, startIndex, count, false);
			}
			_size -= count;
		}
		/// <summary>Insertar 'item' en el índice 'index'
		/// </summary>
		public void Insert (int index, char item)
		{
			Reserve (index);
			_items [index] = item;
		}
		/// <summary>Insertar 'count' ítems a partir de 'item'
		/// </summary>
		/// <param name="item">Carácter que se repetirá 'count' veces</param>
		public void Insert (int startIndex, char item, int count)
		{
			Reserve (startIndex, count);
			Set (startIndex, item, count);
		}
		/// <summary>Insertar ítem '\0' en el índice 'index'
		/// </summary>
		public void InsertBlank (int index)
		{
			Reserve (index);
			_items [index] = '\0';
		}
		/// <summary>Insertar 'count' '\0' a partir de 'startIndex'
		/// </summary>
		public void InsertBlank (int startIndex, int count)
		{
			Reserve (startIndex, count);
			SetBlank (startIndex, count);
		}
		/// <summary>Insertar ítems del arreglo 'arr'
		/// </summary>
		public unsafe void Insert (int startIndex, char[] arr)
		{
			int count = arr.Length;
			if (count != 0) {
				fixed (char * par = arr) {
					Insert (startIndex, par, count);
				}
			}
		}
		/// <summary>Insertar hasta 'count' ítems del arreglo 'arr'
		/// </summary>
		/// <param name="count">Si mayor a los ítems de arr, excepción</param>
		public unsafe void Insert (int startIndex, char[] arr, int count)
		{
			if (arr.Length < count) {
				throw new ArgumentOutOfRangeException ("count", count, Lit.Errors.SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char * par = arr) {
					Insert (startIndex, par, count);
				}
			}
		}
		/// <summary>Insertar 'count' ítems del arreglo 'arr', a partir de 'arrIndex'
		/// </summary>
		public unsafe void Insert (int startIndex, char[] arr, int arrIndex, int count)
		{
			if (arrIndex < 0 || arr.Length < arrIndex + count) {
				throw new ArgumentOutOfRangeException ("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char * par = arr) {
					Insert (startIndex, par + arrIndex, count);
				}
			}
		}
		/// <summary>Insertar 'count' ítems de 'arr'
		/// </summary>
		public unsafe void Insert (int startIndex, char* arr, int count)
		{
			Reserve (startIndex, count);
			Set (startIndex, arr, count);
		}
		/// <summary>Quitar ítem en el índice 'index' de las cantidades ocupadas
		/// </summary>
		public unsafe void RemoveAt (int index)
		{
			if (index >= _size || index < 0) {
				throw new ArgumentOutOfRangeException ("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			// Length is decremented first, so _size - index is exactly how many items follow the
			// removed one. Removing the last item moves nothing.
			if (--_size != index) {
				fixed (char * pa = _items) {
					General.Copy (pa + (index + 1), pa + index, _size - index);
				}
			}
		}
		/// <summary>Quitar los items de este Chars a partir de 'startIndex'
		/// </summary>
		public void RemoveRange (int startIndex)
		{
			if (startIndex < 0 || startIndex > _size) {
				throw new ArgumentOutOfRangeException ("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			_size = startIndex;
		}
		/// <summary>Remplazar desde el ítem 'startIndex' por todos los items del arreglo 'r'
		/// </summary>
		public unsafe void ReplaceRange (int startIndex, char[] r)
		{
			int count = r.Length;
			if (count == 0) {
				RemoveRange (startIndex);
				return;
			}
			fixed (char * pr = r) {
				ReplaceRange (startIndex, pr, count);
			}
		}
		/// <summary>Remplazar 'startIndex',ítems contando hacia atrás, por todos los items del arreglo 'r'
		/// </summary>
		public unsafe void ReplaceRange (int startIndex, int count, char[] r)
		{
			int rcount = r.Length;
			if (rcount == 0) {
				RemoveRange (startIndex, count);
				return;
			}
			fixed (char * pr = r) {
				ReplaceRange (startIndex, count, pr, rcount);
			}
		}
		/// <summary>Remplazar desde el ítem 'startIndex' hasta el final por los ítems de 'pr'
		/// </summary>
		public unsafe void ReplaceRange (int startIndex, char* pr, int lr)
		{
			if (startIndex < 0 || startIndex > _size) {
				throw new ArgumentOutOfRangeException ("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			// Truncates first, then appends, so the replacement may be longer than the removed
			// tail.
			_size = startIndex;
			Append (pr, lr);
		}
		/// <summary>Remplazar los 'count' items desde 'startIndex' hacia atrás por los 'lr' items del apuntador 'pr'
		/// </summary>
		public unsafe void ReplaceRange (int startIndex, int count, char* pr, int lr)
		{
			// The replacement fits in the old span: overwrite it, then remove whatever part of the
			// span is left over.
			if (count >= lr) {
				Set (startIndex, pr, lr);
				if (count > lr) {
					RemoveRange (startIndex + lr, count - lr);
				}
			} else if (count < 1) {
				if (count == 0) {
					Insert (startIndex, pr, lr);
				} else {
					throw new ArgumentOutOfRangeException ("count", count, Lit.Errors.NEGATIVE);
				}
			} else {
				Reserve (startIndex + count, lr - count);
				Set (startIndex, pr, lr);
			}
		}
		/// <summary>Invertir todos los ítems de este Chars
		/// </summary>
		public unsafe void Reverse ()
		{
			if (_size > 1) {
				fixed (char * pa = _items) {
					// Fewer than two items need no reversal.
					Sort.Reverse (pa, _size);
				}
			}
		}
		/// <summary>Invertir 'count' items a partir de 'startIndex' de Chars
		/// </summary>
		public unsafe void Reverse (int startIndex, int count)
		{
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size) {
				throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count > 1) {
				fixed (char * pa = _items) {
					Sort.Reverse (pa + startIndex, count);
				}
			}
		}
		/// <summary>Dejar espacio en el índice 'index' y aumentar en uno la ocupación
		/// </summary>
		public unsafe void Reserve (int index)
		{
			if (index < 0 || index > _size) {
				throw new ArgumentOutOfRangeException ("index", index, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			// Inserting at the end is an append, so no items need to shift.
			if (index == _size) {
				EnsureAppend ();
			} else if (_size == _cap) {
				char[] items = newArraySum (1);
				fixed (char * pa = _items, pad = items) {
					if (index != 0) {
						General.Copy (pa, pad, index);
					}
					General.Copy (pa + index, pad + (index + 1), _size - index);
				}
				_items = items;
			} else {
				fixed (char * pas = _items) {
					General.Move (pas + index, pas + (index + 1), _size - index);
				}
			}
			// Length grows here in all three branches. Insert then writes into the gap.
			_size++;
		}
		/// <summary>Dejar espacio a partir del índice 'startIndex' y aumentar 'count' la ocupación
		/// </summary>
		public unsafe void Reserve (int startIndex, int count)
		{
			// count == 0 does nothing and never checks startIndex.
			if (count != 0) {
				// A single item is handed off before the negative checks. Reserve(int) then does
				// its own range check.
				if (count == 1) {
					Reserve (startIndex);
					return;
				}
				if (startIndex < 0 || count < 0) {
					throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE);
				}
				// Reserving at the end only ensures room. The new slots keep whatever the array
				// held, so callers must overwrite them.
				if (startIndex == _size) {
					EnsureAppend (count);
					_size += count;
				} else {
					if (startIndex > _size) {
						throw new ArgumentOutOfRangeException ("startIndex", startIndex, Lit.Errors.SUPERIOR_ARRAY);
					}
					int size = _size + count;
					// Same idea as Reserve(int): when the room runs out, head and tail are copied
					// once into the new array, leaving a gap of count slots.
					if (size > _cap) {
						char[] items = newArraySum (count);
						fixed (char * pa = _items, pad = items) {
							if (startIndex != 0) {
								General.Copy (pa, pad, startIndex);
							}
							General.Copy (pa + startIndex, pad + (startIndex + count), _size - startIndex);
						}
						_items = items;
					} else {
						fixed (char * pas = _items) {
							General.Move (pas + startIndex, pas + (startIndex + count), _size - startIndex);
						}
					}
					_size = size;
				}
			}
		}
		/// <summary>Sustitución simple
		/// </summary>
		public void Set (int index, char item)
		{
			this [index] = item;
		}
		/// <summary>Sustituir 'startIndex',ítems hacia adelante por el carácter 'item'
		/// </summary>
		public unsafe void Set (int startIndex, char item, int count)
		{
			// A single item goes through the indexer's bounds check. Larger counts are validated
			// below.
			if (count == 1) {
				this [startIndex] = item;
				return;
			}
			// Filling with '\0' is delegated to the clearing path.
			if (item == '\0') {
				SetBlank (startIndex, count);
				return;
			}
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size) {
				throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char * pa = _items) {
					General.Fill (pa + startIndex, count, item);
				}
			}
		}
		/// <summary>Simple '\0'
		/// </summary>
		public void SetBlank (int index)
		{
			this [index] = '\0';
		}
		/// <summary>Sustituir 'startIndex',ítems hacia adelante por el carácter '\0'
		/// </summary>
		public unsafe void SetBlank (int startIndex, int count)
		{
			if (count == 1) {
				this [startIndex] = '\0';
				return;
			}
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size) {
				throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char * pa = _items) {
					General.Clean (pa + startIndex, count);
				}
			}
		}
		/// <summary>Cambiarla dejando capacidad mínima 'count'
		/// </summary>
		/// <param name="exact">Usar 'count' como capacidad si se debe crear un nuevo arreglo</param>
		/// <param name="clean">Si nuevos items se deben dejar en blanco</param>
		public unsafe void SetLength (int count, bool exact, bool clean)
		{
			// Growing past capacity: exact makes the capacity exactly count. Otherwise the growth
			// policy is asked for count - Length more items.
			if (count > _cap) {
				char[] items;
				if (exact) {
					items = new char [count];
					_cap = count;
				} else {
					items = newArraySum (count - _size);
				}
				if (_size != 0) {
					fixed (char * pa = _items, pad = items) {
						General.Copy (pa, pad, _size);
					}
				}
				_items = items;
			} else if (count <= _size) {
				if (count < 0) {
					throw new ArgumentOutOfRangeException ("count", count, Lit.Errors.NEGATIVE);
				}
			} else if (clean) {
				fixed (char * pa = _items) {
					General.Clean (pa + _size, count - _size);
				}
			}
			_size = count;
		}
		/// <summary>Igualar Length = Capacity. Limpiar es solo si count > tam
		/// </summary>
		public unsafe void SetLengthToCapacity (bool clean)
		{
			// When clean is false, the exposed tail keeps its old content.
			if (_size != _cap) {
				if (clean) {
					fixed (char * pa = _items) {
						General.Clean (pa + _size, _cap - _size);
					}
				}
				_size = _cap;
			}
		}
		/// <summary>Sustituir items por los del arreglo 'arr'. Necesario que hayan
		///		suficientes items que sean sustituidos
		/// </summary>
		public unsafe void Set (int startIndex, char[] arr)
		{
			int count = arr.Length;
			if (count != 0) {
				fixed (char * par = arr) {
					Set (startIndex, par, count);
				}
			}
		}
		/// <summary>Sustituir hasta 'count' ítems del arreglo 'arr'
		/// </summary>
		/// <param name="count">Si mayor a los ítems de arr, excepción</param>
		public unsafe void Set (int startIndex, char[] arr, int count)
		{
			if (arr.Length < count) {
				throw new ArgumentOutOfRangeException ("count", count, Lit.Errors.SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char * par = arr) {
					Set (startIndex, par, count);
				}
			}
		}
		/// <summary>Sustituir 'count' ítems del arreglo 'arr', a partir de 'arrIndex'
		/// </summary>
		public unsafe void Set (int startIndex, char[] arr, int arrIndex, int count)
		{
			if (arrIndex < 0 || arr.Length < arrIndex + count) {
				throw new ArgumentOutOfRangeException ("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char * par = arr) {
					Set (startIndex, par + arrIndex, count);
				}
			}
		}
		/// <summary>Sustituir hasta 'count' ítems desde 'startIndex' por 'count' ítems de 'arr'. Todo comienzo desde el índice 0
		///		con respecto al arreglo
		/// </summary>
		public unsafe void Set (int startIndex, char* arr, int count)
		{
			// A single item goes through the indexer. The pointer is read only when count is
			// positive.
			if (count == 1) {
				this [startIndex] = *arr;
				return;
			}
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size) {
				throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count != 0) {
				fixed (char * pa = _items) {
					General.Copy (arr, pa + startIndex, count);
				}
			}
		}
		/// <summary>Ordenar ítems internos, desde el índice 0 a la cantidad ocupada, de forma ascendente
		/// </summary>
		public unsafe void SortAscending ()
		{
			if (_size > 1) {
				fixed (char * pa = _items) {
					Sort.Ascending (pa, _size);
				}
			}
		}
		/// <summary>Ordenar ítems internos, desde el índice 'startIndex' hasta la cantidad 'count', de forma ascendente
		/// </summary>
		public unsafe void SortAscending (int startIndex, int count)
		{
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size) {
				throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count > 1) {
				fixed (char * pa = _items) {
					Sort.Ascending (pa + startIndex, count);
				}
			}
		}
		/// <summary>Ordenar ítems internos, desde el índice 0 a la cantidad ocupada, de forma descendente
		/// </summary>
		public unsafe void SortDescending ()
		{
			if (_size > 1) {
				fixed (char * pa = _items) {
					Sort.Descending (pa, _size);
				}
			}
		}
		/// <summary>Ordenar ítems internos, desde el índice 'startIndex' hasta la cantidad 'count', de forma descendente
		/// </summary>
		public unsafe void SortDescending (int startIndex, int count)
		{
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size) {
				throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count > 1) {
				fixed (char * pa = _items) {
					Sort.Descending (pa + startIndex, count);
				}
			}
		}
		/// <summary>Ordenar ítems internos, desde el índice 0 a la cantidad ocupada, de forma aleatoria
		/// </summary>
		public unsafe void SortRandom ()
		{
			if (_size > 1) {
				fixed (char * pa = _items) {
					Sort.Randomize (pa, _size);
				}
			}
		}
		/// <summary>Ordenar ítems internos, desde el índice 'startIndex' hasta la cantidad 'count', de forma aleatoria
		/// </summary>
		public unsafe void SortRandom (int startIndex, int count)
		{
			if (startIndex < 0 || count < 0 || (startIndex + count) > _size) {
				throw new ArgumentOutOfRangeException ("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			if (count > 1) {
				fixed (char * pa = _items) {
					Sort.Randomize (pa + startIndex, count);
				}
			}
		}
		#region Métodos SetItems, InsertItems, AppendItems
		/// <summary>Remplazar el ítem en 'startIndex' por 'item0' y el siguiente índice por 'item1'
		/// </summary>
		public unsafe void SetItems (int startIndex, char item0, char item1)
		{
			// Both slots must be within Length, so startIndex may be at most Length - 2.
			if (startIndex < 0 || (startIndex + 1) >= _size) {
				throw new ArgumentOutOfRangeException ("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			fixed (char * pa = _items) {
				pa [startIndex] = item0;
				pa [startIndex + 1] = item1;
			}
		}
		/// <summary>Remplazar los 3 ítems desde 'startIndex' por ítem0, ítem1 e ítem2
		/// </summary>
		public unsafe void SetItems (int startIndex, char item0, char item1, char item2)
		{
			if (startIndex < 0 || (startIndex + 2) >= _size) {
				throw new ArgumentOutOfRangeException ("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			fixed (char * pa = _items) {
				pa [startIndex] = item0;
				pa [startIndex + 1] = item1;
				pa [startIndex + 2] = item2;
			}
		}
		/// <summary>Remplazar los 4 ítems desde 'startIndex' por ítem0, ítem1, ítem2 e ítem3
		/// </summary>
		public unsafe void SetItems (int startIndex, char item0, char item1, char item2, char item3)
		{
			if (startIndex < 0 || (startIndex + 3) >= _size) {
				throw new ArgumentOutOfRangeException ("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			fixed (char * pa = _items) {
				pa [startIndex] = item0;
				pa [startIndex + 1] = item1;
				pa [startIndex + 2] = item2;
				pa [startIndex + 3] = item3;
			}
		}
		/// <summary>Insertar ítem0 en el índice 'startIndex', e ítem1 en el siguiente índice
		/// </summary>
		public unsafe void InsertItems (int startIndex, char item0, char item1)
		{
			// Reserve validates startIndex and makes the room, and may replace _items. That is why
			// the array is pinned only afterwards.
			Reserve (startIndex, 2);
			fixed (char * pa = _items) {
				pa [startIndex] = item0;
				pa [startIndex + 1] = item1;
			}
		}
		/// <summary>Insertar en 'startIndex' el ítem0, ítem1 y el ítem2
		/// </summary>
		public unsafe void InsertItems (int startIndex, char item0, char item1, char item2)
		{
			Reserve (startIndex, 3);
			fixed (char * pa = _items) {
				pa [startIndex] = item0;
				pa [startIndex + 1] = item1;
				pa [startIndex + 2] = item2;
			}
		}
		/// <summary>Insertar en 'startIndex' el ítem0, ítem1, ítem2 y el ítem3
		/// </summary>
		public unsafe void InsertItems (int startIndex, char item0, char item1, char item2, char item3)
		{
			Reserve (startIndex, 4);
			fixed (char * pa = _items) {
				pa [startIndex] = item0;
				pa [startIndex + 1] = item1;
				pa [startIndex + 2] = item2;
				pa [startIndex + 3] = item3;
			}
		}
		/// <summary>Añadir ítem0 e ítem1
		/// </summary>
		public unsafe void AppendItems (char item0, char item1)
		{
			// Room for both items is ensured first. Length is raised only after the writes, so the
			// indexes are taken from the old Length.
			EnsureAppend (2); // count > 0
			fixed (char * pa = _items) {
				pa [_size] = item0;
				pa [_size + 1] = item1;
				_size += 2;
			}
		}
		/// <summary>Añadir ítem0, ítem1, ítem2
		/// </summary>
		public unsafe void AppendItems (char item0, char item1, char item2)
		{
			EnsureAppend (3); // count > 0
			fixed (char * pa = _items) {
				pa [_size] = item0;
				pa [_size + 1] = item1;
				pa [_size + 2] = item2;
				_size += 3;
			}
		}
		/// <summary>Añadir ítem0, ítem1, ítem2 e ítem3
		/// </summary>
		public unsafe void AppendItems (char item0, char item1, char item2, char item3)
		{
			EnsureAppend (4); // count > 0
			fixed (char * pa = _items) {
				pa [_size] = item0;
				pa [_size + 1] = item1;
				pa [_size + 2] = item2;
				pa [_size + 3] = item3;
				_size += 4;
			}
		}
		#endregion
		#region Métodos BinarySearch
		/// <summary>Buscar el, o el primer 'item'
		/// </summary>
		public unsafe int BinarySearch (char item, bool first)
		{
			// An empty buffer returns -1 without searching. Results are only meaningful if the
			// content is sorted ascending.
			if (_size == 0) {
				return -1;
			}
			fixed (char * pa = _items) {
				int ret = Comp.BinarySearch (pa, _size, item);
				// Comp.BinarySearch may land on any of several equal items. This walks left to the
				// first one. The check at i == 0 stops the walk before it reads pa[-1].
				if (first) {
					// Only a hit above index 0 can have an equal neighbour to its left. Zero and
					// negative results are returned unchanged.
					if (ret > 0) {
						int i;
						while (pa [ret - 1] == item) {
							i = ret - 1;
							ret = i;
							if (i == 0) {
								break;
							}
						}
					}
				}
				return ret;
			}
		}
		#endregion
		#endregion
	}
}
