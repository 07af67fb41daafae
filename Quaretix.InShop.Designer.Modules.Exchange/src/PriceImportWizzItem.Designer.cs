namespace Quaretix.InShop.Designer.Modules.Exchange
{
    partial class PriceImportWizzItem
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
            this.lPriceList = new System.Windows.Forms.Label();
            this.lCurrency = new System.Windows.Forms.Label();
            this.cbPriceLists = new Quaretix.InShop.Designer.GUI.Components.AVComboBox();
            this.cbCurrencies = new Quaretix.InShop.Designer.GUI.Components.AVComboBox();
            this.lHeader = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lPriceList
            // 
            this.lPriceList.AutoSize = true;
            this.lPriceList.Location = new System.Drawing.Point(13, 100);
            this.lPriceList.Name = "lPriceList";
            this.lPriceList.Size = new System.Drawing.Size(241, 13);
            this.lPriceList.TabIndex = 2;
            this.lPriceList.Text = "Zvolte ceník do kterého budou ceny importovány";
            // 
            // lCurrency
            // 
            this.lCurrency.AutoSize = true;
            this.lCurrency.Location = new System.Drawing.Point(13, 44);
            this.lCurrency.Name = "lCurrency";
            this.lCurrency.Size = new System.Drawing.Size(278, 13);
            this.lCurrency.TabIndex = 3;
            this.lCurrency.Text = "Vyberte měnu ve které jsou importované ceny definovány";
            // 
            // cbPriceLists
            // 
            this.cbPriceLists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPriceLists.FormattingEnabled = true;
            this.cbPriceLists.Location = new System.Drawing.Point(16, 116);
            this.cbPriceLists.Name = "cbPriceLists";
            this.cbPriceLists.Size = new System.Drawing.Size(222, 21);
            this.cbPriceLists.TabIndex = 4;
            this.cbPriceLists.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbPriceLists_Format);
            // 
            // cbCurrencies
            // 
            this.cbCurrencies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCurrencies.FormattingEnabled = true;
            this.cbCurrencies.Location = new System.Drawing.Point(16, 60);
            this.cbCurrencies.Name = "cbCurrencies";
            this.cbCurrencies.Size = new System.Drawing.Size(222, 21);
            this.cbCurrencies.TabIndex = 0;
            this.cbCurrencies.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbCurrencies_Format);
            // 
            // lHeader
            // 
            this.lHeader.AutoSize = true;
            this.lHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lHeader.Location = new System.Drawing.Point(13, 11);
            this.lHeader.Name = "lHeader";
            this.lHeader.Size = new System.Drawing.Size(137, 13);
            this.lHeader.TabIndex = 5;
            this.lHeader.Text = "Upřesnění importu cen";
            // 
            // PriceImportWizzItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lHeader);
            this.Controls.Add(this.cbPriceLists);
            this.Controls.Add(this.lCurrency);
            this.Controls.Add(this.lPriceList);
            this.Controls.Add(this.cbCurrencies);
            this.Name = "PriceImportWizzItem";
            this.Size = new System.Drawing.Size(354, 221);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.AVComboBox cbPriceLists;
        private Quaretix.InShop.Designer.GUI.Components.AVComboBox cbCurrencies;
        private System.Windows.Forms.Label lPriceList;
        private System.Windows.Forms.Label lCurrency;
        private System.Windows.Forms.Label lHeader;
    }
}
