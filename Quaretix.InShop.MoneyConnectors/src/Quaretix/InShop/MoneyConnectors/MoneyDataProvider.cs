/*
 * Runs the data exchange with the Money application for one channel and interprets what it leaves
 * behind. Select empties the working folders and then either copies the configured export files or
 * runs the application. It then checks that the expected export files exist and reports through
 * the select events. Update runs the application, reads the XML reports from the log folder,
 * writes a state and message onto each matching transfer record, and checks that the imported
 * files are gone. CheckFiles lets both checks take paths with a wildcard in the file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.Utils;

namespace Quaretix.InShop.MoneyConnectors
{
    internal class MoneyDataProvider : ProcessDataProvider
    {
        public MoneyDataProvider(Configuration configuration, IRelationDatabase relationDatabase) : base(configuration, relationDatabase) { }

        /// <summary>
        /// The state passed to OnSelectCompleted stays Undefine unless every step succeeds. After
        /// an exception, OnSelectFailed is raised and OnSelectCompleted still follows, with
        /// Undefine.
        /// </summary>
        public override void Select(Channel channel)
        {
            States completed = States.Undefine;

            try
            {
                // The export folder and the folder of the shop's files are emptied first, so files
                // from an earlier run can neither pass the check below nor reach the shop.
                channel.Locations.SourceDataLocation.TryClear();
                channel.Locations.TargetDataLocation.TryClear();
                // Whichever branch runs, the same existence check follows.
                if (Configuration.PreferenceWraper.ImportDataFromFiles)
                {
                    CopyFiles(channel.Locations);
                }
                else   //pokud jsou import a export prováděny přímo z datových souborů v InShopu, nevyvolá se navenek ISPC
                {
                    CallApplication(channel.Binding, channel.Entites);
                }

                //kontrola výstupa ISPC
                if (!CheckFiles(CheckFilesMethod.Exists, GetSourceDataFiles(channel, channel.Entites)))
                    throw new Quaretix.InShop.DataConnectors.Exceptions.DataProviderException("Aplikace Money nevyexportovala požadované datové soubory.");

                completed = AnalyzeSelectResult(channel);
            }
            catch (Exception ex)
            {                
                OnSelectFailed(new Quaretix.InShop.DataConnectors.EventArgs<Exception>(ex));
            }

            OnSelectCompleted(new Quaretix.InShop.DataConnectors.EventArgs<States>(completed));
        }



        /// <summary>
        /// Zkopíruje exportované soubory do adresáře data (kam se potom odkazuje v parametrech programu).
        /// </summary>
        /// <param name="loc"></param>
        protected void CopyFiles(Locations loc)
        {
            // A null or empty source path is skipped, and an existing target is overwritten. The
            // targets get fixed names in the trimmed SourceDataLocation, whatever the sources were
            // called.
            if (!string.IsNullOrEmpty(loc.SourceFileCustomerData))
            {
                System.IO.File.Copy(loc.SourceFileCustomerData, System.IO.Path.Combine(loc.SourceDataLocation.Trim(), "Adresar.xml"), true);
            }
            if (!string.IsNullOrEmpty(loc.SourceFileOrderData))
            {
                System.IO.File.Copy(loc.SourceFileOrderData, System.IO.Path.Combine(loc.SourceDataLocation.Trim(), "Objednavky.xml"), true);
            }
            if (!string.IsNullOrEmpty(loc.SourceFileProductData))
            {
                System.IO.File.Copy(loc.SourceFileProductData, System.IO.Path.Combine(loc.SourceDataLocation.Trim(), "Zasoby.xml"), true);
            }
        }

        /// <summary>
        /// OnUpdateCompleted is raised only when the run passes the final check. Any exception,
        /// including the one below, raises OnUpdateFailed alone.
        /// </summary>
        public override void Update(Channel channel)
        {
            States completed = States.Undefine;

            try
            {
                //spuštění aplikace
                CallApplication(channel.Binding, channel.Entites);

                //analýza výsledky - porovnání výstupních souborů s tím, co se mělo importovat - analýza XML dokumentů
                completed = AnalyzeUpdateResult(channel);

                //kontrola
                if (!CheckFiles(CheckFilesMethod.NotExists, GetTargetDataFiles(channel, channel.Entites)))
                {
                    // Reached when a target file is still present after the run. This state is
                    // set, but the throw sends control to OnUpdateFailed instead.
                    completed = States.WithErrors;
                    throw new Quaretix.InShop.DataConnectors.Exceptions.DataProviderException("Aplikace Money nenaimportovala požadované datové soubory.");
                }
                OnUpdateCompleted(new Quaretix.InShop.DataConnectors.EventArgs<States>(completed));
            }
            catch (Exception ex) 
            {
                OnUpdateFailed(new Quaretix.InShop.DataConnectors.EventArgs<Exception>(ex)); 
            }
        }

        protected override States AnalyzeSelectResult(Channel channel)
        {
            //zatím není známo, jestli se při selectu sejde něco, co je třeba ohlásit
            return States.Success;
        }

        /// <summary>
        /// Returns Undefine when the log folder is missing. Otherwise it starts from Success, and
        /// each report can lower that state.
        /// </summary>
        protected override States AnalyzeUpdateResult(Channel channel)
        {
            States state = States.Undefine;

            //smaže log soubor, zachová zálohu
            string logFilePath = channel.Binding.GetMetadata(MetadataTypes.LogFile).Value;
            if (System.IO.File.Exists(logFilePath))
            {
                Quaretix.InShop.DataConnectors.Log.LogManager.BackupFile(BackupFolder.Miscellaneously, logFilePath);
                logFilePath.TryDelete();
            }

            //kontrola všech souborů, které jsou uvedeny v parametru Import s výstupními výsledky
            string resultsDirectory = channel.Binding.GetMetadata(MetadataTypes.LogFolder).Value;
            if (System.IO.Directory.Exists(resultsDirectory))
            {
                state = States.Success;
                string[] files = System.IO.Directory.GetFiles(resultsDirectory, "*.xml");
                foreach (string filePath in files)
                {
                    Quaretix.InShop.DataConnectors.Log.LogManager.BackupFile(BackupFolder.Miscellaneously, filePath);

                    try
                    {
                        // analýza xml
                        XPathDocument resultDoc;
                        // DTD processing is ignored and no resolver is set, so a report cannot
                        // make the parser load external entities.
                        using (var stream = System.IO.File.OpenRead(filePath))
                        using (var reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                        {
                            resultDoc = new XPathDocument(reader);
                        }
                        XPathNavigator resultNav = resultDoc.CreateNavigator();

                        // Once Failed is set it is kept for later files. A FatalError status in any
                        // report sets it; an Error status (a record Money refused) makes the run
                        // WithErrors.
                        string status = resultNav.SelectSingleNode("/MoneyReport/Status").Value;
                        // For example, reports with statuses Error, FatalError and Ok, in that
                        // order, give WithErrors, Failed, Failed. Any other status keeps the
                        // previous value.
                        state = (state == States.Failed) ? state : (status == "FatalError") ? States.Failed : (status == "Error") ? States.WithErrors : state; //chybové stavy
                        // A report with no child under MoneyReport ends the whole analysis here.
                        // The later reports and the folder cleanup below are skipped.
                        XPathNavigator Data = resultNav.SelectSingleNode("/MoneyReport/*[last()]");
                        if (Data == null)
                            return state;

                        // Only SeznamObjPrij is read as orders. Any other last element is read as
                        // a list of customers.
                        string dataType = (Data.Name == "SeznamObjPrij") ? "Orders" : "Customers";

                        //zpracování objednávek nebo adresáře
                        States tempState = States.Undefine;
                        TransferRecord record = null;
                        XPathNodeIterator nodes = resultNav.Select("/MoneyReport/*[last()]/*");
                        if (nodes == null)
                            return state;
                        foreach (XPathNavigator node in nodes)
                        {
                            bool isOrder = dataType == "Orders";
                                
                            var statNode = node.SelectSingleNode("Status");
                            if (statNode == null)
                                continue;

                            // A Status containing Error anywhere, such as Error or FatalError,
                            // marks the record WithErrors. Anything else is Success.
                            tempState = statNode.Value.Contains("Error") ? States.WithErrors : States.Success;

                            //vyhledám příslušný záznam v InShop IDs a zapíšu stav a zprávu
                            record = null;
                            var id = node.SelectSingleNode("Reference/ID[2]");
                            if (id == null)
                                continue;
                            string externalId = id.Value;
                            // A record Money refused before reading the shop's reference (an order
                            // without its number) names no transfer record.
                            if (string.IsNullOrEmpty(externalId))
                                continue;
                            // Orders are matched by name and customers by external ID. The search
                            // stops at the first record found across all entities and their
                            // transfers.
                            foreach (var entity in channel.Entites)
                            {
                                foreach (var transfer in entity.Transfers)
                                {
                                    if (isOrder)
                                        record = transfer.GetTransferRecordByName(externalId, dataType);
                                    else  //Contacts
                                        record = transfer.GetTransferRecordByExternalID(externalId, dataType);
                                    if (record != null)
                                        break;
                                }
                                if (record != null)
                                    break;
                            }
                            if (record != null)
                            {
                                record.TransferState = tempState;
                                if (tempState == States.WithErrors)
                                {
                                    // The first ErrorDescription found is used, looking under
                                    // ErrorInfo and then under Osoba/ErrorInfo. If neither exists,
                                    // Message is left as it was.
                                    var errInfo = node.SelectSingleNode("ErrorInfo/ErrorDescription");
                                    if (errInfo != null)
                                        record.Message = errInfo.Value;
                                    else
                                    {
                                        errInfo = node.SelectSingleNode("Osoba/ErrorInfo/ErrorDescription");
                                        if (errInfo != null)
                                            record.Message = errInfo.Value;
                                    }
                                }
                                else //pokud je stav Ok, updatuje se čas posledního úspěšného přenosu
                                {
                                    RelationDatabase.UpdateLastTransferTime(record.InShopID, record.ExternalID, record.Table, DateTime.Now);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // This also covers a report without a Status element, where
                        // SelectSingleNode returns null and .Value throws. The overall state, even
                        // Failed, drops to Undefine, and later reports continue from there.
                        state = States.Undefine;
                        Quaretix.InShop.DataConnectors.Log.LogManager.LogMessage(MessageType.Error, "Analýza výsledku: " + ex.Message, ex);
                    }
                }

                // Every report was backed up inside the loop, so the folder can be emptied before
                // the next run.
                resultsDirectory.TryClear();
            }
            return state;
        }

        /// <summary>
        /// A path with * is replaced by its first matching file. When nothing matches, the method
        /// returns at once, false for Exists and true for NotExists, without checking the remaining
        /// paths. Other paths go to the base check unchanged.
        /// </summary>
        protected override bool CheckFiles(CheckFilesMethod method, IEnumerable<string> files)
        {
            List<string> newFiles = new List<string>();
            foreach (var path in files)
            {
                if (path.Contains("*"))
                {
                    // The path is split at its last backslash: C:\Money\Export\Zasoby*.xml gives
                    // C:\Money\Export and Zasoby*.xml. A wildcard path without a backslash makes
                    // index -1, and Substring throws.
                    var index = path.LastIndexOf('\\');
                    var directoryPath = path.Substring(0, index);
                    var filePath = path.Substring(index + 1);

                    System.IO.FileInfo[] existingFiles = new System.IO.DirectoryInfo(directoryPath).GetFiles(filePath);
                    if (existingFiles.Length == 0)
                    {
                        return (method == CheckFilesMethod.Exists) ? false : true;
                    }
                    newFiles.Add(existingFiles[0].FullName);
                }
                else
                    newFiles.Add(path);
            }

            return base.CheckFiles(method, newFiles);
        }
    }
}
