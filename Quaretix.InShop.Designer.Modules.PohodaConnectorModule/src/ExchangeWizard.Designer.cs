namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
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
			// pbHeadLineIco
			// 
			this.pbHeadLineIco.Image = global::Quaretix.InShop.Designer.Modules.PohodaConnectorModule.Properties.Resources.pohoda_16;
			this.pbHeadLineIco.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// ExchangeWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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
