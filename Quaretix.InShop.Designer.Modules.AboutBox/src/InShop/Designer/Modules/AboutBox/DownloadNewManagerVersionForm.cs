/*
 * Builds a fixed question dialog with OK and Cancel buttons, whose DialogResult the caller reads
 * from ShowDialog. The constructor localizes every text through InstanceInfo.Infrastructure, so
 * that must be set before the form is created.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.AboutBox
{
    /// <summary>
    /// Dotaz při startu, je-li na serveru aktualizací novější verze: OK = stáhnout.
    /// </summary>
    public class DownloadNewManagerVersionForm : Form
    {
        private Label lblQuestion;
        private Button btnOK;
        private Button btnCancel;

        public DownloadNewManagerVersionForm()
        {
            InitializeComponent();
            ThemeColorManager.ThemeForm(this);
            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2459);
            lblQuestion.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2454);
            btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);
            btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(74);
        }

        private void InitializeComponent()
        {
            this.lblQuestion = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblQuestion
            // 
            this.lblQuestion.Location = new Point(12, 12);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new Size(346, 48);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(202, 68);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(283, 68);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            // 
            // DownloadNewManagerVersionForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(370, 100);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadNewManagerVersionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
