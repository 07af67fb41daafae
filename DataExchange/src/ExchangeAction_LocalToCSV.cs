/*
 * Export action that turns local data into files through one joined LocalToCSV step and passes no
 * OSF batch. Its description reads "Export", plus "změn" or "všech" according to DownloadMode, and
 * ends with "do souboru.".
 */
namespace Quaretix.InShop.DataExchange
{
    class ExchangeAction_LocalToCSV : ExchangeAction_Base
    {
        //-------------------------------------------------------------
        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                string Str = "Export";

                if (_DataType.DownloadMode == ExchMode.Changes) Str += " změn";
                if (_DataType.DownloadMode == ExchMode.All) Str += " všech";

                return Str;
            }
        }

        //-------------------------------------------------------------
        protected override string _SourceDestinationDescription
        {
            get { return "do souboru."; }
        }


        //-------------------------------------------------------------
        public ExchangeAction_LocalToCSV(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager) :
            base(ID, DataType, FileNames, Settings, Params, ExecutorsManager, null)
        {
            _ExecutorType = ExecutorTypes.EXCHANGE_CLIENT_CONTROL;
        }

        //-------------------------------------------------------------
        protected override EntityProcessingResult Perform()
        {
            // Adds nothing to the base run; the step itself prepares the transformation
            // parameters.
            return base.Perform();
        }

        //-------------------------------------------------------------
        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            ProcessingEntitiesList<ExchangeStep_Base> Steps = base.CreateSteps();

            // When the joined step is disabled, no step is added and all three kind flags of the
            // action are cleared. The description, which is built after CreateSteps, then reads
            // "dat".
            if (!_Settings.Step_LocalToCSV_Joined_Disabled)
            {
                // The step gets a copy of the kind flags and both modes, with the custom-schema
                // flag turned off.
                ProcessingDataType NewDataType = new ProcessingDataType(_DataType.Catalogue, _DataType.Customers, _DataType.Orders, false, _DataType.DownloadMode, _DataType.UploadMode);
                ProcessingEntity NewEntity = new ExchangeStep_LocalToCSV_Joined(Steps.GetNewID(), _ID, NewDataType, _Settings, _Params, _FileNames, _ExecutorsManager);
                Steps.AddEntity(NewEntity);
            }
            else
            {
                _DataType.Catalogue = false;
                _DataType.Customers = false;
                _DataType.Orders = false;
            }

            return Steps;
        }
    }
}
