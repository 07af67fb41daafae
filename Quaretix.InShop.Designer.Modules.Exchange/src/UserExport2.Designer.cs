namespace Quaretix.InShop.Designer.Modules.Exchange
{
    partial class UserExport2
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
            this.lblSelectDirectory = new System.Windows.Forms.Label();
            this.txFileName = new System.Windows.Forms.TextBox();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.lblSelectFormat = new System.Windows.Forms.Label();
            this.cbExportType = new System.Windows.Forms.ComboBox();
            this.dialog = new System.Windows.Forms.FolderBrowserDialog();
            this.chbWithFiles = new System.Windows.Forms.CheckBox();
            this.gbFormatCSV = new System.Windows.Forms.GroupBox();
            this.cbColumnSeparator = new System.Windows.Forms.ComboBox();
            this.lblSeparator = new System.Windows.Forms.Label();
            this.chbColumnLabelsEnabled = new System.Windows.Forms.CheckBox();
            this.chbIdiomSeparatorEnabled = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbLangs = new System.Windows.Forms.ComboBox();
            this.chbSelectLang = new System.Windows.Forms.CheckBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.gbFormatCSV.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSelectDirectory
            // 
            this.lblSelectDirectory.AutoSize = true;
            this.lblSelectDirectory.Location = new System.Drawing.Point(3, 94);
            this.lblSelectDirectory.Name = "lblSelectDirectory";
            this.lblSelectDirectory.Size = new System.Drawing.Size(150, 13);
            this.lblSelectDirectory.TabIndex = 0;
            this.lblSelectDirectory.Text = "Vyberte složku pro uložení dat";
            // 
            // txFileName
            // 
            this.txFileName.Location = new System.Drawing.Point(6, 110);
            this.txFileName.Name = "txFileName";
            this.txFileName.Size = new System.Drawing.Size(282, 20);
            this.txFileName.TabIndex = 1;
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Location = new System.Drawing.Point(294, 108);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(31, 23);
            this.btnSelectFile.TabIndex = 2;
            this.btnSelectFile.Text = "...";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // lblSelectFormat
            // 
            this.lblSelectFormat.AutoSize = true;
            this.lblSelectFormat.Location = new System.Drawing.Point(3, 43);
            this.lblSelectFormat.Name = "lblSelectFormat";
            this.lblSelectFormat.Size = new System.Drawing.Size(227, 13);
            this.lblSelectFormat.TabIndex = 3;
            this.lblSelectFormat.Text = "Vyberte požadovaný formát exportovaných dat";
            // 
            // cbExportType
            // 
            this.cbExportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbExportType.FormattingEnabled = true;
            this.cbExportType.Items.AddRange(new object[] {
            "XML soubor",
            "CSV soubor (MS Excel)",
            "TXT soubor"});
            this.cbExportType.Location = new System.Drawing.Point(6, 59);
            this.cbExportType.Name = "cbExportType";
            this.cbExportType.Size = new System.Drawing.Size(132, 21);
            this.cbExportType.TabIndex = 4;
            this.cbExportType.SelectedIndexChanged += new System.EventHandler(this.cbExportType_SelectedIndexChanged);
            // 
            // chbWithFiles
            // 
            this.chbWithFiles.AutoSize = true;
            this.chbWithFiles.Location = new System.Drawing.Point(6, 181);
            this.chbWithFiles.Name = "chbWithFiles";
            this.chbWithFiles.Size = new System.Drawing.Size(306, 17);
            this.chbWithFiles.TabIndex = 8;
            this.chbWithFiles.Text = "Exportovat včetně přidružených obrázků a dalších souborů";
            this.chbWithFiles.UseVisualStyleBackColor = true;
            // 
            // gbFormatCSV
            // 
            this.gbFormatCSV.Controls.Add(this.cbColumnSeparator);
            this.gbFormatCSV.Controls.Add(this.lblSeparator);
            this.gbFormatCSV.Controls.Add(this.chbColumnLabelsEnabled);
            this.gbFormatCSV.Controls.Add(this.chbIdiomSeparatorEnabled);
            this.gbFormatCSV.Location = new System.Drawing.Point(0, 208);
            this.gbFormatCSV.Name = "gbFormatCSV";
            this.gbFormatCSV.Size = new System.Drawing.Size(325, 100);
            this.gbFormatCSV.TabIndex = 9;
            this.gbFormatCSV.TabStop = false;
            this.gbFormatCSV.Text = "Formát TXT";
            // 
            // cbColumnSeparator
            // 
            this.cbColumnSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColumnSeparator.FormattingEnabled = true;
            this.cbColumnSeparator.Items.AddRange(new object[] {
            "středník",
            "čárka",
            "tabulátor"});
            this.cbColumnSeparator.Location = new System.Drawing.Point(74, 62);
            this.cbColumnSeparator.Name = "cbColumnSeparator";
            this.cbColumnSeparator.Size = new System.Drawing.Size(121, 21);
            this.cbColumnSeparator.TabIndex = 13;
            // 
            // lblSeparator
            // 
            this.lblSeparator.AutoSize = true;
            this.lblSeparator.Location = new System.Drawing.Point(3, 65);
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.Size = new System.Drawing.Size(62, 13);
            this.lblSeparator.TabIndex = 12;
            this.lblSeparator.Text = "Oddělovač:";
            // 
            // chbColumnLabelsEnabled
            // 
            this.chbColumnLabelsEnabled.AutoSize = true;
            this.chbColumnLabelsEnabled.Checked = true;
            this.chbColumnLabelsEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbColumnLabelsEnabled.Location = new System.Drawing.Point(6, 18);
            this.chbColumnLabelsEnabled.Name = "chbColumnLabelsEnabled";
            this.chbColumnLabelsEnabled.Size = new System.Drawing.Size(172, 17);
            this.chbColumnLabelsEnabled.TabIndex = 11;
            this.chbColumnLabelsEnabled.Text = "Názvy sloupců v prvním řádku";
            this.chbColumnLabelsEnabled.UseVisualStyleBackColor = true;
            // 
            // chbIdiomSeparatorEnabled
            // 
            this.chbIdiomSeparatorEnabled.AutoSize = true;
            this.chbIdiomSeparatorEnabled.Location = new System.Drawing.Point(6, 41);
            this.chbIdiomSeparatorEnabled.Name = "chbIdiomSeparatorEnabled";
            this.chbIdiomSeparatorEnabled.Size = new System.Drawing.Size(160, 17);
            this.chbIdiomSeparatorEnabled.TabIndex = 10;
            this.chbIdiomSeparatorEnabled.Text = "Uvozovat jednotlivé sloupce";
            this.chbIdiomSeparatorEnabled.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 182);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0, 13);
            this.label4.TabIndex = 10;
            // 
            // cbLangs
            // 
            this.cbLangs.FormattingEnabled = true;
            this.cbLangs.Location = new System.Drawing.Point(194, 146);
            this.cbLangs.Name = "cbLangs";
            this.cbLangs.Size = new System.Drawing.Size(131, 21);
            this.cbLangs.TabIndex = 11;
            // 
            // chbSelectLang
            // 
            this.chbSelectLang.AutoSize = true;
            this.chbSelectLang.Location = new System.Drawing.Point(6, 148);
            this.chbSelectLang.Name = "chbSelectLang";
            this.chbSelectLang.Size = new System.Drawing.Size(182, 17);
            this.chbSelectLang.TabIndex = 12;
            this.chbSelectLang.Text = "Exportovat pouze texty pro jazyk:";
            this.chbSelectLang.UseVisualStyleBackColor = true;
            this.chbSelectLang.CheckedChanged += new System.EventHandler(this.chbSelectLang_CheckedChanged);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(261, 20);
            this.lblTitle.TabIndex = 13;
            this.lblTitle.Text = "Vítá vás průvodce exportem dat";
            // 
            // UserExport2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.chbSelectLang);
            this.Controls.Add(this.cbLangs);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.gbFormatCSV);
            this.Controls.Add(this.chbWithFiles);
            this.Controls.Add(this.cbExportType);
            this.Controls.Add(this.lblSelectFormat);
            this.Controls.Add(this.btnSelectFile);
            this.Controls.Add(this.txFileName);
            this.Controls.Add(this.lblSelectDirectory);
            this.Name = "UserExport2";
            this.Size = new System.Drawing.Size(414, 308);
            this.gbFormatCSV.ResumeLayout(false);
            this.gbFormatCSV.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblSelectDirectory;
        private System.Windows.Forms.TextBox txFileName;
        private System.Windows.Forms.Button btnSelectFile;
        private System.Windows.Forms.Label lblSelectFormat;
        private System.Windows.Forms.ComboBox cbExportType;
        private System.Windows.Forms.FolderBrowserDialog dialog;
        private System.Windows.Forms.CheckBox chbWithFiles;
        private System.Windows.Forms.GroupBox gbFormatCSV;
        private System.Windows.Forms.ComboBox cbColumnSeparator;
        private System.Windows.Forms.Label lblSeparator;
        private System.Windows.Forms.CheckBox chbColumnLabelsEnabled;
        private System.Windows.Forms.CheckBox chbIdiomSeparatorEnabled;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbLangs;
        private System.Windows.Forms.CheckBox chbSelectLang;
        private System.Windows.Forms.Label lblTitle;
    }
}
