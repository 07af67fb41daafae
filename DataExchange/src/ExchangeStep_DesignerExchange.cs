
/*
 * Defines a designer exchange step whose constructor and PrepareExecutorRunParams only pass their
 * arguments on to ExchangeStep_Base.
 */
namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Step with no settings beyond the base run parameters, and it records no exchange results.
    /// </summary>
    class ExchangeStep_DesignerExchange : ExchangeStep_Base
    {
        //-------------------------------------------------------------
        public ExchangeStep_DesignerExchange(int ID, int ActionID, ProcessingDataType DataType, DataExchangeSettings Settings, ExchangeParams Params, ExchangeFileNames FileNames, ExecutorsManager ExecutorsManager) :
            base (ID, ActionID, DataType, Settings, Params, FileNames, ExecutorsManager)
        {
        }

        //-------------------------------------------------------------
        protected override ExecutorRunParams PrepareExecutorRunParams(int SubStep)
        {
            // SubStep is passed through unchanged, so each sub-step runs with exactly the
            // parameters the base class prepares, with nothing overridden.
            ExecutorRunParams Params = base.PrepareExecutorRunParams(SubStep);

            return Params;
        }

        //-------------------------------------------------------------
        protected override void EvaluateResults()
        {
        }
    }
}
