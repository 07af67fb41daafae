namespace Quaretix.InShop.Designer.Modules.WizardModule
{
  partial class DefaultWizard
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultWizard));
      this.pnlWizardPages = new System.Windows.Forms.Panel();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnBack = new System.Windows.Forms.Button();
      this.btnNext = new System.Windows.Forms.Button();
      this.lblHeadLine = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.lblStepOfNumber = new System.Windows.Forms.Label();
      this.pbHeadLineIco = new System.Windows.Forms.PictureBox();
      this.panel2 = new System.Windows.Forms.Panel();
      this.pnlNavigator = new System.Windows.Forms.Panel();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).BeginInit();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlWizardPages
      // 
      this.pnlWizardPages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlWizardPages.BackColor = System.Drawing.Color.Transparent;
      this.pnlWizardPages.Location = new System.Drawing.Point(129, 75);
      this.pnlWizardPages.Name = "pnlWizardPages";
      this.pnlWizardPages.Size = new System.Drawing.Size(553, 315);
      this.pnlWizardPages.TabIndex = 8;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(617, 8);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 26);
      this.btnCancel.TabIndex = 7;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnBack
      // 
      this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnBack.Location = new System.Drawing.Point(434, 8);
      this.btnBack.Name = "btnBack";
      this.btnBack.Size = new System.Drawing.Size(75, 26);
      this.btnBack.TabIndex = 6;
      this.btnBack.Text = "Back";
      this.btnBack.UseVisualStyleBackColor = true;
      this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
      // 
      // btnNext
      // 
      this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnNext.Location = new System.Drawing.Point(515, 8);
      this.btnNext.Name = "btnNext";
      this.btnNext.Size = new System.Drawing.Size(75, 26);
      this.btnNext.TabIndex = 5;
      this.btnNext.Text = "Next";
      this.btnNext.UseVisualStyleBackColor = true;
      this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
      // 
      // lblHeadLine
      // 
      this.lblHeadLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.lblHeadLine.BackColor = System.Drawing.Color.Transparent;
      this.lblHeadLine.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.lblHeadLine.Location = new System.Drawing.Point(56, 9);
      this.lblHeadLine.Name = "lblHeadLine";
      this.lblHeadLine.Size = new System.Drawing.Size(598, 32);
      this.lblHeadLine.TabIndex = 11;
      this.lblHeadLine.Text = "Head Line";
      this.lblHeadLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.panel1.Controls.Add(this.lblStepOfNumber);
      this.panel1.Controls.Add(this.pbHeadLineIco);
      this.panel1.Controls.Add(this.lblHeadLine);
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(693, 69);
      this.panel1.TabIndex = 12;
      this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
      // 
      // lblStepOfNumber
      // 
      this.lblStepOfNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.lblStepOfNumber.BackColor = System.Drawing.Color.Transparent;
      this.lblStepOfNumber.Location = new System.Drawing.Point(57, 36);
      this.lblStepOfNumber.Name = "lblStepOfNumber";
      this.lblStepOfNumber.Size = new System.Drawing.Size(246, 19);
      this.lblStepOfNumber.TabIndex = 12;
      this.lblStepOfNumber.Text = "Number of step";
      this.lblStepOfNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // pbHeadLineIco
      // 
      this.pbHeadLineIco.Image = global::WizardModule.Properties.Resources.pruvodce32;
      this.pbHeadLineIco.Location = new System.Drawing.Point(12, 17);
      this.pbHeadLineIco.Name = "pbHeadLineIco";
      this.pbHeadLineIco.Size = new System.Drawing.Size(38, 38);
      this.pbHeadLineIco.TabIndex = 10;
      this.pbHeadLineIco.TabStop = false;
      // 
      // panel2
      // 
      this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel2.Controls.Add(this.btnNext);
      this.panel2.Controls.Add(this.btnBack);
      this.panel2.Controls.Add(this.btnCancel);
      this.panel2.Location = new System.Drawing.Point(-11, 396);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(717, 56);
      this.panel2.TabIndex = 13;
      // 
      // pnlNavigator
      // 
      this.pnlNavigator.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.pnlNavigator.BackgroundImage = global::WizardModule.Properties.Resources.ManagerIconBackground;
      this.pnlNavigator.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.pnlNavigator.Location = new System.Drawing.Point(0, 75);
      this.pnlNavigator.Name = "pnlNavigator";
      this.pnlNavigator.Size = new System.Drawing.Size(123, 315);
      this.pnlNavigator.TabIndex = 0;
      // 
      // DefaultWizard
      // 
      this.AcceptButton = this.btnNext;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(694, 439);
      this.Controls.Add(this.pnlNavigator);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.pnlWizardPages);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.HelpButton = true;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DefaultWizard";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "DefaultWizard";
      this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.DefaultWizard_HelpButtonClicked);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DefaultWizard_FormClosing);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.DefaultWizard_Paint);
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).EndInit();
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    public System.Windows.Forms.Panel pnlWizardPages;
    public System.Windows.Forms.Button btnCancel;
    public System.Windows.Forms.Button btnBack;
    public System.Windows.Forms.Button btnNext;
    public System.Windows.Forms.PictureBox pbHeadLineIco;
    private System.Windows.Forms.Label lblHeadLine;
    private System.Windows.Forms.Label lblStepOfNumber;
    protected System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel pnlNavigator;
    protected System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.ToolTip toolTip1;
  }
}
