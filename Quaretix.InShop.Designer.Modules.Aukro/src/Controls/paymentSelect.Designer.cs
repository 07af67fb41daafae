namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    partial class paymentSelect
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
            this.txCount = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.txNextPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.txFirstPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.chbTitle = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // txCount
            // 
            this.txCount.CurrencyFormat = "{0}";
            this.txCount.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txCount.IgnoreDecimalSeparator = false;
            this.txCount.Location = new System.Drawing.Point(283, 0);
            this.txCount.MaxLength = 20;
            this.txCount.MinusValueEnabled = false;
            this.txCount.Name = "txCount";
            this.txCount.NullString = "(nezadáno)";
            this.txCount.NumberFormat = "#,##0.00";
            this.txCount.Size = new System.Drawing.Size(70, 20);
            this.txCount.TabIndex = 30;
            this.txCount.Text = "(nezadáno)       ";
            this.txCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txCount.TruncateNumberFormat = "#,##0.";
            this.txCount.Value = -2147483648D;
            this.txCount.OnValueChanged += new System.EventHandler(this.txCount_OnValueChanged);
            this.txCount.TextChanged += new System.EventHandler(this.txFirstPrice_TextChanged);
            // 
            // txNextPrice
            // 
            this.txNextPrice.CurrencyFormat = "{0} Kč";
            this.txNextPrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txNextPrice.IgnoreDecimalSeparator = false;
            this.txNextPrice.Location = new System.Drawing.Point(211, 0);
            this.txNextPrice.MaxLength = 20;
            this.txNextPrice.MinusValueEnabled = false;
            this.txNextPrice.Name = "txNextPrice";
            this.txNextPrice.NullString = "(nezadáno)";
            this.txNextPrice.NumberFormat = "#,##0.00";
            this.txNextPrice.Size = new System.Drawing.Size(66, 20);
            this.txNextPrice.TabIndex = 29;
            this.txNextPrice.Text = "(nezadáno)      ";
            this.txNextPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txNextPrice.TruncateNumberFormat = "#,##0.";
            this.txNextPrice.Value = -2147483648D;
            this.txNextPrice.OnValueChanged += new System.EventHandler(this.txNextPrice_OnValueChanged);
            this.txNextPrice.TextChanged += new System.EventHandler(this.txFirstPrice_TextChanged);
            // 
            // txFirstPrice
            // 
            this.txFirstPrice.CurrencyFormat = "{0} Kč";
            this.txFirstPrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txFirstPrice.IgnoreDecimalSeparator = false;
            this.txFirstPrice.Location = new System.Drawing.Point(142, 0);
            this.txFirstPrice.MaxLength = 20;
            this.txFirstPrice.MinusValueEnabled = false;
            this.txFirstPrice.Name = "txFirstPrice";
            this.txFirstPrice.NullString = "(nezadáno)";
            this.txFirstPrice.NumberFormat = "#,##0.00";
            this.txFirstPrice.Size = new System.Drawing.Size(63, 20);
            this.txFirstPrice.TabIndex = 28;
            this.txFirstPrice.Text = "(nezadáno)      ";
            this.txFirstPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txFirstPrice.TruncateNumberFormat = "#,##0.";
            this.txFirstPrice.Value = -2147483648D;
            this.txFirstPrice.OnValueChanged += new System.EventHandler(this.txFirstPrice_OnValueChanged);
            this.txFirstPrice.TextChanged += new System.EventHandler(this.txFirstPrice_TextChanged);
            // 
            // chbTitle
            // 
            this.chbTitle.AutoSize = true;
            this.chbTitle.Location = new System.Drawing.Point(12, 3);
            this.chbTitle.Name = "chbTitle";
            this.chbTitle.Size = new System.Drawing.Size(97, 17);
            this.chbTitle.TabIndex = 27;
            this.chbTitle.Text = "Obyčejný balík";
            this.chbTitle.UseVisualStyleBackColor = true;
            this.chbTitle.CheckedChanged += new System.EventHandler(this.chbTitle_CheckedChanged);
            // 
            // paymentSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txCount);
            this.Controls.Add(this.txNextPrice);
            this.Controls.Add(this.txFirstPrice);
            this.Controls.Add(this.chbTitle);
            this.Name = "paymentSelect";
            this.Size = new System.Drawing.Size(350, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit txCount;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit txNextPrice;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit txFirstPrice;
        private System.Windows.Forms.CheckBox chbTitle;
    }
}
