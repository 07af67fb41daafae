/*
 * Upload action that sends local data to the server through one joined LocalToServer step. Perform
 * first writes a joined EXPORT configuration from the per-kind export files of the selected kinds,
 * then runs the steps through the base class.
 */
namespace Quaretix.InShop.DataExchange
{
    class ExchangeAction_LocalToServer : ExchangeAction_Base
    {
        //-------------------------------------------------------------
        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                // Gives "Odeslání", followed by "změn" or "všech" according to UploadMode.
                string Str = "Odeslání";

                if (_DataType.UploadMode == ExchMode.Changes)   Str += " změn";
                if (_DataType.UploadMode == ExchMode.All)       Str += " všech";

                return Str;
            }
        }

        //-------------------------------------------------------------
        protected override string _SourceDestinationDescription
        {
            get { return "na server."; }
        }

        //-------------------------------------------------------------
        public ExchangeAction_LocalToServer(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager) : 
            base(ID, DataType, FileNames, Settings, Params, ExecutorsManager, null)
        {
            _ExecutorType = ExecutorTypes.EXCHANGE_CLIENT_CONTROL;
        }


        //-------------------------------------------------------------
        protected override EntityProcessingResult Perform()
        {
            // The kinds are read from the action's data type, which CreateSteps may already have
            // changed during construction.
            XMLJoiner Joiner = new XMLJoiner("EXPORT");
            
            if (_DataType.Catalogue)  Joiner.AddXML(_FileNames.ExportCatalogueCfg);    
            if (_DataType.Customers)  Joiner.AddXML(_FileNames.ExportCustomersCfg);      
            if (_DataType.Orders)     Joiner.AddXML(_FileNames.ExportOrdersCfg);

            // ovlivni jaky prifix je u adresaru na inshop serveru, smaze ten co nechceme
            Joiner.ReplaceRewriteOnServer("");

            // Save returns false on failure. The exception then stops the run before any step
            // executes.
            if (!Joiner.Save(_FileNames.UploadToServerCfg))
            {
                throw new CustomException("Nepodařilo se zapsat do souboru " + _FileNames.UploadToServerCfg);
            }

            return base.Perform();
        }


        //-------------------------------------------------------------
        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            ProcessingEntitiesList<ExchangeStep_Base> Steps = base.CreateSteps();

            // vypnuti celeho kroku nebo konkretni varianty transformace 
            if (!_Settings.Step_LocalToServer_Joined_Disabled && !_Params.LOCAL_TO_SERVER_Disabled)
            {
                // The step is created only when neither the settings switch nor the
                // LOCAL_TO_SERVER_Disabled parameter turns it off. It gets the kind flags and
                // modes, with the custom-schema flag turned off.
                ProcessingDataType NewDataType = new ProcessingDataType(_DataType.Catalogue, _DataType.Customers, _DataType.Orders, false, _DataType.DownloadMode, _DataType.UploadMode);
                ProcessingEntity NewEntity = new ExchangeStep_LocalToServer_Joined(Steps.GetNewID(), _ID, NewDataType, _Settings, _Params, _FileNames, _ExecutorsManager);
                Steps.AddEntity(NewEntity);
            }
            else
            {
                _DataType.Catalogue = false;
            }
            
            return Steps;
        }
    }
}
