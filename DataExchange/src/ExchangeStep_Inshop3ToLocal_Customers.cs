/*
 * Prepares an executor run that imports customer data from a CSV file, with no file transfer,
 * using the customers import configuration, and afterwards records the outcome as the customers
 * upload status. PrepareExecutorRunParams takes the base parameters and overrides the import mode,
 * paths, schema, protocol and progress reporting. EvaluateResults reads the base Result after the
 * run has finished.
 */
using System;


namespace Quaretix.InShop.DataExchange
{
   internal class ExchangeStep_Inshop3ToLocal_Customers : ExchangeStep_Base
   {
      public ExchangeStep_Inshop3ToLocal_Customers(int ID, int ActionID, ProcessingDataType DataType, DataExchangeSettings Settings
         , ExchangeParams Params, ExchangeFileNames FileNames, ExecutorsManager ExecutorsManager)
         : base(ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
      {

      }
      /// <summary>
      /// Override this method to evaluate results for executors of particular step.
      /// </summary>
      protected override void EvaluateResults()
      {
         // The flag is passed as true, so the customers upload status is evaluated on every run,
         // whatever data types the step was built for.
         EvaluateExchangeStatusFromResult(Result, true, ref this._ExchangeStatusResults.CustomersUpload);
      }
      protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
      {
         ExecutorRunParams _result = base.PrepareExecutorRunParams(SubStep);
         // Import mode 1 forces a full import, while 2 and any other value force changes only.
         // Without the InShop 3 source flag the import is always full.
         if (_Params.ImportFromInShop3)
         {
            switch (this._Settings.ImportMode)
            {
               case 1:
                  _result.ForcedImportType = EnumImportMode.ALL;
                  break;
               case 2:
                  _result.ForcedImportType = EnumImportMode.CHANGES;
                  break;
               default:
                  _result.ForcedImportType = EnumImportMode.CHANGES;
                  break;
            }
         }
         else
            _result.ForcedImportType = EnumImportMode.ALL;
         _result.WithFiles = false;
         _result.ImportFileInfoPath = this._FileNames.FileInfosXml(this._Params, this._ExecutorsManager.InitParams, this._Settings);
         _result.ImportFileRootDir = _FileNames.ImportFileRootDir(this._Params, this._ExecutorsManager.InitParams, this._Settings);
         _result.InputDir = _FileNames.ImportCatalogueDir(this._Params, this._ExecutorsManager.InitParams, this._Settings);
         _result.ExchangeMethod = EnumExchangeMethod.ONLYIMPORT;
         _result.ImportCSVSchema = new System.Xml.XmlDocument();
         string _importCfg = this._FileNames.Import_Customers_Inshop3_Cfg;
         // XmlDocument.Load throws if the configuration file is missing or malformed, so preparing
         // the run parameters fails.
         _result.ImportCSVSchema.Load(_importCfg);
         _result.ExportTypeFile = EnumExchangeFile.CSV;
         _result.ProtocolPath = this.AddProtocol(this._FileNames.ProtocolPath_Import(this._Params));
         _result.ExchangeType = CreateExchangeTypeString(this._DataType);
         _result.ProgressHandler = new EventHandler<ProcessingProgress_EventArgs>(this.Handle_Progress);
         _result.ProgressUpdateInterval = 250;
         return _result;
      }
   }
}
