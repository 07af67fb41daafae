/*
 * Import wizard page that collects the import settings in its controls and copies them into the
 * shared ImportData. The wizard calls LoadConfig first, which keeps the ImportData, shows or hides
 * the CSV group by file type and proposes the stored file name. ValidateForm then calls FillData
 * to write every choice back and checks the file, reading a CSV header when column names are
 * expected. FillData and ValidateForm both depend on LoadConfig having set _Data.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Designer.GUI.Dialogs;
using LumenWorks.Framework.IO.Csv;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// First page of the import wizard: the import file, the import mode, the language, attached
    /// files and, for a text file, its CSV format. The choices are written to ImportData by FillData.
    /// </summary>
    public class ImportUserControl : UserControl, IWizzardItem
    {
        /// <summary>
        /// Set by LoadConfig; FillData and ValidateForm throw NullReferenceException while it is
        /// still null.
        /// </summary>
        private ImportData _Data;

        public ImportUserControl()
        {
            InitializeComponent();
            // Any failure while filling the combos is logged and not rethrown, so the page still
            // opens with whatever was set up before the error.
            try
            {
                // Index 1 is the second import mode item, which FillData turns into EnumImportMode
                // value 0. Separator index 0 means semicolon.
                cbImportMode.SelectedIndex = 1;
                cbColumnSeparator.SelectedIndex = 0;

                LanguageCollection langs = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
                for (int i = 0; i < langs.Count; i++)
                {
                    cbLangs.Items.Add(langs[i]);
                    // The active language is preselected, but the combo stays disabled until
                    // chbSelectLang is checked.
                    if (langs[i].Compare(InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage))
                        cbLangs.SelectedIndex = i;
                }
                cbLangs.DisplayMember = "Name";

                lblSeparator.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2793);
                chbSelectLang.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2789);
                chbWithFiles.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2790);
                gbFormatCSV.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2791);
                chbColumnLabelsEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2792);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        public string FileName
        {
            get { return txFileName.Text; }
            set { txFileName.Text = value; }
        }

        /// <summary>
        /// The quote character of the text file, empty when fields are not quoted.
        /// </summary>
        public string IdiomSeparator
        {
            // Yields a one-character string or an empty one. ValidateForm uses its first
            // character, or '\0' when it is empty.
            get { return chbIdiomSeparatorEnabled.Checked ? "\"" : string.Empty; }
        }

        /// <summary>
        /// The combo items are semicolon, comma, tab, in this order.
        /// </summary>
        public string ColumnSeparator
        {
            get
            {
                // Any index other than 1 or 2, including -1 when nothing is selected, falls back
                // to semicolon.
                switch (cbColumnSeparator.SelectedIndex)
                {
                    case 1: return ",";
                    case 2: return "\t";
                    default: return ";";
                }
            }
        }

        public bool CancelAction()
        {
            return true;
        }

        public void LoadConfig(IExchangeData ExchangeData)
        {
            // The cast requires an ImportData, and the page must already sit in a WizzForm;
            // otherwise a cast or null exception is thrown.
            _Data = (ImportData)ExchangeData;
            ((WizzForm)this.ParentForm).PictureVisible = true;
            gbFormatCSV.Visible = _Data.ExchangeFileType != EnumExchangeFile.XML;
            // A name that is already typed is kept, so returning to this page does not overwrite
            // it with the stored one.
            if (txFileName.Text.Length == 0)
                txFileName.Text = _Data.ImportFile;
        }

        public void FillData()
        {
            _Data.ImportFile = txFileName.Text;
            // Files attached to the records are looked for beside the import file.
            _Data.FileDir = txFileName.Text.Length > 0 ? Path.GetDirectoryName(txFileName.Text) : string.Empty;
            // The combo items follow EnumImportMode from UNDEFINED (-1) on.
            _Data.ImportMode = (EnumImportMode)(cbImportMode.SelectedIndex - 1);
            _Data.InsertDisabled = chbInsertDisabled.Checked;
            _Data.WithFiles = chbWithFiles.Checked;
            // A language counts as chosen only when the box is checked and an item is selected.
            // With no selection the ID is int.MinValue.
            _Data.SelectedLang = chbSelectLang.Checked && cbLangs.SelectedItem != null;
            _Data.SelectedLangID = cbLangs.SelectedItem == null ? int.MinValue : ((Language)cbLangs.SelectedItem).PrimaryKey;
            // For XML, the CSV settings already in ImportData are left unchanged.
            if (_Data.ExchangeFileType != EnumExchangeFile.XML)
            {
                _Data.ColumnSeparator = ColumnSeparator;
                _Data.IdiomSeparator = IdiomSeparator;
                _Data.ColumnLabelsEnabled = chbColumnLabelsEnabled.Checked;
            }
        }

        /// <summary>
        /// The file must exist. The header of a text file with column names is read here, so a
        /// column named twice (DuplicateColumnNameException) stops the wizard on this page.
        /// </summary>
        public bool ValidateForm()
        {
            // FillData runs first so the checks below see the current control values; the data is
            // written even when validation then fails.
            FillData();
            // File.Exists is also false for an empty name, so an empty box stops the wizard with
            // the error message.
            if (!File.Exists(_Data.ImportFile))
            {
                StandardHTMLDialog.Show(ParentForm.Text, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2992), _Data.ImportFile),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (_Data.ExchangeFileType != EnumExchangeFile.XML && _Data.ColumnLabelsEnabled)
            {
                using (StreamReader reader = new StreamReader(_Data.ImportFile, StaticFunctions.GetFileEncoding(_Data.ImportFile)))
                {
                    // The first character of the separator string is the delimiter; without
                    // quoting, the quote character is '\0'.
                    CsvReader csv = new CsvReader(reader, true, _Data.ColumnSeparator[0],
                        _Data.IdiomSeparator.Length > 0 ? _Data.IdiomSeparator[0] : '\0', QuoteHandlingMethod.FieldsWithoutQuotes);
                    // Only the header is read. Any exception it raises is not caught here and
                    // leaves ValidateForm, after the using block has closed the reader.
                    csv.GetFieldHeaders();
                }
            }
            return true;
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Until LoadConfig has set _Data, the dialog offers the CSV filter.
                dialog.Filter = _Data != null && _Data.ExchangeFileType == EnumExchangeFile.XML ? "XML (*.xml)|*.xml|*.*|*.*" : "CSV (*.csv;*.txt)|*.csv;*.txt|*.*|*.*";
                if (dialog.ShowDialog() == DialogResult.OK)
                    txFileName.Text = dialog.FileName;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void chbSelectLang_CheckedChanged(object sender, EventArgs e)
        {
            // The language combo can be used only while the box is checked.
            cbLangs.Enabled = chbSelectLang.Checked;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The item order of cbImportMode and cbColumnSeparator set here is what FillData and
        /// ColumnSeparator map by index, so reordering or inserting items changes the imported
        /// settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSelectFile = new System.Windows.Forms.Label();
            this.txFileName = new System.Windows.Forms.TextBox();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.lblImportMode = new System.Windows.Forms.Label();
            this.cbImportMode = new System.Windows.Forms.ComboBox();
            this.chbInsertDisabled = new System.Windows.Forms.CheckBox();
            this.chbSelectLang = new System.Windows.Forms.CheckBox();
            this.cbLangs = new System.Windows.Forms.ComboBox();
            this.chbWithFiles = new System.Windows.Forms.CheckBox();
            this.gbFormatCSV = new System.Windows.Forms.GroupBox();
            this.chbColumnLabelsEnabled = new System.Windows.Forms.CheckBox();
            this.lblSeparator = new System.Windows.Forms.Label();
            this.cbColumnSeparator = new System.Windows.Forms.ComboBox();
            this.chbIdiomSeparatorEnabled = new System.Windows.Forms.CheckBox();
            this.dialog = new System.Windows.Forms.OpenFileDialog();
            this.gbFormatCSV.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Import dat";
            // 
            // lblSelectFile
            // 
            this.lblSelectFile.AutoSize = true;
            this.lblSelectFile.Location = new System.Drawing.Point(3, 30);
            this.lblSelectFile.Name = "lblSelectFile";
            this.lblSelectFile.Text = "Soubor:";
            // 
            // txFileName
            // 
            this.txFileName.Location = new System.Drawing.Point(6, 46);
            this.txFileName.Name = "txFileName";
            this.txFileName.Size = new System.Drawing.Size(300, 20);
            this.txFileName.TabIndex = 0;
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Location = new System.Drawing.Point(312, 45);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(30, 22);
            this.btnSelectFile.TabIndex = 1;
            this.btnSelectFile.Text = "...";
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // lblImportMode
            // 
            this.lblImportMode.AutoSize = true;
            this.lblImportMode.Location = new System.Drawing.Point(3, 76);
            this.lblImportMode.Name = "lblImportMode";
            this.lblImportMode.Text = "Způsob importu:";
            // 
            // cbImportMode
            // 
            this.cbImportMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbImportMode.Items.AddRange(new object[] { "Podle souboru", "Všechny záznamy", "Jen změny", "Jen nové záznamy" });
            this.cbImportMode.Location = new System.Drawing.Point(120, 73);
            this.cbImportMode.Name = "cbImportMode";
            this.cbImportMode.Size = new System.Drawing.Size(186, 21);
            this.cbImportMode.TabIndex = 2;
            // 
            // chbInsertDisabled
            // 
            this.chbInsertDisabled.AutoSize = true;
            this.chbInsertDisabled.Location = new System.Drawing.Point(6, 100);
            this.chbInsertDisabled.Name = "chbInsertDisabled";
            this.chbInsertDisabled.TabIndex = 3;
            this.chbInsertDisabled.Text = "Nevkládat nové záznamy";
            // 
            // chbSelectLang
            // 
            this.chbSelectLang.AutoSize = true;
            this.chbSelectLang.Location = new System.Drawing.Point(6, 124);
            this.chbSelectLang.Name = "chbSelectLang";
            this.chbSelectLang.TabIndex = 4;
            this.chbSelectLang.CheckedChanged += new System.EventHandler(this.chbSelectLang_CheckedChanged);
            // 
            // cbLangs
            // 
            this.cbLangs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLangs.Enabled = false;
            this.cbLangs.Location = new System.Drawing.Point(180, 122);
            this.cbLangs.Name = "cbLangs";
            this.cbLangs.Size = new System.Drawing.Size(126, 21);
            this.cbLangs.TabIndex = 5;
            // 
            // chbWithFiles
            // 
            this.chbWithFiles.AutoSize = true;
            this.chbWithFiles.Location = new System.Drawing.Point(6, 148);
            this.chbWithFiles.Name = "chbWithFiles";
            this.chbWithFiles.TabIndex = 6;
            // 
            // gbFormatCSV
            // 
            this.gbFormatCSV.Controls.Add(this.chbColumnLabelsEnabled);
            this.gbFormatCSV.Controls.Add(this.lblSeparator);
            this.gbFormatCSV.Controls.Add(this.cbColumnSeparator);
            this.gbFormatCSV.Controls.Add(this.chbIdiomSeparatorEnabled);
            this.gbFormatCSV.Location = new System.Drawing.Point(6, 174);
            this.gbFormatCSV.Name = "gbFormatCSV";
            this.gbFormatCSV.Size = new System.Drawing.Size(336, 96);
            this.gbFormatCSV.TabIndex = 7;
            this.gbFormatCSV.TabStop = false;
            // 
            // chbColumnLabelsEnabled
            // 
            this.chbColumnLabelsEnabled.AutoSize = true;
            this.chbColumnLabelsEnabled.Checked = true;
            this.chbColumnLabelsEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbColumnLabelsEnabled.Location = new System.Drawing.Point(9, 19);
            this.chbColumnLabelsEnabled.Name = "chbColumnLabelsEnabled";
            this.chbColumnLabelsEnabled.TabIndex = 0;
            // 
            // lblSeparator
            // 
            this.lblSeparator.AutoSize = true;
            this.lblSeparator.Location = new System.Drawing.Point(6, 46);
            this.lblSeparator.Name = "lblSeparator";
            // 
            // cbColumnSeparator
            // 
            this.cbColumnSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColumnSeparator.Items.AddRange(new object[] { "; (středník)", ", (čárka)", "tabulátor" });
            this.cbColumnSeparator.Location = new System.Drawing.Point(114, 43);
            this.cbColumnSeparator.Name = "cbColumnSeparator";
            this.cbColumnSeparator.Size = new System.Drawing.Size(121, 21);
            this.cbColumnSeparator.TabIndex = 1;
            // 
            // chbIdiomSeparatorEnabled
            // 
            this.chbIdiomSeparatorEnabled.AutoSize = true;
            this.chbIdiomSeparatorEnabled.Location = new System.Drawing.Point(9, 70);
            this.chbIdiomSeparatorEnabled.Name = "chbIdiomSeparatorEnabled";
            this.chbIdiomSeparatorEnabled.TabIndex = 2;
            this.chbIdiomSeparatorEnabled.Text = "Texty v uvozovkách";
            // 
            // ImportUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSelectFile);
            this.Controls.Add(this.txFileName);
            this.Controls.Add(this.btnSelectFile);
            this.Controls.Add(this.lblImportMode);
            this.Controls.Add(this.cbImportMode);
            this.Controls.Add(this.chbInsertDisabled);
            this.Controls.Add(this.chbSelectLang);
            this.Controls.Add(this.cbLangs);
            this.Controls.Add(this.chbWithFiles);
            this.Controls.Add(this.gbFormatCSV);
            this.Name = "ImportUserControl";
            this.Size = new System.Drawing.Size(353, 323);
            this.gbFormatCSV.ResumeLayout(false);
            this.gbFormatCSV.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSelectFile;
        private System.Windows.Forms.TextBox txFileName;
        private System.Windows.Forms.Button btnSelectFile;
        private System.Windows.Forms.Label lblImportMode;
        private System.Windows.Forms.ComboBox cbImportMode;
        private System.Windows.Forms.CheckBox chbInsertDisabled;
        private System.Windows.Forms.CheckBox chbSelectLang;
        private System.Windows.Forms.ComboBox cbLangs;
        private System.Windows.Forms.CheckBox chbWithFiles;
        private System.Windows.Forms.GroupBox gbFormatCSV;
        /// <summary>
        /// Checked by default, so a header row is expected unless the user clears the box.
        /// </summary>
        private System.Windows.Forms.CheckBox chbColumnLabelsEnabled;
        private System.Windows.Forms.Label lblSeparator;
        private System.Windows.Forms.ComboBox cbColumnSeparator;
        private System.Windows.Forms.CheckBox chbIdiomSeparatorEnabled;
        private System.Windows.Forms.OpenFileDialog dialog;
    }
}
