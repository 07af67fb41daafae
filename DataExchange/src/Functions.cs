/*
 * Inspects the header row of a semicolon-separated text table to learn whether certain columns are
 * present.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using Microsoft.Win32;

namespace Quaretix.InShop.DataExchange
{
    static class Functions
    {
        /// <summary>
        /// Returns three states: true when a header equals DeleteRecord ignoring case, false when
        /// no header does, and null when opening or parsing the file throws, for example for a
        /// missing file.
        /// </summary>
        public static bool? getIsDeleteRecord(string textTable)
        {
            try
            {
                using (StreamReader sr = new StreamReader(textTable))
                {
                    using (LumenWorks.Framework.IO.Csv.CsvReader ImportCSVReader = new LumenWorks.Framework.IO.Csv.CsvReader(sr, true, ';', '"', LumenWorks.Framework.IO.Csv.QuoteHandlingMethod.Lenient, '\\', '#', true))
                    {
                        string[] headers = ImportCSVReader.GetFieldHeaders();
                        foreach (string header in headers)
                        {
                            // The comparison ignores case, so a header such as deleterecord also
                            // counts.
                            if (String.Compare(header, "DeleteRecord", true) == 0)
                                return true;
                        }
                        return false;
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Opened with a header row, so a name lookup by Field gives true when that column exists
        /// and false otherwise; the reader is never disposed, only the stream.
        /// </summary>
        public static bool getIsField(string textTable, string Field)
        {
            StreamReader sr = new StreamReader(textTable);
            LumenWorks.Framework.IO.Csv.CsvReader ImportCSVReader = new LumenWorks.Framework.IO.Csv.CsvReader(sr, true, ';');
            try
            {
                ImportCSVReader.MoveTo(0);
                try
                {
                    object x = ImportCSVReader[Field];
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            finally
            {
                sr.Close();
            }
        }
    }
}
