namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	partial class EditOwnText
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
			this.btnEOTOK = new System.Windows.Forms.Button();
			this.leOwnTextName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.btnEOTCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// btnEOTOK
			this.btnEOTOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnEOTOK.Location = new System.Drawing.Point(32, 63);
			this.btnEOTOK.Name = "btnEOTOK";
			this.btnEOTOK.Size = new System.Drawing.Size(75, 21);
			this.btnEOTOK.TabIndex = 0;
			this.btnEOTOK.Text = "OK";
			this.btnEOTOK.UseVisualStyleBackColor = true;
			this.btnEOTOK.Click += new System.EventHandler(this.btnEOTOK_Click);
			// leOwnTextName
			this.leOwnTextName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.leOwnTextName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leOwnTextName.LabelSpacing = 8;
			this.leOwnTextName.LabelText = "Nazev";
			this.leOwnTextName.Location = new System.Drawing.Point(59, 21);
			this.leOwnTextName.Name = "leOwnTextName";
			this.leOwnTextName.Size = new System.Drawing.Size(140, 21);
			this.leOwnTextName.TabIndex = 1;
			this.leOwnTextName.TextChanged += new System.EventHandler(this.leOwnTextName_TextChanged);
			// btnEOTCancel
			this.btnEOTCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnEOTCancel.Location = new System.Drawing.Point(113, 63);
			this.btnEOTCancel.Name = "btnEOTCancel";
			this.btnEOTCancel.Size = new System.Drawing.Size(75, 21);
			this.btnEOTCancel.TabIndex = 3;
			this.btnEOTCancel.Text = "Cancel";
			this.btnEOTCancel.UseVisualStyleBackColor = true;
			// EditOwnText
			this.AcceptButton = this.btnEOTOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnEOTCancel;
			this.ClientSize = new System.Drawing.Size(220, 99);
			this.Controls.Add(this.btnEOTCancel);
			this.Controls.Add(this.leOwnTextName);
			this.Controls.Add(this.btnEOTOK);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "EditOwnText";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Editace vlastního textu";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.Button btnEOTOK;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leOwnTextName;
		private System.Windows.Forms.Button btnEOTCancel;
	}
}
