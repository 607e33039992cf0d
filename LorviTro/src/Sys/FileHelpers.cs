using System;
using System.IO;
using LorviTro.Lit;

namespace LorviTro.Sys
{
	/// <summary>
	/// File system helpers for IniReader and the programs: full paths that never throw on bad
	/// input, existence tests and file streams.
	/// </summary>
	public static partial class FileHelpers
	{
		/// <summary>
		/// The absolute form of path. A null, empty or invalid path gives an empty string, unless
		/// throwError asks for the exception of Path.GetFullPath.
		/// </summary>
		public static string GetFullPath(string path, bool throwError)
		{
			if (path == null || path.Length == 0)
				return Others.Empty;
			try
			{
				return Path.GetFullPath(path);
			}
			catch
			{
				if (throwError) throw;
				return Others.Empty;
			}
		}

		/// <summary>
		/// Whether path names an existing directory (isDirectory) or an existing file.
		/// </summary>
		public static bool PathExist(string path, bool isDirectory)
		{
			if (path == null || path.Length == 0)
				return false;
			return isDirectory ? Directory.Exists(path) : File.Exists(path);
		}

		/// <summary>
		/// Opens path as a FileStream with the given mode, access and sharing.
		/// </summary>
		public static FileStream CreateFileStream(string path, FileMode mode, FileAccess access, FileShare share)
		{
			return new FileStream(path, mode, access, share);
		}
	}
}
