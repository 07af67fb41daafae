using System;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Stažení dat (katalog, zákazníci, objednávky) ze serveru do inshop4 Manageru podle spojené konfigurace
    /// DownloadFromServerCfg; cestu ke staženým datům předá dalším krokům (export pro ekonomický systém).
    /// </summary>
    internal class ExchangeStep_ServerToLocal_Joined : ExchangeStep_Base
    {
        /// <summary>
        /// Data změněná od tohoto data (null: mód výměny sám).
        /// </summary>
        public DateTime? DateFrom;

        public ExchangeStep_ServerToLocal_Joined(int ID, int ActionID, ProcessingDataType DataType, DataExchangeSettings Settings
           , ExchangeParams Params, ExchangeFileNames FileNames, ExecutorsManager ExecutorsManager)
           : base(ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
        {
        }

        protected override void EvaluateResults()
        {
            EvaluateExchangeStatusFromResult(Result, this._DataType.Catalogue, ref this._ExchangeStatusResults.StoreDownload);
            EvaluateExchangeStatusFromResult(Result, this._DataType.Customers, ref this._ExchangeStatusResults.CustomersDownload);
            EvaluateExchangeStatusFromResult(Result, this._DataType.Orders, ref this._ExchangeStatusResults.OrdersDownload);
        }

        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams _result = base.PrepareExecutorRunParams(SubStep);
            // Soubory (obrázky) se stahují jen s katalogem.
            _result.WithFiles = this._DataType.Catalogue;
            _result.ExchangeMethod = EnumExchangeMethod.DOWNLOADFROMSERVERTODB;
            _result.ImportXmlSchema = this._FileNames.DownloadFromServerCfg;
            _result.ExportXmlSchema = "";
            _result.ExchangeMode = (this._DataType.DownloadMode == ExchMode.All) ? (int)Quaretix.InShop.DataTransfer.EnumExchangeMode.ALL : (int)Quaretix.InShop.DataTransfer.EnumExchangeMode.CHANGES;
            if (this.DateFrom.HasValue)
                _result.DateFrom = this.DateFrom.Value;
            _result.ExchangeType = CreateExchangeTypeString(this._DataType);
            // Stažená data čte následný export do souborů ekonomického systému.
            _result.StorePathWithDownloadedData = true;
            _result.ProtocolPath = this.AddProtocol(this._FileNames.ProtocolPath_DownloadFromServer);
            _result.ProgressHandler = new EventHandler<ProcessingProgress_EventArgs>(this.Handle_Progress);
            _result.ProgressUpdateInterval = 250;
            return _result;
        }
    }
}
