/*
 * Lets the user point to the accounting program's executable, and checks on OK that the file
 * exists before the dialog closes with DialogResult.OK. The caller presets MoneyAppPath and
 * IsAutoFinderMode. In auto mode, when the preset path is missing, the Load handler fills in the
 * first default install path that exists.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    /// <summary>
    /// Dialog pro vyber programu Money S3 (MonS3.exe); v automatickem rezimu nejprve zkusi
    /// obvykla umisteni instalace.
    /// </summary>
    public class MoneyFinderForm : Form
    {
        private Label lblInfo;
        private TextBox txbMoneyAppPath;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;
        private OpenFileDialog ofdMoneyFile;
        private bool isAutoFinderMode = false;

        public MoneyFinderForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblInfo = new Label();
            txbMoneyAppPath = new TextBox();
            btnBrowse = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            ofdMoneyFile = new OpenFileDialog();
            SuspendLayout();
            lblInfo.Location = new Point(12, 12);
            lblInfo.Size = new Size(460, 32);
            lblInfo.Name = "lblInfo";
            lblInfo.Text = "Zadejte umístění programu Money S3 (MonS3.exe):";
            txbMoneyAppPath.Location = new Point(12, 48);
            txbMoneyAppPath.Size = new Size(380, 20);
            txbMoneyAppPath.Name = "txbMoneyAppPath";
            btnBrowse.Location = new Point(398, 46);
            btnBrowse.Size = new Size(75, 23);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Text = "...";
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            btnOK.Location = new Point(317, 84);
            btnOK.Size = new Size(75, 23);
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(398, 84);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Storno";
            ofdMoneyFile.Filter = "Money S3|MonS3.exe;MoneyS3.exe|*.exe|*.exe";
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(485, 119);
            Controls.Add(lblInfo);
            Controls.Add(txbMoneyAppPath);
            Controls.Add(btnBrowse);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MoneyFinderForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Money S3";
            Load += new EventHandler(MoneyFinderForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// V automatickem rezimu se dialog otevira sam (chybi platna cesta), proto se nejprve
        /// hledaji obvykla umisteni.
        /// </summary>
        public bool IsAutoFinderMode
        {
            get { return isAutoFinderMode; }
            set { isAutoFinderMode = value; }
        }

        /// <summary>
        /// Cesta k programu Money S3.
        /// </summary>
        public string MoneyAppPath
        {
            // Backed directly by the text box, so it returns whatever the user has typed, whether
            // or not that file exists.
            get { return txbMoneyAppPath.Text; }
            set { txbMoneyAppPath.Text = value; }
        }

        private void MoneyFinderForm_Load(object sender, EventArgs e)
        {
            if (isAutoFinderMode && !File.Exists(MoneyAppPath))
            {
                // Program Files is tried before Program Files (x86); the first existing candidate
                // wins and the loop stops.
                foreach (Environment.SpecialFolder folder in new Environment.SpecialFolder[] { Environment.SpecialFolder.ProgramFiles, Environment.SpecialFolder.ProgramFilesX86 })
                {
                    string path = Path.Combine(Environment.GetFolderPath(folder), @"CIGLER SOFTWARE\Money S3\MonS3.exe");
                    if (File.Exists(path))
                    {
                        MoneyAppPath = path;
                        break;
                    }
                }
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The file dialog opens on the current path when there is one, and a cancelled dialog
            // leaves the path unchanged.
            if (!string.IsNullOrEmpty(MoneyAppPath))
                ofdMoneyFile.FileName = MoneyAppPath;
            if (ofdMoneyFile.ShowDialog(this) == DialogResult.OK)
                MoneyAppPath = ofdMoneyFile.FileName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK has no DialogResult of its own, so after the warning an invalid path keeps the
            // dialog open. Only a path to an existing file sets OK and closes it.
            if (!File.Exists(MoneyAppPath))
            {
                MessageBox.Show(this, InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.InvalidMoneyFile), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
