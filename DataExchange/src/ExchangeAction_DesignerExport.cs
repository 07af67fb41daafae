/*
 * Defines the exchange action that runs the Designer export. Its CreateSteps starts from the base
 * steps and adds one ExchangeStep_DesignerExchange unless the settings disable that step.
 */
namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Export dat z inShop3 Designeru (první akce importu z inShop3): Designer vyexportuje data vybraného
    /// obchodu do svého adresáře Data\Out, odkud je importuje následná akce.
    /// </summary>
    class ExchangeAction_DesignerExport : ExchangeAction_Base
    {
        //-------------------------------------------------------------
        protected override string _ActionExchangeTypeDescription
        {
            get { return "Export"; }
        }

        //-------------------------------------------------------------
        protected override string _SourceDestinationDescription
        {
            get { return "z inShop3 Designeru."; }
        }

        //-------------------------------------------------------------
        public ExchangeAction_DesignerExport(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager) :
            base(ID, DataType, FileNames, Settings, Params, ExecutorsManager, null)
        {
            _ExecutorType = ExecutorTypes.DESIGNER_EXPORT;
        }

        //-------------------------------------------------------------
        protected override ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            ProcessingEntitiesList<ExchangeStep_Base> Steps = base.CreateSteps();

            if (!_Settings.Step_DesignerExport_Disabled)
            {
                // The step gets its own data type with the same catalogue, customers, orders and
                // both modes, but with the fourth flag set to false; the action's own _DataType
                // keeps its values.
                ProcessingDataType NewDataType = new ProcessingDataType(_DataType.Catalogue, _DataType.Customers, _DataType.Orders, false, _DataType.DownloadMode, _DataType.UploadMode);
                ProcessingEntity NewEntity = new ExchangeStep_DesignerExchange(Steps.GetNewID(), _ID, NewDataType, _Settings, _Params, _FileNames, _ExecutorsManager);
                Steps.AddEntity(NewEntity);
            }
            else
            {
                // With the step disabled, the catalogue, customers and orders flags of the
                // action's own data type are cleared, so whatever reads it afterwards finds none
                // of them selected.
                _DataType.Catalogue = false;
                _DataType.Customers = false;
                _DataType.Orders = false;
            }

            return Steps;
        }
    }
}
