namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    partial class TagValueEditControlInteger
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
            this.ceValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.SuspendLayout();
            // 
            // ceValue
            // 
            this.ceValue.CurrencyFormat = "{0}";
            this.ceValue.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceValue.IgnoreDecimalSeparator = true;
            this.ceValue.Location = new System.Drawing.Point(0, 0);
            this.ceValue.MaxLength = 20;
            this.ceValue.MinusValueEnabled = false;
            this.ceValue.Name = "ceValue";
            this.ceValue.NullString = "(nezadáno)";
            this.ceValue.NumberFormat = "#,##0.00";
            this.ceValue.Size = new System.Drawing.Size(111, 21);
            this.ceValue.TabIndex = 0;
            this.ceValue.Text = "(nezadáno)        ";
            this.ceValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceValue.TruncateNumberFormat = "#,##0.";
            this.ceValue.Value = -2147483648D;
            this.ceValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            this.ceValue.TextChanged += new System.EventHandler(this.ceValue_TextChanged);
            // 
            // TagValueEditControlInteger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ceValue);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "TagValueEditControlInteger";
            this.Size = new System.Drawing.Size(268, 49);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceValue;
    }
}
