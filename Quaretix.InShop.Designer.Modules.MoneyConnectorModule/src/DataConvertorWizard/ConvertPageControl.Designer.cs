namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule.DataConvertorWizard
{
  partial class ConvertPageControl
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
      this.lblHeader = new System.Windows.Forms.Label();
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.rtbInfo = new System.Windows.Forms.RichTextBox();
      this.lItem = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // lblHeader
      // 
      this.lblHeader.AutoSize = true;
      this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblHeader.Location = new System.Drawing.Point(18, 31);
      this.lblHeader.Name = "lblHeader";
      this.lblHeader.Size = new System.Drawing.Size(123, 13);
      this.lblHeader.TabIndex = 0;
      this.lblHeader.Text = "Provadi se konverze";
      // 
      // progressBar1
      // 
      this.progressBar1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.progressBar1.Location = new System.Drawing.Point(21, 210);
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.Size = new System.Drawing.Size(517, 23);
      this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
      this.progressBar1.TabIndex = 2;
      // 
      // rtbInfo
      // 
      this.rtbInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
        | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.rtbInfo.BackColor = System.Drawing.SystemColors.Control;
      this.rtbInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.rtbInfo.Location = new System.Drawing.Point(21, 62);
      this.rtbInfo.Name = "rtbInfo";
      this.rtbInfo.Size = new System.Drawing.Size(517, 131);
      this.rtbInfo.TabIndex = 1;
      this.rtbInfo.Text = "";
      // 
      // lItem
      // 
      this.lItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lItem.Location = new System.Drawing.Point(131, 119);
      this.lItem.Name = "lItem";
      this.lItem.Size = new System.Drawing.Size(301, 13);
      this.lItem.TabIndex = 4;
      this.lItem.Text = "Item";
      this.lItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // ConvertPageControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lItem);
      this.Controls.Add(this.progressBar1);
      this.Controls.Add(this.rtbInfo);
      this.Controls.Add(this.lblHeader);
      this.Name = "ConvertPageControl";
      this.Size = new System.Drawing.Size(563, 250);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label lblHeader;
    private System.Windows.Forms.ProgressBar progressBar1;
    private System.Windows.Forms.RichTextBox rtbInfo;
    private System.Windows.Forms.Label lItem;
  }
}
