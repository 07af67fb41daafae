namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    partial class Width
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.ceValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.cbUnits = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(6, 6);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(27, 13);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Info";
            // 
            // ceValue
            // 
            this.ceValue.AutoUpdateInterval = 1500;
            this.ceValue.AutoUpdateValue = false;
            this.ceValue.CurrencyFormat = "{0}";
            this.ceValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceValue.IgnoreDecimalSeparator = false;
            this.ceValue.Location = new System.Drawing.Point(8, 20);
            this.ceValue.MaxLength = 20;
            this.ceValue.MinusValueEnabled = false;
            this.ceValue.Name = "ceValue";
            this.ceValue.NullString = "(nezadáno)";
            this.ceValue.NumberFormat = "#,##0.00";
            this.ceValue.Size = new System.Drawing.Size(82, 21);
            this.ceValue.TabIndex = 1;
            this.ceValue.Text = "0";
            this.ceValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceValue.TruncateNumberFormat = "#,##0.";
            this.ceValue.Value = 0D;
            this.ceValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            this.ceValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // cbUnits
            // 
            this.cbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUnits.FormattingEnabled = true;
            this.cbUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbUnits.Location = new System.Drawing.Point(94, 20);
            this.cbUnits.Name = "cbUnits";
            this.cbUnits.Size = new System.Drawing.Size(46, 21);
            this.cbUnits.TabIndex = 3;
            this.cbUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // Width
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbUnits);
            this.Controls.Add(this.ceValue);
            this.Controls.Add(this.lblInfo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "Width";
            this.Size = new System.Drawing.Size(150, 66);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Width_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private GUI.Components.CurrencyEdit ceValue;
        private System.Windows.Forms.ComboBox cbUnits;
    }
}
