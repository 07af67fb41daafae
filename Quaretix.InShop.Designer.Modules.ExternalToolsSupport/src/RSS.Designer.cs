namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    partial class RSS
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
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbRSSEnabled = new System.Windows.Forms.CheckBox();
            this.pOpenSearch = new System.Windows.Forms.Panel();
            this.gbRSSItems = new System.Windows.Forms.GroupBox();
            this.cbbRSSLevel = new System.Windows.Forms.ComboBox();
            this.chbRSS_LevelEnabled = new System.Windows.Forms.CheckBox();
            this.cbFlagNewEnabled = new System.Windows.Forms.CheckBox();
            this.lProductCount = new System.Windows.Forms.Label();
            this.chbRSSThumbHeight = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.ceRSSCount = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.chbRSSThumbWidth = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lProductImageHeight = new System.Windows.Forms.Label();
            this.chbRSSDescrEnabled = new System.Windows.Forms.CheckBox();
            this.lProductImageWidth = new System.Windows.Forms.Label();
            this.chbRSSThumbEnabled = new System.Windows.Forms.CheckBox();
            this.lShopNameRSS = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lDomainRSS = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lRSSDescr = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txDescription = new System.Windows.Forms.RichTextBox();
            this.panel1.SuspendLayout();
            this.pOpenSearch.SuspendLayout();
            this.gbRSSItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.chbRSSEnabled);
            this.panel1.Controls.Add(this.pOpenSearch);
            this.panel1.Location = new System.Drawing.Point(3, 51);
            this.panel1.MinimumSize = new System.Drawing.Size(400, 375);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(734, 375);
            this.panel1.TabIndex = 27;
            // 
            // chbRSSEnabled
            // 
            this.chbRSSEnabled.AutoSize = true;
            this.chbRSSEnabled.Location = new System.Drawing.Point(7, 3);
            this.chbRSSEnabled.Name = "chbRSSEnabled";
            this.chbRSSEnabled.Size = new System.Drawing.Size(349, 17);
            this.chbRSSEnabled.TabIndex = 0;
            this.chbRSSEnabled.Text = "Umožnit zákazníkovi přidat prodejnu do vyhledávací lišty prohlížeče";
            this.chbRSSEnabled.UseVisualStyleBackColor = true;
            this.chbRSSEnabled.CheckedChanged += new System.EventHandler(this.chbOpenSearchEnabled_CheckedChanged);
            // 
            // pOpenSearch
            // 
            this.pOpenSearch.Controls.Add(this.gbRSSItems);
            this.pOpenSearch.Controls.Add(this.lShopNameRSS);
            this.pOpenSearch.Controls.Add(this.lDomainRSS);
            this.pOpenSearch.Controls.Add(this.lRSSDescr);
            this.pOpenSearch.Enabled = false;
            this.pOpenSearch.Location = new System.Drawing.Point(18, 26);
            this.pOpenSearch.Name = "pOpenSearch";
            this.pOpenSearch.Size = new System.Drawing.Size(704, 339);
            this.pOpenSearch.TabIndex = 1;
            // 
            // gbRSSItems
            // 
            this.gbRSSItems.Controls.Add(this.cbbRSSLevel);
            this.gbRSSItems.Controls.Add(this.chbRSS_LevelEnabled);
            this.gbRSSItems.Controls.Add(this.cbFlagNewEnabled);
            this.gbRSSItems.Controls.Add(this.lProductCount);
            this.gbRSSItems.Controls.Add(this.chbRSSThumbHeight);
            this.gbRSSItems.Controls.Add(this.ceRSSCount);
            this.gbRSSItems.Controls.Add(this.chbRSSThumbWidth);
            this.gbRSSItems.Controls.Add(this.lProductImageHeight);
            this.gbRSSItems.Controls.Add(this.chbRSSDescrEnabled);
            this.gbRSSItems.Controls.Add(this.lProductImageWidth);
            this.gbRSSItems.Controls.Add(this.chbRSSThumbEnabled);
            this.gbRSSItems.Location = new System.Drawing.Point(350, 10);
            this.gbRSSItems.Name = "gbRSSItems";
            this.gbRSSItems.Size = new System.Drawing.Size(338, 265);
            this.gbRSSItems.TabIndex = 27;
            this.gbRSSItems.TabStop = false;
            this.gbRSSItems.Text = "Zobrazované výrobky";
            // 
            // cbbRSSLevel
            // 
            this.cbbRSSLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbRSSLevel.Enabled = false;
            this.cbbRSSLevel.FormattingEnabled = true;
            this.cbbRSSLevel.Items.AddRange(new object[] {
            "Jen pro jednotlivá oddělení",
            "Jen pro oddělení a členění",
            "Jen pro oddělení a členění a kategorie první úrovně",
            "Pro všechny úrovně"});
            this.cbbRSSLevel.Location = new System.Drawing.Point(39, 49);
            this.cbbRSSLevel.Name = "cbbRSSLevel";
            this.cbbRSSLevel.Size = new System.Drawing.Size(250, 21);
            this.cbbRSSLevel.TabIndex = 24;
            this.cbbRSSLevel.SelectedIndexChanged += new System.EventHandler(this.cbbRSSLevel_SelectedIndexChanged);
            // 
            // chbRSS_LevelEnabled
            // 
            this.chbRSS_LevelEnabled.AutoSize = true;
            this.chbRSS_LevelEnabled.Location = new System.Drawing.Point(7, 26);
            this.chbRSS_LevelEnabled.Name = "chbRSS_LevelEnabled";
            this.chbRSS_LevelEnabled.Size = new System.Drawing.Size(314, 17);
            this.chbRSS_LevelEnabled.TabIndex = 23;
            this.chbRSS_LevelEnabled.TabStop = false;
            this.chbRSS_LevelEnabled.Text = "Umožnit vytvořit zvláštní RSS kanál jen pro vybranou úroveň";
            this.chbRSS_LevelEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chbRSS_LevelEnabled.UseVisualStyleBackColor = true;
            this.chbRSS_LevelEnabled.CheckedChanged += new System.EventHandler(this.chbRSS_LevelEnabled_CheckedChanged);
            // 
            // cbFlagNewEnabled
            // 
            this.cbFlagNewEnabled.AutoSize = true;
            this.cbFlagNewEnabled.Location = new System.Drawing.Point(9, 242);
            this.cbFlagNewEnabled.Name = "cbFlagNewEnabled";
            this.cbFlagNewEnabled.Size = new System.Drawing.Size(244, 17);
            this.cbFlagNewEnabled.TabIndex = 22;
            this.cbFlagNewEnabled.TabStop = false;
            this.cbFlagNewEnabled.Text = "Při výběru novinek aplikovat příznak Novinka";
            this.cbFlagNewEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbFlagNewEnabled.UseVisualStyleBackColor = true;
            this.cbFlagNewEnabled.CheckedChanged += new System.EventHandler(this.cbFlagNewEnabled_CheckedChanged);
            // 
            // lProductCount
            // 
            this.lProductCount.AutoSize = true;
            this.lProductCount.Location = new System.Drawing.Point(6, 87);
            this.lProductCount.Name = "lProductCount";
            this.lProductCount.Size = new System.Drawing.Size(151, 13);
            this.lProductCount.TabIndex = 6;
            this.lProductCount.Text = "Počet zobrazovaných výrobků";
            // 
            // chbRSSThumbHeight
            // 
            this.chbRSSThumbHeight.AcceptsReturn = true;
            this.chbRSSThumbHeight.CurrencyFormat = "{0} px";
            this.chbRSSThumbHeight.ForeColor = System.Drawing.SystemColors.GrayText;
            this.chbRSSThumbHeight.IgnoreDecimalSeparator = false;
            this.chbRSSThumbHeight.Location = new System.Drawing.Point(168, 189);
            this.chbRSSThumbHeight.MaxLength = 20;
            this.chbRSSThumbHeight.MinusValueEnabled = false;
            this.chbRSSThumbHeight.Name = "chbRSSThumbHeight";
            this.chbRSSThumbHeight.NullString = "(nezadáno)";
            this.chbRSSThumbHeight.NumberFormat = "#,##0";
            this.chbRSSThumbHeight.Size = new System.Drawing.Size(100, 20);
            this.chbRSSThumbHeight.TabIndex = 10;
            this.chbRSSThumbHeight.Text = "(nezadáno)       ";
            this.chbRSSThumbHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chbRSSThumbHeight.TruncateNumberFormat = "#,##0.";
            this.chbRSSThumbHeight.Value = -2147483648D;
            this.chbRSSThumbHeight.Leave += new System.EventHandler(this.chbOpenSearchThumbHeight_TextChanged);
            this.chbRSSThumbHeight.TextChanged += new System.EventHandler(this.chbOpenSearchThumbHeight_TextChanged);
            // 
            // ceRSSCount
            // 
            this.ceRSSCount.CurrencyFormat = "{0}";
            this.ceRSSCount.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceRSSCount.IgnoreDecimalSeparator = false;
            this.ceRSSCount.Location = new System.Drawing.Point(233, 84);
            this.ceRSSCount.MaxLength = 20;
            this.ceRSSCount.MinusValueEnabled = false;
            this.ceRSSCount.Name = "ceRSSCount";
            this.ceRSSCount.NullString = "(nezadáno)";
            this.ceRSSCount.NumberFormat = "#,##0";
            this.ceRSSCount.Size = new System.Drawing.Size(76, 20);
            this.ceRSSCount.TabIndex = 7;
            this.ceRSSCount.Text = "(nezadáno)   ";
            this.ceRSSCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceRSSCount.TruncateNumberFormat = "#,##0.";
            this.ceRSSCount.Value = -2147483648D;
            this.ceRSSCount.Leave += new System.EventHandler(this.currencyEdit3_TextChanged);
            this.ceRSSCount.TextChanged += new System.EventHandler(this.currencyEdit3_TextChanged);
            // 
            // chbRSSThumbWidth
            // 
            this.chbRSSThumbWidth.CurrencyFormat = "{0} px";
            this.chbRSSThumbWidth.ForeColor = System.Drawing.SystemColors.GrayText;
            this.chbRSSThumbWidth.IgnoreDecimalSeparator = false;
            this.chbRSSThumbWidth.Location = new System.Drawing.Point(168, 163);
            this.chbRSSThumbWidth.MaxLength = 20;
            this.chbRSSThumbWidth.MinusValueEnabled = false;
            this.chbRSSThumbWidth.Name = "chbRSSThumbWidth";
            this.chbRSSThumbWidth.NullString = "(nezadáno)";
            this.chbRSSThumbWidth.NumberFormat = "#,##0";
            this.chbRSSThumbWidth.Size = new System.Drawing.Size(100, 20);
            this.chbRSSThumbWidth.TabIndex = 9;
            this.chbRSSThumbWidth.Text = "(nezadáno)       ";
            this.chbRSSThumbWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chbRSSThumbWidth.TruncateNumberFormat = "#,##0.";
            this.chbRSSThumbWidth.Value = -2147483648D;
            this.chbRSSThumbWidth.Leave += new System.EventHandler(this.chbOpenSearchThumbWidth_TextChanged);
            this.chbRSSThumbWidth.TextChanged += new System.EventHandler(this.chbOpenSearchThumbWidth_TextChanged);
            // 
            // lProductImageHeight
            // 
            this.lProductImageHeight.AutoSize = true;
            this.lProductImageHeight.Location = new System.Drawing.Point(36, 192);
            this.lProductImageHeight.Name = "lProductImageHeight";
            this.lProductImageHeight.Size = new System.Drawing.Size(118, 13);
            this.lProductImageHeight.TabIndex = 20;
            this.lProductImageHeight.Text = "Výška náhledu výrobku";
            // 
            // chbRSSDescrEnabled
            // 
            this.chbRSSDescrEnabled.AutoSize = true;
            this.chbRSSDescrEnabled.Location = new System.Drawing.Point(7, 117);
            this.chbRSSDescrEnabled.Name = "chbRSSDescrEnabled";
            this.chbRSSDescrEnabled.Size = new System.Drawing.Size(159, 17);
            this.chbRSSDescrEnabled.TabIndex = 7;
            this.chbRSSDescrEnabled.Text = "Zobrazovat i zkrácený popis";
            this.chbRSSDescrEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chbRSSDescrEnabled.UseVisualStyleBackColor = true;
            this.chbRSSDescrEnabled.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // lProductImageWidth
            // 
            this.lProductImageWidth.AutoSize = true;
            this.lProductImageWidth.Location = new System.Drawing.Point(36, 167);
            this.lProductImageWidth.Name = "lProductImageWidth";
            this.lProductImageWidth.Size = new System.Drawing.Size(116, 13);
            this.lProductImageWidth.TabIndex = 21;
            this.lProductImageWidth.Text = "Šířka náhledu výrobku";
            // 
            // chbRSSThumbEnabled
            // 
            this.chbRSSThumbEnabled.AutoSize = true;
            this.chbRSSThumbEnabled.Location = new System.Drawing.Point(7, 140);
            this.chbRSSThumbEnabled.Name = "chbRSSThumbEnabled";
            this.chbRSSThumbEnabled.Size = new System.Drawing.Size(161, 17);
            this.chbRSSThumbEnabled.TabIndex = 8;
            this.chbRSSThumbEnabled.TabStop = false;
            this.chbRSSThumbEnabled.Text = "Zobrazovat i náhled výrobku";
            this.chbRSSThumbEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chbRSSThumbEnabled.UseVisualStyleBackColor = true;
            this.chbRSSThumbEnabled.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // lShopNameRSS
            // 
            this.lShopNameRSS.AcceptsReturn = true;
            this.lShopNameRSS.AcceptsTab = true;
            this.lShopNameRSS.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lShopNameRSS.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.lShopNameRSS.LabelSpacing = 8;
            this.lShopNameRSS.LabelText = "Název prodejny v liště";
            this.lShopNameRSS.Location = new System.Drawing.Point(3, 36);
            this.lShopNameRSS.Name = "lShopNameRSS";
            this.lShopNameRSS.Size = new System.Drawing.Size(217, 20);
            this.lShopNameRSS.TabIndex = 1;
            this.lShopNameRSS.TextChanged += new System.EventHandler(this.lShopNameOpenSearch_TextChanged);
            // 
            // lDomainRSS
            // 
            this.lDomainRSS.AcceptsReturn = true;
            this.lDomainRSS.AcceptsTab = true;
            this.lDomainRSS.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lDomainRSS.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.lDomainRSS.LabelSpacing = 8;
            this.lDomainRSS.LabelText = "Doména";
            this.lDomainRSS.Location = new System.Drawing.Point(3, 90);
            this.lDomainRSS.Name = "lDomainRSS";
            this.lDomainRSS.Size = new System.Drawing.Size(335, 20);
            this.lDomainRSS.TabIndex = 2;
            this.lDomainRSS.TextChanged += new System.EventHandler(this.lDomainOpenSearch_TextChanged);
            // 
            // lRSSDescr
            // 
            this.lRSSDescr.AcceptsReturn = true;
            this.lRSSDescr.AcceptsTab = true;
            this.lRSSDescr.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lRSSDescr.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.lRSSDescr.LabelSpacing = 8;
            this.lRSSDescr.LabelText = "Popis prodejny v liště";
            this.lRSSDescr.Location = new System.Drawing.Point(3, 136);
            this.lRSSDescr.Multiline = true;
            this.lRSSDescr.Name = "lRSSDescr";
            this.lRSSDescr.Size = new System.Drawing.Size(335, 139);
            this.lRSSDescr.TabIndex = 3;
            this.lRSSDescr.TextChanged += new System.EventHandler(this.lOpenSearchDescr_TextChanged);
            // 
            // txDescription
            // 
            this.txDescription.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txDescription.Location = new System.Drawing.Point(3, 0);
            this.txDescription.Name = "txDescription";
            this.txDescription.ReadOnly = true;
            this.txDescription.Size = new System.Drawing.Size(734, 42);
            this.txDescription.TabIndex = 28;
            this.txDescription.TabStop = false;
            this.txDescription.Text = "";
            // 
            // RSS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.txDescription);
            this.Controls.Add(this.panel1);
            this.Name = "RSS";
            this.Size = new System.Drawing.Size(754, 438);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pOpenSearch.ResumeLayout(false);
            this.pOpenSearch.PerformLayout();
            this.gbRSSItems.ResumeLayout(false);
            this.gbRSSItems.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chbRSSEnabled;
        private System.Windows.Forms.Panel pOpenSearch;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lShopNameRSS;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lDomainRSS;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lRSSDescr;
        private System.Windows.Forms.CheckBox chbRSSThumbEnabled;
        private System.Windows.Forms.Label lProductImageWidth;
        private System.Windows.Forms.CheckBox chbRSSDescrEnabled;
        private System.Windows.Forms.Label lProductImageHeight;
        private System.Windows.Forms.Label lProductCount;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit chbRSSThumbWidth;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceRSSCount;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit chbRSSThumbHeight;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.RichTextBox txDescription;
        private System.Windows.Forms.GroupBox gbRSSItems;
        private System.Windows.Forms.ComboBox cbbRSSLevel;
        private System.Windows.Forms.CheckBox cbFlagNewEnabled;
        private System.Windows.Forms.CheckBox chbRSS_LevelEnabled;
    }
}
