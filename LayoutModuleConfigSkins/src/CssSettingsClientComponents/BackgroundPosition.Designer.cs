namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    partial class BackgroundPosition
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.rbKeyWords = new System.Windows.Forms.RadioButton();
            this.rbValues = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlKeywords = new System.Windows.Forms.Panel();
            this.cbVertical = new System.Windows.Forms.ComboBox();
            this.cbHorizontal = new System.Windows.Forms.ComboBox();
            this.lblVertical2 = new System.Windows.Forms.Label();
            this.lblHorizontal2 = new System.Windows.Forms.Label();
            this.pnlValues = new System.Windows.Forms.Panel();
            this.cbVerticalUnits = new System.Windows.Forms.ComboBox();
            this.ceVertical = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.cbHorizontalUnits = new System.Windows.Forms.ComboBox();
            this.ceHorizontal = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblVertical = new System.Windows.Forms.Label();
            this.lblHorizontal = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.pnlKeywords.SuspendLayout();
            this.pnlValues.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(6, 6);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(37, 13);
            this.lblInfo.TabIndex = 5;
            this.lblInfo.Text = "Pozice";
            // 
            // rbKeyWords
            // 
            this.rbKeyWords.AutoSize = true;
            this.rbKeyWords.Location = new System.Drawing.Point(24, 28);
            this.rbKeyWords.Name = "rbKeyWords";
            this.rbKeyWords.Size = new System.Drawing.Size(169, 17);
            this.rbKeyWords.TabIndex = 6;
            this.rbKeyWords.TabStop = true;
            this.rbKeyWords.Text = "Nastavit pomocí klíčových slov";
            this.rbKeyWords.UseVisualStyleBackColor = true;
            this.rbKeyWords.CheckedChanged += new System.EventHandler(this.rbKeyWords_CheckedChanged);
            // 
            // rbValues
            // 
            this.rbValues.AutoSize = true;
            this.rbValues.Location = new System.Drawing.Point(24, 46);
            this.rbValues.Name = "rbValues";
            this.rbValues.Size = new System.Drawing.Size(133, 17);
            this.rbValues.TabIndex = 7;
            this.rbValues.TabStop = true;
            this.rbValues.Text = "Natavit pomocí hodnot";
            this.rbValues.UseVisualStyleBackColor = true;
            this.rbValues.CheckedChanged += new System.EventHandler(this.rbValues_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.pnlValues);
            this.panel1.Controls.Add(this.pnlKeywords);
            this.panel1.Location = new System.Drawing.Point(26, 70);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(278, 132);
            this.panel1.TabIndex = 8;
            // 
            // pnlKeywords
            // 
            this.pnlKeywords.Controls.Add(this.cbVertical);
            this.pnlKeywords.Controls.Add(this.cbHorizontal);
            this.pnlKeywords.Controls.Add(this.lblVertical2);
            this.pnlKeywords.Controls.Add(this.lblHorizontal2);
            this.pnlKeywords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlKeywords.Location = new System.Drawing.Point(0, 0);
            this.pnlKeywords.Name = "pnlKeywords";
            this.pnlKeywords.Size = new System.Drawing.Size(278, 132);
            this.pnlKeywords.TabIndex = 1;
            // 
            // cbVertical
            // 
            this.cbVertical.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVertical.FormattingEnabled = true;
            this.cbVertical.Location = new System.Drawing.Point(134, 24);
            this.cbVertical.Name = "cbVertical";
            this.cbVertical.Size = new System.Drawing.Size(112, 21);
            this.cbVertical.TabIndex = 13;
            this.cbVertical.SelectedIndexChanged += new System.EventHandler(this.cbVertical_SelectedIndexChanged);
            // 
            // cbHorizontal
            // 
            this.cbHorizontal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHorizontal.FormattingEnabled = true;
            this.cbHorizontal.Location = new System.Drawing.Point(10, 24);
            this.cbHorizontal.Name = "cbHorizontal";
            this.cbHorizontal.Size = new System.Drawing.Size(112, 21);
            this.cbHorizontal.TabIndex = 12;
            this.cbHorizontal.SelectedIndexChanged += new System.EventHandler(this.cbHorizontal_SelectedIndexChanged);
            // 
            // lblVertical2
            // 
            this.lblVertical2.AutoSize = true;
            this.lblVertical2.Location = new System.Drawing.Point(132, 10);
            this.lblVertical2.Name = "lblVertical2";
            this.lblVertical2.Size = new System.Drawing.Size(83, 13);
            this.lblVertical2.TabIndex = 11;
            this.lblVertical2.Text = "Vertikalni pozice";
            // 
            // lblHorizontal2
            // 
            this.lblHorizontal2.AutoSize = true;
            this.lblHorizontal2.Location = new System.Drawing.Point(8, 10);
            this.lblHorizontal2.Name = "lblHorizontal2";
            this.lblHorizontal2.Size = new System.Drawing.Size(96, 13);
            this.lblHorizontal2.TabIndex = 10;
            this.lblHorizontal2.Text = "Horizontalni pozice";
            // 
            // pnlValues
            // 
            this.pnlValues.Controls.Add(this.cbVerticalUnits);
            this.pnlValues.Controls.Add(this.ceVertical);
            this.pnlValues.Controls.Add(this.cbHorizontalUnits);
            this.pnlValues.Controls.Add(this.ceHorizontal);
            this.pnlValues.Controls.Add(this.lblVertical);
            this.pnlValues.Controls.Add(this.lblHorizontal);
            this.pnlValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlValues.Location = new System.Drawing.Point(0, 0);
            this.pnlValues.Name = "pnlValues";
            this.pnlValues.Size = new System.Drawing.Size(278, 132);
            this.pnlValues.TabIndex = 0;
            // 
            // cbVerticalUnits
            // 
            this.cbVerticalUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVerticalUnits.FormattingEnabled = true;
            this.cbVerticalUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbVerticalUnits.Location = new System.Drawing.Point(192, 24);
            this.cbVerticalUnits.Name = "cbVerticalUnits";
            this.cbVerticalUnits.Size = new System.Drawing.Size(46, 21);
            this.cbVerticalUnits.TabIndex = 8;
            this.cbVerticalUnits.SelectedIndexChanged += new System.EventHandler(this.cbHorizontalUnits_SelectedIndexChanged);
            // 
            // ceVertical
            // 
            this.ceVertical.AutoUpdateInterval = 1500;
            this.ceVertical.AutoUpdateValue = false;
            this.ceVertical.CurrencyFormat = "{0}";
            this.ceVertical.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceVertical.IgnoreDecimalSeparator = false;
            this.ceVertical.Location = new System.Drawing.Point(132, 24);
            this.ceVertical.MaxLength = 20;
            this.ceVertical.MinusValueEnabled = false;
            this.ceVertical.Name = "ceVertical";
            this.ceVertical.NullString = "(nezadáno)";
            this.ceVertical.NumberFormat = "#,##0.00";
            this.ceVertical.Size = new System.Drawing.Size(58, 21);
            this.ceVertical.TabIndex = 7;
            this.ceVertical.Text = "0";
            this.ceVertical.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceVertical.TruncateNumberFormat = "#,##0.";
            this.ceVertical.Value = 0D;
            this.ceVertical.OnValueChanged += new System.EventHandler(this.ceHorizontal_OnValueChanged);
            // 
            // cbHorizontalUnits
            // 
            this.cbHorizontalUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHorizontalUnits.FormattingEnabled = true;
            this.cbHorizontalUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbHorizontalUnits.Location = new System.Drawing.Point(68, 24);
            this.cbHorizontalUnits.Name = "cbHorizontalUnits";
            this.cbHorizontalUnits.Size = new System.Drawing.Size(46, 21);
            this.cbHorizontalUnits.TabIndex = 5;
            this.cbHorizontalUnits.SelectedIndexChanged += new System.EventHandler(this.cbHorizontalUnits_SelectedIndexChanged);
            // 
            // ceHorizontal
            // 
            this.ceHorizontal.AutoUpdateInterval = 1500;
            this.ceHorizontal.AutoUpdateValue = false;
            this.ceHorizontal.CurrencyFormat = "{0}";
            this.ceHorizontal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceHorizontal.IgnoreDecimalSeparator = false;
            this.ceHorizontal.Location = new System.Drawing.Point(8, 24);
            this.ceHorizontal.MaxLength = 20;
            this.ceHorizontal.MinusValueEnabled = false;
            this.ceHorizontal.Name = "ceHorizontal";
            this.ceHorizontal.NullString = "(nezadáno)";
            this.ceHorizontal.NumberFormat = "#,##0.00";
            this.ceHorizontal.Size = new System.Drawing.Size(58, 21);
            this.ceHorizontal.TabIndex = 4;
            this.ceHorizontal.Text = "0";
            this.ceHorizontal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceHorizontal.TruncateNumberFormat = "#,##0.";
            this.ceHorizontal.Value = 0D;
            this.ceHorizontal.OnValueChanged += new System.EventHandler(this.ceHorizontal_OnValueChanged);
            // 
            // lblVertical
            // 
            this.lblVertical.AutoSize = true;
            this.lblVertical.Location = new System.Drawing.Point(132, 10);
            this.lblVertical.Name = "lblVertical";
            this.lblVertical.Size = new System.Drawing.Size(83, 13);
            this.lblVertical.TabIndex = 9;
            this.lblVertical.Text = "Vertikalni pozice";
            // 
            // lblHorizontal
            // 
            this.lblHorizontal.AutoSize = true;
            this.lblHorizontal.Location = new System.Drawing.Point(8, 10);
            this.lblHorizontal.Name = "lblHorizontal";
            this.lblHorizontal.Size = new System.Drawing.Size(96, 13);
            this.lblHorizontal.TabIndex = 6;
            this.lblHorizontal.Text = "Horizontalni pozice";
            // 
            // BackgroundPosition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.rbValues);
            this.Controls.Add(this.rbKeyWords);
            this.Controls.Add(this.lblInfo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "BackgroundPosition";
            this.Size = new System.Drawing.Size(310, 211);
            this.panel1.ResumeLayout(false);
            this.pnlKeywords.ResumeLayout(false);
            this.pnlKeywords.PerformLayout();
            this.pnlValues.ResumeLayout(false);
            this.pnlValues.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.RadioButton rbKeyWords;
        private System.Windows.Forms.RadioButton rbValues;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlValues;
        private System.Windows.Forms.Label lblHorizontal;
        private System.Windows.Forms.ComboBox cbHorizontalUnits;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceHorizontal;
        private System.Windows.Forms.Label lblVertical;
        private System.Windows.Forms.ComboBox cbVerticalUnits;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceVertical;
        private System.Windows.Forms.Panel pnlKeywords;
        private System.Windows.Forms.Label lblVertical2;
        private System.Windows.Forms.Label lblHorizontal2;
        private System.Windows.Forms.ComboBox cbVertical;
        private System.Windows.Forms.ComboBox cbHorizontal;
    }
}
