namespace Quaretix.InShop.Designer.UrlReferences
{
	partial class UrlReferenceSelect
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing && pbIcon.Image != null)
				pbIcon.Image.Dispose();
			base.Dispose(disposing);
		}

		#region Kód vygenerovaný pomocí Návrháře formulářů

		private void InitializeComponent()
		{
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.rbLocal = new System.Windows.Forms.RadioButton();
			this.rbWeb = new System.Windows.Forms.RadioButton();
			this.txtUrl = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lblIcon = new System.Windows.Forms.Label();
			this.txtIcon = new System.Windows.Forms.TextBox();
			this.btnIcon = new System.Windows.Forms.Button();
			this.btnClearIcon = new System.Windows.Forms.Button();
			this.pbIcon = new System.Windows.Forms.PictureBox();
			this.lblPosition = new System.Windows.Forms.Label();
			this.cbPosition = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new System.Drawing.Point(12, 15);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Text = "Popis:";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(110, 12);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(300, 20);
			this.txtDescription.TabIndex = 0;
			// 
			// rbLocal
			// 
			this.rbLocal.AutoSize = true;
			this.rbLocal.Location = new System.Drawing.Point(12, 44);
			this.rbLocal.Name = "rbLocal";
			this.rbLocal.TabIndex = 1;
			this.rbLocal.Text = "Soubor:";
			this.rbLocal.CheckedChanged += new System.EventHandler(this.rbLocal_CheckedChanged);
			// 
			// rbWeb
			// 
			this.rbWeb.AutoSize = true;
			this.rbWeb.Location = new System.Drawing.Point(12, 67);
			this.rbWeb.Name = "rbWeb";
			this.rbWeb.TabIndex = 2;
			this.rbWeb.Text = "Odkaz:";
			// 
			// txtUrl
			// 
			this.txtUrl.Location = new System.Drawing.Point(110, 55);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.Size = new System.Drawing.Size(300, 20);
			this.txtUrl.TabIndex = 3;
			this.txtUrl.TextChanged += new System.EventHandler(this.txtUrl_TextChanged);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(416, 53);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(30, 23);
			this.btnBrowse.TabIndex = 4;
			this.btnBrowse.Text = "...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// lblIcon
			// 
			this.lblIcon.AutoSize = true;
			this.lblIcon.Location = new System.Drawing.Point(12, 99);
			this.lblIcon.Name = "lblIcon";
			this.lblIcon.Text = "Ikona:";
			// 
			// txtIcon
			// 
			this.txtIcon.Location = new System.Drawing.Point(110, 96);
			this.txtIcon.Name = "txtIcon";
			this.txtIcon.ReadOnly = true;
			this.txtIcon.Size = new System.Drawing.Size(264, 20);
			this.txtIcon.TabIndex = 5;
			// 
			// btnIcon
			// 
			this.btnIcon.Location = new System.Drawing.Point(380, 94);
			this.btnIcon.Name = "btnIcon";
			this.btnIcon.Size = new System.Drawing.Size(30, 23);
			this.btnIcon.TabIndex = 6;
			this.btnIcon.Text = "...";
			this.btnIcon.UseVisualStyleBackColor = true;
			this.btnIcon.Click += new System.EventHandler(this.btnIcon_Click);
			// 
			// btnClearIcon
			// 
			this.btnClearIcon.Location = new System.Drawing.Point(416, 94);
			this.btnClearIcon.Name = "btnClearIcon";
			this.btnClearIcon.Size = new System.Drawing.Size(30, 23);
			this.btnClearIcon.TabIndex = 7;
			this.btnClearIcon.Text = "X";
			this.btnClearIcon.UseVisualStyleBackColor = true;
			this.btnClearIcon.Click += new System.EventHandler(this.btnClearIcon_Click);
			// 
			// pbIcon
			// 
			this.pbIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbIcon.Location = new System.Drawing.Point(110, 122);
			this.pbIcon.Name = "pbIcon";
			this.pbIcon.Size = new System.Drawing.Size(48, 48);
			this.pbIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbIcon.TabStop = false;
			// 
			// lblPosition
			// 
			this.lblPosition.AutoSize = true;
			this.lblPosition.Location = new System.Drawing.Point(12, 183);
			this.lblPosition.Name = "lblPosition";
			this.lblPosition.Text = "Otevřít:";
			// 
			// cbPosition
			// 
			this.cbPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPosition.Items.AddRange(new object[] {
            "v hlavním okně obchodu",
            "samostatně",
            "v novém okně"});
			this.cbPosition.Location = new System.Drawing.Point(110, 180);
			this.cbPosition.Name = "cbPosition";
			this.cbPosition.Size = new System.Drawing.Size(200, 21);
			this.cbPosition.TabIndex = 8;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(290, 220);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(371, 220);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Storno";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// UrlReferenceSelect
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(460, 255);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.rbLocal);
			this.Controls.Add(this.rbWeb);
			this.Controls.Add(this.txtUrl);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.lblIcon);
			this.Controls.Add(this.txtIcon);
			this.Controls.Add(this.btnIcon);
			this.Controls.Add(this.btnClearIcon);
			this.Controls.Add(this.pbIcon);
			this.Controls.Add(this.lblPosition);
			this.Controls.Add(this.cbPosition);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UrlReferenceSelect";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Odkaz";
			((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.RadioButton rbLocal;
		private System.Windows.Forms.RadioButton rbWeb;
		private System.Windows.Forms.TextBox txtUrl;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label lblIcon;
		private System.Windows.Forms.TextBox txtIcon;
		private System.Windows.Forms.Button btnIcon;
		private System.Windows.Forms.Button btnClearIcon;
		private System.Windows.Forms.PictureBox pbIcon;
		private System.Windows.Forms.Label lblPosition;
		private System.Windows.Forms.ComboBox cbPosition;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
