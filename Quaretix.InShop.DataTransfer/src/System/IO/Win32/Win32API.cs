/*
 * Declares the kernel32 entry points for reading file attributes, resolving paths, creating,
 * removing and switching directories, and opening, seeking and deleting files, along with the two
 * enums they need. Every string-taking import binds the W function with CharSet.Unicode.
 * SetLastError lets callers read Marshal.GetLastWin32Error after a failure.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace System.IO.Win32
{
    /// <summary>
    /// The kernel32 functions behind Win32File and Win32Directory. They take paths with the
    /// long-path prefix (\\?\), so files past MAX_PATH can be used. Only Windows has them; the
    /// callers reach them only when AllowLongPathNames is set.
    /// </summary>
    internal static class Win32API
    {
        /// <summary>
        /// Returns false on failure, and MarshalAs Bool maps the 4-byte Win32 BOOL. The struct is
        /// filled in place through ref.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool GetFileAttributesExW(string lpFileName, GET_FILEEX_INFO_LEVELS fInfoLevelId, ref WIN32_FILE_ATTRIBUTE_DATA lpFileInformation);

        /// <summary>
        /// When nBufferLength is too small, this returns the needed length including the
        /// terminator, and it returns 0 on error. Callers can therefore size the StringBuilder and
        /// call again.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint GetFullPathNameW(string lpFileName, uint nBufferLength, StringBuilder lpBuffer, out IntPtr lpFilePart);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CreateDirectoryW(string lpPathName, IntPtr lpSecurityAttributes);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool RemoveDirectoryW(string lpPathName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint GetCurrentDirectoryW(uint nBufferLength, StringBuilder lpBuffer);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool SetCurrentDirectoryW(string lpPathName);

        /// <summary>
        /// Follows the same return rule as GetFullPathNameW: a result larger than cchBuffer is the
        /// size to retry with, and 0 means failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint GetShortPathNameW(string lpszLongPath, StringBuilder lpszShortPath, uint cchBuffer);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint GetLongPathNameW(string lpszShortPath, StringBuilder lpszLongPath, uint cchBuffer);

        /// <summary>
        /// On failure the returned handle is invalid rather than null, so callers must test
        /// IsInvalid before using it.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern SafeFileHandle CreateFileW(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        /// <summary>
        /// Takes no string, so no CharSet is given. With IntPtr.Zero as the high part, only 32-bit
        /// offsets can be reached, and a failure returns 0xFFFFFFFF.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern uint SetFilePointer(SafeFileHandle hFile, int lDistanceToMove, IntPtr lpDistanceToMoveHigh, uint dwMoveMethod);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool DeleteFileW(string lpFileName);
    }

    internal enum GET_FILEEX_INFO_LEVELS
    {
        GetFileExInfoStandard = 0
    }

    [Flags]
    public enum FILE_ATTRIBUTES : uint
    {
        /// <summary>
        /// Test attributes with a bitwise AND against this flag, because other attribute bits may
        /// be set at the same time.
        /// </summary>
        FILE_ATTRIBUTE_DIRECTORY = 0x10
    }
}
