/*
 * Ties registration lookups to the assembly's strong-name key. The static constructor requires the
 * executing assembly's public key to be 160 bytes long with a Mix64 hash equal to MyMix64Key,
 * throwing InvalidOperationException otherwise, and derives the 44-byte MyXorKey from that key.
 * ProductKey applies the same key test to any assembly and mixes in its simple name. ClaveRegistro
 * combines such a value, MyXorKey and four fixed ulongs into a registry path and opens it, and
 * GenerarDummys scrambles an int supplied by the caller.
 */
using System;
using System.Reflection;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using LorviTro.Sys;
using LorviTro.Lit;
using LorviTro.Txt;
using LorviTro.Uti;

namespace LorviTro.com.Rutinas {
  public static partial class Proteccion {
    private static readonly long MyMix64Key;
    /// <summary>
    /// 44 bytes derived from the public key; ClaveRegistro reads bytes 0 to 31.
    /// </summary>
    private static readonly byte[] MyXorKey;
    private static string cacheUsuario;
    private static string cacheSerial;

    static unsafe Proteccion() {
      byte[] key = Assembly.GetExecutingAssembly().GetName(false).GetPublicKey();

      if (key == null || key.Length != 160) {
        throw new InvalidOperationException();
      }

      MyMix64Key = -4597116986521881391L;

      if (((long)Crypto.Mix64(key) ^ MyMix64Key) != 0L) {
        throw new InvalidOperationException();
      }

      cacheUsuario = null;
      cacheSerial = null;

      byte[] b = new byte[44];
      fixed (byte* pkey = key, b_ptr = b) {
        // a starts 44 bytes into the key, and each of its 11 ints is XORed with the int 12 places
        // further on. Key bytes 44-87 are thus combined with bytes 92-135.
        int* a = (int*)(pkey + 44), bInt = (int*)b_ptr;
        for (int i = 0, j = 12; i < 11; i++) {
          bInt[i] = a[i] ^ a[j++];
        }
      }
      MyXorKey = b;

      ClassesBytes = 32481168853134403UL;
      SoftwareBytes = 7310012310857609043UL;
      HKCR = 23081235857997896UL;
      CLSI = 20548029787144259UL;
    }

    /// <summary>
    /// Resolves obj to an AssemblyName by testing for AssemblyName, Assembly and Type in turn,
    /// falling back to the object's own type. A key of the wrong length throws
    /// InvalidOperationException and a key with another hash throws NotSupportedException. The
    /// result is the key hash XORed with the hash of the name, so assemblies sharing the key differ
    /// by name.
    /// </summary>
    public unsafe static long ProductKey(object obj) {
      if (obj == null) {
        throw new ArgumentNullException();
      }

      AssemblyName name;
      if (obj is AssemblyName) {
        name = obj as AssemblyName;
      }
      else if (obj is Assembly) {
        name = (obj as Assembly).GetName(false);
      }
      else if (obj is Type) {
        name = (obj as Type).Assembly.GetName(false);
      }
      else {
        name = obj.GetType().Assembly.GetName(false);
      }

      byte[] key = name.GetPublicKey();
      if (key == null || key.Length != 160) {
        throw new InvalidOperationException();
      }

      long l = (long)Crypto.Mix64(key);

      if (l != MyMix64Key) {
        throw new NotSupportedException();
      }

      l ^= (long)Crypto.Mix64(name.Name);

      return l;
    }

    /// <summary>
    /// Builds the path from two 4-character chunks plus braced hex groups from MyXorKey and pk, and
    /// returns the SB itself when getString is true. Otherwise it opens the key; if that yields
    /// null, it rewrites the fourth character, inserts two ASCII chunks and tries once more.
    /// </summary>
    public unsafe static object ClaveRegistro(long pk, bool write, bool getString) {
      SB clorigen = new SB(105);

      ulong tmp = HKCR;
      // The 8 bytes of tmp are read as four UTF-16 characters; tmp is reused the same way for the
      // hex groups below.
      char* pTmp = (char*)&tmp;
      clorigen.Append(pTmp, 4);
      clorigen.Append('\\');

      tmp = CLSI;
      clorigen.Append(pTmp, 4);
      clorigen.AppendItems('D', '\\', '{');

      fixed (byte* pXor = MyXorKey) {
        clorigen.Append(NumToStr.HexToString((*(uint*)(pXor + 8)), HexPrefix.None, false, false));
        clorigen.Append('-');
        clorigen.Append(NumToStr.HexToString((*(ushort*)(pXor + 12)), HexPrefix.None, false, false));
        clorigen.Append('-');
        clorigen.Append(NumToStr.HexToString((*(ushort*)(pXor + 14)), HexPrefix.None, false, false));
        clorigen.Append('-');
        clorigen.Append(NumToStr.HexToString((*(ushort*)(pXor + 16)), HexPrefix.None, false, false));
        clorigen.Append('-');
        clorigen.Append(NumToStr.HexToString((*(ushort*)(pXor + 18)), HexPrefix.None, false, false));
        clorigen.Append(NumToStr.HexToString((*(uint*)(pXor + 20)), HexPrefix.None, false, false));
        clorigen.AppendItems('}', '\\', '{');

        tmp = (ulong)(*(long*)pXor ^ *(long*)(pXor + 8));
        clorigen.Append(NumToStr.HexToString((*(uint*)pTmp), HexPrefix.None, false, false));
        clorigen.Append('-');
        clorigen.Append(NumToStr.HexToString((*((ushort*)pTmp + 2)), HexPrefix.None, false, false));
        clorigen.Append('-');
        clorigen.Append(NumToStr.HexToString((*((ushort*)pTmp + 3)), HexPrefix.None, false, false));
        clorigen.Append('-');

        // Only this group depends on pk, so different product keys lead to different paths.
        tmp = (ulong)(pk ^ *(long*)(pXor + 24));
        clorigen.Append(NumToStr.HexToString(((ushort)(*pTmp)), HexPrefix.None, false, false));
        clorigen.Append('-');
        clorigen.Append(NumToStr.HexToString((*((ushort*)pTmp + 1)), HexPrefix.None, false, false));
        clorigen.Append(NumToStr.HexToString((*((uint*)pTmp + 1)), HexPrefix.None, false, false));
        clorigen.Append('}');

        if (!getString) {
          object ret = Registry.GetKey(clorigen.String, write);

          if (ret == null) {
            // Every insert goes at index 4, so the 8-byte chunk ends up before the 7-byte one,
            // each preceded by a backslash.
            clorigen.Set(3, 'U');
            tmp = ClassesBytes;
            clorigen.Insert(4, (byte*)pTmp, (7), CodePage.Ascii, false);
            clorigen.Insert(4, '\\');
            tmp = SoftwareBytes;
            clorigen.Insert(4, (byte*)pTmp, (8), CodePage.Ascii, false);
            clorigen.Insert(4, '\\');
            ret = Registry.GetKey(clorigen.String, write);
          }
          return ret;
        }
        return clorigen;
      }
    }

    /// <summary>
    /// Mixes the value at dummyPos with the low 32 bits of MyMix64Key and Rand.NextInt, then masks
    /// it. The cast keeps only bit 31 of the masked sum, so the mask is either -1 or
    /// Int32.MaxValue. The return value is derived from the updated int.
    /// </summary>
    public unsafe static int GenerarDummys(int* dummyPos) {
      *dummyPos = ((*dummyPos ^ (int)MyMix64Key ^ Rand.NextInt) & (int)((SoftwareBytes + ClassesBytes) & 0xFFFFFFFF80000000UL) - 1);

      return (int)((long)int.MinValue - (*dummyPos | (int)((SoftwareBytes + ClassesBytes) & 0xFFFFFFFF80000000UL)));

    }

    /// <summary>
    /// Checks the registration of origen's product. With usuario and serial given, it checks that
    /// pair and stores it (in the registry key of ClaveRegistro, or for this session only when the
    /// key cannot be written); otherwise it checks the stored pair and hands it back. A valid
    /// registration leaves 160 (stored) or 161 (this session only) in *dummy; anything else, an
    /// unsigned assembly included, leaves another value there.
    /// </summary>
    public unsafe static void VerificarRegistro(int dummys, int* dummy, object origen, ref string usuario, ref string serial) {
      *dummy = dummys | 0x100;
      try {
        long pk = ProductKey(origen);
        bool nuevo = usuario != null;
        Microsoft.Win32.RegistryKey clave = ClaveRegistro(pk, nuevo, false) as Microsoft.Win32.RegistryKey;
        if (!nuevo) {
          if (cacheUsuario != null) {
            usuario = cacheUsuario;
            serial = cacheSerial;
          }
          else if (clave != null) {
            usuario = Registry.GetValue(clave, VALOR_USUARIO, (string)null);
            serial = Registry.GetValue(clave, VALOR_SERIAL, (string)null);
          }
        }
        if (usuario == null || serial == null || usuario.Length == 0) {
          return;
        }
        fixed (byte* pXor = MyXorKey) {
          long esperado = (long)Crypto.Mix64(usuario) ^ pk ^ *(long*)(pXor + 32);
          if (!TxtComp.EqualNCInvariant(NumToStr.HexToString(esperado, HexPrefix.None, false, false), serial, false)) {
            return;
          }
        }
        if (!nuevo) {
          *dummy = cacheUsuario != null ? 161 : 160;
        }
        else if (clave != null && Registry.WriteValue(clave, VALOR_USUARIO, usuario) && Registry.WriteValue(clave, VALOR_SERIAL, serial)) {
          *dummy = 160;
        }
        else {
          cacheUsuario = usuario;
          cacheSerial = serial;
          *dummy = 161;
        }
      }
      catch (Exception) {
        // The static constructor or ProductKey refuse an assembly without the product's key.
      }
    }

    private const string VALOR_USUARIO = "Usuario", VALOR_SERIAL = "Serial";

    /// <summary>
    /// These four static ulongs have no initializers and are set in the static constructor. CLSI
    /// and HKCR are read as four characters each, SoftwareBytes as 8 ASCII bytes and ClassesBytes
    /// as 7.
    /// </summary>
    private static readonly ulong CLSI;

    private static readonly ulong HKCR;

    private static readonly ulong SoftwareBytes;

    private static readonly ulong ClassesBytes;
  }
}
