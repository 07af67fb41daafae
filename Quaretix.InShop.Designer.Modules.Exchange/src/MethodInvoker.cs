/*
 * Exposes the exchange module's user-facing operations as public methods: connection tests, export
 * and import wizards, scheduled exchanges and store upload. Each method reads the shared
 * ModuleControl from InstanceInfo.Instance and delegates to it, or opens a WizzForm. The wizard
 * methods set the form's direction and data fields, then call Initialize and then the modal
 * ShowDialog. The scheduled-run methods turn a type string and flags into a PreExchange for
 * StartExchangeFromAgend. Where they are caught, ERemoteExchangeRunning and ELocalExchangeRunning
 * are shown in an error message box with a localized caption.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataTransfer;

using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    #region Exchange


    #region MethodInvoker

    /// <summary>
    /// Holds no fields of its own; every method fetches InstanceInfo.Instance again on each call.
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {
        #region Methods
        public void TestConnectionToServer()
        {
            ModuleControl inst = InstanceInfo.Instance;
            try
            {
                // CheckExchange runs first. An ELocalExchangeRunning from it skips the test and
                // reaches the outer catch. The inner catch covers ERemoteExchangeRunning only
                // around TestConnectionToServer, so that exception thrown by CheckExchange itself
                // is not caught here.
                inst.CheckExchange();
                try
                {
                    inst.TestConnectionToServer();
                }catch(ERemoteExchangeRunning er)
                {
                    MessageBox.Show(er.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LangStrings.ERROR_CAPTION), 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }catch(ELocalExchangeRunning elr)
            {
                MessageBox.Show(elr.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LangStrings.ERROR_CAPTION),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public bool CheckCommunicationSettings()
        {
            try
            {
                // Every exception is turned into false, so a caller cannot tell a failed check
                // from settings that are merely invalid.
                return InstanceInfo.Instance.CheckCommunicationSettings();
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void ShowProtocol()
        {
            // Delegates straight to the module control, with no check and no catch.
            InstanceInfo.Instance.ShowProtocol();
        }

        /// <summary>
        /// This method is invoked after Active Language has been changed
        /// </summary>
        public void ActiveLanguageChanged(Language language)
        {
        }

        /// <summary>
        /// This method is invoked after Setttings has been changed
        /// </summary>

        public new void OnSettingsChanged()
        { 
            // Declared new rather than override, so this body runs only when called through a
            // MethodInvoker reference; a call through a ModuleMethodInvoker reference reaches the
            // base method.
            ModuleControl inst = InstanceInfo.Instance;
            inst.OnSettingsChanged();
        }
        #region ExportData
        public void ExportData(string ExportName, string Guid)
        {
            // Forwards with selectedIDs as null, so the wizard receives no selection list.
            this.ExportData(ExportName, Guid, null);
        }

        public void ExportData(string ExportName, string Guid, List<int> selectedIDs)
        {
            WizzForm ExchangeForm = new WizzForm();
            ExchangeForm.ExchangeDirect = EnumExchangeDirect.EXPORT;

            // The export schema starts as an empty XmlDocument whose only node is the root EXPORT
            // element, appended before Initialize. All ExportData fields are assigned before
            // Initialize and ShowDialog, and ShowDialog blocks until the wizard closes.
            ExchangeForm.ExportData.ExportXmlSchema = new XmlDocument();
            ExchangeForm.ExportData.ExportName = ExportName;
            ExchangeForm.ExportData.ModuleGuid = Guid;
            ExchangeForm.ExportData.SelectedIDs = selectedIDs;

            XmlNode exportnode = ExchangeForm.ExportData.ExportXmlSchema.CreateElement("EXPORT");
            ExchangeForm.ExportData.ExportXmlSchema.AppendChild(exportnode);


            ExchangeForm.Initialize();
            ExchangeForm.ShowDialog();
        }
        
        /// <summary>
        /// Unlike the overload above, this one assigns neither ModuleGuid nor SelectedIDs, leaving
        /// them as WizzForm set them up. Neither export overload calls CheckExchange or catches the
        /// running-exchange exceptions, so those reach the caller.
        /// </summary>
        public void ExportData(string ExportName)
        {
            WizzForm ExchangeForm = new WizzForm();
            ExchangeForm.ExchangeDirect = EnumExchangeDirect.EXPORT;

            ExchangeForm.ExportData.ExportXmlSchema = new XmlDocument();
            ExchangeForm.ExportData.ExportName = ExportName;

            XmlNode exportnode = ExchangeForm.ExportData.ExportXmlSchema.CreateElement("EXPORT");
            ExchangeForm.ExportData.ExportXmlSchema.AppendChild(exportnode);

            
            ExchangeForm.Initialize();
            ExchangeForm.ShowDialog();
        }

        #endregion //ExportData

        #region ImportData
        public void ImportXmlData(string ImportName)
        {
            // Thin wrapper that fixes the file type to XML for the shared ImportData path.
            ImportData(ImportName, EnumExchangeFile.XML);
        }

        public void ImportCSVData(string ImportName)
        {
            // Same as ImportXmlData but selects CSV.
            ImportData(ImportName, EnumExchangeFile.CSV);
        }
        #endregion //ImportData

        #region RunExchangeFromAgend
        public void RunExchangeFromAgend(string Type, bool AllItems, int method)
        {
            PreExchange PrepareExchange = new PreExchange();

            // The int is cast to EnumExchangeMethod without a range check. For SYNCHRONISATION,
            // ExchangeMode is not assigned; otherwise AllItems picks ALL when true and CHANGES
            // when false.
            PrepareExchange.ExchangeMethod = (EnumExchangeMethod)method;
            if (PrepareExchange.ExchangeMethod!=EnumExchangeMethod.SYNCHRONISATION)
                PrepareExchange.ExchangeMode = AllItems ? (int)EnumExchangeMode.ALL : (int)EnumExchangeMode.CHANGES;
            // Matching is case-insensitive through ToUpper; for example "orders" becomes "ORDERS"
            // and selects ExchangeTypeOrder. A name matching no case leaves ExchangeTypeNum as
            // PreExchange initialized it, and a null Type throws at ToUpper.
            switch (Type.ToUpper())
            {
                case "CATALOGUE":
                    {
                        PrepareExchange.ExchangeTypeNum = (int)EnumExchangeType.ExchangeTypeCatalog;
                        break;
                    }
                case "ORDERS":
                    {
                        PrepareExchange.ExchangeTypeNum = (int)EnumExchangeType.ExchangeTypeOrder;
                        break;
                    }
                case "CUSTOMERS":
                    {
                        PrepareExchange.ExchangeTypeNum = (int)EnumExchangeType.ExchangeTypeCustomer;
                        break;
                    }
                case "LAYOUT":
                    {
                        PrepareExchange.ExchangeTypeNum = (int)EnumExchangeType.ExchangeTypeLayout ;
                        break;
                    }
                case "SETTINGS":
                    {
                        PrepareExchange.ExchangeTypeNum = (int)EnumExchangeType.ExchangeTypeSettings;
                        break;
                    }
            }

            ModuleControl inst = InstanceInfo.Instance;
            // The prepared PreExchange is handed to the module control, which performs the actual
            // run.
            inst.StartExchangeFromAgend(PrepareExchange);
        }

        /// <summary>
        /// Builds the same PreExchange as RunExchangeFromAgend, with the same method, mode and type
        /// mapping, and additionally sets SelectDateFrom before starting.
        /// </summary>
        public void RunExchangeFromAgendEx(string Type, bool AllItems, int method, bool SelectDateFrom)
        {
            PreExchange PrepareExchange = new PreExchange();

            PrepareExchange.ExchangeMethod = (EnumExchangeMethod)method;
            if (PrepareExchange.ExchangeMethod != EnumExchangeMethod.SYNCHRONISATION)
                PrepareExchange.ExchangeMode = AllItems ? (int)EnumExchangeMode.ALL : (int)EnumExchangeMode.CHANGES;

            switch (Type.ToUpper())
            {
                case "CATALOGUE":
                    {
                        PrepareExchange.ExchangeTypeNum = (int)EnumExchangeType.ExchangeTypeCatalog;
                        break;
                    }
                case "ORDERS":
                    {
                        PrepareExchange.ExchangeTypeNum = (int)EnumExchangeType.ExchangeTypeOrder;
                        break;
                    }
                case "CUSTOMERS":
                    {
                        PrepareExchange.ExchangeTypeNum = (int)EnumExchangeType.ExchangeTypeCustomer;
                        break;
                    }
                case "LAYOUT":
                    {
                        PrepareExchange.ExchangeTypeNum = (int)EnumExchangeType.ExchangeTypeLayout;
                        break;
                    }
                case "SETTINGS":
                    {
                        PrepareExchange.ExchangeTypeNum = (int)EnumExchangeType.ExchangeTypeSettings;
                        break;
                    }
            }
            // Assigned last, just before the PreExchange is handed to StartExchangeFromAgend.
            PrepareExchange.SelectDateFrom = SelectDateFrom;
            ModuleControl inst = InstanceInfo.Instance;
            inst.StartExchangeFromAgend(PrepareExchange);
        }

        #endregion //RunExchangeFromAgend

        public void UploadStore()
        {
            ModuleControl inst = InstanceInfo.Instance;
            try
            {
                // Unlike the test and import paths, no CheckExchange precedes the upload. Both
                // running-exchange exceptions are caught at one level and shown with the same
                // error box.
                inst.UploadStoreToServer();
            }catch(ERemoteExchangeRunning er)
            {
                MessageBox.Show(er.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LangStrings.ERROR_CAPTION),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }catch(ELocalExchangeRunning elr)
            {
                MessageBox.Show(elr.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LangStrings.ERROR_CAPTION),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Follows the TestConnectionToServer pattern. An ELocalExchangeRunning from CheckExchange
        /// prevents the wizard from opening. An ERemoteExchangeRunning is caught only while the
        /// wizard is built, initialized or shown.
        /// </summary>
        public void ImportData(string ImportName, EnumExchangeFile ImportFileType)
        {
            ModuleControl inst = InstanceInfo.Instance;
            try
            {
                inst.CheckExchange();

                try
                {
                    WizzForm ExchangeForm = new WizzForm();
                    ExchangeForm.ExchangeDirect = EnumExchangeDirect.IMPORT;

                    ExchangeForm.ImportData.ExchangeName = ImportName;
                    // The file type passed in by ImportXmlData or ImportCSVData is stored on the
                    // form's ImportData before Initialize reads the form's setup.
                    ExchangeForm.ImportData.ImportFileType = ImportFileType;

                    ExchangeForm.Initialize();
                    ExchangeForm.ShowDialog();
                }catch(ERemoteExchangeRunning er)
                {
                    MessageBox.Show(er.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LangStrings.ERROR_CAPTION), 
                        MessageBoxButtons.OK, MessageBoxIcon.Error); 
                }
            }catch(ELocalExchangeRunning elr)
            {
                MessageBox.Show(elr.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LangStrings.ERROR_CAPTION),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion //Methods
    }

    #endregion //MethodInvoker
    #endregion // Exchange
}
