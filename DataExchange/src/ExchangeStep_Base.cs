/*
 * Runs one exchange step as a series of sub-steps. Each sub-step is handed to the shared executors
 * manager under a fixed action id, with parameters that a subclass builds for that sub-step.
 * Perform stops at the first result other than SUCCESS or WARNING. A cancel request stops the
 * running executor before the base handling clears the cancel flags. Helper methods register
 * protocol files, map the overall result onto per-item statuses and build the exchange type text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
    public abstract class ExchangeStep_Base : ProcessingEntity
    {
        protected ExecutorsManager _ExecutorsManager;
        protected int _ActionID;

        protected ExchangeFileNames _FileNames;
        protected DataExchangeSettings _Settings;
        protected ExchangeParams _Params;

        /// <summary>
        /// Number of times Perform calls the executor; set to 1 here, so a step runs once unless a
        /// subclass changes it.
        /// </summary>
        protected int _SubStepCount;

        protected List<string> _ProtocolFileNames;

        public ExchangeStep_Base(
            int ID,
            int ActionID,
            ProcessingDataType DataType,
            DataExchangeSettings Settings,
            ExchangeParams Params,
            ExchangeFileNames FileNames,
            ExecutorsManager ExecutorsManager

            )
            : base ( ID, DataType )
        {
            this._ActionID = ActionID;
            this._Params = Params;
            this._Settings = Settings;
            this._FileNames = FileNames;
            this._ExecutorsManager = ExecutorsManager;

            this._SubStepCount = 1;
            this._ProtocolFileNames = new List<string>();
        }

        /// <summary>
        /// Stops the executor first, then the base handling marks the cancel as handled;
        /// ProcessingEntity calls this straight from SetCancelRequest.
        /// </summary>
        protected override void HandleCancelRequest()
        {
            _ExecutorsManager.CancelExecutor();
            base.HandleCancelRequest();
            
        }

        public List<string> ProtocolFileNames
        {
            get { return _ProtocolFileNames; }
        }

        /// <summary>
        /// A path is registered only once, and on that first registration any existing file at the
        /// path is deleted, with deletion errors swallowed. Later calls with the same path, for
        /// example one per sub-step, neither delete nor add it again. Null or empty input is
        /// returned unchanged and not recorded.
        /// </summary>
        protected string AddProtocol(string ProtocolFileName)
        {
            if (!string.IsNullOrEmpty(ProtocolFileName))
            {
                if (!_ProtocolFileNames.Contains(ProtocolFileName))
                {
                    // make sure there is no previous protocol 
                    try
                    {
                        if (File.Exists(ProtocolFileName)) File.Delete(ProtocolFileName);
                    }
                    catch (Exception)
                    {
                    }

                    _ProtocolFileNames.Add(ProtocolFileName);
                }
            }
            return ProtocolFileName;
        }

        /// <summary>
        /// Base parameters carry only the import flag; overrides call this and fill in the rest for
        /// the given zero-based sub-step.
        /// </summary>
        protected virtual ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            return new ExecutorRunParams()
            {
                ImportFromInShop = _Params.ImportFromInShop3
            };
        }
        protected override EntityProcessingResult Perform()
        {
            // No executor has run yet, so only the base handling clears the flags, without calling
            // the executor cancel.
            if (Cancelling) // ukonceno pred spustenim
            {
                base.HandleCancelRequest();
                return EntityProcessingResult.CANCELED;
            }

            EntityProcessingResult Result = EntityProcessingResult.NA;
            EntityProcessingResult StepResult;

            // The result is that of the last sub-step run. For example, three sub-steps returning
            // SUCCESS, WARNING, SUCCESS give SUCCESS, and with zero sub-steps the result stays NA.
            for (int i = 0; i < _SubStepCount; i++)
            {
                if (CancelHandlingRequestWaiting())
                {
                    Result = EntityProcessingResult.CANCELED;
                    break;
                }                
                
                StepResult = _ExecutorsManager.RunExecutor(_ActionID, PrepareExecutorRunParams(i));

                Result = StepResult;
                if (Result != EntityProcessingResult.SUCCESS && Result != EntityProcessingResult.WARNING)
                    break;
            }

            return Result;
        }

        #region techMethods
        /// <summary>
        /// Changes ItemResult only for an item that is part of this step: SUCCESS or WARNING map to
        /// SUCCESS, and ERROR or PROCESSING_DID_NOT_START map to ERROR. Any other result, such as
        /// CANCELED, leaves it as it was.
        /// </summary>
        protected void EvaluateExchangeStatusFromResult(EntityProcessingResult EntityResult, bool ItemIsProcessed, ref ExchangeStatusItemResult ItemResult)
        {
            switch (EntityResult)
            {
                case EntityProcessingResult.SUCCESS:
                case EntityProcessingResult.WARNING:
                    if (ItemIsProcessed) ItemResult = ExchangeStatusItemResult.SUCCESS;
                    break;
                case EntityProcessingResult.ERROR:
                case EntityProcessingResult.PROCESSING_DID_NOT_START:
                    if (ItemIsProcessed) ItemResult = ExchangeStatusItemResult.ERROR;
                    break;
            }
        }

        /// <summary>
        /// Appends one suffix per selected data type in fixed order; for example Catalogue and
        /// Orders give "ES_CATALOGUE_ORDERS", and no selected type gives "ES".
        /// </summary>
        protected string CreateExchangeTypeString(ProcessingDataType DataTypes)
        {
            StringBuilder Str = new StringBuilder("ES");
            if (DataTypes.Catalogue) Str.Append("_CATALOGUE");
            if (DataTypes.Customers) Str.Append("_CUSTOMERS");
            if (DataTypes.Orders) Str.Append("_ORDERS");

            return Str.ToString();
        }
        #endregion

        #region Progress Events
        /// <summary>
        /// Forwards executor progress to this step; UpdateProgress raises Progress only when the
        /// value changes.
        /// </summary>
        protected void Handle_Progress(object Sender, ProcessingProgress_EventArgs Args)
        {
            UpdateProgress(Args.Progress);
        }
        #endregion

        #region MyFunctions
        /// <summary>
        /// Pro "csv" vrati Csv, jinak (i pro prazdny retezec) Xml.
        /// </summary>
        protected EnumExchangeFile GetTypeFile(string TypeFileStr)
        {
            // The comparison is case-insensitive, so "CSV" also gives CSV.
            if (string.IsNullOrEmpty(TypeFileStr))
                return EnumExchangeFile.XML;

            switch (TypeFileStr.ToLower())
            {
                case "xml":
                    return EnumExchangeFile.XML;
                case "csv":
                    return EnumExchangeFile.CSV;
            }
            return EnumExchangeFile.XML;
        }
        #endregion
    }
}
