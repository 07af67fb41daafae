namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.grCommunication = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.ulServer = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.tbServerName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.tbInstanceName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.ulLogin = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.rbWA = new System.Windows.Forms.RadioButton();
            this.rbSQL = new System.Windows.Forms.RadioButton();
            this.tbUID = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.tbPassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.ulStore = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.tbDatabase = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnFindJetsoftMoney = new System.Windows.Forms.Button();
            this.btnTestJetsoftMoney = new System.Windows.Forms.Button();
            this.lbZpristupneni = new System.Windows.Forms.Label();
            this.lbEShop = new System.Windows.Forms.Label();
            this.cmbAgenda = new System.Windows.Forms.ComboBox();
            this.grbObjednavky = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lbOrderDateTimeIgnoreTo = new System.Windows.Forms.Label();
            this.dtpOrderDateTimeIgnoreTo = new System.Windows.Forms.DateTimePicker();
            this.grbZbozi = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.avleNewLevelParentLevel = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnSelectLevel = new System.Windows.Forms.Button();
            this.btnUnselectLevel = new System.Windows.Forms.Button();
            this.cbPriceWithVat = new System.Windows.Forms.CheckBox();
            this.chbImageCategory = new System.Windows.Forms.CheckBox();
            this.lbFileDirectory = new System.Windows.Forms.Label();
            this.tbFileDirectory = new System.Windows.Forms.TextBox();
            this.chbImageProduct = new System.Windows.Forms.CheckBox();
            this.lbFileDirectory2 = new System.Windows.Forms.Label();
            this.tbFileDirectory2 = new System.Windows.Forms.TextBox();
            this.chbImageDBProduct = new System.Windows.Forms.CheckBox();
            this.chbPrioritizeImageFromDB = new System.Windows.Forms.CheckBox();
            this.ulFiles = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.chbAttachmentDBProduct = new System.Windows.Forms.CheckBox();
            this.lbFileDirectoryDB = new System.Windows.Forms.Label();
            this.tbFileDirectoryDB = new System.Windows.Forms.TextBox();
            this.grbZakaznici = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.grbPokrocileVolby = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.cbLogService = new System.Windows.Forms.CheckBox();
            this.lblVatRateMappingInfo = new System.Windows.Forms.RichTextBox();
            this.columnVatRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMapVatRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvVatRates = new System.Windows.Forms.DataGridView();
            this.tpMappingVatRates = new System.Windows.Forms.TabPage();
            this.lblPricelistMappingInfo = new System.Windows.Forms.RichTextBox();
            this.columnPriceListName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPriceListMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvPriceLists = new System.Windows.Forms.DataGridView();
            this.tpMappingPriceLists = new System.Windows.Forms.TabPage();
            this.lblCurrencyMappingInfo = new System.Windows.Forms.RichTextBox();
            this.columnCurrencyCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCurrencyMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvCurrencies = new System.Windows.Forms.DataGridView();
            this.tpMappingCurrencies = new System.Windows.Forms.TabPage();
            this.lblCountryMappingInfo = new System.Windows.Forms.RichTextBox();
            this.columnCountryName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCountryMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvCountries = new System.Windows.Forms.DataGridView();
            this.tpMappingCountries = new System.Windows.Forms.TabPage();
            this.lblDeliveryMappingInfo = new System.Windows.Forms.RichTextBox();
            this.columnInshopDeliveryMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMoneyS5DeliveryMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvDeliveryMethods = new System.Windows.Forms.DataGridView();
            this.tpMappingDeliveries = new System.Windows.Forms.TabPage();
            this.lblPaymentMappingInfo = new System.Windows.Forms.RichTextBox();
            this.columnInshopPaymentMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMoneyS5PaymentMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvPaymentMethods = new System.Windows.Forms.DataGridView();
            this.tpMapPayments = new System.Windows.Forms.TabPage();
            this.lblLanguagesMappingInfo = new System.Windows.Forms.RichTextBox();
            this.columnInshopLanguageMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMoneyS5LanguageMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvLanguages = new System.Windows.Forms.DataGridView();
            this.tpLanguages = new System.Windows.Forms.TabPage();
            this.stwCatalogue = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.btnCatalogueSchemaReset = new System.Windows.Forms.Button();
            this.tbpImportSettingsCatalogue = new System.Windows.Forms.TabPage();
            this.stwCustomer = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.btnCustomerSchemaReset = new System.Windows.Forms.Button();
            this.tbpImportSettingsCustomer = new System.Windows.Forms.TabPage();
            this.stwOrders = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.btnOrderSchemaReset = new System.Windows.Forms.Button();
            this.tbpImportSettingsOrders = new System.Windows.Forms.TabPage();
            this.stwOrdersExport = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.btnOrderExportSchemaReset = new System.Windows.Forms.Button();
            this.tbpExportSettingsOrders = new System.Windows.Forms.TabPage();
            this.tbcImportSettings = new System.Windows.Forms.TabControl();
            this.tbcExportSettings = new System.Windows.Forms.TabControl();
            this.tpImportSettings = new System.Windows.Forms.TabPage();
            this.tpExportSettings = new System.Windows.Forms.TabPage();
            this.logProtocolExplorer2 = new Quaretix.InShop.Designer.GUI.Components.LogProtocolExplorer();
            this.tpHistory = new System.Windows.Forms.TabPage();
            this.tpPreferenceSettings = new System.Windows.Forms.TabPage();
            this.tcMoneySettings = new System.Windows.Forms.TabControl();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.tsbImport = new System.Windows.Forms.ToolStripButton();
            this.tsbExport = new System.Windows.Forms.ToolStripButton();
            this.tsbConvert = new System.Windows.Forms.ToolStripButton();
            this.tsbSetupWizard = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tpHeadLine = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.warningControl = new Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.SetupWarning();
            this.SuspendLayout();
            // 
            // grCommunication
            // 
            this.grCommunication.Location = new System.Drawing.Point(12, 6);
            this.grCommunication.Size = new System.Drawing.Size(722, 18);
            this.grCommunication.BackColor = System.Drawing.Color.Transparent;
            this.grCommunication.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grCommunication.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grCommunication.DrawGradient = true;
            this.grCommunication.GradientAngle = 0F;
            this.grCommunication.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.grCommunication.Text = "Komunikace";
            this.grCommunication.Name = "grCommunication";
            // 
            // ulServer
            // 
            this.ulServer.Location = new System.Drawing.Point(20, 30);
            this.ulServer.Size = new System.Drawing.Size(700, 18);
            this.ulServer.Text = "Databázový server";
            this.ulServer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulServer.Name = "ulServer";
            // 
            // tbServerName
            // 
            this.tbServerName.Location = new System.Drawing.Point(140, 54);
            this.tbServerName.Size = new System.Drawing.Size(200, 20);
            this.tbServerName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbServerName.LabelSpacing = 8;
            this.tbServerName.LabelText = "Název serveru";
            this.tbServerName.Name = "tbServerName";
            this.tbServerName.TextChanged += new System.EventHandler(this.settings_Changed);
            // 
            // tbInstanceName
            // 
            this.tbInstanceName.Location = new System.Drawing.Point(480, 54);
            this.tbInstanceName.Size = new System.Drawing.Size(150, 20);
            this.tbInstanceName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbInstanceName.LabelSpacing = 8;
            this.tbInstanceName.LabelText = "Název instance";
            this.tbInstanceName.Name = "tbInstanceName";
            this.tbInstanceName.TextChanged += new System.EventHandler(this.settings_Changed);
            // 
            // ulLogin
            // 
            this.ulLogin.Location = new System.Drawing.Point(20, 84);
            this.ulLogin.Size = new System.Drawing.Size(700, 18);
            this.ulLogin.Text = "Přihlášení";
            this.ulLogin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulLogin.Name = "ulLogin";
            // 
            // rbWA
            // 
            this.rbWA.Location = new System.Drawing.Point(40, 108);
            this.rbWA.Size = new System.Drawing.Size(200, 17);
            this.rbWA.AutoSize = true;
            this.rbWA.Checked = true;
            this.rbWA.Text = "Ověření systému Windows";
            this.rbWA.UseVisualStyleBackColor = true;
            this.rbWA.Name = "rbWA";
            this.rbWA.CheckedChanged += new System.EventHandler(this.rbWA_CheckedChanged);
            // 
            // rbSQL
            // 
            this.rbSQL.Location = new System.Drawing.Point(40, 131);
            this.rbSQL.Size = new System.Drawing.Size(200, 17);
            this.rbSQL.AutoSize = true;
            this.rbSQL.Text = "Ověření SQL Serveru";
            this.rbSQL.UseVisualStyleBackColor = true;
            this.rbSQL.Name = "rbSQL";
            // 
            // tbUID
            // 
            this.tbUID.Location = new System.Drawing.Point(140, 154);
            this.tbUID.Size = new System.Drawing.Size(200, 20);
            this.tbUID.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbUID.LabelSpacing = 8;
            this.tbUID.LabelText = "Uživatel";
            this.tbUID.Enabled = false;
            this.tbUID.Name = "tbUID";
            this.tbUID.TextChanged += new System.EventHandler(this.settings_Changed);
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(140, 180);
            this.tbPassword.Size = new System.Drawing.Size(200, 20);
            this.tbPassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbPassword.LabelSpacing = 8;
            this.tbPassword.LabelText = "Heslo";
            this.tbPassword.Enabled = false;
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.TextChanged += new System.EventHandler(this.txbPassword_TextChanged);
            // 
            // ulStore
            // 
            this.ulStore.Location = new System.Drawing.Point(20, 210);
            this.ulStore.Size = new System.Drawing.Size(700, 18);
            this.ulStore.Text = "Účetní databáze";
            this.ulStore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulStore.Name = "ulStore";
            // 
            // tbDatabase
            // 
            this.tbDatabase.Location = new System.Drawing.Point(140, 234);
            this.tbDatabase.Size = new System.Drawing.Size(200, 20);
            this.tbDatabase.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbDatabase.LabelSpacing = 8;
            this.tbDatabase.LabelText = "Databáze";
            this.tbDatabase.Name = "tbDatabase";
            this.tbDatabase.TextChanged += new System.EventHandler(this.settings_Changed);
            // 
            // btnFindJetsoftMoney
            // 
            this.btnFindJetsoftMoney.Location = new System.Drawing.Point(350, 233);
            this.btnFindJetsoftMoney.Size = new System.Drawing.Size(100, 22);
            this.btnFindJetsoftMoney.Text = "Vyhledat";
            this.btnFindJetsoftMoney.UseVisualStyleBackColor = true;
            this.btnFindJetsoftMoney.Name = "btnFindJetsoftMoney";
            this.btnFindJetsoftMoney.Click += new System.EventHandler(this.btnFindJetsoftMoney_Click);
            // 
            // btnTestJetsoftMoney
            // 
            this.btnTestJetsoftMoney.Location = new System.Drawing.Point(460, 233);
            this.btnTestJetsoftMoney.Size = new System.Drawing.Size(150, 22);
            this.btnTestJetsoftMoney.Text = "Otestovat spojení";
            this.btnTestJetsoftMoney.UseVisualStyleBackColor = true;
            this.btnTestJetsoftMoney.Name = "btnTestJetsoftMoney";
            this.btnTestJetsoftMoney.Click += new System.EventHandler(this.btnTestJetsoftMoney_Click);
            // 
            // lbZpristupneni
            // 
            this.lbZpristupneni.Location = new System.Drawing.Point(20, 266);
            this.lbZpristupneni.Size = new System.Drawing.Size(150, 13);
            this.lbZpristupneni.AutoSize = true;
            this.lbZpristupneni.Text = "Zpřístupnění:";
            this.lbZpristupneni.Name = "lbZpristupneni";
            // 
            // lbEShop
            // 
            this.lbEShop.Location = new System.Drawing.Point(100, 266);
            this.lbEShop.Size = new System.Drawing.Size(150, 13);
            this.lbEShop.AutoSize = true;
            this.lbEShop.Text = "E-shop:";
            this.lbEShop.Name = "lbEShop";
            // 
            // cmbAgenda
            // 
            this.cmbAgenda.Location = new System.Drawing.Point(160, 262);
            this.cmbAgenda.Size = new System.Drawing.Size(300, 21);
            this.cmbAgenda.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAgenda.FormattingEnabled = true;
            this.cmbAgenda.Name = "cmbAgenda";
            this.cmbAgenda.SelectedIndexChanged += new System.EventHandler(this.cmbAgenda_SelectedIndexChanged);
            // 
            // grbObjednavky
            // 
            this.grbObjednavky.Location = new System.Drawing.Point(12, 296);
            this.grbObjednavky.Size = new System.Drawing.Size(722, 18);
            this.grbObjednavky.BackColor = System.Drawing.Color.Transparent;
            this.grbObjednavky.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grbObjednavky.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grbObjednavky.DrawGradient = true;
            this.grbObjednavky.GradientAngle = 0F;
            this.grbObjednavky.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.grbObjednavky.Text = "Objednávky";
            this.grbObjednavky.Name = "grbObjednavky";
            // 
            // lbOrderDateTimeIgnoreTo
            // 
            this.lbOrderDateTimeIgnoreTo.Location = new System.Drawing.Point(40, 324);
            this.lbOrderDateTimeIgnoreTo.Size = new System.Drawing.Size(220, 13);
            this.lbOrderDateTimeIgnoreTo.AutoSize = true;
            this.lbOrderDateTimeIgnoreTo.Text = "Neimportovat objednávky do data:";
            this.lbOrderDateTimeIgnoreTo.Name = "lbOrderDateTimeIgnoreTo";
            // 
            // dtpOrderDateTimeIgnoreTo
            // 
            this.dtpOrderDateTimeIgnoreTo.Location = new System.Drawing.Point(270, 320);
            this.dtpOrderDateTimeIgnoreTo.Size = new System.Drawing.Size(120, 20);
            this.dtpOrderDateTimeIgnoreTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpOrderDateTimeIgnoreTo.Name = "dtpOrderDateTimeIgnoreTo";
            this.dtpOrderDateTimeIgnoreTo.ValueChanged += new System.EventHandler(this.settings_Changed);
            // 
            // grbZbozi
            // 
            this.grbZbozi.Location = new System.Drawing.Point(12, 352);
            this.grbZbozi.Size = new System.Drawing.Size(722, 18);
            this.grbZbozi.BackColor = System.Drawing.Color.Transparent;
            this.grbZbozi.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grbZbozi.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grbZbozi.DrawGradient = true;
            this.grbZbozi.GradientAngle = 0F;
            this.grbZbozi.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.grbZbozi.Text = "Zboží";
            this.grbZbozi.Name = "grbZbozi";
            // 
            // avleNewLevelParentLevel
            // 
            this.avleNewLevelParentLevel.Location = new System.Drawing.Point(151, 378);
            this.avleNewLevelParentLevel.Size = new System.Drawing.Size(210, 20);
            this.avleNewLevelParentLevel.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avleNewLevelParentLevel.LabelSpacing = 8;
            this.avleNewLevelParentLevel.LabelText = "kategorie";
            this.avleNewLevelParentLevel.ReadOnly = true;
            this.avleNewLevelParentLevel.Name = "avleNewLevelParentLevel";
            this.avleNewLevelParentLevel.TextChanged += new System.EventHandler(this.avleNewLevelParentLevel_TextChanged);
            // 
            // btnSelectLevel
            // 
            this.btnSelectLevel.Location = new System.Drawing.Point(367, 377);
            this.btnSelectLevel.Size = new System.Drawing.Size(42, 22);
            this.btnSelectLevel.Text = "…";
            this.btnSelectLevel.UseVisualStyleBackColor = true;
            this.btnSelectLevel.Image = global::Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties.Resources.folder;
            this.btnSelectLevel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectLevel.Name = "btnSelectLevel";
            this.btnSelectLevel.Click += new System.EventHandler(this.btnSelectLevel_Click);
            // 
            // btnUnselectLevel
            // 
            this.btnUnselectLevel.Location = new System.Drawing.Point(413, 377);
            this.btnUnselectLevel.Size = new System.Drawing.Size(30, 22);
            this.btnUnselectLevel.Text = "X";
            this.btnUnselectLevel.UseVisualStyleBackColor = true;
            this.btnUnselectLevel.Enabled = false;
            this.btnUnselectLevel.Name = "btnUnselectLevel";
            this.btnUnselectLevel.Click += new System.EventHandler(this.btnUnselectLevel_Click);
            // 
            // cbPriceWithVat
            // 
            this.cbPriceWithVat.Location = new System.Drawing.Point(40, 406);
            this.cbPriceWithVat.Size = new System.Drawing.Size(400, 17);
            this.cbPriceWithVat.AutoSize = true;
            this.cbPriceWithVat.Text = "Ceny s DPH";
            this.cbPriceWithVat.UseVisualStyleBackColor = true;
            this.cbPriceWithVat.Name = "cbPriceWithVat";
            this.cbPriceWithVat.CheckedChanged += new System.EventHandler(this.cbPriceWithVat_CheckedChanged);
            // 
            // chbImageCategory
            // 
            this.chbImageCategory.Location = new System.Drawing.Point(40, 430);
            this.chbImageCategory.Size = new System.Drawing.Size(400, 17);
            this.chbImageCategory.AutoSize = true;
            this.chbImageCategory.Text = "Importovat obrázky kategorií";
            this.chbImageCategory.UseVisualStyleBackColor = true;
            this.chbImageCategory.Name = "chbImageCategory";
            this.chbImageCategory.CheckedChanged += new System.EventHandler(this.settings_Changed);
            // 
            // lbFileDirectory
            // 
            this.lbFileDirectory.Location = new System.Drawing.Point(60, 454);
            this.lbFileDirectory.Size = new System.Drawing.Size(150, 13);
            this.lbFileDirectory.AutoSize = true;
            this.lbFileDirectory.Text = "Složka souborů:";
            this.lbFileDirectory.Name = "lbFileDirectory";
            // 
            // tbFileDirectory
            // 
            this.tbFileDirectory.Location = new System.Drawing.Point(220, 451);
            this.tbFileDirectory.Size = new System.Drawing.Size(400, 20);
            this.tbFileDirectory.Name = "tbFileDirectory";
            this.tbFileDirectory.TextChanged += new System.EventHandler(this.settings_Changed);
            // 
            // chbImageProduct
            // 
            this.chbImageProduct.Location = new System.Drawing.Point(40, 478);
            this.chbImageProduct.Size = new System.Drawing.Size(400, 17);
            this.chbImageProduct.AutoSize = true;
            this.chbImageProduct.Text = "Importovat obrázky zboží";
            this.chbImageProduct.UseVisualStyleBackColor = true;
            this.chbImageProduct.Name = "chbImageProduct";
            this.chbImageProduct.CheckedChanged += new System.EventHandler(this.settings_Changed);
            // 
            // lbFileDirectory2
            // 
            this.lbFileDirectory2.Location = new System.Drawing.Point(60, 502);
            this.lbFileDirectory2.Size = new System.Drawing.Size(150, 13);
            this.lbFileDirectory2.AutoSize = true;
            this.lbFileDirectory2.Text = "Složka souborů:";
            this.lbFileDirectory2.Name = "lbFileDirectory2";
            // 
            // tbFileDirectory2
            // 
            this.tbFileDirectory2.Location = new System.Drawing.Point(220, 499);
            this.tbFileDirectory2.Size = new System.Drawing.Size(400, 20);
            this.tbFileDirectory2.Name = "tbFileDirectory2";
            this.tbFileDirectory2.TextChanged += new System.EventHandler(this.settings_Changed);
            // 
            // chbImageDBProduct
            // 
            this.chbImageDBProduct.Location = new System.Drawing.Point(40, 526);
            this.chbImageDBProduct.Size = new System.Drawing.Size(400, 17);
            this.chbImageDBProduct.AutoSize = true;
            this.chbImageDBProduct.Text = "Importovat obrázky zboží z databáze";
            this.chbImageDBProduct.UseVisualStyleBackColor = true;
            this.chbImageDBProduct.Name = "chbImageDBProduct";
            this.chbImageDBProduct.CheckedChanged += new System.EventHandler(this.settings_Changed);
            // 
            // chbPrioritizeImageFromDB
            // 
            this.chbPrioritizeImageFromDB.Location = new System.Drawing.Point(40, 550);
            this.chbPrioritizeImageFromDB.Size = new System.Drawing.Size(400, 17);
            this.chbPrioritizeImageFromDB.AutoSize = true;
            this.chbPrioritizeImageFromDB.Text = "Upřednostnit obrázky z databáze";
            this.chbPrioritizeImageFromDB.UseVisualStyleBackColor = true;
            this.chbPrioritizeImageFromDB.Name = "chbPrioritizeImageFromDB";
            this.chbPrioritizeImageFromDB.CheckedChanged += new System.EventHandler(this.settings_Changed);
            // 
            // ulFiles
            // 
            this.ulFiles.Location = new System.Drawing.Point(20, 578);
            this.ulFiles.Size = new System.Drawing.Size(700, 18);
            this.ulFiles.Text = "Přílohy";
            this.ulFiles.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulFiles.Name = "ulFiles";
            // 
            // chbAttachmentDBProduct
            // 
            this.chbAttachmentDBProduct.Location = new System.Drawing.Point(40, 602);
            this.chbAttachmentDBProduct.Size = new System.Drawing.Size(400, 17);
            this.chbAttachmentDBProduct.AutoSize = true;
            this.chbAttachmentDBProduct.Text = "Importovat přílohy zboží z databáze";
            this.chbAttachmentDBProduct.UseVisualStyleBackColor = true;
            this.chbAttachmentDBProduct.Name = "chbAttachmentDBProduct";
            this.chbAttachmentDBProduct.CheckedChanged += new System.EventHandler(this.settings_Changed);
            // 
            // lbFileDirectoryDB
            // 
            this.lbFileDirectoryDB.Location = new System.Drawing.Point(60, 626);
            this.lbFileDirectoryDB.Size = new System.Drawing.Size(150, 13);
            this.lbFileDirectoryDB.AutoSize = true;
            this.lbFileDirectoryDB.Text = "Složka souborů v databázi:";
            this.lbFileDirectoryDB.Name = "lbFileDirectoryDB";
            // 
            // tbFileDirectoryDB
            // 
            this.tbFileDirectoryDB.Location = new System.Drawing.Point(220, 623);
            this.tbFileDirectoryDB.Size = new System.Drawing.Size(400, 20);
            this.tbFileDirectoryDB.Name = "tbFileDirectoryDB";
            this.tbFileDirectoryDB.TextChanged += new System.EventHandler(this.settings_Changed);
            // 
            // grbZakaznici
            // 
            this.grbZakaznici.Location = new System.Drawing.Point(12, 656);
            this.grbZakaznici.Size = new System.Drawing.Size(722, 18);
            this.grbZakaznici.BackColor = System.Drawing.Color.Transparent;
            this.grbZakaznici.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grbZakaznici.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grbZakaznici.DrawGradient = true;
            this.grbZakaznici.GradientAngle = 0F;
            this.grbZakaznici.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.grbZakaznici.Text = "Zákazníci";
            this.grbZakaznici.Name = "grbZakaznici";
            // 
            // grbPokrocileVolby
            // 
            this.grbPokrocileVolby.Location = new System.Drawing.Point(12, 682);
            this.grbPokrocileVolby.Size = new System.Drawing.Size(722, 18);
            this.grbPokrocileVolby.BackColor = System.Drawing.Color.Transparent;
            this.grbPokrocileVolby.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grbPokrocileVolby.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grbPokrocileVolby.DrawGradient = true;
            this.grbPokrocileVolby.GradientAngle = 0F;
            this.grbPokrocileVolby.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.grbPokrocileVolby.Text = "Pokročilé volby";
            this.grbPokrocileVolby.Name = "grbPokrocileVolby";
            // 
            // cbLogService
            // 
            this.cbLogService.Location = new System.Drawing.Point(40, 708);
            this.cbLogService.Size = new System.Drawing.Size(400, 17);
            this.cbLogService.AutoSize = true;
            this.cbLogService.Text = "Zapisovat protokol komunikace";
            this.cbLogService.UseVisualStyleBackColor = true;
            this.cbLogService.Name = "cbLogService";
            this.cbLogService.CheckedChanged += new System.EventHandler(this.cbLogService_CheckedChanged);
            // 
            // lblVatRateMappingInfo
            // 
            this.lblVatRateMappingInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblVatRateMappingInfo.BackColor = System.Drawing.SystemColors.Control;
            this.lblVatRateMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblVatRateMappingInfo.ReadOnly = true;
            this.lblVatRateMappingInfo.Size = new System.Drawing.Size(748, 60);
            this.lblVatRateMappingInfo.Text = "";
            this.lblVatRateMappingInfo.Name = "lblVatRateMappingInfo";
            // 
            // columnVatRate
            // 
            this.columnVatRate.HeaderText = "Sazba DPH";
            this.columnVatRate.ReadOnly = true;
            this.columnVatRate.Width = 200;
            this.columnVatRate.Name = "columnVatRate";
            // 
            // columnMapVatRate
            // 
            this.columnMapVatRate.HeaderText = "Sazba DPH v účetnictví";
            this.columnMapVatRate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnMapVatRate.Name = "columnMapVatRate";
            // 
            // dgvVatRates
            // 
            this.dgvVatRates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvVatRates.AllowUserToAddRows = false;
            this.dgvVatRates.AllowUserToDeleteRows = false;
            this.dgvVatRates.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvVatRates.RowHeadersVisible = false;
            this.dgvVatRates.MultiSelect = false;
            this.dgvVatRates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVatRates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.columnVatRate, this.columnMapVatRate });
            this.dgvVatRates.Name = "dgvVatRates";
            this.dgvVatRates.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvVatRates.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            this.dgvVatRates.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvVatRates_CellPainting);
            // 
            // tpMappingVatRates
            // 
            this.tpMappingVatRates.Location = new System.Drawing.Point(4, 22);
            this.tpMappingVatRates.Size = new System.Drawing.Size(754, 776);
            this.tpMappingVatRates.Padding = new System.Windows.Forms.Padding(3);
            this.tpMappingVatRates.Text = "Sazby DPH";
            this.tpMappingVatRates.UseVisualStyleBackColor = true;
            this.tpMappingVatRates.Controls.Add(this.dgvVatRates);
            this.tpMappingVatRates.Controls.Add(this.lblVatRateMappingInfo);
            this.tpMappingVatRates.Name = "tpMappingVatRates";
            // 
            // lblPricelistMappingInfo
            // 
            this.lblPricelistMappingInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPricelistMappingInfo.BackColor = System.Drawing.SystemColors.Control;
            this.lblPricelistMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblPricelistMappingInfo.ReadOnly = true;
            this.lblPricelistMappingInfo.Size = new System.Drawing.Size(748, 60);
            this.lblPricelistMappingInfo.Text = "";
            this.lblPricelistMappingInfo.Name = "lblPricelistMappingInfo";
            // 
            // columnPriceListName
            // 
            this.columnPriceListName.HeaderText = "Ceník";
            this.columnPriceListName.ReadOnly = true;
            this.columnPriceListName.Width = 200;
            this.columnPriceListName.Name = "columnPriceListName";
            // 
            // columnPriceListMap
            // 
            this.columnPriceListMap.HeaderText = "Ceník v účetnictví";
            this.columnPriceListMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnPriceListMap.Name = "columnPriceListMap";
            // 
            // dgvPriceLists
            // 
            this.dgvPriceLists.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPriceLists.AllowUserToAddRows = false;
            this.dgvPriceLists.AllowUserToDeleteRows = false;
            this.dgvPriceLists.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvPriceLists.RowHeadersVisible = false;
            this.dgvPriceLists.MultiSelect = false;
            this.dgvPriceLists.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPriceLists.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.columnPriceListName, this.columnPriceListMap });
            this.dgvPriceLists.Name = "dgvPriceLists";
            this.dgvPriceLists.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvPriceLists.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            this.dgvPriceLists.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvPriceLists_CellPainting);
            // 
            // tpMappingPriceLists
            // 
            this.tpMappingPriceLists.Location = new System.Drawing.Point(4, 22);
            this.tpMappingPriceLists.Size = new System.Drawing.Size(754, 776);
            this.tpMappingPriceLists.Padding = new System.Windows.Forms.Padding(3);
            this.tpMappingPriceLists.Text = "Ceníky";
            this.tpMappingPriceLists.UseVisualStyleBackColor = true;
            this.tpMappingPriceLists.Controls.Add(this.dgvPriceLists);
            this.tpMappingPriceLists.Controls.Add(this.lblPricelistMappingInfo);
            this.tpMappingPriceLists.Name = "tpMappingPriceLists";
            // 
            // lblCurrencyMappingInfo
            // 
            this.lblCurrencyMappingInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCurrencyMappingInfo.BackColor = System.Drawing.SystemColors.Control;
            this.lblCurrencyMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblCurrencyMappingInfo.ReadOnly = true;
            this.lblCurrencyMappingInfo.Size = new System.Drawing.Size(748, 60);
            this.lblCurrencyMappingInfo.Text = "";
            this.lblCurrencyMappingInfo.Name = "lblCurrencyMappingInfo";
            // 
            // columnCurrencyCode
            // 
            this.columnCurrencyCode.HeaderText = "Měna";
            this.columnCurrencyCode.ReadOnly = true;
            this.columnCurrencyCode.Width = 200;
            this.columnCurrencyCode.Name = "columnCurrencyCode";
            // 
            // columnCurrencyMap
            // 
            this.columnCurrencyMap.HeaderText = "Měna v účetnictví";
            this.columnCurrencyMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnCurrencyMap.Name = "columnCurrencyMap";
            // 
            // dgvCurrencies
            // 
            this.dgvCurrencies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCurrencies.AllowUserToAddRows = false;
            this.dgvCurrencies.AllowUserToDeleteRows = false;
            this.dgvCurrencies.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvCurrencies.RowHeadersVisible = false;
            this.dgvCurrencies.MultiSelect = false;
            this.dgvCurrencies.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCurrencies.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.columnCurrencyCode, this.columnCurrencyMap });
            this.dgvCurrencies.Name = "dgvCurrencies";
            this.dgvCurrencies.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvCurrencies.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // tpMappingCurrencies
            // 
            this.tpMappingCurrencies.Location = new System.Drawing.Point(4, 22);
            this.tpMappingCurrencies.Size = new System.Drawing.Size(754, 776);
            this.tpMappingCurrencies.Padding = new System.Windows.Forms.Padding(3);
            this.tpMappingCurrencies.Text = "Měny";
            this.tpMappingCurrencies.UseVisualStyleBackColor = true;
            this.tpMappingCurrencies.Controls.Add(this.dgvCurrencies);
            this.tpMappingCurrencies.Controls.Add(this.lblCurrencyMappingInfo);
            this.tpMappingCurrencies.Name = "tpMappingCurrencies";
            // 
            // lblCountryMappingInfo
            // 
            this.lblCountryMappingInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCountryMappingInfo.BackColor = System.Drawing.SystemColors.Control;
            this.lblCountryMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblCountryMappingInfo.ReadOnly = true;
            this.lblCountryMappingInfo.Size = new System.Drawing.Size(748, 60);
            this.lblCountryMappingInfo.Text = "";
            this.lblCountryMappingInfo.Name = "lblCountryMappingInfo";
            // 
            // columnCountryName
            // 
            this.columnCountryName.HeaderText = "Země";
            this.columnCountryName.ReadOnly = true;
            this.columnCountryName.Width = 200;
            this.columnCountryName.Name = "columnCountryName";
            // 
            // columnCountryMap
            // 
            this.columnCountryMap.HeaderText = "Země v účetnictví";
            this.columnCountryMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnCountryMap.Name = "columnCountryMap";
            // 
            // dgvCountries
            // 
            this.dgvCountries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCountries.AllowUserToAddRows = false;
            this.dgvCountries.AllowUserToDeleteRows = false;
            this.dgvCountries.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvCountries.RowHeadersVisible = false;
            this.dgvCountries.MultiSelect = false;
            this.dgvCountries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCountries.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.columnCountryName, this.columnCountryMap });
            this.dgvCountries.Name = "dgvCountries";
            this.dgvCountries.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvCountries.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // tpMappingCountries
            // 
            this.tpMappingCountries.Location = new System.Drawing.Point(4, 22);
            this.tpMappingCountries.Size = new System.Drawing.Size(754, 776);
            this.tpMappingCountries.Padding = new System.Windows.Forms.Padding(3);
            this.tpMappingCountries.Text = "Země";
            this.tpMappingCountries.UseVisualStyleBackColor = true;
            this.tpMappingCountries.Controls.Add(this.dgvCountries);
            this.tpMappingCountries.Controls.Add(this.lblCountryMappingInfo);
            this.tpMappingCountries.Name = "tpMappingCountries";
            // 
            // lblDeliveryMappingInfo
            // 
            this.lblDeliveryMappingInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDeliveryMappingInfo.BackColor = System.Drawing.SystemColors.Control;
            this.lblDeliveryMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblDeliveryMappingInfo.ReadOnly = true;
            this.lblDeliveryMappingInfo.Size = new System.Drawing.Size(748, 60);
            this.lblDeliveryMappingInfo.Text = "";
            this.lblDeliveryMappingInfo.Name = "lblDeliveryMappingInfo";
            // 
            // columnInshopDeliveryMap
            // 
            this.columnInshopDeliveryMap.HeaderText = "Způsob dopravy v obchodě";
            this.columnInshopDeliveryMap.ReadOnly = true;
            this.columnInshopDeliveryMap.Width = 200;
            this.columnInshopDeliveryMap.Name = "columnInshopDeliveryMap";
            // 
            // columnMoneyS5DeliveryMap
            // 
            this.columnMoneyS5DeliveryMap.HeaderText = "Způsob dopravy v účetnictví";
            this.columnMoneyS5DeliveryMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnMoneyS5DeliveryMap.Name = "columnMoneyS5DeliveryMap";
            // 
            // dgvDeliveryMethods
            // 
            this.dgvDeliveryMethods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDeliveryMethods.AllowUserToAddRows = false;
            this.dgvDeliveryMethods.AllowUserToDeleteRows = false;
            this.dgvDeliveryMethods.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvDeliveryMethods.RowHeadersVisible = false;
            this.dgvDeliveryMethods.MultiSelect = false;
            this.dgvDeliveryMethods.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDeliveryMethods.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.columnInshopDeliveryMap, this.columnMoneyS5DeliveryMap });
            this.dgvDeliveryMethods.Name = "dgvDeliveryMethods";
            this.dgvDeliveryMethods.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvDeliveryMethods.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // tpMappingDeliveries
            // 
            this.tpMappingDeliveries.Location = new System.Drawing.Point(4, 22);
            this.tpMappingDeliveries.Size = new System.Drawing.Size(754, 776);
            this.tpMappingDeliveries.Padding = new System.Windows.Forms.Padding(3);
            this.tpMappingDeliveries.Text = "Způsoby dopravy";
            this.tpMappingDeliveries.UseVisualStyleBackColor = true;
            this.tpMappingDeliveries.Controls.Add(this.dgvDeliveryMethods);
            this.tpMappingDeliveries.Controls.Add(this.lblDeliveryMappingInfo);
            this.tpMappingDeliveries.Name = "tpMappingDeliveries";
            // 
            // lblPaymentMappingInfo
            // 
            this.lblPaymentMappingInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPaymentMappingInfo.BackColor = System.Drawing.SystemColors.Control;
            this.lblPaymentMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblPaymentMappingInfo.ReadOnly = true;
            this.lblPaymentMappingInfo.Size = new System.Drawing.Size(748, 60);
            this.lblPaymentMappingInfo.Text = "";
            this.lblPaymentMappingInfo.Name = "lblPaymentMappingInfo";
            // 
            // columnInshopPaymentMap
            // 
            this.columnInshopPaymentMap.HeaderText = "Způsob platby v obchodě";
            this.columnInshopPaymentMap.ReadOnly = true;
            this.columnInshopPaymentMap.Width = 200;
            this.columnInshopPaymentMap.Name = "columnInshopPaymentMap";
            // 
            // columnMoneyS5PaymentMap
            // 
            this.columnMoneyS5PaymentMap.HeaderText = "Způsob platby v účetnictví";
            this.columnMoneyS5PaymentMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnMoneyS5PaymentMap.Name = "columnMoneyS5PaymentMap";
            // 
            // dgvPaymentMethods
            // 
            this.dgvPaymentMethods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPaymentMethods.AllowUserToAddRows = false;
            this.dgvPaymentMethods.AllowUserToDeleteRows = false;
            this.dgvPaymentMethods.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvPaymentMethods.RowHeadersVisible = false;
            this.dgvPaymentMethods.MultiSelect = false;
            this.dgvPaymentMethods.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPaymentMethods.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.columnInshopPaymentMap, this.columnMoneyS5PaymentMap });
            this.dgvPaymentMethods.Name = "dgvPaymentMethods";
            this.dgvPaymentMethods.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvPaymentMethods.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // tpMapPayments
            // 
            this.tpMapPayments.Location = new System.Drawing.Point(4, 22);
            this.tpMapPayments.Size = new System.Drawing.Size(754, 776);
            this.tpMapPayments.Padding = new System.Windows.Forms.Padding(3);
            this.tpMapPayments.Text = "Způsoby platby";
            this.tpMapPayments.UseVisualStyleBackColor = true;
            this.tpMapPayments.Controls.Add(this.dgvPaymentMethods);
            this.tpMapPayments.Controls.Add(this.lblPaymentMappingInfo);
            this.tpMapPayments.Name = "tpMapPayments";
            // 
            // lblLanguagesMappingInfo
            // 
            this.lblLanguagesMappingInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblLanguagesMappingInfo.BackColor = System.Drawing.SystemColors.Control;
            this.lblLanguagesMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblLanguagesMappingInfo.ReadOnly = true;
            this.lblLanguagesMappingInfo.Size = new System.Drawing.Size(748, 60);
            this.lblLanguagesMappingInfo.Text = "";
            this.lblLanguagesMappingInfo.Name = "lblLanguagesMappingInfo";
            // 
            // columnInshopLanguageMap
            // 
            this.columnInshopLanguageMap.HeaderText = "Jazyk v obchodě";
            this.columnInshopLanguageMap.ReadOnly = true;
            this.columnInshopLanguageMap.Width = 200;
            this.columnInshopLanguageMap.Name = "columnInshopLanguageMap";
            // 
            // columnMoneyS5LanguageMap
            // 
            this.columnMoneyS5LanguageMap.HeaderText = "Jazyk v účetnictví";
            this.columnMoneyS5LanguageMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnMoneyS5LanguageMap.Name = "columnMoneyS5LanguageMap";
            // 
            // dgvLanguages
            // 
            this.dgvLanguages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLanguages.AllowUserToAddRows = false;
            this.dgvLanguages.AllowUserToDeleteRows = false;
            this.dgvLanguages.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvLanguages.RowHeadersVisible = false;
            this.dgvLanguages.MultiSelect = false;
            this.dgvLanguages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLanguages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.columnInshopLanguageMap, this.columnMoneyS5LanguageMap });
            this.dgvLanguages.Name = "dgvLanguages";
            this.dgvLanguages.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvLanguages.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // tpLanguages
            // 
            this.tpLanguages.Location = new System.Drawing.Point(4, 22);
            this.tpLanguages.Size = new System.Drawing.Size(754, 776);
            this.tpLanguages.Padding = new System.Windows.Forms.Padding(3);
            this.tpLanguages.Text = "Jazyky";
            this.tpLanguages.UseVisualStyleBackColor = true;
            this.tpLanguages.Controls.Add(this.dgvLanguages);
            this.tpLanguages.Controls.Add(this.lblLanguagesMappingInfo);
            this.tpLanguages.Name = "tpLanguages";
            // 
            // stwCatalogue
            // 
            this.stwCatalogue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.stwCatalogue.Location = new System.Drawing.Point(6, 3);
            this.stwCatalogue.Size = new System.Drawing.Size(708, 690);
            this.stwCatalogue.Name = "stwCatalogue";
            this.stwCatalogue.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // btnCatalogueSchemaReset
            // 
            this.btnCatalogueSchemaReset.Location = new System.Drawing.Point(6, 700);
            this.btnCatalogueSchemaReset.Size = new System.Drawing.Size(160, 22);
            this.btnCatalogueSchemaReset.Text = "Obnovit výchozí schéma";
            this.btnCatalogueSchemaReset.UseVisualStyleBackColor = true;
            this.btnCatalogueSchemaReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCatalogueSchemaReset.Name = "btnCatalogueSchemaReset";
            this.btnCatalogueSchemaReset.Click += new System.EventHandler(this.btnCatalogueSchemaReset_Click);
            // 
            // tbpImportSettingsCatalogue
            // 
            this.tbpImportSettingsCatalogue.Location = new System.Drawing.Point(4, 22);
            this.tbpImportSettingsCatalogue.Size = new System.Drawing.Size(720, 730);
            this.tbpImportSettingsCatalogue.Text = "Zboží";
            this.tbpImportSettingsCatalogue.UseVisualStyleBackColor = true;
            this.tbpImportSettingsCatalogue.Controls.Add(this.btnCatalogueSchemaReset);
            this.tbpImportSettingsCatalogue.Controls.Add(this.stwCatalogue);
            this.tbpImportSettingsCatalogue.Name = "tbpImportSettingsCatalogue";
            // 
            // stwCustomer
            // 
            this.stwCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.stwCustomer.Location = new System.Drawing.Point(6, 3);
            this.stwCustomer.Size = new System.Drawing.Size(708, 690);
            this.stwCustomer.Name = "stwCustomer";
            this.stwCustomer.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // btnCustomerSchemaReset
            // 
            this.btnCustomerSchemaReset.Location = new System.Drawing.Point(6, 700);
            this.btnCustomerSchemaReset.Size = new System.Drawing.Size(160, 22);
            this.btnCustomerSchemaReset.Text = "Obnovit výchozí schéma";
            this.btnCustomerSchemaReset.UseVisualStyleBackColor = true;
            this.btnCustomerSchemaReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCustomerSchemaReset.Name = "btnCustomerSchemaReset";
            this.btnCustomerSchemaReset.Click += new System.EventHandler(this.btnCustomerSchemaReset_Click);
            // 
            // tbpImportSettingsCustomer
            // 
            this.tbpImportSettingsCustomer.Location = new System.Drawing.Point(4, 22);
            this.tbpImportSettingsCustomer.Size = new System.Drawing.Size(720, 730);
            this.tbpImportSettingsCustomer.Text = "Zákazníci";
            this.tbpImportSettingsCustomer.UseVisualStyleBackColor = true;
            this.tbpImportSettingsCustomer.Controls.Add(this.btnCustomerSchemaReset);
            this.tbpImportSettingsCustomer.Controls.Add(this.stwCustomer);
            this.tbpImportSettingsCustomer.Name = "tbpImportSettingsCustomer";
            // 
            // stwOrders
            // 
            this.stwOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.stwOrders.Location = new System.Drawing.Point(6, 3);
            this.stwOrders.Size = new System.Drawing.Size(708, 690);
            this.stwOrders.Name = "stwOrders";
            this.stwOrders.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // btnOrderSchemaReset
            // 
            this.btnOrderSchemaReset.Location = new System.Drawing.Point(6, 700);
            this.btnOrderSchemaReset.Size = new System.Drawing.Size(160, 22);
            this.btnOrderSchemaReset.Text = "Obnovit výchozí schéma";
            this.btnOrderSchemaReset.UseVisualStyleBackColor = true;
            this.btnOrderSchemaReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOrderSchemaReset.Name = "btnOrderSchemaReset";
            this.btnOrderSchemaReset.Click += new System.EventHandler(this.btnOrderSchemaReset_Click);
            // 
            // tbpImportSettingsOrders
            // 
            this.tbpImportSettingsOrders.Location = new System.Drawing.Point(4, 22);
            this.tbpImportSettingsOrders.Size = new System.Drawing.Size(720, 730);
            this.tbpImportSettingsOrders.Text = "Objednávky";
            this.tbpImportSettingsOrders.UseVisualStyleBackColor = true;
            this.tbpImportSettingsOrders.Controls.Add(this.btnOrderSchemaReset);
            this.tbpImportSettingsOrders.Controls.Add(this.stwOrders);
            this.tbpImportSettingsOrders.Name = "tbpImportSettingsOrders";
            // 
            // stwOrdersExport
            // 
            this.stwOrdersExport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.stwOrdersExport.Location = new System.Drawing.Point(6, 3);
            this.stwOrdersExport.Size = new System.Drawing.Size(708, 690);
            this.stwOrdersExport.Name = "stwOrdersExport";
            this.stwOrdersExport.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // btnOrderExportSchemaReset
            // 
            this.btnOrderExportSchemaReset.Location = new System.Drawing.Point(6, 700);
            this.btnOrderExportSchemaReset.Size = new System.Drawing.Size(160, 22);
            this.btnOrderExportSchemaReset.Text = "Obnovit výchozí schéma";
            this.btnOrderExportSchemaReset.UseVisualStyleBackColor = true;
            this.btnOrderExportSchemaReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOrderExportSchemaReset.Name = "btnOrderExportSchemaReset";
            this.btnOrderExportSchemaReset.Click += new System.EventHandler(this.btnOrderExportSchemaReset_Click);
            // 
            // tbpExportSettingsOrders
            // 
            this.tbpExportSettingsOrders.Location = new System.Drawing.Point(4, 22);
            this.tbpExportSettingsOrders.Size = new System.Drawing.Size(720, 730);
            this.tbpExportSettingsOrders.Text = "Objednávky";
            this.tbpExportSettingsOrders.UseVisualStyleBackColor = true;
            this.tbpExportSettingsOrders.Controls.Add(this.btnOrderExportSchemaReset);
            this.tbpExportSettingsOrders.Controls.Add(this.stwOrdersExport);
            this.tbpExportSettingsOrders.Name = "tbpExportSettingsOrders";
            // 
            // tbcImportSettings
            // 
            this.tbcImportSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcImportSettings.Controls.Add(this.tbpImportSettingsCatalogue);
            this.tbcImportSettings.Controls.Add(this.tbpImportSettingsCustomer);
            this.tbcImportSettings.Controls.Add(this.tbpImportSettingsOrders);
            this.tbcImportSettings.Name = "tbcImportSettings";
            // 
            // tbcExportSettings
            // 
            this.tbcExportSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcExportSettings.Controls.Add(this.tbpExportSettingsOrders);
            this.tbcExportSettings.Name = "tbcExportSettings";
            // 
            // tpImportSettings
            // 
            this.tpImportSettings.Location = new System.Drawing.Point(4, 22);
            this.tpImportSettings.Size = new System.Drawing.Size(754, 776);
            this.tpImportSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tpImportSettings.Text = "Nastavení importu a exportu";
            this.tpImportSettings.UseVisualStyleBackColor = true;
            this.tpImportSettings.Controls.Add(this.tbcImportSettings);
            this.tpImportSettings.Name = "tpImportSettings";
            // 
            // tpExportSettings
            // 
            this.tpExportSettings.Location = new System.Drawing.Point(4, 22);
            this.tpExportSettings.Size = new System.Drawing.Size(754, 776);
            this.tpExportSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tpExportSettings.Text = "Nastavení exportu";
            this.tpExportSettings.UseVisualStyleBackColor = true;
            this.tpExportSettings.Controls.Add(this.tbcExportSettings);
            this.tpExportSettings.Name = "tpExportSettings";
            // 
            // logProtocolExplorer2
            // 
            this.logProtocolExplorer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logProtocolExplorer2.OpenCurrentDay = true;
            this.logProtocolExplorer2.ShowLast = true;
            this.logProtocolExplorer2.YearLabel = "Rok {0}";
            this.logProtocolExplorer2.Name = "logProtocolExplorer2";
            // 
            // tpHistory
            // 
            this.tpHistory.Location = new System.Drawing.Point(4, 22);
            this.tpHistory.Size = new System.Drawing.Size(754, 776);
            this.tpHistory.Padding = new System.Windows.Forms.Padding(3);
            this.tpHistory.Text = "Historie";
            this.tpHistory.UseVisualStyleBackColor = true;
            this.tpHistory.Controls.Add(this.logProtocolExplorer2);
            this.tpHistory.Name = "tpHistory";
            // 
            // tpPreferenceSettings
            // 
            this.tpPreferenceSettings.Location = new System.Drawing.Point(4, 22);
            this.tpPreferenceSettings.Size = new System.Drawing.Size(754, 776);
            this.tpPreferenceSettings.AutoScroll = true;
            this.tpPreferenceSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tpPreferenceSettings.Text = "Předvolby";
            this.tpPreferenceSettings.UseVisualStyleBackColor = true;
            this.tpPreferenceSettings.Controls.Add(this.grCommunication);
            this.tpPreferenceSettings.Controls.Add(this.ulServer);
            this.tpPreferenceSettings.Controls.Add(this.tbServerName);
            this.tpPreferenceSettings.Controls.Add(this.tbInstanceName);
            this.tpPreferenceSettings.Controls.Add(this.ulLogin);
            this.tpPreferenceSettings.Controls.Add(this.rbWA);
            this.tpPreferenceSettings.Controls.Add(this.rbSQL);
            this.tpPreferenceSettings.Controls.Add(this.tbUID);
            this.tpPreferenceSettings.Controls.Add(this.tbPassword);
            this.tpPreferenceSettings.Controls.Add(this.ulStore);
            this.tpPreferenceSettings.Controls.Add(this.tbDatabase);
            this.tpPreferenceSettings.Controls.Add(this.btnFindJetsoftMoney);
            this.tpPreferenceSettings.Controls.Add(this.btnTestJetsoftMoney);
            this.tpPreferenceSettings.Controls.Add(this.lbZpristupneni);
            this.tpPreferenceSettings.Controls.Add(this.lbEShop);
            this.tpPreferenceSettings.Controls.Add(this.cmbAgenda);
            this.tpPreferenceSettings.Controls.Add(this.grbObjednavky);
            this.tpPreferenceSettings.Controls.Add(this.lbOrderDateTimeIgnoreTo);
            this.tpPreferenceSettings.Controls.Add(this.dtpOrderDateTimeIgnoreTo);
            this.tpPreferenceSettings.Controls.Add(this.grbZbozi);
            this.tpPreferenceSettings.Controls.Add(this.avleNewLevelParentLevel);
            this.tpPreferenceSettings.Controls.Add(this.btnSelectLevel);
            this.tpPreferenceSettings.Controls.Add(this.btnUnselectLevel);
            this.tpPreferenceSettings.Controls.Add(this.cbPriceWithVat);
            this.tpPreferenceSettings.Controls.Add(this.chbImageCategory);
            this.tpPreferenceSettings.Controls.Add(this.lbFileDirectory);
            this.tpPreferenceSettings.Controls.Add(this.tbFileDirectory);
            this.tpPreferenceSettings.Controls.Add(this.chbImageProduct);
            this.tpPreferenceSettings.Controls.Add(this.lbFileDirectory2);
            this.tpPreferenceSettings.Controls.Add(this.tbFileDirectory2);
            this.tpPreferenceSettings.Controls.Add(this.chbImageDBProduct);
            this.tpPreferenceSettings.Controls.Add(this.chbPrioritizeImageFromDB);
            this.tpPreferenceSettings.Controls.Add(this.ulFiles);
            this.tpPreferenceSettings.Controls.Add(this.chbAttachmentDBProduct);
            this.tpPreferenceSettings.Controls.Add(this.lbFileDirectoryDB);
            this.tpPreferenceSettings.Controls.Add(this.tbFileDirectoryDB);
            this.tpPreferenceSettings.Controls.Add(this.grbZakaznici);
            this.tpPreferenceSettings.Controls.Add(this.grbPokrocileVolby);
            this.tpPreferenceSettings.Controls.Add(this.cbLogService);
            this.tpPreferenceSettings.Name = "tpPreferenceSettings";
            // 
            // tcMoneySettings
            // 
            this.tcMoneySettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tcMoneySettings.Location = new System.Drawing.Point(14, 112);
            this.tcMoneySettings.Size = new System.Drawing.Size(762, 802);
            this.tcMoneySettings.SelectedIndex = 0;
            this.tcMoneySettings.Controls.Add(this.tpPreferenceSettings);
            this.tcMoneySettings.Controls.Add(this.tpMappingVatRates);
            this.tcMoneySettings.Controls.Add(this.tpMappingPriceLists);
            this.tcMoneySettings.Controls.Add(this.tpMappingCurrencies);
            this.tcMoneySettings.Controls.Add(this.tpMappingCountries);
            this.tcMoneySettings.Controls.Add(this.tpMappingDeliveries);
            this.tcMoneySettings.Controls.Add(this.tpMapPayments);
            this.tcMoneySettings.Controls.Add(this.tpLanguages);
            this.tcMoneySettings.Controls.Add(this.tpImportSettings);
            this.tcMoneySettings.Controls.Add(this.tpExportSettings);
            this.tcMoneySettings.Controls.Add(this.tpHistory);
            this.tcMoneySettings.Name = "tcMoneySettings";
            this.tcMoneySettings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnyKeyDown);
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.Image")));
            this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveChanges.Text = "&Save";
            this.btnSaveChanges.Enabled = false;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // tsbImport
            // 
            this.tsbImport.Image = null;
            this.tsbImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbImport.Text = "Import";
            this.tsbImport.Name = "tsbImport";
            this.tsbImport.Click += new System.EventHandler(this.tsbImport_Click);
            // 
            // tsbExport
            // 
            this.tsbExport.Image = null;
            this.tsbExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExport.Text = "Export";
            this.tsbExport.Name = "tsbExport";
            this.tsbExport.Click += new System.EventHandler(this.tsbExport_Click);
            // 
            // tsbConvert
            // 
            this.tsbConvert.Image = global::Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties.Resources.Convert;
            this.tsbConvert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbConvert.Text = "Přechod ze starého propojení";
            this.tsbConvert.Enabled = false;
            this.tsbConvert.Name = "tsbConvert";
            this.tsbConvert.Click += new System.EventHandler(this.tsbConvert_Click);
            // 
            // tsbSetupWizard
            // 
            this.tsbSetupWizard.Image = null;
            this.tsbSetupWizard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSetupWizard.Text = "Průvodce nastavením";
            this.tsbSetupWizard.Visible = false;
            this.tsbSetupWizard.Name = "tsbSetupWizard";
            this.tsbSetupWizard.Click += new System.EventHandler(this.tsbSetupWizard_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Size = new System.Drawing.Size(788, 25);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.btnSaveChanges, this.tsbImport, this.tsbExport, this.tsbConvert, this.tsbSetupWizard });
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnyKeyDown);
            // 
            // tpHeadLine
            // 
            this.tpHeadLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeadLine.Size = new System.Drawing.Size(788, 25);
            this.tpHeadLine.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeadLine.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpHeadLine.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeadLine.DrawBottomLine = true;
            this.tpHeadLine.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpHeadLine.ForeColor = System.Drawing.Color.White;
            this.tpHeadLine.Name = "tpHeadLine";
            // 
            // pbImage
            // 
            this.pbImage.Location = new System.Drawing.Point(14, 63);
            this.pbImage.Size = new System.Drawing.Size(32, 32);
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Image = global::Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties.Resources.money_32;
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbImage.TabStop = false;
            this.pbImage.Name = "pbImage";
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTabDesc.Location = new System.Drawing.Point(52, 63);
            this.lblTabDesc.Size = new System.Drawing.Size(733, 32);
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTabDesc.Text = "lblTabDesc";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTabDesc.Name = "lblTabDesc";
            // 
            // warningControl
            // 
            this.warningControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.warningControl.Location = new System.Drawing.Point(231, 53);
            this.warningControl.Size = new System.Drawing.Size(545, 53);
            this.warningControl.Visible = false;
            this.warningControl.Name = "warningControl";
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
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(788, 914);
            this.Load += new System.EventHandler(this.ModuleControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlClientArea_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grCommunication;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulServer;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit tbServerName;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit tbInstanceName;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulLogin;
        private System.Windows.Forms.RadioButton rbWA;
        private System.Windows.Forms.RadioButton rbSQL;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit tbUID;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit tbPassword;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulStore;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit tbDatabase;
        private System.Windows.Forms.Button btnFindJetsoftMoney;
        private System.Windows.Forms.Button btnTestJetsoftMoney;
        private System.Windows.Forms.Label lbZpristupneni;
        private System.Windows.Forms.Label lbEShop;
        private System.Windows.Forms.ComboBox cmbAgenda;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grbObjednavky;
        private System.Windows.Forms.Label lbOrderDateTimeIgnoreTo;
        private System.Windows.Forms.DateTimePicker dtpOrderDateTimeIgnoreTo;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grbZbozi;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleNewLevelParentLevel;
        private System.Windows.Forms.Button btnSelectLevel;
        private System.Windows.Forms.Button btnUnselectLevel;
        private System.Windows.Forms.CheckBox cbPriceWithVat;
        private System.Windows.Forms.CheckBox chbImageCategory;
        private System.Windows.Forms.Label lbFileDirectory;
        private System.Windows.Forms.TextBox tbFileDirectory;
        private System.Windows.Forms.CheckBox chbImageProduct;
        private System.Windows.Forms.Label lbFileDirectory2;
        private System.Windows.Forms.TextBox tbFileDirectory2;
        private System.Windows.Forms.CheckBox chbImageDBProduct;
        private System.Windows.Forms.CheckBox chbPrioritizeImageFromDB;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulFiles;
        private System.Windows.Forms.CheckBox chbAttachmentDBProduct;
        private System.Windows.Forms.Label lbFileDirectoryDB;
        private System.Windows.Forms.TextBox tbFileDirectoryDB;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grbZakaznici;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel grbPokrocileVolby;
        private System.Windows.Forms.CheckBox cbLogService;
        private System.Windows.Forms.RichTextBox lblVatRateMappingInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnVatRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnMapVatRate;
        private System.Windows.Forms.DataGridView dgvVatRates;
        private System.Windows.Forms.TabPage tpMappingVatRates;
        private System.Windows.Forms.RichTextBox lblPricelistMappingInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPriceListName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPriceListMap;
        private System.Windows.Forms.DataGridView dgvPriceLists;
        private System.Windows.Forms.TabPage tpMappingPriceLists;
        private System.Windows.Forms.RichTextBox lblCurrencyMappingInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCurrencyCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCurrencyMap;
        private System.Windows.Forms.DataGridView dgvCurrencies;
        private System.Windows.Forms.TabPage tpMappingCurrencies;
        private System.Windows.Forms.RichTextBox lblCountryMappingInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCountryName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCountryMap;
        private System.Windows.Forms.DataGridView dgvCountries;
        private System.Windows.Forms.TabPage tpMappingCountries;
        private System.Windows.Forms.RichTextBox lblDeliveryMappingInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnInshopDeliveryMap;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnMoneyS5DeliveryMap;
        private System.Windows.Forms.DataGridView dgvDeliveryMethods;
        private System.Windows.Forms.TabPage tpMappingDeliveries;
        private System.Windows.Forms.RichTextBox lblPaymentMappingInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnInshopPaymentMap;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnMoneyS5PaymentMap;
        private System.Windows.Forms.DataGridView dgvPaymentMethods;
        private System.Windows.Forms.TabPage tpMapPayments;
        private System.Windows.Forms.RichTextBox lblLanguagesMappingInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnInshopLanguageMap;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnMoneyS5LanguageMap;
        private System.Windows.Forms.DataGridView dgvLanguages;
        private System.Windows.Forms.TabPage tpLanguages;
        private Quaretix.InShop.Designer.GUI.Components.DropDownTreeView stwCatalogue;
        private System.Windows.Forms.Button btnCatalogueSchemaReset;
        private System.Windows.Forms.TabPage tbpImportSettingsCatalogue;
        private Quaretix.InShop.Designer.GUI.Components.DropDownTreeView stwCustomer;
        private System.Windows.Forms.Button btnCustomerSchemaReset;
        private System.Windows.Forms.TabPage tbpImportSettingsCustomer;
        private Quaretix.InShop.Designer.GUI.Components.DropDownTreeView stwOrders;
        private System.Windows.Forms.Button btnOrderSchemaReset;
        private System.Windows.Forms.TabPage tbpImportSettingsOrders;
        private Quaretix.InShop.Designer.GUI.Components.DropDownTreeView stwOrdersExport;
        private System.Windows.Forms.Button btnOrderExportSchemaReset;
        private System.Windows.Forms.TabPage tbpExportSettingsOrders;
        private System.Windows.Forms.TabControl tbcImportSettings;
        private System.Windows.Forms.TabControl tbcExportSettings;
        private System.Windows.Forms.TabPage tpImportSettings;
        private System.Windows.Forms.TabPage tpExportSettings;
        private Quaretix.InShop.Designer.GUI.Components.LogProtocolExplorer logProtocolExplorer2;
        private System.Windows.Forms.TabPage tpHistory;
        private System.Windows.Forms.TabPage tpPreferenceSettings;
        private System.Windows.Forms.TabControl tcMoneySettings;
        private System.Windows.Forms.ToolStripButton btnSaveChanges;
        private System.Windows.Forms.ToolStripButton tsbImport;
        private System.Windows.Forms.ToolStripButton tsbExport;
        private System.Windows.Forms.ToolStripButton tsbConvert;
        private System.Windows.Forms.ToolStripButton tsbSetupWizard;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpHeadLine;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.Label lblTabDesc;
        private Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.SetupWarning warningControl;
    }
}
