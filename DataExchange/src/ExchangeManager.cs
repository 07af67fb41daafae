/*
 * Runs one data exchange as an ordered list of actions. Perform builds the list either for the
 * ImportFromInShop3 mode or from the transfer flags of a .OSF batch file. It runs the list while
 * relaying the list's start, finish and progress events, then merges every action's protocol files
 * into one joined log and copies that log to the per-mode protocol path. Outside ImportFromInShop3
 * mode, Run writes the exchange status ini and the customer report, and EvaluateResults writes
 * them again from the list's results. RunWithoutResult wraps Run and turns exceptions into an
 * ERROR result plus an Exception event. Cancellation reaches the action list once that list
 * exists.
 */
using System;
using System.Linq;
using System.Text;
using Quaretix.InShop.Utils;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace Quaretix.InShop.DataExchange
{
    public class ExchangeManager : ProcessingObjectWithState
    {
        protected ExchangeParams _Params;
        protected ExchangeFileNames _FileNames;
        protected Control _ParentControl;
        protected ProcessingEntitiesList<ExchangeAction_Base> _Actions;
        protected ExecutorsManager _ExecutorsManager;
        protected DataExchangeSettings _Settings;
        /// <summary>
        /// Set by the FireStarted and FireFinished overrides, so RunWithoutResult can tell which
        /// lifecycle events already went out before an exception.
        /// </summary>
        protected bool _StartedFired;
        protected bool _FinishedFired;

        /// <summary>
        /// Starts as a fresh instance so that Run can write the status files before any action has
        /// reported; EvaluateResults replaces it with the action list's results.
        /// </summary>
        protected ExchangeStatusItemsResults _ExchangeStatusResults = new ExchangeStatusItemsResults();
        
        public event EventHandler<Exception_EventArgs> Exception;
        public event EventHandler<ActionListCreated_EventArgs> ActionListCreated;
        public event EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>> ActionStarted;
        public event EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>> ActionFinished;

        /// <summary>
        /// Exposed through ProtocolFileName; JoinProtocols leaves it either as the joined log path
        /// or as an empty string.
        /// </summary>
        protected string _ProtocolFileName;
        /// <summary>
        /// Taken from the parameters. Any file already at this path is deleted at the start of
        /// Perform, and the joined log is copied here at the end.
        /// </summary>
        protected string _ProtocolFileNameByMode;

        /// <summary>
        /// Stores the collaborators as given and publishes the text form of the parameters in
        /// DataExchangeInfo; the protocol path starts empty.
        /// </summary>
        public ExchangeManager(ExchangeParams Params, DataExchangeSettings Settings
            , ExchangeFileNames FileNames, ExecutorsManager ExecutorsManager)
        {
            _Params = Params;
            _Settings = Settings;
            _FileNames = FileNames;
            _ExecutorsManager = ExecutorsManager;
            _ProtocolFileName = "";
            _ProtocolFileNameByMode = Params.ProtocolFileNameByMode;
            DataExchangeInfo.ExchangeParameters = Params.ToString();
        }

        /// <summary>
        /// Reaches the base only when an action list exists. Before that, Perform checks Cancelling
        /// itself and calls the base handler directly.
        /// </summary>
        protected override void HandleCancelRequest()
        {
            if (_Actions != null)
            {
                _Actions.Cancel();
                base.HandleCancelRequest();
            }
        }
        /// <summary>
        /// Records the request in the base, then forwards it straight away to the action list
        /// through HandleCancelRequest.
        /// </summary>
        protected override void SetCancelRequest()
        {
            base.SetCancelRequest();
            HandleCancelRequest();
        }
        public string ProtocolFileName
        {
            get { return _ProtocolFileName; }
        }
        /// <summary>
        /// Never returns a value or rethrows; a failure is visible only through _Result and the
        /// Exception event.
        /// </summary>
        public void RunWithoutResult()
        {
            try
            {
                // When the user declines to continue, the result is set to ERROR and the exception
                // is reported with UnknownException set to true.
                Run();
            }
            catch (UserDisapprovedContinuingException E) { _Result = EntityProcessingResult.ERROR; FireException(E, true); }
            catch (Exception E) 
            {
                // Started is fired first if the failure came before processing began, so listeners
                // get Started before the Exception event.
                if (!_StartedFired)
                    FireStarted();
                _Result = EntityProcessingResult.ERROR; 
                // UnknownException is false only for UserMessageException types such as
                // CustomException, whose text is meant for the user.
                FireException(E, !(E is UserMessageException));
                // Finished follows only if Started went out and Finished has not been fired yet,
                // which keeps the pair balanced without a repeat.
                if (_StartedFired && !_FinishedFired)
                    FireFinished();
            }
        }
        /// <summary>
        /// Stamps the local start time before the base marks the object as RUNNING.
        /// </summary>
        protected override bool StartProcessing()
        {
            DataExchangeInfo.Started = DateTime.Now;
            return base.StartProcessing();
        }
        /// <summary>
        /// Stamps the finish time before the base publishes the final state and result.
        /// </summary>
        protected override void FinishProcessing()
        {
            DataExchangeInfo.Finished = DateTime.Now;
            base.FinishProcessing();
        }
        /// <summary>
        /// Prefills the import form from _Settings and returns true only on OK, after copying the
        /// path, shop key, three import flags and import mode back. IgnoreDesignerVersionCheck goes
        /// to the form but is not read back. The form is disposed on both paths.
        /// </summary>
        protected bool ShowImportFromInshop3SettingsDialog()
        {
            frmSelectInShop3Dir frmSelectInShop3Dir = new frmSelectInShop3Dir();
            frmSelectInShop3Dir.DesignerPath = _Settings.SelectedDesignerPath;
            frmSelectInShop3Dir.ShopKey = _Settings.SelectedShopKey;
            frmSelectInShop3Dir.ImportCatalogue = _Settings.ImportCatalogue;
            frmSelectInShop3Dir.ImportCustomers = _Settings.ImportCustomers;
            frmSelectInShop3Dir.ImportOrders = _Settings.ImportOrders;
            frmSelectInShop3Dir.ImportMode = _Settings.ImportMode;
            frmSelectInShop3Dir.IgnoreDesignerVersionCheck = _Settings.IgnoreDesignerVersionCheck;
           
            System.Windows.Forms.DialogResult result = frmSelectInShop3Dir.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                _Settings.SelectedDesignerPath = frmSelectInShop3Dir.DesignerPath;
                _Settings.SelectedShopKey = frmSelectInShop3Dir.ShopKey;
                _Settings.ImportCatalogue = frmSelectInShop3Dir.ImportCatalogue;
                _Settings.ImportCustomers = frmSelectInShop3Dir.ImportCustomers;
                _Settings.ImportOrders = frmSelectInShop3Dir.ImportOrders;
                _Settings.ImportMode = frmSelectInShop3Dir.ImportMode;
                frmSelectInShop3Dir.Dispose();
                return true;
            }
            else
            {
                frmSelectInShop3Dir.Dispose();
                return false;
            }
        }
        /// <summary>
        /// Writes a PROTOCOLS root holding, in action order, the contents of every protocol file of
        /// every action. Files that do not exist are skipped, and any exception raised while
        /// opening one drops only that file.
        /// </summary>
        protected void JoinProtocols()
        {
            // Becomes true once any content is copied; it decides whether ProtocolFileName points
            // to the joined file. The file itself is written in either case.
            bool XmlNotEmpty = false;

            using (StreamWriter writer = new StreamWriter(_FileNames.ProtocolPath_JoinedLog(), false, Encoding.UTF8))
            {
                writer.WriteLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
                writer.WriteLine(@"<PROTOCOLS>");
                foreach (ExchangeAction_Base Action in _Actions)
                    {
                        foreach (String ProtocolFileName in Action.ProtocolFileNames)
                            try
                            {
                                if (File.Exists(ProtocolFileName))
                                    using (FileStream fs = new FileStream(ProtocolFileName, FileMode.Open, FileAccess.Read))
                                        try
                                        {
                                            XmlDocument xml = new XmlDocument();
                                            // With no resolver, external DTDs or entities
                                            // referenced by a protocol are not fetched while it
                                            // loads.
                                            xml.XmlResolver = null;
                                            xml.Load(fs);
                                            bool NonEmpty = false;
                                            // Copies every top-level node except the XML
                                            // declaration, whose node name is xml, so that no
                                            // nested declarations land inside PROTOCOLS.
                                            foreach (XmlNode node in xml.ChildNodes)
                                            {
                                                if (node.Name.ToLower() != "xml")
                                                {
                                                    writer.Write(node.OuterXml);
                                                    XmlNotEmpty = true;
                                                    NonEmpty = true;
                                                }
                                            }
                                            // Adds a line break only after a file that contributed
                                            // nodes.
                                            if (NonEmpty)
                                                writer.WriteLine();

                                        }
                                        catch (Exception E)
                                        {
                                            // A file that fails to parse as XML is rewound and
                                            // appended as raw text, so its content is still kept
                                            // in the joined log.
                                            fs.Seek(0, SeekOrigin.Begin);
                                            writer.Write(new StreamReader(fs).ReadToEnd());
                                            writer.WriteLine();
                                            XmlNotEmpty = true;
                                        }

                            }
                            catch (Exception E) { }
                    }
                // The root is closed even if no file contributed anything, leaving an empty
                // PROTOCOLS element.
                writer.WriteLine(@"</PROTOCOLS>");
            }
            if (XmlNotEmpty)
                _ProtocolFileName = _FileNames.ProtocolPath_JoinedLog();
            else
                _ProtocolFileName = "";
        }
        /// <summary>
        /// Needs both the joined log and the per-mode path; the target directory is created first.
        /// File.Copy without overwrite fails when the target exists, which is why Perform calls
        /// DeleteProtocol first.
        /// </summary>
        protected void CopyProtocol()
        {
            if (!String.IsNullOrEmpty(_ProtocolFileName))
            {
                if (!String.IsNullOrEmpty(_ProtocolFileNameByMode))
                {
                    if (!Directory.Exists(Path.GetDirectoryName(_ProtocolFileNameByMode)))
                        Directory.CreateDirectory(Path.GetDirectoryName(_ProtocolFileNameByMode));
                    File.Copy(_ProtocolFileName, _ProtocolFileNameByMode);
                }
            }
        }
        /// <summary>
        /// Removes any file already at the per-mode path; an empty path or a missing file is simply
        /// ignored.
        /// </summary>
        protected void DeleteProtocol()
        {
            if (!String.IsNullOrEmpty(_ProtocolFileNameByMode))
                if (File.Exists(_ProtocolFileNameByMode))
                    File.Delete(_ProtocolFileNameByMode);
        }

		/// <summary>
		/// Outside ImportFromInShop3 mode, the status ini and customer report are rewritten from
		/// the current _ExchangeStatusResults before the base run begins.
		/// </summary>
		public override EntityProcessingResult Run()
		{
			if (!_Params.ImportFromInShop3)
			{
				WriteExchangeStatusIni();
				WriteReportCustomersTxt();
			}
			return base.Run();
		}
        protected override EntityProcessingResult Perform()
        {
            // Holds the per-mode path until JoinProtocols replaces it with the joined log path or
            // with an empty string.
            _ProtocolFileName = _Params.ProtocolFileNameByMode;
            DeleteProtocol();
            // A cancellation requested before any action exists is turned into CANCELED here,
            // without building the list.
            if (Cancelling)
            {
                base.HandleCancelRequest();
                return EntityProcessingResult.CANCELED;
            }
            EntityProcessingResult result = EntityProcessingResult.NA;
            
            // The settings dialog appears only for a manually started ImportFromInShop3 run;
            // closing it without OK cancels the exchange and builds no actions.
            bool runactions = _Params.ImportFromInShop3 && _Settings.ManualRun ? ShowImportFromInshop3SettingsDialog() : true;

            if (runactions)
            {
                try
                {
                    CreateActionList();

                    // The list's events are relayed to this manager's listeners. The finally block
                    // removes the handlers even when the list run throws.
                    _Actions.EntityStarted += Handle_EntityStarted;
                    _Actions.EntityFinished += Handle_EntityFinished;
                    _Actions.Progress += Handle_Progress;
                    try
                    {
                        result = _Actions.Run();
                    }
                    finally { _Actions.Progress -= Handle_Progress; _Actions.EntityFinished -= Handle_EntityFinished; _Actions.EntityStarted -= Handle_EntityStarted; }

                    // Joining and copying the protocol happen only when the list run returns; an
                    // exception from the run skips both steps.
                    JoinProtocols();
                    CopyProtocol();
                    return result;
                }
                catch (UserDisapprovedContinuingException)
                {
                    // A refusal raised while actions are being built or run counts as cancellation
                    // rather than as an error.
                    return EntityProcessingResult.CANCELED;
                }
            }
            else
                return EntityProcessingResult.CANCELED;
        }
        /// <summary>
        /// Takes the per-item statuses gathered by the action list; outside ImportFromInShop3 mode
        /// the status files are rewritten from them.
        /// </summary>
        protected override void EvaluateResults()
        {
            _ExchangeStatusResults = _Actions.ExchangeStatusResults;

            if (!_Params.ImportFromInShop3)
            {
                WriteExchangeStatusIni();
                WriteReportCustomersTxt();
            }
        }
        /// <summary>
        /// Each saved flag is true only for SUCCESS; ERROR and NOT_AFFECTED are both saved as
        /// false. The ini lives under the application path.
        /// </summary>
        private void WriteExchangeStatusIni()
        {
            new Exchange_Status_Ini(_FileNames.ApplicationPath)
            {
                StoreUpload = _ExchangeStatusResults.StoreUpload == ExchangeStatusItemResult.SUCCESS,
                CustomersDownload = _ExchangeStatusResults.CustomersDownload == ExchangeStatusItemResult.SUCCESS,
                CustomersUpload = _ExchangeStatusResults.CustomersUpload == ExchangeStatusItemResult.SUCCESS,
                OrdersDownload = _ExchangeStatusResults.OrdersDownload == ExchangeStatusItemResult.SUCCESS,
                OrdersUpload = _ExchangeStatusResults.OrdersUpload == ExchangeStatusItemResult.SUCCESS,
            }.Save();
        }
        /// <summary>
        /// Deletes the existing customer report in the application path, then creates and saves a
        /// new one there.
        /// </summary>
        private void WriteReportCustomersTxt()
        {
            Report_Customers_Txt.Delete(_FileNames.ApplicationPath);
            Report_Customers_Txt ReportFile	= new Report_Customers_Txt(_FileNames.ApplicationPath);
            ReportFile.Save();
        }
        /// <summary>
        /// Merges a new item status into an accumulated one. ERROR overrides and sticks, SUCCESS
        /// only upgrades NOT_AFFECTED, and NOT_AFFECTED changes nothing. For example, NOT_AFFECTED
        /// then SUCCESS gives SUCCESS, a later ERROR gives ERROR, and a further SUCCESS still
        /// leaves ERROR.
        /// </summary>
        private void ComputeExchangeStatus(ref ExchangeStatusItemResult CurrentValue, ExchangeStatusItemResult NewValue)
        {
            switch (NewValue)
            {
                case ExchangeStatusItemResult.SUCCESS:
                    if (CurrentValue == ExchangeStatusItemResult.NOT_AFFECTED)
                        CurrentValue = ExchangeStatusItemResult.SUCCESS;
                    break;
                case ExchangeStatusItemResult.ERROR:
                    CurrentValue = ExchangeStatusItemResult.ERROR;
                    break;
                case ExchangeStatusItemResult.NOT_AFFECTED:
                    break;
            }
        }
        /// <summary>
        /// The action list's progress becomes this manager's own progress.
        /// </summary>
        private void Handle_Progress(object sender, ProcessingProgress_EventArgs e)
        {
            this.UpdateProgress(e.Progress);
        }
        /// <summary>
        /// The list's sender and arguments are passed on unchanged, so listeners see the actual
        /// action that started or finished.
        /// </summary>
        private void Handle_EntityStarted(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
        {
            this.FireActionStarted(sender, e);
        }
        private void Handle_EntityFinished(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
        {
            this.FireActionFinished(sender, e);
        }

        /// <summary>
        /// Raised only when someone has subscribed.
        /// </summary>
        protected void FireActionStarted(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
        {
            if (ActionStarted != null)
                ActionStarted(sender, e);
        }
        protected void FireActionFinished(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
        {
            if (ActionFinished != null)
                ActionFinished(sender, e);
        }
        /// <summary>
        /// Replaces any earlier list with a new one and fills it for the current mode. Only then is
        /// ActionListCreated fired, so listeners get the complete list before it runs.
        /// </summary>
        protected void CreateActionList()
        {
            _Actions = new ProcessingEntitiesList<ExchangeAction_Base>();

            if (_Params.ImportFromInShop3)
                CreateActionsForImportFromInShop3();
            else
                CreateActionsFromOSFFile();

            FireActionListCreated();
        }

        public void CreateActionsForImportFromInShop3()
        {
            // připojení na inshop je v ESToLocalProccessor, konfigurace se předává pomocí parametrů

			// kontrola předaných parametrů
			if (_Params.ImportFromInShop3)
			{
				// StoreRoom and SessionID must both be non-empty. A missing one ends the exchange
				// with a CustomException, which RunWithoutResult reports as a user message.
				if (String.IsNullOrEmpty(_Params.StoreRoom) || String.IsNullOrEmpty(_Params.SessionID))
					throw new CustomException("Nebyly předány parametry vyžadované pro import z inShop3: StoreRoom a SessionID.");
			}

            ProcessingDataType ProcDataType;
            ExchangeAction_Base Action;

            // At most two actions are added, the designer export before ESToLocal; each is skipped
            // when disabled in settings. Both take the catalogue, customers and orders flags from
            // _Settings.
            if (!_Settings.Action_DesignerExport_Disabled)
            {
                ProcDataType = new ProcessingDataType(_Settings.ImportCatalogue, _Settings.ImportCustomers, _Settings.ImportOrders, false);
                Action = new ExchangeAction_DesignerExport(_Actions.GetNewID(), ProcDataType, _FileNames, _Settings, _Params,
                    _ExecutorsManager);
                _Actions.AddEntity(Action);
            }

            if (!_Settings.Action_ESToLocal_Disabled)
            {
                ProcDataType = new ProcessingDataType(_Settings.ImportCatalogue, _Settings.ImportCustomers, _Settings.ImportOrders, _Settings.INSHOP3_TO_LOCAL_UseCustomTransformationSchema);
                Action = new ExchangeAction_ESToLocal(_Actions.GetNewID(), ProcDataType, _FileNames, _Settings, _Params,
                    _ExecutorsManager, null);
                _Actions.AddEntity(Action);
            }
        }
		/// <summary>
		/// Requires an .OSF path, which is resolved, checked and loaded before its upload and
		/// download flags are validated. Actions are then added in the order ESToLocal,
		/// LocalToServer, ServerToLocal, LocalAndServerSync and a final export, each only when its
		/// conditions and disable switches allow it.
		/// </summary>
		public void CreateActionsFromOSFFile()
		{
            if (String.IsNullOrEmpty(_Params.OSFFile))
                throw new CustomException("Jako parametr nebyl předán .OSF soubor.");

            ProcessingDataType ProcDataType;
            ExchangeAction_Base Action;
			
			// načtení .OSF
			OsfBatch OsfBatch	= new OsfBatch();
            // For example, a bare name such as exportstore.osf becomes that name joined to the
            // directory of the running executable.
            String OSFFile;
           
            
					// absolutní cesta
			OSFFile = Path.IsPathRooted(_Params.OSFFile)? 
						// absolutní cesta
						_Params.OSFFile
					: 
						// relativní cesta
						// překlad relativní cesty na absolutní dle umístění spustitelného souboru
						Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), _Params.OSFFile);

		
            // A missing file is fatal only when its name, ignoring case, differs from
            // exportstore.osf. For that name loading is still attempted, and a failed load raises
            // the exception below.
            if (!File.Exists(OSFFile) &&
				Path.GetFileName(OSFFile).ToLower() != "exportstore.osf")
				    throw new CustomException(".OSF soubor " + OSFFile + " nebyl nalezen.");

			if (!OsfBatch.loadFromFile(OSFFile))
				throw new CustomException("Načtení údajů z .OSF souboru " + OSFFile + " se nezdařilo.");

			
            bool CatalogDownload = OsfBatch.IsCatalogDownload;
			bool CatalogUpload = OsfBatch.IsCatalogUpload;
			bool CustomersDownload = OsfBatch.IsCustomersDownload;
			bool CustomersUpload = OsfBatch.IsCustomersUpload;
			bool OrdersDownload = OsfBatch.IsOrdersDownload;
			bool OrdersUpload = OsfBatch.IsOrdersUpload;
			
			
			// For each data kind, true when it moves in either direction.
			bool SomeCatalogGetExchangeNeeded		= CatalogDownload || CatalogUpload;
			bool SomeCustomersGetExchangeNeeded		= CustomersDownload || CustomersUpload;
			bool SomeOrdersGetExchangeNeeded		= OrdersDownload || OrdersUpload;

			// SomeExchangeNeeded_CatalogCusOrd is true when any upload flag is set, and
			// SomeExchangeNeeded_CustomersOrders when any download flag is set.
			bool SomeExchangeNeeded_CatalogCusOrd	= CatalogUpload || CustomersUpload || OrdersUpload;
			bool SomeExchangeNeeded_CustomersOrders	= CatalogDownload || CustomersDownload || OrdersDownload;
		 	bool CatalogSettingsDifferent			= 
							(CatalogUpload != CatalogDownload
							|| CustomersUpload != CustomersDownload
							|| OrdersUpload != OrdersDownload) ? true : false;
           
           CatalogSettingsDifferent = true;

			// kontrola chybného nastavení přenosu
 		
			if (OrdersDownload && !CustomersDownload)
				throw new CustomException("Objednávky nelze ze serveru stahovat samostatně. Je nutné s objednávkami zároveň stahovat i zákazníky.");

			// Together with the previous check, customers and orders must be downloaded both or
			// neither.
			if (CustomersDownload && !OrdersDownload)
				throw new CustomException("Zákazníky nelze ze serveru stahovat samostatně. Je nutné s nimi zároveň stahovat i objednávky.");

            ExchMode? CustomersExchangeMode = null;
            ExchMode? OrdersExchangeMode = null;
            DateTime? DatumOD = null;

            // The last matching source wins. First comes the batch's OrderDownloadFromDate, then
            // _Params.DatumOd, both only when customers or orders are downloaded, and finally
            // _Params.DateFrom whatever is downloaded. For example, with a batch date and DateFrom
            // both set, DateFrom is used.
            if ((OsfBatch.IsCustomersDownload || OsfBatch.IsOrdersDownload)
                && OsfBatch.OrderDownloadFromDate != null)
                DatumOD = OsfBatch.OrderDownloadFromDate;

            if ((OsfBatch.IsCustomersDownload || OsfBatch.IsOrdersDownload)
                && _Params.DatumOd != null)
                DatumOD = _Params.DatumOd;

            if (_Params.DateFrom != null)
                DatumOD = _Params.DateFrom;

            // All mode is chosen when either the parameter or the batch asks for all customers;
            // otherwise the next block sets Changes.
            if (_Params.Vsechny || OsfBatch.DownloadAllCustomers)
                CustomersExchangeMode = ExchMode.All;

            if (CustomersExchangeMode == null && OrdersExchangeMode == null)
            {
                CustomersExchangeMode = ExchMode.Changes;
            }

            if (CustomersExchangeMode == ExchMode.All || OrdersExchangeMode == ExchMode.All)
                CatalogSettingsDifferent = true;


			bool ExportFromWEBUsingOSFFile		= (SomeExchangeNeeded_CatalogCusOrd) ? true : false;
			// LocalExportForServerUsingOSFFile is false only when something is uploaded and
			// CatalogSettingsDifferent is false. SortAndMarkDuplicated is true only when
			// CatalogSettingsDifferent is false and something is downloaded.
			bool LocalExportForServerUsingOSFFile	= (ExportFromWEBUsingOSFFile && !CatalogSettingsDifferent) ?
														false : true;
			bool SortAndMarkDuplicated				= (CatalogSettingsDifferent) ? false : SomeExchangeNeeded_CustomersOrders;


            // ESToLocal comes first whenever anything is uploaded. It carries the upload flags,
            // both exchange modes and the loaded batch.
            if (SomeExchangeNeeded_CatalogCusOrd)
            {
                if (!_Settings.Action_ESToLocal_Disabled)
                {
                    ProcDataType = new ProcessingDataType(CatalogUpload, CustomersUpload, OrdersUpload, _Settings.ES_TO_LOCAL_UseCustomTransformationSchema, CustomersExchangeMode, OrdersExchangeMode);
                    Action = new ExchangeAction_ESToLocal(_Actions.GetNewID(), ProcDataType, _FileNames, _Settings, _Params, _ExecutorsManager, OsfBatch);
                    _Actions.AddEntity(Action);
                }
            }

			// Upload
			if (SomeExchangeNeeded_CatalogCusOrd && (!SortAndMarkDuplicated) )
			{
                // Can be switched off either in settings or by a parameter.
                if (!_Settings.Action_LocalToServer_Disabled && !_Params.LOCAL_TO_SERVER_Disabled)
				{
					ProcDataType			= new ProcessingDataType(CatalogUpload, CustomersUpload, OrdersUpload, false, CustomersExchangeMode, OrdersExchangeMode);
					Action					= new ExchangeAction_LocalToServer(_Actions.GetNewID(), ProcDataType, _FileNames, _Settings, _Params, _ExecutorsManager);
					_Actions.AddEntity(Action);
				}
			}

			// Download
			if (SomeExchangeNeeded_CustomersOrders && LocalExportForServerUsingOSFFile)
			{
                // Receives the computed start date; it can be switched off in settings or by the
                // batch itself.
                if (!_Settings.Action_ServerToLocal_Disabled && !OsfBatch.ServerToLocal_Disabled)
				{
					ProcDataType			= new ProcessingDataType(CatalogDownload, CustomersDownload, OrdersDownload, false, CustomersExchangeMode, OrdersExchangeMode);
					Action					= new ExchangeAction_ServerToLocal(_Actions.GetNewID(), ProcDataType, _FileNames, _Settings, _Params, _ExecutorsManager, DatumOD);
					_Actions.AddEntity(Action);
				}
			}

			if (SomeExchangeNeeded_CatalogCusOrd && SortAndMarkDuplicated)
			{
				// ke stažení je katalog, zákazníci nebo objednávky a druhotná data
                if (!_Settings.Action_LocalAndServerSync_Disabled && !OsfBatch.ServerToLocal_Disabled)
				{
					// Passes each kind's either-direction flag, not just the upload flags.
					ProcDataType			= new ProcessingDataType(SomeCatalogGetExchangeNeeded, SomeCustomersGetExchangeNeeded, SomeOrdersGetExchangeNeeded, false, CustomersExchangeMode, OrdersExchangeMode);
					Action					= new ExchangeAction_LocalAndServerSync(_Actions.GetNewID(), ProcDataType, _FileNames, _Settings, _Params, _ExecutorsManager);
					_Actions.AddEntity(Action);
				}
			}

			// Export

				// Export katalogu
				if (SomeExchangeNeeded_CustomersOrders)
				{
					// ke stažení je katalog, anj. exportuj katalog do inShopu
					if (CatalogDownload) 
					{
						// katalog je označen ke stažení -> ExportCSV
						ProcDataType			= new ProcessingDataType(true, false, false, false, CustomersExchangeMode, OrdersExchangeMode);
						// With the catalogue marked for download, only this catalogue-only export
						// is added, and no disable switch is checked for it.
						Action					= new ExchangeAction_ExportCatalogue(_Actions.GetNewID(), ProcDataType, _FileNames, _Settings, _Params, _ExecutorsManager);
						_Actions.AddEntity(Action);	
					} 
					else if (!_Settings.Action_LocalToCSV_Disabled) // pohlíží se na parametry -xcsv a -export. tj. _Params.ExportCSV
					{
						// katalog není označen ke stažení -> kontrola parametrů
						if (_Params.ExportCSV) // -xcsv (export katalogu ze serveru do CSV když je ke stažení pouze zákazník a objednávka, nikoliv katalog)
						{
							// předat k exportu data včetně katalogu -> ExportCSV exportuje do CSV pouze katalog jinak exportuje podle zadání
							ProcDataType			= new ProcessingDataType(CatalogDownload, CustomersDownload, OrdersDownload, false, CustomersExchangeMode, OrdersExchangeMode); 
							// If ExportCSV is not set, or LocalToCSV is disabled, no export action
							// is added.
							Action					= new ExchangeAction_LocalToCSV(_Actions.GetNewID(), ProcDataType, _FileNames, _Settings, _Params, _ExecutorsManager);
							_Actions.AddEntity(Action);
						}
					}
				}
		
		}

		/// <summary>
		/// Any answer other than No continues. No throws UserDisapprovedContinuingException, which
		/// Perform turns into CANCELED while actions are built or run, and which RunWithoutResult
		/// otherwise records as ERROR.
		/// </summary>
		protected void WarnUserAndAskToContinue(string Message)
		{
			DialogResult dialogResult = MessageBox.Show(Message, "Upozornění", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			if (dialogResult != DialogResult.No)
			{
				// uživatel souhlasí, že chce pokračovat
			}
			else
				throw new UserDisapprovedContinuingException();
		}
		
		protected void FireActionListCreated()
		{
			if (ActionListCreated != null)
			{
				ActionListCreated(this, new ActionListCreated_EventArgs(_Actions));
			}
		}
        /// <summary>
        /// The flag is set only after the base has raised the event.
        /// </summary>
        protected override void FireStarted()
        {
            base.FireStarted();
            _StartedFired = true;
        }
        protected override void FireFinished()
        {
            base.FireFinished();
            _FinishedFired = true;
        }
		/// <summary>
		/// UnknownException lets listeners tell unexpected failures apart from prepared user
		/// messages.
		/// </summary>
		protected void FireException(Exception E, bool UnknownException)
        {
            if (Exception != null)
                Exception(this, new Exception_EventArgs(E, UnknownException));
        }
        /// <summary>
        /// Hands the newly built action list to listeners before the list runs.
        /// </summary>
        public class ActionListCreated_EventArgs : EventArgs
        {
            public ProcessingEntitiesList<ExchangeAction_Base> ActionList;
            public ActionListCreated_EventArgs(ProcessingEntitiesList<ExchangeAction_Base> ActionList)
            {
                this.ActionList = ActionList;
            }
        }
	}
}
