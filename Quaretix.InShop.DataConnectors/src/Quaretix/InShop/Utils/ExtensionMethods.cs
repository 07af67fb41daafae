/*
 * File clean-up helpers and a small CSV splitter. The Clear methods delete the files directly
 * inside a folder, clearing the read-only attribute first, and let errors propagate. The TryClear
 * and TryDelete variants swallow every exception. SplitCSV walks a line field by field, using
 * NextCommaPos to find each separating comma while skipping commas inside double quotes, then
 * strips the surrounding quotes and collapses doubled quotes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Quaretix.InShop.DataConnectors.Exceptions;
using System.IO;

namespace Quaretix.InShop.Utils
{
    public static class ExtensionMethods
    {
        public static void Clear(this String path)
        {
            DirectoryInfo sourceDirectory = new DirectoryInfo(path);
            Clear(sourceDirectory);
        }

        /// <summary>
        /// Only files directly inside the folder are deleted; subfolders and their files stay.
        /// </summary>
        public static void Clear(this DirectoryInfo directory)
        {
            foreach (FileInfo file in directory.GetFiles())
            {
                string filePath = file.FullName;
                // FileInfo.Delete throws on a read-only file, so the flag is cleared first.
                bool isReadOnly = (File.GetAttributes(filePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                if (isReadOnly)
                    File.SetAttributes(filePath, File.GetAttributes(filePath) & ~FileAttributes.ReadOnly);
                file.Delete();
            }
        }

        /// <summary>
        /// Works like the overload above, but only on files matching searchPattern.
        /// </summary>
        public static void Clear(this DirectoryInfo directory, String searchPattern)
        {
            foreach (FileInfo file in directory.GetFiles(searchPattern))
            {
                string filePath = file.FullName;
                bool isReadOnly = (File.GetAttributes(filePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                if (isReadOnly)
                    File.SetAttributes(filePath, File.GetAttributes(filePath) & ~FileAttributes.ReadOnly);
                file.Delete();
            }
        }

        /// <summary>
        /// Clear directory. No exception is thrown.
        /// </summary>
        public static void TryClear(this String path)
        {
            // Also swallows errors from building the DirectoryInfo, for example for a null or
            // invalid path.
            try
            {
                DirectoryInfo sourceDirectory = new DirectoryInfo(path);
                TryClear(sourceDirectory);
            }
            catch { }
        }

        /// <summary>
        /// Clear directory. No exception is thrown.
        /// </summary>
        public static void TryClear(this DirectoryInfo directory)
        {
            // Each file goes through TryDelete, so one failing file does not stop the rest.
            // Read-only attributes are not cleared here, so such files stay.
            try
            {
                foreach (FileInfo file in directory.GetFiles())
                {
                    TryDelete(file.FullName);
                }
            }
            catch { }
        }

        /// <summary>
        /// Clears directory. No exception is thrown.
        /// </summary>
        public static void TryClear(this DirectoryInfo directory, String searchPattern)
        {
            try
            {
                foreach (FileInfo file in directory.GetFiles(searchPattern))
                {
                    TryDelete(file.FullName);
                }
            }
            catch { }
        }


        /// <summary>
        /// Delete file. No exception is thrown.
        /// </summary>
        public static void TryDelete(this String path)
        {
            Boolean result;
            TryDelete(path, out result);
        }

        /// <summary>
        /// Delete file. No exception is thrown.
        /// </summary>
        public static void TryDelete(this String path, out Boolean result)
        {
            try
            {
                // File.Delete does not throw for a missing file, so result is true in that case as
                // well.
                File.Delete(path);
                result = true;
            }
            catch
            {
                result = false;
            }
        }

      /// <summary>
      /// Returns the index of the comma that ends the field starting at startPos, or -1 when the
      /// field runs to the end. A quoted field is scanned to its closing quote, with a doubled
      /// quote treated as a literal. The comma must follow that quote directly; otherwise -1 is
      /// returned and the rest of the line becomes one field.
      /// </summary>
      public static int NextCommaPos(string value, int startPos)
      {
        if (startPos < value.Length)
        {
          if (value[startPos] == '"')
          {
            while (true)
            {
              int p = value.IndexOf('"', startPos + 1);
              if (p > 0 && p < value.Length - 1)
              {
                // A quote followed by another quote is an escaped quote, so the search resumes
                // after the pair. Example: in "x""y" the doubled quote before y is passed over.
                if (value[p + 1] != '"')
                {
                  startPos = p;
                  break;
                }
                else
                {
                  startPos = p + 1;
                }
              }
              else
              {
                // Reached when the closing quote is the last character or no quote is found.
                startPos = p;
                break;
              }
            }
            if (startPos + 1 < value.Length && value[startPos + 1] == ',')
              return startPos + 1;
            else
              return -1;
          }
          else
          {
            return value.IndexOf(',', startPos);
          }
        }
        else
          return -1;
      }
      /// <summary>
      /// Example: a,"b,c",d yields a, b,c and d. A line a, yields a and an empty string. A null or
      /// empty string yields an empty list.
      /// </summary>
      public static List<string> SplitCSV(this string value)
      {
        List<string> l_ret = new List<string>();
        if (!string.IsNullOrEmpty(value))
        {
          int l_startPos = 0;
          // Position of the comma before the current field; -1 makes the first field start at
          // index 0.
          int l_start = -1;
          int l_end = ExtensionMethods.NextCommaPos(value, l_startPos);

          while (true)
          {
            int l_length;
            if (l_end >= 0)
              l_length = l_end - l_start - 1;
            else
              l_length = value.Length - l_start - 1;
            // The field lies between the previous comma and the next one, or the end of the string
            // when there is no next comma.
            string l_item = value.Substring(l_start + 1, l_length);
            //Odstranit uvozovky na zacatku a konci a duplicitni uvozovky mezi nimi?
            if (l_item.Length >= 2 && l_item[0] == '"' && l_item[l_item.Length - 1] == '"')
              l_item = l_item.Substring(1, l_item.Length - 2).Replace("\"\"", "\"");
            l_ret.Add(l_item);

            l_start = l_end;
            if (l_end < 0)
            {
              break;
            }
            l_startPos = l_end + 1;
            l_end = ExtensionMethods.NextCommaPos(value, l_startPos);
          }
        }
        return l_ret;
      }
    }
}
