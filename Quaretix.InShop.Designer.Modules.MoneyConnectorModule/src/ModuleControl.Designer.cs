namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    partial class ModuleControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.tcMoneySettings = new System.Windows.Forms.TabControl();
            this.tpPreferenceSettings = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblOrderDescription = new System.Windows.Forms.Label();
            this.cmbOrderDescription = new System.Windows.Forms.ComboBox();
            this.cbItemsInSetAsItemsInOrder = new System.Windows.Forms.CheckBox();
            this.lblExportOrderYears = new System.Windows.Forms.Label();
            this.cmbExportOrderYears = new System.Windows.Forms.ComboBox();
            this.txbDeliveryAddressItemDescription = new System.Windows.Forms.TextBox();
            this.cbIsDeliveryAddressAsItem = new System.Windows.Forms.CheckBox();
            this.cbSetDeliveryAddressInOrder = new System.Windows.Forms.CheckBox();
            this.grbObjednavky = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.cbPriceWithVat = new System.Windows.Forms.CheckBox();
            this.avleOrderDescription = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.dateTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.panel5 = new System.Windows.Forms.Panel();
            this.chbCatNumfromPLU = new System.Windows.Forms.CheckBox();
            this.btnUnselectLevel = new System.Windows.Forms.Button();
            this.lblDefaultAmountInStore = new System.Windows.Forms.Label();
            this.nupDefaultAmountInStore = new System.Windows.Forms.NumericUpDown();
            this.chbUseDiscountAsAction = new System.Windows.Forms.CheckBox();
            this.rdbRealState = new System.Windows.Forms.RadioButton();
            this.rdbAssumeState = new System.Windows.Forms.RadioButton();
            this.lblStockStageInfo = new System.Windows.Forms.Label();
            this.cmbOrderingLevels = new System.Windows.Forms.ComboBox();
            this.lblOrderingLevel = new System.Windows.Forms.Label();
            this.chbProductParameterAsSelectable = new System.Windows.Forms.CheckBox();
            this.grbZbozi = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.avleNewLevelParentLevel = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnSelectLevel = new System.Windows.Forms.Button();
            this.pnlCommunication = new System.Windows.Forms.Panel();
            this.lblExternalHomeCurrency = new System.Windows.Forms.Label();
            this.txbExternalHomeCurrency = new System.Windows.Forms.TextBox();
            this.btnChangeMoneyPath = new System.Windows.Forms.Button();
            this.grCommunication = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblPassword = new System.Windows.Forms.Label();
            this.cmbAgenda = new System.Windows.Forms.ComboBox();
            this.txbPassword = new System.Windows.Forms.TextBox();
            this.cmbYear = new System.Windows.Forms.ComboBox();
            this.lblAgedna = new System.Windows.Forms.Label();
            this.lblRok = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.aleCustomerMoneyCategory = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.grbZakaznici = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtStylesheetTemplatesLocation = new System.Windows.Forms.TextBox();
            this.lblStylesheetTemplatesLocation = new System.Windows.Forms.Label();
            this.grbPokrocileVolby = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.btnStylesheetBrowse = new System.Windows.Forms.Button();
            this.cbLogService = new System.Windows.Forms.CheckBox();
            this.tpMappingVatRates = new System.Windows.Forms.TabPage();
            this.panel9 = new System.Windows.Forms.Panel();
            this.lblVatRateMappingInfo = new System.Windows.Forms.RichTextBox();
            this.dgvVatRates = new System.Windows.Forms.DataGridView();
            this.columnVatRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMapVatRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpMappingPriceLists = new System.Windows.Forms.TabPage();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lblPricelistMappingInfo = new System.Windows.Forms.RichTextBox();
            this.dgvPriceLists = new System.Windows.Forms.DataGridView();
            this.columnPriceListName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPriceListMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpMappingCurrencies = new System.Windows.Forms.TabPage();
            this.panel7 = new System.Windows.Forms.Panel();
            this.lblCurrencyMappingInfo = new System.Windows.Forms.RichTextBox();
            this.dgvCurrencies = new System.Windows.Forms.DataGridView();
            this.columnCurrencyCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCurrencyMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpMappingCountries = new System.Windows.Forms.TabPage();
            this.panel8 = new System.Windows.Forms.Panel();
            this.lblCountryMappingInfo = new System.Windows.Forms.RichTextBox();
            this.dgvCountries = new System.Windows.Forms.DataGridView();
            this.columnCountryName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCountryMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpImportSettings = new System.Windows.Forms.TabPage();
            this.tbcImportSettings = new System.Windows.Forms.TabControl();
            this.tbpImportSettingsCatalogue = new System.Windows.Forms.TabPage();
            this.btnCatalogueSchemaReset = new System.Windows.Forms.Button();
            this.stwCatalogue = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.tbpImportSettingsCustomer = new System.Windows.Forms.TabPage();
            this.btnCustomerSchemaReset = new System.Windows.Forms.Button();
            this.stwCustomer = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.tbpImportSettingsOrders = new System.Windows.Forms.TabPage();
            this.btnOrderSchemaReset = new System.Windows.Forms.Button();
            this.stwOrders = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.tpExportSettings = new System.Windows.Forms.TabPage();
            this.tbcExportSettings = new System.Windows.Forms.TabControl();
            this.tbpExportSettingsOrders = new System.Windows.Forms.TabPage();
            this.btnOrderExportSchemaReset = new System.Windows.Forms.Button();
            this.stwOrdersExport = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.tpHistory = new System.Windows.Forms.TabPage();
            this.logProtocolExplorer1 = new Quaretix.InShop.Designer.GUI.Components.LogProtocolExplorer();
            this.ofdMoneyFile = new System.Windows.Forms.OpenFileDialog();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.tsbImport = new System.Windows.Forms.ToolStripButton();
            this.tsbExport = new System.Windows.Forms.ToolStripButton();
            this.tsbConvert = new System.Windows.Forms.ToolStripButton();
            this.tsbSetupWizard = new System.Windows.Forms.ToolStripButton();
            this.fbdStylesheetLocation = new System.Windows.Forms.FolderBrowserDialog();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.warningControl = new Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.SetupWarning();
            this.tpHeadLine = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.chbUseTreeAsDepartment = new System.Windows.Forms.CheckBox();
            this.tcMoneySettings.SuspendLayout();
            this.tpPreferenceSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupDefaultAmountInStore)).BeginInit();
            this.pnlCommunication.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tpMappingVatRates.SuspendLayout();
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVatRates)).BeginInit();
            this.tpMappingPriceLists.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPriceLists)).BeginInit();
            this.tpMappingCurrencies.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCurrencies)).BeginInit();
            this.tpMappingCountries.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCountries)).BeginInit();
            this.tpImportSettings.SuspendLayout();
            this.tbcImportSettings.SuspendLayout();
            this.tbpImportSettingsCatalogue.SuspendLayout();
            this.tbpImportSettingsCustomer.SuspendLayout();
            this.tbpImportSettingsOrders.SuspendLayout();
            this.tpExportSettings.SuspendLayout();
            this.tbcExportSettings.SuspendLayout();
            this.tbpExportSettingsOrders.SuspendLayout();
            this.tpHistory.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTabDesc.Location = new System.Drawing.Point(52, 63);
            this.lblTabDesc.Name = "lblTabDesc";
            this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTabDesc.Size = new System.Drawing.Size(733, 32);
            this.lblTabDesc.TabIndex = 5;
            this.lblTabDesc.Text = "lblTabDesc";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tcMoneySettings
            // 
            this.tcMoneySettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tcMoneySettings.Controls.Add(this.tpPreferenceSettings);
            this.tcMoneySettings.Controls.Add(this.tpMappingVatRates);
            this.tcMoneySettings.Controls.Add(this.tpMappingPriceLists);
            this.tcMoneySettings.Controls.Add(this.tpMappingCurrencies);
            this.tcMoneySettings.Controls.Add(this.tpMappingCountries);
            this.tcMoneySettings.Controls.Add(this.tpImportSettings);
            this.tcMoneySettings.Controls.Add(this.tpExportSettings);
            this.tcMoneySettings.Controls.Add(this.tpHistory);
            this.helpProvider1.SetHelpKeyword(this.tcMoneySettings, "moneyKonektor\\GetStarted.html");
            this.helpProvider1.SetHelpNavigator(this.tcMoneySettings, System.Windows.Forms.HelpNavigator.Topic);
            this.tcMoneySettings.Location = new System.Drawing.Point(14, 112);
            this.tcMoneySettings.Name = "tcMoneySettings";
            this.tcMoneySettings.SelectedIndex = 0;
            this.helpProvider1.SetShowHelp(this.tcMoneySettings, true);
            this.tcMoneySettings.Size = new System.Drawing.Size(762, 802);
            this.tcMoneySettings.TabIndex = 6;
            this.tcMoneySettings.SelectedIndexChanged += new System.EventHandler(this.tcMoneySettings_SelectedIndexChanged);
            this.tcMoneySettings.Selected += new System.Windows.Forms.TabControlEventHandler(this.tcMoneySettings_Selected);
            this.tcMoneySettings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnyKeyDown);
            // 
            // tpPreferenceSettings
            // 
            this.tpPreferenceSettings.AutoScroll = true;
            this.tpPreferenceSettings.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.tpPreferenceSettings.AutoScrollMinSize = new System.Drawing.Size(623, 242);
            this.tpPreferenceSettings.Controls.Add(this.panel1);
            this.tpPreferenceSettings.Controls.Add(this.panel5);
            this.tpPreferenceSettings.Controls.Add(this.pnlCommunication);
            this.tpPreferenceSettings.Controls.Add(this.panel4);
            this.tpPreferenceSettings.Controls.Add(this.panel3);
            this.helpProvider1.SetHelpKeyword(this.tpPreferenceSettings, "money konektor nastavení preferencí");
            this.helpProvider1.SetHelpNavigator(this.tpPreferenceSettings, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.tpPreferenceSettings.Location = new System.Drawing.Point(4, 22);
            this.tpPreferenceSettings.Name = "tpPreferenceSettings";
            this.tpPreferenceSettings.Padding = new System.Windows.Forms.Padding(3);
            this.helpProvider1.SetShowHelp(this.tpPreferenceSettings, true);
            this.tpPreferenceSettings.Size = new System.Drawing.Size(754, 776);
            this.tpPreferenceSettings.TabIndex = 1;
            this.tpPreferenceSettings.Text = "nastaveni prefernci";
            this.tpPreferenceSettings.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.lblOrderDescription);
            this.panel1.Controls.Add(this.cmbOrderDescription);
            this.panel1.Controls.Add(this.cbItemsInSetAsItemsInOrder);
            this.panel1.Controls.Add(this.lblExportOrderYears);
            this.panel1.Controls.Add(this.cmbExportOrderYears);
            this.panel1.Controls.Add(this.txbDeliveryAddressItemDescription);
            this.panel1.Controls.Add(this.cbIsDeliveryAddressAsItem);
            this.panel1.Controls.Add(this.cbSetDeliveryAddressInOrder);
            this.panel1.Controls.Add(this.grbObjednavky);
            this.panel1.Controls.Add(this.cbPriceWithVat);
            this.panel1.Controls.Add(this.avleOrderDescription);
            this.panel1.Controls.Add(this.dateTimeTo);
            this.panel1.Controls.Add(this.dateTimeFrom);
            this.helpProvider1.SetHelpKeyword(this.panel1, "money konektor volby objednávky");
            this.helpProvider1.SetHelpNavigator(this.panel1, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.panel1.Location = new System.Drawing.Point(12, 134);
            this.panel1.Name = "panel1";
            this.helpProvider1.SetShowHelp(this.panel1, true);
            this.panel1.Size = new System.Drawing.Size(722, 243);
            this.panel1.TabIndex = 53;
            // 
            // lblOrderDescription
            // 
            this.lblOrderDescription.AutoSize = true;
            this.lblOrderDescription.Location = new System.Drawing.Point(37, 215);
            this.lblOrderDescription.Name = "lblOrderDescription";
            this.lblOrderDescription.Size = new System.Drawing.Size(106, 13);
            this.lblOrderDescription.TabIndex = 61;
            this.lblOrderDescription.Text = "v popisu objednávek";
            this.lblOrderDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbOrderDescription
            // 
            this.cmbOrderDescription.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOrderDescription.FormattingEnabled = true;
            this.cmbOrderDescription.Location = new System.Drawing.Point(151, 212);
            this.cmbOrderDescription.Name = "cmbOrderDescription";
            this.cmbOrderDescription.Size = new System.Drawing.Size(210, 21);
            this.cmbOrderDescription.TabIndex = 60;
            this.cmbOrderDescription.SelectedIndexChanged += new System.EventHandler(this.cmbOrderDescription_SelectedIndexChanged);
            // 
            // cbItemsInSetAsItemsInOrder
            // 
            this.cbItemsInSetAsItemsInOrder.AutoSize = true;
            this.cbItemsInSetAsItemsInOrder.Location = new System.Drawing.Point(151, 112);
            this.cbItemsInSetAsItemsInOrder.Name = "cbItemsInSetAsItemsInOrder";
            this.cbItemsInSetAsItemsInOrder.Size = new System.Drawing.Size(278, 17);
            this.cbItemsInSetAsItemsInOrder.TabIndex = 56;
            this.cbItemsInSetAsItemsInOrder.Text = "polozky sestavy jako samostatne polozky objednavky";
            this.cbItemsInSetAsItemsInOrder.UseVisualStyleBackColor = true;
            this.cbItemsInSetAsItemsInOrder.CheckedChanged += new System.EventHandler(this.cbItemsInSetAsItemsInOrder_CheckedChanged);
            // 
            // lblExportOrderYears
            // 
            this.lblExportOrderYears.AutoSize = true;
            this.lblExportOrderYears.Location = new System.Drawing.Point(58, 74);
            this.lblExportOrderYears.Name = "lblExportOrderYears";
            this.lblExportOrderYears.Size = new System.Drawing.Size(66, 13);
            this.lblExportOrderYears.TabIndex = 54;
            this.lblExportOrderYears.Text = "radit do roku";
            this.lblExportOrderYears.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbExportOrderYears
            // 
            this.cmbExportOrderYears.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbExportOrderYears.FormattingEnabled = true;
            this.cmbExportOrderYears.Location = new System.Drawing.Point(151, 71);
            this.cmbExportOrderYears.Name = "cmbExportOrderYears";
            this.cmbExportOrderYears.Size = new System.Drawing.Size(210, 21);
            this.cmbExportOrderYears.TabIndex = 53;
            this.cmbExportOrderYears.SelectedIndexChanged += new System.EventHandler(this.cmbExportOrderYears_SelectedIndexChanged);
            // 
            // txbDeliveryAddressItemDescription
            // 
            this.txbDeliveryAddressItemDescription.Enabled = false;
            this.txbDeliveryAddressItemDescription.Location = new System.Drawing.Point(501, 178);
            this.txbDeliveryAddressItemDescription.Name = "txbDeliveryAddressItemDescription";
            this.txbDeliveryAddressItemDescription.Size = new System.Drawing.Size(212, 20);
            this.txbDeliveryAddressItemDescription.TabIndex = 51;
            this.txbDeliveryAddressItemDescription.TextChanged += new System.EventHandler(this.txbDeliveryAddressItemDescription_TextChanged);
            // 
            // cbIsDeliveryAddressAsItem
            // 
            this.cbIsDeliveryAddressAsItem.AutoSize = true;
            this.cbIsDeliveryAddressAsItem.Location = new System.Drawing.Point(151, 181);
            this.cbIsDeliveryAddressAsItem.Name = "cbIsDeliveryAddressAsItem";
            this.cbIsDeliveryAddressAsItem.Size = new System.Drawing.Size(329, 17);
            this.cbIsDeliveryAddressAsItem.TabIndex = 50;
            this.cbIsDeliveryAddressAsItem.Text = "vložit dorucovaci adresa jako polozku objednavky pod názvem :";
            this.cbIsDeliveryAddressAsItem.UseVisualStyleBackColor = true;
            this.cbIsDeliveryAddressAsItem.CheckedChanged += new System.EventHandler(this.cbIsDeliveryAddressAsItem_CheckedChanged);
            // 
            // cbSetDeliveryAddressInOrder
            // 
            this.cbSetDeliveryAddressInOrder.AutoSize = true;
            this.cbSetDeliveryAddressInOrder.Location = new System.Drawing.Point(151, 158);
            this.cbSetDeliveryAddressInOrder.Name = "cbSetDeliveryAddressInOrder";
            this.cbSetDeliveryAddressInOrder.Size = new System.Drawing.Size(222, 17);
            this.cbSetDeliveryAddressInOrder.TabIndex = 43;
            this.cbSetDeliveryAddressInOrder.Text = "automaticky nastavit koncoveho prijemce";
            this.cbSetDeliveryAddressInOrder.UseVisualStyleBackColor = true;
            this.cbSetDeliveryAddressInOrder.CheckedChanged += new System.EventHandler(this.cbSetDeliveryAddressInOrder_CheckedChanged);
            // 
            // grbObjednavky
            // 
            this.grbObjednavky.BackColor = System.Drawing.Color.Transparent;
            this.grbObjednavky.BackgroundImageEnabled = false;
            this.grbObjednavky.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grbObjednavky.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grbObjednavky.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbObjednavky.DoubleBufferedEnabled = true;
            this.grbObjednavky.DrawBottomLine = false;
            this.grbObjednavky.DrawGradient = true;
            this.grbObjednavky.DrawLeftLine = false;
            this.grbObjednavky.DrawRightLine = false;
            this.grbObjednavky.DrawTopLine = false;
            this.grbObjednavky.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grbObjednavky.FrameBottomColor = System.Drawing.Color.Gray;
            this.grbObjednavky.FrameLeftColor = System.Drawing.Color.Gray;
            this.grbObjednavky.FrameRightColor = System.Drawing.Color.Gray;
            this.grbObjednavky.FrameTopColor = System.Drawing.Color.Gray;
            this.grbObjednavky.GradientAngle = 0F;
            this.grbObjednavky.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grbObjednavky.Image = null;
            this.grbObjednavky.ImageXPos = 1;
            this.grbObjednavky.ImageYPos = 0;
            this.grbObjednavky.InnerMargin = new System.Windows.Forms.Padding(0);
            this.grbObjednavky.Location = new System.Drawing.Point(0, 0);
            this.grbObjednavky.Name = "grbObjednavky";
            this.grbObjednavky.Size = new System.Drawing.Size(722, 18);
            this.grbObjednavky.TabIndex = 0;
            this.grbObjednavky.Text = "Objednávky";
            this.grbObjednavky.TextMargin = new System.Windows.Forms.Padding(0);
            this.grbObjednavky.ThemesEnabled = true;
            this.grbObjednavky.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // cbPriceWithVat
            // 
            this.cbPriceWithVat.AutoSize = true;
            this.cbPriceWithVat.Location = new System.Drawing.Point(151, 135);
            this.cbPriceWithVat.Name = "cbPriceWithVat";
            this.cbPriceWithVat.Size = new System.Drawing.Size(207, 17);
            this.cbPriceWithVat.TabIndex = 39;
            this.cbPriceWithVat.Text = "cena zbozi v objednavce vcetne DPH";
            this.cbPriceWithVat.UseVisualStyleBackColor = true;
            this.cbPriceWithVat.CheckedChanged += new System.EventHandler(this.cbPriceWithVat_CheckedChanged);
            // 
            // avleOrderDescription
            // 
            this.avleOrderDescription.AcceptsReturn = true;
            this.avleOrderDescription.AcceptsTab = true;
            this.avleOrderDescription.EmptyText = "";
            this.helpProvider1.SetHelpKeyword(this.avleOrderDescription, "");
            this.helpProvider1.SetHelpNavigator(this.avleOrderDescription, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.avleOrderDescription.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avleOrderDescription.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avleOrderDescription.LabelSpacing = 8;
            this.avleOrderDescription.LabelText = "popis objednavky";
            this.avleOrderDescription.Location = new System.Drawing.Point(151, 33);
            this.avleOrderDescription.MaximumSize = new System.Drawing.Size(2000, 200);
            this.avleOrderDescription.MinimumSize = new System.Drawing.Size(100, 20);
            this.avleOrderDescription.Multiline = true;
            this.avleOrderDescription.Name = "avleOrderDescription";
            this.helpProvider1.SetShowHelp(this.avleOrderDescription, false);
            this.avleOrderDescription.Size = new System.Drawing.Size(414, 20);
            this.avleOrderDescription.TabIndex = 29;
            this.avleOrderDescription.TextChanged += new System.EventHandler(this.avleOrderDescription_TextChanged);
            // 
            // dateTimeTo
            // 
            this.dateTimeTo.Enabled = false;
            this.dateTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimeTo.Location = new System.Drawing.Point(469, 71);
            this.dateTimeTo.Name = "dateTimeTo";
            this.dateTimeTo.Size = new System.Drawing.Size(96, 20);
            this.dateTimeTo.TabIndex = 37;
            this.dateTimeTo.ValueChanged += new System.EventHandler(this.dateTimeTo_ValueChanged);
            // 
            // dateTimeFrom
            // 
            this.dateTimeFrom.Enabled = false;
            this.dateTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimeFrom.Location = new System.Drawing.Point(367, 71);
            this.dateTimeFrom.Name = "dateTimeFrom";
            this.dateTimeFrom.Size = new System.Drawing.Size(96, 20);
            this.dateTimeFrom.TabIndex = 36;
            this.dateTimeFrom.ValueChanged += new System.EventHandler(this.dateTimeFrom_ValueChanged);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Transparent;
            this.panel5.Controls.Add(this.chbUseTreeAsDepartment);
            this.panel5.Controls.Add(this.chbCatNumfromPLU);
            this.panel5.Controls.Add(this.btnUnselectLevel);
            this.panel5.Controls.Add(this.lblDefaultAmountInStore);
            this.panel5.Controls.Add(this.nupDefaultAmountInStore);
            this.panel5.Controls.Add(this.chbUseDiscountAsAction);
            this.panel5.Controls.Add(this.rdbRealState);
            this.panel5.Controls.Add(this.rdbAssumeState);
            this.panel5.Controls.Add(this.lblStockStageInfo);
            this.panel5.Controls.Add(this.cmbOrderingLevels);
            this.panel5.Controls.Add(this.lblOrderingLevel);
            this.panel5.Controls.Add(this.chbProductParameterAsSelectable);
            this.panel5.Controls.Add(this.grbZbozi);
            this.panel5.Controls.Add(this.avleNewLevelParentLevel);
            this.panel5.Controls.Add(this.btnSelectLevel);
            this.helpProvider1.SetHelpKeyword(this.panel5, "money konektor volby zboží");
            this.helpProvider1.SetHelpNavigator(this.panel5, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.panel5.Location = new System.Drawing.Point(12, 383);
            this.panel5.Name = "panel5";
            this.helpProvider1.SetShowHelp(this.panel5, true);
            this.panel5.Size = new System.Drawing.Size(722, 194);
            this.panel5.TabIndex = 55;
            // 
            // chbCatNumfromPLU
            // 
            this.chbCatNumfromPLU.AutoSize = true;
            this.chbCatNumfromPLU.Location = new System.Drawing.Point(464, 140);
            this.chbCatNumfromPLU.Name = "chbCatNumfromPLU";
            this.chbCatNumfromPLU.Size = new System.Drawing.Size(205, 17);
            this.chbCatNumfromPLU.TabIndex = 55;
            this.chbCatNumfromPLU.Text = "přenášet katalogové číslo z pole PLU";
            this.chbCatNumfromPLU.UseVisualStyleBackColor = true;
            this.chbCatNumfromPLU.CheckedChanged += new System.EventHandler(this.chbCatNumfromPLU_CheckedChanged);
            // 
            // btnUnselectLevel
            // 
            this.btnUnselectLevel.Enabled = false;
            this.btnUnselectLevel.Location = new System.Drawing.Point(367, 38);
            this.btnUnselectLevel.Name = "btnUnselectLevel";
            this.btnUnselectLevel.Size = new System.Drawing.Size(20, 21);
            this.btnUnselectLevel.TabIndex = 53;
            this.btnUnselectLevel.Text = "x";
            this.btnUnselectLevel.UseVisualStyleBackColor = true;
            this.btnUnselectLevel.Click += new System.EventHandler(this.btnUnselectLevel_Click);
            // 
            // lblDefaultAmountInStore
            // 
            this.lblDefaultAmountInStore.AutoSize = true;
            this.lblDefaultAmountInStore.Location = new System.Drawing.Point(3, 163);
            this.lblDefaultAmountInStore.Name = "lblDefaultAmountInStore";
            this.lblDefaultAmountInStore.Size = new System.Drawing.Size(140, 13);
            this.lblDefaultAmountInStore.TabIndex = 51;
            this.lblDefaultAmountInStore.Text = "Počet MJ služeb a kompletů";
            this.lblDefaultAmountInStore.Click += new System.EventHandler(this.lblDefaultAmountInStore_Click);
            // 
            // nupDefaultAmountInStore
            // 
            this.nupDefaultAmountInStore.Location = new System.Drawing.Point(151, 161);
            this.nupDefaultAmountInStore.Name = "nupDefaultAmountInStore";
            this.nupDefaultAmountInStore.Size = new System.Drawing.Size(51, 20);
            this.nupDefaultAmountInStore.TabIndex = 49;
            this.nupDefaultAmountInStore.ValueChanged += new System.EventHandler(this.nupDefaultAmountInStore_ValueChanged);
            // 
            // chbUseDiscountAsAction
            // 
            this.chbUseDiscountAsAction.AutoSize = true;
            this.chbUseDiscountAsAction.Location = new System.Drawing.Point(464, 117);
            this.chbUseDiscountAsAction.Name = "chbUseDiscountAsAction";
            this.chbUseDiscountAsAction.Size = new System.Drawing.Size(228, 17);
            this.chbUseDiscountAsAction.TabIndex = 45;
            this.chbUseDiscountAsAction.Text = "pri slevě u zboží mu nastavit příznak Akce";
            this.chbUseDiscountAsAction.UseVisualStyleBackColor = true;
            this.chbUseDiscountAsAction.CheckedChanged += new System.EventHandler(this.chbUseDiscountAsAction_CheckedChanged);
            // 
            // rdbRealState
            // 
            this.rdbRealState.AutoSize = true;
            this.rdbRealState.Location = new System.Drawing.Point(151, 94);
            this.rdbRealState.Name = "rdbRealState";
            this.rdbRealState.Size = new System.Drawing.Size(194, 17);
            this.rdbRealState.TabIndex = 43;
            this.rdbRealState.TabStop = true;
            this.rdbRealState.Text = "pro stav zboží použít skutečný stav";
            this.rdbRealState.UseVisualStyleBackColor = true;
            this.rdbRealState.CheckedChanged += new System.EventHandler(this.rdbState_CheckedChanged);
            // 
            // rdbAssumeState
            // 
            this.rdbAssumeState.AutoSize = true;
            this.rdbAssumeState.Location = new System.Drawing.Point(151, 117);
            this.rdbAssumeState.Name = "rdbAssumeState";
            this.rdbAssumeState.Size = new System.Drawing.Size(222, 17);
            this.rdbAssumeState.TabIndex = 42;
            this.rdbAssumeState.TabStop = true;
            this.rdbAssumeState.Text = "pro stav zboží použít předpokládaný stav";
            this.rdbAssumeState.UseVisualStyleBackColor = true;
            this.rdbAssumeState.CheckedChanged += new System.EventHandler(this.rdbState_CheckedChanged);
            // 
            // lblStockStageInfo
            // 
            this.lblStockStageInfo.AutoSize = true;
            this.lblStockStageInfo.Location = new System.Drawing.Point(44, 95);
            this.lblStockStageInfo.Name = "lblStockStageInfo";
            this.lblStockStageInfo.Size = new System.Drawing.Size(90, 13);
            this.lblStockStageInfo.TabIndex = 41;
            this.lblStockStageInfo.Text = "urceni stav zasob";
            this.lblStockStageInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbOrderingLevels
            // 
            this.cmbOrderingLevels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOrderingLevels.Location = new System.Drawing.Point(562, 37);
            this.cmbOrderingLevels.Name = "cmbOrderingLevels";
            this.cmbOrderingLevels.Size = new System.Drawing.Size(140, 21);
            this.cmbOrderingLevels.TabIndex = 39;
            this.cmbOrderingLevels.SelectedIndexChanged += new System.EventHandler(this.cmbOrderingLevels_SelectedIndexChanged);
            // 
            // lblOrderingLevel
            // 
            this.lblOrderingLevel.AutoSize = true;
            this.lblOrderingLevel.Location = new System.Drawing.Point(461, 41);
            this.lblOrderingLevel.Name = "lblOrderingLevel";
            this.lblOrderingLevel.Size = new System.Drawing.Size(78, 13);
            this.lblOrderingLevel.TabIndex = 38;
            this.lblOrderingLevel.Text = "razeni kategorii";
            // 
            // chbProductParameterAsSelectable
            // 
            this.chbProductParameterAsSelectable.AutoSize = true;
            this.chbProductParameterAsSelectable.Location = new System.Drawing.Point(464, 94);
            this.chbProductParameterAsSelectable.Name = "chbProductParameterAsSelectable";
            this.chbProductParameterAsSelectable.Size = new System.Drawing.Size(80, 17);
            this.chbProductParameterAsSelectable.TabIndex = 36;
            this.chbProductParameterAsSelectable.Text = "checkBox1";
            this.chbProductParameterAsSelectable.UseVisualStyleBackColor = true;
            this.chbProductParameterAsSelectable.CheckedChanged += new System.EventHandler(this.chbProductParameterAsSelectable_CheckedChanged);
            // 
            // grbZbozi
            // 
            this.grbZbozi.BackColor = System.Drawing.Color.Transparent;
            this.grbZbozi.BackgroundImageEnabled = false;
            this.grbZbozi.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grbZbozi.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grbZbozi.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbZbozi.DoubleBufferedEnabled = true;
            this.grbZbozi.DrawBottomLine = false;
            this.grbZbozi.DrawGradient = true;
            this.grbZbozi.DrawLeftLine = false;
            this.grbZbozi.DrawRightLine = false;
            this.grbZbozi.DrawTopLine = false;
            this.grbZbozi.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grbZbozi.FrameBottomColor = System.Drawing.Color.Gray;
            this.grbZbozi.FrameLeftColor = System.Drawing.Color.Gray;
            this.grbZbozi.FrameRightColor = System.Drawing.Color.Gray;
            this.grbZbozi.FrameTopColor = System.Drawing.Color.Gray;
            this.grbZbozi.GradientAngle = 0F;
            this.grbZbozi.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grbZbozi.Image = null;
            this.grbZbozi.ImageXPos = 1;
            this.grbZbozi.ImageYPos = 0;
            this.grbZbozi.InnerMargin = new System.Windows.Forms.Padding(0);
            this.grbZbozi.Location = new System.Drawing.Point(0, 0);
            this.grbZbozi.Name = "grbZbozi";
            this.grbZbozi.Size = new System.Drawing.Size(722, 18);
            this.grbZbozi.TabIndex = 0;
            this.grbZbozi.Text = "Zboží";
            this.grbZbozi.TextMargin = new System.Windows.Forms.Padding(0);
            this.grbZbozi.ThemesEnabled = true;
            this.grbZbozi.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // avleNewLevelParentLevel
            // 
            this.avleNewLevelParentLevel.AcceptsReturn = true;
            this.avleNewLevelParentLevel.AcceptsTab = true;
            this.avleNewLevelParentLevel.EmptyText = "";
            this.avleNewLevelParentLevel.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avleNewLevelParentLevel.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avleNewLevelParentLevel.LabelSpacing = 8;
            this.avleNewLevelParentLevel.LabelText = "kategorie";
            this.avleNewLevelParentLevel.Location = new System.Drawing.Point(151, 38);
            this.avleNewLevelParentLevel.Name = "avleNewLevelParentLevel";
            this.avleNewLevelParentLevel.ReadOnly = true;
            this.avleNewLevelParentLevel.Size = new System.Drawing.Size(210, 20);
            this.avleNewLevelParentLevel.TabIndex = 34;
            this.avleNewLevelParentLevel.TextChanged += new System.EventHandler(this.avleNewLevelParentLevel_TextChanged);
            // 
            // btnSelectLevel
            // 
            this.btnSelectLevel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSelectLevel.Image = global::Quaretix.InShop.Designer.Modules.MoneyConnectorModule.Properties.Resources.folder;
            this.btnSelectLevel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectLevel.Location = new System.Drawing.Point(393, 38);
            this.btnSelectLevel.Name = "btnSelectLevel";
            this.btnSelectLevel.Size = new System.Drawing.Size(42, 21);
            this.btnSelectLevel.TabIndex = 33;
            this.btnSelectLevel.Text = "…";
            this.btnSelectLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectLevel.UseVisualStyleBackColor = true;
            this.btnSelectLevel.Click += new System.EventHandler(this.btnSelectLevel_Click);
            // 
            // pnlCommunication
            // 
            this.pnlCommunication.BackColor = System.Drawing.Color.Transparent;
            this.pnlCommunication.Controls.Add(this.lblExternalHomeCurrency);
            this.pnlCommunication.Controls.Add(this.txbExternalHomeCurrency);
            this.pnlCommunication.Controls.Add(this.btnChangeMoneyPath);
            this.pnlCommunication.Controls.Add(this.grCommunication);
            this.pnlCommunication.Controls.Add(this.lblPassword);
            this.pnlCommunication.Controls.Add(this.cmbAgenda);
            this.pnlCommunication.Controls.Add(this.txbPassword);
            this.pnlCommunication.Controls.Add(this.cmbYear);
            this.pnlCommunication.Controls.Add(this.lblAgedna);
            this.pnlCommunication.Controls.Add(this.lblRok);
            this.helpProvider1.SetHelpKeyword(this.pnlCommunication, "money konektor volby komunikace");
            this.helpProvider1.SetHelpNavigator(this.pnlCommunication, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.pnlCommunication.Location = new System.Drawing.Point(12, 19);
            this.pnlCommunication.Name = "pnlCommunication";
            this.helpProvider1.SetShowHelp(this.pnlCommunication, true);
            this.pnlCommunication.Size = new System.Drawing.Size(722, 109);
            this.pnlCommunication.TabIndex = 52;
            // 
            // lblExternalHomeCurrency
            // 
            this.lblExternalHomeCurrency.AutoSize = true;
            this.lblExternalHomeCurrency.Location = new System.Drawing.Point(229, 74);
            this.lblExternalHomeCurrency.Name = "lblExternalHomeCurrency";
            this.lblExternalHomeCurrency.Size = new System.Drawing.Size(33, 13);
            this.lblExternalHomeCurrency.TabIndex = 41;
            this.lblExternalHomeCurrency.Text = "mena";
            // 
            // txbExternalHomeCurrency
            // 
            this.txbExternalHomeCurrency.BackColor = System.Drawing.Color.LightSalmon;
            this.txbExternalHomeCurrency.Location = new System.Drawing.Point(268, 72);
            this.txbExternalHomeCurrency.Name = "txbExternalHomeCurrency";
            this.txbExternalHomeCurrency.Size = new System.Drawing.Size(59, 20);
            this.txbExternalHomeCurrency.TabIndex = 40;
            this.txbExternalHomeCurrency.TextChanged += new System.EventHandler(this.txbExternalHomeCurrency_TextChanged);
            // 
            // btnChangeMoneyPath
            // 
            this.helpProvider1.SetHelpKeyword(this.btnChangeMoneyPath, "umístění money");
            this.helpProvider1.SetHelpNavigator(this.btnChangeMoneyPath, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.btnChangeMoneyPath.Location = new System.Drawing.Point(562, 34);
            this.btnChangeMoneyPath.Name = "btnChangeMoneyPath";
            this.helpProvider1.SetShowHelp(this.btnChangeMoneyPath, false);
            this.btnChangeMoneyPath.Size = new System.Drawing.Size(140, 22);
            this.btnChangeMoneyPath.TabIndex = 39;
            this.btnChangeMoneyPath.Text = "Umístění Money S3";
            this.btnChangeMoneyPath.UseVisualStyleBackColor = true;
            this.btnChangeMoneyPath.Click += new System.EventHandler(this.btnChangeMoneyPath_Click);
            // 
            // grCommunication
            // 
            this.grCommunication.BackColor = System.Drawing.Color.Transparent;
            this.grCommunication.BackgroundImageEnabled = false;
            this.grCommunication.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grCommunication.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grCommunication.Dock = System.Windows.Forms.DockStyle.Top;
            this.grCommunication.DoubleBufferedEnabled = true;
            this.grCommunication.DrawBottomLine = false;
            this.grCommunication.DrawGradient = true;
            this.grCommunication.DrawLeftLine = false;
            this.grCommunication.DrawRightLine = false;
            this.grCommunication.DrawTopLine = false;
            this.grCommunication.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grCommunication.FrameBottomColor = System.Drawing.Color.Gray;
            this.grCommunication.FrameLeftColor = System.Drawing.Color.Gray;
            this.grCommunication.FrameRightColor = System.Drawing.Color.Gray;
            this.grCommunication.FrameTopColor = System.Drawing.Color.Gray;
            this.grCommunication.GradientAngle = 0F;
            this.helpProvider1.SetHelpKeyword(this.grCommunication, "nastaveni komunikace");
            this.helpProvider1.SetHelpNavigator(this.grCommunication, System.Windows.Forms.HelpNavigator.Find);
            this.grCommunication.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grCommunication.Image = null;
            this.grCommunication.ImageXPos = 1;
            this.grCommunication.ImageYPos = 0;
            this.grCommunication.InnerMargin = new System.Windows.Forms.Padding(0);
            this.grCommunication.Location = new System.Drawing.Point(0, 0);
            this.grCommunication.Name = "grCommunication";
            this.helpProvider1.SetShowHelp(this.grCommunication, true);
            this.grCommunication.Size = new System.Drawing.Size(722, 18);
            this.grCommunication.TabIndex = 0;
            this.grCommunication.Text = "Nastavení komunikace";
            this.grCommunication.TextMargin = new System.Windows.Forms.Padding(0);
            this.grCommunication.ThemesEnabled = true;
            this.grCommunication.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(340, 74);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(34, 13);
            this.lblPassword.TabIndex = 37;
            this.lblPassword.Text = "Heslo";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbAgenda
            // 
            this.cmbAgenda.BackColor = System.Drawing.Color.LightSalmon;
            this.cmbAgenda.DisplayMember = "Name";
            this.cmbAgenda.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAgenda.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.cmbAgenda, "");
            this.helpProvider1.SetHelpString(this.cmbAgenda, "");
            this.cmbAgenda.Location = new System.Drawing.Point(151, 34);
            this.cmbAgenda.Name = "cmbAgenda";
            this.helpProvider1.SetShowHelp(this.cmbAgenda, false);
            this.cmbAgenda.Size = new System.Drawing.Size(388, 21);
            this.cmbAgenda.TabIndex = 28;
            this.cmbAgenda.ValueMember = "Code";
            this.cmbAgenda.SelectedIndexChanged += new System.EventHandler(this.cmbAgenda_SelectedIndexChanged);
            // 
            // txbPassword
            // 
            this.txbPassword.Location = new System.Drawing.Point(383, 71);
            this.txbPassword.Name = "txbPassword";
            this.txbPassword.PasswordChar = '*';
            this.txbPassword.Size = new System.Drawing.Size(123, 20);
            this.txbPassword.TabIndex = 36;
            this.txbPassword.TextChanged += new System.EventHandler(this.txbPassword_TextChanged);
            // 
            // cmbYear
            // 
            this.cmbYear.BackColor = System.Drawing.Color.LightSalmon;
            this.cmbYear.DisplayMember = "Name";
            this.cmbYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbYear.FormattingEnabled = true;
            this.cmbYear.Location = new System.Drawing.Point(151, 70);
            this.cmbYear.Name = "cmbYear";
            this.cmbYear.Size = new System.Drawing.Size(62, 21);
            this.cmbYear.TabIndex = 31;
            this.cmbYear.ValueMember = "Code";
            this.cmbYear.SelectedIndexChanged += new System.EventHandler(this.cmbYear_SelectedIndexChanged);
            // 
            // lblAgedna
            // 
            this.lblAgedna.AutoSize = true;
            this.lblAgedna.Location = new System.Drawing.Point(99, 37);
            this.lblAgedna.Name = "lblAgedna";
            this.lblAgedna.Size = new System.Drawing.Size(44, 13);
            this.lblAgedna.TabIndex = 35;
            this.lblAgedna.Text = "Agenda";
            this.lblAgedna.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblRok
            // 
            this.lblRok.AutoSize = true;
            this.lblRok.Location = new System.Drawing.Point(116, 74);
            this.lblRok.Name = "lblRok";
            this.lblRok.Size = new System.Drawing.Size(27, 13);
            this.lblRok.TabIndex = 34;
            this.lblRok.Text = "Rok";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Controls.Add(this.aleCustomerMoneyCategory);
            this.panel4.Controls.Add(this.grbZakaznici);
            this.helpProvider1.SetHelpKeyword(this.panel4, "money konektor volby zákazníci");
            this.helpProvider1.SetHelpNavigator(this.panel4, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.panel4.Location = new System.Drawing.Point(12, 583);
            this.panel4.Name = "panel4";
            this.helpProvider1.SetShowHelp(this.panel4, true);
            this.panel4.Size = new System.Drawing.Size(722, 72);
            this.panel4.TabIndex = 55;
            // 
            // aleCustomerMoneyCategory
            // 
            this.aleCustomerMoneyCategory.AcceptsReturn = true;
            this.aleCustomerMoneyCategory.AcceptsTab = true;
            this.aleCustomerMoneyCategory.EmptyText = "";
            this.aleCustomerMoneyCategory.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.aleCustomerMoneyCategory.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.aleCustomerMoneyCategory.LabelSpacing = 8;
            this.aleCustomerMoneyCategory.LabelText = "zarazovat v Money S3 do skupiny (zkratka)";
            this.aleCustomerMoneyCategory.Location = new System.Drawing.Point(278, 36);
            this.aleCustomerMoneyCategory.Name = "aleCustomerMoneyCategory";
            this.aleCustomerMoneyCategory.Size = new System.Drawing.Size(164, 20);
            this.aleCustomerMoneyCategory.TabIndex = 1;
            this.aleCustomerMoneyCategory.TextChanged += new System.EventHandler(this.aleCustomerMoneyCategory_TextChanged);
            // 
            // grbZakaznici
            // 
            this.grbZakaznici.BackColor = System.Drawing.Color.Transparent;
            this.grbZakaznici.BackgroundImageEnabled = false;
            this.grbZakaznici.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grbZakaznici.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grbZakaznici.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbZakaznici.DoubleBufferedEnabled = true;
            this.grbZakaznici.DrawBottomLine = false;
            this.grbZakaznici.DrawGradient = true;
            this.grbZakaznici.DrawLeftLine = false;
            this.grbZakaznici.DrawRightLine = false;
            this.grbZakaznici.DrawTopLine = false;
            this.grbZakaznici.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grbZakaznici.FrameBottomColor = System.Drawing.Color.Gray;
            this.grbZakaznici.FrameLeftColor = System.Drawing.Color.Gray;
            this.grbZakaznici.FrameRightColor = System.Drawing.Color.Gray;
            this.grbZakaznici.FrameTopColor = System.Drawing.Color.Gray;
            this.grbZakaznici.GradientAngle = 0F;
            this.grbZakaznici.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grbZakaznici.Image = null;
            this.grbZakaznici.ImageXPos = 1;
            this.grbZakaznici.ImageYPos = 0;
            this.grbZakaznici.InnerMargin = new System.Windows.Forms.Padding(0);
            this.grbZakaznici.Location = new System.Drawing.Point(0, 0);
            this.grbZakaznici.Name = "grbZakaznici";
            this.grbZakaznici.Size = new System.Drawing.Size(722, 18);
            this.grbZakaznici.TabIndex = 0;
            this.grbZakaznici.Text = "Zákazníci";
            this.grbZakaznici.TextMargin = new System.Windows.Forms.Padding(0);
            this.grbZakaznici.ThemesEnabled = true;
            this.grbZakaznici.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.txtStylesheetTemplatesLocation);
            this.panel3.Controls.Add(this.lblStylesheetTemplatesLocation);
            this.panel3.Controls.Add(this.grbPokrocileVolby);
            this.panel3.Controls.Add(this.btnStylesheetBrowse);
            this.panel3.Controls.Add(this.cbLogService);
            this.helpProvider1.SetHelpKeyword(this.panel3, "money konektor pokročilé volby");
            this.helpProvider1.SetHelpNavigator(this.panel3, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.panel3.Location = new System.Drawing.Point(12, 661);
            this.panel3.Name = "panel3";
            this.helpProvider1.SetShowHelp(this.panel3, true);
            this.panel3.Size = new System.Drawing.Size(722, 109);
            this.panel3.TabIndex = 54;
            // 
            // txtStylesheetTemplatesLocation
            // 
            this.txtStylesheetTemplatesLocation.BackColor = System.Drawing.Color.LightSalmon;
            this.txtStylesheetTemplatesLocation.Location = new System.Drawing.Point(151, 35);
            this.txtStylesheetTemplatesLocation.Name = "txtStylesheetTemplatesLocation";
            this.txtStylesheetTemplatesLocation.ReadOnly = true;
            this.txtStylesheetTemplatesLocation.Size = new System.Drawing.Size(503, 20);
            this.txtStylesheetTemplatesLocation.TabIndex = 21;
            this.txtStylesheetTemplatesLocation.TextChanged += new System.EventHandler(this.txtStylesheetTemplatesLocation_TextChanged);
            // 
            // lblStylesheetTemplatesLocation
            // 
            this.lblStylesheetTemplatesLocation.AutoSize = true;
            this.lblStylesheetTemplatesLocation.Location = new System.Drawing.Point(58, 38);
            this.lblStylesheetTemplatesLocation.Name = "lblStylesheetTemplatesLocation";
            this.lblStylesheetTemplatesLocation.Size = new System.Drawing.Size(85, 13);
            this.lblStylesheetTemplatesLocation.TabIndex = 22;
            this.lblStylesheetTemplatesLocation.Text = "Umístění šablon";
            this.lblStylesheetTemplatesLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // grbPokrocileVolby
            // 
            this.grbPokrocileVolby.BackColor = System.Drawing.Color.Transparent;
            this.grbPokrocileVolby.BackgroundImageEnabled = false;
            this.grbPokrocileVolby.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grbPokrocileVolby.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grbPokrocileVolby.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbPokrocileVolby.DoubleBufferedEnabled = true;
            this.grbPokrocileVolby.DrawBottomLine = false;
            this.grbPokrocileVolby.DrawGradient = true;
            this.grbPokrocileVolby.DrawLeftLine = false;
            this.grbPokrocileVolby.DrawRightLine = false;
            this.grbPokrocileVolby.DrawTopLine = false;
            this.grbPokrocileVolby.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grbPokrocileVolby.FrameBottomColor = System.Drawing.Color.Gray;
            this.grbPokrocileVolby.FrameLeftColor = System.Drawing.Color.Gray;
            this.grbPokrocileVolby.FrameRightColor = System.Drawing.Color.Gray;
            this.grbPokrocileVolby.FrameTopColor = System.Drawing.Color.Gray;
            this.grbPokrocileVolby.GradientAngle = 0F;
            this.grbPokrocileVolby.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grbPokrocileVolby.Image = null;
            this.grbPokrocileVolby.ImageXPos = 1;
            this.grbPokrocileVolby.ImageYPos = 0;
            this.grbPokrocileVolby.InnerMargin = new System.Windows.Forms.Padding(0);
            this.grbPokrocileVolby.Location = new System.Drawing.Point(0, 0);
            this.grbPokrocileVolby.Name = "grbPokrocileVolby";
            this.grbPokrocileVolby.Size = new System.Drawing.Size(722, 18);
            this.grbPokrocileVolby.TabIndex = 0;
            this.grbPokrocileVolby.Text = "pokročilé volby";
            this.grbPokrocileVolby.TextMargin = new System.Windows.Forms.Padding(0);
            this.grbPokrocileVolby.ThemesEnabled = true;
            this.grbPokrocileVolby.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnStylesheetBrowse
            // 
            this.btnStylesheetBrowse.Image = global::Quaretix.InShop.Designer.Modules.MoneyConnectorModule.Properties.Resources.folder_gray;
            this.btnStylesheetBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStylesheetBrowse.Location = new System.Drawing.Point(660, 34);
            this.btnStylesheetBrowse.Name = "btnStylesheetBrowse";
            this.btnStylesheetBrowse.Size = new System.Drawing.Size(42, 21);
            this.btnStylesheetBrowse.TabIndex = 25;
            this.btnStylesheetBrowse.Text = "...";
            this.btnStylesheetBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnStylesheetBrowse.UseVisualStyleBackColor = true;
            this.btnStylesheetBrowse.Click += new System.EventHandler(this.btnStylesheetBrowse_Click);
            // 
            // cbLogService
            // 
            this.cbLogService.AutoSize = true;
            this.cbLogService.Checked = true;
            this.cbLogService.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLogService.Location = new System.Drawing.Point(151, 76);
            this.cbLogService.Name = "cbLogService";
            this.cbLogService.Size = new System.Drawing.Size(140, 17);
            this.cbLogService.TabIndex = 14;
            this.cbLogService.Text = "zapnout logovaci sluzbu";
            this.cbLogService.UseVisualStyleBackColor = true;
            this.cbLogService.CheckedChanged += new System.EventHandler(this.cbLogService_CheckedChanged);
            // 
            // tpMappingVatRates
            // 
            this.tpMappingVatRates.Controls.Add(this.panel9);
            this.tpMappingVatRates.Controls.Add(this.dgvVatRates);
            this.helpProvider1.SetHelpKeyword(this.tpMappingVatRates, "money konektor mapování dph");
            this.helpProvider1.SetHelpNavigator(this.tpMappingVatRates, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.tpMappingVatRates.Location = new System.Drawing.Point(4, 22);
            this.tpMappingVatRates.Name = "tpMappingVatRates";
            this.helpProvider1.SetShowHelp(this.tpMappingVatRates, true);
            this.tpMappingVatRates.Size = new System.Drawing.Size(754, 776);
            this.tpMappingVatRates.TabIndex = 2;
            this.tpMappingVatRates.Text = "mapovani danovych sazeb";
            this.tpMappingVatRates.UseVisualStyleBackColor = true;
            // 
            // panel9
            // 
            this.panel9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel9.BackColor = System.Drawing.SystemColors.Info;
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel9.Controls.Add(this.lblVatRateMappingInfo);
            this.panel9.Location = new System.Drawing.Point(3, 573);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(748, 155);
            this.panel9.TabIndex = 19;
            // 
            // lblVatRateMappingInfo
            // 
            this.lblVatRateMappingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVatRateMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblVatRateMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblVatRateMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblVatRateMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblVatRateMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblVatRateMappingInfo.Name = "lblVatRateMappingInfo";
            this.lblVatRateMappingInfo.ReadOnly = true;
            this.lblVatRateMappingInfo.Size = new System.Drawing.Size(726, 133);
            this.lblVatRateMappingInfo.TabIndex = 3;
            this.lblVatRateMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // dgvVatRates
            // 
            this.dgvVatRates.AllowUserToAddRows = false;
            this.dgvVatRates.AllowUserToDeleteRows = false;
            this.dgvVatRates.AllowUserToOrderColumns = true;
            this.dgvVatRates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvVatRates.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvVatRates.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvVatRates.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvVatRates.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvVatRates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVatRates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnVatRate,
            this.columnMapVatRate});
            this.helpProvider1.SetHelpKeyword(this.dgvVatRates, "money konektor mapování dph");
            this.helpProvider1.SetHelpNavigator(this.dgvVatRates, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.dgvVatRates.Location = new System.Drawing.Point(3, 3);
            this.dgvVatRates.MultiSelect = false;
            this.dgvVatRates.Name = "dgvVatRates";
            this.dgvVatRates.RowHeadersVisible = false;
            this.helpProvider1.SetShowHelp(this.dgvVatRates, true);
            this.dgvVatRates.Size = new System.Drawing.Size(748, 564);
            this.dgvVatRates.TabIndex = 0;
            this.dgvVatRates.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvVatRates.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvVatRates_CellPainting);
            this.dgvVatRates.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // columnVatRate
            // 
            this.columnVatRate.HeaderText = "vat rate ";
            this.columnVatRate.MinimumWidth = 50;
            this.columnVatRate.Name = "columnVatRate";
            this.columnVatRate.ReadOnly = true;
            this.columnVatRate.Width = 80;
            // 
            // columnMapVatRate
            // 
            this.columnMapVatRate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnMapVatRate.HeaderText = "map vat rate";
            this.columnMapVatRate.Name = "columnMapVatRate";
            // 
            // tpMappingPriceLists
            // 
            this.tpMappingPriceLists.Controls.Add(this.panel6);
            this.tpMappingPriceLists.Controls.Add(this.dgvPriceLists);
            this.helpProvider1.SetHelpKeyword(this.tpMappingPriceLists, "money konektor mapování ceníků");
            this.helpProvider1.SetHelpNavigator(this.tpMappingPriceLists, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.tpMappingPriceLists.Location = new System.Drawing.Point(4, 22);
            this.tpMappingPriceLists.Name = "tpMappingPriceLists";
            this.helpProvider1.SetShowHelp(this.tpMappingPriceLists, true);
            this.tpMappingPriceLists.Size = new System.Drawing.Size(754, 776);
            this.tpMappingPriceLists.TabIndex = 4;
            this.tpMappingPriceLists.Text = "mapovani ceniku";
            this.tpMappingPriceLists.UseVisualStyleBackColor = true;
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.BackColor = System.Drawing.SystemColors.Info;
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Controls.Add(this.lblPricelistMappingInfo);
            this.panel6.Location = new System.Drawing.Point(3, 573);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(748, 155);
            this.panel6.TabIndex = 18;
            // 
            // lblPricelistMappingInfo
            // 
            this.lblPricelistMappingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPricelistMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblPricelistMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblPricelistMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPricelistMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblPricelistMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblPricelistMappingInfo.Name = "lblPricelistMappingInfo";
            this.lblPricelistMappingInfo.ReadOnly = true;
            this.lblPricelistMappingInfo.Size = new System.Drawing.Size(726, 133);
            this.lblPricelistMappingInfo.TabIndex = 2;
            this.lblPricelistMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // dgvPriceLists
            // 
            this.dgvPriceLists.AllowUserToAddRows = false;
            this.dgvPriceLists.AllowUserToOrderColumns = true;
            this.dgvPriceLists.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPriceLists.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvPriceLists.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvPriceLists.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPriceLists.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvPriceLists.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPriceLists.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnPriceListName,
            this.columnPriceListMap});
            this.helpProvider1.SetHelpKeyword(this.dgvPriceLists, "money konektor mapování ceníků");
            this.helpProvider1.SetHelpNavigator(this.dgvPriceLists, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.dgvPriceLists.Location = new System.Drawing.Point(3, 3);
            this.dgvPriceLists.MultiSelect = false;
            this.dgvPriceLists.Name = "dgvPriceLists";
            this.dgvPriceLists.RowHeadersVisible = false;
            this.helpProvider1.SetShowHelp(this.dgvPriceLists, true);
            this.dgvPriceLists.Size = new System.Drawing.Size(748, 564);
            this.dgvPriceLists.TabIndex = 1;
            this.dgvPriceLists.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvPriceLists.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvPriceLists_CellPainting);
            this.dgvPriceLists.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // columnPriceListName
            // 
            this.columnPriceListName.HeaderText = "price list name";
            this.columnPriceListName.Name = "columnPriceListName";
            this.columnPriceListName.ReadOnly = true;
            this.columnPriceListName.Width = 114;
            // 
            // columnPriceListMap
            // 
            this.columnPriceListMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnPriceListMap.HeaderText = "price list map";
            this.columnPriceListMap.Name = "columnPriceListMap";
            // 
            // tpMappingCurrencies
            // 
            this.tpMappingCurrencies.Controls.Add(this.panel7);
            this.tpMappingCurrencies.Controls.Add(this.dgvCurrencies);
            this.helpProvider1.SetHelpKeyword(this.tpMappingCurrencies, "money konektor mapování měn");
            this.helpProvider1.SetHelpNavigator(this.tpMappingCurrencies, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.tpMappingCurrencies.Location = new System.Drawing.Point(4, 22);
            this.tpMappingCurrencies.Name = "tpMappingCurrencies";
            this.helpProvider1.SetShowHelp(this.tpMappingCurrencies, true);
            this.tpMappingCurrencies.Size = new System.Drawing.Size(754, 776);
            this.tpMappingCurrencies.TabIndex = 5;
            this.tpMappingCurrencies.Text = "mapovani men";
            this.tpMappingCurrencies.UseVisualStyleBackColor = true;
            // 
            // panel7
            // 
            this.panel7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel7.BackColor = System.Drawing.SystemColors.Info;
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Controls.Add(this.lblCurrencyMappingInfo);
            this.panel7.Location = new System.Drawing.Point(3, 573);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(748, 155);
            this.panel7.TabIndex = 20;
            // 
            // lblCurrencyMappingInfo
            // 
            this.lblCurrencyMappingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCurrencyMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblCurrencyMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblCurrencyMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCurrencyMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblCurrencyMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblCurrencyMappingInfo.Name = "lblCurrencyMappingInfo";
            this.lblCurrencyMappingInfo.ReadOnly = true;
            this.lblCurrencyMappingInfo.Size = new System.Drawing.Size(723, 133);
            this.lblCurrencyMappingInfo.TabIndex = 4;
            this.lblCurrencyMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // dgvCurrencies
            // 
            this.dgvCurrencies.AllowUserToAddRows = false;
            this.dgvCurrencies.AllowUserToOrderColumns = true;
            this.dgvCurrencies.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvCurrencies.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvCurrencies.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvCurrencies.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCurrencies.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvCurrencies.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCurrencies.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCurrencyCode,
            this.columnCurrencyMap});
            this.helpProvider1.SetHelpKeyword(this.dgvCurrencies, "money konektor mapování měn");
            this.helpProvider1.SetHelpNavigator(this.dgvCurrencies, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.dgvCurrencies.Location = new System.Drawing.Point(3, 3);
            this.dgvCurrencies.MultiSelect = false;
            this.dgvCurrencies.Name = "dgvCurrencies";
            this.dgvCurrencies.RowHeadersVisible = false;
            this.helpProvider1.SetShowHelp(this.dgvCurrencies, true);
            this.dgvCurrencies.Size = new System.Drawing.Size(748, 564);
            this.dgvCurrencies.TabIndex = 1;
            this.dgvCurrencies.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvCurrencies.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // columnCurrencyCode
            // 
            this.columnCurrencyCode.HeaderText = "price code";
            this.columnCurrencyCode.Name = "columnCurrencyCode";
            this.columnCurrencyCode.ReadOnly = true;
            this.columnCurrencyCode.Width = 92;
            // 
            // columnCurrencyMap
            // 
            this.columnCurrencyMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnCurrencyMap.HeaderText = "map";
            this.columnCurrencyMap.Name = "columnCurrencyMap";
            // 
            // tpMappingCountries
            // 
            this.tpMappingCountries.Controls.Add(this.panel8);
            this.tpMappingCountries.Controls.Add(this.dgvCountries);
            this.helpProvider1.SetHelpKeyword(this.tpMappingCountries, "money konektor mapování zemí");
            this.helpProvider1.SetHelpNavigator(this.tpMappingCountries, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.tpMappingCountries.Location = new System.Drawing.Point(4, 22);
            this.tpMappingCountries.Name = "tpMappingCountries";
            this.helpProvider1.SetShowHelp(this.tpMappingCountries, true);
            this.tpMappingCountries.Size = new System.Drawing.Size(754, 776);
            this.tpMappingCountries.TabIndex = 6;
            this.tpMappingCountries.Text = "mapovani zemi";
            this.tpMappingCountries.UseVisualStyleBackColor = true;
            // 
            // panel8
            // 
            this.panel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel8.BackColor = System.Drawing.SystemColors.Info;
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Controls.Add(this.lblCountryMappingInfo);
            this.panel8.Location = new System.Drawing.Point(3, 573);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(748, 155);
            this.panel8.TabIndex = 21;
            // 
            // lblCountryMappingInfo
            // 
            this.lblCountryMappingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCountryMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblCountryMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblCountryMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCountryMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblCountryMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblCountryMappingInfo.Name = "lblCountryMappingInfo";
            this.lblCountryMappingInfo.ReadOnly = true;
            this.lblCountryMappingInfo.Size = new System.Drawing.Size(721, 133);
            this.lblCountryMappingInfo.TabIndex = 5;
            this.lblCountryMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // dgvCountries
            // 
            this.dgvCountries.AllowUserToAddRows = false;
            this.dgvCountries.AllowUserToOrderColumns = true;
            this.dgvCountries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvCountries.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvCountries.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvCountries.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCountries.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvCountries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCountries.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCountryName,
            this.columnCountryMap});
            this.helpProvider1.SetHelpKeyword(this.dgvCountries, "money konektor mapování zemí");
            this.helpProvider1.SetHelpNavigator(this.dgvCountries, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.dgvCountries.Location = new System.Drawing.Point(3, 3);
            this.dgvCountries.MultiSelect = false;
            this.dgvCountries.Name = "dgvCountries";
            this.dgvCountries.RowHeadersVisible = false;
            this.dgvCountries.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.helpProvider1.SetShowHelp(this.dgvCountries, true);
            this.dgvCountries.Size = new System.Drawing.Size(748, 564);
            this.dgvCountries.TabIndex = 1;
            this.dgvCountries.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvCountries.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // columnCountryName
            // 
            this.columnCountryName.HeaderText = "country name";
            this.columnCountryName.Name = "columnCountryName";
            this.columnCountryName.ReadOnly = true;
            this.columnCountryName.Width = 108;
            // 
            // columnCountryMap
            // 
            this.columnCountryMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnCountryMap.HeaderText = "map vat rate";
            this.columnCountryMap.Name = "columnCountryMap";
            // 
            // tpImportSettings
            // 
            this.tpImportSettings.Controls.Add(this.tbcImportSettings);
            this.helpProvider1.SetHelpKeyword(this.tpImportSettings, "moneyKonektor\\ImportDefination.html");
            this.helpProvider1.SetHelpNavigator(this.tpImportSettings, System.Windows.Forms.HelpNavigator.Topic);
            this.tpImportSettings.Location = new System.Drawing.Point(4, 22);
            this.tpImportSettings.Name = "tpImportSettings";
            this.helpProvider1.SetShowHelp(this.tpImportSettings, true);
            this.tpImportSettings.Size = new System.Drawing.Size(754, 776);
            this.tpImportSettings.TabIndex = 3;
            this.tpImportSettings.Text = "Import setting";
            this.tpImportSettings.UseVisualStyleBackColor = true;
            // 
            // tbcImportSettings
            // 
            this.tbcImportSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbcImportSettings.Controls.Add(this.tbpImportSettingsCatalogue);
            this.tbcImportSettings.Controls.Add(this.tbpImportSettingsCustomer);
            this.tbcImportSettings.Controls.Add(this.tbpImportSettingsOrders);
            this.tbcImportSettings.Location = new System.Drawing.Point(12, 28);
            this.tbcImportSettings.Name = "tbcImportSettings";
            this.tbcImportSettings.SelectedIndex = 0;
            this.tbcImportSettings.Size = new System.Drawing.Size(728, 687);
            this.tbcImportSettings.TabIndex = 0;
            // 
            // tbpImportSettingsCatalogue
            // 
            this.tbpImportSettingsCatalogue.Controls.Add(this.btnCatalogueSchemaReset);
            this.tbpImportSettingsCatalogue.Controls.Add(this.stwCatalogue);
            this.tbpImportSettingsCatalogue.Location = new System.Drawing.Point(4, 22);
            this.tbpImportSettingsCatalogue.Name = "tbpImportSettingsCatalogue";
            this.tbpImportSettingsCatalogue.Padding = new System.Windows.Forms.Padding(3);
            this.tbpImportSettingsCatalogue.Size = new System.Drawing.Size(720, 661);
            this.tbpImportSettingsCatalogue.TabIndex = 0;
            this.tbpImportSettingsCatalogue.Text = "katalog";
            this.tbpImportSettingsCatalogue.UseVisualStyleBackColor = true;
            // 
            // btnCatalogueSchemaReset
            // 
            this.btnCatalogueSchemaReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCatalogueSchemaReset.Location = new System.Drawing.Point(614, 619);
            this.btnCatalogueSchemaReset.Name = "btnCatalogueSchemaReset";
            this.btnCatalogueSchemaReset.Size = new System.Drawing.Size(100, 25);
            this.btnCatalogueSchemaReset.TabIndex = 1;
            this.btnCatalogueSchemaReset.Text = "button1";
            this.btnCatalogueSchemaReset.UseVisualStyleBackColor = true;
            this.btnCatalogueSchemaReset.Click += new System.EventHandler(this.btnCatalogueSchemaReset_Click);
            // 
            // stwCatalogue
            // 
            this.stwCatalogue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.stwCatalogue.Location = new System.Drawing.Point(6, 3);
            this.stwCatalogue.Name = "stwCatalogue";
            this.stwCatalogue.Size = new System.Drawing.Size(708, 610);
            this.stwCatalogue.TabIndex = 0;
            this.stwCatalogue.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // tbpImportSettingsCustomer
            // 
            this.tbpImportSettingsCustomer.Controls.Add(this.btnCustomerSchemaReset);
            this.tbpImportSettingsCustomer.Controls.Add(this.stwCustomer);
            this.tbpImportSettingsCustomer.Location = new System.Drawing.Point(4, 22);
            this.tbpImportSettingsCustomer.Name = "tbpImportSettingsCustomer";
            this.tbpImportSettingsCustomer.Padding = new System.Windows.Forms.Padding(3);
            this.tbpImportSettingsCustomer.Size = new System.Drawing.Size(720, 661);
            this.tbpImportSettingsCustomer.TabIndex = 1;
            this.tbpImportSettingsCustomer.Text = "zakaznici";
            this.tbpImportSettingsCustomer.UseVisualStyleBackColor = true;
            // 
            // btnCustomerSchemaReset
            // 
            this.btnCustomerSchemaReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomerSchemaReset.Location = new System.Drawing.Point(614, 619);
            this.btnCustomerSchemaReset.Name = "btnCustomerSchemaReset";
            this.btnCustomerSchemaReset.Size = new System.Drawing.Size(100, 25);
            this.btnCustomerSchemaReset.TabIndex = 1;
            this.btnCustomerSchemaReset.Text = "button1";
            this.btnCustomerSchemaReset.UseVisualStyleBackColor = true;
            this.btnCustomerSchemaReset.Click += new System.EventHandler(this.btnCustomerSchemaReset_Click);
            // 
            // stwCustomer
            // 
            this.stwCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.stwCustomer.Location = new System.Drawing.Point(3, 3);
            this.stwCustomer.Name = "stwCustomer";
            this.stwCustomer.Size = new System.Drawing.Size(711, 610);
            this.stwCustomer.TabIndex = 0;
            this.stwCustomer.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // tbpImportSettingsOrders
            // 
            this.tbpImportSettingsOrders.Controls.Add(this.btnOrderSchemaReset);
            this.tbpImportSettingsOrders.Controls.Add(this.stwOrders);
            this.tbpImportSettingsOrders.Location = new System.Drawing.Point(4, 22);
            this.tbpImportSettingsOrders.Name = "tbpImportSettingsOrders";
            this.tbpImportSettingsOrders.Padding = new System.Windows.Forms.Padding(3);
            this.tbpImportSettingsOrders.Size = new System.Drawing.Size(720, 661);
            this.tbpImportSettingsOrders.TabIndex = 2;
            this.tbpImportSettingsOrders.Text = "objednavky";
            this.tbpImportSettingsOrders.UseVisualStyleBackColor = true;
            // 
            // btnOrderSchemaReset
            // 
            this.btnOrderSchemaReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOrderSchemaReset.Location = new System.Drawing.Point(614, 619);
            this.btnOrderSchemaReset.Name = "btnOrderSchemaReset";
            this.btnOrderSchemaReset.Size = new System.Drawing.Size(100, 25);
            this.btnOrderSchemaReset.TabIndex = 1;
            this.btnOrderSchemaReset.Text = "button2";
            this.btnOrderSchemaReset.UseVisualStyleBackColor = true;
            this.btnOrderSchemaReset.Click += new System.EventHandler(this.btnOrderSchemaReset_Click);
            // 
            // stwOrders
            // 
            this.stwOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.stwOrders.Location = new System.Drawing.Point(3, 3);
            this.stwOrders.Name = "stwOrders";
            this.stwOrders.Size = new System.Drawing.Size(711, 610);
            this.stwOrders.TabIndex = 0;
            this.stwOrders.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // tpExportSettings
            // 
            this.tpExportSettings.Controls.Add(this.tbcExportSettings);
            this.helpProvider1.SetHelpKeyword(this.tpExportSettings, "moneyKonektor\\ExportDefination.html");
            this.helpProvider1.SetHelpNavigator(this.tpExportSettings, System.Windows.Forms.HelpNavigator.Topic);
            this.tpExportSettings.Location = new System.Drawing.Point(4, 22);
            this.tpExportSettings.Name = "tpExportSettings";
            this.tpExportSettings.Padding = new System.Windows.Forms.Padding(3);
            this.helpProvider1.SetShowHelp(this.tpExportSettings, true);
            this.tpExportSettings.Size = new System.Drawing.Size(754, 776);
            this.tpExportSettings.TabIndex = 8;
            this.tpExportSettings.Text = "Export setting";
            this.tpExportSettings.UseVisualStyleBackColor = true;
            // 
            // tbcExportSettings
            // 
            this.tbcExportSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbcExportSettings.Controls.Add(this.tbpExportSettingsOrders);
            this.tbcExportSettings.Location = new System.Drawing.Point(13, 22);
            this.tbcExportSettings.Name = "tbcExportSettings";
            this.tbcExportSettings.SelectedIndex = 0;
            this.tbcExportSettings.Size = new System.Drawing.Size(728, 687);
            this.tbcExportSettings.TabIndex = 1;
            // 
            // tbpExportSettingsOrders
            // 
            this.tbpExportSettingsOrders.Controls.Add(this.btnOrderExportSchemaReset);
            this.tbpExportSettingsOrders.Controls.Add(this.stwOrdersExport);
            this.tbpExportSettingsOrders.Location = new System.Drawing.Point(4, 22);
            this.tbpExportSettingsOrders.Name = "tbpExportSettingsOrders";
            this.tbpExportSettingsOrders.Padding = new System.Windows.Forms.Padding(3);
            this.tbpExportSettingsOrders.Size = new System.Drawing.Size(720, 661);
            this.tbpExportSettingsOrders.TabIndex = 2;
            this.tbpExportSettingsOrders.Text = "objednavky";
            this.tbpExportSettingsOrders.UseVisualStyleBackColor = true;
            // 
            // btnOrderExportSchemaReset
            // 
            this.btnOrderExportSchemaReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOrderExportSchemaReset.Location = new System.Drawing.Point(614, 619);
            this.btnOrderExportSchemaReset.Name = "btnOrderExportSchemaReset";
            this.btnOrderExportSchemaReset.Size = new System.Drawing.Size(100, 25);
            this.btnOrderExportSchemaReset.TabIndex = 1;
            this.btnOrderExportSchemaReset.Text = "button2";
            this.btnOrderExportSchemaReset.UseVisualStyleBackColor = true;
            this.btnOrderExportSchemaReset.Click += new System.EventHandler(this.btnOrderExportSchemaReset_Click);
            // 
            // stwOrdersExport
            // 
            this.stwOrdersExport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.stwOrdersExport.Location = new System.Drawing.Point(3, 3);
            this.stwOrdersExport.Name = "stwOrdersExport";
            this.stwOrdersExport.Size = new System.Drawing.Size(711, 610);
            this.stwOrdersExport.TabIndex = 0;
            this.stwOrdersExport.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // tpHistory
            // 
            this.tpHistory.Controls.Add(this.logProtocolExplorer1);
            this.helpProvider1.SetHelpKeyword(this.tpHistory, "money konektor historie");
            this.helpProvider1.SetHelpNavigator(this.tpHistory, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.tpHistory.Location = new System.Drawing.Point(4, 22);
            this.tpHistory.Name = "tpHistory";
            this.tpHistory.Padding = new System.Windows.Forms.Padding(3);
            this.helpProvider1.SetShowHelp(this.tpHistory, true);
            this.tpHistory.Size = new System.Drawing.Size(754, 776);
            this.tpHistory.TabIndex = 7;
            this.tpHistory.Text = "historie";
            this.tpHistory.UseVisualStyleBackColor = true;
            // 
            // logProtocolExplorer1
            // 
            this.logProtocolExplorer1.DBName = null;
            this.logProtocolExplorer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpKeyword(this.logProtocolExplorer1, "money konektor historie");
            this.helpProvider1.SetHelpNavigator(this.logProtocolExplorer1, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.logProtocolExplorer1.LanguageManager = null;
            this.logProtocolExplorer1.Location = new System.Drawing.Point(3, 3);
            this.logProtocolExplorer1.Name = "logProtocolExplorer1";
            this.logProtocolExplorer1.OpenCurrentDay = true;
            this.helpProvider1.SetShowHelp(this.logProtocolExplorer1, true);
            this.logProtocolExplorer1.ShowLast = true;
            this.logProtocolExplorer1.Size = new System.Drawing.Size(748, 770);
            this.logProtocolExplorer1.SqlServer = null;
            this.logProtocolExplorer1.TabIndex = 0;
            this.logProtocolExplorer1.ViewerTitle = null;
            this.logProtocolExplorer1.YearLabel = "Rok {0}";
            // 
            // ofdMoneyFile
            // 
            this.ofdMoneyFile.DefaultExt = "MonS3.exe";
            this.ofdMoneyFile.FileName = "MonS3.exe";
            this.ofdMoneyFile.Filter = "MonS3.exe|MonS3.exe";
            this.ofdMoneyFile.Title = "Money S3";
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveChanges,
            this.tsbImport,
            this.tsbExport,
            this.tsbConvert,
            this.tsbSetupWizard});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(788, 25);
            this.toolStrip1.TabIndex = 8;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnyKeyDown);
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Enabled = false;
            this.btnSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.Image")));
            this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(51, 22);
            this.btnSaveChanges.Text = "&Save";
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // tsbImport
            // 
            this.tsbImport.Image = ((System.Drawing.Image)(resources.GetObject("tsbImport.Image")));
            this.tsbImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbImport.Name = "tsbImport";
            this.tsbImport.Size = new System.Drawing.Size(63, 22);
            this.tsbImport.Text = "Import";
            this.tsbImport.Click += new System.EventHandler(this.tsbImport_Click);
            // 
            // tsbExport
            // 
            this.tsbExport.Image = ((System.Drawing.Image)(resources.GetObject("tsbExport.Image")));
            this.tsbExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExport.Name = "tsbExport";
            this.tsbExport.Size = new System.Drawing.Size(60, 22);
            this.tsbExport.Text = "Export";
            this.tsbExport.Click += new System.EventHandler(this.tsbExport_Click);
            // 
            // tsbConvert
            // 
            this.tsbConvert.Enabled = false;
            this.tsbConvert.Image = global::Quaretix.InShop.Designer.Modules.MoneyConnectorModule.Properties.Resources.Convert;
            this.tsbConvert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbConvert.Name = "tsbConvert";
            this.tsbConvert.Size = new System.Drawing.Size(181, 22);
            this.tsbConvert.Text = "Přechod ze starého propojení";
            this.tsbConvert.Click += new System.EventHandler(this.tsbConvert_Click);
            // 
            // tsbSetupWizard
            // 
            this.tsbSetupWizard.Image = global::Quaretix.InShop.Designer.Modules.MoneyConnectorModule.Properties.Resources.MoneyConnector;
            this.tsbSetupWizard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSetupWizard.Name = "tsbSetupWizard";
            this.tsbSetupWizard.Size = new System.Drawing.Size(141, 22);
            this.tsbSetupWizard.Text = "Pruvodce nastavenim";
            this.tsbSetupWizard.Visible = false;
            this.tsbSetupWizard.Click += new System.EventHandler(this.tsbSetupWizard_Click);
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "..\\help\\cs-CZ\\i4help.chm";
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Image = global::Quaretix.InShop.Designer.Modules.MoneyConnectorModule.Properties.Resources.money_32;
            this.pbImage.Location = new System.Drawing.Point(14, 63);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(32, 32);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbImage.TabIndex = 4;
            this.pbImage.TabStop = false;
            // 
            // warningControl
            // 
            this.warningControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.warningControl.Caption = null;
            this.warningControl.Location = new System.Drawing.Point(231, 53);
            this.warningControl.Message = null;
            this.warningControl.Name = "warningControl";
            this.warningControl.Size = new System.Drawing.Size(545, 53);
            this.warningControl.TabIndex = 15;
            this.warningControl.Visible = false;
            // 
            // tpHeadLine
            // 
            this.tpHeadLine.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeadLine.BackgroundImageEnabled = false;
            this.tpHeadLine.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeadLine.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpHeadLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeadLine.DoubleBufferedEnabled = true;
            this.tpHeadLine.DrawBottomLine = true;
            this.tpHeadLine.DrawGradient = false;
            this.tpHeadLine.DrawLeftLine = false;
            this.tpHeadLine.DrawRightLine = false;
            this.tpHeadLine.DrawTopLine = false;
            this.tpHeadLine.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpHeadLine.ForeColor = System.Drawing.Color.White;
            this.tpHeadLine.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpHeadLine.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpHeadLine.FrameRightColor = System.Drawing.Color.Gray;
            this.tpHeadLine.FrameTopColor = System.Drawing.Color.Gray;
            this.tpHeadLine.GradientAngle = 90F;
            this.tpHeadLine.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpHeadLine.Image = null;
            this.tpHeadLine.ImageXPos = 4;
            this.tpHeadLine.ImageYPos = 3;
            this.tpHeadLine.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpHeadLine.Location = new System.Drawing.Point(0, 0);
            this.tpHeadLine.Name = "tpHeadLine";
            this.tpHeadLine.Size = new System.Drawing.Size(788, 25);
            this.tpHeadLine.TabIndex = 7;
            this.tpHeadLine.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpHeadLine.ThemesEnabled = true;
            this.tpHeadLine.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // chbUseTreeAsDepartment
            // 
            this.chbUseTreeAsDepartment.AutoSize = true;
            this.chbUseTreeAsDepartment.Location = new System.Drawing.Point(159, 65);
            this.chbUseTreeAsDepartment.Name = "chbUseTreeAsDepartment";
            this.chbUseTreeAsDepartment.Size = new System.Drawing.Size(272, 17);
            this.chbUseTreeAsDepartment.TabIndex = 122;
            this.chbUseTreeAsDepartment.Text = "přenášet hlavní uzly kategoriií Money jako oddělení";
            this.chbUseTreeAsDepartment.UseVisualStyleBackColor = true;
            this.chbUseTreeAsDepartment.CheckedChanged += new System.EventHandler(this.chbUseTreeAsDepartment_CheckedChanged);
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.warningControl);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tpHeadLine);
            this.Controls.Add(this.tcMoneySettings);
            this.Controls.Add(this.lblTabDesc);
            this.Controls.Add(this.pbImage);
            this.helpProvider1.SetHelpKeyword(this, "moneyKonektor\\\\GetStarted.html");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "ModuleControl";
            this.helpProvider1.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(788, 914);
            this.Load += new System.EventHandler(this.ModuleControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlClientArea_Paint);
            this.tcMoneySettings.ResumeLayout(false);
            this.tpPreferenceSettings.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupDefaultAmountInStore)).EndInit();
            this.pnlCommunication.ResumeLayout(false);
            this.pnlCommunication.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tpMappingVatRates.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvVatRates)).EndInit();
            this.tpMappingPriceLists.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPriceLists)).EndInit();
            this.tpMappingCurrencies.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCurrencies)).EndInit();
            this.tpMappingCountries.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCountries)).EndInit();
            this.tpImportSettings.ResumeLayout(false);
            this.tbcImportSettings.ResumeLayout(false);
            this.tbpImportSettingsCatalogue.ResumeLayout(false);
            this.tbpImportSettingsCustomer.ResumeLayout(false);
            this.tbpImportSettingsOrders.ResumeLayout(false);
            this.tpExportSettings.ResumeLayout(false);
            this.tbcExportSettings.ResumeLayout(false);
            this.tbpExportSettingsOrders.ResumeLayout(false);
            this.tpHistory.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTabDesc;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.TabControl tcMoneySettings;
        private System.Windows.Forms.TabPage tpPreferenceSettings;
        private System.Windows.Forms.TabPage tpMappingVatRates;
        private System.Windows.Forms.TabPage tpImportSettings;
        private System.Windows.Forms.OpenFileDialog ofdMoneyFile;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnSaveChanges;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpHeadLine;
        private System.Windows.Forms.ToolStripButton tsbImport;
        private System.Windows.Forms.ToolStripButton tsbExport;
        private System.Windows.Forms.TabPage tpMappingPriceLists;
        private System.Windows.Forms.TabPage tpMappingCurrencies;
        private System.Windows.Forms.TabPage tpMappingCountries;
        private System.Windows.Forms.DataGridView dgvVatRates;
        private System.Windows.Forms.DataGridView dgvPriceLists;
        private System.Windows.Forms.DataGridView dgvCurrencies;
        private System.Windows.Forms.DataGridView dgvCountries;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCountryName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCountryMap;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPriceListName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPriceListMap;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleOrderDescription;
        private System.Windows.Forms.CheckBox cbPriceWithVat;
        private System.Windows.Forms.CheckBox cbLogService;
        private System.Windows.Forms.Label lblStylesheetTemplatesLocation;
        private System.Windows.Forms.TextBox txtStylesheetTemplatesLocation;
        private System.Windows.Forms.FolderBrowserDialog fbdStylesheetLocation;
        private System.Windows.Forms.Button btnStylesheetBrowse;
        private System.Windows.Forms.TabPage tpHistory;
        private System.Windows.Forms.ToolStripButton tsbConvert;
        private System.Windows.Forms.Button btnChangeMoneyPath;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txbPassword;
        private System.Windows.Forms.Label lblAgedna;
        private System.Windows.Forms.Label lblRok;
        private System.Windows.Forms.ComboBox cmbYear;
        private System.Windows.Forms.ComboBox cmbAgenda;
        private System.Windows.Forms.Panel pnlCommunication;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grCommunication;
        private System.Windows.Forms.CheckBox cbSetDeliveryAddressInOrder;
        private System.Windows.Forms.DateTimePicker dateTimeFrom;
        private System.Windows.Forms.DateTimePicker dateTimeTo;
        private System.Windows.Forms.Panel panel3;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grbPokrocileVolby;
        private System.Windows.Forms.Panel panel4;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grbZakaznici;
        private System.Windows.Forms.Panel panel5;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grbZbozi;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleNewLevelParentLevel;
        private System.Windows.Forms.Button btnSelectLevel;
        private System.Windows.Forms.Panel panel1;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grbObjednavky;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnVatRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnMapVatRate;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.RichTextBox lblPricelistMappingInfo;
        private System.Windows.Forms.RichTextBox lblVatRateMappingInfo;
        private System.Windows.Forms.RichTextBox lblCurrencyMappingInfo;
        private System.Windows.Forms.RichTextBox lblCountryMappingInfo;
        private Quaretix.InShop.Designer.GUI.Components.LogProtocolExplorer logProtocolExplorer1;
        private System.Windows.Forms.TextBox txbExternalHomeCurrency;
        private System.Windows.Forms.Label lblExternalHomeCurrency;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.CheckBox chbProductParameterAsSelectable;
        private System.Windows.Forms.ComboBox cmbOrderingLevels;
        private System.Windows.Forms.Label lblOrderingLevel;
        private System.Windows.Forms.TabControl tbcImportSettings;
        private System.Windows.Forms.TabPage tbpImportSettingsCatalogue;
        private System.Windows.Forms.TabPage tbpImportSettingsCustomer;
        private Quaretix.InShop.Designer.GUI.Components.DropDownTreeView stwCatalogue;
        private System.Windows.Forms.TabPage tbpImportSettingsOrders;
        private Quaretix.InShop.Designer.GUI.Components.DropDownTreeView stwCustomer;
        private Quaretix.InShop.Designer.GUI.Components.DropDownTreeView stwOrders;
        private System.Windows.Forms.CheckBox cbIsDeliveryAddressAsItem;
        private System.Windows.Forms.TextBox txbDeliveryAddressItemDescription;
        private System.Windows.Forms.RadioButton rdbRealState;
        private System.Windows.Forms.RadioButton rdbAssumeState;
        private System.Windows.Forms.Label lblStockStageInfo;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit aleCustomerMoneyCategory;
        private System.Windows.Forms.Label lblExportOrderYears;
        private System.Windows.Forms.ComboBox cmbExportOrderYears;
        private System.Windows.Forms.CheckBox chbUseDiscountAsAction;
        private System.Windows.Forms.CheckBox cbItemsInSetAsItemsInOrder;
        private System.Windows.Forms.NumericUpDown nupDefaultAmountInStore;
        private System.Windows.Forms.Label lblDefaultAmountInStore;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCurrencyCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCurrencyMap;
        private System.Windows.Forms.Button btnCatalogueSchemaReset;
        private System.Windows.Forms.Button btnCustomerSchemaReset;
        private System.Windows.Forms.Button btnOrderSchemaReset;
        private System.Windows.Forms.TabPage tpExportSettings;
        private System.Windows.Forms.TabControl tbcExportSettings;
        private System.Windows.Forms.TabPage tbpExportSettingsOrders;
        private System.Windows.Forms.Button btnOrderExportSchemaReset;
        private Quaretix.InShop.Designer.GUI.Components.DropDownTreeView stwOrdersExport;
        private System.Windows.Forms.Button btnUnselectLevel;
        private System.Windows.Forms.ToolStripButton tsbSetupWizard;
        private System.Windows.Forms.CheckBox chbCatNumfromPLU;
        private Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.SetupWarning warningControl;
        private System.Windows.Forms.Label lblOrderDescription;
        private System.Windows.Forms.ComboBox cmbOrderDescription;
        private System.Windows.Forms.CheckBox chbUseTreeAsDepartment;
    }
}
