using System.IO;

namespace System.IO.Win32
{
    /// <summary>
    /// Implementuje funkce podporující práci s názvy souborů a adresářů delších než 260 znaků.
    /// Jedná se o sadu obdob funkcí známých z generických tříd a struktur FileInfo, Directory, Path, File a DirectoryInfo.
    /// Generické formální podoby funkcí s prefixem WIN32API jsou převedeny do formální podoby standardních funkcí skrze volby parametru AllowLongPathNames.
    /// </summary>
    public static class PathFunctions
    {
        /// <summary>
        /// Když AllowLongPathNames, je volána GetFileName z Win32Path, jinak z Path
        /// </summary>
        public static string GetFileName(string path, bool AllowLongPathNames)
        {
            // Each wrapper picks Win32Path only when AllowLongPathNames is set, so callers pass
            // their own flag and the choice stays the same within one operation.
            if (
                AllowLongPathNames
                )
                return Win32Path.GetFileName(path);
            else
                return System.IO.Path.GetFileName(path);
        }
        /// <summary>
        /// Když AllowLongPathNames, je volána Combine z Win32Path, jinak z Path
        /// </summary>
        public static string Combine(string path1, string path2, bool AllowLongPathNames)
        {
            // Both variants get the same arguments; a rooted path2 is expected to replace path1 in
            // both, as DataPacking blocks rooted entry names before calling this.
            if (
                AllowLongPathNames
                )
                return Win32Path.Combine(path1, path2);
            else
                return System.IO.Path.Combine(path1, path2);
        }

        /// <summary>
        /// Když AllowLongPathNames, je volána IsPathRooted z Win32Path, jinak z Path
        /// </summary>
        public static bool IsPathRooted(
            string path,
            bool AllowLongPathNames)
        {
            // Used in the entry name check, so both variants must agree on what counts as rooted
            // or names may escape the target folder.
            if (AllowLongPathNames)
                return Win32Path.IsPathRooted(path);
            else
                return System.IO.Path.IsPathRooted(path);
        }
        /// <summary>
        /// Když AllowLongPathNames, je volána GetDirectoryName z Win32Path, jinak z Path
        /// </summary>
        public static string GetDirectoryName(string path, bool AllowLongPathNames)
        {
            // The result is passed to directory creation when unpacking, so both variants must
            // return the parent folder of the full path.
            if (AllowLongPathNames)
                return Win32Path.GetDirectoryName(path);
            else
                return System.IO.Path.GetDirectoryName(path);
        }
        /// <summary>
        /// Když AllowLongPathNames, je volána GetFileNameWithoutExtension z Win32Path, jinak z Path
        /// </summary>
        public static string GetFileNameWithoutExtension(string path, bool AllowLongPathNames)
        {
            if (AllowLongPathNames)
                return Win32Path.GetFileNameWithoutExtension(path);
            else
                return System.IO.Path.GetFileNameWithoutExtension(path);
        }
        /// <summary>
        /// Když AllowLongPathNames, je volána GetExtension z Win32Path, jinak z Path
        /// </summary>
        public static string GetExtension(string path, bool AllowLongPathNames)
        {
            if (AllowLongPathNames)
                return Win32Path.GetExtension(path);
            else
                return System.IO.Path.GetExtension(path);
        }
    }
}
