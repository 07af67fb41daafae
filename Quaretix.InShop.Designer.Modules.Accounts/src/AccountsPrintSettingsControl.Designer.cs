namespace Quaretix.InShop.Designer.Modules
{
    partial class AccountsPrintSettingsControl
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
            this.ceHorizontalLabelCount = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.ceVerticalLabelCount = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.lblLabelCount = new System.Windows.Forms.Label();
            this.lblLabelSize = new System.Windows.Forms.Label();
            this.ceLabelHeight = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.ceLabelWidth = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.lblLabelIndent = new System.Windows.Forms.Label();
            this.ceVerticalIndent = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.ceHorizontalIndent = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.lblLabelFont = new System.Windows.Forms.Label();
            this.lblFontTest = new System.Windows.Forms.Label();
            this.btnSelectFont = new System.Windows.Forms.Button();
            this.lblFont = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ceHorizontalLabelCount
            // 
            this.ceHorizontalLabelCount.CurrencyFormat = "{0} ks";
            this.ceHorizontalLabelCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceHorizontalLabelCount.IgnoreDecimalSeparator = false;
            this.ceHorizontalLabelCount.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ceHorizontalLabelCount.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.ceHorizontalLabelCount.LabelSpacing = 0;
            this.ceHorizontalLabelCount.LabelText = "Vodorovne";
            this.ceHorizontalLabelCount.Location = new System.Drawing.Point(10, 102);
            this.ceHorizontalLabelCount.MaxLength = 20;
            this.ceHorizontalLabelCount.Name = "ceHorizontalLabelCount";
            this.ceHorizontalLabelCount.NullString = "(nezadáno)";
            this.ceHorizontalLabelCount.NumberFormat = "#,##0.00";
            this.ceHorizontalLabelCount.Size = new System.Drawing.Size(71, 21);
            this.ceHorizontalLabelCount.TabIndex = 0;
            this.ceHorizontalLabelCount.Text = "3 ks";
            this.ceHorizontalLabelCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceHorizontalLabelCount.TruncateNumberFormat = "#,##0.";
            this.ceHorizontalLabelCount.Value = 3D;
            // 
            // ceVerticalLabelCount
            // 
            this.ceVerticalLabelCount.CurrencyFormat = "{0} ks";
            this.ceVerticalLabelCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceVerticalLabelCount.IgnoreDecimalSeparator = false;
            this.ceVerticalLabelCount.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ceVerticalLabelCount.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.ceVerticalLabelCount.LabelSpacing = 0;
            this.ceVerticalLabelCount.LabelText = "Svisle";
            this.ceVerticalLabelCount.Location = new System.Drawing.Point(99, 102);
            this.ceVerticalLabelCount.MaxLength = 20;
            this.ceVerticalLabelCount.Name = "ceVerticalLabelCount";
            this.ceVerticalLabelCount.NullString = "(nezadáno)";
            this.ceVerticalLabelCount.NumberFormat = "#,##0.00";
            this.ceVerticalLabelCount.Size = new System.Drawing.Size(71, 21);
            this.ceVerticalLabelCount.TabIndex = 3;
            this.ceVerticalLabelCount.Text = "7 ks";
            this.ceVerticalLabelCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceVerticalLabelCount.TruncateNumberFormat = "#,##0.";
            this.ceVerticalLabelCount.Value = 7D;
            // 
            // lblLabelCount
            // 
            this.lblLabelCount.AutoSize = true;
            this.lblLabelCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLabelCount.Location = new System.Drawing.Point(7, 71);
            this.lblLabelCount.Name = "lblLabelCount";
            this.lblLabelCount.Size = new System.Drawing.Size(184, 13);
            this.lblLabelCount.TabIndex = 4;
            this.lblLabelCount.Text = "Pocet stitku vodorovne a svisle";
            // 
            // lblLabelSize
            // 
            this.lblLabelSize.AutoSize = true;
            this.lblLabelSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLabelSize.Location = new System.Drawing.Point(212, 71);
            this.lblLabelSize.Name = "lblLabelSize";
            this.lblLabelSize.Size = new System.Drawing.Size(182, 13);
            this.lblLabelSize.TabIndex = 9;
            this.lblLabelSize.Text = "Rozmery stitku (sirka x vyska)";
            // 
            // ceLabelHeight
            // 
            this.ceLabelHeight.CurrencyFormat = "{0} mm";
            this.ceLabelHeight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceLabelHeight.IgnoreDecimalSeparator = false;
            this.ceLabelHeight.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ceLabelHeight.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.ceLabelHeight.LabelSpacing = 0;
            this.ceLabelHeight.LabelText = "Vyska";
            this.ceLabelHeight.Location = new System.Drawing.Point(304, 102);
            this.ceLabelHeight.MaxLength = 20;
            this.ceLabelHeight.Name = "ceLabelHeight";
            this.ceLabelHeight.NullString = "(nezadáno)";
            this.ceLabelHeight.NumberFormat = "#,##0.00";
            this.ceLabelHeight.Size = new System.Drawing.Size(71, 21);
            this.ceLabelHeight.TabIndex = 8;
            this.ceLabelHeight.Text = "42 mm";
            this.ceLabelHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceLabelHeight.TruncateNumberFormat = "#,##0.";
            this.ceLabelHeight.Value = 42D;
            // 
            // ceLabelWidth
            // 
            this.ceLabelWidth.CurrencyFormat = "{0} mm";
            this.ceLabelWidth.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceLabelWidth.IgnoreDecimalSeparator = false;
            this.ceLabelWidth.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ceLabelWidth.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.ceLabelWidth.LabelSpacing = 0;
            this.ceLabelWidth.LabelText = "Sirka";
            this.ceLabelWidth.Location = new System.Drawing.Point(215, 102);
            this.ceLabelWidth.MaxLength = 20;
            this.ceLabelWidth.Name = "ceLabelWidth";
            this.ceLabelWidth.NullString = "(nezadáno)";
            this.ceLabelWidth.NumberFormat = "#,##0.00";
            this.ceLabelWidth.Size = new System.Drawing.Size(71, 21);
            this.ceLabelWidth.TabIndex = 7;
            this.ceLabelWidth.Text = "70 mm";
            this.ceLabelWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceLabelWidth.TruncateNumberFormat = "#,##0.";
            this.ceLabelWidth.Value = 70D;
            // 
            // lblLabelIndent
            // 
            this.lblLabelIndent.AutoSize = true;
            this.lblLabelIndent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLabelIndent.Location = new System.Drawing.Point(7, 7);
            this.lblLabelIndent.Name = "lblLabelIndent";
            this.lblLabelIndent.Size = new System.Drawing.Size(58, 13);
            this.lblLabelIndent.TabIndex = 14;
            this.lblLabelIndent.Text = "Odsazeni";
            // 
            // ceVerticalIndent
            // 
            this.ceVerticalIndent.CurrencyFormat = "{0} mm";
            this.ceVerticalIndent.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceVerticalIndent.IgnoreDecimalSeparator = false;
            this.ceVerticalIndent.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ceVerticalIndent.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.ceVerticalIndent.LabelSpacing = 0;
            this.ceVerticalIndent.LabelText = "Horni";
            this.ceVerticalIndent.Location = new System.Drawing.Point(99, 38);
            this.ceVerticalIndent.MaxLength = 20;
            this.ceVerticalIndent.Name = "ceVerticalIndent";
            this.ceVerticalIndent.NullString = "(nezadáno)";
            this.ceVerticalIndent.NumberFormat = "#,##0.00";
            this.ceVerticalIndent.Size = new System.Drawing.Size(71, 21);
            this.ceVerticalIndent.TabIndex = 13;
            this.ceVerticalIndent.Text = "10 mm";
            this.ceVerticalIndent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceVerticalIndent.TruncateNumberFormat = "#,##0.";
            this.ceVerticalIndent.Value = 10D;
            // 
            // ceHorizontalIndent
            // 
            this.ceHorizontalIndent.CurrencyFormat = "{0} mm";
            this.ceHorizontalIndent.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceHorizontalIndent.IgnoreDecimalSeparator = false;
            this.ceHorizontalIndent.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ceHorizontalIndent.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.ceHorizontalIndent.LabelSpacing = 0;
            this.ceHorizontalIndent.LabelText = "Zleva";
            this.ceHorizontalIndent.Location = new System.Drawing.Point(10, 38);
            this.ceHorizontalIndent.MaxLength = 20;
            this.ceHorizontalIndent.Name = "ceHorizontalIndent";
            this.ceHorizontalIndent.NullString = "(nezadáno)";
            this.ceHorizontalIndent.NumberFormat = "#,##0.00";
            this.ceHorizontalIndent.Size = new System.Drawing.Size(71, 21);
            this.ceHorizontalIndent.TabIndex = 12;
            this.ceHorizontalIndent.Text = "10 mm";
            this.ceHorizontalIndent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceHorizontalIndent.TruncateNumberFormat = "#,##0.";
            this.ceHorizontalIndent.Value = 10D;
            // 
            // lblLabelFont
            // 
            this.lblLabelFont.AutoSize = true;
            this.lblLabelFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLabelFont.Location = new System.Drawing.Point(212, 7);
            this.lblLabelFont.Name = "lblLabelFont";
            this.lblLabelFont.Size = new System.Drawing.Size(32, 13);
            this.lblLabelFont.TabIndex = 15;
            this.lblLabelFont.Text = "Font";
            // 
            // lblFontTest
            // 
            this.lblFontTest.BackColor = System.Drawing.SystemColors.Control;
            this.lblFontTest.Location = new System.Drawing.Point(215, 38);
            this.lblFontTest.Name = "lblFontTest";
            this.lblFontTest.Size = new System.Drawing.Size(133, 21);
            this.lblFontTest.TabIndex = 16;
            this.lblFontTest.Text = "Tahoma";
            this.lblFontTest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSelectFont
            // 
            this.btnSelectFont.Location = new System.Drawing.Point(354, 38);
            this.btnSelectFont.Name = "btnSelectFont";
            this.btnSelectFont.Size = new System.Drawing.Size(21, 21);
            this.btnSelectFont.TabIndex = 17;
            this.btnSelectFont.Text = "…";
            this.btnSelectFont.UseVisualStyleBackColor = true;
            this.btnSelectFont.Click += new System.EventHandler(this.btnSelectFont_Click);
            // 
            // lblFont
            // 
            this.lblFont.AutoSize = true;
            this.lblFont.Location = new System.Drawing.Point(216, 23);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(70, 13);
            this.lblFont.TabIndex = 18;
            this.lblFont.Text = "Tahoma, 5px";
            //
            // AccountsPrintSettingsControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.btnSelectFont);
            this.Controls.Add(this.lblFontTest);
            this.Controls.Add(this.lblLabelFont);
            this.Controls.Add(this.lblLabelIndent);
            this.Controls.Add(this.ceVerticalIndent);
            this.Controls.Add(this.ceHorizontalIndent);
            this.Controls.Add(this.lblLabelSize);
            this.Controls.Add(this.ceLabelHeight);
            this.Controls.Add(this.ceLabelWidth);
            this.Controls.Add(this.lblLabelCount);
            this.Controls.Add(this.ceVerticalLabelCount);
            this.Controls.Add(this.ceHorizontalLabelCount);
            this.Controls.Add(this.lblFont);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "AccountsPrintSettingsControl";
            this.Size = new System.Drawing.Size(394, 140);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Controls

        private GUI.Components.LabeledCurrencyEdit ceHorizontalLabelCount;
        private GUI.Components.LabeledCurrencyEdit ceVerticalLabelCount;
        private System.Windows.Forms.Label lblLabelCount;
        private System.Windows.Forms.Label lblLabelSize;
        private GUI.Components.LabeledCurrencyEdit ceLabelHeight;
        private GUI.Components.LabeledCurrencyEdit ceLabelWidth;
        private System.Windows.Forms.Label lblLabelIndent;
        private GUI.Components.LabeledCurrencyEdit ceVerticalIndent;
        private GUI.Components.LabeledCurrencyEdit ceHorizontalIndent;
        private System.Windows.Forms.Label lblLabelFont;
        private System.Windows.Forms.Label lblFontTest;
        private System.Windows.Forms.Button btnSelectFont;
        private System.Windows.Forms.Label lblFont;

        #endregion
    }
}
