#pragma warning disable 1591

namespace Quaretix.InShop.Designer.Modules
{
    partial class DeliveryTimeSettingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.checkUseValueForForbidden = new System.Windows.Forms.CheckBox();
            this.checkUseValueForHidden = new System.Windows.Forms.CheckBox();
            this.checkUseValueForSaleForbidden = new System.Windows.Forms.CheckBox();
            this.gbInStoreMode = new System.Windows.Forms.GroupBox();
            this.checkAutoOutOfSale = new System.Windows.Forms.CheckBox();
            this.lblNextSupplyPlusDays = new System.Windows.Forms.Label();
            this.numNextSupplyPlusDays = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.numMinAmountInStore = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.numValueForNotInStore = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.numValueForInStore = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.checkAutoNotInStore = new System.Windows.Forms.CheckBox();
            this.checkUseNextSupply = new System.Windows.Forms.CheckBox();
            this.lblMinAmountInStore = new System.Windows.Forms.Label();
            this.comboInStoreDetection = new System.Windows.Forms.ComboBox();
            this.lblInStoreDetection = new System.Windows.Forms.Label();
            this.rbModeInStore = new System.Windows.Forms.RadioButton();
            this.lblInStoreMode = new System.Windows.Forms.Label();
            this.rbModeNotInStore = new System.Windows.Forms.RadioButton();
            this.rbModeAlways = new System.Windows.Forms.RadioButton();
            this.lblInStoreDetectionDescription = new System.Windows.Forms.Label();
            this.lblDays = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnReset = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.numValueForSaleForbidden = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.numValueForHidden = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.numValueForForbidden = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.panel2 = new System.Windows.Forms.Panel();
            this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.chkPresetDelivery = new System.Windows.Forms.CheckBox();
            this.cePresetdelivery = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.gbInStoreMode.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkUseValueForForbidden
            // 
            this.checkUseValueForForbidden.AutoSize = true;
            this.checkUseValueForForbidden.Location = new System.Drawing.Point(37, 9);
            this.checkUseValueForForbidden.Name = "checkUseValueForForbidden";
            this.checkUseValueForForbidden.Size = new System.Drawing.Size(314, 17);
            this.checkUseValueForForbidden.TabIndex = 0;
            this.checkUseValueForForbidden.Text = "U zboží s příznakem \"Zakázáno zobrazení\" použít hodnotu:";
            this.checkUseValueForForbidden.UseVisualStyleBackColor = true;
            this.checkUseValueForForbidden.Visible = false;
            // 
            // checkUseValueForHidden
            // 
            this.checkUseValueForHidden.AutoSize = true;
            this.checkUseValueForHidden.Location = new System.Drawing.Point(37, 35);
            this.checkUseValueForHidden.Name = "checkUseValueForHidden";
            this.checkUseValueForHidden.Size = new System.Drawing.Size(246, 17);
            this.checkUseValueForHidden.TabIndex = 2;
            this.checkUseValueForHidden.Text = "U zboží s příznakem \"Skryto\" použít hodnotu:";
            this.checkUseValueForHidden.UseVisualStyleBackColor = true;
            // 
            // checkUseValueForSaleForbidden
            // 
            this.checkUseValueForSaleForbidden.AutoSize = true;
            this.checkUseValueForSaleForbidden.Location = new System.Drawing.Point(37, 58);
            this.checkUseValueForSaleForbidden.Name = "checkUseValueForSaleForbidden";
            this.checkUseValueForSaleForbidden.Size = new System.Drawing.Size(290, 17);
            this.checkUseValueForSaleForbidden.TabIndex = 4;
            this.checkUseValueForSaleForbidden.Text = "U zboží s příznakem \"Zakázán prodej\" použít hodnotu:";
            this.checkUseValueForSaleForbidden.UseVisualStyleBackColor = true;
            // 
            // gbInStoreMode
            // 
            this.gbInStoreMode.Controls.Add(this.checkAutoOutOfSale);
            this.gbInStoreMode.Controls.Add(this.lblNextSupplyPlusDays);
            this.gbInStoreMode.Controls.Add(this.numNextSupplyPlusDays);
            this.gbInStoreMode.Controls.Add(this.numMinAmountInStore);
            this.gbInStoreMode.Controls.Add(this.numValueForNotInStore);
            this.gbInStoreMode.Controls.Add(this.numValueForInStore);
            this.gbInStoreMode.Controls.Add(this.checkAutoNotInStore);
            this.gbInStoreMode.Controls.Add(this.checkUseNextSupply);
            this.gbInStoreMode.Controls.Add(this.lblMinAmountInStore);
            this.gbInStoreMode.Controls.Add(this.comboInStoreDetection);
            this.gbInStoreMode.Controls.Add(this.lblInStoreDetection);
            this.gbInStoreMode.Controls.Add(this.rbModeInStore);
            this.gbInStoreMode.Controls.Add(this.lblInStoreMode);
            this.gbInStoreMode.Controls.Add(this.rbModeNotInStore);
            this.gbInStoreMode.Controls.Add(this.rbModeAlways);
            this.gbInStoreMode.Controls.Add(this.lblInStoreDetectionDescription);
            this.gbInStoreMode.Location = new System.Drawing.Point(23, 91);
            this.gbInStoreMode.Name = "gbInStoreMode";
            this.gbInStoreMode.Size = new System.Drawing.Size(518, 315);
            this.gbInStoreMode.TabIndex = 7;
            this.gbInStoreMode.TabStop = false;
            this.gbInStoreMode.Text = "Podle stavu skladu";
            // 
            // checkAutoOutOfSale
            // 
            this.checkAutoOutOfSale.AutoSize = true;
            this.checkAutoOutOfSale.Location = new System.Drawing.Point(30, 262);
            this.checkAutoOutOfSale.Name = "checkAutoOutOfSale";
            this.checkAutoOutOfSale.Size = new System.Drawing.Size(426, 17);
            this.checkAutoOutOfSale.TabIndex = 15;
            this.checkAutoOutOfSale.Text = "Automaticky nastavit \"Nedostupno\" u zboží s příznakem \"Výprodej\", není-l" +
    "i skladem";
            this.checkAutoOutOfSale.UseVisualStyleBackColor = true;
            // 
            // lblNextSupplyPlusDays
            // 
            this.lblNextSupplyPlusDays.AutoSize = true;
            this.lblNextSupplyPlusDays.Location = new System.Drawing.Point(51, 234);
            this.lblNextSupplyPlusDays.Name = "lblNextSupplyPlusDays";
            this.lblNextSupplyPlusDays.Size = new System.Drawing.Size(178, 13);
            this.lblNextSupplyPlusDays.TabIndex = 14;
            this.lblNextSupplyPlusDays.Text = "K datumu příští dodávky přidat dny:";
            // 
            // numNextSupplyPlusDays
            // 
            this.numNextSupplyPlusDays.AutoUpdateInterval = 1500;
            this.numNextSupplyPlusDays.AutoUpdateValue = false;
            this.numNextSupplyPlusDays.CurrencyFormat = "{0}";
            this.numNextSupplyPlusDays.ForeColor = System.Drawing.SystemColors.GrayText;
            this.numNextSupplyPlusDays.IgnoreDecimalSeparator = false;
            this.numNextSupplyPlusDays.Location = new System.Drawing.Point(415, 231);
            this.numNextSupplyPlusDays.MaxLength = 20;
            this.numNextSupplyPlusDays.MinusValueEnabled = false;
            this.numNextSupplyPlusDays.Name = "numNextSupplyPlusDays";
            this.numNextSupplyPlusDays.NullString = "(nezadáno)";
            this.numNextSupplyPlusDays.NumberFormat = "#,##0.00";
            this.numNextSupplyPlusDays.Size = new System.Drawing.Size(71, 20);
            this.numNextSupplyPlusDays.TabIndex = 12;
            this.numNextSupplyPlusDays.Text = "(nezadáno)  ";
            this.numNextSupplyPlusDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numNextSupplyPlusDays.TruncateNumberFormat = "#,##0.";
            this.numNextSupplyPlusDays.Value = -2147483648;
            // 
            // numMinAmountInStore
            // 
            this.numMinAmountInStore.AutoUpdateInterval = 1500;
            this.numMinAmountInStore.AutoUpdateValue = false;
            this.numMinAmountInStore.CurrencyFormat = "{0}";
            this.numMinAmountInStore.ForeColor = System.Drawing.SystemColors.GrayText;
            this.numMinAmountInStore.IgnoreDecimalSeparator = false;
            this.numMinAmountInStore.Location = new System.Drawing.Point(415, 187);
            this.numMinAmountInStore.MaxLength = 20;
            this.numMinAmountInStore.MinusValueEnabled = false;
            this.numMinAmountInStore.Name = "numMinAmountInStore";
            this.numMinAmountInStore.NullString = "(nezadáno)";
            this.numMinAmountInStore.NumberFormat = "#,##0.00";
            this.numMinAmountInStore.Size = new System.Drawing.Size(71, 20);
            this.numMinAmountInStore.TabIndex = 12;
            this.numMinAmountInStore.Text = "(nezadáno)  ";
            this.numMinAmountInStore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numMinAmountInStore.TruncateNumberFormat = "#,##0.";
            this.numMinAmountInStore.Value = -2147483648;
            // 
            // numValueForNotInStore
            // 
            this.numValueForNotInStore.AutoUpdateInterval = 1500;
            this.numValueForNotInStore.AutoUpdateValue = false;
            this.numValueForNotInStore.CurrencyFormat = "{0}";
            this.numValueForNotInStore.ForeColor = System.Drawing.SystemColors.GrayText;
            this.numValueForNotInStore.IgnoreDecimalSeparator = false;
            this.numValueForNotInStore.Location = new System.Drawing.Point(415, 101);
            this.numValueForNotInStore.MaxLength = 20;
            this.numValueForNotInStore.MinusValueEnabled = true;
            this.numValueForNotInStore.Name = "numValueForNotInStore";
            this.numValueForNotInStore.NullString = "(nezadáno)";
            this.numValueForNotInStore.NumberFormat = "#,##0.00";
            this.numValueForNotInStore.Size = new System.Drawing.Size(71, 20);
            this.numValueForNotInStore.TabIndex = 12;
            this.numValueForNotInStore.Text = "(nezadáno)  ";
            this.numValueForNotInStore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numValueForNotInStore.TruncateNumberFormat = "#,##0.";
            this.numValueForNotInStore.Value = -2147483648;
            // 
            // numValueForInStore
            // 
            this.numValueForInStore.AutoUpdateInterval = 1500;
            this.numValueForInStore.AutoUpdateValue = false;
            this.numValueForInStore.CurrencyFormat = "{0}";
            this.numValueForInStore.ForeColor = System.Drawing.SystemColors.GrayText;
            this.numValueForInStore.IgnoreDecimalSeparator = false;
            this.numValueForInStore.Location = new System.Drawing.Point(415, 76);
            this.numValueForInStore.MaxLength = 20;
            this.numValueForInStore.MinusValueEnabled = true;
            this.numValueForInStore.Name = "numValueForInStore";
            this.numValueForInStore.NullString = "(nezadáno)";
            this.numValueForInStore.NumberFormat = "#,##0.00";
            this.numValueForInStore.Size = new System.Drawing.Size(71, 20);
            this.numValueForInStore.TabIndex = 12;
            this.numValueForInStore.Text = "(nezadáno)  ";
            this.numValueForInStore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numValueForInStore.TruncateNumberFormat = "#,##0.";
            this.numValueForInStore.Value = -2147483648;
            // 
            // checkAutoNotInStore
            // 
            this.checkAutoNotInStore.AutoSize = true;
            this.checkAutoNotInStore.Location = new System.Drawing.Point(30, 288);
            this.checkAutoNotInStore.Name = "checkAutoNotInStore";
            this.checkAutoNotInStore.Size = new System.Drawing.Size(386, 17);
            this.checkAutoNotInStore.TabIndex = 12;
            this.checkAutoNotInStore.Text = "Automaticky zapnout příznak \"Není na skladě\" u zboží, které není skladem";
            this.checkAutoNotInStore.UseVisualStyleBackColor = true;
            // 
            // checkUseNextSupply
            // 
            this.checkUseNextSupply.AutoSize = true;
            this.checkUseNextSupply.Location = new System.Drawing.Point(30, 216);
            this.checkUseNextSupply.Name = "checkUseNextSupply";
            this.checkUseNextSupply.Size = new System.Drawing.Size(308, 17);
            this.checkUseNextSupply.TabIndex = 12;
            this.checkUseNextSupply.Text = "Používat \"datum příští dodávky\", když není zboží skladem";
            this.checkUseNextSupply.UseVisualStyleBackColor = true;
            // 
            // lblMinAmountInStore
            // 
            this.lblMinAmountInStore.AutoSize = true;
            this.lblMinAmountInStore.Location = new System.Drawing.Point(53, 190);
            this.lblMinAmountInStore.Name = "lblMinAmountInStore";
            this.lblMinAmountInStore.Size = new System.Drawing.Size(306, 13);
            this.lblMinAmountInStore.TabIndex = 8;
            this.lblMinAmountInStore.Text = "Minimální množství (násobek min. množství na kartě produktu):";
            // 
            // comboInStoreDetection
            // 
            this.comboInStoreDetection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInStoreDetection.FormattingEnabled = true;
            this.comboInStoreDetection.Items.AddRange(new object[] {
            "DetectionByFlag",
            "DetectionByAmountInStore",
            "DetectionCombine"});
            this.comboInStoreDetection.Location = new System.Drawing.Point(207, 134);
            this.comboInStoreDetection.Name = "comboInStoreDetection";
            this.comboInStoreDetection.Size = new System.Drawing.Size(279, 21);
            this.comboInStoreDetection.TabIndex = 7;
            this.comboInStoreDetection.SelectedIndexChanged += new System.EventHandler(this.comboInStoreDetection_SelectedIndexChanged);
            // 
            // lblInStoreDetection
            // 
            this.lblInStoreDetection.AutoSize = true;
            this.lblInStoreDetection.Location = new System.Drawing.Point(27, 137);
            this.lblInStoreDetection.Name = "lblInStoreDetection";
            this.lblInStoreDetection.Size = new System.Drawing.Size(163, 13);
            this.lblInStoreDetection.TabIndex = 6;
            this.lblInStoreDetection.Text = "Zda je zboží skladem určit podle:";
            // 
            // rbModeInStore
            // 
            this.rbModeInStore.AutoSize = true;
            this.rbModeInStore.Location = new System.Drawing.Point(24, 102);
            this.rbModeInStore.Name = "rbModeInStore";
            this.rbModeInStore.Size = new System.Drawing.Size(301, 17);
            this.rbModeInStore.TabIndex = 3;
            this.rbModeInStore.TabStop = true;
            this.rbModeInStore.Text = "Není-li zboží skladem, vždy nastavit pevnou dobu dodání:";
            this.rbModeInStore.UseVisualStyleBackColor = true;
            this.rbModeInStore.CheckedChanged += new System.EventHandler(this.rbModeAlways_CheckedChanged);
            // 
            // lblInStoreMode
            // 
            this.lblInStoreMode.AutoSize = true;
            this.lblInStoreMode.Location = new System.Drawing.Point(14, 31);
            this.lblInStoreMode.Name = "lblInStoreMode";
            this.lblInStoreMode.Size = new System.Drawing.Size(281, 13);
            this.lblInStoreMode.TabIndex = 2;
            this.lblInStoreMode.Text = "Zvolte, za jakých okolností nastavit pevnou dobu dodání.";
            // 
            // rbModeNotInStore
            // 
            this.rbModeNotInStore.AutoSize = true;
            this.rbModeNotInStore.Location = new System.Drawing.Point(24, 79);
            this.rbModeNotInStore.Name = "rbModeNotInStore";
            this.rbModeNotInStore.Size = new System.Drawing.Size(185, 17);
            this.rbModeNotInStore.TabIndex = 1;
            this.rbModeNotInStore.TabStop = true;
            this.rbModeNotInStore.Text = "Je-li zboží skladem, vždy nastavit:";
            this.rbModeNotInStore.UseVisualStyleBackColor = true;
            this.rbModeNotInStore.CheckedChanged += new System.EventHandler(this.rbModeAlways_CheckedChanged);
            // 
            // rbModeAlways
            // 
            this.rbModeAlways.AutoSize = true;
            this.rbModeAlways.Location = new System.Drawing.Point(24, 56);
            this.rbModeAlways.Name = "rbModeAlways";
            this.rbModeAlways.Size = new System.Drawing.Size(268, 17);
            this.rbModeAlways.TabIndex = 0;
            this.rbModeAlways.TabStop = true;
            this.rbModeAlways.Text = "vždy ponechat dobu dodání nastavenou u výrobku";
            this.rbModeAlways.UseVisualStyleBackColor = true;
            this.rbModeAlways.CheckedChanged += new System.EventHandler(this.rbModeAlways_CheckedChanged);
            // 
            // lblInStoreDetectionDescription
            // 
            this.lblInStoreDetectionDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInStoreDetectionDescription.Location = new System.Drawing.Point(53, 157);
            this.lblInStoreDetectionDescription.Name = "lblInStoreDetectionDescription";
            this.lblInStoreDetectionDescription.Size = new System.Drawing.Size(433, 33);
            this.lblInStoreDetectionDescription.TabIndex = 13;
            this.lblInStoreDetectionDescription.Text = "label1";
            // 
            // lblDays
            // 
            this.lblDays.AutoSize = true;
            this.lblDays.Location = new System.Drawing.Point(462, 15);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(26, 13);
            this.lblDays.TabIndex = 8;
            this.lblDays.Text = "Dny";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(356, 9);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(452, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReset.Location = new System.Drawing.Point(27, 9);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(159, 23);
            this.btnReset.TabIndex = 13;
            this.btnReset.Text = "Nastavit výchozí hodnoty";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cePresetdelivery);
            this.panel1.Controls.Add(this.chkPresetDelivery);
            this.panel1.Controls.Add(this.numValueForSaleForbidden);
            this.panel1.Controls.Add(this.numValueForHidden);
            this.panel1.Controls.Add(this.gbInStoreMode);
            this.panel1.Controls.Add(this.checkUseValueForSaleForbidden);
            this.panel1.Controls.Add(this.checkUseValueForHidden);
            this.panel1.Controls.Add(this.checkUseValueForForbidden);
            this.panel1.Controls.Add(this.lblDays);
            this.panel1.Controls.Add(this.numValueForForbidden);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 73);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(566, 456);
            this.panel1.TabIndex = 14;
            // 
            // numValueForSaleForbidden
            // 
            this.numValueForSaleForbidden.AutoUpdateInterval = 1500;
            this.numValueForSaleForbidden.AutoUpdateValue = false;
            this.numValueForSaleForbidden.CurrencyFormat = "{0}";
            this.numValueForSaleForbidden.ForeColor = System.Drawing.SystemColors.GrayText;
            this.numValueForSaleForbidden.IgnoreDecimalSeparator = false;
            this.numValueForSaleForbidden.Location = new System.Drawing.Point(438, 56);
            this.numValueForSaleForbidden.MaxLength = 20;
            this.numValueForSaleForbidden.MinusValueEnabled = true;
            this.numValueForSaleForbidden.Name = "numValueForSaleForbidden";
            this.numValueForSaleForbidden.NullString = "(nezadáno)";
            this.numValueForSaleForbidden.NumberFormat = "#,##0.00";
            this.numValueForSaleForbidden.Size = new System.Drawing.Size(71, 20);
            this.numValueForSaleForbidden.TabIndex = 12;
            this.numValueForSaleForbidden.Text = "(nezadáno)  ";
            this.numValueForSaleForbidden.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numValueForSaleForbidden.TruncateNumberFormat = "#,##0.";
            this.numValueForSaleForbidden.Value = -2147483648;
            // 
            // numValueForHidden
            // 
            this.numValueForHidden.AutoUpdateInterval = 1500;
            this.numValueForHidden.AutoUpdateValue = false;
            this.numValueForHidden.CurrencyFormat = "{0}";
            this.numValueForHidden.ForeColor = System.Drawing.SystemColors.GrayText;
            this.numValueForHidden.IgnoreDecimalSeparator = false;
            this.numValueForHidden.Location = new System.Drawing.Point(438, 33);
            this.numValueForHidden.MaxLength = 20;
            this.numValueForHidden.MinusValueEnabled = true;
            this.numValueForHidden.Name = "numValueForHidden";
            this.numValueForHidden.NullString = "(nezadáno)";
            this.numValueForHidden.NumberFormat = "#,##0.00";
            this.numValueForHidden.Size = new System.Drawing.Size(71, 20);
            this.numValueForHidden.TabIndex = 12;
            this.numValueForHidden.Text = "(nezadáno)  ";
            this.numValueForHidden.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numValueForHidden.TruncateNumberFormat = "#,##0.";
            this.numValueForHidden.Value = -2147483648;
            // 
            // numValueForForbidden
            // 
            this.numValueForForbidden.AutoUpdateInterval = 1500;
            this.numValueForForbidden.AutoUpdateValue = false;
            this.numValueForForbidden.CurrencyFormat = "{0}";
            this.numValueForForbidden.ForeColor = System.Drawing.SystemColors.GrayText;
            this.numValueForForbidden.IgnoreDecimalSeparator = false;
            this.numValueForForbidden.Location = new System.Drawing.Point(438, 6);
            this.numValueForForbidden.MaxLength = 20;
            this.numValueForForbidden.MinusValueEnabled = true;
            this.numValueForForbidden.Name = "numValueForForbidden";
            this.numValueForForbidden.NullString = "(prázdná)";
            this.numValueForForbidden.NumberFormat = "#,##0.00";
            this.numValueForForbidden.Size = new System.Drawing.Size(71, 20);
            this.numValueForForbidden.TabIndex = 12;
            this.numValueForForbidden.Text = "(prázdná)  ";
            this.numValueForForbidden.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numValueForForbidden.TruncateNumberFormat = "#,##0.";
            this.numValueForForbidden.Value = -2147483648;
            this.numValueForForbidden.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnReset);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOk);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 529);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(566, 50);
            this.panel2.TabIndex = 15;
            // 
            // infoPanel1
            // 
            this.infoPanel1.AutoHide = false;
            this.infoPanel1.BackgroundImageEnabled = false;
            this.infoPanel1.DefaultParagraphBottomMargin = 5F;
            this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel1.HelpTopic = null;
            this.infoPanel1.LanguageManager = null;
            this.infoPanel1.Location = new System.Drawing.Point(0, 0);
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Owner = null;
            this.infoPanel1.ResourceManager = null;
            this.infoPanel1.ShowButtonContainer = this.panel1;
            this.infoPanel1.Size = new System.Drawing.Size(566, 73);
            this.infoPanel1.TabIndex = 16;
            // 
            // chkPresetDelivery
            // 
            this.chkPresetDelivery.AutoSize = true;
            this.chkPresetDelivery.Location = new System.Drawing.Point(40, 419);
            this.chkPresetDelivery.Name = "chkPresetDelivery";
            this.chkPresetDelivery.Size = new System.Drawing.Size(254, 17);
            this.chkPresetDelivery.TabIndex = 14;
            this.chkPresetDelivery.Text = "Nově přidaným výrobkům nastavit dobu dodání:";
            this.chkPresetDelivery.UseVisualStyleBackColor = true;
            // 
            // cePresetdelivery
            // 
            this.cePresetdelivery.AutoUpdateInterval = 1500;
            this.cePresetdelivery.AutoUpdateValue = false;
            this.cePresetdelivery.CurrencyFormat = "{0}";
            this.cePresetdelivery.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cePresetdelivery.IgnoreDecimalSeparator = false;
            this.cePresetdelivery.Location = new System.Drawing.Point(444, 414);
            this.cePresetdelivery.MaxLength = 20;
            this.cePresetdelivery.MinusValueEnabled = false;
            this.cePresetdelivery.Name = "cePresetdelivery";
            this.cePresetdelivery.NullString = "(nezadáno)";
            this.cePresetdelivery.NumberFormat = "#,##0.00";
            this.cePresetdelivery.Size = new System.Drawing.Size(71, 20);
            this.cePresetdelivery.TabIndex = 15;
            this.cePresetdelivery.Text = "(nezadáno)  ";
            this.cePresetdelivery.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cePresetdelivery.TruncateNumberFormat = "#,##0.";
            this.cePresetdelivery.Value = -2147483648;
            // 
            // DeliveryTimeSettingForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(566, 579);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.infoPanel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DeliveryTimeSettingForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Volba způsobu určení doby dodání";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DeliveryTimeSettingForm_FormClosed);
            this.Load += new System.EventHandler(this.DeliveryTimeSettingForm_Load);
            this.Shown += new System.EventHandler(this.DeliveryTimeSettingForm_Shown);
            this.gbInStoreMode.ResumeLayout(false);
            this.gbInStoreMode.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox checkUseValueForForbidden;
        private System.Windows.Forms.CheckBox checkUseValueForHidden;
        private System.Windows.Forms.CheckBox checkUseValueForSaleForbidden;
        private System.Windows.Forms.GroupBox gbInStoreMode;
        private System.Windows.Forms.Label lblMinAmountInStore;
        private System.Windows.Forms.ComboBox comboInStoreDetection;
        private System.Windows.Forms.Label lblInStoreDetection;
        private System.Windows.Forms.RadioButton rbModeInStore;
        private System.Windows.Forms.Label lblInStoreMode;
        private System.Windows.Forms.RadioButton rbModeNotInStore;
        private System.Windows.Forms.RadioButton rbModeAlways;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox checkUseNextSupply;
        private GUI.Components.CurrencyEdit numValueForForbidden;
        private GUI.Components.CurrencyEdit numValueForHidden;
        private GUI.Components.CurrencyEdit numValueForSaleForbidden;
        private GUI.Components.CurrencyEdit numNextSupplyPlusDays;
        private GUI.Components.CurrencyEdit numMinAmountInStore;
        private GUI.Components.CurrencyEdit numValueForNotInStore;
        private GUI.Components.CurrencyEdit numValueForInStore;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblInStoreDetectionDescription;
        private System.Windows.Forms.CheckBox checkAutoNotInStore;
        private System.Windows.Forms.CheckBox checkAutoOutOfSale;
        private System.Windows.Forms.Label lblNextSupplyPlusDays;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private GUI.Components.InfoPanel infoPanel1;
        private GUI.Components.CurrencyEdit cePresetdelivery;
        private System.Windows.Forms.CheckBox chkPresetDelivery;
    }
}
#pragma warning restore 1591
