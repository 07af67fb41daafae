/*
 * Binds the generic exchange task to the Pohoda connector: it supplies the text-key prefix,
 * creates a PohodaConnectorManager and a ViewRunning executor control, and returns the manager's
 * own settings for SetupSetting to fill. Both factories set the static
 * InstanceInfo.Infrastructure, and disposing the control clears it.
 */
using Quaretix.InShop.Designer.Modules.PohodaConnectorModule;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class PohodaExchangeTask : BaseExchangeTask<PohodaConnectorManager, PohodaConnectorManagerSettings>
    {
        public PohodaExchangeTask()
        {
            _taskNameTextKey = "PohodaTask";
        }

        protected override Quaretix.InShop.DataExchange.DataConnectors.Pohoda.PohodaConnectorManager createConnectorManager(DesignerInfrastructure infrastructure)
        {
            InstanceInfo.Infrastructure = infrastructure;
            return new PohodaConnectorManager(infrastructure);
        }

        protected override IESExecutorControl<PohodaConnectorManager> createExecutorControl(DesignerInfrastructure infrastructure)
        {
            InstanceInfo.Infrastructure = infrastructure;
            return new ViewRunning() { Infrastructure = infrastructure };
        }

        protected override void disposeExecutorControl(IESExecutorControl<PohodaConnectorManager> ctrl)
        {
            InstanceInfo.Infrastructure = null;
            ((ViewRunning)ctrl).Dispose();
        }

        protected override PohodaConnectorManagerSettings getSettings()
        {
            // _DCManager has already been set by Run when this is called.
            return _DCManager.Settings;
        }
    }
}
