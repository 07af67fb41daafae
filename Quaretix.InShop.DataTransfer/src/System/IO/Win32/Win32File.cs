using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using System.IO;


namespace System.IO.Win32 {
	/// <summary>
	/// File counterpart of Win32Directory. Paths go through the same PreprocessPath rules, and
	/// System.IO enums are turned into CreateFileW arguments.
	/// </summary>
	public static class Win32File {
        private static char[] BackslashCharArray = new char[1] {Path.DirectorySeparatorChar};
        private static char[] DotCharArray = ".".ToCharArray();

        #region Private Helper Methods

        /// <summary>
        /// Maps FileMode to CreateFileW creation values. Append opens or creates like OpenOrCreate;
        /// seeking to the end is done later in Open. Any unknown mode gives 0, which CreateFileW
        /// rejects.
        /// </summary>
        private static uint GetMode(FileMode mode)
        {
            uint fileMode = 0;

            switch(mode)
            {
            case FileMode.CreateNew:
                fileMode = 1; // CREATE_NEW
                break;
            case FileMode.Create:
                fileMode = 2; // CREATE_ALWAYS
                break;
            case FileMode.Append:
                fileMode = 4; // OPEN_ALWAYS
                break;
            case FileMode.Open:
                fileMode = 3; // OPEN_EXISTING
                break;
            case FileMode.OpenOrCreate:
                fileMode = 4; // OPEN_ALWAYS
                break;
            case FileMode.Truncate:
                fileMode = 5; // TRUNCATE_EXISTING
                break;
            }

            return fileMode;
        }

        /// <summary>
        /// Any access value not listed maps to 0.
        /// </summary>
        private static uint GetAccess(FileAccess access)
        {
            uint fileAccess = 0;

            switch(access)
            {
            case FileAccess.Read:
                fileAccess = 0x120089; // FILE_GENERIC_READ
                break;
            case FileAccess.ReadWrite:
                fileAccess = 0x12019f; // FILE_GENERIC_READ | FILE_GENERIC_WRITE
                break;
            case FileAccess.Write:
                fileAccess = 0x120116; // FILE_GENERIC_WRITE
                break;
            }

            return fileAccess;
        }

        /// <summary>
        /// Only single FileShare values are mapped. Combined flags such as Read | Delete match no
        /// case and give 0, which means no sharing.
        /// </summary>
        private static uint GetShare(FileShare share)
        {
            uint fileShare = 0;

            switch(share)
            {
            case FileShare.Read:
                fileShare = 1; // FILE_SHARE_READ
                break;
            case FileShare.ReadWrite:
                fileShare = 3; // FILE_SHARE_READ | FILE_SHARE_WRITE
                break;
            case FileShare.Write:
                fileShare = 2; // FILE_SHARE_WRITE
                break;
            case FileShare.Delete:
                fileShare = 4; // FILE_SHARE_DELETE
                break;
            case FileShare.None:
                fileShare = 0;
                break;
            }

            return fileShare;
        }

        #endregion


        #region Win32File Public Methods

        public static FileStream Open(string filepath, FileMode mode)
        {
            FileAccess access = FileAccess.ReadWrite;
            return Open(filepath, mode, access);
        }

        /// <summary>
        /// Defaults to FileShare.None, so the file cannot be opened again while this stream is
        /// open.
        /// </summary>
        public static FileStream Open(string filepath, FileMode mode, FileAccess access)
        {
            FileShare share = FileShare.None;
            return Open(filepath, mode, access, share);
        }

        public static FileStream OpenRead(string filepath)
        {
            return Open(filepath, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public static FileStream OpenWrite(string filepath)
        {
            return Open(filepath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
        }

        /// <summary>
        /// Opens a Win32File on disk for writing. This is the recommended
        /// managed API path for opening a file for writing via Win32API.CreateFile.
        /// </summary>
        /// <param name="filepath">The path to the file to open.</param>
        /// <param name="overwrite">
        /// If this parameter is false, a new file will be created if it does
        /// not already exist. If the file already exists and "overwrite" is
        /// <code>false</code>, then the open will fail. If this parameter is
        /// true, a new file will be created if the specified file does not
        /// exist - or - if the file already exists, the file will be truncated
        /// to a length of zero, and new data may be written to the file using the
        /// stream object returned.
        /// </param>
        public static FileStream OpenWrite(string filepath, bool overwrite)
        {
            if (overwrite)
                return Open(
                    filepath,
                    FileMode.Create,
                    FileAccess.Write,
                    FileShare.None);
            else
                return Open(
                    filepath,
                    FileMode.CreateNew,
                    FileAccess.Write,
                    FileShare.None);
        }

        public static FileStream Create(string filepath)
        {
            return Open(filepath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
        }
        
        /// <summary>
        /// Preprocesses a filesystem path to add a long-path-prefix, remove relative
        /// folder references, and remove trailing periods (".") from any folder name. This
        /// method does not fully expand the path using GetLongPathName(), and it cannot be
        /// used to determine the maximum path length on the current filesystem. For more
        /// such functionality, see Win32Path.
        /// </summary>
        /// <param name="FileName">The filesystem path to preprocess.</param>
        /// <returns>The preprocessed file path.</returns>
        private static string PreprocessFileName(string FileName)
        {
            return Win32Directory.PreprocessPath(FileName, true);
        }

        /// <summary>
        /// Opens a Win32File on disk.
        /// </summary>
        /// <param name="FilePath">The path to the file to open.</param>
        /// <param name="Mode">The file mode to apply to the open file.</param>
        /// <param name="Access">The file access level to obtain on the open file.</param>
        /// <param name="Share">The file share mode to allow while the
        /// open file is opened.</param>
        /// <returns>The <code>System.IO.FileStream</code> that can be used to
        /// manipulate the data in the file.</returns>
        /// <remarks>
        /// <para>See the following link for reference:
        /// <see href="http://msdn.microsoft.com/en-us/library/aa363858.aspx"/>.</para>
        /// </remarks>
        public static FileStream Open(string FilePath, FileMode Mode, FileAccess Access, FileShare Share)
        {
            // Opens through CreateFileW with the preprocessed path and wraps the handle in a
            // FileStream. Any error throws after the handle is closed, with all arguments stored
            // in the exception data.
            const int ERROR_ALREADY_EXISTS = 183;
            const uint FILE_ATTRIBUTE_NORMAL = 0x80;
            const uint FILE_END = 2;

            FileStream ret = null;
            
            uint fileMode = GetMode(Mode);
            uint fileAccess = GetAccess(Access);
            uint fileShare = GetShare(Share);

            // Process FilePath to eliminate trailing periods (behavior
            // changed in .NET 4.0 to cause trailing periods to be
            // stripped) and add long-path-prefix if needed.
            string preProcessedFilePath = Win32File.PreprocessFileName(FilePath);

            // Append replaces the mapped access mask.
            if (Mode == FileMode.Append)
                fileAccess = 0x00000004;

            SafeFileHandle handle = Win32API.CreateFileW(
                preProcessedFilePath, fileAccess,
                fileShare, IntPtr.Zero, fileMode,
                FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);

            // The last error is read whether or not the call failed. CREATE_ALWAYS and OPEN_ALWAYS
            // set ERROR_ALREADY_EXISTS even when they succeed, so that code must be filtered
            // before it is treated as a failure.
            int errorCode = Marshal.GetLastWin32Error();
            // Strangely, the .NET implementation of FileMode apparently overwrites the file
            // if it actually exists in 'FileMode.Create'. So, clear ERROR_ALREADY_EXISTS
            // so that the exception does not get thrown below.
            if ((Mode == FileMode.Create || Mode == FileMode.OpenOrCreate) && handle != null && !handle.IsInvalid &&
                errorCode == ERROR_ALREADY_EXISTS)
                errorCode = 0;

            // Append also uses OPEN_ALWAYS, so an existing file is not an error here. An invalid
            // handle always throws, whatever the error code.
            if ((errorCode > 0 && !(Mode == FileMode.Append && errorCode == ERROR_ALREADY_EXISTS))
                || handle.IsInvalid)
            {
                if (!(handle.IsInvalid || handle.IsClosed)) handle.Close();
                Exception Exc = new Exception("Error opening Win32File.", new Win32Exception(errorCode));
                Exc.Data.Add("FilePath", FilePath);
                Exc.Data.Add("PreprocessedFilePath", preProcessedFilePath);
                Exc.Data.Add("Mode", Mode.ToString());
                Exc.Data.Add("Access", Access.ToString());
                Exc.Data.Add("Share", Share.ToString());
                throw (Exc);
            }
            
            // The FileStream takes ownership of the handle; disposing the stream closes it.
            ret = new FileStream(handle, Access);
            if (Mode == FileMode.Append)
            {
                if (!handle.IsInvalid)
                {
                    // See http://msdn.microsoft.com/en-us/library/aa363790.aspx#appending_one_file_to_the_end_of_another
                    // - talks about setting the file pointer to read bytes from the end of the file, but doesn't specify
                    // a practical way to do that in managed code so that you can call file.Write() and not actually
                    // have to manage your own I/O completion calls. .NET apparently does this automatically when setting
                    // the file mode to Append.
                    Win32API.SetFilePointer(handle, 0, IntPtr.Zero, FILE_END);
                }
            }
            return ret;
        }

        public static bool Exists(string FileName)
        {
            WIN32_FILE_ATTRIBUTE_DATA FileInfo;
            return Win32File.Exists(FileName, out FileInfo);
        }

        /// <summary>
        /// Returns true only for an existing non-directory, the opposite test from
        /// Win32Directory.Exists. Not-found errors give false with zeroed FileInfo; other errors
        /// throw.
        /// </summary>
        public static bool Exists(string FileName, out WIN32_FILE_ATTRIBUTE_DATA FileInfo)
        {
            string LPPath = PreprocessFileName(FileName);
            WIN32_FILE_ATTRIBUTE_DATA FileInfoTemp = new WIN32_FILE_ATTRIBUTE_DATA();
            bool GetFileAttributesResult = Win32API.GetFileAttributesExW(LPPath,
                GET_FILEEX_INFO_LEVELS.GetFileExInfoStandard,
                ref FileInfoTemp);

            if (GetFileAttributesResult)
            {
                FileInfo = FileInfoTemp;
        		return ((FileInfoTemp.FileAttributes & FILE_ATTRIBUTES.FILE_ATTRIBUTE_DIRECTORY)
                    == 0);
            }
            else
            {
                int ErrorCode = Marshal.GetLastWin32Error();
                const int ERROR_FILE_NOT_FOUND = 2;
                const int ERROR_PATH_NOT_FOUND = 3;
                if (ErrorCode == ERROR_PATH_NOT_FOUND || ErrorCode == ERROR_FILE_NOT_FOUND)
                {
                    FileInfo = new WIN32_FILE_ATTRIBUTE_DATA();
                    return (false);
                }
                else
                {
                    Exception Exc =
                        new Exception("File existence check failed.", new Win32Exception(ErrorCode));
                    Exc.Data.Add("FileName", FileName);
                    Exc.Data.Add("PreprocessedFileName", LPPath);
                    throw (Exc);
                }
            }
        }

        /// <summary>
        /// Copies the contents of the source file to an optionally existing
        /// destination file. If the destination file does not exist, it will
        /// be created. Requires Read access on the source file, and Write
        /// access on the destination.
        /// </summary>
        /// <param name="SourceFileName">The file to copy.</param>
        /// <param name="DestFileName">The file to write to.</param>
        /// <param name="Overwrite">Whether an existing destination file may be overwritten.</param>
        public static void Copy(string SourceFileName, string DestFileName, bool Overwrite)
        {
            // The source is opened with read sharing and the destination with none. With Overwrite
            // false, an existing destination makes the open throw before anything is copied.
            using (FileStream SourceFile = Win32File.OpenRead(SourceFileName))
            using (FileStream DestFile = Win32File.OpenWrite(DestFileName, Overwrite))
            {
                // The copy uses a 256 KB buffer, which is 262,144 bytes. Read returns 0 only at
                // end of file, so a partial read still writes just BytesRead bytes.
                const int BUFSIZE = 256 * 1024;
                byte[] Buffer = new byte[BUFSIZE];
                int BytesRead;
                while ((BytesRead = SourceFile.Read(Buffer, 0, BUFSIZE)) > 0)
                {
                    DestFile.Write(Buffer, 0, BytesRead);
                }
            }
        }

        public static void Delete(string FileName)
        {
            // Deletes through DeleteFileW with the preprocessed path. A missing file is an error
            // here and throws, unlike Exists.
            string LPPath = Win32File.PreprocessFileName(FileName);
            bool DeleteFileSuccessful = Win32API.DeleteFileW(LPPath);
            if (!DeleteFileSuccessful)
            {
                int ErrorCode = Marshal.GetLastWin32Error();
                Exception Exc =
                    new Exception("DeleteFile failed.", new Win32Exception(ErrorCode));
                Exc.Data.Add("FileName", FileName);
                Exc.Data.Add("PreprocessedFileName", LPPath);
                throw (Exc);
            }
        }

        /// <summary>
        /// Opens a text file, reads all the text in the file, and then closes
        /// the file.
        /// </summary>
        /// <param name="path">The file to open for reading.</param>
        /// <returns>A string containing all of the text in the file.</returns>
        /// <remarks>This method will preprocess <code>path</code>
        /// to make sure that the long-path-prefix is added and trailing periods
        /// in file/folder names are stripped. This access must eventually proceed
        /// through Win32File.Open(), so the functionality in Win32File.Open() that
        /// performs this preprocessing is reused here.</remarks>
        public static string ReadAllText(string path)
        {
            // Defaults to UTF-8. StreamReader still uses a byte order mark in the file to pick the
            // encoding if one is present.
            return (Win32File.ReadAllText(path, (new System.Text.UTF8Encoding()))); 
        }

        /// <summary>
        /// Opens a text file, reads all the text in the file, and then closes
        /// the file.
        /// </summary>
        /// <param name="Path">The file to open for reading.</param>
        /// <param name="Encoding">The encoding in which the file is opened for reading.</param>
        /// <returns>A string containing all of the text in the file.</returns>
        /// <remarks>This method will preprocess <code>Path</code>
        /// to make sure that the long-path-prefix is added and trailing periods
        /// in file/folder names are stripped. This access must eventually proceed
        /// through Win32File.Open(), so the functionality in Win32File.Open() that
        /// performs this preprocessing is reused here.</remarks>
        public static string ReadAllText(string Path, System.Text.Encoding Encoding)
        {
            using (FileStream Stream = Win32File.OpenRead(Path))
            using (StreamReader Reader = new StreamReader(Stream, Encoding))
            {
                return (Reader.ReadToEnd());
            }
        }

        #endregion // Win32File Public Methods
    }
}
