/*
 * Keeps unsigned bytes in a growable array, the same way SBytes keeps signed ones: _items is the
 * storage, _cap its capacity and _size counts the live bytes at its front. Beside the bytes it
 * carries the code page they are written in: CodePage.BytesWrite gives an empty collection, or one
 * whose page is not defined yet, its own page, and refuses to mix another page into a non-empty
 * one. The typed lists' BytesWrite append their raw items here, and IniReader keeps its
 * null-terminated ANSI buffers here.
 */
using System;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Txt;
using LorviTro.Uti;

namespace LorviTro.Col
{
	public sealed partial class Bytes	// 'sealed' permits some compiler to perform some optimizations
	{
		private const int sumCap = 4; // extra capacity added by round()

		[Flags]
		private enum Fl : int
		{
			AppendExact = 256,
			DefinedCP = 512
		}

		public const int DefaultCapacity = 16;

		private int             _size; // = 0
		private int             _cap; // = 0
		private uint            _flags; // = 0
		private byte[]          _items; // = null
		private CodePage        _codePage;

		/// <summary>
		/// Starts without storage. definedCP marks codePage as the page of the bytes from the
		/// start; otherwise the first CodePage.BytesWrite sets it.
		/// </summary>
		public Bytes(bool appendExact, bool definedCP, CodePage codePage)
		{
			if (appendExact)
				_flags = (uint) Fl.AppendExact;
			if (definedCP)
				_flags |= (uint) Fl.DefinedCP;
			_codePage = codePage;
		}

		/// <summary>
		/// Allocates exactly cap bytes with no margin and leaves Length at 0, then works as the
		/// three-argument constructor.
		/// </summary>
		public Bytes(int cap, bool appendExact, bool definedCP, CodePage codePage) : this(appendExact, definedCP, codePage)
		{
			if (cap != 0)
			{
				_items = new byte[cap];
				_cap = cap;
			}
		}

		// Calculate new capacity for minItems plus some margin
		private int round(int minItems)
		{
			return Calc.MultMajor(minItems + sumCap, DefaultCapacity, true);
		}

		// AppendExact = true: this._size + sum
		// AppendExact = false: (this._size + sum) + some margin, as SBytes does
		private int newMinCap(int sum)
		{
			if ((_flags & (uint) Fl.AppendExact) != 0)
				return round(_size + sum);
			if (sum == 1 && _size == 0)
				return sumCap;
			int n = _size == 0 ? sum : _size;
			if (sum < _size)
				sum = 0;
			if (n <= (1 << 14))
				return round((n << 1) + sum);
			else if (n <= (1 << 19))
				return round(n + (n >> 1) + sum);
			else if (n <= (1 << 22))
				return round(n + (n >> 2) + sum);
			else
				return round(n + (n >> 3) + sum);
		}

		// Preconditions: items > _cap
		private unsafe void setCapacity(int items)
		{
			byte[] narr = new byte[items];
			if (_size != 0)
				fixed (byte* pOri = _items, pDest = narr)
					General.Copy(pOri, pDest, _size);
			_items = narr;
			_cap = items;
		}

		/// <summary>
		/// The storage itself, not a copy: its length is the capacity, so slots past Length are
		/// included, which is how IniReader hands a null-terminated buffer to the API.
		/// </summary>
		public byte[] Array
		{
			get { return _items; }
		}

		/// <summary>
		/// Only grows: a value at or below the current capacity is ignored.
		/// </summary>
		public int Capacity
		{
			get { return _cap; }
			set
			{
				if (value > _cap)
					setCapacity(round(value));
			}
		}

		/// <summary>
		/// Moves the count within the existing storage, which keeps its bytes.
		/// </summary>
		public int Length
		{
			get { return _size; }
			set
			{
				if (value > _cap || value < 0)
					throw new ArgumentOutOfRangeException("value", value, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
				_size = value;
			}
		}

		/// <summary>
		/// The page of the bytes; setting it also marks it as defined.
		/// </summary>
		public CodePage CodePage
		{
			get { return _codePage; }
			set
			{
				_codePage = value;
				_flags |= (uint) Fl.DefinedCP;
			}
		}

		/// <summary>
		/// True once the page of the bytes is known, from the constructor or the CodePage setter.
		/// </summary>
		public bool IsDefinedCP
		{
			get { return (_flags & (uint) Fl.DefinedCP) != 0; }
		}

		public void Append(byte item)
		{
			EnsureAppend(1);
			_items[_size++] = item;
		}

		public unsafe void Append(byte* arr, int count)
		{
			if (count > 0)
			{
				EnsureAppend(count);
				fixed (byte* p = _items)
					General.Copy(arr, p + _size, count);
				_size += count;
			}
			else if (count < 0)
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
		}

		/// <summary>
		/// Only resets the count; storage, old bytes and the code page stay.
		/// </summary>
		public void Clear()
		{
			_size = 0;
		}

		/// <summary>
		/// Makes room for items more bytes after Length; a call that already fits does nothing.
		/// </summary>
		public void EnsureAppend(int items)
		{
			if (items + _size > _cap)
				setCapacity(newMinCap(items));
		}

		/// <summary>
		/// Decodes the live bytes with the collection's code page.
		/// </summary>
		public override string ToString()
		{
			if (_size == 0)
				return Others.Empty;
			return _codePage.GetString(_items, 0, _size);
		}
	}
}
