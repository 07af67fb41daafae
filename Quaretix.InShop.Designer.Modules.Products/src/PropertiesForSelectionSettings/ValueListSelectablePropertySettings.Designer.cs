namespace Quaretix.InShop.Designer.Modules.PropertiesForSelectionSettings {
	partial class ValueListSelectablePropertySettings {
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
			this.lblValue = new System.Windows.Forms.Label();
			this.ulPropertyName = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.lbValues = new System.Windows.Forms.CheckedListBox();
			this.btnSetDefault = new System.Windows.Forms.Button();
			this.cbInvert = new System.Windows.Forms.CheckBox();
			this.cbSelectDeselect = new System.Windows.Forms.CheckBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.btnAddValue = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblValue
			// 
			this.lblValue.AutoSize = true;
			this.lblValue.Location = new System.Drawing.Point(18, 36);
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new System.Drawing.Size(91, 13);
			this.lblValue.TabIndex = 27;
			this.lblValue.Text = "Implicitni hodnota";
			// 
			// ulPropertyName
			// 
			this.ulPropertyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ulPropertyName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.ulPropertyName.GradientEndColor = System.Drawing.Color.Transparent;
			this.ulPropertyName.GradientHeight = 1;
			this.ulPropertyName.GradientLength = 80;
			this.ulPropertyName.GradientStartColor = System.Drawing.SystemColors.ControlDark;
			this.ulPropertyName.LineStartLeft = 0;
			this.ulPropertyName.LineStartTop = 14;
			this.ulPropertyName.Location = new System.Drawing.Point(9, 9);
			this.ulPropertyName.Name = "ulPropertyName";
			this.ulPropertyName.Size = new System.Drawing.Size(417, 15);
			this.ulPropertyName.TabIndex = 26;
			this.ulPropertyName.Text = "Property name";
			// 
			// lbValues
			// 
			this.lbValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbValues.FormattingEnabled = true;
			this.lbValues.Location = new System.Drawing.Point(20, 51);
			this.lbValues.Name = "lbValues";
			this.lbValues.Size = new System.Drawing.Size(406, 132);
			this.lbValues.TabIndex = 28;
			this.lbValues.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lbValues_ItemCheck);
			this.lbValues.SelectedIndexChanged += new System.EventHandler(this.lbValues_SelectedIndexChanged);
			this.lbValues.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbValues_Format);
			this.lbValues.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbValues_KeyDown);
			// 
			// btnSetDefault
			// 
			this.btnSetDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSetDefault.Location = new System.Drawing.Point(329, 27);
			this.btnSetDefault.Name = "btnSetDefault";
			this.btnSetDefault.Size = new System.Drawing.Size(97, 22);
			this.btnSetDefault.TabIndex = 29;
			this.btnSetDefault.Text = "button1";
			this.btnSetDefault.UseVisualStyleBackColor = true;
			this.btnSetDefault.Click += new System.EventHandler(this.btnSetDefault_Click);
			// 
			// cbInvert
			// 
			this.cbInvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbInvert.AutoSize = true;
			this.cbInvert.Location = new System.Drawing.Point(21, 193);
			this.cbInvert.Name = "cbInvert";
			this.cbInvert.Size = new System.Drawing.Size(99, 17);
			this.cbInvert.TabIndex = 30;
			this.cbInvert.Text = "Invert selected";
			this.cbInvert.UseVisualStyleBackColor = true;
			this.cbInvert.CheckedChanged += new System.EventHandler(this.cbInvert_CheckedChanged);
			// 
			// cbSelectDeselect
			// 
			this.cbSelectDeselect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbSelectDeselect.AutoSize = true;
			this.cbSelectDeselect.Location = new System.Drawing.Point(21, 216);
			this.cbSelectDeselect.Name = "cbSelectDeselect";
			this.cbSelectDeselect.Size = new System.Drawing.Size(120, 17);
			this.cbSelectDeselect.TabIndex = 31;
			this.cbSelectDeselect.Text = "Select / Deselect All";
			this.cbSelectDeselect.UseVisualStyleBackColor = true;
			this.cbSelectDeselect.CheckedChanged += new System.EventHandler(this.cbSelectDeselect_CheckedChanged);
			// 
			// toolTip
			// 
			this.toolTip.AutoPopDelay = 10000;
			this.toolTip.InitialDelay = 500;
			this.toolTip.ReshowDelay = 100;
			// 
			// btnAddValue
			// 
			this.btnAddValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAddValue.Location = new System.Drawing.Point(322, 190);
			this.btnAddValue.Name = "btnAddValue";
			this.btnAddValue.Size = new System.Drawing.Size(105, 23);
			this.btnAddValue.TabIndex = 32;
			this.btnAddValue.Text = "Přidat hodnotu...";
			this.btnAddValue.UseVisualStyleBackColor = true;
			this.btnAddValue.Click += new System.EventHandler(this.btnAddValue_Click);
			// 
			// ValueListSelectablePropertySettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnAddValue);
			this.Controls.Add(this.cbSelectDeselect);
			this.Controls.Add(this.cbInvert);
			this.Controls.Add(this.btnSetDefault);
			this.Controls.Add(this.lbValues);
			this.Controls.Add(this.lblValue);
			this.Controls.Add(this.ulPropertyName);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "ValueListSelectablePropertySettings";
			this.Size = new System.Drawing.Size(439, 244);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblValue;
		private GUI.Components.UnderlineLabel ulPropertyName;
		private System.Windows.Forms.CheckedListBox lbValues;
		private System.Windows.Forms.Button btnSetDefault;
		private System.Windows.Forms.CheckBox cbInvert;
		private System.Windows.Forms.CheckBox cbSelectDeselect;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Button btnAddValue;
	}
}
