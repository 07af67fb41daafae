namespace Quaretix.InShop.Designer.UrlReferences
{
	partial class frmAddImages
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

		#region Kód vygenerovaný pomocí Návrháře formulářů

		private void InitializeComponent()
		{
			this.lbFiles = new System.Windows.Forms.ListBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.lblPosition = new System.Windows.Forms.Label();
			this.cbPosition = new System.Windows.Forms.ComboBox();
			this.chkGenerateIcon = new System.Windows.Forms.CheckBox();
			this.rbWidth = new System.Windows.Forms.RadioButton();
			this.rbHeight = new System.Windows.Forms.RadioButton();
			this.numWidth = new System.Windows.Forms.NumericUpDown();
			this.numHeight = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			this.SuspendLayout();
			// 
			// lbFiles
			// 
			this.lbFiles.HorizontalScrollbar = true;
			this.lbFiles.Location = new System.Drawing.Point(12, 12);
			this.lbFiles.Name = "lbFiles";
			this.lbFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbFiles.Size = new System.Drawing.Size(350, 160);
			this.lbFiles.TabIndex = 0;
			this.lbFiles.SelectedIndexChanged += new System.EventHandler(this.control_Changed);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(368, 12);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 23);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "Přidat";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(368, 41);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(80, 23);
			this.btnRemove.TabIndex = 2;
			this.btnRemove.Text = "Odstranit";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// lblPosition
			// 
			this.lblPosition.AutoSize = true;
			this.lblPosition.Location = new System.Drawing.Point(12, 185);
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
			this.cbPosition.Location = new System.Drawing.Point(100, 182);
			this.cbPosition.Name = "cbPosition";
			this.cbPosition.Size = new System.Drawing.Size(200, 21);
			this.cbPosition.TabIndex = 3;
			// 
			// chkGenerateIcon
			// 
			this.chkGenerateIcon.AutoSize = true;
			this.chkGenerateIcon.Location = new System.Drawing.Point(12, 214);
			this.chkGenerateIcon.Name = "chkGenerateIcon";
			this.chkGenerateIcon.TabIndex = 4;
			this.chkGenerateIcon.Text = "Vytvořit ikonu (náhled obrázku)";
			this.chkGenerateIcon.CheckedChanged += new System.EventHandler(this.control_Changed);
			// 
			// rbWidth
			// 
			this.rbWidth.AutoSize = true;
			this.rbWidth.Checked = true;
			this.rbWidth.Location = new System.Drawing.Point(30, 240);
			this.rbWidth.Name = "rbWidth";
			this.rbWidth.TabIndex = 5;
			this.rbWidth.TabStop = true;
			this.rbWidth.Text = "Šířka (px):";
			this.rbWidth.CheckedChanged += new System.EventHandler(this.control_Changed);
			// 
			// numWidth
			// 
			this.numWidth.Location = new System.Drawing.Point(140, 238);
			this.numWidth.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numWidth.Name = "numWidth";
			this.numWidth.Size = new System.Drawing.Size(60, 20);
			this.numWidth.TabIndex = 6;
			this.numWidth.Value = new decimal(new int[] { 100, 0, 0, 0 });
			// 
			// rbHeight
			// 
			this.rbHeight.AutoSize = true;
			this.rbHeight.Location = new System.Drawing.Point(30, 266);
			this.rbHeight.Name = "rbHeight";
			this.rbHeight.TabIndex = 7;
			this.rbHeight.Text = "Výška (px):";
			this.rbHeight.CheckedChanged += new System.EventHandler(this.control_Changed);
			// 
			// numHeight
			// 
			this.numHeight.Location = new System.Drawing.Point(140, 264);
			this.numHeight.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numHeight.Name = "numHeight";
			this.numHeight.Size = new System.Drawing.Size(60, 20);
			this.numHeight.TabIndex = 8;
			this.numHeight.Value = new decimal(new int[] { 100, 0, 0, 0 });
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(292, 300);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(373, 300);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Storno";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// frmAddImages
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(460, 335);
			this.Controls.Add(this.lbFiles);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.lblPosition);
			this.Controls.Add(this.cbPosition);
			this.Controls.Add(this.chkGenerateIcon);
			this.Controls.Add(this.rbWidth);
			this.Controls.Add(this.numWidth);
			this.Controls.Add(this.rbHeight);
			this.Controls.Add(this.numHeight);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddImages";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Přidat soubory";
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ListBox lbFiles;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Label lblPosition;
		private System.Windows.Forms.ComboBox cbPosition;
		private System.Windows.Forms.CheckBox chkGenerateIcon;
		private System.Windows.Forms.RadioButton rbWidth;
		private System.Windows.Forms.RadioButton rbHeight;
		private System.Windows.Forms.NumericUpDown numWidth;
		private System.Windows.Forms.NumericUpDown numHeight;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
