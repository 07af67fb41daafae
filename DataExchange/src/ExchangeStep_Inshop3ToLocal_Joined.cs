/*
 * Prepares an executor run that imports catalogue, customers and orders together, as selected by
 * the step's data type flags, and afterwards records one upload status for each of these three
 * types. PrepareExecutorRunParams takes the base parameters and then sets the import and exchange
 * mode, whether files and a file list are included, the input paths, the transformation schema,
 * the protocol path and progress reporting.
 */
using System;


namespace Quaretix.InShop.DataExchange
{
   internal class ExchangeStep_Inshop3ToLocal_Joined : ExchangeStep_Base
   {
      public ExchangeStep_Inshop3ToLocal_Joined(int ID, int ActionID, ProcessingDataType DataType, DataExchangeSettings Settings
         , ExchangeParams Params, ExchangeFileNames FileNames, ExecutorsManager ExecutorsManager)
         : base(ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
      {
      }

      /// <summary>
      /// Override this method to evaluate results for executors of particular step.
      /// </summary>
      protected override void EvaluateResults()
      {
         // Each data type flag is passed as the condition for its own status, and the catalogue
         // flag maps to the store upload status.
         EvaluateExchangeStatusFromResult(Result, this._DataType.Catalogue, ref this._ExchangeStatusResults.StoreUpload);
         EvaluateExchangeStatusFromResult(Result, this._DataType.Customers, ref this._ExchangeStatusResults.CustomersUpload);
         EvaluateExchangeStatusFromResult(Result, this._DataType.Orders, ref this._ExchangeStatusResults.OrdersUpload);
      }
      protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
      {
         ExecutorRunParams _result = base.PrepareExecutorRunParams(SubStep);
         if (_Params.ImportFromInShop3)
         {
            // Mode 1 gives a full import with exchange mode 0, and mode 2 gives changes only with
            // exchange mode 1. Any other value forces changes only but leaves ExchangeMode as the
            // base set it. Without the InShop 3 flag, both keep their base values.
            switch (this._Settings.ImportMode)
            {
               case 1:
                  _result.ForcedImportType = EnumImportMode.ALL;
                  _result.ExchangeMode = 0;
                  break;
               case 2:
                  _result.ForcedImportType = EnumImportMode.CHANGES;
                  _result.ExchangeMode = 1;
                  break;
               default:
                  _result.ForcedImportType = EnumImportMode.CHANGES;
                  break;
            }
         }
         _result.WithFiles = this._DataType.Catalogue;
         // A file list is built only when catalogue files are imported and the settings don't ask
         // to reuse an existing list. Otherwise the file info path is cleared: for example, a
         // customers-only run gets no files and an empty path.
         if (_result.WithFiles && !this._Settings.INSHOP3_TO_LOCAL_UseExistingFileList)
         {
            _result.CreateImportFileList = true;
            _result.ImportFileInfoPath = this._FileNames.FileInfosXml(this._Params, this._ExecutorsManager.InitParams, this._Settings);
         }
         else
         {
            _result.CreateImportFileList = false;
            _result.ImportFileInfoPath = string.Empty;
         }
         _result.ImportFileRootDir = _FileNames.ImportFileRootDir(this._Params, this._ExecutorsManager.InitParams, this._Settings);
         _result.InputDir = _FileNames.ImportCatalogueDir(this._Params, this._ExecutorsManager.InitParams, this._Settings);
         _result.ExchangeMethod = EnumExchangeMethod.ONLYIMPORT;
         _result.ImportCSVSchema = new System.Xml.XmlDocument();
         // With a custom schema, its configured type decides the target. A CSV schema is loaded
         // into ImportCSVSchema, while any other type passes the resolved file path as
         // ImportXmlSchema and leaves the CSV document empty.
         if (_Settings.INSHOP3_TO_LOCAL_UseCustomTransformationSchema)
         {
            _result.ExportTypeFile = this.GetTypeFile(this._Settings.INSHOP3_TO_LOCAL_CustomTransformationSchemaType);
            if (_result.ExportTypeFile == EnumExchangeFile.CSV)
               _result.ImportCSVSchema.Load(this._FileNames.ExchangeClientRelative(this._Settings.INSHOP3_TO_LOCAL_CustomTransformationSchemaFile));
            else
               _result.ImportXmlSchema = this._FileNames.ExchangeClientRelative(this._Settings.INSHOP3_TO_LOCAL_CustomTransformationSchemaFile);
         }
         else
         {
            _result.ImportCSVSchema.Load(_FileNames.Import_Inshop3_Cfg);
            _result.ExportTypeFile = EnumExchangeFile.CSV;
         }
         _result.ProtocolPath = this.AddProtocol(this._FileNames.ProtocolPath_Import(this._Params));
         _result.ExchangeType = CreateExchangeTypeString(this._DataType);
         _result.ProgressHandler = new EventHandler<ProcessingProgress_EventArgs>(this.Handle_Progress);
         _result.ProgressUpdateInterval = 250;
         return _result;
      }
   }
}
