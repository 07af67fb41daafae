/*
 * Defines a two-way sync action. CreateSteps either adds one joined sync step that carries the
 * action's data kinds and both transfer modes, or clears the action's own kind flags. Perform then
 * joins the import configurations for each flagged kind into DownloadFromServerCfg and the export
 * configurations into UploadToServerCfg. Only after both files are saved does it run the base
 * processing. The flags that CreateSteps leaves behind decide what the two joined files contain.
 */
namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Two-way sync. Both the download and the upload configurations must be written before the
    /// single joined step runs.
    /// </summary>
    class ExchangeAction_LocalAndServerSync : ExchangeAction_Base
    {

        //-------------------------------------------------------------
        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                // The text is fixed and does not vary with DownloadMode or UploadMode.
                return "Synchronizace změn";
            }
        }

        //-------------------------------------------------------------
        protected override string _SourceDestinationDescription
        {
            get { return "inshop4 Manageru se serverem."; }
        }


        //-------------------------------------------------------------
        public ExchangeAction_LocalAndServerSync(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager) :
            base(ID, DataType, FileNames, Settings, Params, ExecutorsManager, null)
        {
            _ExecutorType = ExecutorTypes.EXCHANGE_CLIENT_CONTROL;
        }


        //-------------------------------------------------------------
        protected override EntityProcessingResult Perform()
        {
            // The import joiner does not call ReplaceRewriteOnServer; only the export joiner uses
            // "all".
            XMLJoiner Joiner1 = new XMLJoiner("IMPORT");
            
            // Sections are added in a fixed order: catalogue, then customers, then orders. Orders
            // add only one configuration here, with no separate file for order items.
            if (_DataType.Catalogue) Joiner1.AddXML(_FileNames.ImportCatalogueCfg);
            if (_DataType.Customers) Joiner1.AddXML(_FileNames.ImportCustomersCfg);
            if (_DataType.Orders) Joiner1.AddXML(_FileNames.ImportOrdersCfg);

            // A failed save throws before the export joiner is built, so the upload file is not
            // written on that run.
            if (!Joiner1.Save(_FileNames.DownloadFromServerCfg))
            {
                throw new CustomException("Nepodařilo se zapsat do souboru " + _FileNames.DownloadFromServerCfg);
            }

            // The export file is built the same way from the same flags, so the upload and
            // download files always cover the same kinds.
            XMLJoiner Joiner2 = new XMLJoiner("EXPORT");
            
            if (_DataType.Catalogue) Joiner2.AddXML(_FileNames.ExportCatalogueCfg);
            if (_DataType.Customers) Joiner2.AddXML(_FileNames.ExportCustomersCfg);
            if (_DataType.Orders) Joiner2.AddXML(_FileNames.ExportOrdersCfg);

            // ovlivni jaky prifix je u adresaru na inshop serveru, smaze ten co nechceme
            Joiner2.ReplaceRewriteOnServer("all");

            // Saving must succeed here too; otherwise the base processing never starts.
            if (!Joiner2.Save(_FileNames.UploadToServerCfg))
            {
                throw new CustomException("Nepodařilo se zapsat do souboru " + _FileNames.UploadToServerCfg);
            }

            return base.Perform();
        }

        //-------------------------------------------------------------
        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            ProcessingEntitiesList<ExchangeStep_Base> Steps = base.CreateSteps();

            if (!_Settings.Step_LocalAndServerSync_Joined_Disabled)
            {
                // Both the download and upload modes pass through unchanged, and the custom-schema
                // flag is always false for this step.
                ProcessingDataType NewDataType = new ProcessingDataType(_DataType.Catalogue, _DataType.Customers, _DataType.Orders, false, _DataType.DownloadMode, _DataType.UploadMode);
                ProcessingEntity NewEntity = new ExchangeStep_LocalAndServerSync_Joined(Steps.GetNewID(), _ID, NewDataType, _Settings, _Params, _FileNames, _ExecutorsManager);
                Steps.AddEntity(NewEntity);
            }
            else
            {
                // With the step disabled, every flag is cleared, so both joiners contain no
                // data-kind sections.
                _DataType.Catalogue = false;
                // Clearing changes the action's own _DataType, which Perform reads later, and not
                // just a copy for the step.
                _DataType.Customers = false;
                _DataType.Orders = false;
            }

            return Steps;
        }
    }
}
