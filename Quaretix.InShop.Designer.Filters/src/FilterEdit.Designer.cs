namespace Quaretix.InShop.Designer
{
  partial class FilterEdit
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.pnlClientContainer = new System.Windows.Forms.Panel();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnSwitchMode = new System.Windows.Forms.Button();
      this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
      this.chkSaveAsFast = new System.Windows.Forms.CheckBox();
      this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
      this.tpSlimHeader = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
      this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
      this.panel1.Controls.Add(this.panel2);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(5, 5);
      this.panel1.Name = "panel1";
      this.panel1.Padding = new System.Windows.Forms.Padding(1);
      this.panel1.Size = new System.Drawing.Size(754, 571);
      this.panel1.TabIndex = 0;
      // 
      // panel2
      // 
      this.panel2.BackColor = System.Drawing.SystemColors.Control;
      this.panel2.Controls.Add(this.pnlClientContainer);
      this.panel2.Controls.Add(this.warningPanel1);
      this.panel2.Controls.Add(this.tpSlimHeader);
      this.panel2.Controls.Add(this.tpHeader);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(1, 1);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(752, 569);
      this.panel2.TabIndex = 0;
      // 
      // pnlClientContainer
      // 
      this.pnlClientContainer.BackColor = System.Drawing.SystemColors.Window;
      this.pnlClientContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlClientContainer.Location = new System.Drawing.Point(0, 91);
      this.pnlClientContainer.Name = "pnlClientContainer";
      this.pnlClientContainer.Padding = new System.Windows.Forms.Padding(5);
      this.pnlClientContainer.Size = new System.Drawing.Size(752, 478);
      this.pnlClientContainer.TabIndex = 2;
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Enabled = false;
      this.btnOK.Location = new System.Drawing.Point(585, 586);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(84, 21);
      this.btnOK.TabIndex = 1;
      this.btnOK.Text = "Save";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(675, 586);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(84, 21);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnSwitchMode
      // 
      this.btnSwitchMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnSwitchMode.Location = new System.Drawing.Point(6, 582);
      this.btnSwitchMode.Name = "btnSwitchMode";
      this.btnSwitchMode.Size = new System.Drawing.Size(191, 23);
      this.btnSwitchMode.TabIndex = 3;
      this.btnSwitchMode.Text = "Přepnout do modu";
      this.btnSwitchMode.UseVisualStyleBackColor = true;
      this.btnSwitchMode.Click += new System.EventHandler(this.btnSwithMode_Click);
      // 
      // chkSaveAsFast
      // 
      this.chkSaveAsFast.AutoSize = true;
      this.chkSaveAsFast.Location = new System.Drawing.Point(251, 586);
      this.chkSaveAsFast.Name = "chkSaveAsFast";
      this.chkSaveAsFast.Size = new System.Drawing.Size(126, 17);
      this.chkSaveAsFast.TabIndex = 4;
      this.chkSaveAsFast.Text = "Uložit jako rychlý filtr";
      this.chkSaveAsFast.UseVisualStyleBackColor = true;
      // 
      // warningPanel1
      // 
      this.warningPanel1.AutoHide = true;
      this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
      this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
      this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
      this.warningPanel1.Location = new System.Drawing.Point(0, 56);
      this.warningPanel1.Name = "warningPanel1";
      this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
      this.warningPanel1.SelectedIndex = -1;
      this.warningPanel1.Size = new System.Drawing.Size(752, 35);
      this.warningPanel1.SoundForInfoEnabled = false;
      this.warningPanel1.SoundForLightWarningEnabled = false;
      this.warningPanel1.SoundsEnabled = false;
      this.warningPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Info;
      this.warningPanel1.TabIndex = 0;
      this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
      this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
      // 
      // tpSlimHeader
      // 
      this.tpSlimHeader.BackgroundImageEnabled = false;
      this.tpSlimHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.tpSlimHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.tpSlimHeader.Dock = System.Windows.Forms.DockStyle.Top;
      this.tpSlimHeader.DoubleBufferedEnabled = true;
      this.tpSlimHeader.DrawBottomLine = true;
      this.tpSlimHeader.DrawGradient = true;
      this.tpSlimHeader.DrawLeftLine = false;
      this.tpSlimHeader.DrawRightLine = false;
      this.tpSlimHeader.DrawTopLine = true;
      this.tpSlimHeader.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimHeader.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimHeader.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimHeader.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
      this.tpSlimHeader.GradientAngle = 90F;
      this.tpSlimHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.tpSlimHeader.Image = null;
      this.tpSlimHeader.ImageXPos = 4;
      this.tpSlimHeader.ImageYPos = 3;
      this.tpSlimHeader.InnerMargin = new System.Windows.Forms.Padding(0);
      this.tpSlimHeader.Location = new System.Drawing.Point(0, 25);
      this.tpSlimHeader.Name = "tpSlimHeader";
      this.tpSlimHeader.Size = new System.Drawing.Size(752, 31);
      this.tpSlimHeader.TabIndex = 1;
      this.tpSlimHeader.Text = "avThinPanel1";
      this.tpSlimHeader.TextMargin = new System.Windows.Forms.Padding(0);
      this.tpSlimHeader.ThemesEnabled = true;
      this.tpSlimHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // tpHeader
      // 
      this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
      this.tpHeader.BackgroundImageEnabled = false;
      this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
      this.tpHeader.DoubleBufferedEnabled = true;
      this.tpHeader.DrawBottomLine = true;
      this.tpHeader.DrawGradient = false;
      this.tpHeader.DrawLeftLine = false;
      this.tpHeader.DrawRightLine = false;
      this.tpHeader.DrawTopLine = false;
      this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.tpHeader.ForeColor = System.Drawing.Color.White;
      this.tpHeader.FrameBottomColor = System.Drawing.Color.Gray;
      this.tpHeader.FrameLeftColor = System.Drawing.Color.Gray;
      this.tpHeader.FrameRightColor = System.Drawing.Color.Gray;
      this.tpHeader.FrameTopColor = System.Drawing.Color.Gray;
      this.tpHeader.GradientAngle = 90F;
      this.tpHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.tpHeader.Image = null;
      this.tpHeader.ImageXPos = 4;
      this.tpHeader.ImageYPos = 3;
      this.tpHeader.InnerMargin = new System.Windows.Forms.Padding(0);
      this.tpHeader.Location = new System.Drawing.Point(0, 0);
      this.tpHeader.Name = "tpHeader";
      this.tpHeader.Size = new System.Drawing.Size(752, 25);
      this.tpHeader.TabIndex = 0;
      this.tpHeader.Text = "avThickPanel1";
      this.tpHeader.TextMargin = new System.Windows.Forms.Padding(0);
      this.tpHeader.ThemesEnabled = true;
      this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // mkToolTip1
      // 
      this.mkToolTip1.Image = null;
      this.mkToolTip1.OwnerDraw = true;
      // 
      // FilterEdit
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(764, 614);
      this.Controls.Add(this.chkSaveAsFast);
      this.Controls.Add(this.btnSwitchMode);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.panel1);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.MinimumSize = new System.Drawing.Size(640, 480);
      this.Name = "FilterEdit";
      this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 38);
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "FilterEdit";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FilterEdit_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FilterEdit_FormClosed);
      this.Load += new System.EventHandler(this.FilterEdit_Load);
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private GUI.Components.AVThickPanel tpHeader;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Panel pnlClientContainer;
    private GUI.Components.AVThinPanel tpSlimHeader;
    private System.Windows.Forms.Button btnSwitchMode;
    private GUI.Components.MKToolTip mkToolTip1;
    private System.Windows.Forms.CheckBox chkSaveAsFast;
    private GUI.Components.WarningPanel warningPanel1;


  }
}
