/*
 * Binds a settings screen for a connector to an external SQL Server database. LoadSettings fills
 * the connection fields, the e-shop choice, the import options, the code-book mapping grids and
 * the transfer-rule trees from connectorManager.Settings, and Save writes them all back. The
 * eventsEnabled flag gates SaveEnable, so change handlers only mark the form as changed once
 * values are in place. Connecting fills the e-shop list first, then the mapping grids, and sets
 * ConnectedToMoneyDB. RefreshFormMenu combines that flag with the e-shop selection and the
 * convertor's state to enable the import, export and convert buttons, and ShowWizard saves before
 * it generates config and opens a wizard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.MoneyS5;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.MoneyS5Connectors.Utils;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.DataConvertorWizard;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
    public partial class ModuleControl : System.Windows.Forms.UserControl
    {
        //---- Definition ----

        // Data
        private Level selectedLevel = null;
        /// <summary>
        /// Created once in the constructor and shared by both schema helpers. It supplies Settings
        /// (read in LoadSettings, written in Save), the schema paths, the setuper's log folders and
        /// the Convertor used by RefreshFormMenu and the convert wizard.
        /// </summary>
        private MoneyS5ConnectorManager connectorManager;

        /// <summary>
        /// Fills and saves the three import rule trees (catalogue, customer, orders), each
        /// addressed by a schema path taken from connectorManager.
        /// </summary>
        private ImportSchemaSetuperUIHelper importSchemaSetuperUIHelper;
        /// <summary>
        /// Handles the single export rule tree for orders, which is addressed by the
        /// TransferRulesSetting object with ID "Orders" rather than by a path.
        /// </summary>
        private ExportSchemaSetuperUIHelper exportSchemaSetuperUIHelper;
        // udalosti zmen se zpracovavaji az po nacteni hodnot do controlu
        private bool eventsEnabled = false;
        /// <summary>
        /// Becomes true at the end of the first LoadSettings that completes, and from then on stops
        /// the rule trees from being refilled.
        /// </summary>
        private bool isSettingsLoaded = false;
        // spojeni s DB Money S5 se podarilo a ciselniky jsou nactene
        private bool ConnectedToMoneyDB = false;
        // valid values
        private List<DatabaseRow> validPrices;
        /// <summary>
        /// Code lists read from the external database by LoadMappingCollections. They feed the
        /// mapping grids' context menus and the cell painting that flags unknown codes. They stay
        /// null until the first successful read, and while null the painting leaves cells alone.
        /// </summary>
        private List<DatabaseRow> validVatRates;
        private List<DatabaseRow> validDeliveryMethods;
        private List<DatabaseRow> validPaymentMethods;
        private List<DatabaseRow> validLanguages;

        /// <summary>
        /// Only used in ModuleControl_Load to fetch the import and export toolbar images from the
        /// BaseCodebook resources.
        /// </summary>
        private ComponentResourceManager resources = new ComponentResourceManager(typeof(Quaretix.InShop.Designer.Codebooks.BaseCodebook));

        //---- Constructor ----
        public ModuleControl()
        {
            // Must run first, because every following line assigns to controls that the designer
            // code creates.
            InitializeComponent();

            // nastaveni modulu se ctou a ukladaji pres SqlSettingsProvider do konfigurace uzivatele
            Quaretix.inShop.DatabaseLayer.DBEngine.SqlSettingsProvider.SqlConfig = InstanceInfo.Infrastructure.SQLConfig;
            // Keep this after the SqlConfig assignment above: module settings are read and saved
            // through that provider, so it has to point at the user's configuration before the
            // manager exists.
            connectorManager = new MoneyS5ConnectorManager(InstanceInfo.Infrastructure);

            // The history tab browses both the current log folder and an older alternative one,
            // both provided by the connector's setuper.
            logProtocolExplorer2.AlternativeLogFolderRoot = connectorManager.Setuper.OldLogFolder;
            logProtocolExplorer2.LogFolderRoot = connectorManager.Setuper.LogFolder;

            // Both helpers receive the same language manager and the same connectorManager
            // instance, so the trees they fill and save match the schemas the manager uses.
            importSchemaSetuperUIHelper = new ImportSchemaSetuperUIHelper(InstanceInfo.Infrastructure.LanguageManager, connectorManager);
            exportSchemaSetuperUIHelper = new ExportSchemaSetuperUIHelper(InstanceInfo.Infrastructure.LanguageManager, connectorManager);

            // Applied last so the theme reaches every control that InitializeComponent created.
            ThemeColorManager.ThemeForm(this);
        }

        //---- Methods ----

        internal void ChangeLanguage()
        {
        }

        /// <summary>
        /// Pri zavreni modulu se zepta na ulozeni neulozenych zmen.
        /// </summary>
        internal void SaveSettings()
        {
            // The enabled state of the save button works as the dirty flag: SaveEnable sets it,
            // while Save and LoadSettings clear it. The user is only asked when edits are pending,
            // and a No answer leaves Settings unchanged.
            if (btnSaveChanges.Enabled)
            {
                // The title and the question come from the language manager by numeric ID, and
                // only a Yes answer runs Save.
                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4370),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(5475),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    Save();
            }
        }

        /// <summary>
        /// Naplni controly z nastaveni konektoru; pri vyplnenem spojeni nacte e-shopy a ciselniky z DB Money S5.
        /// </summary>
        public void LoadSettings()
        {
            // Clearing the flag and disabling events first means the assignments below do not mark
            // the form as changed. The finally block turns events back on even if loading throws.
            btnSaveChanges.Enabled = false;
            eventsEnabled = false;
            try
            {
                // stromy pravidel se plni jen poprve, dalsi nacteni zachova upravy uzivatele
                if (!isSettingsLoaded)
                {
                    // The trees are only filled on the first load, so a later reload keeps any
                    // rule edits the user has not saved yet.
                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwCatalogue, connectorManager.CatalogueImportSchemaPath);
                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwCustomer, connectorManager.CustomerImportSchemaPath);
                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwOrders, connectorManager.OrdersImportSchemaPath);
                    // The export tree is sourced from the rule object with ID "Orders", which Save
                    // later passes back to SaveSchema.
                    exportSchemaSetuperUIHelper.FillDropDownTreeView(stwOrdersExport, connectorManager.Setuper.TransferRulesSetting.GetObjectByID("Orders"));
                }

                // The connection fields are copied first because LoadEShops and
                // LoadMappingCollections read them from the controls, not from Settings.
                tbServerName.Text = connectorManager.Settings.SQLServerName;
                tbInstanceName.Text = connectorManager.Settings.SQLInstanceName;
                rbSQL.Checked = connectorManager.Settings.SQLAuthorization;
                // Both radio buttons are set explicitly as complements: SQLAuthorization true
                // selects SQL login, false selects Windows authentication, and rbWA_CheckedChanged
                // then enables or disables the UID and password boxes.
                rbWA.Checked = !connectorManager.Settings.SQLAuthorization;
                tbUID.Text = connectorManager.Settings.SQLID;
                tbPassword.Text = connectorManager.Settings.SQLPassword;
                tbDatabase.Text = connectorManager.Settings.SQLDB;

                // DateTimePicker nesnese hodnotu mimo MinDate..MaxDate
                dtpOrderDateTimeIgnoreTo.Value = (connectorManager.Settings.OrderDateTimeIgnoreTo < dtpOrderDateTimeIgnoreTo.MinDate) ? dtpOrderDateTimeIgnoreTo.MinDate : connectorManager.Settings.OrderDateTimeIgnoreTo;
                // These two checkboxes map one-to-one to Settings flags;
                // cbLogService_CheckedChanged does not prompt here because events are off.
                cbPriceWithVat.Checked = connectorManager.Settings.UsePriceWithVat;
                cbLogService.Checked = connectorManager.Settings.LogServiceEnable;

                // The level is reset before the lookup, so an empty stored ID, or one the lookup
                // cannot resolve, leaves no stale level and empties the text box.
                selectedLevel = null;
                if (!string.IsNullOrEmpty(connectorManager.Settings.Level))
                    selectedLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(connectorManager.Settings.Level);
                // An empty text here also disables the unselect button through the TextChanged
                // handler.
                avleNewLevelParentLevel.Text = selectedLevel != null ? selectedLevel.Name : string.Empty;

                // Image and attachment options are copied as they are, with each folder path kept
                // next to the flag it belongs to.
                chbImageCategory.Checked = connectorManager.Settings.ImportCategoryImg;
                tbFileDirectory.Text = connectorManager.Settings.SourceFileLocationImgCategory;
                chbImageProduct.Checked = connectorManager.Settings.ImportProductImg;
                tbFileDirectory2.Text = connectorManager.Settings.SourceFileLocationImgProduct;
                chbImageDBProduct.Checked = connectorManager.Settings.ImportProductImgDB;
                chbPrioritizeImageFromDB.Checked = connectorManager.Settings.PrioritizeImageFromDB;
                chbAttachmentDBProduct.Checked = connectorManager.Settings.ImportProductAttachmentDB;
                tbFileDirectoryDB.Text = connectorManager.Settings.SourceFileLocationFromDB;

                // e-shopy az po vyplneni spojeni, ciselniky az po volbe e-shopu
                LoadEShops();
                // Must follow LoadEShops: LoadMappingCollections sets the data source's active
                // e-shop from the combo's selected value, which LoadEShops has just restored.
                LoadMappingCollections();

                // Runs after both loads so the toolbar and warning reflect the fresh connection
                // flag and e-shop selection.
                RefreshFormMenu();
                // Set inside the try, so a load that throws leaves it false and the next call
                // fills the rule trees again.
                isSettingsLoaded = true;
            }
            finally
            {
                // Re-enabled even on failure, so later user edits still mark the form as changed.
                eventsEnabled = true;
            }
        }

        /// <summary>
        /// Server a instance tak, jak jsou zadany na obrazovce; bez instance jen server.
        /// </summary>
        private string getGUI_SQLFullName()
        {
            // For example, server "srv" with no instance gives "srv", and with instance "inst"
            // gives "srv\inst". An empty server gives an empty string even when an instance is
            // filled, and callers treat that as missing connection data.
            if (string.IsNullOrEmpty(tbServerName.Text))
                return string.Empty;
            if (string.IsNullOrEmpty(tbInstanceName.Text))
                return tbServerName.Text;
            return tbServerName.Text + "\\" + tbInstanceName.Text;
        }

        /// <summary>
        /// GUID e-shopu zvoleneho v Money S5.
        /// </summary>
        private string eShopGUID
        {
            // Reads the GUID column through ValueMember; the cast gives null when nothing is
            // selected or the data source was cleared.
            get { return cmbAgenda.SelectedValue as string; }
        }

        /// <summary>
        /// Nazev e-shopu zvoleneho v Money S5 ve tvaru "Nazev (Kod)".
        /// </summary>
        private string eShopName
        {
            // Returns null unless the selected item is an e-shop object, so RefreshFormMenu sees a
            // cleared list as "no e-shop".
            get { return cmbAgenda.SelectedItem is MoneyS5eShopGUID ? ((MoneyS5eShopGUID)cmbAgenda.SelectedItem).Name : null; }
        }

        /// <summary>
        /// Nacte e-shopy z DB Money S5 a zvoli ulozeny; bez serveru nebo databaze zustane seznam prazdny.
        /// </summary>
        private void LoadEShops()
        {
            // Clearing the source first means that, when the precondition below fails, eShopGUID
            // and eShopName become null and RefreshFormMenu keeps the toolbar disabled.
            cmbAgenda.DataSource = null;
            if (string.IsNullOrEmpty(getGUI_SQLFullName()) || string.IsNullOrEmpty(tbDatabase.Text))
                return;

            // The display and value members are set before binding so the bound list shows names
            // and yields GUIDs straight away.
            cmbAgenda.DisplayMember = "Name";
            cmbAgenda.ValueMember = "GUID";
            // Arguments go in the order database, server, Windows-auth flag, password, user ID, as
            // in the other MoneyS5Access calls. Errors from this read are not handled here and
            // reach the caller.
            cmbAgenda.DataSource = MoneyS5Access.GetEShopGUIDs(tbDatabase.Text, getGUI_SQLFullName(), rbWA.Checked, tbPassword.Text, tbUID.Text);
            // Restores the saved e-shop only when one was stored; otherwise the combo keeps
            // whatever binding selected.
            if (!string.IsNullOrEmpty(connectorManager.Settings.eShopGUID))
                cmbAgenda.SelectedValue = connectorManager.Settings.eShopGUID;
        }

        /// <summary>
        ///  Ulozi nastaveni.
        /// </summary>
        private void Save()
        {
            // Copies every connection field back from the controls, mirroring what LoadSettings
            // filled.
            connectorManager.Settings.SQLServerName = tbServerName.Text;
            connectorManager.Settings.SQLInstanceName = tbInstanceName.Text;
            // Stored from rbSQL, so true means SQL login, matching how LoadSettings sets the radio
            // buttons.
            connectorManager.Settings.SQLAuthorization = rbSQL.Checked;
            connectorManager.Settings.SQLID = tbUID.Text;
            connectorManager.Settings.SQLPassword = tbPassword.Text;
            connectorManager.Settings.SQLDB = tbDatabase.Text;
            // Both can be null when no e-shop is selected.
            connectorManager.Settings.eShopGUID = eShopGUID;
            connectorManager.Settings.eShopName = eShopName;

            // Only the date part is stored; the time of day chosen in the picker is dropped.
            connectorManager.Settings.OrderDateTimeIgnoreTo = dtpOrderDateTimeIgnoreTo.Value.Date;
            connectorManager.Settings.UsePriceWithVat = cbPriceWithVat.Checked;
            connectorManager.Settings.LogServiceEnable = cbLogService.Checked;

            // bez zvolene kategorie se pouzije hlavni kategorizace
            Level level = selectedLevel;
            // With no chosen level, the main categorization level is looked up by external ID. If
            // that also fails, Level becomes empty and LevelType becomes ROOT. Because the
            // fallback is stored, the next LoadSettings shows the fallback level's name instead of
            // an empty box.
            if (level == null)
                level = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID("MAINCATEGORIZATION_LEVEL");
            if (level != null)
            {
                // The stored UniqueID is what LoadSettings later passes to GetLevelByExternalID to
                // restore the selection.
                connectorManager.Settings.Level = level.UniqueID;
                connectorManager.Settings.LevelType = (int)level.Type;
            }
            else
            {
                connectorManager.Settings.Level = string.Empty;
                connectorManager.Settings.LevelType = (int)EnumLevelType.ROOT;
            }

            // Image and attachment flags and folders are written back in the same pairs that
            // LoadSettings read.
            connectorManager.Settings.ImportCategoryImg = chbImageCategory.Checked;
            connectorManager.Settings.SourceFileLocationImgCategory = tbFileDirectory.Text;
            connectorManager.Settings.ImportProductImg = chbImageProduct.Checked;
            connectorManager.Settings.SourceFileLocationImgProduct = tbFileDirectory2.Text;
            connectorManager.Settings.ImportProductImgDB = chbImageDBProduct.Checked;
            connectorManager.Settings.PrioritizeImageFromDB = chbPrioritizeImageFromDB.Checked;
            connectorManager.Settings.ImportProductAttachmentDB = chbAttachmentDBProduct.Checked;
            connectorManager.Settings.SourceFileLocationFromDB = tbFileDirectoryDB.Text;

            // Each grid is read back into its mapping setting through UIMappingHelper, which is
            // also what builds the grid rows on load.
            connectorManager.Settings.VatRateMapping = UIMappingHelper.GetMappingValues(dgvVatRates);
            connectorManager.Settings.PriceListMapping = UIMappingHelper.GetMappingValues(dgvPriceLists);
            connectorManager.Settings.CurrencyMapping = UIMappingHelper.GetMappingValues(dgvCurrencies);
            connectorManager.Settings.CountryMapping = UIMappingHelper.GetMappingValues(dgvCountries);
            connectorManager.Settings.DeliveryMethodsMapping = UIMappingHelper.GetMappingValues(dgvDeliveryMethods);
            connectorManager.Settings.PaymentsMapping = UIMappingHelper.GetMappingValues(dgvPaymentMethods);
            connectorManager.Settings.LanguagesMapping = UIMappingHelper.GetMappingValues(dgvLanguages);

            // pravidla prenosu se ukladaji spolu s nastavenim
            importSchemaSetuperUIHelper.SaveSchema(connectorManager.CatalogueImportSchemaPath);
            // The rule trees are saved to the same paths and rule object they were filled from, so
            // they persist together with the other settings.
            importSchemaSetuperUIHelper.SaveSchema(connectorManager.CustomerImportSchemaPath);
            importSchemaSetuperUIHelper.SaveSchema(connectorManager.OrdersImportSchemaPath);
            exportSchemaSetuperUIHelper.SaveSchema(connectorManager.Setuper.TransferRulesSetting.GetObjectByID("Orders"));

            // Settings are persisted first and the SQL configuration is applied afterwards; the
            // dirty flag is cleared only after both succeed.
            connectorManager.Settings.Save();
            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
            // Left enabled if anything above throws, so the pending changes still count as
            // unsaved.
            btnSaveChanges.Enabled = false;
        }

        /// <summary>
        /// Po zmene dat pruvodcem obnovi moduly, ktere je zobrazuji.
        /// </summary>
        private void RefreshDataInModules()
        {
            // Asks other designer modules, identified by fixed GUIDs, to run their "Refresh"
            // method; the last call also passes a comma-separated argument.
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9"), false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("7B5C485D-35E2-437b-96D9-74874800D58E"), false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("2691A3A4-0AF7-462b-9BC8-71919F7EB9AF"), false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("1D518F87-CD77-405d-97EE-C0621487B75A"), false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("FDFE6679-F551-4773-96A9-3E84B009E92F"), false, "Refresh", "Manufacturers,Properties");
        }

        /// <summary>
        /// Overi spojeni s DB Money S5; pri uspechu nacte e-shopy a ciselniky, jinak zobrazi chybu.
        /// </summary>
        private void btnTestJetsoftMoney_Click(object sender, EventArgs e)
        {
            string error;
            // On success the e-shops are reloaded and then the mappings, which set
            // ConnectedToMoneyDB when they complete. On failure the flag is cleared and the
            // returned error text is shown.
            if (MoneyS5Access.DBIsJetSoft(tbDatabase.Text, getGUI_SQLFullName(), rbWA.Checked, tbPassword.Text, tbUID.Text, out error))
            {
                LoadEShops();
                LoadMappingCollections();
            }
            else
            {
                ConnectedToMoneyDB = false;
                MessageBox.Show(error, btnTestJetsoftMoney.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Marks the form as changed whether the test passed or failed (when events are on),
            // then updates the toolbar to the new connection state.
            SaveEnable();
            RefreshFormMenu();
        }

        /// <summary>
        /// Nabidne databaze Money S5 na zadanem serveru; zvolena se doplni do pole Databaze.
        /// </summary>
        private void btnFindJetsoftMoney_Click(object sender, EventArgs e)
        {
            // The menu is built before the try; on any error the message is shown and the method
            // returns without showing the menu.
            ContextMenuStrip menu = new ContextMenuStrip();
            try
            {
                string server = getGUI_SQLFullName();
                // Connects to the server's master database, using Windows authentication or the
                // SQL login from the fields depending on the radio button.
                using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(rbWA.Checked
                    ? String.Format("Data Source={0};Initial Catalog=master;Trusted_Connection=yes", server)
                    : String.Format("Data Source={0};Initial Catalog=master;User ID={1};Password={2}", server, tbUID.Text, tbPassword.Text)))
                {
                    // Reads every database name in alphabetical order; the loop after this block
                    // removes each one that fails the DBIsJetSoft check, iterating backwards so
                    // the removals do not shift unvisited indexes.
                    connection.Open();
                    using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("SELECT name FROM sys.databases ORDER BY name", connection))
                    using (System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader())
                        while (reader.Read())
                            menu.Items.Add(reader.GetString(0));
                }
                // jen databaze s pohledy Money S5
                for (int i = menu.Items.Count - 1; i >= 0; i--)
                    if (!MoneyS5Access.DBIsJetSoft(menu.Items[i].Text, server, rbWA.Checked, tbPassword.Text, tbUID.Text))
                        menu.Items.RemoveAt(i);
            }
            catch (Exception ex)
            {
                // Connection, query and check failures all end here with a warning and no menu.
                MessageBox.Show(ex.Message, btnFindJetsoftMoney.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Picking an item only fills the database field; loading e-shops and mappings still
            // needs the test button or a reload.
            menu.ItemClicked += delegate(object s, ToolStripItemClickedEventArgs args) { tbDatabase.Text = args.ClickedItem.Text; };
            // Shown directly below the button.
            menu.Show(btnFindJetsoftMoney, 0, btnFindJetsoftMoney.Height);
        }

        private void rbWA_CheckedChanged(object sender, EventArgs e)
        {
            // The user ID and password only apply to SQL login, so they are disabled while Windows
            // authentication is selected.
            tbUID.Enabled = tbPassword.Enabled = !rbWA.Checked;
            SaveEnable();
        }

        /// <summary>
        /// Shared handler for controls whose change only needs to mark the form as changed.
        /// </summary>
        private void settings_Changed(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void LoadMappingCollections()
        {
            // Runs only when server and database are filled and either Windows authentication is
            // chosen or both user ID and password are filled. For example, SQL login with an empty
            // password skips everything, and ConnectedToMoneyDB keeps its previous value.
            if (string.IsNullOrEmpty(getGUI_SQLFullName()) == false
                && string.IsNullOrEmpty(tbDatabase.Text) == false
                && ((rbWA.Checked == false && string.IsNullOrEmpty(tbPassword.Text) == false && string.IsNullOrEmpty(tbUID.Text) == false) || rbWA.Checked))
            {
                try
                {
                    // One access object is used for all reads below, with the connection taken
                    // from the current controls, not from Settings.
                    MoneyS5Access MA = new MoneyS5Access(tbDatabase.Text, getGUI_SQLFullName(), rbWA.Checked, tbPassword.Text, tbUID.Text);

                    //nastavim aktivni eshop v datovem zdroji
                    MA.SelectedEShop = this.eShopGUID;

                    // nacist Ceniky
                    validPrices = MA.GetPrices();
                    // Each context menu is built right after its list is read, so the grids offer
                    // the database codes.
                    UIMappingHelper.CreateContextMenu(dgvPriceLists, validPrices);

                    // nacist DPH z Money
                    validVatRates = MA.GetVatRates();
                    UIMappingHelper.CreateContextMenu(dgvVatRates, validVatRates);

                    // nacist dopravy a platby
                    try
                    {
                        // Deliveries and payments are read in their own try: a failure shows a
                        // warning and loading continues, with these two fields keeping the values
                        // they had before (null on the first load).
                        validDeliveryMethods = MA.GetDeliveryMethods();
                        validPaymentMethods = MA.GetPaymentTypes();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Nelze získat seznam doprav a plateb z Money S5. \n\n" + ex.Message, "Chyba při komunikaci s DB Money S5!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }


                    // nacist jazyky
                    validLanguages = MA.GetLanguages();

                    // The menus for deliveries, payments and languages are built only after
                    // languages are read, so a failure in GetLanguages leaves all three without
                    // new menus.
                    UIMappingHelper.CreateContextMenu(dgvDeliveryMethods, validDeliveryMethods);
                    UIMappingHelper.CreateContextMenu(dgvPaymentMethods, validPaymentMethods);
                    UIMappingHelper.CreateContextMenu(dgvLanguages, validLanguages);

                    // Sazba DPH
                    UIMappingHelper.BuildDataGridViewRow(dgvVatRates, (BasicCollection)InstanceInfo.Infrastructure.BusinessCore.GetVatRates(), connectorManager.Settings.VatRateMapping,
                        validVatRates, new UIMappingHelper.GetString(delegate(ISObjectBase o) { return ((VATRate)o).Description; }));

                    // Cenik
                    UIMappingHelper.BuildDataGridViewRow(dgvPriceLists, (BasicCollection)InstanceInfo.Infrastructure.BusinessCore.GetPriceLists(), connectorManager.Settings.PriceListMapping,
                        validPrices, new UIMappingHelper.GetString(delegate(ISObjectBase o) { return ((PriceList)o).Description; }));

                    // zeme
                    UIMappingHelper.BuildDataGridViewRow(dgvCountries, (BasicCollection)InstanceInfo.Infrastructure.BusinessCore.GetCountries(), connectorManager.Settings.CountryMapping,
                        null, new UIMappingHelper.GetString(delegate(ISObjectBase o) { return ((Country)o).Name; }));

                    // Mena
                    UIMappingHelper.BuildDataGridViewRow(dgvCurrencies, (BasicCollection)InstanceInfo.Infrastructure.BusinessCore.GetCurrencies(), connectorManager.Settings.CurrencyMapping,
                        null, new UIMappingHelper.GetString(delegate(ISObjectBase o) { return ((Currency)o).Code; }));

                    // Doruceni
                    UIMappingHelper.BuildDataGridViewRow(dgvDeliveryMethods, (BasicCollection)InstanceInfo.Infrastructure.BusinessCore.GetDeliveryMethods(false), connectorManager.Settings.DeliveryMethodsMapping,
                        validDeliveryMethods, new UIMappingHelper.GetString(delegate(ISObjectBase o) { return ((DeliveryMethod)o).Name; }));

                    // Platby
                    UIMappingHelper.BuildDataGridViewRow(dgvPaymentMethods, (BasicCollection)InstanceInfo.Infrastructure.BusinessCore.GetPayments(false), connectorManager.Settings.PaymentsMapping,
                        validPaymentMethods, new UIMappingHelper.GetString(delegate(ISObjectBase o) { return ((PaymentMethod)o).Name; }));

                    // Jazyky
                    UIMappingHelper.BuildDataGridViewRow(dgvLanguages, (BasicCollection)InstanceInfo.Infrastructure.BusinessCore.GetLanguages(), connectorManager.Settings.LanguagesMapping,
                        validLanguages, new UIMappingHelper.GetString(delegate(ISObjectBase o) { return ((Language)o).Name; }));

                    // Reached only when every read and grid build completed; countries and
                    // currencies were built with no valid list, so they offer no database codes.
                    ConnectedToMoneyDB = true;

                }
                catch (InaccessibleAddressException e)
                {
                    // Only this exception type is caught here, so the toolbar shows the setup
                    // warning on the next RefreshFormMenu; other exceptions reach the caller.
                    ConnectedToMoneyDB = false;

                    MessageBox.Show(e.Message);
                }
            }
        }

        private void RefreshFormMenu()
        {
            // All three conditions must hold, otherwise every action is disabled and the setup
            // warning is shown.
            if (string.IsNullOrEmpty(eShopGUID) || string.IsNullOrEmpty(eShopName) || ConnectedToMoneyDB == false)
            {
                tsbExport.Enabled = false;
                tsbImport.Enabled = false;
                tsbConvert.Enabled = false;
                showWarning(DCWarningSetupEnum.MainSetupMissing);
            }
            else
            {
                ((MoneyS5ConnectorConvertor)connectorManager.Convertor).eShopName = eShopName;
                // The convertor receives the e-shop name first, because the conversion check is
                // made per e-shop name.
                if (connectorManager.Convertor.IsConvertRequire())
                {
                    tsbExport.Enabled = false;
                    tsbImport.Enabled = false;
                    // Convert stays enabled in both connected states, while import and export wait
                    // until no conversion is required.
                    tsbConvert.Enabled = true;
                    showWarning(DCWarningSetupEnum.ConvertRequired);
                }
                else
                {
                    tsbExport.Enabled = true;
                    tsbImport.Enabled = true;
                    tsbConvert.Enabled = true;
                    // The warning is only hidden when everything is ready.
                    hideWarning();
                }
            }
        }

        /// <summary>
        /// Looks up the module-specific key, then the shared library key, then falls back to the
        /// default. For example "captionMainSetupMissing" tries
        /// "MoneyS5ConnectorModule.captionMainSetupMissing", then
        /// "DataConnectorModuleLibrary.captionMainSetupMissing", then the Czech default text.
        /// </summary>
        private string getText(string key, string def)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                string s = InstanceInfo.Infrastructure.LanguageManager.GetString("Exchanges", "MoneyS5ConnectorModule." + key);

                if (string.IsNullOrEmpty(s))
                    s = InstanceInfo.Infrastructure.LanguageManager.GetString("Exchanges", "DataConnectorModuleLibrary." + key);

                if (string.IsNullOrEmpty(s))
                    return def;
                else
                    return s;
            }
            else
                return def;
        }

        /// <summary>
        /// The control is made visible first; an enum value outside the two cases keeps the
        /// previous caption and message.
        /// </summary>
        private void showWarning(DCWarningSetupEnum warning)
        {
            warningControl.Visible = true;
            switch (warning)
            {
                case DCWarningSetupEnum.MainSetupMissing:
                    warningControl.Caption = getText("captionMainSetupMissing", "Chybí základní údaje propojení");
                    warningControl.Message = getText("msgMainSetupMissing", "Nejsou zadány všechny údaje pro propojení s DB JetSoft Money S5 nebo jsou chybné.");
                    break;

                case DCWarningSetupEnum.ConvertRequired:
                    warningControl.Caption = getText("captionConvertRequired", "Nebyl proveden přechod ze starého propojení");
                    warningControl.Message = getText("msgConvertRequired", "Je zapotřebí provést přechod ze starého propojení nebo v průvodci přechodem zvolit, že nebylo staré propojení používáno.");
                    break;
            }
        }

        /// <summary>
        /// Only hides the control and leaves the last caption and message in place.
        /// </summary>
        private void hideWarning()
        {
            warningControl.Visible = false;
        }

        /// <summary>
        /// Entry point for the import, export and convert toolbar buttons, and recursively for the
        /// convert wizard's follow-up request.
        /// </summary>
        public void ShowWizard(WizardMode wizardMode)
        {
            try
            {
                // Saving first means config generation and the wizards see the values currently on
                // screen.
                Save();
                ValidResult vr = connectorManager.GenerateConfig();
                // A null result does nothing at all, while an invalid result shows its text.
                if (vr != null && vr.IsValid)
                {
                    bool dataWereChanged = false;

                    if (wizardMode == WizardMode.Convert)
                    {
                        // The convert wizard is modal. If it asks for another wizard mode, that
                        // wizard opens recursively before the toolbar is refreshed.
                        DataConvertorForm dcf = new DataConvertorForm(connectorManager.Convertor);
                        dcf.ShowDialog(this.ParentForm);
                        if (dcf.OpenWizard != null)
                            ShowWizard(dcf.OpenWizard.Value);

                        RefreshFormMenu();
                    }
                    else
                    {
                        ExchangeWizard ew = new ExchangeWizard(wizardMode, connectorManager);
                        ew.ShowDialog(this.ParentForm);

                        // Only the exchange wizard reports changed data; the convert path leaves
                        // the flag false.
                        dataWereChanged = ew.DataWereChanged;
                    }

                    // The history is refreshed after any wizard, and other modules only refresh
                    // when data changed.
                    RefreshHistory();

                    if (dataWereChanged)
                        RefreshDataInModules();
                }
                else
                {
                    if (vr != null)
                        MessageBox.Show(vr.ToString());
                }
            }
            catch (Exception ex)
            {
                // Every exception here, including those from Save, is logged through the protocol
                // sender and not shown in a dialog.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void RefreshHistory()
        {
            logProtocolExplorer2.DataRefresh();
        }

        /// <summary>
        /// Returns whether the form was marked as changed; cbLogService_CheckedChanged uses this to
        /// tell user edits from loading.
        /// </summary>
        private bool SaveEnable()
        {
            if (eventsEnabled)
            {
                btnSaveChanges.Enabled = true;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Paints a cell light salmon when its non-empty value is not one of the valid codes, and
        /// white when it is empty or found. With no list, the colour is left alone. For example,
        /// with codes "A" and "B", the value "C" turns salmon and "" turns white; the comparison is
        /// case-sensitive.
        /// </summary>
        private void DataGridViewCellValidDecorate(
            DataGridViewCellPaintingEventArgs e, List<DatabaseRow> validValues)
        {
            string cellValue = e.Value as string;
            if (validValues != null)
            {
                e.CellStyle.BackColor = !(string.IsNullOrEmpty(cellValue) ||
                    validValues.Exists(delegate(DatabaseRow item) { return cellValue.Equals(item.Code); })) ? Color.LightSalmon : Color.White;
            }
        }

        #region evenost

        /// <summary>
        /// Replaces designer texts with localized strings. Events are off while the texts change
        /// and turned on at the end, independently of LoadSettings.
        /// </summary>
        private void ModuleControl_Load(object sender, EventArgs e)
        {
            btnSaveChanges.Enabled = false;
            eventsEnabled = false;
            

            // jazkove korekce,  hlavička
            ulServer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4373);
            tbServerName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4385);
            tbInstanceName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4386);
            ulLogin.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4377);
            rbWA.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4378);
            rbSQL.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4379);
            tbUID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4380);
            tbPassword.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4381);
            ulStore.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4382);
            tbDatabase.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4383);
            btnFindJetsoftMoney.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4387);
            btnTestJetsoftMoney.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4388);
            lbZpristupneni.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4392);
            lbEShop.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4393);
            lbOrderDateTimeIgnoreTo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4020);

            lblTabDesc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4370);
            tpHeadLine.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4370);

            // jazykove korekce, tlacitka
            btnSaveChanges.Text = btnSaveChanges.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(3125);

            // Both toolbar images come from the BaseCodebook resources held in the resources
            // field.
            tsbExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            tsbExport.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3945);

            tsbImport.Image = ((System.Drawing.Image)(resources.GetObject("btnImport.Image")));
            tsbImport.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3944);

            // jazykove korekce, uzivatelske rozhrani - zalozka Nastaveni
            grCommunication.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3736);
            tpPreferenceSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3737);
            tpMappingVatRates.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3738);
            tpMappingPriceLists.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3756);
            tpMappingCountries.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3758);
            tpMappingCurrencies.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3757);
            tpImportSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3739);
            tpHistory.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3778);
            avleNewLevelParentLevel.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2377);

            cbPriceWithVat.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3772);
            cbLogService.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3770);
            grbObjednavky.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3775);
            grbZbozi.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3776);
            grbZakaznici.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3777);
            grbPokrocileVolby.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3769);

            //obrázky
            chbImageCategory.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4421);
            chbImageProduct.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4422);
            chbImageDBProduct.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4423);
            chbPrioritizeImageFromDB.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4424);

            //přílohy
            ulFiles.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4425);
            lbFileDirectory.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4426);
            lbFileDirectory2.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4426);
            lbFileDirectoryDB.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4427);
            chbAttachmentDBProduct.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4428);

            // jazykove korekce, uzivatelske rozhrani - zalozka Mapovani
            columnVatRate.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3820);
            columnMapVatRate.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3821);

            columnPriceListName.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3822);
            columnPriceListMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3823);

            columnCurrencyCode.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3824);
            columnCurrencyMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3825);

            columnCountryName.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3826);
            columnCountryMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3827);

            columnInshopDeliveryMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(4394);
            columnMoneyS5DeliveryMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(4395);

            tpMappingDeliveries.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4396);

            lblDeliveryMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4400);
            lblPaymentMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4401);
            lblLanguagesMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4408);

            columnInshopPaymentMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(4398);
            columnMoneyS5PaymentMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(4399);
            tpMapPayments.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4397);

            tpLanguages.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4409);

            columnInshopLanguageMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(4410);
            columnMoneyS5LanguageMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(4411);

            // popisky
            lblVatRateMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3828);
            lblPricelistMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3829);
            lblCurrencyMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3830);
            lblCountryMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3831);

            // jazykove korekce, uzivatelske rozhrani - zalozka *Pokrocile
            btnCatalogueSchemaReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3946);
            btnCustomerSchemaReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3946);
            btnOrderSchemaReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3946);

            tbpImportSettingsOrders.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3775);
            tbpImportSettingsCatalogue.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3776);
            tbpImportSettingsCustomer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3777);

            // jazykove korekce, uzivatelske rozhrani - zalozka Export
            tpExportSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4052);
            tbpExportSettingsOrders.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3775);
            btnOrderExportSchemaReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3946);
            tsbSetupWizard.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4060);

            // jazykove korekce, uzivatelske rozhrani - Historie
            logProtocolExplorer2.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            // The history viewer reads its protocols from the warehouse database and server given
            // by the infrastructure.
            logProtocolExplorer2.DBName = InstanceInfo.Infrastructure.WarehouseInfo.DBName;
            logProtocolExplorer2.SqlServer = InstanceInfo.Infrastructure.WarehouseInfo.DBServerName;
            
            // From here on any control change marks the form as changed.
            eventsEnabled = true;
        }

        #endregion

        #region Click

        private void btnSelectLevel_Click(object sender, EventArgs e)
        {
            // Only DEPARTMENT levels can be picked; cancelling returns null and keeps the previous
            // choice.
            Level lvl = CategorySelectorHelper.ShowDialog(
                new List<Quaretix.InShop.BusinessLayer.EnumLevelType> 
                    { EnumLevelType.DEPARTMENT });
            if (lvl != null)
            {
                // Setting the text fires its TextChanged handler, which marks the form as changed
                // and enables the unselect button.
                avleNewLevelParentLevel.Text = lvl.Name;
                selectedLevel = lvl;
            }
        }

        private void cbUseSmartDetermineSex_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cbPriceWithVat_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void avleNewLevelParentLevel_TextChanged(object sender, EventArgs e)
        {
            this.SaveEnable();

            // Unselect is only possible while a level name is shown.
            btnUnselectLevel.Enabled = !string.IsNullOrEmpty(avleNewLevelParentLevel.Text);
        }

        private void avleOrderDescription_TextChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
        }

        private void tsbImport_Click(object sender, EventArgs e)
        {
            ShowWizard(WizardMode.Import);
        }

        private void tsbExport_Click(object sender, EventArgs e)
        {
            ShowWizard(WizardMode.Export);
        }

        private void tsbConvert_Click(object sender, EventArgs e)
        {
            ShowWizard(WizardMode.Convert);
        }

        private void AnyKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+S saves even when no change is pending.
            if (e.Control && e.KeyCode == Keys.S)
                Save();
        }

        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            Save();
        }

        #endregion

        private void dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Strips semicolons from the cell just edited, for example "A;B" becomes "AB". It acts
            // on CurrentCell, not on the event's row and column. Writing the value back fires
            // CellValueChanged, which marks the form as changed.
            try
            {
                //nastaveni, ktere nejsou povoleny jako ;
                if (sender is DataGridView && (sender as DataGridView).CurrentCell != null && (sender as DataGridView).CurrentCell.Value != null)
                {
                    (sender as DataGridView).CurrentCell.Value = (sender as DataGridView).CurrentCell.Value.ToString().Replace(";", "");
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and the edit stays as entered.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Any grid value change marks the settings as changed.
            this.SaveEnable();
        }

        private void dgvPriceLists_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only the price list and VAT grids are validated while painting; the other grids have
            // no painting handler.
            DataGridViewCellValidDecorate(e, validPrices);
        }

        private void dgvVatRates_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridViewCellValidDecorate(e, validVatRates);
        }

        private void cbLogService_CheckedChanged(object sender, EventArgs e)
        {
            // The question is asked only for user changes, because SaveEnable returns false while
            // events are off. Answering No re-checks the box, which re-enters this handler with
            // Checked true and skips the prompt.
            if (this.SaveEnable())
            {
                CheckBox cb = (CheckBox)sender;
                if (!cb.Checked)
                {
                    if (MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3771),
                        "Log service", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        cb.Checked = true;
                }
            }
        }

        private void cbSetDeliveryAddressInOrder_CheckedChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
        }

        private void cmbAgenda_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new e-shop both marks the form as changed and re-evaluates the toolbar, since
            // conversion is checked per e-shop name.
            this.SaveEnable();
            //predavame i eshopname pro eshop-specific konverze dat - pomoci tohoto jména bude probehat kontrola provedeni konverze.
            RefreshFormMenu();
        }


        /// <summary>
        /// Fills the panel with the theme's form gradient, sized to the whole control's client
        /// rectangle; the brush is disposed after use.
        /// </summary>
        private void pnlClientArea_Paint(object sender, PaintEventArgs e)
        {
            // Colours and angle come from the theme's form-background element, the same theme
            // applied in the constructor.
            ColorElementData sc = ThemeColorManager.GetColorElementData(ColorElement.FormBackground);

            using (LinearGradientBrush backgroundBrush = new LinearGradientBrush(
                this.ClientRectangle,
                sc.FirstColor, sc.SecondColor, sc.GradientAngle))
            {
                e.Graphics.FillRectangle(backgroundBrush, this.ClientRectangle);
            }
        }

        private void txbPassword_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void chbProductParameterAsSelectable_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cmbOrderingLevels_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void stw_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            this.SaveEnable();
        }

        private void txbDeliveryAddressItemDescription_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void rdbState_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void aleCustomerMoneyCategory_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void chbUseDiscountAsAction_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cbItemsInSetAsItemsInOrder_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void nupDefaultAmountInStore_ValueChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void btnCatalogueSchemaReset_Click(object sender, EventArgs e)
        {
            // Each reset sets every node of its tree to the "Always" item, which fires the trees'
            // value-changed handling.
            stwCatalogue.SetToAll(new UIMappingHelper.ItemObject("Always"));
        }

        private void btnCustomerSchemaReset_Click(object sender, EventArgs e)
        {
            stwCustomer.SetToAll(new UIMappingHelper.ItemObject("Always"));
        }

        private void btnOrderSchemaReset_Click(object sender, EventArgs e)
        {
            stwOrders.SetToAll(new UIMappingHelper.ItemObject("Always"));
        }

        private void btnOrderExportSchemaReset_Click(object sender, EventArgs e)
        {
            stwOrdersExport.SetToAll(new UIMappingHelper.ItemObject("Always"));
        }

        private void btnUnselectLevel_Click(object sender, EventArgs e)
        {
            // Clearing the text disables the unselect button through TextChanged; with no level
            // selected, Save falls back to the main categorization level.
            avleNewLevelParentLevel.Text = null;
            this.selectedLevel = null;

            // Marks the form as changed explicitly, alongside the TextChanged handler.
            this.SaveEnable();
        }

        private void tsbSetupWizard_Click(object sender, EventArgs e)
        {
            ShowSetupWizard();
        }

        private void ShowSetupWizard()
        {
        }
    }
}
