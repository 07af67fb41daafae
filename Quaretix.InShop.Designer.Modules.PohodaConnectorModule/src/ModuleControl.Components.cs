/*
 * Builds the whole settings surface of ModuleControl in code: a header panel, a tool strip with
 * save, import, export and a hidden convert button, and a tab control. The tabs hold a scrollable
 * preferences panel, four mapping grids, three import-schema trees and a history log view. Every
 * editable control is wired to a handler in the other part of the class; the four grids share
 * dgv_CellValueChanged and the three trees share stw_ValueChanged. Grid initialization and layout
 * stay suspended until everything is built.
 */
namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
	partial class ModuleControl
	{
		/// <summary>
		/// Holds non-control components; InitializeComponent creates it as its first step.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Creates every control first, then configures each one and adds it to its parent, and
		/// only then ends grid initialization and resumes layout. Preference rows step 29 pixels
		/// down, with a label at x 12 (250 wide), its editor at x 270 and an optional browse button
		/// at x 578, so the first three rows sit at y 42, 71 and 100.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.grCommunication = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.lblListAccountingUnit = new System.Windows.Forms.Label();
			this.cmbListAccountingUnit = new System.Windows.Forms.ComboBox();
			this.btnLoadListAccountingUnit = new System.Windows.Forms.Button();
			this.lblUserName = new System.Windows.Forms.Label();
			this.txbUserName = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txbPassword = new System.Windows.Forms.TextBox();
			this.lblExternalHomeCurrency = new System.Windows.Forms.Label();
			this.txbExternalHomeCurrency = new System.Windows.Forms.TextBox();
			this.lblConnectorAppFolder = new System.Windows.Forms.Label();
			this.txtConnectorAppFolder = new System.Windows.Forms.TextBox();
			this.btnConnectorAppFolder = new System.Windows.Forms.Button();
			this.lblStylesheetTemplatesLocation = new System.Windows.Forms.Label();
			this.txtStylesheetTemplatesLocation = new System.Windows.Forms.TextBox();
			this.btnStylesheetBrowse = new System.Windows.Forms.Button();
			this.lblImportSourceFileLocation = new System.Windows.Forms.Label();
			this.txbImportSourceFileLocation = new System.Windows.Forms.TextBox();
			this.btnImportSourceFileLocation = new System.Windows.Forms.Button();
			this.btnChangeAppPath = new System.Windows.Forms.Button();
			this.grbZbozi = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.avleNewLevelParentLevel = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.btnSelectLevel = new System.Windows.Forms.Button();
			this.btnUnselectLevel = new System.Windows.Forms.Button();
			this.chbUseStorageTreeAsLevels = new System.Windows.Forms.CheckBox();
			this.chbUseTreeAsDepartment = new System.Windows.Forms.CheckBox();
			this.chbProductParameterAsSelectable = new System.Windows.Forms.CheckBox();
			this.chbUseBatchAsProduct = new System.Windows.Forms.CheckBox();
			this.cmbBatchProductType = new System.Windows.Forms.ComboBox();
			this.lblProductImportRequestType = new System.Windows.Forms.Label();
			this.cmbProductImportRequestType = new System.Windows.Forms.ComboBox();
			this.txbProductImportRequestValue = new System.Windows.Forms.TextBox();
			this.lblCatalogueNumber = new System.Windows.Forms.Label();
			this.cmbCatalogueNumber = new System.Windows.Forms.ComboBox();
			this.lblNameFrom = new System.Windows.Forms.Label();
			this.cmbNameFrom = new System.Windows.Forms.ComboBox();
			this.lblDescriptionFrom = new System.Windows.Forms.Label();
			this.cmbDescriptionFrom = new System.Windows.Forms.ComboBox();
			this.lblEnhancedDescriptionFrom = new System.Windows.Forms.Label();
			this.cmbEnhancedDescriptionFrom = new System.Windows.Forms.ComboBox();
			this.chbUseCountMinusReceivedOrders = new System.Windows.Forms.CheckBox();
			this.chbUseCountMinusReservation = new System.Windows.Forms.CheckBox();
			this.chbUseNotNegativeCount = new System.Windows.Forms.CheckBox();
			this.cbPriceWithVat = new System.Windows.Forms.CheckBox();
			this.chbImportWithSelectedLanguague = new System.Windows.Forms.CheckBox();
			this.cmbImportWithSelectedLanguague = new System.Windows.Forms.ComboBox();
			this.gbSale = new System.Windows.Forms.GroupBox();
			this.lblSale = new System.Windows.Forms.Label();
			this.avleMeasureUnitNameForSale = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleMeasureUnitNameForSalePrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.lblPreferSale = new System.Windows.Forms.Label();
			this.rbPreferSale = new System.Windows.Forms.RadioButton();
			this.rbPreferSalePrice = new System.Windows.Forms.RadioButton();
			this.grbObjednavky = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.lblPostageAsOrderItem = new System.Windows.Forms.Label();
			this.cmbPostageAsOrderItem = new System.Windows.Forms.ComboBox();
			this.lblLike1 = new System.Windows.Forms.Label();
			this.txbPostageAsOrderItemText = new System.Windows.Forms.TextBox();
			this.txbPostageAsOrderItemVatRate = new System.Windows.Forms.TextBox();
			this.lblPackingAsOrderItem = new System.Windows.Forms.Label();
			this.cmbPackingAsOrderItem = new System.Windows.Forms.ComboBox();
			this.lblLike2 = new System.Windows.Forms.Label();
			this.txbPackingAsOrderItemText = new System.Windows.Forms.TextBox();
			this.txbPackingAsOrderItemVatRate = new System.Windows.Forms.TextBox();
			this.lblPaymentAsOrderItem = new System.Windows.Forms.Label();
			this.cmbPaymentAsOrderItem = new System.Windows.Forms.ComboBox();
			this.lblLike3 = new System.Windows.Forms.Label();
			this.txbPaymentAsOrderItemText = new System.Windows.Forms.TextBox();
			this.txbPaymentAsOrderItemVatRate = new System.Windows.Forms.TextBox();
			this.cbChargesWithVat = new System.Windows.Forms.CheckBox();
			this.lbOrderDateTimeIgnoreTo = new System.Windows.Forms.Label();
			this.dtpOrderDateTimeIgnoreTo = new System.Windows.Forms.DateTimePicker();
			this.checkOmitOrdersWithoutAddress = new System.Windows.Forms.CheckBox();
			this.checkOmitOrdersWithoutItems = new System.Windows.Forms.CheckBox();
			this.lblOmitOrdersWithoutItems = new System.Windows.Forms.Label();
			this.avOrderCommentFormator = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.bInsertComment = new System.Windows.Forms.Button();
			this.avOrderTextFormator = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.bInsertText = new System.Windows.Forms.Button();
			this.avleSettlingExtraPayCodes = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleAuthorExtraPayCodes = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.chbIsExtraPayWithVat = new System.Windows.Forms.CheckBox();
			this.grbZakaznici = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.lblAddress = new System.Windows.Forms.Label();
			this.cmbAddress = new System.Windows.Forms.ComboBox();
			this.chbSurnameToCompaneyName = new System.Windows.Forms.CheckBox();
			this.chbUnregisteredToAddressbook = new System.Windows.Forms.CheckBox();
			this.grbPokrocileVolby = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.cbLogService = new System.Windows.Forms.CheckBox();
			this.dgvVatRates = new System.Windows.Forms.DataGridView();
			this.lblVatRateMappingInfo = new System.Windows.Forms.RichTextBox();
			this.columnVatRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnMapVatRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgvPriceLists = new System.Windows.Forms.DataGridView();
			this.lblPricelistMappingInfo = new System.Windows.Forms.RichTextBox();
			this.columnPriceListName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnPriceListMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnPriceWithVat = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dgvCountries = new System.Windows.Forms.DataGridView();
			this.lblCountryMappingInfo = new System.Windows.Forms.RichTextBox();
			this.columnCountryName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnCountryMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgvPayments = new System.Windows.Forms.DataGridView();
			this.lblPaymentMappingInfo = new System.Windows.Forms.RichTextBox();
			this.columnPaymentName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnPaymentMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tbpImportSettingsCatalogue = new System.Windows.Forms.TabPage();
			this.stwCatalogue = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
			this.btnCatalogueSchemaReset = new System.Windows.Forms.Button();
			this.tbpImportSettingsCustomer = new System.Windows.Forms.TabPage();
			this.stwCustomer = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
			this.btnCustomerSchemaReset = new System.Windows.Forms.Button();
			this.tbpImportSettingsOrders = new System.Windows.Forms.TabPage();
			this.stwOrders = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
			this.btnOrderSchemaReset = new System.Windows.Forms.Button();
			this.tpHeadLine = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
			this.lblTabDesc = new System.Windows.Forms.Label();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
			this.tsbImport = new System.Windows.Forms.ToolStripButton();
			this.tsbExport = new System.Windows.Forms.ToolStripButton();
			this.tsbConvert = new System.Windows.Forms.ToolStripButton();
			this.tcPohodaSettings = new System.Windows.Forms.TabControl();
			this.tpPreferenceSettings = new System.Windows.Forms.TabPage();
			this.tpMappingVatRates = new System.Windows.Forms.TabPage();
			this.tpMappingPriceLists = new System.Windows.Forms.TabPage();
			this.tpMappingCountries = new System.Windows.Forms.TabPage();
			this.tpMappingPayments = new System.Windows.Forms.TabPage();
			this.tpImportExportSettings = new System.Windows.Forms.TabPage();
			this.tpHistory = new System.Windows.Forms.TabPage();
			this.pnlPreferences = new System.Windows.Forms.Panel();
			this.tbcImportSettings = new System.Windows.Forms.TabControl();
			this.logProtocolExplorer1 = new Quaretix.InShop.Designer.GUI.Components.LogProtocolExplorer();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.dgvVatRates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvPriceLists)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvCountries)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvPayments)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.tcPohodaSettings.SuspendLayout();
			this.pnlPreferences.SuspendLayout();
			this.SuspendLayout();
			// 
			// grCommunication
			// 
			this.grCommunication.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.grCommunication.Location = new System.Drawing.Point(6, 14);
			this.grCommunication.Name = "grCommunication";
			this.grCommunication.Size = new System.Drawing.Size(960, 22);
			this.grCommunication.TabIndex = 0;
			// 
			// lblListAccountingUnit
			// 
			this.lblListAccountingUnit.AutoSize = false;
			this.lblListAccountingUnit.Location = new System.Drawing.Point(12, 42);
			this.lblListAccountingUnit.Name = "lblListAccountingUnit";
			this.lblListAccountingUnit.Size = new System.Drawing.Size(250, 23);
			this.lblListAccountingUnit.TabIndex = 1;
			// 
			// cmbListAccountingUnit
			// 
			this.cmbListAccountingUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbListAccountingUnit.Location = new System.Drawing.Point(270, 42);
			this.cmbListAccountingUnit.Name = "cmbListAccountingUnit";
			this.cmbListAccountingUnit.Size = new System.Drawing.Size(300, 20);
			this.cmbListAccountingUnit.TabIndex = 2;
			this.cmbListAccountingUnit.SelectedIndexChanged += new System.EventHandler(this.cmbListAccountingUnit_SelectedIndexChanged);
			// 
			// btnLoadListAccountingUnit
			// 
			this.btnLoadListAccountingUnit.Location = new System.Drawing.Point(578, 42);
			this.btnLoadListAccountingUnit.Name = "btnLoadListAccountingUnit";
			this.btnLoadListAccountingUnit.Size = new System.Drawing.Size(120, 23);
			this.btnLoadListAccountingUnit.TabIndex = 3;
			this.btnLoadListAccountingUnit.Click += new System.EventHandler(this.btnLoadListAccountingUnit_Click);
			// 
			// lblUserName
			// 
			this.lblUserName.AutoSize = false;
			this.lblUserName.Location = new System.Drawing.Point(12, 71);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(250, 23);
			this.lblUserName.TabIndex = 4;
			// 
			// txbUserName
			// 
			this.txbUserName.Location = new System.Drawing.Point(270, 71);
			this.txbUserName.Name = "txbUserName";
			this.txbUserName.Size = new System.Drawing.Size(200, 20);
			this.txbUserName.TabIndex = 5;
			this.txbUserName.TextChanged += new System.EventHandler(this.txbUserName_TextChanged);
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = false;
			this.lblPassword.Location = new System.Drawing.Point(12, 100);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(250, 23);
			this.lblPassword.TabIndex = 6;
			// 
			// txbPassword
			// 
			this.txbPassword.UseSystemPasswordChar = true;
			this.txbPassword.Location = new System.Drawing.Point(270, 100);
			this.txbPassword.Name = "txbPassword";
			this.txbPassword.Size = new System.Drawing.Size(200, 20);
			this.txbPassword.TabIndex = 7;
			this.txbPassword.TextChanged += new System.EventHandler(this.txbPassword_TextChanged);
			// 
			// lblExternalHomeCurrency
			// 
			this.lblExternalHomeCurrency.AutoSize = false;
			this.lblExternalHomeCurrency.Location = new System.Drawing.Point(12, 129);
			this.lblExternalHomeCurrency.Name = "lblExternalHomeCurrency";
			this.lblExternalHomeCurrency.Size = new System.Drawing.Size(250, 23);
			this.lblExternalHomeCurrency.TabIndex = 8;
			// 
			// txbExternalHomeCurrency
			// 
			this.txbExternalHomeCurrency.Location = new System.Drawing.Point(270, 129);
			this.txbExternalHomeCurrency.Name = "txbExternalHomeCurrency";
			this.txbExternalHomeCurrency.Size = new System.Drawing.Size(80, 20);
			this.txbExternalHomeCurrency.TabIndex = 9;
			this.txbExternalHomeCurrency.TextChanged += new System.EventHandler(this.txbExternalHomeCurrency_TextChanged);
			// 
			// lblConnectorAppFolder
			// 
			this.lblConnectorAppFolder.AutoSize = false;
			this.lblConnectorAppFolder.Location = new System.Drawing.Point(12, 158);
			this.lblConnectorAppFolder.Name = "lblConnectorAppFolder";
			this.lblConnectorAppFolder.Size = new System.Drawing.Size(250, 23);
			this.lblConnectorAppFolder.TabIndex = 10;
			// 
			// txtConnectorAppFolder
			// 
			this.txtConnectorAppFolder.Location = new System.Drawing.Point(270, 158);
			this.txtConnectorAppFolder.Name = "txtConnectorAppFolder";
			this.txtConnectorAppFolder.Size = new System.Drawing.Size(300, 20);
			this.txtConnectorAppFolder.TabIndex = 11;
			this.txtConnectorAppFolder.TextChanged += new System.EventHandler(this.txtConnectorAppFolder_TextChanged);
			this.txtConnectorAppFolder.Leave += new System.EventHandler(this.txtConnectorAppFolder_Leave);
			// 
			// btnConnectorAppFolder
			// 
			this.btnConnectorAppFolder.Location = new System.Drawing.Point(578, 158);
			this.btnConnectorAppFolder.Name = "btnConnectorAppFolder";
			this.btnConnectorAppFolder.Size = new System.Drawing.Size(120, 23);
			this.btnConnectorAppFolder.TabIndex = 12;
			this.btnConnectorAppFolder.Click += new System.EventHandler(this.btnConnectorAppFolder_Click);
			// 
			// lblStylesheetTemplatesLocation
			// 
			this.lblStylesheetTemplatesLocation.AutoSize = false;
			this.lblStylesheetTemplatesLocation.Location = new System.Drawing.Point(12, 187);
			this.lblStylesheetTemplatesLocation.Name = "lblStylesheetTemplatesLocation";
			this.lblStylesheetTemplatesLocation.Size = new System.Drawing.Size(250, 23);
			this.lblStylesheetTemplatesLocation.TabIndex = 13;
			// 
			// txtStylesheetTemplatesLocation
			// 
			this.txtStylesheetTemplatesLocation.Location = new System.Drawing.Point(270, 187);
			this.txtStylesheetTemplatesLocation.Name = "txtStylesheetTemplatesLocation";
			this.txtStylesheetTemplatesLocation.Size = new System.Drawing.Size(300, 20);
			this.txtStylesheetTemplatesLocation.TabIndex = 14;
			this.txtStylesheetTemplatesLocation.TextChanged += new System.EventHandler(this.txtStylesheetTemplatesLocation_TextChanged);
			// 
			// btnStylesheetBrowse
			// 
			this.btnStylesheetBrowse.Location = new System.Drawing.Point(578, 187);
			this.btnStylesheetBrowse.Name = "btnStylesheetBrowse";
			this.btnStylesheetBrowse.Size = new System.Drawing.Size(120, 23);
			this.btnStylesheetBrowse.TabIndex = 15;
			this.btnStylesheetBrowse.Click += new System.EventHandler(this.btnStylesheetBrowse_Click);
			// 
			// lblImportSourceFileLocation
			// 
			this.lblImportSourceFileLocation.AutoSize = false;
			this.lblImportSourceFileLocation.Location = new System.Drawing.Point(12, 216);
			this.lblImportSourceFileLocation.Name = "lblImportSourceFileLocation";
			this.lblImportSourceFileLocation.Size = new System.Drawing.Size(250, 23);
			this.lblImportSourceFileLocation.TabIndex = 16;
			// 
			// txbImportSourceFileLocation
			// 
			this.txbImportSourceFileLocation.Location = new System.Drawing.Point(270, 216);
			this.txbImportSourceFileLocation.Name = "txbImportSourceFileLocation";
			this.txbImportSourceFileLocation.Size = new System.Drawing.Size(300, 20);
			this.txbImportSourceFileLocation.TabIndex = 17;
			this.txbImportSourceFileLocation.TextChanged += new System.EventHandler(this.txbImportSourceFileLocation_TextChanged);
			// 
			// btnImportSourceFileLocation
			// 
			this.btnImportSourceFileLocation.Location = new System.Drawing.Point(578, 216);
			this.btnImportSourceFileLocation.Name = "btnImportSourceFileLocation";
			this.btnImportSourceFileLocation.Size = new System.Drawing.Size(120, 23);
			this.btnImportSourceFileLocation.TabIndex = 18;
			this.btnImportSourceFileLocation.Click += new System.EventHandler(this.btnImportSourceFileLocation_Click);
			// 
			// btnChangeAppPath
			// 
			this.btnChangeAppPath.Location = new System.Drawing.Point(12, 245);
			this.btnChangeAppPath.Name = "btnChangeAppPath";
			this.btnChangeAppPath.Size = new System.Drawing.Size(250, 23);
			this.btnChangeAppPath.TabIndex = 19;
			this.btnChangeAppPath.Click += new System.EventHandler(this.btnChangeAppPath_Click);
			// 
			// grbZbozi
			// 
			this.grbZbozi.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.grbZbozi.Location = new System.Drawing.Point(6, 280);
			this.grbZbozi.Name = "grbZbozi";
			this.grbZbozi.Size = new System.Drawing.Size(960, 22);
			this.grbZbozi.TabIndex = 20;
			// 
			// avleNewLevelParentLevel
			// 
			this.avleNewLevelParentLevel.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.avleNewLevelParentLevel.Location = new System.Drawing.Point(162, 308);
			this.avleNewLevelParentLevel.Name = "avleNewLevelParentLevel";
			this.avleNewLevelParentLevel.Size = new System.Drawing.Size(150, 20);
			this.avleNewLevelParentLevel.TabIndex = 21;
			this.avleNewLevelParentLevel.TextChanged += new System.EventHandler(this.avleNewLevelParentLevel_TextChanged);
			// 
			// btnSelectLevel
			// 
			this.btnSelectLevel.Text = "...";
			this.btnSelectLevel.Location = new System.Drawing.Point(320, 308);
			this.btnSelectLevel.Name = "btnSelectLevel";
			this.btnSelectLevel.Size = new System.Drawing.Size(30, 23);
			this.btnSelectLevel.TabIndex = 22;
			this.btnSelectLevel.Click += new System.EventHandler(this.btnSelectLevel_Click);
			// 
			// btnUnselectLevel
			// 
			this.btnUnselectLevel.Text = "X";
			this.btnUnselectLevel.Location = new System.Drawing.Point(358, 308);
			this.btnUnselectLevel.Name = "btnUnselectLevel";
			this.btnUnselectLevel.Size = new System.Drawing.Size(30, 23);
			this.btnUnselectLevel.TabIndex = 23;
			this.btnUnselectLevel.Click += new System.EventHandler(this.btnUnselectLevel_Click);
			// 
			// chbUseStorageTreeAsLevels
			// 
			this.chbUseStorageTreeAsLevels.AutoSize = false;
			this.chbUseStorageTreeAsLevels.Location = new System.Drawing.Point(12, 337);
			this.chbUseStorageTreeAsLevels.Name = "chbUseStorageTreeAsLevels";
			this.chbUseStorageTreeAsLevels.Size = new System.Drawing.Size(400, 23);
			this.chbUseStorageTreeAsLevels.TabIndex = 24;
			this.chbUseStorageTreeAsLevels.CheckedChanged += new System.EventHandler(this.chbUseStorageTreeAsLevels_CheckedChanged);
			// 
			// chbUseTreeAsDepartment
			// 
			this.chbUseTreeAsDepartment.AutoSize = false;
			this.chbUseTreeAsDepartment.Location = new System.Drawing.Point(420, 337);
			this.chbUseTreeAsDepartment.Name = "chbUseTreeAsDepartment";
			this.chbUseTreeAsDepartment.Size = new System.Drawing.Size(400, 23);
			this.chbUseTreeAsDepartment.TabIndex = 25;
			this.chbUseTreeAsDepartment.CheckedChanged += new System.EventHandler(this.chbUseTreeAsDepartment_CheckedChanged);
			// 
			// chbProductParameterAsSelectable
			// 
			this.chbProductParameterAsSelectable.AutoSize = false;
			this.chbProductParameterAsSelectable.Location = new System.Drawing.Point(12, 366);
			this.chbProductParameterAsSelectable.Name = "chbProductParameterAsSelectable";
			this.chbProductParameterAsSelectable.Size = new System.Drawing.Size(400, 23);
			this.chbProductParameterAsSelectable.TabIndex = 26;
			this.chbProductParameterAsSelectable.CheckedChanged += new System.EventHandler(this.chbProductParameterAsSelectable_CheckedChanged);
			// 
			// chbUseBatchAsProduct
			// 
			this.chbUseBatchAsProduct.AutoSize = false;
			this.chbUseBatchAsProduct.Location = new System.Drawing.Point(420, 366);
			this.chbUseBatchAsProduct.Name = "chbUseBatchAsProduct";
			this.chbUseBatchAsProduct.Size = new System.Drawing.Size(250, 23);
			this.chbUseBatchAsProduct.TabIndex = 27;
			this.chbUseBatchAsProduct.CheckedChanged += new System.EventHandler(this.chbUseBatchAsProduct_CheckedChanged);
			// 
			// cmbBatchProductType
			// 
			this.cmbBatchProductType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbBatchProductType.Location = new System.Drawing.Point(678, 366);
			this.cmbBatchProductType.Name = "cmbBatchProductType";
			this.cmbBatchProductType.Size = new System.Drawing.Size(200, 20);
			this.cmbBatchProductType.TabIndex = 28;
			this.cmbBatchProductType.SelectedIndexChanged += new System.EventHandler(this.cmbBatchProductType_SelectedIndexChanged);
			// 
			// lblProductImportRequestType
			// 
			this.lblProductImportRequestType.AutoSize = false;
			this.lblProductImportRequestType.Location = new System.Drawing.Point(12, 395);
			this.lblProductImportRequestType.Name = "lblProductImportRequestType";
			this.lblProductImportRequestType.Size = new System.Drawing.Size(250, 23);
			this.lblProductImportRequestType.TabIndex = 29;
			// 
			// cmbProductImportRequestType
			// 
			this.cmbProductImportRequestType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbProductImportRequestType.Location = new System.Drawing.Point(270, 395);
			this.cmbProductImportRequestType.Name = "cmbProductImportRequestType";
			this.cmbProductImportRequestType.Size = new System.Drawing.Size(200, 20);
			this.cmbProductImportRequestType.TabIndex = 30;
			this.cmbProductImportRequestType.SelectedIndexChanged += new System.EventHandler(this.cmbProductImportRequestType_SelectedIndexChanged);
			// 
			// txbProductImportRequestValue
			// 
			this.txbProductImportRequestValue.Location = new System.Drawing.Point(478, 395);
			this.txbProductImportRequestValue.Name = "txbProductImportRequestValue";
			this.txbProductImportRequestValue.Size = new System.Drawing.Size(150, 20);
			this.txbProductImportRequestValue.TabIndex = 31;
			this.txbProductImportRequestValue.TextChanged += new System.EventHandler(this.txbProductImportRequestValue_TextChanged);
			// 
			// lblCatalogueNumber
			// 
			this.lblCatalogueNumber.AutoSize = false;
			this.lblCatalogueNumber.Location = new System.Drawing.Point(12, 424);
			this.lblCatalogueNumber.Name = "lblCatalogueNumber";
			this.lblCatalogueNumber.Size = new System.Drawing.Size(250, 23);
			this.lblCatalogueNumber.TabIndex = 32;
			// 
			// cmbCatalogueNumber
			// 
			this.cmbCatalogueNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCatalogueNumber.Location = new System.Drawing.Point(270, 424);
			this.cmbCatalogueNumber.Name = "cmbCatalogueNumber";
			this.cmbCatalogueNumber.Size = new System.Drawing.Size(200, 20);
			this.cmbCatalogueNumber.TabIndex = 33;
			this.cmbCatalogueNumber.SelectedIndexChanged += new System.EventHandler(this.cmbCatalogueNumber_SelectedIndexChanged);
			// 
			// lblNameFrom
			// 
			this.lblNameFrom.AutoSize = false;
			this.lblNameFrom.Location = new System.Drawing.Point(12, 453);
			this.lblNameFrom.Name = "lblNameFrom";
			this.lblNameFrom.Size = new System.Drawing.Size(250, 23);
			this.lblNameFrom.TabIndex = 34;
			// 
			// cmbNameFrom
			// 
			this.cmbNameFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbNameFrom.Location = new System.Drawing.Point(270, 453);
			this.cmbNameFrom.Name = "cmbNameFrom";
			this.cmbNameFrom.Size = new System.Drawing.Size(200, 20);
			this.cmbNameFrom.TabIndex = 35;
			this.cmbNameFrom.SelectedIndexChanged += new System.EventHandler(this.cmbNameFrom_SelectedIndexChanged);
			// 
			// lblDescriptionFrom
			// 
			this.lblDescriptionFrom.AutoSize = false;
			this.lblDescriptionFrom.Location = new System.Drawing.Point(12, 482);
			this.lblDescriptionFrom.Name = "lblDescriptionFrom";
			this.lblDescriptionFrom.Size = new System.Drawing.Size(250, 23);
			this.lblDescriptionFrom.TabIndex = 36;
			// 
			// cmbDescriptionFrom
			// 
			this.cmbDescriptionFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDescriptionFrom.Location = new System.Drawing.Point(270, 482);
			this.cmbDescriptionFrom.Name = "cmbDescriptionFrom";
			this.cmbDescriptionFrom.Size = new System.Drawing.Size(200, 20);
			this.cmbDescriptionFrom.TabIndex = 37;
			this.cmbDescriptionFrom.SelectedIndexChanged += new System.EventHandler(this.cmbDescriptionFrom_SelectedIndexChanged);
			// 
			// lblEnhancedDescriptionFrom
			// 
			this.lblEnhancedDescriptionFrom.AutoSize = false;
			this.lblEnhancedDescriptionFrom.Location = new System.Drawing.Point(12, 511);
			this.lblEnhancedDescriptionFrom.Name = "lblEnhancedDescriptionFrom";
			this.lblEnhancedDescriptionFrom.Size = new System.Drawing.Size(250, 23);
			this.lblEnhancedDescriptionFrom.TabIndex = 38;
			// 
			// cmbEnhancedDescriptionFrom
			// 
			this.cmbEnhancedDescriptionFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbEnhancedDescriptionFrom.Location = new System.Drawing.Point(270, 511);
			this.cmbEnhancedDescriptionFrom.Name = "cmbEnhancedDescriptionFrom";
			this.cmbEnhancedDescriptionFrom.Size = new System.Drawing.Size(200, 20);
			this.cmbEnhancedDescriptionFrom.TabIndex = 39;
			this.cmbEnhancedDescriptionFrom.SelectedIndexChanged += new System.EventHandler(this.cmbEnhancedDescriptionFrom_SelectedIndexChanged);
			// 
			// chbUseCountMinusReceivedOrders
			// 
			this.chbUseCountMinusReceivedOrders.AutoSize = false;
			this.chbUseCountMinusReceivedOrders.Location = new System.Drawing.Point(12, 540);
			this.chbUseCountMinusReceivedOrders.Name = "chbUseCountMinusReceivedOrders";
			this.chbUseCountMinusReceivedOrders.Size = new System.Drawing.Size(400, 23);
			this.chbUseCountMinusReceivedOrders.TabIndex = 40;
			this.chbUseCountMinusReceivedOrders.CheckedChanged += new System.EventHandler(this.chbUseCountMinusReceivedOrders_CheckedChanged);
			// 
			// chbUseCountMinusReservation
			// 
			this.chbUseCountMinusReservation.AutoSize = false;
			this.chbUseCountMinusReservation.Location = new System.Drawing.Point(420, 540);
			this.chbUseCountMinusReservation.Name = "chbUseCountMinusReservation";
			this.chbUseCountMinusReservation.Size = new System.Drawing.Size(400, 23);
			this.chbUseCountMinusReservation.TabIndex = 41;
			this.chbUseCountMinusReservation.CheckedChanged += new System.EventHandler(this.chbUseCountMinusReservation_CheckedChanged);
			// 
			// chbUseNotNegativeCount
			// 
			this.chbUseNotNegativeCount.AutoSize = false;
			this.chbUseNotNegativeCount.Location = new System.Drawing.Point(12, 569);
			this.chbUseNotNegativeCount.Name = "chbUseNotNegativeCount";
			this.chbUseNotNegativeCount.Size = new System.Drawing.Size(600, 23);
			this.chbUseNotNegativeCount.TabIndex = 42;
			this.chbUseNotNegativeCount.CheckedChanged += new System.EventHandler(this.chbUseNotNegativeCount_CheckedChanged);
			// 
			// cbPriceWithVat
			// 
			this.cbPriceWithVat.AutoSize = false;
			this.cbPriceWithVat.Location = new System.Drawing.Point(12, 598);
			this.cbPriceWithVat.Name = "cbPriceWithVat";
			this.cbPriceWithVat.Size = new System.Drawing.Size(400, 23);
			this.cbPriceWithVat.TabIndex = 43;
			this.cbPriceWithVat.CheckedChanged += new System.EventHandler(this.cbPriceWithVat_CheckedChanged);
			// 
			// chbImportWithSelectedLanguague
			// 
			this.chbImportWithSelectedLanguague.AutoSize = false;
			this.chbImportWithSelectedLanguague.Location = new System.Drawing.Point(420, 598);
			this.chbImportWithSelectedLanguague.Name = "chbImportWithSelectedLanguague";
			this.chbImportWithSelectedLanguague.Size = new System.Drawing.Size(250, 23);
			this.chbImportWithSelectedLanguague.TabIndex = 44;
			this.chbImportWithSelectedLanguague.CheckedChanged += new System.EventHandler(this.chbImportWithSelectedLanguague_CheckedChanged);
			// 
			// cmbImportWithSelectedLanguague
			// 
			this.cmbImportWithSelectedLanguague.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbImportWithSelectedLanguague.Location = new System.Drawing.Point(678, 598);
			this.cmbImportWithSelectedLanguague.Name = "cmbImportWithSelectedLanguague";
			this.cmbImportWithSelectedLanguague.Size = new System.Drawing.Size(200, 20);
			this.cmbImportWithSelectedLanguague.TabIndex = 45;
			this.cmbImportWithSelectedLanguague.SelectedIndexChanged += new System.EventHandler(this.cmbImportWithSelectedLanguague_SelectedIndexChanged);
			this.cmbImportWithSelectedLanguague.Click += new System.EventHandler(this.cmbImportWithSelectedLanguague_Click);
			// 
			// gbSale
			// 
			this.gbSale.Location = new System.Drawing.Point(6, 633);
			this.gbSale.Name = "gbSale";
			this.gbSale.Size = new System.Drawing.Size(960, 4);
			this.gbSale.TabIndex = 46;
			// 
			// lblSale
			// 
			this.lblSale.AutoSize = false;
			this.lblSale.Location = new System.Drawing.Point(12, 661);
			this.lblSale.Name = "lblSale";
			this.lblSale.Size = new System.Drawing.Size(600, 23);
			this.lblSale.TabIndex = 47;
			// 
			// avleMeasureUnitNameForSale
			// 
			this.avleMeasureUnitNameForSale.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.avleMeasureUnitNameForSale.Location = new System.Drawing.Point(162, 690);
			this.avleMeasureUnitNameForSale.Name = "avleMeasureUnitNameForSale";
			this.avleMeasureUnitNameForSale.Size = new System.Drawing.Size(150, 20);
			this.avleMeasureUnitNameForSale.TabIndex = 48;
			this.avleMeasureUnitNameForSale.TextChanged += new System.EventHandler(this.avleMeasureUnitNameForSale_TextChanged);
			// 
			// avleMeasureUnitNameForSalePrice
			// 
			this.avleMeasureUnitNameForSalePrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.avleMeasureUnitNameForSalePrice.Location = new System.Drawing.Point(470, 690);
			this.avleMeasureUnitNameForSalePrice.Name = "avleMeasureUnitNameForSalePrice";
			this.avleMeasureUnitNameForSalePrice.Size = new System.Drawing.Size(150, 20);
			this.avleMeasureUnitNameForSalePrice.TabIndex = 49;
			this.avleMeasureUnitNameForSalePrice.TextChanged += new System.EventHandler(this.avleMeasureUnitNameForSalePrice_TextChanged);
			// 
			// lblPreferSale
			// 
			this.lblPreferSale.AutoSize = false;
			this.lblPreferSale.Location = new System.Drawing.Point(12, 719);
			this.lblPreferSale.Name = "lblPreferSale";
			this.lblPreferSale.Size = new System.Drawing.Size(250, 23);
			this.lblPreferSale.TabIndex = 50;
			// 
			// rbPreferSale
			// 
			this.rbPreferSale.AutoSize = false;
			this.rbPreferSale.Location = new System.Drawing.Point(270, 719);
			this.rbPreferSale.Name = "rbPreferSale";
			this.rbPreferSale.Size = new System.Drawing.Size(150, 23);
			this.rbPreferSale.TabIndex = 51;
			this.rbPreferSale.CheckedChanged += new System.EventHandler(this.rbPreferSale_CheckedChanged);
			// 
			// rbPreferSalePrice
			// 
			this.rbPreferSalePrice.AutoSize = false;
			this.rbPreferSalePrice.Location = new System.Drawing.Point(428, 719);
			this.rbPreferSalePrice.Name = "rbPreferSalePrice";
			this.rbPreferSalePrice.Size = new System.Drawing.Size(150, 23);
			this.rbPreferSalePrice.TabIndex = 52;
			this.rbPreferSalePrice.CheckedChanged += new System.EventHandler(this.rbPreferSalePrice_CheckedChanged);
			// 
			// grbObjednavky
			// 
			this.grbObjednavky.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.grbObjednavky.Location = new System.Drawing.Point(6, 754);
			this.grbObjednavky.Name = "grbObjednavky";
			this.grbObjednavky.Size = new System.Drawing.Size(960, 22);
			this.grbObjednavky.TabIndex = 53;
			// 
			// lblPostageAsOrderItem
			// 
			this.lblPostageAsOrderItem.AutoSize = false;
			this.lblPostageAsOrderItem.Location = new System.Drawing.Point(12, 782);
			this.lblPostageAsOrderItem.Name = "lblPostageAsOrderItem";
			this.lblPostageAsOrderItem.Size = new System.Drawing.Size(250, 23);
			this.lblPostageAsOrderItem.TabIndex = 54;
			// 
			// cmbPostageAsOrderItem
			// 
			this.cmbPostageAsOrderItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPostageAsOrderItem.Location = new System.Drawing.Point(270, 782);
			this.cmbPostageAsOrderItem.Name = "cmbPostageAsOrderItem";
			this.cmbPostageAsOrderItem.Size = new System.Drawing.Size(150, 20);
			this.cmbPostageAsOrderItem.TabIndex = 55;
			this.cmbPostageAsOrderItem.SelectedIndexChanged += new System.EventHandler(this.cmbPostageAsOrderItem_SelectedIndexChanged);
			// 
			// lblLike1
			// 
			this.lblLike1.AutoSize = false;
			this.lblLike1.Location = new System.Drawing.Point(428, 782);
			this.lblLike1.Name = "lblLike1";
			this.lblLike1.Size = new System.Drawing.Size(40, 23);
			this.lblLike1.TabIndex = 56;
			// 
			// txbPostageAsOrderItemText
			// 
			this.txbPostageAsOrderItemText.Location = new System.Drawing.Point(476, 782);
			this.txbPostageAsOrderItemText.Name = "txbPostageAsOrderItemText";
			this.txbPostageAsOrderItemText.Size = new System.Drawing.Size(200, 20);
			this.txbPostageAsOrderItemText.TabIndex = 57;
			this.txbPostageAsOrderItemText.TextChanged += new System.EventHandler(this.txbPostageAsOrderItemText_TextChanged);
			// 
			// txbPostageAsOrderItemVatRate
			// 
			this.txbPostageAsOrderItemVatRate.Location = new System.Drawing.Point(684, 782);
			this.txbPostageAsOrderItemVatRate.Name = "txbPostageAsOrderItemVatRate";
			this.txbPostageAsOrderItemVatRate.Size = new System.Drawing.Size(50, 20);
			this.txbPostageAsOrderItemVatRate.TabIndex = 58;
			this.txbPostageAsOrderItemVatRate.TextChanged += new System.EventHandler(this.txbPostageAsOrderItemVatRate_TextChanged);
			// 
			// lblPackingAsOrderItem
			// 
			this.lblPackingAsOrderItem.AutoSize = false;
			this.lblPackingAsOrderItem.Location = new System.Drawing.Point(12, 811);
			this.lblPackingAsOrderItem.Name = "lblPackingAsOrderItem";
			this.lblPackingAsOrderItem.Size = new System.Drawing.Size(250, 23);
			this.lblPackingAsOrderItem.TabIndex = 59;
			// 
			// cmbPackingAsOrderItem
			// 
			this.cmbPackingAsOrderItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPackingAsOrderItem.Location = new System.Drawing.Point(270, 811);
			this.cmbPackingAsOrderItem.Name = "cmbPackingAsOrderItem";
			this.cmbPackingAsOrderItem.Size = new System.Drawing.Size(150, 20);
			this.cmbPackingAsOrderItem.TabIndex = 60;
			this.cmbPackingAsOrderItem.SelectedIndexChanged += new System.EventHandler(this.cmbPackingAsOrderItem_SelectedIndexChanged);
			// 
			// lblLike2
			// 
			this.lblLike2.AutoSize = false;
			this.lblLike2.Location = new System.Drawing.Point(428, 811);
			this.lblLike2.Name = "lblLike2";
			this.lblLike2.Size = new System.Drawing.Size(40, 23);
			this.lblLike2.TabIndex = 61;
			// 
			// txbPackingAsOrderItemText
			// 
			this.txbPackingAsOrderItemText.Location = new System.Drawing.Point(476, 811);
			this.txbPackingAsOrderItemText.Name = "txbPackingAsOrderItemText";
			this.txbPackingAsOrderItemText.Size = new System.Drawing.Size(200, 20);
			this.txbPackingAsOrderItemText.TabIndex = 62;
			this.txbPackingAsOrderItemText.TextChanged += new System.EventHandler(this.txbPackingAsOrderItemText_TextChanged);
			// 
			// txbPackingAsOrderItemVatRate
			// 
			this.txbPackingAsOrderItemVatRate.Location = new System.Drawing.Point(684, 811);
			this.txbPackingAsOrderItemVatRate.Name = "txbPackingAsOrderItemVatRate";
			this.txbPackingAsOrderItemVatRate.Size = new System.Drawing.Size(50, 20);
			this.txbPackingAsOrderItemVatRate.TabIndex = 63;
			this.txbPackingAsOrderItemVatRate.TextChanged += new System.EventHandler(this.txbPackingAsOrderItemVatRate_TextChanged);
			// 
			// lblPaymentAsOrderItem
			// 
			this.lblPaymentAsOrderItem.AutoSize = false;
			this.lblPaymentAsOrderItem.Location = new System.Drawing.Point(12, 840);
			this.lblPaymentAsOrderItem.Name = "lblPaymentAsOrderItem";
			this.lblPaymentAsOrderItem.Size = new System.Drawing.Size(250, 23);
			this.lblPaymentAsOrderItem.TabIndex = 64;
			// 
			// cmbPaymentAsOrderItem
			// 
			this.cmbPaymentAsOrderItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPaymentAsOrderItem.Location = new System.Drawing.Point(270, 840);
			this.cmbPaymentAsOrderItem.Name = "cmbPaymentAsOrderItem";
			this.cmbPaymentAsOrderItem.Size = new System.Drawing.Size(150, 20);
			this.cmbPaymentAsOrderItem.TabIndex = 65;
			this.cmbPaymentAsOrderItem.SelectedIndexChanged += new System.EventHandler(this.cmbPaymentAsOrderItem_SelectedIndexChanged);
			// 
			// lblLike3
			// 
			this.lblLike3.AutoSize = false;
			this.lblLike3.Location = new System.Drawing.Point(428, 840);
			this.lblLike3.Name = "lblLike3";
			this.lblLike3.Size = new System.Drawing.Size(40, 23);
			this.lblLike3.TabIndex = 66;
			// 
			// txbPaymentAsOrderItemText
			// 
			this.txbPaymentAsOrderItemText.Location = new System.Drawing.Point(476, 840);
			this.txbPaymentAsOrderItemText.Name = "txbPaymentAsOrderItemText";
			this.txbPaymentAsOrderItemText.Size = new System.Drawing.Size(200, 20);
			this.txbPaymentAsOrderItemText.TabIndex = 67;
			this.txbPaymentAsOrderItemText.TextChanged += new System.EventHandler(this.txbPaymentAsOrderItemText_TextChanged);
			// 
			// txbPaymentAsOrderItemVatRate
			// 
			this.txbPaymentAsOrderItemVatRate.Location = new System.Drawing.Point(684, 840);
			this.txbPaymentAsOrderItemVatRate.Name = "txbPaymentAsOrderItemVatRate";
			this.txbPaymentAsOrderItemVatRate.Size = new System.Drawing.Size(50, 20);
			this.txbPaymentAsOrderItemVatRate.TabIndex = 68;
			this.txbPaymentAsOrderItemVatRate.TextChanged += new System.EventHandler(this.txbPaymentAsOrderItemVatRate_TextChanged);
			// 
			// cbChargesWithVat
			// 
			this.cbChargesWithVat.AutoSize = false;
			this.cbChargesWithVat.Location = new System.Drawing.Point(12, 869);
			this.cbChargesWithVat.Name = "cbChargesWithVat";
			this.cbChargesWithVat.Size = new System.Drawing.Size(400, 23);
			this.cbChargesWithVat.TabIndex = 69;
			this.cbChargesWithVat.CheckedChanged += new System.EventHandler(this.cbChargesWithVat_CheckedChanged);
			// 
			// lbOrderDateTimeIgnoreTo
			// 
			this.lbOrderDateTimeIgnoreTo.AutoSize = false;
			this.lbOrderDateTimeIgnoreTo.Location = new System.Drawing.Point(12, 898);
			this.lbOrderDateTimeIgnoreTo.Name = "lbOrderDateTimeIgnoreTo";
			this.lbOrderDateTimeIgnoreTo.Size = new System.Drawing.Size(250, 23);
			this.lbOrderDateTimeIgnoreTo.TabIndex = 70;
			// 
			// dtpOrderDateTimeIgnoreTo
			// 
			this.dtpOrderDateTimeIgnoreTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpOrderDateTimeIgnoreTo.Location = new System.Drawing.Point(270, 898);
			this.dtpOrderDateTimeIgnoreTo.Name = "dtpOrderDateTimeIgnoreTo";
			this.dtpOrderDateTimeIgnoreTo.Size = new System.Drawing.Size(200, 20);
			this.dtpOrderDateTimeIgnoreTo.TabIndex = 71;
			this.dtpOrderDateTimeIgnoreTo.ValueChanged += new System.EventHandler(this.dtpOrderDateTimeIgnoreTo_ValueChanged);
			// 
			// checkOmitOrdersWithoutAddress
			// 
			this.checkOmitOrdersWithoutAddress.AutoSize = false;
			this.checkOmitOrdersWithoutAddress.Location = new System.Drawing.Point(12, 927);
			this.checkOmitOrdersWithoutAddress.Name = "checkOmitOrdersWithoutAddress";
			this.checkOmitOrdersWithoutAddress.Size = new System.Drawing.Size(400, 23);
			this.checkOmitOrdersWithoutAddress.TabIndex = 72;
			this.checkOmitOrdersWithoutAddress.CheckedChanged += new System.EventHandler(this.checkOmitOrdersWithoutAddress_CheckedChanged);
			// 
			// checkOmitOrdersWithoutItems
			// 
			this.checkOmitOrdersWithoutItems.AutoSize = false;
			this.checkOmitOrdersWithoutItems.Location = new System.Drawing.Point(12, 956);
			this.checkOmitOrdersWithoutItems.Name = "checkOmitOrdersWithoutItems";
			this.checkOmitOrdersWithoutItems.Size = new System.Drawing.Size(250, 23);
			this.checkOmitOrdersWithoutItems.TabIndex = 73;
			this.checkOmitOrdersWithoutItems.CheckedChanged += new System.EventHandler(this.checkOmitOrdersWithoutItems_CheckedChanged);
			// 
			// lblOmitOrdersWithoutItems
			// 
			this.lblOmitOrdersWithoutItems.AutoSize = false;
			this.lblOmitOrdersWithoutItems.Location = new System.Drawing.Point(270, 956);
			this.lblOmitOrdersWithoutItems.Name = "lblOmitOrdersWithoutItems";
			this.lblOmitOrdersWithoutItems.Size = new System.Drawing.Size(350, 23);
			this.lblOmitOrdersWithoutItems.TabIndex = 74;
			// 
			// avOrderCommentFormator
			// 
			this.avOrderCommentFormator.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.avOrderCommentFormator.Location = new System.Drawing.Point(237, 985);
			this.avOrderCommentFormator.Name = "avOrderCommentFormator";
			this.avOrderCommentFormator.Size = new System.Drawing.Size(225, 20);
			this.avOrderCommentFormator.TabIndex = 75;
			this.avOrderCommentFormator.TextChanged += new System.EventHandler(this.avOrderCommentFormator_TextChanged);
			// 
			// bInsertComment
			// 
			this.bInsertComment.Location = new System.Drawing.Point(470, 985);
			this.bInsertComment.Name = "bInsertComment";
			this.bInsertComment.Size = new System.Drawing.Size(25, 23);
			this.bInsertComment.TabIndex = 76;
			this.bInsertComment.Click += new System.EventHandler(this.bInsertComment_Click);
			// 
			// avOrderTextFormator
			// 
			this.avOrderTextFormator.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.avOrderTextFormator.Location = new System.Drawing.Point(237, 1014);
			this.avOrderTextFormator.Name = "avOrderTextFormator";
			this.avOrderTextFormator.Size = new System.Drawing.Size(225, 20);
			this.avOrderTextFormator.TabIndex = 77;
			this.avOrderTextFormator.TextChanged += new System.EventHandler(this.avOrderTextFormator_TextChanged);
			// 
			// bInsertText
			// 
			this.bInsertText.Location = new System.Drawing.Point(470, 1014);
			this.bInsertText.Name = "bInsertText";
			this.bInsertText.Size = new System.Drawing.Size(25, 23);
			this.bInsertText.TabIndex = 78;
			this.bInsertText.Click += new System.EventHandler(this.bInsertText_Click);
			// 
			// avleSettlingExtraPayCodes
			// 
			this.avleSettlingExtraPayCodes.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.avleSettlingExtraPayCodes.Location = new System.Drawing.Point(162, 1043);
			this.avleSettlingExtraPayCodes.Name = "avleSettlingExtraPayCodes";
			this.avleSettlingExtraPayCodes.Size = new System.Drawing.Size(150, 20);
			this.avleSettlingExtraPayCodes.TabIndex = 79;
			this.avleSettlingExtraPayCodes.TextChanged += new System.EventHandler(this.avleSettlingExtraPayCodes_TextChanged);
			// 
			// avleAuthorExtraPayCodes
			// 
			this.avleAuthorExtraPayCodes.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.avleAuthorExtraPayCodes.Location = new System.Drawing.Point(470, 1043);
			this.avleAuthorExtraPayCodes.Name = "avleAuthorExtraPayCodes";
			this.avleAuthorExtraPayCodes.Size = new System.Drawing.Size(150, 20);
			this.avleAuthorExtraPayCodes.TabIndex = 80;
			this.avleAuthorExtraPayCodes.TextChanged += new System.EventHandler(this.avleAuthorExtraPayCodes_TextChanged);
			// 
			// chbIsExtraPayWithVat
			// 
			this.chbIsExtraPayWithVat.AutoSize = false;
			this.chbIsExtraPayWithVat.Location = new System.Drawing.Point(12, 1072);
			this.chbIsExtraPayWithVat.Name = "chbIsExtraPayWithVat";
			this.chbIsExtraPayWithVat.Size = new System.Drawing.Size(400, 23);
			this.chbIsExtraPayWithVat.TabIndex = 81;
			this.chbIsExtraPayWithVat.CheckedChanged += new System.EventHandler(this.chbIsExtraPayWithVat_CheckedChanged);
			// 
			// grbZakaznici
			// 
			this.grbZakaznici.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.grbZakaznici.Location = new System.Drawing.Point(6, 1107);
			this.grbZakaznici.Name = "grbZakaznici";
			this.grbZakaznici.Size = new System.Drawing.Size(960, 22);
			this.grbZakaznici.TabIndex = 82;
			// 
			// lblAddress
			// 
			this.lblAddress.AutoSize = false;
			this.lblAddress.Location = new System.Drawing.Point(12, 1135);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Size = new System.Drawing.Size(250, 23);
			this.lblAddress.TabIndex = 83;
			// 
			// cmbAddress
			// 
			this.cmbAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAddress.Location = new System.Drawing.Point(270, 1135);
			this.cmbAddress.Name = "cmbAddress";
			this.cmbAddress.Size = new System.Drawing.Size(200, 20);
			this.cmbAddress.TabIndex = 84;
			this.cmbAddress.SelectedIndexChanged += new System.EventHandler(this.cmbAddress_SelectedIndexChanged);
			// 
			// chbSurnameToCompaneyName
			// 
			this.chbSurnameToCompaneyName.AutoSize = false;
			this.chbSurnameToCompaneyName.Location = new System.Drawing.Point(12, 1164);
			this.chbSurnameToCompaneyName.Name = "chbSurnameToCompaneyName";
			this.chbSurnameToCompaneyName.Size = new System.Drawing.Size(400, 23);
			this.chbSurnameToCompaneyName.TabIndex = 85;
			this.chbSurnameToCompaneyName.CheckedChanged += new System.EventHandler(this.chbSurnameToCompaneyName_CheckedChanged);
			// 
			// chbUnregisteredToAddressbook
			// 
			this.chbUnregisteredToAddressbook.AutoSize = false;
			this.chbUnregisteredToAddressbook.Location = new System.Drawing.Point(12, 1193);
			this.chbUnregisteredToAddressbook.Name = "chbUnregisteredToAddressbook";
			this.chbUnregisteredToAddressbook.Size = new System.Drawing.Size(400, 23);
			this.chbUnregisteredToAddressbook.TabIndex = 86;
			this.chbUnregisteredToAddressbook.CheckedChanged += new System.EventHandler(this.chbUnregisteredToAddressbook_CheckedChanged);
			// 
			// grbPokrocileVolby
			// 
			this.grbPokrocileVolby.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.grbPokrocileVolby.Location = new System.Drawing.Point(6, 1228);
			this.grbPokrocileVolby.Name = "grbPokrocileVolby";
			this.grbPokrocileVolby.Size = new System.Drawing.Size(960, 22);
			this.grbPokrocileVolby.TabIndex = 87;
			// 
			// cbLogService
			// 
			this.cbLogService.AutoSize = false;
			this.cbLogService.Location = new System.Drawing.Point(12, 1256);
			this.cbLogService.Name = "cbLogService";
			this.cbLogService.Size = new System.Drawing.Size(400, 23);
			this.cbLogService.TabIndex = 88;
			this.cbLogService.CheckedChanged += new System.EventHandler(this.cbLogService_CheckedChanged);
			// 
			// lblVatRateMappingInfo
			// 
			this.lblVatRateMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblVatRateMappingInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblVatRateMappingInfo.Name = "lblVatRateMappingInfo";
			this.lblVatRateMappingInfo.ReadOnly = true;
			this.lblVatRateMappingInfo.Size = new System.Drawing.Size(960, 50);
			this.lblVatRateMappingInfo.TabIndex = 0;
			// 
			// dgvVatRates
			// 
			this.dgvVatRates.AllowUserToAddRows = false;
			this.dgvVatRates.AllowUserToDeleteRows = false;
			this.dgvVatRates.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvVatRates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvVatRates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.columnVatRate,
			this.columnMapVatRate});
			this.dgvVatRates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvVatRates.Name = "dgvVatRates";
			this.dgvVatRates.TabIndex = 1;
			this.dgvVatRates.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
			this.dgvVatRates.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvVatRates_CellPainting);
			// 
			// columnVatRate
			// 
			this.columnVatRate.Name = "columnVatRate";
			this.columnVatRate.ReadOnly = true;
			// 
			// columnMapVatRate
			// 
			this.columnMapVatRate.Name = "columnMapVatRate";
			// 
			// lblPricelistMappingInfo
			// 
			this.lblPricelistMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblPricelistMappingInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblPricelistMappingInfo.Name = "lblPricelistMappingInfo";
			this.lblPricelistMappingInfo.ReadOnly = true;
			this.lblPricelistMappingInfo.Size = new System.Drawing.Size(960, 50);
			this.lblPricelistMappingInfo.TabIndex = 0;
			// 
			// dgvPriceLists
			// 
			this.dgvPriceLists.AllowUserToAddRows = false;
			this.dgvPriceLists.AllowUserToDeleteRows = false;
			this.dgvPriceLists.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvPriceLists.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvPriceLists.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.columnPriceListName,
			this.columnPriceListMap,
			this.columnPriceWithVat});
			this.dgvPriceLists.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvPriceLists.Name = "dgvPriceLists";
			this.dgvPriceLists.TabIndex = 1;
			this.dgvPriceLists.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
			this.dgvPriceLists.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvPriceLists_CellPainting);
			// 
			// columnPriceListName
			// 
			this.columnPriceListName.Name = "columnPriceListName";
			this.columnPriceListName.ReadOnly = true;
			// 
			// columnPriceListMap
			// 
			this.columnPriceListMap.Name = "columnPriceListMap";
			// 
			// columnPriceWithVat
			// 
			this.columnPriceWithVat.Name = "columnPriceWithVat";
			// 
			// lblCountryMappingInfo
			// 
			this.lblCountryMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblCountryMappingInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblCountryMappingInfo.Name = "lblCountryMappingInfo";
			this.lblCountryMappingInfo.ReadOnly = true;
			this.lblCountryMappingInfo.Size = new System.Drawing.Size(960, 50);
			this.lblCountryMappingInfo.TabIndex = 0;
			// 
			// dgvCountries
			// 
			this.dgvCountries.AllowUserToAddRows = false;
			this.dgvCountries.AllowUserToDeleteRows = false;
			this.dgvCountries.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvCountries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvCountries.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.columnCountryName,
			this.columnCountryMap});
			this.dgvCountries.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvCountries.Name = "dgvCountries";
			this.dgvCountries.TabIndex = 1;
			this.dgvCountries.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
			this.dgvCountries.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvCountries_CellPainting);
			// 
			// columnCountryName
			// 
			this.columnCountryName.Name = "columnCountryName";
			this.columnCountryName.ReadOnly = true;
			// 
			// columnCountryMap
			// 
			this.columnCountryMap.Name = "columnCountryMap";
			// 
			// lblPaymentMappingInfo
			// 
			this.lblPaymentMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblPaymentMappingInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblPaymentMappingInfo.Name = "lblPaymentMappingInfo";
			this.lblPaymentMappingInfo.ReadOnly = true;
			this.lblPaymentMappingInfo.Size = new System.Drawing.Size(960, 50);
			this.lblPaymentMappingInfo.TabIndex = 0;
			// 
			// dgvPayments
			// 
			this.dgvPayments.AllowUserToAddRows = false;
			this.dgvPayments.AllowUserToDeleteRows = false;
			this.dgvPayments.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvPayments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvPayments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.columnPaymentName,
			this.columnPaymentMap});
			this.dgvPayments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvPayments.Name = "dgvPayments";
			this.dgvPayments.TabIndex = 1;
			this.dgvPayments.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
			this.dgvPayments.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvPayments_CellPainting);
			// 
			// columnPaymentName
			// 
			this.columnPaymentName.Name = "columnPaymentName";
			this.columnPaymentName.ReadOnly = true;
			// 
			// columnPaymentMap
			// 
			this.columnPaymentMap.Name = "columnPaymentMap";
			// 
			// btnCatalogueSchemaReset
			// 
			this.btnCatalogueSchemaReset.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnCatalogueSchemaReset.Name = "btnCatalogueSchemaReset";
			this.btnCatalogueSchemaReset.Size = new System.Drawing.Size(960, 25);
			this.btnCatalogueSchemaReset.TabIndex = 1;
			this.btnCatalogueSchemaReset.Click += new System.EventHandler(this.btnCatalogueSchemaReset_Click);
			// 
			// stwCatalogue
			// 
			this.stwCatalogue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.stwCatalogue.Name = "stwCatalogue";
			this.stwCatalogue.TabIndex = 0;
			this.stwCatalogue.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
			// 
			// tbpImportSettingsCatalogue
			// 
			this.tbpImportSettingsCatalogue.Controls.Add(this.stwCatalogue);
			this.tbpImportSettingsCatalogue.Controls.Add(this.btnCatalogueSchemaReset);
			this.tbpImportSettingsCatalogue.Name = "tbpImportSettingsCatalogue";
			this.tbpImportSettingsCatalogue.UseVisualStyleBackColor = true;
			// 
			// btnCustomerSchemaReset
			// 
			this.btnCustomerSchemaReset.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnCustomerSchemaReset.Name = "btnCustomerSchemaReset";
			this.btnCustomerSchemaReset.Size = new System.Drawing.Size(960, 25);
			this.btnCustomerSchemaReset.TabIndex = 1;
			this.btnCustomerSchemaReset.Click += new System.EventHandler(this.btnCustomerSchemaReset_Click);
			// 
			// stwCustomer
			// 
			this.stwCustomer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.stwCustomer.Name = "stwCustomer";
			this.stwCustomer.TabIndex = 0;
			this.stwCustomer.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
			// 
			// tbpImportSettingsCustomer
			// 
			this.tbpImportSettingsCustomer.Controls.Add(this.stwCustomer);
			this.tbpImportSettingsCustomer.Controls.Add(this.btnCustomerSchemaReset);
			this.tbpImportSettingsCustomer.Name = "tbpImportSettingsCustomer";
			this.tbpImportSettingsCustomer.UseVisualStyleBackColor = true;
			// 
			// btnOrderSchemaReset
			// 
			this.btnOrderSchemaReset.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnOrderSchemaReset.Name = "btnOrderSchemaReset";
			this.btnOrderSchemaReset.Size = new System.Drawing.Size(960, 25);
			this.btnOrderSchemaReset.TabIndex = 1;
			this.btnOrderSchemaReset.Click += new System.EventHandler(this.btnOrderSchemaReset_Click);
			// 
			// stwOrders
			// 
			this.stwOrders.Dock = System.Windows.Forms.DockStyle.Fill;
			this.stwOrders.Name = "stwOrders";
			this.stwOrders.TabIndex = 0;
			this.stwOrders.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
			// 
			// tbpImportSettingsOrders
			// 
			this.tbpImportSettingsOrders.Controls.Add(this.stwOrders);
			this.tbpImportSettingsOrders.Controls.Add(this.btnOrderSchemaReset);
			this.tbpImportSettingsOrders.Name = "tbpImportSettingsOrders";
			this.tbpImportSettingsOrders.UseVisualStyleBackColor = true;
			// 
			// pnlPreferences
			// 
			this.pnlPreferences.Controls.Add(this.grCommunication);
			this.pnlPreferences.Controls.Add(this.lblListAccountingUnit);
			this.pnlPreferences.Controls.Add(this.cmbListAccountingUnit);
			this.pnlPreferences.Controls.Add(this.btnLoadListAccountingUnit);
			this.pnlPreferences.Controls.Add(this.lblUserName);
			this.pnlPreferences.Controls.Add(this.txbUserName);
			this.pnlPreferences.Controls.Add(this.lblPassword);
			this.pnlPreferences.Controls.Add(this.txbPassword);
			this.pnlPreferences.Controls.Add(this.lblExternalHomeCurrency);
			this.pnlPreferences.Controls.Add(this.txbExternalHomeCurrency);
			this.pnlPreferences.Controls.Add(this.lblConnectorAppFolder);
			this.pnlPreferences.Controls.Add(this.txtConnectorAppFolder);
			this.pnlPreferences.Controls.Add(this.btnConnectorAppFolder);
			this.pnlPreferences.Controls.Add(this.lblStylesheetTemplatesLocation);
			this.pnlPreferences.Controls.Add(this.txtStylesheetTemplatesLocation);
			this.pnlPreferences.Controls.Add(this.btnStylesheetBrowse);
			this.pnlPreferences.Controls.Add(this.lblImportSourceFileLocation);
			this.pnlPreferences.Controls.Add(this.txbImportSourceFileLocation);
			this.pnlPreferences.Controls.Add(this.btnImportSourceFileLocation);
			this.pnlPreferences.Controls.Add(this.btnChangeAppPath);
			this.pnlPreferences.Controls.Add(this.grbZbozi);
			this.pnlPreferences.Controls.Add(this.avleNewLevelParentLevel);
			this.pnlPreferences.Controls.Add(this.btnSelectLevel);
			this.pnlPreferences.Controls.Add(this.btnUnselectLevel);
			this.pnlPreferences.Controls.Add(this.chbUseStorageTreeAsLevels);
			this.pnlPreferences.Controls.Add(this.chbUseTreeAsDepartment);
			this.pnlPreferences.Controls.Add(this.chbProductParameterAsSelectable);
			this.pnlPreferences.Controls.Add(this.chbUseBatchAsProduct);
			this.pnlPreferences.Controls.Add(this.cmbBatchProductType);
			this.pnlPreferences.Controls.Add(this.lblProductImportRequestType);
			this.pnlPreferences.Controls.Add(this.cmbProductImportRequestType);
			this.pnlPreferences.Controls.Add(this.txbProductImportRequestValue);
			this.pnlPreferences.Controls.Add(this.lblCatalogueNumber);
			this.pnlPreferences.Controls.Add(this.cmbCatalogueNumber);
			this.pnlPreferences.Controls.Add(this.lblNameFrom);
			this.pnlPreferences.Controls.Add(this.cmbNameFrom);
			this.pnlPreferences.Controls.Add(this.lblDescriptionFrom);
			this.pnlPreferences.Controls.Add(this.cmbDescriptionFrom);
			this.pnlPreferences.Controls.Add(this.lblEnhancedDescriptionFrom);
			this.pnlPreferences.Controls.Add(this.cmbEnhancedDescriptionFrom);
			this.pnlPreferences.Controls.Add(this.chbUseCountMinusReceivedOrders);
			this.pnlPreferences.Controls.Add(this.chbUseCountMinusReservation);
			this.pnlPreferences.Controls.Add(this.chbUseNotNegativeCount);
			this.pnlPreferences.Controls.Add(this.cbPriceWithVat);
			this.pnlPreferences.Controls.Add(this.chbImportWithSelectedLanguague);
			this.pnlPreferences.Controls.Add(this.cmbImportWithSelectedLanguague);
			this.pnlPreferences.Controls.Add(this.gbSale);
			this.pnlPreferences.Controls.Add(this.lblSale);
			this.pnlPreferences.Controls.Add(this.avleMeasureUnitNameForSale);
			this.pnlPreferences.Controls.Add(this.avleMeasureUnitNameForSalePrice);
			this.pnlPreferences.Controls.Add(this.lblPreferSale);
			this.pnlPreferences.Controls.Add(this.rbPreferSale);
			this.pnlPreferences.Controls.Add(this.rbPreferSalePrice);
			this.pnlPreferences.Controls.Add(this.grbObjednavky);
			this.pnlPreferences.Controls.Add(this.lblPostageAsOrderItem);
			this.pnlPreferences.Controls.Add(this.cmbPostageAsOrderItem);
			this.pnlPreferences.Controls.Add(this.lblLike1);
			this.pnlPreferences.Controls.Add(this.txbPostageAsOrderItemText);
			this.pnlPreferences.Controls.Add(this.txbPostageAsOrderItemVatRate);
			this.pnlPreferences.Controls.Add(this.lblPackingAsOrderItem);
			this.pnlPreferences.Controls.Add(this.cmbPackingAsOrderItem);
			this.pnlPreferences.Controls.Add(this.lblLike2);
			this.pnlPreferences.Controls.Add(this.txbPackingAsOrderItemText);
			this.pnlPreferences.Controls.Add(this.txbPackingAsOrderItemVatRate);
			this.pnlPreferences.Controls.Add(this.lblPaymentAsOrderItem);
			this.pnlPreferences.Controls.Add(this.cmbPaymentAsOrderItem);
			this.pnlPreferences.Controls.Add(this.lblLike3);
			this.pnlPreferences.Controls.Add(this.txbPaymentAsOrderItemText);
			this.pnlPreferences.Controls.Add(this.txbPaymentAsOrderItemVatRate);
			this.pnlPreferences.Controls.Add(this.cbChargesWithVat);
			this.pnlPreferences.Controls.Add(this.lbOrderDateTimeIgnoreTo);
			this.pnlPreferences.Controls.Add(this.dtpOrderDateTimeIgnoreTo);
			this.pnlPreferences.Controls.Add(this.checkOmitOrdersWithoutAddress);
			this.pnlPreferences.Controls.Add(this.checkOmitOrdersWithoutItems);
			this.pnlPreferences.Controls.Add(this.lblOmitOrdersWithoutItems);
			this.pnlPreferences.Controls.Add(this.avOrderCommentFormator);
			this.pnlPreferences.Controls.Add(this.bInsertComment);
			this.pnlPreferences.Controls.Add(this.avOrderTextFormator);
			this.pnlPreferences.Controls.Add(this.bInsertText);
			this.pnlPreferences.Controls.Add(this.avleSettlingExtraPayCodes);
			this.pnlPreferences.Controls.Add(this.avleAuthorExtraPayCodes);
			this.pnlPreferences.Controls.Add(this.chbIsExtraPayWithVat);
			this.pnlPreferences.Controls.Add(this.grbZakaznici);
			this.pnlPreferences.Controls.Add(this.lblAddress);
			this.pnlPreferences.Controls.Add(this.cmbAddress);
			this.pnlPreferences.Controls.Add(this.chbSurnameToCompaneyName);
			this.pnlPreferences.Controls.Add(this.chbUnregisteredToAddressbook);
			this.pnlPreferences.Controls.Add(this.grbPokrocileVolby);
			this.pnlPreferences.Controls.Add(this.cbLogService);
			this.pnlPreferences.AutoScroll = true;
			this.pnlPreferences.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPreferences.Name = "pnlPreferences";
			this.pnlPreferences.TabIndex = 0;
			// 
			// tpPreferenceSettings .. tpHistory
			// 
			this.tpPreferenceSettings.Controls.Add(this.pnlPreferences);
			this.tpMappingVatRates.Controls.Add(this.dgvVatRates);
			this.tpMappingVatRates.Controls.Add(this.lblVatRateMappingInfo);
			this.tpMappingPriceLists.Controls.Add(this.dgvPriceLists);
			this.tpMappingPriceLists.Controls.Add(this.lblPricelistMappingInfo);
			this.tpMappingCountries.Controls.Add(this.dgvCountries);
			this.tpMappingCountries.Controls.Add(this.lblCountryMappingInfo);
			this.tpMappingPayments.Controls.Add(this.dgvPayments);
			this.tpMappingPayments.Controls.Add(this.lblPaymentMappingInfo);
			this.tpImportExportSettings.Controls.Add(this.tbcImportSettings);
			this.tpHistory.Controls.Add(this.logProtocolExplorer1);
			this.tpPreferenceSettings.Name = "tpPreferenceSettings";
			this.tpPreferenceSettings.UseVisualStyleBackColor = true;
			this.tpMappingVatRates.Name = "tpMappingVatRates";
			this.tpMappingVatRates.UseVisualStyleBackColor = true;
			this.tpMappingPriceLists.Name = "tpMappingPriceLists";
			this.tpMappingPriceLists.UseVisualStyleBackColor = true;
			this.tpMappingCountries.Name = "tpMappingCountries";
			this.tpMappingCountries.UseVisualStyleBackColor = true;
			this.tpMappingPayments.Name = "tpMappingPayments";
			this.tpMappingPayments.UseVisualStyleBackColor = true;
			this.tpImportExportSettings.Name = "tpImportExportSettings";
			this.tpImportExportSettings.UseVisualStyleBackColor = true;
			this.tpHistory.Name = "tpHistory";
			this.tpHistory.UseVisualStyleBackColor = true;
			// 
			// tbcImportSettings
			// 
			this.tbcImportSettings.Controls.Add(this.tbpImportSettingsCatalogue);
			this.tbcImportSettings.Controls.Add(this.tbpImportSettingsCustomer);
			this.tbcImportSettings.Controls.Add(this.tbpImportSettingsOrders);
			this.tbcImportSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbcImportSettings.Name = "tbcImportSettings";
			this.tbcImportSettings.SelectedIndex = 0;
			this.tbcImportSettings.TabIndex = 0;
			// 
			// logProtocolExplorer1
			// 
			this.logProtocolExplorer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logProtocolExplorer1.Name = "logProtocolExplorer1";
			this.logProtocolExplorer1.TabIndex = 0;
			// 
			// tcPohodaSettings
			// 
			this.tcPohodaSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tcPohodaSettings.Controls.Add(this.tpPreferenceSettings);
			this.tcPohodaSettings.Controls.Add(this.tpMappingVatRates);
			this.tcPohodaSettings.Controls.Add(this.tpMappingPriceLists);
			this.tcPohodaSettings.Controls.Add(this.tpMappingCountries);
			this.tcPohodaSettings.Controls.Add(this.tpMappingPayments);
			this.tcPohodaSettings.Controls.Add(this.tpImportExportSettings);
			this.tcPohodaSettings.Controls.Add(this.tpHistory);
			this.tcPohodaSettings.Location = new System.Drawing.Point(14, 80);
			this.tcPohodaSettings.Name = "tcPohodaSettings";
			this.tcPohodaSettings.SelectedIndex = 0;
			this.tcPohodaSettings.Size = new System.Drawing.Size(1000, 640);
			this.tcPohodaSettings.TabIndex = 0;
			this.tcPohodaSettings.SelectedIndexChanged += new System.EventHandler(this.tcPohodaSettings_SelectedIndexChanged);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnSaveChanges,
			this.tsbImport,
			this.tsbExport,
			this.tsbConvert});
			this.toolStrip1.Location = new System.Drawing.Point(0, 25);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.TabIndex = 1;
			this.btnSaveChanges.Image = global::Quaretix.InShop.Designer.Modules.PohodaConnectorModule.Properties.Resources.save;
			this.btnSaveChanges.Name = "btnSaveChanges";
			this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
			this.tsbImport.Name = "tsbImport";
			this.tsbImport.Click += new System.EventHandler(this.tsbImport_Click);
			this.tsbExport.Name = "tsbExport";
			this.tsbExport.Click += new System.EventHandler(this.tsbExport_Click);
			this.tsbConvert.Name = "tsbConvert";
			this.tsbConvert.Visible = false;
			this.tsbConvert.Click += new System.EventHandler(this.tsbConvert_Click);
			// 
			// tpHeadLine
			// 
			this.tpHeadLine.Dock = System.Windows.Forms.DockStyle.Top;
			this.tpHeadLine.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.tpHeadLine.ForeColor = System.Drawing.Color.White;
			this.tpHeadLine.Name = "tpHeadLine";
			this.tpHeadLine.Size = new System.Drawing.Size(1030, 25);
			this.tpHeadLine.TabIndex = 2;
			// 
			// lblTabDesc
			// 
			this.lblTabDesc.AutoSize = true;
			this.lblTabDesc.Location = new System.Drawing.Point(14, 58);
			this.lblTabDesc.Name = "lblTabDesc";
			this.lblTabDesc.TabIndex = 3;
			// 
			// ModuleControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.tcPohodaSettings);
			this.Controls.Add(this.lblTabDesc);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.tpHeadLine);
			this.helpProvider1.SetHelpKeyword(this, "pohodaKonektor\\GetStarted.html");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "ModuleControl";
			this.helpProvider1.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(1030, 740);
			this.Load += new System.EventHandler(this.ModuleControl_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlClientArea_Paint);

			((System.ComponentModel.ISupportInitialize)(this.dgvVatRates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvPriceLists)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvCountries)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvPayments)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tcPohodaSettings.ResumeLayout(false);
			this.pnlPreferences.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// The five AVGradientPanel fields are 22-pixel bold bands at x 6 that head the sections of
		/// pnlPreferences; none of them has a handler.
		/// </summary>
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grCommunication;
		private System.Windows.Forms.Label lblListAccountingUnit;
		private System.Windows.Forms.ComboBox cmbListAccountingUnit;
		private System.Windows.Forms.Button btnLoadListAccountingUnit;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox txbUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txbPassword;
		private System.Windows.Forms.Label lblExternalHomeCurrency;
		private System.Windows.Forms.TextBox txbExternalHomeCurrency;
		private System.Windows.Forms.Label lblConnectorAppFolder;
		/// <summary>
		/// This is the only text box with a Leave handler besides TextChanged, so it also reacts
		/// when focus moves away.
		/// </summary>
		private System.Windows.Forms.TextBox txtConnectorAppFolder;
		private System.Windows.Forms.Button btnConnectorAppFolder;
		private System.Windows.Forms.Label lblStylesheetTemplatesLocation;
		private System.Windows.Forms.TextBox txtStylesheetTemplatesLocation;
		private System.Windows.Forms.Button btnStylesheetBrowse;
		private System.Windows.Forms.Label lblImportSourceFileLocation;
		private System.Windows.Forms.TextBox txbImportSourceFileLocation;
		private System.Windows.Forms.Button btnImportSourceFileLocation;
		private System.Windows.Forms.Button btnChangeAppPath;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grbZbozi;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleNewLevelParentLevel;
		private System.Windows.Forms.Button btnSelectLevel;
		private System.Windows.Forms.Button btnUnselectLevel;
		private System.Windows.Forms.CheckBox chbUseStorageTreeAsLevels;
		private System.Windows.Forms.CheckBox chbUseTreeAsDepartment;
		private System.Windows.Forms.CheckBox chbProductParameterAsSelectable;
		private System.Windows.Forms.CheckBox chbUseBatchAsProduct;
		private System.Windows.Forms.ComboBox cmbBatchProductType;
		private System.Windows.Forms.Label lblProductImportRequestType;
		private System.Windows.Forms.ComboBox cmbProductImportRequestType;
		private System.Windows.Forms.TextBox txbProductImportRequestValue;
		private System.Windows.Forms.Label lblCatalogueNumber;
		private System.Windows.Forms.ComboBox cmbCatalogueNumber;
		private System.Windows.Forms.Label lblNameFrom;
		private System.Windows.Forms.ComboBox cmbNameFrom;
		private System.Windows.Forms.Label lblDescriptionFrom;
		private System.Windows.Forms.ComboBox cmbDescriptionFrom;
		private System.Windows.Forms.Label lblEnhancedDescriptionFrom;
		private System.Windows.Forms.ComboBox cmbEnhancedDescriptionFrom;
		private System.Windows.Forms.CheckBox chbUseCountMinusReceivedOrders;
		private System.Windows.Forms.CheckBox chbUseCountMinusReservation;
		private System.Windows.Forms.CheckBox chbUseNotNegativeCount;
		private System.Windows.Forms.CheckBox cbPriceWithVat;
		private System.Windows.Forms.CheckBox chbImportWithSelectedLanguague;
		/// <summary>
		/// Handles both SelectedIndexChanged and Click, so its Click handler runs even when the
		/// selection does not change.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbImportWithSelectedLanguague;
		/// <summary>
		/// Drawn only 4 pixels high at y 633, between the count options and the sale fields.
		/// </summary>
		private System.Windows.Forms.GroupBox gbSale;
		private System.Windows.Forms.Label lblSale;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleMeasureUnitNameForSale;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleMeasureUnitNameForSalePrice;
		private System.Windows.Forms.Label lblPreferSale;
		/// <summary>
		/// These are the only two radio buttons in pnlPreferences, so they form one exclusive
		/// group: checking one unchecks the other, and both CheckedChanged handlers run.
		/// </summary>
		private System.Windows.Forms.RadioButton rbPreferSale;
		private System.Windows.Forms.RadioButton rbPreferSalePrice;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grbObjednavky;
		private System.Windows.Forms.Label lblPostageAsOrderItem;
		private System.Windows.Forms.ComboBox cmbPostageAsOrderItem;
		/// <summary>
		/// Each charge row (postage, packing, payment) is a combo at x 270, a 40-pixel label at
		/// 428, a text box at 476 and a 50-pixel rate box at 684.
		/// </summary>
		private System.Windows.Forms.Label lblLike1;
		private System.Windows.Forms.TextBox txbPostageAsOrderItemText;
		private System.Windows.Forms.TextBox txbPostageAsOrderItemVatRate;
		private System.Windows.Forms.Label lblPackingAsOrderItem;
		private System.Windows.Forms.ComboBox cmbPackingAsOrderItem;
		private System.Windows.Forms.Label lblLike2;
		private System.Windows.Forms.TextBox txbPackingAsOrderItemText;
		private System.Windows.Forms.TextBox txbPackingAsOrderItemVatRate;
		private System.Windows.Forms.Label lblPaymentAsOrderItem;
		private System.Windows.Forms.ComboBox cmbPaymentAsOrderItem;
		private System.Windows.Forms.Label lblLike3;
		private System.Windows.Forms.TextBox txbPaymentAsOrderItemText;
		private System.Windows.Forms.TextBox txbPaymentAsOrderItemVatRate;
		private System.Windows.Forms.CheckBox cbChargesWithVat;
		private System.Windows.Forms.Label lbOrderDateTimeIgnoreTo;
		private System.Windows.Forms.DateTimePicker dtpOrderDateTimeIgnoreTo;
		private System.Windows.Forms.CheckBox checkOmitOrdersWithoutAddress;
		private System.Windows.Forms.CheckBox checkOmitOrdersWithoutItems;
		private System.Windows.Forms.Label lblOmitOrdersWithoutItems;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avOrderCommentFormator;
		private System.Windows.Forms.Button bInsertComment;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avOrderTextFormator;
		private System.Windows.Forms.Button bInsertText;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleSettlingExtraPayCodes;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleAuthorExtraPayCodes;
		private System.Windows.Forms.CheckBox chbIsExtraPayWithVat;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grbZakaznici;
		private System.Windows.Forms.Label lblAddress;
		private System.Windows.Forms.ComboBox cmbAddress;
		private System.Windows.Forms.CheckBox chbSurnameToCompaneyName;
		private System.Windows.Forms.CheckBox chbUnregisteredToAddressbook;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grbPokrocileVolby;
		private System.Windows.Forms.CheckBox cbLogService;
		/// <summary>
		/// Users cannot add or delete rows in any of the four grids, and the columns fill the
		/// width. The name column is read-only while the map column is editable. Each grid is
		/// docked Fill and added before its 50-pixel RichTextBox docked Top; docking handles the
		/// later-added box first, so the box takes the top strip and the grid fills the rest.
		/// </summary>
		private System.Windows.Forms.DataGridView dgvVatRates;
		private System.Windows.Forms.RichTextBox lblVatRateMappingInfo;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnVatRate;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnMapVatRate;
		private System.Windows.Forms.DataGridView dgvPriceLists;
		private System.Windows.Forms.RichTextBox lblPricelistMappingInfo;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnPriceListName;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnPriceListMap;
		/// <summary>
		/// This check box column makes the price-list grid the only one with three columns; each
		/// grid has its own CellPainting handler.
		/// </summary>
		private System.Windows.Forms.DataGridViewCheckBoxColumn columnPriceWithVat;
		private System.Windows.Forms.DataGridView dgvCountries;
		private System.Windows.Forms.RichTextBox lblCountryMappingInfo;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnCountryName;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnCountryMap;
		private System.Windows.Forms.DataGridView dgvPayments;
		private System.Windows.Forms.RichTextBox lblPaymentMappingInfo;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnPaymentName;
		private System.Windows.Forms.DataGridViewTextBoxColumn columnPaymentMap;
		private System.Windows.Forms.TabPage tbpImportSettingsCatalogue;
		/// <summary>
		/// Each of the three trees fills its tab above a reset button docked Bottom, and all three
		/// raise ValueChanged into stw_ValueChanged.
		/// </summary>
		private Quaretix.InShop.Designer.GUI.Components.DropDownTreeView stwCatalogue;
		private System.Windows.Forms.Button btnCatalogueSchemaReset;
		private System.Windows.Forms.TabPage tbpImportSettingsCustomer;
		private Quaretix.InShop.Designer.GUI.Components.DropDownTreeView stwCustomer;
		private System.Windows.Forms.Button btnCustomerSchemaReset;
		private System.Windows.Forms.TabPage tbpImportSettingsOrders;
		private Quaretix.InShop.Designer.GUI.Components.DropDownTreeView stwOrders;
		private System.Windows.Forms.Button btnOrderSchemaReset;
		private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpHeadLine;
		private System.Windows.Forms.Label lblTabDesc;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btnSaveChanges;
		private System.Windows.Forms.ToolStripButton tsbImport;
		private System.Windows.Forms.ToolStripButton tsbExport;
		/// <summary>
		/// Hidden by Visible = false although its Click is wired.
		/// </summary>
		private System.Windows.Forms.ToolStripButton tsbConvert;
		/// <summary>
		/// Anchored to all four edges at 14,80 with a size of 1000 by 640 inside the 1030 by 740
		/// control. It therefore resizes with the control while keeping 16 pixels to the right and
		/// 20 below.
		/// </summary>
		private System.Windows.Forms.TabControl tcPohodaSettings;
		private System.Windows.Forms.TabPage tpPreferenceSettings;
		private System.Windows.Forms.TabPage tpMappingVatRates;
		private System.Windows.Forms.TabPage tpMappingPriceLists;
		private System.Windows.Forms.TabPage tpMappingCountries;
		private System.Windows.Forms.TabPage tpMappingPayments;
		private System.Windows.Forms.TabPage tpImportExportSettings;
		private System.Windows.Forms.TabPage tpHistory;
		/// <summary>
		/// AutoScroll matters here: the last row, cbLogService, ends at y 1256 + 23 = 1279, well
		/// beyond the 640-pixel tab control, so the panel scrolls.
		/// </summary>
		private System.Windows.Forms.Panel pnlPreferences;
		private System.Windows.Forms.TabControl tbcImportSettings;
		private Quaretix.InShop.Designer.GUI.Components.LogProtocolExplorer logProtocolExplorer1;
		/// <summary>
		/// Assigns the control a help keyword shown as a Topic, with ShowHelp enabled.
		/// </summary>
		private System.Windows.Forms.HelpProvider helpProvider1;
	}
}

