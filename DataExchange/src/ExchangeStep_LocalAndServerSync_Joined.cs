/*
 * Configures a single two-way synchronisation run with the server. Each run's parameters point the
 * executor at the import file list, the root and catalogue directories, the CSV schema for the
 * step's data types and a protocol file. The single outcome is then copied to the upload and
 * download statuses of every selected data type.
 */
using System.Xml;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>Reprezentuje jeden krok obousmerne synchronizace.</summary>
    /// <remarks>Vlastnosti &amp; metody:
    /// - delka = 1
    /// - nezasahuje prihlaseni/odhlaseni uzivatele ani pred ani po - volajici rozhoduje vyplnenim patricnych parametru ExecutorRunParams
    /// </remarks>
    internal class ExchangeStep_LocalAndServerSync_Joined : ExchangeStep_Base
    {
        public ExchangeStep_LocalAndServerSync_Joined(
            int ID,
            int ActionID,
            ProcessingDataType DataType,
            DataExchangeSettings Settings,
            ExchangeParams Params,
            ExchangeFileNames FileNames,
            ExecutorsManager ExecutorsManager
            )
            : base ( ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
        {
        }

        #region Evaluation of result
        /// <summary>
        /// Catalogue gets only an upload status, while customers and orders get both upload and
        /// download, all from the same single result.
        /// </summary>
        protected override void EvaluateResults()
        {
            EvaluateExchangeStatusFromResult(Result, _DataType.Catalogue, ref _ExchangeStatusResults.StoreUpload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Customers, ref _ExchangeStatusResults.CustomersUpload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Orders, ref _ExchangeStatusResults.OrdersUpload);

            EvaluateExchangeStatusFromResult(Result, _DataType.Customers, ref _ExchangeStatusResults.CustomersDownload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Orders, ref _ExchangeStatusResults.OrdersDownload);
        }
        #endregion

        /// <summary>
        /// Called once per sub-step from Perform; the protocol path goes through AddProtocol, so an
        /// old protocol file is deleted only on the first call.
        /// </summary>
        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams Params = base.PrepareExecutorRunParams(SubStep);

            // set the parameters not related to the protocol ...
            Params.WithFiles = false;
            Params.ImportFileInfoPath = _FileNames.FileInfosXml(_Params, _ExecutorsManager.InitParams, _Settings);
            Params.ImportFileRootDir = _FileNames.ImportFileRootDir(_Params, _ExecutorsManager.InitParams, _Settings);
            Params.InputDir = _FileNames.ImportCatalogueDir(_Params, _ExecutorsManager.InitParams, _Settings);
            Params.ExchangeMethod = EnumExchangeMethod.SYNCHRONISATION;
            Params.ImportCSVSchema = new XmlDocument();
            // XmlDocument.Load throws if the schema file is missing or not well-formed, and the
            // exception leaves Perform before the executor is called.
            Params.ImportCSVSchema.Load(_FileNames.ExchangeClientImportCSVSchema(_DataType));
            Params.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_SyncWithServer);
            Params.ExchangeMode = 1;
            Params.ExchangeType = CreateExchangeTypeString(_DataType);
            // Executor progress is routed back to this step's Progress event.
            Params.ProgressHandler = Handle_Progress;
            Params.ProgressUpdateInterval = 250;

            return Params;
        }
    }
}
