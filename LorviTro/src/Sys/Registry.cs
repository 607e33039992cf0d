/*
 * Wraps Microsoft.Win32 registry access: it resolves hives and subkeys on the local or a remote
 * machine, also from one path string such as \\PC\HKLM\Software, and it reads, writes and deletes
 * values. Security and access failures are turned into null, false or the caller's default, while
 * other exceptions propagate. Writes store small integers as DWORDs and wider values as raw
 * native-order byte arrays, and the typed reads undo those encodings, so a value should be read
 * with the overload that matches how it was written.
 */
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Txt;
using Microsoft.Win32;
using System;
using System.IO;
using System.Security;

namespace LorviTro.Sys
{
	public static partial class Registry
	{
		/// <summary>
		/// Maps the enum onto the process-wide static base keys, which the code elsewhere takes
		/// care not to dispose; any value outside the seven named hives throws.
		/// </summary>
		public static RegistryKey GetKey(RegistryHive hive)
		{
			switch (hive)
			{
				case RegistryHive.ClassesRoot:
					return Microsoft.Win32.Registry.ClassesRoot;
				case RegistryHive.CurrentConfig:
					return Microsoft.Win32.Registry.CurrentConfig;
				case RegistryHive.CurrentUser:
					return Microsoft.Win32.Registry.CurrentUser;
				case RegistryHive.DynData:
					return Microsoft.Win32.Registry.DynData;
				case RegistryHive.LocalMachine:
					return Microsoft.Win32.Registry.LocalMachine;
				case RegistryHive.PerformanceData:
					return Microsoft.Win32.Registry.PerformanceData;
				case RegistryHive.Users:
					return Microsoft.Win32.Registry.Users;
			}
			throw new ArgumentException(Errors.INVALID_ENUM, "hive");
		}

		public static RegistryKey GetKey(string computer, RegistryHive hive)
		{
			// Names that Info.IsMyComputer accepts reuse the static local keys; any other name
			// opens a remote connection, and argument, security or access errors there give null
			// instead of throwing.
			if (Info.IsMyComputer(computer))
				return GetKey(hive);

			try
			{
				return RegistryKey.OpenRemoteBaseKey(hive, computer);
			}
			catch (ArgumentException) { }
			catch (SecurityException) { }
			catch (UnauthorizedAccessException) { }
			catch { throw; }

			return null;
		}

		public static RegistryKey GetKey(RegistryHive hive, string key, bool writeMode)
		{
			return Registry.GetKey(Registry.GetKey(hive), key, writeMode);
		}

		public static RegistryKey GetKey(string computer, RegistryHive hive, string key, bool writeMode)
		{
			RegistryKey registryKey = GetKey(computer, hive);
			// A failed remote open gives null, but a null or empty key is still rejected as an
			// argument error first.
			if (registryKey == null)
			{
				if (key == null || key.Length == 0)
					throw new ArgumentException(Errors.INVALID_KEY, "key");
				return null;
			}
			// Static local base keys stay open; a remote base key is disposed once the subkey has
			// been opened from it.
			if (Info.IsMyComputer(computer))
				return GetKey(registryKey, key, writeMode);
			using (registryKey)
				return GetKey(registryKey, key, writeMode);
		}

		/// <summary>
		/// Parses a whole path: optional leading backslashes and a machine name, then the hive in
		/// short (HKLM) or long (HKEY_LOCAL_MACHINE) form, then an optional subkey. Letters match
		/// in either case, underscores exactly.
		/// </summary>
		public unsafe static RegistryKey GetKey(string key, bool writeMode)
		{
			int length = key == null ? 0 : key.Length;

			// Only "HKU" can be a complete path under 4 chars; null and empty keys also end up
			// here and throw.
			if (length < 4)
			{
				if (length == 3 && TxtComp.EqualNCInvariant(key, "HKU", false))
					return Microsoft.Win32.Registry.Users;
				throw new ArgumentException(Errors.INVALID_KEY, "key");
			}

			string computer = null;
			string subKey = null;
			RegistryHive hive;

			fixed (char* p = key)
			{
				char* c = p;
				bool hasComputer = false;

				// Skips leading backslashes while counting length down to the chars left from c;
				// the first char that is neither a backslash nor the start of "HK" begins a
				// machine name.
				while (true)
				{
					if ((*c == 'H' || *c == 'h') && (c[1] == 'K' || c[1] == 'k'))
						break;
					if (*c != '\\')
					{
						hasComputer = true;
						break;
					}
					// Fewer than three remaining chars cannot hold "HK" plus a hive letter.
					if ((--length) <= 2)
						throw new ArgumentException(Errors.INVALID_KEY, "key");
					c++;
				}

				if (hasComputer)
				{
					if (length < 5)
						throw new ArgumentException(Errors.INVALID_KEY, "key");

					// Trace for \\PC\HKLM\Soft: c is at 'P' with length 12, and the backslash is
					// found 1 char past c+1, so computer is "PC", c moves 3 chars to 'H', and
					// length becomes 9. Searching only length-4 chars leaves at least "HK" and one
					// hive char after the backslash.
					int index = Comp.IndexOf(c + 1, length - 4, '\\');
					if (index == -1)
						throw new ArgumentException(Errors.INVALID_KEY, "key");

					computer = Mutables.Create(c, ++index);
					c += ++index;
					length -= index;

					if ((*c != 'H' && *c != 'h') || (c[1] != 'K' && c[1] != 'k'))
						throw new ArgumentException(Errors.INVALID_KEY, "key");
				}

				// Drops "HK", so c now points at the short hive letters or at "EY_" of the long
				// form.
				length -= 2;
				c += 2;

				// The search starts at c+1, so the hive keeps at least one char. For "LM\Soft"
				// (length 7), subKey becomes "Soft" and length becomes 2; for "LM\" the backslash
				// is the last char, so only it is dropped and no subKey is made.
				int separator = Comp.IndexOf(c + 1, length - 1, '\\');
				if (separator != -1)
				{
					if (separator != (length - 2))
					{
						separator += 2;
						subKey = Mutables.Create(c + separator, length - separator);
						length = separator - 1;
					}
					else
						length--;
				}

				char c1 = *c;
				// length now covers only the hive text: 1 for HKU, 2 for the two-letter forms, or
				// a long name minus "HK", for example 16 for "EY_LOCAL_MACHINE".
				switch (length)
				{
					case 1:
						if (c1 != 'U' && c1 != 'u')
							throw new ArgumentException(Errors.INVALID_KEY, "key");
						hive = RegistryHive.Users;
						break;
					case 2:
						{
							char c2 = c[1];
							if (c1 == 'C' || c1 == 'c')
							{
								if (c2 == 'U' || c2 == 'u')
									hive = RegistryHive.CurrentUser;
								else if (c2 == 'R' || c2 == 'r')
									hive = RegistryHive.ClassesRoot;
								else if (c2 == 'C' || c2 == 'c')
									hive = RegistryHive.CurrentConfig;
								else
									throw new ArgumentException(Errors.INVALID_KEY, "key");
							}
							else if (c1 == 'L' || c1 == 'l')
							{
								if (c2 != 'M' && c2 != 'm')
									throw new ArgumentException(Errors.INVALID_KEY, "key");
								hive = RegistryHive.LocalMachine;
							}
							else if (c1 == 'P' || c1 == 'p')
							{
								if (c2 != 'D' && c2 != 'd')
									throw new ArgumentException(Errors.INVALID_KEY, "key");
								hive = RegistryHive.PerformanceData;
							}
							else if (c1 == 'D' || c1 == 'd')
							{
								if (c2 != 'D' && c2 != 'd')
									throw new ArgumentException(Errors.INVALID_KEY, "key");
								hive = RegistryHive.DynData;
							}
							else
								throw new ArgumentException(Errors.INVALID_KEY, "key");
						}
						break;
					// These six lengths are the long names after "HK"; the inner switch checks
					// what follows "EY_", for example 5 chars for USERS.
					case 8:
					case 11:
					case 15:
					case 16:
					case 17:
					case 19:
						if ((c1 != 'E' && c1 != 'e') || (c[1] != 'Y' && c[1] != 'y') || c[2] != '_')
							throw new ArgumentException(Errors.INVALID_KEY, "key");

						c += 3;
						length -= 3;
						switch (length)
						{
							case 5:
								if ((c[0] != 'U' && c[0] != 'u') ||
									(c[1] != 'S' && c[1] != 's') ||
									(c[2] != 'E' && c[2] != 'e') ||
									(c[3] != 'R' && c[3] != 'r') ||
									(c[4] != 'S' && c[4] != 's'))
									throw new ArgumentException(Errors.INVALID_KEY, "key");
								hive = RegistryHive.Users;
								break;
							case 8:
								if ((c[0] != 'D' && c[0] != 'd') ||
									(c[1] != 'Y' && c[1] != 'y') ||
									(c[2] != 'N' && c[2] != 'n') ||
									c[3] != '_' ||
									(c[4] != 'D' && c[4] != 'd') ||
									(c[5] != 'A' && c[5] != 'a') ||
									(c[6] != 'T' && c[6] != 't') ||
									(c[7] != 'A' && c[7] != 'a'))
									throw new ArgumentException(Errors.INVALID_KEY, "key");
								hive = RegistryHive.DynData;
								break;
							case 12:
								if (c[0] != 'C' && c[0] != 'c')
									throw new ArgumentException(Errors.INVALID_KEY, "key");
								if ((c[1] == 'U' || c[1] == 'u') &&
									(c[2] == 'R' || c[2] == 'r') &&
									(c[3] == 'R' || c[3] == 'r') &&
									(c[4] == 'E' || c[4] == 'e') &&
									(c[5] == 'N' || c[5] == 'n') &&
									(c[6] == 'T' || c[6] == 't') &&
									c[7] == '_' &&
									(c[8] == 'U' || c[8] == 'u') &&
									(c[9] == 'S' || c[9] == 's') &&
									(c[10] == 'E' || c[10] == 'e') &&
									(c[11] == 'R' || c[11] == 'r'))
									hive = RegistryHive.CurrentUser;
								else if ((c[1] == 'L' || c[1] == 'l') &&
									(c[2] == 'A' || c[2] == 'a') &&
									(c[3] == 'S' || c[3] == 's') &&
									(c[4] == 'S' || c[4] == 's') &&
									(c[5] == 'E' || c[5] == 'e') &&
									(c[6] == 'S' || c[6] == 's') &&
									c[7] == '_' &&
									(c[8] == 'R' || c[8] == 'r') &&
									(c[9] == 'O' || c[9] == 'o') &&
									(c[10] == 'O' || c[10] == 'o') &&
									(c[11] == 'T' || c[11] == 't'))
									hive = RegistryHive.ClassesRoot;
								else
									throw new ArgumentException(Errors.INVALID_KEY, "key");
								break;
							case 13:
								if ((c[0] != 'L' && c[0] != 'l') ||
									(c[1] != 'O' && c[1] != 'o') ||
									(c[2] != 'C' && c[2] != 'c') ||
									(c[3] != 'A' && c[3] != 'a') ||
									(c[4] != 'L' && c[4] != 'l') ||
									c[5] != '_' ||
									(c[6] != 'M' && c[6] != 'm') ||
									(c[7] != 'A' && c[7] != 'a') ||
									(c[8] != 'C' && c[8] != 'c') ||
									(c[9] != 'H' && c[9] != 'h') ||
									(c[10] != 'I' && c[10] != 'i') ||
									(c[11] != 'N' && c[11] != 'n') ||
									(c[12] != 'E' && c[12] != 'e'))
									throw new ArgumentException(Errors.INVALID_KEY, "key");
								hive = RegistryHive.LocalMachine;
								break;
							case 14:
								if ((c[0] != 'C' && c[0] != 'c') ||
									(c[1] != 'U' && c[1] != 'u') ||
									(c[2] != 'R' && c[2] != 'r') ||
									(c[3] != 'R' && c[3] != 'r') ||
									(c[4] != 'E' && c[4] != 'e') ||
									(c[5] != 'N' && c[5] != 'n') ||
									(c[6] != 'T' && c[6] != 't') ||
									c[7] != '_' ||
									(c[8] != 'C' && c[8] != 'c') ||
									(c[9] != 'O' && c[9] != 'o') ||
									(c[10] != 'N' && c[10] != 'n') ||
									(c[11] != 'F' && c[11] != 'f') ||
									(c[12] != 'I' && c[12] != 'i') ||
									(c[13] != 'G' && c[13] != 'g'))
									throw new ArgumentException(Errors.INVALID_KEY, "key");
								hive = RegistryHive.CurrentConfig;
								break;
							case 16:
								if ((c[0] != 'P' && c[0] != 'p') ||
									(c[1] != 'E' && c[1] != 'e') ||
									(c[2] != 'R' && c[2] != 'r') ||
									(c[3] != 'F' && c[3] != 'f') ||
									(c[4] != 'O' && c[4] != 'o') ||
									(c[5] != 'R' && c[5] != 'r') ||
									(c[6] != 'M' && c[6] != 'm') ||
									(c[7] != 'A' && c[7] != 'a') ||
									(c[8] != 'N' && c[8] != 'n') ||
									(c[9] != 'C' && c[9] != 'c') ||
									(c[10] != 'E' && c[10] != 'e') ||
									c[11] != '_' ||
									(c[12] != 'D' && c[12] != 'd') ||
									(c[13] != 'A' && c[13] != 'a') ||
									(c[14] != 'T' && c[14] != 't') ||
									(c[15] != 'A' && c[15] != 'a'))
									throw new ArgumentException(Errors.INVALID_KEY, "key");
								hive = RegistryHive.PerformanceData;
								break;
							default:
								throw new ArgumentException(Errors.INVALID_KEY, "key");
						}
						break;
					default:
						throw new ArgumentException(Errors.INVALID_KEY, "key");
				}
			}

			// Without a subkey, the base key itself is returned and writeMode is ignored; with a
			// subkey, the hive overloads open it.
			if (subKey == null)
			{
				if (computer == null)
					return GetKey(hive);
				return GetKey(computer, hive);
			}
			if (computer == null)
				return Registry.GetKey(hive, subKey, writeMode);
			return Registry.GetKey(computer, hive, subKey, writeMode);
		}

		/// <summary>
		/// Write mode uses CreateSubKey, which creates a missing key and opens it writable; read
		/// mode opens read-only, and OpenSubKey gives null for a missing key.
		/// </summary>
		public static RegistryKey GetKey(RegistryKey baseKey, string key, bool writeMode)
		{
			if (baseKey == null)
				throw new ArgumentNullException("baseKey", Errors.NULL_OBJECT);
			if (key == null || key.Length == 0)
				throw new ArgumentException(Errors.INVALID_KEY, "key");

			try
			{
				return (writeMode ? baseKey.CreateSubKey(key) : baseKey.OpenSubKey(key, false));
			}
			catch (UnauthorizedAccessException) { }
			catch (SecurityException) { }
			catch { throw; }

			return null;
		}

		public static bool DeleteSubKeyTree(RegistryKey baseKey, string key)
		{
			if (baseKey == null)
				throw new ArgumentNullException("baseKey", Errors.NULL_OBJECT);
			if (key == null || key.Length == 0)
				throw new ArgumentException(Errors.INVALID_KEY, "key");

			try
			{
				// RegistryKey.DeleteSubKeyTree throws ArgumentException for an absent subkey, so a
				// missing key counts as already deleted and returns true, while denied access
				// returns false.
				baseKey.DeleteSubKeyTree(key);

				return true;
			}
			catch (ArgumentException) { return true; }
			catch (SecurityException) { return false; }
			catch (UnauthorizedAccessException) { return false; }
			catch { throw; }
		}

		public static bool DeleteValue(RegistryKey key, string val)
		{
			if (key == null)
				throw new ArgumentNullException("key", Errors.NULL_OBJECT);
			if (val == null)
				throw new ArgumentNullException("val", Errors.NULL_STRING);

			try
			{
				// With throwOnMissingValue set to false, deleting an absent value still reports
				// true.
				key.DeleteValue(val, false);

				return true;
			}
			catch (SecurityException) { }
			catch (UnauthorizedAccessException) { }
			catch { throw; }

			return false;
		}

		/// <summary>
		/// Shared read path: key.GetValue returns def when the value is absent, and security, I/O
		/// and argument errors also give def; other exceptions propagate.
		/// </summary>
		private static object getValue(RegistryKey key, string val, object def)
		{
			if (key == null)
				throw new ArgumentNullException("key", Errors.NULL_OBJECT);
			if (val == null)
				throw new ArgumentNullException("val", Errors.NULL_STRING);

			try
			{
				return key.GetValue(val, def);
			}
			catch (SecurityException) { return def; }
			catch (IOException) { return def; }
			catch (ArgumentException) { return def; }
			catch { throw; }
		}

		public static byte[] GetValue(RegistryKey key, string val, byte[] def)
		{
			// Because of the as-cast, a value of another registry type yields null rather than
			// def.
			return (getValue(key, val, def) as byte[]);
		}

		public static string GetValue(RegistryKey key, string val, string def)
		{
			return (getValue(key, val, def) as string);
		}

		public static string[] GetValue(RegistryKey key, string val, string[] def)
		{
			return (getValue(key, val, def) as string[]);
		}

		public static string GetValueExpand(RegistryKey key, string val, string def)
		{
			// Expands %NAME% environment references in the text that was read, or in the default.
			def = Registry.GetValue(key, val, def);

			if (def != null)
				def = Environment.ExpandEnvironmentVariables(def);

			return def;
		}

		public static string[] GetValueExpand(RegistryKey key, string val, string[] def)
		{
			def = Registry.GetValue(key, val, def);

			// Elements are replaced inside the array that getValue returned, which is def itself
			// when the value is absent.
			if (def != null)
				for (int i = 0; i < def.Length; i++)
					def[i] = Environment.ExpandEnvironmentVariables(def[i]);

			return def;
		}

		public static int GetValue(RegistryKey key, string val, int def)
		{
			// A null default lets the type check tell a missing value from a present one; only
			// values boxed as int, as DWORDs are, are accepted, so a QWORD or a string gives def.
			object obj = getValue(key, val, null);
			if (obj is int)
				return (int)obj;
			return def;
		}

		public unsafe static uint GetValue(RegistryKey key, string val, uint def)
		{
			object obj = getValue(key, val, null);
			// Reinterprets the DWORD bits, so outside a checked context a stored -1 reads as
			// 4294967295, matching what WriteValue(uint) stores.
			if (obj is int)
				return (uint)(int)obj;
			return def;
		}

		public unsafe static float GetValue(RegistryKey key, string val, float def)
		{
			object obj = getValue(key, val, null);
			if (obj is int)
			{
				int val2 = (int)obj;
				// Reuses the 32-bit pattern that WriteValue(float) stored instead of converting
				// the number, so a stored 1.0f reads back as 1.0f.
				return *(float*)(void*)&val2;
			}
			return def;
		}

		public static byte GetValue(RegistryKey key, string val, byte def)
		{
			// Narrowing keeps only the low bits: a stored 300 read as a byte gives 44.
			return (byte)GetValue(key, val, (int)def);
		}

		public static sbyte GetValue(RegistryKey key, string val, sbyte def)
		{
			return (sbyte)GetValue(key, val, (int)def);
		}

		public static bool GetValue(RegistryKey key, string val, bool def)
		{
			// Any non-zero DWORD counts as true; a missing value falls back to def through 1 or 0.
			if (GetValue(key, val, (def ? 1 : 0)) == 0)
				return false;
			return true;
		}

		public static short GetValue(RegistryKey key, string val, short def)
		{
			return (short)GetValue(key, val, (int)def);
		}

		public static ushort GetValue(RegistryKey key, string val, ushort def)
		{
			return (ushort)GetValue(key, val, (int)def);
		}

		public static ushort GetValue(RegistryKey key, string val, char def)
		{
			// Returns the char code as a ushort, not as a char.
			return (ushort)GetValue(key, val, (int)def);
		}

		/// <summary>
		/// Reads the 8 raw bytes that WriteValue(long) stores; anything else yields the default.
		/// </summary>
		public unsafe static long GetValue(RegistryKey key, string val, long def)
		{
			byte[] obj = getValue(key, val, null) as byte[];
			// The bytes are taken in the machine's native order, the same order the 8-byte writers
			// below use.
			if (obj != null && obj.Length == 8)
				fixed (byte* p = obj) return *(long*)p;
			return def;
		}

		public static DateTime GetValue(RegistryKey key, string val, DateTime def)
		{
			try
			{
				// The 8 bytes are read as ticks through the long overload; ticks outside
				// DateTime's range make the constructor throw, and any exception returns def.
				return new DateTime(Registry.GetValue(key, val, def.Ticks));
			}
			catch { return def; }
		}

		/// <summary>
		/// SetValue picks the registry type from the boxed value: int becomes a DWORD, string a
		/// string, string[] a multi-string and byte[] binary. Security and access errors return
		/// false, and other exceptions propagate.
		/// </summary>
		private static bool writeValue(RegistryKey key, string val, object objValue)
		{
			if (key == null)
				throw new ArgumentNullException("key", Errors.NULL_OBJECT);
			if (val == null)
				throw new ArgumentNullException("val", Errors.NULL_STRING);
			if (objValue == null)
				throw new ArgumentNullException("objValue", Errors.NULL_OBJECT);

			try
			{
				key.SetValue(val, objValue);

				return true;
			}
			catch (SecurityException) { }
			catch (UnauthorizedAccessException) { }
			catch { throw; }

			return false;
		}

		public static bool WriteValue(RegistryKey key, string val, int valSet)
		{
			return writeValue(key, val, (object)valSet);
		}

		public static bool WriteValue(RegistryKey key, string val, bool valSet)
		{
			return writeValue(key, val, (object)(valSet ? 1 : 0));
		}

		public static bool WriteValue(RegistryKey key, string val, byte valSet)
		{
			// Smaller integer types are widened to int, stored as DWORDs, and narrowed again by
			// the matching GetValue overloads.
			return writeValue(key, val, (object)(int)valSet);
		}

		public static bool WriteValue(RegistryKey key, string val, sbyte valSet)
		{
			return writeValue(key, val, (object)(int)valSet);
		}

		public static bool WriteValue(RegistryKey key, string val, short valSet)
		{
			return writeValue(key, val, (object)(int)valSet);
		}

		public static bool WriteValue(RegistryKey key, string val, ushort valSet)
		{
			return writeValue(key, val, (object)(int)valSet);
		}

		public static bool WriteValue(RegistryKey key, string val, char valSet)
		{
			return writeValue(key, val, (object)(int)valSet);
		}

		public static bool WriteValue(RegistryKey key, string val, uint valSet)
		{
			// Keeps the same 32 bits, so GetValue(uint) restores the original value.
			return writeValue(key, val, (object)(int)valSet);
		}

		public unsafe static bool WriteValue(RegistryKey key, string val, float valSet)
		{
			// Stores the float's bit pattern as a DWORD, which GetValue(float) reads back.
			return writeValue(key, val, (object)*(int*)&valSet);
		}

		public static unsafe bool WriteValue(RegistryKey key, string val, long valSet)
		{
			// Eight raw bytes in native byte order become a binary value, which GetValue(long)
			// reads back.
			byte[] valBytes = new byte[8];
			fixed (byte* pBytes = valBytes)
				*((long*)pBytes) = valSet;

			return writeValue(key, val, valBytes);
		}

		public static unsafe bool WriteValue(RegistryKey key, string val, ulong valSet)
		{
			byte[] valBytes = new byte[8];
			fixed (byte* pBytes = valBytes)
				*((ulong*)pBytes) = valSet;

			return writeValue(key, val, valBytes);
		}

		public static unsafe bool WriteValue(RegistryKey key, string val, double valSet)
		{
			byte[] valBytes = new byte[8];
			fixed (byte* pBytes = valBytes)
				*((double*)pBytes) = valSet;

			return writeValue(key, val, valBytes);
		}

		public static unsafe bool WriteValue(RegistryKey key, string val, DateTime valSet)
		{
			byte[] valBytes = new byte[8];
			// Copies the 8 bytes of the DateTime struct exactly as they sit in memory.
			fixed (byte* pBytes = valBytes)
				*((DateTime*)pBytes) = valSet;

			return writeValue(key, val, valBytes);
		}

		public static unsafe bool WriteValue(RegistryKey key, string val, decimal valSet)
		{
			// A decimal takes 16 bytes, so it is stored as a 16-byte binary value.
			byte[] valBytes = new byte[16];
			fixed (byte* pBytes = valBytes)
				*((decimal*)pBytes) = valSet;

			return writeValue(key, val, valBytes);
		}

		public static bool WriteValue(RegistryKey key, string val, string valSet)
		{
			return writeValue(key, val, (object)valSet);
		}

		public static bool WriteValue(RegistryKey key, string val, string[] valSet)
		{
			return writeValue(key, val, (object)valSet);
		}

		public static bool WriteValue(RegistryKey key, string val, byte[] valSet)
		{
			return writeValue(key, val, (object)valSet);
		}

		public static string[] GetSubKeyNames(RegistryKey key)
		{
			if (key == null)
				throw new ArgumentNullException("key", Errors.NULL_OBJECT);

			try
			{
				// Only SecurityException maps to null; every other failure propagates.
				return key.GetSubKeyNames();
			}
			catch (SecurityException)
			{
				return null;
			}
			catch { throw; }
		}

		public static string[] GetValueNames(RegistryKey key)
		{
			if (key == null)
				throw new ArgumentNullException("key", Errors.NULL_OBJECT);

			try
			{
				// As with subkey names, only SecurityException maps to null.
				return key.GetValueNames();
			}
			catch (SecurityException)
			{
				return null;
			}
			catch { throw; }
		}
	}
}
