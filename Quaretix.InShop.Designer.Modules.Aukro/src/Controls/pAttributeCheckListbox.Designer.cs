using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
	partial class pAttributeCheckListbox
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
			this.listBox = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// lUnit
			// 
			this.lUnit.AutoSize = true;
			this.lUnit.Location = new System.Drawing.Point(299, 4);
			this.lUnit.Name = "lUnit";
			this.lUnit.Size = new System.Drawing.Size(28, 13);
			this.lUnit.TabIndex = 2;
			this.lUnit.Text = "lUnit";
			// 
			// label
			// 
			this.label.AutoSize = true;
			this.label.Location = new System.Drawing.Point(13, 4);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(35, 13);
			this.label.TabIndex = 3;
			this.label.Text = "label1";
			// 
			// listBox
			// 
			this.listBox.CheckOnClick = true;
			this.listBox.FormattingEnabled = true;
			this.listBox.Location = new System.Drawing.Point(16, 20);
			this.listBox.Name = "listBox";
			this.listBox.Size = new System.Drawing.Size(306, 79);
			this.listBox.TabIndex = 4;
			this.listBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listBox_ItemCheck);
			this.listBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.listBox_Format);
			// 
			// pAttributeCheckListbox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.listBox );
			this.Controls.Add( this.label );
			this.Controls.Add( this.lUnit );
			this.Name = "pAttributeCheckListbox";
			this.Size = new System.Drawing.Size(357, 110);
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		private ToolTip toolTip;
		private Label label;
		private Label lUnit;
		private CheckedListBox listBox;
	}
}
