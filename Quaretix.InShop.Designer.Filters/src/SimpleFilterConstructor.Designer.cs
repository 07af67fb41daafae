namespace Quaretix.InShop.Designer {
	partial class SimpleFilterConstructor {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.tpFilterSchema = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.txName = new System.Windows.Forms.TextBox();
			this.lblRootLevel = new System.Windows.Forms.Label();
			this.cbRootLevel = new Quaretix.InShop.Designer.GUI.Components.ImageComboBox();
			this.pnlHeader = new System.Windows.Forms.Panel();
			this.lblProperty = new System.Windows.Forms.Label();
			this.lblOperator = new System.Windows.Forms.Label();
			this.lblValue = new System.Windows.Forms.Label();
			this.fcgConditions = new Quaretix.InShop.Designer.SettingControls.FilterConditionGrid();
			this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
			this.pnlTop.SuspendLayout();
			this.pnlHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// tpFilterSchema
			// 
			this.tpFilterSchema.Dock = System.Windows.Forms.DockStyle.Top;
			this.tpFilterSchema.Location = new System.Drawing.Point(0, 0);
			this.tpFilterSchema.Name = "tpFilterSchema";
			this.tpFilterSchema.Size = new System.Drawing.Size(680, 19);
			this.tpFilterSchema.TabIndex = 0;
			this.tpFilterSchema.Text = " Definice filtru";
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.cbRootLevel);
			this.pnlTop.Controls.Add(this.lblRootLevel);
			this.pnlTop.Controls.Add(this.txName);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 19);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(680, 62);
			this.pnlTop.TabIndex = 1;
			// 
			// txName
			// 
			this.txName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txName.Location = new System.Drawing.Point(8, 8);
			this.txName.MaxLength = 95;
			this.txName.Name = "txName";
			this.txName.Size = new System.Drawing.Size(664, 21);
			this.txName.TabIndex = 0;
			this.txName.TextChanged += new System.EventHandler(this.txName_TextChanged);
			// 
			// lblRootLevel
			// 
			this.lblRootLevel.AutoSize = true;
			this.lblRootLevel.Location = new System.Drawing.Point(8, 38);
			this.lblRootLevel.Name = "lblRootLevel";
			this.lblRootLevel.Size = new System.Drawing.Size(100, 13);
			this.lblRootLevel.TabIndex = 1;
			this.lblRootLevel.Text = "Platnost podmínek:";
			// 
			// cbRootLevel
			// 
			this.cbRootLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbRootLevel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbRootLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRootLevel.FormattingEnabled = true;
			this.cbRootLevel.Location = new System.Drawing.Point(160, 34);
			this.cbRootLevel.Name = "cbRootLevel";
			this.cbRootLevel.Size = new System.Drawing.Size(512, 22);
			this.cbRootLevel.TabIndex = 2;
			this.cbRootLevel.NeedBitmap += new Quaretix.InShop.Designer.GUI.Components.ImageComboBox.OnNeedBitmap(this.cbRootLevel_NeedBitmap);
			this.cbRootLevel.SelectedIndexChanged += new System.EventHandler(this.cbRootLevel_SelectedIndexChanged);
			this.cbRootLevel.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbRootLevel_Format);
			// 
			// pnlHeader
			// 
			this.pnlHeader.Controls.Add(this.lblValue);
			this.pnlHeader.Controls.Add(this.lblOperator);
			this.pnlHeader.Controls.Add(this.lblProperty);
			this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlHeader.Location = new System.Drawing.Point(0, 81);
			this.pnlHeader.Name = "pnlHeader";
			this.pnlHeader.Size = new System.Drawing.Size(680, 20);
			this.pnlHeader.TabIndex = 3;
			// 
			// lblProperty
			// 
			this.lblProperty.AutoSize = true;
			this.lblProperty.Location = new System.Drawing.Point(3, 3);
			this.lblProperty.Name = "lblProperty";
			this.lblProperty.TabIndex = 0;
			this.lblProperty.Text = "Filtrovaná vlastnost";
			// 
			// lblOperator
			// 
			this.lblOperator.AutoSize = true;
			this.lblOperator.Location = new System.Drawing.Point(253, 3);
			this.lblOperator.Name = "lblOperator";
			this.lblOperator.TabIndex = 1;
			this.lblOperator.Text = "Způsob porovnání";
			// 
			// lblValue
			// 
			this.lblValue.AutoSize = true;
			this.lblValue.Location = new System.Drawing.Point(403, 3);
			this.lblValue.Name = "lblValue";
			this.lblValue.TabIndex = 2;
			this.lblValue.Text = "Hodnota filtru";
			// 
			// fcgConditions
			// 
			this.fcgConditions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fcgConditions.Location = new System.Drawing.Point(0, 101);
			this.fcgConditions.Name = "fcgConditions";
			this.fcgConditions.Size = new System.Drawing.Size(680, 299);
			this.fcgConditions.TabIndex = 4;
			// 
			// SimpleFilterConstructor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.fcgConditions);
			this.Controls.Add(this.pnlHeader);
			this.Controls.Add(this.pnlTop);
			this.Controls.Add(this.tpFilterSchema);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "SimpleFilterConstructor";
			this.Size = new System.Drawing.Size(680, 400);
			this.pnlTop.ResumeLayout(false);
			this.pnlTop.PerformLayout();
			this.pnlHeader.ResumeLayout(false);
			this.pnlHeader.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpFilterSchema;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.TextBox txName;
		private System.Windows.Forms.Label lblRootLevel;
		private Quaretix.InShop.Designer.GUI.Components.ImageComboBox cbRootLevel;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Label lblProperty;
		private System.Windows.Forms.Label lblOperator;
		private System.Windows.Forms.Label lblValue;
		private Quaretix.InShop.Designer.SettingControls.FilterConditionGrid fcgConditions;
		private Quaretix.InShop.Designer.GUI.Components.MKToolTip mkToolTip1;
	}
}
