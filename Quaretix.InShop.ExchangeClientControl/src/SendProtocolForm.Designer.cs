using Quaretix.InShop.Designer.GUI.Components;
namespace Quaretix.InShop.Designer.Modules.Exchange
{
  partial class SendProtocolForm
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
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.lError = new System.Windows.Forms.Label();
      this.avThinPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
      this.lSubject = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.lNote = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.lEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.SuspendLayout();
      // 
      // btnOK
      // 
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Location = new System.Drawing.Point(162, 271);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 10;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(243, 271);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 11;
      this.btnCancel.Text = "Storno";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // lError
      // 
      this.lError.AutoSize = true;
      this.lError.ForeColor = System.Drawing.Color.Red;
      this.lError.Location = new System.Drawing.Point(12, 48);
      this.lError.Name = "lError";
      this.lError.Size = new System.Drawing.Size(35, 13);
      this.lError.TabIndex = 12;
      this.lError.Text = "label1";
      this.lError.Visible = false;
      this.lError.Click += new System.EventHandler(this.lError_Click);
      // 
      // avThinPanel1
      // 
      this.avThinPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.avThinPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.avThinPanel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.avThinPanel1.DrawBottomLine = true;
      this.avThinPanel1.DrawGradient = true;
      this.avThinPanel1.DrawLeftLine = true;
      this.avThinPanel1.DrawRightLine = true;
      this.avThinPanel1.DrawTopLine = true;
      this.avThinPanel1.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
      this.avThinPanel1.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
      this.avThinPanel1.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
      this.avThinPanel1.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
      this.avThinPanel1.GradientAngle = 90F;
      this.avThinPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.avThinPanel1.Image = null;
      this.avThinPanel1.ImageXPos = 4;
      this.avThinPanel1.ImageYPos = 3;
      this.avThinPanel1.Location = new System.Drawing.Point(0, 0);
      this.avThinPanel1.Name = "avThinPanel1";
      this.avThinPanel1.Size = new System.Drawing.Size(330, 36);
      this.avThinPanel1.TabIndex = 6;
      this.avThinPanel1.Text = "avThinPanel1";
      this.avThinPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      this.avThinPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.avThinPanel1_Paint);
      // 
      // lSubject
      // 
      this.lSubject.AcceptsReturn = true;
      this.lSubject.AcceptsTab = true;
      this.lSubject.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.lSubject.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
      this.lSubject.LabelSpacing = 8;
      this.lSubject.LabelText = "Předmět emailu";
      this.lSubject.Location = new System.Drawing.Point(12, 145);
      this.lSubject.Name = "lSubject";
      this.lSubject.Size = new System.Drawing.Size(306, 20);
      this.lSubject.TabIndex = 3;
      // 
      // lNote
      // 
      this.lNote.AcceptsReturn = true;
      this.lNote.AcceptsTab = true;
      this.lNote.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.lNote.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
      this.lNote.LabelSpacing = 3;
      this.lNote.LabelText = "Doplňující informace";
      this.lNote.Location = new System.Drawing.Point(12, 192);
      this.lNote.Multiline = true;
      this.lNote.Name = "lNote";
      this.lNote.Size = new System.Drawing.Size(306, 64);
      this.lNote.TabIndex = 5;
      // 
      // lEmail
      // 
      this.lEmail.AcceptsReturn = true;
      this.lEmail.AcceptsTab = true;
      this.lEmail.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.lEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
      this.lEmail.LabelSpacing = 8;
      this.lEmail.LabelText = "Email";
      this.lEmail.Location = new System.Drawing.Point(12, 92);
      this.lEmail.Name = "lEmail";
      this.lEmail.Size = new System.Drawing.Size(306, 20);
      this.lEmail.TabIndex = 0;
      // 
      // SendProtocolForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(330, 304);
      this.Controls.Add(this.lError);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.avThinPanel1);
      this.Controls.Add(this.lSubject);
      this.Controls.Add(this.lNote);
      this.Controls.Add(this.lEmail);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SendProtocolForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Odeslání protokolu";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SendProtocolForm_FormClosing);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Label lError;
    private AVThinPanel avThinPanel1;
    private AVLabeledEdit lEmail;
    private AVLabeledEdit lNote;
    private AVLabeledEdit lSubject;
  }
}
