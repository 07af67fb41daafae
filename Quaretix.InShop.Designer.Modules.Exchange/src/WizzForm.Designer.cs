using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    partial class WizzForm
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlBack = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlClientPanel = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlButtons = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlBack.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(228, 381);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(122, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlBack
            // 
            this.pnlBack.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBack.Controls.Add(this.pnlClientPanel);
            this.pnlBack.Controls.Add(this.pnlButtons);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(228, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Padding = new System.Windows.Forms.Padding(15, 15, 15, 0);
            this.pnlBack.Size = new System.Drawing.Size(383, 381);
            this.pnlBack.TabIndex = 3;
            this.pnlBack.Paint += new System.Windows.Forms.PaintEventHandler(this.WizzForm_Paint);
            // 
            // pnlClientPanel
            // 
            this.pnlClientPanel.BackColor = System.Drawing.Color.Transparent;
            this.pnlClientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientPanel.Location = new System.Drawing.Point(15, 15);
            this.pnlClientPanel.Name = "pnlClientPanel";
            this.pnlClientPanel.Size = new System.Drawing.Size(353, 323);
            this.pnlClientPanel.TabIndex = 7;
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.Color.Transparent;
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnBack);
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(15, 338);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(353, 43);
            this.pnlButtons.TabIndex = 6;
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.BackColor = System.Drawing.SystemColors.Control;
            this.btnBack.Location = new System.Drawing.Point(200, 12);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 21);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "< Zpět";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.BackColor = System.Drawing.SystemColors.Control;
            this.btnNext.Location = new System.Drawing.Point(278, 12);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 21);
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = "Další >";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // WizzForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(611, 381);
            this.Controls.Add(this.pnlBack);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WizzForm";
            this.Text = "Průvodce exportem dat";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizzForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlBack.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnCancel;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlBack;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlClientPanel;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel pnlButtons;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnNext;

        public ExportData ExportData
        {
            get
            {
                if (_Data is ExportData) return (ExportData)_Data; else return null;
            }
        }

        public int Cursor
        {
            get { return Index; }
        }

        public Button NextButton
        {
            get { return btnNext; }
        } 
        
        public Button BackButton
        {
            get { return btnBack; }
        }

        public bool PictureVisible
        {
            get { return pictureBox1.Visible; }
            set { pictureBox1.Visible= value; }
        }

        
        public ImportData ImportData
        {
            get
            {
                if (_Data is ImportData) return (ImportData)_Data; else return null;
            }
        }

        internal IExchangeData Data
        {
            get
            {

                return _Data;
            }
        }

        public EnumExchangeDirect ExchangeDirect
        {
            get
            {

                return _ExchangeDirect;
            }
            set
            {
                switch (value)
                {
                    case EnumExchangeDirect.EXPORT: _Data = new ExportData(); break;
                    case EnumExchangeDirect.IMPORT: _Data = new ImportData(); break;
                }

                _ExchangeDirect = value;
            }
        }

        private void LoadExportControls()
        {
            pictureBox1.Image = global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.export;
            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeExportTitle);
            wizList.Add(new UserExport2());
            wizList.Add(new UserExport1());
            wizList.Add(new UserExportFilters());
            wizList.Add(new UserExport3());
        }

        private void LoadXmlImportControls()
        {
            pictureBox1.Image = global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.import;
            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeImportTitle);
            wizList.Add(new ImportUserControl());
            wizList.Add(new ImportUserFinish());
        }

        private void LoadTxtImportControls()
        {
            pictureBox1.Image = global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.import;
            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeImportTitle);
            wizList.Add(new ImportUserControl());
            wizList.Add(new csvmapping());
            wizList.Add(new ImportUserFinish());
        }

        public bool Initialize()
        {
            bool Result = false;
            switch (_ExchangeDirect)
            {
                case EnumExchangeDirect.EXPORT:
                    LoadExportControls();

                    Result = true;
                    break;

                case EnumExchangeDirect.IMPORT:
                    if (ImportData.ImportFileType == EnumExchangeFile.XML)
                        LoadXmlImportControls();
                    else
                        LoadTxtImportControls();
                    Result = true;
                    break;

                case EnumExchangeDirect.UNDEFINED:
                    Result = false;
                    break;
            }

            if (Result) ShowFirst();

            return Result;
        }
    }
}
