/*
 * Joined step that turns previously downloaded XML data into text files through XSL
 * transformations run by the executor. PrepareExecutorRunParams builds the run parameters:
 * protocol, progress, the input, output and template folders, and one transformation per selected
 * kind. EvaluateResults writes the outcome into the customer and order download statuses.
 */
using System;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
    class ExchangeStep_LocalToCSV_Joined : ExchangeStep_Base
    {
        public ExchangeStep_LocalToCSV_Joined(int ID, int ActionID, ProcessingDataType DataType, DataExchangeSettings Settings, ExchangeParams Params, ExchangeFileNames FileNames, ExecutorsManager ExecutorsManager) :
            base(ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
        {
        }

        //-------------------------------------------------------------
        protected override void EvaluateResults()
        {
            // The step's Result is evaluated against the customer and the order download statuses,
            // each with its own kind flag.
            EvaluateExchangeStatusFromResult(Result, _DataType.Customers, ref _ExchangeStatusResults.CustomersDownload);
            EvaluateExchangeStatusFromResult(Result, _DataType.Orders, ref _ExchangeStatusResults.OrdersDownload);
        }

        //-------------------------------------------------------------
        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            ExecutorRunParams Params = base.PrepareExecutorRunParams(SubStep);

            Params.ProtocolPath = AddProtocol(_FileNames.ProtocolPath_Export());

            Params.ExchangeMethod = EnumExchangeMethod.DATATRANSFORMATION;
            Params.ProgressHandler = new EventHandler<ProcessingProgress_EventArgs>(Handle_Progress);
            Params.ProgressUpdateInterval = 250;

            // The input comes from InterchangeData, which the manager passes to every executor
            // run, so an earlier download must have set the path. An empty path stops the step
            // with an exception.
            if (String.IsNullOrEmpty(_ExecutorsManager.InterchangeData.PathWithDownloadedData))
                throw new Exception("Nebyla předána cesta se vstupními daty pro transformaci.");

            Params.XslInputDir = _ExecutorsManager.InterchangeData.PathWithDownloadedData;

            // An ExportDir parameter overrides the default ExportCatalogueDir output folder.
            if(String.IsNullOrEmpty(_Params.ExportDir))
                Params.XslOutputDir = _FileNames.ExportCatalogueDir;
            else
                Params.XslOutputDir = _Params.ExportDir;

            Params.XslTransformationTemplateDir = _FileNames.ExchangeClientPath;

            Params.XslTransformations = new XslTransformationList();
            
            // Customers map ACCOUNTS.xml to customers.txt. Orders map ORDERS.xml to orders.txt,
            // using either the default XSLT or the one named in ExportXmlSchemaForOrders. With
            // neither kind selected, the list stays empty.
            if (_DataType.Customers)
                Params.XslTransformations.Add(new XslTransformationData("Zákazníci", "Transformace souboru zákazníků", "ACCOUNTS.xml", "customers_to_es.xslt", "customers.txt"));

            if (_DataType.Orders)
                if (String.IsNullOrEmpty(_Params.ExportXmlSchemaForOrders))
                    Params.XslTransformations.Add(new XslTransformationData("Objednávky", "Transformace souboru objednávek", "ORDERS.xml", "orders_to_es.xslt", "orders.txt"));
                else
                    Params.XslTransformations.Add(new XslTransformationData("Objednávky", "Transformace souboru objednávek", "ORDERS.xml", _Params.ExportXmlSchemaForOrders, "orders.txt"));

            return Params;
        }
        
    }
}
