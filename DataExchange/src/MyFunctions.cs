/*
 * Small helpers shared by the exchange code: path joining and trailing backslashes, reading a text
 * file in the windows-1250 code page, and restoring escaped separators. They also parse booleans
 * leniently and recognise picture-list files by name or by the shape of their first line.
 */
using System;
using System.IO;
using System.Text;

namespace Quaretix.InShop.DataExchange
{
    internal static class MyFunctions
    {
        // Zajisti, ze je cesta vzdy zakoncena '\'
        public static string AddBackSlash(string Path)
        {   
            // Example: "C:\data" becomes "C:\data\", while an empty string is left empty.
            if (Path != "" && !Path.EndsWith("\\"))
            {
                return Path + "\\";
            }
            else
            {
                return Path;
            }
        }

        
        /// <summary>
        /// Any exception, such as a missing file, yields an empty string, so a missing file and an
        /// empty file look the same to the caller.
        /// </summary>
        public static string LoadTextFile(string filename)
        {
            string res = "";

            try
            {
                using (StreamReader cmdFile = new StreamReader(filename, System.Text.Encoding.GetEncoding("windows-1250")))
                {
                    res = cmdFile.ReadToEnd();
                    cmdFile.Close();
                }
                return res;
            }
            catch (Exception)
            {
                return "";
            }
        }
        
        public static string ReturnSeparators(string value)
        {
            // The "&#00" test is only a quick check; when it passes, the tab, comma and semicolon
            // references are replaced as well.
            if (value.Contains("&#00"))
            {
                // "&#0013" becomes "\n", not "\r", so a restored line break is a single line feed.
                return value.Replace("&#0009", "\t").Replace("&#0013", "\n").Replace("&#0044", ",").Replace("&#0059", ";");
            }
            else
            {
                return value;
            }
        }
        
        /// <summary>
        /// Case-insensitive: "1", "yes", "ano" and "true" give true, and "0", "no", "ne" and
        /// "false" give false. Anything else goes to Convert.ToBoolean and becomes false if that
        /// throws. The value must not be null.
        /// </summary>
        public static bool AsBool(string value)
        {
            string Val = value.ToLower();
            if (Val == "1" || Val == "yes" || Val == "ano" || Val == "true")
            {
                return true;
            }
            else
            {
                if (Val == "0" || Val == "no" || Val == "ne" || Val == "false")
                {
                    return false;
                }
                else
                {
                    try
                    {
                        return System.Convert.ToBoolean(Val);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// A file whose path contains "uploadpictures.txt" counts if it is non-empty; any other
        /// file counts if its first line has the picture-line shape. Missing or unreadable files
        /// give false.
        /// </summary>
        public static bool IsPictureFile(string PictureFile)
        {
            if (string.IsNullOrEmpty(PictureFile)) return false;

            if (PictureFile.ToLower().Contains("uploadpictures.txt"))
            {
                try
                {
                    FileInfo fi = new FileInfo(PictureFile);
                    return fi.Length > 0;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    using (StreamReader sr = new StreamReader(PictureFile))
                        return IsLineOfPictureFile(sr.ReadLine());
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Example: "a.JPG;x;y" gives true, while "a.jpg;x" (two fields) or "a.txt;x;y" gives
        /// false.
        /// </summary>
        public static bool IsLineOfPictureFile(string Line)
        {
            if (string.IsNullOrEmpty(Line)) return false;

            string[] ItemValues = Line.Split(';');
            if (ItemValues.Length == 3)
            {
                string PictFileNameFld = ItemValues[0];
                if (string.IsNullOrEmpty(PictFileNameFld)) return false;

                string Extension = Path.GetExtension(PictFileNameFld);
                switch (Extension.ToLower())
                {
                    case ".jpg":
                    case ".jpeg":
                    case ".gif":
                    case ".png":
                    case ".tga":
                    case ".bmp":
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Example: "img\a.jpg" with "C:\shop" gives "C:\shop\img\a.jpg"; a rooted path is returned
        /// unchanged.
        /// </summary>
        public static string GetAbsolutePath(string FilePath, string RelatedPath)
        {
            if (Path.IsPathRooted(FilePath))
                return FilePath;
            else
                return Path.Combine(RelatedPath, FilePath);
        }
    }
}
