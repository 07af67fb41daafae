/*
 * Hosts the UserExport2 page in the shared wizard frame. When the dialog closes with any result
 * but Cancel, it validates the page and copies its export settings into the shared WizzardData. If
 * validation fails, the user is told a file name is required and the close is cancelled, so the
 * wizard stays on this page.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    public partial class ExportForm2 : WizardForm
    {
        public class EFormDataMissing: Exception
        {
            public EFormDataMissing() : base()
            {
            }
        }

        private UserExport2 clientControl = new UserExport2();
        public UserExport2 ClientControl { get { return clientControl; } }
        
        public ExportForm2()
        {

            InitializeComponent();
            this.UserControl = this.clientControl;
            this.UserControl.Dock = DockStyle.Fill;

        }

        private void ExportForm2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both Next (result Yes) and Previous (result No) reach this check; only Storno, whose
            // result is Cancel, skips validation and copying.
            if (this.DialogResult!= DialogResult.Cancel)
            {
                if (clientControl.ValidateForm())
                {
                    ExportData d;
                    
                    // WizzardData must already hold an ExportData here, because d is written to
                    // without a null check.
                    d = this.WizzardData as ExportData;

                    d.ExportFile = this.clientControl.FileType;
                    d.DestDir = this.clientControl.DirName;
                    d.WithFiles = this.clientControl.ExportWithFiles;
                    d.ColumnLabelsEnabled = this.clientControl.ColumnLabelsEnabled;
                    d.IdiomSeparator = this.clientControl.IdiomSeparator;
                    d.ColumnSeparator = this.clientControl.ColumnSeparator;
                    // With no language selected, the ID is stored as 0.
                    d.SelectedLangID = this.clientControl.SelectedLanguage == null ? 0 : this.clientControl.SelectedLanguage.PrimaryKey;
                    d.SelectedLang = this.clientControl.OnlyOneLanguage;
                }
                else
                {
                    MessageBox.Show("Musíte vyplnit název souboru");
                    // Cancelling the close event keeps the form open on this page.
                    e.Cancel = true;
                }
            }
        }
    }
}
