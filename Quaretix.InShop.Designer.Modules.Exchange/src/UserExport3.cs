/*
 * Runs the export set up on the earlier wizard pages and then shows its outcome on the same page.
 * LoadConfig saves the export schema to a file, fills an ExchangeClientControl with the user's
 * settings and starts it in the background. When the client control reports completion,
 * clientControl_OnCompletedAction releases it, replaces it with an ExportFinished view and turns
 * the wizard's Next button into a closing button. CancelAction passes a cancel request to the
 * client control only while it is still on the page.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Last page of the export wizard: runs the export in the background with an
    /// ExchangeClientControl, then swaps itself over to an ExportFinished view with the result.
    /// </summary>
    public class UserExport3 : UserControl, IWizzardItem
    {
        /// <summary>
        /// Set in LoadConfig from the wizard's shared data; the earlier pages must already have
        /// filled in its schema, destination and text settings.
        /// </summary>
        private ExportData _Data;
        /// <summary>
        /// Stays referenced after completion, but Controls.Clear removes it from the page, which is
        /// how CancelAction tells a running export from a finished one.
        /// </summary>
        ExchangeClientControl clientControl = null;
        ExportFinished finishControl = null;

        public UserExport3()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A running export is asked to stop; its CancelPending decides whether the wizard may close.
        /// </summary>
        public bool CancelAction()
        {
            // Once the export has finished, the client control is no longer in Controls, so the
            // wizard may close at once and true is returned.
            if (clientControl != null && Controls.Contains(clientControl))
            {
                clientControl.btnCancel_Click(EventArgs.Empty);
                return clientControl.CancelPending;
            }
            return true;
        }

        public bool ValidateForm()
        {
            return true;
        }

        public void FillData()
        {
        }

        /// <summary>
        /// The export schema filled by the earlier pages is saved to the fixed activeexport.xml
        /// under the ExchangeClient root and handed to the client control by that path.
        /// </summary>
        public void LoadConfig(IExchangeData ExchangeData)
        {
            // A result view left over from an earlier run is removed before a new export starts,
            // so only the new client control fills the page.
            if (finishControl != null && Controls.Contains(finishControl))
                Controls.Remove(finishControl);

            _Data = (ExportData)ExchangeData;
            ((WizzForm)this.ParentForm).PictureVisible = true;

            // The schema is written before InitCore and RunActionAsync, because the client control
            // receives only this path and not the schema object.
            string schemaPath = Path.Combine(InshopInstaller.GetRoot(), @"ExchangeClient\" + "activeexport.xml");
            _Data.ExportXmlSchema.Save(schemaPath);

            clientControl = new ExchangeClientControl();
            Controls.Add(clientControl);
            clientControl.VisibleCancelButton = false;
            clientControl.Dock = DockStyle.Fill;

            clientControl.InitCore(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "Config\\config.xml"),
                InstanceInfo.Infrastructure.BusinessCore.UserSession.IDSession,
                InstanceInfo.Infrastructure.WarehouseIndex.ToString());
            clientControl.ExchangeMethod = EnumExchangeMethod.ONLYEXPORT;
            clientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExportProtocol.xml");
            clientControl.ExportXmlSchema = schemaPath;
            clientControl.ExchangeType = _Data.ExportName;
            clientControl.DestDir = _Data.DestDir;
            clientControl.WithFiles = _Data.WithFiles;
            clientControl.TxtExportAttrs.IdiomSeparator = _Data.IdiomSeparator;
            clientControl.TxtExportAttrs.ColumnSeparator = _Data.ColumnSeparator;
            clientControl.TxtExportAttrs.ColumnLabelsEnabled = _Data.ColumnLabelsEnabled;
            clientControl.ExportTypeFile = _Data.ExportFile;
            // Without an explicitly chosen language, the designer's active language is used.
            if (_Data.SelectedLang)
                clientControl.IDSelectedlanguage = _Data.SelectedLangID;
            else
                clientControl.IDSelectedlanguage = InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage.IDLanguage;
            clientControl.Filter = _Data.ExportFilter;
            clientControl.ExchangeMode = 0;

            // The handler is attached before the run starts, and it finishes the page once the
            // background export reports back.
            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedAction);
            clientControl.RunActionAsync();
        }

        /// <summary>
        /// Releases the core and shows the result; Next becomes the closing button.
        /// </summary>
        public void clientControl_OnCompletedAction(ResultData Args)
        {
            // The core is released before Controls.Clear drops the client control from the page.
            clientControl.DeInitCore();
            finishControl = new ExportFinished();
            Controls.Clear();
            Controls.Add(finishControl);
            finishControl.Dock = DockStyle.Fill;
            // This path must stay the same as the ProtocolPath set in LoadConfig, or the view
            // would show a different file.
            finishControl.SetProtocol(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExportProtocol.xml"));

            WizzForm wizard = ParentForm as WizzForm;
            // On success only the message is shown; on cancellation or any other result the
            // protocol is opened as well, so the user can see what happened.
            switch (Args.Result)
            {
                case EnumFinishState.SUCCESS:
                    finishControl.Result = InstanceInfo.Infrastructure.LanguageManager.GetString(1725);
                    break;
                case EnumFinishState.CANCELLED:
                    finishControl.Result = InstanceInfo.Infrastructure.LanguageManager.GetString(1726);
                    finishControl.ShowProtocol();
                    break;
                default:
                    finishControl.Result = InstanceInfo.Infrastructure.LanguageManager.GetString(1727);
                    finishControl.ShowProtocol();
                    break;
            }
            // Next becomes a closing button with DialogResult.Cancel, and Back is disabled, so the
            // finished export can't be started again from this page.
            if (wizard != null)
            {
                wizard.NextButton.Enabled = true;
                wizard.NextButton.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2263);
                wizard.NextButton.DialogResult = DialogResult.Cancel;
                wizard.BackButton.Enabled = false;
            }
            Refresh();
        }

        #region Component Designer generated code

        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "UserExport3";
            this.Size = new System.Drawing.Size(353, 323);
        }

        #endregion
    }
}
