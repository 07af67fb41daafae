/*
 * Download action that fetches data from the server into the local store through one joined
 * ServerToLocal step, optionally limited by a start date. Perform writes a joined IMPORT
 * configuration from the per-kind import files, then runs the steps. Unlike the other actions, it
 * uses the "all" rewrite prefix.
 */
using System;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeAction_ServerToLocal : ExchangeAction_Base
    {
        /// <summary>
        /// Optional start date that is forwarded to the joined step; a null value is passed on
        /// unchanged.
        /// </summary>
        DateTime? _DateFrom;
        
        //-------------------------------------------------------------
        protected override string _ActionExchangeTypeDescription
        {
            get
            {
                // Gives "Stažení", followed by "změn" or "všech" according to DownloadMode.
                string Str = "Stažení";

                if (_DataType.DownloadMode == ExchMode.Changes) Str += " změn";
                if (_DataType.DownloadMode == ExchMode.All) Str += " všech";

                return Str;
            }
        }

        //-------------------------------------------------------------
        protected override string _SourceDestinationDescription
        {
            get { return "ze serveru."; }
        }

        //-------------------------------------------------------------
        public ExchangeAction_ServerToLocal(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager, DateTime? DateFrom) :
            base(ID, DataType, FileNames, Settings, Params, ExecutorsManager, null)
        {
            // The steps already exist here because the base constructor called CreateSteps before
            // this body ran, while _DateFrom was still unset. The date is therefore pushed into
            // each joined step afterwards.
            _DateFrom = DateFrom;

            foreach (ExchangeStep_Base Step in _Steps)
            {
                if (Step is ExchangeStep_ServerToLocal_Joined)
                    (Step as ExchangeStep_ServerToLocal_Joined).DateFrom = _DateFrom;
            }

            _ExecutorType = ExecutorTypes.EXCHANGE_CLIENT_CONTROL;
        }
        
        
        //-------------------------------------------------------------
        protected override EntityProcessingResult Perform()
        {
            XMLJoiner Joiner = new XMLJoiner("IMPORT");
            
            if (_DataType.Catalogue)  Joiner.AddXML(_FileNames.ImportCatalogueCfg);    
            if (_DataType.Customers)  Joiner.AddXML(_FileNames.ImportCustomersCfg);      
            if (_DataType.Orders)     Joiner.AddXML(_FileNames.ImportOrdersCfg);

            // ovlivni jaky prifix je u adresaru na inshop serveru, smaze ten co nechceme
            Joiner.ReplaceRewriteOnServer("all");

            // A false return from Save becomes an exception, so the steps never run without the
            // download configuration.
            if (!Joiner.Save(_FileNames.DownloadFromServerCfg))
            {
                throw new CustomException("Nepodařilo se zapsat do souboru " + _FileNames.DownloadFromServerCfg);
            }

            return base.Perform();
        }


        //-------------------------------------------------------------
        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
             ProcessingEntitiesList<ExchangeStep_Base> Steps = base.CreateSteps();

            // If the joined step is disabled, the kind flags are cleared. Perform then adds no
            // file to its configuration, and the description reads "dat".
            if (!_Settings.Step_ServerToLocal_Joined_Disabled)
            {
                ProcessingDataType NewDataType = new ProcessingDataType(_DataType.Catalogue, _DataType.Customers, _DataType.Orders, false, _DataType.DownloadMode, _DataType.UploadMode);
                ProcessingEntity NewEntity = new ExchangeStep_ServerToLocal_Joined(Steps.GetNewID(), _ID, NewDataType, _Settings, _Params, _FileNames, _ExecutorsManager);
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
