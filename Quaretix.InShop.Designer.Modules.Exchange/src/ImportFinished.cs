/*
 * Shows the result of an import on one page: a status icon, a result label, a button that opens
 * the protocol file in a ProtocolForm, and an ImportResults control in the lower panel. The host
 * sets Result for the text, ImportState for the icon, SetProtocol for the file path and
 * ResultingData for the record counts. The ImportState and ResultingData setters update the
 * display at once. The button text comes from the language manager, with a built-in fallback when
 * no text is found.
 */
using System;
using System.Drawing;
using System.ComponentModel;


using System.Security.Cryptography;

using System.Windows.Forms;


using Quaretix.InShop.Designer.Modules.Exchange.Properties;

using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Designer;

using System.Drawing.Imaging;

using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Displays results of import process.
    /// </summary>
    public class ImportFinished : System.Windows.Forms.UserControl
    {
        System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbResult;
        private System.Windows.Forms.Button btnShowProtocol;
        
        /// <summary>
        /// Holds the last value given to ResultingData. Only a RecordCountsByObjectType instance is
        /// ever displayed.
        /// </summary>
        object _ResultingData;
        /// <summary>
        /// Path stored by SetProtocol and read only when the protocol button is clicked; it stays
        /// null until SetProtocol is called.
        /// </summary>
        string _protocol;
        ImportResults _resultsControl;
        private System.Windows.Forms.Panel pResults;
        private System.Windows.Forms.PictureBox imgStatus;
        EnumFinishState _ImportState;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbResult = new System.Windows.Forms.Label();
            this.btnShowProtocol = new System.Windows.Forms.Button();
            this.pResults = new System.Windows.Forms.Panel();
            this.imgStatus = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.imgStatus);
            this.panel1.Controls.Add(this.btnShowProtocol);
            this.panel1.Controls.Add(this.lbResult);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(360, 50);
            this.panel1.TabIndex = 0;
            // 
            // lbResult
            // 
            this.lbResult.AutoSize = true;
            this.lbResult.Location = new System.Drawing.Point(48, 10);
            this.lbResult.Name = "lbResult";
            this.lbResult.Size = new System.Drawing.Size(42, 13);
            this.lbResult.TabIndex = 1;
            this.lbResult.Text = "Hotovo";
            // 
            // btnShowProtocol
            // 
            this.btnShowProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowProtocol.Location = new System.Drawing.Point(225, 23);
            this.btnShowProtocol.Name = "btnShowProtocol";
            this.btnShowProtocol.Size = new System.Drawing.Size(132, 23);
            this.btnShowProtocol.TabIndex = 1;
            this.btnShowProtocol.Text = "btnShowProtocol";
            this.btnShowProtocol.UseVisualStyleBackColor = true;
            this.btnShowProtocol.Click += new System.EventHandler(this.btnShowProtocol_Click);
            // 
            // pResults
            // 
            this.pResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pResults.Location = new System.Drawing.Point(0, 48);
            this.pResults.Name = "pResults";
            this.pResults.Size = new System.Drawing.Size(357, 186);
            this.pResults.TabIndex = 2;
            // 
            // imgStatus
            // 
            this.imgStatus.Location = new System.Drawing.Point(1, 3);
            this.imgStatus.Name = "imgStatus";
            this.imgStatus.Size = new System.Drawing.Size(41, 37);
            this.imgStatus.TabIndex = 18;
            this.imgStatus.TabStop = false;
            // 
            // ImportFinished
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pResults);
            this.Controls.Add(this.panel1);
            this.Name = "ImportFinished";
            this.Size = new System.Drawing.Size(360, 237);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgStatus)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportFinished"/> class.
        /// </summary>
		public ImportFinished()
		{
			InitializeComponent();
            // The results control fills pResults from its top-left corner and is anchored to all
            // four sides, so it resizes with the panel. It stays hidden until ResultingData
            // receives record counts.
            _resultsControl = new ImportResults();
            _resultsControl.Left = 0; _resultsControl.Top = 0; _resultsControl.Size = pResults.ClientSize;
            pResults.Controls.Add(_resultsControl);
            _resultsControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _resultsControl.Visible = false;
            updateGUI();
		}

        /// <summary>
        /// Result description can be set of get in this way. In appropriate language.
        /// </summary>
        public string Result
        {
            get
            {
                return this.lbResult.Text;
            }
            set
            {
                this.lbResult.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the import state.
        /// </summary>
        /// <value>The state of the import.</value>
        public EnumFinishState ImportState
        {
            get
            {
                return _ImportState;
            }
            set
            {
                _ImportState = value;
                // Setting the state also replaces the status image straight away.
                showImageStatus(value);
            }
        }

        /// <summary>
        /// Method and property set protocol path for results preview.
        /// </summary>
        /// <param name="protocolPath"></param>
        public void SetProtocol(string protocolPath)
        {
            _protocol = protocolPath;
        }

        /// <summary>
        /// Command to show protocoll text to user.
        /// </summary>
        public void ShowProtocol()
        {
        }
        

        /// <summary>
        /// Gets or sets the resulting data.
        /// </summary>
        /// <value>The resulting data.</value>
        public object ResultingData
        {
            get { return _ResultingData; }
            set { 
                // Setting ResultingData refreshes the results area at once rather than waiting for
                // a later call.
                _ResultingData = value;
                showResultingData();
            }
        }

        #region private -- procedures begins here

        /// <summary>
        /// Looks up the key "ImportFinished." + key in the "Exchanges" section; for example,
        /// "btnShowProtocol" becomes "ImportFinished.btnShowProtocol". The default is returned when
        /// the language manager is null, or when the lookup gives null or an empty string.
        /// </summary>
        private string getText(string key, string def)
        {
            string res;

            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                res = InstanceInfo.Infrastructure.LanguageManager.GetString(
                    "Exchanges", "ImportFinished." + key);

                if (String.IsNullOrEmpty(res))
                    res = def;

                return res;
            }
            else
                return def;
        }


        private void updateGUI()
        {
            this.btnShowProtocol.Text = getText("btnShowProtocol", "Ukázat protokol");
        }

        /// <summary>
        /// Function show data. 
        /// </summary>
        private void showResultingData()
        {
            // Any other value, including null, changes nothing: the results control keeps its
            // current visibility and the contents it last showed.
            if (_ResultingData is RecordCountsByObjectType)
            {
                _resultsControl.ShowResults(_ResultingData as RecordCountsByObjectType);
                _resultsControl.Visible = true;
            }
        }

        private void showImageStatus(EnumFinishState state)
        {
            System.Drawing.Image img = null;

            // A state outside the four cases leaves img null, which clears the picture box.
            switch (state)
            {
                case EnumFinishState.ABORT :
                    img = Resources.criticalError_36x35;                    
                    break;
                 case EnumFinishState.CANCELLED:
                    img = Resources.Stop_30x30;
                    break;
                case EnumFinishState.WITHERRORS:
                    img = Resources.WithErrors_25x25;
                    break;
                case EnumFinishState.SUCCESS:
                    img = Resources.success_36x35;
                    break;
            }
            this.imgStatus.Image = img;
        }
        #endregion --- private -- procedures begins here

        private void btnShowProtocol_Click(object sender, EventArgs e)
        {
            // Opens the protocol viewer modally on the stored path; this control waits until the
            // viewer is closed.
            ProtocolForm ocol = new ProtocolForm();
            ocol.ProtocolFile = this._protocol;
            ocol.ShowDialog();
            
        }
    }
}
