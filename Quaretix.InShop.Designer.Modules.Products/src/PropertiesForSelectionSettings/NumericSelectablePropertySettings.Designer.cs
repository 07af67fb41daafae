namespace Quaretix.InShop.Designer.Modules.PropertiesForSelectionSettings
{
    partial class NumericSelectablePropertySettings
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

        private void InitializeComponent()
        {
            this.lblValue = new System.Windows.Forms.Label();
            this.ulPropertyName = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.ceValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.SuspendLayout();
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(18, 36);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(91, 13);
            this.lblValue.TabIndex = 14;
            this.lblValue.Text = "Implicitni hodnota";
            // 
            // ulPropertyName
            // 
            this.ulPropertyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ulPropertyName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulPropertyName.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulPropertyName.GradientHeight = 1;
            this.ulPropertyName.GradientLength = 80;
            this.ulPropertyName.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulPropertyName.LineStartLeft = 0;
            this.ulPropertyName.LineStartTop = 14;
            this.ulPropertyName.Location = new System.Drawing.Point(9, 9);
            this.ulPropertyName.Name = "ulPropertyName";
            this.ulPropertyName.Size = new System.Drawing.Size(396, 15);
            this.ulPropertyName.TabIndex = 13;
            this.ulPropertyName.Text = "Property name";
            // 
            // ceValue
            // 
            this.ceValue.CurrencyFormat = "{0}";
            this.ceValue.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceValue.Location = new System.Drawing.Point(21, 51);
            this.ceValue.MaxLength = 20;
            this.ceValue.Name = "ceValue";
            this.ceValue.NullString = "";
            this.ceValue.NumberFormat = "#,##0.#####";
            this.ceValue.Size = new System.Drawing.Size(138, 21);
            this.ceValue.TabIndex = 16;
            this.ceValue.Text = "                       ";
            this.ceValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceValue.TruncateNumberFormat = "#,##0.#####";
            this.ceValue.Value = -2147483648D;
            this.ceValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // NumericSelectablePropertySettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ceValue);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.ulPropertyName);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "NumericSelectablePropertySettings";
            this.Size = new System.Drawing.Size(418, 241);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblValue;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulPropertyName;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceValue;
    }
}
