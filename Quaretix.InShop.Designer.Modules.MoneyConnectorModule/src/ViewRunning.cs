/*
 * Runs one data exchange between the shop and the Money connector and shows its outcome, either as
 * the last page of a wizard or as an executor driven from outside with a ready ConnectorManager
 * and InvokeInfo. Shown, or an outside caller, invokes StartExchange, which turns the settings
 * into per-agenda modes, builds an ExchangeClientControl and a MoneyConnector, puts the control in
 * the panel and hands over to LoadESExchange. LoadESExchange configures the control, writes a
 * schema file for the chosen direction and starts the run asynchronously. When the run ends, the
 * completion handler swaps the control for a result label and raises ExchangeCompleted. The
 * exchangeActive flag links these steps and blocks closing the wizard while a run is in progress.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Money;
using Quaretix.InShop.MoneyConnectors;
using static Quaretix.InShop.DataExchange.MainExchanger;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    /// <summary>
    /// Posledni stranka pruvodce (a spoustec planovane ulohy): spusti vymenu dat mezi obchodem a
    /// Money S3 pres ExchangeClientControl s konektorem Money a zobrazi jeji vysledek.
    /// </summary>
    public class ViewRunning : UserControl, IWizardPage, IESExecutorControl<MoneyConnectorManager>
    {
        /// <summary>
        /// Holds the exchange control while a run is in progress and lblResult afterwards; the
        /// constructor never adds lblResult, only ShowResult does.
        /// </summary>
        private Panel pControlHolder;
        private Label lblResult;

        /// <summary>
        /// Left null unless set from outside; the Infrastructure property then falls back to the
        /// shared InstanceInfo.Infrastructure.
        /// </summary>
        DesignerInfrastructure _Infrastructure = null;
        /// <summary>
        /// True means import from the connector into the shop and false means export; the Import
        /// and Export properties both read and write this one field.
        /// </summary>
        bool import = false;
        /// <summary>
        /// GetOptions refills these modes at each start from the connector settings; Mode.None is
        /// kept for an agenda that is switched off.
        /// </summary>
        Mode importAccounts = Mode.None;
        Mode importOrders = Mode.None;
        Mode importProducts = Mode.None;
        Mode exportAccounts = Mode.None;
        Mode exportOrders = Mode.None;
        /// <summary>
        /// Records the last step reached and becomes the Phase of an abort result; LoadESExchange
        /// sets it to "Preparing ESExchange" and then to "ESExchange".
        /// </summary>
        string _runningPhase = "initialization";
        private string esConnectorTemplatePath;
        ExchangeClientControl clientControl;
        /// <summary>
        /// True from just before RunActionAsync until the completion handler runs; it drives
        /// CanClose and WizardClosing, and tells StartExchange's catch whether to report an abort.
        /// </summary>
        bool exchangeActive = false;
        /// <summary>
        /// Used only when no ExchangeWizard is attached, as with a scheduled run.
        /// </summary>
        MoneyConnectorManager _ConnectorManager;
        MoneyConnector _connector;
        DefaultWizard _wizard;
        /// <summary>
        /// Null for an interactive run; a SCHEDULED value adds a warehouse-index subfolder to the
        /// protocol and temp paths.
        /// </summary>
        ExchangeInvokeInfo _InvokeInfo;
        int _idTaskRun;
        string _logFolder;

        #region Constructor, destructor
        /// <summary>
        /// Builds the two child controls in code; lblResult is configured here but attached only
        /// when a result is shown.
        /// </summary>
        public ViewRunning()
        {
            pControlHolder = new Panel();
            lblResult = new Label();
            SuspendLayout();
            pControlHolder.Dock = DockStyle.Fill;
            pControlHolder.Name = "pControlHolder";
            lblResult.Dock = DockStyle.Fill;
            lblResult.Name = "lblResult";
            lblResult.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(pControlHolder);
            Name = "ViewRunning";
            Size = new Size(535, 378);
            ResumeLayout(false);
        }

        public ViewRunning(bool import)
            : this()
        {
            this.import = import;
        }

        /// <summary>
        /// Disposes the exchange control this page created and drops references to the connector
        /// objects before the base class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (clientControl != null) clientControl.Dispose();
                _Infrastructure = null;
                _ConnectorManager = null;
                _connector = null;
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Null when no wizard is set or when the wizard is some other DefaultWizard type.
        /// </summary>
        private ExchangeWizard ExchangeWizard
        {
            get { return this.Wizard as ExchangeWizard; }
        }

        /// <summary>
        /// Rezimy jednotlivych agend podle nastaveni (zmeny / vse).
        /// </summary>
        private void GetOptions()
        {
            // Resets every mode first, so an agenda switched off since the previous run goes back
            // to Mode.None.
            importAccounts = importOrders = importProducts = exportAccounts = exportOrders = Mode.None;
            if (ConnectorManager.Settings.ImportAccounts)
                importAccounts = ConnectorManager.Settings.ImportAccountsChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ImportOrders)
                importOrders = ConnectorManager.Settings.ImportOrdersChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ImportProducts)
            {
                importProducts = ConnectorManager.Settings.ImportProductsChanges ? Mode.OnlyChange : Mode.All;
                // The mirror option overrides the changes flag; for example, ImportProducts on
                // with both ImportProductsChanges and ImportProductsMirror set gives
                // Mode.AllMirror.
                if (ConnectorManager.Settings.ImportProductsMirror)
                    importProducts = Mode.AllMirror;
            }
            if (ConnectorManager.Settings.ExportAccounts)
                exportAccounts = ConnectorManager.Settings.ExportAccountsChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ExportOrders)
                exportOrders = ConnectorManager.Settings.ExportOrdersChanges ? Mode.OnlyChange : Mode.All;
        }

        #region IWizardPage Members
        /// <summary>
        /// Also used as both next-page keys, so the page names itself as its own successor.
        /// </summary>
        public static string Key
        {
            get { return "ViewRunning"; }
        }

        public string PageKey { get { return Key; } }

        public string PageCaption
        {
            // The text resource is chosen by direction: one number for import and another for
            // export.
            get { return Infrastructure.LanguageManager.GetString(import ? 3928 : 3929); }
        }

        public string NavigatorCaption
        {
            get { return Infrastructure.LanguageManager.GetString(import ? 4524 : 4525); }
        }

        public string MainNextPageKey { get { return Key; } }
        public string NextPageKey { get { return MainNextPageKey; } }

        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        /// <summary>
        /// The page takes no input, so it always returns an empty ValidationResult.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            return Validate();
        }

        public ValidationResult Validate()
        {
            return new ValidationResult();
        }

        public string HelpKeyword { get { return String.Empty; } }

        /// <summary>
        /// Each time the page is shown, a new interactive run starts.
        /// </summary>
        public void Shown()
        {
            StartExchange(false);
        }

        public bool CanClose { get { return !exchangeActive; } }

        /// <summary>
        /// Behem vymeny nelze pruvodce zavrit; zavreni jen pozada o zruseni vymeny.
        /// </summary>
        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
            // A close request during a run only asks the control to stop and keeps the form open;
            // the completion handler later clears the flag so a second close succeeds.
            if (exchangeActive)
            {
                clientControl.StopExchange();
                e.Cancel = true;
            }
        }
        #endregion

        #region ESActionExecution

        private bool IsScheduled
        {
            get { return (_InvokeInfo != null && _InvokeInfo.InvokeType == EnumExchangeInvokeType.SCHEDULED); }
        }

        /// <summary>
        /// Builds the protocol file path under the local user folder; for a scheduled run in
        /// warehouse 3 it becomes LocalUser\3\ExchangeProtocol.xml, with the folder created if
        /// missing.
        /// </summary>
        private string getProtocolPath()
        {
            string path = Infrastructure.DesignerPaths.LocalUser;
            if (IsScheduled)
                path = Path.Combine(path, Infrastructure.WarehouseIndex.ToString());
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return Path.Combine(path, "ExchangeProtocol.xml");
        }

        /// <summary>
        /// Nastavi konektoru rezimy agend, vygeneruje schema obchodu pro zvoleny smer a spusti
        /// import z Money do obchodu nebo export z obchodu do Money.
        /// </summary>
        private void LoadESExchange()
        {
            _runningPhase = "Preparing ESExchange";
            // Captures the log folder when logging finishes; the handler unsubscribes itself, so
            // it fires once for each subscription made here.
            LogManager.LogFinish += new LogManager.LogManagerEventHandler(LogManager_LogFinish);

            DataConnector connector = _connector;
            connector.ImportCustomer = importAccounts;
            connector.ImportOrder = importOrders;
            connector.ImportProduct = importProducts;
            connector.ExportCustomer = exportAccounts;
            connector.ExportOrder = exportOrders;

            // The control's own cancel button is hidden; stopping goes through StopExchange or
            // WizardClosing.
            clientControl.VisibleCancelButton = false;
            clientControl.DisabledConfirmCancel = true;
            clientControl.Dock = DockStyle.Fill;
            // The core is initialised with the config file under the application root, the session
            // ID and the warehouse index as text; the completion handler calls DeInitCore.
            clientControl.InitCore(Path.Combine(this.Infrastructure.DesignerPaths.ApplicationRoot, "Config\\config.xml")
                , this.Infrastructure.BusinessCore.UserSession.IDSession
                , this.Infrastructure.WarehouseIndex.ToString());

            clientControl.ESConnector = connector;
            // A default ExchangeInvokeInfo is supplied when none was given from outside.
            clientControl.InvokeInfo = _InvokeInfo != null ? _InvokeInfo : new ExchangeInvokeInfo();
            clientControl.IDSelectedlanguage = this.Infrastructure.BusinessCore.ActiveLanguage.IDLanguage;
            clientControl.ForcedImportType = EnumImportMode.UNDEFINED;
            clientControl.ExchangeMethod = import ? EnumExchangeMethod.IMPORTFROMESTOINSHOP : EnumExchangeMethod.EXPORTFROMINSHOPTOES;
            // Import reads from the import channel's target location and export writes to the
            // export channel's source location.
            clientControl.InputDir = connector.Configuration.Channels.Import.Locations.TargetDataLocation;
            clientControl.DestDir = connector.Configuration.Channels.Export.Locations.SourceDataLocation;
            clientControl.ImportFileRootDir = clientControl.InputDir;
            clientControl.ExportTypeFile = EnumExchangeFile.XML;
            clientControl.ProtocolPath = getProtocolPath();

            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedESAction);

            // Scheduled runs keep their template file in a per-warehouse temp subfolder.
            string dir = Infrastructure.DesignerPaths.Temp;
            if (IsScheduled)
                dir = Path.Combine(dir, Infrastructure.WarehouseIndex.ToString());
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            esConnectorTemplatePath = Path.Combine(dir, "esconnectortemplate.xml");

            // The schema for the chosen direction is written to the template path, and that path
            // is set on both the control and the connector configuration.
            if (import)
            {
                ConnectorManager.GenerateInShopImportSchema(esConnectorTemplatePath, importAccounts, importOrders, importProducts, Mode.None);
                clientControl.ImportXmlSchema = esConnectorTemplatePath;
                connector.Configuration.Channels.Import.Locations.ESConnectorTemplatePath = esConnectorTemplatePath;
            }
            else
            {
                ConnectorManager.GenerateInShopExportSchema(esConnectorTemplatePath, exportAccounts, exportOrders);
                clientControl.ExportXmlSchema = esConnectorTemplatePath;
                connector.Configuration.Channels.Export.Locations.ESConnectorTemplatePath = esConnectorTemplatePath;
            }

            // The flag is set before starting; if the start throws, it is cleared and the
            // exception is rethrown, so StartExchange reports an abort.
            exchangeActive = true;
            _runningPhase = "ESExchange";
            try
            {
                clientControl.RunActionAsync();
            }
            catch
            {
                exchangeActive = false;
                throw;
            }
        }

        void clientControl_OnCompletedESAction(ResultData args)
        {
            exchangeActive = false;
            clientControl.DeInitCore();
            // DataWereChanged is set only after a successful import run inside an ExchangeWizard.
            if (import && args.Result == EnumFinishState.SUCCESS && ExchangeWizard != null)
                ExchangeWizard.DataWereChanged = true;
            ShowResult(args);
        }

        private void ShowResult(ResultData args)
        {
            // Shows the finish state and, on a new line, the error message when there is one.
            lblResult.Text = args.Result.ToString() + (args.Error != null ? Environment.NewLine + args.Error.Message : string.Empty);
            pControlHolder.Controls.Clear();
            pControlHolder.Controls.Add(lblResult);
            // Only forward navigation is re-enabled; StartExchange disabled both directions.
            if (Wizard != null)
                Wizard.EnableMoveToNextStep();
            if (ExchangeCompleted != null)
            {
                // An abort that arrives without a phase is tagged with the last phase this page
                // reached.
                if (args.Result == EnumFinishState.ABORT && string.IsNullOrEmpty(args.Phase))
                    args.Phase = _runningPhase;
                ExchangeCompleted(args);
            }
        }

        void LogManager_LogFinish(LogManagerEventArgs e)
        {
            LogManager.LogFinish -= new LogManager.LogManagerEventHandler(LogManager_LogFinish);
            LogFolder = e.LogFolder;
        }
        #endregion

        #region IESExecutorControl Members
        /// <summary>
        /// Progress, action-count and action-list events from the control are re-raised through
        /// these events with this page as sender.
        /// </summary>
        public event ExchangeClientControl.CompletedAction ExchangeCompleted;
        public event EventHandler<ProgressChangedEventArgs> OnProgressChanged;
        public event EventHandler<MaxActionValueSetEventArgs> OnMaxActionValueSet;
        public event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;

        public ExchangeInvokeInfo InvokeInfo
        {
            get { return _InvokeInfo; }
            set { _InvokeInfo = value; }
        }

        public int IDTaskRun { get { return _idTaskRun; } set { _idTaskRun = value; } }

        /// <summary>
        /// V pruvodci manager pruvodce, v planovane uloze manager predany zvenku.
        /// </summary>
        public MoneyConnectorManager ConnectorManager
        {
            // Inside an ExchangeWizard the wizard's manager wins, and a value assigned through the
            // setter is ignored.
            get { return ExchangeWizard != null ? ExchangeWizard.ConnectorManager : _ConnectorManager; }
            set { _ConnectorManager = value; }
        }

        public string LogFolder { get { return _logFolder; } set { _logFolder = value; } }

        public bool Import
        {
            get { return import; }
            set { import = value; }
        }

        public bool Export
        {
            get { return !import; }
            set { import = !value; }
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return _Infrastructure != null ? _Infrastructure : InstanceInfo.Infrastructure; }
            set { _Infrastructure = value; }
        }

        /// <summary>
        /// Spusti vymenu; chyba pri priprave je zalogovana a ohlasena jako ukonceni s chybou.
        /// </summary>
        public void StartExchange(Boolean silentMode)
        {
            try
            {
                GetOptions();
                clientControl = new ExchangeClientControl();
                _connector = new MoneyConnector(
                    DataConnectorDeployer.GetConfigPath(typeof(MoneyConnector)),
                    new DataConnectorRelationDatabase(this.Infrastructure.DbEngine, "MoneyConnector"),
                    ConnectorManager.getDataStore());

                LogService logService = _connector.Configuration.LogService;
                // A new log subfolder named by the current day-month-year-hour-minute-second is
                // created when CurrentFolder is empty or still equals the base folder.
                if ((logService.CurrentFolder == logService.Folder) || string.IsNullOrEmpty(logService.CurrentFolder))
                    logService.CurrentFolder = Path.Combine(logService.Folder, DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));
                LogFolder = logService.CurrentFolder;

                clientControl.OnProgressChanged += new EventHandler<ProgressChangedEventArgs>(clientControl_OnProgressChanged);
                clientControl.OnActionsCreated += new EventHandler<ActionsCreatedEventArgs>(clientControl_OnActionsCreated);
                clientControl.OnMaxActionValueSet += new EventHandler<MaxActionValueSetEventArgs>(clientControl_OnMaxActionValueSet);

                // Clears out any earlier content, such as the result label from a previous run.
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(clientControl);

                if (Wizard != null)
                {
                    Wizard.DisableMoveToNextStep();
                    Wizard.DisableMoveToBackStep();
                }
                LoadESExchange();
            }
            catch (Exception ex)
            {
                // Every failure is logged, but an abort result is shown only when no run is
                // active, so a failure after the run has started leaves reporting to the
                // completion handler.
                Codebooks.ProtocolSender.Instance.LogException(ex, this.Infrastructure);
                if (!exchangeActive)
                {
                    ResultData arg = new ResultData();
                    arg.Result = EnumFinishState.ABORT;
                    arg.Phase = _runningPhase;
                    arg.Error = ex;
                    ShowResult(arg);
                }
            }
        }

        public void StopExchange()
        {
            // Does nothing when no run has been prepared yet.
            if (clientControl != null)
                clientControl.StopExchange();
        }

        void clientControl_OnMaxActionValueSet(object sender, MaxActionValueSetEventArgs e)
        {
            if (OnMaxActionValueSet != null)
                OnMaxActionValueSet(this, e);
        }

        void clientControl_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnProgressChanged != null)
                OnProgressChanged(this, e);
        }

        void clientControl_OnActionsCreated(object sender, ActionsCreatedEventArgs e)
        {
            if (OnActionsCreated != null)
                OnActionsCreated(this, e);
        }
        #endregion
    }
}
