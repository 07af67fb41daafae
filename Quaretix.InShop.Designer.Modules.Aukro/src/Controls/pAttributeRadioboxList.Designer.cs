namespace Quaretix.InShop.Designer.Modules.Aukro.Controls {
  partial class pAttributeRadioboxList {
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
      this.lUnit = new System.Windows.Forms.Label();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.label = new System.Windows.Forms.Label();
      this.listBox = new System.Windows.Forms.CheckedListBox();
      this.SuspendLayout();
      // 
      // lUnit
      // 
      this.lUnit.AutoSize = true;
      this.lUnit.Location = new System.Drawing.Point(297, 11);
      this.lUnit.Name = "lUnit";
      this.lUnit.Size = new System.Drawing.Size(28, 13);
      this.lUnit.TabIndex = 2;
      this.lUnit.Text = "lUnit";
      // 
      // label
      // 
      this.label.AutoSize = true;
      this.label.Location = new System.Drawing.Point(13, 11);
      this.label.Name = "label";
      this.label.Size = new System.Drawing.Size(35, 13);
      this.label.TabIndex = 3;
      this.label.Text = "label1";
      // 
      // listBox
      // 
      this.listBox.FormattingEnabled = true;
      this.listBox.Location = new System.Drawing.Point(16, 27);
      this.listBox.Name = "listBox";
      this.listBox.Size = new System.Drawing.Size(306, 109);
      this.listBox.TabIndex = 4;
      this.listBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.listBox_Format);
      this.listBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listBox_ItemCheck);
      // 
      // pAttributeRadioboxList
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.listBox);
      this.Controls.Add(this.label);
      this.Controls.Add(this.lUnit);
      this.Name = "pAttributeRadioboxList";
      this.Size = new System.Drawing.Size(357, 150);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label lUnit;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Label label;
    private System.Windows.Forms.CheckedListBox listBox;


  }
}
