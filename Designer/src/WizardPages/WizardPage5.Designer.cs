namespace Quaretix.InShop.Designer.WizardPages
{
    partial class WizardPage5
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
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblTesting = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBar1.Location = new System.Drawing.Point(50, 140);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(253, 16);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 2;
            // 
            // lblTesting
            // 
            this.lblTesting.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTesting.Location = new System.Drawing.Point(50, 120);
            this.lblTesting.Name = "lblTesting";
            this.lblTesting.Size = new System.Drawing.Size(253, 20);
            this.lblTesting.TabIndex = 3;
            this.lblTesting.Text = "Vyhledavam SQL servery na siti. Cekejte prosim....";
            this.lblTesting.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // WizardPage5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblTesting);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPage5";
            this.Padding = new System.Windows.Forms.Padding(50, 120, 50, 50);
            this.Size = new System.Drawing.Size(353, 325);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblTesting;
    }
}
