using System;
using System.Runtime.InteropServices;
using System.Security;
using System.IO;
using LorviTro.Lit;
using LorviTro.Col;
using Util = LorviTro.Uti.Serializer;

namespace LorviTro.Txt {
  ///<summary> Identificador de la página de códigos. </summary>
  public partial struct CodePage: IComparable<CodePage>, IEquatable<CodePage> {
    ///<summary> Firma de codificación UTF16LE. </summary>
    public const char PRE_LittleEndian='\uFEFF';
    ///<summary> Firma de codificación UTF16BE. </summary>
    public const char PRE_BigEndian='\uFFFE';
    ///<summary> Firma de codificación UTF32LE. </summary>
    public const uint PRE_LittleEndian32=0x0000FEFFu;
    ///<summary> Firma de codificación UTF32BE. </summary>
    public const uint PRE_BigEndian32=0xFFFE0000u;
    internal const ushort CP_Latin1Ansi = 1252;
    private const ushort CP_Latin1Oem = 850;//fr/de/it
    private const ushort CP_UnicodeLE = 1200;
    private const ushort CP_UnicodeBE = 1201;
    private const ushort CP_Unicode32LE = 12000;
    private const ushort CP_Unicode32BE = 12001;
    private const ushort CP_Ascii = 20127;//7-bit ASCII
    private const ushort CP_UTF7 = 65000;
    private const ushort CP_UTF8 = 65001;
    /// <summary> Ansi del sistema </summary>
    private const ushort CP_SystemAnsi = 0;//CP_ACP
    /// <summary> DOS (Oem del sistema) </summary>
    private const ushort CP_SystemOem = 1;//CP_OEMCP
    /// <summary> CP_MACCP </summary>
    private const ushort CP_SystemMac = 2;
    /// <summary> CP_THREAD_ACP </summary>
    private const ushort CP_ThreadAnsi = 3;
    /// <summary> CP_THREAD_OEMCP </summary>
    private const ushort CP_ThreadOem = 4;
    /// <summary> CP_SYMBOL </summary>
    private const ushort CP_Symbol = 42;
    private const uint NO_BEST_FIT_CHARS = 1024u;
    private ushort codePage;
    private ushort codeSize;
    /// <summary> Identificador de página de códigos inválido. </summary>
    public static readonly CodePage Zero;
    /// <summary> Identificador del Ansi del sistema. </summary>
    public static readonly CodePage AnsiDefault;
    /// <summary> Identificador del Dos del sistema. </summary>
    public static readonly CodePage OemDefault;
    /// <summary> Identificador del Mac del sistema. </summary>
    public static readonly CodePage MacDefault;
    /// <summary> Identificador de la página de códigos 850 para DOS </summary>
    public static readonly CodePage Latin1Oem;
    /// <summary> UTF16LE </summary>
    public static readonly CodePage UnicodeLE;
    /// <summary> UTF16BE </summary>
    public static readonly CodePage UnicodeBE;
    /// <summary> Identificador de la página de códigos 1252. </summary>
    public static readonly CodePage Latin1Ansi;
    public static readonly CodePage Ascii;
    /// <summary> Identificador para la página de códigos UTF-7. </summary>
    public static readonly CodePage UTF7;
    /// <summary> Identificador para la página de códigos UTF-8. </summary>
    public static readonly CodePage UTF8;
    /// <summary> Caché de páginas de codigos válidas </summary>
    private static readonly UShorts cacheCodePages;
    private static bool isInit;
    #region kernel
    [DllImport("kernel32.dll",EntryPoint="WideCharToMultiByte",ExactSpelling=true,SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    private static unsafe extern int wideCharToMultiByte(
      int codePage,
      uint dwFlags,
      char* lpWideCharStr,
      int cchWideChar,
      byte* lpMultiByteStr,
      int cbMultiByte,
      char* lpDefaultChar,
      int* lpUsedDefaultChar
    );
    [DllImport("kernel32.dll",EntryPoint="MultiByteToWideChar",ExactSpelling=true,SetLastError=true)]
    [SuppressUnmanagedCodeSecurity]
    private static unsafe extern int multiByteToWideChar(
      int codePage,
      uint dwFlags,
      byte* lpMultiByteStr,
      int cbMultiByte,
      char* lpWideCharStr,
      int cchWideChar
    );
    [DllImport("kernel32",ExactSpelling=true)]
    [SuppressUnmanagedCodeSecurity]
    private static extern int GetACP();
    [DllImport("kernel32",ExactSpelling=true)]
    [SuppressUnmanagedCodeSecurity]
    private static extern int GetOEMCP();
    [DllImport("kernel32",ExactSpelling=true)]
    [SuppressUnmanagedCodeSecurity]
    private static unsafe extern int GetCPInfo(
      int codePage,
      ushort* lpCPInfo
    );
    #region notused
    [DllImport("kernel32",ExactSpelling=true)]
    [SuppressUnmanagedCodeSecurity]
    private static unsafe extern int GetCPInfoExA(
      int codePage,
      int cero,
      byte* lpCPInfoEx
    );
    [DllImport("kernel32",ExactSpelling=true)]
    [SuppressUnmanagedCodeSecurity]
    private static unsafe extern int GetCPInfoExW(
      int codePage,
      int cero,
      char* lpCPInfoEx
    );
    #endregion
    #endregion
    ///<summary> Identificador de página de códigos del Ansi actual del usuario. </summary>
    public static CodePage AnsiCurrent{get{return new CodePage(CP_ThreadAnsi);}}
    ///<summary> Identificador de página de códigos del Dos actual del usuario. </summary>
    public static CodePage OemCurrent{get{return new CodePage(CP_ThreadOem);}}
    ///<summary> Identificador de página de códigos del Mac actual del usuario. </summary>
    public static CodePage MacCurrent{
      get{
        // Uses the Mac code page of the current thread's culture. If that page is not usable here,
        // the system Mac page is returned instead.
        CodePage cp=new CodePage(System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.MacCodePage);
        if(!cp.IsSupported) return MacDefault;
        else return cp;
      }
    }
    /// <summary>
    /// Latin1Ansi must be supported. Otherwise the type initializer throws and every use of
    /// CodePage fails with TypeInitializationException.
    /// </summary>
    static CodePage() {
      cacheCodePages=new UShorts();
      Zero=new CodePage();
      // isInit stays false while the first instances are built and is set to true only before the
      // instances that get an explicit size.
      isInit=false;
      Latin1Ansi=new CodePage(CP_Latin1Ansi);
      if(!Latin1Ansi.IsSupported) throw new NotSupportedException(Errors.CP_L1_UNSUPPORTED);
      // AnsiDefault and OemDefault take the system ANSI and OEM code pages reported by the system
      // at type load. They do not follow later changes.
      AnsiDefault=new CodePage(GetACP()); OemDefault=new CodePage(GetOEMCP());
      MacDefault=new CodePage(CP_SystemMac);
      Latin1Oem=new CodePage(CP_Latin1Oem); UTF7=new CodePage(CP_UTF7); UTF8=new CodePage(CP_UTF8);
      isInit=true;
      // Ascii and the UTF-16 pages get a fixed byte size (1 and 2) straight from the constructor,
      // instead of asking the system for it.
      Ascii=new CodePage(CP_Ascii,1); UnicodeLE=new CodePage(CP_UnicodeLE,2); UnicodeBE=new CodePage(CP_UnicodeBE,2);
    }

    #region new
    /// <summary> Inicializa todos los campos. </summary>
    internal CodePage(ushort codePage,ushort codeSize) {
      this.codePage=codePage; this.codeSize=codeSize;
    }
    ///<overloads> Inicializa una nueva instancia de esta estructura según la firma de codificación de los datos, o como copia de la página de códigos por defecto si no se reconoce ninguna firma. </overloads>
    ///<summary>
    ///Inicializa otra instancia detectando antes los primeros bytes de (stream) para ver si se ha guardado su firma.
    ///Los bytes leídos que no forman parte de la firma se devuelven al flujo.
    ///</summary>
    ///<param name="stream"> Flujo para analizar </param>
    ///<param name="noZeroSign"> Cierto para buscar la firma aunque la posición del flujo no sea cero </param>
    ///<param name="def"> Identificador de página de códigos que será rescatado como predeterminado en caso de no poder reconocer la firma de codificación </param>
    public unsafe CodePage(Stream stream,bool noZeroSign,CodePage def) {
      long num=stream.Position;
      // A mark is only looked for at the start of the stream, unless noZeroSign asks to look at
      // the current position.
      if(noZeroSign || num==0) {
        num=stream.Length-num;
        // Fewer than 2 bytes left after the position cannot hold any mark, so nothing is read and
        // the stream does not move.
        if(num>1) {
          int cantidad;
          // At most 5 bytes are read, the length of the longest mark (UTF-7 with its trailing 2D).
          // Example: with 3 bytes left, only 3 are read.
          if(num>5) cantidad=5; else cantidad=(int)num;
          byte[] arrOrig=new byte[cantidad];
          num=stream.Read(arrOrig,0,cantidad);
          // cantidad is reused here: on return it holds the length of the detected mark (0 if
          // there is none).
          fixed(byte* po=arrOrig) def=new CodePage(po,(int)num,def,out cantidad);
          // Moves the position back when the bytes read are more than the mark, so the bytes after
          // the mark can be read again.
          if((int)num!=cantidad) stream.Position=stream.Position-(num-cantidad);
        }
      }
      // Copies both fields from def, which by now holds either the detected page or the caller's
      // default.
      codePage=def.codePage; codeSize=def.codeSize;
    }
    ///<summary>
    ///Inicializa otra instancia detectando antes los primeros bytes de (stream) para ver si se ha guardado su firma.
    ///Los bytes leídos que no forman parte de la firma se devuelven al flujo.
    ///</summary>
    ///<param name="stream"> Flujo para analizar </param>
    ///<param name="noZeroSign"> Cierto para buscar la firma aunque la posición del flujo no sea cero </param>
    ///<param name="def"> Identificador de página de códigos que será rescatado como predeterminado en caso de no poder reconocer la firma de codificación </param>
    ///<param name="sign"> Recibe la cantidad de bytes que son la firma del texto </param>
    public unsafe CodePage(Stream stream,bool noZeroSign,CodePage def,out int sign) {
      long num=stream.Position;
      if(noZeroSign || num==0) {
        num=stream.Length-num;
        if(num>1) {
          // sign first holds the number of bytes to read; the detection below overwrites it with
          // the mark length.
          if(num>5) sign=5; else sign=(int)num;
          byte[] arrOrig=new byte[sign];
          num=stream.Read(arrOrig,0,sign);
          fixed(byte* po=arrOrig) def=new CodePage(po,(int)num,def,out sign);
          if((int)num!=sign) stream.Position=stream.Position-(num-sign);
        } else sign=0;
      } else sign=0;
      codePage=def.codePage; codeSize=def.codeSize;
    }

    ///<summary> Inicializa una nueva instancia de esta estructura según la firma de codificación al inicio de un array, o como copia de la página de códigos por defecto. </summary>
    public CodePage(byte[] arr,CodePage def):this(arr,0,arr.Length,def) {}
    ///<summary> Inicializa una nueva instancia de esta estructura según la firma de codificación al inicio de un array, o como copia de la página de códigos por defecto. </summary>
    public CodePage(byte[] arr,CodePage def, out int sign):this(arr,0,arr.Length,def,out sign) {}
    ///<summary> Inicializa una nueva instancia de esta estructura según la firma de codificación al inicio de un array, o como copia de la página de códigos por defecto. </summary>
    public CodePage(byte[] arr,int count,CodePage def):this(arr,0,count,def) {}
    ///<summary> Inicializa una nueva instancia de esta estructura según la firma de codificación al inicio de un array, o como copia de la página de códigos por defecto. </summary>
    public CodePage(byte[] arr,int count,CodePage def, out int sign):this(arr,0,count,def,out sign) {}
    ///<summary> Inicializa una nueva instancia de esta estructura según la firma de codificación al inicio de un array, o como copia de la página de códigos por defecto. </summary>
    public unsafe CodePage(byte[] arr,int index,int count,CodePage def) {
      // Bounds are checked before pinning, so the pointer overload never sees bytes outside the
      // array.
      if(index<0 || count<0 || index+count>arr.Length) throw new ArgumentOutOfRangeException("index,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      // An empty range keeps the default. Pinning an empty array would give no usable pointer.
      if(count!=0) {
        fixed(byte* arrFix=arr) def=new CodePage(arrFix+index,count,def);
      }
      codePage=def.codePage; codeSize=def.codeSize;
    }
    ///<summary> Inicializa una nueva instancia de esta estructura según la firma de codificación al inicio de un array, o como copia de la página de códigos por defecto. </summary>
    public unsafe CodePage(byte[] arr,int index,int count,CodePage def,out int sign) {
      if(index<0 || count<0 || index+count>arr.Length) throw new ArgumentOutOfRangeException("index,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      if(count!=0) {
        fixed(byte* arrFix=arr) def=new CodePage(arrFix+index,count,def,out sign);
      } else sign=0;
      codePage=def.codePage; codeSize=def.codeSize;
    }
    ///<summary> Inicializa una nueva instancia de esta estructura según la firma de codificación en el puntero, o como copia de la página de códigos por defecto. </summary>
    public unsafe CodePage(byte* p,int l,CodePage def) {
      // The checks fall through from the longest mark to the shortest (default, then 4, then 3,
      // then 2), so UTF-32 is tested before UTF-16. The order matters because the UTF-32LE mark
      // starts with FF FE, the same two bytes as the UTF-16LE mark. Multi-byte reads are compared
      // against little-endian constants.
      switch(l) {
      case 2:
        switch(*(char*)p) {
        case PRE_LittleEndian:codeSize=2; codePage=CP_UnicodeLE; return;
        case PRE_BigEndian:    codeSize=2; codePage=CP_UnicodeBE; return;
        default:break;
        }break;
      // UTF-8 mark EF BB BF. The first two bytes, read as a little-endian ushort, give 0xBBEF.
      case 3:if(*(ushort*)p==0xbbef && *(p+2)==0xbf) {
        codeSize=UTF8.codeSize; codePage=CP_UTF8; return;
        }goto case 2;
      // UTF-32LE is FF FE 00 00 and UTF-32BE is 00 00 FE FF. They are read as a single uint, so
      // they compare equal to the PRE_ constants.
      case 4:
        switch(*(uint*)p) {
        case PRE_LittleEndian32: codeSize=4; codePage=CP_Unicode32LE; return;
        case PRE_BigEndian32: codeSize=4; codePage=CP_Unicode32BE; return;
        }
        // UTF-7 mark: bytes 2B 2F 76 followed by one of 38, 39, 2B or 2F. Any other fourth byte
        // falls through to the shorter checks.
        if(*(ushort*)p==0x2f2b && *(p+2)==0x76) {
        switch(*(p+3)) {
        // A 38 followed by 2D as a fifth byte is also UTF-7. Both branches give the same result
        // here, because this overload does not report how long the mark is.
        case 0x38: if(l>4 && *(p+4)==0x2d) goto case 0x2b; else goto case 0x2f;
        case 0x2b:case 0x2f:case 0x39: codeSize=UTF7.codeSize; codePage=CP_UTF7; return;
        }
        }goto case 3;
      // Any length of 5 or more is handled like 4, because the longest mark needs at most 5 bytes.
      // Only a negative length throws.
      default:if(l>=0) goto case 4;
        throw new ArgumentOutOfRangeException("l",l,Errors.NEGATIVE);
      // Zero or one byte cannot hold any mark, so the default is kept.
      case 0:case 1: break;
      }
      codePage=def.codePage; codeSize=def.codeSize;
    }
    ///<summary>
    ///Inicializa otra instancia detectando el prefijo de codificación en (p).
    ///</summary>
    ///<param name="p"> Puntero a los bytes de origen a analizar. </param>
    ///<param name="l"> Cantidad de bytes que mirar. </param>
    ///<param name="def"> Identificador de página de códigos que será rescatado como predeterminado en caso de no poder reconocer la firma de codificación actual </param>
    ///<param name="sign"> Recibirá la cantidad de bytes que ocupa la firma de los bytes </param>
    public unsafe CodePage(byte* p,int l,CodePage def, out int sign) {
      // Same detection as the overload without a sign count, but it also reports how many bytes
      // the mark takes. The stream and array constructors use that count to skip the mark.
      switch(l) {
      case 2:
        switch(*(char*)p) {
        case PRE_LittleEndian:   sign=2; codeSize=2; codePage=CP_UnicodeLE; return;
        case PRE_BigEndian:      sign=2; codeSize=2; codePage=CP_UnicodeBE; return;
        default:break;
        }break;
      case 3:if(*(ushort*)p==0xbbef && *(p+2)==0xbf) {
        sign=3; codeSize=UTF8.codeSize; codePage=CP_UTF8; return;
        }goto case 2;
      case 4:
        switch(*(uint*)p) {
        case PRE_LittleEndian32: sign=4; codeSize=4; codePage=CP_Unicode32LE; return;
        case PRE_BigEndian32:    sign=4; codeSize=4; codePage=CP_Unicode32BE; return;
        }
        if(*(ushort*)p==0x2f2b && *(p+2)==0x76) {
        switch(*(p+3)) {
        // With the optional 2D after 2B 2F 76 38, the mark is 5 bytes long. Without it, this case
        // jumps to the 4-byte result.
        case 0x38: if(l>4 && *(p+4)==0x2d) {
          sign=5; codeSize=UTF7.codeSize; codePage=CP_UTF7; return;
          }goto case 0x2b;
        case 0x2b:case 0x2f:case 0x39:
          sign=4; codeSize=UTF7.codeSize; codePage=CP_UTF7; return;
        }
        }goto case 3;
      default:if(l>=0) goto case 4;
        throw new ArgumentOutOfRangeException("l",l,Errors.NEGATIVE);
      case 0:case 1: break;
      }
      // When no mark is found, sign is 0 and the default code page is copied whole, size included.
      sign=0; codePage=def.codePage; codeSize=def.codeSize;
    }
    #endregion

    #region get
    ///<summary> Identificador de la página de códigos. </summary>
    public int Number {get{return codePage;}}
    ///<summary> máximo tamaño, en bytes, de cada caracter de esta página de códigos. </summary>
    public int MaxSize {get{return codeSize;}}
    ///<summary> Cierto si la página de códigos es válida para usarse en texto. </summary>
    public bool IsSupported {get{return codeSize!=0 && codeSize<16;}}
    ///<summary> Cierto si es la identificador de página de códigos inválido. </summary>
    public bool IsNull {get{return codePage==0 && codeSize==0;}}
    ///<summary> Cierto si la página de códigos es Latin1Ansi. </summary>
    public bool IsLatin1 {get{return codePage==CP_Latin1Ansi;}}
    ///<summary> Cierto si la página de códigos es Ascii. </summary>
    public bool IsAscii {get{return codePage==CP_Ascii;}}
    ///<summary> Cierto si la página de códigos es UTF16LE. </summary>
    public bool IsUnicodeLE {get{return codePage==CP_UnicodeLE;}}
    ///<summary>
    ///Cierto si cada caracter de esta página de códigos se codifica con una cantidad fija de bytes:
    ///las páginas de códigos de un byte por carácter, UTF16 y UTF32.
    ///</summary>
    public bool IsFixedSize {
      get{
        // Every page with 1 byte per character is fixed size. Among wider pages, only UTF-16 and
        // UTF-32 are; multi-byte pages such as UTF-8 are not.
        if(codeSize==1) return true;
        else switch(codePage) {
        case CP_UnicodeLE:case CP_UnicodeBE:
        case CP_Unicode32LE:case CP_Unicode32BE:return true;
        default:return false;
        }
      }
    }
    ///<summary> Tamaño en bytes de la firma de codificación con este código de página. </summary>
    public int SignSize {
      get{
        // Mark lengths: UTF-16 2, UTF-8 3, UTF-32 and UTF-7 4. The optional fifth UTF-7 byte is
        // never counted here or written by SignCP.
        switch(codePage) {
        case CP_UnicodeLE:case CP_UnicodeBE: return 2;
        case CP_UTF8: return 3;
        case CP_Unicode32LE:case CP_Unicode32BE:case CP_UTF7: return 4;
        default: return 0;
        }
      }
    }
    #endregion

    #region opers
    ///<summary> Indica si objetos son iguales. </summary>
    ///<param name="a"> vale. </param>
    ///<param name="b"> vale. </param>
    public static bool operator==(CodePage a,CodePage b) {return a.codePage==b.codePage;}
    ///<summary> Indica si objetos son distintos. </summary>
    ///<param name="a"> vale. </param>
    ///<param name="b"> vale. </param>
    public static bool operator!=(CodePage a,CodePage b) {return a.codePage!=b.codePage;}
    ///<summary> Indica si (a) es superior a (b). </summary>
    ///<param name="a"> vale. </param>
    ///<param name="b"> vale. </param>
    public static bool operator>(CodePage a,CodePage b) {return a.codePage>b.codePage;}
    ///<summary> Indica si (a) es inferior a (b). </summary>
    ///<param name="a"> vale. </param>
    ///<param name="b"> vale. </param>
    public static bool operator<(CodePage a,CodePage b) {return a.codePage<b.codePage;}
    ///<summary> Indica si (a) es superior o igual a (b). </summary>
    ///<param name="a"> vale. </param>
    ///<param name="b"> vale. </param>
    public static bool operator>=(CodePage a,CodePage b) {return a.codePage>=b.codePage;}
    ///<summary> Indica si (a) es inferior o igual a (b). </summary>
    ///<param name="a"> vale. </param>
    ///<param name="b"> vale. </param>
    public static bool operator<=(CodePage a,CodePage b) {return a.codePage<=b.codePage;}

    public override bool Equals(object obj) {
      return (obj is CodePage && codePage==((CodePage)obj).codePage);
    }
    /// <summary>
    /// The hash is the page number, so it matches the equality above.
    /// </summary>
    public override int GetHashCode() {return codePage;}
    public int CompareTo(CodePage other) {
      if(codePage>other.codePage) return 1;
      else if(codePage!=other.codePage) return -1;
      else return 0;
    }
    public bool Equals(CodePage other) {return codePage==other.codePage;}
    #endregion

    #region sign
    ///<summary> Escribe la firma con el descriptor de la página de códigos. </summary>
    public unsafe int SignCP(Stream stream,bool noZeroSign) {
      // Writes the mark only at the start of the stream, unless noZeroSign is set. Returns the
      // number of bytes written, or 0 if no mark was written or the page has none.
      if(noZeroSign || stream.Position==0) {
        switch(codePage) {
        case CP_UnicodeLE: {
          byte[] arrDest=new byte[2];
          // The short is stored in host byte order. On little-endian machines 0xFEFF becomes FF
          // FE, the UTF-16LE mark.
          fixed(byte* pd=arrDest) *(short*)pd=unchecked((short)0xfeff);
          stream.Write(arrDest,0,2); return 2;
        }case CP_UnicodeBE: {
          byte[] arrDest=new byte[2];
          fixed(byte* pd=arrDest) *(short*)pd=unchecked((short)0xfffe);
          stream.Write(arrDest,0,2); return 2;
        }case CP_UTF8: {
          byte[] arrDest=new byte[3];
          fixed(byte* pd=arrDest) {*(short*)pd=unchecked((short)0xbbef); *(sbyte*)(pd+2)=unchecked((sbyte)0xbf);}
          stream.Write(arrDest,0,3); return 3;
        }case CP_UTF7: {
          byte[] arrDest=new byte[4];
          // 0x38762F2B stored little-endian gives 2B 2F 76 38, the 4-byte UTF-7 mark.
          fixed(byte* pd=arrDest) {*(int*)pd=0x38762f2b;}
          stream.Write(arrDest,0,4); return 4;
        }case CP_Unicode32LE: {
          byte[] arrDest=new byte[4];
          fixed(byte* pd=arrDest) *(int*)pd=(int)PRE_LittleEndian32;
          stream.Write(arrDest,0,4); return 4;
        }case CP_Unicode32BE: {
          byte[] arrDest=new byte[4];
          fixed(byte* pd=arrDest) *(int*)pd=unchecked((int)PRE_BigEndian32);
          stream.Write(arrDest,0,4); return 4;
        }
        }
      }
      return 0;
    }
    ///<summary> Escribe la firma con el descriptor de la página de códigos. </summary>
    public unsafe int SignCP(byte* p,int l) {
      // Writes the mark only if l leaves room for all of it. Otherwise nothing is written and 0 is
      // returned, so a short buffer never gets a partial mark.
      switch(codePage) {
      case CP_UnicodeLE:
        if(l>1) {
          *(short*)p=unchecked((short)0xfeff); return 2;
        }else return 0;
      case CP_UnicodeBE:
        if(l>1) {
          *(short*)p=unchecked((short)0xfffe); return 2;
        }else return 0;
      case CP_UTF8: if(l>2) {
        *(short*)p=unchecked((short)0xbbef); *(sbyte*)(p+2)=unchecked((sbyte)0xbf); return 3;
        }else return 0;
      case CP_UTF7: if(l>3) {
        *(int*)p=0x38762f2b; return 4;
        }else return 0;
      case CP_Unicode32LE:
        if(l>3) {
          *(int*)p=(int)PRE_LittleEndian32; return 4;
        }else return 0;
      case CP_Unicode32BE:
        if(l>3) { *(int*)p=unchecked((int)PRE_BigEndian32); return 4;
        }else return 0;
      default: return 0;
      }
    }
    #endregion

    #region itemTo
    ///<summary>
    ///Asegura que esta instancia representa a una página de códigos que se puede usar, provocando lanzamientos de excepciones
    ///que exponen mensajes de error adecuados a lo que le pasa a esta clase.
    ///Todos los códigos que no representan a páginas de códigos llaman directemente a la API del sistema, lo que provocaría
    ///excepciones con mensajes ilegibles si no tuvieran sentido para que el usuario final pudiera interpretarlos.
    ///</summary>
    internal void ThrowIfUnSupported() {
      // Fails early with a readable message, before any call to the system API with a page it
      // would reject.
      if(!IsSupported) throw new InvalidOperationException(Texts.Format(Errors.FMT_CP_UNSUPPORTED,codePage));
    }
    ///<summary> Comprueba el error, y si procede lanza excepción. </summary>
    ///<param name="allowIB"> Cierto para no lanzar excepción si el destino es insuficiente </param>
    private static void errorWCMB(bool allowIB) {
      int lastError=Marshal.GetLastWin32Error();
      // 87 is ERROR_INVALID_PARAMETER, 122 ERROR_INSUFFICIENT_BUFFER, 1004 ERROR_INVALID_FLAGS,
      // 1113 ERROR_NO_UNICODE_TRANSLATION. Only the short-buffer code can be ignored, and only
      // when allowIB is set.
      switch(lastError) {
      case 87:throw new ExternalException(Errors.INVALID_PARAMETER,lastError);
      case 122:
          if(allowIB) return;
          else throw new ArgumentOutOfRangeException("pd",Errors.DEST_MINOR);
      case 1004:throw new ExternalException(Errors.INVALID_COMBINATION,lastError);
      case 1113:throw new ExternalException(Errors.CP_NO_UNI_TRANS,lastError);
      default:throw new ExternalException(Errors.UNEXPECTED,lastError);
      }
    }
    ///<summary>
    ///Traspasa de Caracteres Unicode a la codificación de esta página de códigos.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="noBestFitChar"> Gestión de símbolo poco óptimo </param>
    ///<param name="strOrig"> Cadena origen </param>
    ///<param name="arrDest"> array destino </param>
    public unsafe int CharsToBytes(bool noBestFitChar,string strOrig,byte[] arrDest) {
      return CharsToBytes(noBestFitChar,strOrig,arrDest,null,null,false);
    }
    ///<summary>
    ///Traspasa de Caracteres Unicode a la codificación de esta página de códigos.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="noBestFitChar"> Gestión de símbolo poco óptimo </param>
    ///<param name="strOrig"> Cadena origen </param>
    ///<param name="arrDest"> array destino </param>
    ///<param name="def"> Bandera de fallo de traspaso </param>
    ///<param name="rep"> Bandera informada si hay fallo </param>
    ///<param name="allowIB"> Cierto para truncar, sin excepción, si no hay espacio suficiente en destino </param>
    public unsafe int CharsToBytes(
      bool noBestFitChar,string strOrig,byte[] arrDest,
      char* def,int* rep,bool allowIB
    ) {
      // A null or empty string converts to 0 bytes and clears the replacement flag. The
      // destination is not checked in that case.
      int cantidad=(strOrig==null)?0:strOrig.Length;
      if(cantidad==0) {
        // The flag is written only if it is not already 0.
        if(rep!=null && (*rep)!=0) (*rep)=0;
        return 0;
      }else {
        int cantDestBa=arrDest.Length;
        // An empty destination with text to convert gives 0 when truncation is allowed; otherwise
        // it throws.
        if(cantDestBa==0) {
          if(allowIB) {
            if(rep!=null && (*rep)!=0) (*rep)=0;
            return 0;
          }else throw new ArgumentOutOfRangeException("arrDest",Errors.ARRAY_EMPTY);
        }else fixed(char* pi=strOrig) fixed(byte* pd=arrDest) return CharsToBytes(noBestFitChar,pi,cantidad,pd,cantDestBa,def,rep,allowIB);
      }
    }
    ///<summary>
    ///Traspasa de Caracteres Unicode a la codificación de esta página de códigos.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="noBestFitChar"> Gestión de símbolo poco óptimo </param>
    ///<param name="arrOrig"> array origen </param>
    ///<param name="arrDest"> array destino </param>
    public unsafe int CharsToBytes(bool noBestFitChar,char[] arrOrig,byte[] arrDest) {
      return CharsToBytes(noBestFitChar,arrOrig,arrDest,null,null,false);
    }
    ///<summary>
    ///Traspasa de Caracteres Unicode a la codificación de esta página de códigos.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="noBestFitChar"> Gestión de símbolo poco óptimo </param>
    ///<param name="arrOrig"> array origen </param>
    ///<param name="arrDest"> array destino </param>
    ///<param name="def"> Bandera de fallo de traspaso </param>
    ///<param name="rep"> Bandera informada si hay fallo </param>
    ///<param name="allowIB"> Cierto para truncar, sin excepción, si no hay espacio suficiente en destino </param>
    public unsafe int CharsToBytes(
      bool noBestFitChar,char[] arrOrig,byte[] arrDest,
      char* def,int* rep,bool allowIB
    ) {
      int cantOrigCh=arrOrig.Length;
      if(cantOrigCh==0) {
        if(rep!=null && (*rep)!=0) (*rep)=0;
        return 0;
      }else {
        int cantDestBa=arrDest.Length;
        if(cantDestBa==0) {
          if(allowIB) {
            if(rep!=null && (*rep)!=0) (*rep)=0;
            return 0;
          }else throw new ArgumentOutOfRangeException("arrDest",Errors.ARRAY_EMPTY);
        }else fixed(char* pi=arrOrig) fixed(byte* pd=arrDest) return CharsToBytes(noBestFitChar,pi,cantOrigCh,pd,cantDestBa,def,rep,allowIB);
      }
    }
    ///<summary>
    ///Traspasa de Caracteres Unicode a la codificación de esta página de códigos.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="noBestFitChar"> Gestión de símbolo poco óptimo </param>
    ///<param name="strOrig"> Cadena origen </param>
    ///<param name="origIndex"> Posición de inicio en la cadena origen </param>
    ///<param name="charsCount"> Cantidad de caracteres en (strOrig) a convertir </param>
    ///<param name="arrDest"> array destino </param>
    ///<param name="destIndex"> Posición de inicio en array destino </param>
    ///<param name="bytesCount"> Cantidad de bytes en (arrDest) soportados </param>
    public unsafe int CharsToBytes(
      bool noBestFitChar,string strOrig,int origIndex,int charsCount,
      byte[] arrDest,int destIndex,int bytesCount
    ) {
      return CharsToBytes(noBestFitChar,strOrig,origIndex,charsCount,arrDest,destIndex,bytesCount,null,null,false);
    }
    ///<summary>
    ///Traspasa de Caracteres Unicode a la codificación de esta página de códigos.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="noBestFitChar"> Gestión de símbolo poco óptimo </param>
    ///<param name="strOrig"> Cadena origen </param>
    ///<param name="origIndex"> Posición de inicio en la cadena origen </param>
    ///<param name="charsCount"> Cantidad de caracteres en (strOrig) a convertir </param>
    ///<param name="arrDest"> array destino </param>
    ///<param name="destIndex"> Posición de inicio en array destino </param>
    ///<param name="bytesCount"> Cantidad de bytes en (arrDest) soportados </param>
    ///<param name="def"> Bandera de fallo de traspaso </param>
    ///<param name="rep"> Bandera informada si hay fallo </param>
    ///<param name="allowIB"> Cierto para truncar, sin excepción, si no hay espacio suficiente en destino </param>
    public unsafe int CharsToBytes(
      bool noBestFitChar,string strOrig,int origIndex,int charsCount,
      byte[] arrDest,int destIndex,int bytesCount,
      char* def,int* rep,bool allowIB
    ) {
      // The source range is checked before the empty case, so an invalid index throws even when
      // charsCount is 0.
      if(origIndex<0 || charsCount<0 || origIndex+charsCount>strOrig.Length)
        throw new ArgumentOutOfRangeException("origIndex,charsCount",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      // With nothing to convert, the destination range is never checked.
      if(charsCount==0) {
        if(rep!=null && (*rep)!=0) (*rep)=0;
        return 0;
      }else if(destIndex<0 || bytesCount<0 || destIndex+bytesCount>arrDest.Length)
        throw new ArgumentOutOfRangeException("destIndex,bytesCount",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      else if(bytesCount==0) {
        if(allowIB) {
          if(rep!=null && (*rep)!=0) (*rep)=0;
          return 0;
        }else throw new ArgumentOutOfRangeException("bytesCount",Errors.MINOR_ONE);
      }else fixed(char* pi=strOrig) fixed(byte* pd=arrDest) return CharsToBytes(noBestFitChar,pi+origIndex,charsCount,pd+destIndex,bytesCount,def,rep,allowIB);
    }
    ///<summary>
    ///Traspasa de Caracteres Unicode a la codificación de esta página de códigos.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="noBestFitChar"> Gestión de símbolo poco óptimo </param>
    ///<param name="arrOrig"> array origen </param>
    ///<param name="origIndex"> Posición de inicio en array origen </param>
    ///<param name="charsCount"> Cantidad de caracteres en (arrOrig) a convertir </param>
    ///<param name="arrDest"> array destino </param>
    ///<param name="destIndex"> Posición de inicio en array destino </param>
    ///<param name="bytesCount"> Cantidad de bytes en (arrDest) soportados </param>
    public unsafe int CharsToBytes(
      bool noBestFitChar,char[] arrOrig,int origIndex,int charsCount,
      byte[] arrDest,int destIndex,int bytesCount
    ) {
      return CharsToBytes(noBestFitChar,arrOrig,origIndex,charsCount,arrDest,destIndex,bytesCount,null,null,false);
    }
    ///<summary>
    ///Traspasa de Caracteres Unicode a la codificación de esta página de códigos.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="noBestFitChar"> Gestión de símbolo poco óptimo </param>
    ///<param name="arrOrig"> array origen </param>
    ///<param name="origIndex"> Posición de inicio en array origen </param>
    ///<param name="charsCount"> Cantidad de caracteres en (arrOrig) a convertir </param>
    ///<param name="arrDest"> array destino </param>
    ///<param name="destIndex"> Posición de inicio en array destino </param>
    ///<param name="bytesCount"> Cantidad de bytes en (arrDest) soportados </param>
    ///<param name="def"> Bandera de fallo de traspaso </param>
    ///<param name="rep"> Bandera informada si hay fallo </param>
    ///<param name="allowIB"> Cierto para truncar, sin excepción, si no hay espacio suficiente en destino </param>
    public unsafe int CharsToBytes(
      bool noBestFitChar,char[] arrOrig,int origIndex,int charsCount,
      byte[] arrDest,int destIndex,int bytesCount,
      char* def,int* rep,bool allowIB
    ) {
      if(origIndex<0 || charsCount<0 || origIndex+charsCount>arrOrig.Length)
        throw new ArgumentOutOfRangeException("origIndex,charsCount",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      if(charsCount==0) {
        if(rep!=null && (*rep)!=0) (*rep)=0;
        return 0;
      }else if(destIndex<0 || bytesCount<0 || destIndex+bytesCount>arrDest.Length)
        throw new ArgumentOutOfRangeException("destIndex,bytesCount",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      else if(bytesCount==0) {
        if(allowIB) {
          if(rep!=null && (*rep)!=0) (*rep)=0;
          return 0;
        }else throw new ArgumentOutOfRangeException("bytesCount",Errors.MINOR_ONE);
      }else fixed(char* pi=arrOrig) fixed(byte* pd=arrDest) return CharsToBytes(noBestFitChar,pi+origIndex,charsCount,pd+destIndex,bytesCount,def,rep,allowIB);
    }
    ///<summary>
    ///Traspasa de Caracteres Unicode a la codificación de esta página de códigos.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="noBestFitChar"> Gestión de símbolo poco óptimo </param>
    ///<param name="po"> Puntero a los caracteres de origen </param>
    ///<param name="lo"> Cantidad de caracteres guardados a partir de (po) </param>
    ///<param name="pd"> Puntero a una posición libre de destino </param>
    ///<param name="ld"> Cantidad de bytes libres a partir de la posición de (pd) </param>
    public unsafe int CharsToBytes(bool noBestFitChar,char* po,int lo,byte* pd,int ld) {
      return CharsToBytes(noBestFitChar,po,lo,pd,ld,null,null,false);
    }
    ///<summary> Traspasa caracteres Unicode a Ascii, sustituyendo por (def) los que no son de 7 bits. </summary>
    ///<param name="po"> Puntero a los caracteres de origen </param>
    ///<param name="lo"> Cantidad de caracteres guardados a partir de (po) </param>
    ///<param name="pd"> Puntero a una posición libre de destino </param>
    ///<param name="ld"> Cantidad de bytes libres a partir de la posición de (pd) </param>
    ///<param name="allowIB"> Cierto para truncar, sin excepción, si no hay espacio suficiente en destino </param>
    ///<param name="def"> Byte de sustitución </param>
    ///<param name="rep"> Bandera informada si hay sustitución </param>
    private static unsafe int wcToMBAsc(char* po,int lo,byte* pd,int ld,bool allowIB,byte def,int* rep) {
      // With too little room and allowIB set, only the first ld characters are converted. Example:
      // lo 10, ld 6 writes 6 bytes and returns 6.
      if(ld<lo) {
        if(!allowIB) throw new ArgumentOutOfRangeException("ld",ld,Errors.DEST_MINOR);
        lo=ld;
      }
      ld=0;
      char c;
      // The first loop only runs until the first character above 127. There it writes def, sets
      // the flag and leaves; the second loop goes on without touching the flag. Example: "añb"
      // with def '?' gives 61 3F 62 and sets the flag once.
      if(rep!=null) {
        do {
          c=po[ld];
          if(c>127) {
            pd[ld++]=def;
            (*rep)=1;
            break;
          }else pd[ld]=(byte)c;
        }while(++ld!=lo);
      }
      // Also converts everything when rep is null, or resumes where the first loop stopped.
      while(ld!=lo) {
        c=po[ld];
        if(c>127) pd[ld]=def;
        else pd[ld]=(byte)c;
        ld++;
      }
      return lo;
    }
    #endregion

    #region toChars
    ///<summary> Copia bytes UTF16, invirtiendo el orden de cada par si la página de códigos es UTF16BE. </summary>
    ///<param name="po"> Puntero a los bytes de origen </param>
    ///<param name="lo"> Cantidad de bytes guardados a partir de (po) </param>
    ///<param name="pd"> Puntero a una posición libre de destino </param>
    ///<param name="ld"> Cantidad de bytes libres a partir de la posición de (pd) </param>
    ///<param name="allowIB"> Cierto para truncar, sin excepción, si no hay espacio suficiente en destino </param>
    private unsafe int mbUni(byte* po,int lo,byte* pd,int ld,bool allowIB) {
      // When truncating, the byte count is rounded down to an even number, so half a UTF-16
      // character is never copied. Example: ld 7 copies 6 bytes.
      if(ld<lo) {
        if(!allowIB) throw new ArgumentOutOfRangeException("ld",ld,Errors.DEST_MINOR);
        if((ld&1)!=0) lo=ld-1;
        else lo=ld;
      }
      // UTF-16LE needs no change: the bytes are already in the in-memory char layout.
      if(codePage==CP_UnicodeLE) {
        Mem.General.Move(po,pd,lo);
        return lo;
      }
      int sig;
      ld=0;
      // Separate paths for different buffers and the same buffer. When converting in place, the
      // byte is kept in tmp before the swap.
      if(po!=pd) {
        do {
          sig=ld+1;
          pd[ld]=po[sig]; pd[sig]=po[ld];
          ld+=2;
        }while(ld!=lo);
      }else {
        byte tmp;
        do {
          sig=ld+1;
          tmp=pd[ld]; pd[ld]=po[sig]; pd[sig]=tmp;
          ld+=2;
        }while(ld!=lo);
      }
      return lo;
    }
    ///<summary> Convierte bytes UTF32 a caracteres Unicode de 16 bits. </summary>
    ///<param name="po"> Puntero a los bytes de origen </param>
    ///<param name="lo"> Cantidad de bytes guardados a partir de (po) </param>
    ///<param name="pd"> Puntero a una posición libre de destino </param>
    ///<param name="ld"> Cantidad de caracteres libres a partir de la posición de (pd) </param>
    ///<param name="allowIB"> Cierto para truncar, sin excepción, si no hay espacio suficiente en destino </param>
    private unsafe int mbToWC32(byte* po,int lo,char* pd,int ld,bool allowIB) {
      // Bytes become UTF-32 units. A trailing incomplete unit is dropped. Example: 10 bytes give 2
      // characters.
      lo>>=2;
      if(ld<lo) {
        if(!allowIB) throw new ArgumentOutOfRangeException("ld",ld,Errors.DEST_MINOR);
        lo=ld;
      }
      ld=0;
      if(codePage==CP_Unicode32LE) {
        int* pi=(int*)po;
        do {
          // Only the low 16 bits of each unit are kept. Values above FFFF do not become surrogate
          // pairs.
          pd[ld]=(char)(*(ushort*)(pi+ld));
          ld++;
        }while(ld!=lo);
      }else {
        byte* pdBy=(byte*)pd;
        do {
          // For UTF-32BE the low 16 bits are the last two bytes of each group of 4. Example: 00 00
          // 00 41 gives the char 0041 (bytes 41 00).
          po+=4;
          pdBy[ld<<1]    =*(po-1);
          pdBy[(ld<<1)+1]=*(po-2);
          ld++;
        }while(ld!=lo);
      }
      return lo;
    }
    ///<summary> Convierte byte a Caracteres Unicode </summary>
    ///<param name="arrOrig"> array origen </param>
    ///<param name="arrDest"> array destino </param>
    public unsafe int BytesToChars(byte[] arrOrig,char[] arrDest) {
      return BytesToChars(arrOrig,arrDest,false);
    }
    ///<summary> Convierte byte a Caracteres Unicode </summary>
    ///<param name="arrOrig"> array </param>
    ///<param name="arrDest"> array destino </param>
    ///<param name="allowIB"> Cierto para truncar, sin excepción, si no hay espacio suficiente en destino </param>
    public unsafe int BytesToChars(byte[] arrOrig,char[] arrDest,bool allowIB) {
      // An empty source gives 0 before the destination is checked.
      int cantOrigBa=arrOrig.Length;
      if(cantOrigBa==0) return 0;
      else {
        int cantOrigCh=arrDest.Length;
        if(cantOrigCh==0) {
          if(allowIB) return 0;
         else throw new ArgumentOutOfRangeException("arrDest",Errors.ARRAY_EMPTY);
        }else fixed(byte* pi=arrOrig) fixed(char* pd=arrDest) return BytesToChars(pi,cantOrigBa,pd,cantOrigCh,allowIB);
      }
    }
    ///<summary> Convierte byte a Caracteres Unicode </summary>
    ///<param name="arrOrig"> array </param>
    ///<param name="origIndex"> Posición de inicio en array origen de bytes </param>
    ///<param name="bytesCount"> Cantidad de bytes a convertir </param>
    ///<param name="arrDest"> array destino </param>
    ///<param name="destIndex"> Posición de inicio en array destino </param>
    ///<param name="charsCount"> Cantidad de caracteres en (arrDest) soportados </param>
    public int BytesToChars(byte[] arrOrig,int origIndex,int bytesCount,char[] arrDest,int destIndex,int charsCount) {
      return BytesToChars(arrOrig,origIndex,bytesCount,arrDest,destIndex,charsCount,false);
    }
    ///<summary> Convierte byte a Caracteres Unicode </summary>
    ///<param name="arrOrig"> array </param>
    ///<param name="origIndex"> Posición de inicio en array origen de bytes </param>
    ///<param name="bytesCount"> Cantidad de bytes a convertir </param>
    ///<param name="arrDest"> array destino </param>
    ///<param name="destIndex"> Posición de inicio en array destino </param>
    ///<param name="charsCount"> Cantidad de caracteres en (arrDest) soportados </param>
    ///<param name="allowIB"> Cierto para truncar, sin excepción, si no hay espacio suficiente en destino </param>
    public unsafe int BytesToChars(byte[] arrOrig,int origIndex,int bytesCount,char[] arrDest,int destIndex,int charsCount,bool allowIB) {
      if(origIndex<0 || bytesCount<0 || origIndex+bytesCount>arrOrig.Length)
        throw new ArgumentOutOfRangeException("origIndex,destIndex",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      if(bytesCount==0) return 0;
      else if(destIndex<0 || charsCount<0 || destIndex+charsCount>arrDest.Length)
        throw new ArgumentOutOfRangeException("destIndex,destIndex",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      else if(charsCount==0) {
        if(allowIB) return 0;
        throw new ArgumentOutOfRangeException("charsCount",Errors.MINOR_ONE);
      }else fixed(byte* pi=arrOrig) fixed(char* pd=arrDest) return BytesToChars(pi+origIndex,bytesCount,pd+destIndex,charsCount,allowIB);
    }
    ///<summary> Convierte byte a Caracteres Unicode </summary>
    ///<param name="po"> Puntero a los bytes codificados </param>
    ///<param name="lo"> Cantidad de bytes guardados a partir de (po) </param>
    ///<param name="pd"> Puntero a una posición libre de destino </param>
    ///<param name="ld"> Cantidad de caracteres libres a partir de la posición de (pd) </param>
    public unsafe int BytesToChars(byte* po,int lo,char* pd,int ld) {
      return BytesToChars(po,lo,pd,ld,false);
    }
    #endregion

    #region one
    ///<summary> Transforma un carácter Unicode en el valor que lo codifica en esta página de códigos, o -1 si no tiene representación exacta. </summary>
    ///<param name="c"> Carácter origen </param>
    ///<param name="noBestFitChar"> Gestión de símbolo poco óptimo </param>
    public unsafe int CharToInt(char c,bool noBestFitChar) {
      // UTF-16 and UTF-32 return the code unit directly, byte-swapped for the big-endian forms,
      // with no system call.
      switch(codePage) {
      case CP_UnicodeLE:case CP_Unicode32LE:return c;
      case CP_UnicodeBE:return Mem.Numerics.Invert((ushort)c);
      case CP_Unicode32BE:return Mem.Numerics.Invert((int)c);
      // The system rejects any conversion flag for these pages, so the no-best-fit request is
      // dropped. They are converted with flags set to 0.
      case CP_Symbol:
      case 50220:case 50221:case 50222:case 50225:case 50227:case 50229:
      case 52936:case 54936:
      case 57002:case 57003:case 57004:case 57005:case 57006:
      case 57007:case 57008:case 57009:case 57010:case 57011:
      case CP_UTF7:case CP_UTF8:
        noBestFitChar=false;//estas páginas de códigos no admiten banderas
        break;
      case CP_Ascii:
        // 7-bit ASCII maps 0–127 to itself. A higher character gives -1 when no best fit is
        // wanted; otherwise it goes to the system.
        if(c<128) return c;
        else if(noBestFitChar) return -1;
        break;
      case CP_Latin1Ansi:
        // In 1252, only 128–159 differ from Unicode code points, so the rest of 0–255 maps
        // directly.
        if(c<256) {
          if(c<128 || c>159) return c;
        }
        break;
      }
      ThrowIfUnSupported();
      int conDef=0,result=0;
      // Converts one character into a 4-byte int. If the system used the default character, the
      // result is -1 instead of a value.
      if(wideCharToMultiByte(codePage,noBestFitChar?NO_BEST_FIT_CHARS:0,&c,1,(byte*)&result,4,null,(codePage==CP_UTF7 || codePage==CP_UTF8)?null:&conDef)==0) errorWCMB(false);
      if(conDef!=0) return -1;
      return result;
    }
    ///<summary>
    ///Transforma un valor de esta página de códigos en carácter Unicode.
    ///</summary>
    ///<param name="c"> Carácter de entrada </param>
    public unsafe char IntToChar(int c) {
      switch(codePage) {
      // The UTF cases undo the byte swap done by CharToInt. ASCII keeps only the low 7 bits.
      case CP_UnicodeLE:case CP_Unicode32LE:return (char)c;
      case CP_UnicodeBE:return (char)Mem.Numerics.Invert((ushort)c);
      case CP_Unicode32BE:return (char)Mem.Numerics.Invert(c);
      case CP_Ascii:return (char)(c&127);
      case CP_Latin1Ansi:
        // 1252 values outside 128–159 match Unicode. Those 32 values are passed to the system.
        if(c<128 || c>159) return (char)(c&255);
        break;
      }
      ThrowIfUnSupported();
      int result=0;
      // The input length depends on the value: under 0x100 is 1 byte, under 0x10000 is 2,
      // otherwise 4. Example: 0x82A0 is passed as 2 bytes.
      if(multiByteToWideChar(codePage,0,(byte*)&c,(c&0xffffff00)==0?1:((c&0xffff0000)==0?2:4),(char*)&result,2)==0) errorWCMB(false);
      return (char)result;
    }
    #endregion

    #region strLen
    ///<summary>
    ///Calcula la cantidad en bytes que mide una cadena codificada terminada en nulo.
    ///</summary>
    ///<param name="p"> Puntero de entrada de caracteres codificados </param>
    ///<param name="maxBytes"> Máxima cantidad de bytes a computar (no caracteres). Útil en caso de no estar seguro de que p tenga un byte nulo </param>
    public unsafe int StrLen(byte* p,int maxBytes) {
      // Single-byte pages count up to the first zero byte. Fixed pages wider than 1 byte look for
      // a zero unit of their own width.
      if(codeSize!=1) {
        ThrowIfUnSupported();
        if(IsFixedSize) {
          int bytes=MaxSize;
          // maxBytes is turned into whole units and the result back into bytes. Example: UTF-16
          // with maxBytes 11 looks at 5 units, and 3 units before the zero give 6.
          return bytes*Mem.Comp.StrLen(bytes,(void*)p,maxBytes/bytes);
        }
      }
      return Mem.Comp.StrLen(p,maxBytes);
    }
    ///<summary>
    ///Calcula la cantidad en bytes que mide una cadena codificada terminada en nulo.
    ///</summary>
    ///<param name="p"> Puntero de entrada de caracteres codificados </param>
    public unsafe int StrLen(byte* p) {
      // In this overload the check for a usable page comes after the fixed-size case, so UTF-16
      // and UTF-32 skip it.
      if(codeSize!=1) {
        if(IsFixedSize) {
          int bytes=MaxSize;
          return bytes*Mem.Comp.StrLen(bytes,(void*)p);
        }
        ThrowIfUnSupported();
      }
      return Mem.Comp.StrLen(p);
    }
    ///<summary> Calcula la cantidad de bytes necesarios para escribir (chars) caracteres. </summary>
    public int CalcMaxBytes(int chars) {
      int max=MaxSize;
      // Gives 0 when the count or size is rejected by the check. Otherwise characters times
      // maximum size, e.g. 10 chars in UTF-8 (size 3) gives 30.
      if(!Util.CheckParams(false,false,chars,max)) return 0;
      else return chars*max;
    }
    ///<summary> Calcula la cantidad de bytes necesarios para traspasar a esta codificación esta cadena Unicode. </summary>
    public unsafe int CalcMaxBytes(string str,bool exact) {
      int chars=(str==null)?0:str.Length;
      int max=MaxSize;
      if(!Util.CheckParams(false,false,chars,max)) return 0;
      else if(!exact || IsFixedSize) return chars*max;
      else fixed(char* pb=str) return CharsToBytes(false,pb,chars,null,0,null,null,false);
    }
    ///<summary> Calcula la cantidad de bytes necesarios para traspasar a esta codificación la parte de esta cadena Unicode en las posiciones (index) a (index+count-1). </summary>
    public unsafe int CalcMaxBytes(string str,int index,int count,bool exact) {
      if(index<0 || count<0 || index+count>str.Length)
        throw new ArgumentOutOfRangeException("index,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      int max=MaxSize;
      if(!Util.CheckParams(false,false,count,max)) return 0;
      else if(!exact || IsFixedSize) return count*max;
      else fixed(char* pb=str) return CharsToBytes(false,pb+index,count,null,0,null,null,false);
    }
    ///<summary> Calcula la cantidad de bytes necesarios para escribir (l) caracteres, o la cadena terminada en nulo si (l) es -1. Si se marca (exact), calcula la cantidad de bytes real requerida para el traspaso. </summary>
    public unsafe int CalcMaxBytes(char* p,int l,bool exact) {
      // -1 means the text ends at the first zero char.
      if(l==-1) l=Mem.Comp.StrLen(p);
      int max=MaxSize;
      if(!Util.CheckParams(false,false,l,max)) return 0;
      else if(!exact || IsFixedSize) return l*max;
      else return CharsToBytes(false,p,l,null,0,null,null,false);
    }
    #endregion

    #region maxBytes
    ///<summary> Calcula la cantidad de bytes necesarios para escribir, en esta página de códigos, los caracteres del array. Si se marca (exact), calcula la cantidad de bytes real requerida para el traspaso. </summary>
    public unsafe int CalcMaxBytes(char[] arr,bool exact) {
      int chars=arr.Length;
      int max=MaxSize;
      if(!Util.CheckParams(false,false,chars,max)) return 0;
      else if(!exact || IsFixedSize) return chars*max;
      else fixed(char* pb=arr) return CharsToBytes(false,pb,chars,null,0,null,null,false);
    }
    ///<summary> Calcula la cantidad de bytes necesarios para traspasar la parte de este array en las posiciones (index) a (index+count-1). Si se marca (exact), calcula la cantidad de bytes real requerida para el traspaso. </summary>
    public unsafe int CalcMaxBytes(char[] arr,int index,int count,bool exact) {
      if(index<0 || count<0 || index+count>arr.Length)
        throw new ArgumentOutOfRangeException("index,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      int max=MaxSize;
      if(!Util.CheckParams(false,false,count,max)) return 0;
      else if(!exact || IsFixedSize) return count*max;
      else fixed(char* pb=arr) return CharsToBytes(false,pb+index,count,null,0,null,null,false);
    }
    #endregion
    #region maxChars
    ///<summary> Calcula la cantidad máxima de caracteres que pueden guardarse en (bytes) bytes según esta codificación. </summary>
    public int CalcMaxChars(int bytes) {
      int max=MaxSize;
      // For variable pages, the byte count itself is the upper bound, since each character takes
      // at least one byte. Fixed pages divide by the size, e.g. 10 bytes of UTF-32 hold 2
      // characters.
      if(!Util.CheckParams(bytes,false,true,max)) {if(bytes==0 || IsFixedSize) return 0;
      }else if(max!=1 && IsFixedSize) return bytes/max;
      return bytes;
    }
    ///<summary> Calcula la cantidad de caracteres guardados en este array según esta codificación. Si se marca (exact), calcula la cantidad real. </summary>
    public unsafe int CalcMaxChars(byte[] arr,bool exact) {
      int bytes=arr.Length;
      int max=MaxSize;
      if(!Util.CheckParams(bytes,false,true,max)) {if(bytes==0 || IsFixedSize) return 0;
      }else if(IsFixedSize) return max==1?bytes:bytes/max;
      if(!exact) return bytes;
      else fixed(byte* pi=arr) return BytesToChars(pi,bytes,null,0,false);
    }
    ///<summary> Calcula la cantidad de caracteres guardados en este array según esta codificación desde las posiciones (index) a (index+count-1). Si se marca (exact), calcula la cantidad real. </summary>
    public unsafe int CalcMaxChars(byte[] arr,int index,int count,bool exact) {
      if(index<0 || count<0 || index+count>arr.Length)
        throw new ArgumentOutOfRangeException("index,count",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      int max=MaxSize;
      if(!Util.CheckParams(count,false,true,max)) {if(count==0 || IsFixedSize) return 0;
      }else if(IsFixedSize) return max==1?count:count/max;
      if(!exact) return count;
      else fixed(byte* pb=arr) return BytesToChars(pb+index,count,null,0,false);
    }
    ///<summary> Calcula la cantidad de caracteres guardados en (l) bytes, o en la cadena terminada en nulo si (l) es -1, según esta codificación. Si se marca (exact), calcula la cantidad real. </summary>
    public unsafe int CalcMaxChars(byte* p,int l,bool exact) {
      if(l==-1) l=StrLen(p);
      int max=MaxSize;
      if(!Util.CheckParams(l,false,true,max)) {if(l==0 || IsFixedSize) return 0;
      }else if(IsFixedSize) return max==1?l:l/max;
      if(!exact) return l;
      else return BytesToChars(p,l,null,0,false);
    }
    #endregion
    #region from
    #region mayor
    ///<summary> Calcula el número máximo de caracteres que podrían leerse en esta página de códigos desde un Stream. Retorna cierto si el tamaño de los caracteres es fijo. </summary>
    ///<param name="stream"> Flujo de datos con la codificación </param>
    ///<param name="maxChars"> Máximo número de caracteres deseado; recibe el número de caracteres posibles </param>
    public bool CalcStreamRead(Stream stream,ref int maxChars) {
      //Caracteres que caben en (Stream)
      bool fija=IsFixedSize;
      if(fija) {
        int max=MaxSize;
        if(max!=1) Util.CalcStreamReadItems(stream,ref maxChars,max);
        else maxChars=Util.CalcStreamRead(stream,maxChars);
      }else{ThrowIfUnSupported(); maxChars=Util.CalcStreamRead(stream,maxChars);}
      // The cap is half of int.MaxValue, so maxChars times 2 bytes per char still fits in an int.
      if(maxChars>int.MaxValue/2) throw new ArgumentOutOfRangeException("maxChars",maxChars,Errors.BIG_VALUE);
      return fija;
    }
    ///<summary>
    ///Limita la cantidad de puntos de código (maxChars) y de bytes (maxBytes) según el tamaño del Stream.
    ///Retorna cierto si el tamaño de los caracteres es fijo.
    ///</summary>
    ///<param name="stream"> Flujo de datos con la codificación </param>
    ///<param name="maxBytes"> Máxima longitud de datos a traspasar </param>
    ///<param name="maxChars"> Cantidad de puntos de código (se limita para que esta y el tamaño en bytes sean coherentes) </param>
    public bool CalcStreamRead(Stream stream,ref int maxBytes,ref int maxChars) {
      //Caracteres que caben en (Stream)
      bool fija=IsFixedSize;
      // Only fixed pages use their size to match bytes to whole characters. Variable pages are
      // measured byte by byte.
      maxBytes=Util.CalcStreamReadItems(stream,maxBytes,ref maxChars,fija?MaxSize:1);
      if(maxChars>int.MaxValue/2) throw new ArgumentOutOfRangeException("maxChars",maxChars,Errors.BIG_VALUE);
      return fija;
    }
    #endregion

    ///<summary>
    ///Lee desde la codificación de esta página de códigos a Caracteres Unicode un flujo.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="stream"> Flujo a leer </param>
    ///<param name="close"> Cierto para cerrar el flujo </param>
    ///<param name="arrDest"> Carácteres destino </param>
    public int StreamRead(Stream stream,bool close,char[] arrDest) {
      int cantDestUsp=arrDest.Length;
      // An empty destination reads nothing but still closes the stream when asked.
      if(cantDestUsp==0) {
        if(close) stream.Close();
        return 0;
      }
      unsafe { fixed(char* pd=arrDest) return StreamRead(stream,close,pd,cantDestUsp,null,0); }
    }
    ///<summary>
    ///Lee desde la codificación de esta página de códigos a Caracteres Unicode un flujo.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="stream"> Flujo a leer </param>
    ///<param name="close"> Cierto para cerrar el flujo </param>
    ///<param name="arrDest"> Carácteres destino </param>
    ///<param name="destIndex"> Posición desde la que se guardarán los datos en (arrDest) </param>
    ///<param name="maxChars"> Puntos de código que se desea leer como máximo </param>
    public int StreamRead(Stream stream,bool close,char[] arrDest,int destIndex,int maxChars) {
      if(destIndex<0 || maxChars<0 || destIndex+maxChars>arrDest.Length)
        throw new ArgumentOutOfRangeException("destIndex,maxChars",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      if(maxChars==0) {
        if(close) stream.Close();
        return 0;
      }
      unsafe { fixed(char* pd=arrDest) return StreamRead(stream,close,pd+destIndex,maxChars,null,0); }
    }
    ///<summary>
    ///Lee desde la codificación de esta página de códigos a Caracteres Unicode un flujo.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="stream"> Flujo a leer </param>
    ///<param name="close"> Cierto para cerrar el flujo </param>
    ///<param name="arrDest"> Carácteres destino </param>
    ///<param name="destIndex"> Posición desde la que se guardarán los datos en (arrDest) </param>
    ///<param name="maxChars"> Puntos de código que se desea leer como máximo </param>
    ///<param name="arrTemp"> Array temporal para almacenar las copias temporales de lectura que precisa el traspaso </param>
    ///<param name="tempIndex"> Posición donde guardar bytes en (arrTemp) </param>
    public int StreamRead(Stream stream,bool close,char[] arrDest,int destIndex,int maxChars,byte[] arrTemp,int tempIndex) {
      if(destIndex<0 || maxChars<0 || destIndex+maxChars>arrDest.Length)
        throw new ArgumentOutOfRangeException("destIndex,maxChars",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      if(maxChars==0) {
        if(close) stream.Close();
        return 0;
      }
      unsafe { fixed(char* pd=arrDest) return StreamRead(stream,close,pd+destIndex,maxChars,arrTemp,tempIndex); }
    }
    ///<summary>
    ///Lee desde la codificación de esta página de códigos a Caracteres Unicode un flujo.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="stream"> Flujo a leer </param>
    ///<param name="close"> Cierto para cerrar el flujo </param>
    ///<param name="pd"> Carácteres destino </param>
    ///<param name="maxChars"> Puntos de código que se desea leer como máximo </param>
    public unsafe int StreamRead(Stream stream,bool close,char* pd,int maxChars) {
      return StreamRead(stream,close,pd,maxChars,null,0);
    }
    ///<summary>
    ///Lee desde la codificación de esta página de códigos a Caracteres Unicode un flujo.
    ///El caso más simple es entre UTF16LE y 1252.
    ///</summary>
    ///<param name="stream"> Flujo a leer </param>
    ///<param name="close"> Cierto para cerrar el flujo </param>
    ///<param name="pd"> Carácteres destino </param>
    ///<param name="maxChars"> Puntos de código que se desea leer como máximo </param>
    ///<param name="arrTemp"> Array temporal para almacenar las copias temporales de lectura que precisa el traspaso, si no es suficiente se crea otro temporal </param>
    ///<param name="tempIndex"> Posición donde guardar bytes en (arrTemp) </param>
    public unsafe int StreamRead(Stream stream,bool close,char* pd,int maxChars,byte[] arrTemp,int tempIndex) {
      // UTF-16LE is copied from the stream as 2-byte items, with no conversion.
      if(codePage==CP_UnicodeLE) return Util.StreamReadItems(stream,close,pd,maxChars,2,arrTemp,tempIndex);
      // b is the most bytes that maxChars characters can take. It is 0 when nothing can be read,
      // which goes straight to closing.
      int b=CalcMaxBytes(maxChars);
      if(b!=0) {
        byte* pb;
        if(pd==null) throw new ArgumentNullException("pd",Errors.NULL_POINTER);
        else if(tempIndex<0) throw new ArgumentOutOfRangeException("tempIndex",tempIndex,Errors.NEGATIVE);
        int libDest=(arrTemp==null?0:arrTemp.Length)-tempIndex;
        int max=MaxSize;//Máximo número de bytes por carácter
        int leer;
        if(libDest<b) {
          // Variable-size pages get a buffer for all b bytes at once, so one character is never
          // split across two reads.
          if(!IsFixedSize) {
            tempIndex=0;
            arrTemp=new byte[b];//el flujo es de longitud variable
          }else {
            // A caller's buffer that is very small, or small compared with b, is replaced. The
            // chunk size grows with the total: from 1 MiB read 16 KiB at a time, from 256 KiB 8
            // KiB, from 64 KiB 4 KiB, over 8 KiB 2 KiB. Up to 8 KiB is read in a single buffer.
            if(libDest<32 || (libDest<512 && (b/libDest>127))) {
              if(libDest<0) throw new ArgumentOutOfRangeException("tempIndex",tempIndex,Errors.SUPERIOR_ARRAY);
              tempIndex=0;
                   if(b>=1024*1024) libDest=16*1024;
              else if(b>=256*1024)  libDest=8*1024;
              else if(b>=64*1024)   libDest=4*1024;
              else if(b>8*1024)     libDest=2*1024;
              else {arrTemp=new byte[b]; goto JulEr;}
              arrTemp=new byte[libDest];
            }
            int cantChars,bloqueChars;
            // The chunk is rounded down to whole characters. Example: 2048 bytes of UTF-32 give
            // 512 characters, i.e. 2048 bytes, and 1030 bytes of UTF-16 give 515 characters.
            if(max!=1) {bloqueChars=libDest/max; libDest=bloqueChars*max;}
            else bloqueChars=libDest;
            fixed(byte* pbTempFij=arrTemp) {
              pb=pbTempFij+tempIndex;
              // The temporary bytes must not start where the characters are written, or each chunk
              // would overwrite the one being converted.
              if(pb==pd) throw new ArgumentException(Errors.SER_STREAM_P_EQUAL_ARRAY,"arrTemp");
              for(cantChars=0;(leer=stream.Read(arrTemp,tempIndex,libDest))!=0;) {
                // A short read means the end of the stream. The tail is cut to whole characters
                // and converted, then the loop stops. Fewer bytes than one character are dropped.
                if(leer!=libDest) {
                  if(max!=1) {
                    if(leer<max) break;
                    bloqueChars=leer/max; leer=bloqueChars*max;
                  }else bloqueChars=leer;
                  cantChars+=BytesToChars(pb,leer,pd+cantChars,bloqueChars,false);break;
                }
                cantChars+=BytesToChars(pb,leer,pd+cantChars,bloqueChars,false);
                // The last chunk is shrunk to the characters still missing, so the total never
                // goes over maxChars.
                if(maxChars-cantChars<bloqueChars) {
                  if(maxChars==cantChars) break;
                  bloqueChars=maxChars-cantChars;libDest=bloqueChars*max;
                }
              }
              maxChars=cantChars;
            }goto fin_;
          }
        }
      JulEr: fixed(byte* pbTemp=arrTemp) {
        leer=stream.Read(arrTemp,tempIndex,b);
        if(leer!=b) {
          // With a single read, a variable page or a 1-byte page converts whatever arrived. A
          // fixed page wider than 1 byte keeps only whole characters.
          if(max==1 || !IsFixedSize) {
            if((maxChars=Math.Min(maxChars,leer))!=0) goto AsivHo;
            else goto fin_;
          }else if(leer<max) {
            maxChars=0;
            goto fin_;
          }else {
            maxChars=leer/max; leer=maxChars*max;
          }
        }
      AsivHo: maxChars=BytesToChars(pbTemp+tempIndex,leer,pd,maxChars,false);
      }
      }
    // Every path without an exception closes the stream here when asked, and returns the
    // characters written.
    fin_:if(close) stream.Close();
      return maxChars;
    }
    ///<summary> Escribe desde Caracteres Unicode a la codificación de esta página de códigos la cadena de datos en el Stream. </summary>
    ///<param name="stream"> Flujo destino </param>
    ///<param name="signCP"> Cierto para escribir la firma de codificación </param>
    ///<param name="noZeroSign"> Cierto para escribir la firma aunque la posición del flujo no sea cero </param>
    ///<param name="close"> Cerrar o no (stream) </param>
    ///<param name="strOrig"> Cadena de caracteres que se ha de escribir codificada </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    public int StreamWrite(Stream stream,bool signCP,bool noZeroSign,bool close,string strOrig,bool noBestFitChar) {
      int charsCount=(strOrig==null)?0:strOrig.Length;
      if(charsCount==0) {
        if(close) stream.Close();
        return 0;
      }
      unsafe { fixed(char* pb=strOrig) return StreamWrite(stream,signCP,noZeroSign,close,pb,charsCount,noBestFitChar,null,null,null,0); }
    }
    ///<summary> Escribe desde Caracteres Unicode a la codificación de esta página de códigos la cadena de datos en el Stream. </summary>
    ///<param name="stream"> Flujo destino </param>
    ///<param name="signCP"> Cierto para escribir la firma de codificación </param>
    ///<param name="noZeroSign"> Cierto para escribir la firma aunque la posición del flujo no sea cero </param>
    ///<param name="close"> Cerrar o no (stream) </param>
    ///<param name="arrOrig"> Caracteres que se han de escribir codificados </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    public int StreamWrite(Stream stream,bool signCP,bool noZeroSign,bool close,char[] arrOrig,bool noBestFitChar) {
      int charsCount=arrOrig.Length;
      if(charsCount==0) {
        if(close) stream.Close();
        return 0;
      }
      unsafe { fixed(char* pb=arrOrig) return StreamWrite(stream,signCP,noZeroSign,close,pb,charsCount,noBestFitChar,null,null,null,0); }
    }
    ///<summary> Escribe desde Caracteres Unicode a la codificación de esta página de códigos la cadena de datos en el Stream. </summary>
    ///<param name="stream"> Flujo destino </param>
    ///<param name="signCP"> Cierto para escribir la firma de codificación </param>
    ///<param name="noZeroSign"> Cierto para escribir la firma aunque la posición del flujo no sea cero </param>
    ///<param name="close"> Cerrar o no (stream) </param>
    ///<param name="strOrig"> Cadena de caracteres que se ha de escribir codificada </param>
    ///<param name="origIndex"> Posición desde la que se toman caracteres de (strOrig) </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    public int StreamWrite(Stream stream,bool signCP,bool noZeroSign,bool close,string strOrig,int origIndex,int charsCount,bool noBestFitChar) {
      unsafe { return StreamWrite(stream,signCP,noZeroSign,close,strOrig,origIndex,charsCount,noBestFitChar,null,null,null,0); }
    }
    ///<summary> Escribe desde Caracteres Unicode a la codificación de esta página de códigos la cadena de datos en el Stream. </summary>
    ///<param name="stream"> Flujo destino </param>
    ///<param name="signCP"> Cierto para escribir la firma de codificación </param>
    ///<param name="noZeroSign"> Cierto para escribir la firma aunque la posición del flujo no sea cero </param>
    ///<param name="close"> Cerrar o no (stream) </param>
    ///<param name="arrOrig"> Caracteres que se han de escribir codificados </param>
    ///<param name="origIndex"> Posición desde la que se toman caracteres de (arrOrig) </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    public int StreamWrite(Stream stream,bool signCP,bool noZeroSign,bool close,char[] arrOrig,int origIndex,int charsCount,bool noBestFitChar) {
      unsafe { return StreamWrite(stream,signCP,noZeroSign,close,arrOrig,origIndex,charsCount,noBestFitChar,null,null,null,0); }
    }
    ///<summary> Escribe desde Caracteres Unicode a la codificación de esta página de códigos la cadena de datos en el Stream. </summary>
    ///<param name="stream"> Flujo destino </param>
    ///<param name="signCP"> Cierto para escribir la firma de codificación </param>
    ///<param name="noZeroSign"> Cierto para escribir la firma aunque la posición del flujo no sea cero </param>
    ///<param name="close"> Cerrar o no (stream) </param>
    ///<param name="po"> Puntero a los caracteres que se han de escribir </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    public unsafe int StreamWrite(Stream stream,bool signCP,bool noZeroSign,bool close,char* po,int charsCount,bool noBestFitChar) {
      return StreamWrite(stream,signCP,noZeroSign,close,po,charsCount,noBestFitChar,null,null,null,0);
    }
    ///<summary> Escribe desde Caracteres Unicode a la codificación de esta página de códigos la cadena de datos en el Stream. </summary>
    ///<param name="stream"> Flujo destino </param>
    ///<param name="signCP"> Cierto para escribir la firma de codificación </param>
    ///<param name="noZeroSign"> Cierto para escribir la firma aunque la posición del flujo no sea cero </param>
    ///<param name="close"> Cerrar o no (stream) </param>
    ///<param name="strOrig"> Cadena de caracteres que se ha de escribir codificada </param>
    ///<param name="origIndex"> Posición desde la que se toman caracteres de (strOrig) </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    ///<param name="def"> Símbolo de fallo para esta página de códigos imposibilitada de representar el carácter Unicode correspondiente </param>
    ///<param name="rep"> Cierto si algún carácter convertido, no es el óptimo </param>
    public unsafe int StreamWrite(Stream stream,bool signCP,bool noZeroSign,bool close,string strOrig,int origIndex,int charsCount,bool noBestFitChar,char* def,int* rep) {
      return StreamWrite(stream,signCP,noZeroSign,close,strOrig,origIndex,charsCount,noBestFitChar,def,rep,null,0);
    }
    ///<summary> Escribe desde Caracteres Unicode a la codificación de esta página de códigos la cadena de datos en el Stream. </summary>
    ///<param name="stream"> Flujo destino </param>
    ///<param name="signCP"> Cierto para escribir la firma de codificación </param>
    ///<param name="noZeroSign"> Cierto para escribir la firma aunque la posición del flujo no sea cero </param>
    ///<param name="close"> Cerrar o no (stream) </param>
    ///<param name="strOrig"> Cadena de caracteres que se ha de escribir codificada </param>
    ///<param name="origIndex"> Posición desde la que se toman caracteres de (strOrig) </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    ///<param name="def"> Símbolo de fallo para esta página de códigos imposibilitada de representar el carácter Unicode correspondiente </param>
    ///<param name="rep"> Cierto si algún carácter convertido, no es el óptimo </param>
    ///<param name="arrTemp"> Array temporal para almacenar las copias de traspaso </param>
    ///<param name="tempIndex"> Posición a partir de la que se guardan bytes temporales en (arrTemp) </param>
    public unsafe int StreamWrite(Stream stream,bool signCP,bool noZeroSign,bool close,string strOrig,int origIndex,int charsCount,bool noBestFitChar,char* def,int* rep,byte[] arrTemp,int tempIndex) {
      if(origIndex<0 || charsCount<0 || origIndex+charsCount>strOrig.Length)
        throw new ArgumentOutOfRangeException("origIndex,charsCount",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      if(charsCount==0) {
        if(rep!=null && (*rep)!=0) (*rep)=0;
        if(close) stream.Close();
        return 0;
      }
      fixed(char* pb=strOrig) {
        return StreamWrite(stream,signCP,noZeroSign,close,pb+origIndex,charsCount,noBestFitChar,def,rep,arrTemp,tempIndex);
      }
    }
    ///<summary> Escribe desde Caracteres Unicode a la codificación de esta página de códigos la cadena de datos en el Stream. </summary>
    ///<param name="stream"> Flujo destino </param>
    ///<param name="signCP"> Cierto para escribir la firma de codificación </param>
    ///<param name="noZeroSign"> Cierto para escribir la firma aunque la posición del flujo no sea cero </param>
    ///<param name="close"> Cerrar o no (stream) </param>
    ///<param name="arrOrig"> Caracteres que se han de escribir codificados </param>
    ///<param name="origIndex"> Posición desde la que se toman caracteres de (arrOrig) </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    ///<param name="def"> Símbolo de fallo para esta página de códigos imposibilitada de representar el carácter Unicode correspondiente </param>
    ///<param name="rep"> Cierto si algún carácter convertido, no es el óptimo </param>
    public unsafe int StreamWrite(Stream stream,bool signCP,bool noZeroSign,bool close,char[] arrOrig,int origIndex,int charsCount,bool noBestFitChar,char* def,int* rep) {
      return StreamWrite(stream,signCP,noZeroSign,close,arrOrig,origIndex,charsCount,noBestFitChar,def,rep,null,0);
    }
    ///<summary> Escribe desde Caracteres Unicode a la codificación de esta página de códigos la cadena de datos en el Stream. </summary>
    ///<param name="stream"> Flujo destino </param>
    ///<param name="signCP"> Cierto para escribir la firma de codificación </param>
    ///<param name="noZeroSign"> Cierto para escribir la firma aunque la posición del flujo no sea cero </param>
    ///<param name="close"> Cerrar o no (stream) </param>
    ///<param name="arrOrig"> Caracteres que se han de escribir codificados </param>
    ///<param name="origIndex"> Posición desde la que se toman caracteres de (arrOrig) </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    ///<param name="def"> Símbolo de fallo para esta página de códigos imposibilitada de representar el carácter Unicode correspondiente </param>
    ///<param name="rep"> Cierto si algún carácter convertido, no es el óptimo </param>
    ///<param name="arrTemp"> Array temporal para almacenar las copias de traspaso </param>
    ///<param name="tempIndex"> Posición a partir de la que se guardan bytes temporales en (arrTemp) </param>
    public unsafe int StreamWrite(Stream stream,bool signCP,bool noZeroSign,bool close,char[] arrOrig,int origIndex,int charsCount,bool noBestFitChar,char* def,int* rep,byte[] arrTemp,int tempIndex) {
      if(origIndex<0 || charsCount<0 || origIndex+charsCount>arrOrig.Length)
        throw new ArgumentOutOfRangeException("origIndex,charsCount",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      if(charsCount==0) {
        if(rep!=null && (*rep)!=0) (*rep)=0;
        if(close) stream.Close();
        return 0;
      }
      fixed(char* pb=arrOrig) {
        return StreamWrite(stream,signCP,noZeroSign,close,pb+origIndex,charsCount,noBestFitChar,def,rep,arrTemp,tempIndex);
      }
    }
    ///<summary> Escribe desde Caracteres Unicode a la codificación de esta página de códigos la cadena de datos en el Stream. </summary>
    ///<param name="stream"> Flujo destino </param>
    ///<param name="signCP"> Cierto para escribir la firma de codificación </param>
    ///<param name="noZeroSign"> Cierto para escribir la firma aunque la posición del flujo no sea cero </param>
    ///<param name="close"> Cerrar o no (stream) </param>
    ///<param name="po"> Puntero a los caracteres que se han de escribir </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    ///<param name="def"> Símbolo de fallo para esta página de códigos imposibilitada de representar el carácter Unicode correspondiente </param>
    ///<param name="rep"> Cierto si algún carácter convertido, no es el óptimo </param>
    public unsafe int StreamWrite(Stream stream,bool signCP,bool noZeroSign,bool close,char* po,int charsCount,bool noBestFitChar,char* def,int* rep) {
      return StreamWrite(stream,signCP,noZeroSign,close,po,charsCount,noBestFitChar,def,rep,null,0);
    }
    ///<summary> Escribe desde Caracteres Unicode a la codificación de esta página de códigos la cadena de datos en el Stream. </summary>
    ///<param name="stream"> Flujo destino </param>
    ///<param name="signCP"> Cierto para escribir la firma de codificación </param>
    ///<param name="noZeroSign"> Cierto para escribir la firma aunque la posición del flujo no sea cero </param>
    ///<param name="close"> Cerrar o no (stream) </param>
    ///<param name="po"> Puntero a los caracteres que se han de escribir </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    ///<param name="def"> Símbolo de fallo para esta página de códigos imposibilitada de representar el carácter Unicode correspondiente </param>
    ///<param name="rep"> Cierto si algún carácter convertido, no es el óptimo </param>
    ///<param name="arrTemp"> Array temporal para almacenar las copias de traspaso </param>
    ///<param name="tempIndex"> Posición a partir de la que se guardan bytes temporales en (arrTemp) </param>
    public unsafe int StreamWrite(Stream stream,bool signCP,bool noZeroSign,bool close,char* po,int charsCount,bool noBestFitChar,char* def,int* rep,byte[] arrTemp,int tempIndex)
    {
      // tempIndex is checked before anything is written, so a bad argument leaves the stream
      // untouched.
      if(po==null) throw new ArgumentNullException("po",Errors.NULL_POINTER);
      else if(tempIndex<0) throw new ArgumentOutOfRangeException("tempIndex",tempIndex,Errors.NEGATIVE);
      int bytesCount=CalcMaxBytes(charsCount);
      int signP=0;
      if(bytesCount==0) {
        if(rep!=null && (*rep)!=0) (*rep)=0;
      }else {
        // The mark is written only when there is text to write. Its length counts in the result.
        if(signCP) signP=SignCP(stream,noZeroSign);
        if(codePage==CP_UnicodeLE) {
          if(rep!=null && (*rep)!=0) (*rep)=0;
          // UTF-16LE chars are written as their raw bytes, plus the mark length.
          return Util.StreamWrite(stream,close,(byte*)po,bytesCount,arrTemp,tempIndex)+signP;
        }
        int libOrig=(arrTemp==null?0:arrTemp.Length)-tempIndex;
        if(libOrig<bytesCount) {
          int max,escr;
          // The same chunk-size rule as StreamRead: a very small temporary buffer is replaced by
          // one sized by the total bytes. Up to 8 KiB is handled in one buffer.
          if(libOrig<32 || (libOrig<512 && (bytesCount/libOrig>127))) {
            if(libOrig<0) throw new ArgumentOutOfRangeException("tempIndex",tempIndex,Errors.SUPERIOR_ARRAY);
            tempIndex=0;
                 if(bytesCount>=1024*1024) libOrig=16*1024;
            else if(bytesCount>=256*1024) libOrig=8*1024;
            else if(bytesCount>=64*1024)  libOrig=4*1024;
            else if(bytesCount>8*1024)    libOrig=2*1024;
            else {arrTemp=new byte[bytesCount]; goto JulEr;}
            arrTemp=new byte[libOrig];
          }
          max=MaxSize;
          // Each chunk takes as many characters as are sure to fit even at the maximum size.
          // Example: 2048 bytes with UTF-8 (size 3) gives 682 characters per chunk.
          escr=libOrig/max;//Máximo número de caracteres que caben en el array temporal
          fixed(byte* pbTempFijo=arrTemp) {
            byte* tempFin=pbTempFijo+tempIndex;
            if(tempFin==po)
              throw new ArgumentException(Errors.SER_STREAM_P_EQUAL_ARRAY,"arrTemp");
            for(int escrit=0;;) {
              bytesCount=CharsToBytes(noBestFitChar,po+escrit,escr,tempFin,libOrig,def,rep,false);
              if(bytesCount!=0) {
                stream.Write(arrTemp,tempIndex,bytesCount);
                signP+=bytesCount;
                // After the first replacement, rep is dropped so later chunks cannot reset the
                // flag to 0.
                if(rep!=null && (*rep)!=0) rep=null;
              }
              escrit+=escr;
              // The last chunk takes only the characters left. The loop ends when all charsCount
              // characters have been converted.
              if(charsCount-escrit<escr) {
                if(charsCount==escrit) break;
                escr=charsCount-escrit;
              }
            }
          }goto fin;
        }
      JulEr: fixed(byte* pbTemp=arrTemp) {
          bytesCount=CharsToBytes(noBestFitChar,po,charsCount,pbTemp+tempIndex,bytesCount,def,rep,false);
          if(bytesCount!=0) {
            stream.Write(arrTemp,tempIndex,bytesCount); signP+=bytesCount;
          }
        }
      }
    fin: if(close) stream.Close();
      // Returns the bytes written to the stream, counting the mark.
      return signP;
    }
    #endregion

    #region string
    ///<summary> Convierte de esta página de códigos a una cadena </summary>
    public string GetString(Stream stream,bool close) {return GetString(stream,close,-1);}
    ///<summary> Convierte de esta página de códigos a una cadena </summary>
    ///<param name="po"> Puntero a cadena de datos en codificación </param>
    public unsafe string GetString(byte* po) {return Mutables.Create(this,po,-1,0);}
    ///<summary> Convierte de esta página de códigos a una cadena </summary>
    ///<param name="po"> Puntero a cadena de datos en codificación </param>
    ///<param name="bytesCount"> Máximo número de bytes a leer (-1 para no usarse), normalmente para evitar problemas de seguridad </param>
    public unsafe string GetString(byte* po,int bytesCount) {return Mutables.Create(this,po,bytesCount,0);}
    ///<summary> Convierte de esta página de códigos a una cadena </summary>
    ///<param name="arrOrig"> array de datos codificados. </param>
    public string GetString(byte[] arrOrig) {return Mutables.Create(this,arrOrig);}
    ///<summary> Convierte de esta página de códigos a una cadena </summary>
    ///<param name="arrOrig"> array de datos codificados. </param>
    ///<param name="origIndex"> Posición desde la que se toma el array de origen </param>
    ///<param name="bytesCount"> máximo número de bytes a traspasar </param>
    public string GetString(byte[] arrOrig,int origIndex,int bytesCount) {return Mutables.Create(this,arrOrig,origIndex,bytesCount);}
    #endregion

    #region col
    ///<summary> Añade los caracteres a la colección de bytes, convirtiéndolos a esta codificación. </summary>
    ///<param name="col"> Colección de bytes destino </param>
    ///<param name="strOrig"> Cadena de caracteres para escribir codificada </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    public unsafe int BytesWrite(Bytes col,string strOrig,bool noBestFitChar) {
      int charsCount=(strOrig==null)?0:strOrig.Length;
      if(charsCount==0) return 0;
      else {
        fixed(char* pb=strOrig) return BytesWrite(col,pb,charsCount,noBestFitChar,null,null);
      }
    }
    ///<summary> Añade los caracteres a la colección de bytes, convirtiéndolos a esta codificación. </summary>
    ///<param name="col"> Colección de bytes destino </param>
    ///<param name="arrOrig"> array de caracteres para escribir codificada </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    public unsafe int BytesWrite(Bytes col,char[] arrOrig,bool noBestFitChar) {
      int charsCount=arrOrig.Length;
      if(charsCount==0) return 0;
      else {
        fixed(char* pb=arrOrig) return BytesWrite(col,pb,charsCount,noBestFitChar,null,null);
      }
    }
    ///<summary> Añade los caracteres a la colección de bytes, convirtiéndolos a esta codificación. </summary>
    ///<param name="col"> Colección de bytes destino </param>
    ///<param name="strOrig"> Cadena de caracteres para escribir codificada </param>
    ///<param name="origIndex"> Posición desde la que se toman caracteres de (strOrig) </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    public unsafe int BytesWrite(Bytes col,string strOrig,int origIndex,int charsCount,bool noBestFitChar) {
      return BytesWrite(col,strOrig,origIndex,charsCount,noBestFitChar,null,null);
    }
    ///<summary> Añade los caracteres a la colección de bytes, convirtiéndolos a esta codificación. </summary>
    ///<param name="col"> Colección de bytes destino </param>
    ///<param name="arrOrig"> array de caracteres para escribir codificada </param>
    ///<param name="origIndex"> Posición desde la que se toman caracteres de (arrOrig) </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    public unsafe int BytesWrite(Bytes col,char[] arrOrig,int origIndex,int charsCount,bool noBestFitChar) {
      return BytesWrite(col,arrOrig,origIndex,charsCount,noBestFitChar,null,null);
    }
    ///<summary> Añade los caracteres a la colección de bytes, convirtiéndolos a esta codificación. </summary>
    ///<param name="col"> Colección de bytes destino </param>
    ///<param name="strOrig"> Cadena de caracteres para escribir codificada </param>
    ///<param name="origIndex"> Posición desde la que se toman caracteres de (strOrig) </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    ///<param name="def"> Símbolo de fallo para esta página de códigos imposibilitada de representar el carácter Unicode correspondiente </param>
    ///<param name="rep"> Cierto si algún carácter convertido, no es el óptimo </param>
    public unsafe int BytesWrite(Bytes col,string strOrig,int origIndex,int charsCount,bool noBestFitChar,char* def,int* rep) {
      if(origIndex<0 || charsCount<0 || origIndex+charsCount>strOrig.Length)
        throw new ArgumentOutOfRangeException("origIndex,charsCount",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      if(charsCount==0) return 0;
      else fixed(char* pb=strOrig) {
        return BytesWrite(col,pb+origIndex,charsCount,noBestFitChar,def,rep);
      }
    }
    ///<summary> Añade los caracteres a la colección de bytes, convirtiéndolos a esta codificación. </summary>
    ///<param name="col"> Colección de bytes destino </param>
    ///<param name="arrOrig"> array de caracteres para escribir codificada </param>
    ///<param name="origIndex"> Posición desde la que se toman caracteres de (arrOrig) </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    ///<param name="def"> Símbolo de fallo para esta página de códigos imposibilitada de representar el carácter Unicode correspondiente </param>
    ///<param name="rep"> Cierto si algún carácter convertido, no es el óptimo </param>
    public unsafe int BytesWrite(Bytes col,char[] arrOrig,int origIndex,int charsCount,bool noBestFitChar,char* def,int* rep) {
      if(origIndex<0 || charsCount<0 || origIndex+charsCount>arrOrig.Length)
        throw new ArgumentOutOfRangeException("origIndex,charsCount",Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
      if(charsCount==0) return 0;
      else fixed(char* pb=arrOrig) {
        return BytesWrite(col,pb+origIndex,charsCount,noBestFitChar,def,rep);
      }
    }
    ///<summary> Añade los caracteres a la colección de bytes, convirtiéndolos a esta codificación. </summary>
    ///<param name="col"> Colección de bytes destino </param>
    ///<param name="po"> Puntero a los caracteres para escribir codificados </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    public unsafe int BytesWrite(Bytes col,char* po,int charsCount,bool noBestFitChar) {
      return BytesWrite(col,po,charsCount,noBestFitChar,null,null);
    }
    ///<summary>
    ///Escribe desde Caracteres Unicode a lo que sea que represente esta página de códigos,
    ///la cadena de datos en la colección de bytes.
    ///</summary>
    ///<param name="col"> Array de bytes que crece según se vayan necesitando. </param>
    ///<param name="po"> Puntero a cadena de datos </param>
    ///<param name="charsCount"> Número máximo de caracteres que se desean escribir </param>
    ///<param name="noBestFitChar"> Cierto para no usar caracteres de sustitución aproximada </param>
    ///<param name="def"> Símbolo de fallo para esta página de códigos imposibilitada de representar el carácter Unicode correspondiente </param>
    ///<param name="rep"> Cierto si algún carácter convertido, no es el óptimo </param>
    public unsafe int BytesWrite(Bytes col,char* po,int charsCount,bool noBestFitChar,char* def,int* rep) {
      if(po==null) throw new ArgumentNullException("po",Errors.NULL_POINTER);
      int bytesUsp=col.Length;
      // A collection tied to one code page only accepts text in that page. An empty or untied
      // collection takes this one.
      if(bytesUsp==0 || !col.IsDefinedCP) {
        ThrowIfUnSupported();
        col.CodePage=this;
      }else if(col.CodePage!=this) throw new InvalidOperationException(Errors.COL_CP_INCOMP);
      // The exact size is asked for, so the collection grows by exactly what is written.
      int bytesCount=CalcMaxBytes(po,charsCount,true);
      if(bytesCount==0) {
        if(rep!=null && (*rep)!=0) (*rep)=0;
        return 0;
      }else if(IsUnicodeLE) {
        // UTF-16LE is appended as raw bytes. bytesCount is then 2 per char.
        col.Append((byte*)po,bytesCount);
        return bytesCount;
      }else {
        // Makes room first, then converts straight after the old length and sets the new length to
        // the bytes actually written.
        col.EnsureAppend(bytesCount);
        fixed(byte* pb=col.Array) {
          bytesCount=CharsToBytes(noBestFitChar,po,charsCount,pb+bytesUsp,bytesCount,def,rep,false);
          col.Length=bytesUsp+bytesCount;
        }return bytesCount;
      }
    }
    #endregion
  }
}
