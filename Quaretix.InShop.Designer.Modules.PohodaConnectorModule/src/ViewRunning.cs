/*
 * Runs a Pohoda connector exchange inside a wizard page or a scheduled task, in either the import
 * or the export direction. StartExchange turns the connector settings into per-entity Mode values,
 * creates a new ExchangeClientControl and PohodaConnector, and then starts one of two phases. For
 * an export with SynchronizeBeforeExport set, it first downloads from the server; otherwise it
 * goes straight to the ES exchange. Each phase starts asynchronously, and its completion handler
 * on clientControl.OnCompletedAction decides what runs next: a successful download leads to the ES
 * exchange, and an import with AfterImportSendToServer leads to an upload. Otherwise the shared
 * resultControl is shown and ExchangeCompleted is raised. Before each phase, the OnCompletedAction
 * subscriptions are swapped so that only the current phase's handler reacts, and exchangeActive
 * and _runningPhase track the run in progress.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Text;
using System.IO;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.DataExchange;
using static Quaretix.InShop.DataExchange.MainExchanger;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.PohodaConnectors;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    public partial class ViewRunning : UserControl, IWizardPage, IESExecutorControl<PohodaConnectorManager>
    {
        #region Constructor, destructor
        /// <summary>
        /// Used by the designer and wizard; import stays false here, so the page runs an export
        /// unless Import or the other constructor sets it.
        /// </summary>
        public ViewRunning()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A true value makes the page import into the shop; a false value makes it export from the
        /// shop.
        /// </summary>
        public ViewRunning(bool import)
            : this()
        {
            this.import = import;
        }

        /// <summary>
        /// clientControl is disposed here as well, because StartExchange creates it for each run
        /// and later removes it from pControlHolder when resultControl replaces it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
                if (clientControl != null) clientControl.Dispose();
                // Clearing the field makes the Infrastructure getter fall back to
                // InstanceInfo.Infrastructure.
                _Infrastructure = null;

                _ConnectorManager = null;
                _connector = null;
            }

            base.Dispose(disposing);
        }
        #endregion "Constructor, destructor "

        #region Promenne
        DesignerInfrastructure _Infrastructure = null;

        bool import = false;
        /// <summary>
        /// Per-entity import modes; None means the entity is skipped. GetOptions sets them from
        /// ConnectorManager.Settings.
        /// </summary>
        Mode importAccounts = Mode.None;
        Mode importOrders = Mode.None;
        Mode importProducts = Mode.None;
        /// <summary>
        /// Set by GetOptions when ImportStore is chosen; in that case importProducts stays None.
        /// </summary>
        Mode importStore = Mode.None;
        /// <summary>
        /// When true, a successful import is followed by UpdateDataToServer. This is read in
        /// clientControl_OnCompletedESAction.
        /// </summary>
        bool afterImportSendToServer = false;

        Mode exportAccounts = Mode.None;
        Mode exportOrders = Mode.None;

        /// <summary>
        /// Names the current phase. When a run ends with ABORT, the completion handlers copy this
        /// text into ResultData.Phase so the caller can tell where the run stopped.
        /// </summary>
        string _runningPhase = "initialization";
        /// <summary>
        /// When true, an export starts with LoadDataFromServer instead of going directly to
        /// LoadESExchange.
        /// </summary>
        bool beforeExportDownloadFromServer = false;

        /// <summary>
        /// Location of the schema generated in LoadESExchange. LogManager_LogFinish also copies
        /// this file into the log folder.
        /// </summary>
        private string esConnectorTemplatePath;

        ExchangeClientControl clientControl;

        /// <summary>
        /// Shared by all phases; each phase calls UpdateGuiData on it with its own tag ("DOWNLOAD",
        /// "ES", "UPLOAD") and shows it when the run finishes.
        /// </summary>
        ActionResult resultControl = new ActionResult(InstanceInfo.Infrastructure);
        /// <summary>
        /// True from just before RunActionAsync until a completion handler runs. While it is true,
        /// WizardClosing cancels the closing of the form.
        /// </summary>
        bool exchangeActive = false;
        PohodaConnectorManager _ConnectorManager;
        PohodaConnector _connector;
        /// <summary>
        /// Collects the route additions made by GetOptions; LoadESExchange applies them to the
        /// connector configuration before it generates the schema.
        /// </summary>
        private ConfigurationItemModify configurationModify = new ConfigurationItemModify();

        DefaultWizard _wizard;

        ExchangeInvokeInfo _InvokeInfo;
        /// <summary>
        /// Result of the ES phase, kept so that the upload completion can report an ES failure
        /// instead of the upload result.
        /// </summary>
        ResultData esResultData;
        int _idTaskRun;
        string _logFolder;
        /// <summary>
        /// Holds the OrdersImportSchemaPath that GetOptions replaced; an empty value means there is
        /// nothing to restore in clientControl_OnCompletedESAction.
        /// </summary>
        private string _ordersImportSchemaPath = string.Empty;

        //pomocny priznak pro povoleni/zakazani ladici hlasky pro scheduled tasks (i jine tasky ale ty neladime
        bool _debugEnabled = true;
        #endregion "Promenne"
        /// <summary>
        /// A manager supplied by the wizard takes precedence over one set through the
        /// ConnectorManager property.
        /// </summary>
        private PohodaConnectorManager GetConnectorManager()
        {
            if (this.ExchangeWizard != null)
                return ExchangeWizard.ConnectorManager;

            return _ConnectorManager;
        }

        /// <summary>
        /// True only for an import where accounts, orders or products were selected in the
        /// settings; it decides whether the wizard is told that data changed.
        /// </summary>
        private bool getWasImportSelected()
        {
            return import && (ConnectorManager.Settings.ImportAccounts || ConnectorManager.Settings.ImportOrders || ConnectorManager.Settings.ImportProducts);
        }

        /// <summary>
        /// This is a direct cast, so a Wizard that is not an ExchangeWizard throws
        /// InvalidCastException, while a null Wizard yields null.
        /// </summary>
        private ExchangeWizard ExchangeWizard
        {
            get
            {
                return (ExchangeWizard)this.Wizard;
            }
        }

        /// <summary>
        /// Translates the boolean settings into Mode values. Worked example: with ImportProducts,
        /// ImportImages and ImportProductsChanges set, importProducts becomes OnlyChangeWithFiles.
        /// If ImportProductsMirror is also set, the later check overrides this to
        /// AllWithFilesMirror. ImportStore takes precedence over all of these.
        /// </summary>
        private void GetOptions()
        {

            // A Mode is assigned only when its flag is set, so a flag that is off leaves the field
            // at its current value.
            if (ConnectorManager.Settings.ImportAccounts)
                importAccounts = ConnectorManager.Settings.ImportAccountsChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ImportOrders)
                importOrders = ConnectorManager.Settings.ImportOrdersChanges ? Mode.OnlyChange : Mode.All;

            if (ConnectorManager.Settings.ImportProducts)
            {
                if (ConnectorManager.Settings.ImportStore)
                {
                    importStore = Mode.OnlyChange;
                }
                else
                {
                    importProducts = ConnectorManager.Settings.ImportImages ? Mode.AllWithFiles : Mode.All;
                    if (ConnectorManager.Settings.ImportProductsChanges)
                        importProducts = ConnectorManager.Settings.ImportImages ? Mode.OnlyChangeWithFiles : Mode.OnlyChange;
                    if (ConnectorManager.Settings.ImportProductsMirror)
                        importProducts = ConnectorManager.Settings.ImportImages ? Mode.AllWithFilesMirror : Mode.AllMirror;
                }
            }
            afterImportSendToServer = ConnectorManager.Settings.AfterImportSendToServer;
            beforeExportDownloadFromServer = ConnectorManager.Settings.SynchronizeBeforeExport;

            if (ConnectorManager.Settings.ExportAccounts)
                exportAccounts = ConnectorManager.Settings.ExportAccountsChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ExportOrders)
                exportOrders = ConnectorManager.Settings.ExportOrdersChanges ? Mode.OnlyChange : Mode.All;


            // A full order connection adds two XSLT routes to the OrderT1 transfer of the
            // ImportOrder entity in the import channel. It also points the orders schema at
            // orders_pohoda_all.xml.
            if (ConnectorManager.Settings.OrderFullConnection)
            {
                Route rSubform = new Route("OrderAllImportDataTemplate.xslt", "Order.xml");
                rSubform.DefaultRelationTable = "Orders";
                rSubform.IsEnable = true;
                // The parameter array is a path through the configuration tree: channels, the
                // import channel, the entity by name, the transfer by id, and finally its routes,
                // where the route is added.
                configurationModify.addModification(new ConfigurationItemModifyAction(new IConfigurationItemTypeParam[]
                    {
                        new IConfigurationItemTypeParam(ConfigurationItemType.Channels),
                        new IConfigurationItemTypeParam(ChannelsItemType.Import),
                        new IConfigurationItemTypeParam(ChannelItemType.EntitesByName, "ImportOrder"),
                        new IConfigurationItemTypeParam(ExchangeEntityItemType.TransfersById, "OrderT1"),
                        new IConfigurationItemTypeParam(TransformItemType.Routes)
                    }, ConfigurationItemModifyActionType.Add, rSubform));

                Route rItem = new Route("OrderedProductAllImportDataTemplate.xslt", "OrderedProduct.xml");
                rItem.DefaultRelationTable = "Orders";
                rItem.IsEnable = true;
                configurationModify.addModification(new ConfigurationItemModifyAction(new IConfigurationItemTypeParam[]
                    {
                        new IConfigurationItemTypeParam(ConfigurationItemType.Channels),
                        new IConfigurationItemTypeParam(ChannelsItemType.Import),
                        new IConfigurationItemTypeParam(ChannelItemType.EntitesByName, "ImportOrder"),
                        new IConfigurationItemTypeParam(ExchangeEntityItemType.TransfersById, "OrderT1"),
                        new IConfigurationItemTypeParam(TransformItemType.Routes)
                    }, ConfigurationItemModifyActionType.Add, rItem));

                // The original path is saved first so that clientControl_OnCompletedESAction can
                // put it back after the ES phase.
                if (ConnectorManager != null)
                {
                    _ordersImportSchemaPath = ConnectorManager.OrdersImportSchemaPath;
                    ConnectorManager.OrdersImportSchemaPath = System.IO.Path.Combine(System.IO.Path.Combine(this.Infrastructure.DesignerPaths.ApplicationRoot, "exchangeclient"), "orders_pohoda_all.xml");
                }
            }
        }

        #region Public implementation
        /// <summary>
        /// The same key serves as the page key and as both next-page keys, so this page always
        /// names itself as the next page.
        /// </summary>
        public static string Key
        {
            get { return "ViewRunning"; }
        }

        #region IWizardPage Members

        public string PageKey
        {
            get
            {
                return Key;
            }
        }

        public string PageCaption
        {
            get
            {
                // The caption string id is chosen by direction, so import and export pages show
                // different captions.
                return Infrastructure.LanguageManager.GetString(import ? 3928 : 3929);
            }
        }

        public string NavigatorCaption
        {
            get
            {
                return InstanceInfo.Infrastructure.LanguageManager.GetString(import ? 4524 : 4525);
            }
        }

        public string MainNextPageKey
        {
            get { return Key; }
        }

        public string NextPageKey
        {
            get { return MainNextPageKey; }
        }

        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        /// <summary>
        /// Delegates to Validate, which returns a new ValidationResult without performing any
        /// checks.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            return Validate();
        }

        public ValidationResult Validate()
        {
            ValidationResult result = new ValidationResult();

            return result; ;
        }


        public string HelpKeyword
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// The exchange starts as soon as the wizard shows the page, in non-silent mode.
        /// </summary>
        public void Shown()
        {
            StartExchange(false);
        }

        #endregion

        public bool CanClose
        {
            get { return true; }
        }

        /// <summary>
        /// While a run is active, closing is refused and the cancel button click is simulated
        /// instead. The completion handler then clears exchangeActive, so a later close attempt
        /// succeeds.
        /// </summary>
        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
            if (exchangeActive)
            {
                clientControl.btnCancel_Click(EventArgs.Empty);
                e.Cancel = true;
            }

        }

        #endregion "Public implementation"

        /// <summary>
        /// Fills whatever container hosts the page.
        /// </summary>
        private void ViewRunning_Load(object sender, EventArgs e)
        {
            Dock = DockStyle.Fill;
           
        }

        #region ESActionExecution

        /// <summary>
        /// Always returns a non-null value: either the InvokeInfo set by the caller, or a new
        /// default ExchangeInvokeInfo for interactive runs.
        /// </summary>
        private ExchangeInvokeInfo getInvokeInfo()
        {
            if (_InvokeInfo != null)
            {
                return InvokeInfo;
            }
            return new ExchangeInvokeInfo();
        }

        /// <summary>
        /// This is the optional first phase of an export. It downloads products, plus orders and
        /// accounts when they are being exported, into the shop database. Its completion handler
        /// then continues with LoadESExchange.
        /// </summary>
        private void LoadDataFromServer()
        {
            _runningPhase = "Preparing LoadDataFromServer";

            PreExchange preExchangeSetup = new PreExchange();
            preExchangeSetup.ExchangeMethod = EnumExchangeMethod.DOWNLOADFROMSERVERTODB;
            // Agenda flags are combined by adding their integer values. For example, with orders
            // exported and accounts not, SyncAgend becomes Products plus Orders.
            preExchangeSetup.SyncAgend += (int)EnumSyncAgend.Products;
            if (exportOrders != Mode.None)
                preExchangeSetup.SyncAgend += (int)EnumSyncAgend.Orders;
            if (exportAccounts != Mode.None)
                preExchangeSetup.SyncAgend += (int)EnumSyncAgend.Accounts;
            preExchangeSetup.ExchangeMode = (int)Quaretix.InShop.DataTransfer.EnumExchangeMode.CHANGES;
            // The exchange directory is resolved relative to the executable's folder, as a sibling
            // ExchangeClient folder.
            preExchangeSetup.ExchangeDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "..\\ExchangeClient"); ;
            // getWarehouseSubdir returns null for interactive runs, so only scheduled runs get a
            // warehouse-specific subfolder.
            preExchangeSetup.PrepareExchange(getWarehouseSubdir());

            clientControl.InitCore(Path.Combine(this.Infrastructure.DesignerPaths.ApplicationRoot, "Config\\config.xml")
                , this.Infrastructure.BusinessCore.UserSession.IDSession
                , this.Infrastructure.WarehouseIndex.ToString());

            clientControl.ImportXmlSchema = preExchangeSetup.ImportTemplate;
            clientControl.ExportXmlSchema = preExchangeSetup.ExportTemplate;
            clientControl.ExchangeMethod = preExchangeSetup.ExchangeMethod;
            clientControl.ExchangeMode = preExchangeSetup.ExchangeMode;
            clientControl.ExchangeType = preExchangeSetup.ExchangeType;
            clientControl.ExchangeTypeNum = preExchangeSetup.ExchangeTypeNum;
            clientControl.WithFiles = preExchangeSetup.WithFiles;
            // The ES handler is removed and the download handler is attached, so completing this
            // phase runs clientControl_OnCompletedDownloadAction.
            clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(clientControl_OnCompletedESAction);
            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedDownloadAction);
            clientControl.Dock = DockStyle.Fill;

            clientControl.InvokeInfo = getInvokeInfo();
            clientControl.ProtocolPath = getProtocolPath();

            // This is set before the run starts so that a close request during the run is refused.
            // If starting throws, the flag is reset and the exception is passed on to the catch in
            // StartExchange.
            exchangeActive = true;

            _runningPhase = "LoadDataFromServer";
            try
            {
                clientControl.RunActionAsync();
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(clientControl);
            }
            catch
            {
                exchangeActive = false;
                throw;
            }
        }

        /// <summary>
        /// Scheduled runs get per-warehouse folders and the Debug progress messages; a null
        /// InvokeInfo counts as interactive.
        /// </summary>
        private bool IsScheduled
        {
            get
            {
                return (_InvokeInfo != null && _InvokeInfo.InvokeType == EnumExchangeInvokeType.SCHEDULED);
            }
        }

        private string getWarehouseSubdir()
        {
            string currentSubdir = null;
            if (IsScheduled)
                currentSubdir = Infrastructure.WarehouseIndex.ToString();

            return currentSubdir;
        }

        /// <summary>
        /// Builds the protocol file path under the user's local folder. Example: for a scheduled
        /// run in warehouse index 3 the path is LocalUser\3\ExchangeProtocol.xml; for an
        /// interactive run it is LocalUser\ExchangeProtocol.xml. The folder is created if it is
        /// missing.
        /// </summary>
        private string getProtocolPath()
        {
            string kde = null;
            if (IsScheduled)
                kde = Infrastructure.WarehouseIndex.ToString();

            string path = Infrastructure.DesignerPaths.LocalUser;
            if (IsScheduled)
                path = Path.Combine(path, kde);

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return Path.Combine(path, "ExchangeProtocol.xml");
        }

        /// <summary>
        /// This is the optional last phase of an import, started from
        /// clientControl_OnCompletedESAction when AfterImportSendToServer is set. It uploads
        /// products, plus orders, accounts and product statuses according to the import modes.
        /// clientControl is not re-added to pControlHolder here, because the ES phase left it in
        /// place.
        /// </summary>
        private void UpdateDataToServer()
        {
            _runningPhase = "Preparing UpdateDataToServer";

            Debug("UpdateDataToServer start");

            PreExchange preExchangeSetup = new PreExchange();
            preExchangeSetup.ExchangeMethod = EnumExchangeMethod.UPLOADTOSERVERFROMDB;
            // Here the agenda is assigned rather than added, so it starts from Products alone.
            preExchangeSetup.SyncAgend = (int)EnumSyncAgend.Products;
            if (importOrders != Mode.None)
                preExchangeSetup.SyncAgend += (int)EnumSyncAgend.Orders;
            if (importAccounts != Mode.None)
                preExchangeSetup.SyncAgend += (int)EnumSyncAgend.Accounts;
            if (importProducts != Mode.None)
                preExchangeSetup.SyncAgend += (int)EnumSyncAgend.ProductsStatuses;
            preExchangeSetup.ExchangeMode = (int)Quaretix.InShop.DataTransfer.EnumExchangeMode.CHANGES;
            // Files are sent only for product modes whose names contain WithFiles. For example,
            // OnlyChangeWithFiles gives true, while AllMirror gives false.
            preExchangeSetup.WithFiles = importProducts.ToString().Contains("WithFiles");
            preExchangeSetup.ExchangeDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "..\\ExchangeClient"); ;
            preExchangeSetup.PrepareExchange(getWarehouseSubdir());

            // ConfigManager is set before InitCore in this phase only.
            clientControl.ConfigManager = Infrastructure.ConfigManager;
            clientControl.InitCore(Path.Combine(this.Infrastructure.DesignerPaths.ApplicationRoot, "Config\\config.xml")
                , this.Infrastructure.BusinessCore.UserSession.IDSession
                , this.Infrastructure.WarehouseIndex.ToString());

            clientControl.ImportXmlSchema = preExchangeSetup.ImportTemplate;
            clientControl.ExportXmlSchema = preExchangeSetup.ExportTemplate;
            clientControl.ExchangeMethod = preExchangeSetup.ExchangeMethod;
            clientControl.ExchangeMode = preExchangeSetup.ExchangeMode;
            clientControl.ExchangeType = preExchangeSetup.ExchangeType;
            clientControl.ExchangeTypeNum = preExchangeSetup.ExchangeTypeNum;
            clientControl.WithFiles = preExchangeSetup.WithFiles;
            // Both earlier handlers are removed, so the upload completion is the only reaction
            // left for this run.
            clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(clientControl_OnCompletedESAction);
            clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(clientControl_OnCompletedDownloadAction);
            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedUploadAction);

            clientControl.ProtocolPath = getProtocolPath();
            clientControl.InvokeInfo = getInvokeInfo();

            exchangeActive = true;

            _runningPhase = "UpdateDataToServer";
            // Wizard navigation stays locked until clientControl_OnCompletedUploadAction enables
            // the next step.
            if (Wizard != null)
            {
                Wizard.DisableMoveToNextStep();
                Wizard.DisableMoveToBackStep();
            }

            exchangeActive = true;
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

        /// <summary>
        /// Describes the current warehouse database by its server, database name and shop name, for
        /// the PohodaConnector created in StartExchange.
        /// </summary>
        public DataStoreInfo getDataStore()
        {
            
            string sectionName = "Shop.DatabaseLayer.ConnectionString." + this.Infrastructure.WarehouseIndex.ToString();
            string server = this.Infrastructure.WarehouseInfo.DBServerName;
            string bazeName = this.Infrastructure.WarehouseInfo.DBName;
            string shopName = this.Infrastructure.WarehouseInfo.ShopName;

            return new DataStoreInfo(server, bazeName, shopName);
        }

        /// <summary>
        /// This is the main phase, which exchanges data between the shop and the connector in the
        /// direction given by import. It copies the modes onto the connector, configures
        /// clientControl from the connector's locations, generates the import or export schema and
        /// starts the run.
        /// </summary>
        private void LoadESExchange()
        {
            _runningPhase = "Preparing ESExchange";

            Debug("LoadESExchange: start");
            // LogManager_LogFinish removes itself on its first call, so this subscription covers a
            // single run.
            LogManager.LogFinish += new LogManager.LogManagerEventHandler(LogManager_LogFinish);

            DataConnector connector = _connector;
            connector.ImportCustomer = importAccounts;
            connector.ImportOrder = importOrders;
            connector.ImportProduct = importProducts;

            connector.ExportCustomer = exportAccounts;
            connector.ExportOrder = exportOrders;

            // The cancel button is hidden for this phase, so it cannot be stopped from the
            // embedded control.
            clientControl.VisibleCancelButton = false;
            clientControl.DisabledConfirmCancel = true;

            clientControl.Dock = DockStyle.Fill;
            clientControl.InitCore(Path.Combine(this.Infrastructure.DesignerPaths.ApplicationRoot, "Config\\config.xml")
                , this.Infrastructure.BusinessCore.UserSession.IDSession
                , this.Infrastructure.WarehouseIndex.ToString());

            clientControl.ESConnector = connector;
            clientControl.InvokeInfo = getInvokeInfo();
            PohodaPreferenceWraper prefWrapper = new PohodaPreferenceWraper(((DataConnector)_connector).Configuration.PreferenceSection);
            // The preferred language is used only when it is enabled and its id is not -1;
            // otherwise the shop's active language is used.
            if (prefWrapper.ImportWithSelectedLanguague && prefWrapper.ImportWithSelectedLanguagueID != -1)
            {
                clientControl.IDSelectedlanguage = prefWrapper.ImportWithSelectedLanguagueID;
            }
            else
            {
                clientControl.IDSelectedlanguage = this.Infrastructure.BusinessCore.ActiveLanguage.IDLanguage;
            }
            clientControl.ForcedImportType = EnumImportMode.UNDEFINED;
            clientControl.ExchangeMethod = import ? EnumExchangeMethod.IMPORTFROMESTOINSHOP : EnumExchangeMethod.EXPORTFROMINSHOPTOES;

            // Uses the same WithFiles rule as UpdateDataToServer. The same flag also asks for a
            // list of imported files, written to importfileinfo.xml in the temp folder.
            clientControl.WithFiles = importProducts.ToString().Contains("WithFiles");
            clientControl.CreateImportFileList = importProducts.ToString().Contains("WithFiles");
            clientControl.ImportFileInfoPath = Path.Combine(Infrastructure.DesignerPaths.Temp, "importfileinfo.xml");
            
            // The connector's import target location is where clientControl reads input from, and
            // its export source location is where export output goes.
            clientControl.InputDir = connector.Configuration.Channels.Import.Locations.TargetDataLocation;
            clientControl.DestDir = connector.Configuration.Channels.Export.Locations.SourceDataLocation;
            clientControl.ImportFileRootDir = clientControl.InputDir;
            clientControl.ExportTypeFile = EnumExchangeFile.XML;
            clientControl.ProtocolPath = getProtocolPath();

            clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(clientControl_OnCompletedDownloadAction);
            clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(clientControl_OnCompletedUploadAction);
            // The last-transfer handler is attached before the ES handler, so it runs first on
            // completion. Because the delegate list is captured when the event fires, its
            // self-removal does not stop the ES handler from running.
            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_LastTransferModifyDate);
            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedESAction);

            // Scheduled runs write the template into a per-warehouse temp subfolder, creating it
            // if needed, so that runs for different warehouses use separate files.
            if (IsScheduled)
            {
                string CurrentDir = Path.Combine(Infrastructure.DesignerPaths.Temp, getWarehouseSubdir());

                if (!Directory.Exists(CurrentDir))
                    Directory.CreateDirectory(CurrentDir);
                esConnectorTemplatePath = Path.Combine(CurrentDir, "esconnectortemplate.xml");
            }
            else
                esConnectorTemplatePath = Path.Combine(Infrastructure.DesignerPaths.Temp, "esconnectortemplate.xml");


            // This must come before schema generation so that the order routes added by GetOptions
            // are part of the configuration the schema is built from.
            configurationModify.ApplyModifycations(connector.Configuration);

            // The generated schema path is handed both to clientControl and to the connector
            // configuration of the channel used in this direction.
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

            exchangeActive = true;

            _runningPhase = "ESExchange";

            Debug("LoadESExchange: calling ClientControl.RunActionAsync");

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

        /// <summary>
        /// Listens DebugEvents send by connector
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void connector_DebugEvent(object sender, Quaretix.InShop.DataConnectors.DebugEventArgs e)
        {
            // Connector debug messages follow the same path as the page's own messages, reaching
            // the caller only for scheduled runs.
            Debug(e.Message);
        }

        /// <summary>
        /// Handles the end of the download phase. On SUCCESS it starts LoadESExchange, which calls
        /// InitCore on clientControl again after the DeInitCore here. On any other result it shows
        /// resultControl, re-enables the next step and raises ExchangeCompleted.
        /// </summary>
        void clientControl_OnCompletedDownloadAction(ResultData args)
        {
            Debug("clientControl_OnCompletedDownloadAction");
            exchangeActive = false;
            clientControl.DeInitCore();
            Debug("clientControl_OnCompletedDownloadAction: after clientControl.DeInitCore");

            resultControl.ProtocolPath = clientControl.ProtocolPath;
            Debug("clientControl_OnCompletedDownloadAction: calling resultControl.UpdateGuiData");
            // The numeric finish state and the error are shown under the DOWNLOAD tag in both the
            // success and the failure case.
            resultControl.UpdateGuiData((int)args.Result, args.Error, "DOWNLOAD");
            Debug("clientControl_OnCompletedDownloadAction: after UpdateGuiData");
            if (this.ExchangeWizard != null)
                this.ExchangeWizard.DataWereChanged = true;
            if (args.Result == EnumFinishState.SUCCESS)
            {
                Debug("clientControl_OnCompletedDownloadAction: calling LoadESExchange");
                LoadESExchange();
            }
            else
            {
                Debug("clientControl_OnCompletedDownloadAction: download failed?");
                if (args.Error != null)
                    Debug("  error " + args.Error.GetType().Name + ": " + args.Error.Message);

                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);

                resultControl.Dock = DockStyle.Fill;

                if (Wizard != null)
                    Wizard.EnableMoveToNextStep();
                if (ExchangeCompleted != null)
                {
                    Debug("clientControl_OnCompletedDownloadAction: calling ExchangeCompleted");
                    // On ABORT the phase is taken from _runningPhase, which at this point is
                    // "LoadDataFromServer".
                    if (args.Result == EnumFinishState.ABORT)
                        args.Phase = _runningPhase;
                    ExchangeCompleted(args);
                    Debug("clientControl_OnCompletedDownloadAction: after ExchangeCompleted");
                }
            }


        }

        /// <summary>
        /// Handles the end of the upload phase and decides which result to report. If the earlier
        /// ES phase ended in something other than SKIPPED or SUCCESS, its result is reported
        /// instead of the upload result.
        /// </summary>
        void clientControl_OnCompletedUploadAction(ResultData args)
        {
            Debug("clientControl_OnCompletedUploadAction");
            exchangeActive = false;
            clientControl.DeInitCore();
            if (this.ExchangeWizard != null)
                this.ExchangeWizard.DataWereChanged = true;

            pControlHolder.Controls.Clear();
            pControlHolder.Controls.Add(resultControl);

            resultControl.ProtocolPath = clientControl.ProtocolPath;
            Debug("clientControl_OnCompletedUploadAction: clientControl.ProtocolPath=" + clientControl.ProtocolPath);
            Debug("clientControl_OnCompletedUploadAction: calling UpdateGuiData, resultControl.LogFolder=" + resultControl.LogFolder);
            resultControl.UpdateGuiData((int)args.Result, args.Error, "UPLOAD");
            Debug("clientControl_OnCompletedUploadAction: after UpdateGuiData");
            resultControl.Dock = DockStyle.Fill;

            if (args.Error != null)
                Debug("  error " + args.Error.GetType().Name + ": " + args.Error.Message);


            if (ExchangeCompleted != null)
            {
                ResultData arg = args;
                // Example: if the ES phase ended in an error and the upload ended in ABORT, the ES
                // result is reported with its Result changed to ABORT. If the ES phase succeeded,
                // the upload args are reported, with Phase filled in on ABORT.
                if (esResultData != null && esResultData.Result != EnumFinishState.SKIPPED && esResultData.Result != EnumFinishState.SUCCESS)
                {
                    arg = esResultData;
                    if (arg.Result != EnumFinishState.ABORT && args.Result == EnumFinishState.ABORT)
                        arg.Result = EnumFinishState.ABORT;
                }
                else if (args.Result == EnumFinishState.ABORT)
                    args.Phase = _runningPhase;

                Debug("clientControl_OnCompletedUploadAction: calling ExchangeCompleted");
                ExchangeCompleted(arg);
                Debug("clientControl_OnCompletedUploadAction: after ExchangeCompleted");
            }
            if (Wizard != null)
                Wizard.EnableMoveToNextStep();
        }

        /// <summary>
        /// Runs once per ES phase and removes itself first. After a successful import, each
        /// entity's "&lt;name&gt;Temp" last-transfer value, if set, becomes the "&lt;name&gt;"
        /// value and the Temp value is reset to MinValue. After a failed import, only the Temp
        /// values are reset; exports change nothing.
        /// </summary>
        void clientControl_LastTransferModifyDate(ResultData args)
        {
            clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(clientControl_LastTransferModifyDate);
            // The conditional is equivalent to import && Result == SUCCESS.
            if (import ? args.Result == EnumFinishState.SUCCESS : false)
            {
                foreach (ExchangeEntity item in clientControl.ESConnector.CurrentChannel.Entites)
                {
                    // Example: for an entity named Order, the value stored under OrderTemp for the
                    // PohodaConnector key is promoted to Order. SqlDateTime.MinValue marks that no
                    // value is stored.
                    SqlDateTime lastTransfer = DBLastTransfer.getLastTransfer(Infrastructure.DbEngine, "PohodaConnector", item.Name + "Temp");
                    if (lastTransfer != SqlDateTime.MinValue)
                    {
                        DBLastTransfer.setLastTransfer(Infrastructure.DbEngine, "PohodaConnector", item.Name, lastTransfer);
                        DBLastTransfer.setLastTransfer(Infrastructure.DbEngine, "PohodaConnector", item.Name + "Temp", SqlDateTime.MinValue);
                    }

                }
            }
            else
            {
                if (import ? args.Result != EnumFinishState.SUCCESS : false)
                {
                    foreach (ExchangeEntity item in clientControl.ESConnector.CurrentChannel.Entites)
                    {
                        DBLastTransfer.setLastTransfer(Infrastructure.DbEngine, "PohodaConnector", item.Name + "Temp", SqlDateTime.MinValue);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the end of the ES phase. It restores the orders schema path, keeps the result in
        /// esResultData and updates resultControl. It then either chains UpdateDataToServer or
        /// finishes the run.
        /// </summary>
        void clientControl_OnCompletedESAction(ResultData args)
        {
            // This undoes the swap made in GetOptions for a full order connection, so that the
            // manager's setting persists only for this run.
            if (!string.IsNullOrEmpty(_ordersImportSchemaPath) && ConnectorManager != null)
            {
                ConnectorManager.OrdersImportSchemaPath = _ordersImportSchemaPath;
            }

            Debug("clientCotrol_OnCompletedESAction, Result=" + args.Result.ToString());
            esResultData = args;
            exchangeActive = false;
            Debug("clientControl_OnCompletedESAction: calling clientControl.DeInitCore");
            clientControl.DeInitCore();
            Debug("clientControl_OnCompletedESAction: after clientControl.DeInitCore");

            if (getWasImportSelected())
            {
                if (this.ExchangeWizard != null)
                    this.ExchangeWizard.DataWereChanged = true;
            }

            // resultControl.LogFolder is set in StartExchange and may have been replaced by
            // LogManager_LogFinish; it is exposed to the caller through LogFolder.
            LogFolder = resultControl.LogFolder;
            resultControl.ProtocolPath = clientControl.ProtocolPath;
            Debug("clientControl_OnCompletedESAction: calling resultControl.UpdateGuiData, protocolPath=" + clientControl.ProtocolPath);
            resultControl.UpdateGuiData((int)args.Result, args.Error, "ES");
            Debug("clientControl_OnCompletedESAction: after resultControl.UpdateGuiData");
            // The upload starts whatever the ES result was; clientControl_OnCompletedUploadAction
            // then reports an ES failure in place of the upload result.
            if (import && afterImportSendToServer)
            {
                Debug("clientControl_OnCompletedESAction: calling UpdateDataToServer()");
                UpdateDataToServer();
            }
            else
            {
                Debug("clientControl_OnCompletedESAction: finishing");
                // On the finishing path, the progress control is replaced by the result control,
                // and only then are the caller and the wizard released.
                clientControl.ClearProgress();
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);
                resultControl.Dock = DockStyle.Fill;
                if (true)
                {
                    if (Wizard != null)
                        Wizard.EnableMoveToNextStep();
                    if (ExchangeCompleted != null)
                    {
                        if (args.Result == EnumFinishState.ABORT)
                            args.Phase = _runningPhase;
                        ExchangeCompleted(args);
                    }
                }

            }
        }

        /// <summary>
        /// Records where the log was written and backs up the generated schema into a numbered
        /// subfolder of it. The subfolder is named after the integer value of
        /// BackupFolder.Miscellaneously.
        /// </summary>
        void LogManager_LogFinish(LogManagerEventArgs e)
        {
            Debug(String.Format("LogManager_LogFinish, action: {0}, result: {1}", e.Action, e.CompleteState));
            // Removes itself, so each subscription made in LoadESExchange handles one log finish.
            LogManager.LogFinish -= new LogManager.LogManagerEventHandler(LogManager_LogFinish);
            resultControl.LogFolder = e.LogFolder;

            //zalohovani importniho schematu
            try
            {
                Debug("LogManager_LogFinish: zalohovani importniho schematu");
                // File.Copy does not overwrite, so an existing backup file, a missing folder or a
                // missing template throws and ends up in the empty catch below.
                if (!string.IsNullOrEmpty(esConnectorTemplatePath))
                    File.Copy(esConnectorTemplatePath, Path.Combine(Path.Combine(e.LogFolder, ((int)BackupFolder.Miscellaneously).ToString()), new FileInfo(esConnectorTemplatePath).Name));
                Debug("LogManager_LogFinish: after zalohovani importniho schematu");
            }
            catch (Exception)
            {
                // nemelo by to nic bodnout
            }
        }

        #endregion

        #region IESExecutorControl Members
        /// <summary>
        /// Raised once at the end of a run with the result to report, or with an ABORT in the
        /// "initialization" phase when StartExchange fails.
        /// </summary>
        public event ExchangeClientControl.CompletedAction ExchangeCompleted;

        public event EventHandler<System.ComponentModel.ProgressChangedEventArgs> OnProgressChanged;

        public event EventHandler<MaxActionValueSetEventArgs> OnMaxActionValueSet;

        public event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;

        /// <summary>
        /// A null value means an interactive run; an InvokeType of SCHEDULED turns on per-warehouse
        /// paths and Debug messages.
        /// </summary>
        public ExchangeInvokeInfo InvokeInfo
        {
            get
            {
                return _InvokeInfo;
            }
            set
            {
                _InvokeInfo = value;
            }
        }

        public int IDTaskRun { get => _idTaskRun; set => _idTaskRun = value; }

        /// <summary>
        /// The setter only stores a fallback; while an ExchangeWizard is attached, the getter keeps
        /// returning the wizard's manager.
        /// </summary>
        public PohodaConnectorManager ConnectorManager
        {
            get
            {
                return GetConnectorManager();
            }
            set
            {
                _ConnectorManager = value;
            }
        }

        public string LogFolder { get => _logFolder; set => _logFolder = value; }

        /// <summary>
        /// Import and Export are two views of the same flag; setting Export to true sets import to
        /// false.
        /// </summary>
        public bool Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
            }
        }

        public bool Export
        {
            get
            {
                return !import;
            }
            set
            {
                import = !value;
            }
        }
        /// <summary>
        /// When no value has been set, or after Dispose, the getter falls back to
        /// InstanceInfo.Infrastructure.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get
            {
                if (_Infrastructure != null)
                    return _Infrastructure;
                else
                    return InstanceInfo.Infrastructure;
            }
            set
            {
                _Infrastructure = value;
            }
        }


        #endregion



        /// <summary>
        /// For scheduled runs with debugging enabled, the message is forwarded through
        /// OnProgressChanged with a percentage of 0 and a "Debug: " prefix; otherwise it is
        /// dropped.
        /// </summary>
        private void Debug(string msg)
        {
            if (_InvokeInfo != null && _InvokeInfo.InvokeType == EnumExchangeInvokeType.SCHEDULED && _debugEnabled)
            {
                var pce = new ProgressChangedEventArgs(0, "Debug: " + msg);
                OnProgressChanged(this, pce);
            }
        }

        #region IESExecutorControl implementation

        /// <summary>
        /// Zahajuje export operaci.
        /// </summary>
        /// <param name="silentMode">pokud je true, budou züstavat viditelné pouze nejnutnejší elementy</param>
        public void StartExchange(Boolean silentMode)
        {
            try
            {
                Debug("StartExchange");
                // Options must be read before the connector and control exist, since they decide
                // the phase and the modes copied onto the connector.
                GetOptions();

                // A new client control and connector are created for each start, so each run
                // begins without subscriptions left over from a previous one.
                clientControl = new ExchangeClientControl(); ;
                _connector = new PohodaConnector(
                    DataConnectorDeployer.GetConfigPath(typeof(PohodaConnector)),
                    new DataConnectorRelationDatabase(this.Infrastructure.DbEngine, "PohodaConnector"),
                    getDataStore());
                Debug("PohodaConnector.ConfigPath=" + _connector.Configuration.Path);

                _connector.DebugEvent += new EventHandler<Quaretix.InShop.DataConnectors.DebugEventArgs>(connector_DebugEvent);


                LogService logService = _connector.Configuration.LogService;
                // A new log subfolder, named by the current time in dd-MM-yyyy-HH-mm-ss form, is
                // created when no current folder is set or it still equals the base folder.
                if ((logService.CurrentFolder == logService.Folder) || string.IsNullOrEmpty(logService.CurrentFolder))
                {
                    logService.CurrentFolder = Path.Combine(logService.Folder, DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));
                }
                resultControl.LogFolder = logService.CurrentFolder;
                resultControl.SilentMode = silentMode;

                // Progress, debug, action-list and maximum-value events from clientControl are
                // forwarded through this page's own events for the whole run.
                clientControl.OnProgressChanged += new EventHandler<System.ComponentModel.ProgressChangedEventArgs>(clientControl_OnProgressChanged);
                clientControl.OnDebug += new EventHandler<Quaretix.InShop.DataExchange.DebugEventArgs>(clientControl_OnDebug);
                clientControl.OnActionsCreated += new EventHandler<ActionsCreatedEventArgs>(clientControl_OnActionsCreated);
                clientControl.OnMaxActionValueSet += new EventHandler<MaxActionValueSetEventArgs>(clientControl_OnMaxActionValueSet);

                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(clientControl);

                // Only an export with SynchronizeBeforeExport downloads first; every other run
                // starts the ES exchange directly.
                if (!import && beforeExportDownloadFromServer)
                    LoadDataFromServer();
                else
                    LoadESExchange();

                if (Wizard != null)
                {
                    Wizard.DisableMoveToNextStep();
                    Wizard.DisableMoveToBackStep();
                }
            }
            catch (Exception ex)
            {
                Debug("Error in StartExchange: " + ex.Message);
                // The exception is logged through the protocol sender before the result control
                // replaces the progress view.
                Codebooks.ProtocolSender.Instance.LogException(ex, this.Infrastructure);
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);

                resultControl.Dock = DockStyle.Fill;
                // The ABORT result is raised only when no run is active, so a run that did start
                // reports through its own completion handler.
                if (!exchangeActive && ExchangeCompleted != null)
                {
                    ResultData arg = new ResultData();
                    arg.Result = EnumFinishState.ABORT;
                    arg.Phase = "initialization";
                    arg.Error = ex;
                    ExchangeCompleted(arg);
                }
            }
        }

        /// <summary>
        /// Zastavuje operaci
        /// </summary>
        public void StopExchange()
        {
            // Before StartExchange has created the control, this does nothing.
            if (clientControl != null)
                clientControl.StopExchange();
        }

        /// <summary>
        /// These forwarders re-raise clientControl events with this page as the sender, and only
        /// when someone has subscribed.
        /// </summary>
        void clientControl_OnMaxActionValueSet(object sender, MaxActionValueSetEventArgs e)
        {
            if (OnMaxActionValueSet != null)
            {
                OnMaxActionValueSet(this, e);
            }
        }

        /// <summary>
        /// Messages from the exchange client follow the same scheduled-only Debug path.
        /// </summary>
        void clientControl_OnDebug(object sender, Quaretix.InShop.DataExchange.DebugEventArgs e)
        {
            Debug(e.Message);
        }

        void clientControl_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnProgressChanged != null)
            {
                OnProgressChanged(this, e);
            }
        }

        void clientControl_OnActionsCreated(object sender, ActionsCreatedEventArgs e)
        {
            if (OnActionsCreated != null)
            {
                OnActionsCreated(this, e);
            }
        }
        #endregion "IESExecutorControl implementation"

    }
}
