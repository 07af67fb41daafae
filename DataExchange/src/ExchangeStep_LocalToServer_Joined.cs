/*
 * Builds the executor settings for sending local data to the server and, after the run, folds the
 * step's Result into the store, customer and order upload statuses. PrepareExecutorRunParams
 * starts from the base parameters and fills in files, directories, method, protocol path, exchange
 * type, mode and schemas. Explicit values in _Params win over the defaults derived from _DataType.
 * The single flag LOCAL_TO_SERVER_UploadStore selects both the exchange method and the export
 * schema.
 */
using System;


namespace Quaretix.InShop.DataExchange
{
   internal class ExchangeStep_LocalToServer_Joined : ExchangeStep_Base
   {
      public ExchangeStep_LocalToServer_Joined(int ID, int ActionID, ProcessingDataType DataType, DataExchangeSettings Settings
         , ExchangeParams Params, ExchangeFileNames FileNames, ExecutorsManager ExecutorsManager)
         : base(ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
      {
      }
      /// <summary>
      /// Override to evaluate results for executors originating from the current step. 
      /// </summary>
      protected override void EvaluateResults()
      {
         // Each upload status is evaluated against its own flag in _DataType, so the three
         // categories are judged separately.
         EvaluateExchangeStatusFromResult(Result, this._DataType.Catalogue, ref this._ExchangeStatusResults.StoreUpload);
         EvaluateExchangeStatusFromResult(Result, this._DataType.Customers, ref this._ExchangeStatusResults.CustomersUpload);
         EvaluateExchangeStatusFromResult(Result, this._DataType.Orders, ref this._ExchangeStatusResults.OrdersUpload);
      }
      protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
      {
         ExecutorRunParams _result = base.PrepareExecutorRunParams(SubStep);
         // An explicit parameter overrides the data type default, which uploads files only for the
         // catalogue.
         if (!this._Params.LOCAL_TO_SERVER_WithFiles.HasValue)
            _result.WithFiles = this._DataType.Catalogue;
         else
            _result.WithFiles = this._Params.LOCAL_TO_SERVER_WithFiles.Value;
         // The file list path is set whether or not WithFiles is true, unlike
         // ExchangeStep_Inshop3ToLocal_Joined, which clears it when no files are handled.
         _result.ImportFileInfoPath = this._FileNames.FileInfosXml(this._Params, this._ExecutorsManager.InitParams, this._Settings);
         // Files are taken from FileDir here, while the import steps use ImportFileRootDir.
         _result.ImportFileRootDir = this._FileNames.FileDir(this._Params, this._ExecutorsManager.InitParams, this._Settings);
         _result.InputDir = this._FileNames.ImportCatalogueDir(this._Params, this._ExecutorsManager.InitParams, this._Settings);
         if (this._Params.LOCAL_TO_SERVER_UploadStore)
            _result.ExchangeMethod = EnumExchangeMethod.UPLOAD_STORE;
         else
            _result.ExchangeMethod = EnumExchangeMethod.UPLOADTOSERVERFROMDB;
         _result.ProtocolPath = this.AddProtocol(this._FileNames.ProtocolPath_UploadToServer);
         // A null or empty exchange type in the parameters falls back to the string built from
         // _DataType.
         if (string.IsNullOrEmpty(this._Params.LOCAL_TO_SERVER_ExchangeType))
            _result.ExchangeType = CreateExchangeTypeString(this._DataType);
         else
            _result.ExchangeType = this._Params.LOCAL_TO_SERVER_ExchangeType;
         // If no mode is given, ExchangeMode is 1.
         if (!this._Params.LOCAL_TO_SERVER_ExchangeMode.HasValue)
            _result.ExchangeMode = 1;
         else
            _result.ExchangeMode = (int)this._Params.LOCAL_TO_SERVER_ExchangeMode.Value;
         // Both the method and the export schema switch together on LOCAL_TO_SERVER_UploadStore.
         if (this._Params.LOCAL_TO_SERVER_UploadStore)
            _result.ExportXmlSchema = this._FileNames.UploadStoreCfg;
         else
            _result.ExportXmlSchema = this._FileNames.UploadToServerCfg;
         // Setting this to empty clears any import schema the base parameters may carry.
         _result.ImportXmlSchema = "";
         _result.ProgressHandler = new EventHandler<ProcessingProgress_EventArgs>(this.Handle_Progress);
         _result.ProgressUpdateInterval = 250;
         return _result;
      }
   }
}
