/*
 * Defines the Win32 file attribute record for platform calls and an exception that carries a Win32
 * error code along with a readable description of it.
 */
using System;
using System.Runtime.InteropServices;


namespace System.IO.Win32
{
    /// <summary>
    /// Sequential layout keeps the fields in declaration order: the attributes, three FILETIME
    /// stamps, then the high and low size words.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct WIN32_FILE_ATTRIBUTE_DATA
    {
        public FILE_ATTRIBUTES FileAttributes;
        public System.Runtime.InteropServices.ComTypes.FILETIME CreationTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME LastAccessTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME LastWriteTime;
        public uint FileSizeHigh;
        public uint FileSizeLow;

        public UInt64 FileSize
        {
            get
            {
                // The widening cast comes before the shift, so the high word is not lost. For
                // example, high 1 and low 5 give 4294967301.
                UInt64 size = (UInt64)this.FileSizeHigh;
                return (size << 32) + FileSizeLow;
            }
        }
    }

    #region Moje

    public class Win32Exception : System.Exception
    {
        /// <summary>
        /// Both fields are set once in the constructor. ErrorCode keeps the value passed in,
        /// separate from Exception.HResult.
        /// </summary>
        public readonly Int32 ErrorCode;
        public readonly String ErrorDescription;

        /// <summary>
        /// The message holds only the number. The text from GetWin32ErrorMessage goes into
        /// ErrorDescription, which callers read separately.
        /// </summary>
        public Win32Exception(Int32 ErrorCode)
            : base("Win32Exception with error code "
            + ErrorCode.ToString())
        {
            this.ErrorCode = ErrorCode;
            this.ErrorDescription = GetWin32ErrorMessage(ErrorCode);
        }

        /// <summary>
        /// Being static, it lets callers look up text without building an exception. Codes missing
        /// from the table, negative ones included, fall through to the unknown text rather than
        /// throwing; for example, 7 gives Unknown error code: 7.
        /// </summary>
        public static String GetWin32ErrorMessage(Int32 ErrorCode)
        {
            switch (ErrorCode)
            {
                case (0): return // 0x00
                    "ERROR_SUCCESS - The operation completed successfully.";

                case (1): return // 0x01
                    "ERROR_INVALID_FUNCTION - Incorrect function.";

                case (2): return // 0x02
                    "ERROR_FILE_NOT_FOUND - The system cannot find the file specified.";

                case (3): return // 0x03
                    "ERROR_PATH_NOT_FOUND - The system cannot find the path specified.";

                case (4): return // 0x04
                    "ERROR_TOO_MANY_OPEN_FILES - The system cannot open the file.";

                case (5): return // 0x05
                    "ERROR_ACCESS_DENIED - Access is denied.";

                case (6): return // 0x06
                    "ERROR_INVALID_HANDLE = The handle is invalid.";

                case (14): return // 0x0E
                    "ERROR_OUTOFMEMORY - Not enough storage is available to complete this operation.";

                case (15): return // 0x0F
                    "ERROR_INVALID_DRIVE - The system cannot find the drive specified.";

                case (16): return // 0x10
                    "ERROR_CURRENT_DIRECTORY - The directory cannot be removed.";

                case (17): return // 0x11
                    "ERROR_NOT_SAME_DEVICE - The system cannot move the file to a different disk drive.";

                case (18): return // 0x12
                    "ERROR_NO_MORE_FILES - There are no more files.";

                case (19): return // 0x13
                    "ERROR_WRITE_PROTECT - The media is write protected.";

                case (123): return // 0x7B
                    "ERROR_INVALID_NAME - The filename, directory name, or volume label syntax is incorrect.";

                case (125): return // 0x7D
                    "ERROR_NO_VOLUME_LABEL - The disk has no volume label.";

                case (183): return // 0xB7
                    "ERROR_ALREADY_EXISTS - Cannot create a file when that file already exists.";
            }
            return "Unknown error code: " + ErrorCode.ToString();
        }
    }
    #endregion
}
