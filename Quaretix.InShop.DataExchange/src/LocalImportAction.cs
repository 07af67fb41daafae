/*
 * Runs a local data import driven by an XML exchange configuration, where each child of the
 * configuration node is one import item and one progress row. ProcessAction walks those items in
 * order. For each one it sets special price and product-level options on the shared BusinessCore,
 * may run an XSL transformation, may reorder level data so parents come first, and hands the data
 * file to a single shared Importer. The Importer's events write counts into the row at the
 * inherited cursor and report progress through the inherited Next, SetCount and Progress members.
 * Row order must match configuration order, because skipped and imported items both advance the
 * same cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer;
using System.Xml;
using System.IO;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Import action that runs one exchange configuration against a BusinessCore and keeps one
    /// progress row per configured item in _Table.
    /// </summary>
    public class LocalImportAction : BaseExchangeAction
    {
        /// <summary>
        /// Import options from the caller. The constructor gives them a fresh RecordCounts object.
        /// </summary>
        private UserData _Data = null;

        /// <summary>
        /// Holds the XML configuration whose children define the import items, in order.
        /// </summary>
        private ExchangeConfig _ExchCfg;

        private BusinessCore _Core = null;

        private ImportErrorTable _ErrorTable;

        /// <summary>
        /// One row per configuration child, in document order. Built lazily by Table or Load, and
        /// indexed by the cursor in every importer event handler.
        /// </summary>
        private List<MainExchanger.ImportObjectTable> _Table = null;

        /// <summary>
        /// Holds the latest non-success item result. It stays UNDEFINED while items succeed, and
        /// ProcessAction turns UNDEFINED into SUCCESS at the end.
        /// </summary>
        private EnumFinishState fstate = EnumFinishState.UNDEFINED;
        /// <summary>
        /// Separator handed to the XSLT extension-object and parameter list builders.
        /// </summary>
        private static readonly char[] SplitCharacters = new char[] { ';' };

        /// <summary>
        /// Kostruktor pro import dat
        /// </summary>
        /// <param name="data">Uzivatelska data pro import</param>
        /// <param name="exchCfg">Konfigurace importu</param>
        public LocalImportAction(UserData data, ExchangeConfig exchCfg, BusinessCore Core, ImportErrorTable ErrorTable)
        {
            _Core = Core;
            _Data = data;
            _ExchCfg = exchCfg;

            this._ErrorTable = ErrorTable;

            // Replaces the record counts on the shared UserData, so counts from an earlier run on
            // the same object are not carried into this one.
            _Data.RecordCounts = new RecordCountsByObjectType();
        }


        /// <summary>
        /// Builds the row list on first access. Load does the same null check, so whichever runs
        /// first builds it and the other reuses it.
        /// </summary>
        public List<MainExchanger.ImportObjectTable> Table
        {
            get
            {
                if (_Table == null)
                    _Table = CreateImportObjectTable(_ExchCfg);
                return _Table;
            }
        }

        private List<MainExchanger.ImportObjectTable> CreateImportObjectTable(ExchangeConfig exchCfg)
        {
            List<MainExchanger.ImportObjectTable> result = new List<MainExchanger.ImportObjectTable>(exchCfg.Configuration.ChildNodes.Count);

            MainExchanger.ImportObjectTable row;
            // Enumerating the configuration node visits the same children that ProcessAction
            // walks, so row i matches the i-th item processed there.
            foreach (XmlNode node in exchCfg.Configuration)
            {
                row = new MainExchanger.ImportObjectTable(node.Name);
                row.Description = (string)StaticFunctions.GetAttributeValue(node, "Description", typeof(string), node.Name);
                // A fresh Guid identifies the row. ProcessAction copies it into _CurrentGuid when
                // it skips an item.
                row.Guid = Guid.NewGuid();

                result.Add(row);
            }
            
            return result;
        }

        /// <summary>
        /// inicializace Progressbaru
        /// </summary>
        protected override void Load()
        {
            if (_Table == null)
                _Table = CreateImportObjectTable(_ExchCfg); 

            // The total counts every configured item, including items later skipped, because
            // skipped items still get a SKIPPED finish report.
            _Count = _Table.Count;
            this._ErrorTable.Create();
            base.Load();
        }

        /// <summary>
        /// Resolves the XSL source against LocalInDir and the stylesheet under the installation's
        /// ExchangeClient folder. It builds optional extension objects and parameters, then runs
        /// one transformation with importfile as the target. Every missing input or failed step is
        /// raised as ETransformDataFailed, which propagates out of ProcessAction.
        /// </summary>
        private void TransformData(string TransformFile, string TransformSchema, string importfile,
            string Assembly, string ExtensionObjectType, string ExtensionObjectNamespace,
            string ParameterName, string ParameterNamespace, string ParameterValue, string ParameterType)
        {
            if (String.IsNullOrEmpty(TransformFile)) throw new ETransformDataFailed("Transform File not defined!");
            // Path.Combine returns the second part unchanged when it is rooted, so an absolute
            // transform path is also accepted.
            TransformFile = Path.Combine(_Data.LocalInDir, TransformFile);
            if (!File.Exists(TransformFile))
                throw new ETransformDataFailed(String.Format("Transform File {0} not exists!", TransformFile));

            if (String.IsNullOrEmpty(TransformSchema)) throw new ETransformDataFailed("Transform File not defined!");
            // Unlike the source file, the stylesheet is looked up under the installation root, not
            // under LocalInDir.
            string path = Path.Combine(InshopInstaller.GetRoot(), "ExchangeClient");
            TransformSchema = Path.Combine(path, TransformSchema);
            if (!File.Exists(TransformSchema))
                throw new ETransformDataFailed(String.Format("Transform File {0} not exists!", TransformSchema));

            XsltExtensionObjectsList xsl = null;
            try
            {
                // Extension objects are built only when a type or namespace is given. Otherwise
                // xsl stays null and the transformation runs without them.
                if (!String.IsNullOrEmpty(ExtensionObjectType)
                    || !String.IsNullOrEmpty(ExtensionObjectNamespace))
                {
                    xsl = XsltExtensionObjectsList.Create(Assembly,
                        ExtensionObjectType, ExtensionObjectNamespace,
                        SplitCharacters);
                }
            }
            catch (Exception exc)
            {
                // Any failure is wrapped, with the original exception kept as the inner exception.
                throw new ETransformDataFailed("Instantiation of extension objects for XSL trasformation failed.", exc);
            }

            XsltParamsList pars = null;
            try
            {
                // Parameters are built if any one of the four settings is non-empty. The builder
                // receives all four, split by the same separator.
                if (!String.IsNullOrEmpty(ParameterName)
                    || !String.IsNullOrEmpty(ParameterNamespace)
                    || !String.IsNullOrEmpty(ParameterValue)
                    || !String.IsNullOrEmpty(ParameterType))
                {
                    pars = XsltParamsList.Create(ParameterName,
                        ParameterNamespace,
                        ParameterValue,
                        ParameterType,
                        SplitCharacters);
                }
            }
            catch (Exception exc)
            {
                throw new ETransformDataFailed("Instantiation of input parameters for XSL trasformation failed.", exc);
            }
            string caption = "XSL transformace";
            try
            {
                // If GetFileName throws ArgumentException, for example on invalid path characters,
                // the generic caption is kept.
                caption = "Transformace " + Path.GetFileName(TransformSchema);
            }
            catch (ArgumentException)
            { }

            
            // ProcessAction passes importer.DataFile as importfile and imports that same file
            // right after this call returns.
            XslTransformationData data = new XslTransformationData(caption, null,
                TransformFile, TransformSchema,
                importfile, pars, xsl);
            XslTransformationList transformations = new XslTransformationList();
            transformations.Add(data);
            
            XslTransformWorker transWorker = new XslTransformWorker();
            transWorker.AllowLongPathNames = _Data.AllowLongPathNames;
            EnumFinishState fs = transWorker.ProcessTransformations(transformations);
            // Any result other than SUCCESS, including a cancelled one, raises an exception
            // carrying the worker's Error. That stops all remaining items.
            if (fs != EnumFinishState.SUCCESS)
                throw new ETransformDataFailed("XSL transformation failed with result " + fs.ToString(), transWorker.Error);
        }

        /// <summary>
        /// Builds a timestamped log path in a Logs folder under the common application data folder,
        /// creating the folder if needed. For example, "import.xml" becomes
        /// "import-yyyy-MM-dd-HH-mm-ss.xml" filled with the current time. Any exception, including
        /// one from a null name, makes it return null.
        /// </summary>
        private string getLogFile(string fileName)
        {
            try
            {
                string ext = Path.GetExtension(fileName);
                // GetExtension returns "" when there is no extension, so ext becomes "." and
                // "import" yields "import-<timestamp>.".
                if (!ext.StartsWith("."))
                    ext = "." + ext;
                string name = Path.GetFileNameWithoutExtension(fileName);
                name = name + "-" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ext;

                string commonPath = string.Format("{0}\\InShop4\\Datové konektory",
                                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                commonPath = Path.Combine(commonPath, "Logs");
                if (!Directory.Exists(commonPath))
                    Directory.CreateDirectory(commonPath);

                name = Path.Combine(commonPath, name);
                return name;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Samotne provedeni importu
        /// </summary>
        /// <returns>Vysledek importu</returns>
        protected override EnumFinishState ProcessAction()
        {
            // A single Importer serves every configured item, so per-item flags have to be reset
            // inside the loop.
            Importer importer;
            importer = new Importer(_Core, _Data);
            _Core.BuiltImportMode = _Data.BuiltMode;

            EnumFinishState result = EnumFinishState.UNDEFINED;

            //nastaveni eventu progressbaru
            importer.OnInitAction += new Importer.InitAction(importer_OnInitAction);
            // OnInitAction advances the cursor through Next. The other handlers then write into
            // the row the cursor points at.
            importer.OnInitActionCount += new Importer.InitAction(importer_OnInitActionCount);
            importer.OnAdding += new Importer.Adding(importer_OnAdding);
            importer.OnPreloading += new Importer.Preloading(importer_OnPreloading);
            importer.OnComparing += new Importer.Comparing(importer_OnComparing);
            importer.OnFinishCompare += new Importer.FinishCompare(importer_OnFinishCompare);
            importer.OnInitCompare += new Importer.InitCompare(importer_OnInitCompare);
            importer.OnInitAdd += new Importer.InitAdd(importer_OnInitAdd);
            importer.OnFinishAdd += new Importer.FinishAdd(importer_OnFinishAdd);

            importer.CreatePictureList = _Data.CreateImportFileList;
            importer.FileDirectory = _Data.ImportFileRootDir;
            // A numeric language id takes precedence over the language code. If neither is set,
            // the core's active language is left unchanged.
            if (_Data.IDSelectedLanguage > 0)
                _Core.ActiveLanguage = _Core.GetLanguage(_Data.IDSelectedLanguage);
            else if (!string.IsNullOrEmpty(_Data.LanguageCode))
                _Core.ActiveLanguage = _Core.GetLanguage(_Data.LanguageCode);
            importer.ForcedImportType = _Data.ForcedImportType;
            importer.InsertDisabled = _Data.InsertDisabled;
            
            ISObjectType objType;
            List<DefaultProps> properties;

            string ISObjectType = String.Empty;

            //projiti celou konfiguraci a import dat
            _Cursor = -1;

            // The cursor starts at -1, as set just above, so the first Next call or skip moves it
            // to row 0.
            _Core.Cache.Enabled = false;

            // Clears price conditions left over from an earlier run, so they are rebuilt from this
            // run's SpecialImportData.
            _Core.SpecialPriceImportConds = null;
            _Core.DateImportStart = DateTime.Now;

            foreach (XmlNode node in _ExchCfg.Configuration.ChildNodes)
            {
                // Resolves the external price list and currency ids to keys on each pass until
                // conditions exist. After that, both this block and the next are skipped. If a
                // lookup finds nothing, the key keeps its previous value.
                if (_Data.SpecialImportData != null && _Core.SpecialPriceImportConds == null)
                {
                    if (!string.IsNullOrEmpty(_Data.SpecialImportData.PriceListTextID))
                    {
                        PriceList pr = _Core.GetPriceListByExternalID(_Data.SpecialImportData.PriceListTextID);
                        if (pr != null)
                            _Data.SpecialImportData.PriceListForPriceImport = pr.PrimaryKey;
                    }
                    if (!string.IsNullOrEmpty(_Data.SpecialImportData.CurrencyCode))
                    {
                        Currency cur = _Core.GetCurrency(_Data.SpecialImportData.CurrencyCode);
                        if (cur != null)
                            _Data.SpecialImportData.CurrencyForPriceImport = cur.PrimaryKey;
                    }
                }

                // Conditions are created only when both keys are positive. For example, if the
                // price list resolves to key 5 but the currency key stays 0, nothing is created
                // and the lookups repeat for the next item.
                if (_Data.SpecialImportData != null && _Core.SpecialPriceImportConds == null &&
                    _Data.SpecialImportData.PriceListForPriceImport > 0 && _Data.SpecialImportData.CurrencyForPriceImport > 0)
                {
                    _Core.SpecialPriceImportConds = new SpecialPriceImportCond();
                    _Core.SpecialPriceImportConds.ImportedCurrency = _Core.GetCurrency(_Data.SpecialImportData.CurrencyForPriceImport);
                    _Core.SpecialPriceImportConds.ImportedPriceList = _Core.GetPriceList(_Data.SpecialImportData.PriceListForPriceImport);
                }

                // Cancellation is checked once per item and returns right away, so the file list
                // at the end is not written.
                if (Cancel) return EnumFinishState.CANCELLED;

                Quaretix.InShop.BusinessLayer.DataExchangeConfig.ExchConfig exchangeConfig =
                    new BusinessLayer.DataExchangeConfig.ExchConfig(_ExchCfg.Configuration.OwnerDocument, node.Name);

                // OnlyInsert and InsertDisabled are reset for every item because the importer
                // object is shared across all items (a file's ImportType sets them).
                importer.OnlyInsert = false;
                importer.InsertDisabled = _Data.InsertDisabled;

                // This is the same path TransformData uses as its source, since both combine
                // LocalInDir with TransformationFile.
                string transformation = Path.Combine(_Data.LocalInDir, exchangeConfig.TransformationFile);
                importer.Bind = exchangeConfig.Bind;

                // Only ONLYNEW changes the flag. Every other mode keeps the OnlyInsert value reset
                // above.
                switch (exchangeConfig.ImportModeEnum)
                {
                    case BusinessLayer.DataExchangeConfig.ExchConfigItem.EnumItemImportMode.ONLYNEW:
                        importer.OnlyInsert = true;
                        break;
                }
                // The data file is always the configured name with an .xml extension in
                // LocalInDir. For example, "prices.csv" becomes "<LocalInDir>\prices.xml".
                importer.DataFile = System.IO.Path.Combine(_Data.LocalInDir, Path.GetFileNameWithoutExtension(exchangeConfig.XmlFile) + ".xml");

                string transformedFile;
                // With transformation on, the file checked for existence is the transformation
                // source, not the data file.
                if (exchangeConfig.Transformation)
                    transformedFile = transformation;
                else
                    transformedFile = importer.DataFile;

                // A missing file causes a skip only when SkipIfSourceFileMissing is set. Otherwise
                // its existence is not checked here.
                bool DoNoteProcess = exchangeConfig.SkipIfSourceFileMissing && !File.Exists(transformedFile);

                // A skipped item still uses up its row: the cursor moves, its Guid is set and
                // SKIPPED is reported. This keeps later rows aligned with configuration order, and
                // fstate is left untouched.
                if (exchangeConfig.IsDisabled || exchangeConfig.ImportModeEnum == BusinessLayer.DataExchangeConfig.ExchConfigItem.EnumItemImportMode.NONE
                    || DoNoteProcess)
                {
                    //preskoci tento objekt v progressbaru
                    _Cursor++;
                    _CurrentGuid = _Table[_Cursor].Guid;
                    RunFinishSubAction(EnumFinishState.SKIPPED);

                    continue;
                }

                // The transformation has to finish before import, because the importer reads its
                // output from importer.DataFile.
                if (exchangeConfig.Transformation)
                    TransformData(exchangeConfig.TransformationFile, exchangeConfig.TransformationSchema, importer.DataFile,
                        exchangeConfig.TransformationAssembly,
                        exchangeConfig.TransformationExtensionObjectType, exchangeConfig.TransformationExtensionObjectNamespace,
                        exchangeConfig.TransformationParameterName, exchangeConfig.TransformationParameterNamespace,
                        exchangeConfig.TransformationParameterValue, exchangeConfig.TransformationParameterType);

                importer.ActionName = node.Name;

                ISObjectType = (string)StaticFunctions.GetAttributeValue(node, "ISObjectType", typeof(string), node.Name);

                // Special product settings apply only when SpecialImportData sets some option and
                // its LevelImportFile matches the item's object type, ignoring case. Otherwise
                // they are cleared, so settings from an earlier item do not carry over.
                if (_Data.SpecialImportData != null && (_Data.SpecialImportData.Properties != null ||
                    _Data.SpecialImportData.SpecialWay != 0 || !string.IsNullOrEmpty(_Data.SpecialImportData.SupplierTextID)
                    || _Data.SpecialImportData.PreserveEndPrices || _Data.SpecialImportData.PreserveLanguages != null)
                    && _Data.SpecialImportData.LevelImportFile.ToUpper() == ISObjectType.ToUpper())
                {
                    CreateSpecialImportlevels();
                }
                else
                {
                    _Core.SpecialProductImport = null;
                }

                importer.ExchConfig = exchangeConfig;

                // Items whose configuration disables file export add nothing to the picture list.
                importer.AddToPictureListEnabled = !(exchangeConfig.ExportFilesDisabled);

                objType = StaticFuncs.GetIsObjectType(_Core, ISObjectType, out properties);

                //just for ADRESAR data importing, we need sorting by ParentLevel path
                if (objType.ConfigName.ToLower() == "level"
                    && !importer.IsXMLReaderInDataConnectorEmulated())
                    OrderLevels(importer.DataFile);

                // The result is reported against the current row, which the importer's
                // OnInitAction moved to through Next.
                result = importer.Import(ISObjectType);
                RunFinishSubAction(result);

                // A later success does not clear an earlier failure. For example, results SUCCESS,
                // WITHERRORS, SUCCESS end as WITHERRORS.
                if (result != EnumFinishState.SUCCESS)
                    fstate = result;

            }

            // The list is written only when the loop finishes normally, not after a cancel or an
            // exception.
            if (_Data.CreateImportFileList)
                CreatePicureInfoList(importer.PicturesInfos, _Data.ImportFileInfoPath);

            if (fstate == EnumFinishState.UNDEFINED)
                fstate = EnumFinishState.SUCCESS;

            return fstate;
        }

        /// <summary>
        /// Stores preloading progress in the current row only when both the cursor and the position
        /// are valid. It then forwards the event with a null status replaced by an empty string,
        /// and passes back the resulting cancel flag.
        /// </summary>
        void importer_OnPreloading(int position, int maxCount, string status, out bool Cancel)
        {
            Cancel = false;

            if (Cursor >= 0 && position >= 0)
            {
                _Table[Cursor].PreloadingPosition = position;
                _Table[Cursor].PreloadingMaxCount = maxCount;
            }
            
            if (status == null)
                status = string.Empty;

            ProgressPreloading(position, maxCount, status, out Cancel);
        }

        /// <summary>
        /// Fills a new SpecialProductImport on the core from SpecialImportData. SpecialWay 1 takes
        /// the main level from Department and the category root from Categorization. SpecialWay 2
        /// uses one level for both. Each level is looked up by text id when one is given and by
        /// numeric id otherwise. Any other SpecialWay leaves both levels unset.
        /// </summary>
        private void CreateSpecialImportlevels()
        {
            _Core.SpecialProductImport = new SpecialProductImport();

            _Core.SpecialProductImport.AssignOnlyNew = _Data.SpecialImportData.OnlyNew;
            _Core.SpecialProductImport.DropOldInLevels = _Data.SpecialImportData.DropInLevels;

            _Core.SpecialProductImport.ImportedProperties = _Data.SpecialImportData.Properties;

            if (_Data.SpecialImportData.SpecialWay == 1)
            {
                if (string.IsNullOrEmpty(_Data.SpecialImportData.DepartmentTextID))
                {
                    _Core.SpecialProductImport.MainLevel = _Core.GetLevel(_Data.SpecialImportData.Department, false);
                }
                else
                {
                    _Core.SpecialProductImport.MainLevel = (Level)_Core.GetISObjectByExternalID(_Core.GetISObjectType(12), _Data.SpecialImportData.DepartmentTextID);
                }
                if (string.IsNullOrEmpty(_Data.SpecialImportData.CategorizationTextID))
                {
                    _Core.SpecialProductImport.MainLevelForCategories = _Core.GetLevel(_Data.SpecialImportData.Categorization, false);
                }
                else
                {
                    _Core.SpecialProductImport.MainLevelForCategories = (Level)_Core.GetISObjectByExternalID(_Core.GetISObjectType(12), _Data.SpecialImportData.CategorizationTextID);
                }
            }
            else if (_Data.SpecialImportData.SpecialWay == 2)
            {
                if (string.IsNullOrEmpty(_Data.SpecialImportData.LevelTextID))
                {
                    // With SpecialWay 2, one level serves both as the main level and as the
                    // category root.
                    _Core.SpecialProductImport.MainLevel = _Core.GetLevel(_Data.SpecialImportData.Category, false);
                    _Core.SpecialProductImport.MainLevelForCategories = _Core.SpecialProductImport.MainLevel;
                }
                else
                {
                    _Core.SpecialProductImport.MainLevel = (Level)_Core.GetISObjectByExternalID(_Core.GetISObjectType(12), _Data.SpecialImportData.LevelTextID);
                    _Core.SpecialProductImport.MainLevelForCategories = (Level)_Core.GetISObjectByExternalID(_Core.GetISObjectType(12), _Data.SpecialImportData.LevelTextID);
                }
            }
            // A supplier is resolved only from a text id. WriteSupplier is set only in that case.
            if (!string.IsNullOrEmpty(_Data.SpecialImportData.SupplierTextID))
            {
                _Core.SpecialProductImport.Supplier = (Supplier)_Core.GetISObjectByExternalID(_Core.GetISObjectType(20), _Data.SpecialImportData.SupplierTextID, true);
                _Core.SpecialProductImport.WriteSupplier = _Data.SpecialImportData.WriteSupplierToProduct;
            }
            
            _Core.SpecialProductImport.PreserveEndPrices = _Data.SpecialImportData.PreserveEndPrices;
            _Core.SpecialProductImport.PreserveLanguages = _Data.SpecialImportData.PreserveLanguages;

            // The numeric DropWay is cast straight to the enum, so its numbering must match the
            // enum's values.
            _Core.SpecialProductImport.DropWay = (SpecialProductImport.EnumDropWay)_Data.SpecialImportData.DropWay;
        }

        /// <summary>
        /// Rewrites the level file in place so each parent element comes before its children. It
        /// copies the root without children, indexes the children by lowercase UniqueID and links
        /// each one to its ParentLevel UniqueID. It then writes every element whose parent is not
        /// in the file, each followed depth-first by its descendants. For example, the input
        /// C(parent B), B(parent A), A is written as A, B, C.
        /// </summary>
        private void OrderLevels(string xml)
        {
            XmlDocument xmlIn = new XmlDocument();
            XmlDocument xmlOut = new XmlDocument();

            xmlIn.Load(xml);
            // A shallow import copies the root element with its attributes but none of its
            // children.
            xmlOut.AppendChild(xmlOut.ImportNode(xmlIn.DocumentElement, false));

            Hashtable list = new Hashtable();

            foreach (XmlNode node in xmlIn.DocumentElement.ChildNodes)
            {
                XmlNode newNode = xmlOut.ImportNode(node, true);
                LevelNode levelNode = new LevelNode();
                {
                    string uid = StaticFunctions.GetAttributeValue(node, "UniqueID");
                    // Keys are lowercased, so UniqueIDs match ignoring case. Only the first
                    // element with a given id is kept, and later duplicates are dropped from the
                    // output.
                    if (!list.ContainsKey(uid.ToString().ToLower()))
                    {
                        levelNode.UniqueID = uid.ToLower();
                        levelNode.Node = newNode;
                        XmlNode parentNode = StaticFunctions.GetNode(node, "ParentLevel");
                        if (parentNode != null)
                        {
                            string parentUid = StaticFunctions.GetAttributeValue(parentNode, "UniqueID");
                            // A missing or empty parent id leaves ParentNode null, so the element
                            // is written as a root.
                            if (parentUid != null && parentUid.ToString() != string.Empty)
                            {
                                levelNode.ParentNode = parentUid.ToLower();
                            }
                        }
                        list.Add(levelNode.UniqueID, levelNode);
                    }//if (!list.ContainsKey(uid))
                }
            }//XmlNode

            // Hashtable enumeration order is not defined, so roots and siblings may come out in a
            // different order than in the input.
            foreach (string uid in list.Keys)
            { (list[uid] as LevelNode).FindParent(list); }

            foreach (string uid in list.Keys)
            { if (!(list[uid] as LevelNode).ParentExist) (list[uid] as LevelNode).WriteNode(xmlOut); }

            // Overwrites the source file, which the importer then reads in parent-first order.
            xmlOut.Save(xml);
        }

        private bool IsWebRef(string Path)
        {
            return Path.StartsWith("http://");
        }

        /// <summary>
        /// Writes a FILES document with one FILE entry per picture whose path is non-empty and not
        /// an http reference. Each entry holds the relative path, the bare name, the external id,
        /// the object type id and the property name.
        /// </summary>
        private void CreatePicureInfoList(List<PictureInfo> pictureInfos, string XmlPath)
        {
            // seznam souboru obrazků(pdf)
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("FILES"));
            string relPath;
            XmlNode nodeFILE, node;

            for (int i = 0; i < pictureInfos.Count; i++)
            {
                if (pictureInfos[i].Path != string.Empty && !IsWebRef(pictureInfos[i].Path))
                {
                    relPath = string.Empty;
                    // When object-definition paths are on and fileinfos.xml exists there, the path
                    // gets a prefix. For example, ObjectDef "Product", Property "Image" and Path
                    // "a.jpg" give "Product\Image\a.jpg", while Name stays "a.jpg".
                    if ((_Data.FilePathWithObjectDef)
                        && File.Exists(System.IO.Path.Combine(XmlPath, "fileinfos.xml")))
                    {
                        relPath = Path.Combine(relPath, pictureInfos[i].ObjectDef);
                        relPath = Path.Combine(relPath, pictureInfos[i].Property);
                    }
                    relPath = Path.Combine(relPath, pictureInfos[i].Path);

                    nodeFILE = doc.CreateElement("FILE");

                    node = doc.CreateElement("Path");
                    node.InnerText = relPath;
                    nodeFILE.AppendChild(node);

                    node = doc.CreateElement("Name");
                    node.InnerText = pictureInfos[i].Path;
                    nodeFILE.AppendChild(node);

                    node = doc.CreateElement("ExternalID");
                    node.InnerText = pictureInfos[i].ExternalID;
                    nodeFILE.AppendChild(node);

                    node = doc.CreateElement("ISObjectType");
                    node.InnerText = pictureInfos[i].IDISObjectType.ToString();
                    nodeFILE.AppendChild(node);

                    node = doc.CreateElement("Property");
                    node.InnerText = pictureInfos[i].Property;
                    nodeFILE.AppendChild(node);

                    doc.DocumentElement.AppendChild(nodeFILE);
                }
            }

            // Creates the target folder if needed, then saves the list, replacing any existing
            // file.
            Directory.CreateDirectory(Path.GetDirectoryName(XmlPath));
            doc.Save(XmlPath);
        }

        #region Emulace Thread.BW

        /// <summary>
        /// Priprava na dalsi krok
        /// </summary>
        /// <param name="ActionName">Nazev objektu</param>
        /// <param name="Count">Pocet polozek</param>
        protected override void Next(string ActionName, long Count, out bool Cancel, EnumFinishState PreviousState)
        {
            // Advances to the next row and forwards that row's ConfigName, not the ActionName
            // argument. Skipped items advance the cursor in ProcessAction instead, so between them
            // the cursor moves once per configured item.
            Cancel = false;
            _Cursor++;
            // The long count is narrowed to int without a check, so values above int.MaxValue wrap
            // around.
            _Table[_Cursor].MaxProgress = (int)Count;
            RunNext(_Table[_Cursor].ConfigName, Count, out Cancel, PreviousState);
        }

        /// <summary>
        /// Nastavuje Maximalni pocet kroku
        /// </summary>
        /// <param name="ActionName">Nazev objektu</param>
        /// <param name="Count">Pocet polozek</param>
        protected override void SetCount(string ActionName, long Count, out bool Cancel, EnumFinishState PreviousState)
        {
            // Updates the maximum of the current row without moving the cursor.
            Cancel = false;
            _Table[_Cursor].MaxProgress = (int)Count;
            base.SetCount(ActionName, Count, out Cancel, PreviousState);
        }

        /// <summary>
        /// Interpretuje vysledek importu
        /// </summary>
        /// <returns>EnumFinishState</returns>
        private EnumFinishState InterpretResult()
        {
            // Returns WITHERRORS as soon as any row has failed inserts or updates, otherwise
            // SUCCESS. Table and _Table are the same list once it exists.
            for (int i = 0; i < _Table.Count; i++)
            {
                if (Table[i].UnSuccessUpdate > 0
                    || _Table[i].UnSuccessInserted > 0) return EnumFinishState.WITHERRORS;
            }
            return EnumFinishState.SUCCESS;
        }

        #endregion

        #region "Eventy"

        /// <summary>
        /// Tree node used by OrderLevels. It holds a copied element, its lowercase id, its parent
        /// id and the children found for it.
        /// </summary>
        private class LevelNode
        {
            public string UniqueID;
            public String ParentNode = null;
            public bool ParentExist = false;
            public XmlNode Node;
            public List<LevelNode> ChildNodes = new List<LevelNode>();

            /// <summary>
            /// Marks whether the parent is present and registers this node as one of its children.
            /// OrderLevels calls it once per node, so each child is added only once.
            /// </summary>
            public void FindParent(Hashtable table)
            {
                if (ParentNode != null && ParentNode != String.Empty)
                {
                    ParentExist = table.ContainsKey(ParentNode);
                    if (ParentExist)
                    {
                        (table[ParentNode] as LevelNode).ChildNodes.Add(this);
                    }
                }
            }

            /// <summary>
            /// Appends this element and then, recursively, each child in registration order, so a
            /// parent always precedes its subtree.
            /// </summary>
            public void WriteNode(XmlDocument doc)
            {
                doc.DocumentElement.AppendChild(Node);
                for (int i = 0; i < ChildNodes.Count; i++)
                {
                    ChildNodes[i].WriteNode(doc);
                }
            }
        }

        /// <summary>
        /// Metoda pro zachyceni eventu pro porovnavani a aktalizaci
        /// </summary>
        /// <param name="position">Pozice</param>
        /// <param name="compared">Pocet updatovanych</param>
        /// <param name="identity">Informace o objektu</param>
        /// <param name="Cancel">Priznak, zda ma import pokracovat</param>
        private void importer_OnComparing(int position, int compared, string identity, out bool Cancel)
        {
            // Records the current position and the updated count for the current row, then reports
            // progress and passes the cancel flag back to the importer.
            Cancel = false;
            _Table[Cursor].Position = position;
            _Table[Cursor].Updated = compared;
            Progress(position, String.Empty, out Cancel);
        }

        /// <summary>
        /// Metoda pro zachyceni eventu pred pridavanim
        /// </summary>
        /// <param name="count">Pocet polozek pro pridani</param>
        /// <param name="Cancel">Priznak, zda ma import pokracovat</param>
        public void importer_OnInitAdd(int count, out bool Cancel)
        {
            Cancel = false;
            // Expected insert count. OnFinishAdd subtracts the successful inserts from it.
            _Table[Cursor].CountForInsert = count;
        }

        /// <summary>
        /// Metoda pro zachyceni eventu pred porovnavanim a aktualizaci
        /// </summary>
        /// <param name="count">Pocet polozek pro aktualizaci</param>
        /// <param name="Cancel">Priznak, zda ma import pokracovat</param>
        public void importer_OnInitCompare(int count, out bool Cancel)
        {
            Cancel = false;
            // Expected update count. OnFinishCompare subtracts the successful updates from it.
            _Table[Cursor].CountForUpdate = count;
        }

        /// <summary>
        /// Metoda pro zachyceni eventu pro pridavani
        /// </summary>
        /// <param name="position">Pozice</param>
        /// <param name="Inserted">Pocet pridanych</param>
        /// <param name="identity">Informace o objektu</param>
        /// <param name="Cancel">Priznak, zda ma import pokracovat</param>
        public void importer_OnAdding(int position, int inserted, string identity, out bool Cancel)
        {
            Cancel = false;
            // Records the current position and the insert count for the current row, then reports
            // progress and passes the cancel flag back.
            _Table[Cursor].Position = position;
            _Table[Cursor].Inserted = inserted;
            Progress(position, String.Empty, out Cancel);
        }

        private void importer_OnFinishAdd(int count)
        {
            _Table[Cursor].SuccessInserted = count;
            // For example, 10 planned and 8 inserted gives 2 failures, which makes InterpretResult
            // and the next OnInitAction report WITHERRORS.
            _Table[Cursor].UnSuccessInserted = _Table[Cursor].CountForInsert - _Table[Cursor].SuccessInserted;
        }

        private void importer_OnFinishCompare(int count)
        {
            _Table[Cursor].SuccessUpdate = count;
            // Failures are computed the same way as for inserts, e.g. 5 planned and 5 updated
            // gives 0.
            _Table[Cursor].UnSuccessUpdate = _Table[Cursor].CountForUpdate - _Table[Cursor].SuccessUpdate;
        }

        /// <summary>
        /// Before moving on, derives the previous row's state from its failure counts: UNDEFINED
        /// before the first item, and SUCCESS after a skipped row, whose counts are zero. It then
        /// advances to the next row through Next.
        /// </summary>
        private void importer_OnInitAction(int maxprogress)
        {
            bool cancel = false;
            EnumFinishState state = EnumFinishState.UNDEFINED;

            if (_Cursor > -1)
            {
                if (_Table[Cursor].UnSuccessInserted > 0 || _Table[Cursor].UnSuccessUpdate > 0)
                    state = EnumFinishState.WITHERRORS;
                else
                    state = EnumFinishState.SUCCESS;
            }
            Next(Table[_Cursor + 1].ConfigName, maxprogress, out cancel, state);
        }

        private void importer_OnInitActionCount(int maxprogress)
        {
            bool cancel = false;
            EnumFinishState state = EnumFinishState.UNDEFINED;
            // Resets the current row's maximum with an UNDEFINED state and keeps the cursor in
            // place.
            SetCount(Table[_Cursor].ConfigName, maxprogress, out cancel, state);
        }
        #endregion
    }
}
