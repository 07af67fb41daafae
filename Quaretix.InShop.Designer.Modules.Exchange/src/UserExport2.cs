/*
 * A wizard page that collects export settings (format, target folder, language filter, attached
 * files, text-format options) and copies them into an ExportData object. The constructor fills the
 * language list and selects the active language, creates a default folder under the user's
 * personal folder, and localizes the captions. The host must call LoadConfig before ValidateForm
 * or FillData, because FillData writes into the object LoadConfig stores. ValidateForm checks the
 * folder text and then always calls FillData. Every handler catches its exceptions and logs them
 * through ProtocolSender instead of rethrowing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    public partial class UserExport2 : UserControl, IWizzardItem
    {
        LanguageCollection _Langs;

        public FolderBrowserDialog Dialog
        {
            get { return dialog; }
        }

        public bool ExportWithFiles
        {
            get { return chbWithFiles.Checked; }
        }

        /// <summary>
        /// Setting this replaces the combo items with the collection's items, shown by their Name.
        /// A null collection leaves the list empty.
        /// </summary>
        internal LanguageCollection Langs
        {
            get { return _Langs; }
            set
            {
                _Langs = value;
                this.cbLangs.Items.Clear();

                if (_Langs != null)
                {
                    for (int i = 0; i < _Langs.Count; i++)
                        cbLangs.Items.Add(_Langs[i]);

                    cbLangs.DisplayMember = "Name";
                }
            }
        }

        public Language SelectedLanguage
        {
            get
            {
                return cbLangs.SelectedItem as Language;
            }
        }

        public bool OnlyOneLanguage
        {
            get
            {
                return chbSelectLang.Checked;
            }
        }

        /// <summary>
        /// The enum value matches the combo index: XML, CSV, TXT in designer order. With nothing
        /// selected the getter casts -1. The setter raises SelectedIndexChanged, which updates the
        /// options group.
        /// </summary>
        public EnumExchangeFile FileType
        {
            get { return (EnumExchangeFile)cbExportType.SelectedIndex; }
            set { cbExportType.SelectedIndex = (int)value; }
        }

        /// <summary>
        /// Returns the literal text "&amp;quot;" when quoting is checked, otherwise an empty
        /// string.
        /// </summary>
        public string IdiomSeparator
        {
            get
            {
                string result = string.Empty;
                if (chbIdiomSeparatorEnabled.Checked)
                    result = "&quot;";
                return result;
            }
        }

        public string ColumnSeparator
        {
            get
            {
                string separator = string.Empty;
                // Index 0 gives ";", 1 gives ",", 2 gives a tab. Any other index, such as -1 with
                // nothing selected, gives an empty string.
                switch (cbColumnSeparator.SelectedIndex)
                {
                    case 0: separator = ";";
                        break;
                    case 1: separator = ",";
                        break;
                    case 2: separator = "\t";
                        break;
                }
                return separator;
            }
        }

        public bool ColumnLabelsEnabled
        {
            get { return chbColumnLabelsEnabled.Checked; }
        }

        public ExportData Data
        {
            get { return _data; }
        }

        public string DirName
        {
            get { return txFileName.Text; }
        }

        public UserExport2()
        {
            try
            {
                InitializeComponent();

                gbFormatCSV.Enabled = cbExportType.SelectedIndex == 1;
                // Turning the check on raises CheckedChanged, which enables the language combo.
                chbSelectLang.Checked = true;

                Langs = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
                SetActiveLangauge(InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage);

                txFileName.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"InShop4\export");
                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(txFileName.Text);

                cbColumnSeparator.SelectedIndex = 0;
                // Selecting index 0 raises cbExportType_SelectedIndexChanged. That handler
                // recomputes the options group's Enabled state, which replaces the value set
                // earlier in this constructor.
                cbExportType.SelectedIndex = 0;

                lblTitle.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2786);
                lblSelectDirectory.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2788);
                chbSelectLang.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2789);
                chbWithFiles.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2790);
                gbFormatCSV.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2791);
                chbColumnLabelsEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2792);
                chbIdiomSeparatorEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2794);
                lblSeparator.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2793);
                lblSelectFormat.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2787);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        public bool CancelAction()
        {
            return true;
        }

        public void SetActiveLangauge(Language Lang)
        {
            // Linear search that selects the first item whose Compare returns true. If nothing
            // matches, the current selection stays.
            try
            {
                for (int i = 0; i < cbLangs.Items.Count; i++)
                    if ((cbLangs.Items[i] as Language).Compare(Lang))
                    {
                        this.cbLangs.SelectedIndex = i;
                        break;
                    }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Defaults used when the second format is chosen: quoting on, semicolon separator, header
        /// row on.
        /// </summary>
        private void SetCSVFormat()
        {
            try
            {
                chbIdiomSeparatorEnabled.Checked = true;
                cbColumnSeparator.SelectedIndex = 0;
                chbColumnLabelsEnabled.Checked = true;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        ExportData _data;

        public void FillData()
        {
            // An exception part-way through is logged, so Data may end up only partly updated. If
            // LoadConfig has not supplied an object, the first assignment throws and nothing is
            // written.
            try
            {
                this.Data.ColumnLabelsEnabled = this.ColumnLabelsEnabled;
                this.Data.ColumnSeparator = this.ColumnSeparator;
                this.Data.DestDir = this.DirName;
                this.Data.ExportFile = this.FileType;
                this.Data.IdiomSeparator = this.IdiomSeparator;
                this.Data.SelectedLang = chbSelectLang.Checked;
                // int.MinValue marks "no language selected". For example, it is used when the
                // Langs setter received null and the combo is empty.
                this.Data.SelectedLangID = this.SelectedLanguage == null ? int.MinValue : this.SelectedLanguage.PrimaryKey;
                this.Data.WithFiles = chbWithFiles.Checked;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        public bool ValidateForm()
        {
            // The folder is only checked for being non-empty. Whitespace text or a missing folder
            // passes.
            bool result = DirName != string.Empty;
            // Data is filled even when the check fails, so the host receives the current settings
            // either way.
            FillData();
            return result;
        }

        public void LoadConfig(IExchangeData ExchangeData)
        {
            try
            {
                // A non-ExportData argument throws InvalidCastException, which is logged. _data
                // then keeps its previous value.
                _data = (ExportData)ExchangeData;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void chbSelectLang_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cbLangs.Enabled = chbSelectLang.Checked;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an OK result replaces the folder text. Cancelling keeps the current path.
                if (Dialog.ShowDialog() == DialogResult.OK)
                {
                    txFileName.Text = Dialog.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void cbExportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The options group is enabled only for index 2, the third format. Index 1 instead
                // resets the options to the CSV defaults without enabling the group.
                gbFormatCSV.Enabled = cbExportType.SelectedIndex == 2;
                if (cbExportType.SelectedIndex == 1)
                    SetCSVFormat();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
    }
}
