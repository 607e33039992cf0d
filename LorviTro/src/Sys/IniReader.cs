/*
 * Reads, writes and deletes keys and sections of one INI-style file through the ANSI kernel32
 * profile functions, and can rewrite the whole file in a tidied form. The constructor encodes the
 * path once; each call then encodes section, key and value into reused byte buffers, pins them and
 * passes them to the API. A missing file gives the caller's default on reads and is a no-op on
 * removals. When a call returns a doubtful result, throwError checks file access before turning
 * the last Win32 error into an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security;
using System.IO;
using LorviTro.Arr;
using LorviTro.Col;
using LorviTro.Txt;
using LorviTro.Lit;

namespace LorviTro.Sys
{
	[SuppressUnmanagedCodeSecurity]
	public sealed partial class IniReader
	{
		/// <summary>
		/// Buffers shared by every call on this instance, each cleared and refilled per call, so
		/// concurrent calls on one instance would overwrite each other's contents.
		/// </summary>
		private Bytes Filename, AppName, KeyName, DefaultString, ReturnString;
		private CodePage codePage;
		private string fileName;

		[DllImport("kernel32.dll", EntryPoint="GetPrivateProfileStringA", CallingConvention=CallingConvention.StdCall, ExactSpelling=true, SetLastError=true)]
		private static unsafe extern uint GetPrivateProfileString(byte* lpAppName, byte* lpKeyName, byte* lpDefault, byte* lpReturnString, uint nSize, byte* lpFilename);
		[DllImport("kernel32.dll", EntryPoint="GetPrivateProfileIntA", CallingConvention=CallingConvention.StdCall, ExactSpelling=true, SetLastError=true)]
		private static unsafe extern uint GetPrivateProfileInt(byte* lpAppName, byte* lpKeyName, uint nDefault, byte* lpFilename);
		[DllImport("kernel32.dll", EntryPoint="WritePrivateProfileStringA", CallingConvention=CallingConvention.StdCall, ExactSpelling=true, SetLastError=true)]
		private static unsafe extern uint WritePrivateProfileString(byte* lpAppName, byte* lpKeyName, byte* lpString, byte* lpFilename);

		public CodePage CodePage { get { return codePage; } }
		public string IniFile { get { return fileName; } }
		public bool IniExist { get { return FileHelpers.PathExist(IniFile, false); } }

		/// <summary>
		/// A missing file counts as readable, matching the read methods, which return the default
		/// without touching the API when the file is absent.
		/// </summary>
		public bool IsReadable
		{
			get
			{
				if (!IniExist) return true;
				FileStream stream = null;
				try
				{
					stream = FileHelpers.CreateFileStream(IniFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					return true;
				}
				catch
				{
					return false;
				}
				finally
				{
					if (stream != null) stream.Close();
				}
			}
		}

		/// <summary>
		/// OpenOrCreate means this check creates an empty file at IniFile when none exists.
		/// </summary>
		public bool IsWriteable
		{
			get
			{
				FileStream stream = null;
				try
				{
					stream = FileHelpers.CreateFileStream(IniFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
					return true;
				}
				catch
				{
					return false;
				}
				finally
				{
					if (stream != null) stream.Close();
				}
			}
		}

		public IniReader(string file) : this(file, CodePage.AnsiDefault) { }

		public IniReader(string file, CodePage codePage)
		{
			// Only single-byte code pages are accepted, since every string goes through the ANSI
			// entry points as one byte per character.
			if (codePage.MaxSize != 1) throw new ArgumentException(Errors.IR_CP_UNSUPPORTED, "codePage");
			file = FileHelpers.GetFullPath(file, false);
			if (file.Length == 0) throw new ArgumentException(Errors.IR_CP_BAD_FILE_NAME, "file");
			this.fileName = file;
			// The path is always encoded with the ANSI default code page, whatever codePage was
			// chosen for section, key and value text.
			this.Filename = new Bytes(false, true, CodePage.AnsiDefault);
			CodePage.AnsiDefault.BytesWrite(this.Filename, file, false);
			// A zero byte is written after the text and then dropped from Length, so the array
			// handed to the API is null-terminated while the logical length stays the text length;
			// every buffer below repeats this step.
			this.Filename.Append((byte)0);
			this.Filename.Length--;
			// Initial capacities: 128 bytes for names, 1024 for values.
			this.AppName = new Bytes(128, false, false, codePage);
			this.KeyName = new Bytes(128, false, false, codePage);
			this.DefaultString = new Bytes(1024, false, false, codePage);
			this.ReturnString = new Bytes(1024, false, false, codePage);
			this.codePage = codePage;
		}

		/// <summary>
		/// Type 0 checks read access, 1 write access, and 2 allows a missing file; it throws only
		/// when the check fails and the last Win32 error is non-zero, otherwise it returns quietly.
		/// </summary>
		private void throwError(string apiFunction, int type)
		{
			switch (type)
			{
				case 0:
					if (IsReadable) return;
					break;
				case 1:
					if (IsWriteable) return;
					break;
				case 2:
					if (!IniExist || IsWriteable) return;
					break;
			}
			int error = Marshal.GetLastWin32Error();
			if (error != 0) throw new Win32Exception(error, string.Format(Errors.FORMAT_WIN32_GETLASTERROR, apiFunction, error));
		}

		public uint GetUInt(string section, string key, uint def)
		{
			// Returning here comes before argument validation, so an empty section or key does not
			// throw while the file is absent.
			if (!IniExist) return def;
			AppName.Clear();
			KeyName.Clear();
			if (section == null || section.Length == 0) throw new ArgumentNullException("section", Errors.STRING_EMPTY);
			if (key == null || key.Length == 0) throw new ArgumentNullException("key", Errors.STRING_EMPTY);
			codePage.BytesWrite(AppName, section, false);
			codePage.BytesWrite(KeyName, key, false);
			AppName.Append((byte)0);
			AppName.Length--;
			KeyName.Append((byte)0);
			KeyName.Length--;
			uint ret;
			unsafe
			{
				fixed (byte* ptrAppName = AppName.Array, ptrKeyName = KeyName.Array, ptrIniName = Filename.Array)
					ret = GetPrivateProfileInt(ptrAppName, ptrKeyName, def, ptrIniName);
			}
			// A result equal to def cannot tell a missing key from a stored value equal to the
			// default, so it is treated as an error only if the file cannot be read.
			if (ret == def) throwError("GetPrivateProfileInt", 0);
			return ret;
		}

		public int GetInt(string section, string key, int def)
		{
			// The casts keep the bit pattern, so def -1 goes out as 4294967295 and a stored -1
			// comes back as -1.
			return (int)GetUInt(section, key, (uint)def);
		}

		public bool GetBool(string section, string key, bool def)
		{
			// The default is passed as "1" or "0" so a missing key parses to def; any text that
			// parses to neither Yes nor No also yields def.
			CompType type = StrToNum.StrToBoolSpEn(GetString(section, key, def ? "1" : "0"), true, true, true, true, false, false, true);
			switch (type)
			{
				case CompType.Yes: return true;
				case CompType.No: return false;
				default: return def;
			}
		}

		public string GetString(string section, string key, string def)
		{
			if (!IniExist) return def;
			AppName.Clear();
			KeyName.Clear();
			ReturnString.Clear();
			DefaultString.Clear();
			if (section == null || section.Length == 0) throw new ArgumentNullException("section", Errors.STRING_EMPTY);
			if (key == null || key.Length == 0) throw new ArgumentNullException("key", Errors.STRING_EMPTY);
			codePage.BytesWrite(AppName, section, false);
			codePage.BytesWrite(KeyName, key, false);
			codePage.BytesWrite(DefaultString, def, false);
			AppName.Append((byte)0);
			AppName.Length--;
			KeyName.Append((byte)0);
			KeyName.Length--;
			DefaultString.Append((byte)0);
			DefaultString.Length--;
			// When the value fills the buffer, the API returns nSize - 1. For example, a 2000-byte
			// value with capacity 1024 returns 1023, so the buffer grows and the read repeats.
			// After ten tries, or once capacity passes 1 << 20 bytes, IR_BIG_STRING is thrown.
			for (int i = 0; i < 10; i++)
			{
				uint ret;
				uint lenMaxCapacity = (uint)ReturnString.Capacity;
				unsafe
				{
					fixed (byte* ptrAppName = AppName.Array, ptrKeyName = KeyName.Array, ptrIniName = Filename.Array, ptrDefault = DefaultString.Array, ptrReturn = ReturnString.Array)
						ret = GetPrivateProfileString(ptrAppName, ptrKeyName, ptrDefault, ptrReturn, lenMaxCapacity, ptrIniName);
				}
				if (ret >= lenMaxCapacity - 1)
				{
					if (ReturnString.Capacity > 1 << 20) break;
					ReturnString.EnsureAppend((int)lenMaxCapacity * 2);
					continue;
				}
				// Zero means an empty value, or a missing key with an empty default; both give an
				// empty string unless the file is unreadable.
				if (ret == 0)
				{
					throwError("GetPrivateProfileString", 0);
					return Others.Empty;
				}
				ReturnString.Length = (int)ret;
				return ReturnString.ToString();
			}
			throw new InvalidOperationException(Errors.IR_BIG_STRING);
		}

		/// <summary>
		/// There is no IniExist check because WritePrivateProfileString creates the file when it
		/// does not exist.
		/// </summary>
		public void WriteKey(string section, string key, string value)
		{
			AppName.Clear();
			KeyName.Clear();
			DefaultString.Clear();
			if (section == null || section.Length == 0) throw new ArgumentNullException("section", Errors.STRING_EMPTY);
			if (key == null || key.Length == 0) throw new ArgumentNullException("key", Errors.STRING_EMPTY);
			if (value == null) throw new ArgumentNullException("value", Errors.NULL_STRING);
			codePage.BytesWrite(AppName, section, false);
			codePage.BytesWrite(KeyName, key, false);
			codePage.BytesWrite(DefaultString, value, false);
			AppName.Append((byte)0);
			AppName.Length--;
			KeyName.Append((byte)0);
			KeyName.Length--;
			DefaultString.Append((byte)0);
			DefaultString.Length--;
			unsafe
			{
				fixed (byte* ptrAppName = AppName.Array, ptrKeyName = KeyName.Array, ptrIniName = Filename.Array, ptrDefault = DefaultString.Array)
					if (WritePrivateProfileString(ptrAppName, ptrKeyName, ptrDefault, ptrIniName) == 0) throwError("WritePrivateProfileString", 1);
			}
		}

		public void RemoveKey(string section, string key)
		{
			if (!IniExist) return;
			AppName.Clear();
			KeyName.Clear();
			if (section == null || section.Length == 0) throw new ArgumentNullException("section", Errors.STRING_EMPTY);
			if (key == null || key.Length == 0) throw new ArgumentNullException("key", Errors.STRING_EMPTY);
			codePage.BytesWrite(AppName, section, false);
			codePage.BytesWrite(KeyName, key, false);
			AppName.Append((byte)0);
			AppName.Length--;
			KeyName.Append((byte)0);
			KeyName.Length--;
			unsafe
			{
				fixed (byte* ptrAppName = AppName.Array, ptrKeyName = KeyName.Array, ptrIniName = Filename.Array)
					if (WritePrivateProfileString(ptrAppName, ptrKeyName, null, ptrIniName) == 0) throwError("WritePrivateProfileString", 2);
			}
		}

		public void RemoveSection(string section)
		{
			if (!IniExist) return;
			AppName.Clear();
			if (section == null || section.Length == 0) throw new ArgumentNullException("section", Errors.STRING_EMPTY);
			codePage.BytesWrite(AppName, section, false);
			AppName.Append((byte)0);
			AppName.Length--;
			unsafe
			{
				fixed (byte* ptrAppName = AppName.Array, ptrIniName = Filename.Array)
					if (WritePrivateProfileString(ptrAppName, null, null, ptrIniName) == 0) throwError("WritePrivateProfileString", 2);
			}
		}

		/// <summary>
		/// Names of every section of the file, in file order; an absent file gives none.
		/// </summary>
		public string[] GetSectionNames()
		{
			if (!IniExist) return ArrGeneral.ArrayEmptyString;
			return getNames(false);
		}

		/// <summary>
		/// Names of every key of the section, in file order; an absent file gives none.
		/// </summary>
		public string[] GetKeyNames(string section)
		{
			if (!IniExist) return ArrGeneral.ArrayEmptyString;
			AppName.Clear();
			if (section == null || section.Length == 0) throw new ArgumentNullException("section", Errors.STRING_EMPTY);
			codePage.BytesWrite(AppName, section, false);
			AppName.Append((byte)0);
			AppName.Length--;
			return getNames(true);
		}

		/// <summary>
		/// With a null section the API lists every section name, with a null key every key of
		/// AppName; each name ends in a zero byte and the list in a second one. A list that fills
		/// the buffer comes back as nSize - 2, so the buffer doubles and the read repeats, within
		/// the same limits as GetString.
		/// </summary>
		private unsafe string[] getNames(bool keys)
		{
			ReturnString.Clear();
			for (int i = 0; i < 10; i++)
			{
				uint ret;
				uint lenMaxCapacity = (uint)ReturnString.Capacity;
				fixed (byte* ptrAppName = AppName.Array, ptrIniName = Filename.Array, ptrReturn = ReturnString.Array)
					ret = GetPrivateProfileString(keys ? ptrAppName : null, null, null, ptrReturn, lenMaxCapacity, ptrIniName);
				if (ret >= lenMaxCapacity - 2)
				{
					if (ReturnString.Capacity > 1 << 20) break;
					ReturnString.Capacity = (int)lenMaxCapacity << 1;
					continue;
				}
				if (ret == 0)
				{
					throwError("GetPrivateProfileString", 0);
					return ArrGeneral.ArrayEmptyString;
				}
				byte[] arr = ReturnString.Array;
				Strings names = new Strings();
				for (int start = 0, end = 0; end <= ret; end++)
				{
					if (end == ret || arr[end] == 0)
					{
						if (end > start) names.Append(codePage.GetString(arr, start, end - start));
						start = end + 1;
					}
				}
				return names.ArrayCopy;
			}
			throw new InvalidOperationException(Errors.IR_BIG_STRING);
		}

		public bool SectionExist(string section)
		{
			return TxtComp.IndexOf(GetSectionNames(), section, Ordinal.Invariant, false) != -1;
		}

		public bool KeyExist(string section, string key)
		{
			// The section is looked up first, so a missing section answers false without listing
			// its keys.
			if (!SectionExist(section)) return false;
			return TxtComp.IndexOf(GetKeyNames(section), key, Ordinal.Invariant, false) != -1;
		}

		/// <summary>
		/// Every section, key and value is read into memory before the file is recreated with
		/// FileMode.Create, because that truncates the file and later reads would find nothing.
		/// </summary>
		public void Reformat(bool removeEmptys, bool properCase)
		{
			Chars chars = new Chars(1 << 10);
			string[] sections = GetSectionNames();
			for(int i = 0; i < sections.Length; i++)
			{
				bool written = false;
				string sec = sections[i];
				// When empty entries are kept, the header is written at once, so sections without
				// keys survive; otherwise it is deferred until the first key that is kept.
				if (!removeEmptys && sec.Length > 0)
				{
					written = true;
					chars.Append('[');
					if (properCase) chars.Append(Texts.ToProper(sec, ParagraphMode.Nothing, true, TableCase.Invariant));
					else chars.Append(sec);
					chars.AppendLine(']');
				}
				string[] keys = GetKeyNames(sec);
				for(int j = 0; j < keys.Length; j++)
				{
					string key = keys[j];
					string value = GetString(sec, key, null);
					// && binds tighter than ||, so a key is kept when its value is non-empty, or
					// when empties are kept and the key name is non-empty. With removeEmptys true,
					// a key with an empty value is dropped, and a section with no kept keys gets
					// no header.
					if (value.Length > 0 || !removeEmptys && key.Length > 0)
					{
						if (!written)
						{
							written = true;
							chars.Append('[');
							if (properCase) chars.Append(Texts.ToProper(sec, ParagraphMode.Nothing, true, TableCase.Invariant));
							else chars.Append(sec);
							chars.AppendLine(']');
						}
						if (properCase) chars.Append(Texts.ToProper(key, ParagraphMode.Nothing, true, TableCase.Invariant));
						else chars.Append(key);
						chars.Append('=');
						chars.AppendLine(value);
					}
				}
				// A blank line separates each written section from the next.
				if (written) chars.AppendLine();
			}
			chars.StreamWrite(FileHelpers.CreateFileStream(IniFile, FileMode.Create, FileAccess.Write, FileShare.Read), true, codePage, false, false);
		}
	}
}
