/*
 * Exchanges data with the Pohoda desktop application through files on disk. Select prepares the
 * input one of two ways. It can copy user-supplied XML files into the source folder. Otherwise it
 * writes an INI file, renders XML requests from embedded XSLT stylesheets and starts the
 * application. Update writes the INI file and starts the application only when data were exported,
 * then parses the response XML for each route to set the state of each transfer record and store
 * relations. Both methods read the error log Pohoda writes in its log directory. They report the
 * outcome through the completed or failed events instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;

using Quaretix.InShop.PohodaConnectors.Utils;
using Quaretix.InShop.Utils;
using Transform=Quaretix.InShop.DataConnectors.DataTransformLayer.Transform;

namespace Quaretix.InShop.PohodaConnectors
{
    public class PohodaDataProvider : ProcessDataProvider
    {
        #region Constructors

        public PohodaDataProvider(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Provede kompletní vyzvednutí dat z datového vstupu.
        /// </summary>
        /// <param name="channel">Nastavení nedojšle, včetně přihlašovacích údajů.</param>
        public override void Select(Channel channel)
        {
            try
            {
                debugMessage("starting Select");
                // The log directory is resolved from the binding address; when it comes back
                // empty, the log is neither cleared nor analyzed.
                string logDirectory = PohodaSetuper.GetLogPath(channel.Binding.Address);
                debugMessage(String.Format("Select: logDirectory: {0}", logDirectory));
                if (!String.IsNullOrEmpty(logDirectory))
                {
                    new DirectoryInfo(logDirectory).Clear("xml_err.xml");
                }
                // The working folders are cleared before every select, in both the file-copy
                // branch and the application branch.
                channel.Locations.TemplateLocation.Clear();
                channel.Locations.SourceDataLocation.Clear();
                channel.Locations.TargetDataLocation.Clear();
                channel.Locations.RequestLocation.Clear();

                // In the file-copy branch no INI file or requests are produced and Pohoda is not
                // started; the log analysis and file check below still run for both branches.
                if (Configuration.PreferenceWraper.ImportDataFromFiles)
                {
                    // Uživatel si v konfiguraci pracovní stanice typu Data Provider v simulačním režimu označil zkopírovat připravené XML soubory s přípravnými daty pro Pohodu ručně do příslušného adresáře.
                    CopyFiles(channel.Locations);
                }
                else
                {
                    // The INI file must be written before CallApplication, which starts Pohoda
                    // with it; requests go into RequestLocation, and the returned list of names is
                    // not used here.
                    GenerateIniFile(channel);

                    GenerateRequests(channel.Locations.RequestLocation, channel.Entites);

                    CallApplication(channel.Binding, channel.Entites);
                }

                if (!String.IsNullOrEmpty(logDirectory))
                    AnalyzeLoginAndOtherErrors(Path.Combine(logDirectory, "xml_err.xml"));

                // Missing output is turned into an exception so that it reaches the catch below
                // and is reported as a failed select.
                if (!CheckFiles(CheckFilesMethod.Exists, GetSourceDataFiles(channel, channel.Entites)))
                {
                    throw new DataProviderException("Aplikace Pohoda nevygenerovala požadované datové soubory.");
                }

                OnSelectCompleted(new EventArgs<States>(States.Success));
            }
            catch (Exception e)
            {
                // Exceptions are not rethrown; callers learn of the failure only through
                // OnSelectFailed.
                debugMessage(String.Format("select failed, error: {0}", e.Message));
                OnSelectFailed(new EventArgs<Exception>(e));
            }
        }

        /// <summary>
        /// Copies each configured input file into SourceDataLocation under a fixed template name,
        /// overwriting any existing file; empty settings are skipped.
        /// </summary>
        protected void CopyFiles(Locations loc  )
        {
            if (!String.IsNullOrEmpty(loc.SourceFileCustomerData))
            {
                File.Copy(loc.SourceFileCustomerData, Path.Combine(loc.SourceDataLocation.Trim(), "CustomerImportRequestTemplate.xml"), true);
            }
            if (!String.IsNullOrEmpty(loc.SourceFileOrderData))
            {
                File.Copy(loc.SourceFileOrderData, Path.Combine(loc.SourceDataLocation.Trim(), "OrderImportRequestTemplate.xml"), true);
            }
            if (!String.IsNullOrEmpty(loc.SourceFileProductData))
            {
                // Product data holds three pipe-separated paths: product, property, levels. For
                // example, "p.xml||l.xml" copies p.xml and l.xml and skips the property file. A
                // value that splits into any other count, such as two parts, copies no product
                // files at all.
                String[] array = loc.SourceFileProductData.Split('|');
                if (array.Length == 3)
                {
                    if (!String.IsNullOrEmpty(array[0]))
                    {
                        File.Copy(array[0], Path.Combine(loc.SourceDataLocation.Trim(), "ProductImportRequestTemplate.xml"), true);
                    }
                    if (!String.IsNullOrEmpty(array[1]))
                    {
                        File.Copy(array[1], Path.Combine(loc.SourceDataLocation.Trim(), "PropertyImportRequestTemplate.xml"), true);
                    }
                    if (!String.IsNullOrEmpty(array[2]))
                    {
                        File.Copy(array[2], Path.Combine(loc.SourceDataLocation.Trim(), "LevelsImportRequestTemplate.xml"), true);
                    }
                }
            }
        }

        /// <summary>
        /// Provede uložení přenesených dat obsahou v výstupním transformačním bloku do datového výstupu.
        /// </summary>
        /// <param name="channel">Nastavení nedojšle, včetně přihlašovacích údajů.</param>
        public override void Update(Channel channel)
        {
            try
            {
                debugMessage("starting Update");
                // Starts at Success, so a run where nothing was exported also completes as
                // Success.
                States result = States.Success;
                String logDirectory = PohodaSetuper.GetLogPath(channel.Binding.Address);
                debugMessage(String.Format("Update: logDirectory: {0}", logDirectory));
                if (!String.IsNullOrEmpty(logDirectory))
                {
                    new DirectoryInfo(logDirectory).Clear("xml_err.xml");
                }

                // When nothing was exported, Pohoda is not started and the update still completes
                // with States.Success.
                if (channel.getAreDataExported())
                {
                    debugMessage("Update: data are exported");
                    GenerateIniFile(channel);

                    CallApplication(channel.Binding, channel.Entites);

                    if (!String.IsNullOrEmpty(logDirectory))
                        AnalyzeLoginAndOtherErrors(Path.Combine(logDirectory, "xml_err.xml"));

                    // A result other than Success is logged, but it is still passed to
                    // OnUpdateCompleted rather than OnUpdateFailed.
                    result = AnalyzeUpdateResult(channel);
                    if( result != States.Success)
                    {
                        Quaretix.InShop.DataConnectors.Log.LogManager.DataProviderMessage(Quaretix.InShop.DataConnectors.Log.MessageType.Error, String.Format("PRI ANALYZE VYSTUPNICH DAT POHODY SE NEPODARILO OVERIT USPESNE ULOZENI VSECH EXPORTOVANZCH POLOZEK."));                            
                    }
                }
                else
                {
                    debugMessage("Update: data are NOT exported, Pohoda nebude spustena");
                    Quaretix.InShop.DataConnectors.Log.LogManager.DataProviderMessage(Quaretix.InShop.DataConnectors.Log.MessageType.Info, String.Format("NEBYLA VYEXPORTOVÁNA ŽÁDNÁ DATA, VYNECHÁVÁ SE SPUŠTĚNÍ POHODY."));
                }
                debugMessage("Update: finished, calling OnUpdateCompleted");
                OnUpdateCompleted(new EventArgs<States>(result));
            }
            catch (Exception e)
            {
                debugMessage(String.Format("Error in Update: {0}", e.Message));
                // Failures here include exceptions thrown out of AnalyzeLoginAndOtherErrors and
                // GenerateIniFile.
                OnUpdateFailed(new EventArgs<Exception>(e));
            }
            finally
            {
                // Cleanup runs on success and failure alike. Its own errors are only logged as
                // warnings, so they cannot replace the outcome already reported.
                // SourceDataLocation is not cleared here.
                try
                {
                    channel.Locations.TargetDataLocation.Clear();
                    channel.Locations.TemplateLocation.Clear();
                    channel.Locations.RequestLocation.Clear();
                }
                catch (Exception e)
                {
                    LogManager.DataProviderMessage(MessageType.Warning, e.Message);
                }
            }
        }

        /// <summary>
        /// Process output data by output transformator and decide result of export.
        /// </summary>
        /// <returns>
        /// States.OK - nothing process or process without problem.
        /// States.WithErrors - process has some errors in reposne xml (a record or a pack the program refused).
        /// </returns>
        protected override States AnalyzeUpdateResult(Channel channel)
        {
            // Starts at Ok and can only drop to WithErrors; one invalid response pack is enough for
            // the whole result.
            States state = States.Success;

            foreach (ExchangeEntity entity in channel.Entites)
            {
                foreach (Transform transform in entity.Transfers)
                {
                    foreach (Route route in transform.Routes)
                    {
                        // Routes that discard their target file have no response to read.
                        if (route.DiscardTargetDataFile)
                            continue;

                        // Pohoda's response for a route is read from the request folder under the
                        // route's TargetDataFile name; it is backed up before parsing.
                        String sReqPath = Path.Combine(channel.Locations.RequestLocation, route.TargetDataFile);
                        LogManager.BackupFile(BackupFolder.Miscellaneously, sReqPath);

                        ResponsePack pack = ResponseParser.Parse(sReqPath);

                        foreach (ResponsePackItem item in pack.ResponsePackItems)
                        {
                            // Response items are matched to transfer records by InShop ID within
                            // the route's default relation table; items with no matching record
                            // are ignored.
                            TransferRecord tr = transform.GetTransferRecordByInShopID(item.ID, route.DefaultRelationTable);
                            if (tr == null) continue;
                            if(item.State == ResponseResultState.Ok)
                            {
                                tr.ExternalID = item.Response.ProducedDetails.ID;
                                // Each failed import detail is appended to the existing message as
                                // "errno : note".
                                foreach(ImportDetail importDetail in item.Response.ImportDetails )
                                {
                                    if(importDetail.State == ResponseResultState.Error )
                                        tr.Message += String.Format("{0} : {1}", importDetail.Errno, importDetail.Note);
                                }
                                // The inner response state decides the record state; a state
                                // outside these three cases leaves TransferState as it was.
                                switch (item.Response.State)
                                {
                                    case ResponseResultState.Ok:
                                        tr.TransferState = States.Success;
                                        break;
                                    case ResponseResultState.Warning:
                                        tr.TransferState = States.SuccessWithWarnings;
                                        break;
                                    case ResponseResultState.Error:
                                        tr.TransferState = States.Failed;
                                        tr.ExternalID = null; // u zaznamu s chybou nemusi byt externi identifikator korektni
                                        break;
                                }
                            }
                            else
                            {
                                tr.TransferState = States.Failed;
                                tr.ExternalID = null; // u zaznamu s chybou nemusi byt externi identifikator korektni
                                // For a rejected item the message is replaced by the item's note
                                // rather than appended.
                                tr.Message = item.Note;
                            }

                            // ulozime zanam do relacni databaze, ale jen pokud se to povedlo. U zaznamu s chybou nemusi byt externi identifikator platny.
                            if ((tr.TransferState == States.Success || tr.TransferState == States.SuccessWithWarnings) && !String.IsNullOrEmpty(tr.InShopID) && !String.IsNullOrEmpty(tr.ExternalID) && !String.IsNullOrEmpty(tr.Table))
                            {
                                RelationDatabase.Insert(tr.InShopID, tr.ExternalID, tr.Table);
                                RelationDatabase.UpdateLastTransferTime(tr.InShopID, tr.ExternalID, tr.Table, DateTime.Now);
                            }
                        }

                        // The error state is set after the items are processed, so valid items in
                        // an otherwise invalid pack are still recorded.
                        if (!pack.IsValid())
                        {
                            // A pack's note is logged only when its state is not Ok; a pack can be
                            // invalid with an Ok state, and then it sets WithErrors without a log
                            // message.
                            state = States.WithErrors;
                            if(pack.State != ResponseResultState.Ok)
                                LogManager.DataProviderMessage(MessageType.Error, String.Format("{0} : {1} {2} ", entity.Name, Path.GetFileName(sReqPath), pack.Note));
                        }
                    }
                }
            }
            return state;
        }

        /// <summary>
        /// Reads Pohoda's error log when it exists, backs it up, parses it and deletes it. Any
        /// exception while reading is swallowed, leaving pack null so that nothing is reported.
        /// </summary>
        private void AnalyzeLoginAndOtherErrors(String sLogFileName)
        {
            ResponsePack pack = null;
            try
            {
                if (File.Exists(sLogFileName))
                {
                    LogManager.BackupFile(BackupFolder.Miscellaneously, sLogFileName);
                    pack = ResponseParser.Parse(sLogFileName);
                    File.Delete(sLogFileName);
                }
            }
            catch
            {
            }
            if (pack != null && !pack.IsValid())
            {
                List<ErrorDescribe> errors = pack.GetErrors();
                foreach (ErrorDescribe d in errors)
                {
                    // This single message, compared in lower case, is left out of the error log;
                    // all other error descriptions are logged.
                    if(d.Describe.ToLower() != "nebyl nalezen žádný soubor pro zpracování.")
                        LogManager.DataProviderMessage(MessageType.Error, String.Format("Chyba při přihlášení : {0}", d.Describe));
                }
                // The run is aborted only when the login failure is the sole error; if other
                // errors come with it, they are just logged. The exception reaches the catch in
                // Select or Update.
                if (errors.Count == 1 && errors[0].Describe.Contains("Nepodařilo se přihlásit"))
                    throw new DataProviderException(errors[0].Describe);
            }
        }

        private void GenerateIniFile(Channel channel)
        {
            debugMessage("starting GenerateIniFile");

            // The binding must carry a parameter with identifier "ini"; its value is the path the
            // INI file is written to.
            Parameter param = channel.Binding.GetParameterByIdentifier("ini");
            if (param == null)
            {
                debugMessage("V konfiguraci datoveho konektoru nebyl specifikovan INI soubor");
                throw new DataConnectorException("V konfiguraci datového konektoru nebyl specifikován INI soubor.");
            }
            String sFilePath = param.Value;

            try
            {
                IniFileHelper file = new IniFileHelper();
                foreach (Metadata metadata in channel.Binding.Metadata)
                {
                    // Each binding metadata item becomes a key in the [XML] section with its value
                    // wrapped in double quotes; for example, Name "user" with Value abc gives
                    // user="abc".
                    file.TrySetValue(@"[XML]", metadata.Name, String.Format(@"""{0}""", metadata.Value)); // upravceny login, ma tam byt s uvozovkami
                }
                // The file is saved in the Windows-1250 code page.
                file.SaveAs(sFilePath, Encoding.GetEncoding(1250));
                LogManager.DataProviderMessage(MessageType.Info, String.Format("Vygenerován INI soubor {0}.", sFilePath));
                LogManager.BackupFile(BackupFolder.Miscellaneously, sFilePath);
                debugMessage(String.Format("Vygenerován INI soubor {0}.", sFilePath));
            }
            catch (Exception e)
            {
                debugMessage(String.Format("Error v GenerateIniFile: '{0}', path='{1}'", e.Message, sFilePath));
                // Any failure is wrapped with the target path, and the original exception is kept
                // as the inner exception.
                throw new DataConnectorException(String.Format("Nepovedlo se vygenerovat INI soubor {0} pro aplikaci Pohoda.", sFilePath), e);
            }
        }

        private List<String> GenerateRequests(String requestsFolder, IEnumerable<ExchangeEntity> entites)
        {
            debugMessage(String.Format("starting GenerateRequest, requestsFolder='{0}'", requestsFolder));
            List<String> requestFileNames = new List<String>();
            XsltArgumentList args = new XsltArgumentList();
            // One extension object, registered as "xslExtension", is shared by all stylesheets.
            // Its Mode and EntitesName are reset per entity before that entity's parameters are
            // rendered, so stylesheet calls see the current entity.
            PohodaXslExtension extension = new PohodaXslExtension(Configuration, RelationDatabase);
            args.AddExtensionObject("xslExtension", extension);

            var loadedStylesheet = new XslCompiledTransform();

            foreach (ExchangeEntity entity in entites)
            {
                extension.Mode = entity.Mode;
                extension.EntitesName = entity.Name;
                foreach (QueryParameter parameter in entity.Exchange.Parameters)
                {
                    try
                    {
                        // Each parameter value names both an embedded stylesheet and the output
                        // file. For example, value X loads resource
                        // Quaretix.InShop.PohodaConnectors.Requests.X.xslt and writes X.xml into
                        // requestsFolder. If the resource is absent, the null stream makes
                        // XmlReader.Create throw.
                        using (Stream data = Assembly.GetExecutingAssembly().GetManifestResourceStream(String.Format("Quaretix.InShop.PohodaConnectors.Requests.{0}.xslt", parameter.Value)))
                        using (XmlReader reader = XmlReader.Create(data))
                        {
                            // The same XslCompiledTransform is reloaded for every parameter. The
                            // XsltSettings arguments enable the document() function and embedded
                            // script.
                            loadedStylesheet.Load(reader, new XsltSettings(true, true), new XmlUrlResolver());
                            String sResultXmlFilePath = Path.Combine(requestsFolder, String.Format("{0}.xml", parameter.Value));
                            using (XmlWriter writer = XmlWriter.Create(sResultXmlFilePath))
                            {
                                // The input is an empty document, so the request content comes
                                // from the stylesheet and the extension object alone.
                                loadedStylesheet.Transform(new XmlDocument().CreateNavigator(), args, writer);
                                requestFileNames.Add(String.Format("{0}.xml", parameter.Value));
                            }
                            LogManager.BackupFile(BackupFolder.Miscellaneously, sResultXmlFilePath);
                            debugMessage(String.Format("Vygenerovan pozadavek jako soubor '{0}'", sResultXmlFilePath));
                            LogManager.DataProviderMessage(MessageType.Info, String.Format("Vygenerovan požadavek jako soubor {0}.", sResultXmlFilePath));
                        }

                    }
                    catch (Exception e)
                    {
                        // The first failing parameter stops generation for all remaining entities;
                        // files already written stay on disk.
                        throw new DataConnectorException(String.Format("V konfiguraci entity {0} není buď uveden žádný parametr, nebo je jeho hodnota špatná.", entity.Name), e);
                    }
                }
            }

            // The list holds file names only, not full paths.
            return requestFileNames;
        }

        #endregion Methods
    }
}
