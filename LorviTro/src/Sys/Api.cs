/*
 * Declares static P/Invoke bindings to Windows kernel32, advapi32 and secur32 functions. They
 * cover error mode, locale identifiers, environment and system paths, user names, file and
 * directory operations, process handles and console state. Most calls take a caller-supplied
 * StringBuilder or a raw char or byte pointer together with its length, so the caller sizes the
 * buffer and reads back the count the call returns. Several calls take pointers to
 * FileAttributeData or FileTime, which is why the class is unsafe. SuppressUnmanagedCodeSecurity
 * skips the per-call permission stack walk on runtimes that enforce code access security.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Security;
using System.IO;

namespace LorviTro.Sys
{
  // Reference: http://msdn.microsoft.com/en-us/library/windows/desktop/dd145036(v=vs.85).aspx
  [SuppressUnmanagedCodeSecurity]
  public static unsafe class Api
  {
    /// <summary>
    /// The DLL names are used by the DllImport attributes below; on Windows, CharSet.Auto binds the
    /// wide (W) entry points.
    /// </summary>
    public const string KERNEL32 = "kernel32.dll", IPHLPAPI = "iphlpapi.dll", USER32 = "user32.dll", ADVAPI32 = "advapi32.dll", SECUR32 = "secur32.dll";
    /// <summary>
    /// This is the classic Windows path limit in characters, including the terminating null, for
    /// sizing path buffers.
    /// </summary>
    public const int MAX_PATH = 260;

    // -------------------------------------------------------------------------

    [DllImport(KERNEL32)] public static extern int SetErrorMode(int newMode);
    /// <summary>
    /// The handle is pointer-typed, so an IntPtr such as one from OpenProcess must be converted
    /// with ToPointer() before it is passed.
    /// </summary>
    [DllImport(KERNEL32)] public static extern bool CloseHandle(void* handle);

    // -------------------------------------------------------------------------

    [DllImport(KERNEL32)] public static extern int GetSystemDefaultLCID();
    /// <summary>
    /// Returns the current user's locale identifier, which can differ from the system default
    /// above.
    /// </summary>
    [DllImport(KERNEL32)] public static extern int GetUserDefaultLCID();

    // -------------------------------------------------------------------------
    // Reference: http://stackoverflow.com/q/566186/270145
    // http://msdn.microsoft.com/en-us/library/windows/desktop/ms686206(v=vs.85).aspx

    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern bool SetEnvironmentVariable(string lpName, string lpValue);
    /// <summary>
    /// These buffer calls return the chars written, or the size needed when the buffer is too
    /// short, so callers must compare the result with the length they passed.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern int GetWindowsDirectory(StringBuilder sb, int length);
    /// <summary>
    /// Its result counts the terminating null even on success, unlike GetEnvironmentVariable and
    /// the directory calls.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern int ExpandEnvironmentStrings(string lpSrc, StringBuilder lpDst, int nSize);
    /// <summary>
    /// Returns 0 when the variable is not found; SetLastError keeps the reason readable through
    /// Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern int GetEnvironmentVariable(string lpName, StringBuilder lpValue, int size);
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern int GetSystemDirectory(StringBuilder sb, int length);
    /// <summary>
    /// Its argument order is reversed: the length comes first, then the buffer. The result excludes
    /// the null, and the path ends with a backslash.
    /// </summary>
    [DllImport(KERNEL32, CharSet = CharSet.Auto)] public static extern uint GetTempPath(int bufferLen, StringBuilder buffer);

    // -------------------------------------------------------------------------

    [DllImport(ADVAPI32, CharSet = CharSet.Auto)] public static extern bool GetUserName(StringBuilder lpBuffer, ref int nSize);
    /// <summary>
    /// The byte return is zero on failure; when the buffer is too small, the ref length is updated
    /// to the size needed.
    /// </summary>
    [DllImport(SECUR32, EntryPoint = nameof(GetUserNameEx), CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern byte GetUserNameEx(int format, StringBuilder domainName, ref int domainNameLen);

    /// <summary>
    /// Milliseconds since system start, as a uint; the value wraps to zero after about 49.7 days,
    /// so elapsed time needs unsigned subtraction.
    /// </summary>
    [DllImport(KERNEL32)] public static extern uint GetTickCount();

    /// <summary>
    /// Returns 0 on failure, such as a missing path, or the size needed when cchBuffer is too
    /// small.
    /// </summary>
    [DllImport(KERNEL32, CharSet = CharSet.Auto)]
    public static extern int GetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, int cchBuffer);

    // -------------------------------------------------------------------------

    // http://msdn.microsoft.com/en-us/library/aa365200
    // http://msdn.microsoft.com/en-us/library/aa364439
    // http://msdn.microsoft.com/en-us/library/aa364967

    [DllImport(KERNEL32, CharSet = CharSet.Auto)] public static extern bool CreateDirectory(string path, void* lpSecurityAttributes);
    /// <summary>
    /// When failIfExists is true, the call fails instead of overwriting an existing dst.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern bool CopyFile(string src, string dst, bool failIfExists);
    /// <summary>
    /// fileInfoLevel must select the standard info level so that the data written matches the
    /// FileAttributeData layout; the pointer must stay fixed during the call.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern bool GetFileAttributesEx(string name, int fileInfoLevel, FileAttributeData* lpFileInformation);
    /// <summary>
    /// The System.IO.FileAttributes values are passed through as the Win32 attribute bits.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern bool SetFileAttributes(string name, FileAttributes attr);
    /// <summary>
    /// A null time pointer leaves that timestamp unchanged; hFile needs write-attributes access.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true)] public static extern bool SetFileTime(IntPtr hFile, FileTime* creationTime, FileTime* lastAccessTime, FileTime* lastWriteTime);
    /// <summary>
    /// mustBeZero is the file-part out pointer, and passing IntPtr.Zero skips it; the call returns
    /// the length written, or the size needed if numBufferChars is too short.
    /// </summary>
    [DllImport(KERNEL32, CharSet = CharSet.Auto)] public static extern int GetFullPathName(char* path, int numBufferChars, char* buffer, IntPtr mustBeZero);
    /// <summary>
    /// Fails when dst already exists; it never overwrites.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern bool MoveFile(string src, string dst);
    /// <summary>
    /// Succeeds only on an empty directory.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern bool RemoveDirectory(string path);
    /// <summary>
    /// Returns -1 (INVALID_FILE_ATTRIBUTES) when the path is missing or unreadable.
    /// </summary>
    [DllImport(KERNEL32, CharSet = CharSet.Auto)] public static extern int GetFileAttributes(string path);
    /// <summary>
    /// ExactSpelling binds the wide entry point directly; it takes a null-terminated UTF-16 string.
    /// </summary>
    [DllImport(KERNEL32, ExactSpelling = true)] public static extern int GetFileAttributesW(char* path);
    /// <summary>
    /// The ANSI variant, taking a null-terminated byte string in the system code page.
    /// </summary>
    [DllImport(KERNEL32, ExactSpelling = true)] public static extern int GetFileAttributesA(byte* path);
    /// <summary>
    /// Returns the chars written without the null, or the size needed including the null when
    /// nBufferLength is too small.
    /// </summary>
    [DllImport(KERNEL32, ExactSpelling = true, CharSet = CharSet.Unicode)] public static extern int GetCurrentDirectoryW(int nBufferLength, char* lpBuffer);
    /// <summary>
    /// Same contract as the wide form above, with bytes in the ANSI code page.
    /// </summary>
    [DllImport(KERNEL32, ExactSpelling = true, CharSet = CharSet.Ansi)] public static extern int GetCurrentDirectoryA(int nBufferLength, byte* lpBuffer);
    /// <summary>
    /// Changes the process-wide current directory, which affects relative paths on every thread.
    /// </summary>
    [DllImport(KERNEL32, CharSet = CharSet.Auto)] public static extern bool SetCurrentDirectory(string path);
    /// <summary>
    /// Declared with CharSet.Unicode to match its char pointers; any change must keep the pointer type
    /// matched to the entry point that gets bound.
    /// </summary>
    [DllImport(KERNEL32, CharSet = CharSet.Unicode)] public static extern int GetLongPathName(char* path, char* longPathBuffer, int bufferLength);

    /// <summary>
    /// Fails on read-only files, so SetFileAttributes must clear that bit first.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern bool DeleteFile(string path);

    // -------------------------------------------------------------------------

    [DllImport(KERNEL32, CharSet = CharSet.Auto)] public static extern string GetCommandLine();
    /// <summary>
    /// A null handle yields the path of the process executable; the name is truncated when length
    /// is too short.
    /// </summary>
    [DllImport(KERNEL32, CharSet = CharSet.Auto)] public static extern int GetModuleFileName(HandleRef hModule, StringBuilder buffer, int length);

    // -------------------------------------------------------------------------

    [DllImport(KERNEL32, CharSet = CharSet.Auto)] public static extern IntPtr OpenProcess(int access, bool inherit, int processId);
    /// <summary>
    /// The handle needs set-information access.
    /// </summary>
    [DllImport(KERNEL32, CharSet = CharSet.Auto)] public static extern bool SetPriorityClass(IntPtr handle, int priorityClass);
    /// <summary>
    /// Returns a pseudo-handle that needs no CloseHandle.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern IntPtr GetCurrentProcess();
    /// <summary>
    /// The id is returned as uint, while OpenProcess takes it as int.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern uint GetCurrentProcessId();

    // -------------------------------------------------------------------------

    [DllImport(KERNEL32, CharSet = CharSet.Auto)] public static extern int GetConsoleWindow();
    /// <summary>
    /// Fails when no console is attached; the error stays readable through
    /// Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true, CharSet = CharSet.Auto)] public static extern bool SetConsoleTitle(string title);
    /// <summary>
    /// Returns the code page used for console input.
    /// </summary>
    [DllImport(KERNEL32)] public static extern uint GetConsoleCP();
    /// <summary>
    /// Returns false when the handle is not a console, for example when the stream is redirected to
    /// a file.
    /// </summary>
    [DllImport(KERNEL32, SetLastError = true)] public static extern bool GetConsoleMode(IntPtr hConsoleHandle, out int mode);
  }
}
