using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
	partial class pAttributeCombobox
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lUnit = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.label = new System.Windows.Forms.Label();
			this.comboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// lUnit
			// 
			this.lUnit.AutoSize = true;
			this.lUnit.Location = new System.Drawing.Point(234, 24);
			this.lUnit.Name = "lUnit";
			this.lUnit.Size = new System.Drawing.Size(28, 13);
			this.lUnit.TabIndex = 2;
			this.lUnit.Text = "lUnit";
			// 
			// label
			// 
			this.label.AutoSize = true;
			this.label.Location = new System.Drawing.Point(13, 5);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(35, 13);
			this.label.TabIndex = 3;
			this.label.Text = "label1";
			// 
			// comboBox
			// 
			this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox.FormattingEnabled = true;
			this.comboBox.Location = new System.Drawing.Point(16, 21);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(212, 21);
			this.comboBox.TabIndex = 4;
			this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			this.comboBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.listBox_Format);
			// 
			// pAttributeCombobox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.comboBox );
			this.Controls.Add( this.label );
			this.Controls.Add( this.lUnit );
			this.Name = "pAttributeCombobox";
			this.Size = new System.Drawing.Size(358, 45);
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		private ToolTip toolTip;
		private Label label;
		private Label lUnit;
		private ComboBox comboBox;
	}
}
