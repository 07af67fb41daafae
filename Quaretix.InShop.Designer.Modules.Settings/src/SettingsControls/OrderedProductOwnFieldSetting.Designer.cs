namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	partial class OrderedProductOwnFieldSetting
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
			this.label = new System.Windows.Forms.Label();
			this.cbValues = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// label
			this.label.AutoSize = true;
			this.label.Location = new System.Drawing.Point(36, 6);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(72, 13);
			this.label.TabIndex = 0;
			this.label.Text = "Vlastní pole 1";
			// cbValues
			this.cbValues.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbValues.FormattingEnabled = true;
			this.cbValues.Items.AddRange(new object[] {
			"SupplierName",
			"ManufacturerName",
			"UserText1",
			"UserText2",
			"UserText3",
			"UserText4",
			"UserText5",
			"UserNumber1",
			"UserNumber2",
			"UserNumber3"});
			this.cbValues.Location = new System.Drawing.Point(159, 3);
			this.cbValues.Name = "cbValues";
			this.cbValues.Size = new System.Drawing.Size(203, 21);
			this.cbValues.TabIndex = 1;
			this.cbValues.SelectedIndexChanged += new System.EventHandler(this.cbValues_SelectedIndexChanged);
			this.cbValues.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbValues_Format);
			// OrderedProductOwnFieldSetting
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cbValues);
			this.Controls.Add(this.label);
			this.Name = "OrderedProductOwnFieldSetting";
			this.Size = new System.Drawing.Size(385, 29);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.Label label;
		private System.Windows.Forms.ComboBox cbValues;
	}
}
