using System;
using System.Collections.Generic;

using System.IO;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Configurations;

using Quaretix.InShop.DataConnectors.Log.File;
using System.Xml.Xsl;
using Quaretix.InShop.DataConnectors.Exceptions;
using System.Threading;

using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.DataConnectors.Log
{
    /// <summary>
    /// Static run log: one protocol at a time per process, shared by all threads without locking.
    /// </summary>
    public static class LogManager
    {
        public const string LogProtocol = "LogProtocol.xml";

        /// <summary>
        /// Slouží k určení, zda se daný proces aktuálně loguje.
        /// </summary>
        private static bool logProcess = false;

        /// <summary>
        /// Definuje základní informace protokolu.
        /// </summary>
        private static File.LogProtocol logProtocol;

        private static LogService logService;
        private static TransformSection actualTransform;

        public delegate void LogManagerEventHandler(LogManagerEventArgs e);

        public static event LogManagerEventHandler LogStart;
        public static event LogManagerEventHandler LogFinish;

        /// <summary>
        /// Zahájí proces logování exchange.
        /// </summary>
        /// <param name="action">Akce exchangeentity</param>
        /// <param name="setting">Konfigurace exchangu</param>
        /// <param name="exchangeEntites">Exchange entity</param>
        /// <param name="dataStore">Zástupce data store</param>
        /// <param name="invokeInfo">Informace, který rozhraní je init</param>
        internal static void Start(Action action, Configuration setting, IEnumerable<ExchangeEntity> exchangeEntites,
            DataStoreInfo dataStore, ExchangeInvokeInfo invokeInfo)
        {
            Start(action, setting, exchangeEntites, dataStore, invokeInfo, false);
        }

        /// <summary>
        /// Zahájí proces logování exchange.
        /// </summary>
        /// <param name="action">Akce exchangeentity</param>
        /// <param name="setting">Konfigurace exchangu</param>
        /// <param name="exchangeEntites">Exchange entity</param>
        /// <param name="dataStore">Zástupce data store</param>
        /// <param name="invokeInfo">Informace, který rozhraní je init</param>
        /// <param name="canContinue">Určuje, zda se při již probíhajícím logování pokračuje bez vyhození výjimky.</param>
        internal static void Start(Action action, Configuration setting, IEnumerable<ExchangeEntity> exchangeEntites, 
            DataStoreInfo dataStore, ExchangeInvokeInfo invokeInfo, bool canContinue)
        {
            // A second start while logging throws unless canContinue, in which case it keeps the
            // running protocol and ignores the new arguments.
            if (logProcess)
            {
                if(!canContinue)
                    throw new DataConnectorException("Logování je aktuálně používané někým jiným. Pro ukončení logování je zapotřebí zavolat metodu Finish.");
            }
            else
            {
                try
                {
                    // With logging disabled nothing is set up, so every later log call returns
                    // early.
                    if (!setting.LogService.IsEnable)
                        return;

                    // Inicializování protokolu, který slouží pro logování.
                    logProtocol = new File.LogProtocol();

                    // Inicializace hlavičky.
                    logProtocol.Header.Action = action;
                    // Local time is used for the header start and end.
                    logProtocol.Header.Start = DateTime.Now;

                    if(dataStore != null)
                        logProtocol.Header.DataStore = dataStore;

                    if(invokeInfo != null)
						logProtocol.Header.InvokeInfo = invokeInfo;

                    // Naplnění informací o nastavených entitách.
                    foreach (var e in exchangeEntites)
                        logProtocol.Header.ExchangeEntityInfos.Add(new ExchangeEntityInfo(e.Name, e.Mode));

                    logService = setting.LogService;

                    // Pokud není nastavena tak nastavit defaultní složku logu.
                    if ((logService.CurrentFolder == logService.Folder) || (string.IsNullOrEmpty(logService.CurrentFolder)))
                        logService.CurrentFolder = System.IO.Path.Combine(logService.Folder, System.DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));

                    // Set before creating folders so BackupFile below works; the catch block
                    // resets it if anything fails.
                    logProcess = true;

                    // Pokud folder neexistuje vytvořit jej.
                    if (!Directory.Exists(logService.CurrentFolder))
                        Directory.CreateDirectory(logService.CurrentFolder);

                    // One subfolder per BackupFolder name is created before the configuration file
                    // is copied into Miscellaneously.
                    if (logService.Backup.IsEnable)
                    {
                        // Vytvoření složek pro log.
                        foreach (var folder in Enum.GetNames(typeof(Quaretix.InShop.DataConnectors.Log.BackupFolder)))
                        {
                            Directory.CreateDirectory(System.IO.Path.Combine(logService.CurrentFolder, folder));
                        }

                        // Záloha konfiguračního souboru.
                        BackupFile(Quaretix.InShop.DataConnectors.Log.BackupFolder.Miscellaneously, setting.Path);
                    }
                    
                    OnLogStart(new LogManagerEventArgs
                    {
                        Action = action,
                        LogFolder = logService.CurrentFolder
                    });
                }
                catch(Exception e)
                {
                    logProcess = false;
                    // Rethrowing with throw e resets the stack trace to this method.
                    throw e;
                }
            }             
        }
        
        /// <summary>
        /// Ukončí proces logování exchange.
        /// </summary>
        /// <param name="completeState">Proces dokončení</param>
        /// <param name="exchangeEntites">Kolekce entity</param>
        public static void Finish(States completeState, IEnumerable<ExchangeEntity> exchangeEntites)
        {
            // Cleared first, so log calls made from here on, including from LogFinish handlers,
            // are ignored.
            logProcess = false;

            // Bez log services nemá cenu v logování pokračovat
            if (logService == null || !logService.IsEnable)
                return;

            // The protocol is written to the current log folder under the fixed LogProtocol file
            // name.
            string logFile = System.IO.Path.Combine(logService.CurrentFolder, LogProtocol);

            try
            {
                // Doplnění informací do hlavičky.
                logProtocol.Header.End = System.DateTime.Now;
                logProtocol.Header.ResultState = completeState;

                // Records for the same table key from all entities and transfers are merged into
                // one table entry.
                if (exchangeEntites != null)
                {
                    // Přidání statistik přenosu
                    var transferRecordTables = new Dictionary<string, TransferRecordTable>();

                    foreach (ExchangeEntity ee in exchangeEntites)
                        foreach (var transfer in ee.Transfers)
                            foreach (var tableTransferRecords in transfer.TransferRecords)
                            {
                                // inicializace slovníku
                                if (!transferRecordTables.ContainsKey(tableTransferRecords.Key))
                                    transferRecordTables.Add(tableTransferRecords.Key, new TransferRecordTable(tableTransferRecords.Key, new List<TransferRecord>()));

                                // Nacházejí se zde i null hodnoty proto ohlídat kvuli vyjimce
                                if (tableTransferRecords.Value != null && tableTransferRecords.Value.Count > 0)
                                    transferRecordTables[tableTransferRecords.Key].TransferRecords.AddRange(tableTransferRecords.Value);
                            }

                    // Kontrola stavů TransferRecords výstupu
                    foreach (var tableTransferRecords in transferRecordTables.Values)
                    {
                        tableTransferRecords.Count = tableTransferRecords.TransferRecords.Count;
                        // Everything not Success counts as unsuccessful, warnings included.
                        tableTransferRecords.Unsuccess = tableTransferRecords.TransferRecords.FindAll(tr => tr.TransferState != States.Success).Count;

                        logProtocol.Header.TransferRecordTables.Add(tableTransferRecords);
                    }
                }
                    
                // Vyhodnotí, zda se log nachází ve správném stavu.
                if (completeState == States.Success)
                {
                    // Pokud je nastak Success a je nalezen Eror musí se to opravit na WithErrors stav. U warningu je stav portvrzeni (SuccessWithWarnings)
                    if (logProtocol.HasErrors)
                    {
                        logProtocol.Header.ResultState = States.WithErrors;
                    }
                    else if (logProtocol.HasWarnings)
                    {
                        logProtocol.Header.ResultState = States.SuccessWithWarnings;
                    }
                }
                    
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(File.LogProtocol));
                // Any failure while writing the protocol is swallowed, so Finish still raises
                // LogFinish.
                using (Stream fs = System.IO.File.Create(logFile))
                {
                    xmlSerializer.Serialize(fs, logProtocol);
                }
            }
            catch
            { }

            LogManagerEventArgs e = new LogManagerEventArgs();

            // Reads logProtocol after the guard, so Finish assumes Start created it for the
            // current logService.
            e.Action = logProtocol.Header.Action;
            e.LogFolder = logService.CurrentFolder;
            e.LogProtocolPath = logFile;
            e.CompleteState = completeState;

            // Clearing the state lets the next Start begin a fresh protocol.
            actualTransform = null;
            logService = null;
            logProtocol = null;

            // Vyvolání události o ukončení logování
            OnLogFinish(e);
        }

        /// <summary>
        /// Umožňuje načtení protokolu ze souboru.
        /// </summary>
        /// <param name="file">Cesta k souboru</param>
        /// <returns>Instance třídy <see cref="File.LogProtocol"/></returns>
        public static File.LogProtocol Load(string file)
        {
            File.LogProtocol logProtocol = null;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(File.LogProtocol));
            // Opens the file for read and write access, so a read-only log file cannot be loaded.
            using (Stream fs = System.IO.File.Open(file, FileMode.Open))
            {
                logProtocol = (File.LogProtocol)xmlSerializer.Deserialize(fs);
            }
            return logProtocol;
        }
        /// <summary>
        /// Přidá do výchozí složky záznam o chybě nebo informační text, který identifikuje vlastní zdrojové data.
        /// </summary>
        /// <param name="type">Typ záznamu</param>
        /// <param name="message">Text, který bude v záznamu uložen</param>
        public static void DataProviderMessage(MessageType type, string message)
        {
            DataProviderMessage(type, message, null);
        }

        public static void DataProviderMessage(MessageType type, string message, Exception error)
        {
            // Messages outside a running log are dropped silently.
            if (!logProcess) return;
            logProtocol.DataProviderSection.Messages.Add(new Message(type, message, error));
        }

        /// <summary>
        /// Přidá do ve výchozí složce záznam o chybě nebo informační text.
        /// </summary>
        /// <param name="type">Typ záznamu</param>
        /// <param name="message">Text, který bude v záznamu uložen</param>
        public static void LogMessage(MessageType type, string message)
        {
            LogMessage(type, message, null);
        }

        /// <summary>
        /// Přidá do ve výchozí složce informaci o exchange entitě.
        /// </summary>
        /// <param name="item">Informace o exchange entitě</param>
		public static void AddExchangeEntityInfo(ExchangeEntityInfo item)
        {
            // Only adds an entity whose name and mode pair is not already listed.
            if (!logProcess) return;

			bool itemExist = false;

            foreach (ExchangeEntityInfo existsItem in logProtocol.Header.ExchangeEntityInfos)
			{
                if (existsItem.Name == item.Name && existsItem.Mode == item.Mode)
				{
					itemExist = true;
					break;
				}
			}

			if (!itemExist)
                logProtocol.Header.ExchangeEntityInfos.Add(item);
        }

        /// <summary>
        /// Přidá do ve výchozí složce záznam o chybě nebo informační text.
        /// </summary>
        /// <param name="type">Typ záznamu</param>
        /// <param name="message">Text, který bude v záznamu uložen</param>
        /// <param name="error">Objekt <see cref="Exception"/> representující konkrétní chybu</param>
        public static void LogMessage(MessageType type, string message, Exception error)
        {
            if (!logProcess) return;
            logProtocol.Header.Messages.Add(new Message(type, message, error));
        }

        /// <summary>
        /// Zaloguje XSLT transformaci.
        /// </summary>
        /// <param name="sourceDataFile">Vstupní datový soubor</param>
        /// <param name="styleSheet">XSLT soubor</param>
        /// <param name="targetDataFile">Výstupní datový soubor</param>
        public static void Transform(string sourceDataFile, string styleSheet, string targetDataFile)
        {
            if (!logProcess) return;
            // Later TransformMessage calls attach to this transformation until another one starts
            // or Finish clears it.
            actualTransform = new TransformSection();
            actualTransform.SourceDataFile = sourceDataFile;
            actualTransform.StyleSheet = styleSheet;
            actualTransform.TargetDataFile = targetDataFile;
            logProtocol.TransformSection.Add(actualTransform);
        }

        public static void TransformMessage(string message)
        {
            TransformMessage(MessageType.Info, message, null);
        }

        public static void TransformMessage(MessageType type, string message)
        {
            TransformMessage(type, message, null);
        }

        /// <summary>
        /// Přidá do ve výchozí složce záznam o chybě nebo informační text.
        /// </summary>
        /// <param name="type">Typ záznamu</param>
        /// <param name="message">Text, který bude v záznamu uložen</param>
        /// <param name="error">Objekt <see cref="Exception"/> representující konkrétní chybu</param>
        public static void TransformMessage(MessageType type, string message, Exception error)
        {
            if (!logProcess) return;
            // Pokud není připojena transformace založit jí
            if (actualTransform == null) Transform(string.Empty, string.Empty, string.Empty);
            actualTransform.Messages.Add(new Message(type, message, error));
        }

        /// <summary>
        /// Zálohuje daný soubor do zvolené složky. Toto je vhodné zavolat až po ukončení manipulace se souborem.
        /// </summary>
        /// <param name="backupFolder">Ve které složce se zálohuje soubor.</param>
        /// <param name="file">Umístění zálohovaného souboru</param>
        public static void BackupFile(BackupFolder backupFolder, string file)
        {
            if (!logProcess) return;
            // The copy keeps the source file name inside the chosen backup subfolder and
            // overwrites an earlier copy.
            TryBackupFile(file, System.IO.Path.Combine(Path.Combine(logService.CurrentFolder, backupFolder.ToString()), new FileInfo(file).Name));
        }

        private static void TryBackupFile(string sourceFileName, string destFileName)
        {
            if (!logProcess || !logService.Backup.IsEnable) return;
            int attempt = 0;
            System.Exception ex = null;

            // Pokud se nepovede soubor zkopírovat, zkusí to znovu podle počtu pokusů v konfiguraci, pokaždé s vyčkáním v závislosti na konfiguraci.
            while (attempt++ < logService.Backup.Attempt)
            {
                if (attempt > 1)
                    Thread.Sleep(logService.Backup.StayTime);

                try
                {
                    System.IO.File.Copy(sourceFileName, destFileName, true);
                }
                catch (Exception e)
                {
                    ex = e;
                    continue;
                }

                return;
            }

            // Only reached when every attempt failed; the failure becomes a warning, so a
            // successful run ends as SuccessWithWarnings.
            logProtocol.Header.Messages.Add(new Message(MessageType.Warning, string.Format("Záloha souboru {0} do {1} se nezdařila. {2}", sourceFileName, destFileName, ex.Message)));
        }

        private static void OnLogStart(LogManagerEventArgs e)
        {
            // Copied to a local so a handler removed on another thread cannot cause a null call.
            LogManagerEventHandler handler = LogManager.LogStart;
            if (handler != null)
                handler(e);
        }

        private static void OnLogFinish(LogManagerEventArgs e)
        {
            LogManagerEventHandler handler = LogManager.LogFinish;
            if (handler != null)
                handler(e);
        }
    }
}
