/*
 * Reads a batch file of semicolon-separated command lines into OsfCommand objects and, while
 * loading, works out what the batch does from the command types and their first parameters. HTTP
 * commands set the catalogue, order and customer upload or download flags by URL substrings. The
 * order and customer URLs also yield a date range and the all-customers option from their query
 * strings. FTP commands set the customer transfer flags, and batch uploads are kept as candidates
 * that GetPictureFile later resolves against a root directory. One file name skips parsing
 * entirely and only marks a catalogue download.
 */
using System;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;


namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// One command line of a batch: a type, a title, an enabled flag and five values of each of
    /// four kinds, which fromString fills by position.
    /// </summary>
    public class OsfCommand
    {
        // parametry:
        // cmdType - typ prikazu
        // Enabled - true - proveda se, false - neproveda se
        // StrParams - retezcove parametry (max. 5)
        // IntParams - ciselne ...
        // BoolParams - logicke ...
        // FloatParams - realne ...
        // pocet neuzivanych parametru musi zustat zachovan

        public EnumOsfCommand cmdType;
        public bool Enabled;
        /// <summary>
        /// Each parameter array always holds five entries, even when a command uses fewer.
        /// </summary>
        public string[] StrParams;
        public int[] IntParams;
        public bool[] BoolParams;
        public double[] FloatParams;
        public string Name = "";
        public string Title = "";

        // konstruktor
        public OsfCommand()
        {
            StrParams = new string[5];
            IntParams = new int[5];
            BoolParams = new bool[5];
            FloatParams = new double[5];
        }

        /// <summary>
        /// Expects exactly 23 fields: name=type, then title and enabled flag, then five strings
        /// (fields 3-7), five integers (8-12), five booleans (13-17) and five floats (18-22). Any
        /// other count, or no '=' after the first character, gives false.
        /// </summary>
        public bool fromString(string value)
        {
            string[] Items = value.Split(';');
            string s = "";
            int Pos;

            if (Items.Length == 23)
            {
                // nazev
                Pos = Items[0].IndexOf('=');
                if (Pos > 0)
                {
                    try
                    {
                        Name = Items[0].Substring(0, Pos - 1);

                        int Len = Items[0].Length - Pos - 1;
                        s = Items[0].Substring(Pos + 1, Len);
                        // The text after '=' is the numeric command type; a non-number throws and
                        // is caught below.
                        cmdType = (EnumOsfCommand)System.Convert.ToInt32(s);
                        Title = Items[1];
                        // The enabled flag uses the lenient AsBool rules, unlike the boolean
                        // parameters below.
                        Enabled = MyFunctions.AsBool(Items[2]);
                        for (int i = 0; i < 5; i++)
                        {
                            // stringy
                            StrParams[i] = Items[3 + i];
                        }
                        for (int i = 0; i < 5; i++)
                        {
                            // integery
                            IntParams[i] = System.Convert.ToInt32(Items[8 + i]);
                        }
                        for (int i = 0; i < 5; i++)
                        {
                            // logicke hodnoty
                            s = Items[13 + i];
                            // Only "1" or "true" in any case count as true here; "yes" or "ano"
                            // give false.
                            if (s == "1" || s.ToLower() == "true")
                            {
                                BoolParams[i] = true;
                            }
                            else
                            {
                                BoolParams[i] = false;
                            }
                        }
                        for (int i = 0; i < 5; i++)
                        {
                            // floaty
                            FloatParams[i] = System.Convert.ToDouble(Items[18 + i]);
                        }
                        return true;
                    }
                    catch (Exception exc)
                    {
                        // A conversion error is written to the trace and false is returned, but
                        // fields assigned before the failure keep their new values.
                        Trace.WriteLine(exc.Message);
                        // nic
                    }
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

    }

    /// <summary>
    /// Holds OsfCommand objects in file order. The flags and dates describe the whole batch and are
    /// only ever set by loadFromFile, never cleared.
    /// </summary>
    public class OsfBatch : ArrayList
    {
        public bool IsCatalogUpload = false;
        public bool IsCatalogDownload = false;
        public bool IsOrdersDownload = false;
        public bool IsOrdersUpload = false;
        public bool IsCustomersDownload = false;
        public bool IsCustomersUpload = false;

        /// <summary>
        /// Set only for the ExportStore.osf case, whose file is not parsed.
        /// </summary>
        public bool ServerToLocal_Disabled = false;

        /// <summary>
        /// true pokud je DownloadOrders, DownloadCustomers je enabled, jinak null
        /// </summary>
        public DateTime? OrderDownloadFromDate;
        /// <summary>
        /// true pokud je DownloadOrders, DownloadCustomers je enabled, jinak null
        /// </summary>
        public DateTime? OrderDownloadToDate;
        /// <summary>
        /// Changed only by an "all" query parameter on a customers URL; otherwise it keeps its
        /// prior value, false for a new batch.
        /// </summary>
        public bool DownloadAllCustomers;

        /// <summary>
        /// True when the last load ended with at least one command in the list.
        /// </summary>
        private bool fLoaded = false;

        private string _PictureFile;
        /// <summary>
        /// First parameters of FtpBatchUpload commands, in file order; null until a file is parsed.
        /// </summary>
        private List<string> PictureFileCandidates;

        /// <summary>
        /// Pokusi se otevrit soubor ./fname.osf a nahraje jeho obsah do objektu OsfBatch
        /// </summary>
        public bool loadFromFile(string fileName)
        {
            // ExportStore.osf je ve skutecnosti katalog v desktopovem XML formatu
            switch (Path.GetFileName(fileName).ToLower())
            {
                // Returns true without reading the file, so the batch has no commands and Loaded
                // stays false.
                case "exportstore.osf":
                    IsCatalogDownload = true;
                    ServerToLocal_Disabled = true;
                    return true;
            }

            try
            {
                StreamReader sr = new StreamReader(fileName);
                PictureFileCandidates = new List<string>();
                string s;
                // Blank lines are skipped, and lines that fromString rejects are dropped without
                // stopping the load.
                while (!sr.EndOfStream)
                {
                    s = sr.ReadLine();
                    if (!string.IsNullOrEmpty(s))
                    {
                        OsfCommand Command = new OsfCommand();
                        if (Command.fromString(s))
                        {
                            this.Add(Command);

                            // Matches are substrings of the lower-cased first parameter, so one
                            // URL can set several flags.
                            if (Command.cmdType == EnumOsfCommand.Http)
                            {
                                if (Command.StrParams[0].ToLower().Contains("update_store.asp"))
                                {
                                    IsCatalogUpload = true;
                                }

                                if (Command.StrParams[0].ToLower().Contains("export_store.asp"))
                                {
                                    IsCatalogDownload = true;
                                }

                                if (Command.StrParams[0].ToLower().Contains("orders/select.asp"))
                                {
                                    IsOrdersDownload = true;

                                    string lparam = Command.StrParams[0].ToLower();
                                    // find index to a character when the get parameters start
                                    int pos = lparam.IndexOf(".asp?");
                                    if (pos >= 0)
                                    {
                                        // Dates are parsed with cs-CZ culture rules. Because the
                                        // whole URL was lower-cased, parameter names match in
                                        // lower case whatever their original case.
                                        CultureInfo DateFormat = new CultureInfo("cs-CZ", false);
                                        // ".asp?" is five characters long, so pos + 5 is the first
                                        // character of the query string.
                                        string innerParams = lparam.Substring(pos + 5);
                                        // gets all params. based on = and &
                                        foreach (string param in innerParams.Split('&'))
                                        {
                                            string pName, pValue;
                                            // parse the name and the value
                                            if (OsfBatch.ParseQueryParam(param, out pName, out pValue))
                                            {
                                                switch (pName)
                                                {
                                                    case "datumod":
                                                        {
                                                            // try parse the date
                                                            DateTime dt; // temp variable
                                                            // A value that does not parse leaves the date as it
                                                            // was, which is null if no earlier command set it.
                                                            if (DateTime.TryParse(pValue, DateFormat, DateTimeStyles.AssumeLocal, out dt))
                                                                OrderDownloadFromDate = dt;
                                                            break;
                                                        }
                                                    case "datumdo":
                                                        {
                                                            // try parse the date
                                                            DateTime dt; // temp variable
                                                            if (DateTime.TryParse(pValue, DateFormat, DateTimeStyles.AssumeLocal, out dt))
                                                                OrderDownloadToDate = dt;

                                                            break;
                                                        }
                                                }
                                            }
                                        }
                                    }
                                }

                                if (Command.StrParams[0].ToLower().Contains("customers/select.asp"))
                                {
                                    IsCustomersDownload = true;

                                    string lparam = Command.StrParams[0].ToLower();
                                    // find index to a character when the get parameters start
                                    int pos = lparam.IndexOf(".asp?");
                                    if (pos >= 0)
                                    {
                                        string innerParams = lparam.Substring(pos + 5);
                                        // gets all params. based on = and &
                                        foreach (string param in innerParams.Split('&'))
                                        {
                                            string pName, pValue;
                                            // parse the name and the value
                                            if (OsfBatch.ParseQueryParam(param, out pName, out pValue))
                                            {
                                                switch (pName)
                                                {
                                                    case "all":
                                                        // Values other than the six listed leave
                                                        // DownloadAllCustomers unchanged; for example
                                                        // "all=TRUE" sets true because the URL was
                                                        // lower-cased.
                                                        if ((pValue == "1") || (pValue == "true") || (pValue == "ano"))
                                                            DownloadAllCustomers = true;
                                                        else
                                                            if ((pValue == "0") || (pValue == "false") || (pValue == "ne"))
                                                                DownloadAllCustomers = false;
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }


                                if (Command.StrParams[0].ToLower().Contains("orders/update.asp"))
                                {
                                    IsOrdersUpload = true;
                                }
                            }

                            if (Command.cmdType == EnumOsfCommand.FtpUpload)
                            {
                                // Upload commands name the file in the first parameter;
                                // "report_customers.txt" is excluded because it also contains
                                // "customers.txt".
                                string f = Command.StrParams[0].ToLower();

                                if (f.Contains("customers.txt") && !f.Contains("report_customers.txt"))
                                {
                                    IsCustomersUpload = true;
                                }
                            }

                            if (Command.cmdType == EnumOsfCommand.FtpDownload)
                            {
                                // Download commands carry the matched file name in the second
                                // parameter.
                                string f = Command.StrParams[1].ToLower();

                                if (f.Contains("customers.txt") && !f.Contains("report_customers.txt"))
                                {
                                    IsCustomersDownload = true;
                                }
                            }

                            if (Command.cmdType == EnumOsfCommand.FtpBatchUpload)
                            {
                                PictureFileCandidates.Add(Command.StrParams[0]);
                            }
                        }
                    }
                }
                sr.Close();
                // Counts every command in the list, including any added by an earlier load into
                // the same object.
                fLoaded = this.Count > 0;
                return fLoaded;
            }
            catch
            {
                // Errors opening or reading the file give false; commands parsed before the error
                // stay in the list.
                return false;
            }
        }

        public bool Loaded { get { return fLoaded; } }

        /// <summary>
        /// Returns the first candidate, in file order, that resolves against RootDir and passes
        /// IsPictureFile. Returns null when nothing was parsed or no candidate qualifies.
        /// </summary>
        public string GetPictureFile(string RootDir)
        {
            if (PictureFileCandidates == null) return null;
            
            string FullPath;
            string Result = null;
            foreach (string RelativePath in PictureFileCandidates)
            {
                FullPath = MyFunctions.GetAbsolutePath(RelativePath, RootDir);
                if (MyFunctions.IsPictureFile(FullPath))
                {
                    Result = FullPath;
                    break;
                }
            }
            return Result;
        }

        

        #region Query string parameters support
        /// <summary>
        /// Vrati nazev a hodnotu parametru z query stringu (store?id_sesn=124521) - "id_sesn" z Parametru "id_sesn=124521"
        /// </summary>
        public static bool ParseQueryParam( string Param, out string Name, out string Value )
        {
            // Examples: "" gives false with both parts empty, and "=5" gives false with Name ""
            // and Value "5". "all" gives true with Value "", and "a=b=c" gives Name "a" and Value
            // "b=c". Callers ignore pairs for which it returns false.
            if (string.IsNullOrEmpty( Param ))
            {
                Name = string.Empty;
                Value = string.Empty;
                return false;
            }

            int EqPos = Param.IndexOf( "=" );

            if (EqPos == 0)
            {
                Name = string.Empty;
                Value = Param.Remove( 0, 1 );
                return false;
            }
            else
            {
                if (EqPos < 0)
                {
                    // neobsahuje '=', ale neni prazdne misto
                    Name = Param;
                    Value = string.Empty;
                }
                else
                {
                    Name = Param.Substring( 0, EqPos );
                    Value = Param.Remove( 0, EqPos + 1 );
                }

                return true;
            }
        }
        #endregion
    }
}
