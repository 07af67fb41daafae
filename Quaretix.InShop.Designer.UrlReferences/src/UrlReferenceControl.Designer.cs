namespace Quaretix.InShop.Designer.UrlReferences
{
	partial class UrlReferenceControl
	{
		/// <summary> 
		/// Variable nastavuje návrháře.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Uvolněte všechny používané prostředky.
		/// </summary>
		/// <param name="disposing">true když se mají spravované prostředky uvolnit; jinak false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Kód vygenerovaný pomocí Návrháře komponent

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gbPage = new System.Windows.Forms.GroupBox();
			this.rbStandard = new System.Windows.Forms.RadioButton();
			this.rbCatalogue = new System.Windows.Forms.RadioButton();
			this.rbOwnPage = new System.Windows.Forms.RadioButton();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnShow = new System.Windows.Forms.Button();
			this.lblPosition = new System.Windows.Forms.Label();
			this.cbPosition = new System.Windows.Forms.ComboBox();
			this.btnSlider = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.gbPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbPage
			// 
			this.gbPage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gbPage.Controls.Add(this.rbStandard);
			this.gbPage.Controls.Add(this.rbCatalogue);
			this.gbPage.Controls.Add(this.rbOwnPage);
			this.gbPage.Controls.Add(this.txtFile);
			this.gbPage.Controls.Add(this.btnBrowse);
			this.gbPage.Controls.Add(this.btnShow);
			this.gbPage.Controls.Add(this.lblPosition);
			this.gbPage.Controls.Add(this.cbPosition);
			this.gbPage.Location = new System.Drawing.Point(3, 3);
			this.gbPage.Name = "gbPage";
			this.gbPage.Size = new System.Drawing.Size(494, 160);
			this.gbPage.TabIndex = 0;
			this.gbPage.TabStop = false;
			this.gbPage.Text = "Stránka";
			// 
			// rbStandard
			// 
			this.rbStandard.AutoSize = true;
			this.rbStandard.Location = new System.Drawing.Point(12, 20);
			this.rbStandard.Name = "rbStandard";
			this.rbStandard.TabIndex = 0;
			this.rbStandard.Text = "Standardní stránka";
			this.rbStandard.CheckedChanged += new System.EventHandler(this.rbPage_CheckedChanged);
			// 
			// rbCatalogue
			// 
			this.rbCatalogue.AutoSize = true;
			this.rbCatalogue.Location = new System.Drawing.Point(12, 43);
			this.rbCatalogue.Name = "rbCatalogue";
			this.rbCatalogue.TabIndex = 1;
			this.rbCatalogue.Text = "Katalog";
			this.rbCatalogue.CheckedChanged += new System.EventHandler(this.rbPage_CheckedChanged);
			// 
			// rbOwnPage
			// 
			this.rbOwnPage.AutoSize = true;
			this.rbOwnPage.Location = new System.Drawing.Point(12, 66);
			this.rbOwnPage.Name = "rbOwnPage";
			this.rbOwnPage.TabIndex = 2;
			this.rbOwnPage.Text = "Vlastní stránka ze souboru:";
			this.rbOwnPage.CheckedChanged += new System.EventHandler(this.rbPage_CheckedChanged);
			// 
			// txtFile
			// 
			this.txtFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtFile.Location = new System.Drawing.Point(30, 90);
			this.txtFile.Name = "txtFile";
			this.txtFile.ReadOnly = true;
			this.txtFile.Size = new System.Drawing.Size(280, 20);
			this.txtFile.TabIndex = 3;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBrowse.Location = new System.Drawing.Point(316, 88);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(80, 23);
			this.btnBrowse.TabIndex = 4;
			this.btnBrowse.Text = "Procházet...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// btnShow
			// 
			this.btnShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnShow.Location = new System.Drawing.Point(402, 88);
			this.btnShow.Name = "btnShow";
			this.btnShow.Size = new System.Drawing.Size(80, 23);
			this.btnShow.TabIndex = 5;
			this.btnShow.Text = "Zobrazit";
			this.btnShow.UseVisualStyleBackColor = true;
			this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
			// 
			// lblPosition
			// 
			this.lblPosition.AutoSize = true;
			this.lblPosition.Location = new System.Drawing.Point(12, 127);
			this.lblPosition.Name = "lblPosition";
			this.lblPosition.TabIndex = 6;
			this.lblPosition.Text = "Zobrazit:";
			// 
			// cbPosition
			// 
			this.cbPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPosition.Items.AddRange(new object[] {
            "v hlavním okně obchodu",
            "samostatně",
            "v novém okně"});
			this.cbPosition.Location = new System.Drawing.Point(100, 124);
			this.cbPosition.Name = "cbPosition";
			this.cbPosition.Size = new System.Drawing.Size(210, 21);
			this.cbPosition.TabIndex = 7;
			this.cbPosition.SelectedIndexChanged += new System.EventHandler(this.cbPosition_SelectedIndexChanged);
			// 
			// btnSlider
			// 
			// The slider editor (its texts are the [SliderForm.*] entries of the language tables) is
			// not in this program, so the button stays disabled.
			this.btnSlider.Enabled = false;
			this.btnSlider.Location = new System.Drawing.Point(3, 170);
			this.btnSlider.Name = "btnSlider";
			this.btnSlider.Size = new System.Drawing.Size(100, 23);
			this.btnSlider.TabIndex = 1;
			this.btnSlider.Text = "Slider...";
			this.btnSlider.UseVisualStyleBackColor = true;
			// 
			// UrlReferenceControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbPage);
			this.Controls.Add(this.btnSlider);
			this.Name = "UrlReferenceControl";
			this.Size = new System.Drawing.Size(500, 200);
			this.gbPage.ResumeLayout(false);
			this.gbPage.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox gbPage;
		private System.Windows.Forms.RadioButton rbStandard;
		private System.Windows.Forms.RadioButton rbCatalogue;
		private System.Windows.Forms.RadioButton rbOwnPage;
		private System.Windows.Forms.TextBox txtFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnShow;
		private System.Windows.Forms.Label lblPosition;
		private System.Windows.Forms.ComboBox cbPosition;
		private System.Windows.Forms.Button btnSlider;
		private System.Windows.Forms.ToolTip toolTip;
	}
}
