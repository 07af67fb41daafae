using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using Microsoft.Win32.SafeHandles;
using System.IO;


namespace System.IO.Win32 {
    /// <summary>
    /// Static wrappers over the Win32 file API that route every path through PreprocessPath, so
    /// calls carry the long-path prefix and can reach paths longer than MAX_PATH. Failures are
    /// raised as Exception objects with an inner Win32Exception and the input paths stored in
    /// Exc.Data.
    /// </summary>
    public static class Win32Directory {

        /// <summary>
        /// The "Long Path Prefix" is a special path prefix that CreateFile()
        /// uses that instructs Windows to allow paths longer than MAX_PATH,
        /// disables processing forward-slashes, along with a "few other unnamed
        /// differences", and removing the requirement for drive letter as the
        /// first portion of the filepath (such as C:\, F:\, etc). It's a way
        /// to "TElliNG WiNdoWS To shUT Off SoMe theRe CRaZiNEsS" - to "undo"
        /// some of those filepath munging processes that happen in the Win32
        /// filesystem API.
        /// See: https://msdn.microsoft.com/en-us/library/aa365247(VS.85).aspx#Nt_Prefix
        /// </summary>
        public const string LongPathPrefix = @"\\?\";

        #region Private Static Char Arrays

        /// <summary>
        /// ".".ToCharArray()
        /// </summary>
        private static char[] DotCharArray = ".".ToCharArray();
        /// <summary>
        /// [Path.DirectorySeparatorChar].
        /// </summary>
        private static char[] BackslashCharArray = new char[]{Path.DirectorySeparatorChar};

        #endregion Private Static Read-Only Char Arrays

		#region CreateDirectory() Implementation

        /// <summary>
        /// Adds the long-path-prefix to a rooted DirectoryName, normalizes backslashes,
        /// removes relative folder references, removes trailing periods (".") from
        /// any folder name.
        /// </summary>
        /// <param name="DirectoryName">The name of the directory to preprocess.</param>
        /// <returns>A sanitized, normalized directory path.</returns>
        private static string PreprocessDirectoryName(string DirectoryName)
        {
            return PreprocessPath(DirectoryName, false);
        }

        /// <summary>
        /// Adds the long-path-prefix to a rooted Path, normalizes backslashes,
        /// removes relative folder references, removes trailing periods (".") from
        /// any folder or file name. Throws exception if the path to be preprocessed
        /// attempts to reference a folder above the root.
        /// </summary>
        /// <param name="Path">The name of the file to preprocess.</param>
        /// <returns>A sanitized, normalized file path.</returns>
        internal static string PreprocessPath(string Path, bool IsFile)
        {
            // A null path is rejected up front. Every public method that preprocesses a path
            // therefore throws ArgumentNullException on null, before any Win32 call.
            if (Path == null)
            {
                throw new ArgumentNullException("Path");
            }

            // The prefix is added only when it is missing, so preprocessing an already prefixed
            // path never doubles it. A relative path gets no prefix and keeps its relative form.
            if (!Path.StartsWith(LongPathPrefix))
            {
                // A leading double backslash is taken as a network path. Its two backslashes are
                // replaced, so "\\srv\share\x" becomes "\\?\UNC\srv\share\x".
                if (Path.StartsWith(@"\\"))
                    // Use "\\?\UNC\" prefix for network paths.
                    Path = @"\\?\UNC\" + Path.Substring(2);
                else if (System.IO.Path.IsPathRooted(Path))
                    // Use "\\?\" prefix if not already there for local paths.
                    Path = LongPathPrefix + Path;
            }

            // Splitting "\\?\C:\a\b\..\c." gives "", "", "?", "C:", "a", "b", "..", "c.". The
            // empty entries come from the leading backslashes and are kept so the prefix can be
            // rebuilt in the join below.
            string[] PathParts = Path.Split(Win32Directory.BackslashCharArray);

            // First part after the long-path-prefix. Will always be zero (0) if
            // this path is not long-path-prefixed.
            int FirstIndex = 0;

            // FirstIndex is compared against segment indexes in the loop below, so segments before
            // it are never checked or removed.
            if (Path.StartsWith(LongPathPrefix))
                FirstIndex = LongPathPrefix.Length;

            // Track how many path segements are being relative to preceding
            // segments.
            int RelativeSegmentRemovalCount = 0;

            // First pass removes trailing periods and superfluous ".." path
            // segments.
            for (int i = PathParts.Length - 1; i >= FirstIndex; i--)
            {
                string Part = PathParts[i];

                // A "." segment refers to its own folder. It is dropped and does not change the
                // removal count.
                if (Part == ".")
                {
                    PathParts[i] = null;
                    continue;
                }

                if (Part == "..")
                {
                    PathParts[i] = null;
                    RelativeSegmentRemovalCount++;
                    continue;
                }

                // If any preceding segments need to be removed, remove this
                // path segment previously established as superfluous in a
                // preceding loop iteration.
                if (RelativeSegmentRemovalCount > 0)
                {
                    PathParts[i] = null;
                    RelativeSegmentRemovalCount--;
                }
            }

            // Any ".." left unmatched would climb above the first checked segment, so the path is
            // rejected instead of being clamped.
            if (RelativeSegmentRemovalCount > 0)
                throw new Exception("Invalid path: " + Path);

            // Second pass constructs new path by adding [Path.DirectorySeparatorChar]
            // and then concatenating the remaining path segments. This second
            // pass is required to ensure that any "superfluous" path segments
            // are not converted back into [Path.DirectorySeparatorChar] when
            // re-constructing a path string.
            StringBuilder NewPath = new StringBuilder();
            bool IsFirstPart = true;

            // Dropped segments are null and are skipped here. Only kept segments get a separator,
            // so no empty "\\" runs appear where segments were removed.
            foreach (string Part in PathParts)
                if (Part != null)
                {
                    if (IsFirstPart)
                        IsFirstPart = false;
                    else
                        NewPath.Append(@"\");

                    // Trailing periods are trimmed from every kept segment, so "c." becomes "c"
                    // and a segment made only of periods becomes empty.
                    NewPath.Append(Part.TrimEnd(DotCharArray));
                }

            return NewPath.ToString();
        }

        /// <summary>
        /// Re-formats directory names that begin with the Windows "long path
        /// prefix" to make it more similar to "normal" full paths. If the
        /// filesystem path is on the root of a network share, strip the prefix
        /// and UNC portions of the string and replace them with double-
        /// backslashes, just like normal.
        /// </summary>
        /// <param name="DirectoryName">The directory path to fix up.</param>
        /// <returns>The fixed-up path.</returns>
        private static string PostprocessDirectoryName(string DirectoryName)
        {
            // Null is rejected, because the prefix checks below would otherwise fail on a null
            // reference.
            if (DirectoryName == null) throw new ArgumentNullException("DirectoryName");

            // The 8 characters of "\\?\UNC\" become "\\", so "\\?\UNC\srv\s" turns back into
            // "\\srv\s". Plain prefixed paths lose only the 4 prefix characters.
            if (DirectoryName.StartsWith(@"\\?\UNC\"))
                return @"\\" + DirectoryName.Substring(8);
            else if (DirectoryName.StartsWith(LongPathPrefix))
                return DirectoryName.Substring(4);
            else
                return DirectoryName;
        }

        /// <summary>
        /// Determines whether the given Path refers to an existing directory on disk.
        /// </summary>
        /// <param name="Path">Path to test.</param>
        /// <returns>True if Path refers to an existing directory. False if the directory does not exist.</returns>
        public static bool Exists(string Path)
        {
            WIN32_FILE_ATTRIBUTE_DATA FileInfo;
            return (Win32Directory.Exists(Path, out FileInfo));
        }

        /// <summary>
        /// Determines whether the given Path refers to an existing directory on disk.
        /// </summary>
        /// <param name="Path">Path to test.</param>
        /// <param name="FileInfo">The file info returned by GetFileAttributesExW.</param>
        /// <returns>True if Path refers to an existing directory. False if the directory does not exist.</returns>
        public static bool Exists(string Path, out WIN32_FILE_ATTRIBUTE_DATA FileInfo)
        {
            Path = PreprocessDirectoryName(Path);

            WIN32_FILE_ATTRIBUTE_DATA FileInfoTemp = new WIN32_FILE_ATTRIBUTE_DATA();
            bool GetFileAttributesSuccessful = Win32API.GetFileAttributesExW(Path,
                GET_FILEEX_INFO_LEVELS.GetFileExInfoStandard,
                ref FileInfoTemp);

            if (GetFileAttributesSuccessful)
            {
                // The above return was successful, so the path must exist.
                FileInfo = FileInfoTemp;
        		return ((FileInfoTemp.FileAttributes & FILE_ATTRIBUTES.FILE_ATTRIBUTE_DIRECTORY)
                    == FILE_ATTRIBUTES.FILE_ATTRIBUTE_DIRECTORY);
            }
            else
            {
                // The error code is read right after the failed call, before any other call that
                // could overwrite the thread's last error.
                int errorCode = Marshal.GetLastWin32Error();
                const int ERROR_FILE_NOT_FOUND = 2;
                const int ERROR_PATH_NOT_FOUND = 3;
                // If the file or path are not found, that is a normal failure state to check for. Not
                // an error. For other cases, throw an exception.
                if (errorCode == ERROR_PATH_NOT_FOUND || errorCode == ERROR_FILE_NOT_FOUND)
                {
                    FileInfo = new WIN32_FILE_ATTRIBUTE_DATA();
                    return (false);
                }
                else
                {
                    throw (new Exception(String.Concat("Directory existence check failed with Win32 error code: ", errorCode)));
                }
            }
        }

        /// <summary>
        /// Creates the directory and any missing parents. It returns at once if the full path
        /// already exists as a directory.
        /// </summary>
        public static void CreateDirectory(string Path)
        {
            // The buffer capacity is passed as the maximum size to GetFullPathNameW.
            StringBuilder PathBuilder = new StringBuilder(2000);
            IntPtr FilePart = IntPtr.Zero;
            uint GetFullPathNameResult = Win32API.GetFullPathNameW(
                PreprocessDirectoryName(Path),
                (uint)PathBuilder.Capacity,
                PathBuilder,
                out FilePart);

            if (GetFullPathNameResult > (uint)PathBuilder.Capacity)
            {
                PathBuilder = new StringBuilder((int)GetFullPathNameResult);
                GetFullPathNameResult = Win32API.GetFullPathNameW(
                    PreprocessDirectoryName(Path),
                    (uint)PathBuilder.Capacity,
                    PathBuilder,
                    out FilePart);
            }

            // A zero result is the Win32 failure signal. The original, unpreprocessed path is
            // stored in the exception data.
            if (GetFullPathNameResult == 0)
            {
                int ErrorCode = Marshal.GetLastWin32Error();
                Exception Exc =
                    new Exception("CreateDirectory cannot determine full path.",
                        new Win32Exception(ErrorCode));
                Exc.Data.Add("Path", Path);
                throw (Exc);
            }

            if (Win32Directory.Exists(PathBuilder.ToString())) return;

            // False leaves the walker unpositioned; Last() below sets it to the full path.
            PathWalker Walker = new PathWalker(PathBuilder.ToString(), false);

            // Walks back from the full path to find the deepest directory that already exists. If
            // none is found the walker stops at its first segment, and creation starts there.
            Walker.Last();
            while (Walker.TryPrev())
            {
                if (Win32Directory.Exists(Walker.CurrentPath))
                {
                    // Start creating at the first segment below the deepest
                    // existing directory.
                    Walker.Next();
                    break;
                }
            }

            // Each segment from the current position down to the last is created in order, parent
            // before child, because CreateDirectoryW creates only one level. A failure stops the
            // loop with the partial tree left in place.
            while (true)
            {
                bool CreateDirectorySuccessful = Win32API.CreateDirectoryW(Walker.CurrentPath, IntPtr.Zero);
                
                if (!CreateDirectorySuccessful)
                {
                    // Creating this path segment failed, so report the error.
                    int ErrorCode = Marshal.GetLastWin32Error();
                    Exception Exc =
                        new Exception("CreateDirectory failed.",
                            new Win32Exception(ErrorCode));
                    Exc.Data.Add("Path", Path);
                    Exc.Data.Add("CurrentPath", Walker.CurrentPath);
                    throw (Exc);
                }

                if (!Walker.TryNext())
                {
                    // Did not throw exception, so the final CreateDirectoryW()
                    // above must have returned true. Since this is the final
                    // path segment, the directory has been created and we
                    // should now break out of the while() loop immediately.
                    break;
                }
                // If we attempt Next(), then go back around the while() loop
                // and try to create the next directory.
            }
        }

        /// <summary>
        /// Cursor over the backslash-separated segments of a path. CurrentPath is always segment 0
        /// through _CurrentIndex joined by backslashes, and the cursor stays within
        /// _FirstIndex.._LastIndex.
        /// </summary>
        internal class PathWalker
        {
            private int _CurrentIndex;
            private string[] _PathParts;
            public readonly string OriginalPath;
            private int _FirstIndex;
            private int _LastIndex;
            private StringBuilder _CurrentPath;
            private string _CurrentPathPrecounted;
            private int _RequiredCapacity;

            internal PathWalker(string Path, bool InitializeToFirstSegment)
            {
                OriginalPath = Path;
                _PathParts = Path.Split(BackslashCharArray);
                // Segments before _FirstIndex are root parts that the walker never steps back
                // into.
                bool IsUNCPath = Path.StartsWith(@"\\");

                if (Path.StartsWith(LongPathPrefix))
                {
                    if (Path.StartsWith(@"\\?\UNC\"))
                        _FirstIndex = 6;
                    else
                        _FirstIndex = LongPathPrefix.Length;
                }
                else if (IsUNCPath)
                {
                    _FirstIndex = LongPathPrefix.Length;
                }
                else
                {
                    // For a path like "C:\x", Path[1] is ':' and _FirstIndex = 1, so "C:" itself
                    // is never a walk step. A path shorter than two characters throws
                    // IndexOutOfRangeException here.
                    if (Path[1] == System.IO.Path.VolumeSeparatorChar)
                    {
                        // The first segment is a driveletter and volume
                        // separator pair. Set _FirstIndex appropriately.
                        _FirstIndex = 1;
                    }
                    else if (_PathParts[0] == string.Empty)
                    {
                        // A path that starts with the BackslashChar is rooted
                        // on this machine, but does not have a drive letter.
                        _FirstIndex = 1;
                    }
                    else
                    {
                        _FirstIndex = 0;
                    }
                }

                if (_FirstIndex > _PathParts.Length - 1)
                    throw (new Exception("Invalid path " + OriginalPath));

                // A single trailing backslash is dropped from both the segment range and
                // OriginalPath, so Last() and stepping with Prev() stay consistent. Only one
                // trailing backslash is handled.
                _LastIndex = _PathParts.Length - 1;

                // [BackslashChar]'s split as [BackslashChar] followed by empty string. Eliminate
                // trailing empty string that results from trailing [BackslashChar] and modify
                // _OriginalPath accordingly.
                if (_PathParts[_LastIndex] == "")
                {
                    // Adjust last index to exclude the empty string generated from the trailing
                    // slash.
                    _LastIndex--;
                    // The trailing slash doesn't point to anything, so it is removed from the
                    // original path. If nothing remains after that, _FirstIndex is greater than
                    // _LastIndex, which indicates an empty path and is detected in the next
                    // if block.
                    OriginalPath = OriginalPath.Substring(
                        0,
                        OriginalPath.Length - 1);
                }
                
                if (_FirstIndex > _LastIndex)
                    throw (new Exception("Invalid path " + OriginalPath));

                // The capacity is the full input length, so building any prefix of the path needs
                // no growth.
                _RequiredCapacity = Path.Length;

                if (InitializeToFirstSegment) First();
            }

            public string CurrentPath
            {
                get
                {
                    // The string is cached until the next move. Every method that changes
                    // _CurrentPath must reset the cache to null.
                    if (_CurrentPathPrecounted == null) _CurrentPathPrecounted = _CurrentPath.ToString();
                    return (_CurrentPathPrecounted);
                }
            }

            internal void First()
            {
                _CurrentIndex = _FirstIndex;
                BuildPath(_FirstIndex);
                _CurrentPathPrecounted = null;
            }

            internal void Prev()
            {
                if (_CurrentIndex <= _FirstIndex)
                    throw new IndexOutOfRangeException("Cannot walk path prior to first segment.");

                // Removes the last segment and the backslash before it. For "C:\a\b", Prev removes
                // 1 + 1 = 2 characters, leaving "C:\a".
                _CurrentPath.Remove(
                    _CurrentPath.Length - _PathParts[_CurrentIndex].Length - 1,
                    _PathParts[_CurrentIndex].Length + 1);

                _CurrentIndex--;
                _CurrentPathPrecounted = null;
            }

            internal bool TryPrev()
            {
                if (_CurrentIndex <= _FirstIndex) return (false);
                Prev();
                return (true);
            }

            internal void Next()
            {
                if (_CurrentIndex >= _LastIndex)
                    throw new IndexOutOfRangeException("Cannot walk path beyond last segment.");

                _CurrentPath.Append(Path.DirectorySeparatorChar);
                _CurrentPath.Append(_PathParts[++_CurrentIndex]);
                _CurrentPathPrecounted = null;
            }

            internal bool TryNext()
            {
                if (_CurrentIndex >= _LastIndex) return (false);
                Next();
                return (true);
            }

            internal void Last()
            {
                _CurrentIndex = _LastIndex;
                _CurrentPath = new StringBuilder(OriginalPath);
                _CurrentPathPrecounted = null;
            }

            private void BuildPath(int LastPartToInclude)
            {
                // Segment 0 starts the builder with no separator in front; every later segment
                // adds one, so joining "C:", "a" gives "C:\a".
                _CurrentPath = new StringBuilder(_PathParts[0], _RequiredCapacity);
                
                for (int i = 1; i <= LastPartToInclude; i++)
                {
                    _CurrentPath.Append(Path.DirectorySeparatorChar);
                    _CurrentPath.Append(_PathParts[i]);
                }
            }

            public bool IsFirst
            {
                get { return (_CurrentIndex == _FirstIndex); }
            }

            public bool IsLast
            {
                get { return (_CurrentIndex == _LastIndex); }
            }
        }
        #endregion // CreateDirectory() Implementation

        #region GetFileSystemEntries()
        /// <summary>
        /// Returns a string of all file *and* directory names matching the
        /// given directory path.
        /// </summary>
        public static string[] GetFileSystemEntries(string Path)
        {
            string[] Files = Win32Directory.GetFiles(Path);
            string[] Directories = Win32Directory.GetDirectories(Path);
            int DirCount = Directories.Length;
            Array.Resize(ref Directories, Directories.Length + Files.Length);
            Files.CopyTo(Directories, DirCount);
            return (Directories);
        }
        #endregion // GetFileSystemEntries()

        #region GetDirectories()

        /// <summary>
        /// <para>Returns an array of directory names matching the given filesystem
        /// path.</para>
        /// </summary>
        public static string[] GetDirectories(string Path)
        {
            return Directory.GetDirectories(Path);
        }

        public static string[] GetDirectories(string Path, string SearchPattern)
        {
            return Directory.GetDirectories(Path, SearchPattern);
        }

        public static string[] GetDirectories(string Path, string SearchPattern, SearchOption SearchOption)
        {
            return Directory.GetDirectories(Path, SearchPattern, SearchOption);
        }
        #endregion // GetDirectories()

        #region GetFiles()
        /// <summary>
        /// <para>Returns an array of file names matching the given filesystem
        /// path.</para>
        /// </summary>
        public static string[] GetFiles(string Path)
        {
            return (Directory.GetFiles(Path));
        }

        public static string[] GetFiles(string Path, string SearchPattern)
        {
            return (Directory.GetFiles(Path, SearchPattern));
        }

        public static string[] GetFiles(string Path, string SearchPattern, SearchOption SearchOption)
        {
            return (Directory.GetFiles(Path, SearchPattern, SearchOption));
        }
        #endregion // GetFiles()

        public static void Delete(string Path)
        {
            Win32Directory.Delete(Path, false);
        }

        public static void Delete(string Path, bool Recursive)
        {
            if (Recursive)
            {
                // Delete the subdirectories first so that the directory is
                // empty before we attempt RemoveDirectory
                string[] DirList = Win32Directory.GetDirectories(Path);
                for (int i = 0; i < DirList.Length; i++)
                {
                    string DirName = DirList[i];
                    // Delete the subdir...
                    Delete(DirName, true);
                }
                // Delete all the files contained in this directory
                string[] FileList = Win32Directory.GetFiles(Path);
                for (int i = 0; i < FileList.Length; i++)
                {
                    string FileName = FileList[i];
                    Win32File.Delete(FileName);
                }
                // Finally, call DeleteInternal to delete the input directory.
                Win32Directory.DeleteInternal(Path);
            }
            else
            {
                Win32Directory.DeleteInternal(Path);
            }
        }

        /// <summary>
        /// Non-recursive removal; a directory that still has entries makes RemoveDirectoryW fail,
        /// and this throws with both path forms in the data.
        /// </summary>
        private static void DeleteInternal(string Path)
        {
            string LPPath = Win32Directory.PreprocessDirectoryName(Path);
            bool RemoveDirectoryResult = Win32API.RemoveDirectoryW(LPPath);
            if (!RemoveDirectoryResult)
            {
                int ErrorCode = Marshal.GetLastWin32Error();
                Exception Exc =
                    new Exception("RemoveDirectory failed.",
                        new Win32Exception(ErrorCode));
                Exc.Data.Add("Path", Path);
                Exc.Data.Add("PreprocessedPath", LPPath);
                throw (Exc);
            }
        }

        public static string GetCurrentDirectory()
        {
            // A first call with a zero-length buffer returns the length needed including the
            // terminator. The second call fills a buffer of that size.
            uint GetCurDirResult = Win32API.GetCurrentDirectoryW(0, null);
            StringBuilder PathBuilder;
            uint BufferLength;
            if (GetCurDirResult != 0)
            {
                BufferLength = GetCurDirResult;
                PathBuilder = new StringBuilder((int)BufferLength);
                GetCurDirResult = Win32API.GetCurrentDirectoryW(
                    BufferLength,
                    PathBuilder);
                if (GetCurDirResult != 0)
                {
                    // The result is expanded to long names, and any prefix is removed through
                    // PostprocessDirectoryName.
                    return (GetLongPathName(PathBuilder.ToString()));
                }
                else
                {
                    int ErrorCode = Marshal.GetLastWin32Error();
                    Exception Exc =
                        new Exception("GetCurrentDirectory failed.", new Win32Exception(ErrorCode));
                    Exc.Data.Add("BufferLength", BufferLength);
                    throw (Exc);
                }
            }
            else
            {
                int ErrorCode = Marshal.GetLastWin32Error();
                Exception Exc =
                    new Exception("GetCurrentDirectory failed during buffer-length detection.",
                        new Win32Exception(ErrorCode));
                throw (Exc);
            }
        }

        public static void SetCurrentDirectory(string Path)
        {
            // The short form of the path is passed to SetCurrentDirectoryW, so a long path can be
            // set if the volume provides short names.
            string ShortPath = GetShortPathName(Path);
            bool ReturnValue = Win32API.SetCurrentDirectoryW(ShortPath);
            if (!ReturnValue)
            {
                int ErrorCode = Marshal.GetLastWin32Error();
                Exception Exc =
                    new Exception("SetCurrentDirectory failed.", new Win32Exception(ErrorCode));
                Exc.Data.Add("Path", Path);
                Exc.Data.Add("PreprocessedPath", ShortPath);
                throw (Exc);
            }
        }

        public static string GetShortPathName(string LongPath)
        {
            string LPPath = PreprocessDirectoryName(LongPath);
            // Same two-call pattern: size query with a null buffer, then the real call. A zero
            // from either call throws, with both path forms in the data.
            uint GetShortPathResult = Win32API.GetShortPathNameW(LPPath, null, 0);
            if (GetShortPathResult != 0)
            {
                uint BufferLength = GetShortPathResult;
                StringBuilder PathBuilder = new StringBuilder((int)BufferLength);
                GetShortPathResult = Win32API.GetShortPathNameW(LPPath,
                    PathBuilder, BufferLength);
                if (GetShortPathResult != 0)
                    return (PathBuilder.ToString());
                else
                {
                    int ErrorCode = Marshal.GetLastWin32Error();
                    Exception Exc =
                        new Exception("GetShortPathName failed.", new Win32Exception(ErrorCode));
                    Exc.Data.Add("LongPath", LongPath);
                    Exc.Data.Add("PreprocessedPath", LPPath);
                    throw (Exc);
                }
            }
            else
            {
                int ErrorCode = Marshal.GetLastWin32Error();
                Exception Exc =
                    new Exception("GetShortPathName failed during buffer-length detection.",
                        new Win32Exception(ErrorCode));
                Exc.Data.Add("LongPath", LongPath);
                Exc.Data.Add("PreprocessedPath", LPPath);
                throw (Exc);
            }
        }

        public static string GetLongPathName(string ShortPath)
        {
            // The path is passed unchanged, with no preprocessing. The result has any long-path
            // prefix removed before it is returned.
            uint GetLongPathResult = Win32API.GetLongPathNameW(ShortPath, null, 0);
            if (GetLongPathResult != 0)
            {
                uint BufferLength = GetLongPathResult;
                StringBuilder PathBuilder = new StringBuilder((int)BufferLength);
                GetLongPathResult = Win32API.GetLongPathNameW(ShortPath,
                    PathBuilder, BufferLength);
                if (GetLongPathResult != 0)
                    return (PostprocessDirectoryName(PathBuilder.ToString()));
                else
                {
                    int ErrorCode = Marshal.GetLastWin32Error();
                    Exception Exc =
                        new Exception("GetLongPathName failed.", new Win32Exception(ErrorCode));
                    Exc.Data.Add("ShortPath", ShortPath);
                    throw (Exc);
                }
            }
            else
            {
                int ErrorCode = Marshal.GetLastWin32Error();
                Exception Exc =
                    new Exception("GetLongPathName failed during buffer-length detection.",
                        new Win32Exception(ErrorCode));
                Exc.Data.Add("ShortPath", ShortPath);
                throw (Exc);
            }
        }

        /// <summary>
        /// Tests if a given path string begins with the Windows "long path
        /// prefix" that disables the normal path processing within Windows.
        /// </summary>
        /// <param name="Path">The path to test.</param>
        /// <returns>True if the path starts with
        /// <see cref="Win32Directory.LongPathPrefix"/>, False otherwise.</returns>
        public static bool IsPrefixedLongPath(string Path)
        {
            // Null gives false instead of throwing, so callers can test unchecked input.
            if (Path == null) return false;
            return Path.StartsWith(LongPathPrefix);
        }
    }
}
