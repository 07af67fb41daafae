/*
 * Reimplements parts of the standard Path class so that paths carrying the long-path prefix are
 * handled as well. GetDirectoryName is the only member that normalizes its input, through
 * Win32Directory.PreprocessPath; it then uses GetRootLength, which measures the root after
 * skipping any prefix, so that it never cuts into the root. The other members scan the raw string
 * for separators. Most members first reject illegal characters through CheckInvalidPathChars, and
 * IsDirectorySeparator treats both separator characters alike.
 */
using System;
using System.IO;


namespace System.IO.Win32 {
    /// <summary>
    /// Mimics the behavior of the standard .NET Path class, with support
    /// for paths that carry the long-path-prefix.
    /// </summary>
    public static class Win32Path
    {
        #region Standard .NET Path class behaviors
        
        public static string GetDirectoryName(string path)
        {
            if (path != null)
            {
                Win32Path.CheckInvalidPathChars(path);
				// Remembered before preprocessing so that a prefix added only by PreprocessPath
				// can be stripped again from the result.
				bool HadLongPathPrefix = Win32Directory.IsPrefixedLongPath(path);
				// Resolves "." and ".." segments and trims trailing periods. It can throw if ".."
				// climbs above the root.
				path = Win32Directory.PreprocessPath(path, true);
                int rootLength = GetRootLength(path);
                // A path that is nothing but its root, such as "C:\", has no parent and falls
                // through to return null.
                if (path.Length > rootLength)
                {
                    int end = path.Length;
                    // Walks back to the last separator but stops at the root boundary. For
                    // "C:\a\b.txt", which becomes "\\?\C:\a\b.txt" with a root length of 7, the
                    // loop stops at index 8. For "C:\a" it stops at 7, which keeps the root's own
                    // backslash.
                    while ((((end > rootLength) && (path[--end] != Path.DirectorySeparatorChar)) && (path[end] != Path.AltDirectorySeparatorChar))) { }
 					// With the prefix removed, the two examples give "C:\a" and "C:\"
 					// respectively.
 					if (!HadLongPathPrefix && Win32Directory.IsPrefixedLongPath(path))
						return (path.Substring(Win32Directory.LongPathPrefix.Length, end - Win32Directory.LongPathPrefix.Length));
					else
						return (path.Substring(0, end));
                }
            }
            return null;
        }

        /// <summary>
        /// Determines if a given path has a root, such as a leading directory
        /// separator or a drive letter.
        /// </summary>
        /// <param name="path">The path to test.</param>
        /// <returns>True if the path is rooted, False otherwise.</returns>
        public static bool IsPathRooted(string path)
        {
			if (path != null)
			{
				Win32Path.CheckInvalidPathChars(path);
				int length = path.Length;
				if (((length >= 1) && ((path[0] == Path.DirectorySeparatorChar) || (path[0] == Path.AltDirectorySeparatorChar))) ||
					((length >= 2) && (path[1] == Path.VolumeSeparatorChar)))
				{
					return true;
				}
			}
            return false;
        }

        /// <summary>
        /// Returns the length of the root, counting the prefix when one is present.
        /// </summary>
        internal static int GetRootLength(string path)
        {
            int PrefixLength = 0;
            if (Win32Directory.IsPrefixedLongPath(path))
            {
                // Removed here so that the checks below see a plain path. The prefix length is
                // added back on return.
                PrefixLength = Win32Directory.LongPathPrefix.Length;
                path = path.Substring(PrefixLength);
            }

			int i = 0;

            int length = path.Length;
            if ((length >= 1) && IsDirectorySeparator(path[0]))
            {
                i = 1;
                if ((length >= 2) && IsDirectorySeparator(path[1]))
                {
                    // Network path: the root covers the server and share names.
                    i = 2;
                    // Only the second separator after the leading pair ends the root. For
                    // "\\srv\share\x" the loop stops at index 11, so the root is "\\srv\share"
                    // with no trailing separator.
                    int SeparatorsLeft = 2;
                    while ((i < length) && (!IsDirectorySeparator(path[i]) || (--SeparatorsLeft > 0)))
                    {
                        i++;
                    }
                }
            }
            else if ((length >= 2) && (path[1] == Path.VolumeSeparatorChar))
            {
                // "C:" yields 2, while "C:\" yields 3 because the separator is included.
                i = 2;
                if ((length >= 3) && IsDirectorySeparator(path[2]))
                {
                    i++;
                }
            }
            return i + PrefixLength;
        }

        public static string GetFileName(string path)
        {
            if (path != null)
            {
                Win32Path.CheckInvalidPathChars(path);
                int length = path.Length;
                // The volume separator counts as a boundary, so "C:file" yields "file". A path
                // with no boundary is returned whole, and null stays null.
                for (int i = length; --i >= 0; )
                {
                    char ch = path[i];
                    if (((ch == Path.DirectorySeparatorChar) || (ch == Path.AltDirectorySeparatorChar)) ||
                        (ch == Path.VolumeSeparatorChar))
                    {
                        return path.Substring(i + 1, length - i - 1);
                    }
                }
            }
            return path;
        }

        
        public static string GetExtension(string path)
        {
            if (path == null)
            {
                return null;
            }
            Win32Path.CheckInvalidPathChars(path);
            int length = path.Length;
            int startIndex = length;
            while (--startIndex >= 0)
            {
                char ch = path[startIndex];
                if (ch == '.')
                {
                    // A trailing dot gives an empty extension. For "a.tar.gz" only ".gz" is
                    // returned, dot included.
                    if (startIndex != (length - 1))
                    {
                        return path.Substring(startIndex, length - startIndex);
                    }
                    return string.Empty;
                }
                // A separator reached before any dot means the dot belongs to a folder name, so
                // "dir.x\file" has no extension.
                if (((ch == Path.DirectorySeparatorChar) || (ch == Path.AltDirectorySeparatorChar)) ||
                    (ch == Path.VolumeSeparatorChar))
                {
                    break;
                }
            }
            return string.Empty;

        }

        public static string GetFileNameWithoutExtension(string path)
        {
            path = GetFileName(path);
            if (path == null)
            {
                return null;
            }
            // Uses the last dot, so "archive.tar.gz" becomes "archive.tar" and ".hidden" becomes
            // an empty string.
            int lastDot = path.LastIndexOf('.');
            if (lastDot == -1)
            {
                return path;
            }
            return path.Substring(0, lastDot);
        }

        public static string Combine(string path1, string path2)
        {
            if ((path1 == null) || (path2 == null))
            {
                throw new ArgumentNullException((path1 == null) ? "path1" : "path2");
            }
            Win32Path.CheckInvalidPathChars(path1);
            Win32Path.CheckInvalidPathChars(path2);
            if (path2.Length == 0)
            {
                return path1;
            }
            if (path1.Length == 0)
            {
                return path2;
            }
            // A rooted second path replaces the first entirely rather than being appended.
            if (IsPathRooted(path2))
            {
                return path2;
            }
            char ch = path1[path1.Length - 1];
            // No separator is inserted after a volume separator, so "C:" and "x" combine to "C:x",
            // which is drive-relative.
            if ((ch != Path.DirectorySeparatorChar) && (ch != Path.AltDirectorySeparatorChar) &&
                (ch != Path.VolumeSeparatorChar))
            {
                return (path1 + Path.DirectorySeparatorChar + path2);
            }
            return path1 + path2;
        }
        #endregion // Standard .NET Path Class Behaviors

        /// <summary>
        /// Throws exception if the given path had a character that isn't legal in paths
        /// (regardless if hte path has the long-path-prefix or not).
        /// </summary>
        /// <param name="path">The path string to check.</param>
        internal static void CheckInvalidPathChars(string path)
        {
            // Rejects the double quote, the less-than and greater-than signs, the pipe, and all
            // control characters 0 through 31. The question mark is not rejected, so a long-path
            // prefix passes this check.
            int Count = 0;
            while (Count < path.Length)
            {
                switch (((int)path[Count]))
                {
                    case 0x22:
                    case 60:
                    case 0x3e:
                    case 0x7c:
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 0x10:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 20:
                    case 0x15:
                    case 0x16:
                    case 0x17:
                    case 0x18:
                    case 0x19:
                    case 0x1a:
                    case 0x1b:
                    case 0x1c:
                    case 0x1d:
                    case 30:
                    case 0x1f:
                        throw new ArgumentException("Path " + path + " has invalid character: " + path[Count] + " at position " + Count);
                }
                Count++;
            }
        }

        internal static bool IsDirectorySeparator(char c)
        {
            if (c != Path.DirectorySeparatorChar)
            {
                return (c == Path.AltDirectorySeparatorChar);
            }
            return true;
        }        
    }
}
