/*
 * Provides the shared base for CSV import conversions. It holds the import context, the CSV reader
 * positioned on the current record (ActualRow), and a file-name-to-path picture lookup. Its
 * transform methods all share the signature (sourceField, targetField, value, targetType, out
 * ignored) and turn one column value into an import value. LoadStoreIDToIDES reads store.txt once
 * to build ItemID→IDES and CatalogueNumber→IDES maps. When not importing from Inshop3, it also
 * writes fileinfos.xml describing product pictures. SetupActualRow must run before any transform
 * that reads the current row, and the picture column names must be set before the store is loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using LumenWorks.Framework.IO.Csv;
using System.Globalization;

namespace RalsaRel
{
    public abstract class Conversions_Base
    {
        #region Public Properties

        /// <summary>
        /// Assigned once in the constructor; every file path here is built from
        /// Context.SourceDataDir and many branches depend on Context.ImportFromInshop3.
        /// </summary>
        ZI3Context _context;
        public ZI3Context Context
        {
            get { return _context; }
            protected set { _context = value; }
        }
        /// <summary>
        /// The reader positioned on the record being converted; SafeReadStringValue, getField and
        /// GetCustomerNumberValue all read from it, so it is meaningless until SetupActualRow has
        /// been called.
        /// </summary>
        CsvReader _actualRow;
        public CsvReader ActualRow
        {
            get { return _actualRow; }
            protected set { _actualRow = value; }
        }
        protected static readonly Random RandomGenerator = new Random();
        PicturesLocation _picturesLocation;
        public PicturesLocation PicturesLocation
        {
            get { return _picturesLocation; }
            protected set { _picturesLocation = value; }
        }
        #endregion
        #region Private static properties

        /// <summary>
        /// Used by getDescriptionField to strip leading and trailing spaces, line breaks and the
        /// 0x8 control character from HTML descriptions before deciding how to treat newlines.
        /// </summary>
        private static char[] DescriptionTrimChars = new char[] { ' ', (char)0x8, '\n', '\r' };
        #endregion
        #region Protected Properties

        protected string ActualTable;
        /// <summary>
        /// Not assigned in this class; IDESOrCustomerNumber only reads it outside Inshop3 mode, and
        /// only when the customer number parses as an int, so it must be filled before such rows
        /// are converted.
        /// </summary>
        protected Dictionary<int, string> _CustomerNumberToIDES;
        #endregion


        /// <summary>
        /// The picture list file is read here, in the constructor, so PicturesLocation is ready
        /// before LoadStoreIDToIDES consults it.
        /// </summary>
        public Conversions_Base(ZI3Context context)
        {
            Context = context;
            this.PicturesLocation = new PicturesLocation(context.ImportFromInshop3, context.SourceDataDir, context.CSVImportPictureFile);
        }

        #region Functions

        /// <summary>
        /// Decomposes to FormD so accents become separate NonSpacingMark characters, then drops
        /// those marks; for example "é" becomes "e" plus a combining accent, and only the "e" is
        /// kept. The result is not recomposed, and a null input throws.
        /// </summary>
        protected string RemoveDiacritics(string S)
        {
            S = S.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();
            for (int index = 0; index < S.Length; index++)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(S[index]) != UnicodeCategory.NonSpacingMark)
                    sb.Append(S[index]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Comparison lowercases both sides with the current culture, so "itemid" matches a header
        /// "ItemID"; the headers are scanned linearly on every call.
        /// </summary>
        protected virtual bool HeaderExists(string HeaderName, CsvReader Reader)
        {
            HeaderName = HeaderName.ToLower();
            foreach (var s in Reader.GetFieldHeaders())
            {
                if (s.ToLower() == HeaderName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns an empty string instead of throwing when the column is absent from the current
        /// file.
        /// </summary>
        protected string SafeReadStringValue(string ColumnName)
        {
            return HeaderExists(ColumnName, ActualRow) ? ActualRow[ColumnName].ToString() : "";
        }

        /// <summary>
        /// Looks at the first non-empty line only and splits it on ';'; the file counts as
        /// quote-enclosed when the first field begins and ends with a double quote. For example
        /// "A";"B" gives true and A;B gives false. An empty file or any read error leaves the
        /// default of true.
        /// </summary>
        protected bool IsQuoteEnclosedCSV(string FileName)
        {
            Boolean b = true;
            try
            {
                string l;
                using (StreamReader sr = new StreamReader(FileName))
                {
                    l = sr.ReadLine();
                    while (l == string.Empty && l != null)
                    {
                        l = sr.ReadLine(); // blank lines
                    }
                }
                if (l != null)
                {
                    string[] Split = l.Split(new char[] { ';' });
                    if (Split.Length > 0)
                    {
                        if (Split[0].StartsWith("\"") && Split[0].EndsWith("\"")) b = true; else b = false;
                    }
                }
            }
            catch
            {
            }
            return b;
        }

        /// <summary>
        /// Description to html needs to be formated if not already formated in line or with <br>
        /// otherwise existing html formatting would be lost
        /// </summary>
        public static bool IsHtml(string text)
        {
            // Any text containing a '<' followed later by a '>' counts as HTML, so plain text such
            // as "a < b > c" also matches.
            return Regex.IsMatch(text, @"<[^>]*>");
        }

        public void SetupActualRow(CsvReader row)
        {
            ActualRow = row;
        }
        /// <summary>
        /// The default accepts every row; derived conversions override it to skip rows.
        /// </summary>
        public virtual bool CanReadRow(CsvReader row)
        {
            return true;
        }

        /// <summary>
        /// Empty hook that derived conversions can override to adjust the quote character and quote
        /// handling for a given table before it is read.
        /// </summary>
        public virtual void initImportTable(string table, ref string CSVQuote, ref QuoteHandlingMethod CSVQuoteHandling)
        {
        }

        /// <summary>
        /// Header names LoadStoreIDToIDES uses for the small and big picture columns; setting
        /// either to null or empty disables that picture kind.
        /// </summary>
        public string _PictureColumnName = "Picture";
        public string _BigPictureColumnName = "BigPicture";
        public virtual void initImportTable2(string PictureColumnName, string BigPictureColumnName)
        {
        }

        #region Seting Transform functions

        /// <summary>
        /// Funkce pro korektní nahrání popisů zboží při importu do 3de. 
        /// Nahrazuje nové řádky html entitou a nahrazuje macrofíčka měřítka! 
        /// </summary>
        internal object getDescriptionFieldInternal(string sourceField, string targetField, object value, Type targetType, bool ReplaceNewLine, string NewLine, out bool ignored)
        {
            // Order matters: a "##*" file reference is resolved first, so the loaded text also
            // passes through ReturnSeparators and RemoveInvalidXmlChars. When NewLine is null, the
            // separator is chosen per value: "<br/>\r\n" if the text looks like HTML, otherwise
            // "\r\n". ignored is always false.
            var sourceString = value == null ? null : value.ToString();
            ignored = false;
            sourceString = ProcessMemxxxxDescription(sourceString, NewLine);
            sourceString = Functions.ReturnSeparators(sourceString);
            sourceString = Functions.RemoveInvalidXmlChars(sourceString);
            if (ReplaceNewLine)
                sourceString = ReplaceNewLineCharacters(sourceString,
                    NewLine ?? (IsHtml(sourceString) ? "<br/>\r\n" : "\r\n"));
            return sourceString;
        }
        internal string ReplaceNewLineCharacters(string Value, string NewLine)
        {
            // A null value becomes an empty string, so callers always get a non-null result.
            Value = Value ?? string.Empty;
            var s = Value;
            // Values with no CR or LF are returned unchanged without allocating.
            if (s.IndexOfAny(new[] { '\n', '\r' }) >= 0)
            {
                NewLine = NewLine ?? string.Empty;
                var sb = new StringBuilder(Value.Length + 200);
                var sr = new StringReader(Value);
                var isFirst = true;
                // StringReader.ReadLine splits on \r, \n and \r\n alike, and lines are rejoined
                // with NewLine only between them. For example "a\r\nb\n" becomes "a" + NewLine +
                // "b", so a trailing line break is dropped.
                while (true)
                {
                    var line = sr.ReadLine();
                    if (line == null) { break; }

                    if (isFirst) isFirst = false;
                    else sb.Append(NewLine);

                    sb.Append(line);
                }
                return sb.ToString();
            }
            else return Value;
        }

        /// <summary>
        /// A value starting with "##*" names a file in SourceDataDir whose contents replace the
        /// value; for example "##* notes.txt" loads SourceDataDir\notes.txt. If the name is blank
        /// or the file does not exist, the original value, marker included, is returned.
        /// </summary>
        internal string ProcessMemxxxxDescription(string Value, string NewLine)
        {
            if (!string.IsNullOrEmpty(Value))
                if (Value.StartsWith("##*"))
                {
                    var s = Value.Substring(3).Trim();
                    if (!string.IsNullOrEmpty(s))
                    {
                        var fn = Functions.AddBackSlash(Context.SourceDataDir) + s;
                        if (System.IO.File.Exists(fn))
                        {
                            var text = Functions.LoadTextFile(fn);
                            // Separators inside the loaded file are expanded using the caller's
                            // NewLine, or an HTML or plain break chosen from the file's own
                            // content.
                            text = Functions.ReturnSeparatorsMem(text, NewLine ?? (IsHtml(text) ? "<br/>\r\n" : "\r\n"));
                            text = Functions.ReturnSeparators(text);
                            return Functions.RemoveInvalidXmlChars(text);
                        }
                    }
                }
            return Value;
        }


        #endregion

        #endregion
        /// <summary>
        /// In Inshop3 mode the result is the customer number, or else the IDES value, or else a
        /// fresh GUID, so it is never empty. Otherwise the trimmed customer number is parsed as an
        /// int and mapped through _CustomerNumberToIDES; for example " 42 " looks up key 42. A
        /// missing, non-numeric or unmapped number falls back to the IDES value, which may be null.
        /// </summary>
        protected String IDESOrCustomerNumber(Object IDESValue, bool ImportFromInshop3)
        {
            string idesValue = null;
            if (IDESValue != null) idesValue = IDESValue.ToString();
            if (ImportFromInshop3)
            {
                var s = GetCustomerNumberValue();
                return !string.IsNullOrEmpty(s) ? s : (!string.IsNullOrEmpty(idesValue) ? idesValue : Guid.NewGuid().ToString());
            }
            else
            {
                var s = GetCustomerNumberValue();
                string result = null;
                if (string.IsNullOrEmpty(s))
                    result = idesValue;
                else
                {
                    int num;
                    if (int.TryParse(s.Trim(), out num))
                    {
                        if (_CustomerNumberToIDES.TryGetValue(num, out result))
                        {
                        }
                        else result = idesValue;
                    }
                    else result = idesValue;
                }
                return result;
            }
        }
        protected string GetCustomerNumberValue()
        {
            return Functions.GetColumnValue(ActualRow, "CustomerNumber");
        }
        #region Properties
        /// <summary>
        /// Culture_WindowsLocaleUserOverrides keeps the user's regional customisations, while
        /// Culture_WindowsLocale has the same name but useUserOverride false; both are captured
        /// when the instance is created.
        /// </summary>
        protected CultureInfo Culture_WindowsLocaleUserOverrides = CultureInfo.CurrentCulture;
        protected CultureInfo Culture_WindowsLocale = new CultureInfo(CultureInfo.CurrentCulture.Name, false);
        protected CultureInfo Culture_Invariant = CultureInfo.InvariantCulture;
        protected CultureInfo Culture_CZ = new CultureInfo("cs-CZ", false);
        protected CultureInfo Culture_SK = new CultureInfo("sk-SK", false);
        protected CultureInfo Culture_EN = new CultureInfo("en-US", false);
        /// <summary>
        /// Both maps stay null until LoadStoreIDToIDES runs; CsvTransformObject checks for null to
        /// trigger loading on demand.
        /// </summary>
        Dictionary<string, string> _storeIDToIDES;
        public Dictionary<string, string> StoreIDToIDES
        {
            get { return _storeIDToIDES; }
            protected set { _storeIDToIDES = value; }
        }
        Dictionary<string, string> _storeCatalogueNumberToIDES;
        public Dictionary<string, string> StoreCatalogueNumberToIDES
        {
            get { return _storeCatalogueNumberToIDES; }
            protected set { _storeCatalogueNumberToIDES = value; }
        }

        #endregion
        #region Load procedures
        /// <summary>
        /// Runs at most once per instance, because it returns as soon as StoreIDToIDES exists.
        /// </summary>
        internal virtual void LoadStoreIDToIDES()
        {
            if (StoreIDToIDES != null) return;
            
            string star = Path.Combine(Context.SourceDataDir, "store.txt");
            string infoPath = Functions.AddBackSlash(Context.SourceDataDir) + "fileinfos.xml";
            string itemID, idES, anovoID;
            var fileInfoWriter = default(XmlWriter);
            this.StoreIDToIDES = new Dictionary<String, string>();
            this.StoreCatalogueNumberToIDES = new Dictionary<string, string>();
            var s = new SelectablePropsFromStoreGenerator();
            
            if (!Context.ImportFromInshop3)
            {
                // fileinfos.xml is only produced outside Inshop3 mode; a null writer later
                // suppresses every picture entry.
                fileInfoWriter = XmlWriter.Create(infoPath);
                fileInfoWriter.WriteStartElement("FILES");
                fileInfoWriter.WriteString("\n");
            }

            // store.txt is decoded as Windows-1250 and parsed with a header row, ';' as the
            // delimiter, QuoteHandlingMethod.None and trimmed spaces.
            var storeReader = new StreamReader(star, System.Text.Encoding.GetEncoding(1250));
            using (CsvReader CsvReaderObject = new CsvReader(storeReader, true, ';', (char)0x022, LumenWorks.Framework.IO.Csv.QuoteHandlingMethod.None, (char)0x05c, (char)0x023, true))
            {

                Boolean storePicturesExist = !string.IsNullOrEmpty(_PictureColumnName) && HeaderExists(_PictureColumnName, CsvReaderObject);
                Boolean storeBigPicturesExist = !string.IsNullOrEmpty(_BigPictureColumnName) && HeaderExists(_BigPictureColumnName, CsvReaderObject);
                // With neither picture column present, ArePictures is switched off for the whole
                // instance, which also suppresses picture entries for any later use.
                if (!storePicturesExist && !storeBigPicturesExist) this.PicturesLocation.ArePictures = false;
                try
                {
                    CsvReaderObject.SupportsMultiline = false;
                    while (CsvReaderObject.ReadNextRecord())
                    {
                        // ItemID, IDES and CatalogueNumber are required columns. An empty IDES
                        // falls back to the ItemID. A repeated ItemID makes Dictionary.Add throw
                        // and ends the load, while for catalogue numbers the first row wins.
                        itemID = CsvReaderObject["ItemID"].ToString();
                        idES = CsvReaderObject["IDES"].ToString();
                        anovoID = CsvReaderObject["CatalogueNumber"].ToString();
                        if (string.IsNullOrEmpty(idES)) idES = itemID;
                        StoreIDToIDES.Add(itemID, idES);
                        if (!StoreCatalogueNumberToIDES.ContainsKey(anovoID))
                            StoreCatalogueNumberToIDES.Add(anovoID, idES);
                        try
                        {
                            // Any failure reading or registering InputFields is swallowed, so the
                            // row's ID mappings still count.
                            s.AddRelation(itemID, CsvReaderObject["InputFields"]);
                        }
                        catch
                        { }
                        if (this.PicturesLocation.ArePictures && fileInfoWriter != null)
                        {
                            // Picture names pass through ReturnSeparators before lookup; a missing
                            // column yields an empty name, which skips that entry.
                            string smallPicture = storePicturesExist ? Functions.ReturnSeparators(CsvReaderObject[_PictureColumnName].ToString()) : string.Empty;
                            string bigPicture = storeBigPicturesExist ? Functions.ReturnSeparators(CsvReaderObject[_BigPictureColumnName].ToString()) : string.Empty;
                            if (idES != "")
                            {
                                if (bigPicture != string.Empty)
                                {
                                    string path;
                                    // The picture is resolved to a full path through the picture
                                    // list by file name; unknown names are written as given.
                                    if (this.PicturesLocation != null && (this.PicturesLocation[bigPicture] != null))
                                        path = this.PicturesLocation[bigPicture].ToString();
                                    else
                                    {
                                        path = bigPicture;
                                    }
                                    if (path == "" || path == null) path = bigPicture;
                                    fileInfoWriter.WriteStartElement("FILE");
                                    fileInfoWriter.WriteString("\n");
                                    fileInfoWriter.WriteElementString("Path", path);
                                    fileInfoWriter.WriteString("\n");
                                    fileInfoWriter.WriteElementString("ExternalID", idES);
                                    fileInfoWriter.WriteString("\n");
                                    // object type = product
                                    fileInfoWriter.WriteElementString("ISObjectType", "4");
                                    fileInfoWriter.WriteString("\n");
                                    //picture type = full size picture
                                    fileInfoWriter.WriteElementString("Property", "Pictures");
                                    fileInfoWriter.WriteString("\n");
                                    fileInfoWriter.WriteEndElement();
                                    fileInfoWriter.WriteString("\n");
                                    fileInfoWriter.Flush();

                                }
                                if (smallPicture != "")
                                {
                                    // Same FILE layout as the big picture entry, but with the
                                    // Property set to Thumbs and a blank lookup result treated as
                                    // no match.
                                    fileInfoWriter.WriteStartElement("FILE");
                                    fileInfoWriter.WriteString("\n");
                                    string sPath;
                                    if (this.PicturesLocation != null && (this.PicturesLocation[smallPicture] != null))
                                        sPath = this.PicturesLocation[smallPicture].ToString();
                                    else
                                    {
                                        sPath = "";
                                    }
                                    if (sPath == "") sPath = smallPicture;
                                    fileInfoWriter.WriteElementString("Path", sPath);
                                    fileInfoWriter.WriteString("\n");
                                    fileInfoWriter.WriteElementString("ExternalID", idES);
                                    fileInfoWriter.WriteString("\n");
                                    fileInfoWriter.WriteElementString("ISObjectType", "4");
                                    fileInfoWriter.WriteString("\n");
                                    fileInfoWriter.WriteElementString("Property", "Thumbs");
                                    fileInfoWriter.WriteString("\n");
                                    fileInfoWriter.WriteEndElement();
                                    fileInfoWriter.WriteString("\n");
                                    fileInfoWriter.Flush();
                                }
                                // An extra newline separates products that produced at least one
                                // entry.
                                if (bigPicture != "" || smallPicture != "")
                                {
                                    fileInfoWriter.WriteString("\n");
                                    fileInfoWriter.Flush();
                                }
                            }
                        }
                    }
                    storeReader.Close();
                    if (fileInfoWriter != null)
                    {
                        // Closes the FILES root element opened before the loop.
                        fileInfoWriter.WriteEndElement();
                        fileInfoWriter.Flush();
                    }
                }
                finally
                {
                    // The writer is closed even when reading fails part way.
                    if (fileInfoWriter != null) fileInfoWriter.Close();
                }
            }
            // Runs in both modes, after all store rows have been registered with the generator.
            s.GenerateCsv(Path.Combine(Context.SourceDataDir, "SelectablePropsFromStore.generate.csv"), Path.Combine(Context.SourceDataDir, @"InputFields.txt"));
        }
        #endregion

        #region transform functions
        /// <summary>
        /// Identity transform; derived conversions override it to compute IDES values.
        /// </summary>
        public virtual object getIDES(string sourceField, string targetField, object value, System.Type targetType, out bool ignored)
        {
            ignored = false;
            return value;
        }
        /// <summary>
        /// Ignores value and reads sourceField from the current row instead.
        /// </summary>
        public virtual object getField(string sourceField, string targetField, object value, System.Type targetType, out bool ignored)
        {
            ignored = false;
            return ActualRow[sourceField];
        }

        /// <summary>
        /// Passes a null NewLine, so the line break is chosen per value by IsHtml.
        /// </summary>
        public object getStringField(string sourceField, string targetField, object value, System.Type targetType, out bool ignored)
        {
            return getDescriptionFieldInternal(sourceField, targetField, value, targetType, true,
                                               null, out ignored);
        }

        public object getDescriptionFieldAsText(string sourceField, string targetField, object value,
                                               Type targetType, out bool ignored)
        {
            return getDescriptionFieldInternal(sourceField, targetField, value, targetType, true,
                                               "\r\n", out ignored);
        }

        public object getDescriptionFieldAsHtml(string sourceField, string targetField, object value,
                                                Type targetType, out bool ignored)
        {
            // In Inshop3 mode breaks become a bare "<br/>" without CRLF.
            if (Context.ImportFromInshop3)
                return getDescriptionFieldInternal(sourceField, targetField, value, targetType, true,
                                                   "<br/>", out ignored);

            return getDescriptionFieldInternal(sourceField, targetField, value, targetType, true,
                                                "<br/>\r\n", out ignored);


        }

        public object getDescriptionField(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            if (Context.ImportFromInshop3)
                return getDescriptionFieldInternal(sourceField, targetField, value, targetType, true,
                                                   "<br/>", out ignored);
            // A non-string value becomes null here and is returned as null with ignored false.
            var sourceString = value as string;
            if (string.IsNullOrEmpty(sourceString))
            {
                ignored = false;
                return sourceString;
            }

            //possible values:
            //contains html:
            if (IsHtml(sourceString))
            {
                // HTML that already contains <br, </p> or </div> keeps its own layout: CR and LF
                // are stripped without replacement, so "a<br>\nb" becomes "a<br>b". Other HTML,
                // such as "<b>x</b>\ny", gets "<br/>\r\n" for each line break.
                sourceString = sourceString.Trim(DescriptionTrimChars);
                //contains at least <br>
                if (sourceString.ToLower().Contains("<br") || sourceString.ToLower().Contains("</p>") || sourceString.ToLower().Contains("</div>"))
                    return getDescriptionFieldInternal(sourceField, targetField,
                                                       sourceString.Replace("\n", string.Empty).Replace("\r", string.Empty),
                                                       targetType, false, null, out ignored);
                //no <br> included: fromat as html
                return getDescriptionFieldInternal(sourceField, targetField, sourceString, targetType, true,
                                                   "<br/>\r\n", out ignored);

            }
            //not contatining <>s at all:
            //try default text:
            return getDescriptionFieldInternal(sourceField, targetField, value, targetType, true,
                                               "\r\n", out ignored);
        }
        /// <summary>
        /// Ignores values with NULL or Empty string
        /// </summary>
        public object getIgnoredIfEmpty(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            // Empty values are flagged as ignored and get int.MinValue as a placeholder. Non-empty
            // values are read again from the current row by getField rather than taken from value.
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                ignored = true;
                return int.MinValue;
            }
            return getField(sourceField, targetField, value, targetType, out ignored);
        }
        #endregion
    }
}
