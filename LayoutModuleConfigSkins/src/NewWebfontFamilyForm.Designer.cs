namespace Quaretix.InShop.Designer.Modules
{
    partial class NewWebfontFamilyForm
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
            ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // NewWebfontFamilyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(627, 439);
            this.Name = "NewWebfontFamilyForm";
            this.Text = "NewWebfontFamilyForm";
            this.Load += new System.EventHandler(this.NewWebfontFamilyForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
