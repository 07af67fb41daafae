/*
 * Runs the last step of an export wizard. When the form is first shown, it saves the export schema
 * from the wizard data to a fixed file, configures an ExchangeClientControl from that data and
 * starts the export asynchronously. When the client control reports completion, the form replaces
 * its content with an ExportFinished page, shows the outcome text and turns the cancel button into
 * a closing button. IsFinished separates the two phases: until it is set, Click_Click asks for
 * confirmation and forwards to the client control's cancel handler instead of closing the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    public class ExportForm3 : WizardForm
    {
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
            this.SuspendLayout();
            // 
            // ExportForm3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 325);
            this.Name = "ExportForm3";
            this.Text = "Průvodce exportem dat 3/3";
            this.Load += new System.EventHandler(this.ExportForm3_Load);
            this.Shown += new System.EventHandler(this.ExportForm3_Shown);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        ExchangeClientControl clientControl = new ExchangeClientControl();
        ExportFinished finishControl = null;

        bool IsFinished = false;

        public ExportForm3()
        {
            InitializeComponent();
            UserControl = clientControl;
            // The client control's own cancel button is hidden, and the form's cancel button gets
            // DialogResult.None, so that button cannot close the modal dialog while the export
            // runs.
            clientControl.VisibleCancelButton = false;
            CancelButton.DialogResult = DialogResult.None;
            UserControl.Dock = DockStyle.Fill;



        }

       

        private void ExportForm3_Shown(object sender, EventArgs e)
        {

            CancelButton.DialogResult = DialogResult.None;
            // WizzardData must be an ExportData; otherwise both as-casts yield null and the first
            // member access throws. Both locals refer to the same object.
            ExportData dat = WizzardData as ExportData;
            ExportData priceInfo = WizzardData as ExportData;
            
            // The schema is saved to activeexport.xml under the installer root before
            // clientControl.ExportXmlSchema is given that same path, and the file is overwritten
            // on every run.
            priceInfo.ExportXmlSchema.Save(Path.Combine(InshopInstaller.GetRoot(), @"ExchangeClient\" + "activeexport.xml"));
            

            clientControl.InitCore(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "Config\\config.xml"),
                InstanceInfo.Infrastructure.BusinessCore.UserSession.IDSession,
                InstanceInfo.Infrastructure.WarehouseIndex.ToString());
            clientControl.ExchangeMethod = EnumExchangeMethod.ONLYEXPORT;
            clientControl.ProtocolPath =  Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExportProtocol.xml");
            clientControl.ExportXmlSchema = Path.Combine(
                InshopInstaller.GetRoot(),
                @"ExchangeClient\" + "activeexport.xml");
            clientControl.ExchangeType = dat.ExportName;
            clientControl.DestDir = dat.DestDir;            
            clientControl.WithFiles = dat.WithFiles;
            clientControl.TxtExportAttrs.IdiomSeparator = dat.IdiomSeparator;
            clientControl.TxtExportAttrs.ColumnSeparator = dat.ColumnSeparator;
            clientControl.TxtExportAttrs.ColumnLabelsEnabled = dat.ColumnLabelsEnabled;
            clientControl.ExportTypeFile = dat.ExportFile;
            clientControl.ExchangeMode = 0;

            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedAction);
            clientControl.RunActionAsync();
            
        }

        /// <summary>
        /// Releases the core and swaps in the ExportFinished page. It gives the cancel button a
        /// closing text and DialogResult.Cancel, so from now on that button ends the dialog. The
        /// protocol path passed here matches clientControl.ProtocolPath from ExportForm3_Shown.
        /// Only SUCCESS skips ShowProtocol, and ABORT and WITHERRORS use the same text id.
        /// </summary>
        public void clientControl_OnCompletedAction(ResultData Args)
        {
            clientControl.DeInitCore();
            finishControl = new ExportFinished();
            
            UserControl = finishControl;
            UserControl.Dock = DockStyle.Fill;
            ButtonCancelText = "Dokončit";
            CancelButton.DialogResult = DialogResult.Cancel;
            IsFinished = true;
            Refresh();
            finishControl.SetProtocol(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExportProtocol.xml"));
            switch (Args.Result)
            {
                case EnumFinishState.ABORT:
                    {
                        finishControl.Result = InstanceInfo.Infrastructure.LanguageManager.GetString(1727);
                        finishControl.ShowProtocol();
                        break;
                    }

                case EnumFinishState.CANCELLED:
                    {
                        finishControl.Result = InstanceInfo.Infrastructure.LanguageManager.GetString(1726);
                        finishControl.ShowProtocol();
                        break;
                    }

                case EnumFinishState.SUCCESS:
                    {
                        finishControl.Result = InstanceInfo.Infrastructure.LanguageManager.GetString(1725);
                        break;
                    }

                case EnumFinishState.WITHERRORS:
                    {
                        finishControl.Result = InstanceInfo.Infrastructure.LanguageManager.GetString(1727);
                        finishControl.ShowProtocol();
                        break;
                    }
            
            }
            
        }

        /// <summary>
        /// On a Yes answer the client control's own cancel handler runs, and a No leaves the export
        /// running. After completion this does nothing, and the button closes the form through its
        /// DialogResult instead.
        /// </summary>
        protected override void Click_Click()
        {

            if (!IsFinished)
            {
                if (MessageBox.Show("Ukončit výměnu dat?", "Datová výměna",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.Yes)
                {
                    clientControl.btnCancel_Click(new EventArgs());
                }
            }

        }

        private void ExportForm3_Load(object sender, EventArgs e)
        {

        }


     }
}
