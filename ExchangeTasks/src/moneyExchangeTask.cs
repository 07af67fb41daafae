/*
 * Adapts the generic BaseExchangeTask to the Money connector by supplying its manager, its
 * running-view control, the disposal of that view, and its settings. Both create methods store the
 * infrastructure in InstanceInfo, and disposing the view clears it again.
 */
using Quaretix.InShop.DataExchange.DataConnectors.Money;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.MoneyConnectors;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	public class MoneyExchangeTask : BaseExchangeTask<MoneyConnectorManager, Quaretix.InShop.DataExchange.DataConnectors.Money.MoneyConnectorManagerSettings>
	{
		public MoneyExchangeTask()
			: base()
		{
			_taskNameTextKey = "MoneyTask";
		}
			
		protected override MoneyConnectorManager createConnectorManager(DesignerInfrastructure infrastructure)
		{
			InstanceInfo.Infrastructure = infrastructure;
			return new MoneyConnectorManager(infrastructure);
		}

		protected override IESExecutorControl<MoneyConnectorManager> createExecutorControl(DesignerInfrastructure infrastructure)
		{
			InstanceInfo.Infrastructure = infrastructure;
			ViewRunning result = new ViewRunning();
			result.Infrastructure = infrastructure;
			return result;
		}

		/// <summary>
		/// The cast assumes ctrl is the ViewRunning built by createExecutorControl.
		/// </summary>
		protected override void disposeExecutorControl(IESExecutorControl<MoneyConnectorManager> ctrl)
		{
			InstanceInfo.Infrastructure = null;
			((ViewRunning)ctrl).Dispose();
		}

		/// <summary>
		/// Reads from the inherited _DCManager, so the connector manager must already exist.
		/// </summary>
		protected override Quaretix.InShop.DataExchange.DataConnectors.Money.MoneyConnectorManagerSettings getSettings()
		{
			return this._DCManager.Settings;
		}

	}
}
