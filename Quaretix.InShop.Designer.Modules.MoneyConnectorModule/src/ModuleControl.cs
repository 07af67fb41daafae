/*
 * Implements the settings screen of the connector module: it loads connector settings into the
 * controls, tracks whether anything changed, and writes the control values back through
 * connectorManager.Settings and the schema helpers when Save runs. A counter (eventsLock) is
 * raised around every programmatic fill, in the constructor, Load and LoadSettings, so change
 * handlers can tell user edits from loading and enable the Save button only for real edits.
 * Choosing the program path fills the agenda combo, the agenda fills the year combo, and the
 * agenda and year together unlock the mapping grids, the import and export buttons and the
 * accounting-year lookup. The toolbar actions call ShowWizard, which always saves first, builds
 * the configuration, runs a wizard and then refreshes the history view and other modules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection.Emit;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule.Properties;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Money;

using Quaretix.InShop.MoneyConnectors;
using Quaretix.InShop.MoneyConnectors.Utils;

using ItemObject = Quaretix.InShop.DataExchange.DataConnectors.UIMappingHelper.ItemObject;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule.DataConvertorWizard;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule.SetupWizards;

using MoneySetuper = Quaretix.InShop.MoneyConnectors.MoneySetuper;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    public partial class ModuleControl : UserControl
    {
        //---- Definition ----

        // Data
        private Level selectedLevel = null;
        /// <summary>
        /// Central access to the connector: its Settings object is the source and target of every
        /// control on this screen, and its Setuper supplies log folders, export locations and
        /// transfer rules.
        /// </summary>
        private MoneyConnectorManager connectorManager;
       
        /// <summary>
        /// Fills and saves the three import schema trees (catalogue, customers, orders) against
        /// schema paths supplied by connectorManager.
        /// </summary>
        private ImportSchemaSetuperUIHelper importSchemaSetuperUIHelper;
        /// <summary>
        /// Fills and saves the order export tree against the "Orders" transfer rule object.
        /// </summary>
        private ExportSchemaSetuperUIHelper exportSchemaSetuperUIHelper;
        /// <summary>
        /// Path of the external program's executable; it stays empty until SetMoneyAppPath accepts
        /// an existing file, and every call that opens MoneyAccess or reads the accounting year
        /// requires it to be non-empty.
        /// </summary>
        private string moneyAppPath = string.Empty;
        // Events
        // для блокировки событий во время инициализации
        private int eventsLock = 0;
        // valid values
        private List<DatabaseRow> validPrices = new List<DatabaseRow>();
        /// <summary>
        /// Extended price lists read from the external program; merged with validPrices for the
        /// price-list grid, both when its rows are built and when its cells are coloured.
        /// </summary>
        private List<DatabaseRow> validExtendPrices = new List<DatabaseRow>();
        /// <summary>
        /// VAT rate codes read from the external program; used to build the VAT grid's context menu
        /// and to colour unknown codes in that grid.
        /// </summary>
        private List<DatabaseRow> validVatRates = new List<DatabaseRow>();


        /// <summary>
        /// Resource manager of the shared codebook type, not of this control; ModuleControl_Load
        /// takes the import and export toolbar images from it.
        /// </summary>
        private ComponentResourceManager resources = new ComponentResourceManager(typeof(Quaretix.InShop.Designer.Codebooks.BaseCodebook));
        //---- Constructor ----
        public ModuleControl()
        {
            // Locks before InitializeComponent so that events raised while the designer code
            // assigns initial values cannot enable the Save button.
            lockEvents();
            try
            {
                // Every designer-wired handler is attached here; the later setup steps rely on
                // these controls already existing.
                InitializeComponent();

                // nastaveni modulu se ctou a ukladaji pres SqlSettingsProvider do konfigurace uzivatele
                Quaretix.inShop.DatabaseLayer.DBEngine.SqlSettingsProvider.SqlConfig = InstanceInfo.Infrastructure.SQLConfig;
                // Must be created before the log explorer and UI helpers below, which all read
                // from it.
                connectorManager = new MoneyConnectorManager(InstanceInfo.Infrastructure);

                // The history tab's log viewer is pointed at the current language, database server
                // and database, and at both the current and the alternative log folder kept by the
                // Setuper.
                logProtocolExplorer1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
                logProtocolExplorer1.SqlServer = InstanceInfo.Infrastructure.WarehouseInfo.DBServerName;
                logProtocolExplorer1.DBName = InstanceInfo.Infrastructure.WarehouseInfo.DBName;
                logProtocolExplorer1.AlternativeLogFolderRoot = connectorManager.Setuper.OldLogFolder;
                logProtocolExplorer1.LogFolderRoot = connectorManager.Setuper.LogFolder;


                // Both schema helpers share the same connectorManager, so the schema paths they
                // read and write are the ones this screen saves.
                importSchemaSetuperUIHelper = new ImportSchemaSetuperUIHelper(InstanceInfo.Infrastructure.LanguageManager, connectorManager);
                exportSchemaSetuperUIHelper = new ExportSchemaSetuperUIHelper(InstanceInfo.Infrastructure.LanguageManager,connectorManager);

                // Applies theme colours after all controls exist so that every child control is
                // covered.
                ThemeColorManager.ThemeForm(this);
            }
            finally
            {
                // Runs in finally so a failure during construction cannot leave the counter
                // raised, which would keep Save disabled for good.
                unlockEvents();
            } // end try
        }


        //---- Methods ----

        #region Methods for Data

        internal void ChangeLanguage()
        {
        }

        /// <summary>
        /// Called from outside this control: when the Save button is enabled (meaning there are
        /// unsaved edits) it asks the user, and saves only on Yes; with no pending edits it does
        /// nothing.
        /// </summary>
        internal void SaveSettings()
        {
            if (btnSaveChanges.Enabled)
            {
                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Caption),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.SettingChanged),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    Save();
            }
        }
        #endregion Methods for Data

        #region Methods for Events

        /// <summary>
        /// Calls nest: each lockEvents must be matched by one unlockEvents, and handlers treat any
        /// value above zero as loading in progress.
        /// </summary>
        private void lockEvents()
        {
            eventsLock++;
        }

        /// <summary>
        /// Never lets the counter go below zero, so an extra unlock cannot make later locks
        /// ineffective.
        /// </summary>
        private void unlockEvents()
        {
            if (eventsLock > 0)
                eventsLock--;
        }

        /// <summary>
        /// Copies every stored setting into the controls under the event lock, so none of the
        /// resulting change events enables Save; Save is disabled explicitly first so that a reload
        /// counts as "nothing changed".
        /// </summary>
        public void LoadSettings()
        {
            btnSaveChanges.Enabled = false;
            lockEvents();
            try
            {
                // The schema trees are filled only on the first call; later reloads keep the tree
                // state the user may have edited.
                if (!isSettingsLoaded)
                {
                    #region Nacteni nastaveni pro xmlpsinchronizaci

                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwCatalogue,
                        connectorManager.CatalogueImportSchemaPath);
                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwCustomer,
                        connectorManager.CustomerImportSchemaPath);
                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwOrders,
                        connectorManager.OrdersImportSchemaPath);
                    // The export tree is filled from the transfer rule with ID "Orders", the same
                    // object Save writes back to.
                    exportSchemaSetuperUIHelper.FillDropDownTreeView(stwOrdersExport, connectorManager.Setuper.TransferRulesSetting.GetObjectByID("Orders"));
                    #endregion
                }

                cbPriceWithVat.Checked = connectorManager.Settings.UsePriceWithVat;
                chbProductParameterAsSelectable.Checked =
                    connectorManager.Settings.ProductParameterAsSelectable;

                // Each selection combo is filled only while empty, so the selection derived from
                // settings is applied only on that first fill; later calls keep whatever is
                // selected.
                if (cmbExportOrderYears.Items.Count == 0)
                {
                    // Item order defines the indexes used below: 0 None, 1 FromMoney, 2 Manually.
                    cmbExportOrderYears.Items.Add(new ItemObject(ExportOrderYear.None,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ExportOrderYear_None)));
                    cmbExportOrderYears.Items.Add(new ItemObject(ExportOrderYear.FromMoney,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ExportOrderYear_FromMoney)));
                    cmbExportOrderYears.Items.Add(new ItemObject(ExportOrderYear.Manually,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ExportOrderYear_Manually)));
                    cmbExportOrderYears.DisplayMember = "Text";
                    cmbExportOrderYears.ValueMember = "Item";

                    // UseAccountingYear wins over UseAccountingYearFromMoney; only the manual
                    // choice (index 2) enables the date pickers, because
                    // cmbExportOrderYears_SelectedIndexChanged does nothing while events are
                    // locked.
                    if (connectorManager.Settings.UseAccountingYear)
                    {
                        cmbExportOrderYears.SelectedIndex = 2;
                        dateTimeFrom.Enabled = true;
                        dateTimeTo.Enabled = true;
                    }
                    else if (connectorManager.Settings.UseAccountingYearFromMoney)
                    {
                        cmbExportOrderYears.SelectedIndex = 1;
                    }
                    else
                    {
                        cmbExportOrderYears.SelectedIndex = 0;
                    }
                }
                //combo Description of order
                if (cmbOrderDescription.Items.Count == 0)
                {
                    // The stored OrderDescriptionFrom number is used directly as the list index,
                    // so it round-trips only while the enum values of Default and
                    // FirstItemFromOrder match positions 0 and 1; a number outside 0..1 makes the
                    // SelectedIndex assignment throw.
                    cmbOrderDescription.Items.Add(new ItemObject(ExportOrderDescriptionFrom.Default,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ExportOrderDescriptionFrom_Standard)));
                    cmbOrderDescription.Items.Add(new ItemObject(ExportOrderDescriptionFrom.FirstItemFromOrder,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ExportOrderDescriptionFrom_FirstItem)));

                    cmbOrderDescription.DisplayMember = "Text";
                    cmbOrderDescription.ValueMember = "Item";
                    cmbOrderDescription.SelectedIndex = connectorManager.Settings.OrderDescriptionFrom;
                }
                // Exactly one of the two radio buttons is set, and Save reads only rdbRealState,
                // so the pair stores a single flag.
                if (connectorManager.Settings.UseRealStateStockStage)
                {
                    rdbRealState.Checked = true;
                    rdbAssumeState.Checked = false;
                }
                else
                {
                    rdbRealState.Checked = false;
                    rdbAssumeState.Checked = true;
                }

                // A stored home currency is preferred; otherwise the code of the infrastructure's
                // default currency is used; if neither exists the field keeps its text.
                if (!string.IsNullOrEmpty(connectorManager.Settings.HomeCurrency))
                    txbExternalHomeCurrency.Text = connectorManager.Settings.HomeCurrency;
                else if (InstanceInfo.Infrastructure.DefaultCurrency != null)
                    txbExternalHomeCurrency.Text = InstanceInfo.Infrastructure.DefaultCurrency.Code;

                // The stored Level is looked up by external ID; if it is empty or not found,
                // selectedLevel keeps its earlier value (null on first load).
                if (!string.IsNullOrEmpty(connectorManager.Settings.Level))
                    selectedLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(connectorManager.Settings.Level);

                avleNewLevelParentLevel.Text = selectedLevel != null ? selectedLevel.Name : string.Empty;

                avleOrderDescription.Text = connectorManager.Settings.OrderDescription;

                // A stored start date below the picker's MinDate is raised to MinDate, since
                // assigning an out-of-range Value to a DateTimePicker throws.
                dateTimeFrom.Value = (connectorManager.Settings.AccountingYearFrom < dateTimeFrom.MinDate) ? dateTimeFrom.MinDate : connectorManager.Settings.AccountingYearFrom;
                // Keeps the end at least one day after the start: with the start on day D the
                // earliest allowed end is D+1.
                dateTimeTo.MinDate = dateTimeFrom.Value.Date.AddDays(1);
                DateTime dtTemp = connectorManager.Settings.AccountingYearTo;
                // A stored end date earlier than that bound is replaced by the bound and written
                // back to settings, so settings and picker agree; a later-than-MaxDate end is
                // clipped to MaxDate instead.
                if (dtTemp.CompareTo(dateTimeTo.MinDate) < 0)
                {
                    dateTimeTo.Value = dateTimeTo.MinDate;
                    connectorManager.Settings.AccountingYearTo = dateTimeTo.Value.Date;
                }
                else
                    dateTimeTo.Value = ((dtTemp > dateTimeTo.MaxDate) ? dateTimeTo.MaxDate : dtTemp);
                // The start picker's upper bound follows the end date, mirroring
                // dateTimeTo_ValueChanged.
                dateTimeFrom.MaxDate = dateTimeTo.Value.Date;

                // With no stored path the default install location is tried and the finder dialog
                // opens if it is missing; with a stored path the finder opens only if that file no
                // longer exists.
                if (string.IsNullOrEmpty(connectorManager.Settings.MoneyAppPath))
                    SetMoneyAppPath(true);
                else
                    SetMoneyAppPath(connectorManager.Settings.MoneyAppPath, true);

                // This assignment happens under the lock, so cbLogService_CheckedChanged does not
                // ask for confirmation while loading.
                cbLogService.Checked = connectorManager.Settings.LogServiceEnable;

                cbSetDeliveryAddressInOrder.Checked = connectorManager.Settings.SetDeliveryAddressInOrder;
                txbPassword.Text = connectorManager.Settings.Password;

                // An empty stored stylesheet folder falls back to the deployer's current location.
                if (string.IsNullOrEmpty(connectorManager.Settings.StylesheetLocation))
                    txtStylesheetTemplatesLocation.Text = connectorManager.Setuper.ExportLocations.StylesheetLocation;
                else
                {
                    // IsStylesheetFolderEqual decides whether the stored folder is the deployer's
                    // folder; only a different, user-chosen folder is kept as stored.
                    if (DataConnectorDeployer.IsStylesheetFolderEqual(connectorManager.Setuper.ExportLocations.StylesheetLocation, connectorManager.Settings.StylesheetLocation))
                        txtStylesheetTemplatesLocation.Text = connectorManager.Setuper.ExportLocations.StylesheetLocation; // enforse update to latest template
                    else
                        txtStylesheetTemplatesLocation.Text = connectorManager.Settings.StylesheetLocation;
                }

              
                cbIsDeliveryAddressAsItem.Checked = connectorManager.Settings.IsDeliveryAddressAsItem;
                txbDeliveryAddressItemDescription.Text = connectorManager.Settings.DeliveryAddressItemDescription;
                // The description box is editable only while its check box is set, matching
                // cbIsDeliveryAddressAsItem_CheckedChanged.
                txbDeliveryAddressItemDescription.Enabled = cbIsDeliveryAddressAsItem.Checked;
              
             
                aleCustomerMoneyCategory.Text = connectorManager.Settings.CustomerMoneyCategory;

                chbUseTreeAsDepartment.Checked = connectorManager.Settings.UseTreeAsDepartment;

                if (cmbOrderingLevels.Items.Count == 0)
                {
                    // Item order defines the indexes used below: 0 ByName, 1 ByDescript, 2 None;
                    // any other stored value selects index 2.
                    cmbOrderingLevels.Items.Add(new ItemObject(LevelOrdering.ByName,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.LevelsOrdering_NameAscending)));
                    cmbOrderingLevels.Items.Add(new ItemObject(LevelOrdering.ByDescript,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.LevelsOrdering_NameDescending)));
                    cmbOrderingLevels.Items.Add(new ItemObject(LevelOrdering.None,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.LevelsOrdering_KeyOrder)));

                    cmbOrderingLevels.DisplayMember = "Text";
                    cmbOrderingLevels.ValueMember = "Item";
                    if (connectorManager.Settings.LevelsOrdering == LevelOrdering.ByName)
                        cmbOrderingLevels.SelectedIndex = 0;
                    else if (connectorManager.Settings.LevelsOrdering == LevelOrdering.ByDescript)
                        cmbOrderingLevels.SelectedIndex = 1;
                    else
                        cmbOrderingLevels.SelectedIndex = 2;
                }

                chbCatNumfromPLU.Checked = connectorManager.Settings.UseCatNumfromPLU;
                chbUseDiscountAsAction.Checked = connectorManager.Settings.UseDiscountAsAction;
                cbItemsInSetAsItemsInOrder.Checked = connectorManager.Settings.ItemsInSetAsItemsInOrder;
                nupDefaultAmountInStore.Value = connectorManager.Settings.DefaultAmountInStore;

                // Runs after SetMoneyAppPath so the agenda and year combos are filled; without a
                // path, agenda and year the grids keep their previous rows.
                LoadMappingCollections();

                // Sets toolbar buttons and the warning from the agenda and year just restored.
                RefreshFormMenu();
                // Set last, inside try, so a failed first load leaves the schema trees to be
                // filled again on the next call.
                isSettingsLoaded = true;

                if (tcMoneySettings.CanFocus)
                    tcMoneySettings.Focus();
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Активация вкладки.
        /// </summary>
        /// <returns>True, pokud zde lze nastavit focus.</returns>
        public bool Activate()
        {
            // Returns true and focuses the tab control only when it can take focus, for example
            // when it is visible and enabled.
            if (tcMoneySettings.CanFocus)
            {
                tcMoneySettings.Focus();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Read by LoadSettings to fill the schema trees only once per control instance.
        /// </summary>
        private bool isSettingsLoaded = false;

        private void ReloadAccountingYear()
        {
            // Skipped entirely during loading, so SetMoneyAppPath called from LoadSettings keeps
            // the dates read from settings rather than those from the program's files.
            if (eventsLock > 0)
                return;
            try
            {
                // Both agenda and year codes are needed to locate the accounting-year data; with
                // either missing nothing changes.
                if (string.IsNullOrEmpty((cmbAgenda.SelectedValue as string)) ||
                    string.IsNullOrEmpty((cmbYear.SelectedValue as string)))
                    return;

                DateTime? dateFrom;
                DateTime? dateTo;
                // Reads the start and end of the chosen accounting year; either may come back
                // without a value, and that side is then left unchanged.
                MoneySetuper.SetupAccountingYearFromIniFile(
                    moneyAppPath,
                    (string)cmbAgenda.SelectedValue,
                    (string)cmbYear.SelectedValue,
                    out dateFrom, out dateTo);

                if (dateFrom.HasValue)
                {
                    // The bounds are widened to the picker's full range first, because the current
                    // MinDate/MaxDate (set from the other picker) could reject the new value;
                    // assigning Value then raises the ValueChanged handler that narrows the other
                    // picker again.
                    dateTimeFrom.MinDate = DateTimePicker.MinimumDateTime;
                    dateTimeFrom.MaxDate = DateTimePicker.MaximumDateTime;
                    dateTimeFrom.Value = dateFrom.Value;
                }

                if (dateTo.HasValue)
                {
                    // Widened only after the start date was assigned, since that assignment
                    // tightened dateTimeTo.MinDate through dateTimeFrom_ValueChanged.
                    dateTimeTo.MinDate = DateTimePicker.MinimumDateTime;
                    dateTimeTo.MaxDate = DateTimePicker.MaximumDateTime;
                    dateTimeTo.Value = dateTo.Value;
                }
            }
            catch (Exception E)
            {
                // Any failure, including from the ini reading, is logged and leaves the pickers as
                // they were.
                ProtocolSender.Instance.LogException(E, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        ///  Метод производит сохранение настроек.
        /// </summary>
        private void Save()
        {
            // Nastaveni cesty k Money.
            connectorManager.Settings.MoneyAppPath = moneyAppPath;
            // The single combo choice is stored as two flags: Manually sets UseAccountingYear,
            // FromMoney sets UseAccountingYearFromMoney, None clears both; with no selection None
            // is assumed.
            connectorManager.Settings.UseAccountingYear = GetExportOrderYear(ExportOrderYear.None) ==
                                                          ExportOrderYear.Manually;
            connectorManager.Settings.UseAccountingYearFromMoney = GetExportOrderYear(ExportOrderYear.None) ==
                                                                   ExportOrderYear.FromMoney;
            connectorManager.Settings.UsePriceWithVat = cbPriceWithVat.Checked;

            connectorManager.Settings.OrderDescription = avleOrderDescription.Text;

            connectorManager.Settings.AccountingYearFrom = dateTimeFrom.Value.Date;
            connectorManager.Settings.AccountingYearTo = dateTimeTo.Value.Date;
            connectorManager.Settings.LogServiceEnable = cbLogService.Checked;

            connectorManager.Settings.SetDeliveryAddressInOrder = cbSetDeliveryAddressInOrder.Checked;
            connectorManager.Settings.StylesheetLocation = txtStylesheetTemplatesLocation.Text;
            connectorManager.Settings.Password = txbPassword.Text;

            connectorManager.Settings.HomeCurrency = txbExternalHomeCurrency.Text;

            connectorManager.Settings.ProductParameterAsSelectable = chbProductParameterAsSelectable.Checked;
            // Requires LoadSettings to have filled cmbOrderingLevels and selected an item; the
            // SelectedItem is cast without a null check.
            connectorManager.Settings.LevelsOrdering =
                (LevelOrdering)((ItemObject)cmbOrderingLevels.SelectedItem).Item;


            Level level;
            // With no level chosen, the level with external ID "MAINCATEGORIZATION_LEVEL" is
            // stored; if it does not exist an empty level of type ROOT is stored.
            if(selectedLevel==null)
            {
               
                level = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID("MAINCATEGORIZATION_LEVEL");
                if (level != null)
                {
                    connectorManager.Settings.Level = level.UniqueID;
                    connectorManager.Settings.LevelType = (int)level.Type;
                }
                else
                {
                    connectorManager.Settings.Level = string.Empty;
                    connectorManager.Settings.LevelType = (int)EnumLevelType.ROOT;
                }
            }
            else
            {
                connectorManager.Settings.Level = selectedLevel.UniqueID;
                connectorManager.Settings.LevelType = (int)selectedLevel.Type;
            }
            // Checked "use tree as department" overrides the choice above: the level with external
            // ID "ROOT_LEVEL" is stored, or an empty level of type DEPARTMENT if it is missing;
            // this is why chbUseTreeAsDepartment_CheckedChanged disables the level picker.
            if (chbUseTreeAsDepartment.Checked == true)
            {
                level = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID("ROOT_LEVEL");
                if (level != null)
                {
                    connectorManager.Settings.Level = level.UniqueID;
                    connectorManager.Settings.LevelType = (int)level.Type;
                }
                else
                {
                    connectorManager.Settings.Level = string.Empty;
                    connectorManager.Settings.LevelType = (int)EnumLevelType.DEPARTMENT;
                }
            }

            // With no agenda or year selected the stored value becomes null, which later makes
            // RefreshFormMenu and LoadMappingCollections treat the setup as incomplete.
            connectorManager.Settings.MoneyAgend = (cmbAgenda.SelectedItem != null)
                ? ((string)cmbAgenda.SelectedValue)
                : null;
            connectorManager.Settings.MoneyYear = (cmbYear.SelectedItem != null)
                ? ((string)cmbYear.SelectedValue)
                : null;

            connectorManager.Settings.IsDeliveryAddressAsItem = cbIsDeliveryAddressAsItem.Checked;
            connectorManager.Settings.DeliveryAddressItemDescription = txbDeliveryAddressItemDescription.Text;

            connectorManager.Settings.UseRealStateStockStage = rdbRealState.Checked;

            connectorManager.Settings.CustomerMoneyCategory = aleCustomerMoneyCategory.Text;

            connectorManager.Settings.UseTreeAsDepartment = chbUseTreeAsDepartment.Checked;

            connectorManager.Settings.UseDiscountAsAction = chbUseDiscountAsAction.Checked;
            connectorManager.Settings.UseCatNumfromPLU = chbCatNumfromPLU.Checked;
            connectorManager.Settings.ItemsInSetAsItemsInOrder = cbItemsInSetAsItemsInOrder.Checked;
            // NumericUpDown.Value is a decimal; the cast keeps the whole-number part for the
            // integer setting.
            connectorManager.Settings.DefaultAmountInStore = (int)nupDefaultAmountInStore.Value;
            connectorManager.Settings.OrderDescriptionFrom = (int)GetExportOrderDescriptionFrom(ExportOrderDescriptionFrom.Default);

            // Each grid's rows are read back into its mapping setting by the shared helper that
            // also built them in LoadMappingCollections.
            connectorManager.Settings.VatRateMapping = UIMappingHelper.GetMappingValues(dgvVatRates);
            connectorManager.Settings.PriceListMapping = UIMappingHelper.GetMappingValues(dgvPriceLists);
            connectorManager.Settings.CurrencyMapping = UIMappingHelper.GetMappingValues(dgvCurrencies);
            connectorManager.Settings.CountryMapping = UIMappingHelper.GetMappingValues(dgvCountries);

            #region Ulození nastavení pro xml synchronizaci
            // Schema trees are saved before Settings.Save so that both the XML schemas and the
            // settings describe the same state.
            importSchemaSetuperUIHelper.SaveSchema(connectorManager.CatalogueImportSchemaPath);
            importSchemaSetuperUIHelper.SaveSchema(connectorManager.CustomerImportSchemaPath);
            importSchemaSetuperUIHelper.SaveSchema(connectorManager.OrdersImportSchemaPath);
            exportSchemaSetuperUIHelper.SaveSchema(connectorManager.Setuper.TransferRulesSetting.GetObjectByID("Orders"));
            #endregion

            // Settings are written first, then the SQL configuration changes are applied; the Save
            // button is disabled only after both succeed, so a failure leaves the edits marked as
            // pending.
            connectorManager.Settings.Save();
            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
            btnSaveChanges.Enabled = false;
        }

        private void RefreshDataInModules()
        {
            // Asks five other modules, identified by fixed GUIDs, to run their "Refresh" method
            // after a wizard changed data; the last call also passes the argument
            // "Manufacturers,Properties".
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9"), false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("7B5C485D-35E2-437b-96D9-74874800D58E"), false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("2691A3A4-0AF7-462b-9BC8-71919F7EB9AF"), false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("1D518F87-CD77-405d-97EE-C0621487B75A"), false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("FDFE6679-F551-4773-96A9-3E84B009E92F"), false, "Refresh", "Manufacturers,Properties");
        }

        /// <summary>
        /// Rebuilds the four mapping grids and two context menus from the external program; it
        /// needs a path, an agenda code and a year code, and silently does nothing otherwise.
        /// </summary>
        private void LoadMappingCollections()
        {
            if (!string.IsNullOrEmpty(moneyAppPath) && !string.IsNullOrEmpty((cmbAgenda.SelectedValue as string)) && !string.IsNullOrEmpty((cmbYear.SelectedValue as string)))
            {
                // Opens data access for the chosen agenda and year; the valid-value fields read
                // here are also used later when cells are painted.
                MoneyAccess moneyAccess
                    = new MoneyAccess(moneyAppPath, (string)cmbAgenda.SelectedValue, (string)cmbYear.SelectedValue);

                validPrices = moneyAccess.GetPrices();
                validExtendPrices = moneyAccess.GetExtendPricesWithoutStandardPrices();
                CreateContextMenuPriceLists();

                validVatRates = moneyAccess.GetVatRates();
                CreateContextMenuVatRates();

                // Price lists are matched against standard and extended prices together; the
                // separate lists are kept for the two groups of the context menu.
                List<DatabaseRow> validMergedPricesPrices = new List<DatabaseRow>(validPrices);
                validMergedPricesPrices.AddRange(validExtendPrices);
                

                // Each grid gets one row per business-core item, labelled by the selector (VAT
                // description, price-list description, country name, currency code), pre-filled
                // from the stored mapping, and checked against the valid list where one is given.
                UIMappingHelper.BuildDataGridViewRow(dgvVatRates, InstanceInfo.Infrastructure.BusinessCore.GetVatRates(),
                                                    connectorManager.Settings.VatRateMapping, validVatRates,
                                                    (o) => { return ((VATRate)o).Description; });

                UIMappingHelper.BuildDataGridViewRow(dgvPriceLists, InstanceInfo.Infrastructure.BusinessCore.GetPriceLists(),
                                                    connectorManager.Settings.PriceListMapping, validMergedPricesPrices,
                                                    (o) => { return ((PriceList)o).Description; });


                // Countries and currencies pass no valid list, so their mapping values are not
                // matched against codes from the program.
                UIMappingHelper.BuildDataGridViewRow(dgvCountries, InstanceInfo.Infrastructure.BusinessCore.GetCountries(),
                                                    connectorManager.Settings.CountryMapping, null,
                                                    (o) => { return ((Country)o).Name; });

                UIMappingHelper.BuildDataGridViewRow(dgvCurrencies, InstanceInfo.Infrastructure.BusinessCore.GetCurrencies(),
                                                    connectorManager.Settings.CurrencyMapping, null,
                                                    (o) => { return ((Currency)o).Code; });
            }
        }

        /// <summary>
        /// Builds a new context menu for a mapping grid: one section per data group, separated by
        /// separators, followed by a refresh item bound to evenHandler; it replaces the grid's
        /// current menu.
        /// </summary>
        private void CreateContextMenu(DataGridView dgvLists, string[] DataCaptions,
                                        List<DatabaseRow>[] Data, EventHandler evenHandler)
        {
            ContextMenuStrip contextMenuStrip1 = new ContextMenuStrip();
            ToolStripMenuItem Item;
            if (Data != null)
            {
                for (int i = 0; i < Data.Length; i++)
                {
                    // A separator goes before every group after the first, but only once the menu
                    // already holds something; for example, with an empty first group and a second
                    // group of two rows, no leading separator appears.
                    if ((i > 0) && (contextMenuStrip1.Items.Count > 0))
                    {
                        contextMenuStrip1.Items.Add(new ToolStripSeparator());
                    }
                    // A caption header is added only when a caption exists for this index and the
                    // group has rows; it is disabled so it cannot be chosen as a value.
                    if ((DataCaptions != null) && (DataCaptions.Length > i)
                        && (Data[i] != null) && (Data[i].Count > 0))
                    {
                        Item = new ToolStripMenuItem();
                        Item.Text = DataCaptions[i];
                        Item.Enabled = false;
                        contextMenuStrip1.Items.Add(Item);
                    }

                    if ((Data[i] != null) && (Data[i].Count > 0))
                    {
                        UIMappingHelper.AddItemsToContextMenu(dgvLists, contextMenuStrip1, Data[i]);
                    }
                }
            }
            // Separates the value items from the refresh item; when every group is empty the menu
            // holds only the refresh item.
            if (contextMenuStrip1.Items.Count > 0)
                contextMenuStrip1.Items.Add(new ToolStripSeparator());


            Item = new ToolStripMenuItem();
            Item.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.RefreshList);
            Item.Click += new EventHandler(evenHandler);
            contextMenuStrip1.Items.Add(Item);
            dgvLists.ContextMenuStrip = contextMenuStrip1;
        }

        private void CreateContextMenuPriceLists()
        {
            // Two groups without captions: standard prices, a separator, then extended prices.
            CreateContextMenu(dgvPriceLists, null,
                                             new List<DatabaseRow>[] { validPrices, validExtendPrices },
                                             new EventHandler(toolStripMenuItemPriceLists_Click));
        }

        /// <summary>
        /// Re-reads both price lists and rebuilds the menu; the grid rows stay as they are, but
        /// cell colours use the new lists on the next repaint.
        /// </summary>
        private void toolStripMenuItemPriceLists_Click(object sender, EventArgs e)
        {
            // refresh valid prices
            if (!string.IsNullOrEmpty(moneyAppPath) && !string.IsNullOrEmpty((cmbAgenda.SelectedValue as string)) && !string.IsNullOrEmpty((cmbYear.SelectedValue as string)))
            {
                MoneyAccess moneyAccess
                    = new MoneyAccess(moneyAppPath, (string)cmbAgenda.SelectedValue, (string)cmbYear.SelectedValue);
                validPrices = moneyAccess.GetPrices();
                validExtendPrices = moneyAccess.GetExtendPricesWithoutStandardPrices();
                CreateContextMenuPriceLists();
            }
        }

        private void CreateContextMenuVatRates()
        {
            CreateContextMenu(dgvVatRates, null,
                                            new List<DatabaseRow>[] { validVatRates },
                                            new EventHandler(toolStripMenuItemVatRates_Click));
        }

        /// <summary>
        /// Re-reads VAT rates and rebuilds the VAT menu under the same conditions as
        /// LoadMappingCollections.
        /// </summary>
        private void toolStripMenuItemVatRates_Click(object sender, EventArgs e)
        {
            // refresh valid VAT rates
            if (!string.IsNullOrEmpty(moneyAppPath) && !string.IsNullOrEmpty((cmbAgenda.SelectedValue as string)) && !string.IsNullOrEmpty((cmbYear.SelectedValue as string)))
            {
                MoneyAccess moneyAccess
                    = new MoneyAccess(moneyAppPath, (string)cmbAgenda.SelectedValue, (string)cmbYear.SelectedValue);
                validVatRates = moneyAccess.GetVatRates();
                CreateContextMenuVatRates();
            }
        }

        /// <summary>
        /// Sets the toolbar and warning from the current setup: no agenda or year disables import,
        /// export and convert; a required conversion leaves only convert enabled; otherwise all
        /// three are enabled and the warning is hidden.
        /// </summary>
        private void RefreshFormMenu()
        {
            if (string.IsNullOrEmpty((cmbAgenda.SelectedValue as string)) || string.IsNullOrEmpty((cmbYear.SelectedValue as string)))
            {
                tsbExport.Enabled = false;
                tsbImport.Enabled = false;
                tsbConvert.Enabled = false;

                showWarning(DCWarningSetupEnum.MainSetupMissing);
            }
            else
            {
                ((MoneyConnectorConvertor)connectorManager.Convertor).Agenda = (cmbAgenda.SelectedValue as string);
                // The convertor is told the selected agenda first, because IsConvertRequire is
                // asked about that agenda.
                if (connectorManager.Convertor.IsConvertRequire())
                {
                    tsbExport.Enabled = false;
                    tsbImport.Enabled = false;
                    tsbConvert.Enabled = true;

                    showWarning(DCWarningSetupEnum.ConvertRequired);
                }
                else
                {
                    tsbExport.Enabled = true;
                    tsbImport.Enabled = true;
                    tsbConvert.Enabled = true;

                    hideWarning();
                }
            }
        }

        /// <summary>
        /// Looks up a localized text in the "Exchanges" section, first under
        /// "MoneyConnectorModule." + key, then under "DataConnectorModuleLibrary." + key; for key
        /// "msgConvertRequired" that is "MoneyConnectorModule.msgConvertRequired". An empty result
        /// or a missing language manager returns def.
        /// </summary>
        private string getText(string key, string def)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                string txt = InstanceInfo.Infrastructure.LanguageManager.GetString("Exchanges", "MoneyConnectorModule." + key);
                if (String.IsNullOrEmpty(txt))
                    txt = InstanceInfo.Infrastructure.LanguageManager.GetString("Exchanges", "DataConnectorModuleLibrary." + key);
                if (String.IsNullOrEmpty(txt))
                    return def;
                else
                    return txt;
            }
            else
                return def;
        }

        /// <summary>
        /// Shows the warning panel with texts for the given case; any other value makes the panel
        /// visible but leaves its caption and message as they were.
        /// </summary>
        private void showWarning(DCWarningSetupEnum warning)
        {
            warningControl.Visible = true;
            switch (warning)
            {
                case DCWarningSetupEnum.MainSetupMissing:
                    warningControl.Caption = getText("captionMainSetupMissing", "Chybí základní údaje propojení");
                    warningControl.Message = getText("msgMainSetupMissing", "Není zvolena agenda nebo účetní rok používaný v Money. Tento údaj je nutný k propojení s Money!");
                    break;
                case DCWarningSetupEnum.ConvertRequired:
                    warningControl.Caption = getText("captionConvertRequired", "Nebyl proveden přechod ze starého propojení");
                    warningControl.Message = getText("msgConvertRequired", "Je zapotřebí provést přechod ze starého propojení nebo v průvodci přechodem zvolit, že nebylo staré propojení používáno.");
                    break;
                default:
                    break;
            }
        }

        private void hideWarning()
        {
            warningControl.Visible = false;
        }

        /// <summary>
        /// Runs the import, export or conversion wizard. Settings are saved first so GenerateConfig
        /// works from what is on screen; an invalid result is shown as text, a null result shows
        /// nothing, and exceptions are logged.
        /// </summary>
        public void ShowWizard(WizardMode wizardMode)
        {
            try
            {
                // Musime vzdy ulozit aktualni nastaveni.
                Save();

                ValidResult result = connectorManager.GenerateConfig();
                if (result != null && result.IsValid)
                {
                    bool dataWereChanged = false;
                    if (wizardMode == WizardMode.Convert)
                    {
                        // The conversion form may ask for another wizard; that is started
                        // recursively, which saves and regenerates the configuration again before
                        // it opens.
                        DataConvertorForm dataConvertorForm = new DataConvertorForm(connectorManager.Convertor);
                        dataConvertorForm.ShowDialog(this.ParentForm);
                        if (dataConvertorForm.OpenWizard.HasValue)
                            ShowWizard(dataConvertorForm.OpenWizard.Value);
                        // Conversion can change whether IsConvertRequire is still true, so the
                        // toolbar and warning are recomputed.
                        RefreshFormMenu();
                    }
                    else
                    {
                        ExchangeWizard wiz
                            = new ExchangeWizard(wizardMode, connectorManager);
                        wiz.ShowDialog(this.ParentForm);

                        // Only the exchange wizard reports data changes; after a conversion
                        // dataWereChanged stays false and other modules are not refreshed.
                        dataWereChanged = wiz.DataWereChanged;
                    }

                    // The history tab is refreshed after every valid run, whether or not data
                    // changed.
                    RefreshHistory();

                    if (dataWereChanged)
                        RefreshDataInModules();
                }
                else
                {
                    if (result != null)
                        MessageBox.Show(result.ToString());
                }
            }
            catch (Exception E)
            {
                ProtocolSender.Instance.LogException(E, InstanceInfo.Infrastructure);
            }
        }
        private void RefreshHistory()
        {
            logProtocolExplorer1.DataRefresh();
        }

        #endregion Methods for Events

        #region Group Methods

        #region Export Orderds Years

        /// <summary>
        /// Reads the enum wrapped in the selected ItemObject, or returns defaultValue when nothing
        /// is selected or the item is not an ItemObject.
        /// </summary>
        private ExportOrderYear GetExportOrderYear(ExportOrderYear defaultValue)
        {
            ItemObject item = cmbExportOrderYears.SelectedItem as ItemObject;
            if (item == null)
                return defaultValue;
            return
                (ExportOrderYear)item.Item;
        }


        /// <summary>
        /// Same pattern as GetExportOrderYear for the order-description combo.
        /// </summary>
        private ExportOrderDescriptionFrom GetExportOrderDescriptionFrom(ExportOrderDescriptionFrom defaultValue)
        {
            ItemObject item = cmbOrderDescription.SelectedItem as ItemObject;
            if (item == null)
                return defaultValue;
            return
                (ExportOrderDescriptionFrom)item.Item;
        }

        #endregion

       

   

        #region MoneyApp

        /// <summary>
        /// Метод обеспечивает актуализацию еласти активности Save.
        /// </summary>
        /// <returns>True реакция разрешена.</returns>
        private bool SaveEnable()
        {
            // Enables Save only when no load is in progress; the return value lets handlers skip
            // their own side effects during loading as well.
            if (eventsLock == 0)
            {
                btnSaveChanges.Enabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tries the default install location: the Program Files folder combined with a fixed
        /// relative path to the executable.
        /// </summary>
        private bool SetMoneyAppPath(bool autoShowMoneyFinderForm)
        {
            return SetMoneyAppPath(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles),
                        @"CIGLER SOFTWARE\Money S3\MonS3.exe"),
                        autoShowMoneyFinderForm);                
        }

        /// <summary>
        /// Validates and applies an executable path; returns true only when the file exists and its
        /// agendas could be read.
        /// </summary>
        private bool SetMoneyAppPath(string moneyAppPath, bool autoShowMoneyFinderForm)
        {
            // Nulovani naplneni agend a roku.
            cmbAgenda.DataSource = null;
            // Both combos and the stored path are cleared first, so any failure below leaves no
            // agenda, no year and an empty path unless assigned again.
            cmbYear.DataSource = null;

            this.moneyAppPath = string.Empty;
            if (!string.IsNullOrEmpty(moneyAppPath))
            {
                // A missing file or empty path either opens the finder (when
                // autoShowMoneyFinderForm is set) or returns false.
                if (File.Exists(moneyAppPath))
                {
                    try
                    {
                        // Pokud najdeme spravne umisteni, pak nastavime.
                        this.moneyAppPath = moneyAppPath;
                        // Nacteme dostupne agendy a roky.
                        cmbAgenda.DataSource = MoneySetuper.GetAgends(moneyAppPath);
                        // Assigning the data source can raise cmbAgenda_SelectedIndexChanged,
                        // which fills the year combo; the stored agenda is then selected, which
                        // fills years again for that agenda.
                        cmbAgenda.ValueMember = "Code";
                        cmbAgenda.DisplayMember = "name";

                        if (!string.IsNullOrEmpty(connectorManager.Settings.MoneyAgend))
                            cmbAgenda.SelectedValue = connectorManager.Settings.MoneyAgend;

                        // Reloads accounting-year dates for the restored agenda and year; during
                        // LoadSettings this returns at once because events are locked.
                        ReloadAccountingYear();
                        SaveEnable();

                        return true;
                    }
                    catch (Exception e)
                    {
                        // A failure while reading agendas shows the localized "invalid file" text
                        // together with the exception and returns false.
                        string txt = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.InvalidMoneyFile);
                        MessageBox.Show(txt + "\n\n" + e.ToString(), "Exception");
                    }
                }
                else if (autoShowMoneyFinderForm)
                    return ShowMoneyFinderForm(true);
            }
            else if (autoShowMoneyFinderForm)
                return ShowMoneyFinderForm(true);

            return false;
        }

        /// <summary>
        /// Opens the finder dialog preset with the current path; an accepted path is applied with
        /// automatic finding turned off, so an unusable choice returns false instead of reopening
        /// the dialog.
        /// </summary>
        private bool ShowMoneyFinderForm(bool isAutoFinderMode)
        {
            MoneyFinderForm moneyFinder = new MoneyFinderForm();
            moneyFinder.IsAutoFinderMode = isAutoFinderMode;
            moneyFinder.MoneyAppPath = moneyAppPath;
            if (moneyFinder.ShowDialog() == DialogResult.OK)
                return SetMoneyAppPath(moneyFinder.MoneyAppPath, false);
            return false;
        }
        #endregion MoneyApp
        #region dataGridView
        /// <summary>
        /// Colours a mapping cell: white when empty or when its text equals the Code of one of
        /// validValues, light salmon otherwise; with valid codes "A" and "B", "A" is white and "C"
        /// is salmon.
        /// </summary>
        private void DataGridViewCellValidDecorate(DataGridViewCellPaintingEventArgs e, List<DatabaseRow> validValues)
        {
            // Pokud je hodnota prazdna nebo existuje v definici ciselniku, pak se zbarvi bile.
            string cellValue = (e.Value as string);
            e.CellStyle.BackColor = ((string.IsNullOrEmpty(cellValue) || validValues.Exists((i) => { return i.Code == cellValue; })) ? Color.White : Color.LightSalmon);
        }
        #endregion dataGridView
        #endregion Group Methods

        #region Event handlers

        /// <summary>
        /// Replaces designer texts with localized ones under the event lock, so text-change
        /// handlers do not enable Save.
        /// </summary>
        private void ModuleControl_Load(object sender, EventArgs e)
        {
            btnSaveChanges.Enabled = false;

            lockEvents();
            try
            {
                lblTabDesc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Description);
                tpHeadLine.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Description);

                btnSaveChanges.Text = btnSaveChanges.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Save);


                // Import and export images come from the shared codebook resources held in the
                // resources field.
                tsbExport.Image = (Image)resources.GetObject("btnExport.Image");
                tsbExport.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Export);

                tsbImport.Image = (Image)resources.GetObject("btnImport.Image");
                tsbImport.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Import);

                // Preference Settings
                lblAgedna.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.MoneyAgenda);
                lblRok.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.MoneyYear);

                grCommunication.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.CommunicationSetting);
                tpPreferenceSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.PreferenceSettings);
                tpMappingVatRates.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.VATRatesMapping);
                tpMappingPriceLists.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.PriceListsMapping);
                tpMappingCountries.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.CountriesMapping);
                tpMappingCurrencies.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.CurrenciesMapping);
                

                tpImportSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ImportSettings);
                tpHistory.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.History);

                lblExternalHomeCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.HomeCurrency);
                avleNewLevelParentLevel.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ItemCategory);
                avleOrderDescription.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.IdentifierOfAll);
                cbPriceWithVat.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.UseGrossPrices);
                lblOrderDescription.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.DescriptionOfOrder);
                cbSetDeliveryAddressInOrder.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.AutomaticallyFindCustomer);
                cbLogService.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.LogServiceEnable);

                lblStylesheetTemplatesLocation.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.TemplatesLocation);

                grbObjednavky.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Orders);
                grbZbozi.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Items);
                grbZakaznici.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Customers);
                grbPokrocileVolby.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.AdvancedConfiguration);

                chbProductParameterAsSelectable.Text =
                    InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ProductParameterAsSelectable);
                lblOrderingLevel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.LevelsOrdering);

                cbIsDeliveryAddressAsItem.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.AddDeliveryInAsItem);
                lblStockStageInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.StockStageInfo);
                rdbRealState.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.UseRealState);
                rdbAssumeState.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.UseAssumeState);

                aleCustomerMoneyCategory.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.CustomerMoneyCategory);
                lblExportOrderYears.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.OrdersCreatedTo);
                chbUseDiscountAsAction.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.UseDiscountAsAction);

                chbUseTreeAsDepartment.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.UseTreeAsDepartment);
                chbCatNumfromPLU.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.CatNumFromPLU);
                cbItemsInSetAsItemsInOrder.Text =
                    InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ItemsInSetAsItemsInOrder);
                lblDefaultAmountInStore.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.DefaultAmountInStore);

                // Mapping -> symbolic names
                columnVatRate.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.VatRate);
                columnMapVatRate.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.MapVatRate);
                columnPriceListName.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.PriceListName);
                columnPriceListMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.MapPriceList);
                columnCurrencyCode.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.CurrencyCode);
                columnCurrencyMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.MapCurrency);
                columnCountryName.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.CountryName);
                columnCountryMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.MapCountry);

                lblVatRateMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.VatRateMappingInfo);
                lblPricelistMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.PriceListMappingInfo);
                lblCurrencyMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.CurrencyMappingInfo);
                lblCountryMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.CountryMappingInfo);

                btnCatalogueSchemaReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ResetTransferRule);
                btnCustomerSchemaReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ResetTransferRule);
                btnOrderSchemaReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ResetTransferRule);
                btnOrderExportSchemaReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ResetTransferRule);
                tbpImportSettingsOrders.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Orders);
                tbpImportSettingsCatalogue.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Items);
                tbpImportSettingsCustomer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Customers);
                tpExportSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.ExportSettings);
                tbpExportSettingsOrders.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Orders);
                tsbSetupWizard.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.TbsbSetupWizard);
                

                // The information dialog is modal, so Load finishes only after the user closes it.
                if (connectorManager.Settings.ShowInfoForm)
                    new InfoForm(connectorManager).ShowDialog();
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Lets the user choose only levels of type DEPARTMENT; cancelling (null) keeps the
        /// previous choice.
        /// </summary>
        private void btnSelectLevel_Click(object sender, EventArgs e)
        {
            var level =
                CategorySelectorHelper.ShowDialog(new List<EnumLevelType>(new EnumLevelType[] { EnumLevelType.DEPARTMENT }));
            if (level != null)
            {
                // Setting the text raises avleNewLevelParentLevel_TextChanged, which enables Save
                // and the clear button.
                avleNewLevelParentLevel.Text = level.Name;
                selectedLevel = level;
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

        private void avleHomeCurrency_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txbExternalHomeCurrency.Text))
                txbExternalHomeCurrency.BackColor = Color.White;
            else
                txbExternalHomeCurrency.BackColor = Color.LightSalmon;
        }

        private void avleNewLevelParentLevel_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
            // The clear button is usable only while a level name is shown.
            btnUnselectLevel.Enabled = !string.IsNullOrEmpty(avleNewLevelParentLevel.Text);
        }

        private void avleOrderDescription_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Whenever the start changes, the earliest allowed end becomes the next day; exceptions
        /// from the picker bounds are logged instead of propagated.
        /// </summary>
        private void dateTimeFrom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                SaveEnable();
                dateTimeTo.MinDate = dateTimeFrom.Value.Date.AddDays(1);
            }
            catch (Exception E)
            {
                ProtocolSender.Instance.LogException(E, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Whenever the end changes, the start may not be later than it.
        /// </summary>
        private void dateTimeTo_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                SaveEnable();
                dateTimeFrom.MaxDate = dateTimeTo.Value.Date;
            }
            catch (Exception E)
            {
                ProtocolSender.Instance.LogException(E, InstanceInfo.Infrastructure);
            }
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

        /// <summary>
        /// Ctrl+S on the tab control or toolbar saves at once, even when the Save button is
        /// disabled.
        /// </summary>
        private void AnyKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Control) && (e.KeyCode == Keys.S))
                Save();
        }

        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Removes every semicolon from an edited mapping cell, so "A;B" becomes "AB"; writing the
        /// value raises CellValueChanged and thereby enables Save.
        /// </summary>
        private void dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if ((sender is DataGridView) && ((sender as DataGridView).CurrentCell != null)
                    && (((sender as DataGridView).CurrentCell.Value != null)))
                {
                    (sender as DataGridView).CurrentCell.Value =
                        (sender as DataGridView).CurrentCell.Value.ToString().Replace(";", "");
                }
            }
            catch (Exception E)
            {
                ProtocolSender.Instance.LogException(E, InstanceInfo.Infrastructure);
            }
        }

        private void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Merges both price lists on every paint so the colours reflect the latest lists read
        /// through the context menu.
        /// </summary>
        private void dgvPriceLists_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            List<DatabaseRow> validMergedPricesPrices = new List<DatabaseRow>(validPrices);
            validMergedPricesPrices.AddRange(validExtendPrices);
            DataGridViewCellValidDecorate(e, validMergedPricesPrices);
        }

        private void dgvVatRates_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridViewCellValidDecorate(e, validVatRates);
        }
        /// <summary>
        /// Turning logging off by a user action asks for confirmation; answering No checks the box
        /// again, which re-enters this handler with Checked true and asks nothing.
        /// </summary>
        private void cbLogService_CheckedChanged(object sender, EventArgs e)
        {
            if (SaveEnable())
            {
                CheckBox logService = (CheckBox)sender;
                if (!logService.Checked)
                {
                    if (MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.LogServiceAlert), "Log service",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        logService.Checked = true;
                }
            }
        }

        private void cbSetDeliveryAddressInOrder_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }
       
        #endregion Event handlers

        /// <summary>
        /// The dialog starts at the current folder; only an accepted choice replaces the text,
        /// whose change handler then colours it and enables Save.
        /// </summary>
        private void btnStylesheetBrowse_Click(object sender, EventArgs e)
        {
            fbdStylesheetLocation.SelectedPath = txtStylesheetTemplatesLocation.Text;
            fbdStylesheetLocation.RootFolder = Environment.SpecialFolder.Desktop;
            if (fbdStylesheetLocation.ShowDialog(this) == DialogResult.OK)
                txtStylesheetTemplatesLocation.Text = fbdStylesheetLocation.SelectedPath;
        }

        private void txtStylesheetTemplatesLocation_TextChanged(object sender, EventArgs e)
        {
            // The field is white only when it names an existing directory; empty or missing paths
            // are shown in light salmon.
            if (!string.IsNullOrEmpty(txtStylesheetTemplatesLocation.Text) && Directory.Exists(txtStylesheetTemplatesLocation.Text))
                txtStylesheetTemplatesLocation.BackColor = Color.White;
            else
                txtStylesheetTemplatesLocation.BackColor = Color.LightSalmon;

            SaveEnable();
        }
              
        /// <summary>
        /// Not guarded by the event lock, so it also runs while loading: a cleared agenda clears
        /// the year combo, a chosen one fills its years, restores the stored year, reloads mappings
        /// and recomputes the toolbar.
        /// </summary>
        private void cmbAgenda_SelectedIndexChanged(object sender, EventArgs e)
        {
            MoneySetuper.MoneyAgenda selectedAgend = (MoneySetuper.MoneyAgenda)cmbAgenda.SelectedItem;
            if (selectedAgend == null)
            {
                cmbYear.BackColor = Color.LightSalmon;
                cmbYear.DataSource = null;
            }
            else
            {
                // Assigning the data source can raise cmbYear_SelectedIndexChanged before the
                // stored year is selected below.
                cmbYear.DataSource = selectedAgend.Years;
                cmbYear.ValueMember = "Code";
                cmbYear.DisplayMember = "name";
                if (!string.IsNullOrEmpty(connectorManager.Settings.MoneyYear))
                    cmbYear.SelectedValue = connectorManager.Settings.MoneyYear;
                cmbAgenda.BackColor = Color.White;
                LoadMappingCollections();
                SaveEnable();
                RefreshFormMenu();
            }
        }

        /// <summary>
        /// The selected year's currency overwrites the home-currency text, replacing any value
        /// LoadSettings put there.
        /// </summary>
        private void cmbYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbYear.BackColor = Color.White;
            MoneySetuper.MoneyYear selectedYear = (cmbYear.SelectedItem as MoneySetuper.MoneyYear);
            if (selectedYear != null)
                txbExternalHomeCurrency.Text = selectedYear.Currency;
            LoadMappingCollections();
            // Dates are reloaded from the program only when the export-order-year option is
            // FromMoney.
            if (GetExportOrderYear(ExportOrderYear.None) == ExportOrderYear.FromMoney)
                ReloadAccountingYear();
            SaveEnable();
            RefreshFormMenu();
        }

        /// <summary>
        /// Paints the themed form gradient over the whole client area; the brush is disposed when
        /// painting ends.
        /// </summary>
        private void pnlClientArea_Paint(object sender, PaintEventArgs e)
        {
            ColorElementData borderColorsElement = ThemeColorManager.GetColorElementData(ColorElement.FormGradientBackground);
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, borderColorsElement.FirstColor, borderColorsElement.SecondColor, borderColorsElement.GradientAngle))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }

        private void txbPassword_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void btnChangeMoneyPath_Click(object sender, EventArgs e)
        {
            // Opens the finder in manual mode, started from the current path.
            ShowMoneyFinderForm(false);
        }

        /// <summary>
        /// Empty home currency is shown in light salmon, any text in white; the change also enables
        /// Save.
        /// </summary>
        private void txbExternalHomeCurrency_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txbExternalHomeCurrency.Text))
                txbExternalHomeCurrency.BackColor = Color.White;
            else
                txbExternalHomeCurrency.BackColor = Color.LightSalmon;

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
            SaveEnable();
        }
      

       

        private void cbIsDeliveryAddressAsItem_CheckedChanged(object sender, EventArgs e)
        {
            if (SaveEnable())
                txbDeliveryAddressItemDescription.Enabled = cbIsDeliveryAddressAsItem.Checked;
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

        /// <summary>
        /// During loading only Save-enabling is skipped, and so are the date picker state and the
        /// date reload; LoadSettings sets the pickers itself.
        /// </summary>
        private void cmbExportOrderYears_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SaveEnable())
            {
                ExportOrderYear ExportOrderYears = GetExportOrderYear(ExportOrderYear.None);
                // The date pickers are editable only for the Manually choice; FromMoney fills them
                // from the program's files instead.
                dateTimeFrom.Enabled = (ExportOrderYears == ExportOrderYear.Manually);
                dateTimeTo.Enabled = (ExportOrderYears == ExportOrderYear.Manually);
                if (ExportOrderYears == ExportOrderYear.FromMoney)
                    ReloadAccountingYear();
            }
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
            // Each reset button sets every node of its schema tree to an ItemObject wrapping
            // "Always".
            stwCatalogue.SetToAll(new ItemObject("Always"));
        }

        private void btnCustomerSchemaReset_Click(object sender, EventArgs e)
        {
            stwCustomer.SetToAll(new ItemObject("Always"));
        }

        private void btnOrderSchemaReset_Click(object sender, EventArgs e)
        {
            stwOrders.SetToAll(new ItemObject("Always"));
        }

        private void btnOrderExportSchemaReset_Click(object sender, EventArgs e)
        {
            stwOrdersExport.SetToAll(new ItemObject("Always"));
        }

        /// <summary>
        /// Clears the chosen level; Save then falls back to the "MAINCATEGORIZATION_LEVEL" lookup,
        /// and the text change disables this button again.
        /// </summary>
        private void btnUnselectLevel_Click(object sender, EventArgs e)
        {
            avleNewLevelParentLevel.Text = null;
            selectedLevel = null;
            SaveEnable();
        }

        private void tsbSetupWizard_Click(object sender, EventArgs e)
        {
            ShowSetupWizard();
        }

        /// <summary>
        /// The setup wizard edits connectorManager.Settings directly; on OK the controls are
        /// reloaded from those settings and then saved.
        /// </summary>
        private void ShowSetupWizard()
        {
            SetupWizard wizard = new SetupWizard();
            wizard.ConnectorManagerSettings = this.connectorManager.Settings;
            if (wizard.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                LoadSettings();
                Save();
            }
        }

        private void lblDefaultAmountInStore_Click(object sender, EventArgs e)
        {

        }

        private void chbCatNumfromPLU_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Copies the help keyword and navigator of the selected page onto the tab control, so help
        /// opened from the tab control shows the topic of the current page.
        /// </summary>
        private void tcMoneySettings_Selected(object sender, TabControlEventArgs e)
        {
            string keyword = helpProvider1.GetHelpKeyword(e.TabPage);
            HelpNavigator navigator = helpProvider1.GetHelpNavigator(e.TabPage);
            helpProvider1.SetHelpNavigator(sender as Control, navigator);
            helpProvider1.SetHelpKeyword(sender as Control, keyword);
        }

        private void tcMoneySettings_SelectedIndexChanged(object sender, EventArgs e)
        {
        
        }
        private void cmbOrderDescription_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

       

       

        /// <summary>
        /// While the tree is used as departments, the level picker, its text and clear button are
        /// disabled, since Save ignores the chosen level in that case.
        /// </summary>
        private void chbUseTreeAsDepartment_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
            btnSelectLevel.Enabled = !chbUseTreeAsDepartment.Checked;
            avleNewLevelParentLevel.Enabled = !chbUseTreeAsDepartment.Checked;
            btnUnselectLevel.Enabled = !chbUseTreeAsDepartment.Checked;
        }
    }

}
