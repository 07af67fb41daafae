/*
 * Builds XML feed files for search engines and comparison sites from shop data. ExportXml runs
 * only when forced or when a stored procedure reports changed data. It then reads feed definitions
 * from the user config file and then the built-in one into Items, and runs ExportXmlForEngine for
 * each item the filter selects. For each item, ExportXmlForEngine sets the language, currency,
 * level and cache on the shared BusinessCore, writes an intermediate XML file from a level,
 * product, feed-product or SQL view collection, and applies the item's XSLT to produce the output
 * file. Items with the same export schema as one already written by this instance reuse its
 * intermediate file through _ExportedFiles. A failure in one feed is kept in LastException and
 * makes ExportXml return ABORT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using System.Xml;
using System.IO;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Data.SqlClient;
using System.Data;
using DynSql = Quaretix.InShop.BusinessLayer.DynSql;
namespace Quaretix.InShop.DataExchange.SearchEngines
{        
    /// <summary>
    /// Holds the config and output directories, the feed items read from config, and the list of
    /// intermediate files already produced. Nothing in this class clears Items or _ExportedFiles,
    /// so they keep growing over the life of one instance.
    /// </summary>
    public class SearchEngineSettings
    {        
        /// <summary>
        /// Definice interface pro custom extension pro vystupni XML files
        /// </summary>
        public interface IXmlFeedExtension
        {
            /// <summary>
            /// GetXsltArgsObject assigns the current core to this property on any loaded XSLT
            /// extension object that implements the interface, before the object is passed to the
            /// transform.
            /// </summary>
            BusinessCore Core { get; set; }
        }

        /// <summary>
        /// Null until XmlCachingEnabled is first read. From then on it holds the cached app-setting
        /// value.
        /// </summary>
        private bool? _xmlCachingEnabled;
        private string _outputdir;
        private string _ConfigDir;
        private string _userConfigDir;
        private string _BuiltConfigFile;
        private string _UserConfigFile;
        private Exception _LastException;
        /// <summary>
        /// Items whose intermediate XML this instance has written successfully. IsFileGenerated
        /// searches it so a later item with a matching export schema can skip querying the
        /// database.
        /// </summary>
        public List<SettingItem> _ExportedFiles=new List<SettingItem>();
        /// <summary>
        /// Filled only by ReadConfig. Names are unique without regard to case, because ItemExists
        /// rejects duplicates.
        /// </summary>
        private List<SettingItem> _Items = new List<SettingItem>();

        public SearchEngineSettings(string ConfigDir, string OutputDir)
        {            
            _ConfigDir = ConfigDir;
            _outputdir = OutputDir;
            _BuiltConfigFile = Path.Combine(ConfigDir, "ses.xml");
            _userConfigDir = Path.Combine(ConfigDir, "user");
            _UserConfigFile = Path.Combine(_userConfigDir, "ses.xml");
        }

        /// <summary>
        /// Reads the app setting on first access and caches it for the lifetime of the instance, so
        /// a later change to the configuration is not picked up.
        /// </summary>
        public bool XmlCachingEnabled
        {
            get
            {
                if(!_xmlCachingEnabled.HasValue)
                    _xmlCachingEnabled = readXmlCachingEnabled();
                return _xmlCachingEnabled.Value;
            }
        }

        public string OutputDir
        {
            get
            {
                return _outputdir;
            }
        }
        public string ConfigDir
        {
            get
            {
                return _ConfigDir;
            }
        }

        public string UserConfigDir
        {
            get
            {
                return _userConfigDir;
            }
        }

        public string BuiltConfigFile
        {
            get
            {
                return _BuiltConfigFile;
            }
        }
        public string UserConfigFile
        {
            get
            {
                return _UserConfigFile;
            }
        }
        public List<SettingItem> Items
        {
            get
            {
                return _Items;
            }
        }
        /// <summary>
        /// Asks the database whether feed data changed since the last generation. A DBNull result
        /// counts as no change. Any other value goes through Convert.ToBoolean, so a nonzero number
        /// means changed.
        /// </summary>
        private bool IsChangeXmlData(BusinessCore core)
        {
            bool result = false;
            object r;
            r = core.DBEngineMod.ExecuteScalar(CommandType.StoredProcedure, "sp_Robots_IsChangeXmlData", (SqlParameter[])null);
            if (r != DBNull.Value)
            {
                result = Convert.ToBoolean(r);
            }
            return result;
        }

        private bool readXmlCachingEnabled()
        {
            // Passes false as the fallback value, so caching stays off unless the
            // "XmlExport.Caching.Enabled" setting says otherwise.
            return Quaretix.InShop.Misc.General.StaticFunctions.ConvertToBool(System.Web.Configuration.WebConfigurationManager.AppSettings["XmlExport.Caching.Enabled"], false);
        }

        /// <summary>
        /// Builds the SHOP block in an in-memory XmlDocument and appends it under the document
        /// root, so data must already have a root element. The ID comes from Domain, or from
        /// core.TargetWebAppDomain when Domain is empty. GENERATED holds the creation time as eight
        /// digits: year, month, day.
        /// </summary>
        private void GenerateShopData(XmlDocument data, BusinessCore core, DateTime Created, string Domain)
        {
            XmlNode node = data.CreateElement("SHOP");            
            XmlNode xmlNodeID = data.CreateElement("ID");
            if(string.IsNullOrEmpty(Domain))                
                xmlNodeID.InnerText = core.TargetWebAppDomain;
            else
                xmlNodeID.InnerText = Domain;
            node.AppendChild(xmlNodeID);
            xmlNodeID = data.CreateElement("GENERATED");
            xmlNodeID.InnerText = Created.ToString("yyyyMMdd");
            node.AppendChild(xmlNodeID);
            xmlNodeID = data.CreateElement("LANGUAGE");
            xmlNodeID.InnerText = core.ActiveLanguage.UniqueID;
            node.AppendChild(xmlNodeID);
            xmlNodeID = data.CreateElement("CURRENCY");
            xmlNodeID.InnerText = core.PriceModule.ActiveCurrency.UniqueID;
            node.AppendChild(xmlNodeID);
            xmlNodeID = data.CreateElement("CURRENCY_MARK");
            xmlNodeID.InnerText = core.PriceModule.ActiveCurrency.Symbol;
            node.AppendChild(xmlNodeID);
            data.DocumentElement.AppendChild(node);
        }

        /// <summary>
        /// Writes the SETTINGS block. ShowWithNullPrice is written with bool.ToString, giving
        /// "True" or "False". The two pay-click values are copied from core.XmlFeedSettings.
        /// </summary>
        private void GenerateSettingsTag(XmlTextWriter writer, SettingItem item, BusinessCore core)
        {
            writer.WriteStartElement("SETTINGS");
            writer.WriteElementString("SHOWWITHNULLPRICE",item.ShowWithNullPrice.ToString());
            writer.WriteElementString("ZBOZICZPAYCLICKVALUE", core.XmlFeedSettings.ZboziczPayClickValue);
            writer.WriteElementString("HEUREKACZPAYCLICKVALUE", core.XmlFeedSettings.HeurekaczPayClickValue);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes the SHOP block to the streaming writer. ExportXmlForEngine calls it right after
        /// opening DATA, so SHOP is the first child of the root. Unlike GenerateShopData, it falls
        /// back to core.WebAppDomain when Domain is empty.
        /// </summary>
        private void GenerateShopDataEx(XmlTextWriter writer, BusinessCore core, DateTime Created, string Domain)
        {
            writer.WriteStartElement("SHOP");
            if (string.IsNullOrEmpty(Domain))                          
                writer.WriteElementString("ID",core.WebAppDomain);                
            else
                writer.WriteElementString("ID", Domain);
            writer.WriteElementString("GENERATED",Created.ToString("yyyyMMdd"));
            writer.WriteElementString("LANGUAGE", core.ActiveLanguage.UniqueID);
            writer.WriteElementString("CURRENCY",core.PriceModule.ActiveCurrency.UniqueID);
            writer.WriteElementString("CURRENCY_MARK",core.PriceModule.ActiveCurrency.Symbol);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Records in the database the timestamp that ExportXml took at the start of the run.
        /// </summary>
        private void WriteChangeXmlData(BusinessCore core, DateTime dtm)
        {
            SqlParameter[] parameters = new SqlParameter[] {new SqlParameter("@date",dtm)  };
            core.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_Robots_WriteLastGenerateXmlData", parameters);
        }

        /// <summary>
        /// Linear search of Items by Name, ignoring case. Because the user config is read first, a
        /// user item wins over a built-in item with the same name.
        /// </summary>
        private bool ItemExists(SettingItem item)
        {
            foreach (SettingItem i in this.Items)
            {
                if (String.Compare(i.Name, item.Name, true) == 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Unforced export of every item. Equivalent to ExportXml(core, false, null).
        /// </summary>
        public EnumFinishState ExportXml(BusinessCore core)
        {
            return ExportXml(core, false);
        }
    

        /// <summary>
        /// Export of every item, with no type filter.
        /// </summary>
        public EnumFinishState ExportXml(BusinessCore core,bool Force)
        {
            return ExportXml(core,Force,null);
        }

        /// <summary>
        /// Filter is a substring test against item.Type, so "level;feedproduct" selects items whose
        /// type is "level" or "feedproduct". When the run is neither forced nor sees changed data,
        /// it returns SUCCESS without doing anything. The generation time is stored only after an
        /// unfiltered run in which no item aborted, because any abort returns earlier.
        /// </summary>
        public EnumFinishState ExportXml(BusinessCore core, bool Force, string Filter)
        {
            if (Force || IsChangeXmlData(core))
            {
                DateTime dtm = DateTime.Now;
                // The user file must be read before the built-in one so its item names take
                // precedence in ItemExists. A missing file is not an error. A file that fails to
                // parse aborts the whole run.
                if (!ReadConfig(core, UserConfigFile, true)) return EnumFinishState.ABORT;
                if (!ReadConfig(core, BuiltConfigFile, false)) return EnumFinishState.ABORT;
                EnumFinishState gr;
                foreach (SettingItem item in this.Items)
                {
                    if (string.IsNullOrEmpty(Filter) || Filter.Contains(item.Type))
                    {
                        gr = ExportXmlForEngine(core, item, dtm);
                        // UNDEFINED, which ExportXmlForEngine returns after catching an exception,
                        // stops the loop. Items after it are not exported.
                        if (gr != EnumFinishState.SUCCESS && gr != EnumFinishState.SKIPPED) return EnumFinishState.ABORT;
                    }
                }
                if(string.IsNullOrEmpty(Filter))
                    WriteChangeXmlData(core, dtm);
            }
            return EnumFinishState.SUCCESS;
        }

        public Exception LastException
        {
            get
            {
                return _LastException;
            }
        }
        /// <summary>
        /// Returns the message followed by CRLF and the stack trace, or an empty string if no
        /// exception has been recorded.
        /// </summary>
        public string LastExceptionMessage
        {
            get
            {
                return _LastException == null ? string.Empty :  _LastException.Message  + "\r\n" + _LastException.StackTrace;
            }
        }

        /// <summary>
        /// Returns the first earlier exported item whose schema matches according to
        /// IsSameExportSchema, or null. Its temp file is then transformed instead of being rebuilt.
        /// </summary>
        private SettingItem IsFileGenerated(SettingItem gItem)
        {           
            foreach(SettingItem item in _ExportedFiles)
            {
                if (gItem.IsSameExportSchema(item)) return item;
            }        
            return null;
        }

        /// <summary>
        /// Returns SUCCESS, SKIPPED, or UNDEFINED on any exception. The language, currency, level
        /// and cache it sets on core stay in place after it returns, including on skip or failure.
        /// It also writes the resolved language, currency and level codes back into item.
        /// </summary>
        public EnumFinishState ExportXmlForEngine(BusinessCore core, SettingItem item, DateTime Created)
        {
            EnumFinishState result = EnumFinishState.UNDEFINED;
            IInShopCollection col;
            try
            {             
                // Takes the item's feed mode while language and currency are resolved. Before the
                // collections are built it is forced to true further down.
                core.XmlFeedMode = item.FeedMode;


                // Checked before any database work, so an existing output file is left as it is
                // and no intermediate file is produced.
                if (item.SkipOutputFileIfExists)
                {
                    if (File.Exists(item.OutputFile))
                    {
                        return EnumFinishState.SKIPPED;
                    }
                }

                // An empty LangCode means the profile's default language. If the lookup finds
                // nothing, or finds a language the active profile does not offer, the item is
                // skipped only when SkipOnLanguageMissing is set. Otherwise the export continues
                // with whatever language was found.
                if (!string.IsNullOrEmpty(item.LangCode))
                {
                    try
                    {
                        core.ActiveLanguage = core.GetLanguageByExtID(item.LangCode);
                        if (core.ActiveLanguage == null || (core.ActiveProfile as Quaretix.InShop.LayoutModule.Profile).ProfileLanguages.FindBylanguage(core.ActiveLanguage.IDLanguage) == null)
                            if (item.SkipOnLanguageMissing) return EnumFinishState.SKIPPED;
                    }
                    catch
                    {
                        // A lookup that throws either skips the item or clears the language so the
                        // fallback chain below picks one.
                        if (item.SkipOnLanguageMissing) return EnumFinishState.SKIPPED;
                        core.ActiveLanguage = null;
                    }
                }
                else
                    core.ActiveLanguage = (core.ActiveProfile as Quaretix.InShop.LayoutModule.Profile).DefaultLanguage;

                // Fallback order when no language is set: the profile default, then
                // core.GetDefaultLanguage().
                if (core.ActiveLanguage == null)
                {
                    core.ActiveLanguage = (core.ActiveProfile as Quaretix.InShop.LayoutModule.Profile).DefaultLanguage;
                    if (core.ActiveLanguage == null)
                        core.ActiveLanguage = core.GetDefaultLanguage();
                }

                // Replaces the configured code, which may have been empty, with the language
                // actually used. So the item's LangCode is never empty after this point.
                item.LangCode = core.ActiveLanguage.UniqueID;

                // Same pattern as the language. An empty CurrencyCode takes the language's
                // currency, and a currency missing from the language's enabled currencies is
                // skipped only when SkipOnCurencyMissing is set.
                if (!String.IsNullOrEmpty(item.CurrencyCode))
                {                    
                    try
                    {
                        core.PriceModule.ActiveCurrency = core.GetCurrency(item.CurrencyCode);
                        if (core.PriceModule.ActiveCurrency == null || core.ActiveLanguage.EnabledCurrencies.FindByCurrency(core.PriceModule.ActiveCurrency.IDCurrency) == null)
                            if (item.SkipOnCurencyMissing) return EnumFinishState.SKIPPED;
                    }

                    catch (Exception e)
                    {
                        if (item.SkipOnCurencyMissing) return EnumFinishState.SKIPPED;
                        core.PriceModule.ActiveCurrency = null;
                    }
                }
                else
                    core.PriceModule.ActiveCurrency = core.ActiveLanguage.Currency;

                // If every earlier step left no currency, the price module's default is used.
                if (core.PriceModule.ActiveCurrency == null)
                    core.PriceModule.ActiveCurrency = core.PriceModule.DefaultCurrency;

                item.CurrencyCode=core.PriceModule.ActiveCurrency.UniqueID;


                // Passes the item's Domain, which may be empty, to core for SEO output.
                core.DomainForSEO = item.Domain;

                Quaretix.InShop.BusinessLayer.Level lvl = null;

               // An empty LevelTextID, or a missing level without SkipOnLevelMissing, leaves lvl
               // null, so the root level is used below. An exception during the lookup is
               // swallowed unless the skip flag is set.
               if (!String.IsNullOrEmpty(item.LevelTextID))
               {
                  
                        try
                        {
                            lvl = core.GetLevelByExternalID(item.LevelTextID);
                            if (lvl == null && item.SkipOnLevelMissing) return EnumFinishState.SKIPPED;
                        }
                        catch (Exception ex)
                        {
                            if (item.SkipOnLevelMissing) return EnumFinishState.SKIPPED;
                        }
               }

               // Feed mode is switched on for collection building, whatever the item's FeedMode
               // was.
               core.XmlFeedMode = true;

               // Stores the root's id back into the item, so LevelTextID names the level actually
               // exported.
               if (lvl == null)
               {
                   lvl = core.GetLevelRoot();
                   item.LevelTextID = lvl.UniqueID;
               }

               // Defaults to this item's own temp file. It is replaced below when another item's
               // intermediate file can be reused.
               string fileToTransform = item.GetTempFile();

                SettingItem gItem = IsFileGenerated(item);
                XmlTextWriter xWriter;
                if (gItem == null)
                {                   
                    col = null;
                    var m_Exch_cfg=null as Quaretix.InShop.BusinessLayer.DataExchangeConfig.ExchConfig;
                    // Matching ignores case. Any type other than level, feedproduct or sqlviewdata
                    // exports the searched product collection under the PRODUCTFORSEARCH root. For
                    // sqlviewdata the root name is the upper-cased SqlViewName.
                    switch (item.Type.ToLower())
                    {
                        case "level":
                            col = GetLevelCollection(core, lvl, item.SkipRoot);
                            m_Exch_cfg = new Quaretix.InShop.BusinessLayer.DataExchangeConfig.ExchConfig(item.ExportTemplate, "LEVEL");
                            break;
                        case "feedproduct":
                            col = GetFeedProductCollection(core, lvl,item);
                            m_Exch_cfg = new Quaretix.InShop.BusinessLayer.DataExchangeConfig.ExchConfig(item.ExportTemplate, "FEEDPRODUCT");
                            break;
                        case "sqlviewdata":
                            col = GetSqlViewData(core,item);
                            m_Exch_cfg = new Quaretix.InShop.BusinessLayer.DataExchangeConfig.ExchConfig(item.ExportTemplate, item.SqlViewName.ToUpper());
                            break;                        
                        default:
                            col = GetProductCollection(core, lvl,item);
                            m_Exch_cfg = new Quaretix.InShop.BusinessLayer.DataExchangeConfig.ExchConfig(item.ExportTemplate, "PRODUCTFORSEARCH");
                            break;
                    }                                    
                    // The intermediate file is written in UTF-8 to the same path that
                    // fileToTransform holds.
                    xWriter = new XmlTextWriter(item.GetTempFile(), System.Text.Encoding.UTF8);
                    try
                    {
                        xWriter.WriteStartDocument();
                        xWriter.WriteStartElement("DATA");
                        GenerateShopDataEx(xWriter, core, Created, item.Domain);
                        if (item.WriteSettings)
                            GenerateSettingsTag(xWriter, item, core);
                        
                        // Runs only when core caching is on. It installs either a newly configured
                        // cache manager or a fresh manager with caching turned off. The finally
                        // block then sets Enabled back to true on whichever manager is now in
                        // core.Cache.
                        if (core.Cache.Enabled)
                        {
                            if (XmlCachingEnabled)
                            {
                                core.Cache = createCacheManager();
                            }
                            else
                            {
                                core.Cache = new Quaretix.InShop.Misc.Cache.CacheManager();
                                core.Cache.Enabled = false;
                            }
                        }

                        // Only BasicCollection and SqlViewCollection are serialized. Any other
                        // result leaves DATA holding just SHOP and, if WriteSettings is set,
                        // SETTINGS.
                        if (col is BasicCollection)
                            (col as BasicCollection).ToXmlEx(xWriter, m_Exch_cfg.RootItem);
                        else
                            if (col is SqlViewCollection)
                                (col as SqlViewCollection).ToXmlEx(xWriter, m_Exch_cfg.RootItem);
                        


                        xWriter.WriteEndDocument();
                        // Registered only after the document was fully written, so a half-written
                        // temp file is never offered for reuse.
                        _ExportedFiles.Add(item);
                        
                    }
                    finally
                    {
                        // Runs on success and on failure alike. It clears the core's container,
                        // closes the file handle so the transform can read it, and turns caching
                        // back on.
                        core.ClearContainer();
                        xWriter.Close();
                        core.Cache.Enabled = true;
                    }
                }
                else
                {                   
                    fileToTransform=gItem.GetTempFile();
                }
                
                XslCompiledTransform xTransform = new XslCompiledTransform();
                
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = System.Text.Encoding.UTF8;
                // Keeps the XML declaration in the output file, alongside the UTF-8 encoding.
                settings.OmitXmlDeclaration=false;

                xTransform.Load(item.TransformTemplate);

                XsltArgumentList argList = new XsltArgumentList();
                // Passed to the stylesheet under the "urn:custFuncts" namespace only when the item
                // names an extension assembly and type that could be loaded.
                object customArgs = GetXsltArgsObject(item,core);
                if ( customArgs != null)
                    argList.AddExtensionObject("urn:custFuncts", customArgs);
                // An XmlException while transforming triggers one cleanup pass over the
                // intermediate file. If that pass changed something, the transform runs once more.
                try
                {
                    using (XmlWriter resultXml = XmlWriter.Create(item.OutputFile, settings))
                        xTransform.Transform(fileToTransform, argList, resultXml);
                }
                catch (XmlException xmlexc)
                {
                    if (removeDisabledCharsInFile(fileToTransform))
                    {
                        using (XmlWriter resultXml = XmlWriter.Create(item.OutputFile, settings))
                            xTransform.Transform(fileToTransform, argList, resultXml);
                    }
                    else
                        throw;
                }
                // When no characters were removed after an XmlException, the exception goes to
                // the outer catch and the feed is not reported as SUCCESS.
                result = EnumFinishState.SUCCESS;
            }
            catch (Exception exc)
            {
                // Kept for LastException and LastExceptionMessage. result stays UNDEFINED, so
                // ExportXml aborts.
                _LastException = exc;
            }

            return result;
        }

        /// <summary>
        /// Needs both XsltAssembly and XsltType. The assembly is loaded by name, and the instance
        /// is created with CreateInstance with ignoreCase set to true, using the type's default
        /// constructor. Returns null when either name is empty or the type is not found. Exceptions
        /// from loading reach the catch in ExportXmlForEngine.
        /// </summary>
        private object GetXsltArgsObject(SettingItem sItem,BusinessCore core)
        {
            object obj = null;

            if (
                    !string.IsNullOrEmpty(sItem.XsltAssembly) &&
                    !string.IsNullOrEmpty(sItem.XsltType)
                )
            {
                System.Reflection.Assembly dynamicClassAssembly =
                System.Reflection.Assembly.Load(sItem.XsltAssembly);
                if (dynamicClassAssembly != null)
                {
                    //get it's type from inside the assembly
                    System.Type dynamicClassType = dynamicClassAssembly.GetType(sItem.XsltType);
                    if (dynamicClassType != null)
                    {
                        obj = dynamicClassAssembly.CreateInstance(sItem.XsltType, true);
                        if(obj is IXmlFeedExtension)
                            (obj as IXmlFeedExtension).Core=core;
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Rewrites the file line by line through RalsaRel.Functions.RemoveInvalidXmlChars into
        /// fileName + ".new". If any line differed, the original is kept as fileName +
        /// ".InvalidChars" and the cleaned copy takes its place. Otherwise the copy is deleted.
        /// Returns whether anything was removed. Reading with ReadLine and writing with WriteLine
        /// turns every line ending into the platform newline.
        /// </summary>
        private bool removeDisabledCharsInFile(string fileName)
        {
            bool bResult = false;

            using (StreamReader fin = new StreamReader(fileName, System.Text.Encoding.GetEncoding("utf-8")))
            {                
                // Clears a leftover copy from an earlier run before the StreamWriter creates a new
                // one.
                if (File.Exists(fileName + ".new"))
                {
                    File.Delete(fileName + ".new");
                }

                StreamWriter fout = new StreamWriter(fileName + ".new", false, System.Text.Encoding.GetEncoding("utf-8"));
                while (!fin.EndOfStream)
                {
                    string SrcLine = fin.ReadLine();
                    string DestLine = RalsaRel.Functions.RemoveInvalidXmlChars(SrcLine);
                    if (DestLine.CompareTo(SrcLine) != 0) bResult = true;                    
                    fout.WriteLine(DestLine);       
                }
                        
                fout.Close();                
                fin.Close();
            }
            // Runs after the using block has closed the reader, because the original file must not
            // be open when it is copied, deleted and replaced. File.Delete on a backup that does
            // not exist does nothing, so the first run needs no existence check.
            if (bResult)
            {
                File.Delete(fileName + ".InvalidChars");
                File.Copy(fileName, fileName + ".InvalidChars");
                File.Delete(fileName);
                File.Move(fileName + ".new", fileName);
            }
            else
            {
                // zadne neplatne znaky v souboru nebyly nalezeny
                File.Delete(fileName + ".new");
            }
            return bResult;
        }        

        /// <summary>
        /// The collection is built from the view name alone. Unlike the other collection builders,
        /// it applies no level, language or visibility filters here.
        /// </summary>
        private static SqlViewCollection GetSqlViewData(BusinessCore core,SettingItem item)
        {            
            return new SqlViewCollection(core, item.SqlViewName);
        }
        
        /// <summary>
        /// Adds filters for the current language and for levels not marked Hidden or EmptyLevel to
        /// root.ChildLevels. It then builds a tree from root.ChildLevels with the argument 100 and
        /// returns the tree's collection as a LevelCollection.
        /// </summary>
        private static BasicCollection GetLevelCollection(BusinessCore core, Level root, bool skipRoot)
        {            
            LevelCollection col = root.ChildLevels;

            col.ViewFilter.ForCurrentLang = true;
            DynSql.WhereFilterValue filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("Hidden"));
            filterItem.Value = 1;
            filterItem.CompareOperator = DynSql.EnumCompareOperator.NONEQUAL;
            filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("EmptyLevel"));
            filterItem.Value = 1;
            filterItem.CompareOperator = DynSql.EnumCompareOperator.NONEQUAL;

            Tree tree =root.ChildLevels.GetTree(100);
            
            LevelCollection r = tree.Collection as LevelCollection;

            // When skipRoot is true the root is removed from the tree; it is given item.SkipRoot.
            if (skipRoot)
            {
                // Looks up the root by IDLevel and removes it by index. If the root is not in the
                // tree, nothing changes.
                int i = r.IndexOf(root.IDLevel);
                if (i > -1) r.Remove(i);
            }
            return r;
        }

        /// <summary>
        /// Returns the products selected under root, with these filters: product type other than 3,
        /// not Forbidden, not XmlForbidden, not Hidden or hidden in levels unless ShowHidden is
        /// set, not preparing unless ShowPreparing is set, and sellingnotallowed equal to 0 only
        /// when ShowSaleForbiddenDisabled is set. Results are ordered by catalogue number.
        /// </summary>
        private static SearchSelectedProductCollection GetProductCollection(BusinessCore core,Level root, SettingItem item)
        {
            SearchSelectedProductCollection col = root.SearchSelectedProducts.GetView() as SearchSelectedProductCollection;

            // Sets the root for SEO on the shared core as a side effect, before any filtering.
            core.LevelRootForSEO = root;
            /// Filtrace na typ produktu 3   (produkty kod shopu - disabled wires)
            DynSql.WhereFilterValue filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("ProductType"));
            filterItem.CompareOperator = DynSql.EnumCompareOperator.NONEQUAL;
            filterItem.Value = 3;
            filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("Forbidden"));
            filterItem.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
            filterItem.Value = 0;
            filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("XmlForbidden"));
            filterItem.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
            filterItem.Value = 0;

            if (!item.ShowHidden)
            {                
                filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("Hidden"));
                filterItem.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                filterItem.Value = 0;

                filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("InLevelsHidden"));
                filterItem.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                filterItem.Value = 0;
            }

            if (!item.ShowPreparing)
            {
                filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("preparing"));
                filterItem.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                filterItem.Value = 0;
            }

            if (item.ShowSaleForbiddenDisabled)
            {
                filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("sellingnotallowed"));
                filterItem.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                filterItem.Value = 0;
            }

            DynSql.Ordering order=new DynSql.Ordering(core.Config.GetConstraint("ProductCatalogueNumber"));
            col.ViewFilter.Ordering.Add(order);
            // GetView returns another collection object, which replaces col. That is why PageSize
            // is set both before and after the call.
            col.PageSize = 100;
            col = col.GetView() as SearchSelectedProductCollection;
            col.PageSize = 100;          
            return col;
        }

        /// <summary>
        /// Same visibility, preparing and sale filters as GetProductCollection, plus an optional
        /// in-store filter. int.MinValue marks a limit as unset: MinAmountInStore 5 adds
        /// AmountInStore &gt;= 5, and MaxDeliveryTime 3 adds DeliveryTime &lt;= 3. Unlike
        /// GetProductCollection, it adds no product-type or forbidden filters here.
        /// </summary>
        private static FeedProductCollection GetFeedProductCollection(BusinessCore core, Level root, SettingItem item)
        {
            FeedProductCollection col = new FeedProductCollection(core, "feedproducts", root);                
            DynSql.WhereFilterValue filterItem;
            if (!item.ShowHidden)
            {
                filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("Hidden"));
                filterItem.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                filterItem.Value = 0;

                filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("InLevelsHidden"));
                filterItem.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                filterItem.Value = 0;
            }

            if (item.ShowSaleForbiddenDisabled)
            {
                filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("sellingnotallowed"));
                filterItem.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                filterItem.Value = 0;
            }

            if (!item.ShowPreparing)
            {
                filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("preparing"));
                filterItem.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                filterItem.Value = 0;
            }

            if (item.ShowOnlyInStore)
            {
                filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("notinstore"));
                filterItem.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                filterItem.Value = 0;
            }               

            if (item.MinAmountInStore!=int.MinValue)
            {
                filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("AmountInStore"));
                filterItem.CompareOperator = DynSql.EnumCompareOperator.HIGHEREQUAL;
                filterItem.Value = item.MinAmountInStore;
            }
            

            if (item.MaxDeliveryTime!=int.MinValue)
            {
                filterItem = col.ViewFilter.FilterRoot.AddFilterValue(core.Config.GetConstraint("DeliveryTime"));
                filterItem.CompareOperator = DynSql.EnumCompareOperator.LESSEQUAL;
                filterItem.Value = item.MaxDeliveryTime;
            }

            DynSql.Ordering order = new DynSql.Ordering(core.Config.GetConstraint("ProductCatalogueNumber"));
            col.ViewFilter.Ordering.Add(order);
            // As in GetProductCollection, PageSize is set again on the collection that GetView
            // returns.
            col.PageSize = 100;
            col = col.GetView() as FeedProductCollection;
            col.PageSize = 100;
            return col;
        }

       

        /// <summary>
        /// Returns true when the file does not exist, adding nothing. Returns false when loading or
        /// reading any node throws; items added before the failure stay in Items. Each child of the
        /// root becomes an item that starts from core.XmlFeedSettings defaults, and each attribute
        /// present overrides the matching default.
        /// </summary>
        private bool ReadConfig(BusinessCore core,string cfg,bool IsUser)
        {
            bool bResult = false;
            if (File.Exists(cfg))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, XmlDocument does not fetch external DTDs or entities named in
                // the config file.
                doc.XmlResolver = null;

                try
                {
                    doc.Load(cfg);

                    foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                    {
                        SettingItem item = new SettingItem();
                        item.InitializeFromBasicSetting(core.XmlFeedSettings);     
                        // Template paths are relative to the user directory for the user file and
                        // to the config directory for the built-in file. Output files always go
                        // under the output directory.
                        if (IsUser)
                        {
                            item.ExportTemplate = Path.Combine(_userConfigDir, Misc.General.StaticFunctions.GetAttributeValue(node, "ExportTemplate"));
                            item.TransformTemplate = Path.Combine(_userConfigDir, Misc.General.StaticFunctions.GetAttributeValue(node, "TransformTemplate"));
                        }
                        else
                        {
                            item.ExportTemplate = Path.Combine(ConfigDir, Misc.General.StaticFunctions.GetAttributeValue(node, "ExportTemplate"));
                            item.TransformTemplate = Path.Combine(ConfigDir, Misc.General.StaticFunctions.GetAttributeValue(node, "TransformTemplate"));
                        }                           
                        item.OutputFile = Path.Combine(_outputdir, Misc.General.StaticFunctions.GetAttributeValue(node, "OutputFile"));
                        item.LangCode = Misc.General.StaticFunctions.GetAttributeValue(node, "LangCode");
                        item.Type = Misc.General.StaticFunctions.GetAttributeValue(node, "ObjectType", item.Type);
                        item.CurrencyCode = Misc.General.StaticFunctions.GetAttributeValue(node, "CurrencyCode", string.Empty);
                        item.Name = Misc.General.StaticFunctions.GetAttributeValue(node, "Name");
                        item.Domain = Misc.General.StaticFunctions.GetAttributeValue(node, "Domain", string.Empty);
                        item.LevelTextID = Misc.General.StaticFunctions.GetAttributeValue(node, "LevelTextID", string.Empty);

                        item.XsltAssembly = Misc.General.StaticFunctions.GetAttributeValue(node, "XsltAssembly", string.Empty);
                        item.XsltType = Misc.General.StaticFunctions.GetAttributeValue(node, "XsltType", string.Empty);

                        item.Disabled = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "Disabled", typeof(bool), item.Disabled);
                        item.SkipOnCurencyMissing = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "SkipOnCurrencyMissing", typeof(bool), item.SkipOnCurencyMissing);
                        item.SkipOnLanguageMissing = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "SkipOnLanguageMissing", typeof(bool), item.SkipOnLanguageMissing);
                        item.SkipOnLevelMissing = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "SkipOnLevelMissing", typeof(bool), item.SkipOnLevelMissing);
                        item.SkipOutputFileIfExists = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "SkipOutputFileIfExists", typeof(bool), item.SkipOutputFileIfExists);                                                

                        item.ShowSaleForbiddenDisabled = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "ShowSaleForbiddenDisabled", typeof(bool), item.ShowSaleForbiddenDisabled);
                        item.WriteSettings = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "WriteSettings", typeof(bool), item.WriteSettings);
                        item.ShowPreparing = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "ShowPreparing", typeof(bool), item.ShowPreparing);
                        item.ShowWithNullPrice = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "ShowWithNullPrice", typeof(bool), item.ShowWithNullPrice);
                        item.ShowOnlyInStore = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "ShowOnlyInStore", typeof(bool), item.ShowOnlyInStore);
                        item.ShowHidden = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "ShowHidden", typeof(bool), item.ShowHidden);
                        
                        item.SkipRoot = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "SkipRoot", typeof(bool), item.SkipRoot);                       
                        item.FeedMode = (bool)Misc.General.StaticFunctions.GetAttributeValue(node, "FeedMode", typeof(bool), item.FeedMode);

                        item.MinAmountInStore = (int)Misc.General.StaticFunctions.GetAttributeValue(node, "MinAmountInStore", typeof(int), item.MinAmountInStore);
                        item.MaxDeliveryTime = (int)Misc.General.StaticFunctions.GetAttributeValue(node, "MaxDeliveryTime", typeof(int), item.MaxDeliveryTime);

                        item.SqlViewName = (string)Misc.General.StaticFunctions.GetAttributeValue(node, "SqlViewName", typeof(string), item.SqlViewName);

                        // Disabled items, items that fail CheckItem, and items whose name is
                        // already listed are dropped without notice.
                        if (!item.Disabled && item.CheckItem() && !ItemExists(item)) _Items.Add(item);                        
                    }
                    bResult = true;
                }
                catch (Exception exec)
                {

                }
            }
            else bResult = true;
            return bResult;
        }

        /// <summary>
        /// Uses the web application's physical path during a request, or the full path of the
        /// current directory otherwise. Builds a cache manager from the "Shop.Cache" section of the
        /// configuration. Convert.ToInt32 throws on a non-numeric value, which ends the current
        /// feed through the catch in ExportXmlForEngine. Shadow copy is on only when
        /// EnableShadowCopy is exactly "1".
        /// </summary>
        private Misc.Cache.CacheManager createCacheManager()
        {
            string physicalAppPath;
            if (System.Web.HttpContext.Current != null)
                physicalAppPath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath;
            else
                physicalAppPath = Path.GetFullPath(".");

            Misc.Configuration.ConfigManager objConfigManager = getConfigManager(physicalAppPath);


            Misc.Cache.CacheManager cacheManager = new Misc.Cache.CacheManager(Path.Combine(physicalAppPath, objConfigManager.ReadValue("Shop.Cache", "CacheDirectory")))
            {
                MaxCacheCapacity = Convert.ToInt32(objConfigManager.ReadValue("Shop.Cache", "MemoryCacheCapacity")),
                MaxCacheDiskCapacity = Convert.ToInt32(objConfigManager.ReadValue("Shop.Cache", "DiskCacheCapacity")),
                RemoveUnsavedCollection = false,
                RandomCollectionCaching = false,
                CollectionSaveUsedQuery = false,
                RemoveFactorMemory = Convert.ToInt32(objConfigManager.ReadValue("Shop.Cache", "MemoryCacheRemoveFactor")),
                RemoveFactorDisk = Convert.ToInt32(objConfigManager.ReadValue("Shop.Cache", "DiskCacheRemoveFactor")),
                UsageWeight = Convert.ToInt32(objConfigManager.ReadValue("Shop.Cache", "CacheUsageWeight")),
                PriorityWeight = Convert.ToInt32(objConfigManager.ReadValue("Shop.Cache", "CachePriorityWeight")),
                ShadowCopyEnabled = (objConfigManager.ReadValue("Shop.Cache", "EnableShadowCopy") == "1" ? true : false)
            };
            return cacheManager;
        }

        /// <summary>
        /// During a request, reuses the ConfigManager stored in application state under
        /// "objectConfigManager". If none is stored, it loads bin\config\config.xml under the app
        /// path and stores the result for later requests. Outside a request it returns null.
        /// </summary>
        private Misc.Configuration.ConfigManager getConfigManager(string physicalAppPath)
        {
            Misc.Configuration.ConfigManager objConfigManager = null;
            if (System.Web.HttpContext.Current != null)
            {
                try
                {
                    // A failed lookup or cast is treated the same as no stored manager, so a fresh
                    // one is loaded below.
                    objConfigManager = (Misc.Configuration.ConfigManager)System.Web.HttpContext.Current.Application.Get("objectConfigManager");
                }
                catch
                {
                    objConfigManager = null;
                }

                if (objConfigManager == null)
                {
                    objConfigManager = new Misc.Configuration.ConfigManager();
                    objConfigManager.LoadConfig(Path.Combine(physicalAppPath, "bin\\config\\config.xml"));
                    System.Web.HttpContext.Current.Application.Add("objectConfigManager", objConfigManager);
                }
            }
            return objConfigManager;
        }
        
    }
}
