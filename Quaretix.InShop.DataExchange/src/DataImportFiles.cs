/*
 * Converts CSV input files into XML data files, following an import schema of CSV nodes, and also
 * creates orders from online auctions. CSVTransform walks each root element of the schema and
 * picks a transform object for it: the default conversions type, a user type loaded by reflection,
 * or a per-node type that may be cached and shared. It then makes sure the input file exists and
 * opens a CsvReader in PrepareTransform. TransformCSVFile writes every record through the
 * recursive WriteNode into an XML file with a DATA root. The reader, the chosen transform object,
 * the collection index and the collection name list are instance fields set per file and read by
 * WriteNode and GetUniqueID, so PrepareTransform must run before TransformCSVFile. When
 * collections were written, MergeXml combines records that share a UniqueID;
 * CreateOrdersFromAuctions runs an order-generation call only when an auction user name is
 * configured.
 */
using System;
using System.IO;
using System.Data;
using System.Text;

using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using System.Xml;
using System.IO.Compression;

using System.ComponentModel;


using LumenWorks.Framework.IO.Csv;

using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Xml;

using Quaretix.InShop.Modules.Aukro;

using RalsaRel;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Schema node for the column holding the identifier of a referenced object. It reads as a
    /// string, searches no child elements and writes no XML of its own. When it is the ReferNode of
    /// a reference, WriteNode uses its column value, or its column name, directly as the UniqueID
    /// instead of resolving it through GetUniqueID.
    /// </summary>
    public class CSVUniqueIDNode : CSVNode
    {
        public CSVUniqueIDNode(XmlNode node, CSVNode Parent, BusinessCore Core, string[] CSVLabels)
            : base(node, Parent, Core, CSVLabels)
        {
        }

        public CSVUniqueIDNode(XmlNode node, CSVNode Parent, BusinessCore Core, string[] CSVLabels, bool Configure)
            : base(node, Parent, Core, CSVLabels, Configure)
        {
        }

        public override string DisplayName
        {
            get
            {
                // An empty string marks the label as not yet built, so the prefixed label is
                // composed once on first read and cached in _displayName.
                if (_displayName == string.Empty)
                {
                    _displayName = string.Format("Unikátní ID [{0}]", base.DisplayName);
                }
                return _displayName;
            }
        }

        override protected bool ReadChilds
        {
            get 
            {
                return false;  // unikátní nescte dohledavat další prvky
            }
        }

        /// <summary>
        /// Returns null so this node adds nothing when the schema is written back as XML.
        /// </summary>
        public override XmlNode WriteXml(XmlNode ParentNode, string[] CSVFields, string name)
        {
            return null;
        }

        protected override void GetObjectType()
        {
            // Typed as string so the identifier passes through without any type conversion.
            ItemType = typeof(string);
            SubType = ItemType;
        }

        protected override string GetOwnCSVName()
        {
            // Column name is the node's own CSV name, or the XML element name when none is set,
            // with "_ID" appended; for example, an element named Product with no CSV name binds to
            // the column Product_ID.
            return _CSVName == string.Empty ? this.XmlNode.Name + "_ID" : _CSVName + "_ID";
        }
    }

    /// <summary>
    /// Boolean marker node bound to the column named by BindDeletedColumn rather than to its own
    /// CSV name; like the unique ID node, it writes no XML and reads no children.
    /// </summary>
    public class CSVDeletedRecordNode : CSVNode
    {
        public CSVDeletedRecordNode(XmlNode node, CSVNode Parent, BusinessCore Core, string[] CSVLabels)
            : base(node, Parent, Core, CSVLabels)
        {}

        public CSVDeletedRecordNode(XmlNode node, CSVNode Parent, BusinessCore Core, string[] CSVLabels, bool Configure)
            : base(node, Parent, Core, CSVLabels, Configure)
        {}

        public override string DisplayName
        {
            get
            {
                if (_displayName == string.Empty)
                {
                    _displayName = string.Format("Smazaný záznam [{0}]", base.DisplayName);
                }
                return _displayName;
            }
        }

        public override XmlNode WriteXml(XmlNode ParentNode, string[] CSVFields, string name)
        {
            return null;
        }

        /// <summary>
        /// Case-insensitive search through the labels in which the first match wins; it returns -1
        /// when BindDeletedColumn is empty or matches nothing. For example, "Deleted" against the
        /// labels {"ID","deleted"} returns 1.
        /// </summary>
        override protected int FindBindColumn(string[] CSVLabels)
        {
            if (!string.IsNullOrEmpty(BindDeletedColumn))
            {
                for (int i = 0; i < CSVLabels.Length; i++)
                {
                    if (BindDeletedColumn.ToLower() == CSVLabels[i].ToLower()) return i;
                }
            }
            return -1;
        }

        protected override void GetObjectType()
        {
            ItemType = typeof(bool);
            SubType = ItemType;
        }

        override protected bool ReadChilds
        {
            get
            {
                return false;  // unikátní nescte dohledavat další prvky
            }
        }
    }

    /// <summary>
    /// Zajistuje transformaci CSV souboru(ů) pomoci nastavení CSV Node struktury (zakládané override metodou 
    /// ConfigureAction nebo načítáním ze souboru ve formátu <schema>) do XML dokumentu pro Inshop data
    ///  </summary>
    public class CSVTransform : BaseExchangeAction
    {
        /// <summary>
        /// Import settings: schema, input directory, CSV separators, exchange mode and transform
        /// type names.
        /// </summary>
        private UserData _Data;
        private BusinessCore _Core = null;
        private ExchangeConfig _ExchCfg;
        /// <summary>
        /// Reader for the file currently being processed; created in PrepareTransform, disposed at
        /// the end of TransformCSVFile, and read for the current record by WriteNode and
        /// GetUniqueID.
        /// </summary>
        private CsvReader csvReader;
        /// <summary>
        /// File name and encoding of the open reader, kept only to enrich exception details in
        /// WriteNode.
        /// </summary>
        private string _CurrentCsvFileName = null;
        private Encoding _CurrentCsvFileEncoding = null;
        /// <summary>
        /// Transform objects keyed by type, reused across root nodes that set the share attribute
        /// so that state kept inside them survives from one file to the next.
        /// </summary>
        private Dictionary<Type, object> transformObjectsCache;

        private ImportErrorTable _ErrorTable;

        /// <summary>
        /// Last reference value written for the current record; it is reset per record and logged
        /// with any error that record raises.
        /// </summary>
        string _CurrentUniqueID;

        public CSVTransform(BusinessCore core, UserData data, ExchangeConfig exchangeConfig, ImportErrorTable ErrorTable)
        {
            this._Core = core;
            this._Data = data;
            this._ExchCfg = exchangeConfig;
            this.transformObjectsCache = new Dictionary<Type, object>();

            _ErrorTable = ErrorTable;
        }

        protected override void Load()
        {
            // One progress step per root element of the schema, which is one input file each.
            _Count = _Data.ImportCSVSchema.DocumentElement.ChildNodes.Count;

            // The error table is created before the base load so that errors from the first file
            // can already be written.
            _ErrorTable.Create();

            base.Load();            
        }

        /// <summary>
        /// Names of the collection properties written for the current file; cleared per file and
        /// handed to MergeXml when not empty.
        /// </summary>
        StringCollection colls = new StringCollection();
        /// <summary>
        /// Created once per run from the context; it is passed to the constructors of per-node
        /// transform types and receives SetupActualRow for every record.
        /// </summary>
        object mainTransformObject = null;
        /// <summary>
        /// Transform object for the current root node; every reflective transform call in WriteNode
        /// and GetUniqueID goes to it.
        /// </summary>
        object actualTransformObject = null;

        protected override EnumFinishState ProcessAction()
        {
            Type defaultTransformType = typeof(CSVImportConversions);

            if (!string.IsNullOrEmpty(_Data.TxtTransformAssembly) && !string.IsNullOrEmpty(_Data.TxtTransformType))
            { // uživatelské konverze
                var trganame = System.Reflection.Assembly.Load(_Data.TxtTransformAssembly);
                if (trganame == null) throw new ApplicationException(string.Format("Assembly '{0}' not found.", _Data.TxtTransformAssembly));
                // GetType with throwOnError false returns null for an unknown type name, in which
                // case no main transform object is created below.
                defaultTransformType = trganame.GetType(_Data.TxtTransformType, false);
            }

            // Context for the transform constructor: input directory, import flags, picture file,
            // database engine, and the default country and four price list IDs, each as an empty
            // string when not set.
            ZI3Context context = new ZI3Context(_Data.LocalInDir, _Data.ImportFromInshop3, _Data.CSVImportPictureFile, _Core.DBEngineMod);
            context.DefaultCountry = _Core.PriceModule.DefaultCountry == null ? string.Empty : _Core.PriceModule.DefaultCountry.UniqueID;
            context.PriceCatA = _Core.ImportEndPriceListA == null ? string.Empty: _Core.ImportEndPriceListA.UniqueID;
            context.PriceCatB = _Core.ImportEndPriceListB == null ? string.Empty : _Core.ImportEndPriceListB.UniqueID;
            context.PriceCatC = _Core.ImportEndPriceListC == null ? string.Empty : _Core.ImportEndPriceListC.UniqueID;
            context.PriceCatD = _Core.ImportEndPriceListD == null ? string.Empty : _Core.ImportEndPriceListD.UniqueID;

            if (defaultTransformType != null)
            {
                // The transform type must have a public constructor taking the context as its
                // single argument.
                mainTransformObject = Activator.CreateInstance(defaultTransformType, new object[] { context });
            }

            EnumFinishState finishState = EnumFinishState.UNDEFINED;
            foreach (XmlNode rootNodeData in _Data.ImportCSVSchema.DocumentElement.ChildNodes)
            {
                // Without a transform type attribute the main object is used; otherwise the named
                // type is built with the main object as its argument, once per type when shared or
                // fresh for each root node.
                var nodeTransformObjectType = CSVRootNode.GetAttributeTransformObjectType(rootNodeData);
                if (string.IsNullOrEmpty(nodeTransformObjectType))
                {
                    actualTransformObject = mainTransformObject;
                }
                else
                {
                    Type trobType = Type.GetType(nodeTransformObjectType);
                    if (CSVRootNode.GetAttributeShareTransformObject(rootNodeData))
                    {
                        if (!transformObjectsCache.ContainsKey(trobType))
                            transformObjectsCache.Add(trobType, Activator.CreateInstance(trobType, new object[] { mainTransformObject }));
                        actualTransformObject = transformObjectsCache[trobType];
                    }
                    else
                        actualTransformObject = Activator.CreateInstance(trobType, new object[] { mainTransformObject });
                }

                string ruleInpFile = CSVRootNode.GetAttributeInputFile(rootNodeData);
                // The InputFile attribute takes precedence over ImportFile; both are resolved
                // relative to LocalInDir.
                string fileName = Path.Combine(_Data.LocalInDir, string.IsNullOrEmpty(ruleInpFile) ? CSVRootNode.GetAttributeImportFile(rootNodeData) : ruleInpFile);

                // GenerateFile is optional and runs before the existence check, so a transform can
                // produce the input file itself.
                var methGenerateFile = actualTransformObject != null ? actualTransformObject.GetType().GetMethod("GenerateFile") : null; // optional method

                if (methGenerateFile != null)
                {
                    methGenerateFile.Invoke(actualTransformObject, new object[] { fileName });
                }
                // A missing file with default usage enabled is replaced by a new file holding the
                // default content as UTF-8, or by an empty file; a default file name is rejected.
                // A missing file without that setting skips the root node and leaves finishState
                // unchanged.
                bool canExists = CSVRootNode.GetAttributeEnableDefaultFileUsage(rootNodeData);
                bool fileExists = File.Exists(fileName);
                if (!fileExists && canExists)
                {
                    string defFileName = CSVRootNode.GetAttributeDefaultFileName(rootNodeData);
                    string defContent = CSVRootNode.GetAttributeDefaultFileContent(rootNodeData);

                    if (!string.IsNullOrEmpty(defFileName))
                    {
                        throw new NotSupportedException("Default file name is not supported.");
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(defContent))
                        {
                            using (FileStream fs = File.Create(fileName))
                            {
                                byte[] bytes = Encoding.UTF8.GetBytes(defContent);
                                fs.Write(bytes, 0, bytes.Length);
                            }
                            fileExists = true;
                        }
                        else
                        {
                            using (FileStream fs = File.Create(fileName))
                            {
                            }
                            fileExists = true;
                        }
                    }
                }

                if (fileExists)
                {
                    // Quote character and quote handling start from the settings and may be
                    // changed by the optional initImportTable, which receives them in its argument
                    // array.
                    string quote = _Data.TxtExportAttribs.IdiomSeparator;
                    QuoteHandlingMethod quoteHandling = QuoteHandlingMethod.Ignore;
                    if (actualTransformObject != null)
                    {
                        var initMethod = actualTransformObject.GetType().GetMethod("initImportTable");
                        if (initMethod != null)
                        {
                            object[] args = new object[] { Path.GetFileNameWithoutExtension(fileName), quote, quoteHandling };

                            initMethod.Invoke(actualTransformObject, args);

                            // Reflection copies ref and out parameter values back into the
                            // argument array, so reading elements 1 and 2 after the call picks up
                            // any change the method made.
                            quote = (string)args[1];
                            quoteHandling = (QuoteHandlingMethod)args[2];
                        }
                    }

                    // Opens the reader that TransformCSVFile consumes, so this must happen before
                    // the transform.
                    CSVRootNode cSVRootNode = PrepareTransform(rootNodeData, fileName, quote, quoteHandling);

                    // Reports the file name with its physical line count, header and blank lines
                    // included, as the step size; the callee may set _Cancel.
                    Next(
                        Path.GetFileName(fileName),
                        File.ReadAllLines(fileName).Length,
                        out _Cancel,
                        EnumFinishState.SUCCESS
                        );

                    if (_Cancel) return EnumFinishState.CANCELLED;

                    // Output goes to LocalInDir, named after the root node's ImportFile with an
                    // .xml extension; for example, ImportFile products.csv yields products.xml.
                    EnumFinishState csvTransformResult = TransformCSVFile(
                        cSVRootNode,
                        fileName,
                        Path.Combine(_Data.LocalInDir, Path.GetFileNameWithoutExtension(cSVRootNode.ImportFile) + ".xml")
                        );

                    // The first result is always taken, and later results replace it only when
                    // they are not SUCCESS. Results SUCCESS, WITHERRORS, SUCCESS end as
                    // WITHERRORS, while WITHERRORS followed by SKIPPED ends as SKIPPED.
                    if (csvTransformResult != EnumFinishState.SUCCESS || finishState == EnumFinishState.UNDEFINED) finishState = csvTransformResult;
                    RunFinishSubAction(csvTransformResult);
                    if (finishState == EnumFinishState.ABORT || finishState == EnumFinishState.BROKEN_LICENCE)
                    {
                        break;
                    }
                }
            }
            // UNDEFINED when no input file existed or could be created.
            return finishState;
        }

        /// <summary>
        /// Opens the CSV reader for one file and builds the root node from its column labels, so
        /// that node bindings resolve to column indices.
        /// </summary>
        private CSVRootNode PrepareTransform(XmlNode rootNode, string csvFileName, string quote, QuoteHandlingMethod quoteHandling)
        {
            // Defaults apply when the settings are empty: semicolon separator, double quote, and
            // '#' for comment lines; escapes always use a backslash.
            char separator = ';';
            char quotation = '"';
            char commentSign = '#';

            if (_Data.TxtExportAttribs.ColumnSeparator.Length > 0) separator = _Data.TxtExportAttribs.ColumnSeparator[0];
            if (!string.IsNullOrEmpty(quote)) quotation = quote[0];

            String[] fields;

            // Encoding is detected per file, so files with different encodings can be mixed in one
            // import.
            Encoding enc = StaticFunctions.GetFileEncoding(csvFileName);
            csvReader = new CsvReader(
                    new StreamReader(csvFileName, enc),
                    _Data.TxtExportAttribs.ColumnLabelsEnabled,
                    separator,
                    quotation,
                    quoteHandling,
                    '\\' /*escapeChar*/,
                    commentSign,
                    true);
            // Rows with fewer fields than the header yield empty strings instead of failing the
            // record.
            csvReader.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;
            _CurrentCsvFileName = csvFileName;
            _CurrentCsvFileEncoding = enc;

            if (_Data.TxtExportAttribs.ColumnLabelsEnabled)
            {
                fields = csvReader.GetFieldHeaders();
            }
            else
            {
                // Without a header row the labels are synthetic, Column0 to ColumnN-1, which are
                // the same names WriteNode and GetUniqueID build when they report a field name.
                fields = new string[csvReader.FieldCount];
                for (int i = 0; i < csvReader.FieldCount; i++)
                {
                    fields[i] = "Column" + i.ToString();
                }
            }

            return new CSVRootNode(rootNode, _Core, fields);
        }

        /// <summary>
        /// -1 outside any collection; inside a BASICCOLLECTION it holds the current item index,
        /// which getListIndex uses to pick that item's column and which makes an empty reference an
        /// error.
        /// </summary>
        int _collectionIndex = -1;

        /// <summary>
        /// Writes one XML element per CSV record into outputFile and returns SUCCESS, WITHERRORS
        /// when any record failed, or SKIPPED when the root node is not bound.
        /// </summary>
        private EnumFinishState TransformCSVFile(CSVRootNode csvRootNode , string inputFile , string outputFile)
        {
            EnumFinishState finishState = EnumFinishState.UNDEFINED;
            bool transformErrors = false;
            // Any old output is removed first, so a skipped root node leaves no stale XML behind.
            if (File.Exists(outputFile)) File.Delete(outputFile);

            string pictureColumnName = null;
            string pictureColumnName2 = null;
            // Picture column names are looked up only for Product roots that have a transform
            // object; otherwise the optional initImportTable2 receives nulls.
            if (csvRootNode.SubType == typeof(Product))
            {
                if (actualTransformObject != null)
                {
                    csvRootNode.FindPictureColumnNames(ref pictureColumnName, ref pictureColumnName2);
                }
            }

            var method = actualTransformObject != null ? actualTransformObject.GetType().GetMethod("initImportTable2") : null;
            if (method != null)
            {
                method.Invoke(actualTransformObject, new object[] { pictureColumnName, pictureColumnName2 });
            }

            if (csvRootNode.BindEnabled)
            {
                try
                {
                    using (XmlTextWriter writer = new XmlTextWriter(outputFile, UTF8Encoding.UTF8))
                    {
                        writer.WriteStartDocument();
                        writer.WriteStartElement("DATA");

                        string modes = null;
                        // In InShop3 emulation the root node's own import mode, when set,
                        // overrides the configured mode. CHANGES maps to "changes" or
                        // "bind_changes" and ALL to "all" or "bind"; any other mode throws, and
                        // the finally block still disposes the reader.
                        EnumExchangeMode exchangeMode = _Data.ExchangeMode; // when import to v4
                        if (_Data.InShop3Emulation)
                        { // when import to v3
                            if (csvRootNode.ImportModeForInShop3Emulation.HasValue) exchangeMode = csvRootNode.ImportModeForInShop3Emulation.Value;
                        }

                        switch (exchangeMode)
                        {
                            case EnumExchangeMode.CHANGES:
                                modes = csvRootNode.SetBindImportMode ? "bind_changes" : "changes";
                                break;
                            case EnumExchangeMode.ALL:
                                modes = csvRootNode.SetBindImportMode ? "bind" : "all";
                                break;
                            default:
                                throw new Exception("Unsupported exchange mode: " + this._Data.ExchangeMode.ToString());

                        }
                        writer.WriteAttributeString("Mode", modes);

                        // Collection names are gathered anew for each file.
                        colls.Clear();

                        // SetupActualRow goes to the main object but CanReadRow to the current
                        // one; both are optional and found once per file, not once per record.
                        var methodSetupActualRow = mainTransformObject != null ? mainTransformObject.GetType().GetMethod("SetupActualRow") : null; // bonusová metoda
                        var methodCanReadRow = actualTransformObject != null ? actualTransformObject.GetType().GetMethod("CanReadRow") : null; // bonusová metoda

                        while (csvReader.ReadNextRecord())
                        {
                            // Cleared so that an error logged for this record never carries the
                            // previous record's ID.
                            _CurrentUniqueID = string.Empty;

                            // Each record is written into its own buffer and appended with
                            // WriteRaw only after it succeeds, so a failing record leaves no
                            // partial element in the output. Entitized newlines keep line breaks
                            // inside values as character references.
                            StringBuilder sb = new StringBuilder();

                            XmlWriterSettings ws = new XmlWriterSettings();
                            ws.CloseOutput = true;
                            ws.OmitXmlDeclaration = true;
                            ws.ConformanceLevel = ConformanceLevel.Document;
                            ws.NewLineHandling = NewLineHandling.Entitize;

                            XmlWriter writerRec = XmlWriter.Create(sb, ws);

                            if (methodSetupActualRow != null)
                            {
                                methodSetupActualRow.Invoke(mainTransformObject, new object[] { csvReader });
                            }

                            try
                            {
                                // When CanReadRow returns false the record writes nothing but
                                // still counts for progress.
                                if (methodCanReadRow == null || (bool)methodCanReadRow.Invoke(actualTransformObject, new object[] { csvReader }))
                                    WriteNode(csvRootNode, writerRec);
                                writerRec.Close();
                                writer.WriteRaw(sb.ToString());
                            }
                            catch (Exception ex)
                            {
                                transformErrors = true;
                                _ErrorTable.WriteError(ex, _CurrentUniqueID, 0, "CSV transformace", "CSV=" + Path.GetFileName(inputFile) + ":" + (csvReader.CurrentRecordIndex + (csvReader.HasHeaders ? 2 : 1)));
                            }

                            Progress(
                                csvReader.CurrentRecordIndex,
                                string.Empty,
                                out _Cancel);

                            if (_Cancel)
                            {
                                break; // pokud bylo zazádáno o přerušení
                            }
                        }
                        // The DATA element is closed even after a cancel, so a cancelled file
                        // still leaves a well-formed document.
                        writer.WriteEndElement();
                        writer.Flush();
                        writer.WriteEndDocument();

                        if (transformErrors) finishState = EnumFinishState.WITHERRORS; else finishState = EnumFinishState.SUCCESS;
                    }
                }
                finally
                {
                    csvReader.Dispose();
                }
            }
            else
            {
                colls.Clear();
                finishState = EnumFinishState.SKIPPED;
            }

            // Merging is needed only when at least one collection element was written for this
            // file.
            if (colls.Count > 0)
                MergeXml(outputFile, colls); // přidá podměnu

            return finishState;
        }

        /// <summary>
        /// Resolves the external ID of a referenced object from the column value. The value is
        /// passed through the node's TransformOperation when set, otherwise kept as is; a transform
        /// that sets its skip argument yields an empty ID. The ID is then looked up by type name,
        /// property and value, and when missing a new 32-digit hex GUID is registered so that later
        /// rows with the same value reuse it.
        /// </summary>
        private string GetUniqueID(int listindex, string referproperty, string typeName, CSVNode referNode)
        {
            object value = csvReader[listindex];
            bool transformSkip = false;
            if (!string.IsNullOrEmpty(referNode.TransformOperation) && actualTransformObject != null)
            {
                System.Reflection.MethodInfo method = actualTransformObject.GetType().GetMethod(referNode.TransformOperation);
                if (method == null) throw new Exception(
                    string.Format("TransformOperation method {0}.{1}.{2} not exists."
                    , actualTransformObject.GetType().AssemblyQualifiedName
                    , actualTransformObject.GetType().FullName
                    , referNode.TransformOperation)
                    );

                string inputName = csvReader.HasHeaders ? csvReader.GetFieldHeaders()[listindex] : "Column" + referNode.Bind.ListIndex.ToString();
                object[] args = new object[] { inputName, referproperty, value, referNode.SubType, transformSkip };
                
                value = method.Invoke(actualTransformObject, args);
                // Transformed values are formatted for XML before the lookup, so the core is
                // searched with the formatted text.
                value = (bool)args[4] ? string.Empty : XmlFormatter.Format(value);
            }
            else
            {
                value = ConvertValue(referNode, value.ToString());
            }

            // An empty value cannot identify an object, so no ID is looked up or generated.
            if (string.IsNullOrEmpty(value as string)) return string.Empty; // pokud je počáteční hodnota prázdná, nelze vygenerovat ani ID

            string uid = _Core.GetExternalIDByProperty(typeName, referproperty, value);
            if (string.IsNullOrEmpty(uid))
            { //Vygeneruj UID pokud neexistuje v core
                uid = Guid.NewGuid().ToString("N");

                _Core.AddExternaIDByProperty(typeName, referproperty, value, uid);
            }
            return uid;
        }

        private string ConvertValue(CSVNode node, string value)
        {
            // Pass-through used when no transform object exists; values are not converted.
            return value;
        }

        /// <summary>
        /// Recursively writes one schema node for the current record. A null writer runs the same
        /// logic without output, which the collection branch uses to find items that would throw
        /// before anything is written.
        /// </summary>
        private void WriteNode(CSVNode node , XmlWriter writer)
        {
            if (!node.BindEnabled) return;

            switch (node.ItemTypeEnum)
            {
                case CSVNode.EnumObjectType.NORMAL:
                    // The element is written only when skip ends false: constants set it so, and a
                    // transform method must clear it through its last argument, because that
                    // argument starts true and is read back afterwards.
                    bool? skip = true;
                    string fieldName = null;

                    object value = null;
                    try
                    {
                        if (!string.IsNullOrEmpty(node.ConstantValue))
                        {
                            value = node.ConstantValue;
                            skip = false;
                        }
                        else if (node.Bind != null)
                        {
                            
                            int clst = node.Bind.getListIndex(_collectionIndex);
                            fieldName = csvReader.HasHeaders ? csvReader.GetFieldHeaders()[clst] : "Column" + clst.ToString();

                            if (node.FieldNameIsValue) value = fieldName; else value = csvReader[clst];
                            // The default operation name is stored on the node itself, so later
                            // records call getField without this check.
                            if (node.TransformOperation == string.Empty) node.TransformOperation = "getField";

                            if (actualTransformObject != null)
                            {
                                System.Reflection.MethodInfo method = actualTransformObject.GetType().GetMethod(node.TransformOperation);
                                if (method == null) throw new Exception(
                                    string.Format("TransformOperation method {0}.{1}.{2} not exists."
                                    , actualTransformObject.GetType().AssemblyQualifiedName
                                    , actualTransformObject.GetType().FullName
                                    , node.TransformOperation)
                                    );

                                // Transform signature: column name, element name, value, target
                                // subtype and skip flag; the method is looked up by name on the
                                // current object for each call.
                                object[] args = new object[] { fieldName, node.XmlNode.Name, value, node.SubType, skip };
                                
                                value = method.Invoke(actualTransformObject, args);
                                value = XmlFormatter.Format(value);
                                skip = args[4] != null ? (bool)args[4] : false;
                            }
                            else
                            {
                                value = ConvertValue(node, value.ToString());
                            }

                            // An empty result on a SkipEmpty node throws ESkipEmptyValue. The
                            // collection loop catches it and drops the item; outside a collection,
                            // TransformCSVFile logs it as a record error.
                            if (node.SkipEmpty && (value == null || (value is string && string.IsNullOrEmpty((string)value)))) throw new ESkipEmptyValue();
                        }

                        // Element names are upper-cased, unlike collection and item element names.
                        if (!skip.Value && writer != null) writer.WriteElementString(node.XmlNode.Name.ToUpper(), value != null ? value.ToString() : string.Empty); //Vstupující hodnoty jsou většinou nenormované

                    }
                    catch (Exception ex)
                    {
                        // Any other exception has reader state, node settings and the current row
                        // added to its Data and is rethrown unchanged. Failures while adding this
                        // detail are swallowed, so the original exception always propagates.
                        if (ex is ESkipEmptyValue) throw;
                        #region vytvoření podrobné zprávy s bodem přerušení
                        try
                        {
                            ex.Data.Add("CsvReader.CurrentRecordIndex", csvReader.CurrentRecordIndex);
                            ex.Data.Add("CsvReader.FieldCount", csvReader.FieldCount);
                            ex.Data.Add("CsvReader.HasHeaders", csvReader.HasHeaders);
                            ex.Data.Add("CsvReader.QuoteHandling", csvReader.QuoteHandling);
                            ex.Data.Add("CsvReader-FileName", _CurrentCsvFileName);
                            if (_CurrentCsvFileEncoding != null) ex.Data.Add("CsvReader-FileEncoding",
                                string.Concat(_CurrentCsvFileEncoding.EncodingName, " (CodePage=", _CurrentCsvFileEncoding.CodePage, ")"));
                            ex.Data.Add("CSVName", fieldName);
                            if (value != null) ex.Data.Add("Value", value.ToString());

                            ex.Data.Add("Node.XmlNode.Name", node.XmlNode.Name);
                            ex.Data.Add("Node.TransformOperation", node.TransformOperation);
                            if (node.SubType != null) ex.Data.Add("Node.SubType", node.SubType.ToString());
                            ex.Data.Add("Node.BindColumn", node.BindColumn);
                            ex.Data.Add("Node.BindEnabled", node.BindEnabled);

                            try
                            {
                                string[] curLine = new string[csvReader.FieldCount];
                                csvReader.CopyCurrentRecordTo(curLine);


                                for (int i = 0; i < curLine.GetLength(0); i++)
                                {
                                    if (curLine[i] != null)
                                    {
                                        // Each field is quoted, with inner quotes escaped by a
                                        // backslash, and the fields are joined with semicolons;
                                        // for example, the field a"b becomes "a\"b".
                                        curLine[i] = "\"" + curLine[i].Replace("\"", "\\\"") + "\"";
                                    }
                                }
                                string currentRow = string.Join(";", curLine);
                                // Rows of 100000 characters or more are replaced by a note plus
                                // their first 10000 characters, keeping the exception data
                                // bounded.
                                if (currentRow.Length < 100000)
                                    ex.Data.Add("CsvReader-CurrentRow", currentRow);
                                else
                                    ex.Data.Add("CsvReader-CurrentRow", "Size of current row exceeded 10000:" + currentRow.Substring(0, 10000));
                            }
                            catch { 
                            }
                        }
                        catch {
                        }
                        #endregion

                        throw;
                    }

                    break;
                case CSVNode.EnumObjectType.BASEBUSINESSOBJECT:
                    break;
                // Writes a reference element carrying the UniqueID of the related object and, when
                // that ID is present, the element's child nodes.
                case CSVNode.EnumObjectType.ISOBJECTBASE:
                    string refValue = string.Empty;
                    if (node.ReferNode != null)
                    {
                        bool transformSkip = false;
                        int clst = node.ReferNode.Bind.getListIndex(_collectionIndex);
                        
                        // For a unique ID column the raw value, or the column name, is the ID
                        // itself. An optional transform starts with its skip argument true and
                        // reads it back, so nothing is emitted unless the method clears it.
                        if (node.ReferNode is CSVUniqueIDNode)
                        {
                            if (!node.FieldNameIsValue) refValue = csvReader[clst]; else
                            {
                                string inputName = csvReader.HasHeaders ? csvReader.GetFieldHeaders()[clst] : "Column" + clst.ToString();
                                refValue = inputName;
                            }

                            if (actualTransformObject != null && node.TransformOperation != string.Empty)
                            {
                                transformSkip = true;
                                string inputName = csvReader.HasHeaders ? csvReader.GetFieldHeaders()[clst] : "Column" + clst.ToString();
                                System.Reflection.MethodInfo method = actualTransformObject.GetType().GetMethod(node.TransformOperation);
                                if (method == null) throw new Exception("TransformOperation method \"" 
                                    + actualTransformObject.GetType().AssemblyQualifiedName + "." 
                                    + actualTransformObject.GetType().FullName + "." 
                                    + node.TransformOperation + "\" not exists.");

                                object[] args = new object[] { inputName, node.XmlNode.Name, refValue, node.ReferNode.SubType, transformSkip };
                                
                                refValue = (string)method.Invoke(actualTransformObject, args);
                                transformSkip = (bool)args[4];
                            }
                        }
                        else
                        {
                            refValue = GetUniqueID(clst, node.ReferField, node.ItemType.Name, node.ReferNode);
                        }

                        // Inside a collection an empty ID throws EUniqueIDMissing, which drops the
                        // item unless the transform skipped it or SkipEmpty is set; outside a
                        // collection the element is written without a UniqueID attribute.
                        if (string.IsNullOrEmpty(refValue) && _collectionIndex >= 0 && !transformSkip && !node.SkipEmpty) 
                        { // not allowed empty value except of single items, or when is SkipEmpty
                            throw new EUniqueIDMissing();
                        }
                        _CurrentUniqueID = refValue;
                        if (!transformSkip)
                        {
                            if (writer != null)
                            {
                                writer.WriteStartElement(node.XmlNode.Name.ToUpper());
                                if (!string.IsNullOrEmpty(refValue)) writer.WriteAttributeString("UniqueID", refValue);
                            }
                            // The Deleted attribute is added only when the file has headers and
                            // the bound column, trimmed and compared case-insensitively, reads "1"
                            // or "true". It must be written before any child element is started.
                            if (!string.IsNullOrEmpty(node.BindDeletedColumn))
                            {
                                string[] headers = csvReader.HasHeaders ? csvReader.GetFieldHeaders() : null;
                                if (headers != null)
                                {
                                    int idx = node.GetBindDeletedColumnIndex(headers);
                                    if (idx > -1)
                                    {
                                        string value2 = csvReader[idx].Trim().ToLower();
                                        if (value2 == "1" || value2 == "true")
                                        {
                                            if (writer != null) writer.WriteAttributeString("Deleted", "true");
                                        }
                                    }
                                }
                            }

                            // Children are written only when an ID exists. Unique ID and deleted
                            // marker children are skipped because this element has already used
                            // their values.
                            if (refValue != string.Empty)
                            { // pokud není prázdná hodnota => pokud je jednoduchý vztah, musíme generovat i prázdné prvky, protože je nabindován minimálně jeden prvek vztahu
                                foreach (CSVNode next in node.ChildNodes)
                                {
                                    CSVNode Node = next;

                                    if (!(Node is CSVUniqueIDNode) && !(Node is CSVDeletedRecordNode))
                                        WriteNode(Node, writer);
                                }
                            }

                            if (writer != null) writer.WriteEndElement();
                        }
                    }

                    break;
                // Writes a collection element with up to MaxCount items named after the subtype,
                // setting _collectionIndex so the children bind to the i-th item's columns.
                case CSVNode.EnumObjectType.BASICCOLLECTION:
                    // Výstup
                    if (writer != null) writer.WriteStartElement(node.XmlNode.Name);
                    int max = node.MaxCount;
                    try
                    {
                        for (int i = 0; i < max; i++)
                        {
                            _collectionIndex = i;
                            try
                            {
                                // With more than one slot, a dry pass with no writer runs first,
                                // so an item with a missing ID or an empty SkipEmpty value throws
                                // before its start element is written. For example, with MaxCount
                                // 3 and an empty reference column for item 1, only items 0 and 2
                                // appear.
                                if (max > 1)
                                { // vygenerujeme prázdné prvky i kvůli počítání indexů
                                    foreach (CSVNode child in node.ChildNodes)
                                    {
                                        CSVNode Node = child;

                                        WriteNode(Node, null);
                                    }
                                }
                                // jen pokud je relevantní, pak vypiš
                                if (writer != null) writer.WriteStartElement(node.SubType.Name);
                                try
                                {
                                    foreach (CSVNode child in node.ChildNodes)
                                    {
                                        CSVNode Node = child;

                                        if (!(Node is CSVUniqueIDNode))
                                            WriteNode(Node, writer);
                                    }
                                }
                                finally
                                {
                                    if (writer != null) writer.WriteEndElement();
                                }
                            }
                            catch (EUniqueIDMissing) { }
                            catch (ESkipEmptyValue) { }
                        }
                    }
                    finally
                    {
                        // Reset even when an exception escapes, so the nodes that follow are
                        // treated as single items again.
                        _collectionIndex = -1;                        
                        if (writer != null) writer.WriteEndElement();
                    }
                    // Each collection property name is recorded once so MergeXml knows which child
                    // elements to combine.
                    if (colls.IndexOf(node.PropertyName) < 0) colls.Add(node.PropertyName); // dotáhneme info o přidané kolekci
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rewrites the file so that records sharing a UniqueID, compared case-insensitively,
        /// become one. The first occurrence is kept and later ones contribute only the items of the
        /// named collections; top-level items without a UniqueID are not copied. For example, rows
        /// P1 and p1 each holding one item end as a single element with two items.
        /// </summary>
        private void MergeXml(string document , StringCollection colls)
        {
            XmlDocument docXml = new XmlDocument();
            XmlDocument docNew = new XmlDocument();
            // No resolver is set, so the document is loaded without fetching any external
            // resource.
            docNew.XmlResolver = null;
            docNew.Load(document);
            // A shallow import copies the root element with its attributes, such as Mode, but none
            // of its children.
            docXml.AppendChild(docXml.ImportNode(docNew.DocumentElement, false));
            Hashtable found = new Hashtable();

            foreach (XmlNode item in docNew.DocumentElement.ChildNodes)
            {
                object uid = StaticFunctions.GetAttributeValue(item, "UniqueID");
                if (uid != null && uid.ToString() != string.Empty)
                {
                    if (found.ContainsKey(uid.ToString().ToLower()))
                    {
                        XmlNode existsItem = (XmlNode)found[uid.ToString().ToLower()];
                        foreach (string cname in colls)
                        {
                            // Collections are matched by a child element whose name equals the
                            // recorded name.
                            XmlNode nodeToAdd = item.SelectSingleNode(cname);
                            XmlNode nodeSubItems = existsItem.SelectSingleNode(cname);
                            if (nodeToAdd != null)
                            {
                                // When the first record lacks this collection, the whole
                                // collection element is copied; otherwise only its items are
                                // appended.
                                if (nodeSubItems == null)
                                { // position only, v existsItem není kolekce instancí cname  => append celého nodeToAdd
                                    nodeSubItems = docXml.ImportNode(nodeToAdd, true);
                                    existsItem.AppendChild(nodeSubItems);
                                }
                                else
                                { // append items
                                    foreach (XmlNode sitem in nodeToAdd.ChildNodes)
                                    {
                                        XmlNode nodeToImport = docXml.ImportNode(sitem, true);
                                        nodeSubItems.AppendChild(nodeToImport);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        XmlNode npItem = docXml.ImportNode(item, true);
                        found.Add(uid.ToString().ToLower(), npItem); // zaznam o nalezeni stejneho UniqueID
                        docXml.DocumentElement.AppendChild(npItem);
                    }
                }
            }
            // The merged document overwrites the input file.
            docXml.Save(document);
        }
    }

    /// <summary>
    /// Vytvoření zakázek v Inshopu z online aukcí pro aukc.cz
    /// </summary>
    public class CreateOrdersFromAuctions : BaseExchangeAction
    {
        private BusinessCore _Core = null;
        private UserData _UserData = null;
        private ImportErrorTable _ErrorTable = null;

        //spojeni s aukce.cz
        private AukroConnector _Connector = null;
        private AuctionProvider _Provider = null;
        private bool Enabled = false;
            
        public CreateOrdersFromAuctions(BusinessCore core, UserData userData)
        {
            _Core = core;
            _UserData = userData;
        }

        protected override void Load()
        {
            AukroBaseModule aukroModule = new AukroBaseModule(_Core);
            _Provider = aukroModule.GetAukroczProvider();
            // Without a user name the connector is never created and the action later reports
            // SKIPPED.
            Enabled = !string.IsNullOrEmpty(_Provider.UserName);

            if (Enabled)
            {
                _Connector = new AukroConnector(_Core, _Provider);
                _Connector.url = _UserData.ConfigTable.WWWAddress.Replace("http://","");

                // One progress step for the whole action.
                _Count = 1;
            }

            base.Load();
        }

        protected override EnumFinishState ProcessAction()
        {
            EnumFinishState finishState = EnumFinishState.UNDEFINED;

            if (Enabled)
            {
                //spusť kontrolu objednávek, vygeneruj zakázky
                AukroService.RequestResult req = _Connector.generateOrders();
                if (req.Result)
                    finishState = EnumFinishState.SUCCESS;
                else
                {
                    // A "loginempty" error counts as not configured and gives SKIPPED; any other
                    // error gives WITHERRORS and is kept in Error as an exception carrying the
                    // error text.
                    if (req.Error == "loginempty")
                        finishState = EnumFinishState.SKIPPED; // pokud není nastaveno, nechat skipnutou akci
                    else
                    {
                        finishState = EnumFinishState.WITHERRORS;
                        Error = new Exception(req.Error);
                    }
                }
            }
            else
                finishState = EnumFinishState.SKIPPED; // pokud není nastaveno, nechat skipnutou akci

            return finishState;
        }
    }
}
