namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
  partial class ExchangeWizard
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

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).BeginInit();
      this.panel2.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlWizardPages
      // 
      this.pnlWizardPages.Size = new System.Drawing.Size(569, 336);
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(611, 6);
      // 
      // btnBack
      // 
      this.btnBack.Location = new System.Drawing.Point(428, 6);
      // 
      // btnNext
      // 
      this.btnNext.Location = new System.Drawing.Point(509, 6);
      // 
      // pbHeadLineIco
      // 
      this.pbHeadLineIco.Image = global::Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties.Resources.MoneyExchage;
      this.pbHeadLineIco.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      // 
      // panel2
      // 
      this.panel2.Location = new System.Drawing.Point(-10, 433);
      this.panel2.Size = new System.Drawing.Size(708, 56);
      // 
      // panel1
      // 
      this.panel1.Size = new System.Drawing.Size(750, 69);
      // 
      // ExchangeWizard
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(695, 478);
      this.Name = "ExchangeWizard";
      this.Text = "ExchangeWizard";
      this.Load += new System.EventHandler(this.ExchangeWizard_Load);
      ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).EndInit();
      this.panel2.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
