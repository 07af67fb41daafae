/*
 * Hosts an import run as a wizard page and defines the data objects the exchange wizards pass
 * between steps. LoadConfig builds a fresh ExchangeClientControl from an ImportData, writes a
 * one-element import schema to activeimport.xml and starts the run asynchronously. Its completion
 * handler replaces the page content with an ImportFinished result page, adjusts the parent
 * WizzForm's buttons, clears the cache and calls the module manager with Refresh and RefreshData.
 * ExportData and ImportData are plain property holders read by ExportForm3 and LoadConfig.
 * FormList steps through a list of WizardForm dialogs, sharing one wizard data object and carrying
 * each form's window position to the next.
 */
#region --- using ---------------------------------

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Designer;
using Quaretix.InShop.DataExchange;

using System.IO;

using Quaretix.InShop.DataTransfer;
using System.Xml;


#endregion

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    public class ImportUserFinish : UserControl, IWizzardItem
    {
        private ImportData _Data;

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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Null until LoadConfig runs. Each LoadConfig call creates a new instance, so the
        /// completion handler is attached once per instance.
        /// </summary>
        ExchangeClientControl clientControl = null;
        ImportFinished finishControl = null;

        bool IsFinished = false;

        public ImportUserFinish()
        {
            InitializeComponent();
        }

       
        /// <summary>
        /// Returns true when no run is on screen, that is when nothing has been loaded yet or the
        /// result page has replaced the client control. Otherwise it triggers the client control's
        /// cancel handler and returns that control's CancelPending flag.
        /// </summary>
        public bool CancelAction()
        {
            if (Controls.Contains(clientControl))
            {
                clientControl.btnCancel_Click(EventArgs.Empty);
                return clientControl.CancelPending;
            }
            else
            {
                return true;            
            }            
        }

        public bool ValidateForm()
        {
            return true;
        }

        /// <summary>
        /// Builds an IMPORT root holding one element named after the upper-cased object type, with
        /// ISObjectType and ImportFile attributes. For example, name "products" and type "Product"
        /// give PRODUCT with ISObjectType="Product" and ImportFile="products". The document is
        /// saved over activeimport.xml under the installer root, and that path is returned. A null
        /// objecttype throws on ToUpper.
        /// </summary>
        private string CreateXmlSchema(string name, string objecttype)
        {
            XmlDocument doc = new XmlDocument();

            doc.AppendChild(doc.CreateElement("IMPORT"));
            doc.DocumentElement.AppendChild(doc.CreateElement(objecttype.ToUpper()));
            // Attributes[0] and Attributes[1] are ISObjectType and ImportFile because the element
            // is new and they are appended in this order.
            doc.DocumentElement.ChildNodes[0].Attributes.Append(doc.CreateAttribute("ISObjectType"));
            doc.DocumentElement.ChildNodes[0].Attributes[0].Value = objecttype;
            doc.DocumentElement.ChildNodes[0].Attributes.Append(doc.CreateAttribute("ImportFile"));
            doc.DocumentElement.ChildNodes[0].Attributes[1].Value = name;

            string fileName = Path.Combine(InshopInstaller.GetRoot(), @"ExchangeClient\" + "activeimport.xml");
            doc.Save(fileName);

            return fileName;
        }

        /// <summary>
        /// ExchangeData must be an ImportData; otherwise _Data is null and the first member access
        /// throws. A result page left from an earlier run is removed before the new client control
        /// is added.
        /// </summary>
        public void LoadConfig( IExchangeData ExchangeData)
        {
            if (finishControl != null && Controls.Contains(finishControl))
                Controls.Remove(finishControl);

            clientControl = new ExchangeClientControl();
            Controls.Add(clientControl);

            clientControl.VisibleCancelButton = false;
            clientControl.Dock = DockStyle.Fill;


            _Data = ExchangeData as ImportData;

            clientControl.InitCore(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot , "Config\\config.xml"),
                InstanceInfo.Infrastructure.BusinessCore.UserSession.IDSession,
                InstanceInfo.Infrastructure.WarehouseIndex.ToString());
            
            // ImportFile must be set. Its directory becomes InputDir, and in XML mode its name
            // without extension becomes the schema's ImportFile attribute; for example,
            // "C:\data\products.xml" gives "C:\data" and "products".
            clientControl.InputDir = Path.GetDirectoryName(_Data.ImportFile);  

            // When SelectedLang is false, the business core's active language is used and
            // SelectedLangID is ignored.
            if (_Data.SelectedLang)
                clientControl.IDSelectedlanguage = _Data.SelectedLangID;
            else
                clientControl.IDSelectedlanguage = InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage.IDLanguage;   

            
            clientControl.ForcedImportType = _Data.ImportMode;

            clientControl.ExchangeMethod = EnumExchangeMethod.ONLYIMPORT;
            clientControl.WithFiles = _Data.WithFiles;
            // The same WithFiles flag also turns on building the import file list, whose info file
            // is ExchangeClient\importfileinfo.xml under the installer root.
            clientControl.CreateImportFileList = _Data.WithFiles;
            clientControl.ImportFileInfoPath = Path.Combine(
                InshopInstaller.GetRoot(),
                @"ExchangeClient\importfileinfo.xml");

            clientControl.ImportFileRootDir = _Data.FileDir;
 
            clientControl.InsertImportDisabled = _Data.InsertDisabled;
            clientControl.ExportTypeFile = _Data.ExchangeFileType;

           

            // XML files take the ImportFile attribute from the file name. Every other file type is
            // treated as text and needs ImportCSVSchema, whose root's first child node supplies
            // that name, plus the separator and column-label settings.
            if (_Data.ExchangeFileType == EnumExchangeFile.XML)
            {
                clientControl.ImportXmlSchema = CreateXmlSchema(Path.GetFileNameWithoutExtension(_Data.ImportFile), _Data.ExchangeName);
                if (_Data.SpecialConds != null)
                {
                     clientControl.SpecialImportData = _Data.SpecialConds;
                     // Only in XML mode, and only when SpecialWay is positive, is the exchange
                     // name also set as LevelImportFile; in text mode the special conditions are
                     // passed unchanged.
                     if (_Data.SpecialConds.SpecialWay > 0)
                        clientControl.SpecialImportData.LevelImportFile = _Data.ExchangeName;

                }
            }
            else
            {
                clientControl.ImportXmlSchema = CreateXmlSchema(_Data.ImportCSVSchema.DocumentElement.ChildNodes[0].Name, _Data.ExchangeName);
                clientControl.ImportCSVSchema = _Data.ImportCSVSchema;

                clientControl.TxtExportAttrs.ColumnLabelsEnabled = _Data.ColumnLabelsEnabled;
                clientControl.TxtExportAttrs.ColumnSeparator = _Data.ColumnSeparator;
                clientControl.TxtExportAttrs.IdiomSeparator = _Data.IdiomSeparator;

                if (_Data.SpecialConds != null)
                {
                    clientControl.SpecialImportData = _Data.SpecialConds;
                }
            }

           

            

            // The same path is given to finishControl.SetProtocol in the completion handler. The
            // two must stay in step for the result page's button to open this run's protocol.
            clientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExportProtocol.xml");
            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedAction);
            clientControl.RunActionAsync();

            

        }

        /// <summary>
        /// Runs when the client control reports completion. Controls.Clear removes the client
        /// control, which is what later makes CancelAction return true. The parent form must be a
        /// WizzForm, because the as-cast result is used without a check. ImportState is set before
        /// the switch, so the icon matches the outcome. ABORT and WITHERRORS share one text id.
        /// </summary>
        public void clientControl_OnCompletedAction(ResultData Args)
        {
            clientControl.DeInitCore();
            finishControl = new ImportFinished();
            finishControl.ResultingData = clientControl.RecordCounts;
            Controls.Clear();
            Controls.Add(finishControl);
            finishControl.Dock = DockStyle.Fill;
            (ParentForm as WizzForm).NextButton.Visible = true;
            IsFinished = true;
            finishControl.SetProtocol(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExportProtocol.xml"));

            finishControl.ImportState = Args.Result;
            switch (Args.Result)
            {
                case EnumFinishState.ABORT:
                    {
                        finishControl.Result = InstanceInfo.Infrastructure.LanguageManager.GetString(2327);
                        finishControl.ShowProtocol();
                        break;
                    }

                case EnumFinishState.CANCELLED:
                    {
                        finishControl.Result = InstanceInfo.Infrastructure.LanguageManager.GetString(2326);
                        finishControl.ShowProtocol();
                        break;
                    }

                case EnumFinishState.SUCCESS:
                    {
                        // On success only, Next becomes the closing button with
                        // DialogResult.Cancel, and Cancel and Back are disabled. That leaves Next
                        // as the only enabled one of the three buttons.
                        finishControl.Result = InstanceInfo.Infrastructure.LanguageManager.GetString(2325);
                        (ParentForm as WizzForm).NextButton.Enabled = true;
                        (ParentForm as WizzForm).NextButton.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2263);
                        (ParentForm as WizzForm).NextButton.DialogResult = DialogResult.Cancel;
                        (((ParentForm as WizzForm).CancelButton) as Button).Enabled = false;
                        (ParentForm as WizzForm).BackButton.Enabled = false;
                        break;
                    }

                case EnumFinishState.WITHERRORS:
                    {
                        finishControl.Result = InstanceInfo.Infrastructure.LanguageManager.GetString(2327);
                        finishControl.ShowProtocol();
                        break;
                    }
            }

            Refresh();

            // The cache clearing and both module manager calls run after every outcome, including
            // ABORT and CANCELLED, not only after success.
            InstanceInfo.Infrastructure.CacheManager.ClearCache();

            
            InstanceInfo.Infrastructure.ModuleManager.InvokeModuleMethod(
                    "__$$ModuleBroadcast$_",
                     "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InvokeModuleMethod(
                   "__$$ModuleBroadcast$_",
                     "RefreshData");

               
        }


        public void FillData()
        {}
    }
    
    /// <summary>
    /// Settings collected by the export wizard and read by ExportForm3 when the export starts.
    /// ExchangeName and ExchangeFileType are read-only aliases of ExportName and ExportFile.
    /// </summary>
    public class ExportData : IExchangeData
    {
        private string _ModuleGuid;

        private string _ExportName;
        private XmlDocument _ExportXmlSchema;
        private string _ExportlSchemaPath;
        private bool _WithFiles;
        private EnumExchangeFile _ExportFile;
        private string _DestDir;
        private string _IdiomSeparator;
        private bool _ColumnLabelsEnabled;
        private bool _OnlySelectedLang;
        private int _SelectedLangID;

        public EnumExchangeFile ExchangeFileType
        {
            get { return _ExportFile; }
        }

        private string _ColumnSeparator;

        private Filter _ExportFilter;

        List<int> _SelectedItems;

        public string ModuleGuid
        {
            get { return _ModuleGuid; }
            set { _ModuleGuid = value; }
        }

        public string ExchangeName
        {
            get { return ExportName; }
        }

        public string ExportName
        {
            get { return _ExportName; }
            set { _ExportName = value; }
        }

        public XmlDocument ExportXmlSchema
        {
            get { return _ExportXmlSchema; }
            set { _ExportXmlSchema = value; }
        }

        public string ExportSchemaPath
        {
            get { return _ExportlSchemaPath; }
            set { _ExportlSchemaPath = value; }
        }

        public bool WithFiles
        {
            get { return _WithFiles; }
            set { _WithFiles = value; }
        }

        public EnumExchangeFile ExportFile
        {
            get { return _ExportFile; }
            set { _ExportFile = value; }
        }

        public string DestDir
        {
            get { return _DestDir; }
            set { _DestDir = value; }
        }

        public string IdiomSeparator
        {
            get { return _IdiomSeparator; }
            set { _IdiomSeparator = value; }
        }

        public bool ColumnLabelsEnabled
        {
            get { return _ColumnLabelsEnabled; }
            set { _ColumnLabelsEnabled = value; }
        }

        public bool SelectedLang
        {
            get { return _OnlySelectedLang; }
            set { _OnlySelectedLang = value; }
        }

        public int SelectedLangID
        {
            get { return _SelectedLangID; }
            set { _SelectedLangID = value; }
        }

        public string ColumnSeparator
        {
            get { return _ColumnSeparator; }
            set { _ColumnSeparator = value; }
        }

        public Filter ExportFilter
        {
            get { return _ExportFilter; }
            set { _ExportFilter = value; }
        }

        public List<int> SelectedIDs
        {
            get { return _SelectedItems; }
            set { _SelectedItems = value; }
        }

    }

    /// <summary>
    /// Settings collected by the import wizard and read by ImportUserFinish.LoadConfig. The
    /// defaults are WithFiles false, empty paths and separators, and column labels on.
    /// ExchangeFileType is a read-only alias of ImportFileType, and that value chooses between the
    /// XML and text branches in LoadConfig.
    /// </summary>
    public class ImportData : IExchangeData
    {
        private bool _WithFiles = false;
        private SpecialImportProduct _SpecialConds;

        private string _FileDir = String.Empty;
        private string _ImportFile = String.Empty;
        private XmlDocument _ImportCSVSchema;
        private EnumExchangeFile _ImportFileType;
        private string _ExchangeName;

        private string _ColumnSeparator = String.Empty;
        private string _IdiomSeparator = String.Empty;
        private bool _ColumnLabelsEnabled = true;

        private EnumImportMode _ImportMode;

        private bool _OnlySelectedLang;
        private int _SelectedLangID;

        public SpecialImportProduct SpecialConds
        {
            get { return _SpecialConds; }
            set { _SpecialConds = value; }
        }

        public string ExchangeName
        {
            get { return _ExchangeName; }
            set { _ExchangeName = value; }
        }

        public XmlDocument ImportCSVSchema
        {
            get { return _ImportCSVSchema; }
            set { _ImportCSVSchema = value; }
        }

        public EnumExchangeFile ExchangeFileType
        {
            get { return _ImportFileType; }
        }

        public EnumExchangeFile ImportFileType
        {
            get { return _ImportFileType; }
            set { _ImportFileType = value; }
        }

        private bool _InsertDisabled;

        public bool InsertDisabled
        {
            get { return _InsertDisabled; }
            set { _InsertDisabled = value; }
        }


        public bool WithFiles
        {
            get { return _WithFiles; }
            set { _WithFiles = value; }
        }

        public string FileDir
        {
            get { return _FileDir; }
            set { _FileDir = value; }
        }

        public string ImportFile
        {
            get { return _ImportFile; }
            set { _ImportFile = value; }
        }

        public EnumImportMode ImportMode
        {
            get { return _ImportMode; }
            set { _ImportMode = value; }
        }

        public string ColumnSeparator
        {
            get { return _ColumnSeparator; }
            set { _ColumnSeparator = value; }
        }

        public string IdiomSeparator
        {
            get { return _IdiomSeparator; }
            set { _IdiomSeparator = value; }
        }

        public bool ColumnLabelsEnabled
        {
            get { return _ColumnLabelsEnabled; }
            set { _ColumnLabelsEnabled = value; }
        }

        public bool SelectedLang
        {
            get { return _OnlySelectedLang; }
            set { _OnlySelectedLang = value; }
        }

        public int SelectedLangID
        {
            get { return _SelectedLangID; }
            set { _SelectedLangID = value; }
        }
    }

    /// <summary>
    /// Ordered list of wizard dialogs. The cursor field holds the index of the current form and is
    /// -1 before any form is shown.
    /// </summary>
    public class FormList : List<WizardForm>
    {
        private object _WizzardData;

        public int Cursor
        {
            get { return cursor; }
        }
        private int cursor = -1;


        public FormList(object inWizzardData)
        {
            _WizzardData = inWizzardData;
        }

        public object WizzardData
        {
            get { return _WizzardData; }
            set { _WizzardData = value; }
        }
        

        /// <summary>
        /// Each call advances cursor by one and shows that form modally if it exists. Once cursor
        /// is past the last form, nothing is shown.
        /// </summary>
        public void Next(EventArgs Args)
        {
           
            cursor++;
            if (cursor < this.Count)
                base[cursor].ShowDialog();
        }

        public void Previous(EventArgs Args)
        {
           
        }

        public void Finish(EventArgs Args)
        {
            
        }

        public void Storno(EventArgs Args)
        {
            
        }

        /// <summary>
        /// Shows the forms modally until one returns something other than Yes or No. Yes moves
        /// forward and No moves back; each move copies the previous form's Left and Top when they
        /// are positive and hands over WizzardData. Yes on the last form sets OK and ends the loop.
        /// With three forms, the answers Yes, No, Yes, Yes, Yes show forms 0, 1, 0, 1, 2 and then
        /// stop. Cancel on any form ends the loop at once, and an empty list shows nothing.
        /// </summary>
        public void ProcessWizzard()
        {
            int left = 0;
            int top = 0;
            DialogResult res;
            

            if (this.Count > 0)
            {
                cursor = -1;
                res = DialogResult.Yes;

                while (res == DialogResult.Yes || res == DialogResult.No)
                {

                    if (cursor > -1)
                    {
                        left = base[cursor].Left;
                        top = base[cursor].Top;
                    }

                    if (res == DialogResult.Yes)
                    {
                        if (cursor < this.Count - 1)
                        {
                            // The first form keeps its own start position. Later forms are set to
                            // Manual so that the copied coordinates take effect.
                            if (cursor != -1)
                                base[cursor + 1].StartPosition = FormStartPosition.Manual;

                            cursor++;

                            base[cursor].WizzardData = this.WizzardData;
                            // A coordinate of zero or less is not copied, so the form keeps its
                            // own value on that axis.
                            if (left > 0)
                                base[cursor].Left = left;

                            if (top > 0)
                                base[cursor].Top = top;

                            res = base[cursor].ShowDialog();
                        }
                        else
                            res = DialogResult.OK;
                    }
                    else
                    {
                        // A No on the first form shows the first form again.
                        if (cursor > 0)
                        {
                            cursor--;
                            base[cursor].StartPosition = FormStartPosition.Manual;
                            if (left > 0)
                                base[cursor].Left = left;

                            if (top > 0)
                                base[cursor].Top = top;

                            base[cursor].WizzardData = this.WizzardData;
                            res = base[cursor].ShowDialog();

                        }
                        else
                            res = base[cursor].ShowDialog();
                    }
                };


            }


        }

    }
}
