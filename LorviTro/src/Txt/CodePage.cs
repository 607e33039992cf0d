using System;
using System.Text;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Runtime.InteropServices;
using System.Security;

using LorviTro.Mem;
using LorviTro.Lit;
using LorviTro.Uti;
using LorviTro.Col;

namespace LorviTro.Txt {
    public partial struct CodePage: IComparable<CodePage>, IEquatable<CodePage> {
        
        /// <summary>
        /// Mark values in the form the code compares them: the first two bytes of a buffer read as
        /// one char, or the first four read as a uint, both in machine byte order. SignCP writes
        /// them back through the same pointer casts, so a mark it writes is recognised by the
        /// detection constructors on the same machine.
        /// </summary>
        public const char PRE_LittleEndian = (char)65279;
        public const char PRE_BigEndian = (char)65534;
        public const uint PRE_LittleEndian32 = 65279;
        public const uint PRE_BigEndian32 = 4294836224;
        
        /// <summary>
        /// Latin1Ansi must be supported or the static constructor throws; IsLatin1, CharToInt and
        /// IntToChar single out this number.
        /// </summary>
        internal const ushort CP_Latin1Ansi = 1252; // SBCS - Latín-1
        /// <summary>
        /// Number behind Latin1Oem; unlike Latin1Ansi, it is not checked for support when the
        /// static value is built.
        /// </summary>
        private const ushort CP_Latin1Oem  = 850;   // SBCS - Latín-1
        
        /// <summary>
        /// The numbers the conversion switches handle by hand or single out. CP_SystemAnsi through
        /// CP_ThreadOem and CP_Symbol carry the values of the Win32 pseudo identifiers for the
        /// system and thread code pages and the symbol page, which the conversion API resolves when
        /// it is called.
        /// </summary>
        private const ushort
            CP_UnicodeLE = 1200,
            CP_UnicodeBE = 1201,
            CP_Unicode32LE = 12000,
            CP_Unicode32BE = 12001,
            CP_Ascii = 20127,
            CP_UTF7 = 65000,
            CP_UTF8 = 65001,
            
            CP_SystemAnsi = 0,
            CP_SystemOem = 1,
            CP_SystemMac = 2,
            CP_ThreadAnsi = 3,
            CP_ThreadOem = 4,
            CP_Symbol = 42;
            
        
        /// <summary>Disables best fit character mapping</summary>
        private const uint NO_BEST_FIT_CHARS = 0x0400;
        
        /// <summary>Code page identifier</summary>
        private ushort codePage;
        
        /// <summary>Max bytes by characters</summary>
        private ushort codeSize;
        
        /// <summary>
        /// Default struct value: number and size are both 0, so IsNull is true and IsSupported
        /// false; detection returns it only when it is passed in as the default.
        /// </summary>
        public static readonly CodePage Zero;
        /// <summary>
        /// Set once by the static constructor from GetACP, GetOEMCP and the Mac pseudo identifier,
        /// so they keep the values of that moment; AnsiCurrent, OemCurrent and MacCurrent build new
        /// values on every read instead.
        /// </summary>
        public static readonly CodePage AnsiDefault;
        public static readonly CodePage OemDefault;
        public static readonly CodePage MacDefault;
        public static readonly CodePage Latin1Oem;
        
        /// <summary>
        /// UnicodeLE, UnicodeBE and Ascii come from the internal constructor with sizes 2, 2 and 1;
        /// Latin1Ansi, UTF7 and UTF8 come from the number alone. Ascii's size of 1 is what makes
        /// IsFixedSize true for it.
        /// </summary>
        public static readonly CodePage UnicodeLE;
        public static readonly CodePage UnicodeBE;
        public static readonly CodePage Latin1Ansi;
        public static readonly CodePage Ascii;
        public static readonly CodePage UTF7;
        public static readonly CodePage UTF8;
        
        /// <summary>
        /// Created first in the static constructor, before any static CodePage value is built.
        /// </summary>
        private static readonly UShorts cacheCodePages;
        /// <summary>
        /// Set only by the static constructor: false while Latin1Ansi, the system defaults, UTF7
        /// and UTF8 are built, and true before the last three values.
        /// </summary>
        private static bool isInit;
        
        /// <summary>
        /// Wraps the thread-ANSI identifier (3) in a new value on every read, rather than keeping a
        /// number captured once as AnsiDefault does.
        /// </summary>
        public static CodePage AnsiCurrent {
            get {
                return new CodePage(CP_ThreadAnsi);
            }
        }
        /// <summary>
        /// Same pattern as AnsiCurrent, with the thread-OEM identifier.
        /// </summary>
        public static CodePage OemCurrent {
            get {
                return new CodePage(CP_ThreadOem);
            }
        }
        /// <summary>
        /// Takes the Mac code page of the current thread's culture and returns MacDefault when the
        /// value built from it reports IsSupported false, that is, when its size is 0 or 16 and
        /// above.
        /// </summary>
        public static CodePage MacCurrent {
            get {
                CodePage r = new CodePage(Thread.CurrentThread.CurrentCulture.TextInfo.MacCodePage);
                if(!r.IsSupported)
                    return MacDefault;
                return r;
            }
        }

        // http://msdn.microsoft.com/msdnmag/issues/05/12/NETMat/
        #region " Conversiones para Win32 "
        [DllImport("kernel32.dll", EntryPoint = "WideCharToMultiByte", ExactSpelling = true,
        SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int wideCharToMultiByte( int codePage,
        uint dwFlags, char* lpWideCharStr, int cchWideChar,
        byte* lpMultiByteStr, int cbMultiByte, char* lpDefaultChar,
        int* lpUsedDefaultChar );
        
        /// <summary>
        /// Like WideCharToMultiByte above, declared with SetLastError so that after a zero result
        /// errorWCMB can read the failure code through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "MultiByteToWideChar", ExactSpelling = true,
        SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int multiByteToWideChar(int codePage,
        uint dwFlags, byte* lpMultiByteStr, int cbMultiByte,
        char* lpWideCharStr, int cchWideChar );
        
        /// <summary>
        /// GetACP and GetOEMCP give the process code page numbers that the static constructor
        /// stores in AnsiDefault and OemDefault.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetACP", ExactSpelling = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int GetACP();
        
        [DllImport("kernel32.dll", EntryPoint = "GetOEMCP", ExactSpelling = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern int GetOEMCP();
        
        [DllImport("kernel32.dll", EntryPoint = "GetCPInfo", ExactSpelling = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int GetCPInfo( int codePage,
        ushort* lpCPInfo );
        
        [DllImport("kernel32.dll", EntryPoint = "GetCPInfoExA", ExactSpelling = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int GetCPInfoExA( int codePage, int cero,
        byte* lpCPInfoEx );
        
        [DllImport("kernel32.dll", EntryPoint = "GetCPInfoExW", ExactSpelling = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern unsafe int GetCPInfoExW( int codePage, int cero,
        char* lpCPInfoEx );
        #endregion

        /// <summary>
        /// Builds every static value once, in a fixed order. The Latin1Ansi support check comes
        /// first and throws NotSupportedException if it fails. An exception from a static
        /// constructor resurfaces as TypeInitializationException on every later use of the type, so
        /// the whole struct then becomes unusable.
        /// </summary>
        static CodePage()
        {
            cacheCodePages = new UShorts();
            
            Zero = new CodePage();
            
            isInit = false;
            
            Latin1Ansi = new CodePage(CP_Latin1Ansi);

            if(!Latin1Ansi.IsSupported)
                    throw new NotSupportedException(Errors.CP_L1_UNSUPPORTED);
            
            // Real numbers obtained at start-up; MacDefault instead wraps the Mac pseudo
            // identifier (2).
            AnsiDefault = new CodePage(GetACP());
            OemDefault = new CodePage(GetOEMCP());
            MacDefault = new CodePage(CP_SystemMac);
            Latin1Oem = new CodePage(CP_Latin1Oem);
            
            UTF7 = new CodePage(CP_UTF7);
            UTF8 = new CodePage(CP_UTF8);

            // Set just before the last three values, which are built with explicit sizes through
            // the internal constructor rather than from a number alone.
            isInit = true;
            
            Ascii = new CodePage(CP_Ascii, 1);
            UnicodeLE = new CodePage(CP_UnicodeLE, 2);

            UnicodeBE = new CodePage(CP_UnicodeBE, 2);
        }
        
        /// <summary>
        /// Stores both fields as given, without checks; a size of 0, or of 16 and above, makes
        /// IsSupported false. The static constructor uses it for the values whose size it knows.
        /// </summary>
        internal CodePage(ushort codePage, ushort codeSize) {
            this.codePage = codePage;
            this.codeSize = codeSize;
        }

        /// <summary>
        /// Builds a value from the number alone. The UTF-16 and UTF-32 numbers get their sizes (2
        /// and 4) by hand; any other number asks GetCPInfo for its maximum bytes per character.
        /// Answers for real numbers are kept in cacheCodePages as number and size pairs, so the
        /// system is asked once per page, while the pseudo identifiers 0 to 4, whose pages can
        /// change, are asked every time. A number outside 0 to 65535, or one the system does not
        /// know, gets size 0, so IsSupported is false.
        /// </summary>
        public unsafe CodePage(int codePage) {
            this.codePage = 0;
            this.codeSize = 0;
            if(codePage < 0 || codePage > ushort.MaxValue) return;
            this.codePage = (ushort)codePage;
            switch(codePage) {
                case CP_UnicodeLE:
                case CP_UnicodeBE:
                    this.codeSize = 2;
                    return;
                case CP_Unicode32LE:
                case CP_Unicode32BE:
                    this.codeSize = 4;
                    return;
            }
            bool cache = codePage > CP_ThreadOem;
            if(cache) {
                lock(cacheCodePages) {
                    for(int i = 0; i < cacheCodePages.Length; i += 2) {
                        if(cacheCodePages[i] == codePage) {
                            this.codeSize = cacheCodePages[i + 1];
                            return;
                        }
                    }
                }
            }
            // CPINFO is 20 bytes and starts with MaxCharSize, read here as its low half.
            ushort* info = stackalloc ushort[10];
            if(GetCPInfo(codePage, info) != 0)
                this.codeSize = info[0];
            if(cache && this.codeSize != 0) {
                lock(cacheCodePages) {
                    cacheCodePages.Append((ushort)codePage);
                    cacheCodePages.Append(this.codeSize);
                }
            }
        }

        /// <summary>Determinación de la codificación (marca preambular) y reposición del
        /// flujo.</summary>
        public CodePage(Stream stream, bool noZeroSign, CodePage def) {
            // Detects the encoding from a mark at the current position and leaves the stream just
            // after the mark. Detection runs only at position 0 unless noZeroSign is set, and only
            // when at least two bytes remain; otherwise def is taken and nothing is read. Position
            // and Length are both used, so the stream has to support seeking.
            long pos = stream.Position;
            if(noZeroSign || pos == 0L) {
                long rem = stream.Length - pos;
                if(rem > 1L) {
                    int cap;
                    // Five bytes is the longest mark the pointer constructor recognises (the UTF-7
                    // form with its extra byte), so reading more would never change the result.
                    if(rem > 5L)
                        cap = 5;
                    else
                        cap = (int)rem;
                    
                    byte[] arr = new byte[cap];
                    // rem now holds the bytes actually read, which can be fewer than cap;
                    // detection looks only at those.
                    rem = stream.Read(arr, 0, cap);
                    
                    // cap is reused as the out sign length: the number of mark bytes found, or 0
                    // when none.
                    unsafe {
                        fixed(byte* p = arr)
                            def = new CodePage(p, (int)rem, def, out cap);
                    }
                    
                    // Puts back the bytes read beyond the mark. Example: 5 bytes read starting
                    // with a UTF-8 mark give cap 3, so Position moves back 2; with no mark cap is
                    // 0 and all 5 bytes are put back.
                    if((int)rem != cap)
                        stream.Position -= rem - cap;
                }
            }
            
            codePage = def.codePage;
            codeSize = def.codeSize;
        }

        /// <summary>Determinación de la codificación (marca preambular) y reposición del
        /// flujo.</summary>
        public CodePage(Stream stream, bool noZeroSign, CodePage def, out int sign) {
            // Same as the previous constructor, but it also returns in sign the mark length. sign
            // is 0 when nothing was read or no mark matched, and the stream ends up just after
            // those sign bytes.
            long pos = stream.Position;
            if(noZeroSign || pos == 0L) {
                long rem = stream.Length - pos;
                if(rem > 1L) {
                    // sign first holds the read size (at most 5) and is then overwritten with the
                    // mark length by the pointer constructor.
                    if(rem > 5L)
                        sign = 5;
                    else
                        sign = (int)rem;
                    
                    byte[] arr = new byte[sign];
                    rem = stream.Read(arr, 0, sign);
                    
                    unsafe {
                        fixed(byte* p = arr)
                            def = new CodePage(p, (int)rem, def, out sign);
                    }
                    
                    // Moves back by the read bytes that are not part of the mark; for example,
                    // with 4 bytes read and a UTF-16 mark of 2, Position goes back 2.
                    if((int)rem != sign)
                        stream.Position -= rem - sign;
                } else
                    sign = 0;
            } else sign = 0;
            
            codePage = def.codePage;
            codeSize = def.codeSize;
        }

        /// <summary>Determinación de la codificación (marca preambular).</summary>
        public CodePage(byte[] arr, CodePage def)
            : this(arr, 0, arr.Length, def) {}
        
        /// <summary>Determinación de la codificación (marca preambular) y la
        /// cantidad de bytes de la marca preambular.</summary>
        public CodePage(byte[] arr, CodePage def, out int sign)
            : this(arr, 0, arr.Length, def, out sign) {}
        
        /// <summary>Determinación de la codificación (marca preambular).</summary>
        public CodePage(byte[] arr, int count, CodePage def)
            : this(arr, 0, count, def) {}
        
        /// <summary>Determinación de la codificación (marca preambular) y la
        /// cantidad de bytes de la marca preambular.</summary>
        public CodePage(byte[] arr, int count, CodePage def, out int sign)
            : this(arr, 0, count, def, out sign) {}
        
        /// <summary>Determinación de la codificación (marca preambular).</summary>
        public unsafe CodePage(byte[] arr, int index, int count, CodePage def) {
            // Checks that the window from index to index + count lies inside arr; a null arr fails
            // here with NullReferenceException when Length is read.
            if(index < 0 || count < 0 || index + count > arr.Length)
                throw new ArgumentOutOfRangeException("index,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            
            // An empty window keeps def without reading any byte.
            if(count != 0)
                fixed(byte* p = arr)
                    def = new CodePage(p + index, count, def);
            
            codePage = def.codePage;
            codeSize = def.codeSize;
        }
        
        /// <summary>Determinación de la codificación (marca preambular) y la
        /// cantidad de bytes de la marca preambular.</summary>
        public unsafe CodePage(byte[] arr, int index, int count, CodePage def, out int sign) {
            if(index < 0 || count < 0 || index + count > arr.Length)
                throw new ArgumentOutOfRangeException("index,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            
            // Same rule as above, and sign is 0 for an empty window.
            if(count != 0)
                fixed(byte* p = arr)
                    def = new CodePage(p + index, count, def, out sign);
            else
                sign = 0;
            
            codePage = def.codePage;
            codeSize = def.codeSize;
        }
        
        /// <summary>Determina la codificación de la cadena binaria determinada según su marca
        /// preambular asumiendo si no la tuviese la codificación predeterminada.</summary>
        /// <param name="p">Puntero a inicio de los tamaños pertinentes para determinar la codificación.</param>
        /// <param name="l">Cantidad de bytes.</param>
        /// <param name="def">Codificación que se establece si la marca preambular no se determina (es inválida).</param>
        public unsafe CodePage(byte* p, int l, CodePage def) {
            // Tries marks from the longest down: a length of 5 or more enters at default and tries
            // the four-byte and UTF-7 checks, then the three-byte UTF-8 check, then the two-byte
            // UTF-16 check, then falls back to def. A length only reaches the checks whose marks
            // fit inside it, so no byte past l is read (the 5th byte only when l > 4). Example: 3
            // bytes that do not form a UTF-8 mark go on to the UTF-16 check and, failing that,
            // keep def.
            switch(l) {
                case 0:
                case 1:
                    codePage = def.codePage;
                    codeSize = def.codeSize;
                    return;
                case 2:
                    // The first two bytes are read as one char in machine order and compared with
                    // PRE_LittleEndian and PRE_BigEndian.
                    switch(*(char*)p) {
                        // Little Endian
                        case PRE_LittleEndian:
                            codeSize = 2;
                            codePage = CP_UnicodeLE;
                            return;

                        // Big Endian
                        case PRE_BigEndian:
                            codeSize = 2;
                            codePage = CP_UnicodeBE;
                            return;
                    }
                    // Neither UTF-16 mark matched, so the default code page applies.
                    goto case 0;

                // The first two bytes are compared as a ushort and the third as a byte against the
                // UTF-8 mark constants; any mismatch falls through to the UTF-16 check. The size
                // is copied from the static UTF8 value.
                case 3:
                    // UTF8
                    if(*(ushort*)p != (ushort)48111 || *(p + 2) != 191) goto case 2;
                    
                    codeSize = UTF8.codeSize;
                    codePage = CP_UTF8;
                    return;

                // PRE_LittleEndian32 equals PRE_LittleEndian in its low 16 bits, so the whole-uint
                // UTF-32 test has to run before the UTF-16 test. Otherwise UTF-32 little-endian
                // text would be taken for UTF-16.
                case 4:
                    uint u = *(uint*)p;
                    
                    // Little Endian
                    if(u == PRE_LittleEndian32) {
                        codeSize = 4;
                        codePage = CP_Unicode32LE;
                        return;
                    }
                    
                    // Big Endian
                    if(u == PRE_BigEndian32) {
                        codeSize = 4;
                        codePage = CP_Unicode32BE;
                        return;
                    }

                    // UTF7
                    if(*(ushort*)p != (ushort)12075 || *(p + 2) != 118) goto case 3;
                    // The first three bytes are compared against the UTF-7 prefix, and the fourth
                    // must be one of the listed values. The value 56 counts as a five-byte mark
                    // only when a fifth byte of 45 follows; without it, it is accepted as a
                    // four-byte mark like the others.
                    switch(*(p + 3)) {
                        case 56:
                            if(l <= 4 || *(p + 4) != 45) goto case 43;
                            
                            codeSize = UTF7.codeSize;
                            codePage = CP_UTF7;
                            return;
                        
                        case 43:
                        case 47:
                        case 57:
                            codeSize = UTF7.codeSize;
                            codePage = CP_UTF7;
                            return;
                    }
                    // A fourth byte outside the list drops to the UTF-8 check.
                    goto case 3;

                // Lengths of 5 and more share the four-byte checks, and only the 5th byte is ever
                // read beyond them. A negative length throws ArgumentOutOfRangeException.
                default:
                    if(l < 0)
                        throw new ArgumentOutOfRangeException("l", l, Errors.NEGATIVE);
                    goto case 4;
            }
        }
        
        /// <summary>Determina la codificación de la cadena binaria determinada según su marca
        /// preambular asumiendo si no la tuviese la codificación predeterminada.</summary>
        /// <param name="p">Puntero a inicio de los tamaños pertinentes para determinar la codificación.</param>
        /// <param name="l">Cantidad de bytes.</param>
        /// <param name="def">Codificación que se establece si la marca preambular no se determina (es inválida).</param>
        /// <param name="sign">Determina la cantidad de bytes de la marca preambular.</param>
        public unsafe CodePage(byte* p, int l, CodePage def, out int sign) {
            // Same checks in the same order as the constructor above, but it also reports in sign
            // how many leading bytes form the mark (0, 2, 3, 4 or 5) so callers can skip them.
            // Example: a 6-byte buffer starting with a UTF-16 big-endian mark passes default, case
            // 4, case 3 and case 2, and returns UnicodeBE with sign 2.
            switch(l) {
                case 0:
                case 1:
                    sign = 0;
                    codePage = def.codePage;
                    codeSize = def.codeSize;
                    return;
                case 2:
                    switch(*(char*)p) {
                        // Little Endian
                        case PRE_LittleEndian:
                            sign = 2;
                            codeSize = 2;
                            codePage = CP_UnicodeLE;
                            return;

                        // Big Endian
                        case PRE_BigEndian:
                            sign = 2;
                            codeSize = 2;
                            codePage = CP_UnicodeBE;
                            return;
                    }
                    goto case 0;

                case 3:
                    // UTF8
                    if(*(ushort*)p != (ushort)48111 || *(p + 2) != 191) goto case 2;
                    
                    sign = 3;
                    codeSize = UTF8.codeSize;
                    codePage = CP_UTF8;
                    return;

                case 4:
                    uint u = *(uint*)p;
                    
                    // Little Endian
                    if(u == PRE_LittleEndian32) {
                        sign = 4;
                        codeSize = 4;
                        codePage = CP_Unicode32LE;
                        return;
                    }
                    
                    // Big Endian
                    if(u == PRE_BigEndian32) {
                        sign = 4;
                        codeSize = 4;
                        codePage = CP_Unicode32BE;
                        return;
                    }

                    // UTF7
                    if(*(ushort*)p != (ushort)12075 || *(p + 2) != 118) goto case 3;
                    switch(*(p + 3)) {
                        case 56:
                            if(l <= 4 || *(p + 4) != 45) goto case 43;
                            
                            // Five-byte form: the fifth byte belongs to the mark and is skipped
                            // with it.
                            sign = 5;
                            codeSize = UTF7.codeSize;
                            codePage = CP_UTF7;
                            return;
                        
                        case 43:
                        case 47:
                        case 57:
                            // Four-byte UTF-7 form, also reached from the value 56 when its fifth
                            // byte is absent or differs.
                            sign = 4;
                            codeSize = UTF7.codeSize;
                            codePage = CP_UTF7;
                            return;
                    }
                    goto case 3;

                default:
                    if(l < 0)
                        throw new ArgumentOutOfRangeException("l", l, Errors.NEGATIVE);
                    goto case 4;
            }
        }

        /// <summary>
        /// The raw code page number; it is also the hash code and the only field that equality and
        /// ordering compare.
        /// </summary>
        public int Number {
            get {
                return codePage;
            }
        }
        
        /// <summary>
        /// Maximum bytes per character as stored, 0 for Zero. CalcMaxBytes multiplies by it and the
        /// fixed-size paths divide by it.
        /// </summary>
        public int MaxSize {
            get {
                return codeSize;
            }
        }
        
        /// <summary>
        /// Sizes from 1 to 15 count as supported; every entry point that goes through
        /// ThrowIfUnSupported rejects the rest.
        /// </summary>
        public bool IsSupported {
            get {
                return codeSize != 0 && codeSize < 16;
            }
        }
        
        /// <summary>
        /// Both fields must be 0, so a value with number 0 but a nonzero size is not null.
        /// </summary>
        public bool IsNull {
            get {
                return codePage == 0 && codeSize == 0;
            }
        }
        
        public bool IsLatin1 {
            get {
                return codePage == CP_Latin1Ansi;
            }
        }
        
        public bool IsAscii {
            get {
                return codePage == CP_Ascii;
            }
        }
        
        #region Operadors
        /// <summary>
        /// Comparisons use only the number and ignore codeSize, so two values with the same number
        /// but different sizes are equal and sort the same.
        /// </summary>
        public static bool operator ==(CodePage a, CodePage b) {
            return a.codePage == b.codePage;
        }
        
        public static bool operator !=(CodePage a, CodePage b) {
            return a.codePage != b.codePage;
        }
        
        public static bool operator >(CodePage a, CodePage b) {
            return a.codePage > b.codePage;
        }
        
        public static bool operator <(CodePage a, CodePage b) {
            return a.codePage < b.codePage;
        }
        
        public static bool operator >=(CodePage a, CodePage b) {
            return a.codePage >= b.codePage;
        }
        
        public static bool operator <=(CodePage a, CodePage b) {
            return a.codePage <= b.codePage;
        }
        
        /// <summary>
        /// Any boxed CodePage with the same number is equal; other types, including null, are not.
        /// </summary>
        public override bool Equals(object obj) {
            if(!(obj is CodePage)) return false;
            return codePage == ((CodePage)obj).codePage;
        }
        
        /// <summary>
        /// Returning the number keeps hashing consistent with equality, which also ignores the
        /// size.
        /// </summary>
        public override int GetHashCode() {
            return codePage;
        }
        
        
        /// <summary>
        /// Orders by number: 1 if greater, -1 if smaller, 0 if equal.
        /// </summary>
        public int CompareTo(CodePage other) {
            if(codePage > other.codePage) return 1;
            if(codePage != other.codePage) return -1;
            return 0;
        }
        
        public bool Equals(CodePage other) {
            return codePage == other.codePage;
        }
        #endregion
        
        public bool IsUnicodeLE {
            get {
                return codePage == CP_UnicodeLE;
            }
        }
        
        /// <summary>Determina si la codificación es de tamaño de carácter constante como UTF-16BE
        /// (tamaño de dos bytes) y UTF-32(Little/Big Endian) (tamaño de cuatro bytes) así como también
        /// codificación SBCS/MBCS (tamaño de un byte).</summary>
        public bool IsFixedSize {
            // Any code page stored with a size of 1 counts as fixed, which covers Ascii and
            // single-byte pages; beyond that, only the four UTF-16 and UTF-32 numbers do. UTF-8
            // and UTF-7 answer false. Size queries, StrLen, CalcMaxChars and the chunking in the
            // stream reader all depend on this answer.
            get {
                if(codeSize == 1) return true;
                switch(codePage) {
                    case CP_UnicodeLE:
                    case CP_UnicodeBE:
                    case CP_Unicode32LE:
                    case CP_Unicode32BE:
                        return true;
                    default:
                        return false;
                }
            }
        }
        
        /// <summary>Devuelve la cantidad máxima de bytes de la marca preambular.</summary>
        public int SignSize {
            // Length of the mark that SignCP writes for this number, 0 for pages without one.
            // UTF-7 reports 4, the length SignCP writes, although detection also accepts a
            // five-byte form.
            get {
                switch(codePage) {
                    case CP_UnicodeLE:
                    case CP_UnicodeBE:
                        return 2;
                    case CP_UTF8:
                        return 3;
                    case CP_Unicode32LE:
                    case CP_Unicode32BE:
                    case CP_UTF7:
                        return 4;
                    
                    default:
                        return 0;
                }
            }
        }

        /// <summary>Escribe la marca preambular automáticamente si es necesario.</summary>
        public int SignCP(Stream stream, bool noZeroSign) {
            // Writes the mark at the current stream position and returns its byte count. It writes
            // nothing and returns 0 for pages without a mark, or when the stream is past position
            // 0 and noZeroSign is false. The bytes are built through pointer casts into a small
            // array, so their order follows the machine, matching the detection constructors.
            if(noZeroSign || stream.Position == 0L) {
                byte[] arr;
                
                switch(codePage) {
                    // Unicode (Little Endian)
                    case CP_UnicodeLE:
                        arr = new byte[2];
                        unsafe {
                            fixed(byte* p = arr)
                                *(char*)p = PRE_LittleEndian;
                        }
                        stream.Write(arr, 0, 2);
                        return 2;
                    
                    // Unicode (Big Endian)
                    case CP_UnicodeBE:
                        arr = new byte[2];
                        unsafe {
                            fixed(byte* p = arr)
                                *(char*)p = PRE_BigEndian;
                        }
                        stream.Write(arr, 0, 2);
                        return 2;
                        
                    // UTF-8
                    case CP_UTF8:
                        arr = new byte[3];
                        unsafe {
                            fixed(byte* p = arr) {
                                *(ushort*)p = (ushort)48111;
                                *(p + 2) = (byte)191;
                            }
                        }
                        stream.Write(arr, 0, 3);
                        return 3;
                    
                    // UTF-7
                    case CP_UTF7:
                        // UTF-7 writes four bytes from one int constant in machine order; the
                        // optional fifth byte accepted on detection is not written.
                        arr = new byte[4];
                        unsafe {
                            fixed(byte* p = arr)
                                *(int*)p = 947269419;
                        }
                        stream.Write(arr, 0, 4);
                        return 4;
                        
                    // UTF-32 (Little Endian)
                    case CP_Unicode32LE:
                        arr = new byte[4];
                        unsafe {
                            fixed(byte* p = arr)
                                *(uint*)p = PRE_LittleEndian32;
                        }
                        stream.Write(arr, 0, 4);
                        return 4;
                    
                    // UTF-32 (Big Endian)
                    case CP_Unicode32BE:
                        arr = new byte[4];
                        unsafe {
                            fixed(byte* p = arr)
                                *(uint*)p = 4294836224;
                        }
                        stream.Write(arr, 0, 4);
                        return 4;
                }
            }
            
            return 0;
        }
        
        /// <summary>Escribe la marca preambular automáticamente si es necesario.</summary>
        /// <param name="p">Inicio de bytes que se asumen disponibles para escribir la marca preambular.</param>
        /// <param name="l">Cantidad de bytes disponibles para escribir la marca preambular.</param>
        /// <returns>Cantidad de bytes en la marca preambular o cero si no se puede determinar.</returns>
        public unsafe int SignCP(byte* p, int l) {
            // Pointer form: writes the mark only when l leaves room for all of it, and returns its
            // length. A short buffer or a page without a mark returns 0 and leaves p untouched.
            // Example: UTF-8 with l of 2 writes nothing and returns 0; with l of 3 it writes three
            // bytes and returns 3.
            switch(codePage) {
                // Unicode (Little Endian)
                case CP_UnicodeLE:
                    if(l > 1) {
                        *(char*)p = PRE_LittleEndian;
                        return 2;
                    } else
                        return 0;

                // Unicode (Big Endian)
                case CP_UnicodeBE:
                    if(l > 1) {
                        *(char*)p = PRE_BigEndian;
                        return 2;
                    } else
                        return 0;
                    
                // UTF-8
                case CP_UTF8:
                    if(l > 2) {
                        *(ushort*)p = 48111;
                        *(p + 2) = 191;
                        return 3;
                    } else
                        return 0;
                
                // UTF-7
                case CP_UTF7:
                    if(l > 3) {
                        *(int*)p = 947269419;
                        return 4;
                    } else
                        return 0;
                    
                // UTF-32 (Little Endian)
                case CP_Unicode32LE:
                    if(l > 3) {
                        *(uint*)p = CodePage.PRE_LittleEndian32;
                        return 4;
                    } else
                        return 0;
                
                // UTF-32 (Big Endian)
                case CP_Unicode32BE:
                    if(l > 3) {
                        *(uint*)p = CodePage.PRE_BigEndian32;
                        return 4;
                    } else
                        return 0;
            }
            
            return 0;
        }
        
        /// <summary>
        /// Guard run before conversions that would otherwise pass an unusable size or number to the
        /// conversion loops or the Win32 calls; the message carries the number.
        /// </summary>
        internal void ThrowIfUnSupported() {
            if(!IsSupported)
                throw new InvalidOperationException(Texts.Format(Errors.FMT_CP_UNSUPPORTED, this.codePage));
        }

        /// <summary>
        /// Called right after a conversion call returned 0, it turns the last Win32 error into an
        /// exception. Only the insufficient-buffer code with allowIB true returns normally; the
        /// callers then return the destination length they were given instead of a count.
        /// </summary>
        private static void errorWCMB(bool allowIB) {
            int r = Marshal.GetLastWin32Error();

            switch(r) {
                // Parámetros erróneos
                case 87:
                    throw new ExternalException(Errors.INVALID_PARAMETER, r);
                
                // Tampón insuficiente
                case 122:
                    // With allowIB a destination that is too small is not an error, and the caller
                    // treats the buffer as filled.
                    if(allowIB) break;
                    throw new ArgumentOutOfRangeException("pd", Errors.DEST_MINOR);
                
                // Combinación difícil
                case 1004:
                    throw new ExternalException(Errors.INVALID_COMBINATION, r);

                // Sólo para flujos UTF - conversión no válida
                case 1113:
                    throw new ExternalException(Errors.CP_NO_UNI_TRANS, r);
                
                default:
                    throw new ExternalException(Errors.UNEXPECTED, r);
            }
        }
        
        #region Transcoding for CodePage object...
        #region Encoding a bytes...
        /// <summary>Transcodifica una cadena de caracteres a un arreglo de bytes.</summary>
        /// <param name="noBestFitChar">Nunca efectuar un mapeo de carácter aproximado.</param>
        /// <returns>Cantidad de bytes escritos.</returns>
        public unsafe int CharsToBytes(bool noBestFitChar, string strOrig, byte[] arrDest) {
            // Shorthand without a default character, a replacement flag or allowIB, so a
            // destination that is too small throws.
            return CharsToBytes(noBestFitChar, strOrig, arrDest, null, null, false);
        }
        
        /// <summary>Transcodifica una cadena de caracteres a un arreglo de bytes.</summary>
        /// <param name="noBestFitChar">Nunca efectuar un mapeo de carácter aproximado.</param>
        /// <param name="strOrig">Cadena de caracteres.</param>
        /// <param name="arrDest">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <returns>Cantidad de bytes escritos.</returns>
        public unsafe int CharsToBytes(bool noBestFitChar, string strOrig, byte[] arrDest, char* def, int* rep, bool allowIB) {
            // A null string is treated as empty, and the replacement flag is cleared because
            // nothing can be replaced. The zero-length return comes before any use of arrDest.
            int lc = (strOrig != null ? strOrig.Length : 0);
            if(lc == 0) {
                if(rep != null && *rep != 0)
                    *rep = 0;
                return 0;
            }

            int ld = arrDest.Length;
            // An empty destination throws unless allowIB is set, in which case the call returns 0
            // without converting. The size-query mode of the pointer core is reachable only
            // through the pointer overloads.
            if(ld == 0) {
                if(allowIB) {
                    if(rep != null && *rep != 0)
                        *rep = 0;
                    return 0;
                } else
                    throw new ArgumentOutOfRangeException("arrDest", Errors.ARRAY_EMPTY);
            }

            fixed(char* po = strOrig)
                fixed(byte* pd = arrDest)
                    return CharsToBytes(noBestFitChar, po, lc, pd, ld, def, rep, allowIB);
        }

        /// <summary>Transcodifica un arreglo de caracteres a un arreglo de bytes.</summary>
        /// <param name="noBestFitChar">Nunca efectuar un mapeo de carácter aproximado.</param>
        /// <param name="arrOrig">Arreglo de caracteres debe ser distinto de nulo.</param>
        /// <param name="arrDest">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <returns>Cantidad de bytes escritos.</returns>
        public unsafe int CharsToBytes(bool noBestFitChar, char[] arrOrig, byte[] arrDest) {
            return CharsToBytes(noBestFitChar, arrOrig, arrDest, null, null, false);
        }

        /// <summary>Transcodifica un arreglo de caracteres a un arreglo de bytes.</summary>
        /// <param name="noBestFitChar">Nunca efectuar un mapeo de carácter aproximado.</param>
        /// <param name="arrOrig">Arreglo de caracteres debe ser distinto de nulo.</param>
        /// <param name="arrDest">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <param name="allowIB">Permitir argumentos inválidos.</param>
        /// <returns>Cantidad de bytes escritos.</returns>
        public unsafe int CharsToBytes(bool noBestFitChar, char[] arrOrig, byte[] arrDest, char* def, int* rep, bool allowIB) {
            // Same rules as the string overload, except that a null array throws when Length is
            // read instead of counting as empty.
            int lc = arrOrig.Length;
            if(lc == 0) {
                if(rep != null && *rep != 0)
                    *rep = 0;
                return 0;
            }

            int ld = arrDest.Length;
            if(ld == 0) {
                if(allowIB) {
                    if(rep != null && *rep != 0)
                        *rep = 0;
                    return 0;
                } else
                    throw new ArgumentOutOfRangeException("arrDest", Errors.ARRAY_EMPTY);
            }

            fixed(char* po = arrOrig)
                fixed(byte* pd = arrDest)
                    return CharsToBytes(noBestFitChar, po, lc, pd, ld, def, rep, allowIB);
        }
        
        /// <summary>Transcodifica una cadena de caracteres a un arreglo de bytes.</summary>
        /// <param name="noBestFitChar">Nunca efectuar un mapeo de carácter aproximado.</param>
        /// <param name="strOrig">Cadena de caracteres debe ser distinta de nula.</param>
        /// <param name="origIndex">Índice en arreglo de caracteres.</param>
        /// <param name="charsCount">Cantidad de caracteres.</param>
        /// <param name="arrDest">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <param name="destIndex">Índice en arreglo de destino.</param>
        /// <param name="bytesCount">Cantidad de bytes.</param>
        /// <returns>Cantidad de bytes escritos.</returns>
        public unsafe int CharsToBytes(bool noBestFitChar, string strOrig, int origIndex, int charsCount, byte[] arrDest, int destIndex, int bytesCount) {
            return CharsToBytes(noBestFitChar, strOrig, origIndex, charsCount, arrDest, destIndex, bytesCount, null, null, false);
        }
        
        /// <summary>Transcodifica una cadena de caracteres a un arreglo de bytes.</summary>
        /// <param name="noBestFitChar">Nunca efectuar un mapeo de carácter aproximado.</param>
        /// <param name="strOrig">Cadena de caracteres debe ser distinta de nula.</param>
        /// <param name="origIndex">Índice en arreglo de caracteres.</param>
        /// <param name="charsCount">Cantidad de caracteres.</param>
        /// <param name="arrDest">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <param name="destIndex">Índice en arreglo de destino.</param>
        /// <param name="bytesCount">Cantidad de bytes.</param>
        /// <param name="allowIB">Permitir argumentos inválidos.</param>
        /// <returns>Cantidad de bytes escritos.</returns>
        public unsafe int CharsToBytes(bool noBestFitChar, string strOrig, int origIndex, int charsCount, byte[] arrDest, int destIndex, int bytesCount, char* def, int* rep, bool allowIB) {
            // The source window is checked before the zero-count shortcut, so bad indexes throw
            // even when charsCount is 0; the destination window is checked only when there is
            // something to convert.
            if(origIndex < 0 || charsCount < 0 || origIndex + charsCount > strOrig.Length)
                throw new ArgumentOutOfRangeException("origIndex,charsCount", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if(charsCount == 0) {
                if(rep != null && *rep != 0)
                    *rep = 0;
                return 0;
            }

            if(destIndex < 0 || bytesCount < 0 || destIndex + bytesCount > arrDest.Length)
                throw new ArgumentOutOfRangeException("destIndex,bytesCount", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            
            // With zero bytes of room the call returns 0 under allowIB and throws
            // ArgumentOutOfRangeException otherwise.
            if(bytesCount == 0) {
                if(allowIB) {
                    if(rep != null && *rep != 0)
                        *rep = 0;
                    return 0;
                } else
                    throw new ArgumentOutOfRangeException("bytesCount", Errors.MINOR_ONE);
            }

            fixed(char* po = strOrig)
                fixed(byte* pd = arrDest)
                    return CharsToBytes(noBestFitChar, po + origIndex, charsCount, pd + destIndex, bytesCount, def, rep, allowIB);
        }

        /// <summary>Transcodifica un arreglo de caracteres a un arreglo de bytes.</summary>
        /// <param name="noBestFitChar">Nunca efectuar un mapeo de carácter aproximado.</param>
        /// <param name="arrOrig">Arreglo de caracteres debe ser distinto de nulo.</param>
        /// <param name="origIndex">Índice en arreglo de caracteres.</param>
        /// <param name="charsCount">Cantidad de caracteres.</param>
        /// <param name="arrDest">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <param name="destIndex">Índice en arreglo de destino.</param>
        /// <param name="bytesCount">Cantidad de bytes.</param>
        /// <returns>Cantidad de bytes escritos.</returns>
        public unsafe int CharsToBytes(bool noBestFitChar, char[] arrOrig, int origIndex, int charsCount, byte[] arrDest, int destIndex, int bytesCount) {
            return CharsToBytes(noBestFitChar, arrOrig, origIndex, charsCount, arrDest, destIndex, bytesCount, null, null, false);
        }
        
        /// <summary>Transcodifica un arreglo de caracteres a un arreglo de bytes.</summary>
        /// <param name="noBestFitChar">Nunca efectuar un mapeo de carácter aproximado.</param>
        /// <param name="arrOrig">Arreglo de caracteres debe ser distinto de nulo.</param>
        /// <param name="origIndex">Índice en arreglo de caracteres.</param>
        /// <param name="charsCount">Cantidad de caracteres.</param>
        /// <param name="arrDest">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <param name="destIndex">Índice en arreglo de destino.</param>
        /// <param name="bytesCount">Cantidad de bytes.</param>
        /// <param name="allowIB">Permitir argumentos inválidos.</param>
        /// <returns>Cantidad de bytes escritos.</returns>
        public unsafe int CharsToBytes(bool noBestFitChar, char[] arrOrig, int origIndex, int charsCount, byte[] arrDest, int destIndex, int bytesCount, char* def, int* rep, bool allowIB) {
            if(origIndex < 0 || charsCount < 0 || origIndex + charsCount > arrOrig.Length)
                throw new ArgumentOutOfRangeException("origIndex,charsCount", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if(charsCount == 0) {
                if(rep != null && *rep != 0)
                    *rep = 0;
                return 0;
            }

            if(destIndex < 0 || bytesCount < 0 || destIndex + bytesCount > arrDest.Length)
                throw new ArgumentOutOfRangeException("destIndex,bytesCount", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            
            if(bytesCount == 0) {
                if(allowIB) {
                    if(rep != null && *rep != 0)
                        *rep = 0;
                    return 0;
                } else
                    throw new ArgumentOutOfRangeException("bytesCount", Errors.MINOR_ONE);
            }

            fixed(char* po = arrOrig)
                fixed(byte* pd = arrDest)
                    return CharsToBytes(noBestFitChar, po + origIndex, charsCount, pd + destIndex, bytesCount, def, rep, allowIB);
        }

        /// <summary>Transcodifica una cadena de caracteres termida por nulo a un arreglo de bytes.
        /// Determina la longitud en caracteres automáticamente.</summary>
        /// <param name="noBestFitChar">Nunca efectuar un mapeo de carácter aproximado.</param>
        /// <param name="po">Cadena de caracteres debe ser distinta de nula.</param>
        /// <param name="pd">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <returns>Cantidad de bytes escritos.</returns>
        public unsafe int CharsToBytes(bool noBestFitChar, char* po, int lo, byte* pd, int ld) {
            return CharsToBytes(noBestFitChar, po, lo, pd, ld, null, null, false);
        }
        
        /// <summary>Transcodifica una cadena de caracteres termida por nulo a un arreglo de bytes.
        /// Determina la longitud en caracteres automáticamente.</summary>
        /// <param name="noBestFitChar">Nunca efectuar un mapeo de carácter aproximado.</param>
        /// <param name="po">Cadena de caracteres debe ser distinta de nula.</param>
        /// <param name="pd">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <param name="allowIB">Permitir argumentos inválidos.</param>
        /// <returns>Cantidad de bytes escritos.</returns>
        public unsafe int CharsToBytes(bool noBestFitChar, char* po, int lo, byte* pd, int ld, char* def, int* rep, bool allowIB) {
            // Core of all encoding paths. *rep is cleared first, so a caller sees 1 only when this
            // call substituted a default character. UTF-16 and UTF-32 are converted by hand, and
            // ASCII too unless noBestFitChar is set; every other page goes to WideCharToMultiByte.
            if(rep != null && *rep != 0) *rep = 0;

            ThrowIfUnSupported();
            
            // -1 asks for the length to be measured with Comp.StrLen. A length of 0, measured or
            // given, returns 0, and any other negative value throws.
            if(lo == -1) {
                lo = Comp.StrLen(po);
                if(lo == 0) return 0;
            } else if(lo < 1) {
                if(lo == 0) return 0;
                throw new ArgumentOutOfRangeException("lo", lo, Errors.MINOR_ONE_NEGATIVE);
            }
            
            // ld of 0 is a size query. Example: a page of MaxSize 4 with lo 5 returns 20 without
            // writing. A variable-size page goes on to the default branch, where pd becomes null
            // and the Win32 call, given no destination, returns the required byte count.
            if(ld < 1) {
                if(ld != 0)
                    throw new ArgumentOutOfRangeException("ld", ld, Errors.NEGATIVE);
                else if(IsFixedSize)
                    return lo * MaxSize;
            }
            
            switch(codePage) {
                // UnicodeLE
                case CP_UnicodeLE:
                    // UTF-16 little-endian is the in-memory char layout, so mbUni only copies
                    // bytes. lo << 1 turns characters into bytes (3 chars give 6), and the result
                    // is a byte count.
                    return mbUni((byte*)po, lo << 1, pd, ld, allowIB);

                // UnicodeBE
                case CP_UnicodeBE:
                    // Big-endian goes through the same routine, which swaps each byte pair for
                    // this number.
                    return mbUni((byte*)po, lo << 1, pd, ld, allowIB);
                
                // Unicode32LE
                case CP_Unicode32LE:
                    // wcToMB32 checks the page number itself to choose the byte order.
                    return wcToMB32(po, lo, pd, ld, allowIB);

                // Unicode32BE
                case CP_Unicode32BE:
                    return wcToMB32(po, lo, pd, ld, allowIB);
                
                // Ascii
                case CP_Ascii:
                    // With noBestFitChar the hand loop is skipped, and the Win32 call, given the
                    // no-best-fit flag, decides. Otherwise characters above 127 become the default
                    // character, or '?' when def is null, narrowed to a byte.
                    if(noBestFitChar)
                        goto default;
                    return wcToMBAsc(po, lo, pd, ld, allowIB, def != null ? (byte)*def : (byte)'?', rep);

                // Symbol
                case CP_Symbol:
                // ISO-2022
                case 50220:
                case 50221:
                case 50222:
                case 50225:
                case 50227:
                case 50229:
                // hz-gb-2312
                case 52936:
                // GB18030
                case 54936:
                // ISCII
                case 57002:
                case 57003:
                case 57004:
                case 57005:
                case 57006:
                case 57007:
                case 57008:
                case 57009:
                case 57010:
                case 57011:
                // UTF7
                case 65000:
                // UTF8
                case 65001:
                    // For these pages the flags are cleared and the default-character and
                    // replacement pointers dropped before WideCharToMultiByte, which accepts
                    // neither for them; *rep, already reset above, stays 0.
                    if(noBestFitChar) noBestFitChar = false;
                    if(def != null) def = null;
                    if(rep != null) rep = null;
                    goto default;
                
                default:
                    // Handles a destination shorter than the character count. When ld is 0 this is
                    // a size query. A single-byte page throws without allowIB, and with allowIB
                    // converts only the first ld characters (ld 5 with lo 8 converts 5). A
                    // multi-byte page calls General.Clean on up to MaxSize trailing destination
                    // bytes under allowIB, and in all cases leaves the outcome to the Win32 call.
                    if(ld < lo) {
                        if(ld == 0) {
                            pd = null;
                        } else if(!allowIB) {
                            if(codeSize == 1)
                                throw new ArgumentOutOfRangeException("ld", ld, Errors.DEST_MINOR);
                        } else if(codeSize != 1) {
                            if(ld <= MaxSize)
                                General.Clean(pd, ld);
                            else
                                General.Clean(pd + (ld - MaxSize), MaxSize);
                        } else
                            lo = ld;
                    }
                    
                    // Kept so that an insufficient-buffer failure tolerated by allowIB can return
                    // the full destination length.
                    int ld0 = ld;
                    // Writing bytes over characters not yet read would corrupt them, so when
                    // source and destination share an address the characters are copied first. The
                    // copy goes on the stack when there are fewer than 1024 characters and a
                    // local's address is above General.MinimumStack; otherwise it goes into a Heap
                    // block of lo << 1 bytes, disposed after the call.
                    if((IntPtr)po != (IntPtr)pd) {
                        ld = wideCharToMultiByte(codePage, noBestFitChar ? NO_BEST_FIT_CHARS : 0, po, lo, pd, ld, def, rep);
                    } else if((ulong)(&ld) > (ulong)(void*)General.MinimumStack && lo < 1024) {
                        char* pq = stackalloc char[lo];
                        General.Copy(po, pq, lo);
                        ld = wideCharToMultiByte(codePage, noBestFitChar ? NO_BEST_FIT_CHARS : 0, pq, lo, pd, ld, def, rep);
                    } else {
                        Heap hp = new Heap(lo << 1, false);
                        General.Copy(po, (char*)hp.Pointer, lo);
                        ld = wideCharToMultiByte(codePage, noBestFitChar ? NO_BEST_FIT_CHARS : 0, (char*)hp.Pointer, lo, pd, ld, def, rep);
                        hp.Dispose();
                    }
                    
                    // A result of 0 is a failure. errorWCMB throws for everything except an
                    // insufficient buffer under allowIB, after which the destination length ld0 is
                    // returned as if the buffer were filled.
                    if(ld == 0) {
                        errorWCMB(allowIB);
                        return ld0;
                    }
                    
                    return ld;
            }
        }
        
        /// <summary>
        /// Decodes ASCII by hand: each byte keeps only its low 7 bits and becomes one char, so no
        /// char above 127 is produced. The loop runs once before its test, so lo and ld must both
        /// be at least 1; the BytesToChars core ensures that. A short destination truncates the
        /// input to ld bytes under allowIB and throws ArgumentOutOfRangeException otherwise.
        /// </summary>
        private static unsafe int mbToWCAsc(byte* po, int lo, char* pd, int ld, bool allowIB) {
            if(ld < lo) {
                if(!allowIB)
                    throw new ArgumentOutOfRangeException("ld", ld, Errors.DEST_MINOR);
                
                lo = ld;
            }
            
            ld = 0;
            
            // Each input byte becomes two output bytes, so decoding in place would overwrite input
            // not yet read. The bytes are therefore copied first, to the stack under 2048 or to a
            // Heap block; the heap branch converts and disposes the block before returning.
            if((IntPtr)po == (IntPtr)pd) {
                if((ulong)(&lo) > (ulong)(void*)General.MinimumStack && lo < 2048) {
                    byte* p = stackalloc byte[lo];
                    General.Copy(po, p, lo);
                    po = p;
                } else {
                    Heap hp = new Heap(lo, false);
                    General.Copy(po, (byte*)hp.Pointer, lo);
                    po = (byte*)hp.Pointer;
                    
                    do
                        *((ushort*)pd + ld) = (ushort)((*(po + ld)) & 0x7F);
                    while(++ld != lo);
                    
                    hp.Dispose();
                    return lo;
                }
            }
            
            // Example: input byte 200 is masked to 72 and stored as that char.
            do
                *((ushort*)pd + ld) = (ushort)((*(po + ld)) & 0x7F);
            while(++ld != lo);
            
            return lo;
        }
        
        /// <summary>
        /// Encodes ASCII by hand, one byte per char: chars up to 127 are stored as they are and
        /// larger ones as def. When rep is given, the first substitution sets *rep to 1 and jumps
        /// to the second loop, which no longer tests rep. Returns the bytes written, which equal
        /// the characters converted; under allowIB a short destination limits both to ld.
        /// </summary>
        private static unsafe int wcToMBAsc(char* po, int lo, byte* pd, int ld, bool allowIB, byte def, int* rep) {
            if(ld < lo) {
                if(!allowIB)
                    throw new ArgumentOutOfRangeException("ld", ld, Errors.DEST_MINOR);
                
                lo = ld;
            }
            
            ld = 0;

            char c;
            if(rep != null) {
                do {
                    c = *(po + ld);
                    if(c > 127) {
                        *(pd + ld) = def;
                        *rep = 1;
                        // When the replaced char was the last one, the method returns here;
                        // entering the second loop with ld equal to lo would step past the input,
                        // because that loop runs once before its test.
                        if(++ld == lo)
                            return lo;
                        goto rep;
                    }
                    *(pd + ld) = (byte)c;
                } while(++ld != lo);
                
                return lo;
            }
            
            // Plain loop without rep tests, entered directly when rep is null or after the first
            // substitution.
            rep:
            do {
                c = *(po + ld);
                if(c > 127) *(pd + ld) = def;
                else *(pd + ld) = (byte)c;
            } while(++ld != lo);
            
            return lo;
        }

        /// <summary>
        /// Encodes to UTF-32 by hand, four bytes per char, and returns the byte count ld0. A short
        /// destination throws without allowIB; with it, the count is cut to whole units, so ld 10
        /// allows 2 chars and 8 bytes.
        /// </summary>
        private unsafe int wcToMB32(char* po, int lo, byte* pd, int ld, bool allowIB) {
            int ld0 = lo << 2;
            if(ld < ld0) {
                if(!allowIB)
                    throw new ArgumentOutOfRangeException("ld", ld, Errors.DEST_MINOR);

                lo = ld >> 2;
                ld0 = lo << 2;
                ld = ld0;
            }
            
            Heap hp;
            // Writing four bytes per char over the chars themselves would destroy input still to
            // be read. When the buffers coincide, the chars are copied first, to the stack under
            // 1024 chars or into a Heap block that is disposed at the end.
            if((IntPtr)po == (IntPtr)pd) {
                hp = null;
                
                if((ulong)(&ld0) > (ulong)(void*)General.MinimumStack && lo < 1024) {
                    char* pq = stackalloc char[lo];
                    General.Copy(po, pq, lo);
                    po = pq;
                } else {
                    hp = new Heap(lo << 1, false);
                    General.Copy(po, (char*)hp.Pointer, lo);
                    po = (char*)hp.Pointer;
                }
            } else
                hp = null;
            
            // Little-endian: each char is zero-extended into a uint stored in machine order.
            if(codePage == CP_Unicode32LE) {
                ld = 0;
                uint* pu = (uint*)pd;
                
                do
                    pu[ld] = (ushort)po[ld];
                while(++ld != lo);
            } else {
                // Big-endian: ld walks the source two bytes at a time and lo walks the destination
                // four at a time. Each unit gets two zero bytes, then the char's two bytes
                // swapped, so a char stored as bytes A, B becomes 0, 0, B, A. The loop ends when
                // lo reaches ld0.
                ld = 0;
                lo = 0;
                
                byte* pwc = (byte*)po;
                 
                do {
                    *(ushort*)(pd + lo) = 0;
                    pd[lo + 2] = pwc[ld + 1];
                    pd[lo + 3] = pwc[ld];
                    ld += 2;
                } while((lo += 4) != ld0);
            }

            if(hp != null) hp.Dispose();
            return ld0;
        }

        /// <summary>
        /// Copies or byte-swaps UTF-16 data, with lo and ld as byte counts, and returns the bytes
        /// written. It serves both directions because UTF-16 little-endian is the in-memory char
        /// layout. Under allowIB a short destination cuts lo to an even ld, so ld 7 copies 6 bytes.
        /// </summary>
        private unsafe int mbUni(byte* po, int lo, byte* pd, int ld, bool allowIB) {
            if(ld < lo) {
                if(!allowIB)
                    throw new ArgumentOutOfRangeException("ld", ld, Errors.DEST_MINOR);

                if((ld & 1) != 0)
                    lo = ld - 1;
                else
                    lo = ld;
            }

            // Little-endian needs no change, so the bytes are transferred as they are with
            // General.Move.
            if(codePage == CP_UnicodeLE) {
                General.Move(po, pd, lo);
                return lo;
            }
            
            // Big-endian swaps each byte pair, so bytes A, B become B, A. When source and
            // destination are the same buffer, the first byte of each pair is saved before it is
            // overwritten. The loop stops only when ld equals lo, so lo must be even and positive;
            // the callers round it down.
            ld = 0;
            int ld1;
            if((IntPtr)po != (IntPtr)pd) {
                do {
                    ld1 = ld + 1;
                    pd[ld] = po[ld1];
                    pd[ld1] = po[ld];
                } while((ld += 2) != lo);
            } else {
                byte bt;
                do {
                    ld1 = ld + 1;
                    bt = pd[ld];
                    pd[ld] = po[ld1];
                    pd[ld1] = bt;
                } while((ld += 2) != lo);
            }

            return lo;
        }

        /// <summary>
        /// Decodes UTF-32 by hand and returns the chars written. lo arrives as a byte count rounded
        /// to a multiple of 4 and becomes a unit count, and each unit yields one char. Under
        /// allowIB a short destination limits the units to ld.
        /// </summary>
        private unsafe int mbToWC32(byte* po, int lo, char* pd, int ld, bool allowIB) {
            lo >>= 2;
            
            if(ld < lo) {
                if(!allowIB)
                    throw new ArgumentOutOfRangeException("ld", ld, Errors.DEST_MINOR);

                lo = ld;
            }

            ld = 0;
            
            // Little-endian keeps the low 16 bits of each uint.
            if(codePage == CP_Unicode32LE) {
                uint* p32 = (uint*)po;

                do
                    pd[ld] = (char)p32[ld];
                while(++ld != lo);
            } else {
                // Big-endian takes the last two bytes of each four-byte unit, in reverse order, as
                // the char's bytes: units 0, 0, A, B give a char stored as B, A.
                byte* pwc = (byte*)pd;
                
                do {
                    po += 4;
                    pwc[ld << 1] = *(po - 1);
                    pwc[(ld << 1) + 1] = *(po - 2);
                } while(++ld != lo);
            }

            return lo;
        }
        #endregion Encoding a bytes...

        #region Decoding to chars...
        /// <summary>Transcodifica un arreglo de bytes a un arreglo de caracteres.</summary>
        /// <param name="arrOrig">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <param name="arrDest">Arreglo de caracteres debe ser distinto de nulo.</param>
        /// <returns>Cantidad de caracteres escritos.</returns>
        public int BytesToChars(byte[] arrOrig, char[] arrDest) {
            return BytesToChars(arrOrig, arrDest, false);
        }

        /// <summary>Transcodifica un arreglo de bytes a un arreglo de caracteres.</summary>
        /// <param name="arrOrig">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <param name="arrDest">Arreglo de caracteres debe ser distinto de nulo.</param>
        /// <param name="allowIB">Permitir argumentos inválidos.</param>
        /// <returns>Cantidad de caracteres escritos.</returns>
        public unsafe int BytesToChars(byte[] arrOrig, char[] arrDest, bool allowIB) {
            // An empty source returns 0 even when arrDest is empty; an empty destination then
            // throws unless allowIB is set.
            int lo = arrOrig.Length;
            if(lo == 0) return 0;

            int ld = arrDest.Length;
            if(ld == 0) {
                if(allowIB)
                    return 0;
                else
                    throw new ArgumentOutOfRangeException("arrDest", Errors.ARRAY_EMPTY);
            }

            fixed(byte* po = arrOrig)
                fixed(char* pd = arrDest)
                    return BytesToChars(po, lo, pd, ld, allowIB);
        }

        /// <summary>Transcodifica un arreglo de bytes a un arreglo de caracteres.</summary>
        /// <param name="arrOrig">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <param name="origIndex">Índice en arreglo de bytes.</param>
        /// <param name="bytesCount">Cantidad de bytes.</param>
        /// <param name="arrDest">Arreglo de caracteres debe ser distinto de nulo.</param>
        /// <param name="destIndex">Índice en arreglo de destino.</param>
        /// <param name="charsCount">Cantidad de caracteres.</param>
        /// <returns>Cantidad de caracteres escritos.</returns>
        public int BytesToChars(byte[] arrOrig, int origIndex, int bytesCount, char[] arrDest, int destIndex, int charsCount) {
            return BytesToChars(arrOrig, origIndex, bytesCount, arrDest, destIndex, charsCount, false);
        }

        /// <summary>Transcodifica un arreglo de bytes a un arreglo de caracteres.</summary>
        /// <param name="arrOrig">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <param name="origIndex">Índice en arreglo de bytes.</param>
        /// <param name="bytesCount">Cantidad de bytes.</param>
        /// <param name="arrDest">Arreglo de caracteres debe ser distinto de nulo.</param>
        /// <param name="destIndex">Índice en arreglo de destino.</param>
        /// <param name="charsCount">Cantidad de caracteres.</param>
        /// <param name="allowIB">Permitir argumentos inválidos.</param>
        /// <returns>Cantidad de caracteres escritos.</returns>
        public unsafe int BytesToChars(byte[] arrOrig, int origIndex, int bytesCount, char[] arrDest, int destIndex, int charsCount, bool allowIB) {
            // The source window is checked before the zero-byte shortcut, and the destination
            // window after it.
            if(origIndex < 0 || bytesCount < 0 || origIndex + bytesCount > arrOrig.Length)
                throw new ArgumentOutOfRangeException("origIndex,destIndex", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if(bytesCount == 0) return 0;

            if(destIndex < 0 || charsCount < 0 || destIndex + charsCount > arrDest.Length)
                throw new ArgumentOutOfRangeException("destIndex,destIndex", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            
            if(charsCount == 0) {
                if(allowIB)
                    return 0;
                else
                    throw new ArgumentOutOfRangeException("charsCount", Errors.MINOR_ONE);
            }

            fixed(byte* po = arrOrig)
                fixed(char* pd = arrDest)
                    return BytesToChars(po + origIndex, bytesCount, pd + destIndex, charsCount, allowIB);
        }

        /// <summary>Transcodifica un arreglo de bytes termido por nulo a un arreglo de caracteres.
        /// Determina la longitud en bytes automáticamente.</summary>
        /// <param name="po">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <param name="pd">Arreglo de caracteres debe ser distinto de nulo.</param>
        /// <returns>Cantidad de caracteres escritos.</returns>
        public unsafe int BytesToChars(byte* po, int lo, char* pd, int ld) {
            return BytesToChars(po, lo, pd, ld, false);
        }

        /// <summary>Transcodifica un arreglo de bytes termido por nulo a un arreglo de caracteres.
        /// Determina la longitud en bytes automáticamente.</summary>
        /// <param name="po">Arreglo de bytes debe ser distinto de nulo.</param>
        /// <param name="pd">Arreglo de caracteres debe ser distinto de nulo.</param>
        /// <param name="allowIB">Permitir argumentos inválidos.</param>
        /// <returns>Cantidad de caracteres escritos.</returns>
        public unsafe int BytesToChars(byte* po, int lo, char* pd, int ld, bool allowIB) {
            // Core of all decoding paths, parallel to the encoding core. lo of -1 measures the
            // bytes with this page's StrLen. Zero bytes, or fewer bytes than one unit of a
            // fixed-size page, return 0.
            ThrowIfUnSupported();
            
            if(lo == -1) {
                lo = StrLen(po);
                if(lo == 0) return 0;
            } else if(lo < MaxSize) {
                if(lo < 0)
                    throw new ArgumentOutOfRangeException("lo", lo, Errors.MINOR_ONE_NEGATIVE);
                else if(lo == 0 || IsFixedSize)
                    return 0;
            }

            // ld of 0 is a size query: lo / MaxSize for fixed-size pages, a null destination for
            // the Win32 call otherwise. Example: a page of MaxSize 4 with lo 10 returns 2.
            if(ld < 1) {
                if(ld != 0)
                    throw new ArgumentOutOfRangeException("ld", ld, Errors.NEGATIVE);
                else if(IsFixedSize)
                    return lo / MaxSize;
            }
            
            switch(codePage) {
                case CP_UnicodeLE:
                    // Rounds the byte count down to even and passes the destination capacity as
                    // bytes, then halves the byte result back to chars. Example: lo 7 with ld 10
                    // converts 6 bytes into 3 chars.
                    return mbUni(po, lo >> 1 << 1, (byte*)pd, ld << 1, allowIB) >> 1;

                case CP_UnicodeBE:
                    return mbUni(po, lo >> 1 << 1, (byte*)pd, ld << 1, allowIB) >> 1;
                
                case CP_Unicode32LE:
                    // Rounds down to whole four-byte units; mbToWC32 converts them and returns the
                    // char count.
                    return mbToWC32(po, lo >> 2 << 2, pd, ld, allowIB);

                case CP_Unicode32BE:
                    return mbToWC32(po, lo >> 2 << 2, pd, ld, allowIB);

                case CP_Ascii:
                    return mbToWCAsc(po, lo, pd, ld, allowIB);
                
                default:
                    // ld of 0 sends a null destination, so the API returns the required count. On
                    // single-byte pages one byte gives one char, so a shorter ld throws without
                    // allowIB or truncates the input with it. Multi-byte pages keep lo and let the
                    // API report an insufficient buffer.
                    if(ld < lo) {
                        if(ld == 0) {
                            pd = null;
                        } else if(codeSize == 1) {
                            if(!allowIB)
                                throw new ArgumentOutOfRangeException("ld", ld, Errors.DEST_MINOR);

                            lo = ld;
                        }
                    }
                    
                    int ld0 = ld;
                    // Decoding in place would overwrite bytes not yet read, so a shared buffer is
                    // copied first, to the stack under 2048 bytes or to a Heap block.
                    if((IntPtr)po != (IntPtr)pd) {
                        ld = multiByteToWideChar(codePage, 0, po, lo, pd, ld);
                    } else if((ulong)(&ld) > (ulong)(void*)General.MinimumStack && lo < 2048) {
                        byte* pq = stackalloc byte[lo];
                        General.Copy(po, pq, lo);
                        ld = multiByteToWideChar(codePage, 0, pq, lo, pd, ld);
                    } else {
                        Heap hp = new Heap(lo, false);
                        General.Copy(po, (byte*)hp.Pointer, lo);
                        ld = multiByteToWideChar(codePage, 0, (byte*)hp.Pointer, lo, pd, ld);
                        hp.Dispose();
                    }
                    
                    // On failure errorWCMB throws unless the buffer was merely too small under
                    // allowIB, in which case ld0 is returned.
                    if(ld == 0) {
                        errorWCMB(allowIB);
                        return ld0;
                    }
                    
                    return ld;
            }
        }
        #endregion Decoding to chars...
        
        /// <summary>Transcodifica un carácter a uno o varios bytes (tantos como tenga disponible)
        /// y devuele el código del byte si no hay violaciones ni es un mapeo aproximado.</summary>
        /// <param name="c">Carácter.</param>
        /// <param name="noBestFitChar">Devuelve uno si solo si ocurre un mapeo de carácter
        /// aproximado.</param>
        /// <returns>Valor del byte si no hay violaciones ni mapeo aproximado.</returns>
        public unsafe int CharToInt(char c, bool noBestFitChar) {
            // Encodes one char and returns its byte value as an int, or -1 when it cannot be
            // encoded exactly. The little-endian Unicode forms return the char itself, and the
            // big-endian forms return it passed through Numerics.Invert. Other pages use
            // WideCharToMultiByte into a four-byte int, so a multi-byte result comes back in
            // machine order.
            switch(codePage) {
                case CP_UnicodeLE:
                    return c;

                case CP_UnicodeBE:
                    return Numerics.Invert((ushort)c);
                
                case CP_Unicode32LE:
                    return c;
                
                case CP_Unicode32BE:
                    return Numerics.Invert((int)c);

                // ASCII below 128 is its own byte. Above that, noBestFitChar returns -1 at once;
                // otherwise the Win32 call may pick a best-fit byte.
                case CP_Ascii:
                    if(c < 128) return c;
                    if(noBestFitChar) return -1;
                    goto default;
                
                // Chars below 256 outside 0x80–0x9F return unchanged, because code page 1252
                // matches those values. The 0x80–0x9F range and larger chars go to the Win32
                // call, since 1252 encodes some of them exactly, such as '€' as 0x80.
                case CP_Latin1Ansi:
                    if(c < 256) {
                        if(c < 0x080 || c > 0x09F) return c;
                    }
                    goto default;
                
                // Symbol
                case CP_Symbol:
                // ISO-2022
                case 50220:
                case 50221:
                case 50222:
                case 50225:
                case 50227:
                case 50229:
                // hz-gb-2312
                case 52936:
                // GB18030
                case 54936:
                // ISCII
                case 57002:
                case 57003:
                case 57004:
                case 57005:
                case 57006:
                case 57007:
                case 57008:
                case 57009:
                case 57010:
                case 57011:
                // UTF7
                case 65000:
                // UTF8
                case 65001:
                    // These pages take no flags, so the no-best-fit request is dropped for them.
                    if(noBestFitChar) noBestFitChar = false;
                    goto default;
                
                default:
                    ThrowIfUnSupported();
                    
                    int rem = 0;
                    int dst = 0;
                    // rem receives whether the default character was used and dst the encoded
                    // bytes. A failure goes to errorWCMB without allowIB, so it always throws.
                    int res = wideCharToMultiByte(codePage, noBestFitChar ? NO_BEST_FIT_CHARS : 0, &c, 1, (byte*)&dst, 4, null, (codePage == CP_UTF7 || codePage == CP_UTF8) ? null : &rem);
                    
                    if(res == 0)
                        errorWCMB(false);
                    // A default character means the char had no exact encoding, which is reported
                    // as -1.
                    if(rem != 0)
                        return -1;
                    return dst;
            }
        }
        
        /// <summary>Transcodifica un byte a un carácter (los bytes faltantes serán reemplazados
        /// por el byte de interrogación).</summary>
        /// <param name="c">Valor del byte (siempre limpio de cualquier otra cosa),</param>
        /// <returns>Carácter.</returns>
        public unsafe char IntToChar(int c) {
            // Inverse of CharToInt: turns a byte value back into a char. The Unicode forms and
            // ASCII are handled by casts and masks (ASCII 200 gives 72), and Latin1Ansi returns
            // values outside 0x80–0x9F directly.
            switch(codePage) {
                case CP_UnicodeLE:
                case CP_Unicode32LE:
                    return (char)c;

                case CP_UnicodeBE:
                    return (char)Numerics.Invert((ushort)c);
                
                case CP_Unicode32BE:
                    return (char)Numerics.Invert((int)c);

                case CP_Ascii:
                    return (char)(c & 127);
                
                case CP_Latin1Ansi:
                    if(c < 0x080 || c > 0x09F) return (char)(c & 255); 
                    goto default;
                
                default:
                    ThrowIfUnSupported();
                    
                    int d = 0;
                    // The number of bytes passed depends on the value: 1 when only the low byte is
                    // set, 2 when it fits in 16 bits, otherwise 4 (0x1234 decodes 2 bytes). The
                    // bytes are read from the int in machine order, and the decoded char lands in
                    // d.
                    if(multiByteToWideChar(codePage, 0, (byte*)&c, (c & 0xFFFFFF00) == 0 ? 1 : (c & 0xFFFF0000) == 0 ? 2 : 4, (char*)&d, 2) == 0)
                        errorWCMB(false);
                    
                    return (char)d;
            }
        }
        #endregion Transcoding for CodePage object...
        
        #region Operations to codepages...
        /// <summary>Determina la cantidad de bytes en la cadena mediante la codificación.
        /// Se detiene hasta el primer nulo.</summary>
        public unsafe int StrLen(byte* p, int maxBytes) {
            // Measures a terminated byte string, scanning at most maxBytes. Single-byte pages call
            // the byte form of Comp.StrLen. Fixed-size wide pages call Comp.StrLen with the unit
            // size and maxBytes / size and multiply the result by the size, so the answer is
            // always a whole number of units. Unsupported wide pages throw.
            if(codeSize != 1) {
                ThrowIfUnSupported();
                
                if(IsFixedSize) {
                    int hs = MaxSize;
                    return Comp.StrLen(hs, p, maxBytes / hs) * hs;
                }
            }
            return Comp.StrLen(p, maxBytes);
        }

        /// <summary>Determina la cantidad de bytes en la cadena mediante la codificación.
        /// Se detiene hasta el primer nulo.</summary>
        public unsafe int StrLen(byte* p) {
            // Unbounded form. Fixed-size wide pages are measured before the support check, so
            // ThrowIfUnSupported applies only to the remaining multi-byte pages.
            if(codeSize != 1) {
                if(IsFixedSize) {
                    int hs = MaxSize;
                    return Comp.StrLen(hs, p) * hs;
                }
                ThrowIfUnSupported();
            }
            return Comp.StrLen(p);
        }

        /// <summary>Determina la cantidad máxima de bytes a devolver en una conversión.</summary>
        public int CalcMaxBytes(int chars) {
            // Worst-case bytes for a character count, chars * MaxSize: 5 chars at MaxSize 4 give
            // 20. Returns 0 when Serializer.CheckParams rejects the count and size.
            int hs = MaxSize;
            if(!Serializer.CheckParams(false, false, chars, hs)) return 0;
            return chars * hs;
        }

        /// <summary>Determina la cantidad máxima de bytes a devolver en una conversión.</summary>
        public unsafe int CalcMaxBytes(string str, bool exact) {
            int lc = str != null ? str.Length : 0;
            
            int hs = MaxSize;
            if(!Serializer.CheckParams(false, false, lc, hs)) return 0;

            // For fixed sizes the product is already exact, and without exact it is the answer
            // asked for. Otherwise the text goes through the size-query mode of CharsToBytes (null
            // destination, length 0), which counts without writing.
            if(!exact || IsFixedSize) return lc * hs;
            
            fixed(char* p = str)
                return CharsToBytes(false, p, lc, null, 0, null, null, false);
        }

        /// <summary>Determina la cantidad máxima de bytes a devolver en una conversión.</summary>
        public unsafe int CalcMaxBytes(char[] arr, bool exact) {
            int lc = arr.Length;

            int hs = MaxSize;
            if(!Serializer.CheckParams(false, false, lc, hs)) return 0;

            if(!exact || IsFixedSize) return lc * hs;

            fixed(char* p = arr)
                return CharsToBytes(false, p, lc, null, 0, null, null, false);
        }

        /// <summary>Determina la cantidad máxima de bytes a devolver en una conversión.</summary>
        public unsafe int CalcMaxBytes(string str, int index, int count, bool exact) {
            if(index < 0 || count < 0 || index + count > str.Length)
                throw new ArgumentOutOfRangeException("index,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int hs = MaxSize;
            if(!Serializer.CheckParams(false, false, count, hs)) return 0;

            if(!exact || IsFixedSize) return count * hs;
            
            fixed(char* p = str)
                return CharsToBytes(false, p + index, count, null, 0, null, null, false);
        }

        /// <summary>Determina la cantidad máxima de bytes a devolver en una conversión.</summary>
        public unsafe int CalcMaxBytes(char[] arr, int index, int count, bool exact) {
            if(index < 0 || count < 0 || index + count > arr.Length)
                throw new ArgumentOutOfRangeException("index,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int hs = MaxSize;
            if(!Serializer.CheckParams(false, false, count, hs)) return 0;

            if(!exact || IsFixedSize) return count * hs;
            
            fixed(char* p = arr)
                return CharsToBytes(false, p + index, count, null, 0, null, null, false);
        }

        /// <summary>Determina la cantidad máxima de bytes a devolver en una conversión.</summary>
        public unsafe int CalcMaxBytes(char* p, int l, bool exact) {
            // -1 measures the characters with Comp.StrLen first.
            if(l == -1) l = Comp.StrLen(p);

            int hs = MaxSize;
            if(!Serializer.CheckParams(false, false, l, hs)) return 0;

            if(!exact || IsFixedSize) return l * hs;
            
            return CharsToBytes(false, p, l, null, 0, null, null, false);
        }

        /// <summary>Determina la cantidad máxima de caracteres a devolver en una conversión.</summary>
        public int CalcMaxChars(int bytes) {
            // Worst-case characters for a byte count. Fixed-size wide pages divide (10 bytes at
            // MaxSize 4 give 2); otherwise every byte counts as a possible char. When
            // Serializer.CheckParams rejects the input, 0 bytes and fixed-size pages give 0, while
            // the rest still return bytes.
            int hs = MaxSize;
            if(!Serializer.CheckParams(bytes, false, true, hs)) {
                if(bytes == 0 || IsFixedSize) return 0;
            } else if(hs != 1 && IsFixedSize) return bytes / hs;
            
            return bytes;
        }

        /// <summary>Determina la cantidad máxima de caracteres a devolver en una conversión.</summary>
        public unsafe int CalcMaxChars(byte[] arr, bool exact) {
            int lb = arr.Length;

            int hs = MaxSize;
            if(!Serializer.CheckParams(lb, false, true, hs)) {
                if(lb == 0 || IsFixedSize) return 0;
            } else if(IsFixedSize) {
                if(hs != 1) return lb / hs;
                return lb;
            }
            
            // exact runs the bytes through the size-query mode of BytesToChars, which counts
            // without storing chars.
            if(!exact) return lb;
            
            fixed(byte* p = arr)
                return BytesToChars(p, lb, null, 0, false);
        }

        /// <summary>Determina la cantidad máxima de caracteres a devolver en una conversión.</summary>
        public unsafe int CalcMaxChars(byte[] arr, int index, int count, bool exact) {
            if(index < 0 || count < 0 || index + count > arr.Length)
                throw new ArgumentOutOfRangeException("index,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int hs = MaxSize;
            if(!Serializer.CheckParams(count, false, true, hs)) {
                if(count == 0 || IsFixedSize) return 0;
            } else if(IsFixedSize) {
                if(hs != 1) return count / hs;
                return count;
            }
            
            if(!exact) return count;
            
            fixed(byte* p = arr)
                return BytesToChars(p + index, count, null, 0, false);
        }

        /// <summary>Determina la cantidad máxima de caracteres a devolver en una conversión.</summary>
        public unsafe int CalcMaxChars(byte* p, int l, bool exact) {
            // -1 measures the bytes with this page's StrLen.
            if(l == -1) l = StrLen(p);

            int hs = MaxSize;
            if(!Serializer.CheckParams(l, false, true, hs)) {
                if(l == 0 || IsFixedSize) return 0;
            } else if(IsFixedSize) {
                if(hs != 1) return l / hs;
                return l;
            }
            
            if(!exact) return l;
            
            return BytesToChars(p, l, null, 0, false);
        }
        #endregion Operations to codepages...

        #region Serialization to codepages..
        /// <summary>Calcula la cantidad máxima de caracteres a leer en flujos.</summary>
        public bool CalcStreamRead(Stream stream, ref int maxChars) {
            // Limits maxChars to what the stream can supply: fixed-size wide pages count whole
            // units of MaxSize, and all other pages one byte per char. Returns IsFixedSize.
            bool r = IsFixedSize;
            
            if(r) {
                int hs = MaxSize;
                if(hs != 1)
                    Serializer.CalcStreamReadItems(stream, ref maxChars, hs);
                else
                    maxChars = Serializer.CalcStreamRead(stream, maxChars);
            } else {
                ThrowIfUnSupported();
                maxChars = Serializer.CalcStreamRead(stream, maxChars);
            }
            
            // 0x3FFFFFFF is the largest count whose byte size at two bytes per char, 0x7FFFFFFE,
            // still fits in an int.
            if(maxChars > 0x3FFFFFFF)
                throw new ArgumentOutOfRangeException("maxChars", maxChars, Errors.BIG_VALUE);
            
            return r;
        }
        
        /// <summary>Calcula la cantidad máxima de caracteres y bytes en flujos y desplazamientos.</summary>
        public bool CalcStreamRead(Stream stream, ref int maxBytes, ref int maxChars) {
            // Also returns a byte count; the unit size passed is MaxSize for fixed-size pages and
            // 1 otherwise.
            bool r = IsFixedSize;
            maxBytes = Serializer.CalcStreamReadItems(stream, maxBytes, ref maxChars, r ? MaxSize : 1);
            
            if(maxChars > 0x3FFFFFFF)
                throw new ArgumentOutOfRangeException("maxChars", maxChars, Errors.BIG_VALUE);
            
            return r;
        }
        
        /// <summary>Lee una cadena de caracteres desde flujos.</summary>
        public unsafe int StreamRead(Stream stream, bool close, char[] arrDest) {
            // An empty destination reads nothing but still honours close.
            int lc = arrDest.Length;
            if(lc == 0) {
                if(close) stream.Close();
                return 0;
            }
            fixed(char* p = arrDest)
                return StreamRead(stream, close, p, lc, null, 0);
        }
        
        /// <summary>Lee una cadena de caracteres desde flujos.</summary>
        public unsafe int StreamRead(Stream stream, bool close, char[] arrDest, int destIndex, int maxChars) {
            if(destIndex < 0 || maxChars < 0 || destIndex + maxChars > arrDest.Length)
                throw new ArgumentOutOfRangeException("destIndex,maxChars", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if(maxChars == 0) {
                if(close) stream.Close();
                return 0;
            }
            fixed(char* p = arrDest)
                return StreamRead(stream, close, p + destIndex, maxChars, null, 0);
        }
        
        /// <summary>Lee una cadena de caracteres desde flujos.</summary>
        public unsafe int StreamRead(Stream stream, bool close, char[] arrDest, int destIndex, int maxChars, byte[] arrTemp, int tempIndex) {
            if(destIndex < 0 || maxChars < 0 || destIndex + maxChars > arrDest.Length)
                throw new ArgumentOutOfRangeException("destIndex,maxChars", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if(maxChars == 0) {
                if(close) stream.Close();
                return 0;
            }
            fixed(char* p = arrDest)
                return StreamRead(stream, close, p + destIndex, maxChars, arrTemp, tempIndex);
        }
        
        /// <summary>Lee una cadena de caracteres desde flujos.</summary>
        public unsafe int StreamRead(Stream stream, bool close, char* pd, int maxChars) {
            return StreamRead(stream, close, pd, maxChars, null, 0);
        }
        
        /// <summary>Lee una cadena de caracteres desde flujos.</summary>
        public unsafe int StreamRead(Stream stream, bool close, char* pd, int maxChars, byte[] arrTemp, int tempIndex) {
            // Reads up to maxChars chars, stores them at pd and returns how many were stored,
            // closing the stream at the end when close is set. UTF-16 little-endian needs no
            // conversion and is read directly as two-byte items. Other pages convert from a byte
            // buffer: arrTemp from tempIndex when it is big enough, otherwise a new array.
            if(codePage == CP_UnicodeLE)
                return Serializer.StreamReadItems(stream, close, pd, maxChars, 2, arrTemp, tempIndex);
            
            // jump is the worst-case byte count; when it is 0, nothing is read.
            int jump = CalcMaxBytes(maxChars);
            if(jump != 0) {
                if(pd == null)
                    throw new ArgumentNullException("pd", Errors.NULL_POINTER);
                
                if(tempIndex < 0)
                    throw new ArgumentOutOfRangeException("tempIndex", tempIndex, Errors.NEGATIVE);
                
                // l is the room left in arrTemp. It is negative when tempIndex lies past the end,
                // which throws only on the fixed-size path; the variable-size path simply
                // allocates.
                int l = (arrTemp != null ? arrTemp.Length : 0) - tempIndex;
                int hs = MaxSize;
                int read;
                bool chunked = false;
                
                // Variable-size pages get a new buffer holding the whole worst case, since a cut
                // between chunks could split a multi-byte character. Fixed-size pages read in
                // chunks of whole units instead.
                if(l < jump) {
                    if(!IsFixedSize) {
                        tempIndex = 0;
                        arrTemp = new byte[jump];
                    } else {
                        chunked = true;
                        // A caller buffer under 32 bytes, or under 512 bytes and more than 127
                        // times smaller than needed, is replaced by a new one whose size depends
                        // on jump. Chunks are 16 KiB from 1 MiB, 8 KiB from 256 KiB, 4 KiB from 64
                        // KiB, and 2 KiB above 8 KiB; up to 8 KiB, one whole buffer is read
                        // without chunking. Example: jump 20000 reads in 2048-byte chunks, jump
                        // 4000 in one 4000-byte read.
                        if(l < 32 || (l < 512 && (jump / l) > 127)) {
                            if(l < 0)
                                throw new ArgumentOutOfRangeException("tempIndex", tempIndex, Errors.SUPERIOR_ARRAY);
                            
                            tempIndex = 0;
                            if(jump >= 0x100000)
                                l = 0x4000;
                            else if(jump >= 0x40000)
                                l = 0x2000;
                            else if(jump >= 0x10000)
                                l = 0x1000;
                            else if(jump <= 0x2000)
                                chunked = false;
                            else
                                l = 0x800;
                            
                            arrTemp = new byte[chunked ? l : jump];
                        }
                    }
                }
                
                // The chunk size is cut to whole units; at MaxSize 4, l of 2050 reads 512 units in
                // 2048 bytes.
                if(chunked) {
                    int count;
                    if(hs != 1) {
                        count = l / hs;
                        l = count * hs;
                    } else
                        count = l;
                    
                    fixed(byte* u = arrTemp) {
                        byte* pt = u + tempIndex;
                        // The chunk buffer may not start at the destination, since conversion
                        // would then overwrite its own input.
                        if((IntPtr)pt == (IntPtr)pd)
                            throw new ArgumentException(Errors.SER_STREAM_P_EQUAL_ARRAY, "arrTemp");
                        
                        int i = 0;
                        // Each full chunk converts count chars. A short read is taken as the end:
                        // fewer bytes than one unit are dropped, the rest is cut to whole units
                        // and converted, and the loop stops.
                        while((read = stream.Read(arrTemp, tempIndex, l)) != 0) {
                            if(read != l) {
                                if(hs != 1) {
                                    if(read < hs) break;
                                    count = read / hs;
                                    read = count * hs;
                                } else
                                    count = read;
                                i += BytesToChars(pt, read, pd + i, count, false);
                                break;
                            }
                            
                            i += BytesToChars(pt, read, pd + i, count, false);
                            // After a full chunk, the next one shrinks to what maxChars still
                            // allows, and the loop ends when maxChars is reached. Example: with
                            // maxChars 1000 and count 512, i is 512 after the first chunk, so the
                            // second asks for 488 chars.
                            if(maxChars - i < count) {
                                if(maxChars == i) break;
                                count = maxChars - i;
                                l = count * hs;
                            }
                        }
                        // The result becomes the total number of chars written.
                        maxChars = i;
                    }
                } else {
                    // One read of the whole worst case. On fixed-size wide pages a short read is
                    // cut to whole units, and fewer bytes than one unit give 0 chars. Example: at
                    // MaxSize 4, asking for 40 bytes and getting 10 converts 8 bytes into 2 chars.
                    fixed(byte* u = arrTemp) {
                        read = stream.Read(arrTemp, tempIndex, jump);
                        if(read != jump) {
                            if(hs == 1 || !IsFixedSize) {
                                if(read < maxChars)
                                    maxChars = read;
                            } else if(read < hs) {
                                maxChars = 0;
                                read = 0;
                            } else {
                                maxChars = read / hs;
                                read = maxChars * hs;
                            }
                        }
                        
                        if(read != 0)
                            maxChars = BytesToChars(u + tempIndex, read, pd, maxChars, false);
                    }
                }
            }
            
            // Every normal return on this path closes the stream when close is set, including when
            // nothing was read.
            if(close) stream.Close();
            return maxChars;
        }
        
        /// <summary>Escribe una cadena de caracteres en flujos.</summary>
        public unsafe int StreamWrite(Stream stream, bool signCP, bool noZeroSign, bool close, string strOrig, bool noBestFitChar) {
            // A null or empty string writes nothing, not even a mark, and returns 0 after the
            // optional close.
            int lc = (strOrig != null ? strOrig.Length : 0);
            if(lc == 0) {
                if(close) stream.Close();
                return 0;
            }
            fixed(char* p = strOrig)
                return StreamWrite(stream, signCP, noZeroSign, close, p, lc, noBestFitChar, null, null, null, 0);
        }
        
        /// <summary>Escribe una cadena de caracteres en flujos.</summary>
        public unsafe int StreamWrite(Stream stream, bool signCP, bool noZeroSign, bool close, char[] arrOrig, bool noBestFitChar) {
            int lc = arrOrig.Length;
            if(lc == 0) {
                if(close) stream.Close();
                return 0;
            }
            fixed(char* p = arrOrig)
                return StreamWrite(stream, signCP, noZeroSign, close, p, lc, noBestFitChar, null, null, null, 0);
        }

        /// <summary>Escribe una cadena de caracteres en flujos.</summary>
        public unsafe int StreamWrite(Stream stream, bool signCP, bool noZeroSign, bool close, string strOrig, int origIndex, int charsCount, bool noBestFitChar) {
            return StreamWrite(stream, signCP, noZeroSign, close, strOrig, origIndex, charsCount, noBestFitChar, null, null, null, 0);
        }
        
        /// <summary>Escribe una cadena de caracteres en flujos.</summary>
        public unsafe int StreamWrite(Stream stream, bool signCP, bool noZeroSign, bool close, char[] arrOrig, int origIndex, int charsCount, bool noBestFitChar) {
            return StreamWrite(stream, signCP, noZeroSign, close, arrOrig, origIndex, charsCount, noBestFitChar, null, null, null, 0);
        }

        /// <summary>Escribe una cadena de caracteres en flujos.</summary>
        public unsafe int StreamWrite(Stream stream, bool signCP, bool noZeroSign, bool close, char* po, int charsCount, bool noBestFitChar) {
            return StreamWrite(stream, signCP, noZeroSign, close, po, charsCount, noBestFitChar, null, null, null, 0);
        }
        
        /// <summary>Escribe una cadena de caracteres en flujos.</summary>
        public unsafe int StreamWrite(Stream stream, bool signCP, bool noZeroSign, bool close, string strOrig, int origIndex, int charsCount, bool noBestFitChar, char* def, int* rep) {
            return StreamWrite(stream, signCP, noZeroSign, close, strOrig, origIndex, charsCount, noBestFitChar, def, rep, null, 0);
        }
        
        /// <summary>Escribe una cadena de caracteres en flujos.</summary>
        public unsafe int StreamWrite(Stream stream, bool signCP, bool noZeroSign, bool close, string strOrig, int origIndex, int charsCount, bool noBestFitChar, char* def, int* rep, byte[] arrTemp, int tempIndex) {
            // The window is checked before the zero-count shortcut; an empty window clears *rep
            // and writes nothing.
            if(origIndex < 0 || charsCount < 0 || origIndex + charsCount > strOrig.Length)
                throw new ArgumentOutOfRangeException("origIndex,charsCount", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if(charsCount == 0) {
                if(rep != null && *rep != 0)
                    *rep = 0;
                if(close) stream.Close();
                return 0;
            }
            
            fixed(char* p = strOrig)
                return StreamWrite(stream, signCP, noZeroSign, close, p + origIndex, charsCount, noBestFitChar, def, rep, arrTemp, tempIndex);
        }
        
        /// <summary>Escribe una cadena de caracteres en flujos.</summary>
        public unsafe int StreamWrite(Stream stream, bool signCP, bool noZeroSign, bool close, char[] arrOrig, int origIndex, int charsCount, bool noBestFitChar, char* def, int* rep) {
            return StreamWrite(stream, signCP, noZeroSign, close, arrOrig, origIndex, charsCount, noBestFitChar, def, rep, null, 0);
        }
        
        /// <summary>Escribe una cadena de caracteres en flujos.</summary>
        public unsafe int StreamWrite(Stream stream, bool signCP, bool noZeroSign, bool close, char[] arrOrig, int origIndex, int charsCount, bool noBestFitChar, char* def, int* rep, byte[] arrTemp, int tempIndex) {
            if(origIndex < 0 || charsCount < 0 || origIndex + charsCount > arrOrig.Length)
                throw new ArgumentOutOfRangeException("origIndex,charsCount", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if(charsCount == 0) {
                if(rep != null && *rep != 0)
                    *rep = 0;
                if(close) stream.Close();
                return 0;
            }
            
            fixed(char* p = arrOrig)
                return StreamWrite(stream, signCP, noZeroSign, close, p + origIndex, charsCount, noBestFitChar, def, rep, arrTemp, tempIndex);
        }
        
        /// <summary>Escribe una cadena de caracteres en flujos.</summary>
        public unsafe int StreamWrite(Stream stream, bool signCP, bool noZeroSign, bool close, char* po, int charsCount, bool noBestFitChar, char* def, int* rep) {
            return StreamWrite(stream, signCP, noZeroSign, close, po, charsCount, noBestFitChar, def, rep, null, 0);
        }
        
        /// <summary>Escribe una cadena de caracteres en flujos.</summary>
        public unsafe int StreamWrite(Stream stream, bool signCP, bool noZeroSign, bool close, char* po, int charsCount, bool noBestFitChar, char* def, int* rep, byte[] arrTemp, int tempIndex) {
            // Writes charsCount chars starting at po and returns the total bytes written, the mark
            // included. The mark comes first when signCP is set. UTF-16 little-endian is then
            // written as raw bytes, and other pages are converted in one pass or in chunks,
            // through arrTemp or a new buffer.
            if(po == null)
                throw new ArgumentNullException("po", Errors.NULL_POINTER);
            
            if(tempIndex < 0)
                throw new ArgumentOutOfRangeException("tempIndex", tempIndex, Errors.NEGATIVE);

            // Worst-case bytes. A count of 0 also gives 0, so no mark is written for empty text.
            int jump = CalcMaxBytes(charsCount);
            int ret = 0;
            
            if(jump == 0) {
                if(rep != null && *rep != 0)
                    *rep = 0;
            } else {
                int l, hs;
                byte* pt;
                
                // SignCP writes only at position 0 unless noZeroSign is set, and its byte count
                // starts the total.
                if(signCP) ret = SignCP(stream, noZeroSign);
                // Chars in memory are already UTF-16 little-endian, so jump (chars * 2) bytes are
                // written directly.
                if(codePage == CP_UnicodeLE) {
                    if(rep != null && *rep != 0)
                        *rep = 0;
                    return Serializer.StreamWrite(stream, close, (byte*)po, jump, arrTemp, tempIndex) + ret;
                }
                
                // The buffer is chosen as in StreamRead, but here chunking applies to every page,
                // including variable-size ones.
                l = (arrTemp != null ? arrTemp.Length : 0) - tempIndex;
                bool chunked = l < jump;
                if(chunked) {
                    if(l < 32 || (l < 512 && (jump / l) > 127)) {
                        if(l < 0)
                            throw new ArgumentOutOfRangeException("tempIndex", tempIndex, Errors.SUPERIOR_ARRAY);
                        
                        tempIndex = 0;
                        if(jump >= 0x100000)
                            l = 0x4000;
                        else if(jump >= 0x40000)
                            l = 0x2000;
                        else if(jump >= 0x10000)
                            l = 0x1000;
                        else if(jump <= 0x2000)
                            chunked = false;
                        else
                            l = 0x800;

                        arrTemp = new byte[chunked ? l : jump];
                    }
                }

                if(chunked) {
                    // hs is reused as the number of chars per chunk, l / MaxSize, so even the
                    // worst case of a chunk fits in l bytes. Example: a page with MaxSize 3 and l
                    // 2048 converts 682 chars at a time.
                    hs = l / MaxSize;
                    fixed(byte* u = arrTemp) {
                        pt = u + tempIndex;
                        if((IntPtr)pt == (IntPtr)po)
                            throw new ArgumentException(Errors.SER_STREAM_P_EQUAL_ARRAY, "arrTemp");
                        
                        int i = 0;
                        while(true) {
                            // Each chunk is encoded with allowIB false, so a chunk that does not
                            // fit throws rather than dropping bytes.
                            jump = CharsToBytes(noBestFitChar, po + i, hs, pt, l, def, rep, false);
                            if(jump != 0) {
                                stream.Write(arrTemp, tempIndex, jump);
                                ret += jump;
                                // After the first chunk that reports a substitution, rep is set to
                                // null. Later chunks reset *rep when they start, so without this
                                // they would clear the 1 already recorded.
                                if(rep != null && *rep != 0)
                                    rep = null;
                            }
                            i += hs;
                            // The last chunk shrinks to the remaining chars, and the loop ends
                            // once all of them are written.
                            if(charsCount - i < hs) {
                                if(charsCount == i) break;
                                hs = charsCount - i;
                            }
                        }
                    }
                } else {
                    fixed(byte* u = arrTemp) {
                        // Single pass: all chars go into one buffer of jump bytes.
                        jump = CharsToBytes(noBestFitChar, po, charsCount, u + tempIndex, jump, def, rep, false);
                        if(jump != 0) {
                            stream.Write(arrTemp, tempIndex, jump);
                            ret += jump;
                        }
                    }
                }
            }

            // Close runs after writing on every normal return except the UTF-16 little-endian
            // path, which passes close on to Serializer.StreamWrite.
            if(close) stream.Close();
            return ret;
        }
        #endregion Serialization to codepages..

        #region string y recuperación de scaped..
        public string GetString(Stream stream, bool close) {
            return GetString(stream, close, -1);
        }

        /// <summary>Lee una cadena de caracteres desde flujos.</summary>
        public string GetString(Stream stream, bool close, int maxChars) {
            // Reads up to maxChars chars, -1 meaning up to the end of the stream; CalcStreamRead
            // bounds the count by what the stream still holds, and StreamRead closes on request.
            CalcStreamRead(stream, ref maxChars);
            if(maxChars == 0) {
                if(close) stream.Close();
                return Others.Empty;
            }
            char[] arr = new char[maxChars];
            int l = StreamRead(stream, close, arr, 0, maxChars);
            return new string(arr, 0, l);
        }
            
        #region Pointer argument...
        /// <summary>Crea una cadena de caracteres a partir de un puntero de bytes a un
        /// terminado en el byte nulo.</summary>
        public unsafe string GetString(byte* po) {
            return Mutables.Create(this, po, -1, 0);
        }
        
        /// <summary>Crea una cadena de caracteres a partir de un puntero de bytes  a un
        /// terminado en el byte nulo recuperando los scapados reguleras en texto de forma interna.</summary>
        /// <param name="bytesCount">Cantidad de bytes disponibles que deben ser distintos de cero.</param>
        public unsafe string GetString(byte* po, int bytesCount) {
            return Mutables.Create(this, po, bytesCount, 0);
        }
        #endregion Pointer argument...
        
        #region Byte arguments...
        /// <summary>Crea una cadena de caracteres a partir de un arreglo de bytes  a un
        /// terminado en el byte nulo.</summary>
        public string GetString(byte[] arrOrig) {
            return Mutables.Create(this, arrOrig);
        }

        /// <summary>Crea una cadena de caracteres a partir de un puntero de bytes  a un
        /// terminado en el byte nulo recuperando los scapados reguleras en texto de forma interna.</summary>
        public string GetString(byte[] arrOrig, int origIndex, int bytesCount) {
            return Mutables.Create(this, arrOrig, origIndex, bytesCount);
        }
        #endregion Byte arguments...
        #endregion
        
        #region Colection...
        /// <summary>Escribe una cadena de caracteres en colecciones.</summary>
        public unsafe int BytesWrite(Bytes col, string strOrig, bool noBestFitChar) {
            // A null or empty string appends nothing and leaves the collection's code page as it
            // was.
            int lc = (strOrig != null ? strOrig.Length : 0);
            if(lc == 0) return 0;
            fixed(char* p = strOrig)
                return BytesWrite(col, p, lc, noBestFitChar, null, null);
        }
        
        /// <summary>Escribe una cadena de caracteres en colecciones.</summary>
        /// <param name="arrOrig">Arreglo de caracteres debe ser distinto de nulo.</param>
        public unsafe int BytesWrite(Bytes col, char[] arrOrig, bool noBestFitChar) {
            int lc = arrOrig.Length;
            if(lc == 0) return 0;
            fixed(char* p = arrOrig)
                return BytesWrite(col, p, lc, noBestFitChar, null, null);
        }

        /// <summary>Escribe una cadena de caracteres en colecciones.</summary>
        public unsafe int BytesWrite(Bytes col, string strOrig, int origIndex, int charsCount, bool noBestFitChar) {
            return BytesWrite(col, strOrig, origIndex, charsCount, noBestFitChar, null, null);
        }
        
        /// <summary>Escribe una cadena de caracteres en colecciones.</summary>
        public unsafe int BytesWrite(Bytes col, char[] arrOrig, int origIndex, int charsCount, bool noBestFitChar) {
            return BytesWrite(col, arrOrig, origIndex, charsCount, noBestFitChar, null, null);
        }
        
        /// <summary>Escribe una cadena de caracteres en colecciones.</summary>
        public unsafe int BytesWrite(Bytes col, string strOrig, int origIndex, int charsCount, bool noBestFitChar, char* def, int* rep) {
            if(origIndex < 0 || charsCount < 0 || origIndex + charsCount > strOrig.Length)
                throw new ArgumentOutOfRangeException("origIndex,charsCount", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            
            if(charsCount == 0) return 0;
            fixed(char* p = strOrig)
                return BytesWrite(col, p + origIndex, charsCount, noBestFitChar, def, rep);
        }
        
        /// <summary>Escribe una cadena de caracteres en colecciones.</summary>
        public unsafe int BytesWrite(Bytes col, char[] arrOrig, int origIndex, int charsCount, bool noBestFitChar, char* def, int* rep) {
            if(origIndex < 0 || charsCount < 0 || origIndex + charsCount > arrOrig.Length)
                throw new ArgumentOutOfRangeException("origIndex,charsCount", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            
            if(charsCount == 0) return 0;
            fixed(char* p = arrOrig)
                return BytesWrite(col, p + origIndex, charsCount, noBestFitChar, def, rep);
        }
                    
        /// <summary>Escribe una cadena de caracteres en colecciones.</summary>
        public unsafe int BytesWrite(Bytes col, char* po, int charsCount, bool noBestFitChar) {
            return BytesWrite(col, po, charsCount, noBestFitChar, null, null);
        }

        /// <summary>Escribe una cadena de caracteres en colecciones.</summary>
        public unsafe int BytesWrite(Bytes col, char* po, int charsCount, bool noBestFitChar, char* def, int* rep) {
            // Appends the encoded chars to col and returns the bytes added. An empty collection,
            // or one without a code page, takes this one; a non-empty collection with another code
            // page throws InvalidOperationException, so its bytes never mix encodings.
            if(po == null)
                throw new ArgumentNullException("po", Errors.NULL_POINTER);
            
            int l = col.Length;
            if(l == 0 || !col.IsDefinedCP) {
                ThrowIfUnSupported();
                col.CodePage = this;
            } else if(col.CodePage != this)
                throw new InvalidOperationException(Errors.COL_CP_INCOMP);

            // The exact byte count is computed first (a size-query pass for variable-size pages),
            // so the collection grows by exactly what the second pass writes.
            int jump = CalcMaxBytes(po, charsCount, true);
            
            if(jump == 0) {
                if(rep != null && *rep != 0)
                    *rep = 0;
                return 0;
            }
            
            // UTF-16 little-endian appends the chars' bytes as they are.
            if(IsUnicodeLE) {
                col.Append((byte*)po, jump);
                return jump;
            }
            
            // Room is reserved before col.Array is pinned, so the pinned array is the one with
            // space after position l.
            col.EnsureAppend(jump);
            
            fixed(byte* p = col.Array) {
                jump = CharsToBytes(noBestFitChar, po, charsCount, p + l, jump, def, rep, false);
                // Length grows by the bytes the second pass actually wrote.
                col.Length = l + jump;
            }
            
            return jump;
        }
        #endregion Colection...
    }
}
